// Stands in for the game server's mail, friend and mission records of each account: the mailbox
// (rewards wait there until the player takes them), friends and friend requests, the friend-point
// cool times, each mission track's level and progress, the coupons taken, the comeback and daily login
// days. Kept in memory while the server runs; every access happens under Program.Sync.
using System;
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// One mail: Type is an EnumDefine.MailT (gold, ruby, torch... or an item, then Value is the
	/// item code and Count the number), Category the mailbox tab (EnumDefine.MailCategoryT).
	/// </summary>
	public class Mail
	{
		public int Id;
		public int Category;
		public int Type;
		public int Value;
		public int Count = 1;
		public int FromJob;
		public string FromName = string.Empty;
		public DateTime Expires;
	}

	/// <summary>
	/// One mission track (a MissionTreeData row): its level, the progress the server counted at
	/// that level, and whether the last level's reward was taken.
	/// </summary>
	public class MissionRecord
	{
		public int Tree;
		public int Level = 1;
		public int Count;
		public bool Rewarded;
	}

	/// <summary>
	/// A reward that arrives as mail: Type an EnumDefine.MailT, Value the amount (an item's code),
	/// Count the number of items.
	/// </summary>
	public class Gift
	{
		public EnumDefine.MailT Type;
		public int Value;
		public int Count;
		public string Name;

		public Gift(EnumDefine.MailT type, int value, int count, string name)
		{
			Type = type;
			Value = value;
			Count = count;
			Name = name;
		}
	}

	public class SocialData
	{
		public List<Mail> Mails = new List<Mail>();
		// Account ids of the friends.
		public List<int> Friends = new List<int>();
		// Account ids that asked this account to be friends and wait for its answer.
		public List<int> Requests = new List<int>();
		// When this account may send friend points to a friend again, by friend id.
		public Dictionary<int, DateTime> PointCoolTimes = new Dictionary<int, DateTime>();
		public List<MissionRecord> Missions = new List<MissionRecord>();
		// The day of the last free roulette spin.
		public DateTime FreeSpinDay;
		// The coupon codes taken.
		public List<string> Coupons = new List<string>();
		// A returning player's days back (ComeBackRewardData's day) and the day of the last one.
		public int ComebackDay;
		public DateTime ComebackLoginDay;
		// The DailyEventData row (ID) of the last daily login reward and the day it came.
		public int DailyDay;
		public DateTime DailyLoginDay;
	}

	public class SocialStore
	{
		// A mail waits a week before it goes.
		static readonly TimeSpan MailLifetime = TimeSpan.FromDays(7);
		// Friend points go to the same friend once a day.
		public static readonly TimeSpan FriendPointCoolTime = TimeSpan.FromDays(1);

		readonly Dictionary<int, SocialData> m_Data = new Dictionary<int, SocialData>();
		int m_NextMailId = 1;

		public readonly List<MissionTreeData> MissionTrees = new List<MissionTreeData>();
		public readonly List<MissionBaseData> MissionBases = new List<MissionBaseData>();
		public readonly List<RouletteRewardData> RouletteRewards = new List<RouletteRewardData>();
		public readonly List<Event100thDayRewardData> Event100thDayRewards = new List<Event100thDayRewardData>();
		public readonly List<ComeBackRewardData> ComebackRewards = new List<ComeBackRewardData>();
		public readonly List<DailyEventData> DailyEvents = new List<DailyEventData>();
		readonly Random m_Random = new Random();

		// A new account's welcome gift: torches (the torch and horn tab) and a growth material (the gift tab).
		public static readonly Gift[] Welcome =
		{
			new Gift(EnumDefine.MailT.TORCH, 5, 1, "Welcome"),
			new Gift(EnumDefine.MailT.ITEM, 8001, 10, "Welcome"),
		};

		// The server's coupons by code; an account takes each once.
		public static readonly Dictionary<string, Gift> Coupons = new Dictionary<string, Gift>
		{
			{ "WELCOME", new Gift(EnumDefine.MailT.RUBY, 100, 1, "Coupon") },
			{ "100DAYS", new Gift(EnumDefine.MailT.ITEM, 9501, 3, "100th day coupons") },
		};

		public SocialData Of(Account account)
		{
			SocialData data;
			if (!m_Data.TryGetValue(account.Id, out data))
			{
				data = new SocialData();
				m_Data[account.Id] = data;
			}
			return data;
		}

		public Mail SendMail(Account to, EnumDefine.MailCategoryT category, EnumDefine.MailT type, int value, int count, int fromJob, string fromName)
		{
			Mail mail = new Mail();
			mail.Id = m_NextMailId++;
			mail.Category = (int)category;
			mail.Type = (int)type;
			mail.Value = value;
			mail.Count = count;
			mail.FromJob = fromJob;
			mail.FromName = fromName ?? string.Empty;
			mail.Expires = DateTime.UtcNow + MailLifetime;
			Of(to).Mails.Add(mail);
			return mail;
		}

		/// <summary>
		/// The mails still in time; expired ones leave the box.
		/// </summary>
		public List<Mail> Mails(Account account)
		{
			List<Mail> mails = Of(account).Mails;
			mails.RemoveAll(m => m.Expires <= DateTime.UtcNow);
			return mails;
		}

		/// <summary>
		/// The base mission of a track's level (null past its last level), as the client's
		/// FileManager.findMissionBaseDataFromId finds it.
		/// </summary>
		public MissionBaseData MissionBase(int tree, int level)
		{
			MissionTreeData treeData = MissionTrees.Find(t => t.ID == tree);
			if (treeData == null || level < 1 || level > treeData.MissionBaseID.Length)
				return null;
			int baseId = treeData.MissionBaseID[level - 1];
			return MissionBases.Find(b => b.ID == baseId);
		}

		/// <summary>
		/// The account's record of a track, made at level 1 on first use.
		/// </summary>
		public MissionRecord Mission(Account account, int tree)
		{
			List<MissionRecord> missions = Of(account).Missions;
			MissionRecord record = missions.Find(m => m.Tree == tree);
			if (record == null)
			{
				record = new MissionRecord();
				record.Tree = tree;
				missions.Add(record);
			}
			return record;
		}

		/// <summary>
		/// Counts what the server sees happen (a login, friend points sent...) toward every
		/// unfinished track whose current level is of that category.
		/// </summary>
		public void CountMission(Account account, EnumDefine.MissionCategoryT category, int add)
		{
			foreach (MissionTreeData tree in MissionTrees)
			{
				MissionRecord record = Mission(account, tree.ID);
				MissionBaseData baseData = MissionBase(tree.ID, record.Level);
				if (record.Rewarded || baseData == null || baseData.MissionCategoryT != category)
					continue;
				record.Count = Math.Min(baseData.GoalCount, record.Count + add);
			}
		}

		/// <summary>
		/// Free roulette spins left today: the GlobalRefData RTINFO row's Min a day (its Max is the
		/// ruby price of a spin, RouletteUI.SetRubyPrice).
		/// </summary>
		public int FreeSpins(Account account)
		{
			return Of(account).FreeSpinDay == DateTime.UtcNow.Date ? 0 : (int)Program.GlobalRef("RTINFO").Min;
		}

		/// <summary>
		/// A row of a reward table drawn by its Percent weights (null for an empty table).
		/// </summary>
		public T Draw<T>(List<T> rows, Func<T, float> percent) where T : class
		{
			float total = 0f;
			foreach (T row in rows)
			{
				total += percent(row);
			}
			double draw = m_Random.NextDouble() * total;
			foreach (T row in rows)
			{
				draw -= percent(row);
				if (draw < 0)
					return row;
			}
			return rows.Count > 0 ? rows[rows.Count - 1] : null;
		}

		/// <summary>
		/// Reads the mission, roulette, 100th-day event, comeback and daily login tables from the client's table folder.
		/// </summary>
		public void ReadTables()
		{
			RouletteRewards.AddRange(Program.ReadTable("RouletteRewardData", c => new RouletteRewardData().setData(c)));
			Event100thDayRewards.AddRange(Program.ReadTable("Event100thDayRewardData", c => new Event100thDayRewardData().setData(c)));
			ComebackRewards.AddRange(Program.ReadTable("ComeBackRewardData", c => new ComeBackRewardData().setData(c)));
			DailyEvents.AddRange(Program.ReadTable("DailyEventData", c => new DailyEventData().setData(c)));
			MissionTrees.AddRange(Program.ReadTable("MissionTreeData", c => new MissionTreeData().setData(c)));
			MissionBases.AddRange(Program.ReadTable("MissionBaseData", c => new MissionBaseData().setData(c)));
		}
	}
}

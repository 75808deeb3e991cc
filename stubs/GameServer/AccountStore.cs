// Stands in for the game server's account database: the accounts, their characters, items and
// stage records, as the HTTP requests create and change them. Kept in memory while the server
// runs; a restart starts empty. Every access happens under ServerState.Sync.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class Character
	{
		public int Job;
		public int Hair;
		public int Face;
		public int Level = 1;
		public int Exp;
		public int PvpLevel = 1;
		public int PvpExp;
	}

	/// <summary>
	/// One equipment (parts) item. Slot is the equipment slot of the character Job wears it in,
	/// -1 while it lies in the inventory.
	/// </summary>
	public class Item
	{
		public int Id;
		public int Code;
		public int Job;
		public int Slot = -1;
		public int Parts;
		public int Grade;
		public int Quality;
		public int Level = 1;
		public int Exp;
		// A part's rank (quality) exp, the total on the PartsRankUpExpData curve.
		public int RankExp;
		// A part's item skill level (tItemData.skl; ItemSkillUpgradeInfoData's Level) and its
		// limit breaks (tItemData.lb).
		public int SkillLevel = 1;
		public int LimitBreak;
		public int Count = 1;
		public bool Locked;
		public bool Shown = true;
		// A part's rune slots (RuneSlotT as index): -1 closed, 0 open and empty, else the id of
		// the rune in it (tItemData.rs, _BaseItem's m_RuneEquip).
		public int[] RuneSlots = { -1, -1, -1, -1, -1, -1, -1 };
	}

	/// <summary>
	/// Best rank and time of one stage for one job, per clear type (normal and time attack).
	/// </summary>
	public class StageRecord
	{
		public int Job;
		public int Stage;
		public int NormalRank;
		public int NormalTime;
		public int TimeAttackRank;
		public int TimeAttackTime;
	}

	public class Account
	{
		public int Id;
		// The id the client created the account with (device id or platform master id).
		public string Key = string.Empty;
		// The platform id the account was moved to (RegisterJalvaZa): a sign-in with it finds the account.
		public string TransferId = string.Empty;
		public string Nickname = string.Empty;
		public int ActiveJob = -1;
		public int Gold;
		public int Ruby;
		public int FriendPoint;
		public int Torch;
		public int Horn;
		public int InstanceSlots;
		public int RuneSlots;
		public int PartsSlots;
		public int PetSlots;
		public int TutorialStep;
		// The 1:1 PvP victory message (PvPVictoryMsg); empty until the player sets one.
		public string VictoryMessage = string.Empty;
		public int SessionKey;
		// Set by LeaveGame, cleared by ReturnGame; Login then reports the account as leaving.
		public bool Leaving;
		public List<Character> Characters = new List<Character>();
		public List<Item> Items = new List<Item>();
		public List<StageRecord> Stages = new List<StageRecord>();
		// The purchases of each package (ShopPackageData's no).
		public Dictionary<int, int> PackageBuys = new Dictionary<int, int>();
		public int NextItemId = 1;

		public Character FindCharacter(int job)
		{
			return Characters.Find(c => c.Job == job);
		}

		public Item FindItem(int id)
		{
			return Items.Find(i => i.Id == id);
		}

		public StageRecord GetStage(int job, int stage)
		{
			StageRecord record = Stages.Find(s => s.Job == job && s.Stage == stage);
			if (record == null)
			{
				record = new StageRecord();
				record.Job = job;
				record.Stage = stage;
				Stages.Add(record);
			}
			return record;
		}
	}

	public class AccountStore
	{
		// What a new account starts with (gold and rubies: the server's --gold and --ruby).
		public static int StartGold = 1000;
		public static int StartRuby;
		const int StartTorch = 10;
		// The horns of the tower modes, as many as the client holds at most (GlobalRefData MNTH).
		const int StartHorn = 5;
		const int StartSlots = 30;
		// ExTutorialManager's first step; the client reports each later one (TutorialStep).
		const int FirstTutorialStep = 1;

		readonly Random m_Random = new Random();

		readonly List<Account> m_Accounts = new List<Account>();
		int m_NextId = 1001;

		/// <summary>
		/// The account of the last request that named one. HTTP requests that carry no account id
		/// (for example UnEquipItem) are taken to come from it.
		/// </summary>
		public Account LastActive;

		public Account Create(string key)
		{
			Account account = new Account();
			account.Id = m_NextId++;
			account.Key = key ?? string.Empty;
			account.Gold = StartGold;
			account.Ruby = StartRuby;
			account.Torch = StartTorch;
			account.Horn = StartHorn;
			account.InstanceSlots = StartSlots;
			account.RuneSlots = StartSlots;
			account.PartsSlots = StartSlots;
			account.PetSlots = StartSlots;
			account.TutorialStep = FirstTutorialStep;
			account.SessionKey = m_Random.Next(1, int.MaxValue);
			m_Accounts.Add(account);
			return account;
		}

		public Account FindById(int id)
		{
			return m_Accounts.Find(a => a.Id == id);
		}

		public Account FindByKey(string key)
		{
			if (string.IsNullOrEmpty(key))
				return null;
			return m_Accounts.Find(a => a.Key == key || a.TransferId == key);
		}

		public Account FindByNickname(string nickname)
		{
			if (string.IsNullOrEmpty(nickname))
				return null;
			return m_Accounts.Find(a => a.Nickname == nickname);
		}
	}
}

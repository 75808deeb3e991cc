// Stands in for the game server's lobby lists: the raid, daily dungeon and advent stages each
// character has cleared (RaidList 383, DailyList 382, AdventList 501), which the lobby asks for on
// every entry. The clears live in the DungeonClears store; the modes' end commands record them.
// Also the hero price BuyCharacter takes (GlobalRef HBPR).
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	/// <summary>
	/// One cleared stage of a raid, daily dungeon or advent (GameMode: EnumDefine.GameModeT), by the
	/// character of Job; Seconds is the clear time (advent only).
	/// </summary>
	public class DungeonClear
	{
		public int Job;
		public int GameMode;
		public int Stage;
		public int Seconds;
	}

	public static class DungeonClears
	{
		static readonly Dictionary<int, List<DungeonClear>> s_Clears = new Dictionary<int, List<DungeonClear>>();

		public static List<DungeonClear> Of(Account account)
		{
			List<DungeonClear> clears;
			if (!s_Clears.TryGetValue(account.Id, out clears))
			{
				clears = new List<DungeonClear>();
				s_Clears[account.Id] = clears;
			}
			return clears;
		}

		/// <summary>
		/// Keeps a clear once per character, mode and stage (the best, that is shortest, time).
		/// </summary>
		public static void Record(Account account, int job, EnumDefine.GameModeT gameMode, int stage, int seconds)
		{
			List<DungeonClear> clears = Of(account);
			DungeonClear clear = clears.Find(c => c.Job == job && c.GameMode == (int)gameMode && c.Stage == stage);
			if (clear == null)
			{
				clear = new DungeonClear();
				clear.Job = job;
				clear.GameMode = (int)gameMode;
				clear.Stage = stage;
				clear.Seconds = seconds;
				clears.Add(clear);
			}
			else if (seconds > 0 && (clear.Seconds == 0 || seconds < clear.Seconds))
				clear.Seconds = seconds;
		}
	}

	public partial class HttpCommands
	{
		/// <summary>
		/// The gold price of a further character: the Max of the GlobalRef row HBPR (CharacterSelectScene
		/// reads the same cell), 0 without the table.
		/// </summary>
		static int HeroPrice()
		{
			return (int)Program.GlobalRef("HBPR").Max;
		}

		void AddLobbyHandlers()
		{
			m_Handlers[Command.RaidList] = WithAccount(RaidList);
			m_Handlers[Command.DailyList] = WithAccount(DailyList);
			m_Handlers[Command.AdventList] = WithAccount(AdventList);
		}

		HttpReply RaidList(JsonData request, Account account)
		{
			RaidListAns ans = HttpAnswers.Blank<RaidListAns>();
			foreach (DungeonClear clear in DungeonClears.Of(account))
			{
				if (clear.GameMode != (int)EnumDefine.GameModeT.RAID)
					continue;
				RaidListData data = new RaidListData();
				data.job = clear.Job;
				data.c = clear.Stage;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply DailyList(JsonData request, Account account)
		{
			DailyListAns ans = HttpAnswers.Blank<DailyListAns>();
			foreach (DungeonClear clear in DungeonClears.Of(account))
			{
				if (clear.GameMode != (int)EnumDefine.GameModeT.DAILY)
					continue;
				DailyListData data = new DailyListData();
				data.job = clear.Job;
				data.c = clear.Stage;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply AdventList(JsonData request, Account account)
		{
			AdventListAns ans = HttpAnswers.Blank<AdventListAns>();
			foreach (DungeonClear clear in DungeonClears.Of(account))
			{
				if (clear.GameMode != (int)EnumDefine.GameModeT.ADVENT)
					continue;
				tAdventData data = new tAdventData();
				data.job = clear.Job;
				data.c = clear.Stage;
				data.t = clear.Seconds;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}
	}
}

// Stands in for the game server's raid, daily dungeon and advent battles: RaidStart 376 / RaidEnd 377,
// DailyStart 378 / DailyEnd 379, AdventStart 502 / AdventEnd 503. A start answers the hero and stage
// asked for with the account's money, play keys and horns; an end adds the gold and exp the client
// counted to the account and its character and, for a cleared battle (gameresult 1; 2 is given up),
// records the stage in DungeonClears, which the lobby lists (RaidList, DailyList, AdventList) answer,
// and gives its reward list's drop (RaidRewardList, DailyDungeonRewardList, AdventRewardList).
// The server keeps no event calendar: every daily dungeon and advent chapter of the client's tables
// (DailyDungeonData, AdventData) runs every day, the daily ones until midnight (EventDay 319).
// Also the fallen hero's revive of single play (Revive 605, PopUpInDeadUISingle), which costs the Max of
// the GlobalRef row NRFR in rubies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;
using NetMessages;

namespace GameServer
{
	public partial class HttpCommands
	{
		// RaidEndReq.gameresult of a cleared battle (GameScene_Result sends 1, GameScene.GiveupGame 2).
		const int DungeonCleared = 1;

		void AddDungeonHandlers()
		{
			m_Handlers[Command.RaidStart] = WithAccount((r, a) => DungeonStart(r, a, Command.RaidStart, typeof(RaidStartAns)));
			m_Handlers[Command.DailyStart] = WithAccount((r, a) => DungeonStart(r, a, Command.DailyStart, typeof(DailyStartAns)));
			m_Handlers[Command.AdventStart] = WithAccount((r, a) => DungeonStart(r, a, Command.AdventStart, typeof(AdventStartAns)));
			m_Handlers[Command.RaidEnd] = WithAccount((r, a) => DungeonEnd(r, a, typeof(RaidEndAns), EnumDefine.GameModeT.RAID));
			m_Handlers[Command.DailyEnd] = WithAccount((r, a) => DungeonEnd(r, a, typeof(DailyEndAns), EnumDefine.GameModeT.DAILY));
			m_Handlers[Command.AdventEnd] = WithAccount((r, a) => DungeonEnd(r, a, typeof(AdventEndAns), EnumDefine.GameModeT.ADVENT));
			m_Handlers[Command.Revive] = WithAccount(Revive);
		}

		/// <summary>
		/// The revive of a fallen hero: the rubies left after the price (WaitFor_Revive sets them)
		/// and the revived job.
		/// </summary>
		HttpReply Revive(JsonData request, Account account)
		{
			ReviveReq req = Read<ReviveReq>(request);
			int price = (int)Program.GlobalRef("NRFR").Max;
			if (account.Ruby < price)
				return HttpReply.Error(StatusLackOfMoney);
			account.Ruby -= price;

			ReviveAns ans = HttpAnswers.Blank<ReviveAns>();
			ans.ruby = account.Ruby;
			ans.job = req.job;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Today's daily dungeons (id: chapter, sec: seconds left of the day) and advents (id:
		/// chapter) in the lobby's EventDay answer.
		/// </summary>
		static void AddDungeonEvents(EventDayAns ans)
		{
			int secondsLeft = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
			foreach (int chapter in TableChapters("DailyDungeonData.txt"))
			{
				tEventData daily = HttpAnswers.Blank<tEventData>();
				daily.id = chapter;
				daily.sec = secondsLeft;
				ans.dailyevt.Add(daily);
			}
			foreach (int chapter in TableChapters("AdventData.txt"))
			{
				tEventData advent = HttpAnswers.Blank<tEventData>();
				advent.id = chapter;
				ans.adventevt.Add(advent);
			}
		}

		// The distinct values of a table's Chapter column, in the order of its rows.
		static List<int> TableChapters(string table)
		{
			List<int> chapters = new List<int>();
			string path = Path.Combine(Program.DataFolder ?? string.Empty, table);
			if (!File.Exists(path))
				return chapters;
			string[] lines = File.ReadAllLines(path);
			int column = Array.IndexOf(lines[0].Trim().Split(','), "Chapter");
			for (int i = 1; i < lines.Length && column >= 0; ++i)
			{
				string[] cells = lines[i].Trim().Split(',');
				int chapter;
				if (cells.Length > column && int.TryParse(cells[column], out chapter) && !chapters.Contains(chapter))
					chapters.Add(chapter);
			}
			return chapters;
		}

		/// <summary>
		/// The start of a battle (a dungeon's or a stage's, GameStart): the hero and stage asked for
		/// with the account's money, play keys and horns.
		/// </summary>
		HttpReply DungeonStart(JsonData request, Account account, Command command, Type answerType)
		{
			object ans = HttpAnswers.Blank(answerType);
			HttpAnswers.SetMember(ans, "result", HttpAnswers.SuccessResult(command));
			HttpAnswers.SetMember(ans, "charjobcd", Int(request, "charjobcd"));
			HttpAnswers.SetMember(ans, "stagecd", Int(request, "stagecd"));
			HttpAnswers.SetMember(ans, "coin", account.Gold);
			HttpAnswers.SetMember(ans, "ruby", account.Ruby);
			// The raid answers its horns, the daily dungeon and the advent their play keys.
			HttpAnswers.SetMember(ans, "hornamt", account.Horn);
			HttpAnswers.SetMember(ans, "torchamt", account.Torch);
			return HttpReply.Ok(ans);
		}

		HttpReply DungeonEnd(JsonData request, Account account, Type answerType, EnumDefine.GameModeT gameMode)
		{
			int gameResult = Int(request, "gameresult");
			object ans = EndBattle(request, account, answerType, gameResult);
			if (gameResult == DungeonCleared)
			{
				DungeonClears.Record(account, Int(request, "charjobcd"), gameMode, Int(request, "stagecd"), Int(request, "playtm"));
				List<tItemData> items = (List<tItemData>)answerType.GetProperty("itemlist").GetValue(ans);
				items.AddRange(DungeonDrop(account, gameMode, Int(request, "stagecd"), Int(request, "charjobcd")));
				HttpAnswers.SetMember(ans, "itemcnt", items.Count);
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A cleared raid's, daily dungeon's or advent's drop, from the reward list row (RaidRewardList,
		/// DailyDungeonRewardList, AdventRewardList) of its stage's RewardID (RaidData,
		/// DailyDungeonData, AdventData): each drop slot (ItemDropID) comes with its chance in percent
		/// (ItemDropProb) and count, at most ItemDropNum of them, as the stages' drops; the items
		/// join the account's.
		/// </summary>
		List<tItemData> DungeonDrop(Account account, EnumDefine.GameModeT gameMode, int stagecd, int job)
		{
			if (gameMode == EnumDefine.GameModeT.RAID)
			{
				RaidData stage = Program.ReadTable("RaidData", c => new RaidData().setData(c)).Find(a => a.ID == stagecd);
				RaidRewardList reward = stage == null ? null : Program.ReadTable("RaidRewardList", c => new RaidRewardList().setData(c)).Find(r => r.ID == stage.RewardID);
				if (reward != null)
					return DropItems(account, reward.ItemDropID, reward.ItemDropCount, reward.ItemDropProb, reward.ItemDropNum, job);
			}
			else if (gameMode == EnumDefine.GameModeT.DAILY)
			{
				DailyDungeonData stage = Program.ReadTable("DailyDungeonData", c => new DailyDungeonData().setData(c)).Find(a => a.ID == stagecd);
				DailyDungeonRewardList reward = stage == null ? null : Program.ReadTable("DailyDungeonRewardList", c => new DailyDungeonRewardList().setData(c)).Find(r => r.ID == stage.RewardID);
				if (reward != null)
					return DropItems(account, reward.ItemDropID, reward.ItemDropCount, reward.ItemDropProb, reward.ItemDropNum, job);
			}
			else if (gameMode == EnumDefine.GameModeT.ADVENT)
			{
				AdventData stage = Program.ReadTable("AdventData", c => new AdventData().setData(c)).Find(a => a.ID == stagecd);
				AdventRewardList reward = stage == null ? null : Program.ReadTable("AdventRewardList", c => new AdventRewardList().setData(c)).Find(r => r.ID == stage.RewardID);
				if (reward != null)
					return DropItems(account, reward.ItemDropID, reward.ItemDropCount, reward.ItemDropProb, reward.ItemDropNum, job);
			}
			return new List<tItemData>();
		}

		/// <summary>
		/// The end of a battle of a dungeon or the training tower: the gold and exp the client
		/// counted are added to the account and its character, the potions used are taken
		/// (UsePotions), and the answer of that type carries them with the stage, the game result,
		/// the rank and the play keys and horns.
		/// </summary>
		static object EndBattle(JsonData request, Account account, Type answerType, int gameResult)
		{
			int job = Int(request, "charjobcd");
			account.Gold += Math.Max(0, Int(request, "coin")) + Math.Max(0, Int(request, "addcoin"));
			Character character = CharacterOrNew(account, job);
			bool levelUp = AddExp(character, Int(request, "exp"));

			object ans = HttpAnswers.Blank(answerType);
			HttpAnswers.SetMember(ans, "stagecd", Int(request, "stagecd"));
			HttpAnswers.SetMember(ans, "gameresult", gameResult);
			HttpAnswers.SetMember(ans, "charjobcd", job);
			HttpAnswers.SetMember(ans, "charlvl", character.Level);
			HttpAnswers.SetMember(ans, "charexp", character.Exp);
			HttpAnswers.SetMember(ans, "levelupflg", levelUp ? 1 : 0);
			HttpAnswers.SetMember(ans, "coin", Int(request, "coin"));
			HttpAnswers.SetMember(ans, "addcoin", Int(request, "addcoin"));
			HttpAnswers.SetMember(ans, "totalcoin", account.Gold);
			HttpAnswers.SetMember(ans, "rank", Int(request, "rank"));
			FieldInfo keysField = answerType.GetField("TorchNHornInfo");
			tTorchNHornInfo keys = (tTorchNHornInfo)keysField.GetValue(ans);
			keys.torch = account.Torch;
			keys.horn = account.Horn;
			keysField.SetValue(ans, keys);
			((List<tUpdateItem>)answerType.GetProperty("sitemlist").GetValue(ans)).AddRange(UsePotions(account, request));
			return ans;
		}
	}
}

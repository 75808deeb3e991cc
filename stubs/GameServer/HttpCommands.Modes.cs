// Stands in for the game server's weekly and tower modes: the post-advent week (PosAdvent* 1101-1107),
// the infinity tower (InfiniteTower* 370-375), the training tower (Training* 610-613) and the challenge
// event (ChallengeList 321, ChallengeComplete 322). Each account's records of these modes live in the
// ModeStore; the rankings are made over the accounts that have played. The stages, chapters and
// challenges come from the client's tables in the data folder (PosAdventData, IfTowerData,
// IfTowerWeekRewardData, TrainingTowerStageData, ChallengeModeData); the post-advent and challenge
// rewards (PosAdventUnitRewardData, PosAdventRankRewardData_*, ChallengeModeData) go to the mailbox.
using System;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	/// <summary>
	/// One account's records of the weekly and tower modes.
	/// </summary>
	public class ModeRecord
	{
		public Account Account;

		// Post-advent: the week the record is of, the difficulty chosen (-1: none yet), the best
		// score, the entry tickets and the previous week's reward (0 none, 1 waiting, 2 taken),
		// with that week, its difficulty and score.
		public int PosAdventWeek;
		public int PosAdventDiff = -1;
		public int PosAdventScore;
		public int PosAdventTickets;
		public int PosAdventPrevReward;
		public int PosAdventPrevWeek;
		public int PosAdventPrevDiff;
		public int PosAdventPrevScore;

		// Infinity tower: the best score and the tries of the week, the week reward
		// (EnumDefine.WeekRewardT) and the instant clear tickets.
		public int TowerScore;
		public int TowerTries;
		public int TowerReward = (int)EnumDefine.WeekRewardT.None;
		public int InstantClearTickets;

		// Training tower: the best rank per stage.
		public Dictionary<int, int> TrainingRanks = new Dictionary<int, int>();

		// Challenge event: the current challenge (0: not given yet, -1: all done) and its count.
		public int ChallengeId;
		public int ChallengeCount;
	}

	public static class ModeStore
	{
		// Post-advent entry tickets of a week.
		public const int PosAdventWeekTickets = 5;
		public const int WeekSeconds = 7 * 24 * 60 * 60;

		static readonly Dictionary<int, ModeRecord> s_Records = new Dictionary<int, ModeRecord>();

		public static ModeRecord Of(Account account)
		{
			ModeRecord record;
			if (!s_Records.TryGetValue(account.Id, out record))
			{
				record = new ModeRecord();
				record.Account = account;
				s_Records[account.Id] = record;
			}
			return record;
		}

		/// <summary>
		/// The records with a score above 0, best first (the earlier account first on a tie).
		/// </summary>
		public static List<ModeRecord> Ranking(Func<ModeRecord, int> score)
		{
			List<ModeRecord> ranked = new List<ModeRecord>();
			foreach (ModeRecord record in s_Records.Values)
			{
				if (score(record) > 0)
					ranked.Add(record);
			}
			ranked.Sort((a, b) => score(b) != score(a) ? score(b).CompareTo(score(a)) : a.Account.Id.CompareTo(b.Account.Id));
			return ranked;
		}

		/// <summary>
		/// The week number since 1970-01-05 (a Monday) and the seconds left in it.
		/// </summary>
		public static int Week(out int secondsLeft)
		{
			long seconds = (long)(DateTime.UtcNow - new DateTime(1970, 1, 5, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
			secondsLeft = WeekSeconds - (int)(seconds % WeekSeconds);
			return (int)(seconds / WeekSeconds);
		}
	}

	/// <summary>
	/// The client's tables the modes read, from the data folder beside ServerAddressData.
	/// </summary>
	public static class ModeTables
	{
		static List<PosAdventData> s_PosAdvent;
		static List<IfTowerData> s_Tower;
		static List<IfTowerWeekRewardData> s_TowerReward;
		static List<TrainingTowerStageData> s_Training;
		static List<ChallengeModeData> s_Challenge;

		public static List<PosAdventData> PosAdvent
		{
			get { return s_PosAdvent ?? (s_PosAdvent = Program.ReadTable("PosAdventData", c => new PosAdventData().setData(c))); }
		}

		public static List<IfTowerData> Tower
		{
			get { return s_Tower ?? (s_Tower = Program.ReadTable("IfTowerData", c => new IfTowerData().setData(c))); }
		}

		public static List<IfTowerWeekRewardData> TowerReward
		{
			get { return s_TowerReward ?? (s_TowerReward = Program.ReadTable("IfTowerWeekRewardData", c => new IfTowerWeekRewardData().setData(c))); }
		}

		public static List<TrainingTowerStageData> Training
		{
			get { return s_Training ?? (s_Training = Program.ReadTable("TrainingTowerStageData", c => new TrainingTowerStageData().setData(c))); }
		}

		public static List<ChallengeModeData> Challenge
		{
			get { return s_Challenge ?? (s_Challenge = Program.ReadTable("ChallengeModeData", c => new ChallengeModeData().setData(c))); }
		}

		static List<StageData> s_Stage;

		/// <summary>
		/// The normal stages (GameStart charges an auto retry's AutoGold).
		/// </summary>
		public static List<StageData> Stage
		{
			get { return s_Stage ?? (s_Stage = Program.ReadTable("StageData", c => new StageData().setData(c))); }
		}

		/// <summary>
		/// The chapters of the post-advent table in order of first appearance.
		/// </summary>
		public static List<int> PosAdventChapters()
		{
			List<int> chapters = new List<int>();
			foreach (PosAdventData row in PosAdvent)
			{
				if (!chapters.Contains(row.Chapter))
					chapters.Add(row.Chapter);
			}
			return chapters;
		}
	}

	public partial class HttpCommands
	{
		// HttpDispatcher shows text 5503 (the post-advent time is over) for PosAdventStart 476.
		const int StatusPosAdventClosed = 476;
		// Entries of one ranking page.
		const int RankPageSize = 20;

		void AddModeHandlers()
		{
			m_Handlers[Command.PosAdventInfo] = WithAccount(PosAdventInfo);
			m_Handlers[Command.PosAdventSelect] = WithAccount(PosAdventSelect);
			m_Handlers[Command.PosAdventStart] = WithAccount(PosAdventStart);
			m_Handlers[Command.PosAdventEnd] = WithAccount(PosAdventEnd);
			m_Handlers[Command.PosAdventRank] = WithAccount((r, a) => PosAdventRanking(r, a, false));
			m_Handlers[Command.PosAdventFriendRank] = WithAccount((r, a) => PosAdventRanking(r, a, true));
			m_Handlers[Command.PosAdventReward] = WithAccount(PosAdventReward);
			m_Handlers[Command.InfiniteTowerStart] = WithAccount(InfiniteTowerStart);
			m_Handlers[Command.InfiniteTowerEnd] = WithAccount(InfiniteTowerEnd);
			m_Handlers[Command.InfiniteTowerInstance] = WithAccount(InfiniteTowerInstance);
			m_Handlers[Command.InfiniteTowerReward] = WithAccount(InfiniteTowerReward);
			m_Handlers[Command.InfiniteTowerTotalRank] = WithAccount((r, a) => InfiniteTowerRanking(r, a, false));
			m_Handlers[Command.InfiniteTowerKaKaoRank] = WithAccount((r, a) => InfiniteTowerRanking(r, a, true));
			m_Handlers[Command.TrainingList] = WithAccount(TrainingList);
			m_Handlers[Command.TrainingStart] = WithAccount(TrainingStart);
			m_Handlers[Command.TrainingEnd] = WithAccount((r, a) => TrainingEnd(r, a, false));
			m_Handlers[Command.TrainingInstance] = WithAccount((r, a) => TrainingEnd(r, a, true));
			m_Handlers[Command.ChallengeList] = WithAccount(ChallengeList);
			m_Handlers[Command.ChallengeComplete] = WithAccount(ChallengeComplete);
		}

		/// <summary>
		/// The infinity tower's part of the login answer: the week's best score, rank, tries and
		/// reward state, and the instant clear tickets.
		/// </summary>
		static void FillModeLogin(Account account, LoinAns ans)
		{
			ModeRecord record = ModeStore.Of(account);
			List<ModeRecord> ranking = ModeStore.Ranking(r => r.TowerScore);
			ans.iftinfo.score = record.TowerScore;
			ans.iftinfo.trycnt = record.TowerTries;
			ans.iftinfo.rank = ranking.IndexOf(record) + 1;
			ans.iftinfo.playercnt = ranking.Count;
			ans.iftinfo.ifrf = record.TowerReward;
			ans.acctinfo.it = record.InstantClearTickets;
		}

		/// <summary>
		/// The season events running, with their seconds left: the challenge event
		/// (EVENT_CHALLENGEMODE_01) while the challenge table has challenges, and the 100th-day event
		/// (EVENT_100THDAY) while its reward table has rewards, to the end of the week.
		/// Every answer that carries seasonevt replaces the client's list with it.
		/// </summary>
		public static List<tEventData> SeasonEvents()
		{
			List<tEventData> events = new List<tEventData>();
			if (Program.Social.Event100thDayRewards.Count > 0)
			{
				tEventData event100thDay = HttpAnswers.Blank<tEventData>();
				event100thDay.id = (int)EnumDefine.SeasonEventT.EVENT_100THDAY;
				ModeStore.Week(out event100thDay.sec);
				events.Add(event100thDay);
			}
			if (ModeTables.Challenge.Count > 0)
			{
				tEventData challenge = HttpAnswers.Blank<tEventData>();
				challenge.id = (int)EnumDefine.SeasonEventT.EVENT_CHALLENGEMODE_01;
				ModeStore.Week(out challenge.sec);
				events.Add(challenge);
			}
			return events;
		}

		// ---- post-advent -------------------------------------------------------------------------

		/// <summary>
		/// The week's record of the account: a new week keeps whether the last one earned a reward,
		/// then starts with no difficulty, no score and full tickets.
		/// </summary>
		static ModeRecord PosAdventRecord(Account account, int week)
		{
			ModeRecord record = ModeStore.Of(account);
			if (record.PosAdventWeek != week)
			{
				record.PosAdventPrevReward = record.PosAdventScore > 0 ? 1 : 0;
				record.PosAdventPrevWeek = record.PosAdventWeek;
				record.PosAdventPrevDiff = record.PosAdventDiff;
				record.PosAdventPrevScore = record.PosAdventScore;
				record.PosAdventWeek = week;
				record.PosAdventDiff = -1;
				record.PosAdventScore = 0;
				record.PosAdventTickets = ModeStore.PosAdventWeekTickets;
			}
			return record;
		}

		/// <summary>
		/// The chapter of a week: the table's chapters take turns week by week (0 when there is none).
		/// </summary>
		static int PosAdventChapter(int week)
		{
			List<int> chapters = ModeTables.PosAdventChapters();
			if (chapters.Count == 0)
				return 0;
			return chapters[((week % chapters.Count) + chapters.Count) % chapters.Count];
		}

		HttpReply PosAdventInfo(JsonData request, Account account)
		{
			int secondsLeft;
			int week = ModeStore.Week(out secondsLeft);
			ModeRecord record = PosAdventRecord(account, week);
			List<ModeRecord> ranking = ModeStore.Ranking(r => r.PosAdventWeek == week ? r.PosAdventScore : 0);

			PosAdventInfoAns ans = HttpAnswers.Blank<PosAdventInfoAns>();
			ans.chapter = PosAdventChapter(week);
			ans.pchapter = PosAdventChapter(week - 1);
			ans.diff = record.PosAdventDiff;
			ans.ltm = secondsLeft;
			ans.mltm = ModeStore.WeekSeconds;
			ans.score = record.PosAdventScore;
			ans.rank = ranking.IndexOf(record) + 1;
			ans.maxuser = ranking.Count;
			ans.ticket = record.PosAdventTickets;
			// WaitFor_PosAdventInfo takes rw 0 as a reward waiting to be taken.
			ans.rw = record.PosAdventPrevReward == 1 ? 0 : 1;
			return HttpReply.Ok(ans);
		}

		HttpReply PosAdventSelect(JsonData request, Account account)
		{
			PosAdventSelectReq req = Read<PosAdventSelectReq>(request);
			int secondsLeft;
			int week = ModeStore.Week(out secondsLeft);
			if (req.diff < (int)EnumDefine.PosAdventDiffT.Easy || req.diff > (int)EnumDefine.PosAdventDiffT.Hard
				|| FindPosAdvent(PosAdventChapter(week), req.diff) == null)
				return HttpReply.Error(StatusBadRequest);

			ModeRecord record = PosAdventRecord(account, week);
			record.PosAdventDiff = req.diff;

			PosAdventSelectAns ans = HttpAnswers.Blank<PosAdventSelectAns>();
			ans.diff = record.PosAdventDiff;
			return HttpReply.Ok(ans);
		}

		static PosAdventData FindPosAdvent(int chapter, int diff)
		{
			return ModeTables.PosAdvent.Find(d => d.Chapter == chapter && (int)d.Diff == diff);
		}

		/// <summary>
		/// A run of the week's chapter at the chosen difficulty takes one ticket; the week's key
		/// (weekid) comes back with the end.
		/// </summary>
		HttpReply PosAdventStart(JsonData request, Account account)
		{
			PosAdventStartReq req = Read<PosAdventStartReq>(request);
			int secondsLeft;
			int week = ModeStore.Week(out secondsLeft);
			ModeRecord record = PosAdventRecord(account, week);
			if (req.chapter != PosAdventChapter(week))
				return HttpReply.Error(StatusPosAdventClosed);
			if (record.PosAdventDiff < 0 || record.PosAdventTickets <= 0)
				return HttpReply.Error(StatusBadRequest);
			record.PosAdventTickets--;

			PosAdventStartAns ans = HttpAnswers.Blank<PosAdventStartAns>();
			ans.seasonevt = SeasonEvents();
			ans.weekid = week;
			ans.paticket = record.PosAdventTickets;
			ans.chapter = req.chapter;
			ans.diff = record.PosAdventDiff;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The end of a run: the potions used are taken (UsePotions) and its score is kept when it is
		/// the week's best (a run also ends when the hero falls to the boss's finishing attack or
		/// gives up: clear 0); a clear also sends the score band's rewards (PosAdventUnitRewardData)
		/// to the mailbox.
		/// </summary>
		HttpReply PosAdventEnd(JsonData request, Account account)
		{
			PosAdventEndReq req = Read<PosAdventEndReq>(request);
			int secondsLeft;
			int week = ModeStore.Week(out secondsLeft);
			if (req.weekid != week)
				return HttpReply.Error(StatusPosAdventClosed);
			ModeRecord record = PosAdventRecord(account, week);

			PosAdventEndAns ans = HttpAnswers.Blank<PosAdventEndAns>();
			ans.sitemlist = UsePotions(account, request);
			ans.clear = req.clear;
			ans.score = req.score;
			record.PosAdventScore = Math.Max(record.PosAdventScore, req.score);
			List<ModeRecord> ranking = ModeStore.Ranking(r => r.PosAdventWeek == week ? r.PosAdventScore : 0);
			ans.rankno = ranking.IndexOf(record) + 1;
			if (req.clear != 1)
				return HttpReply.Ok(ans);
			foreach (PosAdventUnitRewardData row in Program.ReadTable("PosAdventUnitRewardData", c => new PosAdventUnitRewardData().setData(c))
				.FindAll(r => r.Chapter == req.chapter && (int)r.Diff == record.PosAdventDiff && req.score >= r.ScoreMin && req.score <= r.ScoreMax))
			{
				Social.SendMail(account, row.MailCategoryT, (EnumDefine.MailT)(int)row.MailRewardT, row.RewardV, row.RewardC, 0, string.Empty);
				ans.rwitemn++;
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A page of the week's ranking from rank rankno (empty past the end); the friend ranking
		/// holds the account itself, the accounts it knows as friends being kept elsewhere.
		/// </summary>
		HttpReply PosAdventRanking(JsonData request, Account account, bool friends)
		{
			int secondsLeft;
			int week = ModeStore.Week(out secondsLeft);
			PosAdventRecord(account, week);
			List<ModeRecord> ranking = ModeStore.Ranking(r => r.PosAdventWeek == week ? r.PosAdventScore : 0);
			List<tRankingData> lists = RankPage(ranking, r => r.PosAdventScore, friends ? account : null, Int(request, "rankno"));
			if (friends)
			{
				PosAdventFriendRankAns friendAns = HttpAnswers.Blank<PosAdventFriendRankAns>();
				friendAns.lists = lists;
				return HttpReply.Ok(friendAns);
			}
			PosAdventRankAns ans = HttpAnswers.Blank<PosAdventRankAns>();
			ans.lists = lists;
			return HttpReply.Ok(ans);
		}

		static List<tRankingData> RankPage(List<ModeRecord> ranking, Func<ModeRecord, int> score, Account only, int from)
		{
			List<tRankingData> lists = new List<tRankingData>();
			for (int i = Math.Max(0, from - 1); i < ranking.Count && (only != null || lists.Count < RankPageSize); ++i)
			{
				ModeRecord record = ranking[i];
				if (only != null && record.Account != only)
					continue;
				Character character = record.Account.FindCharacter(record.Account.ActiveJob);
				tRankingData row = HttpAnswers.Blank<tRankingData>();
				row.i = record.Account.Id;
				row.r = i + 1;
				row.s = score(record);
				row.n = record.Account.Nickname;
				row.c = record.Account.ActiveJob;
				row.lvl = character != null ? character.Level : 1;
				row.plvl = character != null ? character.PvpLevel : 1;
				row.pf = (int)EnumDefine.ShowProfileT.SHOW;
				lists.Add(row);
			}
			return lists;
		}

		/// <summary>
		/// The last week's reward goes to the mailbox once: the row of that week's difficulty's rank
		/// reward table (PosAdventRankRewardData_Easy, _Normal, _Hard) that holds the account's rank
		/// (or rank percent) among that week's scores.
		/// </summary>
		HttpReply PosAdventReward(JsonData request, Account account)
		{
			int secondsLeft;
			ModeRecord record = PosAdventRecord(account, ModeStore.Week(out secondsLeft));
			if (record.PosAdventPrevReward != 1)
				return HttpReply.Error(StatusBadRequest);
			record.PosAdventPrevReward = 2;

			int week = record.PosAdventPrevWeek;
			List<ModeRecord> ranking = ModeStore.Ranking(r => r.PosAdventWeek == week ? r.PosAdventScore : r.PosAdventPrevWeek == week ? r.PosAdventPrevScore : 0);
			int rank = ranking.IndexOf(record) + 1;
			Func<PosAdventRankRewardData, int> place = r => r.RankingT == EnumDefine.PosAdventRankingT.PERCENT ? rank * 100 / ranking.Count : rank;
			string table = "PosAdventRankRewardData_" + new[] { "Easy", "Normal", "Hard" }[record.PosAdventPrevDiff];
			PosAdventRankRewardData row = Program.ReadTable(table, c => new PosAdventRankRewardData().setData(c)).Find(r => place(r) >= r.Min && place(r) <= r.Max);
			if (row != null)
				Social.SendMail(account, row.MailCategoryT, (EnumDefine.MailT)(int)row.MailRewardT, row.RewardV, row.RewardC, 0, string.Empty);
			return HttpReply.Ok(HttpAnswers.Blank<PosAdventRewardAns>());
		}

		// ---- infinity tower ----------------------------------------------------------------------

		/// <summary>
		/// A climb takes one horn; the tower's first floor must be in the table.
		/// </summary>
		HttpReply InfiniteTowerStart(JsonData request, Account account)
		{
			InfiniteTowerStartReq req = Read<InfiniteTowerStartReq>(request);
			if (account.Horn < 1 || ModeTables.Tower.Find(t => t.StageID == req.stagecd) == null)
				return HttpReply.Error(StatusBadRequest);
			account.Horn--;

			InfiniteTowerStartAns ans = HttpAnswers.Blank<InfiniteTowerStartAns>();
			ans.seasonevt = SeasonEvents();
			ans.charjobcd = req.charjobcd;
			ans.stagecd = req.stagecd;
			ans.hornamt = account.Horn;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The end of a climb: the gold won is added, the try counted, the score kept when it is
		/// the week's best and the potions used taken (UsePotions); coin answers the gold total.
		/// </summary>
		HttpReply InfiniteTowerEnd(JsonData request, Account account)
		{
			InfiniteTowerEndReq req = Read<InfiniteTowerEndReq>(request);
			ModeRecord record = ModeStore.Of(account);
			account.Gold += Math.Max(0, req.coin);
			record.TowerTries++;
			record.TowerScore = Math.Max(record.TowerScore, req.score);
			List<ModeRecord> ranking = ModeStore.Ranking(r => r.TowerScore);

			InfiniteTowerEndAns ans = HttpAnswers.Blank<InfiniteTowerEndAns>();
			ans.coin = account.Gold;
			ans.score = record.TowerScore;
			ans.rank = ranking.IndexOf(record) + 1;
			ans.playernum = ranking.Count;
			ans.trycnt = record.TowerTries;
			ans.playtm = req.playtm;
			ans.sitemlist = UsePotions(account, request);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// An instant clear up to the floor asked: one instant clear ticket and one horn, the
		/// gold the client counted for the floors.
		/// </summary>
		HttpReply InfiniteTowerInstance(JsonData request, Account account)
		{
			InfiniteTowerInstanceReq req = Read<InfiniteTowerInstanceReq>(request);
			ModeRecord record = ModeStore.Of(account);
			if (record.InstantClearTickets < 1 || account.Horn < 1)
				return HttpReply.Error(StatusBadRequest);
			record.InstantClearTickets--;
			account.Horn--;
			account.Gold += Math.Max(0, req.coin);

			InfiniteTowerInstanceAns ans = HttpAnswers.Blank<InfiniteTowerInstanceAns>();
			ans.seasonevt = SeasonEvents();
			ans.charjobcd = req.charjobcd;
			ans.stagecd = req.stagecd;
			ans.hornamt = account.Horn;
			ans.coin = account.Gold;
			ans.it = record.InstantClearTickets;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The week reward waiting (WeekRewardT.NOTRECV): the rubies of the reward row of the
		/// account's rank (or rank percent).
		/// </summary>
		HttpReply InfiniteTowerReward(JsonData request, Account account)
		{
			ModeRecord record = ModeStore.Of(account);
			InfiniteTowerRewardAns ans = HttpAnswers.Blank<InfiniteTowerRewardAns>();
			if (record.TowerReward != (int)EnumDefine.WeekRewardT.NOTRECV)
			{
				ans.result = StatusBadRequest;
				ans.rubyamt = account.Ruby;
				return HttpReply.Ok(ans);
			}

			List<ModeRecord> ranking = ModeStore.Ranking(r => r.TowerScore);
			int rank = ranking.IndexOf(record) + 1;
			int percent = ranking.Count > 0 ? rank * 100 / ranking.Count : 100;
			foreach (IfTowerWeekRewardData row in ModeTables.TowerReward)
			{
				int value = row.RankingT == EnumDefine.IFTowerRankingT.PERCENT ? percent : rank;
				if (rank > 0 && value >= row.Min && value <= row.Max)
				{
					account.Ruby += row.RewardNum;
					break;
				}
			}
			record.TowerReward = (int)EnumDefine.WeekRewardT.RECV;
			ans.result = (int)FenroNia.HttpErrorCode.SUCCEEDED;
			ans.rubyamt = account.Ruby;
			return HttpReply.Ok(ans);
		}

		HttpReply InfiniteTowerRanking(JsonData request, Account account, bool friends)
		{
			List<ModeRecord> ranking = ModeStore.Ranking(r => r.TowerScore);
			List<tRankingData> lists = RankPage(ranking, r => r.TowerScore, friends ? account : null, Int(request, "rankno"));
			if (friends)
			{
				InfiniteTowerKaKaoRankAns friendAns = HttpAnswers.Blank<InfiniteTowerKaKaoRankAns>();
				friendAns.lists = lists;
				return HttpReply.Ok(friendAns);
			}
			InfiniteTowerTotalRankAns ans = HttpAnswers.Blank<InfiniteTowerTotalRankAns>();
			ans.lists = lists;
			return HttpReply.Ok(ans);
		}

		// ---- training tower ----------------------------------------------------------------------

		HttpReply TrainingList(JsonData request, Account account)
		{
			TrainingListAns ans = HttpAnswers.Blank<TrainingListAns>();
			foreach (KeyValuePair<int, int> stage in ModeStore.Of(account).TrainingRanks)
			{
				TrainingListData data = new TrainingListData();
				data.scd = stage.Key;
				data.rk = stage.Value;
				ans.lists.Add(data);
			}
			ans.lists.Sort((a, b) => a.scd.CompareTo(b.scd));
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The stages open one after another: a stage can be entered when the one before it is
		/// cleared; it takes the stage's horns (NeedTorch). The result in the answer says which.
		/// </summary>
		HttpReply TrainingStart(JsonData request, Account account)
		{
			TrainingStartReq req = Read<TrainingStartReq>(request);
			ModeRecord record = ModeStore.Of(account);
			TrainingTowerStageData stage = ModeTables.Training.Find(s => s.ID == req.stagecd);

			TrainingStartAns ans = HttpAnswers.Blank<TrainingStartAns>();
			ans.seasonevt = SeasonEvents();
			ans.charjobcd = req.charjobcd;
			ans.stagecd = req.stagecd;
			if (stage == null || (req.stagecd > 1 && !record.TrainingRanks.ContainsKey(req.stagecd - 1)))
				ans.result = StatusBadRequest;
			else if (account.Horn < stage.NeedTorch)
				ans.result = StatusBadRequest;
			else
			{
				account.Horn -= stage.NeedTorch;
				ans.result = (int)FenroNia.HttpErrorCode.SUCCEEDED;
			}
			ans.hornamt = account.Horn;
			ans.coin = account.Gold;
			ans.ruby = account.Ruby;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The end of a training stage (or its instant clear): the gold and exp the client counted
		/// are added and a clear keeps the best rank of the stage.
		/// </summary>
		HttpReply TrainingEnd(JsonData request, Account account, bool instant)
		{
			int stagecd = Int(request, "stagecd");
			int rank = Int(request, "rank");
			// The instant clear always clears; a played stage tells it by its game result (1).
			int gameresult = instant ? 1 : Int(request, "gameresult");
			ModeRecord record = ModeStore.Of(account);
			if (instant)
			{
				// Only a cleared stage is cleared at once, for a ticket and the stage's horns.
				TrainingTowerStageData stage = ModeTables.Training.Find(s => s.ID == stagecd);
				if (stage == null || !record.TrainingRanks.ContainsKey(stagecd) || record.InstantClearTickets < 1 || account.Horn < stage.NeedTorch)
					return HttpReply.Error(StatusBadRequest);
				record.InstantClearTickets--;
				account.Horn -= stage.NeedTorch;
			}

			object ans = EndBattle(request, account, instant ? typeof(TrainingInstanceAns) : typeof(TrainingEndAns), gameresult);
			if (gameresult == 1 && rank > (int)EnumDefine.StageRankT.NONE)
			{
				int best;
				record.TrainingRanks.TryGetValue(stagecd, out best);
				record.TrainingRanks[stagecd] = Math.Max(best, rank);
			}
			return HttpReply.Ok(ans);
		}

		// ---- challenge event ---------------------------------------------------------------------

		/// <summary>
		/// The account's current challenge: the table's first one until one is completed.
		/// </summary>
		HttpReply ChallengeList(JsonData request, Account account)
		{
			ModeRecord record = ModeStore.Of(account);
			if (record.ChallengeId == 0 && ModeTables.Challenge.Count > 0)
				record.ChallengeId = ModeTables.Challenge[0].ID;

			ChallengeListAns ans = HttpAnswers.Blank<ChallengeListAns>();
			ans.cd = record.ChallengeId;
			ans.cnt = record.ChallengeCount;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Completing the current challenge sends its reward (RewardType, RewardValue, RewardCount) to
		/// the mailbox and gives the next one of the table, -1 after the last
		/// (ChallengeModeManager.EventStatT.ChallengeComplete).
		/// </summary>
		HttpReply ChallengeComplete(JsonData request, Account account)
		{
			ChallengeCompleteReq req = Read<ChallengeCompleteReq>(request);
			ModeRecord record = ModeStore.Of(account);
			if (req.chcd <= 0 || req.chcd != record.ChallengeId)
				return HttpReply.Error(StatusBadRequest);

			int index = ModeTables.Challenge.FindIndex(c => c.ID == record.ChallengeId);
			ChallengeModeData done = index >= 0 ? ModeTables.Challenge[index] : null;
			if (done != null)
				Social.SendMail(account, RewardCategory(done.RewardType), done.RewardType, done.RewardValue, done.RewardType == EnumDefine.MailT.ITEM ? done.RewardCount : 1, 0, done.Name);
			record.ChallengeId = index >= 0 && index + 1 < ModeTables.Challenge.Count ? ModeTables.Challenge[index + 1].ID : -1;
			record.ChallengeCount = 0;

			ChallengeCompleteAns ans = HttpAnswers.Blank<ChallengeCompleteAns>();
			ans.nextchcd = record.ChallengeId;
			return HttpReply.Ok(ans);
		}
	}
}

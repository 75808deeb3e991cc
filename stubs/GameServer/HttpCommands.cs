// Stands in for the game server's command logic: answers each HTTP command of HttpSendHelper. The
// account commands (login chain, characters, stage records, gold, items, tutorial step) read and
// change the AccountStore; every other command gets HttpAnswers' plain answer of its type. Payments
// are never taken: a purchase answers as not paid.
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	public class HttpReply
	{
		public int Status;
		public object Data;

		public static HttpReply Ok(object data)
		{
			HttpReply reply = new HttpReply();
			reply.Status = HttpCommands.StatusOk;
			reply.Data = data;
			return reply;
		}

		public static HttpReply Error(int status)
		{
			HttpReply reply = new HttpReply();
			reply.Status = status;
			return reply;
		}
	}

	public partial class HttpCommands
	{
		public const int StatusOk = 200;
		public const int StatusBadRequest = 400;
		// HttpHandler.ResultCode.NOT_FOUND_ACCOUNT.
		public const int StatusNoAccount = 359;
		// HttpHandler.ResultCode.NULL_PARAMETER: a parameter the command can't take, such as an item
		// the account doesn't hold, or a locked or worn one to sell.
		const int StatusNullParameter = 211;
		// HttpDispatcher shows text 132 for CreateNickName 408.
		public const int StatusNicknameTaken = 408;
		// A Version status other than 200 and 212 (maintenance): HttpDispatcher shows the update notice.
		public const int StatusOldVersion = 426;
		// HttpHandler.ResultCode.AOS_PAY_ERROR: the purchase was not paid.
		const int ResultNotPaid = 214;
		// WaitFor_Coupon shows text 478 for 368 (no such coupon), 479 for 421 (this account took it).
		const int ResultNoCoupon = 368;
		const int ResultCouponTaken = 421;
		// WaitFor_RegisterJalvaZa: the platform id is another account's (text 5369).
		const int ResultTransferIdTaken = 430;

		delegate HttpReply Handler(JsonData request);

		// A command of one account: it runs with the account the request names (AccountOf).
		delegate HttpReply AccountHandler(JsonData request, Account account);

		readonly Dictionary<Command, Handler> m_Handlers;

		readonly Random m_DropRandom = new Random();

		AccountStore Store
		{
			get { return Program.Store; }
		}

		public HttpCommands()
		{
			m_Handlers = new Dictionary<Command, Handler>
			{
				{ Command.NetworkStatus, NetworkStatus },
				{ Command.Version, Version },
				{ Command.PromotionCheck, PromotionCheck },
				{ Command.AuthJalvaZa, r => Auth(r, typeof(AuthJalvaZaAns)) },
				{ Command.AuthZalmeVia, r => Auth(r, typeof(ZalmeViaAuthAns)) },
				{ Command.AuthPlayPark, r => Auth(r, typeof(AuthPlayParkAns)) },
				{ Command.RegisterJalvaZa, RegisterJalvaZa },
				{ Command.CreateAccount, CreateAccount },
				{ Command.CreateNickName, CreateNickName },
				{ Command.CountCharacter, WithAccount(CountCharacter) },
				{ Command.ChoiceCharacter, WithAccount(ChoiceCharacter) },
				{ Command.BuyCharacter, WithAccount(BuyCharacter) },
				{ Command.Login, WithAccount(Login) },
				{ Command.LeaveGame, r => Leave(r, true) },
				{ Command.ReturnGame, r => Leave(r, false) },
				{ Command.StageList, WithAccount(StageList) },
				{ Command.ItemList, WithAccount(ItemList) },
				{ Command.TutorialStep, WithAccount(TutorialStep) },
				{ Command.GameStart, WithAccount(GameStart) },
				{ Command.GameEnd, WithAccount(GameEnd) },
				{ Command.GameResultFail, WithAccount(GameResultFail) },
				{ Command.EquipItem, WithAccount(EquipItem) },
				{ Command.UnEquipItem, WithAccount(UnEquipItem) },
				{ Command.LockItem, WithAccount(LockItem) },
				{ Command.SellItem, WithAccount(SellItem) },
				{ Command.SellItemCnt, WithAccount(SellItemCnt) },
				{ Command.BuyCash, r => NotPaid(r, Command.BuyCash) },
				{ Command.ShopPackage, WithAccount(ShopPackage) },
				{ Command.ShopPackageList, WithAccount(ShopPackageList) },
				{ Command.PresentRuby, r => NotPaid(r, Command.PresentRuby) },
				{ Command.Verify_Billing_ForTW, r => NotPaid(r, Command.Verify_Billing_ForTW) },
				{ Command.Coupon, WithAccount(Coupon) },
				{ Command.PvPPrivateGameEnd, WithAccount(PvPPrivateGameEnd) },
				{ Command.PvPVictoryMsg, WithAccount(PvPVictoryMsg) },
			};
			AddGuildHandlers();
			AddPvpHandlers();
			AddGvGHandlers();
			AddSocialHandlers();
			AddModeHandlers();
			AddItemHandlers();
			AddLobbyHandlers();
			AddOptionHandlers();
			AddDungeonHandlers();
			AddPartyHandlers();
		}

		/// <summary>
		/// The reply to one command; a command no handler of the client knows gets status 400, a
		/// request for an account that does not exist 359.
		/// </summary>
		public HttpReply Answer(int cmd, JsonData request)
		{
			lock (Program.Sync)
			{
				Command command = (Command)cmd;
				Handler handler;
				if (m_Handlers.TryGetValue(command, out handler))
					return handler(request);

				if (!HttpAnswers.IsKnown(command))
					return HttpReply.Error(StatusBadRequest);

				Account account = AccountOf(request);
				if (account == null && Int(request, "acctid") > 0)
					return HttpReply.Error(StatusNoAccount);
				return HttpReply.Ok(HttpAnswers.Generic(command, request, account));
			}
		}

		// ---- title: version, promotion, accounts ------------------------------------------------

		HttpReply NetworkStatus(JsonData request)
		{
			NetStatusAns ans = HttpAnswers.Blank<NetStatusAns>();
			// WaitFor_NetworkStatus opens the maintenance notice on 0 and goes on to the version check otherwise.
			ans.result = Program.Maintenance ? 0 : HttpAnswers.SuccessResult(Command.NetworkStatus);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The version check: the server's app version (the game's own when none is held); a game
		/// older than the one held is refused.
		/// </summary>
		HttpReply Version(JsonData request)
		{
			VersionReq req = Read<VersionReq>(request);
			if (req.version < Program.AppVersion)
				return HttpReply.Error(StatusOldVersion);
			return HttpReply.Ok(HttpAnswers.Generic(Command.Version, request, null));
		}

		HttpReply PromotionCheck(JsonData request)
		{
			PromotionCheckReq req = Read<PromotionCheckReq>(request);
			PromotionCheckAns ans = HttpAnswers.Blank<PromotionCheckAns>();
			// The promotion value the client asks about comes back as it is (0: no promotion).
			ans.result = req.promotion;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Platform sign-in by master id: the account made with that id, or acctid 0 while it has
		/// no nickname yet (the client then asks for one).
		/// </summary>
		HttpReply Auth(JsonData request, Type answerType)
		{
			string masterid = Str(request, "masterid");
			Account account = Store.FindByKey(masterid);

			object ans = HttpAnswers.Blank(answerType);
			HttpAnswers.SetMember(ans, "result", 0);
			HttpAnswers.SetText(ans, "masterid", masterid);
			if (account != null && account.Nickname.Length > 0)
			{
				Store.LastActive = account;
				HttpAnswers.SetMember(ans, "acctid", account.Id);
				HttpAnswers.SetText(ans, "nicknm", account.Nickname);
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The options' ID transfer: the account made with masterid (this device's guest id) is also
		/// found by the platform id transferid from now on, so a sign-in with it on another device
		/// (AuthJalvaZa) gets this account. 430: that platform id already has another account.
		/// </summary>
		HttpReply RegisterJalvaZa(JsonData request)
		{
			RegisterJalvaZaReq req = Read<RegisterJalvaZaReq>(request);
			Account account = Store.FindByKey(req.masterid);
			if (account == null)
				return HttpReply.Error(StatusNoAccount);

			RegisterJalvaZaAns ans = HttpAnswers.Blank<RegisterJalvaZaAns>();
			ans.masterid = req.masterid;
			Account holder = Store.FindByKey(req.transferid);
			if (string.IsNullOrEmpty(req.transferid) || (holder != null && holder != account))
			{
				ans.result = ResultTransferIdTaken;
				return HttpReply.Ok(ans);
			}
			account.TransferId = req.transferid;
			ans.result = (int)FenroNia.HttpErrorCode.SUCCEEDED;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Guest and account-name sign-up: the account of that id, made on first use. Result 1
		/// asks the client for a nickname.
		/// </summary>
		HttpReply CreateAccount(JsonData request)
		{
			CreateAccountReq req = Read<CreateAccountReq>(request);
			Account account = Store.FindByKey(req.kakaoid);
			if (account == null)
				account = Store.Create(req.kakaoid);
			Store.LastActive = account;

			CreateAccountAns ans = HttpAnswers.Blank<CreateAccountAns>();
			ans.acctid = account.Id;
			ans.kakaoid = account.Key;
			ans.nicknm = account.Nickname;
			ans.result = account.Nickname.Length == 0 ? 1 : 0;
			return HttpReply.Ok(ans);
		}

		HttpReply CreateNickName(JsonData request)
		{
			CreateNickNameReq req = Read<CreateNickNameReq>(request);
			string nickname = (req.nickname ?? string.Empty).Trim();
			if (nickname.Length == 0)
				return HttpReply.Error(StatusBadRequest);

			Account account = Store.FindById(req.acctid);
			if (account == null)
				account = Store.FindByKey(req.masterid);
			if (account == null && string.IsNullOrEmpty(req.masterid))
				return HttpReply.Error(StatusNoAccount);

			Account holder = Store.FindByNickname(nickname);
			if (holder != null && holder != account)
				return HttpReply.Error(StatusNicknameTaken);
			// A platform sign-in without an account yet (AuthJalvaZa answered acctid 0) makes it here.
			if (account == null)
				account = Store.Create(req.masterid);

			// A new account's first name: its welcome gift waits in the mailbox.
			if (account.Nickname.Length == 0)
				Array.ForEach(SocialStore.Welcome, gift => SendReward(account, gift));
			account.Nickname = nickname;
			if (account.Key.Length == 0 && !string.IsNullOrEmpty(req.masterid))
				account.Key = req.masterid;
			Store.LastActive = account;

			CreateNickNameAns ans = HttpAnswers.Blank<CreateNickNameAns>();
			ans.acctid = account.Id;
			ans.nickname = account.Nickname;
			return HttpReply.Ok(ans);
		}

		HttpReply Leave(JsonData request, bool leaving)
		{
			Account account = Store.FindByKey(Str(request, "kakaoid"));
			if (account == null)
				account = Store.LastActive;
			if (account == null)
				return HttpReply.Error(StatusNoAccount);

			account.Leaving = leaving;
			object ans = HttpAnswers.Blank(leaving ? typeof(LeaveGameAns) : typeof(ReturnGameAns));
			HttpAnswers.SetMember(ans, "result", 1);
			return HttpReply.Ok(ans);
		}

		// ---- characters and login ---------------------------------------------------------------

		HttpReply CountCharacter(JsonData request, Account account)
		{
			CountCharacterAns ans = HttpAnswers.Blank<CountCharacterAns>();
			ans.count = account.Characters.Count;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The first character, chosen after the tutorial; it becomes the active one.
		/// </summary>
		HttpReply ChoiceCharacter(JsonData request, Account account)
		{
			ChoiceCharacterReq req = Read<ChoiceCharacterReq>(request);
			Character character = AddCharacter(account, req.charjobcd, req.headcd, req.facecd);
			account.ActiveJob = character.Job;

			ChoiceCharacterAns ans = HttpAnswers.Blank<ChoiceCharacterAns>();
			ans.charjobcd = character.Job;
			ans.headcd = character.Hair;
			ans.facecd = character.Face;
			return HttpReply.Ok(ans);
		}

		HttpReply BuyCharacter(JsonData request, Account account)
		{
			BuyCharacterReq req = Read<BuyCharacterReq>(request);
			// A new character costs the hero price of the GlobalRef table (HBPR), as the client shows it.
			if (account.FindCharacter(req.charjobcd) == null)
			{
				int price = HeroPrice();
				if (account.Gold < price)
					return HttpReply.Error(StatusBadRequest);
				account.Gold -= price;
			}
			Character character = AddCharacter(account, req.charjobcd, req.headcd, req.facecd);

			BuyCharacterAns ans = HttpAnswers.Blank<BuyCharacterAns>();
			ans.coin = account.Gold;
			ans.charinfo = CharData(character);
			return HttpReply.Ok(ans);
		}

		static Character AddCharacter(Account account, int job, int hair, int face)
		{
			Character character = account.FindCharacter(job);
			if (character == null)
			{
				character = new Character();
				character.Job = job;
				account.Characters.Add(character);
			}
			character.Hair = hair;
			character.Face = face;
			return character;
		}

		HttpReply Login(JsonData request, Account account)
		{
			LoginReq req = Read<LoginReq>(request);
			Social.CountMission(account, EnumDefine.MissionCategoryT.LOGIN, 1);
			if (account.FindCharacter(req.job) != null)
				account.ActiveJob = req.job;
			if (account.FindCharacter(account.ActiveJob) == null && account.Characters.Count > 0)
				account.ActiveJob = account.Characters[0].Job;

			LoinAns ans = HttpAnswers.Blank<LoinAns>();
			// The day's first login: its daily login reward is in the totals below.
			bool daily = DailyLogin(account);
			foreach (Character character in account.Characters)
			{
				ans.charlist.Add(CharData(character));
			}

			tAcctData info = ans.acctinfo;
			info.job = account.ActiveJob;
			info.nm = account.Nickname;
			info.coin = account.Gold;
			info.ruby = account.Ruby;
			info.fp = account.FriendPoint;
			info.iic = account.InstanceSlots;
			info.ric = account.RuneSlots;
			info.eic = account.PartsSlots;
			info.pic = account.PetSlots;
			info.torch = account.Torch;
			info.horn = account.Horn;
			info.ur = account.Leaving ? 1 : 0;
			info.pf = AccountOptions.ProfileImageOf(account);
			info.rc = Social.FreeSpins(account);
			info.pklist = PackageBuyCounts(account);
			// A returning player's comeback day (the lobby shows its gift at the first login of a day).
			ans.cb = ComebackDay(account);
			// The lobby shows the daily login reward popup on today's row (ano) at the first login of a day.
			info.daily = daily || ans.cb > 0 ? 1 : 0;
			info.ano = Social.Of(account).DailyDay;
			// One count per step-up gacha kind, each followed by ';' (WaitFor_Login reads Max of them).
			info.sug = string.Empty;
			for (int i = 0; i < (int)EnumDefine.StepUpGachaT.Max; ++i)
			{
				info.sug += "0;";
			}

			ans.pvpinfo.msg = account.VictoryMessage;
			PvpRecord pvp = Program.Pvp.Get(account.Id);
			ans.pvpinfo.pcnt = pvp.Tickets;
			ans.pvpinfo.ptm = Program.Pvp.SecondsToNextTicket(pvp);
			FillModeLogin(account, ans);
			ans.uuid = account.Key;
			ans.skey = account.SessionKey;
			ans.ts = account.TutorialStep;
			return HttpReply.Ok(ans);
		}

		static tCharData CharData(Character character)
		{
			tCharData data = HttpAnswers.Blank<tCharData>();
			data.job = character.Job;
			data.lvl = character.Level;
			data.exp = character.Exp;
			data.plvl = character.PvpLevel;
			data.pexp = character.PvpExp;
			data.hc = character.Hair;
			data.fc = character.Face;
			return data;
		}

		// ---- lists of the login chain -----------------------------------------------------------

		HttpReply StageList(JsonData request, Account account)
		{
			StageListAns ans = HttpAnswers.Blank<StageListAns>();
			foreach (StageRecord record in account.Stages)
			{
				tStageData data = HttpAnswers.Blank<tStageData>();
				data.jcd = record.Job;
				data.scd = record.Stage;
				data.nr = record.NormalRank;
				data.ntm = record.NormalTime;
				data.tr = record.TimeAttackRank;
				data.ttm = record.TimeAttackTime;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply ItemList(JsonData request, Account account)
		{
			// The parts; the other groups have their own lists (HttpCommands.Items.cs).
			ItemListAns ans = HttpAnswers.Blank<ItemListAns>();
			foreach (Item item in ItemsOf(account, EnumDefine.ItemGroupT.Parts))
			{
				ans.lists.Add(ItemData(item));
			}
			return HttpReply.Ok(ans);
		}

		static tItemData ItemData(Item item)
		{
			tItemData data = HttpAnswers.Blank<tItemData>();
			data.iid = item.Id;
			data.icd = item.Code;
			data.cjcd = item.Job;
			data.job = item.Job;
			data.slot = item.Slot;
			data.parts = item.Parts;
			data.g = item.Grade;
			data.qcd = item.Quality;
			data.rx = item.RankExp;
			data.lvl = item.Level;
			data.exp = item.Exp;
			data.skc = ItemSkillOf(item);
			data.skl = item.SkillLevel;
			data.lb = item.LimitBreak;
			data.sc = item.Count;
			data.lf = item.Locked ? 1 : 0;
			data.rs = item.RuneSlots;
			return data;
		}

		HttpReply TutorialStep(JsonData request, Account account)
		{
			TutorialStepReq req = Read<TutorialStepReq>(request);
			account.TutorialStep = req.step;

			TutorialStepAns ans = HttpAnswers.Blank<TutorialStepAns>();
			ans.result = StatusOk;
			ans.step = account.TutorialStep;
			return HttpReply.Ok(ans);
		}

		// ---- stages ------------------------------------------------------------------------------

		HttpReply GameStart(JsonData request, Account account)
		{
			GameStartReq req = Read<GameStartReq>(request);
			// An auto retry run is flagged on the macro's first start only (WaitRoom_SingleUI): that
			// start pays the stage's AutoGold, which the client took off when the macro was switched on.
			if (req.autoretry)
			{
				StageData stage = ModeTables.Stage.Find(s => s.ID == req.stagecd);
				if (stage != null)
					account.Gold = Math.Max(0, account.Gold - stage.AutoGold);
			}
			// The start answer of the dungeons (HttpCommands.Dungeons.cs), with the season events.
			HttpReply reply = DungeonStart(request, account, Command.GameStart, typeof(GameStartAns));
			((GameStartAns)reply.Data).seasonevt = SeasonEvents();
			return reply;
		}

		/// <summary>
		/// A cleared stage: the gold and exp the client counted are added, the rank is kept when
		/// it is the best so far, the level follows the ChExpData table and the potions used are
		/// taken (UsePotions).
		/// </summary>
		HttpReply GameEnd(JsonData request, Account account)
		{
			GameEndReq req = Read<GameEndReq>(request);
			account.Gold += Math.Max(0, req.coin) + Math.Max(0, req.addcoin);
			Character character = CharacterOrNew(account, req.charjobcd);
			bool levelUp = AddExp(character, req.exp);

			StageRecord record = account.GetStage(req.charjobcd, req.stagecd);
			bool accountFirst = !account.Stages.Exists(s => s.Stage == req.stagecd && (s.NormalRank > 0 || s.TimeAttackRank > 0));
			bool jobFirst = record.NormalRank == 0 && record.TimeAttackRank == 0;
			if (req.gametype == (int)EnumDefine.StageClearT.TimeAttack)
			{
				record.TimeAttackRank = Math.Max(record.TimeAttackRank, req.rank);
				record.TimeAttackTime = record.TimeAttackTime == 0 ? req.cleartm : Math.Min(record.TimeAttackTime, req.cleartm);
			}
			else
			{
				record.NormalRank = Math.Max(record.NormalRank, req.rank);
				record.NormalTime = record.NormalTime == 0 ? req.cleartm : Math.Min(record.NormalTime, req.cleartm);
			}

			GameEndAns ans = HttpAnswers.Blank<GameEndAns>();
			ans.stagecd = req.stagecd;
			ans.gametype = req.gametype;
			ans.charjobcd = req.charjobcd;
			ans.charlvl = character.Level;
			ans.charexp = character.Exp;
			ans.levelupflg = levelUp ? 1 : 0;
			ans.coin = req.coin;
			ans.addcoin = req.addcoin;
			ans.totalcoin = account.Gold;
			ans.rank = req.rank;
			// The potions used in the battle are taken before its drops are given (the client sets
			// the stacks of sitemlist first, then those of itemlist).
			ans.sitemlist = UsePotions(account, request);
			ans.itemlist = StageDrops(account, req, accountFirst, jobFirst);
			ans.itemcnt = ans.itemlist.Count;
			ans.TorchNHornInfo.torch = account.Torch;
			ans.TorchNHornInfo.horn = account.Horn;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// What a cleared stage gives by its StageRewardData row (StageData.RewardID), as
		/// RewardItemUI lists it: on the first clear that FirstClearFlag names (the account's:
		/// UserFirstClear*, the job's: FirstClear*) its first clear items, else each drop item by its
		/// chance in percent. An item of the active job (JobT.Active) comes for the job that cleared.
		/// </summary>
		List<tItemData> StageDrops(Account account, GameEndReq req, bool accountFirst, bool jobFirst)
		{
			StageData stage = ModeTables.Stage.Find(s => s.ID == req.stagecd);
			StageRewardData reward = stage == null ? null : Program.ReadTable("StageRewardData", cells => new StageRewardData().setData(cells)).Find(r => r.ID == stage.RewardID);
			if (reward == null)
				return new List<tItemData>();
			int[] ids = reward.ItemDropID;
			int[] counts = reward.ItemDropCount;
			float[] chances = reward.ItemDropProb;
			EnumDefine.StageClearRewardT flag = reward.FirstClearFlag;
			if (accountFirst && (flag == EnumDefine.StageClearRewardT.Account_Normal || flag == EnumDefine.StageClearRewardT.Account_Job_Normal))
			{
				ids = reward.UserFirstClearDropID;
				counts = reward.UserFirstClearNumID;
				chances = null;
			}
			else if (jobFirst && (flag == EnumDefine.StageClearRewardT.Job_Noraml || flag == EnumDefine.StageClearRewardT.Account_Job_Normal))
			{
				ids = reward.FirstClearDropID;
				counts = reward.FirstClearNum;
				chances = null;
			}
			return DropItems(account, ids, counts, chances, ids.Length, req.charjobcd);
		}

		/// <summary>
		/// Gives each drop slot's item (ids, counts) that its chance in percent lets through (every
		/// slot when chances is null), at most maxDrops of them, to the account; an item of the active
		/// job comes for job. Returns the items given, as the answers list them.
		/// </summary>
		List<tItemData> DropItems(Account account, int[] ids, int[] counts, float[] chances, int maxDrops, int job)
		{
			List<tItemData> given = new List<tItemData>();
			for (int i = 0, drops = 0; i < ids.Length && drops < maxDrops; ++i)
			{
				global::ItemData row = ItemRow(ids[i]);
				if (row == null || counts[i] <= 0 || (chances != null && m_DropRandom.NextDouble() * 100.0 >= chances[i]))
					continue;
				drops++;
				foreach (Item item in GiveItems(account, row, counts[i], job))
				{
					given.Add(Given(item, row.StackC > 1 ? counts[i] : 1));
				}
			}
			return given;
		}

		/// <summary>
		/// Takes the potions that a battle's end reports as used (useitems: the HP, then the MP
		/// potions its potion buttons spent, PortionBtnUI) off the account's stacks of the item
		/// sheet's HPPortion and MPPortion items; returns each stack touched with the count it
		/// keeps (0: gone), as the end answers' sitemlist carries them.
		/// </summary>
		static List<tUpdateItem> UsePotions(Account account, JsonData request)
		{
			List<tUpdateItem> left = new List<tUpdateItem>();
			JsonData used = request != null && request.IsObject && ((IDictionary)request).Contains("useitems") ? request["useitems"] : null;
			EnumDefine.ItemT[] potions = { EnumDefine.ItemT.HPPortion, EnumDefine.ItemT.MPPortion };
			List<global::ItemData> rows = used == null ? null : Program.ReadTable("ItemData", cells => new global::ItemData().setData(cells));
			for (int i = 0; used != null && used.IsArray && i < used.Count && i < potions.Length; ++i)
			{
				global::ItemData potion = rows.Find(r => r.Type == (int)potions[i]);
				if (potion != null && used[i].IsInt && (int)used[i] > 0)
					TakeMaterials(account, new int[] { potion.ID }, new int[] { (int)used[i] }, left);
			}
			return left;
		}

		HttpReply GameResultFail(JsonData request, Account account)
		{
			GameResultFailReq req = Read<GameResultFailReq>(request);
			account.Gold += Math.Max(0, req.coin);
			Character character = CharacterOrNew(account, req.charjobcd);
			bool levelUp = AddExp(character, req.exp);

			GameResultFailAns ans = HttpAnswers.Blank<GameResultFailAns>();
			ans.stagecd = req.stagecd;
			ans.gametype = req.gametype;
			ans.charjobcd = req.charjobcd;
			ans.charlvl = character.Level;
			ans.charexp = character.Exp;
			ans.levelupflg = levelUp ? 1 : 0;
			// WaitFor_GameResultFail takes coin as the gold total.
			ans.coin = account.Gold;
			ans.sitemlist = UsePotions(account, request);
			ans.TorchNHornInfo.torch = account.Torch;
			ans.TorchNHornInfo.horn = account.Horn;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The account's character of that job; a job the account has no character of (the
		/// tutorial's battle comes before the first character) is answered as a new one, not kept.
		/// </summary>
		static Character CharacterOrNew(Account account, int job)
		{
			Character character = account.FindCharacter(job);
			if (character == null)
			{
				character = new Character();
				character.Job = job;
			}
			return character;
		}

		static bool AddExp(Character character, int exp)
		{
			int before = character.Level;
			character.Exp += Math.Max(0, exp);
			foreach (ChExpData row in Program.Levels)
			{
				if ((ulong)character.Exp >= row.AcumExp && row.Lv > character.Level)
					character.Level = row.Lv;
			}
			return character.Level > before;
		}

		// ---- items -------------------------------------------------------------------------------

		HttpReply EquipItem(JsonData request, Account account)
		{
			EquipItemReq req = Read<EquipItemReq>(request);
			if (!Wear(account, EnumDefine.ItemGroupT.Parts, req.equipitemid, req.unequipitemid, req.slot, req.charjobcd))
				return HttpReply.Error(StatusNullParameter);

			EquipItemAns ans = HttpAnswers.Blank<EquipItemAns>();
			ans.equipitemid = req.equipitemid;
			ans.unequipitemid = req.unequipitemid;
			ans.slot = req.slot;
			ans.charjobcd = req.charjobcd;
			return HttpReply.Ok(ans);
		}

		HttpReply UnEquipItem(JsonData request, Account account)
		{
			UnEquipItemReq req = Read<UnEquipItemReq>(request);
			Item item = account.FindItem(req.equipitemid);
			if (item != null)
				item.Slot = -1;

			UnEquipItemAns ans = HttpAnswers.Blank<UnEquipItemAns>();
			ans.equipitemid = req.equipitemid;
			return HttpReply.Ok(ans);
		}

		HttpReply LockItem(JsonData request, Account account)
		{
			LockItemReq req = Read<LockItemReq>(request);
			Item item = account.FindItem(req.itemid);
			if (item == null)
				return HttpReply.Error(StatusNullParameter);
			item.Locked = req.lockflag == 1;

			LockItemAns ans = HttpAnswers.Blank<LockItemAns>();
			ans.itemid = req.itemid;
			ans.lockflag = req.lockflag;
			ans.itemtype = req.itemtype;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Sold items leave the account for the price the client shows (ItemHelper.GetSellPrice):
		/// a part by its grade and quality on PartsSellPriceData, any other item by its ItemData
		/// SellPrice per unit; refused when one is not the account's, locked or worn.
		/// </summary>
		HttpReply SellItem(JsonData request, Account account)
		{
			SellItemReq req = Read<SellItemReq>(request);
			int[] sold = req.itemlist ?? new int[0];
			List<PartsSellPriceData> partPrices = Program.ReadTable("PartsSellPriceData", cells => new PartsSellPriceData().setData(cells));
			int price = 0;
			foreach (int id in sold)
			{
				Item item = account.FindItem(id);
				if (item == null || item.Locked || item.Slot >= 0)
					return HttpReply.Error(StatusNullParameter);
				if (GroupOf(item.Code) == EnumDefine.ItemGroupT.Parts)
				{
					PartsSellPriceData partPrice = partPrices.Find(r => r.grade == item.Grade);
					price += partPrice == null ? 0 : ByQuality(partPrice.sellPrice, item.Quality);
				}
				else
					price += ItemRow(item.Code).SellPrice * item.Count;
			}
			account.Items.RemoveAll(item => Array.IndexOf(sold, item.Id) >= 0);
			account.Gold += price;

			SellItemAns ans = HttpAnswers.Blank<SellItemAns>();
			ans.acctid = account.Id;
			ans.itemtype = req.itemtype;
			ans.itemlist = sold;
			ans.money = account.Gold;
			return HttpReply.Ok(ans);
		}

		HttpReply SellItemCnt(JsonData request, Account account)
		{
			SellItemCntReq req = Read<SellItemCntReq>(request);
			Item item = account.FindItem(req.itemid);
			if (item != null)
			{
				item.Count -= Math.Max(0, req.itemcnt);
				if (item.Count <= 0)
					account.Items.Remove(item);
			}

			SellItemCntAns ans = HttpAnswers.Blank<SellItemCntAns>();
			ans.itemid = req.itemid;
			ans.itemcnt = req.itemcnt;
			ans.money = account.Gold;
			return HttpReply.Ok(ans);
		}

		// ---- purchases, coupons, PvP ---------------------------------------------------------------

		/// <summary>
		/// Real-money purchases are not taken here: the answer says not paid and carries the
		/// receipt's signature back so the client can drop it. Nothing is credited.
		/// </summary>
		HttpReply NotPaid(JsonData request, Command command)
		{
			Account account = AccountOf(request);
			object ans = HttpAnswers.Generic(command, request, account);
			// WaitFor_Verify_Billing_ForTW credits only on result 1; the others show the pay error.
			HttpAnswers.SetMember(ans, "result", command == Command.Verify_Billing_ForTW ? 0 : ResultNotPaid);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A coupon of the server's list (SocialStore.Coupons) gives its reward as mail, once an account;
		/// the answer lists the mail.
		/// </summary>
		HttpReply Coupon(JsonData request, Account account)
		{
			string code = Read<CouponReq>(request).couponid ?? string.Empty;
			CouponAns ans = HttpAnswers.Blank<CouponAns>();
			Gift gift;
			if (!SocialStore.Coupons.TryGetValue(code, out gift))
				ans.result = ResultNoCoupon;
			else if (Social.Of(account).Coupons.Contains(code))
				ans.result = ResultCouponTaken;
			else
			{
				Social.Of(account).Coupons.Add(code);
				ans.result = HttpAnswers.SuccessResult(Command.Coupon);
				ans.lists.Add(PostBoxData(SendReward(account, gift)));
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The result of a 1:1 PvP game is the one the client reports (win or lose); it counts in
		/// the account's PvP record (PvpStore.AddResult), whose new totals and rank come back.
		/// </summary>
		HttpReply PvPPrivateGameEnd(JsonData request, Account account)
		{
			PvPPrivateGameEndReq req = Read<PvPPrivateGameEndReq>(request);
			PvpRecord record = Program.Pvp.Get(account.Id);
			Program.Pvp.AddResult(record, req.result == 1);
			object ans = HttpAnswers.Generic(Command.PvPPrivateGameEnd, request, account);
			HttpAnswers.SetMember(ans, "result", req.result);
			HttpAnswers.SetMember(ans, "battlept", record.BattlePoints);
			HttpAnswers.SetMember(ans, "rank", Program.Pvp.RankOf(record));
			HttpAnswers.SetMember(ans, "pcs", record.Score);
			HttpAnswers.SetMember(ans, "pwc", record.Wins);
			HttpAnswers.SetMember(ans, "ptc", record.Plays);
			HttpAnswers.SetMember(ans, "ws", record.WinStreak);
			HttpAnswers.SetMember(ans, "ls", record.LoseStreak);
			return HttpReply.Ok(ans);
		}

		HttpReply PvPVictoryMsg(JsonData request, Account account)
		{
			account.VictoryMessage = Read<PvPVictoryMsgReq>(request).msg ?? string.Empty;
			PvPVictoryMsgAns ans = HttpAnswers.Blank<PvPVictoryMsgAns>();
			ans.msg = account.VictoryMessage;
			return HttpReply.Ok(ans);
		}

		// ---- request reading -----------------------------------------------------------------------

		/// <summary>
		/// The handler of a command of one account; a request for an account that does not exist
		/// gets status 359 and does not reach it.
		/// </summary>
		Handler WithAccount(AccountHandler handler)
		{
			return request =>
			{
				Account account = AccountOf(request);
				if (account == null)
					return HttpReply.Error(StatusNoAccount);
				return handler(request, account);
			};
		}

		/// <summary>
		/// The account the request names by acctid; a request without one is taken to come from the
		/// last account that named itself.
		/// </summary>
		Account AccountOf(JsonData request)
		{
			int id = Int(request, "acctid");
			if (id <= 0)
				return Store.LastActive;
			Account account = Store.FindById(id);
			if (account != null)
				Store.LastActive = account;
			return account;
		}

		static T Read<T>(JsonData request)
		{
			if (request == null || !request.IsObject)
				return HttpAnswers.Blank<T>();
			return JsonMapper.ToObject<T>(request.ToJson());
		}

		static int Int(JsonData request, string name)
		{
			if (request == null || !request.IsObject || !((IDictionary)request).Contains(name))
				return 0;
			JsonData field = request[name];
			if (field == null)
				return 0;
			if (field.IsInt)
				return (int)field;
			if (field.IsLong)
				return (int)(long)field;
			return 0;
		}

		static string Str(JsonData request, string name)
		{
			if (request == null || !request.IsObject || !((IDictionary)request).Contains(name))
				return string.Empty;
			JsonData field = request[name];
			return field != null && field.IsString ? (string)field : string.Empty;
		}
	}
}

// Jobs 16-19 (PvP 1:1 and 3v3, guild, guild match, guild siege) through the game's own code: the
// lobby's or the screen's button method -> HttpSendHelper/TcpSendHelper -> the server stand-in ->
// the WaitFor_/TCP handler -> the screen, GuildManager/PvP/GvG state. Other players are the server's
// accounts acting through the server's own commands, or a second socket in the game's frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using GameServer;
using LitJson;
using UnityEngine;
using Xunit;

public class Job16To19Tests
{
	// The rows a list shows: its active children with the row script.
	static List<T> Rows<T>(GameObject list) where T : Component
	{
		List<T> rows = new List<T>();
		for (int i = 0; i < list.transform.childCount; ++i)
		{
			GameObject child = list.transform.GetChild(i).gameObject;
			if (child.activeSelf && child.GetComponent<T>() != null)
				rows.Add(child.GetComponent<T>());
		}
		return rows;
	}

	// A guild the player masters with `members` more players who asked to join and were taken in
	// (through the server's own commands); the game learns of it from the bottom menu's guild
	// button (GuildInfo), and the guild screen is closed again.
	static Guild GuildOf(Account master, int members)
	{
		NetMessages.CreateGuildReq create = new NetMessages.CreateGuildReq();
		create.acctid = master.Id;
		create.guildnm = "Guild" + master.Id;
		int guildId = (int)Game.AskServer(Command.CreateGuild, create)["guildid"];
		for (int i = 0; i < members; ++i)
		{
			Account member = Game.OtherPlayer("Member" + master.Id + "_" + i);
			NetMessages.JoinGuildMemberReq join = new NetMessages.JoinGuildMemberReq();
			join.acctid = member.Id;
			join.guildid = guildId;
			Game.AskServer(Command.JoinGuildMember, join);
			NetMessages.AcceptGuildMemberReq accept = new NetMessages.AcceptGuildMemberReq();
			accept.acctid = master.Id;
			accept.guildid = guildId;
			accept.acceptacctid = member.Id;
			Game.AskServer(Command.AcceptGuildMember, accept);
		}

		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Guild"));
		Assert.True(Game.RunUntil(() => GuildManager.GetGuildState() == GuildManager.GuildState.JOIN && EngineHost.Find("PF_GuildUI") != null));
		EngineHost.Find("PF_GuildUI").GetComponent<GuildUI>().PushBackBtn();
		lock (Program.Sync)
		{
			return Program.Guilds.FindById(guildId);
		}
	}

	static void PushPopupOk()
	{
		UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).SendMessage("PushOkBtn");
	}

	// The message popup is up (then closed with its OK button).
	static bool TakeMessagePopup()
	{
		GameObject popup = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk);
		if (!popup.activeSelf)
			return false;
		popup.SendMessage("PushOkBtn");
		return true;
	}

	// Another player's PvP client (Game.Peer), connected under its own account.
	sealed class PvPPeer : Game.Peer
	{
		public PvPPeer(Account account) : base(NetworkHelper.tcpippvp_, NetworkHelper.tcppvpport_)
		{
			Packet.ConnectPvPServerReq req = new Packet.ConnectPvPServerReq();
			req.acctid = (uint)account.Id;
			req.job = (uint)account.ActiveJob;
			req.level = 1;
			req.name = Convert.ToBase64String(Encoding.UTF8.GetBytes(account.Nickname));
			req.picspath = string.Empty;
			req.victorymsg = string.Empty;
			req.guildname = string.Empty;
			Send(Packet.CMD.C_PVP_CONNECT_SERVER, req);
		}
	}

	// ---- job 16: PvP 1:1 -----------------------------------------------------------------------

	// From the 1:1 screen on: its start button (a ticket left) opens the match scene, which
	// connects to the PvP server and asks for a match; a second player (the returned socket, an
	// archer) asking too is shown as the challenger; when both count-downs are over the game starts
	// (a ticket paid) in the PvP battle scene, which begins once both players are loaded.
	static PvPPeer StartPvPGame(Account account)
	{
		int tickets = PlayerDataManager.GetPvP11PlayCount();
		EngineHost.Find("PF_PVP_Private").GetComponent<PvpPrivateUI>().PushStartBtn();
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "07_PvPMatchScene"));
		Account rival = Game.OtherPlayer("Rival" + account.Id, EnumDefine.JobT.AC);
		PvPPeer peer = new PvPPeer(rival);
		Packet.PvPPrivateMatchingReq matching;
		matching.gametype = 4;
		peer.Send(Packet.CMD.C_PVP_PRIVATE_MATCHING, matching);
		// The challenger's data replaces the player list (an earlier game's players may still be in
		// it: the list is only renewed by the next game's start or challenger).
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetGamePlayerInfoList().Count == 1 && PlayerDataManager.GetGamePlayerInfo(0).m_AccountId == rival.Id));
		Assert.Equal(rival.Nickname, PlayerDataManager.GetGamePlayerInfo(0).m_NickName);
		Assert.Equal(EnumDefine.JobT.AC, PlayerDataManager.GetGamePlayerInfo(0).m_JobT);

		Packet.PvPGameStartReq start;
		start.gametype = (uint)EnumDefine.GameModeT.PVP_PRIVATE;
		peer.Send(Packet.CMD.C_PVP_GAME_START, start);
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "06_PvPScene", 15f));
		Assert.Equal(2, PlayerDataManager.GetGamePlayerInfoList().Count);
		Assert.Equal(tickets - 1, PlayerDataManager.GetPvP11PlayCount());

		Packet.PvPGameLoadedReq loaded = new Packet.PvPGameLoadedReq();
		loaded.loaded = 1;
		loaded.skilllist = string.Empty;
		peer.Send(Packet.CMD.C_PVP_GAME_LOADED, loaded);
		Assert.True(Game.RunUntil(() => EngineHost.Find("_PvPScene").GetComponent<PvPScene>().IsPlayerAllReady()));
		return peer;
	}

	// The lobby's arena button opens the arena popup, whose 1:1 button asks for the player's PvP
	// standing and opens the 1:1 screen; a match is found and played (StartPvPGame). The match
	// ends when the super peer (the challenger, first in the room) reports the winner: this
	// player. The result step reports the won match, which counts in the player's record, and the
	// 1:1 result window opens.
	[Fact]
	public void PvPMatchIsPlayedAndTheWonGameCounts()
	{
		// The player fights by hand: auto play (a saved setting an earlier battle may have left on)
		// would take the attack button's place.
		UIManager.SetAutoPlayEnable(false);
		Account account = Game.LogInToLobby();
		int tickets = PlayerDataManager.GetPvP11PlayCount();
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
		Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_Arena"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_Popup_Arena") != null));
		EngineHost.Click("PF_Popup_Arena/Btn_PvP");
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_PVP_Private") != null));
		Assert.True(PlayerDataManager.GetPvP11RemainTimeForPVPOpen() > 0);

		using (PvPPeer peer = StartPvPGame(account))
		{
			// The battle's stick walks the player's warrior up to the rival (facing it), and holding
			// the attack button (A) there hits it.
			_BaseHero rival = ObjectManager.m_Heros.Find(hero => hero != ObjectManager.m_MyHero).GetComponent<_BaseHero>();
			Transform mine = ObjectManager.m_MyHero.transform;
			VCAnalogJoystickBase stick = VCAnalogJoystickBase.GetInstance("stick");
			float hp = rival.GetStatusBase(EnumDefine.BaseStatT.Min);
			VCButtonBase attack = VCButtonBase.GetInstance("A");
			Assert.True(Game.RunUntil(() =>
			{
				Vector3 way = rival.transform.position - mine.position;
				way.y = 0f;
				bool near = way.magnitude < 1.5f;
				stick.AxisX = near ? 0f : way.x / way.magnitude;
				stick.AxisY = near ? 0f : way.z / way.magnitude;
				attack.HoldTime = near ? attack.HoldTime + 1f / 30f : 0f;
				return rival.GetStatusBase(EnumDefine.BaseStatT.Min) < hp;
			}, 15f));
			stick.AxisX = stick.AxisY = attack.HoldTime = 0f;

			Packet.PvPGameEndReq end;
			end.gametype = (uint)EnumDefine.GameModeT.PVP_PRIVATE;
			end.acctid = (uint)account.Id;
			end.result = 1;
			end.hp = 100;
			peer.Send(Packet.CMD.C_PVP_GAME_END, end);
			Assert.True(Game.RunUntil(() => EngineHost.Find("PvpPrivateResultUI") != null));
		}
		Assert.Equal(1, PlayerDataManager.GetPvP11AcumWinCount());
		Assert.Equal(1, PlayerDataManager.GetPvP11WinStreak());
		Assert.Equal((int)FileManager.findGlobalRefFromId("PVPSCORE").Min, PlayerDataManager.GetPvP11CurScore());
		lock (Program.Sync)
		{
			PvpRecord record = Program.Pvp.Get(account.Id);
			Assert.Equal(1, record.Wins);
			Assert.Equal(tickets - 1, record.Tickets);
		}
	}

	// Giving up a started match (the battle scene's option) is reported as a lost match, which
	// counts in the player's record, and returns to the lobby.
	[Fact]
	public void PvPGiveUpCountsAsALoss()
	{
		Account account = Game.LogInToLobby();
		Game.Lobby().PushPvpPrivateBtn();
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_PVP_Private") != null));
		using (StartPvPGame(account))
		{
			EngineHost.Find("_PvPScene").GetComponent<PvPScene>().GiveupGame();
			Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene" && Game.Lobby().GetBaseBottomMenuUI() != null));
		}
		Assert.Equal(1, PlayerDataManager.GetPvP11AcumPlayCount());
		Assert.Equal(0, PlayerDataManager.GetPvP11AcumWinCount());
		Assert.Equal(1, PlayerDataManager.GetPvP11LoseStreak());
		lock (Program.Sync)
		{
			Assert.Equal(1, Program.Pvp.Get(account.Id).Plays);
		}
	}

	// Auto play turned on in the match (the battle's auto play button): once both players are
	// loaded the player's hero fights on its own, walks up to the rival and hits it.
	[Fact]
	public void PvPMatchOnAutoPlayIsFought()
	{
		UIManager.SetAutoPlayEnable(false);
		Account account = Game.LogInToLobby();
		Game.Lobby().PushPvpPrivateBtn();
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_PVP_Private") != null));
		using (StartPvPGame(account))
		{
			_BaseHero rival = ObjectManager.m_Heros.Find(hero => hero != ObjectManager.m_MyHero).GetComponent<_BaseHero>();
			float hp = rival.GetStatusBase(EnumDefine.BaseStatT.Min);
			Assert.True(EngineHost.Click("Anchor(TopRight)/Button_AutoPlay"));
			Assert.True(Game.RunUntil(() => rival.GetStatusBase(EnumDefine.BaseStatT.Min) < hp, 20f));
		}
		UIManager.SetAutoPlayEnable(false);
	}

	// Back in the match scene while waiting for a challenger stops the matching (the server drops
	// the player from the waiting ones) and returns to the lobby, no ticket paid; a player asking
	// for a match later waits on.
	[Fact]
	public void PvPMatchingIsStoppedFromTheMatchScene()
	{
		Account account = Game.LogInToLobby();
		int tickets = PlayerDataManager.GetPvP11PlayCount();
		Game.Lobby().PushPvpPrivateBtn();
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_PVP_Private") != null));
		Assert.True(EngineHost.Click("PF_PVP_Private/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "07_PvPMatchScene"));
		// The match scene connects and asks for a match 2 s (of its time) after it opens.
		Game.RunUntil(() => false, 1f);

		Assert.True(EngineHost.Click("UI Root/Camera/Btn_Back"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene" && Game.Lobby().GetBaseBottomMenuUI() != null));
		Assert.Equal(tickets, PlayerDataManager.GetPvP11PlayCount());

		Account late = Game.OtherPlayer("Late" + account.Id);
		using (PvPPeer peer = new PvPPeer(late))
		{
			Packet.PvPPrivateMatchingReq matching;
			matching.gametype = 4;
			peer.Send(Packet.CMD.C_PVP_PRIVATE_MATCHING, matching);
			Game.RunUntil(() => false, 0.5f);
			Assert.DoesNotContain((int)Packet.CMD.S_PVP_PRIVATE_PLAYER_DATA_BC, peer.Received);
		}
	}

	// ---- job 17: guild -------------------------------------------------------------------------

	// The bottom menu's guild button asks for the guild info and opens the guild screen on it; a
	// player without a guild makes one there (paid in gold), and the master takes in a player who
	// asked to join from the join-request list.
	[Fact]
	public void GuildIsMadeInTheGuildScreenAndTakesInAPlayerWhoAsked()
	{
		Account account = Game.LogInToLobby();
		int gold = PlayerDataManager.GetGold();
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Guild"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GuildUI") != null));
		GuildUI guildUI = EngineHost.Find("PF_GuildUI").GetComponent<GuildUI>();
		Assert.Equal(GuildManager.GuildState.NOTJOIN, GuildManager.GetGuildState());

		string name = "Knights" + account.Id;
		guildUI.m_InputGuildNameInCreate.value = name;
		Assert.True(EngineHost.Click("PF_GuildUI/m_CreateGuildObj"));
		PushPopupOk();

		Assert.True(Game.RunUntil(() => GuildManager.GetGuildState() == GuildManager.GuildState.JOIN));
		Assert.True(GuildManager.IsGuildMaster());
		Assert.Equal(name, GuildManager.GetGuildName());
		Assert.Equal(gold - (int)FileManager.findGlobalRefFromId("GNGCG").Min, PlayerDataManager.GetGold());
		Guild guild;
		lock (Program.Sync)
		{
			guild = Program.Guilds.FindByName(name);
			Assert.Equal(account.Id, guild.MasterId);
		}

		Account squire = Game.OtherPlayer("Squire" + account.Id);
		NetMessages.JoinGuildMemberReq join = new NetMessages.JoinGuildMemberReq();
		join.acctid = squire.Id;
		join.guildid = guild.Id;
		Game.AskServer(Command.JoinGuildMember, join);

		Assert.True(Game.RunUntil(() => EngineHost.Click("PF_GuildUI/Right/02_GuildMenu/Btn_JoinList")));
		GameObject requestList = guildUI.m_RequestJoinListObj.transform.Find("List").gameObject;
		Assert.True(Game.RunUntil(() => Rows<RequestJoinList_UnitUI>(requestList).Count == 1));
		Assert.True(EngineHost.Click("PF_GuildUI/Right/04_RequestJoinList/List/Item/Btn_Accept"));
		UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSelEX2).SendMessage("PushThirdBtn");

		Assert.True(Game.RunUntil(() => Rows<RequestJoinList_UnitUI>(requestList).Count == 0));
		lock (Program.Sync)
		{
			Assert.Equal(new List<int> { account.Id, squire.Id }, guild.Members);
			Assert.Empty(guild.Requests);
		}
	}

	// The guild skill screen (GuildSkillList) shows the guild's one point (a guild level's); the
	// master learns the first skill with it (LearnGuildSkill), after which the learn button refuses,
	// and so would the server; the reset (ResetGuildSkill) gives the point back.
	[Fact]
	public void GuildSkillIsLearnedWithTheGuildsPointAndRefusedWithoutOne()
	{
		Account account = Game.LogInToLobby();
		Guild guild = GuildOf(account, 0);
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Guild"));
		Assert.True(Game.RunUntil(() => EngineHost.Click("PF_GuildUI/Right/02_GuildMenu/Btn_GuildSkillInfo")));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GuildSkillUpgradeUI/List/Grid/Skill") != null));
		Assert.Equal(1, GuildManager.GetRemainSkillPoint());

		Assert.True(EngineHost.Click("PF_GuildSkillUpgradeUI/Btn_LearnSkill"));
		PushPopupOk();
		Assert.True(Game.RunUntil(() => GuildManager.GetSkillInfo(1).m_Lv == 1));
		Assert.Equal(0, GuildManager.GetRemainSkillPoint());
		Assert.Equal(1, GuildManager.GetUsedSkillPoint());
		Assert.False(EngineHost.Find("PF_GuildSkillUpgradeUI/Btn_LearnSkill").GetComponent<UIButton>().isEnabled);
		NetMessages.LearnGuildSkillReq learn = new NetMessages.LearnGuildSkillReq();
		learn.acctid = account.Id;
		learn.guildid = guild.Id;
		learn.skillcd = 2;
		Game.AskServer(Command.LearnGuildSkill, learn, HttpCommands.StatusBadRequest);

		Assert.True(EngineHost.Click("PF_GuildSkillUpgradeUI/Btn_ResetSkill"));
		PushPopupOk();
		Assert.True(Game.RunUntil(() => GuildManager.GetRemainSkillPoint() == 1 && GuildManager.GetSkillInfo(1).m_Lv == 0));
		lock (Program.Sync)
		{
			Assert.Empty(guild.Skills);
		}
	}

	// A guild at the table's top level has no next level: the guild menu's experience label shows
	// the player's experience against the top level's.
	[Fact]
	public void GuildMenuShowsTheExperienceOfATopLevelGuild()
	{
		Account account = Game.LogInToLobby();
		Guild guild = GuildOf(account, 0);
		int top = FileManager.MaxGuildLevel();
		lock (Program.Sync)
		{
			guild.Level = top;
		}
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Guild"));
		Assert.True(Game.RunUntil(() => GuildManager.GetGuildLevel() == top && EngineHost.Find("PF_GuildUI/Right/02_GuildMenu") != null));
		GuildMenuUI menu = EngineHost.Find("PF_GuildUI/Right/02_GuildMenu").GetComponent<GuildMenuUI>();
		string shown = string.Format("{0:n0} / {1:n0}", GuildManager.GetMyGuildExp(), FileManager.GetGuildLevelInfoData(top).AcumExp);
		Assert.True(Game.RunUntil(() => menu.m_LabelMyInfoExpD.text == shown));
	}

	// The player's own guild experience is the reply's contribution (acctexp, none yet), not the
	// guild's experience.
	[Fact]
	public void GuildInfoKeepsThePlayersOwnExperienceApartFromTheGuilds()
	{
		Account account = Game.LogInToLobby();
		Guild guild = GuildOf(account, 0);
		lock (Program.Sync)
		{
			guild.Exp = 500;
		}
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Guild"));
		Assert.True(Game.RunUntil(() => GuildManager.GetGuildExp() == 500));
		Assert.Equal(0, GuildManager.GetMyGuildExp());
	}

	// The guild screen makes no guild of a name shorter than two letters (message, nothing asked)
	// nor of a name another guild has (the server refuses it: message, still no guild, gold kept).
	[Fact]
	public void GuildIsNotMadeOfAShortOrATakenName()
	{
		Account account = Game.LogInToLobby();
		int gold = PlayerDataManager.GetGold();
		Account other = Game.OtherPlayer("Taker" + account.Id);
		lock (Program.Sync)
		{
			other.Gold = (int)Program.GlobalRef("GNGCG").Min;
		}
		NetMessages.CreateGuildReq create = new NetMessages.CreateGuildReq();
		create.acctid = other.Id;
		create.guildnm = "Taken" + account.Id;
		Game.AskServer(Command.CreateGuild, create);

		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Guild"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GuildUI") != null));
		GuildUI guildUI = EngineHost.Find("PF_GuildUI").GetComponent<GuildUI>();
		guildUI.m_InputGuildNameInCreate.value = "K";
		guildUI.PushCreateGuildBtn();
		Assert.True(TakeMessagePopup());
		Assert.False(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).activeSelf);

		guildUI.m_InputGuildNameInCreate.value = "Taken" + account.Id;
		guildUI.PushCreateGuildBtn();
		PushPopupOk();
		Assert.True(Game.RunUntil(TakeMessagePopup));
		Assert.Equal(GuildManager.GuildState.NOTJOIN, GuildManager.GetGuildState());
		Assert.Equal(gold, PlayerDataManager.GetGold());
		lock (Program.Sync)
		{
			Assert.Null(Program.Guilds.OfMember(account.Id));
			Assert.Equal(gold, account.Gold);
		}
	}

	// ---- job 19: guild siege -------------------------------------------------------------------

	// The battle menu's siege button asks for the siege state and opens the siege menu on it; in
	// the ready state its entry (a guild of at least GVG_SIEGE_MEMBER members) asks for the guild's
	// siege information and opens the preparation screen with the guild's squads.
	[Fact]
	public void SiegeMenuOpensOnTheServersStateAndShowsTheGuildsSquads()
	{
		Account account = Game.LogInToLobby();
		Guild guild = GuildOf(account, GeneralDefine.m_GvGSiegeMemberMin - 1);
		lock (Program.Sync)
		{
			Program.GvG.SetSiegeState(EnumDefine.GVGSiegeState.Ready, 3600);
		}

		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
		Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_GvGSiege"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GvG_Siege_MenuUI") != null));
		Assert.Equal(EnumDefine.GVGSiegeState.Ready, GvGSiegeManager.GetState());
		Assert.InRange(GvGSiegeManager.GetStateRemainTime(), 3500f, 3600f);

		EngineHost.Find("PF_GvG_Siege_MenuUI").GetComponent<GvGSiegeMenuUI>().PushSiegeReaydNProgerss();
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GvG_Siege_ReadyUI") != null));
		GvGSiegeManager.SiegeGuildInfo info = GvGSiegeManager.GetMySiegeGuildInfo();
		Assert.Equal(guild.Id, info.m_GuildId);
		Assert.Equal(guild.Name, info.m_GuildName);
		Assert.Equal(account.Id, info.GetSquadInfo(0).GetDefender(0).m_AccountId);
		Assert.Null(EngineHost.Find("PF_GvG_Siege_MenuUI"));
	}

	// ---- job 18: guild match -------------------------------------------------------------------

	// A guild with `members` players more whose master enters the guild match through the server
	// (as another player's client would), with every member.
	static Guild RivalGuild(string master, int members)
	{
		Account rival = Game.OtherPlayer(master);
		NetMessages.CreateGuildReq create = new NetMessages.CreateGuildReq();
		create.acctid = rival.Id;
		create.guildnm = "Rivals" + rival.Id;
		lock (Program.Sync)
		{
			rival.Gold = (int)Program.GlobalRef("GNGCG").Min;
		}
		int guildId = (int)Game.AskServer(Command.CreateGuild, create)["guildid"];
		Guild guild;
		lock (Program.Sync)
		{
			guild = Program.Guilds.FindById(guildId);
		}
		for (int i = 0; i < members; ++i)
		{
			Account member = Game.OtherPlayer(master + "_" + i, EnumDefine.JobT.WZ);
			NetMessages.JoinGuildMemberReq join = new NetMessages.JoinGuildMemberReq();
			join.acctid = member.Id;
			join.guildid = guildId;
			Game.AskServer(Command.JoinGuildMember, join);
			NetMessages.AcceptGuildMemberReq accept = new NetMessages.AcceptGuildMemberReq();
			accept.acctid = rival.Id;
			accept.guildid = guildId;
			accept.acceptacctid = member.Id;
			Game.AskServer(Command.AcceptGuildMember, accept);
		}
		NetMessages.GvGRequestReq entry = new NetMessages.GvGRequestReq();
		entry.acctid = rival.Id;
		entry.guildid = guildId;
		entry.member = new NetMessages.tGvGMeberData[guild.Members.Count];
		for (int i = 0; i < guild.Members.Count; ++i)
		{
			entry.member[i].aid = guild.Members[i];
			entry.member[i].job = (int)EnumDefine.JobT.WZ;
		}
		Game.AskServer(Command.GvGRequest, entry);
		return guild;
	}

	// In the entry step the town's guild match NPC opens the entry popup on the guild's members;
	// the master picks the seven players and enters them. Once the server pairs the entered
	// guilds (the ready step), the town's guild match button opens the rival popup with both
	// guilds' entered players and the room they meet in; the ready screen joins that room, where
	// each player of either guild who comes is shown ready.
	[Fact]
	public void GuildMatchEntryIsMadeInTheTownAndThePairedRivalIsShown()
	{
		lock (Program.Sync)
		{
			Program.GvG.SetStep(EnumDefine.GVGStep.GVG_EntryRegist, 3600);
		}
		Account account = Game.LogInToLobby();
		Guild guild = GuildOf(account, 6);
		Assert.Equal(EnumDefine.GVGStep.GVG_EntryRegist, PlayerDataManager.GetGVGStep());

		Game.Lobby().PushTownBtn();
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "08_TownScene"));
		Game.RunUntil(() => false, 0.5f);
		TownScene town = EngineHost.Find("_TownScene").GetComponent<TownScene>();
		town.OnGvGEntryRegistOK();
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GvGEntry_PopupUI") != null));
		GvGEntry_PopupUI entryUI = EngineHost.Find("PF_GvGEntry_PopupUI").GetComponent<GvGEntry_PopupUI>();
		GameObject memberList = entryUI.m_DraggablePanel2.gameObject;
		Assert.True(Game.RunUntil(() => Rows<GvGEntry_PopupUI_Unit>(memberList).Count == 7));
		foreach (GvGEntry_PopupUI_Unit row in Rows<GvGEntry_PopupUI_Unit>(memberList))
		{
			row.PushAcceptBtn();
		}
		entryUI.PushOKBtn();
		Assert.True(Game.RunUntil(() => !entryUI.gameObject.activeSelf));
		lock (Program.Sync)
		{
			Assert.Equal(guild.Members, Program.GvG.EntryOf(guild.Id).ConvertAll(e => e.AccountId));
		}

		Guild rivals = RivalGuild("Rival" + account.Id, 6);
		lock (Program.Sync)
		{
			Program.GvG.SetStep(EnumDefine.GVGStep.GVG_EntryReady, 3600);
		}
		town.SendMessage("OnApplicationPause", false);
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetGVGStep() == EnumDefine.GVGStep.GVG_EntryReady));
		town.PushGuildEntryAttend();
		Assert.True(Game.RunUntil(() => GvGManager.GetGvGMemberList_Enemy().Count == 7));
		Assert.Equal(7, GvGManager.GetGvGMemberList().Count);
		Assert.Equal(rivals.Id, GvGManager.GetEnemyGuildId());
		lock (Program.Sync)
		{
			Assert.Equal(Program.GvG.MatchOf(guild.Id).RoomId, PlayerDataManager.GetRoomID());
		}
		Assert.NotNull(EngineHost.Find("PF_GvGRival_PopupUI"));

		// The guild match ready screen joins the pair's room; each player there is shown ready.
		town.MoveGvGReady();
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "10_GVGReadyScene"));
		Assert.True(Game.RunUntil(() => GvGManager.GetGvGMemberList().Find(m => m.m_AccountId == account.Id).m_bReady));
		Account rival;
		lock (Program.Sync)
		{
			rival = Program.Store.FindById(rivals.MasterId);
		}
		using (PvPPeer peer = new PvPPeer(rival))
		{
			Packet.GvGJoinReq join;
			join.roomid = (uint)PlayerDataManager.GetRoomID();
			peer.Send(Packet.CMD.C_GUILD_GAME_GV_JOIN, join);
			Assert.True(Game.RunUntil(() => GvGManager.GetGvGMemberList_Enemy().Find(m => m.m_AccountId == rival.Id).m_bReady));
		}
	}

	// The siege button offers the guild screen to a player without a guild (nothing asked), and
	// the siege's preparation is not opened for a guild below GVG_SIEGE_MEMBER members (message,
	// nothing asked).
	[Fact]
	public void SiegeNeedsAGuildOfEnoughMembers()
	{
		Account account = Game.LogInToLobby();
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
		Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_GvGSiege"));
		Assert.True(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSelEX).activeSelf);
		Game.RunUntil(() => false, 0.2f);
		Assert.Null(EngineHost.Find("PF_GvG_Siege_MenuUI"));
		UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSelEX).SendMessage("PushLeftBtn");
		// Its button opens the guild screen (GuildInfo answered before the guild is made below:
		// an answer that came later would find the player in it).
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GuildUI") != null));
		EngineHost.Find("PF_GuildUI").GetComponent<GuildUI>().PushBackBtn();

		GuildOf(account, GeneralDefine.m_GvGSiegeMemberMin - 2);
		lock (Program.Sync)
		{
			Program.GvG.SetSiegeState(EnumDefine.GVGSiegeState.Ready, 3600);
		}
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
		Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_GvGSiege"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GvG_Siege_MenuUI") != null));
		Assert.True(EngineHost.Click("PF_GvG_Siege_MenuUI/Btn_Enter"));
		Assert.True(TakeMessagePopup());
		Game.RunUntil(() => false, 0.2f);
		Assert.Null(EngineHost.Find("PF_GvG_Siege_ReadyUI"));
		Assert.NotNull(EngineHost.Find("PF_GvG_Siege_MenuUI"));
	}

	// The entry popup sends the guild's entry only with all seven places picked (else a message)
	// and only in the entry step (after the step has moved on: a message); nothing is entered.
	[Fact]
	public void GuildMatchEntryNeedsSevenPicksInTheEntryStep()
	{
		lock (Program.Sync)
		{
			Program.GvG.SetStep(EnumDefine.GVGStep.GVG_EntryRegist, 3600);
		}
		Account account = Game.LogInToLobby();
		Guild guild = GuildOf(account, 6);
		Game.Lobby().PushTownBtn();
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "08_TownScene"));
		Game.RunUntil(() => false, 0.5f);
		TownScene town = EngineHost.Find("_TownScene").GetComponent<TownScene>();
		// The guild match NPC's talk offers the entry in the entry step.
		Assert.True(EngineHost.Click(Game.TalkToNpc(MonsterDefine.m_NpcLeitenId).name + "/Btn_GvGRegist"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GvGEntry_PopupUI") != null));
		GvGEntry_PopupUI entryUI = EngineHost.Find("PF_GvGEntry_PopupUI").GetComponent<GvGEntry_PopupUI>();
		GameObject memberList = entryUI.m_DraggablePanel2.gameObject;
		Assert.True(Game.RunUntil(() => Rows<GvGEntry_PopupUI_Unit>(memberList).Count == 7));
		List<GvGEntry_PopupUI_Unit> rows = Rows<GvGEntry_PopupUI_Unit>(memberList);
		for (int i = 0; i < 6; ++i)
		{
			rows[i].PushAcceptBtn();
		}
		entryUI.PushOKBtn();
		Assert.True(TakeMessagePopup());

		rows[6].PushAcceptBtn();
		lock (Program.Sync)
		{
			Program.GvG.SetStep(EnumDefine.GVGStep.GVG_EntryReady, 3600);
		}
		town.SendMessage("OnApplicationPause", false);
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetGVGStep() == EnumDefine.GVGStep.GVG_EntryReady));
		entryUI.PushOKBtn();
		Assert.True(TakeMessagePopup());
		Game.RunUntil(() => false, 0.2f);
		Assert.True(entryUI.gameObject.activeSelf);
		lock (Program.Sync)
		{
			Assert.Null(Program.GvG.EntryOf(guild.Id));
		}

		// Back to the lobby, which leaves the town server.
		entryUI.PushCancelBtn();
		town.LobbyscQuit();
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene" && Game.Lobby().GetBaseBottomMenuUI() != null));
	}

	// ---- job 16: PvP 3v3 -----------------------------------------------------------------------

	// The arena popup's team button opens the team PvP screen, whose start (a team ticket left)
	// connects to the PvP server and makes a team room (C_PVP_CREATE_ROOM): the party wait room
	// opens as the team battle's (WaitRoom_PartyUI.MakeRoom_PvpTeam) with this player as its host in
	// the first slot; a second player joining the room (C_PVP_JOIN_ROOM) takes the next slot.
	[Fact]
	public void TeamPvPRoomIsMadeAndASecondPlayerJoins()
	{
		Game.LogInToLobby();
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
		Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_Arena"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_Popup_Arena") != null));
		EngineHost.Click("PF_Popup_Arena/Btn_GvG");
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_PVP_Team") != null));
		Assert.True(EngineHost.Click("PF_PVP_Team/Btn_Start"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_WaitRoom_PartyUI") != null && EngineHost.Find("PF_PVP_Team") == null));
		WaitRoom_PartyUI room = EngineHost.Find("PF_WaitRoom_PartyUI").GetComponent<WaitRoom_PartyUI>();
		Assert.True(room.IsHost());
		Assert.Equal(1, room.GetEmptySlotID());
		Assert.True(PlayerDataManager.GetRoomID() > 0);

		Account second = Game.OtherPlayer("TeamB" + PlayerDataManager.GetAccountID(), EnumDefine.JobT.AC);
		using (PvPPeer peer = new PvPPeer(second))
		{
			Packet.PvPJoinRoomReq join;
			join.roomid = (uint)PlayerDataManager.GetRoomID();
			join.gametype = (uint)EnumDefine.GameModeT.PVP_TEAM;
			peer.Send(Packet.CMD.C_PVP_JOIN_ROOM, join);
			Assert.True(Game.RunUntil(() => room.GetEmptySlotID() == 2));
			Assert.Contains(PlayerDataManager.GetGamePlayerInfoList(), p => p.m_AccountId == second.Id && p.m_JobT == EnumDefine.JobT.AC);
		}
	}

	// A friend's invitation into its team room (passed on by the chat server, C_PARTY_INVITE_CALL)
	// opens the invitation popup; its OK connects to the PvP server and joins that room
	// (C_PVP_JOIN_ROOM): the party wait room opens as the team battle's, the inviter its host and
	// this player in the next slot, and the inviter is told of the new member.
	[Fact]
	public void TeamPvPRoomIsJoinedFromAFriendsInvitation()
	{
		Account account = Game.LogInToLobby();
		Account inviter = Game.OtherPlayer("TeamHost" + account.Id, EnumDefine.JobT.AC);
		using (PvPPeer host = new PvPPeer(inviter))
		using (Game.Peer chat = new Game.Peer(NetworkHelper.tcpipchat_, NetworkHelper.tcpchatport_))
		{
			Packet.PvPCreateRoomReq create;
			create.gametype = 5;
			host.Send(Packet.CMD.C_PVP_CREATE_ROOM, create);
			uint roomId = host.Receive<Packet.PvPCreateRoomAns>(Packet.CMD.C_PVP_CREATE_ROOM).roomid;
			Packet.ConnectChatServerReq connect = new Packet.ConnectChatServerReq();
			connect.acctid = (uint)inviter.Id;
			connect.nickname = inviter.Nickname;
			chat.Send(Packet.CMD.C_MESSENGER_SERVER, connect);
			chat.Receive<Packet.ConnectChatServerAns>(Packet.CMD.C_MESSENGER_SERVER);

			Packet.GameModeInviteCallReq invite;
			invite.roomid = roomId;
			invite.stageid = 1;
			invite.nickname = inviter.Nickname;
			invite.invitednickname = account.Nickname;
			invite.gamemode = (uint)EnumDefine.GameModeT.PVP_TEAM;
			chat.Send(Packet.CMD.C_PARTY_INVITE_CALL, invite);
			Assert.True(Game.RunUntil(() => EngineHost.Find("PF_PopUpInviteGame") != null));
			Assert.True(EngineHost.Click("PF_PopUpInviteGame/Btn_OK"));

			Assert.True(Game.RunUntil(() => EngineHost.Find("PF_WaitRoom_PartyUI") != null && PlayerDataManager.GetRoomID() == (int)roomId));
			WaitRoom_PartyUI room = EngineHost.Find("PF_WaitRoom_PartyUI").GetComponent<WaitRoom_PartyUI>();
			Assert.Equal(EnumDefine.StageClearT.PVP_TEAM, room.GetStageClearT());
			Assert.False(room.IsHost());
			Assert.Equal(2, room.GetEmptySlotID());
			Assert.Equal((uint)account.Id, host.Receive<Packet.PvPJoinRoomBc>(Packet.CMD.S_PVP_JOIN_ROOM_BC).acctid);
		}
	}

	// ---- job 19: siege attack ------------------------------------------------------------------

	// In the siege's progress state the menu's entry opens the battle screen on both guilds'
	// squads; an enemy defender's start button starts the attack (GvGSiegeStart), whose answer
	// tells the chat server (C_GVG_START_RELAY_REQ), which passes it on to the defender's chat
	// client, and the siege battle is loaded with attacker and defender; its end is passed on too.
	[Fact]
	public void SiegeAttackOnAnEnemyDefenderIsToldToTheDefender()
	{
		Account account = Game.LogInToLobby();
		Guild guild = GuildOf(account, GeneralDefine.m_GvGSiegeMemberMin - 1);
		Account rival = Game.OtherPlayer("Besieged" + account.Id);
		NetMessages.CreateGuildReq create = new NetMessages.CreateGuildReq();
		create.acctid = rival.Id;
		create.guildnm = "Castle" + rival.Id;
		lock (Program.Sync)
		{
			rival.Gold = (int)Program.GlobalRef("GNGCG").Min;
		}
		int enemyId = (int)Game.AskServer(Command.CreateGuild, create)["guildid"];
		lock (Program.Sync)
		{
			Program.GvG.SetSiegeState(EnumDefine.GVGSiegeState.Progress, 3600);
			Program.GvG.SiegeOf(guild).EnemyGuildId = enemyId;
			Program.GvG.SiegeOf(Program.Guilds.FindById(enemyId)).EnemyGuildId = guild.Id;
		}

		// The defender's chat client.
		using (Game.Peer defenderChat = new Game.Peer(NetworkHelper.tcpipchat_, NetworkHelper.tcpchatport_))
		{
			Packet.ConnectChatServerReq connect = new Packet.ConnectChatServerReq();
			connect.acctid = (uint)rival.Id;
			connect.nickname = rival.Nickname;
			defenderChat.Send(Packet.CMD.C_MESSENGER_SERVER, connect);
			defenderChat.Receive<Packet.ConnectChatServerAns>(Packet.CMD.C_MESSENGER_SERVER);

			Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
			Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_GvGSiege"));
			Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GvG_Siege_MenuUI") != null && GvGSiegeManager.GetEnemyGuildId() == enemyId));
			EngineHost.Find("PF_GvG_Siege_MenuUI").GetComponent<GvGSiegeMenuUI>().PushSiegeReaydNProgerss();
			Assert.True(Game.RunUntil(() => EngineHost.Find("PF_GvG_Siege_ProgressUI") != null));

			GvGSiegeDefenderUnitUI target = Array.Find(EngineHost.Find("PF_GvG_Siege_ProgressUI").GetComponentsInChildren<GvGSiegeDefenderUnitUI>(),
				unit => unit.GetDefenderInfo() != null && unit.GetDefenderInfo().m_AccountId == rival.Id);
			Assert.NotNull(target);
			target.PushDefenderUnitBtn();
			UIHelper.GetSiegeDefenderPopUpUI().GetComponent<GvGSiegePopUpBtnsUI>().PushStartBattleBtn();

			Packet.SiegeStartRelayBc told = defenderChat.Receive<Packet.SiegeStartRelayBc>(Packet.CMD.C_GVG_START_RELAY_REQ);
			Assert.Equal((uint)guild.Id, told.agid);
			Assert.Equal((uint)enemyId, told.dgid);
			Assert.Equal((uint)rival.Id, told.dacctid);
			Assert.True(Game.RunUntil(() => Application.loadedLevelName == "06_PvPScene", 15f));
			Assert.Equal(EnumDefine.GameModeT.GVG_SIEGE, PlayerDataManager.GetGameModeT());
			Assert.Contains(PlayerDataManager.GetGamePlayerInfoList(), p => p.m_AccountId == rival.Id && p.m_bAiInPvPPrivate);

			// The defender (played by the AI here) falls quickly: both its medals are won, and the
			// attack's end (GvGSiegeEnd) is passed on to the defender (C_GVG_END_RELAY_REQ) with the
			// medals it keeps.
			Assert.True(Game.RunUntil(() => ObjectManager.m_Heros.Count == 2 && EngineHost.Find("_PvPScene").GetComponent<PvPScene>().IsPlayerAllReady()));
			_BaseHero defender = ObjectManager.m_Heros.Find(hero => hero != ObjectManager.m_MyHero).GetComponent<_BaseHero>();
			defender.SetStatusBase(EnumDefine.BaseStatT.HP, 1f);
			Assert.True(Game.RunUntil(() =>
			{
				CtrlManager.m_MyHeroCtrl.GetComponent<WarriorCtrl>().OnAttackHit(0, defender);
				return defender.GetStatusBase(EnumDefine.BaseStatT.Min) <= 0f;
			}));
			Packet.SiegeEndRelayBc ended = defenderChat.Receive<Packet.SiegeEndRelayBc>(Packet.CMD.C_GVG_END_RELAY_REQ);
			Assert.Equal(2, GvGSiegeManager.GetCurGainMedalCnt());
			Assert.Equal((uint)guild.Id, ended.agid);
			Assert.Equal((uint)rival.Id, ended.dacctid);
			Assert.Equal(0u, ended.medal);
		}
	}
}

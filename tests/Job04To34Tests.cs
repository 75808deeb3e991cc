// Jobs 4 (character select), 5 (lobby hub), 6 (town), 31 (options), 33 (map design) and 34 (debug),
// each through the screen's own buttons and the game-server stand-in.
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

public class Job04To34Tests
{
	// Job 4: on the character screen a player with enough gold picks the archer, chooses its hair
	// and face in its customize lists and buys it for the hero price (GlobalRef HBPR) through the
	// purchase popup: BuyCharacter reaches the server, which takes the gold and keeps the choice,
	// and WaitFor_BuyCharacter enables the hero with it and hides its create panel. The
	// wizard then costs more gold than is left: the screen says so (popup 348) and sends nothing.
	[Fact]
	public void CharacterScreenBuysAHeroForGoldAndRefusesWithoutIt()
	{
		int acctid = LogInWith(12000);
		int price = (int)FileManager.findGlobalRefFromId("HBPR").Max;
		Game.LoadScene("09_CharacterSelectScene");
		Assert.True(Game.RunUntil(() => ObjectManagerInUI.FindObject("TitleHero__1") != null));

		Assert.True(EngineHost.Click("UI Root/Camera/Btn_Select_AC"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/Btn_Back") != null));
		// The second hair and the third face of the archer's customize lists.
		EngineHost.Find("UI Root/Camera/HeroUI_AC/Customize/Hair/Grid").transform.GetChild(1).gameObject.SendMessage("OnClick");
		EngineHost.Find("UI Root/Camera/HeroUI_AC/Customize/Face/Grid").transform.GetChild(2).gameObject.SendMessage("OnClick");
		Assert.True(EngineHost.Click("UI Root/Camera/HeroUI_AC/Create/Gold/Btn_Buy"));
		Assert.True(EngineHost.Click("PF_PopUpSmallSelEXUI/Btn_Right"));

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetHeroInfo(EnumDefine.JobT.AC).m_bEnable));
		Assert.Equal(2, PlayerDataManager.GetHeroInfo(EnumDefine.JobT.AC).m_HairIndex);
		Assert.Equal(3, PlayerDataManager.GetHeroInfo(EnumDefine.JobT.AC).m_FaceIndex);
		Assert.Equal(12000 - price, PlayerDataManager.GetGold());
		Assert.Null(EngineHost.Find("UI Root/Camera/HeroUI_AC/Create"));
		lock (Program.Sync)
		{
			Account account = Program.Store.FindById(acctid);
			Assert.Equal(2, account.FindCharacter((int)EnumDefine.JobT.AC).Hair);
			Assert.Equal(3, account.FindCharacter((int)EnumDefine.JobT.AC).Face);
			Assert.Equal(12000 - price, account.Gold);
		}

		EngineHost.Find("PF_PopUpSmallOkUI").SetActive(false);
		// The last request the game sent (HttpClient keeps its command), cleared to see that none goes.
		NetworkCheckManager.PacketCmd = 0;
		Assert.True(EngineHost.Click("UI Root/Camera/HeroUI_WZ/Create/Gold/Btn_Buy"));
		Assert.True(EngineHost.Click("PF_PopUpSmallSelEXUI/Btn_Right"));
		Game.RunUntil(() => false, 0.5f);

		Assert.NotNull(EngineHost.Find("PF_PopUpSmallOkUI"));
		Assert.Equal(0, NetworkCheckManager.PacketCmd);
		Assert.False(PlayerDataManager.GetHeroInfo(EnumDefine.JobT.WZ).m_bEnable);
		lock (Program.Sync)
		{
			Assert.Null(Program.Store.FindById(acctid).FindCharacter((int)EnumDefine.JobT.WZ));
		}
	}

	// Job 5: entering the lobby asks the server for the day's events (EventDay: the keys and horns
	// the account holds) and for the raid, daily dungeon and advent stages each character has
	// cleared; the lobby's handlers keep them per job (PlayerDataManager's clear info, the advent
	// quests not yet shown).
	[Fact]
	public void LobbyEntryTakesTheKeysAndTheDungeonClearsTheServerKeeps()
	{
		int acctid = LogInWith();
		lock (Program.Sync)
		{
			Account account = Program.Store.FindById(acctid);
			account.Torch = 7;
			account.Horn = 3;
			DungeonClears.Record(account, (int)EnumDefine.JobT.WR, EnumDefine.GameModeT.RAID, 1, 0);
			DungeonClears.Record(account, (int)EnumDefine.JobT.AC, EnumDefine.GameModeT.DAILY, 1, 0);
			DungeonClears.Record(account, (int)EnumDefine.JobT.WR, EnumDefine.GameModeT.ADVENT, 1, 95);
		}

		Game.LoadScene("03_LobbyScene");

		Assert.True(Game.RunUntil(() => !PlayerDataManager.IsEmptyClearInfo(1, EnumDefine.GameModeT.RAID, EnumDefine.JobT.WR)
			&& !PlayerDataManager.IsEmptyClearInfo(1, EnumDefine.GameModeT.DAILY, EnumDefine.JobT.AC)
			&& !PlayerDataManager.IsEmptyClearInfo(1, EnumDefine.GameModeT.ADVENT, EnumDefine.JobT.WR)
			&& PlayerDataManager.GetPlayKey() == 7));
		Assert.Equal(3, PlayerDataManager.GetHorn());
		Assert.True(PlayerDataManager.IsEmptyClearInfo(1, EnumDefine.GameModeT.RAID, EnumDefine.JobT.AC));
		Assert.True(PlayerDataManager.IsEmptyClearInfo(1, EnumDefine.GameModeT.DAILY, EnumDefine.JobT.WR));
		PlayerDataManager.ClearAdventInfo advent = Assert.Single(PlayerDataManager.GetClearAdventInfoQuestList());
		Assert.Equal(1, advent.m_iStageID);
		Assert.Equal(95, advent.m_iClearTime);
	}

	// Job 6: the lobby's town button loads the town, which connects the town socket (C_TOWN_LOGIN,
	// C_TOWN_ENTER_REQ) and places the player's hero. Another player who then enters the same town
	// is shown: the server's arrival broadcast queues a detail request, whose answer gives the
	// player's hero with a TownUserHeroCtrl and a name card, which a tap on the hero opens; the
	// player's chat shows in the card's bubble; leaving the town takes the hero out again.
	[Fact]
	public void TownShowsAnotherPlayerWhoEntersChatsAndLeaves()
	{
		EnterTown();
		uint town = (uint)PlayerDataManager.GetChanelID();

		using (TcpClient other = new TcpClient(NetworkHelper.tcpiptown_, NetworkHelper.tcpporttown_))
		{
			EnterTownAs(other, 900001, EnumDefine.JobT.WZ, "OtherPlayer", town);

			Assert.True(Game.RunUntil(() => ObjectManager.FindObject("900001") != null));
			_BaseHero hero = ObjectManager.FindObject("900001").GetComponent<_BaseHero>();
			Assert.Equal(EnumDefine.JobT.WZ, hero.GetJobT());
			Assert.Equal("OtherPlayer", hero.GetNickName());
			Assert.IsType<TownUserHeroCtrl>(hero.GetCtrl());
			// A tap on its hero, standing beside the player's, opens its card's town popup (friend and
			// group invitations).
			Assert.True(Game.RunUntil(() => hero.GetPlayerCard().gameObject.activeSelf));
			Job07StageBattleTests.TapInWorld(hero.gameObject);
			Assert.True(hero.GetPlayerCard().m_PlayerInfo.m_TownPlayerInfo.activeSelf);

			Packet.TownChatReq chat = new Packet.TownChatReq();
			chat.nickname = "OtherPlayer";
			chat.message = "hello town";
			Send(other, Packet.CMD.C_TOWN_CHAT_REQ, chat);
			Assert.True(Game.RunUntil(() => hero.GetPlayerCard().m_ChatLabel.text == "hello town"));
			Assert.True(hero.GetPlayerCard().m_ChatObj.activeSelf);

			Packet.ExitTownReq exit = new Packet.ExitTownReq();
			Send(other, Packet.CMD.C_TOWN_EXIT_REQ, exit);
			Assert.True(Game.RunUntil(() => ObjectManager.FindObject("900001") == null));
		}
	}

	// Job 6: another player in the town takes a social pose, then stops a stick tap short of moving
	// (C_TOWN_IDLE where it stands): its hero leaves the pose for idle.
	[Fact]
	public void TownPlayerWhoStopsWhereItPosesLeavesThePose()
	{
		EnterTown();
		using (TcpClient other = new TcpClient(NetworkHelper.tcpiptown_, NetworkHelper.tcpporttown_))
		{
			EnterTownAs(other, 900002, EnumDefine.JobT.WR, "PosingPlayer", (uint)PlayerDataManager.GetChanelID());
			Assert.True(Game.RunUntil(() => ObjectManager.FindObject("900002") != null));
			_BaseHero hero = ObjectManager.FindObject("900002").GetComponent<_BaseHero>();
			Assert.True(Game.RunUntil(() => hero.GetCurState() == (int)StateEnum.Hero.eState.Idle));

			Packet.SocialActionReq pose = new Packet.SocialActionReq();
			pose.action = 3;
			pose.pos.x = hero.transform.position.x;
			pose.pos.z = hero.transform.position.z;
			pose.dir.z = 1f;
			Send(other, Packet.CMD.C_TOWN_PLAYER_SOCIAL_ACTION, pose);
			Assert.True(Game.RunUntil(() => hero.GetCurState() == (int)_BaseHero.eState.TownSocialLoop));
			Packet.IdleReq idle = new Packet.IdleReq();
			idle.pos = pose.pos;
			idle.dir = pose.dir;
			Send(other, Packet.CMD.C_TOWN_IDLE, idle);
			Assert.True(Game.RunUntil(() => hero.GetCurState() == (int)StateEnum.Hero.eState.Idle));
		}
	}

	// The town's channel button opens the channel popup, which refuses the channel the player is in
	// (a message, nothing asked) and moves the player to another (C_TOWN_CHANGE_REQ: the town is
	// entered again in that one); the town's back button asks, then leaves for the lobby.
	[Fact]
	public void TownChannelIsChangedAndTheTownLeftForTheLobby()
	{
		EnterTown();
		int channel = PlayerDataManager.GetChanelID();
		int other = channel == 1 ? 2 : 1;
		Game.RunUntil(() => false, 1.5f);
		Assert.True(EngineHost.Click("Anchor(TopRight)/Btn_ChangeChanel"));
		UIInput input = EngineHost.Find("PF_ChangeChanelUI/Input_Num").GetComponent<UIInput>();
		input.value = channel.ToString();
		Assert.True(EngineHost.Click("PF_ChangeChanelUI/Btn_OK"));
		Assert.True(EngineHost.Click("PF_PopUpSmallOkUI/Btn_OK"));
		Game.RunUntil(() => false, 0.2f);
		Assert.Equal(channel, PlayerDataManager.GetChanelID());

		input.value = other.ToString();
		Assert.True(EngineHost.Click("PF_ChangeChanelUI/Btn_OK"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_ChangeChanelUI") == null && Application.loadedLevelName == "08_TownScene"));
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetChanelID() == other));
		Game.RunUntil(() => false, 1.5f);
		Assert.True(EngineHost.Click("Anchor(TopRight)/Btn_GoLobby"));
		Assert.True(EngineHost.Click("PF_PopUpSmallSelUI/Btn_OK"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene"));
	}

	// In the town the game's clock (TcpSendHelper's global time, the gtime of its moves and of its
	// time sync requests) is set by the server's answer to the time sync (C_TOWN_TIME_SYNC, in
	// milliseconds) and then runs at the pace of real time.
	[Fact]
	public void TownClockRunsAtThePaceOfRealTime()
	{
		EnterTown();
		Assert.True(Game.RunUntil(() => TcpSendHelper.Instance.IsTimeSynced()));
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		long start = TcpSendHelper.Instance.GetGlobalTime();
		System.Threading.Thread.Sleep(500);
		Assert.InRange(TcpSendHelper.Instance.GetGlobalTime() - start, clock.ElapsedMilliseconds - 50, clock.ElapsedMilliseconds + 50);
	}

	// A new player in the lobby enters the town by the lobby's town button.
	static void EnterTown()
	{
		LogInWith();
		LoadLobby();
		Assert.True(EngineHost.Click("UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Town"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "08_TownScene" && PlayerDataManager.GetChanelID() >= 1));
	}

	// Another player, a level 3 hero of the given job, logs in to the town server and enters the town.
	static void EnterTownAs(TcpClient other, uint acctid, EnumDefine.JobT job, string name, uint town)
	{
		Packet.ConnectTownServerReq login = new Packet.ConnectTownServerReq();
		login.acctid = acctid;
		login.job = (uint)job;
		login.level = 3;
		login.name = name;
		login.headcd = 1;
		login.facecd = 1;
		login.guildname = string.Empty;
		Send(other, Packet.CMD.C_TOWN_LOGIN, login);
		Packet.EnterTownReq enter = new Packet.EnterTownReq();
		enter.townid = town;
		Send(other, Packet.CMD.C_TOWN_ENTER_REQ, enter);
	}

	static void Send<T>(TcpClient client, Packet.CMD cmd, T message)
	{
		byte[] frame = TcpSendHelper.Instance.Serialize((int)cmd, message);
		client.GetStream().Write(frame, 0, frame.Length);
	}

	// Job 31: the lobby's settings button opens the options screen. A setting turned off there is
	// kept in the prefs when the screen closes; the profile image option goes to the server
	// (KaKaoOption), which keeps it, and its answer sets the player data and the row's buttons; the
	// game info tab's ruby history asks the server (RubyHistory) and shows the amounts in a popup.
	[Fact]
	public void OptionsKeepASettingAndTheProfileImageOptionAndShowTheRubyHistory()
	{
		int acctid = LogInWith();
		LoadLobby();
		const string Option = "UI Root/Camera/PF_OptionUI/";

		Assert.True(EngineHost.Click("UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopRight)/Button_Setting"));
		Assert.True(EngineHost.Click(Option + "Content_ESetting/BGM/Off"));
		Assert.True(EngineHost.Click(Option + "Btn_Close"));
		Assert.Null(EngineHost.Find("UI Root/Camera/PF_OptionUI"));
		Assert.Equal(0, SPlayerPrefs.GetInt("Option_BGM"));

		Assert.True(EngineHost.Click("UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopRight)/Button_Setting"));
		Assert.NotNull(EngineHost.Find(Option + "Content_ESetting/BGM/Off/Active"));
		Assert.True(EngineHost.Click(Option + "Content_ESetting/MyProfileImg/Off"));
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetShowMyImg() == 0));
		Assert.NotNull(EngineHost.Find(Option + "Content_ESetting/MyProfileImg/Off/Active"));
		Assert.Null(EngineHost.Find(Option + "Content_ESetting/MyProfileImg/On/Active"));
		lock (Program.Sync)
		{
			Assert.Equal(0, AccountOptions.ProfileImageOf(Program.Store.FindById(acctid)));
		}

		lock (Program.Sync)
		{
			Program.Store.FindById(acctid).Ruby = 37;
		}
		Assert.True(EngineHost.Click(Option + "Tabs/GameInfo"));
		Assert.True(EngineHost.Click(Option + "Content_GameInfo/Btn_RubyHistory"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_PopUpSmallOkUI") != null));
		// Text 851 with the paid rubies (none: the store takes no money) and the others.
		Assert.Equal(string.Format(FileManager.findTextDataFromId(851).desc, 0, 37),
			EngineHost.Find("PF_PopUpSmallOkUI").GetComponent<PopUpSmallOkUI>().m_LabelContent.text);

		EngineHost.Find("PF_PopUpSmallOkUI").SetActive(false);
		Assert.True(EngineHost.Click(Option + "Tabs/ESetting"));
		Assert.True(EngineHost.Click(Option + "Content_ESetting/BGM/On"));
		Assert.True(EngineHost.Click(Option + "Btn_Close"));
		Assert.Equal(1, SPlayerPrefs.GetInt("Option_BGM"));
	}

	// Job 33: the map designers' scene, run offline, plays the job set in the scene (not the
	// player's): it becomes the active job, and that hero stands in the map with its battle
	// controller awake and the camera on it.
	[Fact]
	public void MapDesignSceneOfflinePlaysTheSceneJobsHero()
	{
		Game.Start();
		bool online = NetworkHelper.bNetworkOnOff;
		NetworkHelper.bNetworkOnOff = false;
		try
		{
			PlayerDataManager.SetActiveJobT(EnumDefine.JobT.AC);
			Game.LoadScene((System.Action)null);
			Game.LoadScene("MapDesignScene");
			Assert.True(Game.RunUntil(() => ObjectManager.m_MyHero != null));

			Assert.Equal(EnumDefine.JobT.WR, PlayerDataManager.GetActiveJobT());
			_BaseHero hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
			Assert.Equal(EnumDefine.JobT.WR, hero.GetJobT());
			Assert.Same(CtrlManager.m_MyHeroCtrl, hero.GetCtrl().gameObject);
		}
		finally
		{
			NetworkHelper.bNetworkOnOff = online;
		}
	}

	// Job 34: the developers' test scenes switch to each other by their buttons; in a battle the
	// debug panel's hero button writes each hero's state (buffs, debuffs, item passives) into the
	// chat channel and pauses the game.
	[Fact]
	public void DebugScenesSwitchAndTheBattleDebugPanelDumpsTheHeroes()
	{
		Game.LoadScene("03_LobbyScene_Test");
		Assert.True(EngineHost.Click("UI Root/Camera/Btn_GameSceneTest"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "GameScene_Test"));
		Assert.True(EngineHost.Click("UI Root/Camera/Btn_LobbySceneTest"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene_Test"));

		WaitRoom_SingleUI room = Job07StageBattleTests.OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
		room.GameStartSingle(0);
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
		try
		{
			Assert.True(EngineHost.Click("UI Root/Camera/Anchor(TopLeft)/BattleDebugUI/Btn_HeroState"));

			Assert.Equal(0f, Time.timeScale);
			UILabel channel = UIHelper.GetChatUI().m_TextListChatChannel.GetComponent<UILabel>();
			Assert.Contains("----- " + PlayerDataManager.GetNickName() + "'s ItemPassives. -----", channel.text);
		}
		finally
		{
			Time.timeScale = 1f;
		}
	}

	// The lobby, once its Start has run (the three heroes stand in it).
	static void LoadLobby()
	{
		Game.LoadScene("03_LobbyScene");
		Assert.True(Game.RunUntil(() => ObjectManagerInUI.m_Heros.Count == 3));
	}

	// A new guest account logged in; when gold is given, the server's account holds that much and
	// the game logs in again (Login and its list chain) so the player data has it too. Returns
	// once the chat server has answered the login's connect, which the scene then loaded would
	// otherwise get (RecvLoginInfoEnd).
	static int LogInWith(int gold = -1)
	{
		int acctid = Game.LogIn();
		if (gold >= 0)
		{
			lock (Program.Sync)
			{
				Program.Store.FindById(acctid).Gold = gold;
			}
			Game.LogInAgain(acctid);
			Assert.Equal(gold, PlayerDataManager.GetGold());
		}
		Assert.True(Game.RunUntil(() =>
		{
			TcpChatNetworks.Instance.FlushQueue();
			return TcpChatNetworks.Instance.GetConnectState() == TcpChatNetworks.ConnectionState.Connected && TcpChatNetworks.Instance.heartbeatCount_ == 0;
		}, 10f));
		Game.RunUntil(() => { TcpChatNetworks.Instance.FlushQueue(); return false; }, 0.3f);
		return acctid;
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using GameServer;
using NetMessages;
using UnityEngine;
using Xunit;

// Job 7 (stage battle) and job 32 (auto play): stage 1-1 from the single-play wait room.
public class Job07StageBattleTests
{
	// A new account with a warrior that has cleared stage 1-1 before, so the stage's closing cinema
	// (whose boss scene and dialogue play on the first clear only) ends the stage at once; in the
	// lobby, the world map's stage 1-1 (its node tapped) and the stage info's single play button open
	// its wait room.
	internal static WaitRoom_SingleUI OpenWaitRoomOfClearedStage(EnumDefine.JobT job, int stageId)
	{
		return OpenWaitRoom(job, stageId, true);
	}

	// The same for a new account that has cleared the stage before or not.
	internal static WaitRoom_SingleUI OpenWaitRoom(EnumDefine.JobT job, int stageId, bool cleared)
	{
		Game.StartServer();
		int acctid = Game.LogIn(job);
		if (cleared)
		{
			lock (Program.Sync)
				Program.Store.FindById(acctid).GetStage((int)job, stageId).NormalRank = (int)EnumDefine.StageRankT.A;
			// The whole login list chain again (its stage list first): the chain left running would
			// end in the lobby, where its mail list answer opens the mailbox over the map.
			Game.LogInAgain(acctid);
			Assert.True(CommonHelper.IsClearStage(job, stageId));
		}
		Game.EnterLobby();

		OpenStageInfo(stageId);
		Assert.True(EngineHost.Click("PF_SelectStageExUI/StageInfo/Btn_SinglePlay"));
		return GameObject.Find("PF_WaitRoom_SingleUI").GetComponent<WaitRoom_SingleUI>();
	}

	// The lobby's world map with the stage's info popup: the player taps the stage's node of the
	// chapter the map opens at (SelectStageExUI.CheckStageNodeTouch picks it). A new account's first
	// lobby tutorial (ExTutorialTrig_001), which makes the map ignore taps, is skipped first as a
	// player does: the skip button, then "skip every tutorial?": yes.
	internal static void OpenStageInfo(int stageId)
	{
		LobbyScene lobby = GameObject.Find("_LobbyScene").GetComponent<LobbyScene>();
		if (ExTutorialManager.IsActiveTutorial())
		{
			GameObject skip = UIManager.m_CinemaSkipBtn;
			Assert.True(Game.RunUntil(() => skip.activeSelf && ExTutorialManager.IsShowTutorial()));
			skip.SendMessage("OnClick");
			GameObject ask = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSelEX2);
			Assert.True(Game.RunUntil(() => ask.activeSelf));
			ask.transform.Find("Btn_Left").gameObject.SendMessage("OnClick");
			Assert.True(Game.RunUntil(() => !ExTutorialManager.IsActiveTutorial() && !ExTutorialManager.IsShowTutorial()));
			// The flag is the device's: the next accounts of this run start their tutorials again.
			SPlayerPrefs.SetInt("TutorialAllSkip", 0);
		}
		lobby.PushGoDungeonBtn();
		// The camera's move to the chapter (SelectStageExUI.OnFinishedChapterCam) over.
		Game.RunUntil(() => false, 1f);
		SelectStageExUI select = lobby.GetSelectStageUI().GetComponent<SelectStageExUI>();
		TapInWorld(GameObject.Find("PF_StageMap/ChapterRoot/Ch_" + select.GetCurChapter() + "/Stage_" + stageId));
		Assert.True(select.m_StageInfoPopup.activeSelf, "the stage info did not open");
	}

	// A person's tap on a thing of the 3D world: the finger down on the screen where the world camera
	// shows it and up there a frame later, as the host's "tap" input step does.
	internal static void TapInWorld(GameObject target)
	{
		Assert.NotNull(target);
		Assert.True(Game.RunUntil(() => target.activeInHierarchy, 5f), target.name + " is not shown");
		Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
		Assert.True(point.z > 0f && point.x >= 0f && point.y >= 0f && point.x <= Screen.width && point.y <= Screen.height, target.name + " is not on the screen");
		EngineHost.MouseDown(point);
		EngineHost.RunFrame(1f / 30f);
		EngineHost.MouseUp(point);
		EngineHost.RunFrame(1f / 30f);
	}

	// GameStart (600) loads 04_GameScene with the hero and the stage's zone; the hero on auto play
	// kills the monsters its enter trigger spawned, the clear check and the closing cinema end the
	// stage, GameEnd (601) records the clear on the server and the result screen shows.
	[Theory]
	[InlineData(EnumDefine.JobT.WR)]
	[InlineData(EnumDefine.JobT.AC)]
	[InlineData(EnumDefine.JobT.WZ)]
	public void SingleStagePlaysToTheResultScreen(EnumDefine.JobT job)
	{
		OpenWaitRoomOfClearedStage(job, 1);
		UIManager.SetAutoPlayEnable(true);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		// The friend list (friend spawn is on): started with no friend taken.
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));

		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 60f));
		Assert.NotNull(GameObject.Find("Panel_UI_12_Result").GetComponent<ResultUI>());
		Assert.Empty(ObjectManager.m_Monsters);
		Assert.False(ObjectManager.m_MyHeroScript.IsDead());
		lock (Program.Sync)
		{
			Assert.True(Program.Store.FindById(PlayerDataManager.GetAccountID()).GetStage((int)job, 1).NormalTime > 0);
			// The clear's exp is the stage's (StageData Exp).
			Assert.Equal(FileManager.findStageDataFromId(1, true).GetExp(), Program.Store.FindById(PlayerDataManager.GetAccountID()).FindCharacter((int)job).Exp);
		}
	}

	// The first clear of stage 1-1: its closing cinema (CinemaTrig_002) shows the boss of the waves
	// (EMonIndex.WaveScreamerRED, MobList 1901) with the hero hidden, then the dialogue (story 29),
	// read to its end with the story screen's next button; then the boss falls, the screen fades and
	// the stage ends as every clear does (GameEnd 601, result screen).
	[Fact]
	public void FirstClearPlaysTheClosingCinemaAndStory()
	{
		OpenWaitRoom(EnumDefine.JobT.WR, 1, false);
		UIManager.SetAutoPlayEnable(true);
		// The first lobby tutorial was skipped on the way (OpenStageInfo): the friend list shows,
		// started with no friend taken.
		Assert.False(ExTutorialManager.IsShowTutorial());
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));

		Assert.True(Game.RunUntil(() => StoryModeManager.IsActive(), 60f));
		Assert.False(ObjectManager.m_MyHeroScript.gameObject.activeSelf);
		StoryModeUI story = PlayHelper.GetGameScene().GetStoryModeUI().GetComponent<StoryModeUI>();
		for (int lines = 0; StoryModeManager.IsActive(); ++lines)
		{
			Assert.True(lines < 10);
			Assert.True(Game.RunUntil(() => story.m_NextBtn.activeSelf || !StoryModeManager.IsActive(), 5f));
			if (StoryModeManager.IsActive())
				story.PushNextBtn();
		}

		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 30f));
		Assert.True(ObjectManager.m_MyHeroScript.gameObject.activeSelf);
		lock (Program.Sync)
			Assert.True(Program.Store.FindById(PlayerDataManager.GetAccountID()).GetStage((int)EnumDefine.JobT.WR, 1).NormalTime > 0);
	}

	// A hero whose hit points run out falls (the monsters beat it, auto play off); two seconds later
	// the single-play fallen popup shows. Its revive (Revive 605, the GlobalRef NRFR price in rubies)
	// stands the hero up again; falling once more and giving up sends GameResultFail (604) and goes
	// back to the lobby.
	[Fact]
	public void FallenHeroIsRevivedOrGivesUp()
	{
		OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
		string popup = "UI Root/Camera/_InDead/DeadSingleRoot/PopUpInDeadUISingle";

		_BaseHero hero = ObjectManager.m_MyHeroScript;
		hero.SetStatusBase(EnumDefine.BaseStatT.HP, 1f);
		Assert.True(Game.RunUntil(() => hero.IsDead(), 30f));
		Assert.True(Game.RunUntil(() => GameObject.Find(popup) != null, 5f));
		Assert.True(EngineHost.Click(popup + "/Btn_Rebirth"));
		Assert.True(Game.RunUntil(() => !hero.IsDead(), 5f));
		Assert.Null(GameObject.Find(popup));
		Assert.True(hero.GetStatusBase(EnumDefine.BaseStatT.HP) > 1f);

		hero.SetStatusBase(EnumDefine.BaseStatT.HP, 1f);
		Assert.True(Game.RunUntil(() => hero.IsDead(), 30f));
		Assert.True(Game.RunUntil(() => GameObject.Find(popup) != null, 5f));
		Assert.True(EngineHost.Click(popup + "/Btn_GiveUp"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene", 10f));
	}

	// The stage info's party play: the party popup makes a room on the room server (party socket:
	// CONNECT_GAMESERVER, CREATE_ROOM), the host's start (GAME_START) loads the party battle, whose
	// loaded report (GAME_LOADED) lets it begin; the hero's moves and hits go out as relay messages,
	// the super peer's GAME_END ends it and GameEnd (601) records the clear, as in single play.
	[Fact]
	public void PartyStageIsPlayedInARoomOfTheRoomServer()
	{
		int acctid = Game.LogInToLobby().Id;
		UIManager.SetAutoPlayEnable(true);
		OpenStageInfo(1);
		Assert.True(EngineHost.Click("PF_SelectStageExUI/StageInfo/Btn_PartyPlay"));
		Assert.True(EngineHost.Click("PF_Popup_PartySelect/Btn_MakeRoom"));
		Assert.True(Game.RunUntil(() => GameObject.Find("PF_WaitRoom_PartyUI") != null, 5f));
		Assert.True(PlayerDataManager.GetRoomID() > 0);

		Assert.True(EngineHost.Click("PF_WaitRoom_PartyUI/Btn_GameStart"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
		Assert.Equal(EnumDefine.GameRoomT.PARTY, PlayerDataManager.GetGameRoomT());
		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 60f));
		lock (Program.Sync)
			Assert.True(Program.Store.FindById(acctid).GetStage((int)EnumDefine.JobT.WR, 1).NormalTime > 0);
	}

	// Another player's room: the party popup's join button opens the party list, which asks the game
	// server for the waiting rooms (WaitRoomList 324) and shows the other player's; its entry button
	// joins it on the room server (JOIN_ROOM): the party wait room opens as a guest's, and the host is
	// told of the new member (JOIN_ROOM_BC).
	[Fact]
	public void PartyListJoinsAnotherPlayersRoom()
	{
		Game.LogInToLobby();
		Account host;
		lock (Program.Sync)
		{
			host = Program.Store.Create("tests-host" + Guid.NewGuid().ToString("N"));
			host.Nickname = "RoomHost";
			Character hero = new Character();
			hero.Job = (int)EnumDefine.JobT.AC;
			host.Characters.Add(hero);
			host.ActiveJob = hero.Job;
		}
		using (PartyPeer peer = new PartyPeer(host))
		{
			Packet.CreateRoomReq create = new Packet.CreateRoomReq();
			create.stageid = 1;
			create.gametype = (uint)EnumDefine.GameModeT.Min;
			create.roomname = "Room of the host";
			create.password = string.Empty;
			peer.Send(Packet.CMD.C_CREATE_ROOM, create);
			Assert.True(Game.RunUntil(() => peer.Received.Contains((int)Packet.CMD.C_CREATE_ROOM), 5f));

			OpenStageInfo(1);
			Assert.True(EngineHost.Click("PF_SelectStageExUI/StageInfo/Btn_PartyPlay"));
			Assert.True(EngineHost.Click("PF_Popup_PartySelect/Btn_JoinRoom"));
			Assert.True(Game.RunUntil(() => GameObject.Find("PF_Popup_PartyList/List/Item") != null, 5f));
			PartyList_UnitUI row = GameObject.Find("PF_Popup_PartyList/List/Item").GetComponent<PartyList_UnitUI>();
			Assert.Equal("Room of the host", row.m_LabelRoomname.text);
			Assert.Equal("RoomHost", row.m_LabelHostName.text);

			Assert.True(EngineHost.Click("PF_Popup_PartyList/List/Item/Btn_Entry"));
			Assert.True(Game.RunUntil(() => GameObject.Find("PF_WaitRoom_PartyUI") != null, 5f));
			Assert.Equal(EnumDefine.GameRoomT.PARTY, PlayerDataManager.GetGameRoomT());
			Assert.True(PlayerDataManager.GetRoomID() > 0);
			Assert.True(Game.RunUntil(() => peer.Received.Contains((int)Packet.CMD.S_JOIN_ROOM_BC), 5f));
		}
	}

	// A second player's client on the party socket (the room server, Game.Peer), connected under
	// its account.
	sealed class PartyPeer : Game.Peer
	{
		public PartyPeer(Account account) : base(NetworkHelper.tcpip_, NetworkHelper.tcpport_)
		{
			Packet.ConnectGameServerReq req = new Packet.ConnectGameServerReq();
			req.acctid = (uint)account.Id;
			req.job = (uint)account.ActiveJob;
			req.level = 1;
			req.name = Convert.ToBase64String(Encoding.UTF8.GetBytes(account.Nickname));
			req.picspath = string.Empty;
			req.guildname = string.Empty;
			Send(Packet.CMD.C_CONNECT_GAMESERVER, req);
		}
	}
}

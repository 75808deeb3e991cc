using GameServer;
using UnityEngine;
using Xunit;

// Job 7 (stage battle) and job 32 (auto play): stage 1-1 from the single-play wait room.
public class Job07StageBattleTests
{
	// A new account with a warrior that has cleared stage 1-1 before, so the stage's closing cinema
	// (whose boss scene and dialogue play on the first clear only) ends the stage at once; in the
	// lobby, the world map's stage 1-1 (its node as ExTutorialTrig_001 picks it) and the stage info's
	// single play button open its wait room.
	internal static WaitRoom_SingleUI OpenWaitRoomOfClearedStage(EnumDefine.JobT job, int stageId)
	{
		Game.StartServer();
		int acctid = Game.LogIn(job);
		lock (Program.Sync)
			Program.Store.FindById(acctid).GetStage((int)job, stageId).NormalRank = (int)EnumDefine.StageRankT.A;
		HttpSendHelper.Instance.SendMsg_StageList();
		Assert.True(Game.RunUntil(() => CommonHelper.IsClearStage(job, stageId)));
		// The patch step's battle effects (PatchScene.PatchStep), until the fixture loads them.
		ObjectManager.LoadBattleEffSources();
		Game.LoadScene("03_LobbyScene");
		Assert.True(Game.RunUntil(() => ObjectManagerInUI.m_Heros.Count == 3));

		OpenStageInfo(stageId);
		Assert.True(EngineHost.Click("PF_SelectStageExUI/StageInfo/Btn_SinglePlay"));
		return GameObject.Find("PF_WaitRoom_SingleUI").GetComponent<WaitRoom_SingleUI>();
	}

	// The lobby's world map with the stage's info popup (its node picked as ExTutorialTrig_001 does).
	internal static void OpenStageInfo(int stageId)
	{
		LobbyScene lobby = GameObject.Find("_LobbyScene").GetComponent<LobbyScene>();
		lobby.PushGoDungeonBtn();
		// The camera's move to the chapter (SelectStageExUI.OnFinishedChapterCam) over.
		Game.RunUntil(() => false, 1f);
		lobby.GetSelectStageUI().GetComponent<SelectStageExUI>().NodeTouchForce(stageId);
	}

	// GameStart (600) loads 04_GameScene with the hero and the stage's zone; the hero on auto play
	// kills the monsters its enter trigger spawned, the clear check and the closing cinema end the
	// stage, GameEnd (601) records the clear on the server and the result screen shows.
	[Fact]
	public void SingleStagePlaysToTheResultScreen()
	{
		OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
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
			Assert.True(Program.Store.FindById(PlayerDataManager.GetAccountID()).GetStage((int)EnumDefine.JobT.WR, 1).NormalTime > 0);
	}

	// The stage info's party play: the party popup makes a room on the room server (party socket:
	// CONNECT_GAMESERVER, CREATE_ROOM), the host's start (GAME_START) loads the party battle, whose
	// loaded report (GAME_LOADED) lets it begin; the hero's moves and hits go out as relay messages,
	// the super peer's GAME_END ends it and GameEnd (601) records the clear, as in single play.
	[Fact]
	public void PartyStageIsPlayedInARoomOfTheRoomServer()
	{
		int acctid = Job08RaidTests.EnterLobby();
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
}

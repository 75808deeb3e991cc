// Jobs 11-15 and 29 (post-advent, infinity tower, training tower, challenge event, story mode, lobby
// tutorials) through the game's own code: the lobby's (or the town popup's) button methods -> the
// screens -> HttpSendHelper -> the server stand-in -> the WaitFor_ handlers -> the screens, the
// managers and the scene the mode plays in.
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

public class Job11To15And29Tests
{
	// What the UI camera does when the player taps a button.
	static void Tap(GameObject button)
	{
		Assert.True(Game.RunUntil(() => button.activeInHierarchy, 5f), button.name + " is not shown");
		button.SendMessage("OnClick");
	}

	static ModeRecord ServerRecord(int acctid)
	{
		lock (Program.Sync)
			return ModeStore.Of(Program.Store.FindById(acctid));
	}

	// Job 11: the lobby's post-advent button shows this week's state (PosAdventInfo 1101, the
	// ranking 1105), entering picks a difficulty (PosAdventSelect 1102) and opens the ready screen,
	// whose start (PosAdventStart 1103) takes a ticket and loads the battle of the week's chapter at
	// that difficulty, keeping the week's key. Hits on the boss score; when the player gives up the
	// run's end (PosAdventEnd 1104, with the key) keeps the score as the week's best, and back in the
	// lobby the post-advent screen shows it and the rank.
	[Fact]
	public void PostAdventRunGoesFromTheLobbyThroughTheBattleToTheWeeksRanking()
	{
		int acctid = Game.LogIn();
		LobbyScene lobby = Game.EnterLobby();

		lobby.PushPosAdventBtn();
		PosAdventUI posAdventUI = lobby.GetPosAdventUI().GetComponent<PosAdventUI>();
		Assert.True(Game.RunUntil(() => posAdventUI.m_LabelTicket.text == ModeStore.PosAdventWeekTickets.ToString()));
		Assert.Equal("0", posAdventUI.m_LabelMyScore.text);
		Assert.True(PosAdventUI.GetRemainTime() > 0f);

		PickDifficulty(posAdventUI, "Btn_Normal");
		Assert.False(posAdventUI.gameObject.activeSelf);
		GameObject ready = lobby.GetPosAdventReadyUI();
		Assert.True(ready.activeSelf);

		UIManager.SetAutoPlayEnable(true);
		Tap(ready.transform.Find("Btn_Start").gameObject);
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene"));
		Assert.Equal(EnumDefine.GameModeT.POSADVENT, PlayerDataManager.GetGameModeT());
		Assert.Equal(FileManager.findPosAdventData(PosAdventManager.GetChapter(), EnumDefine.PosAdventDiffT.Normal).ID, PlayerDataManager.GetStageID());
		int secondsLeft;
		Assert.Equal(ModeStore.Week(out secondsLeft), PosAdventManager.GetPosAdventKey());
		ModeRecord record = ServerRecord(acctid);
		Assert.Equal((int)EnumDefine.PosAdventDiffT.Normal, record.PosAdventDiff);
		Assert.Equal(ModeStore.PosAdventWeekTickets - 1, record.PosAdventTickets);

		Assert.True(Game.RunUntil(() => PosAdventManager.GetScore() >= 1f, 10f));
		// What the fallen hero's popup does on "give up" (PopUpInDeadUISingle).
		GameObject.Find("_GameScene").SendMessage("GiveupGame");
		int score = (int)PosAdventManager.GetScore();
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene"));
		Assert.Equal(score, ServerRecord(acctid).PosAdventScore);

		// The lobby opens the post-advent screen again for a run of that mode.
		lobby = GameObject.Find("_LobbyScene").GetComponent<LobbyScene>();
		posAdventUI = lobby.GetPosAdventUI().GetComponent<PosAdventUI>();
		Assert.True(Game.RunUntil(() => posAdventUI.m_LabelMyScore.text == score.ToString("n0")));
		Assert.Equal("1/1", posAdventUI.m_LabelMyRank.text);
		Assert.True(Game.RunUntil(() => PosAdventUI.GetAllRankList().Count == 1));
		Assert.Equal(score, PosAdventUI.GetAllRankList()[0].m_Score);
		// The player's own row can't be visited: its visit button is off.
		AssertOwnRankRowNotVisitable(posAdventUI.transform.Find("Rank/Grid"));
	}

	// The screen's enter, the difficulty popup's button and OK, and "really take on this
	// difficulty?": yes.
	static void PickDifficulty(PosAdventUI posAdventUI, string button)
	{
		Tap(posAdventUI.transform.Find("Btn_Enter").gameObject);
		GameObject difficulty = GameObject.Find("UI Root/Camera/PF_Popup_PosAdventDifficultyUI");
		Tap(difficulty.transform.Find(button).gameObject);
		Tap(difficulty.transform.Find("Btn_OK").gameObject);
		Tap(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSelEX).transform.Find("Btn_Right").gameObject);
		Assert.True(Game.RunUntil(() => !difficulty.activeSelf));
	}

	static void AssertOwnRankRowNotVisitable(Transform grid)
	{
		Assert.True(Game.RunUntil(() => grid.childCount > 0 && grid.GetChild(0).gameObject.activeSelf));
		Assert.False(grid.GetChild(0).Find("Btn_Visit").GetComponent<UIButton>().isEnabled);
	}

	// Job 11's rewards: a run that lasts to the boss's finish (its power-up past the last
	// PosAdventPowerData level, PosAdvent002_Monster.PowerUp) ends on the post-advent result with the
	// score band's rewards (PosAdventUnitRewardData) sent to the mailbox; a week later the
	// post-advent screen's reward button sends the last week's rank reward (PosAdventRankRewardData of
	// its difficulty) there too.
	[Fact]
	public void PostAdventClearAndWeekRewardsGoToTheMailbox()
	{
		int acctid = Game.LogIn();
		LobbyScene lobby = Game.EnterLobby();
		lobby.PushPosAdventBtn();
		PosAdventUI posAdventUI = lobby.GetPosAdventUI().GetComponent<PosAdventUI>();
		Assert.True(Game.RunUntil(() => posAdventUI.m_LabelTicket.text == ModeStore.PosAdventWeekTickets.ToString()));
		PickDifficulty(posAdventUI, "Btn_Easy");
		UIManager.SetAutoPlayEnable(true);
		Tap(lobby.GetPosAdventReadyUI().transform.Find("Btn_Start").gameObject);
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene"));
		Assert.True(Game.RunUntil(() => PosAdventManager.GetScore() >= 1f, 30f));

		// Auto play off and the thumb on the stick: the hero runs out of the slower boss's sight
		// while it powers up.
		Assert.True(EngineHost.Click("Button_AutoPlay"));
		PosAdvent002_Monster boss = ObjectManager.m_Monsters[0].GetComponent<PosAdvent002_Monster>();
		VCAnalogJoystickBase stick = VCAnalogJoystickBase.GetInstance("stick");
		stick.AxisY = -1f;
		Assert.True(Game.RunUntil(() => Vector3.Distance(ObjectManager.m_MyHeroScript.transform.position, boss.transform.position) > boss.m_ChaseSight, 30f));
		stick.AxisY = 0f;
		Assert.True(Game.RunUntil(() => GameObject.Find("PF_PosAdventResultUI") != null, 120f));
		Assert.Equal(GeneralDefine.m_MaxPosAdventPowerLv, boss.GetPowerLevel());
		Assert.Equal(1, PosAdventManager.GetRecvItemNumInEnd());
		List<PosAdventUnitRewardData> units = new List<PosAdventUnitRewardData>();
		FileManager.GetPosAdventUnitRewardDataList(PosAdventManager.GetChapter(), EnumDefine.PosAdventDiffT.Easy, ref units);
		PosAdventUnitRewardData unit = units[0];
		lock (Program.Sync)
			Assert.Contains(Program.Social.Mails(Program.Store.FindById(acctid)), m => m.Value == unit.RewardV && m.Count == unit.RewardC);

		// A week on, the lobby's post-advent screen offers last week's reward; the only player ranks first.
		lock (Program.Sync)
			ServerRecord(acctid).PosAdventWeek--;
		Tap(GameObject.Find("PF_PosAdventResultUI/Btn_OK"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene" && GameObject.Find("_LobbyScene").GetComponent<LobbyScene>().GetPosAdventUI() != null));
		posAdventUI = GameObject.Find("_LobbyScene").GetComponent<LobbyScene>().GetPosAdventUI().GetComponent<PosAdventUI>();
		Assert.True(Game.RunUntil(() => posAdventUI.m_BtnRecvReward.isEnabled));
		Tap(posAdventUI.m_BtnRecvReward.gameObject);
		Assert.True(Game.RunUntil(() => !posAdventUI.m_BtnRecvReward.isEnabled));
		PosAdventRankRewardData first = FileManager.GetPosAdventReward_Easy_DataList().Find(r => r.RankingT == EnumDefine.PosAdventRankingT.NORMAL && r.Min == 1);
		lock (Program.Sync)
			Assert.Contains(Program.Social.Mails(Program.Store.FindById(acctid)), m => m.Value == first.RewardV && m.Count == first.RewardC);
	}

	// Job 11's boss rush (PosAdvent002_Monster, whose rush has no ready clip): the ready state hands
	// over to the rush once, which runs its time and ends in idle.
	[Fact]
	public void PostAdventBossRushEndsInIdle()
	{
		Game.LogIn();
		LobbyScene lobby = Game.EnterLobby();
		lobby.PushPosAdventBtn();
		PosAdventUI posAdventUI = lobby.GetPosAdventUI().GetComponent<PosAdventUI>();
		Assert.True(Game.RunUntil(() => posAdventUI.m_LabelTicket.text == ModeStore.PosAdventWeekTickets.ToString()));
		PickDifficulty(posAdventUI, "Btn_Normal");
		Tap(lobby.GetPosAdventReadyUI().transform.Find("Btn_Start").gameObject);
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count > 0, 10f));
		PosAdvent002_Monster boss = ObjectManager.m_Monsters[0].GetComponent<PosAdvent002_Monster>();
		Assert.True(Game.RunUntil(() => boss.GetCurState() == eStateDefine.Idle, 10f));

		// What its controller sends when it picks the rush.
		SendObjMsgHelper.SendMsg_RushAttack(boss.GetName(), boss.GetName(), boss.transform.position, boss.GetDirection(),
			ObjectManager.m_MyHero.transform.position, 0.5f);
		Assert.True(Game.RunUntil(() => boss.GetCurState() == (int)PosAdvent002_Monster.eState.RushAttack));
		Assert.True(Game.RunUntil(() => boss.GetCurState() != (int)PosAdvent002_Monster.eState.RushAttack));
	}

	// Job 12: the lobby's infinity tower button shows the week's record from the login; the start
	// (InfiniteTowerStart 370) takes a horn and loads the tower, whose floors the hero on auto play
	// clears one after another; after the last the climb's score goes to the server
	// (InfiniteTowerEnd 371) and the result shows it as the week's best; OK goes back to the
	// lobby's tower screen.
	[Fact]
	public void InfinityTowerClimbGoesFromTheLobbyUpTheFloorsToTheResult()
	{
		int acctid = Game.LogIn();
		int horns = PlayerDataManager.GetHorn();
		LobbyScene lobby = Game.EnterLobby();

		lobby.PushInfinityTowerBtn();
		GameObject tower = GameObject.Find("UI Root/Camera/PF_InfinityTower");
		Game.RunUntil(() => false, 0.2f);
		Assert.Equal("0", tower.GetComponent<InfinityTowerUI>().m_LabelPlayCount.text);

		UIManager.SetAutoPlayEnable(true);
		Tap(tower.transform.Find("Btn_Start").gameObject);
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "05_InfinityTowerScene"));
		Assert.Equal(EnumDefine.GameModeT.INFINITY_TOWER, PlayerDataManager.GetGameModeT());
		Assert.Equal(horns - 1, PlayerDataManager.GetHorn());
		// A floor brings its normal, elite and boss monsters (IfTowerData spawn ids).
		Assert.True(Game.RunUntil(() => ObjectManager.m_Monsters.Count == 5, 10f));
		Assert.Contains(ObjectManager.m_Monsters, m => m.GetComponent<_BaseMonster>().GetGrade() == EnumDefine.MonGrade.BOSS);

		Assert.True(Game.RunUntil(() => GameObject.Find("UI Root/Camera/Panel_InfinityTowerResult") != null, 30f));
		Assert.Equal(FileManager.GetIfTowerDataCount(), PlayerDataManager.GetStageID());
		ModeRecord record = ServerRecord(acctid);
		Assert.Equal(1, record.TowerTries);
		Assert.True(record.TowerScore > 0);
		Assert.Equal(record.TowerScore, PlayerDataManager.GetIFTowerMyScore());
		Assert.Equal(1, PlayerDataManager.GetIFTowerMyRank());
		lock (Program.Sync)
			Assert.Equal(horns - 1, Program.Store.FindById(acctid).Horn);

		// OK shows once the end banner has played.
		Assert.True(Game.RunUntil(() => GameObject.Find("UI Root/Camera/Panel_InfinityTowerResult/Result/Btn_OK") != null));
		Tap(GameObject.Find("UI Root/Camera/Panel_InfinityTowerResult/Result/Btn_OK"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene" && GameObject.Find("UI Root/Camera/PF_InfinityTower") != null));
		Game.RunUntil(() => false, 0.2f);
		Assert.Equal(record.TowerScore.ToString("n0"), GameObject.Find("UI Root/Camera/PF_InfinityTower").GetComponent<InfinityTowerUI>().m_LabelMaxScore.text);
		AssertOwnRankRowNotVisitable(GameObject.Find("UI Root/Camera/PF_InfinityTower/Rank/Grid").transform);
	}

	// Job 13: the town's training tower (TownScene.PushGoTrainingTowerBtn, the tower NPC's button)
	// shows the floor's stages; a tapped stage node's popup opens the first stage and keeps the next
	// one shut; its single play (TrainingStart 610)
	// takes the stage's horns and loads the training battle, which the hero on auto play clears; the
	// end (TrainingEnd 611) records the rank on the server, and back in the town the tower shows the
	// rank on that stage and the next stage is open.
	[Fact]
	public void TrainingTowerStageIsPlayedFromTheTownAndOpensTheNext()
	{
		int acctid = Game.LogIn();
		Assert.Equal(0, PlayerDataManager.GetTrainingClearStageID());
		int horns = PlayerDataManager.GetHorn();
		TownScene town = EnterTrainingTower();
		TrainingTowerSelectStageUI select = town.GetTrainingTowerSelectStageUI().GetComponent<TrainingTowerSelectStageUI>();
		Assert.Equal("1", select.m_ObjStageNodeName[0].GetComponent<UILabel>().text);
		Assert.False(select.m_ObjStageNodeRank[0].activeSelf);

		GameObject popup = TapStageNode(town, 1);
		Assert.False(popup.GetComponent<Popup_TrainingTowerStageInfoUI>().m_SinglePlayBtn.isEnabled);
		TapStageNode(town, 0);
		Assert.True(popup.GetComponent<Popup_TrainingTowerStageInfoUI>().m_SinglePlayBtn.isEnabled);

		UIManager.SetAutoPlayEnable(true);
		Tap(popup.transform.Find("Btn_SinglePlay").gameObject);
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene"));
		Assert.Equal(EnumDefine.GameModeT.TRAINING, PlayerDataManager.GetGameModeT());
		Assert.Equal(1, PlayerDataManager.GetStageID());
		Assert.Equal(horns - FileManager.findTrainingTowerStageDataFromId(1, true).NeedTorch, PlayerDataManager.GetHorn());

		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 30f));
		Assert.Equal(1, PlayerDataManager.GetTrainingClearStageID());
		int rank = ServerRecord(acctid).TrainingRanks[1];
		Assert.True(rank > (int)EnumDefine.StageRankT.NONE);

		GameObject.Find("Panel_UI_12_Result").GetComponent<ResultUI>().PushExitBtn();
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "08_TownScene"));
		town = EnterTrainingTower();
		select = town.GetTrainingTowerSelectStageUI().GetComponent<TrainingTowerSelectStageUI>();
		Assert.True(select.m_ObjStageNodeRank[0].activeSelf);
		Assert.Equal(EnumDefine.m_StageRankTSprNames[rank], select.m_NodeAllDestroyRanks[0].spriteName);
		popup = TapStageNode(town, 1);
		Assert.True(popup.GetComponent<Popup_TrainingTowerStageInfoUI>().m_SinglePlayBtn.isEnabled);
	}

	// The player's tap on a stage node (0-9) of the first floor (a stage popup still open is closed
	// with its back button first, as nodes take taps only under the stage select screen):
	// TrainingTowerManager.CheckStageNodeTouch's ray picks the node and opens its stage popup,
	// ShowStageInfo(node + floor * 10 + 1). Returns the popup.
	static GameObject TapStageNode(TownScene town, int node)
	{
		TrainingTowerManager tower = town.GetTraningTower().GetComponent<TrainingTowerManager>();
		GameObject popup = town.GetTrainingTowerStageInfoUI();
		if (popup.activeSelf)
		{
			Tap(popup.transform.Find("Btn_Back").gameObject);
			Game.RunUntil(() => false, 0.1f);
		}
		Job07StageBattleTests.TapInWorld(tower.m_ObjStageNodePos[node]);
		Assert.True(popup.activeSelf);
		return popup;
	}

	// The town (from the lobby's town button, or the town the battle went back to) and its tower:
	// from the lobby, the tower NPC's talk and its OK button.
	static TownScene EnterTrainingTower()
	{
		bool fromLobby = Application.loadedLevelName != "08_TownScene";
		if (fromLobby)
		{
			Game.EnterLobby();
			Tap(GameObject.Find("UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Town"));
		}
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "08_TownScene" && PlayerDataManager.GetChanelID() >= 1));
		Game.RunUntil(() => false, 0.5f);
		TownScene town = GameObject.Find("_TownScene").GetComponent<TownScene>();
		if (fromLobby)
			Tap(Game.TalkToNpc(MonsterDefine.m_NpcSerenyId).transform.Find("Btn_OK").gameObject);
		else
			town.PushGoTrainingTowerBtn();
		Game.RunUntil(() => false, 0.5f);
		Assert.True(town.GetTrainingTowerSelectStageUI().activeSelf);
		return town;
	}

	// Job 14: the login's ChallengeList (321) gives the first challenge (clear stage 1); the lobby's
	// challenge list shows it open and the later ones locked. Clearing stage 1 fulfils it
	// (GameScene_Result -> ChallengeModeManager.OnGameEnd), and back in the lobby the game reports it
	// (ChallengeComplete 322): the completed challenge pops up and the next one is current.
	[Fact]
	public void ChallengeIsFulfilledByAStageClearAndReportedInTheLobby()
	{
		int acctid = Game.LogIn();
		Assert.Equal(1, ChallengeModeManager.GetCurChallengeID());
		// Stage 1 was cleared before, so its closing cinema ends it at once.
		lock (Program.Sync)
			Program.Store.FindById(acctid).GetStage((int)EnumDefine.JobT.WR, 1).NormalRank = (int)EnumDefine.StageRankT.A;
		Game.LogInAgain(acctid);
		LobbyScene lobby = Game.EnterLobby();
		// The challenge event's tooltip in the bottom menu opens the list.
		Assert.True(Game.RunUntil(() => EngineHost.Click("Panel_UI_02_BaseBottomMenu/ChallengeModeTooltip"), 2f));
		Transform rows = lobby.GetChallengeModeUI().transform.Find("List/Grid");
		Assert.Equal(FileManager.GetChallengeModeDataList().Count, rows.childCount);
		Assert.False(rows.GetChild(0).GetComponent<ChallengeMode_UnitUI>().m_LockObj.activeSelf);
		Assert.True(rows.GetChild(1).GetComponent<ChallengeMode_UnitUI>().m_LockObj.activeSelf);

		// The world map's stage 1, its single play and the wait room's start (no friend taken).
		Job07StageBattleTests.OpenStageInfo(1);
		Assert.True(EngineHost.Click("PF_SelectStageExUI/StageInfo/Btn_SinglePlay"));
		UIManager.SetAutoPlayEnable(true);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 60f));
		Assert.True(ChallengeModeManager.IsSuccess());

		GameObject.Find("Panel_UI_12_Result").GetComponent<ResultUI>().PushExitBtn();
		Assert.True(Game.RunUntil(() => ChallengeModeManager.GetCurChallengeID() == 2, 10f));
		lobby = GameObject.Find("_LobbyScene").GetComponent<LobbyScene>();
		Assert.True(lobby.GetChallengeModeResultUI().activeSelf);
		Assert.Equal(FileManager.findChallengeModeData(1).Name, lobby.GetChallengeModeResultUI().GetComponent<ChallengeModeResultUI>().m_UnitUI.m_LabelName.text);
		// Its reward waits in the mailbox.
		lock (Program.Sync)
			Assert.Contains(Program.Social.Mails(Program.Store.FindById(acctid)), m => m.Type == (int)FileManager.findChallengeModeData(1).RewardType && m.Value == FileManager.findChallengeModeData(1).RewardValue);
		Assert.False(ChallengeModeManager.IsSuccess());
	}

	// Job 15: the world map's stage info story button (SelectStageExUI.PushStroyBtn) plays stage 1's
	// opening story (StageData.StartStoryID) in the lobby's story screen line by line (the hero's
	// line in its job's words), the player's "next" moves it on, and at the end the screen closes.
	[Fact]
	public void StoryPlaysLineByLineAndCloses()
	{
		Game.LogIn(EnumDefine.JobT.WZ);
		LobbyScene lobby = Game.EnterLobby();
		int storyId = FileManager.findStageDataFromId(1, true).StartStoryID;

		Job07StageBattleTests.OpenStageInfo(1);
		Assert.True(EngineHost.Click("PF_SelectStageExUI/StageInfo/Btn_Story"));
		Assert.True(StoryModeManager.IsActive());
		StoryModeUI story = lobby.GetStoryModeUI().GetComponent<StoryModeUI>();
		System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
		while (lobby.IsOpenStoryModeUI())
		{
			Assert.True(Game.RunUntil(() => story.m_NextBtn.activeSelf || !lobby.IsOpenStoryModeUI(), 5f));
			if (!lobby.IsOpenStoryModeUI())
				break;
			lines.Add(story.m_LabelName.text + ": " + story.m_LabelTexts[0].text);
			Tap(story.m_NextBtn);
		}

		System.Collections.Generic.List<StoryModeData> data = FileManager.findStoryModeData(storyId);
		Assert.Equal(3, lines.Count);
		Assert.Equal(FileManager.findStoryActorData(4).Name + ": " + data[1].Text.Split('|')[0], lines[0]);
		Assert.Equal(FileManager.findStoryActorData((int)EnumDefine.JobT.WZ + 1).Name + ": " + data[2].TextJob[(int)EnumDefine.JobT.WZ], lines[1]);
		Assert.False(StoryModeManager.IsActive());
	}

	// Job 29: a new account's first lobby entry starts tutorial 1 (ExTutorialManager.OnEnterLobby ->
	// Tutorials/ExTutorialTrig_1): its talk shows with the skip button; skipping all tutorials reports
	// the step after them (TutorialStep 830) and the trigger ends.
	[Fact]
	public void FirstLobbyTutorialCanBeSkippedForGood()
	{
		int acctid = Game.LogIn();
		Game.EnterLobby();
		Assert.True(Game.RunUntil(() => ExTutorialManager.IsActiveTutorial()));
		try
		{
			GameObject skip = UIManager.m_CinemaSkipBtn;
			Assert.True(Game.RunUntil(() => skip.activeSelf && ExTutorialManager.IsShowTutorial()));

			Tap(skip);
			// "Skip every tutorial?": yes.
			Tap(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSelEX2).transform.Find("Btn_Left").gameObject);

			Assert.True(Game.RunUntil(() => !ExTutorialManager.IsActiveTutorial()));
			Assert.Equal(1, SPlayerPrefs.GetInt("TutorialAllSkip"));
			Assert.True(Game.RunUntil(() => ServerTutorialStep(acctid) == 10));
			Assert.False(ExTutorialManager.IsShowTutorial());
		}
		finally
		{
			// The flag is the device's: the next accounts of this run start their tutorials again.
			SPlayerPrefs.SetInt("TutorialAllSkip", 0);
		}
	}

	// Job 29: skipping every tutorial from the growth tutorial (5, once stage 2 is cleared) ends it
	// without starting the next one (6).
	[Fact]
	public void GrowthTutorialSkipAllStartsNoNextTutorial()
	{
		int acctid = Game.LogIn();
		lock (Program.Sync)
		{
			Account account = Program.Store.FindById(acctid);
			account.TutorialStep = 5;
			account.GetStage((int)EnumDefine.JobT.WR, 2).NormalRank = (int)EnumDefine.StageRankT.A;
		}
		Game.LogInAgain(acctid);
		Game.EnterLobby();
		Assert.True(Game.RunUntil(() => ExTutorialManager.IsActiveTutorial()));
		try
		{
			TapShown("PF_TutorialTalkUI/Btn_Next");
			TapShown("ExTutorialUI_06(Clone)/Btn_Screen");
			GameObject skip = UIManager.m_CinemaSkipBtn;
			Assert.True(Game.RunUntil(() => skip.activeSelf));

			Tap(skip);
			// "Skip every tutorial?": yes.
			Tap(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSelEX2).transform.Find("Btn_Left").gameObject);

			Assert.True(Game.RunUntil(() => ServerTutorialStep(acctid) == 10));
			Game.RunUntil(() => false, 1f);
			Assert.False(ExTutorialManager.IsActiveTutorial());
			Assert.False(ExTutorialManager.IsShowTutorial());
		}
		finally
		{
			SPlayerPrefs.SetInt("TutorialAllSkip", 0);
		}
	}

	// The player's tap on a button under the UI camera once it shows.
	static void TapShown(string path)
	{
		GameObject shown = null;
		Assert.True(Game.RunUntil(() => (shown = GameObject.Find("UI Root/Camera/" + path)) != null && shown.activeInHierarchy, 10f), path + " is not shown");
		Tap(shown);
	}

	static int ServerTutorialStep(int acctid)
	{
		lock (Program.Sync)
			return Program.Store.FindById(acctid).TutorialStep;
	}
}

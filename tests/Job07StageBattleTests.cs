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

	// The same for a new account that has cleared the stage before or not (and holds the items
	// that setUp gives it on the server before its login chain).
	internal static WaitRoom_SingleUI OpenWaitRoom(EnumDefine.JobT job, int stageId, bool cleared, Action<Account> setUp = null)
	{
		Game.StartServer();
		int acctid = Game.LogIn(job);
		if (cleared)
		{
			lock (Program.Sync)
			{
				Program.Store.FindById(acctid).GetStage((int)job, stageId).NormalRank = (int)EnumDefine.StageRankT.A;
				if (setUp != null)
					setUp(Program.Store.FindById(acctid));
			}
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
		// The bottom menu's battle button and its sub-menu's stage button open the map.
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
		Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_Dungeon"));
		// The camera's move to the chapter (SelectStageExUI.OnFinishedChapterCam) over.
		Game.RunUntil(() => false, 1f);
		SelectStageExUI select = lobby.GetSelectStageUI().GetComponent<SelectStageExUI>();
		TapInWorld(GameObject.Find("PF_StageMap/ChapterRoot/Ch_" + select.GetCurChapter() + "/Stage_" + stageId));
		Assert.True(select.m_StageInfoPopup.activeSelf, "the stage info did not open");
	}

	// The world map's back button tapped while the camera still moves to the chapter: the map and its
	// stage nodes are hidden at once, and the camera move's end (SelectStageExUI.OnFinishedChapterCam,
	// which shows the chapter's controls and looks for its nodes) does not reach the hidden map.
	[Fact]
	public void WorldMapBackWhileTheCameraMovesClosesIt()
	{
		Game.LogInToLobby();
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
		Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_Dungeon"));
		SelectStageExUI select = Game.Lobby().GetSelectStageUI().GetComponent<SelectStageExUI>();
		// The map's next frame sets the chapter up and starts the camera's move to it.
		Assert.True(Game.RunUntil(() => ObjectManager.m_MainCamObj.GetComponent<TweenPosition>() != null && ObjectManager.m_MainCamObj.GetComponent<TweenPosition>().enabled));
		TextWriter error = Console.Error;
		StringWriter captured = new StringWriter();
		Console.SetError(captured);
		try
		{
			Assert.True(EngineHost.Click("PF_SelectStageExUI/Btn_Back"));
			Game.RunUntil(() => false, 1f);
		}
		finally
		{
			Console.SetError(error);
		}
		Assert.False(select.gameObject.activeSelf);
		Assert.False(select.m_BackToWorldObj.activeSelf);
		Assert.DoesNotContain("Exception", captured.ToString());
	}

	// The combo counter (ComboUI) in stage 1-1 with auto play off: each hit of the player's hero on a
	// monster (its OnMsg_Attacked of a hit the hero sent) counts one and the count shows; once
	// GeneralDefine.m_ComboCheckDelay passes without a hit the combo ends and the count is hidden.
	[Fact]
	public void HitsOfTheHeroCountAsACombo()
	{
		OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
		ComboUI combo = UIManager.m_ComboUI.GetComponent<ComboUI>();
		Assert.False(combo.m_ComboObj.activeSelf);

		WarriorCtrl ctrl = CtrlManager.m_MyHeroCtrl.GetComponent<WarriorCtrl>();
		ctrl.OnAttackHit(0, ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>());
		ctrl.OnAttackHit(0, ObjectManager.m_Monsters[1].GetComponent<_BaseMonster>());
		Assert.True(combo.m_ComboObj.activeSelf);
		Assert.Equal("2", combo.m_LabelComboCount.text);

		float start = Time.time;
		Assert.True(Game.RunUntil(() => !combo.m_ComboObj.activeSelf));
		Assert.InRange(Time.time - start, GeneralDefine.m_ComboCheckDelay - 0.1f, GeneralDefine.m_ComboCheckDelay + 0.1f);
		ctrl.OnAttackHit(0, ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>());
		Assert.Equal("1", combo.m_LabelComboCount.text);
	}

	// Job 28's item skill: a warrior wearing the sword of stage 1-2's first clear (ItemData 1011, its
	// parts skill ItemSkillData 1 at level 1) gets the battle's item skill button; its tap spends the
	// level's MP (ItemSkillUpgradeInfoData), starts its cool time, and the skill's hit gives the hero
	// the level's buff.
	[Fact]
	public void ItemSkillButtonOfTheWornSwordFiresItsSkill()
	{
		OpenWaitRoom(EnumDefine.JobT.WR, 1, true, account =>
		{
			Item sword = new Item();
			sword.Id = account.NextItemId++;
			sword.Code = 1011;
			sword.Slot = (int)EnumDefine.ChEquipT.Weapon;
			account.Items.Add(sword);
		});
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));

		ItemActiveSkillBtn button = UIManager.m_ItemSkillBtnScript;
		Assert.True(button.gameObject.activeInHierarchy);
		ItemSkillUpgradeInfoData level = FileManager.findItemSkillUpgradeInfoFromeId(button.GetItemSkillId(), button.GetItemSkillLv());
		Assert.NotNull(level);
		_BaseHero hero = ObjectManager.m_MyHeroScript;
		Assert.True(Game.RunUntil(() => !UIManager.m_bBtnBlock && button.IsPossibleTrigger(), 5f));
		float mp = hero.GetStatusBase(EnumDefine.BaseStatT.MP);
		Assert.True(EngineHost.Click(button.gameObject));
		Assert.Equal(mp - level.Need_MP, hero.GetStatusBase(EnumDefine.BaseStatT.MP));
		Assert.True(Game.RunUntil(() => hero.HasBuff((EnumDefine.BuffT)level.BuffId), 5f));
		Assert.False(button.IsPossibleTrigger());
	}

	// A timed buff on the hero (its Timer life cycle) shows in the battle's status bar (MyStatusUI)
	// with its count-down: the first state slot's cool time label is on and shows the time left.
	[Fact]
	public void TimedBuffOfTheHeroShowsItsCountDown()
	{
		OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
		_BaseHero hero = ObjectManager.m_MyHeroScript;

		SendObjMsgHelper.SendMsg_Buff(hero.GetName(), hero.GetName(), (int)EnumDefine.BuffT.ATTUP, 5f, 10f, 0f);
		Assert.True(Game.RunUntil(() => hero.HasBuff(EnumDefine.BuffT.ATTUP), 1f));
		UILabel coolTime = GameObject.Find("UI Root/Camera/Anchor(TopLeft)/MyStatusUI").GetComponent<MyStatusUI>().m_LabelBuffCoolTime[0];
		Assert.True(Game.RunUntil(() => coolTime.gameObject.activeSelf && coolTime.text == "5", 1f));
		Assert.True(Game.RunUntil(() => coolTime.gameObject.activeSelf && coolTime.text == "1.0", 5f));
		Assert.True(Game.RunUntil(() => !hero.HasBuff(EnumDefine.BuffT.ATTUP), 2f));
	}

	// Job 26's Arrow Shower (tree 20101, learned at level 1): tapped with a monster 3 units ahead of
	// the archer (its AI casts the shower at up to 5), the skill's box (BulletWeapon) reaches it.
	[Fact]
	public void ArrowShowerHitsAMonsterAheadOfTheArcher()
	{
		OpenWaitRoom(EnumDefine.JobT.AC, 1, true, account => ItemStore.Of(account).SkillsOf((int)EnumDefine.JobT.AC)[20101] = 1);
		PlayerDataManager.SetSkillSlotInfo(EnumDefine.JobT.AC, 0, 20101, 1);
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3 && !UIManager.m_bBtnBlock, 10f));

		_BaseHero hero = ObjectManager.m_MyHeroScript;
		_BaseMonster monster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();
		float hp = monster.GetStatusBase(EnumDefine.BaseStatT.Min);
		ActiveSkillBtn button = GameObject.Find("SkillButtons/Panel/Skill_Btn_0").GetComponent<ActiveSkillBtn>();
		Assert.True(Game.RunUntil(() => button.IsPossibleTrigger(), 5f));
		Assert.True(EngineHost.Click(button.gameObject));
		Assert.True(Game.RunUntil(() =>
		{
			monster.transform.position = hero.transform.position + hero.GetDirection() * 3f;
			return monster.GetStatusBase(EnumDefine.BaseStatT.Min) < hp;
		}, 5f));
	}

	// Stage 1-3's five rabbits killed in the same frame (a hit each at 1 HP): each plays the kill gold effect
	// (42) of a stage that pays it, whose pool does not grow, so it holds a wave's worth.
	[Fact]
	public void WaveKilledInOneFrameShowsEachKillsGold()
	{
		OpenWaitRoom(EnumDefine.JobT.WR, 3, true, account => account.GetStage((int)EnumDefine.JobT.WR, 2).NormalRank = (int)EnumDefine.StageRankT.A);
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 5, 10f));

		WarriorCtrl ctrl = CtrlManager.m_MyHeroCtrl.GetComponent<WarriorCtrl>();
		GameObject[] rabbits = ObjectManager.m_Monsters.ToArray();
		TextWriter error = Console.Error;
		StringWriter captured = new StringWriter();
		Console.SetError(captured);
		try
		{
			foreach (GameObject rabbit in rabbits)
			{
				_BaseMonster monster = rabbit.GetComponent<_BaseMonster>();
				monster.SetStatusBase(EnumDefine.BaseStatT.Min, 1f);
				ctrl.OnAttackHit(0, monster);
			}
			EngineHost.RunFrame(1f / 30f);
		}
		finally
		{
			Console.SetError(error);
		}
		Assert.All(rabbits, rabbit => Assert.True(rabbit.GetComponent<_BaseMonster>().IsDead()));
		Assert.DoesNotContain("Exception", captured.ToString());
	}

	// Stage 1-1 as a time attack whose clock runs out (GameScene_Game's time-over check): the run is
	// given up (its notice, then GameScene.GiveupGame) and the player is back in the lobby.
	[Fact]
	public void TimeAttackWhoseClockRunsOutIsGivenUp()
	{
		WaitRoom_SingleUI room = OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
		UIManager.SetAutoPlayEnable(false);
		room.PushTimeAttackBtn();
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
		Assert.Equal(EnumDefine.StageClearT.TIMEATTACK, PlayerDataManager.GetStageClearT());

		BattleManager.AddStuffBuffTime(-BattleManager.GetTAModeTime());
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene", 15f));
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
	// stage, GameEnd (601) records the clear on the server and the result screen shows. A clear after
	// the first gives the stage's drop (StageRewardData 1: a weapon of the hero's job, ItemData 1001,
	// an HP and an MP potion, 7001 and 7002).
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
		_BaseItem drop = Assert.Single(PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts));
		Assert.Equal(1001, drop.GetId());
		Assert.Equal(job, drop.GetJobType());
		Assert.Equal(1, ItemHelper.GetHPPortionNum());
		Assert.Equal(1, ItemHelper.GetMPPortionNum());
	}

	// The first clear of stage 1-1: its closing cinema (CinemaTrig_002) shows the boss of the waves
	// (EMonIndex.WaveScreamerRED, MobList 1901) with the hero hidden, then the dialogue (story 29),
	// read to its end with the story screen's next button; then the boss falls, the screen fades and
	// the stage ends as every clear does (GameEnd 601, result screen), with the job's first clear
	// items (three weapons and a top costume of the warrior).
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
		Assert.Equal(3, PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).FindAll(i => i.GetId() == 1001 && i.GetJobType() == EnumDefine.JobT.WR).Count);
		_BaseItem costume = Assert.Single(PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Costume));
		Assert.Equal(2001, costume.GetId());
	}

	// A stage's first clear (in either mode) keeps its time as the stage's best; a slower clear
	// afterwards leaves it, a faster one takes its place.
	[Fact]
	public void FirstClearTimeIsKeptAsTheBest()
	{
		Game.StartServer();
		Game.LogIn(EnumDefine.JobT.WR);
		PlayerDataManager.StageClearInfo info = PlayerDataManager.GetStageClearInfo(EnumDefine.JobT.WR, 2);
		Assert.Equal(0f, info.m_NClearTime);

		PlayerDataManager.SetStageClear(EnumDefine.JobT.WR, 2, EnumDefine.StageClearT.NORMAL, EnumDefine.StageRankT.A, 95f);
		PlayerDataManager.SetStageClear(EnumDefine.JobT.WR, 2, EnumDefine.StageClearT.TIMEATTACK, EnumDefine.StageRankT.A, 80f);
		Assert.Equal(95f, info.m_NClearTime);
		Assert.Equal(80f, info.m_TClearTime);
		PlayerDataManager.SetStageClear(EnumDefine.JobT.WR, 2, EnumDefine.StageClearT.NORMAL, EnumDefine.StageRankT.A, 120f);
		PlayerDataManager.SetStageClear(EnumDefine.JobT.WR, 2, EnumDefine.StageClearT.NORMAL, EnumDefine.StageRankT.A, 60f);
		Assert.Equal(60f, info.m_NClearTime);
	}

	// The potion buttons count the HP potions held (PortionBtnUI). Tapped at full HP or in its cool
	// time the button uses none; the idle hero hit by the rabbits (their hits cost it HP: GlobalRef
	// NARAN) gets m_HPPortionHealP percent of its max HP back from one. The clear's GameEnd reports
	// it used (useitems) and the server takes it off the account's stack before the stage's drop
	// (StageRewardData 1: an HP and an MP potion) joins it: 3 - 1 + 1, on both sides.
	[Fact]
	public void HpPotionHealsTheHitHeroAndIsTakenOffTheAccount()
	{
		OpenWaitRoom(EnumDefine.JobT.WR, 1, true, account =>
		{
			Item potions = new Item();
			potions.Id = account.NextItemId++;
			potions.Code = 7001;
			potions.Count = 3;
			account.Items.Add(potions);
		});
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
		_BaseHero hero = ObjectManager.m_MyHeroScript;
		float maxHp = hero.GetStatusBase(EnumDefine.BaseStatT.MHP);
		string button = "Anchor(BottomRight)/HPPortion_Btn";
		Assert.Equal("X 3", GameObject.Find("HPPortion_Btn").GetComponent<PortionBtnUI>().m_LabelCount.text);
		Assert.True(EngineHost.Click(button));
		Assert.Equal(0, PortionBtnUI.GetUseHPPortionNum());

		Assert.True(Game.RunUntil(() => hero.GetStatusBase(EnumDefine.BaseStatT.Min) <= maxHp * 0.6f, 60f));
		float hp = hero.GetStatusBase(EnumDefine.BaseStatT.Min);
		Assert.True(EngineHost.Click(button));
		Assert.Equal(1, PortionBtnUI.GetUseHPPortionNum());
		Assert.True(Game.RunUntil(() => hero.GetStatusBase(EnumDefine.BaseStatT.Min) > hp, 1f));
		Assert.True(hero.GetStatusBase(EnumDefine.BaseStatT.Min) >= hp + maxHp * GeneralDefine.m_HPPortionHealP / 100f - 10f);
		Assert.True(EngineHost.Click(button));
		Assert.Equal(1, PortionBtnUI.GetUseHPPortionNum());

		Assert.True(EngineHost.Click("Button_AutoPlay"));
		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 60f));
		Assert.Equal(3, ItemHelper.GetHPPortionNum());
		Assert.Equal(1, ItemHelper.GetMPPortionNum());
		lock (Program.Sync)
			Assert.Equal(3, Program.Store.FindById(PlayerDataManager.GetAccountID()).Items.Find(i => i.Code == 7001).Count);
	}

	// The battle's option button pauses it with its give-up question, whose cancel goes on. A hero
	// whose hit points run out falls (the monsters beat it, auto play off); two seconds later the
	// single-play fallen popup shows. Its revive (Revive 605, the GlobalRef NRFR price in rubies)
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
		Assert.True(Game.RunUntil(() => EngineHost.Click("Anchor(TopRight)/Button_Option")));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(EngineHost.Click("PF_PopUpSmallSelUI/Btn_Cancel"));
		Assert.Equal(1f, Time.timeScale);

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

	// Stage 1-2 after a clear of 1-1: the result screen's next stage button opens its wait room, and
	// its zone is played to its result as 1-1's (its first clear's closing story skipped); the hero's
	// level up finishes the hero level achievement step.
	[Fact]
	public void NextStageIsPlayedFromTheResultScreen()
	{
		OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
		UIManager.SetAutoPlayEnable(true);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => EngineHost.Click("Panel_UI_12_Result/Buttons/Btn_NextStage"), 60f));

		Assert.True(Game.RunUntil(() => EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"), 10f));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 4, 10f));
		Assert.Equal(2, PlayerDataManager.GetStageID());
		Assert.True(Game.RunUntil(() => EngineHost.Click("PF_StoryModeUI/Btn_Skip"), 60f));
		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 30f));
		lock (Program.Sync)
			Assert.True(Program.Store.FindById(PlayerDataManager.GetAccountID()).GetStage((int)EnumDefine.JobT.WR, 2).NormalTime > 0);

		// The two clears' exp (50 + 60 of ChExpData's 100) bring the hero to level 2: back in the lobby,
		// the achievement step of that level (MissionBaseData 401) is done.
		Assert.False(PlayerDataManager.GetMissionInfo(5).bComplete);
		Game.RunUntil(() => false, 3f);
		Assert.True(EngineHost.Click("Panel_UI_12_Result/Buttons/Btn_Exit"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene", 10f));
		Assert.Equal(2, PlayerDataManager.GetHeroInfo(EnumDefine.JobT.WR).m_Lv);
		Assert.True(PlayerDataManager.GetMissionInfo(5).bComplete);
	}

	// The stage info's party play: the party popup makes a room on the room server (party socket:
	// CONNECT_GAMESERVER, CREATE_ROOM), a second player joins it (JOIN_ROOM) and gets ready; the
	// host's start (GAME_START) loads the party battle, whose loaded reports (GAME_LOADED) let it
	// begin, with the other member's row in the party status panel; the hero's moves and hits go out
	// as relay messages, the super peer's GAME_END alone ends it for the room and GameEnd (601)
	// records the clear, as in single play.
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

		Account guest = Game.OtherPlayer("RoomGuest", EnumDefine.JobT.AC);
		using (PartyPeer peer = new PartyPeer(guest))
		{
			Packet.JoinRoomReq join = new Packet.JoinRoomReq();
			join.roomid = (uint)PlayerDataManager.GetRoomID();
			peer.Send(Packet.CMD.C_JOIN_ROOM, join);
			peer.Receive<Packet.JoinRoomAns>(Packet.CMD.C_JOIN_ROOM);
			Packet.PVEGameReadyReq ready = new Packet.PVEGameReadyReq();
			ready.state = 1;
			peer.Send(Packet.CMD.C_PVE_GAME_READY, ready);
			Assert.True(Game.RunUntil(() => PlayerDataManager.GetGamePlayerInfoByAccountID(guest.Id) != null && PlayerDataManager.GetGamePlayerInfoByAccountID(guest.Id).m_bReady, 5f));

			Assert.True(EngineHost.Click("PF_WaitRoom_PartyUI/Btn_GameStart"));
			peer.Receive<Packet.GameStartBc>(Packet.CMD.S_GAME_START_BC);
			Packet.GameLoadedReq loaded = new Packet.GameLoadedReq();
			loaded.loaded = 1;
			peer.Send(Packet.CMD.C_GAME_LOADED, loaded);
			Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
			Assert.Equal(EnumDefine.GameRoomT.PARTY, PlayerDataManager.GetGameRoomT());
			Assert.Equal("RoomGuest", GameObject.Find("PartyStatusUI/Unit_0").GetComponent<PartyStatus_UnitUI>().GetNickName());
			Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 60f));
			Assert.Equal(1u, peer.Receive<Packet.GameEndBc>(Packet.CMD.S_GAME_END_BC).result);
		}
		lock (Program.Sync)
			Assert.True(Program.Store.FindById(acctid).GetStage((int)EnumDefine.JobT.WR, 1).NormalTime > 0);
	}

	// Another player's room: the party popup's join button opens the party list, which asks the game
	// server for the waiting rooms (WaitRoomList 324) and shows the other player's; its entry button
	// joins it on the room server (JOIN_ROOM): the party wait room opens as a guest's, and the host is
	// told of the new member (JOIN_ROOM_BC) and of its ready.
	[Fact]
	public void PartyListJoinsAnotherPlayersRoom()
	{
		Game.LogInToLobby();
		using (PartyPeer peer = new PartyPeer(Game.OtherPlayer("RoomHost", EnumDefine.JobT.AC)))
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

			// The guest's ready (PVE_GAME_READY) reaches the room's host as ready.
			Assert.True(EngineHost.Click("PF_WaitRoom_PartyUI/Btn_Ready"));
			Assert.Equal(1u, peer.Receive<Packet.PVEGameReadyBc>(Packet.CMD.S_PVE_GAME_READY_BC).state);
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

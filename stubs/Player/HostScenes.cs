// Stands in for the Unity player's scene files: what each scene of the game holds (there are no scene
// files). Register() makes every scene loadable by name (EngineHost.RegisterScene); the host program
// and the tests load them through the game's own scene switches or EngineHost.LoadScene.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class HostScenes
{
	// Scene name, the object holding the entry script (path), the entry script's type name.
	static readonly string[][] s_Scenes =
	{
		new[] { "00_InitScene", "_InitScene", "InitScene" },
		new[] { "01_LogoScene", "_LogoScene", "LogoScene" },
		new[] { "01_PatchScene", "_PatchScene", "PatchScene" },
		new[] { "02_TitleScene", "TitleSceneMain", "TitleSceneMain" },
		new[] { "03_LobbyScene", "_LobbyScene", "LobbyScene" },
		new[] { "04_GameScene", "_GameScene", "GameScene" },
		new[] { "05_InfinityTowerScene", "_InfinityTowerScene", "InfinityTowerScene" },
		new[] { "06_PvPScene", "_PvPScene", "PvPScene" },
		new[] { "07_PvPMatchScene", "_PvPMatchScene", "PvPMatchScene" },
		new[] { "08_TownScene", "_TownScene", "TownScene" },
		new[] { "09_CharacterSelectScene", "_CharacterSelectScene", "CharacterSelectScene" },
		new[] { "10_GVGReadyScene", "_GVGReadyScene", "GVGReadyScene" },
		// The map designers' scene (not in the game's build; named after its script): a hero to walk the
		// map with, offline.
		new[] { "MapDesignScene", "_MapDesignScene", "MapDesignScene" },
		// The developers' test scenes, each with the two buttons that switch between them.
		new[] { "03_LobbyScene_Test", "_LobbyScene_Test", "LobbyScene_Test" },
		new[] { "GameScene_Test", "_LobbyScene_Test", "LobbyScene_Test" },
	};

	// Further objects of a scene that its scripts look up by name: "path: ComponentType, ..." and the
	// field of the entry script that points at it ("" for none); then "field = value" settings of a
	// component of the row (the first that has the field; a row naming no type: a component the
	// object already has, such as the entry script), as the scene file holds them: an object
	// field takes the object at that path, see EngineHost.SetField. They are made once all rows are
	// built. A path starting with "-" makes the object inactive. A row "path < Resources path" is an
	// instance of that prefab (description) at the path, as a scene holds prefab instances. A row of
	// several scenes names them "A|B"; in its cells {entry} is the scene's entry object.
	const string AllBattles = "04_GameScene|05_InfinityTowerScene|06_PvPScene";
	const string MonsterBattles = "04_GameScene|05_InfinityTowerScene";

	static readonly string[][] s_Extras =
	{
		new[] { "02_TitleScene", "TitleSceneMain/_TitleScene: TitleScene", "m_TitleScene",
			"m_PushStartRectObj = UI Root/Camera/PushStartRect", "m_NickNameUI = UI Root/Camera/NickNameUI",
			"m_NoticeBtnObj = UI Root/Camera/Btn_Notice", "m_LabelNoticeBtn = UI Root/Camera/Btn_Notice/Label" },
		// The title's news notice button (TitleScene.Start shows it outside review builds) and its label.
		new[] { "02_TitleScene", "-UI Root/Camera/Btn_Notice: UIButtonMessage", "",
			"target = TitleSceneMain", "functionName = PushNoticeBtn" },
		new[] { "02_TitleScene", "UI Root/Camera/Btn_Notice/Label: UILabel", "" },
		new[] { "02_TitleScene", "UI Root/Camera/NickNameUI: NickNameUI", "",
			"m_InputNickName = UI Root/Camera/NickNameUI/Input_NickName" },
		new[] { "02_TitleScene", "UI Root/Camera/NickNameUI/Input_NickName: UIInput", "" },
		new[] { "02_TitleScene", "UI Root/Camera/NickNameUI/Btn_OK: UIButtonMessage", "",
			"target = UI Root/Camera/NickNameUI", "functionName = PushOKBtn" },
		new[] { "02_TitleScene", "-UI Root/Camera/PushStartRect: UIButtonMessage", "",
			"target = TitleSceneMain/_TitleScene", "functionName = PushStartBtn" },
		new[] { "02_TitleScene", "-TitleSceneMain/_TitleSceneZalmevia: TitleSceneZalmevia", "m_TitleSceneZalmevia" },
		new[] { "04_GameScene", "_GameScene/_GameScene_Game: GameScene_Game", "" },
		new[] { "04_GameScene", "_GameScene/_GameScene_Result: GameScene_Result", "", "m_OptionBtnUI = UI Root/Camera/Anchor(TopRight)/Button_Option",
			"m_InDeadUI = UI Root/Camera/_InDead" },
		// The option button (its give-up question; the result hides it, as it hides the fallen hero's
		// popups) and the party status panel's rows, one per other member of a party of three.
		new[] { "04_GameScene", "UI Root/Camera/Anchor(TopRight)/Button_Option: UIButtonMessage", "", "target = _GameScene", "functionName = PushOptionBtn" },
		new[] { "04_GameScene|06_PvPScene", "UI Root/Camera/Anchor(TopLeft)/PartyStatusUI: PartyStatusUI", "",
			"m_PartyUnitObj = UI Root/Camera/Anchor(TopLeft)/PartyStatusUI/Unit_0, UI Root/Camera/Anchor(TopLeft)/PartyStatusUI/Unit_1" },
		new[] { "04_GameScene|06_PvPScene", "UI Root/Camera/Anchor(TopLeft)/PartyStatusUI/Unit_0: PartyStatus_UnitUI", "" },
		new[] { "04_GameScene|06_PvPScene", "UI Root/Camera/Anchor(TopLeft)/PartyStatusUI/Unit_1: PartyStatus_UnitUI", "" },
		new[] { "04_GameScene", "UI Root/Camera/Anchor(Center)/ShopUIRoot", "" },
		new[] { "04_GameScene", "UI Root/Camera/_InDead/DeadPartyRoot", "" },
		new[] { "04_GameScene", "UI Root/Camera/_InDead/DeadSingleRoot", "" },
		new[] { "05_InfinityTowerScene", "_InfinityTowerScene/_InfinityTowerScene_Game: InfinityTowerScene_Game", "" },
		new[] { "05_InfinityTowerScene", "_InfinityTowerScene/_InfinityTowerScene_Result: InfinityTowerScene_Result", "",
			"m_ResultUIObj = UI Root/Camera/Panel_InfinityTowerResult" },
		// The tower's result (InfinityTowerScene_Result.RecvGameEnd; InfinityTowerScene hides it in
		// Awake): the run's score, best score, gold and floor, retry and OK.
		new[] { "05_InfinityTowerScene", "_InfinityTowerScene", "", "m_ResultUI = UI Root/Camera/Panel_InfinityTowerResult" },
		new[] { "05_InfinityTowerScene", "UI Root/Camera/Panel_InfinityTowerResult: InfinityTowerResultUI", "",
			"m_ResultUI = UI Root/Camera/Panel_InfinityTowerResult/Result", "m_PlayEndUI = UI Root/Camera/Panel_InfinityTowerResult/PlayEnd" },
		new[] { "05_InfinityTowerScene", "UI Root/Camera/Panel_InfinityTowerResult/Result/Btn_OK: UIButtonMessage", "",
			"target = UI Root/Camera/Panel_InfinityTowerResult", "functionName = PushOKBtn" },
		new[] { "05_InfinityTowerScene", "UI Root/Camera/Panel_InfinityTowerResult/Result/Btn_Retry: UIButtonMessage", "",
			"target = UI Root/Camera/Panel_InfinityTowerResult", "functionName = PushRetryBtn" },
		// The small stage name, which each floor's start renames (InfinityTowerScene.OnChangeStage).
		new[] { "05_InfinityTowerScene", "UI Root/Camera/Anchor(Top)/StageName_Small < UIs/__Basic/_GameScene/PF_StageName_Small", "m_StageNameSmallObj" },
		new[] { "06_PvPScene", "_PvPScene/_PvPScene_Game: PvPScene_Game", "" },
		new[] { "06_PvPScene", "_PvPScene/_PvPScene_Result: PvPScene_Result", "" },
		// The result windows the result step opens (1:1 and siege, with its rematch and exit buttons; team
		// and guild match).
		new[] { "06_PvPScene", "-UI Root/Camera/PvpPrivateResultUI: PvpPrivateResultUI", "",
			"m_JobProfileObj = UI Root/Camera/PvpPrivateResultUI/Job_WR, UI Root/Camera/PvpPrivateResultUI/Job_AC, UI Root/Camera/PvpPrivateResultUI/Job_WZ" },
		new[] { "06_PvPScene", "UI Root/Camera/PvpPrivateResultUI/Btn_ConChallenge: UIButtonMessage", "",
			"target = UI Root/Camera/PvpPrivateResultUI", "functionName = PushConChallengeBtn" },
		new[] { "06_PvPScene", "UI Root/Camera/PvpPrivateResultUI/Btn_Exit: UIButtonMessage", "",
			"target = UI Root/Camera/PvpPrivateResultUI", "functionName = PushExitBtn" },
		new[] { "06_PvPScene", "-UI Root/Camera/PvpTeamResultUI: PvpTeamResultUI", "" },
		new[] { "06_PvPScene", "_PvPScene/_PvPScene_Result", "",
			"m_PrivateResultUIObj = UI Root/Camera/PvpPrivateResultUI", "m_TeamResultUIObj = UI Root/Camera/PvpTeamResultUI" },
		// The battle scenes (04_GameScene, 05_InfinityTowerScene, 06_PvPScene; {entry} is the scene's entry
		// object): the camera rig the scene sends its offsets to, the heroes' AI controllers it instantiates
		// (active objects under an inactive holder, as prefabs), the player name plates and the battle UI
		// that UIManager.InitGameScene / InitInfinityTowerScene and the heroes find by name. The PvP battle
		// has no camera effects, boss bar, fade or rush cool-time, and its skill and rush buttons send
		// no message.
		new[] { AllBattles, "MainCamObj: GameCamera", "" },
		new[] { MonsterBattles, "MainCamObj/Main Camera/PF_Eff_CH_SkillStart/Particle: ParticleSystem", "" },
		new[] { MonsterBattles, "MainCamObj/Main Camera/PF_Eff_CH_Attacked/Particle: ParticleSystem", "" },
		new[] { MonsterBattles, "MainCamObj/Main Camera/PF_Eff_FlashBack/Particle: ParticleSystem", "" },
		new[] { AllBattles, "-{entry}/_Prefabs", "" },
		new[] { AllBattles, "{entry}/_Prefabs/WarriorAiCtrl: WarriorAiCtrl", "m_WarriorAiCtrl" },
		new[] { AllBattles, "{entry}/_Prefabs/ArcherAiCtrl: ArcherAiCtrl", "m_ArcherAiCtrl" },
		new[] { AllBattles, "{entry}/_Prefabs/WizardAiCtrl: WizardAiCtrl", "m_WizardAiCtrl" },
		new[] { "04_GameScene", "_GameScene/_Prefabs/SpawnWarriorAiCtrl: SpawnWarriorAiCtrl", "m_SpawnWarriorAiCtrl" },
		new[] { "04_GameScene", "_GameScene/_Prefabs/SpawnArcherAiCtrl: SpawnArcherAiCtrl", "m_SpawnArcherAiCtrl" },
		new[] { "04_GameScene", "_GameScene/_Prefabs/SpawnWizardAiCtrl: SpawnWizardAiCtrl", "m_SpawnWizardAiCtrl" },
		new[] { AllBattles, "UI Root/Camera/PlayerNameUI: PlayerNameUI", "m_PlayerNameUI" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(TopLeft)/MyStatusUI: MyStatusUI", "",
			"m_JobProfileObj = UI Root/Camera/Anchor(TopLeft)/MyStatusUI/Job_0, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/Job_1, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/Job_2",
			"m_MiniShopBuffObjs = UI Root/Camera/Anchor(TopLeft)/MyStatusUI/ShopBuff_0, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/ShopBuff_1, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/ShopBuff_2, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/ShopBuff_3",
			"m_SprMiniShopBuffImg = UI Root/Camera/Anchor(TopLeft)/MyStatusUI/ShopBuff_0/Img, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/ShopBuff_1/Img, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/ShopBuff_2/Img, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/ShopBuff_3/Img",
			"m_BuffDebuffObj = UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_0, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_1, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_2, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_3, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_4, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_5",
			"m_SprBuffDebuff = UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_0/Img, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_1/Img, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_2/Img, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_3/Img, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_4/Img, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_5/Img",
			"m_SprVariationBuffDebuff = UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_0/Variation, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_1/Variation, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_2/Variation, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_3/Variation, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_4/Variation, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_5/Variation",
			"m_LabelBuffCoolTime = UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_0/CoolTime, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_1/CoolTime, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_2/CoolTime, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_3/CoolTime, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_4/CoolTime, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_5/CoolTime" },
		// The status's buff and debuff icons (MyStatusUI m_BuffDebuffObj): each takes its buff's or
		// debuff's name (SetSkill) for the description shown while it is held down.
		new[] { MonsterBattles, "UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_0: SkillInfo", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_1: SkillInfo", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_2: SkillInfo", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_3: SkillInfo", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_4: SkillInfo", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(TopLeft)/MyStatusUI/State_5: SkillInfo", "" },
		new[] { "06_PvPScene", "UI Root/Camera/Anchor(TopLeft)/MyStatusUI: MyStatusUI", "",
			"m_JobProfileObj = UI Root/Camera/Anchor(TopLeft)/MyStatusUI/Job_WR, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/Job_AC, UI Root/Camera/Anchor(TopLeft)/MyStatusUI/Job_WZ" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(Top)/BossStatusUI: BossStatusUI", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(Center)/ComboUI < UIs/__Basic/_GameScene/PF_ComboUI", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(TopRight)/Button_AutoPlay: AutoPlayBtn, UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(TopRight)/Button_AutoPlay", "functionName = OnPressBtn" },
		new[] { AllBattles, "UI Root/Camera/Anchor(TopRight)/Button_AutoPlay/Sprite: UISprite", "" },
		new[] { "04_GameScene|06_PvPScene", "UI Root/Camera/Anchor(TopRight)/Button_Skip: CinemaSkipBtn", "" },
		// The auto retry switch of the battle (AutoRetryBtn_GameScene, shown while the retry macro
		// runs): its button opens the options, whose retry switch stops the macro after a question.
		new[] { "04_GameScene", "UI Root/Camera/Anchor(TopRight)/AutoRetry: AutoRetryBtn_GameScene", "",
			"m_AutoRetryMacroBtn = UI Root/Camera/Anchor(TopRight)/AutoRetry/Btn_Macro", "m_CheckOptionObj = UI Root/Camera/Anchor(TopRight)/AutoRetry/Options",
			"m_CheckMarkAutoRetry = UI Root/Camera/Anchor(TopRight)/AutoRetry/Options/Btn_AutoRetry/CheckMark", "m_CheckMarkAutoRevive = UI Root/Camera/Anchor(TopRight)/AutoRetry/Options/Btn_AutoRevive/CheckMark" },
		new[] { "04_GameScene", "UI Root/Camera/Anchor(TopRight)/AutoRetry/Btn_Macro: UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(TopRight)/AutoRetry", "functionName = PushMacroBtn" },
		new[] { "04_GameScene", "UI Root/Camera/Anchor(TopRight)/AutoRetry/Options/Btn_AutoRetry: UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(TopRight)/AutoRetry", "functionName = PushAutoRetry" },
		new[] { "04_GameScene", "UI Root/Camera/Anchor(TopRight)/AutoRetry/Options/Btn_AutoRevive: UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(TopRight)/AutoRetry", "functionName = PushAutoRevive" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0: ActiveSkillBtn, UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0", "functionName = OnPressBtn" },
		new[] { "06_PvPScene", "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0: ActiveSkillBtn, UIButton", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0/Back: UISprite", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0/Main: UISprite", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0/Background: UISprite", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1: ActiveSkillBtn, UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1", "functionName = OnPressBtn" },
		new[] { "06_PvPScene", "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1: ActiveSkillBtn, UIButton", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1/Back: UISprite", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1/Main: UISprite", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1/Background: UISprite", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2: ActiveSkillBtn, UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2", "functionName = OnPressBtn" },
		new[] { "06_PvPScene", "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2: ActiveSkillBtn, UIButton", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2/Back: UISprite", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2/Main: UISprite", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2/Background: UISprite", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3: ActiveSkillBtn, UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3", "functionName = OnPressBtn" },
		new[] { "06_PvPScene", "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3: ActiveSkillBtn, UIButton", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3/Back: UISprite", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3/Main: UISprite", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3/Background: UISprite", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/ItemSkill_Btn: ItemActiveSkillBtn, UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/ItemSkill_Btn", "functionName = OnPressBtn" },
		new[] { "06_PvPScene", "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/ItemSkill_Btn: ItemActiveSkillBtn", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/PetSkill_Btn: PetActiveSkillBtn", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Rush_Btn: RushBtn, UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Rush_Btn", "functionName = OnPressBtn" },
		new[] { "06_PvPScene", "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Rush_Btn: RushBtn", "" },
		// The scene's opening fade (an NGUI tween held in the scene): when it ends the buttons are
		// unblocked (GameScene.OnAlphaReady, TownScene.OnAlphaReady).
		new[] { MonsterBattles + "|08_TownScene", "UI Root/Camera/FadeIn: UISprite, TweenAlpha", "",
			"from = 1", "to = 0", "duration = 1", "ignoreTimeScale = false", "eventReceiver = {entry}", "callWhenFinished = OnAlphaReady" },
		// The attack button and the control pad's stick (virtual controls, read by _HeroCtrl and the
		// town's TownHeroCtrl by their names "A" and "stick"; the map design scene's hero has them too),
		// and the rush cool-time display the tutorial points at.
		new[] { AllBattles + "|MapDesignScene", "UI Root/Camera/Anchor(BottomRight)/SkillButtons/AButton: VCButtonBase", "", "vcName = A" },
		new[] { AllBattles + "|MapDesignScene|08_TownScene", "UI Root/Camera/Anchor(BottomLeft)/Joystick: VCAnalogJoystickBase", "",
			"vcName = stick", "movingPart = UI Root/Camera/Anchor(BottomLeft)/Joystick/Knob" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(TopLeft)/CoolTime_Rush", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/HPPortion_Btn: PortionBtnUI, UIButtonMessage", "", "m_PortionT = HPPortion",
			"target = UI Root/Camera/Anchor(BottomRight)/HPPortion_Btn", "functionName = OnPressBtn" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/MPPortion_Btn: PortionBtnUI, UIButtonMessage", "", "m_PortionT = MPPortion",
			"target = UI Root/Camera/Anchor(BottomRight)/MPPortion_Btn", "functionName = OnPressBtn" },
		// The cool-time effects of the skill, rush and potion buttons, each played by its "Play" message.
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0/Eff_CoolDown < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0/Eff_CoolTimeEnd < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0", "", "m_EffCoolDown = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0/Eff_CoolDown", "m_EffCoolTimeEnd = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_0/Eff_CoolTimeEnd" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1/Eff_CoolDown < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1/Eff_CoolTimeEnd < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1", "", "m_EffCoolDown = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1/Eff_CoolDown", "m_EffCoolTimeEnd = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_1/Eff_CoolTimeEnd" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2/Eff_CoolDown < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2/Eff_CoolTimeEnd < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2", "", "m_EffCoolDown = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2/Eff_CoolDown", "m_EffCoolTimeEnd = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_2/Eff_CoolTimeEnd" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3/Eff_CoolDown < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3/Eff_CoolTimeEnd < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3", "", "m_EffCoolDown = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3/Eff_CoolDown", "m_EffCoolTimeEnd = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Skill_Btn_3/Eff_CoolTimeEnd" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Rush_Btn/Eff_CoolTimeEnd < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Rush_Btn", "", "m_EffCoolTimeEnd = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/Rush_Btn/Eff_CoolTimeEnd" },
		// The pet skill button (the tower shows it for a pet with a super skill) calls its OnPressBtn.
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/PetSkill_Btn: UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/PetSkill_Btn", "functionName = OnPressBtn" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/PetSkill_Btn/Eff_CoolTimeEnd < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/PetSkill_Btn", "", "m_EffCoolTimeEnd = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/PetSkill_Btn/Eff_CoolTimeEnd" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/ItemSkill_Btn/Eff_CoolDown < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/ItemSkill_Btn/Eff_CoolTimeEnd < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { MonsterBattles, "UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/ItemSkill_Btn", "", "m_EffCoolDown = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/ItemSkill_Btn/Eff_CoolDown", "m_EffCoolTimeEnd = UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel/ItemSkill_Btn/Eff_CoolTimeEnd" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/HPPortion_Btn/Eff_CoolTimeEnd < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/HPPortion_Btn", "", "m_EffCoolTimeEnd = UI Root/Camera/Anchor(BottomRight)/HPPortion_Btn/Eff_CoolTimeEnd" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/MPPortion_Btn/Eff_CoolTimeEnd < UIs/__Basic/_GameScene/PF_Eff_CoolTime", "" },
		new[] { AllBattles, "UI Root/Camera/Anchor(BottomRight)/MPPortion_Btn", "", "m_EffCoolTimeEnd = UI Root/Camera/Anchor(BottomRight)/MPPortion_Btn/Eff_CoolTimeEnd" },
		// The character screen: per job (EnumDefine.JobT order) the hero's UI root with its create
		// panel (free on first login, for gold otherwise), description, stats and customizing; the
		// three cutscene places the heroes stand on and the intro cutscene (slot 3). The free create
		// buttons call the scene's Push*CreateBtn.
		new[] { "09_CharacterSelectScene", "MainCamObj: SelectHeroCamera", "" },
		// The camera's skill, hit and flash effects (FxManager.Reset; a hero's intro plays the skill one).
		new[] { "09_CharacterSelectScene", "MainCamObj/Main Camera/PF_Eff_CH_SkillStart/Particle: ParticleSystem", "" },
		new[] { "09_CharacterSelectScene", "MainCamObj/Main Camera/PF_Eff_CH_Attacked/Particle: ParticleSystem", "" },
		new[] { "09_CharacterSelectScene", "MainCamObj/Main Camera/PF_Eff_FlashBack/Particle: ParticleSystem", "" },
		new[] { "09_CharacterSelectScene", "_CharacterSelectScene", "",
			"m_HeroUIRoots = UI Root/Camera/HeroUI_WR, UI Root/Camera/HeroUI_AC, UI Root/Camera/HeroUI_WZ",
			"m_HeroRotRects = UI Root/Camera/HeroUI_WR/RotRect, UI Root/Camera/HeroUI_AC/RotRect, UI Root/Camera/HeroUI_WZ/RotRect",
			"m_CreateJobObj = UI Root/Camera/HeroUI_WR/Create, UI Root/Camera/HeroUI_AC/Create, UI Root/Camera/HeroUI_WZ/Create",
			"m_CreateNewJobObj = UI Root/Camera/HeroUI_WR/Create/New, UI Root/Camera/HeroUI_AC/Create/New, UI Root/Camera/HeroUI_WZ/Create/New",
			"m_CreatebyGoldJobObj = UI Root/Camera/HeroUI_WR/Create/Gold, UI Root/Camera/HeroUI_AC/Create/Gold, UI Root/Camera/HeroUI_WZ/Create/Gold",
			"m_LabelCreateGoldAmount = UI Root/Camera/HeroUI_WR/Create/Gold/Label_Amount, UI Root/Camera/HeroUI_AC/Create/Gold/Label_Amount, UI Root/Camera/HeroUI_WZ/Create/Gold/Label_Amount",
			"m_LabelCreateCharacterGold = UI Root/Camera/HeroUI_WR/Create/Gold/Label, UI Root/Camera/HeroUI_AC/Create/Gold/Label, UI Root/Camera/HeroUI_WZ/Create/Gold/Label",
			"m_LabelCreateCharacterNew = UI Root/Camera/HeroUI_WR/Create/New/Label, UI Root/Camera/HeroUI_AC/Create/New/Label, UI Root/Camera/HeroUI_WZ/Create/New/Label",
			"m_JobDescObj = UI Root/Camera/HeroUI_WR/Desc, UI Root/Camera/HeroUI_AC/Desc, UI Root/Camera/HeroUI_WZ/Desc",
			"m_LabelJobNames = UI Root/Camera/HeroUI_WR/Desc/Label_Name, UI Root/Camera/HeroUI_AC/Desc/Label_Name, UI Root/Camera/HeroUI_WZ/Desc/Label_Name",
			"m_LabelJobDesc = UI Root/Camera/HeroUI_WR/Desc/Label_Desc, UI Root/Camera/HeroUI_AC/Desc/Label_Desc, UI Root/Camera/HeroUI_WZ/Desc/Label_Desc",
			"m_LabelWRStats = UI Root/Camera/HeroUI_WR/Desc/Label_Stat_0, UI Root/Camera/HeroUI_WR/Desc/Label_Stat_1, UI Root/Camera/HeroUI_WR/Desc/Label_Stat_2",
			"m_LabelACStats = UI Root/Camera/HeroUI_AC/Desc/Label_Stat_0, UI Root/Camera/HeroUI_AC/Desc/Label_Stat_1, UI Root/Camera/HeroUI_AC/Desc/Label_Stat_2",
			"m_LabelWZStats = UI Root/Camera/HeroUI_WZ/Desc/Label_Stat_0, UI Root/Camera/HeroUI_WZ/Desc/Label_Stat_1, UI Root/Camera/HeroUI_WZ/Desc/Label_Stat_2",
			"m_HeroCustmizeUI = UI Root/Camera/HeroUI_WR/Customize, UI Root/Camera/HeroUI_AC/Customize, UI Root/Camera/HeroUI_WZ/Customize",
			"m_CutsceneChars = _CharacterSelectScene/Cutscene/Char_WR, _CharacterSelectScene/Cutscene/Char_AC, _CharacterSelectScene/Cutscene/Char_WZ, _CharacterSelectScene/Cutscene/Intro" },
		new[] { "09_CharacterSelectScene", "_CharacterSelectScene/Cutscene/Char_WR: CutSceneCharacter", "" },
		new[] { "09_CharacterSelectScene", "_CharacterSelectScene/Cutscene/Char_AC: CutSceneCharacter", "" },
		new[] { "09_CharacterSelectScene", "_CharacterSelectScene/Cutscene/Char_WZ: CutSceneCharacter", "" },
		new[] { "09_CharacterSelectScene", "_CharacterSelectScene/Cutscene/Intro: CutSceneCharacter", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WR/Create/New/Btn_Create: UIButtonMessage", "",
			"target = _CharacterSelectScene", "functionName = PushWRCreateBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_AC/Create/New/Btn_Create: UIButtonMessage", "",
			"target = _CharacterSelectScene", "functionName = PushACCreateBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WZ/Create/New/Btn_Create: UIButtonMessage", "",
			"target = _CharacterSelectScene", "functionName = PushWZCreateBtn" },
		// The bottom buttons (back to the lobby), the hero buttons (SelectHeroBtn; JobT None is the back
		// button), the buy-for-gold buttons and each job's hair and face lists (Hero_CustomizeUI).
		new[] { "09_CharacterSelectScene", "_CharacterSelectScene", "", "m_BottmBtns = UI Root/Camera/BottomBtns", "m_GoLobbyObj = UI Root/Camera/BottomBtns/Btn_GoLobby", "m_BackBtn = UI Root/Camera/Btn_Back" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/BottomBtns/Btn_GoLobby: UIButtonMessage", "", "target = _CharacterSelectScene", "functionName = PushGoLobbyBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/Btn_Select_WR: SelectHeroBtn, UIButtonMessage", "", "m_HeroJobType = WR", "m_DescWRObj = UI Root/Camera/HeroUI_WR/Desc", "m_DescACObj = UI Root/Camera/HeroUI_AC/Desc", "m_DescWZObj = UI Root/Camera/HeroUI_WZ/Desc", "m_BackBtnObj = UI Root/Camera/Btn_Back", "m_GoLobbyObj = UI Root/Camera/BottomBtns/Btn_GoLobby", "target = UI Root/Camera/Btn_Select_WR", "functionName = OnPressBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/Btn_Select_AC: SelectHeroBtn, UIButtonMessage", "", "m_HeroJobType = AC", "m_DescWRObj = UI Root/Camera/HeroUI_WR/Desc", "m_DescACObj = UI Root/Camera/HeroUI_AC/Desc", "m_DescWZObj = UI Root/Camera/HeroUI_WZ/Desc", "m_BackBtnObj = UI Root/Camera/Btn_Back", "m_GoLobbyObj = UI Root/Camera/BottomBtns/Btn_GoLobby", "target = UI Root/Camera/Btn_Select_AC", "functionName = OnPressBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/Btn_Select_WZ: SelectHeroBtn, UIButtonMessage", "", "m_HeroJobType = WZ", "m_DescWRObj = UI Root/Camera/HeroUI_WR/Desc", "m_DescACObj = UI Root/Camera/HeroUI_AC/Desc", "m_DescWZObj = UI Root/Camera/HeroUI_WZ/Desc", "m_BackBtnObj = UI Root/Camera/Btn_Back", "m_GoLobbyObj = UI Root/Camera/BottomBtns/Btn_GoLobby", "target = UI Root/Camera/Btn_Select_WZ", "functionName = OnPressBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/Btn_Back: SelectHeroBtn, UIButtonMessage", "", "m_HeroJobType = None", "m_DescWRObj = UI Root/Camera/HeroUI_WR/Desc", "m_DescACObj = UI Root/Camera/HeroUI_AC/Desc", "m_DescWZObj = UI Root/Camera/HeroUI_WZ/Desc", "m_BackBtnObj = UI Root/Camera/Btn_Back", "m_GoLobbyObj = UI Root/Camera/BottomBtns/Btn_GoLobby", "target = UI Root/Camera/Btn_Back", "functionName = OnPressBtn" },
		// Its second message: the scene's own back (the hero deselected, the lobby button back).
		new[] { "09_CharacterSelectScene", "UI Root/Camera/Btn_Back: UIButtonMessage", "", "target = _CharacterSelectScene", "functionName = PushBackBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WR/Create/Gold/Btn_Buy: UIButtonMessage", "", "target = _CharacterSelectScene", "functionName = PushBuyWRBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_AC/Create/Gold/Btn_Buy: UIButtonMessage", "", "target = _CharacterSelectScene", "functionName = PushBuyACBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WZ/Create/Gold/Btn_Buy: UIButtonMessage", "", "target = _CharacterSelectScene", "functionName = PushBuyWZBtn" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WR/Customize: Hero_CustomizeUI", "", "m_JobT = WR", "m_GridObj_LayerHair = UI Root/Camera/HeroUI_WR/Customize/Hair/Grid", "m_ScrollView_LayerHair = UI Root/Camera/HeroUI_WR/Customize/Hair", "m_GridObj_LayerFace = UI Root/Camera/HeroUI_WR/Customize/Face/Grid", "m_ScrollView_LayerFace = UI Root/Camera/HeroUI_WR/Customize/Face" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WR/Customize/Hair: UIScrollView", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WR/Customize/Hair/Grid: UIGrid", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WR/Customize/Face: UIScrollView", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WR/Customize/Face/Grid: UIGrid", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_AC/Customize: Hero_CustomizeUI", "", "m_JobT = AC", "m_GridObj_LayerHair = UI Root/Camera/HeroUI_AC/Customize/Hair/Grid", "m_ScrollView_LayerHair = UI Root/Camera/HeroUI_AC/Customize/Hair", "m_GridObj_LayerFace = UI Root/Camera/HeroUI_AC/Customize/Face/Grid", "m_ScrollView_LayerFace = UI Root/Camera/HeroUI_AC/Customize/Face" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_AC/Customize/Hair: UIScrollView", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_AC/Customize/Hair/Grid: UIGrid", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_AC/Customize/Face: UIScrollView", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_AC/Customize/Face/Grid: UIGrid", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WZ/Customize: Hero_CustomizeUI", "", "m_JobT = WZ", "m_GridObj_LayerHair = UI Root/Camera/HeroUI_WZ/Customize/Hair/Grid", "m_ScrollView_LayerHair = UI Root/Camera/HeroUI_WZ/Customize/Hair", "m_GridObj_LayerFace = UI Root/Camera/HeroUI_WZ/Customize/Face/Grid", "m_ScrollView_LayerFace = UI Root/Camera/HeroUI_WZ/Customize/Face" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WZ/Customize/Hair: UIScrollView", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WZ/Customize/Hair/Grid: UIGrid", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WZ/Customize/Face: UIScrollView", "" },
		new[] { "09_CharacterSelectScene", "UI Root/Camera/HeroUI_WZ/Customize/Face/Grid: UIGrid", "" },
		// The guild match ready screen: three places per guild, each with one job portrait per job
		// (EnumDefine.JobT order).
		new[] { "10_GVGReadyScene", "_GVGReadyScene", "",
			"m_MyInfoObjs = UI Root/Camera/Mine/Member_1, UI Root/Camera/Mine/Member_2, UI Root/Camera/Mine/Member_3",
			"m_EnemyInfoObjs = UI Root/Camera/Enemy/Member_1, UI Root/Camera/Enemy/Member_2, UI Root/Camera/Enemy/Member_3",
			"m_MyJobProfileObj_1 = UI Root/Camera/Mine/Member_1/Job_WR, UI Root/Camera/Mine/Member_1/Job_AC, UI Root/Camera/Mine/Member_1/Job_WZ",
			"m_MyJobProfileObj_2 = UI Root/Camera/Mine/Member_2/Job_WR, UI Root/Camera/Mine/Member_2/Job_AC, UI Root/Camera/Mine/Member_2/Job_WZ",
			"m_MyJobProfileObj_3 = UI Root/Camera/Mine/Member_3/Job_WR, UI Root/Camera/Mine/Member_3/Job_AC, UI Root/Camera/Mine/Member_3/Job_WZ",
			"m_EnemyJobProfileObj_1 = UI Root/Camera/Enemy/Member_1/Job_WR, UI Root/Camera/Enemy/Member_1/Job_AC, UI Root/Camera/Enemy/Member_1/Job_WZ",
			"m_EnemyJobProfileObj_2 = UI Root/Camera/Enemy/Member_2/Job_WR, UI Root/Camera/Enemy/Member_2/Job_AC, UI Root/Camera/Enemy/Member_2/Job_WZ",
			"m_EnemyJobProfileObj_3 = UI Root/Camera/Enemy/Member_3/Job_WR, UI Root/Camera/Enemy/Member_3/Job_AC, UI Root/Camera/Enemy/Member_3/Job_WZ" },
		// The match screen's camera moves (PvPMatchCamera on the camera group), both sides' job
		// portraits, one per job (EnumDefine.JobT order), and its back button (stops the matching).
		new[] { "07_PvPMatchScene", "MainCamObj: PvPMatchCamera", "" },
		// The flash played when the challenger appears (FxManager.Reset finds it by name).
		new[] { "07_PvPMatchScene", "MainCamObj/Main Camera/PF_Eff_FlashBack: ParticleSystem", "" },
		new[] { "07_PvPMatchScene", "_PvPMatchScene", "",
			"m_MyJobProfileParentObj = UI Root/Camera/MyInfo/JobProfile",
			"m_MyJobProfileObj = UI Root/Camera/MyInfo/JobProfile/WR, UI Root/Camera/MyInfo/JobProfile/AC, UI Root/Camera/MyInfo/JobProfile/WZ",
			"m_EnemyJobProfileParentObj = UI Root/Camera/EnemyInfo/JobProfile",
			"m_EnemyJobProfileObj = UI Root/Camera/EnemyInfo/JobProfile/WR, UI Root/Camera/EnemyInfo/JobProfile/AC, UI Root/Camera/EnemyInfo/JobProfile/WZ",
			"m_BackBtnObj = UI Root/Camera/Btn_Back", "m_LabelBackBtn = UI Root/Camera/Btn_Back/Label" },
		new[] { "07_PvPMatchScene", "UI Root/Camera/Btn_Back: UIButtonMessage", "", "target = _PvPMatchScene", "functionName = PushBackBtn" },
		new[] { "07_PvPMatchScene", "UI Root/Camera/Btn_Back/Label: UILabel", "" },
		// The post-advent difficulty popup that PosAdventUI.PushEnterBtn finds under the UI camera.
		new[] { "03_LobbyScene", "-UI Root/Camera/PF_Popup_PosAdventDifficultyUI: Popup_PosAdventDifficultyUI", "",
			"m_DiffListScript = UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Diff_0, UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Diff_1, UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Diff_2",
			"m_AdventRewardItemUIScript = UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Reward" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Reward: AdventRewardItemUI", "",
			"m_NormalRewardGridObj = UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Reward/Grid",
			"m_InvenItem = UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Reward/InvenItem" },
		new[] { "03_LobbyScene", "-UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Reward/InvenItem < UIs/__Basic/PF_Inven_Item", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Reward/Grid: UIGrid", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Btn_Easy: UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_PosAdventDifficultyUI", "functionName = PushEasy" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Btn_Normal: UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_PosAdventDifficultyUI", "functionName = PushNormal" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Btn_Hard: UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_PosAdventDifficultyUI", "functionName = PushHard" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Btn_OK: UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_PosAdventDifficultyUI", "functionName = PushOKBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_PosAdventDifficultyUI/Btn_Back: UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_PosAdventDifficultyUI", "functionName = PushBackBtn" },
		// The lobby's menu and inventory panels, which the mail, mission and friend answers tell of
		// a change (HttpHandler.WaitFor_PostBoxReward finds them under the UI camera).
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu: BaseBottomMenuUI", "",
			"m_JobProfileObj = UI Root/Camera/Panel_UI_02_BaseBottomMenu/JobProfile/WR, UI Root/Camera/Panel_UI_02_BaseBottomMenu/JobProfile/AC, UI Root/Camera/Panel_UI_02_BaseBottomMenu/JobProfile/WZ",
			"m_TownBtnObj = UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Town" },
		// The lobby's own buttons: town, character screen (bottom menu) and options (top menu).
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Town: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushTownBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Character: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushCharacterBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopRight)/Button_Setting: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushOptionBtn" },
		// The growth screens' buttons: shop, gacha, inventory and skills (bottom menu), the pet button
		// (BaseBottomMenuUI shows it when the pet system is on), the top bar's buy buttons and the
		// switch to each of the two waiting heroes.
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Shop: UIButtonMessage", "", "target = _LobbyScene", "functionName = PushShopBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Gacha: UIButtonMessage", "", "target = _LobbyScene", "functionName = PushGachaBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Inventory: UIButtonMessage", "", "target = _LobbyScene", "functionName = PushInventoryBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Skill: UIButtonMessage", "", "target = _LobbyScene", "functionName = PushSkillUpgradeBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Pet: UIButtonMessage", "", "target = UI Root/Camera/Panel_UI_02_BaseBottomMenu", "functionName = PushTestPetBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu", "", "m_TestPetBtnObj = UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Pet" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_PlayKey: UIButtonMessage", "", "target = UI Root/Camera/Panel_UI_01_BaseTopMenu", "functionName = PushBuyTorchBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_Horn: UIButtonMessage", "", "target = UI Root/Camera/Panel_UI_01_BaseTopMenu", "functionName = PushBuyHornBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_Gold: UIButtonMessage", "", "target = UI Root/Camera/Panel_UI_01_BaseTopMenu", "functionName = PushBuyGoldBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_Ruby: UIButtonMessage", "", "target = UI Root/Camera/Panel_UI_01_BaseTopMenu", "functionName = PushBuyRubyBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Btn_SelectLeftChar: UIButtonMessage", "", "target = _LobbyScene", "functionName = PushSelectLeftChar" },
		new[] { "03_LobbyScene", "UI Root/Camera/Btn_SelectRightChar: UIButtonMessage", "", "target = _LobbyScene", "functionName = PushSelectRightChar" },
		// The bottom menu's guild button, its battle button and the battle sub-menu it opens, with the
		// arena (1:1 and team PvP: LobbyScene.PushArenaBtn puts its popup under it) and the guild
		// siege buttons (GvGSiegeLobbyBtn shows the siege state on its icon).
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu", "",
			"m_GuildBtnObj = UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Guild",
			"m_SubBattleBtnObj = UI Root/Camera/Panel_UI_02_BaseBottomMenu/SubBattle",
			"m_ArenaBtnObj = UI Root/Camera/Panel_UI_02_BaseBottomMenu/SubBattle/SubMenu_Button_Arena" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Guild: UIButtonMessage", "",
			"target = UI Root/Camera/Panel_UI_02_BaseBottomMenu", "functionName = PushGuildBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Battle: UIButtonMessage", "",
			"target = UI Root/Camera/Panel_UI_02_BaseBottomMenu", "functionName = PushBattleBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/SubBattle/SubMenu_Button_Arena: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushArenaBtn" },
		// The battle sub-menu's special dungeon button: its popup (LobbyScene.GetEventBattleUI, put under
		// it) chooses the advent, the daily dungeon, the infinity tower or the post-advent.
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/SubBattle/SubMenu_Button_SpecialDungeon: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushEventBattleBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/SubBattle/SubMenu_Button_GvGSiege: GvGSiegeLobbyBtn, UIButtonMessage", "",
			"m_SprBtnIcon = UI Root/Camera/Panel_UI_02_BaseBottomMenu/SubBattle/SubMenu_Button_GvGSiege/Icon",
			"target = _LobbyScene", "functionName = PushGvGSiegeBtn" },
		// The battle sub-menu's stage button (the world map) and raid button; the challenge event's
		// tooltip (shown while the event runs) opens the challenge list.
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/SubBattle/SubMenu_Button_Dungeon: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushGoDungeonBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/SubBattle/SubMenu_Button_Raid: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushRaidBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu", "",
			"m_ChallengeModeTooltipObj = UI Root/Camera/Panel_UI_02_BaseBottomMenu/ChallengeModeTooltip" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/ChallengeModeTooltip: UIButtonMessage", "",
			"target = UI Root/Camera/Panel_UI_02_BaseBottomMenu", "functionName = PushChallengeModeTooltipBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_07_Inventory: InventoryUI", "" },
		// The world camera's script: the lobby, the stage map and the inventory move it by clip name
		// (PlayCamAni, PlayShakeAni to ObjectManagerInUI.m_MainCamObj), as the battle scenes' camera.
		new[] { "03_LobbyScene", "MainCamObj: GameCamera", "" },
		// The camera's skill, hit and flash effects (FxManager.Reset; the roulette's prize plays the flash).
		new[] { "03_LobbyScene", "MainCamObj/Main Camera/PF_Eff_CH_SkillStart/Particle: ParticleSystem", "" },
		new[] { "03_LobbyScene", "MainCamObj/Main Camera/PF_Eff_CH_Attacked/Particle: ParticleSystem", "" },
		new[] { "03_LobbyScene", "MainCamObj/Main Camera/PF_Eff_FlashBack/Particle: ParticleSystem", "" },
		// The inventory screens (LobbyScene.GetInven_*) are loaded under its center anchor.
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)", "" },
		// The item list is preloaded there (GeneralDefine.m_UsePreLoadUIInLobby: LobbyScene.GetInven_GeneralInvenUI
		// returns the scene's own).
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Inven_GeneralIvenUI < UIs/__Basic/__LobbySceneUI/InventoryUI/PF_Inven_GeneralIvenUI", "m_Inven_GeneralInvenUI" },
		// So is the character page beside it (LobbyScene.GetInven_CharInfoUI), which the growth screens hide and show.
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Inven_CharInfoUI < UIs/__Basic/__LobbySceneUI/InventoryUI/PF_Inven_CharInfoUI", "m_Inven_CharInfoUI" },
		// The input blocker the growth screens turn on while they play a result (Inven_LvGrowthUI/Pet_LvGrowthUI.Start find it).
		new[] { "03_LobbyScene", "-UI Root/Camera/_Panel_ForNoInput", "" },
		// The center anchor the item list moves to as the arranging inventory (Inven_InventoryUI.SetArrangeInvenT).
		new[] { "03_LobbyScene", "UI Root/Camera/Anchor(Center)", "" },
		// The shop button's choice of the general and the event shop (PopUp_ShopBoxUI).
		new[] { "03_LobbyScene", "-UI Root/Camera/PF_PopUp_ShopBoxUI: PopUp_ShopBoxUI", "m_PopUpShopBoxUI" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_PopUp_ShopBoxUI/Btn_NormalShop: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushGeneralShopBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_PopUp_ShopBoxUI/Btn_EventShop: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushEventShopBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_PopUp_ShopBoxUI/Btn_Close: UIButtonMessage", "",
			"target = UI Root/Camera/PF_PopUp_ShopBoxUI", "functionName = PushCloseBtn" },
		// The notice button's board of notices and events (Popup_NoticeBoxUI): its step reward button
		// (with the new mark of a step to take) and its close button.
		new[] { "03_LobbyScene", "-UI Root/Camera/PF_Popup_NoticeBoxUI: Popup_NoticeBoxUI", "m_PopUpNoticeBoxUI",
			"m_UICam = UI Root/Camera", "m_AchieveStepEventBtn_01 = UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_AchieveStepEvent_01",
			"m_NewIconInAchieveStepEventObj_01 = UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_AchieveStepEvent_01/New" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_AchieveStepEvent_01: UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_NoticeBoxUI", "functionName = PushAchieveStepEventBtn_01" },
		new[] { "03_LobbyScene", "-UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_AchieveStepEvent_01/New", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_Close: UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_NoticeBoxUI", "functionName = PushCloseBtn" },
		// The board's challenge button (enabled while the challenge event runs) opens the challenge list.
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_NoticeBoxUI", "",
			"m_ChallangeModeEventBtn = UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_ChallengeModeEvent" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_ChallengeModeEvent: UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_NoticeBoxUI", "functionName = PushChallengeModeBtn" },
		// The lobby's social and event buttons: mail and notice board (top menu); missions, friends, the social
		// box (PopUp_SocialBoxUI, its friend and group invitation buttons), the roulette and the 100th-day
		// event, shown while that event runs (bottom menu); the notice board's time event list; the chat line
		// (LineChatUI: the line, the full and the small chat window; the stage battle has it too) and the
		// bottom menu's corner where the time event buff shows (LobbyScene.CheckTimeEventBuff).
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopRight)/Button_MailBox: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushMailBoxBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopRight)/Button_Notice: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushNoticeBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Mission: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushMissionBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Friend: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushFriendBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Social: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushSocialBtn" },
		new[] { "03_LobbyScene", "-UI Root/Camera/PF_PopUp_SocialBoxUI: PopUp_SocialBoxUI", "m_PopUpSocialBoxUI",
			"m_FriendNewMark = UI Root/Camera/PF_PopUp_SocialBoxUI/Btn_Friend/New" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_PopUp_SocialBoxUI/Btn_Friend: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushFriendBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_PopUp_SocialBoxUI/Btn_Close: UIButtonMessage", "",
			"target = UI Root/Camera/PF_PopUp_SocialBoxUI", "functionName = PushCloseBtn" },
		// The social box's group invitations button (GroupInviteBtnUI, found by its name: its mark shows
		// invitations waiting): LobbyScene.PushGroupInvite closes the box and opens their list.
		new[] { "03_LobbyScene", "UI Root/Camera/PF_PopUp_SocialBoxUI/Button_Invite_Group: GroupInviteBtnUI, UIButtonMessage", "",
			"m_newObj = UI Root/Camera/PF_PopUp_SocialBoxUI/Button_Invite_Group/New",
			"target = UI Root/Camera/PF_PopUp_SocialBoxUI/Button_Invite_Group", "functionName = PushGroupInviteBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Roulette: UIButtonMessage", "",
			"target = _LobbyScene", "functionName = PushRouletteBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Event100thDay: UIButtonMessage", "",
			"target = UI Root/Camera/Panel_UI_02_BaseBottomMenu", "functionName = PushEvent100thDayBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_02_BaseBottomMenu", "",
			"m_Event100thDayBtnObj = UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Event100thDay" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_TimeEvent: UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_NoticeBoxUI", "functionName = PushTimeEventBtn" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_NoticeBoxUI", "", "m_TimeEventBtn = UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_TimeEvent" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_DailyEvent: UIButton, UIButtonMessage", "",
			"target = UI Root/Camera/PF_Popup_NoticeBoxUI", "functionName = PushDailyEvent" },
		new[] { "03_LobbyScene", "UI Root/Camera/PF_Popup_NoticeBoxUI", "", "m_DailyEventBtn = UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_DailyEvent" },
		new[] { "03_LobbyScene|04_GameScene", "UI Root/Camera/LineChatUI: LineChatUI", "",
			"m_ChatLineObj = UI Root/Camera/LineChatUI/ChatLine", "m_LabelChatLine = UI Root/Camera/LineChatUI/ChatLine/Label" },
		new[] { "03_LobbyScene|04_GameScene", "UI Root/Camera/LineChatUI/ChatLine: UIButtonMessage", "",
			"target = UI Root/Camera/LineChatUI", "functionName = PushChatBtn" },
		new[] { "03_LobbyScene|04_GameScene", "UI Root/Camera/LineChatUI/ChatLine/Label: UILabel", "" },
		new[] { "03_LobbyScene|04_GameScene", "UI Root/Camera/LineChatUI/Btn_ChatFull: UIButtonMessage", "",
			"target = UI Root/Camera/LineChatUI", "functionName = PushChat_FullBtn" },
		new[] { "03_LobbyScene|04_GameScene", "UI Root/Camera/LineChatUI/Btn_ChatMini: UIButtonMessage", "",
			"target = UI Root/Camera/LineChatUI", "functionName = PushChat_MiniBtn" },
		new[] { "03_LobbyScene", "_LobbyScene", "", "m_LineChatUIScript = UI Root/Camera/LineChatUI",
			"m_BaseBottom_TopLeft = UI Root/Camera/Panel_UI_02_BaseBottomMenu/Anchor(TopLeft)" },
		new[] { "04_GameScene", "_GameScene", "", "m_LineChatUIScript = UI Root/Camera/LineChatUI" },
		// The lobby's top menu (LobbyScene.Start finds the three panels under the UI camera by name;
		// BaseTopMenuUI.Awake finds its counters by path) and the cinema skip button
		// (UIManager.InitLobbyScene).
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu: BaseTopMenuUI", "", "m_LobbySceneObj = _LobbyScene" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_PlayKey/Label: UILabel", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_PlayKey/Label_PlayKeyChargeTime: UILabel", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_Horn/Label: UILabel", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_Horn/Label_HornChargeTime: UILabel", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_Gold/Label: UILabel", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_Ruby/Label: UILabel", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/Button_Purchase_FSPoint/Label: UILabel", "" },
		new[] { "03_LobbyScene", "UI Root/Camera/Anchor(TopRight2)/Panel_BG/Button_Skip: CinemaSkipBtn, UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(TopRight2)/Panel_BG/Button_Skip", "functionName = PushSkipBtn" },
		// The lobby's world: the aura nodes beside the two waiting heroes (FxManager.PlayLeft/RightCharSlotEff),
		// the camera framing of each of the five chapters (SetChapterCamRef) and the pet places (InitMyPets:
		// up to two pets for each of the three heroes).
		// The raid screen's sky per raid chapter (LobbyScene.RefreshMon), and the preloaded
		// (GeneralDefine.m_UsePreLoadUIInLobby) stage select screen and world map with its chapter
		// root, which LobbyScene.GetSelectStageUI / GetStageMap / GetStageMap_ChapterRoot return.
		new[] { "03_LobbyScene", "_LobbyScene", "",
			"m_RaidBossSkyMaterials = Skies/PF_Sky_Raid_1, Skies/PF_Sky_Raid_2, Skies/PF_Sky_Raid_3, Skies/PF_Sky_Raid_4, Skies/PF_Sky_Raid_5",
			"m_StageMap_ChapterRootObj = StageMapRoot/PF_StageMap/ChapterRoot" },
		new[] { "03_LobbyScene", "-StageMapRoot/PF_StageMap < StageMap/PF_StageMap", "m_StageMap" },
		new[] { "03_LobbyScene", "-UI Root/Camera/PF_SelectStageExUI < UIs/__Basic/__LobbySceneUI/PF_SelectStageExUI", "m_SelectStageUI" },
		new[] { "03_LobbyScene", "_LobbyScene", "",
			"m_HeroAuraNodes = _LobbyScene/LobbyMap/AuraNode_L, _LobbyScene/LobbyMap/AuraNode_R",
			"m_LobbyMap = _LobbyScene/LobbyMap",
			"m_RefChapterCamObjs = _LobbyScene/CamRefs/Chapter_1, _LobbyScene/CamRefs/Chapter_2, _LobbyScene/CamRefs/Chapter_3, _LobbyScene/CamRefs/Chapter_4, _LobbyScene/CamRefs/Chapter_5",
			"m_PetDummys = _LobbyScene/LobbyMap/PetDummy_0, _LobbyScene/LobbyMap/PetDummy_1, _LobbyScene/LobbyMap/PetDummy_2, _LobbyScene/LobbyMap/PetDummy_3, _LobbyScene/LobbyMap/PetDummy_4, _LobbyScene/LobbyMap/PetDummy_5" },
		// Each chapter's camera framing (SetChapterCamRef: the camera takes its place and turn, and the
		// field of view from its x scale): above the middle of the chapter's stage nodes on the world map
		// (PF_StageMap: chapter N's nodes lie along x from (N-1)*100 to (N-1)*100+80), looking down.
		new[] { "03_LobbyScene", "_LobbyScene/CamRefs/Chapter_1", "", "localPosition = (40 60 2.5)", "localEulerAngles = (90 0 0)", "localScale = (60 1 1)" },
		new[] { "03_LobbyScene", "_LobbyScene/CamRefs/Chapter_2", "", "localPosition = (140 60 2.5)", "localEulerAngles = (90 0 0)", "localScale = (60 1 1)" },
		new[] { "03_LobbyScene", "_LobbyScene/CamRefs/Chapter_3", "", "localPosition = (240 60 2.5)", "localEulerAngles = (90 0 0)", "localScale = (60 1 1)" },
		new[] { "03_LobbyScene", "_LobbyScene/CamRefs/Chapter_4", "", "localPosition = (340 60 2.5)", "localEulerAngles = (90 0 0)", "localScale = (60 1 1)" },
		new[] { "03_LobbyScene", "_LobbyScene/CamRefs/Chapter_5", "", "localPosition = (440 60 2.5)", "localEulerAngles = (90 0 0)", "localScale = (60 1 1)" },
		// The town: the inventory panel (TownScene.Start hides it; GetInven_GeneralInvenUI loads the item
		// list under its center anchor).
		new[] { "08_TownScene", "UI Root/Camera/Panel_UI_07_Inventory: InventoryUI", "" },
		new[] { "08_TownScene", "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)", "" },
		// The camera that follows the player's hero (PlayHelper.SetCameraChaseTarget; TownScene.OnEnterMyHero
		// stops its animations): its place behind and above the hero and its turn down onto it are the
		// follow offset GameCamera.Start keeps.
		new[] { "08_TownScene", "MainCamObj: GameCamera, Transform", "", "localPosition = (0 8 -10)", "localEulerAngles = (40 0 0)" },
		// The town's control pad (hidden during an NPC's talk) and its top right menu: back to the lobby
		// (the exit button), channel change.
		new[] { "08_TownScene", "_TownScene", "", "m_JoyCtrlPanel = UI Root/Camera/Anchor(BottomLeft)",
			"m_TopRightMenu = UI Root/Camera/Anchor(TopRight)", "m_ExitBtn = UI Root/Camera/Anchor(TopRight)/Btn_GoLobby" },
		new[] { "08_TownScene", "UI Root/Camera/Anchor(TopRight)/Btn_GoLobby: UIButton, UIButtonMessage", "",
			"target = _TownScene", "functionName = PushGoLobbyBtn" },
		new[] { "08_TownScene", "UI Root/Camera/Anchor(TopRight)/Btn_ChangeChanel: UIButtonMessage", "",
			"target = _TownScene", "functionName = PushChangeChanelBtn" },
		// The training tower's camera framing (TownScene.SetTraningTopMapCamRef: place, turn, field of view
		// from the x scale; a floor's move keeps x and y): above the tower (PF_TrainingTower, placed at x -300
		// by GetTraningTower) looking down on the stage nodes of the floor shown.
		new[] { "08_TownScene", "_TownScene/TrainingTowerCamRef", "m_RefTrainingTowerCamObj",
			"localPosition = (-300 20 0)", "localEulerAngles = (90 0 0)", "localScale = (60 1 1)" },
		// The map design scene: the job its hero plays offline (MapDesignScene.m_JobType, set in the
		// scene) and the battle camera that follows the hero.
		new[] { "MapDesignScene", "_MapDesignScene", "", "m_JobType = WR" },
		new[] { "MapDesignScene", "MainCamObj: GameCamera", "" },
		// The test scenes' buttons (LobbyScene_Test).
		new[] { "03_LobbyScene_Test", "UI Root/Camera/Btn_GameSceneTest: UIButtonMessage", "",
			"target = _LobbyScene_Test", "functionName = PushGameSceneTest" },
		new[] { "03_LobbyScene_Test", "UI Root/Camera/Btn_LobbySceneTest: UIButtonMessage", "",
			"target = _LobbyScene_Test", "functionName = PushLobbySceneTest" },
		new[] { "GameScene_Test", "UI Root/Camera/Btn_GameSceneTest: UIButtonMessage", "",
			"target = _LobbyScene_Test", "functionName = PushGameSceneTest" },
		new[] { "GameScene_Test", "UI Root/Camera/Btn_LobbySceneTest: UIButtonMessage", "",
			"target = _LobbyScene_Test", "functionName = PushLobbySceneTest" },
		// The battle's debug panel: its buttons dump the heroes' or the bosses' buffs, debuffs and
		// passives into the chat and pause the game (BattleDebugUI).
		new[] { "04_GameScene", "UI Root/Camera/Anchor(TopLeft)/BattleDebugUI: BattleDebugUI", "" },
		new[] { "04_GameScene", "UI Root/Camera/Anchor(TopLeft)/BattleDebugUI/Btn_HeroState: UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(TopLeft)/BattleDebugUI", "functionName = OnPressHeroStateBtn" },
		new[] { "04_GameScene", "UI Root/Camera/Anchor(TopLeft)/BattleDebugUI/Btn_BossState: UIButtonMessage", "",
			"target = UI Root/Camera/Anchor(TopLeft)/BattleDebugUI", "functionName = OnPressBossStateBtn" },
	};

	// The project's script execution order (Unity keeps it in the scripts' .meta files): scripts that
	// must start before the scene's entry script reads what their Start sets up.
	static readonly KeyValuePair<string, int>[] s_ExecutionOrder =
	{
		// PvPMatchScene.Start plays the camera moves through PvPMatchCamera (its m_Cam is set in Start).
		new KeyValuePair<string, int>("PvPMatchCamera", -100),
		// The battle scenes' Start shows the item skill button and sets its skill (SetSkillInfo),
		// which the button's own Start would clear were it to run later.
		new KeyValuePair<string, int>("ItemActiveSkillBtn", -100),
	};

	public static void Register()
	{
		foreach (string[] scene in s_Scenes)
		{
			string[] s = scene;
			EngineHost.RegisterScene(s[0], () => BuildScene(s[0], s[1], s[2]));
		}
		foreach (KeyValuePair<string, int> order in s_ExecutionOrder)
			EngineHost.SetExecutionOrder(order.Key, order.Value);
	}

	// What every scene of the game has: the UI root with its camera, the world camera and its target,
	// the music source ("BGM", SndManager.InitBGM), then the entry object with its script.
	static void BuildScene(string scene, string entryPath, string entryScript)
	{
		GameObject uiCamera = Make("UI Root/Camera", "Camera", "UICamera");
		Make("UI Root", "UIRoot");
		GameObject camObj = Make("MainCamObj");
		camObj.tag = "MainCamObj";
		GameObject worldCamera = Make("MainCamObj/Main Camera", "Camera");
		worldCamera.tag = "MainCamera";
		Make("MainCamTarget").tag = "MainCamTarget";
		Make("BGM", "AudioSource");

		GameObject entry = Make(entryPath);
		Component script = EngineHost.AddComponent(entry, entryScript);
		if (script == null)
		{
			Console.WriteLine("[Player] " + scene + ": its script " + entryScript + " is not built");
			return;
		}
		EngineHost.SetField(script, "m_UICam", uiCamera.GetComponent<Camera>());
		EngineHost.SetField(script, "m_WorldCam", worldCamera.GetComponent<Camera>());

		// Field settings are made once all objects are there, so they can name any of them.
		List<KeyValuePair<List<Component>, string>> settings = new List<KeyValuePair<List<Component>, string>>();
		foreach (string[] extra in s_Extras)
		{
			if (Array.IndexOf(extra[0].Split('|'), scene) < 0)
				continue;
			string line = extra[1].Replace("{entry}", entryPath);
			int prefab = line.IndexOf(" < ");
			if (prefab >= 0)
			{
				string at = line.Substring(0, prefab).TrimStart('-');
				int slash = at.LastIndexOf('/');
				GameObject instance = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(line.Substring(prefab + 3).Trim(), typeof(GameObject)));
				instance.name = at.Substring(slash + 1);
				if (slash >= 0)
					instance.transform.parent = Make(at.Substring(0, slash)).transform;
				line = line.Substring(0, prefab);
			}
			int colon = line.IndexOf(':');
			string path = colon < 0 ? line : line.Substring(0, colon);
			bool inactive = path.StartsWith("-");
			GameObject go = Make(inactive ? path.Substring(1) : path);
			List<Component> added = new List<Component>();
			// A row that names no component type sets fields of the components the object has
			// (the entry script's, on the entry object).
			if (colon < 0)
				added.AddRange(go.GetComponents<Component>());
			else
			{
				foreach (string typeName in line.Substring(colon + 1).Split(','))
				{
					Component component = EngineHost.AddComponent(go, typeName.Trim());
					if (component == null)
						Console.WriteLine("[Player] " + scene + ": " + typeName.Trim() + " is not built");
					else
					{
						added.Add(component);
						EngineHost.SetField(component, "m_UICam", uiCamera.GetComponent<Camera>());
						EngineHost.SetField(component, "m_WorldCam", worldCamera.GetComponent<Camera>());
					}
				}
			}
			if (extra[2].Length > 0)
				EngineHost.SetField(script, extra[2], go);
			for (int i = 3; i < extra.Length; ++i)
				settings.Add(new KeyValuePair<List<Component>, string>(added, extra[i].Replace("{entry}", entryPath)));
			if (inactive)
				go.SetActive(false);
		}
		foreach (KeyValuePair<List<Component>, string> setting in settings)
		{
			int equals = setting.Value.IndexOf('=');
			string field = setting.Value.Substring(0, equals).Trim();
			string text = setting.Value.Substring(equals + 1).Trim();
			if (!setting.Key.Exists(c => EngineHost.SetField(c, field, text, p => Make(p))))
				Console.WriteLine("[Player] " + scene + ": no field " + field + " to set");
		}
		// The lobby's UI root sits under the scene's root object (the options' login choice opens
		// under "_SceneRoot/UI Root/Camera", OptionUI.GetLoginSelectUI).
		if (scene == "03_LobbyScene")
			EngineHost.Find("/UI Root").transform.parent = new GameObject("_SceneRoot").transform;
	}

	// The object at "A/B/C" (made with its parents when missing), with the named components added.
	static GameObject Make(string path, params string[] components)
	{
		string[] parts = path.Split('/');
		GameObject current = EngineHost.Find("/" + parts[0]);
		if (current == null)
			current = new GameObject(parts[0]);
		for (int i = 1; i < parts.Length; ++i)
		{
			Transform child = current.transform.Find(parts[i]);
			if (child == null)
			{
				GameObject made = new GameObject(parts[i]);
				made.transform.parent = current.transform;
				child = made.transform;
			}
			current = child.gameObject;
		}
		foreach (string component in components)
			EngineHost.AddComponent(current, component);
		return current;
	}
}

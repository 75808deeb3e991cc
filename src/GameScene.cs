/*
 * Sets up, runs and tears down the battle scene: Awake and Start pick the play path from the game
 * mode and room type kept in PlayerDataManager, then spawn the heroes, attach their AI controllers
 * and load the stage. Start runs exactly one of three setups: tutorial, party or single. Each
 * issues the player's hero, equips it, creates its controller, attaches an AI controller and loads
 * the stage for the current mode. Party play holds the battle clock and the player's controller
 * until OnAllUserReady. Defeat, give-up and retry all reset the wait type, report results to the
 * server and load another scene. OnDestroy then releases the managers and references. Popup
 * getters load their prefabs lazily into paired source and instance fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameScene : MonoBehaviour
{
	/// <summary>
	/// Set when the app regains focus; the next LateUpdate fires the UI camera resize callback once
	/// and clears it.
	/// </summary>
	private bool m_refAnchor;
	/// <summary>
	/// Last reserve-exit toggle state sent to the server, so PushReserveExit sends a message only
	/// when the value really changes.
	/// </summary>
	private bool m_bReserveExitInParty;
	
	/// <summary>
	/// Used only in local test runs, both as the stage ID written in Start and as the zone
	/// PreparePlay_Tutorial enables.
	/// </summary>
	public int					m_TutorialStartZone = 1;		// debug value for tutorial

	public Camera				m_UICam;
	public Camera				m_WorldCam;
	public GameObject			m_ScreenBG;
	public GameObject			m_StageNameObj;
	public GameObject			m_TimeAttackCountObj;
	public GameObject			m_ReserveExitObj;
	public UIToggle				m_ToggleReserveExit;
	public UILabel				m_LabelReserveExit;
	public UILabel              m_LabelStageName;
	public UILabel              m_LabelAutoBattleDesc;

	/// <summary>
	/// Inspector job; Start overwrites it with the tutorial job or the online active job, or writes
	/// it into PlayerDataManager when offline.
	/// </summary>
	public EnumDefine.JobT		m_JobType;
	public EnumDefine.GameModeT m_GameModeType;

	/// <summary>
	/// Prefabs for the player's own AI controller, one per job; AttachAiCtrl picks one by the
	/// hero's job.
	/// </summary>
	public GameObject			m_WarriorAiCtrl;
	public GameObject			m_ArcherAiCtrl;
	public GameObject			m_WizardAiCtrl;
	/// <summary>
	/// Prefabs for friend and sub-hero AI controllers, used by AttachFriendAiCtrl and
	/// AttachSubHeroAiCtrl.
	/// </summary>
	public GameObject			m_SpawnWarriorAiCtrl;
	public GameObject			m_SpawnArcherAiCtrl;
	public GameObject			m_SpawnWizardAiCtrl;

	public LineChatUI			m_LineChatUIScript;
	private ChatUI				m_CommonChatUIScript;		// main chat ui
		
	public GameObject			m_PlayerNameUI;
	
	public GameObject			m_FriendSpawnBtnObj;


	/// <summary>
	/// Transforms whose local position and rotation become the main camera's base offset; Start
	/// reads the far one when the far-camera option is above zero.
	/// </summary>
	public GameObject m_BaseCamInfo;	
	public GameObject m_FarBaseCamInfo;	

	//--------------------------------------------------------------------------
	// common
	private bool m_bPlayerAllReady;
	private bool m_bStageClear;
	
	/// <summary>
	/// Parent AI controller of the player's hero; friend and sub-hero controllers are added as its
	/// children, so it must be set before them.
	/// </summary>
	private _HeroAiCtrl m_MyHeroAiCtrl;
	/// <summary>
	/// Set by AttachFriendAiCtrl and cleared by OnDeadSpawnedHero when that friend dies.
	/// </summary>
	private _HeroAiCtrl m_FriendHeroAiCtrl;

	/// <summary>
	/// Sub-hero AI controllers, filled by AttachSubHeroAiCtrl; OnAllUserReady wakes each one and
	/// OnDeadSpawnedHero removes dead ones.
	/// </summary>
	private List<_HeroAiCtrl> m_SubHeroAiCtrls = new List<_HeroAiCtrl>();

	//-------------------------------------------------
	// single mode

	private EnumDefine.BattleFailWaitType m_BattleFailWaitType;
	
	/// <summary>
	/// While true, Update counts m_RebirthModeTimer down; OnAllUserDown sets it, and OnRebirthHero
	/// or the timeout clears it.
	/// </summary>
	private bool m_bRebirthTimeoutMode;
	private float m_RebirthModeTimer;
	
	// dead popup
	private GameObject m_SingleDeadUIObj;
	/// <summary>
	/// Each Src/UI pair is passed by ref to UIHelper.LoadPrefabUIEx, which can fill both fields.
	/// </summary>
	private GameObject m_SingleDeadUISrc;
	private GameObject m_PartyDeadUIObj;
	private GameObject m_PartyDeadUISrc;

	private GameObject 			m_StoryModeSrc;
	private GameObject 			m_StoryModeUI;

	private GameObject 			m_MiniFriendInfoUISrc;
	private GameObject 			m_MiniFriendInfoUI;
	
	private GameObject m_PopUpBasicWebViewSrc;
	private GameObject m_PopUpBasicWebViewUI;

	private GameObject 			m_GetSkillInfoUISrc;
	private GameObject 			m_GetSkillInfoUI;

	// option btn
	private float m_BackupTimeScale = 1f;
	
	private GameObject 			m_PopUpPartsResultUISrc;
	private GameObject 			m_PopUpPartsResultUI;

	private GameObject 			m_PopUpItemUISrc;
	private GameObject 			m_PopUpItemUI;
	
	private GameObject          m_PopUpItemRuneUISrc;
	private GameObject 			m_PopUpItemRuneUI;
	
	private GameObject 			m_PopUpFirstMeetingUISrc;
	private GameObject 			m_PopUpFirstMeetingUI;
	
	private GameObject 			m_PopUpItemSkillInfoUISrc;
	private GameObject 			m_PopUpItemSkillInfoUI;
	
	//-------------------------------------------------

	private _BaseHero m_basehero;

	void Awake()
	{
		// Label contents are reset before Start sets the reserve-exit and auto-battle texts.
		UIHelper.ResetUILabelContent(m_LabelReserveExit);
		UIHelper.ResetUILabelContent(m_LabelStageName);
		UIHelper.ResetUILabelContent(m_LabelAutoBattleDesc);
		
		// Checks system initialization against the loaded scene name before the screen is
		// adjusted.
		InitScene.CheckSystemInit(Application.loadedLevelName);
		
		// don't change the order~!
		CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
	}

	public bool IsPlayerAllReady()
	{
		return m_bPlayerAllReady;
	}

	public void SetStageClear(bool flag)
	{
		m_bStageClear = flag;
	}

	public bool IsStageClear()
	{
		return m_bStageClear;
	}


	public EnumDefine.BattleFailWaitType GetBattleFailWaitType()
	{
		return m_BattleFailWaitType;
	}

	public void SetBattleFailWaitType(EnumDefine.BattleFailWaitType bfw)
	{
		m_BattleFailWaitType = bfw;
	}

	public _HeroAiCtrl GetMyHeroAiCtrl()
	{
		return m_MyHeroAiCtrl;
	}

	public _HeroAiCtrl GetFriendHeroAiCtrl()
	{
		return m_FriendHeroAiCtrl;
	}


	
	/// <summary>
	/// Object manager first, then controllers, then the stage; StageManager receives this scene and
	/// the screen background.
	/// </summary>
	private void InitManagers()
	{
		ObjectManager.Init();
		CtrlManager.Init();
		StageManager.Init(this, m_ScreenBG);		
	}
				
	/// <summary>
	/// Tears down in the reverse of InitManagers' order, then also cleans parts and the extra
	/// tutorial manager.
	/// </summary>
	private void CleanManagers()
	{
		// don't change the order~!
		StageManager.Clean();
		CtrlManager.Clean();
		ObjectManager.Clean();
		PartsManager.Clean();

		ExTutorialManager.Clean();
	}		

	public GameObject GetPlayerNameUI()
	{
		return m_PlayerNameUI;
	}

	/// <summary>
	/// Hides the stage name five seconds after Start; WaitForSeconds counts scaled time, so a time
	/// scale of zero delays it.
	/// </summary>
	IEnumerator Check_AfterStart()
	{
		yield return new WaitForSeconds(5.0f);

		m_StageNameObj.SetActive(false);
	}

	void Start()
	{
		// Buttons stay blocked from here until OnAlphaReady clears the flag.
		UIHelper.BackInfoClear();
		Time.timeScale = 1.0f;
		UIManager.m_bBtnBlock = true;
		m_bReserveExitInParty = false;
		m_FriendSpawnBtnObj.SetActive(false);

		
		// The reserve-exit and auto-battle labels get their contents by number; the last argument
		// differs between the two calls.
		UIHelper.SetContent(m_LabelReserveExit, 458, true);
		UIHelper.SetContent(m_LabelAutoBattleDesc, 355, false);


		// for test~!
		if(DebugForTestUI.IsLocalTest())
		{
			if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.None)
			{
				PlayerDataManager.SetGameModeT(m_GameModeType);
				PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
			}
		}
		
		// for test~!
		if(DebugForTestUI.IsLocalTest())
		{
			PlayerDataManager.SetStageID(m_TutorialStartZone);
		}


		m_bStageClear = false;
	
		//----------------------------------
		// single mode
		m_BattleFailWaitType = EnumDefine.BattleFailWaitType.None;

		m_bRebirthTimeoutMode = false;
		m_RebirthModeTimer = 0.0f;
		
		//----------------------------------
	
		PlayHelper.Init(this);

		// The tutorial forces the first job; online play takes the active job from player data;
		// offline play pushes the inspector job into player data.
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		if(gameModeT == EnumDefine.GameModeT.TUTORIAL)
		{
			m_JobType = EnumDefine.JobT.Min;
		}
		else if(NetworkHelper.bNetworkOnOff == true)
		{
			m_JobType = PlayerDataManager.GetActiveJobT();
		}
		else
		{
			PlayerDataManager.SetActiveJobT(m_JobType);
		}
	
		// Common UI must be attached before the chat UI is fetched from it on the next line.
		UIManager.AttachCommonUIAll(GameObject.Find("UI Root/Camera"));

		GameObject chatUI = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
		m_CommonChatUIScript = chatUI.GetComponent<ChatUI>();
		UIHelper.SetChatUI(m_CommonChatUIScript);
		UIHelper.SetLineChatUI(m_LineChatUIScript);

		FxManager.Reset();
		SndManager.Reset();
		SndManager.InitBGM();
		
		// Managers are created after the effect and sound reset and before the UI and stage use
		// them; ObjectManager.m_MainCamObj below depends on this.
		InitManagers();

		UIManager.InitGameScene(m_JobType);

		StoryModeManager.Init();
		
		// The far-camera option switches which prepared transform supplies the camera offset and
		// rotation.
		if(OptionUI.GetFarCamera() > 0)
		{	
			ObjectManager.m_MainCamObj.SendMessage("SetBaseOffset", m_FarBaseCamInfo.transform.localPosition);
			ObjectManager.m_MainCamObj.SendMessage("SetBaseRot", m_FarBaseCamInfo.transform.localRotation);	
		}
		else
		{
			ObjectManager.m_MainCamObj.SendMessage("SetBaseOffset", m_BaseCamInfo.transform.localPosition);
			ObjectManager.m_MainCamObj.SendMessage("SetBaseRot", m_BaseCamInfo.transform.localRotation);	
		}

		// The reserve-exit toggle is shown only in party rooms, the only case where
		// PushReserveExit is meant to reach the server.
		EnumDefine.GameRoomT gameroomT = PlayerDataManager.GetGameRoomT();
		if(gameroomT == EnumDefine.GameRoomT.PARTY)
		{
			m_ReserveExitObj.SetActive(true);
		}
		else
		{
			m_ReserveExitObj.SetActive(false);
		}

		// Tutorial wins over room type; a party room waits for all users, so m_bPlayerAllReady
		// stays false until OnAllUserReady.
		if(gameModeT == EnumDefine.GameModeT.TUTORIAL)
		{
			m_bPlayerAllReady = true;			
			PreparePlay_Tutorial();
		}
		else if(gameroomT == EnumDefine.GameRoomT.PARTY)
		{
			m_bPlayerAllReady = false;			
			PreparePlay_Party();
		}
		else
		{
			m_bPlayerAllReady = true;			
			PreparePlay_Single();
		}

		// Outside the tutorial, the item skill button is shown only when the part in the first
		// equip slot has both a skill ID and a level above zero.
		if(PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.TUTORIAL)
		{
			// hero skill
			int SkillID = ObjectManager.m_MyHeroScript.GetPartsSkillType(EnumDefine.ChEquipT.Min);
			int SkilLV = ObjectManager.m_MyHeroScript.GetPartsSkillLevel(EnumDefine.ChEquipT.Min);			
			if(SkillID > 0 && SkilLV > 0)
			{
				UIManager.m_ItemSkillBtnScript.gameObject.SetActive(true);
				UIManager.m_ItemSkillBtnScript.SetSkillInfo(PlayerDataManager.GetActiveJobT(), SkillID, SkilLV);
			}
		}

		// set ui at party room
		GameObject partyStatusUI = GameObject.Find("Anchor(TopLeft)").transform.FindChild("PartyStatusUI").gameObject;
		if(partyStatusUI)
		{
			partyStatusUI.SendMessage("SetInfo");
		}
		
		// ui & game processing...
		GameSceneManager.Init();
		GameSceneManager.ChangeProcess(GameSceneManager.eProcess.Game);


		//--------------------------------
		// ui 
		if(gameroomT != EnumDefine.GameRoomT.PARTY)
		{
			UIManager.RefreshAutoPlayBtn();		// 자동전투 on/off 버튼
		}
		
		// set time attack counter object
		if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TIMEATTACK)
		{
			m_TimeAttackCountObj.SetActive(true);
		}
		else
		{
			m_TimeAttackCountObj.SetActive(false);
		}

		// The stage name object is shown for every mode except training; Check_AfterStart hides it
		// again.
		if((int)gameModeT != (int)EnumDefine.GameModeT.TRAINING)
		{
			m_StageNameObj.SetActive(true);
		}

		// stage name
		int stageID = PlayerDataManager.GetStageID();
		if((int)gameModeT == (int)EnumDefine.GameModeT.RAID)
		{
			RaidData raidData = FileManager.findRaidDataFromId(stageID);
			UIHelper.SetLabelContent(m_LabelStageName, raidData.NameID);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.ADVENT)
		{
			AdventData adventData = FileManager.findAdventDataFromId(stageID);
			UIHelper.SetLabelContent(m_LabelStageName, adventData.NameID);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.DAILY)
		{
			DailyDungeonData dailyData = FileManager.findDailyDungeonDataFromId(stageID);
			UIHelper.SetLabelContent(m_LabelStageName, dailyData.NameID);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.TRAINING)
		{
			TrainingTowerStageData stageData = FileManager.findTrainingTowerStageDataFromId(stageID);
			UIHelper.SetLabelContent(m_LabelStageName, stageData.NameID);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.POSADVENT)
		{
			PosAdventData Data = FileManager.findPosAdventData(stageID);
			UIHelper.SetLabelContent(m_LabelStageName, Data.NameID);
		}
		else
		{
			StageData stageData = FileManager.findStageDataFromId(stageID);		
			UIHelper.SetLabelContent(m_LabelStageName, stageData.NameID);
		}
		//--------------------------------

		UIHelper.CheckInviteParty();

		// Started after the stage name is shown, so the five-second hide applies to it.
		StartCoroutine(Check_AfterStart());

		AhHelper.Reset();

		NetworkCheckManager.Instance.CheckCheat();

		ChallengeModeManager.ResetCheckFlag();

		ExTutorialManager.OnEnterGame(this);
		
		StageManager.OnEnterGame();
		UIHelper.SetBackBtnDisableCoolTime();

		// The friend spawn button appears only when the feature is on, the mode is normal, the
		// room is not a party and friend spawn info exists.
		if(GeneralDefine.m_bUseFriendSpawn == true && gameModeT == EnumDefine.GameModeT.Min
		   && gameroomT != EnumDefine.GameRoomT.PARTY)
		{
			PlayerDataManager.GamePlayerInfo spawnInfo = PlayerDataManager.GetFriendSpawnInfo();
			if(spawnInfo != null)
				m_FriendSpawnBtnObj.SetActive(true);
		}		

		// A running auto-retry macro is told to play on; if it is absent or stopped, the retry
		// macro UI is turned off.
		GameObject retryMacro = GameObject.Find("_AutoRetryMacro");
		if(retryMacro != null)
		{
			AutoRetryMacro script = AutoRetryMacro.Instance;
			if(script.IsRunning() == true)
			{
				retryMacro.SendMessage("PlayGameToClearStage");
			}
			else
			{
				UIHelper.SetActiveRetryMacro(false);
			}
		}
		else
		{
			UIHelper.SetActiveRetryMacro(false);
		}
	}

    /// <summary>
    /// Drops the chat UI references held by UIHelper first, so they do not point at destroyed
    /// objects.
    /// </summary>
    void OnDestroy()
    {
        UIHelper.SetChatUI(null);
        UIHelper.SetLineChatUI(null);

        m_UICam = null;
        m_WorldCam = null;
        m_ScreenBG = null;
        m_StageNameObj = null;
        m_TimeAttackCountObj = null;
        m_ReserveExitObj = null;
        m_ToggleReserveExit = null;
        m_LabelReserveExit = null;
        m_LabelStageName = null;
        m_LabelAutoBattleDesc = null;

        m_WarriorAiCtrl = null;
        m_ArcherAiCtrl = null;
        m_WizardAiCtrl = null;

        m_MyHeroAiCtrl = null;
        m_FriendHeroAiCtrl = null;

        m_PlayerNameUI = null;

        m_SubHeroAiCtrls.Clear();

        m_SingleDeadUIObj = null;
        m_SingleDeadUISrc = null;
        m_PartyDeadUIObj = null;
        m_PartyDeadUISrc = null;

        m_StoryModeUI = null;
        m_StoryModeSrc = null;
        
        m_PopUpBasicWebViewSrc = null;
        m_PopUpBasicWebViewUI = null;
    
        
        // Managers are cleaned only when InitScene reports initialization. The second GC.Collect
        // reclaims objects whose finalizers ran during WaitForPendingFinalizers.
        if(InitScene.IsInit())
        {
	        CleanManagers();
	        
	        Resources.UnloadUnusedAssets();
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();        
        }
        
        
        PlayerDataManager.ResetMiniShopBuffInfo();

        m_PopUpPartsResultUISrc = null;
        m_PopUpPartsResultUI = null;
        m_PopUpItemUISrc = null;
        m_PopUpItemUI = null;
        m_PopUpItemRuneUISrc = null;
        m_PopUpItemRuneUI = null;        
        m_PopUpItemSkillInfoUISrc = null;
        m_PopUpItemSkillInfoUI = null;        
    }
	
	/// <summary>
	/// Spawns every party member from GamePlayerInfo, then attaches this client's sub heroes, sends
	/// the skill slot string and buff list to the server, and loads the stage with the battle clock
	/// stopped.
	/// </summary>
	private void PreparePlay_Party()
	{
		int playerCnt = PlayerDataManager.GetGamePlayerNum();
		SDebug.Log("playerCnt: "+playerCnt);		
		
		// hero spawn
		for(int i=0; i<playerCnt; ++i)
		{	
			PlayerDataManager.GamePlayerInfo info = PlayerDataManager.GetGamePlayerInfo(i);
			
			string name = info.m_AccountId.ToString();
			string nickname = info.m_NickName;

			SDebug.Log(name+"'s Job: "+info.m_JobT);
			// A missing job text for a sub hero returns from the whole method, so later members
			// are not spawned and no stage is loaded.
			if(info.m_bSubHero)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_JobTTexIDs[(int)info.m_JobT]);
				if(textData == null)
		        {
		            Debug.LogError("Not Found TextData: SpawnSubHero");
		            return;
		        }
		        nickname = info.m_NickName + "("+textData.name+")";
			}			

			// issue hero object
			GameObject heroObj = ObjectManager.IssueHero(info.m_JobT, name);

			heroObj.SendMessage("SetTeamId", 0);
			heroObj.SendMessage("Enable", Vector3.zero);
			heroObj.SendMessage("SetLevel", info.m_Lv);

			heroObj.SendMessage("ChangeHair", info.m_HairIndex);
			heroObj.SendMessage("ChangeFace", info.m_FaceIndex);

			// Every member passes through SetBaseHero, so m_basehero ends as the last member
			// spawned.
			_BaseHero heroScript = heroObj.GetComponent<_BaseHero>();
			SetBaseHero(heroScript);
			heroScript.SetNickName(info.m_NickName);
			heroScript.SetGuildName(info.m_GuildName);
			heroScript.SetMarkBack(info.m_GuildEmblemLayer1);
			heroScript.SetMarkFront(info.m_GuildEmblemLayer2);
			for(int j=0; j<info.m_GuildSkillInfo.Count; ++j)
			{
				heroScript.SetGuildSkillInfo(info.m_GuildSkillInfo[j].m_Id, info.m_GuildSkillInfo[j].m_Lv);
			}

			// 상점 타는 친구 적용
			if(info.m_AccountId == PlayerDataManager.GetAccountID())
			{
				// add skill info
				EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
				List<PlayerDataManager.SkillInfo> skills = PlayerDataManager.GetHeroSkillInfoList(jobT);
				for(int j=0; j<skills.Count; ++j)
				{
					heroScript.SetSkillInfo(skills[j].m_Id, skills[j].m_Lv);
				}

				// sub parts info
				List<_BaseItem> subparts = ItemHelper.GetEquipedSubPartsList(jobT);
				for(int j=0; j<subparts.Count; ++j)
				{	
					heroScript.EquipParts(EnumDefine.ItemT.Min, subparts[j].GetEquip(), subparts[j]);
				}
				subparts.Clear();
				subparts = null;
				
				// equip info
				heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.Min, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.Min));
				heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.HM, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.HM));
				heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.UP, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.UP));
				heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.LW, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.LW));
				heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.BK, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.BK));
				heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.Min));
				heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.HM, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.HM));
				heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.FC, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.FC));
				heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.UP));
				heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.LW));
				heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.BK));
				heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.MAX_COSTUME, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.MAX_COSTUME));
				heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG1, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG1));
				heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG2, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG2));
			
				// HP and MP are set after all parts are equipped.
				heroScript.Init_HP_MP(info.m_Lv);		// set HP and MP
			
				PartsManager.RefreshPartsVisual(heroObj);
			}
			else
			{
				for(int j=0; j<info.m_SkillInfo.Count; ++j)
				{
					heroScript.SetSkillInfo(info.m_SkillInfo[j].m_Id, info.m_SkillInfo[j].m_Lv);
				}				
				for(int j=0; j<info.m_SubPartsInfo.Count; ++j)
				{
					heroScript.EquipParts(EnumDefine.ItemT.Min, info.m_SubPartsInfo[j].GetEquip(), info.m_SubPartsInfo[j]);
				}
				// Slots whose item ID is 0 are skipped; the array index is cast to the equip slot
				// type, so index order must match the enum.
				for(int j=0; j<info.m_EquipInfo.Length; ++j)
				{
					if(info.m_EquipInfo[j].GetId() != 0)
					{
						heroScript.EquipParts(EnumDefine.ItemT.Min, (EnumDefine.ChEquipT)j, info.m_EquipInfo[j]);
					}
				}
				for(int j=0; j<info.m_CostumeEquipInfo.Length; ++j)
				{
					if(info.m_CostumeEquipInfo[j].GetId() != 0)
					{
						heroScript.EquipParts(EnumDefine.ItemT.Costume, (EnumDefine.ChEquipT)j, info.m_CostumeEquipInfo[j]);
					}
				}
				
				heroScript.Init_HP_MP(info.m_Lv);		// set HP and MP
				
				PartsManager.RefreshPartsVisual(heroObj);
			}	
			
			heroScript.SetTrailEff();
			heroScript.SetAccountId(info.m_AccountId);		// 난입/난출을 위해서는 기본 서브 클래스의 우두머리를 기준으로 해야 한다.
			heroScript.SetBattleId(info.m_BattleId);		// 전투원의 수가 HeroData에 추가
			
			// controller generation
			// ! do not put this space before add parts !
			GameObject heroCtrlObj = CtrlManager.IssueHeroCtrl(heroObj);
			// Only the local player's hero becomes ObjectManager's hero and controller, receives
			// buffs and gets the parent AI controller.
			if(info.m_AccountId == PlayerDataManager.GetAccountID())
			{	
				ObjectManager.m_MyHero = heroObj;
			    ObjectManager.m_MyHeroScript = heroScript;

				// 상점 타는 친구 적용
				if(PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_PRIVATE && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_TEAM && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG_SIEGE)
				{
					heroScript.SetMiniShopRandomBuffID(PlayerDataManager.GetMiniShopRandomBuffID());
				}
				for(int bf=0; bf<GeneralDefine.m_MiniShopBuffCntMax; ++bf)
				{
					int buffId = PlayerDataManager.GetMiniShopBuffID(bf);
					if(buffId > 0)
					{
						heroScript.AddMiniShopBuffID(buffId);
					}					
				}

				// 약 버프 적용
				if(PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_PRIVATE && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_TEAM && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.TRAINING && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG_SIEGE)
				{					
					List<PlayerDataManager.SBuffPotion> potionList = PlayerDataManager.GetBuffPotionList();
					for(int bp=0; bp<potionList.Count; ++bp)
					{
						heroScript.AddMiniShopBuffID(potionList[bp].m_MiniShopID);
					}
				}

		
		        CtrlManager.m_MyHeroCtrl = heroCtrlObj;
				AttachAiCtrl(heroScript);

				// on auto battle
				heroScript.SetAutoPlay(true);
				
				//debug
				SDebug.Log("My Hero: "+heroObj.name);				
			}

			// set pet
			if(GeneralDefine.m_bPetSystem)
			{
				PlayHelper.EquipPets_ForBattle_GamePlayerInfo(heroScript, info, true);
			}
			
			// set outline shader
			heroScript.SetOutLineShader(true);
		}		

		// hero spawn 이후에 서브 클래스 할당한다.
		for(int i=0; i<playerCnt; ++i)
		{	
			PlayerDataManager.GamePlayerInfo playerInfo = PlayerDataManager.GetGamePlayerInfo(i);
			if(playerInfo.m_ParentAccountId == PlayerDataManager.GetAccountID() &&
				playerInfo.m_bSubHero == true)	
			{
				string name = playerInfo.m_AccountId.ToString();
				// A missing hero object returns from the whole method, skipping the stage load
				// below.
				GameObject heroObj = ObjectManager.FindObject(name);
				if(heroObj == null)
				{
					Debug.LogError("heroObj is null");
					return;
				}
				
				_BaseHero heroScript = heroObj.GetComponent<_BaseHero>();
				
				heroScript.GetCtrl().SetAwake(true);
				heroScript.GetCtrl().SetSpawedTeamObj(true);							

				// attach ai
				_HeroAiCtrl friendHeroAiCtrlScript = AttachSubHeroAiCtrl(heroScript);
		
				// on auto battle
				heroScript.SetAutoPlay(true);

				// set skillInfo
				for(int j=0; j<playerInfo.m_EquipSkillInfo.Count; j++)
				{
					int skillBaseID = FileManager.GetSkillBaseID(playerInfo.m_JobT, playerInfo.m_EquipSkillInfo[j].m_Id, playerInfo.m_EquipSkillInfo[j].m_Lv);
					
					SkillBaseData skilldata = FileManager.findSkillBaseFromId(skillBaseID);
					if(skilldata == null)
					{
						continue;
					}
					friendHeroAiCtrlScript.AddActiveSkillInfo(skilldata.EnumID, playerInfo.m_EquipSkillInfo[j].m_Lv);
				}
			}
		}

		// slot info
		EnumDefine.JobT mainJobT = PlayerDataManager.GetActiveJobT();
		// Builds the shared slot string as IDs followed by semicolons; an ID not in the job's
		// skill tree becomes -1. For two slots holding 5 and an unknown 9, the string is "5;-1;".
		GeneralDefine.m_SB.Length = 0;
		for(int s=0; s<GeneralDefine.m_SkillSlotMax; ++s)
		{
			PlayerDataManager.SkillInfo data = PlayerDataManager.GetSkillSlotInfo(mainJobT, s);
			int skillID = data.m_Id;
			if(FileManager.findSkillTreeJobFromId(mainJobT, skillID) == null)
			{
				skillID = -1;
			}
			
			GeneralDefine.m_SB.Append(skillID.ToString());
			GeneralDefine.m_SB.Append(";");
		}
		string slotInfo = GeneralDefine.m_SB.ToString();
		List<uint> lstItemSkill = new List<uint>();
		// Collects the first four mini-shop buff IDs that are above zero, for the game-loaded
		// message.
		for(int i=0 ; 4 > i ; i++)
		{
			if(PlayerDataManager.GetMiniShopBuffID(i) > 0)
			{
				lstItemSkill.Add((uint)PlayerDataManager.GetMiniShopBuffID(i));
			}
		}
		
		m_PlayerNameUI.SetActive(true);
		m_PlayerNameUI.SendMessage("RefreshPlayerNames");

		ObjectManager.LoadHeroBullets();
		CtrlManager.LoadBulletCtrlsByObject();

		// Pets stay asleep until OnAllUserReady wakes them.
		PlayHelper.SetAwakeMyCtrlPets(false);


		// stage
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		int stageID = PlayerDataManager.GetStageID();
		// Each stage branch loads the stage, enables zone 0, sets up battle info and shows the
		// bottom waiting notice that OnAllUserReady hides, then tells the server the game is
		// loaded.
		if((int)gameModeT == (int)EnumDefine.GameModeT.RAID)
		{
			RaidData raidData = FileManager.findRaidDataFromId(stageID);
			
			StageManager.LoadRaidStage(raidData.Diff, raidData.Chapter);
			StageManager.EnableZone(0);
			
			BattleManager.InitBattleInfo_Raid(raidData.Diff, raidData.Chapter);


			// red counter
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM, 126, -1);


			// transformation mission
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.DUNGEONPARTY, 1);
			
			TcpSendHelper.Instance.sendMsg_GameLoaded(slotInfo, ref lstItemSkill);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.ADVENT)
		{
			AdventData adventData = FileManager.findAdventDataFromId(stageID);

			StageManager.LoadAdventStage(adventData.Diff, adventData.Chapter);
			StageManager.EnableZone(0);

			BattleManager.InitBattleInfo_Advent(adventData.Diff, adventData.Chapter);

			// red counter
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM, 126, -1);


			// transformation mission
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.DUNGEONPARTY, 1);
			
			TcpSendHelper.Instance.sendMsg_GameLoaded(slotInfo, ref lstItemSkill);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.DAILY)
		{
			DailyDungeonData dailyData = FileManager.findDailyDungeonDataFromId(stageID);

			StageManager.LoadDailyStage(dailyData.Diff, dailyData.Chapter);
			StageManager.EnableZone(0);

			BattleManager.InitBattleInfo_Daily(dailyData.Diff, dailyData.Chapter);

			// red counter
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM, 126, -1);

			// transformation mission
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.DUNGEONPARTY, 1);
			
			TcpSendHelper.Instance.sendMsg_GameLoaded(slotInfo, ref lstItemSkill);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.TRAINING)
		{
			TrainingTowerStageData stageData = FileManager.findTrainingTowerStageDataFromId(stageID);
			
			StageManager.LoadTrainingStage(stageID);
			StageManager.EnableZone(0);

			BattleManager.InitBattleInfo_Training(stageID);
			
			// red counter
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM, 126, -1);
			
			// 수련의 탑은 보상으로 트랜스폼이 나오므로 트랜스폼 임무는 추가해주지 않는다.
			TcpSendHelper.Instance.sendMsg_GameLoaded(slotInfo, ref lstItemSkill);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.POSADVENT)
		{
		}
		else
		{
			StageData stageData = FileManager.findStageDataFromId(stageID);
			
			StageManager.LoadStage(stageData.StageDifT, stageData.Chapter, stageData.Stage);
			StageManager.EnableZone(0);
			
			BattleManager.InitBattleInfo(stageData.StageDifT, stageData.Chapter, stageData.Stage);

			// red counter
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM, 126, -1);


			// transformation mission
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.DUNGEONPARTY, 1);
			TcpSendHelper.Instance.sendMsg_GameLoaded(slotInfo, ref lstItemSkill);
		}		
		
		// The battle clock stays stopped until OnAllUserReady releases it.
		BattleManager.SetBattleTimeStop(true);
	}

	/// <summary>
	/// Builds the player's hero from local data and guild state, wakes its controller, spawns the
	/// other listed jobs as sub heroes and loads the stage for the current mode.
	/// </summary>
	private void PreparePlay_Single()
	{		
		// In single play this client is its own super peer.
		PlayerDataManager.SetSuperPeerId(PlayerDataManager.GetAccountID());

		// add my hero
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(m_JobType);

		string name = PlayerDataManager.GetAccountID().ToString();
		GameObject heroObj = ObjectManager.IssueHero(m_JobType, name);
	
		heroObj.SendMessage("Enable", Vector3.zero);
		heroObj.SendMessage("SetLevel", heroInfo.m_Lv);

		heroObj.SendMessage("ChangeHair", heroInfo.m_HairIndex);
		heroObj.SendMessage("ChangeFace", heroInfo.m_FaceIndex);

		_BaseHero heroScript = heroObj.GetComponent<_BaseHero>();
		SetBaseHero(heroScript);
		heroScript.SetNickName(PlayerDataManager.GetNickName());
		
		// Guild name, emblems and guild skills are applied only while the guild state is joined;
		// otherwise empty values and -1 marks are set.
		if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
		{
			heroScript.SetGuildName(GuildManager.GetGuildName());
			heroScript.SetMarkBack(GuildManager.GetGuildEmblemLayer1());
			heroScript.SetMarkFront(GuildManager.GetGuildEmblemLayer2());
			
			List<GuildManager.GSkillInfo> skillInfos = GuildManager.GetGuildSkillListInfo();
			for(int i=0; i<skillInfos.Count; ++i)
			{
				heroScript.SetGuildSkillInfo(skillInfos[i].m_Id, skillInfos[i].m_Lv);
			}
		}
		else
		{
			heroScript.SetGuildName(string.Empty);
			heroScript.SetMarkBack(-1);
			heroScript.SetMarkFront(-1);
		}	
		
		ObjectManager.m_MyHero = heroObj;
	    ObjectManager.m_MyHeroScript = heroScript;

		// 상점 타는 친구 적용
		if(PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_PRIVATE && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_TEAM && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG_SIEGE)
		{
			heroScript.SetMiniShopRandomBuffID(PlayerDataManager.GetMiniShopRandomBuffID());
		}
		for(int bf=0; bf<GeneralDefine.m_MiniShopBuffCntMax; ++bf)
		{
			int buffId = PlayerDataManager.GetMiniShopBuffID(bf);
			if(buffId > 0)
			{
				heroScript.AddMiniShopBuffID(buffId);
			}					
		}

		// 약 버프 적용
		if(PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_PRIVATE && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_TEAM && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.TRAINING && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG_SIEGE)
		{					
			List<PlayerDataManager.SBuffPotion> potionList = PlayerDataManager.GetBuffPotionList();
			for(int bp=0; bp<potionList.Count; ++bp)
			{
				heroScript.AddMiniShopBuffID(potionList[bp].m_MiniShopID);
			}
		}
		
		// add skill info
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		List<PlayerDataManager.SkillInfo> skills = PlayerDataManager.GetHeroSkillInfoList(jobT);
		for(int i=0; i<skills.Count; ++i)
		{
			heroScript.SetSkillInfo(skills[i].m_Id, skills[i].m_Lv);
		}
	
		// sub parts info
		List<_BaseItem> subparts = ItemHelper.GetEquipedSubPartsList(jobT);
		for(int i=0; i<subparts.Count; ++i)
		{	
			heroScript.EquipParts(EnumDefine.ItemT.Min, subparts[i].GetEquip(), subparts[i]);
		}
		subparts.Clear();
		subparts = null;

		// equip info
		heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.Min, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.Min));
		heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.HM, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.HM));
		heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.UP, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.UP));
		heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.LW, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.LW));
		heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.BK, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.BK));
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.Min));
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.HM, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.HM));
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.FC, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.FC));
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.UP));
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.LW));
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.BK));
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.MAX_COSTUME, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.MAX_COSTUME));
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG1, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG1));
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG2, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG2));
		
		heroScript.Init_HP_MP(heroInfo.m_Lv);		// set HP and MP
		
		PartsManager.RefreshPartsVisual(heroObj);
		// Unlike party play, the single hero gets the wait-room option, which OnAllUserReady can
		// later replace with the party-room option.
		heroScript.ApplyOptByWaitRoom();
		heroScript.SetTrailEff();
		heroScript.SetAccountId(PlayerDataManager.GetAccountID());		// 난입/난출을 위해서는 기본 서브 클래스의 우두머리를 기준으로 해야 한다.
		heroScript.SetBattleId(0);		// nothing
		
		// controller generation
		// ! do not put this space before add parts !
		GameObject heroCtrlObj = CtrlManager.IssueHeroCtrl(heroObj);
		// The controller wakes at once, since single play does not wait for other users.
		heroCtrlObj.SendMessage("SetAwake", true);		
        CtrlManager.m_MyHeroCtrl = heroCtrlObj;		
		AttachAiCtrl(heroScript);
		
		// off auto battle
		heroScript.SetAutoPlay(false);

		m_PlayerNameUI.SetActive(true);
		m_PlayerNameUI.SendMessage("RefreshPlayerNames");

		// Pets are skipped in local test runs.
		if(DebugForTestUI.IsLocalTest() == false && GeneralDefine.m_bPetSystem)
		{
			PlayHelper.EquipPets_ForBattle_HeroInfo(heroScript, heroInfo, true, true);
		}
		
		// add friend or sub hero
		int subClassCntCount = 0;
		int playerCnt = PlayerDataManager.GetGamePlayerNum();
		for(int i=0; i<playerCnt; ++i)
		{
			PlayerDataManager.GamePlayerInfo info = PlayerDataManager.GetGamePlayerInfo(i);
			if(info.m_JobT == PlayerDataManager.GetActiveJobT())
			{
				continue;
			}
			
			_BaseHero subHeroScript = SpawnSubHero(info);
			subHeroScript.ApplyOptByWaitRoom();
			// SpawnSubHero leaves a sub hero's controller asleep; single play wakes it here at
			// once.
			subHeroScript.GetCtrl().SetAwake(true);
			
			ObjectManager.m_SubClassHero[subClassCntCount] = subHeroScript.gameObject;
			ObjectManager.m_SubClassHeroScript[subClassCntCount] = subHeroScript;
			++subClassCntCount;
		}

		// Bullets are loaded only after the player and all sub heroes exist, and their controllers
		// after that.
		ObjectManager.LoadHeroBullets();
		ObjectManager.LoadSubClassHeroBullets();
		
		CtrlManager.LoadBulletCtrlsByObject();	

		PlayHelper.SetAwakeMyCtrlPets(true);
	
	
		// stage		
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		int stageID = PlayerDataManager.GetStageID();
		if((int)gameModeT == (int)EnumDefine.GameModeT.RAID)
		{
			RaidData raidData = FileManager.findRaidDataFromId(stageID);
			
			StageManager.LoadRaidStage(raidData.Diff, raidData.Chapter);
			StageManager.EnableZone(0);
			
			BattleManager.InitBattleInfo_Raid(raidData.Diff, raidData.Chapter);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.ADVENT)
		{
			AdventData adventData = FileManager.findAdventDataFromId(stageID);

			StageManager.LoadAdventStage(adventData.Diff, adventData.Chapter);
			StageManager.EnableZone(0);

			BattleManager.InitBattleInfo_Advent(adventData.Diff, adventData.Chapter);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.DAILY)
		{
			DailyDungeonData dailyData = FileManager.findDailyDungeonDataFromId(stageID);

			StageManager.LoadDailyStage(dailyData.Diff, dailyData.Chapter);
			StageManager.EnableZone(0);

			BattleManager.InitBattleInfo_Daily(dailyData.Diff, dailyData.Chapter);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.TRAINING)
		{
			StageManager.LoadTrainingStage(stageID);
			StageManager.EnableZone(0);

			BattleManager.InitBattleInfo_Training(stageID);
		}
		else if((int)gameModeT == (int)EnumDefine.GameModeT.POSADVENT)
		{
			PosAdventData posAdventData = FileManager.findPosAdventData(stageID);

			StageManager.LoadPosAdventStage((int)posAdventData.Diff, posAdventData.Chapter);
			StageManager.EnableZone(0);

			BattleManager.InitBattleInfo_PosAdvent((int)posAdventData.Diff, posAdventData.Chapter);
		}
		else
		{
			StageData stageData = FileManager.findStageDataFromId(stageID);
			
			StageManager.LoadStage(stageData.StageDifT, stageData.Chapter, stageData.Stage);
			StageManager.EnableZone(0);
			
			BattleManager.InitBattleInfo(stageData.StageDifT, stageData.Chapter, stageData.Stage);
		}			
		
		// 버프아웃라인 쉐이더
		heroScript.SetOutLineShader(true);
	}
	
	/// <summary>
	/// Builds a fixed hero at level 30, with preset skills and five built items. It uses no saved
	/// player data except the account and nickname.
	/// </summary>
	private void PreparePlay_Tutorial()
	{
		PlayerDataManager.SetSuperPeerId(PlayerDataManager.GetAccountID());

		// add my hero
		string name = PlayerDataManager.GetAccountID().ToString();
		GameObject heroObj = ObjectManager.IssueHero(m_JobType, name);		

		heroObj.SendMessage("SetTeamId", 0);
		heroObj.SendMessage("Enable", Vector3.zero);
		heroObj.SendMessage("SetLevel", 30);			// for balance

		heroObj.SendMessage("ChangeHair", 1);			// for change avatar
		heroObj.SendMessage("ChangeFace", 1);			// for change avatar

		_BaseHero heroScript = heroObj.GetComponent<_BaseHero>();
		heroScript.SetNickName(PlayerDataManager.GetNickName());
		heroScript.SetGuildName(string.Empty);
		heroScript.SetMarkBack(-1);
		heroScript.SetMarkFront(-1);

		ObjectManager.m_MyHero = heroObj;
		ObjectManager.m_MyHeroScript = heroScript;

		// add skill info
		heroScript.SetSkillInfo(10001, 10);
		heroScript.SetSkillInfo(10101, 10);
		heroScript.SetSkillInfo(10201, 10);
		heroScript.SetSkillInfo(10501, 10);
	

		// equip info
		int id = 0;
		_BaseItem itemData = new _BaseItem();

		// base: tutorial ring (red), 60 레벨, 100% 전설, 강화1%추가->레벨및등급만 하드코딩 적용한 경우															ug:5
		itemData.SetItemInfo(++id, 1006, "job:0,pt:0,ug:5,ref:110731");
		itemData.SetLevel(60);
		itemData.SetQuality(EnumDefine.QualityT.LEGEND);
		itemData.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min, itemData);	

		// base: tutorial ring (blue), 30 레벨, 67% 전설+33%불멸(무기만 강화6,반지계열은 강화8->레벨일반화때문에 변경됨), 
		itemData = new _BaseItem();
		itemData.SetItemInfo(++id, 1006, "job:0,pt:1,ug:5,ref:110842");
		itemData.SetLevel(30);
		itemData.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.HM, itemData);	

		// base: tutorial hat (red), 30 레벨, 100% 전설, 강화3이상추가->강화3
		itemData = new _BaseItem();
		itemData.SetItemInfo(++id, 1006, "job:0,pt:3,ug:5,ref:110733");
		itemData.SetLevel(30);
		itemData.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP, itemData);	

		// base: tutorial hair (red), 30 레벨, 100% 전설, 강화4이상추가->강화4
		itemData = new _BaseItem();
		itemData.SetItemInfo(++id, 1006, "job:0,pt:4,ug:5,ref:110734");
		itemData.SetLevel(30);
		itemData.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW, itemData);	

		// base: tutorial dog, 1 레벨, 67% 전설+33%불멸(무기만 강화6,반지계열은 강화8->레벨일반화때문에 변경됨), 
		itemData = new _BaseItem();
		itemData.SetItemInfo(++id, 1006, "job:0,pt:5,ug:0,ref:110055");
		itemData.SetLevel(1);
		itemData.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK, itemData);

		heroScript.Init_HP_MP(30);				// set HP and MP
		PartsManager.RefreshPartsVisual(heroObj);
		heroScript.SetTrailEff();
		heroScript.SetAccountId(PlayerDataManager.GetAccountID());		// 난입/난출을 위해서는 기본 서브 클래스의 우두머리를 기준으로 해야 한다.
		heroScript.SetBattleId(0);		// nothing

		// controller generation
		// ! do not put this space before add parts !
		GameObject heroCtrlObj = CtrlManager.IssueHeroCtrl(heroObj);
		heroCtrlObj.SendMessage("SetAwake", true);		
        CtrlManager.m_MyHeroCtrl = heroCtrlObj;
		AttachAiCtrl(heroScript);
		
		// off auto battle
		heroScript.SetAutoPlay(false);

		m_PlayerNameUI.SetActive(true);
		m_PlayerNameUI.SendMessage("RefreshPlayerNames");
		
		ObjectManager.LoadHeroBullets();
		CtrlManager.LoadBulletCtrlsByObject();	
	
	
		// stage		
		int stageID = PlayerDataManager.GetStageID();
		StageData stageData = FileManager.findStageDataFromId(stageID);
		
        // The tutorial always loads chapter 1, stage 0, but battle info uses the stage data's own
        // chapter and stage.
        StageManager.LoadStage(stageData.StageDifT, 1, 0);	// zone 1
        if(DebugForTestUI.IsLocalTest())
        {
        	StageManager.EnableZone(m_TutorialStartZone);
        }
        else
        {
	        StageManager.EnableZone(1);			// zone 1
        }
        BattleManager.InitBattleInfo(stageData.StageDifT, stageData.Chapter, stageData.Stage);			
		
		// 버프아웃라인 쉐이더
		heroScript.SetOutLineShader(true);
	}

	/// <summary>
	/// Picks the player's AI prefab by job; only the three job values shown select one, so the
	/// hero's job must be one of them. The result becomes m_MyHeroAiCtrl.
	/// </summary>
	void AttachAiCtrl(_BaseHero hero)
	{
		GameObject aiCtrlObj = null;

		if(hero.GetJobT() == EnumDefine.JobT.Min)
		{
			aiCtrlObj = Instantiate(m_WarriorAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
		}
		else if(hero.GetJobT() == EnumDefine.JobT.AC)
		{
			aiCtrlObj = Instantiate(m_ArcherAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
		}
		else if(hero.GetJobT() == EnumDefine.JobT.WZ)
		{
			aiCtrlObj = Instantiate(m_WizardAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
		}
		
		m_MyHeroAiCtrl = aiCtrlObj.GetComponent<_HeroAiCtrl>();
		m_MyHeroAiCtrl.Init(0, hero.GetName());		
		hero.SetAiCtrl(m_MyHeroAiCtrl);
	}
	
	/// <summary>
	/// Same job choice from the spawn prefabs; the friend's controller is stored and added as a
	/// child of m_MyHeroAiCtrl, which must already exist.
	/// </summary>
	void AttachFriendAiCtrl(_BaseHero hero)
	{
		GameObject aiCtrlObj = null;

		if(hero.GetJobT() == EnumDefine.JobT.Min)
		{
			aiCtrlObj = Instantiate(m_SpawnWarriorAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
		}
		else if(hero.GetJobT() == EnumDefine.JobT.AC)
		{
			aiCtrlObj = Instantiate(m_SpawnArcherAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
		}
		else if(hero.GetJobT() == EnumDefine.JobT.WZ)
		{
			aiCtrlObj = Instantiate(m_SpawnWizardAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
		}
		
		m_FriendHeroAiCtrl = aiCtrlObj.GetComponent<_HeroAiCtrl>();
		m_FriendHeroAiCtrl.Init(0, hero.GetName());		
		hero.SetAiCtrl(m_FriendHeroAiCtrl);

		// set child	
		m_MyHeroAiCtrl.AddChildAiCtrl(m_FriendHeroAiCtrl);
	}
	
	/// <summary>
	/// Like AttachFriendAiCtrl, but the controller is tracked in m_SubHeroAiCtrls and returned so
	/// callers can add active skills.
	/// </summary>
	_HeroAiCtrl AttachSubHeroAiCtrl(_BaseHero hero)
	{
		GameObject aiCtrlObj = null;

		if(hero.GetJobT() == EnumDefine.JobT.Min)
		{
			aiCtrlObj = Instantiate(m_SpawnWarriorAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
		}
		else if(hero.GetJobT() == EnumDefine.JobT.AC)
		{
			aiCtrlObj = Instantiate(m_SpawnArcherAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
		}
		else if(hero.GetJobT() == EnumDefine.JobT.WZ)
		{
			aiCtrlObj = Instantiate(m_SpawnWizardAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
		}

		_HeroAiCtrl heroAiCtrl = aiCtrlObj.GetComponent<_HeroAiCtrl>();
		heroAiCtrl.Init(0, hero.GetName());
		hero.SetAiCtrl(heroAiCtrl);

		// set child	
		m_MyHeroAiCtrl.AddChildAiCtrl(heroAiCtrl);

		m_SubHeroAiCtrls.Add(heroAiCtrl);

		return heroAiCtrl;
	}
	
	/// <summary>
	/// Ends the button block set in Start.
	/// </summary>
	public void OnAlphaReady()
	{	
		UIManager.m_bBtnBlock = false;
	}

	/// <summary>
	/// Called when every party member is ready: releases the battle clock, wakes the player's
	/// controller and pets, and applies party-room options and wakes the sub heroes except in raid,
	/// advent and daily modes.
	/// </summary>
	public void OnAllUserReady()
	{
		SDebug.Log("OnAllUserReady");
		
		m_bPlayerAllReady = true;

		// game start
		UIHelper.GameStateNoticeHide(GameStateNoticeUI.NoticeT.BOTTOM);
		BattleManager.SetBattleTimeStop(false);
		
		// battle start
		CtrlManager.m_MyHeroCtrl.SendMessage("SetAwake", true);

		UIManager.RefreshAutoPlayBtn();		// 자동전투 on/off 버튼

		if(GeneralDefine.m_bPetSystem)
		{
			PlayHelper.SetAwakeMyCtrlPets(true);
		}

		// 정벌(레이드), 모험(어드벤트), 일일 던전이 아니면 파티 적용.
		if(PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.RAID
		   && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.ADVENT
		   && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.DAILY)
		{
			// 파티보너스 2차 재밸런싱... 기존의 혼자 또는 2명일 때의 보너스가 달라진다는 문제로, 모두 동일하게 가져가는것으로 바뀜.
			ObjectManager.m_MyHeroScript.ApplyOptByPartyRoom();
			// 서브클래스 역시 변경해야 하므로 추가.
			for(int i=0; i<m_SubHeroAiCtrls.Count; ++i)
			{
				// Each sub hero's controller and AI controller are woken here, because party setup
				// leaves them asleep.
				_BaseHero hero = m_SubHeroAiCtrls[i].GetHero();
				hero.ApplyOptByPartyRoom();
				
				// set awake sub hero
				hero.GetCtrl().SetAwake(true);
				m_SubHeroAiCtrls[i].SetAwake(true);
			}
			ObjectManager.m_MyHeroScript.ApplyOptByPartyRoom();
		}

		// set ui at party room
		GameObject partyStatusUI = GameObject.Find("Anchor(TopLeft)").transform.FindChild("PartyStatusUI").gameObject;
		if(partyStatusUI)
		{
			partyStatusUI.SendMessage("RefreshPartyBuffIcons");
		}
	}

	/// <summary>
	/// With no revivable heroes the game ends at once; otherwise a 10-second countdown starts,
	/// which OnRebirthHero can cancel.
	/// </summary>
	public void OnAllUserDown(int revivalHeroCnt)
	{
		SDebug.Log("OnAllUserDown: "+revivalHeroCnt);
		
		if(revivalHeroCnt == 0)
		{
			m_bRebirthTimeoutMode = false;
			AllDestroyGame();		
		}
		else
		{
			m_RebirthModeTimer = 10.0f;
			m_bRebirthTimeoutMode = true;
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, 471);
		}
	}	
	
	/// <summary>
	/// Loads the party or single defeat popup under its dead root, gives it the shop root, then
	/// deactivates the dead root so the popup stays hidden until that root is shown.
	/// </summary>
	private void LoadDeadUI()
	{
		EnumDefine.GameRoomT gameroomT = PlayerDataManager.GetGameRoomT();
		if(gameroomT == EnumDefine.GameRoomT.PARTY)
		{
			GameObject parentObj = GameObject.Find("UI Root/Camera/_InDead").transform.FindChild("DeadPartyRoot").gameObject;

			UIHelper.LoadPrefabUIEx(parentObj.transform, ref m_PartyDeadUISrc, ref m_PartyDeadUIObj, "UIs/__Basic/_GameScene/", "PopUpInDeadUIParty", "BasicUI.unity3d");
			PopUpInDeadUIParty script = m_PartyDeadUIObj.GetComponent<PopUpInDeadUIParty>();
			script.gameObject.SetActive(true);
			GameObject ShopUIRoot = GameObject.Find("UI Root/Camera/Anchor(Center)").transform.FindChild("ShopUIRoot").gameObject;
			script.SetShopUIRoot(ShopUIRoot);
			parentObj.SetActive(false);
		}
		else
		{
			GameObject parentObj = GameObject.Find("UI Root/Camera/_InDead").transform.FindChild("DeadSingleRoot").gameObject;
			UIHelper.LoadPrefabUIEx(parentObj.transform, ref m_SingleDeadUISrc, ref m_SingleDeadUIObj, "UIs/__Basic/_GameScene/", "PopUpInDeadUISingle", "BasicUI.unity3d");
			PopUpInDeadUISingle script = m_SingleDeadUIObj.GetComponent<PopUpInDeadUISingle>();
			script.gameObject.SetActive(true);
			GameObject ShopUIRoot = GameObject.Find("UI Root/Camera/Anchor(Center)").transform.FindChild("ShopUIRoot").gameObject;
			script.SetShopUIRoot(ShopUIRoot);
			parentObj.SetActive(false);
		}
	}

	/// <summary>
	/// Only the main character opens the defeat UI: sub heroes share the account ID but have a
	/// different job.
	/// </summary>
	public void OnDeadHero(_BaseHero hero)
	{		
		// 본캐릭터 쓰러짐 (파티플레이 또는 솔로)
		if(hero.GetAccountId() == PlayerDataManager.GetAccountID() && 
			hero.GetJobT() == PlayerDataManager.GetActiveJobT())
		{
			LoadDeadUI();
		}

		if(PlayHelper.IsMultiPlay() && PlayHelper.IsSuperPeer())
		{
			int heroCnt = PlayHelper.GetAliveHeroCount();
		}
	}

	/// <summary>
	/// Any rebirth cancels the pending timeout that would end the game.
	/// </summary>
	public void OnRebirthHero(string name)
	{	
		m_bRebirthTimeoutMode = false;
		m_RebirthModeTimer = 0.0f;
	}

	/// <summary>
	/// Returns null when friend spawn is off or no friend info exists. Otherwise spawns the friend
	/// at the hero spawn position in sub-class slot 0 with battle ID 1, wakes it with its pets and
	/// gives its AI controller the friend's active skills.
	/// </summary>
	public _BaseHero SpawnFriendHero()
	{
        if(GeneralDefine.m_bUseFriendSpawn == false)
        {
            return null;
        }

        PlayerDataManager.GamePlayerInfo info = PlayerDataManager.GetFriendSpawnInfo();
        if(info == null)
        {
        	return null;
        }
                
        int fid = info.m_AccountId;
        string name = fid.ToString();
        
        EnumDefine.JobT friendJobT = info.m_JobT;
        int Lv = info.m_Lv;
        
        string nickname = info.m_NickName;

        string guildName = info.m_GuildName;
        int guildEmblemLayer1 = info.m_GuildEmblemLayer1;
        int guildEmblemLayer2 = info.m_GuildEmblemLayer2;
		int battleId = 1;

        
        // issue hero object
        GameObject heroObj = ObjectManager.IssueHero(friendJobT, name);
		heroObj.SendMessage("SetTeamId", 0);
		heroObj.SendMessage("Enable", PlayHelper.GetHeroSpawnPosition());
        heroObj.SendMessage("SetLevel", Lv);
                
        // Random.Range with integers excludes the upper bound, so hair and face are each picked
        // from 1 to 5.
        heroObj.SendMessage("ChangeHair", UnityEngine.Random.Range(1, 6));
        heroObj.SendMessage("ChangeFace", UnityEngine.Random.Range(1, 6));
        
        _BaseHero friendHeroScript = heroObj.GetComponent<_BaseHero>();
		friendHeroScript.SetNickName(nickname);
        friendHeroScript.SetGuildName(guildName);
        friendHeroScript.SetMarkBack(guildEmblemLayer1);
        friendHeroScript.SetMarkFront(guildEmblemLayer2);

		ObjectManager.m_SubClassHero[0] = heroObj;
        ObjectManager.m_SubClassHeroScript[0] = friendHeroScript;		

		// Sub-class bullets are loaded right after slot 0 is filled, then bullet controllers are
		// created for them.
		ObjectManager.LoadSubClassHeroBullets();
		CtrlManager.LoadBulletCtrlsByObject();

        for(int i=0; i<info.m_GuildSkillInfo.Count; ++i)
		{
			friendHeroScript.SetGuildSkillInfo(info.m_GuildSkillInfo[i].m_Id, info.m_GuildSkillInfo[i].m_Lv);
		}
		
		// hero skill info
		for(int i=0; i<info.m_SkillInfo.Count; ++i)
		{
			friendHeroScript.SetSkillInfo(info.m_SkillInfo[i].m_Id, info.m_SkillInfo[i].m_Lv);
		}
		
		// hero equip info
        for(int i=0; i<info.m_EquipInfo.Length; ++i)
        {
        	if(info.m_EquipInfo[i].GetId() != 0)
        	{
				friendHeroScript.EquipParts(EnumDefine.ItemT.Min, (EnumDefine.ChEquipT)i, info.m_EquipInfo[i]);
			}
		}
	
		// hero subparts info
		for(int i=0; i<info.m_SubPartsInfo.Count; ++i)
		{
			if(info.m_SubPartsInfo[i].GetId() != 0)
			{
				friendHeroScript.EquipParts(EnumDefine.ItemT.Min, info.m_SubPartsInfo[i].GetEquip(), info.m_SubPartsInfo[i]);
			}
		}

		// hero costume info
        for(int i=0; i<info.m_CostumeEquipInfo.Length; ++i)
        {
        	if(info.m_CostumeEquipInfo[i].GetId() != 0)
        	{
				friendHeroScript.EquipParts(EnumDefine.ItemT.Costume, (EnumDefine.ChEquipT)i, info.m_CostumeEquipInfo[i]);
			}
		}
		
		friendHeroScript.Init_HP_MP(Lv);
		PartsManager.RefreshPartsVisual(heroObj);
		friendHeroScript.SetTrailEff();		
		friendHeroScript.SetAccountId(fid);					// ai의 아이디 교체 때문에 console 승계받아서 사용
		friendHeroScript.SetBattleId(battleId);		// 전투원 숫자추가
		
		// controller generation
		// ! do not put this space before add parts !
		GameObject heroCtrlObj = CtrlManager.IssueHeroCtrl(heroObj);
		heroCtrlObj.SendMessage("SetAwake", true);
		heroCtrlObj.SendMessage("SetSpawedTeamObj", true);
		
		// attach ai
		AttachFriendAiCtrl(friendHeroScript);
		
		// on auto battle
		friendHeroScript.SetAutoPlay(true);

		if(GeneralDefine.m_bPetSystem)
		{
			PlayHelper.EquipPets_ForBattle_GamePlayerInfo(friendHeroScript, info, true);

			List<_BasePet> pets = friendHeroScript.GetEquipedPetList();
			for(int i=0; i<pets.Count; ++i)
			{
				_BaseCtrl petCtrl = pets[i].GetCtrl();
				if(petCtrl != null)
				{
					petCtrl.SetAwake(true);
				}
			}
		}

		// OnSpawned is sent only after the AI controller is attached and the pets are awake.
		m_FriendHeroAiCtrl.SendMessage("OnSpawned");

		m_PlayerNameUI.SendMessage("RefreshPlayerNames");

		// set skillInfo
		for(int k=0; k<info.m_EquipSkillInfo.Count; k++)
		{
			int skillBaseID = FileManager.GetSkillBaseID(info.m_JobT, info.m_EquipSkillInfo[k].m_Id, info.m_EquipSkillInfo[k].m_Lv);
			
			SkillBaseData skilldata = FileManager.findSkillBaseFromId(skillBaseID);
			if(skilldata == null)
			{
				continue;
			}
			m_FriendHeroAiCtrl.AddActiveSkillInfo(skilldata.EnumID, info.m_EquipSkillInfo[k].m_Lv);
		}
		
		return friendHeroScript;
	}
	
	/// <summary>
	/// Builds a hero from another player's info, named account ID plus battle ID; account 500 with
	/// battle ID 2 gives "500_2". Returns null when the job text is missing.
	/// </summary>
	public _BaseHero SpawnSubHero(PlayerDataManager.GamePlayerInfo info)
	{
        int fid = info.m_AccountId;
        string name = fid.ToString()+"_"+info.m_BattleId;
        
        EnumDefine.JobT friendJobT = info.m_JobT;
        int Lv = info.m_Lv;
		
        TextData textData = FileManager.findTextDataFromId(EnumDefine.m_JobTTexIDs[(int)info.m_JobT]);
        if(textData == null)
        {
            SDebug.Log("Not Found TextData: SpawnSubHero");
            return null;
        }
		// The nickname gets the job text in parentheses.
		string nickname = info.m_NickName+"("+textData.name+")";

        string guildName = info.m_GuildName;
        int guildEmblemLayer1 = info.m_GuildEmblemLayer1;
        int guildEmblemLayer2 = info.m_GuildEmblemLayer2;
		int battleId = info.m_BattleId;
        
        // issue hero object
        GameObject heroObj = ObjectManager.IssueHero(friendJobT, name);
		heroObj.SendMessage("SetTeamId", 0);
		heroObj.SendMessage("Enable", Vector3.zero);
        heroObj.SendMessage("SetLevel", Lv);
                
        _BaseHero friendHeroScript = heroObj.GetComponent<_BaseHero>();
		friendHeroScript.SetNickName(nickname);
        friendHeroScript.SetGuildName(guildName);
        friendHeroScript.SetMarkBack(guildEmblemLayer1);
        friendHeroScript.SetMarkFront(guildEmblemLayer2);
		for(int i=0; i<info.m_GuildSkillInfo.Count; ++i)
		{
			friendHeroScript.SetGuildSkillInfo(info.m_GuildSkillInfo[i].m_Id, info.m_GuildSkillInfo[i].m_Lv);
		}
		
		// hero skill info
		for(int i=0; i<info.m_SkillInfo.Count; ++i)
		{
			friendHeroScript.SetSkillInfo(info.m_SkillInfo[i].m_Id, info.m_SkillInfo[i].m_Lv);
		}
		
		// hero equip info
        for(int i=0; i<info.m_EquipInfo.Length; ++i)
        {
			if(info.m_EquipInfo[i].GetId() != 0)
        	{
				friendHeroScript.EquipParts(EnumDefine.ItemT.Min, (EnumDefine.ChEquipT)i, info.m_EquipInfo[i]);
			}
		}
		
		// hero sub parts info
		for(int i=0; i<info.m_SubPartsInfo.Count; ++i)
		{
			if(info.m_SubPartsInfo[i].GetId() != 0)
			{
				friendHeroScript.EquipParts(EnumDefine.ItemT.Min, info.m_SubPartsInfo[i].GetEquip(), info.m_SubPartsInfo[i]);
			}
		}
		
		// hero costume info
        for(int i=0; i<info.m_CostumeEquipInfo.Length; ++i)
        {
			if(info.m_CostumeEquipInfo[i].GetId() != 0)
        	{
				friendHeroScript.EquipParts(EnumDefine.ItemT.Costume, (EnumDefine.ChEquipT)i, info.m_CostumeEquipInfo[i]);
			}
		}
		
		
		friendHeroScript.Init_HP_MP(Lv);
		PartsManager.RefreshPartsVisual(heroObj);
		friendHeroScript.SetTrailEff();		
		friendHeroScript.SetAccountId(fid);					// ai의 아이디 교체 때문에 console 승계받아서 사용
		friendHeroScript.SetBattleId(battleId);				// 전투원 숫자추가

		// profile에서 확인하기 위해서
		if(GeneralDefine.m_bPetSystem)
		{
			PlayHelper.EquipPets_ForBattle_GamePlayerInfo(friendHeroScript, info, true);
		}
		
		// controller generation
		// ! do not put this space before add parts !
		GameObject heroCtrlObj = CtrlManager.IssueHeroCtrl(heroObj);
		// Only sub heroes get a sleeping controller, the spawned-team flag and an AI controller;
		// other infos get only the controller.
		if(info.m_bSubHero == true)
		{
			heroCtrlObj.SendMessage("SetAwake", false);
			heroCtrlObj.SendMessage("SetSpawedTeamObj", true);

			// attach ai
			_HeroAiCtrl friendHeroAiCtrlScript = AttachSubHeroAiCtrl(friendHeroScript);
			
			// on auto battle
			if(PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY)
			{
				friendHeroScript.SetAutoPlay(true);				
			}
			else
			{				
				friendHeroScript.SetAutoPlay(true);				
			}
			
			m_PlayerNameUI.SendMessage("RefreshPlayerNames");

			// set skillInfo
			for(int i=0; i<info.m_EquipSkillInfo.Count; i++)
			{
				int skillBaseID = FileManager.GetSkillBaseID(info.m_JobT, info.m_EquipSkillInfo[i].m_Id, info.m_EquipSkillInfo[i].m_Lv);
				
				SkillBaseData skilldata = FileManager.findSkillBaseFromId(skillBaseID);
				if(skilldata == null)
				{
					continue;
				}
				friendHeroAiCtrlScript.AddActiveSkillInfo(skilldata.EnumID, info.m_EquipSkillInfo[i].m_Lv);
			}  
		}
		
		return friendHeroScript;
	}

	/// <summary>
	/// Runs in LateUpdate, after the frame's updates, and only once per focus return, because the
	/// flag is cleared.
	/// </summary>
	void LateUpdate()
	{
		if(m_refAnchor && UICamera.onScreenResize != null)
		{
			UICamera.onScreenResize();
			m_refAnchor = false;
		}
	}
	
	/// <summary>
	/// Sleeps and detaches the dead hero's AI controller, plays the smoke effect and death sound,
	/// returns the hero and its pets to the object pool, and refreshes the name list.
	/// </summary>
	public void OnDeadSpawnedHero(_BaseHero hero)
	{
		if(hero == null)
		{
			return;
		}

		_HeroAiCtrl aiCtrl = (_HeroAiCtrl)hero.GetAiCtrl();
		if(aiCtrl != null)
		{	
			aiCtrl.SetAwake(false);
			m_MyHeroAiCtrl.RemoveChildAiCtrl(aiCtrl);

			// unset member
			if(aiCtrl == m_FriendHeroAiCtrl)
			{
				m_FriendHeroAiCtrl = null;
			}
			else
			{
				m_SubHeroAiCtrls.Remove(aiCtrl);
			}
		}

		// remove effect, sound
		FxManager.PlayEff(204, hero.transform.position, 0.0f);		// smoking
		SndManager.PlaySnd(24, hero.gameObject);				// enemy die

		// change to issued obj
		ObjectManager.PayBackHero(hero.GetId(), hero.gameObject);


		// refresh party names
		m_PlayerNameUI.SendMessage("RefreshPlayerNames");
		
		// pet
		if(GeneralDefine.m_bPetSystem)
		{
			List<_BasePet> pets = hero.GetEquipedPetList();

			for(int i=0; i<pets.Count; ++i)
			{
				FxManager.PlayEff(9, pets[i].transform.position, 0.0f);		// smoking
				ObjectManager.PayBackPet(pets[i].GetId(), pets[i].GetGrade(), pets[i].gameObject);
			}
		}
	}	
	
	/// <summary>
	/// Advances the rebirth countdown first, then network checks, time, touch, back button,
	/// effects, sound and story mode. TCP queues are flushed outside the tutorial.
	/// </summary>
	void Update()
	{
		if(m_bRebirthTimeoutMode)
		{
			UpdateRebirthTimeout(Time.deltaTime);
		}

		NetworkCheckManager.CheckUpdate();
		NetworkCheckManager.CheckTcpPartyDisconnect();


		// core
		TimeManager.Update();
		TouchManager.Update();

		UIHelper.CheckBackBtn();
		
		//update Effect
		FxManager.Update(Time.deltaTime);
		SndManager.Update(Time.deltaTime);
		StoryModeManager.Update(Time.deltaTime);		
		
		if(PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.TUTORIAL)
		{
			TcpNetworks.Instance.FlushQueue();
			TcpNetworks.Instance.Flush();
			TcpChatNetworks.Instance.FlushQueue();
		}
	}
	
	/// <summary>
	/// Counts down by frame time. From 10 seconds at 0.02 seconds a frame, it reaches zero after
	/// 500 frames, then hides the defeat UI and ends the game.
	/// </summary>
	private void UpdateRebirthTimeout(float delta)
	{
		m_RebirthModeTimer -= delta;
		
		if(m_RebirthModeTimer <= 0.0f)
		{
			m_RebirthModeTimer = 0.0f;
			m_bRebirthTimeoutMode = false;
			UIHelper.HideDeadUI();

			AllDestroyGame();
		}
	}

	//-------------------------------------------------------------------------------

	void OnApplicationQuit()
	{
		SDebug.Log("socket closed");
		PlayerDataManager.SetRecvLoginPacket(false);
		TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
		TcpChatNetworks.Instance.Disconnect();
	}

	/// <summary>
	/// Only regaining focus sets the flag; losing focus does nothing.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if( focus )
		{
			m_refAnchor = true;
		}
	}

	/// <summary>
	/// On resume, sends the event-day request and reconnects a dropped chat socket, but only once
	/// the login packet was received. Pausing in a party room gives up and disconnects.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(pause == false)
		{
			
			if(DebugForTestUI.IsLocalTest() == false && PlayerDataManager.GetRecvLoginPacket())
			{
				HttpSendHelper.Instance.SendMsg_EventDay(false);
			}
			if((int)TcpChatNetworks.Instance.GetConnectState() == (int)TcpNetworks.ConnectionState.Disconnected
				&& PlayerDataManager.GetRecvLoginPacket())
			{
				SDebug.Log("tcp chat disconnect~~");
				TcpChatNetworks.Instance.InitConnect(1);
			}
		}
		else
		{
			EnumDefine.GameRoomT gameroomT = PlayerDataManager.GetGameRoomT();
			if(gameroomT == EnumDefine.GameRoomT.PARTY)
			{				
				GiveupGame();
				TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
			}
		}
	}


#region button
	/// <summary>
	/// Shows the give-up notice, then runs the normal give-up flow.
	/// </summary>
	public void ForceGiveup()
	{
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, 481);
		GiveupGame();
	}
	
	public void GoLobbyScene()
	{
		ResetScene.LoadLevel("03_LobbyScene", true);		
	}

	// town
	public void GoTownScene()
	{
		ResetScene.LoadLevel("08_TownScene", true);
	}
	
	
	/// <summary>
	/// Rewards are applied before the scene changes.
	/// </summary>
	public void RecvAllDestroyGame(int stageId, EnumDefine.StageClearT stageClearT)
	{	
		BattleManager.ApplyRewardGoldAndExp();		// has to processed before UI reset.

		GoLobbyScene();
	}
	
	/// <summary>
	/// WAIT_ALL_DESTROY is set after GiveupGame, so it replaces the WAIT_GIVEUP value GiveupGame
	/// sets.
	/// </summary>
	IEnumerator Ready_AllDestroyGame()
	{
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, 470);
		
		yield return new WaitForSeconds(2.0f);			//show fail notice, give up and don't retry~!
		
		GiveupGame();		// clear at zip~!
		
		SetBattleFailWaitType(EnumDefine.BattleFailWaitType.WAIT_ALL_DESTROY);
	}
	
	/// <summary>
	/// Only the super peer with a connected TCP socket sends the game-end message; every caller
	/// still runs the delayed defeat flow.
	/// </summary>
	public void AllDestroyGame()
	{
		if( TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected && PlayHelper.IsSuperPeer())
		{
			TcpSendHelper.Instance.sendMsg_GameEnd((uint)PlayerDataManager.GetStageID(), 0);
			SDebug.Log("SendHelper.Instance.sendMsg_GameEnd");
		}
			
		StartCoroutine(Ready_AllDestroyGame());
	}
	
	/// <summary>
	/// A training clear type returns to town, anything else to the lobby. The room type is then
	/// reset and the game socket disconnected.
	/// </summary>
	public void RecvGiveupGame(int stageId, EnumDefine.StageClearT stageClearT)
	{	
		BattleManager.ApplyRewardGoldAndExp();		// has to processed before UI reset.
		
		// go lobby scene
		if (stageClearT == EnumDefine.StageClearT.TRAINING)
		{
			GoTownScene();
		}
		else
		{
			GoLobbyScene();
		}
		
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.None);
		
		TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
	}
		
	/// <summary>
	/// Turns off a running retry macro, restores the time scale, sets the give-up wait type and
	/// reports a failed result for the current mode. Modes with no branch send nothing.
	/// </summary>
	public void GiveupGame()
	{
		// 자동 던전 재시도 중이었다면, 던전을 포기한 것으로 간주. => 자동 던전재시도 off //
		GameObject retryMacro = GameObject.Find("_AutoRetryMacro");
		if(retryMacro != null)
		{
			AutoRetryMacro script = AutoRetryMacro.Instance;
			if(script.IsRunning() == true)
			{
	            script.MacroOFF(null, null);
			}
		}

		// For the tutorial, the lobby load starts here, but the rest of the method still runs.
		if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.TUTORIAL)
		{
			ResetScene.LoadLevel("03_LobbyScene", true);
		}
		Time.timeScale = 1.0f;
		
        SetBattleFailWaitType(EnumDefine.BattleFailWaitType.WAIT_GIVEUP);

		// for test
		if(DebugForTestUI.IsLocalTest())
		{
			BattleManager.SetHeroAndPartsExpForLocalTest();

			EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
			
			BattleManager.SetTotalExp((int)heroInfo.m_Exp+(int)BattleManager.GetExpInBattleApplyAddPercent());
			BattleManager.SetTotalGold(PlayerDataManager.GetGold()+(int)BattleManager.GetGoldInBattleApplyAddPercent());
			
			RecvGiveupGame(PlayerDataManager.GetStageID(), PlayerDataManager.GetStageClearT());
		}
		else
		{
			// Attack and defence stay 0 when no player hero exists.
			float heroAtt = 0.0f;
			float heroDef = 0.0f;
			if(ObjectManager.m_MyHeroScript != null)
			{
				heroAtt = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.ATT);
				heroDef = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.DEF);
			}
				
			
	        // normal
	        if((int)PlayerDataManager.GetGameModeT() == (int)EnumDefine.GameModeT.Min)
	        {
	        	HttpSendHelper.Instance.SendMsg_GameResultFail(PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), 
	                                                       PlayerDataManager.GetStageClearT(), (int)BattleManager.GetGoldInBattleApplyAddPercent(), 
	                                                       (int)BattleManager.GetExpInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), (int)BattleManager.GetPlayTime(), (int)heroAtt, (int)heroDef);
	        }
	        // 정벌 모드
	        else if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.RAID)
	        {
	            HttpSendHelper.Instance.SendMsg_RaidEnd(PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), EnumDefine.StageRankT.D, 
	                                                    (int)BattleManager.GetGoldInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), 
	                                                    ItemHelper.GetDropUpValue(), 2, (int)BattleManager.GetPlayTime(), 0, (int)heroAtt, (int)heroDef, PlayerDataManager.GetPartyPlayerAccountList());
	        }
	        // 모험 모드
	        else if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.ADVENT)
	        {
	            HttpSendHelper.Instance.SendMsg_AdventEnd(PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), EnumDefine.StageRankT.D, 
	                                                    (int)BattleManager.GetGoldInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), 
	                                                    ItemHelper.GetDropUpValue(), 2, (int)BattleManager.GetPlayTime(), 0, (int)heroAtt, (int)heroDef, PlayerDataManager.GetPartyPlayerAccountList());
	        }
	        // 일일 던전
	        else if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DAILY)
	        {
	            HttpSendHelper.Instance.SendMsg_DailyEnd(PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), EnumDefine.StageRankT.D, 
	                                                    (int)BattleManager.GetGoldInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), 
	                                                    ItemHelper.GetDropUpValue(), 2, (int)BattleManager.GetPlayTime(), 0, (int)heroAtt, (int)heroDef, PlayerDataManager.GetPartyPlayerAccountList());
	        }
	        //수련의 탑
	        else if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.TRAINING)
	        {
	            HttpSendHelper.Instance.SendMsg_TrainingEnd(PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), EnumDefine.StageRankT.D, 
	                                                    (int)BattleManager.GetGoldInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), 
	                                                    ItemHelper.GetDropUpValue(), 2, (int)BattleManager.GetPlayTime(), 0, (int)heroAtt, (int)heroDef);
	        }
	        else if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.POSADVENT)
			{
				PosAdventManager.SetPosAdventGameEnd(true);
				HttpSendHelper.Instance.SendMsg_PosAdventEnd(false, (int)PosAdventManager.GetScore(), PosAdventManager.GetPosAdventKey(), PosAdventManager.GetChapter(), (int)BattleManager.GetPlayTime(), (int)heroAtt, (int)heroDef);
			}
		}
	}
	
	
	/// <summary>
	/// Rewards are applied, a new start request is sent for the same stage, then the game socket is
	/// disconnected.
	/// </summary>
	public void RecvRetryGame(int stageId, EnumDefine.StageClearT stageClearT)
	{	
		BattleManager.ApplyRewardGoldAndExp();		// has to processed before UI reset.
		
		// go lobby scene
		GoRetryGame(stageId);
		
		TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
	}

		/// <summary>
		/// Keeps the hero later handed to PushMiniFriendInfoBtn.
		/// </summary>
		private void SetBaseHero(_BaseHero hero)
	{
		m_basehero = hero;
	}
	
	/// <summary>
	/// Local tests restart at once; otherwise sends a game start request with the same skill slot
	/// string as party setup, an empty item skill list and the sub-class jobs, then clears the
	/// stored sub-class jobs.
	/// </summary>
	public void GoRetryGame(int stageId)
	{
		if (DebugForTestUI.IsLocalTest())
		{
			RecvGameRetrySingle(stageId, PlayerDataManager.GetActiveJobT());
		}
		else
		{
			EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
			GeneralDefine.m_SB.Length = 0;
			for(int i=0; i<GeneralDefine.m_SkillSlotMax; ++i)
			{
				PlayerDataManager.SkillInfo data = PlayerDataManager.GetSkillSlotInfo(jobT, i);
				int skillID = data.m_Id;
				if(FileManager.findSkillTreeJobFromId(jobT, skillID) == null)
				{
					skillID = -1;
				}
				
				GeneralDefine.m_SB.Append(skillID.ToString());
				GeneralDefine.m_SB.Append(";");
			}
			
			
			List<int> lstItemSkillId = new List<int>();
			lstItemSkillId.Clear();
			
			List<int> lstSubClassJobT = new List<int>();
			lstSubClassJobT = PlayerDataManager.GetSubClassJob();
					
			HttpSendHelper.Instance.SendMsg_GameStart(jobT, stageId, GeneralDefine.m_SB.ToString(), ref lstItemSkillId, lstSubClassJobT, 0, false);
							
			PlayerDataManager.ClearSubClassJob();
			lstSubClassJobT.Clear();
			lstSubClassJobT = null;
			
			lstItemSkillId.Clear();
			lstItemSkillId = null;
		}
	}
	
	/// <summary>
	/// Keeps the clear type, forces normal mode, sets the room type (default for local tests,
	/// single otherwise) and reloads the game scene.
	/// </summary>
	public void RecvGameRetrySingle(int stageId, EnumDefine.JobT jobT)
	{
		EnumDefine.StageClearT stageClearT = PlayerDataManager.GetStageClearT();

        PlayerDataManager.SetActiveJobT(jobT);
        PlayerDataManager.SetStageClearT(stageClearT);
        PlayerDataManager.SetStageID(stageId);
        PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.Min);
		
		if(DebugForTestUI.IsLocalTest())
		{
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
		}
		else
		{
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
		}

        // scene change
		ResetScene.LoadLevel("04_GameScene", true);
	}
#endregion	

	/// <summary>
	/// Restores the time scale saved by PushOptionBtn; party rooms never paused, so nothing is
	/// restored there.
	/// </summary>
	public void OptionCancel()
	{	
		// party option pending!
		if(PlayerDataManager.GetGameRoomT() != EnumDefine.GameRoomT.PARTY)
		{
			Time.timeScale = m_BackupTimeScale;
		}
	}

	/// <summary>
	/// The popup is activated first, then given the friend info with m_basehero attached.
	/// </summary>
	public void PushMiniFriendInfoBtn(FriendUnitInfo info)
	{
		GetMiniFriendInfoUI().SetActive(true);
		info.basehero = m_basehero;
		GetMiniFriendInfoUI().GetComponent<MiniFriendInfoUI>().SetEquipInventoy(info);
	}

	/// <summary>
	/// Pauses only outside party rooms; the popup's confirm action is GiveupGame and its cancel
	/// action is OptionCancel.
	/// </summary>
	public void PushOptionBtn()
	{
		// party option pending!
		if(PlayerDataManager.GetGameRoomT() != EnumDefine.GameRoomT.PARTY)
		{
			m_BackupTimeScale = Time.timeScale;
			Time.timeScale = 0.0f;
		}

		UIHelper.PopupUI_SmallSell(70, GiveupGame, OptionCancel);
	}	

	/// <summary>
	/// Returns when the toggle value matches the last value sent, so repeated toggle callbacks send
	/// nothing; otherwise stores the value and sends reserve or cancel.
	/// </summary>
	public void PushReserveExit()
	{
		// UICheckBox에서 문제가 발생해서 버그를 해결.
		if(m_bReserveExitInParty == m_ToggleReserveExit.value)
		{
			return;
		}

		m_bReserveExitInParty = m_ToggleReserveExit.value;
		
		if(m_ToggleReserveExit.value)
		{
			// 귀환의 구슬 예약 on
			TcpSendHelper.Instance.sendMsg_ReservedExitRoom(EnumDefine.PartyReserveExitT.RESERVE_EXIT);
		}
		else
		{
			// 귀환의 구슬 예약 off
			TcpSendHelper.Instance.sendMsg_ReservedExitRoom(EnumDefine.PartyReserveExitT.RESERVE_NOTEXIT);
		}
	}

	//-------------------------------------------------------------------------------
	// UI
	public GameObject GetStoryModeUI()
	{
		// Loads the story mode prefab under the UI camera into the cached pair and returns the
		// instance; each popup getter below works the same way with its own prefab.
		UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_StoryModeSrc, ref m_StoryModeUI,
								"UIs/StoryModeUI/", "PF_StoryModeUI", "StoryModeUI.unity3d");
		return m_StoryModeUI;
	}


	public GameObject GetMiniFriendInfoUI()
	{
		UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_MiniFriendInfoUISrc, ref m_MiniFriendInfoUI,
		                       "UIs/__Basic/__LobbySceneUI/", "PF_Popup_MiniFriendInfoUI", "BasicUI.unity3d");
		return m_MiniFriendInfoUI;
	}
	
	public GameObject GetPopUpBasicWebViewUI()
	{
		UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpBasicWebViewSrc, ref m_PopUpBasicWebViewUI,
		                       "UIs/__Basic/", "PF_Popup_BasicWebView_Global",  "BasicUI.unity3d");
		return m_PopUpBasicWebViewUI;
	}

    public GameObject GetSkillInfo()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_GetSkillInfoUISrc, ref m_GetSkillInfoUI,
                                "UIs/__Basic/", "PF_PopUp_DescSkill", "BasicUI.unity3d");
        return m_GetSkillInfoUI;
    }

	public GameObject GetPopUpPartsResultUI()
	{
		UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpPartsResultUISrc, ref m_PopUpPartsResultUI,
		                       "UIs/__Basic/__LobbySceneUI/", "PF_Popup_PartsResultUI", "BasicUI.unity3d");
		return m_PopUpPartsResultUI;
	}
	
	public GameObject GetPopUpItemUI()
	{
		UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpItemUISrc, ref m_PopUpItemUI,
		                       "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_ItemUI", "BasicUI.unity3d");
		return m_PopUpItemUI;
	}

	public GameObject GetPopUpFirstMeeting()
	{
		UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpFirstMeetingUISrc, ref m_PopUpFirstMeetingUI,
		                       "UIs/__Basic/__LobbySceneUI/", "PF_Popup_FirstMeeting", "BasicUI.unity3d");
		return m_PopUpFirstMeetingUI;
	}	

	public GameObject GetPopUpItemRuneUI()
	{
		UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpItemRuneUISrc, ref m_PopUpItemRuneUI,
		                       "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_ItemRuneUI", "BasicUI.unity3d");
		return m_PopUpItemRuneUI;
	}	

	public GameObject GetPopUp_ItemSkillInfoUI()
	{
		UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpItemSkillInfoUISrc, ref m_PopUpItemSkillInfoUI,
		                       "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_ItemSkillInfoUI", "BasicUI.unity3d");
		return m_PopUpItemSkillInfoUI;
	}	
}

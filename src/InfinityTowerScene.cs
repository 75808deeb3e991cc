/*
 * Sets up and runs the infinity tower play scene. Awake resets labels, adjusts the cameras and
 * hides the result and zone-clear UI. Start puts the game mode and job in place, attaches the
 * common UI, starts the managers and places the camera, then builds the player's hero in
 * PreparePlay_Single, loads the first stage and switches InfinityTowerSceneManager to its Game
 * process. Update pumps the network, time, touch, effects, sound and TCP queues each frame. The
 * option popup pauses time outside party rooms, and gives up through PlayHelper.StageClear or
 * restores the saved time scale. OnDestroy cleans the managers in reverse order of InitManagers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfinityTowerScene : MonoBehaviour {
    /// <summary>
    /// Set when the application regains focus; LateUpdate then fires UICamera.onScreenResize once
    /// and clears it, so the UI anchors are recomputed after returning to the app.
    /// </summary>
    private bool m_refAnchor = false;

    public Camera m_UICam;
    public Camera m_WorldCam;
    public GameObject m_DebugModeObjs;
    public GameObject m_ScreenBG;
    public GameObject m_ResultUI;
    public GameObject m_StageNameObj;
    public GameObject m_TimeAttackCountObj;
    public UILabel m_LabelStageName;
    public GameObject m_StageNameSmallObj;
    public EnumDefine.JobT m_JobType;
    public GameObject m_WarriorAiCtrl;
    public GameObject m_ArcherAiCtrl;
    public GameObject m_WizardAiCtrl;
    public LineChatUI m_LineChatUIScript;
    public GameObject m_ZoneClearUIObj;
    public GameObject m_PlayerNameUI;
    public GameObject m_BaseCamInfo;
    public GameObject m_FarBaseCamInfo;
    public UILabel m_LabelAutoBattleDesc;

    private GameObject m_GetSkillInfoUISrc = null;
    private GameObject m_GetSkillInfoUI = null;
    /// <summary>
    /// UIHelper.LoadPrefabUIEx takes both holder fields by ref, so it fills the source and instance
    /// fields itself; this method returns the instance field as it stands after that call.
    /// </summary>
    public GameObject GetSkillInfo()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_GetSkillInfoUISrc, ref m_GetSkillInfoUI, "UIs/__Basic/", "PF_PopUp_DescSkill", "BasicUI.unity3d", true);

        return m_GetSkillInfoUI;
    }

    private GameObject m_MiniFriendInfoUISrc = null;
    private GameObject m_MiniFriendInfoUI = null;
    /// <summary>
    /// Each call goes through LoadPrefabUIEx with the same ref fields, so PushMiniFriendInfoBtn
    /// calling this twice works on the one popup instance held in m_MiniFriendInfoUI.
    /// </summary>
    public GameObject GetMiniFriendInfoUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_MiniFriendInfoUISrc, ref m_MiniFriendInfoUI, "UIs/__Basic/__LobbySceneUI/",
                                "PF_Popup_MiniFriendInfoUI", "BasicUI.unity3d", true);

        return m_MiniFriendInfoUI;
    }

    /// <summary>
    /// Filled by SetBaseHero during PreparePlay_Single, so it holds the player's own hero only once
    /// Start has run.
    /// </summary>
    private _BaseHero m_basehero;
    public void PushMiniFriendInfoBtn(FriendUnitInfo info)
    {
        GetMiniFriendInfoUI().SetActive(true);

        // 내 장비를 보내려면 basehero가 필요
        info.basehero = m_basehero;

        // The hero is put on the info before this call, so SetEquipInventoy receives it together
        // with the friend data.
        GetMiniFriendInfoUI().GetComponent<MiniFriendInfoUI>().SetEquipInventoy(info);
    }

    private bool m_bPlayerAllReady = false;     // 플레이어 모두 로드후 준비 완료인지 (몬스터 스폰 부터 이벤트 진행 시키기 위함)
    /// <summary>
    /// Start resets this to false; other code changes it through SetStageClear.
    /// </summary>
    private bool m_bStageClear = false;
    
    /// <summary>
    /// Set in AttachAiCtrl to the AI controller instantiated for the player's job.
    /// </summary>
    private _HeroAiCtrl m_MyHeroAiCtrl = null;

    public bool IsPlayerAllReady() { return m_bPlayerAllReady; }
    public void SetStageClear(bool flag) { m_bStageClear = flag; }
    public bool IsStageClear() { return m_bStageClear; }
    public _HeroAiCtrl GetMyHeroAiCtrl() { return m_MyHeroAiCtrl; }

    // 자동 플레이 수정
    private ChatUI m_CommonChatUIScript;

    #region --------------------- Stage Change Info
    // 다음 스테이지 정보
    public void OnChangeStage(int stageIdx, string name)
    {
        // Each call starts its own five-second timer, and any timer that finishes hides the large
        // stage name.
        StartCoroutine(Check_AfterStart());

        m_StageNameObj.SetActive(true);
        UIHelper.SetContent(m_LabelStageName, name);

        // The small stage name gets the new name only while it is active, so a hidden one keeps
        // its earlier text.
        if (m_StageNameSmallObj.activeSelf == true)
            m_StageNameSmallObj.SendMessage("SetStageName", name);
    }
    #endregion

    #region ------------------ Managers
    /// <summary>
    /// IFStageManager starts last and receives this scene and the background object; CleanManagers
    /// tears the managers down in the reverse order and also cleans PartsManager.
    /// </summary>
    void InitManagers()
    {
        ObjectManager.Init();
        CtrlManager.Init();
        IFStageManager.Init(this, m_ScreenBG);
    }
    
    void CleanManagers()
    {
        IFStageManager.Clean();
        CtrlManager.Clean();
        ObjectManager.Clean();
        PartsManager.Clean();
    }
    #endregion

    /// <summary>
    /// Runs as a coroutine from OnChangeStage; WaitForSeconds follows Time.timeScale, so while the
    /// option popup holds the scale at 0 the name stays up.
    /// </summary>
    System.Collections.IEnumerator Check_AfterStart()
    {
        yield return new WaitForSeconds(5.0f);

        m_StageNameObj.SetActive(false);
    }

    #region --------------	Life-Cycle
    /// <summary>
    /// Runs before Start, so the labels are blank and the result and zone-clear objects are hidden
    /// before any manager or UI setup reads them.
    /// </summary>
    void Awake () 
    {
        UIHelper.ResetUILabelContent(m_LabelStageName);
        UIHelper.ResetUILabelContent(m_LabelAutoBattleDesc);

        InitScene.CheckSystemInit(Application.loadedLevelName);

        CommonHelper.SetScreenAdjust( m_UICam, m_WorldCam );

        m_ResultUI.SetActive(false);
        m_DebugModeObjs.SetActive(true);
        m_ZoneClearUIObj.SetActive(false);

        UIHelper.SetZoneClearUI(m_ZoneClearUIObj);
    }

    /// <summary>
    /// Time scale saved by PushOptionBtn before it pauses the game; OptionCancel puts it back. Its
    /// default of 1.0 means a restore with nothing saved resumes at normal speed.
    /// </summary>
    private float		m_BackupTimeScale		= 1.0f;
    // Use this for initialization
    void Start () 
    {
        UIHelper.BackInfoClear();

        // Time is forced back to normal speed and buttons stay blocked until OnAlphaReady clears
        // UIManager.m_bBtnBlock.
        Time.timeScale = 1;
        UIManager.m_bBtnBlock = true;

        UIHelper.SetContent(m_LabelAutoBattleDesc, 355);

        // 테스트 도중 인피니티 타워에 진입하기 위해 사용
        if (DebugForTestUI.IsLocalTest())
        {
            // Only a local test that arrives with no game mode gets INFINITY_TOWER and room type
            // Min; a mode that is already set is kept.
            if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.None)
            {
                PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.INFINITY_TOWER);
                PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
            }
        }

        m_bStageClear = false;
        PlayHelper.Init(this);

        // Online, the job stored in player data overrides the inspector value; offline, the
        // inspector job becomes the active job. Either way, PreparePlay_Single spawns from
        // m_JobType and reads skills and equipment by the active job, and both now match.
        if (NetworkHelper.bNetworkOnOff == true)
            m_JobType = PlayerDataManager.GetActiveJobT();
        else
            PlayerDataManager.SetActiveJobT(m_JobType);

        // The common UI is attached under the object found at the path "UI Root/Camera". The chat
        // UI is then taken from the Base_Max common UI, which therefore has to exist.
        UIManager.AttachCommonUIAll(GameObject.Find("UI Root/Camera"));

        // 자동 플레이 수정
        GameObject baseObj = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
        m_CommonChatUIScript = baseObj.GetComponent<ChatUI>();
        UIHelper.SetChatUI(m_CommonChatUIScript);
        UIHelper.SetLineChatUI(m_LineChatUIScript);

        // Effects and sound are reset before the BGM is started, and both come before the managers
        // and the hero are created.
        FxManager.Reset();
        SndManager.Reset();

        SndManager.InitBGM();

        // 매니져 초기화
        InitManagers();

        // UI준비
        UIManager.InitInfinityTowerScene(m_JobType);

        // A far-camera option value above 0 uses the far anchor's local position and rotation as
        // the main camera's base; any other value uses the normal anchor. This runs after
        // InitManagers and the scene UI setup.
        if (OptionUI.GetFarCamera() > 0)
        {
            ObjectManager.m_MainCamObj.SendMessage("SetBaseOffset", m_FarBaseCamInfo.transform.localPosition);
            ObjectManager.m_MainCamObj.SendMessage("SetBaseRot", m_FarBaseCamInfo.transform.localRotation);
        }
        else
        {
            ObjectManager.m_MainCamObj.SendMessage("SetBaseOffset", m_BaseCamInfo.transform.localPosition);
            ObjectManager.m_MainCamObj.SendMessage("SetBaseRot", m_BaseCamInfo.transform.localRotation);
        }

        // 사용자 상태 설정
        m_bPlayerAllReady = true;

        // 준비
        PreparePlay_Single();

        // 스킬 설정
        int skillType = ObjectManager.m_MyHeroScript.GetPartsSkillType(EnumDefine.ChEquipT.Min);
        int skillLv = ObjectManager.m_MyHeroScript.GetPartsSkillLevel(EnumDefine.ChEquipT.Min);

        // The Min-slot parts skill comes from the hero equipped in PreparePlay_Single just above.
        // The item skill button appears only when both values are positive, so type 3 with level 0
        // leaves it hidden.
        if ((skillType > 0) && (skillLv > 0))
        {
            UIManager.m_ItemSkillBtnScript.gameObject.SetActive(true);
            UIManager.m_ItemSkillBtnScript.SetSkillInfo(PlayerDataManager.GetActiveJobT(), skillType, skillLv);
        }

        // Init deactivates both process objects and resets the state to None, so this
        // ChangeProcess ends nothing and only activates the Game object. From then on,
        // BattleManager.Update runs each frame after the hero and the first stage exist.
        InfinityTowerSceneManager.Init();
        InfinityTowerSceneManager.ChangeProcess(InfinityTowerSceneManager.eProcess.Game);

        // 자동 플레이 수정
        UIManager.RefreshAutoPlayBtn();

        m_TimeAttackCountObj.SetActive(false);

        UIHelper.CheckInviteParty();

        AhHelper.Reset();

        NetworkCheckManager.Instance.CheckCheat();

        ChallengeModeManager.ResetCheckFlag();
        // Counts one INFINITYATTEND mission each time the scene starts.
        PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.INFINITYATTEND, 1);
        UIHelper.SetBackBtnDisableCoolTime();
    }
    
    /// <summary>
    /// Unregisters the chat UIs from UIHelper so it keeps no references to components being
    /// destroyed, then drops the inspector references.
    /// </summary>
    void OnDestroy()
    {
        UIHelper.SetChatUI(null);
        UIHelper.SetLineChatUI(null);

        m_UICam		= null;
        m_WorldCam				= null;
        m_DebugModeObjs			= null;
        m_ScreenBG				= null;
        m_ResultUI				= null;
        m_StageNameObj			= null;
        m_TimeAttackCountObj    = null;
        m_LabelStageName		= null;
        m_LabelAutoBattleDesc = null;
        m_WarriorAiCtrl			= null;
        m_ArcherAiCtrl			= null;
        m_WizardAiCtrl			= null;
        m_MyHeroAiCtrl			= null;

        // Singleton 중에 Instance가 없을 시 new 되는 경우를 방지
        if (InitScene.IsInit() == true)
        {
            CleanManagers();

            // Runs after the managers are cleaned. The first collection frees objects,
            // WaitForPendingFinalizers lets their finalizers finish, and the second collection
            // reclaims what those finalizers released.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
        }
    }
    #endregion

    #region -------------------	기타 세팅들
    /// <summary>
    /// Builds the only player in this single-player mode, so the super peer is the player's own
    /// account. The hero object is issued by job and keyed by the account id as a string, then set
    /// up in this order: team, enable, looks, guild, skills, equipment, HP/MP, controllers, pets,
    /// stage.
    /// </summary>
    void PreparePlay_Single()
    {
        PlayerDataManager.SetSuperPeerId(PlayerDataManager.GetAccountID());

        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(m_JobType);

        string accId = PlayerDataManager.GetAccountID().ToString();

        // 영웅 초기화
        GameObject heroObj = ObjectManager.IssueHero(m_JobType, accId);
        // Team 0, enabled at the origin, then level, hair and face taken from the stored hero info
        // for this job.
        heroObj.SendMessage("SetTeamId", 0);
        heroObj.SendMessage("Enable", Vector3.zero);
        heroObj.SendMessage("SetLevel", heroInfo.m_Lv);
        heroObj.SendMessage("ChangeHair", heroInfo.m_HairIndex);
        heroObj.SendMessage("ChangeFace", heroInfo.m_FaceIndex);

        _BaseHero heroScript = heroObj.GetComponent<_BaseHero>();

        SetBaseHero(heroScript);

        // 닉네임 셋팅
        heroScript.SetNickName(PlayerDataManager.GetNickName());

        // A hero in a guild gets the guild name, both emblem layers and every guild skill with its
        // level; otherwise the name is empty and both emblem layers are -1.
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            heroScript.SetGuildName(GuildManager.GetGuildName());
            heroScript.SetMarkBack(GuildManager.GetGuildEmblemLayer1());
            heroScript.SetMarkFront(GuildManager.GetGuildEmblemLayer2());

            List<GuildManager.GSkillInfo> guildSkillInfoList = GuildManager.GetGuildSkillListInfo();
            for (int i = 0; i < guildSkillInfoList.Count; i++)
            {
                heroScript.SetGuildSkillInfo(guildSkillInfoList[i].m_Id, guildSkillInfoList[i].m_Lv);
            }

        }
        else
        {
            heroScript.SetGuildName(string.Empty);
            heroScript.SetMarkBack(-1);
            heroScript.SetMarkFront(-1);
        }

        // Registered globally here; Start later reads ObjectManager.m_MyHeroScript for the item
        // skill button.
        ObjectManager.m_MyHero = heroObj;
        ObjectManager.m_MyHeroScript = heroScript;

        // 스킬정보 설정
        EnumDefine.JobT activeJobT = PlayerDataManager.GetActiveJobT();
        // Skills are read for the active job while the hero was spawned from m_JobType; Start made
        // the two equal.
        List<PlayerDataManager.SkillInfo> skillInfoList = PlayerDataManager.GetHeroSkillInfoList(activeJobT);

        for (int i = 0; i < skillInfoList.Count; i++)
        {
            heroScript.SetSkillInfo(skillInfoList[i].m_Id, skillInfoList[i].m_Lv);
        }

        // 장착 셋팅
        List<_BaseItem> itemList = ItemHelper.GetEquipedSubPartsList(activeJobT);
        // Sub parts go on first, each into the slot its own item reports, with item type Min. The
        // list is cleared and dropped right after.
        for (int i = 0; i < itemList.Count; ++i)
        {
            heroScript.EquipParts(EnumDefine.ItemT.Min, itemList[i].GetEquip(), itemList[i]);
        }

        itemList.Clear();
        itemList = null;

        // Costumes come next for five slots, then the regular equipment for nine slots. Every
        // lookup passes JobT.None rather than a job.
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.Min, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.Min, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.HM, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.HM, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.UP, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.UP, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.LW, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.LW, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.BK, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.BK, EnumDefine.JobT.None));

        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.Min, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.HM, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.HM, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.FC, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.FC, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.UP, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.LW, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.BK, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.MAX_COSTUME, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.MAX_COSTUME, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG1, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG1, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG2, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG2, EnumDefine.JobT.None));

        // Runs only after every EquipParts call above, using the stored hero level.
        heroScript.Init_HP_MP(heroInfo.m_Lv);

        // 외형무기 수정
        PartsManager.RefreshPartsVisual(heroObj);

        // 잔상효과
        heroScript.SetTrailEff();

        heroScript.SetAccountId( PlayerDataManager.GetAccountID() );
        heroScript.SetBattleId( 0 );

        // Ctrl 등록
        GameObject heroCtrlObj = CtrlManager.IssueHeroCtrl(heroObj);
        // The controller issued for the hero is woken and registered as the player's controller
        // before the AI controller is attached.
        heroCtrlObj.SendMessage("SetAwake", true);

        CtrlManager.m_MyHeroCtrl = heroCtrlObj;

        // The AI controller is attached, but auto play starts off, so the player controls the hero
        // until auto play is turned on.
        AttachAiCtrl(heroScript);
        heroScript.SetAutoPlay(false);
        heroScript.SetOutLineShader(true);

        // 이름 스폰
        m_PlayerNameUI.SetActive(true);
        m_PlayerNameUI.SendMessage("RefreshPlayerNames");

        ObjectManager.LoadHeroBullets();      // 현재 캐릭터 타입에 해당하는 총알 오브젝트를 미리 로딩
        CtrlManager.LoadBulletCtrlsByObject();

        // A local test equips a fixed pet (id 1, level 1, 1 star) in slot 0, and shows the pet
        // skill button only if that pet has a super skill.
        if (DebugForTestUI.IsLocalTest())
        {
            if (GeneralDefine.m_bPetSystem == true)
            {
                int petId = 1;
                int petLv = 1;
                int petStar = 1;
                int equipSlotIdx = 0;
                
                heroScript.EquipPet(petId, petLv, petStar, equipSlotIdx, true);

                _BasePet equipedPetScript = heroScript.GetEquipedPet(equipSlotIdx);

                _BasePet.SkillInfo superSkillInfo = equipedPetScript.GetSuperSkillInfo();
                if (superSkillInfo != null)
                {
                    UIManager.m_PetSkillBtnScript.SetSkillInfo(equipSlotIdx, petId, petLv, superSkillInfo.id);
                    UIManager.m_PetSkillBtnScript.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (GeneralDefine.m_bPetSystem == true)
            {
                PlayHelper.EquipPets_ForBattle_HeroInfo(heroScript, heroInfo);

                // The first pet put on shows the pet skill button when it has a super skill, as the
                // local test's pet does.
                _BasePet equipedPetScript = heroScript.GetEquipedPet(0);
                _BasePet.SkillInfo superSkillInfo = equipedPetScript != null ? equipedPetScript.GetSuperSkillInfo() : null;
                if (superSkillInfo != null)
                {
                    UIManager.m_PetSkillBtnScript.SetSkillInfo(0, equipedPetScript.GetId(), equipedPetScript.GetGrade(), superSkillInfo.id);
                    UIManager.m_PetSkillBtnScript.gameObject.SetActive(true);
                }
            }
        }
        

        // The stage data is loaded before the first floor is enabled, and EnableStage depends on
        // it.
        IFStageManager.LoadStage();

        // 시작 하면 무조건 첫번째 스테이지
        // The start passes bStartStage, which sets the first floor's zone (m_CurZoneIdx is still -1
        // from IFStageManager.Init) and the battle's start info.
        IFStageManager.EnableStage(0, true);
    }

    /// <summary>
    /// Picks the AI prefab that matches the hero's job (warrior, archer or wizard), instantiates it
    /// at the origin, initializes it with 0 and the hero's name, and links the hero and the
    /// controller both ways.
    /// </summary>
    void AttachAiCtrl(_BaseHero hero)
    {
        GameObject aiCtrl = null;

        if (hero.GetJobT() == EnumDefine.JobT.WR)
            aiCtrl = Instantiate(m_WarriorAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
        else if (hero.GetJobT() == EnumDefine.JobT.AC)
            aiCtrl = Instantiate(m_ArcherAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;
        else if (hero.GetJobT() == EnumDefine.JobT.WZ)
            aiCtrl = Instantiate(m_WizardAiCtrl, Vector3.zero, Quaternion.identity) as GameObject;

        m_MyHeroAiCtrl = aiCtrl.GetComponent<_HeroAiCtrl>();
        m_MyHeroAiCtrl.Init(0, hero.GetName());
        hero.SetAiCtrl(m_MyHeroAiCtrl);
    }

    public void OnAlphaReady()
    {
        // 알파 작업이 진행되는 동안에는 UI를 블럭
        // Ctrl에 UIManagerOnClick - "BlockByAlpha"가 있음.
        UIManager.m_bBtnBlock = false;
    }

    public void OnAllUserReady()
    {
    }

    private void SetBaseHero(_BaseHero hero)
    {
        m_basehero = hero;
    }
    #endregion

    #region ------------------ Force Event Function
    /// <summary>
    /// Shows a game-state notice with no delay, then ends the run the same way as confirming the
    /// give-up popup.
    /// </summary>
    public void ForceGiveup()
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, 481, 0f);
        
        GiveupGame();
    }
    #endregion

    #region ------------------ Common Event Function
    public void GoLobbyScene()
    {
        ResetScene.LoadLevel( "03_LobbyScene", true );
    }

    #endregion

    #region ------------------	Option Function
    public void OptionCancel()
    {
        // Restores the time scale only outside party rooms, matching PushOptionBtn, which pauses
        // only there; a party game keeps running while the popup is open.
        if (PlayerDataManager.GetGameRoomT() != EnumDefine.GameRoomT.PARTY)
            Time.timeScale = m_BackupTimeScale;
    }

    #region 포기하기
    /// <summary>
    /// Resets the time scale to 1 before StageClear, because PushOptionBtn may have left it at 0.
    /// </summary>
    public void GiveupGame()
    {
        Time.timeScale = 1.0f;

        PlayHelper.StageClear();
    }

    public void PushOptionBtn()
    {
        if (PlayerDataManager.GetGameRoomT() != EnumDefine.GameRoomT.PARTY)
        {
            m_BackupTimeScale = Time.timeScale;
            Time.timeScale = 0.0f;
        }

        // The popup's OK button calls GiveupGame and its cancel button calls OptionCancel.
        UIHelper.PopupUI_SmallSell(70, new PopUpSmallSelUI.FuncOK(GiveupGame), new PopUpSmallSelUI.FuncOK(OptionCancel), false);
    }
    #endregion
    #endregion

    #region ------------------ Update Function
    /// <summary>
    /// Fires the resize callback at most once per focus gain, and only when a handler is
    /// registered.
    /// </summary>
    void LateUpdate()
    {
        if (null != UICamera.onScreenResize && m_refAnchor)
        {
            UICamera.onScreenResize();
            m_refAnchor = false;
        }
    }
    
    /// <summary>
    /// Scaled delta time drives effects and sound, so they get zero delta while the option popup
    /// holds the time scale at 0. The TCP queues are flushed last, after the input and UI checks
    /// for the frame.
    /// </summary>
    void Update()
    {
        NetworkCheckManager.CheckUpdate();
        NetworkCheckManager.CheckTcpPartyDisconnect();

        TimeManager.Update();
        TouchManager.Update();

        UIHelper.CheckBackBtn();

        FxManager.Update( Time.deltaTime );
        SndManager.Update( Time.deltaTime );

        // Tcp
        TcpNetworks.Instance.FlushQueue();
        TcpNetworks.Instance.Flush();
        TcpChatNetworks.Instance.FlushQueue();
    }
    #endregion

	#region ------------------ SYSTEM EVENT
	/// <summary>
	/// Clears the login-received flag and closes both the game and chat TCP connections when the
	/// application quits.
	/// </summary>
	void OnApplicationQuit()
	{
        SDebug.Log("socket closed");

        {
            PlayerDataManager.SetRecvLoginPacket(false);

            TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
            TcpChatNetworks.Instance.Disconnect();
        }        
	}

    /// <summary>
    /// Only gaining focus is recorded; losing focus changes nothing.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if(true == focus)
        {
            m_refAnchor = true;
        }        
    }

    /// <summary>
    /// On resume, outside local tests and only after a login packet was received, event-day data is
    /// requested. A chat connection found disconnected is reopened, with the two enum states
    /// compared as ints.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        SDebug.Log("app pause:" + pause);

        // 이벤트 날짜 정보 받기
        if (pause == false)
        {
            if (!DebugForTestUI.IsLocalTest())
            {
                if (PlayerDataManager.GetRecvLoginPacket() == true)
                    HttpSendHelper.Instance.SendMsg_EventDay(false);
            }

            // Tcp chat 재접속
            if ((int)TcpChatNetworks.Instance.GetConnectState() == (int)TcpNetworks.ConnectionState.Disconnected && PlayerDataManager.GetRecvLoginPacket() == true)
            {
                SDebug.Log("tcp chat disconnect~~");
                TcpChatNetworks.Instance.InitConnect(1);
            }
        }
    }
    #endregion
}

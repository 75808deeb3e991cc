/*
 * Runs the private PvP matchmaking screen as a four-step sequence: connect, new challenger, ready
 * countdown, start battle. Each step runs as a coroutine, and a step moves on by writing the
 * static reserved step; Update notices on the next frame that it differs from the current step and
 * calls SetProcess, which starts the next coroutine. Start fills the player's own panel and hero,
 * then reserves Min to begin. The opponent's hero and panel are built only when NEWCHALLENGER
 * runs, from game player info slot 0. The back button either cancels matching over TCP or returns
 * to the lobby, and OnDestroy drops references and frees unused assets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PacketDefinesRelay;

public class PvPMatchScene : MonoBehaviour
{
    /// <summary>
    /// Min and CONNECTSERVER are both 0, so reserving Min is the same as reserving CONNECTSERVER.
    /// None (-1) is only the starting value of the current step, so the first reserved step always
    /// differs from it and gets dispatched.
    /// </summary>
    public enum eProcess
    {
        None = -1,

        Min = 0,
        
        CONNECTSERVER = 0,
        NEWCHALLENGER = 1,
        READYBATTLE = 2,
        STARTBATTLE = 3,

        Max
    }

    /// <summary>
    /// Awake, Start and the coroutines use these references without null checks, so each one must
    /// be assigned before the scene starts.
    /// </summary>
    [HideInInspector] public Camera m_UICam;
    [HideInInspector] public Camera m_WorldCam;
    [HideInInspector] public GameObject m_NoInputObj;
    [HideInInspector] public GameObject m_ScreenBG;

    [HideInInspector] public GameObject m_MyHeroDummy;
    [HideInInspector] public GameObject m_EnemyHeroDummy;
    [HideInInspector] public GameObject m_StatusTextObj;
    [HideInInspector] public UILabel m_LabelStatusText;
    [HideInInspector] public UILabel m_LabelGuildName;
    [HideInInspector] public GuildFriendMark m_GuildMark;
    [HideInInspector] public UILabel m_LabelMyGuildName;
    [HideInInspector] public GuildFriendMark m_MyGuildMark;

    [HideInInspector] public GameObject m_BackBtnObj;
    [HideInInspector] public UILabel m_LabelBackBtn;
    [HideInInspector] public GameObject m_CountObj;
    [HideInInspector] public UILabel m_LabelCount;

    [HideInInspector] public GameObject m_MyInfoObj;
    [HideInInspector] public UILabel m_LabelMyInfo_CurScore;
    [HideInInspector] public UILabel m_LabelMyInfo_CurScoreT;
    [HideInInspector] public UILabel m_LabelMyInfo_CurScoreD;

    [HideInInspector] public GameObject m_UITextureMyProfileObj;
    [HideInInspector] public UITexture m_UITextureMyInfoProfile;
    [HideInInspector] public GameObject m_MyJobProfileParentObj;
    /// <summary>
    /// Indexed directly by JobT values from Difender up to Max - 1, so the array needs at least
    /// JobT.Max entries; m_EnemyJobProfileObj follows the same rule.
    /// </summary>
    [HideInInspector] public GameObject[] m_MyJobProfileObj;

    [HideInInspector] public UISprite m_SprMyInfoPvpLv;
    [HideInInspector] public UILabel m_LabelMyInfoPvpLv;
    [HideInInspector] public UILabel m_LabelMyInfoLevel;
    [HideInInspector] public UILabel m_LabelMyInfoName;
    [HideInInspector] public UILabel m_LabelMyInfoLife;
    [HideInInspector] public UILabel m_LabelMyInfoLifeValue;
    [HideInInspector] public UILabel m_LabelMyInfoLifeValueEx;
    [HideInInspector] public UILabel m_LabelMyInfoAttack;
    [HideInInspector] public UILabel m_LabelMyInfoAttackValue;
    [HideInInspector] public UILabel m_LabelMyInfoAttackValueEx;
    [HideInInspector] public UILabel m_LabelMyInfoDefense;
    [HideInInspector] public UILabel m_LabelMyInfoDefenseValue;
    [HideInInspector] public UILabel m_LabelMyInfoDefenseValueEx;

    [HideInInspector] public GameObject m_EnemyInfoObj;
    [HideInInspector] public UILabel m_LabelEnemyInfo_CurScore;
    [HideInInspector] public UILabel m_LabelEnemyInfo_CurScoreT;
    [HideInInspector] public UILabel m_LabelEnemyInfo_CurScoreD;

    [HideInInspector] public GameObject m_UITextureEnemyProfileObj;
    [HideInInspector] public UITexture m_UITextureEnemyInfoProfile;
    [HideInInspector] public GameObject m_EnemyJobProfileParentObj;
    [HideInInspector] public GameObject[] m_EnemyJobProfileObj;

    [HideInInspector] public UISprite m_SprEnemyInfoPvpLv;
    [HideInInspector] public UILabel m_LabelEnemyInfoPvpLv;
    [HideInInspector] public UILabel m_LabelEnemyInfoLevel;
    [HideInInspector] public UILabel m_LabelEnemyInfoName;
    [HideInInspector] public UILabel m_LabelEnemyInfoLife;
    [HideInInspector] public UILabel m_LabelEnemyInfoLifeValue;
    [HideInInspector] public UILabel m_LabelEnemyInfoLifeValueEx;
    [HideInInspector] public UILabel m_LabelEnemyInfoAttack;
    [HideInInspector] public UILabel m_LabelEnemyInfoAttackValue;
    [HideInInspector] public UILabel m_LabelEnemyInfoAttackValueEx;
    [HideInInspector] public UILabel m_LabelEnemyInfoDefense;
    [HideInInspector] public UILabel m_LabelEnemyInfoDefenseValue;
    [HideInInspector] public UILabel m_LabelEnemyInfoDefenseValueEx;

    /// <summary>
    /// Update compares this value with m_ReserveProcess every frame, and SetProcess is the only
    /// place that writes it.
    /// </summary>
    private eProcess m_CurProcess = eProcess.None;

    private _BaseHero m_MyHero;
    private _BaseHero m_EnemyHero;

    private PvPMatchCamera m_Cam;

    private int m_ProcessNum = 0;

    /// <summary>
    /// Set when the app regains focus and cleared in LateUpdate after it fires the UI resize
    /// callback once.
    /// </summary>
    bool m_refAnchor = false;

    /// <summary>
    /// Becomes true once a matching request is sent or a matching connection is started. From then
    /// on PushBackBtn sends a stop request instead of leaving the scene.
    /// </summary>
    bool m_StartMatch = false;

    /// <summary>
    /// Static, so it keeps its value between scene instances and can be written by any code through
    /// ReserveProcess. Start overwrites it with Min, so a value left over from a previous visit
    /// does not carry into a new run.
    /// </summary>
    private static eProcess m_ReserveProcess = eProcess.CONNECTSERVER;

    /// <summary>
    /// Only records the next step; the step begins on the following Update. Reserving the step that
    /// is already current does nothing.
    /// </summary>
    static public void ReserveProcess(eProcess process)
    {
        m_ReserveProcess = process;
    }

    /// <summary>
    /// One-shot flag: ConnectServer reads it after its first delay and clears it, so it only
    /// affects the next connect step.
    /// </summary>
    static bool m_bReMatching = false;
    static public void SetReMatching()
    {
        m_bReMatching = true;
    }

    /// <summary>
    /// Clears every label before Start fills it. A label Start does not fill, such as the enemy
    /// panel before a challenger appears, stays empty.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelStatusText);
        UIHelper.ResetUILabelContent(m_LabelGuildName); 
        UIHelper.ResetUILabelContent(m_LabelMyGuildName); 
        UIHelper.ResetUILabelContent(m_LabelBackBtn);
        UIHelper.ResetUILabelContent(m_LabelCount);

        UIHelper.ResetUILabelContent(m_LabelMyInfo_CurScore);
        UIHelper.ResetUILabelContent(m_LabelMyInfo_CurScoreT);
        UIHelper.ResetUILabelContent(m_LabelMyInfo_CurScoreD);

        UIHelper.ResetUILabelContent(m_LabelMyInfoPvpLv);
        UIHelper.ResetUILabelContent(m_LabelMyInfoLevel);
        UIHelper.ResetUILabelContent(m_LabelMyInfoName);
        UIHelper.ResetUILabelContent(m_LabelMyInfoLife);
        UIHelper.ResetUILabelContent(m_LabelMyInfoLifeValue);
        UIHelper.ResetUILabelContent(m_LabelMyInfoLifeValueEx);
        UIHelper.ResetUILabelContent(m_LabelMyInfoAttack);
        UIHelper.ResetUILabelContent(m_LabelMyInfoAttackValue);
        UIHelper.ResetUILabelContent(m_LabelMyInfoAttackValueEx);
        UIHelper.ResetUILabelContent(m_LabelMyInfoDefense);
        UIHelper.ResetUILabelContent(m_LabelMyInfoDefenseValue);
        UIHelper.ResetUILabelContent(m_LabelMyInfoDefenseValueEx);


        UIHelper.ResetUILabelContent(m_LabelEnemyInfo_CurScore);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfo_CurScoreT);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfo_CurScoreD);

        UIHelper.ResetUILabelContent(m_LabelEnemyInfoPvpLv);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoLevel);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoName);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoLife);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoLifeValue);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoLifeValueEx);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoAttack);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoAttackValue);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoAttackValueEx);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoDefense);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoDefenseValue);
        UIHelper.ResetUILabelContent(m_LabelEnemyInfoDefenseValueEx);

        // Passes the scene name so system setup is checked even when this scene is the first one
        // loaded.
        InitScene.CheckSystemInit(Application.loadedLevelName);

        CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
    }

    /// <summary>
    /// The two loops dereference the job profile arrays, so both must be non-null here.
    /// </summary>
    void OnDestroy()
    {
        m_UICam = null;
        m_WorldCam = null;
        m_NoInputObj = null;
        m_ScreenBG = null;
        m_MyHero = null;
        m_BackBtnObj = null;
        m_LabelBackBtn = null;
        m_StatusTextObj = null;
        m_LabelStatusText = null;
        m_CountObj = null;
        m_LabelCount = null;

        m_MyInfoObj = null;
        m_LabelMyInfo_CurScore = null;
        m_LabelMyInfo_CurScoreT = null;
        m_LabelMyInfo_CurScoreD = null;

        m_UITextureMyProfileObj = null;
        m_UITextureMyInfoProfile = null;
        m_MyJobProfileParentObj = null;
        for (int i = 0; i < m_MyJobProfileObj.Length; ++i)
            m_MyJobProfileObj[i] = null;
        m_MyJobProfileObj = null;

        m_SprMyInfoPvpLv = null;
        m_LabelMyInfoPvpLv = null;
        m_LabelMyInfoLevel = null;
        m_LabelMyInfoName = null;
        m_LabelMyInfoLife = null;
        m_LabelMyInfoLifeValue = null;
        m_LabelMyInfoLifeValueEx = null;
        m_LabelMyInfoAttack = null;
        m_LabelMyInfoAttackValue = null;
        m_LabelMyInfoAttackValueEx = null;
        m_LabelMyInfoDefense = null;
        m_LabelMyInfoDefenseValue = null;
        m_LabelMyInfoDefenseValueEx = null;

        m_EnemyInfoObj = null;
        m_LabelEnemyInfo_CurScore = null;
        m_LabelEnemyInfo_CurScoreT = null;
        m_LabelEnemyInfo_CurScoreD = null;

        m_UITextureEnemyProfileObj = null;
        m_UITextureEnemyInfoProfile = null;
        m_EnemyJobProfileParentObj = null;
        for (int i = 0; i < m_EnemyJobProfileObj.Length; ++i)            
            m_EnemyJobProfileObj[i] = null;
        m_EnemyJobProfileObj = null;

        m_SprEnemyInfoPvpLv = null;
        m_LabelEnemyInfoPvpLv = null;
        m_LabelEnemyInfoLevel = null;
        m_LabelEnemyInfoName = null;
        m_LabelEnemyInfoLife = null;
        m_LabelEnemyInfoLifeValue = null;
        m_LabelEnemyInfoLifeValueEx = null;
        m_LabelEnemyInfoAttack = null;
        m_LabelEnemyInfoAttackValue = null;
        m_LabelEnemyInfoAttackValueEx = null;
        m_LabelEnemyInfoDefense = null;
        m_LabelEnemyInfoDefenseValue = null;
        m_LabelEnemyInfoDefenseValueEx = null;

        m_MyGuildMark = null;
        m_LabelMyGuildName = null;
        m_LabelGuildName = null;
        m_GuildMark = null;

        // Cleanup only runs if the system was initialised. GC.Collect runs twice with
        // WaitForPendingFinalizers in between, so objects released by finalizers are also
        // reclaimed by the second pass.
        if (InitScene.IsInit())
        {
            CleanManagers();

            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
        }
    }

    /// <summary>
    /// Must run before InitMyHero, which issues the hero through ObjectManagerInUI.
    /// </summary>
    void InitManagers()
    {
        ObjectManager.InitInLobbyScene();
        ObjectManagerInUI.Init();
        CtrlManager.Init();
    }

    /// <summary>
    /// Also cleans PartsManager, which InitManagers never sets up here.
    /// </summary>
    void CleanManagers()
    {
        CtrlManager.Clean();
        ObjectManager.Clean();
        ObjectManagerInUI.Clean();
        PartsManager.Clean();
    }

    /// <summary>
    /// Suspends until the WWW download finishes. On success the texture replaces the target's
    /// mainTexture. On error only a log line is written and the target keeps its current texture.
    /// The WWW object is disposed in both cases.
    /// </summary>
    IEnumerator LoadProfileImg(UITexture textureProfile, string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
            textureProfile.mainTexture = www.texture;
        else
            SDebug.Log("Image Load Error : " + www.error + ", path :" + url);

        www.Dispose();
        www = null;
    }

    // Use this for initialization
    void Start()
    {
        // The setup order matters. Managers must exist before the hero is issued. The camera must
        // be fetched before any step coroutine plays a camera animation. ReserveProcess comes
        // last, so the first step only starts after everything else is ready.
        UIHelper.BackInfoClear();
        
        // SetProcess later reads the game mode. With PVP_PRIVATE set here, the Min step takes the
        // ConnectServer branch unless the mode is changed in between.
        PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.PVP_PRIVATE);

        InitManagers();

        FxManager.Reset();
        SndManager.Reset();

        SndManager.InitBGM();
        SndManager.PlayBGM((int)GeneralDefine.SoundData.PvP);

        m_BackBtnObj.SetActive(true);

        UIHelper.SetContent(m_LabelBackBtn, (int)GeneralDefine.ConstStringTable.COMMON_CANCEL_BTN, false);        
        UIHelper.SetLabelContent(m_LabelMyInfo_CurScoreT, (int)GeneralDefine.ConstStringTable.COMMON_SCORE, false);
        UIHelper.SetLabelContent(m_LabelMyInfo_CurScoreD, (int)GeneralDefine.ConstStringTable.COMMON_SCORE, true);
        UIHelper.SetLabelContent(m_LabelMyInfoLife, (int)GeneralDefine.ConstStringTable.COMMMON_STATUS_MIN, false);
        UIHelper.SetLabelContent(m_LabelMyInfoAttack, (int)GeneralDefine.ConstStringTable.COMMMON_STATUS_ATT, false);
        UIHelper.SetLabelContent(m_LabelMyInfoDefense, (int)GeneralDefine.ConstStringTable.COMMMON_STATUS_DEF, false);

        UIHelper.SetLabelContent(m_LabelEnemyInfo_CurScoreT, (int)GeneralDefine.ConstStringTable.COMMON_SCORE, false);
        UIHelper.SetLabelContent(m_LabelEnemyInfo_CurScoreD, (int)GeneralDefine.ConstStringTable.COMMON_SCORE, true);
        UIHelper.SetLabelContent(m_LabelEnemyInfoLife, (int)GeneralDefine.ConstStringTable.COMMMON_STATUS_MIN, false);
        UIHelper.SetLabelContent(m_LabelEnemyInfoAttack, (int)GeneralDefine.ConstStringTable.COMMMON_STATUS_ATT, false);
        UIHelper.SetLabelContent(m_LabelEnemyInfoDefense, (int)GeneralDefine.ConstStringTable.COMMMON_STATUS_DEF, false);

        EnumDefine.JobT activeJobT = PlayerDataManager.GetActiveJobT();
        PlayerDataManager.HeroInfo info = PlayerDataManager.GetHeroInfo(activeJobT);
		
        // Shows either the downloaded profile picture or the icon for the active job, never both.
        // With profile images on and no thumbnail URL, the texture is left as it is.
        if (GeneralDefine.m_bUseProfileImg)
        {
            m_UITextureMyProfileObj.SetActive(true);
            m_MyJobProfileParentObj.SetActive(false);
            
            if (!string.IsNullOrEmpty(KakaoManager.GetMyKakaoThumbnailImg()))
                StartCoroutine(LoadProfileImg(m_UITextureMyInfoProfile, KakaoManager.GetMyKakaoThumbnailImg()));
        }
        else
        {
            m_UITextureMyProfileObj.SetActive(false);
            m_MyJobProfileParentObj.SetActive(true);
			
            if (!GeneralDefine.m_bUseProfileImg)
            {
                // Turns on only the icon whose index equals the active job and turns off every
                // other one.
                for (int i = (int)EnumDefine.JobT.Difender; i < (int)EnumDefine.JobT.Max; ++i)
                {
                    if (i == (int)activeJobT)
                        m_MyJobProfileObj[i].SetActive(true);
                    else
                        m_MyJobProfileObj[i].SetActive(false);
                }
            }
        }

        if(GeneralDefine.m_bShowPvPSprAndLabel)
        {
            // If no PvP level data is found, the sprite and label keep whatever they had from the
            // scene.
            PvpExpData epd = FileManager.findPvpExpFromId((int)(info.m_PvpLv));
            if (epd != null)
            {
                m_SprMyInfoPvpLv.spriteName = epd.SpriteName;
                UIHelper.SetContent(m_LabelMyInfoPvpLv, epd.NameID, false);
            }
        }
        else
        {
            m_SprMyInfoPvpLv.gameObject.SetActive(false);
            m_LabelMyInfoPvpLv.gameObject.SetActive(false);
        }
        

        // m_SB is a shared StringBuilder, so its Length is reset to 0 before every use. For level
        // 25 this produces "Lv 25".
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.Append("Lv ");
        GeneralDefine.m_SB.Append(info.m_Lv.ToString());
        m_LabelMyInfoLevel.text = GeneralDefine.m_SB.ToString();
        m_LabelMyInfoName.text = PlayerDataManager.GetNickName();
        UIHelper.SetLabelBaseStatus(m_LabelMyInfoLifeValue, activeJobT, EnumDefine.BaseStatT.Min, false, true);
        UIHelper.SetLabelBaseStatus(m_LabelMyInfoLifeValueEx, activeJobT, EnumDefine.BaseStatT.Min, true, true);
        UIHelper.SetLabelBaseStatus(m_LabelMyInfoAttackValue, activeJobT, EnumDefine.BaseStatT.ATT, false, true);
        UIHelper.SetLabelBaseStatus(m_LabelMyInfoAttackValueEx, activeJobT, EnumDefine.BaseStatT.ATT, true, true);
        UIHelper.SetLabelBaseStatus(m_LabelMyInfoDefenseValue, activeJobT, EnumDefine.BaseStatT.DEF, false, true);
        UIHelper.SetLabelBaseStatus(m_LabelMyInfoDefenseValueEx, activeJobT, EnumDefine.BaseStatT.DEF, true, true);

        // While the player's accumulated match count is below the placement maximum, the score
        // shows "- " with the placement notice. Otherwise it shows the current score with group
        // separators, for example 12345 as "12,345" under a culture that uses commas.
        if (PlayerDataManager.GetPvP11AcumPlayCount() < GeneralDefine.m_PvPPlacementMatchMaxCnt)
        {
            UIHelper.SetContent(m_LabelStatusText, (int)GeneralDefine.ConstStringTable.COMMON_PLACEMENTMATCH_REMAINDER_1, true);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("- ");
            m_LabelMyInfo_CurScore.text = GeneralDefine.m_SB.ToString();
        }            
        else
        {
            UIHelper.SetContent(m_LabelStatusText, (int)GeneralDefine.ConstStringTable.COMMON_COMEBACK, true);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetPvP11CurScore());
            m_LabelMyInfo_CurScore.text = GeneralDefine.m_SB.ToString();
        }

        m_StatusTextObj.SetActive(true);
        m_CountObj.SetActive(false);

        m_MyInfoObj.SetActive(true);
        m_EnemyInfoObj.SetActive(false);

        UIManager.AttachCommonUIAll(GameObject.Find("UI Root/Camera"));

        m_NoInputObj.SetActive(false);
        // Every step's camera animation goes through m_Cam, so this lookup must succeed before the
        // first step runs.
        m_Cam = ObjectManager.m_MainCamObj.GetComponent<PvPMatchCamera>();
        m_Cam.PlayCamAni("Ani_CAM_PvPMatch_001", 0.2f);


        InitMyHero();

        m_ProcessNum = 0;

        m_ScreenBG.SetActive(true);
        TweenHelper.PlayAlpha(m_ScreenBG, true, 1.0f, 1.0f, 0.0f);

        // Begins the sequence. m_CurProcess is still None, so the next Update calls
        // SetProcess(Min).
        ReserveProcess(eProcess.Min);

		UIHelper.SetBackBtnDisableCoolTime();
    }

    /// <summary>
    /// Builds the player's own hero under m_MyHeroDummy. It must run before InitEnemyHero, because
    /// the enemy's pets turn toward m_MyHero's position.
    /// </summary>
    void InitMyHero()
    {
        string nickName = PlayerDataManager.GetNickName();
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
        GameObject myHeroObj = ObjectManagerInUI.IssueHero(jobT, nickName);

        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        SetMyGuild(GuildManager.GetGuildName(), GuildManager.GetGuildEmblemLayer1(), GuildManager.GetGuildEmblemLayer2());

        // These SendMessage calls need matching methods on the hero object; Unity's default option
        // logs an error when there is no receiver.
        myHeroObj.SendMessage("Enable", Vector3.zero);
        myHeroObj.SendMessage("SetLevel", heroInfo.m_Lv);
        myHeroObj.SendMessage("ChangeHair", heroInfo.m_HairIndex);
        myHeroObj.SendMessage("ChangeFace", heroInfo.m_FaceIndex);

        CommonHelper.RefreshMyPartsInUI(nickName);

        m_MyHero = myHeroObj.GetComponent<_BaseHero>();
        m_MyHero.SetCollisionMove(false);
        m_MyHero.Look(Vector3.forward);

        // Pins the shadow to world height 0.01, just above y = 0, whatever height the hero is at.
        Vector3 shadowPos = m_MyHero.m_Shadow.transform.position;
        shadowPos.y = 0.01f;
        m_MyHero.m_Shadow.transform.position = shadowPos;

        // After reparenting, the hero's local transform is reset, so the dummy alone decides where
        // the hero stands and which way it faces.
        myHeroObj.transform.parent = m_MyHeroDummy.transform;
        myHeroObj.transform.localPosition = Vector3.zero;
        myHeroObj.transform.localRotation = Quaternion.identity;
        myHeroObj.transform.localScale = Vector3.one;

        // Equipped pets are set to Idle and face the same direction as the hero.
        if (GeneralDefine.m_bPetSystem)
        {
            PlayHelper.EquipPets_ForBattle_HeroInfo(m_MyHero, heroInfo, false, false);

            List<_BasePet> petList = m_MyHero.GetEquipedPetList();
            for (int i = 0; i < petList.Count; ++i)
            {
                petList[i].ChangeState((int)EnumDefine.PetState.Idle);
                petList[i].Look(m_MyHero.GetDirection());
            }
        }
    }

    /// <summary>
    /// Builds the opponent from game player info slot 0, which must already be filled when
    /// NEWCHALLENGER runs.
    /// </summary>
    void InitEnemyHero()
    {
        PlayerDataManager.GamePlayerInfo gamePlayerInfo = PlayerDataManager.GetGamePlayerInfo(0);
        // The account id string is only the name passed to IssueHero; the shown nickname is set
        // with SetNickName below.
        string nickName = gamePlayerInfo.m_AccountId.ToString();

        GameObject enemyHeroObj = ObjectManagerInUI.IssueHero(gamePlayerInfo.m_JobT, nickName);

        enemyHeroObj.SendMessage("Enable", Vector3.zero);
        enemyHeroObj.SendMessage("SetLevel", gamePlayerInfo.m_Lv); 
        enemyHeroObj.SendMessage("ChangeHair", gamePlayerInfo.m_HairIndex);
        enemyHeroObj.SendMessage("ChangeFace", gamePlayerInfo.m_FaceIndex);

        _BaseHero enemyHero = enemyHeroObj.GetComponent<_BaseHero>();
        enemyHero.SetNickName(gamePlayerInfo.m_NickName);
        enemyHero.SetGuildName(gamePlayerInfo.m_GuildName);
        enemyHero.SetMarkBack(gamePlayerInfo.m_GuildEmblemLayer1);
        enemyHero.SetMarkFront(gamePlayerInfo.m_GuildEmblemLayer2);

        SetGuild(gamePlayerInfo.m_GuildName, gamePlayerInfo.m_GuildEmblemLayer1, gamePlayerInfo.m_GuildEmblemLayer2);

        enemyHero.Look(-Vector3.forward);

        for (int i = 0; i < gamePlayerInfo.m_GuildSkillInfo.Count; ++i)
            enemyHero.SetGuildSkillInfo(gamePlayerInfo.m_GuildSkillInfo[i].m_Id, gamePlayerInfo.m_GuildSkillInfo[i].m_Lv);

        for (int i = 0; i < gamePlayerInfo.m_SkillInfo.Count; ++i)
            enemyHero.SetSkillInfo(gamePlayerInfo.m_SkillInfo[i].m_Id, gamePlayerInfo.m_SkillInfo[i].m_Lv);

        // Sub parts take their slot from their own GetEquip value, while the equipment and costume
        // arrays below use the array index as the slot.
        for (int i = 0; i < gamePlayerInfo.m_SubPartsInfo.Count; ++i)
            enemyHero.EquipParts(EnumDefine.ItemT.Min, gamePlayerInfo.m_SubPartsInfo[i].GetEquip(), gamePlayerInfo.m_SubPartsInfo[i]);

        for (int i = 0; i < gamePlayerInfo.m_EquipInfo.Length; ++i)
        {
            // An id of 0 marks an empty slot, which is skipped.
            if (gamePlayerInfo.m_EquipInfo[i].GetId() != 0)
                enemyHero.EquipParts(EnumDefine.ItemT.Min, (EnumDefine.ChEquipT)i, gamePlayerInfo.m_EquipInfo[i]);
        }

        for (int i = 0; i < gamePlayerInfo.m_CostumeEquipInfo.Length; ++i)
        {
            if (gamePlayerInfo.m_CostumeEquipInfo[i].GetId() != 0)
                enemyHero.EquipParts(EnumDefine.ItemT.Costume, (EnumDefine.ChEquipT)i, gamePlayerInfo.m_CostumeEquipInfo[i]);
        }

        // Runs after all skills and parts are applied, using the opponent's level.
        enemyHero.Init_HP_MP(gamePlayerInfo.m_Lv);
        PartsManager.RefreshPartsVisual(enemyHeroObj);

        // This is the same component as enemyHero; the stat labels below read it through this
        // field.
        m_EnemyHero = enemyHeroObj.GetComponent<_BaseHero>();
        m_EnemyHero.SetCollisionMove(false);

        Vector3 shadowPos = m_EnemyHero.m_Shadow.transform.position;
        shadowPos.y = 0.01f;
        m_EnemyHero.m_Shadow.transform.position = shadowPos;

        enemyHeroObj.transform.parent = m_EnemyHeroDummy.transform;
        enemyHeroObj.transform.localPosition = Vector3.zero;
        enemyHeroObj.transform.localRotation = Quaternion.identity;
        enemyHeroObj.transform.localScale = Vector3.one;

        if (GeneralDefine.m_bPetSystem)
        {
            PlayHelper.EquipPets_ForBattle_GamePlayerInfo(m_EnemyHero, gamePlayerInfo, false);

            List<_BasePet> petList = enemyHero.GetEquipedPetList();
            for (int i = 0; i < petList.Count; ++i)
            {
                petList[i].ChangeState((int)EnumDefine.PetState.Idle);
                // Enemy pets turn toward the player's hero, not the way the enemy faces.
                petList[i].Turn(m_MyHero.transform.position, 0);
            }
        }

        // The opponent enters in the Win state with win sounds, and StartBattle later switches it
        // to Battle.
        m_EnemyHero.ChangeState((int)EnumDefine.PlayerState.Win);

        SndManager.PlayHeroWinSnd(gamePlayerInfo.m_JobT);
        SndManager.PlaySnd((int)GeneralDefine.SoundData.PvPVICTORY);

        if (GeneralDefine.m_bUseProfileImg)
        {
            m_UITextureEnemyProfileObj.SetActive(true);
            m_EnemyJobProfileParentObj.SetActive(false);
            
            if (gamePlayerInfo.m_bShowProfile && !string.IsNullOrEmpty(gamePlayerInfo.m_ProfilePath))
                StartCoroutine(LoadProfileImg(m_UITextureEnemyInfoProfile, gamePlayerInfo.m_ProfilePath));
        }
        else
        {
            m_UITextureEnemyProfileObj.SetActive(false);
            m_EnemyJobProfileParentObj.SetActive(true);

            for (int i = (int)EnumDefine.JobT.Difender; i < (int)EnumDefine.JobT.Max; ++i)
            {
                if (i == (int)gamePlayerInfo.m_JobT)
                    m_EnemyJobProfileObj[i].SetActive(true);
                else
                    m_EnemyJobProfileObj[i].SetActive(false);
            }
        }

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0:n0}", gamePlayerInfo.m_PvP11CurScore);
        m_LabelEnemyInfo_CurScore.text = GeneralDefine.m_SB.ToString();

        if (GeneralDefine.m_bShowPvPSprAndLabel)
        {
            PvpExpData epd = FileManager.findPvpExpFromId((int)(gamePlayerInfo.m_PvpLevel));
            if (epd != null)
            {
                m_SprEnemyInfoPvpLv.spriteName = epd.SpriteName;
                UIHelper.SetContent(m_LabelEnemyInfoPvpLv, epd.NameID, false);
            }
        }
        else
        {
            m_SprEnemyInfoPvpLv.gameObject.SetActive(false);
            m_LabelEnemyInfoPvpLv.gameObject.SetActive(false);
        }

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.Append("Lv ");
        GeneralDefine.m_SB.Append(gamePlayerInfo.m_Lv.ToString());
        m_LabelEnemyInfoLevel.text = GeneralDefine.m_SB.ToString();
        m_LabelEnemyInfoName.text = gamePlayerInfo.m_NickName;

        // Total = base + base × percent / 100, and the bonus is shown separately. For example,
        // base MHP 1000 with 15 percent gives 150 bonus, so the labels read "1150" and "(150)".
        // The casts truncate toward zero, and the bonus label is blank when the truncated bonus is
        // 0 or less.
        float value = (float)m_EnemyHero.GetStatusBaseOrg(EnumDefine.BaseStatT.MHP);
        float ratio = ((float)m_EnemyHero.GetStatusBaseP(EnumDefine.BaseStatT.MHP, true)) / 100f;
        float valueEx = value * ratio;
        value += valueEx;
        m_LabelEnemyInfoLifeValue.text = ((int)value).ToString();

        // Comparing the truncated int with 0f works the same as the integer check used for defense
        // below.
        if ((int)valueEx > 0f)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("({0})", ((int)valueEx).ToString());
            m_LabelEnemyInfoLifeValueEx.text = GeneralDefine.m_SB.ToString();
        }
        else
            m_LabelEnemyInfoLifeValueEx.text = string.Empty;

        value = (float)m_EnemyHero.GetStatusBaseOrg(EnumDefine.BaseStatT.ATT);
        ratio = ((float)m_EnemyHero.GetStatusBaseP(EnumDefine.BaseStatT.ATT, true)) / 100f;
        valueEx = value * ratio;
        value += valueEx;
        m_LabelEnemyInfoAttackValue.text = ((int)value).ToString();

        if ((int)valueEx > 0f)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("({0})", ((int)valueEx).ToString());
            m_LabelEnemyInfoAttackValueEx.text = GeneralDefine.m_SB.ToString();
        }
        else
            m_LabelEnemyInfoAttackValueEx.text = string.Empty;

        value = (float)m_EnemyHero.GetStatusBaseOrg(EnumDefine.BaseStatT.DEF);
        ratio = ((float)m_EnemyHero.GetStatusBaseP(EnumDefine.BaseStatT.DEF, true)) / 100f;
        valueEx = value * ratio;
        value += valueEx;
        m_LabelEnemyInfoDefenseValue.text = ((int)value).ToString();

        if ((int)valueEx > 0)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("({0})", ((int)valueEx).ToString());
            m_LabelEnemyInfoDefenseValueEx.text = GeneralDefine.m_SB.ToString();
        }
        else
            m_LabelEnemyInfoDefenseValueEx.text = string.Empty;
    }

    /// <summary>
    /// Waits 2 seconds, then takes one of three paths. A rematch sends the matching request
    /// straight away. A local test jumps to NEWCHALLENGER after 3 more seconds without any server.
    /// Otherwise it opens the PvP matching connection. In the two network paths this coroutine does
    /// not advance the step, so the scene stays in CONNECTSERVER until
    /// ReserveProcess(NEWCHALLENGER) is called.
    /// </summary>
    IEnumerator ConnectServer()
    {
        yield return new WaitForSeconds(2.0f);

        if (m_bReMatching)
        {
            m_bReMatching = false;
            TcpSendHelper.Instance.sendMsg_PvPPrivateMatching(4);
            m_StartMatch = true;
        }
        else if (DebugForTestUI.IsLocalTest())
        {
            yield return new WaitForSeconds(3f);

            ReserveProcess(eProcess.NEWCHALLENGER);
        }
        else
        {
            TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.PVP_PRIVATEMATCHING, NetworkHelper.tcppvpport_, NetworkHelper.tcpippvp_, 4);
            m_StartMatch = true;
        }
    }

    /// <summary>
    /// Hides the back button, so matching can no longer be cancelled, and shows the enemy panel. It
    /// then builds the opponent, plays the second camera shot and a flash, and reserves READYBATTLE
    /// after 2 seconds.
    /// </summary>
    IEnumerator NewChallenger()
    {
        m_BackBtnObj.SetActive(false);
        m_StatusTextObj.SetActive(false);
        m_EnemyInfoObj.SetActive(true);

        InitEnemyHero();
        m_Cam.PlayCamAni("Ani_CAM_PvPMatch_002", 0.1f);

        FxManager.PlayFlashEff();
        m_StatusTextObj.SetActive(false);

        yield return new WaitForSeconds(2.0f);

        ReserveProcess(eProcess.READYBATTLE);
    }

    /// <summary>
    /// After a 1-second camera move, counts 3, 2, 1 at one-second intervals with a tick sound. It
    /// then plays the final sound, hides the counter and reserves STARTBATTLE, about 4 seconds in
    /// total.
    /// </summary>
    IEnumerator ReadyBattle()
    {
        m_Cam.PlayCamAni("Ani_CAM_PvPMatch_003", 0.1f);

        yield return new WaitForSeconds(1.0f);

        m_CountObj.SetActive(true);
        SndManager.PlaySnd((int)GeneralDefine.SoundData.COUNT1);
        m_LabelCount.text = "3";

        yield return new WaitForSeconds(1.0f);

        SndManager.PlaySnd((int)GeneralDefine.SoundData.COUNT1);
        m_LabelCount.text = "2";

        yield return new WaitForSeconds(1.0f);

        SndManager.PlaySnd((int)GeneralDefine.SoundData.COUNT1);
        m_LabelCount.text = "1";

        yield return new WaitForSeconds(1.0f);

        SndManager.PlaySnd((int)GeneralDefine.SoundData.COUNT2);

        m_CountObj.SetActive(false);

        ReserveProcess(eProcess.STARTBATTLE);
    }

    /// <summary>
    /// Resets both dummy rotations so the direction between the heroes is computed in world space,
    /// then has each hero face and move toward the other.
    /// </summary>
    IEnumerator StartBattle()
    {
        m_MyHeroDummy.transform.localRotation = Quaternion.identity;
        m_EnemyHeroDummy.transform.localRotation = Quaternion.identity;

        Vector3 dir = m_EnemyHero.transform.position - m_MyHero.transform.position;
        dir.Normalize();
        m_MyHero.Look(dir);
        m_MyHero.SetMoveDirection(dir);
        m_MyHero.ChangeState((int)EnumDefine.PlayerState.Battle);

        m_EnemyHero.Look(-dir);
        m_EnemyHero.SetMoveDirection(-dir);
        m_EnemyHero.ChangeState((int)EnumDefine.PlayerState.Battle);

        // WaitForSeconds uses scaled time, so the 0.2-second wait at half speed lasts about 0.4
        // real seconds. timeScale is restored before leaving the scene or sending the start
        // request.
        Time.timeScale = 0.5f;
        m_Cam.PlayShakeAni("Ani_CAM_ShakeZ");

        m_ScreenBG.SetActive(true);
        TweenHelper.PlayAlpha(m_ScreenBG, true, 0.2f, 0f, 1f);

        yield return new WaitForSeconds(0.2f);

        Time.timeScale = 1.0f;

        // A local test loads the PvP scene directly. Otherwise a game-start request is sent and
        // this scene waits.
        if (DebugForTestUI.IsLocalTest())
            ResetScene.LoadLevel("06_PvPScene", true);
        else
            TcpSendHelper.Instance.sendMsg_PvPGameStart((uint)PacketDefinesPvP.MatchingGameMode.PVP_PRIVATE);
    }

    /// <summary>
    /// Always applied, even with an empty name, unlike SetMyGuild.
    /// </summary>
    void SetGuild(string strname, int Mark1, int Mark2)
    {
        m_LabelGuildName.text = strname;
        m_GuildMark.SetMark(strname, Mark1, Mark2);
    }

    /// <summary>
    /// Shows the guild only when the player has joined one. In any other guild state it clears the
    /// name and sets the mark with an empty name and zero layers.
    /// </summary>
    void SetMyGuild(string strname, int Mark1, int Mark2)
    {
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            m_LabelMyGuildName.text = strname;
            m_MyGuildMark.SetMark(strname, Mark1, Mark2);
        }
        else
        {
            m_LabelMyGuildName.text = "";
            m_MyGuildMark.SetMark("", 0, 0);
        }
    }


    /// <summary>
    /// Starts the coroutine for the given step. Because Min equals CONNECTSERVER, the first branch
    /// covers both. In GVG_SIEGE mode the connect step is skipped and the challenger step is
    /// reserved for the next frame. Each call starts a new coroutine, so repeated calls with the
    /// same step would run it twice; Update only calls this when the step changes.
    /// </summary>
    public void SetProcess(eProcess process)
    {
        m_CurProcess = process;

        if (m_CurProcess == eProcess.Min)
        {
            if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.GVG_SIEGE)
                ReserveProcess(eProcess.NEWCHALLENGER);
            else
                StartCoroutine(ConnectServer());
        }
        else if (m_CurProcess == eProcess.NEWCHALLENGER)
            StartCoroutine(NewChallenger());
        else if (m_CurProcess == eProcess.READYBATTLE)
            StartCoroutine(ReadyBattle());
        else if (m_CurProcess == eProcess.STARTBATTLE)
            StartCoroutine(StartBattle());
    }

    /// <summary>
    /// Fires the resize callback once, after a focus regain, in LateUpdate rather than during the
    /// focus event itself.
    /// </summary>
    void LateUpdate()
    {
        if (m_refAnchor && UICamera.onScreenResize != null)
        {
            UICamera.onScreenResize();
            m_refAnchor = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Applies at most one step change per frame, before the per-frame manager and network
        // updates.
        if (m_CurProcess != m_ReserveProcess)
            SetProcess(m_ReserveProcess);

        switch (m_CurProcess)
        {
            case eProcess.CONNECTSERVER     :
                break;
            case eProcess.NEWCHALLENGER     :
                break;
            case eProcess.READYBATTLE       :
                break;
            case eProcess.STARTBATTLE       :
                break;
        }

        // This scene's Update drives the shared managers itself: network checks, time, touch, back
        // key, effects, sound and the TCP send and receive queues. They are only processed while
        // this scene is running.
        NetworkCheckManager.CheckUpdate();
        NetworkCheckManager.CheckTcpPartyDisconnect();

        TimeManager.Update();
        TouchManager.Update();

        UIHelper.CheckBackBtn();

        FxManager.Update(Time.deltaTime);
        SndManager.Update(Time.deltaTime);

        TcpNetworks.Instance.FlushQueue();
        TcpNetworks.Instance.Flush();
        TcpChatNetworks.Instance.FlushQueue();
    }

    /// <summary>
    /// Clears the login-received flag and closes both the game and chat connections on quit.
    /// </summary>
    void OnApplicationQuit()
    {
        SDebug.Log("socket closed");
        PlayerDataManager.SetRecvLoginPacket(false);
        TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
        TcpChatNetworks.Instance.Disconnect();
    }

    /// <summary>
    /// Once matching has started, this only sends a stop request and stays in the scene; before
    /// that it returns straight to the lobby. The button is hidden from NEWCHALLENGER onward.
    /// </summary>
    public void PushBackBtn()
    {
        if (m_StartMatch)
            TcpSendHelper.Instance.sendMsg_PvPPrivateMatchingStop(0);
        else
            ResetScene.LoadLevel("03_LobbyScene", true);
    }

    /// <summary>
    /// Only regaining focus queues the resize; losing focus does nothing.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
            m_refAnchor = true;
    }

    /// <summary>
    /// On resume, outside local test, sends the event-day request; pausing sends nothing.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (!pause && !DebugForTestUI.IsLocalTest())
        {
            HttpSendHelper.Instance.SendMsg_EventDay(false);
        }
    }
}

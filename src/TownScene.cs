/*
 * Runs the town scene as a Unity MonoBehaviour. Awake and Start reset the labels, bring up the
 * managers and common UI, build the local hero and either send an enter-town message on the live
 * socket or open a new connection. Remote players reach the scene in steps: move broadcasts queue
 * unknown account ids in m_ReqAccountIds, Update sends them as one detail request per frame, and
 * OnAddTownHero builds each reply into a hero stored in m_TownPlayers under the current user
 * limit. Popups, the training tower and the inventory sub-panel are loaded on first use through
 * ref field pairs and kept for reuse. UIManager.m_bBtnBlock and m_bTcpTownInit together gate
 * party-invite checks and leaving the town, and m_bNpcTalkMode pauses name-card culling while NPC
 * talk or the tower view owns the screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Unity drives the class through Awake, Start, Update, LateUpdate, OnDestroy and the application
/// focus, pause and quit messages. Most public On* and Push* methods are not called inside this
/// class, so other components reach the scene through them.
/// </summary>
public class TownScene : MonoBehaviour
{
    /// <summary>
    /// Set by OnApplicationFocus(true) and consumed by LateUpdate, which fires
    /// UICamera.onScreenResize once and clears the flag.
    /// </summary>
    private bool          m_refAnchor     = false;
    /// <summary>
    /// Stays false from Awake until EndTcpTownInit runs. It is one of the two conditions for the
    /// party invite check and for PushGoLobbyBtn.
    /// </summary>
    private bool          m_bTcpTownInit  = false;
    
    /// <summary>
    /// Passed with m_WorldCam to CommonHelper.SetScreenAdjust in Awake and in ShowMainUI. Its
    /// transform is also the parent for most lazily loaded popups.
    /// </summary>
    public UnityEngine.Camera m_UICam;      
    public UnityEngine.Camera m_WorldCam;   
    /// <summary>
    /// Serves as the fade layer for PlayAlpha in the tower, main UI and exit paths. It is also
    /// handed to TownStageManager.Init and to every NpcTalkUI.Init.
    /// </summary>
    public GameObject     m_ScreenBG;

    /// <summary>
    /// These menu and pad roots are switched off during NPC talk. The tower view also hides the two
    /// top menus, and ShowMainUI brings them back.
    /// </summary>
    public GameObject     m_JoyCtrlPanel;   
    public GameObject     m_TopRightMenu;   
    public GameObject     m_TopLeftMenu;  
    /// <summary>
    /// Looked up by name under "UI Root/Camera" in Start and deactivated there.
    /// GetInven_GeneralInvenUI mounts its popup on this panel's center anchor.
    /// </summary>
    private GameObject    m_InventoryUI;
    public GameObject     m_SceenRootObj;
    /// <summary>
    /// Offline, the inspector value is pushed into PlayerDataManager. Online, Start overwrites it
    /// with the active job, and LoadMyHero issues the local hero for this job.
    /// </summary>
    public EnumDefine.JobT m_JobType;
    /// <summary>
    /// Both chat UIs are registered with UIHelper in Start and unregistered with null in OnDestroy.
    /// The common chat script comes from the Base_Max common UI.
    /// </summary>
    public LineChatUI     m_LineChatUIScript;
    private ChatUI        m_CommonChatUIScript;
    /// <summary>
    /// Parent passed to ObjectManager.IssuePlayerCard for the local hero and for every remote hero
    /// added.
    /// </summary>
    public GameObject     m_PlayerCardRoot;
    public UILabel        m_LabelUserCount;
    /// <summary>
    /// Shows the zoom step as "x1", "x2" or "x3". PushCamModeBtn and OnTrainingTowerOK keep it in
    /// step with m_CamModeLevel.
    /// </summary>
    public UILabel        m_LabelCamMode;
    public UILabel        m_LabelChannel;
    /// <summary>
    /// Holds "1" from Start until OnEnterMyHero writes the channel id the server assigned.
    /// </summary>
    public UILabel        m_LabelChannelNum;
    /// <summary>
    /// Formatted by SetUserLimitLevel from text 890 and the current entry of
    /// GeneralDefine.m_TownUserLimits.
    /// </summary>
    public UILabel        m_LabelUserLimit;
    public UILabel        m_LabelPartyJoin;
    /// <summary>
    /// Enabled in Start and disabled by ExitDown so that a second exit cannot begin.
    /// </summary>
    public UIButton       m_ExitBtn;
    /// <summary>
    /// One clip array per job, added to hero animation components by ApplyHeroSocialAni. OnDestroy
    /// clears every slot and then the arrays themselves.
    /// </summary>
    public AnimationClip[] m_WRSocialAnimations;
    public AnimationClip[] m_ACSocialAnimations;
    public AnimationClip[] m_WZSocialAnimations;

    private GameObject  m_PopupFriendRecruitUISrc = null;
    private GameObject  m_PopupFriendRecruitUI    = null;
    /// <summary>
    /// Each Src/UI pair below is filled through ref parameters by UIHelper.LoadPrefab or
    /// LoadPrefabUIEx. A null UI field therefore means the popup has not been loaded yet, which
    /// OnGvGEntryRegistOK and PushGuildEntryAttend rely on.
    /// </summary>
    private GameObject  m_PartyJoinUISrc = null;
    private GameObject  m_PartyJoinUI    = null;
    private GameObject  m_NpcTalkSrc     = null;
    private GameObject  m_NpcTalkUI      = null;
    private GameObject  m_MiniFriendInfoUISrc = null;
    private GameObject  m_MiniFriendInfoUI    = null;
    private GameObject  m_PopUpItemUISrc = null;
    private GameObject  m_PopUpItemUI    = null;
    private GameObject  m_PopUpItemRuneUISrc = null;
    private GameObject  m_PopUpItemRuneUI    = null;
    private GameObject  m_PopUpChangeChanelUISrc = null;
    private GameObject  m_PopUpChangeChanelUI    = null;
    private GameObject  m_PopUpPartsResultUISrc = null;
    private GameObject  m_PopUpPartsResultUI    = null;
    private GameObject  m_TrainingTowerSelectStageUISrc = null;
    private GameObject  m_TrainingTowerSelectStageUI    = null;
    private GameObject  m_TrainingTowerStageInfoUISrc   = null;
    private GameObject  m_TrainingTowerStageInfoUI      = null;
    private GameObject  m_GetSkillInfoUISrc = null;
    private GameObject  m_GetSkillInfoUI    = null;
    private GameObject  m_Inven_GeneralInvenSrc = null;
    private GameObject  m_Inven_GeneralInvenUI  = null;
    private GameObject  m_GetButtonInfoUISrc    = null;
    private GameObject  m_GetButtonInfoUI       = null;
    private GameObject  m_PvPGuildEntryUISrc    = null;
    private GameObject  m_PvPGuildEntryUI       = null;
    private GameObject  m_PopUpPvPGuildRivalUISrc = null;
    private GameObject  m_PopUpPvPGuildRivalUI    = null;
    private GameObject  m_PopUpItemSkillInfoUISrc = null;
    private GameObject  m_PopUpItemSkillInfoUI    = null;

    /// <summary>
    /// Reference transform for the tower camera. SetTraningTopMapCamRef copies its rotation and
    /// position onto the main camera and uses its scale x as the field of view.
    /// </summary>
    public GameObject   m_RefTrainingTowerCamObj;
    /// <summary>
    /// Created on the first GetTraningTower call under m_SceenRootObj. It is shown or hidden rather
    /// than destroyed when the tower view opens and closes.
    /// </summary>
    private GameObject  m_TrainingTower = null;
    private GameObject  m_TrainingTowerSrc = null;

    /// <summary>
    /// Account ids waiting for a player-detail request. OnActionTownHeros appends without
    /// duplicates, and UpdateReqAccountIds sends and clears the list every frame that it is not
    /// empty.
    /// </summary>
    private List<uint>  m_ReqAccountIds  = new List<uint>();
    /// <summary>
    /// Scratch list used only by SetUserLimitLevel to collect the keys to evict before any entry is
    /// removed.
    /// </summary>
    private List<uint>  m_RemoveAccountIds  = new List<uint>();
    /// <summary>
    /// Remote town players keyed by account id. LoadMyHero does not add the local hero here, so the
    /// count compared against the user limit covers other players only.
    /// </summary>
    private Dictionary<uint, TownPlayerInfo> m_TownPlayers = new Dictionary<uint, TownPlayerInfo>();

    /// <summary>
    /// Shown and hidden every frame by CheckGuildPVPEntryReady, depending on guild membership and
    /// the GvG step.
    /// </summary>
    public GameObject m_GuildEntryAttendObj;
    public UILabel m_LabelGuildEntryAttendName;
    public UILabel m_LabelGuildEntryAttendToolTip;
    /// <summary>
    /// Holds 0, 1 or 2 between calls, for x1, x2 and x3. OnNpcTalkEnd uses it to pick which lens
    /// animation to restore.
    /// </summary>
    private int    m_CamModeLevel   = 0;
    /// <summary>
    /// Index into GeneralDefine.m_TownUserLimits. Start resets it to 0 and PushUserLimitBtn
    /// advances it with wrap-around.
    /// </summary>
    private int   m_UserLimitLevel  = 0;
   
    /// <summary>
    /// True during NPC talk and while the training tower is open. While set, Update skips card
    /// culling. OnNpcTalkEnd and ShowMainUI clear it.
    /// </summary>
    private bool  m_bNpcTalkMode = false;

   
    /// <summary>
    /// Both start at 0 and change only through SetPossibleChanel. PushChangeChanelBtn and
    /// ChangeChannelbyChatUI treat -1 in either as no usable range and treat the pair as an
    /// inclusive range.
    /// </summary>
    private int m_iPossibleChanelmin;
    private int m_iPossibleChanelmax;

    /// <summary>
    /// Script of the local hero, assigned through SetBaseHero inside LoadMyHero.
    /// PushGoTrainingTowerBtn and PushMiniFriendInfoBtn read it, so Start must load the hero before
    /// either can run.
    /// </summary>
    private _BaseHero m_basehero;
    private void Awake()
    {
        // Each label bound in the inspector is reset before Start writes real text into it.
        UIHelper.ResetUILabelContent(m_LabelUserCount);
        UIHelper.ResetUILabelContent(m_LabelCamMode);
        UIHelper.ResetUILabelContent(m_LabelChannel);
        UIHelper.ResetUILabelContent(m_LabelChannelNum);
        UIHelper.ResetUILabelContent(m_LabelUserLimit);
        UIHelper.ResetUILabelContent(m_LabelPartyJoin);
        UIHelper.ResetUILabelContent(m_LabelGuildEntryAttendName);
        UIHelper.ResetUILabelContent(m_LabelGuildEntryAttendToolTip);

        // Receives the name of the level currently loaded, taken from Application.loadedLevelName.
        InitScene.CheckSystemInit(Application.loadedLevelName);
        CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
        // Clearing the handshake flag here keeps party invites and the lobby exit blocked until
        // EndTcpTownInit reports the town entry complete.
        m_bTcpTownInit = false;
    }

    /// <summary>
    /// Called when the fade-in finishes. Party invites are checked only once both this and
    /// EndTcpTownInit have run; whichever comes last triggers the check.
    /// </summary>
    public void OnAlphaReady()
    {
        // Start set the block; clearing it here is what allows button input after the fade-in.
        UIManager.m_bBtnBlock = false;
        // m_bBtnBlock was just cleared, so this depends only on whether the town handshake has
        // already finished.
        if (m_bTcpTownInit && 
            !UIManager.m_bBtnBlock)
            UIHelper.CheckInviteParty();
    }
    /// <summary>
    /// Object, controller and stage managers come up in that order; TownStageManager.Init also
    /// receives this scene and the fade layer.
    /// </summary>
    private void InitManagers()
    {
        ObjectManager.InitInTown();
        CtrlManager.InitInTown();
        TownStageManager.Init(this, m_ScreenBG);
    }

    /// <summary>
    /// Tears down in the reverse order of InitManagers and also cleans PartsManager. OnDestroy
    /// calls it only when InitScene reports the system as initialised.
    /// </summary>
    private void CleanManagers()
    {
        TownStageManager.Clean();
        CtrlManager.Clean();
        ObjectManager.Clean();
        PartsManager.Clean();
    }

    /// <summary>
    /// Returns true when any of six popups is loaded and active. A popup never loaded counts as
    /// closed, and the other popups held by this class are not checked.
    /// </summary>
    public bool IsActiveSubUI()
    {
        if(m_PopUpItemUI != null)
            if(m_PopUpItemUI.activeSelf)
                return true;

        if(m_PopUpItemRuneUI != null)
            if(m_PopUpItemRuneUI.activeSelf)
                return true;

        if(m_PopUpChangeChanelUI != null)
            if(m_PopUpChangeChanelUI.activeSelf)
                return true;

        if(m_PartyJoinUI != null)
            if(m_PartyJoinUI.activeSelf)
                return true;

        if(m_NpcTalkUI != null)
            if(m_NpcTalkUI.activeSelf)
                return true;

        if(m_MiniFriendInfoUI != null)
            if(m_MiniFriendInfoUI.activeSelf)
                return true;

        return false;
    }

    //////////////////////////////////////////////////////////////////////////////

    public GameObject GetTraningTower()
    {
        // The placement runs only on first creation; later calls return the cached tower as it is.
        bool bActive = false;
        if (m_TrainingTower == null)
            bActive = true;

        // Unlike the popup getters, this uses LoadPrefab, which parents under m_SceenRootObj and
        // loads from the StageMap bundle.
        UIHelper.LoadPrefab(m_SceenRootObj.transform, ref m_TrainingTowerSrc, ref m_TrainingTower, "StageMap/", "PF_TrainingTower", "StageMap.unity3d");

        if(bActive)
        {
            // Activated briefly so the position is applied, then hidden until the tower is opened.
            m_TrainingTower.SetActive(true);
            m_TrainingTower.transform.localPosition = new Vector3(-300f, 0f, 0f);
            m_TrainingTower.SetActive(false);
        }

        return m_TrainingTower;
    }
    /// <summary>
    /// The same pattern repeats in every getter below: the load call fills the ref pair, and the
    /// method returns whatever ends up in the UI field.
    /// </summary>
    public GameObject GetButtonInfo()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_GetButtonInfoUISrc, ref m_GetButtonInfoUI, "UIs/__Basic/", 
                                    "PF_PopUp_Desc", "BasicUI.unity3d", true);
        return m_GetButtonInfoUI;
    }
    /// <summary>
    /// FindChild returns null if the anchor is missing, and reading .gameObject from it then
    /// throws.
    /// </summary>
    public GameObject GetInven_GeneralInvenUI()
    {
        // m_InventoryUI is set in Start, so this must not be called before Start.
        GameObject UI = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;

        UIHelper.LoadPrefabUIEx(UI.transform, ref m_Inven_GeneralInvenSrc, ref m_Inven_GeneralInvenUI, 
                                "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_GeneralIvenUI", "BasicUI.unity3d", true);
        return m_Inven_GeneralInvenUI;
    }
    
    public GameObject GetTrainingTowerSelectStageUI()
    {
        // Most popups hang under m_UICam's transform, so they render through the UI camera rather
        // than inside a specific panel.
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_TrainingTowerSelectStageUISrc, ref m_TrainingTowerSelectStageUI, 
                                "UIs/__Basic/__LobbySceneUI/", "PF_TrainingTowerSelectStageUI", "BasicUI.unity3d", true);
        return m_TrainingTowerSelectStageUI;
    }
    public GameObject GetPopUpItemUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpItemUISrc, ref m_PopUpItemUI, 
                                        "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_ItemUI", "BasicUI.unity3d", true);
        return m_PopUpItemUI;
    }

    public GameObject GetPopUpItemRuneUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpItemRuneUISrc, ref m_PopUpItemRuneUI, 
                                "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_ItemRuneUI", "BasicUI.unity3d", true);
        return m_PopUpItemRuneUI;
    }

    public GameObject GetPopUpChangeChanelUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpChangeChanelUISrc, ref m_PopUpChangeChanelUI, 
            "UIs/__Basic/__LobbySceneUI/", "PF_ChangeChanelUI", "BasicUI.unity3d", true);
        return m_PopUpChangeChanelUI;
    }

    public GameObject GetPopUpPartsResultUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpPartsResultUISrc, ref m_PopUpPartsResultUI, 
                                "UIs/__Basic/__LobbySceneUI/", "PF_Popup_PartsResultUI", "BasicUI.unity3d", true);
        return m_PopUpPartsResultUI;
    }

    public GameObject GetSkillInfo()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_GetSkillInfoUISrc, ref m_GetSkillInfoUI, "UIs/__Basic/", "PF_PopUp_DescSkill",
                                "BasicUI.unity3d", true);
        return m_GetSkillInfoUI;
    }
    /// <summary>
    /// PushJoinParty calls this twice in a row, once to get the component and once to activate the
    /// same field.
    /// </summary>
    public GameObject GetPartyJoin()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PartyJoinUISrc, ref m_PartyJoinUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_PartyList",
                                "BasicUI.unity3d", true);
        return m_PartyJoinUI;
    }

    public GameObject GetTrainingTowerStageInfoUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_TrainingTowerStageInfoUISrc, ref m_TrainingTowerStageInfoUI,
                                "UIs/__Basic/__LobbySceneUI/", "PF_Popup_TrainingTowerStageInfo", "BasicUI.unity3d", true);
        return m_TrainingTowerStageInfoUI;
    }
    /// <summary>
    /// IsActiveSubUI counts this popup as open, along with the item, rune, channel, party list and
    /// mini friend popups.
    /// </summary>
    public GameObject GetNpcTalkUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_NpcTalkSrc, ref m_NpcTalkUI, "UIs/__Basic/", 
            "PF_NpcTalkUI", "BasicUI.unity3d", true);
        return m_NpcTalkUI;
    }

    public GameObject GetMiniFriendInfoUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_MiniFriendInfoUISrc, ref m_MiniFriendInfoUI, "UIs/__Basic/__LobbySceneUI/",
                                "PF_Popup_MiniFriendInfoUI", "BasicUI.unity3d", true);
        return m_MiniFriendInfoUI;
    }

    public GameObject GetPvPGuildEntryUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PvPGuildEntryUISrc, ref m_PvPGuildEntryUI, "UIs/__Basic/__LobbySceneUI/__GuildUI/",
                                "PF_GvGEntry_PopupUI", "BasicUI.unity3d", true);
        return m_PvPGuildEntryUI;
    }

    public GameObject GetPopUpPvPGuildRivalUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpPvPGuildRivalUISrc, ref m_PopUpPvPGuildRivalUI, "UIs/__Basic/__LobbySceneUI/__GuildUI/",
                                "PF_GvGRival_PopupUI", "BasicUI.unity3d", true);
        return m_PopUpPvPGuildRivalUI;
    }

    public GameObject GetPopUp_ItemSkillInfoUI()
    {
        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_PopUpItemSkillInfoUISrc, ref m_PopUpItemSkillInfoUI, "UIs/__Basic/__LobbySceneUI/",
                                "PF_PopUp_ItemSkillInfoUI", "BasicUI.unity3d", true);
        return m_PopUpItemSkillInfoUI;

    }
    /// <summary>
    /// Only CheckReservedData sets this, and nothing in the class clears it. Once set, every later
    /// OnEnterMyHero in this scene instance skips moving the hero to the server position.
    /// </summary>
    bool m_bReservedPlay = false;
    /// <summary>
    /// Runs after Awake. The order matters: data and UI hookup, manager init, local hero, stage,
    /// network entry, then the reserved tower check.
    /// </summary>
    private void Start()
    {
        UIHelper.BackInfoClear();
        UIHelper.SetLabelContent(m_LabelGuildEntryAttendName, 5294, true);
        // Resets time scale so that the Time.deltaTime updates and the WaitForSeconds in ExitDown
        // run at normal speed, since both follow Time.timeScale in Unity.
        Time.timeScale = 1f;
        // Buttons stay blocked until OnAlphaReady, which also gates PushGoLobbyBtn.
        UIManager.m_bBtnBlock = true;

        // Online, the job comes from server data. Offline, the inspector value is pushed into the
        // data manager instead.
        if (NetworkHelper.bNetworkOnOff)
            m_JobType = PlayerDataManager.GetActiveJobT();
        else
            PlayerDataManager.SetActiveJobT(m_JobType);

        // Registers this scene with PlayHelper before any PlayHelper call below, such as the pet
        // equip inside LoadMyHero.
        PlayHelper.Init(this);        
        // The common UI is attached under the UI root camera. The chat component is then taken
        // from the Base_Max entry and handed to UIHelper with the line chat.
        UIManager.AttachCommonUIAll(GameObject.Find("UI Root/Camera"));
        GameObject UI                       = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
        m_CommonChatUIScript                = UI.GetComponent<ChatUI>();
        UIHelper.SetChatUI(m_CommonChatUIScript);
        UIHelper.SetLineChatUI(m_LineChatUIScript);

        // Effects and sound are reset before BGM starts, so nothing carries over from the previous
        // scene.
        FxManager.Reset();
        SndManager.Reset();
        SndManager.InitBGM();

        // Managers must exist before LoadMyHero issues hero and controller objects from them.
        InitManagers();

        // The inventory panel is looked up by name and hidden. Its reference must be set before
        // GetInven_GeneralInvenUI is used.
        m_InventoryUI = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
        m_InventoryUI.SetActive(false);
        
        // Zoom level and label are reset together so the label matches the level that OnNpcTalkEnd
        // restores.
        m_CamModeLevel          = 0;
        m_LabelCamMode.text     = "x1";
        // Players from any earlier visit are cleared before the new channel starts streaming
        // moves.
        m_TownPlayers.Clear();
        // Pending detail requests and eviction scratch ids are cleared along with the players.
        m_ReqAccountIds.Clear();
        m_RemoveAccountIds.Clear();

        ///////채널 번호 넣어주기
        m_LabelChannelNum.text = "1";
        // Uses the same text id 890 that SetUserLimitLevel formats, here set on the channel label.
        UIHelper.SetLabelContent(m_LabelChannel, 890);
        UIHelper.SetContent(m_LabelPartyJoin, 923);
        m_UserLimitLevel      = 0;
        // Level 0 is always valid as long as the limit table is not empty.
        SetUserLimitLevel(m_UserLimitLevel);
        m_bNpcTalkMode        = false;

        LoadMyHero();
        // The hero exists before the stage loads. The zone is then enabled and town battle info
        // set up.
        TownStageManager.LoadStage(1);
        TownStageManager.EnableZone();
        BattleManager.InitBattleInfo_Town();
        // Creates the Tapjoy placement named "lobby".
        TapjoyHelper.CreatePlacement("lobby");

        //Stage진입 조건이 완료된 이후에
        if (!DebugForTestUI.IsLocalTest())
        {
            // If the socket is already up, the town is entered directly; otherwise the connect is
            // made with ENTER_TOWN as its purpose.
            if (TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
            {
                // The stored channel id is cast to uint for the enter-town message. OnEnterMyHero
                // later stores the id the server actually assigned.
                TcpSendHelper.Instance.sendMsg_EnterTown((uint)PlayerDataManager.GetChanelID());
            }
            else
            {
                // Connects to the town host and port from NetworkHelper. ENTER_TOWN marks what the
                // connection is for.
                TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.ENTER_TOWN,
                                                NetworkHelper.tcpporttown_, NetworkHelper.tcpiptown_);
            }
        }

        m_ExitBtn.isEnabled = true;

        // Runs after the hero is loaded, because the reserved path calls PushGoTrainingTowerBtn,
        // which uses m_basehero.
        CheckReservedData();
        // Done last, after the reserved check, which may have switched to the tower view.
        UIHelper.SetBackBtnDisableCoolTime();
    }

    /// <summary>
    /// Reads the stage reservation from SelectStageExUI. Nothing happens unless the stage id is
    /// non-negative and the clear type is TRAINING.
    /// </summary>
    public void CheckReservedData()
    {
        int nReservedStageId = SelectStageExUI.GetReserveSelectSageId();
        EnumDefine.StageClearT nReserveStageClearT = SelectStageExUI.GetReserveStageClearT();

        // Only a reserved training stage reopens the tower. Both reserve values are reset
        // afterwards so it does not fire again on the next town entry.
        if(nReservedStageId >= 0 &&
            nReserveStageClearT == EnumDefine.StageClearT.TRAINING)
        {
            // Set before OnEnterMyHero arrives so the server spawn position does not pull the
            // camera and hero away from the tower view.
            m_bReservedPlay = true;
            PushGoTrainingTowerBtn();

            // The tower already exists because PushGoTrainingTowerBtn loaded it, so
            // GetTraningTower returns it unchanged and opens the reserved stage's info.
            GetTraningTower().SendMessage("ShowStageInfo", nReservedStageId);

            // Resetting to -1 and None makes the condition above false on the next town entry.
            SelectStageExUI.SetReserveSelectStageId(-1);
            SelectStageExUI.SetReserveStageClearT(EnumDefine.StageClearT.None);

            StageData kSD = FileManager.findStageDataFromId(nReservedStageId);
        }
    }

    /// <summary>
    /// Stores the inclusive channel range that the two channel-change entry points check against.
    /// </summary>
    public void SetPossibleChanel(int min, int max)
    {

        m_iPossibleChanelmax = max;
        m_iPossibleChanelmin = min;
    }
    /// <summary>
    /// Mirrors OnAlphaReady. If this runs first, Start's button block is still on and the invite
    /// check waits for OnAlphaReady. If it runs second, it performs the check itself.
    /// </summary>
    public void EndTcpTownInit()
    {
        m_bTcpTownInit = true;
        if (m_bTcpTownInit && !UIManager.m_bBtnBlock)
            UIHelper.CheckInviteParty();
    }

    /// <summary>
    /// The only setter of m_basehero. LoadMyHero calls it right after taking the hero script.
    /// </summary>
    public void SetBaseHero(_BaseHero hero)
    {
        m_basehero = hero;
    }
    /// <summary>
    /// Unblocks buttons, which ExitDown left blocked, and unregisters both chat UIs before dropping
    /// references.
    /// </summary>
    private void OnDestroy()
    {
        UIManager.m_bBtnBlock = false;
        UIHelper.SetChatUI(null);
        UIHelper.SetLineChatUI(null);
        // m_RemoveAccountIds is not cleared here, but it is cleared before each use in
        // SetUserLimitLevel.
        m_ReqAccountIds.Clear();
        m_TownPlayers.Clear();

        // Inspector references and loaded popups are set to null so this component holds no scene
        // objects after destruction.
        m_UICam                     = null;
        m_WorldCam                  = null;
        m_ScreenBG                  = null;
        m_NpcTalkSrc                = null;
        m_NpcTalkUI                 = null;
        m_LabelUserCount            = null;
        m_LabelCamMode              = null;
        m_LabelChannel              = null;
        m_LabelChannelNum           = null;
        m_LabelUserLimit            = null;
        m_LabelPartyJoin            = null;
        m_ExitBtn                   = null;

        // These loops throw if any of the animation arrays was left null in the inspector.
        for (int i = 0; i < m_WRSocialAnimations.Length; i++)
            m_WRSocialAnimations[i] = null;
        m_WRSocialAnimations        = null;

        for (int i = 0; i < m_ACSocialAnimations.Length; i++)
            m_ACSocialAnimations[i] = null;
        m_ACSocialAnimations        = null;

        for (int i = 0; i < m_WZSocialAnimations.Length; i++)
            m_WZSocialAnimations[i] = null;
        m_WZSocialAnimations        = null;

        m_PopupFriendRecruitUISrc   = null;
        m_PopupFriendRecruitUI      = null;
        m_PartyJoinUISrc            = null;
        m_PartyJoinUI               = null;
        m_NpcTalkSrc                = null;
        m_NpcTalkUI                 = null;
        m_MiniFriendInfoUISrc       = null;
        m_MiniFriendInfoUI          = null;
        m_PopUpItemUISrc            = null;
        m_PopUpItemUI               = null;
        m_PopUpItemRuneUISrc        = null;
        m_PopUpItemRuneUI           = null;
        m_PopUpChangeChanelUISrc    = null;
        m_PopUpChangeChanelUI       = null;
        m_PopUpPartsResultUISrc     = null;
        m_PopUpPartsResultUI        = null;
        m_TrainingTowerSelectStageUISrc = null;
        m_TrainingTowerSelectStageUI    = null;
        m_TrainingTowerStageInfoUISrc   = null;
        m_TrainingTowerStageInfoUI      = null;
        m_GetSkillInfoUISrc         = null;
        m_GetSkillInfoUI            = null;
        m_Inven_GeneralInvenSrc     = null;
        m_Inven_GeneralInvenUI      = null;
        m_GetButtonInfoUISrc        = null;
        m_GetButtonInfoUI           = null;
        m_PvPGuildEntryUISrc        = null;
        m_PvPGuildEntryUI           = null;
        m_PopUpPvPGuildRivalUISrc   = null;
        m_PopUpPvPGuildRivalUI      = null;
        m_RefTrainingTowerCamObj    = null;
        m_TrainingTower             = null;
        m_TrainingTowerSrc          = null;
        m_GuildEntryAttendObj       = null;
        m_LabelGuildEntryAttendName     = null;
        m_LabelGuildEntryAttendToolTip  = null;

        // Managers are torn down only when the system was initialised; the double GC collect also
        // releases objects freed by finalizers.
        if (InitScene.IsInit())
        {
            CleanManagers();
            // Runs after every reference above has been set to null, so these assets can be found
            // unused.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
        }
    }

    /// <summary>
    /// Builds the local hero in order: issue, appearance, names and guild, skills, parts, stats,
    /// social setup, pets, controller, card.
    /// </summary>
    private void LoadMyHero()
    {

        // Hero info is read by m_JobType, while skills and parts below use GetActiveJobT(). Start
        // makes the two agree in both the online and the offline branch.
        PlayerDataManager.HeroInfo info     = PlayerDataManager.GetHeroInfo(m_JobType);
        // The account id as a string is the key handed to ObjectManager.IssueHero, the same form
        // OnAddTownHero uses for remote players.
        string accid                        = PlayerDataManager.GetAccountID().ToString();
       
        GameObject HeroObj                  = ObjectManager.IssueHero(m_JobType,  accid);
        // Enabled at the origin. OnEnterMyHero later moves the hero to the server position unless
        // a reserved tower entry is in place.
        HeroObj.SendMessage("Enable",       Vector3.zero);
        HeroObj.SendMessage("SetLevel",     info.m_Lv);
        HeroObj.SendMessage("ChangeHair",   info.m_HairIndex);
        HeroObj.SendMessage("ChangeFace",   info.m_FaceIndex);

        _BaseHero script                    = HeroObj.GetComponent<_BaseHero>();
        SetBaseHero(script);

        // Nickname comes from player data. OnTownChat matches remote players by this kind of name.
        script.SetNickName(PlayerDataManager.GetNickName());

        //길드이름 넣어주기
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            script.SetGuildName(GuildManager.GetGuildName());
            script.SetMarkBack(GuildManager.GetGuildEmblemLayer1());
            script.SetMarkFront(GuildManager.GetGuildEmblemLayer2());

            List<GuildManager.GSkillInfo> GskillList = GuildManager.GetGuildSkillListInfo();

            for (int i = 0; i < GskillList.Count; i++)
                script.SetGuildSkillInfo(GskillList[i].m_Id, GskillList[i].m_Lv);
        }
        else
        {
            // Without guild membership the hero gets an empty guild name and -1 for both mark
            // layers.
            script.SetGuildName(string.Empty);
            script.SetMarkBack(-1);
            script.SetMarkFront(-1);
        }

        // Published as statics so that OnEnterMyHero, OnNpcTalkEnd and card culling can reach the
        // local hero through ObjectManager.
        ObjectManager.m_MyHero              = HeroObj;
        ObjectManager.m_MyHeroScript        = script;
        
        EnumDefine.JobT nActiveJobT = PlayerDataManager.GetActiveJobT();
        // Skill levels are copied onto the hero one id at a time from the active job's list.
        List<PlayerDataManager.SkillInfo> skillList = PlayerDataManager.GetHeroSkillInfoList(nActiveJobT);
        for (int i = 0; i < skillList.Count; i++)
            script.SetSkillInfo(skillList[i].m_Id, skillList[i].m_Lv);

        // Sub-parts are equipped before the fixed slots below.
        List<_BaseItem> listEquQipSubItems = ItemHelper.GetEquipedSubPartsList(nActiveJobT);
        for (int i = 0; i < listEquQipSubItems.Count; i++)
            script.EquipParts(EnumDefine.ItemT.Min, listEquQipSubItems[i].GetEquip(), listEquQipSubItems[i]);

        // The list is cleared and dropped as soon as the parts are applied.
        listEquQipSubItems.Clear();
        listEquQipSubItems = null;

        // 코스튬부터 장착시키고 장비하지 않은 곳만 장비 장착시킨다.
        script.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.Min, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.Min, EnumDefine.JobT.None));
        // The costume slots covered are Min, HM, UP, LW and BK. The equipment calls below also
        // cover FC, MAX_COSTUME, RG1 and RG2.
        script.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.HM, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.HM, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.UP, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.UP, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.LW, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.LW, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.BK, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.BK, EnumDefine.JobT.None));

        script.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.Min, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.HM, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.HM, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.FC, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.FC, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.UP, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.LW, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.BK, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.MAX_COSTUME, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.MAX_COSTUME, EnumDefine.JobT.None));

        // Both ring slots, RG1 and RG2, come last among the equipment calls.
        script.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG1, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG1, EnumDefine.JobT.None));
        script.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG2, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG2, EnumDefine.JobT.None));

        // HP and MP are set after all equipment so that equipment-derived stats are included.
        script.Init_HP_MP(info.m_Lv);
        // The parts visual is refreshed once, after every EquipParts call, rather than per slot.
        PartsManager.RefreshPartsVisual(HeroObj);
        script.SetCollisionMove(false);
        script.ApplyOptByWaitRoom();
        script.SetTrailEff();
        // Gives the hero the local account id. OnRemoveTownHero uses the same accessor to key
        // remote heroes, but the local hero is never in m_TownPlayers.
        script.SetAccountId(PlayerDataManager.GetAccountID());
        script.SetBattleId(0);
        script.EnableBlinkEyes();

        // Social faces and clips must be loaded before any social action state reaches the hero.
        ApplyHeroSocialFace(script);
        ApplyHeroSocialAni(script);

        //////////////펫 적용하는 
        if (GeneralDefine.m_bPetSystem)
            PlayHelper.EquipPets_ForBattle_HeroInfo(script, info);

        // The local hero controller uses index 0. Remote heroes use index 1 (TownUserHeroCtrl).
        GameObject CtrlObj                  = CtrlManager.IssueTownHeroCtrl(HeroObj, 0);
        // The controller is activated at once and published as CtrlManager.m_MyHeroCtrl. The NPC
        // talk handlers message it through that field.
        CtrlObj.SendMessage("SetAwake", true);
        CtrlManager.m_MyHeroCtrl            = CtrlObj;

        //플레이어 카드 생성, 
        GameObject obj      = ObjectManager.IssuePlayerCard(m_PlayerCardRoot);
        obj.SendMessage("SetHero", script);

        //UserCount
        m_LabelUserCount.text       = "User: " + ObjectManager.m_Heros.Count;
    }

    /// <summary>
    /// Loads the three social faces by name: Smile, Angry and Eye.
    /// </summary>
    private void ApplyHeroSocialFace(_BaseHero hero)
    {
        hero.LoadSocialFace("Smile");
        hero.LoadSocialFace("Angry");
        hero.LoadSocialFace("Eye");
    }

    /// <summary>
    /// Each clip is registered under its own name, so later playback by clip name finds it. A null
    /// clip in an array throws when its name is read.
    /// </summary>
    private void ApplyHeroSocialAni(_BaseHero hero)
    {
        // Jobs other than WR, AC and WZ get no social clips.
        EnumDefine.JobT jobType = hero.GetJobT();
        if (jobType == EnumDefine.JobT.WR)
        {
            for (int i = 0; i < m_WRSocialAnimations.Length; i++)
                hero.m_FBX.animation.AddClip(m_WRSocialAnimations[i], m_WRSocialAnimations[i].name);
        }
        else if (jobType == EnumDefine.JobT.AC)
        {
            for (int i = 0; i < m_ACSocialAnimations.Length; i++)
                hero.m_FBX.animation.AddClip(m_ACSocialAnimations[i], m_ACSocialAnimations[i].name);
        }
        else if (jobType == EnumDefine.JobT.WZ)
        {
            for (int i = 0; i < m_WZSocialAnimations.Length; i++)
                hero.m_FBX.animation.AddClip(m_WZSocialAnimations[i], m_WZSocialAnimations[i].name);
        }
    }

    /// <summary>
    /// The server's channel id is stored and displayed before the hero is placed.
    /// </summary>
    public void OnEnterMyHero(int townId, Vector3 pos)
    {
        PlayerDataManager.SetChanelID(townId);
        m_LabelChannelNum.text = townId.ToString();

        // 조건 완성으로 인해 예약 되어있는 경우 포스 잡아주지 않는다.
        if (m_bReservedPlay == false)
        {
            ObjectManager.m_MyHero.transform.position = pos;
            // Running camera animations are stopped before the chase target is set, so they do not
            // pull against the new position.
            ObjectManager.m_MainCamObj.SendMessage("StopAllAni");
        }
        // The camera is pointed back at the local hero here whether or not the position was
        // applied. Pet state is then refreshed for the current equipment.
        PlayHelper.SetCameraChaseTarget(ObjectManager.m_MyHero, false);
        ObjectManager.m_MyHeroScript.RefreshEquipedPetState();
    }

    /// <summary>
    /// Handles the idle, move and state lists of one broadcast chunk the same way and skips any
    /// list that is null. Known players get a reserved action, and unknown ones are queued for the
    /// next UpdateReqAccountIds.
    /// </summary>
    public void OnActionTownHeros(Packet.MoveChunkBc mc)
    {       
        // Index into the limit table. m_UserLimitLevel stays in range because PushUserLimitBtn
        // wraps it to 0.
        int userLimit               = GeneralDefine.m_TownUserLimits[m_UserLimitLevel];
        if(mc.idle != null)
        {
            for(int i = 0; i < mc.idle.Count; i++)
            {
                // Known players only get an action reserved here; their objects are built later in
                // OnAddTownHero once the detail reply arrives.
                if (m_TownPlayers.ContainsKey(mc.idle[i].acctid) == true)
                {
                    // Packet positions and directions go through PlayHelper.ConverTo before they
                    // reach the controller's action queue.
                    m_TownPlayers[mc.idle[i].acctid].m_Ctrl.ReserveTownAction(TownAction.eType.Idle,
                        PlayHelper.ConverTo(mc.idle[i].pos),
                        PlayHelper.ConverTo(mc.idle[i].dir));
                }
                else
                {
                    // Unknown senders are queued for a detail request only while below the limit.
                    // Players past the cap stay unseen until others leave or the limit rises.
                    if (m_TownPlayers.Count < userLimit)
                    {
                        // Linear Exists keeps the request list free of duplicates when one account
                        // shows up in several chunk lists of the same frame.
                        bool bReq = m_ReqAccountIds.Exists(accId => accId == mc.idle[i].acctid);
                        if (!bReq)
                            m_ReqAccountIds.Add(mc.idle[i].acctid);
                    }
                }
            }
        }
        

        // Moves become MoveTo actions with the target position and direction from the packet.
        if(mc.move != null)
        {
            for (int i = 0; i < mc.move.Count; i++)
            {
                if (m_TownPlayers.ContainsKey(mc.move[i].acctid) == true)
                {
                    m_TownPlayers[mc.move[i].acctid].m_Ctrl.ReserveTownAction(TownAction.eType.MoveTo,
                        PlayHelper.ConverTo(mc.move[i].pos),
                        PlayHelper.ConverTo(mc.move[i].dir));
                }
                else
                {
                    // The count only grows in OnAddTownHero. Example: with limit 20 and 19
                    // players, three unknown ids in one chunk are all queued, and OnAddTownHero
                    // then admits only the first reply to arrive.
                    if (m_TownPlayers.Count < userLimit)
                    {
                        bool bReq = m_ReqAccountIds.Exists(accId => accId == mc.move[i].acctid);
                        if (!bReq)
                            m_ReqAccountIds.Add(mc.move[i].acctid);
                    }
                }
            }
        }
        // State entries become SocialAction reservations that also carry the state value from the
        // packet.
        if(mc.state != null)
        {
            for(int i = 0; i < mc.state.Count; i++)
            {
                if(m_TownPlayers.ContainsKey(mc.state[i].acctid) == true)
                {
                    m_TownPlayers[mc.state[i].acctid].m_Ctrl.ReserveTownAction(TownAction.eType.SocialAction,
                        PlayHelper.ConverTo(mc.state[i].pos),
                        PlayHelper.ConverTo(mc.state[i].dir),
                        mc.state[i].state);
                }
                else
                {
                    if(m_TownPlayers.Count < userLimit)
                    {
                        bool bReq = m_ReqAccountIds.Exists(accId => accId == mc.state[i].acctid);
                        if(!bReq)
                            m_ReqAccountIds.Add(mc.state[i].acctid);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a remote hero from a detail reply. The steps mirror LoadMyHero but use only data
    /// carried in the info, with a random facing and controller index 1.
    /// </summary>
    public void OnAddTownHero(TownPlayerInfo info)
    {
        // Duplicate adds are ignored, so a repeated detail reply cannot spawn a second hero for
        // one account.
        if (m_TownPlayers.ContainsKey(info.m_AccountId) == true)
        {
            SDebug.Log("Already Exist TownPlayer: " + info.m_AccountId);
            return;
        }

        // The cap is checked again on arrival because it may have dropped since the request was
        // queued.
        if(m_TownPlayers.Count >= GeneralDefine.m_TownUserLimits[m_UserLimitLevel])
        {
            SDebug.Log("Town User Limit: " + m_TownPlayers.Count);
            return;
        }

        // The account id string keys ObjectManager.IssueHero, in the same form LoadMyHero uses.
        string accid        = info.m_AccountId.ToString();
        Vector3 pos         = info.m_Position; 

        // Default facing. The switch below always overrides it, since Random.Range(0, 4) on ints
        // yields 0 to 3.
        Vector3 lookDir     = -Vector3.forward;
        int randDir = UnityEngine.Random.Range(0, 4);
        if (randDir == 0)
            lookDir = -Vector3.forward;
        if (randDir == 1)
            lookDir = Vector3.forward;
        if (randDir == 2)
            lookDir = Vector3.left;
        if (randDir == 3)
            lookDir = Vector3.right;

        GameObject HeroObj          = ObjectManager.IssueHero(info.m_JobT, accid);
        // Enabled directly at the reported position. Local hero placement waits for OnEnterMyHero,
        // but remote heroes have no such step.
        HeroObj.SendMessage("Enable", pos);
        HeroObj.SendMessage("SetLevel", info.m_Lv);
        HeroObj.SendMessage("Look", lookDir);
        HeroObj.SendMessage("ChangeHair", info.m_HairIndex);
        HeroObj.SendMessage("ChangeFace", info.m_FaceIndex);

        _BaseHero script            = HeroObj.GetComponent<_BaseHero>();
        // The uint account id is cast to int for the hero. OnRemoveTownHero casts it back to uint
        // for the dictionary lookup.
        script.SetAccountId((int)info.m_AccountId);
        script.SetNickName(info.m_NickName);
        script.SetGuildName(info.m_GuildName);
        script.SetMarkBack(info.m_GuildEmblemLayer1);
        script.SetMarkFront(info.m_GuildEmblemLayer2);
        
        for (int i = 0; i < info.m_EquipInfo.Length; i++)
        {
            // An id of 0 marks an empty slot; the array index is cast straight to ChEquipT, so
            // slot order must follow that enum.
            if (info.m_EquipInfo[i].GetId() == 0)
                continue;

            script.EquipParts(EnumDefine.ItemT.Min, (EnumDefine.ChEquipT)i, info.m_EquipInfo[i]);
        }

        // Costume slots follow the same rule: id 0 is skipped and the array index is cast to
        // ChEquipT.
        for (int i = 0; i < info.m_CostumeEquipInfo.Length; i++)
        {
            if (info.m_CostumeEquipInfo[i].GetId() == 0)
                continue;

            script.EquipParts(EnumDefine.ItemT.Costume, (EnumDefine.ChEquipT)i, info.m_CostumeEquipInfo[i]);
        }

        // Stats are set after all parts are equipped, then the visual is refreshed once.
        script.Init_HP_MP(info.m_Lv);
        PartsManager.RefreshPartsVisual(HeroObj);

        SkinnedMeshRenderer mesh_renderer = script.m_FBX.GetComponent<SkinnedMeshRenderer>();
        // Keeps the skinned mesh bounds updating off screen, so heroes entering view are not
        // culled on stale bounds.
        mesh_renderer.updateWhenOffscreen = true;
        script.EnableBlinkEyes();

        ApplyHeroSocialFace(script);
        ApplyHeroSocialAni(script);

        // Collision movement is off, as for the local hero. Trail effects are set after the social
        // setup.
        script.SetCollisionMove(false);
        script.SetTrailEff();

        //플레이어 카드 생성, 
        GameObject obj      = ObjectManager.IssuePlayerCard(m_PlayerCardRoot);
        // The card is bound to this hero. Chat and the culling in UpdatePlayerCards reach it
        // through GetPlayerCard.
        obj.SendMessage("SetHero", script);

        //////////////펫 적용하는 
        if (GeneralDefine.m_bPetSystem)
            PlayHelper.EquipPets_InTown(script, info);

        //Enter State 강제 진입 하여 WaitState에 진입
        script.ChangeState(EnumDefine.StateT.S_Enter);
        GameObject CtrlObj          = CtrlManager.IssueTownHeroCtrl(HeroObj, 1);   
        CtrlObj.SendMessage("SetAwake", true);
        // The info keeps both the hero and its controller. The exit and chat handlers use m_Hero.
        info.m_Hero                 = script;
        // The cast assumes IssueTownHeroCtrl attaches a TownUserHeroCtrl; m_Ctrl is what
        // OnActionTownHeros uses.
        info.m_Ctrl                 = (TownUserHeroCtrl)script.GetCtrl();

        // Added last, so the player is only visible to the chunk handlers once hero and controller
        // are both set.
        m_TownPlayers.Add(info.m_AccountId, info);
    }
    
    /// <summary>
    /// Unknown ids are logged and ignored, so a repeated exit notice has no effect.
    /// </summary>
    public void OnExitTownHero(uint accId)
    {
        if (m_TownPlayers.ContainsKey(accId) == false)
        {
            SDebug.Log("Already Exit TownPlayer: " + accId);
            return;
        }            

        SDebug.Log("OnExitTownHero: " + accId);
        // Reactivated first so the exit state can play even on a hero that was hidden. Removal
        // from m_TownPlayers happens later in OnRemoveTownHero.
        m_TownPlayers[accId].m_Hero.gameObject.SetActive(true);
        // The exit state runs on the hero. The dictionary entry stays until OnRemoveTownHero
        // receives that hero.
        m_TownPlayers[accId].m_Hero.ChangeState(EnumDefine.StateT.S_Exit);
    }
    
    /// <summary>
    /// Only the dictionary entry is dropped here. SetUserLimitLevel, by contrast, also pays back
    /// the hero and pets when it evicts.
    /// </summary>
    public void OnRemoveTownHero(_BaseHero hero)
    {
        SDebug.Log("OnRemoveTownHero: " + hero.GetAccountId());
        uint accId = (uint)hero.GetAccountId();
        if (m_TownPlayers.ContainsKey(accId) == false)
        {
            SDebug.Log("Already Remove TownPlayer: " + accId);
            return;
        }

        // Account ids are stored as uint keys, but _BaseHero holds an int, so both lookups cast.
        m_TownPlayers.Remove((uint)hero.GetAccountId());
    }

    //Chat 스트링 부분 처리
    public void OnTownChat(string nickName, string msg)
    {
        TownPlayerInfo info = null;
        // Chat by nickname needs a linear scan; the first match wins if two players share a
        // nickname.
        foreach(KeyValuePair<uint, TownPlayerInfo> pair in m_TownPlayers)
        {
            TownPlayerInfo pi = pair.Value;
            if (pi.m_NickName == nickName)
            {
                info = pi;
                break;
            }
        }
        if(info == null)
        {
            SDebug.Log("Not Found TownPlayer - nick : " + nickName); 
            return;
        }

        // Chat is dropped for hidden heroes and for heroes whose card is culled by distance.
        if (info.m_Hero.gameObject.activeSelf == false)
            return;

        PlayerCard card = info.m_Hero.GetPlayerCard();
        if (card == null || card.gameObject.activeSelf == false)
            return;

        // An empty message leaves the card untouched.
        if (msg.Length > 0)
            card.SetChat(msg);
    }

    /// <summary>
    /// Same delivery as the nickname overload, but looked up by key. An unknown id returns without
    /// a log.
    /// </summary>
    public void OnTownChat(uint accId, string msg, int emoticonId)
    {
        if (m_TownPlayers.ContainsKey(accId) == false)
            return;

        if (m_TownPlayers[accId].m_Hero.gameObject.activeSelf == false)
            return;

        PlayerCard card = m_TownPlayers[accId].m_Hero.GetPlayerCard();
        if (card == null || card.gameObject.activeSelf == false)
            return;

        if(msg.Length > 0)
            card.SetChat(msg);
        // Only positive emoticon ids are shown; 0 or below means none.
        if (emoticonId > 0)
            card.SetEmoticon(emoticonId);
    }

    /// <summary>
    /// Switches to talk mode: cards are hidden, the pad and top-right menu are turned off, the hero
    /// controller is notified, and the camera moves to the NPC before the dialogue starts.
    /// </summary>
    public void OnNpcTalkStart(Npc001_Monster npc)
    {
        m_bNpcTalkMode = true;
        HideCardObjs();

        m_JoyCtrlPanel.SetActive(false);
        m_TopRightMenu.SetActive(false);
        CtrlManager.m_MyHeroCtrl.SendMessage("OnNpcTalkStart");

        // Sound 155 is also played by OnNpcTalkEnd and PushCamModeBtn.
        SndManager.PlaySnd(155);
        PlayHelper.SetCameraChaseTarget(npc.gameObject, true);
        ObjectManager.m_MainCamObj.SendMessage("PlayLensAni", "Ani_CAM_Lens_004");

        // The talk popup is loaded on first use and reused on later talks.
        GameObject UI = GetNpcTalkUI();
        UI.SetActive(true);

        NpcTalkUI talkUI = UI.GetComponent<NpcTalkUI>();
        // The NPC ids pick the dialogue; other ids get an empty Init and only Command_Talk runs.
        if(npc.GetId() == 10000)
        {
            // The last two arguments name this GameObject and OnCharSelectOK, which matches a
            // public handler further down.
            talkUI.Init(m_ScreenBG, 40000, gameObject, "OnCharSelectOK");
            talkUI.AddTalkText(40001);
            talkUI.AddTalkText(40002);
        }
        else if(npc.GetId() == 10002)
        {
            if (GeneralDefine.m_bGuildPVP)
            {
                EnumDefine.GVGStep eGVGStep = PlayerDataManager.GetGVGStep();
                if (eGVGStep == EnumDefine.GVGStep.GVG_EntryRegist)
                {
                    // In the registration step the OK and cancel buttons are wired to
                    // OnGvGEntryRegistOK and OnGvGEntryRegistCancel on this object.
                    talkUI.Init(m_ScreenBG, 40003, null, string.Empty);
                    talkUI.EnableGvGRegistBtns(gameObject, "OnGvGEntryRegistOK", gameObject, "OnGvGEntryRegistCancel");
                    talkUI.AddTalkText(40010);
                }
                else if (eGVGStep == EnumDefine.GVGStep.GVG_EntryReady)
                {
                    // In the ready step the OK callback is OnGvGEntryReadyOK. Other steps only
                    // show text with no callback.
                    talkUI.Init(m_ScreenBG, 40003, gameObject, "OnGvGEntryReadyOK");
                    talkUI.AddTalkText(40011);
                }
                else
                {
                    talkUI.Init(m_ScreenBG, 40003, null, string.Empty);
                    talkUI.AddTalkText(40009);
                }
            }
            else
            {
                talkUI.Init(m_ScreenBG, 40003, null, string.Empty);
                // Int Range excludes the upper bound, so the index is always a valid entry in the
                // text id array.
                int balloonId = UnityEngine.Random.Range(0, MonsterDefine.m_NpcLeitenTextIds.Length);
                talkUI.AddTalkText(MonsterDefine.m_NpcLeitenTextIds[balloonId]);
            }
        }
        else if(npc.GetId() == 10005)
        {
            // The OK callback OnTrainingTowerOK ends the talk and opens the tower.
            talkUI.Init(m_ScreenBG, 40007, gameObject, "OnTrainingTowerOK");
            talkUI.AddTalkText(40008);
        }

        talkUI.Command_Talk();
    }

    /// <summary>
    /// Undoes OnNpcTalkStart, but the cards hidden there are not reshown here. Once the mode flag
    /// is clear, the next Update's culling shows the cards in range again.
    /// </summary>
    public void OnNpcTalkEnd()
    {
        m_bNpcTalkMode = false;
        m_JoyCtrlPanel.SetActive(true);
        m_TopRightMenu.SetActive(true);
        CtrlManager.m_MyHeroCtrl.SendMessage("OnNpcTalkEnd");

        SndManager.PlaySnd(155);
        // The camera returns to the local hero, and the lens chosen below depends on the zoom
        // level kept through the talk.
        PlayHelper.SetCameraChaseTarget(ObjectManager.m_MyHero, true);

        // Restores the lens that matches the current zoom level: 0 is x1 (lens 003), 1 is x2, 2 is
        // x3.
        if (m_CamModeLevel == 0)
            ObjectManager.m_MainCamObj.SendMessage("PlayLensAni", "Ani_CAM_Lens_003");
        else if (m_CamModeLevel == 1)
            ObjectManager.m_MainCamObj.SendMessage("PlayLensAni", "Ani_CAM_Lens_001");
        else if (m_CamModeLevel == 2)
            ObjectManager.m_MainCamObj.SendMessage("PlayLensAni", "Ani_CAM_Lens_002");
    }

    public void OnCharSelectOK()
    {
        // Fades out and leaves for character select through ExitDown.
        StartCoroutine(ExitDown( EnumDefine.TownExitT.GoCharacterSelect) );
    }

    public void OnTrainingTowerOK()
    {
        // Zoom resets to x1 before OnNpcTalkEnd, so lens 003 is played on return.
        m_CamModeLevel = 0;
        m_LabelCamMode.text = "x1";

        OnNpcTalkEnd();
        PushGoTrainingTowerBtn();
    }

    /// <summary>
    /// The GvG step is read again when the button is pressed. If it is no longer registration, a
    /// small popup is shown instead.
    /// </summary>
    public void OnGvGEntryRegistOK()
    {
        EnumDefine.GVGStep eGVGStep = PlayerDataManager.GetGVGStep();
        if (eGVGStep == EnumDefine.GVGStep.GVG_EntryRegist)
        {
            // Loads the popup lazily on first use.
            if (m_PvPGuildEntryUI == null)
                GetPvPGuildEntryUI();
            m_PvPGuildEntryUI.SetActive(true);
            m_PvPGuildEntryUI.SendMessage("Open");
        }
        else
        {
            UIHelper.PopupUI_SmallOk(5323);
        }
    }

    public void OnGvGEntryRegistCancel()
    {
        // Only the master or sub-master may cancel, and only during the registration step.
        if (GuildManager.IsGuildMaster() || GuildManager.IsSubGuildMaster())
        {
            EnumDefine.GVGStep eGVGStep = PlayerDataManager.GetGVGStep();
            if (eGVGStep == EnumDefine.GVGStep.GVG_EntryRegist)
            {
                // The cancel request goes over HTTP with the guild id. Any reply is handled
                // outside this class.
                HttpSendHelper.Instance.SendMsg_GvGRequestCancel(GuildManager.GetGuildID()); 
            }
            else
            {
                UIHelper.PopupUI_SmallOk(5324);
            }
        }
        else
        {
            UIHelper.PopupUI_SmallOk(5326);
        }
    }

    /// <summary>
    /// Called from the ready-step dialogue. It closes the talk and then opens the rival popup when
    /// the step still matches.
    /// </summary>
    public void OnGvGEntryReadyOK()
    {
        // The talk view is closed first, whatever step the server reports.
        OnNpcTalkEnd();
        EnumDefine.GVGStep eGVGStep = PlayerDataManager.GetGVGStep();
        if (eGVGStep == EnumDefine.GVGStep.GVG_EntryReady)
        {
            PushGuildEntryAttend();
        }
        else
        {
            UIHelper.PopupUI_SmallOk(5324);
        }
    }

    /// <summary>
    /// Loads the rival popup on first use, then activates it and sends it Open.
    /// </summary>
    public void PushGuildEntryAttend()
    {
        if (m_PopUpPvPGuildRivalUI == null)
            GetPopUpPvPGuildRivalUI();
        m_PopUpPvPGuildRivalUI.SetActive(true);
        m_PopUpPvPGuildRivalUI.SendMessage("Open");
    }

    /// <summary>
    /// Only cards currently visible have their info state changed. Hidden cards are left alone.
    /// </summary>
    public void HidePlayerCardPopups()
    {
        for (int i = 0; i < ObjectManager.m_HeroScripts.Count; i++)
        {
            PlayerCard card     = ObjectManager.m_HeroScripts[i].GetPlayerCard();
            // Assumes every hero has a card; a null card here throws.
            if (card.gameObject.activeSelf)
            {
                card.m_PlayerInfo.SetInfoState(false, false);
            }
        }
    }

    /// <summary>
    /// Hides every visible hero card and every NPC card. Monsters without an Npc001_Monster
    /// component are skipped.
    /// </summary>
    private void HideCardObjs()
    {
        for (int i = 0; i < ObjectManager.m_HeroScripts.Count; i++)
        {
            PlayerCard card     = ObjectManager.m_HeroScripts[i].GetPlayerCard();
            if (card.gameObject.activeSelf)
            {
                card.Show(false);
            }
        }
        for (int i=0; i<ObjectManager.m_Monsters.Count; ++i)
        {
            Npc001_Monster npc  = ObjectManager.m_Monsters[i].GetComponent<Npc001_Monster>();
            if (npc == null)
                continue;

            NpcCard card        = npc.GetNpcCard();
            if(card.gameObject.activeSelf)
            {
                card.Show(false);
            }
        }
    }

    /// <summary>
    /// Distance from the local hero decides visibility. Show is called only when the state changes,
    /// not every frame. Example: with a range of 15, a hero at distance 15 shows its card and one
    /// at 15.1 hides it.
    /// </summary>
    private void UpdatePlayerCards(float delta)
    {
        for(int i = 0; i < ObjectManager.m_HeroScripts.Count; i++)
        {
            float dist      = PlayHelper.GetDistance(ObjectManager.m_MyHero, ObjectManager.m_HeroScripts[i].gameObject);
            PlayerCard card = ObjectManager.m_HeroScripts[i].GetPlayerCard();
            if (dist <= GeneralDefine.m_TownPlayerCardCullingRange)
            {
                if(card.gameObject.activeSelf == false)
                {
                    card.Show(true);
                }
            }
            else
            {
                if(card.gameObject.activeSelf == true)
                {
                    card.Show(false);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same culling range as player cards and skips monsters that have no Npc001_Monster.
    /// </summary>
    private void UpdateNpcCards(float delta)
    {
        for(int i = 0; i < ObjectManager.m_Monsters.Count; i++)
        {
            Npc001_Monster npc = ObjectManager.m_Monsters[i].GetComponent<Npc001_Monster>();
            if (npc == null)
                continue;

            float dist      = PlayHelper.GetDistance(ObjectManager.m_MyHero, npc.gameObject);
            NpcCard card    = npc.GetNpcCard();
            if (dist <= GeneralDefine.m_TownPlayerCardCullingRange)
            {
                if (card.gameObject.activeSelf == false)
                {
                    card.Show(true);
                }
            }
            else
            {
                if (card.gameObject.activeSelf == true)
                {
                    card.Show(false);
                }
            }
        }
    }

    /// <summary>
    /// Update calls this before the TCP flush at the end of the frame, so a batch queued in a frame
    /// goes out in that same frame.
    /// </summary>
    public void UpdateReqAccountIds(float delta)
    {
        if (m_ReqAccountIds.Count <= 0)
            return;

        // The whole batch goes out in one message each frame, then the list is cleared. An empty
        // list sends nothing.
        TcpSendHelper.Instance.sendMsg_PlayerDetail(m_ReqAccountIds);
        m_ReqAccountIds.Clear();
    }

    /// <summary>
    /// Runs after all Update calls in the frame, so the resize is seen once per focus return.
    /// </summary>
    private void LateUpdate()
    {
        // The resize is deferred to LateUpdate after focus returns so that NGUI anchors recompute
        // once.
        if(m_refAnchor == true && UICamera.onScreenResize != null)
        {
            UICamera.onScreenResize();
            m_refAnchor = false;
        }
    }

    /// <summary>
    /// Per-frame order: GvG banner, network checks, card culling, detail requests, timers and
    /// touch, back button, effects and sound, then the network flushes.
    /// </summary>
    private void Update()
    {
        CheckGuildPVPEntryReady();

        NetworkCheckManager.CheckUpdate();
        NetworkCheckManager.CheckTcpPartyDisconnect();

        // Card culling pauses while talking or in the tower, so it does not reshow cards that
        // HideCardObjs hid.
        if (m_bNpcTalkMode == false)
        {
            UpdatePlayerCards(Time.deltaTime);
            UpdateNpcCards(Time.deltaTime);
        }
        UpdateReqAccountIds(Time.deltaTime);
        TimeManager.Update();
        TouchManager.Update();  
        UIHelper.CheckBackBtn();
        FxManager.Update(Time.deltaTime);
        SndManager.Update(Time.deltaTime);

        // Outgoing sends and queues are flushed last, after this frame's game updates have queued
        // their messages.
        TcpSendHelper.Instance.CheckTimeSync();
        TcpNetworks.Instance.FlushQueue();
        TcpNetworks.Instance.Flush();
        TcpChatNetworks.Instance.FlushQueue();
    }

    /// <summary>
    /// Getting the popup twice returns the same loaded instance. The range is pushed into its
    /// ChangeChanelUI after activation.
    /// </summary>
    public void PushChangeChanelBtn()
    {
        // -1 means no channel range has been received yet, so the channel popup is refused.
        if (m_iPossibleChanelmin == -1 || m_iPossibleChanelmax == -1)
        {
            UIHelper.PopupUI_SmallOk(5171);
            return;
        }
        GetPopUpChangeChanelUI().SetActive(true);
        GetPopUpChangeChanelUI().GetComponent<ChangeChanelUI>().SetPossiblechanel(m_iPossibleChanelmin,m_iPossibleChanelmax);
    }

    /// <summary>
    /// Runs every frame. The banner shows only for a guild member during the GvG ready step, and
    /// its tooltip text is rewritten each frame while shown.
    /// </summary>
    private void CheckGuildPVPEntryReady()
    {
        bool bEntryReady    = false;
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN && PlayerDataManager.GetGVGStep() == EnumDefine.GVGStep.GVG_EntryReady)
        {
            bEntryReady     = true;
        }

        float remainTime    = PlayerDataManager.GetGVGStepRemainTime();
        // Whole seconds, used only when under a minute is left.
        int remainTime_m    = (int)remainTime;

        if(bEntryReady)
        {
            if (m_GuildEntryAttendObj.activeSelf == false)
            {
                m_GuildEntryAttendObj.SetActive(true);
            }

            // Example: 125 seconds remaining shows 2 minutes; 45.7 shows 45 seconds; below 1 uses
            // its own text.
            if(remainTime >= 60f)
            {
                int m = (int)(remainTime / 60f);
                UIHelper.SetContentArgs(m_LabelGuildEntryAttendToolTip, 5295, false, m);
            }
            else
            {
                if(remainTime >= 1f)
                {
                    UIHelper.SetContentArgs(m_LabelGuildEntryAttendToolTip, 5296, false, remainTime_m);
                }
                else
                {
                    UIHelper.SetContentArgs(m_LabelGuildEntryAttendToolTip, 5322, false, remainTime_m);
                }
            }
        }
        else
        {
            if(m_GuildEntryAttendObj.activeSelf)
            {
                m_GuildEntryAttendObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The login flag is cleared before both sockets close, which also stops OnApplicationPause
    /// from reconnecting later.
    /// </summary>
    private void OnApplicationQuit()
    {
        SDebug.Log("socket closed");
        PlayerDataManager.SetRecvLoginPacket(false);
        TcpNetworks.Instance.Disconnect();
        TcpChatNetworks.Instance.Disconnect();
    }

    /// <summary>
    /// Only regaining focus sets the flag. Losing focus does nothing here.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if(focus)
            m_refAnchor = true;
    }

    /// <summary>
    /// Acts only on resume. It refreshes event data and reconnects the chat socket and the town
    /// socket, each only when that socket is disconnected and login was received.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        SDebug.Log("app pause:" + pause);
        if(pause == false)
        {
            // Reconnects happen only after a login packet, so a pause before login does not open
            // sockets.
            if(!DebugForTestUI.IsLocalTest() && PlayerDataManager.GetRecvLoginPacket())
                HttpSendHelper.Instance.SendMsg_EventDay(false);

            if(TcpChatNetworks.Instance.GetConnectState() == TcpChatNetworks.ConnectionState.Disconnected && 
                PlayerDataManager.GetRecvLoginPacket()==true)
            {
                SDebug.Log("tcp chat disconnect~~");
                TcpChatNetworks.Instance.InitConnect(1);
            }

            if(TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Disconnected && 
                PlayerDataManager.GetRecvLoginPacket()==true)
            {
               SDebug.Log("tcp chat disconnect~~");
                // The town socket reconnects with the same ENTER_TOWN purpose, host and port that
                // Start uses.
                TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.ENTER_TOWN,
                                                NetworkHelper.tcpporttown_, NetworkHelper.tcpiptown_);
            }
        }
    }

    /// <summary>
    /// Opens the mini friend popup, binds the local hero into the info, then reapplies skills,
    /// parts and stats onto m_basehero in the same order as LoadMyHero.
    /// </summary>
    public void PushMiniFriendInfoBtn(FriendUnitInfo info)
    {
        GetMiniFriendInfoUI().SetActive(true);
       
        // The local hero's equipment and skills are reapplied below, so the popup reflects the
        // current gear.
        info.basehero = m_basehero;
        GetMiniFriendInfoUI().GetComponent<MiniFriendInfoUI>().SetEquipInventoy(info);

        // Hero info is used here only for the level passed to Init_HP_MP at the end.
        PlayerDataManager.HeroInfo hi = PlayerDataManager.GetHeroInfo(m_JobType);

        //스킬적용
        EnumDefine.JobT nActiveJobT = PlayerDataManager.GetActiveJobT();
        List<PlayerDataManager.SkillInfo> skillList = PlayerDataManager.GetHeroSkillInfoList(nActiveJobT);
        for (int i = 0; i < skillList.Count; ++i)
            m_basehero.SetSkillInfo(skillList[i].m_Id, skillList[i].m_Lv);

        List<_BaseItem> listEquQipSubItems = ItemHelper.GetEquipedSubPartsList(nActiveJobT);
        for (int i = 0; i < listEquQipSubItems.Count; i++)
            m_basehero.EquipParts(EnumDefine.ItemT.Min, listEquQipSubItems[i].GetEquip(), listEquQipSubItems[i]);

        listEquQipSubItems.Clear();
        listEquQipSubItems = null;

        m_basehero.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.Min, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.Min, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.HM, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.HM, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.UP, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.UP, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.LW, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.LW, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.BK, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.BK, EnumDefine.JobT.None));

        m_basehero.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.Min, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.HM, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.HM, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.FC, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.FC, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.UP, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.LW, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.BK, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.MAX_COSTUME, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.MAX_COSTUME, EnumDefine.JobT.None));

        m_basehero.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG1, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG1, EnumDefine.JobT.None));
        m_basehero.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG2, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG2, EnumDefine.JobT.None));
        // Stats come after all equipment and the visual refresh comes last, as in LoadMyHero.
        m_basehero.Init_HP_MP(hi.m_Lv);
        PartsManager.RefreshPartsVisual(ObjectManager.m_MyHero);
    }

    /// <summary>
    /// Sets the popup to no game mode and to TOWN join type before activating it.
    /// </summary>
    public void PushJoinParty()
    {
        PopupPartyJoinUI script = GetPartyJoin().GetComponent<PopupPartyJoinUI>();
        script.SetCategory(EnumDefine.GameModeT.None);
        script.SetPartyJoinType(EnumDefine.PartyJoinT.TOWN);
        GetPartyJoin().SetActive(true);
    }

    //로비씨 씬으로 이동한다.
    public void PushGoLobbyBtn()
    {
        // Exit is allowed only after the town handshake and once buttons are unblocked.
        if (m_bTcpTownInit && !UIManager.m_bBtnBlock)
            UIHelper.PopupUI_SmallSell(5233, LobbyscQuit, null, true);
    }

    /// <summary>
    /// Passed as the confirm callback of the popup in PushGoLobbyBtn. It starts ExitDown with
    /// TownExitT.Min.
    /// </summary>
    public void LobbyscQuit()
    {
        StartCoroutine(ExitDown(EnumDefine.TownExitT.Min));
    }

    /// <summary>
    /// Leaves the town toward GvG ready through the same fade and exit path.
    /// </summary>
    public void MoveGvGReady()
    {
        StartCoroutine(ExitDown(EnumDefine.TownExitT.GoGvGReady));
    }

    /// <summary>
    /// Opens the tower view: social loops stop, cards hide, the camera switches to town mode, the
    /// map and pad go away, then the tower and its stage select appear. ShowMainUI undoes these
    /// steps.
    /// </summary>
    public void PushGoTrainingTowerBtn()
    {
        // Social loops stop before the tower view, and card culling is suspended through
        // m_bNpcTalkMode.
        m_basehero.TownSocialLoop_Exit();
        m_bNpcTalkMode = true;
        HideCardObjs();

        // The back button is disabled for 0.5 seconds while the view changes.
        TimeManager.DeactiveBackBtn(0.5f);
        ObjectManager.m_MainCamObj.SendMessage("SetTownMode", true);

        // The zone is found by name on every call. If it is missing, the map toggle is skipped.
        GameObject TownZone = GameObject.Find("PF_Zone_Town_1");
        if (TownZone != null)
            TownZone.SendMessage("SetShowMap", false);

        UIHelper.SetActiveControlPad(false);
        AllHideSubUI();

        GetTraningTower().SetActive(true);
        // Called with false, so the camera jumps straight to the reference position without a
        // tween.
        SetTraningTopMapCamRef(false);

        GetTrainingTowerSelectStageUI().SetActive(true);
    }

    /// <summary>
    /// Hides only the two top menus. ShowMainUI turns both back on.
    /// </summary>
    public void AllHideSubUI()
    {
        m_TopRightMenu.SetActive(false);
        m_TopLeftMenu.SetActive(false);
    }

    /// <summary>
    /// The two branches differ only in duration, 0.3 or 0.05 seconds. Both notify the tower's
    /// OnFinishedMoveCam when done. Example: a camera at (0, 5, -10) and a target at z 20 tweens to
    /// (0, 5, 20).
    /// </summary>
    public void SetTrainingTowerCamRef(GameObject ObjMove, bool bMoveAni = true)
    {
        Vector3 tempV = ObjectManager.m_MainCamObj.transform.localPosition;
        // Only depth moves to the target; camera x and y are kept.
        tempV.z = ObjMove.transform.position.z;

        if (bMoveAni)
        {
            TweenPosition mTween = TweenPosition.Begin(ObjectManager.m_MainCamObj, 0.3f, tempV);
            mTween.method = UITweener.Method.EaseIn;
            mTween.eventReceiver = GetTraningTower();
            mTween.callWhenFinished = "OnFinishedMoveCam";
        }
        else
        {

            TweenPosition mTween = TweenPosition.Begin(ObjectManager.m_MainCamObj, 0.05f, tempV);
            mTween.method = UITweener.Method.EaseIn;
            mTween.eventReceiver = GetTraningTower();
            mTween.callWhenFinished = "OnFinishedMoveCam";
        }
    }

    /// <summary>
    /// Copies the reference rotation and field of view first, fades the screen layer, then moves
    /// the camera by tween or directly, and finally shows the tower and sends it SetInfo.
    /// </summary>
    private void SetTraningTopMapCamRef(bool bMoveAni)            //탑 이동 버튼을 누른다
    {
        ObjectManager.m_MainCamObj.transform.localRotation = m_RefTrainingTowerCamObj.transform.localRotation;
        // The reference object's scale x carries the field of view value.
        UnityEngine.Camera.main.fieldOfView = m_RefTrainingTowerCamObj.transform.localScale.x;


        m_ScreenBG.SetActive(true);
        // Uses the same fade call as ShowMainUI.
        TweenHelper.PlayAlpha(m_ScreenBG, true, 3.3f, 1.2f, 0f);

        if (bMoveAni)
        {       
            TweenPosition mTween = TweenPosition.Begin(ObjectManager.m_MainCamObj, 0.3f, m_RefTrainingTowerCamObj.transform.position);
            mTween.method = UITweener.Method.EaseIn;
            mTween.eventReceiver = GetTrainingTowerSelectStageUI();
            // With the tween, the stage select UI receives OnFinishedWorldCam when the camera
            // arrives.
            mTween.callWhenFinished = "OnFinishedWorldCam";
        }
        else
        {
            ObjectManager.m_MainCamObj.transform.localPosition = m_RefTrainingTowerCamObj.transform.localPosition;
        }

        // The tower already exists at this point, since PushGoTrainingTowerBtn creates it first.
        if(m_TrainingTower == null)
            GetTraningTower();

        m_TrainingTower.SetActive(true);
        m_TrainingTower.SendMessage("SetInfo");
    }

    /// <summary>
    /// Leaves the tower view: fade, camera out of town mode, talk mode cleared so culling resumes,
    /// pad and map restored, screen adjust reapplied, tower UI and tower hidden, top menus shown.
    /// </summary>
    public void ShowMainUI()
    {
        m_ScreenBG.SetActive(true);
        TweenHelper.PlayAlpha(m_ScreenBG, true, 3.3f, 1.2f, 0f);

        ObjectManager.m_MainCamObj.SendMessage("SetTownMode", false);

        m_bNpcTalkMode = false;
        UIHelper.SetActiveControlPad(true);
        UIHelper.BackInfoClear();

        GameObject TownZone = GameObject.Find("PF_Zone_Town_1");
        if (TownZone != null)
            TownZone.SendMessage("SetShowMap", true);

        CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
        GetTrainingTowerSelectStageUI().SetActive(false);
        GetTraningTower().SetActive(false);

        m_TopRightMenu.SetActive(true);
        m_TopLeftMenu.SetActive(true);
    }

    /// <summary>
    /// Shared exit path for every TownExitT value. It blocks input, shows the wait window, stops
    /// music, fades out, waits 1.5 seconds, then sends ExitTown or, in local test, loads the target
    /// scene.
    /// </summary>
    private IEnumerator ExitDown(EnumDefine.TownExitT exitT)
    {
        // The exit button and all buttons are disabled so a second exit cannot start while the
        // fade runs.
        m_ExitBtn.isEnabled = false;
        UIManager.m_bBtnBlock = true;

        UIHelper.ShowWaitWnd(true);
        SndManager.PlaySnd(35);
        SndManager.StopBGM();

        if (exitT == EnumDefine.TownExitT.GoGvGReady)
            UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 5319, 0f);

        // This GameObject is passed to the fade as its last argument.
        TweenHelper.PlayAlpha(m_ScreenBG, false, 1.5f, 1f, 0f, gameObject);
        // Waits for the 1.5 second fade before leaving. Online, the scene change is left to the
        // server reply to ExitTown.
        yield return new WaitForSeconds(1.5f);

        if (exitT == EnumDefine.TownExitT.GoCharacterSelect)
        {
            // The character select process is reserved before leaving, in both online and local
            // test modes.
            CharacterSelectScene.ReserveProcess(CharacterSelectScene.eProcess.Min);

            if (!DebugForTestUI.IsLocalTest())
                TcpSendHelper.Instance.sendMsg_ExitTown(exitT);
            else
                ResetScene.LoadLevel("09_CharacterSelectScene");
        }
        else if (exitT == EnumDefine.TownExitT.Min)
        {
            // TownExitT.Min is the lobby exit. Local test loads the lobby scene directly.
            if(!DebugForTestUI.IsLocalTest())
                TcpSendHelper.Instance.sendMsg_ExitTown(exitT);
            else
                ResetScene.LoadLevel("03_LobbyScene");
        }
        else if (exitT == EnumDefine.TownExitT.GoGvGReady)
        {
            if (!DebugForTestUI.IsLocalTest())
                TcpSendHelper.Instance.sendMsg_ExitTown(exitT);
            else
                ResetScene.LoadLevel("10_GVGReadyScene", false);
        }
    }

    /// <summary>
    /// Example: at level 2, a press raises it to 3, plays lens 003, sets the label to x1 and stores
    /// 0, so the next press gives x2 again.
    /// </summary>
    public void PushCamModeBtn()
    {
        // Cycles 1, 2, 3, then back to 0. Level 3 plays the x1 lens and is stored as 0.
        m_CamModeLevel++;
        SndManager.PlaySnd(155);
        if (m_CamModeLevel == 1)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayLensAni", "Ani_CAM_Lens_001");
            m_LabelCamMode.text = "x2";
        }
        else if (m_CamModeLevel == 2)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayLensAni", "Ani_CAM_Lens_002");
            m_LabelCamMode.text = "x3";
        }
        else if (m_CamModeLevel == 3)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayLensAni", "Ani_CAM_Lens_003");
            m_LabelCamMode.text = "x1";
        }

        if(m_CamModeLevel >= 3)
            m_CamModeLevel = 0;
    }

    /// <summary>
    /// Updates the limit label and evicts players above the new limit. Raising the limit adds no
    /// one at once; new players come in through later move chunks.
    /// </summary>
    private void SetUserLimitLevel(int lv)
    {
        // Out-of-range levels leave the label and the player set unchanged.
        if (lv >= GeneralDefine.m_TownUserLimits.Length)
            return;

        TextData text_data  = FileManager.findTextDataFromId(890);
        if(text_data != null)
        {
            // GeneralDefine.m_SB is a shared StringBuilder, so its length is reset to 0 before
            // formatting.
            GeneralDefine.m_SB.Length   = 0;
            GeneralDefine.m_SB.AppendFormat(text_data.desc, GeneralDefine.m_TownUserLimits[lv]);
            m_LabelUserLimit.text       = GeneralDefine.m_SB.ToString();
        }

        // Reads m_UserLimitLevel, not lv; the only callers pass m_UserLimitLevel, so both agree.
        // If lv is out of range the early return above skips the label and the trimming.
        int userLimit = GeneralDefine.m_TownUserLimits[m_UserLimitLevel];
        if (m_TownPlayers.Count > userLimit)
        {
            // Example: limit 30 with 42 players gives removeCount 12. The first 12 keys in
            // enumeration order are dropped, with no preference by distance.
            int removeCount = m_TownPlayers.Count - userLimit;
            m_RemoveAccountIds.Clear();
            // Keys are copied into m_RemoveAccountIds first because removing from m_TownPlayers
            // while enumerating it would break the foreach.
            foreach (KeyValuePair<uint, TownPlayerInfo> pair in m_TownPlayers)
            {
                m_RemoveAccountIds.Add(pair.Key);
                if (m_RemoveAccountIds.Count >= removeCount)
                    break;
            }

            for (int i = 0; i < m_RemoveAccountIds.Count; i++)
            {
                uint accId = (uint)m_RemoveAccountIds[i];
                // The hero is kept before the entry is removed so its pets can still be returned
                // to the pool afterwards.
                _BaseHero hero = m_TownPlayers[accId].m_Hero;
                // The hero object is paid back to ObjectManager under its id before the entry is
                // removed.
                ObjectManager.PayBackHero(m_TownPlayers[accId].m_Hero.GetId(), m_TownPlayers[accId].m_Hero.gameObject);
                m_TownPlayers.Remove(accId);

                //펫도 같이 빼기
                if (GeneralDefine.m_bPetSystem)
                {
                    List<_BasePet> listEquipedPet = hero.GetEquipedPetList();
                    for (int j = 0; j < listEquipedPet.Count; ++j)
                        ObjectManager.PayBackPet(listEquipedPet[j].GetId(), listEquipedPet[j].GetGrade(), listEquipedPet[j].gameObject);
                }

            }
        }
    }

    /// <summary>
    /// Example: with three limit entries, a press at level 2 gives 3, which wraps to 0, and the
    /// smallest-index limit applies again.
    /// </summary>
    public void PushUserLimitBtn()
    {
        m_UserLimitLevel++;
        // Wraps to 0 after the last entry, so the level is always a valid index.
        if (m_UserLimitLevel >= GeneralDefine.m_TownUserLimits.Length)
            m_UserLimitLevel = 0;

        SetUserLimitLevel(m_UserLimitLevel);
        SndManager.PlaySnd(26);
    }

    /// <summary>
    /// Checks in order: no range available, same channel as now, outside the inclusive range.
    /// Example: with range 1 to 10 on channel 3, asking for 3 shows 5170, 11 shows 5178 with 10,
    /// and 7 sends the change.
    /// </summary>
    public void ChangeChannelbyChatUI(int changeTownID)
    {
        if (m_iPossibleChanelmin == -1 || m_iPossibleChanelmax == -1)
        {
            UIHelper.PopupUI_SmallOk(5171);
            return;
        }

        //자기 채널 체크
        int myChanelID      = PlayerDataManager.GetChanelID();
        if(changeTownID == myChanelID)
        {
            UIHelper.PopupUI_SmallOk(5170);
            return;
        }
        // The range is inclusive at both ends; the error text shows only the maximum.
        if(changeTownID< m_iPossibleChanelmin || changeTownID>m_iPossibleChanelmax)
        {
            UIHelper.PopupUI_SmallOk(5178, null, m_iPossibleChanelmax);
            return;
        }

        // Only a valid request reaches the server. The scene does not change here; the response is
        // handled elsewhere.
        TcpSendHelper.Instance.sendMsg_ChangeTown((uint)changeTownID);
    }
}

/*
 * Drives the guild-siege menu: it shows a countdown and a status message for the current siege
 * state, and opens the ready, progress or ranking screen. SetInfo must run first, because it loads
 * and hides the three sub-screens that the Recv methods later switch on. Each Push or GoTo handler
 * either fills GvGSiegeManager with sample data in local test mode and calls the matching Recv
 * method directly, or sends an HTTP request. A Recv method shows its sub-screen, hands it this
 * menu's object and deactivates the menu. RefreshLabel runs on Start, on every OnEnable and on
 * every frame while the menu is active.
 */
using UnityEngine;
using System;
using System.Text;

public class GvGSiegeMenuUI : MonoBehaviour
{
    public UILabel m_LabelUITitle = null;
    public UILabel m_LabelBackBtn = null;
    public UILabel m_LabelSiegeGuildInfo = null;
    public UILabel m_LabelSiegeGuildInfoDesc = null;
    public UILabel m_LabelSiegeReadyNPlay = null;
    public UILabel m_LabelSiegeReadyNPlayDesc = null;
    public UILabel m_LabelSiegeReadyEnterBtn = null;
    public UILabel m_LabelSiegePlayEnterBtn = null;

    /// <summary>
    /// Sprite that shows one of two state icons; RefreshLabel sets it on each call.
    /// </summary>
    public UISprite m_SiegeStateSpr = null;

    /// <summary>
    /// Reused on every refresh for the zero-padded minute and second text: each use clears it with
    /// Length = 0 and then appends.
    /// </summary>
    StringBuilder m_MinSB = new StringBuilder();
    StringBuilder m_SecSB = new StringBuilder();

    /// <summary>
    /// Each sub-screen has a Src and an instance reference that the loader fills by ref; after
    /// SetInfo only the instance reference is kept.
    /// </summary>
    GameObject m_SiegeReadyUISrc = null;
    GameObject m_SiegeReadyUI = null;

    GameObject m_SiegePlayUISrc = null;
    GameObject m_SiegePlayUI = null;

    GameObject m_SiegeRewardPageUISrc = null;
    GameObject m_SiegeRewardPageUI = null;

    /// <summary>
    /// Must be called before any Recv method, since those dereference the three instance objects
    /// and would throw on null.
    /// </summary>
    public void SetInfo()
    {
        // The handler is passed as a method-name string, so renaming PushBackBtn must be matched
        // here.
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");

        // All three screens are parented under the same camera transform, which is looked up by
        // path once per load.
        UIHelper.LoadPrefabUIEx(GameObject.Find("UI Root/Camera").transform, ref m_SiegeReadyUISrc, ref m_SiegeReadyUI, "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/", "PF_GvG_Siege_ReadyUI", "BasicUI.unity3d", true);
        UIHelper.LoadPrefabUIEx(GameObject.Find("UI Root/Camera").transform, ref m_SiegePlayUISrc, ref m_SiegePlayUI, "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/", "PF_GvG_Siege_ProgressUI", "BasicUI.unity3d", true);
        UIHelper.LoadPrefabUIEx(GameObject.Find("UI Root/Camera").transform, ref m_SiegeRewardPageUISrc, ref m_SiegeRewardPageUI, "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/", "PF_GvG_Siege_ClosingUI", "BasicUI.unity3d", true);

        // The sub-screens start hidden; the Recv methods turn each one on when its data is ready.
        m_SiegeReadyUI.SetActive(false);
        m_SiegePlayUI.SetActive(false);
        m_SiegeRewardPageUI.SetActive(false);

        // Only the Src references are dropped here; the instances stay in use for the rest of this
        // object's life.
        m_SiegeReadyUISrc = null;
        m_SiegePlayUISrc = null;
        m_SiegeRewardPageUISrc = null;
    }

    /// <summary>
    /// Clears label text before Start fills it, so no prefab text shows on the first frame.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelUITitle);
        UIHelper.ResetUILabelContent(m_LabelBackBtn);
        UIHelper.ResetUILabelContent(m_LabelSiegeGuildInfo);
        UIHelper.ResetUILabelContent(m_LabelSiegeGuildInfoDesc);
        UIHelper.ResetUILabelContent(m_LabelSiegeReadyNPlay);
        UIHelper.ResetUILabelContent(m_LabelSiegeReadyNPlayDesc);
        UIHelper.ResetUILabelContent(m_LabelSiegeReadyEnterBtn);
        UIHelper.ResetUILabelContent(m_LabelSiegePlayEnterBtn);
    }

    // Use this for initialization
    void Start()
    {
        // Where a heading and a description share one message id, they differ only in the boolean
        // argument passed with it.
        UIHelper.SetLabelContent(m_LabelUITitle, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MENU_TITLE, false);
        UIHelper.SetLabelContent(m_LabelBackBtn, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_BACK_BTN, false);
        UIHelper.SetLabelContent(m_LabelSiegeGuildInfo, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MENU_MYINFO, false);
        UIHelper.SetLabelContent(m_LabelSiegeGuildInfoDesc, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MENU_MYINFO, true);
        UIHelper.SetLabelContent(m_LabelSiegeReadyEnterBtn, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_BACK_BTN, true);
        UIHelper.SetLabelContent(m_LabelSiegePlayEnterBtn, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_BACK_BTN, true);

        // The first refresh runs here; OnEnable repeats it whenever the menu is shown again after
        // a sub-screen hid it.
        RefreshLabel();
    }

    void OnEnable()
    {
        RefreshLabel();
    }

    /// <summary>
    /// Splits the manager's remaining time into parts, then picks the message for the current state
    /// and the icon for whether the state is Progress. Worked example: 90061 s gives a remainder of
    /// 3661 after whole days, then hour 1.0169, then remainder 61, minute 1.0167, then remainder 1
    /// second, which is shown as hour 1, "01" and "01".
    /// </summary>
    public void RefreshLabel()
    {
        float remainSec = GvGSiegeManager.GetStateRemainTime();
        // The day share is removed before the hours are computed, so the hour value passed on
        // stays below 24.
        float m_Day = remainSec / 86400f;
        remainSec = remainSec % 86400f;
        float m_Hour = remainSec / 3600f;
        remainSec = remainSec % 3600f;
        float m_Min = remainSec / 60f;
        remainSec = remainSec % 60f;

        // Minutes below 10 get a leading zero, so 7.9 minutes prints as "07" once truncated to
        // int.
        if (m_Min < 10)
        {
            m_MinSB.Length = 0;
            m_MinSB.AppendFormat("0{0}", (int)m_Min);
        }
        else
        {
            m_MinSB.Length = 0;
            m_MinSB.Append((int)m_Min);
        }

        // Seconds use the same padding rule, so 5.6 seconds prints as "05".
        float sec = remainSec;
        if (sec < 10)
        {
            m_SecSB.Length = 0;
            m_SecSB.AppendFormat("0{0}", (int)sec);
        }
        else
        {
            m_SecSB.Length = 0;
            m_SecSB.Append((int)sec);
        }

        // Only the Ready and Progress states pass the hour, minute and second values into their
        // description; the other states use fixed text.
        if (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Ready)
        {
            UIHelper.SetLabelContent(m_LabelSiegeReadyNPlay, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_READY, false);
            UIHelper.SetContentArgs(m_LabelSiegeReadyNPlayDesc, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_READY, true, (int)m_Hour, m_MinSB, m_SecSB);
        }
        else if (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Progress)
        {
            UIHelper.SetLabelContent(m_LabelSiegeReadyNPlay, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_SIEGE, false);
            UIHelper.SetContentArgs(m_LabelSiegeReadyNPlayDesc, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_SIEGE, true, (int)m_Hour, m_MinSB, m_SecSB);
        }
        else if (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Match)
        {
            UIHelper.SetLabelContent(m_LabelSiegeReadyNPlay, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MATCH, false);
            UIHelper.SetLabelContent(m_LabelSiegeReadyNPlayDesc, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MATCH, true);            
        }
        else if ((GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.DailyRecipt) || (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.MonthlyRecipt))
        {
            // The daily and monthly receipt states share one message pair.
            UIHelper.SetLabelContent(m_LabelSiegeReadyNPlay, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MENU_CLOSED, false);
            UIHelper.SetLabelContent(m_LabelSiegeReadyNPlayDesc, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MENU_CLOSED, true);
        }
        else
        {
            // Any state not listed above falls back to this message pair.
            UIHelper.SetLabelContent(m_LabelSiegeReadyNPlay, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MENU_NON_STATE, false);
            UIHelper.SetLabelContent(m_LabelSiegeReadyNPlayDesc, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MENU_NON_STATE, true);
        }

        // The sprite is assigned only when its name differs, so a refresh on every frame leaves an
        // unchanged sprite alone.
        if (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Progress)
        {
            if (m_SiegeStateSpr.spriteName != "UI_Lobby_068")
                m_SiegeStateSpr.spriteName = "UI_Lobby_068";
        }
        else
        {
            if (m_SiegeStateSpr.spriteName != "UI_Lobby_067")
                m_SiegeStateSpr.spriteName = "UI_Lobby_067";
        }
    }

    /// <summary>
    /// Drops every serialized and cached reference, including the two StringBuilders, when the
    /// object is destroyed.
    /// </summary>
    void OnDestroy()
    {        
        m_LabelUITitle = null;
        m_LabelBackBtn = null;
        m_LabelSiegeGuildInfo = null;
        m_LabelSiegeGuildInfoDesc = null;
        m_LabelSiegeReadyNPlay = null;
        m_LabelSiegeReadyNPlayDesc = null;
        m_LabelSiegeReadyEnterBtn = null;
        m_LabelSiegePlayEnterBtn = null;

        m_SiegeStateSpr = null;

        m_SiegeReadyUISrc = null;
        m_SiegeReadyUI = null;
        m_SiegePlayUISrc = null;
        m_SiegePlayUI = null;

        m_SiegeRewardPageUISrc = null;
        m_SiegeRewardPageUI = null;

        m_MinSB = null;
        m_SecSB = null;
    }

    /// <summary>
    /// Reached from PushSiegeReaydNProgerss only in the Ready state.
    /// </summary>
    void GoToSiegeReadyEnterUI()
    {
        // Local test mode builds a sample guild with three squads and shows the ready screen
        // without a server round trip.
        if(DebugForTestUI.IsLocalTest())
        {
            GvGSiegeManager.SiegeGuildInfo a_SiegeGuildInfo = new GvGSiegeManager.SiegeGuildInfo();
            a_SiegeGuildInfo.Init();
            
            a_SiegeGuildInfo.m_GuildId = 1234;
            a_SiegeGuildInfo.m_GuildLv = 10;
            a_SiegeGuildInfo.m_GuildName = "스노우팝콘";	
            a_SiegeGuildInfo.m_GuildMark1 = 0;
            a_SiegeGuildInfo.m_GuildMark2 = 0;
            a_SiegeGuildInfo.m_SiegePoint = 12345;
            a_SiegeGuildInfo.m_DailyBattleCnt = 36;
            a_SiegeGuildInfo.m_SiegeRanking = 1;
            a_SiegeGuildInfo.m_SiegeWinCnt = 30;
            a_SiegeGuildInfo.m_SiegeLoseCnt = 2;
            a_SiegeGuildInfo.m_SiegeDrawCnt = 0;
            a_SiegeGuildInfo.m_SiegeHonerPt = 30000;


            // Squad slots 0 to 2 are checked for null before use, so a missing squad is skipped
            // instead of throwing.
            for(int j =0; j < 3; ++j)
            {
                if(a_SiegeGuildInfo.GetSquadInfo(j) != null)
                {
                    a_SiegeGuildInfo.GetSquadInfo(j).SetFormationIdx(0);
                    a_SiegeGuildInfo.GetSquadInfo(j).SetAdditionalIdx(0);
                
                    for(int i = 0; i < a_SiegeGuildInfo.GetSquadInfo(j).GetDefenderCount(); ++i)
                    {
                        // The int overload of Random.Range excludes its upper bound, so this
                        // argument is 0 or 1 for each defender.
                        a_SiegeGuildInfo.GetSquadInfo(j).SetDefender(i, true, "f_Mydefender", 10, 1, UnityEngine.Random.Range(0, 2), 2, false);
                    }
                }
            }
            

            // The sample data has to be in GvGSiegeManager before RecvSiegeReadyInfo opens the
            // screen that reads it.
            GvGSiegeManager.SetMySiegeGuildInfo(a_SiegeGuildInfo);            
            RecvSiegeReadyInfo();
        }
        else
        {
            // With fewer members than the configured minimum, a popup is shown and no request is
            // sent.
            if (GuildManager.GetCurMemberNum() < GeneralDefine.m_GvGSiegeMemberMin)
            {
                UIHelper.PopupUI_SmallOk((int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MENU_NOTENOUGH_MEMBER, null);
            }
            else
            {
                // The request path ends here; opening the ready screen is left to
                // RecvSiegeReadyInfo.
                HttpSendHelper.Instance.SendMsg_GvGSiegeReadyInfo(GuildManager.GetGuildID());
            }
        }
    }

    /// <summary>
    /// Shows the ready screen, sets it up, passes this menu as its parent, then hides the menu.
    /// Hiding stops Update from refreshing until OnEnable runs again.
    /// </summary>
    public void RecvSiegeReadyInfo()
    {
        m_SiegeReadyUI.SetActive(true);

        GvGSiegeReadyUI a_ReadyComp = m_SiegeReadyUI.GetComponent<GvGSiegeReadyUI>();
        if (a_ReadyComp != null)
        {
            a_ReadyComp.SetInfo();
            a_ReadyComp.SetParent(gameObject);
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reached only in the Progress state; it needs both the enemy guild and the own guild data.
    /// </summary>
    void GoToSiegePlayEnterUI()
    {

        if (DebugForTestUI.IsLocalTest())
        {
            GvGSiegeManager.SiegeGuildInfo a_EnemySiegeGuildInfo = new GvGSiegeManager.SiegeGuildInfo();
            a_EnemySiegeGuildInfo.Init();

            a_EnemySiegeGuildInfo.m_GuildId = 1234;
            a_EnemySiegeGuildInfo.m_GuildLv = 10;
            a_EnemySiegeGuildInfo.m_GuildName = "스노우팝콘2";
            a_EnemySiegeGuildInfo.m_GuildMark1 = 3;
            a_EnemySiegeGuildInfo.m_GuildMark2 = 3;
            a_EnemySiegeGuildInfo.m_SiegePoint = 12345;
            a_EnemySiegeGuildInfo.m_DailyBattleCnt = 36;
            a_EnemySiegeGuildInfo.m_SiegeRanking = 1;
            a_EnemySiegeGuildInfo.m_SiegeWinCnt = 30;
            a_EnemySiegeGuildInfo.m_SiegeLoseCnt = 2;
            a_EnemySiegeGuildInfo.m_SiegeDrawCnt = 0;

            for (int j = 0; j < 3; ++j)
            {
                if (a_EnemySiegeGuildInfo.GetSquadInfo(j) != null)
                {
                    // Unlike the ready sample, each squad here uses its own index j as the
                    // formation and additional index.
                    a_EnemySiegeGuildInfo.GetSquadInfo(j).SetFormationIdx(j);
                    a_EnemySiegeGuildInfo.GetSquadInfo(j).SetAdditionalIdx(j);

                    for (int i = 0; i < a_EnemySiegeGuildInfo.GetSquadInfo(j).GetDefenderCount(); ++i)
                    {
                        a_EnemySiegeGuildInfo.GetSquadInfo(j).SetDefender(i, true, "f_ENdefender", 10, 1, UnityEngine.Random.Range(0, 2), 2, false);
                    }
                }
            }

            // The enemy data is stored before the own data, and both are set before
            // RecvSiegePlayinfo opens the progress screen.
            GvGSiegeManager.SetEnemySiegeGuildInfo(a_EnemySiegeGuildInfo);

            GvGSiegeManager.SiegeGuildInfo a_MySiegeGuildInfo = new GvGSiegeManager.SiegeGuildInfo();
            a_MySiegeGuildInfo.Init();

            a_MySiegeGuildInfo.m_GuildId = 1234;
            a_MySiegeGuildInfo.m_GuildLv = 10;
            a_MySiegeGuildInfo.m_GuildName = "스노우팝콘";	
            a_MySiegeGuildInfo.m_GuildMark1 = 0;
            a_MySiegeGuildInfo.m_GuildMark2 = 0;
            a_MySiegeGuildInfo.m_SiegePoint = 12345;
            a_MySiegeGuildInfo.m_DailyBattleCnt = 36;
            a_MySiegeGuildInfo.m_SiegeRanking = 1;
            a_MySiegeGuildInfo.m_SiegeWinCnt = 30;
            a_MySiegeGuildInfo.m_SiegeLoseCnt = 2;
            a_MySiegeGuildInfo.m_SiegeDrawCnt = 0;

            for (int j = 0; j < 3; ++j)
            {
                if (a_MySiegeGuildInfo.GetSquadInfo(j) != null)
                {
                    a_MySiegeGuildInfo.GetSquadInfo(j).SetFormationIdx(j);
                    a_MySiegeGuildInfo.GetSquadInfo(j).SetAdditionalIdx(j);

                    for (int i = 0; i < a_MySiegeGuildInfo.GetSquadInfo(j).GetDefenderCount(); ++i)
                    {
                        a_MySiegeGuildInfo.GetSquadInfo(j).SetDefender(i, true, "f_MYdefender", 10, 1, UnityEngine.Random.Range(0, 2), 2, false);
                    }
                }
            }

            GvGSiegeManager.SetMySiegeGuildInfo(a_MySiegeGuildInfo);

            RecvSiegePlayinfo();
        }
        else
        {
            if (GuildManager.GetCurMemberNum() < GeneralDefine.m_GvGSiegeMemberMin)
            {
                UIHelper.PopupUI_SmallOk((int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MENU_NOTENOUGH_MEMBER, null);
            }
            else if(GvGSiegeManager.GetEnemyGuildId() < 1)
            {
                UIHelper.PopupUI_SmallOk((int)StringHelper.BASIC_MESSAGE.GVGSIEGE_PLAY_NONE_ENEMY, null);
            }
            else
            {
                HttpSendHelper.Instance.SendMsg_GvGSiegeSituationInfo(GuildManager.GetGuildID(), GvGSiegeManager.GetEnemyGuildId());
            }
        }        
    }

    /// <summary>
    /// Same sequence as RecvSiegeReadyInfo, applied to the progress screen.
    /// </summary>
    public void RecvSiegePlayinfo()
    {
        m_SiegePlayUI.SetActive(true);
        GvGSiegePlayUI a_PlayComp = m_SiegePlayUI.GetComponent<GvGSiegePlayUI>();
        if (a_PlayComp != null)
        {
            a_PlayComp.SetInfo();
            a_PlayComp.SetParent(gameObject);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// In any state other than Ready or Progress the button does nothing.
    /// </summary>
    public void PushSiegeReaydNProgerss()
    {
        if(GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Ready)
        {
            GoToSiegeReadyEnterUI();
        }
        else if (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Progress)
        {
            GoToSiegePlayEnterUI();
        }
    }

    /// <summary>
    /// Local test mode shows the ranking screen with fixed values; otherwise a rank request is sent
    /// for the guild.
    /// </summary>
    public void PushSiegeRewardPageBtn()
    {
        if (DebugForTestUI.IsLocalTest())
        {
            GvGSiegeManager.SiegeGuildInfo a_SiegeGuildInfo = new GvGSiegeManager.SiegeGuildInfo();
            a_SiegeGuildInfo.Init();

            a_SiegeGuildInfo.m_GuildId = 1234;
            a_SiegeGuildInfo.m_GuildLv = 10;
            a_SiegeGuildInfo.m_GuildName = "스노우팝콘";
            a_SiegeGuildInfo.m_GuildMark1 = 0;
            a_SiegeGuildInfo.m_GuildMark2 = 0;
            a_SiegeGuildInfo.m_SiegePoint = 12345;
            a_SiegeGuildInfo.m_DailyBattleCnt = 36;
            a_SiegeGuildInfo.m_SiegeRanking = 1;
            a_SiegeGuildInfo.m_SiegeWinCnt = 30;
            a_SiegeGuildInfo.m_SiegeLoseCnt = 2;
            a_SiegeGuildInfo.m_SiegeDrawCnt = 0;
            
            for (int j = 0; j < 3; ++j)
            {
                if (a_SiegeGuildInfo.GetSquadInfo(j) != null)
                {                 
                    for (int i = 0; i < a_SiegeGuildInfo.GetSquadInfo(j).GetDefenderCount(); ++i)
                    {
                        a_SiegeGuildInfo.GetSquadInfo(j).SetDefender(i, true, "f_MYdefender", 10, 1, UnityEngine.Random.Range(0, 2), 2, false);
                    }
                }
            }


            GvGSiegeManager.SetMySiegeGuildInfo(a_SiegeGuildInfo);


            m_SiegeRewardPageUI.SetActive(true);
            GvGSiegeGuildInfoUI a_CloseComp = m_SiegeRewardPageUI.GetComponent<GvGSiegeGuildInfoUI>();
            if (a_CloseComp != null)
            {
                // The fixed arguments follow RecvSiegeRankInfo's order: points, rank, wins,
                // losses, draws.
                a_CloseComp.SetInfo(10000, 1, 3, 2, 1);
                a_CloseComp.SetParent(gameObject);
            }
            gameObject.SetActive(false);
        }
        else
        {
            // A guild ID of 0 sends no request, so the button has no visible effect.
            if (GuildManager.GetGuildID() != 0)
            {
                HttpSendHelper.Instance.SendMsg_GvGSiegeRankInfoReq(GuildManager.GetGuildID());
            }
        }
    }

    /// <summary>
    /// Forwards the received points, rank and win, loss and draw counts to the ranking screen, then
    /// hides this menu.
    /// </summary>
    public void RecvSiegeRankInfo(int mySpt, int myRank, int winCnt, int LoseCnt, int DrawCnt)
    {
        m_SiegeRewardPageUI.SetActive(true);
        GvGSiegeGuildInfoUI a_InfoComp = m_SiegeRewardPageUI.GetComponent<GvGSiegeGuildInfoUI>();
        if (a_InfoComp != null)
        {
            a_InfoComp.SetInfo(mySpt, myRank, winCnt, LoseCnt, DrawCnt);
            a_InfoComp.SetParent(gameObject);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes this menu's back-button entry, asks the lobby object to show its main UI if the
    /// object is found, then hides this menu.
    /// </summary>
    public void PushBackBtn()
    {
        UIHelper.BackRemove();
        
        GameObject a_LobbyScene = GameObject.Find("_LobbyScene");
        if (a_LobbyScene != null)
        {
            // SendMessage with default options requires a ShowMainUI receiver on that object.
            a_LobbyScene.SendMessage("ShowMainUI");
        }

        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the countdown live on every frame while this menu is active.
        RefreshLabel();
    }
}

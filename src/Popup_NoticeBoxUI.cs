/*
 * Shows a lobby popup of event buttons, each of which closes the popup and then opens another
 * panel. The targets are the lobby's challenge-mode UI, an external page or the shared notice web
 * view, a daily-event prefab loaded under the UI camera, the time-event notice, or the
 * achieve-step event panel. SetInfo registers the popup for back-button handling, recomputes the
 * button flags, copies them onto the buttons' enabled states, and refreshes the achieve-step
 * new-mark. Only the challenge-mode flag varies, following a season event. The new-mark and the
 * achieve-step panel both key on MissionT.NORMAL_MISSION_MAX.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_NoticeBoxUI : MonoBehaviour
{
    /// <summary>
    /// Its transform is the parent under which PushDailyEvent loads the daily-event prefab.
    /// </summary>
    public GameObject m_UICam;

    public UILabel m_LabelNoticeBtn;
    public UILabel m_LabelDailyEventBtn;
    public UILabel m_LabelChallangeModeEventBtn;
    public UILabel m_LabelTimeEventBtn;
    public UILabel m_LabelAchieveStepEventBtn_01;

    public UIButton m_NoticeBtn;
    public UIButton m_DailyEventBtn;
    public UIButton m_ChallangeModeEventBtn;
    public UIButton m_TimeEventBtn;
    public UIButton m_AchieveStepEventBtn_01;

    public GameObject m_NewIconInAchieveStepEventObj_01;

    /// <summary>
    /// Both start null and are passed by reference to UIHelper.LoadPrefabUIEx, which fills them in;
    /// they are kept between button presses.
    /// </summary>
    private GameObject m_DailyEventUISrc = null;
    private GameObject m_DailyEventUI = null;

    /// <summary>
    /// These are only defaults; SetButtonFlags rewrites all five on each SetInfo call.
    /// </summary>
    private bool m_bNoticeBtnFlag = true;
    private bool m_bDailyEventBtnFlag = true;
    private bool m_bChallangeModeEventBtnFlag = false;
    private bool m_bEtcEventBtnFlag = true;
    private bool m_bAchieveStepEventBtn_01 = true;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelNoticeBtn);
        UIHelper.ResetUILabelContent(m_LabelDailyEventBtn);
        UIHelper.ResetUILabelContent(m_LabelChallangeModeEventBtn);
        UIHelper.ResetUILabelContent(m_LabelTimeEventBtn);
        UIHelper.ResetUILabelContent(m_LabelAchieveStepEventBtn_01);
        // Stays disabled from Awake until SetBtn enables it while the challenge-mode season event
        // is on.
        m_ChallangeModeEventBtn.isEnabled = false;
    }

    void SetInfo()
    {
        // The method name is passed as a string, so renaming PushCloseBtn must be mirrored here.
        UIHelper.SetObjForBackBtn(null, null , gameObject, "PushCloseBtn");
        // The flags must be written before SetBtn reads them.
        SetButtonFlags();
        SetBtn();

        RefreshNewMarkAchieveStepEventObj_01();
    }

    /// <summary>
    /// Shows the icon when any mission of type NORMAL_MISSION_MAX is complete with its reward not
    /// yet taken, stopping at the first match; an empty list or no match hides it. This method is
    /// public, so it can be called again after rewards change.
    /// </summary>
    public void RefreshNewMarkAchieveStepEventObj_01()
    {
        bool bNewFlag = false;
        List<PlayerDataManager.MissionInfo> missionList = PlayerDataManager.GetMissionList();
        for (int i = 0; i < missionList.Count; ++i)
        {
            if (missionList[i].missionT == EnumDefine.MissionT.NORMAL_MISSION_MAX)
            {
                if (missionList[i].bComplete &&
                    !missionList[i].bGetReward)
                {
                    bNewFlag = true;
                    break;
                }
            }
        }

        if (bNewFlag)
        {
            m_NewIconInAchieveStepEventObj_01.SetActive(true);
        }
        else
        {
            m_NewIconInAchieveStepEventObj_01.SetActive(false);
        }
    }

    void OnDestroy()
    {
        m_LabelNoticeBtn          = null;
        m_LabelDailyEventBtn      = null;
        m_LabelChallangeModeEventBtn = null;
        m_LabelTimeEventBtn       = null;
        m_LabelAchieveStepEventBtn_01 = null;

        m_NoticeBtn               = null;
        m_DailyEventBtn           = null;
        m_ChallangeModeEventBtn      = null;
        m_TimeEventBtn            = null;
        m_AchieveStepEventBtn_01 = null;

        m_NewIconInAchieveStepEventObj_01 = null;

        m_DailyEventUISrc         = null;
        m_DailyEventUI            = null;
    }

    void Start()
    {
        // Fills the labels Awake cleared; id 5475 is also the first id PushAchieveStepEventBtn_01
        // passes to that panel.
        UIHelper.SetLabelContent(m_LabelNoticeBtn, 430, true);
        UIHelper.SetLabelContent(m_LabelDailyEventBtn, 5413, true);
        UIHelper.SetLabelContent(m_LabelChallangeModeEventBtn, 680, false);
        UIHelper.SetLabelContent(m_LabelTimeEventBtn, 5414, true);
        UIHelper.SetLabelContent(m_LabelAchieveStepEventBtn_01, 5475, false);
    }

    public void PushChallengeModeBtn()
    {
        // Closing first pops this popup off the back stack before the next panel is shown.
        PushCloseBtn();

        GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
        if (lobbySceneObj != null)
        {
            LobbyScene lobbyScene = lobbySceneObj.GetComponent<LobbyScene>();
            if (lobbyScene != null)
            {
                GameObject challengeModeUI = lobbyScene.GetChallengeModeUI();
                challengeModeUI.SetActive(true);
            }
        }        
    }

    public void PushCafeEventPage()
    {
        PushCloseBtn();
        // With m_EventBtnT at 0 the page opens through Application.OpenURL; with UseNotice it
        // loads in the shared notice popup; any other value only closes this popup.
        if (GeneralDefine.m_EventBtnT == 0)
        {
            Application.OpenURL(GeneralDefine.m_CafeEventURL);
        }
        else if (GeneralDefine.m_EventBtnT == EnumDefine.EventBtnT.UseNotice)
        {
            GameObject noticeUIObj_01 = UIManager.GetCommonUI(UIManager.CommonUI.NoticeUI);
            if (noticeUIObj_01 != null)
            {
                noticeUIObj_01.SetActive(true);
                Popup_NoticeUI eventUI = noticeUIObj_01.GetComponent<Popup_NoticeUI>() as Popup_NoticeUI;
                if (eventUI != null)
                { 
               	    // path2 is empty, and the callback is null so nothing runs when the notice
               	    // closes.
               	    eventUI.SetInfo(-16, true, NetworkHelper.GetGameNewsUrl(), string.Empty, null);
                }
            }
        }
    }

    public void PushDailyEvent()
    {
        PushCloseBtn();

        UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_DailyEventUISrc, ref m_DailyEventUI,
                                "UIs/__Basic/__LobbySceneUI/", "PF_DailyEvent_UI", "BasicUI.unity3d", true);
        // If loading fails the field stays null and nothing opens, though this popup is already
        // closed.
        if (m_DailyEventUI != null)
        {
            m_DailyEventUI.SetActive(true);
            // SendMessage calls SetListInfo on every script on the loaded object.
            m_DailyEventUI.SendMessage("SetListInfo");
        }
    }

    public void PushTimeEventBtn()
    {
        PushCloseBtn();
        GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
        // The ternary avoids calling GetComponent when the lobby object is not found.
        LobbyScene lobbyScene = lobbySceneObj != null ? lobbySceneObj.GetComponent<LobbyScene>() : null;
        if (lobbySceneObj != null && lobbyScene != null)
        {
            GameObject popTimeEvntNoticeunTemp = lobbyScene.GetPopUpTimeEventNoticeUI();
            if (popTimeEvntNoticeunTemp != null)
            {
                popTimeEvntNoticeunTemp.SetActive(true);
                popTimeEvntNoticeunTemp.SendMessage("SetInfo");
            }
        }
    }

    public void PushAchieveStepEventBtn_01()
    {
        PushCloseBtn();

        GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
        LobbyScene lobbyScene = lobbySceneObj != null ? lobbySceneObj.GetComponent<LobbyScene>() : null;
        if (lobbySceneObj != null && lobbyScene != null)
        {
            GameObject popAchieveStepEventUITemp = lobbyScene.GetPopupAchieveStepEventUI();
            if (popAchieveStepEventUITemp != null)
            {
                popAchieveStepEventUITemp.SetActive(true);

                AchieveStepEventUI ptr = popAchieveStepEventUITemp.GetComponent<AchieveStepEventUI>();
                // Uses the same mission type that RefreshNewMarkAchieveStepEventObj_01 checks.
                ptr.SetInfo(EnumDefine.MissionT.NORMAL_MISSION_MAX, 5475, false, 5476, false);
            }
        }
    }

    /// <summary>
    /// Everything except the challenge-mode button is always enabled; that one follows
    /// IsOnSeasonEvent for EVENT_CHALLENGEMODE_01.
    /// </summary>
    void SetButtonFlags()
    {
        m_bNoticeBtnFlag = true;
        m_bDailyEventBtnFlag = true;
        if(PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.EVENT_CHALLENGEMODE_01))
        {
            m_bChallangeModeEventBtnFlag = true;

        }
        else
        {
            m_bChallangeModeEventBtnFlag = false;
        }
        m_bEtcEventBtnFlag = true;
        m_bAchieveStepEventBtn_01 = true;
    }

    /// <summary>
    /// Copies each flag onto its button; m_bEtcEventBtnFlag governs the time-event button.
    /// </summary>
    void SetBtn()
    {
        if (m_bNoticeBtnFlag == true)
        {
            m_NoticeBtn.isEnabled = true;
        }
        else
        {
            m_NoticeBtn.isEnabled = false;
        }

        if (m_bDailyEventBtnFlag == true)
        {
            m_DailyEventBtn.isEnabled = true;
        }
        else
        {
            m_DailyEventBtn.isEnabled = false;
        }

        if (m_bChallangeModeEventBtnFlag == true)
        {
            m_ChallangeModeEventBtn.isEnabled = true;
        }
        else
        {
            m_ChallangeModeEventBtn.isEnabled = false;
        }

        if (m_bEtcEventBtnFlag == true)
        {
            m_TimeEventBtn.isEnabled = true;
        }
        else
        {
            m_TimeEventBtn.isEnabled = false;
        }

        if (m_bAchieveStepEventBtn_01 == true)
        {
            m_AchieveStepEventBtn_01.isEnabled = true;
        }
        else
        {
            m_AchieveStepEventBtn_01.isEnabled = false;
        }
    }

    /// <summary>
    /// Removes the back-button entry and plays sound 148 before hiding, so each Push handler that
    /// calls this first leaves the back stack without this popup.
    /// </summary>
    public void PushCloseBtn()
    {
        UIHelper.BackRemove();
        SndManager.PlaySnd(148);

        gameObject.SetActive(false);
    }

    void Update()
    {
    }
}

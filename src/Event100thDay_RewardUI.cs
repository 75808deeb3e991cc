/*
 * Runs the reward popup for the 100th-day draw. SetInfo puts it into the RANDOM state, in which
 * Update cycles the highlighted reward every 0.05 seconds; PushSelectBtn stops the cycle, shows
 * the reward for the stored result id and, from the player's remaining coupons, either offers a
 * restart or disables selection. The close button stays disabled until a reward is selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event100ThDay_RewardUI : MonoBehaviour 
{
    public UILabel m_LabelTitle;
    public UILabel m_LabelTitleS;
    public UILabel m_BottomDesc;
    public GameObject[] m_RewardObjs;
    public UILabel m_LabelRewardDesc;
    public GameObject m_SelectBtnObj;
    public UILabel m_LabelSelectBtn;
    public UIButton m_BtnSelect;
    public GameObject m_RestartBtnObj;
    public UILabel m_LabelRestartBtn;
    public UIButton m_BtnRestart;
    public UIButton m_BtnClose;

    /// <summary>
    /// Min and RANDOM share the value 0, so setting Min starts the cycling state; RESULT freezes
    /// it.
    /// </summary>
    enum StatT
    {
        None = -1,
        Min = 0,
        RANDOM = 0,
        RESULT = 1,
        Max
    }

    int m_ResultID;                         // 리절트 아이디
    StatT m_CurStatT;                       // 현재 호출된 상태.
    int m_CurRandomSel;                     // 현재 랜덤으로 선택된 번호.
    float m_PassTimeForRandom;              // 시간.
    #region EVENT_FUNC

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelTitleS);
        UIHelper.ResetUILabelContent(m_BottomDesc);
        UIHelper.ResetUILabelContent(m_LabelRewardDesc);
        UIHelper.ResetUILabelContent(m_LabelSelectBtn);
        UIHelper.ResetUILabelContent(m_LabelRestartBtn);
    }

    void OnDestroy()
    {
        m_LabelTitle = null;
        m_LabelTitleS = null;
        m_BottomDesc = null;
        for (int i = 0; i < m_RewardObjs.Length; i++)
            m_RewardObjs[i] = null;
        m_RewardObjs = null;
        m_LabelRewardDesc = null;
        m_SelectBtnObj = null;
        m_LabelSelectBtn = null;
        m_BtnSelect = null;
        m_RestartBtnObj = null;
        m_LabelRestartBtn = null;
        m_BtnRestart = null;
        m_BtnClose = null;
    }

	void Start () 
    {
        UIHelper.SetContent(m_LabelTitle, (uint)EnumSystemText.EVT_100DAYS_BOX_OPENING, false);
        UIHelper.SetContent(m_LabelTitleS, (uint)EnumSystemText.EVT_100DAYS_BOX_OPENING, false);
        UIHelper.SetContent(m_BottomDesc, (uint)EnumSystemText.EVT_100DAYS_BOX_OPENING, true);
        UIHelper.SetContent(m_LabelSelectBtn, (uint)EnumSystemText.EVT_100DAYS_BOX_SELECT, false);
        UIHelper.SetContent(m_LabelRestartBtn, (uint)EnumSystemText.EVT_100DAYS_BOX_REOPEN, true);
	}
    #endregion


    // result
    public void SetInfo(int resultID)
    {
        m_SelectBtnObj.SetActive(true);
        m_RestartBtnObj.SetActive(false);
        // Closing is blocked while rewards are cycling and is re-enabled in PushSelectBtn.
        m_BtnClose.isEnabled = false;

        m_BtnSelect.isEnabled = true;
        m_LabelSelectBtn.color = m_BtnSelect.defaultColor;

        m_ResultID = resultID;
        m_CurStatT = StatT.Min;
        m_CurRandomSel = 0;
        // Starting the timer at the threshold makes the first Update pass it at once, so the first
        // highlighted slot is index 1, not 0.
        m_PassTimeForRandom = 0.05f;

        for(int i = 0; i < m_RewardObjs.Length; ++i)
            m_RewardObjs[i].SetActive(false);
    }

    public void PushSelectBtn()
    {
        // Result ids are 1-based while reward slots and records are 0-based, so result 1 shows
        // slot 0.
        SetShowItem(m_ResultID-1);
        m_CurStatT = StatT.RESULT;
        m_BtnClose.isEnabled = true;
        MailBoxUI.SetForceNewMark();
        FxManager.PlayFlashEff();

        SndManager.PlaySnd(SND_TYPE.GACHA_BOXOPEN);

        GlobalRefData refData = FileManager.findGlobalRefFromId("DENCFG");
        int eventCouponID = (int)refData.Max;
        int curNum = PlayerDataManager.GetItemNum(eventCouponID);
        int needCount = (int)refData.Min;
        // Repeats the draw-count check with current data: enough coupons for another draw swaps
        // the select button for restart, otherwise the select button is disabled and greyed.
        int gachaCount = curNum / needCount;

        if (gachaCount > 0)
        {
            m_SelectBtnObj.SetActive(false);
            m_RestartBtnObj.SetActive(true);
        }
        else
        {
            m_BtnSelect.isEnabled = false;
            m_LabelSelectBtn.color = m_BtnSelect.disabledColor;
        }
    }

    public void PushRestartBtn()
    {
        // Looks the event popup up by object name and asks it to run PushGachaBtn; nothing is sent
        // if the object is missing or inactive.
        GameObject baseObj = GameObject.Find("PF_PopUp_Event_100Days");
        if (baseObj != null && baseObj.activeSelf == true)
            baseObj.SendMessage("PushGachaBtn");
    }

    public void PushCloseBtn()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows only the slot at index and sets the description from the reward record at the same
    /// index, so index must be valid for both m_RewardObjs and the reward data list.
    /// </summary>
    void SetShowItem(int index)
    {
        for (int i = 0; i < m_RewardObjs.Length; ++i)
        {
            if (index == i)
                m_RewardObjs[i].SetActive(true);
            else
                m_RewardObjs[i].SetActive(false);
        }

        List<Event100thDayRewardData> refDataList = FileManager.GetEvent100thDayRewardDataList();
        UIHelper.SetContent(m_LabelRewardDesc, refDataList[index].Name);
    }

    void Update()
    {
        if (m_CurStatT == StatT.RANDOM)
        {
            m_PassTimeForRandom += Time.deltaTime;
            if (m_PassTimeForRandom > 0.05f)
            {
                m_PassTimeForRandom = 0.0f;
                ++m_CurRandomSel;
                List<Event100thDayRewardData> refDataList = FileManager.GetEvent100thDayRewardDataList();
                // Wraps to 0 after the last record; with three records the highlight runs 1, 2, 0,
                // 1.
                if (m_CurRandomSel >= refDataList.Count)
                    m_CurRandomSel = 0;
                SetShowItem(m_CurRandomSel);
            }
        }
    }
}

/*
 * Drives the 100th-day event popup: it reads the coupon item id and coupons-per-draw from the
 * DENCFG global record, watches the player's coupon count every frame and enables the draw button
 * only while at least one draw is affordable. Pressing the button sends a present-box request
 * through HttpSendHelper, or in local test mode calls RecvGachaBtn directly, which activates the
 * reward popup and hands it the result id. OnEnable registers PushCloseBtn as the back-button
 * target and PushCloseBtn removes that entry before hiding the popup.
 */
using UnityEngine;

public class Event100ThDayUI : MonoBehaviour 
{
    public UILabel m_LabelTitle;
    public UILabel m_LabelTitleS;
    public UILabel m_LabelLeft100ThDay;
    public UILabel m_LabelLeftDesc01;
    public UILabel[] m_LabelLeftRewardDesc;
    public UILabel m_LabelRightDesc01;
    public UILabel m_LabelRightGachaDesc;
    public UILabel m_LabelRightGachaCountV;
    public UILabel m_LabelRightGachaCountD;
    public UILabel m_LabelRightCouponDesc;
    public UILabel m_LabelRightCouponT;
    public UILabel m_LabelRightCouponV;
    public UILabel m_LabelRightCouponD;
    public UILabel m_LabelGachaBtn;
    public UIButton m_BtnGacha;
    public GameObject m_RewardUI;

    int m_NeedCouponNumForGacha;    // 가챠에 필요한 쿠폰갯수
    int m_EventCouponID;            // 100일날 이벤트 쿠폰 아이디
    /// <summary>
    /// Starts at -1 so the first Update sees a difference from any real item count and runs
    /// UpdateInfo once.
    /// </summary>
    int m_CurEventCouponNum = -1;   // 100일날 이벤트 쿠폰 갯수

    #region EVENT_FUNC
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelTitleS);
        UIHelper.ResetUILabelContent(m_LabelLeft100ThDay);
        UIHelper.ResetUILabelContent(m_LabelLeftDesc01);
        UIHelper.ResetUILabelContentArray(m_LabelLeftRewardDesc);
        UIHelper.ResetUILabelContent(m_LabelRightDesc01);
        UIHelper.ResetUILabelContent(m_LabelRightGachaDesc);
        UIHelper.ResetUILabelContent(m_LabelRightGachaCountV);
        UIHelper.ResetUILabelContent(m_LabelRightGachaCountD);
        UIHelper.ResetUILabelContent(m_LabelRightCouponDesc);
        UIHelper.ResetUILabelContent(m_LabelRightCouponT);
        UIHelper.ResetUILabelContent(m_LabelRightCouponV);
        UIHelper.ResetUILabelContent(m_LabelRightCouponD);
        UIHelper.ResetUILabelContent(m_LabelGachaBtn);
    }

	/// <summary>
	/// Registered on every enable; PushCloseBtn undoes it with UIHelper.BackRemove, so the two must
	/// stay paired.
	/// </summary>
	void OnEnable () 
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
	}

    // Use this for initialization
    void Start()
    {
        GlobalRefData refData = FileManager.findGlobalRefFromId("DENCFG");
        // DENCFG stores the coupons needed per draw in Min and the event coupon item id in Max.
        m_NeedCouponNumForGacha = (int)refData.Min;
        m_EventCouponID = (int)refData.Max;

        UIHelper.SetContent(m_LabelTitle, (uint)EnumSystemText.EVT_100DAYS_INFO_TITLE, false);
        UIHelper.SetContent(m_LabelTitleS, (uint)EnumSystemText.EVT_100DAYS_INFO_TITLE, false);
        UIHelper.SetContent(m_LabelLeft100ThDay, (uint)EnumSystemText.EVT_100DAYS_INFO_TITLE, true);
        UIHelper.SetContent(m_LabelLeftDesc01, (uint)EnumSystemText.EVT_100DAYS_INFO_BOX, false);
        // Reward records are looked up with 1-based ids, so label 0 shows record 1; a missing
        // record leaves that label empty as Awake left it.
        for (int i = 0; i < m_LabelLeftRewardDesc.Length; i++)
        {
            Event100thDayRewardData refData01 = FileManager.findEvent100thDayRewardData(i + 1);
            if(refData01 != null)
                UIHelper.SetContent(m_LabelLeftRewardDesc[i], refData01.Name);
        }
        UIHelper.SetContent(m_LabelRightDesc01, (uint)EnumSystemText.EVT_100DAYS_INFO_BOX, true);
        UIHelper.SetContent(m_LabelRightGachaDesc, (uint)EnumSystemText.EVT_100DAYS_COUPON_GET_CNT, false);
        UIHelper.SetContent(m_LabelRightGachaCountD, (uint)EnumSystemText.EVT_100DAYS_COUPON_GET_CNT, true);
        UIHelper.SetContent(m_LabelRightCouponDesc, (uint)EnumSystemText.EVT_100DAYS_COUPON_CUR_HAVE_CNT, false);
        UIHelper.SetContent(m_LabelRightCouponT, (uint)EnumSystemText.EVT_100DAYS_COUPON_CUR_HAVE_CNT, true);
        UIHelper.SetContent(m_LabelRightCouponD, (uint)EnumSystemText.EVT_100DAYS_COUPON_USE, false);
        UIHelper.SetContent(m_LabelGachaBtn, (uint)EnumSystemText.EVT_100DAYS_COUPON_USE, true);

        // The button starts disabled; UpdateInfo enables it on the first Update if the player
        // already holds enough coupons.
        m_BtnGacha.isEnabled = false;
        m_LabelGachaBtn.color = m_BtnGacha.disabledColor;

        m_RewardUI.SetActive(false);
    }

    void OnDestroy()
    {
        m_LabelTitle = null;
        m_LabelTitleS = null;
        m_LabelLeft100ThDay = null;
        m_LabelLeftDesc01 = null;
        for (int i = 0; i < m_LabelLeftRewardDesc.Length; i++)
            m_LabelLeftRewardDesc[i] = null;
        m_LabelLeftRewardDesc = null;
        m_LabelRightDesc01 = null;
        m_LabelRightGachaDesc = null;
        m_LabelRightGachaCountV = null;
        m_LabelRightGachaCountD = null;
        m_LabelRightCouponDesc = null;
        m_LabelRightCouponT = null;
        m_LabelRightCouponV = null;
        m_LabelRightCouponD = null;
        m_LabelGachaBtn = null;
        m_BtnGacha = null;
        m_RewardUI = null;
    }
    #endregion

    // recv 
    public void RecvGachaBtn(int resultID)
    {
        // Activates the reward popup before sending SetInfo, so its Awake has already cleared its
        // labels when SetInfo resets its buttons and starts the cycling.
        m_RewardUI.SetActive(true);
        m_RewardUI.SendMessage("SetInfo", resultID);

        SndManager.PlaySnd(SND_TYPE.CUT_STARTED);
    }

    public void PushGachaBtn()
    {
        // Outside local test the draw is requested through HttpSendHelper; in local test result id
        // 1 is shown immediately.
        if (DebugForTestUI.IsLocalTest() == false)
        {
            HttpSendHelper.Instance.SendMsg_PresentBox();
        }
        else
        {
            RecvGachaBtn(1);
        }
    }

    public void PushCloseBtn()
    {
        UIHelper.BackRemove();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the coupon count and the number of whole draws it buys; integer division truncates, so
    /// 7 coupons at 3 per draw give 2 draws and 2 coupons give 0. The button and its label colour
    /// change only when the enabled state actually flips.
    /// </summary>
    void UpdateInfo()
    {
        m_LabelRightCouponV.text = m_CurEventCouponNum.ToString();
        int gachaCount = m_CurEventCouponNum / m_NeedCouponNumForGacha;
        m_LabelRightGachaCountV.text = gachaCount.ToString();

        if (gachaCount > 0)
        {
            if (m_BtnGacha.isEnabled == false)
            {
                m_BtnGacha.isEnabled = true;
                m_LabelGachaBtn.color = m_BtnGacha.defaultColor;
            }
        }
        else
        {
            if (m_BtnGacha.isEnabled == true)
            {
                m_BtnGacha.isEnabled = false;
                m_LabelGachaBtn.color = m_BtnGacha.disabledColor;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame; UpdateInfo runs only when the held count changes.
        int curNum = PlayerDataManager.GetItemNum(m_EventCouponID);
        if (m_CurEventCouponNum != curNum)
        {
            m_CurEventCouponNum = curNum;
            UpdateInfo();
        }
    }
}

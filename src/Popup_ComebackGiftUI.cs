/*
 * Shows a seven-day return-reward popup. Awake fills the fixed labels, spawns item-slot prefabs
 * under each guide position at half scale, then fills every day's two reward slots and count
 * labels from the comeback reward table, which is keyed by a 1-based day number.
 * SetTodayReward(iid) outlines one day, marks the days before it complete and shows that day's two
 * rewards in the large "today" slots and labels. Awake must run before it, because it sets up
 * those labels and slots. PushBackBtn is registered by name as the back-button handler and hides
 * the popup.
 */
using UnityEngine;
using NetMessages;

public class Popup_ComebackGiftUI : MonoBehaviour
{
    public GameObject[] m_ObjOutLine;
    public GameObject[] m_ObjRewardComplete;
    public UILabel[] m_LabelRewardComplete;
    public UILabel[] m_LabelDay;
    public UILabel[] m_LabelRewardNum_1;
    public UILabel[] m_LabelRewardNum_2;
    public UILabel m_LabelTitle;
    public UILabel m_LabelTodayPregent;
    public UILabel m_LabelTodayReward_1;
    public UILabel m_LabelTodayReward_2;

    public GameObject m_TodayRewardGuidePos_1;
    private GameObject m_TodayRewardObj_1 = null;
    public GameObject m_TodayRewardGuidePos_2;
    private GameObject m_TodayRewardObj_2 = null;

    public GameObject[] m_RewardGuidePos_1;
    public GameObject[] m_RewardGuidePos_2;

    private InvenItem_UnitUI m_TodayReward_1 = new InvenItem_UnitUI();
    private InvenItem_UnitUI m_TodayReward_2 = new InvenItem_UnitUI();

    /// <summary>
    /// These arrays are sized for seven days. Awake writes them at indexes taken from
    /// m_RewardGuidePos_1 and m_RewardGuidePos_2, so those arrays must hold at most seven entries
    /// or the loop throws IndexOutOfRangeException.
    /// </summary>
    private GameObject[] m_RewardObj_1 = new GameObject[7];
    private InvenItem_UnitUI[] m_Reward_1 = new InvenItem_UnitUI[7];

    private GameObject[] m_RewardObj_2 = new GameObject[7];
    private InvenItem_UnitUI[] m_Reward_2 = new InvenItem_UnitUI[7];

    /// <summary>
    /// Clears each label array element by element, then the array references and the single labels.
    /// Each array must be non-null here, because its Length is read before it is cleared.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < m_LabelRewardComplete.Length; ++i)
            m_LabelRewardComplete[i] = null;
        m_LabelRewardComplete = null;

        for (int i = 0; i < m_LabelDay.Length; ++i)
            m_LabelDay[i] = null;
        m_LabelDay = null;

        for (int i = 0; i < m_LabelRewardNum_1.Length; ++i)
            m_LabelRewardNum_1[i] = null;
        m_LabelRewardNum_1 = null;

        for (int i = 0; i < m_LabelRewardNum_2.Length; ++i)
            m_LabelRewardNum_2[i] = null;
        m_LabelRewardNum_2 = null;

        m_LabelTitle = null;
        m_LabelTodayPregent = null;
        m_LabelTodayReward_1 = null;
        m_LabelTodayReward_2 = null;
    }

	/// <summary>
	/// Labels are reset before they are filled. Every slot must exist before SetReward runs,
	/// because SetReward writes into m_Reward_1[i] and m_Reward_2[i] directly.
	/// </summary>
	void Awake() 
    {
        UIHelper.ResetUILabelContent(m_LabelTodayReward_2);
        UIHelper.ResetUILabelContent(m_LabelTodayReward_1);
        UIHelper.ResetUILabelContent(m_LabelTodayPregent);
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContentArray(m_LabelDay);
        UIHelper.ResetUILabelContentArray(m_LabelRewardNum_1);
        UIHelper.ResetUILabelContentArray(m_LabelRewardNum_2);

        UIHelper.SetLabelContent(m_LabelTitle, 5252);
        UIHelper.SetLabelContent(m_LabelTodayPregent, 5253);
        for (int i = 0; i < m_LabelDay.Length; ++i)
        {
            // The argument is i + 1, so element 0 shows day 1 and element 6 shows day 7.
            UIHelper.SetContentArgs(m_LabelDay[i], 5252, true, i + 1);
        }
        for (int i = 0; i < m_LabelRewardComplete.Length; ++i)
        {
            UIHelper.SetLabelContent(m_LabelRewardComplete[i], 922);
        }
        //--------------------------------------------------- param 1
        UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_TodayRewardGuidePos_1.transform, ref m_TodayRewardObj_1);
        m_TodayRewardObj_1.SetActive(true);

        if (m_TodayReward_1 == null)
            m_TodayReward_1 = m_TodayRewardObj_1.GetComponent<InvenItem_UnitUI>();
        else
            SDebug.Log("Error : m_FirstReward NULL");

        // Half scale makes the shared slot prefab fit the guide position. Each slot created below
        // gets the same scale.
        m_TodayRewardObj_1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        //--------------------------------------------------- param 2
        UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_TodayRewardGuidePos_2.transform, ref m_TodayRewardObj_2);
        m_TodayRewardObj_2.SetActive(true);

        if (m_TodayReward_2 == null)
            m_TodayReward_2 = m_TodayRewardObj_2.GetComponent<InvenItem_UnitUI>();
        else
            SDebug.Log("Error : m_FirstReward NULL");

        m_TodayRewardObj_2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        //--------------------------------------------------- param 1
        for (int i = 0; i < m_RewardGuidePos_1.Length; ++i)
        {
            // Index i ties together m_RewardGuidePos_1[i], m_RewardObj_1[i], m_Reward_1[i] and
            // m_LabelRewardNum_1[i], and they all stand for day i + 1.
            UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_RewardGuidePos_1[i].transform, ref m_RewardObj_1[i]);
            m_RewardObj_1[i].SetActive(true);

            if (m_Reward_1 != null)
                m_Reward_1[i] = m_RewardObj_1[i].GetComponent<InvenItem_UnitUI>();
            else
                SDebug.Log("Error : m_FirstReward NULL");

            m_RewardObj_1[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        //--------------------------------------------------- param 2
        for (int i = 0; i < m_RewardGuidePos_2.Length; ++i)
        {
            UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_RewardGuidePos_2[i].transform, ref m_RewardObj_2[i]);
            m_RewardObj_2[i].SetActive(true);

            if (m_Reward_2 != null)
                m_Reward_2[i] = m_RewardObj_2[i].GetComponent<InvenItem_UnitUI>();
            else
                SDebug.Log("Error : m_FirstReward NULL");

            m_RewardObj_2[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        // Runs only after both slot loops, because it fills the components they collected.
        SetReward();

        // Hooks PushBackBtn, by method name, to this popup's back-button handling.
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
    }

    /// <summary>
    /// Row 1 takes element 0 of RewardID and RewardNum, and row 2 takes element 1 of the same day's
    /// record. Guide position i reads day i + 1, so for i = 2 the day-3 record is used, and a
    /// RewardNum[0] of 5 makes the label "x 5".
    /// </summary>
    void SetReward()
    {
        for (int i = 0; i < m_RewardGuidePos_1.Length; ++i)
        {
            ComeBackRewardData rewardData = FileManager.findComeBackRewardData(i + 1);

            ItemData item = FileManager.findItemFromId(rewardData.RewardID[0], false);

            m_LabelRewardNum_1[i].text = "x " +  rewardData.RewardNum[0].ToString();
            SetItemInfo(item, m_Reward_1[i]);
        }

        for (int i = 0; i < m_RewardGuidePos_2.Length; ++i)
        {
            ComeBackRewardData rewardData = FileManager.findComeBackRewardData(i + 1);

            ItemData item = FileManager.findItemFromId(rewardData.RewardID[1], false);

            m_LabelRewardNum_2[i].text = "x " + rewardData.RewardNum[1].ToString();
            SetItemInfo(item, m_Reward_2[i]);
        }
    }

    /// <summary>
    /// iid is a 1-based day. Outlines are all cleared first, then the complete marker is turned on
    /// for every index below iid - 1 and the outline for iid - 1 is turned on. For iid = 3, markers
    /// 0 and 1 and outline 2 are active. Markers are only ever switched on here. An iid below 1 or
    /// above the outline count throws IndexOutOfRangeException.
    /// </summary>
    void SetTodayReward(int iid)
    {
        for (int i = 0; i < m_ObjOutLine.Length; ++i)
        {
            m_ObjOutLine[i].SetActive(false);
        }

        for (int i = 0; i < m_ObjRewardComplete.Length; ++i)
        {
            if (i < iid - 1)
                m_ObjRewardComplete[i].SetActive(true);
        }
        m_ObjOutLine[iid - 1].SetActive(true);

        ComeBackRewardData rewardData = FileManager.findComeBackRewardData(iid);

        ItemData item = FileManager.findItemFromId(rewardData.RewardID[0], false);
        SetItemInfo(item, m_TodayReward_1);
        // The label shows the item's Desc, then "x " and that slot's count for the day.
        m_LabelTodayReward_1.text = item.Desc  + "x " + rewardData.RewardNum[0].ToString();

        item = FileManager.findItemFromId(rewardData.RewardID[1], false);
        SetItemInfo(item, m_TodayReward_2);
        m_LabelTodayReward_2.text = item.Desc + "x " + rewardData.RewardNum[1].ToString();
    }

    /// <summary>
    /// Builds a display-only _BaseItem from table data. The parts, quality and attribute values go
    /// through ItemHelper's GetRandom helpers, each given the table field. An item whose job is
    /// Active or ActiveNoBullet takes the player's current active job, and any other job value is
    /// cast directly. Level is fixed at 1, the stack count at -1 and the amount at the amount
    /// parameter, which defaults to 1.
    /// </summary>
    void SetItemInfo(ItemData itemData, InvenItem_UnitUI itemslot, int amount = 1)
    {
        _BaseItem curBaseItem = new _BaseItem();

        curBaseItem.SetPartsType(ItemHelper.GetRandomItemParts(itemData.Parts));

        curBaseItem.SetId(itemData.ID);
        curBaseItem.SetItemType((EnumDefine.ItemT)itemData.Type);
        curBaseItem.SetItemSubType(itemData.SubType);

        curBaseItem.SetQuality(ItemHelper.GetRandomItemQualitys(itemData.Quality));
        curBaseItem.SetAttributeT(ItemHelper.GetRandomItemAttributes(itemData.Att));
        if (itemData.Job == (int)EnumDefine.JobT.Active || itemData.Job == (int)EnumDefine.JobT.ActiveNoBullet)
        {
            curBaseItem.SetJobType(PlayerDataManager.GetActiveJobT());
        }
        else
        {
            curBaseItem.SetJobType((EnumDefine.JobT)itemData.Job);
        }
        curBaseItem.SetGrade(itemData.Grade);
        curBaseItem.SetRefID(itemData.Ref);

        curBaseItem.SetStackCount(-1);
        curBaseItem.SetAmount(amount);
        curBaseItem.SetLevel(1);
        curBaseItem.SetLastInfo(false);
        curBaseItem.SetItemSkillType(itemData.SkillType);

        // The slot receives the item, drops its empty look and switches to reward display mode.
        itemslot.SetInfo(curBaseItem);
        itemslot.ShowEmptySlot(false);
        itemslot.SetDspT(EnumDefine.InvenUnitDspT.Reward);
    }

    /// <summary>
    /// Removes this popup from UIHelper's back stack before hiding it.
    /// </summary>
    public void PushBackBtn()
    {
        UIHelper.BackRemove();
        this.gameObject.SetActive(false);
    }
}

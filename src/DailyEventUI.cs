using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The daily login reward popup (PF_DailyEvent_UI). LobbyScene opens it at the first lobby entry of a
/// day and the notice board's daily event button at any time; both send SetListInfo. Day slot i shows
/// the DailyEventData row i: its rewards, the taken mark on the days before today and the outline on
/// today, the row whose ID is the login's daily reward count (PlayerDataManager.GetCountDailyReward).
/// The tutorial reward popup waits while it is open (TutorialManager.SetDailyEventUI).
/// </summary>
public class DailyEventUI : MonoBehaviour
{
    public UILabel m_LabelTodayReward;
    public UILabel[] m_LabelReward;
    public GameObject[] m_ObjToday;
    public GameObject[] m_ObjComplete;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTodayReward);
        UIHelper.ResetUILabelContentArray(m_LabelReward);

        TutorialManager.SetDailyEventUI(gameObject);
    }

    void OnDestroy()
    {
        m_LabelTodayReward = null;
        m_LabelReward = null;
        m_ObjToday = null;
        m_ObjComplete = null;
    }

    public void SetListInfo()
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");

        int today = PlayerDataManager.GetCountDailyReward();
        List<DailyEventData> list = FileManager.GetDailyEventDataList();
        for (int i = 0; i < m_LabelReward.Length; ++i)
        {
            bool bRow = i < list.Count;
            m_LabelReward[i].text = bRow ? GetRewardDesc(list[i]) : string.Empty;
            m_ObjToday[i].SetActive(bRow && list[i].ID == today);
            m_ObjComplete[i].SetActive(bRow && list[i].ID < today);
        }

        DailyEventData todayData = list.Find(x => x.ID == today);
        m_LabelTodayReward.text = todayData != null ? GetRewardDesc(todayData) : string.Empty;
    }

    /// <summary>
    /// The row's first reward, and its second on the next line when it has one.
    /// </summary>
    string GetRewardDesc(DailyEventData data)
    {
        if (data.Desc_2 == string.Empty)
            return data.Desc_1;
        return data.Desc_1 + "\n" + data.Desc_2;
    }

    public void PushCloseBtn()
    {
        UIHelper.BackRemove();
        SndManager.PlaySnd(148);

        gameObject.SetActive(false);
    }
}

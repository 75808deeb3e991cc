/*
 * Fills a monthly siege reward list from the reward data given by FileManager, one row per entry.
 * Start sets the icon, the rank or percent text and the reward amount for each row. SetInfo
 * registers PushCloseBtn for the back button, and PushCloseBtn removes that entry and hides the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GvGSiegeMonthlyRewardUI : MonoBehaviour {
    public UILabel m_LabelTitle;
    public UILabel m_LabelDesc;
    /// <summary>
    /// The three arrays are indexed by row, so each must be at least as long as the reward list or
    /// Start throws.
    /// </summary>
    public UILabel[] m_LabelRankDesc;
    public UILabel[] m_LabelRewardNum;
    public UISprite[] m_SprRewards;
    // Use this for initialization
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelDesc);
        UIHelper.ResetUILabelContentArray(m_LabelRankDesc);        
        UIHelper.ResetUILabelContentArray(m_LabelRewardNum);
    }

    void OnDestroy()
    {
        m_LabelTitle = null;
        m_LabelDesc = null;
        for(int i =0; i < m_LabelRankDesc.Length; ++i)
        {
            m_LabelRankDesc[i] = null;
        }
        m_LabelRankDesc = null;
        for(int i =0; i < m_LabelRewardNum.Length; ++i)
        {
            m_LabelRewardNum[i] = null;
        }
        m_LabelRewardNum = null;
        for(int i = 0;i < m_SprRewards.Length; ++i)
        {
            m_SprRewards[i] = null;
        }
        m_SprRewards = null;
    }

    void Start()
    {
        UIHelper.SetLabelContent(m_LabelTitle, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_MONTHLY_REWARD_TITLE, true);
        UIHelper.SetLabelContent(m_LabelDesc, (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_DAILY_DESC, false);

        // If no list is returned, the title and description are set but the rows keep the text
        // cleared in Awake.
        List<GvGSiegeMonthlyRewardData> a_RewardList = FileManager.GetGvGSiegeMonthlyRewardDataList();
        if(a_RewardList == null)  return;

        for(int i = 0; i  < a_RewardList.Count; ++i)
        {
            // The atlas is loaded for each entry by the name stored in its data.
            UIAtlas a_Atlas = UIHelper.LoadAtlas("UIs/__Basic/", a_RewardList[i].AtlasName, "BasicUI.unity3d");
            m_SprRewards[i].atlas = a_Atlas;
            m_SprRewards[i].spriteName = a_RewardList[i].SprName;

            if(a_RewardList[i].Type == EnumDefine.GVGSiegeRankingT.RANKING)
            {
                // A ranking entry whose Min equals Max uses the single-value form, for example
                // rank 1. Otherwise Min and Max fill a range form, for example 2 to 10.
                if(a_RewardList[i].Min == a_RewardList[i].Max)
                {
                    UIHelper.SetContentArgs(m_LabelRankDesc[i], (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_REWARD_DESC_RANK, false, a_RewardList[i].Min);
                }
                else
                {
                    UIHelper.SetContentArgs(m_LabelRankDesc[i], (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_REWARD_DESC_RANK, true, a_RewardList[i].Min, a_RewardList[i].Max);
                }
            }
            else if(a_RewardList[i].Type == EnumDefine.GVGSiegeRankingT.PERCENT)
            {
                UIHelper.SetContentArgs(m_LabelRankDesc[i], (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_REWARD_DESC_PERCENT, true, a_RewardList[i].Min, a_RewardList[i].Max);
            }
            
            // COUNT rewards show the plain number with group separators, for example 12000 as
            // "12,000" in a culture that uses commas. Other mail types use the point message.
            if((int)a_RewardList[i].MailT == (int)EnumDefine.GVGSiegeMailT.COUNT)
            {
                // GeneralDefine.m_SB is a shared builder, so it is cleared before use and read out
                // at once.
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0:n0}", a_RewardList[i].RewardNum);
                m_LabelRewardNum[i].text = GeneralDefine.m_SB.ToString();
            }
            else
            {                
                UIHelper.SetContentArgs(m_LabelRewardNum[i], (int)StringHelper.BASIC_MESSAGE.GVGSIEGE_REWARD_DESC_POINT, true, a_RewardList[i].RewardNum);
            }
        }
    }

    /// <summary>
    /// The handler is passed as a name string, so renaming PushCloseBtn must be matched here.
    /// </summary>
    public void SetInfo()
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
    }

    public void PushCloseBtn()
    {
        UIHelper.BackRemove();
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
	
	}
}

/*
 * Fills a weekly reward table when the panel starts, writing one row of rank description and
 * reward amount for each entry of the private PvP reward list. Closing only hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpPrivateRewardUI : MonoBehaviour 
{

	public UILabel m_LabelTitle = null;
	public UILabel[] m_LabelRankDesc = null;
	public UILabel[] m_LabelRewardNum = null;
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContentArray(m_LabelRankDesc);
		UIHelper.ResetUILabelContentArray(m_LabelRewardNum);
	}
	
	void OnDestroy()
	{
		m_LabelTitle = null;

		for(int i=0; i<m_LabelRankDesc.Length; i++)
			m_LabelRankDesc[i] = null;
		m_LabelRankDesc = null;

		for(int i=0; i<m_LabelRewardNum.Length; i++)
			m_LabelRewardNum[i] = null;
		m_LabelRewardNum = null;
	}

	// Use this for initialization
	void Start () 
	{

		UIHelper.SetLabelContent(m_LabelTitle, 225, false);

		List<IfTowerWeekRewardData> dataList = FileManager.GetPvpPrivateWeekRewardDataList();
		
		// Row i of both label arrays shows entry i, so each array needs at least dataList.Count
		// elements.
		for(int i=0; i<dataList.Count; i++)
		{
			// NONE with Min equal to Max shows a single rank, for example 3; otherwise a Min–Max
			// range. PERCENT uses text 222. Any other type leaves the description unset but still
			// fills the reward.
			if(dataList[i].RankingT == EnumDefine.IFTowerRankingT.NONE)
			{
				if(dataList[i].Min == dataList[i].Max)
				{
					UIHelper.SetContentArgs(m_LabelRankDesc[i], 226, false, dataList[i].Min);
				}
				else
				{
					UIHelper.SetContentArgs(m_LabelRankDesc[i], 226, true, dataList[i].Min, dataList[i].Max);
				}				
			}
			else 
			if(dataList[i].RankingT == EnumDefine.IFTowerRankingT.PERCENT)
			{
				UIHelper.SetContentArgs(m_LabelRankDesc[i], 222, true, dataList[i].Min, dataList[i].Max);
			}
			UIHelper.SetContentArgs(m_LabelRewardNum[i], 225, true, dataList[i].RewardNum);
		}				
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	
	// 나가기
	public void PushCloseBtn()
	{
		// Only deactivates the object; Unity runs Start once per component, so reopening it does
		// not rebuild the table.
		this.gameObject.SetActive(false);
	}
}

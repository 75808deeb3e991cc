/*
 * Weekly reward table for the infinity tower ranking, filled once in Start from FileManager's
 * reward rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfinityTowerRewardUI : MonoBehaviour 
{
	public UILabel m_LabelTitle = null;
	public UILabel[] m_LabelRankDesc = null;
	public UILabel[] m_LabelRewardNum = null;

	//------------------------------------------
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContentArray(m_LabelRankDesc);
		UIHelper.ResetUILabelContentArray(m_LabelRewardNum);
	}
	
	void OnDestroy()
	{
		m_LabelTitle = null;

		for(int i=0; i<m_LabelRankDesc.Length; ++i)
			m_LabelRankDesc[i] = null;
		m_LabelRankDesc = null;

		for(int i=0; i<m_LabelRewardNum.Length; ++i)
			m_LabelRewardNum[i] = null;
		m_LabelRewardNum = null;

	}
	
	void Start()
	{
		UIHelper.SetLabelContent(m_LabelTitle, 225, false);

		List<IfTowerWeekRewardData> listData = FileManager.GetIfTowerWeekRewardDataList();
		// Row i fills label i in both arrays, so each array needs at least as many entries as the
		// list.
		for(int i=0; i<listData.Count; ++i)
		{
			if( listData[i].RankingT == EnumDefine.IFTowerRankingT.RANK )
			{				
				// A single-rank row such as Min 1, Max 1 passes one argument; a range such as 4 to
				// 10 passes both.
				if( listData[i].Min == listData[i].Max )
				{					
					UIHelper.SetContentArgs(m_LabelRankDesc[i], 226, false, listData[i].Min);
				}
				else
				{
					UIHelper.SetContentArgs(m_LabelRankDesc[i], 226, true, listData[i].Min, listData[i].Max);
				}
			}
			else if( listData[i].RankingT == EnumDefine.IFTowerRankingT.PERCENT )
			{
				// PERCENT rows always pass both bounds; rows of any other type leave the
				// description label untouched but still get a reward number.
				UIHelper.SetContentArgs(m_LabelRankDesc[i], 222, true, listData[i].Min, listData[i].Max);
			}

			UIHelper.SetContentArgs(m_LabelRewardNum[i], 225, true, listData[i].RewardNum);
		}
	}

	public void PushCloseBtn()
	{
		gameObject.SetActive(false);
	}
	
	void Update()
	{
	}
}

/*
 * Fills the weekly team PvP ranking reward popup when it first starts, with one rank description
 * label and one reward amount label per reward table row. PushCloseBtn only hides the popup, so
 * Start does not run again when it reopens.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpTeamRewardUI : MonoBehaviour 
{
	public UILabel m_LabelTitle;
	
	public UILabel[] m_LabelRankDesc;
	public UILabel[] m_LabelRewardNum;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContentArray(m_LabelRankDesc);
		UIHelper.ResetUILabelContentArray(m_LabelRewardNum);
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		for (int i = 0; i < m_LabelRankDesc.Length; ++i)
		{
			m_LabelRankDesc[i] = null;
		}
		m_LabelRankDesc = null;
		for (int i = 0; i < m_LabelRewardNum.Length; ++i)
		{
			m_LabelRewardNum[i] = null;
		}
		m_LabelRewardNum = null;
	}

	// Use this for initialization
	void Start () 
	{
		UIHelper.SetLabelContent(m_LabelTitle, 225);
		List<IfTowerWeekRewardData> towerRanking = FileManager.GetPvpTeamWeekRewardDataList();
		// Row i writes into slot i of both label arrays, so each array needs at least as many
		// elements as the reward list has entries.
		for (int i = 0; i < towerRanking.Count; ++i)
		{
			if (towerRanking[i].RankingT == EnumDefine.IFTowerRankingT.RANK)
			{
				// A RANK row whose Min equals Max shows one rank, for example rank 1. Otherwise
				// text 226 is formatted with the Min to Max range. PERCENT rows use text 222 with
				// the range instead.
				if (towerRanking[i].Min == towerRanking[i].Max)	UIHelper.SetContentArgs(m_LabelRankDesc[i], 226, false, towerRanking[i].Min);
				else											UIHelper.SetContentArgs(m_LabelRankDesc[i], 226, true, towerRanking[i].Min, towerRanking[i].Max);
			}
			else if (towerRanking[i].RankingT == EnumDefine.IFTowerRankingT.PERCENT)
			{
				UIHelper.SetContentArgs(m_LabelRankDesc[i], 222, true, towerRanking[i].Min, towerRanking[i].Max);
			}
			UIHelper.SetContentArgs(m_LabelRewardNum[i], 225, true, towerRanking[i].RewardNum);
		}
	}
	
	public void PushCloseBtn()
	{
		this.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}

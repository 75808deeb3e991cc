/*
 * Shows the ranking reward table for a difficulty. SetInfo sets the title and picks the reward
 * list for that difficulty, falling back to the Easy list for any other value. It then writes a
 * rank description and a reward amount for each entry into the two label arrays at the entry's
 * index. It also makes the back button call PushCloseBtn, which removes that registration and
 * hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class PosAdventRewardUI : MonoBehaviour {

	public UILabel		m_LabelTitle;
	/// <summary>
	/// Both arrays are indexed by reward entry and must be at least as long as the chosen list.
	/// </summary>
	public UILabel[]	m_LabelRankDesc;
	public UILabel[]	m_LabelRewardNum;
	
	// Use this for initialization
	void Awake()
	{		
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContentArray(m_LabelRankDesc);
		UIHelper.ResetUILabelContentArray(m_LabelRewardNum);
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		for(int ii=0; ii<m_LabelRankDesc.Length; ii++) {
			m_LabelRankDesc[ii] = null;
		}
		m_LabelRankDesc = null;
		for(int ii=0; ii<m_LabelRewardNum.Length; ii++) {
			m_LabelRewardNum[ii] = null;
		}
		m_LabelRewardNum = null;
	}

	//---

	void Start()
	{

	}

	public void SetInfo(EnumDefine.PosAdventDiffT diffT)
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");

		//---
		List<PosAdventRankRewardData> rankRewardDataList = null;
		if(diffT == EnumDefine.PosAdventDiffT.Easy) {
			UIHelper.SetLabelContent(m_LabelTitle, 5507);	//쉬움: 보상내용
			rankRewardDataList = FileManager.GetPosAdventReward_Easy_DataList();
		} else if(diffT == EnumDefine.PosAdventDiffT.Normal) {
			UIHelper.SetLabelContent(m_LabelTitle, 5508);	//보통: 보상내용
			rankRewardDataList = FileManager.GetPosAdventReward_Normal_DataList();
		} else if(diffT == EnumDefine.PosAdventDiffT.Hard) {
			UIHelper.SetLabelContent(m_LabelTitle, 5509);	//어려움: 보상내용
			rankRewardDataList = FileManager.GetPosAdventReward_Hard_DataList();
		} else {
			// Any difficulty other than the three above is shown as Easy.
			UIHelper.SetLabelContent(m_LabelTitle, 5507);	//쉬움: 보상내용
			rankRewardDataList = FileManager.GetPosAdventReward_Easy_DataList();
		}

		for(int ii=0; ii<rankRewardDataList.Count; ii++) {
			if(rankRewardDataList[ii].RankingT == EnumDefine.PosAdventRankingT.NORMAL) {
				// Equal bounds name a single rank with one argument, so Min=Max=1 passes just 1;
				// Min=2 and Max=5 pass both bounds.
				if(rankRewardDataList[ii].Min == rankRewardDataList[ii].Max) {
					UIHelper.SetContentArgs(m_LabelRankDesc[ii], 226, false, rankRewardDataList[ii].Min);	//1 등				
				} else {
					UIHelper.SetContentArgs(m_LabelRankDesc[ii], 226, true, rankRewardDataList[ii].Min, rankRewardDataList[ii].Max);	//rankRewardDataList[ii].Min ~ rankRewardDataList[ii].Max				
				}
			} else if(rankRewardDataList[ii].RankingT == EnumDefine.PosAdventRankingT.PERCENT) {
				// Percent rows pass both bounds to text 222. An entry with any other ranking type
				// leaves its description as reset in Awake or as a previous call left it.
				UIHelper.SetContentArgs(m_LabelRankDesc[ii], 222, true, rankRewardDataList[ii].Min, rankRewardDataList[ii].Max);	//상위 rankRewardDataList[ii].Min% ~ rankRewardDataList[ii].Max%
			}

			// The reward amount is written for every entry, whatever its ranking type.
			UIHelper.SetContentArgs(m_LabelRewardNum[ii], 225, true, rankRewardDataList[ii].RewardC);	//rankRewardDataList[ii].RewardC
		}
	}

	//---------

	public void PushCloseBtn()
	{
		// The back registration is removed before the panel hides.
		UIHelper.BackRemove();
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}

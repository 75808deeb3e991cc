/*
 * Builds the reward preview grid for one raid, chosen by chapter and difficulty. SetRaidRewardItem
 * looks up the raid and its reward table. It picks a drop set from the first-clear flag and from
 * whether the stage is cleared account-wide or by the active job, and sets the caption to match.
 * Each drop id goes through the event conversion and is expanded by SetItemInfo into _BaseItem
 * entries in the two lists. SetNormalRewardListInfo then fills grid children from both lists in
 * order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class RaidRewardItemUI : MonoBehaviour
{
	public GameObject 			m_InvenItem;
	public GameObject			m_NormalRewardGridObj;
	public UIScrollView			m_NormalRewardScrollView;
	public UILabel				m_LabelReward;
	/// <summary>
	/// Holds the first combination produced for each item data entry; every further combination of
	/// the same entry goes to m_NormalRewardRandomItemList.
	/// </summary>
	List<_BaseItem> 			m_NormalRewardItemList = new List<_BaseItem>();
	List<_BaseItem> 			m_NormalRewardRandomItemList = new List<_BaseItem>();

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelReward);
	}
	void OnDestroy()
	{
		m_InvenItem = null;
		m_NormalRewardGridObj = null;
		m_NormalRewardScrollView = null;
		for (int i = 0; i < m_NormalRewardItemList.Count; i++)
			m_NormalRewardItemList[i] = null;
		m_NormalRewardItemList.Clear();
		m_NormalRewardItemList = null;

		for (int i = 0; i < m_NormalRewardRandomItemList.Count; i++)
			m_NormalRewardRandomItemList[i] = null;
		m_NormalRewardRandomItemList.Clear();
		m_NormalRewardRandomItemList = null;

		m_LabelReward = null;
	}

	/// <summary>
	/// Both lists are emptied first, so a repeated call replaces the previous preview instead of
	/// appending to it.
	/// </summary>
	public void SetRaidRewardItem(int ichapter, int diff)
	{
		for (int i = 0; i < m_NormalRewardItemList.Count; i++)
			m_NormalRewardItemList[i] = null;
		m_NormalRewardItemList.Clear();

		for (int i = 0; i < m_NormalRewardRandomItemList.Count; i++)
			m_NormalRewardRandomItemList[i] = null;
		m_NormalRewardRandomItemList.Clear();

		RaidData raiddata = FileManager.findRaidData (diff, ichapter);

		RaidRewardList rewardlist = FileManager.findRaidRewardData (raiddata.RewardID);
		EnumDefine.JobT activeT = PlayerDataManager.GetActiveJobT();
		// JobT.None asks whether the raid is cleared account-wide; activeT asks whether the
		// currently active job has cleared it.
		bool isgeneraldrop = CommonHelper.IsClearedStage (EnumDefine.JobT.None, EnumDefine.GameModeT.RAID, raiddata.ID);
		bool isjobdrop = CommonHelper.IsClearedStage (activeT, EnumDefine.GameModeT.RAID, raiddata.ID);

		ItemData itemdata = null;
		int amount = 0;
		EnumDefine.StageClearRewardT clearreward = rewardlist.FirstClearFlag;
		int convertedTidforItem=0;
		// Text 994 is set exactly when one of the first-clear branches below will be taken, and
		// 738 when the regular drops are listed; the two condition chains must be kept identical.
		if(clearreward == EnumDefine.StageClearRewardT.Account_Normal && !isgeneraldrop)
			UIHelper.SetContent(m_LabelReward, 994, true);
		else if(clearreward == EnumDefine.StageClearRewardT.Job_Noraml && !isjobdrop)
			UIHelper.SetContent(m_LabelReward, 994, true);
		else if(clearreward == EnumDefine.StageClearRewardT.Account_Job_Normal && !isgeneraldrop)
			UIHelper.SetContent(m_LabelReward, 994, true);
		else if(clearreward == EnumDefine.StageClearRewardT.Account_Job_Normal && !isjobdrop)
			UIHelper.SetContent(m_LabelReward, 994, true);
		else
			UIHelper.SetContent(m_LabelReward, 738, true);

		// For Account_Job_Normal the account-wide set wins: if neither clear exists, only the user
		// first-clear drops are shown, and the job set appears only once the account clear is
		// recorded.
		if(clearreward == EnumDefine.StageClearRewardT.Account_Normal && isgeneraldrop == false)
		{
			// Drop ids and counts are parallel arrays indexed by i, so the count array must be at
			// least as long as the id array.
			for(int i = 0; i < rewardlist.UserFirstClearDropID.Length; ++i)
			{
				//item setting
				convertedTidforItem = FileManager.GetConvertItemInGsEvent(rewardlist.UserFirstClearDropID[i]);
				// A null result is ignored by SetItemInfo, so an unknown id drops out of the
				// preview without an error.
				itemdata = FileManager.findItemFromId (convertedTidforItem);
				amount = rewardlist.UserFirstClearNumID[i];
				SetItemInfo(itemdata, i, amount);
			}
		}
		else if(clearreward == EnumDefine.StageClearRewardT.Job_Noraml && isjobdrop == false)
		{
			for(int i = 0; i < rewardlist.FirstClearDropID.Length; ++i)
			{
				//item setting
				convertedTidforItem = FileManager.GetConvertItemInGsEvent(rewardlist.FirstClearDropID[i]);
				itemdata = FileManager.findItemFromId (convertedTidforItem);
				amount = rewardlist.FirstClearNumID[i];
				SetItemInfo(itemdata, i, amount);
			}
		}
		else if(clearreward == EnumDefine.StageClearRewardT.Account_Job_Normal && isgeneraldrop == false)
		{
			for(int i = 0; i < rewardlist.UserFirstClearDropID.Length; ++i)
			{
				//item setting
				convertedTidforItem = FileManager.GetConvertItemInGsEvent(rewardlist.UserFirstClearDropID[i]);
				itemdata = FileManager.findItemFromId (convertedTidforItem);
				amount = rewardlist.UserFirstClearNumID[i];
				SetItemInfo(itemdata, i, amount);
			}
		}
		else if(clearreward == EnumDefine.StageClearRewardT.Account_Job_Normal && isjobdrop == false)
		{
			for(int i = 0; i < rewardlist.FirstClearDropID.Length; ++i)
			{
				//item setting
				convertedTidforItem = FileManager.GetConvertItemInGsEvent(rewardlist.FirstClearDropID[i]);
				itemdata = FileManager.findItemFromId (convertedTidforItem);
				amount = rewardlist.FirstClearNumID[i];
				SetItemInfo(itemdata, i, amount);
			}
		}
		else
		{
			// Any FirstClearFlag value not matched above, as well as an already-earned first
			// clear, falls through to the regular drop list.
			for(int i = 0; i < rewardlist.ItemDropID.Length; ++i)
			{
				//item setting
				convertedTidforItem = FileManager.GetConvertItemInGsEvent(rewardlist.ItemDropID[i]);
				itemdata = FileManager.findItemFromId (convertedTidforItem);
				amount = rewardlist.ItemDropCount[i];
				SetItemInfo(itemdata, i, amount);
			}
		}

		SetNormalRewardListInfo();
	}

	/// <summary>
	/// Expands the packed Parts, Quality, Att and Job fields into lists and creates one item per
	/// combination of them. For example, 2 parts × 1 quality × 3 attributes × 1 job gives 6 items:
	/// the all-zero-index one goes to the main list and the other 5 to the random list. If any list
	/// is empty, nothing is added.
	/// </summary>
	void SetItemInfo(ItemData itemData, int islot, int amount = 1)
	{
		if(itemData == null) return;

		List<EnumDefine.PartsT>    partslist = new List<EnumDefine.PartsT>();
		List<EnumDefine.QualityT>  qlist     = new List<EnumDefine.QualityT>();
		List<EnumDefine.DmgAttT>   attlist   = new List<EnumDefine.DmgAttT>();
		List<EnumDefine.JobT>      jlist     = new List<EnumDefine.JobT>();
		
		ItemHelper.GetItemPartsInfos(itemData.Parts, partslist);
		ItemHelper.GetItemQualityInfos(itemData.Quality, qlist);
		ItemHelper.GetItemAttributeInfos(itemData.Att, attlist);
		ItemHelper.GetItemJobInfos(itemData.Job, jlist);

		for(int i = 0; i < partslist.Count; ++i)
		{
			for(int j = 0; j < qlist.Count; ++j)
			{
				for(int k = 0; k < attlist.Count; ++k)
				{
					for(int m = 0; m < jlist.Count; ++m)
					{
						_BaseItem baseitem = new _BaseItem();
						
						baseitem.SetPartsType(partslist[i]);
						baseitem.SetId(itemData.ID);
						
						baseitem.SetItemType((EnumDefine.ItemT)itemData.Type);
						baseitem.SetItemSubType(itemData.SubType);
						
						baseitem.SetQuality(qlist[j]);
						baseitem.SetAttributeT(attlist[k]);
						baseitem.SetJobType(jlist[m]);
						baseitem.SetGrade(itemData.Grade);
						
						baseitem.SetRefID(itemData.Ref);
						
						// Stack count and amount both carry the drop count, so the slot shows the
						// quantity awarded.
						baseitem.SetStackCount(amount);	// 최초 구매시에도 Stack 할 수 있으므로
						baseitem.SetLevel(1);
						baseitem.SetAmount(amount);
						
						baseitem.SetLastInfo(false);
						baseitem.SetItemSkillType(itemData.SkillType);

						// 노드
						if(i == 0 && j == 0 && k == 0 && m == 0)
						{
							m_NormalRewardItemList.Add(baseitem);
						}
						// 리스트
						else
						{
							m_NormalRewardRandomItemList.Add(baseitem);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sizes the grid to the total of both lists, then consumes children in order through the
	/// shared counter num, main items first. Each created child is assumed to carry an
	/// InvenItem_UnitUI.
	/// </summary>
	void SetNormalRewardListInfo()
	{
		if(m_NormalRewardGridObj == null) return;

		UIHelper.MakeGridNum(m_NormalRewardGridObj, m_NormalRewardItemList.Count + m_NormalRewardRandomItemList.Count, m_InvenItem);

		int num = 0;
		for(int i = 0; i < m_NormalRewardItemList.Count; ++i)
		{
			_BaseItem item = m_NormalRewardItemList[i];

			GameObject gridObj = m_NormalRewardGridObj.transform.GetChild(num++).gameObject;
			gridObj.SetActive(true);
			gridObj.transform.localScale = new Vector3(1f, 1f, 1f);

			InvenItem_UnitUI invenItemUnitUI = gridObj.GetComponent<InvenItem_UnitUI>() as InvenItem_UnitUI;
			invenItemUnitUI.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			invenItemUnitUI.SetInfo(item);
		}
		
		for(int i = 0; i < m_NormalRewardRandomItemList.Count; ++i)
		{
			_BaseItem item = m_NormalRewardRandomItemList[i];
			
			GameObject gridObj = m_NormalRewardGridObj.transform.GetChild(num++).gameObject;
			gridObj.SetActive(true);
			gridObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			InvenItem_UnitUI invenItemUnitUI = gridObj.GetComponent<InvenItem_UnitUI>() as InvenItem_UnitUI;
			invenItemUnitUI.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			invenItemUnitUI.SetInfo(item);
		}

		// Layout runs after all children are filled; SpringPanel then springs the scroll view back
		// to its origin with strength 8.
		m_NormalRewardGridObj.GetComponent<UIGrid>().Reposition();
		SpringPanel.Begin(m_NormalRewardScrollView.gameObject, Vector3.zero, 8f);
	}
}

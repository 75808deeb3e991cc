/*
 * Builds a grid that previews the rewards for a stage. SetRewardItem empties both item lists and
 * picks a reward source by game mode. For ADVENT and DAILY it uses the row's FirstClearFlag and
 * the stage's cleared state to choose between a first-clear drop set and the regular drop set, and
 * sets the reward label to match; POSADVENT has only one reward list. Each drop ID is passed
 * through GetConvertItemInGsEvent and looked up, then SetItemInfo expands it into display items.
 * SetNormalRewardListInfo then sizes the grid and fills its children in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class AdventRewardItemUI : MonoBehaviour
{
	/// <summary>
	/// 어드벤처 보상에 쓰이는 아이템 리스트
	/// </summary>
	
	public GameObject m_InvenItem;
	
	public GameObject m_NormalRewardGridObj;
	public UIScrollView m_NormalRewardScrollView;
	
	/// <summary>
	/// SetItemInfo adds the first part/quality/attribute/job combination of each reward item here,
	/// and these fill the leading grid slots.
	/// </summary>
	private List<_BaseItem> m_NormalRewardItemList = new List<_BaseItem>();		// 일반 아이템
	/// <summary>
	/// Holds every other combination of the same items, shown after all entries of
	/// m_NormalRewardItemList.
	/// </summary>
	private List<_BaseItem> m_NormalRewardRandomItemList = new List<_BaseItem>();	// 랜덤으로 주는 아이템들.
	
	public UILabel m_LabelReward;
	
	private void Awake()
	{
		// Reset once on wake; SetRewardItem later sets the label content for each mode.
		UIHelper.ResetUILabelContent(m_LabelReward);
	}
	
	private void OnDestroy()
	{
		m_InvenItem = null;
		
		m_NormalRewardGridObj = null;
		m_NormalRewardScrollView = null;
		
		// After this both lists are null, so SetRewardItem and SetNormalRewardListInfo cannot run
		// on this component any more.
		for (int i = 0; i < m_NormalRewardItemList.Count; ++i)
			m_NormalRewardItemList[i] = null;
		m_NormalRewardItemList.Clear();
		m_NormalRewardItemList = null;
		
		for ( int i = 0; i < m_NormalRewardRandomItemList.Count; ++i)
			m_NormalRewardRandomItemList[i] = null;
		m_NormalRewardRandomItemList.Clear();
		m_NormalRewardRandomItemList = null;
		
		m_LabelReward = null;
	}
	
	/// <summary>
	/// ichapter and stageDifT select the data row; for POSADVENT stageDifT is cast to
	/// PosAdventDiffT. Any other game mode leaves both lists empty, and the grid and label
	/// untouched.
	/// </summary>
	public void SetRewardItem(int ichapter, int stageDifT, EnumDefine.GameModeT gamemodeT)
	{
		// Emptied first so that calling this again for another stage does not append to the
		// previous stage's rewards.
		for (int i = 0; i < m_NormalRewardItemList.Count; ++i)
			m_NormalRewardItemList[i] = null;
		m_NormalRewardItemList.Clear();
		
		for (int i = 0; i < m_NormalRewardRandomItemList.Count; ++i)
			m_NormalRewardRandomItemList[i] = null;
		m_NormalRewardRandomItemList.Clear();
		
		if(gamemodeT == EnumDefine.GameModeT.ADVENT)
		{
			EnumDefine.JobT playerJobT = PlayerDataManager.GetActiveJobT();
			AdventData advenT = FileManager.findAdventData(stageDifT, ichapter);
			AdventRewardList adventRewardT = FileManager.findAdventRewardData(advenT.RewardID);
			// Despite the names, these hold IsClearedStage results: bfirst for the whole account
			// (JobT.None), bfirst_job for the active job, and false means not yet cleared.
			bool bfirst = false;
			bool bfirst_job = false;
			ItemData	itemData = null;
			int			amount = 0;
			EnumDefine.StageClearRewardT rewardType = EnumDefine.StageClearRewardT.None;
			int converItemID = 0;
			if(null != adventRewardT)
			{
				rewardType = adventRewardT.FirstClearFlag;
				bfirst 		= CommonHelper.IsClearedStage(EnumDefine.JobT.None, gamemodeT, advenT.ID) ;
				bfirst_job 	= CommonHelper.IsClearedStage(PlayerDataManager.GetActiveJobT(), gamemodeT, advenT.ID) ;
				
				// Uses the same four conditions as the drop-set choice below, so label 994 always
				// goes with a first-clear set and 738 with the regular set. For Account_Job_Normal
				// the account check comes first: if the account has cleared the stage but the
				// active job has not, the third test fails and the fourth matches.
				if(rewardType == EnumDefine.StageClearRewardT.Account_Normal && bfirst == false)
				{
					UIHelper.SetContent(m_LabelReward,994, true);
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Job_Noraml && bfirst_job == false)
				{
					UIHelper.SetContent(m_LabelReward,994, true);
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Account_Job_Normal && bfirst == false)
				{
					UIHelper.SetContent(m_LabelReward,994, true);
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Account_Job_Normal && bfirst_job == false)
				{
					UIHelper.SetContent(m_LabelReward,994, true);
				}
				else
				{
					UIHelper.SetContent(m_LabelReward,738, true);
				}
				
				if(rewardType == EnumDefine.StageClearRewardT.Account_Normal && bfirst == false)
				{
					for(int i = 0; i < adventRewardT.UserFirstClearDropID.Length; ++i)
					{
						// The amount is read from the count array at the same index, so each count
						// array must be at least as long as its ID array.
						converItemID = FileManager.GetConvertItemInGsEvent(adventRewardT.UserFirstClearDropID[i],EnumDefine.StageClearT.ADVENT);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= adventRewardT.UserFirstClearNumID[i];
						SetItemInfo(itemData, amount);
					}
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Job_Noraml && bfirst_job == false)
				{
					for(int i = 0; i < adventRewardT.FirstClearDropID.Length; ++i)
					{
						converItemID = FileManager.GetConvertItemInGsEvent(adventRewardT.FirstClearDropID[i],EnumDefine.StageClearT.ADVENT);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= adventRewardT.FirstClearNum[i];
						SetItemInfo(itemData, amount);
					}
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Account_Job_Normal && bfirst == false)
				{
					for(int i = 0; i < adventRewardT.UserFirstClearDropID.Length; ++i)
					{
						converItemID = FileManager.GetConvertItemInGsEvent(adventRewardT.UserFirstClearDropID[i],EnumDefine.StageClearT.ADVENT);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= adventRewardT.UserFirstClearNumID[i];
						SetItemInfo(itemData, amount);
					}
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Account_Job_Normal && bfirst_job == false)
				{
					for(int i = 0; i < adventRewardT.FirstClearDropID.Length; ++i)
					{
						converItemID = FileManager.GetConvertItemInGsEvent(adventRewardT.FirstClearDropID[i],EnumDefine.StageClearT.ADVENT);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= adventRewardT.FirstClearNum[i];
						SetItemInfo(itemData, amount);
					}
				}
				else
				{
					// Reached when no first-clear condition holds, including a FirstClearFlag of
					// None or a stage already cleared for the relevant scope.
					for(int i = 0; i < adventRewardT.ItemDropID.Length; ++i)
					{
						converItemID = FileManager.GetConvertItemInGsEvent(adventRewardT.ItemDropID[i],EnumDefine.StageClearT.ADVENT);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= adventRewardT.ItemDropCount[i];
						SetItemInfo(itemData, amount);
					}
				}
				// Runs only when a reward row was found; with no row the lists stay empty but the
				// grid keeps its previous children.
				SetNormalRewardListInfo();
			}
		}
		else if(gamemodeT == EnumDefine.GameModeT.DAILY)
		{
			// Same logic as ADVENT using the daily dungeon tables and StageClearT.DAILY; here the
			// account count array is UserFirstClearNum.
			EnumDefine.JobT playerJobT = PlayerDataManager.GetActiveJobT();
			DailyDungeonData dailyD = FileManager.findDailyDungeonData(stageDifT, ichapter);
			DailyDungeonRewardList dailyDungeonRewardT = FileManager.findDailyDungeonRewardData(dailyD.RewardID);
			bool bfirst = false;
			bool bfirst_job = false;
			ItemData	itemData = null;
			int			amount = 0;
			EnumDefine.StageClearRewardT rewardType = EnumDefine.StageClearRewardT.None;
			int converItemID = 0;
			if(null != dailyDungeonRewardT)
			{
				rewardType = dailyDungeonRewardT.FirstClearFlag;
				bfirst 		= CommonHelper.IsClearedStage(EnumDefine.JobT.None, gamemodeT, dailyD.ID) ;
				bfirst_job 	= CommonHelper.IsClearedStage(PlayerDataManager.GetActiveJobT(), gamemodeT, dailyD.ID) ;
				
				if(rewardType == EnumDefine.StageClearRewardT.Account_Normal && bfirst == false)
				{
					UIHelper.SetContent(m_LabelReward,994, true);
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Job_Noraml && bfirst_job == false)
				{
					UIHelper.SetContent(m_LabelReward,994, true);
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Account_Job_Normal && bfirst == false)
				{
					UIHelper.SetContent(m_LabelReward,994, true);
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Account_Job_Normal && bfirst_job == false)
				{
					UIHelper.SetContent(m_LabelReward,994, true);
				}
				else
				{
					UIHelper.SetContent(m_LabelReward,738, true);
				}
				
				if(rewardType == EnumDefine.StageClearRewardT.Account_Normal && bfirst == false)
				{
					for(int i = 0; i < dailyDungeonRewardT.UserFirstClearDropID.Length; ++i)
					{
						converItemID = FileManager.GetConvertItemInGsEvent(dailyDungeonRewardT.UserFirstClearDropID[i],EnumDefine.StageClearT.DAILY);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= dailyDungeonRewardT.UserFirstClearNum[i];
						SetItemInfo(itemData, amount);
					}
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Job_Noraml && bfirst_job == false)
				{
					for(int i = 0; i < dailyDungeonRewardT.FirstClearDropID.Length; ++i)
					{
						converItemID = FileManager.GetConvertItemInGsEvent(dailyDungeonRewardT.FirstClearDropID[i],EnumDefine.StageClearT.DAILY);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= dailyDungeonRewardT.FirstClearNum[i];
						SetItemInfo(itemData, amount);
					}
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Account_Job_Normal && bfirst == false)
				{
					for(int i = 0; i < dailyDungeonRewardT.UserFirstClearDropID.Length; ++i)
					{
						converItemID = FileManager.GetConvertItemInGsEvent(dailyDungeonRewardT.UserFirstClearDropID[i],EnumDefine.StageClearT.DAILY);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= dailyDungeonRewardT.UserFirstClearNum[i];
						SetItemInfo(itemData, amount);
					}
				}
				else if(rewardType == EnumDefine.StageClearRewardT.Account_Job_Normal && bfirst_job == false)
				{
					for(int i = 0; i < dailyDungeonRewardT.FirstClearDropID.Length; ++i)
					{
						converItemID = FileManager.GetConvertItemInGsEvent(dailyDungeonRewardT.FirstClearDropID[i],EnumDefine.StageClearT.DAILY);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= dailyDungeonRewardT.FirstClearNum[i];
						SetItemInfo(itemData, amount);
					}
				}
				else
				{
					for(int i = 0; i < dailyDungeonRewardT.ItemDropID.Length; ++i)
					{
						converItemID = FileManager.GetConvertItemInGsEvent(dailyDungeonRewardT.ItemDropID[i],EnumDefine.StageClearT.DAILY);
						itemData = FileManager.findItemFromId(converItemID, false);
						amount 	= dailyDungeonRewardT.ItemDropCount[i];
						SetItemInfo(itemData, amount);
					}
				}
				SetNormalRewardListInfo();
			}
		}
		else if(gamemodeT == EnumDefine.GameModeT.POSADVENT)
		{
			List<PosAdventUnitRewardData> posRewardDataList = new List<PosAdventUnitRewardData>();
			// Fills the list through ref. Label 5499 is set in every case, and every entry is
			// shown, with RewardV as the item and RewardC as the amount.
			FileManager.GetPosAdventUnitRewardDataList(ichapter,(EnumDefine.PosAdventDiffT)stageDifT,ref posRewardDataList);
			UIHelper.SetContent(m_LabelReward,5499, true);
			ItemData itemData = null;
			int	amount = 0;
			int converItemID = 0;
			if(posRewardDataList!=null)
			{
				for(int i = 0; i < posRewardDataList.Count; ++i)
				{
					converItemID = FileManager.GetConvertItemInGsEvent(posRewardDataList[i].RewardV,EnumDefine.StageClearT.POSADVENT);
					itemData = FileManager.findItemFromId(converItemID, false);
					amount 	= posRewardDataList[i].RewardC;
					SetItemInfo(itemData, amount);
				}
				SetNormalRewardListInfo();
			}
		}
	}
	
	/// <summary>
	/// 아이템 정보를 설정(보유중인 아이템을 보여줌)
	/// </summary>
	private void SetItemInfo(ItemData itemData, int amount = 1)
	{
		// An item whose converted ID finds no ItemData adds no slot, and the other rewards still
		// show.
		if(itemData == null)
			return;
		
		// The item's Parts, Quality, Att and Job fields are each expanded into enum lists, and the
		// nested loops below create one _BaseItem per combination. If any list is empty, no item
		// is created.
		List<EnumDefine.PartsT> partsList = new List<EnumDefine.PartsT>();
		List<EnumDefine.QualityT> qualityList = new List<EnumDefine.QualityT>();
		List<EnumDefine.DmgAttT> attributeList = new List<EnumDefine.DmgAttT>();
		List<EnumDefine.JobT> jobList = new List<EnumDefine.JobT>();
		
		ItemHelper.GetItemPartsInfos(itemData.Parts, partsList);
		ItemHelper.GetItemQualityInfos(itemData.Quality, qualityList);
		ItemHelper.GetItemAttributeInfos(itemData.Att, attributeList);
		ItemHelper.GetItemJobInfos(itemData.Job, jobList);
		
		for(int i = 0; i < partsList.Count; ++i)
		{
			for(int j = 0; j < qualityList.Count; ++j)
			{
				for(int k = 0; k < attributeList.Count; ++k)
				{
					for(int l = 0; l < jobList.Count; ++l)
					{
						_BaseItem baseItem = new _BaseItem();
						
						// save item info into obj
						baseItem.SetPartsType(partsList[i]);
						baseItem.SetId(itemData.ID);
						baseItem.SetItemType((EnumDefine.ItemT)itemData.Type);
						baseItem.SetItemSubType(itemData.SubType);
						baseItem.SetQuality(qualityList[j]);
						baseItem.SetAttributeT(attributeList[k]);
						baseItem.SetJobType(jobList[l]);
						baseItem.SetGrade(itemData.Grade);
						baseItem.SetRefID(itemData.Ref);
						baseItem.SetStackCount(amount);
						// Preview items always show level 1, and the reward amount is used as both
						// stack count and amount.
						baseItem.SetLevel(1);
						baseItem.SetAmount(amount);
						baseItem.SetLastInfo(false);
						baseItem.SetItemSkillType(itemData.SkillType);
						
						// 슬롯에서 우선 추가되어야 하는 아이템들을 여기에 추가
						// 나중에 리스트에 삽입 시 우선으로 넣어줌.
						if( i == 0 && j == 0 && k == 0 && l == 0 )
						{
							// Example: parts {A,B}, quality {Q}, attribute {X}, jobs {J1,J2,J3}
							// give 2×1×1×3 = 6 items. Only (A,Q,X,J1) goes to the first list; the
							// other 5 go to the random list.
							m_NormalRewardItemList.Add(baseItem);
						}
						else
						{
							m_NormalRewardRandomItemList.Add(baseItem);
						}
					}
				}					
			}
		}
	}

	private void SetNormalRewardListInfo()
	{
		// Without a grid nothing is drawn, but the lists built by SetItemInfo remain.
		if( null == m_NormalRewardGridObj )
		{
			return;
		}
		
		// Make AdventRewardItem
		UIHelper.MakeGridNum(m_NormalRewardGridObj, m_NormalRewardItemList.Count+m_NormalRewardRandomItemList.Count, m_InvenItem, false);
		
		// Set the AdventRewardItem
		int index = 0;
		// 일반 아이템 리스트
		for(int i = 0; i < m_NormalRewardItemList.Count; ++i)
		{
			_BaseItem slotItem = m_NormalRewardItemList[i];

			// index carries on across both loops. With 2 normal and 5 random items, the random
			// ones fill children 2 to 6, so the grid needs at least the summed count of children.
			GameObject inven_itemObj = m_NormalRewardGridObj.transform.GetChild(index++).gameObject;
			inven_itemObj.SetActive(true);
			// Scale is reset to one for every reused child before it is filled.
			inven_itemObj.transform.localScale = new Vector3(1f, 1f, 1f);					
			InvenItem_UnitUI invenUnitScript = inven_itemObj.GetComponent<InvenItem_UnitUI>();
			invenUnitScript.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			invenUnitScript.SetInfo(slotItem);
		}
			
		for(int i = 0; i < m_NormalRewardRandomItemList.Count; ++i)
		{
			_BaseItem slotItem = m_NormalRewardRandomItemList[i];
			
			GameObject inven_itemObj = m_NormalRewardGridObj.transform.GetChild(index++).gameObject;
			inven_itemObj.SetActive(true);
			inven_itemObj.transform.localScale = new Vector3(1f, 1f, 1f);					
			InvenItem_UnitUI invenUnitScript = inven_itemObj.GetComponent<InvenItem_UnitUI>();
			invenUnitScript.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			invenUnitScript.SetInfo(slotItem);
		}
				
		// Repositioned only after every child is set so the layout covers the full count, then the
		// scroll view springs back to its origin.
		m_NormalRewardGridObj.GetComponent<UIGrid>().Reposition();
		SpringPanel.Begin(m_NormalRewardScrollView.gameObject, Vector3.zero, 8f);
	}	
}

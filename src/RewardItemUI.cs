/*
 * Builds the reward preview for one stage as two inventory-style grids, one for a normal clear and
 * one for a time-attack clear. SetStageInfo must run first, because both builders read the stored
 * stage data. Each builder empties its two lists and picks a drop table from the first-clear flag
 * and the account and job clear state. It then turns each drop ID into item data and expands each
 * item into one entry per combination of parts, quality, attribute and job. The first combination
 * of each item goes to the main list and the rest to the secondary list, and the grid shows main
 * entries first.
 */
using UnityEngine;
using System.Collections.Generic;


public class RewardItemUI : MonoBehaviour
{
    /// <summary>
    /// Prefab passed to UIHelper.MakeGridNum to create grid cells; each cell must carry an
    /// InvenItem_UnitUI component, or the fill loops fail on GetComponent.
    /// </summary>
    public GameObject	m_InvenItem;
    
    public GameObject 		m_NormalRewardGridObj;
    public UIScrollView 	m_NormalRewardScrollView;
    
    public GameObject 		m_TimeAttackRewardGridObj;
    public UIScrollView 	m_TimeAttackRewardScrollView;
        

	/// <summary>
	/// Stage whose RewardID selects the reward table and whose ID drives the clear checks; it is
	/// null until SetStageInfo runs.
	/// </summary>
	private StageData								m_Stagedata;
	/// <summary>
	/// Holds, for each item data, only the first combination of its parts, quality, attribute and
	/// job lists.
	/// </summary>
	private List<_BaseItem>							m_NormalRewardItemList 				= new List<_BaseItem>();
	/// <summary>
	/// Holds every other combination; these are drawn in the grid after all main entries.
	/// </summary>
	private List<_BaseItem>							m_NormalRewardRandomItemList 		= new List<_BaseItem>();
	
	private List<_BaseItem>							m_TimeAttackRewardItemList 			= new List<_BaseItem>();
	private List<_BaseItem>							m_TimeAttackRewardRandomItemList 	= new List<_BaseItem>();

	private EnumDefine.StageClearT m_StageType = EnumDefine.StageClearT.Min;
	private bool m_IsClearStage = false;
	//==============================================================================
	void OnDestroy()
	{
		m_InvenItem 				= null;
		
		m_NormalRewardGridObj		= null;	
		m_NormalRewardScrollView 	= null;

		m_TimeAttackRewardGridObj = null;	
		m_TimeAttackRewardScrollView = null;

		// After this the four lists are null, so a builder called later would fail when it indexes
		// them.
		for(int i = 0; i < m_NormalRewardItemList.Count; i++)
		{
			m_NormalRewardItemList[i] = null;
		}
		m_NormalRewardItemList.Clear();
		m_NormalRewardItemList		= null;

		for(int i = 0; i < m_NormalRewardRandomItemList.Count; i++)
		{
			m_NormalRewardRandomItemList[i] = null;
		}
		m_NormalRewardRandomItemList.Clear();
		m_NormalRewardRandomItemList = null;

		for(int i = 0; i < m_TimeAttackRewardItemList.Count; i++)
		{	
			m_TimeAttackRewardItemList[i] = null;
		}
		m_TimeAttackRewardItemList.Clear();
		m_TimeAttackRewardItemList = null;
		
		for(int i = 0; i < m_TimeAttackRewardRandomItemList.Count; i++)
		{	
			m_TimeAttackRewardRandomItemList[i] = null;
		}
		m_TimeAttackRewardRandomItemList.Clear();	
		m_TimeAttackRewardRandomItemList = null;
		
		m_Stagedata  = null;
	}
	//==============================================================================
	
	void Awake () 
	{
	}

	//=======================================================
	// 				PUBILC FUNC 
	//=======================================================	
	
	public void SetStageInfo( EnumDefine.StageClearT stageT, StageData stagedata )
	{
		// Only stores the values; the grids are built by SetNomarInvenItem or
		// SetTimeAttackInvenItem, which both read m_Stagedata.
		m_StageType = stageT;
		m_Stagedata = stagedata;
	}
	
	//========================================================
	// 				NORMAL INVEN FUNC 
	//========================================================	
	private void SetNomarInvenItem()
	{
		// Earlier entries are dropped first, so a rebuild never appends to old results.
		for(int i = 0; i < m_NormalRewardItemList.Count; i++)
		{	
			m_NormalRewardItemList[i] = null;
		}
		m_NormalRewardItemList.Clear();
		
		for(int i = 0; i < m_NormalRewardRandomItemList.Count; i++)
		{	
			m_NormalRewardRandomItemList[i] = null;
		}
		m_NormalRewardRandomItemList.Clear();
		
		// The active job is needed for the per-job clear check below.
		EnumDefine.JobT curJobT = PlayerDataManager.GetActiveJobT();

		StageRewardData stageReward = FileManager.findStageRewardDataFromId(m_Stagedata.RewardID);
		ItemData sItemData = null;	
		int amount = 0;
		EnumDefine.StageClearRewardT firstClearFlag = stageReward.FirstClearFlag;
		
		bool IsClearUserNormal =  CommonHelper.IsClearStage(m_Stagedata.ID);
		bool IsClearJobNortmal =  CommonHelper.IsClearStage(curJobT, m_Stagedata.ID);
		int fake = 0;
		// Account_Normal uses the account first-clear drops while the account has not cleared the
		// stage, and Job_Noraml uses the job first-clear drops while the active job has not.
		// Account_Job_Normal tries the account drops first, then the job drops. For example, with
		// Account_Job_Normal, the account cleared and the job not cleared, the third branch is
		// skipped and the fourth runs. Any other flag, or a stage already cleared, falls to the
		// ordinary drop table.
		if( firstClearFlag == EnumDefine.StageClearRewardT.Account_Normal && IsClearUserNormal ==  false )
		{
			// Each count array is read at the same index as its ID array, so it must be at least
			// as long as that ID array.
			for(int i = 0; i < stageReward.UserFirstClearDropID.Length; i++)
			{
				// Each drop ID goes through GetConvertItemInGsEvent with StageClearT.Min before
				// lookup, and the converted ID is the one displayed.
				fake = FileManager.GetConvertItemInGsEvent(stageReward.UserFirstClearDropID[i], EnumDefine.StageClearT.Min);
				sItemData = FileManager.findItemFromId(fake, false);
				amount = stageReward.UserFirstClearNumID[i];
				SetItemInfo( sItemData, amount);
			}
		}
		else if( firstClearFlag == EnumDefine.StageClearRewardT.Job_Noraml && IsClearJobNortmal ==  false )
		{
			for(int i = 0; i < stageReward.FirstClearDropID.Length; i++)
			{
				fake = FileManager.GetConvertItemInGsEvent(stageReward.FirstClearDropID[i], EnumDefine.StageClearT.Min);
				sItemData = FileManager.findItemFromId(fake, false);
				amount 		= stageReward.FirstClearNum[i];
				SetItemInfo( sItemData, amount);
			}		
		}
		else if( firstClearFlag == EnumDefine.StageClearRewardT.Account_Job_Normal && IsClearUserNormal ==  false )
		{
			for(int i = 0; i < stageReward.UserFirstClearDropID.Length; i++)
			{
				fake = FileManager.GetConvertItemInGsEvent(stageReward.UserFirstClearDropID[i], EnumDefine.StageClearT.Min);
				sItemData = FileManager.findItemFromId(fake, false);
				amount = stageReward.UserFirstClearNumID[i];
				SetItemInfo( sItemData, amount);
			}
		}
		else if( firstClearFlag == EnumDefine.StageClearRewardT.Account_Job_Normal && IsClearJobNortmal ==  false )
		{
			for(int i = 0; i < stageReward.FirstClearDropID.Length; i++)
			{
				fake = FileManager.GetConvertItemInGsEvent(stageReward.FirstClearDropID[i], EnumDefine.StageClearT.Min);
				sItemData = FileManager.findItemFromId(fake, false);
				amount 		= stageReward.FirstClearNum[i];
				SetItemInfo( sItemData, amount);
			}		
		}
		else
		{
			for(int i = 0; i < stageReward.ItemDropID.Length; i++)
			{
				fake = FileManager.GetConvertItemInGsEvent(stageReward.ItemDropID[i], EnumDefine.StageClearT.Min);
				sItemData = FileManager.findItemFromId(fake, false);
				amount 		= stageReward.ItemDropCount[i];
				SetItemInfo( sItemData, amount);
			}
		}
		
		
		// The grid is filled once, after every drop has been expanded into the lists.
		SetNormalRewardListInfo();
	}
	
	
	/// <summary>
	/// Expands one item into the cross product of its parts, quality, attribute and job values. For
	/// example, 2 parts, 1 quality, 3 attributes and 1 job give 6 entries: 1 in the main list and 5
	/// in the secondary list. If any of the four lists comes back empty, nothing is added, and a
	/// null item is skipped.
	/// </summary>
	private void SetItemInfo( ItemData itemData, int amount)
	{
		if( itemData == null)
			return;
		
		// These are fresh lists for each call, filled by ItemHelper from the item's Parts,
		// Quality, Att and Job fields.
		List<EnumDefine.PartsT> parts = new List<EnumDefine.PartsT>();
		List<EnumDefine.QualityT> quality= new List<EnumDefine.QualityT>();
		List<EnumDefine.DmgAttT> attribute = new List<EnumDefine.DmgAttT>();	
		List<EnumDefine.JobT> job= new List<EnumDefine.JobT>();
		
		ItemHelper.GetItemPartsInfos(itemData.Parts, parts);
		ItemHelper.GetItemQualityInfos(itemData.Quality, quality);
		ItemHelper.GetItemAttributeInfos(itemData.Att, attribute);
		ItemHelper.GetItemJobInfos(itemData.Job, job);
		
		for( int i = 0 ; i < parts.Count;i++ )
		{
			for( int v = 0 ; v < quality.Count;v++ )
			{
				for( int j = 0 ; j < attribute.Count; j++)
				{
					for( int k = 0 ; k < job.Count; k++)
					{
						_BaseItem item = new _BaseItem();
						item.SetPartsType(parts[i]);
						item.SetId(itemData.ID);
						item.SetItemType((EnumDefine.ItemT)itemData.Type);
						item.SetItemSubType(itemData.SubType);
						item.SetQuality(quality[v]);
						item.SetAttributeT(attribute[j]);		//공이냐,불이냐,물이냐,번개냐.
						item.SetJobType(job[k]);
						item.SetGrade(itemData.Grade);
						item.SetRefID(itemData.Ref);
						// Stack count and amount both take the reward count, and level is fixed at
						// 1 for display.
						item.SetStackCount(amount);
						item.SetLevel(1);
						item.SetAmount(amount);
						item.SetLastInfo(false);
						item.SetItemSkillType(itemData.SkillType);
						
						// Only the combination where all four indexes are 0 becomes the item's
						// main entry.
						if( i == 0 && v == 0 && j == 0 && k == 0 )
						{
							m_NormalRewardItemList.Add(item);
						}
						else
						{
							m_NormalRewardRandomItemList.Add(item);
						}
					}
				}
			}
		}
	}
	
	
	
	//일반 리워드 리스트 인벤토리 처럼 생성하기.
	private void SetNormalRewardListInfo()
	{
		// With no grid assigned, the lists stay filled but nothing is drawn.
		if(m_NormalRewardGridObj == null)
			return;
		
		// The grid is sized to both lists together, so every entry has its own child cell.
		UIHelper.MakeGridNum(m_NormalRewardGridObj, m_NormalRewardItemList.Count + m_NormalRewardRandomItemList.Count ,m_InvenItem, false);
		
		for(int i = 0; i < m_NormalRewardItemList.Count; i++)
		{
			_BaseItem item = m_NormalRewardItemList[i];	
			GameObject itemObj = m_NormalRewardGridObj.transform.GetChild(i).gameObject;
			itemObj.SetActive(true);
			itemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			InvenItem_UnitUI itemUI = itemObj.GetComponent<InvenItem_UnitUI>();
			itemUI.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			itemUI.SetInfo(item);
		}
		
		for(int i = 0; i < m_NormalRewardRandomItemList.Count; i++)
		{
			_BaseItem item = m_NormalRewardRandomItemList[i];
			// Secondary entries follow the main ones. With 2 main and 5 secondary entries,
			// secondary index 0 goes to child 2 and index 4 to child 6.
			GameObject itemObj = m_NormalRewardGridObj.transform.GetChild(i + m_NormalRewardItemList.Count ).gameObject;
			itemObj.SetActive(true);
			itemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			InvenItem_UnitUI itemUI = itemObj.GetComponent<InvenItem_UnitUI>();
			itemUI.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			itemUI.SetInfo(item);
		}
	
		
		// Cells are laid out only after all of them are filled; then the scroll view springs back
		// to the origin with strength 8.
		m_NormalRewardGridObj.GetComponent<UIGrid>().Reposition();		
		SpringPanel.Begin(m_NormalRewardScrollView.gameObject, Vector3.zero, 8.0f);		//entire grid 등록시 대신 scroll view 등록
	}

	//========================================================
	// 				TIME ATTACK INVEN FUNC 
	//========================================================	
	private void SetTimeAttackInvenItem()
	{			
		// Mirrors the normal builder, but reads the time-attack reward table and clear records
		// into the time-attack lists.
		for(int i = 0; i < m_TimeAttackRewardItemList.Count; i++)
		{	
			m_TimeAttackRewardItemList[i] = null;
		}
		m_TimeAttackRewardItemList.Clear();
		
		for(int i = 0; i < m_TimeAttackRewardRandomItemList.Count; i++)
		{
			m_TimeAttackRewardRandomItemList[i] = null;
		}
		m_TimeAttackRewardRandomItemList.Clear();
		
		EnumDefine.JobT curJobT = PlayerDataManager.GetActiveJobT();
		
		TimeAttackRewardData timeAttackReward = FileManager.findTimeAttackRewardDataFromId( m_Stagedata.RewardID );
		ItemData sItemData = null;	
		int amount = 0;
		EnumDefine.StageClearRewardT firstClearFlag = timeAttackReward.FirstClearFlag;
		
		// Both clear checks pass StageClearT.TIMEATTACK, so they read time-attack clear state
		// rather than the checks used by the normal builder.
		bool IsClearUserNormal =  CommonHelper.IsClearStage( EnumDefine.StageClearT.TIMEATTACK, m_Stagedata.ID);
		bool IsClearJobNortmal =  CommonHelper.IsClearStage( EnumDefine.StageClearT.TIMEATTACK, curJobT,  m_Stagedata.ID);
		int fake = 0;
		if( firstClearFlag == EnumDefine.StageClearRewardT.Account_Normal && IsClearUserNormal == false )
		{
			for(int i = 0; i < timeAttackReward.UserFirstClearDropID.Length; i++)
			{
				// Conversion here passes StageClearT.TIMEATTACK instead of Min.
				fake = FileManager.GetConvertItemInGsEvent(timeAttackReward.UserFirstClearDropID[i], EnumDefine.StageClearT.TIMEATTACK);
				sItemData = FileManager.findItemFromId(fake, false);
				amount = timeAttackReward.UserFirstClearNumID[i];
				SetTimeAttackItemInfo( sItemData, amount );
			}
		}
		else if( firstClearFlag == EnumDefine.StageClearRewardT.Job_Noraml && IsClearJobNortmal == false )
		{
			for(int i = 0; i < timeAttackReward.FirstClearDropID.Length; i++)
			{
				fake = FileManager.GetConvertItemInGsEvent(timeAttackReward.FirstClearDropID[i], EnumDefine.StageClearT.TIMEATTACK);
				sItemData = FileManager.findItemFromId(fake, false);
				amount 		= timeAttackReward.FirstClearNum[i];
				SetTimeAttackItemInfo( sItemData, amount );
			}		
		}
		else if( firstClearFlag == EnumDefine.StageClearRewardT.Account_Job_Normal && IsClearUserNormal == false )
		{
			for(int i = 0; i < timeAttackReward.UserFirstClearDropID.Length; i++)
			{
				fake = FileManager.GetConvertItemInGsEvent(timeAttackReward.UserFirstClearDropID[i], EnumDefine.StageClearT.TIMEATTACK);
				sItemData = FileManager.findItemFromId(fake, false);
				amount = timeAttackReward.UserFirstClearNumID[i];
				SetTimeAttackItemInfo( sItemData, amount );
			}
		}
		else if( firstClearFlag == EnumDefine.StageClearRewardT.Account_Job_Normal && IsClearJobNortmal == false )
		{
			for(int i = 0; i < timeAttackReward.FirstClearDropID.Length; i++)
			{
				fake = FileManager.GetConvertItemInGsEvent(timeAttackReward.FirstClearDropID[i], EnumDefine.StageClearT.TIMEATTACK);
				sItemData = FileManager.findItemFromId(fake, false);
				amount 		= timeAttackReward.FirstClearNum[i];
				SetTimeAttackItemInfo( sItemData, amount );
			}		
		}
		else
		{
			for(int i = 0; i < timeAttackReward.ItemDropID.Length; i++)
			{
				fake = FileManager.GetConvertItemInGsEvent(timeAttackReward.ItemDropID[i], EnumDefine.StageClearT.TIMEATTACK);
				sItemData = FileManager.findItemFromId(fake, false);
				amount 		= timeAttackReward.ItemDropCount[i];
				SetTimeAttackItemInfo( sItemData, amount );
			}
		}
		
		SetTimeAttackRewardListInfo();
	}
	
	
	/// <summary>
	/// Same cross-product expansion as SetItemInfo, with the first combination going to
	/// m_TimeAttackRewardItemList and the rest to the random list.
	/// </summary>
	private void SetTimeAttackItemInfo( ItemData itemData, int amount)
	{
		if( itemData == null)
			return;
		
		List<EnumDefine.PartsT> parts = new List<EnumDefine.PartsT>();
		List<EnumDefine.QualityT> quality= new List<EnumDefine.QualityT>();
		List<EnumDefine.DmgAttT> attribute = new List<EnumDefine.DmgAttT>();	
		List<EnumDefine.JobT> job= new List<EnumDefine.JobT>();
		
		ItemHelper.GetItemPartsInfos(itemData.Parts, parts);
		ItemHelper.GetItemQualityInfos(itemData.Quality, quality);
		ItemHelper.GetItemAttributeInfos(itemData.Att, attribute);
		ItemHelper.GetItemJobInfos(itemData.Job, job);
		
		for( int i = 0 ; i < parts.Count;i++ )
		{
			for( int v = 0 ; v < quality.Count;v++ )
			{
				for( int j = 0 ; j < attribute.Count; j++)
				{
					for( int k = 0 ; k < job.Count; k++)
					{
						_BaseItem item = new _BaseItem();
						item.SetPartsType(parts[i]);
						item.SetId(itemData.ID);
						item.SetItemType((EnumDefine.ItemT)itemData.Type);
						item.SetItemSubType(itemData.SubType);
						item.SetQuality(quality[v]);
						item.SetAttributeT(attribute[j]);		//공이냐,불이냐,물이냐,번개냐.
						item.SetJobType(job[k]);
						item.SetGrade(itemData.Grade);
						item.SetRefID(itemData.Ref);
						item.SetStackCount(amount);
						item.SetLevel(1);
						item.SetAmount(amount);
						item.SetLastInfo(false);
						item.SetItemSkillType(itemData.SkillType);
						
						if( i == 0 && v == 0 && j == 0 && k == 0 )
						{
							m_TimeAttackRewardItemList.Add(item);
						}
						else
						{
							m_TimeAttackRewardRandomItemList.Add(item);
						}
					}
				}
			}
		}
	}
	
	//타임어택 리워드 리스트 인벤토리 처럼 생성하기.
	private void SetTimeAttackRewardListInfo()
	{
		// With no grid assigned, the lists stay filled but nothing is drawn.
		if(m_TimeAttackRewardGridObj == null)
			return;
		
		UIHelper.MakeGridNum(m_TimeAttackRewardGridObj, m_TimeAttackRewardItemList.Count + m_TimeAttackRewardRandomItemList.Count ,m_InvenItem, false);
		
		for(int i = 0; i < m_TimeAttackRewardItemList.Count; i++)
		{
			_BaseItem item = m_TimeAttackRewardItemList[i];	
			GameObject itemObj = m_TimeAttackRewardGridObj.transform.GetChild(i).gameObject;
			itemObj.SetActive(true);
			itemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			InvenItem_UnitUI itemUI = itemObj.GetComponent<InvenItem_UnitUI>();
			itemUI.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			itemUI.SetInfo(item);
		}
		
		for(int i = 0; i < m_TimeAttackRewardRandomItemList.Count; i++)
		{
			_BaseItem item = m_TimeAttackRewardRandomItemList[i];
			// Secondary entries start right after the main entries, at child index i plus the main
			// count.
			GameObject itemObj = m_TimeAttackRewardGridObj.transform.GetChild(i + m_TimeAttackRewardItemList.Count ).gameObject;
			itemObj.SetActive(true);
			itemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			InvenItem_UnitUI itemUI = itemObj.GetComponent<InvenItem_UnitUI>();
			itemUI.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			itemUI.SetInfo(item);
		}
		
		
		// Cells are laid out after filling, then the time-attack scroll view springs back to the
		// origin.
		m_TimeAttackRewardGridObj.GetComponent<UIGrid>().Reposition();	
		SpringPanel.Begin(m_TimeAttackRewardScrollView.gameObject, Vector3.zero, 8.0f);		//entire grid 등록시 대신 scroll view 등록

	}
}

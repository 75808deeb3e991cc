/*
 * Builds and shows the tier reward table. Init reads the rank reward rows from FileManager,
 * creates a set number of UnitInfo groups and feeds the rows in order into the current group until
 * that group reports complete, then moves on to the next group. RefreshGridItems is the draggable
 * panel's fill callback and passes each group to its row through a SetInfo message. The list is
 * built only once, guarded by m_bInit.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpRankInfoUI : MonoBehaviour
{
	#region
	/* Hellgate Ranking*/
	public  UILabel 		m_LabelTierReward;
	public  UILabel 		m_LabelTierFirstReward;
	public  UIDraggablePanel2 m_DragablePanel2_TierInfo;
	public  GameObject		m_TierInfo_Unit;
	public List<PvpRankInfoUI.UnitInfo> m_RankInfoList = new List<PvpRankInfoUI.UnitInfo>();
	#endregion
	
	private bool m_bInit = false;

	#region Variables
	/// <summary>
	/// One table row: either a single top tier or a tier split into three numbered sub-tiers, held
	/// in the three-slot arrays.
	/// </summary>
	public class UnitInfo
	{
		public bool 		m_bInit = false;
		public bool			m_bIsOneTop = false;
		public EnumDefine.PvpRankingT	m_RankT = EnumDefine.PvpRankingT.eIng;
		
		public string		m_RankName = string.Empty;
		public string		m_SprName = string.Empty;
		public int			m_FirstRankInReward = 0;
		public int[] 		m_TireNum 			= new int[3];
		public int[] 		m_RankMin 			= new int[3];
		public int[] 		m_RankMax 			= new int[3];
		public int[] 		m_ScoreMin 			= new int[3];
		public int[] 		m_ScoreMax 			= new int[3];
		public int[] 		m_WeeklyReward 		= new int[3];
		
		public void Destroy()
		{
			m_RankName = null;
			m_SprName = null;
			m_FirstRankInReward = 0;
			for(int i = 0 ; i < 3 ; ++i)
			{
				m_TireNum[i] = 0;
				m_RankMin[i] = 0;
				m_RankMax[i] = 0;
				m_ScoreMin[i] = 0;
				m_ScoreMax[i] = 0;
				m_WeeklyReward[i] =  0;
			}
			m_TireNum = null;
			m_RankMin = null;
			m_RankMax = null;
			m_ScoreMin = null;
			m_ScoreMax = null;
			m_WeeklyReward = null;
		}

		/// <summary>
		/// A row with DescNum 0 fills slot 0 and completes a top tier at once. Rows 1 to 3 fill
		/// slot DescNum-1, and DescNum 3 completes the group; the name, sprite and first reward
		/// come only from the 0 or 3 row. Example: rows 1, 2, 3 fill slots 0, 1, 2 and the third
		/// closes the group, after which any further row is ignored.
		/// </summary>
		public void AddInfo( PvpRankRewardData data)
		{
			if(m_bInit)
				return;

			if(data.DescNum == 0)
			{
				m_bIsOneTop = true;
				m_RankT = data.RankingT;
				m_RankName = data.Desc;
				m_SprName = data.SpriteName;
				
				// A first reward counts only when its type is 1; any other type stores 0, and
				// weekly rewards below follow the same rule.
				if(data.First_RewardT == 1)
					m_FirstRankInReward = data.First_RewardV;
				else
					m_FirstRankInReward = 0;
			}
			else if(data.DescNum == 3)
			{
				m_bIsOneTop = false;
				m_RankT = data.RankingT;
				m_RankName = data.Desc;
				m_SprName = data.SpriteName;
				
				if(data.First_RewardT == 1)
					m_FirstRankInReward = data.First_RewardV;
				else
					m_FirstRankInReward = 0;
			}
			
			if(data.DescNum == 0)
			{
				m_TireNum[0] 		= data.DescNum;
				m_RankMin[0] 		= data.RankMin;
				m_RankMax[0] 		= data.RankMax;
				m_ScoreMin[0] 		= data.Min;
				m_ScoreMax[0]		= data.Max;
				if(data.Reward_RewardT == 1)
					m_WeeklyReward[0] 	= data.Reward_RewardV;
				else
					m_WeeklyReward[0] 	= 0;
					
				m_bInit = true;
			}			
			else
			{
				m_TireNum[data.DescNum - 1] 		= data.DescNum;
				m_RankMin[data.DescNum - 1] 		= data.RankMin;
				m_RankMax[data.DescNum - 1] 		= data.RankMax;
				m_ScoreMin[data.DescNum - 1] 		= data.Min;
				m_ScoreMax[data.DescNum - 1]		= data.Max;
				
				if(data.Reward_RewardT == 1)
					m_WeeklyReward[data.DescNum - 1] 	= data.Reward_RewardV;
				else
					m_WeeklyReward[data.DescNum - 1] 	= 0;
					
				if(data.DescNum == 3)
					m_bInit = true;
			}
		}
	}
	#endregion Variables
	
	void OnDestroy()
	{
		m_LabelTierReward = null;
		m_LabelTierFirstReward = null;
		
		for(int i = 0 ; i < m_RankInfoList.Count ; ++i)
		{
			m_RankInfoList[i].Destroy();
			m_RankInfoList[i] = null;
		}
		m_RankInfoList.Clear();
		m_RankInfoList = null;
					
		m_DragablePanel2_TierInfo = null;
		m_TierInfo_Unit = null;
	}
	
	public void RefreshGridItems( UIListItem item , int index)
	{
		// There is nothing to show until Init has filled the list.
		if( m_RankInfoList.Count <= 0) 
			return;

		item.Target.SetActive (true);
		item.Target.SendMessage( "SetInfo" , m_RankInfoList[ index] );
	}
		
	private void Init( EnumDefine.PvPRankRewardInfoT infoT)
	{
		m_bInit = true;
		List<PvpRankRewardData>  tempData;

		tempData = FileManager.GetPvp11RankRewardDataList();
		
		// The first row's RankID sets the group count: nLeaderTireNum + 2 empty groups are
		// created, so RankID 5 gives 7.
		int nLeaderTireNum = tempData[0].RankID;
				
		for(int i = 0 ; i <= nLeaderTireNum + 1 ; ++i)							
		{
			PvpRankInfoUI.UnitInfo info = new PvpRankInfoUI.UnitInfo();
			m_RankInfoList.Add(info);
		}
				
		int listcount = 0;
		// Rows are consumed in table order, so each group's rows must be adjacent and must end
		// with DescNum 0 or 3 for the next group to start.
		for(int i = 0; i  < tempData.Count ; ++i )
		{
			m_RankInfoList[listcount].AddInfo(tempData[i]);

			if(m_RankInfoList[listcount].m_bInit)
				++listcount;
		}

	}
		
	private void SetInfo( EnumDefine.PvPRankRewardInfoT pvpT )
	{
		if( m_bInit == false )
		{
			Init( pvpT );
		}
		
		// The panel is sized to the whole list and calls back RefreshGridItems to fill its items.
		m_DragablePanel2_TierInfo.Init( m_RankInfoList.Count , true, RefreshGridItems);
	}
	
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelTierReward ) ;
		UIHelper.ResetUILabelContent( m_LabelTierFirstReward ) ;
	}
		
	void OnEnable()
	{	

	}
	
	void Start()
	{	
	}
	
	void Update()
	{
	}
	
}

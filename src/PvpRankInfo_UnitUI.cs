/*
 * Displays one group from PvpRankInfoUI's tier table. SetInfo is private but still reachable
 * through the SendMessage call in RefreshGridItems; it stores the group and switches between a
 * single-tier layout that uses slot 0 and a three-sub-tier layout that fills each label array slot
 * by slot. SetLabelRankScore picks the condition text for a slot from either the rank range or the
 * minimum score, depending on the group's ranking type.
 */
using UnityEngine;

public class PvpRankInfo_UnitUI : cUIScrollListBase {
	
	private PvpRankInfoUI.UnitInfo m_Info;
	
	public UISprite			m_RankMarkSpr;
	public GameObject		m_TierNumObjForTop;
	public GameObject		m_TierNumObj;
	public UILabel			m_LabelRankNameForTop;
	public UILabel			m_LabelScoreForTop;
	public UILabel			m_LabelWeeklyRubyCntForTop;
	/// <summary>
	/// Each label array is indexed in step with the three-slot UnitInfo arrays, so it should hold
	/// one label per sub-tier.
	/// </summary>
	public UILabel[]		m_LabelRankName = new UILabel[3];
	public UILabel[]		m_LabelScore    = new UILabel[3];
	public UILabel[]		m_LabelWeeklyRubyCnt = new UILabel[3];
	public UILabel			m_LabelFirstRubyNum;
	public UILabel			m_LabelFirstRankIn;
	public GameObject 		m_OnlyTop;
	public GameObject 		m_Others;
	
	private void SetInfo( PvpRankInfoUI.UnitInfo info)
	{
		m_Info = info;
		
		m_RankMarkSpr.spriteName = m_Info.m_SprName;

		if(m_Info.m_bIsOneTop)
		{
			m_OnlyTop.SetActive(true);
			m_TierNumObjForTop.SetActive(true);
			m_Others.SetActive(false);
			m_TierNumObj.SetActive(false);
									
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}" , m_Info.m_RankName);
			m_LabelRankNameForTop.text = GeneralDefine.m_SB.ToString();
			
			SetLabelRankScore( m_LabelScoreForTop , 0);

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}" , m_Info.m_WeeklyReward[0] );
			m_LabelWeeklyRubyCntForTop.text = GeneralDefine.m_SB.ToString();	
		}
		else
		{
			m_OnlyTop.SetActive(false);
			m_TierNumObjForTop.SetActive(false);
			m_Others.SetActive(true);
			m_TierNumObj.SetActive(true);
			
			for(int i = 0 ; i < m_LabelRankName.Length ; ++i)
				UIHelper.SetContentArgs( m_LabelRankName[i] , 5474 , false , new object[]{ m_Info.m_RankName , m_Info.m_TireNum[i] } );
				
			for(int i = 0 ; i < m_LabelScore.Length ; ++i)
				SetLabelRankScore( m_LabelScore[i] , i);

			for(int i = 0 ; i < m_LabelWeeklyRubyCnt.Length ; ++i)
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0:n0}" , m_Info.m_WeeklyReward[i] );
				m_LabelWeeklyRubyCnt[i].text = GeneralDefine.m_SB.ToString();	
			}

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}" , m_Info.m_FirstRankInReward );
			m_LabelFirstRubyNum.text = GeneralDefine.m_SB.ToString();
			
			// The first-entry reward and its caption appear only in the multi-tier layout.
			UIHelper.SetContent( m_LabelFirstRankIn , 5463 , false);
		}
	}
	
	private void SetLabelRankScore(UILabel label , int num)
	{
		// For the in-progress ranking type the condition is a rank: with RankMin 11 and RankMax 50
		// both values are passed, while 1 and 1 pass only the single rank. Any other type shows
		// the slot's minimum score instead.
		if(m_Info.m_RankT == EnumDefine.PvpRankingT.eIng)
		{
			if(m_Info.m_RankMin[num] != m_Info.m_RankMax[num] )
			{
				UIHelper.SetContentArgs( label , 5465 , true , new object[]{ m_Info.m_RankMin[num] , m_Info.m_RankMax[num] } );
			}
			else
			{
				UIHelper.SetContentArgs( label , 5465 , false , new object[]{ m_Info.m_RankMin[num] } );
			}
		}
		else
		{
			UIHelper.SetContentArgs( label , 5466 , true , new object[]{ m_Info.m_ScoreMin[num] } );
		}
	}
	
	void OnDestroy()
	{
		m_Info = null;
		m_RankMarkSpr = null;
		m_TierNumObjForTop = null;
		m_TierNumObj = null;
		m_LabelRankNameForTop = null;
		m_LabelScoreForTop = null;
		m_LabelWeeklyRubyCntForTop = null;
			
		for(int i = 0 ; i < m_LabelRankName.Length ; ++i)
			m_LabelRankName[i] = null;
		m_LabelRankName = null;
	
		for(int i = 0 ; i < m_LabelScore.Length ; ++i)
			m_LabelScore[i] = null;
		m_LabelScore = null;
		
		for(int i = 0 ; i < m_LabelWeeklyRubyCnt.Length ; ++i)
			m_LabelWeeklyRubyCnt[i] = null;
		m_LabelWeeklyRubyCnt = null;
		
		m_LabelFirstRubyNum = null;
		m_LabelFirstRankIn = null;
		
		m_OnlyTop = null;
		m_Others = null;
		
	}
	
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelRankNameForTop );
		UIHelper.ResetUILabelContent( m_LabelScoreForTop ) ;
		UIHelper.ResetUILabelContent( m_LabelWeeklyRubyCntForTop );
			
		for(int i = 0 ; i < m_LabelRankName.Length ; ++i)
			UIHelper.ResetUILabelContent( m_LabelRankName[i] );
		
		for(int i = 0 ; i < m_LabelScore.Length ; ++i)
			UIHelper.ResetUILabelContent( m_LabelScore[i] );
		
		for(int i = 0 ; i < m_LabelWeeklyRubyCnt.Length ; ++i)
			UIHelper.ResetUILabelContent( m_LabelWeeklyRubyCnt[i] );
		
		UIHelper.ResetUILabelContent( m_LabelFirstRubyNum );
		UIHelper.ResetUILabelContent( m_LabelFirstRankIn );
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}

/*
 * Holds the guild ranking list and feeds it to a draggable panel, which calls RefreshGridItem for
 * each row it draws. Full rankings arrive in pages: drawing the last row asks for the next page,
 * starting one past the list length, until SetAllRankAllRecv marks the end. GetGuildRankList
 * exposes the list itself; RecvGuildRankInfo and RecvSearchGuildInfo only set the mode and rebuild
 * the panel from what it holds. Search results switch the mode to SearchRank, which stops paging.
 */
using UnityEngine;
using System.Collections.Generic;


public class GuildRankingUI : MonoBehaviour {
	public GameObject Item;
	public UIDraggablePanel2 m_DraggablePanel2;

	public UILabel m_LabelFindGuildByName;           
	public UIInput m_UIInputFindGuildByName;    

	public class GuildRankUnit
	{
		public int m_ID;
		public string m_Name;
		public string m_MasterName;
		
		public int m_Lv;
		public int m_Exp;
		public int m_Ranking;
		public int m_EmblemLayer1;
		public int m_EmblemLayer2;
		
		public int m_CurMemberNum;
		public int m_MaxMemberNum;
		
		public int m_TotalGuildFund;
		public string m_TitleMsg;
	}
	
	List<GuildRankUnit> m_GuildRankList = new List<GuildRankUnit>();
	
	/// <summary>
	/// m_bAllRankAllRecv stops further page requests, m_RequestGuildRankInfo blocks a second
	/// request while one is pending, and m_RequestRank is the first rank of the latest request.
	/// </summary>
	bool m_bAllRankAllRecv = false;
	bool m_RequestGuildRankInfo = false;
	int  m_RequestRank = 0;

	/// <summary>
	/// Min and AllRank share the value 0, so the two names compare equal.
	/// </summary>
	enum RankT
	{
		None    = -1,
		Min     = 0,
			AllRank = 0,
			SearchRank = 1,
		Max,
	}
	
	RankT m_RankT = RankT.None;
	
	public void SetAllRankAllRecv() {
		m_bAllRankAllRecv = true;
	}
	
	public List<GuildRankUnit> GetGuildRankList()
	{
		return m_GuildRankList;
	}
	
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelFindGuildByName );
	}
	
	void OnDestroy()
	{
		Item = null;
		m_DraggablePanel2 = null;

		m_LabelFindGuildByName = null;
		m_UIInputFindGuildByName = null;
	}

	// Use this for initialization
	void Start () {
		UIHelper.SetLabelContent( m_LabelFindGuildByName, 632 );
	}
	
	public void ResetGuildRankList()
	{
		for( int i = 0; i < m_GuildRankList.Count; i++ ) {
			m_GuildRankList[i] = null;
		}
		m_GuildRankList.Clear();
	}
	
	public void RecvGuildRankInfo()
	{
		m_RankT = RankT.AllRank;
		m_RequestGuildRankInfo = false;
		
		// Only the first page, rank 1, resets the scroll position; later pages extend the list in
		// place.
		if( 1 == m_RequestRank ) {
			SetDisplayInfo( true );
		}
		else {
			SetDisplayInfo( false );
		}
	}
	
	public void RecvSearchGuildInfo()
	{
		m_RankT = RankT.SearchRank;
		SetDisplayInfo( true );
	}
	
	public void RequestGuildRankInfo( int rank )
	{
		m_RequestRank = rank;
		
		// Asking again from rank 1 clears the end-of-list flag.
		if( 1 == m_RequestRank ) {
			m_bAllRankAllRecv = false;
		}
		
		if( DebugForTestUI.IsLocalTest() ) {
			// Local test mode appends nine generated rows numbered after the current list and
			// redraws at once, with no pending flag set.
			for( int i = 0; i < 9; i++ ) {
				GuildRankUnit info = new GuildRankUnit();
				info.m_ID			= m_GuildRankList.Count + 1;
				info.m_Name 		= "abbbc";
				info.m_MasterName 	= "Master";
				info.m_Lv 			= 11;
				info.m_Exp			= Random.Range( 0, 999999 );
				info.m_Ranking 		= m_GuildRankList.Count + 1;
				info.m_EmblemLayer1 = Random.Range( 0, 9 );
				info.m_EmblemLayer2 = Random.Range( 0, 9 );
				info.m_CurMemberNum = Random.Range( 0, 21 );
				info.m_MaxMemberNum = 20;
				info.m_TitleMsg 	= "hahaha";
				m_GuildRankList.Add( info );	
			}
			SetDisplayInfo( false );
		}
		else {
			m_RequestGuildRankInfo = true;
			HttpSendHelper.Instance.SendMsg_GuildRankList( rank );
		}
	}
	
	public void RefreshGridItem(UIListItem item, int index)
	{
		// An empty list draws nothing, which also keeps the index lookup below in range.
		if( m_GuildRankList.Count <= 0 ) {
			return;
		}
		item.Target.SetActive( true );
		item.Target.SendMessage("SetInfo", m_GuildRankList[index]);
		
		// Paging starts only in AllRank mode, on the last row, with no request pending and the end
		// not yet reached; with 20 rows, drawing index 19 requests rank 21.
		if ( m_RankT == RankT.AllRank && m_GuildRankList.Count-1 == index &&
		    !m_RequestGuildRankInfo && !m_bAllRankAllRecv ) {
			RequestGuildRankInfo( m_GuildRankList.Count+1 );
		}
	}
	
	private void SetDisplayInfo(bool resetPos)
	{
		m_DraggablePanel2.Init( m_GuildRankList.Count, resetPos, this.RefreshGridItem );
	}
	
	public void OnSubmitFindGuildByName()
	{
		// Symbols are stripped and the field is reset before the empty check, so input made only
		// of symbols is logged and sends nothing; in local test mode a search does nothing.
		string searchName = NGUIText.StripSymbols( m_UIInputFindGuildByName.value );
		m_UIInputFindGuildByName.value = string.Empty;
		m_UIInputFindGuildByName.isSelected = false;
		
		if( !string.IsNullOrEmpty( searchName ) ) {
			if( DebugForTestUI.IsLocalTest() ) {
			}
			else {
				HttpSendHelper.Instance.SendMsg_SearchGuild( searchName );
			}
		}
		else {
			SDebug.Log( "Null String" );
		}
	}

	// Update is called once per frame
	void Update () {
	}
}

/*
 * Keeps the list of guild join requests and shows them in a recycling scroll panel.
 * Request_RequestJoinListInfo either fills the list with nine random entries in local test or
 * sends a request for the guild's list. SetDisplayInfo sizes the panel to the list count and gives
 * RefreshGridItem as the callback that fills a visible row. That row's SetInfo receives the entry.
 * Removing an entry through RecvRemoveInJoinListInfo redraws the panel from the top.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RequestJoinListUI : MonoBehaviour
{
	//===================================================================
	// リクエストリストコンポーネント
	//===================================================================
	public RequestJoinListUI() {}
	/// <summary>
	/// One applicant's data. The profile texture fields are reachable only through the accessors
	/// below.
	/// </summary>
	public class RequestJoinUnit
	{
		//----------────────
		// 情報
		//----------────────
		public string					m_PlatformID;		// プラットフォームごとのユーザー識別番号
	    public int 						m_AccountId;		// ID
		public string 					m_ProfilePath;		// プロフィールアドレス

		private EnumDefine.LoadStepT	m_TexLoadStep;		// プロフィールテクスチャロード状態
		private Texture2D				m_ProfileTexture2D;	// プロフィールテクスチャ
		public bool 					m_ShowProfile;		// プロフィールを公開するかどうか
		public string 					m_KakaoName;		// カカオ名前
		public string					m_Name;				// 名前
		public EnumDefine.JobT			m_JobT;				// 職業
		public int						m_Level;			// レベル
		public int						m_PvpLevel = 1; 	// pvpランク
		public int  					m_LastConnectSec;	// 最終通信時刻
		public int						m_OnOff;			// オン・オフライン
		public bool						m_MessageBlocked;	// メッセージブロック

		//----------────────
		// アクセサ
		//----------────────
		public EnumDefine.LoadStepT GetTexLoadStep() { return m_TexLoadStep; }
		public void SetTexLoadStep( EnumDefine.LoadStepT step ){ m_TexLoadStep = step; }
		public Texture2D GetProfileTexture() { return m_ProfileTexture2D; }
		public void SetProfileTexture( Texture2D tex ) { m_ProfileTexture2D = tex; }
	}
	
	//-----------------------------------------
	// Instance : ゲームオブジェクト
	//-----------------------------------------
	public GameObject			Item;
	
	//-----------------------------------------
	// Instance : その他コンポーネント
	//-----------------------------------------
	public UIDraggablePanel2	m_DraggablePanel2;              		// スクロールパネル制御
	
	//-----------------------------------------
	// Private
	//-----------------------------------------
	private List<RequestJoinUnit> m_RequestJoinList = new List<RequestJoinUnit>(); // 情報
	
	/// <summary>
	/// This returns the live list, not a copy, so changes made by callers show up on the next
	/// SetDisplayInfo.
	/// </summary>
	public List<RequestJoinUnit> GetRequestJoinList()
	{
		return m_RequestJoinList;
	}
	
	void OnDestroy()
	{
		Item = null;
		m_DraggablePanel2 = null;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
		
	/// <summary>
	/// Each slot is nulled before Clear. The entries themselves are not changed.
	/// </summary>
	public void ResetRequestJoinList()
	{
		for(int i=0; i<m_RequestJoinList.Count; i++)
		{
			m_RequestJoinList[i]	= null;
		}
		m_RequestJoinList.Clear();
	}
	/// <summary>
	/// Only rebuilds the panel from the current contents of the list and resets the scroll
	/// position. It fetches nothing.
	/// </summary>
	public void RecvRequestJoinListInfo()
	{
		SetDisplayInfo(true);
	}
	
	public void Request_RequestJoinListInfo()
	{
		if(DebugForTestUI.IsLocalTest())
		{
			// Local-test entries are appended, not replaced, so calling this twice gives eighteen
			// entries.
			for(int i=0; i<9; i++)
			{
				RequestJoinUnit info		= new RequestJoinUnit();
				info.m_AccountId			= UnityEngine.Random.Range( 1000, 2000 );
				info.m_ProfilePath			= String.Empty;
				info.m_ShowProfile			= true;
				info.m_KakaoName			= "aabb";
				info.m_Name					= "cccddd";
				// Random.Range with ints excludes the maximum. This gives jobs 0 to 2, levels 1 to
				// 70, PvP 1 to 19, OnOff 0 or 1, and last-connect seconds from 3333333 to
				// 13333331.
				info.m_JobT					= (EnumDefine.JobT)(UnityEngine.Random.Range( 0, 3 ));
				info.m_Level				= UnityEngine.Random.Range( 1, 71 );
				info.m_PvpLevel				= UnityEngine.Random.Range( 1, 20 );
				info.m_LastConnectSec		= 3333333 + UnityEngine.Random.Range( 0, 9999999 );
				info.m_OnOff				= UnityEngine.Random.Range( 0, 2 );
				info.m_MessageBlocked		= true;
				
				m_RequestJoinList.Add( info );
			}
			SetDisplayInfo( true );
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_JoinGuildMemberList(GuildManager.GetGuildID());
		}
	}
	
    /// <summary>
    /// The panel calls this with the data index for a visible row. An empty list leaves the row
    /// untouched. The row's SetInfo receives the entry.
    /// </summary>
    public void RefreshGridItem(UIListItem item, int index)
    {
		if (m_RequestJoinList.Count <= 0)
		{
			return;
		}
		item.Target.SetActive(true);
		item.Target.SendMessage("SetInfo", m_RequestJoinList[index]);
	}
	
	private void SetDisplayInfo(bool resetPos)
	{
		// The panel is told the item count and the callback. It then calls RefreshGridItem for
		// whichever indices come into view.
		m_DraggablePanel2.Init(m_RequestJoinList.Count, resetPos, new UIDraggablePanel2.ChangeIndexDelegate(this.RefreshGridItem));
	}
	
	public void RecvRemoveInJoinListInfo( int removeacctid )
	{
		for(int i=0; i<m_RequestJoinList.Count; i++)
		{
			// Only the first entry with the account ID is removed. The panel is redrawn even if
			// nothing matched.
			if( m_RequestJoinList[i].m_AccountId == removeacctid )
			{
				m_RequestJoinList.Remove( m_RequestJoinList[i] );
				break;
			}
		}

		SetDisplayInfo(true);
	}
	/// <summary>
	/// Returns the first entry with the account ID, or null if none matches.
	/// </summary>
	public RequestJoinUnit FindInJoinListInfo( int acctid )
	{
		for(int i=0; i<m_RequestJoinList.Count; i++)
		{
			if( m_RequestJoinList[i].m_AccountId == acctid )
			{
				return m_RequestJoinList[i];
			}
		}
		
		return null;
	}
	// Update is called once per frame
	void Update () 
	{
	}
}

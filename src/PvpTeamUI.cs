/*
 * Drives the team PvP lobby screen: labels, personal stats, reward buttons, the ticket refill
 * timer, and a scrolling ranking list with an all-players tab and a friends tab. Both rankings are
 * cached in static lists, so they persist across instances and reopenings until ResetRankInfo
 * clears them. The all-players list grows in pages: when the scrolling panel asks RefreshGridItem
 * for the last row, a request for the rank after it goes out. The network callbacks
 * RecvAllRankInfo and RecvFriendRankInfo then redraw the panel through SetDisplayInfo. Update
 * polls PlayerDataManager each frame and rewrites labels only when the watched values change.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpTeamUI : MonoBehaviour 
{
	bool m_bInit = false;
	
	public GameObject	Item;
	public GameObject	m_PopupRankRewardUI;
	public GameObject	m_PopupBattlePointRewardUI;
		
	public UILabel		m_LabelTitle;
	public UILabel 		m_LabelTitleS;
	public UILabel 		m_LabelShopBtn;
	public UILabel 		m_LabelGachaBtn;
	public UILabel 		m_LabelTabAllRank;
	public UILabel 		m_LabelTabFriendRank;
	public UILabel 		m_LabelMyRankInfo;
	public UILabel		m_LabelShowWeekReward;
	public UILabel 		m_LabelShowBattlePointReward;
	public UILabel		m_LabelGetReward;
	public UILabel 		m_LabelMaxScore;
	public UILabel 		m_LabelMaxScoreT;
	public UILabel 		m_LabelMaxScoreD;
	public UILabel 		m_LabelPlayCount;
	public UILabel 		m_LabelPlayCountT;
	public UILabel 		m_LabelPlayCountD;
	public UILabel 		m_LabelMyRank;
	public UILabel 		m_LabelMyRankP;
	public UILabel 		m_LabelMyRankT;
	public UILabel 		m_LabelMyRankD;
	public UILabel 		m_LabelBattlePoint;
	public UILabel 		m_LabelBattlePointT;
	public UILabel 		m_LabelBattlePointD;
	public UILabel 		m_LabelResetInfo;
	public UILabel 		m_LabelGetBattlePointReward;
	public UILabel 		m_LabelBattlePointInfo;
	public UILabel 		m_LabelAttendCountT;
	public UILabel 		m_LabelAttendCount;
	public UILabel 		m_LabelAttendChargeTimeT;
	public UILabel 		m_LabelAttendChargeTime;
	public UILabel 		m_LabelBattleStart;
	public UIButton 	m_BtnRecvReward;
	public UIButton 	m_BtnRecvBattlePointReward;
	public GameObject[]	m_TabActive;
	public GameObject[]	m_TabDeactive;
	
	public UIDraggablePanel2 m_DraggablePanel2;
	/// <summary>
	/// Set while an all-players page request is pending, so reaching the list's end again sends no
	/// duplicate request. RecvAllRankData and RecvAllRankInfo clear it.
	/// </summary>
	bool m_RequestAllRankInfo = false;
	/// <summary>
	/// Once set through SetAllRankAllRecv, RefreshGridItem stops asking for further all-players
	/// pages.
	/// </summary>
	static bool m_bAllRankAllRecv = false;
	static List<RankInfo> m_AllRankList = new List<RankInfo>();

	static bool m_bRecvFriendRank = false;
	static List<RankInfo> m_FriendRankList = new List<RankInfo>();

	public static void	SetAllRankAllRecv()
	{
		m_bAllRankAllRecv = true;
	}

	public static List<RankInfo> GetAllRankList()
	{
		return m_AllRankList;
	}
	
	public static List<RankInfo> GetFriendRankList()
	{
		return m_FriendRankList;
	}

	/// <summary>
	/// Clears both static caches and their flags. The next visit then fetches fresh rankings
	/// instead of showing stale ones.
	/// </summary>
	public static void ResetRankInfo()
	{
		m_bAllRankAllRecv = false;
		for (int i = 0; i < m_AllRankList.Count; ++i)
		{
			m_AllRankList[i] = null;
		}
		m_AllRankList.Clear();
		m_bRecvFriendRank = false;
		for (int i = 0; i < m_FriendRankList.Count; ++i)
		{
			m_FriendRankList[i] = null;
		}
		m_FriendRankList.Clear();
	}
	
	public class RankInfo
	{
		public bool	m_bKakao		= false;
		
		public EnumDefine.JobT		m_JobT;
		public string 				m_ProfilePath;
		private EnumDefine.LoadStepT	m_TexLoadStep;
		private Texture2D			m_ProfileTexture2D;
		public string				m_Name;
		public int					m_Rank;
		public int					m_Score;
		public bool					m_ShowProfile;
		
		public string	m_KakaoName			= string.Empty;
		public int 		m_UID				= 1;
		public int		m_Level				= 1;
		public int		m_PvpLevel			= 1;
		public string	m_strGuildName		= string.Empty;
		public int		m_EmblemLayer1		= 0;
		public int		m_EmblemLayer2		= 0;

		public EnumDefine.LoadStepT 	GetTexLoadStep() 					{ return m_TexLoadStep; }
		public void						SetTexLoadStep(EnumDefine.LoadStepT step) { m_TexLoadStep = step; }
		public Texture2D				GetProfileTexture()					{ return m_ProfileTexture2D; }
		public void						SetProfileTexture(Texture2D tex) 	{ m_ProfileTexture2D = tex; }
	}

	/// <summary>
	/// Min is set to ALLRANK, which makes it 0, and Max becomes 2. ChangeTab uses the values Min
	/// through Max-1 as indexes into the tab object arrays.
	/// </summary>
	enum RankT
	{
		None	= -1,
		Min		= ALLRANK,
		ALLRANK = 0,
		FRIENDRANK,
		Max,
	}
	RankT m_RankT = RankT.None;
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelTitleS);
		UIHelper.ResetUILabelContent(m_LabelShopBtn);
		UIHelper.ResetUILabelContent(m_LabelGachaBtn);
		UIHelper.ResetUILabelContent(m_LabelTabAllRank);
		UIHelper.ResetUILabelContent(m_LabelTabFriendRank);
		UIHelper.ResetUILabelContent(m_LabelMyRankInfo);
		UIHelper.ResetUILabelContent(m_LabelShowWeekReward);
		UIHelper.ResetUILabelContent(m_LabelShowBattlePointReward);
		UIHelper.ResetUILabelContent(m_LabelGetReward);
		UIHelper.ResetUILabelContent(m_LabelMaxScore);
		UIHelper.ResetUILabelContent(m_LabelMaxScoreT);
		UIHelper.ResetUILabelContent(m_LabelMaxScoreD);
		UIHelper.ResetUILabelContent(m_LabelPlayCount);
		UIHelper.ResetUILabelContent(m_LabelPlayCountT);
		UIHelper.ResetUILabelContent(m_LabelPlayCountD);
		UIHelper.ResetUILabelContent(m_LabelMyRank);
		UIHelper.ResetUILabelContent(m_LabelMyRankP);
		UIHelper.ResetUILabelContent(m_LabelMyRankT);
		UIHelper.ResetUILabelContent(m_LabelMyRankD);
		UIHelper.ResetUILabelContent(m_LabelBattlePoint);
		UIHelper.ResetUILabelContent(m_LabelBattlePointT);
		UIHelper.ResetUILabelContent(m_LabelBattlePointD);
		UIHelper.ResetUILabelContent(m_LabelResetInfo);
		UIHelper.ResetUILabelContent(m_LabelGetBattlePointReward);
		UIHelper.ResetUILabelContent(m_LabelBattlePointInfo);
		UIHelper.ResetUILabelContent(m_LabelAttendCountT);
		UIHelper.ResetUILabelContent(m_LabelAttendCount);
		UIHelper.ResetUILabelContent(m_LabelAttendChargeTimeT);
		UIHelper.ResetUILabelContent(m_LabelAttendChargeTime);
		UIHelper.ResetUILabelContent(m_LabelBattleStart);
	}

	/// <summary>
	/// ChangeTab(RankT.Min) switches back to the all-players tab on each reopen. The first enable
	/// comes before Start, which does the initial request itself. Later enables only need
	/// SetDisplayInfo(true) to redraw from the cache and reset the scroll.
	/// </summary>
	void OnEnable()
	{
		// backbtn hack
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");
		
		// 랭크 리스트 초기화
		ChangeTab(RankT.Min);

		// 최초에 한번만 이후부터는 그냥 실행..
		if (m_bInit == true)
		{
			SetDisplayInfo(true);
		}
	}
	
	void OnDisable()
	{

	}

	/// <summary>
	/// Removes this screen from the back button stack, then tells the lobby scene object to show
	/// its main UI. The lookup by name expects "_LobbyScene" to exist.
	/// </summary>
	public void PushBackBtn()
	{
		// 아이템 뒤로가기
		UIHelper.BackRemove();
		
		// 로비 슬라이드 뒤로가기
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		lobbyScene.SendMessage("ShowMainUI");
	}

	void OnDestroy()
	{
		Item = null;
		m_PopupRankRewardUI = null;
		m_PopupBattlePointRewardUI = null;
		m_LabelTitle = null;
		m_LabelTitleS = null;
		m_LabelShopBtn = null;
		m_LabelGachaBtn = null;
		m_LabelTabAllRank = null;
		m_LabelTabFriendRank = null;
		m_LabelMyRankInfo = null;
		m_LabelShowWeekReward = null;
		m_LabelShowBattlePointReward = null;
		m_LabelGetReward = null;
		m_LabelMaxScore = null;
		m_LabelMaxScoreT = null;
		m_LabelMaxScoreD = null;
		m_LabelPlayCount = null;
		m_LabelPlayCountT = null;
		m_LabelPlayCountD = null;
		m_LabelMyRank = null;
		m_LabelMyRankP = null;
		m_LabelMyRankT = null;
		m_LabelMyRankD = null;
		m_LabelBattlePoint = null;
		m_LabelBattlePointT = null;
		m_LabelBattlePointD = null;
		m_LabelResetInfo = null;
		m_LabelGetBattlePointReward = null;
		m_LabelBattlePointInfo = null;
		m_LabelAttendCountT = null;
		m_LabelAttendCount = null;
		m_LabelAttendChargeTimeT = null;
		m_LabelAttendChargeTime = null;
		m_LabelBattleStart = null;
		m_BtnRecvReward = null;
		m_BtnRecvBattlePointReward = null;
		for (int i = 0; i < m_TabActive.Length; ++i)
		{
			m_TabActive[i] = null;
		}
		m_TabActive = null;
		for (int i = 0; i < m_TabDeactive.Length; ++i)
		{
			m_TabDeactive[i] = null;
		}
		m_TabDeactive = null;
		m_DraggablePanel2 = null;
	}
	
	/// <summary>
	/// Called by the draggable panel for each visible row, with index into the list of the current
	/// tab. Each row's own SetInfo receives a RankInfo.
	/// </summary>
	public void RefreshGridItem(UIListItem item, int index)
	{
		List<RankInfo> rankInfoList = null;
		if (m_RankT == RankT.ALLRANK)
		{
			rankInfoList = m_AllRankList;
		}
		else if (m_RankT == RankT.FRIENDRANK)
		{
			rankInfoList = m_FriendRankList;
		}

		if (rankInfoList.Count <= 0)	return;

		item.Target.SetActive(true);
		item.Target.SendMessage("SetInfo", rankInfoList[index]);

		// When the last cached row comes into view, the next page is requested from the rank after
		// it. For example, if the last cached entry has m_Rank 30, RequestAllRankInfo(31) is sent.
		if (rankInfoList.Count - 1 == index)
		{
			// 다음 정보가 올 수 있는지..
			
			if (m_RankT == RankT.ALLRANK)
			{
				if (m_RequestAllRankInfo == false && m_bAllRankAllRecv == false)
				{
					if (rankInfoList.Count > 0)
					{
						RequestAllRankInfo(rankInfoList[rankInfoList.Count-1].m_Rank + 1);
					}
					else
					{
						RequestAllRankInfo(1);
					}
				}
			}
			else if (m_RankT == RankT.FRIENDRANK)
			{
				// 친구 랭킹은 순위가 없어서 받았으면 다 받았..? 
				// 받고있는데 창이 떠있는 상황에 마지막 까지 도달하는 사람은 없을듯?
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		m_PopupRankRewardUI.SetActive(false);
		m_PopupBattlePointRewardUI.SetActive(false);

	    UIHelper.SetLabelContent(m_LabelTitle, 501);
	    UIHelper.SetLabelContent(m_LabelTitleS, 501);
		UIHelper.SetLabelContent(m_LabelShopBtn, 710, true);
		UIHelper.SetContent(m_LabelGachaBtn, 918, true);
		UIHelper.SetLabelContent(m_LabelTabAllRank, 216);
		UIHelper.SetLabelContent(m_LabelTabFriendRank, 216, true);
		UIHelper.SetLabelContent(m_LabelMyRankInfo, 491, true);
		UIHelper.SetLabelContent(m_LabelShowWeekReward, 218);
		UIHelper.SetLabelContent(m_LabelShowBattlePointReward, 502);
		UIHelper.SetLabelContent(m_LabelGetReward, 218, true);
		UIHelper.SetLabelContent(m_LabelMaxScoreT, 503);
		UIHelper.SetLabelContent(m_LabelMaxScoreD, 503, true);
		UIHelper.SetLabelContent(m_LabelPlayCountT, 557, true);
		UIHelper.SetLabelContent(m_LabelPlayCountD, 504);
		UIHelper.SetLabelContent(m_LabelMyRankT, 495);
		UIHelper.SetLabelContent(m_LabelMyRankD, 221, true);
		UIHelper.SetLabelContent(m_LabelResetInfo, 223);
		UIHelper.SetLabelContent(m_LabelBattlePointT, 505);
		UIHelper.SetLabelContent(m_LabelBattlePointD, 219, true);
		UIHelper.SetLabelContent(m_LabelGetBattlePointReward, 218, true);
		
		TextData battlePointInfo = FileManager.findTextDataFromId(505);
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat(battlePointInfo.desc, FileManager.findGlobalRefFromId("PVP33_ND").Min);
		m_LabelBattlePointInfo.text = GeneralDefine.m_SB.ToString();
		UIHelper.SetLabelContent(m_LabelAttendCountT, 498);
		UIHelper.SetLabelContent(m_LabelAttendChargeTimeT, 498, true);
		UIHelper.SetLabelContent(m_LabelBattleStart, 506, true);

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetPvP33WeekHonorPoint());
		m_LabelMaxScore.text = GeneralDefine.m_SB.ToString();
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}/{1:n0}", PlayerDataManager.GetPvP33AcumWinCount(), PlayerDataManager.GetPvP33AcumPlayCount());
		m_LabelPlayCount.text = GeneralDefine.m_SB.ToString();
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetPvP33MyRank());
		m_LabelMyRank.text = GeneralDefine.m_SB.ToString();
		
		// The rank is shown as a percentage of all users, with 0 when the user count is not
		// positive. For example, rank 15 of 600 gives 0.025, times 100 is 2.50 with the N2 format.
		float rate = 0;
		if (PlayerDataManager.GetPvP33MaxUser() <= 0)
		{
			rate = 0f;
		}
		else
		{
			rate = (float)PlayerDataManager.GetPvP33MyRank() / (float)PlayerDataManager.GetPvP33MaxUser();
		}
		rate *= 100f;
		UIHelper.SetContentArgs(m_LabelMyRankP, 222, false, rate.ToString("N2"));

		// 보상이 남아있는지 검색
		if (PlayerDataManager.GetPvp33RewardT() == EnumDefine.WeekRewardT.NOTRECV)
		{
			m_BtnRecvReward.isEnabled = true;
			m_LabelGetReward.color 					= m_BtnRecvReward.defaultColor;
		}
		else
		{
			m_BtnRecvReward.isEnabled = false;
			m_LabelGetReward.color					= m_BtnRecvReward.disabledColor;
		}
		
		// Starts disabled; Update enables it once the battle points reach the threshold.
		m_BtnRecvBattlePointReward.isEnabled = false;
		m_LabelGetBattlePointReward.color = m_BtnRecvBattlePointReward.disabledColor;

		ChangeTab(RankT.Min);

		// Fetches the first all-players page. m_bInit then lets later OnEnable calls redraw
		// straight from the cache.
		RequestAllRankInfo(1);

		m_bInit = true;
	}

	/// <summary>
	/// Clears the pending flag without redrawing. RecvAllRankInfo does both and keeps the scroll
	/// position, because resetPos is false.
	/// </summary>
	public void	RecvAllRankData()
	{
		m_RequestAllRankInfo = false;
	}

	public void	RecvAllRankInfo()
	{
		m_RequestAllRankInfo = false;
		SetDisplayInfo(false);
	}

	/// <summary>
	/// If the cache already holds at least rank entries, it only redraws. For example, with 20
	/// cached entries a request for rank 1 sends nothing.
	/// </summary>
	public void RequestAllRankInfo(int rank)
	{
		if (m_AllRankList.Count >= rank) 	
		{
			SetDisplayInfo(false);
			return;
		}

		if (DebugForTestUI.IsLocalTest() == true)
		{
	        // The local test adds nine fake entries whose m_Rank equals their list index. The last
	        // m_Rank plus one then equals Count, so the cache check above stops further paging.
	        for (int i = 0; i < 9; ++i)
			{
				RankInfo info = new RankInfo();
				
				info.m_JobT				= (EnumDefine.JobT)(i%3);
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", "Player_", i);
				info.m_Name				= GeneralDefine.m_SB.ToString();
				info.m_ProfilePath	    = string.Empty;
				info.m_Rank				= m_AllRankList.Count;
				info.m_Score 			= 1000-m_AllRankList.Count;
				info.m_ShowProfile 		= true;
				
				m_AllRankList.Add(info);
			}
			
			SetDisplayInfo(false);
		}
		else
		{
			m_RequestAllRankInfo = true;
			HttpSendHelper.Instance.SendMsg_PvPTeamTotalRank(rank);
		}
	}

	public void RecvFriendRankInfo()
	{
		m_bRecvFriendRank = true;
		SetDisplayInfo(true);
	}
	
	public void RequestFriendRankInfo()
	{
		// The friend ranking is fetched at most once while the cache holds data or the received
		// flag is set. Reset happens only through ResetRankInfo.
		if (m_bRecvFriendRank == true || m_FriendRankList.Count > 0)
		{
			// 친구 랭킹은 이미 받았거나 이전에 받았음.. 
			SetDisplayInfo(true);
			return;
		}

		if (DebugForTestUI.IsLocalTest() == true)
		{
			for (int i = 0; i < 9; ++i)
			{
				RankInfo info = new RankInfo();
				
				info.m_JobT				= (EnumDefine.JobT)(i%3);
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", "Friend_", i);
				info.m_Name				= GeneralDefine.m_SB.ToString();
				info.m_ProfilePath	    = string.Empty;
				info.m_Rank				= i+1;
				info.m_Score 			= 1000-m_FriendRankList.Count;
				info.m_ShowProfile 		= true;
				
				m_FriendRankList.Add(info);
			}
			
			SetDisplayInfo(true);
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_PvPTeamKaKaoRank();
		}
	}

	/// <summary>
	/// Rebuilds the scrolling panel with the row count of the active tab and RefreshGridItem as its
	/// row callback. resetPos is false when a new page is appended, so the scroll position stays;
	/// tab switches and reopenings pass true.
	/// </summary>
	void SetDisplayInfo(bool resetPos)
	{
		List<RankInfo> rankInfoList = null;
		if (m_RankT == RankT.ALLRANK)
		{
			rankInfoList = m_AllRankList;
		}
		else if (m_RankT == RankT.FRIENDRANK)
		{
			rankInfoList = m_FriendRankList;
		}
		
		m_DraggablePanel2.Init(rankInfoList.Count, resetPos, this.RefreshGridItem);
	}

	public void		PushShowRankReward()
	{
		m_PopupRankRewardUI.SetActive(true);
	}
	
	public void		PushShowBattlePointReward()
	{
		m_PopupBattlePointRewardUI.SetActive(true);
	}

	/// <summary>
	/// Tapping the tab that is already active does nothing. Otherwise the tab switches and redraws
	/// from the cache.
	/// </summary>
	public void 	PushAllRankBtn()
	{
		if (m_RankT == RankT.ALLRANK)	return;

		ChangeTab(RankT.ALLRANK);
		
		SetDisplayInfo(true);
	}
	
	public void 	PushFriendRankBtn()
	{
		if (m_RankT == RankT.FRIENDRANK)	return;

		ChangeTab(RankT.FRIENDRANK);

		RequestFriendRankInfo();
	}
	
	public void		RecvReward()
	{
		m_BtnRecvReward.isEnabled = false;
		m_LabelGetReward.color = m_BtnRecvReward.disabledColor;
	}
	
	/// <summary>
	/// Sends the claim only while the status is NOTRECV, so repeated taps after a claim send
	/// nothing.
	/// </summary>
	public void		PushRecvRewardBtn()
	{
		if (PlayerDataManager.GetPvp33RewardT() == EnumDefine.WeekRewardT.NOTRECV)
		{
			HttpSendHelper.Instance.SendMsg_PvPTeamReward();
		}
	}
	
	public void		SelectAttendByRuby()
	{
		HttpSendHelper.Instance.SendMsg_PvPBuyTicket(5);
	}
	
	/// <summary>
	/// With no play tickets left, the player is offered a ruby purchase priced at the NRFAP Max
	/// value if they have enough rubies, or a shop prompt if not. With tickets, it opens the PvP
	/// room TCP connection. In local test it calls RecvMakeRoom directly.
	/// </summary>
	public void PushStartBtn()
	{
		if (PlayerDataManager.GetPvP33PlayCount() < 1)
		{
			int reqRuby = (int)FileManager.findGlobalRefFromId("NRFAP").Max;
			if (PlayerDataManager.GetRuby() >= reqRuby)
			{
				UIHelper.PopupUI_SmallSell(525, SelectAttendByRuby, null, reqRuby);
			}
			else
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 
					268, true,	269, false, null);
			}
		}
		else
		{
			if (DebugForTestUI.IsLocalTest() == true)
			{
				RecvMakeRoom();
			}
			else
			{
				TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.PVP_CREATEROOM, NetworkHelper.tcppvpport_, NetworkHelper.tcpippvp_, 5);
			}
		}
	}

	/// <summary>
	/// Opens the party wait room in team PvP mode, has the lobby scene reset its camera reference,
	/// and hides this screen.
	/// </summary>
	public void RecvMakeRoom()
	{
		GameObject go = UIHelper.GetWaitRoom_PartyUI();
		go.SetActive(true);
		WaitRoom_PartyUI waitRoom = go.GetComponent<WaitRoom_PartyUI>();
		waitRoom.MakeRoom_PvpTeam();
		waitRoom.SetStageID_PvpTeam(true);
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		lobbyScene.SendMessage("SetBaseCamRef");
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns early when the tab is unchanged. Otherwise the chosen tab shows its active object
	/// and the other tab shows its inactive one. Both tab arrays need at least Max elements.
	/// </summary>
	void	ChangeTab(RankT type)
	{
		if (m_RankT == type)	return;
		
		m_RankT = type;
		int max = (int)RankT.Max;
		for (int i = (int)RankT.Min; i < max; ++i)
		{
			if (i == (int)type)
			{
				m_TabActive[i].SetActive(true);
				m_TabDeactive[i].SetActive(false);
			}
			else
			{
				m_TabActive[i].SetActive(false);
				m_TabDeactive[i].SetActive(true);
			}
		}
	}

	
	/// <summary>
	/// Starting these at -1 makes the first Update write both labels, since the real counts are not
	/// negative.
	/// </summary>
	int m_PrevPlayCount = -1;
	int m_PrevHonorPoint = -1;
	// Update is called once per frame
	void Update () 
	{
		if (m_PrevPlayCount != PlayerDataManager.GetPvP33PlayCount())
		{
			m_PrevPlayCount = PlayerDataManager.GetPvP33PlayCount();
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}/{1}", PlayerDataManager.GetPvP33PlayCount(), (int)FileManager.findGlobalRefFromId("PVP33_AI").Max);
			m_LabelAttendCount.text = GeneralDefine.m_SB.ToString();
		}
		if (m_PrevHonorPoint != PlayerDataManager.GetPvP33CurHonorPoint())
		{
			m_PrevHonorPoint = PlayerDataManager.GetPvP33CurHonorPoint();
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}/{1}", PlayerDataManager.GetPvP33CurHonorPoint(), (int)FileManager.findGlobalRefFromId("PVP33_ND").Min);
			m_LabelBattlePoint.text = GeneralDefine.m_SB.ToString();
		}

		// The battle point reward button is enabled once current honor points reach PVP33_ND Min.
		// It is only toggled when its state differs, so the color is not reassigned every frame.
		if (PlayerDataManager.GetPvP33CurHonorPoint() >= (int)FileManager.findGlobalRefFromId("PVP33_ND").Min)
		{
			if (m_BtnRecvBattlePointReward.isEnabled == false)
			{
				m_BtnRecvBattlePointReward.isEnabled = true;
				m_LabelGetBattlePointReward.color = m_BtnRecvBattlePointReward.defaultColor;
			}
		}
		else
		{
			if (m_BtnRecvBattlePointReward.isEnabled == true)
			{
				m_BtnRecvBattlePointReward.isEnabled = false;
				m_LabelGetBattlePointReward.color = m_BtnRecvBattlePointReward.disabledColor;
			}
		}
		
		UpdateAttendChargeTime();
	}

	/// <summary>
	/// Holds the last shown refill time, so the label is rebuilt only when the whole second
	/// changes.
	/// </summary>
	int m_PrevPvp33ChargeTime = -1;
	/// <summary>
	/// Shows the time until the next ticket as minutes and zero-padded seconds while the play count
	/// is below the PVP33_AI Max, and "-" otherwise. For example, 125 s gives 2:05, and 610 s gives
	/// 10:10.
	/// </summary>
	void UpdateAttendChargeTime()
	{
		int sec = (int)PlayerDataManager.GetPvP33RemainPlayCountSec();
		if (PlayerDataManager.GetPvP33PlayCount() < FileManager.findGlobalRefFromId("PVP33_AI").Max)
		{
			if (m_PrevPvp33ChargeTime != sec)
			{
				m_PrevPvp33ChargeTime = sec;
				int min = sec / 60;
				int remainSec = sec % 60;
				if (remainSec >= 10)
				{
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", min.ToString(), ":", remainSec.ToString());
					m_LabelAttendChargeTime.text = GeneralDefine.m_SB.ToString();
				}
				else
				{
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", min.ToString(), ":0", remainSec.ToString());
					m_LabelAttendChargeTime.text = GeneralDefine.m_SB.ToString();
				}
			}
		}
		else
		{
			m_LabelAttendChargeTime.text = "-";
		}
	}

	public void		PushRecvBattlePointGift()
	{
		HttpSendHelper.Instance.SendMsg_PvPTeamBattlePtReward();
	}
	
	public void PushShopBtn()
	{
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		if (lobbyScene != null)
		{
			lobbyScene.SendMessage("PushShopBtn");
		}
	}
	
	public void PushGachaBtn()
	{
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		if (lobbyScene != null)
		{
			lobbyScene.SendMessage("PushGachaBtn");
		}
	}
}

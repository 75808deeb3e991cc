using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The one-on-one PvP screen: the player's score, rank and entry tickets, the weekly ranking in
/// three tabs (all, friends, last week's top) and the entry to the match scene. The ranking lists
/// are static, so pages received stay across visits until ResetRankInfo.
/// </summary>
public class PvpPrivateUI : MonoBehaviour
{
	public UILabel		m_LabelTitle;
	public UILabel		m_LabelTabAllRank;
	public UILabel		m_LabelTabFriendRank;
	public UILabel		m_LabelTabTopRank;
	public UILabel		m_LabelMyScoreT;
	public UILabel		m_LabelMyScore;
	public UILabel		m_LabelMyRankT;
	public UILabel		m_LabelMyRank;
	public UILabel		m_LabelMyRankP;
	public UILabel		m_LabelPlayCount;
	public UILabel		m_LabelAttendCount;
	public UILabel		m_LabelAttendChargeTime;
	public UILabel		m_LabelGetReward;
	public UILabel		m_LabelBattleStart;
	public UIButton		m_BtnRecvReward;
	public GameObject[]	m_TabActive;
	public GameObject[]	m_TabDeactive;
	public UIDraggablePanel2 m_DraggablePanel2;

	public class RankInfo
	{
		public bool						m_bKakao			= false;
		public EnumDefine.JobT			m_JobT;
		public string					m_ProfilePath;
		EnumDefine.LoadStepT			m_TexLoadStep;
		Texture2D						m_ProfileTexture2D;
		public string					m_Name;
		public int						m_Rank;
		public int						m_Score;
		public bool						m_ShowProfile;

		public string					m_KakaoName			= string.Empty;
		public int						m_UID				= 1;
		public int						m_Level				= 1;
		public int						m_PvpLevel			= 1;
		public string					m_strGuildName		= string.Empty;
		public int						m_EmblemLayer1		= 0;
		public int						m_EmblemLayer2		= 0;

		public EnumDefine.LoadStepT		GetTexLoadStep()						{ return m_TexLoadStep; }
		public void						SetTexLoadStep(EnumDefine.LoadStepT step) { m_TexLoadStep = step; }
		public Texture2D				GetProfileTexture()						{ return m_ProfileTexture2D; }
		public void						SetProfileTexture(Texture2D tex)		{ m_ProfileTexture2D = tex; }
	}

	enum RankT
	{
		/// <summary>
		/// None matches no tab, so the first ChangeTab after creation always sets the tab objects.
		/// </summary>
		None		= -1,
		/// <summary>
		/// Min refers forward to ALLRANK and is 0. ChangeTab walks from Min up to Max (3) and uses
		/// each value as the index into m_TabActive and m_TabDeactive, so the tab objects must be
		/// ordered as this enum is.
		/// </summary>
		Min			= ALLRANK,
		ALLRANK		= 0,
		FRIENDRANK,
		TOPRANK,
		Max,
	}
	RankT m_RankT = RankT.None;

	static bool				m_bAllRankAllRecv	= false;
	static List<RankInfo>	m_AllRankList		= new List<RankInfo>();
	static bool				m_bRecvFriendRank	= false;
	static List<RankInfo>	m_FriendRankList	= new List<RankInfo>();
	static List<RankInfo>	m_TopRankList		= new List<RankInfo>();
	/// <summary>
	/// The top list asked for is last week's (true) or this week's.
	/// </summary>
	static bool				m_bTopRankLastWeek	= true;

	bool					m_RequestAllRankInfo = false;
	bool					m_bInit				= false;

	public static void SetAllRankAllRecv()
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

	public static List<RankInfo> GetTopRankList()
	{
		return m_TopRankList;
	}

	public static bool GetIsTopRank()
	{
		return m_bTopRankLastWeek;
	}

	/// <summary>
	/// Drops every cached ranking, as on a new login.
	/// </summary>
	public static void ResetRankInfo()
	{
		m_bAllRankAllRecv = false;
		m_AllRankList.Clear();
		m_bRecvFriendRank = false;
		m_FriendRankList.Clear();
		m_TopRankList.Clear();
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelTabAllRank);
		UIHelper.ResetUILabelContent(m_LabelTabFriendRank);
		UIHelper.ResetUILabelContent(m_LabelTabTopRank);
		UIHelper.ResetUILabelContent(m_LabelMyScoreT);
		UIHelper.ResetUILabelContent(m_LabelMyScore);
		UIHelper.ResetUILabelContent(m_LabelMyRankT);
		UIHelper.ResetUILabelContent(m_LabelMyRank);
		UIHelper.ResetUILabelContent(m_LabelMyRankP);
		UIHelper.ResetUILabelContent(m_LabelPlayCount);
		UIHelper.ResetUILabelContent(m_LabelAttendCount);
		UIHelper.ResetUILabelContent(m_LabelAttendChargeTime);
		UIHelper.ResetUILabelContent(m_LabelGetReward);
		UIHelper.ResetUILabelContent(m_LabelBattleStart);
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		// On the first enable this runs before Start while m_bInit is false, so the data calls are
		// left to Start. On later enables the screen returns to the overall tab with the list
		// scrolled to the top.
		ChangeTab(RankT.Min);
		if (m_bInit)
		{
			RefreshMyRankInfoUI();
			SetDisplayInfo(true);
		}
	}

	void OnDestroy()
	{
		m_TabActive = null;
		m_TabDeactive = null;
		m_DraggablePanel2 = null;
		m_BtnRecvReward = null;
	}

	void Start()
	{
		UIHelper.SetLabelContent(m_LabelTitle, 217);
		UIHelper.SetLabelContent(m_LabelTabAllRank, 216);
		UIHelper.SetLabelContent(m_LabelTabFriendRank, 216, true);
		UIHelper.SetLabelContent(m_LabelTabTopRank, 217, true);
		UIHelper.SetLabelContent(m_LabelMyScoreT, 555);
		UIHelper.SetLabelContent(m_LabelMyRankT, 495);
		UIHelper.SetLabelContent(m_LabelGetReward, 218, true);
		UIHelper.SetLabelContent(m_LabelBattleStart, 506, true);

		RefreshMyRankInfoUI();
		// The tab is already ALLRANK from OnEnable, so this changes nothing on the first pass.
		ChangeTab(RankT.Min);
		// Rank 1 is only requested when the overall list is empty. A list kept from an earlier
		// visit is just shown again.
		RequestAllRankInfo(1);

		m_bInit = true;
	}

	/// <summary>
	/// Score, rank, the top-percent value, the win count and the week reward button.
	/// </summary>
	public void RefreshMyRankInfoUI()
	{
		// m_SB is a shared builder, so it is emptied before each use and read right after.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetPvP11CurScore());
		UIHelper.SetContent(m_LabelMyScore, GeneralDefine.m_SB.ToString());

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetPvP11MyRank());
		UIHelper.SetContent(m_LabelMyRank, GeneralDefine.m_SB.ToString());

		float rate = 0f;
		if (PlayerDataManager.GetPvP11MaxUser() > 0)
		{
			// This is the rank over the total users as a percent, so rank 25 of 1,000 gives 2.50.
			// With no users known, rate stays 0 and the label shows 0.00.
			rate = (float)PlayerDataManager.GetPvP11MyRank() / (float)PlayerDataManager.GetPvP11MaxUser() * 100f;
		}
		UIHelper.SetContentArgs(m_LabelMyRankP, 222, false, rate.ToString("N2"));

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}/{1:n0}", PlayerDataManager.GetPvP11AcumWinCount(), PlayerDataManager.GetPvP11AcumPlayCount());
		UIHelper.SetContent(m_LabelPlayCount, GeneralDefine.m_SB.ToString());

		bool bReward = PlayerDataManager.GetPvp11RewardT() == EnumDefine.WeekRewardT.NOTRECV;
		m_BtnRecvReward.isEnabled = bReward;
		m_LabelGetReward.color = bReward ? m_BtnRecvReward.defaultColor : m_BtnRecvReward.disabledColor;
	}

	List<RankInfo> GetCurRankList()
	{
		switch (m_RankT)
		{
			case RankT.FRIENDRANK: return m_FriendRankList;
			case RankT.TOPRANK: return m_TopRankList;
		}
		return m_AllRankList;
	}

	public void RefreshGridItem(UIListItem item, int index)
	{
		List<RankInfo> rankInfoList = GetCurRankList();
		if (rankInfoList.Count <= 0)
		{
			return;
		}

		item.Target.SetActive(true);
		item.Target.SendMessage("SetInfo", rankInfoList[index]);

		// The last row of the overall list asks for the next page, one past the last rank held.
		if (m_RankT == RankT.ALLRANK && rankInfoList.Count - 1 == index && m_RequestAllRankInfo == false && m_bAllRankAllRecv == false)
		{
			// m_RequestAllRankInfo stays set until the reply arrives, so redrawing the last row
			// while waiting sends no second request. m_bAllRankAllRecv stops paging until
			// ResetRankInfo.
			RequestAllRankInfo(rankInfoList[rankInfoList.Count - 1].m_Rank + 1);
		}
	}

	public void RecvAllRankData()
	{
		m_RequestAllRankInfo = false;
	}

	public void RecvAllRankInfo()
	{
		m_RequestAllRankInfo = false;
		SetDisplayInfo(false);
	}

	public void RequestAllRankInfo(int rank)
	{
		// This holds while ranks run from 1 to Count with no gaps. With 50 rows, rank 51 is
		// requested, while rank 1 only redraws.
		if (m_AllRankList.Count >= rank)
		{
			SetDisplayInfo(false);
			return;
		}

		if (DebugForTestUI.IsLocalTest())
		{
			AddLocalRankInfo(m_AllRankList, "Player_");
			SetDisplayInfo(false);
			return;
		}

		// This is cleared only by RecvAllRankData or RecvAllRankInfo. Until one of them is called,
		// no further page is asked for.
		m_RequestAllRankInfo = true;
		// The UID of the last row held goes with the rank, or 0 when the list is empty.
		int lastRankID = (m_AllRankList.Count > 0) ? m_AllRankList[m_AllRankList.Count - 1].m_UID : 0;
		HttpSendHelper.Instance.SendMsg_PvPTotalRank(rank, lastRankID);
	}

	public void RecvFriendRankInfo()
	{
		m_bRecvFriendRank = true;
		SetDisplayInfo(true);
	}

	public void RequestFriendRankInfo()
	{
		// Once a reply has come, even an empty list is not asked for again until ResetRankInfo.
		if (m_bRecvFriendRank || m_FriendRankList.Count > 0)
		{
			SetDisplayInfo(true);
			return;
		}

		if (DebugForTestUI.IsLocalTest())
		{
			AddLocalRankInfo(m_FriendRankList, "Friend_");
			SetDisplayInfo(true);
			return;
		}
		HttpSendHelper.Instance.SendMsg_PvPKaKaoRank();
	}

	public void RecvTopRankInfo()
	{
		SetDisplayInfo(true);
	}

	public void RequestTopRankInfo()
	{
		// Only a non-empty list counts as received, so an empty top list is requested again each
		// time the tab opens.
		if (m_TopRankList.Count > 0)
		{
			SetDisplayInfo(true);
			return;
		}

		if (DebugForTestUI.IsLocalTest())
		{
			AddLocalRankInfo(m_TopRankList, "Top_");
			SetDisplayInfo(true);
			return;
		}
		// The request always asks for last week's list, and GetIsTopRank reads back which one was
		// asked for.
		m_bTopRankLastWeek = true;
		HttpSendHelper.Instance.SendMsg_PvPTopRank(m_bTopRankLastWeek);
	}

	/// <summary>
	/// Nine sample rows for local tests, ranked after the rows already there.
	/// </summary>
	static void AddLocalRankInfo(List<RankInfo> rankList, string namePrefix)
	{
		// Count grows with each Add, so names, ranks and scores continue from the rows already
		// there. On an empty list this gives ranks 1 to 9 with scores 1000 down to 992.
		for (int i = 0; i < 9; ++i)
		{
			RankInfo info = new RankInfo();
			info.m_JobT = (EnumDefine.JobT)(i % 3);
			info.m_Name = namePrefix + rankList.Count;
			info.m_ProfilePath = string.Empty;
			info.m_Rank = rankList.Count + 1;
			info.m_Score = 1000 - rankList.Count;
			info.m_ShowProfile = true;
			rankList.Add(info);
		}
	}

	void SetDisplayInfo(bool resetPos)
	{
		// resetPos is false when a page is appended, so the scroll position stays. Tab changes and
		// fresh lists pass true.
		m_DraggablePanel2.Init(GetCurRankList().Count, resetPos, RefreshGridItem);
	}

	void ChangeTab(RankT type)
	{
		if (m_RankT == type)
		{
			return;
		}
		m_RankT = type;
		// The loop is also bounded by the length of m_TabActive. m_TabDeactive is indexed the same
		// way, so it must be at least as long.
		for (int i = (int)RankT.Min; i < (int)RankT.Max && i < m_TabActive.Length; ++i)
		{
			m_TabActive[i].SetActive(i == (int)type);
			m_TabDeactive[i].SetActive(i != (int)type);
		}
	}

	public void PushAllRankBtn()
	{
		if (m_RankT == RankT.ALLRANK)
		{
			return;
		}
		ChangeTab(RankT.ALLRANK);
		SetDisplayInfo(true);
	}

	public void PushFriendRankBtn()
	{
		if (m_RankT == RankT.FRIENDRANK)
		{
			return;
		}
		ChangeTab(RankT.FRIENDRANK);
		RequestFriendRankInfo();
	}

	public void PushTopRankBtn()
	{
		if (m_RankT == RankT.TOPRANK)
		{
			return;
		}
		ChangeTab(RankT.TOPRANK);
		RequestTopRankInfo();
	}

	public void RecvReward()
	{
		// The button is disabled directly, without re-reading the reward type through
		// RefreshMyRankInfoUI.
		m_BtnRecvReward.isEnabled = false;
		m_LabelGetReward.color = m_BtnRecvReward.disabledColor;
	}

	public void PushRecvRewardBtn()
	{
		// The request goes out only while the reward is unreceived, the same test that enables the
		// button in RefreshMyRankInfoUI.
		if (PlayerDataManager.GetPvp11RewardT() == EnumDefine.WeekRewardT.NOTRECV)
		{
			HttpSendHelper.Instance.SendMsg_PvPPrivateReward();
		}
	}

	/// <summary>
	/// Ticket type 4 is the one-on-one entry.
	/// </summary>
	public void SelectAttendByRuby()
	{
		HttpSendHelper.Instance.SendMsg_PvPBuyTicket(4);
	}

	/// <summary>
	/// With a ticket left the match scene opens; without one a ticket is offered for rubies.
	/// </summary>
	public void PushStartBtn()
	{
		if (PlayerDataManager.GetPvP11PlayCount() < 1)
		{
			// The price is the Min of global ref NRFAP, truncated to int. A player with fewer
			// rubies gets the shop popup instead.
			int reqRuby = (int)FileManager.findGlobalRefFromId("NRFAP").Min;
			if (PlayerDataManager.GetRuby() >= reqRuby)
			{
				UIHelper.PopupUI_SmallSell(525, SelectAttendByRuby, null, reqRuby);
			}
			else
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269, false, null);
			}
			return;
		}

		PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.PVP_PRIVATE);
		ResetScene.LoadLevel("07_PvPMatchScene");
	}

	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		if (lobbyScene != null)
		{
			lobbyScene.SendMessage("ShowMainUI");
		}
	}

	int m_PrevPlayCount = -1;
	int m_PrevChargeSec = -1;

	void Update()
	{
		// Labels are rebuilt only when a value changes, not every frame. The -1 start values make
		// the first frame write them.
		if (m_PrevPlayCount != PlayerDataManager.GetPvP11PlayCount())
		{
			m_PrevPlayCount = PlayerDataManager.GetPvP11PlayCount();
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}/{1}", m_PrevPlayCount, (int)FileManager.findGlobalRefFromId("PVP11_AI").Max);
			UIHelper.SetContent(m_LabelAttendCount, GeneralDefine.m_SB.ToString());
		}

		int sec = (int)PlayerDataManager.GetPvP11RemainPlayCountSec();
		if (m_PrevChargeSec != sec)
		{
			m_PrevChargeSec = sec;
			// Whole minutes and two-digit seconds, so 125 shows as 2:05.
			UIHelper.SetContent(m_LabelAttendChargeTime, string.Format("{0}:{1:00}", sec / 60, sec % 60));
		}
	}
}

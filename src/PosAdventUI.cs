using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weekly post-advent screen: the chapter of the week with its difficulty, the time left, the
/// player's score and rank, the ranking in two tabs and the week reward. Entering asks for the
/// difficulty and then opens the ready screen.
/// </summary>
public class PosAdventUI : MonoBehaviour
{
	public UILabel		m_LabelTitle;
	public UILabel		m_LabelTabAllRank;
	public UILabel		m_LabelTabFriendRank;
	public UILabel		m_LabelRemainTime;
	public UILabel		m_LabelMyScore;
	public UILabel		m_LabelMyRank;
	public UILabel		m_LabelTicket;
	public UILabel		m_LabelGetReward;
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

	/// <summary>
	/// Tab values double as indices into m_TabActive and m_TabDeactive; Min refers to ALLRANK and
	/// so equals 0.
	/// </summary>
	enum RankT
	{
		None		= -1,
		Min			= ALLRANK,
		ALLRANK		= 0,
		FRIENDRANK,
		Max,
	}
	RankT m_RankT = RankT.None;

	/// <summary>
	/// The rank caches are static and outlive the screen, so reopening reuses received rows until
	/// ResetRankInfo clears them.
	/// </summary>
	static bool				m_bAllRankAllRecv	= false;
	static List<RankInfo>	m_AllRankList		= new List<RankInfo>();
	static bool				m_bRecvFriendRank	= false;
	static List<RankInfo>	m_FriendRankList	= new List<RankInfo>();

	/// <summary>
	/// Seconds until this week's post-advent closes; TimeManager counts it down.
	/// </summary>
	static float			m_RemainTime		= 0f;

	int						m_Chapter			= 0;
	EnumDefine.PosAdventDiffT m_DiffT;
	bool					m_RequestAllRankInfo = false;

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

	public static void ResetRankInfo()
	{
		m_bAllRankAllRecv = false;
		m_AllRankList.Clear();
		m_bRecvFriendRank = false;
		m_FriendRankList.Clear();
	}

	public static float GetRemainTime()
	{
		return m_RemainTime;
	}

	public static void UpdateRemainTime(float delta)
	{
		// Once at 0 the timer stays there until RecvPosAdventInfo sets a new value; e.g. 0.4 left
		// with delta 1 gives 0, not -0.6.
		if (m_RemainTime > 0f)
		{
			m_RemainTime = Mathf.Max(0f, m_RemainTime - delta);
		}
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelTabAllRank);
		UIHelper.ResetUILabelContent(m_LabelTabFriendRank);
		UIHelper.ResetUILabelContent(m_LabelRemainTime);
		UIHelper.ResetUILabelContent(m_LabelMyScore);
		UIHelper.ResetUILabelContent(m_LabelMyRank);
		UIHelper.ResetUILabelContent(m_LabelTicket);
		UIHelper.ResetUILabelContent(m_LabelGetReward);
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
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
		UIHelper.SetLabelContent(m_LabelTitle, 5489);
		UIHelper.SetLabelContent(m_LabelTabAllRank, 216);
		UIHelper.SetLabelContent(m_LabelTabFriendRank, 216, true);
		UIHelper.SetLabelContent(m_LabelGetReward, 218, true);
	}

	/// <summary>
	/// Asks the server for this week's post-advent state; a local test fills sample values.
	/// </summary>
	public void RequestPosAdventInfo()
	{
		if (DebugForTestUI.IsLocalTest())
		{
			// Sample state: chapter 1, one day left (86400 s) of a seven-day week (604800 s).
			RecvPosAdventInfo(1, 0, EnumDefine.PosAdventDiffT.Min, 60 * 60 * 24, 60 * 60 * 24 * 7, 0, 0, 0, 1, false);
			return;
		}
		HttpSendHelper.Instance.SendMsg_PosAdventInfo();
	}

	public void RecvPosAdventInfo(int chapter, int prevChapter, EnumDefine.PosAdventDiffT diffT, int remainSec, int maxRemainSec, int score, int rank, int maxUser, int ticket, bool bNewReward)
	{
		m_Chapter = chapter;
		m_DiffT = diffT;
		m_RemainTime = remainSec;

		// GeneralDefine.m_SB is shared, so its length is reset before each use. "{0:n0}" adds
		// group separators, e.g. 1234567 becomes "1,234,567" under an English culture.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", score);
		UIHelper.SetContent(m_LabelMyScore, GeneralDefine.m_SB.ToString());

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}/{1:n0}", rank, maxUser);
		UIHelper.SetContent(m_LabelMyRank, GeneralDefine.m_SB.ToString());

		UIHelper.SetContent(m_LabelTicket, ticket.ToString());

		m_BtnRecvReward.isEnabled = bNewReward;
		m_LabelGetReward.color = bNewReward ? m_BtnRecvReward.defaultColor : m_BtnRecvReward.disabledColor;

		PosAdventManager.SetChapter(chapter);

		// The tab is switched before the request so that SetDisplayInfo counts the all-rank list.
		ChangeTab(RankT.ALLRANK);
		RequestAllRankInfo(1);
	}

	List<RankInfo> GetCurRankList()
	{
		return (m_RankT == RankT.FRIENDRANK) ? m_FriendRankList : m_AllRankList;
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

		// Reaching the last all-rank row asks for the next page from the rank after it, e.g. last
		// rank 50 requests 51; the in-flight flag stops repeat requests and m_bAllRankAllRecv
		// stops paging at the end.
		if (m_RankT == RankT.ALLRANK && rankInfoList.Count - 1 == index && m_RequestAllRankInfo == false && m_bAllRankAllRecv == false)
		{
			RequestAllRankInfo(rankInfoList[rankInfoList.Count - 1].m_Rank + 1);
		}
	}

	/// <summary>
	/// Only clears the in-flight flag; the list is not redrawn.
	/// </summary>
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
		// Enough rows cached for this rank means no request, just a redraw from the cache;
		// resetPos false keeps the scroll position when a page is appended.
		if (m_AllRankList.Count >= rank || DebugForTestUI.IsLocalTest())
		{
			SetDisplayInfo(false);
			return;
		}
		m_RequestAllRankInfo = true;
		HttpSendHelper.Instance.SendMsg_PosAdventRank(rank);
	}

	public void RecvFriendRankInfo()
	{
		m_bRecvFriendRank = true;
		SetDisplayInfo(true);
	}

	void RequestFriendRankInfo()
	{
		// The friend ranking is fetched at most once until ResetRankInfo.
		if (m_bRecvFriendRank || m_FriendRankList.Count > 0 || DebugForTestUI.IsLocalTest())
		{
			SetDisplayInfo(true);
			return;
		}
		HttpSendHelper.Instance.SendMsg_PosAdventFriendRank();
	}

	void SetDisplayInfo(bool resetPos)
	{
		m_DraggablePanel2.Init(GetCurRankList().Count, resetPos, RefreshGridItem);
	}

	void ChangeTab(RankT type)
	{
		if (m_RankT == type)
		{
			return;
		}
		m_RankT = type;
		// Also bounded by m_TabActive.Length; m_TabDeactive must be at least as long.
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

	public void RecvReward()
	{
		m_BtnRecvReward.isEnabled = false;
		m_LabelGetReward.color = m_BtnRecvReward.disabledColor;
	}

	public void PushRecvRewardBtn()
	{
		HttpSendHelper.Instance.SendMsg_PosAdventReward();
	}

	/// <summary>
	/// Entering asks for the difficulty of this week's chapter first.
	/// </summary>
	public void PushEnterBtn()
	{
		// Entry is refused once the countdown has reached 0.
		if (m_RemainTime <= 0f)
		{
			UIHelper.PopupUI_SmallOk(5503);
			return;
		}

		// Found by hierarchy path and object name, so renaming either breaks entry.
		GameObject diffObj = GameObject.Find("UI Root/Camera").transform.FindChild("PF_Popup_PosAdventDifficultyUI").gameObject;
		diffObj.SetActive(true);
		Popup_PosAdventDifficultyUI diffUI = diffObj.GetComponent<Popup_PosAdventDifficultyUI>();
		diffUI.SetParent(gameObject);
		diffUI.SetInfo(m_Chapter);
	}

	/// <summary>
	/// The chosen difficulty opens the ready screen for the chapter.
	/// </summary>
	public void RecvSelectDiff(EnumDefine.PosAdventDiffT diffT)
	{
		m_DiffT = diffT;

		// m_DiffT is stored even when the ready screen cannot be found; this screen is hidden only
		// after it is.
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if (lobbyObj == null)
		{
			return;
		}
		GameObject readyObj = lobbyObj.GetComponent<LobbyScene>().GetPosAdventReadyUI();
		if (readyObj == null)
		{
			return;
		}

		gameObject.SetActive(false);
		readyObj.SetActive(true);
		PosAdventReadyUI readyUI = readyObj.GetComponent<PosAdventReadyUI>();
		readyUI.SetParent(gameObject);
		readyUI.SetInfo(m_Chapter, m_DiffT);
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

	int m_PrevRemainSec = -1;

	void Update()
	{
		// Redraws only when the whole-second value changes; m_PrevRemainSec starting at -1 forces
		// the first draw.
		int sec = (int)m_RemainTime;
		if (m_PrevRemainSec == sec)
		{
			return;
		}
		m_PrevRemainSec = sec;

		int day = 0;
		int hour = 0;
		int minute = 0;
		int second = 0;
		CommonHelper.ConvertDateTime(sec, ref day, ref hour, ref minute, ref second);
		// Hours, minutes and seconds are padded to two digits, e.g. 5 minutes shows as "05".
		UIHelper.SetContent(m_LabelRemainTime, string.Format("{0}d {1:00}:{2:00}:{3:00}", day, hour, minute, second));
	}
}

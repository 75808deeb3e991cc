/*
 * Shows a guild's siege record, its general guild details and a ranking list that is fetched in
 * blocks as the list scrolls. SetInfo stores the guild's score, rank and results and fills the
 * labels through RefreshLabel; only its first call requests ranks from 1. Rank entries live in a
 * static list shared by every instance. RequestSiegeRankInfo either sends a request or, in local
 * test mode, appends 20 generated rows, and the receive callbacks clear the pending flag and
 * rebuild the panel. RefreshGridItem fills each visible row and asks for the next block when the
 * last row is drawn, until the list is marked complete.
 */
using UnityEngine;
using System.Collections.Generic;

public class GvGSiegeGuildInfoUI : MonoBehaviour {
	 /// <summary>
	 /// Set by the first SetInfo; until then OnEnable does not rebuild the panel, and afterwards
	 /// SetInfo no longer requests rank 1.
	 /// </summary>
	 bool m_bInit = false;
	/// <summary>
	/// Static, so completion is shared by all instances until ResetRankInfo; once true,
	/// RefreshGridItem stops requesting more ranks.
	/// </summary>
	static bool m_bSiegeRankAllRecv = false;
	/// <summary>
	/// True while a rank request is pending, which keeps RefreshGridItem from sending a second
	/// request before a reply clears it.
	/// </summary>
	bool m_RequestSiegeRankInfo = false;
	/// <summary>
	/// Static cache filled in rank order; GetSiegeRankList returns this same list object, and
	/// ResetRankInfo empties it.
	/// </summary>
	static List<SiegeRankInfo> m_SiegeRankList = new List<SiegeRankInfo>();

	public GameObject Item;
	public UIDraggablePanel2 m_DraggablePanel2;
	public UILabel m_LabelUITitle;

	//Guild Siege Info
	public UILabel m_LabelMySiegeInfoPrefix;
	public UILabel m_LabelMySiegeRankDesc;
	public UILabel m_LabelMySiegeOddsDesc;
	public UILabel m_LabelMySiegeWinDrawLoseDesc;

	//Guild Info
	public UILabel m_LabelGuildRankDesc;
	public UILabel m_LabelGuidExpDesc;
	public UILabel m_LabelGuildMasterNameDesc;
	public UILabel m_LabelGuildMemberCntDesc;
	public UILabel m_LabelGuildFundDesc;
	public UILabel m_LabelGuildOwnedMedalCntDesc;
	public UILabel m_LabelGuildHonerPointDesc;
	public UILabel m_LabelGuildDailyHonerPointDesc;

	//Reward Btn Txt
	public UILabel m_LabelDailySiegeRewardBtn;
	public UILabel m_LabelSeasonSiegeRewardBtn;

	//Guild Siege Info
	public UILabel m_LabelMySiegeRank;
	public UILabel m_LabelMySiegeOdds;
	public UILabel m_LabelMySiegeWinDrawLose;

	//Guild Info
	public UILabel m_LabelGuildName;
	public UILabel m_LabelGuildRank;
	public UILabel m_LabelGuidExp;
	public UILabel m_LabelGuildMasterName;
	public UILabel m_LabelGuildMemberCnt;
	public UILabel m_LabelGuildFund;
	public UILabel m_LabelGuildOwnedMedalCnt;
	public UILabel m_LabelGuildHonerPoint;
	public UILabel m_LabelGuildDailyHonerPoint;

	public GameObject m_MyGuildMark;
	public GameObject m_DailyRewardInfo;
	GameObject m_Parent = null;
	GameObject m_PopupMonthlyRewardUISrc = null;
	GameObject m_PopupMonthlyRewardUI = null;

	int m_MyGuildSeasonSiegeScore;
	int m_MyGuildRank;
	int m_MyGuildWinCount;
	int m_MyGuildLoseCount;
	int m_MyGuildDrawCount;


	public class SiegeRankInfo
	{
		public int m_SiegeRank = 0;
		public string m_GuildName = null;
		public int m_Mark1 = 0;
		public int m_Mark2 = 0;
		public int m_TotalSiegePoint = 0;
	}

	static public void SetSiegeRankAllRecv() {
		m_bSiegeRankAllRecv = true;
	}
	
	static public List<GvGSiegeGuildInfoUI.SiegeRankInfo> GetSiegeRankList()
	{
		return m_SiegeRankList;
	}

	/// <summary>
	/// Called from Awake, so each newly created instance starts with an empty cache and the
	/// completion flag cleared.
	/// </summary>
	static public void ResetRankInfo()
	{
		m_bSiegeRankAllRecv = false;
		for (int ii = 0; ii < m_SiegeRankList.Count; ++ii)
		{
			m_SiegeRankList[ii] = null;
		}
		m_SiegeRankList.Clear();
	}

	public void SetParent(GameObject parent)
	{
		m_Parent = parent;
	}

	void Awake()
	{
		ResetRankInfo();
	}

	void OnEnable()
	{
		// Before the first SetInfo there is nothing to show; afterwards, re-enabling rebuilds the
		// panel from the cached list with resetPos true.
		if (m_bInit)
		{
			SetDisplayInfo(true);
		}
	}

	void OnDisable()
	{
	}

	void OnDestroy()
	{
		Item = null;
		m_LabelUITitle = null;

		//Guild Siege Info
		m_LabelMySiegeInfoPrefix = null;
		m_LabelMySiegeRankDesc = null;
		m_LabelMySiegeOddsDesc = null;
		m_LabelMySiegeWinDrawLoseDesc = null;

		//Guild Info
		m_LabelGuildRankDesc = null;
		m_LabelGuidExpDesc = null;
		m_LabelGuildMasterNameDesc = null;
		m_LabelGuildMemberCntDesc = null;
		m_LabelGuildFundDesc = null;
		m_LabelGuildOwnedMedalCntDesc = null;
		m_LabelGuildHonerPointDesc = null;
		m_LabelGuildDailyHonerPointDesc = null;

		m_LabelDailySiegeRewardBtn = null;
		m_LabelSeasonSiegeRewardBtn = null;

		//Guild Siege Info
		m_LabelMySiegeRank = null;
		m_LabelMySiegeOdds = null;
		m_LabelMySiegeWinDrawLose = null;

		//Guild Info
		m_LabelGuildName = null;
		m_LabelGuildRank = null;
		m_LabelGuidExp = null;
		m_LabelGuildMasterName = null;
		m_LabelGuildMemberCnt = null;
		m_LabelGuildFund = null;
		m_LabelGuildOwnedMedalCnt = null;
		m_LabelGuildHonerPoint = null;
		m_LabelGuildDailyHonerPoint = null;

		m_DailyRewardInfo = null;
		m_Parent = null;

		m_PopupMonthlyRewardUISrc = null;
		m_PopupMonthlyRewardUI = null;
	}

	/// <summary>
	/// Row callback handed to m_DraggablePanel2.Init, called with each row's list index. Drawing
	/// the last index requests the rank after the last cached entry; e.g. with 20 entries whose
	/// last m_SiegeRank is 20, index 19 requests rank 21.
	/// </summary>
	public void RefreshGridItem(UIListItem item, int index)
	{
		List<SiegeRankInfo> listData = null;
		listData = m_SiegeRankList;
		// With an empty cache no row is filled and no request is made from here.
		if (listData.Count <= 0)
		{
			return;
		}

		item.Target.SetActive(true);
		item.Target.SendMessage("SetInfo", listData[index]);

		if (listData.Count - 1 == index)
		{
			// Skipped while a request is pending or all ranks are received, so reaching the end
			// repeatedly sends at most one request at a time.
			if (!m_RequestSiegeRankInfo && !m_bSiegeRankAllRecv)
			{
				if (listData.Count > 0)
				{
					RequestSiegeRankInfo(listData[listData.Count - 1].m_SiegeRank + 1);
				}
				else
				{
					RequestSiegeRankInfo(1);
				}
			}
		}
	}

	void Start()
	{
		// Caption labels are set once here from text ids; the value labels are filled by
		// RefreshLabel, which SetInfo also calls.
		UIHelper.SetLabelContent(m_LabelUITitle, 5583/*길드 성채전*/);

		//Guild Siege Info
		UIHelper.SetLabelContent(m_LabelMySiegeInfoPrefix, 5558/*문파 성채전 내역*/);
		UIHelper.SetLabelContent(m_LabelMySiegeRankDesc, 5561/*순위*/);
		UIHelper.SetLabelContent(m_LabelMySiegeOddsDesc, 5561/*승률*/, true);
		UIHelper.SetLabelContent(m_LabelMySiegeWinDrawLoseDesc, 5562/*승/무/패*/);

		//Guild Info
		UIHelper.SetLabelContent(m_LabelGuildRankDesc, 573/*문파 순위*/);
		UIHelper.SetLabelContent(m_LabelGuidExpDesc, 574/*문파 경험치*/);
		UIHelper.SetLabelContent(m_LabelGuildMasterNameDesc, 647/*문주*/, true);
		UIHelper.SetLabelContent(m_LabelGuildMemberCntDesc, 574/*인원*/, true);
		UIHelper.SetLabelContent(m_LabelGuildFundDesc, 5258/*문파자금*/);
		UIHelper.SetLabelContent(m_LabelGuildOwnedMedalCntDesc, 5571/*보유 문파 공성 메달*/, true);

		UIHelper.SetLabelContent(m_LabelGuildHonerPointDesc, 5572/*문파 휘장*/);
		UIHelper.SetLabelContent(m_LabelGuildDailyHonerPointDesc, 5572/*문파 휘장*/, true);

		UIHelper.SetLabelContent(m_LabelDailySiegeRewardBtn, 5573/*보상 내역*/);
		UIHelper.SetLabelContent(m_LabelSeasonSiegeRewardBtn, 5573/*보상 내역*/, true);

		RefreshLabel();
	}

	public void RefreshLabel()
	{
		// A rank of zero or below is shown as a dash.
		if (m_MyGuildRank <= 0)
		{
			m_LabelMySiegeRank.text = "-";
		}
		else
		{
			m_LabelMySiegeRank.text = m_MyGuildRank.ToString();
		}

		// With no matches the odds show a dash, which also avoids dividing by zero.
		if (m_MyGuildWinCount + m_MyGuildLoseCount + m_MyGuildDrawCount == 0)
		{
			m_LabelMySiegeOdds.text = " - %";
		}
		else
		{
			// Wins over all matches as a percent with one decimal; e.g. 3 wins, 2 losses and 1
			// draw give 3 / 6 * 100 = 50.0%.
			float winPercent = (float)(((float)m_MyGuildWinCount / (m_MyGuildWinCount + m_MyGuildLoseCount + m_MyGuildDrawCount)) * 100);
			// GeneralDefine.m_SB is a shared builder, so its Length is reset to 0 before each use.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}%", winPercent.ToString("N1"));
			m_LabelMySiegeOdds.text = GeneralDefine.m_SB.ToString();
		}
		GeneralDefine.m_SB.Length = 0;
		// Shown in win/draw/lose order, while SetInfo takes win, lose, draw; e.g. 3 wins, 2 losses
		// and 1 draw show as 3/1/2.
		GeneralDefine.m_SB.AppendFormat("{0}/{1}/{2}", m_MyGuildWinCount, m_MyGuildDrawCount, m_MyGuildLoseCount);
		m_LabelMySiegeWinDrawLose.text = GeneralDefine.m_SB.ToString();

		UIHelper.SetContent(m_LabelGuildName, GuildManager.GetGuildName().ToString());
		UIHelper.SetContent(m_LabelGuildRank, GuildManager.GetGuildRanking().ToString());
		UIHelper.SetContent(m_LabelGuidExp, GuildManager.GetGuildExp().ToString());
		m_LabelGuildMasterName.text = GuildManager.GetGuildMasterName();
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}/{1}", GuildManager.GetCurMemberNum(), GuildManager.GetMaxMemberNum());
		m_LabelGuildMemberCnt.text = GeneralDefine.m_SB.ToString();
		// The #,##0 format groups thousands with the current culture's separator; e.g.
		// 123456789123 shows as 123,456,789,123 with a comma separator.
		UIHelper.SetContent(m_LabelGuildFund, GuildManager.GetGuildFundNum().ToString("#,##0"));
		// The emblem object is optional; without it the mark is not set.
		if (m_MyGuildMark != null)
		{
			GuildFriendMark markScript = m_MyGuildMark.GetComponent<GuildFriendMark>();
			markScript.SetMark("myguild",
							  GuildManager.GetGuildEmblemLayer1(),
							  GuildManager.GetGuildEmblemLayer2());
		}
		m_LabelGuildOwnedMedalCnt.text = m_MyGuildSeasonSiegeScore.ToString();
	}

	/// <summary>
	/// Only clears the pending flag, so the next last-row draw may request again; the panel is not
	/// rebuilt here.
	/// </summary>
	public void RecvSiegeRankData()
	{
		m_RequestSiegeRankInfo = false;
	}

	/// <summary>
	/// When rankno equals the cached count the list is marked complete; the panel is then rebuilt
	/// without resetting its position.
	/// </summary>
	public void RecvSiegeRankInfo(int rankno)
	{
		m_RequestSiegeRankInfo = false;
		if (rankno == m_SiegeRankList.Count)
		{
			m_bSiegeRankAllRecv = true;
		}
		SetDisplayInfo(false);
	}

	/// <summary>
	/// Static counter for generated test ranks and names, so each local batch continues numbering
	/// from the previous one.
	/// </summary>
	static int localCount = 1;
	public void RequestSiegeRankInfo(int rank)
	{
		// Ranks already cached need no request; e.g. asking for rank 5 with 20 cached entries only
		// rebuilds the panel.
		if (m_SiegeRankList.Count >= rank)
		{
			SetDisplayInfo(false);
			return;
		}

		// Local test mode appends 20 generated entries directly and sends nothing, so the pending
		// flag is never set.
		if (DebugForTestUI.IsLocalTest())
		{
			for (int ii = 0; ii < 20; ++ii)
			{
				SiegeRankInfo rankData = new SiegeRankInfo();
				rankData.m_SiegeRank = localCount;
				rankData.m_Mark1 = UnityEngine.Random.Range(1, 5);
				rankData.m_Mark2 = UnityEngine.Random.Range(1, 5);
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", "GuildName_", localCount++);
				rankData.m_GuildName = GeneralDefine.m_SB.ToString();
				rankData.m_TotalSiegePoint = 123456;
				m_SiegeRankList.Add(rankData);
			}
			SetDisplayInfo(false);
			return;
		}

		// Set before sending so that RefreshGridItem does not request again until a receive
		// callback clears it.
		m_RequestSiegeRankInfo = true;
		HttpSendHelper.Instance.SendMsg_GvGSiegeRankList(rank);
	}

	/// <summary>
	/// Rebuilds the panel for the current cache size with RefreshGridItem as the row filler;
	/// resetPos is passed straight to Init.
	/// </summary>
	private void SetDisplayInfo(bool resetPos)
	{
		//init after recv data
		List<SiegeRankInfo> listData = null;
		listData = m_SiegeRankList;
		m_DraggablePanel2.Init(listData.Count, resetPos, RefreshGridItem);
	}

	//public func
	public void SetInfo(int mySpt, int myRank, int winCnt, int LoseCnt, int DrawCnt)
	{
		// Registers this object's PushBackBtn as the back handler before the record is stored and
		// the labels are refreshed.
		UIHelper.SetObjForBackBtn(null, null,
								 this.gameObject,
								 "PushBackBtn");

		// Local test mode ignores the arguments and fills GuildManager and the record with fixed
		// sample values.
		if (DebugForTestUI.IsLocalTest())
		{
			GuildManager.SetGuildName("테스트 문파");
			GuildManager.SetGuildRanking(1);
			GuildManager.SetGuildExp(12345);
			GuildManager.SetGuildMasterName("테스트문주");
			GuildManager.SetCurMemberNum(13);
			GuildManager.SetMaxMemberNum(16);
			GuildManager.SetGuildFundNum(123456789123);
			GuildManager.SetGuildEmblemLayer1(1);
			GuildManager.SetGuildEmblemLayer1(2);
			m_MyGuildSeasonSiegeScore = 123456789;
			m_MyGuildRank = 1;
			m_MyGuildWinCount = 3;
			m_MyGuildLoseCount = 2;
			m_MyGuildDrawCount = 1;
		}
		else
		{
			m_MyGuildSeasonSiegeScore = mySpt;
			m_MyGuildRank = myRank;
			m_MyGuildWinCount = winCnt;
			m_MyGuildLoseCount = LoseCnt;
			m_MyGuildDrawCount = DrawCnt;
		}
		// The daily reward panel is hidden each time new info is set.
		m_DailyRewardInfo.SetActive(false);
		RefreshLabel();

		// Only the first call fetches ranks from 1; later calls reuse the static cache.
		if (!m_bInit)
		{
			RequestSiegeRankInfo(1);
			m_bInit = true;
		}
	}

	public void PushShopBtn()
	{
		//Guild UI는 OpenPopup으로 Lobby로 이동하기 때문에 현재는 여기서 Lobby Script를 직접 호출함.
		GameObject obj = GameObject.Find("_LobbyScene");
		if (obj != null)
		{
			obj.SendMessage("PushShopBtn");
		}
	}

	public void PushGachaBtn()
	{
		GameObject obj = GameObject.Find("_LobbyScene");
		if (obj != null)
		{
			obj.SendMessage("PushGachaBtn");
		}
	}

	/// <summary>
	/// Calls UIHelper.BackRemove, re-shows the object given to SetParent if one was set, and then
	/// hides this panel.
	/// </summary>
	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		if (m_Parent != null)
		{
			m_Parent.SetActive(true);
		}
		this.gameObject.SetActive(false);
	}

	public void PushHelpBtn()
	{
		//Guild UI는 OpenPopup으로 Lobby로 이동하기 때문에 현재는 여기서 Lobby Script를 직접 호출함.
		GameObject obj = GameObject.Find("_LobbyScene");
		if (obj != null)
		{
			obj.SendMessage("PushHelpBtn", EnumDefine.HelpUIContentsT.POSADVENT);
		}
	}

	public void PushDailyRewardBtn()
	{
		// Without a daily reward object the button does nothing.
		if (m_DailyRewardInfo == null)
		{
			return;
		}

		m_DailyRewardInfo.SetActive(true);
		GvGSiegeDailyRewardInfoUI uiScript = m_DailyRewardInfo.GetComponent<GvGSiegeDailyRewardInfoUI>();
		uiScript.SetInfo();
	}

	public void PushMonthlyRewardBtn()
	{
		// Both popup fields are passed by ref for LoadPrefabUIEx to fill; the popup is shown and
		// set up only if an instance results.
		UIHelper.LoadPrefabUIEx(this.gameObject.transform,
			ref m_PopupMonthlyRewardUISrc,
			ref m_PopupMonthlyRewardUI,
			"UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/",
			"PF_Popup_Siege_MRewardUI",
			"BasicUI.unity3d",
			true);

		if (m_PopupMonthlyRewardUI != null)
		{
			m_PopupMonthlyRewardUI.SetActive(true);
			GvGSiegeMonthlyRewardUI uiScript = m_PopupMonthlyRewardUI.GetComponent<GvGSiegeMonthlyRewardUI>();
			uiScript.SetInfo();
		}
	}
	void Update()
	{

	}
}

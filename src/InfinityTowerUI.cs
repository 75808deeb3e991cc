/*
 * Runs the lobby screen for the infinity tower mode. It shows the player's best score, play count,
 * rank and rank percentile, a reward claim button, start and instant-clear buttons, and two rank
 * lists, all players and friends, on switchable tabs. The rank lists are static, so they outlive
 * this component, and they are exposed through getters; in local-test mode this class fills them
 * with generated entries. Each redisplay re-initializes the draggable panel with the current
 * list's count, and the panel then calls RefreshGridItem per row. Reaching the last all-rank row
 * asks for the next page. The m_RequestAllRankInfo flag blocks repeat requests until a Recv method
 * clears it, and m_bAllRankAllRecv blocks them for good once set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InfinityTowerUI : MonoBehaviour
{
	/// <summary>
	/// One rank row's data, passed whole to each row object through SendMessage("SetInfo"); the
	/// texture and its load step are kept private behind get/set pairs.
	/// </summary>
	public class RankInfo
	{
		public bool m_bKakao;

		public EnumDefine.JobT m_JobT;

		public string m_ProfilePath;

		private EnumDefine.LoadStepT m_TexLoadStep;

		private Texture2D m_ProfileTexture2D;

		public string m_KakaoName = string.Empty;

		public string m_Name;

		public int m_UID = 1;

		public int m_Rank;

		public int m_Score;

		public int m_Level = 1;

		public int m_PvpLevel = 1;

		public int m_EmblemLayer1;

		public int m_EmblemLayer2;

		public string m_strGuildName = string.Empty;

		public bool m_ShowProfile;

		public EnumDefine.LoadStepT GetTexLoadStep()
		{
			return this.m_TexLoadStep;
		}

		public void SetTexLoadStep(EnumDefine.LoadStepT step)
		{
			this.m_TexLoadStep = step;
		}

		public Texture2D GetProfileTexture()
		{
			return this.m_ProfileTexture2D;
		}

		public void SetProfileTexture(Texture2D tex)
		{
			this.m_ProfileTexture2D = tex;
		}
	}

	/// <summary>
	/// Min and ALLRANK share the value 0 and FRIENDRANK is 1, so ChangeTab(Min) selects the
	/// all-rank tab; the 0 and 1 values double as indices into m_TabActive and m_TabDeactive.
	/// </summary>
	private enum RankT
	{
		None = -1,
		Min,
		ALLRANK = 0,
		FRIENDRANK,
		Max
	}

	/// <summary>
	/// Once set by SetAllRankAllRecv, RefreshGridItem stops requesting further all-rank pages until
	/// ResetRankInfo clears it.
	/// </summary>
	private static bool m_bAllRankAllRecv = false;

	/// <summary>
	/// Static, so pages already fetched are reused when the screen is rebuilt; RequestAllRankInfo
	/// compares its Count against the requested rank to skip network calls.
	/// </summary>
	private static List<InfinityTowerUI.RankInfo> m_AllRankList = new List<InfinityTowerUI.RankInfo>();

	/// <summary>
	/// Set on the friend-rank reply; together with a non-empty list it stops RequestFriendRankInfo
	/// from sending again.
	/// </summary>
	private static bool m_bRecvFriendRank = false;

	private static List<InfinityTowerUI.RankInfo> m_FriendRankList = new List<InfinityTowerUI.RankInfo>();

	/// <summary>
	/// Static counter used only for generated test names and ranks, so repeated test pages keep
	/// counting up instead of restarting at 1.
	/// </summary>
	private static int localCount = 1;

	/// <summary>
	/// Becomes true at the end of Start, so OnEnable only redisplays on later enables; on the first
	/// enable Start has not run yet and does the display itself.
	/// </summary>
	private bool m_bInit;

	/// <summary>
	/// True while an all-rank page request is outstanding, so repeated RefreshGridItem calls for
	/// the last row do not send duplicates.
	/// </summary>
	private bool m_RequestAllRankInfo;

	public GameObject Item;

	public GameObject m_PopupRewardUI;

	public UILabel m_LabelTitle;

	public UILabel m_LabelShopBtn;

	public UILabel m_LabelGachaBtn;

	public UILabel m_LabelStartBtn;

	public UILabel m_LabelStartPrivateTicketBtn;

	public UILabel m_LabelTabAllRank;

	public UILabel m_LabelTabFriendRank;

	public UILabel m_LabelWeekRankInfo;

	public UILabel m_LabelShowReward;

	public UILabel m_LabelGetReward;

	public UILabel m_LabelMaxScore;

	public UILabel m_LabelMaxScoreT;

	public UILabel m_LabelMaxScoreD;

	public UILabel m_LabelPlayCount;

	public UILabel m_LabelPlayCountT;

	public UILabel m_LabelPlayCountD;

	public UILabel m_LabelMyRank;

	public UILabel m_LabelMyRankP;

	public UILabel m_LabelMyRankT;

	public UILabel m_LabelMyRankD;

	public UILabel m_LabelResetInfo;

	public UIButton m_BtnRecvReward;

	public GameObject m_GameStartBtnObj;

	public GameObject m_GameStartPrivateTicketBtnObj;

	public GameObject[] m_TabActive;

	public GameObject[] m_TabDeactive;

	public UIDraggablePanel2 m_DraggablePanel2;

	public UILabel m_LabelInstantClearTicketName;

	public UILabel m_LabelInstantClearTicketCount;

	public UILabel m_LabelInstantClearTicketUseBtn;

	public GameObject m_InstantClearResultWnd;

	public UIButton m_InstantTicketUseBtn;

	/// <summary>
	/// Starts at None rather than a real tab so that the first ChangeTab(Min) passes its same-type
	/// early return and sets the tab objects.
	/// </summary>
	private InfinityTowerUI.RankT m_RankT = InfinityTowerUI.RankT.None;

	public static void SetAllRankAllRecv()
	{
		InfinityTowerUI.m_bAllRankAllRecv = true;
	}

	public static List<InfinityTowerUI.RankInfo> GetAllRankList()
	{
		return InfinityTowerUI.m_AllRankList;
	}

	public static List<InfinityTowerUI.RankInfo> GetFriendRankList()
	{
		return InfinityTowerUI.m_FriendRankList;
	}

	/// <summary>
	/// Clears both lists and both received flags, so the next RequestAllRankInfo(1) sees Count 0
	/// &lt; 1 and fetches again, and the next friend request goes to the server.
	/// </summary>
	public static void ResetRankInfo()
	{
		InfinityTowerUI.m_bAllRankAllRecv = false;
		for (int i = 0; i < InfinityTowerUI.m_AllRankList.Count; i++)
		{
			InfinityTowerUI.m_AllRankList[i] = null;
		}
		InfinityTowerUI.m_AllRankList.Clear();
		InfinityTowerUI.m_bRecvFriendRank = false;
		for (int j = 0; j < InfinityTowerUI.m_FriendRankList.Count; j++)
		{
			InfinityTowerUI.m_FriendRankList[j] = null;
		}
		InfinityTowerUI.m_FriendRankList.Clear();
	}

	/// <summary>
	/// Empties every label before Start assigns text, so no placeholder text shows for a frame.
	/// </summary>
	private void Awake()
	{
		UIHelper.ResetUILabelContent(this.m_LabelTitle);
		UIHelper.ResetUILabelContent(this.m_LabelShopBtn);
		UIHelper.ResetUILabelContent(this.m_LabelGachaBtn);
		UIHelper.ResetUILabelContent(this.m_LabelStartBtn);
		UIHelper.ResetUILabelContent(this.m_LabelStartPrivateTicketBtn);
		UIHelper.ResetUILabelContent(this.m_LabelTabAllRank);
		UIHelper.ResetUILabelContent(this.m_LabelTabFriendRank);
		UIHelper.ResetUILabelContent(this.m_LabelWeekRankInfo);
		UIHelper.ResetUILabelContent(this.m_LabelShowReward);
		UIHelper.ResetUILabelContent(this.m_LabelGetReward);
		UIHelper.ResetUILabelContent(this.m_LabelMaxScore);
		UIHelper.ResetUILabelContent(this.m_LabelMaxScoreT);
		UIHelper.ResetUILabelContent(this.m_LabelMaxScoreD);
		UIHelper.ResetUILabelContent(this.m_LabelPlayCount);
		UIHelper.ResetUILabelContent(this.m_LabelPlayCountT);
		UIHelper.ResetUILabelContent(this.m_LabelPlayCountD);
		UIHelper.ResetUILabelContent(this.m_LabelMyRank);
		UIHelper.ResetUILabelContent(this.m_LabelMyRankP);
		UIHelper.ResetUILabelContent(this.m_LabelMyRankT);
		UIHelper.ResetUILabelContent(this.m_LabelMyRankD);
		UIHelper.ResetUILabelContent(this.m_LabelResetInfo);
		UIHelper.ResetUILabelContent(this.m_LabelInstantClearTicketName);
		UIHelper.ResetUILabelContent(this.m_LabelInstantClearTicketCount);
		UIHelper.ResetUILabelContent(this.m_LabelInstantClearTicketUseBtn);
	}

	/// <summary>
	/// Each time the screen is shown it registers PushBackBtn as the back handler and returns to
	/// the all-rank tab. The instant-clear button is enabled only when the ticket system is on and
	/// the player holds at least one ticket.
	/// </summary>
	private void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, base.gameObject, "PushBackBtn");
		this.ChangeTab(InfinityTowerUI.RankT.Min);
		if (this.m_bInit)
		{
			// Refreshes with resetPos true, so a re-shown screen starts the list afresh rather
			// than where it was left.
			this.SetDisplayInfo(true);
		}
		if (GeneralDefine.m_InstantClearTicketSystem && PlayerDataManager.GetInstantClearTicket() > 0)
		{
			this.m_InstantTicketUseBtn.isEnabled = true;
			this.m_LabelInstantClearTicketUseBtn.color = this.m_InstantTicketUseBtn.defaultColor;
		}
		else
		{
			this.m_InstantTicketUseBtn.isEnabled = false;
			this.m_LabelInstantClearTicketUseBtn.color = this.m_InstantTicketUseBtn.disabledColor;
		}
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// Removes this screen's back-button entry first, then asks the lobby scene object to show its
	/// main UI.
	/// </summary>
	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		GameObject gameObject = GameObject.Find("_LobbyScene");
		gameObject.SendMessage("ShowMainUI");
	}

	private void OnDestroy()
	{
		this.Item = null;
		this.m_LabelTitle = null;
		this.m_LabelShopBtn = null;
		this.m_LabelGachaBtn = null;
		this.m_LabelStartBtn = null;
		this.m_LabelStartPrivateTicketBtn = null;
		this.m_PopupRewardUI = null;
		this.m_LabelTabAllRank = null;
		this.m_LabelTabFriendRank = null;
		this.m_LabelWeekRankInfo = null;
		this.m_LabelShowReward = null;
		this.m_LabelGetReward = null;
		this.m_LabelMaxScore = null;
		this.m_LabelMaxScoreT = null;
		this.m_LabelMaxScoreD = null;
		this.m_LabelPlayCount = null;
		this.m_LabelPlayCountT = null;
		this.m_LabelPlayCountD = null;
		this.m_LabelMyRank = null;
		this.m_LabelMyRankP = null;
		this.m_LabelMyRankT = null;
		this.m_LabelMyRankD = null;
		this.m_LabelResetInfo = null;
		this.m_BtnRecvReward = null;
		this.m_GameStartBtnObj = null;
		this.m_GameStartPrivateTicketBtnObj = null;
		for (int i = 0; i < this.m_TabActive.Length; i++)
		{
			this.m_TabActive[i] = null;
		}
		this.m_TabActive = null;
		for (int j = 0; j < this.m_TabDeactive.Length; j++)
		{
			this.m_TabDeactive[j] = null;
		}
		this.m_TabDeactive = null;
		this.m_DraggablePanel2 = null;
		this.m_LabelInstantClearTicketName = null;
		this.m_LabelInstantClearTicketCount = null;
		this.m_LabelInstantClearTicketUseBtn = null;
		this.m_InstantClearResultWnd = null;
		this.m_InstantTicketUseBtn = null;
	}

	/// <summary>
	/// Row callback given to the draggable panel; index addresses the list of the current tab.
	/// </summary>
	public void RefreshGridItem(UIListItem item, int index)
	{
		List<InfinityTowerUI.RankInfo> list = null;
		if (this.m_RankT == InfinityTowerUI.RankT.ALLRANK)
		{
			list = InfinityTowerUI.m_AllRankList;
		}
		else if (this.m_RankT == InfinityTowerUI.RankT.FRIENDRANK)
		{
			list = InfinityTowerUI.m_FriendRankList;
		}
		// An empty list leaves the row untouched and cannot trigger paging.
		if (list.Count <= 0)
		{
			return;
		}
		item.Target.SetActive(true);
		item.Target.SendMessage("SetInfo", list[index]);
		// Paging happens only when the last loaded row is refreshed and only on the all-rank tab;
		// friend ranks come in a single request.
		if (list.Count - 1 == index)
		{
			if (this.m_RankT == InfinityTowerUI.RankT.ALLRANK)
			{
				if (!this.m_RequestAllRankInfo && !InfinityTowerUI.m_bAllRankAllRecv)
				{
					if (list.Count > 0)
					{
						// Requests the rank after the last loaded entry, e.g. a last row of rank
						// 20 asks for rank 21 onward.
						this.RequestAllRankInfo(list[list.Count - 1].m_Rank + 1);
					}
					else
					{
						this.RequestAllRankInfo(1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills the static labels from text IDs, chooses which start button to show, and formats the
	/// player's stats. It then opens the all-rank tab and requests the first page.
	/// </summary>
	private void Start()
	{
		this.m_PopupRewardUI.SetActive(false);
		UIHelper.SetLabelContent(this.m_LabelTitle, 709, true);
		UIHelper.SetLabelContent(this.m_LabelShopBtn, 710, true);
		UIHelper.SetContent(this.m_LabelGachaBtn, 918, true);
		UIHelper.SetLabelContent(this.m_LabelStartBtn, 718, false);
		UIHelper.SetLabelContent(this.m_LabelStartPrivateTicketBtn, 718, false);
		UIHelper.SetLabelContent(this.m_LabelTabAllRank, 216, false);
		UIHelper.SetLabelContent(this.m_LabelTabFriendRank, 216, true);
		UIHelper.SetLabelContent(this.m_LabelWeekRankInfo, 217, false);
		UIHelper.SetLabelContent(this.m_LabelShowReward, 218, false);
		UIHelper.SetLabelContent(this.m_LabelGetReward, 218, true);
		UIHelper.SetLabelContent(this.m_LabelMaxScoreT, 219, false);
		UIHelper.SetLabelContent(this.m_LabelMaxScoreD, 219, true);
		UIHelper.SetLabelContent(this.m_LabelPlayCountT, 220, false);
		UIHelper.SetLabelContent(this.m_LabelPlayCountD, 220, true);
		UIHelper.SetLabelContent(this.m_LabelMyRankT, 221, false);
		UIHelper.SetLabelContent(this.m_LabelMyRankD, 221, true);
		UIHelper.SetLabelContent(this.m_LabelResetInfo, 223, false);
		UIHelper.SetLabelContent(this.m_LabelInstantClearTicketName, 5447, false);
		UIHelper.SetLabelContent(this.m_LabelInstantClearTicketUseBtn, 5447, true);
		// With the private-ticket option on, only the ticket start button is visible; otherwise
		// only the regular one, matching the cost check in PushStartBtn.
		if (GeneralDefine.m_bUseInfinityTowerPrivateTicket)
		{
			this.m_GameStartBtnObj.SetActive(false);
			this.m_GameStartPrivateTicketBtnObj.SetActive(true);
		}
		else
		{
			this.m_GameStartBtnObj.SetActive(true);
			this.m_GameStartPrivateTicketBtnObj.SetActive(false);
		}
		this.m_LabelInstantClearTicketCount.text = PlayerDataManager.GetInstantClearTicket().ToString();
		// The shared StringBuilder is emptied before each use because other methods write into it
		// too; "{0:n0}" adds group separators, e.g. 12345 becomes "12,345" under a culture that
		// uses commas.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetIFTowerMyScore());
		this.m_LabelMaxScore.text = GeneralDefine.m_SB.ToString();
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetIFTowerMyPlayCount());
		this.m_LabelPlayCount.text = GeneralDefine.m_SB.ToString();
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetIFTowerMyRank());
		this.m_LabelMyRank.text = GeneralDefine.m_SB.ToString();
		// Percentile is rank / total users * 100, e.g. rank 25 of 1000 gives 2.5, shown as "2.50";
		// a total of 0 makes the float division give Infinity or NaN instead of throwing.
		float num = (float)PlayerDataManager.GetIFTowerMyRank() / (float)PlayerDataManager.GetIFTowerMaxUser();
		num *= 100f;
		UIHelper.SetContentArgs(this.m_LabelMyRankP, 222, false, new object[]
		{
			num.ToString("N2")
		});
		// The claim button is enabled only while the weekly reward state is NOTRECV; the label
		// colour follows the button state by hand.
		if (PlayerDataManager.GetIFTowerRewardT() == EnumDefine.WeekRewardT.NOTRECV)
		{
			this.m_BtnRecvReward.isEnabled = true;
			this.m_LabelGetReward.color = this.m_BtnRecvReward.defaultColor;
		}
		else
		{
			this.m_BtnRecvReward.isEnabled = false;
			this.m_LabelGetReward.color = this.m_BtnRecvReward.disabledColor;
		}
		this.ChangeTab(InfinityTowerUI.RankT.Min);
		// If the static list already holds entries from an earlier visit, this only redisplays and
		// sends nothing.
		this.RequestAllRankInfo(1);
		this.m_bInit = true;
	}

	/// <summary>
	/// Clears the pending flag without redrawing the panel, unlike RecvAllRankInfo.
	/// </summary>
	public void RecvAllRankData()
	{
		this.m_RequestAllRankInfo = false;
	}

	/// <summary>
	/// Clears the pending flag and rebuilds the panel with the new count, keeping the scroll
	/// position (resetPos false) so paging appends below the current view.
	/// </summary>
	public void RecvAllRankInfo()
	{
		this.m_RequestAllRankInfo = false;
		this.SetDisplayInfo(false);
	}

	/// <summary>
	/// rank is the first rank wanted; if the list already holds at least that many entries the
	/// request is answered from memory. For example, Count 20 with rank 21 goes on to fetch, while
	/// rank 1 with Count 20 only redisplays.
	/// </summary>
	public void RequestAllRankInfo(int rank)
	{
		if (InfinityTowerUI.m_AllRankList.Count >= rank)
		{
			this.SetDisplayInfo(false);
			return;
		}
		if (DebugForTestUI.IsLocalTest())
		{
			// Test mode appends 20 fake entries. Score is (10 - i) * 10000 plus a random 0 to
			// 9998, since Random.Range with ints excludes the maximum, so scores fall roughly
			// 10000 per row.
			for (int i = 0; i < 20; i++)
			{
				InfinityTowerUI.RankInfo rankInfo = new InfinityTowerUI.RankInfo();
				rankInfo.m_JobT = (EnumDefine.JobT)(i % 3);
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", "Player_", InfinityTowerUI.localCount++);
				rankInfo.m_Name = GeneralDefine.m_SB.ToString();
				rankInfo.m_ProfilePath = string.Empty;
				rankInfo.m_Rank = InfinityTowerUI.localCount;
				rankInfo.m_Score = (10 - i) * 10000 + UnityEngine.Random.Range(0, 9999);
				rankInfo.m_ShowProfile = true;
				InfinityTowerUI.m_AllRankList.Add(rankInfo);
			}
			this.SetDisplayInfo(false);
		}
		else
		{
			// Marks the request outstanding before sending; RecvAllRankData or RecvAllRankInfo
			// must clear it or paging stops.
			this.m_RequestAllRankInfo = true;
			HttpSendHelper.Instance.SendMsg_InfiniteTowerTotalRank(rank);
		}
	}

	/// <summary>
	/// Marks friend ranks as received and redraws from the top.
	/// </summary>
	public void RecvFriendRankInfo()
	{
		InfinityTowerUI.m_bRecvFriendRank = true;
		this.SetDisplayInfo(true);
	}

	public void RequestFriendRankInfo()
	{
		// Friend ranks are fetched at most once until ResetRankInfo; later tab switches reuse the
		// cached list.
		if (InfinityTowerUI.m_bRecvFriendRank || InfinityTowerUI.m_FriendRankList.Count > 0)
		{
			this.SetDisplayInfo(true);
			return;
		}
		if (DebugForTestUI.IsLocalTest())
		{
			// Test mode builds nine friends, ranked 1 to 9, with scores descending as in the
			// all-rank test data.
			for (int i = 0; i < 9; i++)
			{
				InfinityTowerUI.RankInfo rankInfo = new InfinityTowerUI.RankInfo();
				rankInfo.m_JobT = (EnumDefine.JobT)(i % 3);
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", "Friend_", i);
				rankInfo.m_Name = GeneralDefine.m_SB.ToString();
				rankInfo.m_ProfilePath = string.Empty;
				rankInfo.m_Rank = i + 1;
				rankInfo.m_Score = (10 - i) * 10000 + UnityEngine.Random.Range(0, 9999);
				rankInfo.m_ShowProfile = true;
				InfinityTowerUI.m_FriendRankList.Add(rankInfo);
			}
			this.SetDisplayInfo(true);
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_InfiniteTowerKaKaoRank();
		}
	}

	/// <summary>
	/// Picks the list for the current tab and hands its count, the resetPos choice and
	/// RefreshGridItem to the panel, which drives the per-row refresh.
	/// </summary>
	private void SetDisplayInfo(bool resetPos)
	{
		List<InfinityTowerUI.RankInfo> list = null;
		if (this.m_RankT == InfinityTowerUI.RankT.ALLRANK)
		{
			list = InfinityTowerUI.m_AllRankList;
		}
		else if (this.m_RankT == InfinityTowerUI.RankT.FRIENDRANK)
		{
			list = InfinityTowerUI.m_FriendRankList;
		}
		this.m_DraggablePanel2.Init(list.Count, resetPos, new UIDraggablePanel2.ChangeIndexDelegate(this.RefreshGridItem));
	}

	public void PushShowReward()
	{
		this.m_PopupRewardUI.SetActive(true);
	}

	/// <summary>
	/// Ignored if already on this tab; redisplays the cached all-rank list without a new request.
	/// </summary>
	public void PushAllRankBtn()
	{
		if (this.m_RankT == InfinityTowerUI.RankT.ALLRANK)
		{
			return;
		}
		this.ChangeTab(InfinityTowerUI.RankT.Min);
		this.SetDisplayInfo(true);
	}

	/// <summary>
	/// Switches the tab before requesting, so SetDisplayInfo and RefreshGridItem read the friend
	/// list.
	/// </summary>
	public void PushFriendRankBtn()
	{
		if (this.m_RankT == InfinityTowerUI.RankT.FRIENDRANK)
		{
			return;
		}
		this.ChangeTab(InfinityTowerUI.RankT.FRIENDRANK);
		this.RequestFriendRankInfo();
	}

	/// <summary>
	/// Locks the claim button after the reward is taken, matching the disabled look Start uses for
	/// any state other than NOTRECV.
	/// </summary>
	public void RecvReward()
	{
		this.m_BtnRecvReward.isEnabled = false;
		this.m_LabelGetReward.color = this.m_BtnRecvReward.disabledColor;
	}

	/// <summary>
	/// Sends the claim only while the reward is unclaimed, so a stale enabled button cannot claim
	/// twice.
	/// </summary>
	public void PushRecvRewardBtn()
	{
		if (PlayerDataManager.GetIFTowerRewardT() == EnumDefine.WeekRewardT.NOTRECV)
		{
			HttpSendHelper.Instance.SendMsg_InfiniteTowerReward();
		}
	}

	/// <summary>
	/// Stores job, stage and mode before loading the tower scene, so that scene reads them from
	/// PlayerDataManager; the room type is SINGLE when networking is on and Min otherwise.
	/// </summary>
	public void RecvInfinityTowerStart(int stageId, EnumDefine.JobT jobT)
	{
		PlayerDataManager.SetActiveJobT(jobT);
		PlayerDataManager.SetStageID(stageId);
		PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.INFINITY_TOWER);
		if (NetworkHelper.bNetworkOnOff)
		{
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
		}
		else
		{
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
		}
		ResetScene.LoadLevel("05_InfinityTowerScene", true);
	}

	/// <summary>
	/// Local test starts stage 1 directly. Otherwise it sends stage 1 with the active job's skill
	/// slots as a ';'-terminated list, where any slot ID not found in the job's skill tree becomes
	/// -1, e.g. three slots give "101;-1;205;".
	/// </summary>
	public void GoGameStartFunc()
	{
		if (DebugForTestUI.IsLocalTest())
		{
			this.RecvInfinityTowerStart(1, PlayerDataManager.GetActiveJobT());
		}
		else
		{
			EnumDefine.JobT activeJobT = PlayerDataManager.GetActiveJobT();
			GeneralDefine.m_SB.Length = 0;
			for (int i = 0; i < GeneralDefine.m_SkillSlotMax; i++)
			{
				PlayerDataManager.SkillInfo skillSlotInfo = PlayerDataManager.GetSkillSlotInfo(activeJobT, i);
				int num = skillSlotInfo.m_Id;
				if (FileManager.findSkillTreeJobFromId(activeJobT, num) == null)
				{
					num = -1;
				}
				GeneralDefine.m_SB.Append(num.ToString());
				GeneralDefine.m_SB.Append(";");
			}
			HttpSendHelper.Instance.SendMsg_InfiniteTowerStart(activeJobT, 1, GeneralDefine.m_SB.ToString());
		}
	}

	/// <summary>
	/// Checks the entry cost before starting. In private-ticket mode it needs at least one tower
	/// ticket and shows a notice otherwise; else it needs at least one horn and offers a popup
	/// linked to the lobby torch shop when short.
	/// </summary>
	public void PushStartBtn()
	{
		if (GeneralDefine.m_bUseInfinityTowerPrivateTicket)
		{
			if (PlayerDataManager.GetInfinityTowerTicket() < 1)
			{
				UIHelper.PopupUI_SmallOk(5460, null);
				return;
			}
		}
		else if (PlayerDataManager.GetHorn() < 1)
		{
			UIHelper.PopupUI_SmallSellEX(null, new PopUpSmallSelEXUI.FuncLR(UIHelper.GoShopTorchFuncInLobby), 268, false, 247, true, 371, false, null);
			return;
		}
		this.GoGameStartFunc();
	}

	/// <summary>
	/// Only tab indices 0 and 1 are toggled, so each call shows exactly one tab's active object
	/// when type is ALLRANK or FRIENDRANK.
	/// </summary>
	private void ChangeTab(InfinityTowerUI.RankT type)
	{
		if (this.m_RankT == type)
		{
			return;
		}
		this.m_RankT = type;
		for (int i = 0; i < 2; i++)
		{
			if (i == (int)type)
			{
				this.m_TabActive[i].SetActive(true);
				this.m_TabDeactive[i].SetActive(false);
			}
			else
			{
				this.m_TabActive[i].SetActive(false);
				this.m_TabDeactive[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Forwards to the lobby scene object and does nothing if it is not found.
	/// </summary>
	public void PushShopBtn()
	{
		GameObject gameObject = GameObject.Find("_LobbyScene");
		if (gameObject != null)
		{
			gameObject.SendMessage("PushShopBtn");
		}
	}

	public void PushGachaBtn()
	{
		GameObject gameObject = GameObject.Find("_LobbyScene");
		if (gameObject != null)
		{
			gameObject.SendMessage("PushGachaBtn");
		}
	}

	/// <summary>
	/// Checks, in order, that the ticket system is on, that an instant-clear ticket is held, and
	/// the same entry cost as PushStartBtn. It then computes the clear reward and combat stats and
	/// sends them with the skill list.
	/// </summary>
	public void PushInstantClearBtn()
	{
		if (!GeneralDefine.m_InstantClearTicketSystem)
		{
			return;
		}
		if (PlayerDataManager.GetInstantClearTicket() < 1)
		{
			UIHelper.PopupUI_SmallOk(5453, null);
			return;
		}
		if (GeneralDefine.m_bUseInfinityTowerPrivateTicket)
		{
			if (PlayerDataManager.GetInfinityTowerTicket() < 1)
			{
				UIHelper.PopupUI_SmallOk(5460, null);
				return;
			}
		}
		else if (PlayerDataManager.GetHorn() < 1)
		{
			UIHelper.PopupUI_SmallSellEX(null, new PopUpSmallSelEXUI.FuncLR(UIHelper.GoShopTorchFuncInLobby), 268, false, 247, true, 371, false, null);
			return;
		}
		BattleManager.InitBattleInfo_InfinityTower(1, true);
		EnumDefine.JobT activeJobT = PlayerDataManager.GetActiveJobT();
		int lv = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()).m_Lv;
		float num = 0f;
		float num2 = 0f;
		int num3 = 0;
		float num4 = 0f;
		// Sums gold over tower floors from 1 upward and stops at the first floor whose
		// InstantClearRewardLevel exceeds the hero level. For example, with levels 1, 5, 10 and
		// hero level 7, floors 1 and 2 count.
		for (int i = 0; i < FileManager.GetIfTowerMaxCount(); i++)
		{
			IfTowerData ifTowerData = FileManager.findIfTowerDataFromId(i + 1);
			if (ifTowerData.InstantClearRewardLevel > lv)
			{
				break;
			}
			num3 += ifTowerData.GetGold();
		}
		BattleManager.SetGainGoldForInstantClear(num3);
		// The gold total is stored first so the battle manager can return it with its bonus
		// percentage applied.
		num4 = BattleManager.GetGoldInBattleApplyAddPercent();
		// Attack and defence stay 0 when no hero object exists; all three values are truncated to
		// int for the request.
		if (ObjectManager.m_MyHeroScript != null)
		{
			num = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.ATT);
			num2 = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.DEF);
		}
		GeneralDefine.m_SB.Length = 0;
		for (int j = 0; j < GeneralDefine.m_SkillSlotMax; j++)
		{
			PlayerDataManager.SkillInfo skillSlotInfo = PlayerDataManager.GetSkillSlotInfo(activeJobT, j);
			int num5 = skillSlotInfo.m_Id;
			if (FileManager.findSkillTreeJobFromId(activeJobT, num5) == null)
			{
				num5 = -1;
			}
			GeneralDefine.m_SB.Append(num5.ToString());
			GeneralDefine.m_SB.Append(";");
		}
		HttpSendHelper.Instance.SendMsg_InfiniteTowerInstance(activeJobT, 1, GeneralDefine.m_SB.ToString(), (int)num, (int)num2, (int)num4);
	}

	/// <summary>
	/// Polls the ticket count each frame and updates the count label and button only on change. The
	/// label must hold an integer, which Start ensures before the first Update; the button state
	/// changes only while the ticket system is on.
	/// </summary>
	private void Update()
	{
		if (PlayerDataManager.GetInstantClearTicket() != int.Parse(this.m_LabelInstantClearTicketCount.text))
		{
			this.m_LabelInstantClearTicketCount.text = PlayerDataManager.GetInstantClearTicket().ToString();
			if (GeneralDefine.m_InstantClearTicketSystem)
			{
				if (PlayerDataManager.GetInstantClearTicket() > 0)
				{
					this.m_InstantTicketUseBtn.isEnabled = true;
					this.m_LabelInstantClearTicketUseBtn.color = this.m_InstantTicketUseBtn.defaultColor;
				}
				else
				{
					this.m_InstantTicketUseBtn.isEnabled = false;
					this.m_LabelInstantClearTicketUseBtn.color = this.m_InstantTicketUseBtn.disabledColor;
				}
			}
		}
	}
}

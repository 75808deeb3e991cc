using UnityEngine;
using System.Collections.Generic;
using Jboy;

/// <summary>
/// The party waiting room (PF_WaitRoom_PartyUI): the member slots, the stage of the room, the
/// clear-type tabs, the blessing and the mini-shop boosts. The same screen serves a party stage,
/// a raid, an advent or daily dungeon (also played alone, m_bSingle) and a team battle. The room
/// server's replies reach it through TcpPartyNetworkHandler / TcpPvPNetworkHandler, the web
/// server's through HttpHandler.
/// </summary>
public class WaitRoom_PartyUI : MonoBehaviour
{
	/// <summary>
	/// One member as the room server describes it. The handlers reuse one instance for every
	/// member, so AttendUser keeps a copy.
	/// </summary>
	public class PartyUserInfo
	{
		public int				accountID		= 0;
		public EnumDefine.JobT	jobT			= EnumDefine.JobT.WR;
		public bool				bShowProfile	= false;
		public string			profile			= string.Empty;
		public int				level			= 0;
		public int				pvpLevel		= 0;
		public string			nickName		= string.Empty;
		public bool				isHost			= false;
		public bool				isReady			= false;
		public int				randomBuffId	= 0;		// blessing step the member cast
		public string			strguildname	= string.Empty;
		public int				imark1			= 0;
		public int				imark2			= 0;
		public int				subHero			= 0;		// 1: a sub character (AI) of accountID
		public int				SubClassSpawnCount = 0;
	}

	// Text ids of the room's own notices.
	const int TEXT_EXIT_ROOM			= 352;		// leave the room?
	const int TEXT_NOT_HOST				= 5700;		// only the host can do this
	const int TEXT_NOT_READY			= 5701;		// {0}: members not ready yet
	const int TEXT_NOT_GAME_START		= 5702;		// {0}: members who cannot pay the entry
	const int TEXT_NOT_STAGE_CHANGE		= 5703;		// {0}: members for whom the stage is not open
	const int TEXT_DEPORTED				= 5704;		// you were sent out of the room
	const int TEXT_DISCONNECTED			= 5705;		// the connection to the room was lost

	public WaitRoom_PartyUI_UserSlot[]	m_UserSlot			= null;
	public SetRoomNameUI				m_RoomName			= null;
	public GameObject					m_RoomInfoObj		= null;		// hidden while the invite list is open
	public WaitRoom_PartyUI_InviteList	m_InviteList		= null;
	public BossInfoUI					m_BossInfosc		= null;

	public UILabel		m_LabelBackBtn				= null;
	public UILabel		m_LabelGameStartBtn			= null;
	public UILabel		m_LabelReadyBtn				= null;
	public UILabel		m_LabelNeedTorchInGameStartBtn = null;
	public UILabel		m_LabelMatchingBtn			= null;
	public UILabel		m_LabelChapter				= null;
	public UILabel		m_LabelStage				= null;
	public UILabel		m_LabelStageName			= null;
	public UILabel		m_LabelGuideLv				= null;
	public UISprite		m_sprAttribute				= null;

	public GameObject	m_GameStartBtnObj			= null;		// host
	public GameObject	m_ReadyBtnObj				= null;		// member
	public GameObject	m_MatchingBtnObj			= null;		// team battle host
	public GameObject	m_MatchingEff				= null;
	public UIButton		m_BtnPreStage				= null;
	public UIButton		m_BtnNextStage				= null;

	public GameObject[] m_TabActive					= new GameObject[2];
	public GameObject[] m_TabDeactive				= new GameObject[2];
	public GameObject[] m_NewMark					= new GameObject[2];
	public GameObject	m_TabRoot					= null;		// shown for party stages only

	public UIInput		m_InputChat					= null;

	// blessing
	public UILabel		m_LabelBlessingTitle		= null;
	public UILabel		m_LabelBlessingBuffTitle	= null;
	public UILabel		m_LabelBlessingBuffDesc		= null;
	public UILabel		m_LabelCurRandBuff			= null;
	public UIButton		m_BtnPurchaseBlessing		= null;
	public GameObject	m_SoldOutBlessing			= null;
	public GameObject	m_RandBuffEff				= null;
	public int			m_iBlessingID				= 0;

	// mini-shop boosts
	public UILabel		m_LabelBuffDesc				= null;
	public UISprite[]	m_SprBuffImg				= null;
	public GameObject[]	m_BuffCheckObjs				= null;
	public UILabel[]	m_LabelBuffPrice			= null;
	public GameObject[]	m_BuffRubySprs				= null;
	public GameObject[]	m_BuffGoldSprs				= null;

	/// <summary>
	/// Static like WaitRoom_SingleUI's: PlayerDataManager subtracts the gold and ruby committed to
	/// boosts without a reference to this screen.
	/// </summary>
	static int			m_TotalUseGold				= 0;
	static int			m_TotalUseRuby				= 0;
	private bool[]		m_bSelectBuffItem			= new bool[4];

	/// <summary>
	/// Set by NoticeMatchingBc through the static SetMatching (the screen may be hidden); Update
	/// shows it.
	/// </summary>
	static bool			m_bMatching					= false;
	static bool			m_bRefreshMatching			= false;

	private int							m_StageID		= 0;
	private int							m_EnterStageID	= 0;
	private EnumDefine.GameModeT		m_GameModeT		= EnumDefine.GameModeT.Min;
	private EnumDefine.StageClearT		m_StageClearT	= EnumDefine.StageClearT.None;
	private bool						m_bSingle		= false;		// raid/advent/daily played alone
	private bool						m_bReady		= false;
	private EnumDefine.ItemGroupT		m_LackInvenGroupT = EnumDefine.ItemGroupT.None;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelBackBtn);
		UIHelper.ResetUILabelContent(m_LabelGameStartBtn);
		UIHelper.ResetUILabelContent(m_LabelReadyBtn);
		UIHelper.ResetUILabelContent(m_LabelNeedTorchInGameStartBtn);
		UIHelper.ResetUILabelContent(m_LabelMatchingBtn);
		UIHelper.ResetUILabelContent(m_LabelChapter);
		UIHelper.ResetUILabelContent(m_LabelStage);
		UIHelper.ResetUILabelContent(m_LabelStageName);
		UIHelper.ResetUILabelContent(m_LabelGuideLv);
		UIHelper.ResetUILabelContent(m_LabelBlessingTitle);
		UIHelper.ResetUILabelContent(m_LabelBlessingBuffTitle);
		UIHelper.ResetUILabelContent(m_LabelBlessingBuffDesc);
		UIHelper.ResetUILabelContent(m_LabelCurRandBuff);
		UIHelper.ResetUILabelContent(m_LabelBuffDesc);
		UIHelper.ResetUILabelContentArray(m_LabelBuffPrice);

		if (m_UserSlot != null)
		{
			for (int i = 0; i < m_UserSlot.Length; ++i)
			{
				m_UserSlot[i].m_ParentScript = this;
			}
		}
	}

	void Start()
	{
		UIHelper.SetContent(m_LabelBackBtn, 716, false);
		UIHelper.SetContent(m_LabelGameStartBtn, 718, false);
		UIHelper.SetContent(m_LabelReadyBtn, 936, false);
		UIHelper.SetContent(m_LabelMatchingBtn, 718, true);

		InitShopItem();
		SetBlessingBuff(m_iBlessingID);
	}

	/// <summary>
	/// Opening the room registers its back button; the handlers that switch the room on only to
	/// update it remove that entry again (UIHelper.BackRemove) before switching it off.
	/// </summary>
	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		if (m_RandBuffEff != null)
		{
			m_RandBuffEff.SetActive(false);
		}
		m_bRefreshMatching = true;
	}

	/// <summary>
	/// The static totals outlive this object, so they are zeroed with it.
	/// </summary>
	void OnDestroy()
	{
		m_TotalUseGold = 0;
		m_TotalUseRuby = 0;
		m_bMatching = false;

		m_UserSlot = null;
		m_RoomName = null;
		m_RoomInfoObj = null;
		m_InviteList = null;
		m_BossInfosc = null;
		m_LabelBackBtn = null;
		m_LabelGameStartBtn = null;
		m_LabelReadyBtn = null;
		m_LabelNeedTorchInGameStartBtn = null;
		m_LabelMatchingBtn = null;
		m_LabelChapter = null;
		m_LabelStage = null;
		m_LabelStageName = null;
		m_LabelGuideLv = null;
		m_sprAttribute = null;
		m_GameStartBtnObj = null;
		m_ReadyBtnObj = null;
		m_MatchingBtnObj = null;
		m_MatchingEff = null;
		m_BtnPreStage = null;
		m_BtnNextStage = null;
		m_TabActive = null;
		m_TabDeactive = null;
		m_NewMark = null;
		m_TabRoot = null;
		m_InputChat = null;
		m_LabelBlessingTitle = null;
		m_LabelBlessingBuffTitle = null;
		m_LabelBlessingBuffDesc = null;
		m_LabelCurRandBuff = null;
		m_BtnPurchaseBlessing = null;
		m_SoldOutBlessing = null;
		m_RandBuffEff = null;
		m_LabelBuffDesc = null;
		m_SprBuffImg = null;
		m_BuffCheckObjs = null;
		m_LabelBuffPrice = null;
		m_BuffRubySprs = null;
		m_BuffGoldSprs = null;
		m_bSelectBuffItem = null;
	}

	void Update()
	{
		if (m_bRefreshMatching)
		{
			m_bRefreshMatching = false;
			if (m_MatchingEff != null)
			{
				m_MatchingEff.SetActive(m_bMatching);
			}
		}
	}

	// ##########################################################
	// ## statics
	// ##########################################################
	public static int GetTotalUseGold()
	{
		return m_TotalUseGold;
	}

	public static int GetTotalUseRuby()
	{
		return m_TotalUseRuby;
	}

	/// <summary>
	/// The team-battle server is searching (true) or stopped searching (false) for opponents.
	/// </summary>
	public static void SetMatching(bool bMatching)
	{
		m_bMatching = bMatching;
		m_bRefreshMatching = true;
	}

	// ##########################################################
	// ## getters
	// ##########################################################
	public int GetStageID()
	{
		return m_StageID;
	}

	/// <summary>
	/// The stage the room was made or entered with (SetStageID with bEnter), which the host's
	/// later stage changes do not move.
	/// </summary>
	public int GetEnterStageID()
	{
		return m_EnterStageID;
	}

	public EnumDefine.StageClearT GetStageClearT()
	{
		return m_StageClearT;
	}

	public bool IsHost()
	{
		return PlayerDataManager.GetHostAccountID() == PlayerDataManager.GetAccountID();
	}

	public bool IsReady()
	{
		return m_bReady;
	}

	/// <summary>
	/// First slot with nobody in it and no invitation pending, or -1 when the room is full.
	/// </summary>
	public int GetEmptySlotID()
	{
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			WaitRoom_PartyUI_UserSlot.State state = m_UserSlot[i].GetCurState();
			if (state == WaitRoom_PartyUI_UserSlot.State.Empty || state == WaitRoom_PartyUI_UserSlot.State.EmptyHideInvite)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// True when a sub character of this player with job jobT already sits in the room.
	/// </summary>
	public bool IsAttendMySubClass(EnumDefine.JobT jobT)
	{
		int myAccountID = PlayerDataManager.GetAccountID();
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			if (!IsUsedSlot(i))
			{
				continue;
			}
			WaitRoom_PartyUI_UserSlot slot = m_UserSlot[i];
			if (slot.GetSubHero() && slot.GetAccountID() == myAccountID && slot.GetJobT() == jobT)
			{
				return true;
			}
		}
		return false;
	}

	// ##########################################################
	// ## making / entering a room
	// ##########################################################

	/// <summary>
	/// Clears every slot and the room state before the members of a joined room arrive.
	/// </summary>
	public void InitUIForJoinRoom()
	{
		m_bSingle = false;
		m_bReady = false;
		m_StageID = 0;
		m_EnterStageID = 0;
		m_bMatching = false;
		m_bRefreshMatching = true;

		ClearAllSlot();
		ShowRoomInfo();
	}

	/// <summary>The player made a party stage room and is its host.</summary>
	public void MakeRoom()
	{
		MakeRoomCommon(EnumDefine.GameModeT.Min, false);
	}

	public void MakeRoom_Raid(bool bSingle)
	{
		MakeRoomCommon(EnumDefine.GameModeT.RAID, bSingle);
	}

	public void MakeRoom_SpecialDungeon(EnumDefine.GameModeT gameModeT, bool bSingle)
	{
		MakeRoomCommon(gameModeT, bSingle);
	}

	public void MakeRoom_PvpTeam()
	{
		MakeRoomCommon(EnumDefine.GameModeT.PVP_TEAM, false);
	}

	/// <summary>The player joined someone else's party stage room.</summary>
	public void AttendRoom()
	{
		AttendRoomCommon(EnumDefine.GameModeT.Min);
	}

	public void AttendRoom_Raid()
	{
		AttendRoomCommon(EnumDefine.GameModeT.RAID);
	}

	public void AttendRoom_SpecialDungeon(EnumDefine.GameModeT gameModeT)
	{
		AttendRoomCommon(gameModeT);
	}

	public void AttendRoom_PvpTeam()
	{
		AttendRoomCommon(EnumDefine.GameModeT.PVP_TEAM);
	}

	/// <summary>
	/// Back in the lobby from a game with the room still open: the slots are cleared and the
	/// lobby attends every member again from PlayerDataManager's player list.
	/// </summary>
	public void SetInitUserSlot()
	{
		InitUserSlotCommon(EnumDefine.GameModeT.Min);
	}

	public void SetInitUserSlot_Raid()
	{
		InitUserSlotCommon(EnumDefine.GameModeT.RAID);
	}

	public void SetInitUserSlot_PvpTeam()
	{
		InitUserSlotCommon(EnumDefine.GameModeT.PVP_TEAM);
	}

	public void SetInitUserSlot_Advent()
	{
		InitUserSlotCommon(EnumDefine.GameModeT.ADVENT);
	}

	public void SetInitUserSlot_Daily()
	{
		InitUserSlotCommon(EnumDefine.GameModeT.DAILY);
	}

	private void MakeRoomCommon(EnumDefine.GameModeT gameModeT, bool bSingle)
	{
		InitUIForJoinRoom();

		m_GameModeT = gameModeT;
		m_bSingle = bSingle;

		PlayerDataManager.SetHostAccountID(PlayerDataManager.GetAccountID());

		AttendUser(GetMyUserInfo());
		RefreshHostUI();
	}

	private void AttendRoomCommon(EnumDefine.GameModeT gameModeT)
	{
		m_GameModeT = gameModeT;
		m_bSingle = false;
		m_bReady = false;

		RefreshHostUI();
	}

	private void InitUserSlotCommon(EnumDefine.GameModeT gameModeT)
	{
		bool bSingle = m_bSingle && m_GameModeT == gameModeT;

		InitUIForJoinRoom();

		m_GameModeT = gameModeT;
		m_bSingle = bSingle;

		RefreshHostUI();
	}

	/// <summary>
	/// The local player as a room member, for a room the player made.
	/// </summary>
	private PartyUserInfo GetMyUserInfo()
	{
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT());

		PartyUserInfo info = new PartyUserInfo();
		info.accountID = PlayerDataManager.GetAccountID();
		info.jobT = PlayerDataManager.GetActiveJobT();
		info.bShowProfile = true;
		info.profile = KakaoManager.GetMyKakaoThumbnailImg();
		info.level = heroInfo != null ? heroInfo.m_Lv : 0;
		info.pvpLevel = heroInfo != null ? heroInfo.m_PvpLv : 0;
		info.nickName = PlayerDataManager.GetNickName();
		info.isHost = true;
		info.isReady = false;
		info.randomBuffId = 0;
		info.subHero = 0;

		if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
		{
			info.strguildname = GuildManager.GetGuildName();
			info.imark1 = GuildManager.GetGuildEmblemLayer1();
			info.imark2 = GuildManager.GetGuildEmblemLayer2();
		}
		return info;
	}

	// ##########################################################
	// ## stage of the room
	// ##########################################################

	/// <summary>
	/// A party stage. bEnter: the room is being made or entered with this stage (not a host's
	/// later change), which GetEnterStageID keeps. An unknown stage id is ignored.
	/// </summary>
	public void SetStageID(int stageID, bool bEnter)
	{
		StageData data = FileManager.findStageDataFromId(stageID, true);
		if (data == null)
		{
			return;
		}

		m_GameModeT = EnumDefine.GameModeT.Min;
		m_StageID = stageID;
		if (bEnter)
		{
			m_EnterStageID = stageID;
		}
		if (m_StageClearT != EnumDefine.StageClearT.Min && m_StageClearT != EnumDefine.StageClearT.TIMEATTACK)
		{
			ActiveStageClearTypeTab(EnumDefine.StageClearT.Min);
		}
		SetTabVisible(true);

		SetNeedTorch(data.NeedTorch);
		UIHelper.SetContent(m_LabelStageName, data.NameID);
		SetGuideLevel(data.Level);
		m_LabelChapter.text = data.Chapter.ToString();
		m_LabelStage.text = data.Stage.ToString();
		SetBossAttribute(EnumDefine.GameModeT.Min, stageID);

		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.StageClearInfo clearInfo = PlayerDataManager.GetStageClearInfo(jobT, stageID);
		if (clearInfo != null && m_NewMark[(int)EnumDefine.StageClearT.Min] != null && m_NewMark[(int)EnumDefine.StageClearT.TIMEATTACK] != null)
		{
			m_NewMark[(int)EnumDefine.StageClearT.Min].SetActive(!clearInfo.m_bNClear);
			m_NewMark[(int)EnumDefine.StageClearT.TIMEATTACK].SetActive(!clearInfo.m_bTClear);
		}

		RefreshStageBtn();
	}

	public void SetStageID_Raid(int stageID)
	{
		RaidData data = FileManager.findRaidDataFromId(stageID);
		if (data == null)
		{
			return;
		}

		m_GameModeT = EnumDefine.GameModeT.RAID;
		m_StageID = stageID;
		m_EnterStageID = stageID;
		ActiveStageClearTypeTab(EnumDefine.StageClearT.MISSION_Max);
		SetTabVisible(false);

		SetNeedTorch(data.NeedHorn);
		UIHelper.SetContent(m_LabelStageName, data.NameID);
		SetGuideLevel(data.Level);
		m_LabelChapter.text = data.Chapter.ToString();
		UIHelper.SetContent(m_LabelStage, EnumDefine.m_SpecialDungeonDifTID[Mathf.Clamp(data.Diff, 0, EnumDefine.m_SpecialDungeonDifTID.Length - 1)]);
		SetBossAttribute(EnumDefine.GameModeT.RAID, stageID);

		RefreshStageBtn();
	}

	/// <summary>
	/// An advent or daily dungeon; any other mode is ignored.
	/// </summary>
	public void SetStageID_SpecialDungeon(int stageID, EnumDefine.GameModeT gameModeT)
	{
		int needTorch = 0;
		int nameID = 0;
		int level = 0;
		int chapter = 0;
		int diff = 0;

		if (gameModeT == EnumDefine.GameModeT.ADVENT)
		{
			AdventData data = FileManager.findAdventDataFromId(stageID);
			if (data == null)
			{
				return;
			}
			needTorch = data.NeedTorch; nameID = data.NameID; level = data.Level; chapter = data.Chapter; diff = data.Diff;
			ActiveStageClearTypeTab(EnumDefine.StageClearT.ADVENT);
		}
		else if (gameModeT == EnumDefine.GameModeT.DAILY)
		{
			DailyDungeonData data = FileManager.findDailyDungeonDataFromId(stageID);
			if (data == null)
			{
				return;
			}
			needTorch = data.NeedTorch; nameID = data.NameID; level = data.Level; chapter = data.Chapter; diff = data.Diff;
			ActiveStageClearTypeTab(EnumDefine.StageClearT.DAILY);
		}
		else
		{
			return;
		}

		m_GameModeT = gameModeT;
		m_StageID = stageID;
		m_EnterStageID = stageID;
		SetTabVisible(false);

		SetNeedTorch(needTorch);
		UIHelper.SetContent(m_LabelStageName, nameID);
		SetGuideLevel(level);
		m_LabelChapter.text = chapter.ToString();
		UIHelper.SetContent(m_LabelStage, EnumDefine.m_SpecialDungeonDifTID[Mathf.Clamp(diff, 0, EnumDefine.m_SpecialDungeonDifTID.Length - 1)]);
		SetBossAttribute(gameModeT, stageID);

		RefreshStageBtn();
	}

	/// <summary>
	/// A team battle has no stage of its own (the map comes with the start); the room keeps the
	/// stage PlayerDataManager holds, or 1, so that GetStageID() != 0 marks the room as set up.
	/// </summary>
	public void SetStageID_PvpTeam(bool bEnter)
	{
		m_GameModeT = EnumDefine.GameModeT.PVP_TEAM;
		m_StageID = PlayerDataManager.GetStageID() > 0 ? PlayerDataManager.GetStageID() : 1;
		if (bEnter)
		{
			m_EnterStageID = m_StageID;
		}
		ActiveStageClearTypeTab(EnumDefine.StageClearT.PVP_TEAM);
		SetTabVisible(false);

		UIHelper.SetContent(m_LabelStageName, 501);		// the team battle's title, as PvpTeamUI shows it
		UIHelper.ResetUILabelContent(m_LabelGuideLv);
		UIHelper.ResetUILabelContent(m_LabelChapter);
		UIHelper.ResetUILabelContent(m_LabelStage);
		UIHelper.ResetUILabelContent(m_LabelNeedTorchInGameStartBtn);

		RefreshStageBtn();
	}

	/// <summary>
	/// Selects the clear-type tab (server broadcast or the room's own choice). The two tabs are
	/// indexed by StageClearT.Min (0) and TIMEATTACK (1); other types show no tab.
	/// </summary>
	public void ActiveStageClearTypeTab(EnumDefine.StageClearT type)
	{
		if (m_StageClearT == type)
		{
			return;
		}

		m_StageClearT = type;
		PlayerDataManager.SetStageClearT(type);

		for (int i = 0; i < m_TabActive.Length && i < m_TabDeactive.Length; ++i)
		{
			if (m_TabActive[i] == null || m_TabDeactive[i] == null)
			{
				continue;
			}
			bool bActive = (i == (int)type);
			m_TabActive[i].SetActive(bActive);
			m_TabDeactive[i].SetActive(!bActive);
		}
	}

	public void PushTimeAttackBtn()
	{
		ChangeStageClearT(EnumDefine.StageClearT.TIMEATTACK);
	}

	public void PushAllDestroyBtn()
	{
		ChangeStageClearT(EnumDefine.StageClearT.Min);
	}

	/// <summary>
	/// The host picks the clear type; the other members learn it from ChangeStageClearBc.
	/// </summary>
	private void ChangeStageClearT(EnumDefine.StageClearT type)
	{
		if (m_StageClearT == type)
		{
			return;
		}

		ActiveStageClearTypeTab(type);

		if (IsHost() && !m_bSingle && !DebugForTestUI.IsLocalTest())
		{
			TcpSendHelper.Instance.sendMsg_ChangeStageClear(type);
		}
	}

	public void PushPreStageBtn()
	{
		ChangeStage(m_StageID - 1);
	}

	public void PushNextStageBtn()
	{
		ChangeStage(m_StageID + 1);
	}

	/// <summary>
	/// Only the host moves a party stage room to another stage; the server answers every member
	/// with ChangeStageBc (StageNoticeBc names the members for whom it is not open).
	/// </summary>
	private void ChangeStage(int stageID)
	{
		if (!IsHost())
		{
			UIHelper.PopupUI_SmallOk(TEXT_NOT_HOST);
			return;
		}
		if (FileManager.findStageDataFromId(stageID, true) == null)
		{
			return;
		}

		if (m_BossInfosc != null && m_BossInfosc.gameObject.activeSelf)
		{
			m_BossInfosc.gameObject.SetActive(false);
		}

		if (DebugForTestUI.IsLocalTest())
		{
			PlayerDataManager.SetStageID(stageID);
			SetStageID(stageID, false);
		}
		else
		{
			TcpSendHelper.Instance.sendMsg_ChangeStage((uint)stageID);
		}
	}

	private void SetTabVisible(bool bVisible)
	{
		if (m_TabRoot != null)
		{
			m_TabRoot.SetActive(bVisible);
		}
	}

	private void SetNeedTorch(int needTorch)
	{
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("x{0}", needTorch);
		m_LabelNeedTorchInGameStartBtn.text = GeneralDefine.m_SB.ToString();
	}

	private void SetGuideLevel(int level)
	{
		TextData areaName = FileManager.findTextDataFromId(1);
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", areaName != null ? areaName.name : string.Empty, " Lv.", level.ToString());
		m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
	}

	private void SetBossAttribute(EnumDefine.GameModeT gameModeT, int stageID)
	{
		BossInfoData bossInfo = FileManager.findBossInfoFromeId(gameModeT, stageID);
		if (bossInfo == null)
		{
			return;
		}
		MobListData bossData = FileManager.findMobListFromId(bossInfo.RefID);
		if (bossData != null)
		{
			m_sprAttribute.spriteName = EnumDefine.m_AttributeTNames[(int)(bossData.Attribut)];
		}
	}

	/// <summary>
	/// The stage arrows are the host's, in a party stage room, for the neighbouring stages the
	/// host has opened.
	/// </summary>
	private void RefreshStageBtn()
	{
		bool bPartyStage = (m_GameModeT == EnumDefine.GameModeT.Min) && IsHost() && !m_bSingle;

		bool bPre = false;
		bool bNext = false;
		if (bPartyStage)
		{
			EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

			StageData preData = FileManager.findStageDataFromId(m_StageID - 1, false);
			bPre = (preData != null) && (preData.Stage != 0) && CommonHelper.IsClearStage(jobT, m_StageID - 1)
				&& !CommonHelper.IsLimitOpenChatper(preData.Chapter);

			StageData nextData = FileManager.findStageDataFromId(m_StageID + 1, true);
			bNext = (nextData != null) && CommonHelper.IsClearStage(nextData.OpenStageID, jobT)
				&& !CommonHelper.IsLimitOpenChatper(nextData.Chapter);
		}

		if (m_BtnPreStage != null)
		{
			m_BtnPreStage.isEnabled = bPre;
		}
		if (m_BtnNextStage != null)
		{
			m_BtnNextStage.isEnabled = bNext;
		}
	}

	// ##########################################################
	// ## members
	// ##########################################################

	private bool IsUsedSlot(int index)
	{
		WaitRoom_PartyUI_UserSlot.State state = m_UserSlot[index].GetCurState();
		return state == WaitRoom_PartyUI_UserSlot.State.Host
			|| state == WaitRoom_PartyUI_UserSlot.State.NotHost
			|| state == WaitRoom_PartyUI_UserSlot.State.SubClass;
	}

	private void ClearAllSlot()
	{
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			m_UserSlot[i].ResetRandomBuff();
			m_UserSlot[i].SetEmpty();
		}
	}

	/// <summary>
	/// Slot of the member (not a sub character) with this account, or -1.
	/// </summary>
	private int FindUserSlot(int accountID)
	{
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			if (IsUsedSlot(i) && !m_UserSlot[i].GetSubHero() && m_UserSlot[i].GetAccountID() == accountID)
			{
				return i;
			}
		}
		return -1;
	}

	private static PartyUserInfo CopyUserInfo(PartyUserInfo info)
	{
		PartyUserInfo copy = new PartyUserInfo();
		copy.accountID = info.accountID;
		copy.jobT = info.jobT;
		copy.bShowProfile = info.bShowProfile;
		copy.profile = info.profile;
		copy.level = info.level;
		copy.pvpLevel = info.pvpLevel;
		copy.nickName = info.nickName;
		copy.isHost = info.isHost;
		copy.isReady = info.isReady;
		copy.randomBuffId = info.randomBuffId;
		copy.strguildname = info.strguildname;
		copy.imark1 = info.imark1;
		copy.imark2 = info.imark2;
		copy.subHero = info.subHero;
		copy.SubClassSpawnCount = info.SubClassSpawnCount;
		return copy;
	}

	/// <summary>
	/// Seats a member. A member already in the room (same account, or for a sub character same
	/// account and job) is updated in place; an invited player takes the slot of the invitation;
	/// anyone else the first free slot. The caller's info is copied, since the handlers reuse it.
	/// </summary>
	public void AttendUser(PartyUserInfo info)
	{
		if (info == null)
		{
			return;
		}

		PartyUserInfo user = CopyUserInfo(info);
		bool bSubHero = (user.subHero == 1);

		int slotIndex = -1;
		for (int i = 0; i < m_UserSlot.Length && slotIndex < 0; ++i)
		{
			if (!IsUsedSlot(i) || m_UserSlot[i].GetAccountID() != user.accountID || m_UserSlot[i].GetSubHero() != bSubHero)
			{
				continue;
			}
			if (!bSubHero || m_UserSlot[i].GetJobT() == user.jobT)
			{
				slotIndex = i;
			}
		}

		if (slotIndex < 0 && !bSubHero)
		{
			for (int i = 0; i < m_UserSlot.Length; ++i)
			{
				if (m_UserSlot[i].GetCurState() == WaitRoom_PartyUI_UserSlot.State.FindUser
					&& m_UserSlot[i].GetFindUserNickName() == user.nickName)
				{
					slotIndex = i;
					break;
				}
			}
		}

		if (slotIndex < 0)
		{
			slotIndex = GetEmptySlotID();
		}

		if (slotIndex < 0)
		{
			SDebug.Log("Error : WaitRoom_PartyUI.AttendUser no empty slot, account : " + user.accountID);
			return;
		}

		m_UserSlot[slotIndex].SetUserInfo(user);

		if (user.isHost && !bSubHero)
		{
			PlayerDataManager.SetHostAccountID(user.accountID);
		}

		if (user.accountID == PlayerDataManager.GetAccountID() && !bSubHero)
		{
			m_bReady = user.isReady;
		}

		// The blessing shows in the slot of the member who cast it.
		if (user.randomBuffId > 0 && user.accountID == PlayerDataManager.GetMiniShopRandomBuffAccountID())
		{
			m_UserSlot[slotIndex].SetRandomBuff(user.randomBuffId, GetBlessingDesc(user.randomBuffId));
		}

		RefreshHostUI();
	}

	/// <summary>
	/// A member left: its slot and the slots of its sub characters are freed.
	/// </summary>
	public void LeaveUser(int accountID)
	{
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			if (IsUsedSlot(i) && m_UserSlot[i].GetAccountID() == accountID)
			{
				m_UserSlot[i].ResetRandomBuff();
				m_UserSlot[i].SetEmpty();
			}
		}
		RefreshHostUI();
	}

	/// <summary>
	/// The server sent a member out of the room; when it is this player, the room closes.
	/// </summary>
	public void DeportUser(int accountID)
	{
		if (accountID == PlayerDataManager.GetAccountID())
		{
			TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
			PlayerDataManager.SetRoomID(0);
			RecvExitRoom();
			UIHelper.PopupUI_SmallOk(TEXT_DEPORTED);
		}
		else
		{
			LeaveUser(accountID);
		}
	}

	/// <summary>
	/// A sub character (accountID's, of job jobT) left the room.
	/// </summary>
	public void RecvAiDeleteRoom(int accountID, EnumDefine.JobT jobT)
	{
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			if (IsUsedSlot(i) && m_UserSlot[i].GetSubHero() && m_UserSlot[i].GetAccountID() == accountID && m_UserSlot[i].GetJobT() == jobT)
			{
				m_UserSlot[i].ResetRandomBuff();
				m_UserSlot[i].SetEmpty();
				break;
			}
		}
		RefreshHostUI();
	}

	/// <summary>
	/// hostID is the room's host from now on; every member's badge follows.
	/// </summary>
	public void RecvChangeHost(int hostID)
	{
		PlayerDataManager.SetHostAccountID(hostID);

		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			if (!IsUsedSlot(i))
			{
				continue;
			}
			WaitRoom_PartyUI_UserSlot slot = m_UserSlot[i];
			bool bHost = !slot.GetSubHero() && slot.GetAccountID() == hostID;
			if (slot.GetUserInfo() != null)
			{
				slot.GetUserInfo().isHost = bHost;
			}
			slot.ChangeState(bHost ? WaitRoom_PartyUI_UserSlot.State.Host : WaitRoom_PartyUI_UserSlot.State.NotHost);
			if (slot.GetSubHero())
			{
				slot.ChangeState(WaitRoom_PartyUI_UserSlot.State.SubClass);
			}
		}

		// The host has no ready button, so a member who becomes host drops its ready state.
		if (IsHost())
		{
			m_bReady = false;
		}

		RefreshHostUI();
	}

	/// <summary>
	/// accountID's ready state; bSend asks the room server to set the local player's.
	/// </summary>
	public void SetReady(int accountID, bool bReady, bool bSend)
	{
		int slotIndex = FindUserSlot(accountID);
		if (slotIndex >= 0)
		{
			m_UserSlot[slotIndex].SetReadyState(bReady);
			if (m_UserSlot[slotIndex].GetUserInfo() != null)
			{
				m_UserSlot[slotIndex].GetUserInfo().isReady = bReady;
			}
		}

		if (accountID == PlayerDataManager.GetAccountID())
		{
			m_bReady = bReady;
			RefreshHostUI();

			if (bSend && !DebugForTestUI.IsLocalTest())
			{
				TcpSendHelper.Instance.sendMsg_PVEGameReady(bReady);
			}
		}
	}

	/// <summary>
	/// The local player changed character (ChangeCharacterBc): its slot shows the new job.
	/// oldJobT is the job it replaced.
	/// </summary>
	public void RecvChangeJob(PartyUserInfo user, EnumDefine.JobT oldJobT)
	{
		PlayerDataManager.SetActiveJobT(user.jobT);
		RecvChangePlayerJob(user, oldJobT);
	}

	/// <summary>
	/// Another member changed character: its slot shows the new job, level and ready state.
	/// </summary>
	public void RecvChangePlayerJob(PartyUserInfo user, EnumDefine.JobT oldJobT)
	{
		int slotIndex = FindUserSlot(user.accountID);
		if (slotIndex < 0)
		{
			AttendUser(user);
			return;
		}

		WaitRoom_PartyUI_UserSlot slot = m_UserSlot[slotIndex];
		PartyUserInfo before = slot.GetUserInfo();
		PartyUserInfo after = CopyUserInfo(user);
		if (before != null)
		{
			after.randomBuffId = before.randomBuffId;
			after.subHero = before.subHero;
		}
		slot.SetUserInfo(after);

		if (after.accountID == PlayerDataManager.GetAccountID())
		{
			m_bReady = after.isReady;
		}
		RefreshHostUI();
	}

	/// <summary>
	/// Host: the start button (or the opponent search of a team battle). Member: the ready button.
	/// A room played alone has only the start button.
	/// </summary>
	private void RefreshHostUI()
	{
		bool bHost = IsHost() || m_bSingle;
		bool bPvpTeam = (m_GameModeT == EnumDefine.GameModeT.PVP_TEAM);

		if (m_GameStartBtnObj != null)
		{
			m_GameStartBtnObj.SetActive(bHost && !bPvpTeam);
		}
		if (m_MatchingBtnObj != null)
		{
			m_MatchingBtnObj.SetActive(bHost && bPvpTeam);
		}
		if (m_ReadyBtnObj != null)
		{
			m_ReadyBtnObj.SetActive(!bHost);
		}
		UIHelper.SetContent(m_LabelReadyBtn, 936, m_bReady);

		if (m_RoomName != null)
		{
			m_RoomName.SetRoomType(bHost ? SetRoomNameUI.RoomMode.HOST : SetRoomNameUI.RoomMode.MEMBER);
		}

		RefreshStageBtn();
	}

	// ##########################################################
	// ## invitation
	// ##########################################################

	/// <summary>
	/// Opens the friend list to invite someone into the first free slot.
	/// </summary>
	public void PushInviteBtn()
	{
		if (m_InviteList == null)
		{
			return;
		}
		if (m_RoomInfoObj != null)
		{
			m_RoomInfoObj.SetActive(false);
		}
		m_InviteList.gameObject.SetActive(true);
		m_InviteList.InviteSlotNum(GetEmptySlotID());
		m_InviteList.SetListInfo();
	}

	/// <summary>
	/// The room information comes back when the invite list closes.
	/// </summary>
	public void ShowRoomInfo()
	{
		if (m_RoomInfoObj != null)
		{
			m_RoomInfoObj.SetActive(true);
		}
	}

	/// <summary>
	/// Slot slotNum waits for targetNickName, whom the chat server invites into this room.
	/// </summary>
	public void InviteUserSelected(int slotNum, string targetNickName)
	{
		if (slotNum < 0 || slotNum >= m_UserSlot.Length)
		{
			return;
		}

		m_UserSlot[slotNum].FindUser(targetNickName);
		ShowRoomInfo();

		if (!DebugForTestUI.IsLocalTest())
		{
			TcpSendHelper.Instance.sendMsg_GameModeInviteCallReq(
				(int)m_GameModeT,
				PlayerDataManager.GetRoomID(),
				m_StageID,
				PlayerDataManager.GetNickName(),
				targetNickName);
		}
	}

	/// <summary>
	/// The join of another room failed while this screen was opened for it: back to the lobby.
	/// </summary>
	public void FailedToJoinOtherRoom()
	{
		PlayerDataManager.SetRoomID(0);
		RecvExitRoom();
	}

	// ##########################################################
	// ## chat
	// ##########################################################

	/// <summary>
	/// A member's line shows in a bubble over its slot.
	/// </summary>
	public void PrintPartyChat(string nickName, string msg)
	{
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			if (IsUsedSlot(i) && !m_UserSlot[i].GetSubHero() && m_UserSlot[i].GetNickName() == nickName)
			{
				m_UserSlot[i].PrintPartyChat(msg);
				break;
			}
		}
	}

	/// <summary>
	/// Sends the typed line to the room (the team-battle server for a team battle).
	/// </summary>
	public void PushChatSendBtn()
	{
		if (m_InputChat == null || string.IsNullOrEmpty(m_InputChat.value))
		{
			return;
		}

		string msg = m_InputChat.value;
		m_InputChat.value = string.Empty;

		if (DebugForTestUI.IsLocalTest())
		{
			PrintPartyChat(PlayerDataManager.GetNickName(), msg);
		}
		else if (m_GameModeT == EnumDefine.GameModeT.PVP_TEAM)
		{
			TcpSendHelper.Instance.sendMsg_PvPChatRoom((uint)PlayerDataManager.GetRoomID(), msg, 0);
		}
		else
		{
			TcpSendHelper.Instance.sendMsg_ChatRoom((uint)PlayerDataManager.GetRoomID(), msg, 0);
		}
	}

	public void SetMemberRoomName(string roomName)
	{
		PlayerDataManager.SetRoomName(roomName);
		if (m_RoomName != null)
		{
			m_RoomName.SetRoomType(IsHost() ? SetRoomNameUI.RoomMode.HOST : SetRoomNameUI.RoomMode.MEMBER);
		}
	}

	/// <summary>
	/// The host renames the room from the room-name input.
	/// </summary>
	public void PushChangeRoomNameBtn()
	{
		if (m_RoomName == null || m_RoomName.m_InputRoomName == null || !IsHost())
		{
			return;
		}

		string roomName = m_RoomName.m_InputRoomName.value;
		if (string.IsNullOrEmpty(roomName))
		{
			return;
		}

		if (DebugForTestUI.IsLocalTest())
		{
			SetMemberRoomName(roomName);
		}
		else
		{
			TcpSendHelper.Instance.sendMsg_ChangeRoomName((uint)PlayerDataManager.GetRoomID(), roomName);
		}
	}

	// ##########################################################
	// ## blessing
	// ##########################################################

	private string GetBlessingDesc(int buffID)
	{
		MiniShopBlessingBuffData data = FileManager.findIfMiniShopBlessingBuffDataFromId(buffID);
		if (data == null)
		{
			return string.Empty;
		}
		TextData textData = FileManager.findTextDataFromId(data.Desc);
		return textData != null ? textData.name : string.Empty;
	}

	/// <summary>
	/// buffID: the blessing step bought so far (0: none). The labels offer the next step, or MAX
	/// when every step is taken.
	/// </summary>
	public void SetBlessingBuff(int buffID)
	{
		m_iBlessingID = buffID;

		if (m_SoldOutBlessing != null)
		{
			m_SoldOutBlessing.SetActive(buffID != 0);
		}

		UIHelper.SetContent(m_LabelBlessingTitle, 782, true);

		List<MiniShopBlessingBuffData> list = FileManager.GetMiniShopBlessingBuffDataList();
		if (list == null || buffID >= list.Count)
		{
			UIHelper.SetContentArgs(m_LabelBlessingBuffTitle, 782, false, " MAX");
			UIHelper.SetContentArgs(m_LabelBlessingBuffDesc, 783, false, "MAX", "MAX");
			if (m_BtnPurchaseBlessing != null)
			{
				m_BtnPurchaseBlessing.isEnabled = false;
			}
		}
		else
		{
			int nextID = buffID + 1;
			UIHelper.SetContentArgs(m_LabelBlessingBuffTitle, 782, false, nextID);
			UIHelper.SetContentArgs(m_LabelBlessingBuffDesc, 783, false, nextID, nextID);
			if (m_BtnPurchaseBlessing != null)
			{
				m_BtnPurchaseBlessing.isEnabled = true;
			}
		}

		if (m_LabelCurRandBuff != null)
		{
			m_LabelCurRandBuff.text = buffID > 0 ? GetBlessingDesc(buffID) : string.Empty;
		}
	}

	/// <summary>
	/// Opens the blessing shop; a room played alone buys through the web server.
	/// </summary>
	public void PushBlessingBuffBtn()
	{
		GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
		if (lobbySceneObj == null)
		{
			return;
		}

		LobbyScene lobbyScene = lobbySceneObj.GetComponent<LobbyScene>();
		GameObject blessingObj = lobbyScene.GetBlessingBuff();
		blessingObj.SetActive(true);

		PopUpSellBuff popUpSellBuff = blessingObj.GetComponent<PopUpSellBuff>();
		List<MiniShopBlessingBuffData> list = FileManager.GetMiniShopBlessingBuffDataList();
		bool bSoldOut = list == null || m_iBlessingID >= list.Count;
		popUpSellBuff.SetRoomScript(m_bSingle ? EnumDefine.GameRoomT.SINGLE : EnumDefine.GameRoomT.PARTY, m_iBlessingID, bSoldOut);
	}

	/// <summary>
	/// Reply to this player's blessing purchase: money is the balance left, of ruby when moneyT is
	/// 1 (PopUpSellBuff's ruby) and of gold otherwise; step is the blessing step now in force.
	/// </summary>
	public void RecvBlessingBuff(int money, int step, int moneyT)
	{
		if (moneyT == 1)
		{
			PlayerDataManager.SetRuby(money);
		}
		else
		{
			PlayerDataManager.SetGold(money);
		}

		PlayerDataManager.SetMiniShopRandomBuffAccountID(PlayerDataManager.GetAccountID());
		PlayerDataManager.SetMiniShopRandomBuffID(step);

		OnCastBlessingBuff(PlayerDataManager.GetAccountID(), step, true);
		SndManager.PlaySnd(64);
	}

	/// <summary>
	/// accountID cast blessing step step on the room; its slot shows it (with the effect when
	/// bEffect) and the other slots drop theirs.
	/// </summary>
	public void OnCastBlessingBuff(int accountID, int step, bool bEffect)
	{
		SetBlessingBuff(step);

		string desc = GetBlessingDesc(step);
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			if (!IsUsedSlot(i) || m_UserSlot[i].GetSubHero())
			{
				continue;
			}
			if (m_UserSlot[i].GetAccountID() == accountID)
			{
				m_UserSlot[i].SetRandomBuff(step, desc);
				if (m_UserSlot[i].GetUserInfo() != null)
				{
					m_UserSlot[i].GetUserInfo().randomBuffId = step;
				}
				if (bEffect)
				{
					m_UserSlot[i].FlashBackEff();
				}
			}
			else
			{
				m_UserSlot[i].ResetRandomBuff();
			}
		}

		if (bEffect && m_RandBuffEff != null)
		{
			m_RandBuffEff.SetActive(false);
			m_RandBuffEff.SetActive(true);
		}
	}

	/// <summary>
	/// Shows again in the slots the blessing PlayerDataManager records (caster and step).
	/// </summary>
	public void OnRefreshBlessingBuffInUserSlot(bool bEffect)
	{
		int casterID = PlayerDataManager.GetMiniShopRandomBuffAccountID();
		int step = PlayerDataManager.GetMiniShopRandomBuffID();
		if (step > 0)
		{
			OnCastBlessingBuff(casterID, step, bEffect);
		}
		else
		{
			OnResetCastBlessingBuff();
		}
	}

	/// <summary>
	/// No blessing in the room.
	/// </summary>
	public void OnResetCastBlessingBuff()
	{
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			m_UserSlot[i].ResetRandomBuff();
		}
		SetBlessingBuff(0);
	}

	// ##########################################################
	// ## mini-shop boosts (as in WaitRoom_SingleUI)
	// ##########################################################

	private void InitShopItem()
	{
		if (m_SprBuffImg == null)
		{
			return;
		}

		for (int i = 0; i < m_SprBuffImg.Length; ++i)
		{
			MiniShopBuffData data = FileManager.findIfMiniShopBuffDataFromId(i + 1);
			if (data == null)
			{
				continue;
			}
			m_SprBuffImg[i].spriteName = data.IconImgInRoom;
			m_BuffGoldSprs[i].SetActive(data.PriceT == EnumDefine.ShopPriceT.GOLD);
			m_BuffRubySprs[i].SetActive(data.PriceT == EnumDefine.ShopPriceT.RUBY);
			m_LabelBuffPrice[i].text = data.Price.ToString();
		}

		BuffDataInit();
	}

	/// <summary>
	/// Clears every boost selection and both static totals; sent by the lobby when it hides the
	/// room.
	/// </summary>
	public void BuffDataInit()
	{
		UIHelper.SetContent(m_LabelBuffDesc, 5, true);

		if (m_BuffCheckObjs != null)
		{
			for (int i = 0; i < m_BuffCheckObjs.Length; ++i)
			{
				m_BuffCheckObjs[i].SetActive(false);
			}
		}
		for (int i = 0; i < m_bSelectBuffItem.Length; ++i)
		{
			m_bSelectBuffItem[i] = false;
			PlayerDataManager.SetMiniShopBuffID(i, 0);
		}
		m_TotalUseGold = 0;
		m_TotalUseRuby = 0;
	}

	public void PushItem01() { SelectBuffItem(0); }
	public void PushItem02() { SelectBuffItem(1); }
	public void PushItem03() { SelectBuffItem(2); }
	public void PushItem04() { SelectBuffItem(3); }

	/// <summary>
	/// Toggles boost slot num; selecting needs the price in hand (the other selections are
	/// already counted in the totals PlayerDataManager subtracts).
	/// </summary>
	private void SelectBuffItem(int num)
	{
		MiniShopBuffData data = FileManager.findIfMiniShopBuffDataFromId(num + 1);
		if (data == null)
		{
			return;
		}

		m_LabelBuffDesc.text = data.Desc;
		m_bSelectBuffItem[num] = !m_bSelectBuffItem[num];

		if (data.PriceT == EnumDefine.ShopPriceT.GOLD)
		{
			if (m_bSelectBuffItem[num])
			{
				if (PlayerDataManager.GetGold() - m_TotalUseGold < data.Price)
				{
					m_bSelectBuffItem[num] = false;
					UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopGoldTabFuncInLobby, 268, false, 896, false, 267, false);
				}
				else
				{
					m_TotalUseGold += data.Price;
					PlayerDataManager.SetMiniShopBuffID(num, data.ID);
				}
			}
			else
			{
				m_TotalUseGold -= data.Price;
				PlayerDataManager.SetMiniShopBuffID(num, 0);
			}
		}
		else if (data.PriceT == EnumDefine.ShopPriceT.RUBY)
		{
			if (m_bSelectBuffItem[num])
			{
				if (PlayerDataManager.GetRuby() - m_TotalUseRuby < data.Price)
				{
					m_bSelectBuffItem[num] = false;
					UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269);
				}
				else
				{
					m_TotalUseRuby += data.Price;
					PlayerDataManager.SetMiniShopBuffID(num, data.ID);
				}
			}
			else
			{
				m_TotalUseRuby -= data.Price;
				PlayerDataManager.SetMiniShopBuffID(num, 0);
			}
		}

		m_BuffCheckObjs[num].SetActive(m_bSelectBuffItem[num]);
	}

	// ##########################################################
	// ## boss info
	// ##########################################################
	public void PushBossInfo()
	{
		if (m_BossInfosc != null && !m_BossInfosc.gameObject.activeSelf)
		{
			m_BossInfosc.gameObject.SetActive(true);
			m_BossInfosc.Init(m_StageID, m_GameModeT);
		}
	}

	public void PushBossInfoClose()
	{
		if (m_BossInfosc != null)
		{
			m_BossInfosc.gameObject.SetActive(false);
		}
	}

	// ##########################################################
	// ## game start
	// ##########################################################

	public void PushReadyBtn()
	{
		if (IsHost())
		{
			return;
		}

		if (DebugForTestUI.IsLocalTest())
		{
			SetReady(PlayerDataManager.GetAccountID(), !m_bReady, false);
		}
		else
		{
			SetReady(PlayerDataManager.GetAccountID(), !m_bReady, true);
		}
	}

	/// <summary>
	/// The host starts the room once every member is ready (a room played alone at once). Short
	/// inventory space is offered to be arranged first, as in the single room.
	/// </summary>
	public void PushGameStartBtn()
	{
		if (!m_bSingle && !IsHost())
		{
			UIHelper.PopupUI_SmallOk(TEXT_NOT_HOST);
			return;
		}

		m_LackInvenGroupT = CommonHelper.CheckSpaceInven();
		if (m_LackInvenGroupT != EnumDefine.ItemGroupT.None)
		{
			UIHelper.PopupUI_SmallSellEX(GoInvenUIFunc, GoGameStartFunc, 135, false, 135, true, 134);
			return;
		}

		GoGameStartFunc();
	}

	public void GoInvenUIFunc()
	{
		UIHelper.ShowInvenArrangeUI(m_LackInvenGroupT);
	}

	public void GoGameStartFunc()
	{
		if (m_bSingle)
		{
			GameStartSingle();
			return;
		}

		string notReady = GetNotReadyNickNames();
		if (!string.IsNullOrEmpty(notReady))
		{
			UIHelper.PopupUI_SmallOk(TEXT_NOT_READY, null, notReady);
			return;
		}

		if (DebugForTestUI.IsLocalTest())
		{
			PlayerDataManager.SetStageID(m_StageID);
			RecvGameStart(m_GameModeT, m_StageClearT);
		}
		else
		{
			TcpSendHelper.Instance.sendMsg_GameStart((uint)m_GameModeT, (uint)m_StageID);
		}
	}

	/// <summary>
	/// "a, b" of the members (not the host, not sub characters, who are always ready) who are not
	/// ready; empty when all are.
	/// </summary>
	private string GetNotReadyNickNames()
	{
		GeneralDefine.m_SB.Length = 0;
		for (int i = 0; i < m_UserSlot.Length; ++i)
		{
			if (!IsUsedSlot(i) || m_UserSlot[i].GetSubHero())
			{
				continue;
			}
			if (m_UserSlot[i].GetAccountID() == PlayerDataManager.GetHostAccountID())
			{
				continue;
			}
			if (!m_UserSlot[i].GetReadyState())
			{
				if (GeneralDefine.m_SB.Length > 0)
				{
					GeneralDefine.m_SB.Append(", ");
				}
				GeneralDefine.m_SB.Append(m_UserSlot[i].GetNickName());
			}
		}
		return GeneralDefine.m_SB.ToString();
	}

	/// <summary>
	/// A raid, advent or daily room played alone starts through the web server like a single
	/// stage (skills of the slots, boosts, sub characters).
	/// </summary>
	private void GameStartSingle()
	{
		EnumDefine.PGamePlay result = CommonHelper.CheckPossibleGamePlay(m_GameModeT, m_StageID);
		if (result != default(EnumDefine.PGamePlay))
		{
			UIHelper.PopupUI_SmallOk(5200);
			return;
		}

		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

		if (DebugForTestUI.IsLocalTest())
		{
			RecvGameStartSingle(m_StageID, jobT);
			return;
		}

		GeneralDefine.m_SB.Length = 0;
		for (int i = 0; i < GeneralDefine.m_SkillSlotMax; ++i)
		{
			PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo(jobT, i);
			int skillID = skillInfo != null ? skillInfo.m_Id : -1;
			if (FileManager.findSkillTreeJobFromId(jobT, skillID) == null)
			{
				skillID = -1;
			}
			GeneralDefine.m_SB.Append(skillID);
			GeneralDefine.m_SB.Append(";");
		}

		List<int> buffList = new List<int>();
		for (int i = 0; i < 4; ++i)
		{
			if (PlayerDataManager.GetMiniShopBuffID(i) > 0)
			{
				buffList.Add(PlayerDataManager.GetMiniShopBuffID(i));
			}
		}

		List<int> subJobList = PlayerDataManager.GetSubClassJob();

		bool bAutoRetry = AutoRetryMacro.Instance.IsRunning() && !AutoRetryMacro.Instance.GetFirstEnter();

		if (m_GameModeT == EnumDefine.GameModeT.RAID)
		{
			HttpSendHelper.Instance.SendMsg_RaidStart(jobT, m_StageID, GeneralDefine.m_SB.ToString(), ref buffList, subJobList, bAutoRetry);
		}
		else if (m_GameModeT == EnumDefine.GameModeT.ADVENT)
		{
			HttpSendHelper.Instance.SendMsg_AdventStart(jobT, m_StageID, GeneralDefine.m_SB.ToString(), ref buffList, subJobList, bAutoRetry);
		}
		else if (m_GameModeT == EnumDefine.GameModeT.DAILY)
		{
			HttpSendHelper.Instance.SendMsg_DailyStart(jobT, m_StageID, GeneralDefine.m_SB.ToString(), ref buffList, subJobList, bAutoRetry);
		}

		PlayerDataManager.ClearSubClassJob();
		buffList.Clear();

		PlayHelper.SetStartSinglePlay(true);
	}

	/// <summary>
	/// The web server accepted the start of a room played alone: the game scene reads job,
	/// clear type, stage and mode from PlayerDataManager.
	/// </summary>
	public void RecvGameStartSingle(int stageID, EnumDefine.JobT jobT)
	{
		PlayerDataManager.SetActiveJobT(jobT);
		PlayerDataManager.SetStageClearT(m_StageClearT);
		PlayerDataManager.SetStageID(stageID);
		PlayerDataManager.SetGameModeT(m_GameModeT);

		if (NetworkHelper.bNetworkOnOff)
		{
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
		}
		else
		{
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
		}

		ResetScene.LoadLevel("04_GameScene", true);
	}

	/// <summary>
	/// The room server started the party game (GameStartBc, after it filled PlayerDataManager's
	/// player list and stage).
	/// </summary>
	public void RecvGameStart(EnumDefine.GameModeT gameModeT, EnumDefine.StageClearT stageClearT)
	{
		PlayerDataManager.SetGameModeT(gameModeT);
		PlayerDataManager.SetStageClearT(stageClearT);
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.PARTY);

		ResetScene.LoadLevel("04_GameScene", true);
	}

	/// <summary>
	/// Host only: the game could not start because these members cannot pay the entry.
	/// </summary>
	public void RecvNotGameStart(List<uint> accountIDs)
	{
		UIHelper.PopupUI_SmallOk(TEXT_NOT_GAME_START, null, GetNickNames(accountIDs));
	}

	/// <summary>
	/// Host only: the stage could not change because it is not open for these members.
	/// </summary>
	public void RecvNotStageChange(List<uint> accountIDs)
	{
		UIHelper.PopupUI_SmallOk(TEXT_NOT_STAGE_CHANGE, null, GetNickNames(accountIDs));
	}

	private string GetNickNames(List<uint> accountIDs)
	{
		GeneralDefine.m_SB.Length = 0;
		if (accountIDs == null)
		{
			return string.Empty;
		}
		for (int i = 0; i < accountIDs.Count; ++i)
		{
			int slotIndex = FindUserSlot((int)accountIDs[i]);
			if (slotIndex < 0)
			{
				continue;
			}
			if (GeneralDefine.m_SB.Length > 0)
			{
				GeneralDefine.m_SB.Append(", ");
			}
			GeneralDefine.m_SB.Append(m_UserSlot[slotIndex].GetNickName());
		}
		return GeneralDefine.m_SB.ToString();
	}

	/// <summary>
	/// Team battle host: starts or stops the search for an opposing team; NoticeMatchingBc tells
	/// the room through SetMatching.
	/// </summary>
	public void PushMatchingBtn()
	{
		if (!IsHost())
		{
			UIHelper.PopupUI_SmallOk(TEXT_NOT_HOST);
			return;
		}
		if (DebugForTestUI.IsLocalTest())
		{
			SetMatching(!m_bMatching);
			return;
		}

		if (m_bMatching)
		{
			TcpSendHelper.Instance.sendMsg_PvPTeamMatchingStop((uint)PlayerDataManager.GetRoomID());
		}
		else
		{
			string notReady = GetNotReadyNickNames();
			if (!string.IsNullOrEmpty(notReady))
			{
				UIHelper.PopupUI_SmallOk(TEXT_NOT_READY, null, notReady);
				return;
			}
			TcpSendHelper.Instance.sendMsg_PvPTeamMatching((int)EnumDefine.GameModeT.PVP_TEAM, default(EnumDefine.PvPTeamMatchT));
		}
	}

	// ##########################################################
	// ## leaving
	// ##########################################################

	public void PushBackBtn()
	{
		UIHelper.PopupUI_SmallSell(TEXT_EXIT_ROOM, new PopUpSmallSelUI.FuncOK(ExitRoomOK));
	}

	/// <summary>
	/// Leaves through the server that holds the room: the room server of a party or team battle,
	/// the web server for a room played alone.
	/// </summary>
	public void ExitRoomOK()
	{
		UIHelper.SetBackBtnDisableCoolTime();

		if (DebugForTestUI.IsLocalTest())
		{
			RecvExitRoom();
		}
		else if (m_bSingle)
		{
			HttpSendHelper.Instance.SendMsg_ExitRoom();
		}
		else if (m_GameModeT == EnumDefine.GameModeT.PVP_TEAM)
		{
			TcpSendHelper.Instance.sendMsg_PvPExitRoom(PlayerDataManager.GetAccountID(), PlayerDataManager.GetRoomID());
		}
		else
		{
			TcpSendHelper.Instance.sendMsg_ExitRoom(PlayerDataManager.GetAccountID(), PlayerDataManager.GetRoomID());
		}
	}

	/// <summary>
	/// The connection to the room server dropped while the room was open: the room closes.
	/// </summary>
	public void SetTcpDisconnect()
	{
		PlayerDataManager.SetRoomID(0);
		RecvExitRoom();
		UIHelper.PopupUI_SmallOk(TEXT_DISCONNECTED);
	}

	/// <summary>
	/// The player left the room: the room state is undone and the screen the room was opened
	/// from (stage map, dungeon list or team battle) comes back.
	/// </summary>
	public void RecvExitRoom()
	{
		UIHelper.BackRemove();

		PushBossInfoClose();
		OnResetCastBlessingBuff();
		PlayerDataManager.SetMiniShopRandomBuffAccountID(0);
		PlayerDataManager.SetMiniShopRandomBuffID(0);
		PlayerDataManager.ClearGamePlayerInfo();
		PlayerDataManager.ClearSubClassJob();
		PlayerDataManager.SetHostAccountID(0);
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.None);

		EnumDefine.GameModeT gameModeT = m_GameModeT;
		InitUIForJoinRoom();
		m_StageClearT = EnumDefine.StageClearT.None;

		GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
		if (lobbySceneObj != null)
		{
			LobbyScene lobbyScene = lobbySceneObj.GetComponent<LobbyScene>();
			if (lobbyScene != null)
			{
				GameObject backObj = null;
				if (gameModeT == EnumDefine.GameModeT.RAID || gameModeT == EnumDefine.GameModeT.ADVENT || gameModeT == EnumDefine.GameModeT.DAILY)
				{
					backObj = lobbyScene.GetRaidUI();
					backObj.SetActive(true);
				}
				else if (gameModeT == EnumDefine.GameModeT.PVP_TEAM)
				{
					backObj = lobbyScene.GetPvpTeamUI();
					backObj.SetActive(true);
				}
				else
				{
					backObj = lobbyScene.GetSelectStageUI();
					backObj.SetActive(true);
					backObj.SendMessage("OnBackFromWaitRoom");
				}
			}
			lobbySceneObj.SendMessage("SetRollbackCharRot");
		}

		BuffDataInit();
		gameObject.SetActive(false);
	}
}

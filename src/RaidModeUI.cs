/*
 * Drives the lobby panel for choosing and entering a raid, advent or daily dungeon. SetDungeon
 * picks the mode, chapter and stage, fills the labels, rewards and difficulty popup, then chooses
 * a starting difficulty. Chapter buttons and the difficulty popup go through ChangeChapter,
 * ChangeChapterList and OnSelectionChangeDifficulty. These look up the table row for the current
 * chapter and difficulty, store its ID in m_SelectedStageID, and lock or unlock the enter buttons.
 * The enter buttons check horns, play keys or advent tickets before opening the party popup or
 * building a single room. The mode lives in a static field shared by all instances, and the
 * StageClearT value that SetDungeon stores in PlayerDataManager later decides which room mode is
 * created.
 */
using UnityEngine;

public class RaidModeUI : MonoBehaviour
{
	private bool m_bInit = false;

	public    UIPopupList             m_UiPopUpDifMode = null;    // 난이도 선택 팝업 리스트

	public    GameObject              m_ButtonBackObj  = null;
	public    GameObject              m_DifficultObj   = null;
	public    GameObject              m_BackGroundObj  = null;
	public    GameObject              m_AnchorRightObj = null;

	public    UILabel                 m_LabelTitle     = null;
	public    UILabel                 m_LabelRaidEnter = null;
	public    UILabel                 m_LabelSingleEnter = null;

	public    UILabel                 m_LabelName      = null;
	public	  UILabel		          m_LabelGuideLv   = null;
	public    UILabel                 m_LabelContent   = null;
	public    GameObject              m_NeedHornObj   = null;
	public    UILabel                 m_LabelNeedHorn = null;

	public	  GameObject	          m_LockDescObj    = null;
	public	  UILabel		          m_LabelLockDesc  = null;

	public	  UIButton		          m_BtnRaid        = null;
	public	  UIButton		          m_BtnSingle        = null;

	public	  RaidRewardItemUI        m_RaidReward      = null;
	public	  AdventRewardItemUI      m_SpecialDungeonReward      = null;

	/// <summary>
	/// Objects shown only in advent and daily mode. RaidInit hides them and SpecialDungeonInit
	/// shows them, and m_RaidModeUI below is toggled the opposite way.
	/// </summary>
	public GameObject[] m_AdventModeUI = null;
	public GameObject[] m_RaidModeUI = null;

	public	  UISprite                 m_sprAttribute = null;
	public	  BossInfoUI               m_BossInfosc = null;

	/// <summary>
	/// Highlighted and plain variants of the five chapter tabs, indexed by chapter minus one.
	/// ActiveChapterTab reads indices 0 to 4, so each array needs at least five entries.
	/// </summary>
	public	  GameObject[]            m_TabActive      = null;
	public	  GameObject[]            m_TabDeactive    = null;
	public    UILabel[]               m_LabelTab       = null;
	public	  InvenItem_UnitUI[]	  m_RewardItem     = null;

	private int                       m_StageDifT        = 0;		// 현재 난이도 단계

	/// <summary>
	/// Static, so the mode is shared by all instances and by callers of SetGameModeT. Awake and
	/// PushBackBtn reset it to None, and SetDungeon overwrites it.
	/// </summary>
	private static EnumDefine.GameModeT     m_GameModeT		 = EnumDefine.GameModeT.None;
	/// <summary>
	/// Table row ID of the stage the enter buttons use. SetDungeon sets it first, and SetListInfo
	/// or SetSpecialDungeonListInfo replace it whenever they resolve a new chapter and difficulty.
	/// </summary>
	private int                       m_SelectedStageID  = 0;

	private int m_PossiblePlayChapter = -1;
	private int m_PossiblePlayStageDifT = -1;
	private int m_PossiblePlayStageDifTAfterCh4 = -1;
	/// <summary>
	/// Static flag polled by Update. Any number of ReserveSetChapterList calls collapse into one
	/// SetChapterList call, which clears the flag.
	/// </summary>
	private static bool m_bReserveSetChapterList = false;

	/// <summary>
	/// 1-based chapter. ActiveChapterTab and the m_OpenRaid lookup subtract one from it.
	/// </summary>
	private int m_CurChapter = 1;	// 함수들에서 사용하기 편하도록...
	/// <summary>
	/// Cleared by SetDificulty while it assigns the popup value, so a difficulty change made by
	/// code shows no notice. Choices made by the user keep it true.
	/// </summary>
	private bool m_bShowNotice = true;

	// 이 static 함수는 여러번 호출해도 SetChapterList()를 1번만 실행하도록...
	public static void ReserveSetChapterList()
	{
		// Update only runs while this component is enabled and its object is active, so the
		// reserved call waits until then.
		m_bReserveSetChapterList = true;
	}

	//-------------------------------------------------
	public int GetCurChapter()
	{
		return m_CurChapter;
	}
	//-------------------------------------------------
	public int GetSelectedStageID()
	{
		return m_SelectedStageID;
	}

	public int GetStageDifT()
	{
		return m_StageDifT;
	}//-------------------------------------------------

	void Awake()
	{
		// Empties the popup and every label before SetDungeon fills them for the chosen mode.
		UIHelper.ResetUIPopupListContent(m_UiPopUpDifMode);
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelRaidEnter);
		UIHelper.ResetUILabelContent(m_LabelSingleEnter);
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelGuideLv);
		UIHelper.ResetUILabelContent(m_LabelContent);
		UIHelper.ResetUILabelContent(m_LabelNeedHorn);
		UIHelper.ResetUILabelContent(m_LabelLockDesc);
		UIHelper.ResetUILabelContentArray(m_LabelTab);

		// The field is static, so this clears any mode left over from an earlier instance.
		m_GameModeT = EnumDefine.GameModeT.None;
	}


	//-------------------------------------------------
	public static void SetGameModeT(EnumDefine.GameModeT gameModeT)
	{
		// Static so the mode can be set before an instance exists. Awake on a new instance still
		// resets it to None.
		m_GameModeT = gameModeT;
	}


	//-------------------------------------------------
	private int GetNeedTorch(EnumDefine.GameModeT m_GameModeT)
	{
		// Falls back to 1, after logging, for modes other than ADVENT and DAILY. The parameter
		// hides the static field of the same name, so the mode passed in is the one tested.
		int NeedTorch = 1;

		if(m_GameModeT == EnumDefine.GameModeT.ADVENT)
		{
			// Looks the row up by m_SelectedStageID, so the list info must already have resolved
			// the current stage.
			AdventData raidData = FileManager.findAdventDataFromId(m_SelectedStageID);
			NeedTorch = raidData.NeedTorch;
		}
		else if(m_GameModeT == EnumDefine.GameModeT.DAILY)
		{
			DailyDungeonData raidData = FileManager.findDailyDungeonDataFromId(m_SelectedStageID);
			NeedTorch = raidData.NeedTorch;
		}
		else
			SDebug.Log ("Error : " + m_GameModeT);

		return NeedTorch;
	}


	//-------------------------------------------------
	private int GetNeedHorn(EnumDefine.GameModeT m_GameModeT)
	{
		// Falls back to 1, after logging, for any mode but RAID. The row comes from
		// m_SelectedStageID, as in GetNeedTorch.
		int NeedHorn = 1;

		if(m_GameModeT == EnumDefine.GameModeT.RAID)
		{
			RaidData raidData = FileManager.findRaidDataFromId(m_SelectedStageID);
			NeedHorn = raidData.NeedHorn;
		}
		else
			SDebug.Log ("Error : " + m_GameModeT);

		return NeedHorn;
	}


	//-------------------------------------------------
	public void SetStageDifT(int diff)
	{
		// Sets the difficulty only. It refreshes neither the list info nor the popup.
		m_StageDifT = diff;
	}
	//-------------------------------------------------------------------------------------------------------
	private void OnEnable()
	{
		// Registers this object so the back key sends it the PushBackBtn message.
		UIHelper.SetObjForBackBtn     (null, null, this.gameObject, "PushBackBtn");        // send message  on back key clicked
	}

	private void OnDisable()
	{
	}


	public void PushBackBtn()
	{
		// Calls BackRemove first, then hands control to the lobby object through SendMessage. The
		// Find result is used directly, so _LobbyScene must exist in the scene.
		UIHelper.BackRemove();

		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		lobbyScene.SendMessage("PushBackFromRaid");

		m_GameModeT = EnumDefine.GameModeT.None;


	}
	//-------------------------------------------------------------------------------------------------------
	void OnDestroy()
	{
		// Lable & UI
		m_NeedHornObj  = null;
		m_LabelNeedHorn  = null;
		m_UiPopUpDifMode    = null;
		m_ButtonBackObj   = null;
		m_DifficultObj    = null;
		m_BackGroundObj   = null;
		m_AnchorRightObj  = null;
		m_LabelTitle      = null;
		m_LabelRaidEnter  = null;
		m_LabelSingleEnter = null;
		m_LabelName       = null;
		m_LabelGuideLv   = null;
		m_LabelContent    = null;
		m_LockDescObj     = null;
		m_LabelLockDesc   = null;
		m_BtnRaid         = null;
		m_BtnSingle         = null;
		m_RaidReward       = null;
		m_SpecialDungeonReward       = null;

		// Clears each element before dropping the array reference. The same pattern repeats for
		// the other arrays below.
		for (int i = 0; i < m_RaidModeUI.Length; ++i)
			m_RaidModeUI[i] = null;
		m_RaidModeUI      = null;

		for (int i = 0; i < m_AdventModeUI.Length; ++i)
			m_AdventModeUI[i] = null;
		m_AdventModeUI     = null;

		for (int i = 0; i < m_TabActive.Length; ++i)
			m_TabActive[i] = null;
		m_TabActive      = null;
		for (int i = 0; i < m_TabDeactive.Length; ++i)
			m_TabDeactive[i] = null;
		m_TabDeactive    = null;
		for (int i = 0; i < m_LabelTab.Length; ++i)
			m_LabelTab[i] = null;
		m_LabelTab       = null;
	}


	//-------------------------------------------------
	public EnumDefine.GameModeT		GetCurGameModeType()
	{
		return m_GameModeT;
	}


	//-------------------------------------------------
	void Start ()
	{
		// Shows the back button, difficulty popup, background and right anchor on the first frame,
		// whichever mode is chosen.
		m_ButtonBackObj.SetActive (true);
		m_DifficultObj.SetActive (true);
		m_BackGroundObj.SetActive (true);
		m_AnchorRightObj.SetActive (true);
	}


	//-------------------------------------------------
	private void SetDificulty(int dif)
	{
		// Clamps dif to the last index of the difficulty text table. Example: with five entries
		// idx is 4, so a request of 5 (last Diff 4 plus the next-challenge step) becomes 4.
		int idx = EnumDefine.m_SpecialDungeonDifTID.Length -1;
		TextData textData1 = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[Mathf.Min(idx, dif)]);
		// 아래에서 선택이 바뀌었을 때 난이도가 변한다. 이 팝업은 내가 강제로 바꾸는 거니까, 이때는 아무것도 하지 않도록 해준다.
		m_bShowNotice = false;
		// m_StageDifT is not written here. It only changes when OnSelectionChangeDifficulty
		// handles the new value.
		m_UiPopUpDifMode.value = textData1.name;
		m_bShowNotice = true;
	}

	//-------------------------------------------------
	// 난이도까지 Clear한 스테이지를 다음에는 선택할 수 있어야 한다.
	private void ResetLevelList()
	{
		// Rebuilds the popup from scratch. items and custumeColor are parallel lists with one
		// color per added item, so both are cleared together.
		m_UiPopUpDifMode.SetUseCustomColor(true);
		// The change handler is attached here, so the popup has no handler until an Init method or
		// ChangeChapter runs this.
		m_UiPopUpDifMode.onSelectionChange = OnSelectionChangeDifficulty;

		m_UiPopUpDifMode.items.Clear();
		m_UiPopUpDifMode.custumeColor.Clear();
		for(int i = 0; i < GeneralDefine.m_SpecialDungeonMaxLevel; ++i)
		{
			TextData textData1 = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[i]);
			// A missing text row is skipped, which adds neither an item nor a color.
			if(textData1 == null)
				continue;

			m_UiPopUpDifMode.items.Add(textData1.name);

			// The value does not depend on i, so each pass gets the same result for the current
			// chapter, mode and active job.
			int reachableMaxDifStage = PlayerDataManager.GetLastDifficulty(m_CurChapter, m_GameModeT, PlayerDataManager.GetActiveJobT());
			reachableMaxDifStage += 2;		// 다음단계까지는 선택할 수 있어야 하기 때문에...각 단계에서 다음단계를 클리어해야 cleartime이 세팅된다.

			// Example: a last difficulty of 1 gives 3, so items 0, 1 and 2 are white and item 3
			// onward red.
			if(reachableMaxDifStage > i)
				m_UiPopUpDifMode.custumeColor.Add(Color.white);
			else
				m_UiPopUpDifMode.custumeColor.Add(Color.red);
		}
	}

	private void RaidInit()
	{
		// Raid layout: advent and daily objects are hidden and raid objects shown.
		for (int i = 0; i < m_AdventModeUI.Length; ++i)
			m_AdventModeUI[i].SetActive(false);
		for (int i = 0; i < m_RaidModeUI.Length; ++i)
			m_RaidModeUI[i].SetActive(true);

		m_bInit = true;

		UIHelper.SetLabelContent(m_LabelTitle, 709, false);
		UIHelper.SetLabelContent(m_LabelRaidEnter, 915, true);
		UIHelper.SetLabelContent(m_LabelSingleEnter, 915, false);

		{
			// Fills the five chapter tab labels. m_LabelTab and m_ExtraDungeonNameTID each need at
			// least five entries.
			UIHelper.SetLabelContent (m_LabelTab [0], EnumDefine.m_ExtraDungeonNameTID[0], false);
			UIHelper.SetLabelContent (m_LabelTab [1], EnumDefine.m_ExtraDungeonNameTID[1], false);
			UIHelper.SetLabelContent (m_LabelTab [2], EnumDefine.m_ExtraDungeonNameTID[2], false);
			UIHelper.SetLabelContent (m_LabelTab [3], EnumDefine.m_ExtraDungeonNameTID[3], false);
			UIHelper.SetLabelContent (m_LabelTab [4], EnumDefine.m_ExtraDungeonNameTID[4], false);
		}

		// Uses whatever m_StageDifT holds now, because SetDungeon picks the starting difficulty
		// only after this method returns.
		m_RaidReward.SetRaidRewardItem (m_CurChapter, m_StageDifT);
		// ChangeChapterList resolves the raid row, sets m_SelectedStageID and highlights the tab.
		// SetChapterList then refreshes rewards and the lobby monster view, and ResetLevelList
		// last rebuilds the popup.
		ChangeChapterList(m_CurChapter);
		SetChapterList();
		ResetLevelList();

		return;
	}

	private void SpecialDungeonInit()
	{
		for (int i = 0; i < m_AdventModeUI.Length; ++i)
			m_AdventModeUI[i].SetActive(true);
		for (int i = 0; i < m_RaidModeUI.Length; ++i)
			m_RaidModeUI[i].SetActive(false);

		{
			int nameId = -1;
			int needTorch = -1;
			string level = string.Empty;
			string strRewardName = string.Empty;
			int chapter = -1;
			int rewardGold = -1;

			// With private advent tickets the torch cost object is hidden. In that case
			// PushMakeRoomBtn checks tickets instead of play keys.
			if (m_GameModeT == EnumDefine.GameModeT.ADVENT && GeneralDefine.m_bUseAdventPrivateTicket == true)
			{
				m_NeedHornObj.SetActive(false);
			}
			else
			{
				m_NeedHornObj.SetActive(true);
			}
			if (m_GameModeT == EnumDefine.GameModeT.ADVENT) {
				// Reads the row that SetDungeon stored in m_SelectedStageID. Any other mode leaves
				// the defaults of -1 and empty strings.
				AdventData advent = FileManager.findAdventDataFromId (m_SelectedStageID);
				nameId = advent.NameID;
				needTorch = advent.NeedTorch;
				level = advent.Level.ToString ();
				rewardGold = advent.Diff;
				chapter = advent.Chapter;
				UIHelper.SetLabelContent (m_LabelTitle, 737, false);
			} else if (m_GameModeT == EnumDefine.GameModeT.DAILY) {
				DailyDungeonData daily = FileManager.findDailyDungeonDataFromId (m_SelectedStageID);
				nameId = daily.NameID;
				needTorch = daily.NeedTorch;
				level = daily.Level.ToString ();
				rewardGold = daily.Diff;
				chapter = daily.Chapter;
				UIHelper.SetLabelContent (m_LabelTitle, 740, false);
			}


			// Indexes the difficulty text table with m_StageDifT unclamped, so it must hold a
			// valid difficulty index here.
			TextData textData1 = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[m_StageDifT]);
			// GeneralDefine.m_SB is a shared StringBuilder, and setting Length to 0 empties it
			// before reuse. Example: level 30 yields the difficulty name followed by Lv.30.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", textData1.name, "Lv.", level);
			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString ();

			// Text 745 takes the torch count as its argument.
			UIHelper.SetContentArgs(m_LabelNeedHorn, 745, false, needTorch);
			UIHelper.SetLabelContent(m_LabelRaidEnter, 915, true);
			UIHelper.SetLabelContent(m_LabelSingleEnter, 915, false);



			UIHelper.SetLabelContent(m_LabelName, nameId, false);
			UIHelper.SetLabelContent(m_LabelContent, nameId, true);
			// RefreshMon is sent only when the lobby object exists.
			GameObject lobbyScene = GameObject.Find("_LobbyScene");
			if (lobbyScene != null) 
			{
				lobbyScene.SendMessage ("RefreshMon", m_GameModeT);
			}

		}

		// Same chain as RaidInit, except that rewards go through m_SpecialDungeonReward with the
		// mode, after the chapter list has set the stage.
		ChangeChapterList(m_CurChapter);
		SetChapterList();
		m_SpecialDungeonReward.SetRewardItem(m_CurChapter, m_StageDifT, m_GameModeT);
		ResetLevelList();

		return;
	}


	//-------------------------------------------------
	public void SetDungeon(EnumDefine.GameModeT mode, int stageID, bool bNextChallengeDiff)
	{
		// Stored first, because the Init and list-info methods all branch on m_GameModeT.
		m_GameModeT = mode;
		int selectedStageDifT = 0;

		if (mode == EnumDefine.GameModeT.RAID)
		{
			// Raid is recorded as StageClearT.MISSION_Max. GoMakeRoom, SingleMakeRoom and MakeRoom
			// map that value back to RAID.
			PlayerDataManager.SetStageClearT(EnumDefine.StageClearT.MISSION_Max);

			RaidData raidData = FileManager.findRaidDataFromId(stageID);
			m_CurChapter = raidData.Chapter;
			m_SelectedStageID = raidData.ID;
			RaidInit();

			// GetLastDifficultyInfo yields a row ID for this chapter, mode and active job. That
			// row's Diff becomes the starting difficulty.
			RaidData lastDif = FileManager.findRaidDataFromId(PlayerDataManager.GetLastDifficultyInfo(m_CurChapter, EnumDefine.GameModeT.RAID, PlayerDataManager.GetActiveJobT()));
			selectedStageDifT = lastDif.Diff;
		}
		else if(mode == EnumDefine.GameModeT.ADVENT)
		{
			PlayerDataManager.SetStageClearT(EnumDefine.StageClearT.ADVENT);

			AdventData adventData = FileManager.findAdventDataFromId(stageID);
			m_CurChapter = adventData.Chapter;
			m_SelectedStageID = adventData.ID;
			SpecialDungeonInit();

			AdventData lastDif = FileManager.findAdventDataFromId(PlayerDataManager.GetLastDifficultyInfo(adventData.Chapter, EnumDefine.GameModeT.ADVENT, PlayerDataManager.GetActiveJobT()));
			selectedStageDifT = lastDif.Diff;
		}
		else if(mode == EnumDefine.GameModeT.DAILY)
		{
			PlayerDataManager.SetStageClearT(EnumDefine.StageClearT.DAILY);

			DailyDungeonData dailyData = FileManager.findDailyDungeonDataFromId(stageID);
			m_CurChapter = dailyData.Chapter;
			m_SelectedStageID = dailyData.ID;
			SpecialDungeonInit();

			DailyDungeonData lastDif = FileManager.findDailyDungeonDataFromId(PlayerDataManager.GetLastDifficultyInfo(dailyData.Chapter, EnumDefine.GameModeT.DAILY, PlayerDataManager.GetActiveJobT()));
			selectedStageDifT = lastDif.Diff;
		}

		// Moves one step past that difficulty when asked and the chapter has clear info. Example:
		// Diff 2 with bNextChallengeDiff true gives 3, which SetDificulty then clamps to the
		// table.
		if(bNextChallengeDiff && !PlayerDataManager.IsEmptyClearInfo(m_CurChapter, m_GameModeT, PlayerDataManager.GetActiveJobT()))
		{
			selectedStageDifT += 1;
		}

		SetDificulty(selectedStageDifT);
	}

	//-------------------------------------------------
	public void SetChapterList()
	{
		// Cleared first, so a reservation made during this call still runs on a later Update.
		m_bReserveSetChapterList = false;

		if(m_GameModeT == EnumDefine.GameModeT.RAID)
		{
			// Only raid refreshes rewards here. Advent and daily rewards are set by the Init
			// methods and the selection handler.
			m_RaidReward.SetRaidRewardItem (m_CurChapter, m_StageDifT);
		}

		GameObject goLobby = GameObject.Find("_LobbyScene");
		if (goLobby != null) 
		{
			goLobby.SendMessage ("RefreshMon", m_GameModeT);
		}
	}


	//-------------------------------------------------
	private void OnSelectionChangeDifficulty(string item) 
	{
		// Ignores changes while the panel's object is inactive, for example after EnableWaitRoomUI
		// has hidden it.
		if(gameObject.activeSelf == false)
			return;

		int selectedStageDifT = -1;
		// Maps the chosen display name back to a difficulty index by matching text names. Two
		// difficulties sharing a name would resolve to the lower index.
		for(int i = 0; i < GeneralDefine.m_SpecialDungeonMaxLevel; ++i)
		{
			TextData textData1 = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[i]);
			if(textData1 == null)
				continue;

			if(textData1.name == item)
			{
				selectedStageDifT = i;
				break;
			}

		}

		int stageDifT = selectedStageDifT;
		TextData textData = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[stageDifT]);
		// Writes the name back so the popup shows the text for the resolved index.
		m_UiPopUpDifMode.value = textData.name;

		// Only a real change refreshes the stage info and shows the notice. Reselecting the same
		// difficulty only refreshes rewards below.
		if(m_StageDifT != stageDifT)
		{
			m_StageDifT = stageDifT;
			if(m_GameModeT == EnumDefine.GameModeT.RAID)
				SetListInfo();
			else
				SetSpecialDungeonListInfo();

			// False while SetDificulty assigns the value, so changes made by code stay silent.
			if(m_bShowNotice == true)
			{
				TextData textdataDiff = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[stageDifT]);
				TextData textdataNotice = FileManager.findTextDataFromId(5017);
				GeneralDefine.m_SB.Length = 0;
				// Text 5017 serves as a format string whose placeholder receives the difficulty
				// name.
				GeneralDefine.m_SB.AppendFormat(textdataNotice.name, textdataDiff.name);
				UIHelper.GameStateNotice (GameStateNoticeUI.NoticeT.Min, GeneralDefine.m_SB.ToString(), 0.0f);
			}
		}

		// Rewards refresh on every call, changed or not, using stageDifT. Raid also refreshes the
		// lobby monster view.
		if(m_GameModeT == EnumDefine.GameModeT.RAID)
		{
			m_RaidReward.SetRaidRewardItem (m_CurChapter, stageDifT);
			GameObject lobbyScene = GameObject.Find("_LobbyScene");
			if (lobbyScene != null) 
			{
				lobbyScene.SendMessage ("RefreshMon", m_GameModeT);
			}
		}
		else
		{
			m_SpecialDungeonReward.SetRewardItem(m_CurChapter, stageDifT, m_GameModeT);
		}
	}
		
	private void SetListInfo()
	{
		// Chapter 0 is treated as chapter 1 for the lookup, but m_CurChapter itself is left
		// unchanged.
		int chapter = m_CurChapter;
		if(chapter == 0)
			chapter = 1;

		// The row is found by difficulty and chapter. Its ID becomes m_SelectedStageID, which the
		// enter buttons and GetNeedHorn use.
		RaidData raidData = FileManager.findRaidData(m_StageDifT, chapter);
		MobListData mobDataAnt = FileManager.findMobListFromId(raidData.BossID);

		// The boss attribute's enum value indexes the attribute sprite name table.
		m_sprAttribute.spriteName = EnumDefine.m_AttributeTNames[(int)mobDataAnt.Attribut];
		UIHelper.SetLabelContent(m_LabelName, raidData.NameID, false);
		UIHelper.SetLabelContent(m_LabelContent, raidData.NameID, true);
		SelectedStageID(raidData.ID);

		TextData textLv     = FileManager.findTextDataFromId(1);
		m_LabelGuideLv.text = string.Empty;

		bool isPeakLevel = true;
		string diffOpen = string.Empty;

		EnumDefine.JobT curJobT = PlayerDataManager.GetActiveJobT();

		// BossInfo receives the stage ID just stored, so SelectedStageID must run before it.
		m_BossInfosc.Init(m_SelectedStageID, m_GameModeT);

		// A playable stage hides the lock text and enables both enter buttons with their default
		// label colors. Otherwise the buttons and labels are disabled and the lock text is filled.
		if(CommonHelper.IsPlayPossibleDungeon(curJobT, m_GameModeT, raidData.ID))
		{
			m_LockDescObj.SetActive(false);
			m_BtnRaid.isEnabled = true;
			m_BtnSingle.isEnabled = true;
			m_LabelRaidEnter.color = m_BtnRaid.defaultColor;
			m_LabelSingleEnter.color = m_BtnSingle.defaultColor;
		}
		else
		{
			m_BtnRaid.isEnabled = false;
			m_BtnSingle.isEnabled = false;
			m_LabelRaidEnter.color = m_BtnRaid.disabledColor;
			m_LabelSingleEnter.color = m_BtnSingle.disabledColor;

			m_LockDescObj.SetActive(true);
			textLv = FileManager.findTextDataFromId(999 + m_CurChapter);
			diffOpen = textLv.name;
			// Names the previous difficulty, floored at 0. Example: m_StageDifT 3 names difficulty
			// 2, and 0 names 0.
			int difStage = Mathf.Max(m_StageDifT-1, 0);
			TextData textDataDif = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[difStage]);

			// Text 208 takes only ReqLevel and is used when the hero is below ReqLevel on
			// difficulty 0. Every other locked case uses 767 with ReqLevel and the previous
			// difficulty name.
			if(raidData.ReqLevel > PlayerDataManager.GetHeroInfo(curJobT).m_Lv &&   raidData.Diff == 0)
				UIHelper.SetContentArgs(m_LabelLockDesc, 208, false, raidData.ReqLevel);
			else
				UIHelper.SetContentArgs(m_LabelLockDesc, 767, false, raidData.ReqLevel, textDataDif.name);
		}
			

		// open stage
		int tableRow = (int)EnumDefine.m_OpenRaid[raidData.Chapter-1];		// 보이는 것보다 1 작은 row
		// tableRow comes from m_OpenRaid indexed by chapter minus one, so chapter 1 reads entry 0.
		OpenModeData openModeData = FileManager.findOpenModeFromId(tableRow);
		// On difficulty 0 only, if the stage just before Open_StageID is not cleared, the lock
		// text becomes the level requirement plus that stage's difficulty name, chapter, stage
		// number and text 321. This runs after the check above, so it shows the lock even for a
		// stage judged playable there.
		if(CommonHelper.IsClearStage(PlayerDataManager.GetActiveJobT(), openModeData.Open_StageID-1) == false && raidData.Diff == 0)
		{
			m_LockDescObj.SetActive(true);

			StageData stageData = FileManager.findStageDataFromId(openModeData.Open_StageID-1, true);
			UIHelper.SetContentArgs(m_LabelLockDesc, 208, false, raidData.Level);
			TextData textdataLevel = FileManager.findTextDataFromId(EnumDefine.m_StoryStageDifTID[(int)stageData.StageDifT]);
			TextData textdataCurWorld = FileManager.findTextDataFromId(321);
			string WorldInfo = textdataLevel.name + " " + stageData.Chapter + " - " + stageData.Stage;
			m_LabelLockDesc.text += (" / " + WorldInfo + textdataCurWorld.name);
		}
	}

	//-----------------------------------------------------------------------------------------
	private void SetSpecialDungeonListInfo()
	{
		int rewardGold = -1;
		int nameId = -1;
		int level = -1;
		int stageID = -1;
		int needTorch = -1;
		EnumDefine.StageDifT stageDifT = EnumDefine.StageDifT.None;

		// Same torch cost visibility rule as SpecialDungeonInit.
		if (m_GameModeT == EnumDefine.GameModeT.ADVENT && GeneralDefine.m_bUseAdventPrivateTicket == true)
		{
			m_NeedHornObj.SetActive(false);
		}
		else
		{
			m_NeedHornObj.SetActive(true);
		}
		if (m_GameModeT == EnumDefine.GameModeT.ADVENT) {
			// Resolves the row for the current difficulty and chapter, checks playability, then
			// sets the boss attribute sprite. DAILY does the same with its own table.
			AdventData adventData = FileManager.findAdventData (m_StageDifT, m_CurChapter);

			nameId = adventData.NameID;
			level = adventData.Level;
			stageID = adventData.ID;
			needTorch = adventData.NeedTorch;

			CheckPossibleAdvent (stageID);

			MobListData mobDataAnt = FileManager.findMobListFromId (adventData.BossID);
			m_sprAttribute.spriteName = EnumDefine.m_AttributeTNames [(int)mobDataAnt.Attribut];
		} else if (m_GameModeT == EnumDefine.GameModeT.DAILY) {
			DailyDungeonData dailyData = FileManager.findDailyDungeonData (m_StageDifT, m_CurChapter);

			nameId = dailyData.NameID;
			level = dailyData.Level;
			stageID = dailyData.ID;
			needTorch = dailyData.NeedTorch;

			CheckPossibleDaily (stageID);

			MobListData mobDataAnt = FileManager.findMobListFromId (dailyData.BossID);
			m_sprAttribute.spriteName = EnumDefine.m_AttributeTNames [(int)mobDataAnt.Attribut];
		}
		// Any mode other than ADVENT or DAILY leaves stageID at -1.
		SelectedStageID(stageID);

		m_BossInfosc.Init(m_SelectedStageID, m_GameModeT);
		TextData textNextStage   = FileManager.findTextDataFromId(5046);
		// Refreshes the cost and name labels for the new row. The guide level label is emptied
		// here, while SpecialDungeonInit fills it.
		UIHelper.SetContentArgs(m_LabelNeedHorn, 745, false, needTorch);
		UIHelper.SetLabelContent(m_LabelName, nameId, false);
		UIHelper.SetLabelContent(m_LabelContent, nameId, true);
		m_LabelGuideLv.text = string.Empty;
	}

	//-------------------------------------------------
	private void CheckPossibleAdvent(int stageID)
	{
		AdventData adventData = FileManager.findAdventDataFromId(stageID);

		EnumDefine.JobT curJobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo hero = PlayerDataManager.GetHeroInfo(curJobT);

		// Same enable and disable pattern as SetListInfo. When locked on difficulty 0, the text is
		// 208 with ReqLevel whatever the hero level, and otherwise 767 with the previous
		// difficulty name.
		if(CommonHelper.IsPlayPossibleDungeon(curJobT, m_GameModeT, adventData.ID))
		{
			m_LockDescObj.SetActive(false);
			m_BtnRaid.isEnabled = true;
			m_BtnSingle.isEnabled = true;
			m_LabelRaidEnter.color = m_BtnRaid.defaultColor;
			m_LabelSingleEnter.color = m_BtnSingle.defaultColor;

		}
		else
		{
			m_BtnRaid.isEnabled = false;
			m_BtnSingle.isEnabled = false;
			m_LabelRaidEnter.color = m_BtnRaid.disabledColor;
			m_LabelSingleEnter.color = m_BtnSingle.disabledColor;

			m_LockDescObj.SetActive(true);

			int difStage = Mathf.Max(m_StageDifT-1, 0);
			TextData textDataDif = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[difStage]);

			if(adventData.Diff == 0)
				UIHelper.SetContentArgs(m_LabelLockDesc, 208, false, adventData.ReqLevel);
			else
				UIHelper.SetContentArgs(m_LabelLockDesc, 767, false, adventData.ReqLevel, textDataDif.name);
		}
	}

	//-------------------------------------------------
	private void CheckPossibleDaily(int stageID)
	{
		DailyDungeonData dailyData = FileManager.findDailyDungeonDataFromId(stageID);

		EnumDefine.JobT curJobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo hero = PlayerDataManager.GetHeroInfo(curJobT);

		if(CommonHelper.IsPlayPossibleDungeon(curJobT, m_GameModeT, dailyData.ID))
		{
			m_LockDescObj.SetActive(false);
			m_BtnRaid.isEnabled = true;
			m_BtnSingle.isEnabled = true;
			m_LabelRaidEnter.color = m_BtnRaid.defaultColor;
			m_LabelSingleEnter.color = m_BtnSingle.defaultColor;

		}
		else
		{
			m_BtnRaid.isEnabled = false;
			m_BtnSingle.isEnabled = false;
			m_LabelRaidEnter.color = m_BtnRaid.disabledColor;
			m_LabelSingleEnter.color = m_BtnSingle.disabledColor;

			m_LockDescObj.SetActive(true);

			int difStage = Mathf.Max(m_StageDifT-1, 0);
			TextData textDataDif = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[difStage]);

			// Unlike the advent check, text 208 needs both Diff 0 and a hero level below ReqLevel.
			// All other locked cases use 767.
			if(dailyData.ReqLevel > PlayerDataManager.GetHeroInfo(curJobT).m_Lv &&   dailyData.Diff == 0)
				UIHelper.SetContentArgs(m_LabelLockDesc, 208, false, dailyData.ReqLevel);
			else
				UIHelper.SetContentArgs(m_LabelLockDesc, 767, false, dailyData.ReqLevel, textDataDif.name);
		}
	}

		
	public void ChangeChapterList(int chapter)
	{
		// Stored before refreshing, since both list-info methods read m_CurChapter.
		m_CurChapter = chapter;

		if(m_GameModeT == EnumDefine.GameModeT.RAID)
			SetListInfo();
		else
			SetSpecialDungeonListInfo();

		ActiveChapterTab(chapter);
	}

	//-------------------------------------------------
	// 선택한 챕터탭 부각
	private void ActiveChapterTab(int chapter)
	{
		// Chapter is 1-based: chapter 3 activates index 2 and shows the plain variant for the
		// other four. A chapter outside 1 to 5 leaves all five plain.
		for(int i = 0; i < 5; ++i)
		{
			if(i+1 == chapter)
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


	public void ChangeChapter(int chapter, int stageDifT)
	{
		// Calls the raid reward widget whatever the current mode.
		m_RaidReward.SetRaidRewardItem (chapter, stageDifT);
		// ChangeChapterList resolves the stage with the current m_StageDifT, not stageDifT.
		// stageDifT reaches the popup only afterwards, through SetDificulty.
		ChangeChapterList(chapter);

		GameObject goLobby = GameObject.Find("_LobbyScene");
		if (goLobby != null) 
		{
			goLobby.SendMessage ("RefreshMon", m_GameModeT);
		}

		SetDificulty(stageDifT);
		// Recolors the popup for the difficulties reachable in the new chapter.
		ResetLevelList();
	}

	public void PushCh01Btn()
	{
		int chapter = 1;
		// Starts from the last difficulty row for chapter 1. If there is no such row, the chapter
		// opens at difficulty 0.
		RaidData raidData = FileManager.findRaidDataFromId(PlayerDataManager.GetLastDifficultyInfo(chapter, EnumDefine.GameModeT.RAID, PlayerDataManager.GetActiveJobT()));
		if(raidData != null)
		{
			int stageDif = raidData.Diff;
			// Tries one step higher, clamped to the last difficulty index, and keeps it only if
			// IsPlayPossibleDungeonbyChapter allows it. Example: Diff 2 tries 3 and falls back to
			// 2 if 3 is not playable.
			int tempDif = raidData.Diff + 1;
			int idx = EnumDefine.m_SpecialDungeonDifTID.Length -1;
			tempDif = Mathf.Min(idx, tempDif);
			if(CommonHelper.IsPlayPossibleDungeonbyChapter(PlayerDataManager.GetActiveJobT(), EnumDefine.GameModeT.RAID, raidData.Chapter, tempDif, 0))
				stageDif = tempDif;

			ChangeChapter(chapter, stageDif);
		}
		else
		{
			ChangeChapter(chapter, 0);
		}
	}
		

	public void PushCh02Btn()
	{
		
		int chapter = 2;
		// Same steps as PushCh01Btn, for chapter 2.
		RaidData raidData = FileManager.findRaidDataFromId(PlayerDataManager.GetLastDifficultyInfo(chapter, EnumDefine.GameModeT.RAID, PlayerDataManager.GetActiveJobT()));
		if(raidData != null)
		{
			int stageDif = raidData.Diff;
			int tempDif = raidData.Diff + 1;
			int idx = EnumDefine.m_SpecialDungeonDifTID.Length -1;
			tempDif = Mathf.Min(idx, tempDif);
			if(CommonHelper.IsPlayPossibleDungeonbyChapter(PlayerDataManager.GetActiveJobT(), EnumDefine.GameModeT.RAID, raidData.Chapter, tempDif, 0))
				stageDif = tempDif;

			ChangeChapter(chapter, stageDif);
		}
		else
		{
			ChangeChapter(chapter, 0);
		}
	}

	public void PushCh03Btn()
	{
		int chapter = 3;
		// Same steps as PushCh01Btn, for chapter 3.
		RaidData raidData = FileManager.findRaidDataFromId(PlayerDataManager.GetLastDifficultyInfo(chapter, EnumDefine.GameModeT.RAID, PlayerDataManager.GetActiveJobT()));
		if(raidData != null)
		{
			int stageDif = raidData.Diff;
			int tempDif = raidData.Diff + 1;
			int idx = EnumDefine.m_SpecialDungeonDifTID.Length -1;
			tempDif = Mathf.Min(idx, tempDif);
			if(CommonHelper.IsPlayPossibleDungeonbyChapter(PlayerDataManager.GetActiveJobT(), EnumDefine.GameModeT.RAID, raidData.Chapter, tempDif, 0))
				stageDif = tempDif;

			ChangeChapter(chapter, stageDif);
		}
		else
		{
			ChangeChapter(chapter, 0);
		}
	}

	public void PushCh04Btn()
	{
		int chapter = 4;
		// Same steps as PushCh01Btn, for chapter 4.
		RaidData raidData = FileManager.findRaidDataFromId(PlayerDataManager.GetLastDifficultyInfo(chapter, EnumDefine.GameModeT.RAID, PlayerDataManager.GetActiveJobT()));
		if(raidData != null)
		{
			int stageDif = raidData.Diff;
			int tempDif = raidData.Diff + 1;
			int idx = EnumDefine.m_SpecialDungeonDifTID.Length -1;
			tempDif = Mathf.Min(idx, tempDif);
			if(CommonHelper.IsPlayPossibleDungeonbyChapter(PlayerDataManager.GetActiveJobT(), EnumDefine.GameModeT.RAID, raidData.Chapter, tempDif, 0))
				stageDif = tempDif;

			ChangeChapter(chapter, stageDif);
		}
		else
		{
			ChangeChapter(chapter, 0);
		}
	}

	public void PushCh05Btn()
	{
		int chapter = 5;
		// Same steps as PushCh01Btn, for chapter 5.
		RaidData raidData = FileManager.findRaidDataFromId(PlayerDataManager.GetLastDifficultyInfo(chapter, EnumDefine.GameModeT.RAID, PlayerDataManager.GetActiveJobT()));
		if(raidData != null)
		{
			int stageDif = raidData.Diff;
			int tempDif = raidData.Diff + 1;
			int idx = EnumDefine.m_SpecialDungeonDifTID.Length -1;
			tempDif = Mathf.Min(idx, tempDif);
			if(CommonHelper.IsPlayPossibleDungeonbyChapter(PlayerDataManager.GetActiveJobT(), EnumDefine.GameModeT.RAID, raidData.Chapter, tempDif, 0))
				stageDif = tempDif;

			ChangeChapter(chapter, stageDif);
		}
		else
		{
			ChangeChapter(chapter, 0);
		}
	}

	public void SelectedStageID(int selectedID)
	{
		m_SelectedStageID = selectedID;
	}

	public void RecvMakeRoom( int stageID, EnumDefine.GameModeT gametype, string roomname, int roomid)
	{
		// Activates the shared wait room before configuring it. The method then records the room
		// in PlayerDataManager as a PARTY room and hides this panel.
		GameObject waitRoom = UIHelper.GetWaitRoom_PartyUI();
		waitRoom.SetActive(true);
		WaitRoom_PartyUI wait = waitRoom.GetComponent<WaitRoom_PartyUI>();

		if(gametype == EnumDefine.GameModeT.RAID)
		{
			// Passes false here, where SingleMakeRoom passes true.
			wait.MakeRoom_Raid(false);
			wait.SetStageID_Raid(stageID);
		}
		else if(gametype == EnumDefine.GameModeT.ADVENT)
		{
			// ADVENT and DAILY share the special dungeon setup, keyed by the mode.
			wait.MakeRoom_SpecialDungeon(gametype, false);
			wait.SetStageID_SpecialDungeon(stageID, gametype);
		}
		else if(gametype == EnumDefine.GameModeT.DAILY)
		{
			wait.MakeRoom_SpecialDungeon(gametype, false);
			wait.SetStageID_SpecialDungeon(stageID, gametype);
		}

		PlayerDataManager.SetRoomID( roomid);
		PlayerDataManager.SetRoomName(roomname);
		PlayerDataManager.SetGameModeT(gametype);
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.PARTY);
		PlayerDataManager.SetStageID(stageID);

		EnableWaitRoomUI();
	}

	public void SingleMakeRoom( int stageID, EnumDefine.GameModeT gametype, string roomname, int roomid)
	{
		GameObject waitRoom = UIHelper.GetWaitRoom_PartyUI();
		waitRoom.SetActive(true);
		WaitRoom_PartyUI wait = waitRoom.GetComponent<WaitRoom_PartyUI>();

		if(gametype == EnumDefine.GameModeT.RAID)
		{
			wait.MakeRoom_Raid(true);
			wait.SetStageID_Raid(stageID);
		}
		else if(gametype == EnumDefine.GameModeT.ADVENT)
		{
			wait.MakeRoom_SpecialDungeon(gametype, true);
			wait.SetStageID_SpecialDungeon(stageID, gametype);
		}
		else if(gametype == EnumDefine.GameModeT.DAILY)
		{
			wait.MakeRoom_SpecialDungeon(gametype, true);
			wait.SetStageID_SpecialDungeon(stageID, gametype);
		}

		PlayerDataManager.SetRoomID( roomid);
		PlayerDataManager.SetRoomName(roomname);
		PlayerDataManager.SetGameModeT(gametype);
		// Records a SINGLE room; otherwise the steps match RecvMakeRoom.
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
		PlayerDataManager.SetStageID(stageID);

		EnableWaitRoomUI();

		// auto macro
		GameObject refAutoRetry = GameObject.Find("_AutoRetryMacro");
		// When the auto-retry macro object exists and its instance is running, it is told to go
		// from the wait room into the game.
		if(refAutoRetry != null)
		{
			if(AutoRetryMacro.Instance.IsRunning() == true)
				refAutoRetry.SendMessage("WaitRoomToPlayGame");
		}
	}

	//-------------------------------------------------
	public void EnableWaitRoomUI()
	{
		// Hides this panel so the wait room, already activated by the caller, is the visible UI.
		this.gameObject.SetActive( false);
	}

	public void GoMakeRoom()
	{
		// Online, any existing connection is dropped and a PARTY_CREATEROOM connection opened with
		// mode, stage, room name, password and StageClearT. Offline, RecvMakeRoom is called
		// directly.
		if(NetworkHelper.bNetworkOnOff)
		{
			if(TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
				TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);

			TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.PARTY_CREATEROOM, NetworkHelper.tcpport_, NetworkHelper.tcpip_,(int)PlayerDataManager.GetGameModeT(), GetSelectedStageID(), PlayerDataManager.GetRoomName(), PlayerDataManager.GetPassword(), (int)PlayerDataManager.GetStageClearT());
		}
		else
		{
			// MISSION_Max stands for raid, as stored by SetDungeon. An unmatched StageClearT
			// creates no room.
			if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.MISSION_Max)
				RecvMakeRoom(GetSelectedStageID(), EnumDefine.GameModeT.RAID, PlayerDataManager.GetRoomName (), PlayerDataManager.GetRoomID());

			if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.ADVENT)
				RecvMakeRoom(GetSelectedStageID(), EnumDefine.GameModeT.ADVENT, PlayerDataManager.GetRoomName (), PlayerDataManager.GetRoomID());

			if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.DAILY)
				RecvMakeRoom(GetSelectedStageID(), EnumDefine.GameModeT.DAILY, PlayerDataManager.GetRoomName (), PlayerDataManager.GetRoomID());
		}
	}

	public void PushMakeRoomBtn()
	{
		// Checks the entry cost for the mode. If it falls short, a popup is shown and the method
		// returns, so MakeRoom runs only once the check passes. Any other mode goes straight to
		// MakeRoom.
		if(m_GameModeT == EnumDefine.GameModeT.RAID)
		{
			if( PlayerDataManager.GetHorn() < GetNeedHorn(m_GameModeT) )
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopTorchFuncInLobby, 268, false, 247, true, 371, false, null);
				return;
			}
		}
		else if(m_GameModeT == EnumDefine.GameModeT.DAILY)
		{
			if( PlayerDataManager.GetPlayKey() < GetNeedTorch(m_GameModeT) )
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopTorchFuncInLobby, 268, false, 247, false, 370, false, null);
				return;
			}
		}
		else if(m_GameModeT == EnumDefine.GameModeT.ADVENT)
		{
			if (GeneralDefine.m_bUseAdventPrivateTicket)
			{
				// With private advent tickets, one ticket is required and play keys are not
				// checked.
				if (PlayerDataManager.GetAdventTicket() < 1)
				{

					UIHelper.PopupUI_SmallOk(5337);
					return;
				}
			}
			else
			{
				if( PlayerDataManager.GetPlayKey() < GetNeedTorch(m_GameModeT) )
				{
					UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopTorchFuncInLobby, 268, false, 247, false, 370, false, null);
					return;
				}
			}

		}

		MakeRoom ();
	}

	public void PushSingleMakeRoomBtn()
	{
		// Same cost checks as PushMakeRoomBtn, followed by a single room built without the party
		// popup.
		if(m_GameModeT == EnumDefine.GameModeT.RAID)
		{
			if( PlayerDataManager.GetHorn() < GetNeedHorn(m_GameModeT) )
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopTorchFuncInLobby, 268, false, 247, true, 371, false, null);
				return;
			}
		}
		else if(m_GameModeT == EnumDefine.GameModeT.DAILY)
		{
			if( PlayerDataManager.GetPlayKey() < GetNeedTorch(m_GameModeT) )
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopTorchFuncInLobby, 268, false, 247, false, 370, false, null);
				return;
			}
		}
		else if(m_GameModeT == EnumDefine.GameModeT.ADVENT)
		{
			if (GeneralDefine.m_bUseAdventPrivateTicket)
			{
				if (PlayerDataManager.GetAdventTicket() < 1)
				{

					UIHelper.PopupUI_SmallOk(5337);
					return;
				}
			}
			else
			{
				if( PlayerDataManager.GetPlayKey() < GetNeedTorch(m_GameModeT) )
				{
					UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopTorchFuncInLobby, 268, false, 247, false, 370, false, null);
					return;
				}
			}
		}
		SingleMakeRoom();
	}


	//-------------------------------------------------
	private void SingleMakeRoom()
	{
		// Dispatches on StageClearT to the public overload. An unmatched value creates nothing.
		if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.MISSION_Max)
			SingleMakeRoom(GetSelectedStageID(), EnumDefine.GameModeT.RAID, PlayerDataManager.GetRoomName (), PlayerDataManager.GetRoomID());

		if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.ADVENT)
			SingleMakeRoom(GetSelectedStageID(), EnumDefine.GameModeT.ADVENT, PlayerDataManager.GetRoomName (), PlayerDataManager.GetRoomID());

		if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.DAILY)
			SingleMakeRoom(GetSelectedStageID(), EnumDefine.GameModeT.DAILY, PlayerDataManager.GetRoomName (), PlayerDataManager.GetRoomID());
	}
	//-------------------------------------------------
	public void MakeRoom()
	{
		// Reaches the party select popup through the lobby object and activates it before filling
		// it in.
		GameObject goLobby = GameObject.Find("_LobbyScene");
		LobbyScene lobbyScene = goLobby.GetComponent<LobbyScene>();
		PopUpPartySelectUI partySelectUI = lobbyScene.GetPartySelect().GetComponent<PopUpPartySelectUI>();

		partySelectUI.gameObject.SetActive(true);

		if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.MISSION_Max)
		{
			// The mode and PARTY room type are recorded now. GoMakeRoom runs later, when the popup
			// invokes the action set below.
			partySelectUI.SetInfo(m_SelectedStageID, EnumDefine.GameModeT.RAID);
			PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.RAID);
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.PARTY);
		}
		else if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.ADVENT)
		{
			partySelectUI.SetInfo(m_SelectedStageID, EnumDefine.GameModeT.ADVENT);
			PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.ADVENT);
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.PARTY);
		}
		else if(PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.DAILY)
		{
			partySelectUI.SetInfo(m_SelectedStageID, EnumDefine.GameModeT.DAILY);
			PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.DAILY);
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.PARTY);
		}

		partySelectUI.SetActionMakeRoom(GoMakeRoom);
		// The popup keeps this panel as its previous popup.
		partySelectUI.SetPreviousPopup(this.gameObject);
	}

	public void PushMakeAdventRoomBtn()
	{
		// Opens the party popup directly, without the cost checks in PushMakeRoomBtn.
		MakeRoom();
	}

	//-------------------------------------------------
	void Update()
	{
		// Runs the reserved refresh on the next frame after ReserveSetChapterList while this
		// component is active.
		if(m_bReserveSetChapterList == true)
			SetChapterList();
	}

}

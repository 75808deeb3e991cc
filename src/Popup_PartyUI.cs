/*
 * Drives three party popups: one shows a stage or dungeon for an invitation, one lists and filters
 * joinable rooms, and one collects a new room's name and password. Each popup keeps the GameObject
 * it was opened from. The invite and recruit cancel handlers reactivate that object and hide
 * themselves, while the join popup does so only for the LOBBY join type, so callers must call
 * SetPreviousPopup before those handlers run. Stage details come from FileManager tables keyed by
 * the stage ID, with the table chosen by GameModeT. In the join popup, a refresh waits 0.6 seconds
 * in Update before requesting rooms; RecvPartyList stores them, MakeRoomList filters them into a
 * second list, and the draggable panel draws each row through RefreshGridItem.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Shows the target of an invitation and hands the chosen invite action back to the popup that
/// opened it. PushInvite, PushInviteNickname and PushCancel dereference m_objPreviousPopup, so
/// SetPreviousPopup must run first.
/// </summary>
public class PopupPartyInviteUI : MonoBehaviour
{
	/// <summary>
	/// Reactivated on cancel, and the receiver of the InviteUser and InviteUserNickname messages.
	/// </summary>
	private GameObject m_objPreviousPopup;

	/// <summary>
	/// Active only for story stages (GameModeT.Min), where chapter and stage numbers apply; SetInfo
	/// hides it for raid, advent and daily.
	/// </summary>
	public GameObject m_objStageNumber;

	public UILabel m_LabelChapter;
	public UILabel m_LabelStage;
	public UILabel m_LabelGuideLv;
	public UILabel m_LabelStageLv;
	public UILabel m_LabelInvite;

	public UILabel m_LabelInvite_Nickname;

	public UILabel m_LabelModeType;

	/// <summary>
	/// May be left unassigned; SetInfo skips it when it is null.
	/// </summary>
	public UISprite m_sprAttribute;

	private string m_strRoomname;
	private int m_iSelectedStageID;
	/// <summary>
	/// Slot index sent as the message argument by both invite buttons; it stays 0 until
	/// SetInviteUser is called.
	/// </summary>
	private int m_iUserSlot;

	private EnumDefine.GameModeT m_GameModeT;
	private int m_SelectedStageID;
	private EnumDefine.StageDifT m_StagedifT;

	/// <summary>
	/// Clears every label so nothing stale shows before Start and SetInfo fill them.
	/// </summary>
	void Awake()
	{
		UIHelper.ResetUILabelContent(this.m_LabelChapter);
		UIHelper.ResetUILabelContent(this.m_LabelStage);
		UIHelper.ResetUILabelContent(this.m_LabelGuideLv);
		UIHelper.ResetUILabelContent(this.m_LabelInvite);
		UIHelper.ResetUILabelContent(this.m_LabelInvite_Nickname);
		UIHelper.ResetUILabelContent(this.m_LabelStageLv);
		UIHelper.ResetUILabelContent(this.m_LabelModeType);

		// Empties the stage name label at this child path; SetInfo later fills the same path from
		// a text ID.
		UIHelper.SetLabelContent(this.gameObject, "StageName/Label_StageName", string.Empty);
	}

	void OnDestroy()
	{
		m_objPreviousPopup = null;
		m_objStageNumber = null;
		m_LabelChapter = null;
		m_LabelStage = null;
		m_LabelGuideLv = null;
		m_LabelInvite = null;
		m_LabelInvite_Nickname = null;

		m_strRoomname = null;
		m_LabelStageLv = null;
		m_sprAttribute = null;
	}

	protected void OnEnable()
	{
	}

	protected void OnDisable()
	{
	}

	void Start()
	{
		// Start runs after Awake, so these localized texts replace the content Awake cleared.
		UIHelper.SetLabelContent(this.m_LabelInvite, 185, false);
		UIHelper.SetLabelContent(this.m_LabelInvite_Nickname, 944, false);
	}


	public void InPutRoomName(string name)
	{
		m_strRoomname = name;
	}

	/// <summary>
	/// The meaning of stageId depends on modeT: the same number is looked up in the stage, raid,
	/// advent or daily-dungeon table. For a mode outside these four, nameID stays -1 and strLevel
	/// stays empty, so the guide label ends in just " Lv.".
	/// </summary>
	public void SetInfo(int stageId, EnumDefine.GameModeT modeT)
	{
		// Makes the back button call PushCancel on this object while the popup is open.
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCancel");

		m_GameModeT = modeT;
		m_SelectedStageID = stageId;

		string strLevel = string.Empty;
		int nameID = -1;
		if (modeT == EnumDefine.GameModeT.Min)
		{
			StageData stageData = FileManager.findStageDataFromId(stageId, true);
			// The stage's difficulty enum value is used as an index into m_StoryStageDifTID to
			// find the text record that names the difficulty.
			TextData stageDifdata = FileManager.findTextDataFromId(EnumDefine.m_StoryStageDifTID[(int)stageData.StageDifT]);

			m_objStageNumber.SetActive(true);
			m_LabelModeType.gameObject.SetActive(false);

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
			nameID = stageData.NameID;
			strLevel = stageData.Level.ToString();

			m_LabelChapter.text = stageData.Chapter.ToString();
			m_LabelStage.text = stageData.Stage.ToString();

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
			m_LabelStageLv.text = "LEVEL " + stageDifdata.name;

		}
			
		else if (modeT == EnumDefine.GameModeT.RAID)
		{
			RaidData raidData = FileManager.findRaidDataFromId(stageId);

			m_objStageNumber.SetActive(false);
			m_LabelModeType.gameObject.SetActive(true);

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
			nameID = raidData.NameID;
			strLevel = raidData.Level.ToString();
			// Dungeon difficulty is stored zero-based and shown one-based: Diff 0 displays as
			// "LEVEL 1", and Diff 2 as "LEVEL 3".
			m_LabelStageLv.text = "LEVEL " + (raidData.Diff + 1).ToString();

			UIHelper.SetContent(m_LabelModeType, 732);
		}
		else if (modeT == EnumDefine.GameModeT.ADVENT)
		{
			AdventData advData = FileManager.findAdventDataFromId(stageId);

			m_objStageNumber.SetActive(false);
			m_LabelModeType.gameObject.SetActive(true);

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
			nameID = advData.NameID;
			strLevel = advData.Level.ToString();
			m_LabelStageLv.text = "LEVEL " + (advData.Diff + 1).ToString();

			UIHelper.SetContent(m_LabelModeType, 737);
		}
		else if (modeT == EnumDefine.GameModeT.DAILY)
		{

			DailyDungeonData dairyData = FileManager.findDailyDungeonDataFromId(stageId);

			m_objStageNumber.SetActive(false);
			m_LabelModeType.gameObject.SetActive(true);

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
			nameID = dairyData.NameID;
			strLevel = dairyData.Level.ToString();
			m_LabelStageLv.text = "LEVEL " + (dairyData.Diff + 1).ToString();
			UIHelper.SetContent(m_LabelModeType, 740);
		}
		// nameID is a text ID that the helper resolves into the stage name label.
		UIHelper.SetLabelContent(this.gameObject, "StageName/Label_StageName", nameID);

		TextData lvData = FileManager.findTextDataFromId(1);

		// m_SB is a shared StringBuilder, so its length is reset to 0 before formatting to drop
		// earlier content. If text 1 is named X and the level is 25, the label reads "X Lv.25".
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", lvData.name, " Lv.", strLevel);
		m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();

		// The boss lookup is keyed by mode and stage ID together. When it returns null, the
		// attribute sprite keeps whatever name it had before.
		BossInfoData bossInfo = FileManager.findBossInfoFromeId(modeT, stageId);

		if (bossInfo != null)
		{
			if (m_sprAttribute != null)
			{
				MobListData mobData = FileManager.findMobListFromId(bossInfo.RefID);

				// The mob's attribute enum value indexes m_AttributeTNames to get the sprite name.
				m_sprAttribute.spriteName = EnumDefine.m_AttributeTNames[(int)mobData.Attribut];
			}
			
		}
	}
		


	public void SetPreviousPopup(GameObject objPopup)
	{
		m_objPreviousPopup = objPopup;
	}

	public void SetInviteUser(int iUserSlot)
	{
		m_iUserSlot = iUserSlot;
	}

	/// <summary>
	/// Closes this popup first, which reactivates the previous one, and then sends InviteUser with
	/// the stored slot. SendMessage calls a method of that name on the components of the previous
	/// popup object.
	/// </summary>
	public void PushInvite()
	{
		PushCancel();

		m_objPreviousPopup.SendMessage("InviteUser", m_iUserSlot);
	}

	public void PushInviteNickname()
	{
		PushCancel();

		m_objPreviousPopup.SendMessage("InviteUserNickname", m_iUserSlot);
	}
	
	/// <summary>
	/// Removes the back-button registration, shows the previous popup, then hides this one.
	/// </summary>
	public void PushCancel()
	{
		UIHelper.BackRemove();

		m_objPreviousPopup.SetActive(true);
		this.gameObject.SetActive(false);
	}
}
	
/// <summary>
/// One room entry in the join list. MakeRoomList compares m_PartyType and m_PartyDifT with the
/// filters, and m_Host with the player's nickname.
/// </summary>
public class PartyInfo
{
	public EnumDefine.GameModeT m_PartyType;
	public int m_PartyDifT;
	public string m_PartyName;
	public string m_Host;
	public string m_Password;
	public int m_ID;
	public int m_StageID;
	public PartyInfo() {}
}

/// <summary>
/// Lists joinable rooms with mode, difficulty and level dropdown filters. m_TotalPartyInfoList
/// holds every room received, and m_CurrentPartyInfoList holds the filtered subset that the grid
/// reads by index.
/// </summary>
public class PopupPartyJoinUI : MonoBehaviour
{
	/// <summary>
	/// OnEnable builds the dropdowns in this order; MAX is the count, so the loop covers Mode,
	/// Difficulty and Level.
	/// </summary>
	private enum CategortT
	{
		Mode,
		Difficulty,
		Level,
		MAX,
	}

	public UILabel m_LabelTitle;
	public UILabel m_LabelTitleS;
	public UILabel m_LabelRefresh;
	public UILabel m_LabelEntry;
	public UILabel m_LabelPasswordDesc;

	/// <summary>
	/// The filter fields start at their default enum value and change only when a dropdown
	/// selection matches a text name. The mode decides whether m_DungeonDifficultyCondition or
	/// m_DifficultyCondition is applied.
	/// </summary>
	EnumDefine.PartyRoomModeFilterT m_ModeCondition;
	EnumDefine.PartyRoomDifficultyFilterT m_DifficultyCondition;
	EnumDefine.PartyRoomLevelFilterT m_LevelCondition;
	EnumDefine.PartyDungeonRoomDifficultyFilterT m_DungeonDifficultyCondition;

	public UIPopupList m_UiPopUpModeList;
	public UIPopupList m_UiPopUpDifficultyList;
	public UIPopupList m_UiPopUpLevel;

	public Popup_RoomPasswordUI m_RoomPassword;

	public UIDraggablePanel2 m_DraggablePanel2;

	GameObject m_objPreviousPopup;

	List<PartyInfo> m_TotalPartyInfoList = new List<PartyInfo>();
	List<PartyInfo> m_CurrentPartyInfoList = new List<PartyInfo>();

	public EnumDefine.PartyJoinT m_CurrentJoinT;

	/// <summary>
	/// PushRefleshBtn sets m_IsReflesh and shows the wait window. Update then adds up deltaTime,
	/// and once 0.6 seconds have passed it hides the window and calls RefleshParty.
	/// </summary>
	float m_fRefleshTimer;
	bool m_IsReflesh;
	float RefleshTime = 0.6f;

	void Awake()
	{
		UIHelper.ResetUIPopupListContent(this.m_UiPopUpModeList);
		UIHelper.ResetUIPopupListContent(this.m_UiPopUpDifficultyList);
		UIHelper.ResetUIPopupListContent(this.m_UiPopUpLevel);

		UIHelper.ResetUILabelContent(this.m_LabelTitle);
		UIHelper.ResetUILabelContent(this.m_LabelTitleS);
		UIHelper.ResetUILabelContent(this.m_LabelRefresh);
		UIHelper.ResetUILabelContent(this.m_LabelEntry);
		UIHelper.ResetUILabelContent(this.m_LabelPasswordDesc);	
	}

	/// <summary>
	/// Every time the popup opens, it rebuilds the three dropdowns and starts a delayed refresh.
	/// </summary>
	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBack");

		for(int i = 0; i < (int)CategortT.MAX; ++i)
			CreatCategort((CategortT)i);

		PushRefleshBtn();
	}

	void OnDestroy()
	{
		m_RoomPassword = null;
		m_LabelTitle = null;
		m_LabelTitleS = null;
		m_LabelRefresh = null;
		m_LabelEntry = null;
		m_LabelPasswordDesc = null;
		m_objPreviousPopup = null;

		m_DraggablePanel2 = null;

		m_TotalPartyInfoList = null;

		m_UiPopUpModeList = null;
		m_UiPopUpDifficultyList = null;
		m_UiPopUpLevel = null;
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetContent(this.m_LabelTitle, 925);
		UIHelper.SetContent(this.m_LabelTitleS, 925);
		UIHelper.SetContent(this.m_LabelRefresh, 926);
		UIHelper.SetContent(this.m_LabelEntry, 738);
		UIHelper.SetContent(this.m_LabelPasswordDesc, 992);

	}

	/// <summary>
	/// In local test mode, builds five fake rooms directly into the total list without calling
	/// MakeRoomList. Otherwise it only sends the room-list request, and rooms are applied when
	/// RecvPartyList is called.
	/// </summary>
	void RefleshParty()
	{
		if (DebugForTestUI.IsLocalTest())
		{
			m_TotalPartyInfoList.Clear();
			for (int i = 0; i < 5; ++i)
			{
				PartyInfo PartyInfo = new PartyInfo();

				PartyInfo.m_ID = i;
				PartyInfo.m_Host = "Player" + i;
				PartyInfo.m_PartyName = i + " : ";
				PartyInfo.m_PartyType = EnumDefine.GameModeT.Min;
				PartyInfo.m_PartyDifT = 0;

				// The resulting test rooms are: 0 ADVENT with difficulty 5, 1 DAILY, 2 story with
				// difficulty 1, 3 RAID, 4 story with difficulty 0. Names look like "3 : RAID", and
				// stage IDs run from 1 to 5.
				if (i == 1)
					PartyInfo.m_PartyType = EnumDefine.GameModeT.DAILY;
				if (i == 2)
					PartyInfo.m_PartyDifT = 1;
				if (i == 0)
				{
					PartyInfo.m_PartyType = EnumDefine.GameModeT.ADVENT;
					PartyInfo.m_PartyDifT = 5;
				}
				if (i == 3)
					PartyInfo.m_PartyType = EnumDefine.GameModeT.RAID;

				PartyInfo.m_PartyName = PartyInfo.m_PartyName + PartyInfo.m_PartyType;
				PartyInfo.m_StageID = i + 1;
				m_TotalPartyInfoList.Add(PartyInfo);
			}
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_WaitRoomList();
		}

	}

	/// <summary>
	/// Shows the password popup if it is hidden, and hands it the room password and the action to
	/// run on entry.
	/// </summary>
	public void PassWordEntry(string strPass, System.Action makeParty)
	{
		if (!m_RoomPassword.gameObject.activeSelf)
			m_RoomPassword.gameObject.SetActive(true);
		m_RoomPassword.SetPassWord(strPass, makeParty);
	}
		
	public void PushRefleshBtn()
	{
		m_IsReflesh = true;
		UIHelper.ShowWaitWnd(true);
	}

	void Update()
	{
		if (m_IsReflesh)
		{
			m_fRefleshTimer += Time.deltaTime;

			// Using >= means a frame that overshoots 0.6 seconds still fires; the timer then
			// resets to 0 and discards the excess.
			if (m_fRefleshTimer >= RefleshTime)
			{
				m_fRefleshTimer = 0;
				m_IsReflesh = false;

				UIHelper.ShowWaitWnd(false);

				RefleshParty();
			}
		}
	}

	/// <summary>
	/// Adopts the caller's list object itself as the new total list, then refilters and redraws.
	/// </summary>
	public void RecvPartyList(List<PartyInfo> pi_list)
	{
		m_TotalPartyInfoList.Clear();
		m_TotalPartyInfoList = pi_list;
		MakeRoomList();
	}

	/// <summary>
	/// Passes resetPos as true only when at least one room passed the filters.
	/// </summary>
	public void RequestPartyListInfo()
	{
		if (m_CurrentPartyInfoList.Count > 0)
			SetDisplayInfo(true);
		else
			SetDisplayInfo(false);

	}

	private void SetDisplayInfo(bool resetPos)
	{
		List<PartyInfo> roomInfo = null;
		roomInfo = m_CurrentPartyInfoList;
		// RefreshGridItem is the per-item callback; the index it receives points into
		// m_CurrentPartyInfoList.
		m_DraggablePanel2.Init(roomInfo.Count, resetPos, RefreshGridItem);
	}

	/// <summary>
	/// Refresh GridItem delegate
	/// </summary>
	/// <param name="item">Grid item.</param>
	/// <param name="index">Element index.</param>
	public void RefreshGridItem(UIListItem item, int index)
	{
		List<PartyInfo> roomInfo = null;
		roomInfo = m_CurrentPartyInfoList;

		if (roomInfo.Count <= 0)
			return;

		item.Target.SetActive(true);

		PartyList_UnitUI unit = item.Target.GetComponent<PartyList_UnitUI>();

		unit.SetRoomID(roomInfo[index].m_ID);
		unit.SetPassWord(roomInfo[index].m_Password);
		unit.SetRoomName(roomInfo[index].m_PartyName);
		unit.SetHostName(roomInfo[index].m_Host);
		unit.SetGameType(roomInfo[index].m_PartyType);
		unit.SetStage(roomInfo[index].m_StageID);
		unit.SetDifT(roomInfo[index].m_PartyDifT);
		unit.SetPartyListScript(this);

		unit.SetRoomInfo();

	}

	public void SetPreviousPopup(GameObject gameObject)
	{
		m_objPreviousPopup = gameObject;
	}

	/// <summary>
	/// The previous popup is reactivated only for the LOBBY join type; otherwise this popup just
	/// closes.
	/// </summary>
	public void PushBack()
	{
		UIHelper.BackRemove();

		if (m_CurrentJoinT == EnumDefine.PartyJoinT.LOBBY)
			m_objPreviousPopup.SetActive(true);
		
		UIHelper.SetNodePickCoolTimeInStageSelectExUI();

		gameObject.SetActive(false);
	}

	/// <summary>
	/// Rebuilds one dropdown's items from text records, skipping IDs that have no text, and hooks
	/// up its selection handler. For the Daily, Raid and ADVENT modes, the difficulty dropdown uses
	/// 11 dungeon entries with OnDungeonDifficultSelect; for other modes it uses 4 entries with
	/// OnDifficultSelect.
	/// </summary>
	private void CreatCategort(CategortT categortT)
	{
		if (categortT == CategortT.Mode)
		{
			m_UiPopUpModeList.onSelectionChange = OnModeSelect;
			m_UiPopUpModeList.items.Clear();
			for (int i = 0; i < 5; ++i)
			{
				// Because entries with no text are skipped, a dropdown position need not equal the
				// enum value. The selection handlers therefore map a selection back by comparing
				// names, not positions.
				if (FileManager.findTextDataFromId(EnumDefine.PartyRoomModeFilterTID[(int)i]) == null)
					continue;

				m_UiPopUpModeList.items.Add(FileManager.findTextDataFromId(EnumDefine.PartyRoomModeFilterTID[(int)i]).name);
			}
		}
		else if (categortT == CategortT.Difficulty)
		{
			if (m_ModeCondition == EnumDefine.PartyRoomModeFilterT.Daily || m_ModeCondition == EnumDefine.PartyRoomModeFilterT.Raid || m_ModeCondition == EnumDefine.PartyRoomModeFilterT.ADVENT)
			{
				m_UiPopUpDifficultyList.onSelectionChange = OnDungeonDifficultSelect;

				m_UiPopUpDifficultyList.items.Clear();
				for (int i = 0; i < 11; ++i)
				{
					if (FileManager.findTextDataFromId(EnumDefine.PartyDungeonRoomModeFilterTID[(int)i]) == null)
						continue;

					m_UiPopUpDifficultyList.items.Add(FileManager.findTextDataFromId(EnumDefine.PartyDungeonRoomModeFilterTID[(int)i]).name);
				}
			}
			else
			{
				m_UiPopUpDifficultyList.onSelectionChange = OnDifficultSelect;

				m_UiPopUpDifficultyList.items.Clear();
				for (int i = 0; i < 4; ++i)
				{
					if (FileManager.findTextDataFromId(EnumDefine.PartyRoomDifficultyFilterTID[(int)i]) == null)
						continue;

					m_UiPopUpDifficultyList.items.Add(FileManager.findTextDataFromId(EnumDefine.PartyRoomDifficultyFilterTID[(int)i]).name);
				}
			}
		}
		else
		{
			m_UiPopUpLevel.onSelectionChange = OnLevelSelect;

			m_UiPopUpLevel.items.Clear();
			for (int i = 0; i < 2; ++i)
			{
				if (FileManager.findTextDataFromId(EnumDefine.PartyRoomLevelFilterTID[(int)i]) == null)
					continue;

				m_UiPopUpLevel.items.Add(FileManager.findTextDataFromId(EnumDefine.PartyRoomLevelFilterTID[(int)i]).name);
			}
		}
	}

	/// <summary>
	/// Finds the mode whose text name equals the selection; if none matches, m_ModeCondition keeps
	/// its value. It filters first and then rebuilds the difficulty dropdown, so this filter pass
	/// still uses the previous difficulty choice.
	/// </summary>
	private void OnModeSelect(string mode)
	{
		for (int i = 0; i < 5; ++i)
		{
			if (FileManager.findTextDataFromId(EnumDefine.PartyRoomModeFilterTID[(int)i]) == null)
				continue;

			if (FileManager.findTextDataFromId(EnumDefine.PartyRoomModeFilterTID[(int)i]).name == mode)
			{
				m_ModeCondition = (EnumDefine.PartyRoomModeFilterT)i;
				break;
			}
		}
		
		MakeRoomList();
		CreatCategort(CategortT.Difficulty);
	}

	private void OnDifficultSelect(string Difficult)
	{
		for (int i = 0; i < 4; ++i)
		{
			if (FileManager.findTextDataFromId(EnumDefine.PartyRoomDifficultyFilterTID[(int)i]) == null)
				continue;

			if (FileManager.findTextDataFromId(EnumDefine.PartyRoomDifficultyFilterTID[(int)i]).name == Difficult)
			{
				m_DifficultyCondition = (EnumDefine.PartyRoomDifficultyFilterT)i;
				break;
			}
		}

		MakeRoomList();
	}

	private void OnDungeonDifficultSelect(string Difficult)
	{
		// The loop bound is GeneralDefine.m_SpecialDungeonMaxLevel, so entries at or beyond that
		// index are not matched here.
		for (int i = 0; i < GeneralDefine.m_SpecialDungeonMaxLevel; ++i)
		{
			if (FileManager.findTextDataFromId(EnumDefine.PartyDungeonRoomModeFilterTID[(int)i]) == null)
				continue;

			if (FileManager.findTextDataFromId(EnumDefine.PartyDungeonRoomModeFilterTID[(int)i]).name == Difficult)
			{
				m_DungeonDifficultyCondition = (EnumDefine.PartyDungeonRoomDifficultyFilterT)i;
				break;
			}
		}

		MakeRoomList();
	}

	private void OnLevelSelect(string Level)
	{
		for (int i = 0; i < 2; ++i)
		{
			if (FileManager.findTextDataFromId(EnumDefine.PartyRoomLevelFilterTID[(int)i]) == null)
				continue;

			if (FileManager.findTextDataFromId(EnumDefine.PartyRoomLevelFilterTID[(int)i]).name == Level)
			{
				m_LevelCondition = (EnumDefine.PartyRoomLevelFilterT)i;
				break;
			}
		}

		MakeRoomList();
	}

	/// <summary>
	/// Rebuilds the filtered list from the total list, then redraws. A room is dropped if its host
	/// equals the player's nickname, if a mode filter other than Min is set and the room's mode
	/// differs, or if the difficulty filter that applies to the mode is set and differs.
	/// </summary>
	private void MakeRoomList()
	{
		m_CurrentPartyInfoList.Clear();

		for(int i = 0; i < m_TotalPartyInfoList.Count; ++i)
		{
			PartyInfo info = m_TotalPartyInfoList[i];

			if (m_TotalPartyInfoList[i].m_Host == PlayerDataManager.GetNickName())
				continue;

			if (m_ModeCondition != EnumDefine.PartyRoomModeFilterT.Min && info.m_PartyType != ConvetGameMode(m_ModeCondition))
			    continue;

			if (m_ModeCondition == EnumDefine.PartyRoomModeFilterT.Daily || m_ModeCondition == EnumDefine.PartyRoomModeFilterT.Raid || m_ModeCondition == EnumDefine.PartyRoomModeFilterT.ADVENT)
			{
				// The dungeon filter value is offset by one: a filter value of 3 keeps rooms with
				// m_PartyDifT 2, and Min keeps all difficulties.
				if (m_DungeonDifficultyCondition != EnumDefine.PartyDungeonRoomDifficultyFilterT.Min && info.m_PartyDifT != ((int)m_DungeonDifficultyCondition - 1))
					continue;
			}
			else
			{
				// Story difficulty goes through ConvetGameDifT and is compared as an int. For
				// example, Hero becomes StageDifT.NORMAL.
				if (m_DifficultyCondition != EnumDefine.PartyRoomDifficultyFilterT.Min && info.m_PartyDifT != (int)ConvetGameDifT(m_DifficultyCondition))
					continue;
			}



			if (m_LevelCondition == EnumDefine.PartyRoomLevelFilterT.Ascending)
			{
			}
			else if (m_LevelCondition == EnumDefine.PartyRoomLevelFilterT.Min)
			{
			}
			m_CurrentPartyInfoList.Add(info);
		}

		RequestPartyListInfo();
	}

	public void SetPartyJoinType(EnumDefine.PartyJoinT joinT)
	{
		m_CurrentJoinT = joinT;
	}

	/// <summary>
	/// Sets the mode dropdown to the text name for the given game mode; None selects the Min entry
	/// of the filter. For any other mode, modeTxt stays the fresh TextData created above.
	/// </summary>
	public void SetCategory(EnumDefine.GameModeT category)
	{
		TextData modeTxt = new TextData();

		if (category == EnumDefine.GameModeT.ADVENT)
			modeTxt = FileManager.findTextDataFromId(EnumDefine.PartyRoomModeFilterTID[(int)EnumDefine.PartyRoomModeFilterT.ADVENT]);
		else if (category == EnumDefine.GameModeT.RAID)
			modeTxt = FileManager.findTextDataFromId(EnumDefine.PartyRoomModeFilterTID[(int)EnumDefine.PartyRoomModeFilterT.Raid]);
		else if (category == EnumDefine.GameModeT.Min)
			modeTxt = FileManager.findTextDataFromId(EnumDefine.PartyRoomModeFilterTID[(int)EnumDefine.PartyRoomModeFilterT.Stage]);
		else if (category == EnumDefine.GameModeT.DAILY)
			modeTxt = FileManager.findTextDataFromId(EnumDefine.PartyRoomModeFilterTID[(int)EnumDefine.PartyRoomModeFilterT.Daily]);
		else if (category == EnumDefine.GameModeT.None)
			modeTxt = FileManager.findTextDataFromId(EnumDefine.PartyRoomModeFilterTID[(int)EnumDefine.PartyRoomModeFilterT.Min]);

		m_UiPopUpModeList.value = modeTxt.name;
	}

	/// <summary>
	/// Sets the difficulty dropdown to the Min entry of whichever text table matches the current
	/// mode.
	/// </summary>
	public void ResetdifT()
	{
		TextData difTxt = new TextData();

		if (m_ModeCondition == EnumDefine.PartyRoomModeFilterT.Daily || m_ModeCondition == EnumDefine.PartyRoomModeFilterT.Raid || m_ModeCondition == EnumDefine.PartyRoomModeFilterT.ADVENT)
			difTxt = FileManager.findTextDataFromId(EnumDefine.PartyDungeonRoomModeFilterTID[(int)EnumDefine.PartyDungeonRoomDifficultyFilterT.Min]);
		else
			difTxt = FileManager.findTextDataFromId(EnumDefine.PartyRoomDifficultyFilterTID[(int)EnumDefine.PartyRoomDifficultyFilterT.Min]);

		m_UiPopUpDifficultyList.value = difTxt.name;
	}


	/// <summary>
	/// Maps Nomal to StageDifT.Min, Hero to NORMAL and Lesend to HARD; any other filter value gives
	/// None.
	/// </summary>
	EnumDefine.StageDifT ConvetGameDifT(EnumDefine.PartyRoomDifficultyFilterT dift)
	{
		if (dift == EnumDefine.PartyRoomDifficultyFilterT.Nomal)
			return EnumDefine.StageDifT.Min;
		else if (dift == EnumDefine.PartyRoomDifficultyFilterT.Hero)
			return EnumDefine.StageDifT.NORMAL;
		else if (dift == EnumDefine.PartyRoomDifficultyFilterT.Lesend)
			return EnumDefine.StageDifT.HARD;

		return EnumDefine.StageDifT.None;
	}

	/// <summary>
	/// The Stage filter maps to GameModeT.Min, because story stages use Min as their mode. Min and
	/// any other filter value give None, but MakeRoomList calls this only when the filter is not
	/// Min.
	/// </summary>
	EnumDefine.GameModeT ConvetGameMode(EnumDefine.PartyRoomModeFilterT mode)
	{
		if (mode == EnumDefine.PartyRoomModeFilterT.ADVENT)
			return EnumDefine.GameModeT.ADVENT;
		else if (mode == EnumDefine.PartyRoomModeFilterT.Raid)
			return EnumDefine.GameModeT.RAID;
		else if (mode == EnumDefine.PartyRoomModeFilterT.Daily)
			return EnumDefine.GameModeT.DAILY;
		else if (mode == EnumDefine.PartyRoomModeFilterT.Stage)
			return EnumDefine.GameModeT.Min;
		else
			return EnumDefine.GameModeT.None;
	}

	/// <summary>
	/// Moves from the room list into the wait room. It does nothing if the wait-room object is not
	/// found. It branches on the player's stored game mode, not on stageID: story mode sets up the
	/// lobby wait room, while RAID and other dungeon modes set up the dungeon wait room through
	/// RaidModeUI. This popup is then hidden.
	/// </summary>
	public void RecvMakeRoom(int stageID)
	{
		GameObject wwr = UIHelper.GetWaitRoom_PartyUI();
		if (wwr != null)
		{
			wwr.SetActive(true);

			WaitRoom_PartyUI Component = wwr.GetComponent<WaitRoom_PartyUI>();

            // goLobby is used without a null check, so the object named "_LobbyScene" must exist.
            // A missing stage-select panel is allowed and is only skipped.
            GameObject goLobby = GameObject.Find("_LobbyScene");
            Transform trStageSelect = GameObject.Find("UI Root/Camera").transform.FindChild("PF_SelectStageExUI");
            GameObject objStageSelect = trStageSelect != null ? trStageSelect.gameObject : null;

			LobbyScene lobbyScript = goLobby.GetComponent<LobbyScene>();


			GameObject raidUI = lobbyScript.GetRaidUI();

			// Resets RaidModeUI's game mode to None before either branch configures the room.
			RaidModeUI.SetGameModeT(EnumDefine.GameModeT.None);

			if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.Min)
			{
				// In story mode, a visible raid UI is closed, and the lobby map replaces the raid
				// map before the player attends the room.
				if (raidUI.activeSelf)
				{
					raidUI.SetActive(false);
					lobbyScript.m_LobbyMap.SetActive(true);
					lobbyScript.m_RaidMap.SetActive(false);
				}

				Component.AttendRoom();
				Component.SetStageID(stageID, true);
				goLobby.SendMessage("SetBaseCamRef");

				if (objStageSelect != null)
					objStageSelect.SetActive(false);
			}
				
			else if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.RAID)
			{
				// dungeon
				if (objStageSelect != null)
				{
					if (objStageSelect.activeSelf)
					{
						// The stage-select panel's own back handler closes it before the dungeon
						// process starts; the wait room is activated again after these two calls.
						objStageSelect.SendMessage("PushBackBtn");
						lobbyScript.PushSpecialDungeonProcess(stageID, PlayerDataManager.GetGameModeT(), false);

						Component.gameObject.SetActive(true);
					}
				}


                raidUI.GetComponent<RaidModeUI>().SetDungeon(PlayerDataManager.GetGameModeT(), stageID, false);

				Component.AttendRoom_Raid();
				Component.SetStageID_Raid(stageID);

				raidUI.SendMessage("EnableWaitRoomUI");
			}
			else
			{
				// dungeon
				if (objStageSelect != null)
				{
					if (objStageSelect.activeSelf)
					{
						objStageSelect.SendMessage("PushBackBtn");
						lobbyScript.PushSpecialDungeonProcess(stageID, PlayerDataManager.GetGameModeT(), false);

						Component.gameObject.SetActive(true);
					}
				}


                raidUI.GetComponent<RaidModeUI>().SetDungeon(PlayerDataManager.GetGameModeT(), stageID, false);

				Component.AttendRoom_SpecialDungeon(PlayerDataManager.GetGameModeT());
				Component.SetStageID_SpecialDungeon(stageID, PlayerDataManager.GetGameModeT());

				raidUI.SendMessage("EnableWaitRoomUI");
			}
			UIHelper.SetNodePickCoolTimeInStageSelectExUI();
			gameObject.SetActive(false);
		}
	}
}

/// <summary>
/// Creates a room: it shows target info, takes a room name and password, validates both, stores
/// them in PlayerDataManager, and runs the action given to MakeRoom.
/// </summary>
public class PopupPartyRecruitUI : MonoBehaviour
{
	GameObject m_objPreviousPopup;
	public UIInput m_InputRoomName;
	public UIInput m_InputPassWord;
	public UILabel m_LabelChapter;
	public UILabel m_LabelStage;
	public UILabel m_LabelGuideLv;
	public UILabel m_LabelPassWordDesc;
	public UILabel m_LabelPasswordDesc;
	public UILabel m_LabelNeedRoomName;
	public UILabel m_LabelRandRoomName;
	public UILabel m_LabelConfirm;
	public UILabel m_LabelCancel;
	public GameObject m_objStageNumber;


	int m_SelectedStageID;
	EnumDefine.GameModeT m_GameModeT;
	string m_strPassword;
	/// <summary>
	/// Set by MakeRoom. PushOK invokes it without a null check, so MakeRoom must be called before
	/// the confirm button is pressed.
	/// </summary>
	System.Action m_ActionMakeRoom;

	void Awake()
	{
		UIHelper.ResetUILabelContent(this.m_LabelChapter);
		UIHelper.ResetUILabelContent(this.m_LabelStage);
		UIHelper.ResetUILabelContent(this.m_LabelGuideLv);
		UIHelper.ResetUILabelContent(this.m_LabelPassWordDesc);
		UIHelper.ResetUILabelContent(this.m_LabelPasswordDesc);
		UIHelper.ResetUILabelContent(this.m_LabelNeedRoomName);
		UIHelper.ResetUILabelContent(this.m_LabelRandRoomName);
		UIHelper.ResetUILabelContent(this.m_LabelConfirm);
		UIHelper.ResetUILabelContent(this.m_LabelCancel);

		UIHelper.SetLabelContent(this.gameObject, "StageName/Label_StageName", string.Empty);
	}
		
	/// <summary>
	/// Clears both inputs on every open, so the previous name and password do not carry over.
	/// </summary>
	protected void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCancel");

		m_InputRoomName.value = string.Empty;
		m_InputPassWord.value = string.Empty;
	}
	// Use this for initialization
	void Start()
	{
		SetLocalize();
	}

	void SetLocalize()
	{
		UIHelper.SetLabelContent(this.m_LabelNeedRoomName, 780, false);
		UIHelper.SetLabelContent(this.m_LabelRandRoomName, 780, true);
		UIHelper.SetLabelContent(this.m_LabelConfirm, 781, false);
		UIHelper.SetLabelContent(this.m_LabelCancel, 781, true);
		UIHelper.SetLabelContent(this.m_LabelPasswordDesc, 950, false);
	}

	protected void OnDestroy()
	{
		m_LabelPasswordDesc = null;
		m_LabelNeedRoomName = null;
		m_LabelRandRoomName = null;
		m_LabelConfirm = null;
		m_LabelCancel = null;

		m_objPreviousPopup = null;
		m_objStageNumber = null;
		m_LabelGuideLv = null;
		m_LabelChapter = null;
		m_LabelStage = null;
		m_InputPassWord = null;
		m_InputRoomName = null;
		m_LabelPassWordDesc = null;
	}
	/// <summary>
	/// Works like the invite popup's SetInfo but without the difficulty or mode label. Story and
	/// raid use text 1 as the level prefix, while advent and daily switch to text 790.
	/// </summary>
	public void SetInfo(int stageId, EnumDefine.GameModeT modeT)
	{
		m_GameModeT = modeT;
		m_SelectedStageID = stageId;

		string strLevel = string.Empty;
		int nameID = -1;
		TextData lvData = FileManager.findTextDataFromId(1);

		if (modeT == EnumDefine.GameModeT.Min)
		{
			StageData stageData = FileManager.findStageDataFromId(stageId, true);

			m_objStageNumber.SetActive(true);

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
			nameID = stageData.NameID;
			strLevel = stageData.Level.ToString();

			m_LabelChapter.text = stageData.Chapter.ToString();
			m_LabelStage.text = stageData.Stage.ToString();

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();

		}
		else if (modeT == EnumDefine.GameModeT.RAID)
		{
			RaidData raidData = FileManager.findRaidDataFromId(stageId);

			m_objStageNumber.SetActive(false);

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
			nameID = raidData.NameID;
			strLevel = raidData.Level.ToString();
		}
		else if (modeT == EnumDefine.GameModeT.ADVENT)
		{
			AdventData advData = FileManager.findAdventDataFromId(stageId);

			m_objStageNumber.SetActive(false);

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
			nameID = advData.NameID;
			strLevel = advData.Level.ToString();

			lvData = FileManager.findTextDataFromId(790);
		}
		else if (modeT == EnumDefine.GameModeT.DAILY)
		{
			DailyDungeonData dairyData = FileManager.findDailyDungeonDataFromId(stageId);

			m_objStageNumber.SetActive(false);

			m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
			nameID = dairyData.NameID;
			strLevel = dairyData.Level.ToString();

			lvData = FileManager.findTextDataFromId(790);
		}
		UIHelper.SetLabelContent(this.gameObject, "StageName/Label_StageName", nameID);


		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", lvData.name, " Lv.", strLevel);
		m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
	}

	public void SetPreviousPopup(GameObject objPopup)
	{
		m_objPreviousPopup = objPopup;
	}

	public void SetGameMode(EnumDefine.GameModeT gamemode)
	{
		m_GameModeT = gamemode;
	}

	/// <summary>
	/// Replaces the password label with one '*' per character of the input value, so "abcd" shows
	/// "****". The input value itself is unchanged.
	/// </summary>
	public void StarOutPut()
	{
		m_InputPassWord.label.text = string.Empty;
		m_strPassword = string.Empty;

		for (int i = 0; i < m_InputPassWord.value.Length; i++)
			m_strPassword += "*";

		m_InputPassWord.label.text = m_strPassword;
	}

	/// <summary>
	/// Checks run in this order: pick a random name if none was typed, run the name check, run the
	/// length check, store the name, run the password check, then store the password. Any failure
	/// shows a popup and returns before the action runs.
	/// </summary>
	public void PushOK()
	{
		string roomName = string.Empty;
		if (m_InputRoomName.value == null || m_InputRoomName.value == string.Empty)
		{
			// Random.Range with int arguments excludes the upper bound, so the index runs from 0
			// to Length-1. The entry is a text ID, and its name becomes the room name.
			int ranName = EnumDefine.m_RendRoomName[Random.Range(0, EnumDefine.m_RendRoomName.Length)];
			TextData joinName = FileManager.findTextDataFromId(ranName);
			roomName = joinName.name;
		}
		else
		{
			roomName = m_InputRoomName.value;
		}

		// A non-empty string from NoRegistNick_Check is treated as the error detail and shown with
		// text 418. The random name is checked this way too.
		if (FileManager.NoRegistNick_Check(roomName) != string.Empty)
		{
			int iTextID = 418;
			string err = FileManager.NoRegistNick_Check(roomName);
			UIHelper.PopupUI_SmallOk(iTextID, null, err);
			return;
		}

		// Only typed names are length-checked, because an empty input skips this. A one-character
		// name such as "a" is rejected with text 417, and two or more characters pass.
		if (m_InputRoomName.value.Length > 0)
		{
			if (m_InputRoomName.value.Length < 2)
			{
				int iTextID = 417;
				UIHelper.PopupUI_SmallOk(iTextID);
				return;
			}
		}

		PlayerDataManager.SetRoomName(roomName);

		if (m_InputPassWord.value == null)
		{
			PlayerDataManager.SetPassword(string.Empty);
		}
		else
		{
			// The password goes through the same check as the room name, and an empty password
			// string is checked too.
			if (FileManager.NoRegistNick_Check(m_InputPassWord.value) != string.Empty)
			{
				int iTextID = 418;
				string err = FileManager.NoRegistNick_Check(m_InputPassWord.value);
				UIHelper.PopupUI_SmallOk(iTextID, null, err);
				return;
			}

			PlayerDataManager.SetPassword(m_InputPassWord.value);
			
		}
		
        // The room action runs before this popup hides.
        m_ActionMakeRoom();
		gameObject.SetActive(false);
	}

	public void PushCancel()
	{
		UIHelper.BackRemove();

		m_objPreviousPopup.SetActive(true);
		gameObject.SetActive(false);
	}

	public void MakeRoom(System.Action PushMakeRoomBtn)
	{
		m_ActionMakeRoom = PushMakeRoomBtn;
	}
}

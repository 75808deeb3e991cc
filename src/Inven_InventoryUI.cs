/*
 * Shows the player's items for one item group at a time in a grid of pooled cells, with tabs that
 * choose the group and a display mode that decides which tabs are shown or enabled and which items
 * pass. Two popup lists pick a filter index and a sort kind, and both indices feed the rebuild.
 * SetListInfo and SetListInfoRefresh only raise flags, and Update later runs Apply_SetListInfo to
 * fill the cells by message, blank the spare cells, update the count label, sort and reposition.
 * Selling and slot expansion go through confirmation popups, then either a local-test path that
 * calls RecvSellItem or RecvIvenExtend directly or an HTTP request. SetArrangeInvenT moves the
 * object into a raised overlay in arrange mode and saves the tab and display state, which
 * PushCloseBtnInPopup restores.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//-----------------------------------------------------------
// Inven - Inven_InventoryUI
//-----------------------------------------------------------
public class Inven_InventoryUI : MonoBehaviour {

	/// <summary>
	/// Values are used through (int) casts as indices into m_TabBtn, m_LabelTab, m_TabActive,
	/// m_TabDeactive and m_TabNewMark, so those arrays need at least five entries in this order.
	/// Min and PARTS are both 0, and Max (5) is the loop bound in ChangeInvenT.
	/// </summary>
	public enum InvenT
	{
		None = -1,
		Min = 0 ,
		PARTS 	    = (0),
		INSTANCE,
		RUNE,
		COSTUME,
		PET,
		Max ,
	}
	/// <summary>
	/// SetDisplayT chooses the visible tabs from this value, and Apply_SetListInfo uses it to
	/// choose the enabled tabs and the per-mode item rules. Values without a branch there, such as
	/// PETSUMMON_LIST, leave the tab enable states unchanged and apply no mode-specific item rule.
	/// </summary>
	public enum DisplayT {

		None = -1 ,
		Min	 = 0 ,
		GENERAL         = (1),
		RANKUP          = (2),
		LVGROWTH        = (3),
		EVOLUTION       = (4),
		SUBPARTS        = (5),
		RUNE			= (6),
		RUNESYNTHESIS	= (7),
		TRAIN			= (8),
		PET				= (9),	//펫스킬.레벨순.등급순 소팅
		PETLVGROWTH		= (10),	//레벨업 정렬,마석을 뺸다
		PETSUMMON_LIST	= (11),	//펫 소환에서 리스트만 보이는 우리의 인벤. 펫인벤의 카피.
		MATERIAL_FOR_PETSUMMON = (12),	//펫 소환에서 펫소환용 재료 인벤.
		LIMIT_BREAK		= (13),
		Max ,
	}

	public UIPanel					m_TopPanel = null;
	public UIPanel					m_ScrollPanel = null;
	public UIPanel					m_FilterPanel = null;
	public UIPanel					m_SelectSelPopupPanel = null;
	public GameObject				m_CloseBtnObj = null;
	public GameObject				m_BackBGObj = null;
	public BoxCollider				m_BoxCollider = null;
	public UIButton[]				m_TabBtn = null;
	public UILabel[]				m_LabelTab = null;
	public GameObject[]				m_TabActive = null;
	public GameObject[]				m_TabDeactive = null;
	public GameObject[]				m_TabNewMark = null;
	/// <summary>
	/// Starts as None so that the ChangeInvenT(InvenT.Min) call in Awake passes the same-type guard
	/// and runs in full.
	/// </summary>
	private InvenT					m_InvenT = InvenT.None;
	private DisplayT				m_DisplayT;
	/// <summary>
	/// The backup pair is written by SetArrangeInvenT and read back by PushCloseBtnInPopup to
	/// return to the lobby tab and mode.
	/// </summary>
	private DisplayT				m_BackupDisplayT = DisplayT.None;
	private InvenT					m_BackupInvenT = InvenT.None;
	/// <summary>
	/// The position and the four panel depths are captured once in Awake. They are the base for the
	/// overlay offsets in SetArrangeInvenT and the values restored on close.
	/// </summary>
	private Vector3                 m_OriginalLocalPos;
	private int                     m_OriginalTopPanelDepth;
	private int                     m_ScrollPanelDepth;
	private int                     m_FilterPanelDepth;
	private int                     m_SelectSelPopupPanelDepth;
	/// <summary>
	/// True while the overlay opened by SetArrangeInvenT is showing. SetDisplayT and
	/// Apply_SetListInfo use it to switch between the two tab layouts.
	/// </summary>
	private bool                    m_IsArrangeMode = false;

	public UILabel              m_LabelSortBtn = null;
	public GameObject			m_SortSpritAscendingObj = null;
	public GameObject			m_SortSpritDescendingObj = null;

	public GameObject			m_objSelectSellConfirm = null;
	public UIButton				m_SelectSellBtn = null;

	/// <summary>
	/// Index into the current group's filter list. 0 matches no narrowing branch in
	/// Apply_SetListInfo, so it shows the whole group, and RefreshFilter resets it to 0 on every
	/// tab change.
	/// </summary>
	private int					m_CurFilterT;
	/// <summary>
	/// Index into the current group's sort list, passed to UIGridEx.ChangeSortKind together with
	/// m_InvenT.
	/// </summary>
	private int					m_CurSortT;

	/// <summary>
	/// Cell template loaded in Awake. It is cloned when the grid has fewer children than needed or
	/// when slots are added.
	/// </summary>
	private GameObject          m_Item = null ;
	public GameObject           m_GridObj = null ;
	public UIScrollView         m_ScrollView = null ;

	public UIPopupList			m_UiPopUpPartsList = null;
	public UIPopupList			m_UiPopUpGradeList = null;
	public GameObject			m_GeneralInvenDspObj = null;
	public GameObject			m_CostumeInvenDspObj = null;

	public UILabel              m_LabelInvenSize = null;
	public UILabel              m_LabelSelectSell = null;

	public UILabel              m_LabelSelectSellOK = null;
	public UILabel				m_LabelSelectSellCancel = null;
	public UILabel              m_LabelCostumeInvenSize = null;

	private bool                m_BackupIsActive = false;

	/// <summary>
	/// The three reserve flags defer work to Update, so several requests in one frame cause one
	/// rebuild.
	/// </summary>
	private bool                m_bReserveResetPostion = false;
	private bool                m_bReserveSetListInfoRefresh = false;
	private bool                m_bReserveSetListInfo = false;

	/// <summary>
	/// Reference item for the comparison modes. It is left out of the list, and RANKUP,
	/// LIMIT_BREAK, EVOLUTION, LVGROWTH and TRAIN read its attribute, grade, level, parts type or
	/// skill type, so it has to be set before those modes rebuild.
	/// </summary>
	private _BaseItem			m_IgnoreItemInList = null;
	/// <summary>
	/// The cell holding this item gets SetSelectedActive(true) during a rebuild. GENERAL mode and
	/// AllUnitSelectMarkRelease clear it.
	/// </summary>
	private _BaseItem			m_SelectedItemInList = null;


	public void SetIgnoreItemInList(_BaseItem item)
	{
		m_IgnoreItemInList = item;
	}
	public void ResetIgnoreItemInList()
	{
		m_IgnoreItemInList = null;
	}

	public void SetSelectedItemInList(_BaseItem item)
	{
		m_SelectedItemInList = item;
	}
	public void ResetSelectedItemInList()
	{
		m_SelectedItemInList = null;
	}

	//-----------------------------------------------------------
	public DisplayT GetDisplayT()
	{
		return m_DisplayT;
	}
	//-----------------------------------------------------------
	public bool IsArrangeMode()
	{
		return m_IsArrangeMode;
	}
	//-----------------------------------------------------------
	void Awake() {

		// Clears popup and label content here. Start fills the labels later with text ids.
		UIHelper.ResetUIPopupListContent(m_UiPopUpPartsList);
		UIHelper.ResetUIPopupListContent(m_UiPopUpGradeList);

		UIHelper.ResetUILabelContentArray(m_LabelTab);
		UIHelper.ResetUILabelContent(m_LabelInvenSize);
		UIHelper.ResetUILabelContent(m_LabelSelectSell);
		UIHelper.ResetUILabelContent(m_LabelSelectSellOK);
		UIHelper.ResetUILabelContent(m_LabelSelectSellCancel);
		UIHelper.ResetUILabelContent(m_LabelCostumeInvenSize);
		// Depths and the position are read before any overlay offset is applied, so they hold the
		// lobby layout.
		m_Item = UIManager.LoadOriginalPrefab(UIManager.ResPFT.Min) ;

		m_OriginalLocalPos = transform.localPosition;
		m_OriginalTopPanelDepth = m_TopPanel.depth;
		m_ScrollPanelDepth = m_ScrollPanel.depth;
		m_FilterPanelDepth = m_FilterPanel.depth;
		m_SelectSelPopupPanelDepth = m_SelectSelPopupPanel.depth;

		m_CloseBtnObj.SetActive(false);
		m_BackBGObj.SetActive(false);
		m_BoxCollider.enabled = false;

		// The display mode is set before ChangeInvenT, because ChangeInvenT ends with
		// SetListInfo(m_DisplayT) and so builds the first list in GENERAL mode.
		SetDisplayT(DisplayT.GENERAL);
		m_CurFilterT = -1;
		m_CurSortT = -1;

		m_IsArrangeMode = false;

		// InvenT.Min is 0, so this opens the PARTS tab. DisableNewMark inside it does nothing yet
		// because m_InvenT is still None. The list is only built on the next Update.
		ChangeInvenT(InvenT.Min);	// 장비장착정보를 위해 일단호출해 둔다.

		// NewMark
		for(int i = 0; i < m_TabNewMark.Length; i++)
		{
			// Tab new marks start hidden, and CheckNewMark turns them on when a group has flagged
			// items.
			m_TabNewMark[i].SetActive(false);
		}
	}

	/// <summary>
	/// Stores the mode and shows or hides the five tab buttons, whose indices follow InvenT: 0
	/// PARTS, 1 INSTANCE, 2 RUNE, 3 COSTUME, 4 PET. For example, PETLVGROWTH in the lobby shows
	/// only INSTANCE and PET, and any mode without a branch shows PARTS, INSTANCE and RUNE.
	/// </summary>
	private void SetDisplayT(DisplayT type)
	{
		m_DisplayT = type;

		if(m_IsArrangeMode)		// 필드에 입장해있는 상황 - 장착 인벤
		{
			// In arrange mode PET shows tabs 1 to 4, and every other mode shows tabs 0 to 3.
			if(m_DisplayT == DisplayT.PET)
			{
				m_TabBtn[0].gameObject.SetActive(false);
				m_TabBtn[1].gameObject.SetActive(true);
				m_TabBtn[2].gameObject.SetActive(true);
				m_TabBtn[3].gameObject.SetActive(true);
				m_TabBtn[4].gameObject.SetActive(true);
			}
			else
			{
				m_TabBtn[0].gameObject.SetActive(true);
				m_TabBtn[1].gameObject.SetActive(true);
				m_TabBtn[2].gameObject.SetActive(true);
				m_TabBtn[3].gameObject.SetActive(true);
				m_TabBtn[4].gameObject.SetActive(false);
			}
		}
		else					// 로비에 입장해있는 상황 - 일반(Tab시스템) 인벤 
		{
			if(m_DisplayT == DisplayT.LVGROWTH || m_DisplayT == DisplayT.EVOLUTION)
			{
				m_TabBtn[0].gameObject.SetActive(true);
				m_TabBtn[1].gameObject.SetActive(true);
				m_TabBtn[2].gameObject.SetActive(true);
				m_TabBtn[3].gameObject.SetActive(true);
				m_TabBtn[4].gameObject.SetActive(false);
			}			
			else if(m_DisplayT == DisplayT.PET)
			{
				m_TabBtn[0].gameObject.SetActive(false);
				m_TabBtn[1].gameObject.SetActive(false);
				m_TabBtn[2].gameObject.SetActive(false);
				m_TabBtn[3].gameObject.SetActive(false);
				m_TabBtn[4].gameObject.SetActive(true);
			}
			else if(m_DisplayT == DisplayT.PETLVGROWTH)
			{
				m_TabBtn[0].gameObject.SetActive(false);
				m_TabBtn[1].gameObject.SetActive(true);
				m_TabBtn[2].gameObject.SetActive(false);
				m_TabBtn[3].gameObject.SetActive(false);
				m_TabBtn[4].gameObject.SetActive(true);
			}
			else
			{
				m_TabBtn[0].gameObject.SetActive(true);
				m_TabBtn[1].gameObject.SetActive(true);
				m_TabBtn[2].gameObject.SetActive(true);
				m_TabBtn[3].gameObject.SetActive(false);
				m_TabBtn[4].gameObject.SetActive(false);
			}
		}
	}

	//-----------------------------------------------------------
	void OnDestroy() {
		// Drops references on destruction. The array loops read .Length, so these arrays must
		// still be assigned at this point.
		m_TopPanel = null;
		m_ScrollPanel = null;
		m_FilterPanel = null;
		m_SelectSelPopupPanel = null;
		m_CloseBtnObj = null ;
		m_BackBGObj = null ;
		m_BoxCollider = null ;
		for (int i = 0; i < m_TabBtn.Length; i++)
		{
			m_TabBtn[i] = null;
		}
		m_TabBtn = null ;
		for (int i = 0; i < m_LabelTab.Length; i++)
		{
			m_LabelTab[i] = null;
		}
		m_LabelTab = null ;
		for (int i = 0; i < m_TabActive.Length; i++)
		{
			m_TabActive[i] = null;
		}
		m_TabActive = null ;
		for (int i = 0; i < m_TabDeactive.Length; i++)
		{
			m_TabDeactive[i] = null;
		}
		m_TabDeactive = null ;
		for (int i = 0; i < m_TabNewMark.Length; i++)
		{
			m_TabNewMark[i] = null;
		}
		m_TabNewMark = null;
		m_SelectSellBtn = null;

		m_Item = null ;
		m_GridObj = null ;
		m_ScrollView = null ;
		m_UiPopUpPartsList = null ;
		m_UiPopUpGradeList = null ;
		m_GeneralInvenDspObj = null;
		m_CostumeInvenDspObj = null;
		m_LabelInvenSize = null ;
		m_IgnoreItemInList = null ;
		m_SelectedItemInList = null;
		m_LabelSelectSell = null ;
		m_LabelSelectSellOK = null;
		m_LabelSelectSellCancel = null ;
		m_objSelectSellConfirm = null ;
		m_LabelSortBtn = null ;
		m_SortSpritAscendingObj = null ;
		m_SortSpritAscendingObj = null ;
	}

	void OnEnable() {
		// Defers a scroll reset, a sort kind and a grid reposition to the next Update.
		m_bReserveResetPostion = true;
	}

	void OnDisable() {
		// Leaving the object inactive while the sell confirm bar is up exits sell mode, which also
		// clears PlayerDataManager's sell list.
		if(m_objSelectSellConfirm.activeSelf)
		{
			SetSelectSellMode(false) ;
		}
	}

	void Start() {
		// Set Content
		UIHelper.SetContent(m_LabelTab[0], 245, false);
		UIHelper.SetContent(m_LabelTab[1], 5044, false);
		UIHelper.SetContent(m_LabelTab[2], 5000, false);
		UIHelper.SetContent(m_LabelTab[3], 559, true);		// 코스튬
		UIHelper.SetContent(m_LabelTab[4], 5377, false);	// 펫

		UIHelper.SetLabelContent(m_LabelSelectSell, 778, false);
		UIHelper.SetLabelContent(m_LabelSelectSellOK, 726, false);
		UIHelper.SetLabelContent(m_LabelSelectSellCancel, 301, true);

		// Sort
		UIHelper.SetContent(m_LabelSortBtn, 5464, false);
		// The arrow shown follows the shared reverse-sort flag: false shows the descending sprite
		// and true the ascending one. PushSortBtn keeps them in step afterwards.
		if(PlayerDataManager.m_bInvetoryReverseSort == false)
		{
			m_SortSpritAscendingObj.SetActive(false);
			m_SortSpritDescendingObj.SetActive(true);
		}
		else
		{
			m_SortSpritAscendingObj.SetActive(true);
			m_SortSpritDescendingObj.SetActive(false);
		}

		// UIPopupList 의 OnSelectionChange 는 AddEventDelegation 으로는 전해지지 않는다.
		// 그래서 델리게이트 함수를 따로 만들어서 override시켜줌.
		m_UiPopUpPartsList.onSelectionChange = OnSelectionChangeInPopUpParts;
		m_UiPopUpGradeList.onSelectionChange = OnSelectionChangeInPopUpGrade;		
	}

#region Popping Function
	/// <summary>
	/// Maps the chosen popup string back to a filter index. It looks up the same text ids
	/// RefreshFilter used and compares either name or desc, as that index's Desc flag selects, and
	/// the first match wins. Matching by string keeps the index right even when RefreshFilter
	/// skipped a null text entry and the popup positions shifted.
	/// </summary>
	void OnSelectionChangeInPopUpParts(string item)
	{
		// Inactive objects ignore the change, so a popup value set while hidden does not start a
		// rebuild.
		if(!gameObject.activeSelf)
		{
			return;
		}

		// Any selection change first leaves sell mode, so the sell list never spans two filter
		// states.
		SetSelectSellMode(false);

		int	filterT = -1;
		
		if(m_InvenT == InvenT.PARTS)
		{
			// Eight parts filter entries. The entry built from m_PartsFilterTID[2] gives filterT
			// 2, which Apply_SetListInfo turns into showing only PartsT.HM parts.
			for(int i = 0; i < 8; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PartsFilterTID[i]);
				if(textData == null)
				{
					continue;
				}

				bool bFind = false;
				if(EnumDefine.m_PartsFilterTDesc[i] == false)
				{
					if(textData.name == item)
					{
						bFind = true;
					}
				}
				else
				{
					if(textData.desc == item)
					{
						bFind = true;
					}
				}

				if(bFind)
				{
					filterT = i;
					break;
				}
			}

			// A string with no match leaves filterT at -1 and returns without changing the filter.
			if(filterT < 0 || filterT >= 8)
			{
				return;
			}
		}
		else if(m_InvenT == InvenT.INSTANCE)
		{
			for(int i = 0; i < 6; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_InstanceFilterTID[i]);
				if(textData == null)
				{
					continue;
				}

				bool bFind = false;
				if(EnumDefine.m_InstanceFilterTDesc[i] == false)
				{
					if(textData.name == item)
					{
						bFind = true;
					}
				}
				else
				{
					if(textData.desc == item)
					{
						bFind = true;
					}
				}

				if(bFind)
				{
					filterT = i;
					break;
				}
			}

			if(filterT < 0 || filterT >= 6)
			{
				return;
			}
		}
		else if(m_InvenT == InvenT.RUNE)
		{
			for(int i = 0; i < 8; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.RuneFilterTID[i]);
				if(textData == null)
				{
					continue;
				}

				bool bFind = false;
				if(EnumDefine.m_RuneFilterTDesc[i] == false)
				{
					if(textData.name == item)
					{
						bFind = true;
					}
				}
				else
				{
					if(textData.desc == item)
					{
						bFind = true;
					}
				}

				if(bFind)
				{
					filterT = i;
					break;
				}
			}

			if(filterT < 0 || filterT >= 8)
			{
				return;
			}
		}
		else if(m_InvenT == InvenT.COSTUME)
		{
			// The COSTUME tab reuses the first six parts filter entries, matching the costume list
			// built in RefreshFilter and the costume cases 1 to 5 in Apply_SetListInfo.
			for(int i = 0; i < 6; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PartsFilterTID[i]);
				if(textData == null)
				{
					continue;
				}

				bool bFind = false;
				if(EnumDefine.m_PartsFilterTDesc[i] == false)
				{
					if(textData.name == item)
					{
						bFind = true;
					}
				}
				else
				{
					if(textData.desc == item)
					{
						bFind = true;
					}
				}

				if(bFind)
				{
					filterT = i;
					break;
				}
			}
			if(filterT < 0 || filterT >= 6)
			{
				return;
			}
		}
		else if(m_InvenT == InvenT.PET)
		{
			// Five pet entries. Cases 1 to 4 select a PetJobT in Apply_SetListInfo.
			for(int i = 0; i < 5 ; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PetFilterTID[i]);
				if(textData == null)
				{
					continue;
				}
				
				bool bFind = false;
				if(EnumDefine.m_PetFilterTDesc[i] == false)
				{
					if(textData.name == item)
					{
						bFind = true;
					}
				}
				else
				{
					if(textData.desc == item)
					{
						bFind = true;
					}
				}
				
				if(bFind)
				{
					filterT = i;
					break;
				}
			}
			if(filterT < 0 || filterT >= 5)
			{
				return;
			}
		}

		// If m_InvenT is None, no branch runs, filterT stays -1 and nothing changes.
		if(filterT >= 0)
		{
			m_CurFilterT = filterT;
			// Requests a full rebuild in the current mode, because filtering decides which items
			// get cells.
			SetListInfo(m_DisplayT);
		}
	}
	/// <summary>
	/// Same string-to-index matching as the filter handler, for the sort list. The counts are 3 for
	/// parts, 1 each for instance and rune, and 2 for pet. COSTUME has no sort entries, so sortT
	/// stays -1 and the handler does nothing.
	/// </summary>
	void OnSelectionChangeInPopUpGrade(string item)
	{
		if(!gameObject.activeSelf)
		{
			return;
		}

		SetSelectSellMode(false) ;

		int sortT = -1;
		if(m_InvenT == InvenT.PARTS)
		{
			for(int i = 0; i < 3; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PartsSortTID[i]);
				if(textData == null)
				{
					continue;
				}

				bool bFind = false;
				if(EnumDefine.m_PartsSortTDesc[i] == false)
				{
					if(textData.name == item)
					{
						bFind = true;
					}
				}
				else
				{
					if(textData.desc == item)
					{
						bFind = true;
					}
				}

				if(bFind)
				{
					sortT = i;
					break;
				}
			}

			if(sortT < 0 || sortT >= 3)
			{
				return;
			}
		}
		else if(m_InvenT == InvenT.INSTANCE)
		{
			for(int i = 0; i < 1; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_InstanceSortTID[i]);
				if(textData == null)
				{
					continue;
				}

				bool bFind = false;
				if(EnumDefine.m_InstanceSortTDesc[i] == false)
				{
					if(textData.name == item)
					{
						bFind = true;
					}
				}
				else
				{
					if(textData.desc == item)
					{
						bFind = true;
					}
				}

				if(bFind)
				{
					sortT = i;
					break;
				}
			}

			if(sortT < 0 || sortT >= 1)
			{
				return;
			}
		}
		else if(m_InvenT == InvenT.RUNE)
		{
			for(int i = 0; i < 1; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_RuneSortTID[i]);
				if(textData == null)
				{
					continue;
				}

				bool bFind = false;
				if(EnumDefine.m_RuneSortTDesc[i] == false)
				{
					if(textData.name == item)
					{
						bFind = true;
					}
				}
				else
				{
					if(textData.desc == item)
					{
						bFind = true;
					}
				}

				if(bFind)
				{
					sortT = i;
					break;
				}
			}

			if(sortT < 0 || sortT >= 1)
			{
				return;
			}
		}
		else if(m_InvenT == InvenT.COSTUME)
		{

		}
		else if(m_InvenT == InvenT.PET)
		{
			for(int i = 0; i < 2 ; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PetSortTID[i]);
				if(textData == null)
				{
					continue;
				}
				
				bool bFind = false;
				if(EnumDefine.m_PetSortTDesc[i] == false)
				{
					if(textData.name == item)
					{
						bFind = true;
					}
				}
				else
				{
					if(textData.desc == item)
					{
						bFind = true;
					}
				}
				
				if(bFind)
				{
					sortT = i;
					break;
				}
			}
			if(sortT < 0 || sortT >= 2)
			{
				return;
			}
		}
		if(sortT >= 0)
		{
			m_CurSortT = sortT;
			// Sorting only reorders the existing cells, so the sort kind goes straight to the grid
			// and only the reposition is deferred, with no list rebuild.
			m_GridObj.GetComponent<UIGridEx>().ChangeSortKind(m_InvenT, m_CurSortT);
			m_bReserveResetPostion = true;
		}
	}
#endregion

#region Set List Info
	//-----------------------------------------------------------
	private void SetListInfoRefresh()
	{
		m_bReserveSetListInfoRefresh = true;
	}
	
	/// <summary>
	/// Rebuilds in the current mode, or in GENERAL when the mode is None.
	/// </summary>
	void Apply_SetListInfoRefresh()
	{
		if(m_DisplayT != DisplayT.None)
		{
			SetListInfo(m_DisplayT);
		}
		else
		{
			SetListInfo(DisplayT.GENERAL);
		}
	}
	
	/// <summary>
	/// The tab visibility changes right away through SetDisplayT, but the item rebuild waits for
	/// Update. Repeated calls in one frame give one Apply_SetListInfo using the last mode set.
	/// </summary>
	void SetListInfo(DisplayT dspT = DisplayT.GENERAL)
	{
		SetDisplayT(dspT);
		m_bReserveSetListInfo = true;
	}

	/// <summary>
	/// Rebuilds the grid. It sets the tab enable states, sizes the grid to the group's slot count,
	/// runs each item of the group through the mode rules, the equip rules and then the filter
	/// index, and fills cells in order. It then blanks the leftover cells, updates the count label,
	/// sorts, repositions, refreshes the tab new mark and resets the scroll.
	/// </summary>
	void Apply_SetListInfo()
	{
		//DisplayT Eneabled Btn
		if(m_DisplayT == DisplayT.GENERAL)
		{
			// In the lobby, GENERAL mode on the costume tab disables the other four tab buttons.
			// The PET tab is only enabled or disabled in the PET and PETLVGROWTH branches.
			if(m_IsArrangeMode == false && m_InvenT == InvenT.COSTUME)	// 로비에서 코스튬 인벤토리만 비활성화
			{
				SetEnableBtn(InvenT.INSTANCE, false);
				SetEnableBtn(InvenT.PARTS, false);
				SetEnableBtn(InvenT.RUNE, false);
				SetEnableBtn(InvenT.COSTUME, false);	
			}
			else
			{
				SetEnableBtn(InvenT.INSTANCE, true);
				SetEnableBtn(InvenT.PARTS, true);
				SetEnableBtn(InvenT.RUNE, true);
				SetEnableBtn(InvenT.COSTUME, true);
			}
		}
		else if(m_DisplayT == DisplayT.RANKUP ||
				m_DisplayT == DisplayT.LIMIT_BREAK)
		{
			SetEnableBtn(InvenT.INSTANCE, false);
			SetEnableBtn(InvenT.PARTS, true);
			SetEnableBtn(InvenT.RUNE, false);
			SetEnableBtn(InvenT.COSTUME, false);
		}
		else if(m_DisplayT == DisplayT.LVGROWTH ||
				m_DisplayT == DisplayT.EVOLUTION)
		{
			SetEnableBtn(InvenT.INSTANCE, true);
			SetEnableBtn(InvenT.PARTS, true);
			SetEnableBtn(InvenT.RUNE, false);
			SetEnableBtn(InvenT.COSTUME, true);			
		}
		else if(m_DisplayT == DisplayT.SUBPARTS ||
				m_DisplayT == DisplayT.TRAIN)
		{
			SetEnableBtn(InvenT.INSTANCE, false);
			SetEnableBtn(InvenT.PARTS, true);
			SetEnableBtn(InvenT.RUNE, false);
			SetEnableBtn(InvenT.COSTUME, false);
		}
		else if(m_DisplayT == DisplayT.RUNE ||
				m_DisplayT == DisplayT.RUNESYNTHESIS)
		{
			SetEnableBtn(InvenT.INSTANCE, false);
			SetEnableBtn(InvenT.PARTS, false);
			SetEnableBtn(InvenT.RUNE, true);
			SetEnableBtn(InvenT.COSTUME, false);		
		}
		else if(m_DisplayT == DisplayT.PET)
		{
			SetEnableBtn(InvenT.INSTANCE, false);
			SetEnableBtn(InvenT.PARTS, false);
			SetEnableBtn(InvenT.RUNE, false);
			SetEnableBtn(InvenT.COSTUME, false);		
			SetEnableBtn(InvenT.PET, true);
		}
		else if(m_DisplayT == DisplayT.PETLVGROWTH)
		{
			SetEnableBtn(InvenT.INSTANCE, true);
			SetEnableBtn(InvenT.PARTS, false);
			SetEnableBtn(InvenT.RUNE, false);
			SetEnableBtn(InvenT.COSTUME, false);
			SetEnableBtn(InvenT.PET, true);
		}

		// AttributeT
		int attributeBasic = 0;
		// For LIMIT_BREAK the reference PartsGroup comes from the item table, and it stays 0 when
		// no row is found. Candidates are compared against it further down.
		if(m_DisplayT == DisplayT.LIMIT_BREAK)
		{
			ItemData data = FileManager.findItemFromId(m_IgnoreItemInList.GetId(), false);
			if(data != null)
			{
				attributeBasic = data.PartsGroup;
			}
		}

		if(m_GridObj == null)
		{
			return;
		}

		if(m_DisplayT == DisplayT.GENERAL)
		{
			// GENERAL mode keeps no selection across rebuilds.
			SetSelectedItemInList(null);
		}
		EnumDefine.ItemGroupT itemGroupT = GetItemGroupT();
		// One cell per inventory slot, so the grid always shows the full capacity. Cells past the
		// filtered items are blanked below.
		UIHelper.MakeGridNum(m_GridObj, PlayerDataManager.GetInvenSize(itemGroupT), m_Item, true);


		List<_BaseItem> itemList = null;
		itemList = PlayerDataManager.GetItemList(itemGroupT);

		int num = 0;
		for(int i = 0; i < itemList.Count; i++)
		{
			_BaseItem item = itemList[i];

			// RANKUP keeps only RankUpMat items whose attribute equals the reference's and drops
			// the reference itself.
			if(m_DisplayT == DisplayT.RANKUP)
			{
				if(item == m_IgnoreItemInList)
				{
					continue;
				}
				if(item.GetItemType() != EnumDefine.ItemT.RankUpMat)	// 2016.03.02 희귀등급 재료 랭크업.
				{
					continue;
				}
				if(item.GetAttributeT() != m_IgnoreItemInList.GetAttributeT())
				{
					continue;
				}
			}

			// 한정돌파 불가능 아이템은 출력안함.
			if(m_DisplayT == DisplayT.LIMIT_BREAK)
			{
				// LIMIT_BREAK keeps items that report IsLimitBreakOK and share the reference's
				// PartsGroup. A missing table row counts as group 0, so with a reference in group
				// 3, a group-3 item stays and an item without a row is dropped.
				if(item == m_IgnoreItemInList)
				{
					continue;
				}
				if(!item.IsLimitBreakOK())
				{
					continue;
				}

 				int attribute = 0;
				ItemData data = FileManager.findItemFromId(item.GetId(), false);
				if(data != null)
				{
					attribute = data.PartsGroup;
				}

				if(attribute != attributeBasic)
				{
					continue;
				}
			}
			
			// EVOLUTION keeps Parts, Costume and GradeUpMat items of the reference's grade,
			// without the reference itself.
			if(m_DisplayT == DisplayT.EVOLUTION)
			{
				if(item == m_IgnoreItemInList)
				{
					continue;
				}
				if(item.GetItemType() != EnumDefine.ItemT.Parts &&
				   item.GetItemType() != EnumDefine.ItemT.Costume &&
				   item.GetItemType() != EnumDefine.ItemT.GradeUpMat )
				{
					continue;
				}
				
				int grade = 0;
				// A costume's grade for this check is the Min value of global ref "CGAQIMix", not
				// its own grade, so either every costume matches a given reference or none does.
				if(item.GetItemType() == EnumDefine.ItemT.Costume)
				{
					GlobalRefData globalData = FileManager.findGlobalRefFromId("CGAQIMix");
					grade = (int)(globalData.Min);
				}
				else
				{
					grade = item.GetGrade();
				}
				if(grade != m_IgnoreItemInList.GetGrade())
				{
					continue;
				}
				
				// With the flag set, a grade-5-or-higher reference accepts only parts from its own
				// family: Min alone, HM/UP/LW/BK, or VisualMax/RG. For example, an UP reference
				// accepts BK but not RG. Other parts types have no family limit, and non-parts
				// candidates skip this check.
				if(GeneralDefine.m_bUseCategoryElementIn6Evo &&
				   item.GetItemType() == EnumDefine.ItemT.Parts &&
				   m_IgnoreItemInList.GetGrade() >= 5)
				{
					if(m_IgnoreItemInList.GetPartsType() == EnumDefine.PartsT.Min)
					{
						if(item.GetPartsType() != EnumDefine.PartsT.Min)
						{
							continue;
						}
					}
					else if(m_IgnoreItemInList.GetPartsType() == EnumDefine.PartsT.HM ||
					   		m_IgnoreItemInList.GetPartsType() == EnumDefine.PartsT.UP ||
					   		m_IgnoreItemInList.GetPartsType() == EnumDefine.PartsT.LW ||
					   		m_IgnoreItemInList.GetPartsType() == EnumDefine.PartsT.BK)
					{
						if(item.GetPartsType() != EnumDefine.PartsT.HM &&
						   item.GetPartsType() != EnumDefine.PartsT.UP &&
						   item.GetPartsType() != EnumDefine.PartsT.LW &&
						   item.GetPartsType() != EnumDefine.PartsT.BK)
						{
							continue;
						}
					}
					else if(m_IgnoreItemInList.GetPartsType() == EnumDefine.PartsT.VisualMax ||
					   		m_IgnoreItemInList.GetPartsType() == EnumDefine.PartsT.RG)
					{
						if(item.GetPartsType() != EnumDefine.PartsT.VisualMax &&
						   item.GetPartsType() != EnumDefine.PartsT.RG)
						{
							continue;
						}
					}
				}
			}

			// LVGROWTH keeps Parts, Costume and LvGrowthStone items and drops the reference.
			if(m_DisplayT == DisplayT.LVGROWTH)
			{
				if(item == m_IgnoreItemInList)
				{
					continue;
				}
				if(item.GetItemType() != EnumDefine.ItemT.Parts &&
				   item.GetItemType() != EnumDefine.ItemT.Costume &&
				   item.GetItemType() != EnumDefine.ItemT.LvGrowthStone )
				{
					continue;
				}
				// A growth stone stays only if the reference level lies within the stone's
				// inclusive level range, which comes from its grade and quality. With a range of
				// 10 to 20, a level-25 reference hides that stone.
				if(item.GetItemType() == EnumDefine.ItemT.LvGrowthStone)
				{
					int lvGrowthBaseMinLevel = FileManager.GetItemGrowthStoneCheckMinLevel(item.GetGrade(), item.GetQuality());
					int lvGrowthBaseMaxLevel = FileManager.GetItemGrowthStoneCheckMaxLevel(item.GetGrade(), item.GetQuality());
					if(m_IgnoreItemInList.GetLevel() < lvGrowthBaseMinLevel ||
					   m_IgnoreItemInList.GetLevel() > lvGrowthBaseMaxLevel)
					{
						continue;
					}
				}
			}

			// SUBPARTS keeps parts that have no job type or the active job's type. This mode does
			// not skip the reference item.
			if(m_DisplayT == DisplayT.SUBPARTS)
			{
				if(item.GetItemType() != EnumDefine.ItemT.Parts)
				{
					continue;
				}
				else if(item.GetJobType() != EnumDefine.JobT.None && item.GetJobType() != PlayerDataManager.GetActiveJobT())
				{
					continue;
				}
			}

			// TRAIN pairs Min parts only with a Min reference and non-Min parts only with a
			// non-Min reference, and it also requires the same skill type.
			if(m_DisplayT == DisplayT.TRAIN)
			{
				if(item == m_IgnoreItemInList)
				{
					continue;
				}

				// Skill - 일반 : 액티브, 장신구 : 패시브
				if(item.GetPartsType() == EnumDefine.PartsT.Min && m_IgnoreItemInList.GetPartsType() != EnumDefine.PartsT.Min)
				{
					continue;
				}
				else if(item.GetPartsType() != EnumDefine.PartsT.Min && m_IgnoreItemInList.GetPartsType() == EnumDefine.PartsT.Min)
				{
					continue;
				}

				// 같은 스킬
				if(item.GetItemSkillType() != m_IgnoreItemInList.GetItemSkillType())
				{
					continue;
				}
			}

			// In every mode, runes that are the reference or are equipped are dropped.
			if(item.GetItemType() == EnumDefine.ItemT.Rune ||
			   item.GetItemType() == EnumDefine.ItemT.RuneEx)
			{
				//장착한 룬은 리스트에 안보이게 처리
				if(item == m_IgnoreItemInList)
				{
					continue;
				}
				if(ItemHelper.IsEquipedRune(item) == true)
				{
					continue ;
				}
			}

			// The synthesis screen is found by object name each time an item is checked. Locked
			// items are dropped, and only items with the main rune's id stay. The main rune's own
			// entry, matched by uid, is marked selected. If the script or the main rune is
			// missing, an error is logged and this step filters nothing.
			if (m_DisplayT == DisplayT.RUNESYNTHESIS) {
				GameObject LoadRuneSynthesisUI = GameObject.Find ("PF_Inven_SynthesisRuneUI");
				Inven_SynthesisRuneUI RuneSynUIScript = LoadRuneSynthesisUI.GetComponent<Inven_SynthesisRuneUI> ();
				if (RuneSynUIScript != null) {
					_BaseItem mainRune = RuneSynUIScript.GetMainRune ();
					if(mainRune == null)
					{
						SDebug.Log("Error : RuneID Load Fail.");
					}
					else
					{
						//잠긴 아이템은 안나옴.
						bool Lockinfo = item.GetItemLockInfo ();
						if(Lockinfo)
						{
							continue;
						}
						if (item.GetId () == mainRune.GetId ()) {
							//같은 룬 아이디를 사용하는경우 두개 다 부드러운 파란색 백그라운드 출력.
							if( item.GetUid () == mainRune.GetUid())
							{
								item.SetItemSelected(true);
							}
						} else {
							continue;
						}
					}
				}
				else
				{
					SDebug.Log ("Error : RuneSynUIScript Load Fail.");
				}
			}
			else if(m_DisplayT == DisplayT.PET)
			{
				if(item.GetItemType() == EnumDefine.ItemT.Pet )
				{
					int pos = -1;
					// Jobs 0 to 2 are checked, and a non-negative slot from FindPetEquiped means
					// the pet is equipped for that job, so it is left out.
					for(int j = 0 ; j < 3 ; ++j)
					{
						pos = ItemHelper.FindPetEquiped( (EnumDefine.JobT)j,item );
						if ( pos >=0 )
							break;
					}
					
					if ( pos >= 0 )
						continue;
				}
			}
			else if(m_DisplayT == DisplayT.PETLVGROWTH)
			{
				// PETLVGROWTH drops the reference, drops equipped pets, and keeps besides pets
				// only Pet_Material items.
				if(item == m_IgnoreItemInList)
				{
					continue;
				}
				if(item.GetItemType() == EnumDefine.ItemT.Pet )
				{
					int pos = -1;
					for(int j = 0 ; j < 3 ; ++j)
					{
						pos = ItemHelper.FindPetEquiped( (EnumDefine.JobT)j,item );
						if ( pos >=0 )
							break;
					}
					
					if ( pos >= 0 )
						continue;
				}
				else if( item.GetItemType() != EnumDefine.ItemT.Pet_Material )
					continue;
			}

			// 장비, 코스튬은 장착된 상태면 리스트에 나타나지 않는다.
			if(item.GetItemType() == EnumDefine.ItemT.Parts)
			{
				// Parts equipped on any of jobs 0 to 2 are hidden. So are parts whose equip slot
				// is one of the three SubParts slots.
				EnumDefine.ChEquipT equipT = EnumDefine.ChEquipT.None;
				for (int j = 0; j < 3; ++j)
				{
					equipT = ItemHelper.FindEquiped((EnumDefine.JobT)j, item);
					if (equipT != EnumDefine.ChEquipT.None)
					{
						break;
					}
				}
				if(equipT != EnumDefine.ChEquipT.None)
				{
					continue;
				}

				// 메인로드 인벤토리에서는 유리창장비,구축함장비 안보이도록.
				if (item.GetEquip() == EnumDefine.ChEquipT.SubParts_Min || item.GetEquip() == EnumDefine.ChEquipT.SubPartsAC
					|| item.GetEquip() == EnumDefine.ChEquipT.SubPartsWZ)
				{
					continue;
				}
			}
			else if(item.GetItemType() == EnumDefine.ItemT.Costume)
			{
				// Costumes equipped on any of jobs 0 to 2 are hidden.
				EnumDefine.ChEquipT equipT = EnumDefine.ChEquipT.None;
				for (int j = 0; j < 3; ++j)
				{
					equipT = ItemHelper.FindCostumeEquiped((EnumDefine.JobT)j, item);
					if (equipT != EnumDefine.ChEquipT.None)
					{
						break;
					}
				}
				if(equipT != EnumDefine.ChEquipT.None)
				{
					continue;
				}
			}

			// 필터 처리
			EnumDefine.ItemGroupT cmpItemGroupT = CommonHelper.GetItemGroupT(item.GetItemType());
			if(itemGroupT == EnumDefine.ItemGroupT.Parts)
			{
				if(item.GetItemType() != EnumDefine.ItemT.Parts)
				{
					continue;
				}

				// Parts filter indices 1 to 7 map to PartsT Min, HM, UP, LW, BK, VisualMax and RG,
				// the same order as the parts filter popup entries.
				if(m_CurFilterT == 1)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.Min)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 2)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.HM)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 3)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.UP)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 4)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.LW)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 5)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.BK)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 6)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.VisualMax)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 7)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.RG)
					{
						continue;
					}
				}
			}
			else if(itemGroupT == EnumDefine.ItemGroupT.Min)
			{
				if(cmpItemGroupT != EnumDefine.ItemGroupT.Min)
				{
					continue;
				}

				// Instance filter indices 1 to 5 select growth stones, rank-up materials, grade-up
				// materials, HP or MP potions, and magic powder.
				if(m_CurFilterT == 1)		// 레벨 성장석
				{
					if(item.GetItemType() != EnumDefine.ItemT.LvGrowthStone)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 2)	// 랭크업 재료
				{
					if(item.GetItemType() != EnumDefine.ItemT.RankUpMat)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 3)	// 진화재료
				{
					if(item.GetItemType() != EnumDefine.ItemT.GradeUpMat)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 4)	// 물약
				{
					if(item.GetItemType() != EnumDefine.ItemT.HPPortion && item.GetItemType() != EnumDefine.ItemT.MPPortion)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 5)	// 마가루
				{
					if(item.GetItemType() != EnumDefine.ItemT.MagicPowder)
					{
						continue;
					}
				}
			}
			else if(itemGroupT == EnumDefine.ItemGroupT.Rune)
			{
				if(cmpItemGroupT != EnumDefine.ItemGroupT.Rune)
				{
					continue;
				}
				
				// Rune indices 1 to 6 select a parts type (Min, HM, FC, UP, LW, BK), and 7 selects
				// RuneEx items.
				if(m_CurFilterT == 1)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.Min)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 2)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.HM)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 3)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.FC)
					{
						continue;
					}
				}
                else if (m_CurFilterT == 4)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.UP)
					{
						continue;
					}
				}
                else if (m_CurFilterT == 5)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.LW)
					{
						continue;
					}
				}
                else if (m_CurFilterT == 6)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.BK)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 7)
				{
					if(item.GetItemType() != EnumDefine.ItemT.RuneEx)
					{
						continue;
					}
				}

				// 이그제큐티브 룬, 이그제큐티브 그랑 룬이 뒤섞이는 것 방지
				if(item.GetItemType() == EnumDefine.ItemT.RuneEx)
				{
					if(m_CurFilterT != 0 && m_CurFilterT != 7)
					{
						continue;
					}
				}
			}
			else if(itemGroupT == EnumDefine.ItemGroupT.Costume)
			{
				if(cmpItemGroupT != EnumDefine.ItemGroupT.Costume)
				{
					continue;
				}
				
				if(m_CurFilterT == 1)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.Min)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 2)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.HM)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 3)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.UP)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 4)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.LW)
					{
						continue;
					}
				}
				else if(m_CurFilterT == 5)
				{
					if(item.GetPartsType() != EnumDefine.PartsT.BK)
					{
						continue;
					}
				}
			}
			else if(itemGroupT == EnumDefine.ItemGroupT.Pet)
			{
				// The pet group check and the job filter only run when PetData exists for the
				// item's sub type and grade. An item without PetData passes untouched.
				PetData data = FileManager.findPetData((int)item.GetItemSubType(),item.GetGrade());
				if(data != null)
				{
					if(cmpItemGroupT != EnumDefine.ItemGroupT.Pet)
					{
						continue;
					}

					if(m_CurFilterT == 1)
					{
						if(data.JobT != EnumDefine.PetJobT.Attacker)
						{
							continue;
						}
					}
					else if(m_CurFilterT == 2)
					{
						if(data.JobT != EnumDefine.PetJobT.Defencer)
						{
							continue;
						}
					}
					else if(m_CurFilterT == 3)
					{
						if(data.JobT != EnumDefine.PetJobT.Universal)
						{
							continue;
						}
					}
					else if(m_CurFilterT == 4)
					{
						if(data.JobT != EnumDefine.PetJobT.Assister)
						{
							continue;
						}
					}
				}
			}

			GameObject itemObj = null;
			// Cells are reused by position. If there are more items than children, a clone is
			// added and a log line notes the mismatch.
			if(num >= m_GridObj.transform.childCount)
			{
				SDebug.Log("ItemNum Error unitNum : " + num + ", childNum : " + m_GridObj.transform.childCount);
				itemObj = Instantiate(m_Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				itemObj.transform.parent = m_GridObj.transform;
			}
			else
			{
				itemObj = m_GridObj.transform.GetChild(num).gameObject;
			}
			itemObj.SetActive(true);
			itemObj.transform.localScale = new Vector3(1, 1, 1);
			// SetInvenDspT is sent before SetInfo, so the cell already has the mode when it
			// receives the item.
			itemObj.SendMessage("SetInvenDspT", m_DisplayT);
			itemObj.SendMessage("SetInfo", item);

			if(m_SelectedItemInList != null && m_SelectedItemInList == item)
			{
				itemObj.SendMessage("SetSelectedActive", true);
			}

			num++;
		}

		// Leftover cells stay active but blank. With 50 slots and 12 passing items, cells 12 to 49
		// get SetEmpty.
		int maxChildNum = m_GridObj.transform.childCount;
		if(num < maxChildNum)
		{
			for(int i = num; i < maxChildNum; i++)
			{
				GameObject itemObj = m_GridObj.transform.GetChild(i).gameObject;
				itemObj.SetActive(true);
				itemObj.transform.localScale = new Vector3(1, 1, 1);
				itemObj.SendMessage("SetEmpty");
			}
		}
		// The label reads "held/size" for the group. For example, 12 items in 50 slots gives
		// "12/50". Costumes use their own label, with the cap from global ref "ISM_COSTUME" Max.
		if(itemGroupT == EnumDefine.ItemGroupT.Min ||
		   itemGroupT == EnumDefine.ItemGroupT.Rune ||
		   itemGroupT == EnumDefine.ItemGroupT.Parts ||
		   itemGroupT == EnumDefine.ItemGroupT.Pet)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}" ,ItemHelper.GetNumInvenItem(itemGroupT).ToString(),
			                                "/",
			                                PlayerDataManager.GetInvenSize(itemGroupT).ToString());
			m_LabelInvenSize.text = GeneralDefine.m_SB.ToString();
		}
		else if(itemGroupT == EnumDefine.ItemGroupT.Costume)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}" ,ItemHelper.GetNumInvenItem(EnumDefine.ItemGroupT.Costume).ToString(), 
			                                "/",(int)FileManager.findGlobalRefFromId("ISM_COSTUME").Max);
			m_LabelCostumeInvenSize.text = GeneralDefine.m_SB.ToString();
		}

		// 장착체크
		if(m_DisplayT == DisplayT.GENERAL)
		{
			// Only GENERAL mode asks the cells to show equip state.
			CheckEquip();
		}

		// Sorting happens after all cells are filled, so the sort sees the final cell contents.
		m_GridObj.GetComponent<UIGridEx>().ChangeSortKind(m_InvenT, m_CurSortT);
		m_GridObj.GetComponent<UIGridEx>().Reposition();

		// CheckNewMark
		CheckNewMark(itemGroupT);

		m_ScrollView.ResetPosition();
	}
#endregion

#region Check
	/// <summary>
	/// Forwards CheckEquip to each active grid cell, skipping inactive ones.
	/// </summary>
	public void CheckEquip()
	{
		int chileNum = m_GridObj.transform.childCount;
		for(int i = 0; i < chileNum; i++)
		{
			Transform chile = m_GridObj.transform.GetChild(i);
			if(chile == null)
			{
				continue;
			}
			if(chile.gameObject == null)
			{
				continue;
			}
			if(!chile.gameObject.activeSelf)
			{
				continue;
			}

			chile.gameObject.SendMessage("CheckEquip");
		}
	}
	
	/// <summary>
	/// Forwards CheckCompareMark to each active grid cell.
	/// </summary>
	public void CheckCompareMark()
	{
		int chileNum = m_GridObj.transform.childCount;
		for(int i = 0; i < chileNum; i++)
		{
			Transform chile = m_GridObj.transform.GetChild(i);
			if(chile == null)
			{
				continue;
			}
			if(chile.gameObject == null)
			{
				continue;
			}
			if(!chile.gameObject.activeSelf)
			{
				continue;
			}

			chile.gameObject.SendMessage("CheckCompareMark");
		}
	}
#endregion

#region Util
	/// <summary>
	/// Counts active grid children, which after a rebuild includes the blanked cells.
	/// </summary>
	private int GetUnitNum()
	{
		int num = 0;
		int chileNum = m_GridObj.transform.childCount;
		if(chileNum > 0)
		{
			for(int i = chileNum - 1; i >= 0; i--)
			{
				Transform chile = m_GridObj.transform.GetChild(i);
				if(chile == null)
				{
					continue;
				}
				if(chile.gameObject == null)
				{
					continue;
				}
				if(!chile.gameObject.activeSelf)
				{
					continue;
				}
				
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Clears the selected look on each active cell and then forgets the selected item.
	/// </summary>
	public void AllUnitSelectMarkRelease()
	{
		int chileNum = m_GridObj.transform.childCount;
		for(int i = 0; i < chileNum; i++)
		{
			Transform chile = m_GridObj.transform.GetChild(i);
			if(chile == null)
			{
				continue;
			}
			if(chile.gameObject == null)
			{
				continue;
			}
			if(!chile.gameObject.activeSelf)
			{
				continue;
			}

			chile.gameObject.SendMessage("SetSelectedActive", false);
		}
		m_SelectedItemInList = null;
	}

	public void HideNewMarkGridItem()
	{
		int chileNum = m_GridObj.transform.childCount;
		for(int i = 0; i < chileNum; i++)
		{
			Transform chile = m_GridObj.transform.GetChild(i);
			if(chile == null)
			{
				continue;
			}
			if(chile.gameObject == null)
			{
				continue;
			}
			if(!chile.gameObject.activeSelf)
			{
				continue;
			}

			chile.gameObject.SendMessage("HideNewMark");
		}
	}

	/// <summary>
	/// Clears the new flags of the current group's items and hides that tab's mark. When the tab is
	/// None, as on the first call from Awake, it does nothing.
	/// </summary>
	public void DisableNewMark()
	{
		EnumDefine.ItemGroupT itemGroupT = GetItemGroupT();
		
		if(itemGroupT != EnumDefine.ItemGroupT.None)
		{
			ItemHelper.AllDisableNewMarkInItemList(itemGroupT);
			m_TabNewMark[(int)m_InvenT].SetActive(false);
		}
	}
#endregion

	/// <summary>
	/// Applies a slot expansion. The number of cells to add is the new size minus the size stored
	/// before this call. Going from 50 to 55 adds 5 blank cells, and a size that does not grow adds
	/// none. Ruby and the stored size are updated before the grid is sorted and the count label
	/// rewritten.
	/// </summary>
	public void RecvIvenExtend(EnumDefine.ItemGroupT itemGroupT, int ruby, int invenSize)
	{
		int extendNum = invenSize - PlayerDataManager.GetInvenSize(itemGroupT);
		PlayerDataManager.SetRuby(ruby);
		PlayerDataManager.SetInvenSize(itemGroupT, invenSize);

		for(int i = 0; i < extendNum; i++)
		{
			GameObject itemObj = Instantiate(m_Item,  
			                                 new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			itemObj.transform.parent = m_GridObj.transform;
			itemObj.SetActive(true);
			itemObj.transform.localScale = new Vector3(1, 1, 1);
			itemObj.SendMessage("SetEmpty");
		}

		m_GridObj.GetComponent<UIGridEx>().ChangeSortKind(m_InvenT, m_CurSortT);
		m_GridObj.GetComponent<UIGridEx>().Reposition();

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}" ,ItemHelper.GetNumInvenItem(itemGroupT).ToString(), 
		                                "/", PlayerDataManager.GetInvenSize(itemGroupT).ToString());
		m_LabelInvenSize.text = GeneralDefine.m_SB.ToString();
	}

	/// <summary>
	/// Confirm callback for expansion. Global ref "ISU" gives the ruby cost in Max and the slot
	/// count in Min. Too little ruby opens a popup whose callback leads to the ruby shop. Otherwise
	/// the local-test path applies the result directly and the normal path sends the expand
	/// request.
	/// </summary>
	public void InvenExtendOK()
	{
		int rubyCost = (int)FileManager.findGlobalRefFromId("ISU").Max;
		if(PlayerDataManager.GetRuby() < rubyCost)
		{
			UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 139, false, null);
		}
		else
		{
			EnumDefine.ItemGroupT itemGroupT = GetItemGroupT();
			int extendNum = (int)FileManager.findGlobalRefFromId("ISU").Min;	// -----ISM_INSTANCE, ISU 랑 혼동하지 않도록 함.
			if(DebugForTestUI.IsLocalTest())
			{
				RecvIvenExtend(itemGroupT, (PlayerDataManager.GetRuby() - rubyCost), 
				               (PlayerDataManager.GetInvenSize(itemGroupT) + extendNum));
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_ExpandSlot(itemGroupT);
			}
		}
	}

	public void ShowSelectSellButton(bool isShow)
	{
		m_SelectSellBtn.gameObject.SetActive(isShow);
	}

#region Push Function
	/// <summary>
	/// Opens the expansion confirm. It only starts when CommonHelper.IsPossibleShop passes.
	/// </summary>
	public void PushInvenExtendBtn()
	{
		if(!CommonHelper.IsPossibleShop())
		{
			return;
		}

		EnumDefine.ItemGroupT itemGroupT = GetItemGroupT();
		string globalRefDataKey = string.Empty;

		// Each group has an ISM_* global ref whose Max is the slot cap. Costumes return here
		// because they cannot be expanded, and any other group logs and returns.
		if(itemGroupT == EnumDefine.ItemGroupT.Min)
		{
			globalRefDataKey = "ISM_INSTANCE";
		}
		else if(itemGroupT == EnumDefine.ItemGroupT.Rune)
		{
			globalRefDataKey = "ISM_RUNE";
		}
		else if(itemGroupT == EnumDefine.ItemGroupT.Parts)
		{
			globalRefDataKey = "ISM_PARTS";		
		}
		else if(itemGroupT == EnumDefine.ItemGroupT.Costume)		// 코스튬은 확장 불가
		{
			return;
		} 
		else if(itemGroupT == EnumDefine.ItemGroupT.Pet )
		{
			globalRefDataKey = "ISM_PET";
		}
		else
		{
			SDebug.Log("Eorror InvenExtend - groupT : " + itemGroupT);
			return;
		}

		int maxGridItem = (int)FileManager.findGlobalRefFromId(globalRefDataKey).Max;	
		// 최대 제한
		if(PlayerDataManager.GetInvenSize(itemGroupT) >= maxGridItem)
		{
			UIHelper.PopupUI_SmallOk(138, null);
			return;
		}

		// 유료인벤토리 확장
		int rubyCost = (int)FileManager.findGlobalRefFromId("ISU").Max;
		int extendNum = (int)FileManager.findGlobalRefFromId("ISU").Min;
		UIHelper.PopupUI_SmallSell(137, InvenExtendOK, null, rubyCost, extendNum);
		GameObject psmall = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel);
		// The key is set only if the shared popup is showing, which tells PopUpSmallSelUI that
		// this confirm is an inventory expansion.
		if(psmall.activeSelf)
			psmall.SendMessage("SetKey", PopUpSmallSelUI.KeyT.INVEN_EXTEND);
	}
#endregion

#region Item Sell
	private void SellCancel() {
	}

	/// <summary>
	/// Runs after the first sell confirm. A parts item with a locked rune in any of its 7 rune
	/// slots stops the sale with a notice. Parts that carry runes, have grade 3 or more, or have
	/// quality 2 or more bring up a second warning popup. For example, a grade-2, quality-1 part
	/// without runes sells without the warning.
	/// </summary>
	private void Sell_CheckGradeQuality() {
		bool isWarnigMsgShow = false;
		for (int i = 0; i < PlayerDataManager.GetSelectSellItemList().Count; i++) {
			_BaseItem item = PlayerDataManager.GetSelectSellItemList()[i].GetBaseItem();
			if (item.GetItemType() == EnumDefine.ItemT.Parts)
			{
				int uid = 0;
				for (int j = 0; j < 7; j++)
				{
					uid = item.GetRuneUid((EnumDefine.RuneSlotT)j);
					_BaseItem rune = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Rune, uid, true);
					if (rune != null) 
					{
						if(rune.GetItemLockInfo().Equals(true))
						{
							//  잠군 룬을 판매할수 없습니다.
							UIHelper.PopupUI_SmallOk(5276, null);
							return;
						}
					}
				}
				if (item.GetNumEquipedRune() > 0 || item.GetGrade() >= 3 || (int)item.GetQuality() >= 2)
				{
					isWarnigMsgShow = true;
				}
			}
		}
		if (isWarnigMsgShow) {
			UIHelper.PopupUI_SmallSell (878, SellOk, SellCancel);
			GameObject psmall = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel);
			if(psmall.activeSelf)
				psmall.SendMessage("SetKey", PopUpSmallSelUI.KeyT.ITEM_SELL);
		} else {
			SellOk ();
		}
	}

	/// <summary>
	/// Collects the uids and the summed price, without multiplying by stack counts. The local-test
	/// path passes the current gold plus that sum to RecvSellItem. The normal path sends the sell
	/// request for the current group.
	/// </summary>
	private void SellOk()
	{
		int[] uidList = new int[PlayerDataManager.GetSelectSellItemList().Count];
		int totalpay = 0;
		for(int i = 0; i < PlayerDataManager.GetSelectSellItemList().Count; i++)
		{
			_BaseItem item = PlayerDataManager.GetSelectSellItemList()[i].GetBaseItem();
			uidList[i] = item.GetUid();
			totalpay += ItemHelper.GetSellPrice(item);
		}
		EnumDefine.ItemGroupT itemGroupT = GetItemGroupT();
		if(DebugForTestUI.IsLocalTest())
		{
			RecvSellItem(itemGroupT, uidList, (PlayerDataManager.GetGold() + totalpay));
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_SellItem(uidList, itemGroupT);
		}
	}
	
	/// <summary>
	/// amount is the final gold total and is set as is. count 0 removes each uid, and any other
	/// count becomes that uid's stack count. Afterwards the list rebuild is deferred, the tab new
	/// marks are rechecked and sell mode ends.
	/// </summary>
	public void RecvSellItem(EnumDefine.ItemGroupT itemGroupT, int[] uidList, int amount, int count = 0)
	{
		for(int i = 0; i < uidList.Length; i++)
		{
			int uid = uidList[i];
			PlayerDataManager.SetGold(amount);
			if(count == 0)
			{
				ItemHelper.RemoveItem(itemGroupT, uid);
			} else {
				ItemHelper.UpdateItemStackCountbyUid(itemGroupT, uid, count);
			}
		}
		
		SetListInfoRefresh() ;
		CheckNewMarkAll() ;
		SetSelectSellMode(false);
	}
#endregion

#region Item Sell
	public void SetSelectSellMode(bool IsSelectSell)
	{
		// Leaving or entering sell mode clears ItemHelper's selection, except in the listed modes,
		// which keep it. The sell list is always emptied, and the sell button stays disabled while
		// the confirm bar is shown.
		if( m_DisplayT != DisplayT.LVGROWTH && m_DisplayT != DisplayT.EVOLUTION &&
			m_DisplayT != DisplayT.RANKUP && m_DisplayT != DisplayT.TRAIN && 
			m_DisplayT != DisplayT.RUNESYNTHESIS && m_DisplayT != DisplayT.PETLVGROWTH)
		{
			ItemHelper.ClearSelectedInfo();
		}
		PlayerDataManager.ClearSelectSellItme();
		m_objSelectSellConfirm.SetActive( IsSelectSell );
		m_SelectSellBtn.isEnabled = !IsSelectSell;
		PlayerDataManager.SetSelectSellMode( IsSelectSell );
	}
	/// <summary>
	/// Prices the chosen items for the confirm popup. Parts count once, and other stacks multiply
	/// by their count, so a stack of 4 at price 10 adds 40. An empty selection just leaves sell
	/// mode.
	/// </summary>
	public void SelectSellConfirm() {

		if( PlayerDataManager.GetSelectSellItemList().Count != 0 )
		{
			int totalpay = 0;
			for ( int i = 0; i < PlayerDataManager.GetSelectSellItemList().Count; i++ )
			{
				_BaseItem item = PlayerDataManager.GetSelectSellItemList()[i].GetBaseItem();
				EnumDefine.ItemT itemT = item.GetItemType();
				EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

				if (item.GetItemType() == EnumDefine.ItemT.Parts)
				{
					totalpay += ItemHelper.GetSellPrice(item);
				}
				else if(item.GetStackCount() > 1)
					totalpay += item.GetStackCount() * ItemHelper.GetSellPrice(item);
				else
					totalpay += ItemHelper.GetSellPrice(item);
			}

			// Confirming goes on to Sell_CheckGradeQuality, not straight to SellOk.
			UIHelper.PopupUI_SmallSell(794, Sell_CheckGradeQuality, SellCancel, PlayerDataManager.GetSelectSellItemList().Count, totalpay);
			GameObject psmall = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel);
			if(psmall.activeSelf)
				psmall.SendMessage("SetKey", PopUpSmallSelUI.KeyT.ITEM_SELL);

		} else {
			SetSelectSellMode(false);
		}
	}

	public void SelectSellCancel()
	{
		SetSelectSellMode(false);
	}

	public void PushSelectItmeSell()
	{
		//'장비 분해' 버튼을 눌렀을 경우 승격창, 제련창, 증폭창, 다른 인벤이 켜져 있으면 팝업 오픈 금지.
		//스킬트레이닝은 아이템 선택을 사용하지 않지만, UI가 켜져 있으면 장비 분해 할것.
		GameObject mainUIObj = GameObject.Find("_LobbyScene");
		GameObject LoadmixUI = GameObject.Find("PF_Inven_MixUI");
		GameObject LoadrankUI = GameObject.Find("PF_Inven_RankUp");
		
		GameObject LoadSkillTrainUI = GameObject.Find ("PF_Inven_WeaponSkill_LevelUp");
		
		GameObject LoadRuneInfoUI = GameObject.Find("PF_Inven_RuneInfoUI");
		GameObject LoadLvGrowthUI = GameObject.Find("PF_Inven_LvGrowthUI");
		GameObject LoadPetLvGrowthUI = GameObject.Find("PF_Pet_LvGrowthUI");
		GameObject LoadSubPartsUI = UIHelper.GetInven_SubPartsUI();
		GameObject LoadRuneSynthesisUI = GameObject.Find("PF_Inven_SynthesisRuneUI");
		
		// Sell mode is refused with a notice while any of these screens, found by object name, is
		// active. Otherwise it starts from an empty selection.
		if	(
				(LoadmixUI != null && LoadmixUI.activeSelf) ||
				(LoadrankUI != null && LoadrankUI.activeSelf) || 
				(LoadLvGrowthUI!= null && LoadLvGrowthUI.activeSelf) ||
				(LoadSubPartsUI != null && LoadSubPartsUI.activeSelf) ||
				(LoadSkillTrainUI != null && LoadSkillTrainUI.activeSelf) ||
				(LoadRuneInfoUI != null && LoadRuneInfoUI.activeSelf) ||
				(LoadPetLvGrowthUI != null && LoadPetLvGrowthUI.activeSelf) ||
				(LoadRuneSynthesisUI != null && LoadRuneSynthesisUI.activeSelf)
			)
		{
			UIHelper.PopupUI_SmallOk (693, null);
		} else {
			ItemHelper.ClearSelectedInfo();
			SetSelectSellMode (true);
		}
	}
#endregion

	/// <summary>
	/// Toggles the shared reverse flag and its arrow sprites, then only repositions the grid. No
	/// rebuild is done.
	/// </summary>
	public void PushSortBtn()
	{
		if(PlayerDataManager.m_bInvetoryReverseSort == false)
		{
			m_SortSpritAscendingObj.SetActive(true);
			m_SortSpritDescendingObj.SetActive(false);
			PlayerDataManager.m_bInvetoryReverseSort = true;
			m_GridObj.GetComponent<UIGridEx>().Reposition();
		}
		else
		{
			m_SortSpritAscendingObj.SetActive(false);
			m_SortSpritDescendingObj.SetActive(true);
			PlayerDataManager.m_bInvetoryReverseSort = false;
			m_GridObj.GetComponent<UIGridEx>().Reposition();
		}
	}

	public void PushInvenT_PARTS()
	{
		ChangeInvenT(InvenT.PARTS);
	}
	public void PushInvenT_ETC()
	{
		ChangeInvenT(InvenT.INSTANCE);
	}
	public void PushInvenT_RUNE()
	{
		ChangeInvenT(InvenT.RUNE);
	}
	public void PushInvenT_Costume()
	{
		ChangeInvenT(InvenT.COSTUME);
	}
	public void PushInvenT_PET()
	{
		ChangeInvenT(InvenT.PET);
	}	
	/// <summary>
	/// Switches tabs. Repeating the current tab does nothing. DisableNewMark runs before m_InvenT
	/// changes, so it clears the marks of the tab being left.
	/// </summary>
	private void ChangeInvenT(InvenT type)
	{
		if(m_InvenT == type)
		{
			return;
		}

		DisableNewMark();
		m_InvenT = type;
		// Lights the chosen tab and dims the others. This needs all five tab array entries, up to
		// InvenT.Max.
		for(int i = 0; i < (int)InvenT.Max; i++)
		{
			if(i == (int)type)
			{
				m_TabActive[i].SetActive(true);
				m_TabDeactive[i].SetActive(false);
				m_LabelTab[i].color = m_TabBtn[i].defaultColor;
			}
			else
			{
				m_TabActive[i].SetActive(false);
				m_TabDeactive[i].SetActive(true);
				m_LabelTab[i].color = m_TabBtn[i].disabledColor;
			}
		}

		// The order is: leave sell mode, rebuild the popup lists with both indices at 0, show the
		// matching count panel, and request a rebuild in the current mode.
		SelectSellCancel();
		RefreshFilter(type); 
		// InvenT.Min equals PARTS, so parts use the general panel. Only COSTUME switches to the
		// costume panel.
		if(m_InvenT == InvenT.Min || m_InvenT == InvenT.INSTANCE || m_InvenT == InvenT.RUNE || m_InvenT == InvenT.PET)
		{
			ShowSelectSellButton(true);
			m_GeneralInvenDspObj.SetActive(true);
			m_CostumeInvenDspObj.SetActive(false);
		}
		else if(m_InvenT == InvenT.COSTUME)
		{
			ShowSelectSellButton(true);
			m_GeneralInvenDspObj.SetActive(false);
			m_CostumeInvenDspObj.SetActive(true);
		}

		SetListInfo(m_DisplayT);
	}

	/// <summary>
	/// Rebuilds both popup lists from text ids for the tab, using name or desc as each Desc flag
	/// says and skipping ids with no text. COSTUME adds only filter entries, so its sort popup is
	/// hidden by the empty-list check below.
	/// </summary>
	private void RefreshFilter(InvenT type)
	{
		m_UiPopUpPartsList.items.Clear();
		m_UiPopUpGradeList.items.Clear();

		if(type == InvenT.PARTS)
		{
			for(int i = 0; i < 8; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PartsFilterTID[i]);
				if(textData == null)
				{
					continue;
				}

				if(EnumDefine.m_PartsFilterTDesc[i] == false)
				{
					m_UiPopUpPartsList.items.Add(textData.name);
				}
				else
				{	
					m_UiPopUpPartsList.items.Add(textData.desc);
				}
			}

			for(int i = 0; i < 3; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PartsSortTID[i]);
				if(textData == null)
				{
					continue;
				}

				if(EnumDefine.m_PartsSortTDesc[i] == false)
				{
					m_UiPopUpGradeList.items.Add(textData.name);
				}
				else
				{	
					m_UiPopUpGradeList.items.Add(textData.desc);
				}
			}
		}
		else if(type == InvenT.INSTANCE)
		{
			for(int i = 0; i < 6; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_InstanceFilterTID[i]);
				if(textData == null)
				{
					continue;
				}

				if(EnumDefine.m_InstanceFilterTDesc[i] == false)
				{
					m_UiPopUpPartsList.items.Add(textData.name);
				}
				else
				{	
					m_UiPopUpPartsList.items.Add(textData.desc);
				}
			}

			for(int i = 0; i < 1; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_InstanceSortTID[i]);
				if(textData == null)
				{
					continue;
				}

				if(EnumDefine.m_InstanceSortTDesc[i] == false)
				{
					m_UiPopUpGradeList.items.Add(textData.name);
				}
				else
				{	
					m_UiPopUpGradeList.items.Add(textData.desc);
				}
			}
		}
		else if(type == InvenT.RUNE)
		{
			for(int i = 0; i < 8; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.RuneFilterTID[i]);
				if(textData == null)
				{
					continue;
				}

				if(EnumDefine.m_RuneFilterTDesc[i] == false)
				{
					m_UiPopUpPartsList.items.Add(textData.name);
				}
				else
				{	
					m_UiPopUpPartsList.items.Add(textData.desc);
				}
			}

			for(int i = 0; i < 1; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_RuneSortTID[i]);
				if(textData == null)
				{
					continue;
				}

				if(EnumDefine.m_RuneSortTDesc[i] == false)
				{
					m_UiPopUpGradeList.items.Add(textData.name);
				}
				else
				{	
					m_UiPopUpGradeList.items.Add(textData.desc);
				}
			}
		}
		else if(type == InvenT.COSTUME)
		{
			for(int i = 0; i < 6; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PartsFilterTID[i]);
				if(textData == null)
				{
					continue;
				}

				if(EnumDefine.m_PartsFilterTDesc[i] == false)
				{
					m_UiPopUpPartsList.items.Add(textData.name);
				}
				else
				{	
					m_UiPopUpPartsList.items.Add(textData.desc);
				}
			}
		}
		else if(type == InvenT.PET)
		{	for(int i = 0; i < 5; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PetFilterTID[i]);
				if(textData == null)
				{
					continue;
				}
				if(EnumDefine.m_PetFilterTDesc[i] == false)
				{
					m_UiPopUpPartsList.items.Add(textData.name);
				}
				else
				{	
					m_UiPopUpPartsList.items.Add(textData.desc);
				}
			}
			for(int i = 0; i < 2; i++)
			{
				TextData textData = FileManager.findTextDataFromId(EnumDefine.m_PetSortTID[i]);
				if(textData == null)
				{
					continue;
				}
				if(EnumDefine.m_PetSortTDesc[i] == false)
				{
					m_UiPopUpGradeList.items.Add(textData.name);
				}
				else
				{	
					m_UiPopUpGradeList.items.Add(textData.desc);
				}
			}
		}
		// Both indices reset to 0, no narrowing and the first sort. Each visible popup also shows
		// its first entry.
		m_CurFilterT = 0;
		m_CurSortT = 0;

		if(m_UiPopUpPartsList.items.Count > 0)
		{
			m_UiPopUpPartsList.gameObject.SetActive(true);
			m_UiPopUpPartsList.value = m_UiPopUpPartsList.items[0];
		}
		else
		{
			m_UiPopUpPartsList.gameObject.SetActive(false);
		}

		if(m_UiPopUpGradeList.items.Count > 0)
		{
			m_UiPopUpGradeList.gameObject.SetActive(true);
			m_UiPopUpGradeList.value = m_UiPopUpGradeList.items[0];
		}
		else
		{
			m_UiPopUpGradeList.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Refreshes the new mark on all five tabs, for example after a sale changes several groups.
	/// </summary>
	public void CheckNewMarkAll()
	{
		CheckNewMark(EnumDefine.ItemGroupT.Min);
		CheckNewMark(EnumDefine.ItemGroupT.Rune);
		CheckNewMark(EnumDefine.ItemGroupT.Parts);
		CheckNewMark(EnumDefine.ItemGroupT.Costume);	
		CheckNewMark(EnumDefine.ItemGroupT.Pet);
	}
	/// <summary>
	/// Maps an item group to its tab and shows that tab's mark when any item in the group is
	/// flagged new.
	/// </summary>
	private void CheckNewMark(EnumDefine.ItemGroupT groupT)
	{
		InvenT invenT = InvenT.None;

		if(groupT == EnumDefine.ItemGroupT.Parts)
		{
			invenT = InvenT.PARTS;
		}
		else if(groupT == EnumDefine.ItemGroupT.Min)
		{
			invenT = InvenT.INSTANCE;
		}
		else if(groupT == EnumDefine.ItemGroupT.Rune)
		{
			invenT = InvenT.RUNE;
		}
		else if(groupT == EnumDefine.ItemGroupT.Costume)
		{
			invenT = InvenT.COSTUME;
		}
		else if(groupT == EnumDefine.ItemGroupT.Pet)
		{
			invenT = InvenT.PET;
		}

		bool isExist = ItemHelper.IsExistNewMarkInItemList(groupT);
		if(isExist)
		{
			m_TabNewMark[(int)invenT].SetActive(true);
		}
		else
		{
			m_TabNewMark[(int)invenT].SetActive(false);
		}
		
	}

	/// <summary>
	/// Enables or disables a tab button and tints its label to match.
	/// </summary>
	private void SetEnableBtn(InvenT invenT, bool bEnable)
	{
		m_TabBtn[(int)invenT].isEnabled = bEnable;
		if(bEnable == true)
		{
			m_LabelTab[(int)invenT].color = m_TabBtn[(int)invenT].defaultColor;
		}
		else
		{
			m_LabelTab[(int)invenT].color = m_TabBtn[(int)invenT].disabledColor;
		}
	}
	
	// swipe를 통해 곧바로 타 인벤으로 진입하는 과정
	public void SetArrangeInvenT(EnumDefine.ItemGroupT itemGroupT)
	{
		// The previous active state is saved so closing can restore it, and the object is
		// activated so the overlay can show.
		m_BackupIsActive = gameObject.activeSelf;
		gameObject.SetActive(true);

		m_IsArrangeMode = true;

		// Registers PushCloseBtnInPopup as the back-button target while the overlay is open.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtnInPopup");

  		Transform anchorTransform = GameObject.Find("UI Root/Camera/Anchor(Center)").transform;
		transform.parent = anchorTransform;
		// The overlay sits 350 units left of the lobby position, so an original x of 100 becomes
		// -250. Its four panels go 20 depth levels above their lobby depths.
		transform.localPosition = new Vector3(-350 + m_OriginalLocalPos.x, m_OriginalLocalPos.y, m_OriginalLocalPos.z);
		m_TopPanel.depth = m_OriginalTopPanelDepth + 20;
		m_ScrollPanel.depth = m_ScrollPanelDepth + 20;
		m_FilterPanel.depth = m_FilterPanelDepth + 20;
		m_SelectSelPopupPanel.depth = m_SelectSelPopupPanelDepth + 20;
		m_CloseBtnObj.SetActive(true);
		m_BackBGObj.SetActive(true);
		m_BoxCollider.enabled = true;

  		// Saved before the mode and tab change so PushCloseBtnInPopup can return to them.
  		m_BackupDisplayT = m_DisplayT;
  		m_BackupInvenT = m_InvenT;
  		
		if(itemGroupT == EnumDefine.ItemGroupT.Pet)
			SetDisplayT(DisplayT.PET);
		else 
			SetDisplayT(DisplayT.GENERAL);

  		// Clearing the tab makes the Push call below pass ChangeInvenT's same-tab guard, so the
  		// filters and list are rebuilt even when the requested tab was already open.
  		m_InvenT = InvenT.None;
		if(itemGroupT == EnumDefine.ItemGroupT.Min)
		{
			PushInvenT_ETC();
		}
		else if(itemGroupT == EnumDefine.ItemGroupT.Rune)
		{
			PushInvenT_RUNE();
		}
		else if(itemGroupT == EnumDefine.ItemGroupT.Parts)
		{
			PushInvenT_PARTS();
		}
		else if(itemGroupT == EnumDefine.ItemGroupT.Costume)
		{
			PushInvenT_Costume();
		}
		else if(itemGroupT == EnumDefine.ItemGroupT.Pet)
		{
			PushInvenT_PET();
		}
		SetSelectSellMode(false) ;
	}
	
	/// <summary>
	/// Closes the overlay and undoes SetArrangeInvenT. Arrange mode is cleared first so that
	/// SetDisplayT applies the lobby tab layout. The tab is cleared to force ChangeInvenT to
	/// rebuild, and the saved active state is restored last.
	/// </summary>
	public void PushCloseBtnInPopup()
	{
		m_IsArrangeMode = false;

		UIHelper.BackRemove();

		Transform anchorTransform = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory/05_Anchor(Center)");
		transform.parent = anchorTransform;
		transform.localPosition = m_OriginalLocalPos;
		m_TopPanel.depth = m_OriginalTopPanelDepth;
		m_ScrollPanel.depth = m_ScrollPanelDepth;
		m_FilterPanel.depth = m_FilterPanelDepth;
		m_SelectSelPopupPanel.depth = m_SelectSelPopupPanelDepth;
		m_CloseBtnObj.SetActive(false);
		m_BackBGObj.SetActive(false);
		m_BoxCollider.enabled = false;

		SetDisplayT(m_BackupDisplayT);
		m_InvenT = InvenT.None;
		ChangeInvenT(m_BackupInvenT);
		gameObject.SetActive(m_BackupIsActive);
	}

	/// <summary>
	/// Maps the current tab to its item group. None gives ItemGroupT.None.
	/// </summary>
	private EnumDefine.ItemGroupT GetItemGroupT()
	{
		EnumDefine.ItemGroupT itemGroupT = EnumDefine.ItemGroupT.None;
		if(m_InvenT == InvenT.PARTS)
		{
			itemGroupT = EnumDefine.ItemGroupT.Parts;
		}
		else if(m_InvenT == InvenT.INSTANCE)
		{
			itemGroupT = EnumDefine.ItemGroupT.Min;
		}
		else if(m_InvenT == InvenT.RUNE)
		{
			itemGroupT = EnumDefine.ItemGroupT.Rune;
		}
		else if(m_InvenT == InvenT.COSTUME)
		{
			itemGroupT = EnumDefine.ItemGroupT.Costume;
		}
		else if(m_InvenT == InvenT.PET)
		{
			itemGroupT = EnumDefine.ItemGroupT.Pet;
		}
		return itemGroupT;
	}

	void Update()
	{
		// The refresh flag is handled first. It calls SetListInfo, which raises
		// m_bReserveSetListInfo, and the check below then consumes it in the same Update, so a
		// refresh costs one frame.
		if(m_bReserveSetListInfoRefresh)
		{
			m_bReserveSetListInfoRefresh = false;
			Apply_SetListInfoRefresh();
		}
		if(m_bReserveSetListInfo)
		{
			m_bReserveSetListInfo = false;
			Apply_SetListInfo();
		}
		// The scroll reset runs after any rebuild in the same frame, so it sees the final cells.
		if(m_bReserveResetPostion)
		{
			m_bReserveResetPostion = false;
			m_ScrollView.ResetPosition();
			m_GridObj.GetComponent<UIGridEx>().ChangeSortKind(m_InvenT, m_CurSortT);
			m_GridObj.GetComponent<UIGridEx>().Reposition();
		}
	}

	/// <summary>
	/// itemIndex indexes the grid's sorted list, not child order. Out-of-range indices log and
	/// return, and valid ones forward to the cell's PushSelf.
	/// </summary>
	public void PushUnit(int itemIndex)
	{	
		List<Transform> itemList = m_GridObj.GetComponent<UIGridEx>().GetSortList();
		if(itemList == null || itemIndex < 0 || itemIndex >= itemList.Count)
		{
			SDebug.Log("Error : itemIndex : " + itemIndex + ", gridNum : " + (itemList == null ? 0 : itemList.Count));
			return;
		}
		GameObject itemObj = itemList[itemIndex].gameObject;

		
        InvenItem_UnitUI itemScript = itemObj.GetComponent<InvenItem_UnitUI>();
		itemScript.PushSelf();
	}
}

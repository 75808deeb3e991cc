/*
 * Shows one hero's equipment: SetInfo picks the hero by job, fills the level, experience and stat
 * labels and the eight equipped-slot icons, then rebuilds the parts and sort popups, whose
 * callbacks drive the inventory grid. The normal and costume tabs share the same slots, popups and
 * grid, and m_IsNormalTab decides whether general or costume items are read. The parts popup
 * rebuilds the grid through SetListInfo. The sort popup only changes the grid's sort kind and
 * leaves the scroll reset to the next Update through m_bReserveResetPostion. SetInfo must run
 * before the buttons or popups are used, because every refresh reads m_heroInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Inven_SimplePartsChange : MonoBehaviour {

    public UIPopupList m_UiPopUpPartsList;

   public UIPopupList m_UiPopUpGradeList;

	public UIScrollView m_ScrollView;
	public GameObject m_GridObj;
	/// <summary>
	/// Grid item template loaded in Awake; SetListInfo uses it to size the grid and to instantiate
	/// extra children when the grid has too few.
	/// </summary>
	GameObject m_Item;
	/// <summary>
	/// Holds an index into the whole PartsFilterT range, not a position in the popup, because the
	/// handler searches every k by text; 0 turns the parts filter in SetListInfo off.
	/// </summary>
	private int m_CurFilterIndex = 0;
	private int m_CurSortIndex = 0;
	
	/// <summary>
	/// Set by the sort popup handler and cleared by the next Update, which then resets the scroll
	/// view and re-sorts the grid.
	/// </summary>
	bool m_bReserveResetPostion = false;
	
	public EnumDefine.JobT GetHeroJobT() {
		return m_heroInfo.m_JobT;
	}
	
	public UILabel m_LabelUITitle;
	public UILabel m_LabelBtnNormal;
	public UILabel m_LabelBtnCostume;
	public UILabel m_LabelBtnStatusDetail;
	
	//player info.
	public UILabel m_LabelLv;
	public UILabel m_LabelJobName;
	public UILabel m_LabelExp;
	public UILabel m_LabelExpValue;
	
	public UILabel m_LabelHP;
	public UILabel m_LabelTotalHP;
	public UILabel m_LabelBonusHP;
	
	public UILabel m_LabelAtt;
	public UILabel m_LabelTotalAtt;
	public UILabel m_LabelBonusAtt;
	
	public UILabel m_LabelDef;
	public UILabel m_LabelTotalDef;
	public UILabel m_LabelBonusDef;
	
	public UILabel m_LabelPartsTab;
	public UILabel m_LabelSortTab;	
	
	public GameObject[] m_CharFace;
	
	public GameObject m_SortSpritAscendingObj;
	public GameObject m_SortSpritDescendingObj;

	public UISlider m_SliderExpGage;

	/// <summary>
	/// True for general items and false for costumes; it selects the inventory group, the equip
	/// lookup, the visible slots and which filter entries are offered.
	/// </summary>
	bool m_IsNormalTab = true;
	
	public GameObject m_SprNormalSlotBack;
	public GameObject m_SprCostumeSlotBack;
	
	public GameObject[] m_ItemIconPos;
	/// <summary>
	/// One slot UI per icon position, created in Awake; index i always shows the same equip slot in
	/// AllRefreshItemIcons.
	/// </summary>
	GameObject[] m_ItemUnitUI = null;
	
	/// <summary>
	/// Stays null until SetInfo runs.
	/// </summary>
	PlayerDataManager.HeroInfo m_heroInfo;

	int[] m_PartUId;
	int[] m_CostumeUId;

    void OnEnable() { }
	
	void OnDisable() {		
	}

	void OnDestroy() {

        m_UiPopUpPartsList = null;

        m_UiPopUpGradeList = null;

		m_ScrollView = null;		
		m_GridObj = null;
		
		m_LabelUITitle = null;
		m_LabelBtnNormal = null;
		m_LabelBtnCostume = null;
		m_LabelBtnStatusDetail = null;
		
		m_LabelLv = null;
		m_LabelJobName = null;
		m_LabelExp = null;
		m_LabelExpValue = null;
		
		m_LabelHP = null;
		m_LabelTotalHP = null;
		m_LabelBonusHP = null;
		
		m_LabelAtt = null;
		m_LabelTotalAtt = null;
		m_LabelBonusAtt = null;
		
		m_LabelDef = null;
		m_LabelTotalDef = null;
		m_LabelBonusDef = null;
		
		m_LabelPartsTab = null;
		m_LabelSortTab = null;

		for (int i = 0; i < m_CharFace.Length; i++) {
			m_CharFace[i] = null;
		}
		m_CharFace = null;

		m_SortSpritAscendingObj = null;
		m_SortSpritDescendingObj = null;

		m_SliderExpGage = null;
		m_Item = null;

		m_SprNormalSlotBack = null;
		m_SprCostumeSlotBack = null;
		for (int i = 0; i < m_ItemIconPos.Length; i++) {
			m_ItemIconPos[i] = null;
		}
		m_ItemIconPos = null;

		for (int i = 0; i < m_ItemUnitUI.Length; i++) {
			m_ItemUnitUI[i] = null;
		}
		m_ItemUnitUI = null;
		
		m_heroInfo = null;
		
		m_PartUId = null;
		m_CostumeUId = null;
	}
	
	/// <summary>
	/// Clears the label and popup text, then builds the slot UIs under each icon position. The
	/// array holds eight entries and indices 0 to 7 are used directly afterwards, so m_ItemIconPos
	/// needs at least eight positions and each load must succeed.
	/// </summary>
	void Awake() {
        UIHelper.ResetUIPopupListContent(m_UiPopUpPartsList );

        UIHelper.ResetUIPopupListContent(m_UiPopUpGradeList);

        UIHelper.ResetUILabelContent(m_LabelUITitle);
		UIHelper.ResetUILabelContent(m_LabelBtnNormal);
		UIHelper.ResetUILabelContent(m_LabelBtnCostume);
		UIHelper.ResetUILabelContent(m_LabelBtnStatusDetail);		
		
		UIHelper.ResetUILabelContent(m_LabelLv);
		UIHelper.ResetUILabelContent(m_LabelJobName);
		UIHelper.ResetUILabelContent(m_LabelExpValue);
		
		UIHelper.ResetUILabelContent(m_LabelHP);
		UIHelper.ResetUILabelContent(m_LabelTotalHP);
		UIHelper.ResetUILabelContent(m_LabelBonusHP);
		
		UIHelper.ResetUILabelContent(m_LabelAtt);
		UIHelper.ResetUILabelContent(m_LabelTotalAtt);
		UIHelper.ResetUILabelContent(m_LabelBonusAtt);
		
		UIHelper.ResetUILabelContent(m_LabelDef);
		UIHelper.ResetUILabelContent(m_LabelTotalDef);
		UIHelper.ResetUILabelContent(m_LabelBonusDef);

		UIHelper.ResetUILabelContent(m_LabelPartsTab);
		UIHelper.ResetUILabelContent(m_LabelSortTab);

		m_Item = UIManager.LoadOriginalPrefab (UIManager.ResPFT.Min);

		GameObject newObj = null;
				
		m_ItemUnitUI = new GameObject[8];
		for (int i = 0; i < m_ItemIconPos.Length; i++) {			
			UIHelper.LoadPrefabUIEx(m_ItemIconPos[i].transform, ref newObj, ref m_ItemUnitUI[i], "UIs/__Basic/", "PF_Inven_Item", "BasicUI.unity3d", true);
			if (m_ItemUnitUI[i] != null) {
				m_ItemUnitUI[i].SetActive(true);
			}
		}
		
		// Tells each slot which part type it stands for; slots 6 and 7 both receive RG and are
		// told apart later only by the RG1 and RG2 lookups.
		m_ItemUnitUI[0].SendMessage("SetEquipPartsT", EnumDefine.PartsT.Min);
		m_ItemUnitUI[1].SendMessage("SetEquipPartsT", EnumDefine.PartsT.HM);
		m_ItemUnitUI[2].SendMessage("SetEquipPartsT", EnumDefine.PartsT.UP);
		m_ItemUnitUI[3].SendMessage("SetEquipPartsT", EnumDefine.PartsT.LW);
		m_ItemUnitUI[4].SendMessage("SetEquipPartsT", EnumDefine.PartsT.BK);
		m_ItemUnitUI[5].SendMessage("SetEquipPartsT", EnumDefine.PartsT.VisualMax);
		m_ItemUnitUI[6].SendMessage("SetEquipPartsT", EnumDefine.PartsT.RG);
		m_ItemUnitUI[7].SendMessage("SetEquipPartsT", EnumDefine.PartsT.RG);
	}
	
	// Use this for initialization
	void Start () {
		// Numbers are text table ids resolved by UIHelper; the costume button reuses id 559 with
		// the final flag set to true.
		UIHelper.SetLabelContent(m_LabelUITitle, 5550, false);
		UIHelper.SetLabelContent(m_LabelHP, 10, false);
		UIHelper.SetLabelContent(m_LabelAtt, 11, false);
		UIHelper.SetLabelContent(m_LabelDef, 12, false);
		UIHelper.SetLabelContent(m_LabelBtnNormal, 559, false);
		UIHelper.SetLabelContent(m_LabelBtnCostume, 559, true);
		UIHelper.SetLabelContent(m_LabelBtnStatusDetail, 721, false);
				
		UIHelper.SetLabelContent(m_LabelPartsTab, 245, false);
		UIHelper.SetLabelContent(m_LabelSortTab, 5464, false);

        // The popup callbacks are wired here, so selection changes made before Start are not
        // handled by this class.
        m_UiPopUpPartsList.onSelectionChange = OnSelectionChangeInPopUpParts;

        m_UiPopUpGradeList.onSelectionChange = OnSelectionChangeInPopUpGrade;
	}

    void OnSelectionChangeInPopUpParts(string item)
    {
        // Selections raised while the panel is inactive are ignored, so the filter index and the
        // grid stay unchanged.
        if (this.gameObject.activeSelf == false)
            return;

        int curFilterKind = -1;

        // Maps the shown text back to a filter index by comparing it with the name or desc of each
        // filter's text entry, whichever the desc flag selects. If two entries share a text, the
        // first index wins, and missing text entries are skipped.
        for (int k = 0; k < (int)EnumDefine.PartsFilterT.Max; k++)
        {
            TextData td = FileManager.findTextDataFromId(EnumDefine.m_PartsFilterTID[k]);
            if (td == null)
                continue;

            if (EnumDefine.m_PartsFilterTDesc[k] == false)
            {
                if (td.name == item)
                {
                    curFilterKind = k;
                    break;
                }
            }
            else
            {
                if (td.desc == item)
                {
                    curFilterKind = k;
                    break;
                }
            }
        }

        // Text that matches no entry leaves the current filter in place and does not rebuild the
        // list.
        if ( curFilterKind < 0 || curFilterKind >= (int)EnumDefine.PartsFilterT.Max )
            return;
       

        m_CurFilterIndex = curFilterKind;
        SetListInfo();
    }

    void OnSelectionChangeInPopUpGrade(string item)
    {

        if (this.gameObject.activeSelf == false)
            return;

        int curSortTKind = -1;

        for (int k = 0; k < (int)EnumDefine.PartsSortT.Max; k++)
        {
            TextData td = FileManager.findTextDataFromId(EnumDefine.m_PartsSortTID[k]);
            if (td == null)
                continue;

            if (EnumDefine.m_PartsSortTDesc[k] == false)
            {
                if (td.name == item)
                {
                    curSortTKind = k;
                    break;
                }
            }
            else
            {
                if (td.desc == item)
                {
                    curSortTKind = k;
                    break;
                }
            }
        }



        if ( curSortTKind < 0 || curSortTKind >= (int)EnumDefine.PartsSortT.Max )
            return;
       


        if (curSortTKind < 0)
            return;

        m_CurSortIndex = curSortTKind;
        // Only the sort kind is applied here. Repositioning and the scroll reset wait for the next
        // Update.
        m_GridObj.GetComponent<UIGridEx>().SetSortKind(m_CurSortIndex);
        m_bReserveResetPostion = true;
    }

    /// <summary>
    /// Refills both popups from the text table and resets filter and sort to 0.
    /// </summary>
    void RefreshFilter()
    {
        m_UiPopUpPartsList.items.Clear();
        m_UiPopUpGradeList.items.Clear();

        for (int i = 0; i < (int)EnumDefine.PartsFilterT.Max; i++)
        {
            // On the costume tab, filter entries from Visual upward are left out, so the costume
            // popup is a shorter prefix of the same list and its positions still match the filter
            // indices.
            if (m_IsNormalTab == false && i >= (int)EnumDefine.PartsFilterT.Visual)
                continue;

            TextData td = FileManager.findTextDataFromId(EnumDefine.m_PartsFilterTID[i]);

            if (td == null)
                continue;

            if (EnumDefine.m_PartsFilterTDesc[i] == false)
            {
                m_UiPopUpPartsList.items.Add(td.name);
            }
            else
            {
                m_UiPopUpPartsList.items.Add(td.desc);
            }
        }

        for (int i = 0; i < (int)EnumDefine.PartsSortT.Max; i++)
        {
            TextData td = FileManager.findTextDataFromId(EnumDefine.m_PartsSortTID[i]);

            if (td == null)
                continue;

            if (EnumDefine.m_PartsSortTDesc[i] == false)
            {
                m_UiPopUpGradeList.items.Add(td.name);
            }
            else
            {
                m_UiPopUpGradeList.items.Add(td.desc);
            }

        }

        // The indices are reset before the popups are assigned, so a callback raised by the value
        // assignment below overwrites them with the first matching entry.
        m_CurFilterIndex = 0;
        m_CurSortIndex = 0;




        if (m_UiPopUpPartsList.items.Count > 0)
        {
            ( (Component)m_UiPopUpPartsList ).gameObject.SetActive(true);

            // The grid is rebuilt only through the parts popup callback, so it depends on this
            // assignment raising onSelectionChange. When the list is empty the popup is hidden and
            // the grid is left as it was.
            m_UiPopUpPartsList.value = m_UiPopUpPartsList.items[0];
        }
        else
        {
            ((Component)m_UiPopUpPartsList).gameObject.SetActive(false);
        }


        if (m_UiPopUpGradeList.items.Count > 0)
        {
            ((Component)m_UiPopUpGradeList).gameObject.SetActive(true);

            m_UiPopUpGradeList.value = m_UiPopUpGradeList.items[0];
        }
        else
        {
            ((Component)m_UiPopUpGradeList).gameObject.SetActive(false);
        }
    }
	
	/// <summary>
	/// Rebuilds the grid for the current tab and filter. The grid is first sized to the inventory
	/// capacity, then items that pass the checks fill children in order, and every child left over
	/// is set to empty. Example: with capacity 30 and 12 matching items, children 0 to 11 get
	/// SetInfo and 12 to 29 get SetEmpty.
	/// </summary>
	void SetListInfo() {
		if( m_GridObj == null )
			return;
		
        // The grid child count follows the inventory size, not the number of items that will pass
        // the filter.
        int num = PlayerDataManager.GetInvenSize(m_IsNormalTab ? EnumDefine.ItemGroupT.ITEM_GENERAL : EnumDefine.ItemGroupT.ITEM_COSTUME);
        UIHelper.MakeGridNum(m_GridObj, num, m_Item, true);

		
		List<_BaseItem> itemList = null;
		itemList = PlayerDataManager.GetItemList(m_IsNormalTab ? EnumDefine.ItemGroupT.ITEM_GENERAL : EnumDefine.ItemGroupT.ITEM_COSTUME );
		int childNum = 0;
		for(int i=0;i<itemList.Count;++i)
		{
			_BaseItem baseItem = itemList[i];
			
			// Only items for this hero's job are listed.
			if( baseItem.GetJobType() != m_heroInfo.m_JobT )
				continue;
			
			if ( m_IsNormalTab )
			{
				EnumDefine.ChEquipT cheT = EnumDefine.ChEquipT.None;
				
				cheT = ItemHelper.FindEquiped(m_heroInfo.m_JobT, baseItem );
				if (cheT != EnumDefine.ChEquipT.None) {
					continue;
				}
				
				// Items already equipped by this hero are skipped, and on the normal tab the three
				// sub-parts equip values are also excluded.
				if( baseItem.GetEquip() == EnumDefine.ChEquipT.SubParts_Min ||
				   baseItem.GetEquip() == EnumDefine.ChEquipT.SubPartsAC ||
				   baseItem.GetEquip() == EnumDefine.ChEquipT.SubPartsWZ )
					continue;
			}
			else
			{
				EnumDefine.ChEquipT cheT = EnumDefine.ChEquipT.None;
				
				cheT = ItemHelper.FindCostumeEquiped(m_heroInfo.m_JobT, baseItem );
				if (cheT != EnumDefine.ChEquipT.None) {
					continue;
				}
			}
			// Each filter index from 1 to 7 keeps one part type. Index 1 keeps items whose part
			// type is 0, and 2 to 7 keep HM, UP, LW, BK, VisualMax and RG in that order. Indices
			// above 7 apply no part check.
			if( m_CurFilterIndex != 0 ) {
				if( baseItem.GetPartsType() != 0 && m_CurFilterIndex == 1 ) {
					continue;
				}
				
				if( baseItem.GetPartsType() != EnumDefine.PartsT.HM && m_CurFilterIndex == 2 ) {
					continue;
				}
				
				if( baseItem.GetPartsType() != EnumDefine.PartsT.UP && m_CurFilterIndex == 3 ) {
					continue;
				}
				
				if( baseItem.GetPartsType() != EnumDefine.PartsT.LW && m_CurFilterIndex == 4 ) {
					continue;
				}
				
				if( baseItem.GetPartsType() != EnumDefine.PartsT.BK && m_CurFilterIndex == 5 ) {
					continue;
				}
				if( baseItem.GetPartsType() != EnumDefine.PartsT.VisualMax && m_CurFilterIndex == 6 ) {
					continue;
				}
				if( baseItem.GetPartsType() != EnumDefine.PartsT.RG && m_CurFilterIndex == 7 ) {
					continue;
				}
			}

			GameObject newObj = null;			
			// Runs only when more items pass than the grid has children. The extra child is logged
			// and created from the template, so every passing item still gets shown.
			if( childNum >= m_GridObj.transform.childCount ) {				
				SDebug.Log( "ItemNum Error unitNum : " + childNum + ", childNum : " + m_GridObj.transform.childCount );				
				newObj = UnityEngine.Object.Instantiate(m_Item, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				newObj.transform.parent = m_GridObj.transform;
			} else {				
				newObj = m_GridObj.transform.GetChild(childNum).gameObject;
			}			
			
			newObj.SetActive(true);
			
			newObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			newObj.SendMessage("SetInvenDspT", Inven_InventoryUI.DisplayT.GENERAL );
			newObj.SendMessage("SetInfo", baseItem);
			childNum++;
		}		
		
		// Children past the last filled one are kept active but set to empty, so the grid keeps
		// its full capacity layout.
		int itemCount = m_GridObj.transform.childCount;
		if (childNum < itemCount) {
			for (int i = childNum ; i < itemCount ; i++) {
				GameObject dest = m_GridObj.transform.GetChild(i).gameObject;
				dest.SetActive(true);
				
				dest.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				dest.SendMessage("SetEmpty");
			}
		}
		// The sort kind is applied before Reposition so the new items are ordered under the
		// current sort choice.
		m_GridObj.GetComponent<UIGridEx>().SetSortKind(m_CurSortIndex);
		m_GridObj.GetComponent<UIGridEx>().Reposition();
		m_ScrollView.ResetPosition();
			
	}
	
	/// <summary>
	/// Entry point that opens the panel for one job. It registers PushCloseBtn for the back button,
	/// always starts on the normal tab, and fetches the hero before the two refreshes that read it.
	/// </summary>
	public void SetInfo( EnumDefine.JobT jobT ) {
        UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");

		m_IsNormalTab = true;
		
		m_heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		
		AllRefreshStatus();
		AllRefreshItemIcons( m_IsNormalTab );
	}
	
	void AllRefreshStatus() {
		// Exactly one face is active, the one at the hero's job index, so m_CharFace needs at
		// least JobT.MAX entries. The job name label uses text id 4000 plus that index.
		for (int i = 0; i < (int)EnumDefine.JobT.MAX ; i++) {
			if (i == (int)m_heroInfo.m_JobT) {
				m_CharFace[i].SetActive(true);
				UIHelper.SetLabelContent(m_LabelJobName, 4000 + i);
			} else {
				m_CharFace[i].SetActive(false);
			}
		}
		
		// GeneralDefine.m_SB is a shared builder, so its length is cleared before each use and its
		// text is read out right away.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}","Lv ", m_heroInfo.m_Lv.ToString() );
		m_LabelLv.text = GeneralDefine.m_SB.ToString();
		
		ulong curNum = 0;
		int maxNum = 0;
		// The helper returns the current and required experience for this level through the refs,
		// and these show as "current/max".
		CommonHelper.GetExpValueForLvUpHero(m_heroInfo.m_Lv, m_heroInfo.m_Exp, ref curNum, ref maxNum );

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}",curNum.ToString(), "/", maxNum.ToString() );
		m_LabelExpValue.text = GeneralDefine.m_SB.ToString();

		float gage = CommonHelper.GetValueForLvUpHero(m_heroInfo.m_Lv, m_heroInfo.m_Exp);
		m_SliderExpGage.value = gage;
	
		UIHelper.SetLabelBaseStatus(m_LabelTotalHP, m_heroInfo.m_JobT, EnumDefine.BaseStatT.Min, false );
		UIHelper.SetLabelBaseStatus(m_LabelBonusHP, m_heroInfo.m_JobT, EnumDefine.BaseStatT.Min, true );
		
		UIHelper.SetLabelBaseStatus(m_LabelTotalAtt, m_heroInfo.m_JobT, EnumDefine.BaseStatT.ATT, false );
		UIHelper.SetLabelBaseStatus(m_LabelBonusAtt, m_heroInfo.m_JobT, EnumDefine.BaseStatT.ATT, true );
		
		UIHelper.SetLabelBaseStatus(m_LabelTotalDef, m_heroInfo.m_JobT, EnumDefine.BaseStatT.DEF, false );
		UIHelper.SetLabelBaseStatus(m_LabelBonusDef, m_heroInfo.m_JobT, EnumDefine.BaseStatT.DEF, true );
	}
	
	void AllRefreshItemIcons( bool isNormal ) {
		_BaseItem targetItem = null;
		
		for (int i = 0; i < m_ItemIconPos.Length; i++) {
			// Every slot is reactivated and emptied first. That way slots hidden by the costume
			// tab come back, and slots with nothing equipped show as empty.
			m_ItemUnitUI[i].SetActive(true);
			m_ItemUnitUI[i].SendMessage("SetEmpty");
		}
		
		if ( isNormal ) {
			m_SprNormalSlotBack.SetActive(true);
			m_SprCostumeSlotBack.SetActive(false);
			targetItem = ItemHelper.GetEquipedItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.Min );
			SetPartUnitUI( m_ItemUnitUI[0], targetItem );
			
			targetItem = ItemHelper.GetEquipedItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.HM );
			SetPartUnitUI( m_ItemUnitUI[1], targetItem );
			
			targetItem = ItemHelper.GetEquipedItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.UP );
			SetPartUnitUI( m_ItemUnitUI[2], targetItem );
			
			targetItem = ItemHelper.GetEquipedItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.LW );
			SetPartUnitUI( m_ItemUnitUI[3], targetItem );
			
			targetItem = ItemHelper.GetEquipedItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.BK );
			SetPartUnitUI( m_ItemUnitUI[4], targetItem );
			
			// Slot 5 takes the MAX_COSTUME equip value, matching the VisualMax part type given to
			// it in Awake.
			targetItem = ItemHelper.GetEquipedItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.MAX_COSTUME );
			SetPartUnitUI( m_ItemUnitUI[5], targetItem );
			
			targetItem = ItemHelper.GetEquipedItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.RG1 );
			SetPartUnitUI( m_ItemUnitUI[6], targetItem );
			
			targetItem = ItemHelper.GetEquipedItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.RG2 );
			SetPartUnitUI( m_ItemUnitUI[7], targetItem );
		}
		else {
			m_SprNormalSlotBack.SetActive(false);
			m_SprCostumeSlotBack.SetActive(true);
			
			targetItem = ItemHelper.GetEquipedCostumeItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.Min );
			SetPartUnitUI( m_ItemUnitUI[0], targetItem );
			
			targetItem = ItemHelper.GetEquipedCostumeItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.HM );
			SetPartUnitUI( m_ItemUnitUI[1], targetItem );
			
			targetItem = ItemHelper.GetEquipedCostumeItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.UP );
			SetPartUnitUI( m_ItemUnitUI[2], targetItem );
			
			targetItem = ItemHelper.GetEquipedCostumeItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.LW );
			SetPartUnitUI( m_ItemUnitUI[3], targetItem );
			
			targetItem = ItemHelper.GetEquipedCostumeItem( m_heroInfo.m_JobT, EnumDefine.ChEquipT.BK );
			SetPartUnitUI( m_ItemUnitUI[4], targetItem );
			
			// The costume tab shows only the first five slots; the rest stay hidden until the
			// normal branch reactivates them.
			m_ItemUnitUI[5].SetActive(false);
			m_ItemUnitUI[6].SetActive(false);
			m_ItemUnitUI[7].SetActive(false);
		}

        // The popups and grid are rebuilt after the slots, so a tab switch also resets filter and
        // sort.
        RefreshFilter();
	}
	
	void SetPartUnitUI( GameObject unitUI, _BaseItem baseitem ) {
		if ( baseitem == null ) {
			unitUI.SendMessage("SetEmpty");
		}
		else {
			unitUI.SendMessage("SetInfo", baseitem );
		}
	}
	
	public void PushBtnNormal() {
		m_IsNormalTab = true;
		
		AllRefreshItemIcons( m_IsNormalTab );
	}
	
	public void PushBtnCostume() {
		m_IsNormalTab = false;
		
		AllRefreshItemIcons( m_IsNormalTab );
	}
	
	/// <summary>
	/// Called after an equip; it refreshes stats, slots and grid, then refreshes the parts view
	/// keyed by nickname and job index. Example: nickname "Name" with job index 2 gives "Name_2".
	/// </summary>
	public void EquipedAction() {
		AllRefreshStatus();
		AllRefreshItemIcons( m_IsNormalTab );
		
		string n = PlayerDataManager.GetNickName();
		int t = (int)m_heroInfo.m_JobT;
		
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}",n, "_", t.ToString());
		string trueName = GeneralDefine.m_SB.ToString();
		
		CommonHelper.RefreshMyPartsInUI(trueName);
	}
	
	/// <summary>
	/// Same refresh as EquipedAction, for a removed item, with the same key format.
	/// </summary>
	public void LiftedAction() {
		AllRefreshStatus();
		AllRefreshItemIcons( m_IsNormalTab );
		
		string n = PlayerDataManager.GetNickName();
		int t = (int)m_heroInfo.m_JobT;
		
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}",n, "_", t.ToString());
		string trueName = GeneralDefine.m_SB.ToString();
		
		CommonHelper.RefreshMyPartsInUI(trueName);
	}
	
	public void PushCloseBtn() {
		UIHelper.BackRemove();

		this.gameObject.SetActive(false);
	}
	
	public void PushDetailBtn() {
		GameObject scnObj = GameObject.Find("_LobbyScene");
		if( scnObj != null ) {
			scnObj.SendMessage("PushDetailStatusBtn");
		}
	}
	
	public void PushSortBtn() {
		// Flips the static PlayerDataManager flag, so the chosen order persists beyond this panel.
		// When the flag was false the ascending sprite is shown and the flag becomes true; the
		// other branch does the reverse. Reposition then reorders the grid.
		if (PlayerDataManager.m_bInvetoryReverseSort == false) {
			m_SortSpritAscendingObj.SetActive(true);
			m_SortSpritDescendingObj.SetActive(false);
			
			PlayerDataManager.m_bInvetoryReverseSort = true;
			
			m_GridObj.GetComponent<UIGridEx>().Reposition();
		}
		else {
			m_SortSpritAscendingObj.SetActive(false);
			m_SortSpritDescendingObj.SetActive(true);
			
			PlayerDataManager.m_bInvetoryReverseSort = false;
			
			m_GridObj.GetComponent<UIGridEx>().Reposition ();
		}
	}

	// Update is called once per frame
	void Update () {
		// The flag is cleared first, so a sort change is handled in exactly one frame. The scroll
		// position is reset before the grid is sorted and repositioned.
		if ( m_bReserveResetPostion ) {
			m_bReserveResetPostion = false;
			m_ScrollView.ResetPosition();
			m_GridObj.GetComponent<UIGridEx>().SetSortKind(m_CurSortIndex);
			m_GridObj.GetComponent<UIGridEx>().Reposition();
		}
	}
}

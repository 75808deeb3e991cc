/*
 * Fills one rune detail panel: icon, name, quality, equip type, main option, up to the label rows'
 * worth of sub options, and the set or rank option line. SetItem is the entry point. It loads the
 * icon prefab once through Init, writes each label from the item and the text tables, and, when a
 * compare item is given, shows up or down markers by comparing each option value with the compare
 * item's value for the same option id. Normal runes show option values and the set section, while
 * extension runes widen the sub-option names and hide the values and the set section.
 * RefreshItemInfo only swaps the stored item and the icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopUp_ItemRune_UnitUI : MonoBehaviour
{
	/// <summary>
	/// Ensures the icon prefab is loaded once, whether Start or SetItem runs first.
	/// </summary>
	private bool m_bInit = false;

	public PopUp_ItemRuneUI.PopUpT m_PopUpT;

	public GameObject m_ItemGuideObj;
	public UILabel m_LabelItemName;
	public UILabel m_LabelQuality;
	public UILabel m_LabelEquipType;
	public UILabel m_LabelMainOptionTitle;
	public UILabel m_LabelSubOptionTitle;
	public UILabel m_LabelSetOptionTitle;
	public UILabel m_LabelSetOptionTitle_Set;
	public UILabel m_LabelMainOptionName;
	public UILabel m_LabelMainOptionValue;

	public GameObject m_MainOptionCompareUpObj;
	public GameObject m_MainOptionCompareDownObj;
	
	/// <summary>
	/// The sub-option loops run on m_LabelSubOptionName.Length and index the other three arrays and
	/// m_SubOptionName_OrgWidth with the same i, so all of them need the same length.
	/// </summary>
	public UILabel[] m_LabelSubOptionName = new UILabel[3];
	public UILabel[] m_LabelSubOptionValue = new UILabel[3];
	public GameObject[] m_SubOptionCompareUpObj = new GameObject[3];
	public GameObject[] m_SubOptionCompareDownObj = new GameObject[3];
	
	public GameObject m_SetOptionObj;
	public UILabel m_LabelSetOptionName;
	public UILabel m_LabelSetOptionValue;
	
	/// <summary>
	/// Holds the authored widths so a Rune can restore them after a RuneEx has widened its
	/// sub-option names in the same panel.
	/// </summary>
	private int[] m_SubOptionName_OrgWidth = new int[3];

	private GameObject m_ItemDspObj;
	private InvenItem_UnitUI m_DspItemScript;

	private _BaseItem m_BaseItem;
	private _BaseItem m_CompItem;

	private PopUp_ItemRuneUI.ViewT m_ViewT = PopUp_ItemRuneUI.ViewT.None;
	
	/// <summary>
	/// Width given to RuneEx sub-option names, which take the space of the value column that is
	/// hidden for them.
	/// </summary>
	private int m_SubOptionName_Width_InExRune = 808;

	// Use this for initialization
	private void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelItemName);
		UIHelper.ResetUILabelContent(m_LabelQuality);
		UIHelper.ResetUILabelContent(m_LabelEquipType);
		UIHelper.ResetUILabelContent(m_LabelMainOptionTitle);
		UIHelper.ResetUILabelContent(m_LabelSubOptionTitle);
		UIHelper.ResetUILabelContent(m_LabelSetOptionTitle);
		UIHelper.ResetUILabelContent(m_LabelSetOptionTitle_Set);
		UIHelper.ResetUILabelContent(m_LabelMainOptionName);
		UIHelper.ResetUILabelContent(m_LabelMainOptionValue);
		UIHelper.ResetUILabelContentArray(m_LabelSubOptionName);
		UIHelper.ResetUILabelContentArray(m_LabelSubOptionValue);
		UIHelper.ResetUILabelContent(m_LabelSetOptionName);
		UIHelper.ResetUILabelContent(m_LabelSetOptionValue);

		// Captured in Awake, before any SetItem call can change the widths.
		for (int i = 0; i < m_LabelSubOptionName.Length; ++i)
		{
			m_SubOptionName_OrgWidth[i] = m_LabelSubOptionName[i].width;
		}
	}
	
	// Use this for destory
	private void OnDestroy()
	{
		m_ItemGuideObj = null;
		m_LabelItemName = null;
		m_LabelQuality = null;
		m_LabelEquipType = null;
		m_LabelMainOptionTitle = null;
		m_LabelSubOptionTitle = null;
		m_LabelSetOptionTitle = null;
		m_LabelSetOptionTitle_Set = null;
		m_LabelMainOptionName = null;
		m_LabelMainOptionValue = null;
		
		m_MainOptionCompareUpObj = null;
		m_MainOptionCompareDownObj = null;

		for (int i = 0; i < m_LabelSubOptionName.Length; ++i)
		{
			m_LabelSubOptionName[i] = null;
		}
		m_LabelSubOptionName = null;

		for (int i = 0; i < m_LabelSubOptionValue.Length; ++i)
		{
			m_LabelSubOptionValue[i] = null;
		}
		m_LabelSubOptionValue = null;

		for (int i = 0; i < m_SubOptionCompareUpObj.Length; ++i)
		{
			m_SubOptionCompareUpObj[i] = null;
		}
		m_SubOptionCompareUpObj = null;
		
		for (int i = 0; i < m_SubOptionCompareDownObj.Length; ++i)
		{
			m_SubOptionCompareDownObj[i] = null;
		}
		m_SubOptionCompareDownObj = null;

		m_SetOptionObj = null;
		m_LabelSetOptionName = null;
		m_LabelSetOptionValue = null;
		
		m_ItemDspObj = null;
		m_DspItemScript = null;

		m_BaseItem = null;
		m_CompItem = null;
	}
	
	private void Init()
	{
		if (m_bInit == false)
		{
			m_bInit = true;

			// Instantiates the icon prefab under m_ItemGuideObj. The reference comes back through
			// m_ItemDspObj.
			UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_ItemGuideObj.transform, ref m_ItemDspObj);
			m_ItemDspObj.SetActive(true);
			m_DspItemScript = m_ItemDspObj.GetComponent<InvenItem_UnitUI>();
		}
	}
	
	// Use this for initialization
	void Start()
	{
		UIHelper.SetContent(m_LabelMainOptionTitle, 5023, false);
		UIHelper.SetContent(m_LabelSetOptionTitle, 5024, false);

		Init();
	}

	public void SetItem(_BaseItem destItem, _BaseItem compItem, PopUp_ItemRuneUI.ViewT viewT)
	{
		// The parent's SetInfo activates this panel and calls SetItem right away, before Unity has
		// run Start, so Init is also needed here.
		if (m_bInit == false)
		{
			Init();
		}
	
		// A null item is logged and leaves the previous content on screen.
		if (destItem == null)
		{
			SDebug.Log("DestItem is NULL");
			return;
		}

		m_ViewT = viewT;

		m_BaseItem = destItem;
		m_CompItem = compItem;

		m_DspItemScript.SetPushPossible(false);
		m_DspItemScript.SetHideGrade(true);
		m_DspItemScript.SetHideCompare(true);		// InvenItem_UnitUI의 AllCompareUI를 감추자
		m_DspItemScript.SetHideLvInfo(true);		// InvenItem_UnitUI의 LvInfo를 안보이게 하자

		m_DspItemScript.SetInfo(destItem);
		m_DspItemScript.HideNewMark();

		m_DspItemScript.SetHideSelectedUI(true);

		// 확장룬인 경우 서브옵션 고유옵션 출력으로 변경. 세트옵션 감추기
		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Rune)
		{
			UIHelper.SetContent(m_LabelSubOptionTitle, 5023, true);
			m_SetOptionObj.SetActive(true);
		}
		else if (m_BaseItem.GetItemType() == EnumDefine.ItemT.RuneEx) // EX RUNE
		{
			UIHelper.SetContent(m_LabelSubOptionTitle, 5004, true);
			m_SetOptionObj.SetActive(false);
		}
    
		TextData textData = null;
		TextData textData_2 = null;
    
		// Adjust the folow item's name
		ItemRefData itemRef = FileManager.findItemRefFromId(m_BaseItem.GetRefID());
		if (itemRef != null)
		{
			if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Rune)
			{
				if (itemRef != null)
				{
					// The zero-based parts type is shown one-based. For example, parts type 2
					// gives "itemRef.Name (3 text)", where text is the name of text entry 5022.
					textData = FileManager.findTextDataFromId(5022);

					// m_SB is a shared StringBuilder. Each use clears it with Length = 0 and reads
					// it with ToString right away, so other writers cannot interleave.
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("{0} ({1} {2})", itemRef.Name, ((int)m_BaseItem.GetPartsType() + 1), textData.name);
					m_LabelItemName.text = GeneralDefine.m_SB.ToString();
				}
			}
			else if (m_BaseItem.GetItemType() == EnumDefine.ItemT.RuneEx)
			{
				m_LabelItemName.text = itemRef.Name;
			}
		}

		// Adjust the Quality
		int nID = EnumDefine.m_QualityTID[(int)m_BaseItem.GetQuality()];
		textData = FileManager.findTextDataFromId(nID);
		textData_2 = FileManager.findTextDataFromId(916);
		
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0} {1}", textData.name, textData_2.name);
		m_LabelQuality.text = GeneralDefine.m_SB.ToString();

		// Adjust the equip type
		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.RuneEx)
		{
			EnumDefine.RunePartsT runePartsT = (EnumDefine.RunePartsT)m_BaseItem.GetPartsType();
			// Only parts types 0 to 2 are looked up in m_RunePartsTID. Any other value is logged,
			// and the label keeps its previous text.
			if ((int)runePartsT >= 0 && (int)runePartsT < 3)
			{
				int id = EnumDefine.m_RunePartsTID[(int)m_BaseItem.GetPartsType()];
				UIHelper.SetContent(m_LabelEquipType, id, false);
			}
			else
			{
				SDebug.Log("RunePartsT Error : " + runePartsT);
			}
		}
		else
		{
			m_LabelEquipType.text = String.Empty;
		}

		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Rune)
		{
			// The item sub type is used as the rune option id. A SetNum of 0 or less empties the
			// title suffix; otherwise it becomes "(SetNum desc)", for example "(4…)". If the data
			// is missing, the suffix is left unchanged.
			int setOptionTypeId = (int)m_BaseItem.GetItemSubType();
			RuneOptionData runeOptData = FileManager.findRuneOptionData(setOptionTypeId);
			if (runeOptData != null)
			{
				if (runeOptData.SetNum <= 0)
				{
					m_LabelSetOptionTitle_Set.text = String.Empty;
				}
				else
				{
					textData = FileManager.findTextDataFromId(5024);
	
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("({0}{1})", runeOptData.SetNum, textData.desc);
	
					m_LabelSetOptionTitle_Set.text = GeneralDefine.m_SB.ToString();
				}
			}
		}

		// Set the Main, Sub Options
		List<_BaseOption> mainOptionkList = m_BaseItem.GetMainOptionList();

		m_MainOptionCompareUpObj.SetActive(false);
		m_MainOptionCompareDownObj.SetActive(false);

		// Only the first main option is shown. An empty list shows text 911 in REWARD_INLOBBY and
		// text 918 in every other view.
		if (mainOptionkList.Count <= 0)
		{
			if (viewT == PopUp_ItemRuneUI.ViewT.REWARD_INLOBBY)
			{
				UIHelper.SetContent(m_LabelMainOptionName, 911, true);
			}
			else
			{
				UIHelper.SetContent(m_LabelMainOptionName, 918, false);
			}

			m_LabelMainOptionValue.text = String.Empty;
		}
		else if (mainOptionkList.Count > 0)
		{
			int optionTypeId = mainOptionkList[0].GetOptionId();
			float optionValue = mainOptionkList[0].GetValue();

			textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optionTypeId]);
			m_LabelMainOptionName.text = textData.name;

			GeneralDefine.m_SB.Length = 0;
			// N1 keeps one decimal place, so 12.5 becomes "12.5%" and 10 becomes "10.0%".
			GeneralDefine.m_SB.AppendFormat("{0}{1}", optionValue.ToString("N1"), "%");
			m_LabelMainOptionValue.text = GeneralDefine.m_SB.ToString();

			// 비교 대상이 있으면 향상 혹은 감소 체크
			if (compItem != null)
			{
				float showCompareValue = compItem.GetMainOptionValue((EnumDefine.OptT)optionTypeId);
				// For example, 12.5 against a compare value of 10.0 shows the up marker, 8.0 shows
				// the down marker, and equal values hide both.
				if (optionValue > showCompareValue)
				{
					m_MainOptionCompareUpObj.SetActive(true);
					m_MainOptionCompareDownObj.SetActive(false);
				}
				else if (optionValue < showCompareValue)
				{
					m_MainOptionCompareUpObj.SetActive(false);
					m_MainOptionCompareDownObj.SetActive(true);
				}
				else
				{
					m_MainOptionCompareUpObj.SetActive(false);
					m_MainOptionCompareDownObj.SetActive(false);
				}
			}
		}

		List<_BaseOption> subOptionList = m_BaseItem.GetSubOptionList();

		// 일단 모두 감춘다
		for (int i = 0; i < m_LabelSubOptionName.Length; ++i)
		{
			m_LabelSubOptionName[i].text = String.Empty;
			m_LabelSubOptionValue[i].gameObject.SetActive(true);
			m_LabelSubOptionValue[i].text = String.Empty;
			
			m_SubOptionCompareUpObj[i].SetActive(false);
			m_SubOptionCompareDownObj[i].SetActive(false);
		}

		// 정보가 없으면 "없음" 출력
		if (subOptionList.Count <= 0)
		{
			if (viewT == PopUp_ItemRuneUI.ViewT.REWARD_INLOBBY)
			{
				UIHelper.SetContent(m_LabelSubOptionName[0], 911, true);
			}
			else
			{
				UIHelper.SetContent(m_LabelSubOptionName[0], 918, false);
			}
		}
		else
		{
			// Option i always goes to row i, so the list is expected to hold no more entries than
			// there are label rows.
			for (int i = 0; i < subOptionList.Count; ++i)
			{
				int optionTypeId = subOptionList[i].GetOptionId();
				
				// 옵션 명
				textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optionTypeId]);
				
				if (m_BaseItem.GetItemType() == EnumDefine.ItemT.RuneEx)
				{
					// For a RuneEx, the name gets the widened width and the value and markers are
					// hidden. A Rune restores the width captured in Awake.
					m_LabelSubOptionName[i].width = m_SubOptionName_Width_InExRune;
					
					m_LabelSubOptionValue[i].gameObject.SetActive(false);
					m_SubOptionCompareUpObj[i].SetActive(false);
					m_SubOptionCompareDownObj[i].SetActive(false);
				}
				else
				{
					m_LabelSubOptionName[i].width = m_SubOptionName_OrgWidth[i];
					m_LabelSubOptionValue[i].gameObject.SetActive(true);
					
					// 옵션 값
					float optionValue = subOptionList[i].GetValue();
				
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("{0}{1}", optionValue.ToString("N1"), "%");
					m_LabelSubOptionValue[i].text = GeneralDefine.m_SB.ToString();
					
					// 비교 대상이 있으면 향상 혹은 감소 체크
					if (compItem != null)
					{
						float showCompareValue = compItem.GetSubOptionValue((EnumDefine.OptT)optionTypeId);
						if (optionValue > showCompareValue)
						{
							m_SubOptionCompareUpObj[i].SetActive(true);
							m_SubOptionCompareDownObj[i].SetActive(false);
						}
						else if (optionValue < showCompareValue)
						{
							m_SubOptionCompareUpObj[i].SetActive(false);
							m_SubOptionCompareDownObj[i].SetActive(true);
						}
						else
						{
							m_SubOptionCompareUpObj[i].SetActive(false);
							m_SubOptionCompareDownObj[i].SetActive(false);
						}
					}
				}

				m_LabelSubOptionName[i].text = textData.name;
			}
		}
		
		// 확장옵션 정보 셋팅
		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Rune)
		{
			// REWARD_INLOBBY builds the set option from the tables: item sub type to
			// RuneOptionData to OptListData. Missing data or a SetNum of 0 or less shows text 918,
			// and a missing OptListData leaves the labels unchanged.
			if (viewT == PopUp_ItemRuneUI.ViewT.REWARD_INLOBBY)
			{
				int setOptionTypeId = (int)m_BaseItem.GetItemSubType();
				RuneOptionData runeOptData = FileManager.findRuneOptionData(setOptionTypeId);
				if (runeOptData == null)
				{
					UIHelper.SetContent(m_LabelSetOptionName, 918, false);
					m_LabelSetOptionValue.text = String.Empty;
				}
				else if (runeOptData.SetNum <= 0)
				{
					UIHelper.SetContent(m_LabelSetOptionName, 918, false);
					m_LabelSetOptionValue.text = String.Empty;
				}
				else
				{
					float optionValue = runeOptData.SetOpt_V;
	
					OptListData optListData = FileManager.findOptListData(runeOptData.SetOpt_Index);
					if (optListData != null)
					{
						textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optListData.OptionID]);
						m_LabelSetOptionName.text = textData.name;
	
						GeneralDefine.m_SB.Length = 0;
						GeneralDefine.m_SB.AppendFormat("{0}{1}", optionValue.ToString("N1"), "%");
						m_LabelSetOptionValue.text = GeneralDefine.m_SB.ToString();
					}
				}
			}
			else
			{
				// 랭크 옵션 정보
				List<_BaseOption> rankOptList = m_BaseItem.GetRankOptionList();

				if (rankOptList.Count <= 0)
				{
					UIHelper.SetContent(m_LabelSetOptionName, 918, false);
					m_LabelSetOptionValue.text = String.Empty;
				}
				else
				{
					int optionTypeId = rankOptList[0].GetOptionId();
					float optionValue = rankOptList[0].GetValue();
					
					textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optionTypeId]);
					m_LabelSetOptionName.text = textData.name;
				
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("{0}{1}", optionValue.ToString("N1"), "%");
					m_LabelSetOptionValue.text = GeneralDefine.m_SB.ToString();
				}
			}
		}
	}
	
	/// <summary>
	/// Updates only the stored item and the icon. The labels and the compare item are left as they
	/// are; PopUp_ItemRuneUI calls this after a lock change.
	/// </summary>
	public void RefreshItemInfo(_BaseItem destItem)
	{
		m_BaseItem = destItem;
		m_DspItemScript.SetInfo(destItem);
	}

	// Update is called once per frame
	void Update()
	{
	}
}

/*
 * Shows the details of one parts item and its rune slots in a panel. Awake clears the labels and
 * creates the item display widget. SetInfoT picks a viewing mode: the player's own item or another
 * user's item. The mode moves the panel, swaps the back and close buttons, and decides where
 * equipped runes are looked up. SetItem fills the name, level, grade row and main stat, then calls
 * RefreshRuneSlot. The slot buttons and the open and lift receivers reuse RefreshRuneSlot.
 * SetInfoT has to run before SetItem, because RefreshRuneSlot and the button handlers branch on
 * m_InfoT.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inven_RuneInfoUI : MonoBehaviour
{
	/// <summary>
	/// Min and MyInfo share the value 0. In None, no mode branch below runs, so equipped rune
	/// sprites are never assigned.
	/// </summary>
	public enum InfoT
	{
		None = -1,

		Min = 0,
		MyInfo = 0,
		OtherUserInfo ,
		Max,
	};

	/// <summary>
	/// Only SetInfoT writes this field; it stays None until SetInfoT is called.
	/// </summary>
	InfoT					m_InfoT = InfoT.None;
	
	public UILabel			m_LabelTitle = null;
	public GameObject		m_ItemGuideObj = null;
	/// <summary>
	/// Not set in the inspector; Awake creates it under m_ItemGuideObj.
	/// </summary>
	GameObject				m_ItemDspObj = null;

	InvenItem_UnitUI		m_DspItemScript = null;
	/// <summary>
	/// The item being shown; it is null until SetItem gets a non-null argument. PushBackBtn,
	/// PushRuneSlot and ShowPopupEmptyUI all read it.
	/// </summary>
	_BaseItem				m_BaseItem = null;

	public UILabel			m_LabelPartsName = null;
	public UILabel			m_LabelItemLevel = null;
	public GameObject[]		m_GradeImg = null;
	public UILabel			m_LabelMainValue = null;
	public UILabel			m_LabelValueInMax = null;

	public GameObject[]		m_LockObj = null;
	public GameObject[]		m_RuneObj = null;
	public UISprite[]		m_SpriteRune = null;

	/// <summary>
	/// Starts at -1, so the first UpdateMagicPowder call rewrites the label unless the count it
	/// reads is also -1.
	/// </summary>
	int						m_PrevMagicPowerNum   = -1;
	public UILabel			m_LabelMagicPowder01  = null;
	int						m_PrevMagicPowerExNum = -1;

	public UILabel			m_LabelSetEffTitle = null;
	/// <summary>
	/// Paired by index with m_LabelSetEffV. RefreshRuneSlot fills at most the first three pairs and
	/// shows the empty text in index 0.
	/// </summary>
	public UILabel[]		m_LabelSetEffN = null;
	public UILabel[]		m_LabelSetEffV = null;
	
	public UILabel			m_LabelExEffTitle = null;
	public UILabel			m_LabelExEffN = null;
	
	public Inven_RuneInfoSlotOpenUI		m_PopupSlotOpenUIScript  = null;
	public Inven_RuneInfoSlotEmptyUI	m_PopupSlotEmptyUIScript = null;

	public GameObject		m_BackBtnObj = null;
	public GameObject		m_CloseBtnObj = null;
	public GameObject		m_BackBGObj = null;
	public BoxCollider		m_BoxCollider = null;
	public GameObject		m_MagicPowderObj_01;


	#region ItemInfo_Base Function
	/// <summary>
	/// Returns null until SetItem has been given an item.
	/// </summary>
	public _BaseItem GetPartsItem()
	{
		return m_BaseItem;
	}
	#endregion


	#region UI Function
	/// <summary>
	/// Runs before SetItem can be used, because SetItem calls m_DspItemScript, which is only
	/// assigned here.
	/// </summary>
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);

		UIHelper.ResetUILabelContent(m_LabelPartsName);
		UIHelper.ResetUILabelContent(m_LabelItemLevel);
		UIHelper.ResetUILabelContent(m_LabelMainValue);
		UIHelper.ResetUILabelContent(m_LabelValueInMax);

		UIHelper.ResetUILabelContent(m_LabelMagicPowder01);

		UIHelper.ResetUILabelContent(m_LabelSetEffTitle);
		UIHelper.ResetUILabelContentArray(m_LabelSetEffN);
		UIHelper.ResetUILabelContentArray(m_LabelSetEffV);

		UIHelper.ResetUILabelContent(m_LabelExEffTitle);
		UIHelper.ResetUILabelContent(m_LabelExEffN);

		// ----

		UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_ItemGuideObj.transform, ref m_ItemDspObj);
		m_ItemDspObj.SetActive(true);

		m_DspItemScript = m_ItemDspObj.GetComponent<InvenItem_UnitUI>();
	}


	/// <summary>
	/// Registers again each time the panel is shown, naming PushBackBtn as the message to send.
	/// PushBackBtn removes the entry again with UIHelper.BackRemove.
	/// </summary>
	void OnEnable()
	{
		// BackBtn Ï≤òÎ¶¨
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
	}
	

	/// <summary>
	/// Each loop indexes an array, so every array field must still be non-null when the object is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
		m_ItemGuideObj = null;
		m_ItemDspObj = null;

		m_LabelTitle = null;

		m_LabelPartsName = null;
		m_LabelItemLevel = null;

		for (int i = 0; i < m_GradeImg.Length; ++i)
			m_GradeImg[i] = null;
		m_GradeImg = null;
		
		m_LabelMainValue = null;
		m_LabelValueInMax = null;

		for (int i = 0; i < m_LockObj.Length; ++i)
			m_LockObj[i] = null;
		m_LockObj = null;

		for (int i = 0; i < m_RuneObj.Length; ++i)
			m_RuneObj[i] = null;
		m_RuneObj = null;

		for (int i = 0; i < m_SpriteRune.Length; ++i)
			m_SpriteRune[i] = null;
		m_SpriteRune = null;

		m_LabelMagicPowder01 = null;

		m_LabelSetEffTitle = null;
		for (int i = 0; i < m_LabelSetEffN.Length; ++i)
			m_LabelSetEffN[i] = null;
		m_LabelSetEffN = null;

		for (int i = 0; i < m_LabelSetEffV.Length; ++i)
			m_LabelSetEffV[i] = null;
		m_LabelSetEffV = null;

		m_LabelExEffTitle = null;
		m_LabelExEffN = null;

		m_DspItemScript = null;
		m_BaseItem = null;

		m_PopupSlotOpenUIScript  = null;
		m_PopupSlotEmptyUIScript = null;

		m_BackBtnObj = null;
		m_CloseBtnObj = null;
		m_BackBGObj = null;
		m_BoxCollider = null;
		m_MagicPowderObj_01 = null;
	}
	

	// Use this for initialization
	void Start ()
	{
		// infoT Ï†ïÎ≥¥Î°ú Ïù∏Ìï¥ Ï§ëÎ≥µÎêòÎäî LabelÎì§...  Í∑∏ÎÉ• Ïó¨Í∏∞ÏÑú Ìïú Î≤àÎßå ÏÑ∏ÌåÖÌïòÍ∏∞Î°ú ÌïòÏûê-_-
		UIHelper.SetContent(m_LabelTitle, 5003, false);
		// Both effect titles use text 5004 and differ only in the flag argument. None of the
		// titles depend on the item, so they are set once here.
		UIHelper.SetContent(m_LabelSetEffTitle, 5004, false);
		UIHelper.SetContent(m_LabelExEffTitle, 5004, true);

		// Closes any slot popup that is already active, so the panel starts with no slot popup
		// open.
		if (m_PopupSlotOpenUIScript.gameObject.activeSelf)
			m_PopupSlotOpenUIScript.PushCloseBtn();
		if (m_PopupSlotEmptyUIScript.gameObject.activeSelf)
			m_PopupSlotEmptyUIScript.PushCloseBtn();
	}
	#endregion



	#region Custom Function

	// ### SetInfo...
	public void SetInfoT (InfoT infoT)
	{
		m_InfoT = infoT;
		
		// Own item: the panel is parented under the inventory panel's center anchor at the origin.
		// The back button is shown, the close button and backdrop are hidden, the collider is off,
		// and the powder counter is visible.
		if (m_InfoT == InfoT.MyInfo)
		{
			// ÎÇ¥Í∞Ä Î≥º Îïå...
			Transform parentTr = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory/05_Anchor(Center)");
			this.transform.parent = parentTr;
			this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			
			m_BackBtnObj.SetActive(true);
			m_CloseBtnObj.SetActive(false);
			m_BackBGObj.SetActive(false);

			m_BoxCollider.enabled = false;
			m_MagicPowderObj_01.SetActive(true);
		}
		else if (m_InfoT == InfoT.OtherUserInfo)
		{
			// Other user's item: the panel goes under the root center anchor at (300, 65), with
			// the close button, backdrop and collider on. The powder counter is hidden, and
			// UpdateMagicPowder also returns early in this mode.
			Transform parentTr = GameObject.Find("UI Root/Camera/Anchor(Center)").transform;
			this.transform.parent = parentTr;
			this.transform.localPosition = new Vector3(300.0f, 65.0f, 0.0f);
			
			m_BackBtnObj.SetActive(false);
			m_CloseBtnObj.SetActive(true);
			m_BackBGObj.SetActive(true);

			m_BoxCollider.enabled = true;
			m_MagicPowderObj_01.SetActive(false);
		}
	}

	
	/// <summary>
	/// A null argument is logged and ignored, so the previous item and labels stay on screen.
	/// </summary>
	public void SetItem (_BaseItem destItem)
	{
		if (destItem == null)
		{
			SDebug.Log("DestItem is NULL");
			return;
		}

		m_BaseItem = destItem;

		// 01. Ã£Í∏∞(ItemDspObj) ÏÑ§Ï†ï...
		m_DspItemScript.SetPushPossible(false);
		// The widget's own grade and level are hidden because this panel draws its grade row and
		// level label itself.
		m_DspItemScript.SetHideGrade(true);
		m_DspItemScript.SetHideCompare(true);
		m_DspItemScript.SetHideLvInfo(true);
		m_DspItemScript.SetInfo(destItem);
		
		// 02. Î∂ÄÌíà Ïù¥Î¶Ñ(Grade, ItemLv)...
		TextData rateTextData = null;

		// The name and level are written only when reference data is found, and the level only for
		// the Parts item type. Otherwise those labels keep the previous item's text.
		ItemRefData itemData = FileManager.findItemRefFromId(m_BaseItem.GetRefID());
		if (itemData != null)
		{
			m_LabelPartsName.text = itemData.Name;
			m_LabelPartsName.color = UIHelper.GetGradeColor(m_BaseItem.GetGrade());

			if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Parts)
			{
				// GeneralDefine.m_SB is a shared builder. Its length is reset to 0 before each
				// use, and the string is taken out at once.
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("Lv {0} / {1}", m_BaseItem.GetLevel(), m_BaseItem.GetMaxLevel());
				m_LabelItemLevel.text = GeneralDefine.m_SB.ToString();
			}
		}

		// Every grade image is hidden first, so images lit for a previous item do not stay on.
		for (int i = 0; i < GeneralDefine.m_MaxGrade; ++i)
			m_GradeImg[i].SetActive(false);
		// Up to grade 6, images 0 to grade-1 are lit, so grade 4 lights 0 through 3. Above 6, only
		// image grade-1 is lit, so grade 8 lights image 7 alone. Grade 0 lights none.
		for (int i = 0; i < GeneralDefine.m_MaxGrade; ++i)
		{
			if (m_BaseItem.GetGrade() > 6)
			{
				if ((m_BaseItem.GetGrade()-1) == i)
					m_GradeImg[i].SetActive(true);
			}
			else
			{
				if ((m_BaseItem.GetGrade()-1) >= i)
					m_GradeImg[i].SetActive(true);
			}
		}


		// 03. Ï£ºÏò†Ìö®Í≥º(PartsMainOption, OptionInMaxGrowth), RuneÏÑ§Ï†ï...
		UIHelper.SetContentArgs(m_LabelValueInMax, 303, false, ((int)m_BaseItem.GetAttAndDefInMaxGrowth(true)).ToString());

		// Attack wins over defense. The int cast truncates, so an attack of 120.7 shows as "name :
		// 120". If both are 0, the label keeps its old text and "Error" is logged.
		if (m_BaseItem.GetAtt() > 0)
		{
			rateTextData = FileManager.findTextDataFromId(11);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0} : {1}", rateTextData.name, ((int)m_BaseItem.GetAtt()).ToString());
			m_LabelMainValue.text = GeneralDefine.m_SB.ToString();
		}
		else if (m_BaseItem.GetDef() > 0)
		{
			rateTextData = FileManager.findTextDataFromId(12);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0} : {1}", rateTextData.name, ((int)m_BaseItem.GetDef()).ToString());
			m_LabelMainValue.text = GeneralDefine.m_SB.ToString();
		}
		else
		{
			SDebug.Log("Error");
		}

		// Runs last, because it reads m_BaseItem and m_InfoT, which are both set by now.
		RefreshRuneSlot();
	}

	
	/// <summary>
	/// Walks slot indices 0 to 6, cast to RuneSlotT, so m_LockObj, m_RuneObj and m_SpriteRune need
	/// at least seven entries. It then rebuilds the set and special effect labels from the item's
	/// rune option lists.
	/// </summary>
	void RefreshRuneSlot()
	{
		for (int i = 0; i < 7; ++i)
		{
			EnumDefine.RuneSlotStateT state = m_BaseItem.GetStateRuneSlot((EnumDefine.RuneSlotT)i);
			// A closed slot shows both the lock and the rune sprite, tinted a translucent grey. An
			// open slot hides both. An equipped slot shows only the rune.
			if (state == EnumDefine.RuneSlotStateT.Close)
			{
				m_LockObj[i].SetActive(true);
				m_RuneObj[i].SetActive(true);
				m_SpriteRune[i].color = new Color(0.5882353f, 0.5882353f, 0.5882353f, 0.5882353f);
			}
			else if (state == EnumDefine.RuneSlotStateT.Open)
			{
				m_LockObj[i].SetActive(false);
				m_RuneObj[i].SetActive(false);
			}
			else if (state == EnumDefine.RuneSlotStateT.EquipedRun)
			{
				m_LockObj[i].SetActive(false);
				m_RuneObj[i].SetActive(true);

				// Ï†ïÎ≥¥Ï∞ΩÏúºÎ°ú Î°úÏª¨ Î£¨ÏùÑ Í∞ÄÏ†∏ÏôÄÏïºÌïòÎäïÍ≤ΩÏö∞ÏôÄ Ïñ∏Ìå©Ï∞ΩÏúºÎ°ú Î£¨Î¶¨Ïä§Ìä∏Î•º Î≥¥ÎÇ¥Ï£ºÎäî Í≤ΩÏö∞Î°ú ÎÇòÎ≠áÏäµÎãàÎã§.
				
				int runeUid = m_BaseItem.GetRuneUid((EnumDefine.RuneSlotT)i);
				_BaseItem destRuneItem = null;

				// Own item: the rune comes from the player's data. Other user: it comes from the
				// parts item's own rune list.
				if (m_InfoT == InfoT.MyInfo)
					destRuneItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Rune, runeUid, true);
				else if (m_InfoT == InfoT.OtherUserInfo)
					destRuneItem = m_BaseItem.FindRuneItemInRuneList(runeUid);

				// If the rune is not found, the sprite keeps whatever atlas, name and color it had
				// before.
				if (destRuneItem != null)
				{
					ItemRefData	itemData = FileManager.findItemRefFromId(destRuneItem.GetRefID());
					if (itemData != null)
					{
						// The atlas named in the rune's reference data is loaded for each slot
						// from the basic UI bundle.
						UIAtlas uiAtlas = UIHelper.LoadAtlas("UIs/__Basic/", itemData.Atlas, "BasicUI.unity3d");

						m_SpriteRune[i].atlas = uiAtlas;
						m_SpriteRune[i].spriteName = itemData.Icon;
					}

					m_SpriteRune[i].color = UIHelper.GetItemSpriteColor(destRuneItem.GetItemType(), destRuneItem.GetQuality(), destRuneItem.GetAttributeT());
				}
			}
		}

		// All effect labels are cleared before refilling, so entries from an item with more
		// options do not linger.
		for (int i = 0; i < m_LabelSetEffN.Length; ++i)
			m_LabelSetEffN[i].text = string.Empty;
		for (int i = 0; i < m_LabelSetEffV.Length; ++i)
			m_LabelSetEffV[i].text = string.Empty;
		m_LabelExEffN.text = string.Empty;

		TextData optTData = null;

		// ÏÑ∏Ìä∏ Ìö®Í≥º ÏÑ∏ÌåÖ...
		List<_BaseOption> setOptList = m_BaseItem.GetRuneSetOptionList();
		// With no set options, only the first name label gets text 918; the value labels stay
		// empty.
		if (setOptList.Count <= 0)
		{
			UIHelper.SetContent(m_LabelSetEffN[0], 918, false);
		}
		else
		{
			for (int i = 0; i < setOptList.Count; ++i)
			{
				// Index 3 and above stops the loop, so at most three set options are shown and
				// larger counts are logged.
				if (i > 2)
				{
					SDebug.Log("Error SetOptionList Count : " + setOptList.Count);
					break;
				}

				int optId = setOptList[i].GetOptionId();
				float optVal = setOptList[i].GetValue();

				// The option id indexes EnumDefine.m_OptTTextID to find the text entry that holds
				// the option name.
				optTData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optId]);

				m_LabelSetEffN[i].text = optTData.name;

				GeneralDefine.m_SB.Length = 0;
				// The N1 format gives one decimal place, so 12.345 shows as "12.3%". The
				// separators follow the current culture.
				GeneralDefine.m_SB.AppendFormat("{0}{1}", optVal.ToString("N1"), "%");
				
				m_LabelSetEffV[i].text = GeneralDefine.m_SB.ToString();
			}
		}

		// ÌäπÏàò Ìö®Í≥º 
		List<_BaseOption> exOptList = m_BaseItem.GetRuneExOptionList();
		if (exOptList.Count <= 0)
		{
			UIHelper.SetContent(m_LabelExEffN, 918, false);
		}
		else
		{
			// Only the first special option is used, and only its name is written to the label.
			int		optId = exOptList[0].GetOptionId();
			float	optVal = exOptList[0].GetValue();
			
			optTData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optId]);

			m_LabelExEffN.text = optTData.name;
		}
	}


	/// <summary>
	/// Pops the back-button entry first. In MyInfo it then restores the character info panel and
	/// the inventory list. In every mode it ends by hiding this panel.
	/// </summary>
	public void PushBackBtn()
	{
		UIHelper.BackRemove();

		if (m_InfoT == InfoT.MyInfo)
		{
			ItemHelper.ClearSelectedInfo();
			
			GameObject destCharInfoObj = UIHelper.GetInven_CharInfoUI();
			// Stays None when the character info panel is not found, which later selects the
			// GENERAL list.
			Inven_CharInfoUI.EquipT tmpEquipT = Inven_CharInfoUI.EquipT.None;
			if (destCharInfoObj != null)
			{
				destCharInfoObj.SetActive(true);
				Inven_CharInfoUI charInfoScript = destCharInfoObj.GetComponent<Inven_CharInfoUI>();
				tmpEquipT = charInfoScript.GetCurEquipT();
			}
			
			EnumDefine.JobT destJobT = PlayerDataManager.GetActiveJobT();
			
			// If the active job has this item equipped, the character panel is told which slot to
			// show, and both character info views are marked for an update.
			EnumDefine.ChEquipT checkEquiped = ItemHelper.FindEquiped(destJobT, m_BaseItem);
			if (checkEquiped != EnumDefine.ChEquipT.None)
			{
				// Ïû•Ï∞©Ï§ëÏù∏ Î∂ÄÌíà...
				if (destCharInfoObj != null)
					destCharInfoObj.SendMessage("SetInfoEquipedParts", checkEquiped);
				
				Inven_CharInfoUI.ReserveUpdateCharInfo();
				WaitRoom_SingleUI.ReserveUpdateCharInfo();
			}
			
			// Sub parts also mark both character info views for an update. An item can match both
			// checks.
			if (ItemHelper.IsSubParts(destJobT, m_BaseItem))
			{
				// ÏÑúÎ∏å Î∂ÄÌíà...
				Inven_CharInfoUI.ReserveUpdateCharInfo();
				WaitRoom_SingleUI.ReserveUpdateCharInfo();
			}

			// SUB equip mode reopens the inventory on the SUBPARTS list, and any other mode uses
			// GENERAL. Both then select the parts tab.
			if (tmpEquipT == Inven_CharInfoUI.EquipT.SUB)
			{
				GameObject destInvenObj = UIHelper.GetInven_GeneralInvenUI();
				destInvenObj.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.SUBPARTS);
				destInvenObj.SendMessage("PushInvenT_PARTS");
			}
			else
			{
				GameObject destInvenObj = UIHelper.GetInven_GeneralInvenUI();
				destInvenObj.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.GENERAL);
				destInvenObj.SendMessage("PushInvenT_PARTS");
			}
		}
		else if (m_InfoT == InfoT.OtherUserInfo)
		{
			
		}

		// Reached in both modes, since the OtherUserInfo branch has no steps of its own.
		gameObject.SetActive(false);
	}


	/// <summary>
	/// Called every frame from Update. The text entries and powder count are read each time, but
	/// the label is rebuilt only when the count differs from the cached value. It reads as "name :
	/// count" plus the suffix text.
	/// </summary>
	void UpdateMagicPowder()
	{
		if (m_InfoT == InfoT.OtherUserInfo)
			return;

		TextData destTD1 = FileManager.findTextDataFromId(5005);
		TextData destTD2 = FileManager.findTextDataFromId(239);
		
		int curMPNum = ItemHelper.GetNumInvenItemByItemT(EnumDefine.ItemT.MagicPowder, 0);
		if (m_PrevMagicPowerNum != curMPNum)
		{
			m_PrevMagicPowerNum = curMPNum;
			
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0} : {1}{2}", destTD1.name, m_PrevMagicPowerNum, destTD2.name);
			m_LabelMagicPowder01.text = GeneralDefine.m_SB.ToString();
		}
	}

	
	/// <summary>
	/// Closed slot in MyInfo opens the slot-open popup. Open slot does nothing. Equipped slot opens
	/// the rune popup in either mode, with the lift and lock buttons only in MyInfo. A closed slot
	/// viewed as another user does nothing.
	/// </summary>
	void PushRuneSlot(EnumDefine.RuneSlotT slotT)
	{
		EnumDefine.RuneSlotStateT tmpState = m_BaseItem.GetStateRuneSlot(slotT);
		if (tmpState == EnumDefine.RuneSlotStateT.Close && m_InfoT == InfoT.MyInfo)
		{
			m_PopupSlotOpenUIScript.gameObject.SetActive(true);
			m_PopupSlotOpenUIScript.SetInfo(slotT, m_BaseItem);
		}
		else if (tmpState == EnumDefine.RuneSlotStateT.Open && m_InfoT == InfoT.MyInfo)
		{
		}
		else if (tmpState == EnumDefine.RuneSlotStateT.EquipedRun)
		{
			// The uid is read as a long and cast to int for both lookups.
			long runeUid = m_BaseItem.GetRuneUid(slotT);
			_BaseItem runeItem = null;
			
			if (m_InfoT == InfoT.MyInfo)
				runeItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Rune, (int)runeUid, true);
			else if (m_InfoT == InfoT.OtherUserInfo)
				runeItem = m_BaseItem.FindRuneItemInRuneList((int)runeUid);
			
			if (runeItem != null)
			{
				GameObject popUpItemRuneUIObj = UIHelper.GetPopUpItemRuneUI();
				if (popUpItemRuneUIObj != null)
				{
					popUpItemRuneUIObj.SetActive(true);
					PopUp_ItemRuneUI popUpItemRuneUIScript = popUpItemRuneUIObj.GetComponent<PopUp_ItemRuneUI>();
					popUpItemRuneUIScript.SetInfo(runeItem, null, PopUp_ItemRuneUI.ViewT.Basic);

					if (m_InfoT == InfoT.MyInfo)
					{
						popUpItemRuneUIScript.ShowLiftBtn();
						popUpItemRuneUIScript.ShowLockBtn();
					}
				}
			}
			else
			{
				SDebug.Log("Not Found RuneBaseItem infoT : " + m_InfoT + ", runeUid : " + runeUid);
			}
		}
	}


	/// <summary>
	/// Button targets, one per slot. Slot 1 passes RuneSlotT.Min instead of a SLOT_01 member.
	/// </summary>
	public void PushRuneSlot_01()
	{
		PushRuneSlot(EnumDefine.RuneSlotT.Min);
	}
	public void PushRuneSlot_02()
	{
		PushRuneSlot(EnumDefine.RuneSlotT.SLOT_02);
	}
	public void PushRuneSlot_03()
	{
		PushRuneSlot(EnumDefine.RuneSlotT.SLOT_03);
	}
	public void PushRuneSlot_04()
	{
		PushRuneSlot(EnumDefine.RuneSlotT.SLOT_04);
	}
	public void PushRuneSlot_05()
	{
		PushRuneSlot(EnumDefine.RuneSlotT.SLOT_05);
	}
	public void PushRuneSlot_06()
	{
		PushRuneSlot(EnumDefine.RuneSlotT.SLOT_06);
	}
	public void PushRuneSlot_07()
	{
		PushRuneSlot(EnumDefine.RuneSlotT.SLOT_07);
	}


	// ## PopupInfo...
	public void RecvOpenRuneSlot(int itemUid, EnumDefine.RuneSlotT slotT)
	{
		// Closes the slot-open popup, then opens the slot on the player's parts item with this
		// uid. RefreshRuneSlot redraws m_BaseItem, so the panel shows the change only when
		// destItem is that same object.
		m_PopupSlotOpenUIScript.PushCloseBtn();

		_BaseItem destItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, itemUid, true);
		if (destItem != null)
		{
			destItem.OpenRuneSlot(slotT);
			RefreshRuneSlot();
			
			SndManager.PlaySnd(67);

			// Once every slot is open, a mission check is sent. Its last argument is chosen by
			// parts type: UI gives 0, HM/UP/LW/BK give 1, LM/RG give 2, and any other type is
			// logged.
			if (destItem.IsAllOpenRuneSlot())
			{
				if (destItem.GetPartsType() == EnumDefine.PartsT.UI)
				{
					// ÏóÖÏ†Å4_1 ÏÇ¨Ïö©...
					PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.ALLOPEN_RUNESLOT, 1, 0);
				}
				else if (destItem.GetPartsType() == EnumDefine.PartsT.HM || destItem.GetPartsType() == EnumDefine.PartsT.UP ||
				         destItem.GetPartsType() == EnumDefine.PartsT.LW || destItem.GetPartsType() == EnumDefine.PartsT.BK)
				{
					// ÏóÖÏ†Å4_2 ÏÇ¨Ïö©...
					PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.ALLOPEN_RUNESLOT, 1, 1);
				}
				else if (destItem.GetPartsType() == EnumDefine.PartsT.LM || destItem.GetPartsType() == EnumDefine.PartsT.RG)
				{
					// ÏóÖÏ†Å4_15 ÏÇ¨Ïö©...
					PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.ALLOPEN_RUNESLOT, 1, 2);
				}
				else
				{
					SDebug.Log("Error In Parts AllOpenRuneSlot ItemUID : " + destItem.GetUid() + ", partsT : " + destItem.GetPartsType());
				}
			}
		}
	}

	
	public void RecvLiftRuneSlot(int itemUid, EnumDefine.RuneSlotT slotT)
	{
		// Closes the empty-slot popup and, if present, the rune popup found by name. It then lifts
		// the rune from the player's parts item and redraws the slots.
		m_PopupSlotEmptyUIScript.PushCloseBtn();

		// ---------------------------

		GameObject destPopUpItemRuneUIObj = GameObject.Find("PF_PopUp_ItemRuneUI");
		if (destPopUpItemRuneUIObj != null && destPopUpItemRuneUIObj.activeSelf)
		{
			destPopUpItemRuneUIObj.SendMessage("PushCloseBtn");
		}

		// ---

		_BaseItem destItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, itemUid, true);
		if (destItem != null)
		{
			destItem.LiftRuneSlot(slotT);
			RefreshRuneSlot();
		}
	}

	
	// itemUidÎäî ÏÑ∏ÌåÖÌïòÏßÄÏïäÏïÑÎèÑ destItemÏù¥ Ï°¥Ïû¨Ìï† Í≤ΩÏö∞ Ïó¨Í∏∞ÏÑú ÏÑ∏ÌåÖ Ìï¥Ï§ò~
	public void ShowPopupEmptyUI(_BaseItem destItem)
	{
		// Hands the popup both the item on display and the given item.
		m_PopupSlotEmptyUIScript.gameObject.SetActive(true);
		m_PopupSlotEmptyUIScript.SetInfo(m_BaseItem, destItem);
	}


	void Update()
	{
		// Drives UpdateMagicPowder once per frame while the panel is active.
		UpdateMagicPowder();
	}
	#endregion
}

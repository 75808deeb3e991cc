using UnityEngine;

/// <summary>
/// One inventory slot. The item picture, grade and level are drawn by the StrengthItem_UnitUI of
/// the slot; this adds the inventory marks (new, selected, equipped, better than the worn item),
/// the empty slot look, and what a tap does in each inventory display: pick the item for the open
/// screen, mark it for selling, or open its detail popup.
/// </summary>
public class InvenItem_UnitUI : MonoBehaviour
{
	public StrengthItem_UnitUI	m_StrengthItem		= null;
	public GameObject			m_NewMarkObj		= null;
	public GameObject			m_SelectedUI		= null;
	public GameObject			m_EquipMarkObj		= null;
	public GameObject			m_CompareUpObj		= null;
	public GameObject			m_CompareDownObj	= null;
	public GameObject			m_EmptySlotObj		= null;
	public UILabel				m_LabelStackCount	= null;
	public GameObject			m_PossibleSummonObj	= null;

	_BaseItem					m_BaseItem			= null;
	bool						m_bPushPossible		= true;
	bool						m_bHideCompare		= false;
	bool						m_bHideLvInfo		= false;
	bool						m_bHideGrade		= false;
	bool						m_bHideSelectedUI	= false;
	bool						m_bShowEmptySlot	= true;
	bool						m_bDspT				= false;
	EnumDefine.InvenUnitDspT	m_DspT;
	Inven_InventoryUI.DisplayT	m_InvenDspT			= Inven_InventoryUI.DisplayT.GENERAL;

	/// <summary>
	/// The popup that opened this slot; it is hidden while the item's detail popup is up.
	/// </summary>
	GameObject					m_BackupGameObj		= null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelStackCount);
	}

	void OnDestroy()
	{
		m_StrengthItem = null;
		m_NewMarkObj = null;
		m_SelectedUI = null;
		m_EquipMarkObj = null;
		m_CompareUpObj = null;
		m_CompareDownObj = null;
		m_EmptySlotObj = null;
		m_LabelStackCount = null;
		m_PossibleSummonObj = null;
		m_BaseItem = null;
		m_BackupGameObj = null;
	}

	public _BaseItem GetBaseItem()
	{
		return m_BaseItem;
	}

	public int GetUid()
	{
		return (m_BaseItem != null) ? m_BaseItem.GetUid() : 0;
	}

	public void SetPushPossible(bool bPossible)
	{
		m_bPushPossible = bPossible;
		if (m_StrengthItem != null)
		{
			m_StrengthItem.SetPushPossible(bPossible);
		}
	}

	/// <summary>
	/// Reward and gacha slots only show an item; a tap opens its simple detail.
	/// </summary>
	public void SetDspT(EnumDefine.InvenUnitDspT dspT)
	{
		m_DspT = dspT;
		m_bDspT = true;
		SetHideCompare(true);
	}

	public void SetInvenDspT(Inven_InventoryUI.DisplayT invenDspT)
	{
		m_InvenDspT = invenDspT;
	}

	public void SetBackupGameObj(GameObject backupObj)
	{
		m_BackupGameObj = backupObj;
	}

	public void SetHideGrade(bool bHide)
	{
		m_bHideGrade = bHide;
		if (bHide && m_StrengthItem != null)
		{
			m_StrengthItem.SetHideGradeParentObj();
		}
	}

	public void SetHideCompare(bool bHide)
	{
		m_bHideCompare = bHide;
		CheckCompareMark();
	}

	public void SetHideLvInfo(bool bHide)
	{
		m_bHideLvInfo = bHide;
		if (m_StrengthItem != null && m_StrengthItem.m_LvObj != null)
		{
			m_StrengthItem.m_LvObj.SetActive(bHide == false && m_BaseItem != null);
		}
	}

	public void SetHideSelectedUI(bool bHide)
	{
		m_bHideSelectedUI = bHide;
		if (bHide && m_SelectedUI != null)
		{
			m_SelectedUI.SetActive(false);
		}
	}

	/// <summary>
	/// Whether an empty slot shows its empty frame.
	/// </summary>
	public void ShowEmptySlot(bool bShow)
	{
		m_bShowEmptySlot = bShow;
		if (m_EmptySlotObj != null)
		{
			m_EmptySlotObj.SetActive(bShow && m_BaseItem == null);
		}
	}

	public void SetEmpty()
	{
		m_BaseItem = null;
		if (m_StrengthItem != null)
		{
			m_StrengthItem.SetEmpty();
		}
		SetMarkActive(m_NewMarkObj, false);
		SetMarkActive(m_SelectedUI, false);
		SetMarkActive(m_EquipMarkObj, false);
		SetMarkActive(m_CompareUpObj, false);
		SetMarkActive(m_CompareDownObj, false);
		SetMarkActive(m_EmptySlotObj, m_bShowEmptySlot);
		SetMarkActive(m_PossibleSummonObj, false);
		UIHelper.ResetUILabelContent(m_LabelStackCount);
		m_bPushPossible = true;
	}

	/// <summary>
	/// A row of the pet summon list marks a pet whose summon materials the player holds.
	/// </summary>
	public void SetPossibleSummon(bool bPossible)
	{
		SetMarkActive(m_PossibleSummonObj, bPossible);
	}

	static void SetMarkActive(GameObject markObj, bool bActive)
	{
		if (markObj != null && markObj.activeSelf != bActive)
		{
			markObj.SetActive(bActive);
		}
	}

	public void SetInfo(_BaseItem item)
	{
		if (item == null)
		{
			SetEmpty();
			return;
		}

		m_BaseItem = item;
		if (m_StrengthItem != null)
		{
			m_StrengthItem.SetInfo(item);
			m_StrengthItem.SetPushPossible(m_bPushPossible);
			if (m_bHideGrade)
			{
				m_StrengthItem.SetHideGradeParentObj();
			}
			if (m_bHideLvInfo && m_StrengthItem.m_LvObj != null)
			{
				m_StrengthItem.m_LvObj.SetActive(false);
			}
		}

		SetMarkActive(m_EmptySlotObj, false);
		SetMarkActive(m_NewMarkObj, item.IsNewMark() && m_bDspT == false);
		SetMarkActive(m_SelectedUI, m_bHideSelectedUI == false && IsSelectedForSell());

		// Stackable items show their count (reward slots show the amount they give).
		int count = (m_bDspT && item.GetAmount() > 0) ? item.GetAmount() : item.GetStackCount();
		UIHelper.SetContent(m_LabelStackCount, (item.GetMaxStackCount() > 1 || m_bDspT) && count > 1 ? count.ToString() : string.Empty);

		CheckEquip();
		CheckCompareMark();
	}

	public void HideNewMark()
	{
		SetMarkActive(m_NewMarkObj, false);
	}

	public void SetSelectedActive(bool bActive)
	{
		SetMarkActive(m_SelectedUI, bActive && m_bHideSelectedUI == false);
	}

	bool IsSelectedForSell()
	{
		return PlayerDataManager.GetSelectSellMode() && PlayerDataManager.IsInclideSelectSellIteme(this);
	}

	/// <summary>
	/// Marks an item worn by any hero (main, sub, costume or pet slot).
	/// </summary>
	public void CheckEquip()
	{
		bool bEquip = false;
		if (m_BaseItem != null && m_bDspT == false)
		{
			for (int i = (int)EnumDefine.JobT.Min; i < (int)EnumDefine.JobT.Max && bEquip == false; ++i)
			{
				EnumDefine.JobT jobT = (EnumDefine.JobT)i;
				bEquip = ItemHelper.FindEquiped(jobT, m_BaseItem) != EnumDefine.ChEquipT.None
					|| ItemHelper.IsSubParts(jobT, m_BaseItem)
					|| ItemHelper.FindCostumeEquiped(jobT, m_BaseItem) != EnumDefine.ChEquipT.None
					|| ItemHelper.FindPetEquiped(jobT, m_BaseItem) >= 0;
			}
		}
		SetMarkActive(m_EquipMarkObj, bEquip);
	}

	/// <summary>
	/// Arrows telling whether a part is stronger or weaker than the one the active hero wears in
	/// its slot.
	/// </summary>
	public void CheckCompareMark()
	{
		bool bUp = false;
		bool bDown = false;
		if (m_bHideCompare == false && m_BaseItem != null && m_BaseItem.GetItemType() == EnumDefine.ItemT.Parts)
		{
			EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
			bool bWearable = (m_BaseItem.GetJobType() == EnumDefine.JobT.None || m_BaseItem.GetJobType() == jobT);
			if (bWearable && ItemHelper.FindEquiped(jobT, m_BaseItem) == EnumDefine.ChEquipT.None)
			{
				_BaseItem equipItem = ItemHelper.GetEquipedItem(jobT, EnumDefine.ConvertEquipT(m_BaseItem.GetPartsType()));
				float myValue = m_BaseItem.GetAtt() + m_BaseItem.GetDef();
				float equipValue = (equipItem != null) ? equipItem.GetAtt() + equipItem.GetDef() : 0f;
				bUp = myValue > equipValue;
				bDown = myValue < equipValue;
			}
		}
		SetMarkActive(m_CompareUpObj, bUp);
		SetMarkActive(m_CompareDownObj, bDown);
	}

	/// <summary>
	/// A tap: in sell mode the item is marked or unmarked for selling; reward slots open the item's
	/// simple detail; inventory slots go to the open upgrade screen or the detail popup.
	/// </summary>
	public void PushSelf()
	{
		if (m_bPushPossible == false || m_BaseItem == null)
		{
			return;
		}

		if (m_bDspT)
		{
			ShowSimpleDetail();
			return;
		}

		if (m_InvenDspT == Inven_InventoryUI.DisplayT.GENERAL && PlayerDataManager.GetSelectSellMode())
		{
			SndManager.PlaySnd(33);
			if (PlayerDataManager.IsInclideSelectSellIteme(this))
			{
				PlayerDataManager.DeleteSelectSellItem(this);
				SetSelectedActive(false);
			}
			else
			{
				PlayerDataManager.AddSelectSellItme(this);
				SetSelectedActive(true);
			}
			return;
		}

		if (m_InvenDspT == Inven_InventoryUI.DisplayT.RUNESYNTHESIS)
		{
			GameObject lobbyObj = GameObject.Find("_LobbyScene");
			if (lobbyObj != null)
			{
				GameObject synthesisObj = lobbyObj.GetComponent<LobbyScene>().GetInven_SynthesisRuneUI();
				if (synthesisObj != null && synthesisObj.activeSelf)
				{
					// A rune already put in comes out again (PopRune keeps the main one); another
					// goes into the next empty place of the three.
					Inven_SynthesisRuneUI synthesis = synthesisObj.GetComponent<Inven_SynthesisRuneUI>();
					SndManager.PlaySnd(33);
					if (synthesis.ThisRunePos(m_BaseItem) >= 0)
					{
						synthesis.PopRune(m_BaseItem);
					}
					else if (synthesis.GetRuneStackCount() < 3)
					{
						synthesis.InputRune(m_BaseItem);
					}
					bool bIn = synthesis.ThisRunePos(m_BaseItem) >= 0;
					m_BaseItem.SetItemSelected(bIn);
					SetSelectedActive(bIn);
					return;
				}
			}
		}

		// A rune opens the rune pop-up (ExTutorialTrig_013 taps the list's first rune for it): with the
		// rune screen open, a rune in no part can go into its part; one in no part can be sold.
		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Rune || m_BaseItem.GetItemType() == EnumDefine.ItemT.RuneEx)
		{
			GameObject runePopUpObj = UIHelper.GetPopUpItemRuneUI();
			if (runePopUpObj != null)
			{
				SndManager.PlaySnd(33);
				runePopUpObj.SetActive(true);
				PopUp_ItemRuneUI runePopUp = runePopUpObj.GetComponent<PopUp_ItemRuneUI>();
				runePopUp.SetInfo(m_BaseItem, null, PopUp_ItemRuneUI.ViewT.Basic);
				bool bEquiped = ItemHelper.IsEquipedRune(m_BaseItem);
				GameObject runeInfoUI = GameObject.Find("PF_Inven_RuneInfoUI");
				if (bEquiped == false && runeInfoUI != null && runeInfoUI.activeSelf)
				{
					runePopUp.ShowEquipBtn();
				}
				if (bEquiped == false)
				{
					runePopUp.ShowSellBtn();
				}
				runePopUp.ShowLockBtn();
			}
			return;
		}

		if (AddToGrowthUI())
		{
			return;
		}

		// A pet of the pet list opens its info with the actions (equip, growth...); the pet view of
		// StrengthItem_UnitUI hides them (SetHideActionBtn), which leaves no way to put a pet on.
		if (m_InvenDspT == Inven_InventoryUI.DisplayT.PET && m_BaseItem.GetItemType() == EnumDefine.ItemT.Pet)
		{
			GameObject petInfoUI = UIHelper.GetPopUpPetInfoUI();
			if (petInfoUI != null)
			{
				SndManager.PlaySnd(33);
				petInfoUI.SetActive(true);
				petInfoUI.SendMessage("SetInfo", m_BaseItem);
				petInfoUI.SendMessage("SetRightViewT", Popup_PetInfoUI.RightViewT.DetailInfo);
			}
			return;
		}

		if (m_StrengthItem != null)
		{
			m_StrengthItem.PushSelf();
		}
		else
		{
			ShowSimpleDetail();
		}
	}

	/// <summary>
	/// In the list of an open growth screen (level growth, rank-up, mix, pet level growth) a tap puts the
	/// item in the screen's next material slot, up to its stack count; a material already in the
	/// slots is left to StrengthItem_UnitUI, which takes it back (false). Nothing is added while the
	/// screen plays its result, when the slots are full, or when the materials already take the main
	/// item to its top level or rank (the screen's own notice).
	/// </summary>
	bool AddToGrowthUI()
	{
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if (lobbyObj == null)
		{
			return false;
		}
		LobbyScene lobbyScene = lobbyObj.GetComponent<LobbyScene>();
		int uid = m_BaseItem.GetUid();
		GameObject growthUI = null;
		bool bBusy = false;
		bool bFull = false;
		int topTextId = 0;
		switch (m_InvenDspT)
		{
			case Inven_InventoryUI.DisplayT.LVGROWTH:
			{
				growthUI = lobbyScene.GetInven_LvGrowthUI();
				Inven_LvGrowthUI lvGrowth = growthUI.GetComponent<Inven_LvGrowthUI>();
				if (growthUI.activeSelf == false || lvGrowth.IsSubItem(uid))
				{
					return false;
				}
				bBusy = lvGrowth.IsPlayingAni();
				bFull = lvGrowth.GetCurSubItemNum() >= lvGrowth.m_GuidePosSubItem.Length || lvGrowth.GetNumInSubItemList(m_BaseItem) >= m_BaseItem.GetStackCount();
				topTextId = lvGrowth.IsMaxGrowth() ? 276 : 0;
				break;
			}
			case Inven_InventoryUI.DisplayT.RANKUP:
			{
				growthUI = lobbyScene.GetInven_RankUpUI();
				Inven_RankUpUI rankUp = growthUI.GetComponent<Inven_RankUpUI>();
				if (growthUI.activeSelf == false || rankUp.IsSubItem(uid))
				{
					return false;
				}
				bBusy = rankUp.IsPlayingAni();
				bFull = rankUp.GetCurSubItemNum() >= rankUp.m_GuidePosSubItem.Length || rankUp.GetNumInSubItemList(m_BaseItem) >= m_BaseItem.GetStackCount();
				topTextId = rankUp.IsMaxRank() ? 87 : 0;
				break;
			}
			case Inven_InventoryUI.DisplayT.PETLVGROWTH:
			{
				growthUI = lobbyScene.GetInven_PetLvGrowthUI();
				Pet_LvGrowthUI petLvGrowth = growthUI.GetComponent<Pet_LvGrowthUI>();
				if (growthUI.activeSelf == false || petLvGrowth.IsSubItem(uid))
				{
					return false;
				}
				bBusy = petLvGrowth.IsPlayingAni();
				bFull = petLvGrowth.GetCurSubItemNum() >= petLvGrowth.m_GuidePosSubItem.Length || petLvGrowth.GetNumInSubItemList(m_BaseItem) >= m_BaseItem.GetStackCount();
				break;
			}
			case Inven_InventoryUI.DisplayT.EVOLUTION:
			{
				// The mix screen refuses a material past its slots itself (Add_SubItem).
				growthUI = lobbyScene.GetInven_MixUI();
				Inven_MixUI mix = growthUI.GetComponent<Inven_MixUI>();
				if (growthUI.activeSelf == false || mix.IsSubItem(uid))
				{
					return false;
				}
				bBusy = mix.IsPlayingAni();
				break;
			}
			case Inven_InventoryUI.DisplayT.LIMIT_BREAK:
			{
				// The limit break screen takes one material part; a tap on it again is
				// StrengthItem_UnitUI's (PopMaterialItem).
				growthUI = lobbyScene.GetInven_ItemLimitBreakUI();
				Inven_LimitBreakUI limitBreak = growthUI.GetComponent<Inven_LimitBreakUI>();
				if (growthUI.activeSelf == false || limitBreak.IsMaterialItem(uid))
				{
					return false;
				}
				m_BaseItem.SetItemSelected(true);
				limitBreak.InputMaterialItem(m_BaseItem);
				return true;
			}
			default:
				return false;
		}

		if (bBusy || bFull)
		{
			return true;
		}
		if (topTextId > 0)
		{
			SndManager.PlaySnd(34);
			UIHelper.PopupUI_SmallOk(topTextId);
			return true;
		}
		m_BaseItem.SetItemSelected(true);
		SetSelectedActive(true);
		growthUI.SendMessage("Add_SubItem", m_BaseItem);
		return true;
	}

	void ShowSimpleDetail()
	{
		GameObject popupItemUI = UIHelper.GetPopUpItemUI();
		if (popupItemUI == null)
		{
			return;
		}

		SndManager.PlaySnd(33);
		if (m_BackupGameObj != null)
		{
			m_BackupGameObj.SetActive(false);
			popupItemUI.SendMessage("SetBackupGameObj", m_BackupGameObj);
		}
		popupItemUI.SetActive(true);
		popupItemUI.SendMessage("ShowItemSimpleUI", m_BaseItem);
	}
}

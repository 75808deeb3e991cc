using UnityEngine;

/// <summary>
/// Pop-up for one part or costume of the inventory, optionally beside the item worn in its slot
/// for comparison (m_PopUpCompare). Its buttons equip or take off the item, sell, lock or salvage
/// it, and open the growth, rank-up, mix and rune screens with it; the server's replies come back
/// through the Recv* methods. Other item kinds are shown in the simple pop-up it holds.
/// </summary>
public class PopUp_ItemUI : MonoBehaviour
{
	public GameObject			m_PopUpBase;		// 선택한 아이템
	public GameObject			m_PopUpCompare;		// 장착중인 아이템 (비교)

	public UILabel				m_LabelName;
	public UILabel				m_LabelLevel;
	public UILabel				m_LabelAtt;
	public UILabel				m_LabelDef;

	public UILabel				m_LabelCompName;
	public UILabel				m_LabelCompLevel;
	public UILabel				m_LabelCompAtt;
	public UILabel				m_LabelCompDef;

	public GameObject			m_ButtonsObj;		// 버튼 전체
	public GameObject			m_EquipBtn;
	public GameObject			m_LiftBtn;
	public GameObject			m_SubEquipBtn;
	public GameObject			m_SellBtn;
	public GameObject			m_LockBtn;
	public GameObject			m_DecompBtn;
	public GameObject			m_VisualBtn;
	public GameObject			m_StrengthBtn;
	public GameObject			m_LvGrowthBtn;
	public GameObject			m_MixBtn;
	public GameObject			m_RuneBtn;
	public GameObject			m_LimitBreakBtn;

	public PopUp_SimpleItemUI	m_SimpleItemUI;

	_BaseItem					m_BaseItem = null;
	_BaseItem					m_CompItem = null;

	/// <summary>
	/// The ring slot the compare view chose ("RG1" or "RG2"); empty for every other part.
	/// </summary>
	string						m_ExtraPos = string.Empty;

	int							m_SellPrice = 0;

	/// <summary>
	/// Screen hidden while the pop-up shows (a material view that opened it); it comes back when
	/// the pop-up closes.
	/// </summary>
	GameObject					m_BackupGameObj = null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelLevel);
		UIHelper.ResetUILabelContent(m_LabelAtt);
		UIHelper.ResetUILabelContent(m_LabelDef);
		UIHelper.ResetUILabelContent(m_LabelCompName);
		UIHelper.ResetUILabelContent(m_LabelCompLevel);
		UIHelper.ResetUILabelContent(m_LabelCompAtt);
		UIHelper.ResetUILabelContent(m_LabelCompDef);
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");
	}

	void OnDestroy()
	{
		m_PopUpBase = null;
		m_PopUpCompare = null;
		m_LabelName = null;
		m_LabelLevel = null;
		m_LabelAtt = null;
		m_LabelDef = null;
		m_LabelCompName = null;
		m_LabelCompLevel = null;
		m_LabelCompAtt = null;
		m_LabelCompDef = null;
		m_ButtonsObj = null;
		m_EquipBtn = null;
		m_LiftBtn = null;
		m_SubEquipBtn = null;
		m_SellBtn = null;
		m_LockBtn = null;
		m_DecompBtn = null;
		m_VisualBtn = null;
		m_StrengthBtn = null;
		m_LvGrowthBtn = null;
		m_MixBtn = null;
		m_RuneBtn = null;
		m_LimitBreakBtn = null;
		m_SimpleItemUI = null;
		m_BaseItem = null;
		m_CompItem = null;
		m_BackupGameObj = null;
	}

	public void SetBackupGameObj(GameObject backupObj)
	{
		m_BackupGameObj = backupObj;
	}

	#region Show
	/// <summary>
	/// The item alone, without comparison; the buttons follow the item's state.
	/// </summary>
	public void ShowItem(_BaseItem item)
	{
		ShowCompareItem(null, item, string.Empty);
	}

	/// <summary>
	/// item beside equippedItem, the one worn in the slot it would go to (null for an empty slot).
	/// extraPos names the ring slot chosen for a ring.
	/// </summary>
	public void ShowCompareItem(_BaseItem equippedItem, _BaseItem item, string extraPos)
	{
		m_BaseItem = item;
		m_CompItem = equippedItem;
		m_ExtraPos = (extraPos != null) ? extraPos : string.Empty;

		m_SimpleItemUI.gameObject.SetActive(false);
		m_PopUpBase.SetActive(true);
		SetItemLabels(m_BaseItem, m_LabelName, m_LabelLevel, m_LabelAtt, m_LabelDef);

		m_PopUpCompare.SetActive(m_CompItem != null);
		if (m_CompItem != null)
		{
			SetItemLabels(m_CompItem, m_LabelCompName, m_LabelCompLevel, m_LabelCompAtt, m_LabelCompDef);
		}

		m_ButtonsObj.SetActive(true);
		RefreshButtons();
	}

	/// <summary>
	/// Items that are neither parts nor costumes go to the simple pop-up, which hands its back
	/// button to this one.
	/// </summary>
	public void ShowItemSimpleUI(_BaseItem item)
	{
		m_BaseItem = item;
		m_CompItem = null;

		m_PopUpBase.SetActive(false);
		m_PopUpCompare.SetActive(false);
		m_ButtonsObj.SetActive(false);

		m_SimpleItemUI.gameObject.SetActive(true);
		m_SimpleItemUI.SetParentObj(this.gameObject);
		m_SimpleItemUI.SetInfo(item);
	}

	/// <summary>
	/// Screens that only show the item (the weapon skill screen) hide every button.
	/// </summary>
	public void ShowUIButton(bool bShow)
	{
		m_ButtonsObj.SetActive(bShow);
	}

	/// <summary>
	/// Redraws the item after a screen behind the pop-up changed it.
	/// </summary>
	public void RefreshBaseItem()
	{
		if (m_BaseItem == null)
		{
			return;
		}

		SetItemLabels(m_BaseItem, m_LabelName, m_LabelLevel, m_LabelAtt, m_LabelDef);
		RefreshButtons();
	}

	void SetItemLabels(_BaseItem item, UILabel labelName, UILabel labelLevel, UILabel labelAtt, UILabel labelDef)
	{
		ItemRefData refData = FileManager.findItemRefFromId(item.GetRefID());
		labelName.text = (refData != null) ? refData.Name : string.Empty;
		labelName.color = UIHelper.GetGradeColor(item.GetGrade());

		labelLevel.text = "Lv" + item.GetLevel().ToString();

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)item.GetAtt());
		labelAtt.text = GeneralDefine.m_SB.ToString();

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)item.GetDef());
		labelDef.text = GeneralDefine.m_SB.ToString();
	}

	/// <summary>
	/// Equip or take off depending on whether the item is worn; the growth screens only for parts,
	/// the visual switch only for worn costumes, and items of another job cannot be put on.
	/// </summary>
	void RefreshButtons()
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		bool bParts = (m_BaseItem.GetItemType() == EnumDefine.ItemT.Parts);
		bool bEquiped = IsEquiped();
		bool bSubParts = bParts && ItemHelper.IsSubParts(jobT, m_BaseItem);
		bool bOtherJob = (m_BaseItem.GetJobType() != EnumDefine.JobT.None && m_BaseItem.GetJobType() != jobT);

		m_EquipBtn.SetActive(bEquiped == false && bSubParts == false && bOtherJob == false);
		m_LiftBtn.SetActive(bEquiped);
		m_SubEquipBtn.SetActive(bParts && bEquiped == false && bSubParts == false && bOtherJob == false);
		m_SellBtn.SetActive(bEquiped == false && bSubParts == false);
		m_DecompBtn.SetActive(bParts && bEquiped == false && bSubParts == false);
		m_LockBtn.SetActive(true);
		m_VisualBtn.SetActive(bParts == false && bEquiped);
		m_StrengthBtn.SetActive(bParts);
		m_LvGrowthBtn.SetActive(bParts);
		m_MixBtn.SetActive(bParts);
		m_RuneBtn.SetActive(bParts);
		m_LimitBreakBtn.SetActive(bParts && m_BaseItem.IsLimitBreakOK());
	}

	bool IsEquiped()
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Costume)
		{
			return ItemHelper.FindCostumeEquiped(jobT, m_BaseItem) != EnumDefine.ChEquipT.None;
		}
		return ItemHelper.FindEquiped(jobT, m_BaseItem) != EnumDefine.ChEquipT.None;
	}
	#endregion

	#region Close
	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		this.gameObject.SetActive(false);

		if (m_BackupGameObj != null)
		{
			m_BackupGameObj.SetActive(true);
			m_BackupGameObj = null;
		}
	}

	/// <summary>
	/// Sent by the simple pop-up when it closes (it has taken its own back entry off already).
	/// </summary>
	public void PushBackBtn()
	{
		PushCloseBtn();
	}
	#endregion

	#region Equip
	/// <summary>
	/// The slot the item goes to: the slot of its part kind, for rings the one the compare view
	/// chose.
	/// </summary>
	EnumDefine.ChEquipT GetTargetEquipT()
	{
		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Parts && m_BaseItem.GetPartsType() == EnumDefine.PartsT.RG)
		{
			return (m_ExtraPos == "RG2") ? EnumDefine.ChEquipT.Accessory_RG2_TopShow : EnumDefine.ChEquipT.Accessory_RG1_TopShow;
		}
		return EnumDefine.ConvertEquipT(m_BaseItem.GetPartsType());
	}

	public void PushEquipBtn()
	{
		if (m_BaseItem == null)
		{
			return;
		}

		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		EnumDefine.ChEquipT equipT = GetTargetEquipT();

		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Costume)
		{
			int unEquipUid = heroInfo.m_CostumeEquip[(int)equipT];
			if (DebugForTestUI.IsLocalTest())
			{
				RecvCostumeEquip(jobT, equipT, m_BaseItem.GetUid(), unEquipUid);
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_EquipCostumeItem(jobT, equipT, m_BaseItem.GetUid(), unEquipUid);
			}
		}
		else
		{
			int unEquipUid = heroInfo.m_Equip[(int)equipT];
			if (DebugForTestUI.IsLocalTest())
			{
				RecvEquip(jobT, equipT, m_BaseItem.GetUid(), unEquipUid);
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_EquipItem(jobT, equipT, m_BaseItem.GetUid(), unEquipUid);
			}
		}
	}

	public void PushLiftBtn()
	{
		if (m_BaseItem == null)
		{
			return;
		}

		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Costume)
		{
			if (DebugForTestUI.IsLocalTest())
			{
				RecvCostumeLift(m_BaseItem.GetUid());
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_UnEquipCostumeItem(m_BaseItem.GetUid());
			}
		}
		else
		{
			if (DebugForTestUI.IsLocalTest())
			{
				RecvLift(m_BaseItem.GetUid());
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_UnEquipItem(m_BaseItem.GetUid());
			}
		}
	}

	/// <summary>
	/// Puts the part among the active hero's sub parts, which all carry the job's one sub-part
	/// mark (SubParts_Min, SubPartsAC, SubPartsWZ, as Inven_CharSubPartsUI lists them); with all
	/// m_SubPartsSize places taken nothing is sent.
	/// </summary>
	public void PushSubEquipBtn()
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null || m_BaseItem == null)
		{
			return;
		}

		System.Collections.Generic.List<_BaseItem> subParts = ItemHelper.GetEquipedSubPartsList(jobT);
		if (subParts.Count >= heroInfo.m_SubPartsSize)
		{
			return;
		}

		HttpSendHelper.Instance.SendMsg_SwapSubEquipItem(m_BaseItem.GetUid(), (int)EnumDefine.ChEquipT.SubParts_Min + (int)jobT);
	}

	/// <summary>
	/// The server put equipUid on in slot and took unEquipUid off (0 for none).
	/// </summary>
	public void RecvEquip(EnumDefine.JobT jobT, EnumDefine.ChEquipT slot, int equipUid, int unEquipUid)
	{
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null)
		{
			SDebug.Log("Error RecvEquip jobT : " + jobT);
			return;
		}

		heroInfo.m_Equip[(int)slot] = equipUid;
		ApplyEquip(EnumDefine.ItemGroupT.Parts, slot, equipUid, unEquipUid);
	}

	public void RecvLift(int equipUid)
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		_BaseItem item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, equipUid, true);
		EnumDefine.ChEquipT slot = ItemHelper.FindEquiped(jobT, item);
		if (heroInfo != null && slot != EnumDefine.ChEquipT.None)
		{
			heroInfo.m_Equip[(int)slot] = 0;
		}
		ApplyEquip(EnumDefine.ItemGroupT.Parts, EnumDefine.ChEquipT.None, 0, equipUid);
	}

	public void RecvCostumeEquip(EnumDefine.JobT jobT, EnumDefine.ChEquipT slot, int equipUid, int unEquipUid)
	{
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null)
		{
			SDebug.Log("Error RecvCostumeEquip jobT : " + jobT);
			return;
		}

		heroInfo.m_CostumeEquip[(int)slot] = equipUid;
		ApplyEquip(EnumDefine.ItemGroupT.Costume, slot, equipUid, unEquipUid);
	}

	public void RecvCostumeLift(int equipUid)
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		_BaseItem item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Costume, equipUid, true);
		EnumDefine.ChEquipT slot = ItemHelper.FindCostumeEquiped(jobT, item);
		if (heroInfo != null && slot != EnumDefine.ChEquipT.None)
		{
			heroInfo.m_CostumeEquip[(int)slot] = 0;
		}
		ApplyEquip(EnumDefine.ItemGroupT.Costume, EnumDefine.ChEquipT.None, 0, equipUid);
	}

	/// <summary>
	/// Marks the items, redraws the hero and every screen that shows the equipment, and closes.
	/// </summary>
	void ApplyEquip(EnumDefine.ItemGroupT groupT, EnumDefine.ChEquipT slot, int equipUid, int unEquipUid)
	{
		if (unEquipUid > 0)
		{
			_BaseItem oldItem = PlayerDataManager.GetItem(groupT, unEquipUid, true);
			if (oldItem != null)
			{
				oldItem.SetEquip(EnumDefine.ChEquipT.None);
			}
		}

		if (equipUid > 0)
		{
			_BaseItem newItem = PlayerDataManager.GetItem(groupT, equipUid, true);
			if (newItem != null)
			{
				newItem.SetEquip(slot);
				newItem.SetNewMark(false);
			}
		}

		SndManager.PlaySnd(63);

		Inven_CharInfoUI.ReserveUpdateCharInfo();
		WaitRoom_SingleUI.ReserveUpdateCharInfo();

		GameObject invenUI = UIHelper.GetInven_GeneralInvenUI();
		if (invenUI != null)
		{
			invenUI.SendMessage("SetListInfoRefresh");
		}

		// The lobby's hero of the active job wears the change, as Inven_SimplePartsChange.EquipedAction does.
		CommonHelper.RefreshMyPartsInUI(PlayerDataManager.GetNickName() + "_" + ((int)PlayerDataManager.GetActiveJobT()).ToString());

		PushCloseBtn();
	}

	public void PushVisualBtn()
	{
		if (m_BaseItem == null)
		{
			return;
		}

		// The type names the costume slot whose look is switched.
		EnumDefine.ChEquipT slot = ItemHelper.FindCostumeEquiped(PlayerDataManager.GetActiveJobT(), m_BaseItem);
		int show = m_BaseItem.IsShowVisual() ? 0 : 1;
		HttpSendHelper.Instance.SendMsg_ShowItem(m_BaseItem.GetUid(), (EnumDefine.ShowVisualPartsT)(int)slot, show);
	}

	/// <summary>
	/// show is 1 when the worn item is drawn on the hero, 0 when it is hidden.
	/// </summary>
	public void RecvShowVisualParts(int itemUid, EnumDefine.ShowVisualPartsT type, int show)
	{
		_BaseItem item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Costume, itemUid, true);
		if (item == null)
		{
			item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, itemUid, true);
		}
		if (item != null)
		{
			item.SetShowVisual(show == 1);
		}

		CommonHelper.RefreshMyPartsInUI(PlayerDataManager.GetNickName() + "_" + ((int)PlayerDataManager.GetActiveJobT()).ToString());
		Inven_CharInfoUI.ReserveUpdateCharInfo();
	}

	/// <summary>
	/// The part went into a sub-part slot; the reply handler has updated the lists.
	/// </summary>
	public void RecvSwapSubEquipItem()
	{
		PushCloseBtn();
	}
	#endregion

	#region Sell, Lock, Salvage
	public void PushSellBtn()
	{
		if (m_BaseItem.GetItemLockInfo() == true)
		{
			UIHelper.PopupUI_SmallOk(5257);
			return;
		}

		m_SellPrice = ItemHelper.GetSellPrice(m_BaseItem);
		UIHelper.PopupUI_SmallSell(5028, SellBtnOK, null, new object[]{ m_SellPrice });

		GameObject obj = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel);
		if (obj != null && obj.activeSelf == true)
		{
			obj.SendMessage("SetKey", PopUpSmallSelUI.KeyT.ITEM_SELL);
		}
	}

	void SellBtnOK()
	{
		EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupT(m_BaseItem.GetItemType());
		int[] uidList = { m_BaseItem.GetUid() };

		if (DebugForTestUI.IsLocalTest())
		{
			RecvSellItem(itemGroupT, uidList, PlayerDataManager.GetGold() + m_SellPrice);
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_SellItem(uidList, itemGroupT);
		}
	}

	/// <summary>
	/// amount is the new gold total. count 0 removes the items, any other count becomes the new
	/// stack count.
	/// </summary>
	public void RecvSellItem(EnumDefine.ItemGroupT itemGroupT, int[] uidList, int amount, int count = 0)
	{
		PlayerDataManager.SetGold(amount);

		for (int i = 0; i < uidList.Length; ++i)
		{
			if (count == 0)
			{
				ItemHelper.RemoveItem(itemGroupT, uidList[i]);
			}
			else
			{
				ItemHelper.UpdateItemStackCountbyUid(itemGroupT, uidList[i], count);
			}
		}

		GameObject obj = UIHelper.GetInven_GeneralInvenUI();
		if (obj != null)
		{
			obj.SendMessage("SetListInfoRefresh");
		}

		PushCloseBtn();
	}

	public void PushItemLock()
	{
		int lockFlag = (m_BaseItem.GetItemLockInfo() == false) ? 1 : 0;
		if (DebugForTestUI.IsLocalTest())
		{
			m_BaseItem.SetItemLockInfo(lockFlag == 1);
			RefreshBaseItem();
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_LockItem(m_BaseItem.GetUid(), lockFlag, m_BaseItem.GetItemType());
		}
	}

	/// <summary>
	/// The server's answer to PushItemLock (HttpHandler.WaitFor_LockItem): the item's lock follows
	/// it, and its row in the list shows the lock.
	/// </summary>
	public void RecvItemLock(NetMessages.LockItemAns lockdata)
	{
		m_BaseItem.SetItemLockInfo(lockdata.lockflag == 1);
		RefreshBaseItem();
	}

	public void PushDecompBtn()
	{
		if (m_BaseItem.GetItemLockInfo() == true)
		{
			UIHelper.PopupUI_SmallOk(5257);
			return;
		}

		UIHelper.PopupUI_SmallSell(5031, PartsDecompBtnOK, null);
	}

	/// <summary>
	/// The salvage pop-up runs its bar and sends the request; RecvDecomp follows its reply.
	/// </summary>
	public void PartsDecompBtnOK()
	{
		GameObject decompUI = UIHelper.GetPopUpPartsDecompUI();
		if (decompUI == null)
		{
			return;
		}

		decompUI.SetActive(true);
		decompUI.GetComponent<Popup_PartsDecompUI>().SetInfo(m_BaseItem);
	}

	/// <summary>
	/// The item was salvaged and is gone: the list drops its row, as after a sale.
	/// </summary>
	public void RecvDecomp()
	{
		m_BaseItem = null;

		GameObject invenUI = UIHelper.GetInven_GeneralInvenUI();
		if (invenUI != null)
		{
			invenUI.SendMessage("SetListInfoRefresh");
		}

		PushCloseBtn();
	}
	#endregion

	#region Growth screens
	/// <summary>
	/// Opens one of the inventory's growth screens with this part as its main item, in place of the
	/// character info, and sets the item list to pick its materials.
	/// </summary>
	void OpenGrowthUI(GameObject growthUI, Inven_InventoryUI.DisplayT dspT, string setMainItem = "SetSelectMainItem")
	{
		if (growthUI == null || m_BaseItem == null)
		{
			return;
		}

		_BaseItem item = m_BaseItem;
		PushCloseBtn();

		GameObject charInfoUI = UIHelper.GetInven_CharInfoUI();
		if (charInfoUI != null)
		{
			charInfoUI.SetActive(false);
		}

		growthUI.SetActive(true);
		growthUI.SendMessage(setMainItem, item);

		GameObject invenUI = UIHelper.GetInven_GeneralInvenUI();
		if (invenUI != null)
		{
			// The main item is no material of its own: the list leaves it out (and filters by it).
			invenUI.SendMessage("SetIgnoreItemInList", item);
			invenUI.SendMessage("SetListInfo", dspT);
		}
	}

	/// <summary>
	/// Rank-up: parts spent to raise the quality.
	/// </summary>
	public void PushStrengthBtn()
	{
		OpenGrowthUI(UIHelper.GetInven_RankUpUI(), Inven_InventoryUI.DisplayT.RANKUP);

		// Its materials (ItemT.RankUpMat) are instance items: the list shows them on its instance tab.
		GameObject invenUI = UIHelper.GetInven_GeneralInvenUI();
		if (invenUI != null)
		{
			invenUI.SendMessage("PushInvenT_ETC");
		}
	}

	public void PushLvGrowthBtn()
	{
		OpenGrowthUI(UIHelper.GetInven_LvGrowthUI(), Inven_InventoryUI.DisplayT.LVGROWTH);
	}

	public void PushMixBtn()
	{
		OpenGrowthUI(UIHelper.GetInven_MixUI(), Inven_InventoryUI.DisplayT.EVOLUTION);
	}

	/// <summary>
	/// Limit break: another part of the same group spent to raise the part's item skill cap.
	/// </summary>
	public void PushLimitBreakBtn()
	{
		OpenGrowthUI(UIHelper.GetInven_LimitBreakUI(), Inven_InventoryUI.DisplayT.LIMIT_BREAK, "SetInfo");
	}

	public void PushRuneBtn()
	{
		GameObject runeInfoUI = UIHelper.GetInven_RuneInfoUI();
		if (runeInfoUI == null || m_BaseItem == null)
		{
			return;
		}

		_BaseItem item = m_BaseItem;
		PushCloseBtn();

		GameObject charInfoUI = UIHelper.GetInven_CharInfoUI();
		if (charInfoUI != null)
		{
			charInfoUI.SetActive(false);
		}

		runeInfoUI.SetActive(true);
		// The player's own part: its runes are looked up in the inventory, and slots can be opened.
		runeInfoUI.GetComponent<Inven_RuneInfoUI>().SetInfoT(Inven_RuneInfoUI.InfoT.MyInfo);
		runeInfoUI.GetComponent<Inven_RuneInfoUI>().SetItem(item);

		GameObject invenUI = UIHelper.GetInven_GeneralInvenUI();
		if (invenUI != null)
		{
			invenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.RUNE);
			invenUI.SendMessage("PushInvenT_RUNE");
		}
	}
	#endregion
}

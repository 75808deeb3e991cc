/*
 * Drives a rune item popup that shows one or two detail panels and a row of action buttons.
 * SetInfo stores the base item and an optional compare item and fills the BASE panel. It shows the
 * COMP panel beside it only when a compare item exists, hides the sell, equip, lift and lock
 * buttons, and then decides on the synthesis button, so the Show methods have to be called after
 * SetInfo. Every button handler acts on m_BaseItem. Sell, lock and equip either send an HTTP
 * request or, in local test mode, apply the result here directly. Closing removes the back-button
 * entry and deactivates the popup.
 */
using UnityEngine;

public class PopUp_ItemRuneUI : MonoBehaviour
{
	/// <summary>
	/// PopUpT values double as indexes into m_PopupUIScript. Min and BASE are both 0, and Max comes
	/// out as 2, the number of panels.
	/// </summary>
	public enum PopUpT
	{
		None = -1,

		Min = 0,

		BASE = 0,
		COMP = 1,

		Max,
	};

	/// <summary>
	/// REWARD and REWARD_INLOBBY both hide the synthesis button. In the unit panels, REWARD_INLOBBY
	/// also changes the empty-option text and the source of the set option.
	/// </summary>
	public enum ViewT
	{
		None = -1,

		Basic = 0,
		REWARD_INLOBBY = 1,
		REWARD = 2,

		Max,
	};

	/// <summary>
	/// Captured in Awake from the base panel's authored position. SetInfo restores it when
	/// comparing, and otherwise centres the panel horizontally while keeping this y.
	/// </summary>
	private Vector3 m_BasePopUpPos;

	public PopUp_ItemRune_UnitUI[] m_PopupUIScript; // [0]:Self, [1]:Compare

	// Left Btns
	public GameObject m_SellBtn;
	public GameObject m_EquipBtn;
	public GameObject m_LiftBtn;
	public GameObject m_LockBtn;
	public GameObject m_RuneSynthesisBtn;
	public UILabel m_LabelSellBtn;
	public UILabel m_LabelEquipBtn;
	public UILabel m_LabelLiftBtn;
	public UILabel m_LabelLockBtn;
	public UILabel m_LabelRuneSynthesisBtn;

	private _BaseItem m_BaseItem;
	private _BaseItem m_CompItem;
	private int m_SellPrice = 0;

	// Use this for initialization
	private void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelSellBtn);
		UIHelper.ResetUILabelContent(m_LabelEquipBtn);
		UIHelper.ResetUILabelContent(m_LabelLiftBtn);
		UIHelper.ResetUILabelContent(m_LabelLockBtn);
		UIHelper.ResetUILabelContent(m_LabelRuneSynthesisBtn);

		// This has to be read before any SetInfo call, because SetInfo writes this panel's
		// localPosition. Reading it later could capture an already centred position.
		m_BasePopUpPos = m_PopupUIScript[0].gameObject.transform.localPosition;
	}

	// Use this for destroy
	private void OnDestroy()
	{
		for (int i = 0; i < m_PopupUIScript.Length; ++i)
		{
			m_PopupUIScript[i] = null;
		}
		m_PopupUIScript = null;

		m_SellBtn = null;
		m_EquipBtn = null;
		m_LiftBtn = null;
		m_LockBtn = null;
		m_RuneSynthesisBtn = null;
		m_LabelSellBtn = null;
		m_LabelEquipBtn = null;
		m_LabelLiftBtn = null;
		m_LabelLockBtn = null;
		m_LabelRuneSynthesisBtn = null;

		m_BaseItem = null;
		m_CompItem = null;
	}

	// Use this for enable
	private void OnEnable()
	{
		// Registers PushCloseBtn as the back handler each time the popup becomes active.
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");
	}	

	// Use this for initialization
	private void Start()
	{
		UIHelper.SetContent(m_LabelSellBtn, 726, false);
		UIHelper.SetContent(m_LabelEquipBtn, 727, true);
		UIHelper.SetContent(m_LabelLiftBtn, 728, false);
		UIHelper.SetContent(m_LabelLockBtn, 778, true);
		UIHelper.SetContent(m_LabelRuneSynthesisBtn, 5394, false);
	}

	/// <summary>
	/// The base panel compares against compItem, and the compare panel gets the same pair swapped,
	/// so each panel marks its own options up or down against the other. For example, if
	/// m_BasePopUpPos is (-200, 10, 0) and there is no compare item, the base panel moves to (0,
	/// 10, 0).
	/// </summary>
	public void SetInfo(_BaseItem baseItem, _BaseItem compItem, ViewT viewT)
	{
		m_BaseItem = baseItem;
		m_CompItem = compItem;

		m_PopupUIScript[(int)PopUpT.BASE].gameObject.SetActive(true);
		m_PopupUIScript[(int)PopUpT.BASE].SetItem(baseItem, compItem, viewT);

		// 비교database 가 있는가
		if (compItem != null)
		{
			m_PopupUIScript[(int)PopUpT.BASE].gameObject.transform.localPosition = m_BasePopUpPos;
			m_PopupUIScript[(int)PopUpT.COMP].gameObject.SetActive(true);
			m_PopupUIScript[(int)PopUpT.COMP].SetItem(compItem, baseItem, viewT);
		}
		else
		{
			m_PopupUIScript[(int)PopUpT.BASE].gameObject.transform.localPosition = new Vector3(0.0f, m_BasePopUpPos.y, 0.0f);
			m_PopupUIScript[(int)PopUpT.COMP].gameObject.SetActive(false);
		}

		// All four action buttons are reset to hidden on every call, so the caller turns on the
		// ones it needs afterwards. The synthesis button has its own rules in
		// RuneSynthesisBtnActive.
		m_SellBtn.SetActive(false);
		m_EquipBtn.SetActive(false);
		m_LiftBtn.SetActive(false);
		m_LockBtn.SetActive(false);

		// Rune action
		RuneSynthesisBtnActive(viewT);
	}

	public void ShowSellBtn()
	{
		m_SellBtn.SetActive(true);
	}

	public void ShowEquipBtn()
	{
		m_EquipBtn.SetActive(true);
	}

	public void ShowLiftBtn()
	{
		m_LiftBtn.SetActive(true);
	}

	public void ShowLockBtn()
	{
		m_LockBtn.SetActive(true);
	}

	public void ShowRuneSynthesisBtn()
	{
		m_RuneSynthesisBtn.SetActive(true);
	}

	/// <summary>
	/// amount is written as the player's new gold total, not added to it. For each uid found in
	/// player data, the item is removed when count is 0, or its stack count is set to count
	/// otherwise, and the inventory is refreshed. Uids that are not found are skipped, but the
	/// popup closes either way.
	/// </summary>
	public void RecvSellItem(EnumDefine.ItemGroupT itemGroupT, int[] uidList, int amount, int count = 0)
	{
		for (int i = 0; i < uidList.Length; ++i)
		{
			int uid = uidList[i];
			_BaseItem item = null;
			item = PlayerDataManager.GetItem(itemGroupT, uid, false);
			if (item != null)
			{
				PlayerDataManager.SetGold(amount);
				if (count == 0)
				{
					ItemHelper.RemoveItem(itemGroupT, uid);
				}
				else
				{
					ItemHelper.UpdateItemStackCountbyUid(itemGroupT, uid, count);
				}
        
				// Refresh Inven
				GameObject obj = UIHelper.GetInven_GeneralInvenUI();
				if (obj != null)
				{
					obj.SendMessage("SetListInfoRefresh");
				}
			}
		}

		UIHelper.BackRemove();
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Confirm callback for the sell popup. It sells only m_BaseItem at the m_SellPrice computed in
	/// PushSellBtn. In local test mode, with 1000 gold and a price of 250, RecvSellItem receives a
	/// new total of 1250.
	/// </summary>
	private void SellBtnOK()
	{
		EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupT(m_BaseItem.GetItemType());

		if (DebugForTestUI.IsLocalTest())
		{
			int[] uidList = { m_BaseItem.GetUid() };
			RecvSellItem(itemGroupT, uidList, PlayerDataManager.GetGold() + m_SellPrice);
		}
		else
		{		
			int[] uidList = { m_BaseItem.GetUid() };
			HttpSendHelper.Instance.SendMsg_SellItem(uidList, itemGroupT);
		}
	}

	public void PushSellBtn()
	{
		// 잠금 체크
		if (m_BaseItem.GetItemLockInfo() == true)
		{
			// 잠긴아이템이다.
			UIHelper.PopupUI_SmallOk(5257);
			return;
		}

		m_SellPrice = ItemHelper.GetSellPrice(m_BaseItem);
		UIHelper.PopupUI_SmallSell(5028, SellBtnOK, null, new object[]{m_SellPrice});

		// The shared small selection popup is tagged as an item sale only when it is actually
		// showing.
		GameObject obj = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel);
		if (obj.activeSelf == true)
		{
			obj.SendMessage("SetKey", PopUpSmallSelUI.KeyT.ITEM_SELL);
		}
	}

	/// <summary>
	/// Acts only while PF_Inven_RuneInfoUI is found and active, and equips onto the parts item of
	/// that view. A Rune uses its parts type as the slot number and a RuneEx goes to SLOT_07. Any
	/// other item type leaves the slot as None.
	/// </summary>
	public void PushEquipBtn()
	{
		_BaseItem item = m_BaseItem;
		
		// RuneInfoUI 가 보이는 상태면, 룬슬롯 비교해서 보여준다.
		TextData textData = null;
		GameObject obj = GameObject.Find("PF_Inven_RuneInfoUI");
		if (obj != null && obj.activeSelf == true)
		{
			Inven_RuneInfoUI runeInfo = obj.GetComponent<Inven_RuneInfoUI>();
			_BaseItem char_item = runeInfo.GetPartsItem();
		
			EnumDefine.RuneSlotStateT state = EnumDefine.RuneSlotStateT.Close;
			EnumDefine.RuneSlotT slotT = EnumDefine.RuneSlotT.None;
			if (item.GetItemType() == EnumDefine.ItemT.Rune)
			{
				slotT = (EnumDefine.RuneSlotT)item.GetPartsType();
			}
			else if (item.GetItemType() == EnumDefine.ItemT.RuneEx)
			{
				slotT = EnumDefine.RuneSlotT.SLOT_07;
			}
			
			// Rules for the extension slot: a WP rune fits a WP item; an HM rune fits HM, UP, LW
			// or BK; an FC rune fits VisualMax or RG. Any other parts type is refused, with a
			// message that names the rune's parts.
			if (slotT == EnumDefine.RuneSlotT.SLOT_07)	// 확장 슬롯으로 장착시켜야 하는 경우
			{
				bool bCanEquip = false;
				
				// 무기
				if (item.GetPartsType() == EnumDefine.PartsT.WP)
				{
					if (char_item.GetPartsType() == EnumDefine.PartsT.WP)
					{
						// 장착가능
						bCanEquip = true;
					}
				}
				// 장비(투구/상체/하체/신발)
				else if (item.GetPartsType() == EnumDefine.PartsT.HM)
				{
					if (char_item.GetPartsType() == EnumDefine.PartsT.HM ||
						char_item.GetPartsType() == EnumDefine.PartsT.UP ||
						char_item.GetPartsType() == EnumDefine.PartsT.LW ||
						char_item.GetPartsType() == EnumDefine.PartsT.BK)
					{
						// 장착가능
						bCanEquip = true;
					}
				}
				// 비주얼
				else if (item.GetPartsType() == EnumDefine.PartsT.FC)
				{
					if (char_item.GetPartsType() == EnumDefine.PartsT.VisualMax ||
						char_item.GetPartsType() == EnumDefine.PartsT.RG)
					{
						// 장착가능
						bCanEquip = true;
					}
				}
				
				if (bCanEquip == false)
				{
					int nTID = EnumDefine.m_RunePartsTID[(int)item.GetPartsType()];
					textData = FileManager.findTextDataFromId(nTID);
					UIHelper.PopupUI_SmallOk(5043, null, new object[]{textData.name});
					return;
				}
			}

			// 이 룬 슬롯 보유 상태인지 검사
			state = char_item.GetStateRuneSlot(slotT);
			if (state == EnumDefine.RuneSlotStateT.Close)
			{
				UIHelper.PopupUI_SmallOk(5030, null);
				return;
			}
			// 이미 동일종류 룬이 장착되어 있다면...
			else if (state == EnumDefine.RuneSlotStateT.EquipedRun)
			{
				UIHelper.PopupUI_SmallOk(5029, null);
				return;
			}
			
			// In local test mode the equip is applied directly: clear the new mark, equip, push
			// the updated item back to the rune info view, close, refresh the inventory and queue
			// the character info updates. Otherwise only the request is sent.
			if (DebugForTestUI.IsLocalTest())
			{
				item.SetNewMark(false);
				SndManager.PlaySnd(63);

				char_item.EquipRune(slotT, item.GetUid());

				if (obj != null)
				{
					obj.SendMessage("SetItem", char_item);
				}

				PushCloseBtn();
				
				// inven refesh
				GameObject inven = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
				if (inven != null)
				{
					// Unity does not deliver SendMessage to inactive objects. The panel is
					// therefore switched on for the call and then put back to its previous active
					// state.
					bool bChk = inven.activeSelf;
					inven.SetActive(true);
					inven.SendMessage("Inventory_SetListInfo");
					inven.SetActive(bChk);

				}
				
				Inven_CharInfoUI.ReserveUpdateCharInfo();
				WaitRoom_SingleUI.ReserveUpdateCharInfo();
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_EquipRuneItem(char_item.GetUid(), (int)slotT, item.GetUid());
			}
		}
	}
	
	/// <summary>
	/// Hands the base item to the rune info view, which opens its own popup for removing it.
	/// </summary>
	public void PushLiftBtn()
	{
		GameObject obj = UIHelper.GetInven_RuneInfoUI();
		obj.SendMessage("ShowPopupEmptyUI", m_BaseItem);
	}
	
	/// <summary>
	/// Closes itself first. The synthesis screen is then also backed out of, but only when that
	/// screen is active and reports its synthesis as complete.
	/// </summary>
	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		this.gameObject.SetActive(false);
		
		// 합성화면이 보여지고 있을 때 RuneUI를 닫으면 합성화면도 닫아줌
		GameObject objRuneMix = GameObject.Find("PF_Inven_SynthesisRuneUI");
		if (objRuneMix != null && objRuneMix.activeSelf == true)
		{
			Inven_SynthesisRuneUI invenMix = objRuneMix.GetComponent<Inven_SynthesisRuneUI>();
			if (invenMix.GetSynthesisComplete() == true)
			{
				objRuneMix.SendMessage("PushBackBtn");	// push back btn
			}
		}
	}
	
	// Lock
	public void PushItemLock()
	{
		// The requested flag is the opposite of the current state: an unlocked item sends 1 and a
		// locked item sends 0. The local test path builds the same answer and applies it through
		// RecvItemLock.
		if (DebugForTestUI.IsLocalTest() == false)
		{
			HttpSendHelper.Instance.SendMsg_LockItem(m_BaseItem.GetUid(), ((m_BaseItem.GetItemLockInfo() == false) ? 1 : 0), m_BaseItem.GetItemType());
		}
		else
		{
			NetMessages.LockItemAns result = new NetMessages.LockItemAns();
			result.itemid = 0;
			result.lockflag = (m_BaseItem.GetItemLockInfo() == false) ? 1 : 0;
			RecvItemLock(result);
		}
	}
	
	private void RecvItemLock(NetMessages.LockItemAns lockdata)
	{
		// Only a lockflag of 1 locks the item; any other value unlocks it. Only the base panel's
		// icon is refreshed.
		bool bLock = (lockdata.lockflag == 1) ? true : false;
		m_BaseItem.SetItemLockInfo(bLock);
		m_PopupUIScript[(int)PopUpT.BASE].RefreshItemInfo(m_BaseItem);
	}
	
	public void PushRuneSynthesisBtn()
	{
		// 나만의 룬합성, Lock 부분 반영
		if (m_BaseItem.GetItemLockInfo())
		{
			UIHelper.PopupUI_SmallOk(5403);
			return;
		}
	
		// 전설
		if (m_BaseItem.GetQuality() == EnumDefine.QualityT.LEGEND)
		{
			UIHelper.PopupUI_SmallOk(5402);
			return;
		}
	
		PushCloseBtn();

		GameObject inven = GameObject.Find("Panel_UI_07_Inventory");
		if (inven != null)
		{
			// Mix RuneUI 표시 Inven 로비 작업
			inven.SendMessage("SynthesisRuneAction", m_BaseItem);
		}
	
		SndManager.PlaySnd(33);
	}

	/// <summary>
	/// The button is hidden first and shown only when all of these hold: the view is not a reward
	/// view, the mix system is enabled, the synthesis screen is not active, and the base item is
	/// not an equipped rune. SetInfo assigns m_BaseItem before calling this.
	/// </summary>
	private void RuneSynthesisBtnActive(ViewT viewT)
	{
		m_RuneSynthesisBtn.SetActive(false);
	
		// 보상 화면에서는 표시하지 않음
		if (viewT == ViewT.REWARD || viewT == ViewT.REWARD_INLOBBY)
		{
			return;
		}
	
		// 합성하기 버튼(룬합성) 보이는 여부
		if (GeneralDefine.m_bEnableRuneMixSystem == false)
		{
			return;
		}
	
		GameObject objRuneMix = GameObject.Find("PF_Inven_SynthesisRuneUI");
		if (objRuneMix != null && objRuneMix.activeSelf == true)
		{
			return;
		}
	
		if (ItemHelper.IsEquipedRune(m_BaseItem) == true)
		{
			return;
		}
	
		m_RuneSynthesisBtn.SetActive(true);
	}

	// Update is called once per frame
	private void Update()
	{
	}
}

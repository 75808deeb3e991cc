using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Parts mix screen of the inventory: one main part and the parts and items spent on it. The
/// server rolls the result; RecvMix applies the new grade and options to the main part, takes the
/// spent materials out of the inventory and shows the result popup.
/// </summary>
public class Inven_MixUI : MonoBehaviour
{
	public UILabel m_LabelTitle;

	public UILabel m_LabelMainPartsT;
	public UILabel m_LabelSubPartsT;
	public UILabel m_LabelMixBtn;
	public UILabel m_LabelMainItemName;

	public UIButton m_BtnMix;

	public GameObject m_GuidePosMainItem;
	public GameObject[] m_GuidePosSubItem;

	GameObject m_ForNoInputObj;
	GameObject m_StrengthItemSrc;

	GameObject m_MainItemObj;
	GameObject[] m_SubItemObjs;

	_BaseItem m_MainItem;
	List<_BaseItem> m_SubItemList = new List<_BaseItem>();

	bool m_bPlayingAni; public bool IsPlayingAni() { return m_bPlayingAni; }

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelMainPartsT);
		UIHelper.ResetUILabelContent(m_LabelSubPartsT);
		UIHelper.ResetUILabelContent(m_LabelMixBtn);
		UIHelper.ResetUILabelContent(m_LabelMainItemName);

		// The main part and each material slot hold an item tile made from PF_Strength_Item.
		UIHelper.LoadPrefabUIEx(m_GuidePosMainItem.transform, ref m_StrengthItemSrc, ref m_MainItemObj, "UIs/__Basic/", "PF_Strength_Item", "BasicUI.unity3d", true);

		m_SubItemObjs = new GameObject[m_GuidePosSubItem.Length];
		for (int i = 0; i < m_GuidePosSubItem.Length; i++)
			UIHelper.LoadPrefabUIEx(m_GuidePosSubItem[i].transform, ref m_StrengthItemSrc, ref m_SubItemObjs[i], "UIs/__Basic/", "PF_Strength_Item", "BasicUI.unity3d", true);
	}

	void Start()
	{
		UIHelper.SetContent(m_LabelTitle, 727, false);
		UIHelper.SetContent(m_LabelMainPartsT, 720, false);
		UIHelper.SetContent(m_LabelSubPartsT, 5044, true);
		UIHelper.SetContent(m_LabelMixBtn, 727, false);

		m_ForNoInputObj = GameObject.Find("UI Root/Camera").transform.FindChild("_Panel_ForNoInput").gameObject;
	}

	void OnEnable()
	{
		// Reopening the screen discards materials queued in a previous session.
		ClearAllSubItem();

		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelMainPartsT = null;
		m_LabelSubPartsT = null;
		m_LabelMixBtn = null;
		m_LabelMainItemName = null;
		m_BtnMix = null;
		m_GuidePosMainItem = null;
		m_GuidePosSubItem = null;
		m_ForNoInputObj = null;
		m_StrengthItemSrc = null;
		m_MainItemObj = null;
		m_SubItemObjs = null;
		m_MainItem = null;
		m_SubItemList.Clear();
	}

	public void SetSelectMainItem(_BaseItem targetItem)
	{
		ItemHelper.ClearSelectedInfo();

		m_MainItem = targetItem;
		m_SubItemList.Clear();

		ItemRefData data = FileManager.findItemRefFromId(m_MainItem.GetRefID());
		if (data != null)
		{
			m_LabelMainItemName.text = data.Name;
			m_LabelMainItemName.color = UIHelper.GetGradeColor(m_MainItem.GetGrade());
		}

		m_MainItemObj.SendMessage("SetInfo", targetItem);

		RefreshSubItemInfo();
	}

	public bool IsSubItem(int itemUid)
	{
		for (int i = 0; i < m_SubItemList.Count; i++)
		{
			if (m_SubItemList[i].GetUid() == itemUid)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Materials beyond the number of slots are refused.
	/// </summary>
	public void Add_SubItem(_BaseItem subItem)
	{
		if (subItem == null)
		{
			SDebug.Log("Error subItem NULL");
			return;
		}

		if (m_SubItemList.Count >= m_SubItemObjs.Length)
		{
			return;
		}

		SndManager.PlaySnd(63);

		m_SubItemList.Add(subItem);
		RefreshSubItemInfo();
	}

	/// <summary>
	/// Takes back the material added last, the one shown in the first slot.
	/// </summary>
	public void SubTop_SubItem()
	{
		if (m_SubItemList.Count <= 0)
		{
			return;
		}

		_BaseItem destBaseItem = m_SubItemList[m_SubItemList.Count - 1];
		m_SubItemList.RemoveAt(m_SubItemList.Count - 1);

		// The same stack can be queued more than once; it is unmarked only when its last copy goes.
		if (IsSubItem(destBaseItem.GetUid()) == false)
		{
			destBaseItem.SetItemSelected(false);
		}

		SndManager.PlaySnd(63);
		RefreshSubItemInfo();
	}

	void ClearAllSubItem()
	{
		for (int i = 0; i < m_SubItemList.Count; i++)
			m_SubItemList[i].SetItemSelected(false);

		m_SubItemList.Clear();
		RefreshSubItemInfo();
	}

	void RefreshSubItemInfo()
	{
		for (int i = 0; i < m_SubItemObjs.Length; i++)
			m_SubItemObjs[i].SetActive(false);

		// Materials are shown newest first, so slot 0 holds the one SubTop_SubItem takes back.
		int curEnableObjIndex = 0;
		for (int i = m_SubItemList.Count - 1; i >= 0; i--)
		{
			m_SubItemObjs[curEnableObjIndex].SetActive(true);
			m_SubItemObjs[curEnableObjIndex].SendMessage("SetInfo", m_SubItemList[i]);
			curEnableObjIndex++;
		}

		bool bEnable = (m_MainItem != null && m_SubItemList.Count > 0);
		m_BtnMix.isEnabled = bEnable;
		m_LabelMixBtn.color = bEnable ? m_BtnMix.defaultColor : m_BtnMix.disabledColor;
	}

	public void PushMixBtn()
	{
		if (m_MainItem == null || m_SubItemList.Count <= 0)
		{
			return;
		}

		UIHelper.PopupUI_SmallSell(727, new PopUpSmallSelUI.FuncOK(MixBtnOK), null);
	}

	public void MixBtnOK()
	{
		if (m_MainItem == null)
		{
			return;
		}

		if (DebugForTestUI.IsLocalTest() == true)
		{
			// Local test keeps the grade and options and only spends the materials.
			RecvMix(m_MainItem.GetUid(), m_MainItem.GetGrade(), null, null, null, string.Empty, string.Empty, string.Empty, string.Empty);
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_MixItem(PlayerDataManager.GetActiveJobT(), m_MainItem.GetUid(), m_SubItemList);
		}
	}

	/// <summary>
	/// mo and rankopt hold "index:value" entries separated by ';', opt and optv the sub option
	/// indexes and values as ';'-terminated lists of equal length. Empty strings leave those
	/// options as they were. The material lists give the new stack counts of the parts, items and
	/// costumes spent.
	/// </summary>
	public void RecvMix(int mainItemUid, int grade,
		List<NetMessages.tUpdateItem> destPartsItemList, List<NetMessages.tUpdateItem> destInstanceItemList, List<NetMessages.tUpdateItem> destCostumeItemList,
		string mo, string rankopt, string opt, string optv)
	{
		StartCoroutine(Result_Start(mainItemUid, grade, destPartsItemList, destInstanceItemList, destCostumeItemList, mo, rankopt, opt, optv));
	}

	IEnumerator Result_Start(int mainItemUid, int grade,
		List<NetMessages.tUpdateItem> destPartsItemList, List<NetMessages.tUpdateItem> destInstanceItemList, List<NetMessages.tUpdateItem> destCostumeItemList,
		string mo, string rankopt, string opt, string optv)
	{
		m_bPlayingAni = true;
		m_ForNoInputObj.SetActive(true);

		SndManager.PlaySnd(64);

		_BaseItem mainItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, mainItemUid, true);
		if (mainItem != null)
		{
			mainItem.SetGrade(grade);

			if (string.IsNullOrEmpty(mo) == false)
			{
				mainItem.ClearMainOption();
				CommonHelper.AddOptions(mo, false, mainItem);
			}
			if (string.IsNullOrEmpty(rankopt) == false)
			{
				mainItem.ClearRankOption();
				CommonHelper.AddOptions(rankopt, true, mainItem);
			}
			if (string.IsNullOrEmpty(opt) == false)
			{
				mainItem.ClearSubOption();
				CommonHelper.AddSubOptions(opt, optv, mainItem);
			}

			mainItem.SetAttAndDef();
			mainItem.SetLastInfo(false);
		}

		if (destPartsItemList != null)
			ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Parts, destPartsItemList);

		if (destInstanceItemList != null)
			ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Instance, destInstanceItemList);

		if (destCostumeItemList != null)
			ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Costume, destCostumeItemList);

		// The spent materials are gone from the list; the main part stays selected for another mix.
		m_SubItemList.Clear();
		ItemHelper.ClearSelectedInfo();

		GameObject inventoryUI = UIHelper.GetInven_GeneralInvenUI();
		if (inventoryUI != null)
		{
			inventoryUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.EVOLUTION);
		}

		if (mainItem != null)
		{
			SetSelectMainItem(mainItem);
			CommonHelper.RefreshPartsItemInLobbyScene(mainItem);

			// The mixed part is shown in the parts result popup, as an evolution result.
			GameObject lobbyObj = GameObject.Find("_LobbyScene");
			if (lobbyObj != null)
			{
				GameObject popObj = lobbyObj.GetComponent<LobbyScene>().GetPopUpPartsResultUI();
				if (popObj != null)
				{
					popObj.SetActive(true);
					Popup_PartsResultUI popScript = popObj.GetComponent<Popup_PartsResultUI>();
					popScript.SetResultT(Popup_PartsResultUI.ResultT.BYEVOLUTION);
					popScript.SetPartsNoticeStageT(EnumDefine.PartsNoticeStageT.None);
					popScript.SetSingleItem(mainItem, false);
					popScript.ShowDCPrice(false);
				}
			}
		}

		yield return null;

		m_ForNoInputObj.SetActive(false);
		m_bPlayingAni = false;
	}

	/// <summary>
	/// Back to the inventory view the mix was opened from, with the character info shown again.
	/// </summary>
	public void PushBackBtn()
	{
		ItemHelper.ClearSelectedInfo();
		UIHelper.BackRemove();

		if (m_MainItem != null)
			m_MainItem.SetNewMark(false);

		GameObject charInfoUI = UIHelper.GetInven_CharInfoUI();
		if (charInfoUI != null)
		{
			charInfoUI.SetActive(true);
		}

		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		if (m_MainItem != null &&
			(ItemHelper.FindEquiped(jobT, m_MainItem) != EnumDefine.ChEquipT.None || ItemHelper.IsSubParts(jobT, m_MainItem)))
		{
			Inven_CharInfoUI.ReserveUpdateCharInfo();
			WaitRoom_SingleUI.ReserveUpdateCharInfo();
		}

		GameObject inven_GeneralInvenUI = UIHelper.GetInven_GeneralInvenUI();
		if (inven_GeneralInvenUI != null)
		{
			inven_GeneralInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.GENERAL);
			inven_GeneralInvenUI.SendMessage("PushInvenT_PARTS");
		}

		m_MainItem = null;
		gameObject.SetActive(false);
	}
}

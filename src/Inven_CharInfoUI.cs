using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The character page of the inventory (PF_Inven_CharInfoUI): the active hero's level, name and
/// base stats, and its equipped parts, either the ordinary equipment slots (indexed by ChEquipT)
/// or the page of sub parts. Tapping a slot opens the item popup of the item in it.
/// </summary>
public class Inven_CharInfoUI : MonoBehaviour
{
	/// <summary>
	/// Page of equipment shown: None is the ordinary equipment, SUB the sub parts.
	/// </summary>
	public enum EquipT
	{
		None = 0,
		SUB,
	}

	public StrengthItem_UnitUI[]	m_EquipUnit			= null;		// by ChEquipT
	public StrengthItem_UnitUI[]	m_SubPartsUnit		= null;
	public GameObject				m_EquipRoot			= null;
	public GameObject				m_SubPartsRoot		= null;
	public GameObject[]				m_TabActive			= new GameObject[2];	// by EquipT
	public GameObject[]				m_TabDeactive		= new GameObject[2];

	public UILabel		m_LabelLv				= null;
	public UILabel		m_LabelNickName			= null;
	public UILabel		m_LabelLife				= null;
	public UILabel		m_LabelLifeValue		= null;
	public UILabel		m_LabelAttack			= null;
	public UILabel		m_LabelAttackValue		= null;
	public UILabel		m_LabelDefense			= null;
	public UILabel		m_LabelDefenseValue		= null;

	private EquipT		m_CurEquipT				= EquipT.None;

	/// <summary>
	/// Set from static code by the screens that change the hero's equipment, which may run while
	/// this page is hidden; Update redraws the page once on its next active frame.
	/// </summary>
	static bool m_ReserveUpdateCharInfo = false;
	public static void ReserveUpdateCharInfo()
	{
		m_ReserveUpdateCharInfo = true;
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelLv);
		UIHelper.ResetUILabelContent(m_LabelNickName);
		UIHelper.ResetUILabelContent(m_LabelLife);
		UIHelper.ResetUILabelContent(m_LabelLifeValue);
		UIHelper.ResetUILabelContent(m_LabelAttack);
		UIHelper.ResetUILabelContent(m_LabelAttackValue);
		UIHelper.ResetUILabelContent(m_LabelDefense);
		UIHelper.ResetUILabelContent(m_LabelDefenseValue);
	}

	void Start()
	{
		UIHelper.SetLabelContent(m_LabelLife, 10, false);
		UIHelper.SetLabelContent(m_LabelAttack, 11, false);
		UIHelper.SetLabelContent(m_LabelDefense, 12, false);
	}

	void OnEnable()
	{
		ShowEquipT(m_CurEquipT);
		SetInfo();
	}

	void OnDestroy()
	{
		m_EquipUnit = null;
		m_SubPartsUnit = null;
		m_EquipRoot = null;
		m_SubPartsRoot = null;
		m_TabActive = null;
		m_TabDeactive = null;
		m_LabelLv = null;
		m_LabelNickName = null;
		m_LabelLife = null;
		m_LabelLifeValue = null;
		m_LabelAttack = null;
		m_LabelAttackValue = null;
		m_LabelDefense = null;
		m_LabelDefenseValue = null;
	}

	void Update()
	{
		if (m_ReserveUpdateCharInfo)
		{
			m_ReserveUpdateCharInfo = false;
			SetInfo();
		}
	}

	public EquipT GetCurEquipT()
	{
		return m_CurEquipT;
	}

	/// <summary>
	/// Redraws the hero and every slot of both pages.
	/// </summary>
	public void SetInfo()
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo != null && m_LabelLv != null)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}", "Lv ", heroInfo.m_Lv.ToString());
			m_LabelLv.text = GeneralDefine.m_SB.ToString();
		}
		if (m_LabelNickName != null)
		{
			m_LabelNickName.text = PlayerDataManager.GetNickName();
		}

		SetStatusInfo();

		if (m_EquipUnit != null)
		{
			for (int i = 0; i < m_EquipUnit.Length; ++i)
			{
				SetInfoEquipedParts((EnumDefine.ChEquipT)i);
			}
		}

		SetSubPartsInfo();
	}

	/// <summary>
	/// Redraws the slot of one equipment part (sent by the screens that changed that item) and
	/// the stats it adds to.
	/// </summary>
	public void SetInfoEquipedParts(EnumDefine.ChEquipT equipT)
	{
		int index = (int)equipT;
		if (m_EquipUnit == null || index < 0 || index >= m_EquipUnit.Length || m_EquipUnit[index] == null)
		{
			SetSubPartsInfo();
			SetStatusInfo();
			return;
		}

		_BaseItem item = ItemHelper.GetEquipedItem(PlayerDataManager.GetActiveJobT(), equipT);
		m_EquipUnit[index].SetInfo(item);

		SetStatusInfo();
	}

	private void SetSubPartsInfo()
	{
		if (m_SubPartsUnit == null)
		{
			return;
		}

		List<_BaseItem> subPartsList = ItemHelper.GetEquipedSubPartsList(PlayerDataManager.GetActiveJobT());
		for (int i = 0; i < m_SubPartsUnit.Length; ++i)
		{
			m_SubPartsUnit[i].SetInfo(i < subPartsList.Count ? subPartsList[i] : null);
		}
	}

	private void SetStatusInfo()
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

		UIHelper.SetLabelBaseStatus(m_LabelLifeValue, jobT, EnumDefine.BaseStatT.Min);
		UIHelper.SetLabelBaseStatus(m_LabelAttackValue, jobT, EnumDefine.BaseStatT.ATT);
		UIHelper.SetLabelBaseStatus(m_LabelDefenseValue, jobT, EnumDefine.BaseStatT.DEF);
	}

	/// <summary>
	/// Taps slot index of the page shown, opening the popup of the item in it.
	/// </summary>
	public void PushUnit(int index)
	{
		StrengthItem_UnitUI[] units = (m_CurEquipT == EquipT.SUB) ? m_SubPartsUnit : m_EquipUnit;
		if (units == null || index < 0 || index >= units.Length || units[index] == null)
		{
			SDebug.Log("Error : Inven_CharInfoUI.PushUnit index : " + index);
			return;
		}
		units[index].PushSelf();
	}

	/// <summary>
	/// The page's close button: the inventory panel closes (InventoryUI.PushBackBtn), as the pet
	/// screen's does.
	/// </summary>
	public void PushBackBtn()
	{
		GameObject inventoryUI = GameObject.Find("Panel_UI_07_Inventory");
		inventoryUI.SendMessage("PushBackBtn");

		ExTutorialManager.OnExitInventory();
	}

	public void PushEquipSubPartsBtn()
	{
		ShowEquipT(EquipT.SUB);
	}

	public void PushEquipMainPartsBtn()
	{
		ShowEquipT(EquipT.None);
	}

	private void ShowEquipT(EquipT equipT)
	{
		m_CurEquipT = equipT;

		if (m_EquipRoot != null)
		{
			m_EquipRoot.SetActive(equipT == EquipT.None);
		}
		if (m_SubPartsRoot != null)
		{
			m_SubPartsRoot.SetActive(equipT == EquipT.SUB);
		}
		if (m_TabActive != null && m_TabDeactive != null)
		{
			for (int i = 0; i < m_TabActive.Length && i < m_TabDeactive.Length; ++i)
			{
				if (m_TabActive[i] == null || m_TabDeactive[i] == null)
				{
					continue;
				}
				m_TabActive[i].SetActive(i == (int)equipT);
				m_TabDeactive[i].SetActive(i != (int)equipT);
			}
		}
	}
}

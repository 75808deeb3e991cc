/*
 * Drives a rank-up screen for one parts item: a main item plus a list of material items shown in
 * preset slots. Adding or removing materials recomputes the gold cost, applying the discount event
 * when it is on, and a projected experience total. Update animates that total into a preview copy
 * of the main item, shown as an overlay fill. Confirming sends the main item and materials to the
 * server, or fakes a reply in local test, and RecvStrength starts a coroutine that animates the
 * real item, applies the returned quality and options, refreshes the inventory and blocks input
 * until it finishes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Inven_RankUpUI : MonoBehaviour
{
	public UILabel m_LabelTitle;

	public UILabel m_LabelMainPartsT;
	public UILabel m_LabelSubPartsT;
	public UILabel m_LabelStrengthBtn;
	public UILabel m_LabelDestPartsT;
	/// <summary>
	/// Found once in Start and switched on only while Result_Start runs, so the screen takes no
	/// touches during the result animation.
	/// </summary>
	GameObject m_ForNoInputObj;

	public UILabel m_LabelStrDesc;

	public UILabel m_LabelGoldVal;
	
	public UIButton m_BtnStrength;
	
	/// <summary>
	/// The same field is passed by ref to every prefab load in Awake, for the main slot and each
	/// material slot.
	/// </summary>
	GameObject m_StrengthItemSrc;
	
	public GameObject m_GuidePosMainItem;
	/// <summary>
	/// One material slot is built per anchor, and RefreshSubItemInfo indexes slots by list
	/// position, so the material list must never hold more entries than this array.
	/// </summary>
	public GameObject[] m_GuidePosSubItem;

	/// <summary>
	/// Summed in RefreshSubItemInfo and compared with the player's gold in PushStrengthBtn.
	/// </summary>
	int m_NeedGold;

	GameObject m_MainItemObj;
	GameObject[] m_SubItemObjs;

	_BaseItem m_MainItem; public _BaseItem GetMainItem() { return m_MainItem; }
	/// <summary>
	/// May hold the same item more than once, which GetNumInSubItemList counts. Newest entries sit
	/// at the end: SubTop_SubItem removes from there, and RefreshSubItemInfo shows them in the
	/// first slot.
	/// </summary>
	List<_BaseItem> m_SubItemList = new List<_BaseItem>();
	
	/// <summary>
	/// Each effect object is paired with the number passed back to ObjectManager.PayBackEff when
	/// OnEnable or OnDisable releases it.
	/// </summary>
	GameObject m_ResultEff1; 
	int m_ResultEff1_Num = 1;
	GameObject m_ResultEff2;
	int m_ResultEff2_Num = 2;
	/// <summary>
	/// True from the start of Result_Start until input is unblocked at its end.
	/// </summary>
	bool m_bPlayingAni; public bool IsPlayingAni() { return m_bPlayingAni; }

	public GameObject m_PriceOffEventObj;
	public UILabel m_LabelPriceOffEvent;
	public UILabel m_LabelMainItemName;

	public UISlider m_SliderMainItemExp;
	public UISprite m_SliderMainItemExceptExp;
	public UILabel m_LabelMainItemExp;

	/// <summary>
	/// Preview animation state: the time runs from 0 to 1, S is the experience the preview starts
	/// from and E the projected target. A time of 1 means the preview is idle.
	/// </summary>
	float m_ExceptAcumTime;
	ulong m_ExceptAcumExpS;
	ulong m_ExceptAcumExpE;

	/// <summary>
	/// Copy of the main item used only for preview display, so projected values never touch the
	/// real item.
	/// </summary>
	_BaseItem m_MainItemForAniS = new _BaseItem();
	 
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelMainPartsT);
		UIHelper.ResetUILabelContent(m_LabelSubPartsT);
		UIHelper.ResetUILabelContent(m_LabelStrengthBtn);
		UIHelper.ResetUILabelContent(m_LabelDestPartsT);
		UIHelper.ResetUILabelContent(m_LabelStrDesc);
		UIHelper.ResetUILabelContent(m_LabelGoldVal);
		UIHelper.ResetUILabelContent(m_LabelPriceOffEvent);
		UIHelper.ResetUILabelContent(m_LabelMainItemName);
		UIHelper.ResetUILabelContent(m_LabelMainItemExp);

		//BasicUI.unity3d
		UIHelper.LoadPrefabUIEx(m_GuidePosMainItem.transform, ref m_StrengthItemSrc, ref m_MainItemObj, "UIs/__Basic/", "PF_Strength_Item", "BasicUI.unity3d", true); 

		m_SubItemObjs = new GameObject[ m_GuidePosSubItem.Length ];
		for (int i = 0; i < m_GuidePosSubItem.Length; i++)
			UIHelper.LoadPrefabUIEx(m_GuidePosSubItem[i].transform, ref m_StrengthItemSrc, ref m_SubItemObjs[i], "UIs/__Basic/", "PF_Strength_Item", "BasicUI.unity3d", true); 
	}

	// Use this for initialization
	void Start() 
	{
		UIHelper.SetContent(m_LabelTitle, 726, true);	
		UIHelper.SetContent(m_LabelMainPartsT, 720, false);
		UIHelper.SetContent(m_LabelSubPartsT, 5044, true);		
		UIHelper.SetContent(m_LabelStrengthBtn, 726, true);	
		UIHelper.SetContent(m_LabelDestPartsT, 5044, true);		

		// The discount percentage is passed as an int, so any fraction of m_StrengthUpOffValue is
		// dropped from the label.
		UIHelper.SetContentArgs(m_LabelPriceOffEvent, 552, false, (int)GeneralDefine.m_StrengthUpOffValue);

		UIHelper.SetLabelContent(m_LabelStrDesc, 751, false);

		m_ForNoInputObj = GameObject.Find("UI Root/Camera").transform.FindChild("_Panel_ForNoInput").gameObject;
	}

	void OnEnable()
	{
		// Each time the screen opens, materials left from before are unmarked and dropped.
		// RefreshExp returns early while no main item is set.
		ClearAllSubItem();

		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");
		
		if (m_ResultEff1 != null && m_ResultEff1.activeSelf)
		{
			m_ResultEff1.SendMessage("Disable");
			ObjectManager.PayBackEff(m_ResultEff1_Num, m_ResultEff1);
			m_ResultEff1 = null;
		}
		
		if (m_ResultEff2 != null && m_ResultEff2.activeSelf)
		{
			m_ResultEff2.SendMessage("Disable");
			ObjectManager.PayBackEff(m_ResultEff2_Num, m_ResultEff2);
			m_ResultEff2 = null;
		}
	}

	void OnDisable()
	{
		if (m_ResultEff1 != null && m_ResultEff1.activeSelf)
		{
			m_ResultEff1.SendMessage("Disable");
			ObjectManager.PayBackEff(m_ResultEff1_Num, m_ResultEff1);
			m_ResultEff1 = null;
		}
		
		if (m_ResultEff2 != null && m_ResultEff2.activeSelf)
		{
			m_ResultEff2.SendMessage("Disable");
			ObjectManager.PayBackEff(m_ResultEff2_Num, m_ResultEff2);
			m_ResultEff2 = null;
		}
	}

	void OnDestroy()
	{
		// Drops references held by this component when it is destroyed; no objects are destroyed
		// here.
		m_LabelTitle				= null;
		m_LabelMainPartsT			= null;
		m_LabelSubPartsT			= null;
		m_LabelStrengthBtn			= null;
		m_LabelDestPartsT			= null;
		m_ForNoInputObj				= null;
		m_LabelStrDesc				= null;
		m_LabelGoldVal				= null;
		m_BtnStrength				= null;
		m_StrengthItemSrc			= null;
		m_GuidePosMainItem			= null;
		
		for (int i = 0; i < m_GuidePosSubItem.Length; i++)
			m_GuidePosSubItem[i]	= null;
		m_GuidePosSubItem			= null;
		m_MainItemObj				= null;

		for (int i = 0; i < m_SubItemObjs.Length; i++)
			m_SubItemObjs[i]		= null;
		m_SubItemObjs				= null;
 
		m_ResultEff1				= null;
		m_ResultEff2				= null;
		m_PriceOffEventObj			= null;
		m_LabelPriceOffEvent		= null;
		 
		m_LabelMainItemName			= null;
		m_SliderMainItemExp			= null;
		m_SliderMainItemExceptExp	= null;
		m_LabelMainItemExp			= null;
		 
		m_MainItem					= null;

		for (int i = 0; i < m_SubItemList.Count; i++)
			m_SubItemList[i]		= null;
		m_SubItemList				= null;

		m_MainItemForAniS = null;
	}
	
	public int GetCurSubItemNum()
	{
		return m_SubItemList.Count;
	}
	
	/// <summary>
	/// Resets the screen for a new main item. The button stays disabled and the cost at zero
	/// because the material list is emptied. ItemHelper.ClearSelectedInfo runs first, which is why
	/// the list is cleared here without unmarking each entry.
	/// </summary>
	public void SetSelectMainItem(_BaseItem targetItem)
	{
		ItemHelper.ClearSelectedInfo();
		
		m_MainItem = targetItem;
		
		m_BtnStrength.isEnabled 	= false;
		m_LabelStrengthBtn.color	= m_BtnStrength.disabledColor;
		
		m_NeedGold = 0;
		m_LabelGoldVal.text = m_NeedGold.ToString();
		ItemRefData data = FileManager.findItemRefFromId(m_MainItem.GetRefID());
		if (data != null)
		{
			m_LabelMainItemName.text = data.Name;
			m_LabelMainItemName.color = UIHelper.GetGradeColor(m_MainItem.GetGrade());
		}
		
		RefreshPartsExpLvAndAttDef();

		// The main slot receives the item by SendMessage, so any component on that object with a
		// SetInfo method handles it.
		m_MainItemObj.SendMessage("SetInfo", targetItem);
		
		m_SubItemList.Clear();
		
		for (int i = 0; i < m_SubItemObjs.Length; i++)
			m_SubItemObjs[i].SetActive(false);
		 
		// Resyncs the preview with the real item and sets time to 1 with S equal to E, so
		// UpdateTopDescInfo stays idle until materials are added.
		m_MainItemForAniS.Copy(m_MainItem);
		m_ExceptAcumTime = 1f;
		m_ExceptAcumExpS = m_MainItem.GetQualityAcumExp();
		m_ExceptAcumExpE = m_MainItem.GetQualityAcumExp();

		m_SliderMainItemExceptExp.fillAmount = 0f;
	}

	/// <summary>
	/// Shows percent progress and grade color for either the real item or, with bExcept, the
	/// preview copy. The value comes from CommonHelper.GetValueForRankUpParts with the item's
	/// quality and accumulated experience.
	/// </summary>
	void RefreshPartsExpLvAndAttDef(bool bExcept = false)
	{
		_BaseItem curDisplayItem = null;
		if (bExcept)
			curDisplayItem = m_MainItemForAniS;
		else
			curDisplayItem = m_MainItem;


		float curValue = CommonHelper.GetValueForRankUpParts(curDisplayItem.GetQuality(), curDisplayItem.GetQualityAcumExp());
		// The cast truncates: a value of 0.378 shows as 37%.
		int parsentValue = (int)(curValue * 100f);
		// GeneralDefine.m_SB is a shared StringBuilder, so it is emptied before each use.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}%", parsentValue);
		m_LabelMainItemExp.text = GeneralDefine.m_SB.ToString();

		// The real slider always shows the main item's actual progress; in preview mode the
		// overlay fill shows the preview.
		m_SliderMainItemExp.value = CommonHelper.GetValueForRankUpParts(m_MainItem.GetQuality(), m_MainItem.GetQualityAcumExp());
		// Outside preview mode both assignments give the real slider the same value.
		if (bExcept == true)
			m_SliderMainItemExceptExp.fillAmount = curValue;
		else
			m_SliderMainItemExp.value = curValue;
		
		m_LabelMainItemName.color = UIHelper.GetGradeColor(curDisplayItem.GetGrade());
	}

	/// <summary>
	/// Starts a new preview run. It begins from wherever the preview currently stands, so adding a
	/// material mid-animation continues smoothly. The target is the real item's experience plus
	/// every material's gain.
	/// </summary>
	void RefreshExp()
	{
		if (m_MainItem == null)
			return;

		m_ExceptAcumTime = 0f;
		m_ExceptAcumExpS = m_MainItemForAniS.GetQualityAcumExp();
		m_ExceptAcumExpE = m_MainItem.GetQualityAcumExp();

		for (int i = 0; i < m_SubItemList.Count; i++)
		{
			// Base gain depends only on the material's quality.
			ulong getExp = FileManager.findPartsRankUpAddExpFromId(m_SubItemList[i].GetQuality());

			GlobalRefData data = FileManager.findGlobalRefFromId("BRRIR");
			// When the material is in the same group as the main item, its gain is scaled by the
			// global Min percent. The groups are WP alone; HM, FC, UP, LW and BK; and VisualMax
			// with RG. With a base of 200 and a Min of 50, the gain is 100.
			float penaltyValue = data.Min;

			if (m_MainItem.GetPartsType() == EnumDefine.PartsT.WP)
			{
				if (m_SubItemList[i].GetPartsType() == EnumDefine.PartsT.WP)
					getExp = (ulong)(getExp * (penaltyValue / 100f));
			}
			else if ( m_MainItem.GetPartsType() == EnumDefine.PartsT.HM ||
					  m_MainItem.GetPartsType() == EnumDefine.PartsT.FC ||
					  m_MainItem.GetPartsType() == EnumDefine.PartsT.UP ||
			          m_MainItem.GetPartsType() == EnumDefine.PartsT.LW ||
			          m_MainItem.GetPartsType() == EnumDefine.PartsT.BK)
			{
				if (m_SubItemList[i].GetPartsType() == EnumDefine.PartsT.HM||
					m_SubItemList[i].GetPartsType() == EnumDefine.PartsT.FC||
					m_SubItemList[i].GetPartsType() == EnumDefine.PartsT.UP||
					m_SubItemList[i].GetPartsType() == EnumDefine.PartsT.LW||
					m_SubItemList[i].GetPartsType() == EnumDefine.PartsT.BK  )
					getExp = (ulong)(getExp * (penaltyValue / 100f));
			}
			else if ( m_MainItem.GetPartsType() == EnumDefine.PartsT.VisualMax || 
					  m_MainItem.GetPartsType() == EnumDefine.PartsT.RG)
			{
				if (m_SubItemList[i].GetPartsType() == EnumDefine.PartsT.VisualMax ||
				    m_SubItemList[i].GetPartsType() == EnumDefine.PartsT.RG)
					getExp = (ulong)(getExp * (penaltyValue / 100f));
			}
			
			// Gains only ever add, so E is at least the real item's experience.
			m_ExceptAcumExpE += getExp;
		}
	}
	
	/// <summary>
	/// Matches by uid alone, without comparing item group as Sub_SubItem does.
	/// </summary>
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
	/// Sets no limit on the list size. The slot count in m_GuidePosSubItem is the bound.
	/// </summary>
	public void Add_SubItem(_BaseItem subItem)
	{
		if (subItem == null)
		{
			SDebug.Log("Error subItem NULL");
			return;
		}
		
		SndManager.PlaySnd(63);
		
		m_SubItemList.Add(subItem);
		RefreshSubItemInfo();
		RefreshExp();
	}
	
	/// <summary>
	/// Removes the most recently added material. The list must not be empty, because indexing
	/// Count-1 on an empty list throws ArgumentOutOfRangeException.
	/// </summary>
	public void SubTop_SubItem()
	{
		_BaseItem destBaseItem = m_SubItemList[m_SubItemList.Count-1];
		
		if (destBaseItem == null)
		{
			SDebug.Log("Error DestBaseItem is Null");
			return;
		}
		
		int uid = destBaseItem.GetUid();
		Sub_SubItem(destBaseItem);
		
		// Counted after removal: if another copy of the same item is still queued, it keeps its
		// selected mark in the inventory.
		int itemNumInSubList = GetNumInSubItemList(destBaseItem);
		if (itemNumInSubList < 1)
		{
			_BaseItem invenItem = null;
			EnumDefine.ItemGroupT igt = CommonHelper.GetItemGroupT(destBaseItem.GetItemType());
			invenItem = PlayerDataManager.GetItem(igt, uid, true);
			
			if (invenItem != null)
				invenItem.SetItemSelected(false);
		}
	}
	
	/// <summary>
	/// Removes only the first entry with the same item group and uid, even if it is a different
	/// object from subItem. It logs and returns without sound or refresh if nothing matches.
	/// </summary>
	public void Sub_SubItem(_BaseItem subItem)
	{
		if (subItem == null)
		{
			SDebug.Log("Error subItem NULL");
			return;
		}
		
		_BaseItem getSubItem = null;
		for (int i = 0; i < m_SubItemList.Count; i++)
		{
			_BaseItem curSubItem = m_SubItemList[i];
			
			if (curSubItem == null)
				continue;
			
			if (CommonHelper.GetItemGroupT(curSubItem.GetItemType()) == CommonHelper.GetItemGroupT(subItem.GetItemType()) && 
			    curSubItem.GetUid() == subItem.GetUid())
			{
				getSubItem = curSubItem;
				break;
			}
		}
		
		if (getSubItem == null)
		{
			SDebug.Log("Error Sub_SubItem. Not Found . uid :" + subItem.GetUid());
			return;
		}
		
		SndManager.PlaySnd(63);
		m_SubItemList.Remove(getSubItem);
		RefreshSubItemInfo();
		RefreshExp();
	}
	
	/// <summary>
	/// Removes every entry that is this same object. The sound and refresh run even when nothing
	/// was removed. The loop runs backward so removals do not shift entries that have not been
	/// checked yet.
	/// </summary>
	public void SubAll_SubItem(_BaseItem subItem)
	{
		if (subItem == null)
		{
			SDebug.Log("Error subItem NULL");
			return;
		}
		
		
		for (int i = m_SubItemList.Count-1; i >= 0; i--)
		{
			if (subItem == m_SubItemList[i])
				m_SubItemList.Remove(subItem);
		}

		SndManager.PlaySnd(63);
		RefreshSubItemInfo();
		RefreshExp();
	}
	 
	/// <summary>
	/// Unmarks each queued material in the inventory before emptying the list.
	/// </summary>
	void ClearAllSubItem()
	{
		for (int i = 0; i < m_SubItemList.Count; i++)
			m_SubItemList[i].SetItemSelected(false);
		
		m_SubItemList.Clear();
		RefreshSubItemInfo();
		RefreshExp();
	}
	
	/// <summary>
	/// Rebuilds slots, button state and cost from the list. Slots fill newest first: a list [A, B,
	/// C] shows C, B and A in slots 0, 1 and 2.
	/// </summary>
	void RefreshSubItemInfo()
	{
		for (int i = 0; i < m_SubItemObjs.Length; i++)
			m_SubItemObjs[i].SetActive(false);
		
		int curEnableObjIndex = 0;
		for (int i = m_SubItemList.Count-1; i >= 0; i--)
		{
			m_SubItemObjs[curEnableObjIndex].SetActive(true);
			m_SubItemObjs[curEnableObjIndex].GetComponent<StrengthItem_UnitUI>().m_Buttonsc.SetTooltipInfoT(EnumDefine.TooltipInfoT.STRENGTHEN_MATERIAL);
			m_SubItemObjs[curEnableObjIndex].SendMessage("SetInfo", m_SubItemList[i]);
			curEnableObjIndex++;
		}
		
		for (int i = 0; i < m_SubItemObjs.Length; i++)
		{
			// Slot 0 keeps its grade parent object. Every other active slot is told to hide it.
			if (i > 0 && m_SubItemObjs[i].activeSelf == true)
				m_SubItemObjs[i].SendMessage("SetHideGradeParentObj");
		}
		
		if (m_SubItemList.Count > 0)
		{
			m_BtnStrength.isEnabled 	= true;
			m_LabelStrengthBtn.color	= m_BtnStrength.defaultColor;
		}
		else
		{
			m_BtnStrength.isEnabled 	= false;
			m_LabelStrengthBtn.color	= m_BtnStrength.disabledColor;
		}
		
		// Cost is the sum, over each material, of a price looked up by the main item's quality and
		// the material's quality. With no main item it stays 0.
		m_NeedGold = 0;
		if (m_MainItem != null)
		{
			EnumDefine.QualityT curQuality = m_MainItem.GetQuality();
			for (int i = 0; i < m_SubItemList.Count; i++)
				m_NeedGold += FileManager.findPartsRankUpPrice(curQuality, m_SubItemList[i].GetQuality());
		}

		if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.PARTSSTR_30OFF))
			m_NeedGold = (int)((float)m_NeedGold * (100f - GeneralDefine.m_StrengthUpOffValue) / 100f);
		
		GeneralDefine.m_SB.Length = 0;
		// The n0 format adds group separators according to the current culture.
		GeneralDefine.m_SB.AppendFormat("{0:n0}", m_NeedGold);
		m_LabelGoldVal.text = GeneralDefine.m_SB.ToString();
	}
	
	/// <summary>
	/// Refuses main items at quality index 4 or above with a popup. Otherwise, gold equal to the
	/// cost is enough, and a confirmation popup calls StrengthBtnOK. When gold is short, the player
	/// is offered the gold shop or gets a plain notice, depending on m_bUseGoldShop.
	/// </summary>
	public void PushStrengthBtn()
	{
		if ((int)m_MainItem.GetQuality() >= 4)
		{
			UIHelper.PopupUI_SmallOk(87);
			return;
		}

		if (PlayerDataManager.GetGold() >= m_NeedGold)
			UIHelper.PopupUI_SmallSell(83, new PopUpSmallSelUI.FuncOK( StrengthBtnOK ), null, m_NeedGold);
		else
		{
			if (GeneralDefine.m_bUseGoldShop == true)
				UIHelper.PopupUI_SmallSellEX(null, new PopUpSmallSelEXUI.FuncLR ( UIHelper.GoShopGoldTabFuncInLobby ), 268, false, 896, false, 84, false);
			else
				UIHelper.PopupUI_SmallOk(636);
		}
	}

	/// <summary>
	/// Animates the server's result on the stored item, then commits it. The animation lasts 2
	/// seconds, because time advances by deltaTime / 2 each frame. It eases with a sine curve:
	/// halfway, sin(π/4) ≈ 0.707, so about 71% of the gain is shown.
	/// </summary>
	IEnumerator Result_Start(int mainItemUid, List<NetMessages.tUpdateItem> destPartsItemList, List<NetMessages.tUpdateItem> destInstanceItemList, EnumDefine.QualityT resultQualityT, 
	                         string opt, string optval, ulong resultAcumExp, int jackpot)
	{
		m_bPlayingAni = true;
		
		// Fetched from player data by uid, so the animation writes to the item the rest of the
		// game sees.
		_BaseItem mainItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, mainItemUid, true);
		m_SliderMainItemExceptExp.fillAmount = 0f;

		//강화중 터치 방지
		m_ForNoInputObj.SetActive(true);
		
		if (jackpot == 1)
		{
			SndManager.PlaySnd(64);
			UIHelper.ShowGreateSuccessEff();
		}
		
		EnumDefine.QualityT prevPartsQuality = mainItem.GetQuality();

		EnumDefine.QualityT partsQuality = mainItem.GetQuality();
		ulong partsQualityAcumExp = mainItem.GetQualityAcumExp();
		// The gain is the server's total minus the item's current total.
		ulong partsGainQualityExp = resultAcumExp - partsQualityAcumExp;
		
		float acumTime = 0f;
		while (true)
		{
			if (acumTime < 1f)
			{
				acumTime += Time.deltaTime / 2f;
				
				bool bEndTime = false;
				if (acumTime >= 1f)
				{
					acumTime = 1f;
					bEndTime = true;
				}
				
				float radianf = Mathf.Sin(acumTime * Mathf.PI / 2f);
				int aniExp = (int)((float)partsGainQualityExp * radianf);
				
				// CommonHelper.PartsRankUpCheck adjusts the quality for each intermediate
				// experience value, so grade changes can show during the animation.
				CommonHelper.PartsRankUpCheck(ref partsQuality, partsQualityAcumExp + (ulong)aniExp);
				mainItem.SetQuality(partsQuality);
				mainItem.SetQualityAcumExp(partsQualityAcumExp + (ulong)aniExp);

				RefreshPartsExpLvAndAttDef();
				
				if (bEndTime)
					break;
			} 
			
			// One step per frame. On the final step the loop breaks before yielding.
			yield return null;
		}
		
		// Sub options are rebuilt only when the quality changed. Strings are split on ';' and the
		// last segment is skipped: "3;7;" yields "3", "7" and "", adding two options. A count
		// mismatch is only logged.
		if (prevPartsQuality != resultQualityT)
		{
			mainItem.ClearSubOption();
			
			if(opt.Length > 0)
			{
				string[] optStr = opt.Split(';');
				string[] optvStr = optval.Split(';');
				
				if(optStr.Length != optvStr.Length)
				{
					SDebug.Log("Error OptNum ID : " + mainItemUid + ", optNum : " + optStr.Length + ", optvStrNum : " + optvStr.Length);
				}
				
				if(optStr.Length - 1 > 0)
				{
					for(int i = 0 ; i < optStr.Length-1 ; i++)
						mainItem.AddSubOption(int.Parse(optStr[i]), float.Parse(optvStr[i]));
				}
			}			
		}
		
		// The server's values replace the last animated ones.
		mainItem.SetQuality(resultQualityT);
		mainItem.SetQualityAcumExp(resultAcumExp);
		mainItem.SetLastInfo(false);

		RefreshPartsExpLvAndAttDef();
		
		if (destPartsItemList != null)
			ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Parts, destPartsItemList);
		
		if (destInstanceItemList != null)
			ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Min, destInstanceItemList);


		// The list is cleared before SetSelectMainItem so the spent materials are not carried
		// over. The call also resets the preview to the new state.
		m_SubItemList.Clear();
		SetSelectMainItem(mainItem);

		float qualityResultDelayTime = 0f;

		// Shows the rank-up popup only if the lobby scene and popup are found. The popup's
		// animation time decides how long input stays blocked below.
		if (prevPartsQuality != resultQualityT)
		{
			GameObject popUpRankUpUI = null;
			Popup_RankUpUI popUpRankUpUIScript = null;

			GameObject findGameObj = GameObject.Find("_LobbyScene");
			if (findGameObj != null)
			{
				LobbyScene lobbyScene = findGameObj.GetComponent<LobbyScene>();
				if (lobbyScene != null)
				{
					popUpRankUpUI = lobbyScene.GetPopUpRankUpUI();
					
					if (popUpRankUpUI != null)
					{
						popUpRankUpUI.SetActive(true);
						
						popUpRankUpUIScript = popUpRankUpUI.GetComponent<Popup_RankUpUI>();
						
						if (popUpRankUpUIScript != null)
						{
							popUpRankUpUIScript.SetInfo(mainItem);
							qualityResultDelayTime = popUpRankUpUIScript.GetDelayAniTime();
						}
					}
				}
			}
		}
		

		ItemHelper.ClearSelectedInfo();

		GameObject inventoryUI = UIHelper.GetInven_GeneralInvenUI();
		inventoryUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.RANKUP);

		CommonHelper.RefreshPartsItemInLobbyScene(mainItem); 

		if (qualityResultDelayTime > 0f)
			yield return new WaitForSeconds(qualityResultDelayTime);

		m_ForNoInputObj.SetActive(false);

		m_bPlayingAni = false;

		// Counts toward the mission once the item reaches quality index 4 or above.
		if ((int)mainItem.GetQuality() >= 4)
		{
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.ATTRIBUTE_PARTS_PLUS4, 1, (int)mainItem.GetAttributeT());
		}
	}

	/// <summary>
	/// Starts the result coroutine on this component. Unity stops that coroutine if this GameObject
	/// is deactivated.
	/// </summary>
	public void RecvStrength(int mainItemUid, List<NetMessages.tUpdateItem> destPartsItemList, List<NetMessages.tUpdateItem> destInstanceItemList, EnumDefine.QualityT resultQualityT, 
	                         string opt, string optval, ulong resultAcumRankExp, int jackpot)
	{
		StartCoroutine(Result_Start(mainItemUid, destPartsItemList, destInstanceItemList, resultQualityT, opt, optval, resultAcumRankExp, jackpot));
	}

	/// <summary>
	/// In local test, a reply is faked with quality plus one, unchanged experience, a jackpot and
	/// no options. The gain is therefore 0, but the popup still shows because the quality changed.
	/// </summary>
	public void StrengthBtnOK()
	{
		if (DebugForTestUI.IsLocalTest() == true)
		{
			RecvStrength(m_MainItem.GetUid(), null, null, (EnumDefine.QualityT)((int)m_MainItem.GetQuality() + 1), "", "", m_MainItem.GetQualityAcumExp(), 1);
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_RankUpItem(PlayerDataManager.GetActiveJobT(), m_MainItem.GetUid(), m_SubItemList);
		}
	}	

	/// <summary>
	/// Leaves the screen. It reopens the character info UI if present and flags character info for
	/// update when the main item is equipped or a sub part. It then sets the inventory list by the
	/// character screen's equip tab (SUBPARTS for SUB, GENERAL otherwise), clears the main item and
	/// hides this object.
	/// </summary>
	public void PushBackBtn()
	{
		ItemHelper.ClearSelectedInfo();

		UIHelper.BackRemove();
		
		if (m_MainItem != null)
			m_MainItem.SetNewMark(false);
		
		GameObject charInfoUI = UIHelper.GetInven_CharInfoUI ();
		
		Inven_CharInfoUI.EquipT curEquipT = Inven_CharInfoUI.EquipT.None;
		
		if (charInfoUI != null )
		{
			//인벤토리창으로 돌아감
			charInfoUI.SetActive(true);

			
			Inven_CharInfoUI inven_CharInfoUIScript = charInfoUI.GetComponent<Inven_CharInfoUI>();
			curEquipT = inven_CharInfoUIScript.GetCurEquipT();
		}
		
		EnumDefine.JobT curSelJobInChUI = PlayerDataManager.GetActiveJobT();
		
		EnumDefine.ChEquipT extCheEquipT = ItemHelper.FindEquiped(curSelJobInChUI, m_MainItem);
		if(extCheEquipT != EnumDefine.ChEquipT.None)
		{
			if (charInfoUI != null )
				charInfoUI.SendMessage("SetInfoEquipedParts", extCheEquipT);
			
			//RunScene의 Reserve to Update Input flag 설정
			Inven_CharInfoUI.ReserveUpdateCharInfo();

			// 대기실에 Reserve to Update Input flag 설정
			WaitRoom_SingleUI.ReserveUpdateCharInfo();
		}

		if (ItemHelper.IsSubParts(curSelJobInChUI, m_MainItem) == true)
		{
			//RunScene의 Reserve to Update Input flag 설정
			Inven_CharInfoUI.ReserveUpdateCharInfo();	   

			// 대기실에 Reserve to Update Input flag 설정
			WaitRoom_SingleUI.ReserveUpdateCharInfo();
		}

		

		if (curEquipT == Inven_CharInfoUI.EquipT.SUB)
		{
			GameObject inven_GeneralInvenUI = UIHelper.GetInven_GeneralInvenUI();
			inven_GeneralInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.SUBPARTS);
			inven_GeneralInvenUI.SendMessage("PushInvenT_PARTS");
		}
		else
		{
			GameObject inven_GeneralInvenUI = UIHelper.GetInven_GeneralInvenUI();
			inven_GeneralInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.GENERAL);
			inven_GeneralInvenUI.SendMessage("PushInvenT_PARTS");
		}

		m_MainItem = null;
		gameObject.SetActive(false);
	}
	 
	/// <summary>
	/// Runs each frame until time reaches 1, taking 0.5 seconds (deltaTime × 2). Two branches keep
	/// the ulong subtraction ordered whether the preview moves up or down. The quality starts from
	/// the real item's quality and is adjusted for each step's experience.
	/// </summary>
	void UpdateTopDescInfo()
	{
		if (m_ExceptAcumTime < 1f)
		{
			EnumDefine.QualityT displayQualityT = m_MainItem.GetQuality();
			m_ExceptAcumTime += (Time.deltaTime * 2f);
			
			if (m_ExceptAcumTime >= 1f)
			{
				m_ExceptAcumTime = 1f;
			}
			
			float radianf = Mathf.Sin(m_ExceptAcumTime * Mathf.PI / 2f);
			if (m_ExceptAcumExpE > m_ExceptAcumExpS)
			{
				ulong diffExp = m_ExceptAcumExpE - m_ExceptAcumExpS;
				int aniExp = (int)((float)diffExp * radianf);
				
				CommonHelper.PartsRankUpCheck(ref displayQualityT, m_ExceptAcumExpS + (ulong)aniExp);
				m_MainItemForAniS.SetQuality(displayQualityT);
				m_MainItemForAniS.SetQualityAcumExp(m_ExceptAcumExpS + (ulong)aniExp);
			}
			else 
			{
				ulong diffExp = m_ExceptAcumExpS - m_ExceptAcumExpE;
				int aniExp = (int)((float)diffExp * radianf);
				
				CommonHelper.PartsRankUpCheck(ref displayQualityT, m_ExceptAcumExpS - (ulong)aniExp);
				m_MainItemForAniS.SetQuality(displayQualityT);
				m_MainItemForAniS.SetQualityAcumExp(m_ExceptAcumExpS - (ulong)aniExp);
			}

			// SetAttAndDef is called on the preview copy after its quality and experience change,
			// before the display refresh reads it.
			m_MainItemForAniS.SetAttAndDef();
			RefreshPartsExpLvAndAttDef(true);

			// Once the preview passes the real quality, the real slider is zeroed, so only the
			// overlay shows progress.
			if ((int)m_MainItem.GetQuality() < (int)displayQualityT)
				m_SliderMainItemExp.value = 0f;
		}
	}
	
	/// <summary>
	/// Counts entries with the same group and uid, so an item queued twice returns 2.
	/// </summary>
	public int GetNumInSubItemList(_BaseItem destBaseItem)
	{
		int itemNumInSubList = 0;
		
		for (int i = 0; i < m_SubItemList.Count; i++)
		{
			_BaseItem curSubItem = m_SubItemList[i];
			
			if (CommonHelper.GetItemGroupT(curSubItem.GetItemType()) == CommonHelper.GetItemGroupT(destBaseItem.GetItemType()) && 
			    curSubItem.GetUid() == destBaseItem.GetUid())
			{
				itemNumInSubList = itemNumInSubList + 1;
			}
		}
		
		return itemNumInSubList;
	}

	/// <summary>
	/// Checks the projected quality for E, including queued materials, rather than the current
	/// quality.
	/// </summary>
	public bool IsMaxRank()
	{
		EnumDefine.QualityT curQuality = m_MainItem.GetQuality();
		CommonHelper.PartsRankUpCheck(ref curQuality, m_ExceptAcumExpE);
		
		if ((int)curQuality >= 4)
			return true;
			
		return false;
	}

	/// <summary>
	/// The discount banner is switched only when the event state changes, and the cost is
	/// recomputed on each switch. The preview animation then advances one frame.
	/// </summary>
	void Update()
	{
		if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.PARTSSTR_30OFF))
		{
			if (m_PriceOffEventObj.activeSelf == false)
			{
				m_PriceOffEventObj.SetActive(true);
				RefreshSubItemInfo();
			}
		}
		else if (m_PriceOffEventObj.activeSelf == true)
		{
			m_PriceOffEventObj.SetActive(false);
			RefreshSubItemInfo();
		}

		UpdateTopDescInfo();
	}
}

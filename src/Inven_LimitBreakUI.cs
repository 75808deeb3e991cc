/*
 * Runs a limit-break panel that consumes a material item to raise a main item's limit-break count.
 * SetInfo takes the main item, caches the gold price for its current count and fills the labels,
 * while the inventory fills or clears the material slot through InputMaterialItem and
 * PopMaterialItem. PushLimitBreakBtn checks the cap and the player's gold, then opens a confirm
 * popup whose callback LimitBreakOK either sends the request or, in local test mode, applies the
 * result at once. RecvLimitBreakResult updates the item data and starts Result_Start, which blocks
 * input while the effect plays and then shows the result popup. PushBackBtn restores the character
 * and inventory views and hides the panel, and it and the button handler both expect SetInfo to
 * have run first.
 */
using UnityEngine;
using System.Collections;

public class Inven_LimitBreakUI : MonoBehaviour {	
	
	// 	title
	public UILabel	m_LabelTitle;	
	public UILabel	m_LabelItemName;
	
	public UILabel	m_LabelMainParts;
	public UILabel	m_LabelMaterialPartsN;
	public UILabel	m_LabelMaterialPartsD;
	
	// 설명 텍스트
	public UILabel	m_LabelLimitBreakDesc;			// LimitBreak를 할 수 있다...
	
	// Price
	public UILabel	m_LabelStartBtnCost;
	
	// btn Text
	public UILabel	m_LabelStartBtnDesc;			// 한계 돌파
	
	// Btn
	public UIButton	m_LimitBreakBtn;
	
	public GameObject m_MainParts_Pos;
	public GameObject m_MaterialParts_Pos;
	
	/// <summary>
	/// The same field is passed by ref to both prefab loads in Awake.
	/// </summary>
	GameObject			m_StrengthItemSrc;
	StrengthItem_UnitUI	m_MainItemVisualIcon;
	StrengthItem_UnitUI	m_MaterialItemVisualIcon;
	
	_BaseItem			m_MainItem			= null;
	/// <summary>
	/// Null means the material slot is empty; PushLimitBreakBtn and IsMaterialItem both depend on
	/// this.
	/// </summary>
	_BaseItem 			m_MaterialItem		= null;

	/// <summary>
	/// Input-blocking panel that is switched on only while Result_Start runs.
	/// </summary>
	GameObject			m_ForNoInputObj;					// ForNoInput
	
	/// <summary>
	/// Cached by SetInfo from the break count at that moment; used for the gold check and shown in
	/// the confirm popup.
	/// </summary>
	int					m_GoldPrice;
	
	public _BaseItem	GetMaterialItem()
	{
		return m_MaterialItem;	
	}
	
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelTitle );
		
		UIHelper.ResetUILabelContent( m_LabelItemName );
		UIHelper.ResetUILabelContent( m_LabelMainParts );
		UIHelper.ResetUILabelContent( m_LabelMaterialPartsN );
		UIHelper.ResetUILabelContent( m_LabelMaterialPartsD );

		UIHelper.ResetUILabelContent( m_LabelLimitBreakDesc );
		
		UIHelper.ResetUILabelContent( m_LabelStartBtnCost );
		UIHelper.ResetUILabelContent( m_LabelStartBtnDesc );
		
		// 메인 아이템용 아이콘
		GameObject _goItem = null;
		// Two copies of the same icon prefab are created, one under each anchor. Later methods
		// call these icons without a null check, so both loads must succeed.
		UIHelper.LoadPrefabUIEx( m_MainParts_Pos.transform, ref m_StrengthItemSrc, ref _goItem, "UIs/__Basic/", "PF_Strength_Item", "BasicUI.unity3d", true );
		if( _goItem != null )
		{
			m_MainItemVisualIcon = _goItem.GetComponent<StrengthItem_UnitUI>();
		}
		
		// 재료 아이템용 아이콘
		_goItem = null;
		UIHelper.LoadPrefabUIEx( m_MaterialParts_Pos.transform, ref m_StrengthItemSrc, ref _goItem, "UIs/__Basic/", "PF_Strength_Item", "BasicUI.unity3d", true );
		if( _goItem != null )
		{
			m_MaterialItemVisualIcon = _goItem.GetComponent<StrengthItem_UnitUI>();
		}
		
		// Requires "UI Root/Camera" with a child "_Panel_ForNoInput" to exist when Awake runs.
		GameObject _goCamera = GameObject.Find("UI Root/Camera").transform.FindChild("_Panel_ForNoInput").gameObject;
		m_ForNoInputObj = _goCamera;
	}
	void OnDestroy()
	{
		m_LabelTitle			= null;
		
		m_LabelItemName			= null;
		m_LabelMainParts		= null;
		m_LabelMaterialPartsN	= null;
		m_LabelMaterialPartsD	= null;
	
		m_LabelLimitBreakDesc	= null;
		
		m_LabelStartBtnCost		= null;
		m_LabelStartBtnDesc		= null;
		
		m_LimitBreakBtn			= null;
		
		m_MainParts_Pos			= null;
		m_MaterialParts_Pos		= null;
		
		m_MainItemVisualIcon	= null;
		m_MaterialItemVisualIcon= null;

		m_MainItem				= null;
		m_MaterialItem			= null;

		m_ForNoInputObj			= null;
	}
	void OnEnable()
	{
		// Each time the panel is re-shown, a leftover material is dropped and its selected flag
		// cleared.
		if( m_MaterialItem != null )
		{
			PopMaterialItem();
		}
	}
	void Start()
	{
		UIHelper.SetLabelContent( m_LabelTitle, 5535, false );
		
		UIHelper.SetLabelContent( m_LabelMainParts, 5536, false );
		// The same text id is used twice here, with a different last flag.
		UIHelper.SetLabelContent( m_LabelMaterialPartsN, 5536, true );
		UIHelper.SetLabelContent( m_LabelMaterialPartsD, 5537, false );
		
		UIHelper.SetLabelContent( m_LabelLimitBreakDesc, 5537, true );
		
		UIHelper.SetLabelContent( m_LabelStartBtnDesc, 5538, false );
	}
	
	public void	SetInfo( _BaseItem mainItem )
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		
		m_MainItem = mainItem;

		// The price depends on the current count: an item with 2 breaks gets the price for count
		// 2.
		m_GoldPrice = FileManager.findItemLimitBreakPrice( m_MainItem.GetLimitBreakCnt() );
		
		GeneralDefine.m_SB.Length = 0;
		// The shared builder is reset before reuse; "{0:n0}" adds group separators, so 15000 shows
		// as "15,000" under a comma culture.
		GeneralDefine.m_SB.AppendFormat("{0:n0}", m_GoldPrice );
		m_LabelStartBtnCost.text = GeneralDefine.m_SB.ToString();
		
		ItemRefData	ird = FileManager.findItemRefFromId( m_MainItem.GetRefID() );
		// If the item lookup fails, the material label keeps its earlier text.
		if( ird != null )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}", ird.Name);
			m_LabelMaterialPartsN.text = GeneralDefine.m_SB.ToString();
		}
		
		//////////////////////////////////////////////////////////////////////////
		// 메인 아이템 정보 설정
		m_MainItemVisualIcon.SetInfo( m_MainItem );
	}

	public void PopMaterialItem()
	{
		if( m_MaterialItem != null )
		{
			// Clears the selection mark on the outgoing item before its reference is dropped.
			m_MaterialItem.SetItemSelected(false);
		}
		
		m_MaterialItem = null;
		
		m_MaterialItemVisualIcon.SetEmpty();
	}
	
	/// <summary>
	/// Unlike PopMaterialItem, this leaves the selected flag of any replaced item untouched.
	/// </summary>
	public void InputMaterialItem( _BaseItem targetItem )
	{
		m_MaterialItem = null;
		m_MaterialItemVisualIcon.SetEmpty();
		
		m_MaterialItem = targetItem;
		
		m_MaterialItemVisualIcon.SetInfo( targetItem );
	}
	
	/// <summary>
	/// True only when a material is set and its uid equals itemUid.
	/// </summary>
	public	bool IsMaterialItem( int itemUid )
	{
		if( m_MaterialItem == null )
		{
			return false;
		}
		
		if( m_MaterialItem.GetUid() != itemUid )
		{
			return false;
		}
		
		return true;
	}
	
	
	public void RecvLimitBreakResult( int mainItemUid, int materialItemUid )
	{
		// The material is removed first, then the main item is looked up again by uid from player
		// data.
		ItemHelper.RemoveItem( EnumDefine.ItemGroupT.Parts, materialItemUid );
		
		_BaseItem	pItem = PlayerDataManager.GetItem( EnumDefine.ItemGroupT.Parts, mainItemUid, false );
		if( pItem != null )
		{
			// Raises the count by one, for example 2 to 3.
			pItem.SetLimitBreakCnt( pItem.GetLimitBreakCnt() + 1 );
			pItem.SetLastInfo( true );
			
			GameObject	goInvenUI = UIHelper.GetInven_GeneralInvenUI();
			if( goInvenUI != null )
			{
				// Redraws the inventory in limit-break mode so the consumed material is no longer
				// listed.
				goInvenUI.SendMessage( "SetListInfo", Inven_InventoryUI.DisplayT.LIMIT_BREAK );
			}
			
			// Display의 변경.
			m_MaterialItemVisualIcon.SetEmpty();
			m_MaterialItem = null;
			
			StartCoroutine( Result_Start(pItem) );
		}
	}
	
	public void PushLimitBreakBtn()
	{
		if( m_MaterialItem == null )
		{
			return;
		}

		// 무기 강화 가능 횟수 체크. 
		if( m_MainItem.GetLimitBreakCnt() >= GeneralDefine.m_LimitBreakMaxCnt )
		{
			UIHelper.PopupUI_SmallOk( 5540, null );
			return;
		}
		else if( PlayerDataManager.GetGold() >= m_GoldPrice )
		{
			UIHelper.PopupUI_SmallSell( 83, LimitBreakOK, null, m_GoldPrice );
			return;
		}
		else
		{
			// Without enough gold, the flag decides between a popup linking to the gold shop tab
			// and a plain notice.
			if( GeneralDefine.m_bUseGoldShop )	// 골드샵으로 길로 할까?
			{
				UIHelper.PopupUI_SmallSellEX( null, UIHelper.GoShopGoldTabFuncInLobby, 268, false, 896, false, 84, false, null );
			}
			else
			{
				UIHelper.PopupUI_SmallOk( 636, null );
			}
			return;
		}
	}
	
	public void LimitBreakOK()
	{
		// In local test mode the result is applied immediately; otherwise only the two uids are
		// sent and nothing changes locally here.
		if( DebugForTestUI.IsLocalTest() == true )
		{
			RecvLimitBreakResult(m_MainItem.GetUid(), m_MaterialItem.GetUid() );
		}
		else
		{
			// 합성 요청한다.
			HttpSendHelper.Instance.SendMsg_LimitBreak(m_MainItem.GetUid(), m_MaterialItem.GetUid() );
		}
	}
	
	IEnumerator	Result_Start( _BaseItem resultItem )
	{
		// For No Input
		m_ForNoInputObj.SetActive(true);
		
		UIHelper.ShowWeaponSkillLevelUpEff( resultItem, true, true );
		
		// Wait.
		yield return new WaitForSeconds( 5 );
		
		GameObject			popUpPartsResultUI 		= null;
		Popup_PartsResultUI	popUpPartsResultUIScript = null;
		
		// The result popup is shown only if the lobby scene object and its popup exist; the icon
		// refresh below runs either way.
		GameObject findGameObj = GameObject.Find("_LobbyScene");
		if( findGameObj != null )
		{
			LobbyScene ls = findGameObj.GetComponent<LobbyScene>();
			if( ls != null )
			{
				popUpPartsResultUI = ls.GetPopUpPartsResultUI();
				if( popUpPartsResultUI != null )
				{
					popUpPartsResultUI.SetActive(true);
					
					popUpPartsResultUIScript = popUpPartsResultUI.GetComponent<Popup_PartsResultUI>();
					if( popUpPartsResultUIScript != null )
					{
						popUpPartsResultUIScript.SetResultT( Popup_PartsResultUI.ResultT.BYPARTS_LIMIT_BREAK );
						popUpPartsResultUIScript.SetSingleItem( resultItem, false, false );
						popUpPartsResultUIScript.ShowDCPrice( false );
					}
				} 
			}
		}
		
		// 메인 보석 초기화
		m_MainItemVisualIcon.SetEmpty(); 
		m_MainItemVisualIcon.SetInfo( resultItem );
		
		// For No Input
		m_ForNoInputObj.SetActive(false);
		
		yield	return null;
	}
	
	public void PushBackBtn()
	{
		m_MaterialItemVisualIcon.SetEmpty(); 
		
		m_MaterialItem = null;
		
		UIHelper.BackRemove();
		ItemHelper.ClearSelectedInfo();
		
		// Remembers which equip tab the character info view had, to pick the inventory list
		// restored below.
		GameObject			goCharInfoUI 	= UIHelper.GetInven_CharInfoUI();
		Inven_CharInfoUI.EquipT	prevEquipT		= Inven_CharInfoUI.EquipT.None;
		
		if( goCharInfoUI != null )
		{
			goCharInfoUI.SetActive(true);
				
			Inven_CharInfoUI	CICUI = goCharInfoUI.GetComponent<Inven_CharInfoUI>();
			prevEquipT = CICUI.GetCurEquipT();
		}
		
		// 장착한 상태라면 Refresh한다.
		EnumDefine.JobT				jobT	= PlayerDataManager.GetActiveJobT();
		EnumDefine.ChEquipT			chET	= ItemHelper.FindEquiped( jobT, m_MainItem );
		// Refreshes the character info when the main item is equipped for the active job.
		if( chET != EnumDefine.ChEquipT.None )
		{
			if( goCharInfoUI != null )
			{
				goCharInfoUI.SendMessage( "SetInfoEquipedParts", chET );
			}
			Inven_CharInfoUI.ReserveUpdateCharInfo();
			WaitRoom_SingleUI.ReserveUpdateCharInfo();
		}
		
		// 서브무기라면 Refresh한다.
		if( ItemHelper.IsSubParts(jobT, m_MainItem) == true )
		{
			Inven_CharInfoUI.ReserveUpdateCharInfo();
			WaitRoom_SingleUI.ReserveUpdateCharInfo();
		}
		
		// The SUB tab returns to the sub-parts list; any other tab returns to the general list.
		if( prevEquipT == Inven_CharInfoUI.EquipT.SUB )
		{
			GameObject goGeneralInvenUI = UIHelper.GetInven_GeneralInvenUI();
			goGeneralInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.SUBPARTS );
			goGeneralInvenUI.SendMessage("PushInvenT_PARTS" );
		}
		else
		{
			GameObject goGeneralInvenUI = UIHelper.GetInven_GeneralInvenUI();
			goGeneralInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.GENERAL );
			goGeneralInvenUI.SendMessage("PushInvenT_PARTS" );
		}

		// The panel hides itself only after the other views have been restored.
		gameObject.SetActive(false);
	}

	void Update()
	{
	}
}

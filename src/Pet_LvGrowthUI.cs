/*
 * Runs the pet level growth screen, where materials are fed to a chosen main pet and the
 * experience gain is previewed and then played out. Every change to the material list goes through
 * RefreshSubItemInfo, which redraws the slots, the growth button and the gold cost, and then
 * through RefreshExp, which sets a start and end experience that Update eases a preview copy
 * between. Pressing growth passes max-level, gold and rare-material checks before the request is
 * sent. RecvLvGrowth then runs a one-second coroutine that animates the real gain, applies the
 * server's values and reselects the pet to reset the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pet_LvGrowthUI : MonoBehaviour 
{
	public UILabel			m_LabelTitle;
	public UILabel			m_LabelMainPartsT;
	public UILabel			m_LabelSubPartsT;
	public UILabel			m_LabelGrowthBtn;
	public UILabel			m_LabelDestPartsT;
	
	/// <summary>
	/// Input blocker found in Start; Result_Start turns it on for the whole result animation and
	/// off at the end.
	/// </summary>
	private GameObject		m_ForNoInputObj = null;
	public UIButton			m_BtnLvGrowth;
	
	/// <summary>
	/// Prefab source shared by ref across every LoadPrefabUIEx call in Awake, so all slots come
	/// from the same source reference.
	/// </summary>
	private GameObject		m_StrengthItemSrc = null;
	public GameObject		m_GuidePosMainItem;
	public GameObject[]		m_GuidePosSubItem;

	private GameObject m_MainItemObj = null;
	/// <summary>
	/// One material slot per entry of m_GuidePosSubItem; RefreshSubItemInfo fills them from the end
	/// of m_SubItemList, so the newest material sits in slot 0.
	/// </summary>
	private GameObject[] m_SubItemObjs;

	public UILabel			m_LabelMainItemName;
	public UISlider			m_SliderMainItemExp;
    public UISprite        m_SliderMainItemExceptExp;
	public UILabel			m_LabelMainItemExp;

	public UILabel			m_LabelBase;
	public UILabel			m_LabelBaseV;
	public UILabel			m_LabelBaseV_Add;
	public UILabel			m_LabelBaseLv;
	public UILabel			m_LabelDesc;
	public UILabel			m_LabelPrice;
    
    /// <summary>
    /// Pet being grown; set by SetSelectMainItem and cleared by PushBackBtn, and RefreshExp does
    /// nothing while it is null.
    /// </summary>
    private _BaseItem		m_MainItem = null;
	/// <summary>
	/// Materials in the order added; the same item may appear more than once, which
	/// GetNumInSubItemList counts and SubTop_SubItem relies on.
	/// </summary>
	private List<_BaseItem>	m_SubItemList = new List<_BaseItem>();
	private int				m_NeedGold = 0;

    // 예상 경험치 연출
    private float			m_ExceptAcumTime = 0f;
    /// <summary>
    /// Preview start (S) and end (E) experience; UpdateTopDescInfo moves the preview copy from S
    /// toward E, downward when a removal makes E smaller, while m_ExceptAcumTime runs from 0 to 1,
    /// with 1 meaning idle.
    /// </summary>
    private ulong			m_ExceptAcumExpS = 0;
	private ulong			m_ExceptAcumExpE = 0;
	/// <summary>
	/// Base stat at the level the pet had when selected; the "(n)" label shows the target level's
	/// stat minus this value.
	/// </summary>
	private int				m_MainItemAttDef = 0;

    // 연출 관련. Start
    // 결과 적용 전인지 여부
    private bool			m_bRecvAniStart = false;

	/// <summary>
	/// Copy that only the preview animates, so the real item's level and experience stay as they
	/// are until the server result arrives.
	/// </summary>
	private _BaseItem		m_MainItemForAniS = new _BaseItem();
	
    // 연출 중인지 여부
    private bool			m_bPlayingAni = false;
    
    // 연출 관련. End
	
	public _BaseItem GetMainItem()
	{
		return m_MainItem;
	}

	public bool IsPlayingAni()
	{
		// True from the first frame of Result_Start until the pet is reselected and the inventory
		// redrawn.
		return m_bPlayingAni;
	}

	// Unity Func
	//-------------------------------------------------------------
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelMainPartsT);
		UIHelper.ResetUILabelContent(m_LabelSubPartsT);
		UIHelper.ResetUILabelContent(m_LabelGrowthBtn);
		UIHelper.ResetUILabelContent(m_LabelDestPartsT);
		
		UIHelper.ResetUILabelContent(m_LabelMainItemName);
		UIHelper.ResetUILabelContent(m_LabelMainItemExp);

		UIHelper.ResetUILabelContent(m_LabelBase);
		UIHelper.ResetUILabelContent(m_LabelBaseV);
		UIHelper.ResetUILabelContent(m_LabelBaseV_Add);
		UIHelper.ResetUILabelContent(m_LabelBaseLv);
		UIHelper.ResetUILabelContent(m_LabelDesc);
		UIHelper.ResetUILabelContent(m_LabelPrice);

		// One strength item slot is built under the main guide here, and one under each material
		// guide below.
		UIHelper.LoadPrefabUIEx(m_GuidePosMainItem.transform, ref m_StrengthItemSrc,ref m_MainItemObj,"UIs/__Basic/","PF_Strength_Item","BasicUI.unity3d",true);

		// Slot array length is taken from the guides, so slots and guides always pair one to one.
		m_SubItemObjs = new GameObject[m_GuidePosSubItem.Length];
		for ( int i=0; i<m_GuidePosSubItem.Length; ++i )
		{
			UIHelper.LoadPrefabUIEx(m_GuidePosSubItem[i].transform,ref m_StrengthItemSrc,ref m_SubItemObjs[i],"UIs/__Basic/","PF_Strength_Item","BasicUI.unity3d",true);
		}

	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void OnDestroy()
	{
		m_LabelTitle = null;
		
		m_LabelMainPartsT = null;
		m_LabelSubPartsT = null;
		m_LabelGrowthBtn = null;
		m_LabelDestPartsT = null;
		
		m_ForNoInputObj = null;
		m_BtnLvGrowth = null;
		
		m_MainItemObj = null;
		
		m_LabelMainItemName = null;
		m_SliderMainItemExp = null;
        m_SliderMainItemExceptExp = null;
		m_LabelMainItemExp = null;

		m_LabelBase = null;
		m_LabelBaseV = null;
		m_LabelBaseV_Add = null;
		m_LabelBaseLv = null;
		m_LabelDesc	= null;
		m_LabelPrice = null;

		m_StrengthItemSrc = null;
		
		m_GuidePosMainItem = null;
		for ( int i = 0; i < m_GuidePosSubItem.Length; ++i )
		{
			m_GuidePosSubItem[i] = null;
		}
		m_GuidePosSubItem = null;

		m_MainItem = null;

		for ( int i = 0; i < m_SubItemObjs.Length; ++i )
		{
			m_SubItemObjs[i] = null;
		}
		m_SubItemObjs = null;

		for ( int i = 0; i < m_SubItemList.Count; ++i )
		{
			m_SubItemList[i] = null;
		}
		m_SubItemList = null;
	}
	
	void Start()
	{
		UIHelper.SetContent(m_LabelTitle,			5385, true);
        
		UIHelper.SetContent(m_LabelMainPartsT,		5386, false);
		UIHelper.SetContent(m_LabelSubPartsT,		5386, true);
		UIHelper.SetContent(m_LabelGrowthBtn,		5388, false);
		UIHelper.SetContent(m_LabelDestPartsT,		5386, true);

		UIHelper.SetContent(m_LabelDesc,			5387, false);
        
		// The path must exist when Start runs, since each lookup result is used without a null
		// check.
		m_ForNoInputObj = GameObject.Find("UI Root/Camera").transform.FindChild("_Panel_ForNoInput").gameObject;
	}
	
	// Function
	//-------------------------------------------------------------
	public int GetCurSubItemNum()
	{
		return m_SubItemList.Count;
	}
	
	/// <summary>
	/// Called when the screen opens: unselects and drops leftover materials, then makes PushBackBtn
	/// this object's back-button handler.
	/// </summary>
	public void SetInfo()
	{
	    // 재료 부품 목록 처리
	    ClearAllSubItem();
	    // 뒤로가기 버튼 처리
	    UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");
	}
	
	public void SetSelectMainItem(_BaseItem targetItem)
	{
		// Clearing this lets RefreshPartsExpLvAndAttDef update the stat labels again; Result_Start
		// sets it while animating and calls this method at its end.
		m_bRecvAniStart = false;
        
        ItemHelper.ClearSelectedInfo();
        
		m_MainItem = targetItem;
		
		PetData petData = FileManager.findPetData((int)m_MainItem.GetItemSubType(),m_MainItem.GetGrade());
		// With no pet data for this subtype and grade the method stops here, after m_MainItem is
		// already replaced but before any label, slot or preview state is reset.
		if ( null == petData )
		{
			return;
		}
		
		// 기본적인 정보 초기화.
		m_BtnLvGrowth.isEnabled = false;
		m_LabelGrowthBtn.color = m_BtnLvGrowth.disabledColor;
		m_NeedGold = 0;
		m_LabelPrice.text = m_NeedGold.ToString();
        //
		m_MainItemAttDef = (int)CommonHelper.GetPetStat(EnumDefine.PetStatT.Min, (int)m_MainItem.GetItemSubType(), m_MainItem.GetGrade(), m_MainItem.GetLevel());
		//
		TextData daTextData = null;
		//
		UIHelper.SetContent(m_LabelMainItemName, petData.Name, false);
		m_LabelMainItemName.color = UIHelper.GetGradeColor(m_MainItem.GetGrade());
		
		// Parts Exp, Lv
		// 텍스트, 프로그래스바 처리.
		RefreshPartsExpLvAndAttDef();	
		
		// Main Load Prefab Parts => SendMessage로 UI정보 초기화.
		m_MainItemObj.SendMessage("SetInfo",(object)targetItem);
		
	    // 재료 부품 목록 처리
		m_SubItemList.Clear();
		
		// 재료 부품 UI 끔.
		for ( int i = 0; i < m_SubItemObjs.Length; ++i )
		{
			// Slots are hidden and the list emptied directly, without touching item selection
			// flags; those were cleared by ItemHelper.ClearSelectedInfo above.
			m_SubItemObjs[i].SetActive(false);
		}

		// 예상 경험치 연출 관련
		m_MainItemForAniS.Copy(m_MainItem);
		//
		m_ExceptAcumTime = 1f;
		// Time 1 with equal start and end leaves the preview idle until RefreshExp sets the time
		// back to 0.
		m_ExceptAcumExpS = m_MainItem.GetAcumExp();
		m_ExceptAcumExpE = m_MainItem.GetAcumExp();
        m_SliderMainItemExceptExp.fillAmount = 0.0f;
	}
	
	//--------------------------------------------
	// 강화되는 펫의 레벨, 경험치, 기본 수치 UI 세팅.
	//--------------------------------------------
	private void RefreshPartsExpLvAndAttDef(bool bExcept = false)
	{
		_BaseItem targetItem = null;
		
		// bExcept picks the preview copy and the expected fill sprite; otherwise the real pet and
		// the main slider are drawn.
		if ( true == bExcept )
		{
			targetItem = m_MainItemForAniS;
		}
		else
		{
			targetItem = m_MainItem;
		}

		TextData		textData = null;
        
        // Shared StringBuilder is reset before each use; a level 12 pet with max 30 shows "12 / 30
        // Lv".
        GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.Append(targetItem.GetLevel());
		GeneralDefine.m_SB.Append(" / ");
		GeneralDefine.m_SB.Append(targetItem.GetMaxLevel());
		GeneralDefine.m_SB.Append(" Lv");
		m_LabelBaseLv.text = GeneralDefine.m_SB.ToString();
		
		// Exp
		float ratio = 0f;
		// The ratio is shown truncated to a whole percent, e.g. 0.457 becomes "45%".
		ratio = CommonHelper.GetValueForLvUpPet(targetItem.GetLevel(),targetItem.GetAcumExp(),targetItem.GetMaxLevel());		
		
		// 정수로 보내야 간혹 알 수 없는 문제로 인한 랙 현상을 방지할 수 있음.
		int intRatio = (int)(ratio*100f);
        
        GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.Append(intRatio);
		GeneralDefine.m_SB.Append("%");
		m_LabelMainItemExp.text = GeneralDefine.m_SB.ToString();
        
        if ( true == bExcept )
		{
			m_SliderMainItemExceptExp.fillAmount = ratio;
        }
        else
        {
            // UpdateTopDescInfo hides this foreground while the preview reaches a higher level
            // than the real pet; drawing the real bar turns it back on.
            m_SliderMainItemExp.foregroundWidget.gameObject.SetActive(true); // 레벨업시 이 게임오브젝트가 비활성화 됨.
            m_SliderMainItemExp.value = ratio;
        }
		
		// Skipped while Result_Start runs, so the stat labels keep their pre-result values through
		// that animation.
		if ( false == m_bRecvAniStart )
		{
			// 기본 공격력 수치.
			textData = FileManager.findTextDataFromId(11);
			m_LabelBase.text = textData.name; // 기본 공격력
			
			m_LabelBaseV.text = m_MainItemAttDef.ToString();
			
			// Example: a base of 120 at selection and 135 at the target level gives "(15)"; with
			// no level change it shows "(0)".
			int curAttDef = (int)CommonHelper.GetPetStat(EnumDefine.PetStatT.Min, (int)targetItem.GetItemSubType(), targetItem.GetGrade(), targetItem.GetLevel());		
			int addAttDef = curAttDef-m_MainItemAttDef;
            GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.Append("(");
			GeneralDefine.m_SB.Append(addAttDef);
			GeneralDefine.m_SB.Append(")");            
			m_LabelBaseV_Add.text = GeneralDefine.m_SB.ToString();
		}
	}
	
	//--------------------------------------------
	// 재료 추가하는 함수
	//--------------------------------------------
	public void Add_SubItem(_BaseItem subItem)
	{
		if ( null == subItem )
		{
			SDebug.Log("Error subItem NULL");
			return;
		}
        
		SndManager.PlaySnd(63);

		// Duplicates are allowed here; each entry counts once toward experience and cost.
		m_SubItemList.Add(subItem);
		
		// Slots and cost are redrawn first, then the preview experience is reset.
		RefreshSubItemInfo();
		
		RefreshExp();
	}

	public bool IsSubItem(int itemUid)
	{
		// Matches by uid only, while Sub_SubItem and GetNumInSubItemList also compare the item
		// group.
		for ( int i = 0; i < m_SubItemList.Count; ++i )
		{
			if ( m_SubItemList[i].GetUid() == itemUid )
			{
				return true;
			}
		}
		return false;
	}
	
    public void SubTop_SubItem()
    {
		// Takes the most recently added material; the list must hold at least one entry, as the
		// last index is read directly.
		_BaseItem destBaseItem = m_SubItemList[m_SubItemList.Count-1];
        if ( null == destBaseItem )
        {
            SDebug.Log( "Error DestBaseItem is Null" );
            return;
        }
		int destUid = destBaseItem.GetUid();
		
		Sub_SubItem(destBaseItem);

		// The inventory item's selected flag is cleared only when no other copy of it remains in
		// the list.
		int num = GetNumInSubItemList(destBaseItem);
		if ( num < 1 )
		{
			_BaseItem baseItem = null;
			EnumDefine.ItemGroupT groupT = CommonHelper.GetItemGroupT(destBaseItem.GetItemType());
			baseItem = PlayerDataManager.GetItem(groupT, destUid , true);
			if ( null != baseItem )
			{
				baseItem.SetItemSelected(false);
			}
		}
    }

	private void RefreshExp()
	{
		if ( null == m_MainItem )
		{
			return;
		}
        
        //
        m_ExceptAcumTime = 0f;
        m_ExceptAcumExpS = m_MainItemForAniS.GetAcumExp();
		// End is the real experience plus each material's growth experience; pets and pet
		// materials use different tables and other item types add nothing, e.g. 500 + 120 + 80
		// gives 700.
		m_ExceptAcumExpE = m_MainItem.GetAcumExp();
        
		SDebug.Log("========================================");
		SDebug.Log("Exp Num : "+m_SubItemList.Count);
		for ( int i = 0; i < m_SubItemList.Count; ++i )
		{
            if ( m_SubItemList[i].GetItemType() == EnumDefine.ItemT.Pet )
			{
				m_ExceptAcumExpE += (ulong)FileManager.findPetGrowthExpByPetData(m_SubItemList[i].GetGrade(),m_SubItemList[i].GetQuality());
				SDebug.Log( 
						"Add Exp(Parts) Grade : "+m_SubItemList[i].GetGrade()+
						", Quality : "+m_SubItemList[i].GetQuality()+",Exp : "+FileManager.findPartsUpPartsExpFromId(m_SubItemList[i].GetGrade(), m_SubItemList[i].GetQuality())
						);
			}
			else if ( m_SubItemList[i].GetItemType() == EnumDefine.ItemT.Pet_Material )
			{
				m_ExceptAcumExpE += (ulong)FileManager.findPetGrowthExpByResourceData(m_SubItemList[i].GetGrade(),m_SubItemList[i].GetQuality());
				SDebug.Log( 
						"Add Exp(Parts) Grade : "+m_SubItemList[i].GetGrade()+
						", Quality : "+m_SubItemList[i].GetQuality()+",Exp : "+FileManager.findGrowthStoneExpFromId(m_SubItemList[i].GetGrade(), m_SubItemList[i].GetQuality())
						);
			}
		}
		SDebug.Log("Result Exp : "+(m_ExceptAcumExpE-m_ExceptAcumExpS));
		SDebug.Log("========================================");
	}
	
	//--------------------------------------------
	// 재료 부품 제거하는 함수
	//--------------------------------------------
	public void Sub_SubItem(_BaseItem subItem)
	{
		if ( null == subItem )
		{
			SDebug.Log("Error subItem NULL");
			return;
		}
		
		_BaseItem destSubItem = null;
		// Finds the first entry with the same item group and uid, so each call removes one copy.
		for ( int i = 0; i < m_SubItemList.Count; ++i )
		{
			_BaseItem targetSubItem = m_SubItemList[i];
			if ( null != targetSubItem 
					&& CommonHelper.GetItemGroupT(targetSubItem.GetItemType()) == CommonHelper.GetItemGroupT(subItem.GetItemType())
					&& targetSubItem.GetUid() == subItem.GetUid() )
			{
				destSubItem = targetSubItem;
				break;
			}
		}
		
		if ( null == destSubItem )
		{
			SDebug.Log("Error Sub_SubItem. Not Found . uid :"+subItem.GetUid());
			return;
		}
		
		SndManager.PlaySnd(63);
		m_SubItemList.Remove(destSubItem);
		
		RefreshSubItemInfo();

		RefreshExp();
	}

	public void SubAll_SubItem(_BaseItem subItem)
	{
		if ( null == subItem )
		{
			SDebug.Log("Error subItem NULL");
			return;
		}
		
		// Walks backward and removes by reference, so every entry that is this same object goes,
		// while other objects with the same uid stay; selection flags are left alone.
		for ( int i = m_SubItemList.Count-1; i >= 0; --i )
		{
			if ( subItem == m_SubItemList[i] )
			{
				m_SubItemList.Remove(subItem);
			}
		}
		
		SndManager.PlaySnd(63);
		RefreshSubItemInfo();
		
		RefreshExp();
	}

	//--------------------------------------------
	// 예외 처리시 초기화
	//--------------------------------------------
	private void ClearAllSubItem()
	{
		// Selection flags are cleared for each material before the list is emptied.
		for ( int i = 0; i < m_SubItemList.Count; ++i)
		{
			m_SubItemList[i].SetItemSelected(false);
		}
		m_SubItemList.Clear();
		
		RefreshSubItemInfo();

		RefreshExp();
	}
	
	//--------------------------------------------
	// 재료 부품 UI 세팅. Part Growth
	//--------------------------------------------
	private void RefreshSubItemInfo()
	{
		// 재료 부품리스트 데이터 변경시 UI 모두 끔.
		for ( int i = 0; i < m_SubItemObjs.Length; ++i)
		{
			// All slots are hidden first so ones left from a longer list don't stay visible.
			m_SubItemObjs[i].SetActive(false);
		}
		
		// 재료 부품 UI 별 데이터 세팅.
		int index = 0;
		// Filled in reverse: a list [A, B, C] puts C, B, A into slots 0, 1, 2.
		for ( int i = m_SubItemList.Count-1; i >= 0; --i)
		{
			m_SubItemObjs[index].SetActive(true);
			m_SubItemObjs[index].GetComponent<StrengthItem_UnitUI>().m_Buttonsc.SetTooltipInfoT(EnumDefine.TooltipInfoT.GROWTH_MATERIAL);
			m_SubItemObjs[index].SendMessage("SetInfo",(object)m_SubItemList[i]);
			index++;
		}
        
        for (int i = 0; i < m_SubItemObjs.Length; ++i)
        {
            // Every active slot except the first gets SetHideGradeParentObj.
            if (i > 0 && m_SubItemObjs[i].activeSelf)
            {
                m_SubItemObjs[i].SendMessage("SetHideGradeParentObj");
            }
        }
		
		// 재료 부품에 내용이 있으면 시작 버튼 강화 버튼 활성화...
		if ( m_SubItemList.Count > 0 )
		{
			m_BtnLvGrowth.isEnabled = true;
			m_LabelGrowthBtn.color = m_BtnLvGrowth.defaultColor;
		}
		else 
		{
			m_BtnLvGrowth.isEnabled = false;
			m_LabelGrowthBtn.color = m_BtnLvGrowth.disabledColor;;
		}
		
		// 예상 비용 수정  (부품 등급 및 품질에 따라 비용 상승)
		if ( null != m_MainItem)
		{
			int mainGrade = m_MainItem.GetGrade();
			EnumDefine.QualityT mainQuality = m_MainItem.GetQuality();
			
			m_NeedGold = 0;
			for ( int i = 0; i < m_SubItemList.Count; ++i)
			{
				if ( m_SubItemList[i].GetItemType() == EnumDefine.ItemT.Pet )
				{
					m_NeedGold += FileManager.findPetGrowthPriceByPetData(m_SubItemList[i].GetGrade(), m_SubItemList[i].GetQuality());
				}
				else if ( m_SubItemList[i].GetItemType() == EnumDefine.ItemT.Pet_Material )
				{
					m_NeedGold += FileManager.findPetGrowthPriceByResourceData(m_SubItemList[i].GetGrade(), m_SubItemList[i].GetQuality());
				}
			}
            GeneralDefine.m_SB.Length = 0;
			// "n0" adds group separators and drops decimals, e.g. 12345 becomes "12,345" under a
			// culture that uses commas.
			GeneralDefine.m_SB.AppendFormat("{0:n0}", m_NeedGold);                        
			m_LabelPrice.text = GeneralDefine.m_SB.ToString();
		}
	}
	
	//--------------------------------------------
	// 강화
	//--------------------------------------------
	
	// 강화 시작.
    public void PushLvGrowthBtn()
    {
		if ( m_MainItem.GetLevel() >= m_MainItem.GetMaxLevel())
		{
			// 용사 강화에 재료를 사용하였으나 최고 레벨입니다.
			SndManager.PlaySnd(34);
			UIHelper.PopupUI_SmallOk(5409, null);
			return;
		}
		
		// Enough gold opens a confirmation whose OK runs Sell_CheckGradeQuality; otherwise
		// m_bUseGoldShop decides between the gold shop route and a not-enough popup.
		if ( PlayerDataManager.GetGold() >= m_NeedGold )
		{
			UIHelper.PopupUI_SmallSell(5410, Sell_CheckGradeQuality, null, false);
		}
        else if (GeneralDefine.m_bUseGoldShop)
        {
            UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopGoldTabFuncInLobby, 268, false, 896, false, 5411, false, null);
		}
		else
		{
			// 뼈 부족으로 인해 강화할 수 없습니다.
			UIHelper.PopupUI_SmallOk(636, null);
		}
        return;
    }

	//-----------------------------------
	private void Sell_CheckGradeQuality()
	{
		bool bDestroy = false;
		// Any pet material of grade 3 or higher or of Rare quality or above, or any costume, asks
		// a second confirmation before LvGrowthBtnOK; otherwise the request goes straight out.
		for ( int i =0 ; i < m_SubItemList.Count; i++ )
		{
			_BaseItem baseItem = m_SubItemList[i];
			if ( EnumDefine.ItemT.Pet == baseItem.GetItemType() )
			{
				if ( baseItem.GetGrade() >= 3 || baseItem.GetQuality() >= EnumDefine.QualityT.Rare)
				{
					bDestroy = true;
					break;
				}
			}
			else if ( EnumDefine.ItemT.Costume == baseItem.GetItemType() )
			{
				bDestroy = true;
				break;
			}
		}

		if ( true == bDestroy )
		{
			UIHelper.PopupUI_SmallSell(806, LvGrowthBtnOK, null, null);
		}
		else
		{
			LvGrowthBtnOK();
		}
	}

	//-----------------------------------
	public void LvGrowthBtnOK()
	{
		EnumDefine.JobT activeJob = PlayerDataManager.GetActiveJobT();
		
		// Local test builds the reply itself: each material's stack count set to 0, the same
		// level, 100 more experience and jackpot 1.
		if (DebugForTestUI.IsLocalTest())
		{
			// Local 테스트 코드
			List<NetMessages.tUpdateItem> updteList = new List<NetMessages.tUpdateItem>();
			for(int i=0; i< m_SubItemList.Count ;i++)
			{
				NetMessages.tUpdateItem item = new NetMessages.tUpdateItem();
				item.iid = m_SubItemList[i].GetUid();
				item.sc = 0;
				updteList.Add(item);
			}
			RecvLvGrowth(m_MainItem.GetUid(), updteList, null, m_MainItem.GetLevel(), m_MainItem.GetAcumExp() + 100UL, 1 );
		}else{
			HttpSendHelper.Instance.SendMsg_StrengthPet(activeJob, m_MainItem.GetUid(), m_SubItemList);
		}
	}

    public void RecvLvGrowth(int mainItemUid, List<NetMessages.tUpdateItem> destPetItemList, List<NetMessages.tUpdateItem> destInstanceItemList, int lv, ulong acumExp, int jackpot)
    {
		// Runs as a coroutine on this object so the result plays across frames.
		StartCoroutine(Result_Start(mainItemUid, destPetItemList, destInstanceItemList, lv, acumExp, jackpot));
    }
	
	//--------------------------------------------
	// 연출 코드
	//--------------------------------------------
	private IEnumerator Result_Start(int mainItemUid, List<NetMessages.tUpdateItem> destPetItemList, List<NetMessages.tUpdateItem> destInstanceItemList, int lv, ulong acumExp, int jackpot)
	{
		m_bPlayingAni = true;
		m_bRecvAniStart = true;
		
		// The pet is looked up from player data by uid and its level and experience are changed in
		// place.
		_BaseItem mainItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Pet, mainItemUid, true);
		
		// Except Slider 초기화.
		m_SliderMainItemExceptExp.fillAmount = 0f;
		
		// 키입력 방지.
		m_ForNoInputObj.SetActive(true);
		
		// Effect SND
		SndManager.PlaySnd(85);
		
		// Jackpot 1 adds the great success effect and sound.
		if ( jackpot == 1 )
		{
            UIHelper.ShowGreateSuccessEff();
			SndManager.PlaySnd(64);
		}
		
		// 부품의 기본 수치를 가지고 사작.
		int partsLv = mainItem.GetLevel();			// 부품레벨
		ulong partsAcumExp = mainItem.GetAcumExp(); 	// 누적 경험치
		
		// 수령한 경험치.
		ulong partsGainExp = (ulong)(acumExp-partsAcumExp);
		
		// The gain is the server total minus the pet's current total, e.g. 800 - 500 = 300.
		float acumTime = 0f;

		// 1초간 경험치 상승 연출.
		while(true)
		{
			// 연출 시간동안 대기
			if ( acumTime < 1f )
			{
				acumTime += Time.deltaTime;
	
				bool bEndTime = false;
				if ( acumTime >= 1f )
				{
					acumTime = 1f;
					bEndTime = true;
				}
	
				// Sine ease over one second: at 0.5 s the factor is sin(π/4) ≈ 0.707, so a 300
				// gain shows 212.
				float radianf = Mathf.Sin( acumTime * Mathf.PI / 2f );
				int aniExp = (int)((float)partsGainExp*radianf);
				
				// partsLv is updated through ref from the animated total each frame.
				CommonHelper.PetLevelUpCheck(mainItem.GetGrade(),ref partsLv, partsAcumExp + (ulong)aniExp, mainItem.GetMaxLevel());
				
				// 갱신된 수치 연출.
				mainItem.SetLevel(partsLv);
				mainItem.SetExp(partsAcumExp + (ulong)aniExp);
				
				// 연출 텍스트 갱신.
				RefreshPartsExpLvAndAttDef();
				
				// Breaks before yielding, so the last frame already shows the full animated gain.
				if ( true == bEndTime )
				{
					break;
				}
			}
			yield return null;
		}
		
		// 서버에서 받은 값으로 최종 설정.
		mainItem.SetLevel(lv);
		// Server values overwrite the animated ones, which are truncated from float.
		mainItem.SetExp(acumExp);
	
		RefreshPartsExpLvAndAttDef();
		
		// 사용한 부품 리스트 업데이트.
		if ( null != destPetItemList )
		{
			// Used material stack counts are updated per group from the reply lists.
			ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Pet, destPetItemList);
		}
		if ( null != destInstanceItemList )
		{
			ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Min, destInstanceItemList );
		}
		m_SubItemList.Clear();
		
		// Reselecting resets labels, recomputes the base stat from the new level, hides slots and
		// clears m_bRecvAniStart.
		SetSelectMainItem(mainItem);
		
		// 목록 업데이트.
        ItemHelper.ClearSelectedInfo();
        
		GameObject inventoryUI = UIHelper.GetInven_GeneralInvenUI();
		inventoryUI.SendMessage("SetListInfo",Inven_InventoryUI.DisplayT.PETLVGROWTH);
		
		// 키입력 초기화.
		m_ForNoInputObj.SetActive(false);
		
		// Flags are cleared last, after the blocker is off.
		m_bRecvAniStart = false;
		m_bPlayingAni = false;
	}
	
	//--------------------------------------------
	// PushUI 처리할 함수
	//--------------------------------------------
	public void PushBackBtn()
	{
        // Clears selection and pops the back stack, tells the inventory panel to return to its pet
        // view if found, then drops the main pet and hides.
        ItemHelper.ClearSelectedInfo();
        
		UIHelper.BackRemove();

		GameObject equipUI = GameObject.Find("Panel_UI_07_Inventory");
		if ( equipUI != null )
		{
			equipUI.SendMessage("PetNormalAction");
		}
		
		m_MainItem = null;
		this.gameObject.SetActive(false);
	}
	
	private void UpdateTopDescInfo()
	{
		// Runs each frame only while a main pet exists and preview time is below 1.
		if ( null != m_MainItem && m_ExceptAcumTime < 1.0f )
		{
			int		partsLv = m_MainItem.GetLevel();		// 부품레벨
            
			// Double speed: the preview finishes in 0.5 s.
			m_ExceptAcumTime += Time.deltaTime * 2.0f;
			
			bool bEndTime = false;
			if ( m_ExceptAcumTime >= 1f )
			{
				m_ExceptAcumTime = 1f;
			}

			float ratef = 0.0f;

			// Example: gap 1000 at time 0.5 gives sin(π/4) ≈ 0.707, so the preview is 707 past the
			// start.
			ratef = Mathf.Sin( m_ExceptAcumTime * Mathf.PI / 2f );

			if ( m_ExceptAcumExpE > m_ExceptAcumExpS )
			{
				ulong gap = m_ExceptAcumExpE-m_ExceptAcumExpS;
				int aniGap = (int)((float)gap*ratef);
				
				CommonHelper.PetLevelUpCheck(m_MainItemForAniS.GetGrade(), ref partsLv, m_ExceptAcumExpS+(ulong)aniGap, m_MainItemForAniS.GetMaxLevel());
				m_MainItemForAniS.SetLevel( partsLv );
				m_MainItemForAniS.SetExp( m_ExceptAcumExpS+(ulong)aniGap );
			}
            else
            {
                ulong gap = m_ExceptAcumExpS - m_ExceptAcumExpE;
                int aniGap = (int)((float)gap * ratef);

                CommonHelper.PetLevelUpCheck(m_MainItemForAniS.GetGrade(), ref partsLv, m_ExceptAcumExpS - (ulong)aniGap, m_MainItemForAniS.GetMaxLevel());
                m_MainItemForAniS.SetLevel(partsLv);
                m_MainItemForAniS.SetExp(m_ExceptAcumExpS - (ulong)aniGap);
            }

			RefreshPartsExpLvAndAttDef(true);

			// Hiding the real foreground when the preview level passes the real one leaves only
			// the expected fill visible.
			if ( m_MainItem.GetLevel() < partsLv )
			{
				m_SliderMainItemExp.foregroundWidget.gameObject.SetActive(false);
			}
			else
			{
				m_SliderMainItemExp.foregroundWidget.gameObject.SetActive(true);
			}
		}
	}

	//----------------------------
	// Resource 재료 부품, 펫 등. 
	public int GetNumInSubItemList( _BaseItem destBaseItem )
	{
		// Counts entries with the same item group and uid as the given item.
		int num = 0;
		for ( int i = 0; i < m_SubItemList.Count; ++i)
		{
			if ( CommonHelper.GetItemGroupT(m_SubItemList[i].GetItemType()) == CommonHelper.GetItemGroupT(destBaseItem.GetItemType()) 
					&& m_SubItemList[i].GetUid() == destBaseItem.GetUid() )
			{
				num++;
			}
		}
		return num;
	}
	
	public bool IsMaxGrowth()
	{
		int partsLv = m_MainItem.GetLevel();		// 부품레벨
		// Uses the preview end total, so it is true when the materials already listed would bring
		// the pet to max level.
		CommonHelper.PetLevelUpCheck(m_MainItem.GetGrade(),ref partsLv, m_ExceptAcumExpE, m_MainItem.GetMaxLevel());
		
		// 최대 Lv인지 여부.
		if ( partsLv >= m_MainItem.GetMaxLevel() )
		{
			return true;
		}
		return false;
	}

    void Update()
    {
		// Drives the preview animation every frame.
		UpdateTopDescInfo();
    }
}

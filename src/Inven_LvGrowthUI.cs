/*
 * Drives a NGUI panel that levels up a selected main item by feeding it material items and
 * previews the result before the request is sent. SetSelectMainItem must run first: it stores the
 * main item, works out the level cap, resets price and button, and resets the preview copy.
 * Add_SubItem, Sub_SubItem, SubAll_SubItem and ClearAllSubItem edit the material list and then
 * call RefreshSubItemInfo for slots, button and price, and RefreshExp for the projected experience
 * range, which Update eases the preview copy toward. PushLvGrowthBtn runs the checks and
 * confirmation popups that lead to LvGrowthBtnOK; the result arrives through RecvLvGrowth, whose
 * coroutine animates the real item, applies the server values and resets the panel through
 * SetSelectMainItem. Text is built in the shared GeneralDefine.m_SB, and its Length is set to 0
 * before each use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Inven_LvGrowthUI : MonoBehaviour 
{
	public UILabel				m_LabelTitle;													// 타이틀

	public UILabel				m_LabelMainPartsT;												// 메인 아이템(강화될 아이템) 표시 설명
	public UILabel				m_LabelSubPartsT;												// 서브 아이템(강화제료아이템) 표시 설명
	public UILabel				m_LabelGrowthBtn;												// 버튼 텍스트(ex. 강화)
	public UILabel				m_LabelDestPartsT;												// 하단 강화 아이템 텍스트
	/// <summary>
	/// Found in Start by hierarchy path and switched on only for the length of the Result_Start
	/// coroutine.
	/// </summary>
	private GameObject			m_ForNoInputObj;												// 강화가 진행되는동안 다른 입력 막기
	public UIButton				m_BtnLvGrowth;													// 강화 버튼
	/// <summary>
	/// Passed by ref to every LoadPrefabUIEx call in Awake, so the main slot and all sub slots
	/// share this one variable.
	/// </summary>
	private GameObject			m_StrengthItemSrc;
	public GameObject			m_GuidePosMainItem;												// 메인아이템화 연동될 기준 Pos Object(이 오브젝트의 자식으로 Clone생성됨)
	/// <summary>
	/// The length of this array sets how many material slots exist, and Awake sizes m_SubItemObjs
	/// to match.
	/// </summary>
	public GameObject[]			m_GuidePosSubItem;												// 서브아이템화 연동될 기준 Pos Object(이 오브젝트의 자식으로 Clone생성됨)
	private GameObject			m_MainItemObj;													// 메인아이템화 연동될 기준 Pos Object(이 오브젝트의 자식으로 Clone생성됨)
	/// <summary>
	/// One clone per sub guide position. RefreshSubItemInfo fills one slot per material, so the
	/// material count has to stay at or below this array's length.
	/// </summary>
	private GameObject[]		m_SubItemObjs;													// 서브아이템화 연동될 기준 Pos Object(이 오브젝트의 자식으로 Clone생성됨)
	/// <summary>
	/// The same item reference can be added more than once. Entries at the end of the list are the
	/// newest, and RefreshSubItemInfo shows them in the first slot.
	/// </summary>
	private List<_BaseItem>		m_SubItemList = new List<_BaseItem>();							// 강화 재료 아이템이 담기는 곳

	// 메인아이템 정보 표시 부분
	public UILabel				m_LabelMainItemName; 											// MainItem 이름
	public UISlider				m_SliderMainItemExp;											// MainItem EXP Slider
	/// <summary>
	/// The sprite fill of the projected experience bar, drawn separately from the main slider. Its
	/// fill runs from 0 to 1.
	/// </summary>
	public UISprite				m_SliderMainItemExceptExp;
	public UILabel				m_LabelMainItemExp;												// MainItem EXP(%) Slider
	public UILabel				m_LabelBase;													// MainItem 기본능력치 Base이름
	public UILabel				m_LabelBaseV;													// MainItem 기본능력치 Base값
	public UILabel				m_LabelBaseV_Add;												// MainItem 기본능력치 Base값(추가)
	public UILabel				m_LabelJobLevel;												// 하단에 나오는 직업 레벨 표시 문구
	public UILabel				m_LabelBaseLv;													// Lv 표시 텍스트
	// 강화비용
	public UILabel				m_LabelDesc;
	public UILabel				m_LabelPrice;													// 강화에 들어가는 비용 금액

	private _BaseItem			m_MainItem;														// 메인으로 강화시킬 아이템
	/// <summary>
	/// Worked out in RefreshSubItemInfo as the per-material price times the material count, then
	/// compared with the player's gold in PushLvGrowthBtn.
	/// </summary>
	private int					m_NeedGold;														// 현재 'm_DestBaseItem'에 등록된 아이템을 강화시키기 위해 필요한 비용
	/// <summary>
	/// Progress of the preview easing, from 0 to 1. At 1 the preview is idle. RefreshExp sets it to
	/// 0 to start the easing again, and SetSelectMainItem sets it to 1 to stop it.
	/// </summary>
	private float				m_ExceptAcumTime;												// 누적 시간
	/// <summary>
	/// Taken from the preview copy's current experience, so a new preview starts from wherever the
	/// last one stopped.
	/// </summary>
	private ulong				m_ExceptAcumExpS;												// 강화시작할 때의 메인 아이템 AcumExp
	/// <summary>
	/// The main item's real accumulated experience plus the summed experience of every material in
	/// the list.
	/// </summary>
	private ulong				m_ExceptAcumExpE;												// 강화를 종료할 메인 아이템의 AcumExp
	/// <summary>
	/// The attack value if it is positive, otherwise the defense value, otherwise 0. It is the
	/// baseline that the "(diff)" label is measured against.
	/// </summary>
	private int					m_MainItemAttDef;												// 강화전 Att, Def을 구해놓는다.

	// 공격력, 방어력, 마법부여 비주얼 연출을 위해서 
	private _BaseItem			m_MainItemForAniS = new _BaseItem();							// 강화연출시 강화 시작시점까지의 강화 재료 로직 사본
	/// <summary>
	/// While true, RefreshPartsExpLvAndAttDef leaves the attack and defense labels as they are.
	/// </summary>
	private bool				m_bRecvAniStart;												// 강화연출이 시작됐는지 체크
	/// <summary>
	/// Read by other code through IsPlayingAni, and true only while Result_Start is running.
	/// </summary>
	private bool				m_bPlayingAni;													// 강화연출 진행중인지 체크
	/// <summary>
	/// The lower of the item's own maximum level and the level of the hero that counts for it. For
	/// example, an item maximum of 30 and a hero level of 22 give 22. It is used only when
	/// GeneralDefine.m_bLimitPartsLvUp_ByCharLv is set.
	/// </summary>
	private int					m_PossibleMainItemMaxLv;										// 메인시고 가능 최대 레벨


	//=============================================================================================
	public _BaseItem GetMainItem()
	{
		return m_MainItem;
	}
	//=============================================================================================
	public bool IsPlayingAni()
	{
		return m_bPlayingAni;
	}
	//=============================================================================================
	private void Awake()
	{
		// Label content is reset before Start fills in the localized text.
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelMainPartsT );
		UIHelper.ResetUILabelContent( m_LabelSubPartsT );
		UIHelper.ResetUILabelContent( m_LabelGrowthBtn );
		UIHelper.ResetUILabelContent( m_LabelDestPartsT );
		UIHelper.ResetUILabelContent( m_LabelMainItemName );
		UIHelper.ResetUILabelContent( m_LabelMainItemExp );
		UIHelper.ResetUILabelContent( m_LabelBase );
		UIHelper.ResetUILabelContent( m_LabelBaseV );
		UIHelper.ResetUILabelContent( m_LabelBaseV_Add );
		UIHelper.ResetUILabelContent( m_LabelJobLevel );
		UIHelper.ResetUILabelContent( m_LabelBaseLv );
		UIHelper.ResetUILabelContent( m_LabelDesc );
		UIHelper.ResetUILabelContent( m_LabelPrice );

		// Clones the item prefab under the guide object, so the slot follows that object's
		// position.
		UIHelper.LoadPrefabUIEx( m_GuidePosMainItem.transform, ref m_StrengthItemSrc, ref m_MainItemObj, "UIs/__Basic/", "PF_Strength_Item", "BasicUI.unity3d", true );
		// Must run before SetSelectMainItem or RefreshSubItemInfo, both of which index this array.
		m_SubItemObjs	= new GameObject[ m_GuidePosSubItem.Length ];
		for( int i = 0; i < m_GuidePosSubItem.Length; ++i )
			UIHelper.LoadPrefabUIEx( m_GuidePosSubItem[i].transform, ref m_StrengthItemSrc, ref m_SubItemObjs[i], "UIs/__Basic/", "PF_Strength_Item", "BasicUI.unity3d", true );
	}
	//=============================================================================================
	private void OnEnable()
	{
		// Each time the panel opens it clears the selected flags of the materials left over from
		// the last session and empties the list. If no main item is set yet, RefreshExp returns
		// early and RefreshSubItemInfo skips the price.
		ClearAllSubItem();
		// Registers PushBackBtn as the handler that the shared back-button logic calls on this
		// object.
		UIHelper.SetObjForBackBtn( null, null, this.gameObject, "PushBackBtn" );
	}
	//=============================================================================================
	private void OnDisable()
	{
	}
	//=============================================================================================
	private void OnDestroy()
	{
		// Only drops references. Unity objects are destroyed by the engine, not here.
		m_LabelTitle				= null;
		m_LabelMainPartsT			= null;
		m_LabelSubPartsT			= null;
		m_LabelGrowthBtn			= null;
		m_LabelDestPartsT			= null;
		m_ForNoInputObj				= null;
		m_BtnLvGrowth				= null;
		m_MainItemObj				= null;
		m_LabelMainItemName			= null;
		m_SliderMainItemExp			= null;
		m_SliderMainItemExceptExp	= null;
		m_LabelMainItemExp			= null;
		m_LabelBase					= null;
		m_LabelBaseV				= null;
		m_LabelBaseV_Add			= null;
		m_LabelBaseLv				= null;
		m_LabelJobLevel				= null;
		m_LabelDesc					= null;
		m_LabelPrice				= null;
		m_StrengthItemSrc			= null;
		m_GuidePosMainItem			= null;

		for( int i = 0; i < m_GuidePosSubItem.Length; ++i )
			m_GuidePosSubItem[i]	= null;
		m_GuidePosSubItem			= null;
		m_MainItem					= null;

		for( int i = 0; i < m_SubItemObjs.Length; ++i )
			m_SubItemObjs[i]		= null;
		m_SubItemObjs				= null;

		for( int i = 0; i < m_SubItemList.Count; ++i )
			m_SubItemList[i]		= null;
		m_SubItemList				= null;
	}
	#region EVENT
	//=============================================================================================
	private void Start()
	{
		// The numbers are text table ids looked up by UIHelper.SetContent.
		UIHelper.SetContent( m_LabelTitle, 723 );													// 강화
		UIHelper.SetContent( m_LabelMainPartsT, 720 );												// 강화 메인 아이템
		UIHelper.SetContent( m_LabelSubPartsT, 722 );												// 강화재료
		UIHelper.SetContent( m_LabelGrowthBtn, 722, true );											// 강화
		UIHelper.SetContent( m_LabelDestPartsT, 720, true );										// 강화아이템미리보기
		UIHelper.SetContent( m_LabelDesc, 277, false );												// 최대레벨이 상승

		// GameObject.Find returns only an active object, so the root path must be active.
		// Transform.Find also reaches an inactive child, which lets the blocker stay hidden until
		// Result_Start turns it on.
		m_ForNoInputObj				= GameObject.Find("UI Root/Camera").transform.Find("_Panel_ForNoInput").gameObject;
	}
	#endregion

	#region MAIN_INFO
	//=============================================================================================
	public int GetCurSubItemNum()
	{
		return m_SubItemList.Count;
	}
	//=============================================================================================
	public void SetSelectMainItem( _BaseItem targetItem )
	{
		// Lets the attack and defense labels be written again for the new item.
		m_bRecvAniStart				= false;
		
		ItemHelper.ClearSelectedInfo();
		m_MainItem					= targetItem;

		// 메인시고 가능 최대 레벨
		bool bEquip = false;
		// Checks the first three job values in order and uses the first hero that has this item
		// equipped.
		for( int i = 0; i < 3; ++i )
		{
			EnumDefine.ChEquipT eChEquipT = ItemHelper.FindEquiped((EnumDefine.JobT)i, m_MainItem);
			if(eChEquipT != EnumDefine.ChEquipT.None)
			{
				bEquip = true;
				PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)i);
				// The cap is the lower of the item maximum and that hero's level. For example, a
				// maximum of 40 and a hero level of 35 give 35.
				if(m_MainItem.GetMaxLevel() < heroInfo.m_Lv)
					m_PossibleMainItemMaxLv = m_MainItem.GetMaxLevel();
				else
					m_PossibleMainItemMaxLv = heroInfo.m_Lv;
				break;
			}
		}

		// 장착중인 아이템 아닐경우 가능 최대 레벨 계산
		if(bEquip == false)
		{
			// For these two part types, an item that is not equipped is capped by the highest
			// level among the three heroes.
			if(m_MainItem.GetPartsType() == EnumDefine.PartsT.VisualMax ||
				m_MainItem.GetPartsType() == EnumDefine.PartsT.RG)
			{
				int slotMaxLv = 0;
				for( int i = 0; i < 3; ++i )
				{
					PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)i);
					if(slotMaxLv < heroInfo.m_Lv)
						slotMaxLv = heroInfo.m_Lv;
				}

				if(m_MainItem.GetMaxLevel() < slotMaxLv)
					m_PossibleMainItemMaxLv = m_MainItem.GetMaxLevel();
				else
					m_PossibleMainItemMaxLv = slotMaxLv;
			}
			else
			{
				// Every other part type uses the hero of the item's own job. The level falls back
				// to 1 when that hero is missing or has level 0.
				int itemLv = 1;
				EnumDefine.JobT jobT1 = m_MainItem.GetJobType();
				PlayerDataManager.HeroInfo heroInfo1 = PlayerDataManager.GetHeroInfo(jobT1);
				if(heroInfo1 != null && heroInfo1.m_Lv > 0)
					itemLv = heroInfo1.m_Lv;

				if(m_MainItem.GetMaxLevel() < itemLv)
					m_PossibleMainItemMaxLv = m_MainItem.GetMaxLevel();
				else
					m_PossibleMainItemMaxLv = itemLv;
			}
		}

		// The button stays disabled until a material is added, because RefreshSubItemInfo is what
		// enables it.
		m_BtnLvGrowth.isEnabled		= false;
		m_LabelGrowthBtn.color		= m_BtnLvGrowth.disabledColor;
		m_NeedGold					= 0;
		m_LabelPrice.text			= m_NeedGold.ToString();
		
		// 강화전 공격력,방어력을 구해놓는다.
		m_MainItemAttDef			= 0;
		// Attack takes priority. An item with neither value keeps a baseline of 0.
		if( m_MainItem.GetAtt() > 0 ) m_MainItemAttDef = (int)m_MainItem.GetAtt();
		else if( m_MainItem.GetDef() > 0 ) m_MainItemAttDef = (int)m_MainItem.GetDef();

		TextData td = null;
		
		// The name label is left as it was when no reference data exists for the id.
		ItemRefData ird				= FileManager.findItemRefFromId( m_MainItem.GetRefID() );
		if( ird != null )
		{
			m_LabelMainItemName.text		= ird.Name;
			m_LabelMainItemName.color		= UIHelper.GetGradeColor( m_MainItem.GetGrade() );
		}
		EnumDefine.JobT tJob		= m_MainItem.GetJobType();
		if ( tJob != EnumDefine.JobT.None)
		{
			int		numLv				= 1;

			PlayerDataManager.HeroInfo hInfo = PlayerDataManager.GetHeroInfo( tJob ); 
			if( hInfo != null && hInfo.m_Lv > 0 )
				numLv = hInfo.m_Lv;

			// Produces, for example, "(name 12 Lv)" from the job's text entry and the hero level,
			// which falls back to 1.
			td = FileManager.findTextDataFromId( EnumDefine.m_JobTTexIDs[(int)tJob] );
			GeneralDefine.m_SB.Length = 0;										
			GeneralDefine.m_SB.AppendFormat("({0} {1} Lv)", td.name, numLv);	// ( ○○ xx Lv)
			m_LabelJobLevel.text	= GeneralDefine.m_SB.ToString();
		}
		else
		{
			td = FileManager.findTextDataFromId( 756 );							// 공용
			GeneralDefine.m_SB.Length = 0;										
			GeneralDefine.m_SB.AppendFormat("({0})", td.name);
			m_LabelJobLevel.text	= GeneralDefine.m_SB.ToString();
		}

		// Must come after the baseline and cap are set, since this call reads both.
		RefreshPartsExpLvAndAttDef( false );
		
		// SendMessage calls SetInfo on the main slot's components, with the real item as the
		// argument.
		m_MainItemObj.SendMessage( "SetInfo", targetItem );

		// The list is emptied without going through ClearAllSubItem, so the price is not
		// recalculated here. The price was already reset to 0 above.
		m_SubItemList.Clear();
		for( int i = 0; i < m_SubItemObjs.Length; ++i )
		{
			m_SubItemObjs[i].SetActive( false );
		}
		
		// 강화 연출에 필요한 변수 초기화
		m_MainItemForAniS.Copy( m_MainItem );
		m_ExceptAcumTime			= 1.0f;												// 연출 종료시킨다.
		m_ExceptAcumExpS			= m_MainItem.GetAcumExp();
		m_ExceptAcumExpE			= m_MainItem.GetAcumExp();
		m_SliderMainItemExceptExp.fillAmount = 0.0f;
	}
	//=============================================================================================
	private void RefreshPartsExpLvAndAttDef( bool bExcept = false )
	{
		// true shows the preview copy, false shows the real item.
		_BaseItem tempForDisplay = null;
		if( bExcept )
			tempForDisplay = m_MainItemForAniS;
		else
			tempForDisplay = m_MainItem;

		TextData td;

		// Lv
		GeneralDefine.m_SB.Length = 0;
		// Gives text such as "7 / 30 Lv", always from the item's own maximum level even when the
		// cap is lower.
		GeneralDefine.m_SB.AppendFormat( "{0} / {1} Lv", tempForDisplay.GetLevel(), tempForDisplay.GetMaxLevel() );
		m_LabelBaseLv.text = GeneralDefine.m_SB.ToString();
		
		// Exp
		float sliderRadio	= 0.0f;
		// With the limit flag set, the ratio is worked out against the capped maximum level
		// instead of the item's maximum.
		if(GeneralDefine.m_bLimitPartsLvUp_ByCharLv)
			sliderRadio		= CommonHelper.GetValueForLvUpParts( tempForDisplay.GetPartsType(), tempForDisplay.GetGrade(), tempForDisplay.GetLevel(), tempForDisplay.GetAcumExp(), m_PossibleMainItemMaxLv );
		else
			sliderRadio		= CommonHelper.GetValueForLvUpParts( tempForDisplay.GetPartsType(), tempForDisplay.GetGrade(), tempForDisplay.GetLevel(), tempForDisplay.GetAcumExp(), tempForDisplay.GetMaxLevel() );
		// The percent is truncated, not rounded. A ratio of 0.876 shows as "87%".
		int iRadio			= (int)(sliderRadio * 100);
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat( "{0}%", iRadio );
		m_LabelMainItemExp.text = GeneralDefine.m_SB.ToString();
		// The preview and the real value draw on different widgets, so one bar can show the
		// projected experience over the current one.
		if( bExcept )
		{
			m_SliderMainItemExceptExp.fillAmount = sliderRadio;
		}
		else
		{
			m_SliderMainItemExp.foregroundWidget.gameObject.SetActive( true );
			m_SliderMainItemExp.value = sliderRadio;
		}
	
		// Att, Def
		if( m_bRecvAniStart == false )
		{
			// The text is picked by whether the shown item has attack or defense. The base value
			// is always the pre-growth baseline, and the bracket shows the change. For example, a
			// baseline of 120 and a current value of 135 show "(15)".
			if( tempForDisplay.GetAtt() > 0 )
			{
				td								= FileManager.findTextDataFromId( 11 );		// 공격력
				m_LabelBase.text				= td.name;
				m_LabelBaseV.text				= m_MainItemAttDef.ToString();
				int diffValue					= (int)tempForDisplay.GetAtt() - m_MainItemAttDef;
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat( "({0})", diffValue );
				m_LabelBaseV_Add.text			= GeneralDefine.m_SB.ToString();
			}
			else if( tempForDisplay.GetDef() > 0 )
			{
				td								= FileManager.findTextDataFromId( 12 );		// 방어력
				m_LabelBase.text				= td.name;
				m_LabelBaseV.text				= m_MainItemAttDef.ToString();
				int diffValue					= (int)tempForDisplay.GetDef() - m_MainItemAttDef;
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat( "({0})", diffValue );
				m_LabelBaseV_Add.text			= GeneralDefine.m_SB.ToString();
			}
		}
	}
	#endregion

	#region SUB_INFO
	//=============================================================================================
	public void Add_SubItem( _BaseItem subItem )
	{
		// Duplicates are not rejected. The same item can fill several slots and is counted once
		// per entry.
		if( subItem == null )	
		{
			SDebug.Log( "Error subItem NULL" );
			return;
		}

		SndManager.PlaySnd( 63 );

		m_SubItemList.Add( subItem );
		RefreshSubItemInfo();
		RefreshExp();
	}
	//=============================================================================================
	public bool IsSubItem( int itemUid )
	{
		// Matches by uid only and ignores the item group, unlike Sub_SubItem and
		// GetNumInSubItemList.
		for (int i = 0; i < m_SubItemList.Count; i++)
		{
			if( m_SubItemList[i].GetUid() == itemUid )
				return true;
		}

		return false;
	}
	//=============================================================================================
	public void SubTop_SubItem()
	{
		// Takes the newest material, which is shown in the first slot. The list must not be empty,
		// because indexing Count - 1 on an empty list throws.
		_BaseItem destBaseItem	= m_SubItemList[m_SubItemList.Count - 1];
		if( destBaseItem == null )
		{
			SDebug.Log( "Error DestBaseItem is Null" );
			return;
		}

		int uidForTemp			= destBaseItem.GetUid();
		this.Sub_SubItem( destBaseItem );

		// 아이템 리스트에 템이 하나도 없다면 'SetItemSelected(false)'호출
		int numInList			= GetNumInSubItemList( destBaseItem );
		// The inventory selection mark is cleared only after the last copy of this uid has left
		// the list. If two copies were added, removing one keeps the mark.
		if( numInList < 1 )
		{
			_BaseItem findItem		= null;
			EnumDefine.ItemGroupT ct					= CommonHelper.GetItemGroupT( destBaseItem.GetItemType() );
			findItem			= PlayerDataManager.GetItem( ct, uidForTemp, true );
			if( findItem != null )
				findItem.SetItemSelected( false );
		}
	}
	//=============================================================================================
	private void RefreshExp()
	{
		// On the first OnEnable there is no main item yet, so the range is left as it is.
		if( m_MainItem == null )
			return;

		// Starts the preview easing again from wherever it stands.
		m_ExceptAcumTime		= 0.0f;												// 다 채우고 0으로 만든다.
		// If materials were removed, the end can be lower than the start, and UpdateTopDescInfo
		// then eases downward.
		m_ExceptAcumExpS		= m_MainItemForAniS.GetAcumExp();
		m_ExceptAcumExpE		= m_MainItem.GetAcumExp();
		SDebug.Log("========================================");
		SDebug.Log("Exp Num : " + m_SubItemList.Count );
		for( int i = 0; i < m_SubItemList.Count; ++i )
		{
			// Example: main experience 1000 and two parts worth 200 each give an end of 1400. Item
			// types other than the three handled here add nothing.
			if( m_SubItemList[i].GetItemType() == EnumDefine.ItemT.Parts )					// Exp 계산(Parts)
			{
				m_ExceptAcumExpE	+= (ulong)FileManager.findPartsUpPartsExpFromId( m_SubItemList[i].GetGrade(), m_SubItemList[i].GetQuality() );
				SDebug.Log("Add Exp(Parts) Grade : " + m_SubItemList[i].GetGrade() + ", Quality : " + m_SubItemList[i].GetQuality() + ",Exp : " + FileManager.findPartsUpPartsExpFromId( m_SubItemList[i].GetGrade(), m_SubItemList[i].GetQuality() ));
			}
			else if( m_SubItemList[i].GetItemType() == EnumDefine.ItemT.Costume )			// Exp 계산(Costume)
			{
				// Every costume gives the same experience, looked up with the Min and Max fields
				// of the "CGAQIGrowth" global entry used as grade and quality.
				GlobalRefData grd	= FileManager.findGlobalRefFromId("CGAQIGrowth");
				m_ExceptAcumExpE	+= (ulong)FileManager.findPartsUpPartsExpFromId((int)grd.Min, (EnumDefine.QualityT)((int)grd.Max) );
				SDebug.Log("Add Exp(Parts) Grade : " + m_SubItemList[i].GetGrade() + ", Quality : " + m_SubItemList[i].GetQuality() + ",Exp : " + FileManager.findPartsUpPartsExpFromId( m_SubItemList[i].GetGrade(), m_SubItemList[i].GetQuality() ));
			}
			else if( m_SubItemList[i].GetItemType() == EnumDefine.ItemT.LvGrowthStone )		// Exp 계산(lv성장보정서)
			{
				// Growth stones use their own experience table, keyed by grade and quality.
				m_ExceptAcumExpE	+= (ulong)FileManager.findGrowthStoneExpFromId( m_SubItemList[i].GetGrade(), m_SubItemList[i].GetQuality() );
				SDebug.Log("Add Exp(Parts) Grade : " + m_SubItemList[i].GetGrade() + ", Quality : " + m_SubItemList[i].GetQuality() + ",Exp : " + FileManager.findGrowthStoneExpFromId( m_SubItemList[i].GetGrade(), m_SubItemList[i].GetQuality() ));
			}
		}
		SDebug.Log("Result Exp : " + (m_ExceptAcumExpE - m_ExceptAcumExpS) );
		SDebug.Log("========================================");
	}
	//=============================================================================================
	public void Sub_SubItem( _BaseItem subItem )
	{
		if( subItem == null )	
		{
			SDebug.Log( "Error subItem NULL" );
			return;
		}

		// Finds the first entry with the same item group and uid. Only that one entry is removed,
		// so other duplicates stay.
		_BaseItem findModifingBaseItem = null;
		for (int i = 0; i < m_SubItemList.Count; i++)
		{
			_BaseItem tBaseItem = m_SubItemList[i];
			if( tBaseItem != null && CommonHelper.GetItemGroupT( tBaseItem.GetItemType() ) == CommonHelper.GetItemGroupT( subItem.GetItemType() ) && tBaseItem.GetUid() == subItem.GetUid() )
			{
				findModifingBaseItem				= tBaseItem;				// 이 아이템을 지운다.
				break;
			}
		}
		if( findModifingBaseItem == null )
		{
			SDebug.Log( "Error Sub_SubItem. Not Found . uid :" + subItem.GetUid() );
			return;
		}

		SndManager.PlaySnd( 63 );

		// Sound and refresh run only when a matching entry was found.
		m_SubItemList.Remove( findModifingBaseItem );
		RefreshSubItemInfo();
		RefreshExp();
	}
	//=============================================================================================
	public void SubAll_SubItem( _BaseItem subItem )
	{
		if( subItem == null )	
		{
			SDebug.Log( "Error subItem NULL" );
			return;
		}

		// Walks backward and compares references, so it removes every entry that is this exact
		// object. Entries with the same uid but another object stay.
		for( int i = m_SubItemList.Count-1; i >= 0; --i )
		{
			if( subItem == m_SubItemList[i] )					// 전체 지운다.
				m_SubItemList.Remove( subItem );
		}

		// The sound and refresh run even when nothing matched.
		SndManager.PlaySnd( 63 );

		RefreshSubItemInfo();
		RefreshExp();
	}
	//=============================================================================================
	private void ClearAllSubItem()
	{
		// '_BaseItem'에 선택 표시한 Flag를 Clear를 한다.
		for( int i = 0; i < m_SubItemList.Count; ++i )
		{
			// Clears the selected flag on each listed material before the list is dropped, so the
			// inventory stops marking them.
			m_SubItemList[i].SetItemSelected( false );
		}
		m_SubItemList.Clear();

		RefreshSubItemInfo();
		RefreshExp();
	}
	//=============================================================================================
	private void RefreshSubItemInfo()
	{
		// All slots are hidden first, so slots no longer used do not show stale items.
		for( int i = 0; i < m_SubItemObjs.Length; ++i )
			m_SubItemObjs[i].SetActive( false );

		int objIndex		= 0;
		// Iterates from newest to oldest, so a list [A, B, C] fills slot 0 with C, slot 1 with B
		// and slot 2 with A.
		for( int i = m_SubItemList.Count - 1; i >= 0; --i )
		{
			m_SubItemObjs[objIndex].SetActive( true );
			m_SubItemObjs[objIndex].GetComponent<StrengthItem_UnitUI>().m_Buttonsc.SetTooltipInfoT( EnumDefine.TooltipInfoT.GROWTH_MATERIAL );
			m_SubItemObjs[objIndex].SendMessage( "SetInfo", m_SubItemList[i] );
			objIndex++;
		}

		// 가장 처음 위치한 아이템을 제외하고는 grade Icon을 숨긴다.
		for( int i = 0; i < m_SubItemObjs.Length; ++i )
		{
			// Only slot 0 keeps its grade icon.
			if( i > 0 )
			{
				if( m_SubItemObjs[i].activeSelf )
					m_SubItemObjs[i].SendMessage( "SetHideGradeParentObj" );
			}
		}

		// The button is enabled only when at least one material is present.
		if( m_SubItemList.Count > 0 )							// 버튼 Enable처리
		{
			m_BtnLvGrowth.isEnabled		= true;
			m_LabelGrowthBtn.color		= m_BtnLvGrowth.defaultColor;
		}
		else
		{
			m_BtnLvGrowth.isEnabled		= false;
			m_LabelGrowthBtn.color		= m_BtnLvGrowth.disabledColor;
		}

		if( m_MainItem != null )
		{
			int		iGrade				= m_MainItem.GetGrade();
			EnumDefine.QualityT iQulity				= m_MainItem.GetQuality();
			// The per-material price depends on the main item's grade and quality, not on the
			// materials. For example, a price of 500 with three materials gives 1500.
			int		growthPrice			= FileManager.findPartsUpGrowthPrice( (int)iGrade, iQulity );
			m_NeedGold					= growthPrice * m_SubItemList.Count;
			GeneralDefine.m_SB.Length = 0;
			// The n0 format prints whole numbers with group separators, for example "1,500".
			GeneralDefine.m_SB.AppendFormat( "{0:n0}", m_NeedGold );
			m_LabelPrice.text			= GeneralDefine.m_SB.ToString();			// 가격
		}
	}
	//=============================================================================================
	public void PushLvGrowthBtn()
	{
		// 강화제료아이템을 숫자키패드혹은 텍스트 인풋으로 입력하지않고 한개씩만 추가되게 했으므로 강화제료아이템슬롯이 있는지 체크할 필요는 체크안해도 될듯하다. 

		// 최대 레벨 체크
		if( m_MainItem.GetLevel() >= m_MainItem.GetMaxLevel() )
		{
			// Stops an item that is already at its maximum level with a popup. A main item must be
			// set before this runs.
			SndManager.PlaySnd( 34 );
			UIHelper.PopupUI_SmallOk( 276 );
			return;
		}

		// Lv제한
		if(GeneralDefine.m_bLimitPartsLvUp_ByCharLv)
		{
			EnumDefine.JobT limitJobT = EnumDefine.JobT.None;
			int	limitJobLv = 0;
			// Checked against the current level, not the projected one. Either limit result shows
			// a popup with the level, the job name and the limiting job level, then stops.
			EnumDefine.PartsGrowthLimitT result = ItemHelper.CheckLimitGrowth(m_MainItem, m_MainItem.GetLevel(), ref limitJobT, ref limitJobLv);
			if(result == EnumDefine.PartsGrowthLimitT.LIMIT_BY_JOB_LV)					// 장착중인 직업레벨에 제한
			{
				TextData td = FileManager.findTextDataFromId( EnumDefine.m_JobTTexIDs[(int)limitJobT] );
				UIHelper.PopupUI_SmallOk( 278, null, m_MainItem.GetLevel(), td.name, limitJobLv );
				return;
			}
			else if(result == EnumDefine.PartsGrowthLimitT.LIMIT_BY_NOEQUIP_ACC)		// 미장착중인 아이템 슬롯레벨에 제한
			{
				TextData td = FileManager.findTextDataFromId( EnumDefine.m_JobTTexIDs[(int)limitJobT] );
				UIHelper.PopupUI_SmallOk( 757, null, m_MainItem.GetLevel(), td.name, limitJobLv );
				return;
			}
		}
		
		// 소유 금액 체크
		if( PlayerDataManager.GetGold() >= m_NeedGold )
		{
			// 우선순위 낮음 등급 이상의 장비는 소비 권고 팝업 띄움
			UIHelper.PopupUI_SmallSell(279, Sell_CheckGradeQuality, null, false);
		}
		else
		{
			// With not enough gold, the gold-shop flag chooses between a popup that leads to the
			// shop and a plain notice.
			if(GeneralDefine.m_bUseGoldShop)
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopGoldTabFuncInLobby, 268, false, 896, false, 742, false);
			else
				UIHelper.PopupUI_SmallOk(636);
		}
	}
	//=============================================================================================
	private void Sell_CheckGradeQuality()
	{
		// Asks for a second confirmation when any material is a part of grade 3 or more, or of
		// quality Hero or higher, or is any costume. Otherwise it goes straight to the request.
		bool showPopup = false;
		for (int i = 0; i < m_SubItemList.Count; i++)
		{
			_BaseItem baseItem = m_SubItemList[i];
			if(baseItem.GetItemType() == EnumDefine.ItemT.Parts) {
				if (baseItem.GetGrade() >= 3 || baseItem.GetQuality() >= EnumDefine.QualityT.Hero) {
					showPopup = true;
					break;
				}
			} else if (baseItem.GetItemType() == EnumDefine.ItemT.Costume) {
				showPopup = true;
				break;
			}
		}
		if (showPopup) {
			UIHelper.PopupUI_SmallSell(806, LvGrowthBtnOK, null, null);
		} else {
			LvGrowthBtnOK ();
		}
	}
	//=============================================================================================
	public void LvGrowthBtnOK()
	{
		// In local test mode no request is sent. The result is faked with every material's count
		// set to 0, the level unchanged, experience raised by 100 and the jackpot value set to 1.
		if(DebugForTestUI.IsLocalTest() == true)
		{
			List<NetMessages.tUpdateItem> destInstanceItemList = new List<NetMessages.tUpdateItem>();
			for( int i = 0; i < m_SubItemList.Count; ++i )
			{
				NetMessages.tUpdateItem query = new NetMessages.tUpdateItem();
				query.iid = m_SubItemList[i].GetUid();
				query.sc = 0;
				destInstanceItemList.Add( query );
			}

			RecvLvGrowth(m_MainItem.GetUid(), null, destInstanceItemList, null, m_MainItem.GetLevel(), m_MainItem.GetAcumExp() + 100, 1);
		}
		else
		{
			// The job sent with the request depends on the part type.
			EnumDefine.JobT tJob = EnumDefine.JobT.None;
			if(m_MainItem.GetPartsType() == EnumDefine.PartsT.VisualMax ||
				m_MainItem.GetPartsType() == EnumDefine.PartsT.RG)
			{
				// 아이템 슬롯레벨은 캐릭터 중 가장 높인 레벨을 가지고 있는 Job을 사용하도록함.
				int maxLv = 0;
				// Strict comparison, so a tie keeps the earlier job. If every hero has level 0,
				// the job stays None.
				for( int i = 0; i < 3; ++i )
				{
					PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)i);
					if(maxLv < heroInfo.m_Lv)
					{
						maxLv = heroInfo.m_Lv;
						tJob = (EnumDefine.JobT)i;
					}
				}
			}
			else
			{
				// Every other part type sends the active job.
				tJob = PlayerDataManager.GetActiveJobT();
			}

			// Sends the uid of the main item and the live material list. The list is cleared only
			// once the result is handled in Result_Start.
			HttpSendHelper.Instance.SendMsg_StrengthItem( tJob, m_MainItem.GetUid(), m_SubItemList );
		}
	}
	//=============================================================================================
	public void RecvLvGrowth(int mainItemUid, List<NetMessages.tUpdateItem> destPartsItemList, List<NetMessages.tUpdateItem> destInstanceItemList, List<NetMessages.tUpdateItem> destcostumeItemList, int lv, ulong acumExp, int jackpot )
	{
		// Runs on this MonoBehaviour, so the panel's GameObject must be active when the result
		// arrives.
		StartCoroutine( Result_Start(mainItemUid, destPartsItemList, destInstanceItemList, destcostumeItemList, lv, acumExp, jackpot) );
	}
	//=============================================================================================
	private IEnumerator Result_Start(int mainItemUid, List<NetMessages.tUpdateItem> destPartsItemList, List<NetMessages.tUpdateItem> destInstanceItemList, List<NetMessages.tUpdateItem> destcostumeItemList, int lv, ulong acumExp, int jackpot)
	{
		// The flag set below stops the attack and defense labels from updating while the animation
		// runs.
		m_bPlayingAni				= true;												// 강화 연출 시작
		m_bRecvAniStart				= true;

		// Looks the item up again from player data by uid, so the animation changes the stored
		// inventory item.
		_BaseItem mainItem			= PlayerDataManager.GetItem( EnumDefine.ItemGroupT.Parts, mainItemUid, true );
		m_SliderMainItemExceptExp.fillAmount = 0.0f;
		// Blocks all other input until the animation and bookkeeping finish.
		m_ForNoInputObj.SetActive( true );


		SndManager.PlaySnd( 85 );										// 강화 연출 사운드와 더불어 대박일때 사운드가 따로 있음.
		// A jackpot value of 1 adds the great-success effect and a second sound.
		if( jackpot == 1 )
		{
			UIHelper.ShowGreateSuccessEff();
			SndManager.PlaySnd( 64 );
		}

		// The start level and experience are read before any change, and the gain is the server
		// total minus the current total.
		int partsLv			= mainItem.GetLevel();
		ulong partsAcumExp	= mainItem.GetAcumExp();
		// The gain is unsigned, so the server total is expected to be at least the current
		// experience.
		ulong partsGainExp	= acumExp - partsAcumExp;

		// 공격력 부분 애니메이션
		float acumTime = 0.0f;
		while( true )
		{
			// The animation lasts about one second. On the last frame it breaks before yielding,
			// so the final values are applied in the same frame.
			if( acumTime < 1.0f )
			{
				acumTime += Time.deltaTime;
				bool bEndTime = false;
				if( acumTime >= 1.0f )
				{
					acumTime	= 1.0f;
					bEndTime = true;
				}
				// Ease-out curve. At t = 0.5, sin(π/4) ≈ 0.707, so 707 of a 1000 gain is shown.
				float radianf	= Mathf.Sin( acumTime * Mathf.PI / 2 );
				int aniExp = (int)( (float)partsGainExp * radianf );

				// partsLv is passed by ref and raised by PartsLevelUpCheck from the eased
				// experience, against the cap when the limit flag is set.
				if(GeneralDefine.m_bLimitPartsLvUp_ByCharLv)
					CommonHelper.PartsLevelUpCheck(mainItem.GetPartsType(), mainItem.GetGrade(), ref partsLv, partsAcumExp + (ulong)aniExp, m_PossibleMainItemMaxLv);
				else
					CommonHelper.PartsLevelUpCheck(mainItem.GetPartsType(), mainItem.GetGrade(), ref partsLv, partsAcumExp + (ulong)aniExp, mainItem.GetMaxLevel());

				// Writes the eased values straight into the real item, so every frame shows its
				// true level, experience and stats.
				mainItem.SetLevel(partsLv);
				mainItem.SetExp(partsAcumExp + (ulong)aniExp);
				mainItem.SetAttAndDef();													// Lv, Exp Update후 Att, Def 재 계산

				RefreshPartsExpLvAndAttDef( false );

				if( bEndTime == true )
					break;
			}

			// Yields one frame between animation steps.
			yield return null;
		}

		// 서버 정보로 Update
		mainItem.SetLevel(lv);
		mainItem.SetExp(acumExp);
		mainItem.SetLastInfo(false);
		RefreshPartsExpLvAndAttDef( false );													// 서버값으로 총체크

		// 강화재료에 사용된 아이템들 릴리즈
		if( destPartsItemList != null )
			ItemHelper.UpdateItemStackCountbyUidEx( EnumDefine.ItemGroupT.Parts, destPartsItemList );

		// Each non-null list updates stack counts in its own item group. Instance materials use
		// the Min group.
		if( destInstanceItemList != null )
			ItemHelper.UpdateItemStackCountbyUidEx( EnumDefine.ItemGroupT.Min, destInstanceItemList );

		if( destcostumeItemList != null )
			ItemHelper.UpdateItemStackCountbyUidEx( EnumDefine.ItemGroupT.Costume, destcostumeItemList );

		// 강화재료 리스트는 버림(다음 강화를 위해서)
		m_SubItemList.Clear();

		// 변경된 최종 정보로 셋팅한다.
		SetSelectMainItem( mainItem );

		// '_BaseItem'에 선택 표시한 Flag를 Clear를 한다.
		ItemHelper.ClearSelectedInfo();

		// The inventory list is rebuilt in LVGROWTH mode, and the lobby copy of the item is
		// refreshed.
		GameObject inventoryUI	= UIHelper.GetInven_GeneralInvenUI();							// 강화에 영향이 간 아이템을 modifyList로 채워서 목록 재갱신
		inventoryUI.SendMessage( "SetListInfo", Inven_InventoryUI.DisplayT.LVGROWTH );
		CommonHelper.RefreshPartsItemInLobbyScene( mainItem );

		// The input blocker and both flags are cleared only after all bookkeeping is done.
		m_ForNoInputObj.SetActive( false );														// '_Panel_ForNoInput' OFF
		m_bRecvAniStart				= false;
		m_bPlayingAni				= false;													// 강화 연출 종료

		// MissionCategoryT 강화
		if( mainItem.GetLevel() >= mainItem.GetMaxLevel() )
		{
			// A mission update runs only when the item has reached its own maximum level. The
			// mission category is picked by part type: weapon, one of four armor types, or one of
			// two accessory types.
			if( mainItem.GetPartsType() == EnumDefine.PartsT.WP )
			{
				PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.WP_MAXLEVEL, 1, mainItem.GetGrade() );
			}
			else if( mainItem.GetPartsType() == EnumDefine.PartsT.HM ||
				     mainItem.GetPartsType() == EnumDefine.PartsT.UP ||
				     mainItem.GetPartsType() == EnumDefine.PartsT.LW ||
				     mainItem.GetPartsType() == EnumDefine.PartsT.BK )
			{
				PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.DEF_MAXLEVEL, 1, mainItem.GetGrade() );
			}
			else if( mainItem.GetPartsType() == EnumDefine.PartsT.VisualMax ||
				     mainItem.GetPartsType() == EnumDefine.PartsT.RG )
			{
				PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.ACC_MAXLEVEL, 1, mainItem.GetGrade() );
			}
			else
				SDebug.Log("Error In Parts LvGrowth ItemUID : " + mainItem.GetUid() + ", partsT : " + mainItem.GetPartsType() );
		}
	}
	#endregion

	#region BACK_BTN
	//=============================================================================================
	public void PushBackBtn()
	{
		// '_BaseItem'에 선택 표시한 Flag를 Clear를 한다.
		ItemHelper.ClearSelectedInfo();

		// Deactivates the character info panel once BackRemove returns and reads which equipment
		// tab it shows, since that tab decides which inventory page opens.
		UIHelper.BackRemove();
		
		// 강화한 아이템이 장착중이면 캐릭정보 갱신
		GameObject charInfoUI		= UIHelper.GetInven_CharInfoUI();					// 장착중에 강화를 했으면 장착된 부위 정보 리프레쉬.
		// Stays None when the character info UI is missing, which leads to the GENERAL page below.
		Inven_CharInfoUI.EquipT itType = Inven_CharInfoUI.EquipT.None;
		if( charInfoUI != null )
		{
			charInfoUI.SetActive( true );
			Inven_CharInfoUI cci		= charInfoUI.GetComponent<Inven_CharInfoUI>();
			itType						= cci.GetCurEquipT();
		}
		EnumDefine.JobT curJob				= PlayerDataManager.GetActiveJobT();
		// Checks equipment only for the active job. When the item is equipped there, that slot is
		// redrawn and both character info views are marked for refresh.
		EnumDefine.ChEquipT ceTypeT			= ItemHelper.FindEquiped( curJob, m_MainItem );
		if( ceTypeT != EnumDefine.ChEquipT.None )
		{
			if( charInfoUI != null )
				charInfoUI.SendMessage( "SetInfoEquipedParts", ceTypeT );
			Inven_CharInfoUI.ReserveUpdateCharInfo();
			WaitRoom_SingleUI.ReserveUpdateCharInfo();
		}

		// Sub 아이템 갱신
		if( ItemHelper.IsSubParts(curJob, m_MainItem) == true )
		{
			Inven_CharInfoUI.ReserveUpdateCharInfo();
			WaitRoom_SingleUI.ReserveUpdateCharInfo();
		}

		// 이전 UI로 옮겨간다.
		if( itType == Inven_CharInfoUI.EquipT.SUB )
		{
			// 현재 UI OFF
			// 이전 UI로 데이터 셋팅
			GameObject invUI		= UIHelper.GetInven_GeneralInvenUI();
			// SetListInfo is sent before PushInvenT_PARTS, so the parts tab opens on the chosen
			// list.
			invUI.SendMessage( "SetListInfo", Inven_InventoryUI.DisplayT.SUBPARTS );		// 특수장비만 보여주는 Page로 
			invUI.SendMessage( "PushInvenT_PARTS" );
		}
		else
		{
			// 현재 UI OFF
			// 이전 UI로 데이터 셋팅
			GameObject invUI		= UIHelper.GetInven_GeneralInvenUI();
			invUI.SendMessage( "SetListInfo", Inven_InventoryUI.DisplayT.GENERAL );			// 강화로 들어올 때 'DisplayT.GENERAL'을 보다가 왔으니까 다시 GENERAL로..
			invUI.SendMessage( "PushInvenT_PARTS" );
		}
		
		// Clears the main item before the panel deactivates, and the next OnEnable empties the
		// materials.
		m_MainItem					= null;
		this.gameObject.SetActive( false );
	}
	#endregion
	//=============================================================================================
	private void UpdateTopDescInfo()
	{
		// Sub 아이템을 강화시킬 경우 강화하기 전의 강화 대상 아이템에 대한 Lv과 Exp는 수치는 선형컨트롤 되지않는다.
		// 때문에 강화 점수를 만들어서 강화되기 이전 상태부터 변화되기 이후까지 소결값을 구해서 처리한다.
		if( m_ExceptAcumTime < 1.0f )
		{
			// The level starts from the real item's level on every frame, so the projected level
			// is worked out again from scratch each time.
			int partsLv		= m_MainItem.GetLevel();
			// Advancing at twice the frame time makes the preview take about half a second.
			m_ExceptAcumTime		+= Time.deltaTime * 2;											// 혼자 실행되는 타이머라서 여기서 더 빠르게
			if( m_ExceptAcumTime >= 1.0f )
			{
				m_ExceptAcumTime = 1.0f;
			}

			// Same ease-out as Result_Start: progress is the sine of t·π/2.
			float radianf			= Mathf.Sin( m_ExceptAcumTime * Mathf.PI / 2 );
			// Rising case: the experience moves from the start toward the end. Example: start
			// 1200, end 1400, t = 1 gives 1400.
			if( m_ExceptAcumExpE > m_ExceptAcumExpS )
			{
				ulong tGainExp			= m_ExceptAcumExpE - m_ExceptAcumExpS;
				int aniExp				= (int)( (float)tGainExp * radianf );
				if(GeneralDefine.m_bLimitPartsLvUp_ByCharLv)
					CommonHelper.PartsLevelUpCheck( m_MainItemForAniS.GetPartsType(), m_MainItemForAniS.GetGrade(), ref partsLv, m_ExceptAcumExpS + (ulong)aniExp, m_PossibleMainItemMaxLv);
				else
					CommonHelper.PartsLevelUpCheck( m_MainItemForAniS.GetPartsType(), m_MainItemForAniS.GetGrade(), ref partsLv, m_ExceptAcumExpS + (ulong)aniExp, m_MainItemForAniS.GetMaxLevel());
				m_MainItemForAniS.SetLevel( partsLv );
				m_MainItemForAniS.SetExp( m_ExceptAcumExpS + (ulong)aniExp );
			}
			else
			{
				// Falling case, reached after materials are removed. It also covers start equal to
				// end, where the gain is 0.
				ulong tGainExp			= m_ExceptAcumExpS - m_ExceptAcumExpE;
				int aniExp				= (int)( (float)tGainExp * radianf );
				if(GeneralDefine.m_bLimitPartsLvUp_ByCharLv)
					CommonHelper.PartsLevelUpCheck( m_MainItemForAniS.GetPartsType(), m_MainItemForAniS.GetGrade(), ref partsLv, m_ExceptAcumExpS - (ulong)aniExp, m_PossibleMainItemMaxLv);
				else
					CommonHelper.PartsLevelUpCheck( m_MainItemForAniS.GetPartsType(), m_MainItemForAniS.GetGrade(), ref partsLv, m_ExceptAcumExpS - (ulong)aniExp, m_MainItemForAniS.GetMaxLevel());
				m_MainItemForAniS.SetLevel( partsLv );
				m_MainItemForAniS.SetExp( m_ExceptAcumExpS - (ulong)aniExp );
			}
			m_MainItemForAniS.SetAttAndDef();														// Lv, Exp Update후 Att, Def 재 계산
			// Recalculates stats from the preview copy and draws it on the projected bar.
			RefreshPartsExpLvAndAttDef( true );
			// When the projected level is above the real level, the main bar's fill is hidden, so
			// the bar for the current level does not conflict with the preview.
			if( m_MainItem.GetLevel() < partsLv )
				m_SliderMainItemExp.foregroundWidget.gameObject.SetActive( false );
			else
				m_SliderMainItemExp.foregroundWidget.gameObject.SetActive( true );
		}
	}
	//=============================================================================================
	public int GetNumInSubItemList( _BaseItem destBaseItem )
	{
		// Counts entries that match in both item group and uid, duplicates included. 0 means the
		// item is no longer a material.
		int destItemUid			= destBaseItem.GetUid();
		int num					= 0;
		for( int i = 0; i < m_SubItemList.Count; ++i )
		{
			if( CommonHelper.GetItemGroupT( m_SubItemList[i].GetItemType() ) == CommonHelper.GetItemGroupT( destBaseItem.GetItemType() ) )
				if( m_SubItemList[i].GetUid() == destItemUid ) 
					++num;
		}
		return num;
	}
	//=============================================================================================
	public bool IsMaxGrowth()					// 강화아이템은 최대 레벨에 도달하는지 체크
	{
		// Projects the level from the full projected experience, with the same cap choice as the
		// preview.
		int iLv	= m_MainItem.GetLevel();	
		if(GeneralDefine.m_bLimitPartsLvUp_ByCharLv)
			CommonHelper.PartsLevelUpCheck( m_MainItem.GetPartsType(), m_MainItem.GetGrade(), ref iLv, m_ExceptAcumExpE, m_PossibleMainItemMaxLv);
		else
			CommonHelper.PartsLevelUpCheck( m_MainItem.GetPartsType(), m_MainItem.GetGrade(), ref iLv, m_ExceptAcumExpE, m_MainItem.GetMaxLevel());

		// Compared with the item's own maximum level, not with the capped level.
		if( iLv >= m_MainItem.GetMaxLevel() )
		{
			return true;
		}
		return false;
	}
	//=============================================================================================
	public EnumDefine.PartsGrowthLimitT CheckLimitGrowth(ref EnumDefine.JobT limitJobT, ref int limitJobLv)
	{
		// 직업레벨과 비교해서 목표 강화상태를 넘어갈 수 없게 만든다.
		if(GeneralDefine.m_bLimitPartsLvUp_ByCharLv)
		{
			// Projects the level the pending materials would reach, then checks that level against
			// the job limits.
			int		iLv		= m_MainItem.GetLevel();
			CommonHelper.PartsLevelUpCheck( m_MainItem.GetPartsType(), m_MainItem.GetGrade(), ref iLv, m_ExceptAcumExpE, m_PossibleMainItemMaxLv);
			return ItemHelper.CheckLimitGrowth(m_MainItem, iLv, ref limitJobT, ref limitJobLv);
		}

		// Without the limit flag, no growth limit applies.
		return EnumDefine.PartsGrowthLimitT.None;
	}
	//=============================================================================================
	private void Update()
	{
		// Runs every frame, and the preview only does work while its progress is below 1.
		UpdateTopDescInfo();
	}
}

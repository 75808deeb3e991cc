/*
 * Drives the skill upgrade screen for the active job. It lists that job's skill tree entries for
 * the selected tab in a grid, shows the chosen skill's current and next level with their costs,
 * and manages the equipped skill slots. Opening the screen forces the ACTIVE tab, which rebuilds
 * the grid through SetListInfo and auto-selects its first row, so SelectSkill and UpdateSkillInfo
 * fill the detail panel and set m_NeedRuby and m_NeedGold. The learn buttons check level and
 * currency, confirm, then apply RecvLearnSkill locally or send a request, while the equip and lift
 * buttons set a pending mode that one of the four slot handlers carries out. Player and table data
 * come from PlayerDataManager and FileManager, and formatted text goes through the shared
 * GeneralDefine.m_SB builder.
 */
using UnityEngine;

public class SkillUpgradeUI : MonoBehaviour {

	/// <summary>
	/// Set at the end of Awake; OnEnable only rebuilds the tab and slot icons once it is true.
	/// </summary>
	private bool m_bInit = false;

	/// <summary>
	/// Passed as the template to UIHelper.MakeGridNum when the grid is sized for the current tab.
	/// </summary>
	public GameObject Item;  // 복사본 원본
	public GameObject m_GridObj;
	public UIScrollView m_ScrollView;
	public GameObject m_SkillSlot;
	public GameObject m_NewMarkInActiveTabObj;
	public GameObject m_NewMarkInPassiveTabObj;

	public UILabel m_LabelTitle; 
	public UILabel m_LabelTitleDesc;
	public UILabel m_LabelTitleDescS;
	public UILabel m_LabelTabActiveE; 
	public UILabel m_LabelTabActiveD; 
	public UILabel m_LabelTabPassiveE;
	public UILabel m_LabelTabPassiveD; 
	public UILabel m_LabelEquipSkill; 
	public UILabel m_LabelLiftSkill;
	public UILabel m_LabelShopBtn;
	public UILabel m_LabelGachaBtn;
	public UILabel m_LabelLearnByRubyDesc;
	public UILabel m_LabelLearnByGoldDesc;
	public UILabel m_LabelItemSkill;


	public UIButton m_BtnLernByRuby;
	public UIButton m_BtnLernByGold;

	public UISprite m_SprBackLernByRuby;
	public UISprite m_SprBackLernByGold;
	public UISprite m_SprItemSkillIcon;

	public UILabel m_LabelSkillName; 
	public UILabel m_LabelSkillDesc; 
	public UILabel m_LabelCurSkillLevel; 
	public GameObject m_LabelCurSkillLevelShadowObj;
	public UILabel m_LabelCurSkillLimitLevel; 
	public UILabel m_LabelCurSkillDesc; 
	public GameObject m_CurNoSkillInfoObj;
	public UILabel m_LabelCurNoSkillInfo;
	public UILabel m_LabelNextSkillLevel; 
	public GameObject m_LabelNextSkillLevelShadowObj;
	public UILabel m_LabelNextSkillLimitLevel;
	public UILabel m_LabelNextSkillDesc;
	public GameObject m_NextNoSkillInfoObj;
	public UILabel m_LabelNextNoSkillInfo;

	public UILabel m_LabelLearnByRuby;
	public UILabel m_LabelLearnByGold;

	public UIButton m_BtnSkillEquip; 
	public UIButton m_BtnSkillLift; 

	/// <summary>
	/// Three parallel arrays indexed by slot number 0..m_SkillSlotMax-1; SetSkillSlotInfo updates
	/// the button state, the icon holder and the sprite together for each index.
	/// </summary>
	public UIButton[] m_BtnSkillSlotObj = new UIButton[GeneralDefine.m_SkillSlotMax];
	public GameObject[] m_SkillSlotBtnSprObj = new GameObject[GeneralDefine.m_SkillSlotMax];
	public UISprite[] m_SprSkillSlotBtn = new UISprite[GeneralDefine.m_SkillSlotMax];

	/// <summary>
	/// Which skill type the list shows: EnumDefine.SkillT.ACTIVE or EnumDefine.SkillT.Min, which
	/// serves as the passive tab. SetListInfo filters the skill tree by it and RecvLearnSkill
	/// branches on it.
	/// </summary>
	private EnumDefine.SkillT m_CurSelectedTab;
	/// <summary>
	/// Each tab has two objects indexed by TabStatT, where [0] is the ON look and [1] the OFF look;
	/// SelectTab shows exactly one of each pair.
	/// </summary>
	public GameObject[] m_TabActiveBtn = new GameObject[2];
	public GameObject[] m_TabPassiveBtn = new GameObject[2];
	/// <summary>
	/// Row and skill record last picked through SelectSkill. The learn, equip and RecvLearnSkill
	/// paths all read them, so a skill must be selected before those are used.
	/// </summary>
	private GameObject m_SelectedSkillObj = null;
	private PlayerDataManager.SkillInfo m_SelectedSkillInfo = null;
	/// <summary>
	/// Item in the EnumDefine.ChEquipT.Min equip slot of the active job, re-read on every OnEnable;
	/// null means the item skill button does nothing.
	/// </summary>
	private _BaseItem m_Equipitem = null;

	public GameObject m_EmptyItemSkillIconObj;

	/// <summary>
	/// Pending slot action chosen by the equip or lift button; the next slot press consumes it and
	/// sets it back to None.
	/// </summary>
	private SkillUpgradeUI.SkillSlotSelectT m_SkillSlotSelectT = SkillUpgradeUI.SkillSlotSelectT.None;

	public GameObject m_SelectSkillCollider;
	public GameObject[] m_SelectSkillColliderBtnObj = new GameObject[GeneralDefine.m_SkillSlotMax];

	/// <summary>
	/// Price of the next level of the selected skill, written by UpdateSkillInfo only when a next
	/// level exists; the push and OK handlers compare against and subtract these.
	/// </summary>
	private int m_NeedRuby;
	private int m_NeedGold;

	/// <summary>
	/// Name of the screen to reopen when this one closes, set through SetPopupUIInClose and cleared
	/// by PushBackBtn.
	/// </summary>
	private string m_PopUpUIInClose = string.Empty;

    /// <summary>
    /// ON and OFF double as indices into m_TabActiveBtn and m_TabPassiveBtn, which is why ON shares
    /// the value 0 with Min.
    /// </summary>
    private enum TabStatT
    {
        None = -1,
        Min = 0,

		ON = 0,
		OFF,
		
        Max,
    }

	/// <summary>
	/// Equip starts at 1, so Min (0) never matches a real action; None marks that no slot pick is
	/// pending.
	/// </summary>
	private enum SkillSlotSelectT
	{		
		None = -1,
		Min = 0,
		
		Equip = 1,
		Lift,
		
		Max,
	}

	// Use this for initialization
	void Awake () {
		// Label texts are cleared here so nothing stale shows before Start fills the localized
		// strings.
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelTitleDesc );
		UIHelper.ResetUILabelContent( m_LabelTitleDescS );
		UIHelper.ResetUILabelContent( m_LabelTabActiveE );
		UIHelper.ResetUILabelContent( m_LabelTabActiveD );
		UIHelper.ResetUILabelContent( m_LabelTabPassiveE );
		UIHelper.ResetUILabelContent( m_LabelTabPassiveD );
		UIHelper.ResetUILabelContent( m_LabelEquipSkill );
		UIHelper.ResetUILabelContent( m_LabelLiftSkill );
		UIHelper.ResetUILabelContent( m_LabelShopBtn );
		UIHelper.ResetUILabelContent( m_LabelGachaBtn );
		UIHelper.ResetUILabelContent( m_LabelLearnByRubyDesc );
		UIHelper.ResetUILabelContent( m_LabelLearnByGoldDesc );
		UIHelper.ResetUILabelContent( m_LabelItemSkill );

		UIHelper.ResetUILabelContent( m_LabelSkillName );
		UIHelper.ResetUILabelContent( m_LabelSkillDesc );
		UIHelper.ResetUILabelContent( m_LabelCurSkillLevel );
		UIHelper.ResetUILabelContent( m_LabelCurSkillLimitLevel );
		UIHelper.ResetUILabelContent( m_LabelCurSkillDesc );
		UIHelper.ResetUILabelContent( m_LabelCurNoSkillInfo );
		UIHelper.ResetUILabelContent( m_LabelNextSkillLevel );
		UIHelper.ResetUILabelContent( m_LabelNextSkillLimitLevel );
		UIHelper.ResetUILabelContent( m_LabelNextSkillDesc );
		UIHelper.ResetUILabelContent( m_LabelNextNoSkillInfo );

		UIHelper.ResetUILabelContent( m_LabelLearnByRuby );
		UIHelper.ResetUILabelContent( m_LabelLearnByGold );

		// The slot header label is found by path under this object and cleared the same way; Start
		// fills it later.
		UIHelper.SetLabelContent( this.gameObject, "05_Anchor(Center)/Skill_Slots/Label", string.Empty );

		m_bInit = true;

		// The slot-picking overlay starts hidden; only the equip and lift buttons open it.
		m_SelectSkillCollider.SetActive( false );
	}

	/// <summary>
	/// Drops every serialized and cached reference, array elements included, when the screen is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
		Item = null;
		m_GridObj = null;
		m_ScrollView = null;
		m_SkillSlot = null;
		m_NewMarkInActiveTabObj = null;
		m_NewMarkInPassiveTabObj = null;
		m_EmptyItemSkillIconObj = null;

		m_LabelTitle = null; 
		m_LabelTitleDesc = null; 
		m_LabelTitleDescS = null; 
		m_LabelTabActiveE = null; 
		m_LabelTabActiveD = null; 
		m_LabelTabPassiveE = null; 
		m_LabelTabPassiveD = null; 
		m_LabelEquipSkill = null; 
		m_LabelLiftSkill = null; 
		m_LabelShopBtn = null; 
		m_LabelGachaBtn = null; 
		m_LabelLearnByRubyDesc = null;
		m_LabelLearnByGoldDesc = null; 
		m_LabelItemSkill = null; 

		m_BtnLernByRuby = null; 
		m_BtnLernByGold = null; 

		m_SprBackLernByRuby = null;
		m_SprBackLernByGold = null;

		m_SprItemSkillIcon = null;

		m_LabelSkillName = null; 
		m_LabelSkillDesc = null; 
		m_LabelCurSkillLevel = null; 
		m_LabelCurSkillLevelShadowObj = null;
		m_LabelCurSkillLimitLevel = null; 
		m_LabelCurSkillDesc = null; 
		m_CurNoSkillInfoObj = null; 
		m_LabelCurNoSkillInfo = null;
		m_LabelNextSkillLevel = null; 
		m_LabelNextSkillLevelShadowObj = null;
		m_LabelNextSkillLimitLevel = null; 
		m_LabelNextSkillDesc = null; 
		m_NextNoSkillInfoObj = null; 
		m_LabelNextNoSkillInfo = null; 

		m_LabelLearnByRuby = null; 
		m_LabelLearnByGold = null; 

		m_BtnSkillEquip = null; 
		m_BtnSkillLift = null;

		for (int i = 0;i < m_BtnSkillSlotObj.Length;++i)
		{
			m_BtnSkillSlotObj[i] = null;
		}
		m_BtnSkillSlotObj = null;

		for (int i = 0;i < m_SkillSlotBtnSprObj.Length;++i)
		{
			m_SkillSlotBtnSprObj[i] = null;
		}
		m_SkillSlotBtnSprObj = null;

		for (int i = 0;i < m_SprSkillSlotBtn.Length;++i)
		{
			m_SprSkillSlotBtn[i] = null;
		}
		m_SprSkillSlotBtn = null;

		for (int i = 0;i < m_TabActiveBtn.Length;++i)
		{
			m_TabActiveBtn[i] = null;
		}
		m_TabActiveBtn = null;

		for (int i = 0;i < m_TabPassiveBtn.Length;++i)
		{
			m_TabPassiveBtn[i] = null;
		}
		m_TabPassiveBtn = null;

		m_SelectedSkillObj = null;
		m_SelectedSkillInfo = null;

		m_SelectSkillCollider = null;

		for (int i = 0;i < m_SelectSkillColliderBtnObj.Length;++i)
		{
			m_SelectSkillColliderBtnObj[i] = null;
		}
		m_SelectSkillColliderBtnObj = null;
	}

	void OnEnable()
	{
		// Registers PushBackBtn as the back-button handler each time the screen becomes visible.
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushBackBtn" );

		if( m_bInit )
		{		
			// Forcing the ACTIVE tab bypasses the early return in SetActiveTab, so the list is
			// rebuilt even when ACTIVE was already selected and the data may have changed while
			// the screen was hidden.
			SetActiveTab( true );

			SetSkillSlotInfo();
		}		

		m_SelectSkillCollider.SetActive( false );

		// The equipped item is fetched on every opening so the item skill icon follows the current
		// equipment.
		m_Equipitem = PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.Min, PlayerDataManager.GetActiveJobT());
		SetItemSkill(m_Equipitem);

		// Tab badges are recomputed from UIHelper.IsExistNewMarkInSkillList on every opening.
		RefreshNewMarkInTab();
	}

    void OnDisable()
    {

    }

	// Use this for initialization
	void Start () 
	{
		// Localized texts are set once here; Start runs after the first OnEnable, and none of
		// these depend on the selected skill.
		UIHelper.SetContent( m_LabelItemSkill, 995, false);		
		UIHelper.SetContent( m_LabelTitle, 711, true );
		UIHelper.SetContent( m_LabelTitleDesc, 584, false );
		UIHelper.SetContent( m_LabelTitleDescS, 584, false );	
		UIHelper.SetContent( m_LabelTabActiveE, 729, false ); 
		UIHelper.SetContent( m_LabelTabActiveD, 729, false ); 
		UIHelper.SetContent( m_LabelTabPassiveE, 729, true ); 
		UIHelper.SetContent( m_LabelTabPassiveD, 729, true );
		UIHelper.SetContent( m_LabelEquipSkill, 727, true ); 
		UIHelper.SetContent( m_LabelLiftSkill, 728, true );
		UIHelper.SetContent( m_LabelShopBtn, 710, true );
		UIHelper.SetContent( m_LabelGachaBtn, 918, true );
		UIHelper.SetContent( m_LabelLearnByRubyDesc, 585, true );
		UIHelper.SetContent( m_LabelLearnByGoldDesc, 585, false );

		UIHelper.SetLabelContent( this.gameObject, "05_Anchor(Center)/Skill_Slots/Label", 63, false );

		// UpdateSkillInfo, already run from OnEnable, may have hidden the no-info holders. Each is
		// shown just long enough to set its label, then returned to the visibility UpdateSkillInfo
		// chose.
		bool bCurSkillInfoState = m_CurNoSkillInfoObj.activeSelf;
		m_CurNoSkillInfoObj.SetActive( true );
		UIHelper.SetLabelContent( m_LabelCurNoSkillInfo, 64, false );
		m_CurNoSkillInfoObj.SetActive( bCurSkillInfoState );

		bCurSkillInfoState = m_NextNoSkillInfoObj.activeSelf;
		m_NextNoSkillInfoObj.SetActive( true );
		UIHelper.SetLabelContent( m_LabelNextNoSkillInfo, 64, false );
		m_NextNoSkillInfoObj.SetActive( bCurSkillInfoState );
    }

	/// <summary>
	/// Shows the equipped item's icon, or the empty-slot icon when item is null. If the item's
	/// table entry is missing, both icons are left as they were.
	/// </summary>
	private void SetItemSkill(_BaseItem item)
	{
		if (item == null)
		{
			m_EmptyItemSkillIconObj.SetActive(true);
			m_SprItemSkillIcon.gameObject.SetActive(false);
			return;
		}

		ItemRefData refData = FileManager.findItemRefFromId(item.GetRefID());
		if (refData != null)
		{
			m_EmptyItemSkillIconObj.SetActive(false);
			m_SprItemSkillIcon.gameObject.SetActive(true);
			// The atlas named by the item table is loaded from the BasicUI bundle before the
			// sprite name is applied, because the sprite name is looked up in the assigned atlas.
			UIAtlas _atlas = UIHelper.LoadAtlas("UIs/__Basic/", refData.Atlas, "BasicUI.unity3d");
			m_SprItemSkillIcon.atlas = _atlas;
			m_SprItemSkillIcon.spriteName = refData.Icon;
		}
	}

	/// <summary>
	/// Redraws the equipped-slot buttons from the active job's slot records.
	/// </summary>
	private void SetSkillSlotInfo()
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

		for( int i = 0;i < GeneralDefine.m_SkillSlotMax;++i )
		{		
			PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo( jobT, i );
			// A base id above zero means the slot holds a skill with a table entry for its level;
			// zero or less disables the button and hides its icon.
			int skillBaseID = FileManager.GetSkillBaseID(jobT, skillInfo.m_Id, skillInfo.m_Lv);
			if( skillBaseID > 0 )
			{	
				SkillBaseData skillData = FileManager.findSkillBaseFromId(skillBaseID);

				m_BtnSkillSlotObj[ i ].isEnabled = true;
				m_SkillSlotBtnSprObj[ i ].SetActive( true );
				m_SprSkillSlotBtn[ i ].spriteName = skillData.Icon;
			}
			else
			{
				m_BtnSkillSlotObj[ i ].isEnabled = false;
				m_SkillSlotBtnSprObj[ i ].SetActive( false );
			}
		}
	}

	/// <summary>
	/// Rebuilds the grid for m_CurSelectedTab in two passes over the job's skill tree. The first
	/// pass counts matching entries so UIHelper.MakeGridNum can size the grid, and the second fills
	/// children 0..count-1 in tree order. For example, with five tree entries of which three are
	/// ACTIVE, the grid is sized for three and children 0, 1 and 2 receive SetInfo and
	/// SetSkillUpgradeUI.
	/// </summary>
	private void SetListInfo()
	{
		if (m_GridObj == null)
		{
			return;
		}

		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
        
		GameObject firstSkillObj = null;

		int skillTreeJobNum = FileManager.GetNumSkillTreeJobFromId( jobT );
		int skillItemNum = 0;
		for( int i = 0;i < skillTreeJobNum;++i )
		{
			SkillTreeJobData skillData = FileManager.findSkillTreeJobFromNum( jobT, i );

			if( m_CurSelectedTab != skillData.Type ) continue;

			skillItemNum++;
		}

		UIHelper.MakeGridNum( m_GridObj, skillItemNum, Item, false );

		skillItemNum = 0;
		for( int i = 0;i < skillTreeJobNum;++i )
		{
			SkillTreeJobData skillData = FileManager.findSkillTreeJobFromNum( jobT, i );

			if( m_CurSelectedTab != skillData.Type ) continue;
			
			// skillItemNum counts only matching entries, so the child index stays dense even when
			// tree entries are skipped.
			GameObject obj = m_GridObj.transform.GetChild( skillItemNum ).gameObject;

			obj.SetActive( true );
			obj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			
			PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetHeroSkillInfo(jobT, skillData.SkillTreeID );

			// Each row receives its skill record and a reference back to this screen through
			// SendMessage.
			obj.SendMessage( "SetInfo", skillInfo );
			obj.SendMessage( "SetSkillUpgradeUI", gameObject );

			if( firstSkillObj == null )
			{
				firstSkillObj = obj;
			}
			
			skillItemNum++;
		}

		// Children beyond the count, left over from a longer earlier list, are hidden rather than
		// destroyed.
		for( int i = m_GridObj.transform.childCount, j = skillItemNum;j < i;++j )
		{
			GameObject obj = m_GridObj.transform.GetChild( j ).gameObject;
			obj.SetActive( false );
		}
		
		// The grid is repositioned after the visibility changes so hidden rows take no space. The
		// scroll view is then reset to its start and any press state is released.
		m_GridObj.GetComponent<UIGrid>().Reposition(); 	
		m_ScrollView.ResetPosition();
		m_ScrollView.UpdatePosition();
		m_ScrollView.Press( false );

		// The first row is selected automatically. With no rows, the detail panel is blanked and
		// both learn buttons are disabled so no purchase can target a stale skill.
		if( firstSkillObj != null )
		{	
			SelectSkill( firstSkillObj );
		}
		else
		{			
			m_LabelSkillName.text = string.Empty;
			m_LabelSkillDesc.text = string.Empty;
			
			m_LabelCurSkillLevel.text = string.Empty;
			m_LabelCurSkillLimitLevel.text = string.Empty;
			m_LabelCurSkillDesc.text = string.Empty;
			
			m_LabelNextSkillLevel.text = string.Empty;
			m_LabelNextSkillLimitLevel.text = string.Empty;
			m_LabelNextSkillDesc.text = string.Empty;
			
			m_LabelLearnByRuby.text = string.Empty;
			m_LabelLearnByGold.text = string.Empty;
			
			m_BtnLernByRuby.isEnabled = false;
			m_BtnLernByGold.isEnabled = false;
		}
	}

	/// <summary>
	/// Switches to the ACTIVE tab. Without bForce it returns when ACTIVE is already selected, so a
	/// repeated tab press does not rebuild the list.
	/// </summary>
	private void SetActiveTab( bool bForce = false )
	{
		if( bForce == false )
		{
			if( m_CurSelectedTab == EnumDefine.SkillT.ACTIVE ) return;
		}

		m_CurSelectedTab = EnumDefine.SkillT.ACTIVE;
		
		SelectTab( m_CurSelectedTab );
		SetListInfo();
	}

	public void PushActiveBtn()
	{
		SetActiveTab( false );
	}

	/// <summary>
	/// Opens the item skill popup for the equipped item; a skill type of -1 or 0 shows a message
	/// popup instead.
	/// </summary>
	public void PushItemSkillInfoBtn()
	{
		if (m_Equipitem == null)
		{
			return;
		}

		SndManager.PlaySnd(33);

		int skillType = m_Equipitem.GetItemSkillType();
		if (skillType == -1 || skillType == 0)
		{
			UIHelper.PopupUI_SmallOk(996);
			return;
		}

		// The popup comes from the LobbyScene component on the _LobbyScene object; if either is
		// missing, nothing opens.
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		if (lobbyScene != null)
		{
			LobbyScene lobby = lobbyScene.GetComponent<LobbyScene>();
			GameObject popUpUI = lobby.GetPopUp_ItemSkillInfoUI();
			if (popUpUI != null)
			{
				popUpUI.SetActive(true);
				popUpUI.SendMessage("SetInfo", m_Equipitem);
			}
		}
	}

	/// <summary>
	/// Passive tab handler. SkillT.Min stands for the passive type throughout this screen, and a
	/// repeated press is ignored.
	/// </summary>
	public void PushPassiveBtn()
	{
		if( m_CurSelectedTab == EnumDefine.SkillT.Min ) return;
		
		m_CurSelectedTab = EnumDefine.SkillT.Min;
		
		SelectTab( m_CurSelectedTab );
		SetListInfo();
	}	
	
	/// <summary>
	/// Sets the slot bar, tab looks and equip button for the given type; the slot bar and the equip
	/// button are only available on the ACTIVE tab. Any other value changes nothing.
	/// </summary>
	private void SelectTab( EnumDefine.SkillT skillT )
	{
		if( skillT == EnumDefine.SkillT.ACTIVE )
		{
			m_SkillSlot.SetActive( true );

			m_TabActiveBtn[ (int)SkillUpgradeUI.TabStatT.ON ].SetActive( true );
			m_TabActiveBtn[ (int)SkillUpgradeUI.TabStatT.OFF ].SetActive( false );

			m_TabPassiveBtn[ (int)SkillUpgradeUI.TabStatT.ON ].SetActive( false );
			m_TabPassiveBtn[ (int)SkillUpgradeUI.TabStatT.OFF ].SetActive( true );

			m_BtnSkillEquip.isEnabled = true;
		}
		else if( skillT == EnumDefine.SkillT.Min )
		{
			m_SkillSlot.SetActive( false );

			m_TabActiveBtn[ (int)SkillUpgradeUI.TabStatT.ON ].SetActive( false );
			m_TabActiveBtn[ (int)SkillUpgradeUI.TabStatT.OFF ].SetActive( true );
			
			m_TabPassiveBtn[ (int)SkillUpgradeUI.TabStatT.ON ].SetActive( true );
			m_TabPassiveBtn[ (int)SkillUpgradeUI.TabStatT.OFF ].SetActive( false );
			
			m_BtnSkillEquip.isEnabled = false;
		}
	}
	
	/// <summary>
	/// Called with a grid row, and SetListInfo calls it with the first row. It marks only that
	/// active child as selected, stores its record and refreshes the detail panel.
	/// </summary>
	public void SelectSkill( GameObject selectedSkillObj )
	{
		SkillUpgradeItem_UnitUI script = selectedSkillObj.GetComponent<SkillUpgradeItem_UnitUI>();
		PlayerDataManager.SkillInfo skillInfo = script.GetSkillInfo();
				
		int childNum = m_GridObj.transform.childCount;
		
		if( childNum > 0 )
		{
			for( int i = 0;i < childNum;++i )
			{
				Transform child = m_GridObj.transform.GetChild( i );
				if( child == null ) continue;
				
				GameObject childObj = child.gameObject;
				if( childObj == null ) continue;
				if( childObj.activeSelf == false ) continue;
				
				if( selectedSkillObj == childObj )
				{
					childObj.SendMessage( "SetSelect", true );
				}
				else
				{						
					childObj.SendMessage( "SetSelect", false );
				}
			}
		}

		m_SelectedSkillObj = selectedSkillObj;
		m_SelectedSkillInfo = skillInfo;

		UpdateSkillInfo();
	}

	/// <summary>
	/// Fills the detail panel for m_SelectedSkillInfo. The name and description come from the skill
	/// tree, then a current-level block is shown when the level is above zero, and a next-level
	/// block when level + 1 has a table entry. Table texts store line breaks as a backslash
	/// followed by n, and these are replaced with real newlines before display.
	/// </summary>
	private void UpdateSkillInfo()
	{
		TextData textData = null;

		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo cur_heroInfo = PlayerDataManager.GetHeroInfo(jobT);

		SkillTreeJobData skillData = FileManager.findSkillTreeJobFromId( jobT, m_SelectedSkillInfo.m_Id );

		m_LabelSkillName.text = skillData.SkillName;
		m_LabelSkillDesc.text = skillData.SkillDesc.Replace("\\n", "\n");

		// Level 0 means the skill is not yet learned, so the current block is replaced by the
		// no-info holder.
		if( m_SelectedSkillInfo.m_Lv > 0 )
		{
			m_CurNoSkillInfoObj.SetActive( false );
			m_LabelCurSkillLevelShadowObj.SetActive( true );

			int curSkillBaseID = FileManager.GetSkillBaseID( jobT, m_SelectedSkillInfo.m_Id, m_SelectedSkillInfo.m_Lv );
			SkillBaseData curSkillBaseData = FileManager.findSkillBaseFromId( curSkillBaseID );

			textData = FileManager.findTextDataFromId(92);
			// GeneralDefine.m_SB is a shared StringBuilder, so its Length is reset before every
			// use; skipping a reset would prepend the previous label's text.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0} {1}", textData.name, m_SelectedSkillInfo.m_Lv.ToString());
			m_LabelCurSkillLevel.text = GeneralDefine.m_SB.ToString();

			textData = FileManager.findTextDataFromId(93);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.Append("(");
			GeneralDefine.m_SB.Append(textData.name);
			GeneralDefine.m_SB.Append(")");
			m_LabelCurSkillLimitLevel.text = GeneralDefine.m_SB.ToString();

			if (skillData.Type == EnumDefine.SkillT.ACTIVE)
			{
				// Active skill descriptions are format strings whose placeholders take the
				// per-level values from SkillDefine. The values are copied into an object array so
				// AppendFormat spreads them as {0}, {1} and so on.
				SkillDefine.BaseActiveSkillInfo info = SkillDefine.FindActiveSkillInfo(curSkillBaseData.EnumID, m_SelectedSkillInfo.m_Lv);
				if (info == null)
				{
					Debug.LogError("Not Found ActiveSkillInfo: " + curSkillBaseData.EnumID.ToString());
					return;
				}

				object[] args = new object[info.values.Count];
				for (short i=0; i < args.Length; ++i)
				{
					args[i] = info.values[i];
				}

				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat(curSkillBaseData.Desc, args);
				m_LabelCurSkillDesc.text = GeneralDefine.m_SB.ToString().Replace("\\n", "\n");

				args = null;
				info = null;
			}
			else if (skillData.Type == EnumDefine.SkillT.Min)
			{
				// Passive descriptions take a single value, the level's up percent.
				float curUpPercent = curSkillBaseData.GetUpPercent();

				GeneralDefine.m_SB.Length = 0;
				// For RUSH_COOL_DOWN the value shown is the remaining cooldown, m_RushCoolTime
				// minus the reduction, formatted with one decimal. For example, a cool time of 3
				// and a reduction of 0.5 shows 2.5.
				if (curSkillBaseData.EnumID == EnumDefine.SkillID.RUSH_COOL_DOWN)
				{// 대쉬 쿨다운은 수동스킬 예외처리.
					curUpPercent = GeneralDefine.m_RushCoolTime - curSkillBaseData.GetUpPercent();
					GeneralDefine.m_SB.AppendFormat(curSkillBaseData.Desc, curUpPercent.ToString("N1"));
				}
				else
				{
					GeneralDefine.m_SB.AppendFormat(curSkillBaseData.Desc, curUpPercent);
				}
				m_LabelCurSkillDesc.text = GeneralDefine.m_SB.ToString().Replace("\\n", "\n");
			}
		}
		else
		{
			m_CurNoSkillInfoObj.SetActive( true );
			m_LabelCurSkillLevelShadowObj.SetActive( false );

			m_LabelCurSkillLevel.text = string.Empty;
			m_LabelCurSkillLimitLevel.text = string.Empty;
			m_LabelCurSkillDesc.text = string.Empty;
		}

		// A next level exists only if the skill table has an entry for level + 1. At the last
		// level GetSkillBaseID gives zero or less, and the next block is cleared instead.
		int nextSkillLv = m_SelectedSkillInfo.m_Lv + 1;
		int nextSkillBaseID = FileManager.GetSkillBaseID( jobT, m_SelectedSkillInfo.m_Id, nextSkillLv );
		
		if( nextSkillBaseID > 0 )
		{
			m_NextNoSkillInfoObj.SetActive( false );
			m_LabelNextSkillLevelShadowObj.SetActive( true );
			
			SkillBaseData nextSkillBaseData = FileManager.findSkillBaseFromId( nextSkillBaseID );


			// The costs are cached for the learn handlers, which do not read the table for the
			// price again.
			m_NeedRuby = nextSkillBaseData.Ruby;
			m_NeedGold = nextSkillBaseData.Gold;

			textData = FileManager.findTextDataFromId(92);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0} {1}", textData.name, nextSkillLv.ToString());
			m_LabelNextSkillLevel.text = GeneralDefine.m_SB.ToString();
			
			textData = FileManager.findTextDataFromId(94);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.Append("(");
			// The requirement is built as an opening parenthesis, NeedLv, the table text, and a
			// closing parenthesis.
			GeneralDefine.m_SB.Append(nextSkillBaseData.NeedLv);
			GeneralDefine.m_SB.Append(textData.name);
			GeneralDefine.m_SB.Append(")");
			m_LabelNextSkillLimitLevel.text = GeneralDefine.m_SB.ToString();

			if (skillData.Type == EnumDefine.SkillT.ACTIVE)
			{
				SkillDefine.BaseActiveSkillInfo info = SkillDefine.FindActiveSkillInfo(nextSkillBaseData.EnumID, nextSkillLv);
				if (info == null)
				{
					Debug.LogError("Not Found ActiveSkillInfo: " + nextSkillBaseData.EnumID.ToString());
					return;
				}

				object[] args = new object[info.values.Count];
				for (short i=0; i < args.Length; ++i)
				{
					args[i] = info.values[i];
				}

				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat(nextSkillBaseData.Desc, args);
				m_LabelNextSkillDesc.text = GeneralDefine.m_SB.ToString().Replace("\\n", "\n");

				args = null;
				info = null;
			}
			else if (skillData.Type == EnumDefine.SkillT.Min)
			{
				float nextSkillPercent = nextSkillBaseData.GetUpPercent();

				GeneralDefine.m_SB.Length = 0;
				if (nextSkillBaseData.EnumID == EnumDefine.SkillID.RUSH_COOL_DOWN)
				{// 대쉬 쿨다운은 수동스킬 예외처리.
					nextSkillPercent = GeneralDefine.m_RushCoolTime - nextSkillBaseData.GetUpPercent();
					GeneralDefine.m_SB.AppendFormat(nextSkillBaseData.Desc, nextSkillPercent.ToString("N1"));
				}
				else
				{
					GeneralDefine.m_SB.AppendFormat(nextSkillBaseData.Desc, nextSkillPercent);
				}
				m_LabelNextSkillDesc.text = GeneralDefine.m_SB.ToString().Replace("\\n", "\n");
			}
			
			GeneralDefine.m_SB.Length = 0;
			// The {0:n0} format adds group separators and no decimals, so a cost of 12500 shows as
			// 12,500 in a culture that groups with commas.
			GeneralDefine.m_SB.AppendFormat("{0:n0}", nextSkillBaseData.Ruby);
			m_LabelLearnByRuby.text = GeneralDefine.m_SB.ToString();
			
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0:n0}", nextSkillBaseData.Gold );			
			m_LabelLearnByGold.text = GeneralDefine.m_SB.ToString();

			// Below the required level, the requirement turns to the down color and only the ruby
			// button is enabled; at or above it, only the gold button is. PushLernByRubyBtn still
			// applies its own lower limit.
			if( cur_heroInfo.m_Lv < nextSkillBaseData.NeedLv )
			{
				m_LabelNextSkillLimitLevel.color = UIHelper.GetUpDownColor( false );
				m_BtnLernByRuby.isEnabled = true;
				m_BtnLernByGold.isEnabled = false;
			}
			else
			{						
				m_LabelNextSkillLimitLevel.color = UIHelper.GetUpDownColor( true );
				m_BtnLernByRuby.isEnabled = false;
				m_BtnLernByGold.isEnabled = true;
			}
		}	
		else
		{			
			m_NextNoSkillInfoObj.SetActive( true );
			m_LabelNextSkillLevelShadowObj.SetActive( false );

			m_LabelNextSkillLevel.text = string.Empty;
			m_LabelNextSkillLimitLevel.text = string.Empty;
			m_LabelNextSkillDesc.text = string.Empty;
			
			m_LabelLearnByRuby.text = string.Empty; 
			m_LabelLearnByGold.text = string.Empty; 
			
			m_BtnLernByRuby.isEnabled = false;
			m_BtnLernByGold.isEnabled = false;
		}
	}

	/// <summary>
	/// Applies a learned level. It stores the new currency total (money is the resulting balance,
	/// not the cost) and raises the hero's skill record to skillLv. It then redraws the panel, the
	/// row and the tab badges, and either schedules a stats refresh for passives or auto-equips
	/// active skills.
	/// </summary>
	public void RecvLearnSkill( EnumDefine.JobT jobT, int skillId, int skillLv, EnumDefine.BuyT buyT, int money )
	{
		if( buyT == EnumDefine.BuyT.Gold )
		{
			PlayerDataManager.SetGold(money);
		}
		else if( buyT == EnumDefine.BuyT.Ruby )
		{
			PlayerDataManager.SetRuby( money );
		}

		SndManager.PlaySnd( 42 );

		PlayerDataManager.SkillInfo heroSkillInfo = PlayerDataManager.GetHeroSkillInfo( jobT, skillId );
		heroSkillInfo.m_Lv = skillLv;

		UpdateSkillInfo();
		// Uses the row stored by SelectSkill, so a skill must have been selected before this runs.
		m_SelectedSkillObj.SendMessage( "UpdateInfo" );
		RefreshNewMarkInTab();

		if( m_CurSelectedTab == EnumDefine.SkillT.Min )
		{
			// 캐릭터 능력치 갱신 요청 예약.
			Inven_CharInfoUI.ReserveUpdateCharInfo();
			WaitRoom_SingleUI.ReserveUpdateCharInfo();
		}
		else
		{
			// Active skills go into the first free slot unless they are already equipped; see
			// AutoEquipEmptySlot.
			AutoEquipEmptySlot(heroSkillInfo);
		}

		// Slot records hold a copied id and level, so the matching slot's level is updated here;
		// only the first match is changed.
		for (int i = 0; i < GeneralDefine.m_SkillSlotMax; ++i)
		{
			PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo(jobT, i);
			if (skillInfo.m_Id == heroSkillInfo.m_Id)
			{
				skillInfo.m_Lv = heroSkillInfo.m_Lv;
				break;
			}
		}
	}

	/// <summary>
	/// Confirm handler for the ruby price. In a local test the level is applied at once with the
	/// balance reduced by m_NeedRuby; otherwise a learn request for the selected skill is sent
	/// through HttpSendHelper.
	/// </summary>
	public void LernByRubyBtnOK()
	{
		if( DebugForTestUI.IsLocalTest() )
		{
			RecvLearnSkill( PlayerDataManager.GetActiveJobT()
			             , m_SelectedSkillInfo.m_Id
			             , m_SelectedSkillInfo.m_Lv + 1
			             , EnumDefine.BuyT.Ruby
			             , PlayerDataManager.GetRuby() - m_NeedRuby );
			return;
		}
				
		HttpSendHelper.Instance.SendMsg_LearnSkill( PlayerDataManager.GetActiveJobT(), m_SelectedSkillInfo.m_Id, EnumDefine.BuyT.Ruby );
	}

	/// <summary>
	/// Ruby learning allows a hero up to ten levels below NeedLv, but never below level 1. NeedLv
	/// 15 requires level 5, while NeedLv 8 gives -2, which is raised to 1. If the hero qualifies
	/// and has enough ruby, a confirm popup calls LernByRubyBtnOK.
	/// </summary>
	public void PushLernByRubyBtn()
	{
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
        PlayerDataManager.HeroInfo cur_heroInfo = PlayerDataManager.GetHeroInfo(jobT);
        int nextSkillBaseID = FileManager.GetSkillBaseID(jobT, m_SelectedSkillInfo.m_Id, m_SelectedSkillInfo.m_Lv + 1);
        if (nextSkillBaseID > 0)
        {
            SkillBaseData nextSkillBaseData = FileManager.findSkillBaseFromId(nextSkillBaseID);
            int nNeedLv = nextSkillBaseData.NeedLv - 10;
            if (nNeedLv < 1) nNeedLv = 1;
            if (cur_heroInfo.m_Lv < nNeedLv)
            {
                UIHelper.PopupUI_SmallOk(451, null, nNeedLv);
                return;
            }
        }

        if ( PlayerDataManager.GetRuby() >= m_NeedRuby )
        {
            UIHelper.PopupUI_SmallSell(110, new PopUpSmallSelUI.FuncOK(LernByRubyBtnOK), null, m_NeedRuby);
        }
        else
        {
            // When ruby is short, the shop offer appears only if the stage before the Open_StageID
            // of open-mode entry 14 is cleared; otherwise a message popup is shown.
            OpenModeData openMode = FileManager.findOpenModeFromId(14);
            int needStageInfoID = openMode.Open_StageID - 1;
            if (CommonHelper.IsClearStage(needStageInfoID) == false)
            {
                UIHelper.PopupUI_SmallOk(273);

                return;
            }

            UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 112, false);
        }
	}

	/// <summary>
	/// Gold counterpart of LernByRubyBtnOK, subtracting m_NeedGold in a local test.
	/// </summary>
	public void LernByGoldBtnOK()
	{
		if( DebugForTestUI.IsLocalTest() )
		{
			RecvLearnSkill( PlayerDataManager.GetActiveJobT()
			             , m_SelectedSkillInfo.m_Id
			             , m_SelectedSkillInfo.m_Lv + 1
			             , EnumDefine.BuyT.Gold
			             , PlayerDataManager.GetGold() - m_NeedGold );
			return;
		}
		
		HttpSendHelper.Instance.SendMsg_LearnSkill( PlayerDataManager.GetActiveJobT(), m_SelectedSkillInfo.m_Id, EnumDefine.BuyT.Gold );
	}

	/// <summary>
	/// Opens the gold confirm popup when the balance covers m_NeedGold. There is no hero level
	/// check here; UpdateSkillInfo only enables the gold button once the hero meets NeedLv.
	/// </summary>
	public void PushLernByGoldBtn()
	{
		if ( PlayerDataManager.GetGold() >= m_NeedGold )
		{
			UIHelper.PopupUI_SmallSell(109, new PopUpSmallSelUI.FuncOK(LernByGoldBtnOK), null, m_NeedGold);
		}
        else {
            
            OpenModeData openMode = FileManager.findOpenModeFromId(14);
            int needStageInfoID = openMode.Open_StageID - 1;
            if (CommonHelper.IsClearStage(needStageInfoID) == false)
            {
                UIHelper.PopupUI_SmallOk(272);

                return;
            }

            // The gold shop offer depends on GeneralDefine.m_bUseGoldShop; without it, only a
            // message popup is shown.
            if (GeneralDefine.m_bUseGoldShop)
            {
                UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopGoldTabFuncInLobby, 268, false, 896, false, 111, false);
            }
            else
            {
                UIHelper.PopupUI_SmallOk(636);
            }
		}
	}

	/// <summary>
	/// Stores the name that PushBackBtn uses to choose the screen to return to.
	/// </summary>
	public void SetPopupUIInClose( string name )
	{
		m_PopUpUIInClose = name;
	}

	/// <summary>
	/// Starts an equip pick for the selected skill, and an unlearned skill (level below 1) gets a
	/// message instead. Every slot target is shown because any slot can receive the skill.
	/// </summary>
	public void PushSkillEquipBtn()
	{
		if( m_SelectedSkillInfo.m_Lv < 1 )
		{
			UIHelper.PopupUI_SmallOk(98);
			return;
		}
		
		m_SkillSlotSelectT = SkillUpgradeUI.SkillSlotSelectT.Equip;

		for( int i = 0;i < GeneralDefine.m_SkillSlotMax;++i )
		{
			m_SelectSkillColliderBtnObj[ i ].SetActive( true );
		}

		m_SelectSkillCollider.SetActive( true );
	}

	/// <summary>
	/// Starts a lift pick that shows only occupied slots, where a slot counts as empty when both
	/// its id and level are below 1. With every slot empty, the overlay stays closed and the mode
	/// is unchanged.
	/// </summary>
	public void PushSkillLiftBtn()
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		bool bCheckEquip = false;
		for( int i = 0;i < GeneralDefine.m_SkillSlotMax;++i )
		{
			PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo( jobT, i );
			
			if( skillInfo.m_Id < 1 && skillInfo.m_Lv < 1 )
			{
				m_SelectSkillColliderBtnObj[ i ].SetActive( false );
			}
			else
			{
				m_SelectSkillColliderBtnObj[ i ].SetActive( true );

				bCheckEquip = true;
			}
		}

		if( bCheckEquip == false ) return;
		
		m_SkillSlotSelectT = SkillUpgradeUI.SkillSlotSelectT.Lift;

		m_SelectSkillCollider.SetActive( true );
	}

	/// <summary>
	/// Puts skillId into slotNum, swapping if the skill already sits in another slot. With slots A,
	/// B, C, D, equipping C into slot 0 finds C in slot 2, so slot 0 becomes C and slot 2 takes A
	/// with its level. Equipping A into slot 0 returns at once, and a skill not in any slot simply
	/// overwrites the target.
	/// </summary>
	public void RecvSkillEquip( EnumDefine.JobT jobT, int skillId, int slotNum )
	{		
		PlayerDataManager.SkillInfo equip_skillInfo = PlayerDataManager.GetHeroSkillInfo( jobT, skillId );

		PlayerDataManager.SkillInfo curEquip_skillInfo = PlayerDataManager.GetSkillSlotInfo( jobT, slotNum );

		int have_skillSolt = -1;
		int change_skillID = 0;
		int change_skillLv = 0;

		for( int i = 0;i < GeneralDefine.m_SkillSlotMax;++i )
		{
			PlayerDataManager.SkillInfo check_skillInfo = PlayerDataManager.GetSkillSlotInfo( jobT, i );
			
			if( check_skillInfo.m_Id == equip_skillInfo.m_Id )
			{
				if( slotNum == i )
				{
					return;
				}
				else
				{
					have_skillSolt = i;
					break;
				}
			}
		}

		// The target's old contents are saved before the overwrite so they can move into the
		// skill's former slot.
		change_skillID = curEquip_skillInfo.m_Id;
		change_skillLv = curEquip_skillInfo.m_Lv;
				
		curEquip_skillInfo.m_Id = equip_skillInfo.m_Id;
		curEquip_skillInfo.m_Lv = equip_skillInfo.m_Lv;

		if( have_skillSolt != -1 )
		{
			PlayerDataManager.SkillInfo change_skillInfo = PlayerDataManager.GetSkillSlotInfo( jobT, have_skillSolt );			
			change_skillInfo.m_Id = change_skillID;
			change_skillInfo.m_Lv = change_skillLv;
		}
		
		SetSkillSlotInfo();

		SndManager.PlaySnd(63);
	}

	private void EquipSkillSlot( int slotNum, PlayerDataManager.SkillInfo equipSkillInfo )
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		RecvSkillEquip( jobT, equipSkillInfo.m_Id, slotNum );
	}

	/// <summary>
	/// Clears a slot through SkillInfo.Reset. A slot whose id and level are both -1 counts as
	/// already empty, and then nothing is redrawn or played.
	/// </summary>
	private void LiftSkillSlot( int slotNum )
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo( jobT, slotNum );
		if( skillInfo.m_Id == -1 && skillInfo.m_Lv == -1 ) return;

		skillInfo.Reset();
		
		SetSkillSlotInfo();

		SndManager.PlaySnd(65);
	}
	
	/// <summary>
	/// Each slot handler runs the pending Equip or Lift action for its fixed index, then clears the
	/// mode and hides the overlay. With no pending mode, it only closes the overlay.
	/// </summary>
	public void PushSelectSkillSlot_00()
	{
		int skillSlotNum = 0;
		
		if( m_SkillSlotSelectT == SkillUpgradeUI.SkillSlotSelectT.Equip )
		{
			EquipSkillSlot( skillSlotNum, m_SelectedSkillInfo );			
		}
		else if( m_SkillSlotSelectT == SkillUpgradeUI.SkillSlotSelectT.Lift )
		{
			LiftSkillSlot( skillSlotNum );
		}

		m_SkillSlotSelectT = SkillUpgradeUI.SkillSlotSelectT.None;

		m_SelectSkillCollider.SetActive( false );
	}

	/// <summary>
	/// Same as PushSelectSkillSlot_00, for slot 1.
	/// </summary>
	public void PushSelectSkillSlot_01()
	{
		int skillSlotNum = 1;		
		
		if( m_SkillSlotSelectT == SkillUpgradeUI.SkillSlotSelectT.Equip )
		{
			EquipSkillSlot( skillSlotNum, m_SelectedSkillInfo );			
		}
		else if( m_SkillSlotSelectT == SkillUpgradeUI.SkillSlotSelectT.Lift )
		{
			LiftSkillSlot( skillSlotNum );
		}
		
		m_SkillSlotSelectT = SkillUpgradeUI.SkillSlotSelectT.None;
		
		m_SelectSkillCollider.SetActive( false );
	}

	/// <summary>
	/// Same as PushSelectSkillSlot_00, for slot 2.
	/// </summary>
	public void PushSelectSkillSlot_02()
	{
		int skillSlotNum = 2;
		
		if( m_SkillSlotSelectT == SkillUpgradeUI.SkillSlotSelectT.Equip )
		{
			EquipSkillSlot( skillSlotNum, m_SelectedSkillInfo );			
		}
		else if( m_SkillSlotSelectT == SkillUpgradeUI.SkillSlotSelectT.Lift )
		{
			LiftSkillSlot( skillSlotNum );
		}
		
		m_SkillSlotSelectT = SkillUpgradeUI.SkillSlotSelectT.None;
		
		m_SelectSkillCollider.SetActive( false );
	}

	/// <summary>
	/// Same as PushSelectSkillSlot_00, for slot 3.
	/// </summary>
	public void PushSelectSkillSlot_03()
	{
		int skillSlotNum = 3;
		
		if( m_SkillSlotSelectT == SkillUpgradeUI.SkillSlotSelectT.Equip )
		{
			EquipSkillSlot( skillSlotNum, m_SelectedSkillInfo );			
		}
		else if( m_SkillSlotSelectT == SkillUpgradeUI.SkillSlotSelectT.Lift )
		{
			LiftSkillSlot( skillSlotNum );
		}
		
		m_SkillSlotSelectT = SkillUpgradeUI.SkillSlotSelectT.None;
		
		m_SelectSkillCollider.SetActive( false );
	}

	/// <summary>
	/// Closes the screen and removes its back-button entry. It reopens the party or single wait
	/// room named by m_PopUpUIInClose, or otherwise asks _LobbyScene to show the main UI, as
	/// MainLobby also does. The name is then cleared, so a later opening without a new name falls
	/// back to the main UI.
	/// </summary>
	public void PushBackBtn()
	{
		UIHelper.BackRemove();

		if( m_PopUpUIInClose == "WaitPartyUI" )
		{			
			GameObject pGameObject = UIHelper.GetWaitRoom_PartyUI();
			if( pGameObject != null )
			{
				pGameObject.SetActive( true );
			}
		}
		else if( m_PopUpUIInClose == "WaitSingleUI" )
		{			
			GameObject pGameObject = UIHelper.GetWaitRoom_SingleUI();
			if( pGameObject != null )
			{
				pGameObject.SetActive( true );
			}
		}
		else if( m_PopUpUIInClose == "MainLobby" )
		{
			GameObject lobby = GameObject.Find("_LobbyScene");
			if( lobby != null )
			{
				lobby.SendMessage("ShowMainUI");
			}
		}
		else
		{
			GameObject lobby = GameObject.Find("_LobbyScene");
	        if (lobby != null)
	        {
	            lobby.SendMessage("ShowMainUI");
	        }
		}

		m_PopUpUIInClose = string.Empty;
		
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows each tab's new badge when UIHelper reports a new mark in that skill type's list.
	/// </summary>
	private void RefreshNewMarkInTab()
	{
		if (UIHelper.IsExistNewMarkInSkillList(EnumDefine.SkillT.ACTIVE))
		{
			m_NewMarkInActiveTabObj.SetActive(true);
		}
		else
		{
			m_NewMarkInActiveTabObj.SetActive(false);
		}

		if (UIHelper.IsExistNewMarkInSkillList(EnumDefine.SkillT.Min))
		{
			m_NewMarkInPassiveTabObj.SetActive(true);
		}
		else
		{
			m_NewMarkInPassiveTabObj.SetActive(false);
		}
	}

	/// <summary>
	/// Equips a freshly learned active skill into the first slot that is not occupied, where
	/// occupied means id and level are both above 0. It returns if the skill is already in any
	/// slot, and does nothing when every slot is occupied.
	/// </summary>
	public void AutoEquipEmptySlot(PlayerDataManager.SkillInfo equipSkillInfo)
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

		// 당착 스킬 확인
		for( int i = 0;i < GeneralDefine.m_SkillSlotMax;++i )
		{
			PlayerDataManager.SkillInfo check_skillInfo = PlayerDataManager.GetSkillSlotInfo(jobT, i);
			
			if( check_skillInfo.m_Id == equipSkillInfo.m_Id )
			{
				return;
			}
		}

		for (int i = 0; i < GeneralDefine.m_SkillSlotMax; ++i)
		{
			PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo(jobT, i);
			if (skillInfo.m_Id > 0 && skillInfo.m_Lv > 0)
			{
				continue;
			}

			EquipSkillSlot(i, equipSkillInfo);

			break;
		}
	}

	public void PushShopBtn()
	{
		GameObject lobby = GameObject.Find("_LobbyScene");
		if (lobby != null)
		{
			lobby.SendMessage("PushShopBtn");
		}
	}

	public void PushGachaBtn()
	{
		GameObject lobby = GameObject.Find("_LobbyScene");
		if (lobby != null)
		{
			lobby.SendMessage("PushGachaBtn");
		}
	}

	/// <summary>
	/// Each frame the learn labels copy their button backgrounds' color, so the text follows
	/// whatever tint the background shows.
	/// </summary>
	void Update()
	{
		m_LabelLearnByRuby.color = m_SprBackLernByRuby.color;
		m_LabelLearnByGold.color = m_SprBackLernByGold.color;
		m_LabelLearnByRubyDesc.color = m_SprBackLernByRuby.color;
		m_LabelLearnByGoldDesc.color = m_SprBackLernByGold.color;
	}

	/// <summary>
	/// Selects grid row slotIndex through its SkillUpgradeItem_UnitUI.PushSelf, and an index
	/// outside 0..childCount-1 is logged and ignored. Hidden children still count, because
	/// childCount includes them.
	/// </summary>
	public void PushUnit( int slotIndex )
	{
		if( slotIndex < 0 || slotIndex >= m_GridObj.transform.childCount )
		{
			SDebug.Log( "Error : itemIndex : " + slotIndex + ", gridNum : " + m_GridObj.transform.childCount );
			return;
		}
		
		GameObject slotObj = m_GridObj.transform.GetChild( slotIndex ).gameObject;
		SkillUpgradeItem_UnitUI script = slotObj.GetComponent<SkillUpgradeItem_UnitUI>();
		
		script.PushSelf();
	}
}

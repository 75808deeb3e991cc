/*
 * Fills and drives the detail panel of the pet info popup for one pet item. Awake blanks the
 * labels, Start writes the fixed captions from text IDs, and SetInfo stores the item in m_BaseItem
 * and writes level, experience, four stats and skill icons, and sets which action buttons show.
 * Every action handler reads that stored item, so SetInfo has to run before any of them. Actions
 * either run locally through the parent's Popup_PetInfoUI when DebugForTestUI.IsLocalTest() is
 * true or go out as HTTP requests. A blocked action plays sound 34 and opens a small OK popup
 * instead. Hand-offs to other UI are SendMessage calls to m_ParentObj, the pet inventory UI and
 * the general inventory UI.
 */
using UnityEngine;


/// <summary> 
/// 동료정보 팝업UI_디테일 클래스
/// </summary>
public class Popup_PetInfo_DetailUI : MonoBehaviour
{
    /// <summary>
    /// Object holding Popup_PetInfoUI; it receives the PushBackBtn and RecvItemLock messages and
    /// supplies that component for local-test results.
    /// </summary>
    public GameObject m_ParentObj;
    
    public UILabel m_LabelDetailTitle;
    public UILabel m_LabelDetailLv;
    public UILabel m_LabelDetailExpT;
    public UILabel m_LabelDetailExpD;
    public UISlider m_SliderExp;

    public UILabel m_LabelStatAttT;
    public UILabel m_LabelStatAttD;
    public UILabel m_LabelStatMgT;
    public UILabel m_LabelStatMgD;
    public UILabel m_LabelStatDefT;
    public UILabel m_LabelStatDefD;
    public UILabel m_LabelStatExT;
    public UILabel m_LabelStatExD;
    
    public UILabel m_LabelSkillTitle;
    public UILabel m_LabelSkillLeftTitle;
    public UILabel m_LabelSkillCenterTitle;
    public UILabel m_LabelSkillRightTitle;
    public UISprite m_SprSkillLeft01;
    public UISprite m_SprSkillLeft02;
    public UISprite m_SprSkillCenter01;
    public UISprite m_SprSkillRight01;

    public UILabel m_LabelEquipBtn;
    public UILabel m_LabelLiftBtn;
    public UIButton m_BtnEquip;
    public UIButton m_BtnLift;
    public UILabel m_LabelLvGrowthBtn;
    public UILabel m_LabelEvolutionBtn;
    public UIButton m_BtnGrowth;
    public UIButton m_BtnEvolution;
    public GameObject m_BackImgForRightBtn;
    public UILabel m_LabelSellBtn;
    public UILabel m_LabelLockBtn;
    public UIButton m_BtnLock;
    public UIButton m_BtnSell;

    public GameObject m_SkillToolTipObj;
    public UILabel m_LabelSkillToolTip;

    public GameObject m_EffectObj;

    /// <summary>
    /// The pet shown, written only by SetInfo. The skill buttons check it for null, but the other
    /// handlers use it unchecked, so an item must already be stored when they run.
    /// </summary>
    protected _BaseItem m_BaseItem;

    #region StateFunc
    void OnEnable()
    {

    }

    void OnDisable()
    {
    }
    #endregion

    #region MonoBehaviour
    void OnDestroy()
    { 
        // Clears each serialized reference when the component is destroyed; only these fields are
        // nulled, the objects they point to are left as they are.
        m_ParentObj = null;
        m_LabelDetailTitle = null;
        m_LabelDetailLv = null;
        m_LabelDetailExpT = null;
        m_LabelDetailExpD = null;
        m_SliderExp = null;
        m_LabelStatAttT = null;
        m_LabelStatAttD = null;
        m_LabelStatMgT = null;
        m_LabelStatMgD = null;
        m_LabelStatDefT = null;
        m_LabelStatDefD = null;
        m_LabelStatExT = null;
        m_LabelStatExD = null;
        m_LabelSkillTitle = null;
        m_LabelSkillLeftTitle = null;
        m_LabelSkillCenterTitle = null;
        m_LabelSkillRightTitle = null;
        m_SprSkillLeft01 = null;
        m_SprSkillLeft02 = null;
        m_SprSkillCenter01 = null;
        m_SprSkillRight01 = null;

        m_LabelEquipBtn = null;
        m_LabelLiftBtn = null;
        m_BtnEquip = null;
        m_BtnLift = null;
        m_LabelLvGrowthBtn = null;
        m_LabelEvolutionBtn = null;
        m_BtnGrowth = null;
        m_BtnEvolution = null;
        m_BackImgForRightBtn = null;
        m_LabelSellBtn = null;
        m_LabelLockBtn = null;
        m_BtnLock = null;
        m_BtnSell = null;
        m_SkillToolTipObj = null;
        m_LabelSkillToolTip = null;

        m_EffectObj = null;
    }

	// Use this for initialization
	void Awake () 
    {
        // Resets the labels before Start writes the captions; the value labels for level, exp and
        // stats stay empty until SetInfo fills them.
        UIHelper.ResetUILabelContent(m_LabelDetailTitle);
        UIHelper.ResetUILabelContent(m_LabelDetailLv);
        UIHelper.ResetUILabelContent(m_LabelDetailExpT);
        UIHelper.ResetUILabelContent(m_LabelDetailExpD);

        UIHelper.ResetUILabelContent(m_LabelStatAttT);
        UIHelper.ResetUILabelContent(m_LabelStatAttD);
        UIHelper.ResetUILabelContent(m_LabelStatMgT);
        UIHelper.ResetUILabelContent(m_LabelStatMgD);
        UIHelper.ResetUILabelContent(m_LabelStatDefT);
        UIHelper.ResetUILabelContent(m_LabelStatDefD);
        UIHelper.ResetUILabelContent(m_LabelStatExT);
        UIHelper.ResetUILabelContent(m_LabelStatExD);

        UIHelper.ResetUILabelContent(m_LabelSkillTitle);
        UIHelper.ResetUILabelContent(m_LabelSkillLeftTitle);
        UIHelper.ResetUILabelContent(m_LabelSkillCenterTitle);
        UIHelper.ResetUILabelContent(m_LabelSkillRightTitle);

        UIHelper.ResetUILabelContent(m_LabelEquipBtn);
        UIHelper.ResetUILabelContent(m_LabelLiftBtn);

        UIHelper.ResetUILabelContent(m_LabelLvGrowthBtn);
        UIHelper.ResetUILabelContent(m_LabelEvolutionBtn);
        
        UIHelper.ResetUILabelContent(m_LabelSellBtn);
        UIHelper.ResetUILabelContent(m_LabelLockBtn);
    }
    
	void Start () 
    {
        // Fixed captions by text ID; the value labels (m_LabelDetailLv, m_LabelDetailExpD and the
        // stat D labels) are written by SetInfo instead.
        UIHelper.SetContent(m_LabelDetailTitle, 5377, true);
        UIHelper.SetContent(m_LabelDetailExpT, 75, true);

        UIHelper.SetContent(m_LabelStatAttT, 701, false);
        UIHelper.SetContent(m_LabelStatMgT, 5378, true);
        UIHelper.SetContent(m_LabelStatDefT, 5385, false);
        UIHelper.SetContent(m_LabelStatExT, 5379, false);
        
        UIHelper.SetContent(m_LabelSkillTitle, 5379, true);
        UIHelper.SetContent(m_LabelSkillLeftTitle, 5380, false);
        UIHelper.SetContent(m_LabelSkillCenterTitle, 5380, true);
        UIHelper.SetContent(m_LabelSkillRightTitle, 5381, false);

        UIHelper.SetContent(m_LabelEquipBtn, 727, true);
        UIHelper.SetContent(m_LabelLiftBtn, 728, false);
        
        UIHelper.SetContent(m_LabelLvGrowthBtn, 5381, true);
        UIHelper.SetContent(m_LabelEvolutionBtn, 5382, false);

        UIHelper.SetContent(m_LabelSellBtn, 726, false);
        UIHelper.SetContent(m_LabelLockBtn, 778, true);
	}

    void Update()
    {
    }
    #endregion MonoBehaviour


    #region Public
    #region SetInfo
    /// <summary>
    /// Private, so other objects can reach it only by message, e.g. SendMessage. A null item logs
    /// and returns, leaving the previously stored item and every label unchanged.
    /// </summary>
    private void SetInfo(_BaseItem baseItem)
    {
        if (baseItem == null)
        {
            SDebug.Log("Error BaseItem Null in SetInfo");
            return;
        }

        m_BaseItem = baseItem;
        
        // The level line is the text of entry 5378 followed by level/max level, e.g. level 7 of 30
        // gives "<text> 7/30". GeneralDefine.m_SB is a shared static builder, so its length is set
        // to 0 before each use.
        TextData textData = FileManager.findTextDataFromId(5378);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0} {1}/{2}", textData.name, m_BaseItem.GetLevel(), m_BaseItem.GetMaxLevel());
        m_LabelDetailLv.text = GeneralDefine.m_SB.ToString();

        float fCurValue = CommonHelper.GetValueForLvUpPet(m_BaseItem.GetLevel(), m_BaseItem.GetAcumExp(), m_BaseItem.GetMaxLevel());
        m_SliderExp.value = fCurValue;

        ulong AccuAssignedNum = 0;
        int TotalItemNum = 0;
        // Both counters are filled through ref and printed as A/B with no spaces, e.g. 120 and 300
        // give "120/300".
        CommonHelper.GetExpValueForLvUpPet(m_BaseItem.GetLevel(), m_BaseItem.GetAcumExp(), ref AccuAssignedNum, ref TotalItemNum);

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", AccuAssignedNum.ToString(), "/", TotalItemNum.ToString());
        m_LabelDetailExpD.text = GeneralDefine.m_SB.ToString();

        // All four stats use the same subtype, grade and level key and are cast to int before
        // display, so a stat of 12.9 shows as 12.
        int petSubType = (int)m_BaseItem.GetItemSubType();
        int petGrade = m_BaseItem.GetGrade();
        int petLevel = m_BaseItem.GetLevel();
        int iMinAttValue = (int)CommonHelper.GetPetStat(EnumDefine.PetStatT.Min, petSubType, petGrade, petLevel);
        int iMagAttValue = (int)CommonHelper.GetPetStat(EnumDefine.PetStatT.MAG, petSubType, petGrade, petLevel);
        int iInnerDefValue = (int)CommonHelper.GetPetStat(EnumDefine.PetStatT.INT, petSubType, petGrade, petLevel);
        int iAddDmgAccu = (int)CommonHelper.GetPetStat(EnumDefine.PetStatT.ADDDMG, petSubType, petGrade, petLevel);

        m_LabelStatAttD.text = iMinAttValue.ToString();
        m_LabelStatMgD.text = iMagAttValue.ToString();
        m_LabelStatDefD.text = iInnerDefValue.ToString();
        m_LabelStatExD.text = iAddDmgAccu.ToString();

        // Skill icons come from the PetData row for subtype and grade, each slot loading its atlas
        // separately from the same bundle. With no row, the four sprites keep whatever an earlier
        // SetInfo set.
        PetData petData = FileManager.findPetData((int)m_BaseItem.GetItemSubType(), m_BaseItem.GetGrade());
        if (petData != null)
        {
            UIAtlas atlas = null;

            atlas = UIHelper.LoadAtlas("UIs/__Basic/", petData.Atlas_Skill1, "BasicUI.unity3d");
            m_SprSkillLeft01.atlas = atlas;
            m_SprSkillLeft01.spriteName = petData.Icon_Skill1;

            atlas = UIHelper.LoadAtlas("UIs/__Basic/", petData.Atlas_Skill2, "BasicUI.unity3d");
            m_SprSkillLeft02.atlas = atlas;
            m_SprSkillLeft02.spriteName = petData.Icon_Skill2;

            atlas = UIHelper.LoadAtlas("UIs/__Basic/", petData.Atlas_Passive, "BasicUI.unity3d");
            m_SprSkillCenter01.atlas = atlas;
            m_SprSkillCenter01.spriteName = petData.Icon_Passive;

            atlas = UIHelper.LoadAtlas("UIs/__Basic/", petData.Atlas_SuperSkill, "BasicUI.unity3d");
            m_SprSkillRight01.atlas = atlas;
            m_SprSkillRight01.spriteName = petData.Icon_SuperSkill;
        }
        
        // A negative slot from FindPetEquiped means the pet isn't equipped for the active job, so
        // Equip shows; any other value shows Lift, so after SetInfo exactly one of the two is
        // visible.
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
        int slot = ItemHelper.FindPetEquiped(jobT, m_BaseItem);
        if (slot < 0)
        {
            m_BtnEquip.gameObject.SetActive(true);
            m_BtnLift.gameObject.SetActive(false);
        }
        else
        {
            m_BtnEquip.gameObject.SetActive(false);
            m_BtnLift.gameObject.SetActive(true);
        }

        // Turns back on everything SetHideActionBtn hides and closes a tooltip left open from the
        // previous pet.
        m_BtnGrowth.gameObject.SetActive(true);
        m_BtnEvolution.gameObject.SetActive(true);
        m_BackImgForRightBtn.SetActive(true);
        m_BtnLock.gameObject.SetActive(true);
        m_BtnSell.gameObject.SetActive(true);

        m_SkillToolTipObj.SetActive(false);
    }

    /// <summary>
    /// Hides all action buttons and the backing image. SetInfo turns them back on, so this only
    /// lasts if it is called after SetInfo.
    /// </summary>
    public void SetHideActionBtn()
    {
        m_BtnEquip.gameObject.SetActive(false);
        m_BtnLift.gameObject.SetActive(false);
        m_BtnGrowth.gameObject.SetActive(false);
        m_BtnEvolution.gameObject.SetActive(false);
        m_BackImgForRightBtn.SetActive(false);
        m_BtnLock.gameObject.SetActive(false);
        m_BtnSell.gameObject.SetActive(false);
    }
    #endregion SetInfo

    #region Button
    public void PushEquipBtn()
    {
        /// <summary> 
        /// 동료 장착하기 버튼을 누르면 장착 UI(면 정보 보기 UI를 닫고) 활성화 하기전에 동료 장착가능하게 세팅해줍니다.
        /// </summary>

		GameObject inven_PetUI = UIHelper.GetInven_PetUI();
        // If the pet inventory UI isn't found nothing happens. Otherwise the popup closes through
        // its parent's PushBackBtn first, then the stored item is handed to SetActiveSelectPetSlot
        // on the inventory.
        if (inven_PetUI != null)
        {
            m_ParentObj.SendMessage("PushBackBtn");

            inven_PetUI.SendMessage("SetActiveSelectPetSlot", m_BaseItem);
        }      
    }
    
    /// <summary>
    /// Applies an unequip result: empties the hero's slot, refreshes the pet inventory and the PET
    /// list of the general inventory, then closes the popup. An unknown job, or a slot below 0 or
    /// past m_PetEquip's length, logs and returns before anything changes.
    /// </summary>
    public void RecvLift(EnumDefine.JobT jobT, int slot)
    {
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
        if(heroInfo == null)
        {
            SDebug.Log("Error RecvEquip jobT : " + jobT);
            return;
        }
        
        if(slot < 0 || slot >= heroInfo.m_PetEquip.Length)
        {
            SDebug.Log("Error RecvEquip slot : " + slot);
            return;
        }

        heroInfo.m_PetEquip[slot] = 0;

        GameObject inven_PetUI = UIHelper.GetInven_PetUI();
        if (inven_PetUI != null)
        {
            inven_PetUI.SetActive(true);
            inven_PetUI.SendMessage("SetInfo");
        }

        GameObject inven_GeneralInvenUI = UIHelper.GetInven_GeneralInvenUI();
        if (inven_GeneralInvenUI != null)
        {
            inven_GeneralInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.PET);
        }

        m_ParentObj.SendMessage("PushBackBtn");
    }

    public void PushLiftBtn()
    {
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

        // In local test mode the parent's RecvLift is called directly, with the pet's uid as the
        // second argument; otherwise the unequip goes to the server by uid.
        if (DebugForTestUI.IsLocalTest())
        {
			Popup_PetInfoUI petInfoUI = m_ParentObj.GetComponent<Popup_PetInfoUI>();
			petInfoUI.RecvLift(jobT, m_BaseItem.GetUid());

        }
        else
        {
			HttpSendHelper.Instance.SendMsg_UnEquipPet(m_BaseItem.GetUid());
        }
    }

    public void PushGrowthBtn()
    {
        // At max level growth is refused: sound 34, OK popup 5409, and m_EffectObj handed to
        // AddHideObjInCommonUI for that popup.
        if (m_BaseItem.GetLevel() >= m_BaseItem.GetMaxLevel())
        {
            SndManager.PlaySnd(34);
            UIHelper.PopupUI_SmallOk(5409);
            UIManager.AddHideObjInCommonUI(UIManager.CommonUI.PopUpSmallOk, m_EffectObj);
            return;
        }
    
        // 레벨업 창 띄우기
        m_ParentObj.SendMessage("PushBackBtn");
      
        // The inventory is looked up by object name here, not through a UIHelper getter; if it
        // isn't found the popup has still closed and sound 33 still plays.
        GameObject inven_GeneralInvenUI = UnityEngine.GameObject.Find("Panel_UI_07_Inventory");

        if (inven_GeneralInvenUI != null)
        {
            inven_GeneralInvenUI.SendMessage("PetLvGrowthAction", m_BaseItem);            
        }
        
        SndManager.PlaySnd(33);
    }

    public void PushEvolutionBtn()
    {       
		// Two checks in order: grade must be below GeneralDefine.m_MaxOpenPetGrade, then level
		// must be at max. E.g. with that limit at 5, a grade-5 pet gets popup 5389 even at max
		// level, and a grade-2 pet at level 29 of 30 gets 5412.
		if (m_BaseItem.GetGrade() >= GeneralDefine.m_MaxOpenPetGrade)
        {
            SndManager.PlaySnd(34);
            UIHelper.PopupUI_SmallOk(5389);
            UIManager.AddHideObjInCommonUI(UIManager.CommonUI.PopUpSmallOk, m_EffectObj);
            return;
        }

        if (m_BaseItem.GetLevel() < m_BaseItem.GetMaxLevel())
        {
            SndManager.PlaySnd(34);
            UIHelper.PopupUI_SmallOk(5412);
            UIManager.AddHideObjInCommonUI(UIManager.CommonUI.PopUpSmallOk, m_EffectObj);
            return;
        }

        // Closes this panel, then reactivates the pet info popup, sends it the same item via
        // SetInfo and after that switches it to the EvolutionInfo view.
        m_ParentObj.SendMessage("PushBackBtn");
        GameObject popup_PetInfoUI = UIHelper.GetPopUpPetInfoUI();
        if (popup_PetInfoUI != null)
        {
            popup_PetInfoUI.SetActive(true);
			popup_PetInfoUI.SendMessage("SetInfo", m_BaseItem);
			popup_PetInfoUI.SendMessage("SetRightViewT", Popup_PetInfoUI.RightViewT.EvolutionInfo);
        }       
    }

    #region ItemSellLock
    /// <summary>
    /// Selling is refused for a pet equipped on the active job (popup 5397) and then for a locked
    /// pet (5398); an item ID absent from the item table returns with no popup.
    /// </summary>
    public void PushSellBtn()
    {
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
        
        int slot = ItemHelper.FindPetEquiped(jobT, m_BaseItem);
        if (slot >= 0)
        {
            SndManager.PlaySnd(34);
            UIHelper.PopupUI_SmallOk(5397);
            UIManager.AddHideObjInCommonUI(UIManager.CommonUI.PopUpSmallOk, m_EffectObj);
            return;
        }

        if (m_BaseItem.GetItemLockInfo())
        {
            SndManager.PlaySnd(34);
            UIHelper.PopupUI_SmallOk(5398);
            UIManager.AddHideObjInCommonUI(UIManager.CommonUI.PopUpSmallOk, m_EffectObj);
            return;
        }

        ItemData itemData = FileManager.findItemFromId(m_BaseItem.GetId(), false);
        if (itemData == null)
        {
            return;
        }

        // The name stays empty if the pet row or its text entry is missing. Sell popup 107
        // receives the name and the table sell price, with CallBackSell_CheckGradeQuality as its
        // callback.
        string name = string.Empty;
        PetData petData = FileManager.findPetData((int)m_BaseItem.GetItemSubType(), m_BaseItem.GetGrade());
        if (petData != null)
        {
            TextData textData = FileManager.findTextDataFromId(petData.Name);
            if(textData != null)
            {
                name = textData.name;
            }
        }

        UIHelper.PopupUI_SmallSell(107, CallBackSell_CheckGradeQuality, null, new object[] { name, itemData.SellPrice });
        UIManager.AddHideObjInCommonUI(UIManager.CommonUI.PopUpSmallSel, m_EffectObj);
    }

    public void CallBackSell_CheckGradeQuality()
    {
        // Grade 3 or more, or a quality value of 2 or more, opens a second popup (5399) before
        // selling; e.g. grade 2 with quality 1 goes straight to CallBackSell_OK.
        if (m_BaseItem.GetGrade() >= 3 || (int)m_BaseItem.GetQuality() >= 2)
        {
            UIHelper.PopupUI_SmallSell(5399, CallBackSell_OK, null, null);
            UIManager.AddHideObjInCommonUI(UIManager.CommonUI.PopUpSmallSel, m_EffectObj);

            // The second popup is given the ITEM_SELL key only if it is active right after being
            // opened.
            GameObject popUpItemSell = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel);
            if (popUpItemSell.activeSelf)
            {
                popUpItemSell.SendMessage("SetKey", PopUpSmallSelUI.KeyT.ITEM_SELL);
            }
        }
        else
        {
            CallBackSell_OK();
        }
    }

    public void CallBackSell_OK()
    {
        // Both branches sell exactly one uid. The local path skips the server and gives the parent
        // a gold total of current gold plus the sell price, e.g. 1000 + 250 = 1250.
        EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupT(m_BaseItem.GetItemType());

        if (DebugForTestUI.IsLocalTest())
        {
            ItemData itemData = FileManager.findItemFromId(m_BaseItem.GetId(), false);
            if (itemData == null)
            {
                return;
            }

            int[] itemUids = new int[1];
            itemUids[0] = m_BaseItem.GetUid();

            Popup_PetInfoUI sellUI = m_ParentObj.GetComponent<Popup_PetInfoUI>();
            sellUI.RecvSellItem(itemGroupT, itemUids, PlayerDataManager.GetGold() + itemData.SellPrice, 0);
        }
        else
        {
            int[] itemUids = new int[1];
            itemUids[0] = m_BaseItem.GetUid();

            HttpSendHelper.Instance.SendMsg_SellItem(itemUids, itemGroupT);
        }
    }

    public void PushItemLock()
    {
        // Requests the opposite of the current lock state: flag 1 when unlocked, 0 when locked.
        // Local test builds a LockItemAns and sends it to the parent as its RecvItemLock answer.
        if (DebugForTestUI.IsLocalTest())
        {
            NetMessages.LockItemAns lockItem = new NetMessages.LockItemAns();
            lockItem.itemid = 0;
            lockItem.lockflag = (m_BaseItem.GetItemLockInfo() ? 0 : 1);

            m_ParentObj.SendMessage("RecvItemLock", lockItem);
        }
        else
        {
            int itemuid = m_BaseItem.GetUid();
            int lockflag = (m_BaseItem.GetItemLockInfo() ? 0 : 1);

            HttpSendHelper.Instance.SendMsg_LockItem(itemuid, lockflag, m_BaseItem.GetItemType());
        }
    }
		#endregion
		#endregion Button
		#region SKILL_BUTTON

		public void PushSkill1Btn()
		{
			// Each skill button shows the shared tooltip with that slot's description ID from the
			// current pet's row; no item, no row, or an ID of 0 or below leaves the tooltip as it
			// was.
			if (m_BaseItem != null)
			{
				PetData petData = FileManager.findPetData((int)m_BaseItem.GetItemSubType(), m_BaseItem.GetGrade());
				if (petData != null && petData.Skill1Desc > 0)
				{
					// 스킬아이콘 툴팁 온오프
					m_SkillToolTipObj.SetActive(true);
					UIHelper.SetContent(m_LabelSkillToolTip, petData.Skill1Desc, false);
				}
			}
		}

		/// <summary>
		/// Same as PushSkill1Btn, using Skill2Desc.
		/// </summary>
		public void PushSkill2Btn()
		{
			if (m_BaseItem != null)
			{
				PetData petData = FileManager.findPetData((int)m_BaseItem.GetItemSubType(), m_BaseItem.GetGrade());
				if (petData != null && petData.Skill2Desc > 0)
				{
					// 스킬아이콘 툴팁 온오프
					m_SkillToolTipObj.SetActive(true);
					UIHelper.SetContent(m_LabelSkillToolTip, petData.Skill2Desc, false);
				}
			}
		}

		/// <summary>
		/// Same pattern for the passive slot, using PassiveDesc.
		/// </summary>
		public void PushPassiveSkillBtn()
		{
			if (m_BaseItem != null)
			{
				PetData petData = FileManager.findPetData((int)m_BaseItem.GetItemSubType(), m_BaseItem.GetGrade());
				if (petData != null && petData.PassiveDesc > 0)
				{
					// 스킬아이콘 툴팁 온오프
					m_SkillToolTipObj.SetActive(true);
					UIHelper.SetContent(m_LabelSkillToolTip, petData.PassiveDesc, false);
				}
			}
		}

		/// <summary>
		/// Same pattern for the super skill slot, using SuperSkillDesc.
		/// </summary>
		public void PushSuperSkillBtn()
		{
			if (m_BaseItem != null)
			{
				PetData petData = FileManager.findPetData((int)m_BaseItem.GetItemSubType(), m_BaseItem.GetGrade());
				if (petData != null && petData.SuperSkillDesc > 0)
				{
					// 스킬아이콘 툴팁 온오프
					m_SkillToolTipObj.SetActive(true);
					UIHelper.SetContent(m_LabelSkillToolTip, petData.SuperSkillDesc, false);
				}
			}
		}

		public void PopSkill_Btn()
		{
			// Besides SetInfo, the only place the tooltip is hidden; the four skill handlers just
			// replace its text.
			m_SkillToolTipObj.SetActive(false);
		}
		#endregion
	#endregion Public
}

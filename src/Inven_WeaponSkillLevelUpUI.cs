/*
 * Runs a lobby screen that raises the skill level of a main parts item. The upgrade uses up a
 * second parts item, an optional stack of material items, and either gold or ruby. Awake links the
 * sibling preview and inventory panels and loads two item slots. SetItemSkill loads the costs and
 * rates for the main item's current skill level, and SetmaterielItem picks the part to consume and
 * swaps the inventory for the preview. The buy buttons check the level cap and currency, then pass
 * through confirmation steps to CallBackSell_OK, whose reply reaches RecvUpgradeSkill and then the
 * Result_Start coroutine. Update keeps the owned material count current.
 */
using System.Collections;
using UnityEngine;

public class Inven_WeaponSkillLevelUpUI : MonoBehaviour
{
    /// <summary>
    /// Passed by ref to both prefab loads in Awake, so the main slot and the material slot share
    /// the same source reference.
    /// </summary>
    GameObject m_StrengthItemSrc;

    public GameObject m_GuidePosMainItem;
    public GameObject m_GuidePosSubItem;
    public GameObject m_NotEnoughUseItemPanel;
    GameObject m_LeftSkillLvUpInfo;

    StrengthItem_UnitUI m_MainItem;			// Main Item(upgrade skill's parts item)
    StrengthItem_UnitUI m_MaterialPartsItem;
    public InvenItem_UnitUI m_MaterialUseItem;

    public UILabel m_LabelTitle;
    public UILabel m_LabelSkillLevelUpDescTitle;
    public UILabel m_LabelSkillLevelUpDesc;
    public UILabel m_LabelMainItem;
    public UILabel m_LabelMaterielItem;
    public UILabel m_LabelMainItemName;
    public UILabel m_LabelMaterielItemSlot;
    public UILabel m_LabelNotEnoughMaterial;

    _BaseItem m_Basemainitem;				// base main item(upgrade skill to parts)
    _BaseItem m_BaseMaterielPartsItem;		// base materiel parts item that will be consumed
    /// <summary>
    /// Display-only scratch item, allocated once in Awake. RefreshMaterialUseItem rewrites its
    /// fields each time, setting the required count as max stack and the owned count as current
    /// stack.
    /// </summary>
    _BaseItem m_BaseMaterialUseItem;
    
    /// <summary>
    /// The costs and rates are filled by SetItemSkill and handed to the preview UI. m_UseRuby is
    /// set by whichever buy button passed, and CallBackSell_OK reads it to choose the currency.
    /// </summary>
    int m_NeedGoldCnt;
    int m_NeedRubyCnt;
    int m_GoldRate;
    int m_RubyRate;
    bool m_UseRuby;

    ItemSkillData m_ItemSkillData;
    ItemSkillUpgradeInfoData m_SkillUpgradeData;

    /// <summary>
    /// The inventory item last marked selected. It is deselected when another material is picked or
    /// when PushBackBtn runs, so only one item shows the selected state.
    /// </summary>
    _BaseItem m_beforeitem;

    /// <summary>
    /// An id of -1 means this skill level needs no material item. Update and SetItemSkill only
    /// refresh the owned count when the id is something else.
    /// </summary>
    int m_MaterialUseItemId;
    int m_MaterialUseItemCnt;
    int m_MaterialUseItemOwnedCnt;

    GameObject m_SkillUpPreviewObj;
    GameObject m_GeneralInventObj;

    /// <summary>
    /// A full-screen panel found in Start. Result_Start keeps it active while the result effect
    /// plays, which blocks all touches.
    /// </summary>
    GameObject m_ForNoInputObj;

    void Awake()
    {
        // UI label init
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelSkillLevelUpDescTitle);
        UIHelper.ResetUILabelContent(m_LabelSkillLevelUpDesc);
        UIHelper.ResetUILabelContent(m_LabelMainItem);
        UIHelper.ResetUILabelContent(m_LabelMaterielItem);
        UIHelper.ResetUILabelContent(m_LabelMainItemName);
        UIHelper.ResetUILabelContent(m_LabelMaterielItemSlot);
        UIHelper.ResetUILabelContent(m_LabelNotEnoughMaterial);

        // Each failed lookup below logs and returns, so later steps are skipped: slot loading,
        // material item allocation and panel setup.
        LobbyScene lobbyScene = null;
        GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
        if (lobbySceneObj == null)
        {
            SDebug.Log("Error : Not Found _LobbyScene");
            return;
        }

        lobbyScene = lobbySceneObj.GetComponent<LobbyScene>();

        // init skill level up preview ui
        m_SkillUpPreviewObj = lobbyScene.GetInven_ItemSkillUpPreviewUI();
        if (m_SkillUpPreviewObj == null)
        {
            SDebug.Log("Not Found SkillUpPreviewUIObj.");
            return;
        }
        // The screen starts in browsing mode: the preview is hidden and the general inventory is
        // shown until SetmaterielItem picks a material.
        m_SkillUpPreviewObj.SetActive(false);

        // init general invest ui
        m_GeneralInventObj = lobbyScene.GetInven_GeneralInvenUI();
        if (m_GeneralInventObj == null)
        {
            SDebug.Log("Not Found GeneralInventObj.");
            return;
        }
        m_GeneralInventObj.SetActive(true);


        // init main item
        GameObject invenUI = null;
        UIHelper.LoadPrefabUIEx(m_GuidePosMainItem.transform, ref m_StrengthItemSrc, ref invenUI,
                                    "UIs/__Basic/", "PF_Strength_Item",
                                    "BasicUI.unity3d", true);
        if (invenUI != null)
        {
            m_MainItem = invenUI.GetComponent<StrengthItem_UnitUI>();
        }


        // init materiel item
        invenUI = null;
        UIHelper.LoadPrefabUIEx(m_GuidePosSubItem.transform, ref m_StrengthItemSrc, ref invenUI, 
                                "UIs/__Basic/", "PF_Strength_Item",
                                "BasicUI.unity3d", true);
        if (invenUI != null)
        {
            m_MaterialPartsItem = invenUI.GetComponent<StrengthItem_UnitUI>();
        }


        m_BaseMaterialUseItem = new _BaseItem();
        m_BaseMaterialUseItem.ClearInfo();

        // Only the material slot gets this tooltip type; the main slot keeps its default.
        m_MaterialPartsItem.m_Buttonsc.SetTooltipInfoT(EnumDefine.TooltipInfoT.TRAIN_MATERIAL);

        // Starts visible and stays so until RefreshMaterialUseItem finds the owned count at or
        // above the required count.
        m_NotEnoughUseItemPanel.SetActive(true);
    }

	void OnDestroy () 
	{
        // Drops every reference at teardown so destroyed UI objects are not held through this
        // component.
        m_StrengthItemSrc = null;
        m_GuidePosMainItem = null;
        m_GuidePosSubItem = null;
        m_NotEnoughUseItemPanel = null;
        m_LeftSkillLvUpInfo = null;
        m_MainItem = null;
        m_MaterialPartsItem = null;

        m_MaterialUseItem = null;

        m_LabelTitle = null;
        m_LabelSkillLevelUpDescTitle = null;
        m_LabelSkillLevelUpDesc = null;
        m_LabelMainItem = null;
        m_LabelMaterielItem = null;
        m_LabelMainItemName = null;
        m_LabelMaterielItemSlot = null;
        m_LabelNotEnoughMaterial = null;

        m_Basemainitem = null;
        m_BaseMaterielPartsItem = null;

        m_ItemSkillData = null;
        m_SkillUpgradeData = null;

        m_beforeitem = null;

        m_SkillUpPreviewObj = null;
        m_GeneralInventObj = null;
        m_BaseMaterialUseItem = null;

        m_ForNoInputObj = null;
    }

	void Start () 
	{
        UIHelper.SetContent(m_LabelTitle, 5001);
        UIHelper.SetContent(m_LabelMainItem, 720);
        UIHelper.SetContent(m_LabelMaterielItem, 720, true);
        UIHelper.SetContent(m_LabelMaterielItemSlot, 722);
        UIHelper.SetContent(m_LabelSkillLevelUpDescTitle, 5527);
        UIHelper.SetContent(m_LabelSkillLevelUpDesc, 5527, true);

        // Needs a "UI Root/Camera" object with a "_Panel_ForNoInput" child to already exist when
        // Start runs. Result_Start then toggles it.
        m_ForNoInputObj = GameObject.Find("UI Root/Camera").transform.FindChild("_Panel_ForNoInput").gameObject;
	}
    
    void OnEnable()
    {
        // Registers PushBackBtn on this object as the back-button handler each time the screen is
        // shown.
        UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");

        // When SetmaterielItem receives the item already held, it takes its toggle-off branch. So
        // re-enabling the screen with a material still chosen deselects it, empties the slot and
        // returns to the inventory view.
        if (m_BaseMaterielPartsItem != null)
        {
            SetmaterielItem(m_BaseMaterielPartsItem);
        }
    }

    /// <summary>
    /// Assigns the atlas and icon from the item's reference data. If no reference data is found,
    /// the sprite is left unchanged.
    /// </summary>
    void SetItemSkillSprite(_BaseItem item, UISprite sprite)
    {
        ItemRefData ItemRef = FileManager.findItemRefFromId(item.GetRefID());

        if (ItemRef != null)
        {
            UIAtlas TempAtlas = UIHelper.LoadAtlas("UIs/__Basic/", ItemRef.Atlas, "BasicUI.unity3d");

            sprite.atlas = TempAtlas;
            sprite.spriteName = ItemRef.Icon;
        }
    }

    /// <summary>
    /// Leaves the screen. It clears the chosen material and pops the back entry, restores the
    /// character info panel, and refreshes the shown character if the main item is equipped or is a
    /// sub part. It then returns the inventory to the list that matches the character info tab, and
    /// finally hides both the preview and itself.
    /// </summary>
    public void PushBackBtn()
    {
        m_MaterialPartsItem.SetEmpty();
        m_BaseMaterielPartsItem = null;

        UIHelper.BackRemove();

        if (m_beforeitem != null)
            m_beforeitem.SetItemSelected(false);

        GameObject CharInfoObj = UIHelper.GetInven_CharInfoUI();
        // Stays None when the character info panel is missing, which sends the inventory to the
        // GENERAL list below.
        Inven_CharInfoUI.EquipT equipT = Inven_CharInfoUI.EquipT.None;

        if (CharInfoObj != null)
        {
            CharInfoObj.SetActive(true);
            Inven_CharInfoUI invenCharInfo = CharInfoObj.GetComponent<Inven_CharInfoUI>();
            equipT = invenCharInfo.GetCurEquipT();
        }

        EnumDefine.JobT eJobT = PlayerDataManager.GetActiveJobT();
        EnumDefine.ChEquipT eChEquipT = ItemHelper.FindEquiped(eJobT, m_Basemainitem);

        if (eChEquipT != EnumDefine.ChEquipT.None)
        {
            if (CharInfoObj != null)
            {
                // update part info
                CharInfoObj.SendMessage("SetInfoEquipedParts", eChEquipT);
            }

            // update show character
            Inven_CharInfoUI.ReserveUpdateCharInfo();
            WaitRoom_SingleUI.ReserveUpdateCharInfo();
        }

        // Runs separately from the equipped check above, so an item matching both reserves the
        // character refresh twice.
        if (ItemHelper.IsSubParts(eJobT, m_Basemainitem) == true)
        {
            // update show character
            Inven_CharInfoUI.ReserveUpdateCharInfo();
            WaitRoom_SingleUI.ReserveUpdateCharInfo();
        }

        m_GeneralInventObj.SetActive(true);

        // Only the SUB tab returns to the SUBPARTS list; every other tab, including None, returns
        // to GENERAL.
        if (equipT == Inven_CharInfoUI.EquipT.SUB)
        {
            GameObject genInvenUI = UIHelper.GetInven_GeneralInvenUI();
            genInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.SUBPARTS);
            genInvenUI.SendMessage("PushInvenT_PARTS");
        }
        else
        {
            GameObject genInvenUI = UIHelper.GetInven_GeneralInvenUI();
            genInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.GENERAL);
            genInvenUI.SendMessage("PushInvenT_PARTS");
        }

        m_SkillUpPreviewObj.SetActive(false);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the main item and its name label, looks up the skill data and the upgrade data for the
    /// item's current skill level, then derives material needs, costs and success rates from them.
    /// It returns early, leaving the previous costs in place, when no upgrade data exists for that
    /// level.
    /// </summary>
    void SetItemSkill(_BaseItem item)
    {
        m_Basemainitem = item;
        m_MainItem.SetInfo(item);

        ItemRefData ItemRef = FileManager.findItemRefFromId(item.GetRefID());
        if (ItemRef == null)
        {
            SDebug.Log("Not Found item Ref Data. RefID :  " + item.GetRefID());
            m_LabelMainItemName.text = string.Empty;
        }
        else
        {
            m_LabelMainItemName.text = ItemRef.Name;
            m_LabelMainItemName.color = UIHelper.GetGradeColor(item.GetGrade());
        }

        m_ItemSkillData = FileManager.findItemSkillFromId(item.GetItemSkillType());
        m_SkillUpgradeData = FileManager.findItemSkillUpgradeInfoFromeId(m_ItemSkillData.ID, item.GetItemSkillLevel());

        if (m_ItemSkillData == null)
        {
            SDebug.Log("Not Found item Skill Data. ItemSkillType :  " + item.GetItemSkillType());
        }

        if (m_SkillUpgradeData == null)
        {
            SDebug.Log("Not Found item Skill Upgrade Data. ItemSkillId :  " + m_ItemSkillData.ID + ", ItemSkillLv : " + item.GetItemSkillLevel());
            return;
        }

        m_MaterialUseItemId = m_SkillUpgradeData.MaterialItemId;
        m_MaterialUseItemCnt = m_SkillUpgradeData.MaterialItemCnt;

        // When the id is -1, the owned count keeps whatever value it had before.
        if (m_MaterialUseItemId != -1)
        {
            m_MaterialUseItemOwnedCnt = PlayerDataManager.GetItemNum(m_MaterialUseItemId);
        }
        
        RefreshMaterialUseItem();

        // The base price is multiplied by the fee for the item's grade and floored. For example, a
        // price of 333 with a fee of 1.5 gives 499.5, stored as 499.
        m_NeedGoldCnt = (int)Mathf.Floor(m_SkillUpgradeData.Gold_Price * FileManager.findAdditionalfeeInfoFromGrade(item.GetGrade()).gold);
        m_NeedRubyCnt = (int)Mathf.Floor(m_SkillUpgradeData.Ruby_Price * FileManager.findAdditionalfeeInfoFromGrade(item.GetGrade()).ruby);
        m_GoldRate = (int)m_SkillUpgradeData.Gold_Prob;
        m_RubyRate = (int)m_SkillUpgradeData.Ruby_Prob;
        // Clears any earlier ruby choice, so a new main item or level starts on gold until a buy
        // button sets it.
        m_UseRuby = false;
    }

    /// <summary>
    /// Handles three cases. Picking the main item opens its info popup with no buttons. Picking the
    /// material already held deselects it and empties the slot. Any other item becomes the material
    /// and switches to the preview.
    /// </summary>
    void SetmaterielItem(_BaseItem item)
    {
        if (item == m_Basemainitem)
        {
            GameObject popUpItemUIObj = null;
            popUpItemUIObj = UIHelper.GetPopUpItemUI();
            popUpItemUIObj.SetActive(true);

            // semd messege to popup item ui
            popUpItemUIObj.SendMessage("ShowItem", item);
            popUpItemUIObj.SendMessage("ShowUIButton", false);
            return;
        }

        if (item == m_BaseMaterielPartsItem)
        {
            item.SetItemSelected(false);
            SetEmptyMaterielItem();
            return;
        }

        if (m_beforeitem != null)
            m_beforeitem.SetItemSelected(false);

        // set old items
        m_beforeitem = item;
        item.SetItemSelected(true);

        m_BaseMaterielPartsItem = item;
        m_MaterialPartsItem.SetInfo(item);

        m_GeneralInventObj.SetActive(false);

        m_SkillUpPreviewObj.SetActive(true);

        Inven_WeaponSkillLevelUpPreviewUI script = m_SkillUpPreviewObj.GetComponent<Inven_WeaponSkillLevelUpPreviewUI>();

        // The preview uses the rates and costs that SetItemSkill computed, so SetItemSkill must
        // have run for this main item first.
        script.SetInfo(m_Basemainitem, m_GoldRate, m_NeedGoldCnt, m_RubyRate, m_NeedRubyCnt);
    }

    /// <summary>
    /// The level cap grows with limit breaks when they are enabled. For example, a base max of 5, 2
    /// levels per break and 3 breaks give a cap of 11; with limit breaks off the cap stays 5.
    /// </summary>
    public void PushBuyfromGoldBtn()
    {
        // 스킬 최대 업글이면 업그레이드 안됨.
        int itemskillMaxLv = GeneralDefine.m_UseLimitBreak ? GeneralDefine.m_ItemSkillMax + (GeneralDefine.m_ItemSkillMaxLvPerLB * m_Basemainitem.GetLimitBreakCnt()) : GeneralDefine.m_ItemSkillMax;
        if (m_Basemainitem.GetItemSkillLevel() >= itemskillMaxLv)
        {
            UIHelper.PopupUI_SmallOk(5035);
            return;
        }

        // With enough gold the flow continues on gold. Otherwise the player gets either a popup
        // that can open the gold shop tab or a plain notice, depending on m_bUseGoldShop.
        if (PlayerDataManager.GetGold() >= m_NeedGoldCnt)
        {
            m_UseRuby = false;
            CallBackSell_CheckGradeQuality();
        }
        else
        {
            if (GeneralDefine.m_bUseGoldShop == true)
                UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopGoldTabFuncInLobby, 268, false, 896, false, 84, false, null);
            else
                UIHelper.PopupUI_SmallOk(636);
        }
    }

    public void PushBuyfromRubyBtn()
    {
        // Returns without any popup once the level reaches the base m_ItemSkillMax, whatever the
        // limit-break count is.
        if (m_Basemainitem.GetItemSkillLevel() >= GeneralDefine.m_ItemSkillMax)
        {
            return;
        }

        // 스킬 최대 업글이면 업그레이드 안됨.
        int itemskillMaxLv = GeneralDefine.m_UseLimitBreak ? GeneralDefine.m_ItemSkillMax + GeneralDefine.m_ItemSkillMaxLvPerLB * m_Basemainitem.GetLimitBreakCnt() : GeneralDefine.m_ItemSkillMax;
        if (m_Basemainitem.GetItemSkillLevel() >= itemskillMaxLv)
        {
            UIHelper.PopupUI_SmallOk(5035);
            return;
        }

        // A ruby shortfall always offers the ruby shop tab; there is no plain-notice variant as on
        // the gold path.
        if (PlayerDataManager.GetRuby() >= m_NeedRubyCnt)
        {
            m_UseRuby = true;
            CallBackSell_CheckGradeQuality();
        }
        else
        {
            UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269, false, null);
        }
    }

    /// <summary>
    /// Refuses to continue without a chosen material. A material with runes equipped, grade 3 or
    /// above, or quality value 2 or above first asks for confirmation, with CheckMaterialUseItem as
    /// the confirm callback. Other materials go straight on.
    /// </summary>
    public void CallBackSell_CheckGradeQuality()
    {
        if (m_BaseMaterielPartsItem == null)
        {
            UIHelper.PopupUI_SmallOk(5036);
            return;
        }

        // 장착중인 룬이 있거나 등급 혹은 퀄리티 체크
        if (m_BaseMaterielPartsItem.GetNumEquipedRune() > 0 || m_BaseMaterielPartsItem.GetGrade() >= 3 || (int)m_BaseMaterielPartsItem.GetQuality() >= 2)
            UIHelper.PopupUI_SmallSell(806, CheckMaterialUseItem);
        else
            CheckMaterialUseItem();
    }

    /// <summary>
    /// Stops with a popup naming the material and the shortfall when too few are owned. For
    /// example, needing 5 and owning 2 reports 3. With no material needed (id -1), it goes straight
    /// to the request.
    /// </summary>
    public void CheckMaterialUseItem()
    {
        if (m_MaterialUseItemId != -1)
        {
            if (m_MaterialUseItemOwnedCnt < m_MaterialUseItemCnt)
            {
                // Resets the shared StringBuilder before reuse, so text left by other users of the
                // buffer is not carried in.
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0}", FileManager.findItemRefFromId(FileManager.findItemFromId(m_MaterialUseItemId).Ref).Name);
                UIHelper.PopupUI_SmallOk(5534, null, GeneralDefine.m_SB.ToString(), m_MaterialUseItemCnt - m_MaterialUseItemOwnedCnt);
                return;
            }
        }
        CallBackSell_OK();
    }


    /// <summary>
    /// In local test mode this builds a successful reply itself. The reply deducts the chosen
    /// currency, raises the skill level by one and is passed directly to RecvUpgradeSkill.
    /// Otherwise it sends the main and material uids, the material item id and count, and 1 for
    /// ruby or 0 for gold.
    /// </summary>
    public void CallBackSell_OK()
    {
        if(DebugForTestUI.IsLocalTest())
        {
            NetMessages.ItemSkillLevelUpAns ansCommon = new NetMessages.ItemSkillLevelUpAns();

            ansCommon.result = 1;
            ansCommon.siid = m_Basemainitem.GetUid();
            ansCommon.diid = m_BaseMaterielPartsItem.GetUid();
            if (m_UseRuby == true)
            {
                ansCommon.ruby = PlayerDataManager.GetRuby() - m_NeedRubyCnt;
                ansCommon.gold = PlayerDataManager.GetGold();
            }
            else
            {
                ansCommon.ruby = PlayerDataManager.GetRuby();
                ansCommon.gold = PlayerDataManager.GetGold() - m_NeedGoldCnt;
            }

            ansCommon.skc = m_Basemainitem.GetItemSkillType();
            ansCommon.skl = m_Basemainitem.GetItemSkillLevel() + 1;

            RecvUpgradeSkill(ansCommon);
        }
        else
            HttpSendHelper.Instance.SendMsg_ItemSkillLevelUpReq(m_Basemainitem.GetUid(), m_BaseMaterielPartsItem.GetUid(), m_MaterialUseItemId, m_MaterialUseItemCnt, (m_UseRuby == true) ? 1 : 0);
    }

    /// <summary>
    /// Does not touch the item's selected flag; callers that need it deselected do that first.
    /// </summary>
    void SetEmptyMaterielItem()
    {
        m_MaterialPartsItem.SetEmpty();
        m_BaseMaterielPartsItem = null;

        m_SkillUpPreviewObj.SetActive(false);

        m_GeneralInventObj.SetActive(true);
    }
    
    /// <summary>
    /// Rebuilds the material slot from the item table entry. With 2 owned of 5 needed, the slot
    /// shows a stack of 2 out of 5 and the shortage panel stays visible. An id with no table entry,
    /// such as -1, gets a cleared item and shows the panel with different label content.
    /// </summary>
    void RefreshMaterialUseItem()
    {
        m_MaterialUseItem.SetEmpty();

        ItemData itemData = FileManager.findItemFromId(m_MaterialUseItemId);
        if (itemData != null)
        {
            m_BaseMaterialUseItem.SetId(itemData.ID);
            m_BaseMaterialUseItem.SetRefID(itemData.Ref);

            m_BaseMaterialUseItem.SetItemType((EnumDefine.ItemT)itemData.Type);
            m_BaseMaterialUseItem.SetItemSubType(itemData.SubType);
            m_BaseMaterialUseItem.SetGrade(itemData.Grade);
            m_BaseMaterialUseItem.SetQuality((EnumDefine.QualityT)itemData.Quality);
            m_BaseMaterialUseItem.SetMaxStackCount(m_MaterialUseItemCnt);
            m_BaseMaterialUseItem.SetStackCount(m_MaterialUseItemOwnedCnt);

            m_MaterialUseItem.SetInfo(m_BaseMaterialUseItem);

            if (m_MaterialUseItemOwnedCnt >= m_MaterialUseItemCnt)
            {
                m_LabelNotEnoughMaterial.text = string.Empty;
                m_NotEnoughUseItemPanel.SetActive(false);
            }
            else
            {
                UIHelper.SetContent(m_LabelNotEnoughMaterial, 5531);
                m_NotEnoughUseItemPanel.SetActive(true);
            }
        }
        else
        {
            
            m_BaseMaterialUseItem.ClearInfo();

            m_MaterialUseItem.SetInfo(m_BaseMaterialUseItem);

            UIHelper.SetContent(m_LabelNotEnoughMaterial, 5531, true);

            m_NotEnoughUseItemPanel.SetActive(true);
        }

        // The material slot is display-only and cannot be pressed.
        m_MaterialUseItem.SetPushPossible(false);
    }

    /// <summary>
    /// Blocks input, plays the level-up effect and waits five seconds. It then shows the result
    /// popup on success or a message on failure, and re-reads costs for the new level before
    /// allowing input again.
    /// </summary>
    IEnumerator Result_Start(_BaseItem resultItem, bool Sucsess)
    {
        //전체 터치 방지
        m_ForNoInputObj.SetActive(true);
        UIHelper.ShowWeaponSkillLevelUpEff(resultItem, Sucsess);

        yield return new WaitForSeconds(5.0f);

        if (Sucsess == true)
        {
            GameObject popUpPartsResultUI = null;
            GameObject findGameObj = GameObject.Find("_LobbyScene");
            Popup_PartsResultUI popUpPartsResultUIScript = null;

            if (findGameObj != null)
            {
                LobbyScene lobbyScene = findGameObj.GetComponent<LobbyScene>();
                if (lobbyScene != null)
                {
                    popUpPartsResultUI = lobbyScene.GetPopUpPartsResultUI();
                    if (popUpPartsResultUI != null)
                    {
                        popUpPartsResultUI.SetActive(true);	// 연결이 끊어진 경우 Active 를 false 해주기 때문에 인벤UI에서 결과ui를 보이게 할 수 있도록 액티브 true 요청.

                        popUpPartsResultUIScript = popUpPartsResultUI.GetComponent<Popup_PartsResultUI>();
                        if (popUpPartsResultUIScript != null)
                        {
                            popUpPartsResultUIScript.SetResultT(Popup_PartsResultUI.ResultT.BYPARTS_SKILL_UPGRADE);
                            popUpPartsResultUIScript.SetSingleItem(resultItem, false);
                            popUpPartsResultUIScript.ShowDCPrice(false);
                        }
                    }
                }
            }

            // 스킬 최대 업글이면 파츠 강화뷰로 이동
            int itemskillMaxLv = GeneralDefine.m_UseLimitBreak ? GeneralDefine.m_ItemSkillMax + GeneralDefine.m_ItemSkillMaxLvPerLB * m_Basemainitem.GetLimitBreakCnt() : GeneralDefine.m_ItemSkillMax;
            // Reaching the cap leaves the screen through PushBackBtn. The rest of this coroutine
            // still runs in the same frame because no yield comes before it, so input is still
            // re-enabled.
            if (resultItem.GetItemSkillLevel() >= itemskillMaxLv)
            {
                PushBackBtn();
            }
        }
        else
        {
            UIHelper.PopupUI_SmallOk(5034);
        }

        // Reloads the skill and upgrade data from m_Basemainitem's current level, so the next
        // attempt uses the new costs and rates.
        SetItemSkill(m_Basemainitem);

        //전체 터치 허용
        m_ForNoInputObj.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Records the mission progress and applies the currency totals from the reply before looking
    /// up the upgraded part by its uid. If that part is not found, nothing else changes.
    /// </summary>
    public void RecvUpgradeSkill(NetMessages.ItemSkillLevelUpAns ansdata /*  SC_ITEMSKILLLEVELUP_*/)
    {
        PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.PARTS_SKILLUPGRADE, 1);

        PlayerDataManager.SetRuby(ansdata.ruby);
        PlayerDataManager.SetGold(ansdata.gold);
        _BaseItem itemdata;
        itemdata = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, ansdata.siid);

        if (itemdata != null)
        {
            itemdata.SetItemSkillType(ansdata.skc);
            itemdata.SetItemSkillLevel(ansdata.skl);
            itemdata.SetLastInfo(true);

            // The consumed part is removed from the player's parts by uid, and the material slot
            // and the preview are cleared along with it.
            ItemHelper.RemoveItem(EnumDefine.ItemGroupT.Parts, ansdata.diid);
            SetEmptyMaterielItem();

            // Only a server reply updates the material stack; the locally built reply never sets
            // ditem.
            if (DebugForTestUI.IsLocalTest() == false)
            {
                if (ansdata.ditem != null)
                {
                    ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Min, ansdata.ditem);
                }
            }

            GameObject partsInvenUI = UIHelper.GetInven_GeneralInvenUI();
            if (partsInvenUI != null)
            {
                partsInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.TRAIN);
            }
            m_SkillUpPreviewObj.SetActive(false);

            m_GeneralInventObj.SetActive(true);

            // A result of 1 is treated as success; any other value plays the failure path.
            if (ansdata.result == 1)
            {
                StartCoroutine(Result_Start(itemdata, true));
            }
            else
            {
                StartCoroutine(Result_Start(itemdata, false));
            }
        }
    }

    /// <summary>
    /// Polls the owned material count every frame and rebuilds the material slot when it changes,
    /// for example after more material is obtained while the screen is open.
    /// </summary>
    void Update()
    {
        if (m_MaterialUseItemId != -1 && m_MaterialUseItemOwnedCnt != PlayerDataManager.GetItemNum(m_MaterialUseItemId))
        {
            m_MaterialUseItemOwnedCnt = PlayerDataManager.GetItemNum(m_MaterialUseItemId);
            RefreshMaterialUseItem();
        }
    }
};

/*
 * Drives the shop's gacha screen: a row of category tabs above a scrolling grid of shop entries,
 * plus the handling of purchase results. Awake and Start set up the labels and call Init, which
 * opens the rare-parts tab. Each tab button calls ChangeTab to swap tab visuals and m_CurTabType,
 * then SetInfo to rebuild the grid from FileManager's shop rows for that category. RecvBuy applies
 * the server's new balances, then hands the drawn items to a parts, pet or costume result popup
 * and loads the gacha stage. PushCloseBtn hides the screen and restores the object stored by
 * SetBackupObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaUI : MonoBehaviour
{
    private enum RubyT
    {
        Present,
        Mine,
        None,
    }

    public enum ShopT
    {
        InGame,
        OutGame,
    }

    private bool m_bInit = false;

    /// <summary>
    /// Screen to reactivate when this one closes; set through SetBackupObj and cleared after
    /// PushCloseBtn uses it.
    /// </summary>
    private GameObject m_BackupObj = null;
    /// <summary>
    /// Starts as None so the first ChangeTab call from Init is never skipped by its same-tab check.
    /// </summary>
    private EnumDefine.ShopCategoryT m_CurTabType = EnumDefine.ShopCategoryT.None;

    // Ref
    public UILabel m_LabelTitle;
    public UILabel m_LabelTitleS; // Shadow
    public UILabel m_LabelBack;
    public UILabel m_LabelTabRareParts;
    public UILabel m_LabelTabAvata;
    public UILabel m_LabelTabNormalParts;
    public UILabel m_LabelTabRuby;
    public UILabel m_LabelTabCollaboGacha;
    public UILabel m_LabelTransactionBtn;

    public GameObject Item;
    public GameObject m_GridObj;
    public UIGrid m_GridScript;
    public GameObject m_ScrollViewObj;
    public UIScrollView m_ScrollView;

    /// <summary>
    /// m_TabType, m_TabActive and m_TabDeactive are parallel arrays read with one index, so they
    /// must have the same length and order; each tab has one object for its selected look and one
    /// for its unselected look.
    /// </summary>
    public EnumDefine.ShopCategoryT[] m_TabType;
    public GameObject[] m_TabActive;
    public GameObject[] m_TabDeactive;
    public GameObject m_PopupRareGacha;
    public GameObject m_TransactionBtnObj;

    /// <summary>
    /// Shop ID passed in through RecvShopIDForBuy.
    /// </summary>
    private int m_BuyShopID = 0;
    /// <summary>
    /// Number of grid children that SetInfo filled for the current tab; the tab buttons read it to
    /// decide whether to scroll.
    /// </summary>
    private int m_UnitCount = 0;

    /// <summary>
    /// Layer captured in Awake, so MovePosIn and OnEnable can undo the hide layer set by
    /// MovePosOut.
    /// </summary>
    int m_BackupShopLayer = 0;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelTitleS);
        UIHelper.ResetUILabelContent(m_LabelBack);
        UIHelper.ResetUILabelContent(m_LabelTabRareParts);
        UIHelper.ResetUILabelContent(m_LabelTabAvata);
        UIHelper.ResetUILabelContent(m_LabelTabNormalParts);
        UIHelper.ResetUILabelContent(m_LabelTabRuby);
        UIHelper.ResetUILabelContent(m_LabelTabCollaboGacha);
        UIHelper.ResetUILabelContent(m_LabelTransactionBtn);

        // Profiling started here is closed at the end of Start, so it measures setup from Awake
        // through Init.
        TimeManager.Profile_Start("GachaStart");
        m_BackupShopLayer = this.gameObject.layer;

        // With the costume shop turned off, both looks of the costume tab are hidden so neither
        // one ever shows.
        for (int i = 0; i < m_TabType.Length; i++)
        {
            if (GeneralDefine.m_bCostumeShop == false
                && m_TabType[i] == EnumDefine.ShopCategoryT.COSTUME)
            {
                m_TabActive[i].SetActive(false);
                m_TabDeactive[i].SetActive(false);
            }
        }
    }
    void OnEnable()
    {
        // Restores the saved layer in case MovePosOut moved the screen to the hide layer before it
        // was disabled.
        UIHelper.SetLayer(this.gameObject, m_BackupShopLayer);
		m_ScrollView.ResetPosition();

        // If the common base UI is showing, it is told to run its PushBackBtn handler when this
        // screen opens.
        GameObject shopui = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
        if (shopui != null && shopui.activeSelf == true)
        {
            shopui.SendMessage("PushBackBtn");
        }
    }
    public void OpenUI()
    {
        // Registers PushCloseBtn on this object as the back-button handler.
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
    }
    void OnDisable()
    {
        // Closes the rare gacha popup so it is not left open while the screen is hidden.
        if (m_PopupRareGacha.activeSelf == true)
            m_PopupRareGacha.SetActive(false);
    }
    void OnDestroy()
    {
        m_PopupRareGacha = null;
        m_BackupObj = null;
        m_LabelTitle = null;
        m_LabelTitleS = null;
        m_LabelBack = null;
        m_LabelTabRareParts = null;
        m_LabelTabAvata = null;
        m_LabelTabNormalParts = null;
        m_LabelTabRuby = null;
        m_LabelTabCollaboGacha = null;
        m_LabelTransactionBtn = null;
        Item = null;
        m_GridObj = null;
        m_GridScript = null;
        m_ScrollViewObj = null;
        m_ScrollView = null;
        m_TabType = null;
        // Clears each element before dropping the array reference.
        for (int i = 0; i < m_TabActive.Length; i++)
        {
            m_TabActive[i] = null;
        }
        m_TabActive = null;
        for (int i = 0; i < m_TabDeactive.Length; i++)
        {
            m_TabDeactive[i] = null;
        }
        m_TabDeactive = null;
        m_TransactionBtnObj = null;
    }

    ///////////////////////////////////////////////////////////////////////////

    void Start()
    {
        if (m_TransactionBtnObj != null)
        {
            m_TransactionBtnObj.SetActive(false);
        }

        // The bool argument picks one of two texts per ID, so pairs such as the title and back
        // labels share an ID but get different strings.
        UIHelper.SetContent(m_LabelTitle, 891, true);
        UIHelper.SetContent(m_LabelTitleS, 891, true);          // Shadow
        UIHelper.SetContent(m_LabelBack, 891, false);
        UIHelper.SetContent(m_LabelTabRareParts, 892, false);
        UIHelper.SetContent(m_LabelTabAvata, 892, true);
        UIHelper.SetContent(m_LabelTabNormalParts, 893, false);
        UIHelper.SetContent(m_LabelTabRuby, 893, true);
        UIHelper.SetContent(m_LabelTabCollaboGacha, 5419, true);
        UIHelper.SetContent(m_LabelTransactionBtn, 899, false);
           

        // Hides the avatar tab label when the costume shop is off, matching the tab objects hidden
        // in Awake.
        if (GeneralDefine.m_bCostumeShop == false)
            m_LabelTabAvata.gameObject.SetActive(false);
        Init();
        TimeManager.Profile_End("GachaStart");
    }
    public void MovePosOut()
    {
        // Hides the screen by moving it to the hide layer rather than deactivating it, so its
        // state and grid stay as they are.
        UIHelper.SetLayer(this.gameObject, GeneralDefine.m_UIHideLayer);
    }
    public void MovePosIn()
    {
        UIHelper.SetLayer(this.gameObject, m_BackupShopLayer);
    }
    void Init()
    {
        // Guarded so the default tab is set only once; a tab button pressed before Start sets
        // m_bInit, so its choice is kept.
        if (m_bInit == false)
        {
            m_bInit = true;
            ChangeTab(EnumDefine.ShopCategoryT.RAREPARTS);
            SetInfo();
        }
    }

    public void SetBackupObj(GameObject backupObj)
    {
        m_BackupObj = backupObj;
    }

    public void SetNullBackupObj()
    {
        m_BackupObj = null;
    }

    void SetRareGacha(ShopData sdata)
    {
        // Activates the popup before sending the data, because Unity's SendMessage does not reach
        // inactive objects.
        m_PopupRareGacha.SetActive(true);
        m_PopupRareGacha.SendMessage("SetShopData", sdata);
    }

    void SetInfo()
    {
        // Reset first, so an early return on a missing grid leaves the count at zero.
        m_UnitCount = 0;
        if (m_GridObj == null) { return; }

        int _countUI = 0;

        // First pass: counts the rows of the current category whose season event is None or
        // currently running, to size the grid.
        List<ShopData> sdataList = FileManager.GetShopDataList();
        for (int i = 0; i < sdataList.Count; i++)
        {
            if (sdataList[i].CategoryT != m_CurTabType) { continue; }
            if (sdataList[i].SeasonEventT != EnumDefine.SeasonEventT.None
                && PlayerDataManager.IsOnSeasonEvent(sdataList[i].SeasonEventT) == false)
            {
                continue;
            }
            ++_countUI;
        }
        // '노말 파츠 뽑기' 때문에
        if (m_CurTabType == EnumDefine.ShopCategoryT.NORMALPARTS)
            ++_countUI;
        // Makes the grid hold _countUI children built from Item; the second pass fills them in
        // order by index.
        UIHelper.MakeGridNum(m_GridObj, _countUI, Item, false);

        for (int i = 0; i < sdataList.Count; i++)
        {
            if (sdataList[i].CategoryT != m_CurTabType) { continue; }
            // Ten-pull, costume-package and PET_10 rows get no slot of their own.
            if (sdataList[i].ProductT == EnumDefine.ShopProductT.PREMIUM_DEF10) { continue; }
            if (sdataList[i].ProductT == EnumDefine.ShopProductT.PREMIUM_WP10) { continue; }
            if (sdataList[i].ProductT == EnumDefine.ShopProductT.PREMIUM_ACC10) { continue; }
            if (sdataList[i].ProductT == EnumDefine.ShopProductT.COLLABOGACHA10) { continue; }
            if (sdataList[i].ProductT == EnumDefine.ShopProductT.COSTUME_PACKAGE) { continue; }
            if (sdataList[i].ProductT == EnumDefine.ShopProductT.PET_10) { continue; }

            if (sdataList[i].SeasonEventT != EnumDefine.SeasonEventT.None
                && PlayerDataManager.IsOnSeasonEvent(sdataList[i].SeasonEventT) == false)
            {
                continue;
            }

            // Single premium, collabo and pet rows have their buttons hidden through
            // SetHideButton.
            bool haveBtn = (sdataList[i].ProductT == EnumDefine.ShopProductT.PREMIUM_DEF
                || sdataList[i].ProductT == EnumDefine.ShopProductT.PREMIUM_ACC
                || sdataList[i].ProductT == EnumDefine.ShopProductT.PREMIUM_WP
                || sdataList[i].ProductT == EnumDefine.ShopProductT.COLLABOGACHA
                || sdataList[i].ProductT == EnumDefine.ShopProductT.PET);
            // m_UnitCount is the next free child index, so children follow the order of the shop
            // list.
            GameObject addObject = m_GridObj.transform.GetChild(m_UnitCount).gameObject;
            addObject.SetActive(true);
            // Resets the scale to one, since a reused child may have been left at another scale.
            addObject.transform.localScale = new Vector3(1, 1, 1);
            addObject.SendMessage("SetInfo", sdataList[i]);
            addObject.SendMessage("SetParentObj", base.gameObject);
            addObject.SendMessage("SetParentName", "Gacha");
            if (haveBtn == true)
            {
                addObject.SendMessage("SetHideButton");
            }
            m_UnitCount++;
        }

        // 노말파츠 1회 뽑기
        if (m_CurTabType == EnumDefine.ShopCategoryT.NORMALPARTS)
        {
            GameObject addObject = m_GridObj.transform.GetChild(m_UnitCount).gameObject;
            addObject.SetActive(true);
            addObject.transform.localScale = new Vector3(1, 1, 1);
            addObject.SendMessage("SetRoulette");
            addObject.SendMessage("SetParentObj", base.gameObject);
            addObject.SendMessage("SetParentName", "Gacha");
            ++m_UnitCount;
        }

        // Lays out the grid, resets the scroll view and springs the panel back to the origin at
        // strength 8.
        m_GridScript.Reposition();
        m_ScrollView.ResetPosition();

        Vector3 endPos = Vector3.zero;
        SpringPanel.Begin(m_ScrollView.gameObject, endPos, 8f);
    }

    /////////////

    public void PushCloseBtn()
    {
        // Removes this screen's back-button registration before hiding it.
        UIHelper.BackRemove();

        this.gameObject.SetActive(false);

        // Runs only when a return screen was stored; with none, closing just hides this screen.
        if ( m_BackupObj != null)
        {
            m_BackupObj.SetActive(true);

            bool bBaseCamZoom = true;
            // Returning to the inventory also plays the inventory camera animation.
            if (m_BackupObj.name == "Panel_UI_07_Inventory")
            {
                ObjectManagerInUI.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_InventoryIn");
            }

            GameObject Obj_lobby = GameObject.Find("_LobbyScene");
            if (Obj_lobby)
            {
                LobbyScene _lScript = Obj_lobby.GetComponent<LobbyScene>();
                // Base camera zoom is always turned on here, since bBaseCamZoom is never changed
                // from true.
                _lScript.SetBaseCamZoom(bBaseCamZoom);

                // Stage UI
                GameObject stageUI = _lScript.GetSelectStageUI();
                // The stage select UI is hidden on every return, and shown again and told
                // OnBackFromShop only when it was the stored screen.
                stageUI.SetActive(false);
                if (stageUI == m_BackupObj)
                {
                    stageUI.SetActive(true);
                    stageUI.SendMessage("OnBackFromShop");                    
                }

                // Menu버튼으로 왔을 경우 화면 가운데 정렬로 돌아간다.
                GameObject bottomMenuUI = _lScript.GetBaseBottomMenuUI();
                // When the bottom menu opened the shop, all main camera animations are stopped to
                // bring the view back to the center.
                if (bottomMenuUI == m_BackupObj)
                {
                    // 화면 가운데 정렬
                    ObjectManager.m_MainCamObj.SendMessage("StopAllAni");
                }
            }

            // Null처리
            m_BackupObj = null;
        }
    }
    public void PushRarePartsBtn()
    {
        // Pressing the tab that is already open does nothing.
        if (m_CurTabType == EnumDefine.ShopCategoryT.RAREPARTS) { return; }
        ChangeTab(EnumDefine.ShopCategoryT.RAREPARTS);
        SetInfo();
        // With more than five entries, the panel springs to x = -57 instead of the origin that
        // SetInfo set.
        if (m_UnitCount > 5)
        {
            Vector3 endPos = Vector3.zero;
            endPos.x = -57f;
            SpringPanel.Begin(m_ScrollView.gameObject, endPos, 8f);
        }
        // Marks setup as done so a later Init cannot switch back to the default tab.
        m_bInit = true;
    }
    public void PushCostumeBtn()
    {
        if (GeneralDefine.m_bCostumeShop == false)
            return;

        // Unlike the other tab buttons, pressing the open costume tab rebuilds its list instead of
        // doing nothing.
        if (m_CurTabType == EnumDefine.ShopCategoryT.COSTUME)
        {
            SetInfo();
            return;
        }

        {
            ChangeTab(EnumDefine.ShopCategoryT.COSTUME);
            SetInfo();
            if (m_UnitCount > 5)
            {
                Vector3 endPos = Vector3.zero;
                endPos.x = -57f;
                SpringPanel.Begin(m_ScrollView.gameObject, endPos, 8f);
            }
            m_bInit = true;
        }
    }
    public void PushNormalPartsBtn()
    {
        if (m_CurTabType == EnumDefine.ShopCategoryT.NORMALPARTS) { return; }
        ChangeTab(EnumDefine.ShopCategoryT.NORMALPARTS);
        SetInfo();
        if (m_UnitCount > 5)
        {
            Vector3 endPos = Vector3.zero;
            endPos.x = -57f;
            SpringPanel.Begin(m_ScrollView.gameObject, endPos, 8f);
        }
        m_bInit = true;
    }
    public void PushRubyBtn()
    {
        if (m_CurTabType == EnumDefine.ShopCategoryT.RUBY) { return; }
        ChangeTab(EnumDefine.ShopCategoryT.RUBY);
        SetInfo();
        if (m_UnitCount > 5)
        {
            Vector3 endPos = Vector3.zero;
            endPos.x = -57f;
            SpringPanel.Begin(m_ScrollView.gameObject, endPos, 8f);
        }
        m_bInit = true;
    }
    public void PushCollaboGachaBtn()
    {
        if (m_CurTabType == EnumDefine.ShopCategoryT.COLLABOGACHA) { return; }
        ChangeTab(EnumDefine.ShopCategoryT.COLLABOGACHA);
        SetInfo();
        if (m_UnitCount > 5)
        {
            Vector3 endPos = Vector3.zero;
            endPos.x = -57f;
            SpringPanel.Begin(m_ScrollView.gameObject, endPos, 8f);
        }
        m_bInit = true;
    }
    public void PushPetGachaBtn()
    {
        if (m_CurTabType == EnumDefine.ShopCategoryT.PET) { return; }
        ChangeTab(EnumDefine.ShopCategoryT.PET);
        SetInfo();
        if (m_UnitCount > 5)
        {
            Vector3 endPos = Vector3.zero;
            endPos.x = -57f;
            SpringPanel.Begin(m_ScrollView.gameObject, endPos, 8f);
        }
        m_bInit = true;
    }

    void ChangeTab(EnumDefine.ShopCategoryT type)
    {
        // Skips the tab visuals when the tab is unchanged; the Push* buttons guard against this
        // case before calling.
        if (m_CurTabType == type) { return; }

        for (int i = 0; i < m_TabType.Length; i++)
        {
            // A disabled costume tab stays hidden in both looks, whatever tab is chosen.
            if (GeneralDefine.m_bCostumeShop == false
                && m_TabType[i] == EnumDefine.ShopCategoryT.COSTUME)
            {
                m_TabActive[i].SetActive(false);
                m_TabDeactive[i].SetActive(false);
                continue;
            }

            if (m_TabType[i] == type)
            {
                m_TabActive[i].SetActive(true);
                m_TabDeactive[i].SetActive(false);
            }
            else
            {
                m_TabActive[i].SetActive(false);
                m_TabDeactive[i].SetActive(true);
            }
        }
        // Updated last, so SetInfo called after this filters by the new category.
        m_CurTabType = type;
    }

    public void RecvShopIDForBuy(int shopID)
    {
        m_BuyShopID = shopID;
    }

    public void RecvBuy(int shopId, 
        EnumDefine.ShopPriceT priceT, int priceResult, 
        EnumDefine.ShopProductT productT, int productResult, 
        List<NetMessages.tItemData> items = null)
    {
        // Stays true unless a material item paid for the purchase; later it decides whether the
        // parts result popup shows the DC price.
        bool bByCash = true;
        switch ( priceT )
        {
            // For currency payments, priceResult is the new balance and replaces the stored value;
            // MONEY payments change no local balance.
            case EnumDefine.ShopPriceT.Min: PlayerDataManager.SetGold(priceResult); break;
            case EnumDefine.ShopPriceT.RUBY: PlayerDataManager.SetRuby(priceResult); break;
            case EnumDefine.ShopPriceT.MONEY: break;
            case EnumDefine.ShopPriceT.FSPOINT: PlayerDataManager.SetFSPoint(priceResult); break;
            case EnumDefine.ShopPriceT.DRAGONSCALES:
            case EnumDefine.ShopPriceT.DRAGONCLAW:
            case EnumDefine.ShopPriceT.DRAGONHEART:
            case EnumDefine.ShopPriceT.HALLOWEENCANDY:
                bByCash = false;
                // For material payments, priceResult is the new stack count of the price item.
                // That item is looked up from the shop row whose ID is shopId.
                int stackCount = priceResult;
                ShopData sandData = FileManager.findIfShopDataFromId(shopId);

                if (sandData != null)
                {
                    ItemHelper.UpdateItemStackCountbyID(EnumDefine.ItemGroupT.Min, sandData.PriceItemID, stackCount);
                }
                else
                {
                    Debug.Log("Error : Not Found ShopID : " + shopId);
                }

                // The inventory is activated long enough to receive Inventory_SetListInfo, since
                // SendMessage skips inactive objects, and then set back to its previous active
                // state.
                GameObject invenObject = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
                if (invenObject != null)
                {
                    bool isActive = invenObject.activeSelf;
                    invenObject.SetActive(true);
                    invenObject.SendMessage("Inventory_SetListInfo");
                    invenObject.SetActive(isActive);
                }
                break;
        }

        switch ( productT )
        {
            case EnumDefine.ShopProductT.RUBY:
                // The gain is taken before the balance is replaced; with 100 rubies held and a
                // result of 150, the popup shows 50.
                int dur = productResult - PlayerDataManager.GetRuby();
                PlayerDataManager.SetRuby(productResult);
                UIHelper.PopupUI_SmallOk(315, null, dur);
                break;
            case EnumDefine.ShopProductT.PREMIUM_WP:
            case EnumDefine.ShopProductT.PREMIUM_DEF:
            case EnumDefine.ShopProductT.PREMIUM_ACC:
            case EnumDefine.ShopProductT.NORMAL_PARTS:
            case EnumDefine.ShopProductT.PREMIUM_WP10:
            case EnumDefine.ShopProductT.PREMIUM_DEF10:
            case EnumDefine.ShopProductT.Item2_Min:
            case EnumDefine.ShopProductT.BUYGOLD_PARTS:
            case EnumDefine.ShopProductT.PREMIUM_ACC10:
            case EnumDefine.ShopProductT.COLLABOGACHA:
            case EnumDefine.ShopProductT.COLLABOGACHA10:
            case EnumDefine.ShopProductT.ITEMCOLLECT_WP:
            case EnumDefine.ShopProductT.ITEMCOLLECT_DEF:
                // 장비 가챠 타입일때 Result UI 를 연다
                GameObject gachaResultObj = UIHelper.GetGachaStraightResultUI();
                if (gachaResultObj.activeSelf == true)
                {
                    gachaResultObj.SetActive(false);
                }

                GameObject popObj = null;
                Popup_PartsResultUI popScript = null;
                GameObject lobby_o = GameObject.Find("_LobbyScene");
                if (lobby_o != null)
                {
                    LobbyScene lScr = lobby_o.GetComponent<LobbyScene>();
                    if (lScr != null)
                    {
                        popObj = lScr.GetPopUpPartsResultUI();							
						if (popObj != null)
						{
                            popScript = popObj.GetComponent<Popup_PartsResultUI>();
                            if (popScript != null)
                            {
                                popScript.SetResultT(Popup_PartsResultUI.ResultT.BYSHOP_PARTS);

                                // Normal, Item2_Min and gold-bought parts use the Min notice
                                // stage; all other equipment products use the premium shop stage.
                                if (productT == EnumDefine.ShopProductT.NORMAL_PARTS
                                    || productT == EnumDefine.ShopProductT.Item2_Min
                                    || productT == EnumDefine.ShopProductT.BUYGOLD_PARTS)
                                {
                                    popScript.SetPartsNoticeStageT(EnumDefine.PartsNoticeStageT.Min);
                                }
                                else
                                {
                                    popScript.SetPartsNoticeStageT(EnumDefine.PartsNoticeStageT.PREMIUM_SHOP);
                                }

                                popScript.SetItemList(items, true);
                                popScript.SetShopID(shopId);
                                // Only single premium and collabo pulls may show the DC price, and
                                // only when paid with currency.
                                if (productT == EnumDefine.ShopProductT.PREMIUM_WP
                                    || productT == EnumDefine.ShopProductT.PREMIUM_DEF
                                    || productT == EnumDefine.ShopProductT.PREMIUM_ACC
                                    || productT == EnumDefine.ShopProductT.COLLABOGACHA)
                                {
                                    popScript.ShowDCPrice(bByCash);
                                }
                                else
                                {
                                    popScript.ShowDCPrice(false);
                                }
                                // While the tutorial reward flag is 0, it is set to 1 and the DC
                                // price is hidden, overriding the choice made just above.
                                if( PlayerDataManager.GetTutorialReward() == 0 )
                                {
                                    PlayerDataManager.SetTutorialReward( 1 );
                                    popScript.ShowDCPrice(false);
                                }
                            }

							// The gacha screen and popup are hidden, then gacha stage 1 is loaded
							// and the popup is passed to EnableGachaZone.
							lScr.GetGachaUI().SetActive(false);
							popObj.SetActive(false);

                            EtcStageManager.LoadGachaStage(1);
						    EtcStageManager.EnableGachaZone(popObj);
						}
                    }
                }
                break;
            // Pet pulls use the pet summon result popup and gacha stage 2.
            case EnumDefine.ShopProductT.PET:
            case EnumDefine.ShopProductT.PET_10:
                GameObject gachaResultObj2 = UIHelper.GetGachaStraightResultUI();
                if (gachaResultObj2.activeSelf == true)
                {
                    gachaResultObj2.SetActive(false);
                }

                GameObject petResult_o = null;
                Popup_PetSummonResultUI petResult_s = null;
                GameObject lobby_p = GameObject.Find("_LobbyScene");
                if (lobby_p != null)
                {
                    LobbyScene lScr = lobby_p.GetComponent<LobbyScene>();
                    if (lScr != null)
                    {
                        petResult_o = lScr.GetPopUpPetSummonResultUI();
                        if (petResult_o != null)
                        {
                            petResult_s = petResult_o.GetComponent<Popup_PetSummonResultUI>();
                            if (petResult_s != null)
                            {
                                petResult_s.SetResultT(Popup_PetSummonResultUI.ResultT.BYSHOP);
                                petResult_s.SetItemList(items);
                                petResult_s.SetShopID(shopId);
                            }

                            // The pet summon result popup is hidden here and passed to
                            // EnableGachaZone.
                            lScr.GetGachaUI().SetActive(false);
                            petResult_o.SetActive(false);

                            EtcStageManager.LoadGachaStage(2);
                            EtcStageManager.EnableGachaZone(petResult_o);
                        }
                    }
                }
                break;
            // Item_Max is handled as a costume result, with no notice stage and no DC price.
            case EnumDefine.ShopProductT.Item_Max:
                GameObject costumePopObj = null;
                Popup_PartsResultUI costumePopScript = null;
                GameObject lobby_c = GameObject.Find("_LobbyScene");
                if (lobby_c != null)
                {
                    LobbyScene lScr = lobby_c.GetComponent<LobbyScene>();
                    if (lScr != null)
                    {
                        costumePopObj = lScr.GetPopUpPartsResultUI();
                        if (costumePopObj != null)
                        {
                            costumePopScript = costumePopObj.GetComponent<Popup_PartsResultUI>();
                            if (costumePopScript != null)
                            {
                                costumePopScript.SetResultT(Popup_PartsResultUI.ResultT.BYSHOP_COSTUME);
                                costumePopScript.SetPartsNoticeStageT(EnumDefine.PartsNoticeStageT.None);
                                costumePopScript.SetShopID(shopId);
                                costumePopScript.SetItemList(items, true);
                                costumePopScript.ShowDCPrice(false);
                            }

                            // The preview hero UI is hidden here, not the gacha screen.
                            lScr.GetPreviewHeroUI().SetActive(false);
                            costumePopObj.SetActive(false);

                            EtcStageManager.LoadGachaStage(1);
                            EtcStageManager.EnableGachaZone(costumePopObj);
                        }
                    }
                }
                break;
            default:
                // Any other product shows popup text 349 with the shop row's title; nothing is
                // shown if the ID has no row.
                ShopData shopData = FileManager.findIfShopDataFromId(shopId);
                if (shopData != null)
                {
                    string name = shopData.TitleName;
                    UIHelper.PopupUI_SmallOk(349, null, name);
                }
                break;
        }
    }

    public void PushTransactionBtn()
    {
        GameObject webView_o = UIHelper.GetBasicWebViewUI_InLobby();
        if (webView_o != null)
        {
            webView_o.SetActive(true);
            Popup_BasicWebViewUI webView_s = webView_o.GetComponent<Popup_BasicWebViewUI>();
            // Opens a single-view web page at the game's legal URL, using text 899 as its title.
            webView_s.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 899, false, NetworkHelper.game_legal_Url, string.Empty, null);
        }
    }

    /// <summary>
    /// Springs the scroll panel so its position becomes (x, 0, 0), at the same strength 8 that the
    /// tab buttons use.
    /// </summary>
    public void ScrollToX(float x)
    {
        Vector3 endPos = Vector3.zero;
        endPos.x = x;
        SpringPanel.Begin(m_ScrollView.gameObject, endPos, 8f);
    }
    void Update()
    {

    }
}

/*
 * Shows the result of a multi-item gacha pull. SetItemList stores the received items with a
 * parallel list of "already reported" flags. PlayStart fills the slots behind question marks and
 * starts ResultAni, which reveals one slot every half second, reports each item for missions and
 * grade notices, and plays effects for qualifying grades. EndStateDsp, reached at the end of the
 * animation or through PushSkipBtn, reports any item not yet reported, enables the slots and shows
 * the OK, add-buy and balance displays. PushAddBuyBtn checks inventory and currency before sending
 * a shop request, and PushOKBtn hides the popup and notifies the triggers.
 */
using UnityEngine;
using NetMessages;
using System.Collections;
using System.Collections.Generic;

public class Popup_GachaStraightResultUI : MonoBehaviour
{
    public UILabel m_LabelSkip;
    public UILabel m_LabelTitle;
    public UILabel m_LabelTitleS;
    public UILabel m_LabelOK;
    public UILabel m_LabelAddBuy;

    public GameObject m_SkipBtnObj;
    public GameObject m_AddBuyObj;
    public GameObject m_OKBtn;


    public GameObject[] m_ItemObjs;

    public GameObject[] m_ItemQuestionObjs;
    public GameObject[] m_ItemInfoGuidePos;
    /// <summary>
    /// Has one entry per guide position, created in Awake. Index i matches m_ItemObjs[i] and
    /// m_ItemQuestionObjs[i].
    /// </summary>
    InvenItem_UnitUI[] m_ItemInfoScripts = null;

    public GameObject m_DspCurPriceTObj;
    public UILabel m_LabelDspCurPriceT;
    public UISprite m_SprDspCurPriceT;

    public UISprite m_SprPriceInAddBuy;

    List<tItemData> m_RecvItems = null;
    /// <summary>
    /// Kept at the same length as m_RecvItems. An entry becomes true once its item has been passed
    /// to mission and notice handling, so ResultAni and EndStateDsp never report an item twice.
    /// </summary>
    List<bool> m_CheckNoticeInfos = new List<bool>();

    ShopData m_ShopData = null;

    /// <summary>
    /// Holds the effects from the most recent qualifying reveal only. Each new reveal overwrites
    /// them, and EndStateDsp hides whatever they point to.
    /// </summary>
    GameObject m_Eff1 = null;
    GameObject m_Eff2 = null;

    GachaTrig_001   m_GachaTrig = null;
    GachaTrig_002   m_GachaTrigPet = null;

    // ---------- 인벤이 부족할때 오는 버튼들을 처리하기 위한 데이타
    // 그룹
    EnumDefine.ItemGroupT m_LackInvenGroupT = EnumDefine.ItemGroupT.None;
    
    /// <summary>
    /// Set in PlayStart when any received item is a costume, and then hides the add-buy button in
    /// EndStateDsp.
    /// </summary>
    private bool m_bIsCostume = false;
    
    /// <summary>
    /// Spawns one item slot under each guide position. If LoadPrefabUI yields null, that entry in
    /// m_ItemInfoScripts stays null.
    /// </summary>
    void Awake() 
    {
        UIHelper.ResetUILabelContent(m_LabelSkip);
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelTitleS);
        UIHelper.ResetUILabelContent(m_LabelOK);
        UIHelper.ResetUILabelContent(m_LabelAddBuy);
        UIHelper.ResetUILabelContent(m_LabelDspCurPriceT);

        m_ItemInfoScripts = new InvenItem_UnitUI[m_ItemInfoGuidePos.Length];
        for (int i = 0; i < m_ItemInfoGuidePos.Length; ++i)
        {
            GameObject itemInfoObj = null;
            UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_ItemInfoGuidePos[i].transform, ref itemInfoObj);
            if (itemInfoObj != null)
            {
                m_ItemInfoScripts[i] = itemInfoObj.GetComponent<InvenItem_UnitUI>();
            }

        }
    }

    /// <summary>
    /// Clears each array element by element, then every reference. The arrays created or assigned
    /// in Awake and the inspector must be non-null, because their Length is read.
    /// </summary>
    void OnDestroy()
    {
        m_LabelSkip     = null;
        m_LabelTitle    = null;
        m_LabelTitleS   = null;
        m_LabelOK       = null;
        m_LabelAddBuy   = null;
        
        m_SkipBtnObj    = null;
        m_AddBuyObj     = null;
        m_OKBtn         = null;

        for (int i = 0; i < m_ItemObjs.Length; ++i)
        {
            m_ItemObjs[i] = null;
        }
        m_ItemObjs = null;

        for (int i = 0; i < m_ItemQuestionObjs.Length; ++i)
        {
            m_ItemQuestionObjs[i] = null;
        }
        m_ItemQuestionObjs = null;

        for (int i = 0; i < m_ItemInfoGuidePos.Length; ++i)
        {
            m_ItemInfoGuidePos[i] = null;
        }
        m_ItemInfoGuidePos = null;

        for (int i = 0; i < m_ItemInfoScripts.Length; ++i)
        {
            m_ItemInfoScripts[i] = null;
        }
        m_ItemInfoScripts = null;

        m_DspCurPriceTObj   = null;
        m_LabelDspCurPriceT = null;
        m_SprDspCurPriceT   = null;

        m_SprPriceInAddBuy = null;

        m_RecvItems         = null;
        m_CheckNoticeInfos  = null;

        m_ShopData          = null;
        
        m_GachaTrig         = null;
        m_GachaTrigPet      = null;

        m_Eff1 = null;
        m_Eff2 = null;
    }

    // Use this for initialization
    void Start () 
    {
        // Runs once, after Awake, before the object's first Update, and sets the fixed label
        // texts.
        UIHelper.SetContent(m_LabelSkip, 903);
        UIHelper.SetContent(m_LabelTitle, 903, true);
        UIHelper.SetContent(m_LabelTitleS, 903, true);
        UIHelper.SetContent(m_LabelOK, 301);
    }

    /// <summary>
    /// Either trigger or both may be set. PushOKBtn and PushAddBuyBtn call each one that is
    /// non-null.
    /// </summary>
    public void SetGachaTrig(GachaTrig_001 trig)
    {
        m_GachaTrig = trig;
    }

    public void SetGachaTrigPet(GachaTrig_002 trig)
    {
        m_GachaTrigPet = trig;
    }

    /// <summary>
    /// EndStateDsp skips the price-label setup when this lookup leaves m_ShopData null.
    /// </summary>
    public void SetShopID(int shopId)
    {
        m_ShopData = FileManager.findIfShopDataFromId(shopId);
    }

    /// <summary>
    /// Resets the flags to one false per item. Must be called before PlayStart, because the item
    /// count drives which slots are shown.
    /// </summary>
    public void SetItemList(List<tItemData> items) 
    { 
        m_RecvItems = items;
        m_CheckNoticeInfos.Clear();
        for (int i = 0; i < m_RecvItems.Count; ++i)
        {
            m_CheckNoticeInfos.Add(false);
        }
    }
    
    /// <summary>
    /// Slots beyond the item count are hidden, and items beyond the slot count are skipped. With 11
    /// items and 10 slots, item index 10 is never shown. The first loop indexes m_ItemInfoScripts
    /// by the m_ItemObjs index, so both arrays need the same length.
    /// </summary>
    public void PlayStart()
    {
        m_Eff1 = null;
        m_Eff2 = null;
        
        m_SkipBtnObj.SetActive(true);
        m_AddBuyObj.SetActive(false);
        m_OKBtn.SetActive(false);

        m_DspCurPriceTObj.SetActive(false);
        
        m_bIsCostume = false;

        for (int i = 0; i < m_ItemObjs.Length; ++i)
        {
            if (i < m_RecvItems.Count)
            {
                m_ItemObjs[i].SetActive(true);
                m_ItemInfoScripts[i].SetPushPossible(false);
            }
            else
            {
                m_ItemObjs[i].SetActive(false);
            }
        }

        for (int i = 0; i < m_RecvItems.Count; ++i)
        {
            if (i >= m_ItemInfoScripts.Length)
                continue;
            
            m_ItemQuestionObjs[i].SetActive(true);
            m_ItemInfoScripts[i].gameObject.SetActive(true);

            _BaseItem curBaseItem = new _BaseItem();
            CommonHelper.SetBaseItemInfo(m_RecvItems[i], ref curBaseItem);
            curBaseItem.SetNewMark(false);

            // The stack count comes from the received item's dsc field, after SetBaseItemInfo has
            // filled the rest.
            curBaseItem.SetStackCount(m_RecvItems[i].dsc);
            
            if (curBaseItem.GetItemType() == EnumDefine.ItemT.Costume)
            {
                m_bIsCostume = true;
            }

            m_ItemInfoScripts[i].SetDspT(EnumDefine.InvenUnitDspT.StraightGacha);
            m_ItemInfoScripts[i].SetInfo(curBaseItem);
        }

        // Started by name so that PushSkipBtn can stop it with StopCoroutine on the same string.
        StartCoroutine("ResultAni");
    }

    /// <summary>
    /// Each revealed item costs a 0.5 s wait. When GetGachaResultTextID returns a non-negative ID
    /// for the grade, two effects play and a further 2 s pass. For 10 items with two qualifying
    /// grades, EndStateDsp is reached after 10 × 0.5 + 2 × 2 = 9 s.
    /// </summary>
    IEnumerator ResultAni()
    {
        for (int i = 0; i < m_RecvItems.Count; ++i)
        {
            if (i >= m_ItemInfoScripts.Length)
                continue;
            
            yield return new WaitForSeconds(0.5f);
            m_ItemQuestionObjs[i].SetActive(false);
            SndManager.PlaySnd(162);

            _BaseItem curBaseItem = m_ItemInfoScripts[i].GetBaseItem();
            CommonHelper.CheckItemForMission(curBaseItem);
            if (curBaseItem != null && curBaseItem.GetGrade() >= GeneralDefine.m_PartsNoticeGradeMin)
            {
                UIHelper.SendNoticeParts(PlayerDataManager.GetNickName(), curBaseItem, EnumDefine.PartsNoticeStageT.PREMIUM_SHOP);
            }
            // Marks the item reported so that EndStateDsp does not repeat the mission check and
            // notice after a skip.
            m_CheckNoticeInfos[i] = true;

            int gachaResultMessageId = CommonHelper.GetGachaResultTextID(false, curBaseItem.GetGrade());

            if (gachaResultMessageId >= 0)
            {
                // 빤짝이 이펙트
                m_Eff1 = FxManager.PlayEff2D(21, 0);
                // Parenting the effect to the revealed slot and zeroing its local position centres
                // the sparkle on that slot.
                m_Eff1.transform.parent = m_ItemInfoScripts[i].gameObject.transform;
                m_Eff1.transform.localPosition = new Vector3(0, 0, 0);

                // 넘버 이펙트
                m_Eff2 = FxManager.PlayEff2D(18, 0);
                SndManager.PlaySnd(159);
                yield return new WaitForSeconds(2); // 이펙트 2초 대사
            }
        }

        // Reached only when the loop finishes. A skip stops the coroutine and calls EndStateDsp
        // itself.
        EndStateDsp();

        yield return 1;
    }

    /// <summary>
    /// Can be reached after a full animation or from a skip. Reports stay single because of the
    /// flags, and all slots become pushable only at this point.
    /// </summary>
    void EndStateDsp()
    {
        for (int i = 0; i < m_RecvItems.Count; ++i)
        {
            if (i >= m_ItemInfoScripts.Length)
                continue;
            
            if (i >= m_CheckNoticeInfos.Count)
            {
                SDebug.Log("Error : m_RecvItems.Count : " + m_RecvItems.Count + ", checkCount : " + m_CheckNoticeInfos.Count); // 카운트 실수시 걸리는 조치 코드.
                break;
            }

            if (m_CheckNoticeInfos[i] == false)
            {
                m_CheckNoticeInfos[i] = true;

                _BaseItem curBaseItem = m_ItemInfoScripts[i].GetBaseItem();
                CommonHelper.CheckItemForMission(curBaseItem);

                if (curBaseItem != null && curBaseItem.GetGrade() >= GeneralDefine.m_PartsNoticeGradeMin)
                {
                    UIHelper.SendNoticeParts(PlayerDataManager.GetNickName(), curBaseItem, EnumDefine.PartsNoticeStageT.PREMIUM_SHOP);
                }
            }
        }

        // A skip can arrive while an effect is still playing, so the last effects are hidden if
        // they are active.
        if (m_Eff1 != null && m_Eff1.activeSelf == true)
        {
            m_Eff1.SetActive(false);
        }

        if (m_Eff2 != null && m_Eff2.activeSelf == true)
        {
            m_Eff2.SetActive(false);
        }

        for (int i = 0; i < m_RecvItems.Count; ++i)
        {
            if (i >= m_ItemInfoScripts.Length)
                continue;
            
            m_ItemInfoScripts[i].SetPushPossible(true);
        }

        m_SkipBtnObj.SetActive(false);
        m_OKBtn.SetActive(true);
        m_DspCurPriceTObj.SetActive(true);
        
        // The label starts with DCPrice and is replaced by the step-up price when the matching
        // event is on, the product type matches, the step-up price is positive and it differs from
        // DCPrice. For example, with a DCPrice of 3000 and a step-up price of 1500 at the current
        // buy count, the label shows 1500.
        if (m_ShopData != null)
        {
            UIHelper.SetContentArgs(m_LabelAddBuy, 358, true, m_ShopData.DCPrice);

            // The parts step-up price also needs the gacha tutorial to be cleared. The costume
            // step-up branch below has no tutorial check.
            if (ExTutorialManager.IsClearGachaTutorial() && PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.STEPUPGACHA))
            {
                if (m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_WP10 ||
                    m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_DEF10)
                {
                    int buyCount = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.PARTS_10);
                    int stepUpGachaPrice = FileManager.GetStepUpGachaRuby(EnumDefine.StepUpGachaT.PARTS_10, buyCount);

                    if (stepUpGachaPrice > 0 && m_ShopData.DCPrice != stepUpGachaPrice)
                    {
                        UIHelper.SetContentArgs(m_LabelAddBuy, 358, true, stepUpGachaPrice);
                    }
                }
            }

            if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.STEPUPCOSTUME))
            {
                if (m_ShopData.ProductT == EnumDefine.ShopProductT.COSTUME10_PARTS10)
                {
                    int buyCount = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.COSTUME_10);
                    int stepUpGachaPrice = FileManager.GetStepUpGachaRuby(EnumDefine.StepUpGachaT.COSTUME_10, buyCount);

                    if (stepUpGachaPrice > 0 && m_ShopData.DCPrice != stepUpGachaPrice)
                    {
                        UIHelper.SetContentArgs(m_LabelAddBuy, 358, true, stepUpGachaPrice);
                    }
                }
            }
        }

        // A costume anywhere in the result hides the add-buy button. Otherwise it is shown.
        if (m_bIsCostume == true)
        {
            m_AddBuyObj.SetActive(false);
        }
        else
        {
            m_AddBuyObj.SetActive(true);
        }

        // Defaults to the ruby balance with the Min image. That default stays when m_ShopData is
        // null or its price type is not ruby, gold or dragon claw, so an FSPOINT price still shows
        // rubies.
        int haveCurrency = PlayerDataManager.GetRuby();
        EnumDefine.PriceImgT priceimg = EnumDefine.PriceImgT.Min;
        
        if (m_ShopData != null)
        {
            if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
            {
                haveCurrency = PlayerDataManager.GetRuby();
                priceimg = EnumDefine.PriceImgT.Min;
            }
            else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.GOLD)
            {
                haveCurrency = PlayerDataManager.GetGold();
                priceimg = EnumDefine.PriceImgT.GOLD;
            }
            else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
            {
                haveCurrency = PlayerDataManager.GetItemNum(m_ShopData.PriceItemID);
                priceimg = EnumDefine.PriceImgT.DRAGONCLAW;
            }
        }
        
        // One atlas and sprite name feed both the balance icon and the add-buy icon, so the two
        // always match.
        var atlasPrice = UIHelper.LoadAtlas("UIs/__Basic/", EnumDefine.m_PriceImg_AtlasName[(int)priceimg], "BasicUI.unity3d");
        m_SprDspCurPriceT.atlas = atlasPrice;
        m_SprDspCurPriceT.spriteName = EnumDefine.m_PriceImg_SpriteName[(int)priceimg];
        
        m_SprPriceInAddBuy.atlas = atlasPrice;
        m_SprPriceInAddBuy.spriteName = EnumDefine.m_PriceImg_SpriteName[(int)priceimg];

        // The shared StringBuilder is cleared before use. "{0:n0}" adds group separators with no
        // decimals, so 12345 becomes "12,345" under an English culture.
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0:n0}", haveCurrency);
        m_LabelDspCurPriceT.text = GeneralDefine.m_SB.ToString();
    }

    /// <summary>
    /// Question marks are hidden only for indexes that have one. Stopping the coroutine by name
    /// prevents it from revealing further slots or calling EndStateDsp a second time.
    /// </summary>
    public void PushSkipBtn()
    {
        for (int i = 0; i < m_RecvItems.Count; ++i)
        {
            if (i >= m_ItemQuestionObjs.Length)
                continue;
            
            m_ItemQuestionObjs[i].SetActive(false);
        }

        StopCoroutine("ResultAni");
        EndStateDsp();
    }

    /// <summary>
    /// Clears m_RecvItems, so showing the popup again needs a fresh SetItemList before PlayStart.
    /// </summary>
    public void PushOKBtn()
    {
        m_RecvItems = null;

        this.gameObject.SetActive(false);
        
        if (m_GachaTrig != null)
        {
            m_GachaTrig.OnPressOk();
        }

        if (m_GachaTrigPet != null)
        {
            m_GachaTrigPet.OnPressOk();
        }
    }

    /// <summary>
    /// Called from the inventory-shortage popup. It uses the group stored in m_LackInvenGroupT just
    /// before that popup opened.
    /// </summary>
    public void GoInvenUIFunc()
    {
        UIHelper.ShowInvenArrangeUI(m_LackInvenGroupT);
    }

    public void GoInvenUIExtendFunc()
    {
        UIHelper.ShowInvenArrangeExtendUI(m_LackInvenGroupT);
    }


    /// <summary>
    /// Checks run in order: inventory space, then currency, then the send. Any failed check shows a
    /// popup and returns. For pets, an inventory size of 50 with 45 used leaves 5 free slots, so a
    /// product of 10 opens the shortage popup.
    /// </summary>
    public void PushAddBuyBtn()
    {
        // 인벤 체크
        if(m_ShopData.ProductT == EnumDefine.ShopProductT.PET
			|| m_ShopData.ProductT == EnumDefine.ShopProductT.PET_10)
        {
            EnumDefine.ItemGroupT petGroupT = EnumDefine.ItemGroupT.Pet;
            int petGroupRemainSpace = PlayerDataManager.GetInvenSize(petGroupT) - ItemHelper.GetNumInvenItem(petGroupT);
            int petAcquireNum = m_ShopData.ProductNum;
            if(petGroupRemainSpace < petAcquireNum)
            {
                m_LackInvenGroupT = petGroupT;
                UIHelper.PopupUI_SmallSellEX2(null,
                    new PopUpSmallSelEXUI.FuncLR(GoInvenUIFunc),
                    new PopUpSmallSelEXUI.FuncLR(GoInvenUIExtendFunc),
                    (int)EnumDefine.Message.M265,
                    false, (int)EnumDefine.Message.M265,
                    true, (int)EnumDefine.Message.M137,
                    false, (int)EnumDefine.Message.M264,
                    false);
                return;
            }

            // A pet purchase also needs room in the ItemGroupT.Min group for the same ProductNum
            // count, checked the same way.
            petGroupT = EnumDefine.ItemGroupT.Min;
            petGroupRemainSpace = PlayerDataManager.GetInvenSize(petGroupT) - ItemHelper.GetNumInvenItem(petGroupT);
            if (petGroupRemainSpace < petAcquireNum)
            {
                m_LackInvenGroupT = petGroupT;
                UIHelper.PopupUI_SmallSellEX2(null,
                    new PopUpSmallSelEXUI.FuncLR(GoInvenUIFunc),
                    new PopUpSmallSelEXUI.FuncLR(GoInvenUIExtendFunc),
                    (int)EnumDefine.Message.M265,
                    false, (int)EnumDefine.Message.M265,
                    true, (int)EnumDefine.Message.M137,
                    false, (int)EnumDefine.Message.M264,
                    false);
                return;
            }
        }
        else if((m_ShopData.ProductT >= EnumDefine.ShopProductT.ITEM_1 && m_ShopData.ProductT <= EnumDefine.ShopProductT.ITEM_10)
            || (m_ShopData.ProductT >= EnumDefine.ShopProductT.UNLOCK_ITEM_1 && m_ShopData.ProductT <= EnumDefine.ShopProductT.UNLOCK_ITEM_10)
            || (m_ShopData.ProductT >= EnumDefine.ShopProductT.COSTUME_1 && m_ShopData.ProductT <= EnumDefine.ShopProductT.COSTUME_10)
            )
        {
            // Uses the shop item's own group. The three ProductT ranges above rely on the enum
            // order between each _1 and _10 member.
            EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupTbyItemID(m_ShopData.ItemID);
            int itemGroupRemainSpace = PlayerDataManager.GetInvenSize(itemGroupT) - ItemHelper.GetNumInvenItem(itemGroupT);
            if (itemGroupRemainSpace < m_ShopData.ProductNum)
            {
                m_LackInvenGroupT = itemGroupT;
                UIHelper.PopupUI_SmallSellEX2(null,
                    new PopUpSmallSelEXUI.FuncLR(GoInvenUIFunc),
                    new PopUpSmallSelEXUI.FuncLR(GoInvenUIExtendFunc),
                    (int)EnumDefine.Message.M265,
                    false, (int)EnumDefine.Message.M265,
                    true, (int)EnumDefine.Message.M137,
                    false, (int)EnumDefine.Message.M264,
                    false);
                return;
            }
        }

        // Each currency branch fires only when the balance is below DCPrice. With a gold price of
        // 1000 and 800 gold, the first branch shows its popup and returns.
        if(m_ShopData.PriceT == EnumDefine.ShopPriceT.GOLD 
            && PlayerDataManager.GetGold() < m_ShopData.DCPrice)
        {
            // m_bUseGoldShop decides between a popup that links to the gold shop tab and a plain
            // OK message.
            if (GeneralDefine.m_bUseGoldShop)
            {
                UIHelper.PopupUI_SmallSellEX(null,
                    new PopUpSmallSelEXUI.FuncLR(UIHelper.GoShopGoldTabFuncInLobby),
                    (int)EnumDefine.Message.M268,
                    false, (int)EnumDefine.Message.M896,
                    false, (int)EnumDefine.Message.M5438,
                    false
                );
            }
            else
            {
                UIHelper.PopupUI_SmallOk((int)EnumDefine.Message.M272);
            }
            return;
        }
        else if(m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY 
            && PlayerDataManager.GetRuby() < m_ShopData.DCPrice)
        {
            UIHelper.PopupUI_SmallSellEX(null, 
                new PopUpSmallSelEXUI.FuncLR(UIHelper.GoShopRubyTabFuncInLobby),
                (int)EnumDefine.Message.M268,
                false, (int)EnumDefine.Message.M268,
                true, (int)EnumDefine.Message.M269,
                false
                );
            return;
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.FSPOINT
            && PlayerDataManager.GetFSPoint() < m_ShopData.DCPrice)
        {
            UIHelper.PopupUI_SmallOk((int)EnumDefine.Message.M274);
            return;
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW
            && PlayerDataManager.GetItemNum(m_ShopData.PriceItemID) < m_ShopData.DCPrice)
        {
            UIHelper.PopupUI_SmallOk((int)EnumDefine.Message.M531);
            return;
        }
        
        // In local test mode a message is shown and no request is sent.
        if (DebugForTestUI.IsLocalTest() == true)
        {
            UIHelper.PopupUI_SmallOk((int)EnumDefine.Message.M261);
        }
        else
        {
            // The shop entry's job is used unless it is None, in which case the player's active
            // job is used.
            EnumDefine.JobT jobT = EnumDefine.JobT.None;
            if (m_ShopData.JobT == EnumDefine.JobT.None)
            {
                jobT = PlayerDataManager.GetActiveJobT();
            }
            else
            {
                jobT = m_ShopData.JobT;
            }
            
            // The triggers are notified before the shop request is sent, with a quantity of 1.
            if (m_GachaTrig != null)
            {
                m_GachaTrig.OnAddBuy();
            }

            if (m_GachaTrigPet != null)
            {
                m_GachaTrigPet.OnAddBuy();
            }

            HttpSendHelper.Instance.SendMsg_Shop(EnumDefine.ShopT.Gacha, m_ShopData.ID, jobT, 1);
        }
    }

    // Update is called once per frame
    void Update () 
    {
    }
}

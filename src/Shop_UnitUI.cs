/*
 * Drives one product tile in the shop or gacha screen. SetInfo binds a ShopData row and sets the
 * centre image, colours, title and description texts, price label and which badges and buttons
 * show. PushBuyBtn then opens a confirmation, notice or age-check popup chosen by product and
 * currency type. The OK callbacks (PopupSel_BuyOK, PopupSel_PackageBuyOK and the ruby purchase
 * methods) check inventory room and balance, then either send a shop request or, in local test
 * mode, hand a fabricated result to the parent UI. Fields carry the state between these steps: the
 * current row, the step-up price, the pending age choice and the inventory group that ran out of
 * room.
 */
using UnityEngine;
using System.Collections.Generic;
using NetMessages;

/// <summary>
/// The public fields are the tile's widgets. The private fields hold per-tile purchase state that
/// the popup callbacks read after the player answers, so SetParentObj, SetParentName and SetInfo
/// are expected to run before any purchase.
/// </summary>
public class Shop_UnitUI : MonoBehaviour
{
    /// <summary>
    /// Receives SendMessage calls (RecvShopIDForBuy, MovePosOut). In local test mode its ShopUI or
    /// GachaUI component also gets RecvBuy.
    /// </summary>
    private GameObject m_ParentObj = null;
    /// <summary>
    /// Compared by exact string against "Shop" and "Gacha" to pick the request type and the parent
    /// component. Any other value sends no shop request.
    /// </summary>
    private string m_ParentName = null;

    /// <summary>
    /// The row shown by this tile. It is set only in SetInfo, after range validation, and is read
    /// by every buy path.
    /// </summary>
    private ShopData m_ShopData = null;

    /// <summary>
    /// When true, PushBuyBtn ignores m_ShopData and forwards the press to the lobby scene.
    /// SetRoulette sets it and SetInfo clears it.
    /// </summary>
    public bool m_bRoulette = false;
    public UILabel m_LabelTitle;
    public UILabel m_LabelDescTop;
    public UILabel m_LabelDescBottom;

    public UISprite m_SpriteBG;
    public UISprite m_SpriteTopLine;
    public UISprite m_SpriteTitleBG;
    public UISprite m_SpriteCenterImg;
    public UILabel m_LabelPriceNew;
    // 구매버튼
    public GameObject m_PurchaseButtonNew;
    public UISprite m_SpritePurchase;
    /// <summary>
    /// Badge shared by the EVENT_ADDRUBY notice and the step-up note. SetInfo hides it first and
    /// may show it for ruby products, and CheckStepUpGacha_ToolTip can then override it.
    /// </summary>
    public GameObject m_EventAddRubyObj;
    public UILabel m_LabelEventAddRuby;
    /// <summary>
    /// Simple-buy button. Its visibility is chosen per product at the end of SetInfo, or set from
    /// outside through SetActive_SimpleBuyBtnObj.
    /// </summary>
    public GameObject m_SimpleBuyBtnObj;
    public UILabel m_LabelSimpleBuy;

    public GameObject m_LockObj;

    /// <summary>
    /// The inventory group that the last capacity check found too full. It is kept in a field
    /// because GoInvenUIFunc and GoInvenUIExtendFunc run later as parameterless popup callbacks.
    /// </summary>
    private EnumDefine.ItemGroupT m_LackInvenGroupT = EnumDefine.ItemGroupT.None;

    #region Pruchase

    /// <summary>
    /// Layout preset for the price label. Min and DEFAULT share the value 0, so passing Min takes
    /// the DEFAULT branch in SetPriceLabelStyle. None and Max match no branch and leave the label
    /// unchanged.
    /// </summary>
    private enum PriceStyleT
    {
        None = -1,

        Min = 0,
        DEFAULT = 0,
        SPRITE = 1,

        Max,
    }

    /// <summary>
    /// While false, the gacha-type buttons (premium weapon, armour and accessory, collaboration and
    /// pet) open the rare-gacha page through PopupBuyRare instead of a confirmation popup.
    /// </summary>
    private bool m_BuyRareGacha = false;
    #endregion
    /// <summary>
    /// Set to 1, 2 or 3 by the Adult, Youth and Child callbacks. ConfirmAge passes it unchanged to
    /// the server and to PlayerDataManager.
    /// </summary>
    private int m_CurentAge;       // 연령인증 시도중인 값 임시보관
    /// <summary>
    /// Only RUBY, PRESENT_RUBY, MONTHLY_RUBY and Item2_Max are handled by ConfirmAge. Any other
    /// value makes the confirmation do nothing.
    /// </summary>
    private EnumDefine.ShopProductT m_CurentAgeT;  // 여러 항목의 연령인증 을 분기하기위해 보관

    #region StepUpGacha
    private bool m_bEnableStepupGacha = false;     // 스텝업 가챠 적용여부
    /// <summary>
    /// The step-up ruby price for the current product, or 0 when no step-up applies. SetInfo
    /// recomputes it on every call. While step-up is enabled, PopupSel_BuyOK compares the ruby
    /// balance against this value instead of Price.
    /// </summary>
    private int m_StepUpPrice = 0;
    #endregion

    /// <summary>
    /// 초기화
    /// </summary>
    public void SetParentObj(GameObject obj)
    {
        m_ParentObj = obj;
    }

    public void SetParentName(string name)
    {
        m_ParentName = name;
    }

    public void SetBuyRareGacha(bool flag)
    {
        m_BuyRareGacha = flag;
    }
    /// <summary>
    /// Blanks every text label as soon as the component wakes, so the tile shows no prefab text
    /// before SetInfo or SetRoulette fills it.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelDescTop);
        UIHelper.ResetUILabelContent(m_LabelDescBottom);

        UIHelper.ResetUILabelContent(m_LabelPriceNew);
        UIHelper.ResetUILabelContent(m_LabelEventAddRuby);
        UIHelper.ResetUILabelContent(m_LabelSimpleBuy);
    }

    /// <summary>
    /// Drops all widget references and clears the roulette flag when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        m_PurchaseButtonNew = null;
        m_SpritePurchase = null;
        m_bRoulette = false;
        m_LabelTitle = null;
        m_LabelDescTop = null;
        m_LabelDescBottom = null;
        m_SpriteBG = null;
        m_SpriteTopLine = null;
        m_SpriteTitleBG = null;
        m_SpriteCenterImg = null;
        m_LabelPriceNew = null;
        m_EventAddRubyObj = null;
        m_LabelEventAddRuby = null;
        m_SimpleBuyBtnObj = null;
        m_LabelSimpleBuy = null;
        m_LockObj = null;
    }

    /// <summary>
    /// The simple-buy caption is set once here from the text table. SetInfo only toggles the
    /// button's visibility afterwards.
    /// </summary>
    void Start()
    {
        UIHelper.SetContent(m_LabelSimpleBuy, 716, true);
    }

    /// <summary>
    /// Tints the three frame sprites from colour tables indexed by the product enum's integer
    /// value. Each table therefore needs an entry at every product ordinal that reaches here.
    /// </summary>
    private void SetSpriteBG(EnumDefine.ShopProductT productT)
    {
        m_SpriteBG.color = UIHelper.m_ShopBGColor[(int)productT];
        m_SpriteTopLine.color = UIHelper.m_ShopTopLineColor[(int)productT];
        m_SpriteTitleBG.color = UIHelper.m_ShopTitleBGColor[(int)productT];
    }

    /// <summary>
    /// Fills the title and both description lines for a product. All three labels are cleared and
    /// their gradients set from per-product colour tables first, so any case that writes only some
    /// labels leaves the rest empty. Formatted lines go through the shared GeneralDefine.m_SB
    /// builder. Its Length is reset to 0 before each use because every method in this class reuses
    /// the same builder.
    /// </summary>
    private void SetTitleLabel(EnumDefine.ShopProductT productT, string str)
    {
        // If any of the three labels is missing, the method does nothing, and the gradients are
        // left untouched too.
        if (m_LabelTitle == null || m_LabelDescTop == null || m_LabelDescBottom == null)
        {
            return;
        }

        m_LabelTitle.text = string.Empty;
        m_LabelDescTop.text = string.Empty;
        m_LabelDescBottom.text = string.Empty;

        m_LabelTitle.gradientTop = UIHelper.m_ShopTitleColorU[(int)productT];
        m_LabelTitle.gradientBottom = UIHelper.m_ShopTitleColorD[(int)productT];
        m_LabelDescTop.gradientTop = UIHelper.m_ShopDescTopColorU[(int)productT];
        m_LabelDescTop.gradientBottom = UIHelper.m_ShopDescTopColorD[(int)productT];
        m_LabelDescBottom.gradientTop = UIHelper.m_ShopDescBottomColorU[(int)productT];
        m_LabelDescBottom.gradientBottom = UIHelper.m_ShopDescBottomColorD[(int)productT];

        int gemTotalVal = 0;
        TextData textData = null;
        // Non-pet products bought with dragon scales, claws, hearts or Halloween candy show only
        // their own TitleName and skip the switch. The top description was already cleared above.
        if ((productT != EnumDefine.ShopProductT.PET && productT != EnumDefine.ShopProductT.PET_10)
            && (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONSCALES || m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW || m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONHEART || m_ShopData.PriceT == EnumDefine.ShopPriceT.HALLOWEENCANDY))
        {
            // Replace(@"\n", "\n") turns the two-character backslash-n sequence stored in data
            // into a real line break. The same conversion is applied to every text this class
            // displays.
            m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();
            m_LabelDescBottom.text = string.Empty;
            return;
        }

        switch (productT)
        {
            // The bonus line appears only when BonusNum > 0, and the bottom line shows the base
            // count without the bonus. Example: ProductNum 110 with BonusNum 10 shows 10 on top
            // and 100 below.
            case EnumDefine.ShopProductT.Min:
                UIHelper.SetContent(m_LabelTitle, 246);

                textData = FileManager.findTextDataFromId(253);
                if (m_ShopData.BonusNum > 0)
                {
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat(textData.name, m_ShopData.BonusNum);
                    m_LabelDescTop.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                }
                else
                {
                    m_LabelDescTop.text = string.Empty;
                }
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            case EnumDefine.ShopProductT.RUBY:
                UIHelper.SetContent(m_LabelTitle, 246, true);

                textData = FileManager.findTextDataFromId(255);
                // The extra-ruby line shows only while AddNum > 0 and no first-purchase record
                // exists for SKey. Update clears it later if that record appears while the tile is
                // open.
                if (m_ShopData.AddNum > 0 &&
                    !PlayerDataManager.IsExistFirstPay(m_ShopData.SKey))      // [#68538] 해당 제품을 구매한 기록이 없을 경우에만 표시 (초기/추후 반영)
                {
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat(textData.name, m_ShopData.AddNum);
                    m_LabelDescTop.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                }
                else
                {
                    m_LabelDescTop.text = string.Empty;
                }

                gemTotalVal = 0;
                // During the EVENT_ADDRUBY season event the bottom line shows Event_ProductNum
                // instead of ProductNum. Unlike the Min case, no bonus is subtracted here.
                if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.EVENT_ADDRUBY))
                {
                    gemTotalVal = m_ShopData.Event_ProductNum;
                }
                else
                {
                    gemTotalVal = m_ShopData.ProductNum;
                }

                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, gemTotalVal);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            case EnumDefine.ShopProductT.TORCH:
                // A ProductNum of -1 selects a separate title with no description lines.
                // PushBuyBtn checks the same -1 to choose its own confirmation text.
                if (m_ShopData.ProductNum == -1)
                {
                    UIHelper.SetContent(m_LabelTitle, 798);
                    m_LabelDescTop.text = string.Empty;
                    m_LabelDescBottom.text = string.Empty;
                }
                else
                {
                    UIHelper.SetContent(m_LabelTitle, 247);

                    textData = FileManager.findTextDataFromId(254);
                    if (m_ShopData.BonusNum > 0)
                    {
                        GeneralDefine.m_SB.Length = 0;
                        GeneralDefine.m_SB.AppendFormat(textData.name, m_ShopData.BonusNum);
                        m_LabelDescTop.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                    }
                    else
                    {
                        m_LabelDescTop.text = string.Empty;
                    }
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                    m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                }
                break;
            // Same layout as TORCH. The only difference is the third argument passed to
            // UIHelper.SetContent for the title.
            case EnumDefine.ShopProductT.HORN:
                if (m_ShopData.ProductNum == -1)
                {
                    UIHelper.SetContent(m_LabelTitle, 798, true);
                    m_LabelDescTop.text = string.Empty;
                    m_LabelDescBottom.text = string.Empty;
                }
                else
                {
                    UIHelper.SetContent(m_LabelTitle, 247, true);

                    textData = FileManager.findTextDataFromId(254);
                    if (m_ShopData.BonusNum > 0)
                    {
                        GeneralDefine.m_SB.Length = 0;
                        GeneralDefine.m_SB.AppendFormat(textData.name, m_ShopData.BonusNum);
                        m_LabelDescTop.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                    }
                    else
                    {
                        m_LabelDescTop.text = string.Empty;
                    }
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                    m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                }
                break;
            // Item_Min and MP_POTION show the base count (ProductNum - BonusNum) with no top line.
            // They differ only in the SetContent flag used for the title.
            case EnumDefine.ShopProductT.Item_Min:
                UIHelper.SetContent(m_LabelTitle, 259);

                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            case EnumDefine.ShopProductT.MP_POTION:
                UIHelper.SetContent(m_LabelTitle, 259, true);

                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            // The generic title is set first and replaced when JobT is KG, AC or WZ. The three
            // checks are independent ifs, but a single JobT value can match at most one of them.
            case EnumDefine.ShopProductT.PREMIUM_WP:

                UIHelper.SetContent(m_LabelTitle, 249);

                // 초월(해당 직업에 특화된 무기 확률 상승)
                if (m_ShopData.JobT == EnumDefine.JobT.KG)
                {
                    UIHelper.SetContent(m_LabelTitle, 5173);
                }
                if (m_ShopData.JobT == EnumDefine.JobT.AC)
                {
                    UIHelper.SetContent(m_LabelTitle, 5174);
                }
                if (m_ShopData.JobT == EnumDefine.JobT.WZ)
                {
                    UIHelper.SetContent(m_LabelTitle, 5175);
                }

                // The bottom line comes from the description of the generic entry, whichever job
                // title was chosen above.
                textData = FileManager.findTextDataFromId(249);
                m_LabelDescBottom.text = textData.desc.Replace(@"\n", "\n").ToString();
                break;
            // ITEMCOLLECT_WP, ITEMCOLLECT_DEF and NORMAL_PARTS set only a title and keep both
            // descriptions empty.
            case EnumDefine.ShopProductT.ITEMCOLLECT_WP:
                UIHelper.SetContent(m_LabelTitle, 249);
                break;
            case EnumDefine.ShopProductT.PREMIUM_DEF:
                UIHelper.SetContent(m_LabelTitle, 250);

                // 초월(해당 직업에 특화된 방어구 확률 상승)
                if (m_ShopData.JobT == EnumDefine.JobT.KG)
                {
                    UIHelper.SetContent(m_LabelTitle, 5173, true);
                }
                if (m_ShopData.JobT == EnumDefine.JobT.AC)
                {
                    UIHelper.SetContent(m_LabelTitle, 5174, true);
                }
                if (m_ShopData.JobT == EnumDefine.JobT.WZ)
                {
                    UIHelper.SetContent(m_LabelTitle, 5175, true);
                }

                textData = FileManager.findTextDataFromId(250);
                m_LabelDescBottom.text = textData.desc.Replace(@"\n", "\n").ToString();
                break;
            case EnumDefine.ShopProductT.ITEMCOLLECT_DEF:
                UIHelper.SetContent(m_LabelTitle, 250);
                break;
            case EnumDefine.ShopProductT.PREMIUM_ACC:
                UIHelper.SetContent(m_LabelTitle, 251);

                textData = FileManager.findTextDataFromId(251);
                m_LabelDescBottom.text = textData.desc.Replace(@"\n", "\n").ToString();
                break;
            case EnumDefine.ShopProductT.NORMAL_PARTS:
                UIHelper.SetContent(m_LabelTitle, 252);
                break;
            // Ten-pull products format their own entry's description with ProductNum - BonusNum.
            // Example: 11 - 1 shows 10.
            case EnumDefine.ShopProductT.PREMIUM_WP10:
                UIHelper.SetContent(m_LabelTitle, 248);

                textData = FileManager.findTextDataFromId(248);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            case EnumDefine.ShopProductT.PREMIUM_DEF10:
                UIHelper.SetContent(m_LabelTitle, 356);

                textData = FileManager.findTextDataFromId(356);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            // ITEM takes its title and bottom text straight from the ShopData row.
            case EnumDefine.ShopProductT.ITEM:
                m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();
                m_LabelDescTop.text = string.Empty;
                m_LabelDescBottom.text = m_ShopData.BottomDesc.Replace(@"\n", "\n").ToString();
                break;
            // Growth stones show the base count below and take the title from the item reference
            // table. If the item row or its reference row is missing, the title stays empty.
            case EnumDefine.ShopProductT.GROWSTONE:
                m_LabelDescTop.text = string.Empty;

                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();

                ItemData itemData = FileManager.findItemFromId(m_ShopData.ItemID);
                if (itemData != null)
                {
                    ItemRefData itemRefData = FileManager.findItemRefFromId(itemData.Ref);
                    if (itemRefData != null)
                    {
                        m_LabelTitle.text = itemRefData.Name.Replace(@"\n", "\n").ToString();
                    }
                }
                break;
            // Item_Max shows only its TitleName. SetInfo hides the purchase button for it, and
            // PushBuyBtn opens a costume preview instead of a confirmation.
            case EnumDefine.ShopProductT.Item_Max:
                m_LabelDescTop.text = string.Empty;
                m_LabelDescBottom.text = string.Empty;
                m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();
                break;
            // The gift version subtracts BonusNum from either the event count or the normal count.
            // Example: Event_ProductNum 120 and BonusNum 20 show 100 during EVENT_ADDRUBY.
            case EnumDefine.ShopProductT.PRESENT_RUBY:
                m_LabelDescTop.text = string.Empty;

                textData = FileManager.findTextDataFromId(571);
                m_LabelTitle.text = textData.name.Replace(@"\n", "\n").ToString();

                gemTotalVal = 0;
                if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.EVENT_ADDRUBY))
                {
                    gemTotalVal = m_ShopData.Event_ProductNum - m_ShopData.BonusNum;
                }
                else
                {
                    gemTotalVal = m_ShopData.ProductNum - m_ShopData.BonusNum;
                }

                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, gemTotalVal);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            // While a subscription is running, the top line shows the remaining days; otherwise it
            // shows BonusNum through the entry's name format. The bottom line adds AddNum:
            // ProductNum 300 with AddNum 30 shows 330.
            case EnumDefine.ShopProductT.MONTHLY_RUBY:
                m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();

                textData = FileManager.findTextDataFromId(651);
                GeneralDefine.m_SB.Length = 0;
                int remainDay = PlayerDataManager.GetMonthlyRuby_RemainDay();
                if (remainDay > 0)
                    GeneralDefine.m_SB.AppendFormat(textData.desc, remainDay);
                else
                    GeneralDefine.m_SB.AppendFormat(textData.name, m_ShopData.BonusNum);
                m_LabelDescTop.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();

                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum + m_ShopData.AddNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            // Same scheme as MONTHLY_RUBY, using its own text entry and the EX remaining-day
            // counter.
            case EnumDefine.ShopProductT.Item2_Max:
                m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();

                textData = FileManager.findTextDataFromId(5363);
                GeneralDefine.m_SB.Length = 0;
                int remainDay2 = PlayerDataManager.GetMonthlyRubyEX_RemainDay();
                if (remainDay2 > 0)
                    GeneralDefine.m_SB.AppendFormat(textData.desc, remainDay2);
                else
                    GeneralDefine.m_SB.AppendFormat(textData.name, m_ShopData.BonusNum);

                m_LabelDescTop.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();

                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum + m_ShopData.AddNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            // Item2_Min and BUYGOLD_PARTS use fixed table texts. Their bottom line has no count
            // filled in.
            case EnumDefine.ShopProductT.Item2_Min:
                UIHelper.SetContent(m_LabelTitle, 662);
                m_LabelDescTop.text = string.Empty;
                UIHelper.SetContent(m_LabelDescBottom, 663);
                break;
            case EnumDefine.ShopProductT.BUYGOLD_PARTS:
                UIHelper.SetContent(m_LabelTitle, 662, true);
                m_LabelDescTop.text = string.Empty;
                UIHelper.SetContent(m_LabelDescBottom, 663);
                break;
            case EnumDefine.ShopProductT.PREMIUM_ACC10:
                UIHelper.SetContent(m_LabelTitle, 795);

                textData = FileManager.findTextDataFromId(795);
                m_LabelDescBottom.text = textData.desc.Replace(@"\n", "\n").ToString();
                break;
            // COSTUME_PACKAGE leaves all three labels empty, and SetInfo likewise writes no price
            // for it.
            case EnumDefine.ShopProductT.COSTUME_PACKAGE:
                break;
            case EnumDefine.ShopProductT.COLLABOGACHA:
                m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();
                m_LabelDescBottom.text = string.Empty;
                break;
            case EnumDefine.ShopProductT.COLLABOGACHA10:
                m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();
                m_LabelDescBottom.text = string.Empty;
                break;
            // Item3_Min, ATT_POTION and DEF_POTION use one text entry for both the title and the
            // top line, told apart by the SetContent flag. The base count is shown below.
            case EnumDefine.ShopProductT.Item3_Min:
                UIHelper.SetContent(m_LabelTitle, 5344);
                UIHelper.SetContent(m_LabelDescTop, 5344, true);
                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            case EnumDefine.ShopProductT.ATT_POTION:
                UIHelper.SetContent(m_LabelTitle, 5345);
                UIHelper.SetContent(m_LabelDescTop, 5345, true);

                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            case EnumDefine.ShopProductT.DEF_POTION:
                UIHelper.SetContent(m_LabelTitle, 5346);
                UIHelper.SetContent(m_LabelDescTop, 5346, true);

                textData = FileManager.findTextDataFromId(254);
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.ProductNum - m_ShopData.BonusNum);
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            // Pets reach this switch even with an item currency, because the early return above
            // excludes them. The text entry is picked by currency (RUBY, DEFAULT or DRAGONCLAW)
            // and formatted with no arguments, so it must hold no placeholders or AppendFormat
            // throws. PET uses the entry's name and PET_10 its desc.
            case EnumDefine.ShopProductT.PET:
                m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                {
                    textData = FileManager.findTextDataFromId(5420);
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT)
                {
                    textData = FileManager.findTextDataFromId(5422);
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
                {
                    textData = FileManager.findTextDataFromId(5423);
                }
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.name, new object[]{});
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            case EnumDefine.ShopProductT.PET_10:
                m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                {
                    textData = FileManager.findTextDataFromId(5420);
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT)
                {
                    textData = FileManager.findTextDataFromId(5422);
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
                {
                    textData = FileManager.findTextDataFromId(5423);
                }
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, new object[]{});
                m_LabelDescBottom.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
                break;
            // DAILY_GIFTPACK shows only its title.
            case EnumDefine.ShopProductT.DAILY_GIFTPACK:
                m_LabelTitle.text = m_ShopData.TitleName.Replace(@"\n", "\n").ToString();
                break;
        }
    }

    /// <summary>
    /// Moves and resizes the price label to one of two presets from UIHelper. The height is kept
    /// and only the width changes.
    /// </summary>
    private void SetPriceLabelStyle(PriceStyleT style)
    {
        if (style == PriceStyleT.DEFAULT)
        {
            m_LabelPriceNew.transform.localPosition = UIHelper.m_ShopPurchaseLabelPos_1;
            m_LabelPriceNew.SetDimensions(UIHelper.m_ShopPurchaseLabelDimesionsX_1, m_LabelPriceNew.height);
        }
        else if (style == PriceStyleT.SPRITE)
        {
            m_LabelPriceNew.transform.localPosition = UIHelper.m_ShopPurchaseLabelPos_2;
            m_LabelPriceNew.SetDimensions(UIHelper.m_ShopPurchaseLabelDimesionsX_2, m_LabelPriceNew.height);
        }
    }

    /// <summary>
    /// Turns the tile into the roulette entry: a fixed atlas sprite, roulette colours, and fixed
    /// title and price texts, with the currency sprite, bonus badge and simple-buy button hidden.
    /// m_ShopData is not touched, but once m_bRoulette is set PushBuyBtn no longer reads it.
    /// </summary>
    public void SetRoulette()
    {
        m_bRoulette = true;

        m_SpritePurchase.gameObject.SetActive(false);
        // Min equals DEFAULT in PriceStyleT, so this applies the layout used when no currency
        // sprite is shown, the same one MONEY prices get.
        SetPriceLabelStyle(PriceStyleT.Min);
        m_EventAddRubyObj.SetActive(false);

        UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", "PP_Atlas_UI_02", "BasicUI.unity3d");
        m_SpriteCenterImg.atlas = atlas;
        m_SpriteCenterImg.spriteName = "UI_ShopUnit_036";

        m_SpriteBG.color = UIHelper.m_ShopRouletteBGColor;
        m_SpriteTopLine.color = UIHelper.m_ShopRouletteTopLineColor;
        m_SpriteTitleBG.color = UIHelper.m_ShopRouletteTitleBGColor;

        m_LabelDescTop.text = string.Empty;
        m_LabelDescBottom.text = string.Empty;

        m_LabelTitle.gradientTop = UIHelper.m_ShopRouletteTitleColorU;
        m_LabelTitle.gradientBottom = UIHelper.m_ShopRouletteTitleColorD;

        UIHelper.SetContent(m_LabelTitle, 713, true);

        m_SimpleBuyBtnObj.SetActive(false);

        UIHelper.SetContent(m_LabelPriceNew, 330);

        m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[2];
        m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[2];

        m_PurchaseButtonNew.SetActive(true);
    }

    /// <summary>
    /// Binds a ShopData row to the tile and refreshes every visual part. The ProductT check runs
    /// first, so an out-of-range row only logs and returns. In that case the previous product's
    /// visuals and m_ShopData stay in place, while m_bRoulette has already been cleared. m_ShopData
    /// is assigned before RefreshMainImge and SetTitleLabel because both read the field instead of
    /// taking the row as an argument.
    /// </summary>
    public void SetInfo(ShopData data)
    {
        m_bRoulette = false;

        if (data.ProductT <= EnumDefine.ShopProductT.None || data.ProductT >= EnumDefine.ShopProductT.Max)
        {
            SDebug.Log("Error ProductT : " + data.ProductT.ToString());
            return;
        }

        // The lock overlay is hidden on every successful SetInfo. No code in this class shows it
        // again.
        m_LockObj.SetActive(false);

        m_ShopData = data;

        // Center 이미지
        RefreshMainImge();

        m_PurchaseButtonNew.SetActive(true);

        SetSpriteBG(m_ShopData.ProductT);
        SetTitleLabel(m_ShopData.ProductT, string.Empty);
        m_EventAddRubyObj.SetActive(false);

        TextData textData = null;

        // Each currency except MONEY shows its own purchase sprite with the SPRITE label layout.
        // MONEY hides the sprite and uses the plain layout. A PriceT that matches none of these
        // branches keeps whatever sprite and layout the tile had before.
        if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT)
        {
            SetPriceLabelStyle(PriceStyleT.SPRITE);
            m_SpritePurchase.gameObject.SetActive(true);
            m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_002";
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
        {
            SetPriceLabelStyle(PriceStyleT.SPRITE);
            m_SpritePurchase.gameObject.SetActive(true);
            m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_001";
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.MONEY)
        {
            SetPriceLabelStyle(PriceStyleT.Min);
            m_SpritePurchase.gameObject.SetActive(false);
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.FSPOINT)
        {
            SetPriceLabelStyle(PriceStyleT.SPRITE);
            m_SpritePurchase.gameObject.SetActive(true);
            m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_006";
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONSCALES)
        {
            SetPriceLabelStyle(PriceStyleT.SPRITE);
            m_SpritePurchase.gameObject.SetActive(true);
            m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_004";
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
        {
            SetPriceLabelStyle(PriceStyleT.SPRITE);
            m_SpritePurchase.gameObject.SetActive(true);
            m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_005";
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONHEART)
        {
            SetPriceLabelStyle(PriceStyleT.SPRITE);
            m_SpritePurchase.gameObject.SetActive(true);
            m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_003";
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.HALLOWEENCANDY)
        {
            SetPriceLabelStyle(PriceStyleT.SPRITE);
            m_SpritePurchase.gameObject.SetActive(true);
            m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_007";
        }

        // The price gradient tables are indexed by the currency enum's integer value.
        m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[(int)m_ShopData.PriceT];
        m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[(int)m_ShopData.PriceT];

        // Most products show the price through {0:n0}, a grouped integer with no decimals.
        // Example: 12345 appears as 12,345 in an English culture, and any fractional part is
        // dropped by the int cast. RUBY, PRESENT_RUBY, both monthly products and the daily gift
        // pack instead format Price through text entry 245, without the cast.
        if (m_ShopData.ProductT == EnumDefine.ShopProductT.TORCH)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.HORN)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.RUBY)
        {
            textData = FileManager.findTextDataFromId(245);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_WP)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_DEF)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.PRESENT_RUBY)
        {
            textData = FileManager.findTextDataFromId(245);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.Item_Max)
        {
            // Item_Max writes no price and hides the purchase button. COSTUME_PACKAGE writes
            // nothing. Both keep whatever text the price label already holds.
            m_PurchaseButtonNew.SetActive(false);
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.MONTHLY_RUBY)
        {
            textData = FileManager.findTextDataFromId(245);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }          
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.Item2_Max)
        {
            textData = FileManager.findTextDataFromId(245);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }          
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.Item2_Min || m_ShopData.ProductT == EnumDefine.ShopProductT.BUYGOLD_PARTS)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();            
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_ACC10)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.COSTUME_PACKAGE)
        {
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.DAILY_GIFTPACK)
        {
            textData = FileManager.findTextDataFromId(245);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(textData.desc, m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }
        else
        {            
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_ShopData.Price);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }


        #region StepUpGatcha
        // 스텝업 뽑기 여부와 가격
        m_bEnableStepupGacha = false;
        // Both step-up fields are reset on each call, so a tile rebound to another product never
        // keeps an old step-up price.
        m_StepUpPrice = 0;
        // A step-up price is looked up only after the gacha tutorial is cleared and while the
        // STEPUPGACHA event runs. Single weapon and armour pulls share the Min step-up track, and
        // the ten-pull versions share PARTS_10. Each track is indexed by how many times it has
        // been bought.
        if (ExTutorialManager.IsClearGachaTutorial() && PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.STEPUPGACHA))
        {
            if (m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_WP || m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_DEF)
            {
                int buyCount = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.Min);
                m_StepUpPrice = FileManager.GetStepUpGachaRuby(EnumDefine.StepUpGachaT.Min, buyCount);
            }
            else if (m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_WP10 || m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_DEF10)
            {
                int buyCount = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.PARTS_10);
                m_StepUpPrice = FileManager.GetStepUpGachaRuby(EnumDefine.StepUpGachaT.PARTS_10, buyCount);
            }
        }

        // Step-up counts as active only when its price is positive and differs from the list
        // price. Example: Price 300 with step-up 150 shows 150 and enables it, while a step-up
        // price of 300 leaves the normal label and the flag false.
        if (m_StepUpPrice > 0 && m_ShopData.Price != m_StepUpPrice)
        {
            m_bEnableStepupGacha = true;
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_StepUpPrice);
            m_LabelPriceNew.text = GeneralDefine.m_SB.Replace(@"\n", "\n").ToString();
        }
        #endregion

        // The simple-buy button is hidden first and shown again only for PREMIUM_WP, PREMIUM_DEF,
        // PREMIUM_ACC, Item_Max, COLLABOGACHA and PET. RUBY and PRESENT_RUBY also show the bonus
        // badge while EVENT_ADDRUBY runs.
        m_SimpleBuyBtnObj.SetActive(false);

        switch (m_ShopData.ProductT)
        {
            case EnumDefine.ShopProductT.Min:
                break;
            case EnumDefine.ShopProductT.RUBY:
                if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.EVENT_ADDRUBY))
                {
                    m_EventAddRubyObj.SetActive(true);
                    UIHelper.SetContent(m_LabelEventAddRuby, 678);
                }
                break;
            case EnumDefine.ShopProductT.TORCH:
                break;
            case EnumDefine.ShopProductT.HORN:
                break;
            case EnumDefine.ShopProductT.Item_Min:
                break;
            case EnumDefine.ShopProductT.MP_POTION:
                break;
            case EnumDefine.ShopProductT.PREMIUM_WP:
                m_SimpleBuyBtnObj.SetActive(true);
                break;
            case EnumDefine.ShopProductT.ITEMCOLLECT_WP:
                break;
            case EnumDefine.ShopProductT.PREMIUM_DEF:
                m_SimpleBuyBtnObj.SetActive(true);
                break;
            case EnumDefine.ShopProductT.ITEMCOLLECT_DEF:
                break;
            case EnumDefine.ShopProductT.PREMIUM_ACC:
                m_SimpleBuyBtnObj.SetActive(true);
                break;
            case EnumDefine.ShopProductT.NORMAL_PARTS:
                break;
            case EnumDefine.ShopProductT.PREMIUM_WP10:
                break;
            case EnumDefine.ShopProductT.PREMIUM_DEF10:
                break;
            case EnumDefine.ShopProductT.GROWSTONE:
                break;
            case EnumDefine.ShopProductT.Item_Max:
                m_SimpleBuyBtnObj.SetActive(true);
                break;
            case EnumDefine.ShopProductT.PRESENT_RUBY:
                if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.EVENT_ADDRUBY))
                {
                    m_EventAddRubyObj.SetActive(true);
                    UIHelper.SetContent(m_LabelEventAddRuby, 678);
                }
                break;
            case EnumDefine.ShopProductT.MONTHLY_RUBY:
                break;
            case EnumDefine.ShopProductT.Item2_Max:
                break;
            case EnumDefine.ShopProductT.Item2_Min:
                break;
            case EnumDefine.ShopProductT.BUYGOLD_PARTS:
                break;
            case EnumDefine.ShopProductT.PREMIUM_ACC10:
                break;
            case EnumDefine.ShopProductT.COLLABOGACHA:
                m_SimpleBuyBtnObj.SetActive(true);
                break;
            case EnumDefine.ShopProductT.PET:
                m_SimpleBuyBtnObj.SetActive(true);
                break;
            case EnumDefine.ShopProductT.PET_10:
                break;
            case EnumDefine.ShopProductT.DAILY_GIFTPACK:
                break;
        }
    }

    /// <summary>
    /// Reuses the bonus badge for the step-up note. It reads the flag computed by the last SetInfo,
    /// so it should be called after SetInfo. When step-up is inactive it also hides an
    /// EVENT_ADDRUBY badge that SetInfo may have shown.
    /// </summary>
    public void CheckStepUpGacha_ToolTip()
    {
        if (m_bEnableStepupGacha)
        {
            m_EventAddRubyObj.SetActive(true);
            UIHelper.SetContent(m_LabelEventAddRuby, 5254);
        }
        else
            m_EventAddRubyObj.SetActive(false);
    }

    /// <summary>
    /// Loads the product's atlas from the basic UI bundle and picks the centre sprite. For Item_Max
    /// the icon field is a format string filled with the active job's name, so one row yields a
    /// job-specific sprite. For other products the sprite changes only when both the atlas and icon
    /// names are non-empty; otherwise the previous sprite stays.
    /// </summary>
    private void RefreshMainImge()
    {
        if (m_ShopData == null)
        {
            SDebug.Log("Error ShotData Null");
            return;
        }

        if (m_ShopData.ProductT == EnumDefine.ShopProductT.Item_Max)
        {
            UIAtlas uiAtlas = UIHelper.LoadAtlas("UIs/__Basic/", m_ShopData.MainImg_Atlas, "BasicUI.unity3d");
            m_SpriteCenterImg.atlas = uiAtlas;

            EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(m_ShopData.MainImg_Icon, EnumDefine.m_JobTNames[(int)jobT]);
            m_SpriteCenterImg.spriteName = GeneralDefine.m_SB.ToString();
        }
        else
        {
            if (m_ShopData.MainImg_Atlas != string.Empty &&
                m_ShopData.MainImg_Icon != string.Empty)
            {
                UIAtlas uiAtlas = UIHelper.LoadAtlas("UIs/__Basic/", m_ShopData.MainImg_Atlas, "BasicUI.unity3d");
                m_SpriteCenterImg.atlas = uiAtlas;
                m_SpriteCenterImg.spriteName = m_ShopData.MainImg_Icon;
            }
        }
    }

    /// <summary>
    /// Popup callback that opens inventory arrangement for the group recorded in m_LackInvenGroupT
    /// by the last failed capacity check.
    /// </summary>
    public void GoInvenUIFunc()
    {
        UIHelper.ShowInvenArrangeUI(m_LackInvenGroupT);
    }

    /// <summary>
    /// Popup callback that opens the inventory-extension screen for the same recorded group.
    /// </summary>
    public void GoInvenUIExtendFunc()
    {
        UIHelper.ShowInvenArrangeExtendUI(m_LackInvenGroupT);
    }

    /// <summary>
    /// Confirm callback for the costume package. It resolves the first open costume row for the
    /// tile's job, follows its PackageID to the package row and checks costume inventory room. It
    /// then either fakes a result for the parent (local test mode) or sends the shop request.
    /// Unlike PopupSel_BuyOK, the room check here also runs in local test mode, and there is no
    /// currency check.
    /// </summary>
    public void PopupSel_PackageBuyOK()
    {
        ShopData costumeData = null;
        List<ShopData> costumes = FileManager.findOpenCostumeData(m_ShopData.JobT);
        // Only the first entry of the open costume list is used. A null or empty list ends the
        // purchase with a log message.
        if (costumes != null && costumes.Count > 0)
        {
            //costumeContent : 코스튬 상품데이터
            costumeData = costumes[0];
        }

        if (costumeData == null)
        {
            SDebug.Log("Error : Not Found Costume Data. ShopID : " + m_ShopData.ID);
            return;
        }

        //costumePacakgeContent : 코스튬 패키지 상품데이터
        ShopData costumePacakgeContent = FileManager.findIfShopDataFromId(costumeData.PackageID);
        if (costumePacakgeContent == null)
        {
            SDebug.Log("Error : Not Found Costume Data. ShopPackageID : " + costumeData.PackageID);
            return;
        }

        // Free costume slots are the global ISM_COSTUME maximum minus the costume items held. The
        // package's ProductNum is the amount that must fit.
        int emptyInvenCnt = (int)FileManager.findGlobalRefFromId("ISM_COSTUME").Max - ItemHelper.GetNumInvenItem(EnumDefine.ItemGroupT.Costume);
        int buyEmtptyInvenCnt = costumePacakgeContent.ProductNum;

        ItemData costumeItemData = FileManager.findItemFromId(costumePacakgeContent.ItemID);

        PackageItemData costumepacakgeData = costumeItemData != null ? FileManager.findPackageItemData((int)costumeItemData.SubType) : null;

        EnumDefine.ItemGroupT itemGroupT = EnumDefine.ItemGroupT.Costume;

        // Stackable items count free room as empty slots times the stack size, plus the space left
        // in existing stacks. Example: 3 empty slots, StackC 10 and 4 spare in stacks give 34, so
        // buying 35 shows the full-inventory popup. With StackC 1 only empty slots count. A
        // missing item row or a StackC of 0 skips the check.
        if (costumeItemData != null)
        {
            if (costumeItemData.StackC > 1)
            {
                int emptyStackNum = ItemHelper.GetEmptyNumInInvenStack(costumePacakgeContent.ItemID);
                int totalEmtpyInvenCnt = emptyInvenCnt * costumeItemData.StackC + emptyStackNum;

                if (buyEmtptyInvenCnt > totalEmtpyInvenCnt)
                {
                    // The group is stored before the popup opens, so the popup's inventory button
                    // opens the right group.
                    m_LackInvenGroupT = itemGroupT;

                    UIHelper.PopupUI_SmallSellEX(null, GoInvenUIFunc, 265, false, 265, true, 562, false);
                    return;
                }
            }
            else if (costumeItemData.StackC == 1
                && emptyInvenCnt < buyEmtptyInvenCnt)
            {
                m_LackInvenGroupT = itemGroupT;

                UIHelper.PopupUI_SmallSellEX(null, GoInvenUIFunc, 265, false, 265, true, 562, false);
                return;
            }
        }


        // 로컬 테스트
        if (DebugForTestUI.IsLocalTest())
        {
            // Local test mode builds a fake result from the first owned parts item instead of
            // contacting the server. It creates ProductNum entries when ProductNum exceeds 10 and
            // one entry otherwise, all at enchant level 1. items[0] is read directly, so the parts
            // inventory must not be empty.
            if (m_ParentObj != null)
            {
                List<_BaseItem> items = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts);
                int partsInvenIdx = items[0].GetUid();
                int partsTableIdx = items[0].GetId();

                int enchantLevel = 1;

                List<tItemData> resultItems = new List<tItemData>();
                if (costumePacakgeContent.ProductNum > 10)
                {
                    for (int i = 0; i < costumePacakgeContent.ProductNum; i++)
                    {
                        tItemData randomData = new tItemData();
                        randomData.iid = partsInvenIdx;
                        randomData.icd = partsTableIdx;
                        randomData.lvl = enchantLevel;

                        resultItems.Add(randomData);
                    }
                }
                else
                {
                    tItemData randomData = new tItemData();
                    randomData.iid = partsInvenIdx;
                    randomData.icd = partsTableIdx;
                    randomData.lvl = enchantLevel;

                    resultItems.Add(randomData);
                }

                // The fake result goes to the parent's ShopUI or GachaUI component, chosen by
                // m_ParentName. The multiplied price is passed as Price * 10.
                if (m_ParentName == "Shop")
                {
                    ShopUI parent = m_ParentObj.GetComponent<ShopUI>();
                    parent.RecvBuy(costumePacakgeContent.ItemID, costumePacakgeContent.PriceT, (int)costumePacakgeContent.Price, costumePacakgeContent.ProductT, (int)costumePacakgeContent.Price * 10, resultItems);
                }
                else if (m_ParentName == "Gacha")
                {
                    GachaUI parent = m_ParentObj.GetComponent<GachaUI>();
                    parent.RecvBuy(costumePacakgeContent.ItemID, costumePacakgeContent.PriceT, (int)costumePacakgeContent.Price, costumePacakgeContent.ProductT, (int)costumePacakgeContent.Price * 10, resultItems);
                }
            }
        }
        else
        {
            if (m_ParentObj)
            {
                // The parent receives the package's shop ID through SendMessage before the request
                // is sent.
                m_ParentObj.SendMessage("RecvShopIDForBuy", costumePacakgeContent.ID);
            }

            // A row whose JobT is None is bought for the currently active job; otherwise the row's
            // own job is sent.
            EnumDefine.JobT setJobT = EnumDefine.JobT.None;
            if (costumePacakgeContent.JobT == EnumDefine.JobT.None)
            {
                setJobT = PlayerDataManager.GetActiveJobT();
            }
            else
            {
                setJobT = costumePacakgeContent.JobT;
            }

            // Shop parents send ShopT.Min and gacha parents send ShopT.Gacha. Any other parent
            // name sends no request, even though the parent was already notified above.
            if (m_ParentName == "Shop")
            {
                HttpSendHelper.Instance.SendMsg_Shop(EnumDefine.ShopT.Min, costumePacakgeContent.ID, setJobT);
            }
            else if (m_ParentName == "Gacha")
            {
                HttpSendHelper.Instance.SendMsg_Shop(EnumDefine.ShopT.Gacha, costumePacakgeContent.ID, setJobT);
            }
        }
    }

    /// <summary>
    /// Confirm callback shared by most products. It re-checks the torch and horn caps, then,
    /// outside local test mode, verifies inventory room and currency balance. Each failure shows a
    /// popup and stops. Finally it either fakes a result for the parent or sends the purchase to
    /// the server.
    /// </summary>
    public void PopupSel_BuyOK()
    {
        if (m_ShopData == null)
        {
            SDebug.Log("Error ShopData Null");
            return;
        }

        // The cap check from PushBuyBtn is repeated at confirm time, so the purchase is refused if
        // the count reached its maximum while the popup was open.
        if (m_ShopData.ProductT == EnumDefine.ShopProductT.TORCH)
        {
            TextData text = FileManager.findTextDataFromId(229);
            if (PlayerDataManager.GetPlayKey() >= PlayerDataManager.GetMaxTorchNum())
            {
                UIHelper.PopupUI_SmallOk(801, null, new object[] { text.name });
                return;
            }
        }
        else if (m_ShopData.ProductT == EnumDefine.ShopProductT.HORN)
        {
            TextData text = FileManager.findTextDataFromId(229);
            if (PlayerDataManager.GetHorn() >= PlayerDataManager.GetMaxHornNum())
            {
                UIHelper.PopupUI_SmallOk(801, null, new object[] { text.desc });
                return;
            }
        }

        if (!DebugForTestUI.IsLocalTest())
        {
            // Pets need ProductNum free slots in both the Pet group and the Min group, checked in
            // that order. Example: 50 pet slots, 48 pets held and ProductNum 10 leave 2 < 10,
            // which stops with the popup for the Pet group.
            if (m_ShopData.ProductT == EnumDefine.ShopProductT.PET ||
                m_ShopData.ProductT == EnumDefine.ShopProductT.PET_10)
            {
                EnumDefine.ItemGroupT itemGroupT = EnumDefine.ItemGroupT.Pet;

                int emptyStackNum = PlayerDataManager.GetInvenSize(itemGroupT) - ItemHelper.GetNumInvenItem(itemGroupT);
                int productNum = m_ShopData.ProductNum;
                if (emptyStackNum < productNum)
                {
                    m_LackInvenGroupT = itemGroupT;

                    UIHelper.PopupUI_SmallSellEX2(null, GoInvenUIFunc, GoInvenUIExtendFunc, 265, false, 265, true, 137, false, 264, false);
                    return;
                }

                itemGroupT = EnumDefine.ItemGroupT.Min;

                emptyStackNum = PlayerDataManager.GetInvenSize(itemGroupT) - ItemHelper.GetNumInvenItem(itemGroupT);
                if (emptyStackNum < productNum)
                {
                    m_LackInvenGroupT = itemGroupT;

                    UIHelper.PopupUI_SmallSellEX2(null, GoInvenUIFunc, GoInvenUIExtendFunc, 265, false, 265, true, 137, false, 264, false);
                    return;
                }
            }
            else if (m_ShopData.ProductT == EnumDefine.ShopProductT.Item_Max)
            {
                // Costume products (Item_Max) need ProductNum empty costume slots. Stacks are not
                // considered.
                EnumDefine.ItemGroupT itemGroupT = EnumDefine.ItemGroupT.Costume;

                int emptyStackNum = PlayerDataManager.GetInvenSize(itemGroupT) - ItemHelper.GetNumInvenItem(itemGroupT);
                int productNum = m_ShopData.ProductNum;
                if (emptyStackNum < productNum)
                {
                    m_LackInvenGroupT = itemGroupT;

                    UIHelper.PopupUI_SmallSellEX2(null, GoInvenUIFunc, GoInvenUIExtendFunc, 265, false, 265, true, 137, false, 562, false);
                    return;
                }
            }
            else if ((m_ShopData.ProductT >= EnumDefine.ShopProductT.Item_Min && m_ShopData.ProductT < EnumDefine.ShopProductT.ITEM)
                || (m_ShopData.ProductT >= EnumDefine.ShopProductT.PRESENT_RUBY && m_ShopData.ProductT < EnumDefine.ShopProductT.Item3_Min)
                || (m_ShopData.ProductT >= EnumDefine.ShopProductT.ATT_POTION && m_ShopData.ProductT < EnumDefine.ShopProductT.Max - 1))
            {
                // Products in three ordinal ranges of ShopProductT check room in the group derived
                // from the item's type, using the same stack formula as the costume package. The
                // ranges are Item_Min up to ITEM, PRESENT_RUBY up to Item3_Min, and ATT_POTION up
                // to Max - 1, with each upper bound excluded.
                int productNum = m_ShopData.ProductNum;
                ItemData itemData = FileManager.findItemFromId(m_ShopData.ItemID);

                if (itemData != null)
                {
                    EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupT((EnumDefine.ItemT)itemData.Type);

                    int emptyStackNum = PlayerDataManager.GetInvenSize(itemGroupT) - ItemHelper.GetNumInvenItem(itemGroupT);
                    if (itemData.StackC > 1)
                    {
                        int totalEmptyNum = emptyStackNum * itemData.StackC + ItemHelper.GetEmptyNumInInvenStack(m_ShopData.ItemID);
                        if (productNum > totalEmptyNum)
                        {
                            m_LackInvenGroupT = itemGroupT;

                            UIHelper.PopupUI_SmallSellEX2(null, GoInvenUIFunc, GoInvenUIExtendFunc, 265, false, 265, true, 137, false, 264, false);
                            return;
                        }
                    }
                    else if (itemData.StackC == 1
                        && emptyStackNum < productNum)
                    {
                        m_LackInvenGroupT = itemGroupT;

                        UIHelper.PopupUI_SmallSellEX2(null, GoInvenUIFunc, GoInvenUIExtendFunc, 265, false, 265, true, 137, false, 264, false);
                        return;
                    }
                }
            }

            // 캐시(티끌)이 부족한 경우
            if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT
                && PlayerDataManager.GetGold() < m_ShopData.Price)
            {
                UIHelper.PopupUI_SmallOk(272);
                return;
            }

            // 젬(루비)이 부족한 경우
            if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
            {
                // With step-up active, the ruby balance is compared against m_StepUpPrice, the
                // price shown on the tile and in the step-up popup. Otherwise it is compared
                // against Price.
                if (m_bEnableStepupGacha)
                {
                    if (PlayerDataManager.GetRuby() < m_StepUpPrice)
                    {
                        UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269, false);
                        return;
                    }
                }
                else
                {
                    if (PlayerDataManager.GetRuby() < m_ShopData.Price)
                    {
                        UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269, false);
                        return;
                    }
                }
            }
            else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.FSPOINT)
            {
                // FSPOINT, dragon scales, claws, hearts and Halloween candy each compare their own
                // balance with Price and show a currency-specific message. The four item
                // currencies count the held units of PriceItemID.
                if (PlayerDataManager.GetFSPoint() < m_ShopData.Price)
                {
                    UIHelper.PopupUI_SmallOk(274);
                    return;
                }
            }
            else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONSCALES)
            {
                if (PlayerDataManager.GetItemNum(m_ShopData.PriceItemID) < m_ShopData.Price)
                {
                    UIHelper.PopupUI_SmallOk(530);
                    return;
                }
            }
            else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
            {
                if (PlayerDataManager.GetItemNum(m_ShopData.PriceItemID) < m_ShopData.Price)
                {
                    UIHelper.PopupUI_SmallOk(531);
                    return;
                }
            }
            else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONHEART)
            {
                if (PlayerDataManager.GetItemNum(m_ShopData.PriceItemID) < m_ShopData.Price)
                {
                    UIHelper.PopupUI_SmallOk(532);
                    return;
                }
            }
            else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.HALLOWEENCANDY)
            {
                if (PlayerDataManager.GetItemNum(m_ShopData.PriceItemID) < m_ShopData.Price)
                {
                    UIHelper.PopupUI_SmallOk(629);
                    return;
                }
            }
        }

        // 로컬 테스트
        if (DebugForTestUI.IsLocalTest())
        {
            // Local test mode fabricates the result from the first owned pet, so the pet inventory
            // must not be empty. Above 10 units, each entry also gets empty mo, opt and ropt
            // strings and an rs array of seven zeros; the single-entry case leaves those fields
            // unset.
            if (m_ParentObj != null)
            {
                List<_BaseItem> items = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Pet);
                int petInvenIdx = items[0].GetUid();
                int petTableIdx = items[0].GetId();

                int enchantLevel = 1;

                List<tItemData> resultItems = new List<tItemData>();
                if (m_ShopData.ProductNum > 10)
                {
                    for (int i = 0; i < m_ShopData.ProductNum; i++)
                    {
                        tItemData randomData = new tItemData();
                        randomData.iid = petInvenIdx;
                        randomData.icd = petTableIdx;
                        randomData.lvl = enchantLevel;
                        // 펫 데이터 전송 정보
                        randomData.mo = string.Empty;
                        randomData.opt = string.Empty;
                        randomData.ropt = string.Empty;
                        randomData.rs = new int[7];

                        for (int j = 0; j < 7; j++)
                        {
                            randomData.rs[j] = 0;
                        }

                        resultItems.Add(randomData);
                    }
                }
                else
                {
                    tItemData randomData = new tItemData();
                    randomData.iid = petInvenIdx;
                    randomData.icd = petTableIdx;
                    randomData.lvl = enchantLevel;

                    resultItems.Add(randomData);
                }

                // The parent receives the ID, currency, price, product type, Price * 10 and the
                // fake items through RecvBuy on its ShopUI or GachaUI component.
                if (m_ParentName == "Shop")
                {
                    ShopUI parent = m_ParentObj.GetComponent<ShopUI>();
                    parent.RecvBuy(m_ShopData.ID, m_ShopData.PriceT, (int)m_ShopData.Price, m_ShopData.ProductT, (int)m_ShopData.Price * 10, resultItems);
                }
                else if (m_ParentName == "Gacha")
                {
                    GachaUI parent = m_ParentObj.GetComponent<GachaUI>();
                    parent.RecvBuy(m_ShopData.ID, m_ShopData.PriceT, (int)m_ShopData.Price, m_ShopData.ProductT, (int)m_ShopData.Price * 10, resultItems);
                }
            }
        }
        else
        {
            ShopData gachaContent = null;

            // Costume-category rows are replaced by the first open costume row for the tile's job,
            // and that row's ID and JobT are sent. Other rows are sent as they are.
            if (m_ShopData.CategoryT == EnumDefine.ShopCategoryT.COSTUME)
            {
                List<ShopData> costumes = FileManager.findOpenCostumeData(m_ShopData.JobT);
                if (costumes != null && costumes.Count > 0)
                {
                    gachaContent = costumes[0];
                }

                if (gachaContent == null)
                {
                    SDebug.Log("Error : Not Found Costume Data. ShopID : " + m_ShopData.ID);
                    return;
                }
            }
            else
            {
                gachaContent = m_ShopData;
            }

            // The parent is tested through Unity's object-to-bool conversion, so a destroyed
            // parent also skips the message.
            if (m_ParentObj)
            {
                m_ParentObj.SendMessage("RecvShopIDForBuy", gachaContent.ID);
            }

            EnumDefine.JobT setJobT = EnumDefine.JobT.None;
            if (gachaContent.JobT == EnumDefine.JobT.None)
            {
                setJobT = PlayerDataManager.GetActiveJobT();
            }
            else
            {
                setJobT = gachaContent.JobT;
            }

            if (m_ParentName == "Shop")
            {
                HttpSendHelper.Instance.SendMsg_Shop(EnumDefine.ShopT.Min, gachaContent.ID, setJobT);
            }
            else if (m_ParentName == "Gacha")
            {
                HttpSendHelper.Instance.SendMsg_Shop(EnumDefine.ShopT.Gacha, gachaContent.ID, setJobT);
            }
        }
    }

    /// <summary>
    /// Sends the row to an object named PF_GachaUI found in the scene. When that object is absent,
    /// the press has no visible effect.
    /// </summary>
    private void PopupBuyRare(ShopData sdata)
    {
        GameObject getGameObject = GameObject.Find("PF_GachaUI");

        if (getGameObject != null)
        {
            getGameObject.SendMessage("SetRareGacha", sdata);
        }
    }

    /// <summary>
    /// Shows the ruby purchase confirmation. With BonusNum &gt; 0 the popup text also receives the
    /// bonus; otherwise it gets only ProductNum. Confirming calls InAppBuyRuby.
    /// </summary>
    private void BuyRuby()
    {
        // GM_BONUS 시즌이벤트
        // 루비 구매 팝업에 보너스량 추가 표시
        if (m_ShopData.BonusNum > 0)
        {
            UIHelper.PopupUI_SmallSell(5205, new PopUpSmallSelUI.FuncOK(InAppBuyRuby), null, new object[] { m_ShopData.ProductNum, m_ShopData.BonusNum });
        }
        else
        {
            UIHelper.PopupUI_SmallSell(312, new PopUpSmallSelUI.FuncOK(InAppBuyRuby), null, new object[] { m_ShopData.ProductNum });
        }
    }

    /// <summary>
    /// Starts the store purchase for the row's MarketID through IABManager. The monthly, monthly EX
    /// and daily gift pack OK handlers do the same with the current m_ShopData.
    /// </summary>
    private void InAppBuyRuby()
    {
        string marketProductID = string.Empty;

        marketProductID = m_ShopData.MarketID;

        IABManager.Instance.BuyProduct(marketProductID);
    }

    /// <summary>
    /// Gift rubies are not bought here. The row is passed to the lobby scene's
    /// OnEnterPresentRubyMode, and nothing happens if no _LobbyScene object exists.
    /// </summary>
    private void BuyPresentRuby()
    {
        GameObject getGameObject = GameObject.Find("_LobbyScene");

        if (getGameObject != null)
        {
            getGameObject.SendMessage("OnEnterPresentRubyMode", m_ShopData);
        }
    }

    /// <summary>
    /// The popup gets ProductNum, BonusNum and ProductNum + AddNum, for example 300, 50 and 330
    /// when AddNum is 30. Confirming calls BuyMonthlyRubyOK.
    /// </summary>
    private void BuyMonthlyRuby()
    {
        int productNum = m_ShopData.ProductNum;
        int bonusNum = m_ShopData.BonusNum;
        int addRuby = m_ShopData.ProductNum + m_ShopData.AddNum;
        UIHelper.PopupUI_SmallSell(653, new PopUpSmallSelUI.FuncOK(BuyMonthlyRubyOK), null, new object[] { productNum, bonusNum, addRuby });
    }

    /// <summary>
    /// Passes the same three values for the EX product with its own text entry. Confirming calls
    /// BuyMonthlyRubyEXOK.
    /// </summary>
    private void BuyMonthlyRubyEX()
    {
        int productNum = m_ShopData.ProductNum;
        int bonusNum = m_ShopData.BonusNum;
        int addRuby = m_ShopData.ProductNum + m_ShopData.AddNum;
        UIHelper.PopupUI_SmallSell(5333, new PopUpSmallSelUI.FuncOK(BuyMonthlyRubyEXOK), null, new object[] { productNum, bonusNum, addRuby });
    }

    private void BuyMonthlyRubyOK()
    {
        string marketProductID = string.Empty;

        marketProductID = m_ShopData.MarketID;

        IABManager.Instance.BuyProduct(marketProductID);
    }
    private void BuyMonthlyRubyEXOK()
    {
        string marketProductID = string.Empty;

        marketProductID = m_ShopData.MarketID;

        IABManager.Instance.BuyProduct(marketProductID);
    }

    /// <summary>
    /// Reached straight from PushBuyBtn, without a confirmation popup.
    /// </summary>
    private void BuyDailyGiftPackOK()
    {
        string marketProductID = string.Empty;

        marketProductID = m_ShopData.MarketID;

        IABManager.Instance.BuyProduct(marketProductID);
    }

    /// <summary>
    /// Entry point of the purchase button. Roulette tiles are forwarded to the lobby. Otherwise a
    /// sound plays and a confirmation, notice or age-check popup is chosen by product and currency
    /// type, usually with PopupSel_BuyOK as the OK callback. m_ShopData is read without a null
    /// check, so SetInfo must have run.
    /// </summary>
    public void PushBuyBtn()
    {
        if (m_bRoulette)
        {
            GameObject lobbyScenceObject = GameObject.Find("_LobbyScene");
            if (lobbyScenceObject != null)
            {
                lobbyScenceObject.SendMessage("PushRouletteBtn");
            }
            return;
        }

        TextData text = null;
        TextData priceItemName = null;

        SndManager.PlaySnd(33);

        // Non-pet products priced in an item currency all use one popup format and return before
        // the product switch. The popup gets the title, currency name, price, units held and
        // ProductNum. Scales and claws share text entry 528, through its name and desc fields
        // respectively.
        if (m_ShopData.ProductT != EnumDefine.ShopProductT.PET && m_ShopData.ProductT != EnumDefine.ShopProductT.PET_10)
        {
            if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONSCALES)
            {
                priceItemName = FileManager.findTextDataFromId(528);

                UIHelper.PopupUI_SmallSell(5309, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, priceItemName.name, m_ShopData.Price, PlayerDataManager.GetItemNum(m_ShopData.PriceItemID), m_ShopData.ProductNum });

                return;
            }

            if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
            {
                priceItemName = FileManager.findTextDataFromId(528);

                UIHelper.PopupUI_SmallSell(5309, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, priceItemName.desc, m_ShopData.Price, PlayerDataManager.GetItemNum(m_ShopData.PriceItemID), m_ShopData.ProductNum });

                return;
            }

            if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONHEART)
            {
                priceItemName = FileManager.findTextDataFromId(529);

                UIHelper.PopupUI_SmallSell(5309, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, priceItemName.name, m_ShopData.Price, PlayerDataManager.GetItemNum(m_ShopData.PriceItemID), m_ShopData.ProductNum });

                return;
            }

            if (m_ShopData.PriceT == EnumDefine.ShopPriceT.HALLOWEENCANDY)
            {
                priceItemName = FileManager.findTextDataFromId(5313);

                UIHelper.PopupUI_SmallSell(5309, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, priceItemName.name, m_ShopData.Price, PlayerDataManager.GetItemNum(m_ShopData.PriceItemID), m_ShopData.ProductNum });

                return;
            }
        }

        switch (m_ShopData.ProductT)
        {
            // Min products get a popup only for RUBY or FSPOINT prices. Any other currency makes
            // the press do nothing.
            case EnumDefine.ShopProductT.Min:
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                {
                    UIHelper.PopupUI_SmallSell(311, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.ProductNum, m_ShopData.Price });
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.FSPOINT)
                {
                    UIHelper.PopupUI_SmallSell(309, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, m_ShopData.Price });
                }
                break;
            case EnumDefine.ShopProductT.RUBY:
                // Ruby purchases stop with a notice while GeneralDefine.m_bBuyRuby is false. Only
                // a stored age value of 1 skips the age dialog. Any other value opens the
                // three-choice dialog, whose callbacks record the choice and ask for confirmation.
                if (GeneralDefine.m_bBuyRuby == false)
                {
                    UIHelper.PopupUI_SmallOk(433);
                }
                else
                {
                    // 연령인증 된 경우는 다음 섹스로 진행
                    int slv = PlayerDataManager.GetAgeVerification();
                    if (slv == 1)
                    {
                        BuyRuby();
                    }
                    else    // 연령인증 미실시. 연령인증 창을 띄워준다.
                    {
                        UIHelper.PopupUI_SmallSellEX3(AgeVerification_Child, AgeVerification_Youth, AgeVerification_Adult, AgeVerificationClose, 813, false, 813, true, 814, false, 814, true);
                    }
                }
                break;
            // When torches are already at maximum, a notice is shown instead of a confirmation.
            // FSPOINT prices, ProductNum -1 and ordinary packs each use a different confirmation
            // text. HORN below repeats this with horn counts and the desc field of the same entry.
            case EnumDefine.ShopProductT.TORCH:
                text = FileManager.findTextDataFromId(229);
                if (PlayerDataManager.GetPlayKey() >= PlayerDataManager.GetMaxTorchNum())
                {
                    UIHelper.PopupUI_SmallOk(801, null, new object[] { text.name });

                    return;
                }
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.FSPOINT)
                {
                    UIHelper.PopupUI_SmallSell(387, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.ProductNum, m_ShopData.Price });
                }
                else if(m_ShopData.ProductNum == -1)
                {
                    UIHelper.PopupUI_SmallSell(799, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price });
                }
                else
                {
                    UIHelper.PopupUI_SmallSell(310, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.ProductNum, m_ShopData.Price });
                }
                break;
            case EnumDefine.ShopProductT.HORN:
                text = FileManager.findTextDataFromId(229);
                if (PlayerDataManager.GetHorn() >= PlayerDataManager.GetMaxHornNum())
                {
                    UIHelper.PopupUI_SmallOk(801, null, new object[] { text.desc });
                    return;
                }
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.FSPOINT)
                {
                    UIHelper.PopupUI_SmallSell(387, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.desc, m_ShopData.ProductNum, m_ShopData.Price });
                }
                else if(m_ShopData.ProductNum == -1)
                {
                    UIHelper.PopupUI_SmallSell(799, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.desc, m_ShopData.Price });
                }
                else
                {
                    UIHelper.PopupUI_SmallSell(310, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.desc, m_ShopData.ProductNum, m_ShopData.Price });
                }
                break;
            case EnumDefine.ShopProductT.Item_Min:
                text = FileManager.findTextDataFromId(306);
                UIHelper.PopupUI_SmallSell(313, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price });
                break;
            case EnumDefine.ShopProductT.MP_POTION:
                text = FileManager.findTextDataFromId(306);
                UIHelper.PopupUI_SmallSell(313, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.desc, m_ShopData.Price });
                break;
            // Ruby-priced weapon gachas open the rare-gacha page until SetBuyRareGacha(true) is
            // called. After that the popup shows either the step-up price or the list price, plus
            // the balance and how many pulls it covers. Example: 1000 rubies at Price 300 gives
            // (int)(1000 / 300) = 3, formatted with #,##0. Other currencies do nothing.
            case EnumDefine.ShopProductT.PREMIUM_WP:
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                {
                    if (!m_BuyRareGacha)
                    {
                        PopupBuyRare(m_ShopData);
                    }
                    else
                    {
                        text = FileManager.findTextDataFromId(249);
                        if (m_bEnableStepupGacha)
                        {
                            UIHelper.PopupUI_SmallSell(5256, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_StepUpPrice, PlayerDataManager.GetRuby() });
                        }
                        else
                        {
                            UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                        }

                    }
                }
                break;
            case EnumDefine.ShopProductT.ITEMCOLLECT_WP:
                break;
            case EnumDefine.ShopProductT.ITEMCOLLECT_DEF:
                break;
            // The armour gacha follows the same flow as PREMIUM_WP, with its own text entry.
            case EnumDefine.ShopProductT.PREMIUM_DEF:
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                {
                    if (!m_BuyRareGacha)
                    {
                        PopupBuyRare(m_ShopData);
                    }
                    else
                    {
                        text = FileManager.findTextDataFromId(250);
                        if (m_bEnableStepupGacha)
                        {
                            UIHelper.PopupUI_SmallSell(5256, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_StepUpPrice, PlayerDataManager.GetRuby() });
                        }
                        else
                        {
                            UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                        }
                    }
                }
                break;
            // The accessory gacha has no currency or step-up check and always uses the list price.
            case EnumDefine.ShopProductT.PREMIUM_ACC:
                if (!m_BuyRareGacha)
                {
                    PopupBuyRare(m_ShopData);
                }
                else
                {
                    text = FileManager.findTextDataFromId(251);
                    UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });

                }
                break;
            case EnumDefine.ShopProductT.NORMAL_PARTS:
                text = FileManager.findTextDataFromId(252);
                UIHelper.PopupUI_SmallSell(309, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price });
                break;
            // Both branches use the same popup text. With step-up active, the second argument is
            // m_StepUpPrice instead of a second copy of Price.
            case EnumDefine.ShopProductT.PREMIUM_WP10:
                if (m_bEnableStepupGacha)
                    UIHelper.PopupUI_SmallSell(307, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.Price, m_StepUpPrice, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                else
                    UIHelper.PopupUI_SmallSell(307, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.Price, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                break;
            case EnumDefine.ShopProductT.PREMIUM_DEF10:
                if (m_bEnableStepupGacha)
                    UIHelper.PopupUI_SmallSell(357, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.Price, m_StepUpPrice, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                else
                    UIHelper.PopupUI_SmallSell(357, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.Price, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                break;
            // The growth stone popup uses the name from the item reference table. A missing item
            // row or reference row makes the press do nothing.
            case EnumDefine.ShopProductT.GROWSTONE:
                ItemData growStoneItemData = FileManager.findItemFromId(m_ShopData.ItemID);
                if (growStoneItemData != null)
                {
                    ItemRefData itemRefData = FileManager.findItemRefFromId(growStoneItemData.Ref);
                    if (itemRefData != null)
                    {
                        UIHelper.PopupUI_SmallSell(310, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { itemRefData.Name, m_ShopData.ProductNum, m_ShopData.Price });
                    }
                }
                break;
            case EnumDefine.ShopProductT.Item_Max:
                // 갑옷, 날개 상품 클릭사 본인의 캐릭터로 미리보기로 보여주는 부분
                GameObject lobbyScenceObject2 = GameObject.Find("_LobbyScene");
                // The preview object is activated, then told the job, this tile and to load
                // costume info, in that order. The parent then gets MovePosOut. That message is
                // sent whenever the lobby is found, even without a preview object, and it needs
                // SetParentObj to have run.
                if (lobbyScenceObject2 != null)
                {
                    LobbyScene instance = lobbyScenceObject2.GetComponent<LobbyScene>();
                    GameObject getGameObject = instance.GetPreviewHeroUI();
                    if (getGameObject != null)
                    {
                        getGameObject.SetActive(true);
                        getGameObject.SendMessage("SetCurentJobT", m_ShopData.JobT);
                        getGameObject.SendMessage("SetShopUnitObj", this.gameObject);
                        getGameObject.SendMessage("InitCostumeInfo");
                    }

                    m_ParentObj.SendMessage("MovePosOut");
                }
                break;
            // Gift rubies use the same ruby gate and age check as RUBY, but with their own age
            // callbacks, so ConfirmAge continues to BuyPresentRuby.
            case EnumDefine.ShopProductT.PRESENT_RUBY:
                if (GeneralDefine.m_bBuyRuby == false)
                {
                    UIHelper.PopupUI_SmallOk(433);
                }
                else
                {
                    int slv = PlayerDataManager.GetAgeVerification();
                    if (slv == 1)
                    {
                        BuyPresentRuby();
                    }
                    else  // 연령인증 미실시. 연령인증 창을 띄워준다.
                    {
                        UIHelper.PopupUI_SmallSellEX3(PresentAgeVerification_Child, PresentAgeVerification_Youth, PresentAgeVerification_Adult, PresentAgeVerificationClose, 813, false, 813, true, 814, false, 814, true);
                    }
                }
                break;
            case EnumDefine.ShopProductT.MONTHLY_RUBY:
                if (GeneralDefine.m_bBuyRuby == false)
                {
                    UIHelper.PopupUI_SmallOk(433);
                }
                else
                {
                    // terms is a local constant false, so an active subscription (remaining days >
                    // 0) always shows a notice and ends the press. Only with no days left does the
                    // age check or BuyMonthlyRuby follow.
                    bool terms = false;
                    if (PlayerDataManager.GetMonthlyRuby_RemainDay() > 0 && !terms)
                    {
                        UIHelper.PopupUI_SmallOk(652, null);
                    }
                    else
                    {
                        int slv = PlayerDataManager.GetAgeVerification();
                        if (slv == 1)
                        {
                            BuyMonthlyRuby();
                        }
                        else  // 연령인증 미실시. 연령인증 창을 띄워준다.
                        {
                            UIHelper.PopupUI_SmallSellEX3(MonthlyRubyAgeVerification_Child, MonthlyRubyAgeVerification_Youth, MonthlyRubyAgeVerification_Adult, MonthlyRubyAgeVerificationClose, 813, false, 813, true, 814, false, 814, true);
                        }
                    }
                }
                break;
            // Item2_Max runs the same flow for the EX subscription, using the EX remaining-day
            // counter.
            case EnumDefine.ShopProductT.Item2_Max:
                if (GeneralDefine.m_bBuyRuby == false)
                {
                    UIHelper.PopupUI_SmallOk(433);
                }
                else
                {
                    bool terms = false;
                    if (PlayerDataManager.GetMonthlyRubyEX_RemainDay() > 0 && !terms)
                    {
                        UIHelper.PopupUI_SmallOk(5362, null);
                    }
                    else
                    {
                        int slv = PlayerDataManager.GetAgeVerification();
                        if (slv == 1)
                        {
                            BuyMonthlyRubyEX();
                        }
                        else  // 연령인증 미실시. 연령인증 창을 띄워준다.
                        {
                            UIHelper.PopupUI_SmallSellEX3(MonthlyRubyEXAgeVerification_Child, MonthlyRubyEXAgeVerification_Youth, MonthlyRubyEXAgeVerification_Adult, MonthlyRubyEXAgeVerificationClose, 813, false, 813, true, 814, false, 814, true);
                        }
                    }
                }
                break;
            // These fixed-text products go straight to the confirmation popup, with no balance
            // shown.
            case EnumDefine.ShopProductT.Item2_Min:
                UIHelper.PopupUI_SmallSell(664, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.Price });
                break;
            case EnumDefine.ShopProductT.BUYGOLD_PARTS:
                text = FileManager.findTextDataFromId(662);
                UIHelper.PopupUI_SmallSell(313, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.desc, m_ShopData.Price });
                break;
            case EnumDefine.ShopProductT.PREMIUM_ACC10:
                text = FileManager.findTextDataFromId(795);
                UIHelper.PopupUI_SmallSell(796, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                break;
            // Collaboration gachas, single and ten-pull, share the rare-gacha gate and the generic
            // ruby popup built from TitleName. Their currency is not checked here.
            case EnumDefine.ShopProductT.COLLABOGACHA:
                if (!m_BuyRareGacha)
                {
                    // 레어뽑기 가챠 구매 유도 페이지
                    PopupBuyRare(m_ShopData);
                }
                else
                {
                    UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                }
                break;
            case EnumDefine.ShopProductT.COLLABOGACHA10:
                if (!m_BuyRareGacha)
                {
                    // 레어뽑기 가챠 구매 유도 페이지
                    PopupBuyRare(m_ShopData);
                }
                else
                {
                    UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                }
                break;
            // Item3_Min and the two potions pick the ruby or gold popup, each showing the balance
            // and how many units it covers. Other currencies do nothing.
            case EnumDefine.ShopProductT.Item3_Min:
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                {
                    text = FileManager.findTextDataFromId(5344);
                    UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT)
                {
                    text = FileManager.findTextDataFromId(5344);
                    UIHelper.PopupUI_SmallSell(313, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetGold(), ((int)(PlayerDataManager.GetGold() / m_ShopData.Price)).ToString("#,##0") });
                }
                break;
            case EnumDefine.ShopProductT.ATT_POTION:
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                {
                    text = FileManager.findTextDataFromId(5345);
                    UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT)
                {
                    text = FileManager.findTextDataFromId(5345);
                    UIHelper.PopupUI_SmallSell(313, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetGold(), ((int)(PlayerDataManager.GetGold() / m_ShopData.Price)).ToString("#,##0") });
                }
                break;
            case EnumDefine.ShopProductT.DEF_POTION:
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                {
                    text = FileManager.findTextDataFromId(5346);
                    UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT)
                {
                    text = FileManager.findTextDataFromId(5346);
                    UIHelper.PopupUI_SmallSell(313, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { text.name, m_ShopData.Price, PlayerDataManager.GetGold(), ((int)(PlayerDataManager.GetGold() / m_ShopData.Price)).ToString("#,##0") });
                }
                break;
            // After the rare-gacha gate, pets choose a popup by currency. DRAGONCLAW is handled
            // here because pets skip the item-currency block at the top of this method.
            case EnumDefine.ShopProductT.PET:
                if (!m_BuyRareGacha)
                {
                    // 레어뽑기 가챠 구매 유도 페이지
                    PopupBuyRare(m_ShopData);
                }
                else
                {
                    if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                    {
                        UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                    }
                    else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT)
                    {
                        UIHelper.PopupUI_SmallSell(313, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, m_ShopData.Price });
                    }
                    else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
                    {
                        priceItemName = FileManager.findTextDataFromId(528);

                        UIHelper.PopupUI_SmallSell(5309, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, priceItemName.desc, m_ShopData.Price, PlayerDataManager.GetItemNum(m_ShopData.PriceItemID), m_ShopData.ProductNum });
                    }
                }
                break;
            case EnumDefine.ShopProductT.PET_10:
                if (!m_BuyRareGacha)
                {
                    // 레어뽑기 가챠 구매 유도 페이지
                    PopupBuyRare(m_ShopData);
                }
                else
                {
                    if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                    {
                        UIHelper.PopupUI_SmallSell(5421, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.Price, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                    }
                    else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT)
                    {
                        UIHelper.PopupUI_SmallSell(313, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, m_ShopData.Price });
                    }
                    else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
                    {
                        priceItemName = FileManager.findTextDataFromId(528);

                        UIHelper.PopupUI_SmallSell(5309, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, priceItemName.desc, m_ShopData.Price, PlayerDataManager.GetItemNum(m_ShopData.PriceItemID), m_ShopData.ProductNum });
                    }
                }
                break;
            // ITEM supports ruby, gold and FSPOINT prices, using TitleName in each popup.
            case EnumDefine.ShopProductT.ITEM:
                if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
                {
                    UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0") });
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.DEFAULT)
                {
                    UIHelper.PopupUI_SmallSell(313, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, m_ShopData.Price, PlayerDataManager.GetGold(), ((int)(PlayerDataManager.GetGold() / m_ShopData.Price)).ToString("#,##0") });
                }
                else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.FSPOINT)
                {
                    UIHelper.PopupUI_SmallSell(309, new PopUpSmallSelUI.FuncOK(PopupSel_BuyOK), null, new object[] { m_ShopData.TitleName, m_ShopData.Price });
                }
                break;
            // The daily gift pack is refused while its day count is above 0. Otherwise the shop
            // ID, platform and market are logged and the store purchase starts without a
            // confirmation popup.
            case EnumDefine.ShopProductT.DAILY_GIFTPACK:
                if (PlayerDataManager.GetDailyGiftPackDayCount() > 0)
                {
                    UIHelper.PopupUI_SmallOk(5458, null);
                }
                else
                {
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat("shopID : {0}, Platform : {1}, MarketT : {2}", m_ShopData.ID, GeneralDefine.m_PlatformT, GeneralDefine.m_MarketT);
                    SDebug.Log(GeneralDefine.m_SB + "");
                    BuyDailyGiftPackOK();
                }
                break;
        }


    }
    #region 선물 연령체크.        
    /// <summary>
    /// Each ruby product's age callbacks record 1 for Adult, 2 for Youth and 3 for Child, together
    /// with the product type, then open a confirmation popup with ConfirmAge as its OK handler.
    /// Youth differs from Adult only in the last flag passed to the popup, and Child uses a
    /// different text entry.
    /// </summary>
    private void PresentAgeVerification_Adult()
    {
        m_CurentAge = 1;
        m_CurentAgeT = EnumDefine.ShopProductT.PRESENT_RUBY;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, PresentAgeVerificationClose, 301, false, 301, true, 819, false);
    }

    private void PresentAgeVerification_Youth()
    {
        m_CurentAge = 2;
        m_CurentAgeT = EnumDefine.ShopProductT.PRESENT_RUBY;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, PresentAgeVerificationClose, 301, false, 301, true, 819, true);
    }
    private void PresentAgeVerification_Child()
    {
        m_CurentAge = 3;
        m_CurentAgeT = EnumDefine.ShopProductT.PRESENT_RUBY;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, PresentAgeVerificationClose, 301, false, 301, true, 5211, false);
    }
    /// <summary>
    /// The close handlers do nothing, so cancelling leaves m_CurentAge and m_CurentAgeT set until
    /// the next choice overwrites them.
    /// </summary>
    private void PresentAgeVerificationClose()
    {
    }
    #endregion

    #region 월간보너스 
    /// <summary>
    /// Monthly subscription variants. ConfirmAge continues them to BuyMonthlyRuby.
    /// </summary>
    private void MonthlyRubyAgeVerification_Adult()
    {
        m_CurentAge = 1;
        m_CurentAgeT = EnumDefine.ShopProductT.MONTHLY_RUBY;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, MonthlyRubyAgeVerificationClose, 301, false, 301, true, 819, false);
    }

    private void MonthlyRubyAgeVerification_Youth()
    {
        m_CurentAge = 2;
        m_CurentAgeT = EnumDefine.ShopProductT.MONTHLY_RUBY;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, MonthlyRubyAgeVerificationClose, 301, false, 301, true, 819, true);
    }
    private void MonthlyRubyAgeVerification_Child()
    {
        m_CurentAge = 3;
        m_CurentAgeT = EnumDefine.ShopProductT.MONTHLY_RUBY;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, MonthlyRubyAgeVerificationClose, 301, false, 301, true, 5211, false);
    }
    private void MonthlyRubyAgeVerificationClose()
    {
    }
    #endregion

    #region 월간보너스 Ex
    /// <summary>
    /// EX subscription variants, tagged with Item2_Max. ConfirmAge continues them to
    /// BuyMonthlyRubyEX.
    /// </summary>
    private void MonthlyRubyEXAgeVerification_Adult()
    {
        m_CurentAge = 1;
        m_CurentAgeT = EnumDefine.ShopProductT.Item2_Max;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, MonthlyRubyEXAgeVerificationClose, 301, false, 301, true, 819, false);
    }

    private void MonthlyRubyEXAgeVerification_Youth()
    {
        m_CurentAge = 2;
        m_CurentAgeT =EnumDefine.ShopProductT.Item2_Max;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, MonthlyRubyEXAgeVerificationClose, 301, false, 301, true, 819, true);
    }

    private void MonthlyRubyEXAgeVerification_Child()
    {
        m_CurentAge = 3;
        m_CurentAgeT = EnumDefine.ShopProductT.Item2_Max;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, MonthlyRubyEXAgeVerificationClose, 301, false, 301, true, 5211, false);
    }
    private void MonthlyRubyEXAgeVerificationClose()
    {
    }
    #endregion
    // 루비 구매 연령체크.
    #region 루비 구매 연령체크.
    private void SetHideButton()
    {

        // Hides the purchase button. SetInfo shows it again on its next successful call.
        m_PurchaseButtonNew.SetActive(false);
    }

    /// <summary>
    /// Runs after the player confirms an age choice: the value is stored locally and sent to the
    /// server, then the purchase that opened the dialog continues. For RUBY the server call comes
    /// first; for the others the local store comes first. A stored value other than 1 means the
    /// next press of a ruby product asks for the age again.
    /// </summary>
    private void ConfirmAge()
    {
        // 루비구매,
        if (m_CurentAgeT == EnumDefine.ShopProductT.RUBY)
        {
            HttpSendHelper.Instance.SendMsg_updateAgeFlg(m_CurentAge);
            PlayerDataManager.SetAgeVerification(m_CurentAge);
            BuyRuby();
        }
        else if (m_CurentAgeT == EnumDefine.ShopProductT.PRESENT_RUBY)
        {
            PlayerDataManager.SetAgeVerification(m_CurentAge);
            HttpSendHelper.Instance.SendMsg_updateAgeFlg(m_CurentAge);
            BuyPresentRuby();
        }
        else if (m_CurentAgeT == EnumDefine.ShopProductT.MONTHLY_RUBY)
        {
            PlayerDataManager.SetAgeVerification(m_CurentAge);
            HttpSendHelper.Instance.SendMsg_updateAgeFlg(m_CurentAge);
            BuyMonthlyRuby();
        }
        else if (m_CurentAgeT == EnumDefine.ShopProductT.Item2_Max)
        {
            PlayerDataManager.SetAgeVerification(m_CurentAge);
            HttpSendHelper.Instance.SendMsg_updateAgeFlg(m_CurentAge);
            BuyMonthlyRubyEX();
        }
    }

    /// <summary>
    /// Plain ruby pack callbacks. ConfirmAge continues them to BuyRuby.
    /// </summary>
    private void AgeVerification_Adult()
    {
        m_CurentAge = 1;
        m_CurentAgeT = EnumDefine.ShopProductT.RUBY;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, AgeVerificationClose, 301, false, 301, true, 819, false);
    }

    private void AgeVerification_Youth()
    {
        m_CurentAge = 2;
        m_CurentAgeT = EnumDefine.ShopProductT.RUBY;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, AgeVerificationClose, 301, false, 301, true, 819, true);
    }

    private void AgeVerification_Child()
    {
        m_CurentAge = 3;
        m_CurentAgeT = EnumDefine.ShopProductT.RUBY;
        UIHelper.PopupUI_SmallSellEX(ConfirmAge, AgeVerificationClose, 301, false, 301, true, 5211, false);

    }

    private void AgeVerificationClose()
    {
    }
    #endregion
    
    #region ---- [#48806] 전광판 팝업 SetActive 처리
    /// <summary>
    /// Lets other UI show or hide the simple-buy button. The next SetInfo overrides this with its
    /// own per-product rule.
    /// </summary>
    public void SetActive_SimpleBuyBtnObj( bool bActive)
    {
        m_SimpleBuyBtnObj.SetActive( bActive);
    }
    #endregion

    /// <summary>
    /// Checked every frame: once a first-purchase record exists for a RUBY row's SKey, the
    /// extra-ruby line is cleared, matching the condition SetTitleLabel uses when it first writes
    /// that line. The emptiness test avoids reassigning the label text on every frame.
    /// </summary>
    void Update()
    {
        if (m_ShopData != null)
        {
            if (m_ShopData.ProductT == EnumDefine.ShopProductT.RUBY)
            {
                if (PlayerDataManager.IsExistFirstPay(m_ShopData.SKey) == true && m_LabelDescTop.text != string.Empty)     // [#68538] 해당 제품을 구매한 기록이 없을 경우에만 표시 (초기/추후 반영)
                {
                    m_LabelDescTop.text = string.Empty;
                }
            }
        }
    }
}

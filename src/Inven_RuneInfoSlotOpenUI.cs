/*
 * Shows the cost of opening the next rune slot on an item and sends the open request when the
 * player pays with gold or ruby. SetInfo finds the slot-open table row for the item's next slot
 * count, grade and quality. It caches the gold, ruby and material requirements in fields and fills
 * the labels and material icons. PushGoldOpen and PushRubyOpen check those cached material counts
 * and currency before sending, so SetInfo must run first. Labels are built in the shared
 * GeneralDefine.m_SB builder, cleared before every use.
 */
using UnityEngine;


public class Inven_RuneInfoSlotOpenUI : MonoBehaviour {

    public UILabel m_LabelDesc;
    public UISprite m_SpriteMagicPowder01;
    public UILabel m_LabelMagicPowder01;
    public UISprite m_SpriteMagicPowder02;
    public UILabel m_LabelMagicPowder02;
    public UILabel m_LabelOpenByGold;
    public UILabel m_LabelOpenByRuby;

    private _BaseItem m_BaseItem;
    /// <summary>
    /// Slot passed in by the caller; it is sent as-is in the open request and is not derived from
    /// the opened slot count.
    /// </summary>
    private EnumDefine.RuneSlotT openSlotT;

    private int m_NeedGold;
    private int m_NeedRuby;

    /// <summary>
    /// Each payment path has its own material item id and count, taken from the same table row.
    /// </summary>
    private int m_NeedItemID_InGold;
    private int m_NeedItemNum_InGold;
    private int m_NeedItemID_InRuby;
    private int m_NeedItemNum_InRuby;
    /// <summary>
    /// These start empty so the shortage popup still gets a string when the material's item or
    /// reference row is missing.
    /// </summary>
    private string m_NeedItemName_InGold = string.Empty;
    private string m_NeedItemName_InRuby = string.Empty;


    // Use this for initialization
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelDesc);
        UIHelper.ResetUILabelContent(m_LabelMagicPowder01);
        UIHelper.ResetUILabelContent(m_LabelMagicPowder02);
        UIHelper.ResetUILabelContent(m_LabelOpenByGold);
        UIHelper.ResetUILabelContent(m_LabelOpenByRuby);
    }
    void OnEnable()
    {
        // Registers PushCloseBtn as the back-button handler whenever the popup becomes visible.
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
    }
    void OnDestroy()
    {
        m_LabelDesc = null;
        m_SpriteMagicPowder01 = null;
        m_LabelMagicPowder01 = null;
        m_SpriteMagicPowder02 = null;
        m_LabelMagicPowder02 = null;
        m_LabelOpenByGold = null;
        m_LabelOpenByRuby = null;
        m_BaseItem = null;
    }

    // Use this for initialization
    void Start()
    {
        UIHelper.SetContent(m_LabelDesc, 5018, false);
    }

    public void SetInfo(EnumDefine.RuneSlotT slotT, _BaseItem baseItem)
    {
        openSlotT = slotT;
        m_BaseItem = baseItem; 
        // 6개의 오픈된 슬롯이 있을 경우 이 팝업에서 처리되는건 7번째 슬롯에 대한 처리
        int nNeedNumOpenedSlot = baseItem.GetNumOpenedRuneSlot() + 1;

        // With two slots already open, this uses row 3 for the item's grade and quality. If no row
        // matches, every cost field keeps its earlier value and no label changes.
        RuneSlotOpenData runeSlotOpenData = FileManager.findRuneSlotOpenData(nNeedNumOpenedSlot, baseItem.GetGrade(), baseItem.GetQuality());
        if (null != runeSlotOpenData)
        {
            TextData textData = null;
            ItemData itemData = null;
            ItemRefData itemRefData = null;

            m_NeedGold = runeSlotOpenData.NeedGold;
            m_NeedRuby = runeSlotOpenData.NeedRuby;
            m_NeedItemID_InGold = runeSlotOpenData.NeedItemID_InGold;
            m_NeedItemNum_InGold = runeSlotOpenData.NeedItemNum_InGold;
            m_NeedItemID_InRuby = runeSlotOpenData.NeedItemID_InRuby;
            m_NeedItemNum_InRuby = runeSlotOpenData.NeedItemNum_InRuby;

            // Resolves the gold path's material to a display name and icon through the item table,
            // then the reference table. If either row is missing, the name and sprite keep their
            // prior values.
            itemData = FileManager.findItemFromId(runeSlotOpenData.NeedItemID_InGold, false);
            if ( null != itemData )
            {
                itemRefData = FileManager.findItemRefFromId(itemData.Ref);
                if (null != itemRefData)
                {
                    m_NeedItemName_InGold = itemRefData.Name;
                    m_SpriteMagicPowder01.spriteName = itemRefData.Icon;
                }
            }

            // Same lookup for the ruby path's material, filling the second sprite.
            itemData = FileManager.findItemFromId(runeSlotOpenData.NeedItemID_InRuby, false);
            if ( null != itemData )
            {
                itemRefData = FileManager.findItemRefFromId(itemData.Ref);
                if (null != itemRefData)
                {
                    m_NeedItemName_InRuby = itemRefData.Name;
                    m_SpriteMagicPowder02.spriteName = itemRefData.Icon;
                }
            }

            textData = FileManager.findTextDataFromId(5018);
            GeneralDefine.m_SB.Length = 0;
            // Both material labels use entry 5018's desc as a prefix, giving "desc : 5" when five
            // are needed.
            GeneralDefine.m_SB.AppendFormat("{0} : {1}", textData.desc, runeSlotOpenData.NeedItemNum_InGold);
            m_LabelMagicPowder01.text = GeneralDefine.m_SB.ToString();
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0} : {1}", textData.desc, runeSlotOpenData.NeedItemNum_InRuby);
            m_LabelMagicPowder02.text = GeneralDefine.m_SB.ToString();

            textData = FileManager.findTextDataFromId(5019);
            GeneralDefine.m_SB.Length = 0;
            // The entry's name holds the gold template and its desc the ruby template; literal
            // backslash-n sequences become real line breaks.
            GeneralDefine.m_SB.AppendFormat(textData.name, runeSlotOpenData.NeedGold);
            m_LabelOpenByGold.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(textData.desc, runeSlotOpenData.NeedRuby);
            m_LabelOpenByRuby.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
        }
    }


    #region BUTTON

    public void PushGoldOpen()
    {
        // If the material id has no item row, the material check is skipped and only gold is
        // checked.
        ItemData itemData = FileManager.findItemFromId(m_NeedItemID_InGold, false);
        if (null != itemData)
        {
            // Counts owned items by the material's type and subtype, not by its item id.
            int nNumItemCount = ItemHelper.GetNumInvenItemByItemT((EnumDefine.ItemT)itemData.Type, (int)itemData.SubType);
            if (nNumItemCount < m_NeedItemNum_InGold)
            {
                // The popup gets the material name, the required count and the owned count, for
                // example 10 needed while holding 4.
                UIHelper.PopupUI_SmallOk(5037, null, m_NeedItemName_InGold, m_NeedItemNum_InGold, nNumItemCount);
                return;
            }
        }

        if (PlayerDataManager.GetGold() < m_NeedGold)
        {
            UIHelper.PopupUI_SmallOk(5038, null);
            return;
        }

        // In local test mode no request is sent; the rune info panel is shown and told directly
        // that the slot opened.
        if (DebugForTestUI.IsLocalTest() == true)
        {
            GameObject obj = UIHelper.GetInven_RuneInfoUI();
            obj.SetActive(true);
            Inven_RuneInfoUI infoUI = obj.GetComponent<Inven_RuneInfoUI>();
            infoUI.RecvOpenRuneSlot(m_BaseItem.GetUid(), openSlotT);
        }
        else
        {
            // The last argument selects the payment: 1 here, 2 in PushRubyOpen.
            HttpSendHelper.Instance.SendMsg_OpenRuneSlot(m_BaseItem.GetUid(), (int)openSlotT, 1);
        }
    }

    public void PushRubyOpen()
    {
        ItemData itemData = FileManager.findItemFromId(m_NeedItemID_InRuby, false);
        if (null != itemData)
        {
            int nNumItemCount = ItemHelper.GetNumInvenItemByItemT((EnumDefine.ItemT)itemData.Type, (int)itemData.SubType);
            if (nNumItemCount < m_NeedItemNum_InRuby)
            {
                UIHelper.PopupUI_SmallOk(5037, null, m_NeedItemName_InRuby, m_NeedItemNum_InRuby, nNumItemCount);
                return;
            }
        }

        if (PlayerDataManager.GetRuby() < m_NeedRuby)
        {
            // A ruby shortage opens a prompt whose confirm action switches to the lobby ruby shop
            // tab.
            UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269, false, null);
            return;
        }

        HttpSendHelper.Instance.SendMsg_OpenRuneSlot(m_BaseItem.GetUid(), (int)openSlotT, 2);
    }

    public void PushCloseBtn()
    {
        // Pairs with the SetObjForBackBtn call in OnEnable, then hides the popup.
        UIHelper.BackRemove();
        gameObject.SetActive(false);
    }

    #endregion BUTTON
}

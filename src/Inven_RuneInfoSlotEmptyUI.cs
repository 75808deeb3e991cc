/*
 * Shows the rune held in one rune slot of an item and lets the player pay gold or ruby to take it
 * out. A caller passes the owning item and the rune to SetInfo. SetInfo builds the item display
 * through Init if needed, fills the name and cost labels, and caches the gold and ruby costs. The
 * two button handlers check those costs before sending an unequip request. Both handlers read
 * m_PartsItem and m_BaseItem, so SetInfo must run before either button is pressed. Label text is
 * built in the shared GeneralDefine.m_SB builder, which is cleared before every use.
 */
using UnityEngine;
using System.Text;


public class Inven_RuneInfoSlotEmptyUI : MonoBehaviour {
    /// <summary>
    /// Guards Init so the display prefab is loaded under m_ItemGuideObj only once, whether Start or
    /// SetInfo runs first.
    /// </summary>
    private bool m_bInit;
    private GameObject m_ItemDspObj;
    private InvenItem_UnitUI m_DspItemScript;
	public GameObject m_ItemGuideObj;
	public UILabel m_LabelItemName;
	public UILabel m_LabelDesc_01;
	public UILabel m_LabelDesc_02;
	public UILabel m_LabelLiftByGold;
	public UILabel m_LabelLiftByRuby;

	private _BaseItem m_PartsItem;
    private _BaseItem m_BaseItem;
    /// <summary>
    /// Costs cached by SetInfo from the rune lift table; they keep their previous values when no
    /// table row matches.
    /// </summary>
    private int m_NeedGold;
    private int m_NeedRuby;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelItemName);
        UIHelper.ResetUILabelContent(m_LabelDesc_01);
        UIHelper.ResetUILabelContent(m_LabelDesc_02);
        UIHelper.ResetUILabelContent(m_LabelLiftByGold);
        UIHelper.ResetUILabelContent(m_LabelLiftByRuby);
    }
    void OnEnable()
    {
        // Registers PushCloseBtn as the back-button handler each time the popup becomes visible;
        // PushCloseBtn calls BackRemove before hiding.
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
    }
    void OnDestroy()
    {
        m_ItemDspObj = null;
        m_DspItemScript = null;
        m_ItemGuideObj = null;
        m_LabelItemName = null;
        m_LabelDesc_01 = null;
        m_LabelDesc_02 = null;
        m_LabelLiftByGold = null;
        m_LabelLiftByRuby = null;
        m_PartsItem = null;
        m_BaseItem = null;
    }

    void Init()
    {
        if (false == m_bInit)
        {
            m_bInit = true;
            // Loads the display prefab as a child of m_ItemGuideObj and hands it back through
            // m_ItemDspObj, which the next two lines depend on.
            UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_ItemGuideObj.transform, ref m_ItemDspObj);
            m_ItemDspObj.SetActive(true);
            m_DspItemScript = m_ItemDspObj.GetComponent<InvenItem_UnitUI>();
        }
    }

    // Use this for initialization
    void Start()
    {
        UIHelper.SetContent(m_LabelDesc_01, 5020, false);
        UIHelper.SetContent(m_LabelDesc_02, 5020, true);

        Init();
    }

    #region PROPERTY

    public void SetInfo(_BaseItem partsItem, _BaseItem destItem)
    {
        // SetInfo can be called before Start has run, so the display is built here when it does
        // not exist yet.
        if (false == m_bInit)
        {
            Init();
        }

        m_PartsItem = partsItem;
        m_BaseItem = destItem;

        // Sets up the item cell as a non-clickable icon with grade, compare, level and new marks
        // hidden.
        m_DspItemScript.SetPushPossible(false);
        m_DspItemScript.SetHideGrade(true);
        m_DspItemScript.SetHideCompare(true);
        m_DspItemScript.SetHideLvInfo(true);
        m_DspItemScript.SetInfo(destItem);
        m_DspItemScript.HideNewMark();


        TextData textData = null;
        // The lookup uses m_BaseItem, which was just set to destItem; if the reference row is
        // missing, the name label keeps its previous text.
        ItemRefData itemRefData = FileManager.findItemRefFromId(m_BaseItem.GetRefID());
        if (null != itemRefData)
        {
            if (EnumDefine.ItemT.Rune == destItem.GetItemType())
            {
                textData = FileManager.findTextDataFromId(5022);
                GeneralDefine.m_SB.Length = 0;
                // Parts type is zero-based, so a rune named X with parts type 2 shows as "X (3
                // …)", with the name of text entry 5022 at the end.
                GeneralDefine.m_SB.AppendFormat("{0} ({1} {2})", itemRefData.Name, (int)destItem.GetPartsType() + 1, textData.name);
                m_LabelItemName.text = GeneralDefine.m_SB.ToString();
            }
            else
            {
                m_LabelItemName.text = itemRefData.Name;
            }
        }

        // Lift costs depend only on the rune's item type and quality.
        RuneLiftData runeLiftData = FileManager.findRuneLiftData(destItem.GetItemType(), destItem.GetQuality());
        if (null != runeLiftData)
        {
            m_NeedGold = runeLiftData.NeedGold;
            m_NeedRuby = runeLiftData.NeedRuby;

            textData = FileManager.findTextDataFromId(5021);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(textData.name, runeLiftData.NeedGold);
            // The entry's name field is the gold template and its desc field the ruby template;
            // Replace turns literal backslash-n pairs from the data into real line breaks.
            m_LabelLiftByGold.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();

            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(textData.desc, runeLiftData.NeedRuby);
            m_LabelLiftByRuby.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
        }

    }

    #endregion PROPERTY

    #region BUTTON

    public void PushGoldLift()
    {
        // The request is refused when the rune inventory is already at capacity, before the cost
        // is checked.
        if (ItemHelper.GetNumInvenItem(EnumDefine.ItemGroupT.Rune) >= PlayerDataManager.GetInvenSize(EnumDefine.ItemGroupT.Rune))
        {
            UIHelper.PopupUI_SmallOk(5039, null);
            return;
        }

        if (PlayerDataManager.GetGold() < m_NeedGold)
        {
            UIHelper.PopupUI_SmallOk(5038, null);
            return;
        }

        // Maps the rune to the slot index sent to the server. A normal rune uses its parts type as
        // the slot, a RuneEx uses SLOT_07, and any other type stays None.
        EnumDefine.RuneSlotT emRuneSlotT = EnumDefine.RuneSlotT.None;
        if (EnumDefine.ItemT.Rune == m_BaseItem.GetItemType())
        {
            emRuneSlotT = (EnumDefine.RuneSlotT)m_BaseItem.GetPartsType();
        }
        else if (EnumDefine.ItemT.RuneEx == m_BaseItem.GetItemType())
        {
            emRuneSlotT = EnumDefine.RuneSlotT.SLOT_07;
        }


        m_PartsItem.GetRuneUid(emRuneSlotT);

        // The last argument selects the payment: this handler sends 1 and PushRubyLift sends 2.
        HttpSendHelper.Instance.SendMsg_UnEquipRuneItem(m_PartsItem.GetUid(), (int)emRuneSlotT, 1);

    }

    public void GoShopRuby()
    {
        // Hides the rune item popup if it exists and is active, then hides this popup before
        // switching to the ruby shop tab.
        GameObject popUpRuneObj = GameObject.Find("PF_PopUp_ItemRuneUI");
        if (null != popUpRuneObj )
        {
            if (popUpRuneObj.activeSelf)
            {
                popUpRuneObj.SetActive(false);
            }
        }

        gameObject.SetActive(false);
        UIHelper.GoShopRubyTabFuncInLobby();
    }

    public void PushRubyLift()
    {
        if (ItemHelper.GetNumInvenItem(EnumDefine.ItemGroupT.Rune) >= PlayerDataManager.GetInvenSize(EnumDefine.ItemGroupT.Rune))
        {
            UIHelper.PopupUI_SmallOk(5039, null);
            return;
        }

        if (PlayerDataManager.GetRuby() < m_NeedRuby)
        {
            // A ruby shortage opens a prompt whose confirm action is GoShopRuby, rather than a
            // plain notice as in the gold path.
            UIHelper.PopupUI_SmallSellEX(null, GoShopRuby, 268, false, 268, true, 269, false, null);
            return;
        }

        EnumDefine.RuneSlotT emRuneSlotT = EnumDefine.RuneSlotT.None;
        if (EnumDefine.ItemT.Rune == m_BaseItem.GetItemType())
        {
            emRuneSlotT = (EnumDefine.RuneSlotT)m_BaseItem.GetPartsType();
        }
        else if (EnumDefine.ItemT.RuneEx == m_BaseItem.GetItemType())
        {
            emRuneSlotT = EnumDefine.RuneSlotT.SLOT_07;
        }


        HttpSendHelper.Instance.SendMsg_UnEquipRuneItem(m_PartsItem.GetUid(), (int)emRuneSlotT, 2);
    }

    public void PushCloseBtn()
    {
        UIHelper.BackRemove();
        gameObject.SetActive(false);
    }

    #endregion BUTTON
}

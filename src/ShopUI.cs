using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop screen (PF_ShopUI_InLobby, PF_ShopUI_InGame). One tab is shown at a time: the packages the
/// server lists, or the shop table rows of one category (ruby, torch and horn, gold, etc.). The
/// lobby opens a tab by sending its Push*Btn name. Purchase results come in through RecvBuy, which
/// updates the currencies and shows what was bought.
/// </summary>
public class ShopUI : MonoBehaviour
{
    /// <summary>
    /// One package of the server's package list (the reply to the package list request). The price
    /// is a double, as the reply sends it; m_PurchaseMax of 0 means no purchase limit.
    /// </summary>
    public class ShopPackageInfo
    {
        public int m_Id;
        public int m_No;
        public string m_Name = string.Empty;
        public string m_Desc = string.Empty;
        public string m_AtlasName = string.Empty;
        public string m_SpriteName = string.Empty;
        public string m_BannerAtlasName = string.Empty;
        public string m_BannerSpriteName = string.Empty;

        public string MarketID = string.Empty;
        public string TSMarketID = string.Empty;
        public string IOSMarketID = string.Empty;
        public string DEV_IOSMarketID = string.Empty;
        public string QA_IOSMarketID = string.Empty;

        public int m_PurchaseMax;
        public EnumDefine.ShopPriceT m_PriceT;
        public double m_Price;
    }

    /// <summary>
    /// Tab values double as indexes into m_TabActive and m_TabDeactive.
    /// </summary>
    public enum TabT
    {
        None = -1,
        Min = 0,
        PACKAGE = Min,
        RUBY,
        TORCHHORN,
        GOLD,
        ETC,
        Max,
    }

    /// <summary>
    /// Kept across openings until the next package list replaces it.
    /// </summary>
    static List<ShopPackageInfo> m_PackageInfoList = new List<ShopPackageInfo>();

    public static void ClearPackageInfoList()
    {
        m_PackageInfoList.Clear();
    }

    public static List<ShopPackageInfo> GetPackageInfoList()
    {
        return m_PackageInfoList;
    }

    private GameObject m_BackupObj = null;
    private TabT m_CurTabT = TabT.None;

    public UILabel m_LabelTitle;
    public UILabel m_LabelTitleS; // Shadow

    public GameObject Item;             // Shop_UnitUI row
    public GameObject m_PackageItem;    // ShopEvent_UnitUI row
    public GameObject m_GridObj;
    public UIGrid m_GridScript;
    public UIScrollView m_ScrollView;

    public GameObject m_PackageGridObj;
    public UIGrid m_PackageGridScript;

    public GameObject[] m_TabActive;
    public GameObject[] m_TabDeactive;

    private int m_BuyShopID = 0;

    /// <summary>
    /// Package to offer for purchase once the package list is shown; 0 for none.
    /// </summary>
    private int m_ReservedPackageId = 0;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelTitleS);
    }

    void OnDestroy()
    {
        m_BackupObj = null;
        m_LabelTitle = null;
        m_LabelTitleS = null;
        Item = null;
        m_PackageItem = null;
        m_GridObj = null;
        m_GridScript = null;
        m_ScrollView = null;
        m_PackageGridObj = null;
        m_PackageGridScript = null;
        m_TabActive = null;
        m_TabDeactive = null;
    }

    void Start()
    {
        UIHelper.SetContent(m_LabelTitle, 710, true);
        UIHelper.SetContent(m_LabelTitleS, 710, true);

        // A tab message sent by the lobby before Start has already picked the tab.
        if (m_CurTabT == TabT.None)
        {
            PushRubyBtn();
        }
    }

    public void OpenUI()
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
    }

    public void SetBackupObj(GameObject backupObj)
    {
        m_BackupObj = backupObj;
    }

    public void SetReservedPackageId(int packageId)
    {
        m_ReservedPackageId = packageId;
        // A list already shown is used at once; otherwise RecvEndPackageInfo does it.
        if (m_CurTabT == TabT.PACKAGE && m_PackageInfoList.Count > 0)
        {
            OpenReservedPackage();
        }
    }

    public void RecvShopIDForBuy(int shopID)
    {
        m_BuyShopID = shopID;
    }

    /////////////

    public void PushCloseBtn()
    {
        UIHelper.BackRemove();

        this.gameObject.SetActive(false);

        // m_BackupObj is the screen the shop was opened from; it comes back once.
        if (m_BackupObj != null)
        {
            m_BackupObj.SetActive(true);
            m_BackupObj = null;
        }
        else
        {
            GameObject lobby = GameObject.Find("_LobbyScene");
            if (lobby != null)
            {
                lobby.SendMessage("ShowMainUI");
            }
        }
    }

    public void PushPackageBtn()
    {
        ChangeTab(TabT.PACKAGE);

        // The list is asked for each time, so packages bought elsewhere show their new limits.
        if (DebugForTestUI.IsLocalTest())
        {
            RecvEndPackageInfo();
        }
        else
        {
            HttpSendHelper.Instance.SendMsg_Shop_Package_List();
        }
    }

    public void PushRubyBtn()
    {
        ChangeTab(TabT.RUBY);
        SetInfo(EnumDefine.ShopCategoryT.RUBY);
    }

    public void PushTorchHornBtn()
    {
        ChangeTab(TabT.TORCHHORN);
        SetInfo(EnumDefine.ShopCategoryT.TORCHHORN);
    }

    public void PushGoldBtn()
    {
        ChangeTab(TabT.GOLD);
        SetInfo(EnumDefine.ShopCategoryT.GOLD);
    }

    public void PushEtcBtn()
    {
        ChangeTab(TabT.ETC);
        SetInfo(EnumDefine.ShopCategoryT.ETC);
    }

    /// <summary>
    /// Shows the grid of the tab (packages have their own) and marks the tab; every tab index is
    /// set each time.
    /// </summary>
    void ChangeTab(TabT tabT)
    {
        m_CurTabT = tabT;

        m_GridObj.SetActive(tabT != TabT.PACKAGE);
        m_PackageGridObj.SetActive(tabT == TabT.PACKAGE);

        for (int i = 0; i < m_TabActive.Length && i < m_TabDeactive.Length; ++i)
        {
            m_TabActive[i].SetActive(i == (int)tabT);
            m_TabDeactive[i].SetActive(i != (int)tabT);
        }
    }

    /// <summary>
    /// Rebuilds the grid with the shop rows of the category, in SortNum order. Seasonal rows are
    /// shown only while their event runs.
    /// </summary>
    void SetInfo(EnumDefine.ShopCategoryT categoryT)
    {
        if (m_GridObj == null) { return; }

        List<ShopData> rows = new List<ShopData>();
        List<ShopData> sdataList = FileManager.GetShopDataList();
        for (int i = 0; i < sdataList.Count; i++)
        {
            if (sdataList[i].CategoryT != categoryT) { continue; }
            if (sdataList[i].SeasonEventT != EnumDefine.SeasonEventT.None
                && PlayerDataManager.IsOnSeasonEvent(sdataList[i].SeasonEventT) == false)
            {
                continue;
            }
            rows.Add(sdataList[i]);
        }
        rows.Sort(delegate (ShopData a, ShopData b) { return a.SortNum.CompareTo(b.SortNum); });

        UIHelper.MakeGridNum(m_GridObj, rows.Count, Item, false);
        for (int i = 0; i < rows.Count; i++)
        {
            GameObject addObject = m_GridObj.transform.GetChild(i).gameObject;
            addObject.SetActive(true);
            addObject.transform.localScale = new Vector3(1, 1, 1);
            addObject.SendMessage("SetInfo", rows[i]);
            addObject.SendMessage("SetParentObj", base.gameObject);
            addObject.SendMessage("SetParentName", "Shop");
        }

        m_GridScript.Reposition();
        m_ScrollView.ResetPosition();
    }

    /// <summary>
    /// The package list has arrived (GetPackageInfoList): one row per package, and the reserved
    /// package, if any, is offered for purchase.
    /// </summary>
    public void RecvEndPackageInfo()
    {
        if (m_CurTabT != TabT.PACKAGE || m_PackageGridObj == null)
        {
            return;
        }

        MakePackageGrid(m_PackageGridObj, m_PackageItem, gameObject, "Shop");

        m_PackageGridScript.Reposition();
        m_ScrollView.ResetPosition();

        OpenReservedPackage();
    }

    /// <summary>
    /// One row of itemSrc (a ShopEvent_UnitUI) per package of the list under gridObj, told its parent
    /// and its package; the event shop (ShopEventUI) fills its grid the same way.
    /// </summary>
    public static void MakePackageGrid(GameObject gridObj, GameObject itemSrc, GameObject parentObj, string parentName)
    {
        UIHelper.MakeGridNum(gridObj, m_PackageInfoList.Count, itemSrc, false);
        for (int i = 0; i < m_PackageInfoList.Count; i++)
        {
            GameObject addObject = gridObj.transform.GetChild(i).gameObject;
            addObject.SetActive(true);
            addObject.transform.localScale = new Vector3(1, 1, 1);
            addObject.SendMessage("SetParentObj", parentObj);
            addObject.SendMessage("SetParentName", parentName);
            addObject.SendMessage("SetPackageInfo", m_PackageInfoList[i]);
        }
    }

    void OpenReservedPackage()
    {
        if (m_ReservedPackageId <= 0)
        {
            return;
        }

        int packageId = m_ReservedPackageId;
        m_ReservedPackageId = 0;

        Transform grid = m_PackageGridObj.transform;
        for (int i = 0; i < grid.childCount; i++)
        {
            GameObject child = grid.GetChild(i).gameObject;
            if (child.activeSelf == false) { continue; }

            ShopEvent_UnitUI unit = child.GetComponent<ShopEvent_UnitUI>();
            if (unit != null && unit.GetPackageInfo() != null && unit.GetPackageInfo().m_Id == packageId)
            {
                unit.PushBuyBtn();
                return;
            }
        }
    }

    /// <summary>
    /// priceT decides which currency is set to priceResult; productT decides what productResult
    /// is and what is shown. Items bought are already in the inventory; items lists them.
    /// </summary>
    public void RecvBuy(int shopId,
        EnumDefine.ShopPriceT priceT, int priceResult,
        EnumDefine.ShopProductT productT, int productResult,
        List<NetMessages.tItemData> items = null)
    {
        switch (priceT)
        {
            case EnumDefine.ShopPriceT.Min: PlayerDataManager.SetGold(priceResult); break;
            case EnumDefine.ShopPriceT.RUBY: PlayerDataManager.SetRuby(priceResult); break;
            case EnumDefine.ShopPriceT.MONEY: break;
            case EnumDefine.ShopPriceT.FSPOINT: PlayerDataManager.SetFSPoint(priceResult); break;
            case EnumDefine.ShopPriceT.DRAGONSCALES:
            case EnumDefine.ShopPriceT.DRAGONCLAW:
            case EnumDefine.ShopPriceT.DRAGONHEART:
            case EnumDefine.ShopPriceT.HALLOWEENCANDY:
                // For material payments priceResult is the new stack count of the price item.
                ShopData priceData = FileManager.findIfShopDataFromId(shopId);
                if (priceData != null)
                {
                    ItemHelper.UpdateItemStackCountbyID(EnumDefine.ItemGroupT.Min, priceData.PriceItemID, priceResult);
                }
                break;
        }

        ShopData shopData = FileManager.findIfShopDataFromId(shopId);
        string title = (shopData != null) ? shopData.TitleName : string.Empty;

        switch (productT)
        {
            case EnumDefine.ShopProductT.RUBY:
            case EnumDefine.ShopProductT.MONTHLY_RUBY:
            case EnumDefine.ShopProductT.PRESENT_RUBY:
                // The gain is taken before the balance is overwritten: 120 held and 170 received
                // shows 50.
                int dur = productResult - PlayerDataManager.GetRuby();
                PlayerDataManager.SetRuby(productResult);
                UIHelper.PopupUI_SmallOk(315, null, dur);
                break;
            case EnumDefine.ShopProductT.Min:
                PlayerDataManager.SetGold(productResult);
                UIHelper.PopupUI_SmallOk(349, null, title);
                break;
            case EnumDefine.ShopProductT.TORCH:
                PlayerDataManager.SetPlayKey(productResult);
                UIHelper.PopupUI_SmallOk(349, null, title);
                break;
            case EnumDefine.ShopProductT.HORN:
                PlayerDataManager.SetHorn(productResult);
                UIHelper.PopupUI_SmallOk(349, null, title);
                break;
            case EnumDefine.ShopProductT.NORMAL_PARTS:
            case EnumDefine.ShopProductT.BUYGOLD_PARTS:
            case EnumDefine.ShopProductT.Item2_Min:
                ShowPartsResult(Popup_PartsResultUI.ResultT.BYSHOP_PARTS, EnumDefine.PartsNoticeStageT.Min, shopId, items, title);
                break;
            // Item_Max stands for the costume results (see HttpHandler.WaitFor_Shop).
            case EnumDefine.ShopProductT.Item_Max:
                ShowPartsResult(Popup_PartsResultUI.ResultT.BYSHOP_COSTUME, EnumDefine.PartsNoticeStageT.None, shopId, items, title);
                break;
            default:
                UIHelper.PopupUI_SmallOk(349, null, title);
                break;
        }
    }

    /// <summary>
    /// Parts and costumes bought are shown one by one in the lobby's parts result popup; outside
    /// the lobby, or without items, only the bought notice shows.
    /// </summary>
    void ShowPartsResult(Popup_PartsResultUI.ResultT resultT, EnumDefine.PartsNoticeStageT noticeT, int shopId, List<NetMessages.tItemData> items, string title)
    {
        GameObject lobbyObj = GameObject.Find("_LobbyScene");
        GameObject popObj = (lobbyObj != null) ? lobbyObj.GetComponent<LobbyScene>().GetPopUpPartsResultUI() : null;
        if (popObj == null || items == null || items.Count == 0)
        {
            UIHelper.PopupUI_SmallOk(349, null, title);
            return;
        }

        popObj.SetActive(true);
        Popup_PartsResultUI popScript = popObj.GetComponent<Popup_PartsResultUI>();
        popScript.SetResultT(resultT);
        popScript.SetPartsNoticeStageT(noticeT);
        popScript.SetShopID(shopId);
        popScript.SetItemList(items, false);
        popScript.ShowDCPrice(false);
    }
}

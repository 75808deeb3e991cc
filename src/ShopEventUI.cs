using UnityEngine;

/// <summary>
/// Event shop (PF_ShopEventUI_InLobby, LobbyScene.PushShopEventBtnKind): the packages of the server's
/// package list (ShopUI.GetPackageInfoList) as ShopEvent_UnitUI rows, each bought on its own through
/// the package purchase. The lobby sends OpenUI, SetBackupObj and the tab message; the dragon scale
/// tab is the one it opens.
/// </summary>
public class ShopEventUI : MonoBehaviour
{
    private GameObject m_BackupObj = null;

    public UILabel m_LabelTitle;

    public GameObject Item;             // ShopEvent_UnitUI row
    public GameObject m_GridObj;
    public UIGrid m_GridScript;
    public UIScrollView m_ScrollView;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
    }

    void OnDestroy()
    {
        m_BackupObj = null;
        m_LabelTitle = null;
        Item = null;
        m_GridObj = null;
        m_GridScript = null;
        m_ScrollView = null;
    }

    void Start()
    {
        // The title is the shop box's event shop button text.
        UIHelper.SetLabelContent(m_LabelTitle, 5514, true);
    }

    public void OpenUI()
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
    }

    public void SetBackupObj(GameObject backupObj)
    {
        m_BackupObj = backupObj;
    }

    public void PushCloseBtn()
    {
        UIHelper.BackRemove();

        gameObject.SetActive(false);

        // The screen the event shop was opened from comes back once; else the lobby's menus.
        if (m_BackupObj != null)
        {
            m_BackupObj.SetActive(true);
            m_BackupObj = null;
            return;
        }

        GameObject lobby = GameObject.Find("_LobbyScene");
        if (lobby != null)
        {
            lobby.SendMessage("ShowMainUI");
        }
    }

    /// <summary>
    /// The list is asked for at each opening, so packages bought elsewhere show their new limits.
    /// </summary>
    public void PushDragonScaleBtn()
    {
        if (DebugForTestUI.IsLocalTest())
        {
            RecvEndPackageInfo();
        }
        else
        {
            HttpSendHelper.Instance.SendMsg_Shop_Package_List();
        }
    }

    /// <summary>
    /// The package list has arrived (HttpHandler.WaitFor_ShopPackageList): one row per package.
    /// </summary>
    public void RecvEndPackageInfo()
    {
        ShopUI.MakePackageGrid(m_GridObj, Item, gameObject, "ShopEvent");

        m_GridScript.Reposition();
        m_ScrollView.ResetPosition();
    }
}

/*
 * Shows a titled web view in slot 0, placed between two corner objects, and survives scene loads.
 * SetInfo stores an optional close callback, sets the title and opens the page. PushClose,
 * disabling or destroying the popup each close slot 0 when WebViewManager is initialized, and
 * PushClose runs the callback after hiding.
 */
using UnityEngine;

public class Popup_NoticeUI : MonoBehaviour
{
    public delegate void FuncClose();
    public FuncClose m_FuncClose;

    public UILabel m_LabelTitle;
    public GameObject m_SingleLeftTop;
    public GameObject m_SingleRightBottom;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);

        // The popup persists across scene changes, so one instance can be reused.
        DontDestroyOnLoad(gameObject);
    }
    void OnEnable()
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushClose");
    }

    void OnDisable()
    {
        if (WebViewManager.IsInit() == true)
        {
            WebViewManager.Instance.CloseWebView(0);
        }
    }

    void OnDestroy()
    {
        if (WebViewManager.IsInit() == true)
        {
            WebViewManager.Instance.CloseWebView(0);
        }
        m_LabelTitle        = null;
        m_SingleLeftTop     = null;
        m_SingleRightBottom = null;

        m_FuncClose         = null;
    }

    void Start()
    {
        RefreshLabel();
    }

    public void RefreshLabel()
    {
    }

    public void SetInfo(int titleID, bool titleDesc, string path, string path2, FuncClose funcClose)
    {
        m_FuncClose = funcClose;
        UIHelper.SetContent(m_LabelTitle, titleID, titleDesc);
        // Slot 0 must match the slot the close calls use.
        WebViewManager.Instance.OpenWebViewEx(0, path, m_SingleLeftTop, m_SingleRightBottom);
    }

    public void PushClose()
    {
        UIHelper.BackRemove();

        gameObject.SetActive(false);

        if (WebViewManager.IsInit() == true)
        {
            WebViewManager.Instance.CloseWebView(0);
        }
        
        // The callback runs after the popup is hidden and the view is closed.
        if (m_FuncClose != null) m_FuncClose();
    }

    void Update()
    {
    }
}

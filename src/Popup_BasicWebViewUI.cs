/*
 * Shows one or two embedded web pages inside a popup, each placed between a top-left and a
 * bottom-right anchor object. SetInfo stores the style and close callback, sets the title and
 * opens web view slot 0 through WebViewManager, plus slot 1 for the double style. Closing via
 * PushClose or the registered back button hides the popup, closes the slots the style opened and
 * then calls the callback. Disabling or destroying the popup also closes both slots whenever the
 * manager is initialized.
 */
using UnityEngine;

public class Popup_BasicWebViewUI : MonoBehaviour
{
	//------------------------------------------------------------------------------
	public GameObject m_InquiryBtnObj = null;

	public UILabel	m_LabelInquiryBtn = null;
	public UILabel	m_LabelTitle = null;

	//------------------------------------------------------------------------------
	public GameObject	m_SingleLeftTop		= null;
	public GameObject	m_SingleRightBottom	= null;

	//------------------------------------------------------------------------------
	public GameObject	m_DoubleLeftTop_01		= null;
	public GameObject	m_DoubleRightBottom_01	= null;

	public GameObject	m_DoubleLeftTop_02		= null;
	public GameObject	m_DoubleRightBottom_02	= null;

	//------------------------------------------------------------------------------
	public enum StyleT : int
	{
		None = -1,
		Min = 0,
		SingleView = Min + 1,
		DoubleView = Min + 2,
		Max = Min + 3,
	};
	/// <summary>
	/// Stays None until SetInfo sets it.
	/// </summary>
	private StyleT m_Style = StyleT.None;

	//------------------------------------------------------------------------------
	public delegate void FuncClose();
	/// <summary>
	/// Callback run at the end of PushClose. It stays stored until SetInfo replaces it or the popup
	/// is destroyed.
	/// </summary>
	public FuncClose m_FuncClose = null;
	//------------------------------------------------------------------------------
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelInquiryBtn);
		UIHelper.ResetUILabelContent(m_LabelTitle);
	}
	//-----------------------------------------------------------------------------
	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushClose");
	}
	//------------------------------------------------------------------------------
	void OnDisable()
	{
        // Closes both slots regardless of style, so deactivating the popup by any route removes
        // the pages.
        if (WebViewManager.IsInit())
        {
            WebViewManager.Instance.CloseWebView(0);
            WebViewManager.Instance.CloseWebView(1);
        }
    }
    //------------------------------------------------------------------------------
    void OnDestroy()
    {
        if (WebViewManager.IsInit())
        {
            WebViewManager.Instance.CloseWebView(0);
            WebViewManager.Instance.CloseWebView(1);
        }

        m_InquiryBtnObj = null;

		m_LabelInquiryBtn = null;
		m_LabelTitle = null;

		m_SingleLeftTop = null;
		m_SingleRightBottom = null;

		m_DoubleLeftTop_01 = null;
		m_DoubleRightBottom_01 = null;

		m_DoubleLeftTop_02 = null;
		m_DoubleRightBottom_02 = null;

		m_FuncClose = null;
	}
	//------------------------------------------------------------------------------
	void Start()
	{
		if (m_LabelInquiryBtn != null)
		{
			UIHelper.SetContent(m_LabelInquiryBtn, 901, true);
		}
	}
	//------------------------------------------------------------------------------
    public void SetInfo(StyleT styleT, int titleID, bool titleDesc, string path, string path2, FuncClose funcClose)
	{
		// Each SetInfo call hides the inquiry button, so callers must show it with ShowInquiryBtn
		// afterwards.
		m_InquiryBtnObj.SetActive(false);

		m_Style = styleT;

		m_FuncClose = funcClose;

		UIHelper.SetContent(m_LabelTitle, titleID, titleDesc);

        if (m_Style == StyleT.SingleView)
        {
            // Slot 0 fills the single-view area. For the double view, slots 0 and 1 take the two
            // areas and load path and path2.
            WebViewManager.Instance.OpenWebViewEx(0, path, m_SingleLeftTop, m_SingleRightBottom);
        }
        else if (m_Style == StyleT.DoubleView)
        {
            WebViewManager.Instance.OpenWebViewEx(0, path, m_DoubleLeftTop_01, m_DoubleRightBottom_01);
            WebViewManager.Instance.OpenWebViewEx(1, path2, m_DoubleLeftTop_02, m_DoubleRightBottom_02);
        }
	}
	//------------------------------------------------------------------------------
	public void ShowInquiryBtn()
	{
		m_InquiryBtnObj.SetActive(true);
	}
	//------------------------------------------------------------------------------
	public void PushInquiryBtn()
	{
		// During a party state, a small OK popup appears instead of the inquiry URL being opened
		// through Application.OpenURL.
		if(CommonHelper.IsPartyState())
		{
			UIHelper.PopupUI_SmallOk(5232);
		}
		else
		{
			Application.OpenURL(NetworkHelper.game_Inquiry_Url);
		}
	}
	//------------------------------------------------------------------------------
	public void PushClose()
	{
		m_InquiryBtnObj.SetActive(false);

		UIHelper.BackRemove();

		// Deactivating here triggers OnDisable, which closes both slots before the style-based
		// close below runs. The callback comes last, after the popup is hidden.
		this.gameObject.SetActive(false);

        if (WebViewManager.IsInit())
        {
            if (m_Style == StyleT.SingleView)
            {
                WebViewManager.Instance.CloseWebView(0);
            }
            else if (m_Style == StyleT.DoubleView)
            {
                WebViewManager.Instance.CloseWebView(0);
                WebViewManager.Instance.CloseWebView(1);
            }
        }

        if(m_FuncClose != null)
        {
            m_FuncClose();
        }
	}
	//------------------------------------------------------------------------------
	void Update()
	{
	}
	//------------------------------------------------------------------------------
}

/*
 * Runs a terms screen that shows an embedded web view and offers buttons for the terms, the
 * privacy rules and the purchase rules. Enabling the screen registers PushCancelBtn as the back
 * action. Every exit closes web view 0 if the manager is initialised, removes the back
 * registration, and hides the screen. Cancel reserves the Min title process and OK reserves TOS.
 * The three rule buttons each hide this screen and open a title web popup whose close callback is
 * TitleSceneMain.ShowStipulationUI, which brings this screen back when the popup is closed.
 */
using UnityEngine;

public class StipulationUI_JP : MonoBehaviour 
{
	public UILabel	m_LabelTitle;
	public UILabel	m_LabelTitleS;
    public UILabel  m_LabelPrivateInfoRule;
    public UILabel  m_LabelTransactionBtn;
    public UILabel  m_LabelBuyCashRule;
    public UILabel  m_LabelCancelBtn;
    public UILabel  m_LabelOKBtn;

    /// <summary>
    /// The two corner objects bound the area that InitWebView gives to web view 0.
    /// </summary>
    public GameObject m_SingleLeftTop;
    public GameObject m_SingleRightBottom;

    void Awake()
    {
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelTitleS );
        UIHelper.ResetUILabelContent( m_LabelPrivateInfoRule );
        UIHelper.ResetUILabelContent( m_LabelTransactionBtn );
        UIHelper.ResetUILabelContent( m_LabelBuyCashRule );
        UIHelper.ResetUILabelContent( m_LabelCancelBtn );
        UIHelper.ResetUILabelContent( m_LabelOKBtn );
    }

    void OnDestroy()
    {
        // Every teardown path checks IsInit before closing view 0, so closing is skipped when the
        // manager was never set up.
        if(WebViewManager.IsInit())
            WebViewManager.Instance.CloseWebView(0);

        m_LabelTitle = null;
        m_LabelTitleS = null;
        m_LabelPrivateInfoRule = null;
        m_LabelTransactionBtn = null;
        m_LabelBuyCashRule = null;
        m_LabelCancelBtn = null;
        m_LabelOKBtn = null;
    }

    // Use this for initialization
    void OnEnable()
    {
        // The back key acts like the cancel button while this screen is enabled.
        UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCancelBtn");
        
    }

    void OnDisable()
    {
        // Disabling the screen closes view 0 too, so the view does not outlive the screen even
        // when a button handler does not run.
        if(WebViewManager.IsInit())
	        WebViewManager.Instance.CloseWebView(0);
    }

    void Start () 
    {
        //規約
        UIHelper.SetContent( m_LabelTitle, 899, true );
        UIHelper.SetContent( m_LabelTitleS, 899, true );
        //個人情報
        UIHelper.SetContent( m_LabelPrivateInfoRule, 900, false);
        UIHelper.SetContent( m_LabelTransactionBtn, 899, false);
        UIHelper.SetContent( m_LabelBuyCashRule, 900, true );
        UIHelper.SetContent( m_LabelCancelBtn, 908, false );
        UIHelper.SetContent( m_LabelOKBtn, 908, true );
	}

    //webview設定
    public void InitWebView()
    {
        // Uses the same view slot 0 that every close call targets.
        WebViewManager.Instance.OpenWebViewEx(0, NetworkHelper.GetGameAgreementFirstUrl(), m_SingleLeftTop, m_SingleRightBottom);
    }

    public void PushCancelBtn()
    {
        if(WebViewManager.IsInit())
			WebViewManager.Instance.CloseWebView(0);

        // Cancel reserves Min, while OK reserves TOS.
        TitleScene.ReserveProcess( TitleScene.eProcess.Min );

        UIHelper.BackRemove();
        gameObject.SetActive( false );
    }

    //利用規約同意
    public void PushOKBtn()
    {
        // The same event name is recorded through two event-tracking calls before the next title
        // process is reserved.
        Kochava.FireEvent( "Term of Use" /*Key*/, string.Empty /*Value*/ );

		TapjoyHelper.TrackEvent_Qualavio( "Term of Use" );

        TitleScene.ReserveProcess( TitleScene.eProcess.TOS );

        //Web開放
        if(WebViewManager.IsInit())
            WebViewManager.Instance.CloseWebView(0);

        // The back registration from OnEnable is removed before the screen hides.
        UIHelper.BackRemove();
        gameObject.SetActive( false );
    }

    /// <summary>
    /// The three rule handlers below follow the same steps and differ only in the text id, flag and
    /// URL passed to the popup.
    /// </summary>
    public void PushPrivateInfoRuleBtn()
    {
        if(WebViewManager.IsInit())
            WebViewManager.Instance.CloseWebView(0);

        UIHelper.BackRemove();
        gameObject.SetActive( false );

        // If the title web popup is not found, this screen stays hidden with nothing else opened.
        GameObject basicWebViewUI_InTitle = UIHelper.GetBasicWebViewUI_InTitle();
        if(basicWebViewUI_InTitle != null)
        {
            TitleSceneMain titleSceneMain = null;
            GameObject rootObj = GameObject.Find("TitleSceneMain");
            if(rootObj != null)
                titleSceneMain = rootObj.GetComponent<TitleSceneMain>();

            basicWebViewUI_InTitle.SetActive(true);
            Popup_BasicWebViewUI popupUI = basicWebViewUI_InTitle.GetComponent<Popup_BasicWebViewUI>();
            // The close callback returns to ShowStipulationUI, so closing the popup brings the
            // terms screen back.
            popupUI.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 900, false, 
                NetworkHelper.GetGamePrivacyFirstUrl(), string.Empty, 
                new Popup_BasicWebViewUI.FuncClose(titleSceneMain.ShowStipulationUI)  );
        }
    }

    public void PushTransactionBtn()
    {
        if(WebViewManager.IsInit())
            WebViewManager.Instance.CloseWebView(0);

        UIHelper.BackRemove();
        gameObject.SetActive( false );

        GameObject basicWebViewUI_InTitle = UIHelper.GetBasicWebViewUI_InTitle();
        if(basicWebViewUI_InTitle != null)
        {
            TitleSceneMain titleSceneMain = null;
            GameObject rootObj = GameObject.Find("TitleSceneMain");
            if(rootObj != null)
                titleSceneMain = rootObj.GetComponent<TitleSceneMain>();

            basicWebViewUI_InTitle.SetActive(true);
            Popup_BasicWebViewUI popupUI = basicWebViewUI_InTitle.GetComponent<Popup_BasicWebViewUI>();
            // Same flow as the privacy button, using the terms text id and the legal URL.
            popupUI.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 899, false, 
                NetworkHelper.game_legal_first_Url, string.Empty,
                new Popup_BasicWebViewUI.FuncClose(titleSceneMain.ShowStipulationUI)  );
        }
    }

    public void PushBuyCashRule()
    {
        if(WebViewManager.IsInit())
            WebViewManager.Instance.CloseWebView(0);

        UIHelper.BackRemove();
        gameObject.SetActive( false );

        GameObject basicWebViewUI_InTitle = UIHelper.GetBasicWebViewUI_InTitle();
        if(basicWebViewUI_InTitle != null)
        {
            TitleSceneMain titleSceneMain = null;
            GameObject rootObj = GameObject.Find("TitleSceneMain");
            if(rootObj != null)
                titleSceneMain = rootObj.GetComponent<TitleSceneMain>();

            basicWebViewUI_InTitle.SetActive(true);
            Popup_BasicWebViewUI popupUI = basicWebViewUI_InTitle.GetComponent<Popup_BasicWebViewUI>();
            // Same flow again, using the purchase-rule text id with the flag set and the
            // purchase-rule URL.
            popupUI.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 900, true, 
                NetworkHelper.game_shikin_first_Url, string.Empty,
                new Popup_BasicWebViewUI.FuncClose(titleSceneMain.ShowStipulationUI)  );
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}

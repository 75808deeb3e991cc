/*
 * Shows a two-part agreement screen whose texts come from two text files, and requires both parts
 * to be toggled on before moving on. Each button press flips its side's flag and swaps that side's
 * default and OK images. When both flags are on, a coroutine waits half a second, reserves the
 * next title process, and hides the screen.
 */
using System.Collections;
using UnityEngine;

public class StipulationUI : MonoBehaviour 
{
	public UILabel	m_LabelTitle;
	public UILabel	m_LabelTitleS;
	public UILabel	m_LabelLeftT;
	public UILabel	m_LabelRightT;
	public UILabel	m_LabelLeftContent;
	public UILabel	m_LabelRightContent;
	public UILabel 	m_LabelLeftBtn;
	public UILabel 	m_LabelRightBtn;
	public GameObject	m_LeftBtnDefaultImgObj;
	public GameObject	m_LeftBtnOKImgObj;
	public GameObject	m_RightBtnDefaultImgObj;
	public GameObject	m_RightBtnOKImgObj;

	/// <summary>
	/// Both flags start false, matching the default images shown in Start.
	/// </summary>
	bool m_bLeftOK;
	bool m_bRightOK;


    void Awake()
    {
        UIHelper.ResetUILabelContent( m_LabelTitle );
        UIHelper.ResetUILabelContent( m_LabelTitleS );
        UIHelper.ResetUILabelContent( m_LabelLeftT );
        UIHelper.ResetUILabelContent( m_LabelRightT );
        UIHelper.ResetUILabelContent( m_LabelLeftContent );
        UIHelper.ResetUILabelContent( m_LabelRightContent );
        UIHelper.ResetUILabelContent( m_LabelLeftBtn );
        UIHelper.ResetUILabelContent( m_LabelRightBtn );
    }

    void OnDestroy()
    {
        m_LabelTitle   = null;
        m_LabelTitleS  = null;
        m_LabelLeftT   = null;
        m_LabelRightT  = null;
        m_LabelLeftContent  = null;
        m_LabelRightContent = null;
        m_LabelLeftBtn  = null;
        m_LabelRightBtn = null;
        m_LeftBtnDefaultImgObj = null;
        m_LeftBtnOKImgObj      = null;
        m_RightBtnDefaultImgObj = null;
        m_RightBtnOKImgObj      = null;
    }

    // Use this for initialization
	void Start () 
    {
        UIHelper.SetContent( m_LabelTitle, 408, false );
		UIHelper.SetContent( m_LabelTitleS, 408, false );
		UIHelper.SetContent( m_LabelLeftT, 408, true );
		UIHelper.SetContent( m_LabelRightT, 409, false );
		UIHelper.SetContent( m_LabelLeftBtn, 409, true );
		UIHelper.SetContent( m_LabelRightBtn, 409, true );

        // Each loaded text is read back from the shared builder GeneralDefine.m_SB right after its
        // load, so each load must be followed by its read in this order. The builder is emptied
        // afterwards so its next user starts from empty.
        FileManager.LoadTxtFile("data/stipulation_left", false);
        m_LabelLeftContent.text = GeneralDefine.m_SB.ToString();
        FileManager.LoadTxtFile("data/stipulation_right", false);
        m_LabelRightContent.text = GeneralDefine.m_SB.ToString();
        GeneralDefine.m_SB.Length = 0;

        m_LeftBtnDefaultImgObj.SetActive(true);
        m_LeftBtnOKImgObj.SetActive(false);
        m_RightBtnDefaultImgObj.SetActive(true);
        m_RightBtnOKImgObj.SetActive(false);
	}

    public void InitWebView()
    {

    }

	public void PushLeftBtn()
	{
		// Pressing again un-toggles the side, so agreement can be withdrawn before the other side
		// is on.
		m_bLeftOK = !m_bLeftOK;

		if( m_bLeftOK )
		{
			m_LeftBtnDefaultImgObj.SetActive(false);
			m_LeftBtnOKImgObj.SetActive(true);
		}
		else
		{
			m_LeftBtnDefaultImgObj.SetActive(true);
			m_LeftBtnOKImgObj.SetActive(false);
		}

		// Only the press that leaves both sides on starts the finishing coroutine, whichever side
		// is pressed last.
		if( m_bLeftOK && m_bRightOK )
		{
			StartCoroutine( OKEnd() );
		}
	}

	public void PushRightBtn()
	{
		m_bRightOK = !m_bRightOK;

		if( m_bRightOK )
		{
			m_RightBtnDefaultImgObj.SetActive(false);
			m_RightBtnOKImgObj.SetActive(true);
		}
		else
		{
			m_RightBtnDefaultImgObj.SetActive(true);
			m_RightBtnOKImgObj.SetActive(false);
		}

		if( m_bLeftOK && m_bRightOK )
		{
			StartCoroutine( OKEnd() );
		}
	}

	IEnumerator OKEnd()
	{
		// The half-second delay leaves both OK images visible before the screen closes.
		yield return new WaitForSeconds( 0.5f);

		// A global flag selects which title process comes next: PLATFORMLOGIN when it is set, TOS
		// otherwise.
		if( GeneralDefine.m_UseKakao )
		{
			TitleScene.ReserveProcess( TitleScene.eProcess.PLATFORMLOGIN );
		}
		else
		{
			TitleScene.ReserveProcess( TitleScene.eProcess.TOS );
		}
		gameObject.SetActive( false );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Shows a login choice popup whose visible buttons depend on where it was opened from, and sends
 * each choice first to a login helper and then to an auth or register request. Open stores the
 * context in m_LoginT, and every Push and Recv handler branches on it, so Open has to run first.
 * The Push methods start a FacebookManager or GPGHelper login. The matching Recv method handles
 * success or failure: it saves the chosen login type, sends the request and closes the popup
 * through HideUI.
 */
using UnityEngine;


public class Popup_LoginSelectUI : MonoBehaviour {
	
	public enum LoginT {
		None					= -1,
		
		Min						= 0,
									
		InTitle,
		InOption,
		
		Max,
	}

	public UILabel					m_LabelTitle			= null;
	public UILabel					m_LabelTitleS			= null;
	public UILabel					m_LabelLoginFacebook		= null;
	public UILabel					m_LabelLoginGooglePlus	= null;
	public UILabel					m_LabelLoginGuest		= null;
	public UILabel					m_LabelBottomDesc		= null;

	public GameObject				m_LoginFacebookObj	= null;
	public GameObject				m_LoginGooglePlusObj	= null;
	public GameObject				m_LoginGuestObj		= null;

	

	/// <summary>
	/// Starts as None. While it stays None, the Recv handlers send no request, and the Push
	/// handlers take their else branch, which is the lobby state.
	/// </summary>
	private	LoginT					m_LoginT = LoginT.None;


	
	void OnEnable() {
	}
	
	void OnDisable() {
	}

	void Awake() {	
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelTitleS );

		UIHelper.ResetUILabelContent( m_LabelLoginFacebook );
		UIHelper.ResetUILabelContent( m_LabelLoginGooglePlus );
		UIHelper.ResetUILabelContent( m_LabelLoginGuest );
		UIHelper.ResetUILabelContent( m_LabelBottomDesc );
	}


	void OnDestroy() {
		m_LabelTitle		= null;

		m_LabelLoginFacebook	= null;
		m_LabelLoginGooglePlus	= null;
		m_LabelLoginGuest	= null;
		m_LabelBottomDesc	= null;

		m_LoginFacebookObj	= null;
		m_LoginGooglePlusObj   = null;
		m_LoginGuestObj	= null;
	}

	void Start() {
		UIHelper.SetContent( m_LabelLoginFacebook, 5364, true );
		UIHelper.SetContent( m_LabelLoginGooglePlus, 5365 );
		UIHelper.SetContent( m_LabelLoginGuest, 5365, true );
		UIHelper.SetContent( m_LabelBottomDesc, 5366	);		
	}

	
	/// <summary>
	/// Registers PushClose as the back-button handler, then sets the titles and which buttons show.
	/// InTitle shows the guest button and InOption hides it. In both cases the GooglePlus button
	/// follows GeneralDefine.m_bSnowGoogleLoginBtnInAndroid. Any other value leaves the labels and
	/// buttons as they were.
	/// </summary>
	public void Open( LoginT loginT ) {
		m_LoginT			= loginT;
		
		// 포인트 연결.
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushClose" );
		
		if ( loginT == LoginT.InTitle ) {
			UIHelper.SetContent( m_LabelTitle, 5364 ); 
			UIHelper.SetContent( m_LabelTitleS, 5364 );
			
			m_LoginFacebookObj.SetActive( true );
			
			if (GeneralDefine.m_bSnowGoogleLoginBtnInAndroid) 
				m_LoginGooglePlusObj.SetActive( true );
			else 
				m_LoginGooglePlusObj.SetActive( false );
			
			m_LoginGuestObj.SetActive( true );
		}
		else if ( loginT == LoginT.InOption ) {
			UIHelper.SetContent( m_LabelTitle, 5367 );
			UIHelper.SetContent( m_LabelTitleS, 5367 );
			
			m_LoginFacebookObj.SetActive( true );

			if (GeneralDefine.m_bSnowGoogleLoginBtnInAndroid) 
				m_LoginGooglePlusObj.SetActive( true );
			else 
				m_LoginGooglePlusObj.SetActive( false );		
			
			m_LoginGuestObj.SetActive( false );
		}
	}
	
	/// <summary>
	/// Any context other than InTitle, including None and InOption, logs in with the lobby state.
	/// </summary>
	public void PushLoginFacebook() {
		if ( m_LoginT == LoginT.InTitle ) {
			FacebookManager.Login( FacebookManager.State.ForLoginInTitle );
		}
		else {
			FacebookManager.Login( FacebookManager.State.ForLoginInLobby );
		}
	}
	
	public void RecvLoginFacebook() {
		// The stored login type is 0 here, 1 in RecvLoginGooglePlus and 2 in PushLoginGuest. It is
		// written and saved before any request goes out.
		SPlayerPrefs.SetInt("GL_LoginType",0);
		SPlayerPrefs.Save();

		if ( m_LoginT == LoginT.InTitle ) {
			// From the title, the external user id alone is sent for authentication. From the
			// options, the device UUID is sent with it for registration.
			HttpSendHelper.Instance.SendMsg_authJalvaZa( FB.UserId );
		}
		else if ( m_LoginT == LoginT.InOption ) {	
			HttpSendHelper.Instance.SendMsg_registerJalvaZa( InitScene.m_UUID, FB.UserId );
		}
		
		// 닫아주기.
		HideUI();
	}
	/// <summary>
	/// Closes the popup first. The TitleScene process is reserved only in the InTitle context; from
	/// the options the popup just closes.
	/// </summary>
	public void RecvFailLoginFacebook() {
		// 닫아주기.
		HideUI();
		
		if ( m_LoginT == LoginT.InTitle ) {
			// 자동 로그 중단.
			TitleScene.ReserveProcess( TitleScene.eProcess.Min );
		}
	}
	
	public void PushLoginGooglePlus() {
		if ( m_LoginT == LoginT.InTitle ) {
			GPGHelper.Login( GPGHelper.State.ForLoginInTitle );
		}
		else {
			GPGHelper.Login( GPGHelper.State.ForLoginInLobby );
		}
	}
	
	public void RecvLoginGooglePlus() {
		SPlayerPrefs.SetInt("GL_LoginType",1);
		SPlayerPrefs.Save();

		if ( m_LoginT == LoginT.InTitle ) {
			HttpSendHelper.Instance.SendMsg_authJalvaZa( Social.localUser.id );
		}
		else if ( m_LoginT == LoginT.InOption ) {
			HttpSendHelper.Instance.SendMsg_registerJalvaZa( InitScene.m_UUID, Social.localUser.id );
		}
		
		// 닫아주기.
		HideUI();
	}

	
	public void RecvFailLoginGooglePlus() {
		// 닫아주기.
		HideUI();
		
		if ( m_LoginT == LoginT.InTitle ) {
			// 자동 로그 중단.
			TitleScene.ReserveProcess( TitleScene.eProcess.Min );
		}
	}
	
	/// <summary>
	/// Guest login has no external login step. From the title, the device UUID goes straight into
	/// the authentication request.
	/// </summary>
	public void PushLoginGuest() {
		SPlayerPrefs.SetInt("GL_LoginType",2);
		SPlayerPrefs.Save();

		if ( m_LoginT == LoginT.InTitle ) {
			HttpSendHelper.Instance.SendMsg_authJalvaZa( InitScene.m_UUID );
		}
		else if ( m_LoginT == LoginT.InOption ) {
			SDebug.Log( "Error : PushLoginGuest" );
		}

		// 닫아주기.
		HideUI();
	}
	
	/// <summary>
	/// Removes the back-button entry registered in Open, then deactivates the popup. Every success,
	/// failure and close path ends here.
	/// </summary>
	public void HideUI() {
		UIHelper.BackRemove();
		gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Closing by the button or the back key always reserves TitleScene's Min process, whatever
	/// m_LoginT holds.
	/// </summary>
	public void PushClose() {
		TitleScene.ReserveProcess( TitleScene.eProcess.Min ); 
		
		HideUI();
	}

	void Update () {
	}
}

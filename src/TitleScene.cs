/*
 * Runs the title screen as a step machine. Each frame, Update compares the current step with a
 * static reserved step, and on a change SetProcess starts that step's coroutine or shows its
 * panel. Some steps reserve the next one themselves: maintenance load goes to the check, patch
 * goes to platform check, platform check goes to terms or stipulation, and terms goes to announce,
 * nickname or account. Others only send an HTTP request and reserve nothing, so the flow waits
 * until ReserveProcess is called again. Touch-to-start begins the chain after CheckSelectServer
 * has written the network endpoints, and RecvLoginInfoEnd fades out toward the lobby.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;

public partial class TitleScene : MonoBehaviour
{
	/// <summary>
	/// Steps handled by SetProcess. None (-1) is the starting value of m_CurProcess, so whatever
	/// step is reserved when the scene starts runs on the first Update. Min and INITPUSHREADY share
	/// the value 0. SetProcess has branches for INITPUSHREADY through ENTERTUTORIAL, but none for
	/// CHARSEL, CHARSELEND or Max.
	/// </summary>
	public enum eProcess
	{
		None = -1,
		Min = 0,
		INITPUSHREADY = Min,
		MAINTENANCELOAD,
		MAINTENANCECHECK,
		VERSIONCHECK,
		PATCH,
		PLATFORMCHECK,
		POPUP_STIPULATION,
		PLATFORMLOGIN,
		TOS,
		ACCOUNT,
		NICKNAME,
		ANNOUNCE,
		CHECKCHNUM,
		ENTERTUTORIAL,
		CHARSEL,
		CHARSELEND,
		Max,
	}

	int m_PriceBuyHero = 0;

	[SerializeField]
	public Camera m_UICam;
	[SerializeField]
	public Camera m_WorldCam;

	[SerializeField]
	public GameObject m_NoInputObj;
	[SerializeField]
	public GameObject m_ScreenBG;
	[SerializeField]
	public GameObject m_IDTransferObj;
	[SerializeField]
	public GameObject m_PushStartRectObj;
	[SerializeField]
	public GameObject m_KakaoLoginUI;
	[SerializeField]
	public GameObject m_GuestLoginBtnUI;
	[SerializeField]
	public GameObject m_LoginUI;
	[SerializeField]
	public GameObject m_CBTLoginUI;
	[SerializeField]
	public GameObject m_NickNameUI;
	[SerializeField]
	public GameObject m_StatusBoxUI;
	[SerializeField]
	public UILabel m_LabelStatus;
	[SerializeField]
	public UILabel m_LabelGuestLogin;
	[SerializeField]
	public GameObject m_TouchToStart;
	[SerializeField]
	public GameObject m_MainLogo;
	[SerializeField]
	public GameObject m_Copyright;
	[SerializeField]
	public GameObject m_VersionObj;
	[SerializeField]
	public UILabel m_LabelVersion;
	[SerializeField]
	public UILabel m_LabelClientVersion;
	[SerializeField]
	public UILabel m_LabelTouchToScreen;
	[SerializeField]
	public UILabel m_LabelConnect;
	[SerializeField]
	public UILabel m_LabelNoticeBtn;
	[SerializeField]
	public GameObject m_NoticeBtnObj;
	[SerializeField]
	public UIInput m_InputAccount;

	/// <summary>
	/// Step last applied by SetProcess. Update calls SetProcess only when this differs from the
	/// static m_ReserveProcess, so reserving the step that is already current starts nothing.
	/// </summary>
	eProcess m_CurProcess = eProcess.None;
	/// <summary>
	/// Set by PushStartBtn and cleared when SendMaintenanceLoad runs.
	/// </summary>
	bool m_bPushStart = false;
	/// <summary>
	/// Becomes true once the 2-second delay in InitPushReady_Dealy ends; SendMaintenanceLoad resets
	/// it.
	/// </summary>
	bool m_bPushReadyDelayEnd = false;
	
	/// <summary>
	/// Each pair of fields is filled through ref by UIHelper.LoadPrefabUIEx. The second field of
	/// each pair is the object the code activates and sends messages to. OnDestroy clears both
	/// fields.
	/// </summary>
	GameObject m_StipulationUISrc = null;
	GameObject m_StipulationUI = null;

	GameObject m_PopUpBasicWebViewSrc = null;
	GameObject m_PopUpBasicWebViewUI = null;


	GameObject m_PopUpIDTransferUISrc = null;
	GameObject m_PopUpIDTransferUI = null;

	[SerializeField]
	public UILabel m_IDChange;	

	[SerializeField]
	public UILabel m_LabelCBTLoginTitle;
	[SerializeField]
	public UILabel m_LabelCBTLoginDesc;
	[SerializeField]
	public UILabel m_LabelCBTLoginOK;

	[SerializeField]
	public UILabel m_LabelLoginUITitle;
	[SerializeField]
	public UILabel m_LabelLoginUIDesc;
	[SerializeField]
	public UILabel m_LabelLoginUIOK;

	[SerializeField]
	public UILabel m_LabelCopyright;

	// 로고 텍스쳐
	[SerializeField]
	public GameObject m_LogoJP;
	[SerializeField]
	public GameObject m_LogoSE;
	[SerializeField]
	public GameObject m_LogoGL;
	[SerializeField]
	public GameObject m_LogoTW;
	[SerializeField]
	public GameObject m_LogoHK;

	// 서버 선택 관련.
	[SerializeField]
	public GameObject m_SelectServerObj;
	[SerializeField]
	public UILabel m_LabelServerNum;
	[SerializeField]
	public UILabel m_LabelServerName;
	[SerializeField]
	public UILabel m_LabelServerStatus;
	[SerializeField]
	public UILabel m_LabelSelectServer;

	[SerializeField]
	public UIButton m_BtnStartForZalmevia;	// 애니메이션 개선 작업.

	// 배경 이미지.
	GameObject m_TitleBGSrc = null;
	GameObject m_TitleBG = null;

	GameObject m_LoginSelectUISrc = null;
	GameObject m_LoginSelectUI = null;

	// 서버 선택 팝업.
	GameObject m_PopupSelectServerUISrc = null;
	GameObject m_PopupSelectServerUI = null;

	_BaseHero[] m_MyHeros = new _BaseHero[3];
	
	/// <summary>
	/// Hides the start button and blanks every bound label, so nothing stale shows before Start
	/// writes their text. It then runs the system init check for the loaded scene name and fits
	/// both cameras to the screen.
	/// </summary>
	void Awake ()
	{
		m_BtnStartForZalmevia.gameObject.SetActive(false);


		UIHelper.ResetUILabelContent( m_LabelStatus );
		UIHelper.ResetUILabelContent( m_LabelGuestLogin );

		UIHelper.ResetUILabelContent( m_LabelVersion );
		UIHelper.ResetUILabelContent( m_LabelClientVersion );
		UIHelper.ResetUILabelContent( m_LabelTouchToScreen );
		UIHelper.ResetUILabelContent( m_LabelConnect );
		UIHelper.ResetUILabelContent( m_LabelNoticeBtn );

		UIHelper.ResetUILabelContent(m_IDChange);
		UIHelper.ResetUILabelContent(m_LabelCBTLoginTitle);
		UIHelper.ResetUILabelContent(m_LabelCBTLoginDesc);
		UIHelper.ResetUILabelContent(m_LabelCBTLoginOK);
		UIHelper.ResetUILabelContent(m_LabelLoginUITitle);
		UIHelper.ResetUILabelContent(m_LabelLoginUIDesc);
		UIHelper.ResetUILabelContent(m_LabelLoginUIOK);
		UIHelper.ResetUILabelContent(m_LabelCopyright);

		UIHelper.ResetUILabelContent(m_LabelServerNum);
		UIHelper.ResetUILabelContent(m_LabelServerName);
		UIHelper.ResetUILabelContent(m_LabelServerStatus);
		UIHelper.ResetUILabelContent(m_LabelSelectServer);

		InitScene.CheckSystemInit( Application.loadedLevelName );

		CommonHelper.SetScreenAdjust( m_UICam, m_WorldCam );
	}
	
	/// <summary>
	/// Drops references to scene objects and loaded popups. Manager cleanup, unloading unused
	/// assets and the forced collection run only when InitScene reports it is initialised.
	/// </summary>
	void OnDestroy()
	{
		m_UICam = null;
		m_WorldCam = null;
		m_NoInputObj = null;
		m_ScreenBG = null;
		m_IDTransferObj = null;
		m_PushStartRectObj = null;
		m_KakaoLoginUI = null;
		m_GuestLoginBtnUI = null;
		m_LoginUI = null;
		m_CBTLoginUI = null;
		m_NickNameUI = null;
		m_StatusBoxUI = null;
		m_LabelStatus = null;
		m_LabelGuestLogin = null;
		m_TouchToStart = null;
		m_MainLogo = null;
		m_Copyright = null;
		m_VersionObj = null;
		m_LabelVersion = null;
		m_LabelClientVersion = null;
		m_LabelTouchToScreen = null;
		m_LabelConnect = null;
		m_LabelNoticeBtn = null;
		m_NoticeBtnObj = null;
		m_InputAccount = null;
		m_IDChange = null;
		m_LabelCBTLoginTitle = null;
		m_LabelCBTLoginDesc = null;
		m_LabelCBTLoginOK = null;
		m_LabelLoginUITitle = null;
		m_LabelLoginUIDesc = null;
		m_LabelLoginUIOK = null;

		m_StipulationUISrc = null;
		m_StipulationUI = null;

		m_PopUpBasicWebViewSrc = null;
		m_PopUpBasicWebViewUI = null;

		m_PopUpIDTransferUISrc = null;
		m_PopUpIDTransferUI = null;

		m_LabelCopyright = null;

		if( InitScene.IsInit() )
		{
			CleanManagers();
			
			Resources.UnloadUnusedAssets();
			
			// Collect, wait for pending finalizers, then collect again, so the second pass frees
			// objects whose finalizers ran during the wait.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		m_LogoJP = null;
		m_LogoSE = null;
		m_LogoGL = null;
		m_LogoTW = null;
		m_LogoHK = null;

		m_SelectServerObj = null;
		m_LabelServerNum = null;
		m_LabelServerName = null;
		m_LabelServerStatus = null;
		m_LabelSelectServer = null;

		m_TitleBGSrc = null;
		m_TitleBG = null;

		m_LoginSelectUISrc = null;
		m_LoginSelectUI = null;

		m_PopupSelectServerUISrc = null;
		m_PopupSelectServerUI = null;

		m_BtnStartForZalmevia = null;
	}

	/// <summary>
	/// Called from Start. CleanManagers is its counterpart in OnDestroy and also cleans
	/// PartsManager.
	/// </summary>
	void InitManagers()
	{
		ObjectManager.InitInLobbyScene();
		ObjectManagerInUI.Init();
	}

	void CleanManagers()
	{
		ObjectManager.Clean();
		ObjectManagerInUI.Clean();
		PartsManager.Clean();
	}
/// <summary>
/// Picks a server entry and copies its HTTP, party, chat, PvP and town endpoints into
/// NetworkHelper. With server selection off it uses entry 1 and hides the server label. With it on,
/// it reads the index saved in prefs, which is -1 when none is saved, and shows that entry's
/// number, name and status.
/// </summary>
public void CheckSelectServer()
{
	ServerAddressData kServerAddressData = null;

	if( GeneralDefine.m_UseServerSelect == false )
	{
		m_SelectServerObj.SetActive(false);
		kServerAddressData = FileManager.findServerAddressData(1);
	}
	else
	{
		int nIdx = SPlayerPrefs.GetInt( CommonHelper.GetServerSelectKeyInPrefs(), (int)-1 );
		kServerAddressData = FileManager.findServerAddressData(nIdx);
		
		// For example, if the saved index is 7 and FileManager finds no entry 7, the label is
		// hidden and the index becomes -1. The next start touch then opens the server popup
		// instead of starting the flow.
		if( kServerAddressData == null )
		{
			m_SelectServerObj.SetActive(false);
			// 한차례 서버 선택 패치가 삭제된 서버 주소 인덱스로 저장되어 있을 경우, 삭제해준다. 
			SPlayerPrefs.SetInt( CommonHelper.GetServerSelectKeyInPrefs(), (int)-1 );
		}
		else
		{
			m_SelectServerObj.SetActive(true);
			UIHelper.SetContentArgs( m_LabelServerNum, 5541, false, kServerAddressData.ServerNo );
			UIHelper.SetContent( m_LabelServerName, kServerAddressData.NameID, false );
			UIHelper.SetContent( m_LabelServerStatus, kServerAddressData.StatID, false );
		}
	}

	// When no entry is found, the NetworkHelper endpoints are left as they were.
	if( kServerAddressData != null )
	{
		NetworkHelper.httpip_ = kServerAddressData.Http;
		NetworkHelper.tcpip_ = kServerAddressData.PartyIP;
		NetworkHelper.tcpport_ = kServerAddressData.PartyPort;

		NetworkHelper.tcpipchat_ = kServerAddressData.ChatIP;
		NetworkHelper.tcpchatport_ = kServerAddressData.ChatPort;

		NetworkHelper.tcpippvp_ = kServerAddressData.PvPIP;
		NetworkHelper.tcppvpport_ = kServerAddressData.PvPPort;

		NetworkHelper.tcpiptown_ = kServerAddressData.TownIP;
		NetworkHelper.tcpporttown_ = kServerAddressData.TownPort;
	}
	
}

	void Start ()
	{
		Time.timeScale = 1;
		m_SelectServerObj.SetActive(false);
		
		UIHelper.LoadPrefabUIEx(
		m_UICam.transform,
		ref m_TitleBGSrc,
		ref m_TitleBG,
		"UIs/__Basic/__TitleScene/",
		"PF_MainTitle_SE",
		"BasicUI.unity3d" );
		
		m_TitleBG.SetActive( true );

		CommonHelper.SetStatusBoxUIInLogin( m_StatusBoxUI, m_LabelStatus );

		UIHelper.SetLabelContent( m_LabelGuestLogin, 5487, false );

		InitManagers();

		// start bgm
		SndManager.Reset();
		SndManager.InitBGM();
		SndManager.PlayBGM( 179 );

		// 공통 UI 붙이기
		UIManager.AttachCommonUIAll( GameObject.Find("UI Root/Camera") );
		m_PushStartRectObj.SetActive( false );
		m_NoInputObj.SetActive( false );

		// 하루 기백의 금성 구매.
		m_PriceBuyHero = (int)FileManager.findGlobalRefFromId("HBPR").Max;

		UIHelper.SetLabelContent( m_LabelTouchToScreen, 704, false );
		UIHelper.SetLabelContent( m_LabelConnect, 705, false );

		UIHelper.SetLabelContent( m_LabelCopyright, 5247, false );

		// Text entry -16 supplies the notice button caption. If it is missing, the label keeps the
		// empty text set in Awake.
		TextData kTextData = FileManager.findTextDataFromId( -16 );
		if( kTextData != null )
		{
			m_LabelNoticeBtn.text = kTextData.desc;
		}

		// Review mode hides the notice button. NoticeClose applies the same rule when the notice
		// popup closes.
		if( GeneralDefine.m_bReviewOn == true )
		{
			m_NoticeBtnObj.SetActive( false );
		}
		else
		{
			m_NoticeBtnObj.SetActive( true );
		}

		m_IDTransferObj.SetActive( false );
		m_KakaoLoginUI.SetActive( false );
		m_GuestLoginBtnUI.SetActive( false );
		m_LoginUI.SetActive( false );
		m_CBTLoginUI.SetActive( false );
		m_NickNameUI.SetActive( false );
	
		m_TouchToStart.SetActive( false );

		m_LogoJP.SetActive( false );
		m_LogoSE.SetActive( false );
		m_LogoGL.SetActive( false );
		m_LogoTW.SetActive( false );
		m_LogoHK.SetActive( false );

		m_Copyright.SetActive( false );
	
		m_StatusBoxUI.SetActive( false );

		m_VersionObj.SetActive( true );	
		UIHelper.SetContent( m_LabelVersion, PlayerDataManager.GetBundleVersion() );
		UIHelper.SetContent( m_LabelClientVersion, CommonHelper.GetVersionStr() );

		m_ScreenBG.SetActive( true );
		TweenHelper.PlayAlpha( m_ScreenBG, true, 1.0f, 1.0f, 0.0f );

		UIHelper.SetContent( m_IDChange, 909, false );

		// CBT Login PopUp
		UIHelper.SetContent( m_LabelCBTLoginTitle, 958, false );
		UIHelper.SetContent( m_LabelCBTLoginDesc, 958, true );
		UIHelper.SetContent( m_LabelCBTLoginOK, 437, true );

		// Login Input.
		UIHelper.SetContent( m_LabelLoginUITitle, 978, false );
		UIHelper.SetContent( m_LabelLoginUIDesc, 978, true );
		UIHelper.SetContent( m_LabelLoginUIOK, 301, false );

		UIHelper.SetContent( m_LabelSelectServer, 5541, true );

		TapjoyHelper.CreatePlacement( "Start" );

		// 네이티브에서 타이틀화면으로 다시 돌아왔음.
		UIHelper.BackInfoClear();

		// m_bShowNoticeUI is static and set through SetShowNoticeUI. It opens the notice once and
		// is then cleared, so a later Start in the same run does not reopen it.
		if( m_bShowNoticeUI == true )
		{
			PushNoticeBtn();
			m_bShowNoticeUI = false;
		}
	}
#region OnClick Callback

	/// <summary>
	/// Started by the INITPUSHREADY step. It shows only the GL logo and applies the server choice.
	/// After 2 seconds it reveals the touch prompt and its touch area, which stay inactive until
	/// then.
	/// </summary>
	IEnumerator InitPushReady_Dealy()
	{
		m_StatusBoxUI.SetActive( false );
		
		m_LogoJP.SetActive( false );
		m_LogoSE.SetActive( false );
		m_LogoGL.SetActive( true );
		m_LogoTW.SetActive( false );
		m_LogoHK.SetActive( false );
		
		CheckSelectServer();
		
		yield return new WaitForSeconds( 2.0f );

		m_bPushReadyDelayEnd = true;
		m_TouchToStart.SetActive( true );
		m_PushStartRectObj.SetActive( true );
	}

	/// <summary>
	/// Handles the start touch. If server selection is on and no index is saved (-1), it opens the
	/// server popup and returns without starting. Otherwise it plays a sound, stops the music,
	/// hides the prompt and reserves MAINTENANCELOAD, which Update picks up on the next frame.
	/// </summary>
	public void PushStartBtn()
	{	
		Kochava.FireEvent("Tab Screen", string.Empty);
		TapjoyHelper.TrackEvent_Qualavio( "Tab Screen" );

		if( GeneralDefine.m_UseServerSelect && SPlayerPrefs.GetInt( CommonHelper.GetServerSelectKeyInPrefs(), (int)-1 ) == -1 )
		{
			PushSeverSelectBtn();
			return;
		}
		
		m_SelectServerObj.SetActive(false);

		SndManager.PlaySnd(35);
		SndManager.StopBGM();

		m_TouchToStart.SetActive( false );
		m_PushStartRectObj.SetActive(false);
		
		m_bPushStart = true;
		ReserveProcess( eProcess.MAINTENANCELOAD );
	}

	/// <summary>
	/// Reads the static m_MaintenceAns; this file only reads its flags. Only maintenance on with
	/// server_on off stops the flow, through a popup whose button quits the app. Any other pair,
	/// such as maintenance true with server_on true, moves on to MAINTENANCECHECK.
	/// </summary>
	IEnumerator SendMaintenanceLoad()
	{
		m_bPushReadyDelayEnd = false;
		m_bPushStart = false;

		m_StatusBoxUI.SetActive( true );
		UIHelper.SetContent( m_LabelStatus, 427, true );
		
		if( m_MaintenceAns.maintenance && m_MaintenceAns.server_on == false )
		{
			OpenMaintencePopUp();
		}
		else
		{
			ReserveProcess( eProcess.MAINTENANCECHECK );
		}

		yield return 1;
	}

	/// <summary>
	/// Sends both flags as ints, 1 for true and 0 for false. This step reserves no next step, so
	/// the flow stays here until ReserveProcess is called from elsewhere.
	/// </summary>
	IEnumerator SendMaintenanceCheck()
	{
		m_StatusBoxUI.SetActive( true );
		UIHelper.SetContent( m_LabelStatus, 359, false );
		
		int maintence = 0;
		int serveron = 0;

		if( m_MaintenceAns.maintenance )
		{
			maintence = 1;
		}
		if( m_MaintenceAns.server_on )
		{
			serveron = 1;
		}

		HttpSendHelper.Instance.SendMsg_NetworkStatus( maintence, serveron );

		yield return 1;
	}

	/// <summary>
	/// Opens the link that MaintenceAns.GetLink picks for the stored sub-language, which can be an
	/// empty string, and then quits.
	/// </summary>
	public void GoLinkCafePage()
	{
		Application.OpenURL( m_MaintenceAns.GetLink() );
		Application.Quit();
	}
	
	public void GoAppEnd()
	{
		Application.Quit();
	}

	/// <summary>
	/// GoAppEnd is passed as the popup's callback, so closing this popup ends the app.
	/// </summary>
	public void OpenMaintencePopUp()
	{
		TextData kTextData2 = FileManager.findTextDataFromId( 430 );
		UIHelper.PopupUI_SmallOk( kTextData2.desc, m_MaintenceAns.message, GoAppEnd );
	}

	/// <summary>
	/// Sends the middle version. Like the maintenance check, it reserves no next step itself.
	/// </summary>
	IEnumerator SendVersionCheck ()
	{
		m_StatusBoxUI.SetActive( true );
		UIHelper.SetContent( m_LabelStatus, 359, false );
		
		HttpSendHelper.Instance.SendMsg_Version( PlayerDataManager.GetMiddleVersion() );

		yield return 1;
	}

	/// <summary>
	/// Hides the status box and moves straight on to PLATFORMCHECK.
	/// </summary>
	IEnumerator SendPatch ()
	{
		m_StatusBoxUI.SetActive( false );

		ReserveProcess( eProcess.PLATFORMCHECK );
		yield return 1;
	}

	/// <summary>
	/// If both acctid and nickname are saved, the stipulation popup is skipped and the flow goes to
	/// TOS. If either is missing, the popup is shown first.
	/// </summary>
	IEnumerator PlatformCheck ()
	{
		if( SPlayerPrefs.HasKey( "acctid" ) && SPlayerPrefs.HasKey( "nickname" ) )
		{
			ReserveProcess( eProcess.TOS );	// 우선은 이용약관 보지 않아도 팝업을 띄우지 않는다.
		}
		else
		{
			ReserveProcess( eProcess.POPUP_STIPULATION );
		}
		
		yield return 1;
	}

	public void ShowStipulationUI()
	{
		UIHelper.LoadPrefabUIEx(
			m_UICam.transform,
			ref m_StipulationUISrc,
			ref m_StipulationUI,
			"UIs/__Basic/__TitleScene/",
			"PF_StipulationUI_GL",
			"BasicUI.unity3d" );
		
		m_StipulationUI.SetActive( true );

		// 특히 이미지를 다운받고 보여줘야 하므로 초기화를 SetActive Active 이후에 불러줘야 한다.
		// BroadcastMessage도 사용해서는 안된다. active가 켜져 있지 않으면 하위 객체에 명령을 내리지 않기 때문.
		// SendMessage는 타겟 객체에만 메시지를 보낸다.
		m_StipulationUI.SendMessage( "InitWebView" );
	}

	/// <summary>
	/// Shows the platform login panel and keeps the guest button hidden.
	/// </summary>
	IEnumerator PlatformLogin ()
	{
		m_StatusBoxUI.SetActive( false );
		m_KakaoLoginUI.SetActive( true );
		m_GuestLoginBtnUI.SetActive( false );

		yield return 1;
	}

	/// <summary>
	/// Stores login type 0 and saves the prefs before handing off to the platform login.
	/// </summary>
	public void PushKakaoLoginBtn()
	{
		SPlayerPrefs.SetInt("KR_LoginType", 0);
		SPlayerPrefs.Save();
		
		KakaoManager.Instance.PushLoginBtn();
	}

	/// <summary>
	/// Stores login type 1 for guest, then authenticates with the device UUID from InitScene.
	/// </summary>
	public void PushGuestLoginOK()
	{
		SPlayerPrefs.SetInt("KR_LoginType", 1);
		SPlayerPrefs.Save();
		HttpSendHelper.Instance.SendMsg_authJalvaZa( InitScene.m_UUID );
	}

	/// <summary>
	/// Shows a confirmation popup and passes PushGuestLoginOK to it as the callback.
	/// </summary>
	public void PushGuestLoginBtn()
	{
		UIHelper.PopupUI_SmallSellEX( null, PushGuestLoginOK, 301, true, 5487, true, 5488, false );
	}

	/// <summary>
	/// Session callbacks only toggle the platform login panel. The guest button stays hidden in
	/// both.
	/// </summary>
	public void CheckKakaoSessionConnect()
	{
		m_KakaoLoginUI.SetActive( false );
		m_GuestLoginBtnUI.SetActive( false );
	}

	public void CheckKakaoSessionDisconnect()
	{
		m_KakaoLoginUI.SetActive( true );
		m_GuestLoginBtnUI.SetActive( false );
	}

	/// <summary>
	/// Chooses the next step from saved prefs. With acctid and nickname, both are loaded into
	/// PlayerDataManager and the flow goes to ANNOUNCE. With only acctid, or with the login UI off,
	/// the account ID is loaded and the flow goes to NICKNAME. Otherwise, when m_bUseUUID is set,
	/// an account-create request is sent with the platform user ID or the device UUID, and no step
	/// is reserved here. When it is not set, the ACCOUNT step shows the manual login panel.
	/// </summary>
	IEnumerator CheckTOS ()
	{
		m_StatusBoxUI.SetActive( false );
		m_KakaoLoginUI.SetActive( false );
		m_GuestLoginBtnUI.SetActive( false );

		if( GeneralDefine.m_bUseUUID )
		{
			if( SPlayerPrefs.HasKey( "acctid" ) && SPlayerPrefs.HasKey( "nickname" ) )
			{
				PlayerDataManager.SetAccountID( SPlayerPrefs.GetInt( "acctid" ) );
				PlayerDataManager.SetNickName( SPlayerPrefs.GetString( "nickname" ) );

				ReserveProcess( eProcess.ANNOUNCE );
			}
			else if( !GeneralDefine.m_bUseLoginUI || SPlayerPrefs.HasKey( "acctid" ) )
			{
				PlayerDataManager.SetAccountID( SPlayerPrefs.GetInt( "acctid" ) );
					
				ReserveProcess( eProcess.NICKNAME );
			}
			else
			{
				if( GeneralDefine.m_UseKakao )
				{
					Debug.Log( "unique : " + KakaoManager.GetMyKakaoID() );
					HttpSendHelper.Instance.SendMsg_CreateAccount( KakaoManager.GetMyKakaoID() );
				}
				else
				{
					HttpSendHelper.Instance.SendMsg_CreateAccount( InitScene.m_UUID );
				}
			}
		}
		else
		{
			if( SPlayerPrefs.HasKey( "acctid" ) && SPlayerPrefs.HasKey( "nickname" ) )
			{
				PlayerDataManager.SetAccountID( SPlayerPrefs.GetInt( "acctid" ) );
				PlayerDataManager.SetNickName( SPlayerPrefs.GetString( "nickname" ) );

				ReserveProcess( eProcess.ANNOUNCE );
			}
			else if( !GeneralDefine.m_bUseLoginUI || SPlayerPrefs.HasKey( "acctid" ) )
			{
				PlayerDataManager.SetAccountID( SPlayerPrefs.GetInt( "acctid" ) );
					
				ReserveProcess( eProcess.NICKNAME );
			}
			else
			{
				// Input계정으로 추가 설정된 계정은 외부 플랫폼에서 가져와야 한다.
				ReserveProcess(eProcess.ACCOUNT);
			}
		}
		
		yield return 1;
	}


	// 사용자정보를 가져온다.
	public void RecvZalmeviaLogin()
	{
		IOSManager.Instance.TWDetectUserInfoAction(gameObject, "RecvZalmeviaUserInfo");
	}
	// 로그인 인증.
	public void RecvZalmeviaUserInfo()
	{
		HttpSendHelper.Instance.SendMsg_authZalmeVia( IOSManager.GetZalmeviaUserID(), IOSManager.GetZalmeviaPassword() );
	}

	/// <summary>
	/// Global login variant. A saved GL_LoginType, read as -1 when unset, is used only if its
	/// session is live: FB.IsLoggedIn for one type, GPGHelper.IsLoggedIn for the other. Guest needs
	/// no session check and reuses the device UUID. Any other case opens the login select popup in
	/// title mode, and only if that prefab loaded.
	/// </summary>
	IEnumerator CheckTOS_GL()
	{
		m_StatusBoxUI.SetActive( false );
		m_KakaoLoginUI.SetActive( false );
		m_GuestLoginBtnUI.SetActive( false );
		
		// 하나라도 로그인 되어 있는 상태면, 창을 띄우지 않고 바로, 로그인 정보 요청.
		EnumDefine.GLLoginT glLoginT = (EnumDefine.GLLoginT)SPlayerPrefs.GetInt("GL_LoginType", -1);
		if( glLoginT== EnumDefine.GLLoginT.Facebook && FB.IsLoggedIn )
		{
			HttpSendHelper.Instance.SendMsg_authJalvaZa( FB.UserId );
		}
		else if ( glLoginT == EnumDefine.GLLoginT.GooglePlus && GPGHelper.IsLoggedIn )
		{
			HttpSendHelper.Instance.SendMsg_authJalvaZa( Social.localUser.id );
		}
		else if ( glLoginT == EnumDefine.GLLoginT.Guest  )
		{
			HttpSendHelper.Instance.SendMsg_authJalvaZa( InitScene.m_UUID );
		}
		else
		{
			// 로그인 선택 창을 띄운다.
			GetLoginSelectUI();
			if( m_LoginSelectUI != null )
			{	
				m_LoginSelectUI.SetActive( true );
				m_LoginSelectUI.SendMessage("Open", Popup_LoginSelectUI.LoginT.InTitle );
			}
		}

		yield return 1;
	}

	/// <summary>
	/// When online, an empty input is ignored and any other text goes to account creation. When
	/// offline, it writes NICKNAME into the reserved step directly, with the same effect as
	/// ReserveProcess.
	/// </summary>
	public void PushAccountOKBtn()
	{
		if( NetworkHelper.bNetworkOnOff )
		{
			if( m_InputAccount.value.Length == 0 )
				return;
			HttpSendHelper.Instance.SendMsg_CreateAccount( m_InputAccount.value );
		}
		else
		{
			m_ReserveProcess = eProcess.NICKNAME;
		}
	}

	public void PushCBTLoginOKBtn()
	{
		SDebug.Log( "CBT Login OK" );
	}

	/// <summary>
	/// Hides every login panel and closes the nickname panel if it is open. On Android, with cross
	/// promotion on and a promotion value of 200, it shows an interstitial ad and reserves nothing
	/// here. Other Android cases stop the music and go to CHECKCHNUM. Other platforms also switch
	/// to the GL logo before moving on.
	/// </summary>
	IEnumerator CheckAnnounce()
	{
		m_StatusBoxUI.SetActive( false );
		m_KakaoLoginUI.SetActive( false );
		m_GuestLoginBtnUI.SetActive( false );
		m_IDTransferObj.SetActive( false );
		m_LoginUI.SetActive( false );
		m_CBTLoginUI.SetActive( false );

		if( m_NickNameUI != null && m_NickNameUI.activeSelf )
		{
			m_NickNameUI.SendMessage( "Close" );
		}

		if( Application.platform == RuntimePlatform.Android )
		{
			if( GeneralDefine.m_bUseNHNCrossPromotion &&  GetPromotionValue() == 200 )
			{
				TnkAd.Plugin.Instance.prepareInterstitialAd("cross_promotion", "PRIVILIXQueryPointhandler" );
				TnkAd.Plugin.Instance.showInterstitialAd();
			}
			else
			{
				SndManager.StopBGM();

				ReserveProcess( eProcess.CHECKCHNUM );
			}
		}
		else
		{
			m_StatusBoxUI.SetActive( false );

			m_LogoJP.SetActive( false );
			m_LogoSE.SetActive( false );
			m_LogoGL.SetActive( true );	
			m_LogoTW.SetActive( false );
			m_LogoHK.SetActive( false );

			SndManager.StopBGM();

			ReserveProcess( eProcess.CHECKCHNUM );
		}

		yield return 1;
	}

	public static void CallYDPopUp()
	{
	}

	/// <summary>
	/// When online, it shows the status and sends the platform, market and push registration ID,
	/// reserving nothing itself. When offline, it reserves CHARSEL. SetProcess has no branch for
	/// CHARSEL, so that change only updates m_CurProcess.
	/// </summary>
	IEnumerator CheckChNum()
	{
		if( NetworkHelper.bNetworkOnOff )
		{
			m_StatusBoxUI.SetActive( true );
			UIHelper.SetContent( m_LabelStatus, 361, false );
			
			HttpSendHelper.Instance.SendMsg_CountCharacter( GeneralDefine.m_PlatformT, 
															GeneralDefine.m_MarketT,
														    PlayerDataManager.GetGCMRegistID() );
		}
		else
		{
			m_ReserveProcess = eProcess.CHARSEL;
		}

		yield return 1;
	}

	/// <summary>
	/// Starts the screen fade, waits 2.5 seconds, then flags first login and starts the tutorial
	/// mission.
	/// </summary>
	IEnumerator EnterTutorial()
	{
		m_StatusBoxUI.SetActive( true );
		UIHelper.SetContent( m_LabelStatus, 368, false );
		TweenHelper.PlayAlpha( m_ScreenBG, false, 1.0f, 1.0f, 0.0f, gameObject, "", 1.0f );

		yield return new WaitForSeconds(2.5f);

		PlayerDataManager.SetFirstLogin( true );
		CommonHelper.PlayTutorialMisison();

		yield return 1;
	}

	void UnregistOK()
	{
		HttpSendHelper.Instance.SendMsg_ReturnGame();
	}

	/// <summary>
	/// With the platform login in use, it unregisters there. Otherwise it reloads the logo scene.
	/// </summary>
	void UnregistCancel()
	{
		if( GeneralDefine.m_UseKakao ) 
		{
			KakaoManager.Instance.Unregister();
		}
		else
		{
			ResetScene.LoadLevel( "01_LogoScene", false );
		}
	}

	/// <summary>
	/// UnregistOK and UnregistCancel are the popup's two callbacks.
	/// </summary>
	public void PopupCancelUnregist()
	{
		UIHelper.PopupUI_SmallSell( 448, UnregistOK, UnregistCancel, false );
	}

	public void PushIDTransferBtn()
	{
		// 계정인증 타이틀 : 계정 인증 
		// 설명 : 이전 게임 계정 데이터를 인증 받을 수 있습니다. 이전 게정 정보를 확인 후 계정 인증 페이지를 통해 이전 계정 데이터를 인증 받으세요.
		UIHelper.PopupUI_SmallSell( 909, IDTransferOK );
	}

	/// <summary>
	/// Guarded by a 1-second cooldown that Update counts down, so two taps within a second open
	/// only one page. Each accepted call resets MISP_CallState to 0, saves a fresh GUID as
	/// MISP_Nonce, formats that GUID into GeneralDefine.m_MISPPath and opens the resulting address.
	/// </summary>
	public void IDTransferOK()
	{
		if (m_MISPIDTransCoolTime > 0)
			return;
		m_MISPIDTransCoolTime = 1.0f;

		SPlayerPrefs.SetInt("MISP_CallState", 0);
		SPlayerPrefs.Save();

		string strGUID = System.Guid.NewGuid().ToString();

		SPlayerPrefs.SetString( "MISP_Nonce", strGUID );
		SPlayerPrefs.Save();

		SDebug.Log("MISP IDTransferOK Nonce created"); 

		// Setting Length to 0 empties the shared StringBuilder so it can be reused.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat( GeneralDefine.m_MISPPath, strGUID );
		Application.OpenURL( GeneralDefine.m_SB.ToString() );
	}

	/// <summary>
	/// Hides the ID transfer objects if they are active and closes the nickname panel if it is
	/// open.
	/// </summary>
	public void RecvLogin()
	{
		// 로그인 UI를 닫는다.
		if( m_IDTransferObj != null && m_IDTransferObj.activeSelf )
		{
			m_IDTransferObj.SetActive( false );	
		}

		if( m_PopUpIDTransferUI != null && m_PopUpIDTransferUI.activeSelf )
		{
			m_PopUpIDTransferUI.SetActive( false );
		}

		// 닉네임 설정 창이 켜져 있다면, 닉네임 설정창을 닫는다.
		if( m_NickNameUI != null && m_NickNameUI.activeSelf )
		{
			m_NickNameUI.SendMessage( "Close" );
		}
	}

	public void UpdateLabel_ChatServerConnecting()
	{
		m_StatusBoxUI.SetActive( true );
		UIHelper.SetContent( m_LabelStatus, 5203, false );
	}

	/// <summary>
	/// Starts the fade-out and passes this object and the method name GoLobbyScene to TweenHelper
	/// along with it.
	/// </summary>
	public void RecvLoginInfoEnd()
	{
		// 메인 신으로 이동시키면된다.
		m_StatusBoxUI.SetActive( true );
		UIHelper.SetContent( m_LabelStatus, 367, false );
		TweenHelper.PlayAlpha( m_ScreenBG, false, 1.5f, 1.0f, 0.0f, gameObject, "GoLobbyScene", 2.0f );
	}

	/// <summary>
	/// Update calls this when the reserved step changes. It records the step, then starts that
	/// step's coroutine or shows its panel. Panels from earlier steps are hidden by each step's own
	/// code. INITPUSHREADY is tested in a separate if ahead of the else-if chain. Steps with no
	/// branch only change m_CurProcess.
	/// </summary>
	public void SetProcess ( eProcess process )
	{
		m_CurProcess = process;
	
		// 잘못된 화면 초기화 방지를 위해 여기서 지우지 않는다.

		if( m_CurProcess == eProcess.INITPUSHREADY )
		{
			m_Copyright.SetActive( true );
			m_VersionObj.SetActive( true );

			StartCoroutine( InitPushReady_Dealy() );
		}
		if( m_CurProcess == eProcess.MAINTENANCELOAD )
		{
			StartCoroutine( SendMaintenanceLoad() );
		}
		else if( m_CurProcess == eProcess.MAINTENANCECHECK )
		{
			StartCoroutine( SendMaintenanceCheck() );
		}
		else if( m_CurProcess == eProcess.VERSIONCHECK )
		{
			StartCoroutine( SendVersionCheck() );
		}
		else if( m_CurProcess == eProcess.PATCH )
		{
			StartCoroutine( SendPatch() );
		}
		else if( m_CurProcess == eProcess.PLATFORMCHECK )
		{
			StartCoroutine( PlatformCheck() );
		}
		else if( m_CurProcess == eProcess.POPUP_STIPULATION )
		{
			m_IDTransferObj.SetActive( false );
			m_LoginUI.SetActive( false );
			m_CBTLoginUI.SetActive( false );

			if( m_NickNameUI != null && m_NickNameUI.activeSelf )
			{
				m_NickNameUI.SendMessage( "Close" );
			}

			ShowStipulationUI();
		}
		else if( m_CurProcess == eProcess.PLATFORMLOGIN )
		{
			StartCoroutine( PlatformLogin() );
		}
		else if( m_CurProcess == eProcess.TOS )
		{
			if( GeneralDefine.m_UseGlobalLoginSystem )
			{
				StartCoroutine( CheckTOS_GL() );
			}
			else
			{
				StartCoroutine( CheckTOS() );
			}
			
		}
		else if( m_CurProcess == eProcess.ACCOUNT )
		{
			// On the CBT service, the CBT login panel replaces the normal login panel.
			if( GeneralDefine.m_ServiceT == EnumDefine.ServiceT.CBT )
			{
				m_LoginUI.SetActive( false );
				m_CBTLoginUI.SetActive( true );
			}
			else
			{
				m_LoginUI.SetActive( true );
				m_CBTLoginUI.SetActive( false );
			}
		}
		else if( m_CurProcess == eProcess.NICKNAME )
		{
			// The MISP ID-transfer argument check is skipped in review mode, when MISP is off, and
			// on CBT. All login panels are then hidden before the nickname panel opens.
			if( GeneralDefine.m_bReviewOn == false &&
				GeneralDefine.m_bUseMISP && 
				GeneralDefine.m_ServiceT != EnumDefine.ServiceT.CBT )
			{
				ReceiverForNative.Instance.CheckExecArgsMISP_InTitleIDTrans();
			}

			m_IDTransferObj.SetActive( false );
			m_LoginUI.SetActive( false );
			m_CBTLoginUI.SetActive( false );
			m_KakaoLoginUI.SetActive( false );
			m_GuestLoginBtnUI.SetActive( false );
	
			m_NickNameUI.SetActive( true );
			m_NickNameUI.SendMessage("Open");
		}
		else if( m_CurProcess == eProcess.ANNOUNCE )
		{
			StartCoroutine( CheckAnnounce() );
		}
		else if( m_CurProcess == eProcess.CHECKCHNUM )
		{
			StartCoroutine( CheckChNum() );
		}
		else if( m_CurProcess == eProcess.ENTERTUTORIAL )
		{
			StartCoroutine( EnterTutorial() );
		}
	}

	/// <summary>
	/// Seconds left before IDTransferOK may run again. Update lowers it by the frame time and
	/// clamps it at 0.
	/// </summary>
	float m_MISPIDTransCoolTime = 0.0f;
	/// <summary>
	/// Each frame it ticks the cooldown, applies a newly reserved step, then updates sound, time,
	/// touch and the back button and flushes the TCP game and chat queues. A step that reserves
	/// another step while its coroutine starts takes effect on the next frame, not the current one.
	/// </summary>
	void Update ()
	{
		m_MISPIDTransCoolTime -= Time.deltaTime;
		if( m_MISPIDTransCoolTime < 0.0f )
			m_MISPIDTransCoolTime = 0.0f;

		if( m_CurProcess != m_ReserveProcess )
		{
			SetProcess( m_ReserveProcess );
		}

		switch( m_CurProcess )
		{
		case eProcess.Min:
			break;
		
		case eProcess.MAINTENANCELOAD:
			break;
		
		case eProcess.MAINTENANCECHECK:
			break;

		case eProcess.VERSIONCHECK:
			break;

		case eProcess.PATCH:
			break;
		
		case eProcess.PLATFORMCHECK:
			break;

		case eProcess.POPUP_STIPULATION:
			break;
		
		case eProcess.PLATFORMLOGIN:
			break;

		case eProcess.TOS:
			break;
		
		case eProcess.ACCOUNT:
			break;

		case eProcess.NICKNAME:
			break;

		case eProcess.ANNOUNCE:
			break;
		
		case eProcess.CHECKCHNUM:
			break;
			
		case eProcess.ENTERTUTORIAL:
			break;

		default:
			break;
		}
		
		SndManager.Update( Time.deltaTime );
		TimeManager.Update();		
		TouchManager.Update();
		UIHelper.CheckBackBtn();
		TcpNetworks.Instance.FlushQueue();
		TcpNetworks.Instance.Flush();
		TcpChatNetworks.Instance.FlushQueue();
	}

	/// <summary>
	/// If the player is in a guild, it sends a guild chat message built from text 659 with the
	/// nickname as the format argument. It then closes the notice popup if it is active and loads
	/// the lobby scene.
	/// </summary>
	public void GoLobbyScene()
	{
		// 공지사항 팝업이 강제로 꺼졌다면.
		bool bActCond = true;

		// 길드에 가입해있다면,
		if( GuildManager.GetGuildState() == GuildManager.GuildState.JOIN )
		{
			TextData kTextData = FileManager.findTextDataFromId(659);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( kTextData.desc, PlayerDataManager.GetNickName() );

			TcpSendHelper.Instance.sendMsg_GuildChatReq( (uint)GuildManager.GetGuildID(), GeneralDefine.m_SB.ToString() );
		}

		// 공지사항 팝업 끄기.
		GameObject kGameObj = UIManager.GetCommonUI(UIManager.CommonUI.NoticeUI);
		if(  kGameObj != null && (kGameObj.activeSelf == bActCond) == true )
		{
			Popup_NoticeUI popUpUI = kGameObj.GetComponent<Popup_NoticeUI>();
			if( popUpUI != null )
			{
				popUpUI.PushClose();
			}
		}

		ResetScene.LoadLevel( "03_LobbyScene", true );
	}

	/// <summary>
	/// Loads the prefab under the UI camera into its field pair through ref and returns the
	/// instance field, which callers activate and send messages to.
	/// </summary>
	public GameObject GetPopUpBasicWebViewUI()
	{
		UIHelper.LoadPrefabUIEx(
			m_UICam.transform,
			ref m_PopUpBasicWebViewSrc,
			ref m_PopUpBasicWebViewUI,
			"UIs/__Basic/",
			"PF_Popup_BasicWebView_Global",
			"BasicUI.unity3d" );

		return m_PopUpBasicWebViewUI;
	}

	public GameObject GetPopUpIDTransferUI()
	{
		UIHelper.LoadPrefabUIEx(
			m_UICam.transform,
			ref m_PopUpIDTransferUISrc,
			ref m_PopUpIDTransferUI,
			"UIs/__Basic/__TitleScene/",
			"PF_PopUp_IDTransfer",
			"BasicUI.unity3d" );

		return m_PopUpIDTransferUI;
	}

	/// <summary>
	/// Same pattern, used by CheckTOS_GL, which checks the result for null before opening it.
	/// </summary>
	GameObject GetLoginSelectUI()
	{
		UIHelper.LoadPrefabUIEx(
			m_UICam.transform,
			ref m_LoginSelectUISrc,
			ref m_LoginSelectUI,
			"UIs/__Basic/__TitleScene/",
			"PF_Popup_LoginSelectUI",
			"BasicUI.unity3d" );

		return m_LoginSelectUI;
	}

	/// <summary>
	/// Same pattern, used by PushSeverSelectBtn.
	/// </summary>
	GameObject GetPopupSelectServerUI()
	{
		UIHelper.LoadPrefabUIEx(
			m_UICam.transform,
			ref m_PopupSelectServerUISrc,
			ref m_PopupSelectServerUI,
			"UIs/__Basic/__TitleScene/",
			"PF_Popup_SelectServerUI",
			"BasicUI.unity3d" );

		return m_PopupSelectServerUI;
	}
#endregion

	/// <summary>
	/// Passed to the notice popup as its close callback. It restores the button using the same
	/// review-mode rule as Start.
	/// </summary>
	public void NoticeClose()
	{
		if( GeneralDefine.m_bReviewOn == true )
		{
			m_NoticeBtnObj.SetActive( false );
		}
		else
		{
			m_NoticeBtnObj.SetActive( true );
		}
	}

	/// <summary>
	/// Opens the shared notice popup with text -16, the news URL and NoticeClose as the close
	/// callback. The button is hidden only when the popup component was found.
	/// </summary>
	public void PushNoticeBtn()
	{
		GameObject objNotice = UIManager.GetCommonUI( UIManager.CommonUI.NoticeUI );
		if( objNotice != null )
		{
			objNotice.SetActive( true );

			Popup_NoticeUI popUpUI = objNotice.GetComponent<Popup_NoticeUI>();
			if( popUpUI != null )
			{
				popUpUI.SetInfo( -16, true, NetworkHelper.GetGameNewsUrl(), string.Empty, NoticeClose );

				m_NoticeBtnObj.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Stores the value in the public static field, so it remains after this scene is destroyed.
	/// </summary>
	public void RecvXigncodeInfo( string cookie )
	{
		if( cookie == string.Empty )
		{
			m_XigncodeCookie = string.Empty;
		}
		else
		{
			m_XigncodeCookie = cookie;
		}
	}


	/// <summary>
	/// Loads the server popup, activates it and sends it SetInfo. PushStartBtn also comes here
	/// while no server index is saved.
	/// </summary>
	public void PushSeverSelectBtn()
	{
		GameObject obj = GetPopupSelectServerUI();
		obj.SetActive( true );
		obj.SendMessage("SetInfo");
	}
}

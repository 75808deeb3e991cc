/*
 * Runs the title screen as a step machine driven by a shared reserved process in TitleScene. Each
 * frame, Update compares m_CurProcess with TitleScene.GetReserveProcess() and calls SetProcess
 * when they differ. SetProcess starts the coroutine or shows the UI for that step, and most steps
 * reserve the next one themselves. The Zalmevia platform login, user info and server change come
 * back through methods called by name. CheckSelectServer then copies the chosen server's endpoints
 * into NetworkHelper, and the start button sends the network status request. Update also pumps the
 * sound, time, touch and TCP managers while the scene is alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitleSceneZalmevia : MonoBehaviour {
	/// <summary>
	/// Filled in Start from the Max of the global reference entry looked up by id; the int cast
	/// drops any fraction.
	/// </summary>
	private int m_PriceBuyHero;

	public Camera m_UICam;
	public Camera m_WorldCam;

	public GameObject m_NoInputObj;
	public GameObject m_ScreenBG;

	public GameObject m_IDTransferObj;

	public GameObject m_PushStartRectObj;

	public GameObject m_KakaoLoginUI;
	public GameObject m_LoginUI;
	public GameObject m_CBTLoginUI;
	public GameObject m_NickNameUI;

	public GameObject m_StatusBoxUI;
	public UILabel m_LabelStatus;

	public GameObject m_TouchToStart;
	public GameObject m_MainLogo;

	public GameObject m_Copyright;
	public GameObject m_VersionObj;
	public UILabel m_LabelVersion;
	public UILabel m_LabelClientVersion;

	public UILabel m_LabelTouchToScreen;
	public UILabel m_LabelConnect;

	public UILabel m_LabelNoticeBtn;
	public GameObject m_NoticeBtnObj;

	/// <summary>
	/// Both flags are set during the touch-to-start phase and cleared together in
	/// SendMaintenanceLoad, so a second pass through the flow starts from false.
	/// </summary>
	private bool m_bPushStart = false;
	private bool m_bPushReadyDelayEnd = false;

	public UIInput m_InputAccount;

	/// <summary>
	/// Each popup uses a pair of fields, the loaded source and the instance. Both are passed by ref
	/// to UIHelper.LoadPrefabUIEx, which stores its results in them.
	/// </summary>
	private GameObject m_StipulationUISrc;
	private GameObject m_StipulationUI;

	private GameObject m_PopUpBasicWebViewSrc;
	private GameObject m_PopUpBasicWebViewUI;
	private GameObject m_PopUpIDTransferUISrc;
	private GameObject m_PopUpIDTransferUI;
	public UILabel m_IDChange;

	public UILabel m_LabelCBTLoginTitle;
	public UILabel m_LabelCBTLoginDesc;
	public UILabel m_LabelCBTLoginOK;

	public UILabel m_LabelLoginUITitle;
	public UILabel m_LabelLoginUIDesc;
	public UILabel m_LabelLoginUIOK;

	public UILabel m_LabelCopyright;

	public GameObject m_LogoJP;
	public GameObject m_LogoSE;
	public GameObject m_LogoGL;
	public GameObject m_LogoTW;
	public GameObject m_LogoHK;

	public GameObject m_SelectServerObj;
	public UILabel m_LabelServerNum;
	public UILabel m_LabelServerName;
	public UILabel m_LabelServerStatus;
	public UILabel m_LabelSelectServer;
	public UILabel m_LabelGameStartForZalmevia;
	public UIButton m_BtnGameStartForZalmevia;

	/// <summary>
	/// The step this component last acted on. It starts at None, so the first reserved value other
	/// than None is dispatched on the first Update.
	/// </summary>
	private TitleScene.eProcess	m_CurProcess = TitleScene.eProcess.None;

	private GameObject m_TitleBGSrc = null;
	private GameObject m_TitleBG = null;

	private GameObject m_LoginSelectUISrc = null;
	private GameObject m_LoginSelectUI = null;

	// Use this for initialization
	void Awake() {
		// Labels are reset in Awake, before Start fills them from the text table, so no stale text
		// shows for a frame.
		UIHelper.ResetUILabelContent(m_LabelStatus);
		UIHelper.ResetUILabelContent(m_LabelVersion);
		UIHelper.ResetUILabelContent(m_LabelClientVersion);
		UIHelper.ResetUILabelContent(m_LabelTouchToScreen);
		UIHelper.ResetUILabelContent(m_LabelConnect);
		UIHelper.ResetUILabelContent(m_LabelNoticeBtn);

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

		UIHelper.ResetUILabelContent(m_LabelGameStartForZalmevia);

		// Passes the loaded level name to the system init check before the cameras are adjusted
		// and before any Start code touches managers.
		InitScene.CheckSystemInit(Application.loadedLevelName);

		// Fits both cameras to the screen; this must happen before Start parents the title
		// background under m_UICam.
		CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
	}

	// Use this for destroy
	void OnDestroy() {
		// UI Camera & World Camera
		m_UICam = null;
		m_WorldCam = null;

		// Push Start Rect
		m_NoInputObj = null;
		m_ScreenBG = null;

		// IDTransferObj
		m_IDTransferObj = null;

		// Push Start Rect
		m_PushStartRectObj = null;

		// PlatForm UI
		m_KakaoLoginUI = null;
		m_LoginUI = null;
		m_CBTLoginUI = null;

		// NickName UI
		m_NickNameUI = null;

		// Status UI
		m_StatusBoxUI = null;
		m_LabelStatus = null;

		// TouchToStart UI
		m_TouchToStart = null;
		m_MainLogo = null;

		// Copyright
		m_Copyright = null;

		// Version UI
		m_VersionObj = null;
		m_LabelVersion = null;
		m_LabelClientVersion = null;

		// Label
		m_LabelTouchToScreen = null;
		m_LabelConnect = null;

		// Notice Button
		m_LabelNoticeBtn = null;
		m_NoticeBtnObj = null;

		// ID Input
		m_InputAccount = null;

		m_IDChange = null;

		m_LabelCBTLoginTitle = null;
		m_LabelCBTLoginDesc = null;
		m_LabelCBTLoginOK = null;

		m_LabelLoginUITitle = null;
		m_LabelLoginUIDesc = null;
		m_LabelLoginUIOK = null;

		// Stipulation
		m_StipulationUISrc = null;
		m_StipulationUI = null;

		// PopUp BasicWebView
		m_PopUpBasicWebViewSrc = null;
		m_PopUpBasicWebViewUI = null;

		// PopUp IDTransfer
		m_PopUpIDTransferUISrc = null;
		m_PopUpIDTransferUI = null;

		// CopyRight
		m_LabelCopyright = null;

		// Shared managers are cleaned only when InitScene reports that the system was initialised,
		// so destroying the scene before init leaves them alone.
		if( InitScene.IsInit() ) {
			CleanManagers();

			Resources.UnloadUnusedAssets();

			// Collect, wait for finalizers, then collect again. The second pass reclaims objects
			// that could only be freed after their finalizers ran.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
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

		m_LabelGameStartForZalmevia = null;
		m_BtnGameStartForZalmevia = null;
	}

	void InitManagers() {
		ObjectManager.InitInLobbyScene();
		ObjectManagerInUI.Init();
	}

	void CleanManagers() {
		ObjectManager.Clean();
		ObjectManagerInUI.Clean();
		PartsManager.Clean();
	}

	// Use this for initialization
	void Start() {
		Time.timeScale = 1.0f;
		m_SelectServerObj.SetActive(false);
		// The title background prefab is loaded under the UI camera and then activated explicitly.
		UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_TitleBGSrc, ref m_TitleBG, "UIs/__Basic/__TitleScene/", "PF_MainTitle_SE", "BasicUI.unity3d", true);
		m_TitleBG.SetActive(true);

		CommonHelper.SetStatusBoxUIInLogin(m_StatusBoxUI, m_LabelStatus);
		// The status box is bound to its label before the managers are initialised.
		InitManagers();

		// BGM 초기화
		SndManager.Reset();
		SndManager.InitBGM();

		SndManager.PlayBGM( ( int )SndBGM.OPENING );

		UIManager.AttachCommonUIAll( GameObject.Find("UI Root/Camera") );

		m_PushStartRectObj.SetActive(false);
		m_NoInputObj.SetActive(false);

		// The value is read once here and stays fixed for the scene.
		m_PriceBuyHero = ( int )FileManager.findGlobalRefFromId("HBPR").Max;

		UIHelper.SetLabelContent(m_LabelTouchToScreen, (int)eTextCommon.START, false);
		UIHelper.SetLabelContent(m_LabelConnect, (int)eTextCommon.CONNECTING, false);
		UIHelper.SetLabelContent(m_LabelCopyright, (int)eTextCommon.COPYRIGHT, false);

		TextData textData = FileManager.findTextDataFromId((int)eTextCommon.NOTICE);
		if(textData != null) {
			m_LabelNoticeBtn.text = textData.desc;
		}

		// The notice button is hidden whenever GeneralDefine.m_bReviewOn is set; NoticeClose
		// applies the same rule when the notice closes.
		if(GeneralDefine.m_bReviewOn)
			m_NoticeBtnObj.SetActive( false );
		else
			m_NoticeBtnObj.SetActive( true );

		// 게임 시작 패치전까지 OFF
		m_IDTransferObj.SetActive(false);

		m_KakaoLoginUI.SetActive(false);
		m_LoginUI.SetActive(false);
		m_CBTLoginUI.SetActive(false);
		m_NickNameUI.SetActive(false);

		m_TouchToStart.SetActive(false);

		m_LogoJP.SetActive(false);
		m_LogoSE.SetActive(false);
		m_LogoGL.SetActive(false);
		m_LogoTW.SetActive(false);
		m_LogoHK.SetActive(false);

		m_Copyright.SetActive(false);
		m_StatusBoxUI.SetActive(false);
		m_VersionObj.SetActive(true);

		UIHelper.SetContent(m_LabelVersion, PlayerDataManager.GetBundleVersion());
		UIHelper.SetContent(m_LabelClientVersion, CommonHelper.GetVersionStr());

		// 최초 전체화면 블랙
		m_ScreenBG.SetActive(true);
		// The full-screen background is switched on first so the tween begins from a covered
		// screen.
		TweenHelper.PlayAlpha(m_ScreenBG, true, 1.0f, 1.0f, 0.0f, null, string.Empty, 0.0f);

		UIHelper.SetContent(m_IDChange, (int)eTextUI.idchange, false);

		UIHelper.SetContent(m_LabelCBTLoginTitle, (int)eTextUI.cbtlogintitle, false);
		UIHelper.SetContent(m_LabelCBTLoginDesc, (int)eTextUI.cbtlogintitle, true);
		UIHelper.SetContent(m_LabelCBTLoginOK, (int)eTextCommon.LOGIN, true);

		UIHelper.SetContent(m_LabelLoginUITitle, (int)eTextUI.logintitle, false);
		UIHelper.SetContent(m_LabelLoginUIDesc, (int)eTextUI.logintitle, true);
		UIHelper.SetContent(m_LabelLoginUIOK, (int)eTextCommon.Confirm, false);
		UIHelper.SetContent(m_LabelSelectServer, (int)eTextUI.GameServerInfo, true);
		UIHelper.SetContent(m_LabelGameStartForZalmevia, (int)eTextUI.START, false);
		m_BtnGameStartForZalmevia.gameObject.SetActive(false);

		TapjoyHelper.CreatePlacement("Start");
		UIHelper.BackInfoClear();

		// The flag is cleared right after use, so the notice opens automatically only once per
		// request.
		if ( TitleScene.GetShowNoticeUI() ) {
			PushNoticeBtn();
			TitleScene.SetShowNoticeUI( false );
		}
	}

	/// <summary>
	/// Runs for INITPUSHREADY. It hides the server and start controls, then waits 2 seconds of
	/// scaled time (timeScale is set to 1 in Start) before showing touch to start.
	/// </summary>
	IEnumerator InitPushReady_Dealy() {
		m_SelectServerObj.SetActive(false);
		m_BtnGameStartForZalmevia.gameObject.SetActive(false);
		m_StatusBoxUI.SetActive(false);

		// Until this wait ends the touch area stays inactive, so PushStartBtn cannot be reached
		// from it.
		yield return new WaitForSeconds(2.0f);

		m_bPushReadyDelayEnd = true;

		m_TouchToStart.SetActive(true);
		m_PushStartRectObj.SetActive(true);
	}

	public void PushStartBtn() {
		SndManager.PlaySnd((int)SndEtc.START);
		SndManager.StopBGM();

		m_TouchToStart.SetActive(false);
		m_PushStartRectObj.SetActive(false);

		m_bPushStart = true;

		// Only reserves the next step. Update sees the change on a later frame and SetProcess
		// starts SendMaintenanceLoad.
		TitleScene.ReserveProcess(TitleScene.eProcess.MAINTENANCELOAD);
	}

	IEnumerator SendMaintenanceLoad() {
		m_bPushReadyDelayEnd = false;
		m_bPushStart = false;
		
		m_StatusBoxUI.SetActive(true);
		UIHelper.SetContent(m_LabelStatus, (int)eTextCommon.WAITFOR_CONNECT, true);

		// Stops only when maintenance is on and the server is off. With maintenance on and the
		// server on, for example, the flow continues to MAINTENANCECHECK.
		if(TitleScene.GetMaintenceInfo().maintenance && !TitleScene.GetMaintenceInfo().server_on) {
			OpenMaintencePopUp();
		} else {
			TitleScene.ReserveProcess(TitleScene.eProcess.MAINTENANCECHECK);
		}

		// The work is done before this yield, so the coroutine ends after one frame; the step is
		// advanced by the reservation, not by the yield.
		yield return 1;
	}

	IEnumerator SendMaintenanceCheck() {
		m_StatusBoxUI.SetActive(true);
		UIHelper.SetContent(m_LabelStatus, (int)eTextCommon.VERSIONCHECKING, false);

		TitleScene.ReserveProcess(TitleScene.eProcess.PATCH);
		yield return 1;
	}

	public void GoLinkCafePage() {
		Application.OpenURL(TitleScene.GetMaintenceInfo().GetLink());
		Application.Quit();
	}
	public void GoAppEnd() {
		// 앱 종료
		Application.Quit();
	}

	public void OpenMaintencePopUp() {
		TextData textData = FileManager.findTextDataFromId((int)eTextCommon.MAINTENANCE);
		UIHelper.PopupUI_SmallOk(	textData.desc
								,	TitleScene.GetMaintenceInfo().message
								,	GoAppEnd	);
	}

	IEnumerator SendPatch() {
		m_StatusBoxUI.SetActive(false);
		TitleScene.ReserveProcess(TitleScene.eProcess.PLATFORMCHECK);
		yield return 1;
	}

	IEnumerator PlatformCheck() {
		// An existing "acctid" key in SPlayerPrefs skips the stipulation popup and goes straight
		// to TOS, which starts the platform login.
		if(SPlayerPrefs.HasKey("acctid")) {
			TitleScene.ReserveProcess(TitleScene.eProcess.TOS);
		} else {
			TitleScene.ReserveProcess(TitleScene.eProcess.POPUP_STIPULATION);
		}
		yield return 1;
	}

	
	public void ShowStipulationUI()
	{
		// The stipulation prefab is loaded lazily under the UI camera. InitWebView is sent by
		// name, so the prefab must have a receiver with that name.
		UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_StipulationUISrc, ref m_StipulationUI, "UIs/__Basic/__TitleScene/", "PF_StipulationUI_GL", "BasicUI.unity3d", true);
		m_StipulationUI.SetActive(true);
		m_StipulationUI.SendMessage("InitWebView");
	}

	IEnumerator CheckTOS() {
		m_StatusBoxUI.SetActive(false);
		m_KakaoLoginUI.SetActive(false);

		// The platform login reports back by name through RecvZalmeviaLogin, which then asks for
		// user info and ends in CheckSelectServer. Renaming those methods breaks the callback.
		IOSManager.Instance.TWLoginAction( this.gameObject, "RecvZalmeviaLogin" );
		yield return 1;
	}

	public void RecvZalmeviaLogin()
	{
		// Second platform callback in the chain; its result comes back by name through
		// RecvZalmeviaUserInfo.
		IOSManager.Instance.TWDetectUserInfoAction(this.gameObject, "RecvZalmeviaUserInfo");
	}

	public void RecvZalmeviaUserInfo()
	{
		CheckSelectServer();
	}

	public void CheckSelectServerError() {
		// Reserving Min leaves the flow idle; Update dispatches nothing for Min.
		TitleScene.ReserveProcess(TitleScene.eProcess.Min);
	}

	public void CheckSelectServer()
	{
		ServerAddressData svraddr_data = null;

		string serverStr = IOSManager.GetZalmeviaServerKey();
		string serverName = IOSManager.GetZalmeviaServerName();

		// 서버어드레스
		svraddr_data = FileManager.findServerAddressDatabyKey( serverStr );

		// A key with no matching server address entry hides the selector and shows an error popup.
		// Its OK button runs CheckSelectServerError.
		if (svraddr_data == null) {
			m_SelectServerObj.SetActive(false);
			// 데이터가 없음.
			UIHelper.PopupUI_SmallOk(
							"Error"
							,	"NotFoundServer"
							,	CheckSelectServerError );
		} else {
			m_SelectServerObj.SetActive(true);
			m_BtnGameStartForZalmevia.gameObject.SetActive(true);

			// ServerNo is passed as the single format argument of the GameServerInfo text.
			UIHelper.SetContentArgs(m_LabelServerNum,	(int)eTextUI.GameServerInfo,		false,	new object[]	{	svraddr_data.ServerNo	});
			UIHelper.SetContent(m_LabelServerName, serverName);
		}

		// Endpoints are copied only on a successful lookup, so a failed lookup keeps whatever
		// NetworkHelper held before.
		if (svraddr_data != null) {
			NetworkHelper.httpip_ = svraddr_data.Http;
			NetworkHelper.tcpip_ = svraddr_data.PartyIP;
			NetworkHelper.tcpport_ = svraddr_data.PartyPort;
			NetworkHelper.tcpipchat_ = svraddr_data.ChatIP;
			NetworkHelper.tcpchatport_ = svraddr_data.ChatPort;
			NetworkHelper.tcpippvp_ = svraddr_data.PvPIP;
			NetworkHelper.tcppvpport_ = svraddr_data.PvPPort;
			NetworkHelper.tcpiptown_ = svraddr_data.TownIP;
			NetworkHelper.tcpporttown_ = svraddr_data.TownPort;
		}
	}

	public void PushSeverSelectBtn() {
		// Changing servers returns through RecvChangeServer, which repeats the same lookup and
		// updates the endpoints and labels.
		IOSManager.Instance.TWChangeServerAction(this.gameObject, "RecvChangeServer");
	}

	public void RecvChangeServer()
	{
		CheckSelectServer();
	}


	public void PushStartBtnForZalmevia() {
		// 서버점검 or 이용가능서버는 이미 체크
		int maint = 0;
		int server_on = 0;

		// The two booleans are sent as 0 or 1. For example, maintenance on and server off gives
		// (1, 0).
		if(TitleScene.GetMaintenceInfo().maintenance) {
			maint = 1;
		}
		if(TitleScene.GetMaintenceInfo().server_on) {
			server_on = 1;
		}

		HttpSendHelper.Instance.SendMsg_NetworkStatus(maint, server_on);
	}

	IEnumerator SendVersionCheck() {
		m_SelectServerObj.SetActive(false);
		m_BtnGameStartForZalmevia.gameObject.SetActive(false);

		// The selector and start button are hidden here, so the player cannot send a second start
		// while the version check runs.
		m_StatusBoxUI.SetActive(true);
		UIHelper.SetContent(m_LabelStatus, (int)eTextCommon.VERSIONCHECKING, false);

		// 버전체크
		HttpSendHelper.Instance.SendMsg_Version(PlayerDataManager.GetMiddleVersion());
		yield return 1;
	}

	public void LoginGameServerForZalmevia() {
		// Uses the user id and password that the platform layer holds after login.
		HttpSendHelper.Instance.SendMsg_authZalmeVia(IOSManager.GetZalmeviaUserID(), IOSManager.GetZalmeviaPassword());
	}

	IEnumerator CheckAnnounce() {
		m_StatusBoxUI.SetActive(false);

		m_KakaoLoginUI.SetActive(false);
		m_IDTransferObj.SetActive(false);
		m_LoginUI.SetActive(false);
		m_CBTLoginUI.SetActive(false);
		if(m_NickNameUI != null && m_NickNameUI.activeSelf) {
			m_NickNameUI.SendMessage("Close");
		}

		if(Application.platform == RuntimePlatform.Android) {
			// When this branch is taken, the coroutine shows the interstitial and does not reserve
			// CHECKCHNUM itself; the next step has to be reserved elsewhere.
			if(GeneralDefine.m_bUseNHNCrossPromotion && TitleScene.GetPromotionValue() == 200) {
				TnkAd.Plugin.Instance.prepareInterstitialAd("cross_promotion", "NHNQueryPointhandler");
				TnkAd.Plugin.Instance.showInterstitialAd();
			} else {
				// On Android without the promotion, waits 1 second before stopping the music and
				// moving on. Other platforms move on at once.
				yield return new WaitForSeconds(1f);

				SndManager.StopBGM();
				TitleScene.ReserveProcess(TitleScene.eProcess.CHECKCHNUM);
			}
		} else {
			m_StatusBoxUI.SetActive(false);
			SndManager.StopBGM();
			TitleScene.ReserveProcess(TitleScene.eProcess.CHECKCHNUM);
		}

		yield return 1;
	}

	IEnumerator CheckChNum() {
		// With networking off, the character count request is skipped and the flow goes straight
		// to CHARSEL.
		if(NetworkHelper.bNetworkOnOff) {
			m_StatusBoxUI.SetActive(true);
			UIHelper.SetContent(m_LabelStatus, (int)eTextCommon.WAITIN, false);

			// 케릭터 수 얻어오기
			HttpSendHelper.Instance.SendMsg_CountCharacter(GeneralDefine.m_PlatformT, GeneralDefine.m_MarketT, PlayerDataManager.GetGCMRegistID());
		} else {
			TitleScene.ReserveProcess(TitleScene.eProcess.CHARSEL);
		}
		yield return 1;
	}

	IEnumerator EnterTutorial() {
		m_StatusBoxUI.SetActive(true);
		UIHelper.SetContent(m_LabelStatus, (int)eTextCommon.WAITFORENTER, false);

		// Starts the fade, then waits 2.5 seconds before flagging first login and starting the
		// tutorial mission.
		TweenHelper.PlayAlpha(m_ScreenBG, false, 1f, 1f, 0f, base.gameObject, string.Empty, 1f);
		yield return new WaitForSeconds(2.5f);

		PlayerDataManager.SetFirstLogin(true);
		CommonHelper.PlayTutorialMisison();

		yield return 1;
	}

	public void RecvLogin() {
		// Each popup is closed only if it exists and is active. The popups are created lazily, so
		// any of them may still be null here.
		if(m_IDTransferObj != null && m_IDTransferObj.activeSelf) {
			m_IDTransferObj.SetActive(false);
		}

		if(m_PopUpIDTransferUI != null && m_PopUpIDTransferUI.activeSelf) {
			m_PopUpIDTransferUI.SetActive(false);
		}

		if(m_NickNameUI != null && m_NickNameUI.activeSelf) {
			m_NickNameUI.SendMessage("Close");
		}
	}

	public void UpdateLabel_ChatServerConnecting() {
		m_StatusBoxUI.SetActive(true);
		UIHelper.SetContent(m_LabelStatus, (int)eTextCommon.CHAT_SERVER_CONNECTING, false);
	}

	public void RecvLoginInfoEnd() {
		m_StatusBoxUI.SetActive(true);
		UIHelper.SetContent(m_LabelStatus, ( int )eTextCommon.WAIT_MOMENT, false);
		// The tween gets this object and the method name GoLobbyScene, so renaming that method
		// would break the link to it.
		TweenHelper.PlayAlpha(m_ScreenBG, false, 1.5f, 1.0f, 0.0f, this.gameObject, "GoLobbyScene", 2.0f);
	}

	/// <summary>
	/// Called from Update with the newly reserved process. Reserving the same process again does
	/// not restart its step, because Update calls this only on a change.
	/// </summary>
	public void SetProcess(TitleScene.eProcess process) {
		m_CurProcess = process;

		if(m_CurProcess == TitleScene.eProcess.INITPUSHREADY) {
			m_Copyright.SetActive(true);
			m_VersionObj.SetActive(true);

			StartCoroutine(InitPushReady_Dealy());
		}

		// Steps that are not matched here, such as PLATFORMLOGIN, only update m_CurProcess.
		if(m_CurProcess == TitleScene.eProcess.MAINTENANCELOAD) {
			StartCoroutine(SendMaintenanceLoad());
		} else if(m_CurProcess == TitleScene.eProcess.MAINTENANCECHECK) {
			StartCoroutine(SendMaintenanceCheck());
		} else if(m_CurProcess == TitleScene.eProcess.VERSIONCHECK) {
			StartCoroutine(SendVersionCheck());
		} else if(m_CurProcess == TitleScene.eProcess.PATCH) {
			StartCoroutine(SendPatch());
		} else if(m_CurProcess == TitleScene.eProcess.PLATFORMCHECK) {
			StartCoroutine(PlatformCheck());
		} else if(m_CurProcess == TitleScene.eProcess.POPUP_STIPULATION) {
			m_IDTransferObj.SetActive(false);
			m_LoginUI.SetActive(false);
			m_CBTLoginUI.SetActive(false);
			if(m_NickNameUI != null && m_NickNameUI.activeSelf) {
				m_NickNameUI.SendMessage("Close");
			}
			ShowStipulationUI();

		} else if(m_CurProcess == TitleScene.eProcess.TOS) {
			StartCoroutine(CheckTOS());
		} else if(m_CurProcess == TitleScene.eProcess.ACCOUNT) {
			// CBT service builds show the CBT login panel; every other service type shows the
			// normal login panel.
			if((int)GeneralDefine.m_ServiceT == (int)ServiceType.CBT) {
				m_LoginUI.SetActive(false);
				m_CBTLoginUI.SetActive(true);
			} else {
				m_LoginUI.SetActive(true);
				m_CBTLoginUI.SetActive(false);
			}
		} else if(m_CurProcess == TitleScene.eProcess.NICKNAME) {
			m_IDTransferObj.SetActive(false);
			m_LoginUI.SetActive(false);
			m_CBTLoginUI.SetActive(false);

			m_NickNameUI.SetActive(true);
			m_NickNameUI.SendMessage("Open");
		} else if(m_CurProcess == TitleScene.eProcess.ANNOUNCE) {
			this.StartCoroutine(CheckAnnounce());
		} else if(m_CurProcess == TitleScene.eProcess.CHECKCHNUM) {
			this.StartCoroutine(CheckChNum());
		} else if(m_CurProcess == TitleScene.eProcess.ENTERTUTORIAL) {
			this.StartCoroutine(EnterTutorial());
		}
	}

	// Update is called once per frame
	void Update() {
		// This comparison is the only place where reservations become actions, so a step reserved
		// twice in one frame is seen only in its last value.
		if(m_CurProcess != TitleScene.GetReserveProcess()) {
			SetProcess(TitleScene.GetReserveProcess());
		}

		switch(m_CurProcess) {
		case TitleScene.eProcess.Min:
			break;
		case TitleScene.eProcess.MAINTENANCELOAD:
			break;
		case TitleScene.eProcess.MAINTENANCECHECK:
			break;
		case TitleScene.eProcess.VERSIONCHECK:
			break;
		case TitleScene.eProcess.PATCH:
			break;
		case TitleScene.eProcess.PLATFORMCHECK:
			break;
		case TitleScene.eProcess.POPUP_STIPULATION:
			break;
		case TitleScene.eProcess.PLATFORMLOGIN:
			break;
		case TitleScene.eProcess.TOS:
			break;
		case TitleScene.eProcess.ACCOUNT:
			break;
		case TitleScene.eProcess.NICKNAME:
			break;
		case TitleScene.eProcess.ANNOUNCE:
			break;
		case TitleScene.eProcess.CHECKCHNUM:
			break;
		case TitleScene.eProcess.ENTERTUTORIAL:
			break;
		}

		// These per-frame updates run in every step, including while a coroutine is waiting.
		SndManager.Update(Time.deltaTime);
		TimeManager.Update();

		TouchManager.Update();
		UIHelper.CheckBackBtn();

		TcpNetworks.Instance.FlushQueue();
		TcpNetworks.Instance.Flush();

		TcpChatNetworks.Instance.FlushQueue();
	}

	public void GoLobbyScene() {
		bool realpress = true;
		bool showUI = true;

		// A player in a guild posts a join message, formatted with their nickname, to guild chat
		// before leaving the title scene.
		if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN) {
			TextData textData = FileManager.findTextDataFromId((int)eTextGuild.CHAT_NEW_MEMBER);
			// The StringBuilder is shared through GeneralDefine; resetting its length keeps
			// earlier text out of this message.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat(textData.desc, PlayerDataManager.GetNickName());
			TcpSendHelper.Instance.sendMsg_GuildChatReq(( uint ) GuildManager.GetGuildID(), GeneralDefine.m_SB.ToString());
		}

		GameObject noticeUI = UIManager.GetCommonUI(UIManager.CommonUI.NoticeUI);
		// showUI is true, so the notice popup is closed through its own PushClose only when it is
		// currently active.
		if(noticeUI != null && noticeUI.activeSelf == showUI) {
			Popup_NoticeUI popup_NoticeUI = noticeUI.GetComponent<Popup_NoticeUI>();
			if(popup_NoticeUI != null) {
				popup_NoticeUI.PushClose();
			}
		}

		// Loads the lobby by scene name through ResetScene.
		ResetScene.LoadLevel("03_LobbyScene", realpress);
	}

	public GameObject GetPopUpBasicWebViewUI () {
		// The returned object is the instance field that the helper filled in through the ref
		// argument.
		UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpBasicWebViewSrc, ref m_PopUpBasicWebViewUI, "UIs/__Basic/", "PF_Popup_BasicWebView_Global", "BasicUI.unity3d", true);
		return m_PopUpBasicWebViewUI;
	}

	public GameObject GetPopUpIDTransferUI() {
		UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpIDTransferUISrc, ref m_PopUpIDTransferUI, "UIs/__Basic/__TitleScene/", "PF_PopUp_IDTransfer", "BasicUI.unity3d", true);
		return m_PopUpIDTransferUI;
	}

	private GameObject GetLoginSelectUI() {
		UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_LoginSelectUISrc, ref m_LoginSelectUI, "UIs/__Basic/__TitleScene/", "PF_Popup_LoginSelectUI", "BasicUI.unity3d", true);
		return m_LoginSelectUI;
	}

	public void NoticeClose() {
		if(GeneralDefine.m_bReviewOn)
			m_NoticeBtnObj.SetActive(false);
		else
			m_NoticeBtnObj.SetActive(true);
	}

	public void PushNoticeBtn() {
		GameObject popupNoticeUI = UIManager.GetCommonUI(UIManager.CommonUI.NoticeUI);
		if(popupNoticeUI != null) {
			popupNoticeUI.SetActive(true);
			Popup_NoticeUI popupTitleNoticeUI = popupNoticeUI.GetComponent<Popup_NoticeUI>();
			if(popupTitleNoticeUI != null) {
				// NoticeClose is passed as the close callback, so the notice button comes back
				// under the same rule used in Start.
				popupTitleNoticeUI.SetInfo(-16, true, NetworkHelper.GetGameNewsUrl(), string.Empty, NoticeClose);
				m_NoticeBtnObj.SetActive(false);
			}
		}
	}
}

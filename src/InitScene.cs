/*
 * Runs the startup scene. Start shows one logo and begins the InitAndLoad coroutine, which gets
 * the Android activity, runs the one-time InitSystem, asks native code for launch arguments, the
 * network operator name and a cheat check, and sets up the network streams. Native and iOS replies
 * arrive later through the public Recv methods, which store values in PlayerDataManager or in
 * static fields. The language-code reply starts the second init stage. Update waits for the load
 * flag and at least three seconds, then loads the scene held in m_PrevScene.
 */
using UnityEngine;
using System.Collections;

public class InitScene : MonoBehaviour
{
	/// <summary>
	/// This is the scene loaded when startup ends. CheckSystemInit overwrites it with the scene
	/// that found the system uninitialized, so the player returns there.
	/// </summary>
	private static string m_PrevScene = "01_LogoScene";
	public static string m_UUID = string.Empty;
	public static string m_RecvNetworkOperationName = string.Empty;
	public static string m_CheatName = string.Empty;
	public static string m_CheckInstalledTstore = string.Empty;		//TStoreÉCÉìÉXÉgÅ[Éã

	/// <summary>
	/// Static, so it survives scene loads and limits InitSystem to one run per process.
	/// </summary>
	private static bool m_bInit = false;
	public static bool IsInit()
	{
		return m_bInit;
	}

    public GameObject m_LogoJP;
    public GameObject m_LogoSE;
    public GameObject m_LogoGL;
    public GameObject m_LogoRB;

	/// <summary>
	/// Counts from the first Update, so the loading time is part of the three-second wait.
	/// </summary>
	private float m_PassTime = 0.0f;
	private bool m_bLoadEnd = false;

	public AudioSource	m_JalnoRexJingleSnd;

	void OnDestroy()
	{
        m_LogoJP = null;
        m_LogoSE = null;
        m_LogoGL = null;
        m_LogoRB = null;
    }

	void Awake()
	{
		FacebookManager.Init();
	}

	// Use this for initialization
	void Start()
	{
        // Only the RB logo is shown; the other three stay hidden.
        m_LogoJP.SetActive(false);
        m_LogoSE.SetActive(false);
        m_LogoGL.SetActive(false);
        m_LogoRB.SetActive(true);
        StartCoroutine( InitAndLoad() );
	}

	IEnumerator InitAndLoad()
	{
		// Setup starts 0.1 s after Start.
		yield return new WaitForSeconds( 0.1f );

		if( Application.platform == RuntimePlatform.Android )
		{
			// The activity must be fetched before InitSystem and the native calls below, which all
			// go through GeneralDefine.m_AndroidJavaActivity. Off Android it is never set, which
			// is why every use is platform-checked.
			AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			GeneralDefine.m_AndroidJavaActivity = ajc.GetStatic<AndroidJavaObject> ("currentActivity");
		}

		InitSystem();

		if( Application.platform == RuntimePlatform.Android )
		{
			// Each call passes the object name "_InitScene", the name of a Recv method of this
			// class and an argument key. The method names must match the methods below exactly, so
			// renaming one breaks the match.
			GeneralDefine.m_AndroidJavaActivity.Call( "GetExecArgsInfo", "_InitScene", "RecvExecArgsInfo_type", "type" );
			GeneralDefine.m_AndroidJavaActivity.Call( "GetExecArgsInfo", "_InitScene", "RecvExecArgsInfo_item01", "item01" );
			GeneralDefine.m_AndroidJavaActivity.Call( "GetExecArgsInfo", "_InitScene", "RecvExecArgsInfo_item02", "item02" );
			GeneralDefine.m_AndroidJavaActivity.Call( "GetExecArgsInfo", "_InitScene", "RecvExecArgsInfo_item03", "item03" );
			GeneralDefine.m_AndroidJavaActivity.Call( "GetExecArgsInfo", "_InitScene", "RecvExecArgsInfo_item04", "item04" );
			GeneralDefine.m_AndroidJavaActivity.Call( "GetExecArgsInfo", "_InitScene", "RecvExecArgsInfo_MISPAccessToken", "access_token" );
			GeneralDefine.m_AndroidJavaActivity.Call( "GetExecArgsInfo", "_InitScene", "RecvExecArgsInfo_MISPIDToken", "id_token" );
			GeneralDefine.m_AndroidJavaActivity.Call( "GetExecArgsInfo", "_InitScene", "RecvExecArgsInfo_MISPCode", "token_type" );

			GeneralDefine.m_AndroidJavaActivity.Call( "GetNetworkOperationName", "_InitScene", "RecvNetworkOperationName" );
			
			GeneralDefine.m_AndroidJavaActivity.Call( "CheckCheat", "_InitScene", "RecvCheatInfo" );
		}
		
		UIManager.AttachCommonUIAll( GameObject.Find("UI Root/Camera") );

		// ÉÅÉÇÉäÉXÉgÉäÅ[ÉÄÇê∂¬
		TcpNetworks.Instance.InitMemoryStream();
		TcpChatNetworks.Instance.InitMemoryStream();
		NetMessageCoder.Instance.Init();

		NetworkCheckManager.Instance.Init();
		
		if( Application.platform == RuntimePlatform.Android )
		{
			GeneralDefine.m_AndroidJavaActivity.Call( "NetCheck_Init" );
		}

		// The UUID comes from Unity directly, not from native code.
		RecvUUID( SystemInfo.deviceUniqueIdentifier );

		// Lets Update begin the scene change.
		m_bLoadEnd = true;
	}

	public void InitSystem()
	{
		if( m_bInit )
			return;
		// The flag is set before any work, so a second InitScene instance skips the whole setup.
		m_bInit = true;

		// personal setting
		SPlayerPrefs.keys 					= new string[5];
		SPlayerPrefs.keys[ 0 ]				= "KEY_PH_0";
		SPlayerPrefs.keys[ 1 ]				= "KEY_PH_1";
		SPlayerPrefs.keys[ 2 ]				= "KEY_PH_2";
		SPlayerPrefs.keys[ 3 ]				= "KEY_PH_3";
		SPlayerPrefs.keys[ 4 ]				= "KEY_PH_4";		
		
		GeneralDefine.m_FriendUI_PrefabName = "PF_FriendUI_SE";		// Prefabópà”Ç»ÇÕÇ∏ÅB

		NetworkHelper.Init();

		// Compares aspect ratios. For example, a 16:9 default (1.78) against a 4:3 screen (1.33)
		// means the screen is narrower and sets m_bNeedScreenAdjust; an equal or wider screen
		// clears it.
		float iDefRatio = (float)GeneralDefine.m_UIDefaultW / (float)GeneralDefine.m_UIDefaultH;
		float iScrRatio = (float)Screen.width / (float)Screen.height;
		if( iScrRatio < iDefRatio ) GeneralDefine.m_bNeedScreenAdjust = true;
		else GeneralDefine.m_bNeedScreenAdjust = false;

		AhHelper.Init();
		NetworkHelper.bNetworkOnOff = false;
		PlayerDataManager.SetRecvLoginPacket( false );
		
		PlayerDataManager.SetMajorVersion(0);
		PlayerDataManager.SetMiddleVersion(15);
		PlayerDataManager.SetMinorVersion(1);
		
		// Empties the shared builder before reuse.
		GeneralDefine.m_SB.Length = 0;
		// With middle version 15 and minor 1 this builds "<NetworkHelper.name> Ver :
		// 1.11.0(15.1)". The 1.11.0 part is fixed text and does not follow the major version.
		GeneralDefine.m_SB.AppendFormat("{0} Ver : 1.11.0({1}.{2})", NetworkHelper.name, PlayerDataManager.GetMiddleVersion(), PlayerDataManager.GetMinorVersion() );
		PlayerDataManager.SetBundleVersion( GeneralDefine.m_SB.ToString() );

		Crypto.InitKey();
		QualitySettings.vSyncCount			= 0;			// Ñ êÇìØä˙ÇOì˙ÅF60fpsÇ™ç≈ëÂílÅAÇPÇ…Ç∑ÇÈÇ∆ÇQ0fps
		// vSync is turned off just above so that this frame rate target takes effect.
		Application.targetFrameRate			= GeneralDefine.m_FrameRate;
		Screen.sleepTimeout					= SleepTimeout.NeverSleep;
		Time.timeScale						= 1.0f;
		Random.seed							= System.DateTime.Now.Millisecond;
		// The value is in seconds: 2592000 is 30 days.
		Caching.expirationDelay				= 2592000;
		CommonHelper.PrintDeviceInfo();

		IOSCommonManager.Instance.Init();

		IOSManager.Instance.Init();
		// The second init stage waits on this reply, so the callback name must match
		// RecvSystemLanguageCode.
		IOSManager.Instance.GetSystemLanguageCode( gameObject, "RecvSystemLanguageCode" );
	}

	/// <summary>
	/// Called by name from the iOS manager; it continues setup with InitSystem_Next.
	/// </summary>
	public void RecvSystemLanguageCode()
	{
		InitSystem_Next();
	}

	void InitSystem_Next()
	{
		UIHelper.InitShopInfo();
		FileManager.init();
		// The player data (a hero per job with its stage records) is built from the tables; the
		// network replies (WaitFor_Version's reset, WaitFor_StageList...) fill it in.
		PlayerDataManager.Init();
		UIManager.Init_BaseUI();
		FxManager.Init();
		SndManager.Init();
		ObjMsgRouter.Init();
		OptionUI.LoadOptionInfo();

		// ÉlÉCÉeÉBÉuÉvÉâÉOÉCÉìéüëÖÉåÉVÅ[ÉoÅ[èàóù
		ReceiverForNative.Instance.Init();

		GPGHelper.Init();
		TapjoyHelper.Init();
		PartyTrackHelper.Init();
		AppsFlyerHelper.Init();
	}

	public static void CheckSystemInit( string str )
	{
		// Other scenes call this with their own name. If the statics are not set up, it stores
		// that name and reloads the init scene, whose Update then returns to it.
		if(!m_bInit)
		{
			m_PrevScene = str;
			ResetScene.LoadLevel( "00_InitScene", false );
		}
	}

	public void RecvUUID( string uuid )
	{
		SDebug.Log( "UUID : " + uuid );
		m_UUID = uuid;
	}
	
	public void RecvGCMRegistID( string registID )
	{
		PlayerDataManager.SetGCMRegistID( registID );
		SDebug.Log( "GCM RegistID : " + registID);
	}
	
	public void RecvExecArgsInfo_type( string recv )
	{
		PlayerDataManager.SetExecArgsType( recv );
		SDebug.Log( "ExecArgsInfo Type : " + recv);
	}
	public void RecvExecArgsInfo_item01( string recv )
	{
		PlayerDataManager.SetExecArgsItem01( recv );
		SDebug.Log( "ExecArgsInfo Item01 : " + recv);
	}
	public void RecvExecArgsInfo_item02( string recv )
	{
		PlayerDataManager.SetExecArgsItem02( recv );
		SDebug.Log( "ExecArgsInfo Item02 : " + recv);
	}
	public void RecvExecArgsInfo_item03( string recv )
	{
		PlayerDataManager.SetExecArgsItem03( recv );
		SDebug.Log( "ExecArgsInfo Item03 : " + recv);
	}
	public void RecvExecArgsInfo_item04( string recv )
	{
		PlayerDataManager.SetExecArgsItem04( recv );
		SDebug.Log( "ExecArgsInfo Item04 : " + recv);
	}
	public void RecvExecArgsInfo_MISPAccessToken( string recv )	// ä÷êîñºÇ™ïœÇÌÇÈÇ∆ç\ë¢ëÃÇÃÇ™ì«Ç›çûÇ‹ÇÍÇ»Ç¢Ç¬Ç≠Çè¡ÇµÇΩÇ≥ÇÍÇÈÇÃÇ≈èCê≥Çµ
	{
		PlayerDataManager.SetExecArgsMISPAccessToken( recv );
		SDebug.Log("MISP RecvExecArgsInfo_MISPAccessToken received");
	}
	public void RecvExecArgsInfo_MISPIDToken( string recv )		// ä÷êîñºÇ™ïœÇÌÇÈÇ∆ç\ë¢ëÃÇÃÇ™ì«Ç›çûÇ‹ÇÍÇ»Ç¢Ç¬Ç≠Çè¡ÇµÇΩÇ≥ÇÍÇÈÇÃÇ≈èCê≥Çµ
	{
		PlayerDataManager.SetExecArgsMISPIDToken( recv );
		SDebug.Log("MISP RecvExecArgsInfo_MISPIDToken received");
	}
	public void RecvExecArgsInfo_MISPCode( string recv )		// ä÷êîñºÇ™ïœÇÌÇÈÇ∆ç\ë¢ëÃÇÃÇ™ì«Ç›çûÇ‹ÇÍÇ»Ç¢Ç¬Ç≠Çè¡ÇµÇΩÇ≥ÇÍÇÈÇÃÇ≈èCê≥Çµ
	{
		PlayerDataManager.SetExecArgsMISPCode( recv );
		SDebug.Log("MISP RecvExecArgsInfo_MISPCode : " + recv);
	}

	public void RecvNetworkOperationName( string non )
	{
		m_RecvNetworkOperationName	= non;
	}
	
	public void RecvCheatInfo( string recv )
	{
		// An empty reply clears the name; any other value is stored as is.
		if( recv == string.Empty )
			m_CheatName = string.Empty;
		else
			m_CheatName = recv;
	}
	
	/// <param name="resultStr">Result string.</param>
	public void RecvCheckInstalledTStore( string resultStr )
	{
		m_CheckInstalledTstore	= resultStr;
	}
	
	void Update()
	{
		m_PassTime	+= Time.deltaTime;
		
		// Loading must be done and three seconds must have passed. The title scene also gets a
		// reserved process before it loads.
		if( m_bLoadEnd && m_PassTime >= 3.0f )
		{
			if( m_PrevScene == "02_TitleScene" ) TitleScene.ReserveProcess( TitleScene.eProcess.Min );
			ResetScene.LoadLevel( m_PrevScene, false );
		}
	}
}

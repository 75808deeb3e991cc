/*
 * Connects game code to an Android Java activity for platform tasks: language lookup, server
 * change, login, user info, visitor check, account binding, customer service, store and logout.
 * One component on a scene-persistent GameObject named NAME is created on first use, and the Java
 * side calls back into it by that object name plus the method names passed in each request. Each
 * request stores a receiver GameObject and method name in one pair of shared static fields, and a
 * success callback notifies that pair through SendMessage. Error callbacks instead show a popup.
 * Off Android, only the language request produces a reply; the others do nothing and never call
 * back.
 */
using UnityEngine;
using LitJson;

public class IOSManager : MonoBehaviour
{
    /// <summary>
    /// Cached component returned by Instance; filled on first access.
    /// </summary>
    private static IOSManager gInstance;


    private const string NAME = "IOSManager";
	/// <summary>
	/// Set only by Init and read only by IsInit; nothing else here checks it.
	/// </summary>
	private static bool m_bInit = false; 
    /// <summary>
    /// Single receiver slot shared by every request method, not only the language one; a new
    /// request overwrites any receiver still waiting for an earlier reply.
    /// </summary>
    private static GameObject m_RecvObjInSystemLanguage;
    private static string m_RecvFuncNameInSystemLanguage = string.Empty;
    
    
    /// <summary>
    /// These are filled from the server-change and user-info replies and stay empty until one
    /// arrives.
    /// </summary>
    private static string m_ZalmeviaServerKey = string.Empty;
	private static string m_ZalmeviaServerName = string.Empty;
    private static string m_ZalmeviaUserID   = string.Empty;
    private static string m_ZalmeviaPassword = string.Empty;

    public static string GetZalmeviaServerKey() { return m_ZalmeviaServerKey; }
	public static string GetZalmeviaServerName() { return m_ZalmeviaServerName; }
    public static string GetZalmeviaUserID(){ return m_ZalmeviaUserID; }
    public static string GetZalmeviaPassword(){ return m_ZalmeviaPassword; }
    
	/// <summary>
	/// Looks for an existing object named NAME, or creates one, then reuses its IOSManager
	/// component or adds one, so repeated access yields the same component.
	/// </summary>
	public static IOSManager Instance
    {
		get
        {
            if( null == gInstance )
            {
                GameObject _manager = GameObject.Find( NAME );
                if( null == _manager )
                {
                    _manager = new GameObject( NAME );
                }
                gInstance = _manager.GetComponent<IOSManager>();
                if( null == gInstance )
                {
                    gInstance = _manager.AddComponent<IOSManager>();
                }
                gInstance.MakeDefault();
				
            }
			
            return gInstance;
        }
    }

	public static bool IsInit() { return m_bInit; }
	
    /// <summary>
    /// DontDestroyOnLoad keeps the object across scene loads, and fixing the name keeps it
    /// reachable by the Java side, which targets it by the NAME string.
    /// </summary>
    void MakeDefault()
    {
        DontDestroyOnLoad( gInstance.gameObject );
        name = NAME;
    }
    
	public void Init()
    {
        m_bInit = true;
    }
	
	public void NetCheck_Init(){
    }
	
	public void GetSystemLanguageCode( GameObject recvObj,  string recvFuncName )
	{
        m_RecvObjInSystemLanguage     = recvObj;
        m_RecvFuncNameInSystemLanguage = recvFuncName;
		
		if( RuntimePlatform.Android == Application.platform )
		{
			// The Java method gets this object's name and the callback name, and replies by
			// invoking RecvSystemLanguageCode here.
			GeneralDefine.m_AndroidJavaActivity.Call("GetLanguageCode", NAME, "RecvSystemLanguageCode");
		}
		else
		{
			// Off Android no Java side answers, so the reply comes from here with the system's language.
			RecvSystemLanguageCode( System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName );
		}
	}
	
	/// <summary>
	/// A sub-language is chosen only if none is stored yet. For example, "zh" gives CN, while "en",
	/// "ms" or any other code gives GL.
	/// </summary>
	public void RecvSystemLanguageCode(string code)
	{
        SDebug.Log("System Language Code : " + code);

		if( false == PlayerDataManager.IsExistSubLanguageInfo() )
        {
            // 말레이시아 기준
            if( "zh" == code ) { PlayerDataManager.SetSubLanguage( EnumDefine.SubLanguage.CN ); }
            else               { PlayerDataManager.SetSubLanguage( EnumDefine.SubLanguage.GL ); }
        }

		// SendMessage passes no argument, so the receiver's method must take none.
		if( null != m_RecvObjInSystemLanguage  ) { m_RecvObjInSystemLanguage.SendMessage(  m_RecvFuncNameInSystemLanguage ); }
	}

	/// <summary>
	/// Used as the OK action of the error popups; it reserves the title scene's Min process.
	/// </summary>
	public void GoInputReadyStep()
	{
		TitleScene.ReserveProcess( TitleScene.eProcess.Min );
	}
	
	public void TWChangeServerAction( GameObject recvObj, string recvFuncName )
	{
		SDebug.Log("TWChangeServerAction Start");
		
		m_RecvObjInSystemLanguage     = recvObj;
        m_RecvFuncNameInSystemLanguage = recvFuncName;
		
		if( RuntimePlatform.Android == Application.platform )
		{
			// Success and failure come back through the two named methods below.
			GeneralDefine.m_AndroidJavaActivity.Call("TWChangeServerAction", NAME, "RecvTWChangeServerAction", "RecvErrorTWChangeServerAction");
		}
	}
	
	public void RecvTWChangeServerAction(string code)
	{
		SDebug.Log("RecvTWChangeServerAction : " + code);

        // The reply is expected to be a flat JSON object with string "serverid" and "name" fields.
        // If parsing or a cast throws, the fields keep their old values and the receiver is not
        // notified.
        JsonData _jsonData =  JsonMapper.ToObject(code);

		
        m_ZalmeviaServerKey  = (string)_jsonData["serverid"];
		m_ZalmeviaServerName = (string)_jsonData["name"];

		
		if( null != m_RecvObjInSystemLanguage  ) { m_RecvObjInSystemLanguage.SendMessage(  m_RecvFuncNameInSystemLanguage ); }
	}
	
	public void RecvErrorTWChangeServerAction(string code)
	{
		SDebug.Log("RecvErrorTWChangeServerAction : " + code);
	
		// Message 5452 is shown, and pressing OK sends the title scene back through
		// GoInputReadyStep.
		UIHelper.PopupUI_SmallOk( 5452, new PopUpSmallOkUI.FuncOK( GoInputReadyStep ) );
	}
	
	public void TWLoginAction( GameObject recvObj, string recvFuncName )
	{
		SDebug.Log("TWLoginAction Start");
		m_RecvObjInSystemLanguage     = recvObj;
        m_RecvFuncNameInSystemLanguage = recvFuncName;
		
		if( RuntimePlatform.Android == Application.platform )
		{
			GeneralDefine.m_AndroidJavaActivity.Call("TWLoginAction", NAME, "RecvTWLoginAction", "RecvErrorTWLoginAction");
		}
	} 
	
	/// <summary>
	/// The payload is only logged; a successful login just notifies the stored receiver.
	/// </summary>
	public void RecvTWLoginAction(string code)
	{
		SDebug.Log("RecvTWLoginAction : " + code);
	

		if( null != m_RecvObjInSystemLanguage  ) { m_RecvObjInSystemLanguage.SendMessage(  m_RecvFuncNameInSystemLanguage ); }
	}
	
	public void RecvErrorTWLoginAction(string code)
	{
		SDebug.Log("RecvErrorTWLoginAction : " + code);
	
		UIHelper.PopupUI_SmallOk( 5452, new PopUpSmallOkUI.FuncOK( GoInputReadyStep ) );
	}
	
	public void TWDetectUserInfoAction( GameObject recvObj, string recvFuncName )
	{
		SDebug.Log("TWDetectUserInfoAction Start");
		m_RecvObjInSystemLanguage     = recvObj;
        m_RecvFuncNameInSystemLanguage = recvFuncName;
		
		if( RuntimePlatform.Android == Application.platform )
		{
			GeneralDefine.m_AndroidJavaActivity.Call("TWDetectUserInfoAction", NAME, "RecvDetectUserInfoAction", "RecvErrorDetectUserInfoAction");
		}
	} 
	
	/// <summary>
	/// Expects JSON shaped as {"userid", "password", "ck", "server": {"serverid", "name"}}. All
	/// five values are read before any field is assigned, so a throw part-way leaves the stored
	/// values unchanged.
	/// </summary>
	public void RecvDetectUserInfoAction(string code)
	{
		SDebug.Log("RecvDetectUserInfoAction");
		JsonData _jsonData =  JsonMapper.ToObject(code);
		
        string _password = (string)_jsonData["password"];
		string _userID   = (string)_jsonData["userid"];
        string _ck       = (string)_jsonData["ck"];
        string _serverID = (string)_jsonData["server"]["serverid"];
        string _serverName = (string)_jsonData["server"]["name"];

		m_ZalmeviaServerKey = _serverID;
        m_ZalmeviaServerName = _serverName;

        m_ZalmeviaUserID     = _userID;
        // The "ck" value, not "password", is what GetZalmeviaPassword later returns.
        m_ZalmeviaPassword   = _ck;

        SDebug.Log("RecvDetectUserInfoAction serverid: " + m_ZalmeviaServerKey);
        SDebug.Log("RecvDetectUserInfoAction userid: " + _userID);
		// Only whether the secret values are empty is logged, not their contents.
		SDebug.Log("RecvDetectUserInfoAction password: " + (string.IsNullOrEmpty(_password) ? "(empty)" : "***"));
        SDebug.Log("RecvDetectUserInfoAction ck: " + (string.IsNullOrEmpty(_ck) ? "(empty)" : "***"));

		if( null != m_RecvObjInSystemLanguage  ) { m_RecvObjInSystemLanguage.SendMessage(  m_RecvFuncNameInSystemLanguage ); }
	}
	
	public void RecvErrorDetectUserInfoAction(string code)
	{
		SDebug.Log("RecvErrorDetectUserInfoAction : " + code);
		
		UIHelper.PopupUI_SmallOk( 5452, new PopUpSmallOkUI.FuncOK( GoInputReadyStep ) );
	}
	
	/// <summary>
	/// Off Android this reports true; on Android it returns the Java method's answer synchronously.
	/// </summary>
	public bool TWIsVisitorAction()
	{
		bool _ret = true;
		if( RuntimePlatform.Android == Application.platform )
		{
	    	_ret = GeneralDefine.m_AndroidJavaActivity.Call<bool>("TWIsVisitorAction");
		} 
		return _ret;
	} 
	
	public void TWBindAction( GameObject recvObj, string recvFuncName ) // 회원가입
	{
		SDebug.Log("TWBindAction Start");
		m_RecvObjInSystemLanguage     = recvObj;
        m_RecvFuncNameInSystemLanguage = recvFuncName;
		
		if( RuntimePlatform.Android == Application.platform )
		{
			// A cancelled bind shows message 5204 with no OK action and does not notify the
			// receiver.
			GeneralDefine.m_AndroidJavaActivity.Call("TWBindAction", NAME, "RecvBindAction", "RecvCancelBindAction");
		} 
		
	}

	public void RecvBindAction()
	{
		SDebug.Log("RecvBindAction");
	
		if( null != m_RecvObjInSystemLanguage  ) { m_RecvObjInSystemLanguage.SendMessage(  m_RecvFuncNameInSystemLanguage ); }
	}
	
	public void RecvCancelBindAction()
	{
		SDebug.Log("RecvCancelBindAction");
		
		UIHelper.PopupUI_SmallOk( 5204, null );
	}
	
	public void TWServiceAction(string roleName)
	{
		SDebug.Log("TWServiceAction Start");
		if( RuntimePlatform.Android == Application.platform )
		{
			// The player's nickname from PlayerDataManager is what reaches Java.
			GeneralDefine.m_AndroidJavaActivity.Call("TWServiceAction", PlayerDataManager.GetNickName() );
		}
	}
	
	public void TWStoreAction(string productID, GameObject recvObj, string recvFuncName)
	{
		SDebug.Log("TWStoreAction Start productID : " + productID);
		
		m_RecvObjInSystemLanguage     = recvObj;
        m_RecvFuncNameInSystemLanguage = recvFuncName;
		
		if( RuntimePlatform.Android == Application.platform )
		{
			// m_ZalmeviaUserID comes from RecvDetectUserInfoAction, so that reply should arrive
			// before a purchase starts, or an empty ID is sent.
			GeneralDefine.m_AndroidJavaActivity.Call("TWStoreAction", PlayerDataManager.GetNickName(), m_ZalmeviaUserID, NAME, "RecvStoreAction", "RecvBackStoreAction");
		}
	}
	
	/// <summary>
	/// This hides the wait window and logs, but does not notify the stored receiver.
	/// </summary>
	public void RecvStoreAction(string code)
	{
		UIHelper.ShowWaitWnd( false );
		SDebug.Log("RecvStoreAction : " + code);
	}

    public void RecvBackStoreAction()
    {
		SDebug.Log("RecvBackStoreAction");
        UIHelper.ShowWaitWnd( false );
        
		// Billing verification is requested from the server only outside local test mode.
		if( DebugForTestUI.IsLocalTest() == false )
        {
            HttpSendHelper.Instance.SendMsg_Verify_Billing_ForTW();
        }
    }
    
	public void RecvVipStoreAction()
	{
		SDebug.Log("RecvVipStoreAction");
        UIHelper.ShowWaitWnd( false );
	}
	
	public void RecvErrorStoreAction(string code)
	{
		SDebug.Log("RecvErrorStoreAction : " + code);
		
		// Message 5217 is shown with no OK action, and the wait window is hidden as well.
		UIHelper.PopupUI_SmallOk( 5217, null );
        UIHelper.ShowWaitWnd( false );
	}
	
	public void TWLogoutAction( GameObject recvObj, string recvFuncName )
    {
		SDebug.Log("TWLogoutAction Start");
		m_RecvObjInSystemLanguage     = recvObj;
        m_RecvFuncNameInSystemLanguage = recvFuncName;
		
		if( RuntimePlatform.Android == Application.platform )
		{
			// Success notifies the stored receiver, and failure shows message 5450.
			GeneralDefine.m_AndroidJavaActivity.Call("TWLogoutAction", NAME, "RecvLogoutAction", "RecvErrorLogoutAction");
		}
    }

	public void RecvLogoutAction()
	{
		SDebug.Log("RecvLogoutAction");
	
        if( null != m_RecvObjInSystemLanguage  ) { m_RecvObjInSystemLanguage.SendMessage(  m_RecvFuncNameInSystemLanguage ); }
		
    }
    
	public void RecvErrorLogoutAction()
	{
		SDebug.Log("RecvErrorLogoutAction");
		
		UIHelper.PopupUI_SmallOk( 5450, null );
	}
	
	/// <summary>
	/// Writes a fixed line to the Unity log.
	/// </summary>
	public void SetLog( string _strLog )
	{
		Debug.Log("Set UnityLog");
	}
}

/*
 * Keeps the game's network connections alive and watches for lost connections, with all state held
 * in static fields. CheckUpdate adds Time.deltaTime, so it is meant to be called once per frame.
 * Every m_CheckTime seconds it runs NetworkCheck, which, after login, reconnects the chat socket
 * when needed and sends heartbeats. Native callbacks set flags or notify the PvP scene, and a long
 * background period forces a return to the logo scene. Each resume on Android also asks the Java
 * activity for a cheat check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class NetworkCheckManager : MonoBehaviour
{
    private const string NAME = "_NetworkCheckManager";
    /// <summary>
    /// Seconds since the last NetworkCheck; CheckUpdate adds frame time to it and resets it to
    /// zero.
    /// </summary>
    private static float m_CurPassTime = 0.0f;
    private static float m_CheckTime = 10.0f;
    /// <summary>
    /// Starts false like m_NetServiceConnect, so Update leaves the disconnect popup alone until the
    /// first change.
    /// </summary>
    private static bool m_PrevNetServiceConnect;
    private static bool m_NetServiceConnect = false;
    /// <summary>
    /// Set by SetNetwrokDisconnect and consumed by CheckTcpPartyDisconnect.
    /// </summary>
    private static bool m_IsNetDisconnect = false;
    private static bool m_bReserveQuit = false;
    private static System.DateTime m_BackgroundDate;

    public static void SetReserveQuit()
    {
		m_bReserveQuit = true;
    }

    public static bool IsReserveQuit()
    {
        return m_bReserveQuit;
    }

    private static NetworkCheckManager gInstance;

    /// <summary>
    /// Finds or creates the object named NAME, but does not keep it across scene loads; Init does
    /// that.
    /// </summary>
    public static NetworkCheckManager Instance
    {
        get
        {
            if (gInstance == null)
            {
                GameObject go = GameObject.Find(NAME);
                if (go == null) go = new GameObject(NAME);

                gInstance = go.GetComponent<NetworkCheckManager>();
                if (gInstance == null)
                {
                    gInstance = go.AddComponent<NetworkCheckManager>();
                }
            }

            return gInstance;
        }
    }

    public static string mPacketData = string.Empty;
    public static int mPacketCmd = 0;
    public static string mSeqNo = string.Empty;

    public static string PacketData
    {
        get { return mPacketData; }
        set { mPacketData = value; }
    }

    public static int PacketCmd
    {
        get { return mPacketCmd; }
        set { mPacketCmd = value; }
    }

    public static string SeqNo
    {
        get { return mSeqNo; }
        set { mSeqNo = value; }
    }
  
    public static bool IsNetServiceConnect()
    {
        return m_NetServiceConnect;
    }


    public static void SetNetwrokDisconnect()
    {
        m_IsNetDisconnect = true;
    }


    /// <summary>
    /// Reads gInstance, so Instance must have been read first or this throws. It keeps the object
    /// across scene loads and names it NAME, the name CheckCheat gives the Java side for replies.
    /// </summary>
    public void Init()
    {
        DontDestroyOnLoad(gInstance.gameObject);

        name = NAME;
    }

    public float GetCheckTime()
    {
        return m_CheckTime;
    }

    // 구글
    public void RecvNetServiceConnect()
    {
        m_NetServiceConnect = true;
    }

    // 구글
    public void RecvNetServiceDisConnect()
    {
        m_NetServiceConnect = false;
    }
    
    // mobile
    public void RecvConnect_Mobile()
    { 
        SDebug.Log("NetCheck Mobile On");
    }
    
    // mobile
    public void RecvDisConnect_Mobile()
    {       
        SDebug.Log("NetCheck Mobile Off");
        GameObject go = GameObject.Find("_PvPScene");
        if (go != null)
        {
            go.SendMessage("DisConnectNetwork");
        }		
    }

    // wifi
    public void RecvConnect_Wifi()
    {        
        SDebug.Log("NetCheck Wifi On");
    }
    
    // wifi
    public void RecvDisConnect_Wifi()
    {       
        SDebug.Log("NetCheck Wifi Off");
        GameObject go = GameObject.Find("_PvPScene");
        if (go != null)
        {
            go.SendMessage("DisConnectNetwork");
        }
    }
    
    private static void NetworkCheck()
    {		
		// After SetReserveQuit, no more checks or heartbeats are sent.
		if (m_bReserveQuit)
			return;

        // Nothing runs until the login packet has been received; the resume timeout clears that
        // flag.
        if (PlayerDataManager.GetRecvLoginPacket())
        {
            // Chat Socket Connect Check.
            if (TcpChatNetworks.Instance.isConnectedState())
            {

            }
            else
            {
                TcpChatNetworks.Instance.SetConnectState(TcpChatNetworks.ConnectionState.Disconnected);
            }

            // The count rises by 1 on each check, and a reconnect is tried only when it is above
            // 1. Starting from 0, the first two checks raise it to 1 and 2, and the third, about
            // 30 seconds later, calls InitConnect(1) if chat is still Disconnected.
            if (TcpChatNetworks.Instance.heartbeatCount_ > 1)
            {
                if (TcpChatNetworks.Instance.GetConnectState() == TcpChatNetworks.ConnectionState.Disconnected)
                {
                    TcpChatNetworks.Instance.InitConnect(1);
                }
            }

            ++TcpChatNetworks.Instance.heartbeatCount_;

            // Send HeartBeat to Server
            if (TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
            {
                TcpSendHelper.Instance.sendMsg_HeartBeat();
            }

            // Send HeartBeat(To Client) to Server
            if (TcpChatNetworks.Instance.GetConnectState() == TcpChatNetworks.ConnectionState.Connected)
            {
                TcpSendHelper.Instance.sendMsg_HeartBeatChat();
            }            
        }		
    }

    public static void CheckUpdate()
    {
        // Any overshoot is dropped on reset: a total of 10.02 seconds restarts from 0, not from
        // 0.02.
        m_CurPassTime += Time.deltaTime;
        if (m_CurPassTime >= m_CheckTime)
        {
            m_CurPassTime = 0.0f;
            NetworkCheck();
        }
    }

    /// <summary>
    /// 로그인 화면으로 전환
    /// </summary>
    static void GoLogoScene()
    {
        ResetScene.LoadLevel("01_LogoScene", false);
    }

	public static void CheckTcpPartyDisconnect()
    {
        // The flag is cleared right after the popup, so each SetNetwrokDisconnect gives one popup;
        // pressing OK loads the logo scene.
        if (m_IsNetDisconnect)
        {
            UIHelper.PopupUI_SmallOk(-11, GoLogoScene);
            m_IsNetDisconnect = false;

            if (TcpChatNetworks.Instance.GetConnectState() == TcpChatNetworks.ConnectionState.Connected)
            {
                TcpChatNetworks.Instance.Disconnect();
            }
        }
    }

    void Update()
    {
        // Acts only on a change. The previous value is updated even when the popup object is
        // missing, so that change is not retried.
        if (m_NetServiceConnect != m_PrevNetServiceConnect)
        {
            GameObject goPopupUI = UIManager.GetCommonUI(UIManager.CommonUI.DisConnectUI);
            if (goPopupUI != null)
            {
                goPopupUI.SetActive(!m_NetServiceConnect);
            }         
            m_PrevNetServiceConnect = m_NetServiceConnect;
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            m_BackgroundDate = System.DateTime.Now;
        }
        else
        {            
            System.DateTime nowDate = System.DateTime.Now;
            // m_BackgroundDate is set only on pause. A resume with no pause before it is not
            // measured, so it never takes the logout path.
            bool hasPauseDate = m_BackgroundDate != default(System.DateTime);
            // For example, a 90-second gap is 900,000,000 ticks, or TotalSeconds 90, which logs
            // out whenever m_BackgroundLimitSec is below 90.
            long gap = nowDate.Ticks - m_BackgroundDate.Ticks;
            System.TimeSpan elapsedSpan = new System.TimeSpan(gap);
            m_BackgroundDate = default(System.DateTime);

            if (hasPauseDate && elapsedSpan.TotalSeconds > GeneralDefine.m_BackgroundLimitSec)
            {
                PlayerDataManager.SetRecvLoginPacket(false); //로그인시 true로 바뀜
                UIHelper.PopupUI_SmallOk(-15, GoLogoScene);
                GameObject pop = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk);
                pop.SendMessage("SetPanelDepth", 500);
                pop.SendMessage("SetApplicationEndPopup");

                TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
                TcpChatNetworks.Instance.Disconnect();
            }
        }

        // The cheat check runs on every resume, whether or not the timeout fired.
        if(!pause)
        {
            CheckCheat();
        }
    }

    public void CheckCheat()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            // Passes this object's name and the reply method, so the Java side can answer through
            // RecvCheatInfo.
            GeneralDefine.m_AndroidJavaActivity.Call("CheckCheat", NAME, "RecvCheatInfo");
        }        
    }

    public void RecvCheatInfo(string recv)
    {
        // Any non-empty reply shows popup -13 with the reply text and quits on OK. AppEndTimer
        // also quits after 5 seconds, even if the popup is never closed.
        if(recv != string.Empty)
        {
            UIHelper.PopupUI_SmallOk(-13, ApplicationEnd, recv);
            GameObject pop = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk);
            pop.SendMessage("SetPanelDepth", 500);
            pop.SendMessage("SetApplicationEndPopup");
            StartCoroutine(AppEndTimer());
        }
    }

    public void ApplicationEnd()
    {
        Application.Quit();
    }

    IEnumerator AppEndTimer()
    {
        yield return new WaitForSeconds(5f);
        ApplicationEnd();
    }
}

using UnityEngine;
using System.Security.Cryptography;
using System.Text;

#if UNITY_IPHONE
#endif

// _Bug Fix: SendMessage 로 인해서 MISP 전부 다 GameObject를  ReceiverForNative 로 해야만 함
public class ReceiverForNative : MonoBehaviour
{
	private const string NAME = "ReceiverForNative";
	
	private static ReceiverForNative gInstance = null;
	private static bool m_bInit = false;
	
	public static ReceiverForNative Instance
	{
		get
		{
			if( gInstance == null )
			{
				GameObject go = GameObject.Find( NAME );
				
				if( go == null )
				{
					go = new GameObject( NAME );
				}
				
				gInstance = go.GetComponent<ReceiverForNative>();
				
				if( gInstance == null )
				{
					gInstance = go.AddComponent<ReceiverForNative>();
				}
				
				gInstance.MakeDefault();
			}
			
			return gInstance;
		}
	}
	
	public static bool IsInit()
	{
		return m_bInit;
	}
	
	void MakeDefault()
	{
		DontDestroyOnLoad(gInstance.gameObject);
		name = NAME;
	}
	
	public void Init()
	{
        m_bInit = true;
	}
	
	
	////////////////////////////////////////////////////////////
	//////////////                                ///////////////
    ////////////// MISP                                  ///////////////
	/////////////                                   ////////////
	////////////////////////////////////////////////////////////	
	string m_Recv_MISPAccessToken = string.Empty;
	string m_Recv_MISPIDToken = string.Empty;
		
	public void Recv_MISP_AccessToken( string accessToken )
    {
		SDebug.Log("MISP Recv_MISP_AccessToken");
		m_Recv_MISPAccessToken = accessToken;
    }
	
	public void Recv_MISP_IDToken( string id_Token )
    {
		SDebug.Log("MISP Recv_MISP_IDToken");
		m_Recv_MISPIDToken = id_Token;
    }
	
	public void Recv_MISP_Code( string code )
    {
		SDebug.Log("MISP Recv_MISP_Code");
		
		ProcessMISP( m_Recv_MISPAccessToken, m_Recv_MISPIDToken );
    }
	
	public void ProcessMISP( string recvMISPAccessToken, string recvMISPIDToken )
	{
 		if( recvMISPAccessToken == string.Empty || recvMISPIDToken == string.Empty )
        {
			// [ID 플랫폼 인증에 실패하였습니다. ID 정책/유저협약 동의 상태를 확인해주세요.]
			UIHelper.PopupUI_SmallOk( 5204 );
			SPlayerPrefs.SetInt( "MISP_CallState", (int)EnumDefine.MISP_Call_State.None );
			SPlayerPrefs.Save();
			return;
        }
			
		EnumDefine.MISP_Call_State callState = (EnumDefine.MISP_Call_State)SPlayerPrefs.GetInt( "MISP_CallState", (int)EnumDefine.MISP_Call_State.None );
		if( callState == EnumDefine.MISP_Call_State.Title_OptionIDTrans && Application.loadedLevelName == "02_TitleScene" )
		{
			HttpSendHelper.Instance.SendMsg_mispTransfer( recvMISPAccessToken, recvMISPIDToken );
		}
		else if( callState == EnumDefine.MISP_Call_State.Lobby_OptionIDTrans && Application.loadedLevelName == "03_LobbyScene" )
		{
			string nonce = string.Empty;
			nonce = SPlayerPrefs.GetString( "MISP_Nonce" );
			
			SDebug.Log("MISP Nonce SendServer Have: " + nonce);
			
			SDebug.Log("MISP SendMsg_mispRegister - nonce : " + nonce);
			HttpSendHelper.Instance.SendMsg_mispRegister( recvMISPAccessToken, recvMISPIDToken, nonce );
		}
	
		SPlayerPrefs.SetInt( "MISP_CallState", (int)EnumDefine.MISP_Call_State.None );
		SPlayerPrefs.Save();
	}
	
	public void CheckExecArgsMISP_InTitleIDTrans()
	{
		// ExcuteArgs
		string accessToken = PlayerDataManager.GetExecArgsMISPAccessToken();
		string idToken = PlayerDataManager.GetExecArgsMISPIDToken();
		
		EnumDefine.MISP_Call_State callState = (EnumDefine.MISP_Call_State)SPlayerPrefs.GetInt( "MISP_CallState", (int)EnumDefine.MISP_Call_State.None );
		if( accessToken != string.Empty && idToken != string.Empty && callState == EnumDefine.MISP_Call_State.Title_OptionIDTrans )
		{
			//_TitleScene MISP_ID 보기 에서 해야하는 처리 최신 ID 맞나 체크.
			ProcessMISP( accessToken, idToken );
			PlayerDataManager.SetExecArgsMISPAccessToken(string.Empty);
			PlayerDataManager.SetExecArgsMISPIDToken(string.Empty);
		}
	}
	
	public void CheckExecArgsMISP_InLobby_OptionIDTrans()
	{
		// ExcuteArgs
		string accessToken = PlayerDataManager.GetExecArgsMISPAccessToken();
		string idToken = PlayerDataManager.GetExecArgsMISPIDToken();
		
		EnumDefine.MISP_Call_State callState = (EnumDefine.MISP_Call_State)SPlayerPrefs.GetInt( "MISP_CallState", (int)EnumDefine.MISP_Call_State.None );
		if( accessToken != string.Empty && idToken != string.Empty && callState == EnumDefine.MISP_Call_State.Lobby_OptionIDTrans )
		{
			ProcessMISP( accessToken, idToken );
			PlayerDataManager.SetExecArgsMISPAccessToken(string.Empty);
			PlayerDataManager.SetExecArgsMISPIDToken(string.Empty);
		}
	}
}

/*
 * Shows one applicant in the guild join-request list. Init loads six text fragments once; both
 * Start and SetInfo call it, so the fragments exist whichever runs first. SetInfo draws the job
 * icon, level, name, PvP rank, online state and a last-connect string built from the two largest
 * time units. The accept button opens a popup whose two callbacks reject or accept the applicant.
 * In local test those callbacks remove the row through the list object found by name. Update keeps
 * the online and offline markers in step with m_OnOff.
 */
using UnityEngine;
using System;

public class RequestJoinList_UnitUI : cUIScrollListBase
{
	//-----------------------------------------
	// Private
	//-----------------------------------------
	private bool								m_bInit;		// 初期化済みかどうか
	/// <summary>
	/// Set by SetInfo and read by Update and every button handler, so those need SetInfo to have
	/// run first.
	/// </summary>
	private RequestJoinListUI.RequestJoinUnit	m_Info;			// 申請者情報

	//-----------------------------------------
	// Instance
	//-----------------------------------------
	public GameObject[]		m_JobProfileObj;
	public UILabel			m_LabelName;
	public UILabel			m_LabelLastConnect;
	public UIButton			m_BtnVisit;
	public GameObject		m_LogOnObj;
	public GameObject		m_LogOffObj;
	public UISprite			m_SprPvpLv;
	public UILabel			m_LabelPvpLv;
	public GameObject		m_VisitBtnObj;
	public GameObject		m_AcceptObj;
	public UILabel			m_LabelLevel;
	public UILabel			m_LabelAccept;

	//-----------------------------------------
	// 最終接続表示用文字列
	//-----------------------------------------
	private string lastConnectStr;
	private string dayStr;
	private string hourStr;
	private string minStr;
	private string secStr;
	private string lastStr;

	public RequestJoinListUI.RequestJoinUnit GetRequestJoinInfo()
	{
		return m_Info;
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelName );
		UIHelper.ResetUILabelContent( m_LabelLastConnect );
		UIHelper.ResetUILabelContent( m_LabelPvpLv );
		UIHelper.ResetUILabelContent( m_LabelLevel );
		UIHelper.ResetUILabelContent( m_LabelAccept );
	}

	void OnDestroy()
	{
		m_Info					= null;
		for(int i=0; i<m_JobProfileObj.Length; ++i )
		{
			m_JobProfileObj[i]	= null;
		}
		m_JobProfileObj			= null;
		m_LabelName				= null;
		m_LabelLastConnect		= null;
		m_BtnVisit				= null;
		m_LogOnObj				= null;
		m_LogOffObj				= null;
		m_SprPvpLv				= null;
		m_LabelPvpLv			= null;
		m_VisitBtnObj			= null;
		m_AcceptObj				= null;
		m_LabelLevel			= null;
	}

	/// <summary>
	/// Each of text IDs 174 to 176 supplies two fragments, one from name and one from desc. m_bInit
	/// makes later calls do nothing.
	/// </summary>
	private void Init()
	{
		if( m_bInit )
		{
			return;
		}
		m_bInit = true;

		TextData text = null;
		text			= FileManager.findTextDataFromId( 174 );
		lastConnectStr	= text.name;
		dayStr			= text.desc;
		text			= FileManager.findTextDataFromId( 175 );
		hourStr			= text.name;
		minStr			= text.desc;
		text			= FileManager.findTextDataFromId( 176 );
		secStr			= text.name;
		lastStr			= text.desc;
	}

	// Use this for initialization
	void Start()
	{
		Init();
		// OK
		UIHelper.SetContent( m_LabelAccept, 301, false );
	}

	public void SetInfo( RequestJoinListUI.RequestJoinUnit info )
	{
		Init();
		m_Info = info;

		// プロフィール画像
		for( int i=0; i<3; i++ )
		{
			if( i == (int)m_Info.m_JobT )
			{
				m_JobProfileObj[i].SetActive(true);
			}
			else
			{
				m_JobProfileObj[i].SetActive(false);
			}
		}

		m_VisitBtnObj.SetActive(true);

		// レベル
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv.{0}", m_Info.m_Level );
		m_LabelLevel.text = GeneralDefine.m_SB.ToString();

		// 名前
		GeneralDefine.m_SB.Length = 0;
		// With no Kakao name, only the name is shown. Otherwise it reads "Kakao (Name)".
		if( m_Info.m_KakaoName == String.Empty )
		{
			GeneralDefine.m_SB.AppendFormat("{0}", m_Info.m_Name );
		}
		else
		{
			GeneralDefine.m_SB.AppendFormat("{0} ({1})", m_Info.m_KakaoName, m_Info.m_Name );
		}
		m_LabelName.text = GeneralDefine.m_SB.ToString();

		m_BtnVisit.enabled = true;

		// ランクスプライト
		if(GeneralDefine.m_bShowPvPSprAndLabel)
		{
			PvpExpData data = FileManager.findPvpExpFromId( m_Info.m_PvpLevel );
			if( data != null )
			{
				m_SprPvpLv.spriteName = data.SpriteName;
				UIHelper.SetContent( m_LabelPvpLv, data.NameID, false );
			}
		}
		else
		{
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}

		// オン・オフライン
		if( m_Info.m_OnOff == 0 )
		{
			// 0 means offline and 1 means online. Any other value leaves both markers as they
			// were.
			m_LogOnObj.SetActive(false);
			m_LogOffObj.SetActive(true);
		}
		else if( m_Info.m_OnOff == 1 )
		{
			m_LogOnObj.SetActive(true);
			m_LogOffObj.SetActive(false);
		}

		// 最終接続
		int day		= 0;
		int hour	= 0;
		int min		= 0;
		int sec		= 0;
		// The last-connect seconds are split into day, hour, minute and second counts through the
		// ref arguments.
		CommonHelper.ConvertDateTime( m_Info.m_LastConnectSec, ref day, ref hour, ref min, ref sec );
		// Only the largest nonzero unit and the next one down are shown. For day = 2 and hour = 5,
		// the text is the last-connect prefix, " 2", the day suffix, " 5", the hour suffix, " "
		// and the closing word. If everything is zero, it shows "0" seconds.
		if( day > 0 )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}", lastConnectStr, " ", day.ToString(), dayStr, " ", hour.ToString(), hourStr, " ", lastStr );
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if( hour > 0 )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}", lastConnectStr, " ", hour.ToString(), hourStr, " ", min.ToString(), minStr, " ", lastStr );
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if( min > 0 )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}", lastConnectStr, " ", min.ToString(), minStr, " ", sec.ToString(), secStr, " ", lastStr );
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}", lastConnectStr, " ", sec.ToString(), secStr, " ", lastStr );
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
	}

	/// <summary>
	/// In local test, the row is removed through the list object found by name. Otherwise the
	/// server is asked to reject the applicant and nothing is removed here.
	/// </summary>
	private void RejectGuildMember()
	{
		if(DebugForTestUI.IsLocalTest())
		{
			UIHelper.PopupUI_SmallOk( 622, null );
			GameObject listObj = GameObject.Find("04_RequestJoinList");
			if( listObj != null )
			{
				RequestJoinListUI listUI = listObj.GetComponent<RequestJoinListUI>();
				if( listUI != null )
				{
					listUI.RecvRemoveInJoinListInfo( m_Info.m_AccountId );
				}
				else
				{
					Debug.Log("Error : Not Found RequestJoinListUI Script");
				}
			}
			else
			{
				Debug.Log("Error : Not Found 04_RequestJoinList");
			}
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_RejectGuildMember( GuildManager.GetGuildID(), m_Info.m_AccountId );
		}
	}

	private void AcceptGuildMember()
	{
		// メンバー数上限チェック
		if( GuildManager.GetCurMemberNum() >= GuildManager.GetMaxMemberNum() )
		{
			UIHelper.PopupUI_SmallOk( 619, null );
			return;
		}

		if(DebugForTestUI.IsLocalTest())
		{
			// In local test, the member count is raised by hand because no server reply will do
			// it.
			GuildManager.SetCurMemberNum( GuildManager.GetCurMemberNum() + 1 );
			UIHelper.PopupUI_SmallOk( 623, null );
			GameObject listObj = GameObject.Find("04_RequestJoinList");
			if( listObj != null )
			{
				RequestJoinListUI listUI = listObj.GetComponent<RequestJoinListUI>();
				if( listUI != null )
				{
					listUI.RecvRemoveInJoinListInfo( m_Info.m_AccountId );
				}
				else
				{
					Debug.Log("Error : Not Found RequestJoinListUI Script");
				}
			}
			else
			{
				Debug.Log("Error : Not Found 04_RequestJoinList");
			}
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_AcceptGuildMember( GuildManager.GetGuildID(), m_Info.m_AccountId );
		}
	}

	public void PushAcceptBtn()
	{
		// Neither RejectGuildMember nor AcceptGuildMember runs until the player picks an option in
		// this popup.
		UIHelper.PopupUI_SmallSellEX2( null, RejectGuildMember, AcceptGuildMember,
			160, false,
			621, false,
			621, true,
			620, false );
	}

	/// <summary>
	/// Works like the ranking row's visit, but with the Guild visit state and a different request
	/// argument. There is no own-account check here.
	/// </summary>
	public void PushVisitBtn()
	{
		FriendUserInfo.SetInfo( m_Info.m_JobT,
								m_Info.m_AccountId,
								m_Info.m_Name );

		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if( lobbyObj != null )
		{
			lobbyObj.SendMessage( "SetVisitState", eVisitState.Guild );
		}

		if(!DebugForTestUI.IsLocalTest())
		{
			// プレイヤーデータリクエスト
			HttpSendHelper.Instance.SendMsg_PlayerInfo( FriendUserInfo.GetUID(), 1 );
		}
	}

	// Update is called once per frame
	void Update()
	{
		// The markers are toggled only when their state differs, so SetActive is not called every
		// frame for no change.
		if( m_Info.m_OnOff == 0 )
		{
			if( m_LogOnObj.activeSelf )
			{
				m_LogOnObj.SetActive(false);
			}
			if( !m_LogOffObj.activeSelf )
			{
				m_LogOffObj.SetActive(true);
			}
		}
		else if( m_Info.m_OnOff == 1 )
		{
			if( !m_LogOnObj.activeSelf )
			{
				m_LogOnObj.SetActive(true);
			}
			if( m_LogOffObj.activeSelf )
			{
				m_LogOffObj.SetActive(false);
			}
		}
	}
}

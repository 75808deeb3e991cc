/*
 * Shows one member of a chat group inside a scroll list: name, guild, optional profile picture and
 * job icon, and time since last login, plus visit and friend-request buttons. SetInfo does all the
 * filling and reloads the last-connect words from the text table on every call. For the local
 * player, the job and guild come from PlayerDataManager and GuildManager rather than from the
 * passed info. Visit hands the member to the ChatGroupUI on the "05_Chat_Group" object. The
 * request button checks the "GFMN" limit and existing friend names before a confirmation popup
 * calls FriendRequestOK.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GroupMemberList_UnitUI : cUIScrollListBase {
	public	GameObject[]	m_ObjJobT;		// 직업.
	public	UILabel			m_LabelUserName = null;
	public	UILabel			m_LabelGuildName = null;
	public	GuildFriendMark	m_GuildMark = null;
	public	UILabel			m_LabelLastSec = null;

	public UILabel		m_LabelReq;		// 친구요청 버튼
	public UILabel		m_LabelInfo;	// 정보보기 버튼

	// 프로필(사진).
	public GameObject	m_UITextureProfileObj = null;
	public UITexture	m_UITextureProfile = null;

	public UIButton		m_BtnVisit;		// 버튼 방문하기.
	public UIButton		m_BtnRequest;	// 버튼 친구요청하기.

	/// <summary>
	/// Holds the id of the member most recently passed to SetInfo; the button handlers read m_Info
	/// instead.
	/// </summary>
	int					m_iCurAccountID = 0;
	PlayerDataManager.GameFriendInfo	m_Info = null;

	// 마지막 접속 텍스트.
	string	lastConnectStr = null;
	string	dayStr = null;
	string	hourStr = null;
	string	minStr = null;
	string	secStr = null;
	string	lastStr = null;

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelUserName );
		UIHelper.ResetUILabelContent( m_LabelGuildName );
		UIHelper.ResetUILabelContent( m_LabelLastSec );
		UIHelper.ResetUILabelContent( m_LabelReq );
		UIHelper.ResetUILabelContent( m_LabelInfo );
	}
	void OnDestroy()
	{
		m_LabelLastSec = null;
		m_LabelUserName = null;
		m_LabelGuildName = null;
		m_GuildMark = null;

		m_UITextureProfileObj = null;
		m_UITextureProfile = null;

		m_LabelReq = null;
		m_LabelInfo = null;
	}

	// Use this for initialization
	void Start()
	{
		// Button captions are written in Start, after Awake has cleared them.
		UIHelper.SetLabelContent( m_LabelReq, 938, false );
		UIHelper.SetLabelContent( m_LabelInfo, 938, true );
	}

	void SetInfo( PlayerDataManager.GameFriendInfo info )
	{
		// 프로필 직업, 이미지 숨겨둠.
		for( int i = 0; i < m_ObjJobT.Length; ++i )
		{
			// All job icons are hidden first, so at most one is shown after this call even when
			// the row is reused.
			m_ObjJobT[i].SetActive( false );
		}

		m_Info = info;

		// 프로필(이미지).
		if( GeneralDefine.m_bUseProfileImg  == true )
		{
			m_UITextureProfileObj.SetActive( true );

			// No default texture is set here. When the download is skipped or fails, the texture
			// keeps what it had before.
			if( ( info.m_ShowProfile == true ) && ( string.IsNullOrEmpty( info.m_ProfilePath ) == false ) )
			{
				StartCoroutine( LoadProfileImg() );
			}
		}
		else
		{
			m_UITextureProfileObj.SetActive( false );
		}

		m_iCurAccountID = info.m_Id;

		m_LabelUserName.text = info.m_Name;

		// bSelf decides both button visibility and where the job and guild data come from.
		bool bSelf = ( m_Info.m_Id == PlayerDataManager.GetAccountID() );

		// 그룹(채팅), PVP, 인피니티는 방문 기능이 없음.
		if( Application.loadedLevelName == "04_GameScene" )
		{
			m_BtnVisit.gameObject.SetActive( false );
			m_BtnRequest.gameObject.SetActive( false );
		}
		else if( Application.loadedLevelName == "05_InfinityTowerScene" )
		{
			m_BtnVisit.gameObject.SetActive( false );
			m_BtnRequest.gameObject.SetActive( false );
		}
		else if( Application.loadedLevelName == "06_PvPScene" )
		{
			m_BtnVisit.gameObject.SetActive( false );
			m_BtnRequest.gameObject.SetActive( false );
		}
		else
		{
			// In any scene other than the three above, the buttons show only for members other
			// than the local player.
			m_BtnVisit.gameObject.SetActive( !bSelf );
			m_BtnRequest.gameObject.SetActive( !bSelf );
		}



		//  local은 직업받아오자(로컬길드가없어)
		if( bSelf == true )
		{
			// Job icons appear only when profile images are enabled. For the local player the
			// index comes from the active job.
			if( GeneralDefine.m_bUseProfileImg  == true )
			{
				m_ObjJobT[ (int)PlayerDataManager.GetActiveJobT() ].SetActive( true );
			}

			// Without a joined guild, the label is cleared and the mark gets an empty name with
			// both layers at zero.
			if ( GuildManager.GetGuildState() == GuildManager.GuildState.JOIN )
			{
				m_LabelGuildName.text = GuildManager.GetGuildName();
				m_GuildMark.SetMark ( GuildManager.GetGuildName(), GuildManager.GetGuildEmblemLayer1(), GuildManager.GetGuildEmblemLayer2() );
			}
			else
			{
				m_LabelGuildName.text = string.Empty;
				m_GuildMark.SetMark ( string.Empty, 0, 0 );			
			}
		}
		else
		{
			// Other members use the guild name and emblem layers carried in their info.
			m_LabelGuildName.text = info.m_strGuildName;
			m_GuildMark.SetMark( info.m_strGuildName, info.m_EmblemLayer1, info.m_EmblemLayer2 );

			if( GeneralDefine.m_bUseProfileImg  == true )
			{
				m_ObjJobT[ (int)info.m_JobT ].SetActive( true );
			}
		}



		TextData	textData = null;

 		// These three rows are looked up again on every SetInfo call, since this class keeps no
 		// init flag.
 		textData = FileManager.findTextDataFromId( 174 );
 		lastConnectStr = textData.name;
 		dayStr = textData.desc;

 		textData = FileManager.findTextDataFromId( 175 );
 		hourStr = textData.name;
 		minStr = textData.desc;

 		textData = FileManager.findTextDataFromId( 176 );
 		secStr = textData.name;
 		lastStr = textData.desc;

		int iRemainDay = 0;
		int iRemainHour = 0;
		int iRemainMin = 0;
		int iRemainSec = 0;

		// Example: 0 days, 0 hours, 45 minutes and 10 seconds takes the minute branch and shows 45
		// with minStr and 10 with secStr.
		CommonHelper.ConvertDateTime( m_Info.m_LastConnectSec, ref iRemainDay, ref iRemainHour, ref iRemainMin, ref iRemainSec );

		if( iRemainDay > 0 )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}{3}{4}{5}{6}{7}{8}",
													lastConnectStr, " ", iRemainDay.ToString(), dayStr, " ", iRemainHour.ToString(), hourStr, " ", lastStr );
			m_LabelLastSec.text = GeneralDefine.m_SB.ToString();
		}
		else if( iRemainHour > 0 )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}{3}{4}{5}{6}{7}{8}",
													lastConnectStr, " ", iRemainHour.ToString(), hourStr, " ", iRemainMin.ToString(), minStr, " ", lastStr );
			m_LabelLastSec.text = GeneralDefine.m_SB.ToString();
		}
		else if( iRemainMin > 0 )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}{3}{4}{5}{6}{7}{8}",
													lastConnectStr, " ", iRemainMin.ToString(), minStr, " ", iRemainSec.ToString(), secStr, " ", lastStr );
			m_LabelLastSec.text = GeneralDefine.m_SB.ToString();
		}
		else
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}{3}{4}{5}",
													lastConnectStr, " ", iRemainSec.ToString(), secStr, " ", lastStr );
			m_LabelLastSec.text = GeneralDefine.m_SB.ToString();
		}
	}

	/// <summary>
	/// On error this only logs and leaves the current texture in place. The request is disposed in
	/// both cases.
	/// </summary>
	IEnumerator LoadProfileImg()
	{
		WWW www = new WWW( m_Info.m_ProfilePath );
		yield return www;

		if( string.IsNullOrEmpty( www.error ) )
		{
			m_UITextureProfile.mainTexture = www.texture;
		}
		else
		{
			SDebug.Log( "Image Load Error : " + www.error + ", path :" + m_Info.m_ProfilePath );
		}

		// 메모리 해제.
		www.Dispose();
		www = null;
	}


	// 방문하기.
	public void	PushVisitBtn()
	{
		// The target is found by scene object name. If found, it must carry a ChatGroupUI, which
		// receives the member's id, job and name.
		GameObject	obj = GameObject.Find( "05_Chat_Group" );

		if( obj != null )
		{
			obj.GetComponent<ChatGroupUI>().ShowMemberInfo( m_Info.m_Id, m_Info.m_JobT, m_Info.m_Name );
		}
	}

	// 친구요청하기.
	public void	PushRequestBtn()
	{
		List<PlayerDataManager.GameFriendInfo>	friendList = PlayerDataManager.GetGameFriendInfoList();

		// 해당 글로벌 레퍼런스 가져오기.
		GlobalRefData	globalRef = FileManager.findGlobalRefFromId( "GFMN" );

		// The limit is checked before duplicates, and duplicates are matched by name rather than
		// id.
		if( friendList.Count >= globalRef.Max )
		{
			UIHelper.PopupUI_SmallOk( 438, null );
		}
		else
		{
			for( int i = 0; i < friendList.Count; ++i )
			{
				if( friendList[i].m_Name == m_Info.m_Name )
				{
					UIHelper.PopupUI_SmallOk( 342, null );
					return;
				}
			}

			UIHelper.PopupUI_SmallSell( 194, FriendRequestOK, null, new object[]{ m_Info.m_Name } );
		}
	}

	public void FriendRequestOK()
	{
		// Confirming does nothing in local test mode. Otherwise an invite with the member's id and
		// name goes to the server.
		if( DebugForTestUI.IsLocalTest() == true )
		{
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_InviteFriend( m_Info.m_Id, m_Info.m_Name );
		}
	}
}

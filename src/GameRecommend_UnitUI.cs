/*
 * Fills one row of the incoming friend-request list from a PlayerDataManager.GameFriendInfo and
 * wires its accept, visit and delete buttons. SetInfo forces the one-time Init that caches the
 * last-connect words. It then sets the guild, the profile picture or job icon, the level and name,
 * the PvP rank and the time since last login. Accepting checks only the "GFMN" friend limit before
 * a confirmation popup calls AcceptOK, and deleting always confirms before calling FriendDeleteOK.
 * In local test mode both handlers message the parent set through SetParentObj; otherwise they
 * send accept or reject to the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameRecommend_UnitUI : MonoBehaviour {

	// 초기화 여부.
	bool		m_bInit = false;
	// 인포 정보.
	PlayerDataManager.GameFriendInfo		m_Info = null;
	// 감시자 오브젝트.
	GameObject	m_ParentObj = null;

	// 프로필(사진).
	public GameObject	m_UITextureProfileObj = null;
	public UITexture	m_UITextureProfile = null;
	// 프로필(직업).
	public GameObject	m_JobProfileParentObj = null;	// 부모 오브젝트.
	public GameObject[]	m_JobProfileObj = null;

	// 이름.
	public UILabel		m_LabelName = null;
	// 마지막 접속.
	public UILabel		m_LabelLastConnect = null;

	// 수락.
	public UILabel		m_LabelAcceptBtn = null;
	// 방문.
	public UILabel		m_LabelVisitBtn = null;
	// 삭제.
	public UILabel		m_LabelDeleteBtn = null;

	// PVPLv(스프라이트).
	public UISprite	m_SprPvpLv = null;
	// PVPLv(텍스트).
	public UILabel		m_LabelPvpLv = null;

	// 방문하기 버튼 오브젝트.
	public GameObject	m_VisitBtnObj = null;
	// 길드 명.
	public UILabel		m_LabelGuildName	= null;
	// 길드 마크.
	public GuildFriendMark		m_GuildMark = null;

	// 마지막 접속 텍스트.
	string	lastConnectStr = null;
	/// <summary>
	/// Init loads these words once, together with lastConnectStr, and SetInfo combines them with
	/// the counters from ConvertDateTime.
	/// </summary>
	string	dayStr = null;
	string	hourStr = null;
	string	minStr = null;
	string	secStr = null;
	string	lastStr = null;

	// Unit 구조체 정보 얻기.
	public PlayerDataManager.GameFriendInfo GetGameFriendInfo()
	{
		return( m_Info );
	}


	// 부모 게임오브젝트 알림.
	public void	SetParentObj( GameObject parent )
	{
		m_ParentObj = parent;
	}


	/// <summary>
	/// Empties all five button and info labels up front, so nothing stale shows before Init and
	/// SetInfo write their content.
	/// </summary>
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelName );
		UIHelper.ResetUILabelContent( m_LabelLastConnect );
		UIHelper.ResetUILabelContent( m_LabelAcceptBtn );
		UIHelper.ResetUILabelContent( m_LabelVisitBtn );
		UIHelper.ResetUILabelContent( m_LabelDeleteBtn );
		UIHelper.ResetUILabelContent( m_LabelPvpLv );
		UIHelper.ResetUILabelContent( m_LabelGuildName );
	}

	void OnDestroy()
	{
		m_Info = null;
		m_ParentObj = null;
		m_UITextureProfileObj = null;
		m_UITextureProfile = null;
		m_JobProfileParentObj = null;
		// The loop needs m_JobProfileObj to be assigned, since it reads the array's Length.
		for( int i = 0; i < m_JobProfileObj.Length; ++i )
		{
			m_JobProfileObj[i] = null;
		}
		m_JobProfileObj = null;
		m_LabelName = null;
		m_LabelLastConnect = null;
		m_LabelAcceptBtn = null;
		m_LabelVisitBtn = null;
		m_LabelDeleteBtn = null;
		m_SprPvpLv = null;
		m_LabelPvpLv = null;
		m_VisitBtnObj = null;
		m_LabelGuildName = null;
		m_GuildMark = null;
	}


	// 초기화.
	void	Init()
	{
		// Init is reached from both Start and SetInfo. The flag keeps the text lookups to a single
		// run, whichever comes first.
		if ( m_bInit == true )
			return;

		m_bInit = true;

		// 텍스트 설정.
		UIHelper.SetLabelContent( m_LabelAcceptBtn, 187 , false);
		UIHelper.SetLabelContent( m_LabelVisitBtn, 177 , false);
		UIHelper.SetLabelContent( m_LabelDeleteBtn, 177, true );

 		TextData	textData = null;

 		// Each of the three rows feeds two strings: name becomes one word and desc another.
 		textData = FileManager.findTextDataFromId( 174 );
 		lastConnectStr = textData.name;
 		dayStr = textData.desc;

 		textData = FileManager.findTextDataFromId( 175 );
 		hourStr = textData.name;
 		minStr = textData.desc;

 		textData = FileManager.findTextDataFromId( 176 );
 		secStr = textData.name;
 		lastStr = textData.desc;
	}
	
	// Use this for initialization
	void Start()
	{
		Init();
	}


	IEnumerator LoadProfileImg()
	{
		// This coroutine runs only when SetInfo found a non-empty path. On any download error the
		// default texture replaces the picture, and the request is disposed either way.
		WWW www = new WWW( m_Info.m_ProfilePath );
		yield return www;

		if( string.IsNullOrEmpty( www.error ) )
		{
			m_UITextureProfile.mainTexture = www.texture;
		}
		else
		{
			// 에러 시 디폴트 텍스쳐
			m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;

			SDebug.Log( "Image Load Error : " + www.error + ", path :" + m_Info.m_ProfilePath );
		}

		// 메모리 해제.
		www.Dispose();
		www = null;
	}


	// 정보 셋팅.
	public void	SetInfo( PlayerDataManager.GameFriendInfo info )
	{
		Init();

		m_Info = info;

		// 길드 셋팅.
		SetGuild( info.m_strGuildName, info.m_EmblemLayer1, info.m_EmblemLayer2 );

		// 프로필 이미지.
		if( GeneralDefine.m_bUseProfileImg == true )
		{
			m_UITextureProfileObj.SetActive( true );
			m_JobProfileParentObj.SetActive( false );

			// Both conditions must hold to fetch the picture. Otherwise the default texture is set
			// without waiting.
			if( ( m_Info.m_ShowProfile == true ) && ( string.IsNullOrEmpty( m_Info.m_ProfilePath ) == false ) )
			{
				StartCoroutine( LoadProfileImg() );
			}
			// 디폴트 이미지 설정.
			else
			{
				m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
			}
		}
		// 프로필 직업.
		else
		{
			m_UITextureProfileObj.SetActive( false );
			m_JobProfileParentObj.SetActive( true );

			// Only the icon whose index equals the job enum value stays active. An out-of-range
			// job leaves all three hidden.
			for( int i = 0; i < 3; ++i )
			{
				if( i == (int)info.m_JobT )
				{
					m_JobProfileObj[i].SetActive( true );
				}
				else
				{
					m_JobProfileObj[i].SetActive( false );
				}
			}
		}

		m_VisitBtnObj.SetActive( true );

		// 이름 셋팅.
		GeneralDefine.m_SB.Length = 0;
		// The shared builder is cleared before use and read right away, so it carries no text
		// between callers. Example: level 30 and name Hero gives "Lv.30 Hero".
		GeneralDefine.m_SB.AppendFormat( "Lv.{0} {1}", m_Info.m_Level, m_Info.m_Name );
		m_LabelName.text = GeneralDefine.m_SB.ToString();

		// PVP 셋팅.
		if( GeneralDefine.m_bShowPvPSprAndLabel == true )
		{
			PvpExpData PExp = FileManager.findPvpExpFromId( m_Info.m_PvpLevel );

			// A missing PvP row leaves the sprite and label as they were.
			if( PExp != null )
			{
				m_SprPvpLv.spriteName = PExp.SpriteName;

				UIHelper.SetContent( m_LabelPvpLv, PExp.NameID, false );
			}
		}
		else
		{
			m_SprPvpLv.gameObject.SetActive( false );
			m_LabelPvpLv.gameObject.SetActive( false );
		}

		int iRemainDay = 0;
		int iRemainHour = 0;
		int iRemainMin = 0;
		int iRemainSec = 0;

		// Example: 0 days, 3 hours and 20 minutes picks the hour branch and shows lastConnectStr,
		// " 3", hourStr, " 20", minStr, " ", lastStr.
		CommonHelper.ConvertDateTime( m_Info.m_LastConnectSec, ref iRemainDay, ref iRemainHour, ref iRemainMin, ref iRemainSec );

		if( iRemainDay > 0 )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}{3}{4}{5}{6}{7}{8}",
													lastConnectStr, " ", iRemainDay.ToString(), dayStr, " ", iRemainHour.ToString(), hourStr, " ", lastStr );
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if( iRemainHour > 0 )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}{3}{4}{5}{6}{7}{8}",
													lastConnectStr, " ", iRemainHour.ToString(), hourStr, " ", iRemainMin.ToString(), minStr, " ", lastStr );
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if( iRemainMin > 0 )
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}{3}{4}{5}{6}{7}{8}",
													lastConnectStr, " ", iRemainMin.ToString(), minStr, " ", iRemainSec.ToString(), secStr, " ", lastStr );
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else
		{
			// Only seconds remain here. A last-connect value of zero prints "0" with the seconds
			// word.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}{3}{4}{5}",
													lastConnectStr, " ", iRemainSec.ToString(), secStr, " ", lastStr );
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
	}

	// 길드 셋팅하기.
	void SetGuild( string strname, int Mark1, int Mark2 )
	{
		// The same guild name string feeds both the label and the emblem, so an empty name gives
		// an empty label and an empty mark.
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark( strname, Mark1, Mark2 );
	}


	// 수락.
	public void AcceptOK()
	{
		// 테스트 용일 경우에는 직접 삭제함.
		if( DebugForTestUI.IsLocalTest() == true )
		{
			// Local test mode skips the server and asks the parent to remove this row by id, so
			// m_ParentObj must already be set.
			m_ParentObj.SendMessage( "RecvDeleteGameRecommendUnit", m_Info.m_Id );
		}
		else
		{
			// Outside test mode only the id is sent, and the row stays until something else
			// removes it.
			HttpSendHelper.Instance.SendMsg_AcceptFriend( m_Info.m_Id );
		}
	}

	public void	PushAcceptBtn()
	{
		// 친구 리스트 정보 가져오기.
		List<PlayerDataManager.GameFriendInfo>	infoList = PlayerDataManager.GetGameFriendInfoList();

		// 해당 글로벌 레퍼런스 가져오기.
		GlobalRefData	globalRef = FileManager.findGlobalRefFromId( "GFMN" );

		// Only the friend count is compared with the "GFMN" limit. A count equal to Max blocks
		// accepting.
		if( infoList.Count >= globalRef.Max )
		{
			UIHelper.PopupUI_SmallOk( 198, null );
		}
		else
		{
			// AcceptOK runs only after the player confirms, and the requester's name fills the
			// popup text.
			UIHelper.PopupUI_SmallSell( 196, AcceptOK, null, new object[]{ m_Info.m_Name } );
		}
	}


	// 방문하기.
	public void PushVisitBtn()
	{
		// Job, id and name go to FriendUserInfo before the visit message. If the friend UI object
		// is missing, only that stored info changes.
		FriendUserInfo.SetInfo( m_Info.m_JobT, m_Info.m_Id, m_Info.m_Name );

		GameObject	obj = GameObject.Find( GeneralDefine.m_FriendUI_PrefabName );

		if( obj != null )
		{
			obj.SendMessage( "PushFriendVisit" );
		}
	}


	// 삭제.
	public void	FriendDeleteOK()
	{
		// 테스트 용일 경우에는 직접 삭제함.
		if( DebugForTestUI.IsLocalTest() == true )
		{
			// In local test mode deleting sends the same removal message as accepting, so the
			// parent handles both alike.
			m_ParentObj.SendMessage( "RecvDeleteGameRecommendUnit", m_Info.m_Id );
		}
		else
		{
			// Outside test mode a reject with the requester's id is sent instead.
			HttpSendHelper.Instance.SendMsg_RejectFriend( m_Info.m_Id );
		}
	}

	public void PushDeleteBtn()
	{
		// Deleting has no count or list check and always asks for confirmation first.
		UIHelper.PopupUI_SmallSell( 199, FriendDeleteOK, null, new object[]{ m_Info.m_Name } );
	}


	// Update is called once per frame
	void Update()
	{

	}
}

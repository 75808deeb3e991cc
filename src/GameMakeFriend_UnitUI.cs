/*
 * Fills one row of a friend-suggestion list from a PlayerDataManager.GameMakeFriendInfo and
 * handles the row's request and visit buttons. SetInfo is the entry point. It runs the one-time
 * Init, which caches the localized last-connect words. It then sets the guild, either a downloaded
 * profile picture or a job icon, the level and name line, the PvP rank and a last-connect phrase.
 * PushRequestBtn checks the local friend list and the "GFMN" limit before opening a confirmation
 * popup whose OK button calls FriendRequestOK. The parent passed to SetParentObj is messaged only
 * in local test mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameMakeFriend_UnitUI : MonoBehaviour {
	// 초기화 여부.
	bool		m_bInit = false;
	// 인포 정보.
	PlayerDataManager.GameMakeFriendInfo		m_Info = null;
	// 부모 오브젝트.
	GameObject	m_ParentObj = null;

	// 프로필(이미지).
	public GameObject	m_UITextureProfileObj = null;
	public UITexture	m_UITextureProfile = null;
	// 프로필(직업).
	public GameObject	m_JobProfileParentObj = null;	// 부모 오브젝트.
	public GameObject[]	m_JobProfileObj = null;

	// 이름.
	public UILabel		m_LabelName = null;
	// 마지막 접속.
	public UILabel		m_LabelLastConnect = null;

	// 등록 요청.
	public UILabel		m_LabelRequestBtn = null;
	// 방문.
	public UILabel		m_LabelVisitBtn = null;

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
	/// Init fills these five strings and lastConnectStr once, from the name and desc fields of
	/// three text rows. Every later SetInfo call reuses them.
	/// </summary>
	string	dayStr = null;
	string	hourStr = null;
	string	minStr = null;
	string	secStr = null;
	string	lastStr = null;

	// Unit 구조체 정보 얻기.
	public PlayerDataManager.GameMakeFriendInfo GetGameMakeFriendInfo()
	{
		return( m_Info );
	}


	// 부모 게임오브젝트 알림.
	public void	SetParentObj( GameObject parent )
	{
		m_ParentObj = parent;
	}

	/// <summary>
	/// Clears every label before any content is written, so a fresh row shows no leftover text
	/// until Init or SetInfo fills it.
	/// </summary>
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelName );
		UIHelper.ResetUILabelContent( m_LabelLastConnect );
		UIHelper.ResetUILabelContent( m_LabelRequestBtn );
		UIHelper.ResetUILabelContent( m_LabelVisitBtn );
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
		// This loop reads m_JobProfileObj.Length, so the array must still be assigned when the
		// object is destroyed.
		for( int i = 0; i < m_JobProfileObj.Length; ++i )
		{
			m_JobProfileObj[i] = null;
		}
		m_JobProfileObj = null;
		m_LabelName = null;
		m_LabelLastConnect = null;
		m_LabelRequestBtn = null;
		m_LabelVisitBtn = null;
		m_SprPvpLv = null;
		m_LabelPvpLv = null;
		m_VisitBtnObj = null;
		m_LabelGuildName = null;
		m_GuildMark = null;
	}


	// 초기화.
	void	Init()
	{
		// Both Start and SetInfo call Init, and this flag turns the second call into a no-op. That
		// lets SetInfo run before Start and still find the strings loaded.
		if ( m_bInit == true )
			return;

		m_bInit = true;

		// 텍스트 설정.
		UIHelper.SetLabelContent( m_LabelRequestBtn, 187, true );
		UIHelper.SetLabelContent( m_LabelVisitBtn, 177 , false);

 		TextData	textData = null;

 		// Each text row gives two words. Its name and desc fields are split across the prefix,
 		// unit and suffix strings that SetInfo assembles.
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
		// Repeated SetInfo calls start overlapping downloads that are not cancelled, so whichever
		// finishes last sets the texture. The error log reads m_Info again, so it shows the latest
		// info, not necessarily the one that started this request.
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
	public void	SetInfo( PlayerDataManager.GameMakeFriendInfo info )
	{
		Init();

		m_Info = info;

		// 길드 설정.
		SetGuild( info.m_strGuildName, info.m_EmblemLayer1, info.m_EmblemLayer2 );

		// 프로필(이미지)
		if( GeneralDefine.m_bUseProfileImg  == true )
		{
			m_UITextureProfileObj.SetActive( true );
			m_JobProfileParentObj.SetActive( false );

			// A download starts only when the info allows showing the picture and carries a
			// non-empty path. Otherwise the shared default texture is assigned at once.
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
		// 프로필(직업).
		else
		{
			m_UITextureProfileObj.SetActive( false );
			m_JobProfileParentObj.SetActive( true );

			// The loop always touches indices 0 to 2, so the array needs at least three entries.
			// If m_JobT casts to a value outside 0 to 2, every icon ends up hidden.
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

		// The visit button is re-enabled on every fill, whatever the info contains.
		m_VisitBtnObj.SetActive( true );

		// 이름 셋팅.
		GeneralDefine.m_SB.Length = 0;
		// GeneralDefine.m_SB is a shared StringBuilder. Setting Length to 0 first and calling
		// ToString right after keeps other text out of this label. Example: level 12 and name Hero
		// gives "Lv.12 Hero".
		GeneralDefine.m_SB.AppendFormat( "Lv.{0} {1}", m_Info.m_Level, m_Info.m_Name );
		m_LabelName.text = GeneralDefine.m_SB.ToString();

		// PVP 셋팅.
		if( GeneralDefine.m_bShowPvPSprAndLabel == true )
		{
			PvpExpData PExp = FileManager.findPvpExpFromId( m_Info.m_PvpLevel );

			// When no PvP row matches the level, the sprite and label keep whatever they showed
			// before.
			if( PExp != null )
			{
				m_SprPvpLv.spriteName = PExp.SpriteName;

				UIHelper.SetContent( m_LabelPvpLv, PExp.NameID, false );
			}
		}
		else
		{
			// Nothing in this class re-activates these two objects once they are hidden here.
			m_SprPvpLv.gameObject.SetActive( false );
			m_LabelPvpLv.gameObject.SetActive( false );
		}

		int iRemainDay = 0;
		int iRemainHour = 0;
		int iRemainMin = 0;
		int iRemainSec = 0;

		// ConvertDateTime splits the stored seconds into the four counters. The branches below
		// print the largest non-zero unit and the next smaller one.
		CommonHelper.ConvertDateTime( m_Info.m_LastConnectSec, ref iRemainDay, ref iRemainHour, ref iRemainMin, ref iRemainSec );

		// Example: 2 days and 5 hours builds lastConnectStr, " 2", dayStr, " 5", hourStr, " ",
		// lastStr. Minutes and seconds are dropped.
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
			// Reached when days, hours and minutes are all zero. That includes an input of 0,
			// which prints "0" followed by the seconds word.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}{3}{4}{5}",
													lastConnectStr, " ", iRemainSec.ToString(), secStr, " ", lastStr );
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
	}

	// 길드 셋팅하기.
	void SetGuild( string strname, int Mark1, int Mark2 )
	{
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark( strname, Mark1, Mark2 );
	}


	// 친구 요청.
	public void FriendRequestOK()
	{
		// In local test mode nothing is sent, and the parent is told to drop this row by id. This
		// requires SetParentObj to have been called first.
		if( DebugForTestUI.IsLocalTest() == true )
		{
			m_ParentObj.SendMessage( "RecvDeleteGameMakeFriendUnit", m_Info.m_Id );
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_InviteFriend( m_Info.m_Id, m_Info.m_Name );
		}
	}

	// 등록 요청 버튼 눌름.
	public void PushRequestBtn()
	{
		// 친구 리스트 정보 가져오기.
		List<PlayerDataManager.GameFriendInfo>	infoList = PlayerDataManager.GetGameFriendInfoList();

		// Ids are compared before the limit is checked, so an existing friend gets this popup even
		// when the list is already full.
		for( int i = 0; i < infoList.Count; ++i )
		{
			if( infoList[i].m_Id == m_Info.m_Id )
			{
				UIHelper.PopupUI_SmallOk( 5227, null );
				return;
			}
		}

		// 해당 글로벌 레퍼런스 가져오기.
		GlobalRefData	globalRef = FileManager.findGlobalRefFromId( "GFMN" );

		// Max comes from the "GFMN" global reference row. A count equal to Max already counts as
		// full.
		if( infoList.Count >= globalRef.Max )
		{
			UIHelper.PopupUI_SmallOk( 438, null );
		}
		else
		{
			// The name is passed as a format argument for the popup text. FriendRequestOK runs
			// only if the player confirms.
			UIHelper.PopupUI_SmallSell( 194, FriendRequestOK, null, new object[]{ m_Info.m_Name } );
		}
	}


	// 방문하기.
	public void PushVisitBtn()
	{
		// The target's job, id and name are stored before the visit message so the friend UI can
		// read them. If that object is not found, the info is still stored but nothing else
		// happens.
		FriendUserInfo.SetInfo( m_Info.m_JobT, m_Info.m_Id, m_Info.m_Name );

		// 방문하기.
		GameObject	obj = GameObject.Find( GeneralDefine.m_FriendUI_PrefabName );

		if( obj != null )
		{
			obj.SendMessage( "PushFriendVisit" );
		}
	}


	// Update is called once per frame
	void Update()
	{

	}
}

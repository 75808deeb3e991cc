/*
 * Keeps a screen-space card over a player hero and works like the NPC card. SetHero links card and
 * hero both ways, then fills the profile popup and the labels. LateUpdate tracks the hero's head
 * on screen and runs the hide and chat countdowns. The card adds a level label and a guild name
 * and mark, checks an option before showing emoticons, and closes the profile popup when hidden.
 */
using UnityEngine;

public class PlayerCard : _BaseObject
{
	public Popup_PlayerInfoUI m_PlayerInfo;					// 캐릭터 프로필 정보
	public GameObject m_RootObj;							// 애니메이션 적용할 플레이어 루트 오브젝트
	public UILabel m_NameLabel;								// 닉네임
	public UILabel m_LvLabel;								// Lv Label
	public GameObject m_ChatObj;							// Chat_Bubble
	public GuildFriendMark m_GuildMark;						// GuildMark
	public UILabel m_ChatLabel;								// Chat_Label
	public UILabel m_GuildNameLabel;						// GuildNameLabel
	public GameObject m_EmoticonObj;						// 이모티콘

	protected _BaseHero m_Hero;								// 위치를 따라가기 위한 아바타
	protected float m_HideTimer;							// 숨기기 지연을 위한 딜레이 타이머
	protected float m_ChatCoolTime;							// 채팅창 노출 시간


	void Awake()
	{
		UIHelper.ResetUILabelContent( m_NameLabel );
		UIHelper.ResetUILabelContent( m_LvLabel );
		UIHelper.ResetUILabelContent( m_ChatLabel );
		UIHelper.ResetUILabelContent( m_GuildNameLabel );
	}

	public override void Init( int uid )
	{
		base.Init( uid );
		
		// Clears the hero link, so UpdatePosition does nothing until SetHero runs, and stops any
		// chat countdown.
		m_Hero = null;
		m_ChatCoolTime = 0.0f;
	}

	public override void OnObjectDestroy( )
	{
		base.OnObjectDestroy( );

		m_NameLabel = null;
		m_LvLabel = null;
		m_ChatObj = null;
		m_GuildMark = null;
		m_ChatLabel = null;
		m_GuildNameLabel = null;
		m_EmoticonObj = null;

		m_Hero = null;
		m_HideTimer = 0.0f;
	}

	// *****************************************************************
	// Operations
	// *****************************************************************
	public void SetHero( _BaseHero hero )
	{
		// hero must not be null. The profile popup gets job, nickname, account id and guild name
		// before the labels are refreshed.
		m_Hero = hero;
		m_Hero.SetPlayerCard( this );
		m_PlayerInfo.SetInfo( m_Hero.GetJobT(), m_Hero.GetNickName(), m_Hero.GetAccountId(), m_Hero.GetGuildName() );
		RefreshInfo( );
	}

	public void SetEmoticon( int emoticonId )
	{
		// When the emoticon option is zero or less, nothing happens: no emoticon is shown and no
		// sound plays.
		if( OptionUI.GetEmoticon() > 0 )
		{
			m_EmoticonObj.SetActive( true );

			SocialEmoticon socialEmoticon = m_EmoticonObj.GetComponent< SocialEmoticon >( );

			if( socialEmoticon != null )
				socialEmoticon.SetEmoticon( emoticonId, false );

			SndManager.PlaySnd ( 156 );
		}
	}

	public void SetChat( string msg )
	{
		m_ChatObj.SetActive( true );
		m_ChatLabel.text = msg;

		// Each new message restarts the full display time. UpdateChatMsg hides the bubble once
		// that time runs out.
		m_ChatCoolTime = GeneralDefine.m_TownChatDispTimeMax;

		SndManager.PlaySnd ( 26 );
	}
	
	// *****************************************************************
	// Game Control
	// *****************************************************************
	public void Show( bool flag )
	{
		// Calls during the 0.8 second hide delay are ignored, so the card cannot reappear in the
		// middle of its out animation.
		if( m_HideTimer > 0.0f )
		{
			return;
		}
			
		if ( flag )
		{
			gameObject.SetActive ( true );

			m_EmoticonObj.SetActive( false );
			m_ChatObj.SetActive( false );

			m_RootObj.animation.Play( "Ani_UI_PlayerCard_In" );
			SndManager.PlaySnd ( 161 );
		}
		else
		{
			m_RootObj.animation.Play( "Ani_UI_PlayerCard_Out" );
			m_PlayerInfo.AllInfoHide();
			m_HideTimer = 0.8f;
		}
	}

	private void RefreshInfo( )
	{
		if( m_Hero == null )
		{
			return;
		}

		m_NameLabel.text = m_Hero.GetNickName();
		m_GuildNameLabel.text = m_Hero.GetGuildName();

		// The level text is "Lv" followed by the number, so 25 gives "Lv25".
		int level = m_Hero.GetGrowth( EnumDefine.GrowthT.Min );
		m_LvLabel.text = "Lv" + level.ToString();

		// The guild mark shows only when the guild name label is not empty. Otherwise it is turned
		// off, so no mark stays visible.
		if ( m_GuildNameLabel.text.Length > 0)
		{
			m_GuildMark.gameObject.SetActive(true);
			m_GuildMark.SetMark(m_Hero.GetGuildName(), m_Hero.GetMarkBack(), m_Hero.GetMarkFront());
		}
		else
		{
			m_GuildMark.gameObject.SetActive(false);
		}
	}
	
	// *****************************************************************
	// LateUpdate
	// *****************************************************************
	void LateUpdate( )
	{
		UpdatePosition( Time.deltaTime );

		if( m_HideTimer > 0.0f )
		{
			UpdateHide( Time.deltaTime );
		}

		if( m_ChatCoolTime > 0.0f )
		{
			UpdateChatMsg( Time.deltaTime );
		}
	}

	private void UpdateHide( float delta )
	{
		m_HideTimer -= delta;
		if( m_HideTimer <= 0.0f )
		{
			// The timer is zeroed before the object deactivates. An inactive object gets no
			// LateUpdate, so this is its last tick.
			m_HideTimer = 0.0f;
			m_EmoticonObj.SetActive( false );
			gameObject.SetActive ( false );
		}
	}

	private void UpdateChatMsg( float delta )
	{
		m_ChatCoolTime -= delta;
		if( m_ChatCoolTime <= 0.0f )
		{
			m_ChatCoolTime = 0.0f;
			m_ChatObj.SetActive( false );
		}
	}

	private void UpdatePosition( float delta )
	{
		if( m_Hero == null )
		{
			return;
		}

		Vector3 screenPos = Vector3.zero;
		Vector3 v3PosSrc = Vector3.zero;

		v3PosSrc = Camera.main.WorldToScreenPoint( m_Hero.m_HeadDummy.transform.position );
			
		// z <= 0 means the head is behind the camera. Negating x and y keeps the card from
		// appearing at the mirrored point.
		if( v3PosSrc.z <= 0.0f )
		{
			v3PosSrc.x *= -1.0f;
			v3PosSrc.y *= -1.0f;
		}

		screenPos = Vector3.zero;

		// The adjust mode scales x by default width over screen width and y by default height over
		// screen height. Otherwise both axes use the height ratio, so 720 / 1080 maps pixel (540,
		// 270) to (360, 180).
		if( GeneralDefine.m_bNeedScreenAdjust )
		{
			float fScaleX = (float)GeneralDefine.m_UIDefaultW / (float)Screen.width;
			float fScaleY = (float)GeneralDefine.m_UIDefaultH / (float)Screen.height;

			screenPos.x = v3PosSrc.x * fScaleX;
			screenPos.y = v3PosSrc.y * fScaleY;
		}
		else
		{
			float fScale = (float)GeneralDefine.m_UIDefaultH/(float)Screen.height;

			screenPos.x = v3PosSrc.x * fScale;
			screenPos.y = v3PosSrc.y * fScale;
		}

		gameObject.transform.localPosition = screenPos;
	}
}

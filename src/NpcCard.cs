/*
 * Keeps a screen-space name card over an NPC monster. SetNpcMon links the card and the monster
 * both ways and fills the labels. Each LateUpdate moves the card to the monster's projected head
 * position and counts down the hide and chat timers. Show(false) plays the out animation and
 * starts a 0.8 second delay, after which the card deactivates itself.
 */
using UnityEngine;

public class NpcCard : _BaseObject
{
	public GameObject m_RootObj;							// 애니메이션 적용할 몬스터 루트 오브젝트
	public UILabel m_NameLabel;								// 몬스터 spr_name
	public UILabel m_JobLabel;								// spr_job_mon, Mon_Job_Label
	public GameObject m_ChatObj;							// 대화창 번들
	public UILabel m_ChatLabel;								// 대화 표시하는 라벨
	public GameObject m_EmoticonObj;						// 이모티콘

	protected Npc001_Monster m_NpcMon;						// 위치를 따라가기 위한 아바타
	/// <summary>
	/// While this is above zero, Show does nothing. LateUpdate counts it down and deactivates the
	/// card when it reaches zero.
	/// </summary>
	protected float m_HideTimer;							// 숨기기 지연을 위한 딜레이 타이머
	protected float m_ChatCoolTime;							// 채팅창 노출 시간

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_NameLabel );
		UIHelper.ResetUILabelContent( m_JobLabel );
		UIHelper.ResetUILabelContent( m_ChatLabel );
	}

	/// <summary>
	/// Drops the monster link, so UpdatePosition returns early until SetNpcMon runs again, and
	/// stops any running chat countdown.
	/// </summary>
	public override void Init( int uid )
	{
		base.Init( uid );
		
		m_NpcMon = null;
		m_ChatCoolTime = 0.0f;
	}

	public override void OnObjectDestroy( )
	{
		base.OnObjectDestroy( );

		m_NameLabel = null;
		m_ChatObj = null;
		m_ChatLabel = null;
		m_EmoticonObj = null;

		m_NpcMon = null;
		m_HideTimer = 0.0f;
	}

	// *****************************************************************
	// Operations
	// *****************************************************************
	public void SetNpcMon( Npc001_Monster npcMon )
	{
		// npcMon must not be null because it is dereferenced at once. The monster keeps a
		// reference back to this card, then the labels are filled.
		m_NpcMon = npcMon;
		m_NpcMon.SetNpcCard( this );
		RefreshInfo( );
	}

	public void SetEmoticon( int emoticonId )
	{
		m_EmoticonObj.SetActive( true );

		StoryEmoticon storyEmoticon = m_EmoticonObj.GetComponent< StoryEmoticon >( );

		if( storyEmoticon != null )
			storyEmoticon.SetEmoticonDefault( emoticonId, true );

		SndManager.PlaySnd ( 156 );
	}

	public void SetChat( string msg )
	{
		m_ChatObj.SetActive( true );
		m_ChatLabel.text = msg;

		m_ChatCoolTime = GeneralDefine.m_TownChatDispTimeMax;

		SndManager.PlaySnd ( 26 );
	}
	
	// *****************************************************************
	// Game Control
	// *****************************************************************
	public void Show( bool flag )
	{
		// Every call during the hide delay is ignored, including Show(true), so the card cannot
		// reappear in the middle of its out animation.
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
			SndManager.PlaySnd( 161 );

			SetEmoticon( 3 );
		}
		else
		{
			m_RootObj.animation.Play( "Ani_UI_PlayerCard_Out" );
			m_HideTimer = 0.8f;
		}
	}

	private void RefreshInfo( )
	{
		if( m_NpcMon == null )
		{
			return;
		}

		// Two monster ids take their name and job text from fixed text entries. Any other id sets
		// only the name, so the job label keeps its earlier content.
		if( m_NpcMon.GetId( ) == 10000 )
		{
			TextData textData = FileManager.findTextDataFromId( 40000 );

			if( textData != null )
			{
				m_NameLabel.text = textData.name;
				m_JobLabel.text = textData.desc;
			}
		}
		else if( m_NpcMon.GetId( ) == 10002 )
		{
			TextData textData = FileManager.findTextDataFromId( 40003 );

			if( textData != null )
			{
				m_NameLabel.text = textData.name;
				m_JobLabel.text = textData.desc;
			}
		}
		else
		{
			m_NameLabel.text = m_NpcMon.GetDspName( );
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
		if( m_NpcMon == null )
		{
			return;
		}

		Vector3 screenPos = Vector3.zero;
		Vector3 v3PosSrc = Vector3.zero;

		v3PosSrc = Camera.main.WorldToScreenPoint( m_NpcMon.m_HeadDummy.transform.position );
			
		// A head behind the camera gives z <= 0. Negating x and y keeps the card from being drawn
		// at the mirrored point.
		if( v3PosSrc.z <= 0.0f )
		{
			v3PosSrc.x *= -1.0f;
			v3PosSrc.y *= -1.0f;
		}

		screenPos = Vector3.zero;

		// Converts pixels to UI units. For example, with m_UIDefaultH 720 on a 1440-pixel screen
		// the scale is 0.5, so a head at (800, 600) places the card at (400, 300).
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

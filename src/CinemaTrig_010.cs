/*
 * Plays a short boss cutscene as a state machine, with one story dialogue and three on-screen
 * notices, then clears the stage or restores the lobby. Init registers the states, adds the camera
 * clips and enters m_InitState. OnAction either starts at Start or skips straight to the
 * stage-clear path. Every state except Cinema3 advances on m_StateTimer; Cinema3 waits for
 * OnEndStoryMode. m_BossMonster is spawned in Cinema1 and returned in End_Enter.
 */
using UnityEngine;

public class CinemaTrig_010 : _BaseCinemaTrig {
	
	public enum eState
	{
		Sleep,
		
		Start,
		
		Cinema1,
		Cinema2,
		Cinema3,
		Cinema4,
		Cinema5,
		Cinema6,
		
		End,
	}
	
	public eState m_InitState;
	public GameObject[] m_ActionTriggers;
	/// <summary>
	/// Only index 0 is read, as the boss spawn point and facing.
	/// </summary>
	public GameObject[] m_RefPositions;
	public AnimationClip[] m_CamAnimations;
	
	/// <summary>
	/// Assigned in Cinema1_Enter and used through End, so later states depend on Cinema1 having
	/// run.
	/// </summary>
	protected _BaseMonster m_BossMonster;
	
	public override GameObject[] GetActionTrigObj() { return m_ActionTriggers; }
	
	public override void Init()
	{
		base.Init();
		
		RegistState( (int)eState.Start, Start_Enter, Start_Update, null );
		
		RegistState( (int)eState.Cinema1, Cinema1_Enter, Cinema1_Update, null );
		RegistState( (int)eState.Cinema2, Cinema2_Enter, Cinema2_Update, null );
		RegistState( (int)eState.Cinema3, Cinema3_Enter, Cinema3_Update, null );
		RegistState( (int)eState.Cinema4, Cinema4_Enter, Cinema4_Update, null );
		RegistState( (int)eState.Cinema5, Cinema5_Enter, Cinema5_Update, null );
		RegistState( (int)eState.Cinema6, Cinema6_Enter, Cinema6_Update, null );
		
		RegistState( (int)eState.End, End_Enter, End_Update, null );
		
		m_BossMonster = null;
		
		// A clip is added to the main camera only when no clip of that name is loaded yet, so
		// shared clips are not added twice.
		for( int i=0; i<m_CamAnimations.Length; ++i )
		{
			if( Camera.main.animation.GetClip( m_CamAnimations[i].name ) == null )
				Camera.main.animation.AddClip( m_CamAnimations[i], m_CamAnimations[i].name );	
		}
		
		ChangeState( (int)m_InitState );	
	}
	
	public override void OnAction()
	{
		bool bStart = false;
		
		// Plays always in the lobby, otherwise only for an uncleared stage in started single play
		// in PveSingle mode.
		if( PlayHelper.IsLobbyScene() == true )
		{
			bStart = true;
		}
		else
		{
			int iStageId = PlayerDataManager.GetStageID();
			EnumDefine.GameModeT eGameMode = PlayerDataManager.GetGameModeT();
			if (!CommonHelper.IsClearStage(iStageId))
			{
				bStart = true;
			}

			if( PlayHelper.IsStartSinglePlay() == false || eGameMode != EnumDefine.GameModeT.PveSingle )
				bStart = false;
		}
		
		if( bStart == true )
		{
			ChangeState( (int)eState.Start );
		}
		else
		{
			// 연출재생 안함
			SndManager.PlayBGM(37);
			
			PlayHelper.StageClear();
			gameObject.SetActive(false);
			return;
		}
	}
	
	/// <summary>
	/// Registered by name in Cinema3_Enter; the end of the dialogue leads straight to Cinema4.
	/// </summary>
	public void OnEndStoryMode()
	{
		ChangeState( (int)eState.Cinema4 );
	}
	
	public void Start_Enter( StateParam param )
	{
		PlayHelper.PrepareCinemaScene();
	}
	
	public void Start_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 0.1f )
		{
			ChangeState( (int)eState.Cinema1 );
		}
	}
	
	public void Cinema1_Enter( StateParam param )
	{		
		// Only the lobby heroes are hidden; in a stage, other units stay active.
		if( PlayHelper.IsLobbyScene() == true )
		{
			EtcStageManager.GetLobbyScene().SendMessage( "ShowHeros", false );
		}
		
		Vector3 vPos = m_RefPositions[0].transform.position;
		Vector3 vDir = m_RefPositions[0].transform.localRotation * Vector3.forward;
		
		m_BossMonster = PlayHelper.SpawnCinemaMon( 1074, vPos, vDir );
		m_BossMonster.PlayAni( "CutScene5", 0, true, 1 );
		
		SndManager.PlaySnd( 71, m_BossMonster.gameObject );
		
		if( m_MyHero != null )
			m_MyHero.gameObject.SetActive(false);
		
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_5_20_5" );
	}
	
	public void Cinema1_Update( float delta )
	{
		// Collision movement is switched off again on every update while the hero is hidden.
		if( m_MyHero != null )
		{
			if( m_MyHero.IsCollisionMove() )
				m_MyHero.SetCollisionMove(false);
		}
		
		m_StateTimer += delta;
		
		if( m_StateTimer >= 3.5f )
		{
			ChangeState( (int)eState.Cinema2 );
		}
	}
	
	public void Cinema2_Enter( StateParam param )
	{
		UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM2, 10000, 3 );
	}
	
	public void Cinema2_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 5 )
		{
			ChangeState( (int)eState.Cinema3 );
		}
	}
	
	public void Cinema3_Enter( StateParam param )
	{
		StoryModeManager.Load( 164, StoryModeUI.ePostActionType.None, 0, true );
		StoryModeManager.SetEndHandler( gameObject, "OnEndStoryMode" );
		
		SndManager.PlayBGM(149);
	}
	
	/// <summary>
	/// Left only through OnEndStoryMode when the dialogue ends.
	/// </summary>
	public void Cinema3_Update( float delta )
	{
	}
	
	public void Cinema4_Enter( StateParam param )
	{
		UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM2, 10001, 3 );
		
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_5_20_6" );
		
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_HandHeld_001" );
	}
	
	public void Cinema4_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 5 )
		{
			ChangeState( (int)eState.Cinema5 );
		}
	}
	
	public void Cinema5_Enter( StateParam param )
	{
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_5_20_7" );
		
		UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM2, 10002, 3 );
		
		m_BossMonster.PlayAni( "CutScene1", 0, true, 2 );
		SndManager.PlaySnd( 24, m_BossMonster.gameObject );
		
		FxManager.PlayStoryEff2D( 0 );	
	}
	
	public void Cinema5_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 3 )
		{
			ChangeState( (int)eState.Cinema6 );
		}
	}
	
	public void Cinema6_Enter( StateParam param )
	{
		m_BossMonster.PlayAni( "CutScene2", 0.2f, false, 1 );
	}
	
	public void Cinema6_Update( float delta )
	{
		m_StateTimer += delta;
		
		// End is reached only from here, after 7 s of CutScene2.
		if( m_StateTimer >= 7 )
		{
			ChangeState( (int)eState.End );
		}
	}
	
	public void End_Enter( StateParam param )
	{
		if( m_MyHero != null )
			m_MyHero.gameObject.SetActive(true);
		
		PlayHelper.EndCinemaScene();
		
		// In the lobby the boss is returned through the UI object manager and the screen
		// background is faded; in a stage it is returned with its grade.
		if( PlayHelper.IsLobbyScene() == true )
		{
			TweenHelper.PlayAlpha( EtcStageManager.GetLobbyScene().m_ScreenBG, true, 0, 0, 1 );
			ObjectManagerInUI.PayBackMon( m_BossMonster.GetId(), m_BossMonster.gameObject, false );
		}
		else
		{
			ObjectManager.PayBackMon( m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade() );
		}
	}
	
	public void End_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 0.5f )
		{
			gameObject.SetActive(false);
			
			// In the lobby, the heroes hidden in Cinema1 are shown again and the cinema zone is
			// disabled. In a stage the background music switches and the stage is cleared,
			// matching OnAction's skip path.
			if( PlayHelper.IsLobbyScene() == true )
			{
				EtcStageManager.GetLobbyScene().SendMessage( "ShowHeros", true );
				
				TweenHelper.PlayAlpha( EtcStageManager.GetLobbyScene().m_ScreenBG, true, 1, 1, 0 );
				EtcStageManager.DisableCurCinemaZone();
			}
			else
			{
				SndManager.PlayBGM(37);
				
				PlayHelper.StageClear();
			}
		}
	}
}

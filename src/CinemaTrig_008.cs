/*
 * Plays a scripted boss cutscene as a state machine, then clears the stage or restores the lobby
 * when the cutscene is skipped or finished. Init registers enter and update handlers for the
 * states from Start to End, loads the camera clips and enters m_InitState. OnAction then either
 * starts at Start or takes the skip path. Timed states advance on m_StateTimer, while Cinema3,
 * Cinema5 and Cinema11 open a story dialogue and wait for its end handler to jump ahead.
 * m_BossMonster is spawned in Cinema1 and returned in End, and m_ThunderCnt drives the repeated
 * Cinema9 strikes.
 */
using UnityEngine;

public class CinemaTrig_008 : _BaseCinemaTrig {
	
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
		Cinema7,
		Cinema8,
		Cinema9,
		Cinema10,
		Cinema11,
		
		End,
	}

	/// <summary>
	/// State entered at the end of Init; Init registers no handlers for Sleep.
	/// </summary>
	public eState m_InitState;
	public GameObject[] m_ActionTriggers;
	/// <summary>
	/// Index 0 is the boss spawn point and a strike spot, and 1 and 2 are strike spots. Cinema10
	/// strikes at every entry, so at least three entries are needed.
	/// </summary>
	public GameObject[] m_RefPositions;
	public AnimationClip[] m_CamAnimations;
	
	/// <summary>
	/// Assigned only by Cinema1_Enter and used by later states and End, so those states depend on
	/// Cinema1 having run first.
	/// </summary>
	protected _BaseMonster m_BossMonster;
	
	/// <summary>
	/// Counts Cinema9 entries. Start_Enter zeroes it, and Cinema9 moves on once it reaches 5.
	/// </summary>
	protected int m_ThunderCnt;
	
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
		RegistState( (int)eState.Cinema7, Cinema7_Enter, Cinema7_Update, null );
		RegistState( (int)eState.Cinema8, Cinema8_Enter, Cinema8_Update, null );
		RegistState( (int)eState.Cinema9, Cinema9_Enter, Cinema9_Update, null );
		RegistState( (int)eState.Cinema10, Cinema10_Enter, Cinema10_Update, null );
		RegistState( (int)eState.Cinema11, Cinema11_Enter, Cinema11_Update, null );
		
		RegistState( (int)eState.End, End_Enter, End_Update, null );

		m_BossMonster = null;

		// Adds each clip to the main camera's Animation under its own name, skipping names already
		// present so that shared clips are not added twice.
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
		
		// In the lobby the cutscene always plays. In a stage it plays only when the stage is not
		// yet cleared, single play has started and the mode is PveSingle. For example, replaying a
		// cleared stage leaves bStart false and takes the skip path.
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
			
			// The skip path finishes the same way as End_Update's stage branch, then deactivates
			// this trigger.
			PlayHelper.StageClear();
			gameObject.SetActive(false);
			return;
		}
	}

	/// <summary>
	/// These handlers are registered by method name through SetEndHandler, so renaming one means
	/// changing the matching string too.
	/// </summary>
	public void OnEndStoryMode_1()
	{
		ChangeState( (int)eState.Cinema4 );
	}
	
	public void OnEndStoryMode_2()
	{
		ChangeState( (int)eState.Cinema6 );
	}
	
	public void OnEndStoryMode_3()
	{
		ChangeState( (int)eState.End );
	}
	
	public void Start_Enter( StateParam param )
	{
		PlayHelper.PrepareCinemaScene();
		
		m_ThunderCnt = 0;
	}
	
	public void Start_Update( float delta )
	{
		m_StateTimer += delta;
		
		// Short delay before the first shot; with a delta of 0.04 s the sum reaches 0.12 on the
		// third update and moves on.
		if( m_StateTimer >= 0.1f )
		{
			ChangeState( (int)eState.Cinema1 );
		}
	}
	
	public void Cinema1_Enter( StateParam param )
	{
		Vector3 vPos = m_RefPositions[0].transform.position;
		// Facing is the reference's local rotation applied to forward, not its world rotation.
		Vector3 vDir = m_RefPositions[0].transform.localRotation * Vector3.forward;
		
		m_BossMonster = PlayHelper.SpawnCinemaMon( 1103, vPos, vDir );	
		m_BossMonster.PlayAni( "CutScene2", 0, true, 1 );
		
		if( m_MyHero != null )
			m_MyHero.gameObject.SetActive(false);
		
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_4_15_4" );
	}
	
	public void Cinema1_Update( float delta )
	{
		// Rechecked on every update rather than once, which keeps the hidden hero's collision
		// movement off for this whole shot.
		if( m_MyHero != null )
		{
			if( m_MyHero.IsCollisionMove() )
				m_MyHero.SetCollisionMove(false);
		}
		
		m_StateTimer += delta;
		
		if( m_StateTimer >= 2.5f )
		{
			ChangeState( (int)eState.Cinema2 );
		}
	}
	
	public void Cinema2_Enter( StateParam param )
	{
		m_BossMonster.PlayAni( "CutScene3", 0.2f, false, 1 );
	}
	
	public void Cinema2_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 2 )
		{
			ChangeState( (int)eState.Cinema3 );
		}
	}
	
	public void Cinema3_Enter( StateParam param )
	{
		StoryModeManager.Load( 121, StoryModeUI.ePostActionType.None, 0, true );
		StoryModeManager.SetEndHandler( gameObject, "OnEndStoryMode_1" );
		
		SndManager.PlayBGM(149);
	}
	
	/// <summary>
	/// No timer: this state is left only when the dialogue ends and OnEndStoryMode_1 switches to
	/// Cinema4.
	/// </summary>
	public void Cinema3_Update( float delta )
	{
	}
	
	public void Cinema4_Enter( StateParam param )
	{
		SndManager.PlaySnd( 71, gameObject );
		m_BossMonster.PlayAni( "CutScene5", 0.2f, false, 1 );
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_4_15_5" );
	}
	
	public void Cinema4_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 3.5f )
		{
			ChangeState( (int)eState.Cinema5 );
		}
	}
	
	public void Cinema5_Enter( StateParam param )
	{
		m_BossMonster.PlayAni( "Idle", 0.2f, false, 1 );
		
		StoryModeManager.Load( 122, StoryModeUI.ePostActionType.None, 0, true );
		StoryModeManager.SetEndHandler( gameObject, "OnEndStoryMode_2" );
	}
	
	/// <summary>
	/// Waits for OnEndStoryMode_2 to move on to Cinema6.
	/// </summary>
	public void Cinema5_Update( float delta )
	{
	}
	
	public void Cinema6_Enter( StateParam param )
	{
		SndManager.StopBGM();
	}
	
	public void Cinema6_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 1 )
		{
			ChangeState( (int)eState.Cinema7 );
		}
	}
	
	public void Cinema7_Enter( StateParam param )
	{		
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
		
		FxManager.PlayStoryEff( 53, m_RefPositions[1].transform.position, 0 );
		
		SndManager.PlaySnd( 70, gameObject );
	}
	
	public void Cinema7_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 0.5f )
		{
			ChangeState( (int)eState.Cinema8 );
		}
	}
	
	public void Cinema8_Enter( StateParam param )
	{
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
		
		FxManager.PlayStoryEff( 53, m_RefPositions[2].transform.position, 0 );
		
		SndManager.PlaySnd( 70, gameObject );
		SndManager.PlaySnd( 71, gameObject );
		
		m_BossMonster.PlayAni( "CutScene2", 0, true, 1 );
	}
	
	public void Cinema8_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 0.5f )
		{
			ChangeState( (int)eState.Cinema9 );
		}
	}
	
	public void Cinema9_Enter( StateParam param )
	{
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
		
		FxManager.PlayStoryEff( 53, m_RefPositions[0].transform.position, 0 );
		
		SndManager.PlaySnd( 70, gameObject );
		
		// Each entry counts one strike at the spawn point.
		++m_ThunderCnt;
	}

	public void Cinema9_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 0.2f )
		{
			// Cinema9 re-enters itself until five strikes are counted. Start_Enter's zero gives
			// counts 1 through 5, and the check after the fifth entry sends it to Cinema10.
			if( m_ThunderCnt >= 5 )
			{
				ChangeState( (int)eState.Cinema10 );
			}
			else
			{
				ChangeState( (int)eState.Cinema9 );
			}
		}
	}
	
	public void Cinema10_Enter( StateParam param )
	{
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
		
		SndManager.PlaySnd( 70, gameObject );
	
		// The final strike plays the effect at every reference position at once.
		for( int i=0; i<m_RefPositions.Length; ++i )
			FxManager.PlayStoryEff( 53, m_RefPositions[i].transform.position, 0 );
	
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_4_15_6" );
	}
	
	public void Cinema10_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 5 )
		{
			ChangeState( (int)eState.Cinema11 );
		}
	}
	
	public void Cinema11_Enter( StateParam param )
	{
		StoryModeManager.Load( 123, StoryModeUI.ePostActionType.None, 0, false );
		StoryModeManager.SetEndHandler( gameObject, "OnEndStoryMode_3" );
	}
	
	/// <summary>
	/// Waits for OnEndStoryMode_3 to move to End.
	/// </summary>
	public void Cinema11_Update( float delta )
	{
	}
	
	public void End_Enter( StateParam param )
	{
		// Shows the hero hidden in Cinema1 again before the cinema scene is closed.
		if( m_MyHero != null )
			m_MyHero.gameObject.SetActive(true);

		PlayHelper.EndCinemaScene();
		
		// The boss goes back through the manager matching where it plays: the UI object manager in
		// the lobby, otherwise the stage object manager along with its grade.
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
		
		// After half a second this trigger is deactivated. In the lobby the screen background is
		// faded and the cinema zone disabled; in a stage the stage is cleared.
		if( m_StateTimer >= 0.5f )
		{
			gameObject.SetActive(false);

			if( PlayHelper.IsLobbyScene() == true )
			{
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

/*
 * Runs a boss cutscene as a state machine that hides the hero and other units, plays two story
 * dialogues around a set of camera shots, then hands off to the linked action triggers. Init
 * registers the states, adds the camera clips and enters m_InitState. OnAction either starts at
 * Start or skips straight to the hand-off. Cinema1 and Cinema7 wait for a dialogue's end handler,
 * the others advance on m_StateTimer, and End returns the spawned boss and restores what Cinema1
 * hid.
 */
using UnityEngine;

public class CinemaTrig_009 : _BaseCinemaTrig {
	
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
		
		End,
	}
	
	public eState m_InitState;
	/// <summary>
	/// Objects sent OnAction when the cutscene ends or is skipped, so the next linked trigger runs
	/// either way.
	/// </summary>
	public GameObject[] m_ActionTriggers;
	public GameObject[] m_RefPositions;
	public AnimationClip[] m_CamAnimations;
	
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
		RegistState( (int)eState.Cinema7, Cinema7_Enter, Cinema7_Update, null );
		
		RegistState( (int)eState.End, End_Enter, End_Update, null );
		
		m_BossMonster = null;
		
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
			// Skipping here forwards OnAction to every linked trigger and then only deactivates
			// this one, without clearing the stage.
			for( int i=0; i<m_ActionTriggers.Length; ++i )
				m_ActionTriggers[i].SendMessage("OnAction");
			
			gameObject.SetActive(false);
			return;
		}
	}
	
	/// <summary>
	/// Registered by name in Cinema1_Enter and Cinema7_Enter. The dialogue ending is what moves
	/// Cinema1 to Cinema2 and Cinema7 to End.
	/// </summary>
	public void OnEndStoryMode_1()
	{
		ChangeState( (int)eState.Cinema2 );
	}
	
	public void OnEndStoryMode_2()
	{
		ChangeState( (int)eState.End );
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
		if( m_MyHero != null )
			m_MyHero.gameObject.SetActive(false);
		
		// In a stage every object in ObjectManager.m_ObjMonsters is deactivated, and End_Update
		// reactivates the whole list. In the lobby the lobby heroes are hidden instead.
		if( PlayHelper.IsLobbyScene() == false )
		{
			for( int i=0; i<ObjectManager.m_ObjMonsters.Count; ++i )
				ObjectManager.m_ObjMonsters[i].SetActive( false );
		}
		else
		{
			EtcStageManager.GetLobbyScene().SendMessage( "ShowHeros", false );
		}
		
		Vector3 vPos = m_RefPositions[0].transform.position;
		Vector3 vDir = m_RefPositions[0].transform.localRotation * Vector3.forward;
		
		m_BossMonster = PlayHelper.SpawnCinemaMon( 1074, vPos, vDir );
		m_BossMonster.PlayAni( "CutScene1", 0, true, 1 );
		
		StoryModeManager.Load( 162, StoryModeUI.ePostActionType.None, 0, false );
		StoryModeManager.SetEndHandler( gameObject, "OnEndStoryMode_1" );
	}
	
	/// <summary>
	/// No timer here: the state lasts until the dialogue loaded in Cinema1_Enter ends.
	/// </summary>
	public void Cinema1_Update( float delta )
	{
		if( m_MyHero != null )
		{
			if( m_MyHero.IsCollisionMove() )
				m_MyHero.SetCollisionMove(false);
		}
	}
	
	public void Cinema2_Enter( StateParam param )
	{		
		m_BossMonster.PlayAni( "CutScene2", 0, true, 1 );
		
		FxManager.PlayStoryEff2D( 0 );
		
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_5_20_1" );
	}
	
	public void Cinema2_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 7 )
		{
			ChangeState( (int)eState.Cinema3 );
		}
	}
	
	public void Cinema3_Enter( StateParam param )
	{		
		FxManager.PlayStoryEff2D( 0 );
		
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_5_20_2" );
	}
	
	public void Cinema3_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 8 )
		{
			ChangeState( (int)eState.Cinema4 );
		}
	}
	
	public void Cinema4_Enter( StateParam param )
	{
		// Stops the boss model's Animation directly, holding its pose during the 2 s before
		// Cinema5 plays CutScene3.
		m_BossMonster.m_FBX.animation.Stop();
		
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_5_20_3" );
	}
	
	public void Cinema4_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 2 )
		{
			ChangeState( (int)eState.Cinema5 );
		}
	}
	
	public void Cinema5_Enter( StateParam param )
	{
		FxManager.PlayHeroSkillEff();
		SndManager.PlaySnd( 71, m_BossMonster.gameObject );
		
		SndManager.PlaySnd( 24, m_BossMonster.gameObject );
		m_BossMonster.PlayAni( "CutScene3", 0.2f, false, 1 );
	
		ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_5_20_4" );
	}
	
	public void Cinema5_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 1 )
		{
			ChangeState( (int)eState.Cinema6 );
		}
	}
	
	public void Cinema6_Enter( StateParam param )
	{
		m_BossMonster.PlayAni( "Idle", 0.2f, false, 1 );
	}
	
	public void Cinema6_Update( float delta )
	{
		m_StateTimer += delta;
		
		if( m_StateTimer >= 2 )
		{
			ChangeState( (int)eState.Cinema7 );
		}
	}
	
	public void Cinema7_Enter( StateParam param )
	{
		StoryModeManager.Load( 163, StoryModeUI.ePostActionType.None, 0, false );
		StoryModeManager.SetEndHandler( gameObject, "OnEndStoryMode_2" );
	}
	
	public void Cinema7_Update( float delta )
	{
	}
	
	public void End_Enter( StateParam param )
	{
		if( m_MyHero != null )
			m_MyHero.gameObject.SetActive(true);
		
		PlayHelper.EndCinemaScene();
		
		// In a stage the boss is returned here with its grade. In the lobby it is returned later,
		// in End_Update, after the heroes are shown again.
		if( PlayHelper.IsLobbyScene() == false )
		{
			ObjectManager.PayBackMon( m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade() );
			
			SndManager.PlayBGM(55);
		}
	}
	
	public void End_Update( float delta )
	{
		m_StateTimer += delta;
		
		// Accumulated time must reach 0.05 s before the hand-off; for example, two updates of 0.03
		// s give 0.06.
		if( m_StateTimer >= 0.05f )
		{
			// Linked triggers are started before this one deactivates itself.
			for( int i=0; i<m_ActionTriggers.Length; ++i )
				m_ActionTriggers[i].SendMessage("OnAction");
			
			gameObject.SetActive(false);

			if( PlayHelper.IsLobbyScene() == true )
			{
				EtcStageManager.GetLobbyScene().SendMessage( "ShowHeros", true );
				
				TweenHelper.PlayAlpha( EtcStageManager.GetLobbyScene().m_ScreenBG, true, 0.5f, 1, 0 );
				
				ObjectManagerInUI.PayBackMon( m_BossMonster.GetId(), m_BossMonster.gameObject, false );
				EtcStageManager.DisableCurCinemaZone();
			}
			else
			{
				for( int i=0; i<ObjectManager.m_ObjMonsters.Count; ++i )
					ObjectManager.m_ObjMonsters[i].SetActive( true );
			}
		}
	}
}

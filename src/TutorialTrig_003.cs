/*
 * Runs a timed cutscene as a state machine built on _BaseTrig. Init registers an enter and an
 * update handler for every eState and enters m_InitState. Each update handler adds the frame delta
 * to m_StateTimer and calls ChangeState once its fixed threshold is passed. The normal path goes
 * Start, Intro1 to Intro9, Text1 to Text3, Intro10 to Intro13, Text4, Text5 and End, driving
 * camera animations, effects, sounds, notices and Time.timeScale on the hero and on the first
 * entry of ObjectManager.m_Monsters. The skip button jumps straight to End through OnSkip, and
 * End_Update deactivates the trigger and loads the next scene.
 */
using UnityEngine;

public class TutorialTrig_003 : _BaseTrig {
    public enum eState {
        Start     = 0,

        Intro1,   
        Intro2,   
        Intro3,   
        Intro4,   
        Intro5,   
        Intro6,   
        Intro7,   
        Intro8,   
        Intro9,   

        Text1,
        Text2,
        Text3,

        Intro10,  
        Intro11,  
        Intro12,  
        Intro13,  

        Text4,
        Text5,
        Text6,

        End
    }

    // public
    public eState    m_InitState;

    /// <summary>
    /// Cached in Intro1_Update from the first entry of ObjectManager.m_Monsters. Init clears it, so
    /// the caching runs again after a re-Init.
    /// </summary>
    protected _BaseMonster m_BossMonster;
    /// <summary>
    /// OnSkip sets this before entering End and Start_Enter resets it. End_Enter reads it to choose
    /// between the skip path and the normal path.
    /// </summary>
    protected bool         m_bSkip;
    // private

    // --------------------------
    public override bool    IsPreOrderTrig()
    {
        return true;
    }
    
    // --------------------------
    public override void    Init()
    {
        // base.Init clears the state table first, so the RegistState calls below do not throw on
        // duplicate keys if Init runs more than once.
        base.Init();

        RegistState((int)eState.Start     ,Start_Enter   , Start_Update   , null);

        RegistState((int)eState.Intro1    ,Intro1_Enter  , Intro1_Update  , null);
        RegistState((int)eState.Intro2    ,Intro2_Enter  , Intro2_Update  , null);
        RegistState((int)eState.Intro3    ,Intro3_Enter  , Intro3_Update  , null);
        RegistState((int)eState.Intro4    ,Intro4_Enter  , Intro4_Update  , null);
        RegistState((int)eState.Intro5    ,Intro5_Enter  , Intro5_Update  , null);
        RegistState((int)eState.Intro6    ,Intro6_Enter  , Intro6_Update  , null);
        RegistState((int)eState.Intro7    ,Intro7_Enter  , Intro7_Update  , null);
        RegistState((int)eState.Intro8    ,Intro8_Enter  , Intro8_Update  , null);
        RegistState((int)eState.Intro9    ,Intro9_Enter  , Intro9_Update  , null);

        RegistState((int)eState.Text1     ,Text1_Enter   , Text1_Update   , null);
        RegistState((int)eState.Text2     ,Text2_Enter   , Text2_Update   , null);
        RegistState((int)eState.Text3     ,Text3_Enter   , Text3_Update   , null);

        RegistState((int)eState.Intro10   ,Intro10_Enter , Intro10_Update , null);
        RegistState((int)eState.Intro11   ,Intro11_Enter , Intro11_Update , null);
        RegistState((int)eState.Intro12   ,Intro12_Enter , Intro12_Update , null);
        RegistState((int)eState.Intro13   ,Intro13_Enter , Intro13_Update , null);

        RegistState((int)eState.Text4     ,Text4_Enter   , Text4_Update   , null);
        RegistState((int)eState.Text5     ,Text5_Enter   , Text5_Update   , null);
        RegistState((int)eState.Text6     ,Text6_Enter   , Text6_Update   , null);

        RegistState((int)eState.End       ,End_Enter     , End_Update     , null);

        m_BossMonster = null;

        // The enter handler of the initial state runs here, inside Init. When m_InitState is
        // Start, the enum's zero value, Start_Enter touches no hero field; this matters because
        // m_MyHero is cached only later, by _BaseTrig.Update.
        ChangeState( (int)m_InitState );
    }
    
    // --------------------------
    public override void    OnAction()
    {
        
    }
    
    // --------------------------
    public void             OnSkip()
    {
        // The flag must be set before ChangeState, because End_Enter runs inside that call and
        // reads it. Pressing skip while already in End re-enters End and restarts its timer.
        m_bSkip = true;
        ChangeState( (int)eState.End );
    }

    // -------------------------------------------
    // State

    public void             Start_Enter(StateParam param)
    {
        PlayHelper.GetGameScene().m_PlayerNameUI.SetActive( false );

        PlayHelper.GetGameScene().m_ScreenBG.SetActive( true );
        // The screen background is turned on before its alpha tween starts. Intro9, Intro11,
        // Intro12 and Intro13 repeat this pair with other float arguments, and Intro11 and Intro13
        // swap the order of the last two.
        TweenHelper.PlayAlpha( PlayHelper.GetGameScene().m_ScreenBG, true, 0.5f,1f,0f, null, string.Empty, 0f );

        SndManager.StopBGM();

        // Clears any skip left over from an earlier run, since End_Enter reads this flag.
        m_bSkip = false;
    }
    public void             Start_Update(float delta)
    {
        m_StateTimer += delta;

        // The threshold is zero, so the first update after Start is entered moves on to Intro1,
        // and Start lasts a single frame.
        if( m_StateTimer >= 0f )
        {
            ChangeState( (int)eState.Intro1);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro1_Enter(StateParam param)
    {
		// SendMessage calls the named method on every component of the main camera object and
		// passes the animation name as its argument. A misspelt method name is not caught at
		// compile time.
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_HandHeld_001" );

        FxManager.PlayHeroSkillEff();
        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_006" );

        UIHelper.SetActiveControlPad( false );
        UIHelper.SetActiveGameTopUIs( false );
        GuideMonPosUI.SetHideMonGuidePos( true );

        // The hero's AI controller is put to sleep with SetAwake(false) only when auto-play is on.
        if ( UIManager.IsActiveAutoPlay() )
        {
            PlayHelper.GetMyHeroAiCtrl().SetAwake( false );
        }

        // The skip button calls back OnSkip on this game object by name, so renaming OnSkip breaks
        // skipping.
        UIManager.ShowCinemaSkipBtn( gameObject, "OnSkip" );
    }
    public void             Intro1_Update(float delta)
    {
        // The boss is set up on the first frame the monster list is non-empty, and the null check
        // makes this happen once. While the list stays empty, the check is retried every frame of
        // Intro1's 3 seconds.
        if( m_BossMonster == null &&  ObjectManager.m_Monsters.Count > 0  )
        {
            m_BossMonster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();
            m_BossMonster.SetActiveHpBar( false );
           
            m_BossMonster.ChangeState( (int)_BaseMonster.eState.Idle );
            m_BossMonster.GetCtrl().SetAwake( false );
            // Intro2_Enter reactivates this object through m_Monsters[0], so the boss must still
            // sit at index 0 at that point.
            m_BossMonster.gameObject.SetActive( false );
            m_BossMonster.SetCollisionMove( false );
            // The boss must carry a CapsuleCollider, because the result of GetComponent is used
            // without a null check.
            var capsuleCollider = m_BossMonster.GetComponent<CapsuleCollider>();
            capsuleCollider.enabled = false;
        }

        // This runs every frame of Intro1, so the hero's collision movement stays off for the
        // whole state, not just at entry.
        if( m_MyHero.IsCollisionMove() )
        {
            m_MyHero.SetCollisionMove( false );
        }

        m_MyHero.SetOutLineShader( false );

        m_StateTimer += delta;

        if( m_StateTimer >= 3f )
        {
            ChangeState( (int)eState.Intro2);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro2_Enter(StateParam param)
    {
        SndManager.PlayBGM(55);

        // Brings back the boss hidden in Intro1 and points the camera chase at it. Indexing
        // m_Monsters[0] throws if no monster appeared during Intro1.
        ObjectManager.m_Monsters[0].gameObject.SetActive( true );
        PlayHelper.SetCameraChaseTarget( ObjectManager.m_Monsters[0],false );


        _BaseMonster monster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();
        monster.ChangeState( (int)_BaseMonster.eState.Spawn );

        m_MyHero.EnableBlinkEyes();
        // The hero stays hidden for Intro2's 1 second and is shown again in Intro3_Enter.
        m_MyHero.gameObject.SetActive( false );

        FxManager.PlayHeroSkillEff();
        FxManager.PlayFlashEff();
        ObjectManager.m_MainCamObj.SendMessage( "StopShakeAni" );
        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_007" );
    }
    public void             Intro2_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 1f )
        {
            ChangeState( (int)eState.Intro3);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro3_Enter(StateParam param)
    {
        m_MyHero.gameObject.SetActive( true );


        _BaseMonster monster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();
        monster.ChangeState( (int)_BaseMonster.eState.Spawn );

        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_008" );
    }
    public void             Intro3_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 0.5f )
        {
            ChangeState( (int)eState.Intro4);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro4_Enter(StateParam param)
    {
        // Time.deltaTime is scaled by Time.timeScale, so at 0.2 m_StateTimer also advances five
        // times slower.
        Time.timeScale = 0.2f; 

        FxManager.PlayHeroSkillEff();
        m_MyHero.ChangeState( (int)_BaseHero.eState.Skill );
    }
    public void             Intro4_Update(float delta)
    {
        m_StateTimer += delta;

        // After 0.2 scaled seconds (1 real second at scale 0.2), normal speed returns, and the
        // timeScale < 1 test makes the reset run once. Intro4 therefore lasts 1 scaled second,
        // about 1 + 0.8 = 1.8 real seconds.
        if( m_StateTimer >= 0.2f && Time.timeScale < 1f )
        {
            Time.timeScale = 1f; 
        }


        if( m_StateTimer >= 1f )
        {
            ChangeState( (int)eState.Intro5);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro5_Enter(StateParam param)
    {
        FxManager.PlayHeroSkillEff();
        m_MyHero.ChangeState( (int)_BaseHero.eState.Skill );

        ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_009" );

        _BaseMonster monster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();
        monster.PlayAni( "CutScene1" );
    }
    public void             Intro5_Update(float delta)
    {
        m_StateTimer += delta;

        // Intro5 holds 0.2 seconds at normal speed before the second slow motion in Intro6.
        if( m_StateTimer >= 0.2f)
        {
            ChangeState( (int)eState.Intro6);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro6_Enter(StateParam param)
    {
        Time.timeScale = 0.2f;   
    }
    public void             Intro6_Update(float delta)
    {
        m_StateTimer += delta;

        // As in Intro4, this block runs once, after 0.2 scaled seconds (1 real second). It
        // restores speed and only then shows notice 10017 with sound 118. The remaining 1.3
        // seconds of the 1.5-second state run at normal speed, and the 3-second notice outlasts
        // the state.
        if( m_StateTimer >= 0.2f && Time.timeScale < 1f )
        {
            Time.timeScale = 1f; 
            UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10017, 3f );
            SndManager.PlaySnd(118);
        }

        if( m_StateTimer >= 1.5f )
        {
            ChangeState( (int)eState.Intro7);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro7_Enter(StateParam param)
    {
        FxManager.PlayAttackedEff();
        // Both sounds are given the monster object, unlike the plain PlaySnd(id) calls that go
        // with the notices.
        SndManager.PlaySnd( 27, ObjectManager.m_Monsters[0] );
        SndManager.PlaySnd( 71, ObjectManager.m_Monsters[0] );

        ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
    }
    public void             Intro7_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 1.5f )
        {
            ChangeState( (int)eState.Intro8);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro8_Enter(StateParam param)
    {
        _BaseMonster monster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();
        monster.PlayAni( "Idle", 0.2f, false );

        m_MyHero.PlayAni( "CutScene4" );

        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_010" );

        // Each notice here is paired with its own PlaySnd id. This state lasts 5 seconds, 2 longer
        // than the 3-second notice.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10018, 3f );
        SndManager.PlaySnd(119);
    }
    public void             Intro8_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 5f )
        {
            ChangeState( (int)eState.Intro9);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro9_Enter(StateParam param)
    {
        PlayHelper.GetGameScene().m_ScreenBG.SetActive( true );
        TweenHelper.PlayAlpha( PlayHelper.GetGameScene().m_ScreenBG, true, 1f,1f,0f, null, string.Empty, 0f );

        // Moves the hero 6 units along world z from wherever it stands. Intro12 instead sets z to
        // a fixed value.
        Vector3 pos = m_MyHero.transform.position;
        pos.z += 6f;
        m_MyHero.transform.position = pos;

        m_MyHero.ChangeState( (int)_BaseHero.eState.Idle );

        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_011" );
    }
    public void             Intro9_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 1f )
        {
            ChangeState( (int)eState.Text1);
            return;
        }
    }

    // -------------------------------------------
    public void             Text1_Enter(StateParam param)
    {
        // The Text states outlast their notices: Text1 shows 10019 for 3 seconds and waits 4,
        // Text2 shows 3 and waits 6, and Text3 shows 4 and waits 7. This leaves a gap after each
        // notice before the next state.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10019, 3f );
        SndManager.PlaySnd(120);
    }
    public void             Text1_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 4f )
        {
            ChangeState( (int)eState.Text2);
            return;
        }
    }

    // -------------------------------------------
    public void             Text2_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10020, 3f );
        SndManager.PlaySnd(121);
    }
    public void             Text2_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 6f )
        {
            ChangeState( (int)eState.Text3);
            return;
        }
    }

    // -------------------------------------------
    public void             Text3_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10021, 4f );
        SndManager.PlaySnd(122);
    }
    public void             Text3_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 7f )
        {
            ChangeState( (int)eState.Intro10);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro10_Enter(StateParam param)
    {
        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_012" );

        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10022, 3f );
        SndManager.PlaySnd(123);
        // Sound 24 is tied to the hero object, while the notice sound before it is not.
        SndManager.PlaySnd( 24, m_MyHero.gameObject );
    }
    public void             Intro10_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 3f )
        {
            ChangeState( (int)eState.Intro11);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro11_Enter(StateParam param)
    {
        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_013" );

        // Orders the hero to move from its current position to the boss's current position, with
        // the hero's name as both name arguments. The target is read once, at entry.
        SendObjMsgHelper.SendMsg_MoveTo( m_MyHero.GetName(), 
                                         m_MyHero.GetName(), 
                                         m_MyHero.transform.position,
                                         ObjectManager.m_Monsters[0].transform.position );

        PlayHelper.GetGameScene().m_ScreenBG.SetActive( true );
        TweenHelper.PlayAlpha( PlayHelper.GetGameScene().m_ScreenBG, true, 1f, 0f,1f, null, string.Empty, 0f );
    }
    public void             Intro11_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 1f )
        {
            ChangeState( (int)eState.Intro12);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro12_Enter(StateParam param)
    {
        Vector3 pos = m_MyHero.transform.position;
        // Sets z to the absolute value 41.5 rather than an offset, so the hero lands at the same
        // depth however far the Intro11 move order got.
        pos.z = 41.5f;
        m_MyHero.transform.position = pos;

        m_MyHero.ChangeState( (int)_BaseHero.eState.Idle );

        PlayHelper.GetGameScene().m_ScreenBG.SetActive( true );
        TweenHelper.PlayAlpha( PlayHelper.GetGameScene().m_ScreenBG, true, 0.2f,1f,0f, null, string.Empty, 0f );

        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_014" );

        m_MyHero.PlayAni( "CutScene5" );

        _BaseMonster monster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();
        // The boss enters DeadAward here and again in Intro13_Update, just before it is handed to
        // ObjectManager.PayBackMon.
        monster.ChangeState( (int)_BaseMonster.eState.DeadAward );

        // This notice lasts only 0.3 seconds, shorter than the 0.5-second state.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10023, 0.3f );
        SndManager.PlaySnd(124);
        SndManager.PlaySnd( 27, ObjectManager.m_Monsters[0] );
    }
    public void             Intro12_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 0.5f )
        {
            ChangeState( (int)eState.Intro13);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro13_Enter(StateParam param)
    {
        // At scale 0.1, the 0.3-second threshold in Intro13_Update takes about 3 real seconds.
        Time.timeScale = 0.1f; 

        FxManager.PlayHeroSkillEff();

        PlayHelper.GetGameScene().m_ScreenBG.SetActive( true );
        TweenHelper.PlayAlpha( PlayHelper.GetGameScene().m_ScreenBG, true, 0.3f, 0f,1f, null, string.Empty, 0f );
    }
    public void             Intro13_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 0.3f )
        {
  
            // m_Monsters[0] must carry a Warrior008_Monster component, or the next line throws.
            // The component is read before PayBackMon so that its id, object and grade can be
            // passed in.
            Warrior008_Monster monster = ObjectManager.m_Monsters[0].GetComponent<Warrior008_Monster>();
            monster.ChangeState( (int)_BaseMonster.eState.DeadAward );
            ObjectManager.PayBackMon( monster.GetId(), monster.gameObject, monster.GetGrade() );

            // Normal speed is restored before leaving Intro13. Text4 and Text5 do not touch
            // timeScale, so without this they would run at 0.1 until End_Enter resets it.
            Time.timeScale = 1f; 
            ChangeState( (int)eState.Text4);
            return;
        }
    }

    // -------------------------------------------
    public void             Text4_Enter(StateParam param)
    {
        // These are center notices: 10026 shows for 8 seconds in a 9-second state, then Text5
        // shows 10027 for 5 seconds in a 6-second state and goes straight to End.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.CENTER, 10026, 8f );
        SndManager.PlaySnd(125);
    }
    public void             Text4_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 9f )
        {
            ChangeState( (int)eState.Text5);
            return;
        }
    }

    // -------------------------------------------
    public void             Text5_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.CENTER, 10027, 5f );
        SndManager.PlaySnd(126);
    }
    public void             Text5_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 6f )
        {
            ChangeState( (int)eState.End);
            return;
        }
    }

    // -------------------------------------------
    public void             Text6_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.CENTER, 10028, 7f );
        SndManager.PlaySnd(180);
    }
    public void             Text6_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 9f )
        {
            ChangeState( (int)eState.End);
            return;
        }
    }

    // -------------------------------------------
    public void             End_Enter(StateParam param)
    {
        // Skip can land during Intro4, Intro6 or Intro13 while timeScale is 0.2 or 0.1.
        // Time.timeScale is global, so without this reset End's wait and everything after it would
        // stay slowed.
        Time.timeScale = 1f;

        if( m_bSkip )
        {
            // The 2D story effect plays only on the skip path.
            FxManager.PlayStoryEff2D( 4, 0f ); 
        }
        else
        {
            m_StateTimer = 2f;
        }
    }
    public void             End_Update(float delta)
    {
        m_StateTimer += delta;

        // After 1.5 seconds in End, the trigger deactivates its own object, so Unity stops calling
        // Update and this block runs once.
        if( m_StateTimer >= 1.5f )
        {
            gameObject.SetActive( false );

            // On a first login, the tutorial-end analytics events fire and character select is
            // loaded with process Min. Otherwise the lobby scene is loaded.
            if( PlayerDataManager.GetFirstLogin() )
            {
                Kochava.FireEvent( "End Tutorial", string.Empty );
                TapjoyHelper.TrackEvent_Qualavio("End Tutorial");
                PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.ENDTUTORIAL );
                TapjoyHelper.SetUserCohortStageClear( TapjoyHelper.StageClearT.TUTORIAL_END );
                
                CharacterSelectScene.ReserveProcess( CharacterSelectScene.eProcess.Min );
                ResetScene.LoadLevel( "09_CharacterSelectScene", false ); 
            }
            else
            {
                ResetScene.LoadLevel( "03_LobbyScene", true ); 
            }

            PlayerDataManager.SetGameModeT( EnumDefine.GameModeT.Min );
        }
    }
}

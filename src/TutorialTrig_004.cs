/*
 * Plays a shorter timed tutorial sequence on the same _BaseTrig state machine, where each update
 * handler accumulates m_StateTimer and moves on at a fixed threshold. The states run Start,
 * Intro1, Text1, Intro2 to Intro5, Text2 and Text3. Along the way it wakes the hero, sends
 * OnAction to m_MonClearCheckTrig, freezes every current monster, then gives each a random MS
 * value and sends it toward the hero. It also tweens the screen background's alpha. Text3_Update
 * ends the sequence by deactivating the trigger and loading the lobby scene; there is no End state
 * or skip path.
 */
using UnityEngine;

public class TutorialTrig_004 : _BaseTrig {
    public enum eState {
        Start     = 0,

        Intro1,   
        Text1,
        Intro2,  
        Intro3,   
        Intro4,   
        Intro5,  
 
        Text2,
        Text3,

    }
    // public
    public eState    m_InitState;

    /// <summary>
    /// The components of this object receive an OnAction message in Intro2_Enter. It must be
    /// assigned, because it is used without a null check.
    /// </summary>
    public GameObject       m_MonClearCheckTrig;
    // private

    // --------------------------
    public override bool    IsPreOrderTrig()
    {
        return true;
    }
    
    // --------------------------
    public override void    Init()
    {
        base.Init();

        RegistState((int)eState.Start     ,Start_Enter   , Start_Update   , null);

        RegistState((int)eState.Intro1    ,Intro1_Enter  , Intro1_Update  , null);
        RegistState((int)eState.Text1     ,Text1_Enter   , Text1_Update   , null);
        RegistState((int)eState.Intro2    ,Intro2_Enter  , Intro2_Update  , null);
        RegistState((int)eState.Intro3    ,Intro3_Enter  , Intro3_Update  , null);
        RegistState((int)eState.Intro4    ,Intro4_Enter  , Intro4_Update  , null);
        RegistState((int)eState.Intro5    ,Intro5_Enter  , Intro5_Update  , null);

        RegistState((int)eState.Text2     ,Text2_Enter   , Text2_Update   , null);
        RegistState((int)eState.Text3     ,Text3_Enter   , Text3_Update   , null);

        // Start_Enter runs here during Init and touches no hero field. The hero is first used in
        // Intro1_Enter, which is entered from an update, after _BaseTrig.Update has cached
        // m_MyHero outside the lobby.
        ChangeState( (int)m_InitState );
    }
    
    // --------------------------
    public override void    OnAction()
    {
        
    }

    // -------------------------------------------
    // State

    public void             Start_Enter(StateParam param)
    {
        FxManager.PlayFlashEff();
        SndManager.PlaySnd( 35 );
        SndManager.StopBGM();
    }
    public void             Start_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 0.1f )
        {
            ChangeState( (int)eState.Intro1);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro1_Enter(StateParam param)
    {
        m_MyHero.SetCollisionMove( false );
        SndManager.PlayBGM(86);
        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_003" );

        // Changes state through ObjectManager.m_MyHeroScript rather than the cached m_MyHero used
        // two lines above.
        ObjectManager.m_MyHeroScript.ChangeState( (int)_BaseHero.eState.Awake ); 

        UIHelper.SetActiveControlPad( false );
        UIHelper.SetActiveGameTopUIs( false );
        GuideMonPosUI.SetHideMonGuidePos( true );

        if ( UIManager.IsActiveAutoPlay() )
        {
            PlayHelper.GetMyHeroAiCtrl().SetAwake( false );
        }
    }
    public void             Intro1_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 5f )
        {
            ChangeState( (int)eState.Text1);
            return;
        }
    }

    // -------------------------------------------
    public void             Text1_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10024, 5f );
    }
    public void             Text1_Update(float delta)
    {
        m_StateTimer += delta;

        // Text1 shows notice 10024 for 5 seconds but holds for 10, so 5 seconds pass with no
        // notice before Intro2.
        if( m_StateTimer >= 10f )
        {
            ChangeState( (int)eState.Intro2);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro2_Enter(StateParam param)
    {
        ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_Cinema_015" );
        m_MyHero.PlayAni("CutScene2", 0f, true );

        // SendMessage calls OnAction on every component of that object that defines it.
        m_MonClearCheckTrig.SendMessage( "OnAction" );

        ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );

        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10025, 5f );
    }
    public void             Intro2_Update(float delta)
    {
        m_StateTimer += delta;

        // Intro2 lasts only 0.1 seconds, so its 5-second notice carries on through the following
        // states.
        if( m_StateTimer >= 0.1f )
        {
            ChangeState( (int)eState.Intro3);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro3_Enter(StateParam param)
    {
        // Only the monsters present at entry are frozen: hp bar off, Idle state, AI asleep.
        // Monsters added later are left untouched.
        for ( int ii = 0; ii < ObjectManager.m_Monsters.Count; ++ii )
        {
            _BaseMonster monster = ObjectManager.m_Monsters[ii].GetComponent<_BaseMonster>();
            monster.SetActiveHpBar( false );
            monster.ChangeState( (int)_BaseMonster.eState.Idle );
            monster.GetCtrl().SetAwake( false );
        }
    }
    public void             Intro3_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 3f )
        {
            ChangeState( (int)eState.Intro4);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro4_Enter(StateParam param)
    {
        for ( int ii = 0; ii < ObjectManager.m_Monsters.Count; ++ii )
        {
            _BaseMonster monster = ObjectManager.m_Monsters[ii].GetComponent<_BaseMonster>();
            // Each monster gets its own random MS base value between 0.8 and 2
            // (UnityEngine.Random.Range for floats includes both ends). It also gets a move order
            // toward the hero's position as it stands at entry.
            monster.SetStatusBase( EnumDefine.BaseStatT.MS, UnityEngine.Random.Range(0.8f,2f) );
            SendObjMsgHelper.SendMsg_MoveTo( monster.GetName(), monster.GetName(), monster.transform.position, m_MyHero.transform.position );
        }
    }
    public void             Intro4_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 0.5f )
        {
            ChangeState( (int)eState.Intro5);
            return;
        }
    }

    // -------------------------------------------
    public void             Intro5_Enter(StateParam param)
    {
        PlayHelper.GetGameScene().m_ScreenBG.SetActive( true );
        TweenHelper.PlayAlpha( PlayHelper.GetGameScene().m_ScreenBG, true, 3f, 0f,1f, null, string.Empty, 0f );
    }
    public void             Intro5_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 8f )
        {
            ChangeState( (int)eState.Text2);
            return;
        }
    }
    // -------------------------------------------
    public void             Text2_Enter(StateParam param)
    {
        // Text2 and Text3 each show a 5-second center notice in a 7-second state.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.CENTER, 10026, 5f );

    }
    public void             Text2_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 7f )
        {
            ChangeState( (int)eState.Text3);
            return;
        }
    }
    // -------------------------------------------
    public void             Text3_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.CENTER, 10027, 5f );
    }
    public void             Text3_Update(float delta)
    {
        m_StateTimer += delta;

        if( m_StateTimer >= 7f )
        {
            // Deactivating the object stops further Update calls before the lobby is loaded, so
            // this runs once.
            gameObject.SetActive( false );
            ResetScene.LoadLevel( "03_LobbyScene", true ); 
            return;
        }
    }
}

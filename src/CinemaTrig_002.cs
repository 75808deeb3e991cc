/*
 * Plays a scripted boss cutscene as a timed state machine. OnAction decides whether to run it.
 * Each CinemaN state does its work on entry, and its update adds frame time to m_StateTimer and
 * moves on once a fixed threshold is reached. The flow is Start, Cinema1 and Cinema2; then Cinema3
 * loads a story sequence and waits until StoryModeManager calls OnEndStoryMode, which resumes at
 * Cinema4 and runs through Cinema7 to End. m_BossMonster is spawned in Cinema1 and used by later
 * states until End hands it back, so those states must not run before Cinema1. Outside the lobby
 * the run ends with BGM 37 and PlayHelper.StageClear, the same result as skipping the cutscene.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
/**
 * @file    CinemaTrig_002.cs
 * @brief   시네마틱 이벤트 2
 * @date    2014-04-08
 */
//-----------------------------------------------------------------------------


public class CinemaTrig_002 : _BaseCinemaTrig
{
    /// <summary>
    /// State ids are cast to int for RegistState and ChangeState, and the declaration order sets
    /// the numbers: Sleep is 0, Start 1 and End 9. Inserting a member shifts every later id.
    /// </summary>
    public enum eState
    {
        Sleep = 0,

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

    /// <summary>
    /// State entered at the end of Init, set per instance. Sleep has no handlers registered here,
    /// so the trigger stays idle until OnAction moves it to Start.
    /// </summary>
    public eState                   m_InitState;
    /// <summary>
    /// Only element 0 is read; its position and facing place the boss in Cinema1.
    /// </summary>
    public GameObject[]             m_RefPositions;
    /// <summary>
    /// Camera clips that Init adds to the main camera's legacy Animation component by name.
    /// </summary>
    public AnimationClip[]          m_CamAnimations;

    /// <summary>
    /// Boss spawned in Cinema1. It is null until then, and Cinema2, Cinema4, Cinema6 and End
    /// dereference it.
    /// </summary>
    protected _BaseMonster          m_BossMonster;

    //-----------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   기본 초기화
    * @remark  
    */
    //-----------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        // Start through End are registered with enter and update handlers and a null third
        // handler; Sleep is not registered here.
        RegistState((int)eState.Start, new StateFunc.EnterFunc(Start_Enter), new StateFunc.UpdateFunc(Start_Update), null);
        RegistState((int)eState.Cinema1, new StateFunc.EnterFunc(Cinema1_Enter), new StateFunc.UpdateFunc(Cinema1_Update), null);
        RegistState((int)eState.Cinema2, new StateFunc.EnterFunc(Cinema2_Enter), new StateFunc.UpdateFunc(Cinema2_Update), null);
        RegistState((int)eState.Cinema3, new StateFunc.EnterFunc(Cinema3_Enter), new StateFunc.UpdateFunc(Cinema3_Update), null);
        RegistState((int)eState.Cinema4, new StateFunc.EnterFunc(Cinema4_Enter), new StateFunc.UpdateFunc(Cinema4_Update), null);
        RegistState((int)eState.Cinema5, new StateFunc.EnterFunc(Cinema5_Enter), new StateFunc.UpdateFunc(Cinema5_Update), null);
        RegistState((int)eState.Cinema6, new StateFunc.EnterFunc(Cinema6_Enter), new StateFunc.UpdateFunc(Cinema6_Update), null);
        RegistState((int)eState.Cinema7, new StateFunc.EnterFunc(Cinema7_Enter), new StateFunc.UpdateFunc(Cinema7_Update), null);
        RegistState((int)eState.End, new StateFunc.EnterFunc(End_Enter), new StateFunc.UpdateFunc(End_Update), null);

        m_BossMonster = null;

        // A clip is added only when no clip of that name is present, so a repeated Init or another
        // trigger sharing the camera does not add it twice.
        for(int i=0; i<m_CamAnimations.Length; i++) {
            if(Camera.main.animation.GetClip(m_CamAnimations[i].name) == null) {
                Camera.main.animation.AddClip(m_CamAnimations[i], m_CamAnimations[i].name);
            }
        }

        // Runs last so that the states and camera clips exist before the first state is entered.
        ChangeState((int)m_InitState, null);
    }

    //-----------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   시네마 트리거가 발동되었음
    * @remark  
    */
    //-----------------------------------------------------------------------------
    public override void OnAction()
    {
        // The lobby always plays. Elsewhere the story plays only when the current stage is not yet
        // cleared, single play has started and the game mode is eNone. For example, an uncleared
        // stage in mode eNone without single play gives false, because the later checks can only
        // clear the flag.
        bool bPlayStory = false;

        if (PlayHelper.IsLobbyScene() == true) {
            bPlayStory = true;
        }
        else {
            int iRunningStageId = PlayerDataManager.GetStageID();

            EnumDefine.GameModeT eGameMode = PlayerDataManager.GetGameModeT();

            if (CommonHelper.IsClearStage(iRunningStageId) == false)
                bPlayStory = true;

            if (PlayHelper.IsStartSinglePlay() == false)
                bPlayStory = false;

            if (eGameMode != EnumDefine.GameModeT.eNone)
                bPlayStory = false;
        }

        if (bPlayStory == true)
            ChangeState((int)eState.Start, null);
        else {
            {
                // Skipping ends the stage the same way End_Update does outside the lobby: BGM 37,
                // StageClear, then the trigger is deactivated.
                SndManager.PlayBGM(37);

                PlayHelper.StageClear();
                gameObject.SetActive(false);
            }
        }
    }

    //-----------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   스토리 모드가 끝났음
    * @remark  
    */
    //-----------------------------------------------------------------------------
    public void OnEndStoryMode()
    {
        // Registered as the story end callback in Cinema3_Enter. It is the only way out of
        // Cinema3, whose update does nothing.
        ChangeState((int)eState.Cinema4, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Start_Enter(StateParam param)
    {
        // Start waits 0.1 in m_StateTimer after this before spawning anything.
        PlayHelper.PrepareCinemaScene();
    }

    public void Start_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 0.1f)
            ChangeState((int)eState.Cinema1, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema1_Enter(StateParam param)
    {
        Vector3 mon_pos = m_RefPositions[0].transform.position;
        // Rotating Vector3.forward by the local rotation gives the marker's facing relative to its
        // parent. This equals its world facing only when no parent rotation applies.
        Vector3 mon_dir = (m_RefPositions[0].transform.localRotation) * Vector3.forward;

        m_BossMonster = PlayHelper.SpawnCinemaMon((int)EMonIndex.WaveScreamerRED, mon_pos, mon_dir, -1);

        // The hero is hidden for the cutscene and shown again in End_Enter.
        if (m_MyHero != null)
            m_MyHero.gameObject.SetActive(false);

        // The clip name is sent as the message argument to the component on the main camera object
        // that handles PlayCamAni.
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_1_15_3");
        
        m_BossMonster.PlayAni("CutScene2", 0.0f, false, 1.0f);
        SndManager.PlaySnd(SND_DEFINE.MON_WAVESCREAMER_TAUNT02, m_BossMonster.gameObject);
    }

    public void Cinema1_Update(float delta)
    {
        // Collision movement on the hero is switched off on each frame it is found on during this
        // shot.
        if (m_MyHero != null && m_MyHero.IsCollisionMove() == true) {
            m_MyHero.SetCollisionMove(false);
        }

        m_StateTimer += delta;

        // Cinema1 and Cinema2 each wait 2.0, so the story sequence starts about 4.1 after Start is
        // entered.
        if (m_StateTimer >= 2.0f)
            ChangeState((int)eState.Cinema2, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema2_Enter(StateParam param)
    {
        m_BossMonster.PlayAni("CutScene3", 0.0f, false, 1.0f);
    }

    public void Cinema2_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 2.0f)
            ChangeState((int)eState.Cinema3, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema3_Enter(StateParam param)
    {
        // Story 29 plays with post action None, so this trigger carries on afterwards. The handler
        // named next is reached by name through gameObject.
        StoryModeManager.Load(29, StoryModeUI.ePostActionType.None);
        StoryModeManager.SetEndHandler(gameObject, "OnEndStoryMode");
    }

    /// <summary>
    /// Idle on purpose; progress resumes only through OnEndStoryMode.
    /// </summary>
    public void Cinema3_Update(float delta)
    {
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema4_Enter(StateParam param)
    {
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_1_15_4");

        m_BossMonster.PlayAni("CutScene4", 0.0f, false, 1.0f);

        Vector3 fx_pos = m_BossMonster.transform.position;
        // The effect takes the boss's x and z but a fixed height of 2.0, whatever the boss's own y
        // is.
        fx_pos.y = 2.0f;
        FxManager.PlayStoryEff(8, fx_pos, 0.0f);

        SndManager.PlaySnd(SND_DEFINE.MON_WAVESCREAMER_ROAR01, m_BossMonster.gameObject);
    }

    public void Cinema4_Update(float delta)
    {
        m_StateTimer += delta;

        // After the story, Cinema4 waits 1.0, Cinema5 1.1, Cinema6 1.0, Cinema7 2.5 and End 0.5,
        // which adds up to 6.1 before the trigger finishes.
        if (m_StateTimer >= 1.0f)
            ChangeState((int)eState.Cinema5, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema5_Enter(StateParam param)
    {
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_1_15_5");

        FxManager.PlayHeroSkillEff();
    }

    public void Cinema5_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 1.1f)
            ChangeState((int)eState.Cinema6, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema6_Enter(StateParam param)
    {
        SndManager.PlaySnd(SND_DEFINE.MON_WAVESCREAMER_DESTROY, m_BossMonster.gameObject);

        Vector3 fx_pos = m_BossMonster.transform.position;
        fx_pos.y = 2.0f;
        FxManager.PlayStoryEff(9, fx_pos, 0.0f);

        // The boss is only deactivated here. End_Enter still hands it back, using its id and
        // grade.
        m_BossMonster.gameObject.SetActive(false);
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

        FxManager.PlayAttackedEff();
    }

    public void Cinema6_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 1.0f)
            ChangeState((int)eState.Cinema7, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema7_Enter(StateParam param)
    {
        // The screen background tween targets the lobby scene or the game scene, whichever is
        // active. End_Update makes the opposite call with 1.0f, 1.0f, 0.0f in the lobby.
        if (PlayHelper.IsLobbyScene() == true) {
            TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 2.0f, 0.0f, 1.0f);
        }
        else {
            TweenHelper.PlayAlpha(PlayHelper.GetGameScene().m_ScreenBG, true, 2.0f, 0.0f, 1.0f);
        }
    }

    public void Cinema7_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 2.5f)
            ChangeState((int)eState.End, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-08
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void End_Enter(StateParam param)
    {
        if (m_MyHero != null)
            m_MyHero.gameObject.SetActive(true);

        PlayHelper.EndCinemaScene();

        // The boss goes back to ObjectManagerInUI in the lobby, or to ObjectManager with its grade
        // elsewhere.
        if (PlayHelper.IsLobbyScene() == true)
            ObjectManagerInUI.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, false);
        else
            ObjectManager.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade());
    }

    public void End_Update(float delta)
    {
        m_StateTimer += delta;

        // Once 0.5 has passed, the trigger deactivates itself. The lobby path restores the
        // background and disables the current cinema zone, while a stage ends with BGM 37 and
        // StageClear.
        if (m_StateTimer >= 0.5f) {

            gameObject.SetActive(false);

            if (PlayHelper.IsLobbyScene() == true) {
                TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 1.0f, 1.0f, 0.0f);
                EtcStageManager.DisableCurCinemaZone();
            }
            else {
                SndManager.PlayBGM(37);

                PlayHelper.StageClear();
            }
        }
    }
}

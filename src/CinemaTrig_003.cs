/*
 * Runs a boss cutscene framed by two story sequences as a timed state machine. OnAction applies
 * the same play-or-skip test as the other cinema triggers. Start then loads story 46 and parks in
 * Sleep until StoryModeManager calls OnFirstStoryEnd, which moves to Cinema1. Cinema1 spawns the
 * boss, Cinema2 to Cinema6 play camera clips, animations and two identical bursts on fixed timers,
 * and End returns the boss and loads story 47. In the lobby, story 47 reports back to
 * OnLastStoryEnd, which closes the zone and deactivates the trigger; in a stage it is loaded with
 * the StageClear post action and no handler.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
/**
 * @file    CinemaTrig_003.cs
 * @brief   시네마틱 이벤트 3
 * @date    2014-04-10
 */
//-----------------------------------------------------------------------------


public class CinemaTrig_003 : _BaseCinemaTrig
{
    /// <summary>
    /// Declaration order numbers the states from Sleep 0 to End 8. Start_Update also enters Sleep
    /// on purpose to wait for the first story.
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

        End,
    }

    /// <summary>
    /// Set per instance and entered at the end of Init; OnAction later moves to Start.
    /// </summary>
    public eState                   m_InitState;
    /// <summary>
    /// Only element 0 is used, as the boss spawn point and facing in Cinema1.
    /// </summary>
    public GameObject[]             m_RefPositions;
    public AnimationClip[]          m_CamAnimations;

    /// <summary>
    /// Created in Cinema1 after the first story, so it is null during Start and Sleep and must
    /// exist for Cinema2 through End.
    /// </summary>
    protected _BaseMonster          m_BossMonster;

    //-----------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   기본 초기화
    * @remark  
    */
    //-----------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        RegistState((int)eState.Start, new StateFunc.EnterFunc(Start_Enter), new StateFunc.UpdateFunc(Start_Update), null);
        RegistState((int)eState.Cinema1, new StateFunc.EnterFunc(Cinema1_Enter), new StateFunc.UpdateFunc(Cinema1_Update), null);
        RegistState((int)eState.Cinema2, new StateFunc.EnterFunc(Cinema2_Enter), new StateFunc.UpdateFunc(Cinema2_Update), null);
        RegistState((int)eState.Cinema3, new StateFunc.EnterFunc(Cinema3_Enter), new StateFunc.UpdateFunc(Cinema3_Update), null);
        RegistState((int)eState.Cinema4, new StateFunc.EnterFunc(Cinema4_Enter), new StateFunc.UpdateFunc(Cinema4_Update), null);
        RegistState((int)eState.Cinema5, new StateFunc.EnterFunc(Cinema5_Enter), new StateFunc.UpdateFunc(Cinema5_Update), null);
        RegistState((int)eState.Cinema6, new StateFunc.EnterFunc(Cinema6_Enter), new StateFunc.UpdateFunc(Cinema6_Update), null);

        RegistState((int)eState.End, new StateFunc.EnterFunc(End_Enter), new StateFunc.UpdateFunc(End_Update), null);

        m_BossMonster = null;

        // Adds each clip to the main camera only if no clip with that name exists yet, so clips
        // shared between triggers are not registered twice.
        for (int i = 0; i < m_CamAnimations.Length; i++) {
            if (Camera.main.animation.GetClip(m_CamAnimations[i].name) == null) {
                Camera.main.animation.AddClip(m_CamAnimations[i], m_CamAnimations[i].name);
            }
        }

        ChangeState((int)m_InitState, null);
    }

    //-----------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   시네마 트리거가 발동되었음
    * @remark  
    */
    //-----------------------------------------------------------------------------
    public override void OnAction()
    {
        // The lobby always plays. Elsewhere only the uncleared-stage check can set the flag, and
        // the single-play and game-mode eNone checks can only clear it again.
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
                // A skipped cutscene ends the stage directly with BGM 37 and StageClear, and story
                // 47 is not shown.
                SndManager.PlayBGM(37);

                PlayHelper.StageClear();
                gameObject.SetActive(false);
            }
        }
    }

    //-----------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   스토리가 끝났음
    * @remark  
    */
    //-----------------------------------------------------------------------------
    public void OnFirstStoryEnd()
    {
        // Callback for story 46, set in Start_Update; Cinema1 is entered only from here.
        ChangeState((int)eState.Cinema1, null);
    }

    //-----------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   스토리가 끝났음
    * @remark  
    */
    //-----------------------------------------------------------------------------
    public void OnLastStoryEnd()
    {
        // Callback for story 47 on the lobby path of End_Enter. The trigger ends here instead of
        // in End_Update, which does nothing.
        if (PlayHelper.IsLobbyScene() == true)
            EtcStageManager.DisableCurCinemaZone();

        gameObject.SetActive(false);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Start_Enter(StateParam param)
    {
        PlayHelper.PrepareCinemaScene();
    }

    public void Start_Update(float delta)
    {
        m_StateTimer += delta;

        // After 0.1 the first story is loaded and the state changes to Sleep. Sleep has no
        // handlers registered here, so nothing advances until OnFirstStoryEnd.
        if (m_StateTimer >= 0.1f) {
            StoryModeManager.Load(46, StoryModeUI.ePostActionType.None);
            StoryModeManager.SetEndHandler(gameObject, "OnFirstStoryEnd");

            ChangeState((int)eState.Sleep, null);
        }
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema1_Enter(StateParam param)
    {
        Vector3 mon_pos = m_RefPositions[0].transform.position;
        // The forward vector rotated by the marker's local rotation gives its facing relative to
        // its parent.
        Vector3 mon_dir = (m_RefPositions[0].transform.localRotation) * Vector3.forward;

        m_BossMonster = PlayHelper.SpawnCinemaMon((int)EMonIndex.WaveAdventRED, mon_pos, mon_dir, -1);

        // Hidden until End_Enter shows it again.
        if (m_MyHero != null)
            m_MyHero.gameObject.SetActive(false);

        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_9_1");
        m_BossMonster.PlayAni("Advent", 0.0f, false, 1.0f);
    }

    public void Cinema1_Update(float delta)
    {
        // Hero collision movement is turned off on each frame it is found on during the first
        // shot.
        if (m_MyHero != null && m_MyHero.IsCollisionMove() == true) {
            m_MyHero.SetCollisionMove(false);
        }

        m_StateTimer += delta;

        // Shot lengths after the first story are 2.0, 1.6, 2.0, 1.6, 2.5 and 3.0, so End is
        // reached 12.7 after Cinema1 starts.
        if (m_StateTimer >= 2.0f)
            ChangeState((int)eState.Cinema2, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema2_Enter(StateParam param)
    {
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_9_2");

        m_BossMonster.PlayAni("CutScene1", 0.0f, false, 1.0f);
    }

    public void Cinema2_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 1.6f)
            ChangeState((int)eState.Cinema3, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   Burst
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema3_Enter(StateParam param)
    {
        // Cinema3 and Cinema5 are the same burst: camera shake, a smash sound at the boss and the
        // hero skill effect.
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
        SndManager.PlaySnd(SND_DEFINE.MON_WAVEADVENT_SMASH01, m_BossMonster.gameObject);

        FxManager.PlayHeroSkillEff();
    }

    public void Cinema3_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 2.0f)
            ChangeState((int)eState.Cinema4, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema4_Enter(StateParam param)
    {
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_9_3");

        // CutScene1 plays again, this time with 0.2f and true instead of the 0.0f and false used
        // in Cinema2.
        m_BossMonster.PlayAni("CutScene1", 0.2f, true, 1.0f);
    }

    public void Cinema4_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 1.6f)
            ChangeState((int)eState.Cinema5, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   Burst
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema5_Enter(StateParam param)
    {
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
        SndManager.PlaySnd(SND_DEFINE.MON_WAVEADVENT_SMASH01, m_BossMonster.gameObject);

        FxManager.PlayHeroSkillEff();
    }

    public void Cinema5_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 2.5f)
            ChangeState((int)eState.Cinema6, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema6_Enter(StateParam param)
    {
        // Idle holds the boss for the 3.0 before End.
        m_BossMonster.PlayAni("Idle", 0.2f, false, 1.0f);
    }

    public void Cinema6_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 3.0f)
            ChangeState((int)eState.End, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void End_Enter(StateParam param)
    {
        if (m_MyHero != null)
            m_MyHero.gameObject.SetActive(true);

        // Only the lobby path calls EndCinemaScene and sets an end handler. The stage path returns
        // the boss to ObjectManager with its grade and leaves the rest to the StageClear post
        // action of story 47.
        if (PlayHelper.IsLobbyScene() == true) {
            PlayHelper.EndCinemaScene();
            ObjectManagerInUI.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, false);

            StoryModeManager.Load(47, StoryModeUI.ePostActionType.None);
            StoryModeManager.SetEndHandler(gameObject, "OnLastStoryEnd");
        }
        else {
            ObjectManager.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade());

            StoryModeManager.Load(47, StoryModeUI.ePostActionType.StageClear);
        }
    }

    /// <summary>
    /// Empty: End is finished by the story callback or post action, not by a timer.
    /// </summary>
    public void End_Update(float delta)
    {
    }
}

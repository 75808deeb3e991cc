/*
 * Plays a boss cutscene with a brief slow-motion beat, then forwards activation to the linked
 * objects in m_ActionTriggers. OnAction either starts the sequence or, when the story should not
 * play, sends OnAction to every linked trigger and deactivates itself. The timed states run from
 * Start through Cinema6, then Cinema7 loads story 59 and waits for OnEndStoryMode. End restores
 * the hero and, after 0.05, also sends OnAction to the linked triggers. The boss spawned in
 * Cinema1 is handed back in End_Enter in a stage but in End_Update in the lobby.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
/**
 * @file    CinemaTrig_004.cs
 * @brief   시네마틱 이벤트 4
 * @date    2014-04-10
 */
//-----------------------------------------------------------------------------


public class CinemaTrig_004 : _BaseCinemaTrig
{
    /// <summary>
    /// Declaration order numbers the states from Sleep 0 to End 9.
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

    public eState                   m_InitState;
    /// <summary>
    /// Objects that receive an OnAction message when this trigger finishes or is skipped; also
    /// returned by GetActionTrigObj.
    /// </summary>
    public GameObject[]             m_ActionTriggers;
    /// <summary>
    /// Element 0 provides the boss spawn position and facing.
    /// </summary>
    public GameObject[]             m_RefPositions;
    public AnimationClip[]          m_CamAnimations;
    
    /// <summary>
    /// Spawned in Cinema1 and dereferenced up to End_Update, so no later state may run before
    /// Cinema1.
    /// </summary>
    protected _BaseMonster          m_BossMonster;

    //-----------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   연결된 버튼 노드
    * @remark  
    */
    //-----------------------------------------------------------------------------
    public override GameObject[] GetActionTrigObj()
    {
        // Returns the same array that OnAction and End_Update send messages to.
        return m_ActionTriggers;
    }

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
        RegistState((int)eState.Cinema7, new StateFunc.EnterFunc(Cinema7_Enter), new StateFunc.UpdateFunc(Cinema7_Update), null);

        RegistState((int)eState.End, new StateFunc.EnterFunc(End_Enter), new StateFunc.UpdateFunc(End_Update), null);

        m_BossMonster = null;

        for (int i = 0; i < m_CamAnimations.Length; i++)
        {
            // Adds a clip only when the camera has none of that name, which avoids adding it
            // twice.
            if (Camera.main.animation.GetClip(m_CamAnimations[i].name) == null)
            {
                Camera.main.animation.AddClip(m_CamAnimations[i], m_CamAnimations[i].name);
            }
        }

        // Enters the configured state last, once all states and clips are registered.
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
        // The lobby always plays the story. Elsewhere only the uncleared-stage check can set the
        // flag, and the single-play and game-mode eNone checks can only clear it.
        bool bPlayStory = false;

        if(PlayHelper.IsLobbyScene() == true)
        {
            bPlayStory = true;
        }
        else
        {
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
        else
        {
            // Skipping does not clear the stage here. It only forwards OnAction to each linked
            // trigger before deactivating, the same hand-off End_Update makes after a full run.
            for (int i = 0; i < m_ActionTriggers.Length; i++)
            {
                m_ActionTriggers[i].SendMessage("OnAction");
            }
            gameObject.SetActive(false);
        }
    }

    //-----------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   스토리 모드가 끝났음
    * @remark  
    */
    //-----------------------------------------------------------------------------
    public void OnEndStoryMode()
    {
        // Callback for story 59, registered in Cinema7_Enter; it goes straight to End.
        ChangeState((int)eState.End, null);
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

        if (m_StateTimer >= 0.1f)
            ChangeState((int)eState.Cinema1, null);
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
        Vector3 mon_dir = (m_RefPositions[0].transform.localRotation) * Vector3.forward;

        // Spawned at marker 0, facing along the marker's forward vector rotated by its local
        // rotation.
        m_BossMonster = PlayHelper.SpawnCinemaMon((int)EMonIndex.WaveJumperRED, mon_pos, mon_dir, -1);

        if (m_MyHero != null)
            m_MyHero.gameObject.SetActive(false);

        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_1");
    }

    public void Cinema1_Update(float delta)
    {
        // Collision movement on the hero is switched off on each frame it is found on during the
        // first shot.
        if (m_MyHero != null && m_MyHero.IsCollisionMove() == true) {
            m_MyHero.SetCollisionMove(false);
        }

        m_StateTimer += delta;

        if (m_StateTimer >= 2.5f)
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
        FxManager.PlayHeroSkillEff();

        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_2");
        m_BossMonster.PlayAni("CutScene1", 0.0f, false, 1.0f);
    }

    public void Cinema2_Update(float delta)
    {
        m_StateTimer += delta;

        // Cinema2 lasts only 0.3, so the hero skill effect and CutScene1 lead almost straight into
        // the slow-motion beat.
        if (m_StateTimer >= 0.3f)
            ChangeState((int)eState.Cinema3, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema3_Enter(StateParam param)
    {
        SndManager.PlaySnd(SND_DEFINE.MON_WAVEJUMPER_SLOW01);
        // Scaled game time runs at a tenth of normal speed until Cinema4_Enter sets it back to
        // 1.0. Cinema3 must therefore always lead to Cinema4, or the game stays slowed.
        Time.timeScale = 0.1f;
    }

    public void Cinema3_Update(float delta)
    {
        m_StateTimer += delta;

        // The 0.05 threshold is measured with whatever delta the state machine supplies while
        // timeScale is 0.1.
        if (m_StateTimer >= 0.05f)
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
        Time.timeScale = 1.0f;
    }

    public void Cinema4_Update(float delta)
    {
        m_StateTimer += delta;

        // The int 2 is promoted to float, so this waits 2.0.
        if (m_StateTimer >= 2)
            ChangeState((int)eState.Cinema5, null);
    }
    
    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema5_Enter(StateParam param)
    {
        // Takes only an index and a float with no world position, unlike the PlayStoryEff calls
        // that pass one.
        FxManager.PlayStoryEff2D(0, 0.0f);

        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_3");
        m_BossMonster.PlayAni("CutScene2", 0.0f, false, 1.0f);
    }

    public void Cinema5_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 2.5f)
            ChangeState((int)eState.Cinema6, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema6_Enter(StateParam param)
    {
        SndManager.PlaySnd(SND_DEFINE.MON_WAVEJUMPER_JUMP01, m_BossMonster.gameObject);
        // The jump is driven by the boss's own state machine: the MonsterWaveJumper state id is
        // cast to int and passed to its ChangeState.
        m_BossMonster.ChangeState((int)MonsterWaveJumper.eState.Action3, null);
    }

    public void Cinema6_Update(float delta)
    {
        m_StateTimer += delta;

        // The jump state gets 3.0 before the story starts.
        if (m_StateTimer >= 3.0f)
            ChangeState((int)eState.Cinema7, null);
    }

    //-------------------------------------------------------------------------
    /**
    * @date    2014-04-10
    * @brief   
    * @remark  
    */
    //-------------------------------------------------------------------------
    public void Cinema7_Enter(StateParam param)
    {
        // Post action None leaves control with this trigger, which resumes at End through
        // OnEndStoryMode. Cinema7_Update does nothing in the meantime.
        StoryModeManager.Load(59, StoryModeUI.ePostActionType.None);
        StoryModeManager.SetEndHandler(gameObject, "OnEndStoryMode");
    }

    public void Cinema7_Update(float delta)
    {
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

        PlayHelper.EndCinemaScene();

        // In a stage the boss is handed back here and BGM 55 starts; in the lobby the hand-back
        // waits until End_Update.
        if(PlayHelper.IsLobbyScene() == false)
        {
            ObjectManager.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade());

            SndManager.PlayBGM(55);
        }
    }

    public void End_Update(float delta)
    {
        m_StateTimer += delta;

        // After 0.05 the linked triggers get OnAction and this object deactivates. The lobby path
        // then returns the boss to ObjectManagerInUI and disables the current cinema zone.
        if (m_StateTimer >= 0.05f) {
            for (int i = 0; i < m_ActionTriggers.Length; i++) {
                m_ActionTriggers[i].SendMessage("OnAction");
            }
            gameObject.SetActive(false);

            if(PlayHelper.IsLobbyScene() == true)
            {
                ObjectManagerInUI.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, false);

                EtcStageManager.DisableCurCinemaZone();
            }
        }
    }
}

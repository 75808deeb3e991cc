/*
 * Plays a timed cinematic through a small state machine: OnAction jumps to Start, and each state's
 * update advances the timer until Start, Cinema1, Cinema2 and End run in turn. Init registers the
 * four handlers, adds the camera clips to the main camera and enters m_InitState. The sequence
 * hides hero collision movement and restores it at End. When End finishes, it fires OnAction on
 * every linked trigger and deactivates its own object, handing control to the next triggers.
 */
using UnityEngine;

public class TTCinemaTrig_001 : _BaseCinemaTrig
{
    public enum eState
    {
        Sleep,
        Start,
        Cinema1,
        Cinema2,
        End,
    }

    // User Data //

    public TTCinemaTrig_001.eState m_InitState = TTCinemaTrig_001.eState.Sleep;
    public GameObject[]	m_ActionTriggers;
    public GameObject[]	m_RefPositions;
    public AnimationClip[] m_CamAnimations;

    // Local Data //

    protected int        m_BackupBGMId;
    protected float m_EnterAniTimeMax = 0.8f;
    
    public override void Init ()
    {
        base.Init();
        
        // Handlers are registered before the ChangeState call at the end of Init, so a non-Sleep
        // m_InitState finds its enter and update functions.
        this.RegistState(( int )TTCinemaTrig_001.eState.Start, new StateFunc.EnterFunc(Start_Enter), new StateFunc.UpdateFunc(Start_Update), null);
        this.RegistState(( int )TTCinemaTrig_001.eState.Cinema1, new StateFunc.EnterFunc(Cinema1_Enter), new StateFunc.UpdateFunc(Cinema1_Update), null);
        this.RegistState(( int )TTCinemaTrig_001.eState.Cinema2, new StateFunc.EnterFunc(Cinema2_Enter), new StateFunc.UpdateFunc(Cinema2_Update), null);
        this.RegistState(( int )TTCinemaTrig_001.eState.End, new StateFunc.EnterFunc(End_Enter), new StateFunc.UpdateFunc(End_Update), null);

        for (int i = 0; i < m_CamAnimations.Length; ++i)
        {
            // A clip is added only when no clip with that name is already on the camera. If
            // another trigger already added a clip under the same name, that existing clip stays
            // in use.
            if (Camera.main.animation.GetClip(m_CamAnimations[i].name) == null)
            {
                Camera.main.animation.AddClip(m_CamAnimations[i], m_CamAnimations[i].name);
            }
        }

        this.ChangeState((int)m_InitState);
    }

    public override void OnAction()
    {
        this.ChangeState(( int )TTCinemaTrig_001.eState.Start);
    }

    public void Start_Enter(StateParam param)
    {
        // Saves the current BGM id before PrepareCinemaScene and plays it again afterwards, so the
        // same track is playing once the scene is prepared.
        this.m_BackupBGMId = SndManager.GetCurPlayBgmId();
        PlayHelper.PrepareCinemaScene();
        SndManager.PlayBGM(this.m_BackupBGMId);
    }

    public void Start_Update(float delta)
    {
        this.m_StateTimer += delta;

        // After 0.1 seconds of accumulated delta, moves on to the first camera shot.
        if (this.m_StateTimer >= 0.1f)
        {
            this.ChangeState(( int )TTCinemaTrig_001.eState.Cinema1);
            return;
        }
    }

    public void Cinema1_Enter(StateParam param)
    {
        if (this.m_MyHero != null)
        {
            if (this.m_MyHero.IsCollisionMove() == true)
            {
                this.m_MyHero.SetCollisionMove(false);
            }

            var renderer = this.m_MyHero.GetComponentInChildren<SkinnedMeshRenderer>();
            // Keeps the skinned mesh animating while its bounds are outside the camera view during
            // the camera move.
            renderer.updateWhenOffscreen = true;

            this.m_MyHero.ChangeState(NorHeroState.TrainingTower_Win_Wait);
        }

        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_TTCinema_001");
    }

    public void Cinema1_Update(float delta)
    {
        this.m_StateTimer += delta;

        // Cinema1 lasts m_EnterAniTimeMax seconds, 0.8 by default.
        if (this.m_StateTimer >= this.m_EnterAniTimeMax)
        {
            this.ChangeState(( int )TTCinemaTrig_001.eState.Cinema2);
            return;
        }
    }

    public void Cinema2_Enter(StateParam param)
    {
        // The stage-name effect is shown only when stage data exists for the current stage id. The
        // camera shake plays either way.
        TrainingTowerStageData stageData = FileManager.findTrainingTowerStageDataFromId(PlayerDataManager.GetStageID(), true);
    
        if (stageData != null)
        {
            GameObject fxObj = FxManager.PlayEff2D(188);
            fxObj.SendMessage("SetTextInfo", stageData.NameID);
        }

        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY_Small");
    }

    public void Cinema2_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 3.0f)
        {
            this.ChangeState(( int )TTCinemaTrig_001.eState.End);
            return;
        }
    }

    public void End_Enter(StateParam param)
    {
        if (this.m_MyHero != null)
        {
            // Reactivates the hero and turns collision movement back on after Cinema1 turned it
            // off.
            this.m_MyHero.gameObject.SetActive(true);
            this.m_MyHero.SetCollisionMove(true);
        }

        PlayHelper.EndCinemaScene();
    }
	
    public void End_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 0.05f)
        {
            // Every entry in m_ActionTriggers must be non-null, because each one receives
            // OnAction.
            for (int i =0 ; i < this.m_ActionTriggers.Length; ++i)
            {
                m_ActionTriggers[i].SendMessage("OnAction");
            }

            this.gameObject.SetActive(false);
            return;
        }
    }
}

/*
 * Plays a scripted cutscene as a chain of timed states, or skips it and clears the stage. Init
 * registers an enter and update handler for each state ID and loads the camera clips, and OnAction
 * decides whether to start at state 1 or skip. Cinema1_Enter spawns the four actors into fields
 * that later states animate and hide, and End_Enter returns them to a pool, so the states rely on
 * running in ID order. Each update handler adds delta to m_StateTimer and moves to the next ID
 * once its threshold is met. End_Update then deactivates the object and either restores the lobby
 * or clears the stage.
 */
using UnityEngine;
using static EnumDefine;

public class CinemaTrig_011 : _BaseCinemaTrig
{
    /// <summary>
    /// State entered at the end of Init, cast to its int value as the state ID; Sleep (0) has no
    /// handlers registered in this class.
    /// </summary>
    public CinemaTrig_011.eState m_InitState;

    public UnityEngine.GameObject[] m_ActionTriggers;

    /// <summary>
    /// Entries 0 to 3 give the position and facing of the boss, m_NpcT, m_NpcLeiten and
    /// m_NpcStrangeEvil. Entry 4 places the Cinema7 effect, so the array needs at least five
    /// entries.
    /// </summary>
    public UnityEngine.GameObject[] m_RefPositions;

    /// <summary>
    /// Copied into the main camera's Animation component during Init and keyed by each clip's name.
    /// </summary>
    public UnityEngine.AnimationClip[] m_CamAnimations;

    /// <summary>
    /// Each actor field is set in Cinema1_Enter and handed back to a pool in End_Enter; the states
    /// from Cinema2 on use these fields directly, so Cinema1 must have run first.
    /// </summary>
    protected _BaseMonster m_BossMonster;

    protected _BaseMonster m_NpcT;

    protected _BaseMonster m_NpcLeiten;

    protected _BaseMonster m_NpcStrangeEvil;

    /// <summary>
    /// Hands the inspector-assigned action trigger objects to the base class; this class does not
    /// use them itself.
    /// </summary>
    public override UnityEngine.GameObject[] GetActionTrigObj()
    {
        return this.m_ActionTriggers;
    }

    public override void Init()
    {
        base.Init();
        base.RegistState(1, new StateFunc.EnterFunc(this.Start_Enter), new StateFunc.UpdateFunc(this.Start_Update), null);
        base.RegistState(2, new StateFunc.EnterFunc(this.Cinema1_Enter), new StateFunc.UpdateFunc(this.Cinema1_Update), null);
        base.RegistState(3, new StateFunc.EnterFunc(this.Cinema2_Enter), new StateFunc.UpdateFunc(this.Cinema2_Update), null);
        base.RegistState(4, new StateFunc.EnterFunc(this.Cinema3_Enter), new StateFunc.UpdateFunc(this.Cinema3_Update), null);
        base.RegistState(5, new StateFunc.EnterFunc(this.Cinema4_Enter), new StateFunc.UpdateFunc(this.Cinema4_Update), null);
        base.RegistState(6, new StateFunc.EnterFunc(this.Cinema5_Enter), new StateFunc.UpdateFunc(this.Cinema5_Update), null);
        base.RegistState(7, new StateFunc.EnterFunc(this.Cinema6_Enter), new StateFunc.UpdateFunc(this.Cinema6_Update), null);
        base.RegistState(8, new StateFunc.EnterFunc(this.Cinema7_Enter), new StateFunc.UpdateFunc(this.Cinema7_Update), null);
        base.RegistState(9, new StateFunc.EnterFunc(this.Cinema8_Enter), new StateFunc.UpdateFunc(this.Cinema8_Update), null);
        base.RegistState(10, new StateFunc.EnterFunc(this.Cinema9_Enter), new StateFunc.UpdateFunc(this.Cinema9_Update), null);
        base.RegistState(11, new StateFunc.EnterFunc(this.Cinema10_Enter), new StateFunc.UpdateFunc(this.Cinema10_Update), null);
        base.RegistState(12, new StateFunc.EnterFunc(this.Cinema11_Enter), new StateFunc.UpdateFunc(this.Cinema11_Update), null);
        base.RegistState(13, new StateFunc.EnterFunc(this.Cinema12_Enter), new StateFunc.UpdateFunc(this.Cinema12_Update), null);
        base.RegistState(14, new StateFunc.EnterFunc(this.Cinema13_Enter), new StateFunc.UpdateFunc(this.Cinema13_Update), null);
        base.RegistState(15, new StateFunc.EnterFunc(this.Cinema14_Enter), new StateFunc.UpdateFunc(this.Cinema14_Update), null);
        base.RegistState(16, new StateFunc.EnterFunc(this.Cinema15_Enter), new StateFunc.UpdateFunc(this.Cinema15_Update), null);
        base.RegistState(17, new StateFunc.EnterFunc(this.End_Enter), new StateFunc.UpdateFunc(this.End_Update), null);
        // The boss only gets a value again in Cinema1_Enter.
        this.m_BossMonster = null;
        // The lookup by name skips clips the camera already holds, so calling Init again doesn't
        // load the same clip twice.
        for (int i = 0; i < this.m_CamAnimations.Length; i++)
        {
            if (Camera.main.animation.GetClip(this.m_CamAnimations[i].name) == null)
            {
                Camera.main.animation.AddClip(this.m_CamAnimations[i], this.m_CamAnimations[i].name);
            }
        }
        // Entered last, once every handler is registered.
        base.ChangeState((int)this.m_InitState, null);
    }

    public override void OnAction()
    {
        // flag chooses between playing the cutscene and skipping to stage clear. In the lobby it
        // always plays. Elsewhere it plays only when the stage isn't cleared yet and the session
        // started as single play in SINGLE mode. For example, an already cleared stage gives false
        // at the first check, and an uncleared stage in another mode is set back to false at the
        // second.
        bool flag = false;
        if (PlayHelper.IsLobbyScene())
        {
            flag = true;
        }
        else
        {
            int stageID = PlayerDataManager.GetStageID();
            GameModeT gameModeT = PlayerDataManager.GetGameModeT();
            if (!CommonHelper.IsClearStage(stageID))
            {
                flag = true;
            }
            // Runs after the clear check so that it can override that check's result.
            if (!PlayHelper.IsStartSinglePlay() || gameModeT != GameModeT.SINGLE)
            {
                flag = false;
            }
        }
        if (flag)
        {
            base.ChangeState(1, null);
        }
        else
        {
            // The skip path does the same wrap-up as End_Update outside the lobby: BGM, stage
            // clear, then deactivation.
            SndManager.PlayBGM(37);
            PlayHelper.StageClear();
            base.gameObject.SetActive(false);
        }
    }

    public void OnEndStoryMode()
    {
        // Jumps to ID 5 (Cinema4), not to End, so the states from Cinema4 onward still play and
        // need the actors spawned in Cinema1_Enter.
        base.ChangeState(5, null);
    }

    public void Start_Enter(StateParam param)
    {
        PlayHelper.PrepareCinemaScene();
    }

    public void Start_Update(float delta)
    {
        // Short 0.1 s wait after PrepareCinemaScene before the first shot.
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 0.1f)
        {
            base.ChangeState(2, null);
        }
    }

    public void Cinema1_Enter(StateParam param)
    {
        if (PlayHelper.IsLobbyScene())
        {
            // The lobby heroes are hidden here and shown again in End_Update.
            EtcStageManager.GetLobbyScene().SendMessage("ShowHeros", false);
        }
        // Each actor's position comes from one reference object's transform, and its facing comes
        // from that object's localRotation applied to forward. The facing is therefore relative to
        // the reference object's parent.
        Vector3 position = this.m_RefPositions[0].transform.position;
        Vector3 refDir = this.m_RefPositions[0].transform.localRotation * Vector3.forward;
        this.m_BossMonster = PlayHelper.SpawnCinemaMon(1042, position, refDir, -1);
        this.m_BossMonster.PlayAni("CutScene3", 0f, true, 1f);
        SndManager.PlaySnd(71, this.m_BossMonster.gameObject);
        position = this.m_RefPositions[1].transform.position;
        refDir = this.m_RefPositions[1].transform.localRotation * Vector3.forward;
        this.m_NpcT = PlayHelper.SpawnCinemaMon(10003, position, refDir, -1);
        this.m_NpcT.PlayAni("Idle", 0f, false, 1f);
        position = this.m_RefPositions[2].transform.position;
        refDir = this.m_RefPositions[2].transform.localRotation * Vector3.forward;
        this.m_NpcLeiten = PlayHelper.SpawnCinemaMon(10002, position, refDir, -1);
        this.m_NpcLeiten.PlayAni("Idle", 0f, false, 1f);
        position = this.m_RefPositions[3].transform.position;
        refDir = this.m_RefPositions[3].transform.localRotation * Vector3.forward;
        this.m_NpcStrangeEvil = PlayHelper.SpawnCinemaMon(10004, position, refDir, -1);
        this.m_NpcStrangeEvil.PlayAni("Idle", 0f, false, 1f);
        // The hero stays hidden for the whole cutscene and is reactivated in End_Enter.
        if (this.m_MyHero != null)
        {
            this.m_MyHero.gameObject.SetActive(false);
        }
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_1");
    }

    public void Cinema1_Update(float delta)
    {
        // Checked every frame, so if the hero reports collision movement again during this shot it
        // is switched off again.
        if (this.m_MyHero != null && this.m_MyHero.IsCollisionMove())
        {
            this.m_MyHero.SetCollisionMove(false);
        }
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 3.5f)
        {
            base.ChangeState(3, null);
        }
    }

    public void Cinema2_Enter(StateParam param)
    {
        this.m_BossMonster.PlayAni("CutScene2", 0.2f, false, 1f);
        SndManager.PlaySnd(24, this.m_BossMonster.gameObject);
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_4");
    }

    public void Cinema2_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 2f)
        {
            base.ChangeState(4, null);
        }
    }

    public void Cinema3_Enter(StateParam param)
    {
        SndManager.PlayBGM(153);
        this.m_BossMonster.PlayAni("Idle", 0f, true, 1f);
        this.m_NpcT.PlayAni("CutScene1", 0f, true, 1f);
        FxManager.PlayStoryEff(13, this.m_NpcT.transform.position, 0f);
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_5");
    }

    public void Cinema3_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 3f)
        {
            base.ChangeState(5, null);
        }
    }

    public void Cinema4_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10003, 1.5f);
        SndManager.PlaySnd(24, this.m_BossMonster.gameObject);
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_6");
    }

    public void Cinema4_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 2f)
        {
            base.ChangeState(6, null);
        }
    }

    public void Cinema5_Enter(StateParam param)
    {
        SndManager.PlaySnd(85, this.m_NpcT.gameObject);
        // Starts a looping shake that Cinema6_Enter stops with StopShakeAni.
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY_Small_Loop");
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_7");
    }

    public void Cinema5_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 3f)
        {
            base.ChangeState(7, null);
        }
    }

    public void Cinema6_Enter(StateParam param)
    {
        SndManager.PlaySnd(162);
        this.m_NpcT.PlayAni("CutScene2", 0.2f, false, 1f);
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_8");
        // Ends the loop started in Cinema5_Enter.
        ObjectManager.m_MainCamObj.SendMessage("StopShakeAni");
    }

    public void Cinema6_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 1.5f)
        {
            base.ChangeState(8, null);
        }
    }

    public void Cinema7_Enter(StateParam param)
    {
        SndManager.PlaySnd(41, this.m_NpcT.gameObject);
        // Reference entry 4 is used only here.
        FxManager.PlayStoryEff(55, this.m_RefPositions[4].transform.position, 0f);
        this.m_NpcT.PlayAni("CutScene3", 0.2f, false, 1f);
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_9");
        // Starts the looping shake again after Cinema6 stopped it.
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY_Small_Loop");
    }

    public void Cinema7_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 2.8f)
        {
            base.ChangeState(9, null);
        }
    }

    public void Cinema8_Enter(StateParam param)
    {
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
        FxManager.PlayHeroSkillEff();
        SndManager.PlaySnd(70, this.m_NpcT.gameObject);
    }

    public void Cinema8_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 0.5f)
        {
            base.ChangeState(10, null);
        }
    }

    public void Cinema9_Enter(StateParam param)
    {
        SndManager.PlaySnd(24, this.m_BossMonster.gameObject);
        FxManager.PlayHeroSkillEff();
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_10");
    }

    public void Cinema9_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 0.3f)
        {
            base.ChangeState(11, null);
        }
    }

    public void Cinema10_Enter(StateParam param)
    {
        // The boss leaves the scene: an effect plays at reference entry 0, its spawn point, and
        // the object is deactivated. The field still holds it, so End_Enter can return it to the
        // pool.
        SndManager.PlaySnd(159, this.m_BossMonster.gameObject);
        SndManager.PlaySnd(71, this.m_BossMonster.gameObject);
        FxManager.PlayStoryEff(46, this.m_RefPositions[0].transform.position, 0f);
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
        this.m_BossMonster.gameObject.SetActive(false);
    }

    public void Cinema10_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 0.3f)
        {
            base.ChangeState(12, null);
        }
    }

    public void Cinema11_Enter(StateParam param)
    {
        // Cinema11 and Cinema12 both start with the same 2D story effect call.
        FxManager.PlayStoryEff2D(0, 0f);
        this.m_NpcStrangeEvil.PlayAni("CutScene1", 0.2f, false, 1f);
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_11");
    }

    public void Cinema11_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 1f)
        {
            base.ChangeState(13, null);
        }
    }

    public void Cinema12_Enter(StateParam param)
    {
        FxManager.PlayStoryEff2D(0, 0f);
        this.m_NpcStrangeEvil.PlayAni("Idle", 0f, true, 1f);
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_2_15_12");
    }

    public void Cinema12_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 1.5f)
        {
            base.ChangeState(14, null);
        }
    }

    public void Cinema13_Enter(StateParam param)
    {
        // Cinema13 and Cinema14 each show one bottom notice and wait 3 s before moving on.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10024, 2.5f);
    }

    public void Cinema13_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 3f)
        {
            base.ChangeState(15, null);
        }
    }

    public void Cinema14_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10025, 2.5f);
    }

    public void Cinema14_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 3f)
        {
            base.ChangeState(16, null);
        }
    }

    public void Cinema15_Enter(StateParam param)
    {
        // Same pattern as Cinema10 for m_NpcStrangeEvil: an effect plays at its spawn point,
        // reference entry 3, and the object is deactivated but kept for pooling.
        SndManager.PlaySnd(64, this.m_NpcStrangeEvil.gameObject);
        FxManager.PlayStoryEff(11, this.m_RefPositions[3].transform.position, 0f);
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
        this.m_NpcStrangeEvil.gameObject.SetActive(false);
    }

    public void Cinema15_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 2f)
        {
            base.ChangeState(17, null);
        }
    }

    /// <summary>
    /// Restores the hero and ends cinema mode. It then returns all four actors to the pool that
    /// matches the scene: the lobby path uses ObjectManagerInUI with false, and the stage path uses
    /// ObjectManager with each actor's grade. The boss and m_NpcStrangeEvil are inactive by now but
    /// are returned as well.
    /// </summary>
    public void End_Enter(StateParam param)
    {
        if (this.m_MyHero != null)
        {
            this.m_MyHero.gameObject.SetActive(true);
        }
        PlayHelper.EndCinemaScene();
        if (PlayHelper.IsLobbyScene())
        {
            // Paired with the PlayAlpha call in End_Update, which uses the arguments 1, 1, 0 where
            // this call uses 0, 0, 1.
            TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 0f, 0f, 1f, null, string.Empty, 0f);
            ObjectManagerInUI.PayBackMon(this.m_BossMonster.GetId(), this.m_BossMonster.gameObject, false);
            ObjectManagerInUI.PayBackMon(this.m_NpcLeiten.GetId(), this.m_NpcLeiten.gameObject, false);
            ObjectManagerInUI.PayBackMon(this.m_NpcT.GetId(), this.m_NpcT.gameObject, false);
            ObjectManagerInUI.PayBackMon(this.m_NpcStrangeEvil.GetId(), this.m_NpcStrangeEvil.gameObject, false);
        }
        else
        {
            ObjectManager.PayBackMon(this.m_BossMonster.GetId(), this.m_BossMonster.gameObject, this.m_BossMonster.GetGrade());
            ObjectManager.PayBackMon(this.m_NpcLeiten.GetId(), this.m_NpcLeiten.gameObject, this.m_NpcLeiten.GetGrade());
            ObjectManager.PayBackMon(this.m_NpcT.GetId(), this.m_NpcT.gameObject, this.m_NpcT.GetGrade());
            ObjectManager.PayBackMon(this.m_NpcStrangeEvil.GetId(), this.m_NpcStrangeEvil.gameObject, this.m_NpcStrangeEvil.GetGrade());
        }
    }

    /// <summary>
    /// After 0.5 s the trigger deactivates itself. Outside the lobby it finishes the same way as
    /// the skip path in OnAction. In the lobby it shows the heroes, runs the reverse fade and
    /// disables the current cinema zone. The thresholds of the seventeen registered states add up
    /// to 30 s.
    /// </summary>
    public void End_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 0.5f)
        {
            base.gameObject.SetActive(false);
            if (PlayHelper.IsLobbyScene())
            {
                EtcStageManager.GetLobbyScene().SendMessage("ShowHeros", true);
                TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 1f, 1f, 0f, null, string.Empty, 0f);
                EtcStageManager.DisableCurCinemaZone();
            }
            else
            {
                SndManager.PlayBGM(37);
                PlayHelper.StageClear();
            }
        }
    }

    /// <summary>
    /// Member values are the integer IDs used in RegistState and ChangeState (Start = 1 through End
    /// = 17), so reordering or inserting members changes which handlers m_InitState selects.
    /// </summary>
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
        Cinema12,
        Cinema13,
        Cinema14,
        Cinema15,
        End
    }
}

/*
 * Runs a defense stage's outcome. OnAction in the idle state spawns towers, and a later OnAction
 * during checking declares a clear. After the 3 s spawn wait, the exit handler gathers the
 * hero-team monsters as towers and fires the follow-up triggers. The check state then polls every
 * frame and, once no tower is left standing, slows time briefly before the fail sequence. On clear
 * it kills the remaining non-boss enemies and clears the stage after 3 s; on fail it ends or gives
 * up the game after 5 s.
 */
using System.Collections.Generic;
using UnityEngine;
using static EnumDefine;

public class DefenseClearCheckTrig : _BaseTrig
{
    public DefenseClearCheckTrig.eState m_InitState;
    public UnityEngine.GameObject[] m_TowerSpawnTrigs;
    public UnityEngine.GameObject[] m_ActionTriggers;

    protected DefenseClearCheckTrig.eResult m_CurResult;
    /// <summary>
    /// Filled in TowerSpawn_Exit and emptied in OnAction before each spawn, so its indexes line up
    /// with the loop index there.
    /// </summary>
    protected System.Collections.Generic.List<_BaseMonster> m_Towers = new System.Collections.Generic.List<_BaseMonster>();

    public override void Init()
    {
        base.Init();
        base.RegistState(1, new StateFunc.EnterFunc(this.TowerSpawn_Enter), new StateFunc.UpdateFunc(this.TowerSpawn_Update), new StateFunc.ExitFunc(this.TowerSpawn_Exit));
        base.RegistState(2, new StateFunc.EnterFunc(this.Check_Enter), new StateFunc.UpdateFunc(this.Check_Update), null);
        base.RegistState(3, new StateFunc.EnterFunc(this.TimeSlow_Enter), new StateFunc.UpdateFunc(this.TimeSlow_Update), null);
        base.RegistState(4, new StateFunc.EnterFunc(this.StageClear_Enter), new StateFunc.UpdateFunc(this.StageClear_Update), null);
        base.RegistState(5, new StateFunc.EnterFunc(this.StageFail_Enter), new StateFunc.UpdateFunc(this.StageFail_Update), null);
        base.ChangeState((int)this.m_InitState, null);
    }

    public override void OnAction()
    {
        // Starting from Sleep: resets the tower list and the result, then spawns.
        if (this.m_CurState == 0)
        {
            this.m_Towers.Clear();
            this.m_CurResult = DefenseClearCheckTrig.eResult.None;
            base.ChangeState(1, null);
        }
        // An action during Check goes straight to StageClear and skips TimeSlow.
        if (this.m_CurState == 2)
        {
            base.ChangeState(4, null);
        }
    }

    /// <summary>
    /// Counts the towers whose BaseStatT.Min status is above zero. It returns Fail when none are,
    /// including for an empty list, otherwise None, and never Clear. Example: values 0, 0 and 12
    /// count one tower, so the result is None.
    /// </summary>
    protected DefenseClearCheckTrig.eResult GetResult()
    {
        int num = 0;
        for (int i = 0; i < this.m_Towers.Count; i++)
        {
            float statusBase = this.m_Towers[i].GetStatusBase(BaseStatT.Min);
            if (statusBase > 0f)
            {
                num++;
            }
        }
        if (num <= 0)
        {
            return DefenseClearCheckTrig.eResult.Fail;
        }
        return DefenseClearCheckTrig.eResult.None;
    }

    public void TowerSpawn_Enter(StateParam param)
    {
        for (int i = 0; i < this.m_TowerSpawnTrigs.Length; i++)
        {
            this.m_TowerSpawnTrigs[i].SendMessage("OnAction");
        }
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, 786, 0f);
    }

    public void TowerSpawn_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 3f)
        {
            base.ChangeState(2, null);
        }
    }

    /// <summary>
    /// Runs on leaving TowerSpawn, so it collects towers spawned during the 3 s wait. m_Towers[i]
    /// is the item just added only because the list was empty beforehand.
    /// </summary>
    public void TowerSpawn_Exit()
    {
        GameObject gameObject = GameObject.Find("BossStatusUI");
        for (int i = 0; i < ObjectManager.m_HeroTeamMons.Count; i++)
        {
            this.m_Towers.Add(ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseMonster>());
            this.m_Towers[i].SetCollisionMove(false);
            // BossStatusUI is optional; the towers are collected even without it.
            if (gameObject != null)
            {
                gameObject.SendMessage("Add", this.m_Towers[i].GetName());
            }
        }
        // The follow-up triggers fire only after every tower is registered.
        for (int j = 0; j < this.m_ActionTriggers.Length; j++)
        {
            this.m_ActionTriggers[j].SendMessage("OnAction");
        }
    }

    public void Check_Enter(StateParam param)
    {
    }

    public void Check_Update(float delta)
    {
        this.m_CurResult = this.GetResult();
        if (this.m_CurResult != DefenseClearCheckTrig.eResult.None)
        {
            FxManager.PlayHeroSkillEff();
            SndManager.StopBGM();
            base.ChangeState(3, null);
        }
    }

    public void TimeSlow_Enter(StateParam param)
    {
        // Game time runs at one fifth of normal speed until TimeSlow_Update sets it back to 1.
        Time.timeScale = 0.2f;
    }

    public void TimeSlow_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 0.4f)
        {
            Time.timeScale = 1f;
            // Only Fail arrives here from Check, because GetResult never returns Clear.
            if (this.m_CurResult == DefenseClearCheckTrig.eResult.Clear)
            {
                base.ChangeState(4, null);
            }
            else if (this.m_CurResult == DefenseClearCheckTrig.eResult.Fail)
            {
                base.ChangeState(5, null);
            }
        }
    }

    public void StageClear_Enter(StateParam param)
    {
        SDebug.Log("Defense Stage Clear!");
        PlayHelper.SetStageClear(true);
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, 788, 0f);
        this.m_MyHeroAiCtrl.OnStageClear();
        GuideMonPosUI.SetHideGuidePos(true);
        // Enemy cleanup. Regular monsters are spared if they are BOSS or STUFF grade or on the
        // hero's team; object monsters are spared only if they are BOSS grade or on the hero's
        // team.
        for (int i = 0; i < ObjectManager.m_Monsters.Count; i++)
        {
            _BaseMonster component = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
            if (component.GetGrade() != MonGrade.BOSS && component.GetGrade() != MonGrade.STUFF && component.GetTeamId() != this.m_MyHero.GetTeamId())
            {
                component.ForceDead();
            }
        }
        for (int j = 0; j < ObjectManager.m_ObjMonsters.Count; j++)
        {
            _BaseMonster component2 = ObjectManager.m_ObjMonsters[j].GetComponent<_BaseMonster>();
            if (component2.GetGrade() != MonGrade.BOSS && component2.GetTeamId() != this.m_MyHero.GetTeamId())
            {
                component2.ForceDead();
            }
        }
    }

    public void StageClear_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 3f)
        {
            SndManager.PlayBGM(37);
            PlayHelper.StageClear();
            base.gameObject.SetActive(false);
        }
    }

    public void StageFail_Enter(StateParam param)
    {
        SDebug.Log("Defense Stage Fail!");
        StageManager.SetDefenseFail(true);
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, 787, 0f);
    }

    public void StageFail_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 5f)
        {
            GameRoomT gameRoomT = PlayerDataManager.GetGameRoomT();
            // In a PARTY room the whole game is torn down; in any other room the game is given up
            // instead.
            if (gameRoomT == GameRoomT.PARTY)
            {
                PlayHelper.GetGameScene().AllDestroyGame();
            }
            else
            {
                PlayHelper.GetGameScene().GiveupGame();
            }
            base.gameObject.SetActive(false);
        }
    }

    public enum eResult
    {
        None,
        Clear,
        Fail
    }

    public enum eState
    {
        Sleep,
        TowerSpawn,
        Check,
        TimeSlow,
        StageClear,
        StageFail
    }
}

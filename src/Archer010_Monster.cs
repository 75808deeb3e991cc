/*
 * Drives a monster with three skills (a bullet shot, a monster summon and a rush) as a state
 * machine fed by messages. Each OnMsg handler places the body, sets its facing and m_CurSkillIdx,
 * then changes state. The state's Enter plays the skill animation, and the animation events
 * registered in Init call OnSkillOn at the hit time and OnSkillEnd at the end of the clip.
 * OnSkillOn passes the shot or summon to the Archer010_MonCtrl controller when it is awake, and
 * OnSkillEnd reads m_CurSkillIdx to pick either the rush or Idle.
 */
using UnityEngine;

public class Archer010_Monster : _BaseMonster
{
    /// <summary>
    /// Custom states run from 15 to 18, with Max at 19. Init registers each one by its int value,
    /// so a new state needs both an entry here and a RegistState call.
    /// </summary>
    public enum eState
    {
        ShootAttack = 15,
        MonSpawn,
        RushAttackReady,
        RushAttack,

        Max
    };

    public float m_AttackSight;
    public float m_ChaseSight;
    public GameObject m_ShootBulletSkillObj;
    public GameObject m_MonSpawnSkillObj;
    public GameObject m_RushAttackSkillObj;
    public bool m_bUseForCinema;

    protected ShootBulletSkill m_ShootBulletSkill;
    protected MonSpawnSkill m_MonSpawnSkill;
    protected RushAttackSkill m_RushAttackSkill;
    /// <summary>
    /// Target of the last shoot message. OnMsg_ShootAttack sets it and Enable clears it to zero.
    /// </summary>
    protected Vector3 m_AttackTargetPos;
    /// <summary>
    /// The eSkillType being run. OnSkillOn and OnSkillEnd branch on it, so every message handler
    /// sets it before changing state.
    /// </summary>
    protected int m_CurSkillIdx;
    /// <summary>
    /// Rush length, taken from the rush message and compared with m_StateTimer in
    /// RushAttack_Update.
    /// </summary>
    protected float m_RushTimeMax;
    /// <summary>
    /// Effect spawned on entering the rush and stopped in RushAttack_Exit. It stays null when the
    /// skill has no hit effect.
    /// </summary>
    protected GameObject m_RushAttEff;

    protected Vector3 m_BasePos;
    /// <summary>
    /// Counter that alternates the two sounds in OnCinemaEff_1. Enable resets it to 0.
    /// </summary>
    protected int m_SleepCnt;


    public override void Init( int uid )
    {
        base.Init(uid);

        // Each skill comes from its assigned object through GetComponent. If that object lacks the
        // component, GetComponent returns null and the Init call that follows throws, so all three
        // skill objects must be assigned.
        m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
        m_ShootBulletSkill.Init();

        m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
        m_MonSpawnSkill.Init();

        m_RushAttackSkill = m_RushAttackSkillObj.GetComponent<RushAttackSkill>();
        m_RushAttackSkill.Init();

        m_MonSpawnSkill.m_SphereCol.enabled = false;

        // Only the shoot and rush states have exit handlers, and only the rush has an update
        // handler. The summon and ready states are left through OnSkillEnd.
        RegistState((int)eState.ShootAttack,        new StateFunc.EnterFunc(ShootAttack_Enter),         null, new StateFunc.ExitFunc(ShootAttack_Exit));
        RegistState((int)eState.MonSpawn,           new StateFunc.EnterFunc(MonSpawn_Enter),            null, null );
        RegistState((int)eState.RushAttackReady,    new StateFunc.EnterFunc(RushAttackReady_Enter),     null, null);
        RegistState((int)eState.RushAttack,         new StateFunc.EnterFunc(RushAttack_Enter),          new StateFunc.UpdateFunc(RushAttack_Update), new StateFunc.ExitFunc(RushAttack_Exit));

        RegistMsgHandler(eCmd.ShootAttack,     new OnMsgFunc(OnMsg_ShootAttack));
        RegistMsgHandler(eCmd.MonSpawnStart,   new OnMsgFunc(OnMsg_MonSpawnStart));
        RegistMsgHandler(eCmd.RushAttack,      new OnMsgFunc(OnMsg_RushAttack));

        // OnSkillEnd is timed at the full clip length, so it fires as the animation finishes.
        // OnSkillOn fires at the skill's hit time.
        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd",       m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn",        m_ShootBulletSkill.m_SkillHitTime);

        // Registers one event per entry in each time array; an empty array registers none.
        for (int i=0; i<m_ShootBulletSkill.m_SkillMoveStartTimes.Length; ++i)
        {
            RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveStart", m_ShootBulletSkill.m_SkillMoveStartTimes[i]);
        }
        for (int i = 0; i < m_ShootBulletSkill.m_SkillMoveEndTimes.Length; ++i)
        {
            RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveEnd", m_ShootBulletSkill.m_SkillMoveEndTimes[i]);
        }

        RegistAniEvt( m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd",         m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length );
        RegistAniEvt( m_MonSpawnSkill.m_SkillAniName, "OnSkillOn",          m_MonSpawnSkill.m_SkillHitTime );

        // With a ready animation, its end fires OnSkillEnd, which sees RushAttack1 and moves into
        // the rush. With an empty name no event is registered, and RushAttackReady_Enter goes
        // straight on instead.
        if (m_RushAttackSkill.m_ReadyAniName.Length > 0) { RegistAniEvt(m_RushAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RushAttackSkill.m_ReadyAniName).length); }

        if (m_bUseForCinema)
        {
            RegistAniEvt( "CutScene2", "OnCinemaEff_1", 0.3f );
            RegistAniEvt( "CutScene5", "OnCinemaEff_2", 1.43f );
        }
    }

    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        // Clears the per-spawn skill state so that values from an earlier Enable don't carry over,
        // and records the spawn point that GetBasePos returns.
        m_AttackTargetPos = Vector3.zero;
        m_CurSkillIdx = 0;
        m_RushTimeMax = 0f;
        m_RushAttEff = null;
        m_BasePos = pos;
        m_SleepCnt = 0;
    }

    //---------------------------------------------------------------------------------------------------
    public Vector3 GetBasePos()
    {
        return m_BasePos;
    }

    //---------------------------------------------------------------------------------------------------
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        // The STF, SLD and DWN reaction types are replaced by Min; every other type is left to the
        // base rule.
        if (srcType == EnumDefine.AttackedEffT.STF) return EnumDefine.AttackedEffT.Min;
        else if (srcType == EnumDefine.AttackedEffT.SLD) return EnumDefine.AttackedEffT.Min;
        else if (srcType == EnumDefine.AttackedEffT.DWN) return EnumDefine.AttackedEffT.Min;
        return base.ResearchAttEffType(srcType);
    }

    //---------------------------------------------------------------------------------------------------
    public ShootBulletSkill GetShootBulletSkill()
    {
        return m_ShootBulletSkill;
    }

    //---------------------------------------------------------------------------------------------------
    public MonSpawnSkill GetMonSpawnSkill()
    {
        return m_MonSpawnSkill;
    }

    //---------------------------------------------------------------------------------------------------
    public RushAttackSkill GetRushAttackSkill()
    {
        return m_RushAttackSkill;
    }

    //---------------------------------------------------------------------------------------------------
    public void OnRushAttackHit( _BaseCharacter enemy )
    {
        if( m_RushAttackSkill.m_AttackedSndId >= 0 ) SndManager.PlaySnd( m_RushAttackSkill.m_AttackedSndId, gameObject );
    }

    //---------------------------------------------------------------------------------------------------
    public override void OnAdventEvt()
    {
        base.OnAdventEvt();
        if (ObjectManager.m_MainCamObj != null) ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    //---------------------------------------------------------------------------------------------------
    public override void OnDieEvt()
    {
        base.OnDieEvt();
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    //---------------------------------------------------------------------------------------------------
    public void OnSkillEnd()
    {
        // The rush ready clip leads into the rush itself; every other skill returns to Idle.
        if (m_CurSkillIdx == (int)eSkillType.RushAttack1) ChangeState((int)eState.RushAttack);
        else ChangeState((int)StateParam.eState.Idle);
    }

    //---------------------------------------------------------------------------------------------------
    public void OnSkillOn()
    {
        // Shake, effect and sound always play here, but the shot reaches the controller only while
        // it is awake. m_Ctrl must be an Archer010_MonCtrl for the cast to succeed.
        if( m_CurSkillIdx == (int)eSkillType.ShootAttack1 )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if (m_ShootBulletSkill.m_HitEffId >= 0) FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position, 0f);
            if (m_ShootBulletSkill.m_HitSndId >= 0) SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, gameObject);

            if (m_Ctrl.IsAwake()) {
                Archer010_MonCtrl ctrl = (Archer010_MonCtrl)m_Ctrl;
                ctrl.OnShootAttack(m_ShootBulletSkill);
            }
        }
        else if( m_CurSkillIdx == (int)eSkillType.Summon1 )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if (m_MonSpawnSkill.m_HitEffId >= 0) FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position, 0f);
            if (m_MonSpawnSkill.m_HitSndId >= 0) SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);

            if (m_Ctrl.IsAwake()) {
                Archer010_MonCtrl ctrl = (Archer010_MonCtrl)m_Ctrl;
                ctrl.OnMonSpawn();
            }
        }
    }

    //---------------------------------------------------------------------------------------------------
    public void OnCinemaEff_1()
    {
        // Alternates by call count: the 1st and 3rd calls after Enable play 167, and the 2nd and
        // 4th play 168.
        int randIdx = m_SleepCnt % 2;
        if( randIdx == 0 )      SndManager.PlaySnd(167, gameObject);
        else                    SndManager.PlaySnd(168, gameObject);
        ++m_SleepCnt;
    }

    //---------------------------------------------------------------------------------------------------
    public void OnCinemaEff_2()
    {
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
        SndManager.PlaySnd(22, gameObject);
    }


    ////---------------------------------------------------------------------------------
    //// public function
    ////---------------------------------------------------------------------------------
    public void OnMsg_ShootAttack( BaseMsgData baseData )
    {
        ShootAttack_MsgData data = (ShootAttack_MsgData)baseData;
        // Snaps to the sent position and turns toward the target. The skill index comes from the
        // message, so OnSkillOn and OnSkillEnd act on that skill.
        gameObject.transform.position = data.pos.Get();
        Turn( data.targetPos.Get(), 0.2f );

        m_AttackTargetPos = data.targetPos.Get();
        m_CurSkillIdx = data.skillIdx;
        
        ChangeState( (int)eState.ShootAttack );
    }

    //---------------------------------------------------------------------------------
    // public function
    //---------------------------------------------------------------------------------
    public void OnMsg_MonSpawnStart( BaseMsgData baseData )
    {
        MonSpawnStart_MsgData data = (MonSpawnStart_MsgData)baseData;
        gameObject.transform.position = data.pos.Get();
        Look( data.dir.Get() );

        // Forced to Summon1 so that OnSkillOn takes the summon branch.
        m_CurSkillIdx = (int)eSkillType.Summon1;
        ChangeState( (int)eState.MonSpawn );
    }

    //---------------------------------------------------------------------------------
    // public function
    //---------------------------------------------------------------------------------
    public void OnMsg_RushAttack( BaseMsgData baseData )
    {
        RushAttack_MsgData data = (RushAttack_MsgData)baseData;
        gameObject.transform.position = data.pos.Get();

        // With a ready animation the body turns toward the target. Without one it faces the sent
        // direction at once.
        if (m_RushAttackSkill.m_ReadyAniName.Length > 0) Turn(data.targetPos.Get(), 0.2f);
        else Look( data.dir.Get() );

        m_CurSkillIdx = (int)eSkillType.RushAttack1;
        // For example, a value of 1.5 ends the rush once m_StateTimer reaches 1.5.
        m_RushTimeMax = data.timeMax;
        
        ChangeState( (int)eState.RushAttackReady );
    }

    //---------------------------------------------------------------------------------
    public override void Advent_Enter( StateParam param )
    {
        base.Advent_Enter( param );
    }

    //---------------------------------------------------------------------------------
    public override void Idle_Enter( StateParam param )
    {
        base.Idle_Enter( param );
    }

 //-------------------------------------------------------------------------------------------------------
    public void ShootAttack_Enter( StateParam param )
    {
        PlayAni( m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed );
    }

    //-------------------------------------------------------------------------------------------------------
    public void ShootAttack_Exit()
    {
        m_FBX.animation.Stop();
    }

    //-------------------------------------------------------------------------------------------------------
    public void MonSpawn_Enter( StateParam param )
    {
        PlayAni( m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1f );
    }

    //-------------------------------------------------------------------------------------------------------
    public void RushAttackReady_Enter( StateParam param )
    {
        // Plays the ready clip, its sound and the optional range effect, then waits for the clip's
        // end event. With no ready clip it enters the rush at once.
        if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
        {
            PlayAni(m_RushAttackSkill.m_ReadyAniName, 0.2f, false, 1f);
            if (m_RushAttackSkill.m_ReadySndId >= 0) SndManager.PlaySnd(m_RushAttackSkill.m_ReadySndId, gameObject);

            if (m_RushAttackSkill != null && m_RushAttackSkill.m_ShowRangeEff) PlayAttackRangeEff(gameObject, EnumDefine.SkillRangeT.Min);
        }
        else
        {
            ChangeState( (int)eState.RushAttack );
        }
    }

    //-------------------------------------------------------------------------------------------------------
    public void RushAttack_Enter( StateParam param )
    {
        // Heroes are ignored for collision during the rush. RushAttack_Exit turns collision back
        // on, so any way out of this state restores it.
        PlayHelper.IgnoreCollisionToHeros( gameObject, true );
        if (m_RushAttackSkill.m_HitEffId >= 0)
        {
            // The effect is aimed along the current facing and parented to the body so that it
            // travels with it.
            m_RushAttEff = FxManager.PlayEff(m_RushAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
            m_RushAttEff.SendMessage("Look", GetDirection());
            m_RushAttEff.transform.parent = gameObject.transform;
        }
        if (m_RushAttackSkill.m_HitSndId >= 0) SndManager.PlaySnd(m_RushAttackSkill.m_HitSndId, gameObject);

        PlayAni( m_RushAttackSkill.m_SkillAniName, 0.2f, false, m_RushAttackSkill.m_SkillAniSpeed );
    }

    //-------------------------------------------------------------------------------------------------------
    public void RushAttack_Update( float delta )
    {
        // A m_RushTimeMax of 0 ends the rush on the first update.
        m_StateTimer += delta;
        if (m_StateTimer >= m_RushTimeMax)
        {
            ChangeState((int)StateParam.eState.Idle);
            return;
        }

        // Speed is three times the base move speed along the facing; for example, MS 4 gives a
        // velocity of 12.
        float ms = GetStatusBase( EnumDefine.BaseStatT.MS );
        gameObject.rigidbody.velocity = GetDirection() * (ms * 3f);
    }

    //-------------------------------------------------------------------------------------------------------
    public void RushAttack_Exit()
    {
        PlayHelper.IgnoreCollisionToHeros( gameObject, false );
        FxManager.StopEff(m_RushAttEff);
    }
}

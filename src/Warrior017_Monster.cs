/*
 * Drives a monster with three skills (a ranged area attack, a bullet shot and a monster spawn)
 * plus a second spawn skill that is triggered after death. Commands arrive as messages. Each
 * handler snaps the position, faces a target or direction, stores the skill index and switches to
 * a registered state. Each state's enter method plays the skill clip, and animation events
 * registered in Init call OnSkillOn at hit times and OnSkillEnd when the clip ends. OnSkillOn
 * branches on m_CurSkillIdx to play feedback and, while the controller is awake, hands hits, shots
 * and spawns to Warrior017_MonCtrl.
 */
using UnityEngine;

public class Warrior017_Monster : _BaseMonster
{
    public float m_AttackSight;
    public float m_ChaseSight;
    public GameObject m_RangeAttackSkillObj;
    public GameObject m_ShootBulletSkillObj;
    public GameObject m_MonSpawnSkillObj;
    public GameObject m_2ndPhaseSpawnSkillObj;

    /// <summary>
    /// Ids of the three skill states this class adds through RegistState; Max is not registered.
    /// </summary>
    public enum eState
    {
        NearAttack = 15,
        ShootAttack = 16,
        MonSpawn = 17,
        Max,
    }

    protected RangeAttackSkill m_RangeAttackSkill;
    protected ShootBulletSkill m_ShootBulletSkill;
    protected MonSpawnSkill m_MonSpawnSkill;
    protected MonSpawnSkill m_2ndPhaseSpawnSkill;
    
    protected Vector3 m_AttackTargetPos;
    /// <summary>
    /// Selects the OnSkillOn branch: 0 is the range attack, 1 the bullet shot and 2 the spawn. It
    /// is set by the message handlers, not by the state, and reset to 0 in Enable.
    /// </summary>
    protected int     m_CurSkillIdx;

    protected Vector3 m_BasePos;

    /// <summary>
    /// Counts OnSkillOn calls within one range attack so that each hit can pick its own effect id
    /// and scale. It is reset in NearAttack_Enter and Enable.
    /// </summary>
    protected int m_CurAttackIdx;

    /// <summary>
    /// Resolves each skill component from its object and initializes it, then registers states,
    /// message handlers and animation events. The skill objects must carry their components, and
    /// the clip lengths are read from m_FBX, so this must run before any message is handled.
    /// </summary>
    public override void Init(int uid)
    {
        base.Init(uid);

        m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_RangeAttackSkill.Init();

        m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
        m_ShootBulletSkill.Init();
        
        m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
        m_MonSpawnSkill.Init();

        m_2ndPhaseSpawnSkill = m_2ndPhaseSpawnSkillObj.GetComponent<MonSpawnSkill>();
        m_2ndPhaseSpawnSkill.Init();

        // Both spawn-skill sphere colliders start disabled; afterwards only the range attack
        // collider is switched, in Advent_Enter, Idle_Enter and NearAttack_Exit.
        m_MonSpawnSkill.m_SphereCol.enabled = false;
        m_2ndPhaseSpawnSkill.m_SphereCol.enabled = false;

        RegistState( (int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit ); 
        RegistState( (int)eState.ShootAttack, ShootAttack_Enter, null, ShootAttack_Exit ); 
        RegistState( (int)eState.MonSpawn, MonSpawn_Enter, null, null ); 
        
        RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
        RegistMsgHandler(eCmd.ShootAttack, OnMsg_ShootAttack);
        RegistMsgHandler(eCmd.MonSpawnStart, OnMsg_MonSpawnStart);

        // OnSkillEnd is keyed to the full clip length, so the state ends when the animation
        // finishes. OnSkillOn fires at the main hit time and again at each extra hit time.
        // Example: a hit time of 0.4 with extra times 0.8 and 1.2 gives three OnSkillOn calls,
        // with m_CurAttackIdx at 0, 1 and 2.
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);

        for(int ii = 0; ii < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; ++ii)
        {
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[ii]);
        }

        // One move event is registered per listed time; an empty array registers none.
        for(int ii = 0; ii < m_RangeAttackSkill.m_SkillMoveStartTimes.Length; ++ii)
        {
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeAttackSkill.m_SkillMoveStartTimes[ii]);
        }

        for(int ii = 0; ii < m_RangeAttackSkill.m_SkillMoveEndTimes.Length; ++ii)
        {
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeAttackSkill.m_SkillMoveEndTimes[ii]);
        }

        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime);

        for(int ii = 0; ii < m_ShootBulletSkill.m_SkillMoveStartTimes.Length; ++ii)
        {
            RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveStart", m_ShootBulletSkill.m_SkillMoveStartTimes[ii]);
        }

        for(int ii = 0; ii < m_ShootBulletSkill.m_SkillMoveEndTimes.Length; ++ii)
        {
            RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveEnd", m_ShootBulletSkill.m_SkillMoveEndTimes[ii]);
        }

        // The spawn skill registers only its end event and a single hit event, with no move
        // events.
        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);   
    }

    /// <summary>
    /// Resets the per-activation attack state and records the spawn position as the base position
    /// returned by GetBasePos.
    /// </summary>
    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        m_AttackTargetPos = Vector3.zero;
        m_CurSkillIdx     = 0;

        m_BasePos         = pos;
        m_CurAttackIdx    = 0;
    }

    public Vector3 GetBasePos()
    {
        return m_BasePos;
    }

    /// <summary>
    /// Hit reactions STF, SLD and DWN are all mapped to Min; every other type is left to the base
    /// class.
    /// </summary>
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        if( srcType == EnumDefine.AttackedEffT.STF )
        {
            return EnumDefine.AttackedEffT.Min;
        }
        else if( srcType == EnumDefine.AttackedEffT.SLD )
        {
            return EnumDefine.AttackedEffT.Min;
        }
        else if( srcType == EnumDefine.AttackedEffT.DWN )
        {
            return EnumDefine.AttackedEffT.Min;
        }

        return base.ResearchAttEffType(srcType);
    }

    public RangeAttackSkill GetRangeAttackSkill()
    {
        return m_RangeAttackSkill;
    }

    public ShootBulletSkill GetShootBulletSkill()
    {
        return m_ShootBulletSkill;
    }

    public MonSpawnSkill GetMonSpawnSkill()
    {
        return m_MonSpawnSkill;
    }

    public MonSpawnSkill Get2ndPhaseSpawnSkill()
    {
        return m_2ndPhaseSpawnSkill;
    }

    /// <summary>
    /// Adds a Y camera shake to the base advent handling, skipped when no main camera object
    /// exists.
    /// </summary>
    public override void OnAdventEvt()
    {
        base.OnAdventEvt();

        if( ObjectManager.m_MainCamObj != null )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
        }
    }

    public override void OnDieEvt()
    {
        base.OnDieEvt();
    }

    /// <summary>
    /// After the base death handling, an awake controller is told to start the second-phase spawn.
    /// The cast requires m_Ctrl to be a Warrior017_MonCtrl.
    /// </summary>
    public override void OnDieEnd()
    {
        base.OnDieEnd();

        if( m_Ctrl.IsAwake() )
        {
            Warrior017_MonCtrl ctrl = (Warrior017_MonCtrl)m_Ctrl;
            ctrl.On2ndPhaseSpawn();
        }
    }

    /// <summary>
    /// Reached at the end of every registered skill clip; each skill returns to Walk regardless of
    /// m_CurSkillIdx.
    /// </summary>
    public void OnSkillEnd()
    {
        ChangeState((int)_BaseCharacter.eState.Walk);
    }
    
    /// <summary>
    /// Branches on m_CurSkillIdx rather than on the current state, so the index set by the last
    /// message decides which skill's hit runs.
    /// </summary>
    public void OnSkillOn()
    {
        if( m_CurSkillIdx == 0 )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if( m_RangeAttackSkill.m_HitSndId >= 0 )
            {
                SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);
            }

            int hitEffId = -1;
            float hitEffScale = 1f;
            // With custom ids, m_CurAttackIdx picks one, and an index past the end leaves -1 so no
            // effect plays. Without custom ids, every hit uses m_HitEffId. Example: ids {5, 9}
            // give effect 5, then 9, then none on the third hit.
            if (m_RangeAttackSkill.m_CustomHitEffIds.Length > 0)
            {
                if (m_CurAttackIdx < m_RangeAttackSkill.m_CustomHitEffIds.Length)
                {
                    hitEffId = m_RangeAttackSkill.m_CustomHitEffIds[m_CurAttackIdx];
                }
            }
            else
            {
                hitEffId = m_RangeAttackSkill.m_HitEffId;
            }

            // The scale stays 1 when the custom scale list is empty or shorter than the hit count.
            if (m_RangeAttackSkill.m_CustomHitEffScales.Length > 0)
            {
                if (m_CurAttackIdx < m_RangeAttackSkill.m_CustomHitEffScales.Length)
                {
                    hitEffScale = m_RangeAttackSkill.m_CustomHitEffScales[m_CurAttackIdx];
                }
            }

            if (hitEffId >= 0)
            {
                GameObject eff = FxManager.PlayEff(hitEffId, gameObject.transform.position, 0.5f);
                eff.SendMessage("Look", GetDirection());
                eff.SendMessage("SetEffScale", hitEffScale);
            }

            // After ResearchRangeSkillHit, each entry in m_HitEnemys is reported to the
            // controller, but only while the controller is awake.
            ResearchRangeSkillHit(m_RangeAttackSkill);

            if( m_Ctrl.IsAwake() )
            {
                if(m_HitEnemys.Count > 0)
                {
                    Warrior017_MonCtrl ctrl = (Warrior017_MonCtrl)m_Ctrl;

                    for(int ii=0; ii < m_HitEnemys.Count; ++ii)
                    {
                        ctrl.OnNearAttackHit( m_HitEnemys[ii], m_RangeAttackSkill );
                    }
                }
            }

            // Advances to the next hit's effect slot and empties the hit list even when nothing
            // was reported, so entries never carry over to the next OnSkillOn.
            m_CurAttackIdx++;
            m_HitEnemys.Clear();
        }
        else if( m_CurSkillIdx == 1 )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if( m_ShootBulletSkill.m_HitEffId >= 0 )
            {
                FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position);
            }

            if( m_ShootBulletSkill.m_HitSndId >= 0 )
            {
                SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, gameObject);
            }

            // The shot itself is handed to the controller, and only while the controller is awake.
            if( m_Ctrl.IsAwake() )
            {
                Warrior017_MonCtrl ctrl = (Warrior017_MonCtrl)m_Ctrl;
                ctrl.OnShootAttack(m_ShootBulletSkill);
            }
        }
        else if( m_CurSkillIdx == 2 )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if( m_MonSpawnSkill.m_HitEffId >= 0 )
            {
                FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position);
            }

            if( m_MonSpawnSkill.m_HitSndId >= 0 )
            {
                SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);
            }

            if( m_Ctrl.IsAwake() )
            {
                Warrior017_MonCtrl ctrl = (Warrior017_MonCtrl)m_Ctrl;
                ctrl.OnMonSpawn();
            }
        }
    }

    /// <summary>
    /// Snaps to the sent position and turns toward the target. The skill index must be stored
    /// before ChangeState so that the later OnSkillOn events take the range branch.
    /// </summary>
    public void OnMsg_NearAttack(BaseMsgData baseData)
    {
        NearAttack_MsgData data = (NearAttack_MsgData)baseData;

        gameObject.transform.position = data.pos.Get();

        Turn( data.targetPos.Get(), 0.2f );

        m_AttackTargetPos = data.targetPos.Get();
        m_CurSkillIdx     = data.skillIdx;

        ChangeState((int)eState.NearAttack);
    }

    public void OnMsg_ShootAttack(BaseMsgData baseData)
    {
        ShootAttack_MsgData data = (ShootAttack_MsgData)baseData;

        gameObject.transform.position = data.pos.Get();
        
        Turn( data.targetPos.Get(), 0.2f );

        m_AttackTargetPos = data.targetPos.Get();
        m_CurSkillIdx     = data.skillIdx;

        ChangeState((int)eState.ShootAttack);
    }

    /// <summary>
    /// A spawn always uses skill index 2 and faces the sent direction instead of a target.
    /// </summary>
    public void OnMsg_MonSpawnStart(BaseMsgData baseData)
    {
        MonSpawnStart_MsgData data = (MonSpawnStart_MsgData)baseData;

        gameObject.transform.position = data.pos.Get();

        Look( data.dir.Get() );

        m_CurSkillIdx = 2;

        ChangeState((int)eState.MonSpawn);
    }
    
    /// <summary>
    /// The range attack collider is switched off whenever the monster enters Advent or Idle.
    /// </summary>
    public override void Advent_Enter(StateParam param)
    {
        base.Advent_Enter(param);

        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public override void Idle_Enter(StateParam param)
    {
        base.Idle_Enter(param);

        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    /// <summary>
    /// Resets the hit counter for this attack and turns off collision with heroes, which
    /// NearAttack_Exit restores. It then plays the skill clip and shows a circular range marker
    /// when the skill asks for one.
    /// </summary>
    public void NearAttack_Enter(StateParam param)
    {
        m_CurAttackIdx = 0;

        PlayHelper.IgnoreCollisionToHeros(gameObject, true);
        PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

        if(m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
        {
            PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
        }
    }

    /// <summary>
    /// Undoes the enter step however the state is left: hero collision comes back on, the animation
    /// stops and the range collider is disabled.
    /// </summary>
    public void NearAttack_Exit()
    {
        PlayHelper.IgnoreCollisionToHeros(gameObject, false);
        m_FBX.animation.Stop();
        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    /// <summary>
    /// Uses the same hero-collision handling as the near attack, restored in ShootAttack_Exit.
    /// </summary>
    public void ShootAttack_Enter(StateParam param)
    {
        PlayHelper.IgnoreCollisionToHeros(gameObject, true);
        PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
    }

    public void ShootAttack_Exit()
    {
        PlayHelper.IgnoreCollisionToHeros(gameObject, false);
        m_FBX.animation.Stop();
    }

    /// <summary>
    /// Only plays the clip; the spawn's hit and end come from the events registered in Init.
    /// </summary>
    public void MonSpawn_Enter(StateParam param)
    {
        PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false);
    }
}

/*
 * Runs a monster with two area attacks and a summon on the state machine inherited from
 * _BaseMonster. Command messages snap the monster to a position, set m_CurSkillIdx and change
 * state. The animation events registered in Init then call OnSkillOn at hit times and OnSkillEnd
 * at clip end, which returns to Idle. m_CurSkillIdx selects the single area skill (0), the twin
 * skill (1) or the summon (2). The twin skill can hit several times per clip; m_CurAttackIdx
 * counts those hits and picks a per-hit effect, scale and sound. Hits and spawns are handed to the
 * Warrior012_MonCtrl controller only while it is awake.
 */
using UnityEngine;

public class Warrior012_Monster : _BaseMonster
{
    public float m_AttackSight;
    public float m_ChaseSight;
    public GameObject m_RangeAttackSkillObj;
    public GameObject m_RangeTwinAttackSkillObj;
    public GameObject m_MonSpawnSkillObj;

    protected RangeAttackSkill m_RangeAttackSkill;
    /// <summary>
    /// A second RangeAttackSkill used for the multi-hit attack. Its custom per-hit effect, scale
    /// and sound arrays are read in OnSkillOn.
    /// </summary>
    protected RangeAttackSkill m_RangeTwinAttackSkill;
    protected MonSpawnSkill m_MonSpawnSkill;

    protected Vector3 m_AttackTargetPos;
    protected int m_CurSkillIdx;
    protected Vector3 m_BasePos;
    /// <summary>
    /// Index of the next twin-skill hit. NearAttack_Enter resets it to zero and OnSkillOn
    /// increments it after each twin hit.
    /// </summary>
    protected int m_CurAttackIdx;

    public enum eState
    {
        /// <summary>
        /// Numbering starts at the base enum's Max so these states get ids that follow on from the
        /// base monster states.
        /// </summary>
        NearAttack = (int)_BaseMonster.eState.Max,                      // 근거리 스킬
        MonSpawn,                                                       // 소환
        Max,
    }

    public override void Init(int uid)
    {
        base.Init(uid);

        m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_RangeAttackSkill.Init();

        m_RangeTwinAttackSkill = m_RangeTwinAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_RangeTwinAttackSkill.Init();

        m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
        m_MonSpawnSkill.Init();

        // The summon collider is switched off once here, and this class never switches it back on.
        m_MonSpawnSkill.m_SphereCol.enabled = false;

        RegistState((int)eState.NearAttack, new StateFunc.EnterFunc(NearAttack_Enter), null, new StateFunc.ExitFunc(NearAttack_Exit));
        RegistState((int)eState.MonSpawn, new StateFunc.EnterFunc(MonSpawn_Enter), null, null);

        RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
        RegistMsgHandler(eCmd.MonSpawnStart, OnMsg_MonSpawnStart);

        // Both area skills register OnSkillOn and OnSkillEnd on their own clips. The handler still
        // branches on m_CurSkillIdx, not on which clip fired.
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
        for (int i = 0; i < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; ++i)
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);
        for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveStartTimes.Length; ++i)
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeAttackSkill.m_SkillMoveStartTimes[i]);
        for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveEndTimes.Length; ++i)
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeAttackSkill.m_SkillMoveEndTimes[i]);

        RegistAniEvt(m_RangeTwinAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeTwinAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeTwinAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeTwinAttackSkill.m_SkillHitTime);
        for (int i = 0; i < m_RangeTwinAttackSkill.m_ExtraSkillHitTimes.Length; ++i)
            RegistAniEvt(m_RangeTwinAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeTwinAttackSkill.m_ExtraSkillHitTimes[i]);
        for (int i = 0; i < m_RangeTwinAttackSkill.m_SkillMoveStartTimes.Length; ++i)
            RegistAniEvt(m_RangeTwinAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeTwinAttackSkill.m_SkillMoveStartTimes[i]);
        for (int i = 0; i < m_RangeTwinAttackSkill.m_SkillMoveEndTimes.Length; ++i)
            RegistAniEvt(m_RangeTwinAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeTwinAttackSkill.m_SkillMoveEndTimes[i]);

        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);
    }

    public override void Enable(Vector3 pos)
    {
        // Runs on every spawn and clears the skill selector and hit counter. The spawn position is
        // stored for GetBasePos.
        base.Enable(pos);

        m_AttackTargetPos = Vector3.zero;
        m_CurSkillIdx = 0;
        m_BasePos = pos;
        m_CurAttackIdx = 0;
    }

    public Vector3 GetBasePos()
    {
        return m_BasePos;
    }

    /// <summary>
    /// The three listed hit-reaction types become AttackedEffT.Min, and every other type goes
    /// through the base mapping.
    /// </summary>
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        // 항상 강직이 나오도록 함
        if (srcType == EnumDefine.AttackedEffT.STF)
            return EnumDefine.AttackedEffT.Min;
        if (srcType == EnumDefine.AttackedEffT.SLD)
            return EnumDefine.AttackedEffT.Min;
        if (srcType == EnumDefine.AttackedEffT.DWN)
            return EnumDefine.AttackedEffT.Min;

        return base.ResearchAttEffType(srcType);
    }

    public RangeAttackSkill GetRangeAttackSkill()
    {
        return m_RangeAttackSkill;
    }

    public RangeAttackSkill GetRangeTwinAttackSkill()
    {
        return m_RangeTwinAttackSkill;
    }

    public MonSpawnSkill GetMonSpawnSkill()
    {
        return m_MonSpawnSkill;
    }

    public override void OnAdventEvt()
    {
        base.OnAdventEvt();

        // The camera object is checked for null here before the shake message is sent.
        if (ObjectManager.m_MainCamObj != null)
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    public override void OnDieEvt()
    {
        base.OnDieEvt();

        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    public void OnSkillEnd()
    {
        // Every skill in this class returns to Idle when its clip ends, since there is no
        // follow-up state.
        ChangeState((int)_BaseMonster.eState.Idle);
    }

    public void OnSkillOn()
    {
        if (m_CurSkillIdx == 0)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if (m_RangeAttackSkill.m_HitEffId >= 0)
            {
                GameObject newEff = FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, gameObject.transform.position, 0.0f);
                newEff.SendMessage("Look", GetDirection());
                newEff.SendMessage("SetEffScale", 2.0f);
            }

            if (m_RangeAttackSkill.m_HitSndId >= 0)
                SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);

            // Hit detection for the single area skill. Targets are read from m_HitEnemys, which is
            // cleared afterward so the next hit time starts empty.
            ResearchRangeSkillHit(m_RangeAttackSkill);
            if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
            {
                Warrior012_MonCtrl monCtrl = (Warrior012_MonCtrl)m_Ctrl;

                for (int i = 0; i < m_HitEnemys.Count; ++i)
                    monCtrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
            }
            m_HitEnemys.Clear();
        }
        else if (m_CurSkillIdx == 1)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            // Defaults: -1 means no effect or sound, and the scale is 2 unless a custom scale is
            // given.
            int skillHitEffId = -1;
            int skillHitSndId = -1;
            float skillHitEffScale = 2.0f;

            // If the custom id list is non-empty, it is indexed by hit number. A hit past the
            // list's end gets no effect rather than the default id. For example, with two custom
            // ids, the third hit plays none.
            if (m_RangeTwinAttackSkill.m_CustomHitEffIds.Length > 0)
            {
                if (m_CurAttackIdx < m_RangeTwinAttackSkill.m_CustomHitEffIds.Length)
                    skillHitEffId = m_RangeTwinAttackSkill.m_CustomHitEffIds[m_CurAttackIdx];
            }
            else
            {
                skillHitEffId = m_RangeTwinAttackSkill.m_HitEffId;
            }

            // Custom scales follow the same indexing. A hit past the end keeps the default 2.0.
            if (m_RangeTwinAttackSkill.m_CustomHitEffScales.Length > 0)
            {
                if (m_CurAttackIdx < m_RangeTwinAttackSkill.m_CustomHitEffScales.Length)
                    skillHitEffScale = m_RangeTwinAttackSkill.m_CustomHitEffScales[m_CurAttackIdx];
            }

            if( skillHitEffId >= 0 )
            {
                GameObject newEff = FxManager.PlayEff(skillHitEffId, gameObject.transform.position, 0.5f);
                newEff.SendMessage("Look", GetDirection());
                newEff.SendMessage("SetEffScale", skillHitEffScale);
            }

            // The sound follows the same rule: a non-empty custom list is indexed by hit, and past
            // its end the hit plays nothing.
            if (m_RangeTwinAttackSkill.m_CustomHitSndIds.Length > 0)
            {
                if (m_CurAttackIdx < m_RangeTwinAttackSkill.m_CustomHitSndIds.Length)
                    skillHitSndId = m_RangeTwinAttackSkill.m_CustomHitSndIds[m_CurAttackIdx];
            }
            else
            {
                skillHitSndId = m_RangeTwinAttackSkill.m_HitSndId;
            }

            if (skillHitSndId >= 0)
                SndManager.PlaySnd(skillHitSndId, gameObject);

            // Hit detection for the twin skill. Its targets go to the controller with the twin
            // skill as the source.
            ResearchRangeSkillHit(m_RangeTwinAttackSkill);
            if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
            {
                Warrior012_MonCtrl monCtrl = (Warrior012_MonCtrl)m_Ctrl;

                for (int i = 0; i < m_HitEnemys.Count; ++i)
                    monCtrl.OnNearAttackHit(m_HitEnemys[i], m_RangeTwinAttackSkill);
            }
            // Advanced after each twin hit whether or not anything was hit, so the next hit time
            // reads the next custom entry.
            m_CurAttackIdx++;
            m_HitEnemys.Clear();
        }
        else if (m_CurSkillIdx == 2)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if (m_MonSpawnSkill.m_HitEffId >= 0)
                FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position, 0.0f);
            if (m_MonSpawnSkill.m_HitSndId >= 0)
                SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);

            if (m_Ctrl.IsAwake())
            {
                Warrior012_MonCtrl monCtrl = (Warrior012_MonCtrl)m_Ctrl;
                monCtrl.OnMonSpawn();
            }
        }
    }

    public void OnMsg_NearAttack(BaseMsgData baseData)
    {
        NearAttack_MsgData recvData = (NearAttack_MsgData)baseData;

        gameObject.transform.position = recvData.pos.Get();
        Turn(recvData.targetPos.Get(), 0.2f);

        m_AttackTargetPos = recvData.targetPos.Get();
        m_CurSkillIdx = recvData.skillIdx;

        ChangeState((int)eState.NearAttack);
    }

    public void OnMsg_MonSpawnStart(BaseMsgData baseData)
    {
        MonSpawnStart_MsgData recvData = (MonSpawnStart_MsgData)baseData;

        gameObject.transform.position = recvData.pos.Get();
        Look(recvData.dir.Get());

        // Summon messages carry no index, so the summon branch number is set here.
        m_CurSkillIdx = 2;

        ChangeState((int)eState.MonSpawn);
    }

    public override void Advent_Enter(StateParam param)
    {
        base.Advent_Enter(param);

        // Advent and Idle both switch off the colliders of both area skills, so they are disabled
        // outside an attack.
        m_RangeAttackSkill.m_SphereCol.enabled = false;
        m_RangeTwinAttackSkill.m_SphereCol.enabled = false;
    }

    public override void Idle_Enter(StateParam param)
    {
        base.Idle_Enter(param);

        m_RangeAttackSkill.m_SphereCol.enabled = false;
        m_RangeTwinAttackSkill.m_SphereCol.enabled = false;
    }

    public void NearAttack_Enter(StateParam param)
    {
        // Collision with heroes is ignored for the length of the attack and restored in
        // NearAttack_Exit. Indexes other than 0 and 1 play no animation here.
        PlayHelper.IgnoreCollisionToHeros(gameObject, true);

        if (m_CurSkillIdx == 0)
        {
            PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

            if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
                PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);            
        }
        else if (m_CurSkillIdx == 1)
        {
            // Resetting here makes each twin attack read its custom per-hit arrays from the first
            // entry.
            m_CurAttackIdx = 0;
            PlayAni(m_RangeTwinAttackSkill.m_SkillAniName, 0.2f, false, m_RangeTwinAttackSkill.m_SkillAniSpeed);

            if (m_RangeTwinAttackSkill != null && m_RangeTwinAttackSkill.m_ShowRangeEff)
                PlayAttackRangeEff(m_RangeTwinAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);                        
        }
    }

    public void NearAttack_Exit()
    {
        // Undoes NearAttack_Enter: hero collisions are turned back on and the clip is stopped so
        // an interrupted attack does not keep playing. Both colliders are switched off whichever
        // skill was used.
        PlayHelper.IgnoreCollisionToHeros(gameObject, false);

        m_FBX.animation.Stop();

        m_RangeAttackSkill.m_SphereCol.enabled = false;
        m_RangeTwinAttackSkill.m_SphereCol.enabled = false;
    }

    public void MonSpawn_Enter(StateParam param)
    {
        PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1.0f);
    }
}

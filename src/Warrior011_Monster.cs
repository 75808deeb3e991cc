/*
 * Runs a monster with four skills (an area attack, a bullet shot, a summon and a rush) on the
 * state machine inherited from _BaseMonster. Each OnMsg_* handler snaps the monster to the
 * position in the message, faces it, records m_CurSkillIdx and changes state. Each state's Enter
 * plays the skill animation, and the animation events registered in Init later call OnSkillOn at
 * hit times and OnSkillEnd when a clip ends. m_CurSkillIdx is the shared value those event
 * handlers branch on: 0 area, 1 shoot, 2 summon, 3 rush. Damage, bullets and spawning are handed
 * to the Warrior011_MonCtrl controller, and only while it is awake. Init must run before Enable
 * and before any message arrives.
 */
using UnityEngine;

public class Warrior011_Monster : _BaseMonster
{
    public float m_AttackSight;
    public float m_ChaseSight;
    public GameObject m_RangeAttackSkillObj;
    public GameObject m_ShootBulletSkillObj;
    public GameObject m_MonSpawnSkillObj;
    public GameObject m_RushAttackSkillObj;
    public bool m_bUseForCinema = false;                    // 컷씬 연계시에는 커스텀으로 구현해서 사용함

    /// <summary>
    /// Skill components taken from the matching *Obj fields in Init. The state and event handlers
    /// below dereference them directly, so they are only usable after Init.
    /// </summary>
    protected RangeAttackSkill m_RangeAttackSkill;
    protected ShootBulletSkill m_ShootBulletSkill;
    protected MonSpawnSkill m_MonSpawnSkill;
    protected RushAttackSkill m_RushAttackSkill;

    /// <summary>
    /// Target position copied from attack messages and reset to zero in Enable.
    /// </summary>
    protected Vector3 m_AttackTargetPos;
    /// <summary>
    /// Picks the branch in OnSkillOn and OnSkillEnd: 0 area, 1 shoot, 2 summon, 3 rush. The attack
    /// messages set it from their payload, and the summon and rush handlers set it to fixed values.
    /// </summary>
    protected int m_CurSkillIdx;
    /// <summary>
    /// Rush duration in seconds, taken from the rush message and compared against m_StateTimer in
    /// RushAttack_Update.
    /// </summary>
    protected float m_RushTimeMax;
    /// <summary>
    /// Effect instance created in RushAttack_Enter, parented to this object, and stopped in
    /// RushAttack_Exit.
    /// </summary>
    protected GameObject m_RushAttEff;
    /// <summary>
    /// Position passed to Enable, returned unchanged by GetBasePos.
    /// </summary>
    protected Vector3 m_BasePos;
    /// <summary>
    /// Counts OnCinemaEff_1 calls so the cutscene alternates between two sounds. Enable resets it
    /// to zero.
    /// </summary>
    protected int m_SleepCnt;

    public enum eState
    {
        /// <summary>
        /// Numbering starts at the base enum's Max so these states get ids that follow on from the
        /// base monster states.
        /// </summary>
        NearAttack = (int)_BaseMonster.eState.Max,                      // 근거리 스킬
        ShootAttack,                                                    // 원거리 스킬
        MonSpawn,                                                       // 소환
        RushAttackReady,                                                // 돌진 스킬 준비
        RushAttack,                                                     // 돌진 스킬
        Max,
    }

    public override void Init(int uid)
    {
        base.Init(uid);

        // GetComponent returns null if the skill object lacks the component, and the Init call on
        // the next line would then throw.
        m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_RangeAttackSkill.Init();

        m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
        m_ShootBulletSkill.Init();

        m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
        m_MonSpawnSkill.Init();

        m_RushAttackSkill = m_RushAttackSkillObj.GetComponent<RushAttackSkill>();
        m_RushAttackSkill.Init();

        // The summon collider is switched off once here, and nothing in this class switches it
        // back on.
        m_MonSpawnSkill.m_SphereCol.enabled = false;

        // The arguments are the enter, update and exit callbacks. Only RushAttack has an update
        // callback, because it moves the body every frame until its timer runs out.
        RegistState((int)eState.NearAttack, new StateFunc.EnterFunc(NearAttack_Enter), null, new StateFunc.ExitFunc(NearAttack_Exit));
        RegistState((int)eState.ShootAttack, new StateFunc.EnterFunc(ShootAttack_Enter), null, new StateFunc.ExitFunc(ShootAttack_Exit));
        RegistState((int)eState.MonSpawn, new StateFunc.EnterFunc(MonSpawn_Enter), null, null);
        RegistState((int)eState.RushAttackReady, new StateFunc.EnterFunc(RushAttackReady_Enter), null, null);
        RegistState((int)eState.RushAttack, new StateFunc.EnterFunc(RushAttack_Enter), new StateFunc.UpdateFunc(RushAttack_Update), new StateFunc.ExitFunc(RushAttack_Exit));

        RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
        RegistMsgHandler(eCmd.ShootAttack, OnMsg_ShootAttack);
        RegistMsgHandler(eCmd.MonSpawnStart, OnMsg_MonSpawnStart);
        RegistMsgHandler(eCmd.RushAttack, OnMsg_RushAttack);

        // OnSkillEnd fires at the clip's full length, so the state changes only when the animation
        // completes. OnSkillOn fires at the main hit time and again at each extra hit time, so one
        // playback can deal damage several times.
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
        for (int i = 0; i < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; ++i)
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);
        for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveStartTimes.Length; ++i)
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeAttackSkill.m_SkillMoveStartTimes[i]);
        for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveEndTimes.Length; ++i)
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeAttackSkill.m_SkillMoveEndTimes[i]);

        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime);
        for (int i = 0; i < m_ShootBulletSkill.m_SkillMoveStartTimes.Length; ++i)
            RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveStart", m_ShootBulletSkill.m_SkillMoveStartTimes[i]);
        for (int i = 0; i < m_ShootBulletSkill.m_SkillMoveEndTimes.Length; ++i)
            RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveEnd", m_ShootBulletSkill.m_SkillMoveEndTimes[i]);

        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);

        // The rush has no hit events; only its optional ready clip gets an end event. That event
        // reaches OnSkillEnd with m_CurSkillIdx 3, which starts the actual rush.
        if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
            RegistAniEvt(m_RushAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RushAttackSkill.m_ReadyAniName).length);

        // Cutscene clip events are registered only for instances flagged for cinema use.
        if (m_bUseForCinema)
        {
            RegistAniEvt("CutScene2", "OnCinemaEff_1", 0.3f);       // 참교도 소환시
            RegistAniEvt("CutScene5", "OnCinemaEff_2", 1.43f);      // 파편에 데미지 나올때
        }
    }

    public override void Enable(Vector3 pos)
    {
        // Runs on every spawn and clears the per-life skill state, so a reused monster starts with
        // skill 0, no rush time and no rush effect.
        base.Enable(pos);

        m_AttackTargetPos = Vector3.zero;
        m_CurSkillIdx = 0;
        m_RushTimeMax = 0.0f;
        m_RushAttEff = null;
        m_BasePos = pos;
        m_SleepCnt = 0;
    }

    public Vector3 GetBasePos()
    {
        return m_BasePos;
    }

    /// <summary>
    /// The three listed hit-reaction types are replaced by AttackedEffT.Min, and every other type
    /// goes through the base mapping unchanged.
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

    public ShootBulletSkill GetShootBulletSkill()
    {
        return m_ShootBulletSkill;
    }

    public MonSpawnSkill GetMonSpawnSkill()
    {
        return m_MonSpawnSkill;
    }

    public RushAttackSkill GetRushAttackSkill()
    {
        return m_RushAttackSkill;
    }

    public void OnRushAttackHit(_BaseCharacter enemy)
    {
        // Ids below zero mean no sound is configured; the same convention applies to every effect
        // and sound id check in this file.
        if (m_RushAttackSkill.m_AttackedSndId >= 0)
            SndManager.PlaySnd(m_RushAttackSkill.m_AttackedSndId, gameObject);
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
        // Skill 3 reaches this point only through the ready clip's end event, so it moves on to
        // RushAttack. Every other skill returns to Idle when its clip ends.
        if (m_CurSkillIdx == 3)
            ChangeState((int)eState.RushAttack);
        else
            ChangeState((int)_BaseMonster.eState.Idle);
    }

    /// <summary>
    /// Called from animation events at hit times. It reads m_CurSkillIdx to decide which skill's
    /// effect, sound and controller callback to run.
    /// </summary>
    public void OnSkillOn()
    {
        if (m_CurSkillIdx == 0)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if (m_RangeAttackSkill.m_HitEffId >= 0)
            {
                // The hit effect is aimed along the monster's facing and scaled by 2.
                GameObject newEff = FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, gameObject.transform.position, 0.0f);
                newEff.SendMessage("Look", GetDirection());
                newEff.SendMessage("SetEffScale", 2.0f);
            }

            if (m_RangeAttackSkill.m_HitSndId >= 0)
                SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);

            // Hit detection for the area skill. The targets are then read from m_HitEnemys, which
            // is cleared at the end of this branch even when the controller is asleep, so each hit
            // time starts from an empty list.
            ResearchRangeSkillHit(m_RangeAttackSkill);
            // Hits are reported to the controller only when it is awake and at least one enemy was
            // found.
            if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
            {
                Warrior011_MonCtrl monCtrl = (Warrior011_MonCtrl)m_Ctrl;

                for (int i = 0; i < m_HitEnemys.Count; ++i)
                    monCtrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
            }
            m_HitEnemys.Clear();
        }
        else if (m_CurSkillIdx == 1)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if (m_ShootBulletSkill.m_HitEffId >= 0)
                FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position, 0.0f);
            if (m_ShootBulletSkill.m_HitSndId >= 0)
                SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, gameObject);

            // Bullet creation is left to the controller, and it happens only while the controller
            // is awake.
            if (m_Ctrl.IsAwake())
            {
                Warrior011_MonCtrl monCtrl = (Warrior011_MonCtrl)m_Ctrl;
                monCtrl.OnShootAttack(m_ShootBulletSkill);
            }
        }
        else if (m_CurSkillIdx == 2)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if (m_MonSpawnSkill.m_HitEffId >= 0)
                FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position, 0.0f);
            if (m_MonSpawnSkill.m_HitSndId >= 0)
                SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);

            // Monster spawning is done by the controller, and only while it is awake.
            if (m_Ctrl.IsAwake())
            {
                Warrior011_MonCtrl monCtrl = (Warrior011_MonCtrl)m_Ctrl;
                monCtrl.OnMonSpawn();
            }
        }
    }

    // 컷씬용 Evt
    public void OnCinemaEff_1()
    {
        // Alternates between two sounds on each call. Calls 1, 3 and 5 play the first id, and
        // calls 2 and 4 play the second, because the count is taken modulo 2 before it is
        // incremented.
        int cur = m_SleepCnt % 2;

        if (cur == 0)
            SndManager.PlaySnd(167, gameObject);
        else
            SndManager.PlaySnd(168, gameObject);

        m_SleepCnt += 1;
    }

    public void OnCinemaEff_2()
    {
        // Event at the CutScene5 time registered in Init: it shakes the camera along Y and plays
        // one fixed sound.
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
        SndManager.PlaySnd(22, gameObject);
    }

    public void OnMsg_NearAttack(BaseMsgData baseData)
    {
        NearAttack_MsgData recvData = (NearAttack_MsgData)baseData;

        // The position is overwritten from the message before turning, so the attack starts from
        // the position the message gives.
        gameObject.transform.position = recvData.pos.Get();
        Turn(recvData.targetPos.Get(), 0.2f);

        m_AttackTargetPos = recvData.targetPos.Get();
        // The skill index from the message decides which OnSkillOn branch the NearAttack state's
        // hit events run.
        m_CurSkillIdx = recvData.skillIdx;

        ChangeState((int)eState.NearAttack);
    }

    public void OnMsg_ShootAttack(BaseMsgData baseData)
    {
        // Same flow as OnMsg_NearAttack, but it enters the ShootAttack state.
        ShootAttack_MsgData recvData = (ShootAttack_MsgData)baseData;

        gameObject.transform.position = recvData.pos.Get();
        Turn(recvData.targetPos.Get(), 0.2f);

        m_AttackTargetPos = recvData.targetPos.Get();
        m_CurSkillIdx = recvData.skillIdx;

        ChangeState((int)eState.ShootAttack);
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

    public void OnMsg_RushAttack(BaseMsgData baseData)
    {
        RushAttack_MsgData recvData = (RushAttack_MsgData)baseData;

        gameObject.transform.position = recvData.pos.Get();

        // With a ready clip the monster turns toward the target while winding up. Without one it
        // snaps to the given direction, because the rush starts in the same frame.
        if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
            Turn(recvData.targetPos.Get(), 0.2f);
        else
            Look(recvData.dir.Get());

        // Index 3 makes the ready clip's end event in OnSkillEnd start the rush instead of
        // returning to Idle.
        m_CurSkillIdx = 3;
        m_RushTimeMax = recvData.timeMax;

        ChangeState((int)eState.RushAttackReady);
    }

    public override void Advent_Enter(StateParam param)
    {
        base.Advent_Enter(param);

        // Advent and Idle both switch off the area skill's collider, so it is disabled outside the
        // attack.
        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public override void Idle_Enter(StateParam param)
    {
        base.Idle_Enter(param);

        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public void NearAttack_Enter(StateParam param)
    {
        // Collision with heroes is ignored for the length of the attack and restored in
        // NearAttack_Exit.
        PlayHelper.IgnoreCollisionToHeros(gameObject, true);

        PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

        if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
            PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
    }

    public void NearAttack_Exit()
    {
        PlayHelper.IgnoreCollisionToHeros(gameObject, false);

        // Stopping the clip on exit keeps an interrupted attack from playing on into the next
        // state.
        m_FBX.animation.Stop();

        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public void ShootAttack_Enter(StateParam param)
    {
        PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
    }

    public void ShootAttack_Exit()
    {
        m_FBX.animation.Stop();
    }

    public void MonSpawn_Enter(StateParam param)
    {
        PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1.0f);
    }

    /// <summary>
    /// With a ready clip, the state waits for that clip's end event. Without one, it moves straight
    /// into RushAttack.
    /// </summary>
    public void RushAttackReady_Enter(StateParam param)
    {
        if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
        {
            PlayAni(m_RushAttackSkill.m_ReadyAniName, 0.2f, false, 1.0f);
            if (m_RushAttackSkill.m_ReadySndId >= 0)
                SndManager.PlaySnd(m_RushAttackSkill.m_ReadySndId, gameObject);
            // The range indicator is spawned on the monster itself with SkillRangeT.Min, not on
            // the skill object.
            if (m_RushAttackSkill != null && m_RushAttackSkill.m_ShowRangeEff)
                PlayAttackRangeEff(gameObject, EnumDefine.SkillRangeT.Min);
        }
        else
        {
            ChangeState((int)eState.RushAttack);
        }
   }

    public void RushAttack_Enter(StateParam param)
    {
        PlayHelper.IgnoreCollisionToHeros(gameObject, true);

        if (m_RushAttackSkill.m_HitEffId >= 0)
        {
            // The effect is parented to the monster so it travels with the rush, and it is kept in
            // m_RushAttEff so the exit callback can stop it.
            m_RushAttEff = FxManager.PlayEff(m_RushAttackSkill.m_HitEffId, gameObject.transform.position, 0.0f);
            m_RushAttEff.SendMessage("Look", GetDirection());
            m_RushAttEff.transform.parent = gameObject.transform;
        }

        if (m_RushAttackSkill.m_HitSndId >= 0)
            SndManager.PlaySnd(m_RushAttackSkill.m_HitSndId, gameObject);

        PlayAni(m_RushAttackSkill.m_SkillAniName, 0.2f, false, m_RushAttackSkill.m_SkillAniSpeed);
    }

    /// <summary>
    /// Moves the monster along its facing each frame until the accumulated state time reaches
    /// m_RushTimeMax. For example, with a max of 1.5 and a delta of 0.02, the rush lasts about 75
    /// updates.
    /// </summary>
    public void RushAttack_Update(float delta)
    {
        m_StateTimer += delta;
        if (m_StateTimer >= m_RushTimeMax)
        {
            ChangeState((int)_BaseMonster.eState.Idle);
            // Returning here keeps the method from setting a velocity after the state has already
            // changed to Idle.
            return;
        }

        // Rush speed is three times the base move-speed stat. For example, a stat of 4 gives a
        // velocity of 12 along GetDirection().
        float moveSpeed = GetStatusBase(EnumDefine.BaseStatT.MS) * 3.0f;
        gameObject.rigidbody.velocity = GetDirection() * moveSpeed;
    }

    public void RushAttack_Exit()
    {
        // Undoes what RushAttack_Enter set up: hero collisions are turned back on and the rush
        // effect is stopped.
        PlayHelper.IgnoreCollisionToHeros(gameObject, false);

        FxManager.StopEff(m_RushAttEff);
    }
}

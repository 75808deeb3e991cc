/*
 * Runs a raid boss monster as a state machine on top of _BaseMonster. Init fetches six skill
 * components, registers ten extra states, six message handlers and timed animation events. Each
 * message handler snaps the position, records the target and m_CurSkillIdx, then changes state.
 * That state's Enter plays a skill clip whose events call OnSkillOn at the hit time and OnSkillEnd
 * at the clip's end. Both callbacks branch on m_CurSkillIdx, not on the state, so the two must be
 * set together. The jump-out path leaves the monster unhittable until a JumpIn message lands it
 * back in Idle.
 */
using UnityEngine;

public class Raid002_Monster : _BaseMonster
{
    /// <summary>
    /// These states extend the base monster's. Values begin at 15 and are passed as ints to
    /// RegistState and ChangeState alongside _BaseMonster.eState values such as Idle. Max is never
    /// registered.
    /// </summary>
    public enum eState
    {
        NearAttack	        = 15,
        NearJumpAttack      = 16,
        MonSpawn            = 17,
        ShootAttack         = 18,
        DropBulletAttack    = 19,
        SpecialAttack       = 20,
        JumpOut	            = 21,
        OutIdle	            = 22,
        JumpIn	            = 23,
        InIdle	            = 24,
        Max                 = 25
    }

    public float m_AttackSight = 0.0f;
    public float m_ChaseSight = 0.0f;
    public GameObject m_RangeAttackSkillObj;
    public GameObject m_RangeJumpAttackSkillObj;
    public GameObject m_MonSpawnSkillObj;
    public GameObject m_ShootBulletSkillObj;
    public GameObject m_DropBulletSkillObj;
    public GameObject m_SpecialAttackSkillObj;
    public GameObject m_HeadDummyObj;
    public EnumDefine.MonGrade m_DragonHeartMonGrade;
    public int m_DragonHeartMonId = 93;
    public EnumDefine.eMonSpecialAttackType m_SpecialAttackType;
    public float m_SpecialAttackDelayTime = 10.0f;
    public int[] m_GenSkullCustomSpells;
    public int[] m_DieSkullCustomSpells;

    /// <summary>
    /// Filled in Init from the matching *Obj fields. Three are RangeAttackSkill instances, used for
    /// the near, near-jump and special attacks.
    /// </summary>
    protected RangeAttackSkill m_RangeAttackSkill;
    protected RangeAttackSkill m_RangeJumpAttackSkill;
    protected MonSpawnSkill m_MonSpawnSkill;
    protected ShootBulletSkill m_ShootBulletSkill;
    protected DropBulletSkill m_DropBulletSkill;
    protected RangeAttackSkill m_SpecialAttackSkill;

    /// <summary>
    /// Taken from the last attack, JumpOut or JumpIn message. JumpOut_Update and InIdle_Enter
    /// teleport the monster to it.
    /// </summary>
    protected Vector3   m_AttackTargetPos;
    /// <summary>
    /// The skill in progress: 0 near, 1 near jump, 2 monster spawn, 3 shoot, 4 drop bullet, 5
    /// special. OnSkillOn and OnSkillEnd dispatch on this value.
    /// </summary>
    protected int       m_CurSkillIdx;
    /// <summary>
    /// The position passed to Enable. After landing from a jump out, the monster turns back toward
    /// it.
    /// </summary>
    protected Vector3   m_BasePos = Vector3.zero;

	public override void Init( int uid )    // Use this for initialization
    {
        // The base initialisation runs first; m_FBX and the registration calls below are used only
        // after it.
        base.Init(uid);

        // Each skill is read from its GameObject and initialised. A missing component leaves the
        // field null, and the Init call that follows would then throw.
        m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_RangeAttackSkill.Init();
        m_RangeJumpAttackSkill = m_RangeJumpAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_RangeJumpAttackSkill.Init();
        m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
        m_MonSpawnSkill.Init();
        m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
        m_ShootBulletSkill.Init();
        m_DropBulletSkill = m_DropBulletSkillObj.GetComponent<DropBulletSkill>();
        m_DropBulletSkill.Init();
        m_SpecialAttackSkill = m_SpecialAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_SpecialAttackSkill.Init();
        // The spawn and special skills start with their sphere colliders off. The two near skills
        // are switched off in Advent_Enter and Idle_Enter instead.
        m_MonSpawnSkill.m_SphereCol.enabled = false;
        m_SpecialAttackSkill.m_SphereCol.enabled = false;

        // Each state gets Enter, Update and Exit delegates, with null where the state needs none.
        // States without an Exit, such as MonSpawn and SpecialAttack, do not stop their clip on
        // leaving.
        RegistState((int)eState.NearAttack, new StateFunc.EnterFunc(NearAttack_Enter), null, new StateFunc.ExitFunc(NearAttack_Exit));
        RegistState((int)eState.NearJumpAttack, new StateFunc.EnterFunc(NearJumpAttack_Enter), null, new StateFunc.ExitFunc(NearJumpAttack_Exit));
        RegistState((int)eState.MonSpawn, new StateFunc.EnterFunc(MonSpawn_Enter), null, null);
        RegistState((int)eState.ShootAttack, new StateFunc.EnterFunc(ShootAttack_Enter), null, new StateFunc.ExitFunc(ShootAttack_Exit));
        RegistState((int)eState.DropBulletAttack, new StateFunc.EnterFunc(DropBulletAttack_Enter), null, new StateFunc.ExitFunc(DropBulletAttack_Exit));
        RegistState((int)eState.SpecialAttack, new StateFunc.EnterFunc(SpecialAttack_Enter), null, null);
        RegistState((int)eState.JumpOut, new StateFunc.EnterFunc(JumpOut_Enter), new StateFunc.UpdateFunc(JumpOut_Update), null);
        RegistState((int)eState.OutIdle, new StateFunc.EnterFunc(OutIdle_Enter), new StateFunc.UpdateFunc(OutIdle_Update), null);
        RegistState((int)eState.JumpIn, new StateFunc.EnterFunc(JumpIn_Enter), new StateFunc.UpdateFunc(JumpIn_Update), null);
        RegistState((int)eState.InIdle, new StateFunc.EnterFunc(InIdle_Enter), new StateFunc.UpdateFunc(InIdle_Update), null);

        RegistMsgHandler(eCmd.NearAttack, new _BaseObject.OnMsgFunc(OnMsg_NearAttack));
        RegistMsgHandler(eCmd.MonSpawnStart, new _BaseObject.OnMsgFunc(OnMsg_MonSpawnStart));
        RegistMsgHandler(eCmd.ShootAttack, new _BaseObject.OnMsgFunc(OnMsg_ShootAttack));
        RegistMsgHandler(eCmd.DropBulletAttack, new _BaseObject.OnMsgFunc(OnMsg_DropBulletAttack));
        RegistMsgHandler(eCmd.JumpOut, new _BaseObject.OnMsgFunc(OnMsg_JumpOut));
        RegistMsgHandler(eCmd.JumpIn, new _BaseObject.OnMsgFunc(OnMsg_JumpIn));

        // The strings name the methods in this class that each event calls. The times are
        // positions in seconds inside the named clip.
        RegistAniEvt("JumpOut", "OnJumpOutHit", 0.53f);
        RegistAniEvt("JumpIn", "OnJumpInHit", 0.26f);
        // OnSkillEnd is placed at the clip's full length, so it fires as the clip finishes. Every
        // skill's clip must exist on m_FBX, or GetClip fails here.
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
        RegistAniEvt(m_RangeJumpAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeJumpAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeJumpAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeJumpAttackSkill.m_SkillHitTime);
        // The jump attack gets one move-start and one move-end event for each time listed on the
        // skill. Empty arrays register none.
        for (int i = 0; i < m_RangeJumpAttackSkill.m_SkillMoveStartTimes.Length; ++i)
        {
            RegistAniEvt(m_RangeJumpAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeJumpAttackSkill.m_SkillMoveStartTimes[i]);
        }
        for (int i = 0; i < m_RangeJumpAttackSkill.m_SkillMoveEndTimes.Length; ++i)
        {
            RegistAniEvt(m_RangeJumpAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeJumpAttackSkill.m_SkillMoveEndTimes[i]);
        }
        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);
        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime);
        RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_DropBulletSkill.m_SkillAniName).length);
        RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillOn", m_DropBulletSkill.m_SkillHitTime);
        RegistAniEvt(m_SpecialAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_SpecialAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_SpecialAttackSkill.m_SkillAniName, "OnSkillOn", m_SpecialAttackSkill.m_SkillHitTime);
	}

    /// <summary>
    /// Resets per-spawn state: the target and skill index are cleared, and the spawn position is
    /// kept as the base position.
    /// </summary>
    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        m_AttackTargetPos = Vector3.zero;
        m_CurSkillIdx = 0;
        m_BasePos = pos;
    }

    public Vector3 GetBasePos()
    {
        return m_BasePos;
    }

    /// <summary>
    /// STF, SLD, DWN and STN all become Min, so none of them applies to this monster. Every other
    /// type falls through to the base rule.
    /// </summary>
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        if (srcType == EnumDefine.AttackedEffT.STF)
        {   //p.193 약빙결은 무효
            return EnumDefine.AttackedEffT.Min;
        }
        if (srcType == EnumDefine.AttackedEffT.SLD)
        {   //p.193 약감전은 무효
            return EnumDefine.AttackedEffT.Min;
        }
        if (srcType == EnumDefine.AttackedEffT.DWN)
        {   //p.193 약속박은 무효
            return EnumDefine.AttackedEffT.Min;
        }
        if (srcType == EnumDefine.AttackedEffT.STN)
        {   //p.193 기절은 무효
            return EnumDefine.AttackedEffT.Min;
        }

        return base.ResearchAttEffType(srcType);
    }

    /// <summary>
    /// Refuses hits during the shoot, drop-bullet and special attacks, and in all four jump-out,
    /// out, jump-in and landing states. Only the near attacks, the spawn and the base states defer
    /// to the base check.
    /// </summary>
    public override bool IsPossibleAttacked()
    {
        if (m_CurState == (int)eState.ShootAttack)
        {   //공격무적
            return false;
        }
        if (m_CurState == (int)eState.DropBulletAttack)
        {   //공격무적
            return false;
        }
        if (m_CurState == (int)eState.SpecialAttack)
        {   //공격무적
            return false;
        }
        if (m_CurState == (int)eState.JumpOut)
        {   //공격, 타격 무적
            return false;
        }
        if (m_CurState == (int)eState.OutIdle)
        {   //공격, 타격 무적
            return false;
        }
        if (m_CurState == (int)eState.JumpIn)
        {   //공격, 타격 무적
            return false;
        }
        if (m_CurState == (int)eState.InIdle)
        {   //공격, 타격 무적
            return false;
        }

        return base.IsPossibleAttacked();
    }

    public RangeAttackSkill GetRangeAttackSkill()
    {
        return m_RangeAttackSkill;
    }

    public RangeAttackSkill GetRangeJumpAttackSkill()
    {
        return m_RangeJumpAttackSkill;
    }

    public MonSpawnSkill GetMonSpawnSkill()
    {
        return m_MonSpawnSkill;
    }

    public ShootBulletSkill GetShootBulletSkill()
    {
        return m_ShootBulletSkill;
    }

    public DropBulletSkill GetDropBulletSkill()
    {
        return m_DropBulletSkill;
    }

    public RangeAttackSkill GetSpecialAttackSkill()
    {
        return m_SpecialAttackSkill;
    }

    //===================================================================================
    public override void OnAdventEvt()
    {
        base.OnAdventEvt();

        // The Y-axis shake on appearance is skipped when no main camera object exists.
        if (ObjectManager.m_MainCamObj != null)
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    public override void OnDieEvt()
    {
        base.OnDieEvt();

        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    /// <summary>
    /// Called by the event at 0.53 into the JumpOut clip. It plays two sounds, the landing dust
    /// effect and a Y-axis shake.
    /// </summary>
    public void OnJumpOutHit()
    {
        SndManager.PlaySnd(152, base.gameObject);
        SndManager.PlaySnd(22, base.gameObject);

        FxManager.PlayEff((int)EffName.DRY_CAVE_DRAGON_JUMPIN, base.gameObject.transform.position, 0.0f);
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    /// <summary>
    /// Called at 0.26 into the JumpIn clip, which InIdle_Enter plays on landing. It gives the same
    /// feedback as OnJumpOutHit.
    /// </summary>
    public void OnJumpInHit()
    {
        SndManager.PlaySnd(152, base.gameObject);

        SndManager.PlaySnd(22, base.gameObject);

        FxManager.PlayEff((int)EffName.DRY_CAVE_DRAGON_JUMPIN, base.gameObject.transform.position, 0.0f);
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    /// <summary>
    /// Fires at the end of every skill clip. Indices 3, 4 and 5 return to OutIdle, which keeps the
    /// monster in the jumped-out phase. Any other index returns to the base Idle. For example,
    /// index 4 finishing its drop-bullet clip goes to OutIdle.
    /// </summary>
    public void OnSkillEnd()
    {
        if (m_CurSkillIdx == 3)
        {   //ShootAttack 종료
            ChangeState((int)eState.OutIdle);
        }
        else if (m_CurSkillIdx == 4)
        {   //DropBulletAttack 종료
            ChangeState((int)eState.OutIdle);
        }
        else if (m_CurSkillIdx == 5)
        {   //SpecialAttack 종료
            ChangeState((int)eState.OutIdle);
        }
        else
        {
            ChangeState((int)_BaseMonster.eState.Idle);
        }
    }

    /// <summary>
    /// Fires at each skill's hit time. Every branch shakes the camera along Z and plays the hit
    /// effect and sound only for non-negative ids. Controller callbacks run only while
    /// m_Ctrl.IsAwake(), and the cast requires m_Ctrl to be a Raid002_MonCtrl.
    /// </summary>
    public void OnSkillOn()
    {
        if (m_CurSkillIdx == 0)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
            if (m_RangeAttackSkill.m_HitEffId >= 0)
            {
                GameObject eff = FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, base.gameObject.transform.position, 0.0f);
                // The effect is aimed along the monster's facing and doubled in scale.
                eff.SendMessage("Look", GetDirection());
                eff.SendMessage("SetEffScale", 2.0f);
            }
            if (m_RangeAttackSkill.m_HitSndId >= 0)
            {
                SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, base.gameObject);
            }
            // After ResearchRangeSkillHit, m_HitEnemys is read, and each entry is passed to the
            // controller as a near-attack hit.
            ResearchRangeSkillHit(m_RangeAttackSkill);
            if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
            {
                Raid002_MonCtrl ctrl = (Raid002_MonCtrl)m_Ctrl;
                for (int i = 0; i < m_HitEnemys.Count; ++i)
                {
                    ctrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
                }
            }
            // Cleared even when the controller is asleep, so hits from this swing never carry into
            // the next one.
            m_HitEnemys.Clear();
        }
        else if (m_CurSkillIdx == 1)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
            if (m_RangeJumpAttackSkill.m_HitEffId >= 0)
            {
                GameObject eff = FxManager.PlayEff(m_RangeJumpAttackSkill.m_HitEffId, base.gameObject.transform.position, 0.0f);
                eff.SendMessage("Look", GetDirection());
                eff.SendMessage("SetEffScale", 2.0f);
            }
            if (m_RangeJumpAttackSkill.m_HitSndId >= 0)
            {
                SndManager.PlaySnd(m_RangeJumpAttackSkill.m_HitSndId, base.gameObject);
            }
            // Same as the near branch, but with the jump skill's hit area and the controller's
            // jump-attack callback.
            ResearchRangeSkillHit(m_RangeJumpAttackSkill);
            if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
            {
                Raid002_MonCtrl ctrl = (Raid002_MonCtrl)m_Ctrl;
                for (int i = 0; i < m_HitEnemys.Count; ++i)
                {
                    ctrl.OnNearJumpAttackHit(m_HitEnemys[i], m_RangeJumpAttackSkill);
                }
            }
            m_HitEnemys.Clear();
        }
        else if (m_CurSkillIdx == 2)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
            if (m_MonSpawnSkill.m_HitEffId >= 0)
            {
                FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, base.gameObject.transform.position, 0.0f);
            }
			if (m_MonSpawnSkill.m_HitSndId >= 0)
			{
				SndManager.PlaySnd( m_MonSpawnSkill.m_HitSndId, base.gameObject );
			}
            // Only the controller is told. No monsters are created in this class.
            if (m_Ctrl.IsAwake())
            {
                Raid002_MonCtrl ctrl = (Raid002_MonCtrl)m_Ctrl;
                ctrl.OnMonSpawn();
            }
        }
        else if (m_CurSkillIdx == 3)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
            if (m_ShootBulletSkill.m_HitEffId >= 0)
            {
                GameObject eff = FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, base.gameObject.transform.position, 0.0f);
                // The effect is parented to the head dummy with a zeroed local pose, so it follows
                // the head for the rest of the attack.
                eff.transform.parent = m_HeadDummyObj.transform;
                eff.transform.localPosition = Vector3.zero;
                eff.transform.localRotation = Quaternion.identity;
            }
            if (m_ShootBulletSkill.m_HitSndId >= 0)
            {
                SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, base.gameObject);
            }
            if (m_Ctrl.IsAwake())
            {
                Raid002_MonCtrl ctrl = (Raid002_MonCtrl)m_Ctrl;
                ctrl.OnShootAttack(m_ShootBulletSkill);
            }
        }
        else if (m_CurSkillIdx == 4)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
            if (m_DropBulletSkill.m_HitEffId >= 0)
            {
                GameObject eff = FxManager.PlayEff(m_DropBulletSkill.m_HitEffId, base.gameObject.transform.position, 0.0f);
                eff.transform.parent = m_HeadDummyObj.transform;
                eff.transform.localPosition = Vector3.zero;
                eff.transform.localRotation = Quaternion.identity;
            }
            if (m_DropBulletSkill.m_HitSndId >= 0)
            {
                SndManager.PlaySnd(m_DropBulletSkill.m_HitSndId, base.gameObject);
            }
            if (m_Ctrl.IsAwake())
            {
                Raid002_MonCtrl ctrl = (Raid002_MonCtrl)m_Ctrl;
                ctrl.OnDropBulletAttack(m_DropBulletSkill);
            }
        }
        else if (m_CurSkillIdx == 5)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
            if (m_SpecialAttackSkill.m_HitEffId >= 0)
            {
                GameObject eff = FxManager.PlayEff(m_SpecialAttackSkill.m_HitEffId, base.gameObject.transform.position, 0.0f);
                eff.transform.parent = m_HeadDummyObj.transform;
                eff.transform.localPosition = Vector3.zero;
                eff.transform.localRotation = Quaternion.identity;
            }
            if (m_SpecialAttackSkill.m_HitSndId >= 0)
            {
                SndManager.PlaySnd(m_SpecialAttackSkill.m_HitSndId, base.gameObject);
            }
            // The special attack also plays a second effect through PlayEff2D, which takes no
            // world position.
            FxManager.PlayEff2D((int)EffName.DRY_CAVE_DRAGON_EFF, 0.0f);
            if (m_Ctrl.IsAwake())
            {
                Raid002_MonCtrl ctrl = (Raid002_MonCtrl)m_Ctrl;
                ctrl.OnSpecialAttack();
            }
        }
    }

    /// <summary>
    /// Handles skills 0, 1 and 5. It snaps to the sent position, turns toward the target with 0.2
    /// passed to Turn, stores the target and index, and enters the matching state. Any other index
    /// is stored but leaves the state unchanged, and it still steers the next OnSkillOn and
    /// OnSkillEnd.
    /// </summary>
    public void OnMsg_NearAttack(BaseMsgData baseData)
    {
        NearAttack_MsgData msgData = (NearAttack_MsgData)baseData;
        base.gameObject.transform.position = msgData.pos.Get();
        Turn(msgData.targetPos.Get(), 0.2f);

        m_AttackTargetPos = msgData.targetPos.Get();
        m_CurSkillIdx = msgData.skillIdx;

        if (m_CurSkillIdx == 0)
        {
            ChangeState((int)eState.NearAttack);
        }
        else if (m_CurSkillIdx == 1)
        {
            ChangeState((int)eState.NearJumpAttack);
        }
        else if (m_CurSkillIdx == 5)
        {
            ChangeState((int)eState.SpecialAttack);
        }
    }

    /// <summary>
    /// Faces a sent direction with Look instead of turning to a target. The index is fixed at 2
    /// rather than read from the message.
    /// </summary>
    public void OnMsg_MonSpawnStart(BaseMsgData baseData)
    {
        MonSpawnStart_MsgData msgData = (MonSpawnStart_MsgData)baseData;
        base.gameObject.transform.position = msgData.pos.Get();
        Look(msgData.dir.Get());

        m_CurSkillIdx = 2;
        ChangeState((int)eState.MonSpawn);
    }

    /// <summary>
    /// The index comes from the message. It must be 3 for the shoot clip's hit and end events to
    /// take the shoot branches.
    /// </summary>
    public void OnMsg_ShootAttack(BaseMsgData baseData)
    {
        ShootAttack_MsgData msgData = (ShootAttack_MsgData)baseData;
        base.gameObject.transform.position = msgData.pos.Get();
        Turn(msgData.targetPos.Get(), 0.2f);

        m_AttackTargetPos = msgData.targetPos.Get();
        m_CurSkillIdx = msgData.skillIdx;

        ChangeState((int)eState.ShootAttack);
    }

    /// <summary>
    /// The index must be 4 for the drop-bullet branches in OnSkillOn and OnSkillEnd to run.
    /// </summary>
    public void OnMsg_DropBulletAttack(BaseMsgData baseData)
    {
        DropBulletAttack_MsgData msgData = (DropBulletAttack_MsgData)baseData;
        base.gameObject.transform.position = msgData.pos.Get();
        Turn(msgData.targetPos.Get(), 0.2f);

        m_AttackTargetPos = msgData.targetPos.Get();
        m_CurSkillIdx = msgData.skillIdx;

        ChangeState((int)eState.DropBulletAttack);
    }

    /// <summary>
    /// The target stored here is the landing point that JumpOut_Update moves the monster to after
    /// one second.
    /// </summary>
    public void OnMsg_JumpOut(BaseMsgData baseData)
    {
        JumpOut_MsgData msgData = (JumpOut_MsgData)baseData;
        base.gameObject.transform.position = msgData.pos.Get();
        Turn(msgData.targetPos.Get(), 0.2f);
        m_AttackTargetPos = msgData.targetPos.Get();

        ChangeState((int)eState.JumpOut);
    }

    /// <summary>
    /// The target stored here is where InIdle_Enter puts the monster back down.
    /// </summary>
    public void OnMsg_JumpIn(BaseMsgData baseData)
    {
        JumpIn_MsgData msgData = (JumpIn_MsgData)baseData;
        base.gameObject.transform.position = msgData.pos.Get();
        Turn(msgData.targetPos.Get(), 0.2f);
        m_AttackTargetPos = msgData.targetPos.Get();

        ChangeState((int)eState.JumpIn);
    }

    //===================================================================================
    public override void Advent_Enter(StateParam param)
    {
        base.Advent_Enter(param);

        // Both near-attack sphere colliders are switched off on appearance and on every entry to
        // Idle, so none stays enabled from an earlier attack.
        m_RangeAttackSkill.m_SphereCol.enabled = false;
        m_RangeJumpAttackSkill.m_SphereCol.enabled = false;
    }

    public override void Idle_Enter(StateParam param)
    {
        base.Idle_Enter(param);

        m_RangeAttackSkill.m_SphereCol.enabled = false;
        m_RangeJumpAttackSkill.m_SphereCol.enabled = false;
    }

    public void NearAttack_Enter(StateParam param)
    {
        // Collision with heroes is ignored for the whole attack and restored in NearAttack_Exit.
        // The range indicator is shown only when the skill's flag asks for it.
        PlayHelper.IgnoreCollisionToHeros(base.gameObject, true);

        PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

        if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
        {
            PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
        }
    }

    public void NearAttack_Exit()
    {
        // On any exit, including an interruption, collisions come back, all animation on m_FBX
        // stops and the hit collider turns off.
        PlayHelper.IgnoreCollisionToHeros(base.gameObject, false);

        m_FBX.animation.Stop();
        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public void NearJumpAttack_Enter(StateParam param)
    {
        PlayHelper.IgnoreCollisionToHeros(base.gameObject, true);

        PlayAni(m_RangeJumpAttackSkill.m_SkillAniName, 0.2f, false, m_RangeJumpAttackSkill.m_SkillAniSpeed);

        if (m_RangeJumpAttackSkill != null && m_RangeJumpAttackSkill.m_ShowRangeEff)
        {
            PlayAttackRangeEff(m_RangeJumpAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
        }
    }

    public void NearJumpAttack_Exit()
    {
        // The same cleanup as NearAttack_Exit, applied to the jump skill's collider.
        PlayHelper.IgnoreCollisionToHeros(base.gameObject, false);

        m_FBX.animation.Stop();
        m_RangeJumpAttackSkill.m_SphereCol.enabled = false;
    }

    public void MonSpawn_Enter(StateParam param)
    {
        // Plays at a fixed speed of 1 instead of the skill's own speed.
        PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1.0f);
    }

    public void ShootAttack_Enter(StateParam param)
    {
        PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
    }

    public void ShootAttack_Exit()
    {
        m_FBX.animation.Stop();
    }

    public void DropBulletAttack_Enter(StateParam param)
    {
        // A start sound plays before the drop-bullet clip.
        SndManager.PlaySnd(151, base.gameObject);

        PlayAni(m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed);
    }

    public void DropBulletAttack_Exit()
    {
        m_FBX.animation.Stop();
    }

    public void SpecialAttack_Enter(StateParam param)
    {
        PlayAni(m_SpecialAttackSkill.m_SkillAniName, 0.2f, false, m_SpecialAttackSkill.m_SkillAniSpeed);
    }

    /// <summary>
    /// Hides the shadow and disables the body collider. Both stay off through OutIdle and JumpIn
    /// and come back only in InIdle_Enter.
    /// </summary>
    public void JumpOut_Enter(StateParam param)
    {
        PlayAni("JumpOut", 0.2f, false, 1.0f);
        m_Shadow.SetActive(false);
        m_CapsuleCol.enabled = false;
    }

    /// <summary>
    /// Once one second of accumulated state time passes, the monster is placed at m_AttackTargetPos
    /// and turned toward m_BasePos. The camera then switches to CAM_MOD_001 over 0.3 before
    /// OutIdle. At 60 updates of about 0.0167 each, this happens around the 60th update.
    /// </summary>
    public void JumpOut_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 1.0f)
        {
            base.gameObject.transform.position = m_AttackTargetPos;
            Turn( m_BasePos, 0.1f );

            FxManager.PlayEff((int)EffName.DRY_CAVE_DRAGON_JUMPIN, base.gameObject.transform.position, 0.0f);
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
            StageManager.ChangeCamMod((int)EnumDefine.CamModT.CAM_MOD_001, 0.3f);
            ChangeState((int)eState.OutIdle);
            return;
        }
    }

    public void OutIdle_Enter(StateParam param)
    {
        // The controller is told the jump out has finished. OutIdle_Update is empty, so the
        // monster waits here until a message starts an attack or JumpIn.
        if (m_Ctrl.IsAwake())
        {
            Raid002_MonCtrl ctrl = (Raid002_MonCtrl)m_Ctrl;
            ctrl.OnJumpOutEnd();
        }

        PlayAni("Flight", 0.2f, false, 1.0f);
    }

    public void OutIdle_Update(float delta)
    {
        
    }

    public void JumpIn_Enter(StateParam param)
    {
        // Plays FlightOut. JumpIn_Update moves on to InIdle after one second.
        PlayAni("FlightOut", 0.2f, false, 1.0f);
    }

    public void JumpIn_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= 1.0f)
        {
            ChangeState((int)eState.InIdle);
            return;
        }
    }

    public void InIdle_Enter(StateParam param)
    {
        // Lands at the JumpIn target and plays the JumpIn clip, whose 0.26 event calls
        // OnJumpInHit. It also returns the camera to CAM_MOD_000 and restores the shadow and body
        // collider.
        base.gameObject.transform.position = m_AttackTargetPos;
        PlayAni("JumpIn", 0.2f, false, 1.0f);
        StageManager.ChangeCamMod((int)EnumDefine.CamModT.CAM_MOD_000, 0.3f);
        m_Shadow.SetActive(true);
        m_CapsuleCol.enabled = true;
    }

    public void InIdle_Update(float delta)
    {
        m_StateTimer += delta;

        // Half a second after landing, the monster returns to the base Idle, which makes it
        // hittable again.
        if (m_StateTimer >= 0.5f)
        {
            ChangeState((int)_BaseMonster.eState.Idle);
            return;
        }
    }
}

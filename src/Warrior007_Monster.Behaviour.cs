/*
 * Runs a three-skill monster through a registered state machine. Command messages sync position
 * and facing, store the target and skill index, then switch state. Each entered state plays its
 * skill animation. Animation events registered in Init call OnSkillOn at hit times and OnSkillEnd
 * at clip end. OnSkillOn and OnSkillEnd use m_CurSkillIdx to decide which skill's effects and hit
 * path run. Results go to the Warrior007_MonCtrl controller only while it reports awake. The
 * repeat skill runs Ready, then RepeatAttack, then Idle after m_RepeatAttackTimeMax seconds, and
 * its hits arrive through OnTriggerEnter instead of animation events.
 */
using UnityEngine;

public partial class Warrior007_Monster
{
    public override void Init(int uid)
    {
        base.Init(uid);            

        // Each skill object must carry its component; otherwise GetComponent returns null and the
        // Init call right after it throws.
        m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_RangeAttackSkill.Init();
        m_DropBulletSkill = m_DropBulletSkillObj.GetComponent<DropBulletSkill>();
        m_DropBulletSkill.Init();
        m_RepeatAttackSkill = m_RepeatAttackSkillObj.GetComponent<RepeatAttackSkill>();
        m_RepeatAttackSkill.Init();

      	// Only RepeatAttack gets an update callback, because it ends on a timer. The other states
      	// end when OnSkillEnd fires at the end of their clip.
      	RegistState((int)eState.NearAttack, new StateFunc.EnterFunc(NearAttack_Enter),                   null,                          new StateFunc.ExitFunc(NearAttack_Exit));
	    RegistState((int)eState.DropBulletAttack, new StateFunc.EnterFunc(DropBulletAttack_Enter),       null,                          new StateFunc.ExitFunc(DropBulletAttack_Exit));
	    RegistState((int)eState.RepeatAttackReady, new StateFunc.EnterFunc(RepeatAttackReady_Enter),     null,                          null);
	    RegistState((int)eState.RepeatAttack, new StateFunc.EnterFunc(RepeatAttack_Enter),               new StateFunc.UpdateFunc(RepeatAttack_Update), new StateFunc.ExitFunc(RepeatAttack_Exit));

		// Each command handler syncs the transform, stores skill data and then enters the matching
		// state.
		RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
		RegistMsgHandler(eCmd.DropBulletAttack, OnMsg_DropBulletAttack);
		RegistMsgHandler(eCmd.RepeatAttack, OnMsg_RepeatAttack);

        // 애니 이벤트 초기화
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
        // OnSkillOn is registered once at the main hit time and once more for each extra hit time.
        // With two extra times, for example, one clip deals damage three times.
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
        // 추가 히트 시간
        for (int i = 0; i < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; i++)
        {
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);
        }

        // The drop bullet skill has a single hit event plus an end event at the clip's full
        // length.
        RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_DropBulletSkill.m_SkillAniName).length);
        RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillOn", m_DropBulletSkill.m_SkillHitTime);

        // The ready clip only gets an end event; with skill index 2, OnSkillEnd turns that into
        // the RepeatAttack state. No events are registered for the repeat clip itself.
        RegistAniEvt(m_RepeatAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RepeatAttackSkill.m_ReadyAniName).length);

        // 시네미틱에서 사용될 경우
        if (m_bUseForCinema)
        {
            // The cutscene events exist only for cinematic use; OnCinemaEff_1 fires twice during
            // CutScene1.
            RegistAniEvt("CutScene1", "OnCinemaEff_1", 0.73f);
            RegistAniEvt("CutScene1", "OnCinemaEff_1", 1.56f);
            RegistAniEvt("CutScene2", "OnCinemaEff_2", 1.23f);
        }
    }

    /// <summary>
    /// Resets per-spawn skill data so a re-enabled monster starts with no target, skill index 0,
    /// zero repeat duration and no effect reference.
    /// </summary>
    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        m_AttackTargetPos = Vector3.zero;
        m_CurSkillIdx = 0;
        m_RepeatAttackTimeMax = 0.0f;
        m_RepeatAttEff = null;
    }

    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        // 스턴/슬로우/다운은 무시됨
        if(srcType == EnumDefine.AttackedEffT.STF)
            return EnumDefine.AttackedEffT.Min;
        if (srcType == EnumDefine.AttackedEffT.SLD)
            return EnumDefine.AttackedEffT.Min;
        if (srcType == EnumDefine.AttackedEffT.DWN)
            return EnumDefine.AttackedEffT.Min;

        // All other effect types fall through to the base rules.
        return base.ResearchAttEffType(srcType);
    }

    public RangeAttackSkill GetRangeAttackSkill()
    {
        return m_RangeAttackSkill;
    }

    public DropBulletSkill GetDropBulletSkill()
    {
        return m_DropBulletSkill;
    }

    public RepeatAttackSkill GetRepeatAttackSkill()
    {
        return m_RepeatAttackSkill;
    }

    /// <summary>
    /// Repeat attack damage comes from trigger contacts rather than animation events. Objects
    /// outside layer 9, without a _BaseCharacter, or not currently hittable are ignored, and
    /// contacts outside the RepeatAttack state do nothing.
    /// </summary>
    protected void OnTriggerEnter(UnityEngine.Collider collision)
    {
        // 대상이 아님
        if (collision.gameObject.layer != 9)
            return;

        _BaseCharacter char_obj = collision.gameObject.GetComponent<_BaseCharacter>();
        if (char_obj == null)
            return;
        // 맞을 수 있는 상태가 아님
        if (!char_obj.IsPossibleAttacked())
            return;

        if(m_CurState == (int)eState.RepeatAttack)
        {
            // 타격음 처리
            if(m_RepeatAttackSkill.m_AttackedSndId >= 0)
                SndManager.PlaySnd(m_RepeatAttackSkill.m_AttackedSndId, gameObject);

            // The hit sound plays on every contact, but the hit itself is only passed on when the
            // controller is awake.
            if(m_Ctrl.IsAwake())
            {
                Warrior007_MonCtrl ctrl = (Warrior007_MonCtrl)m_Ctrl;
                ctrl.OnRepeatAttackHit(char_obj);
            }
        }            
    }

    public override void OnAdventEvt()
    {
        base.OnAdventEvt();

        // 이펙트 처리
        if (ObjectManager.m_MainCamObj != null)
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    public override void OnDieEvt()
    {
        base.OnDieEvt();

        // 이펙트 처리
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    /// <summary>
    /// Index 2 means the repeat ready clip just ended, so it chains into RepeatAttack. Indexes 0
    /// and 1 return to Idle.
    /// </summary>
    public void OnSkillEnd()
    {
        if(m_CurSkillIdx == 2)
            ChangeState((int)eState.RepeatAttack);
        else
            ChangeState((int)_BaseObject.eState.Idle);
    }

    /// <summary>
    /// Called by animation events, possibly several times per clip; the branch depends on
    /// m_CurSkillIdx.
    /// </summary>
    public void OnSkillOn()
    {
        // 인식 영역 + 대미지 처리
        if(m_CurSkillIdx == 0)
        {
            // 이펙트 처리
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
            if (m_RangeAttackSkill.m_HitEffId >= 0)
                FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, gameObject.transform.position, 0.0f);

            // 타격음 처리
            if(m_RangeAttackSkill.m_HitSndId >= 0)
                SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);

            // Fills m_HitEnemys with the targets the range skill catches; each is then handed to
            // the controller.
            ResearchRangeSkillHit(m_RangeAttackSkill);
            if (m_Ctrl.IsAwake())
            {
                if(m_HitEnemys.Count > 0)
                {
                    Warrior007_MonCtrl ctrl = (Warrior007_MonCtrl)m_Ctrl;
                    for(int i = 0; i < m_HitEnemys.Count; ++i)
                    {
                        ctrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
                    }
                }
            }
            // The list is cleared even when the controller is not awake, so the next hit event
            // starts from an empty list.
            m_HitEnemys.Clear();
        }
        else if(m_CurSkillIdx == 1)
        {

            // 이펙트 처리
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
            if (m_DropBulletSkill.m_HitEffId >= 0)
                FxManager.PlayEff(m_DropBulletSkill.m_HitEffId, gameObject.transform.position, 1.5f);

            // 타격음 처리
            if(m_DropBulletSkill.m_HitSndId >= 0)
                SndManager.PlaySnd(m_DropBulletSkill.m_HitSndId, gameObject);

            // Bullets are dropped by the controller, and only while it is awake.
            if (m_Ctrl.IsAwake())
            {
                Warrior007_MonCtrl ctrl = (Warrior007_MonCtrl)m_Ctrl;
                ctrl.OnDropBulletAttack(m_DropBulletSkill);
            }
        }
    }

    /// <summary>
    /// Camera shake and sound for the CutScene1 events.
    /// </summary>
    public void OnCinemaEff_1()
    {
        // 이펙트 처리
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

        // 사운드 처리
        SndManager.PlaySnd(22, gameObject);
    }

    public void OnCinemaEff_2()
    {
        // 이펙트/사운드 처리
        FxManager.PlayHeroSkillEff();
        SndManager.PlaySnd(71, gameObject);
        FxManager.PlayStoryEff2D(54, 0.0f);
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
    }

#region Msg func
    /// <summary>
    /// The position is snapped to the sender's value before turning toward the target. The target
    /// and index are stored before ChangeState, so the hit events that follow take the branch for
    /// skill index 0 or whatever the message carries.
    /// </summary>
    public void OnMsg_NearAttack(BaseMsgData baseData)
    {
        NearAttack_MsgData msg = (NearAttack_MsgData)baseData;

        // 동기화
        gameObject.transform.position = msg.pos.Get();
        Turn(msg.targetPos.Get(), 0.2f);

        m_AttackTargetPos = msg.targetPos.Get();
        m_CurSkillIdx = msg.skillIdx;
        ChangeState((int)eState.NearAttack);
    }

    /// <summary>
    /// The skill index comes from the message, so a skillIdx of 1 makes OnSkillOn run the drop
    /// bullet branch.
    /// </summary>
    public void OnMsg_DropBulletAttack(BaseMsgData baseData)
    {
        DropBulletAttack_MsgData msg = (DropBulletAttack_MsgData)baseData;

        // 동기화
        gameObject.transform.position = msg.pos.Get();
        Turn(msg.targetPos.Get(), 0.2f);

        m_AttackTargetPos = msg.targetPos.Get();
        m_CurSkillIdx = msg.skillIdx;
        ChangeState((int)eState.DropBulletAttack);
    }

    /// <summary>
    /// The index is fixed at 2 and the state is Ready, not RepeatAttack. The ready clip's end event
    /// moves on from there, and RepeatAttack_Update later uses timeMax.
    /// </summary>
    public void OnMsg_RepeatAttack(BaseMsgData baseData)
    {
        RepeatAttack_MsgData msg = (RepeatAttack_MsgData)baseData;

        // 동기화
        gameObject.transform.position = msg.pos.Get();
        Turn(msg.targetPos.Get(), 0.2f);

        m_RepeatAttackTimeMax = msg.timeMax;
        m_CurSkillIdx = 2;
        ChangeState((int)eState.RepeatAttackReady);
    }
#endregion

#region State func
    /// <summary>
    /// Both attack colliders start disabled so no stale hit area exists on appearance.
    /// </summary>
    public override void Advent_Enter(StateParam param)
    {
        base.Advent_Enter(param);

        m_RangeAttackSkill.m_SphereCol.enabled = false;
        m_RepeatAttackSkill.m_BoxCol.enabled = false;
    }

    /// <summary>
    /// Stops the repeat effect if the monster dies while it is still playing.
    /// </summary>
    public override void Die_Enter(StateParam param)
    {
        base.Die_Enter(param);

        if (m_RepeatAttEff != null)
            FxManager.StopEff(m_RepeatAttEff);
    }

    /// <summary>
    /// Disabling both colliders on Idle closes any hit area left from an earlier attack.
    /// </summary>
    public override void Idle_Enter(StateParam param)
    {
        base.Idle_Enter(param);

        m_RangeAttackSkill.m_SphereCol.enabled = false;
        m_RepeatAttackSkill.m_BoxCol.enabled = false;
    }

    public void NearAttack_Enter(StateParam param)
    {
        PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

        // Shows a circular range marker around the range skill object when the skill asks for it.
        if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
            PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
    }

    /// <summary>
    /// Stopping the animation keeps the skill clip from running into the next state.
    /// </summary>
    public void NearAttack_Exit()
    {
        m_FBX.animation.Stop();
        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public void DropBulletAttack_Enter(StateParam param)
    {
        // 애니 처리
        PlayAni(m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed);
    }

    public void DropBulletAttack_Exit()
    {
        m_FBX.animation.Stop();
    }

    /// <summary>
    /// Wind-up stage before the repeat attack; it plays the ready clip at normal speed.
    /// </summary>
    public void RepeatAttackReady_Enter(StateParam param)
    {
        // 사운드 처리
        if(m_RepeatAttackSkill.m_ReadySndId >= 0)
            SndManager.PlaySnd(m_RepeatAttackSkill.m_ReadySndId, gameObject);

        // 애니 처리
        PlayAni(m_RepeatAttackSkill.m_ReadyAniName, 0.2f, false, 1.0f);

        if (m_RepeatAttackSkill != null && m_RepeatAttackSkill.m_ShowRangeEff)
            PlayAttackRangeEff(gameObject, EnumDefine.SkillRangeT.Min);
    }

    public void RepeatAttack_Enter(StateParam param)
    {
        // 이펙트 처리
        if (m_RepeatAttackSkill.m_HitEffId >= 0)
        {
            // The effect is aimed along the facing direction and, when an anchor is set, parented
            // to it with a reset local transform so it follows that point. The reference is kept
            // so exit or death can stop it.
            m_RepeatAttEff = FxManager.PlayEff(m_RepeatAttackSkill.m_HitEffId, gameObject.transform.position, 0.0f);
            m_RepeatAttEff.SendMessage("Look", GetDirection());

            if (m_RepeatAttackEffPos != null)
            {
                m_RepeatAttEff.transform.parent = m_RepeatAttackEffPos.transform;
                m_RepeatAttEff.transform.localPosition = Vector3.zero;
                m_RepeatAttEff.transform.localRotation = Quaternion.identity;
                m_RepeatAttEff.transform.localScale = Vector3.one;
            }
        }

        // 사운드 처리
        if (m_RepeatAttackSkill.m_HitSndId >= 0)
            SndManager.PlaySnd(m_RepeatAttackSkill.m_HitSndId, gameObject);

        // 애니 처리
        PlayAni(m_RepeatAttackSkill.m_SkillAniName, 0.2f, false, m_RepeatAttackSkill.m_SkillAniSpeed);

        m_RepeatAttackSkill.m_BoxCol.enabled = false;
    }

    /// <summary>
    /// Ends the attack once the accumulated time reaches the message's duration. For example,
    /// timeMax 3.0 with 0.02-second deltas returns to Idle after about 150 updates, and a duration
    /// of 0 ends on the first update.
    /// </summary>
    public void RepeatAttack_Update(float delta)
    {
        m_StateTimer += delta;
        if(m_StateTimer >= m_RepeatAttackTimeMax)
        {
            ChangeState((int)_BaseObject.eState.Idle);
            return;
        }
    }

    public void RepeatAttack_Exit()
    {
        // Clearing the reference after stopping means Die_Enter's null check skips it later.
        FxManager.StopEff(m_RepeatAttEff);
        m_RepeatAttEff = null;

        m_RepeatAttackSkill.m_BoxCol.enabled = false;
    }
#endregion
}

/*
 * Drives a monster with three skills through a state machine: a close-range area hit, a shot and a
 * timed whirlwind. Command messages snap it to a sent position, record the skill index and enter
 * that skill's state. That state's animation raises OnSkillOn at hit times and OnSkillEnd at clip
 * end, which returns to Idle. OnSkillOn branches on m_CurSkillIdx, so that field must be set
 * before the state change. The whirlwind chains Ready, a timed loop and Finish through the Ready
 * clip's end event and a timer in the loop's update.
 */
using UnityEngine;

public class Warrior005_Monster : _BaseMonster
{
	public float m_AttackSight;
	public float m_ChaseSight;
	public GameObject m_RangeAttackSkillObj;
	public GameObject m_ShootBulletSkillObj;
	public GameObject m_WhirlWindAttackSkillObj;
	protected RangeAttackSkill m_RangeAttackSkill;
	protected ShootBulletSkill m_ShootBulletSkill;
	protected WhirlWindAttackSkill m_WhirlWindAttackSkill;

	protected Vector3 m_AttackTargetPos;
	/// <summary>
	/// Branch selector for OnSkillOn and OnSkillReadyEnd: 0 is the range hit, 1 the shot and 2 the
	/// whirlwind. Values 0 and 1 come from the message, and 2 is forced by OnMsg_WhirlWindAttack.
	/// </summary>
	protected int m_CurSkillIdx;

	protected float m_WhirlWindTimeMax;
	/// <summary>
	/// Effect spawned in WhirlWindAttack_Enter and passed to FxManager.StopEff on exit; Enable
	/// resets it to null.
	/// </summary>
	protected GameObject m_WhirlWindAttEff;

	public enum eState : int
	{
		NearAttack = 15,
		ShootAttack,
		WhirlWindAttackReady,
		WhirlWindAttack,
		WhirlWindAttackFinish,
		Max,
	};

	public override void Init(int uid)
	{
		base.Init(uid);

		// Skills are initialised first because the animation events registered below read their
		// clip names and hit times.
		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeAttackSkill.Init();
		m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
		m_ShootBulletSkill.Init();
		m_WhirlWindAttackSkill = m_WhirlWindAttackSkillObj.GetComponent<WhirlWindAttackSkill>();
		m_WhirlWindAttackSkill.Init();

		RegistState((int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit);
		RegistState((int)eState.ShootAttack, ShootAttack_Enter, null, ShootAttack_Exit);
		RegistState((int)eState.WhirlWindAttackReady, WhirlWindAttackReady_Enter, null, null);
		RegistState((int)eState.WhirlWindAttack, WhirlWindAttack_Enter, WhirlWindAttack_Update, WhirlWindAttack_Exit);
		RegistState((int)eState.WhirlWindAttackFinish, WhirlWindAttackFinish_Enter, null, null);

		RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
		RegistMsgHandler(eCmd.ShootAttack, OnMsg_ShootAttack);
		RegistMsgHandler(eCmd.WhirlWindAttack, OnMsg_WhirlWindAttack);

		// OnSkillEnd sits at the clip length to return to Idle. OnSkillOn fires at the main hit
		// time and again at each extra hit time, so one swing can strike several times.
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
		for (int i = 0; i < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; ++i)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);
		}

		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime);

		// Only the Ready and Finish clips get events here: Ready's end enters the looping state
		// and Finish's end returns to Idle. The whirlwind loop itself is ended by the timer in
		// WhirlWindAttack_Update.
		RegistAniEvt(m_WhirlWindAttackSkill.m_ReadyAniName, "OnSkillReadyEnd", m_FBX.animation.GetClip(m_WhirlWindAttackSkill.m_ReadyAniName).length);
		RegistAniEvt(m_WhirlWindAttackSkill.m_FinishAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_WhirlWindAttackSkill.m_FinishAniName).length);
	}

	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}

	public ShootBulletSkill GetShootBulletSkill()
	{
		return m_ShootBulletSkill;
	}

	public WhirlWindAttackSkill GetWhirlWindAttackSkill()
	{
		return m_WhirlWindAttackSkill;
	}

	public void OnWhirlWindAttackHit(_BaseCharacter enemy)
	{
		if (m_WhirlWindAttackSkill.m_AttackedSndId >= 0)
			SndManager.PlaySnd(m_WhirlWindAttackSkill.m_AttackedSndId, gameObject);
	}

	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		m_WhirlWindTimeMax = 0f;
		m_WhirlWindAttEff = null;
	}

	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		if (srcType == EnumDefine.AttackedEffT.STF)
			return EnumDefine.AttackedEffT.Min;
		if (srcType == EnumDefine.AttackedEffT.SLD)
			return EnumDefine.AttackedEffT.Min;
		if (srcType == EnumDefine.AttackedEffT.DWN)
			return EnumDefine.AttackedEffT.Min;
		return base.ResearchAttEffType(srcType);
	}

	// - Callback.
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();

		if (ObjectManager.m_MainCamObj != null)
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	public override void OnDieEvt()
	{
		base.OnDieEvt();
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	public void OnSkillReadyEnd()
	{
		// Advances only when the whirlwind is the current skill.
		if (m_CurSkillIdx == 2) ChangeState((int)eState.WhirlWindAttack);
	}

	public void OnSkillEnd()
	{
		// Back To Idle.
		ChangeState((int)BaseState.Idle);
	}

	public void OnSkillOn()
	{
		// m_HitEnemys is read right after ResearchRangeSkillHit. Each enemy is reported to the
		// controller only while it is awake, and the list is cleared either way so the next hit
		// time of the clip starts empty.
		if (m_CurSkillIdx == 0)
		{
			// Play Attack Eff.
			if (m_RangeAttackSkill.m_HitEffId >= 0)
				FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, gameObject.transform.position, 0f);

			// Play Attack Sound.
			if (m_RangeAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);

			// Check Hit.
			ResearchRangeSkillHit(m_RangeAttackSkill);

			// Callback.
			if (m_Ctrl.IsAwake() == true && m_HitEnemys.Count > 0)
			{
				// The cast throws an InvalidCastException unless m_Ctrl is a Warrior005_MonCtrl.
				Warrior005_MonCtrl warrior005MonCtrl = (Warrior005_MonCtrl)m_Ctrl;
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					warrior005MonCtrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
				}
			}
			m_HitEnemys.Clear();
		}
		else if (m_CurSkillIdx == 1)
		{
			// Skill 1 hands the actual shot to the controller's OnShootAttack. Index 2 matches
			// neither branch, so OnSkillOn does nothing during the whirlwind.
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// Play Attack Eff.
			if (m_ShootBulletSkill.m_HitEffId >= 0)
				FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position, 0f);

			// Play Attack Sound.
			if (m_ShootBulletSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, gameObject);

			// Callback.
			if (m_Ctrl.IsAwake() == true)
			{
				Warrior005_MonCtrl warrior005MonCtrl = (Warrior005_MonCtrl)m_Ctrl;
				warrior005MonCtrl.OnShootAttack(m_ShootBulletSkill);
			}
		}
	}

	// - OnMsg.
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData rcvData = (NearAttack_MsgData)baseData;
		// Snaps to the sender's position before turning, and stores the skill index before
		// ChangeState so the state's animation events branch on it.
		gameObject.transform.position = rcvData.pos.Get();
		Turn(rcvData.targetPos.Get(), 0.2f);
		m_AttackTargetPos = rcvData.targetPos.Get();
		m_CurSkillIdx = rcvData.skillIdx;
		ChangeState((int)eState.NearAttack);
	}

	public void OnMsg_ShootAttack(BaseMsgData baseData)
	{
		ShootAttack_MsgData rcvData = (ShootAttack_MsgData)baseData;
		gameObject.transform.position = rcvData.pos.Get();
		Turn(rcvData.targetPos.Get(), 0.2f);
		m_AttackTargetPos = rcvData.targetPos.Get();
		m_CurSkillIdx = rcvData.skillIdx;
		ChangeState((int)eState.ShootAttack);
	}

	public void OnMsg_WhirlWindAttack(BaseMsgData baseData)
	{
		WhirlWindAttack_MsgData rcvData = (WhirlWindAttack_MsgData)baseData;
		gameObject.transform.position = rcvData.pos.Get();
		// Faces the sent direction directly instead of turning toward a target point.
		Look(rcvData.dir.Get());
		m_WhirlWindTimeMax = rcvData.timeMax;
		m_CurSkillIdx = 2;
		ChangeState((int)eState.WhirlWindAttackReady);
	}

	// -   Advent State.
	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);
		// The range skill's sphere collider is switched off on entering Advent and Idle and on
		// leaving NearAttack.
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	// -   Idle State.
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	// -   NearAttack State.
	public void NearAttack_Enter(StateParam param)
	{
		PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

		// Gizmo
		if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff == true)
		{
			PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
		}
	}

	public void NearAttack_Exit()
	{
		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	// -   ShootAttack State.
	public void ShootAttack_Enter(StateParam param)
	{
		PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
	}

	public void ShootAttack_Exit()
	{
		m_FBX.animation.Stop();
	}

	// -   WhirlWindAttackReady State.
	public void WhirlWindAttackReady_Enter(StateParam param)
	{
		PlayAni(m_WhirlWindAttackSkill.m_ReadyAniName, 0.2f, false, 1f);
	}

	// -   WhirlWindAttack State.
	public void WhirlWindAttack_Enter(StateParam param)
	{
		// Play Attack Eff.
		if (m_WhirlWindAttackSkill.m_HitEffId >= 0)
		{
			m_WhirlWindAttEff = FxManager.PlayEff(m_WhirlWindAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
			// Points the effect the way the monster faces, which was set by Look in
			// OnMsg_WhirlWindAttack.
			m_WhirlWindAttEff.SendMessage("Look", GetDirection());
		}

		// Play Attack Sound.
		if (m_WhirlWindAttackSkill.m_HitSndId >= 0)
			SndManager.PlaySnd(m_WhirlWindAttackSkill.m_HitSndId, gameObject);

		PlayAni(m_WhirlWindAttackSkill.m_SkillAniName, 0.2f, false, m_WhirlWindAttackSkill.m_SkillAniSpeed);
	}

	public void WhirlWindAttack_Update(float delta)
	{
		// Ends the loop once the accumulated timer reaches m_WhirlWindTimeMax. With a max of 1.5
		// and 0.5-second updates from a timer of 0, the third update reaches 1.5 and enters
		// Finish; a max of 0 or less finishes on the first update.
		m_StateTimer += delta;

		if (m_StateTimer >= m_WhirlWindTimeMax)
		{
			ChangeState((int)eState.WhirlWindAttackFinish);
			return;
		}
	}

	public void WhirlWindAttack_Exit()
	{
		FxManager.StopEff(m_WhirlWindAttEff);
	}

	// -   WhirlWindAttackFinish State.
	public void WhirlWindAttackFinish_Enter(StateParam param)
	{
		PlayAni(m_WhirlWindAttackSkill.m_FinishAniName, 0.2f, false, 1f);
	}
}

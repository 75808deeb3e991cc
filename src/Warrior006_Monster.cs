/*
 * Drives a monster with two skills, a close-range area hit and a dropped-bullet attack, through a
 * state machine. Command messages snap it to a sent position, store the skill index and target,
 * and enter the matching state. That state's animation raises OnSkillOn at hit times and
 * OnSkillEnd at clip end, which returns to Idle. OnSkillOn picks its branch from m_CurSkillIdx,
 * which comes from the message rather than from the state entered.
 */
using UnityEngine;

public class Warrior006_Monster : _BaseMonster
{
	public float m_AttackSight;
	public float m_ChaseSight;
	public GameObject m_RangeAttackSkillObj;
	public GameObject m_DropBulletSkillObj;
	protected RangeAttackSkill m_RangeAttackSkill;
	protected DropBulletSkill m_DropBulletSkill;

	protected Vector3 m_AttackTargetPos;
	/// <summary>
	/// Chooses the OnSkillOn branch: 0 runs the range hit and 1 hands off the drop attack. Any
	/// other value makes OnSkillOn do nothing.
	/// </summary>
	protected int m_CurSkillIdx;

	public enum eState : int
	{
		NearAttack = 15,
		DropBulletAttack,
		Max,
	};

	public override void Init(int uid)
	{
		base.Init(uid);

		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeAttackSkill.Init();
		m_DropBulletSkill = m_DropBulletSkillObj.GetComponent<DropBulletSkill>();
		m_DropBulletSkill.Init();

		RegistState((int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit);
		RegistState((int)eState.DropBulletAttack, DropBulletAttack_Enter, null, DropBulletAttack_Exit);

		RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
		RegistMsgHandler(eCmd.DropBulletAttack, OnMsg_DropBulletAttack);

		// Each clip gets OnSkillEnd at its length and OnSkillOn at its hit time. The near-attack
		// clip also gets one OnSkillOn per extra hit time and one OnSkillMoveStart or
		// OnSkillMoveEnd per listed move time, so one swing can hit and move several times.
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
		RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_DropBulletSkill.m_SkillAniName).length);
		RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillOn", m_DropBulletSkill.m_SkillHitTime);
		for (int i = 0; i < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; ++i)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);
		}
		for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveStartTimes.Length; ++i)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeAttackSkill.m_SkillMoveStartTimes[i]);
		}
		for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveEndTimes.Length; ++i)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeAttackSkill.m_SkillMoveEndTimes[i]);
		}
	}

	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}

	public DropBulletSkill GetDropBulletSkill()
	{
		return m_DropBulletSkill;
	}

	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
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

	public void OnSkillEnd()
	{
		// Back To Idle.
		ChangeState((int)BaseState.Idle);
	}

	public void OnSkillOn()
	{
		// Both branches shake the camera along Z. Branch 0 reports each enemy in m_HitEnemys to
		// the controller only while it is awake, then clears the list so the next hit time of the
		// same clip starts empty.
		if (m_CurSkillIdx == 0)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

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
				// The cast throws an InvalidCastException unless m_Ctrl is a Warrior006_MonCtrl.
				Warrior006_MonCtrl warrior006MonCtrl = (Warrior006_MonCtrl)m_Ctrl;
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					warrior006MonCtrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
				}
			}
			m_HitEnemys.Clear();
		}
		else if (m_CurSkillIdx == 1)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// Play Attack Eff.
			if (m_DropBulletSkill.m_HitEffId >= 0)
				FxManager.PlayEff(m_DropBulletSkill.m_HitEffId, gameObject.transform.position, 0f);

			// Play Attack Sound.
			if (m_DropBulletSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_DropBulletSkill.m_HitSndId, gameObject);

			// Callback.
			if (m_Ctrl.IsAwake() == true)
			{
				Warrior006_MonCtrl warrior006MonCtrl = (Warrior006_MonCtrl)m_Ctrl;
				// The drop attack itself is left to the controller's OnDropBulletAttack, which
				// receives the skill.
				warrior006MonCtrl.OnDropBulletAttack(m_DropBulletSkill);
			}
		}
	}

	// - OnMsg.
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData rcvData = (NearAttack_MsgData)baseData;
		// Snaps to the sender's position before turning toward the target, and stores the skill
		// index before ChangeState so later animation events branch on it.
		gameObject.transform.position = rcvData.pos.Get();
		Turn(rcvData.targetPos.Get(), 0.2f);
		m_AttackTargetPos = rcvData.targetPos.Get();
		m_CurSkillIdx = rcvData.skillIdx;
		ChangeState((int)eState.NearAttack);
	}

	public void OnMsg_DropBulletAttack(BaseMsgData baseData)
	{
		DropBulletAttack_MsgData rcvData = (DropBulletAttack_MsgData)baseData;
		gameObject.transform.position = rcvData.pos.Get();
		Turn(rcvData.targetPos.Get(), 0.2f);
		m_AttackTargetPos = rcvData.targetPos.Get();
		m_CurSkillIdx = rcvData.skillIdx;
		ChangeState((int)eState.DropBulletAttack);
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
		// Ignore Collision To Hero.
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);

		PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

		// Gizmo
		if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff == true)
		{
			PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
		}
	}

	public void NearAttack_Exit()
	{
		// Restores the hero collision that NearAttack_Enter turned off. Doing it on exit undoes it
		// however the state is left, whether by skill end or by interruption.
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);
		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	// -   DropBulletAttack State.
	public void DropBulletAttack_Enter(StateParam param)
	{
		// Unlike the near attack, this state neither changes hero collision nor shows a range
		// circle.
		PlayAni(m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed);
	}

	public void DropBulletAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
}

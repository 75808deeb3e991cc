/*
 * Runs a monster with three skills (a ranged hit, a timed repeat attack and a vanish-and-spawn
 * move) on top of the base state machine. Command messages set its position, facing and
 * m_CurSkillIdx, then switch to a skill state. Animation events registered in Init call OnSkillOn,
 * OnSkillOff and OnSkillEnd at fixed clip times. m_CurSkillIdx and m_CurState together pick which
 * branch those callbacks take. Hits found by the range search or by OnTriggerEnter go to
 * Warrior008_MonCtrl, but only while that controller is awake.
 */
using UnityEngine;

public class Warrior008_Monster : _BaseMonster
{
	/// <summary>
	/// These ids share the int state space of ChangeState and m_CurState with BaseState values, so
	/// they must not collide with them.
	/// </summary>
	public enum eState
	{
		NearAttack = 15,
		RepeatAttackReady,
		RepeatAttack,
		MonSpawnStart,
		MonSpawn,
		MonSpawnEnd,
		Max,
	}

	public float				m_AttackSight;
	public float				m_ChaseSight;

	public GameObject			m_RangeAttackSkillObj;
	public GameObject			m_RepeatAttackSkillObj;
	public GameObject			m_MonSpawnSkillObj;

	public GameObject			m_RepeatAttackEffPos;

	protected RangeAttackSkill	m_RangeAttackSkill;
	protected RepeatAttackSkill	m_RepeatAttackSkill;
	protected MonSpawnSkill		m_MonSpawnSkill;
	protected Vector3			m_AttackTargetPos;
	/// <summary>
	/// 0 is the range skill, 1 the repeat attack and 2 the spawn skill; any other value makes
	/// OnSkillEnd fall back to Chase.
	/// </summary>
	protected int				m_CurSkillIdx;

	/// <summary>
	/// Length of the RepeatAttack state, taken from the message; RepeatAttack_Update leaves to
	/// Chase once the state timer reaches it.
	/// </summary>
	protected float				m_RepeatAttackTimeMax;
	/// <summary>
	/// Kept so the effect can be stopped by RepeatAttack_Exit or Die_Enter.
	/// </summary>
	protected GameObject		m_RepeatAttEff;

	protected Vector3			m_BasePos;

	public bool					m_bUseForCinema;

	public override void Init(int uid)
	{
		// Each skill component must be fetched and initialised before the event registrations
		// below, which read its clip names and hit times.
		base.Init(uid);

		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeAttackSkill.Init();

		m_RepeatAttackSkill = m_RepeatAttackSkillObj.GetComponent<RepeatAttackSkill>();
		m_RepeatAttackSkill.Init();

		m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
		m_MonSpawnSkill.Init();

		RegistState((int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit);
		RegistState((int)eState.RepeatAttackReady, RepeatAttackReady_Enter, null, null);
		RegistState((int)eState.RepeatAttack, RepeatAttack_Enter, RepeatAttack_Update, RepeatAttack_Exit);
		RegistState((int)eState.MonSpawnStart, MonSpawnStart_Enter, null, null);
		RegistState((int)eState.MonSpawn, MonSpawn_Enter, null, null);
		RegistState((int)eState.MonSpawnEnd, MonSpawnEnd_Enter, null, null);

		RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
		RegistMsgHandler(eCmd.RepeatAttack, OnMsg_RepeatAttack);
		RegistMsgHandler(eCmd.MonSpawnStart, OnMsg_MonSpawnStart);
		RegistMsgHandler(eCmd.MonSpawnEnd, OnMsg_MonSpawnEnd);

		// OnSkillEnd is registered at the clip's full length, so the state changes exactly when
		// the animation finishes.
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
		// Each extra hit time adds another OnSkillOn, so one cast can hit several times.
		for(int i=0; i<m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; ++i)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);
		}


		// Only the ready clip gets an end event; the repeat attack itself ends by timer, not by
		// animation.
		RegistAniEvt(m_RepeatAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RepeatAttackSkill.m_ReadyAniName).length);

		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
		RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillEndAniName).length);
		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);
		// The spawn hit collider stays on for 0.2 seconds, e.g. hit time 1.0 gives OnSkillOn at
		// 1.0 and OnSkillOff at 1.2.
		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOff", m_MonSpawnSkill.m_SkillHitTime + 0.2f);
		RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillEndHitTime);
		RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillOff", m_MonSpawnSkill.m_SkillEndHitTime + 0.2f);

		// A time of zero or less leaves the move event unregistered.
		if(m_MonSpawnSkill.m_SkillMoveStartTime > 0f)
		{
			RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillMoveStart", m_MonSpawnSkill.m_SkillMoveStartTime);
		}

		if(m_MonSpawnSkill.m_SkillMoveEndTime > 0f)
		{
			RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillMoveEnd", m_MonSpawnSkill.m_SkillMoveEndTime);
		}

		// 시네마 용 몬스터일 경우 특별한 처리.
		if(m_bUseForCinema)
		{
			RegistAniEvt("CutScene4", "OnCinemaEff_1", 1.73f);
			RegistAniEvt("CutScene5", "OnCinemaEff_1", 0.93f);
			RegistAniEvt("CutScene5", "OnCinemaEff_1", 2f);
		}
	}

	/// <summary>
	/// Clears per-skill state so a re-enabled monster does not carry the previous skill's index,
	/// duration or effect.
	/// </summary>
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);

		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;

		m_RepeatAttackTimeMax = 0f;
		m_RepeatAttEff = null;

		m_BasePos = pos;
	}

	public Vector3 GetBasePos()
	{
		return m_BasePos;
	}

	/// <summary>
	/// While in MonSpawn the monster is hidden and cannot be hit.
	/// </summary>
	public override bool IsPossibleAttacked()
	{
		if(m_CurState == (int)eState.MonSpawn)
		{
			return false;
		}

		return base.IsPossibleAttacked();
	}

	/// <summary>
	/// STF, SLD and DWN reactions are turned into Min; every other type is left to the base class.
	/// </summary>
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		if(srcType == EnumDefine.AttackedEffT.STF)
		{
			return EnumDefine.AttackedEffT.Min;
		}
		else if(srcType == EnumDefine.AttackedEffT.SLD)
		{
			return EnumDefine.AttackedEffT.Min;
		}
		else if(srcType == EnumDefine.AttackedEffT.DWN)
		{
			return EnumDefine.AttackedEffT.Min;
		}

		return base.ResearchAttEffType(srcType);
	}

	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}

	public RepeatAttackSkill GetRepeatAttackSkill()
	{
		return m_RepeatAttackSkill;
	}

	public MonSpawnSkill GetMonSpawnSkill()
	{
		return m_MonSpawnSkill;
	}

	protected void OnTriggerEnter(Collider collision)
	{
		// Only colliders on layer 9 are processed.
		if(collision.gameObject.layer != 9)
		{
			return;
		}

		_BaseCharacter hero = collision.gameObject.GetComponent<_BaseCharacter>();
		if(hero == null)
		{
			return;
		}

		if(!hero.IsPossibleAttacked())
		{
			return;
		}

		// Only the repeat attack and the two spawn states deal touch damage. The sound plays even
		// when the controller is not awake; only the hit report needs it.
		if(m_CurState == (int)eState.RepeatAttack)
		{
			if(m_RepeatAttackSkill.m_AttackedSndId >= 0)
			{
				SndManager.PlaySnd(m_RepeatAttackSkill.m_AttackedSndId, gameObject);
			}

			if(m_Ctrl.IsAwake())
			{
				Warrior008_MonCtrl ctrl = (Warrior008_MonCtrl)m_Ctrl;
				ctrl.OnRepeatAttackHit(hero);
			}
		}
		else if(m_CurState == (int)eState.MonSpawnStart)
		{
			if(m_MonSpawnSkill.m_AttackedSndId >= 0)
			{
				SndManager.PlaySnd(m_MonSpawnSkill.m_AttackedSndId, gameObject);
			}

			if(m_Ctrl.IsAwake())
			{
				Warrior008_MonCtrl ctrl = (Warrior008_MonCtrl)m_Ctrl;
				ctrl.OnMonSpawnAttackHit(hero);
			}
		}
		else if(m_CurState == (int)eState.MonSpawnEnd)
		{
			if(m_MonSpawnSkill.m_AttackedSndId >= 0)
			{
				SndManager.PlaySnd(m_MonSpawnSkill.m_AttackedSndId, gameObject);
			}

			if(m_Ctrl.IsAwake())
			{
				Warrior008_MonCtrl ctrl = (Warrior008_MonCtrl)m_Ctrl;
				ctrl.OnMonSpawnAttackHit(hero);
			}
		}
	}

	public override void OnAdventEvt()
	{
		base.OnAdventEvt();

		// 스킬에 의한 카메라 흔들림.
		if(ObjectManager.m_MainCamObj != null)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
		}

		// Effect 7 is skipped in the lobby scene.
		if(Application.loadedLevelName != "03_LobbyScene")
		{
			FxManager.PlayEff(7, gameObject.transform.position);
		}
	}

	public override void OnDieEvt()
	{
		base.OnDieEvt();

		// 스킬에 의한 카메라 흔들림.
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	/// <summary>
	/// Trace for skill 2: the start clip ends in MonSpawnStart and goes to MonSpawn; the end clip
	/// ends in MonSpawnEnd and goes to Chase. For skill 1, only the ready clip raises this event,
	/// so Ready goes to RepeatAttack.
	/// </summary>
	public void OnSkillEnd()
	{
		if(m_CurSkillIdx == 0)
		{
			ChangeState((int)BaseState.Chase);
		}
		else if(m_CurSkillIdx  == 1)
		{
			ChangeState((int)eState.RepeatAttack);
		}
		else if(m_CurSkillIdx  == 2)
		{
			if(m_CurState == (int)eState.MonSpawnStart)
			{
				ChangeState((int)eState.MonSpawn);
			}
			else if(m_CurState == (int)eState.MonSpawnEnd)
			{
				ChangeState((int)BaseState.Chase);
			}
		}
		else
		{
			ChangeState((int)BaseState.Chase);
		}
	}

	/// <summary>
	/// Skill 1 has no branch here; its hits come only through OnTriggerEnter.
	/// </summary>
	public void OnSkillOn()
	{
		if(m_CurSkillIdx == 0)
		{
			// 스킬에 의한 카메라 흔들림.
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			if(m_RangeAttackSkill.m_HitEffId >= 0)
			{
				FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, gameObject.transform.position);
			}

			if(m_RangeAttackSkill.m_HitSndId >= 0)
			{
				SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);
			}

			// Fills m_HitEnemys. It is cleared afterwards, even when the controller is asleep, so
			// each extra hit time starts with an empty list.
			ResearchRangeSkillHit(m_RangeAttackSkill);

			if(m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
			{
				Warrior008_MonCtrl ctrl = (Warrior008_MonCtrl)m_Ctrl;
				for(int i=0; i<m_HitEnemys.Count; ++i)
				{
					ctrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
				}
			}
			m_HitEnemys.Clear();
		}
		else if(m_CurSkillIdx == 2)
		{
			// 스킬에 의한 카메라 흔들림.
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// Turned off again by OnSkillOff 0.2 seconds later.
			m_MonSpawnSkill.m_SphereCol.enabled = true;

			if(m_CurState == (int)eState.MonSpawnStart)
			{
				if(m_MonSpawnSkill.m_HitEffId >= 0)
				{
					FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position);
				}

				if(m_MonSpawnSkill.m_HitSndId >= 0)
				{
					SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);
				}

				// At the start hit the monster disappears: body collider, shadow and HP bar go
				// off. The end hit restores all three.
				m_CapsuleCol.enabled = false;
				m_Shadow.SetActive(false);
				if(m_HpBar)
					m_HpBar.gameObject.SetActive(false);
			}
			else if(m_CurState == (int)eState.MonSpawnEnd)
			{
				if(m_MonSpawnSkill.m_EndHitEffId >= 0)
				{
					FxManager.PlayEff(m_MonSpawnSkill.m_EndHitEffId, gameObject.transform.position);
				}

				if(m_MonSpawnSkill.m_EndHitSndId >= 0)
				{
					SndManager.PlaySnd(m_MonSpawnSkill.m_EndHitSndId, gameObject);
				}

				m_CapsuleCol.enabled = true;
				m_Shadow.SetActive(true);
				if(m_HpBar)
					m_HpBar.gameObject.SetActive(true);

			}
		}
	}

	/// <summary>
	/// Disables both sphere colliders whatever skill is active.
	/// </summary>
	public void OnSkillOff()
	{
		m_RangeAttackSkill.m_SphereCol.enabled = false;
		m_MonSpawnSkill.m_SphereCol.enabled = false;
	}

	public void OnCinemaEff_1()
	{
		// 스킬에 의한 카메라 흔들림.
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
		
		SndManager.PlaySnd(22, gameObject);
	}

	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData msgData = (NearAttack_MsgData)baseData;

		// Position is snapped to the message's value before the state change, so the animation
		// starts from the sent spot.
		gameObject.transform.position = msgData.pos.Get();
		m_AttackTargetPos = msgData.targetPos.Get();

		m_CurSkillIdx = msgData.skillIdx;

		ChangeState((int)eState.NearAttack);
	}

	public void OnMsg_RepeatAttack(BaseMsgData baseData)
	{
		RepeatAttack_MsgData msgData = (RepeatAttack_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();
		Turn(msgData.targetPos.Get(), 0.5f);
	
		m_RepeatAttackTimeMax = msgData.timeMax;

		m_CurSkillIdx = 1;
		ChangeState((int)eState.RepeatAttackReady);
	}

	public void OnMsg_MonSpawnStart(BaseMsgData baseData)
	{
		MonSpawnStart_MsgData msgData = (MonSpawnStart_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();
		Look(msgData.dir.Get());

		m_CurSkillIdx = 2;
		ChangeState((int)eState.MonSpawnStart);
	}

	/// <summary>
	/// m_CurSkillIdx is not set here. It must still be 2 from MonSpawnStart, or OnSkillOn and
	/// OnSkillEnd take the wrong branch.
	/// </summary>
	public void OnMsg_MonSpawnEnd(BaseMsgData baseData)
	{
		MonSpawnEnd_MsgData msgData = (MonSpawnEnd_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();
		Look(msgData.dir.Get());

		ChangeState((int)eState.MonSpawnEnd);
	}

	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);

		// Switches off hit colliders that an interrupted skill may have left on.
		m_RangeAttackSkill.m_SphereCol.enabled = false;
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public override void Die_Enter(StateParam param)
	{
		base.Die_Enter(param);

		// Needed because death can cut the repeat attack short while its effect is still playing.
		if(m_RepeatAttEff != null)
		{
			FxManager.StopEff(m_RepeatAttEff);
		}
	}

	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);

		m_RangeAttackSkill.m_SphereCol.enabled = false;
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public void NearAttack_Enter(StateParam param)
	{
		PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

		if(m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
		{
			PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
		}
	}

	public void NearAttack_Exit()
	{
		// Stopping here keeps an interrupted range attack from leaving its clip running or its
		// collider live.
		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	public void RepeatAttackReady_Enter(StateParam param)
	{
		if(m_RepeatAttackSkill.m_ReadySndId >= 0)
		{
			SndManager.PlaySnd(m_RepeatAttackSkill.m_ReadySndId, gameObject);
		}
		
		PlayAni(m_RepeatAttackSkill.m_ReadyAniName, 0.2f);

		if(m_RepeatAttackSkill != null && m_RepeatAttackSkill.m_ShowRangeEff)
		{
			PlayAttackRangeEff(m_RepeatAttackSkillObj, EnumDefine.SkillRangeT.Min);
		}
	}

	public void RepeatAttack_Enter(StateParam param)
	{
		if(m_RepeatAttackSkill.m_HitEffId >= 0)
		{
			// The effect is parented to m_RepeatAttackEffPos with a zeroed local transform so it
			// follows that point as the monster moves.
			m_RepeatAttEff = FxManager.PlayEff(m_RepeatAttackSkill.m_HitEffId, gameObject.transform.position);
			m_RepeatAttEff.SendMessage("Look", GetDirection());

			if(m_RepeatAttackEffPos != null)
			{
				m_RepeatAttEff.transform.parent = m_RepeatAttackEffPos.transform;
				m_RepeatAttEff.transform.localPosition = Vector3.zero;
				m_RepeatAttEff.transform.localRotation = Quaternion.identity;
				m_RepeatAttEff.transform.localScale = Vector3.one;
			}
		}

		if(m_RepeatAttackSkill.m_HitSndId >= 0)
		{
			SndManager.PlaySnd(m_RepeatAttackSkill.m_HitSndId, gameObject);
		}
		
		PlayAni(m_RepeatAttackSkill.m_SkillAniName, 0.2f, false, m_RepeatAttackSkill.m_SkillAniSpeed);
		
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public void RepeatAttack_Update(float delta)
	{
		m_StateTimer += delta;
		// Example: with a time max of 3 and frames of 0.02 seconds, the state leaves after 150
		// updates.
		if(m_StateTimer >= m_RepeatAttackTimeMax)
		{
			ChangeState((int)BaseState.Chase);
			return;
		}
	}

	public void RepeatAttack_Exit()
	{
		FxManager.StopEff(m_RepeatAttEff);
		m_RepeatAttEff = null;

		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public void MonSpawnStart_Enter(StateParam param)
	{
		PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f);
	}

	/// <summary>
	/// No animation plays; the monster stays hidden here until a MonSpawnEnd message arrives.
	/// </summary>
	public void MonSpawn_Enter(StateParam param)
	{
		if(m_Ctrl.IsAwake())
		{
			Warrior008_MonCtrl ctrl = (Warrior008_MonCtrl)m_Ctrl;
			// Spawning itself is left to the controller.
			ctrl.OnMonSpawn();
		}
	}

	public void MonSpawnEnd_Enter(StateParam param)
	{
		PlayAni(m_MonSpawnSkill.m_SkillEndAniName, 0.2f);

		if(m_MonSpawnSkill != null)
		{
			PlayAttackRangeEff(m_MonSpawnSkillObj, EnumDefine.SkillRangeT.CIRCLE);
		}
	}
}

using UnityEngine;

/// <summary>
/// Boss with three skills: a range strike, a timed repeat attack and a timed rush. Network messages
/// pick the skill and animation events drive its hit and end points.
/// </summary>
public class Warrior009_Monster : _BaseMonster
{
	/////////////////////////////////////////////////////////////////////////////////
	//member var
	public float			m_AttackSight;								//공격사거리
	public float			m_ChaseSight;								//추적사거리

	public GameObject		m_RangeAttackSkillObj;						//범위 너클어택
	public GameObject		m_RepeatAttackSkillObj;						//연발공격
	public GameObject		m_RushAttackSkillObj;						//돌진공격
	public GameObject		m_RepeatAttackEffPos;						//연발공격이펙트의 위치

	protected RangeAttackSkill	m_RangeAttackSkill;						//범위 너클어택
	protected RepeatAttackSkill	m_RepeatAttackSkill;					//	연발
	protected RushAttackSkill	m_RushAttackSkill;						//돌진

	protected Vector3		m_AttackTargetPos;							//그냥 저장해두는 좌표
	protected int			m_CurSkillIdx;								//현재 사용중인 스킬식별id
	protected float			m_RepeatAttackTimeMax;						//연발공격 시간
	protected GameObject	m_RepeatAttEff;								//연발공격둔 이펙트
	protected float			m_RushTimeMax;								//돌진시간
	protected GameObject	m_RushAttEff;								//돌진어택 이펙트
	protected int			m_CurAttackIdx;								//공격이펙트 인덱스
	

	/////////////////////////////////////////////////////////////////////////////////
	//member function

	/// <summary>
	//프리로드시 1회만 호출
	/// </summary>
	public override void Init(int uid)
	{
		base.Init(uid);

		//스킬 클래스 할당 및 초기화
		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>() as RangeAttackSkill;
		m_RangeAttackSkill.Init();

		//스킬 클래스 할당 및 초기화
		m_RepeatAttackSkill = m_RepeatAttackSkillObj.GetComponent<RepeatAttackSkill>() as RepeatAttackSkill;
		m_RepeatAttackSkill.Init();

		//스킬 클래스 할당 및 초기화
		m_RushAttackSkill = m_RushAttackSkillObj.GetComponent<RushAttackSkill>() as RushAttackSkill;
		m_RushAttackSkill.Init();

		//상태별 이벤트 함수 등록
		RegistState((int)eState.NearAttack, new StateFunc.EnterFunc(NearAttack_Enter), null, new StateFunc.ExitFunc(NearAttack_Exit));
		RegistState((int)eState.RepeatAttackReady, new StateFunc.EnterFunc(RepeatAttackReady_Enter), null, null);
		// The repeat attack and the rush are the only states with an update, because they end on a
		// timer from the message instead of on an animation event.
		RegistState((int)eState.RepeatAttack, new StateFunc.EnterFunc(RepeatAttack_Enter), new StateFunc.UpdateFunc(RepeatAttack_Update), new StateFunc.ExitFunc(RepeatAttack_Exit));
		RegistState((int)eState.RushAttackReady, new StateFunc.EnterFunc(RushAttackReady_Enter), null, null);
		RegistState((int)eState.RushAttack, new StateFunc.EnterFunc(RushAttack_Enter), new StateFunc.UpdateFunc(RushAttack_Update), new StateFunc.ExitFunc(RushAttack_Exit));

		//메시지 핸들러 할당
		RegistMsgHandler(eCmd.NearAttack, new OnMsgFunc(OnMsg_NearAttack));
		RegistMsgHandler(eCmd.RepeatAttack, new OnMsgFunc(OnMsg_RepeatAttack));
		RegistMsgHandler(eCmd.RushAttack, new OnMsgFunc(OnMsg_RushAttack));

		//애니메이션 이벤트 등록
		//	기본공격
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
		// The main hit time and each extra hit time all raise OnSkillOn, so one swing can hit
		// several times and step through the custom hit effect list.
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
		for (int i = 0; i < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; i++)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);
		}
		for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveStartTimes.Length; i++)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeAttackSkill.m_SkillMoveStartTimes[i]);
		}
		for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveEndTimes.Length; i++)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeAttackSkill.m_SkillMoveEndTimes[i]);
		}

		//	연발어택 준비
		RegistAniEvt(m_RepeatAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RepeatAttackSkill.m_ReadyAniName).length);

		//	돌진어택 준비
		if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
		{
			// The rush ready clip is optional. With an empty name no event is set and
			// RushAttackReady_Enter jumps straight to the rush.
			RegistAniEvt(m_RushAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RushAttackSkill.m_ReadyAniName).length);
		}
	}

	/// <summary>
	// 초기화
	/// </summary>
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		// Pooled objects are enabled again, so the skill state from the last life is cleared here.
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		m_RepeatAttackTimeMax = 0.0f;
		m_RepeatAttEff = null;
		m_RushTimeMax = 0.0f;
		m_RushAttEff = null;
		m_CurAttackIdx = 0;
	}

	/// <summary>
	// 버프에 따른 피격이펙트 타입 대체처리
	/// </summary>
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		// These three hit reaction types are replaced by Min for this boss. Every other type goes
		// to the base rule.
		if (srcType == EnumDefine.AttackedEffT.STF)			return EnumDefine.AttackedEffT.Min;
		else if (srcType == EnumDefine.AttackedEffT.SLD)			return EnumDefine.AttackedEffT.Min;
		else if (srcType == EnumDefine.AttackedEffT.DWN)			return EnumDefine.AttackedEffT.Min;

		return base.ResearchAttEffType(srcType);
	}

	//rkEffekseer에 등록된 리얼타임 이펙트에서 호출된다.
	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}

	//rkEffekseer에 등록된 리얼타임 이펙트에서 호출된다.
	public RepeatAttackSkill GetRepeatAttackSkill()
	{
		return m_RepeatAttackSkill;
	}

	//rkEffekseer에 등록된 리얼타임 이펙트에서 호출된다.
	public RushAttackSkill GetRushAttackSkill()
	{
		return m_RushAttackSkill;
	}

	//rkEffekseer에 등록된 리얼타임 이펙트에서 호출된다.
	public void OnRushAttackHit(_BaseCharacter enemy)
	{
		//사운드 플레이
		if (m_RushAttackSkill.m_AttackedSndId >= 0)
			SndManager.PlaySnd(m_RushAttackSkill.m_AttackedSndId, this.gameObject);
	}

	/// <summary>
	// 충돌시 전달
	/// </summary>
	protected void OnTriggerEnter(Collider collision)
	{
		//HitCheck
		if (collision.gameObject.layer != 9)
			return;

		//	taret이 null이면 return
		_BaseCharacter target = collision.gameObject.GetComponent<_BaseCharacter>() as _BaseCharacter;
		if (target == null)
			return;

		//	타겟의 체력이 살아있지 않은경우 연산 처리 없이 return
		if (target.IsPossibleAttacked() == false)
			return;

		//각 스킬별 처리 
		if (m_CurState == (int)eState.RepeatAttack)
		{
			if (m_RepeatAttackSkill.m_AttackedSndId >= 0)
				SndManager.PlaySnd(m_RepeatAttackSkill.m_AttackedSndId, this.gameObject);

			//히트되는 객체 강제로 CtrlAI에서 판정하도록 전달한다
			if (m_Ctrl.IsAwake())
			{
				Warrior009_MonCtrl ctrl = (Warrior009_MonCtrl)m_Ctrl;
				ctrl.OnRepeatAttackHit(target);
			}
		}
	}

	/// <summary>
	// 등장 이벤트
	/// </summary>
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		if (ObjectManager.m_MainCamObj != null)
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

		// The arrival effect is skipped in the lobby scene, where the boss is only on show.
		if (Application.loadedLevelName != "03_LobbyScene")
		{
			FxManager.PlayEff(7, gameObject.transform.position);
		}
	}

	/// <summary>
	/// 죽엇
	/// </summary>
	public override void OnDieEvt()
	{
		base.OnDieEvt();
		// Unlike OnAdventEvt, this sends without a null check on the main camera.
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	/// <summary>
	// 스킬 종료 Ani 이벤트
	/// </summary>
	public void OnSkillEnd()
	{
		// Index 1 and 2 mean the ready animation just ended and the attack itself should start.
		// Any other index means the skill is over.
		if (m_CurSkillIdx == 1)
		{
			ChangeState((int)eState.RepeatAttack);
		}
		else if (m_CurSkillIdx == 2)
		{
			ChangeState((int)eState.RushAttack);
		}
		else
		{
			ChangeState((int)_BaseObject.eState.IDLE);
		}
	}

	/// <summary>
	// 스킬 On Ani 이벤트
	/// </summary>
	public void OnSkillOn()
	{
		// Only the range strike (index 0) does work on a hit event. The repeat attack and rush are
		// judged through the trigger and effect callbacks.
		if (m_CurSkillIdx == 0)			//기본스킬용
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			//피격 사운드 플레이
			if (m_RangeAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, this.gameObject);

			//피격 이펙트
			int eff_id = -1;
			if (m_RangeAttackSkill.m_CustomHitEffIds.Length > 0)
			{
				//몬스터 공격횟수가 커스톰 이펙트 인덱스를 넘지 않도록
				if (m_CurAttackIdx < m_RangeAttackSkill.m_CustomHitEffIds.Length)
				{
					eff_id = m_RangeAttackSkill.m_CustomHitEffIds[m_CurAttackIdx];
					// The index only moves when a custom id was used, so with no custom list it
					// stays 0.
					++m_CurAttackIdx;
				}
			}
			else
			{
				eff_id = m_RangeAttackSkill.m_HitEffId;
			}


			if (eff_id >= 0)
			{
				GameObject eff_obj = FxManager.PlayEff(eff_id, gameObject.transform.position);
				eff_obj.SendMessage("Look", GetDirection());
			}

			//히트되는 객체 판정체크
			ResearchRangeSkillHit(m_RangeAttackSkill);

			//히트되는 객체 강제로 CtrlAI에서 판정하도록 전달한다
			if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
			{
				Warrior009_MonCtrl ctrl = (Warrior009_MonCtrl)m_Ctrl;
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					ctrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
				}
			}
			// Cleared on every hit so the next OnSkillOn starts with a fresh list.
			m_HitEnemys.Clear();
		}
	}

	/// <summary>
	/// 보스가 NearAttack할때 자기 위치랑 대상 위치를 보내준다
	/// </summary>
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData msg_data = (NearAttack_MsgData)baseData;

		// The position is taken from the message so that every client starts the skill from the
		// same spot.
		gameObject.transform.position = msg_data.pos.Get();
		Turn(msg_data.targetPos.Get(), 0.2f);

		m_AttackTargetPos = msg_data.targetPos.Get();

		// The index comes from the message, and only 0 gives the strike hit handling in OnSkillOn.
		m_CurSkillIdx = msg_data.skillIdx;

		ChangeState((int)eState.NearAttack);
	}

	/// <summary>
	/// 보스가 RepeatAttack할때 자기 위치랑 대상 위치를 보내준다
	/// </summary>
	public void OnMsg_RepeatAttack(BaseMsgData baseData)
	{
		RepeatAttack_MsgData msg_data = (RepeatAttack_MsgData)baseData;

		gameObject.transform.position = msg_data.pos.Get();
		Turn(msg_data.targetPos.Get(), 0.5f);

		// How long the repeat attack lasts is set by the sender. RepeatAttack_Update ends the
		// state once this many seconds have passed.
		m_RepeatAttackTimeMax = msg_data.timeMax;

		m_CurSkillIdx = 1;

		ChangeState((int)eState.RepeatAttackReady);
	}

	/// <summary>
	/// 보스가 RushAttack할때 자기 위치랑 대상 위치를 보내준다
	/// </summary>
	public void OnMsg_RushAttack(BaseMsgData baseData)
	{
		RushAttack_MsgData msg_data = (RushAttack_MsgData)baseData;

		gameObject.transform.position = msg_data.pos.Get();
		// Without a ready animation, the boss faces the sent direction at once, since the rush
		// starts on the same frame.
		if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
			Turn(msg_data.targetPos.Get(), 0.2f);
		else
			Look(msg_data.dir.Get());		//전달받음 방향으로 바라보게 시켜야 한다.

		m_CurSkillIdx = 2;
		m_RushTimeMax = msg_data.timeMax;

		ChangeState((int)eState.RushAttackReady);
	}
	

	/// <summary>
	/// 상태 처리
	/// </summary>
	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);

		m_RangeAttackSkill.m_SphereCol.enabled = false;
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}
	public override void Die_Enter(StateParam param)
	{
		base.Die_Enter(param);

		// The repeat effect is stopped here because dying may not pass through RepeatAttack_Exit.
		if (m_RepeatAttEff != null)
			FxManager.StopEff(m_RepeatAttEff);
	}
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);

		m_RangeAttackSkill.m_SphereCol.enabled = false;
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public void NearAttack_Enter(StateParam param)
	{
		// The custom hit effect list is read from the start on every strike.
		m_CurAttackIdx = 0;

		// Collision with heroes is turned off for the attack and turned back on in
		// NearAttack_Exit, so the two must stay paired.
		PlayHelper.IgnoreCollisionToHeros(this.gameObject, true);
		PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

		//공격범위 이펙트
		if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff == true)
			PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}
	public void NearAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros(this.gameObject, false);

		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	public void RepeatAttackReady_Enter(StateParam param)
	{
		//사운드 플레이
		if (m_RepeatAttackSkill.m_ReadySndId >= 0)
			SndManager.PlaySnd(m_RepeatAttackSkill.m_ReadySndId, this.gameObject);

		PlayAni(m_RepeatAttackSkill.m_ReadyAniName, 0.2f, false, 1.0f);
		//공격범위 이펙트
		if (m_RepeatAttackSkill != null && m_RepeatAttackSkill.m_ShowRangeEff == true)
			PlayAttackRangeEff(m_RepeatAttackSkillObj, EnumDefine.SkillRangeT.Min);
	}
	public void RepeatAttack_Enter(StateParam param)
	{
		//계속같은 이펙트를 반복해서 틀어줄 이펙트
		if (m_RepeatAttackSkill.m_HitEffId >= 0)
		{
			// The looping effect is kept so RepeatAttack_Exit or Die_Enter can stop it.
			m_RepeatAttEff = FxManager.PlayEff(m_RepeatAttackSkill.m_HitEffId, gameObject.transform.position);
			m_RepeatAttEff.SendMessage("Look", GetDirection());
			if (m_RepeatAttackEffPos != null)
			{
				// The effect is parented to the marker so it follows the boss while the attack
				// runs.
				m_RepeatAttEff.transform.parent = m_RepeatAttackEffPos.transform;
				m_RepeatAttEff.transform.localPosition = Vector3.zero;
				m_RepeatAttEff.transform.localRotation = Quaternion.identity;
				m_RepeatAttEff.transform.localScale = Vector3.one;
			}
		}

		//사운드 플레이
		if (m_RepeatAttackSkill.m_HitSndId >= 0)
			SndManager.PlaySnd(m_RepeatAttackSkill.m_HitSndId, this.gameObject);

		//공격 모션
		PlayAni(m_RepeatAttackSkill.m_SkillAniName, 0.2f, false, m_RepeatAttackSkill.m_SkillAniSpeed);

		// The box collider starts off here; the controller's RepeatAttack_Update turns it on and off
		// every m_SkillHitTime.
		m_RepeatAttackSkill.m_BoxCol.enabled = false;

	}
	public void RepeatAttack_Update(float delta)
	{
		// m_StateTimer is assumed to be reset by the state change; a max of 0 ends the state on
		// the first update.
		m_StateTimer += delta;
		if (m_StateTimer >= m_RepeatAttackTimeMax)
		{
			ChangeState((int)_BaseObject.eState.IDLE);
			return;
		}
	}
	public void RepeatAttack_Exit()
	{
		// Called even when no effect was played (hit effect id below 0), so it relies on StopEff
		// accepting null.
		FxManager.StopEff(m_RepeatAttEff);
		m_RepeatAttEff = null;
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public void RushAttackReady_Enter(StateParam param)
	{
		//돌진준비 모션이 있으면 실행
		if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
		{
			//준비모션 & 사운드 플레이
			PlayAni(m_RushAttackSkill.m_ReadyAniName, 0.2f, false, 1.0f);
			if (m_RushAttackSkill.m_ReadySndId >= 0)
				SndManager.PlaySnd(m_RushAttackSkill.m_ReadySndId, this.gameObject);
			//준비모션 이펙트
			if (m_RushAttackSkill != null && m_RushAttackSkill.m_ShowRangeEff == true)
				PlayAttackRangeEff(this.gameObject, EnumDefine.SkillRangeT.Min);
		}
		else
		{
			// With no ready animation, the state goes straight to the rush.
			ChangeState((int)eState.RushAttack);
		}
	}
	public void RushAttack_Enter(StateParam param)
	{
		PlayHelper.IgnoreCollisionToHeros(this.gameObject, true);

		//계속같은 이펙트를 반복해서 틀어줄 이펙트
		if (m_RushAttackSkill.m_HitEffId >= 0)
		{
			m_RushAttEff = FxManager.PlayEff(m_RushAttackSkill.m_HitEffId, gameObject.transform.position);
			m_RushAttEff.SendMessage("Look", GetDirection());
			// Parented to the boss so the rush effect moves with it.
			m_RushAttEff.transform.parent = this.gameObject.transform;
		}

		//사운드 플레이
		if (m_RushAttackSkill.m_HitSndId >= 0)
			SndManager.PlaySnd(m_RushAttackSkill.m_HitSndId, this.gameObject);

		//공격 모션
		PlayAni(m_RushAttackSkill.m_SkillAniName, 0.2f, false, m_RushAttackSkill.m_SkillAniSpeed);
	}
	public void RushAttack_Update(float delta)
	{
		m_StateTimer += delta;
		// The check comes before setting the velocity, so the last frame does not push the boss
		// forward.
		if (m_StateTimer >= m_RushTimeMax)
		{
			ChangeState((int)_BaseObject.eState.IDLE);
			return;
		}

		//실제 돌진
		float move_speed = GetStatusBase(EnumDefine.BaseStatT.MS) * 3.0f;
		gameObject.rigidbody.velocity = GetDirection() * move_speed;
	}
	public void RushAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros(this.gameObject, false);
		FxManager.StopEff(m_RushAttEff);
	}

	/// <summary>
	/// These numbers start at 15 and must not collide with the base state ids. Max marks the end.
	/// </summary>
	public enum eState
	{
		NearAttack = 15,
		RepeatAttackReady = 16,
		RepeatAttack = 17,
		RushAttackReady = 18,
		RushAttack = 19,
		Max = 20,
	}

} //end of class

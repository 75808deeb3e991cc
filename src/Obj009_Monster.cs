/*
 * Drives a monster that harms enemies by contact for a limited time and then dies. A RepeatAttack
 * message places it, turns it toward the target, stores the duration and enters RepeatAttack.
 * Entering that state spawns the hit effect, plays sound and animation and keeps the skill box
 * collider off. During the state, each trigger entry by an attackable layer-9 character plays the
 * attacked sound and is reported to the controller. RepeatAttack_Update calls ForceDead once
 * m_StateTimer reaches the stored duration.
 */
using UnityEngine;

public class Obj009_Monster : _BaseMonster
{
	public enum eState
	{
		/// <summary>
		/// Starts at 15 so the state can be registered alongside the common states.
		/// </summary>
		RepeatAttack = 15,		// 반복 공격
		Max,
	};

	public float	m_AttackSight;
	public float	m_ChaseSight;
	
	/// <summary>
	/// Used only to scale the idle range marker.
	/// </summary>
	public float	m_ExplosionRadius;


	public GameObject	m_SkillObj;		// 스킬 오브젝트

	/// <summary>
	/// RepeatAttackSkill component from m_SkillObj. It supplies the clip, sounds, hit effect and
	/// box collider.
	/// </summary>
	protected RepeatAttackSkill		m_Skill;

	protected Vector3	m_AttackTargetPos;

	// 다회 공격 스킬용 변수
	protected int		m_CurAttackIdx;		// 현재 공격 인덱스

	// 반복 공격
	protected float		m_RepeatAttackTimeMax;
	protected GameObject	m_RepeatAttEff;

	//---------------------------------------------------------------------------------------------------
	// 로드할 때 호출된다
	//---------------------------------------------------------------------------------------------------
	public override void Init(int uid)
	{
		base.Init(uid);

		// 스킬 초기화		
		m_Skill = m_SkillObj.GetComponent<RepeatAttackSkill>();
		// Only OnSkillOn is tied to the clip, and its handler is empty. RepeatAttack_Update ends
		// this monster, not an animation event.
		m_Skill.Init();

		// 상태 정의
		RegistState((int)eState.RepeatAttack,	RepeatAttack_Enter,	RepeatAttack_Update,	null);

		RegistMsgHandler(eCmd.RepeatAttack, OnMsg_RepeatAttack);

		// 애니메이션 이벤트 등록
		RegistAniEvt(m_Skill.m_SkillAniName, "OnSkillOn", m_Skill.m_SkillHitTime);
	}

	//---------------------------------------------------------------------------------------------------
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);

		m_AttackTargetPos	= Vector3.zero;

		m_CurAttackIdx = 0;
	}

	//---------------------------------------------------------------------------------------------------
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		return EnumDefine.AttackedEffT.None;
	}

	//---------------------------------------------------------------------------------------------------
	public MonsterSkill GetMonsterSkill()
	{
		return m_Skill;
	}

	//---------------------------------------------------------------------------------------------------
	protected void OnTriggerEnter(Collider collision)
	{
		// Contacts are accepted only from attackable _BaseCharacter objects on layer 9.
		if (collision.gameObject.layer != 9) return;

		_BaseCharacter enemy = collision.gameObject.GetComponent<_BaseCharacter>();
		if (enemy == null) return;
		if (!enemy.IsPossibleAttacked()) return;

		// 반복 공격(엑스플로드!)
		if (m_CurState == (int)eState.RepeatAttack) {
			// Only entries that happen while in RepeatAttack count. Each new trigger entry reports
			// again, so an enemy that leaves and re-enters is hit again.
			if (m_Skill.m_AttackedSndId	>= 0) { SndManager.PlaySnd(m_Skill.m_AttackedSndId, gameObject); }

			if (m_Ctrl.IsAwake()) {
				// Reporting needs an awake controller that is an Obj009_MonCtrl.
				Obj009_MonCtrl ctrl = (Obj009_MonCtrl)m_Ctrl;
				ctrl.OnRepeatAttackHit(enemy);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	// 스킬 종료 키 핸들러 함수
	//---------------------------------------------------------------------------------------------------
	public void OnSkillEnd()
	{
	}

	//---------------------------------------------------------------------------------------------------
	// 스킬 온 키 핸들러 함수 -> 이 몹의 경우 여기에서 별 일을 하는 것은 없다!
	//---------------------------------------------------------------------------------------------------
	public void OnSkillOn()
	{
	}


	//---------------------------------------------------------------------------------------------------
	//
	// 메시지 처리 함수 
	//
	//---------------------------------------------------------------------------------------------------
	public void OnMsg_RepeatAttack(BaseMsgData baseData)
	{
		RepeatAttack_MsgData data = (RepeatAttack_MsgData)baseData;

		gameObject.transform.position	= data.pos.Get();
		// Turns toward the target position so the effect spawned in RepeatAttack_Enter faces it.
		Turn(data.targetPos.Get());

		m_RepeatAttackTimeMax	= data.timeMax;
		// Set to 1 here, while Enable resets it to 0.
		m_CurAttackIdx			= 1;

		ChangeState((int)eState.RepeatAttack);
	}

	//---------------------------------------------------------------------------------------------------
	//
	//	상태 처리 함수 
	//
	//---------------------------------------------------------------------------------------------------
	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);

		// The skill box collider is kept off while the monster appears.
		m_Skill.m_BoxCol.enabled = false;
	}

	//---------------------------------------------------------------------------------------------------
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);

		m_Skill.m_BoxCol.enabled = false;
		
		//폭발 범위를 표시한다
		if (m_Skill.m_ShowRangeEff) {
			// The marker is resized to m_ExplosionRadius on each Idle entry when the skill shows
			// range.
			GameObject attEff = FxManager.PlayEff(217, gameObject.transform.position, 0f);
			attEff.SendMessage("SetEffScale", m_ExplosionRadius);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void RepeatAttack_Enter(StateParam param)
	{
		// 히트 효과 출력
		if (m_Skill.m_HitEffId >= 0) {
			m_RepeatAttEff = FxManager.PlayEff(m_Skill.m_HitEffId, gameObject.transform.position, 0f);
			// Turned to the facing set by Turn in the message handler.
			m_RepeatAttEff.SendMessage("Look", GetDirection());
		}

		// 사운드 출력
		if (m_Skill.m_HitSndId	>= 0) { SndManager.PlaySnd(m_Skill.m_HitSndId, gameObject); }

		// 애니메이션 재생
		PlayAni(m_Skill.m_SkillAniName, 0.2f, false, m_Skill.m_SkillAniSpeed);

		// The box collider stays off during the attack too.
		m_Skill.m_BoxCol.enabled = false;
	}


	//---------------------------------------------------------------------------------------------------
	public void RepeatAttack_Update(float delta)
	{
		// Example: with a duration of 3, ForceDead runs on the first update at or past 3 seconds,
		// and the return skips the rest of the update.
		m_StateTimer		+= delta;

		if (m_StateTimer >= m_RepeatAttackTimeMax) {
			// 시간이 지나면 자살!
			ForceDead();
			return;
		}
	}
}

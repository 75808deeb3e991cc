/*
 * Drives a monster that makes one area strike and then removes itself. A NearAttack message moves
 * it to the sent position, stores the target position and enters the NearAttack state, which plays
 * the skill animation. Init ties two animation events to that clip: OnSkillOn fires at the skill's
 * hit time and OnSkillEnd fires at the clip's full length. OnSkillOn plays sound and effect, uses
 * ResearchRangeSkillHit to fill m_HitEnemys with enemies inside the skill sphere, and passes each
 * one to the controller. OnSkillEnd then kills the monster through ForceDead.
 */
using UnityEngine;

public class Obj005_Monster : _BaseMonster
{
	public enum eState
	{
		/// <summary>
		/// State IDs start at 15 and are passed as ints to RegistState and ChangeState, next to
		/// common states such as StateDefine.eCommon.Idle.
		/// </summary>
		NearAttack = 15,	// 원거리 공격
		Max,
	};

	public float	m_AttackSight;
	public float	m_ChaseSight;

	public GameObject	m_SkillObj;		// 스킬 오브젝트

	/// <summary>
	/// RangeAttackSkill component taken from m_SkillObj in Init. It supplies the animation name,
	/// speed and hit time, the sphere radius, and the sound and effect IDs used here.
	/// </summary>
	protected RangeAttackSkill		m_Skill;

	protected Vector3	m_AttackTargetPos;

	// 다회 공격 스킬용 변수
	protected int	m_CurAttackIdx;		// 현재 공격 인덱스

	//---------------------------------------------------------------------------------------------------
	// 로드할 때 호출된다
	//---------------------------------------------------------------------------------------------------
	public override void Init(int uid)
	{
		base.Init(uid);

		// 스킬 초기화		
		m_Skill = m_SkillObj.GetComponent<RangeAttackSkill>();
		m_Skill.Init();

		// 상태 정의
		RegistState((int)eState.NearAttack,		NearAttack_Enter,	null,				NearAttack_Exit);

		RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);

		// 애니메이션 이벤트 등록
		RegistAniEvt(m_Skill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_Skill.m_SkillAniName).length);

		// OnSkillOn fires m_SkillHitTime seconds into the skill clip, so the hit check happens
		// partway through the animation that OnSkillEnd closes.
		RegistAniEvt(m_Skill.m_SkillAniName, "OnSkillOn", m_Skill.m_SkillHitTime);
	}

	//---------------------------------------------------------------------------------------------------
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);

		// Enable clears per-spawn fields, so a re-enabled instance has no leftover target and
		// starts from the first custom effect.
		m_AttackTargetPos	= Vector3.zero;

		m_CurAttackIdx = 0;
	}

	//---------------------------------------------------------------------------------------------------
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		// Every incoming reaction type maps to None, so this monster ignores attacker hit-reaction
		// effects.
		return EnumDefine.AttackedEffT.None;
	}

	//---------------------------------------------------------------------------------------------------
	public MonsterSkill GetMonsterSkill()
	{
		return m_Skill;
	}

	//---------------------------------------------------------------------------------------------------
	protected override void ResearchRangeSkillHit(RangeAttackSkill skill)
	{
		// Cleared first so the list holds only the results of this query.
		m_HitEnemys.Clear();

		Vector3 pos = skill.transform.position;
		// The test uses the collider's radius value directly. The collider itself is never used
		// for this check and is disabled in several states below.
		float radius = skill.m_SphereCol.radius;
		
		for (int i = 0; i < ObjectManager.m_Monsters.Count; i++) {
			_BaseMonster enemy = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			if (enemy.GetTeamId() == GetTeamId()) continue;

			if (!enemy.IsPossibleAttacked()) continue;

			float distance = Vector3.Distance(pos, enemy.gameObject.transform.position);
			// Subtracting the body radius measures edge to centre. For example, a centre distance
			// of 5, a body radius of 1.5 and a skill radius of 4 give 3.5, which counts as a hit.
			distance -= enemy.GetBodyRadius();
			if (distance <= radius) {
				m_HitEnemys.Add(enemy);
			}
		}

		// Heroes go through the same team, attackable and distance tests as monsters, so both
		// kinds can end up in m_HitEnemys.
		for (int i = 0; i < ObjectManager.m_Heros.Count; i++) {
			_BaseHero enemyHero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if (enemyHero.GetTeamId() == GetTeamId()) continue;

			if (!enemyHero.IsPossibleAttacked()) continue;

			float distance = Vector3.Distance(pos, enemyHero.gameObject.transform.position);
			distance -= enemyHero.GetBodyRadius();
			if (distance <= radius) {
				m_HitEnemys.Add(enemyHero);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	// 스킬 종료 키 핸들러 함수
	//---------------------------------------------------------------------------------------------------
	public void OnSkillEnd()
	{
		// Runs at the end of the skill clip, so the monster lives for only one attack.
		ForceDead();
	}

	//---------------------------------------------------------------------------------------------------
	// 스킬 온 키 핸들러 함수
	//---------------------------------------------------------------------------------------------------
	public void OnSkillOn()
	{
		// A negative sound ID means no sound.
		if (m_Skill.m_HitSndId	>= 0) { SndManager.PlaySnd(m_Skill.m_HitSndId, gameObject); }

		// 타격 효과 출력
		int effId = -1;
		// With custom IDs, each call uses the next entry. For IDs {a, b}, the calls play a, then
		// b, then nothing, because effId stays -1. Without custom IDs, m_HitEffId plays on every
		// call.
		if (m_Skill.m_CustomHitEffIds.Length > 0) {
			if (m_CurAttackIdx < m_Skill.m_CustomHitEffIds.Length) {
				effId = m_Skill.m_CustomHitEffIds[m_CurAttackIdx];
				m_CurAttackIdx++;
			}
		}
		else {
			effId = m_Skill.m_HitEffId;
		}

		if (effId >= 0) {
			GameObject attEff = FxManager.PlayEff(effId, gameObject.transform.position, 0f);
			// Turns the spawned effect to match the monster's facing.
			attEff.SendMessage("Look", GetDirection());
		}

		// 스킬 타격 판정 연구
		ResearchRangeSkillHit(m_Skill);

		// 타격 이벤트 처리
		if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0) {
			// Dispatch needs an awake controller that is an Obj005_MonCtrl. The cast fails for any
			// other controller type.
			Obj005_MonCtrl ctrl = (Obj005_MonCtrl)m_Ctrl;
			for (int i = 0; i < m_HitEnemys.Count; i++) {
				ctrl.OnNearAttackHit(m_HitEnemys[i], m_Skill);
			}
		}

		// Cleared after dispatch so no hit carries into the next OnSkillOn.
		m_HitEnemys.Clear();
	}

	//---------------------------------------------------------------------------------------------------
	//
	// 메시지 처리 함수 
	//
	//---------------------------------------------------------------------------------------------------
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData data = (NearAttack_MsgData)baseData;

		// The position is set before the state change, so the animation and range effect start
		// from the message position.
		gameObject.transform.position	= data.pos.Get();
		m_AttackTargetPos				= data.targetPos.Get();

		ChangeState((int)eState.NearAttack);
	}

	//---------------------------------------------------------------------------------------------------
	//
	//	상태 처리 함수 
	//
	//---------------------------------------------------------------------------------------------------
	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);

		// Keeps the skill sphere collider off during the appearance.
		m_Skill.m_SphereCol.enabled = false;
	}

	//---------------------------------------------------------------------------------------------------
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);
		m_Skill.m_SphereCol.enabled = false;
	}

	//---------------------------------------------------------------------------------------------------
	public void NearAttack_Enter(StateParam param)
	{
		// Restarts the custom effect sequence for this attack.
		m_CurAttackIdx = 0;

		PlayAni(m_Skill.m_SkillAniName, 0.2f, false, m_Skill.m_SkillAniSpeed);

		// The circular range preview is centred on the skill object, not on the monster.
		if (m_Skill.m_ShowRangeEff) {
			PlayAttackRangeEff(m_Skill.gameObject, EnumDefine.SkillRangeT.CIRCLE);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void NearAttack_Exit()
	{
		// Stops the animation on exit and leaves the skill collider disabled when the state is
		// left early.
		m_FBX.animation.Stop();
		m_Skill.m_SphereCol.enabled = false;
	}
}

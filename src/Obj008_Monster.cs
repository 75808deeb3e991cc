/*
 * Drives a self-destructing monster with a single area blast. A NearAttack message places it and
 * enters NearAttack, which plays the skill clip. At the skill's hit time, OnSkillOn plays sound
 * and effect, gathers enemies inside the skill sphere into m_HitEnemys, reports each to the
 * controller and then calls ForceDead. An OnSkillEnd event at the clip's end also calls ForceDead.
 * While idle, it can show a range marker scaled to m_ExplosionRadius.
 */
using UnityEngine;

public class Obj008_Monster : _BaseMonster
{
	public enum eState
	{
		/// <summary>
		/// State IDs start at 15 so they are registered next to the common states.
		/// </summary>
		NearAttack = 15,	// 원거리 공격
		Max,
	};

	public float	m_AttackSight;
	public float	m_ChaseSight;
	
	/// <summary>
	/// Used only to scale the idle range marker. The actual hit test uses the skill sphere
	/// collider's radius.
	/// </summary>
	public float	m_ExplosionRadius;

	public GameObject	m_SkillObj;		// 스킬 오브젝트

	/// <summary>
	/// RangeAttackSkill component taken from m_SkillObj in Init. It supplies the clip, hit timing,
	/// radius, sounds and effect IDs.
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

		// OnSkillOn fires m_SkillHitTime seconds into the skill clip, and OnSkillEnd fires at the
		// clip's full length.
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
		// Every incoming reaction type maps to None, so attacks cause no hit reaction.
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
		// Cleared so only this blast's targets are collected.
		m_HitEnemys.Clear();

		Vector3 pos = skill.transform.position;
		float radius = skill.m_SphereCol.radius;
		
		for (int i = 0; i < ObjectManager.m_Monsters.Count; i++) {
			_BaseMonster enemy = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			if (enemy.GetTeamId() == GetTeamId()) continue;

			if (!enemy.IsPossibleAttacked()) continue;

			float distance = Vector3.Distance(pos, enemy.gameObject.transform.position);
			// Edge-to-centre test. With a centre distance of 6, a body radius of 2 and a blast
			// radius of 4, the result is exactly 4 and counts as a hit.
			distance -= enemy.GetBodyRadius();
			if (distance <= radius) {
				m_HitEnemys.Add(enemy);
			}
		}

		// Heroes face the same team, attackable and distance checks as monsters.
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
		// Also reached at the end of the clip, in case the monster is still alive then.
		ForceDead();
	}

	//---------------------------------------------------------------------------------------------------
	// 스킬 온 키 핸들러 함수
	//---------------------------------------------------------------------------------------------------
	public void OnSkillOn()
	{
		if (m_Skill.m_HitSndId	>= 0) { SndManager.PlaySnd(m_Skill.m_HitSndId, gameObject); }

		// 타격 효과 출력
		int effId = -1;
		// Each hit takes the next custom effect ID. Once the list runs out, no effect plays. With
		// no custom list, m_HitEffId is used.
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
			attEff.SendMessage("Look", GetDirection());
		}

		// 스킬 타격 판정 연구
		ResearchRangeSkillHit(m_Skill);

		// 타격 이벤트 처리
		if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0) {
			// Hits are dispatched only when the controller is awake and is an Obj008_MonCtrl.
			Obj008_MonCtrl ctrl = (Obj008_MonCtrl)m_Ctrl;
			for (int i = 0; i < m_HitEnemys.Count; i++) {
				ctrl.OnNearAttackHit(m_HitEnemys[i], m_Skill);
			}
		}

		// The list is emptied before the monster kills itself, so nothing stale remains if the
		// instance is enabled again.
		m_HitEnemys.Clear();

		// 스킬 히트가 끝났으면 자살한다
		ForceDead();
		
	}

	//---------------------------------------------------------------------------------------------------
	//
	// 메시지 처리 함수 
	//
	//---------------------------------------------------------------------------------------------------
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData data = (NearAttack_MsgData)baseData;

		// The monster is moved to the message position before the blast animation starts.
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

		// The skill sphere collider stays off while the monster appears.
		m_Skill.m_SphereCol.enabled = false;
	}

	//---------------------------------------------------------------------------------------------------
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);

		m_Skill.m_SphereCol.enabled = false;

		//폭발 범위를 표시한다
		if (m_Skill.m_ShowRangeEff) {
			// The marker plays at the monster's position and is resized to m_ExplosionRadius on
			// each Idle entry when the skill shows range.
			GameObject attEff = FxManager.PlayEff(217, gameObject.transform.position, 3f);
			attEff.SendMessage("SetEffScale", m_ExplosionRadius);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void NearAttack_Enter(StateParam param)
	{
		// Restarts the custom effect sequence for this blast.
		m_CurAttackIdx = 0;

		PlayAni(m_Skill.m_SkillAniName, 0.2f, false, m_Skill.m_SkillAniSpeed);
		
	}

	//---------------------------------------------------------------------------------------------------
	public void NearAttack_Exit()
	{
		// Stops the clip and disables the sphere collider when the state ends.
		m_FBX.animation.Stop();
		m_Skill.m_SphereCol.enabled = false;
	}
}

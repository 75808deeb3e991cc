/*
 * Runs a monster's AI with Idle, MoveTo, RepeatAttack and RushAttack state handlers registered in
 * Init, using the same cooldown-then-attack and flanking-chase logic as the other warrior
 * controllers. DoSkill chooses among near, repeat and rush attacks or a spell skill. A rush does
 * no collider work: RushAttack_Update calls CheckRushAttack each time
 * m_RushAttackSkill.m_SkillHitTime accumulates, and that method tests distances directly against
 * the hero and hero-team lists. Each target caught is passed to the monster's own OnRushAttackHit
 * and then to this controller's, which sends the damage message.
 */
using UnityEngine;

public class Warrior009_MonCtrl : _MonCtrl {
	protected Warrior009_Monster m_Warrior009 = null;

	//추적 할 때의 각도
	protected float m_ChaseAngle = 0.0f;

	//Skill 발사 쿨타임
	protected float m_CurCoolTime = 0.0f;

	protected RepeatAttackSkill m_RepeatAttackSkill = null;
	protected RushAttackSkill m_RushAttackSkill = null;

	public Warrior009_MonCtrl()
	{
	}

    public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

		m_Warrior009 = (Warrior009_Monster)m_OwnerScript;

		m_ChaseAngle = 0.0f;

		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

		m_RepeatAttackSkill = m_Warrior009.GetRepeatAttackSkill();
		m_RushAttackSkill = m_Warrior009.GetRushAttackSkill();

		this.RegistStateHandler ((int)EnumDefine.MonStateT.Idle, new StateFunc(this.Idle_Update));
		this.RegistStateHandler ((int)EnumDefine.MonStateT.MoveTo, new StateFunc(this.MoveTo_Update));
		this.RegistStateHandler ((int)EnumDefine.MonStateT.RepeatAttack, new StateFunc(this.RepeatAttack_Update));
		this.RegistStateHandler ((int)EnumDefine.MonStateT.RushAttack, new StateFunc(this.RushAttack_Update));
	}

	protected void CheckRushAttack(float range)
	{
		// The hit area is a sphere of radius range centred range units ahead, so it reaches from
		// the monster's own position out to twice the range. For example, with range 2 and facing
		// +x from the origin, a hero at (3.5,0,0) is 1.5 away and is hit, while one at (-0.5,0,0)
		// is 2.5 away and is missed.
		Vector3 atkPos = m_Warrior009.gameObject.transform.position + m_Warrior009.GetDirection() * range;
		for (int i=0;i<ObjectManager.m_Heros.Count;++i)
		{
			_BaseHero target = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			// Targets that cannot be attacked at the moment are skipped. Each remaining target is
			// tested on every check, so a target that stays in the area is hit once per check.
			if (target.IsPossibleAttacked() == false)
			{
				continue;
			}

			float val = Vector3.Distance(atkPos, target.gameObject.transform.position);
			if (val <= range)
			{
				m_Warrior009.OnRushAttackHit(target);

				this.OnRushAttackHit(target);
			}
		}

		// Monsters on the hero team get the same distance test as heroes.
		for (int i=0;i<ObjectManager.m_HeroTeamMons.Count;++i)
		{
			_BaseCharacter target = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
			if (target.IsPossibleAttacked() == false)
			{
				continue;
			}

			float val = Vector3.Distance(atkPos, target.gameObject.transform.position);
			if (val <= range)
			{
				m_Warrior009.OnRushAttackHit(target);

				this.OnRushAttackHit(target);
			}
		}
	}

	protected void DoSkill(GameObject hero)
	{
        // Three base attacks, so with 1 spell skill idx runs from 0 to 3, and only a roll of 3
        // with an issued spell uses the spell.
        const int BaseSkillCount = 3;
		int spellExSkillCount = m_Warrior009.GetSpellExSkillCount();

		int idx = Random.Range(0, BaseSkillCount+spellExSkillCount);
		BaseMonExSkill spellSkill = m_Warrior009.IssueSpellExSkill();
		if (idx < BaseSkillCount || spellSkill == null){
			idx = Random.Range(0, BaseSkillCount);
			if (idx == 0){
				RangeAttackSkill skill = m_Warrior009.GetRangeAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();

				SendObjMsgHelper.SendMsg_NearAttack(m_Warrior009.GetName(), m_Warrior009.GetName(), m_Warrior009.transform.position, hero.transform.position, 0);
			}
			else if (idx == 1){
				m_CurCoolTime = m_RepeatAttackSkill.GetCoolTime();
				m_StateTimer = m_RepeatAttackSkill.m_SkillHitTime;

				Vector3 dir = hero.transform.position - m_Warrior009.transform.position;
				dir.Normalize();

				SendObjMsgHelper.SendMsg_RepeatAttack(m_Warrior009.GetName(), m_Warrior009.GetName(), m_Warrior009.transform.position, dir, hero.transform.position, m_RepeatAttackSkill.m_RepeatTime);
			}
			else if (idx == 2){
				m_CurCoolTime = m_RushAttackSkill.GetCoolTime();
				// As with the repeat attack, presetting the timer to the hit time lets the first
				// RushAttack_Update frame run a hit check at once, provided the timer is unchanged
				// when that handler first runs.
				m_StateTimer = m_RushAttackSkill.m_SkillHitTime;

				Vector3 dir = hero.transform.position - m_Warrior009.transform.position;
				dir.Normalize();

				SendObjMsgHelper.SendMsg_RushAttack(m_Warrior009.GetName(), m_Warrior009.GetName(), m_Warrior009.transform.position, dir, hero.transform.position, m_RushAttackSkill.m_RushTime);
			}
		} else {
			m_CurCoolTime = 3.0f;

			m_CurSpellSkill = spellSkill;

			SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior009.GetName(), m_Warrior009.GetName(), BaseMonExSkill.GetHitEffId(spellSkill));
		}
	}

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior009, skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		this.TrigActiveOnHitExSkill(enemy);
	}

	public void OnRepeatAttackHit(_BaseCharacter enemy)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior009, m_RepeatAttackSkill.m_ForceScalar, m_RepeatAttackSkill.m_DamageRate, m_RepeatAttackSkill.m_AttEffT, m_RepeatAttackSkill.m_ForceDmgAttType, m_RepeatAttackSkill.m_ForceDmgAddRate, m_RepeatAttackSkill.m_ForceDebuffTime, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		this.TrigActiveOnHitExSkill(enemy);
	}

	public void OnRushAttackHit(_BaseCharacter enemy)
	{
		// Rush hits send no forced damage attribute, unlike repeat hits.
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior009, m_RushAttackSkill.m_ForceScalar, m_RushAttackSkill.m_DamageRate, m_RushAttackSkill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		this.TrigActiveOnHitExSkill(enemy);
	}



	

	//스킬 사용 쿨타임
	public void Idle_Update(float delta)
	{
		m_CurCoolTime -= delta;
		// The cooldown counts down only in Idle, and it stays spent until DoSkill sets a new one.
		if (m_CurCoolTime > 0)
		{
			return ;
		}
		

		GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior009.m_AttackSight, m_Warrior009.gameObject);
		if (hero && m_Warrior009.IsPossibleSkill())
		{
			DoSkill(hero);
			return ;
		}
		else
		{
			hero = PlayHelper.GetNearEnemyHero(m_Warrior009.m_ChaseSight, m_Warrior009.gameObject);
			if (hero && m_Warrior009.IsPossibleMoveTo())
			{
				m_StateTimer = 0.0f;

				// The random approach angle, straight on or 90 degrees to either side, is kept for
				// MoveTo's later re-plans.
				float[] degs = {0.0f, -90.0f, 90.0f};
				int rot = Random.Range(0, degs.Length);
				m_ChaseAngle = degs[rot];


				Vector3 pos = PlayHelper.GetEnemyNearPosition(m_Warrior009.gameObject, hero, m_Warrior009.m_AttackSight, m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Warrior009.GetName(), m_Warrior009.GetName(), m_Warrior009.transform.position, pos);
			}
		}
	}

	public void MoveTo_Update(float delta)
	{
		// The attack check runs every frame, ahead of the half-second re-plan. If it fails and no
		// hero can be reached at the re-plan, the monster is sent back to Idle.
		GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior009.m_AttackSight, m_Warrior009.gameObject);
		if (hero && m_Warrior009.IsPossibleSkill()){
			DoSkill(hero);
			return ;
		}

		m_StateTimer += delta;
		if (m_StateTimer >= 0.5f)
		{
			m_StateTimer = 0.0f;

			hero = PlayHelper.GetNearEnemyHero(m_Warrior009.m_ChaseSight, m_Warrior009.gameObject);
			if (hero && m_Warrior009.IsPossibleMoveTo()){
				Vector3 pos = PlayHelper.GetEnemyNearPosition(m_Warrior009.gameObject, hero, m_Warrior009.m_AttackSight, m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Warrior009.GetName(), m_Warrior009.GetName(), m_Warrior009.transform.position, pos);
			} else {
				SendObjMsgHelper.SendMsg_Idle(m_Warrior009.GetName(), m_Warrior009.GetName(), m_Warrior009.GetDirection(), m_Warrior009.transform.position);
			}
		}
	}

	public void RepeatAttack_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= m_RepeatAttackSkill.m_SkillHitTime)
		{
			m_StateTimer = 0.0f;

			m_RepeatAttackSkill.m_BoxCol.enabled = !m_RepeatAttackSkill.m_BoxCol.enabled;
		}
	}

	public void RushAttack_Update(float delta)
	{
		m_StateTimer += delta;
		// A hit check runs each time m_SkillHitTime accumulates. For example, a hit time of 0.25
		// checks four times per second for as long as the rush state lasts.
		if (m_StateTimer >= m_RushAttackSkill.m_SkillHitTime)
		{
			m_StateTimer = 0.0f;

			this.CheckRushAttack(m_RushAttackSkill.m_HitRange);
		}
	}
}

/*
 * Runs one monster's AI through per-state update handlers that Init registers with the base
 * controller for Idle, MoveTo and RepeatAttack. Idle waits out the skill cooldown, then either
 * attacks a hero in attack sight or starts a flanking chase of a hero in chase sight, and MoveTo
 * re-plans that chase every half second. DoSkill picks an attack, sets the cooldown and sends the
 * matching message, and the hit callbacks turn reported hits into damage messages. m_StateTimer
 * serves as the re-plan clock in MoveTo and as the collider toggle clock in RepeatAttack.
 */
using UnityEngine;

public class Warrior007_MonCtrl : _MonCtrl {
	protected Warrior007_Monster m_Warrior007 = null;

	//추적 할 때의 각도
	protected float m_ChaseAngle = 0.0f;

	//Skill 발사 쿨타임
	protected float m_CurCoolTime = 0.0f;

	protected RepeatAttackSkill m_RepeatAttackSkill = null;

	public Warrior007_MonCtrl()
	{
	}

    public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

		m_Warrior007 = (Warrior007_Monster)m_OwnerScript;

		m_ChaseAngle = 0.0f;

		// Idle_Update does nothing until this value has been counted down to zero or below.
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

		m_RepeatAttackSkill = m_Warrior007.GetRepeatAttackSkill();

		this.RegistStateHandler ((int)EnumDefine.MonStateT.Idle, new StateFunc(this.Idle_Update));
		this.RegistStateHandler ((int)EnumDefine.MonStateT.MoveTo, new StateFunc(this.MoveTo_Update));
		this.RegistStateHandler ((int)EnumDefine.MonStateT.RepeatAttack, new StateFunc(this.RepeatAttack_Update));
	}

	protected void DoSkill(GameObject hero)
	{
        const int BaseSkillCount = 3;
		int spellExSkillCount = m_Warrior007.GetSpellExSkillCount();

		// Unity's integer Random.Range excludes its upper bound, so idx runs from 0 to
		// 2+spellExSkillCount. For example, with 2 spell skills idx is 0..4, and 2 of the 5 rolls
		// reach the spell branch.
		int idx = Random.Range(0, BaseSkillCount+spellExSkillCount);
		BaseMonExSkill spellSkill = m_Warrior007.IssueSpellExSkill();
		// Both a low roll and a null spell skill lead to a fresh uniform pick among the three base
		// attacks, so the first roll never chooses which base attack fires.
		if (idx < BaseSkillCount || spellSkill == null){
			idx = Random.Range(0, BaseSkillCount);
			if (idx == 0){
				RangeAttackSkill skill = m_Warrior007.GetRangeAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();

			SendObjMsgHelper.SendMsg_NearAttack(m_Warrior007.GetName(), m_Warrior007.GetName(), m_Warrior007.transform.position, hero.transform.position, 0); 
			}
			else if (idx == 1){
				DropBulletSkill skill = m_Warrior007.GetDropBulletSkill();
				m_CurCoolTime = skill.GetCoolTime();


			    SendObjMsgHelper.SendMsg_DropBulletAttack(m_Warrior007.GetName(), m_Warrior007.GetName(), m_Warrior007.transform.position, hero.transform.position, 1);
			}
			else if (idx == 2){
				m_CurCoolTime = m_RepeatAttackSkill.GetCoolTime();
				// Presetting the timer to the hit time means that, if it is left as is when
				// RepeatAttack_Update first runs, the collider toggles on that first frame rather
				// than after a full interval.
				m_StateTimer = m_RepeatAttackSkill.m_SkillHitTime;


				Vector3 dir = hero.transform.position - m_Warrior007.transform.position;
				dir.Normalize();

				SendObjMsgHelper.SendMsg_RepeatAttack(m_Warrior007.GetName(), m_Warrior007.GetName(), m_Warrior007.transform.position, dir, hero.transform.position, m_RepeatAttackSkill.m_RepeatTime);
			}
		} else {
			// Spell skills use a fixed 3-second cooldown instead of a per-skill value, and the
			// issued skill is kept in the base class field.
			m_CurCoolTime = 3.0f;

			m_CurSpellSkill = spellSkill;

			SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior007.GetName(), m_Warrior007.GetName(), BaseMonExSkill.GetHitEffId(spellSkill));
		}
	}

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		// Near hits send no forced damage attribute (None, with zero rate and zero debuff time).
		// On-hit extra skills are triggered after the damage message.
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior007, skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		this.TrigActiveOnHitExSkill(enemy);
	}

	public void OnDropBulletAttack(DropBulletSkill skill)
	{
		// The target is looked up again here, as the nearest hero in chase sight, so it may differ
		// from the hero DoSkill aimed at. With no hero in sight, no bullets spawn.
		GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior007.m_ChaseSight, m_Warrior007.gameObject);
		if (hero == null){
			return ;
		}

		Vector3 dir = -Vector3.up;

		Vector3 pos = hero.transform.position;

		float delay = 0.1f;
		// pos is not reset for each bullet, so each random x/z offset adds to the previous one and
		// the drop points drift away from the hero. With a DropRange of 1, the third bullet can
		// land up to 3 units away on each axis, and every bullet starts at height 20 and falls
		// straight down.
		for (int i=0;i<skill.m_BulletCount;++i)
		{
			pos.x += Random.Range(-skill.m_DropRange, skill.m_DropRange);
			pos.y = 20.0f;
			pos.z += Random.Range(-skill.m_DropRange, skill.m_DropRange);

			SendObjMsgHelper.SendMsg_CreateBullet(m_Warrior007.GetName(), m_Warrior007.GetName(), dir, pos, skill.m_BulletId, skill.m_DamageRate, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime, delay, 1.0f, EnumDefine.AttackerType.MonSkill, 0.0f, EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f);

			// Delays grow linearly. For example, 3 bullets with a DropDelay of 0.2 get 0.1, 0.3
			// and 0.5.
			delay += skill.m_DropDelay;
		}
	}

	public void OnRepeatAttackHit(_BaseCharacter enemy)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior007, m_RepeatAttackSkill.m_ForceScalar, m_RepeatAttackSkill.m_DamageRate, m_RepeatAttackSkill.m_AttEffT, m_RepeatAttackSkill.m_ForceDmgAttType, m_RepeatAttackSkill.m_ForceDmgAddRate, m_RepeatAttackSkill.m_ForceDebuffTime, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		this.TrigActiveOnHitExSkill(enemy);
	}




	//스킬 사용 쿨타임
	public void Idle_Update(float delta)
	{
		// The cooldown counts down only while Idle, and it is not reset until a skill fires, so
		// once it is spent the monster attacks as soon as a hero enters attack sight.
		m_CurCoolTime -= delta;
		if (m_CurCoolTime > 0)
		{
			return ;
		}


		GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior007.m_AttackSight, m_Warrior007.gameObject);
		if (hero && m_Warrior007.IsPossibleSkill())
		{
			DoSkill(hero);
			return ;
		}
		else
		{
			hero = PlayHelper.GetNearEnemyHero(m_Warrior007.m_ChaseSight, m_Warrior007.gameObject);
			if (hero && m_Warrior007.IsPossibleMoveTo())
			{
				m_StateTimer = 0.0f;

				// The approach is either straight on or 90 degrees to one side. The choice is
				// stored so that MoveTo's re-plans keep the same flank, and the timer reset makes
				// the first re-plan come 0.5 s after the move starts.
				float[] degs = {0.0f, -90.0f, 90.0f};
				int rot = Random.Range(0, degs.Length);
				m_ChaseAngle = degs[rot];


				Vector3 pos = PlayHelper.GetEnemyNearPosition(m_Warrior007.gameObject, hero, m_Warrior007.m_AttackSight, m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Warrior007.GetName(), m_Warrior007.GetName(), m_Warrior007.transform.position, pos);
			}
		}
	}

	public void MoveTo_Update(float delta)
	{
		GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior007.m_AttackSight, m_Warrior007.gameObject);
		if (hero && m_Warrior007.IsPossibleSkill()){
			DoSkill(hero);
			return ;
		}

		m_StateTimer += delta;
		// The target is re-planned every 0.5 s. If the hero leaves chase sight or IsPossibleMoveTo
		// fails, the monster is sent back to Idle.
		if (m_StateTimer >= 0.5f)
		{
			m_StateTimer = 0.0f;

			hero = PlayHelper.GetNearEnemyHero(m_Warrior007.m_ChaseSight, m_Warrior007.gameObject);
			if (hero && m_Warrior007.IsPossibleMoveTo()){
				Vector3 pos = PlayHelper.GetEnemyNearPosition(m_Warrior007.gameObject, hero, m_Warrior007.m_AttackSight, m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Warrior007.GetName(), m_Warrior007.GetName(), m_Warrior007.transform.position, pos);
			} else {
				SendObjMsgHelper.SendMsg_Idle(m_Warrior007.GetName(), m_Warrior007.GetName(), m_Warrior007.GetDirection(), m_Warrior007.transform.position);
			}
		}
	}

	public void RepeatAttack_Update(float delta)
	{
		// The box collider flips between enabled and disabled each time m_SkillHitTime
		// accumulates. For example, a hit time of 0.2 gives alternating 0.2 s windows.
		m_StateTimer += delta;
		if (m_StateTimer >= m_RepeatAttackSkill.m_SkillHitTime)
		{
			m_StateTimer = 0.0f;

			m_RepeatAttackSkill.m_BoxCol.enabled = !m_RepeatAttackSkill.m_BoxCol.enabled;
		}
	}
}

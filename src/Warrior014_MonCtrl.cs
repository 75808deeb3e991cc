/*
 * Runs a monster's AI through three registered handlers: Idle, MoveTo and WhirlWindAttack. Idle
 * waits out the general cooldown, then uses a skill on a hero in attack sight or starts a chase.
 * MoveTo retargets that chase every 0.5 s. DoSkill picks a near attack, a bullet shot, a whirlwind
 * or an issued spell skill and requests it by message. The whirlwind shares m_StateTimer with the
 * chase code: DoSkill presets it, and WhirlWindAttack_Update uses it to pace repeated area hits
 * through CheckWhirlWindAttack.
 */
using UnityEngine;
using System;

public class Warrior014_MonCtrl : _MonCtrl
{
    protected Warrior014_Monster m_Warrior014;

    protected float m_ChaseAngle;
    protected float m_CurCoolTime;

    protected MoveWhirlWindAttackSkill m_WhirlWindAttackSkill;

    public Warrior014_MonCtrl() : base()
    {
    }

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Warrior014 = (Warrior014_Monster)m_OwnerScript;

        m_ChaseAngle = 0.0f;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        m_WhirlWindAttackSkill = m_Warrior014.GetWhirlWindAttackSkill();

        RegistStateHandler((int)EnumDefine.State.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.State.MoveTo, MoveTo_Update);
        RegistStateHandler((int)EnumDefine.State.WhirlWindAttack, WhirlWindAttack_Update);
    }

    /// <summary>
    /// Hits each attackable hero and each attackable hero-team monster within range, distance
    /// inclusive; each target goes to both the owner's and this controller's OnWhirlWindAttackHit.
    /// Targets are found again on every call, so one target can be hit by every pulse.
    /// </summary>
    protected void CheckWhirlWindAttack(float range)
    {
        for (int i=0; i<ObjectManager.m_Heros.Count; ++i)
        {
            _BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();

            if (hero.IsPossibleAttacked() == false)
            {
                continue;
            }

            float distance = PlayHelper.GetDistance(m_Warrior014.gameObject, hero.gameObject);

            if (distance <= range)
            {
                m_Warrior014.OnWhirlWindAttackHit(hero);
                OnWhirlWindAttackHit(hero);
            }
        }

        for (int i=0; i<ObjectManager.m_HeroTeamMons.Count; ++i)
        {
            _BaseCharacter mon = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();

            if (mon.IsPossibleAttacked() == false)
            {
                continue;
            }

            float distance = PlayHelper.GetDistance(m_Warrior014.gameObject, mon.gameObject);

            if (distance <= range)
            {
                m_Warrior014.OnWhirlWindAttackHit(mon);
                OnWhirlWindAttackHit(mon);
            }
        }
    }

    protected void DoSkill(GameObject hero)
    {
        int normalSkillCount = 3;
        int spellExSkillCount = m_Warrior014.GetSpellExSkillCount();
        // Rolls 0..2 are the normal skills; higher rolls try the issued spell skill and fall back
        // to a normal skill when none is issued.
        int skillId = UnityEngine.Random.Range(0, normalSkillCount + spellExSkillCount);
        BaseMonExSkill spellSkill = m_Warrior014.IssueSpellExSkill();

        if (skillId < normalSkillCount || spellSkill == null)
        {
            skillId = UnityEngine.Random.Range(0, normalSkillCount);

            // 0 is a near attack, 1 a bullet shot, 2 a whirlwind; each one sets its own skill's
            // cooldown.
            if (skillId == 0)
            {
                RangeAttackSkill mSkill = m_Warrior014.GetRangeAttackSkill();

                m_CurCoolTime = mSkill.GetCoolTime();

	            SendObjMsgHelper.SendMsg_NearAttack(m_Warrior014.GetName(), m_Warrior014.GetName(),
				    m_Warrior014.transform.position, hero.transform.position, (int)skillId);
            }
            else if (skillId == 1)
            {
                ShootBulletSkill mSkill = m_Warrior014.GetShootBulletSkill();

                m_CurCoolTime = mSkill.GetCoolTime();

	            SendObjMsgHelper.SendMsg_ShootAttack(m_Warrior014.GetName(), m_Warrior014.GetName(),
				    m_Warrior014.transform.position, hero.transform.position, (int)skillId);
            }
            else
            {
                m_CurCoolTime = m_WhirlWindAttackSkill.GetCoolTime();

	            // Presets the timer to the hit time, so unless it is reset before
	            // WhirlWindAttack_Update runs, the first pulse lands on that handler's first tick.
	            m_StateTimer = m_WhirlWindAttackSkill.m_SkillHitTime;

                // Unit direction from the monster to the hero; a hero 3 units ahead on x gives
                // (1,0,0).
                Vector3 dir = hero.transform.position - m_Warrior014.transform.position;
                dir.Normalize();

	            SendObjMsgHelper.SendMsg_WhirlWindAttack(m_Warrior014.GetName(), m_Warrior014.GetName(),
				    m_Warrior014.transform.position, dir, m_WhirlWindAttackSkill.m_WhirlWindTime);
            }
        }
        else
        {
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = spellSkill;

	        SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior014.GetName(), m_Warrior014.GetName(),
				BaseMonExSkill.GetHitEffId(spellSkill));
        }
    }

    public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
    {
        // Passes 0 as the effect time, then triggers on-hit extra skills against the enemy.
        SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior014, skill.m_ForceScalar,
            skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
            EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

        TrigActiveOnHitExSkill(enemy);
    }

    public void OnShootAttack(ShootBulletSkill skill)
    {
        Vector3 pos;

        // Bullets start m_PosOffset units ahead along the facing direction: facing (0,0,1) with an
        // offset of 1.5 puts them 1.5 units forward in z.
        pos = m_Warrior014.transform.position + m_Warrior014.GetDirection() * skill.m_PosOffset;

        SendObjMsgHelper.SendMsg_CreateBullets(m_Warrior014.GetName(), m_Warrior014.GetName(),
            m_Warrior014.GetDirection(), pos, skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount,
            skill.m_AngleOffset, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
            EnumDefine.AttackerType.MonSkill, 0.0f, EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f);
    }

    public void OnWhirlWindAttackHit(_BaseCharacter enemy)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior014, m_WhirlWindAttackSkill.m_ForceScalar,
            m_WhirlWindAttackSkill.m_DamageRate, m_WhirlWindAttackSkill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
            EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

        TrigActiveOnHitExSkill(enemy);
    }

    public void Idle_Update(float delta)
    {
	    // Only Idle counts the cooldown down; a skill used from MoveTo_Update ignores it.
	    m_CurCoolTime -= delta;

	    if (m_CurCoolTime > 0.0f )
	    {
		    return;
	    }

        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior014.m_AttackSight, m_Warrior014.gameObject);

	    if (hero && m_Warrior014.IsPossibleSkill() )
	    {
		    DoSkill (hero);

		    return;
	    }

        hero = PlayHelper.GetNearEnemyHero(m_Warrior014.m_ChaseSight, m_Warrior014.gameObject);

        if (hero && m_Warrior014.IsPossibleMoveTo() )
        {
            m_StateTimer = 0.0f;

            // The angle stays in m_ChaseAngle for every later retarget in MoveTo_Update.
            float[] chaseAngles = {0.0f, -90.0f, 90.0f};
            int idx = UnityEngine.Random.Range(0, chaseAngles.Length);
            m_ChaseAngle = chaseAngles[idx];

            Vector3 dest = PlayHelper.GetEnemyNearPosition(m_Warrior014.gameObject, hero, m_Warrior014.m_AttackSight, m_ChaseAngle);

            SendObjMsgHelper.SendMsg_MoveTo(m_Warrior014.GetName(), m_Warrior014.GetName(), m_Warrior014.transform.position, dest );
	    }
    }

    public void MoveTo_Update(float delta)
    {
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior014.m_AttackSight, m_Warrior014.gameObject);

        // A hero in attack sight triggers a skill on any frame IsPossibleSkill allows, with no
        // cooldown check.
        if (hero && m_Warrior014.IsPossibleSkill() )
        {
            DoSkill(hero);

            return;
        }

        m_StateTimer += delta;

        // Retargeting runs every 0.5 s; without a reachable hero the monster is sent back to Idle.
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;

            hero = PlayHelper.GetNearEnemyHero(m_Warrior014.m_ChaseSight, m_Warrior014.gameObject);

            if (hero && m_Warrior014.IsPossibleMoveTo() )
            {
                Vector3 dest = PlayHelper.GetEnemyNearPosition(m_Warrior014.gameObject, hero, m_Warrior014.m_AttackSight, m_ChaseAngle);

                SendObjMsgHelper.SendMsg_MoveTo(m_Warrior014.GetName(), m_Warrior014.GetName(), m_Warrior014.transform.position, dest );	
            }
            else
            {
                SendObjMsgHelper.SendMsg_Idle(m_Warrior014.GetName(), m_Warrior014.GetName(),
			        m_Warrior014.GetDirection(), m_Warrior014.transform.position);
            }
        }
    }

    public void WhirlWindAttack_Update(float delta)
    {
        m_StateTimer += delta;

        // Time past the threshold is dropped on reset: with a hit time of 0.25 and delta 0.1, the
        // hit lands at 0.3 and the next one needs another 0.25 from zero.
        if (m_StateTimer >= m_WhirlWindAttackSkill.m_SkillHitTime)
        {
            m_StateTimer = 0.0f;

            CheckWhirlWindAttack(m_WhirlWindAttackSkill.m_HitRange);
        }
    }
}

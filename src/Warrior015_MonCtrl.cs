/*
 * Runs a spawning monster's AI through Idle and MoveTo handlers. UpdateCtrl counts the spawn
 * cooldown down every frame. Both handlers try a spawn first, then fall back to the skill-or-chase
 * logic. DoSpawn only sends a spawn start message. OnMonSpawn is the later callback that creates
 * monsters, spawning only what the rolled count exceeds over the monsters already listed.
 */
using UnityEngine;
using System;

public class Warrior015_MonCtrl : _MonCtrl
{
    protected Warrior015_Monster m_Warrior015;

    protected float m_ChaseAngle;
    protected float m_CurCoolTime;

    protected MonSpawnSkill m_MonSpawnSkill;
    protected float m_CurMonSpawnCoolTime;

    public Warrior015_MonCtrl() : base()
    {
    }

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Warrior015 = (Warrior015_Monster)m_OwnerScript;

        m_ChaseAngle = 0.0f;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        m_MonSpawnSkill = m_Warrior015.GetMonSpawnSkill();

        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

        RegistStateHandler((int)EnumDefine.State.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.State.MoveTo, MoveTo_Update);
    }

    protected override void UpdateCtrl(float delta)
    {
	    base.UpdateCtrl(delta);

        // Counts down even in the Die state, clamped at 0 so the handlers' <= 0 check stays true
        // until DoSpawn resets it.
        m_CurMonSpawnCoolTime -= delta;

        if (m_CurMonSpawnCoolTime < 0.0f)
        {
            m_CurMonSpawnCoolTime = 0.0f;
        }
    }

    protected void DoSkill(GameObject hero)
    {
        int skillCount = 2;
        int spellExSkillCount = m_Warrior015.GetSpellExSkillCount();
        // Int Random.Range excludes its upper bound: rolls 0..1 pick a normal skill, higher rolls
        // try the issued spell skill, which falls back to a normal skill when none is issued.
        int skillId = UnityEngine.Random.Range(0, skillCount + spellExSkillCount);
        BaseMonExSkill spellSkill = m_Warrior015.IssueSpellExSkill();

        if (skillId < skillCount || spellSkill == null)
        {
            skillId = UnityEngine.Random.Range(0, skillCount);
            MonsterSkill mSkill = m_Warrior015.GetMonsterSkill(skillId);

	        m_CurCoolTime = mSkill.GetCoolTime();

	        SendObjMsgHelper.SendMsg_NearAttack(m_Warrior015.GetName(), m_Warrior015.GetName(),
				m_Warrior015.transform.position, hero.transform.position, (int)skillId);
        }
        else
        {
            // Spells get a fixed 3-second cooldown and are kept in the base-class field
            // m_CurSpellSkill.
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = spellSkill;

	        SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior015.GetName(), m_Warrior015.GetName(),
				BaseMonExSkill.GetHitEffId(spellSkill));
        }
    }

    protected void DoSpawn()
    {
        // Nothing here checks for existing monsters; the cap is applied in OnMonSpawn.
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

	    SendObjMsgHelper.SendMsg_MonSpawnStart(m_Warrior015.GetName(), m_Warrior015.GetName(),
			m_Warrior015.GetDirection(), m_Warrior015.transform.position);
    }

    public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
    {
        // Passes 0 as the effect time, then triggers on-hit extra skills against the enemy.
        SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior015, skill.m_ForceScalar,
            skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
            EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

        TrigActiveOnHitExSkill(enemy);
    }

    public void OnMonSpawn()
    {
        int idx = UnityEngine.Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
        int monId = m_MonSpawnSkill.m_MonIds[idx];
        // Adding 1 makes the max inclusive: min 1 and max 3 give 1, 2 or 3.
        int monCount = UnityEngine.Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax + 1);
        int growth = m_Warrior015.GetGrowth(EnumDefine.GrowthT.Min);
        // One fewer than the entries in ObjectManager.m_Monsters.
        int attackerMonCount = ObjectManager.m_Monsters.Count - 1;
        EnumDefine.MonGrade monGrade = EnumDefine.MonGrade.Min;

        if (idx < m_MonSpawnSkill.m_MonGrades.Length)
        {
            monGrade = m_MonSpawnSkill.m_MonGrades[idx];
        }

        // Only the shortfall is spawned: a roll of 5 with 3 listed monsters (2 counted) creates 3,
        // while a roll of 2 creates none.
        if (monCount > attackerMonCount)
        {
            monCount -= attackerMonCount;

            SendObjMsgHelper.SendMsg_CreateMonsters(m_Warrior015.GetName(), m_Warrior015.GetName(),
                m_Warrior015.GetBasePos(), m_Warrior015.GetDirection(), 5.0f, monId, (int)monGrade, growth, monCount);
        }
    }

    public void Idle_Update(float delta)
    {
        // Spawn outranks everything else; a frame that spawns skips the cooldown countdown.
        if (m_CurMonSpawnCoolTime <= 0.0f && m_Warrior015.IsPossibleSkill())
        {
            DoSpawn();

            return;
        }

	    m_CurCoolTime -= delta;

	    if (m_CurCoolTime > 0.0f )
	    {
		    return;
	    }

        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior015.m_AttackSight, m_Warrior015.gameObject);

	    if (hero && m_Warrior015.IsPossibleSkill() )
	    {
		    DoSkill(hero);

		    return;
	    }

        hero = PlayHelper.GetNearEnemyHero(m_Warrior015.m_ChaseSight, m_Warrior015.gameObject);

        if (hero && m_Warrior015.IsPossibleMoveTo() )
        {
            m_StateTimer = 0.0f;

            float[] chaseAngles = { 0.0f, -90.0f, 90.0f };
            // The angle is kept for every later retarget in MoveTo_Update.
            int idx = UnityEngine.Random.Range(0, chaseAngles.Length);

            m_ChaseAngle = chaseAngles[idx];

            Vector3 dest = PlayHelper.GetEnemyNearPosition(m_Warrior015.gameObject, hero, m_Warrior015.m_AttackSight, m_ChaseAngle);

            SendObjMsgHelper.SendMsg_MoveTo(m_Warrior015.GetName(), m_Warrior015.GetName(), m_Warrior015.transform.position, dest );
	    }
    }

    public void MoveTo_Update(float delta)
    {
        if (m_CurMonSpawnCoolTime <= 0.0f && m_Warrior015.IsPossibleSkill())
        {
            DoSpawn();

            return;
        }

        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior015.m_AttackSight, m_Warrior015.gameObject);

        // No cooldown check here; only Idle_Update counts m_CurCoolTime down.
        if (hero && m_Warrior015.IsPossibleSkill() )
        {
            DoSkill(hero);

            return;
        }

        m_StateTimer += delta;

        // Retargets every 0.5 s; without a reachable hero the monster is sent back to Idle.
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;

            hero = PlayHelper.GetNearEnemyHero(m_Warrior015.m_ChaseSight, m_Warrior015.gameObject);

            if (hero && m_Warrior015.IsPossibleMoveTo() )
            {
                Vector3 dest = PlayHelper.GetEnemyNearPosition(m_Warrior015.gameObject, hero, m_Warrior015.m_AttackSight, m_ChaseAngle);

                SendObjMsgHelper.SendMsg_MoveTo(m_Warrior015.GetName(), m_Warrior015.GetName(), m_Warrior015.transform.position, dest );	
            }
            else
            {
                SendObjMsgHelper.SendMsg_Idle(m_Warrior015.GetName(), m_Warrior015.GetName(),
			        m_Warrior015.GetDirection(), m_Warrior015.transform.position);
            }
        }
    }
}

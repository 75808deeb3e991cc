/*
 * Runs one monster's AI through Idle and MoveTo handlers registered in Init, on top of the
 * _MonCtrl base. UpdateCtrl counts down two extra cooldowns, attribute change and monster spawn.
 * Both handlers check those first, in that order, before attacking or chasing the nearest enemy
 * hero. Actions are requested through SendObjMsgHelper messages rather than performed here;
 * OnNearAttackHit and OnMonSpawn are the callbacks that later apply a melee hit and create
 * monsters. m_LastSpawnMonId links OnMonSpawn to DoSpawn, which skips a spawn while that monster
 * is still listed on the same team.
 */
using UnityEngine;
using System;

public class Warrior013_MonCtrl : _MonCtrl
{
    protected Warrior013_Monster m_Warrior013;

    /// <summary>
    /// Side offset in degrees (0, -90 or 90) picked when a chase starts in Idle_Update and reused
    /// by every MoveTo retarget, so the approach keeps the same side.
    /// </summary>
    protected float m_ChaseAngle;
    /// <summary>
    /// General skill cooldown; only Idle_Update counts it down, so MoveTo_Update never waits on it.
    /// </summary>
    protected float m_CurCoolTime;

    protected ChangeAttributeSkill m_ChangeAttributeSkill;
    protected float m_CurChangeAttCoolTime;

    protected float m_CurMonSpawnCoolTime;
    /// <summary>
    /// Stays -1 until OnMonSpawn runs; DoSpawn only looks for a listed spawned monster when this is
    /// greater than 0.
    /// </summary>
    protected int m_LastSpawnMonId;

    public Warrior013_MonCtrl() : base()
    {
    }

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Warrior013 = (Warrior013_Monster)m_OwnerScript;

        m_ChaseAngle = 0.0f;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        m_ChangeAttributeSkill = m_Warrior013.GetChangeAttributeSkill();
        // Both special cooldowns start full, so neither fires in the first frames after Init.
        m_CurChangeAttCoolTime = m_ChangeAttributeSkill.m_CoolTime;

        m_CurMonSpawnCoolTime = m_Warrior013.GetMonSpawnSkill().m_MonSpawnCoolTime;
        m_LastSpawnMonId = -1;

        RegistStateHandler((int)EnumDefine.State.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.State.MoveTo, MoveTo_Update);
    }

    protected override void UpdateCtrl(float delta)
    {
	    base.UpdateCtrl(delta);

        // Special cooldowns freeze while the owner is in the Die state; clamping at 0 keeps the
        // handlers' <= 0 checks true until the skill resets them.
        if (m_Warrior013.GetCurState() != (int)EnumDefine.State.Die)
        {
            m_CurChangeAttCoolTime -= delta;

            if (m_CurChangeAttCoolTime < 0.0f)
            {
                m_CurChangeAttCoolTime = 0.0f;
            }

            m_CurMonSpawnCoolTime -= delta;

            if (m_CurMonSpawnCoolTime < 0.0f)
            {
                m_CurMonSpawnCoolTime = 0.0f;
            }
        }
    }

    protected void DoSkill(GameObject hero)
    {
        int skillCount = 2;
        int spellExSkillCount = m_Warrior013.GetSpellExSkillCount();
        // Int Random.Range excludes its upper bound: with 2 spell skills skillId is 0..3, and 2 or
        // 3 selects the spell branch. IssueSpellExSkill is called on every roll, whichever branch
        // is taken.
        int skillId = UnityEngine.Random.Range(0, skillCount + spellExSkillCount);
        BaseMonExSkill spellSkill = m_Warrior013.IssueSpellExSkill();

        if (skillId < skillCount || spellSkill == null)
        {
            // The normal skill is rolled again over 0..1, so a failed spell pick still attacks;
            // this id chooses both the cooldown and the attack sent.
            skillId = UnityEngine.Random.Range(0, skillCount);
            MonsterSkill mSkill = m_Warrior013.GetMonsterSkill(skillId);

	        m_CurCoolTime = mSkill.GetCoolTime();

	        SendObjMsgHelper.SendMsg_NearAttack(m_Warrior013.GetName(), m_Warrior013.GetName(),
				m_Warrior013.transform.position, hero.transform.position, (int)skillId);
        }
        else
        {
            // Spells get a fixed 3-second cooldown; the issued skill is kept in the base-class
            // field m_CurSpellSkill.
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = spellSkill;

	        SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior013.GetName(), m_Warrior013.GetName(),
				BaseMonExSkill.GetHitEffId(spellSkill));
        }
    }

    protected void DoChangeAttributeType()
    {
        // The cooldown restarts before the message is sent. The new type is drawn from all of
        // m_AttTypes and is not compared with the current type that is sent alongside it.
        m_CurChangeAttCoolTime = m_ChangeAttributeSkill.m_CoolTime;

        int imgIdx = UnityEngine.Random.Range(0, m_ChangeAttributeSkill.m_AttTypes.Length);

	    SendObjMsgHelper.SendMsg_ChangeAttributeType(m_Warrior013.GetName(), m_Warrior013.GetName(),
			(int)m_Warrior013.GetAttAttributT(), (int)m_ChangeAttributeSkill.m_AttTypes[imgIdx]);
    }

    protected void DoSpawn()
    {
        // The cooldown restarts even when the scan below cancels the spawn, so a blocked spawn
        // waits a full period before it tries again.
        m_CurMonSpawnCoolTime = m_Warrior013.GetMonSpawnSkill().m_MonSpawnCoolTime;

        if (m_LastSpawnMonId > 0)
        {
            // The scan returns at the first same-team monster whose id matches the last spawned
            // id, and no spawn start message is sent.
            for (int i=0; i<ObjectManager.m_Monsters.Count; ++i)
            {
                _BaseMonster monster = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();

                if (monster == null)
                {
                    continue;
                }

                if (monster.GetTeamId() != m_Warrior013.GetTeamId())
                {
                    continue;
                }

                if (monster.GetId() == m_LastSpawnMonId)
                {
                    return;
                }
            }
        }

	    SendObjMsgHelper.SendMsg_MonSpawnStart(m_Warrior013.GetName(), m_Warrior013.GetName(),
			m_Warrior013.GetDirection(), m_Warrior013.transform.position);
    }

    public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
    {
        // Sends the skill's force, damage rate, effect type and effect time as the hit, then lets
        // on-hit extra skills trigger against the same enemy.
        SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior013, skill.m_ForceScalar,
            skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, skill.m_AttEffTime,
            EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

        TrigActiveOnHitExSkill(enemy);
    }

    public void OnMonSpawn(MonSpawnSkill monSpawnSkill)
    {
        int idx = UnityEngine.Random.Range(0, monSpawnSkill.m_MonIds.Length);
        int monId = monSpawnSkill.m_MonIds[idx];
        // Adding 1 makes the max inclusive: min 2 and max 4 give 2, 3 or 4 monsters.
        int monCount = UnityEngine.Random.Range(monSpawnSkill.m_MonCountMin, monSpawnSkill.m_MonCountMax + 1);
        int growth = m_Warrior013.GetGrowth(EnumDefine.GrowthT.Min);
        EnumDefine.MonGrade monGrade = EnumDefine.MonGrade.Min;

        // Grades match ids by index; an id with no grade entry spawns at MonGrade.Min.
        if (idx < monSpawnSkill.m_MonGrades.Length)
        {
            monGrade = monSpawnSkill.m_MonGrades[idx];
        }

        m_LastSpawnMonId = monId;

        SendObjMsgHelper.SendMsg_CreateMonsters(m_Warrior013.GetName(), m_Warrior013.GetName(),
            m_Warrior013.GetBasePos(), m_Warrior013.GetDirection(), 5.0f, monId, (int)monGrade, growth, monCount);
    }

    public void Idle_Update(float delta)
    {
        // Each frame the order is attribute change, then spawn, then the general cooldown; a frame
        // that runs either special skill skips the cooldown countdown.
        if (m_CurChangeAttCoolTime <= 0.0f && m_Warrior013.IsPossibleSkill())
        {
            DoChangeAttributeType();

            return;
        }

        if (m_CurMonSpawnCoolTime <= 0.0f && m_Warrior013.IsPossibleSkill())
        {
            DoSpawn();

            return;
        }

	    m_CurCoolTime -= delta;

	    if (m_CurCoolTime > 0.0f )
	    {
		    return;
	    }

        // Attack sight is checked before chase sight, so a hero in attack range is attacked rather
        // than approached; Unity's bool conversion treats a null or destroyed object as false.
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior013.m_AttackSight, m_Warrior013.gameObject);

	    if (hero && m_Warrior013.IsPossibleSkill() )
	    {
		    DoSkill(hero);

		    return;
	    }

        hero = PlayHelper.GetNearEnemyHero(m_Warrior013.m_ChaseSight, m_Warrior013.gameObject);

	    if (hero && m_Warrior013.IsPossibleMoveTo() )
        {
            // Resets the retarget timer that MoveTo_Update counts toward 0.5 s.
            m_StateTimer = 0.0f;

            float[] chaseAngles = {0.0f, -90.0f, 90.0f};
            int idx = UnityEngine.Random.Range(0, chaseAngles.Length);
            m_ChaseAngle = chaseAngles[idx];

            Vector3 dest = PlayHelper.GetEnemyNearPosition(m_Warrior013.gameObject, hero, m_Warrior013.m_AttackSight, m_ChaseAngle);

            SendObjMsgHelper.SendMsg_MoveTo(m_Warrior013.GetName(), m_Warrior013.GetName(), m_Warrior013.transform.position, dest );
	    }
    }

    public void MoveTo_Update(float delta)
    {
        if (m_CurChangeAttCoolTime <= 0.0f && m_Warrior013.IsPossibleSkill())
        {
            DoChangeAttributeType();

            return;
        }

        if (m_CurMonSpawnCoolTime <= 0.0f && m_Warrior013.IsPossibleSkill())
        {
            DoSpawn();

            return;
        }

        // While moving, a hero in attack sight triggers a skill whenever IsPossibleSkill allows,
        // without consulting m_CurCoolTime.
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior013.m_AttackSight, m_Warrior013.gameObject);

        if (hero && m_Warrior013.IsPossibleSkill() )
        {
            DoSkill(hero);

            return;
        }

        m_StateTimer += delta;

        // Retargets every 0.5 s instead of every frame; at 60 fps about 30 frames pass between
        // MoveTo messages. Losing the hero or the ability to move sends an Idle message.
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;

            hero = PlayHelper.GetNearEnemyHero(m_Warrior013.m_ChaseSight, m_Warrior013.gameObject);

            if (hero && m_Warrior013.IsPossibleMoveTo() )
            {
                Vector3 dest = PlayHelper.GetEnemyNearPosition(m_Warrior013.gameObject, hero, m_Warrior013.m_AttackSight, m_ChaseAngle);

                SendObjMsgHelper.SendMsg_MoveTo(m_Warrior013.GetName(), m_Warrior013.GetName(), m_Warrior013.transform.position, dest );	
            }
            else
            {
                SendObjMsgHelper.SendMsg_Idle(m_Warrior013.GetName(), m_Warrior013.GetName(),
			        m_Warrior013.GetDirection(), m_Warrior013.transform.position);
            }
        }
    }
}

/*
 * Runs a monster's AI with a bullet attack, a multi-direction repeat attack and spell skills.
 * Idle_Update waits out a cooldown, then attacks a hero in attack sight or starts a flank chase
 * toward one in chase sight. MoveTo_Update checks for an attack every frame and re-plans the chase
 * every half second. DoSkill sends either a shoot message, a repeat-attack message built from the
 * multi skill, or a spell message. During the MultiRepeatAttack state several box colliders switch
 * on and off together, and OnMultiRepeatAttackHit turns each collider hit into an attacked
 * message.
 */
using UnityEngine;

public class Archer009_MonCtrl : _MonCtrl
{
    protected Archer009_Monster m_Archer009;

    /// <summary>
    /// Flank offset picked in Idle_Update and reused by every re-plan in MoveTo_Update.
    /// </summary>
    protected float m_ChaseAngle;

    protected float m_CurCoolTime;

    protected MultiRepeatAttackSkill m_MultiRepeatAttackSkill;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        // The owner must be an Archer009_Monster or this cast throws.
        m_Archer009 = (Archer009_Monster)m_OwnerScript;
        m_ChaseAngle = 0.0f;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        m_MultiRepeatAttackSkill = m_Archer009.GetMultiRepeatAttackSkill();

        RegistStateHandler((int)EnumDefine.ObjectState.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.ObjectState.MoveTo, MoveTo_Update);
        RegistStateHandler((int)EnumDefine.ObjectState.MultiRepeatAttack, MultiRepeatAttack_Update);
    }

    protected void DoSkill(GameObject hero)
    {
        int attCount = 2;
        int spellCount = m_Archer009.GetSpellExSkillCount();
        // Two attack slots plus one per spell. With 2 spells, r is drawn from 0..3 and an attack
        // is chosen half the time.
        int r = Random.Range(0, attCount + spellCount);
        // The spell is issued before the choice is made. A null result falls back to an attack.
        BaseMonExSkill spellExSkill = m_Archer009.IssueSpellExSkill();

        if(r < attCount || spellExSkill == null)
        {
            // Rolls again: 0 shoots bullets and 1 starts the multi repeat attack.
            r = Random.Range(0, attCount);
            if(r == 0)
            {
                ShootBulletSkill shootBulletSkill = m_Archer009.GetShootBulletSkill();
                m_CurCoolTime = shootBulletSkill.GetCoolTime();
                SendObjMsgHelper.SendMsg_ShootAttack(
                    m_Archer009.GetName(), m_Archer009.GetName(), 
                    m_Archer009.transform.position, hero.transform.position, r);
            }
            else
            {
                m_CurCoolTime = m_MultiRepeatAttackSkill.GetCoolTime();
                // Starting the timer at the hit time makes the first MultiRepeatAttack_Update tick
                // toggle the colliders.
                m_StateTimer = m_MultiRepeatAttackSkill.m_SkillHitTime;

                Vector3 dir = hero.transform.position - m_Archer009.transform.position;
                // Aims at the hero's current position. If the hero is on top of the monster,
                // Normalize gives a zero vector.
                dir.Normalize();
                // Starts the repeat attack with a RepeatAttack message, using the multi skill's
                // repeat time.
                SendObjMsgHelper.SendMsg_RepeatAttack(
                    m_Archer009.GetName(), m_Archer009.GetName(), 
                    m_OwnerScript.transform.position, dir, hero.transform.position, m_MultiRepeatAttackSkill.m_RepeatTime);
            }
        }
        else
        {
            // Spells use a fixed 3 second cooldown.
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = spellExSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Archer009.GetName(), m_Archer009.GetName(), BaseMonExSkill.GetHitEffId(m_CurSpellSkill));
        }
    }

    public void OnShootAttack(ShootBulletSkill skill)
    {
        // Bullets start m_PosOffset units ahead along the monster's facing, fanned by
        // m_AngleOffset.
        Vector3 pos = m_Archer009.transform.position + (m_Archer009.GetDirection() * skill.m_PosOffset);
        SendObjMsgHelper.SendMsg_CreateBullets(
            m_Archer009.GetName(), m_Archer009.GetName(),
            m_Archer009.GetDirection(), pos, skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset,
            skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
            EnumDefine.AttackerType.MonSkill, 0.0f, EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f);
    }

    public void OnMultiRepeatAttackHit(_BaseCharacter enemy)
    {
        // Unlike the single-direction hits, this one is tagged as MonSkill.
        SendObjMsgHelper.SendMsg_Attacked(
            enemy, m_Archer009,
            m_MultiRepeatAttackSkill.m_ForceScalar, m_MultiRepeatAttackSkill.m_DamageRate, m_MultiRepeatAttackSkill.m_AttEffT,
            m_MultiRepeatAttackSkill.m_ForceDmgAttType, m_MultiRepeatAttackSkill.m_ForceDmgAddRate, m_MultiRepeatAttackSkill.m_ForceDebuffTime,
            0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

        TrigActiveOnHitExSkill(enemy);
    }

    public void Idle_Update(float delta)
    {
        // The cooldown only runs down while idle; MoveTo_Update ignores it.
        m_CurCoolTime -= delta;
        if(m_CurCoolTime > 0.0f)
            return;

        GameObject hero = PlayHelper.GetNearEnemyHero(m_Archer009.m_AttackSight, m_Archer009.gameObject);
        if(hero != null && m_Archer009.IsPossibleSkill())
        {
            DoSkill(hero);
            return;
        }

        hero = PlayHelper.GetNearEnemyHero(m_Archer009.m_ChaseSight, m_Archer009.gameObject);
        if(hero != null && m_Archer009.IsPossibleMoveTo())
        {
            // Resets the timer so the first re-plan comes 0.5 s after the chase starts.
            m_StateTimer = 0.0f;

            // Chooses a straight, left or right approach with equal chance.
            float[] anglePool = new float[3]{ 0.0f, -90.0f, 90.0f };
            int r = Random.Range(0, anglePool.Length);
            m_ChaseAngle = anglePool[r];

            Vector3 moveToPos = PlayHelper.GetEnemyNearPosition(m_Archer009.gameObject, hero, m_Archer009.m_AttackSight, m_ChaseAngle);
            SendObjMsgHelper.SendMsg_MoveTo(m_Archer009.GetName(), m_Archer009.GetName(), m_OwnerScript.transform.position, moveToPos);
            return;
        }
    }

    public void MoveTo_Update(float delta)
    {
        // Checked every frame with no cooldown, so an attack can interrupt the chase at once.
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Archer009.m_AttackSight, m_Archer009.gameObject);
        if(hero != null && m_Archer009.IsPossibleSkill())
        {
            DoSkill(hero);
            return;
        }

        m_StateTimer += delta;
        // Every 0.5 s the monster re-targets, or returns to idle if no hero can be chased.
        if(m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;

            hero = PlayHelper.GetNearEnemyHero(m_Archer009.m_ChaseSight, m_Archer009.gameObject);
            if(hero != null && m_Archer009.IsPossibleMoveTo())
            {
                Vector3 moveToPos = PlayHelper.GetEnemyNearPosition(m_Archer009.gameObject, hero, m_Archer009.m_AttackSight, m_ChaseAngle);
                SendObjMsgHelper.SendMsg_MoveTo(m_Archer009.GetName(), m_Archer009.GetName(), m_OwnerScript.transform.position, moveToPos);
            }
            else
                SendObjMsgHelper.SendMsg_Idle(m_Archer009.GetName(), m_Archer009.GetName(), m_Archer009.GetDirection(), m_OwnerScript.transform.position);
        }
    }

    public void MultiRepeatAttack_Update(float delta)
    {
        m_StateTimer += delta;
        if(m_StateTimer >= m_MultiRepeatAttackSkill.m_SkillHitTime)
        {
            m_StateTimer = 0.0f;

            // Only the first m_AttackDirCount colliders are toggled. m_BoxCols must hold at least
            // that many or the index throws. All of them flip together, so they stay in step.
            for(int i = 0; i < m_MultiRepeatAttackSkill.m_AttackDirCount; ++i)
                m_MultiRepeatAttackSkill.m_BoxCols[i].enabled = !m_MultiRepeatAttackSkill.m_BoxCols[i].enabled;
        }
    }
}

/*
 * Runs a monster's AI through per-state update handlers registered with the base controller.
 * Idle_Update waits out a cooldown, then attacks a hero within attack sight or chases one within
 * chase sight. MoveTo_Update checks for an attack every frame and re-plans its path every half
 * second, sending an idle message once no hero can be chased. DoSkill picks either the repeat
 * attack or a spell skill. During the RepeatAttack state the skill's box collider is switched on
 * and off at a fixed interval, and OnRepeatAttackHit turns each hit into an attacked message.
 */
using UnityEngine;

public class Archer006_MonCtrl : _MonCtrl
{
    protected Archer006_Monster m_Archer006;

    /// <summary>
    /// Flank offset picked once when a chase starts in Idle_Update and reused by every re-plan in
    /// MoveTo_Update, so the monster keeps approaching from the same side.
    /// </summary>
    protected float m_ChaseAngle;

    /// <summary>
    /// Seconds left before Idle_Update may act again; DoSkill sets it to the chosen skill's
    /// cooldown.
    /// </summary>
    protected float m_CurCoolTime;

    protected RepeatAttackSkill m_RepeatAttackSkill;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        // The owner must be an Archer006_Monster; any other owner type makes this cast throw an
        // InvalidCastException.
        m_Archer006 = (Archer006_Monster)m_OwnerScript;
        m_ChaseAngle = 0.0f;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        m_RepeatAttackSkill = m_Archer006.GetRepeatAttackSkill();

        RegistStateHandler((int)EnumDefine.ObjectState.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.ObjectState.MoveTo, MoveTo_Update);
        RegistStateHandler((int)EnumDefine.ObjectState.RepeatAttack, RepeatAttack_Update);
    }

    protected void DoSkill(GameObject hero)
    {
        // The plain attack fills one slot and each spell fills one more. With 2 spells, r is drawn
        // from 0..2 and the attack is chosen only when r is 0, a 1 in 3 chance.
        int attCount = 1;
        int spellCount = m_Archer006.GetSpellExSkillCount();
        int r = Random.Range(0, attCount + spellCount);
        // A spell is issued before the choice is made, whichever branch wins. If none is available
        // (null), the attack branch runs anyway.
        BaseMonExSkill spellExSkill = m_Archer006.IssueSpellExSkill();

        if(r < attCount || spellExSkill == null)
        {
            r = 0;
            m_CurCoolTime = m_RepeatAttackSkill.GetCoolTime();
            // Starting the state timer at the hit time lets the first RepeatAttack_Update tick
            // reach its threshold at once and toggle the collider.
            m_StateTimer = m_RepeatAttackSkill.m_SkillHitTime;

            Vector3 dir = hero.transform.position - m_Archer006.transform.position;
            // If the hero stands exactly on the monster, Unity's Normalize leaves a zero vector.
            dir.Normalize();
            SendObjMsgHelper.SendMsg_RepeatAttack(
                m_Archer006.GetName(), m_Archer006.GetName(), 
                m_OwnerScript.transform.position, dir, hero.transform.position, m_RepeatAttackSkill.m_RepeatTime);

        }
        else
        {
            // Spells use a fixed 3 second cooldown rather than a per-skill value.
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = spellExSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Archer006.GetName(), m_Archer006.GetName(), BaseMonExSkill.GetHitEffId(m_CurSpellSkill));
        }
    }

    public void OnRepeatAttackHit(_BaseCharacter enemy)
    {
        // Damage, force and debuff values all come from the repeat attack skill, and the hit is
        // tagged as a TotemAttack.
        SendObjMsgHelper.SendMsg_Attacked(
            enemy, m_Archer006,
            m_RepeatAttackSkill.m_ForceScalar, m_RepeatAttackSkill.m_DamageRate, m_RepeatAttackSkill.m_AttEffT,
            m_RepeatAttackSkill.m_ForceDmgAttType, m_RepeatAttackSkill.m_ForceDmgAddRate, m_RepeatAttackSkill.m_ForceDebuffTime,
            0.0f, EnumDefine.AttackerType.TotemAttack, EnumDefine.AttackerEffType.Min, 0.0f);

        TrigActiveOnHitExSkill(enemy);
    }

    public void Idle_Update(float delta)
    {
        // The cooldown only runs down while this Idle handler is active. MoveTo_Update never reads
        // it.
        m_CurCoolTime -= delta;
        if(m_CurCoolTime > 0.0f)
            return;

        // Attack range is checked before chase range, so a hero close enough to hit is attacked
        // rather than approached.
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Archer006.m_AttackSight, m_Archer006.gameObject);
        if(hero != null && m_Archer006.IsPossibleSkill())
        {
            DoSkill(hero);
            return;
        }

        hero = PlayHelper.GetNearEnemyHero(m_Archer006.m_ChaseSight, m_Archer006.gameObject);
        if(hero != null && m_Archer006.IsPossibleMoveTo())
        {
            // Resets the timer so that MoveTo_Update waits a full 0.5 s before its first re-plan.
            m_StateTimer = 0.0f;


            // Chooses a straight, left or right approach with equal chance.
            float[] anglePool = new float[3]{ 0.0f, -90.0f, 90.0f };
            int r = Random.Range(0, anglePool.Length);
            m_ChaseAngle = anglePool[r];

            Vector3 moveToPos = PlayHelper.GetEnemyNearPosition(m_Archer006.gameObject, hero, m_Archer006.m_AttackSight, m_ChaseAngle);
            SendObjMsgHelper.SendMsg_MoveTo(m_Archer006.GetName(), m_Archer006.GetName(), m_OwnerScript.transform.position, moveToPos);
            return;
        }
    }

    public void MoveTo_Update(float delta)
    {
        // Runs every frame with no cooldown check, so a hero who enters attack sight mid-chase is
        // attacked at once.
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Archer006.m_AttackSight, m_Archer006.gameObject);
        if(hero != null && m_Archer006.IsPossibleSkill())
        {
            DoSkill(hero);
            return;
        }

        m_StateTimer += delta;
        // The path and target are refreshed every 0.5 s, about every 30 frames at 60 fps.
        if(m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;
            hero = PlayHelper.GetNearEnemyHero(m_Archer006.m_ChaseSight, m_Archer006.gameObject);
            if(hero != null && m_Archer006.IsPossibleMoveTo())
            {
                Vector3 moveToPos = PlayHelper.GetEnemyNearPosition(m_Archer006.gameObject, hero, m_Archer006.m_AttackSight, m_ChaseAngle);
                SendObjMsgHelper.SendMsg_MoveTo(m_Archer006.GetName(), m_Archer006.GetName(), m_OwnerScript.transform.position, moveToPos);

            }
            else
                SendObjMsgHelper.SendMsg_Idle(m_Archer006.GetName(), m_Archer006.GetName(), m_Archer006.GetDirection(), m_OwnerScript.transform.position);
        }
    }

    public void RepeatAttack_Update(float delta)
    {
        m_StateTimer += delta;
        if(m_StateTimer >= m_RepeatAttackSkill.m_SkillHitTime)
        {
            m_StateTimer = 0.0f;
            // Flips the collider each interval. With a hit time of 0.2, it is on for 0.2 s and off
            // for the next 0.2 s.
            m_RepeatAttackSkill.m_BoxCol.enabled = !m_RepeatAttackSkill.m_BoxCol.enabled;
        }
    }
}

/*
 * Drives an object that rushes on a cooldown. Idle_Update drains the cooldown, and once a skill is
 * allowed, DoSkill sends a rush along the facing, negated on every rush after the first. In
 * RushAttack, RushAttack_Update checks for hits around the object's own position every
 * m_SkillHitTime seconds. Each target in range gets damage plus any on-hit extra skill.
 * SetCurCoolTime lets callers replace the remaining cooldown.
 */
using UnityEngine;

public class Obj006_MonCtrl : _MonCtrl
{
    protected Obj006_Monster m_Obj006;

    protected float m_ChaseAngle;
    protected float m_CurCoolTime;

    protected RushAttackSkill m_RushAttackSkill;
    /// <summary>
    /// True until the first rush. That rush keeps the facing direction, and every later one uses
    /// the negated direction.
    /// </summary>
    protected bool            m_bFirst;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Obj006 = (Obj006_Monster)m_OwnerScript;

        m_ChaseAngle = 0;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        m_RushAttackSkill = m_Obj006.GetRushAttackSkill();
        m_bFirst = true;

        RegistStateHandler((byte)EnumDefine.CtrlStateT.Idle, Idle_Update);
        RegistStateHandler((byte)EnumDefine.CtrlStateT.RushAttack, RushAttack_Update);
    }

    public void SetCurCoolTime(float time)
    {
        m_CurCoolTime = time;
    }

    protected void CheckRushAttack(float range)
    {
        // The hit circle is centred on the object itself with radius range, not placed ahead of
        // it.
        Vector3 srcPos = m_Obj006.gameObject.transform.position;

        // Heroes and hero-team monsters are scanned separately. Each target in range that can be
        // attacked receives the monster's hit handler and this controller's damage message.
        for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
        {
            _BaseHero enemy = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
            if (enemy.IsPossibleAttacked() == false)
                continue;

            float dist = Vector3.Distance(srcPos, enemy.gameObject.transform.position);
            if (dist <= range)
            {
                m_Obj006.OnRushAttackHit(enemy);
                OnRushAttackHit(enemy);
            }
        }

        for (int i = 0; i < ObjectManager.m_HeroTeamMons.Count; ++i)
        {
            _BaseCharacter enemy = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
            if (enemy.IsPossibleAttacked() == false)
                continue;

            float dist = Vector3.Distance(srcPos, enemy.gameObject.transform.position);
            if (dist <= range)
            {
                m_Obj006.OnRushAttackHit(enemy);
                OnRushAttackHit(enemy);
            }
        }
    }

    protected void DoSkill()
    {
        // This uses the skill's m_CoolTime field directly, and the timer preset makes the first
        // RushAttack tick check for hits immediately.
        m_CurCoolTime = m_RushAttackSkill.m_CoolTime;

        m_StateTimer = m_RushAttackSkill.m_SkillHitTime;

        Vector3 forward = m_Obj006.GetDirection();
        // The direction is read fresh each time. Facing (0,0,1), the first rush goes (0,0,1), and
        // a later rush goes opposite to whatever GetDirection returns then.
        if (m_bFirst)
            m_bFirst = false;
        else
            forward = -forward;

        forward.Normalize();

        SendObjMsgHelper.SendMsg_RushAttack(m_Obj006.GetName(), m_Obj006.GetName(),
                                            m_Obj006.transform.position, forward, Vector3.zero,
                                            m_RushAttackSkill.m_RushTime);
    }

    public void OnRushAttackHit(_BaseCharacter enemy)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy, m_Obj006, 
								          m_RushAttackSkill.m_ForceScalar, m_RushAttackSkill.m_DamageRate,
										  m_RushAttackSkill.m_AttEffT,
                                          EnumDefine.DmgAttT.None, 0, 0, 0,
                                          EnumDefine.AttackerType.MonSkill,
                                          EnumDefine.AttackerEffType.Min, 0);
        TrigActiveOnHitExSkill(enemy);
    }

    // state update func
    public void Idle_Update(float delta)
    {
        // The cooldown drains only in Idle, so time spent rushing does not count toward the next
        // rush.
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0)
            return;

        if (m_Obj006.IsPossibleSkill())
        {
            DoSkill();
            return;
        }
    }

    public void RushAttack_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= m_RushAttackSkill.m_SkillHitTime)
        {
            m_StateTimer = 0f;
            CheckRushAttack(m_RushAttackSkill.m_HitRange);
        }
    }
}

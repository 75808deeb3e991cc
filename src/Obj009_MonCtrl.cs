/*
 * Runs a repeat attack on a cooldown. Idle_Update drains the cooldown, and when a skill is
 * allowed, DoSkill resets it and sends a repeat attack along the transform's forward vector. In
 * RepeatAttack, RepeatAttack_Update flips the skill's box collider on or off every m_SkillHitTime
 * seconds. OnRepeatAttackHit turns a reported hit into a damage message that carries the skill's
 * forced damage settings.
 */
using UnityEngine;

public class Obj009_MonCtrl : _MonCtrl
{
    protected Obj009_Monster m_Obj009;

    protected float m_ChaseAngle;
    protected float m_CurCoolTime;

    protected RepeatAttackSkill m_Skill;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Obj009 = (Obj009_Monster)m_OwnerScript;

        m_ChaseAngle = 0;
        m_CurCoolTime = m_Obj009.GetMonsterSkill().m_CoolTime;

        // The cast requires the monster skill to be a RepeatAttackSkill; any other type throws
        // InvalidCastException here.
        m_Skill = (RepeatAttackSkill)m_Obj009.GetMonsterSkill();

        RegistStateHandler((byte)EnumDefine.CtrlStateT.Idle, Idle_Update);
        RegistStateHandler((byte)EnumDefine.CtrlStateT.RepeatAttack, RepeatAttack_Update);
    }

    public virtual void TrigActiveOnHitExSkill(_BaseCharacter tg, int debuffid)
    {
        BaseMonExSkill spellSkill = m_Monster.IssueActiveOnHitExSkill(debuffid);
        if (spellSkill != null)
        {
            spellSkill.TrigActiveOnHit(tg);
        }
    }

    protected void DoSkill()
    {
        m_CurCoolTime = m_Skill.GetCoolTime();

        // Presetting the timer to the hit time makes the first RepeatAttack tick flip the collider
        // at once. With a hit time of 0.3, it then flips every 0.3 seconds.
        m_StateTimer = m_Skill.m_SkillHitTime;

        // Direction comes from transform.forward, not GetDirection.
        SendObjMsgHelper.SendMsg_RepeatAttack(m_Obj009.GetName(), m_Obj009.GetName(),
                                              m_Obj009.transform.position, m_Obj009.transform.forward, m_Obj009.transform.position,
                                              m_Skill.m_RepeatTime);
    }

	public void OnRepeatAttackHit(_BaseCharacter enemy)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Obj009,
								          m_Skill.m_ForceScalar, m_Skill.m_DamageRate, m_Skill.m_AttEffT,
										  m_Skill.m_ForceDmgAttType, m_Skill.m_ForceDmgAddRate, m_Skill.m_ForceDebuffTime,
                                          0, EnumDefine.AttackerType.MonSkill,
                                          EnumDefine.AttackerEffType.Min, 0);
	}

    // state update func
    public void Idle_Update(float delta)
    {
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0)
            return;

        if (m_Obj009.IsPossibleSkill())
        {
            DoSkill();
            return;
        }
    }
    public void RepeatAttack_Update(float delta)
    {
        m_StateTimer += delta;

        if (m_StateTimer >= m_Skill.m_SkillHitTime)
        {
            m_StateTimer = 0;
            // The collider is flipped relative to its current state. Its state when the attack
            // ends therefore depends on its starting state and the number of flips.
            m_Skill.m_BoxCol.enabled = !m_Skill.m_BoxCol.enabled;
        }
    }
}

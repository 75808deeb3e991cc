/*
 * Attacks from its own position on a cooldown. Idle_Update drains the cooldown, and DoSkill resets
 * it and sends a near attack. OnNearAttackHit sends damage for a reported hit, then triggers an
 * on-hit extra skill chosen by the skill's debuff id.
 */
using UnityEngine;

public class Obj008_MonCtrl : _MonCtrl
{
    protected Obj008_Monster m_Obj008;

    protected float m_ChaseAngle;
    protected float m_CurCoolTime;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Obj008 = (Obj008_Monster)m_OwnerScript;

        m_ChaseAngle = 0;
        // Starting at the full cooldown delays the first attack by one cooldown.
        m_CurCoolTime = m_Obj008.GetMonsterSkill().m_CoolTime;

        RegistStateHandler((byte)EnumDefine.CtrlStateT.Idle, Idle_Update);
	}

    /// <summary>
    /// Overload taking a debuff id: it asks the monster for the matching on-hit extra skill and
    /// triggers it on the target only when one is returned.
    /// </summary>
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
        m_CurCoolTime = m_Obj008.GetMonsterSkill().m_CoolTime;
        SendObjMsgHelper.SendMsg_NearAttack(m_Obj008.GetName(), m_Obj008.GetName(), 
											m_Obj008.transform.position, m_Obj008.transform.position, 1);
    }

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Obj008, 
								          skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT,
										  EnumDefine.DmgAttT.None, 0, 0, 0,
                                          EnumDefine.AttackerType.MonSkill,
                                          EnumDefine.AttackerEffType.Min, 0);

        // The hit skill's debuff id decides which on-hit extra skill, if any, fires.
        TrigActiveOnHitExSkill(enemy, skill.m_HitDebuffId);
	}

    public void Idle_Update(float delta)
    {
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0)
            return;

        if (m_Obj008.IsPossibleSkill())
        {
            DoSkill();
            return;
        }
    }
}

/*
 * Makes an object attack on a cooldown. Idle_Update counts the cooldown down, and once it has
 * elapsed and the owner allows a skill, DoSkill resets it from the monster skill and sends a near
 * attack at the object's own position. OnNearAttackHit turns a reported hit into a damage message.
 */
using UnityEngine;

public class Obj005_MonCtrl : _MonCtrl
{
    protected Obj005_Monster m_Obj005;

    protected float m_ChaseAngle;
    protected float m_CurCoolTime;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Obj005 = (Obj005_Monster)m_OwnerScript;

        m_ChaseAngle = 0;
        // Starting at the full cooldown delays the first attack by one cooldown.
        m_CurCoolTime = m_Obj005.GetMonsterSkill().GetCoolTime();

        RegistStateHandler((byte)EnumDefine.CtrlStateT.Idle, Idle_Update);
	}

    protected void DoSkill()
    {
        m_CurCoolTime = m_Obj005.GetMonsterSkill().GetCoolTime();
        SendObjMsgHelper.SendMsg_NearAttack(m_Obj005.GetName(), m_Obj005.GetName(),
											m_Obj005.transform.position, m_Obj005.transform.position, 1);
    }

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Obj005, 
								          skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT, 
										  EnumDefine.DmgAttT.None, 0, 0, 0,
                                          EnumDefine.AttackerType.MonSkill, 
                                          EnumDefine.AttackerEffType.Min, 0);
	}

    public void Idle_Update(float delta)
    {
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0)
            return;

        if (m_Obj005.IsPossibleSkill())
        {
            DoSkill();
            return;
        }
    }
}

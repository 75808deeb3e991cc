/*
 * Gives its owner a percent chance to inflict a set debuff on an enemy. OnInit takes the chance
 * from value, SetGrantInfo supplies the debuff id, duration and params, and TryGrantDebuff rolls
 * and sends the debuff message.
 */
using UnityEngine;
using System;
using static EnumDefine;

public class Buff_GrantDebuff : BaseBuff
{
	protected int				m_DebuffTrigRate;
	
	protected int				m_GrantDebuffId;
	protected float				m_GrantDebuffTime;
	protected float				m_GrantDebuffValue;
	protected float				m_GrantDebuffValue2;
	
	public Buff_GrantDebuff() {
	}

	public override bool IsGrantDebuff() {
		return true;
	}
	
	override public void OnInit(BuffT type , float time , _BaseCharacter owner , float value , float value2) {
		base.OnInit(type , time , owner, value , value2);
		
		m_DebuffTrigRate = (int)m_Value;
	}
	

	public void SetGrantInfo(int debuffId, float time, float value, float value2) {
		m_GrantDebuffId = debuffId;
		m_GrantDebuffTime = time;
		m_GrantDebuffValue = value;
		m_GrantDebuffValue2 = value2;
	}
	
	public override void TryGrantDebuff(_BaseCharacter enemy) {
		base.TryGrantDebuff(enemy);
		
		// Range with int bounds excludes the max, so the roll is 1 to 100. A rate of 30 succeeds
		// on 30 of 100 rolls, 100 or more always succeeds and 0 or less never does; on success,
		// value is normalized for the enemy.
		int ran = UnityEngine.Random.Range(1, 101);
		if ( ran <= m_DebuffTrigRate ) {
			float normalizedParam = PlayHelper.GetNormalizedSkillParam2(enemy , (DebuffT)m_GrantDebuffId , m_GrantDebuffValue);
			SendObjMsgHelper.SendMsg_Debuff(enemy.GetName(), m_Owner.GetName() , m_GrantDebuffId , 
				m_GrantDebuffTime, normalizedParam , m_GrantDebuffValue2 , enemy.IsBlockDebuff((DebuffT)m_GrantDebuffId));
		}
	}
	
}

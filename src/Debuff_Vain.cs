/*
 * Tick-style drain of the owner's MP base stat. Value is the total MP removed, split evenly into
 * ticks of 1 unit of delta over time and applied through SelfMpDamage.
 */
using UnityEngine;

public class Debuff_Vain : BaseDebuff
{
	protected float m_TickTimer;
	protected float m_UnitMpDamage;
	protected float m_AccumMpDamage;

	public Debuff_Vain()
	{
	}

	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		m_Style = EnumDefine.DebuffStyle.TickEffect;

		m_TickTimer     = 0.0f;
		m_TickTimeMax   = 1.0f;
		// For example, value 30 over time 3 drains 10 MP per tick.
		m_UnitMpDamage  = m_Value / (time / m_TickTimeMax);
		m_AccumMpDamage = 0.0f;
		// Extra tick on the duration, subtracted again by GetDspTime.
		m_Time += m_TickTimeMax;
	}

	public override void OnUpdate(float delta)
	{
		base.OnUpdate(delta);

		m_TickTimer += delta;

		if(m_TickTimer >= m_TickTimeMax)
		{
			m_TickTimer = 0.0f;

			float dmg = m_UnitMpDamage;
			// The final tick takes only the remainder of the float total.
			if((m_AccumMpDamage + m_UnitMpDamage) > m_Value)
			{
				dmg = m_Value - m_AccumMpDamage;
			}

			float mpStat = m_Owner.GetStatusBase(EnumDefine.BaseStatT.MP);
			int   iDmg   = (int)dmg;

			if(iDmg == 0)
			{
				iDmg = 1;
			}

			mpStat -= iDmg;

			if(mpStat < 0.0f)
			{
				mpStat = 0.0f;
			}

			if(m_Owner.IsPossibleAttacked() == true)
			{
				// Lowers MP only, with a fixed effect id of 169. The share is still counted below
				// even when the owner could not be attacked.
				m_Owner.SelfMpDamage(iDmg, mpStat, 169);
			}

			m_AccumMpDamage += dmg;
		}
	}
}

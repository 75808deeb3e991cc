/*
 * Tick-style damage over time. Value is the total damage, split evenly into ticks of 1 unit of
 * delta over time. Each tick lowers the owner's BaseStatT.Min stat through SelfDamage, and the
 * last share is trimmed against the running total.
 */
using UnityEngine;

public class Debuff_Hunger : BaseDebuff
{
	protected float m_TickTimer;
	protected float m_UnitDamage;
	protected float m_AccumDamage;

	public Debuff_Hunger()
	{
	}

	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		m_Style = EnumDefine.DebuffStyle.TickEffect;

		m_TickTimer    = 0.0f;
		m_TickTimeMax  = 1.0f;
		// For example, value 50 over time 5 gives 10 per tick.
		m_UnitDamage   = m_Value / (time / m_TickTimeMax);
		m_AccumDamage  = 0.0f;
		// Adds one tick to the duration. GetDspTime subtracts it again for display.
		m_Time += m_TickTimeMax;
	}

	public override void OnUpdate(float delta)
	{
		base.OnUpdate(delta);

		m_TickTimer += delta;

		if(m_TickTimer >= m_TickTimeMax)
		{
			m_TickTimer = 0.0f;

			float dmg = m_UnitDamage;
			// A tick that would pass the total takes only what remains. For example, accumulated
			// 45 plus 10 gives 5.
			if((m_AccumDamage + m_UnitDamage) > m_Value)
			{
				dmg = m_Value - m_AccumDamage;
			}

			float hpStat = m_Owner.GetStatusBase(EnumDefine.BaseStatT.Min);
			// Truncated with a floor of 1, so a share below 1 still deals 1.
			int   iDmg   = (int)dmg;

			if(iDmg == 0)
			{
				iDmg = 1;
			}

			hpStat -= iDmg;

			if(hpStat < 0.0f)
			{
				hpStat = 0.0f;
			}

			if(m_Owner.IsPossibleAttacked() == true)
			{
				m_Owner.SelfDamage(iDmg, hpStat, PlayHelper.GetAttackedEffId(EnumDefine.DmgAttT.Min, EnumDefine.AttackedEffT.Min), PlayHelper.GetDamageNumEffId(EnumDefine.DmgAttT.Min));
			}

			// The float share is added even if SelfDamage was skipped, so truncation losses are
			// not carried into later ticks.
			m_AccumDamage += dmg;
		}
	}
}

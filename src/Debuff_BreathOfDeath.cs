/*
 * Damage-over-time debuff whose total is the owner's MHP base stat, split into ticks of 1 unit of
 * delta. Each tick lowers the owner's BaseStatT.Min stat. The debuff removes itself when that stat
 * reaches zero, or when the attacker set through SetAttacker has its own stat at zero or below.
 */
using UnityEngine;

public class Debuff_BreathOfDeath : BaseDebuff
{
	protected float m_TickTimer;
	protected float m_UnitDamage;
	protected _BaseCharacter m_Attacker;

	public Debuff_BreathOfDeath()
	{
	}

	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		// The value argument is replaced, so the total comes from the owner's MHP, not from the
		// caller.
		m_Value   = m_Owner.GetStatusBase(EnumDefine.BaseStatT.MHP);

		m_TickTimer    = 0.0f;
		m_TickTimeMax  = 1.0f;
		// Damage per tick is the total divided by the number of ticks. For example, MHP 1000 over
		// time 10 gives 100 per tick.
		m_UnitDamage   = m_Value / (time / m_TickTimeMax);
	}

	public void SetAttacker(string attackerName)
	{
		GameObject attackerGameObject = ObjectManager.FindObject(attackerName);
		if(attackerGameObject != null)
		{
			m_Attacker = attackerGameObject.GetComponent<_BaseCharacter>();
		}
	}

	public override void OnUpdate(float delta)
	{
		base.OnUpdate(delta);

		m_TickTimer += delta;

		if(m_TickTimer >= m_TickTimeMax)
		{
			m_TickTimer = 0.0f;

			float dmg = m_UnitDamage;
			float hpStat = m_Owner.GetStatusBase(EnumDefine.BaseStatT.Min);
			// Truncated to an int and raised to at least 1, so every tick deals damage.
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

			// This check runs even when SelfDamage was skipped, because hpStat is computed either
			// way.
			if(hpStat <= 0.0f)
			{
				m_Owner.RemoveDebuff(m_Type);
			}
		}

		// The attacker check runs every frame, not only on ticks.
		UpdateRemove(delta);
	}

	private void UpdateRemove(float delta)
	{
		if(m_Attacker != null)
		{
			float attackerStatusHP = m_Attacker.GetStatusBase(EnumDefine.BaseStatT.Min);
			if(attackerStatusHP <= 0.0f)
			{
				m_Owner.RemoveDebuff(EnumDefine.DebuffT.BOD);
				return;
			}
		}
	}
}

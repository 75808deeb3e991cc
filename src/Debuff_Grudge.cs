/*
 * Debuff that hits its owner once when it ends without being overwritten. The damage is the init
 * value truncated to an int, at least 1, and it plays the default hit sound.
 */
using UnityEngine;

public class Debuff_Grudge : BaseDebuff
{
	protected int m_iDmg;

	public Debuff_Grudge()
	{
	}

	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		m_iDmg = (int)m_Value;
		if(m_iDmg == 0)
		{
			m_iDmg = 1;
		}
	}

	public override void OnDestroy(bool bOverWrite)
	{
		base.OnDestroy(bOverWrite);

		// Overwriting ends the debuff without the hit.
		if(bOverWrite == true)
		{
			return;
		}

		if(m_Owner.IsPossibleAttacked() == true)
		{
			float hpStat = m_Owner.GetStatusBase(EnumDefine.BaseStatT.Min);

			hpStat -= m_iDmg;

			if(hpStat < 0.0f)
			{
				hpStat = 0.0f;
			}

			// Passes a fixed attacked effect id of 1 and the Min damage-number style. The new stat
			// value is clamped at zero above.
			m_Owner.SelfDamage(m_iDmg, hpStat, 1, PlayHelper.GetDamageNumEffId(EnumDefine.DmgAttT.Min));

			SndManager.PlaySnd(SndManager.m_DefHit, m_Owner.gameObject);
		}
	}
}

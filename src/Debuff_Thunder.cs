/*
 * One-shot debuff that, when it ends and is not overwritten, deals the init value to its owner,
 * truncated to an int with a floor of 1. The hit uses attacked effect id 139, TD damage numbers
 * and the thunder hit sound.
 */
using UnityEngine;

public class Debuff_Thunder : BaseDebuff
{
	protected int m_iDmg;

	public Debuff_Thunder()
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

		// Overwritten instances end silently with no damage.
		if(bOverWrite == true)
		{
			return;
		}

		if(m_Owner.IsPossibleAttacked() == true)
		{
			float hpStat = m_Owner.GetStatusBase(EnumDefine.BaseStatT.Min);

			// The stat after damage is clamped at zero and passed to SelfDamage with the damage
			// amount.
			hpStat -= m_iDmg;

			if(hpStat < 0.0f)
			{
				hpStat = 0.0f;
			}

			m_Owner.SelfDamage(m_iDmg, hpStat, 139, PlayHelper.GetDamageNumEffId(EnumDefine.DmgAttT.TD));

			SndManager.PlaySnd(SndManager.m_ThunderHit, m_Owner.gameObject);
		}
	}
}

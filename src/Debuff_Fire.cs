/*
 * Debuff that deals its damage once, when it ends. On an OnDestroy that is not an overwrite, it
 * hits the owner, then every hero and monster on the owner's team within
 * GeneralDefine.m_FireDebuffRange. The amount is the init value truncated to an int, with a floor
 * of 1.
 */
using UnityEngine;

public class Debuff_Fire : BaseDebuff
{
	protected int m_iDmg;

	public Debuff_Fire()
	{
	}

	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		// For example, value 7.9 becomes 7, and 0.4 becomes 1.
		m_iDmg = (int)m_Value;
		if(m_iDmg == 0)
		{
			m_iDmg = 1;
		}
	}

	public override void OnDestroy(bool bOverWrite)
	{
		base.OnDestroy(bOverWrite);

		// An overwritten debuff ends without damage, so the burst happens only on other removals.
		if(bOverWrite == true)
		{
			return;
		}

		if(m_Owner.IsPossibleAttacked() == true)
		{
			float hpStat = m_Owner.GetStatusBase(EnumDefine.BaseStatT.Min);

			hpStat -= m_iDmg;

			// The stat after damage is clamped at zero and passed to SelfDamage together with the
			// amount.
			if(hpStat < 0.0f)
			{
				hpStat = 0.0f;
			}

			// The owner gets attacked effect id 21, while nearby targets get the id from
			// GetAttackedEffId.
			m_Owner.SelfDamage(m_iDmg, hpStat, 21, PlayHelper.GetDamageNumEffId(EnumDefine.DmgAttT.FR));

			SndManager.PlaySnd(SndManager.m_DefBurnHit, m_Owner.gameObject);
		}

		// Heroes on the owner's team take the same flat damage. The owner is skipped because it
		// was handled above, and heroes that cannot be attacked are skipped too.
		for(int i = 0; i < ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero ctrl = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if(ctrl == m_Owner)
			{
				continue;
			}

			if(ctrl.GetTeamId() != m_Owner.GetTeamId())
			{
				continue;
			}

			if(ctrl.IsPossibleAttacked() == false)
			{
				continue;
			}

			float dstToMe = PlayHelper.GetDistance(m_Owner.gameObject, ctrl.gameObject);
			if(dstToMe <= GeneralDefine.m_FireDebuffRange)
			{
				float hpStat = ctrl.GetStatusBase(EnumDefine.BaseStatT.Min);

				hpStat -= m_iDmg;

				if(hpStat < 0.0f)
				{
					hpStat = 0.0f;
				}

				ctrl.SelfDamage(m_iDmg, hpStat, PlayHelper.GetAttackedEffId(EnumDefine.DmgAttT.FR, EnumDefine.AttackedEffT.Min), PlayHelper.GetDamageNumEffId(EnumDefine.DmgAttT.FR));
			}
		}

		// Monsters go through the same filters, and a monster of grade STUFF is also spared.
		// Heroes have no grade check.
		for(int i = 0; i < ObjectManager.m_Monsters.Count; i++)
		{
			_BaseCharacter ctrl = ObjectManager.m_Monsters[i].GetComponent<_BaseCharacter>();
			if(ctrl == m_Owner)
			{
				continue;
			}

			if(ctrl.GetTeamId() != m_Owner.GetTeamId())
			{
				continue;
			}

			if(ctrl.IsPossibleAttacked() == false)
			{
				continue;
			}

			if(ctrl.GetObjType() == EnumDefine.ObjType.MON)
			{
				_BaseMonster ctrlMon = (_BaseMonster)ctrl;
				if(ctrlMon.GetGrade() == EnumDefine.MonGrade.STUFF)
				{
					continue;
				}
			}

			// Distance is measured from the owner. A target exactly at m_FireDebuffRange is still
			// hit.
			float dstToMe = PlayHelper.GetDistance(m_Owner.gameObject, ctrl.gameObject);
			if(dstToMe <= GeneralDefine.m_FireDebuffRange)
			{
				float hpStat = ctrl.GetStatusBase(EnumDefine.BaseStatT.Min);

				hpStat -= m_iDmg;

				if(hpStat < 0.0f)
				{
					hpStat = 0.0f;
				}

				ctrl.SelfDamage(m_iDmg, hpStat, PlayHelper.GetAttackedEffId(EnumDefine.DmgAttT.FR, EnumDefine.AttackedEffT.Min), PlayHelper.GetDamageNumEffId(EnumDefine.DmgAttT.FR));
			}
		}
	}
}

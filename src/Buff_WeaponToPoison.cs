/*
 * Weapon buff with poison visuals. OnInit plays the common buff sound and burst at the owner, then
 * attaches the poison weapon effect under the center dummy. OnDestroy stops and forgets that
 * effect.
 */
using UnityEngine;

public class Buff_WeaponToPoison : BaseBuff
{
	protected GameObject	m_Eff;

	public Buff_WeaponToPoison()
	{
	}

	public override void OnInit(EnumDefine.BuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		SndManager.PlaySnd(SndManager.m_DefBattleBuffEff, m_Owner.gameObject);
		FxManager.PlayEff(FxManager.m_DefWeaponToXBuffEff, m_Owner.transform.position, 0.0f);

		GameObject dummy = m_Owner.GetCenterDummy();
		if(dummy != null)
		{
			// Parented to the dummy and zeroed locally, so it moves with the owner. Without a
			// dummy, m_Eff stays null.
			m_Eff = FxManager.PlayEff(FxManager.m_WeaponToPoison, Vector3.zero, 0.0f);
			m_Eff.transform.parent        = dummy.transform;
			m_Eff.transform.localPosition = Vector3.zero;
			m_Eff.transform.localRotation = Quaternion.identity;
			m_Eff.transform.localScale    = Vector3.one;
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		if(m_Eff != null)
		{
			// m_Eff is null if no dummy was found. Resetting it to null makes later OnDestroy
			// calls do nothing.
			FxManager.StopEff(m_Eff);
			m_Eff = null;
		}
	}
}

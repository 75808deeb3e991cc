/*
 * Timer debuff whose class handles only visuals. OnInit attaches the heal-reduced effect to the
 * owner's head dummy and plays the add sound. OnDestroy stops that effect.
 */
using UnityEngine;

public class Debuff_Curse : BaseDebuff
{
	protected GameObject	m_Eff;

	public Debuff_Curse()
	{
	}

	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		// Play Debuff Eff..
		GameObject dummy = m_Owner.GetHeadDummy();
		// The m_Eff check prevents a second effect if OnInit runs again on this instance. A
		// missing head dummy just means no effect is shown.
		if(dummy != null && m_Eff == null)
		{
			m_Eff = FxManager.PlayEff(FxManager.m_HealReducedEff, Vector3.zero, 0.0f);
			m_Eff.transform.parent        = dummy.transform;
			m_Eff.transform.localPosition = Vector3.zero;
			m_Eff.transform.localRotation = Quaternion.identity;
			m_Eff.transform.localScale    = Vector3.one;
		}

		SndManager.PlaySnd(SndManager.m_DefBuffAddSnd, m_Owner.gameObject);
	}

	public override void OnDestroy(bool bOverWrite)
	{
		base.OnDestroy(bOverWrite);

		if(m_Eff != null)
		{
			FxManager.StopEff(m_Eff);
			m_Eff = null;
		}
	}
}

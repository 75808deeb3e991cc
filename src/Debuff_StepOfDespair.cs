/*
 * Debuff with the Eternal life cycle. It shows the heal-reduced effect on the owner's head dummy
 * and plays the add sound. It stays until removed: OnUpdate removes it by type SOD once the
 * attacker set through SetAttacker has its stat at zero or below, and OnDestroy stops the effect.
 */
using UnityEngine;

public class Debuff_StepOfDespair : BaseDebuff
{
	protected GameObject	m_Eff;
	protected _BaseCharacter m_Attacker;

	public Debuff_StepOfDespair()
	{
	}

	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		// Eternal instead of Timer, so the attacker check is this class's own way to end it.
		m_LifeCycleType = EnumDefine.DebuffLifeCycleType.Eternal;

		// Play Debuff Eff..
		GameObject dummy = m_Owner.GetHeadDummy();
		// Creates the effect once per instance, and only when a head dummy exists.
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

	public void SetAttacker(string attackerName)
	{
		// Looks up the attacker by name. With no match, m_Attacker is not set and the removal
		// check in OnUpdate never runs.
		GameObject attackerGameObject = ObjectManager.FindObject(attackerName);
		if(attackerGameObject != null)
		{
			m_Attacker = attackerGameObject.GetComponent<_BaseCharacter>();
		}
	}

	public override void OnUpdate(float delta)
	{
		base.OnUpdate(delta);

		// Runs every frame. It removes by the fixed type SOD, not by m_Type.
		if(m_Attacker != null)
		{
			float attackerStatusHP = m_Attacker.GetStatusBase(EnumDefine.BaseStatT.Min);
			if(attackerStatusHP <= 0.0f)
			{
				m_Owner.RemoveDebuff(EnumDefine.DebuffT.SOD);
				return;
			}
		}
	}
}

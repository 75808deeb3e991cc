/*
 * Debuff that deals no damage. Every m_Value units of delta, it plays the STF attacked reaction, a
 * flash, the stun effect and the thunder hit sound on the owner.
 */
using UnityEngine;

public class Debuff_Electric : BaseDebuff
{
	protected float m_TickTimer;

	public Debuff_Electric()
	{
	}

	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		m_TickTimer   = 0.0f;
		// Here the value argument is the interval, not an amount. For example, 2 means one jolt
		// per 2 units of accumulated delta.
		m_TickTimeMax = m_Value;
	}

	public override void OnUpdate(float delta)
	{
		base.OnUpdate(delta);

		m_TickTimer += delta;

		if(m_TickTimer >= m_TickTimeMax)
		{
			m_TickTimer = 0.0f;

			// The timer resets before this check, so a tick that lands while the owner cannot be
			// attacked is skipped, not delayed.
			if(m_Owner.IsPossibleAttacked() == true && m_Owner.IsPossibleSelfAttackedEff())
            {
				m_Owner.SelfAttackedEff(EnumDefine.AttackedEffT.STF, 0.3f);
				m_Owner.ShineEff(0.15f);

				FxManager.PlayEff(FxManager.m_StunEff, m_Owner.transform.position, 0.0f);

				SndManager.PlaySnd(SndManager.m_ThunderHit, m_Owner.gameObject);
			}
		}
	}
}

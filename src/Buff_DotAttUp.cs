/*
 * Builds up an attack bonus in steps. Every value2 seconds it adds a fixed share of the owner's
 * base ATT to a running total, read through GetAccumATT, and plays an effect and sound.
 */
using UnityEngine;
using static EnumDefine;

public class Buff_DotAttUp : BaseBuff
{
	protected float				m_TickTimer;
	protected float				m_UnitATT;
	protected float				m_AccumATT;
	protected float				m_TickTimeMax = 1.0f;		// file에서 읽어들인다.
	
	public Buff_DotAttUp() {
	}

	public float GetAccumATT() {
		return m_AccumATT;
	}


	override public void OnInit(BuffT type , float time , _BaseCharacter owner , float value , float value2) {
		base.OnInit(type , time , owner , value , value2);

		m_TickTimer = 0.0f;
		m_TickTimeMax = m_Value2;
		
		float baseAtt = m_Owner.GetStatusBase(BaseStatT.ATT);
		float rate = (float)m_Value / 100.0f;
		// The per-tick amount is fixed at init as a percent of base ATT: base 200 at value 5 gives
		// 10 per tick.
		m_UnitATT = baseAtt * rate;
		m_AccumATT = 0.0f;
	}



	override public void OnUpdate(float delta) {
		base.OnUpdate(delta);

		m_TickTimer += delta;
		if ( m_TickTimer >= m_TickTimeMax ) {
			// Resetting to zero rather than subtracting drops any overshoot past the period, and a
			// period of zero or less ticks on every update.
			m_TickTimer = 0.0f;

			m_AccumATT += m_UnitATT;

			FxManager.PlayEff(14 , m_Owner.transform.position , 0.0f);
			SndManager.PlaySnd(60 , m_Owner.gameObject);
		}
	}
}

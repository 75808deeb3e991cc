/*
 * Builds up a defense bonus in steps. Every value2 seconds it adds a fixed share of the owner's
 * base DEF to a running total, read through GetAccumDEF, and plays an effect and sound.
 */
using UnityEngine;
using static EnumDefine;

public class Buff_DotDefUp : BaseBuff
{
	protected float				m_TickTimer;
	protected float				m_UnitDEF;
	protected float				m_AccumDEF;
	protected float				m_TickTimeMax = 1.0f;		// file에서 읽어들인다.
	
	public Buff_DotDefUp() {
	}

	public float GetAccumDEF() {
		return m_AccumDEF;
	}


	override public void OnInit(BuffT type , float time , _BaseCharacter owner , float value , float value2) {
		base.OnInit(type , time , owner , value , value2);

		m_TickTimer = 0.0f;
		m_TickTimeMax = m_Value2;
		
		float baseDef = m_Owner.GetStatusBase(BaseStatT.DEF);
		float rate = (float)m_Value / 100.0f;
		// The per-tick amount is fixed at init as a percent of base DEF: base 300 at value 4 gives
		// 12 per tick.
		m_UnitDEF = baseDef * rate;
		m_AccumDEF = 0.0f;
	}



	override public void OnUpdate(float delta) {
		base.OnUpdate(delta);
		
		m_TickTimer += delta;
		if ( m_TickTimer >= m_TickTimeMax ) {
			// Resetting to zero rather than subtracting drops any overshoot past the period, and a
			// period of zero or less ticks on every update.
			m_TickTimer = 0.0f;

			m_AccumDEF += m_UnitDEF;

			FxManager.PlayEff(14 , m_Owner.transform.position , 0.0f);
			SndManager.PlaySnd(60 , m_Owner.gameObject);
		}
	}
}

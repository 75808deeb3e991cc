/*
 * Restores MP every value2 seconds by value percent of MMP, capped at MMP, and plays an effect and
 * sound each time something is restored.
 */
using UnityEngine;
using static EnumDefine;

public class Buff_DotMPRecover : BaseBuff
{
	protected float				m_TickTimer;
	protected float				m_UnitHeal;
	protected float				m_TickTimeMax = 1.0f;		// file에서 읽어들인다.
	protected _BaseMonster		m_OwnerMonster;

	public Buff_DotMPRecover() {
	}
	
	

	override public void OnInit(BuffT type , float time , _BaseCharacter owner , float value , float value2) {
		base.OnInit(type , time , owner, value , value2);

		m_TickTimer = 0.0f;
		// A period of zero or less makes every update a tick.
		m_TickTimeMax = m_Value2;
		
		float baseMp = m_Owner.GetStatusBase(BaseStatT.MMP);
		float rate = (float)m_Value / 100.0f;
		// The amount is truncated: MMP 250 at 3 percent gives 7.5, stored as 7.
		int decMp = (int)(baseMp * rate);
		m_UnitHeal = decMp;
		
		m_OwnerMonster = null;
		if ( m_Owner.GetObjType() == ObjType.MON ) {
			m_OwnerMonster = (_BaseMonster)m_Owner;
		}
	}



	override public void OnUpdate(float delta) {
		base.OnUpdate(delta);
		
		m_TickTimer += delta;
		if ( m_TickTimer >= m_TickTimeMax ) {
			m_TickTimer = 0.0f;
			
			float curMp = m_Owner.GetStatusBase(BaseStatT.MP);
			float baseMp = m_Owner.GetStatusBase(BaseStatT.MMP);
			if ( curMp >= baseMp ) {
				// When MP is already full, the timer has reset but nothing is restored and no
				// effect plays.
				return;
			}
			
			curMp += m_UnitHeal;
			if ( curMp > baseMp ) {
				curMp = baseMp;
			}
			
			m_Owner.SetStatusBase(BaseStatT.MP , curMp);

			FxManager.PlayEff(59 , m_Owner.transform.position , 0.0f);
			SndManager.PlaySnd(60 , m_Owner.gameObject);
		}
	}
}

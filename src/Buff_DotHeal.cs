/*
 * Heals the owner every value2 seconds by value percent of max HP. Current HP is held in the
 * BaseStatT.Min stat and capped at BaseStatT.MHP, and each heal plays an effect and sound. Monster
 * owners also get their HP bar refreshed.
 */
using UnityEngine;
using static EnumDefine;

public class Buff_DotHeal : BaseBuff
{
	protected float				m_TickTimer;
	protected float				m_UnitHeal;
	protected float				m_TickTimeMax = 1.0f;		// file에서 읽어들인다.
	protected _BaseMonster		m_OwnerMonster;

	public Buff_DotHeal() {
	}



	override public void OnInit(BuffT type , float time , _BaseCharacter owner , float value , float value2) {
		base.OnInit(type , time , owner, value , value2 );

		m_TickTimer = 0.0f;
		m_TickTimeMax = m_Value2;
		
		float baseHp = m_Owner.GetStatusBase(BaseStatT.MHP);
		float rate = (float)m_Value / 100.0f;
		// The heal is truncated to whole HP: MHP 1234 at 5 percent gives 61.7, stored as 61.
		int decHp = (int)(baseHp * rate);
		m_UnitHeal = decHp;
		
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
			
			float curHp = m_Owner.GetStatusBase(BaseStatT.Min);
			float baseHp = m_Owner.GetStatusBase(BaseStatT.MHP);
			if ( curHp >= baseHp ) {
				// At or above max, the tick is spent with no heal, effect or sound.
				return;
			}
			
			curHp += m_UnitHeal;
			if ( curHp > baseHp ) {
				curHp = baseHp;
			}
			
			m_Owner.SetStatusBase(BaseStatT.Min , curHp);

			FxManager.PlayEff(59 , m_Owner.transform.position , 0.0f);
			SndManager.PlaySnd(60 , m_Owner.gameObject);

			if ( m_OwnerMonster!=null ) {
				m_OwnerMonster.RefreshHpBar();
			}
		}
	}
}

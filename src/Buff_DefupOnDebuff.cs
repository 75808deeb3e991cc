/*
 * Adds defense only once activated: GetValue returns 0 until an update finds the owner carrying
 * the debuff set by SetRefDebuffId, and from then on it returns the stored value.
 */
using UnityEngine;
using static EnumDefine;

public class Buff_DefupOnDebuff : BaseBuff
{
	protected int m_RefDebuffId;
	protected bool m_bEnableBuff;
	
	public Buff_DefupOnDebuff() {
	}
	
	override public void OnInit(BuffT type , float time , _BaseCharacter owner , float value , float value2) {
		base.OnInit(type , time , owner, value , value2);
		m_bEnableBuff = false;
	}

	public void SetRefDebuffId(int debuffId) {
		m_RefDebuffId = debuffId;
	}
	
	public override bool IsDefupOnDebuff() {
		return true;
	}
	
	public override float GetValue() {
		if ( m_bEnableBuff ) {
			return m_Value;
		}
		return 0.0f;
	}
	
	public override void OnUpdate(float delta) {
		base.OnUpdate(delta);
		
		// The flag is only ever set here, so the bonus stays on after the debuff ends.
		if ( !m_bEnableBuff && m_Owner.HasDebuff((DebuffT)m_RefDebuffId) ) {
			m_bEnableBuff = true;
		}
	}
}

/*
 * Defines the common buff record and a factory that chooses a buff subclass from a BuffT value.
 * Callers get an instance from GetInstance, call OnInit to store type, duration, owner and two
 * values, then drive it with OnUpdate each frame and OnDestroy on removal. Subclasses override
 * OnInit and OnUpdate to derive their per-tick amounts from the stored values. The Is... queries
 * let callers find buffs of a given kind without type checks.
 */
using UnityEngine;
using static EnumDefine;

public class BaseBuff {
	
	
	/// <summary>
	/// Duration set by OnInit from its time argument; nothing in this class counts it down.
	/// </summary>
	public float				m_Time;					// tick이냐, timer냐.
	
	protected BuffT				m_Type;
	protected BuffLifeCycleType	m_LifeCycleType;		// 버프 리스트를 검사해서 iteration이나 마지막 프레임 이후에 destroy될 버프인지 결정한다.
	protected _BaseCharacter	m_Owner;
	protected float				m_Value;				// 버프는 buff의 속성에 따라 value를 수동/자동 업데이트.
	protected float				m_Value2;

	public BaseBuff() {
	
	}



	//
	//	static.
	//

	public static BaseBuff	GetInstance(BuffT type) {
		// This only constructs the buff, so OnInit must follow before use. ALL_DMG_DWN and HITRUP
		// share Buff_StatUp. Numeric values 170-183, 184-210 and 211-237 map to the three
		// debuff-linked classes, and any unmatched value falls back to a plain BaseBuff.
		BaseBuff ret = null;
		if ( type==BuffT.DT_HEAL ) {
			ret = new Buff_DotHeal();

		} else if ( type==BuffT.DT_ATTUP ) {
			ret = new Buff_DotAttUp();

		} else if ( type==BuffT.DT_DEFUP ) {
			ret = new Buff_DotDefUp();

		} else if ( type==BuffT.ALL_DMG_DWN ) {
			ret = new Buff_StatUp();
			
		} else if ( type==BuffT.HITRUP ) {
			ret = new Buff_StatUp();

		} else if ( type==BuffT.WP_PS ) {
			ret = new Buff_WeaponToPoison();
			
		} else if ( type==BuffT.WP_IC ) {
			ret = new Buff_WeaponToIce();
			
		} else if ( type==BuffT.WP_FR ) {
			ret = new Buff_WeaponToFire();
			
		} else if ( type==BuffT.WP_TD ) {
			ret = new Buff_WeaponToThunder();

		} else if ( type==BuffT.DT_MPRECOVER ) {
			ret = new Buff_DotMPRecover();
		} else if ( (int)type >= 170 && (int)type <= 183 ) {
			// Debuff를 걸어줄 수 있는 버프
			ret = new Buff_GrantDebuff();
			return ret;
		} else if ( (int)type >= 184 && (int)type <= 210 ) {
			// Debuff달릴때 값이 올라가는 버프
			ret = new Buff_AttupOnDebuff();
			return ret;
		} else if ( (int)type >= 211 && (int)type <= 237 ) {
			// Debuff달릴때 값이 올라가는 버프
			ret = new Buff_DefupOnDebuff();
			return ret;
		} else {
			ret = new BaseBuff();
		}
		return ret;
	}

	public BuffT GetBuffType() {
		return m_Type;
	}

	public virtual bool IsGrantDebuff() {
		return false;
	}

	public virtual bool IsAttupOnDebuff() {
		return false;
	}

	public virtual bool IsDefupOnDebuff() {
		return false;
	}
	
	public virtual void TryGrantDebuff(_BaseCharacter enemy) {
		
	}

	public BuffLifeCycleType GetLifeCycleType() {
		return m_LifeCycleType;
	}
	
	public void	SetLifeCycleType(BuffLifeCycleType lifeCycleType) {
		m_LifeCycleType = lifeCycleType;
	}

	public float GetTime() {
		return m_Time;
	}

	public virtual float GetValue() {
		return m_Value;
	}
	
	public virtual float GetValue2() {
		return m_Value2;
	}



	public virtual void OnInit( BuffT type , float time , _BaseCharacter owner , float value , float value2 ) {
		m_Type = type;
		m_Time = time;
		m_Owner = owner;
		m_Value = value;
		m_Value2 = value2;
		
		// Every buff starts as Timer, and callers change this with SetLifeCycleType after init.
		m_LifeCycleType = BuffLifeCycleType.Timer;
	}

	public virtual void OnUpdate(float delta) {

	}

	public virtual void OnDestroy() {

	}


}

/*
 * Base class and factory for status effects that run on a timer against a character. GetInstance
 * turns a DebuffT value into an empty subclass instance. The caller then runs OnInit to store the
 * type, duration, owner and values, passes frame deltas to OnUpdate, and calls OnDestroy when the
 * effect ends or is replaced. Subclasses call the base OnInit first and then change m_Style,
 * m_LifeCycleType and m_TickTimeMax, because the base resets all three. The getters expose that
 * stored state to callers.
 */
using UnityEngine;

public class BaseDebuff
{
	/// <summary>
	/// Duration taken from OnInit's time argument. It is public and may be written from outside.
	/// Tick-style subclasses add m_TickTimeMax to it in their own OnInit.
	/// </summary>
	public    float						m_Time = 0.0f;
	protected EnumDefine.DebuffT		m_Type;
	protected EnumDefine.DebuffStyle	m_Style;
	protected EnumDefine.DebuffLifeCycleType	m_LifeCycleType;
	protected _BaseCharacter			m_Owner;
	/// <summary>
	/// Length of one tick, in the same units as the delta passed to OnUpdate. It is zero after the
	/// base OnInit until a subclass sets it.
	/// </summary>
	protected float						m_TickTimeMax;
	protected float						m_Value;
	protected float						m_Value2;
	protected int						m_IntValue;

	public BaseDebuff()
	{
	}

	/// <summary>
	/// Returns a new instance that has not been initialized, so OnInit must still run before use.
	/// CommonDebuffMin maps to Debuff_Poison. The eight stat-down types from ATTDWN to TD_DOWNR_DWN
	/// all share Debuff_StatDown and differ only in the type later passed to OnInit. Any value not
	/// listed gets a plain BaseDebuff, whose update and destroy hooks do nothing.
	/// </summary>
	public static BaseDebuff GetInstance(EnumDefine.DebuffT type)
	{
		BaseDebuff obj = null;

		if(type == EnumDefine.DebuffT.CommonDebuffMin)
		{
			obj = new Debuff_Poison();
		}
		else if(type == EnumDefine.DebuffT.FR)
		{
			obj = new Debuff_Fire();
		}
		else if(type == EnumDefine.DebuffT.CS)
		{
			obj = new Debuff_Curse();
		}
		else if(type == EnumDefine.DebuffT.TD)
		{
			obj = new Debuff_Thunder();
		}
		else if(type == EnumDefine.DebuffT.SOD)
		{
			obj = new Debuff_StepOfDespair();
		}
		else if(type == EnumDefine.DebuffT.GDG)
		{
			obj = new Debuff_Grudge();
		}
		else if(type == EnumDefine.DebuffT.ETR)
		{
			obj = new Debuff_Electric();
		}
		else if(type == EnumDefine.DebuffT.HNG)
		{
			obj = new Debuff_Hunger();
		}
		else if(type == EnumDefine.DebuffT.FER)
		{
			obj = new Debuff_Fear();
		}
		else if(type == EnumDefine.DebuffT.VAN)
		{
			obj = new Debuff_Vain();
		}
		else if(type == EnumDefine.DebuffT.SLC)
		{
			obj = new Debuff_Silence();
		}
		else if(type == EnumDefine.DebuffT.BOD)
		{
			obj = new Debuff_BreathOfDeath();
		}
		else if(type == EnumDefine.DebuffT.BLD)
		{
			obj = new Debuff_Bleed();
		}
		else if(type == EnumDefine.DebuffT.SLP)
		{
			obj = new Debuff_Sleep();
		}
		else if(type == EnumDefine.DebuffT.STN)
		{
			obj = new Debuff_Stun();
		}
		else if(type == EnumDefine.DebuffT.ALB)
		{
			obj = new Debuff_AllBurn();
		}
		else if(type == EnumDefine.DebuffT.SLW)
		{
			obj = new Debuff_Slow();
		}
		else if(type == EnumDefine.DebuffT.POS)
		{
			obj = new Debuff_PollutionOfSpirit();
		}
		else if(type == EnumDefine.DebuffT.JOK)
		{
			obj = new Debuff_Joke();
		}
		else if(type == EnumDefine.DebuffT.BOW)
		{
			obj = new Debuff_BreakOfWeapon();
		}
		else if(type == EnumDefine.DebuffT.FGT)
		{
			obj = new Debuff_Forget();
		}
		else if(type == EnumDefine.DebuffT.BOA)
		{
			obj = new Debuff_BreakOfArmor();
		}
		else if(type == EnumDefine.DebuffT.CHM)
		{
			obj = new Debuff_Charm();
		}
		else if(type == EnumDefine.DebuffT.SLD)
		{
			obj = new Debuff_SleepDot();
		}
		else if(type == EnumDefine.DebuffT.ATTDWN)
		{
			obj = new Debuff_StatDown();
		}
		else if(type == EnumDefine.DebuffT.DEFDWN)
		{
			obj = new Debuff_StatDown();
		}
		else if(type == EnumDefine.DebuffT.DOGDWN)
		{
			obj = new Debuff_StatDown();
		}
		else if(type == EnumDefine.DebuffT.ND_DOWNR_DWN)
		{
			obj = new Debuff_StatDown();
		}
		else if(type == EnumDefine.DebuffT.PD_DOWNR_DWN)
		{
			obj = new Debuff_StatDown();
		}
		else if(type == EnumDefine.DebuffT.ID_DOWNR_DWN)
		{
			obj = new Debuff_StatDown();
		}
		else if(type == EnumDefine.DebuffT.FD_DOWNR_DWN)
		{
			obj = new Debuff_StatDown();
		}
		else if(type == EnumDefine.DebuffT.TD_DOWNR_DWN)
		{
			obj = new Debuff_StatDown();
		}
		else
		{
			obj = new BaseDebuff();
		}

		return obj;
	}

	public EnumDefine.DebuffT GetDebuffType()
	{
		return m_Type;
	}

	public EnumDefine.DebuffStyle GetStyle()
	{
		return m_Style;
	}

	public EnumDefine.DebuffLifeCycleType GetLifeCycleType()
	{
		return m_LifeCycleType;
	}

	public float GetTime()
	{
		return m_Time;
	}

	/// <summary>
	/// Duration used for display. For TickEffect style it subtracts one tick, which undoes the tick
	/// that Poison, Hunger and Vain add to m_Time in OnInit. For example, time 5 is stored as 6 and
	/// shown as 5.
	/// </summary>
	public float GetDspTime()
	{
		if(m_Style == EnumDefine.DebuffStyle.TickEffect)
		{
			return m_Time - m_TickTimeMax;
		}
		return m_Time;
	}

	public float GetValue()
	{
		return m_Value;
	}

	public float GetValue2()
	{
		return m_Value2;
	}

	public int GetIntValue()
	{
		return m_IntValue;
	}

	/// <summary>
	/// Must run before OnUpdate or OnDestroy. It resets style to Min, life cycle to Timer and tick
	/// length to zero, so a subclass must set its own values after calling it, not before.
	/// </summary>
	public virtual void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		m_Type    = type;
		m_Time    = time;
		m_Owner   = owner;
		m_Value   = value;
		m_Value2  = value2;
		m_Style   = EnumDefine.DebuffStyle.Min;
		m_LifeCycleType = EnumDefine.DebuffLifeCycleType.Timer;
		m_TickTimeMax = 0.0f;
	}

	public virtual void OnUpdate(float delta)
	{
	}

	/// <summary>
	/// The base does nothing here. Fire, Grudge and Thunder take bOverWrite true as a signal to
	/// skip their end-of-effect damage.
	/// </summary>
	public virtual void OnDestroy(bool bOverWrite)
	{
	}
}

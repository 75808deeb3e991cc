/*
 * Builds a lookup table of per-level parameters for the warrior, archer and wizard active skills
 * listed here. For each skill, FileManager supplies a list of SkillBaseData rows, one per level. A
 * skill-specific builder turns each row into an info object and stores it at index level minus one
 * of a fixed-size static array, and that array is then registered in m_SkillInfo under the skill's
 * id. Each info object keeps its skill numbers only in AhHelper-encoded form and decodes them on
 * every Get call; it also keeps a plain values list in a skill-specific order. Init must run
 * before FindActiveSkillInfo, and CleanForReload rebuilds the whole table from fresh rows.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SkillDefine
{
	/// <summary>
	/// Common part of every per-level skill record: a plain level, the encoded MP cost and cool
	/// time, and the plain values list. Each subclass adds its own encoded fields, each with a
	/// Get/Set pair.
	/// </summary>
	public class BaseActiveSkillInfo
	{
		/// <summary>
		/// Set by the builders to the 1-based level, which is the row index plus one. Unlike the
		/// other numbers, it is not encoded.
		/// </summary>
		public int		lv;
		/// <summary>
		/// Holds only the AhHelper-encoded form of the MP cost. It stays null until SetMPCost runs;
		/// every builder calls SetMPCost right after construction.
		/// </summary>
		private string	mpCostStr;
		private string	coolTimeStr;

		/// <summary>
		/// Plain floats appended by the builder in a fixed order that differs by skill, so readers
		/// must index it per skill. For example, Power Slash holds damage rate times 100, then MP
		/// cost, then cool time, while Multi Shot starts with its arrow count.
		/// </summary>
		public List<float> values = new List<float>();
		
		public BaseActiveSkillInfo()
		{
		}
		
		// param encrypt -------------------------------------		
		public float GetMPCost()
		{
			// Decodes the stored string on every call; no decoded float is cached, so each read
			// pays the decode cost.
			return AhHelper.DecToFloat(mpCostStr);
		}
		
		public void SetMPCost(float val)
		{
			// Replaces the stored encoded string. The float passed in is not kept anywhere else in
			// this object, apart from the copy the builder adds to values.
			mpCostStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------		
		public float GetCollTime()
		{
			// Same decode-on-read scheme as the MP cost, applied to the cool time string.
			return AhHelper.DecToFloat(coolTimeStr);
		}
		
		public void SetCollTime(float val)
		{
			// Encodes and overwrites the cool time; the builders call this once per level.
			coolTimeStr = AhHelper.EncFloat(val);
		}
	};
	
	/// <summary>
	/// Adds a single encoded damage rate to the shared MP cost and cool time.
	/// </summary>
	public class PowerSlashInfo : BaseActiveSkillInfo
	{
		/// <summary>
		/// Encoded damage rate as a raw multiplier; the builder puts the ×100 form into values
		/// separately.
		/// </summary>
		private string damageRateStr;
		
		public PowerSlashInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Holds an encoded damage rate, attTDmgUPRate and debuff time. Phoenix Bomb and Medusa Bomb
	/// use the same three fields.
	/// </summary>
	public class ShockWaveInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		/// <summary>
		/// Filled from the row's fifth... rather, from the fourth active param in
		/// InitWarriorActiveSkills; it is stored encoded only and never copied into values.
		/// </summary>
		private string attTDmgUPRateStr;
		/// <summary>
		/// Filled from the row's fifth active param. Like attTDmgUPRate, it is readable only
		/// through GetDebuffTime, not through values.
		/// </summary>
		private string debuffTimeStr;
		
		public ShockWaveInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetAttTDmgUPRate()
		{
			return AhHelper.DecToFloat(attTDmgUPRateStr);
		}
		
		public void SetAttTDmgUPRate(float val)
		{
			attTDmgUPRateStr = AhHelper.EncFloat(val);
		}

		// param encrypt -------------------------------------
		public float GetDebuffTime()
		{
			return AhHelper.DecToFloat(debuffTimeStr);
		}
		
		public void SetDebuffTime(float val)
		{
			debuffTimeStr = AhHelper.EncFloat(val);
		}
	};
	
	/// <summary>
	/// Adds an encoded damage rate, range and stun time; all three also appear in its values list.
	/// </summary>
	public class FatalCircleInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		/// <summary>
		/// Encoded range taken from active param 4.
		/// </summary>
		private string rangeStr;
		/// <summary>
		/// Encoded stun time taken from active param 5.
		/// </summary>
		private string stunTimeStr;
		
		public FatalCircleInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetRange()
		{
			return AhHelper.DecToFloat(rangeStr);
		}
		
		public void SetRange(float val)
		{
			rangeStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetStunTime()
		{
			return AhHelper.DecToFloat(stunTimeStr);
		}
		
		public void SetStunTime(float val)
		{
			stunTimeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate and duration. It has the same shape as ElectricWindInfo and
	/// ArrowShowerInfo.
	/// </summary>
	public class WhirlWindInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string timeStr;
		
		public WhirlWindInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetTime()
		{
			return AhHelper.DecToFloat(timeStr);
		}
		
		public void SetTime(float val)
		{
			timeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded buff add rate and buff time, the same field set as LeopardTechInfo.
	/// </summary>
	public class CryOfWarriorInfo : BaseActiveSkillInfo
	{
		private string buffAddRateStr;
		private string buffTimeStr;
		
		public CryOfWarriorInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetBuffAddRate()
		{
			return AhHelper.DecToFloat(buffAddRateStr);
		}
		
		public void SetBuffAddRate(float val)
		{
			buffAddRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetBuffTime()
		{
			return AhHelper.DecToFloat(buffTimeStr);
		}
		
		public void SetBuffTime(float val)
		{
			buffTimeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds two encoded damage rates, one for normal hits and one for the finishing hit, plus an
	/// encoded hit count.
	/// </summary>
	public class ShadowDanceInfo : BaseActiveSkillInfo
	{
		private string	damageRateNormalStr;
		private string	damageRateFinishStr;
		/// <summary>
		/// An int rather than a string, written through XEncInt and read back through XDecToInt,
		/// unlike the float fields.
		/// </summary>
		private	int		hitCountStr;
		
		public ShadowDanceInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRateNormal()
		{
			return AhHelper.DecToFloat(damageRateNormalStr);
		}
		
		public void SetDamageRateNormal(float val)
		{
			damageRateNormalStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRateFinish()
		{
			return AhHelper.DecToFloat(damageRateFinishStr);
		}
		
		public void SetDamageRateFinish(float val)
		{
			damageRateFinishStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public int GetHitCount()
		{
			// XDecToInt reverses the XEncInt encoding applied in SetHitCount.
			return AhHelper.XDecToInt(hitCountStr);
		}
		
		public void SetHitCount(int val)
		{
			// The builder only reaches this after hitCount has passed its range check.
			hitCountStr = AhHelper.XEncInt(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate and debuff time. Only the damage rate goes into values.
	/// </summary>
	public class FreezeSlashInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string debuffTimeStr;
		
		public FreezeSlashInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetDebuffTime()
		{
			return AhHelper.DecToFloat(debuffTimeStr);
		}
		
		public void SetDebuffTime(float val)
		{
			debuffTimeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate and duration, the same as WhirlWindInfo.
	/// </summary>
	public class ElectricWindInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string timeStr;
		
		public ElectricWindInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetTime()
		{
			return AhHelper.DecToFloat(timeStr);
		}
		
		public void SetTime(float val)
		{
			timeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate and an arrow count that is encoded as an int.
	/// </summary>
	public class MultiShotInfo : BaseActiveSkillInfo
	{
		private string			damageRateStr;
		/// <summary>
		/// Int-encoded arrow count; the builder receives it already truncated from a float param.
		/// </summary>
		private int				arrowCountEnc;
		
		public MultiShotInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public int GetArrowCount()
		{
			return AhHelper.XDecToInt(arrowCountEnc);
		}
		
		public void SetArrowCount(int val)
		{
			arrowCountEnc = AhHelper.XEncInt(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate and range.
	/// </summary>
	public class ExitShotInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string rangeStr;
		
		public ExitShotInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetRange()
		{
			return AhHelper.DecToFloat(rangeStr);
		}
		
		public void SetRange(float val)
		{
			rangeStr = AhHelper.EncFloat(val);
		}
	};
	
	/// <summary>
	/// Adds an encoded damage rate and duration.
	/// </summary>
	public class ArrowShowerInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string timeStr;
		
		public ArrowShowerInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetTime()
		{
			return AhHelper.DecToFloat(timeStr);
		}
		
		public void SetTime(float val)
		{
			timeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded buff add rate and buff time, the same as CryOfWarriorInfo.
	/// </summary>
	public class LeopardTechInfo : BaseActiveSkillInfo
	{
		private string buffAddRateStr;
		private string buffTimeStr;
		
		public LeopardTechInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetBuffAddRate()
		{
			return AhHelper.DecToFloat(buffAddRateStr);
		}
		
		public void SetBuffAddRate(float val)
		{
			buffAddRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetBuffTime()
		{
			return AhHelper.DecToFloat(buffTimeStr);
		}
		
		public void SetBuffTime(float val)
		{
			buffTimeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate, attTDmgUPRate and debuff time, the same as ShockWaveInfo.
	/// </summary>
	public class PhoenixBombInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string attTDmgUPRateStr;
		private string debuffTimeStr;
		
		public PhoenixBombInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetAttTDmgUPRate()
		{
			return AhHelper.DecToFloat(attTDmgUPRateStr);
		}
		
		public void SetAttTDmgUPRate(float val)
		{
			attTDmgUPRateStr = AhHelper.EncFloat(val);
		}

		// param encrypt -------------------------------------
		public float GetDebuffTime()
		{
			return AhHelper.DecToFloat(debuffTimeStr);
		}
		
		public void SetDebuffTime(float val)
		{
			debuffTimeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate and an int-encoded arrow count, the same as MultiShotInfo.
	/// </summary>
	public class FlameShotInfo : BaseActiveSkillInfo
	{
		private string			damageRateStr;
		private int				arrowCountEnc;
		
		public FlameShotInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public int GetArrowCount()
		{
			return AhHelper.XDecToInt(arrowCountEnc);
		}
		
		public void SetArrowCount(int val)
		{
			arrowCountEnc = AhHelper.XEncInt(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate, duration and debuff time; all three appear in values.
	/// </summary>
	public class HailShowerInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string timeStr;
		private string debuffTimeStr;
		
		public HailShowerInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetTime()
		{
			return AhHelper.DecToFloat(timeStr);
		}
		
		public void SetTime(float val)
		{
			timeStr = AhHelper.EncFloat(val);
		}

		// param encrypt -------------------------------------
		public float GetDebuffTime()
		{
			return AhHelper.DecToFloat(debuffTimeStr);
		}
		
		public void SetDebuffTime(float val)
		{
			debuffTimeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate, attTDmgUPRate and debuff time, the same as ShockWaveInfo.
	/// </summary>
	public class MedusaBombInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string attTDmgUPRateStr;
		private string debuffTimeStr;
		
		public MedusaBombInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetAttTDmgUPRate()
		{
			return AhHelper.DecToFloat(attTDmgUPRateStr);
		}
		
		public void SetAttTDmgUPRate(float val)
		{
			attTDmgUPRateStr = AhHelper.EncFloat(val);
		}

		// param encrypt -------------------------------------
		public float GetDebuffTime()
		{
			return AhHelper.DecToFloat(debuffTimeStr);
		}
		
		public void SetDebuffTime(float val)
		{
			debuffTimeStr = AhHelper.EncFloat(val);
		}
	};
	
	/// <summary>
	/// Adds an encoded damage rate and range.
	/// </summary>
	public class EnergyBallInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string rangeStr;
		
		public EnergyBallInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetRange()
		{
			return AhHelper.DecToFloat(rangeStr);
		}
		
		public void SetRange(float val)
		{
			rangeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate and range, the same as EnergyBallInfo.
	/// </summary>
	public class PoisonBallInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string rangeStr;
		
		public PoisonBallInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetRange()
		{
			return AhHelper.DecToFloat(rangeStr);
		}
		
		public void SetRange(float val)
		{
			rangeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate, range and an int-encoded drop count.
	/// </summary>
	public class MeteoInfo : BaseActiveSkillInfo
	{
		private string			damageRateStr;
		private string			rangeStr;
		/// <summary>
		/// Int-encoded drop count, truncated from active param 5 before it reaches SetDropCnt.
		/// </summary>
		private int				dropCntEnc;
		
		public MeteoInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}

		// param encrypt -------------------------------------
		public float GetRange()
		{
			return AhHelper.DecToFloat(rangeStr);
		}
		
		public void SetRange(float val)
		{
			rangeStr = AhHelper.EncFloat(val);
		}

		// param encrypt -------------------------------------
		public int GetDropCnt()
		{
			return AhHelper.XDecToInt(dropCntEnc);
		}
		
		public void SetDropCnt(int val)
		{
			dropCntEnc = AhHelper.XEncInt(val);
		}
	};

	/// <summary>
	/// Adds an encoded damage rate and range.
	/// </summary>
	public class ThunderStormInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string rangeStr;
		
		public ThunderStormInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetRange()
		{
			return AhHelper.DecToFloat(rangeStr);
		}
		
		public void SetRange(float val)
		{
			rangeStr = AhHelper.EncFloat(val);
		}
	};
	
	/// <summary>
	/// Adds an encoded damage rate, distance and debuff time; all three appear in values.
	/// </summary>
	public class BlizzardInfo : BaseActiveSkillInfo
	{
		private string damageRateStr;
		private string distanceStr;
		private string debuffTimeStr;
		
		public BlizzardInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDamageRate()
		{
			return AhHelper.DecToFloat(damageRateStr);
		}
		
		public void SetDamageRate(float val)
		{
			damageRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetDistance()
		{
			return AhHelper.DecToFloat(distanceStr);
		}
		
		public void SetDistance(float val)
		{
			distanceStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetDebuffTime()
		{
			return AhHelper.DecToFloat(debuffTimeStr);
		}
		
		public void SetDebuffTime(float val)
		{
			debuffTimeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds only an encoded HP add rate.
	/// </summary>
	public class HealInfo : BaseActiveSkillInfo
	{
		private string addHpRateStr;
		
		public HealInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetAddHpRate()
		{
			return AhHelper.DecToFloat(addHpRateStr);
		}
		
		public void SetAddHpRate(float val)
		{
			addHpRateStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded buff add rate and a single time field, named debuffTimeStr.
	/// </summary>
	public class BlessCircleInfo : BaseActiveSkillInfo
	{
		private string buffAddRateStr;
		/// <summary>
		/// The BlessCircle builder writes its buff time here through SetDebuffTime, so callers read
		/// that duration back with GetDebuffTime.
		/// </summary>
		private string debuffTimeStr;
		
		public BlessCircleInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetBuffAddRate()
		{
			return AhHelper.DecToFloat(buffAddRateStr);
		}
		
		public void SetBuffAddRate(float val)
		{
			buffAddRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetDebuffTime()
		{
			return AhHelper.DecToFloat(debuffTimeStr);
		}
		
		public void SetDebuffTime(float val)
		{
			debuffTimeStr = AhHelper.EncFloat(val);
		}
	};

	/// <summary>
	/// Adds an encoded debuff decrease rate and debuff time.
	/// </summary>
	public class CurseInfo : BaseActiveSkillInfo
	{
		private string debuffDecRateStr;
		private string debuffTimeStr;
		
		public CurseInfo()
		{
		}
		
		// param encrypt -------------------------------------
		public float GetDebuffDecRate()
		{
			return AhHelper.DecToFloat(debuffDecRateStr);
		}
		
		public void SetDebuffDecRate(float val)
		{
			debuffDecRateStr = AhHelper.EncFloat(val);
		}
		
		// param encrypt -------------------------------------
		public float GetDebuffTime()
		{
			return AhHelper.DecToFloat(debuffTimeStr);
		}
		
		public void SetDebuffTime(float val)
		{
			debuffTimeStr = AhHelper.EncFloat(val);
		}
	};


	/// <summary>
	/// Guards Init. It is set to true before the tables are built, so if a build throws, later Init
	/// calls still return early. CleanForReload leaves it false after rebuilding, so a later Init
	/// clears and builds the table again.
	/// </summary>
	public static bool m_bInit = false;

	// 구간별 정보
	public static Dictionary<EnumDefine.SkillID, BaseActiveSkillInfo[]> m_SkillInfo = new Dictionary<EnumDefine.SkillID, BaseActiveSkillInfo[]>();
	
	// Warrior
	private static BaseActiveSkillInfo[]		m_PowerSlashList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	/// <summary>
	/// Each array is sized m_ActiveSkillLvMax and holds level lv at slot lv - 1. A skill with more
	/// rows than that length makes its builder throw IndexOutOfRangeException.
	/// </summary>
	private static BaseActiveSkillInfo[]		m_ShockWaveList	= new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_FatalCircleList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_WhirlWindList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_CryOfWarriorList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_ShadowDanceList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_FreezeSlashList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_ElectricWindList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];

	// Archer
	private static BaseActiveSkillInfo[]		m_MultiShotList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	/// <summary>
	/// The archer arrays follow the same slot rule as the warrior ones and are registered in
	/// InitArcherActiveSkills.
	/// </summary>
	private static BaseActiveSkillInfo[]		m_ExitShotList	= new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_ArrowShowerList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_LeopardTechList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_PhoenixBombList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_FlameShotList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_HailShowerList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_MedusaBombList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	
	// Wizard
	private static BaseActiveSkillInfo[]		m_EnergyBallList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	/// <summary>
	/// The wizard arrays follow the same slot rule and are registered in InitWizardActiveSkills.
	/// </summary>
	private static BaseActiveSkillInfo[]		m_PoisonBallList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_MeteoList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_ThunderStormList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_BlizzardList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_HealList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_BlessCircleList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];
	private static BaseActiveSkillInfo[]		m_CurseList = new BaseActiveSkillInfo[GeneralDefine.m_ActiveSkillLvMax];

	
	// Warrior Skill
	
	private static void PowerSlash(	int lv, float mpCost, float coolTime, float damageRate)
	{
		// Every builder follows the same steps: create the info object, set the level, encode each
		// parameter, append the plain values, and store the object at slot lv - 1.
		PowerSlashInfo	info = new PowerSlashInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);

		// The rate is scaled for values only; for example, a damageRate of 1.5 is stored encoded
		// as 1.5 and appears in values as 150.
		info.values.Add(damageRate * 100);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		// lv comes in 1-based from the Init loops, so the first row lands in slot 0.
		m_PowerSlashList[lv - 1] = info;
	}
	
	/// <summary>
	/// attTDmgUPRate and debuffTime are encoded on the object but left out of values, so values has
	/// only three entries.
	/// </summary>
	private static void ShockWave(int lv, float mpCost, float coolTime, float damageRate, float attTDmgUPRate, float debuffTime)
	{
		ShockWaveInfo	info = new ShockWaveInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetAttTDmgUPRate(attTDmgUPRate);
		info.SetDebuffTime(debuffTime);
		
		info.values.Add(damageRate * 100);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_ShockWaveList[lv - 1] = info;
	}

	/// <summary>
	/// values gets five entries in this order: damage ×100, range, stun time, MP cost, cool time.
	/// </summary>
	private static void FatalCircle(int lv, float mpCost, float coolTime, float damageRate, float range, float stunTime)
	{
		FatalCircleInfo	info = new FatalCircleInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetRange(range);
		info.SetStunTime(stunTime);
		
		info.values.Add(damageRate * 100);
		info.values.Add(range);
		info.values.Add(stunTime);
		info.values.Add(mpCost);
		info.values.Add(coolTime);	
		
		m_FatalCircleList[lv - 1] = info;

	}
	
	/// <summary>
	/// values holds damage ×100, duration, MP cost and cool time.
	/// </summary>
	private static void WhirlWind(int lv, float mpCost, float coolTime, float damageRate, float time)
	{
		WhirlWindInfo	info = new WhirlWindInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetTime(time);
		
		info.values.Add(damageRate * 100);
		info.values.Add(time);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_WhirlWindList[lv - 1] = info;

	}

	/// <summary>
	/// The buff rate goes into values unscaled; for example, 0.2 stays 0.2, unlike the damage
	/// skills, which multiply by 100.
	/// </summary>
	private static void CryOfWarrior(int lv, float mpCost, float coolTime, float buffAddRate, float buffTime)
	{
		CryOfWarriorInfo	info = new CryOfWarriorInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetBuffAddRate(buffAddRate);
		info.SetBuffTime(buffTime);
		
		info.values.Add(buffAddRate);
		info.values.Add(buffTime);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_CryOfWarriorList[lv - 1] = info;

	}

	private static void ShadowDance(int lv, float mpCost, float coolTime, float damageRateNormal, float damageRateFinish, int hitCount)
	{
		// Rejects hit counts below 2 or above the number of ShadowDance animation names. With five
		// names, counts 2 through 5 are accepted and 1 or 6 are rejected.
		if(hitCount < 2 || hitCount > HeroDefine.m_ShadowDanceAniNames.Length)
		{
			Debug.LogError("Invalid ShadowDance hitCount: " + hitCount);
			// The early return leaves the slot untouched. On a first build it stays null, so
			// FindActiveSkillInfo returns null for that level.
			return;
		}
		
		ShadowDanceInfo	info = new ShadowDanceInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRateNormal(damageRateNormal);
		info.SetDamageRateFinish(damageRateFinish);
		info.SetHitCount(hitCount);
		
		// Combines four normal hits and one finishing hit with a fixed factor of four. For
		// example, normal 0.3 and finish 1.0 give 2.2, stored in values as 220.
		var damageRate = damageRateNormal * 4f + damageRateFinish;
		info.values.Add(damageRate * 100);
		info.values.Add(mpCost);
		info.values.Add(coolTime);	
		
		m_ShadowDanceList[lv - 1] = info;

	}

	/// <summary>
	/// Only the damage rate, MP cost and cool time go into values; the debuff time is readable only
	/// through GetDebuffTime.
	/// </summary>
	private static void FreezeSlash(int lv, float mpCost, float coolTime, float damageRate, float debuffTime)
	{
		FreezeSlashInfo	info = new FreezeSlashInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetDebuffTime(debuffTime);
		
		info.values.Add(damageRate * 100);
		info.values.Add(mpCost);
		info.values.Add(coolTime);

		m_FreezeSlashList[lv - 1] = info;

	}
	
	/// <summary>
	/// values holds damage ×100, duration, MP cost and cool time, the same order as Whirl Wind.
	/// </summary>
	private static void ElectricWind(int lv, float mpCost, float coolTime, float damageRate, float time)
	{
		ElectricWindInfo	info = new ElectricWindInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetTime(time);
		
		info.values.Add(damageRate * 100);
		info.values.Add(time);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_ElectricWindList[lv - 1] = info;

	}

	/// <summary>
	/// The arrow count comes first in values and is widened implicitly from int to float.
	/// </summary>
	private static void MultiShot(int lv, float mpCost, float coolTime, float damageRate, int arrowCount)
	{
		MultiShotInfo	info = new MultiShotInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetArrowCount(arrowCount);
		
		info.values.Add(arrowCount);
		info.values.Add(damageRate * 100);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_MultiShotList[lv - 1] = info;

	}
	
	/// <summary>
	/// values holds damage ×100, range, MP cost and cool time.
	/// </summary>
	private static void ExitShot(int lv, float mpCost, float coolTime, float damageRate, float range)
	{
		ExitShotInfo	info = new ExitShotInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetRange(range);
		
		info.values.Add(damageRate * 100);
		info.values.Add(range);
		info.values.Add(mpCost);
		info.values.Add(coolTime);	
		
		m_ExitShotList[lv - 1] = info;

	}

	/// <summary>
	/// values holds damage ×100, duration, MP cost and cool time.
	/// </summary>
	private static void ArrowShower(int lv, float mpCost, float coolTime, float damageRate, float time)
	{
		ArrowShowerInfo	info = new ArrowShowerInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetTime(time);
		
		info.values.Add(damageRate * 100);
		info.values.Add(time);
		info.values.Add(mpCost);
		info.values.Add(coolTime);		
		
		m_ArrowShowerList[lv - 1] = info;

	}

	/// <summary>
	/// Like Cry Of Warrior, the buff rate goes into values unscaled.
	/// </summary>
	private static void LeopardTech(int lv, float mpCost, float coolTime, float buffAddRate, float buffTime)
	{
		LeopardTechInfo	info = new LeopardTechInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetBuffAddRate(buffAddRate);
		info.SetBuffTime(buffTime);
		
		info.values.Add(buffAddRate);
		info.values.Add(buffTime);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_LeopardTechList[lv - 1] = info;

	}
	
	/// <summary>
	/// attTDmgUPRate and debuffTime are stored encoded only; values has three entries.
	/// </summary>
	private static void PhoenixBomb(int lv, float mpCost, float coolTime, float damageRate, float attTDmgUPRate, float debuffTime)
	{
		PhoenixBombInfo	info = new PhoenixBombInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetAttTDmgUPRate(attTDmgUPRate);
		info.SetDebuffTime(debuffTime);
		
		info.values.Add(damageRate * 100);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_PhoenixBombList[lv - 1] = info;

	}

	/// <summary>
	/// As with Multi Shot, the arrow count leads values, followed by damage ×100.
	/// </summary>
	private static void FlameShot(int lv, float mpCost, float coolTime, float damageRate, int arrowCount)
	{
		FlameShotInfo	info = new FlameShotInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetArrowCount(arrowCount);
		
		info.values.Add(arrowCount);
		info.values.Add(damageRate * 100);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_FlameShotList[lv - 1] = info;

	}

	/// <summary>
	/// values holds five entries: damage ×100, duration, debuff time, MP cost and cool time.
	/// </summary>
	private static void HailShower(int lv, float mpCost, float coolTime, float damageRate, float time, float debuffTime)
	{
		HailShowerInfo	info = new HailShowerInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetTime(time);
		info.SetDebuffTime(debuffTime);
		
		info.values.Add(damageRate * 100);
		info.values.Add(time);
		info.values.Add(debuffTime);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_HailShowerList[lv - 1] = info;

	}
	
	/// <summary>
	/// Same layout as Phoenix Bomb: only damage ×100, MP cost and cool time go into values.
	/// </summary>
	private static void MedusaBomb(int lv, float mpCost, float coolTime, float damageRate, float attTDmgUPRate, float debuffTime)
	{
		MedusaBombInfo	info = new MedusaBombInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetAttTDmgUPRate(attTDmgUPRate);
		info.SetDebuffTime(debuffTime);
		
		info.values.Add(damageRate * 100);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_MedusaBombList[lv - 1] = info;

	}
	
	/// <summary>
	/// values holds damage ×100, range, MP cost and cool time.
	/// </summary>
	private static void EnergyBall(int lv, float mpCost, float coolTime, float damageRate, float range)
	{
		EnergyBallInfo	info = new EnergyBallInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetRange(range);
		
		info.values.Add(damageRate * 100);
		info.values.Add(range);
		info.values.Add(mpCost);
		info.values.Add(coolTime);	
		
		m_EnergyBallList[lv - 1] = info;

	}

	/// <summary>
	/// Same value layout as Energy Ball.
	/// </summary>
	private static void PoisonBall(int lv, float mpCost, float coolTime, float damageRate, float range)
	{
		PoisonBallInfo	info = new PoisonBallInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetRange(range);
		
		info.values.Add(damageRate * 100);
		info.values.Add(range);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_PoisonBallList[lv - 1] = info;

	}
	
	/// <summary>
	/// The drop count leads values. The range is encoded on the object but does not appear in
	/// values.
	/// </summary>
	private static void Meteo(int lv, float mpCost, float coolTime, float damageRate, float range, int dropCnt)
	{
		MeteoInfo	info = new MeteoInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetRange(range);
		info.SetDropCnt(dropCnt);
		
		info.values.Add(dropCnt);
		info.values.Add(damageRate * 100);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_MeteoList[lv - 1] = info;

	}
	
	/// <summary>
	/// values holds damage ×100, range, MP cost and cool time.
	/// </summary>
	private static void ThunderStorm(int lv, float mpCost, float coolTime, float damageRate, float range)
	{
		ThunderStormInfo	info = new ThunderStormInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetRange(range);
		
		info.values.Add(damageRate * 100);
		info.values.Add(range);
		info.values.Add(mpCost);
		info.values.Add(coolTime);		
		
		m_ThunderStormList[lv - 1] = info;

	}
	
	/// <summary>
	/// values holds five entries: damage ×100, distance, debuff time, MP cost and cool time.
	/// </summary>
	private static void Blizzard(int lv, float mpCost, float coolTime, float damageRate, float distance, float debuffTime)
	{
		BlizzardInfo	info = new BlizzardInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDamageRate(damageRate);
		info.SetDistance(distance);
		info.SetDebuffTime(debuffTime);

		info.values.Add(damageRate * 100);
		info.values.Add(distance);
		info.values.Add(debuffTime);
		info.values.Add(mpCost);
		info.values.Add(coolTime);

		m_BlizzardList[lv - 1] = info;
	}	

	/// <summary>
	/// Takes only three params; the HP rate goes into values unscaled ahead of MP cost and cool
	/// time.
	/// </summary>
	private static void Heal(int lv, float mpCost, float coolTime, float addHpRate)
	{
		HealInfo	info = new HealInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetAddHpRate(addHpRate);
		
		info.values.Add(addHpRate);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_HealList[lv - 1] = info;
	}
	
	/// <summary>
	/// values holds the buff rate (unscaled), buff time, MP cost and cool time.
	/// </summary>
	private static void BlessCircle(int lv, float mpCost, float coolTime, float buffAddRate, float buffTime)
	{
		BlessCircleInfo	info = new BlessCircleInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetBuffAddRate(buffAddRate);
		// BlessCircleInfo has no buff-time field, so the buff time is kept in its debuff time
		// slot.
		info.SetDebuffTime(buffTime);
		
		info.values.Add(buffAddRate);
		info.values.Add(buffTime);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_BlessCircleList[lv - 1] = info;
	}

	/// <summary>
	/// values holds the decrease rate (unscaled), debuff time, MP cost and cool time.
	/// </summary>
	private static void Curse(int lv, float mpCost, float coolTime, float debuffDecRate, float debuffTime)
	{
		CurseInfo	info = new CurseInfo();
		info.lv = lv;
		info.SetMPCost(mpCost);
		info.SetCollTime(coolTime);
		info.SetDebuffDecRate(debuffDecRate);
		info.SetDebuffTime(debuffTime);
		
		info.values.Add(debuffDecRate);
		info.values.Add(debuffTime);
		info.values.Add(mpCost);
		info.values.Add(coolTime);
		
		m_CurseList[lv - 1] = info;
	}

	/// <summary>
	/// Rebuilds every skill table from the rows FileManager returns now, even if Init already ran.
	/// </summary>
	public static void CleanForReload()
	{
		m_bInit = false;
		// Clearing is required first because Dictionary.Add throws ArgumentException for a key
		// that is already present.
		m_SkillInfo.Clear();
		
		// The same static arrays are reused, so each rebuilt level overwrites its slot in place.
		InitWarriorActiveSkills();
		InitArcherActiveSkills();
		InitWizardActiveSkills();
	}

	public static void Init()
	{
		// A repeat call does nothing, so rows changed after the first build are picked up only
		// through CleanForReload.
		if(m_bInit)
			return;

		m_bInit = true;		
		// Clearing guards against a duplicate-key exception from Add if entries were left over.
		m_SkillInfo.Clear();
		
		InitWarriorActiveSkills();
		InitArcherActiveSkills();
		InitWizardActiveSkills();
	}

	/// <summary>
	/// Looks up one level of one skill. It returns null and logs an error when the id was never
	/// registered or the level falls outside the array.
	/// </summary>
	public static BaseActiveSkillInfo FindActiveSkillInfo(EnumDefine.SkillID id, int lv)
	{
		if(!m_SkillInfo.ContainsKey(id))
		{
			Debug.LogError("Not Found ActiveSkillInfo: " + id);
			return null;
		}
		
		// Level is 1-based: lv 1 maps to index 0, while lv 0 gives -1 and is rejected.
		int index = lv - 1;
		if(index < 0 || index >= m_SkillInfo[id].Length)
		{
			Debug.LogError("Not Found ActiveSkillInfo Lv: " + lv);
			return null;
		}

		// The slot can still be null when the skill had fewer rows than the array length, or when
		// ShadowDance rejected that level.
		return m_SkillInfo[id][index];
	}
	
	/// <summary>
	/// For each skill, row i becomes level i + 1. Active param 1 is the MP cost, param 2 is the
	/// cool time, and the remaining params feed the skill-specific fields.
	/// </summary>
	private static void InitWarriorActiveSkills()
	{
		// The Power Slash rows are fetched and registered under SkillID.Min.
		List<SkillBaseData>  list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.Min);
		for(int i = 0; i < list.Count; ++i)
		{
			PowerSlash(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3());
		}
		// The dictionary stores a reference to the static array, so slots written later are
		// visible through m_SkillInfo.
		m_SkillInfo.Add(EnumDefine.SkillID.Min, m_PowerSlashList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.SHOCK_WAVE);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate, 4 is attTDmgUPRate and 5 is the debuff time.
			ShockWave(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4(), list[i].GetActiveParam5());
		}
		
		m_SkillInfo.Add(EnumDefine.SkillID.SHOCK_WAVE, m_ShockWaveList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.WHIRL_WIND);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate and 4 is the duration.
			WhirlWind(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		
		m_SkillInfo.Add(EnumDefine.SkillID.WHIRL_WIND, m_WhirlWindList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.FATAL_CIRCLE);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 4 is the range and 5 is the stun time; the argument order matches the
			// FatalCircle signature.
			FatalCircle(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4(), list[i].GetActiveParam5());
		}
		
		m_SkillInfo.Add(EnumDefine.SkillID.FATAL_CIRCLE, m_FatalCircleList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.CRY_OF_WARRIOR);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the buff add rate and 4 is the buff time.
			CryOfWarrior(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		
		m_SkillInfo.Add(EnumDefine.SkillID.CRY_OF_WARRIOR, m_CryOfWarriorList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.FREEZE_SLASH);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate and 4 is the debuff time.
			FreezeSlash(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		
		m_SkillInfo.Add(EnumDefine.SkillID.FREEZE_SLASH, m_FreezeSlashList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.ELECTRIC_WIND);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate and 4 is the duration.
			ElectricWind(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		
		m_SkillInfo.Add(EnumDefine.SkillID.ELECTRIC_WIND, m_ElectricWindList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.SHADOW_DANCE);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the normal rate and 4 is the finishing rate. The int cast truncates param
			// 5 toward zero, so 3.9 becomes 3 before the range check runs.
			ShadowDance(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4(), (int)list[i].GetActiveParam5());
		}
		
		// The array is registered even if some levels were rejected, leaving those slots null.
		m_SkillInfo.Add(EnumDefine.SkillID.SHADOW_DANCE, m_ShadowDanceList);
	}
	
	/// <summary>
	/// Same row-to-level pattern as the warrior skills, applied to the archer skill ids.
	/// </summary>
	private static void InitArcherActiveSkills()
	{
		List<SkillBaseData>  list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.MULTI_SHOT);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 4 is truncated to an int arrow count; for example, 4.7 gives 4 arrows.
			MultiShot(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), (int)list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.MULTI_SHOT, m_MultiShotList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.EXIT_SHOT);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate and 4 is the range.
			ExitShot(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.EXIT_SHOT, m_ExitShotList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.ARROW_SHOWER);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate and 4 is the duration.
			ArrowShower(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.ARROW_SHOWER, m_ArrowShowerList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.FLAME_SHOT);
		for(int i = 0; i < list.Count; ++i)
		{
			// Same int truncation of param 4 as Multi Shot.
			FlameShot(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), (int)list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.FLAME_SHOT, m_FlameShotList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.LEOPARD_TECH);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the buff add rate and 4 is the buff time.
			LeopardTech(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.LEOPARD_TECH, m_LeopardTechList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.MEDUSA_BOMB);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate, 4 is attTDmgUPRate and 5 is the debuff time.
			MedusaBomb(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4(), list[i].GetActiveParam5());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.MEDUSA_BOMB, m_MedusaBombList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.HAIL_SHOWER);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate, 4 is the duration and 5 is the debuff time.
			HailShower(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4(), list[i].GetActiveParam5());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.HAIL_SHOWER, m_HailShowerList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.PHOENIX_BOMB);
		for(int i = 0; i < list.Count; ++i)
		{
			// Same parameter layout as Medusa Bomb.
			PhoenixBomb(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4(), list[i].GetActiveParam5());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.PHOENIX_BOMB, m_PhoenixBombList);
		
	}
	
	/// <summary>
	/// Same row-to-level pattern, applied to the wizard skill ids.
	/// </summary>
	private static void InitWizardActiveSkills()
	{
		List<SkillBaseData>  list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.ENERGY_BALL);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate and 4 is the range.
			EnergyBall(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.ENERGY_BALL, m_EnergyBallList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.THUNDER_STORM);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate and 4 is the range.
			ThunderStorm(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.THUNDER_STORM, m_ThunderStormList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.BLESS_CIRCLE);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 4 arrives as the buff time and ends up in the info's debuff time field.
			BlessCircle(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.BLESS_CIRCLE, m_BlessCircleList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.BLIZZARD);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 4 is the distance and 5 is the debuff time.
			Blizzard(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4(), list[i].GetActiveParam5());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.BLIZZARD, m_BlizzardList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.POISON_BALL);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the damage rate and 4 is the range.
			PoisonBall(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.POISON_BALL, m_PoisonBallList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.METEO);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 4 is the range; param 5 is truncated to an int drop count, so 2.9 becomes 2.
			Meteo(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4(), (int)list[i].GetActiveParam5());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.METEO, m_MeteoList);
		
		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.HEAL);
		for(int i = 0; i < list.Count; ++i)
		{
			// Only three params are read here: MP cost, cool time and the HP add rate.
			Heal(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.HEAL, m_HealList);

		list = FileManager.findSkillBaseListFromEnumID(EnumDefine.SkillID.CURSE);
		for(int i = 0; i < list.Count; ++i)
		{
			// Param 3 is the debuff decrease rate and 4 is the debuff time.
			Curse(i + 1, list[i].GetActiveParam1(), list[i].GetActiveParam2(), list[i].GetActiveParam3(), list[i].GetActiveParam4());
		}
		m_SkillInfo.Add(EnumDefine.SkillID.CURSE, m_CurseList);
	}

}

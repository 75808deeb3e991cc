/*
 * Works out the result of one hit between two battle characters, or between a pet and a character,
 * and stores the results in static fields that callers read back through the getters. CalcDmg runs
 * a fixed sequence: evade and critical rolls, base damage from ATT and DEF, then minimum-damage,
 * critical, reduction and random-variance adjustments, then motion and game-mode scaling, then
 * attribute choice and affinity. It then splits the hit into the main value m_DMG, an attribute
 * part m_ADMG_Normal and an optional debuff part m_ADMG_Debuff. Monster passives, item passives,
 * and buffs or debuffs on either side can then raise or cut those values, convert them into target
 * HP (m_TargetAddHp) or reflect them (m_ReflectDMG). Every calculation begins with Clear, so one
 * call's results hold only until the next call. Init loads the tuning rates from the global
 * reference table once, on first use.
 */
using UnityEngine;
using System;

public static  class BattleCalcHelper
{
	private const float m_AttAttackDmgRate = 30.0f;

	// 아이템 패시브 ID.
	private const int CR_DOG_UP = 10194;
	/// <summary>
	/// Passive whose accumulated value 1 is a percent of the target's max HP added to a hero skill.
	/// The first passive's value 3 picks the debuff the target must carry. Read in
	/// ProcItemPassiveOnCalDmg_0.
	/// </summary>
	private const int HERO_SKILL_DMG_UP = 10200;

	/// <summary>
	/// ProcItemPassiveOnCalDmg_1 pairs each of these passive IDs with one target debuff and adds up
	/// the accumulated value 1 of every pair whose debuff is present into a single percent bonus.
	/// </summary>
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_GDG_ON = 10126;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_ETR_ON = 10127;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_FER_ON = 10128;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_BOD_ON = 10129;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_NMB_ON = 10130;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_CS_ON = 10131;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_BLD_ON = 10132;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_STN_ON = 10133;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_ALB_ON = 10134;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_SLW_ON = 10135;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_PS_ON = 10136;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_FR_ON = 10137;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_NMR_ON = 10138;
	private const int SKILLDMG_WHEN_ENEMY_DEBUFF_SLP_ON = 10139;

	/// <summary>
	/// Read in ProcItemPassiveOnCalDmg_2. Value 1 is the roll chance out of 100, and value 2 is the
	/// percent of the whole hit added to m_ReflectDMG.
	/// </summary>
	private const int REFLECT_BY_RANDOM_PROB_OTHERDMG = 10172;

	/// <summary>
	/// Each attribute has three passives: cancel, convert to target HP, and convert to reflected
	/// damage. In each one, value 1 is the chance out of 100 and value 2 is the percent applied.
	/// </summary>
	private const int REDUCE_BY_RANDOM_PROB_TD_DMG_UP = 10111;
	private const int ADMG_TO_TARGETHP_BY_RANDOM_PROB_TD_DMG_UP = 10112;
	private const int ADMG_TO_OTHERDMG_BY_RANDOM_PROB_TD_DMG_UP = 10113;
	private const int REDUCE_BY_RANDOM_PROB_IC_DMG_UP = 10114;
	private const int ADMG_TO_TARGETHP_BY_RANDOM_PROB_IC_DMG_UP = 10115;
	private const int ADMG_TO_OTHERDMG_BY_RANDOM_PROB_IC_DMG_UP = 10116;
	private const int REDUCE_BY_RANDOM_PROB_FR_DMG_UP = 10117;
	private const int ADMG_TO_TARGETHP_BY_RANDOM_PROB_FR_DMG_UP = 10118;
	private const int ADMG_TO_OTHERDMG_BY_RANDOM_PROB_FR_DMG_UP = 10119;
	private const int REDUCE_BY_RANDOM_PROB_PS_DMG_UP = 10120;
	private const int ADMG_TO_TARGETHP_BY_RANDOM_PROB_PS_DMG_UP = 10121;
	private const int ADMG_TO_OTHERDMG_BY_RANDOM_PROB_PS_DMG_UP = 10122;
	private const int REDUCE_BY_RANDOM_PROB_ND_DMG_UP = 10123;
	private const int ADMG_TO_TARGETHP_BY_RANDOM_PROB_ND_DMG_UP = 10124;
	private const int ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ND_DMG_UP = 10125;
	/// <summary>
	/// The ATTR trio is added to whichever attribute-specific trio matches m_DmgAttT, so it acts
	/// for every attribute.
	/// </summary>
	private const int REDUCE_BY_RANDOM_PROB_ATTR_DMG_UP = 10180;
	private const int ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP = 10181;
	private const int ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP = 10182;

	/// <summary>
	/// Set when the hit is avoided. CalcDmg returns right after setting it, so every other output
	/// stays at its Clear value.
	/// </summary>
	private static bool m_IsDOG = false;

	/// <summary>
	/// Set by the JCR buff or by the critical roll, and cleared again when the target holds CRIR.
	/// </summary>
	private static bool m_IsCR = false;

	/// <summary>
	/// Main damage value. It stays a float through every step and is truncated only in GetDMG.
	/// </summary>
	private static float m_DMG = 0F;

	/// <summary>
	/// Decides whether m_ADMG_Debuff is computed from the debuff rate or set to -1.
	/// </summary>
	private static bool m_IsApplyDebuff = false;

	/// <summary>
	/// Attribute of the current hit. It also picks the per-attribute branches in the buff and
	/// item-passive passes and indexes both rate arrays.
	/// </summary>
	private static EnumDefine.DmgAttT m_DmgAttT = EnumDefine.DmgAttT.None;

	/// <summary>
	/// Attribute damage part. It is floored at 1 when first computed, but later passes can cut it
	/// to 0 or move it into m_TargetAddHp or m_ReflectDMG.
	/// </summary>
	private static float m_ADMG_Normal = 0F;

	/// <summary>
	/// Debuff damage part. -1 marks a hit with no debuff, and every later pass tests &gt; 0 so the
	/// marker is never scaled or added to a total.
	/// </summary>
	private static float m_ADMG_Debuff = 0F;

	/// <summary>
	/// Derived from m_DMG and the attacker's HPA option percent. Forced to 0 when the target is a
	/// STUFF monster.
	/// </summary>
	private static float m_HPA = 0F;

	/// <summary>
	/// Set by assignment in every conversion branch, so when several conversions fire in one hit,
	/// the last one wins.
	/// </summary>
	private static float m_TargetAddHp = 0F;

	/// <summary>
	/// Added to with += in several passes, so every reflect source that fires in one hit adds up.
	/// </summary>
	private static float m_ReflectDMG = 0F;

	/// <summary>
	/// Multiplier for PVP_PRIVATE and GVG_SIEGE, taken from PVPDMGDEC Min. It holds -1 until Init
	/// runs, and both calculation methods run Init before any use.
	/// </summary>
	private static float m_DecaseHPInPvpPrivate = -1F;

	/// <summary>
	/// Multiplier for PVP_TEAM and GVG, taken from PVPDMGDEC Max.
	/// </summary>
	private static float m_DecaseHPInPvpTeam = -1F;

	/// <summary>
	/// Percent rates for m_ADMG_Normal, indexed by (int)m_DmgAttT. Init fills slots 0 to 4 from
	/// ANADR_NM, ANADR_PS, ANADR_IC, ANADR_FR and ANADR_TD in that order.
	/// </summary>
	private static float[] m_ADMGNormalRate = new float[5];	// 다수의 debuff 적용시 Rate 높은쪽 한개 적용.

	/// <summary>
	/// Indexed the same way and filled from the Max of the same entries. Used only for
	/// m_ADMG_Debuff.
	/// </summary>
	private static float[] m_ADMGDebuffRate = new float[5];	// 다수의 debuff 적용시 Rate 높은쪽 한개 적용.

	/// <summary>
	/// Affinity percents applied to m_DMG. The default of 100 means no change until Init loads them
	/// from the Min of NARAU, NARAD and NARAN.
	/// </summary>
	private static float m_NormalDmgRate_AttributeUP = 100.0F;

	private static float m_NormalDmgRate_AttributeDOWN = 100.0F;

	private static float m_NormalDmgRate_AttributeNM = 100.0F;

	/// <summary>
	/// Affinity percents applied to the attribute part before it is split. They come from the Max
	/// of the same three entries.
	/// </summary>
	private static float m_AttDmgRate_AttributeUP = 100.0F;

	private static float m_AttDmgRate_AttributeDOWN = 100.0F;

	private static float m_AttDmgRate_AttributeNM = 100.0F;

	/// <summary>
	/// Flat amount added to base damage at every growth level.
	/// </summary>
	private static float m_ApplyMinDmgBasic = 0F;

	/// <summary>
	/// Extra flat amount for each growth level above 1.
	/// </summary>
	private static float m_ApplyMinDmgLv = 0F;

	/// <summary>
	/// Ensures the reference table is read once per run. Clear does not reset it, so loaded rates
	/// persist across hits.
	/// </summary>
	private static bool m_bInit = false;

	/// <summary>
	/// Resets only the per-hit outputs and leaves the Init-loaded rates alone. m_ADMG_Debuff goes
	/// back to 0 here, not to the -1 marker that CalcDmg uses.
	/// </summary>
	public static void Clear()
	{
		m_IsDOG = false;

		m_IsCR = false;

		m_DMG = 0F;

		m_IsApplyDebuff = false;

		m_DmgAttT = EnumDefine.DmgAttT.None;

		m_ADMG_Normal = 0F;

		m_ADMG_Debuff = 0F;

		m_HPA = 0F;

		m_TargetAddHp = 0F;

		m_ReflectDMG = 0F;
	}

	public static bool IsDOG()
	{
		return m_IsDOG;
	}

	public static bool IsCR()
	{
		return m_IsCR;
	}

	/// <summary>
	/// The cast truncates toward zero, so 12.9 becomes 12 and 0.7 becomes 0.
	/// </summary>
	public static int GetDMG()
	{
		return (int)m_DMG;
	}

	public static bool IsApplyDebuff()
	{
		return m_IsApplyDebuff;
	}

	public static EnumDefine.DmgAttT GetDmgAttT()
	{
		return m_DmgAttT;
	}

	public static int GetADMG_Normal()
	{
		return (int)m_ADMG_Normal;
	}

	/// <summary>
	/// Returns -1 after a CalcDmg hit with no debuff, and 0 after CalcDmgForPet or an avoided hit.
	/// </summary>
	public static int GetADMG_Debuff()
	{
		return (int)m_ADMG_Debuff;
	}

	/// <summary>
	/// The float getters return the raw values with no truncation.
	/// </summary>
	public static float GetHPA()
	{
		return m_HPA;
	}

	public static float GetTargetAddHp()
	{
		return m_TargetAddHp;
	}

	public static float GetReflectDMG()
	{
		return m_ReflectDMG;
	}

	

	/// <summary>
	/// Loads every tuning rate from the global reference table, reading the Min and Max of one
	/// entry as two separate settings. Both calculation methods call it lazily on first use.
	/// </summary>
	private static void Init ()
	{
		// HP차감율.
		m_DecaseHPInPvpPrivate = FileManager.findGlobalRefFromId( "PVPDMGDEC" ).Min;
		m_DecaseHPInPvpTeam = FileManager.findGlobalRefFromId( "PVPDMGDEC" ).Max;

		// 상성 Normal Debuff 보정율.
		m_ADMGNormalRate [ 0 ] = FileManager.findGlobalRefFromId( "ANADR_NM" ).Min;
		// Slot order must match the integer values of EnumDefine.DmgAttT, because CalcDmg indexes
		// these arrays with (int)m_DmgAttT.
		m_ADMGDebuffRate [ 0 ] = FileManager.findGlobalRefFromId( "ANADR_NM" ).Max;

		m_ADMGNormalRate [ 1 ] = FileManager.findGlobalRefFromId( "ANADR_PS" ).Min;
		m_ADMGDebuffRate [ 1 ] = FileManager.findGlobalRefFromId( "ANADR_PS" ).Max;

		m_ADMGNormalRate [ 2 ] = FileManager.findGlobalRefFromId( "ANADR_IC" ).Min;
		m_ADMGDebuffRate [ 2 ] = FileManager.findGlobalRefFromId( "ANADR_IC" ).Max;

		m_ADMGNormalRate [ 3 ] = FileManager.findGlobalRefFromId( "ANADR_FR" ).Min;
		m_ADMGDebuffRate [ 3 ] = FileManager.findGlobalRefFromId( "ANADR_FR" ).Max;

		m_ADMGNormalRate [ 4 ] = FileManager.findGlobalRefFromId( "ANADR_TD" ).Min;
		m_ADMGDebuffRate [ 4 ] = FileManager.findGlobalRefFromId( "ANADR_TD" ).Max;

		// 상성 기본 Damage 보정율.

		m_NormalDmgRate_AttributeUP = FileManager.findGlobalRefFromId( "NARAU" ).Min;
		m_NormalDmgRate_AttributeDOWN = FileManager.findGlobalRefFromId( "NARAD" ).Min;
		m_NormalDmgRate_AttributeNM = FileManager.findGlobalRefFromId( "NARAN" ).Min;

		m_AttDmgRate_AttributeUP = FileManager.findGlobalRefFromId( "NARAU" ).Max;
		m_AttDmgRate_AttributeDOWN = FileManager.findGlobalRefFromId( "NARAD" ).Max;
		m_AttDmgRate_AttributeNM = FileManager.findGlobalRefFromId( "NARAN" ).Max;


		// 최소 데미지 보정.
		m_ApplyMinDmgBasic = FileManager.findGlobalRefFromId( "AMDIL" ).Min;
		// Example: a basic value of 5 and a per-level value of 2 add 5 + 9 * 2 = 23 to the base
		// damage of an attacker at growth 10.
		m_ApplyMinDmgLv = FileManager.findGlobalRefFromId( "AMDIL" ).Max;
	}

	/// <summary>
	/// Short path for a pet attacker, with no evade, critical, affinity, passive or buff steps. The
	/// finished value is moved into m_ADMG_Normal and m_DMG is zeroed, so callers read pet damage
	/// from GetADMG_Normal while m_ADMG_Debuff stays 0.
	/// </summary>
	public static void CalcDmgForPet(_BasePet at, _BaseCharacter tg,float motionRate, EnumDefine.DmgAttT forceDmgAttT, EnumDefine.AttackerType attackerType, EnumDefine.AttackerEffType attackerEffType, float attackerEffParam1)
	{
		// Shares the m_bInit flag with CalcDmg, so whichever runs first loads the rates.
		if( m_bInit == false )
		{
			Init();
			m_bInit = true;
		}

		// Clears the previous hit's outputs before any new value is written.
		Clear();

		// 상대 방어력 관련 계산.

		float atAtt = at.GetStatusBase( EnumDefine.PetBaseStatT.Min );

		// The pet's attack is read from its base stat with the Min enum value. The target side
		// uses its DEF.
		float tgDef = tg.GetStatusBase( EnumDefine.BaseStatT.DEF );

		float atAdmg = at.GetStatusBase( EnumDefine.PetBaseStatT.ADMG );

		if( attackerEffType == EnumDefine.AttackerEffType.DefDown )
		{
			// The param is a percent cut to DEF. Example: DEF 100 with a param of 30 becomes 70.
			tgDef -= tgDef * ( attackerEffParam1 * 0.01F );
		}
		else if( attackerEffType == EnumDefine.AttackerEffType.AddDmgToDebuffEnemy )
		{
			if( tg.GetDebuffCount() > 0 )
			{
				// The param is added straight to the motion multiplier, so it scales the whole hit
				// after variance.
				motionRate += attackerEffParam1;
			}
		}

		// Example: attack 200 against DEF 100 gives (200 - 50) / 2 = 75.
		m_DMG = ( atAtt - ( tgDef / 2.0F ) ) / 2.0F;

		if( m_DMG < 1.0F )
		{
			// The pet path floors at 1 before variance, while CalcDmg floors its base at 0.
			m_DMG = 1.0F;
		}

		// 데미지 변동률 적용. 변동률을 0부터 100 까지로 정의해두었으므로 100을 나누어 주도록 한다.
		GlobalRefData dmgR = FileManager.findGlobalRefFromId( "DMGR" );
		// Float Random.Range can return either bound. With example bounds of -10 and 10, a hit of
		// 75 lands anywhere from 67.5 to 82.5.
		float addDmgR = UnityEngine.Random.Range (dmgR.Min, dmgR.Max) / 100.0F;
		m_DMG += ( m_DMG * addDmgR );

		// 모션율 적용.
		m_DMG *= motionRate;
		// The pet's ADMG stat is added flat after the motion rate, so motion does not scale it.
		m_DMG += atAdmg;
		
		//데미지 확정.
		m_ADMG_Normal = m_DMG;
		// Moves the total into the attribute slot and empties the main slot.
		m_DMG = 0F;
	}

	/// <summary>
	/// Calcs the dmg.
	/// 공통으로 쓰이는 Dmg 계산.
	/// </summary>
	/// <param name="at">가하는 Chracter.</param>
	/// <param name="tg">상대방 Character.</param>
	/// <param name="forceDmgAttT">강제로 Attribut 변경.</param>
	/// <param name="attackerType">가하는 사람 Type.</param>
	public static void CalcDmg( _BaseCharacter at, _BaseCharacter tg, 
	                           float motionRate = 1.0F,
	                           EnumDefine.DmgAttT forceDmgAttT = EnumDefine.DmgAttT.None, 
	                           float forceAttTDmgUPRate = 0.0F,
	                           EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.MonSkill
	                           )
	{
		// Each call starts with lazy Init and Clear. The steps below run in a fixed order, and
		// most of them read values that earlier steps left in the static fields.
		if( m_bInit == false )
		{
			Init();
			m_bInit = true;
		}

		Clear();

		// -----------------------------------------------------------------------
		// 다른 전투용 정보들 순서대로...

		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();


		// -----------------------------------------------------------------------
		// 상대방 속성.
		EnumDefine.DmgAttT tgAttT = tg.GetDefAttributT();

		// -----------------------------------------------------------------------
		// 회피 체크. (회피를 넘으면 회피 처리한다..)

		float tgDODGR = tg.GetStatusOption( EnumDefine.OptT.DOGR );
		float atHITR = at.GetStatusOption( EnumDefine.OptT.HITR );

		// 적 회피 - 내 명중 = 현재 내 명중율
		float dogrValue = tgDODGR - atHITR;
		float prob = UnityEngine.Random.Range( 0.0F, 100.0F );

		// dogrValue is the target's DOGR minus the attacker's HITR. Example: 30 - 10 = 20, so a
		// roll below 20 in [0, 100] ends the hit, about a 20 percent chance. A zero or negative
		// gap never evades at this check.
		if( dogrValue > 0 )
		{
			if( prob < dogrValue )
			{
				// DOG (Success)
				m_IsDOG = true;
				// The early return leaves every other output at its Clear value, so callers must
				// check IsDOG before using the damage getters.
				return;
			}
		}

		// Hero targets get a second, independent evade roll. The CR_DOG_UP passive's accumulated
		// value is the chance out of 100.
		if( tg.GetObjType() == EnumDefine.ObjType.HERO )
		{
			_BaseHero tgHero = (_BaseHero)tg;

			if( tgHero != null )
			{
				float addEvadeRate = tgHero.GetItemPassiveAccumRefValue1( CR_DOG_UP );
				float evadeRateProb = UnityEngine.Random.Range( 0.0F, 100.0F );

				if( evadeRateProb <= addEvadeRate )
				{
					m_IsDOG = true;
					return;
				}
			}
		}

		// JCR on the attacker forces a critical and skips the roll.
		if( at.HasBuff( EnumDefine.BuffT.JCR ) )
		{
			m_IsCR = true;
		}
		else
		{

			// Base chance comes from the Max of CABVP_WR, CABVP_AC or CABVP_WZ for heroes of those
			// jobs, 0 for other hero jobs, and the Max of CDP for non-heroes. The Min of the CABVP
			// entries is reused later as the critical damage base.
			float crBasicValueInJob = 0;

			if( at.GetObjType() == EnumDefine.ObjType.HERO )
			{
				_BaseHero atHero = (_BaseHero)at;

				if( atHero != null )
				{
					if( atHero.GetJobT() == EnumDefine.JobT.WR )
					{
						crBasicValueInJob = FileManager.findGlobalRefFromId( "CABVP_WR" ).Max;
					}
					else if( atHero.GetJobT() == EnumDefine.JobT.AC )
					{
						crBasicValueInJob = FileManager.findGlobalRefFromId( "CABVP_AC" ).Max;
					}
					else if( atHero.GetJobT() == EnumDefine.JobT.WZ )
					{
						crBasicValueInJob = FileManager.findGlobalRefFromId( "CABVP_WZ" ).Max;
					}
				}
			}
			else
			{
				crBasicValueInJob = FileManager.findGlobalRefFromId( "CDP" ).Max;
			}

			// Example: base 5, plus attacker CR 20, minus target CRR 10 gives 15, so a roll below
			// 15 in [0, 100] is a critical. A sum of 0 or less never crits.
			float atCR = crBasicValueInJob + at.GetStatusOption( EnumDefine.OptT.CR ) - tg.GetStatusOption( EnumDefine.OptT.CRR );

			float crValue = atCR;
			float crProb = UnityEngine.Random.Range( 0.0F, 100.0F );

			if( crValue > 0 )
			{
				if( crProb < crValue )
				{
					// CR (Success)
					m_IsCR = true;
				}
			}
		}

		// CRIR on the target turns a critical into an avoided hit. The return skips all damage,
		// just as an evade does.
		if( m_IsCR == true )
		{
			if( tg.HasBuff( EnumDefine.BuffT.CRIR) )
			{
				m_IsCR = false;
				m_IsDOG = true; //치명타 방지시 회피로 체크함. 
				return;
			}
		}

		// -----------------------------------------------------------------------

		int atGrowth = at.GetGrowth( EnumDefine.GrowthT.Min );
		// The attacker's growth level drives both the PvP stat-rate lookup and the per-level
		// minimum damage. The target's growth level is used only for the PvP lookup.
		int tgGrowth = tg.GetGrowth( EnumDefine.GrowthT.Min );

	
		float atAtt = at.GetStatusBase( EnumDefine.BaseStatT.ATT );
		float tgDef = tg.GetStatusBase( EnumDefine.BaseStatT.DEF );


		// Stats are scaled by the growth row only when the global switch is on and the mode is one
		// of the four PvP-style modes. A side that is not a hero keeps its raw stat.
		if( GeneralDefine.m_bApplyATTDEFInPvP )
		{
			if( gameModeT == EnumDefine.GameModeT.PVP_PRIVATE || gameModeT == EnumDefine.GameModeT.PVP_TEAM || gameModeT == EnumDefine.GameModeT.GVG || gameModeT == EnumDefine.GameModeT.GVG_SIEGE )
			{
				// pvp시 ATT, DEF 성장률 보정.
				if( at.GetObjType() == EnumDefine.ObjType.HERO )
				{
				    ChExpData chExpAt = FileManager.findChExpFromId( atGrowth );
				
					if( chExpAt != null )
					{
						// If no row exists for the growth level, ATT stays unscaled.
						atAtt = atAtt * chExpAt.ATTRateInPvP;
					}
				}

				if( tg.GetObjType() == EnumDefine.ObjType.HERO )
				{
				    ChExpData chExpTg = FileManager.findChExpFromId( tgGrowth );
				
					if( chExpTg != null )
					{
						tgDef = tgDef * chExpTg.DEFRateInPvP;
					}
				}
			}
		}

		// -----------------------------------------------------------------------

		// 기본 데미지 계산.
		m_DMG = ( atAtt - (tgDef/2.0F) ) / 2.0F;

		// Negative base damage becomes 0, and the minimum-damage step right after still lifts it.
		// Example: 200 ATT against 100 DEF gives 75, and with basic 5, per-level 2 and growth 10
		// it becomes 75 + 5 + 18 = 98.
		if( m_DMG < 0.0F )
		{
			m_DMG = 0.0F;
		}


		// 최소 데미지를 적용.
		m_DMG = m_DMG + m_ApplyMinDmgBasic + ( ( atGrowth - 1 ) * m_ApplyMinDmgLv );

		// 1. 치명타 발동대미지 (치명타 대미지 -  목표 치명타 면역)(%)
		if( m_IsCR == true )
		{
			// The bonus base is the Min of CABVP_* by job for heroes, and the Max of CABV for
			// non-heroes.
			float crBasicValueInJob = 0;

			if( at.GetObjType() == EnumDefine.ObjType.HERO )
			{
				_BaseHero atHero = (_BaseHero)at;

				if( atHero != null )
				{
					if( atHero.GetJobT() == EnumDefine.JobT.WR )
					{
						crBasicValueInJob = FileManager.findGlobalRefFromId( "CABVP_WR" ).Min;
					}
					else if( atHero.GetJobT() == EnumDefine.JobT.AC )
					{
						crBasicValueInJob = FileManager.findGlobalRefFromId( "CABVP_AC" ).Min;
					}
					else if( atHero.GetJobT() == EnumDefine.JobT.WZ )
					{
						crBasicValueInJob = FileManager.findGlobalRefFromId( "CABVP_WZ" ).Min;
					}
				}
			}
			else
			{
				crBasicValueInJob = FileManager.findGlobalRefFromId( "CABV" ).Max;
			}

			// The fraction is (base + attacker CDR - target CDRR) / 100. Example: 30 + 20 - 0 = 50
			// turns 98 into 147. A negative sum shrinks the hit instead.
			float atCDR = ( crBasicValueInJob + at.GetStatusOption( EnumDefine.OptT.CDR ) - tg.GetStatusOption( EnumDefine.OptT.CDRR ) ) / 100.0F;

            m_DMG = m_DMG + ( m_DMG * atCDR );

		}

		// -----------------------------------------------------------------------

		// 추가 데미지 감소율.
		float tgDRR = 0;

		// Totem attacks also subtract the target's TT_DRR on top of the general DRR.
		if( attackerType == EnumDefine.AttackerType.TotemAttack )
		{
			tgDRR += tg.GetStatusOption( EnumDefine.OptT.TT_DRR );
		}

		tgDRR += tg.GetStatusOption( EnumDefine.OptT.DRR );

		EnumDefine.MonGrade monGrade = EnumDefine.MonGrade.None;

		if( tg.GetObjType() == EnumDefine.ObjType.MON )
		{
			_BaseMonster tgMon = (_BaseMonster)tg;

			if( tgMon != null )
			{
				monGrade = tgMon.GetGrade();

				// Against elite monsters, the attacker's EL_DRR offsets the target's reduction. It
				// can push tgDRR below 0, which raises damage.
				if( monGrade == EnumDefine.MonGrade.ELITE )
				{
					// 정예몬스터 사냥 보정율은 상대가 정예몬일때만 처리.
					tgDRR -= at.GetStatusOption( EnumDefine.OptT.EL_DRR );
				}
			}
			else
			{
				SDebug.Log( "Error TG ObjType : " + tg.GetObjType() );
			}
		}

		// Example: tgDRR 20 cuts 147 by 29.4 to 117.6. A value of 100 or more brings damage to 0
		// or below, which the floors further down catch.
		m_DMG -= m_DMG * ( tgDRR / 100.0F );

		// -----------------------------------------------------------------------

		// 데미지 변동률 적용. 변동률을 0부터 100 까지로 정의해두었으므로 100을 나누어 주도록 한다.
		GlobalRefData dmgR = FileManager.findGlobalRefFromId( "DMGR" );
		float addDmgR = UnityEngine.Random.Range( dmgR.Min, dmgR.Max ) / 100.0F;
		// Variance multiplies everything so far. The item-passive flat bonus and the motion rate
		// come after it, so the motion rate also scales that bonus.
		m_DMG += ( m_DMG * addDmgR );

		// -----------------------------------------------------------------------

		// 패시브 스킬인 아이템에 의한 추가 데미지 계산.
		ProcItemPassiveOnCalDmg_0( at, tg, attackerType );

		// 모션율 적용.
		m_DMG *= motionRate;

		// PvP가 DPS가 아닌 HP로 변경됨으로 인해 추가된 계산식.
		if( gameModeT == EnumDefine.GameModeT.PVP_PRIVATE )
		{
			// PVP_PRIVATE and GVG_SIEGE use the Min of PVPDMGDEC, and PVP_TEAM and GVG use its
			// Max. Any other mode leaves damage unscaled.
			m_DMG *= m_DecaseHPInPvpPrivate;
		}
		else if( gameModeT == EnumDefine.GameModeT.PVP_TEAM )
		{
			m_DMG *= m_DecaseHPInPvpTeam;
		}
		else if ( gameModeT == EnumDefine.GameModeT.GVG )
		{
			m_DMG *= m_DecaseHPInPvpTeam;
		}
		else if( gameModeT == EnumDefine.GameModeT.GVG_SIEGE)
		{
			m_DMG *= m_DecaseHPInPvpPrivate;
		}

		// -----------------------------------------------------------------------

		// DmgAtt 처리.
		if( attackerType == EnumDefine.AttackerType.HeroSkill )
		{
			// Hero skills always take the forced attribute. None is mapped to Min so the switches
			// and the (int) array index below get a value they handle.
			m_DmgAttT = forceDmgAttT;

			if( m_DmgAttT == EnumDefine.DmgAttT.None )
			{
				m_DmgAttT = EnumDefine.DmgAttT.Min; // None이면 오류를 일으키므로 다른 Type으로 변경.
			}
		}
		else
		{
			if( forceDmgAttT == EnumDefine.DmgAttT.None )
			{
				// Other attackers use their own attribute unless a non-None one is forced.
				m_DmgAttT = at.GetAttAttributT();
			}
			else
			{
				m_DmgAttT = forceDmgAttT;
			}
		}

		float upDmgAttBaseRate = 0.0f;
		float downDmgAttBaseRate = 0.0f;

		// Reads the attacker's up rate and the target's down rate for the chosen attribute, both
		// in percent. Any attribute outside these five cases leaves both at 0.
		switch( m_DmgAttT )
		{
			case EnumDefine.DmgAttT.Min:
				upDmgAttBaseRate = at.GetStatusOption( EnumDefine.OptT.ND_UPR );
				downDmgAttBaseRate = tg.GetStatusOption( EnumDefine.OptT.ND_DOWNR );
				break;
			case EnumDefine.DmgAttT.PS:
				upDmgAttBaseRate = at.GetStatusOption( EnumDefine.OptT.PD_UPR );
				downDmgAttBaseRate = tg.GetStatusOption( EnumDefine.OptT.PD_DOWNR );
				break;
			case EnumDefine.DmgAttT.IC:
				upDmgAttBaseRate = at.GetStatusOption( EnumDefine.OptT.ID_UPR );
				downDmgAttBaseRate = tg.GetStatusOption( EnumDefine.OptT.ID_DOWNR );
				break;
			case EnumDefine.DmgAttT.FR:
				upDmgAttBaseRate = at.GetStatusOption( EnumDefine.OptT.FD_UPR );
				downDmgAttBaseRate = tg.GetStatusOption( EnumDefine.OptT.FD_DOWNR );
				break;
			case EnumDefine.DmgAttT.TD:
				upDmgAttBaseRate = at.GetStatusOption( EnumDefine.OptT.TD_UPR );
				downDmgAttBaseRate = tg.GetStatusOption( EnumDefine.OptT.TD_DOWNR );
				break;
		}


		// Added after the switch, so the forced rate applies to whichever attribute was chosen.
		upDmgAttBaseRate += forceAttTDmgUPRate;	// 강제로 올릴 DmgUPRate.

		//  방어적 방사선. 
		if( tg.HasBuff( EnumDefine.BuffT.ALL_DMG_DWN ) == true )
		{
			// The buff value is a percent, so a value of 30 removes 30 percent of m_DMG.
			float getBuffValue = tg.GetBuffValue( EnumDefine.BuffT.ALL_DMG_DWN ) * 0.01F;
			m_DMG -= m_DMG * getBuffValue;
		}

		// Damage 보정전 Debuff 적용 체크.
		// 데미지 1 미만 이면 1로 적용.
		if( m_DMG < 1.0F )
		{
			// This floor runs before the attribute split, so m_DMGAtt below starts from at least 1
			// times its rate.
			m_DMG = 1.0F;
		}

		// debuff 적용 체크를 위한 Debuff 적용율.
		// Debuff 적용율을 설정.
		float debuffRate = 0.0F;
		GlobalRefData debuffAddRefData = null;

		// A single roll is shared by every branch of the switch.
		float prob1 = UnityEngine.Random.Range( 0.0F, 100.0F );

		// 설정한 attackerType으로 debuff 적용 체크.
		switch( attackerType )
		{
			case EnumDefine.AttackerType.HeroSkill:
				// Hero skills always apply their debuff, with no roll.
				m_IsApplyDebuff = true;
				break;

			case EnumDefine.AttackerType.HeroAttack:
				// HeroAttack chance comes from AEPHERO01 (Min for PS, Max for IC) or AEPHERO02
				// (Min for FR, Max for TD). The Min attribute leaves debuffRate at 0, and prob1 <
				// 0 can never hold, so it never applies a debuff.
				if( m_DmgAttT == EnumDefine.DmgAttT.PS )
				{
					debuffAddRefData = FileManager.findGlobalRefFromId( "AEPHERO01" );
					debuffRate = debuffAddRefData.Min;
				}
				else if( m_DmgAttT == EnumDefine.DmgAttT.IC )
				{
					debuffAddRefData = FileManager.findGlobalRefFromId( "AEPHERO01" );
					debuffRate = debuffAddRefData.Max;
				}
				else if( m_DmgAttT == EnumDefine.DmgAttT.FR )
				{
					debuffAddRefData = FileManager.findGlobalRefFromId( "AEPHERO02" );
					debuffRate = debuffAddRefData.Min;
				}
				else if( m_DmgAttT == EnumDefine.DmgAttT.TD )
				{
					debuffAddRefData = FileManager.findGlobalRefFromId( "AEPHERO02" );
					debuffRate = debuffAddRefData.Max;
				}

				// Example: a debuffRate of 15 applies the debuff when the roll falls in [0, 15).
				if( prob1 < debuffRate )
				{
					m_IsApplyDebuff = true;
				}
				break;

			// Monster skills and totems share one mapping onto the Min and Max of AEPMON01 and
			// AEPMON02.
			case EnumDefine.AttackerType.MonSkill:
			case EnumDefine.AttackerType.TotemAttack:
				if( m_DmgAttT == EnumDefine.DmgAttT.PS )
				{
					debuffAddRefData = FileManager.findGlobalRefFromId( "AEPMON01" );
					debuffRate = debuffAddRefData.Min;
				}
				else if( m_DmgAttT == EnumDefine.DmgAttT.IC )
				{
					debuffAddRefData = FileManager.findGlobalRefFromId( "AEPMON01" );
					debuffRate = debuffAddRefData.Max;
				}
				else if( m_DmgAttT == EnumDefine.DmgAttT.FR )
				{
					debuffAddRefData = FileManager.findGlobalRefFromId( "AEPMON02" );
					debuffRate = debuffAddRefData.Min;
				}
				else if( m_DmgAttT == EnumDefine.DmgAttT.TD )
				{
					debuffAddRefData = FileManager.findGlobalRefFromId( "AEPMON02" );
					debuffRate = debuffAddRefData.Max;
				}

				if( prob1 < debuffRate )
				{
					m_IsApplyDebuff = true;
				}
				break;
			default:
				SDebug.Log( "Error : Check AttackerType" );
				break;
		}

		// Damage_Attribut 보정.
		float dmgAttB = 0;

		// Base attribute fraction: AED03 Min for the Min attribute, AED01 Min or Max for PS or IC,
		// and AED02 Min or Max for FR or TD, each divided by 100.
		switch( m_DmgAttT )
		{
			case EnumDefine.DmgAttT.Min:
				debuffAddRefData = FileManager.findGlobalRefFromId( "AED03" );
				dmgAttB = debuffAddRefData.Min / 100.0F;
				break;
			case EnumDefine.DmgAttT.PS:
				debuffAddRefData = FileManager.findGlobalRefFromId( "AED01" );
				dmgAttB = debuffAddRefData.Min / 100.0F;
				break;
			case EnumDefine.DmgAttT.IC:
				debuffAddRefData = FileManager.findGlobalRefFromId( "AED01" );
				dmgAttB = debuffAddRefData.Max / 100.0F;
				break;
			case EnumDefine.DmgAttT.FR:
				debuffAddRefData = FileManager.findGlobalRefFromId( "AED02" );
				dmgAttB = debuffAddRefData.Min / 100.0F;
				break;
			case EnumDefine.DmgAttT.TD:
				debuffAddRefData = FileManager.findGlobalRefFromId( "AED02" );
				dmgAttB = debuffAddRefData.Max / 100.0F;
				break;
		}


		// Example: m_DMG 100, dmgAttB 0.3, up rate 10 and down rate 5 give 100 * (0.3 + 0.05) =
		// 35. A large down rate can make this negative, and the floor on m_ADMG_Normal below
		// catches that.
		float m_DMGAtt = m_DMG * ( dmgAttB + ( ( upDmgAttBaseRate - downDmgAttBaseRate ) / 100.0F ) );

		// 데미지 Atribur에 의한 상성 보정.
		EnumDefine.DmgAttResultT dmgAttResultT = GetDmgAttResultT( m_DmgAttT, tgAttT );

		// Affinity scales m_DMG and m_DMGAtt by separate percents. Example: UP rates of 120 and
		// 150 turn 100 into 120 and 35 into 52.5. Any other result value leaves both unchanged.
		if( dmgAttResultT == EnumDefine.DmgAttResultT.UP )
		{
			m_DMG *= m_NormalDmgRate_AttributeUP / 100.0F;
			m_DMGAtt *= m_AttDmgRate_AttributeUP / 100.0F;
		}
		else if( dmgAttResultT == EnumDefine.DmgAttResultT.DOWN )
		{
			m_DMG *= m_NormalDmgRate_AttributeDOWN / 100.0F;
			m_DMGAtt *= m_AttDmgRate_AttributeDOWN / 100.0F;
		}
		else if( dmgAttResultT == EnumDefine.DmgAttResultT.Min )
		{
			m_DMG *= m_NormalDmgRate_AttributeNM / 100.0F;
			m_DMGAtt *= m_AttDmgRate_AttributeNM / 100.0F;
		}

		// Damage 보정 후 Debuff 적용 체크.
		// 데미지 1 미만 이면 1로 적용.
		if( m_DMG < 1.0F )
		{
			// A second floor is needed because a DOWN or neutral rate under 100 can push m_DMG
			// below 1 again.
			m_DMG = 1.0F;
		}

		// Debuff 추가 계산.
		m_ADMG_Normal = m_DMGAtt * ( m_ADMGNormalRate[ (int)m_DmgAttT ] / 100.0F );

		// The rate comes from slot (int)m_DmgAttT. Example: a rate of 80 turns m_DMGAtt 52.5 into
		// 42. Any result under 1, negatives included, becomes 1.
		if( m_ADMG_Normal < 1.0F )
		{
			m_ADMG_Normal = 1.0F;
		}

		if( m_IsApplyDebuff == true )
		{
			// The debuff part applies the parallel rate array to the same m_DMGAtt.
			m_ADMG_Debuff = m_DMGAtt * ( m_ADMGDebuffRate[ (int)m_DmgAttT ] / 100.0F );

			if( m_ADMG_Debuff < 1.0F )
			{
				m_ADMG_Debuff = 1.0F;
			}
		}
		else
		{
			// -1 marks a hit with no debuff. Later passes test > 0, so this marker is neither
			// scaled nor added to reflect totals.
			m_ADMG_Debuff = -1;
		}


		// HPA 추가 계산.
		m_HPA = m_DMG * ( at.GetStatusOption( EnumDefine.OptT.HPA ) / 100.0F );

		// MON Grade가 Stuff이면 Heal 적용 없음.
		if( monGrade == EnumDefine.MonGrade.STUFF )
		{
			// HPA is m_DMG times the attacker's HPA option percent, so 120 with 5 gives 6.
			// monGrade is set only for monster targets, so only a STUFF monster target clears it.
			m_HPA = 0;
		}

		// 몬스터 패시브 처리.
		if( m_DMG > 0 || m_ADMG_Normal > 0 || m_ADMG_Debuff > 0 )
		{
			// The > 0 guard is checked again before each pass because a pass can cut all three
			// values to 0. Once everything is gone, the remaining passes are skipped. Monster
			// passives run only for monster attackers.
			if( at.GetObjType() == EnumDefine.ObjType.MON )
			{
				ProcMonPassiveOnCalcDmg_1( at, tg );
			}
		}

		// 패시브 스킬인 아이템에 의한 추가 계산.
		if( m_DMG > 0 || m_ADMG_Normal > 0 || m_ADMG_Debuff > 0 )
		{
			// 공격 Hero 체크.
			if( at.GetObjType() == EnumDefine.ObjType.HERO )
			{
				// Attacker-side item passives run for heroes, then target-side ones. The target
				// pass may zero m_ADMG_Normal or move it into m_TargetAddHp or m_ReflectDMG, which
				// affects what the buff passes see.
				ProcItemPassiveOnCalDmg_1( at, tg );
			}

			// 피격 Hero 체크.
			if( tg.GetObjType() == EnumDefine.ObjType.HERO )
			{
				ProcItemPassiveOnCalDmg_2( tg );
			}
		}

		// Buff Data에 의한 Dmg 변동치 계산.
		// at의 Buff 처리.
		if( m_DMG > 0 || m_ADMG_Normal > 0 || m_ADMG_Debuff > 0 )
		{
			// Job-matched percent cuts from the target's buffs, applied to all three parts.
			ProcBuffOnCalcDmg_1( at, tg );
		}

		// tg의 Buff 처리.
		if( m_DMG > 0 || m_ADMG_Normal > 0 || m_ADMG_Debuff > 0 )
		{
			// Attribute-specific cuts, HP conversion and reflection from the target's buffs.
			ProcBuffOnCalcDmg_2( at, tg );
		}

		// at의 Debuff 처리.
		if( m_DMG > 0 || m_ADMG_Normal > 0 || m_ADMG_Debuff > 0 )
		{
			// The attacker's own NMR debuff reflects a share of the final total, so it must run
			// after every other pass has settled the values.
			ProcDebuffOnCalcDmg_1( at, tg );
		}
	}

	/// <summary>
	/// 속성 상성에 따른 Dmg 보정 Enum 출력.
	/// </summary>
	/// <returns>The dmg att result T.</returns>
	/// <param name="attackerT">속성을 가하는 Attribute Type.</param>
	/// <param name="destT">방어하는 Attribut Type.</param>
	public static EnumDefine.DmgAttResultT GetDmgAttResultT( EnumDefine.DmgAttT attackerT, EnumDefine.DmgAttT destT )
	{
		// Min on either side gives the neutral result. Otherwise the four attributes form a ring,
		// FR > PS > TD > IC > FR. Each beats the next one (UP) and loses to the one before it
		// (DOWN). Every other pair, including the same attribute twice, is neutral, so FR against
		// PS gives UP and PS against FR gives DOWN.
		if( attackerT == EnumDefine.DmgAttT.Min || destT == EnumDefine.DmgAttT.Min )
		{
			return EnumDefine.DmgAttResultT.Min;
		}
		else if( attackerT == EnumDefine.DmgAttT.FR )
		{
			if( destT == EnumDefine.DmgAttT.PS ) return EnumDefine.DmgAttResultT.UP;	// 불 > 풀 = UP.
			if( destT == EnumDefine.DmgAttT.IC ) return EnumDefine.DmgAttResultT.DOWN;	// 불 < 물 = DOWN.
			return EnumDefine.DmgAttResultT.Min;										// 변동 없음 (Normal).
		}
		else if( attackerT == EnumDefine.DmgAttT.PS )
		{
			if( destT == EnumDefine.DmgAttT.TD ) return EnumDefine.DmgAttResultT.UP;	// 풀 > 땅 = UP.
			if( destT == EnumDefine.DmgAttT.FR ) return EnumDefine.DmgAttResultT.DOWN;	// 풀 < 불 = DOWN.
			return EnumDefine.DmgAttResultT.Min;										// 변동 없음 (Normal).
		}
		else if( attackerT == EnumDefine.DmgAttT.TD )
		{
			if( destT == EnumDefine.DmgAttT.IC ) return EnumDefine.DmgAttResultT.UP;	// 땅 > 얼음 = UP.
			if( destT == EnumDefine.DmgAttT.PS ) return EnumDefine.DmgAttResultT.DOWN;	// 땅 < 풀 = DOWN.
			return EnumDefine.DmgAttResultT.Min;										// 변동 없음 (Normal).
		}
		else if( attackerT == EnumDefine.DmgAttT.IC )
		{
			if( destT == EnumDefine.DmgAttT.FR ) return EnumDefine.DmgAttResultT.UP;	// 물 > 불 = UP.
			if( destT == EnumDefine.DmgAttT.TD ) return EnumDefine.DmgAttResultT.DOWN;	// 물 < 땅 = DOWN.
			return EnumDefine.DmgAttResultT.Min;										// 변동 없음 (Normal).
		}

		return EnumDefine.DmgAttResultT.Min; // 이 줄에 도달하면 문제. None.
	}


	/// <summary>
	/// MonPassive 관련 처리 (공격시에만 사용되는 Passive).
	/// </summary>
	/// <param name="at">가하는 Chracter</param>
	/// <param name="tg">방어하는 Chracter.</param>
	private static void ProcMonPassiveOnCalcDmg_1( _BaseCharacter at, _BaseCharacter tg )
	{
		// Adds the percent bonuses from the attacking monster's passives into three accumulators
		// and applies each once at the end. Two matching passives of 10 therefore give +20 percent
		// rather than 1.1 * 1.1.
		_BaseMonster atMon = (_BaseMonster)at;

		if( atMon == null )
		{
			return;
		}

		BaseMonExSkill exSkill = null;

		float dmgParam = 0F;
		float admgNmParam = 0F;
		float admgDebuffParam = 0F; 

		///////////////
		// 몬스터 ExSKill 처리.
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.Min );

		// The Min passive fires when the target carries any debuff. Each DUP_TO_* passive below
		// fires only when the target has its paired debuff, and each adds its Param1 to all three
		// accumulators.
		if( exSkill != null )
		{
			if( tg.GetDebuffCount() > 0 )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_NMR );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.NMR ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}


		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_UDD );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.UDD ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}


		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_GDG );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.GDG ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}
			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_ETR );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.ETR ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_HNG );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.HNG ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_FER );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.FER ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_VAN );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.VAN ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_SLC );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.SLC ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_BOD );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.BOD ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_NMB );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.NMB ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_CS );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.CS ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_BLD );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.BLD ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_SLP );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.SLP ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_STN );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.STN ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_SLW );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.SLW ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_POS );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.POS ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_JOK );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.JOK ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_PS );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.CommonDebuffMin ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_FGT );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.FGT ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_CHM );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.CHM ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_FR );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.FR ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_WEK );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.WEK ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_ALB );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.ALB ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_BOW );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.BOW ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_BOA );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.BOA ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

			
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_SLD );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.SLD ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_ATH );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.ATH ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_MCU );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.MCU ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_CTU );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.CTU ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.DUP_TO_SOD );

		if( exSkill != null )
		{
			if( tg.HasDebuff( EnumDefine.DebuffT.SOD ) == true )
			{
				dmgParam += exSkill.GetParam1();
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}


		// -----------------------------------------------------------------------
		// 체력 낮을 때 적용되는 패시브 처리.
		exSkill = atMon.GetPassiveExSkill( EnumDefine.MonPassiveSkillID.ADMGUP_ON_HPDW );

		// The low-HP passive adds Param1 to the two attribute accumulators only, not to m_DMG. It
		// fires when the monster's remaining HP rate is at or below Param2, so with a Param2 of 30
		// it fires at 30 or less.
		if( exSkill != null )
		{
			float getRemainHpRate = atMon.GetRemainHpRate(); // 현재 HP 퍼센티지.

			if( getRemainHpRate <= exSkill.GetParam2() )
			{
				admgNmParam += exSkill.GetParam1();
				admgDebuffParam += exSkill.GetParam1();
			}
		}

		// -----------------------------------------------------------------------
		// 파라미터 값 적용.
		if( dmgParam > 0 )
		{
			// Only positive sums are applied, so negative parameters can never lower damage here.
			// Example: +20 turns 120 into 144.
			float pluseDmgValue = dmgParam / 100.0F;

			m_DMG = m_DMG + ( m_DMG * pluseDmgValue );
		}

		if( admgNmParam > 0 )
		{
			float pluseAdmgNmValue = admgNmParam / 100.0F;

			m_ADMG_Normal = m_ADMG_Normal + ( m_ADMG_Normal * pluseAdmgNmValue );
		}

		// The > 0 check leaves the -1 no-debuff marker untouched.
		if( admgDebuffParam > 0 && m_ADMG_Debuff > 0 )
		{
			float pluseAdmgDebuffValue = admgDebuffParam / 100.0F;

			m_ADMG_Debuff = m_ADMG_Debuff + ( m_ADMG_Debuff * pluseAdmgDebuffValue );
		}
	}

	/// <summary>
	/// Buff 관련 처리.
	/// </summary>
	/// <param name="at">가하는 Chracter</param>
	/// <param name="tg">방어하는 Chracter.</param>
	private static void ProcBuffOnCalcDmg_1( _BaseCharacter at, _BaseCharacter tg )
	{
		// Applies only to hero attackers. The target's buff that matches the attacker's job
		// (IR_WR, IR_AC or IR_WZ) cuts all three parts by its percent. Heroes of other jobs find
		// no buff.
		if( at.GetObjType() == EnumDefine.ObjType.HERO )
		{
			_BaseHero atHero = (_BaseHero)at;

			if( atHero == null )
			{
				return;
			}

			BaseBuff reduceDmgBuff = null;

			float getReduceDmgBuffValue = 0;

			if( atHero.GetJobT() == EnumDefine.JobT.WR )
			{
				reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.IR_WR );
			}
			else if( atHero.GetJobT() == EnumDefine.JobT.AC )
			{
				reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.IR_AC );
			}
			else if( atHero.GetJobT() == EnumDefine.JobT.WZ )
			{
				reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.IR_WZ );
			}

			if( reduceDmgBuff != null )
			{
				getReduceDmgBuffValue = reduceDmgBuff.GetValue() / 100.0F;

				// Example: a buff value of 25 keeps 75 percent, so 120 becomes 90.
				m_DMG = m_DMG - ( m_DMG * getReduceDmgBuffValue );
				m_ADMG_Normal = m_ADMG_Normal - ( m_ADMG_Normal * getReduceDmgBuffValue );

				if( m_ADMG_Debuff > 0 )
				{
					m_ADMG_Debuff = m_ADMG_Debuff - ( m_ADMG_Debuff * getReduceDmgBuffValue );
				}
			}
		}
	}

	/// <summary>
	/// Buff 관련 처리(추가됨).
	/// </summary>
	/// <param name="at">가하는 Chracter.</param>
	/// <param name="tg">방어하는 Chracter.</param>
	private static void ProcBuffOnCalcDmg_2( _BaseCharacter at, _BaseCharacter tg )
	{
		// Only the block matching m_DmgAttT runs, and it touches only m_ADMG_Normal. Inside it the
		// order is percent cut, then HP conversion, then reflection. Conversion zeroes the part,
		// so the reflect branch's > 0 test lets conversion win when both buffs are present.
		BaseBuff reduceDmgBuff = null;

		if( m_DmgAttT == EnumDefine.DmgAttT.TD )
		{
			// The TD percent cut reads the value of the CommonBuffMin buff. A value of 20 keeps 80
			// percent of m_ADMG_Normal.
			float getReduceDmgBuffValue = tg.GetBuffValue( EnumDefine.BuffT.CommonBuffMin ) / 100.0F;

			m_ADMG_Normal = m_ADMG_Normal - ( m_ADMG_Normal * getReduceDmgBuffValue );

			// Hp치환.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.TIHU );

			if( reduceDmgBuff != null )
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				// Assignment rather than +=, so the converted amount replaces any earlier value in
				// m_TargetAddHp.
				m_TargetAddHp = m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}

			// Reflect 적용.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.TIRD );

			if( reduceDmgBuff != null  && m_ADMG_Normal > 0)
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				// Reflection adds the scaled part to m_ReflectDMG and removes the whole part from
				// the hit, even when the percent is below 100.
				m_ReflectDMG += m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}
		}

		if( m_DmgAttT == EnumDefine.DmgAttT.PS )
		{
			float getReduceDmgBuffValue = tg.GetBuffValue( EnumDefine.BuffT.PDIR ) / 100.0F;

			m_ADMG_Normal = m_ADMG_Normal - ( m_ADMG_Normal * getReduceDmgBuffValue );

			// Hp치환.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.PIHU );

			if( reduceDmgBuff != null )
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				m_TargetAddHp = m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}

			// Reflect 적용.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.PIRD );

			if( reduceDmgBuff != null  && m_ADMG_Normal > 0)
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				m_ReflectDMG += m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}
		}

		if( m_DmgAttT == EnumDefine.DmgAttT.FR )
		{
			float getReduceDmgBuffValue = tg.GetBuffValue( EnumDefine.BuffT.FDIR ) / 100.0F;

			m_ADMG_Normal = m_ADMG_Normal - ( m_ADMG_Normal * getReduceDmgBuffValue );

			// Hp치환.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.FIHU );

			if( reduceDmgBuff != null )
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				m_TargetAddHp = m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}

			// Reflect 적용.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.FIRD );

			if( reduceDmgBuff != null  && m_ADMG_Normal > 0)
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				m_ReflectDMG += m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}
		}

		if( m_DmgAttT == EnumDefine.DmgAttT.IC )
		{
			float getReduceDmgBuffValue = tg.GetBuffValue( EnumDefine.BuffT.IDIR ) / 100.0F;

			m_ADMG_Normal = m_ADMG_Normal - ( m_ADMG_Normal * getReduceDmgBuffValue );

			// Hp치환.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.IIHU );

			if( reduceDmgBuff != null )
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				m_TargetAddHp = m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}

			// Reflect 적용.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.IIRD );

			if( reduceDmgBuff != null  && m_ADMG_Normal > 0)
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				m_ReflectDMG += m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}
		}

		if( m_DmgAttT == EnumDefine.DmgAttT.Min )
		{
			float getReduceDmgBuffValue = tg.GetBuffValue( EnumDefine.BuffT.NDIR ) / 100.0F;

			m_ADMG_Normal = m_ADMG_Normal - ( m_ADMG_Normal * getReduceDmgBuffValue );

			// Hp치환.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.NIHU );

			if( reduceDmgBuff != null )
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				m_TargetAddHp = m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}

			// Reflect 적용.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.NIRD );

			if( reduceDmgBuff != null  && m_ADMG_Normal > 0)
			{
				getReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

				m_ReflectDMG += m_ADMG_Normal * getReduceDmgBuffValue;
				m_ADMG_Normal = 0;
			}

			// 노말일때만 적용.
			reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.NDIV );

			if( reduceDmgBuff != null && m_ADMG_Normal > 0)
			{
				// Applies only to the Min attribute. It is a flat cut after the percent steps,
				// clamped at 0, and only acts when neither conversion nor reflection has already
				// zeroed the part.
				m_ADMG_Normal = m_ADMG_Normal - (float)reduceDmgBuff.GetValue();

				if( m_ADMG_Normal < 0 )
				{
					m_ADMG_Normal = 0;
				}
			}
		}

		// 모든 속성 대미지 경감 버프
		reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.ADIR );

		// ADIR applies to every attribute, after the attribute-specific steps, on whatever part is
		// left.
		if( reduceDmgBuff != null && m_ADMG_Normal > 0)
		{
			float dreReduceDmgBuffValue = ( (float)reduceDmgBuff.GetValue() ) / 100.0F;

			m_ADMG_Normal = m_ADMG_Normal - ( m_ADMG_Normal ) * dreReduceDmgBuffValue;
		}

		// 대미지 반사 버프
		reduceDmgBuff = tg.GetBuff( EnumDefine.BuffT.RD );

		if( reduceDmgBuff != null )
		{
			// Integer Random.Range excludes its upper bound, so this yields 1 to 100. A buff value
			// of 25 reflects on 25 of the 100 outcomes.
			int reflectProb = UnityEngine.Random.Range (1, 101);	//100분율; 1이상, 100이하

			if( reflectProb <= reduceDmgBuff.GetValue() )
			{
				// 최종 대미지 반사!
				float transDmg = m_DMG + m_ADMG_Normal;

				// Unlike the conversion branches, this reflection copies the total into
				// m_ReflectDMG without lowering the hit, so the target still takes the full
				// damage.
				if( m_ADMG_Debuff > 0 )
				{
					transDmg += m_ADMG_Debuff;
				}

				m_ReflectDMG += transDmg;
			}
		}
	}

	/// <summary>
	/// Debuff 관련 처리.
	/// </summary>
	/// <param name="at">가하는 Chracter.</param>
	/// <param name="tg">방어하는 Chracter.</param>
	private static void ProcDebuffOnCalcDmg_1( _BaseCharacter at, _BaseCharacter tg )
	{
		// An NMR debuff on the attacker adds its value, as a percent of the whole hit, to
		// m_ReflectDMG without lowering the hit. Example: a value of 10 on a total of 200 adds 20.
		BaseDebuff debuffReduceValue = null;

		debuffReduceValue = at.GetDebuff( EnumDefine.DebuffT.NMR );

		if( debuffReduceValue != null )
		{
			float transDmg = debuffReduceValue.GetValue() / 100.0F;

			// 최종 대미지 반사!
			float DmgSum  = m_DMG + m_ADMG_Normal;

			if( m_ADMG_Debuff > 0 )
			{
				DmgSum += m_ADMG_Debuff;
			}

			m_ReflectDMG += DmgSum * transDmg;
		}
			
	}

	/// <summary>
	/// 패시브 스킬인 아이템에 의한 추가 데미지 계산.
	/// </summary>
	/// <param name="at">가하는 Chracter.</param>
	/// <param name="tg">방어하는 Chracter.</param>
	private static void ProcItemPassiveOnCalDmg_0( _BaseCharacter at, _BaseCharacter tg, EnumDefine.AttackerType attackerType )
	{
		// Runs only when a hero uses a hero skill, before the motion rate and PvP scaling. The
		// accumulated value 1 is a percent of the target's max HP. The first passive's value 3,
		// cast to DebuffT, names the debuff the target must carry.
		if( attackerType == EnumDefine.AttackerType.HeroSkill )
		{
			if( at.GetObjType() == EnumDefine.ObjType.HERO )
			{
				_BaseHero atHero = (_BaseHero)at;

				if( atHero != null )
				{
					float getValue11 = atHero.GetItemPassiveAccumRefValue1( HERO_SKILL_DMG_UP );

					if( getValue11 > 0 )
					{
						float getValue13 = atHero.GetItemPassiveFirstRefValue3( HERO_SKILL_DMG_UP );

						EnumDefine.DebuffT debuffT = (EnumDefine.DebuffT)(int)getValue13;

						if( tg.HasDebuff( debuffT ) == true )
						{
							float getTgMaxHP = tg.GetStatusBase( EnumDefine.BaseStatT.MHP );

							// Example: max HP 5000 with a value of 2 adds a flat 100.
							float dmgPlus = getTgMaxHP * ( getValue11 * 0.01F );

							m_DMG += dmgPlus;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// BattleHelper내에서 패시브 처리 관련 메세지 처리 (공격시).
	/// </summary>
	/// <param name="at">가하는 Chracter.</param>
	/// <param name="tg">방어하는 Chracter.</param>
	private static void ProcItemPassiveOnCalDmg_1( _BaseCharacter at, _BaseCharacter tg )
	{
		// Adds up the accumulated value of every SKILLDMG_WHEN_ENEMY_DEBUFF_* passive whose debuff
		// the target carries, then raises each positive part by that total percent. Several
		// debuffs stack additively.
		_BaseHero atHero = (_BaseHero)at;

		if( atHero == null )
		{
			return;
		}

		float pluseValue = 0.0F;

		if( tg.HasDebuff( EnumDefine.DebuffT.GDG ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_GDG_ON );
		}

		if( tg.HasDebuff( EnumDefine.DebuffT.ETR ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_ETR_ON );
		}

		if( tg.HasDebuff( EnumDefine.DebuffT.FER ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_FER_ON );
		}

		if( tg.HasDebuff( EnumDefine.DebuffT.BOD ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_BOD_ON );
		}

		if( tg.HasDebuff( EnumDefine.DebuffT.NMB ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_NMB_ON );
		}
			
		if( tg.HasDebuff( EnumDefine.DebuffT.CS ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_CS_ON );
		}
			
		if( tg.HasDebuff( EnumDefine.DebuffT.BLD ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_BLD_ON );
		}
			
		if( tg.HasDebuff( EnumDefine.DebuffT.STN ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_STN_ON );
		}
			
		if( tg.HasDebuff( EnumDefine.DebuffT.ALB ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_ALB_ON );
		}
			
		if( tg.HasDebuff( EnumDefine.DebuffT.SLW ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_SLW_ON );
		}
			
		if( tg.HasDebuff( EnumDefine.DebuffT.CommonDebuffMin ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_PS_ON );
		}
			
		if( tg.HasDebuff( EnumDefine.DebuffT.FR ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_FR_ON );
		}
			
		if( tg.HasDebuff( EnumDefine.DebuffT.NMR ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_NMR_ON );
		}
			
		if( tg.HasDebuff( EnumDefine.DebuffT.SLP ) == true )
		{
			pluseValue += atHero.GetItemPassiveAccumRefValue1( SKILLDMG_WHEN_ENEMY_DEBUFF_SLP_ON );
		}
			
		// Example: two matching debuffs worth 10 and 5 give +15 percent, so 100 becomes 115. The
		// -1 debuff marker fails the > 0 test and stays as it is.
		if( pluseValue > 0.0F )
		{
			if( m_DMG > 0 )
			{
				m_DMG += m_DMG * ( pluseValue * 0.01F );
			}

			if( m_ADMG_Normal > 0 )
			{
				m_ADMG_Normal += m_ADMG_Normal * ( pluseValue * 0.01F );
			}

			if( m_ADMG_Debuff > 0 )
			{
				m_ADMG_Debuff += m_ADMG_Debuff * ( pluseValue * 0.01F );
			}
		}
	}

	/// <summary>
	/// BattleHelper내에서 패시브 처리 관련 메세지 처리 (피격시).
	/// </summary>
	/// <param name="tg">방어하는 Character.</param>
	private static void ProcItemPassiveOnCalDmg_2( _BaseCharacter tg )
	{
		// Target-side hero passives. First comes an independent reflect roll on the whole hit.
		// Then, for the hit's attribute, up to three rolls run in order, and the first success
		// returns, so at most one of them fires.
		_BaseHero tgHero = (_BaseHero)tg;

		if( tgHero == null )
		{
			return;
		}

		float getValue1 = 0.0F;
		int prob1 = 0;

		// TIRD.
		getValue1 = tgHero.GetItemPassiveAccumRefValue1( REFLECT_BY_RANDOM_PROB_OTHERDMG );

		if( getValue1 > 0.0F )
		{
			// Rolls 1 to 100 against value 1. On success, value 2 is the percent of the total hit
			// added to m_ReflectDMG, and the hit itself is left unchanged.
			prob1 = UnityEngine.Random.Range( 1, 101 );

			if( prob1 <= getValue1 )
			{
				getValue1 = tgHero.GetItemPassiveAccumRefValue2( REFLECT_BY_RANDOM_PROB_OTHERDMG );

				float orgDmg = m_DMG + m_ADMG_Normal;

				if( m_ADMG_Debuff > 0 )
				{
					orgDmg += m_ADMG_Debuff;
				}

				m_ReflectDMG += orgDmg  * ( getValue1 * 0.01F );
			}
		}

		/////////
		// 한속성 피격 회피.

		if( m_DmgAttT == EnumDefine.DmgAttT.TD )
		{
			// Each chance is the attribute-specific passive plus the shared ATTR passive. Example:
			// 15 + 10 = 25 succeeds on 25 of the 100 rolls and cancels the attribute part.
			getValue1 = tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_TD_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}

			// Conversion uses the summed value 2 percents. Example: 20 + 10 = 30 turns an
			// attribute part of 40 into 12 target HP, replacing m_TargetAddHp.
			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_TD_DMG_UP ); 
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP ); 

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_TD_DMG_UP );
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP );
			
					m_TargetAddHp = m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // Reflect 처리 안함.
				}
			}

			// Last chance in the sequence: the scaled part goes to m_ReflectDMG and the attribute
			// part is removed from the hit.
			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_TD_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_TD_DMG_UP );
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

					m_ReflectDMG += m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}

		}

		// Same three-step sequence for IC with its own passives. Only one attribute block can
		// match, because m_DmgAttT holds a single value.
		if( m_DmgAttT == EnumDefine.DmgAttT.IC )
		{
			getValue1 = tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_IC_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}

			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_IC_DMG_UP ); 
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP ); 

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_IC_DMG_UP );
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP );

					m_TargetAddHp = m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // Reflect 처리 안함.
				}
			}

			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_IC_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_IC_DMG_UP );
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

					m_ReflectDMG += m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}

		}

		// Same sequence for FR, combined with the shared ATTR passives.
		if( m_DmgAttT == EnumDefine.DmgAttT.FR )
		{
			getValue1 = tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_FR_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}

			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_FR_DMG_UP ); 
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP ); 

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_FR_DMG_UP ); 
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP );

					m_TargetAddHp = m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // Reflect 처리 안함.
				}
			}

			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_FR_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_FR_DMG_UP );
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

					m_ReflectDMG += m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}

		}

		// Same sequence for PS, combined with the shared ATTR passives.
		if( m_DmgAttT == EnumDefine.DmgAttT.PS )
		{
			getValue1 = tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_PS_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}

			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_PS_DMG_UP ); 
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP ); 

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_PS_DMG_UP ); 
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP );

					m_TargetAddHp = m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // Reflect 처리 안함.
				}
			}

			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_PS_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_PS_DMG_UP );
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

					m_ReflectDMG += m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}

		}

		// The Min attribute uses the ND passives, combined with the shared ATTR ones.
		if( m_DmgAttT == EnumDefine.DmgAttT.Min )
		{
			getValue1 = tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_ND_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( REDUCE_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}

			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ND_DMG_UP ); 
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP ); 

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ND_DMG_UP ); 
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_TARGETHP_BY_RANDOM_PROB_ATTR_DMG_UP );

					m_TargetAddHp = m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // Reflect 처리 안함.
				}
			}

			getValue1 = tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ND_DMG_UP );
			getValue1 += tgHero.GetItemPassiveAccumRefValue1( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

			if( getValue1 > 0.0F )
			{
				prob1 = UnityEngine.Random.Range( 1, 101 );

				if( prob1 <= getValue1 )
				{
					getValue1 = tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ND_DMG_UP );
					getValue1 += tgHero.GetItemPassiveAccumRefValue2( ADMG_TO_OTHERDMG_BY_RANDOM_PROB_ATTR_DMG_UP );

					m_ReflectDMG += m_ADMG_Normal * ( getValue1 * 0.01F );
					m_ADMG_Normal = 0;
					return; // HP 추가 처리 안함.
				}
			}
		}
	}
}

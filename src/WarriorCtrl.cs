/*
 * Drives the warrior hero's combat on top of _HeroCtrl. When a skill is used, it reads that
 * skill's parameters and sends a start message through SendObjMsgHelper. Later hit callbacks work
 * out force, damage rate, debuff and stun values and send them as Attacked or Buff messages. Two
 * spin-style states run per-frame handlers that move the hero, broadcast movement and sweep nearby
 * enemies on a timer. Parameters come from item-skill upgrade data when m_CurItemSkillTrigType is
 * ActiveSkillEx, and otherwise from the hero's learned skill level via SkillDefine. Init must run
 * first, because every other method relies on the cached m_Warrior.
 */
using UnityEngine;

public class WarriorCtrl : _HeroCtrl
{
	/// <summary>
	/// Seconds of accumulated frame delta between damage sweeps while spinning. Both spin handlers
	/// share this value.
	/// </summary>
	protected float m_WhirlWindTickTimeMax = 0.3f;
	/// <summary>
	/// Seconds between movement broadcasts to the party while spinning. The local movement message
	/// is still sent every frame.
	/// </summary>
	protected float m_SendWhirlWindMoveTimeMax = 0.3f;

	/// <summary>
	/// The owner script cast to Warrior in Init. Most messages use its name and position.
	/// </summary>
	protected Warrior m_Warrior = null;
	/// <summary>
	/// Starts null. The first spin update fills it from m_HeroAiCtrl, so it is only valid after one
	/// of those handlers has run.
	/// </summary>
	protected WarriorAiCtrl m_WarriorAiCtrl = null;
	/// <summary>
	/// OnUseActiveSkill presets this to the max value. On the first spin frame it then already
	/// reaches the limit, so the party gets a movement message at once, and the timer resets to 0.
	/// </summary>
	protected float m_SendWhirlWindMoveTimer = 0.0f;
	/// <summary>
	/// Latch that stops a second dash attack from firing. ProcessDashAttack sets it, and only
	/// OnAttackHit (an ordinary hit on an enemy) or Init clears it.
	/// </summary>
	protected bool	m_bTrigDashAttack = false;

	//-----------------------------------------------------------
	public WarriorCtrl()
		: base()
	{
	}

	//-----------------------------------------------------------
	public override void Init( int id, string targetName )
	{
		// The base class sets m_OwnerScript and the other shared fields used below, so it must run
		// before the cast.
		base.Init(id, targetName);

		// A direct cast, so an owner script that is not a Warrior throws here rather than leaving
		// m_Warrior null.
		m_Warrior = (Warrior)m_OwnerScript;
		m_bTrigDashAttack = false;
		m_WarriorAiCtrl = null;

		// Binds WhirlWind_Update to state id 39 and ElectricWind_Update to state id 43. Both
		// handlers depend on the timers that OnUseActiveSkill resets.
		RegistStateHandler(39, WhirlWind_Update);
		RegistStateHandler(43, ElectricWind_Update);
	}

	//-----------------------------------------------------------
	protected void CheckWhirlWindAttack(float range)
	{
		// Enemy heroes are only scanned in PvP mode, while monsters are always scanned. Teammates
		// and targets that cannot currently be attacked are skipped.
		if( PlayHelper.IsPvPMode() )
		{
			for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
			{
				_BaseHero target = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
				if (target.GetTeamId() == m_Warrior.GetTeamId()) continue;
				if (!target.IsPossibleAttacked()) continue;
				
				float distance = PlayHelper.GetDistance (m_Warrior.gameObject, target.gameObject);
				// Range is measured to the target's edge rather than its centre. For example, a
				// centre distance of 5.0 minus a body radius of 1.5 gives 3.5, which is within the
				// 4.0 sweep range.
				distance -= target.GetBodyRadius();
				if (distance <= range) {
					// Each target in range is reported both to the Warrior script and to this
					// controller's OnWhirlWindHit. Nothing records earlier hits, so the same
					// target is hit again on every sweep tick while it stays in range.
					m_Warrior.OnWhirlWindHit (target);
					OnWhirlWindHit (target);
				}
			}
		}

		// Monsters are checked regardless of mode, with the same team, attackable and
		// edge-distance rules as heroes.
		for (int i = 0; i < ObjectManager.m_Monsters.Count; ++i)
		{
			_BaseMonster target = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			if (target.GetTeamId() == m_Warrior.GetTeamId()) continue;
			if (!target.IsPossibleAttacked()) continue;
			
			float distance = PlayHelper.GetDistance (m_Hero.gameObject, target.gameObject);
			distance -= target.GetBodyRadius();
			if (distance <= range) {
				m_Warrior.OnWhirlWindHit (target);
				OnWhirlWindHit (target);
			}
		}
	}

	//-----------------------------------------------------------
	protected void CheckElectricWindAttack(float range)
	{
		// Same sweep as CheckWhirlWindAttack, but hits are routed to the electric-wind callbacks.
		if( PlayHelper.IsPvPMode() )
		{
			for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
			{
				_BaseHero target = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
				if (target.GetTeamId() == m_Warrior.GetTeamId()) continue;
				if (!target.IsPossibleAttacked()) continue;
				
				float distance = PlayHelper.GetDistance (m_Warrior.gameObject, target.gameObject);
				distance -= target.GetBodyRadius();
				if (distance <= range) {
					m_Warrior.OnElectricWindHit (target);
					OnElectricWindHit (target);
				}
			}
		}		
		
		// The monster pass runs in every mode.
		for (int i = 0; i < ObjectManager.m_Monsters.Count; ++i)
		{
			_BaseMonster target = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			if (target.GetTeamId() == m_Warrior.GetTeamId()) continue;
			if (!target.IsPossibleAttacked()) continue;
			
			float distance = PlayHelper.GetDistance (m_Hero.gameObject, target.gameObject);
			distance -= target.GetBodyRadius();
			if (distance <= range) {
				m_Warrior.OnElectricWindHit (target);
				OnElectricWindHit (target);
			}
		}
	}
	
	//-----------------------------------------------------------
	public override void OnUseActiveSkill( EnumDefine.SkillID skillId, bool bActiveSkillEx )
	{
		// Runs the base handling first. The branches below then choose parameters per skill and
		// send the matching start message, with the warrior's name as both sender and receiver.
		base.OnUseActiveSkill(skillId, bActiveSkillEx);

		if( skillId == EnumDefine.SkillID.POWER_SLASH )
		{
			// The hero skill effect plays only when this controller is not a spawned team object.
			// The start message is sent either way.
			if( false == IsSpawedTeamObj() )
			{
				FxManager.PlayHeroSkillEff() ;
			}

			SendObjMsgHelper.SendMsg_PowerSlash (m_Warrior.GetName (), m_Warrior.GetName (), GetAttackDir(false), m_Warrior.transform.position);
		}
		else if( skillId == EnumDefine.SkillID.SHOCK_WAVE )
		{
			if( false == IsSpawedTeamObj() )
			{
				FxManager.PlayHeroSkillEff() ;
			}

			SendObjMsgHelper.SendMsg_ShockWave (m_Warrior.GetName (), m_Warrior.GetName (), GetAttackDir(false), m_Warrior.transform.position);
		}
		else if( skillId == EnumDefine.SkillID.FATAL_CIRCLE )
		{
			// Fatal circle plays no skill effect here. Its range comes from item data RefValue5 or
			// from the level's FatalCircleInfo. If either lookup fails, the method logs and
			// returns without sending anything.
			float skillRange = 0.0f ;
			if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
			{
				ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId( m_CurItemSkillId, m_CurItemSkillLv ) ;
				if( null == itemSkillInfo )
				{
					Debug.LogError( "Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId ) ;
					return;
				}
				skillRange = itemSkillInfo.RefValue5 ;
			}
			else
			{
				HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.FATAL_CIRCLE);
				if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }

				SkillDefine.FatalCircleInfo skillDefInfo = (SkillDefine.FatalCircleInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.FATAL_CIRCLE, skillInfo.level);
				if (null == skillDefInfo) { SDebug.Log ("Not Found FATAL_CIRCLE - Level : " + skillInfo.level); return; }

				skillRange = skillDefInfo.GetRange ();
			}

			SendObjMsgHelper.SendMsg_FatalCircle (m_Warrior.GetName (), m_Warrior.GetName (), GetAttackDir(false), m_Warrior.transform.position, skillRange);
		}
		else if( skillId == EnumDefine.SkillID.WHIRL_WIND )
		{
			if( false == IsSpawedTeamObj() )
			{
				FxManager.PlayHeroSkillEff() ;
			}
			
			// The spin duration is read from item RefValue5 or from WhirlWindInfo.GetTime. It is
			// only passed along in the message; nothing in this class counts it down.
			float skillTime = 0.0f ;
			if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
			{
				ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId( m_CurItemSkillId, m_CurItemSkillLv ) ;
				if( null == itemSkillInfo )
				{
					Debug.LogError( "Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId ) ;
					return;
				}
				skillTime = itemSkillInfo.RefValue5 ;
			}
			else
			{
				HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.WHIRL_WIND);
				if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }
				
				SkillDefine.WhirlWindInfo skillDefInfo = (SkillDefine.WhirlWindInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.WHIRL_WIND, skillInfo.level);
				if (null == skillDefInfo) { SDebug.Log ("Not Found WHIRL_WIND - Level : " + skillInfo.level); return; }
				
				skillTime = skillDefInfo.GetTime ();
			}
			
			// Resets both spin timers so the new spin starts clean. The damage timer begins at 0,
			// so the first sweep waits a full tick. The send timer begins at max, so the party
			// update goes out on the first frame.
			m_StateTimer = 0.0f;
			m_SendWhirlWindMoveTimer = m_SendWhirlWindMoveTimeMax;
			
			SendObjMsgHelper.SendMsg_WhirlWind (m_Warrior.GetName (), m_Warrior.GetName (), GetAttackDir(false), m_Warrior.transform.position, skillTime);
		}
		else if( skillId == EnumDefine.SkillID.SHADOW_DANCE )
		{
			if( false == IsSpawedTeamObj() )
			{
				FxManager.PlayHeroSkillEff() ;
			}

			int skillHitCnt = 0 ;
			if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
			{
				// The item-skill version of shadow dance uses a fixed hit count of 5 instead of
				// reading it from data.
				skillHitCnt = 5 ;
			}
			else
			{
				HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.SHADOW_DANCE);
				if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }
				
				SkillDefine.ShadowDanceInfo skillDefInfo = (SkillDefine.ShadowDanceInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.SHADOW_DANCE, skillInfo.level);
				if (null == skillDefInfo) { SDebug.Log ("Not Found SHADOW_DANCE - Level : " + skillInfo.level); return; }
				
				skillHitCnt = skillDefInfo.GetHitCount ();
			}

			SendObjMsgHelper.SendMsg_ShadowDance (m_Warrior.GetName (), m_Warrior.GetName (), GetAttackDir(false), m_Warrior.transform.position, skillHitCnt);
		}
		else if( skillId == EnumDefine.SkillID.CRY_OF_WARRIOR )
		{
			if( false == IsSpawedTeamObj() )
			{
				FxManager.PlayHeroSkillEff() ;
			}
			SendObjMsgHelper.SendMsg_CryOfWarrior (m_Warrior.GetName (), m_Warrior.GetName (), GetAttackDir(false), m_Warrior.transform.position);
		}
		else if( skillId == EnumDefine.SkillID.FREEZE_SLASH )
		{
			if( false == IsSpawedTeamObj() )
			{
				FxManager.PlayHeroSkillEff() ;
			}
			SendObjMsgHelper.SendMsg_FreezeSlash (m_Warrior.GetName (), m_Warrior.GetName (), GetAttackDir(false), m_Warrior.transform.position);
		}
		else if( skillId == EnumDefine.SkillID.ELECTRIC_WIND )
		{
			if( false == IsSpawedTeamObj() )
			{
				FxManager.PlayHeroSkillEff() ;
			}

			// Electric wind has no item-skill path. It always reads the learned skill level and
			// sends that level's duration.
			HeroSkillInfo skillInfo = m_Hero.GetSkillInfo (EnumDefine.SkillID.ELECTRIC_WIND);
			if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }

			SkillDefine.ElectricWindInfo skillDefInfo = (SkillDefine.ElectricWindInfo)SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.ELECTRIC_WIND, skillInfo.level);
			if (null == skillDefInfo) { SDebug.Log ("Not Found ELECTRIC_WIND - Level : " + skillInfo.level); return; }

			// Resets the same shared timers as whirl wind, since ElectricWind_Update uses them
			// too.
			m_StateTimer = 0.0f;
			m_SendWhirlWindMoveTimer = m_SendWhirlWindMoveTimeMax;
			SendObjMsgHelper.SendMsg_ElectricWind (m_Warrior.GetName (), m_Warrior.GetName (), GetAttackDir (false), m_Warrior.transform.position, skillDefInfo.GetTime ());
		}
		return ;
	}

	//--------------------------------------
	public void		OnAttackHit( int attackIdx, _BaseCharacter enemy )
	{
		// Hits on teammates are ignored, and in that case the dash latch stays set.
		if ( m_Warrior.GetTeamId() == enemy.GetTeamId() ) {
			return;
		}

		// A landed ordinary hit re-arms the dash attack for ProcessDashAttack.
		m_bTrigDashAttack = false;

		// These tables are indexed by hero id and combo index, so attackIdx must be within the
		// table's second dimension.
		float verticalForce = HeroDefine.m_AttackForces [m_Warrior.GetId (), attackIdx];
		float motionRate = HeroDefine.m_MotionRates [m_Warrior.GetId (), attackIdx];
		EnumDefine.AttackedEffT effType = HeroDefine.m_AttackedEffTypes [m_Hero.GetId (), attackIdx];

		float stunTime = 0.0f;
		// WR_NA_STUNR is a percent chance. For example, with 25 a roll in [0,100] of 25 or less
		// (about a 25% chance) turns the hit into a one-second stun and replaces the effect type
		// with STN. Values of 100 or more always stun, and 0 or below skip the roll.
		float stunRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_NA_STUNR);
		if (stunRate > 0) {
			float randomValue = Random.Range (0.0f, 100.0f);
			if (randomValue <= stunRate) {
				stunTime = 1.0f;
				effType = EnumDefine.AttackedEffT.STN;
			}
		}

		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior, verticalForce, motionRate, effType, EnumDefine.DmgAttT.None, 0.0f, 0.0f, stunTime, EnumDefine.AttackerType.HeroAttack, EnumDefine.AttackerEffType.Min, 0.0f );
	}

	//--------------------------------------
	public void		OnDashAttackHit( _BaseCharacter enemy )
	{
		// Dash hits use fixed force, motion rate and effect rather than table values. Unlike
		// OnAttackHit, this method neither filters by team nor clears m_bTrigDashAttack.
		float verticalForce = 10.0f;
		float motionRate = 0.3f;
		EnumDefine.AttackedEffT effType = EnumDefine.AttackedEffT.SLD;

		float stunTime = 0.0f;
		// Same percent stun roll as ordinary attacks, using the same option.
		float stunRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_NA_STUNR);
		if (stunRate > 0) {
			float randomValue = Random.Range (0.0f, 100.0f);
			if (randomValue <= stunRate) {
				stunTime = 1.0f;
				effType = EnumDefine.AttackedEffT.STN;
			}
		}
		
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior, verticalForce, motionRate, effType, EnumDefine.DmgAttT.None, 0.0f, 0.0f, stunTime, EnumDefine.AttackerType.HeroAttack, EnumDefine.AttackerEffType.Min, 0.0f );
	}
	
	//-----------------------------------------------------------
	public void		OnPowerSlashHit( _BaseCharacter enemy )
	{
		// The item-skill version takes every value from upgrade data and skips the level, option
		// and weak-point logic below.
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx) {
			OnPowerSlashHitOnItemSkill( enemy );
			return ;
		}

		HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.POWER_SLASH);
		if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }

		SkillDefine.PowerSlashInfo skillDefInfo = (SkillDefine.PowerSlashInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.POWER_SLASH, skillInfo.level);
		if (null == skillDefInfo) { SDebug.Log ("Not Found POWER_SLASH - Level : " + skillInfo.level); return; }

		EnumDefine.DmgAttT skillAttType = skillInfo.dmgAttType;
		float debuffRate = 0.0f;
		float debuffTime = 0.0f;
		// Only a thunder (TD) damage attribute carries a debuff, using the global rate and thunder
		// debuff time. Any other attribute sends a rate and time of 0.
		if (skillAttType == EnumDefine.DmgAttT.TD) 
		{
			debuffRate = GeneralDefine.m_AttTDmgUPRate; 
			debuffTime = GeneralDefine.m_ThunderDebuffTime;
		}

		float damageRate = skillDefInfo.GetDamageRate ();
		// WR_BU_PS is a percent increase on the base rate. For example, 2.0 with 50 becomes 2.0 +
		// 2.0 × 0.5 = 3.0. The weak-point bonus is added afterwards, so the percentage does not
		// scale it.
		float incDamRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_BU_PS);
		if (incDamRate > 0.0f) {
			float tempRate = (incDamRate / 100.0f);
			damageRate += (damageRate * tempRate);
		}
		damageRate += PlayHelper.GetWeakpointDamageRate (enemy, EnumDefine.SkillID.POWER_SLASH);
		
		// Power slash always uses a vertical force of 30 and the SLD effect.
		SendObjMsgHelper.SendMsg_Attacked (enemy, m_Warrior, 30.0f, damageRate, EnumDefine.AttackedEffT.SLD, skillAttType, debuffRate, debuffTime, 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);
	}

	//--------------------------------------
	protected void OnPowerSlashHitOnItemSkill( _BaseCharacter enemy )
	{
		ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId( m_CurItemSkillId, m_CurItemSkillLv ) ;
		if( null == itemSkillInfo )
		{
			Debug.LogError( "Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId ) ;
			return;
		}

		// Upgrade data layout for this skill: RefValue1 is the damage rate, RefValue2 is the
		// debuff type (truncated to int and then cast to the enum), RefValue3 is the debuff rate,
		// and RefValue4 is the debuff time.
		float damageRate = itemSkillInfo.RefValue1 ;
		EnumDefine.DmgAttT debuffType = (EnumDefine.DmgAttT)((int)itemSkillInfo.RefValue2) ;
		float debuffRate = itemSkillInfo.RefValue3 ;
		float debuffTime = itemSkillInfo.RefValue4 ;

		SendObjMsgHelper.SendMsg_Attacked (enemy,m_Warrior,  30.0f, damageRate, EnumDefine.AttackedEffT.SLD, debuffType, debuffRate, debuffTime, 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		// Called after the Attacked message with the same upgrade data, so the target gets both
		// the message's debuff fields and whatever TryDebuffOnItemSkillHit applies.
		TryDebuffOnItemSkillHit( enemy, itemSkillInfo ) ;
    }

	//--------------------------------------
	public void OnShockWaveStart()
	{
		// Applies PlayHelper.DoCriticalStiff to the warrior itself at the start of the shock wave,
		// with 5.0 and 0.8. Fatal circle passes 1.8 as the second value.
		PlayHelper.DoCriticalStiff (m_Warrior, 5.0f, 0.8f);
	}

	//--------------------------------------
	public void		OnShockWaveHit( _BaseCharacter enemy )
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx) {
			OnShockWaveHitOnItemSkill( enemy ) ;
			return ;
		}

		HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.SHOCK_WAVE);
		if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }

		SkillDefine.ShockWaveInfo skillDefInfo = (SkillDefine.ShockWaveInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.SHOCK_WAVE, skillInfo.level);
		if (null == skillDefInfo) { SDebug.Log ("Not Found SHOCK_WAVE - Level : " + skillInfo.level); return; }

		// Same percent boost (WR_BU_SW here), followed by the weak-point bonus, as in
		// OnPowerSlashHit.
		float damageRate = skillDefInfo.GetDamageRate ();
		float incDamRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_BU_SW);
		if (incDamRate > 0.0f) {
			float tempRate = (incDamRate / 100.0f);
			damageRate += (damageRate * tempRate);
		}
		damageRate += PlayHelper.GetWeakpointDamageRate (enemy, EnumDefine.SkillID.SHOCK_WAVE);

		// Unlike power slash, the debuff is not limited to one attribute. The skill's own
		// attribute is sent together with the rate and time from ShockWaveInfo, with force 20 and
		// the DWN effect.
		SendObjMsgHelper.SendMsg_Attacked (enemy, m_Warrior, 20.0f, damageRate, EnumDefine.AttackedEffT.DWN, skillInfo.dmgAttType, skillDefInfo.GetAttTDmgUPRate (), skillDefInfo.GetDebuffTime (), 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);
	}

	//--------------------------------------
	protected void OnShockWaveHitOnItemSkill( _BaseCharacter enemy )
	{
		ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId( m_CurItemSkillId, m_CurItemSkillLv ) ;
		if( null == itemSkillInfo )
		{
			Debug.LogError( "Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId ) ;
			return ;
		}

		// Same RefValue1–4 layout as the power slash item data. The fixed force 20 and the DWN
		// effect match the level-based path.
		float damageRate = itemSkillInfo.RefValue1 ;
		EnumDefine.DmgAttT debuffType = (EnumDefine.DmgAttT)((int)itemSkillInfo.RefValue2) ;
		float debuffRate = itemSkillInfo.RefValue3 ;
		float debuffTime = itemSkillInfo.RefValue4 ;

		SendObjMsgHelper.SendMsg_Attacked (enemy,m_Warrior,  20.0f, damageRate, EnumDefine.AttackedEffT.DWN, debuffType, debuffRate, debuffTime, 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		TryDebuffOnItemSkillHit( enemy, itemSkillInfo ) ;
    }

	//--------------------------------------
	public void OnFatalCircleStart()
	{
		// The same self-stiffen call as shock wave, but with 1.8 as the second value.
		PlayHelper.DoCriticalStiff (m_Warrior, 5.0f, 1.8f);
	}

	//--------------------------------------
	public void		OnFatalCircleHit( _BaseCharacter enemy )
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx) {
			OnFatalCircleHitOnItemSkill( enemy ) ;
			return ;
		}

		HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.FATAL_CIRCLE);
		if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }

		SkillDefine.FatalCircleInfo skillDefInfo = (SkillDefine.FatalCircleInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.FATAL_CIRCLE, skillInfo.level);
		if (null == skillDefInfo) { SDebug.Log ("Not Found FATAL_CIRCLE - Level : " + skillInfo.level); return; }

		EnumDefine.DmgAttT skillAttType = skillInfo.dmgAttType;
		float debuffRate = 0.0f;
		float debuffTime = 0.0f;
		// Only a fire (FR) attribute carries a debuff, using the global rate and the fire debuff
		// time.
		if (skillAttType == EnumDefine.DmgAttT.FR) 
		{
			debuffRate = GeneralDefine.m_AttTDmgUPRate; 
			debuffTime = GeneralDefine.m_FireDebuffTime;
		}

		float damageRate = skillDefInfo.GetDamageRate ();
		float incDamRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_BU_FC);
		if (incDamRate > 0.0f) {
			float tempRate = (incDamRate / 100.0f);
			damageRate += (damageRate * tempRate);
		}
		damageRate += PlayHelper.GetWeakpointDamageRate (enemy, EnumDefine.SkillID.FATAL_CIRCLE);
		
		// Every fatal circle hit uses the STN effect with the level's stun time. That stun time is
		// separate from the percent-rolled stun used by ordinary attacks.
		SendObjMsgHelper.SendMsg_Attacked (enemy, m_Warrior, 30.0f, damageRate, EnumDefine.AttackedEffT.STN, skillAttType, debuffRate, debuffTime, skillDefInfo.GetStunTime (), EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);
	}

	//--------------------------------------
	protected void OnFatalCircleHitOnItemSkill( _BaseCharacter enemy )
	{
		ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId( m_CurItemSkillId, m_CurItemSkillLv ) ;
		if( null == itemSkillInfo )
		{
			Debug.LogError( "Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId ) ;
			return ;
		}

		float damageRate = itemSkillInfo.RefValue1 ;
		EnumDefine.DmgAttT debuffType = (EnumDefine.DmgAttT)((int)itemSkillInfo.RefValue2) ;

		float debuffRate = itemSkillInfo.RefValue3 ;
		float debuffTime = itemSkillInfo.RefValue4 ;
		// Here RefValue6 holds the stun time. RefValue5 of the same record is read as the range in
		// OnUseActiveSkill.
		float stunTime = itemSkillInfo.RefValue6 ;

		SendObjMsgHelper.SendMsg_Attacked (enemy,m_Warrior,  30.0f, damageRate, EnumDefine.AttackedEffT.STN, debuffType, debuffRate, debuffTime,stunTime, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		TryDebuffOnItemSkillHit( enemy, itemSkillInfo ) ;
    }

	//-----------------------------------------------------------
	public void		OnWhirlWindHit( _BaseCharacter enemy )
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx) {
			OnWhirlWindHitOnItemSkill( enemy ) ;
			return ;
		}

		HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.WHIRL_WIND);
		if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }

		SkillDefine.WhirlWindInfo skillDefInfo = (SkillDefine.WhirlWindInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.WHIRL_WIND, skillInfo.level);
		if (null == skillDefInfo) { SDebug.Log ("Not Found WHIRL_WIND - Level : " + skillInfo.level); return; }

		// Same percent boost (WR_BU_WW) and then the weak-point bonus as the other skills. This
		// runs on every sweep tick for each target in range.
		float damageRate = skillDefInfo.GetDamageRate ();
		float incDamRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_BU_WW);
		if (incDamRate > 0.0f) {
			float tempRate = (incDamRate / 100.0f);
			damageRate += (damageRate * tempRate);
		}
		damageRate += PlayHelper.GetWeakpointDamageRate (enemy, EnumDefine.SkillID.WHIRL_WIND);

		// Spin hits send a negative vertical force and no damage attribute or debuff, even if the
		// learned skill has an attribute.
		float verticalForce = -10.0f;
		
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior, verticalForce, damageRate, EnumDefine.AttackedEffT.SLD, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f );
	}

	//--------------------------------------
	protected void OnWhirlWindHitOnItemSkill( _BaseCharacter enemy )
	{
		ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId( m_CurItemSkillId, m_CurItemSkillLv ) ;
		if( null == itemSkillInfo )
		{
			Debug.LogError( "Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId ) ;
			return ;
		}

		// Unlike the level-based path, the item version does pass a debuff from RefValue2–4 on
		// every sweep hit, and then tries the extra item debuff.
		float verticalForce = -10.0f ;
		float damageRate = itemSkillInfo.RefValue1 ;
		EnumDefine.DmgAttT debuffType = (EnumDefine.DmgAttT)((int)itemSkillInfo.RefValue2) ;
		float debuffRate = itemSkillInfo.RefValue3 ;
		float debuffTime = itemSkillInfo.RefValue4 ;
		
		SendObjMsgHelper.SendMsg_Attacked (enemy,m_Warrior,  verticalForce, damageRate, EnumDefine.AttackedEffT.SLD, debuffType, debuffRate, debuffTime, 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		TryDebuffOnItemSkillHit( enemy, itemSkillInfo ) ;
    }

	//-----------------------------------------------------------
	public void		OnShadowDanceHit( int phase, _BaseCharacter enemy )
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx) {
			OnShadowDanceHitOnItemSkill(phase, enemy);
			return;
		}

		HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.SHADOW_DANCE);
		if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }

		SkillDefine.ShadowDanceInfo skillDefInfo = (SkillDefine.ShadowDanceInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.SHADOW_DANCE, skillInfo.level);
		if (null == skillDefInfo) { SDebug.Log ("Not Found SHADOW_DANCE - Level : " + skillInfo.level); return; }

		float verticalForce;
		float damageRate;

		EnumDefine.DmgAttT debuffType = EnumDefine.DmgAttT.None;
		float debuffRate = 0.0f;
		float debuffTime = 0.0f;
		// Only the last animation phase counts as the finishing blow. For example, with four
		// animation names, phases 0–2 are normal hits and phase 3 is the finish. The finish gets
		// force 30, the finish damage rate, the weak-point bonus and, for an ice (IC) attribute,
		// an ice debuff.
		if (phase == HeroDefine.m_ShadowDanceAniNames.Length - 1) {
			verticalForce = 30.0f;
			damageRate = skillDefInfo.GetDamageRateFinish ();

			if (skillInfo.dmgAttType == EnumDefine.DmgAttT.IC) 
			{
				debuffType = skillInfo.dmgAttType;
				debuffRate = GeneralDefine.m_AttTDmgUPRate; 
				debuffTime = GeneralDefine.m_IceDebuffTime;
			}

			float incDamRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_BU_SD);
			if (incDamRate > 0.0f) {
				float tempRate = (incDamRate / 100.0f);
				damageRate += (damageRate * tempRate);
			}
			damageRate += PlayHelper.GetWeakpointDamageRate (enemy, EnumDefine.SkillID.SHADOW_DANCE);

		} else {
			// Normal phases get force -10, the normal rate and the WR_BU_SD percent boost, but no
			// weak-point bonus and no debuff.
			verticalForce = -10.0f;
			damageRate = skillDefInfo.GetDamageRateNormal ();

			float incDamRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_BU_SD);
			if (incDamRate > 0.0f) {
				float tempRate = (incDamRate / 100.0f);
				damageRate += (damageRate * tempRate);
			}
		}
		
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior, verticalForce, damageRate, EnumDefine.AttackedEffT.DWN, debuffType, debuffRate, debuffTime, 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f );
	}

	//--------------------------------------
	protected void OnShadowDanceHitOnItemSkill( int phase, _BaseCharacter enemy )
	{
		ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId( m_CurItemSkillId, m_CurItemSkillLv ) ;
		if( null == itemSkillInfo )
		{
			Debug.LogError( "Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId ) ;
			return ;
		}

		float verticalForce ;
		float damageRate ;

		// For this skill the item data layout shifts: RefValue1 is the normal damage rate,
		// RefValue2 is the finish damage rate, and RefValue3–5 are the debuff type, rate and time.
		// The debuff is sent on every phase.
		EnumDefine.DmgAttT debuffType = (EnumDefine.DmgAttT)((int)itemSkillInfo.RefValue3) ;
		float debuffRate = itemSkillInfo.RefValue4 ;
		float debuffTime = itemSkillInfo.RefValue5 ;

		if (phase == HeroDefine.m_ShadowDanceAniNames.Length - 1) {
			verticalForce = 30.0f;
			damageRate = itemSkillInfo.RefValue2;
		} else {
			verticalForce = -10.0f;
			damageRate = itemSkillInfo.RefValue1;
		}

		SendObjMsgHelper.SendMsg_Attacked (enemy,m_Warrior,  verticalForce, damageRate, EnumDefine.AttackedEffT.DWN, debuffType, debuffRate, debuffTime, 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		// The extra item debuff is attempted only on the finishing phase, matching the phase test
		// above.
		if (phase == HeroDefine.m_ShadowDanceAniNames.Length - 1) 
		{
			TryDebuffOnItemSkillHit (enemy, itemSkillInfo);
		}
    }

	//-----------------------------------------------------------
	public void OnCryOfWarriorHit()
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx) {
			OnCryOfWarriorHitOnItemSkill() ;
			return;
		}

	    HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.CRY_OF_WARRIOR);
		if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }

		SkillDefine.CryOfWarriorInfo skillDefInfo = (SkillDefine.CryOfWarriorInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.CRY_OF_WARRIOR, skillInfo.level);
		if (null == skillDefInfo) { SDebug.Log ("Not Found CRY_OF_WARRIOR - Level : " + skillInfo.level); return; }

		// The buff is identified by the CRY_OF_WARRIOR state id converted to int, and the same id
		// is used for the passive adjustment below.
		int itemSkillId = (int)EnumDefine.STATE_ID.CRY_OF_WARRIOR;

		float buffTime = skillDefInfo.GetBuffTime();
		// WR_BU_CW lengthens the buff time by a percentage. For example, 10 s with 20 becomes 12
		// s, before GetNormalizedBuffTimeFromItemPassive adjusts it further.
		float incDamRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_BU_CW);
		if (incDamRate > 0.0f) {
			float tempRate = (incDamRate / 100.0f);
			buffTime += (buffTime * tempRate);
		}
		buffTime = PlayHelper.GetNormalizedBuffTimeFromItemPassive(m_Warrior, itemSkillId, buffTime);

		// Sends the buff to every living hero in ObjectManager.m_Heros whose team matches the
		// warrior's. No distance check is made. There is no PvP gate either, because only
		// teammates qualify.
		for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
		{
			_BaseHero target = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if (target.GetTeamId() == m_Warrior.GetTeamId())
			{
				if (false == target.IsDead()) {
					SendObjMsgHelper.SendMsg_Buff(target.GetName(), m_Warrior.GetName(), itemSkillId, buffTime, skillDefInfo.GetBuffAddRate(), 0.0f);
				}
			}
		}
	}

	//-----------------------------------------------------------
	protected void OnCryOfWarriorHitOnItemSkill()
	{
		ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId( m_CurItemSkillId, m_CurItemSkillLv ) ;
		if( null == itemSkillInfo )
		{
			Debug.LogError( "Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId ) ;
			return ;
		}
		
        int itemSkillId = (int)EnumDefine.STATE_ID.CRY_OF_WARRIOR;
		// RefValue1 is the buff add rate and RefValue2 is the buff time. The WR_BU_CW percent
		// boost is not applied on this path, only the passive normalisation.
		float buffAddRate = itemSkillInfo.RefValue1 ;
		float buffTime = itemSkillInfo.RefValue2 ;
		buffTime = PlayHelper.GetNormalizedBuffTimeFromItemPassive(m_Warrior, itemSkillId, buffTime);

		for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
		{
			_BaseHero target = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if (target.GetTeamId() == m_Warrior.GetTeamId())
			{
				if (false == target.IsDead()) {
					SendObjMsgHelper.SendMsg_Buff(target.GetName(), m_Warrior.GetName(), itemSkillId, buffTime, buffAddRate, 0.0f);
				}
			}
		}

		// Runs once after all teammates have been messaged, not once per teammate.
		TryBuffOnItemSkillHit ( itemSkillInfo ) ;
	}

	//-----------------------------------------------------------
	public void		OnFreezeSlashHit( _BaseCharacter enemy )
	{
		// Freeze slash has no item-skill path and always uses the learned level's data.
		HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.FREEZE_SLASH);
		if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }
		
		SkillDefine.FreezeSlashInfo skillDefInfo = (SkillDefine.FreezeSlashInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.FREEZE_SLASH, skillInfo.level);
		if (null == skillDefInfo) { SDebug.Log ("Not Found FREEZE_SLASH - Level : " + skillInfo.level); return; }

		EnumDefine.DmgAttT skillAttType = skillInfo.dmgAttType;
		// The debuff is sent on every hit whatever the attribute, using the global rate and the
		// level's debuff time.
		float debuffRate = GeneralDefine.m_AttTDmgUPRate;
		float debuffTime = skillDefInfo.GetDebuffTime ();

		float damageRate = skillDefInfo.GetDamageRate ();
		float incDamRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_BU_FS);
		if (incDamRate > 0.0f) {
			float tempRate = (incDamRate / 100.0f);
			damageRate += (damageRate * tempRate);
		}
		damageRate += PlayHelper.GetWeakpointDamageRate (enemy, EnumDefine.SkillID.FREEZE_SLASH);
		
		SendObjMsgHelper.SendMsg_Attacked (enemy, m_Warrior, 30.0f, damageRate, EnumDefine.AttackedEffT.SLD, skillAttType, debuffRate, debuffTime, 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);
	}

	//-----------------------------------------------------------
	public void OnElectricWindHit(_BaseCharacter enemy)
	{
		HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.ELECTRIC_WIND);
		if (null == skillInfo) { SDebug.Log ("GetSkillInfo Find Error : Not Regist Skill"); return; }

		SkillDefine.ElectricWindInfo skillDefInfo = (SkillDefine.ElectricWindInfo) SkillDefine.FindActiveSkillInfo (EnumDefine.SkillID.ELECTRIC_WIND, skillInfo.level);
		if (null == skillDefInfo) { SDebug.Log ("Not Found ELECTRIC_WIND - Level : " + skillInfo.level); return; }

		float damageRate = skillDefInfo.GetDamageRate ();
		float incDamRate = m_Warrior.GetStatusOption(EnumDefine.OptT.WR_BU_EW);
		if (incDamRate > 0.0f) {
			float tempRate = (incDamRate / 100.0f);
			damageRate += (damageRate * tempRate);
		}
		damageRate += PlayHelper.GetWeakpointDamageRate (enemy, EnumDefine.SkillID.ELECTRIC_WIND);

		// Same negative vertical force as whirl wind. Unlike whirl wind, the skill's attribute and
		// the global debuff rate are sent, but with a debuff time of 0.
		float verticalForce = -10.0f;

		SendObjMsgHelper.SendMsg_Attacked (enemy, m_Warrior, verticalForce, damageRate, EnumDefine.AttackedEffT.SLD, skillInfo.dmgAttType, GeneralDefine.m_AttTDmgUPRate, 0.0f, 0.0f, EnumDefine.AttackerType.HeroSkill, EnumDefine.AttackerEffType.Min, 0.0f);
	}
	
	//-----------------------------------------------------------
	protected bool ProcessDashAttack(float delta)
	{
		// An external lock and the latch both block the dash. Once triggered, the latch stays set
		// until an ordinary attack lands on an enemy.
		if (m_bLockDashAttack) {
			return false;
		}

		if (m_bTrigDashAttack) {
			return false;
		}
		
		// A dash is only considered while attack is held at the first combo step.
		if (m_bHoldAttack && m_CurAttackIdx == 0) 
		{
			GameObject nearEnemy = null;
			float distance = PlayHelper.GetNearEnemyDistance (m_Hero, m_Hero.m_AutoAttackRange, out nearEnemy);
			// Dashes only when the nearest enemy within auto-attack range is more than 3 units
			// away. A negative distance is rejected by the first test. For example, 5.0 starts a
			// dash, while 2.0 leaves it to the normal attack.
			if (distance >= 0 && distance > 3.0f) {
				
				// The target point is the enemy's position flattened to y = 0. The direction is
				// then normalised from the owner's position to that point.
				Vector3 toNearDir = nearEnemy.gameObject.transform.position;
				toNearDir.y = 0.0f;
				
				Vector3 toTargetDir = toNearDir - m_OwnerObj.transform.position;
				toTargetDir.Normalize ();
				
				m_bTrigDashAttack = true;
				SendObjMsgHelper.SendMsg_DashAttack (m_Warrior.GetName (), m_Warrior.GetName (), toTargetDir, m_Warrior.transform.position, toNearDir);
				// Returning true tells the calling update to skip its base logic for this frame.
				return true;
				
			}
		}
		return false;
	}
	
	//-----------------------------------------------------------
	public override void Idle_Update(float delta)
	{
		// A dash that starts preempts the normal idle update for this frame.
		if (ProcessDashAttack (delta)) {
			return;
		}
		
		base.Idle_Update (delta);
	}
	
	//-----------------------------------------------------------
	public override void Move_Update(float delta)
	{
		// Same preemption of the base move update.
		if (ProcessDashAttack (delta)) {
			return;
		}
		
		base.Move_Update (delta);
	}
	
	
	//-----------------------------------------------------------
	public override void MoveTo_Update(float delta)
	{
		// Same preemption of the base move-to update.
		if (ProcessDashAttack (delta)) {
			return;
		}
		
		base.MoveTo_Update (delta);
	}
	
	//-------------------------------------------------------------------------------------------------------
	public void WhirlWind_Update(float delta)
	{
		// The AI controller is only needed below when no joystick direction is available, so the
		// cast is done lazily here.
		if (m_WarriorAiCtrl == null) {
			m_WarriorAiCtrl = (WarriorAiCtrl)m_HeroAiCtrl;
		}
		
		// A rush takes priority. On a frame that sends a rush, there is no spin movement message
		// and no damage tick, and m_StateTimer does not advance.
		if (IsAvailRushDir()) 
		{
			m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
			SendObjMsgHelper.SendMsg_Rush (m_Hero.GetName(), m_Hero.GetName(), GetRushDir(), m_Hero.transform.position);
		}
		else 
		{
			// The movement direction comes from the joystick first, then from an awake AI's
			// whirl-wind direction. Otherwise it stays zero, which still sends a movement message
			// with no input.
			Vector3 data = Vector3.zero;
			if (IsAvailJoyDir ()) {
				data = GetJoyDir ();
			} else if (m_WarriorAiCtrl.IsAwake () && m_WarriorAiCtrl.IsAvailWhirlWindDir ()) {
				data = m_WarriorAiCtrl.GetWhirlWindDir ();
			} 
			
			// The party broadcast is throttled by m_SendWhirlWindMoveTimer, while the local
			// movement message goes out every frame.
			m_SendWhirlWindMoveTimer += delta;
			if (m_SendWhirlWindMoveTimer >= m_SendWhirlWindMoveTimeMax)
			{
				m_SendWhirlWindMoveTimer = 0.0f;
				SendObjMsgHelper.SendMsgToParty_WhirlWindMove(m_Warrior.GetName(), m_Warrior.GetName(), m_Warrior.GetDirection(), m_Warrior.transform.position, data);
			}
			SendObjMsgHelper.SendMsg_WhirlWindMove(m_Warrior.GetName(), m_Warrior.GetName(), m_Warrior.GetDirection(), m_Warrior.transform.position, data);
			
			m_StateTimer += delta;
			// The timer resets to 0 rather than carrying over the excess, so the real interval
			// rounds up to whole frames. For example, frame deltas of 0.25 s tick at 0.5 s, not
			// 0.3 s.
			if (m_StateTimer >= m_WhirlWindTickTimeMax)
			{
				m_StateTimer = 0.0f;
				// Sweeps enemies within 4.0 units of the target's edge.
				CheckWhirlWindAttack(4.0f);
			}
		}
	}
	
	
	//-------------------------------------------------------------------------------------------------------
	public void ElectricWind_Update(float delta)
	{
		// Same lazy AI lookup as WhirlWind_Update.
		if (m_WarriorAiCtrl == null) {
			m_WarriorAiCtrl = (WarriorAiCtrl)m_HeroAiCtrl;
		}
		
		// Same rush priority and frame-skip behaviour as the whirl wind handler.
		if (IsAvailRushDir()) 
		{
			m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
			SendObjMsgHelper.SendMsg_Rush (m_Hero.GetName(), m_Hero.GetName(), GetRushDir(), m_Hero.transform.position);
		}
		else 
		{
			Vector3 data = Vector3.zero;
			if (IsAvailJoyDir ()) {
				data = GetJoyDir ();
			} else if (m_WarriorAiCtrl.IsAwake () && m_WarriorAiCtrl.IsAvailWhirlWindDir ()) {
				data = m_WarriorAiCtrl.GetWhirlWindDir ();
			} 
			
			// Shares m_SendWhirlWindMoveTimer and its max with whirl wind, but sends the
			// electric-wind party and local movement messages.
			m_SendWhirlWindMoveTimer += delta;
			if (m_SendWhirlWindMoveTimer >= m_SendWhirlWindMoveTimeMax)
			{
				m_SendWhirlWindMoveTimer = 0.0f;
				SendObjMsgHelper.SendMsgToParty_ElectricWindMove(m_Warrior.GetName(), m_Warrior.GetName(), m_Warrior.GetDirection(), m_Warrior.transform.position, data);
			}
			SendObjMsgHelper.SendMsg_ElectricWindMove(m_Warrior.GetName(), m_Warrior.GetName(), m_Warrior.GetDirection(), m_Warrior.transform.position, data);
			// Uses the same tick interval and 4.0 range as whirl wind, and calls the electric-wind
			// sweep.
			m_StateTimer += delta;
			if (m_StateTimer >= m_WhirlWindTickTimeMax)
			{
				m_StateTimer = 0.0f;
				CheckElectricWindAttack(4.0f);
			}
		}
	}
}

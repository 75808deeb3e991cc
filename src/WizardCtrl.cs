/*
 * Drives a wizard hero's basic attacks and active skills: it picks an aim direction, announces
 * skill use, and then, from per-skill start, shoot and hit callbacks, creates bullets or sends
 * attack, buff and debuff messages through SendObjMsgHelper. Most skills have two paths: a regular
 * path that reads level-based data from SkillDefine and scales it by a wizard status option, and
 * an item-skill path, taken when the inherited m_CurItemSkillTrigType is ActiveSkillEx, that reads
 * RefValue fields of an ItemSkillUpgradeInfoData found by the inherited item skill id and level.
 * Init must run first, since it sets m_Wizard and fills the meteor angle table that both meteor
 * paths read.
 */
using UnityEngine;

public class WizardCtrl : _HeroCtrl
{
    
	/// <summary>
	/// Owner script cast to Wizard in Init; the callbacks read its name, position and direction, so
	/// it stays null until Init has run.
	/// </summary>
	protected Wizard				m_Wizard;
	/// <summary>
	/// Yaw offsets in degrees around the up axis for spreading meteor drops; the drop loops never
	/// rotate slot 0, so it lands at the centre, while slot 3 (also 0 degrees) lands one offset
	/// radius straight ahead.
	/// </summary>
	protected float[] 				m_MeteoAngles = new float[6];

	public WizardCtrl() : base() {}

    public override void Init(int id, string targetName)
    {
        // Base runs first so m_OwnerScript is set before the cast; a non-null owner that is not a
        // Wizard makes the cast throw InvalidCastException.
        base.Init(id, targetName);

		m_Wizard = (Wizard)m_OwnerScript;

		m_MeteoAngles[0] = 0.0f;
		// Slots 1 and 2 put drops on opposite sides, perpendicular to the facing; slots 4 and 5
		// put them on the two forward diagonals.
		m_MeteoAngles[1] = -90.0f;
		m_MeteoAngles[2] = 90.0f;
		m_MeteoAngles[3] = 0.0f;
		m_MeteoAngles[4] = 45.0f;
		m_MeteoAngles[5] = -45.0f;
    }

	/// <summary>
	/// Priority order: for skills, a valid joystick direction wins; otherwise the direction to the
	/// nearest enemy within m_AutoAttackRange; otherwise the hero's current facing.
	/// </summary>
	public override Vector3			GetAttackDir(bool bSkill = false)
	{
		if( bSkill && IsAvailJoyDir() )
		{
			return GetJoyDir();
		}

		GameObject		enemyObj = null;
		float			dist = PlayHelper.GetNearEnemyDistance(m_Hero, m_Hero.m_AutoAttackRange, out enemyObj);
		
		// A negative distance is treated as no enemy found, so enemyObj is only read after a
		// non-negative result.
		if( dist >= 0.0f )
		{
			Vector3		dir = enemyObj.gameObject.transform.position - m_OwnerObj.transform.position;
			// Flattening before normalising keeps the aim horizontal: from (0,0,0) to an enemy at
			// (3,2,4) gives (3,0,4), then (0.6,0,0.8).
			dir.y = 0.0f;
			dir.Normalize();
			
			return dir;
		}
		
		return m_Hero.GetDirection();
	}

	/// <summary>
	/// After the base call, each listed skill sends one start message carrying the wizard's name
	/// twice, the skill aim direction and the wizard position; skill ids not listed send nothing
	/// here.
	/// </summary>
	public override void 			OnUseActiveSkill(EnumDefine.SkillID skillId, bool bActiveSkillEx)
	{
		base.OnUseActiveSkill(skillId, bActiveSkillEx);

		// The hero skill effect plays only when IsSpawedTeamObj returns false.
		if( !IsSpawedTeamObj() )
			FxManager.PlayHeroSkillEff();

		if( skillId == EnumDefine.SkillID.ENERGY_BALL )
		{
			SendObjMsgHelper.SendMsg_EnergyBall(m_Wizard.GetName(), m_Wizard.GetName(), GetAttackDir(true), m_Wizard.transform.position);
		}
		else if( skillId == EnumDefine.SkillID.POISON_BALL )
		{
			SendObjMsgHelper.SendMsg_PoisonBall(m_Wizard.GetName(), m_Wizard.GetName(), GetAttackDir(true), m_Wizard.transform.position);
		}
		else if( skillId == EnumDefine.SkillID.METEO )
		{
			SendObjMsgHelper.SendMsg_Meteo(m_Wizard.GetName(), m_Wizard.GetName(), GetAttackDir(true), m_Wizard.transform.position);
		}
		else if( skillId == EnumDefine.SkillID.THUNDER_STORM )
		{
			// Thunder storm and blizzard need one extra value before the message can be sent; if
			// its data lookup fails, the method returns and no start message goes out.
			float				stormRange = 0.0f;

			// Item path: the range comes from RefValue5 of the item upgrade row rather than from
			// the level table.
			if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
			{
				// 아이템 스킬일 경우
				ItemSkillUpgradeInfoData stormItemInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
				if (stormItemInfo == null) 
				{
					Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
					return;
				}
				
				stormRange = stormItemInfo.RefValue5;
			}
			else
			{
				HeroSkillInfo		skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.THUNDER_STORM);
				if( skillInfo == null )
				{
					SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
					return;
				}

				SkillDefine.ThunderStormInfo	tsInfo = (SkillDefine.ThunderStormInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.THUNDER_STORM, skillInfo.level);
				if( tsInfo == null )
				{
					SDebug.Log("Not Found THUNDER_STORM - Level : "+skillInfo.level.ToString());
					return;
				}

				stormRange = tsInfo.GetRange();
			}

			SendObjMsgHelper.SendMsg_ThunderStorm(m_Wizard.GetName(), m_Wizard.GetName(), GetAttackDir(true), m_Wizard.transform.position, stormRange);
		}
		else if( skillId == EnumDefine.SkillID.BLIZZARD )
		{
			// Same two-source pattern as the storm range: RefValue5 on the item path, the level
			// table's distance otherwise.
			float 				distance = 0.0f;
			if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
			{
				// 아이템 스킬일 경우
				ItemSkillUpgradeInfoData blizzardItemInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
				if (blizzardItemInfo == null) 
				{
					Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
					return;
				}

				distance = blizzardItemInfo.RefValue5;
			}
			else
			{
				HeroSkillInfo		skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.BLIZZARD);
				if( skillInfo == null )
				{
					SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
					return;
				}
				
				SkillDefine.BlizzardInfo		blizzInfo = (SkillDefine.BlizzardInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.BLIZZARD, skillInfo.level);
				if( blizzInfo == null )
				{
					SDebug.Log("Not Found BLIZZARD - Level : "+skillInfo.level.ToString());
					return;
				}

				distance = blizzInfo.GetDistance();
			}

			
			SendObjMsgHelper.SendMsg_Blizzard(m_Wizard.GetName(), m_Wizard.GetName(), GetAttackDir(true), m_Wizard.transform.position, distance);
		}
		else if( skillId == EnumDefine.SkillID.HEAL )
		{
			SendObjMsgHelper.SendMsg_Heal(m_Wizard.GetName(), m_Wizard.GetName(), GetAttackDir(true), m_Wizard.transform.position);
		}
		else if( skillId == EnumDefine.SkillID.BLESS_CIRCLE )
		{
			SendObjMsgHelper.SendMsg_BlessCircle(m_Wizard.GetName(), m_Wizard.GetName(), GetAttackDir(true), m_Wizard.transform.position);
		}
		else if( skillId == EnumDefine.SkillID.CURSE )
		{
			SendObjMsgHelper.SendMsg_Curse(m_Wizard.GetName(), m_Wizard.GetName(), GetAttackDir(true), m_Wizard.transform.position);
		}
	}
	
	/// <summary>
	/// Bullet choice is layered: the per-hero table by attack index, then an element table if the
	/// attack attribute is poison, ice, fire or thunder, then the chain roll below, which overrides
	/// both.
	/// </summary>
	public void 					OnAttackShoot(int attackIdx)
	{
		int				bulletId = HeroDefine.m_AttackBulletIds[m_Wizard.GetId(), attackIdx];
		// The motion rate travels in the damage-rate slot of the bullet message.
		float			motionRate = HeroDefine.m_MotionRates[m_Wizard.GetId(), attackIdx];

		EnumDefine.DmgAttT attT = m_Wizard.GetAttAttributT();
		if( attT == EnumDefine.DmgAttT.PS )
		{
			bulletId = HeroDefine.m_PoisonAttackBulletIds[m_Wizard.GetId(), attackIdx];
		}
		else if( attT == EnumDefine.DmgAttT.IC )
		{
			bulletId = HeroDefine.m_IceAttackBulletIds[m_Wizard.GetId(), attackIdx];
		}
		else if( attT == EnumDefine.DmgAttT.FR )
		{
			bulletId = HeroDefine.m_FireAttackBulletIds[m_Wizard.GetId(), attackIdx];
		}
		else if( attT == EnumDefine.DmgAttT.TD )
		{
			bulletId = HeroDefine.m_ThunderAttackBulletIds[m_Wizard.GetId(), attackIdx];
		}

		// 체인라이트닝 체크...
		float			chainLightningRate = m_Wizard.GetStatusOption(EnumDefine.OptT.WZ_NA_4CHAINR);
		// The option value is a percent chance: with 25, a roll in 0..100 at or below 25 succeeds,
		// about one shot in four; 100 or more always succeeds.
		if( chainLightningRate > 0.0f )
		{
			float		randRate = UnityEngine.Random.Range(0.0f, 100.0f);
			if( randRate <= chainLightningRate )
			{
				bulletId = 27;
			}
		}

		// The shot uses the wizard's facing, not GetAttackDir, and passes DmgAttT.None with zero
		// power and debuff time, so any element comes only from the chosen bullet id.
		SendObjMsgHelper.SendMsg_CreateBullet(m_Wizard.GetName(), m_Wizard.GetName(),
		                                      m_Wizard.GetDirection(), m_Wizard.transform.position, bulletId, motionRate, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
		                                      1.0f, EnumDefine.AttackerType.HeroAttack);
	}
	
	public void						OnEnergyBallStart()
	{
		// Poison ball start makes the same call; the meteor and blizzard starts use 1.2 as the
		// last value instead of 0.8.
		PlayHelper.DoCriticalStiff(m_Wizard, 5.0f, 0.8f);
	}
	
	public void						OnEnergyBallShoot()
	{
		// The item branch is checked before the hero skill lookup, so an item energy ball fires
		// even if the hero has no registered energy ball skill.
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
		{
			OnEnergyBallShootOnItemSkill();
			return;
		}

		HeroSkillInfo	skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.ENERGY_BALL);
		if( skillInfo == null )
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}
		
		SkillDefine.EnergyBallInfo		ebInfo = (SkillDefine.EnergyBallInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.ENERGY_BALL, skillInfo.level);
		if( ebInfo == null )
		{
			SDebug.Log("Not Found ENERGYBALL - Level : "+skillInfo.level.ToString());
			return;
		}

		int						bulletId = 19;
		float					range = ebInfo.GetRange();
		// Spawn height scales with range while x and z stay at the wizard: range 10 gives y = 7.
		Vector3					pos = m_Wizard.transform.position; pos.y = range * 0.7f;

		EnumDefine.DmgAttT		attT = skillInfo.dmgAttType;
		float					power = 0.0f;
		float					debuffTime = 0.0f;
		// Only the fire attribute changes the bullet and adds power and debuff time; any other
		// attribute keeps bullet 19 with zero power and debuff time but is still passed on.
		if( attT == EnumDefine.DmgAttT.FR )
		{
			power = GeneralDefine.m_AttTDmgUPRate;
			debuffTime = GeneralDefine.m_FireDebuffTime;
			bulletId = 37;
		}

		float					damageRate = ebInfo.GetDamageRate();

		// 속성공격 강화 옵션 체크...
		float		strengthRate = m_Wizard.GetStatusOption(EnumDefine.OptT.WZ_BU_EB);
		// The option is a percent bonus: damage rate 150 with option 20 becomes 150 + 150 * 0.2 =
		// 180; zero or negative options leave it unchanged.
		if( strengthRate > 0.0f )
		{
			float		rate = strengthRate / 100.0f;
			damageRate += damageRate * rate;
		}

		SendObjMsgHelper.SendMsg_CreateBullet(m_Wizard.GetName(), m_Wizard.GetName(), m_Wizard.GetDirection(),
		                                      pos, bulletId, damageRate, attT, power, debuffTime, 0.0f, 
		                                      range, EnumDefine.AttackerType.HeroSkill);
	}

	/// <summary>
	/// Every value comes from the item row (RefValue1 to RefValue5) and the bullet from
	/// BulletDefine by attribute; no status option is applied here.
	/// </summary>
	protected void					OnEnergyBallShootOnItemSkill()
	{
		ItemSkillUpgradeInfoData itemEBallInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if (itemEBallInfo == null) 
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}

		float					damageRate = itemEBallInfo.RefValue1;
		// The float is truncated to int before the enum cast, so 2.9 becomes 2.
		EnumDefine.DmgAttT		attT = (EnumDefine.DmgAttT)((int)itemEBallInfo.RefValue2);
		float					power = itemEBallInfo.RefValue3;
		float					debuffTime = itemEBallInfo.RefValue4;
		float					range = itemEBallInfo.RefValue5;
		
		Vector3					pos = m_Wizard.transform.position; pos.y = range * 0.7f;

		int						bulletId = BulletDefine.GetWizardBallBulletId(attT);
		
		SendObjMsgHelper.SendMsg_CreateBullet(m_Wizard.GetName(), m_Wizard.GetName(), m_Wizard.GetDirection(),
		                                      pos, bulletId, damageRate, attT, power, debuffTime, 0.0f, 
		                                      range, EnumDefine.AttackerType.HeroSkill);

	}

	public void						OnPoisonBallStart()
	{
		PlayHelper.DoCriticalStiff(m_Wizard, 5.0f, 0.8f);
	}
	
	/// <summary>
	/// Unlike the other skills, poison ball has no item-skill branch and always reads the hero's
	/// own skill data; its debuff time is fixed at 3.0.
	/// </summary>
	public void						OnPoisonBallShoot()
	{
		HeroSkillInfo	skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.POISON_BALL);
		if( skillInfo == null )
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}
		
		SkillDefine.PoisonBallInfo		pbInfo = (SkillDefine.PoisonBallInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.POISON_BALL, skillInfo.level);
		if( pbInfo == null )
		{
			SDebug.Log("Not Found POISONBALL - Level : "+skillInfo.level.ToString());
			return;
		}

		int						bulletId = 20;
		float					range = pbInfo.GetRange();
		Vector3					pos = m_Wizard.transform.position; pos.y = range * 0.7f;

		float		damageRate = pbInfo.GetDamageRate();
		
		// 속성공격 강화 옵션 체크...
		float		strengthRate = m_Wizard.GetStatusOption(EnumDefine.OptT.WZ_BU_PB);
		if( strengthRate > 0.0f )
		{
			float		rate = strengthRate / 100.0f;
			damageRate += damageRate * rate;
		}
		
		SendObjMsgHelper.SendMsg_CreateBullet(m_Wizard.GetName(), m_Wizard.GetName(), m_Wizard.GetDirection(),
		                                      pos, bulletId, damageRate, skillInfo.dmgAttType, GeneralDefine.m_AttTDmgUPRate, 3.0f, 0.0f, 
		                                      range, EnumDefine.AttackerType.HeroSkill);
	}
	
	public void						OnMeteoStart()
	{
		PlayHelper.DoCriticalStiff(m_Wizard, 5.0f, 1.2f);
	}
	
	public void						OnMeteoShoot()
	{
		// Item meteor is handled entirely by OnMeteoShootOnItemSkill before any hero skill lookup.
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
		{
			OnMeteoShootOnItemSkill();
			return;
		}

		HeroSkillInfo	skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.METEO);
		if( skillInfo == null )
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}
		
		SkillDefine.MeteoInfo		meteoInfo = (SkillDefine.MeteoInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.METEO, skillInfo.level);
		if( meteoInfo == null )
		{
			SDebug.Log("Not Found METEO - Level : "+skillInfo.level.ToString());
			return;
		}

		// The weapon is pushed forward along its local z to half the range plus one (range 8 gives
		// z = 5), so its world position becomes the centre of the drop pattern; nothing in this
		// class moves it back afterwards.
		Vector3			weaponPos = m_Wizard.m_Weapon.transform.localPosition;
		weaponPos.z = meteoInfo.GetRange() * 0.5f + 1.0f;
		m_Wizard.m_Weapon.transform.localPosition = weaponPos;

		// Half the range is the offset radius of the side drops around that centre.
		float		range = meteoInfo.GetRange() * 0.5f;
		Vector3		dir = -Vector3.up;
		Vector3		pos = Vector3.zero;
		Vector3		angle = Vector3.zero;
		float		delay = 0.1f;
		int			bulletId = 21;

		float		damageRate = meteoInfo.GetDamageRate();
		
		// 속성공격 강화 옵션 체크...
		float		strengthRate = m_Wizard.GetStatusOption(EnumDefine.OptT.WZ_BU_MT);
		if( strengthRate > 0.0f )
		{
			float		rate = strengthRate / 100.0f;
			damageRate += damageRate * rate;
		}

		int			angleIdx = 0;

		// Each drop starts 10 units up and falls straight down, with delays 0.1, 0.4, 0.7 and so
		// on; with 8 drops the slots go 0 to 5, then wrap to 0 and 1.
		for(int i = 0; i < meteoInfo.GetDropCnt(); i++)
		{
			// On wrap the offset must be cleared, because slot 0 never recomputes it and would
			// otherwise reuse slot 5's offset.
			if( angleIdx >= m_MeteoAngles.Length )
			{
				angle = Vector3.zero;
				angleIdx = 0;
			}

			if( angleIdx > 0 )
			{
				Quaternion		rot = Quaternion.AngleAxis(m_MeteoAngles[angleIdx], Vector3.up);
				// Rotating the facing and scaling by the radius places each side drop exactly
				// range units from the centre.
				angle = rot * m_Wizard.GetDirection();
				angle *= range;
			}

			// The position is rebuilt from the weapon each pass before adding the offset, so
			// offsets never accumulate between drops.
			pos.x = m_Wizard.m_Weapon.transform.position.x;
			pos.y = 10.0f;
			pos.z = m_Wizard.m_Weapon.transform.position.z;
			pos += angle;

			SendObjMsgHelper.SendMsg_CreateBullet(m_Wizard.GetName(), m_Wizard.GetName(), dir,
			                                      pos, bulletId, damageRate, skillInfo.dmgAttType, GeneralDefine.m_AttTDmgUPRate, 
			                                      3.0f, delay, 1.0f, EnumDefine.AttackerType.HeroSkill);
			
			delay += 0.3f;

			angleIdx++;
		}
	}

	/// <summary>
	/// Same drop pattern as the regular meteor, but damage, attribute, power, debuff time, distance
	/// and drop count all come from RefValue1 to RefValue6; a drop count of zero or less fires
	/// nothing, though the weapon is still moved.
	/// </summary>
	protected void					OnMeteoShootOnItemSkill()
	{
		ItemSkillUpgradeInfoData itemMeteoInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if (itemMeteoInfo == null) 
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}

		float					damageRate = itemMeteoInfo.RefValue1;
		EnumDefine.DmgAttT		attT = (EnumDefine.DmgAttT)((int)itemMeteoInfo.RefValue2);
		float					power = itemMeteoInfo.RefValue3;
		float					debuffTime = itemMeteoInfo.RefValue4;
		float					dist = itemMeteoInfo.RefValue5;
		// Truncates toward zero, so 4.7 gives 4 drops.
		int						dropCnt = (int)itemMeteoInfo.RefValue6;
		
		float		range = dist * 0.5f;
		Vector3		dir = -Vector3.up;
		Vector3		pos = Vector3.zero;
		Vector3		angle = Vector3.zero;
		float		delay = 0.1f;

		int			bulletId = BulletDefine.GetWizardMeteoBulletId(attT);
		
		Vector3			weaponPos = m_Wizard.m_Weapon.transform.localPosition;
		weaponPos.z = dist * 0.5f + 1.0f;
		m_Wizard.m_Weapon.transform.localPosition = weaponPos;

		int			angleIdx = 0;
		
		for(int i = 0; i < dropCnt; i++)
		{
			if( angleIdx >= m_MeteoAngles.Length )
			{
				angle = Vector3.zero;
				angleIdx = 0;
			}
			
			if( angleIdx > 0 )
			{
				Quaternion		rot = Quaternion.AngleAxis(m_MeteoAngles[angleIdx], Vector3.up);
				angle = rot * m_Wizard.GetDirection();
				angle *= range;
			}
			
			pos.x = m_Wizard.m_Weapon.transform.position.x;
			pos.y = 10.0f;
			pos.z = m_Wizard.m_Weapon.transform.position.z;
			pos += angle;
			
			SendObjMsgHelper.SendMsg_CreateBullet(m_Wizard.GetName(), m_Wizard.GetName(), dir,
			                                      pos, bulletId, damageRate, attT, power, debuffTime, 
			                                      delay, 1.0f, EnumDefine.AttackerType.HeroSkill);
			
			delay += 0.3f;
			
			angleIdx++;
		}
	}
	
	/// <summary>
	/// Called once per enemy struck; sends one attacked message with the SLD effect, or delegates
	/// to the item version when the item trigger type is active.
	/// </summary>
	public void						OnThunderStormHit(_BaseCharacter enemy)
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
		{
			OnThunderStormHitOnItemSkill(enemy);
			return;
		}

		HeroSkillInfo	skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.THUNDER_STORM);
		if( skillInfo == null )
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}
		
		SkillDefine.ThunderStormInfo		tsInfo = (SkillDefine.ThunderStormInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.THUNDER_STORM, skillInfo.level);
		if( tsInfo == null )
		{
			SDebug.Log("Not Found THUNDER_STORM - Level : "+skillInfo.level.ToString());
			return;
		}

		float			damageRate = tsInfo.GetDamageRate();

		// 속성공격 강화 옵션 체크...
		float		strengthRate = m_Wizard.GetStatusOption(EnumDefine.OptT.WZ_BU_TS);
		if( strengthRate > 0.0f )
		{
			float		rate = strengthRate / 100.0f;
			damageRate += damageRate * rate;
		}

		// 약점 스킬 2 체크...
		damageRate += PlayHelper.GetWeakpointDamageRate(enemy, EnumDefine.SkillID.THUNDER_STORM);

		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Wizard, 30.0f, damageRate, EnumDefine.AttackedEffT.SLD, skillInfo.dmgAttType, GeneralDefine.m_AttTDmgUPRate, 0.0f, 0.0f, EnumDefine.AttackerType.HeroSkill);
	}

	/// <summary>
	/// The item hit uses the row values as they are, with no status option or weakpoint rate, and
	/// tries the item debuff only after the attack message is sent.
	/// </summary>
	protected void					OnThunderStormHitOnItemSkill(_BaseCharacter enemy)
	{
		ItemSkillUpgradeInfoData thunderStormItemInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if (thunderStormItemInfo == null) 
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}

		float					damageRate = thunderStormItemInfo.RefValue1;
		EnumDefine.DmgAttT		attT = (EnumDefine.DmgAttT)((int)thunderStormItemInfo.RefValue2);
		float					power = thunderStormItemInfo.RefValue3;
		float					debuffTime = thunderStormItemInfo.RefValue4;

		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Wizard, 30.0f, damageRate, EnumDefine.AttackedEffT.SLD, attT, power, debuffTime, 0.0f, EnumDefine.AttackerType.HeroSkill);

		TryDebuffOnItemSkillHit(enemy, thunderStormItemInfo);
	}
	
	public void						OnBlizzardStart()
	{
		PlayHelper.DoCriticalStiff(m_Wizard, 5.0f, 1.2f);
	}
	
	/// <summary>
	/// Same shape as the thunder storm hit, but with the DWN effect and the debuff time taken from
	/// the level data.
	/// </summary>
	public void						OnBlizzardHit(_BaseCharacter enemy)
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
		{
			OnBlizzardHitOnItemSkill(enemy);
			return;
		}

		HeroSkillInfo	skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.BLIZZARD);
		if( skillInfo == null )
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}

		SkillDefine.BlizzardInfo		blizzInfo = (SkillDefine.BlizzardInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.BLIZZARD, skillInfo.level);
		if( blizzInfo == null )
		{
			SDebug.Log("Not Found BLIZZARD - Level : "+skillInfo.level.ToString());
			return;
		}


		float			damageRate = blizzInfo.GetDamageRate();

		// 속성공격 강화 옵션 체크...
		float		strengthRate = m_Wizard.GetStatusOption(EnumDefine.OptT.WZ_BU_BZ);
		if( strengthRate > 0.0f )
		{
			float		rate = strengthRate / 100.0f;
			damageRate += damageRate * rate;
		}
		
		// 약점 스킬 2 체크...
		damageRate += PlayHelper.GetWeakpointDamageRate(enemy, EnumDefine.SkillID.BLIZZARD);

		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Wizard, 30.0f, damageRate, EnumDefine.AttackedEffT.DWN, skillInfo.dmgAttType, GeneralDefine.m_AttTDmgUPRate, blizzInfo.GetDebuffTime(), 0.0f, EnumDefine.AttackerType.HeroSkill);
	}

	/// <summary>
	/// Item blizzard hit: row values as they are, then the item debuff attempt on the same enemy.
	/// </summary>
	protected void					OnBlizzardHitOnItemSkill(_BaseCharacter enemy)
	{
		ItemSkillUpgradeInfoData blizzardItemInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if (blizzardItemInfo == null) 
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}

		float					damageRate = blizzardItemInfo.RefValue1;
		EnumDefine.DmgAttT		attT = (EnumDefine.DmgAttT)((int)blizzardItemInfo.RefValue2);
		float					power = blizzardItemInfo.RefValue3;
		float					debuffTime = blizzardItemInfo.RefValue4;
		
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Wizard, 30.0f, damageRate, EnumDefine.AttackedEffT.DWN, attT, power, debuffTime, 0.0f, EnumDefine.AttackerType.HeroSkill);

		TryDebuffOnItemSkillHit(enemy, blizzardItemInfo);
	}

	/// <summary>
	/// Walks every hero, keeping only living members of the wizard's team; each gets either debuff
	/// damage or a heal buff, never both.
	/// </summary>
	public void						OnHealHit()
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
		{
			OnHealHitOnItemSkill();
			return;
		}

		HeroSkillInfo	skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.HEAL);
		if( skillInfo == null )
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}
		
		SkillDefine.HealInfo		healInfo = (SkillDefine.HealInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.HEAL, skillInfo.level);
		if( healInfo == null )
		{
			SDebug.Log("Not Found HEAL - Level : "+skillInfo.level.ToString());
			return;
		}

		int		buffId = 0;
		float		healRate = healInfo.GetAddHpRate();

		// 힐량 강화 옵션 체크...
		float		strengthRate = m_Wizard.GetStatusOption(EnumDefine.OptT.WZ_BU_HL);
		if( strengthRate > 0.0f )
		{
			float		rate = strengthRate / 100.0f;
			healRate += healRate * rate;
		}

		for(int i = 0; i < ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero		heroScript = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if( heroScript.GetTeamId() == m_Wizard.GetTeamId() && heroScript.IsDead() == false )
			{
				// A hero carrying UDD is hit through OnDebuffAttacked instead of healed, with an
				// amount that is a percent of its max HP: MHP 1000 and heal rate 30 give 300.
				if( heroScript.HasDebuff(EnumDefine.DebuffT.UDD) )
				{
					float		amount = heroScript.GetStatusBase(EnumDefine.BaseStatT.MHP) * (healRate * 0.01f);
					OnDebuffAttacked(heroScript, EnumDefine.DebuffT.UDD, amount);
				}
				else
				{	
					// This check reads the caster's debuffs, not the target's: while the wizard
					// has WEK or ATH no hero is buffed, though UDD heroes above are still hit.
					if ( m_Hero.HasDebuff( EnumDefine.DebuffT.WEK ) == false &&
					     m_Hero.HasDebuff( EnumDefine.DebuffT.ATH ) == false  )
					{
						
						SendObjMsgHelper.SendMsg_Buff(heroScript.GetName(), m_Wizard.GetName(), buffId, 0.0f, healRate, 0.0f);
					}

				}
			}
		}
	}
	
	/// <summary>
	/// Heal rate comes straight from RefValue1 with no status option; the item buff attempt runs
	/// once, after the whole hero loop.
	/// </summary>
	protected void					OnHealHitOnItemSkill()
	{
		ItemSkillUpgradeInfoData healItemInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if (healItemInfo == null) 
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}
		
		int		buffId = 0;
		float		healRate = healItemInfo.RefValue1;
		
		for(int i = 0; i < ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero		heroScript = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if( heroScript.GetTeamId() == m_Wizard.GetTeamId() && heroScript.IsDead() == false )
			{
				if( heroScript.HasDebuff(EnumDefine.DebuffT.UDD) )
				{
					float		amount = heroScript.GetStatusBase(EnumDefine.BaseStatT.MHP) * (healRate * 0.01f);
					OnDebuffAttacked(heroScript, EnumDefine.DebuffT.UDD, amount);
				}
				else
				{	
					if ( m_Hero.HasDebuff( EnumDefine.DebuffT.WEK ) == false &&
					     m_Hero.HasDebuff( EnumDefine.DebuffT.ATH ) == false  )
					{		
						SendObjMsgHelper.SendMsg_Buff(heroScript.GetName(), m_Wizard.GetName(), buffId, 0.0f, healRate, 0.0f);
					}
					
				}
			}
		}
		
		TryBuffOnItemSkillHit(healItemInfo);
	}

	public void						OnBlessCircleHit()
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
		{
			OnBlessCircleHitOnItemSkill();
			return;
		}

		HeroSkillInfo	skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.BLESS_CIRCLE);
		if( skillInfo == null )
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}
		
		SkillDefine.BlessCircleInfo		bcInfo = (SkillDefine.BlessCircleInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.BLESS_CIRCLE, skillInfo.level);
		if( bcInfo == null )
		{
			SDebug.Log("Not Found BLESS_CIRCLE - Level : "+skillInfo.level.ToString());
			return;
		}

		// The same id serves as the buff id sent to each hero and as the key for the passive
		// buff-time adjustment.
		int				itemId = 139;
		float				buffTime = bcInfo.GetDebuffTime();

		// 버프 시간 강화 옵션 체크...
		float		strengthRate = m_Wizard.GetStatusOption(EnumDefine.OptT.WZ_BU_BC);
		if( strengthRate > 0.0f )
		{
			float		rate = strengthRate / 100.0f;
			buffTime += buffTime * rate;
		}

		// The status option bonus is applied first and the item passive adjustment second, so the
		// adjustment sees the already extended time.
		buffTime = PlayHelper.GetNormalizedBuffTimeFromItemPassive(m_Wizard, itemId, buffTime);
		for(int i = 0; i < ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero		heroScript = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if( heroScript.GetTeamId() == m_Wizard.GetTeamId() && heroScript.IsDead() == false )
			{
				SendObjMsgHelper.SendMsg_Buff(heroScript.GetName(), m_Wizard.GetName(), itemId, buffTime, bcInfo.GetBuffAddRate(), 0.0f);
			}
		}
	}
	
	/// <summary>
	/// Attack rate and buff time come from RefValue1 and RefValue2; the same passive adjustment and
	/// team loop as the regular path follow, then one item buff attempt.
	/// </summary>
	protected void					OnBlessCircleHitOnItemSkill()
	{
		ItemSkillUpgradeInfoData bcItemInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if (bcItemInfo == null) 
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}
		
		int				itemId = 139;
		float				attackRate = bcItemInfo.RefValue1;
		float				buffTime = bcItemInfo.RefValue2;

		buffTime = PlayHelper.GetNormalizedBuffTimeFromItemPassive(m_Wizard, itemId, buffTime);
		for(int i = 0; i < ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero		heroScript = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if( heroScript.GetTeamId() == m_Wizard.GetTeamId() && heroScript.IsDead() == false )
			{
				SendObjMsgHelper.SendMsg_Buff(heroScript.GetName(), m_Wizard.GetName(), itemId, buffTime, attackRate, 0.0f);
			}
		}
		
		TryBuffOnItemSkillHit(bcItemInfo);
	}
	
	public void						OnCurseHit()
	{
		if( m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx )
		{
			OnCurseHitOnItemSkill();
			return;
		}

		HeroSkillInfo	skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.CURSE);
		if( skillInfo == null )
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}
		
		SkillDefine.CurseInfo		curseInfo = (SkillDefine.CurseInfo)SkillDefine.FindActiveSkillInfo(EnumDefine.SkillID.CURSE, skillInfo.level);
		if( curseInfo == null )
		{
			SDebug.Log("Not Found CURSE - Level : "+skillInfo.level.ToString());
			return;
		}

		int		debuffId = 103;		// 공격력 다운
		float		debuffTime = curseInfo.GetDebuffTime();

		// 약화 디버프 시간 강화 옵션 체크...
		float		strengthRate = m_Wizard.GetStatusOption(EnumDefine.OptT.WZ_BU_CS);
		if( strengthRate > 0.0f )
		{
			float		rate = strengthRate / 100.0f;
			debuffTime += debuffTime * rate;
		}

		// Every monster not of STUFF grade and not on the wizard's team is debuffed; no distance
		// is checked here.
		for(int i = 0; i < ObjectManager.m_Monsters.Count; i++)
		{
			_BaseMonster		monScript = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
		
			if( monScript.GetGrade() == EnumDefine.MonGrade.STUFF )
				continue;

			if( monScript.GetTeamId() == m_Wizard.GetTeamId() )
				continue;
			
			// Whether the target blocks this debuff is sent along with the message rather than
			// used to skip the send.
			SendObjMsgHelper.SendMsg_Debuff(monScript.GetName(), m_Wizard.GetName(), debuffId, debuffTime, curseInfo.GetDebuffDecRate(), 0.0f, monScript.IsBlockDebuff((EnumDefine.DebuffT)debuffId) );
		}
		
		// Only in PvP mode are heroes of other teams debuffed too; unlike the heal loops, this
		// loop does not check whether the hero is dead.
		if(PlayHelper.IsPvPMode())
		{	
			for(int i = 0; i < ObjectManager.m_Heros.Count; i++)
			{
				_BaseHero		targetHero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
						
				if( targetHero.GetTeamId() != m_Wizard.GetTeamId() )
				{
					SendObjMsgHelper.SendMsg_Debuff(targetHero.GetName(), m_Wizard.GetName(), debuffId, debuffTime, curseInfo.GetDebuffDecRate(), 0.0f, targetHero.IsBlockDebuff((EnumDefine.DebuffT)debuffId) );
				}
			}
		}
	}
	
	/// <summary>
	/// The rate and time come from RefValue1 and RefValue2; targets follow the same rules as the
	/// regular curse, and the item debuff attempt runs once after both loops.
	/// </summary>
	protected void					OnCurseHitOnItemSkill()
	{
		ItemSkillUpgradeInfoData curseItemInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if (curseItemInfo == null) 
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}

		int		debuffId = 103;		// 공격력 다운
		float		debuffTimePower = curseItemInfo.RefValue1;
		float		debuffTime = curseItemInfo.RefValue2;
		
		for(int i = 0; i < ObjectManager.m_Monsters.Count; i++)
		{
			_BaseMonster		monScript = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			
			if( monScript.GetGrade() == EnumDefine.MonGrade.STUFF )
				continue;
			
			if( monScript.GetTeamId() == m_Wizard.GetTeamId() )
				continue;
			
			SendObjMsgHelper.SendMsg_Debuff(monScript.GetName(), m_Wizard.GetName(), debuffId, debuffTime, debuffTimePower, 0.0f, monScript.IsBlockDebuff((EnumDefine.DebuffT)debuffId) );
		}
		
		if(PlayHelper.IsPvPMode())
		{	
			for(int i = 0; i < ObjectManager.m_Heros.Count; i++)
			{
				_BaseHero		targetHero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
				
				if( targetHero.GetTeamId() != m_Wizard.GetTeamId() )
				{
					SendObjMsgHelper.SendMsg_Debuff(targetHero.GetName(), m_Wizard.GetName(), debuffId, debuffTime, debuffTimePower, 0.0f, targetHero.IsBlockDebuff((EnumDefine.DebuffT)debuffId) );
				}
			}
		}
		
		TryDebuffOnItemSkillHit(curseItemInfo);
	}
}

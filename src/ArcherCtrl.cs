/*
 * Drives an archer hero's attacks and active skills by turning skill starts and animation-timed
 * callbacks into messages sent through SendObjMsgHelper. Init casts the owner script to Archer and
 * registers update handlers for the two shower skill states. OnUseActiveSkill starts a skill; the
 * later Shoot, Hit and Start callbacks work out damage, element, debuff and buff values and send
 * bullet, attack or buff messages. Six of the eight skills have two data paths chosen by
 * m_CurItemSkillTrigType: ActiveSkillEx reads the item-skill upgrade table by m_CurItemSkillId and
 * m_CurItemSkillLv, and otherwise the hero's skill level selects a record from SkillDefine.
 */
using UnityEngine;

using static EnumDefine;
using static SkillDefine;


public class ArcherCtrl : _HeroCtrl
{
	/// <summary>
	/// Typed view of m_OwnerScript, assigned in Init; it stays null until Init runs, and every
	/// handler below dereferences it.
	/// </summary>
	protected Archer m_Archer;


	public ArcherCtrl() : base()
	{
	}


	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

		// The explicit cast throws InvalidCastException if the owner script is not an Archer.
		m_Archer = (Archer)m_OwnerScript;

		// Maps each shower skill's FSM state to its update handler at the end of this class, which
		// steers or cancels the channel while the state is active.
		RegistStateHandler((int)EnumDefine.FSMState.ArrowShower_Skill, ArrowShower_Update);
		RegistStateHandler((int)EnumDefine.FSMState.HailShower_Skill, HailShower_Update);
	}


	/// <summary>
	/// Aim priority: when bSkill is set and the joystick gives a direction, that direction is used;
	/// otherwise the code aims at the nearest enemy within the auto-attack range, and it falls back
	/// to the hero's facing direction when there is none. Example: hero at (0,0,0) and enemy at
	/// (3,2,4) gives (3,2,4), then (3,0,4) after flattening, then (0.6,0,0.8).
	/// </summary>
	public override Vector3 GetAttackDir(bool bSkill = false)
	{
		if (bSkill == true && IsAvailJoyDir() == true)
		{
			return GetJoyDir();
		}
		else
		{
			GameObject nearObj = null;
			// A negative distance means no enemy was found, so nearObj is only read on the
			// non-negative branch.
			float nearDist = PlayHelper.GetNearEnemyDistance(m_Hero, m_Hero.m_AutoAttackRange, out nearObj);
			
			if (nearDist >= 0)
			{
				Vector3 resultDir = nearObj.gameObject.transform.position - m_OwnerObj.transform.position;
				// Height is removed before normalizing, so the result is a unit vector on the
				// ground plane; an enemy directly above gives a near-zero vector, which Unity's
				// Normalize turns into Vector3.zero.
				resultDir.y = 0.0f;
				resultDir.Normalize();
				
				return resultDir;
			}
			else
			{
				return m_Hero.GetDirection();
			}
		}
	}


	/// <summary>
	/// The base handler runs first, then one branch per skill sends its start message. Each message
	/// carries the archer's name as both receiver and sender, the skill aim from GetAttackDir(true)
	/// and the current position. A failed data lookup returns before any message is sent, but after
	/// the base call and the effect.
	/// </summary>
	public override void OnUseActiveSkill(SkillID skillId, bool bActiveSkillEx)
	{
		base.OnUseActiveSkill(skillId, bActiveSkillEx);
		
		// The hero skill effect is played only when IsSpawedTeamObj returns false.
		if ( !IsSpawedTeamObj() )
		{
			FxManager.PlayHeroSkillEff();
		}	

		if (skillId == SkillID.MULTI_SHOT)
		{	
			SendObjMsgHelper.SendMsg_MultiShot(
				m_Archer.GetName(), 
				m_Archer.GetName(), 
				GetAttackDir(true), 
				m_Archer.transform.position
				);
		}
		else if (skillId == SkillID.ARROW_SHOWER)
		{
			float shootTime = 0.0f;
			
			// In the item-skill case, RefValue5 of the upgrade record becomes the shower duration
			// sent with the message.
			if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
			{
                ItemSkillUpgradeInfoData expedientSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
                if (expedientSkillInfo == null)
                {
                    Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
                    return;
                }

                shootTime = expedientSkillInfo.RefValue5;
			}
			else
			{
				HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.ARROW_SHOWER);
				if (info == null)
				{
					SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
					return;
				}
				
				ArrowShowerInfo arrowShowerInfo = (ArrowShowerInfo)SkillDefine.FindActiveSkillInfo(SkillID.ARROW_SHOWER, info.level);
				if (arrowShowerInfo == null)
				{
					SDebug.Log("Not Found ARROW_SHOWER - Level : " + info.level);
					return;
				}
				
				shootTime = arrowShowerInfo.GetTime();
			}

			// The state timer is reset only after both lookups succeed; the hail shower branch
			// resets it before its lookups instead.
			m_StateTimer = 0.0f;
			
			SendObjMsgHelper.SendMsg_ArrowShower(
				m_Archer.GetName(), 
				m_Archer.GetName(), 
				GetAttackDir(true), 
				m_Archer.transform.position,
				shootTime
				);
		}
		else if (skillId == SkillID.EXIT_SHOT)
		{
			float range = 0.0f;

			if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
			{
				ItemSkillUpgradeInfoData expedientSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
				if (expedientSkillInfo == null)
				{
					Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
					return;
				}
				
				// The same RefValue5 column is read as a range here, while arrow shower reads it
				// as a time.
				range = expedientSkillInfo.RefValue5;
			}
			else
			{
				HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.EXIT_SHOT);
				if (info == null)
				{
					SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
					return;
				}
				
				ExitShotInfo exitShotInfo = (ExitShotInfo)SkillDefine.FindActiveSkillInfo(SkillID.EXIT_SHOT, info.level);
				if (exitShotInfo == null)
				{
					SDebug.Log("Not Found EXIT_SHOT - Level : " + info.level);
					return;
				}
			
				range = exitShotInfo.GetRange();
			}

			SendObjMsgHelper.SendMsg_ExitShot(
				m_Archer.GetName(), 
				m_Archer.GetName(), 
				GetAttackDir(true), 
				m_Archer.transform.position,
				range
				);
		}
		else if (skillId == SkillID.LEOPARD_TECH)
		{
			SendObjMsgHelper.SendMsg_LeopardTech(
				m_Archer.GetName(), 
				m_Archer.GetName(), 
				GetAttackDir(true), 
				m_Archer.transform.position
				);
		}
		else if (skillId == SkillID.PHOENIX_BOMB)
		{
			SendObjMsgHelper.SendMsg_PhoenixBomb(
				m_Archer.GetName(), 
				m_Archer.GetName(), 
				GetAttackDir(true), 
				m_Archer.transform.position
				);
		}
		else if (skillId == SkillID.FLAME_SHOT)
		{
			SendObjMsgHelper.SendMsg_FlameShot(
				m_Archer.GetName(), 
				m_Archer.GetName(), 
				GetAttackDir(true), 
				m_Archer.transform.position
				);
		}
		else if (skillId == SkillID.HAIL_SHOWER)
		{
			// Reset before the lookups, so a missing skill record still clears the timer even
			// though no message is sent.
			m_StateTimer = 0.0f;
			
			HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.HAIL_SHOWER);
			if (info == null)
			{
				SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
				return;
			}
			
			HailShowerInfo hailShowerInfo = (HailShowerInfo)SkillDefine.FindActiveSkillInfo(SkillID.HAIL_SHOWER, info.level);
			if (hailShowerInfo == null)
			{
				SDebug.Log("Not Found HAIL_SHOWER - Level : " + info.level);
				return;
			}
			
			// Hail shower has no item-skill branch and always takes its duration from the hero's
			// skill level.
			SendObjMsgHelper.SendMsg_HailShower(
				m_Archer.GetName(), 
				m_Archer.GetName(), 
				GetAttackDir(true), 
				m_Archer.transform.position,
				hailShowerInfo.GetTime()
				);
		}		
		else if (skillId == SkillID.MEDUSA_BOMB)
		{
			SendObjMsgHelper.SendMsg_MedusaBomb(
				m_Archer.GetName(), 
				m_Archer.GetName(), 
				GetAttackDir(true), 
				m_Archer.transform.position
				);
		}		
	}


	/// <summary>
	/// Picks the bullet table key from the [hero id, attack index] tables, swaps it for an
	/// elemental bullet, may replace it again with a piercing shot, and then sends the bullet
	/// request. The motion rate always comes from the base table whatever the element. An index
	/// outside the table bounds throws IndexOutOfRangeException.
	/// </summary>
	public void OnAttackShoot(int attackIdx)
	{
		int bulletIdTabKey = HeroDefine.m_AttackBulletIds[m_Archer.GetId(), attackIdx];
		float attackMotionRate = HeroDefine.m_MotionRates[m_Archer.GetId(), attackIdx];
		EnumDefine.DmgAttT attackDmgAttType = m_Archer.GetAttAttributT();

		// Poison, ice, fire and thunder attacks take the bullet from that element's table at the
		// same indices; any other attribute keeps the base bullet.
		if (attackDmgAttType == EnumDefine.DmgAttT.PS)
		{
			bulletIdTabKey = HeroDefine.m_PoisonAttackBulletIds[m_Archer.GetId(), attackIdx];
		}
		else if (attackDmgAttType == EnumDefine.DmgAttT.IC)
		{
			bulletIdTabKey = HeroDefine.m_IceAttackBulletIds[m_Archer.GetId(), attackIdx];
		}
		else if (attackDmgAttType == EnumDefine.DmgAttT.FR)
		{
			bulletIdTabKey = HeroDefine.m_FireAttackBulletIds[m_Archer.GetId(), attackIdx];
		}
		else if (attackDmgAttType == EnumDefine.DmgAttT.TD)
		{
			bulletIdTabKey = HeroDefine.m_ThunderAttackBulletIds[m_Archer.GetId(), attackIdx];
		}





		// 관통 발사
		float piercerValue = m_Archer.GetStatusOption(EnumDefine.OptT.AC_NA_PIERCER);
		// The option value works as a percent chance. With a value of 25, the roll lies in [0,100]
		// and the pierce fires when it is 25 or less. A value of 100 or more always fires, and 0
		// or less skips the roll.
		if (piercerValue > 0.0f)
		{
			float piercerTriggerValue = Random.Range(0.0f, 100.0f);
			if (piercerTriggerValue <= piercerValue)
			{
				// This test reads the field m_CurAttackIdx, not the attackIdx parameter; the
				// effect is skipped while that field equals 4, but the bullet is still replaced.
				if(m_CurAttackIdx != 4)
					 FxManager.PlayEff(13, m_Archer.m_ArrowPos.transform.position);

				// The piercing bullet key overwrites any elemental key chosen above, so a pierced
				// shot does not carry the element's bullet.
				bulletIdTabKey = 1;
			}
		}

		// 화살 생성 요청 
		SendObjMsgHelper.SendMsg_CreateBullet(
			m_Archer.GetName(), 
			m_Archer.GetName(), 
			m_Archer.GetDirection(), 
			m_Archer.transform.position,
			bulletIdTabKey,
			attackMotionRate);	
	}


	/// <summary>
	/// The item-skill trigger sends the volley with table values; otherwise the hero's MULTI_SHOT
	/// level supplies the damage rate and arrow count.
	/// </summary>
	public void OnMultiShotShoot()
	{
        if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
        {
            OnMultiShotShootOnItemSkill();
        }
        else
        {
            HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.MULTI_SHOT);
            if (info == null)
            {
                SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
                return;
            }

            MultiShotInfo multiShotInfo = (MultiShotInfo)SkillDefine.FindActiveSkillInfo(SkillID.MULTI_SHOT, info.level);
            if (multiShotInfo == null)
            {
                SDebug.Log("Not Found MULTI_SHOT - Level : " + info.level);
                return;
            }

            int idTabelKey = 1;
            DmgAttT attType = info.dmgAttType;
            float addRate = 0.0f;
            float debuffTime = 0.0f;

            // Only ice gets the shared bonus rate, the ice debuff time and a distinct bullet key.
            // Every other element keeps key 1 and zero bonus and debuff, though attType is still
            // passed on unchanged.
            if (attType == DmgAttT.IC)
            {
                addRate = GeneralDefine.m_AttTDmgUPRate;
                debuffTime = GeneralDefine.m_IceDebuffTime;
                idTabelKey = 36;
            }

            float damageRate = multiShotInfo.GetDamageRate();

            // 아이템 스킬 증폭
            float multiShotUPStatus = m_Archer.GetStatusOption(EnumDefine.OptT.AC_BU_MS);

            // The option is a percent increase. Example: base 1.5 with a status of 20 gives upRate
            // 0.2 and a damage rate of 1.5 + 0.3 = 1.8.
            if (multiShotUPStatus > 0.0f)
            {
                float upRate = multiShotUPStatus / 100.0f;
                damageRate = damageRate + (damageRate * upRate);
            }

            // Each of the three multi-bullet requests in this class passes the same 15.0f; the
            // arrow count here comes from the level record.
            SendObjMsgHelper.SendMsg_CreateBullets(
                m_Archer.GetName(),
                m_Archer.GetName(),
                m_Archer.GetDirection(), 
                m_Archer.transform.position,
                idTabelKey,
                damageRate,
                multiShotInfo.GetArrowCount(),
                15.0f,
                attType,
                addRate,
                debuffTime);
        }
	}

    /// <summary>
    /// Item-skill volley: RefValue1 to RefValue5 are read as damage rate, element, bonus rate,
    /// debuff time and arrow count. No status amplification is applied, and the bullet key is
    /// derived from the element.
    /// </summary>
    protected void OnMultiShotShootOnItemSkill()
    {
        ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
        if (itemSkillInfo == null)
        {
            Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
            return;
        }

        float damageRate = itemSkillInfo.RefValue1;
        // The float is cast to the enum by truncation, so a table value that matches no defined
        // DmgAttT member still yields an enum value.
        DmgAttT attType = (DmgAttT)itemSkillInfo.RefValue2;
        float addRate = itemSkillInfo.RefValue3;
        float debuffTime = itemSkillInfo.RefValue4;
        // The cast truncates toward zero, so 4.9 becomes 4 arrows.
        int arrowNum = (int)itemSkillInfo.RefValue5;
        int idTableKey = BulletDefine.GetArcherPowerBulletId(attType);

        SendObjMsgHelper.SendMsg_CreateBullets(
            m_Archer.GetName(),
            m_Archer.GetName(),
            m_Archer.GetDirection(),
            m_Archer.transform.position,
            idTableKey,
            damageRate,
            arrowNum,
            15.0f,
            attType,
            addRate,
            debuffTime);
    }

	/// <summary>
	/// Called for each enemy the shower hits; the trigger type is checked per hit, so it must still
	/// hold the value set when the skill started.
	/// </summary>
	public void OnArrowShowerHit(_BaseCharacter enemy)
	{
        if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
        {
            OnArrowShowerHitOnItemSkill(enemy);
            return;
        }

        HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.ARROW_SHOWER);
		if (info == null)
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}

		ArrowShowerInfo arrowShowerInfo = (ArrowShowerInfo)SkillDefine.FindActiveSkillInfo(SkillID.ARROW_SHOWER, info.level);
		if (arrowShowerInfo == null)
		{
			SDebug.Log("Not Found ARROW_SHOWER - Level : " + info.level);
			return;
		}
		
		DmgAttT attType = info.dmgAttType;
		float addRate = 0.0f;
		float debuffTime = 0.0f;
		
		// Only poison gets the bonus rate and poison debuff time; other elements send zero for
		// both.
		if (attType == DmgAttT.PS)
		{
			addRate = GeneralDefine.m_AttTDmgUPRate;
			debuffTime = GeneralDefine.m_PoisonDebuffTime;
		}
		
		float damageRate = arrowShowerInfo.GetDamageRate();

		// 아이템 스킬 증폭
		float arrowShowerUPStatus = m_Archer.GetStatusOption(EnumDefine.OptT.AC_BU_AS);

		if (arrowShowerUPStatus > 0.0f)
		{
			float upRate = arrowShowerUPStatus / 100.0f;
			damageRate = damageRate + (damageRate * upRate);
		}

		// The weakpoint bonus is added after amplification, so it is not scaled. Example: base 2.0
		// with a status of 50 gives 3.0, and a weakpoint bonus of 0.5 then gives 3.5.
		damageRate += PlayHelper.GetWeakpointDamageRate(enemy, EnumDefine.SkillID.ARROW_SHOWER);

		// Arrow shower and hail shower hits pass 0.0f as the third argument, while exit shot and
		// the bombs pass 30.0f.
		SendObjMsgHelper.SendMsg_Attacked(
			enemy,
			m_Archer,
			0.0f,
			damageRate,
			EnumDefine.AttackedEffT.STF,
			attType,
			addRate,
			debuffTime);
	}


    /// <summary>
    /// Item-skill hits use the table values directly, with no amplification or weakpoint bonus, and
    /// try the item debuff only after the attack message has been sent.
    /// </summary>
    protected void OnArrowShowerHitOnItemSkill(_BaseCharacter enemy)
    {
        ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
        if (itemSkillInfo == null)
        {
            Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
            return;
        }

        float damageRate = itemSkillInfo.RefValue1;
        DmgAttT attType = (DmgAttT)itemSkillInfo.RefValue2;
        float addRate = itemSkillInfo.RefValue3;
        float debuffTime = itemSkillInfo.RefValue4;

        SendObjMsgHelper.SendMsg_Attacked(
            enemy,
            m_Archer,
            0.0f,
            damageRate,
            EnumDefine.AttackedEffT.STF,
            attType,
            addRate,
            debuffTime);

        TryDebuffOnItemSkillHit(enemy, itemSkillInfo);
    }


	/// <summary>
	/// Same structure as OnArrowShowerHit, but with a slide-type hit effect and 30.0f as the third
	/// argument.
	/// </summary>
	public void OnExitShotHit(_BaseCharacter enemy)
	{
        if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
        {
            OnExitShotHitOnItemSkill(enemy);
            return;
        }

        HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.EXIT_SHOT);
		if (info == null)
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}

		ExitShotInfo exitShotInfo = (ExitShotInfo)SkillDefine.FindActiveSkillInfo(SkillID.EXIT_SHOT, info.level);
		if (exitShotInfo == null)
		{
			SDebug.Log("Not Found EXIT_SHOT - Level : " + info.level);
			return;
		}
		
		DmgAttT attType = info.dmgAttType;
		float addRate = 0.0f;
		float debuffTime = 0.0f;

		// Only thunder gets the bonus rate and thunder debuff time here.
		if (attType == DmgAttT.TD)
		{
			addRate = GeneralDefine.m_AttTDmgUPRate;
			debuffTime = GeneralDefine.m_ThunderDebuffTime;
		}

		float damageRate = exitShotInfo.GetDamageRate();

		// 아이템 스킬 증폭
		float exitShotUPStatus = m_Archer.GetStatusOption(EnumDefine.OptT.AC_BU_ES);
		
		if (exitShotUPStatus > 0.0f)
		{
			float upRate = exitShotUPStatus / 100.0f;
			damageRate = damageRate + (damageRate * upRate);
		}

		damageRate += PlayHelper.GetWeakpointDamageRate(enemy, EnumDefine.SkillID.EXIT_SHOT);

		SendObjMsgHelper.SendMsg_Attacked(
			enemy,
			m_Archer,
			30.0f,
			damageRate,
			EnumDefine.AttackedEffT.SLD,
			attType,
			addRate,
			debuffTime);
	}


    /// <summary>
    /// Item-skill version of the exit shot hit: it sends the same effect and 30.0f with values from
    /// the table, then tries the item debuff.
    /// </summary>
    protected void OnExitShotHitOnItemSkill(_BaseCharacter enemy)
    {
        ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
        if (itemSkillInfo == null)
        {
            Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
            return;
        }

        float damageRate = itemSkillInfo.RefValue1;
        DmgAttT attType = (DmgAttT)itemSkillInfo.RefValue2;
        float addRate = itemSkillInfo.RefValue3;
        float debuffTime = itemSkillInfo.RefValue4;

        SendObjMsgHelper.SendMsg_Attacked(
            enemy,
            m_Archer,
            30.0f,
            damageRate,
            EnumDefine.AttackedEffT.SLD,
            attType,
            addRate,
            debuffTime);

        TryDebuffOnItemSkillHit(enemy, itemSkillInfo);
    }


	/// <summary>
	/// Grants buff 141 to living allies instead of damaging anyone. The duration comes from the
	/// level record, is lengthened by the AC_BU_LT option, and is then adjusted by
	/// GetNormalizedBuffTimeFromItemPassive.
	/// </summary>
	public void OnLeopardTechHit()
	{
        if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
        {
            OnLeopardTechHitOnItemSkill();
            return;
        }

        HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.LEOPARD_TECH);
		if (info == null)
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}

		LeopardTechInfo leopardTechInfo = (LeopardTechInfo)SkillDefine.FindActiveSkillInfo(SkillID.LEOPARD_TECH, info.level);
		if (leopardTechInfo == null)
		{
			SDebug.Log("Not Found LEOPARD_TECH - Level : " + info.level);
			return;
		}
		

		// The same key is passed to the normalizer and to the buff message, and the item-skill
		// path uses it too, so both paths apply one buff entry.
		int bUffIdTableKey = 141;

		float buffTimeSec = leopardTechInfo.GetBuffTime();

		// PersistUPStatus
		float persistUPStatus = m_Archer.GetStatusOption(EnumDefine.OptT.AC_BU_LT);
		
		// Example: a 10-second buff with a status of 30 becomes 13 seconds before normalization.
		if (persistUPStatus > 0.0f)
		{
			float upRate = persistUPStatus / 100.0f;
			buffTimeSec = buffTimeSec + (buffTimeSec * upRate);
		}


        buffTimeSec = PlayHelper.GetNormalizedBuffTimeFromItemPassive(m_Archer, bUffIdTableKey, buffTimeSec);

        // Team membership and death are checked when the hit fires, so allies who die or join
        // between the cast and this callback are judged at this moment.
        for (int i=0; i<ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero heroScript = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			
			if (heroScript.GetTeamId() == m_Archer.GetTeamId() &&
			    !heroScript.IsDead())
			{
				SendObjMsgHelper.SendMsg_Buff(
					heroScript.GetName(), 
					m_Archer.GetName(), 
					bUffIdTableKey,
					buffTimeSec,
					leopardTechInfo.GetBuffAddRate(),
					0.0f);
			}
		}
	}


    /// <summary>
    /// Item-skill path: RefValue1 is sent as the buff's add rate even though the local is called
    /// damageRate, and RefValue2 is the duration. The duration is normalized but not amplified, and
    /// TryBuffOnItemSkillHit runs once after all allies are buffed.
    /// </summary>
    protected void OnLeopardTechHitOnItemSkill()
    {
        ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
        if (itemSkillInfo == null)
        {
            Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
            return;
        }

        int bUffIdTableKey = 141;
        float damageRate = itemSkillInfo.RefValue1;

        float buffTimeSec = itemSkillInfo.RefValue2;
        buffTimeSec = PlayHelper.GetNormalizedBuffTimeFromItemPassive(m_Archer, bUffIdTableKey, buffTimeSec);

        for (int i = 0; i < ObjectManager.m_Heros.Count; i++)
        {
            _BaseHero heroScript = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();

            if (heroScript.GetTeamId() == m_Archer.GetTeamId() &&
                !heroScript.IsDead())
            {
                SendObjMsgHelper.SendMsg_Buff(
                    heroScript.GetName(),
                    m_Archer.GetName(),
                    bUffIdTableKey,
                    buffTimeSec,
                    damageRate,
                    0.0f);
            }
        }

        TryBuffOnItemSkillHit(itemSkillInfo);
    }



    /// <summary>
    /// Applies DoCriticalStiff to the archer itself with the same arguments as OnMedusaBombStart.
    /// </summary>
    public void OnPhoenixBombStart()
	{
		PlayHelper.DoCriticalStiff(m_Archer, 5.0f, 1.5f);
	}


	/// <summary>
	/// Unlike the arrow shots, the bonus rate and debuff time come from the level record, not from
	/// GeneralDefine, and the hit uses the down effect.
	/// </summary>
	public void OnPhoenixBombHit(_BaseCharacter enemy)
	{
        if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
        {
            OnPhoenixBombHitOnItemSkill(enemy);
            return;
        }

        HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.PHOENIX_BOMB);
		if (info == null)
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}

		PhoenixBombInfo phoenixBombInfo = (PhoenixBombInfo)SkillDefine.FindActiveSkillInfo(SkillID.PHOENIX_BOMB, info.level);
		if (phoenixBombInfo == null)
		{
			SDebug.Log("Not Found PHOENIX_BOMB - Level : " + info.level);
			return;
		}

		float damageRate = phoenixBombInfo.GetDamageRate();

		// 아이템 스킬 증폭
		float phoenixbombUPStatus = m_Archer.GetStatusOption(EnumDefine.OptT.AC_BU_PB);

		if (phoenixbombUPStatus > 0.0f)
		{
			float upRate = phoenixbombUPStatus / 100.0f;
			damageRate = damageRate + (damageRate * upRate);
		}


        damageRate += PlayHelper.GetWeakpointDamageRate(enemy, EnumDefine.SkillID.PHOENIX_BOMB);

		SendObjMsgHelper.SendMsg_Attacked(
			enemy,
			m_Archer,
			30.0f,
			damageRate,
			EnumDefine.AttackedEffT.DWN,
			info.dmgAttType,
			phoenixBombInfo.GetAttTDmgUPRate(),
			phoenixBombInfo.GetDebuffTime());
	}

    /// <summary>
    /// Item-skill version of the phoenix hit: table values with the down effect and 30.0f, then the
    /// item debuff attempt.
    /// </summary>
    protected void OnPhoenixBombHitOnItemSkill(_BaseCharacter enemy)
    {
        ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
        if (itemSkillInfo == null)
        {
            Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
            return;
        }

        float damageRate = itemSkillInfo.RefValue1;
        DmgAttT attType = (DmgAttT)itemSkillInfo.RefValue2;
        float addRate = itemSkillInfo.RefValue3;
        float debuffTime = itemSkillInfo.RefValue4;

        SendObjMsgHelper.SendMsg_Attacked(
            enemy,
            m_Archer,
            30.0f,
            damageRate,
            EnumDefine.AttackedEffT.DWN,
            attType,
            addRate,
            debuffTime);

        TryDebuffOnItemSkillHit(enemy, itemSkillInfo);
    }


	/// <summary>
	/// No item-skill branch. It always uses bullet key 22, the shared GeneralDefine bonus rate and
	/// a fixed 3.0f debuff time, whatever element the skill has.
	/// </summary>
	public void OnFlameShotShoot()
	{
		HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.FLAME_SHOT);
		if (info == null)
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}
		
		FlameShotInfo flameShotInfo = (FlameShotInfo)SkillDefine.FindActiveSkillInfo(SkillID.FLAME_SHOT, info.level);
		if (flameShotInfo == null)
		{
			SDebug.Log("Not Found FLAME_SHOT - Level : " + info.level);
			return;
		}


		int idTabelKey = 22;
		float damageRate = flameShotInfo.GetDamageRate();

		// 아이템 스킬 증폭
		float flameShotUPStatus = m_Archer.GetStatusOption(EnumDefine.OptT.AC_BU_FS);

		if (flameShotUPStatus > 0.0f)
		{
			float upRate = flameShotUPStatus / 100.0f;
			damageRate = damageRate + (damageRate * upRate);
		}

		SendObjMsgHelper.SendMsg_CreateBullets(
			m_Archer.GetName(), 
			m_Archer.GetName(), 
			m_Archer.GetDirection(), 
			m_Archer.transform.position,
			idTabelKey,
			damageRate,
			flameShotInfo.GetArrowCount(),
			15.0f,
			info.dmgAttType,
            GeneralDefine.m_AttTDmgUPRate,
			3.0f);
	}
	

	/// <summary>
	/// No item-skill branch. The bonus rate is the shared GeneralDefine value, while the debuff
	/// time comes from the level record.
	/// </summary>
	public void OnHailShowerHit(_BaseCharacter enemy)
	{
		HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.HAIL_SHOWER);
		if (info == null)
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}
		
		HailShowerInfo hailShowerInfo = (HailShowerInfo)SkillDefine.FindActiveSkillInfo(SkillID.HAIL_SHOWER, info.level);
		if (hailShowerInfo == null)
		{
			SDebug.Log("Not Found HAIL_SHOWER - Level : " + info.level);
			return;
		}

		float damageRate = hailShowerInfo.GetDamageRate();

		// 아이템 스킬 증폭
		float hailShowerUPStatus = m_Archer.GetStatusOption(EnumDefine.OptT.AC_BU_HS);

		if (hailShowerUPStatus > 0.0f)
		{
			float upRate = hailShowerUPStatus / 100.0f;
			damageRate = damageRate + (damageRate * upRate);
		}

		damageRate += PlayHelper.GetWeakpointDamageRate(enemy, EnumDefine.SkillID.HAIL_SHOWER);

		SendObjMsgHelper.SendMsg_Attacked(
			enemy,
			m_Archer,
			0.0f,
			damageRate,
			EnumDefine.AttackedEffT.STF,
            info.dmgAttType,
            GeneralDefine.m_AttTDmgUPRate,
			hailShowerInfo.GetDebuffTime());
	}


	/// <summary>
	/// Identical to OnPhoenixBombStart.
	/// </summary>
	public void OnMedusaBombStart()
	{
		PlayHelper.DoCriticalStiff(m_Archer, 5.0f, 1.5f);
	}


	/// <summary>
	/// Mirrors OnPhoenixBombHit, using the MEDUSA_BOMB record and the AC_BU_MB option.
	/// </summary>
	public void OnMedusaBombHit(_BaseCharacter enemy)
	{
        if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
        {
            OnMedusaBombHitOnItemSkill(enemy);
            return;
        }

        HeroSkillInfo info = m_Hero.GetSkillInfo(SkillID.MEDUSA_BOMB);
		if (info == null)
		{
			SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
			return;
		}

		MedusaBombInfo medusaBombInfo = (MedusaBombInfo)SkillDefine.FindActiveSkillInfo(SkillID.MEDUSA_BOMB, info.level);
		if (medusaBombInfo == null)
		{
			SDebug.Log("Not Found MEDUSA_BOMB - Level : " + info.level);
			return;
		}
		
		float damageRate = medusaBombInfo.GetDamageRate();

		// 아이템 스킬 증폭
		float medusaBombUPStatus = m_Archer.GetStatusOption(EnumDefine.OptT.AC_BU_MB);

		if (medusaBombUPStatus > 0.0f)
		{
			float upRate = medusaBombUPStatus / 100.0f;
			damageRate = damageRate + (damageRate * upRate);
		}

		damageRate += PlayHelper.GetWeakpointDamageRate(enemy, EnumDefine.SkillID.MEDUSA_BOMB);

		SendObjMsgHelper.SendMsg_Attacked(
			enemy,
			m_Archer,
			30.0f,
			damageRate,
			EnumDefine.AttackedEffT.DWN,
			info.dmgAttType,
			medusaBombInfo.GetAttTDmgUPRate(),
			medusaBombInfo.GetDebuffTime());
	}


    /// <summary>
    /// Item-skill version of the medusa hit, with the same effect and arguments as the phoenix item
    /// path.
    /// </summary>
    protected void OnMedusaBombHitOnItemSkill(_BaseCharacter enemy)
    {
        ItemSkillUpgradeInfoData itemSkillInfo = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
        if (itemSkillInfo == null)
        {
            Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
            return;
        }

        float damageRate = itemSkillInfo.RefValue1;
        DmgAttT attType = (DmgAttT)itemSkillInfo.RefValue2;
        float addRate = itemSkillInfo.RefValue3;
        float debuffTime = itemSkillInfo.RefValue4;

        SendObjMsgHelper.SendMsg_Attacked(
            enemy,
            m_Archer,
            30.0f,
            damageRate,
            EnumDefine.AttackedEffT.DWN,
            attType,
            addRate,
            debuffTime);

        TryDebuffOnItemSkillHit(enemy, itemSkillInfo);
    }
    
    
    /// <summary>
    /// Runs while the arrow shower state is active. A rush takes priority: it refills the rush
    /// cooldown, sends a rush message and skips the turn for this update. Otherwise a turn message
    /// is sent every update, carrying the joystick direction or Vector3.zero when there is no
    /// input.
    /// </summary>
    public void ArrowShower_Update(float delta)
	{
		//IsAvailRush
		if (IsAvailRushDir())
		{
			m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
			
			SendObjMsgHelper.SendMsg_Rush(
				m_Hero.GetName(),			
				m_Hero.GetName(), 
				GetRushDir(),
				m_Hero.transform.position
				); 
			return;
		}	
		
		if ( IsAvailJoyDir() == true)
		{
			SendObjMsgHelper.SendMsg_ArrowShowerTurn(
				m_Archer.GetName(),
				m_Archer.GetName(), 
				m_Archer.GetDirection(),
				m_Archer.transform.position,
				GetJoyDir()				
				); 
			return;
		}

		SendObjMsgHelper.SendMsg_ArrowShowerTurn(
			m_Archer.GetName(),
			m_Archer.GetName(), 
			m_Archer.GetDirection(),
			m_Archer.transform.position,
			Vector3.zero
			);	
	}


	/// <summary>
	/// Same priority as ArrowShower_Update, rush first and then a turn message with the joystick
	/// direction or Vector3.zero, but it sends hail shower turn messages.
	/// </summary>
	public void HailShower_Update(float delta)
	{
		//IsAvailRush
		if (IsAvailRushDir())
		{
			m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
			
			SendObjMsgHelper.SendMsg_Rush(
				m_Hero.GetName(),			
				m_Hero.GetName(), 
				GetRushDir(),
				m_Hero.transform.position
				); 
			return;
		}	
		
		if ( IsAvailJoyDir() == true)
		{
			SendObjMsgHelper.SendMsg_HailShowerTurn(
				m_Archer.GetName(),
				m_Archer.GetName(), 
				m_Archer.GetDirection(),
				m_Archer.transform.position,
				GetJoyDir()				
				); 
			return;
		}

		SendObjMsgHelper.SendMsg_HailShowerTurn(
			m_Archer.GetName(),
			m_Archer.GetName(), 
			m_Archer.GetDirection(),
			m_Archer.transform.position,
			Vector3.zero
			);	
	}
	



}

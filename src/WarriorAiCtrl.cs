/*
 * Adds a warrior auto-skill layer over _HeroAiCtrl: each Idle, MoveTo and Attack update presses at
 * most one skill button whose skill fits the enemy distance. If no skill fires, the update falls
 * back to base movement and attack. It also handles the WhirlWind and ElectricWind states, which
 * each frame aim m_WhirldWindDir at the nearest enemy. Other code reads that direction through
 * IsAvailWhirlWindDir and GetWhirlWindDir.
 */
using UnityEngine;

public class WarriorAiCtrl : _HeroAiCtrl
{
	protected Warrior m_Warrior;

	// whirl wind  attack
	protected Vector3 m_WhirldWindDir = Vector3.zero;

	public WarriorAiCtrl()
	{
	}

	public override void Init(int id, string targetName)
	{
		// base.Init must run first, because it clears the state table, so handlers registered
		// before it would be lost.
		base.Init(id, targetName);

        // owner
        m_Warrior = (Warrior)m_OwnerScript;

		// others
		m_WhirldWindDir = Vector3.zero;
		
        // set
		RegistStateHandler((int)EnumDefine.ObjState.WhirlWind, WhirlWind_Update);
		RegistStateHandler((int)EnumDefine.ObjState.ElectricWind, ElectricWind_Update);
	}

    /// <summary>
    /// After the JOK debuff and attacked-rate gates, HALF_CIRCLE, FREEZE_SLASH, FATAL_CIRCLE,
    /// WHIRL_WIND and ELECTRIC_WIND need an enemy within 3. SHADOW_DANCE needs one within 4 and
    /// SHOCK_WAVE within 5. At distance 3.5, only SHADOW_DANCE and SHOCK_WAVE pass. CRY_OF_WARRIOR
    /// needs no target.
    /// </summary>
    protected bool IsPossibleSkill(EnumDefine.SkillID id)
    {
        if (m_Hero.HasDebuff(EnumDefine.DebuffT.JOK)) {
            return false;
        }

        // search enemy
        GameObject mon = null;
        float monDist = PlayHelper.GetNearEnemyDistance(m_Hero, 100.0f, out mon);

        // get hero attacked rate
        float attackedRate = m_Hero.GetAccumAttackedRate();
        if (attackedRate < HeroDefine.m_AutoSkillSensitive) {
            return false;
        }

        if (id == EnumDefine.SkillID.HALF_CIRCLE) {
            if (monDist > 0.0f &&
                monDist <= 3.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.SHOCK_WAVE) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.FREEZE_SLASH) {
            if (monDist > 0.0f &&
                monDist <= 3.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.FATAL_CIRCLE) {
            if (monDist > 0.0f &&
                monDist <= 3.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.WHIRL_WIND) {
            if (monDist > 0.0f &&
                monDist <= 3.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.ELECTRIC_WIND) {
            if (monDist > 0.0f &&
                monDist <= 3.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.SHADOW_DANCE) {
            if (monDist > 0.0f &&
                monDist <= 4.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.CRY_OF_WARRIOR) {
            return true;
        }
        return false;
    }
    protected bool IsPossibleItemSkill()
    {
        if (m_Hero.HasDebuff(EnumDefine.DebuffT.JOK)) {
            return false;
        }

        // search enemy
        GameObject mon = null;
        float monDist = PlayHelper.GetNearEnemyDistance(m_Hero, 100.0f, out mon);

        // get hero attacked rate
        float attackedRate = m_Hero.GetAccumAttackedRate();
        if (attackedRate < HeroDefine.m_AutoSkillSensitive) {
            return false;
        }

        if (monDist > 0.0f &&
            monDist <= 5.0f) {
            return true;
        }
        return false;
    }    
    /// <summary>
    /// Scans the buttons in order and presses the first that can trigger and passes
    /// IsPossibleSkill. Returning true makes the caller skip its normal update.
    /// </summary>
    protected virtual bool TrigSkills(float delta)
    {
        for (int i = 0; i < UIManager.m_SkillBtnScript.Length; ++i) {
            if (UIManager.m_SkillBtnScript[i].IsPossibleTrigger() &&
                IsPossibleSkill(UIManager.m_SkillBtnScript[i].GetEnumID())) {
                UIManager.m_SkillBtnScript[i].OnPressBtn();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only when a wind handler has stored a unit vector; the zero vector set for a close
    /// enemy fails the 0.5 length test.
    /// </summary>
    public bool IsAvailWhirlWindDir()
	{
		if (m_WhirldWindDir.magnitude > 0.5f) {
			return true;
		}
		return false;
	}
	public Vector3 GetWhirlWindDir()
	{
		return m_WhirldWindDir;
	}

	public override void Idle_Update(float delta)
	{
		if (!PlayerDataManager.IsBuyAutoSkillInBattleShop()) {
            base.Idle_Update(delta);
            return;
        }

        // These are the same readiness, stage-clear and active gates as base.Idle_Update, applied
        // before any skill is tried.
        if (!PlayHelper.IsPlayerAllReady()) {
			return;
		}

		if (PlayHelper.IsStageClear()) {
			return;
		}

		if (!m_bActive) {
			return;
		}
        
        // active skills
        if (TrigSkills(delta)) {
            return;
        }

		base.Idle_Update(delta);
	}

	public override void MoveTo_Update(float delta)
    {
        if (!PlayerDataManager.IsBuyAutoSkillInBattleShop()) {
            base.MoveTo_Update(delta);
            return;
        }

		if (!m_bActive) {
			return;
		}

        // active skills
        if (TrigSkills(delta)) {
            return;
        }

		base.MoveTo_Update(delta);
    }

	public override void Attack_Update(float delta)
	{
		if (!PlayerDataManager.IsBuyAutoSkillInBattleShop()) {
            base.Attack_Update(delta);
            return;
        }

        // active skills
        if (TrigSkills(delta)) {
            return;
        }

		base.Attack_Update(delta);
	}

    /// <summary>
    /// An enemy farther than 1 unit gives a unit vector pointing at it. For example, an enemy at 3
    /// units straight ahead yields length 1 toward it. Otherwise the direction is reset to zero.
    /// </summary>
    public void WhirlWind_Update(float delta)
    {
		GameObject mon = null;
		float monDist = PlayHelper.GetNearEnemyDistance(m_Hero, 100.0f, out mon);
		if (monDist > 1.0f) {
			m_WhirldWindDir = mon.transform.position - m_Hero.transform.position;
			m_WhirldWindDir.Normalize();
		}
		else {
			m_WhirldWindDir = Vector3.zero;
		}
    }
    /// <summary>
    /// Aims the same way as WhirlWind_Update and writes the same m_WhirldWindDir field.
    /// </summary>
    public void ElectricWind_Update(float delta)
    {
		GameObject mon = null;
		float monDist = PlayHelper.GetNearEnemyDistance(m_Hero, 100.0f, out mon);
		if (monDist > 1.0f) {
			m_WhirldWindDir = mon.transform.position - m_Hero.transform.position;
			m_WhirldWindDir.Normalize();
		}
		else {
			m_WhirldWindDir = Vector3.zero;
		}
    }
}

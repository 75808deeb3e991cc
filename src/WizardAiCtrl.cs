/*
 * A wizard hero with the auto-skill purchase tries one skill button per Idle, MoveTo or Attack
 * update before the base hero logic, skipping that logic when a skill fires. Its conditions also
 * use the hero's health ratio and the monster count, not just enemy distance.
 */
using UnityEngine;

public class WizardAiCtrl : _HeroAiCtrl
{
	protected Wizard m_Wizard;

	public WizardAiCtrl()
	{
	}

	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

        // owner
        m_Wizard = (Wizard)m_OwnerScript;
	}

    /// <summary>
    /// After the JOK debuff and attacked-rate gates, METEO and THUNDER_STORM need an enemy within
    /// 4, and the other attack spells need one within 5. HEAL needs the Min stat divided by MHP
    /// below 0.5, so 40 of 100 gives 0.4 and passes. BLESS_CIRCLE always passes. CURSE needs
    /// ObjectManager.m_Monsters to hold at least 3 entries.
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

        if (id == EnumDefine.SkillID.ENERGY_BALL) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.POISON_BALL) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
		else if (id == EnumDefine.SkillID.METEO) {
            if (monDist > 0.0f &&
                monDist <= 4.0f) {
                return true;
            }
        }
		else if (id == EnumDefine.SkillID.THUNDER_STORM) {
            if (monDist > 0.0f &&
                monDist <= 4.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.BLIZZARD) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.HEAL) {
            float currHp = m_Hero.GetStatusBase(EnumDefine.BaseStatT.Min);
            float maxHp = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MHP);
            float hpRate = currHp / maxHp;
            if (hpRate < 0.5f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.BLESS_CIRCLE) {
            return true;
        }
        else if (id == EnumDefine.SkillID.CURSE) {
            if (ObjectManager.m_Monsters.Count >= 3) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Item skills pass when the debuff and attacked-rate gates hold and an enemy is at a positive
    /// distance up to 5.
    /// </summary>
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
    /// Presses the first triggerable button whose skill passes IsPossibleSkill and returns true, so
    /// the caller skips its normal update.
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

	public override void Idle_Update(float delta)
	{
		if (!PlayerDataManager.IsBuyAutoSkillInBattleShop()) {
            base.Idle_Update(delta);
            return;
        }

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

	/// <summary>
	/// Unlike Idle_Update, only m_bActive is checked before trying skills in this state.
	/// </summary>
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

	/// <summary>
	/// No gates run before skill attempts in the Attack state.
	/// </summary>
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
}

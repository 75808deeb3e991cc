/*
 * For an archer hero with the auto-skill purchase, each Idle, MoveTo and Attack update first tries
 * to press one battle skill button whose skill suits the current enemy distance. If one fires, the
 * base hero movement and attack logic is skipped for that frame. TrigSkills scans the buttons and
 * asks IsPossibleSkill about each one. Without the purchase, every update goes straight to the
 * _HeroAiCtrl behaviour.
 */
using UnityEngine;

public class ArcherAiCtrl : _HeroAiCtrl
{
	protected Archer m_Archer;

	public ArcherAiCtrl()
	{
	}

	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

		// owner
		m_Archer = (Archer)m_OwnerScript;
	}
    /// <summary>
    /// Every skill shares two gates: the hero has no JOK debuff, and its accumulated attacked rate
    /// is at least HeroDefine.m_AutoSkillSensitive. Most skills then need the nearest enemy at a
    /// positive distance up to 5, while EXIT_SHOT needs it within 4. At 4.5, MULTI_SHOT passes and
    /// EXIT_SHOT does not. LEOPARD_TECH ignores distance, and any id not listed returns false.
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

        if (id == EnumDefine.SkillID.MULTI_SHOT) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.FLAME_SHOT) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.ARROW_SHOWER) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.HAIL_SHOWER) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.EXIT_SHOT) {
            if (monDist > 0.0f &&
                monDist <= 4.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.PHOENIX_BOMB) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.MEDUSA_BOMB) {
            if (monDist > 0.0f &&
                monDist <= 5.0f) {
                return true;
            }
        }
        else if (id == EnumDefine.SkillID.LEOPARD_TECH) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Item skills share one test: the same debuff and attacked-rate gates, then an enemy at a
    /// positive distance up to 5.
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
    /// Button order sets priority, and the first button that can trigger and passes IsPossibleSkill
    /// is pressed. At most one skill fires per call.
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

        // These repeat the gates in base.Idle_Update, so no skill fires before all players are
        // ready, after the stage is clear, or while inactive.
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

}

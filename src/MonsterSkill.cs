/*
 * Base for monster skills: shared animation, hit, damage and cooldown settings, plus randomized
 * cooldown and selection.
 */
using UnityEngine;

public class MonsterSkill : MonoBehaviour
{
    public string m_SkillAniName;
    public float m_SkillAniSpeed = 1f;
    public float m_SkillHitTime;
    public float m_DamageRate;
    public float m_CoolTime;
    public int m_HitDebuffId = -1;
    public int m_Priority;

	public virtual void Init ()
    {

	}

    /// <summary>
    /// Random value from half to one and a half times m_CoolTime; 10 gives 5 to 15.
    /// </summary>
    public virtual float GetCoolTime()
    {
        float minCoolTime = m_CoolTime * 0.5f;
        float maxCoolTime = m_CoolTime + (m_CoolTime * 0.5f);
        return Random.Range(minCoolTime, maxCoolTime);
    }

    /// <summary>
    /// Rolls 1 to 100, so m_Priority acts as a percent chance: 0 never selects, 100 always does.
    /// </summary>
    public virtual bool SelectSkill()
    {
        int rate = Random.Range(1, 101);
        if (rate <= m_Priority)
            return true;

        return false;
    }

    public virtual void SetPriority(int priority)
    {
        m_Priority = priority;
    }
}

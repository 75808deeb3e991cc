using UnityEngine;

/// <summary>
/// Area attack over a sphere collider, with per-hit effects and move windows.
/// </summary>
public class RangeAttackSkill : MonsterSkill
{
    public EnumDefine.AttackedEffT m_AttEffT;	// attacked effect type
    public int m_HitEffId = -1;					// hit effect id
    public int m_HitSndId = -1;					// hit sound id
    public int m_AttackedSndId = -1;			// attacked hit sound id
    // range attack collider
    public SphereCollider m_SphereCol;
    // add destroy force
    public float m_ForceScalar;
    public float m_AttEffTime;					// attack effect time
    public float[] m_ExtraSkillHitTimes;		// skill extra event hit times
    /// <summary>
    /// Start and end arrays are read as pairs, so keep their lengths matched.
    /// </summary>
    public float[] m_SkillMoveStartTimes;		// skill move start time
    public float[] m_SkillMoveEndTimes;		    // skill move end time
    /// <summary>
    /// Custom effect ids, scales and sounds are read as parallel arrays.
    /// </summary>
    public int[] m_CustomHitEffIds;             // custom hit effect id
    public float[] m_CustomHitEffScales;        // custom hit effect scale
    public int[] m_CustomHitSndIds;             // custom hit sound id
    public bool m_ShowRangeEff;                 // attack range show effect

    public override void Init()
    {
        base.Init();
        m_SphereCol = gameObject.GetComponent<SphereCollider>();
    }
}

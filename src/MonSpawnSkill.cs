using UnityEngine;

/// <summary>
/// Spawns a random count of monsters inside the sphere collider on this object.
/// </summary>
public class MonSpawnSkill : MonsterSkill
{
    public EnumDefine.AttackedEffT m_AttEffT;	// attacked effect type
    public int m_HitEffId = -1;					// hit effect id
    public int m_HitSndId = -1;					// hit sound id
    public int m_AttackedSndId = -1;			// attacked hit sound id
    // add destroy force
    public float m_ForceScalar;
    // monster spawn area collider
    public SphereCollider m_SphereCol;
    public float[] m_ExtraSkillHitTimes;		// skill extra event hit times
	public string m_SkillEndAniName;			// skill end animation name
	public float m_SkillEndHitTime;				// skill end hit time
    /// <summary>
    /// Cooldown and delay apply to the spawning, apart from the skill cooldown in the base class.
    /// </summary>
    public float m_MonSpawnCoolTime;            // monster spawn cooltime
    public float m_MonSpawnDelay;               // monster spawn delay
    /// <summary>
    /// Start and end times bound the movement phase of the skill.
    /// </summary>
    public float m_SkillMoveStartTime;          // skill move start time
    public float m_SkillMoveEndTime;            // skill move end time
    public int m_EndHitEffId = -1;				// end hit effect id
	public int m_EndHitSndId = -1;				// end hit sound id

    // spawn monster settings
    public int m_MonCountMin;
    /// <summary>
    /// Count range for spawned monsters; grades are read alongside the ids.
    /// </summary>
    public int m_MonCountMax;
    public int[] m_MonIds;
    public EnumDefine.MonGrade[] m_MonGrades;

    public override void Init()
    {
        base.Init();
        m_SphereCol = gameObject.GetComponent<SphereCollider>();
    }
}

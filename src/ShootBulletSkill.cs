using UnityEngine;

/// <summary>
/// Fires a spread of bullets; angle and position offsets space them apart.
/// </summary>
public class ShootBulletSkill : MonsterSkill
{
    // bullet parameter
    public int m_BulletId;
    public int m_BulletCount;
    public float m_AngleOffset;
    public float m_PosOffset;
    // force attribute type
    public EnumDefine.DmgAttT m_ForceDmgAttType = EnumDefine.DmgAttT.None;
    public float m_ForceDmgAddRate;
    public float m_ForceDebuffTime;
    // bullet move start & end times
    public float[] m_SkillMoveStartTimes;
    /// <summary>
    /// Start and end arrays are read as pairs for bullet movement.
    /// </summary>
    public float[] m_SkillMoveEndTimes;
    // ref bullet positions
    public GameObject[] m_RefPositions;
    // hit effect & sound
    public int m_HitEffId = -1;
    public int m_HitSndId = -1;
}

using UnityEngine;

/// <summary>
/// Skill that drops bullets around the caster, with an optional forced damage attribute.
/// </summary>
public class DropBulletSkill : MonsterSkill
{
    // bullet parameter
    public int m_BulletId;
    public int m_BulletCount;
    /// <summary>
    /// Bullet count, range and delay are plain tuning values with no checks here.
    /// </summary>
    public float m_DropRange;
    public float m_DropDelay;
    // hit effect & sound
    public int m_HitEffId = -1;
    public int m_HitSndId = -1;
    // ref bullet positions
    public GameObject[] m_RefPositions;
    // force attribute type
    public EnumDefine.DmgAttT m_ForceDmgAttType = EnumDefine.DmgAttT.None;
    public float m_ForceDmgAddRate;
    public float m_ForceDebuffTime;
}

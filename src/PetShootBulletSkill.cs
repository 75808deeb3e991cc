using UnityEngine;

/// <summary>
/// Pet bullet volley spread by angle and position offsets; a hit effect of -1 means none.
/// </summary>
public class PetShootBulletSkill : PetSkill
{
    // bullet parameter
    public int m_BulletId;
    public int m_BulletCount;
    public float m_AngleOffset;
    public float m_PosOffset;
    // attack attribute type
    public EnumDefine.DmgAttT m_DmgAttT;
    // attack effect type
    public EnumDefine.AttackedEffT m_AttEffT;
    // hit effect & sound
    public int m_HitEffId = -1;
    public float m_HitEffScale = 1f;
    public int m_HitSndId = -1;
	public float m_AttEffTime = 2f;
}

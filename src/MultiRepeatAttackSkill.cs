using UnityEngine;

/// <summary>
/// Repeated attack over several directions, each with its own box collider.
/// </summary>
public class MultiRepeatAttackSkill : MonsterSkill
{
    public string m_ReadyAniName;				// ready animation name
    public float m_RepeatTime;                  // repeat attack time
    public int m_ReadySndId = -1;				// ready sound id
    public int m_HitEffId = -1;					// hit effect id
    public int m_HitSndId = -1;					// hit sound id
    public int m_AttackedSndId = -1;			// attacked hit sound id

    public EnumDefine.AttackedEffT m_AttEffT;	// attacked effect type
    /// <summary>
    /// Push-back force applied to hit targets.
    /// </summary>
    public float m_ForceScalar;					// add destory force value
    // force attribute type
    public EnumDefine.DmgAttT m_ForceDmgAttType = EnumDefine.DmgAttT.None;
    public float m_ForceDmgAddRate;
    public float m_ForceDebuffTime;

    // attack range show effect
    public bool m_ShowRangeEff;
    // attack dir collider count
    public int m_AttackDirCount;
    // ref collider prefabs
    public GameObject[] m_RefBoxCollider;
    // box colliders
    public BoxCollider[] m_BoxCols;

    public override void Init()
    {
        base.Init();

        // m_BoxCols must already be sized; Init only fills slots, so a short array throws.
        for (int i = 0; i < m_AttackDirCount; ++i)
            m_BoxCols[i] = m_RefBoxCollider[i].GetComponent<BoxCollider>();
    }
}

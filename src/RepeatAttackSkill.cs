using UnityEngine;

/// <summary>
/// Repeated attack after a ready animation, hitting within a box collider.
/// </summary>
public class RepeatAttackSkill : MonsterSkill
{
    public string m_ReadyAniName;   // ready animation name
    public float m_RepeatTime;      // repeat attack time
    public int m_ReadySndId = -1;   // ready sound id
    public int m_HitEffId = -1;     // hit effect id
    public int m_HitSndId = -1;     // hit sound id
    public int m_AttackedSndId = -1;// attacked hit sound id

    public EnumDefine.AttackedEffT m_AttEffT;   // attacked effect type
    public float m_ForceScalar;                 // add destory force value
    // force attribute type
    public EnumDefine.DmgAttT m_ForceDmgAttType = EnumDefine.DmgAttT.None;
    public float m_ForceDmgAddRate;
    public float m_ForceDebuffTime;

    // monster attack range box collider
    public BoxCollider m_BoxCol;
    // attack post position show effect
    public bool m_ShowRangeEff;

    public override void Init()
    {
        base.Init();
        // Takes the box from this object, overwriting any inspector value; null without one.
        m_BoxCol = gameObject.GetComponent<BoxCollider>();
    }
}

using UnityEngine;

/// <summary>
/// Spinning attack for the whirlwind time, hitting anything inside the hit range.
/// </summary>
public class WhirlWindAttackSkill : MonsterSkill
{
    public string m_ReadyAniName;               // ready animation name
    public string m_FinishAniName;              // finish animation name
    public float m_WhirlWindTime;               // whirl wind time

    public int m_HitEffId = -1;                 // hit effect id
    public int m_HitSndId = -1;                 // hit sound id
    public int m_AttackedSndId = -1;            // attacked hit sound id

    public EnumDefine.AttackedEffT m_AttEffT;   // attacked effect type
    public float m_ForceScalar;                 // add destroy force value
    public float m_HitRange;                    // attack range
}

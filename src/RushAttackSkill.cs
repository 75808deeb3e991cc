using UnityEngine;

/// <summary>
/// Rush attack lasting the rush time, with ready and end animations and sounds.
/// </summary>
public class RushAttackSkill : MonsterSkill
{
    public string m_ReadyAniName = string.Empty;    // ready animation name
    public int m_ReadySndId = -1;       // ready sound id
    public int m_HitEffId = -1;         // hit effect id
    /// <summary>
    /// When true the hit effect loops while the rush lasts.
    /// </summary>
    public bool m_bHitEffLoop = true;   // hit effect loop
    public int m_HitSndId = -1;         // hit sound id
    public int m_AttackedSndId = -1;    // attacked hit sound id

    public float m_RushTime;		// rush time
    public EnumDefine.AttackedEffT m_AttEffT;   // attacked effect type
    public float m_ForceScalar;     // add destroy force value

    public string m_EndAniName = string.Empty;  // end animation name
    public int m_EndSndId = -1;     // end sound id
    public float m_HitRange;        // attack range
    public bool m_ShowRangeEff;     // attack post position show effect
}

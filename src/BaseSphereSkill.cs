using UnityEngine;

/// <summary>
/// Range attack whose hit area is the sphere of its collider (m_SphereCol): everything within the
/// radius of the skill's position is hit. Raid001's near attack is one.
/// </summary>
public class BaseSphereSkill : RangeAttackSkill
{
}

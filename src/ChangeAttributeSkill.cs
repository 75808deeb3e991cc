using UnityEngine;

/// <summary>
/// Skill holding a list of damage attribute types; Init only runs the base setup.
/// </summary>
public class ChangeAttributeSkill : MonsterSkill
{
    // attribute type list
    public EnumDefine.DmgAttT[] m_AttTypes;
    // hit effect & sound
    public int m_HitEffId = -1;
    /// <summary>
    /// A value of -1 marks no hit sound; the same applies to the hit effect above.
    /// </summary>
    public int m_HitSndId = -1;

    public override void Init()
    {
        base.Init();
    }
}

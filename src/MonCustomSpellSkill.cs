/*
 * Monster skill with a buff flag and two ids; Init adds nothing.
 */
using UnityEngine;

public class MonCustomSpellSkill : MonsterSkill
{
    public bool m_IsBuff;
    public int m_SubId;
    public int m_KeyId;

    public override void Init()
    {
        base.Init();
    }
}

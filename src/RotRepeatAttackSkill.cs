/*
 * Repeat attack that adds a rotation type, rotation offset and ready effect id.
 */
using UnityEngine;

public class RotRepeatAttackSkill : RepeatAttackSkill
{
    public EnumDefine.MonRotType m_RotType;
    // rotation offset
    public float m_RotOffset = -1f;
    // ready effect id
    public int m_ReadyEffId = -1;

    public override void Init ()
    {
        base.Init();
    }
}

/*
 * Whirlwind attack with a rigidbody and move start and end times; Init adds nothing.
 */
using UnityEngine;

public class MoveWhirlWindAttackSkill : WhirlWindAttackSkill
{
    public Rigidbody m_EffRigidBody;
    public float m_SkillMoveStartTimes;
    public float m_SkillMoveEndTimes;

    public override void Init()
    {
        base.Init();
    }
}

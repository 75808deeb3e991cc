public partial class Warrior007_Monster : _BaseMonster
{
    public float m_AttackSight;
    public float m_ChaseSight;

    public UnityEngine.GameObject m_RangeAttackSkillObj;
    public UnityEngine.GameObject m_DropBulletSkillObj;
    public UnityEngine.GameObject m_RepeatAttackSkillObj;

    public UnityEngine.GameObject m_RepeatAttackEffPos; // 연속스킬 이펙트 생성 위치

    /// <summary>
    /// When set, Init registers the cutscene animation events.
    /// </summary>
    public bool m_bUseForCinema;

    protected RangeAttackSkill m_RangeAttackSkill;
    protected DropBulletSkill m_DropBulletSkill;
    protected RepeatAttackSkill m_RepeatAttackSkill;

    protected UnityEngine.Vector3 m_AttackTargetPos; // 공격 대상 위치

    /// <summary>
    /// Chooses the OnSkillOn and OnSkillEnd branch: 0 range, 1 drop bullet, 2 repeat.
    /// </summary>
    protected int m_CurSkillIdx;
    /// <summary>
    /// Seconds RepeatAttack_Update waits before returning to Idle, taken from the message.
    /// </summary>
    protected float m_RepeatAttackTimeMax; // 연속공격기 발동시간
    protected UnityEngine.GameObject m_RepeatAttEff; // 이펙트 관리용
}

/*
 * Base pet skill fields: attack sight, skill animation and hit time.
 */
using UnityEngine;

public class PetSkill : MonoBehaviour
{
    public float m_AttackSight;
    public string m_SkillAniName;
    public float m_SkillAniSpeed = 1f;
    public float m_SkillHitTime;

    public virtual void Init()
    {

    }
}

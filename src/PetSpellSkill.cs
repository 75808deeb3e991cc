/*
 * Pet spell skill adding hit effect, scale and sound settings.
 */
using UnityEngine;

public class PetSpellSkill : PetSkill
{
    public int m_HitEffId = -1;
    public float m_HitEffScale = 1f;
    public int m_HitSndId = -1;
}

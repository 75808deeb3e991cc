/*
 * Pet range attack settings with a sphere collider for hits.
 */
using UnityEngine;

public class PetRangeAttackSkill : PetSkill
{
    // range attack collider
    public SphereCollider m_SphereCol;
   // attacked effect type
	public EnumDefine.DmgAttT m_DmgAttT;
    public EnumDefine.AttackedEffT m_AttEffT;
    public float m_ForceScalar;
    public int m_HitEffId = -1;
    public float m_HitEffScale = 1f;
    public int m_HitSndId = -1;
    public int m_AttackedSndId = -1;
	// attack effect time
	public float m_AttEffTime = 2f;

    public override void Init()
    {
        base.Init();
        // Takes the SphereCollider on this object and starts it disabled; without one, the next
        // line throws.
        m_SphereCol = gameObject.GetComponent<SphereCollider>();
        m_SphereCol.enabled = false;
    }
}

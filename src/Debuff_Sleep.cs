/*
 * Keeps effect 170 on the owner's head bone while sleep lasts and plays sound 159 at the start;
 * destroy stops the effect and clears the reference.
 */
using UnityEngine;

public class Debuff_Sleep : BaseDebuff
{
	protected GameObject m_Eff;	

	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_Sleep()
	{
	}
	
	// 초기화
	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		GameObject boneObj;
		boneObj = m_Owner.GetHeadDummy();
		// Spawns the effect only if the head bone exists and no effect is attached yet, so a
		// second init does not stack another one.
		if (boneObj != null && m_Eff == null) {
			m_Eff = FxManager.PlayEff(170, Vector3.zero, 0);
			m_Eff.transform.parent = boneObj.transform;
			m_Eff.transform.localPosition = Vector3.zero;
			m_Eff.transform.localRotation = Quaternion.identity;
			m_Eff.transform.localScale = Vector3.one;
		}

		SndManager.PlaySnd(159, m_Owner.gameObject);
	}
	
	public override void OnDestroy(bool bOverWrite) {
		base.OnDestroy(bOverWrite);
		
		if (m_Eff != null) {
			FxManager.StopEff(m_Eff);
			m_Eff = null;
		}
	}
}

/*
 * Attaches effect 174 to the owner's head bone while the charm lasts and plays sound 159 at the
 * start; on destroy the effect is stopped and its reference cleared.
 */
using UnityEngine;

public class Debuff_Charm : BaseDebuff
{
	protected GameObject m_Eff;	

	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_Charm()
	{
	}
	
	// 초기화
	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		GameObject boneObj;
		boneObj = m_Owner.GetHeadDummy();
		// The effect is made only when a head bone exists and none is attached yet, so a repeated
		// init keeps a single instance; without a head bone only the sound plays.
		if (boneObj != null && m_Eff == null) {
			m_Eff = FxManager.PlayEff(174, Vector3.zero, 0);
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

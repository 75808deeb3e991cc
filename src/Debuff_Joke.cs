/*
 * Attaches effect 173 to the owner's head bone and plays sound 159, and while it lasts on the
 * local player's own hero it forces that hero's AI controller awake, undoing this on destroy.
 */
using UnityEngine;

public class Debuff_Joke : BaseDebuff
{			
	protected GameObject m_Eff;
	protected bool m_bAiEnabled;
	
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_Joke()
	{
	}
	
	// 초기화
	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);
		
		GameObject boneObj;
		boneObj = m_Owner.GetHeadDummy();
		if (boneObj != null && m_Eff == null) {
			m_Eff = FxManager.PlayEff(173, Vector3.zero, 0);
			m_Eff.transform.parent = boneObj.transform;
			m_Eff.transform.localPosition = Vector3.zero;
			m_Eff.transform.localRotation = Quaternion.identity;
			m_Eff.transform.localScale = Vector3.one;
		}
		
		SndManager.PlaySnd(159, m_Owner.gameObject);
		
		// The AI state from before the debuff is saved here, so destroy switches the AI off again
		// only if it was off when the debuff began; other owners' AI is never touched.
		if (m_Owner.GetUid() == ObjectManager.m_MyHeroScript.GetUid()) {
			m_bAiEnabled = ObjectManager.m_MyHeroScript.GetAiCtrl().IsAwake();
			ObjectManager.m_MyHeroScript.GetAiCtrl().SetAwake(true);
		}
	}
	
	public override void OnDestroy(bool bOverWrite) {
		base.OnDestroy(bOverWrite);
		
		if (m_Eff != null) {
			FxManager.StopEff(m_Eff);
			m_Eff = null;
		}
		
		if (m_Owner.GetUid() == ObjectManager.m_MyHeroScript.GetUid()) {
			if (m_bAiEnabled == false) {
				ObjectManager.m_MyHeroScript.GetAiCtrl().SetAwake(false);
			}
		}
	}
}

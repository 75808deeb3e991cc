/*
 * Only plays an effect and sound on the owner at init; its value is read back through the base
 * getters.
 */
using UnityEngine;
using static EnumDefine;

public class Buff_StatUp : BaseBuff
{


	public Buff_StatUp() {
	}
	

	override public void OnInit(BuffT type , float time , _BaseCharacter owner , float value , float value2) {
		base.OnInit(type , time , owner, value , value2);

		FxManager.PlayEff(202 , m_Owner.transform.position , 0.0f);
		SndManager.PlaySnd(185 , m_Owner.gameObject);
	}
	
}

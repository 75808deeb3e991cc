/*
 * Handles hits for a bullet that damages only objects on the Player layer, with no team check and
 * no chain attack. Each attackable target is hit at most once per shot and reported to the
 * BulletCtrl, and the bullet is flagged for removal after m_PierceCount hits.
 */
using UnityEngine;

public class MonsterBullet : _BaseBullet
{
	protected void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.layer != (int)EnumDefine.Layer.Player)
		{
			return;
		}
		
		_BaseCharacter obj = collision.gameObject.GetComponent<_BaseCharacter>();
		if(obj == null)
		{
			return;
		}

		if(!obj.IsPossibleAttacked())
		{
			return;
		}
		
		if(IsAttackedObjs(obj.gameObject))
		{
			return;
		}
		
		m_AttackedObjs.Add(obj.gameObject);

		if(m_Ctrl.IsAwake())
		{
			BulletCtrl bulletCtrl = (BulletCtrl)m_Ctrl;
			
			bulletCtrl.OnAttackHit(obj, m_DamageRate,
			                       m_ForceDmgAttType, m_ForceDmgAddRate, m_ForceDebuffTime,
			                       m_AttackedEffTime, 
			                       m_AttackerType, m_AttackerEffType, m_AttackerEffParam1);
		}

		if(m_HitSndId >= 0)
		{
			SndManager.PlaySnd(m_HitSndId, gameObject);
		}

		m_CurPierceCount++;
		if(m_CurPierceCount >= m_PierceCount)
		{
			m_bReserveRemove = true;
		}
	}
}

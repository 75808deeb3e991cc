/*
 * Handles hits for a pet's bullet against players and monsters of other teams. It checks
 * attackability before team, and reports through OnPetAttackHit and OnPetChainAttackHit. On the
 * first hit of a shot it may chain to nearby enemies, drawing each link with a ChainEff, and it
 * flags removal after m_PierceCount hits.
 */
using UnityEngine;

public class PetBullet : _BaseBullet
{
	protected void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.layer != (int)EnumDefine.Layer.Player &&
		   collision.gameObject.layer != (int)EnumDefine.Layer.DeadAnnoyPlayer &&
		   collision.gameObject.layer != (int)EnumDefine.Layer.Monster)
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
		
		if(obj.GetTeamId() == m_ShooterTeamId)
		{
			return;
		}
		
		if(IsAttackedObjs(obj.gameObject))
		{
			return;
		}
		
		// Recorded so that later contacts with this target in the same shot are skipped.
		m_AttackedObjs.Add(obj.gameObject);

		if(m_Ctrl.IsAwake())
		{
			BulletCtrl bulletCtrl = (BulletCtrl)m_Ctrl;
			
			bulletCtrl.OnPetAttackHit(obj, m_DamageRate,
			                       m_ForceDmgAttType, m_ForceDmgAddRate, m_ForceDebuffTime,
			                       m_AttackedEffTime, 
			                       m_AttackerType, m_AttackerEffType, m_AttackerEffParam1);
		}
		
		if(m_HitSndId >= 0)
		{
			SndManager.PlaySnd(m_HitSndId, gameObject);
		}
		
		// Chain Attack.
		if(m_CurPierceCount == 0 && m_ChainAttCnt > 0)
		{
			// Chaining happens only on the first hit. With m_ChainAttCnt 2 the loop adds up to two
			// more targets and stops early when SetChainEff finds none.
			int chainAttIdx = 0;
			
			_BaseCharacter startEnemy = obj;
			
			if(m_ChainNodeEffId >= 0)
			{
				FxManager.PlayEff(m_ChainNodeEffId, startEnemy.transform.position, 0.5f);
			}
			
			m_ChainAttObjs.Add(startEnemy.gameObject);
			
			while(startEnemy != null)
			{
				startEnemy = SetChainEff(startEnemy);
				
				if(startEnemy != null)
				{
					if(m_ChainNodeEffId >= 0)
					{
						FxManager.PlayEff(m_ChainNodeEffId, startEnemy.transform.position, 0.5f);
					}
					
					m_ChainAttObjs.Add(startEnemy.gameObject);
					
					if(m_Ctrl.IsAwake())
					{
						BulletCtrl bulletCtrl = (BulletCtrl)m_Ctrl;
						
						bulletCtrl.OnPetChainAttackHit(startEnemy, m_DamageRate,
						                            m_ForceDmgAttType, m_ForceDmgAddRate, m_ForceDebuffTime,
						                            m_AttackedEffTime, 
						                            m_AttackerType, m_AttackerEffType, m_AttackerEffParam1);
					}
				}
				
				chainAttIdx += 1;
				if(chainAttIdx >= m_ChainAttCnt)
				{
					break;
				}
			}
		}

		m_CurPierceCount++;
		if(m_CurPierceCount >= m_PierceCount)
		{
			m_bReserveRemove = true;
		}
	}

	protected _BaseCharacter SetChainEff(_BaseCharacter srcEnemy)
	{
		GameObject nearEnemyObj = null;
		_BaseCharacter nearEnemy = null;
		
		// The search is centred on the bullet and is given the objects already chained; srcEnemy
		// only sets where the drawn link starts.
		PlayHelper.GetNearEnemyDistance(m_ShooterTeamId, gameObject, m_ChainAttRange, out nearEnemyObj, m_ChainAttObjs);
		if(nearEnemyObj != null)
		{
			nearEnemy = nearEnemyObj.GetComponent<_BaseCharacter>();
			// A same-team result returns null, which ends the chain without a link.
			if(nearEnemy.GetTeamId() == m_ShooterTeamId)
			{
				return null;
			}
			
			GameObject newObj = FxManager.PlayEff(m_ChainEffId, Vector3.zero, 0.5f); 
			ChainEff chainEff = newObj.GetComponent<ChainEff>();
			chainEff.SetChainInfo (srcEnemy.gameObject, nearEnemyObj);
		}
		
		return nearEnemy;
	}
}

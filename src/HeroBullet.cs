/*
 * Handles hits for a bullet that damages players and monsters of other teams. Each qualifying
 * trigger contact is recorded and reported to the BulletCtrl. On the first hit of a shot it may
 * spread along a chain of nearby enemies, with each link drawn by a ChainEff. Once m_PierceCount
 * hits have landed, the bullet is flagged for removal, which _BaseBullet.UpdateObj carries out.
 */
using UnityEngine;

public class HeroBullet : _BaseBullet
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
		
		if(obj.GetTeamId() == m_ShooterTeamId)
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
		
		// Recorded so that later contacts with this target in the same shot are ignored.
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

        // Chain Attack.
		if(m_CurPierceCount == 0 && m_ChainAttCnt > 0)
		{
			// Chaining happens only on the first hit of a shot. With m_ChainAttCnt 3 the loop adds
			// up to three targets beyond the first and stops early when no further enemy is found.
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
						
						bulletCtrl.OnChainAttackHit(startEnemy, m_DamageRate,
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
		
		// The search is centred on the bullet, not on srcEnemy, and is given the objects already
		// chained; srcEnemy only fixes where the drawn link starts.
		PlayHelper.GetNearEnemyDistance(m_ShooterTeamId, gameObject, m_ChainAttRange, out nearEnemyObj, m_ChainAttObjs);
		if(nearEnemyObj != null)
		{
			nearEnemy = nearEnemyObj.GetComponent<_BaseCharacter>();
			// Finding a same-team object ends the chain without drawing a link.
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

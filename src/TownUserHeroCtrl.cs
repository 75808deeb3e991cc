/*
 * Replays another player's hero in town from one pending TownAction: ReserveTownAction stores it,
 * and the registered state handler for the hero's current state consumes it on its next frame and
 * resets it. Only one action is kept, so a newer reservation overwrites one not yet consumed. The
 * IDLE handler also hides or shows the hero depending on its distance from the local hero.
 */
using UnityEngine;

/// <summary>
/// A type of None means that nothing is pending.
/// </summary>
public struct TownAction
{
	public enum eType
	{
		None,
		
		Idle,

		MoveTo,
		
		SocialAction,
	}
	
	public eType type;
	
	public Vector3 pos;
	public Vector3 dir;
	/// <summary>
	/// Carries the social id for SocialAction.
	/// </summary>
	public int param1;
	
	public void Reset()
	{
		type = eType.None;
		pos = Vector3.zero;
		// Resets the facing to forward rather than zero, so Look always gets a usable direction.
		dir = Vector3.forward;
		param1 = 0;
	}
	
}

public class TownUserHeroCtrl : _BaseCtrl
{
	protected _BaseHero m_Hero;
	
	protected TownAction m_CurTownAction;
	
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);
		
		m_Hero = (_BaseHero)m_OwnerScript;
		
		RegistStateHandler((int)_BaseCtrl.CtrlState.IDLE, Idle_Update);
		RegistStateHandler((int)_BaseCtrl.CtrlState.MOVETO, MoveTo_Update);
		
		RegistStateHandler((int)_BaseCtrl.CtrlState.TOWN_SOCIAL_LOOP, TownSocialLoop_Update);
		
		m_CurTownAction.Reset();
	}
	
	/// <summary>
	/// Overwrites any pending action, consumed or not.
	/// </summary>
	public void ReserveTownAction(TownAction.eType type, Vector3 pos, Vector3 dir, int param1 = 0)
	{
		m_CurTownAction.type = type;
		m_CurTownAction.pos = pos;
		m_CurTownAction.dir = dir;
		m_CurTownAction.param1 = param1;
		
		if (m_CurTownAction.type == TownAction.eType.Idle)
		{
			float dist = Vector3.Distance(((Component)m_Hero).transform.position, pos);
			// An idle report 0.1 or more from the current position becomes a MoveTo, so the hero
			// walks there instead of snapping. Under 0.1, it stays an idle.
			if (dist >= 0.1f)
				m_CurTownAction.type = TownAction.eType.MoveTo;
		}
	}

	public virtual void Idle_Update(float delta)
	{
		// 플레이어 영웅의 현재 거리 검사하여 Culling 처리 한다.
		
		float dist = PlayHelper.GetDistance(ObjectManager.m_MyHero, ((Component)m_Hero).gameObject);
		if (dist >= GeneralDefine.m_TownUserCullingRange)
		{
			// Culling: the hero is hidden at or beyond the culling range and shown again within
			// it.
			if (((Component)m_Hero).gameObject.activeSelf)
			{
				m_Hero.HideInTown();
			}
		}
		else
		{
			if (((Component)m_Hero).gameObject.activeSelf == false)
			{
				m_Hero.ShowInTown();
				// Re-entering IDLE after ShowInTown restarts the idle state for the now-visible
				// hero.
				m_Hero.ChangeState((int)_BaseCtrl.CtrlState.IDLE, null);
			}
		}
		
		if (m_CurTownAction.type == TownAction.eType.MoveTo)
		{
			SendObjMsgHelper.SendMsg_MoveTo(m_Hero.GetName(), m_Hero.GetName(), m_Hero.transform.position, m_CurTownAction.pos);
			
			m_CurTownAction.Reset();
		}
		else if (m_CurTownAction.type == TownAction.eType.SocialAction)
		{
			// For a hidden hero the social action is dropped, but it is still cleared.
			if (((Component)m_Hero).gameObject.activeSelf)
			{
				((Component)m_Hero).transform.position = m_CurTownAction.pos;
				m_Hero.Look(m_CurTownAction.dir);
				
				m_Hero.SetCurTownSocialId(m_CurTownAction.param1);
				m_Hero.ChangeState((int)_BaseCtrl.CtrlState.TOWN_SOCIAL, null);
			}

			m_CurTownAction.Reset();
		}

	}

	public virtual void MoveTo_Update(float delta)
	{
		// 플레이어 영웅을 보이는 상태로 전환한다.
		if (((Component)m_Hero).gameObject.activeSelf == false)
		{
			m_Hero.ShowInTown();
		}
		
		if (m_CurTownAction.type == TownAction.eType.MoveTo)
		{
			SendObjMsgHelper.SendMsg_MoveTo(m_Hero.GetName(), m_Hero.GetName(), m_Hero.transform.position, m_CurTownAction.pos);
			
			m_CurTownAction.Reset();
		}
	}

	public void TownSocialLoop_Update(float delta)
	{
		// 자신의 소셜모션 진행중 다른 사람에게 정보를 받은 경우. 잘못된 문제를 해결함.
		if (m_CurTownAction.type == TownAction.eType.Idle)
		{
			float dist = PlayHelper.GetDistance(ObjectManager.m_MyHero, ((Component)m_Hero).gameObject);
			if (dist < GeneralDefine.m_TownUserCullingRange)
			{
				if (((Component)m_Hero).gameObject.activeSelf == false)
				{
					m_Hero.ShowInTown();
				}
			}
			// The player stopped where it stood, so its hero leaves the pose; IDLE culls it by range.
			m_Hero.ChangeState((int)_BaseCtrl.CtrlState.IDLE, null);
			
			m_CurTownAction.Reset();
			
		}
		else if (m_CurTownAction.type == TownAction.eType.SocialAction)
		{
			if (((Component)m_Hero).gameObject.activeSelf == true)
			{
				// When the same social id is already playing, it is not restarted, and the action
				// is just cleared.
				if (m_Hero.GetCurTownSocialId() != m_CurTownAction.param1)
				{
					((Component)m_Hero).transform.position = m_CurTownAction.pos;
					m_Hero.Look(m_CurTownAction.dir);

					m_Hero.SetCurTownSocialId(m_CurTownAction.param1);
					m_Hero.ChangeState((int)_BaseCtrl.CtrlState.TOWN_SOCIAL, null);
				}
				
			}
			m_CurTownAction.Reset();
		}
		else if (m_CurTownAction.type == TownAction.eType.MoveTo)
		{
			// A MoveTo received during a social pose sends the hero walking to the reported
			// position.
			SendObjMsgHelper.SendMsg_MoveTo(m_Hero.GetName(), m_Hero.GetName(), m_Hero.transform.position, m_CurTownAction.pos);
			
			m_CurTownAction.Reset();
		}

	}
	
	
}

using UnityEngine;

/// <summary>
/// Box zone that starts its action triggers once, when the local hero walks in. The entry is sent
/// as a TrigAction message from that hero, so every client runs DoProcAction for the same trigger
/// (found by its object name in the current zone). Triggers that ask for it (IsPreOrderTrig, the
/// cinemas) are started before the others.
/// </summary>
public class HeroEnterTrig : _BaseTrig
{
	public GameObject[]		m_ActionTriggers;

	protected BoxCollider	m_BoxCol = null;
	protected bool			m_bDone;

	public override void Init()
	{
		base.Init();

		m_bDone = false;

		m_BoxCol = gameObject.GetComponent<BoxCollider>();
		if (m_BoxCol == null)
		{
			Debug.LogError("Not Found BoxCollider");
			return;
		}
		m_BoxCol.enabled = true;
	}

	/// <summary>
	/// After a hero is reborn: a trigger that has not fired yet is armed again.
	/// </summary>
	public override void OnRefresh()
	{
		base.OnRefresh();

		if (m_BoxCol != null)
		{
			m_BoxCol.enabled = !m_bDone;
		}
	}

	/// <summary>
	/// Starts the action triggers; a trigger that already fired does nothing.
	/// </summary>
	public void DoProcAction()
	{
		if (m_bDone)
		{
			return;
		}
		m_bDone = true;

		if (m_BoxCol != null)
		{
			m_BoxCol.enabled = false;
		}

		if (m_ActionTriggers == null)
		{
			return;
		}

		for (int i = 0; i < m_ActionTriggers.Length; i++)
		{
			if (IsPreOrder(m_ActionTriggers[i]))
			{
				m_ActionTriggers[i].SendMessage("OnAction");
			}
		}

		for (int i = 0; i < m_ActionTriggers.Length; i++)
		{
			if (m_ActionTriggers[i] != null && !IsPreOrder(m_ActionTriggers[i]))
			{
				m_ActionTriggers[i].SendMessage("OnAction");
			}
		}
	}

	protected bool IsPreOrder(GameObject trigObj)
	{
		if (trigObj == null)
		{
			return false;
		}

		_BaseTrig trig = trigObj.GetComponent<_BaseTrig>();
		return (trig != null && trig.IsPreOrderTrig());
	}

	protected void OnTriggerEnter(Collider collision)
	{
		if (m_bDone)
		{
			return;
		}

		if (collision.gameObject.layer != (int)EnumDefine.eLayer.Hero)
		{
			return;
		}

		_BaseHero hero = collision.gameObject.GetComponent<_BaseHero>();
		if (hero == null)
		{
			return;
		}

		// Each client reports only its own hero; the others learn of it through the message.
		if (!PlayHelper.IsMyHero(hero.GetName()))
		{
			return;
		}

		m_BoxCol.enabled = false;

		SendObjMsgHelper.SendMsg_TrigAction(hero.GetName(), hero.GetName(), gameObject.name);
	}
}

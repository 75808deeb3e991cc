/*
 * Forwards named event calls from this object to a parent GameObject, passing each one on only
 * when its uid argument matches the uid of the parent's _BaseMonster. SetParent stores the parent
 * and copies that uid, so it must run before any handler is called with a matching uid. Each
 * handler then applies the same test and, on a match, sends a message with its own method name to
 * the parent. A call that reaches several of these components only gets through on the one whose
 * stored uid equals the argument.
 */
using UnityEngine;

public class MonsterFBX : MonoBehaviour {
	
	/// <summary>
	/// Stays null until SetParent runs, and every handler dereferences it once its uid test passes.
	/// </summary>
	private GameObject m_Parent = null;
	/// <summary>
	/// Copied once in SetParent, so a later change to the parent's uid is not seen here until
	/// SetParent is called again.
	/// </summary>
	private int m_ParentUid = 0;
	
	/// <summary>
	/// The parent must carry a _BaseMonster, since its uid is read right away.
	/// </summary>
	public void SetParent( GameObject parent )
	{
		m_Parent = parent;
		
		_BaseMonster component = m_Parent.GetComponent<_BaseMonster>();
		m_ParentUid = component.GetUid();
	}

    public void OnAdventEvt(int uid)
    {
		// For example, with a stored uid of 7, a call with 3 returns with no effect and a call
		// with 7 is forwarded.
		if( m_ParentUid != uid )
			return;
			
        // SendMessage with no argument calls a method of this name on every script of the parent,
        // and it logs an error if none of them has one.
        m_Parent.SendMessage("OnAdventEvt");
    }
	
	public void OnDieEvt(int uid)
	{
		if( m_ParentUid != uid )
			return;
			
		m_Parent.SendMessage("OnDieEvt");
	}

    public void OnAdventEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnAdventEnd");
    }

    public void OnAttackedHit(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnAttackedHit");
    }

    public void OnAttackedEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnAttackedEnd");
    }

    public void OnSkillEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnSkillEnd");
    }

    public void OnSkillOn(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnSkillOn");
    }

    public void OnSkillOff(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnSkillOff");
    }

    public void OnDieEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnDieEnd");
    }
	
    public void OnSkillReadyEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnSkillReadyEnd");
    }

    public void OnSkillMoveStart(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnSkillMoveStart");
    }

    public void OnSkillMoveEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnSkillMoveEnd");
    }

    public void OnMoveHit(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnMoveHit");
    }

    public void OnJumpOutHit(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnJumpOutHit");
    }

    public void OnJumpInHit(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnJumpInHit");
    }

    public void OnFlightAroundEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnFlightAroundEnd");
    }

    /// <summary>
    /// The numbered cinema handlers each forward to the parent method with the same number.
    /// </summary>
    public void OnCinemaEff_1(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnCinemaEff_1");
    }

    public void OnCinemaEff_2(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnCinemaEff_2");
    }

    public void OnCinemaEff_3(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnCinemaEff_3");
    }

    public void OnSpellHit(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnSpellHit");
    }

    public void OnSpellEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnSpellEnd");
    }
	
    public void OnPowerUpHit(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnPowerUpHit");
    }
    /// <summary>
    /// Same filter and forwarding as every handler above, ending the set.
    /// </summary>
    public void OnPowerUpEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnPowerUpEnd");
    }
}

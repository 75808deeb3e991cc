/*
 * Passes named event calls on to a parent GameObject holding a _BasePet, and only when the call's
 * uid matches the uid copied from that parent in SetParent. SetParent must run first, and each
 * handler forwards its own name through SendMessage.
 */
using UnityEngine;

public class PetFBX : MonoBehaviour
{
	private GameObject m_Parent = null;
	private int m_ParentUid = 0;
	
	public void SetParent( GameObject parent )
	{
		m_Parent = parent;
		
		// The parent must carry a _BasePet, because its uid is read here.
		_BasePet component = m_Parent.GetComponent<_BasePet>();
		m_ParentUid = component.GetUid();
	}
	
    public void OnSkillEnd(int uid)
	{
		// Calls with any other uid return quietly, so only the matching pet's parent hears the
		// event.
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

    /// <summary>
    /// This lobby handler is found only in this pet relay; the monster relay has no handler of this
    /// name.
    /// </summary>
    public void OnLobbyActionEnd(int uid)
    {
		if( m_ParentUid != uid )
			return;
			
        m_Parent.SendMessage("OnLobbyActionEnd");
    }
}

/*
 * Sits on a hero's model and forwards its animation events to the parent hero object. SetParent
 * stores the parent and caches the uid of its _BaseHero component; each event method then compares
 * the uid it receives with that cached value and, on a match, sends a message of the same name to
 * the parent. Events with another uid are ignored, and no handler checks m_Parent, so SetParent
 * has to be called before the first event.
 */
using UnityEngine;

public class HeroFBX : MonoBehaviour
{
	private GameObject m_Parent;
	private int m_ParentUid;
	
	
	/// <summary>
	/// The parent must have a _BaseHero component: GetComponent returns null otherwise, and reading
	/// its uid then throws.
	/// </summary>
	public void SetParent(GameObject parent)
	{
		m_Parent = parent;
		
		_BaseHero heroScript = m_Parent.GetComponent<_BaseHero>();
		m_ParentUid = heroScript.GetUid(); 
	}
	
	public void OnRunLeft(int uid)
	{
		// Before SetParent m_ParentUid is still 0, so only an event carrying uid 0 would get past
		// this check to the unset parent.
		if(m_ParentUid != uid){
			return;
		}
		
		// SendMessage uses Unity's default RequireReceiver option, so an error is logged if no
		// component on the parent has a method with this name.
		m_Parent.SendMessage("OnRunLeft");
	}
	
	public void OnRunRight(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnRunRight");
	}
	
	public void OnRushEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnRushEnd");
	}
	
	/// <summary>
	/// Every handler below follows the same pattern; the message string must match the receiving
	/// method's name exactly, since SendMessage looks it up by name at runtime.
	/// </summary>
	public void OnAttackedHit(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnAttackedHit");
	}
	
	public void OnAttackMoveStart(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnAttackMoveStart");
	}
	
	public void OnAttackMoveEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnAttackMoveEnd");
	}
	
	public void OnAttackReady(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnAttackReady");
	}
	
	public void OnAttackOn(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnAttackOn");
	}
	
	public void OnAttackEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnAttackEnd");
	}
	
	public void OnRushMoveStart(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnRushMoveStart");
	}
	
	public void OnRushMoveEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnRushMoveEnd");
	}
	
	public void OnRushHit(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnRushHit");
	}
	
	/// <summary>
	/// Skill events are relayed like the rest; nothing here checks whether a skill is running, so
	/// the order of OnSkillOn, OnSkillOff and OnSkillEnd is set by the animation and the parent.
	/// </summary>
	public void OnSkillEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnSkillEnd");
	}
	
	public void OnSkillMoveStart(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnSkillMoveStart");
	}
	
	public void OnSkillMoveEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnSkillMoveEnd");
	}
	
	public void OnSkillOn(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnSkillOn");
	}
	
	public void OnSkillOff(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnSkillOff");
	}
	
	public void OnSkillSlowStart(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnSkillSlowStart");
	}
	
	public void OnSkillSlowEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnSkillSlowEnd");
	}
	
	/// <summary>
	/// Like every handler, this one passes nothing on from the uid; the parent receives a message
	/// with no argument.
	/// </summary>
	public void OnWakeEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnWakeEnd");
	}
	
	public void OnJumpOutEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnJumpOutEnd");
	}
	
	public void OnJumpInEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnJumpInEnd");
	}
	
	public void OnJumpInHit(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnJumpInHit");
	}
	
	public void OnSocialActionEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnSocialActionEnd");
	}
	
	public void OnDashAttackEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnDashAttackEnd");
	}
	
	public void OnDashAttackMoveStart(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnDashAttackMoveStart");
	}
	
	public void OnDashAttackMoveEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnDashAttackMoveEnd");
	}
	
	public void OnDashAttackOn(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnDashAttackOn");
	}
	
	public void OnEnterTownEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnEnterTownEnd");
	}
	
	public void OnExitTownEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnExitTownEnd");
	}
	
	public void OnEnterTrainingEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnEnterTrainingEnd");
	}
	
	/// <summary>
	/// The three intro hit events are separate methods because the message carries no argument, so
	/// the index can only travel in the method name.
	/// </summary>
	public void OnIntroActionHit_1(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnIntroActionHit_1");
	}
	
	public void OnIntroActionHit_2(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnIntroActionHit_2");
	}
	
	public void OnIntroActionHit_3(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnIntroActionHit_3");
	}
	
	public void OnPetSkillStartEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnPetSkillStartEnd");
	}
	
	public void OnPetSkillFinishHit(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnPetSkillFinishHit");
	}
	
	public void OnPetSkillFinishEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnPetSkillFinishEnd");
	}
}

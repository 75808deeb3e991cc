/*
 * Relays animation events from a model to its parent effect object as same-named messages,
 * dropping any event whose uid differs from the parent BaseEff's uid; SetParent must run before
 * the first event.
 */
using UnityEngine;

public class EffFBX : MonoBehaviour
{
	private GameObject m_Parent;
	private int m_ParentUid;
	
	
	public void SetParent(GameObject parent)
	{
		m_Parent = parent;
		
		BaseEff baseEff = m_Parent.GetComponent<BaseEff>();
		m_ParentUid = baseEff.GetUid(); 
	}
	
	public void OnAniEnd(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnAniEnd");
	}
	
	public void OnAniHit(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnAniHit");
	}
	
	public void OnCamHit(int uid)
	{
		if(m_ParentUid != uid){
			return;
		}
		
		m_Parent.SendMessage("OnCamHit");
	}
}

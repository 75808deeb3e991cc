/*
 * One selectable hair entry in a customization grid: the owning list pushes parent, job and a
 * 1-based id into it, SetInfo looks up the sprite, and PushSelf reports the id back to the
 * parent's SelectHair.
 */
using UnityEngine;

public class Hero_CustomizeHair_UnitUI : MonoBehaviour 
{
	//UI
	private GameObject m_Parent = null;
	public UISprite m_MainImg = null;
	public GameObject m_SelectObj = null;
	
	//private
	private int m_ID = 0;
	private UISprite m_Sprite = null;

	private EnumDefine.JobT m_JobT = EnumDefine.JobT.None;

	//----------------
	void OnDestroy()
	{
		m_Parent = null;
		m_MainImg = null;
		m_SelectObj = null;
	}
	
	void Start ()
	{
		
	}
	public void SetParent(GameObject parent)
	{
		m_Parent = parent;
	}
	public void SetJobT(EnumDefine.JobT jobT)
	{
		m_JobT = jobT;
	}
	public void SetInfo(int index)
	{
		m_ID = index;
		// Reads m_JobT, so SetJobT must run first or the lookup uses JobT.None.
		m_MainImg.spriteName = FileManager.findChHairUIData(index, m_JobT);
	}
	public void PushSelf()
	{
		if (m_Parent != null)
		{
			m_Parent.SendMessage("SelectHair", m_ID);
		}
	}
	public void Select(bool bSelect)
	{
		if(bSelect)
		{
			m_SelectObj.SetActive(true);
		}
		else
		{
			m_SelectObj.SetActive(false);
		}
	}

	void Update ()
	{
	
	}
	
}

using UnityEngine;

/// <summary>
/// One entry in a face-choice grid (the face list of Hero_CustomizeUI); it reports taps to its
/// parent and shows or hides its own selection frame, as the hair entries do.
/// </summary>
public class Hero_CustomizeFace_UnitUI : MonoBehaviour 
{
	//UI
	private GameObject m_Parent = null;
	public UISprite m_MainImg = null;
	public GameObject m_SelectObj = null;
	
	//private
	private int m_ID = 0;

	private EnumDefine.JobT m_JobT = EnumDefine.JobT.None;

	//----------------
	void OnDestroy()
	{
		m_Parent = null;
		m_MainImg = null;
		m_SelectObj = null;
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
		// SetJobT must run first, since the sprite lookup uses the current job.
		m_MainImg.spriteName = FileManager.findChFaceUIData(index, m_JobT);
	}
	public void PushSelf()
	{
		if (m_Parent != null)
		{
			// The parent receives the 1-based index set by SetInfo.
			m_Parent.SendMessage("SelectFace", m_ID);
		}
	}
	public void Select(bool bSelect)
	{
		m_SelectObj.SetActive(bSelect);
	}
}

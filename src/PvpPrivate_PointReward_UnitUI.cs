/*
 * One row of the point-reward list: SetInfo, sent by the parent popup, shows only the display
 * object whose index equals the entry's ObjIdx and writes the entry name; a null entry is logged
 * and leaves the row unchanged.
 */
using UnityEngine;

public class PvpPrivate_PointReward_UnitUI : MonoBehaviour {
	
	#region Variables
	// Edit in Editor
	public GameObject[] 	m_DisplayObj;
	public UILabel			m_LabelName;
	
	#endregion Variables
	
	
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelName );
	}
	
	void OnDestroy()
	{
		for(int i = 0 ; i < m_DisplayObj.Length ; ++i)
			m_DisplayObj[i] = null;
		m_DisplayObj = null;
		m_LabelName = null;
	}
	
	void Start () 
	{
	
	}
	
	public void SetInfo( PvpPointRewardData Info )
	{
		if(Info == null)
		{
			SDebug.Log("Data Null");
			return;
		}
		
		for(int i = 0 ; i < m_DisplayObj.Length ; ++i)
		{
			if(Info.ObjIdx == i)
				m_DisplayObj[i].SetActive(true);
			else
				m_DisplayObj[i].SetActive(false);
		}
		
		m_LabelName.text = Info.Name;
	}
	
	void Update () 
	{
	
	}
}

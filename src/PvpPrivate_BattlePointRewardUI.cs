/*
 * Reward list popup: on start it sets the title text and fills one display slot per point-reward
 * entry, activating slot i and sending it entry i through a SetInfo message. The close button only
 * hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpPrivate_BattlePointRewardUI : MonoBehaviour {
	
	#region Variables
	
	// Edit in the Editor
	public UILabel 		m_LabelTitle;
	public GameObject[] m_DisplayObj;
	
	#endregion Variables
	
	void Awake ()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle );
	}
	
	void OnDestroy()
	{
		for(int i = 0 ; i < m_DisplayObj.Length ; ++i)
			m_DisplayObj[i] = null;
		m_DisplayObj = null;
		m_LabelTitle = null;
	}
	
	void Start () 
	{
		UIHelper.SetContent( m_LabelTitle , 492 , true);
		
		List<PvpPointRewardData> temp = FileManager.GetPvp11PointRewardDataList();
		for(int i = 0 ; i < temp.Count ; ++i)
		{
			m_DisplayObj[i].SetActive(true);
			m_DisplayObj[i].SendMessage("SetInfo" , temp[i]);
		}
		
	}
	
	void Update () 
	{
	
	}
	
	public void PushCloseBtn()
	{
		gameObject.SetActive(false);
	}
	
}

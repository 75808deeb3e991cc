/*
 * Shows the team PvP battle point reward table in a popup. Start activates one display slot per
 * reward entry and hands each slot its data through SendMessage("SetInfo"). PushCloseBtn only
 * hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpTeam_BattlePointRewardUI : MonoBehaviour 
{
	public GameObject[]	m_DisplayObj;
	
	public UILabel m_LabelTitle;
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
	}

	void OnDestroy()
	{
		for (int i = 0; i < m_DisplayObj.Length; ++i)
		{
			m_DisplayObj[i] = null;
		}
		m_DisplayObj = null;
		m_LabelTitle = null;
	}

	// Use this for initialization
	void Start () 
	{
		UIHelper.SetContent(m_LabelTitle, 502, true);
		List<PvpPointRewardData> rewardList = FileManager.GetPvp33PointRewardDataList();
		// Entry i goes to slot i, so m_DisplayObj needs at least as many slots as the reward list
		// has entries. Slots beyond the list keep their editor state.
		for (int i = 0; i < rewardList.Count; ++i)
		{
			m_DisplayObj[i].SetActive(true);
			m_DisplayObj[i].SendMessage("SetInfo", rewardList[i]);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void PushCloseBtn()
	{
		this.gameObject.SetActive(false);
	}
}

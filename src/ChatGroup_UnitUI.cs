/*
 * One group slot: it stores a group's ID and name and shows the name and player count. ChatGroupUI
 * writes the labels directly and calls SetGroupID. SetGroupName is the only path that stores the
 * name that GetGroupName returns.
 */
using UnityEngine;

public class ChatGroup_UnitUI : MonoBehaviour {


	public UILabel m_LabelGroupName;
	public UILabel m_LabelPlayerCount;

	string m_strGroupName;
	int m_iGroupID;

	#region UnityCallbackFunction
	void Awake()
	{
        UIHelper.ResetUILabelContent(m_LabelGroupName);
        UIHelper.ResetUILabelContent(m_LabelPlayerCount);
	}

	public string GetGroupName()
	{
		return m_strGroupName;
	}

	public int GetGroupID()
	{
		return m_iGroupID;
	}

	void Start()
	{
	}
	
	void Update()
	{
	}

	void OnDestroy()
	{
		m_LabelGroupName = null;
		m_LabelPlayerCount = null;
	}
	#endregion

	public void SetGroupName(string strName)
	{
		// Stores the name for GetGroupName and shows it on the label in the same step.
		m_strGroupName = strName;
		m_LabelGroupName.text = strName;
	}

	public void SetGroupID(int iID)
	{
		m_iGroupID = iID;
	}

	public void SetPlayerCount(int iPlayerCount)
	{
		m_LabelPlayerCount.text = iPlayerCount.ToString();
	}
}

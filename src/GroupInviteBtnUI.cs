/*
 * Shows a marker on the group invite button while PlayerDataManager holds any pending group
 * invites, and forwards a press to the object named "_LobbyScene".
 */
using System.Collections.Generic;
using UnityEngine;

public class GroupInviteBtnUI : MonoBehaviour 
{
	public GameObject m_newObj = null;
	public UILabel m_LabelGroup;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelGroup);
	}

	void OnDestroy()
	{
		m_newObj = null;
		m_LabelGroup = null;
	}

	void OnEnable()
	{
		CheckInvite();	
	}

	/// <summary>
	/// Runs on every enable, and because it is public it can also be called from outside to check
	/// the list again.
	/// </summary>
	public void CheckInvite()
	{
		List<GroupInvite> m_GroupChatInviteList = PlayerDataManager.GetGroupChatInviteList();
		if(m_GroupChatInviteList.Count != 0)
		{
			ShowNewInvite(true);
		}
		else
		{
			ShowNewInvite(false);
		}
	}

	void Start()
	{
		UIHelper.SetContent(m_LabelGroup, 905); // grpup invite
	}

	public void ShowNewInvite(bool isShow)
	{
		m_newObj.SetActive(isShow);
	}

	public void PushGroupInviteBtn()
	{
		// If no object with that name exists, the press does nothing.
		GameObject lobbyManagerObj = GameObject.Find("_LobbyScene");
		if (lobbyManagerObj != null)
		{
			lobbyManagerObj.SendMessage ("PushGroupInvite");
		}
	}
}

/*
 * Shows one chat group's name, member count and member list, lets the player leave or disband it,
 * and searches for players by nickname in a second scrolling list. Work is deferred through three
 * flags that Update checks every frame. OnEnable raises the refresh flag, and its handler copies
 * the members from the stored group and raises the display flag, so both steps run in the same
 * Update. SetGroupInfo and SetChatGroupUI must have supplied the group and the parent list before
 * then, because the refresh, leave, disband and reply handlers dereference them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GroupInfoUI : MonoBehaviour
{
	public UILabel m_LabelGroupName;
	public UILabel m_LabelGroupUserCount;
	public UILabel m_LabelGroupInvite;
	public UILabel m_LabelLeave;
	public UILabel m_LabelDissolve;
	public UILabel m_LabelNickNameDesc;

	public GameObject[] m_objLeaveBtn;

	public UIDraggablePanel2 m_DraggablePanel2;
	public UIDraggablePanel2 m_FindUserDraggablePanel2;

	public UIInput m_UIInputNickName;

	bool m_bRequestGroupUserInfo = false;
	bool m_bRequestFindUserInfo = false;
	bool m_IsHost = false;
	bool m_bRefleshUserInfo = false;

	List<PlayerDataManager.GameFriendInfo> m_GroupUserInfoList = new List<PlayerDataManager.GameFriendInfo>();
	List<PlayerDataManager.GameMakeFriendInfo> m_GroupFindUserInfoList = new List<PlayerDataManager.GameMakeFriendInfo>();

	ChatGroupInfo m_GroupInfo;
	ChatGroupUI m_ChatGroupUI;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelGroupName);
		UIHelper.ResetUILabelContent(m_LabelGroupUserCount);
		UIHelper.ResetUILabelContent(m_LabelGroupInvite);
		UIHelper.ResetUILabelContent(m_LabelLeave);
		UIHelper.ResetUILabelContent(m_LabelDissolve);
		UIHelper.ResetUILabelContent(m_LabelNickNameDesc);
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		SetLocalize();
		m_bRefleshUserInfo = true;
	}

	void OnDestoy()
	{
		m_LabelGroupUserCount = null;
		m_LabelGroupInvite = null;
		m_LabelLeave = null;
		m_LabelDissolve = null;
		m_UIInputNickName = null;
		m_LabelGroupName = null;
		m_DraggablePanel2 = null;
		m_FindUserDraggablePanel2 = null;
	}

	void Start()
	{
		// The nickname input's character limit comes from the Min value of the "MNICK" global
		// reference, truncated to int.
		m_UIInputNickName.characterLimit = (int)FileManager.findGlobalRefFromId("MNICK").Min;
	}


	/// <summary>
	/// The checks run in this order, so a refresh raised here triggers its display request within
	/// the same frame rather than the next one.
	/// </summary>
	void Update()
	{
		if (m_bRefleshUserInfo)
		{
			m_bRefleshUserInfo = false;
			RefleshGroupUser();
		}
		if (m_bRequestGroupUserInfo)
		{
			m_bRequestGroupUserInfo = false;
			RequestGroupUserInfo();
		}
		if (m_bRequestFindUserInfo)
		{
			m_bRequestFindUserInfo = false;
			RequestFindUserInfo();
		}
	}

	void SetLocalize()
	{
		UIHelper.SetLabelContent(m_LabelGroupInvite, 905, false);


		UIHelper.SetLabelContent(m_LabelLeave, 906, false);
		UIHelper.SetLabelContent(m_LabelDissolve, 906, true);
		UIHelper.SetLabelContent(m_LabelNickNameDesc, 190, false);
	}

	public void PushLeaveBtn()
	{
		// Only the confirm callback is passed, and LeaveOK sends the request with the stored
		// group's ID cast to uint.
		UIHelper.PopupUI_SmallSell(987, LeaveOK, null, false);
	}

	public void PushDissolveBtn()
	{
		UIHelper.PopupUI_SmallSell(986, DissolveOK, null, false);
	}

	void LeaveOK()
	{
		TcpSendHelper.Instance.sendMsg_LeaveGroupReq((uint)m_GroupInfo.m_iGroupID);
	}

	void DissolveOK()
	{
		TcpSendHelper.Instance.sendMsg_DisbandGroupReq((uint)m_GroupInfo.m_iGroupID);
	}

	#region Leave
	/// <summary>
	/// Handles the reply to a leave by removing the group's slot from the parent list, setting the
	/// current group to an empty one with ID 0, and then closing this panel.
	/// </summary>
	void recvLeave(int groupID)
	{
		m_ChatGroupUI.DeleteGroupSlot(groupID);
		ChatGroupInfo emptyInfo = new ChatGroupInfo();
		emptyInfo.m_iGroupID = 0;
		PlayerDataManager.SetCurrentGroup(emptyInfo);
		PushBackBtn();
	}

	void recvDisband(int groupID)
	{
		m_ChatGroupUI.DeleteGroupSlot(groupID);
		ChatGroupInfo emptyInfo = new ChatGroupInfo();
		emptyInfo.m_iGroupID = 0;
		PlayerDataManager.SetCurrentGroup(emptyInfo);
		PushBackBtn();
	}

	#endregion

	void SetGroupInfo(ChatGroupInfo info)
	{
		m_GroupInfo = info;

		m_LabelGroupName.text = info.m_strGroupName;
		// Fills the count label from the group's player count and the GeneralDefine maximum, for
		// example 3 of the configured cap.
		UIHelper.SetContentArgs(m_LabelGroupUserCount, 905, true, info.m_iPlayerCount, GeneralDefine.m_GroupMaxJoinUser);
		PlayerDataManager.SetCurrentGroup(info);
	}

	void SetChatGroupUI(ChatGroupUI sc)
	{
		m_ChatGroupUI = sc;
	}

	/// <summary>
	/// Entry 0 is shown only to non-hosts and entry 1 only to the host, so the array needs at least
	/// two entries.
	/// </summary>
	void SetHost(bool bHost)
	{
		m_IsHost = bHost;
		m_objLeaveBtn[0].SetActive(!m_IsHost);
		m_objLeaveBtn[1].SetActive(m_IsHost);
	}

	public void PushBackBtn()
	{
		// Hides the search results, removes this panel's back-button registration and deactivates
		// the panel, and OnEnable registers it again on the next opening.
		m_FindUserDraggablePanel2.gameObject.SetActive(false);
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}

	public void OnSubmitNickName()
	{
		// Symbols are stripped before the comparison and the request, and the field is cleared
		// whatever the outcome.
		string message = NGUIText.StripSymbols(m_UIInputNickName.value);

		m_UIInputNickName.value = string.Empty;
		m_UIInputNickName.isSelected = false;

		m_UIInputNickName.value = string.Empty;
		m_UIInputNickName.isSelected = false;
		// It's a good idea to strip out all symbols as we don't want user input to alter colors, add new lines, etc.
		if (!string.IsNullOrEmpty(message))
		{
			// Searching for the player's own nickname shows a popup and sends nothing.
			if (message == PlayerDataManager.GetNickName())
			{
				UIHelper.PopupUI_SmallOk(327);
				return;
			}

			if(DebugForTestUI.IsLocalTest())
			{

			}
			else
			{
				// Earlier search results are cleared before the HTTP search is sent, and in local
				// test mode nothing is sent.
				PlayerDataManager.ResetFindFriend();
				HttpSendHelper.Instance.SendMsg_FindFriend(message);
			}
		}
		else
		{
			SDebug.Log("Null String");
		}
	}

	public void RefleshFindUser()
	{
		m_GroupFindUserInfoList = null;
		if (DebugForTestUI.IsLocalTest())
		{
			for (int kk = 0; kk < 5; kk++)
			{
			}
		}
		else
		{
			m_GroupFindUserInfoList = PlayerDataManager.GetGameMakeFriendtInfoList();
		}

		// The results panel is shown at once, but filling it waits for the next Update through the
		// flag.
		m_FindUserDraggablePanel2.gameObject.SetActive(true);

		m_bRequestFindUserInfo = true;
	}

	public void RequestFindUserInfo()
	{
		// Passes true as resetPos only when there are results.
		if (m_GroupFindUserInfoList.Count > 0)
		{
			SetDisplayFindUserInfo(true);
		}
		else
		{
			SetDisplayFindUserInfo(false);
		}
	}

	void SetDisplayFindUserInfo(bool resetPos)
	{
		List<PlayerDataManager.GameMakeFriendInfo> mergeList = null;
		mergeList = m_GroupFindUserInfoList;

		// The panel receives the item count and RefreshFindUserGridItem as the callback that fills
		// each item by its index.
		m_FindUserDraggablePanel2.Init(mergeList.Count, resetPos, RefreshFindUserGridItem);
	}

	public void RefreshFindUserGridItem(UIListItem item, int index)
	{
		List<PlayerDataManager.GameMakeFriendInfo> mergeList = null;
		mergeList = m_GroupFindUserInfoList;

		if (mergeList.Count <= 0)
		{
			return;
		}

		item.Target.SetActive(true);
		// The item receives its entry through a SendMessage call to a SetInfo method on its target
		// object.
		item.Target.SendMessage("SetInfo", mergeList[index]);
	}

	void RefleshGroupUser()
	{
		m_GroupUserInfoList = null;
		if (DebugForTestUI.IsLocalTest())
		{
			for (int kk = 0; kk < 5; kk++)
			{
			}
		}
		else
		{
			// The panel shares the group's member list rather than copying it.
			m_GroupUserInfoList = m_GroupInfo.m_Userinfo;
		}

		m_bRequestGroupUserInfo = true;
	}

	public void RequestGroupUserInfo()
	{
		if (m_GroupUserInfoList.Count > 0)
		{
			SetDisplayInfo(true);
		}
		else
		{
			SetDisplayInfo(false);
		}
	}

	void SetDisplayInfo(bool resetPos)
	{
		List<PlayerDataManager.GameFriendInfo> mergeList = null;
		mergeList = m_GroupUserInfoList;

		m_DraggablePanel2.Init(mergeList.Count, resetPos, RefreshGridItem);
	}

	public void RefreshGridItem(UIListItem item, int index)
	{
		List<PlayerDataManager.GameFriendInfo> mergeList = null;
		mergeList = m_GroupUserInfoList;

		if (mergeList.Count <= 0)
		{
			return;
		}

		item.Target.SetActive(true);
		item.Target.SendMessage("SetInfo", mergeList[index]);
	}
}

/*
 * A group chat tab with up to m_GroupSlot.Length groups, each with its own UITextList log and
 * selection highlight. OnEnable rebuilds m_ListGroup from PlayerDataManager's group list, fills
 * the slots through MakeSlot, and reselects the stored slot. A slot button switches to that group,
 * or opens the group's info popup if it is already current. OnSubmitTalk sends a line to the
 * selected group and echoes it in the line chat. The same index addresses the group list,
 * m_TextList, m_SelectGroupSlot and the slot buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatGroupInfo
{
	public int m_iGroupID;
	public string m_strGroupName = string.Empty;
	/// <summary>
	/// Compared with the player's account ID in GroupInfo to decide host rights.
	/// </summary>
	public int m_iHostAccountID;
	public int m_iPlayerCount;
	public List<PlayerDataManager.GameFriendInfo> m_Userinfo = new List<PlayerDataManager.GameFriendInfo>();  // 유저 정보 
}

public class ChatGroupUI : MonoBehaviour
{
	public UIButton m_objMakeGroupBtn;
	public GameObject m_objMakeGroupUI;
	public GameObject m_GroupChatUI;
	public ChatGroup_UnitUI[] m_GroupSlot;

	public GameObject[] m_SelectGroupSlot;
	public UITextList[] m_TextList;

	public UILabel m_LabelBtnChannel;
	public UILabel m_LabelBtnWhisper;
	public UILabel m_LabelBtnParty;
	public UILabel m_LabelBtnGuild;
	public UILabel m_LabelBtnGroup;

	public ChatInput m_ChatInputTalk;
	public UIInput m_UIInputTalk;
	public UILabel m_LabelTalk;
	public UILabel m_LabelGroupChat;
	public UILabel m_LabelMakeGroup;

	List<ChatGroupInfo> m_ListGroup = new List<ChatGroupInfo>();
	/// <summary>
	/// The index of the selected slot. -1 means no selection, which blocks sending.
	/// </summary>
	int m_CurSelectGroup = -1;
	#region UnityCallbackFunction
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelBtnChannel);
		UIHelper.ResetUILabelContent(m_LabelBtnWhisper);
		UIHelper.ResetUILabelContent(m_LabelBtnParty);
		UIHelper.ResetUILabelContent(m_LabelBtnGuild);
		UIHelper.ResetUILabelContent(m_LabelBtnGroup);

		UIHelper.ResetUILabelContent(m_LabelTalk);
		UIHelper.ResetUILabelContent(m_LabelGroupChat);
		UIHelper.ResetUILabelContent(m_LabelMakeGroup);
	}

	void OnDestroy()
	{
		m_LabelBtnChannel = null;
		m_LabelGroupChat = null;
		m_LabelMakeGroup = null;
		m_LabelBtnWhisper = null;
		m_LabelBtnParty = null;
		m_LabelBtnGuild = null;
		m_LabelBtnGroup = null;

		m_ChatInputTalk = null;
		m_UIInputTalk = null;
		m_LabelTalk = null;

		m_GroupChatUI = null;
	}
	#endregion

	void OnEnable()
	{
		RefleshGroup();
		// Restores the slot stored in PlayerDataManager, but only when groups exist.
		if (PlayerDataManager.GetGroupChatList().Count != 0)
			SetGroup(PlayerDataManager.GetCurrentGroupSlot());
		

		TextData TmpText = FileManager.findTextDataFromId(151);

		if (TmpText != null)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat(TmpText.name, PlayerDataManager.GetChanelID());
			m_LabelBtnChannel.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
		}
	}

	void Start()
	{
		RefreshLabel();
	}

	public void RefreshLabel()
	{
		UIHelper.SetLabelContent(m_LabelBtnWhisper, 152);
		UIHelper.SetLabelContent(m_LabelBtnGuild, 649);
		UIHelper.SetLabelContent(m_LabelTalk, 147, true);

		UIHelper.SetLabelContent(m_LabelBtnGroup, 926, true);
		UIHelper.SetLabelContent(m_LabelGroupChat, 904);
		UIHelper.SetLabelContent(m_LabelMakeGroup, 904, true);
		UIHelper.SetLabelContent(m_LabelBtnParty, 152, true);
	}

	void Update () {
	}

	
	public void ChangeGroup(int chatChannel)
	{
		TextData TmpText = FileManager.findTextDataFromId(149);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat(TmpText.name, chatChannel);
		// Here chatChannel is a slot index into m_TextList as well as the number formatted into
		// the notice.
		m_TextList[chatChannel].Add(GeneralDefine.m_SB.Replace("\\n","\n").ToString());
	}

	void RefleshGroup()
	{
		// Rebuilt from scratch. MakeSlot runs once per group through RecvMakeGroup and once more
		// afterwards, which covers an empty list.
		m_ListGroup.Clear();

		if (PlayerDataManager.GetGroupChatList() != null)
		{
			for (int i = 0; i < PlayerDataManager.GetGroupChatList().Count; i++)
			{
				RecvMakeGroup(PlayerDataManager.GetGroupChatList()[i]);
			}
		}

		MakeSlot();
	}

	#region Talk
	public void OnSubmitTalk()
	{
		if (PlayerDataManager.GetGroupChatList().Count == 0)
			return;

		if (m_CurSelectGroup == -1)
		{
			//GroupChat_FindUI	962	그룹메세지를 보낼 그룹을 선택해 주세요.
			UIHelper.PopupUI_SmallOk(962);
			return;
		}
		
		string StrResult = NGUIText.StripSymbols(m_UIInputTalk.value);
		if (!(StrResult == null || StrResult == string.Empty))
		{
			FileManager.ChatCheck(ref StrResult);

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", PlayerDataManager.GetNickName(), ": ", StrResult);
			m_UIInputTalk.value = GeneralDefine.m_SB.ToString();

			// Drops the send when the selected slot is past the end of the list, for example after
			// a group was removed.
			if(PlayerDataManager.GetGroupChatList().Count <= m_CurSelectGroup)
			{
				m_UIInputTalk.value = string.Empty;
				return;
			}

			ChatGroupInfo group_info = PlayerDataManager.GetGroupChatList()[m_CurSelectGroup];
			TcpSendHelper.Instance.sendMsg_GroupChatReq(group_info.m_iGroupID, PlayerDataManager.GetNickName(), StrResult);	

			// Looks the group up again by ID to get the name shown with the echoed line.
			string strGroup = PlayerDataManager.GetGroupChat(group_info.m_iGroupID).m_strGroupName;

			LineChatUI lineUI = UIHelper.GetLineChatUI();
			if (lineUI != null)
			{
				lineUI.PrintTalk(ChatUI.ChatT.GROUP, PlayerDataManager.GetNickName(), StrResult, strGroup);
			}
			else
			{
				SDebug.Log("Not Found ChatUI");
			}

			// Points the chat input at the selected group's log.
			m_ChatInputTalk.textList = m_TextList[m_CurSelectGroup];

			m_UIInputTalk.value = string.Empty;
		}

		m_UIInputTalk.isSelected = false;
	}
	#endregion

	void RecvMakeGroup(ChatGroupInfo group)
	{
		m_ListGroup.Add(group);

		MakeSlot();
	}

	public void ShowMemberInfo(int UID, EnumDefine.JobT jobT, string name)
	{
		if (DebugForTestUI.IsLocalTest())
		{
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_CharacterInfo(UID, (int)jobT, name);
		}
	}

	public void RecvShowMemberInfo(FriendUnitInfo info)
	{
		GameObject btnGo = GameObject.Find("_LobbyScene");
		if (btnGo != null)
		{
			LobbyScene lobbyScene = btnGo.GetComponent<LobbyScene>();
			lobbyScene.PushMiniFriendInfoBtn(info);
		}
	}

	void MakeSlot()
	{
		for (int i = 0; i < m_GroupSlot.Length; i++)
		{
			m_GroupSlot[i].gameObject.SetActive(false);
		}
		
		// Slots fill in list order. With 3 slots and 2 groups, slots 0 and 1 show, the third stays
		// hidden, and making a group stays enabled. With 3 groups, the button is disabled with its
		// label greyed.
		for (int i = 0; i < m_ListGroup.Count; i++)
		{
			m_GroupSlot[i].gameObject.SetActive(true);
			m_GroupSlot[i].m_LabelGroupName.text = m_ListGroup[i].m_strGroupName;
			m_GroupSlot[i].m_LabelPlayerCount.text = m_ListGroup[i].m_Userinfo.Count.ToString();
			m_GroupSlot[i].SetGroupID(m_ListGroup[i].m_iGroupID);
		}
		
		if (m_GroupSlot.Length <= m_ListGroup.Count)
		{
			m_objMakeGroupBtn.isEnabled = false;
			m_LabelMakeGroup.color = m_objMakeGroupBtn.disabledColor;
		}
		else
		{
			m_objMakeGroupBtn.isEnabled = true;
			m_LabelMakeGroup.color = m_objMakeGroupBtn.defaultColor;
		}
	}

	public void DeleteGroupSlot(int ID)
	{
		for (int i = 0; i < m_ListGroup.Count; i++ )
		{
			if (m_ListGroup[i].m_iGroupID == ID)
			{
				// Removing a group at or before the selection shifts or drops it, so the selection
				// is cleared and the stored slot falls back to 0.
				if (i <= m_CurSelectGroup)
				{
					m_CurSelectGroup = -1;
					PlayerDataManager.SetCurrentGroupSlot(0);
				}
				m_ListGroup.Remove(m_ListGroup[i]);
				MakeSlot();
			}	
			
			PlayerDataManager.RemoveGroupChatInfo(ID);
		
		}
	}

	void SelectGroup(int slot)
	{
		// Clicking a slot that is not the current group selects it. Clicking the current group
		// opens its info popup.
		if (PlayerDataManager.GetCurrentGroup().m_iGroupID != PlayerDataManager.GetGroupChatList()[slot].m_iGroupID)
		{
			SetGroup(slot);
		}
		else
		{
			GroupInfo(slot);
		}
	}

	void SetGroup(int slot)
	{
		m_CurSelectGroup = slot;
		PlayerDataManager.SetCurrentGroup(PlayerDataManager.GetGroupChatList()[slot]);
		PlayerDataManager.SetCurrentGroupSlot(slot);  // 현재 선택된 그룹 슬롯을 저장합니다

		// Only the selected slot's log and highlight stay active.
		for (int i = 0; i < m_TextList.Length; i++)
		{
			m_TextList[i].gameObject.SetActive(false);
		}
		m_TextList[slot].gameObject.SetActive(true);

		for (int i = 0; i < m_GroupSlot.Length; i++)
		{
			m_SelectGroupSlot[i].SetActive(false);
		}
		m_SelectGroupSlot[slot].SetActive(true);
	}

	#region UIButtonPush
	public void PushGroup_one()
	{
		SelectGroup(0);
		// Rebuild is sent to the slot's text list after selection, which may have just activated
		// it.
		m_TextList[0].SendMessage("Rebuild");
	}

	public void PushGroup_two()
	{
		SelectGroup(1);
		m_TextList[1].SendMessage("Rebuild");
	}

	public void PushGroupthree()
	{
		SelectGroup(2);
		m_TextList[2].SendMessage("Rebuild");
	}

	public void PushMakeGroup()
	{
		m_objMakeGroupUI.SetActive(true);	
		// Passing this lets the popup call back into this tab.
		m_objMakeGroupUI.SendMessage("SetChatGroupUI", this);
	}

	public void GroupInfo(int slot)
	{
		ChatGroupInfo info = PlayerDataManager.GetGroupChatList()[slot];

		// The player is host when their account ID equals the group's host ID.
		bool isHost = (info.m_iHostAccountID == PlayerDataManager.GetAccountID()) ? true : false;

		m_GroupChatUI.SetActive(true);	
		m_GroupChatUI.SendMessage("SetChatGroupUI", this);
		m_GroupChatUI.SendMessage("SetGroupInfo", info);
		m_GroupChatUI.SendMessage("SetHost", isHost);
	}
	#endregion
}

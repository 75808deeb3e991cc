using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Handlers of the chat (messenger) socket, registered in TcpDispatcher. What the chat server passes
/// on from other players (chat lines, notices, party invites, group events) comes in the message the
/// sender's request used, under the same command. Every handler returns 1 whatever the message says.
/// </summary>
public class TcpChatNetworkHandler
{
	/// <summary>
	/// Result of a successful chat server answer; the town server answers the same way
	/// (TcpTownNetworkHandler.ChangeCountryInTownHandler).
	/// </summary>
	private const uint RESULT_SUCCESS = 200;

	/// <summary>
	/// Set by HttpHandler.WaitFor_FriendList when it opens the chat socket during login. The
	/// connect answer that follows then ends the login in the title or character select scene.
	/// </summary>
	private static bool m_bChatConnectingLogin = false;

	private PBSerializer serializer = new PBSerializer();

	public TcpChatNetworkHandler()
	{
	}

	public static void SetChatConnectingLogin(bool bConnecting)
	{
		m_bChatConnectingLogin = bConnecting;
	}

	public int ConnectChatServerHandler(object data)
	{
		Packet.ConnectChatServerAns ans = serializer.Deserialize((MemoryStream)data, null, typeof(Packet.ConnectChatServerAns)) as Packet.ConnectChatServerAns;

		SDebug.Log("[ConnectChatServerAns] result:" + ans.result);

		// A new connection starts with no missed heartbeat, so NetworkCheckManager does not
		// reconnect it at once.
		TcpChatNetworks.Instance.heartbeatCount_ = 0;

		if (m_bChatConnectingLogin)
		{
			m_bChatConnectingLogin = false;

			// The same scene objects HttpHandler told "UpdateLabel_ChatServerConnecting" before it
			// connected. The login goes on whatever the result; the chat socket reconnects by itself.
			if (Application.loadedLevelName == "02_TitleScene")
			{
				GameObject titleSceneObj = GameObject.Find("TitleSceneMain");
				if (titleSceneObj != null)
				{
					titleSceneObj.SendMessage("RecvLoginInfoEnd");
				}
			}
			else if (Application.loadedLevelName == "09_CharacterSelectScene")
			{
				GameObject charSelectObj = GameObject.Find("_CharacterSelectScene");
				if (charSelectObj != null)
				{
					charSelectObj.SendMessage("RecvLoginInfoEnd");
				}
			}
		}

		return 1;
	}

	/// <summary>
	/// Answer to the heartbeat NetworkCheckManager sends every 10 seconds; it counts the ticks
	/// without an answer in heartbeatCount_ and reconnects after more than one.
	/// </summary>
	public int HeartBeatChatHandler(object data)
	{
		Packet.HeartBeatChatAns ans = serializer.Deserialize((MemoryStream)data, null, typeof(Packet.HeartBeatChatAns)) as Packet.HeartBeatChatAns;

		TcpChatNetworks.Instance.heartbeatCount_ = 0;

		return 1;
	}

	public int NoticeAllHandler(object data)
	{
		Packet.NoticeAllReq notice = (Packet.NoticeAllReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.NoticeAllReq));

		SDebug.Log("[NoticeAll] " + notice.message);

		ChatUI chat = UIHelper.GetChatUI();
		if (chat != null)
		{
			chat.PrintNotice(notice.message);
		}

		LineChatUI lineChat = UIHelper.GetLineChatUI();
		if (lineChat != null)
		{
			lineChat.PrintNotice(notice.message);
		}

		return 1;
	}

	/// <summary>
	/// A notice in two parts, such as who found an item and the item; shown as one item line.
	/// </summary>
	public int NoticeHandler(object data)
	{
		Packet.NoticeReq notice = (Packet.NoticeReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.NoticeReq));

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0} {1}", notice.msg1, notice.msg2);

		LineChatUI lineChat = UIHelper.GetLineChatUI();
		if (lineChat != null)
		{
			lineChat.PrintItemInfo(GeneralDefine.m_SB.ToString());
		}

		return 1;
	}

	/// <summary>
	/// A channel chat line. The sender's own line comes back this way too; ChatChannelUI does not
	/// print it when sending.
	/// </summary>
	public int ChannelChattingHandler(object data)
	{
		Packet.ChannelChattingReq chatMsg = (Packet.ChannelChattingReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.ChannelChattingReq));

		PrintTalk(ChatUI.ChatT.CHANNEL, chatMsg.nickname, chatMsg.message, -1, string.Empty);

		return 1;
	}

	public int WhisperChattingHandler(object data)
	{
		Packet.WhisperChattingAns chatMsg = serializer.Deserialize((MemoryStream)data, null, typeof(Packet.WhisperChattingAns)) as Packet.WhisperChattingAns;

		PrintTalk(ChatUI.ChatT.WHISPER, chatMsg.nickname, chatMsg.message, -1, string.Empty);

		return 1;
	}

	/// <summary>
	/// Answer to a chat channel change asked for outside town (ChatChannelUI.OnSubmitChannel).
	/// ChatChannelUI shows the new channel once the stored channel id changes.
	/// </summary>
	public int ChangeChannelHandler(object data)
	{
		Packet.ChangeChannelAns ans = serializer.Deserialize((MemoryStream)data, null, typeof(Packet.ChangeChannelAns)) as Packet.ChangeChannelAns;

		if (ans.result == RESULT_SUCCESS)
		{
			PlayerDataManager.SetChanelID((int)ans.channelid);
		}
		else
		{
			SDebug.Log("Error ChangeChannelHandler result : " + ans.result);
		}

		return 1;
	}

	/// <summary>
	/// Answer to sendMsg_ChangeCountryInChatReq, which opened the wait window. The chosen country
	/// is kept under "Chat_Lang", as the town answer does.
	/// </summary>
	public int ChangeCountryInChatHandler(object data)
	{
		UIHelper.ShowWaitWnd(false);

		Packet.ChangeCountryInChatAns ans = serializer.Deserialize((MemoryStream)data, null, typeof(Packet.ChangeCountryInChatAns)) as Packet.ChangeCountryInChatAns;

		if (ans.result == RESULT_SUCCESS)
		{
			PlayerPrefs.SetInt("Chat_Lang", (int)ans.country);
		}
		else
		{
			SDebug.Log("Error ChangeCountryInChatHandler result : " + ans.result);
		}

		return 1;
	}

	/// <summary>
	/// Another player invites this one into a party, raid or PvP team room.
	/// </summary>
	public int GameModeInviteCallHandler(object data)
	{
		Packet.GameModeInviteCallReq invite = (Packet.GameModeInviteCallReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.GameModeInviteCallReq));

		SDebug.Log("[GameModeInviteCall] from:" + invite.nickname + " mode:" + invite.gamemode + " room:" + invite.roomid);

		UIHelper.PopupUI_InviteParty((EnumDefine.GameModeT)(int)invite.gamemode, (int)invite.roomid, (int)invite.stageid, string.Empty);

		return 1;
	}

	/// <summary>
	/// The inviter took the invitation back.
	/// </summary>
	public int GameModeInviteCancelCallHandler(object data)
	{
		Packet.GameModeRejectCallReq cancel = (Packet.GameModeRejectCallReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.GameModeRejectCallReq));

		GameObject goInvite = UIManager.GetCommonUI(UIManager.CommonUI.ButtonInviteUI);
		if (goInvite != null)
		{
			Button_InviteUI inviteUI = goInvite.GetComponent<Button_InviteUI>();
			inviteUI.RecvCancelInvite(cancel.nickname);
		}

		return 1;
	}

	/// <summary>
	/// Another player asked this one to be friends (sent once its InviteFriend answer came): the
	/// request waits in the ready-accept list that Friend_GameMakeFriendUI shows, as the friend
	/// list answer's READYACCEPT entries do.
	/// </summary>
	public int FriendInviteCallHandler(object data)
	{
		Packet.FriendInviteCallReq invite = (Packet.FriendInviteCallReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.FriendInviteCallReq));

		List<PlayerDataManager.GameFriendInfo> readyAccept = PlayerDataManager.GetGameReadyAcceptInfoList();
		readyAccept.RemoveAll(x => x.m_Id == (int)invite.info.id);
		readyAccept.Add(MakeFriendInfo(invite.info, EnumDefine.FriendStateT.READYACCEPT, 0));
		Friend_GameMakeFriendUI.SetRefreshAcceptInfo();

		return 1;
	}

	/// <summary>
	/// A player this one asked accepted (sent once its AcceptFriend answer came): a new friend, with
	/// the friend point cool time that answer gave for this side.
	/// </summary>
	public int FriendAcceptCallHandler(object data)
	{
		Packet.FriendAcceptCallReq accept = (Packet.FriendAcceptCallReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.FriendAcceptCallReq));

		List<PlayerDataManager.GameFriendInfo> gameFriends = PlayerDataManager.GetGameFriendInfoList();
		gameFriends.RemoveAll(x => x.m_Id == (int)accept.info.id);
		gameFriends.Add(MakeFriendInfo(accept.info, EnumDefine.FriendStateT.FRIEND, (int)accept.expiredtm));
		Friend_GameListUI.SetRefreshAcceptInfo();

		return 1;
	}

	/// <summary>
	/// Guild chat; the sender builds the whole line, so no name is shown beside it.
	/// </summary>
	public int GuildChatHandler(object data)
	{
		Packet.GuildChatReq chatMsg = (Packet.GuildChatReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.GuildChatReq));

		PrintTalk(ChatUI.ChatT.GUILD, string.Empty, chatMsg.message, -1, string.Empty);

		return 1;
	}

	/// <summary>
	/// Answer to sendMsg_CreateGroupReq: the new group, hosted by this player.
	/// </summary>
	public int CreateGroupHandler(object data)
	{
		Packet.CreateGroupAns ans = serializer.Deserialize((MemoryStream)data, null, typeof(Packet.CreateGroupAns)) as Packet.CreateGroupAns;

		AddGroup(MakeGroupInfo(ans.roomid, ans.roomname, (uint)PlayerDataManager.GetAccountID()));

		return 1;
	}

	/// <summary>
	/// Another player invites this one into a group; the invitation waits in the invite list
	/// that GroupInviteBtnUI and PopupGroupInviteUI show.
	/// </summary>
	public int InviteGroupBcHandler(object data)
	{
		Packet.InviteGroupBc bc = serializer.Deserialize((MemoryStream)data, null, typeof(Packet.InviteGroupBc)) as Packet.InviteGroupBc;

		// A second invitation to the same group replaces the first.
		PlayerDataManager.RemoveGroupChatInviteInfo((int)bc.roomid);

		GroupInvite invite = new GroupInvite();
		invite.m_iGroupID = (int)bc.roomid;
		invite.m_strGroupName = bc.roomname;
		invite.m_strUserName = bc.nickname;
		invite.m_Job = (EnumDefine.JobT)(int)bc.job;
		PlayerDataManager.AddGroupChatInviteList(invite);

		return 1;
	}

	/// <summary>
	/// Answer to sendMsg_AcceptGroupReq: the invitation becomes a group of this player.
	/// </summary>
	public int AcceptGroupHandler(object data)
	{
		Packet.AcceptGroupAns ans = serializer.Deserialize((MemoryStream)data, null, typeof(Packet.AcceptGroupAns)) as Packet.AcceptGroupAns;

		PlayerDataManager.RemoveGroupChatInviteInfo((int)ans.roomid);
		AddGroup(MakeGroupInfo(ans.roomid, ans.roomname, ans.hostid));

		return 1;
	}

	/// <summary>
	/// This player turned an invitation down; it leaves the invite list.
	/// </summary>
	public int RefusalGroupHandler(object data)
	{
		Packet.RefusalGroupReq refusal = (Packet.RefusalGroupReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.RefusalGroupReq));

		if (refusal.acctid == PlayerDataManager.GetAccountID())
		{
			PlayerDataManager.RemoveGroupChatInviteInfo((int)refusal.roomid);
		}

		return 1;
	}

	public int LeaveGroupHandler(object data)
	{
		Packet.LeaveGroupReq leave = (Packet.LeaveGroupReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.LeaveGroupReq));

		RemoveGroup("recvLeave", (int)leave.roomid);

		return 1;
	}

	public int DisbandGroupHandler(object data)
	{
		Packet.DisbandGroupReq disband = (Packet.DisbandGroupReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.DisbandGroupReq));

		RemoveGroup("recvDisband", (int)disband.roomid);

		return 1;
	}

	/// <summary>
	/// A group chat line goes to the chat window under the group's slot, and to the line chat with
	/// the group's name.
	/// </summary>
	public int GroupChatHandler(object data)
	{
		Packet.GroupChatReq chatMsg = (Packet.GroupChatReq)serializer.Deserialize((MemoryStream)data, null, typeof(Packet.GroupChatReq));

		string groupName = string.Empty;
		ChatGroupInfo group = PlayerDataManager.GetGroupChat((int)chatMsg.roomid);
		if (group != null)
		{
			groupName = group.m_strGroupName;
		}

		PrintTalk(ChatUI.ChatT.GROUP, chatMsg.nickname, chatMsg.message, PlayerDataManager.GetGroupSlot((int)chatMsg.roomid), groupName);

		return 1;
	}

	/// <summary>
	/// Prints a line in the chat window as "name : message" (the message alone when there is no
	/// name) and in the one-line chat, as TcpTownNetworkHandler.TownChatBcHandler does.
	/// </summary>
	private void PrintTalk(ChatUI.ChatT chatT, string nickName, string strMsg, int slot, string strValue)
	{
		ChatUI chat = UIHelper.GetChatUI();
		if (chat != null)
		{
			GeneralDefine.m_SB.Length = 0;
			if (string.IsNullOrEmpty(nickName))
			{
				GeneralDefine.m_SB.Append(strMsg);
			}
			else
			{
				GeneralDefine.m_SB.AppendFormat("{0} : {1}", nickName, strMsg);
			}
			chat.PrintTalk(chatT, GeneralDefine.m_SB.ToString(), slot);
		}
		else
		{
			SDebug.Log("Not Found ChatUI");
		}

		LineChatUI lineChat = UIHelper.GetLineChatUI();
		if (lineChat != null)
		{
			lineChat.PrintTalk(chatT, nickName, strMsg, strValue);
		}
	}

	/// <summary>
	/// A friend list entry from the player data the chat call carries, read as WaitFor_FriendList
	/// reads the server's (pf 1 shows the profile, mf 0 blocks messages).
	/// </summary>
	private PlayerDataManager.GameFriendInfo MakeFriendInfo(Packet.tRFriendData info, EnumDefine.FriendStateT state, int coolTime)
	{
		PlayerDataManager.GameFriendInfo friendInfo = new PlayerDataManager.GameFriendInfo();
		friendInfo.m_FriendState = (int)state;
		friendInfo.m_Id = (int)info.id;
		friendInfo.m_JobT = (EnumDefine.JobT)(int)info.jcd;
		friendInfo.m_Name = info.nm;
		friendInfo.m_Level = (int)info.lvl;
		friendInfo.m_PvpLevel = (int)info.plvl;
		friendInfo.m_LastConnectSec = (int)info.tm;
		friendInfo.m_OnOff = (int)info.of;
		friendInfo.m_FriendShipCoolTime = coolTime;
		friendInfo.m_ProfilePath = info.pp;
		friendInfo.m_strGuildName = info.guildname;
		friendInfo.m_EmblemLayer1 = (int)info.guildmark1;
		friendInfo.m_EmblemLayer2 = (int)info.guildmark2;
		friendInfo.m_ShowProfile = info.pf == 1;
		friendInfo.m_MessageBlocked = info.mf == 0;
		return friendInfo;
	}

	/// <summary>
	/// A new group of this player; the chat window's group panel, when there is one, shows it in
	/// the next slot (ChatGroupUI.RecvMakeGroup, as Popup_MakeGroupUI's local test does).
	/// </summary>
	private void AddGroup(ChatGroupInfo group)
	{
		PlayerDataManager.AddGroupChatList(group);

		GameObject chatGroupObj = GameObject.Find("05_Chat_Group");
		if (chatGroupObj != null)
		{
			chatGroupObj.SendMessage("RecvMakeGroup", group);
		}
	}

	/// <summary>
	/// A group this player left or that was disbanded. The open group info window closes itself and
	/// takes the slot away (GroupInfoUI.recvLeave / recvDisband); otherwise the group panel drops
	/// the slot.
	/// </summary>
	private void RemoveGroup(string groupInfoMessage, int roomid)
	{
		PlayerDataManager.RemoveGroupChatInfo(roomid);

		GameObject chatGroupObj = GameObject.Find("05_Chat_Group");
		if (chatGroupObj == null)
		{
			return;
		}
		ChatGroupUI chatGroup = chatGroupObj.GetComponent<ChatGroupUI>();
		if (chatGroup.m_GroupChatUI != null && chatGroup.m_GroupChatUI.activeSelf)
		{
			chatGroup.m_GroupChatUI.SendMessage(groupInfoMessage, roomid);
		}
		else
		{
			chatGroup.DeleteGroupSlot(roomid);
		}
	}

	private ChatGroupInfo MakeGroupInfo(uint roomid, string roomname, uint hostid)
	{
		ChatGroupInfo group = new ChatGroupInfo();
		group.m_iGroupID = (int)roomid;
		group.m_strGroupName = roomname;
		group.m_iHostAccountID = (int)hostid;
		group.m_iPlayerCount = 1;
		return group;
	}
}

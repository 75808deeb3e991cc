// Jobs 20-23 and 30 (chat and groups, friends, mail, missions, events) through the game's own code:
// each screen's button method -> HttpSendHelper/TcpSendHelper -> the server stand-in -> the
// WaitFor_/chat handler -> the screen and PlayerDataManager, in the host's lobby scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using GameServer;
using LitJson;
using UnityEngine;
using Xunit;

public class Job20To30Tests
{
	// As Game.LogInToLobby, with the chat socket connected under this account: a logged-out player's
	// chat socket is closed (OptionUI's logout), so the login's friend list answer connects it
	// again; the lobby passes on the connect answer, which clears the missed heartbeat count.
	static Account LogInToLobbyWithChat()
	{
		TcpChatNetworks.Instance.Disconnect();
		int acctid = Game.LogIn();
		Assert.True(Game.RunUntil(() => TcpChatNetworks.Instance.GetConnectState() == TcpChatNetworks.ConnectionState.Connected));
		TcpChatNetworks.Instance.heartbeatCount_ = -1;
		Game.EnterLobby();
		Account account;
		lock (Program.Sync)
		{
			account = Program.Store.FindById(acctid);
		}
		Assert.True(Game.RunUntil(() => TcpChatNetworks.Instance.heartbeatCount_ == 0));
		return account;
	}

	// Another player's chat client (Game.Peer), connected under its own name.
	sealed class ChatPeer : Game.Peer
	{
		public ChatPeer(Account account) : base(NetworkHelper.tcpipchat_, NetworkHelper.tcpchatport_)
		{
			Packet.ConnectChatServerReq req = new Packet.ConnectChatServerReq();
			req.acctid = (uint)account.Id;
			req.nickname = account.Nickname;
			Send(Packet.CMD.C_MESSENGER_SERVER, req);
			Receive<Packet.ConnectChatServerAns>(Packet.CMD.C_MESSENGER_SERVER);
		}
	}

	// An object under the screen, active or not (GameObject.Find sees active ones only).
	static GameObject Child(string screen, string path)
	{
		return EngineHost.Find("UI Root/Camera/" + screen).transform.Find(path).gameObject;
	}

	static List<GameObject> ActiveRows(GameObject grid)
	{
		List<GameObject> rows = new List<GameObject>();
		for (int i = 0; i < grid.transform.childCount; ++i)
		{
			if (grid.transform.GetChild(i).gameObject.activeSelf)
				rows.Add(grid.transform.GetChild(i).gameObject);
		}
		return rows;
	}

	// Job 22: the lobby's mail button (LobbyScene.PushMailBoxBtn) asks for the server's mail first,
	// the mailbox opens on the first tab holding mail, and taking a mail or a whole tab adds it to
	// the totals.
	[Fact]
	public void MailboxListsAndTakesTheServersMail()
	{
		Account account = Game.LogInToLobby();
		int gold;
		lock (Program.Sync)
		{
			gold = account.Gold;
			// Without the new account's welcome gift.
			Program.Social.Of(account).Mails.Clear();
			Program.Social.SendMail(account, EnumDefine.MailCategoryT.GIFT, EnumDefine.MailT.GOLD, 500, 1, 0, "event");
			Program.Social.SendMail(account, EnumDefine.MailCategoryT.FSPOINT, EnumDefine.MailT.FSPOINT, 10, 1, 1, "friend1");
			Program.Social.SendMail(account, EnumDefine.MailCategoryT.FSPOINT, EnumDefine.MailT.FSPOINT, 20, 1, 2, "friend2");
		}

		EngineHost.Click("UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopRight)/Button_MailBox");
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_MailBox/Scroll/Grid/Item") != null));
		Assert.Equal(3, MailBoxUI.GetMailListNum());
		GameObject grid = EngineHost.Find("UI Root/Camera/PF_MailBox/Scroll/Grid");
		// Tabs in MailCategoryT order: torch/horn has none, so the friend point tab opens.
		Assert.True(Child("PF_MailBox", "Tab_FSPoint/Check").activeSelf);
		Assert.True(Child("PF_MailBox", "Tab_Gift/New").activeSelf);
		Assert.Equal(2, ActiveRows(grid).Count);

		EngineHost.Click("UI Root/Camera/PF_MailBox/Btn_AllRecv");
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetFSPoint() == 30));
		Assert.Empty(ActiveRows(grid));
		Assert.False(Child("PF_MailBox", "Tab_FSPoint/New").activeSelf);

		EngineHost.Click("UI Root/Camera/PF_MailBox/Tab_Gift");
		Assert.Single(ActiveRows(grid));
		EngineHost.Click("UI Root/Camera/PF_MailBox/Scroll/Grid/Item/Btn_Accept");
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetGold() == gold + 500));
		Assert.Empty(ActiveRows(grid));
		Assert.Equal(0, MailBoxUI.GetMailListNum());
		lock (Program.Sync)
		{
			Assert.Equal(gold + 500, account.Gold);
			Assert.Equal(30, account.FriendPoint);
			Assert.Empty(Program.Social.Mails(account));
		}
	}

	// Job 23: the login counts the daily login mission (MissionList at login); the mission screen
	// (LobbyScene.PushMissionBtn) opens on the daily tab, whose take-all asks for the daily
	// missions' rewards: they go to the mailbox and the mission is marked rewarded.
	[Fact]
	public void DailyMissionRewardGoesToTheMailbox()
	{
		Account account = Game.LogInToLobby();
		EngineHost.Click("UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Mission");
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_MissionUI/Scroll/Grid/Item") != null));
		Assert.True(Child("PF_MissionUI", "Tab_Daily/Check").activeSelf);
		Assert.True(Child("PF_MissionUI", "Tab_Daily/New").activeSelf);
		Assert.False(Child("PF_MissionUI", "Tab_Weekly/New").activeSelf);
		Assert.True(Child("PF_MissionUI", "Btn_GetAllReward").GetComponent<UIButton>().isEnabled);

		EngineHost.Click("UI Root/Camera/PF_MissionUI/Btn_GetAllReward");
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetMissionInfo(1).bGetReward));
		Assert.False(PlayerDataManager.GetMissionInfo(2).bGetReward);
		Assert.False(Child("PF_MissionUI", "Tab_Daily/New").activeSelf);
		// Nothing is left to take: the take-all is off and a second tap sends nothing.
		int sent = 0;
		Action<string, byte[]> count = (url, body) => ++sent;
		EngineHost.RequestSent += count;
		EngineHost.Click("UI Root/Camera/PF_MissionUI/Btn_GetAllReward");
		EngineHost.RequestSent -= count;
		Assert.Equal(0, sent);
		Assert.True(MailBoxUI.IsForceNewMark());
		lock (Program.Sync)
		{
			Mail reward = Assert.Single(Program.Social.Mails(account), mail => mail.FromName == "Daily login");
			Assert.Equal((int)EnumDefine.MailT.GOLD, reward.Type);
			Assert.Equal(100, reward.Value);
		}
	}

	// Job 23: achievements are done when the server finds a hero at their goal level. The mission
	// screen's growth tab row and the notice board's step reward popup (AchieveStepEventUI) each ask
	// for their one reward (MissionReward): it goes to the mailbox and the track moves to its next level.
	[Fact]
	public void AchievementRewardsGoToTheMailboxAndTheTracksMoveOn()
	{
		int acctid = Game.LogIn();
		Account account;
		lock (Program.Sync)
		{
			account = Program.Store.FindById(acctid);
			account.Characters[0].Level = 5;
		}
		Game.LogInAgain(acctid);
		Game.EnterLobby();
		EngineHost.Click("UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Mission");
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_MissionUI/Scroll/Grid/Item") != null));
		EngineHost.Click("UI Root/Camera/PF_MissionUI/Tab_Continue");
		GameObject row = Assert.Single(ActiveRows(Child("PF_MissionUI", "Scroll/Grid")));
		Assert.Equal(4, row.GetComponent<Mission_UnitUI>().GetMissionID());
		EngineHost.Click("UI Root/Camera/PF_MissionUI/Scroll/Grid/Item/Btn_Reward");
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetMissionInfo(4).missionLv == 2));
		Assert.False(Child("PF_MissionUI", "Tab_Continue/New").activeSelf);
		EngineHost.Click("UI Root/Camera/PF_MissionUI/Btn_Close");

		EngineHost.Click("UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopRight)/Button_Notice");
		Assert.True(Child("PF_Popup_NoticeBoxUI", "Btn_AchieveStepEvent_01/New").activeSelf);
		EngineHost.Click("UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_AchieveStepEvent_01");
		Assert.True(EngineHost.Click("UI Root/Camera/PF_AchieveStepEventUI/Steps/Pos_1/PF_AchieveStepEvent_UnitUI/MissionComplete"));
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetMissionInfo(5).missionLv == 2));
		Assert.True(Child("PF_AchieveStepEventUI", "Steps/Pos_1/PF_AchieveStepEvent_UnitUI/RewardComplete").activeSelf);
		lock (Program.Sync)
		{
			Assert.Equal(10, Assert.Single(Program.Social.Mails(account), mail => mail.Type == (int)EnumDefine.MailT.RUBY).Value);
			Assert.Equal(200, Assert.Single(Program.Social.Mails(account), mail => mail.Type == (int)EnumDefine.MailT.GOLD).Value);
		}
	}

	// Job 21: the friend screen (LobbyScene.PushFriendBtn) finds a player by nickname and asks it to be friends (InviteFriend,
	// then the chat server passes the request on); the other player's acceptance comes back over the
	// chat server and lists it as a friend, to whom friend points go as mail.
	[Fact]
	public void FriendRequestAcceptanceAndFriendPoints()
	{
		Account account = LogInToLobbyWithChat();
		Account other = Game.OtherPlayer("FriendB");
		using (ChatPeer otherChat = new ChatPeer(other))
		{
			EngineHost.Click("UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Friend");
			EngineHost.Click("UI Root/Camera/PF_FriendUI_SE/Tab_MakeFriend");
			Game.RunUntil(() => false, 0.1f);
			Child("PF_FriendUI_SE", "MakeFriend/Input_NickName").GetComponent<UIInput>().value = "FriendB";
			EngineHost.Click("UI Root/Camera/PF_FriendUI_SE/MakeFriend/Btn_Find");
			Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_FriendUI_SE/MakeFriend/FoundScroll/Grid/FoundItem") != null));

			EngineHost.Click("UI Root/Camera/PF_FriendUI_SE/MakeFriend/FoundScroll/Grid/FoundItem/Btn_Request");
			UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).SendMessage("PushOkBtn");
			Packet.FriendInviteCallReq invite = otherChat.Receive<Packet.FriendInviteCallReq>(Packet.CMD.C_MESSENGER_INVITE_CALL);
			Assert.Equal(account.Nickname, invite.info.nm);
			Assert.Equal((uint)account.Id, invite.info.id);
			Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_FriendUI_SE/MakeFriend/FoundScroll/Grid/FoundItem") == null));

			// The other player accepts, and its client tells this one over the chat server.
			JsonData accepted = Game.AskServer(Command.AcceptFriend, new { acctid = other.Id, acceptid = account.Id });
			Packet.FriendAcceptCallReq accept = new Packet.FriendAcceptCallReq();
			accept.nickname = account.Nickname;
			accept.expiredtm = (uint)(int)accepted["expiretm2"];
			accept.info = new Packet.tRFriendData();
			accept.info.id = (uint)other.Id;
			accept.info.nm = other.Nickname;
			accept.info.pp = string.Empty;
			accept.info.guildname = string.Empty;
			otherChat.Send(Packet.CMD.C_MESSENGER_ACCEPT_CALL, accept);
		}
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetGameFriendInfoList().Exists(f => f.m_Id == other.Id)));

		EngineHost.Click("UI Root/Camera/PF_FriendUI_SE/Tab_GameList");
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_FriendUI_SE/GameList/Scroll/Grid/Item") != null));
		GameObject give = EngineHost.Find("UI Root/Camera/PF_FriendUI_SE/GameList/Scroll/Grid/Item/Btn_GiveFSPoint");
		Assert.True(give.GetComponent<UIButton>().isEnabled);
		EngineHost.Click("UI Root/Camera/PF_FriendUI_SE/GameList/Scroll/Grid/Item/Btn_GiveFSPoint");
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetGameFriendInfoList().Find(f => f.m_Id == other.Id).m_FriendShipCoolTime > 0));
		// Sending friend points finishes the daily friendship mission: its banner shows.
		GameObject banner = UIManager.GetCommonUI(UIManager.CommonUI.MissionCompleteUI);
		Assert.True(banner.activeSelf);
		Assert.Equal("Friendship", banner.transform.Find("Label_Name").GetComponent<UILabel>().text);
		lock (Program.Sync)
		{
			Mail points = Assert.Single(Program.Social.Mails(other));
			Assert.Equal((int)EnumDefine.MailT.FSPOINT, points.Type);
			Assert.Equal(account.Nickname, points.FromName);
		}
	}

	// Job 21, the accepting side: another player's request (InviteFriend, then over the chat server)
	// is accepted on the requests tab (AcceptFriend), and the friend list, built when the screen
	// opened, shows the new friend when the player comes back to its tab.
	[Fact]
	public void AcceptedFriendShowsInTheFriendListOnComingBack()
	{
		Account account = LogInToLobbyWithChat();
		Account other = Game.OtherPlayer("FriendC");
		EngineHost.Click("UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Friend");
		Game.RunUntil(() => false, 0.1f);
		Game.AskServer(Command.InviteFriend, new { acctid = other.Id, invitedid = account.Id, invitednm = account.Nickname });
		using (ChatPeer otherChat = new ChatPeer(other))
		{
			Packet.FriendInviteCallReq invite = new Packet.FriendInviteCallReq();
			invite.nickname = account.Nickname;
			invite.info = new Packet.tRFriendData();
			invite.info.id = (uint)other.Id;
			invite.info.nm = other.Nickname;
			invite.info.pp = string.Empty;
			invite.info.guildname = string.Empty;
			otherChat.Send(Packet.CMD.C_MESSENGER_INVITE_CALL, invite);
			EngineHost.Click("UI Root/Camera/PF_FriendUI_SE/Tab_MakeFriend");
			Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_FriendUI_SE/MakeFriend/ReadyScroll/Grid/ReadyItem") != null));
			EngineHost.Click("UI Root/Camera/PF_FriendUI_SE/MakeFriend/ReadyScroll/Grid/ReadyItem/Btn_Accept");
			UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).SendMessage("PushOkBtn");
			Assert.True(Game.RunUntil(() => PlayerDataManager.GetGameFriendInfoList().Exists(f => f.m_Id == other.Id)));
		}

		EngineHost.Click("UI Root/Camera/PF_FriendUI_SE/Tab_GameList");
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_FriendUI_SE/GameList/Scroll/Grid/Item") != null));
		Assert.Equal(other.Id, EngineHost.Find("UI Root/Camera/PF_FriendUI_SE/GameList/Scroll/Grid/Item").GetComponent<GameFriend_UnitUI>().GetGameFriendInfo().m_Id);
	}

	// Job 21 with Kakao sign-in: the login loads the Kakao friends (KakaoManager.LoadFriendInfo); a
	// last page without after_url and a friend without a thumbnail end each list and go on with the
	// login list chain.
	[Fact]
	public void KakaoFriendsWithoutOptionalFieldsLoadAtLogin()
	{
		KakaoApi.Start(q => Tuple.Create(200, "{\"elements\":[{\"uuid\":\"" + (q.Contains("registered") ? "app" : "invite")
			+ "\",\"app_registered\":true,\"profile_nickname\":\"K\",\"talk_os\":\"android\",\"allowed_msg\":true}]}"));
		GeneralDefine.m_UseKakao = true;
		try
		{
			Game.LogIn();
		}
		finally
		{
			GeneralDefine.m_UseKakao = false;
		}
		Assert.Equal("app", KakaoManager.Instance.appFriends[0].userid);
		Assert.Equal(string.Empty, PlayerDataManager.GetPlatformInviteInfoList()[0].m_ProfilePath);
		Assert.Equal("invite", PlayerDataManager.GetPlatformInviteInfoList()[0].m_PlatformID);
	}

	// Job 20: the lobby's line chat opens the chat window; its group panel makes a group on the chat
	// server (Popup_MakeGroupUI), which takes the next slot, the group's lines go between its
	// members both ways, and its host disbands it from the group info; channel lines reach all; another
	// player's group invitation is accepted from the social box.
	[Fact]
	public void ChatGroupIsMadeAndCarriesItsMembersLines()
	{
		Account account = LogInToLobbyWithChat();
		Account other = Game.OtherPlayer("GroupB");
		int groups = PlayerDataManager.GetGroupChatList().Count;
		using (ChatPeer otherChat = new ChatPeer(other))
		{
			EngineHost.Click("UI Root/Camera/LineChatUI/Btn_ChatFull");
			Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group") != null));
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group/Btn_MakeGroup");
			Game.RunUntil(() => false, 0.1f);
			Child("PF_ChatUI_TownFull", "05_Chat_Group/Popup_MakeGroup/Input_Name").GetComponent<UIInput>().value = "Raiders";
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group/Popup_MakeGroup/Btn_Confirm");
			Assert.True(Game.RunUntil(() => PlayerDataManager.GetGroupChatList().Count == groups + 1));
			ChatGroupInfo group = PlayerDataManager.GetGroupChatList()[groups];
			Assert.Equal("Raiders", group.m_strGroupName);
			Assert.Equal(account.Id, group.m_iHostAccountID);
			string slot = "05_Chat_Group/Slot_" + groups;
			Assert.True(Child("PF_ChatUI_TownFull", slot).activeSelf);
			Assert.Equal("Raiders", Child("PF_ChatUI_TownFull", slot + "/Label_Name").GetComponent<UILabel>().text);

			// The other player joins the group; this player picks its slot and talks.
			Packet.AcceptGroupReq join = new Packet.AcceptGroupReq();
			join.roomid = (uint)group.m_iGroupID;
			otherChat.Send(Packet.CMD.C_GROUP_ACCEPT_REQ, join);
			otherChat.Receive<Packet.AcceptGroupAns>(Packet.CMD.C_GROUP_ACCEPT_REQ);
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/" + slot);
			Child("PF_ChatUI_TownFull", "05_Chat_Group/Input_Talk").GetComponent<UIInput>().value = "hello";
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group/Btn_Talk");
			Packet.GroupChatReq line = otherChat.Receive<Packet.GroupChatReq>(Packet.CMD.C_GROUP_CHAT_REQ);
			Assert.Equal(account.Nickname, line.nickname);
			Assert.Equal("hello", line.message);

			Packet.GroupChatReq answer = new Packet.GroupChatReq();
			answer.roomid = (uint)group.m_iGroupID;
			answer.nickname = other.Nickname;
			answer.message = "hi";
			otherChat.Send(Packet.CMD.C_GROUP_CHAT_REQ, answer);
			UILabel groupLines = Child("PF_ChatUI_TownFull", "05_Chat_Group/TextList_" + groups).GetComponent<UILabel>();
			Assert.True(Game.RunUntil(() => groupLines.text.Contains("GroupB : hi")));
			Assert.Contains(account.Nickname + " : hello", groupLines.text);

			// The host opens the group's info (its slot again) and disbands it: gone for both.
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/" + slot);
			Assert.True(Child("PF_ChatUI_TownFull", "05_Chat_Group/GroupInfo/Btn_Dissolve").activeSelf);
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group/GroupInfo/Btn_Dissolve");
			UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).SendMessage("PushOkBtn");
			Assert.Equal(join.roomid, otherChat.Receive<Packet.DisbandGroupReq>(Packet.CMD.C_GROUP_DISBAND_REQ).roomid);
			Assert.True(Game.RunUntil(() => PlayerDataManager.GetGroupChatList().Count == groups));
			Assert.False(Child("PF_ChatUI_TownFull", slot).activeSelf);
			Assert.False(Child("PF_ChatUI_TownFull", "05_Chat_Group/GroupInfo").activeSelf);

			// Channel lines go to everyone on the channel, the sender too.
			Child("PF_ChatUI_TownFull", "01_Chat_Channel/Input_Talk").GetComponent<UIInput>().value = "anyone";
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/01_Chat_Channel/Btn_Talk");
			Assert.Equal("anyone", otherChat.Receive<Packet.ChannelChattingReq>(Packet.CMD.C_CHANNEL_CHATTING_REQ).message);
			UILabel channelLines = Child("PF_ChatUI_TownFull", "01_Chat_Channel/TextList").GetComponent<UILabel>();
			Assert.True(Game.RunUntil(() => channelLines.text.Contains(account.Nickname + " : anyone")));

			// The other player makes a group and invites this one: the social box's group invitations
			// list shows it, and accepting it makes the group one of this player's, hosted by the other.
			Packet.CreateGroupReq make = new Packet.CreateGroupReq();
			make.roomname = "Guests";
			otherChat.Send(Packet.CMD.C_GROUP_CREATE_REQ, make);
			uint room = otherChat.Receive<Packet.CreateGroupAns>(Packet.CMD.C_GROUP_CREATE_REQ).roomid;
			Packet.InviteGroupReq invite = new Packet.InviteGroupReq();
			invite.inviteroomid = room;
			invite.playername = account.Nickname;
			otherChat.Send(Packet.CMD.C_GROUP_INVITE_REQ, invite);
			Assert.True(Game.RunUntil(() => PlayerDataManager.GetGroupChatInviteList().Exists(i => i.m_iGroupID == room)));
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/Btn_Close");
			EngineHost.Click("UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Social");
			EngineHost.Click("UI Root/Camera/PF_PopUp_SocialBoxUI/Button_Invite_Group");
			Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_Popup_GroupInviteList/List/Item") != null));
			Assert.Equal("Guests", EngineHost.Find("UI Root/Camera/PF_Popup_GroupInviteList/List/Item/Label_Group").GetComponent<UILabel>().text);
			EngineHost.Click("UI Root/Camera/PF_Popup_GroupInviteList/List/Item/Btn_Accept");
			Assert.True(Game.RunUntil(() => PlayerDataManager.GetGroupChatList().Exists(g => g.m_iGroupID == room && g.m_iHostAccountID == other.Id)));
			Assert.DoesNotContain(PlayerDataManager.GetGroupChatInviteList(), i => i.m_iGroupID == room);
		}
	}

	// The selected group disbanded: the chat window, opened again, picks a group still there (the
	// first), and the lines go to it.
	[Fact]
	public void ChatGroupLeftByDisbandingTheSelectedOneTalksToAGroupStillThere()
	{
		Account account = LogInToLobbyWithChat();
		Account other = Game.OtherPlayer("GroupD");
		int groups = PlayerDataManager.GetGroupChatList().Count;
		using (ChatPeer otherChat = new ChatPeer(other))
		{
			EngineHost.Click("UI Root/Camera/LineChatUI/Btn_ChatFull");
			Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group") != null));
			foreach (string name in new[] { "Stays", "Goes" })
			{
				EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group/Btn_MakeGroup");
				Game.RunUntil(() => false, 0.1f);
				Child("PF_ChatUI_TownFull", "05_Chat_Group/Popup_MakeGroup/Input_Name").GetComponent<UIInput>().value = name;
				EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group/Popup_MakeGroup/Btn_Confirm");
				Assert.True(Game.RunUntil(() => PlayerDataManager.GetGroupChatList().Exists(g => g.m_strGroupName == name)));
			}
			Packet.AcceptGroupReq join = new Packet.AcceptGroupReq();
			join.roomid = (uint)PlayerDataManager.GetGroupChatList()[groups].m_iGroupID;
			otherChat.Send(Packet.CMD.C_GROUP_ACCEPT_REQ, join);
			otherChat.Receive<Packet.AcceptGroupAns>(Packet.CMD.C_GROUP_ACCEPT_REQ);

			// The second group is picked, then disbanded from its info.
			string slot = "UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group/Slot_" + (groups + 1);
			EngineHost.Click(slot);
			EngineHost.Click(slot);
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group/GroupInfo/Btn_Dissolve");
			UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).SendMessage("PushOkBtn");
			Assert.True(Game.RunUntil(() => PlayerDataManager.GetGroupChatList().Count == groups + 1));

			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/Btn_Close");
			EngineHost.Click("UI Root/Camera/LineChatUI/Btn_ChatFull");
			Child("PF_ChatUI_TownFull", "05_Chat_Group/Input_Talk").GetComponent<UIInput>().value = "still here";
			EngineHost.Click("UI Root/Camera/PF_ChatUI_TownFull/05_Chat_Group/Btn_Talk");
			Packet.GroupChatReq line = otherChat.Receive<Packet.GroupChatReq>(Packet.CMD.C_GROUP_CHAT_REQ);
			Assert.Equal(join.roomid, line.roomid);
			Assert.Equal("still here", line.message);
		}
	}

	// Job 30: the lobby's roulette has the day's free spin the login gave; its prize goes to the
	// mailbox and shows once the wheel's stop clip sends its event. A ruby spin the player cannot
	// pay for (RTINFO price) is not sent.
	[Fact]
	public void RouletteFreeSpinPrizeGoesToTheMailboxAndRubySpinNeedsRubies()
	{
		Account account = Game.LogInToLobby();
		Assert.Equal(1, PlayerDataManager.GetRouletteCount());
		EngineHost.Click("UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Roulette");
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_PopUp_Roulette/Btn_SpinFree") != null));
		Assert.False(Child("PF_PopUp_Roulette", "Btn_SpinRuby").activeSelf);

		EngineHost.Click("UI Root/Camera/PF_PopUp_Roulette/Btn_SpinFree");
		UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).SendMessage("PushOkBtn");
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetRouletteCount() == 0));
		// The wheel's stop clip sends its event (AnimationNoti) as it ends: the prize shows.
		Assert.False(Child("PF_PopUp_Roulette", "WinPopup").activeSelf);
		Assert.True(Game.RunUntil(() => Child("PF_PopUp_Roulette", "WinPopup").activeSelf));
		Assert.True(Child("PF_PopUp_Roulette", "Btn_SpinRuby").activeSelf);
		string prize = Child("PF_PopUp_Roulette", "WinPopup/Reward/Label_Name").GetComponent<UILabel>().text;
		int mails;
		lock (Program.Sync)
		{
			Assert.Single(Program.Social.Mails(account), mail => mail.FromName == prize);
			mails = Program.Social.Mails(account).Count;
		}

		EngineHost.Click("UI Root/Camera/PF_PopUp_Roulette/WinPopup/Btn_Confirm");
		EngineHost.Click("UI Root/Camera/PF_PopUp_Roulette/Btn_SpinRuby");
		// The last request the game sent (HttpClient keeps its command), cleared to see that none goes.
		NetworkCheckManager.PacketCmd = 0;
		UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).SendMessage("PushOkBtn");
		Game.RunUntil(() => false, 0.3f);
		Assert.Equal(0, NetworkCheckManager.PacketCmd);
		lock (Program.Sync)
		{
			Assert.Equal(mails, Program.Social.Mails(account).Count);
			Assert.Equal(0, account.Ruby);
		}
	}

	// Job 22: the options' coupon button (game info tab) opens the coupon popup (CouponUI): a code
	// the server does not know brings nothing, one of its list brings its reward to the mailbox once.
	[Fact]
	public void CouponBringsItsRewardOnce()
	{
		Account account = Game.LogInToLobby();
		EngineHost.Click("UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopRight)/Button_Setting");
		EngineHost.Click("UI Root/Camera/PF_OptionUI/Tabs/GameInfo");
		Assert.True(EngineHost.Click("UI Root/Camera/PF_OptionUI/Content_GameInfo/Btn_Coupon"));
		int mails = MailBoxUI.GetMailListNum();
		GameObject answer = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk);
		foreach (string code in new[] { "NOSUCH", "WELCOME", "WELCOME" })
		{
			Child("PF_CouponUI", "Input_Coupon").GetComponent<UIInput>().value = code;
			EngineHost.Click("UI Root/Camera/PF_CouponUI/Btn_OK");
			Assert.True(Game.RunUntil(() => answer.activeSelf));
			answer.SendMessage("PushOkBtn");
		}
		Assert.Equal(mails + 1, MailBoxUI.GetMailListNum());
		lock (Program.Sync)
		{
			Assert.Equal(100, Assert.Single(Program.Social.Mails(account), mail => mail.Type == (int)EnumDefine.MailT.RUBY).Value);
		}
	}

	// Job 30: the 100th-day event's button (while the event runs) opens its popup; a box takes the
	// GlobalRefData DENCFG count of event coupons and brings a reward of the event's table to the
	// mailbox; with no coupons left the open button is off.
	[Fact]
	public void Event100thDayBoxTakesCouponsForATableReward()
	{
		int acctid = Game.LogIn();
		GlobalRefData config = FileManager.findGlobalRefFromId("DENCFG");
		Account account;
		lock (Program.Sync)
		{
			account = Program.Store.FindById(acctid);
			Item coupons = new Item();
			coupons.Id = account.NextItemId++;
			coupons.Code = (int)config.Max;
			coupons.Count = (int)config.Min;
			account.Items.Add(coupons);
		}
		Game.LogInAgain(acctid);
		Game.EnterLobby();
		Assert.True(EngineHost.Click("UI Root/Camera/Panel_UI_02_BaseBottomMenu/Button_Event100thDay"));
		UIButton open = Child("PF_PopUp_Event_100Days", "Btn_Gacha").GetComponent<UIButton>();
		Assert.True(Game.RunUntil(() => Child("PF_PopUp_Event_100Days", "Label_Coupons").GetComponent<UILabel>().text == config.Min.ToString()));
		Assert.True(open.isEnabled);

		EngineHost.Click("UI Root/Camera/PF_PopUp_Event_100Days/Btn_Gacha");
		Assert.True(Game.RunUntil(() => Child("PF_PopUp_Event_100Days", "Box").activeSelf));
		EngineHost.Click("UI Root/Camera/PF_PopUp_Event_100Days/Box/Btn_Select");
		string reward = Child("PF_PopUp_Event_100Days", "Box/Label_Desc").GetComponent<UILabel>().text;
		Assert.Contains(FileManager.GetEvent100thDayRewardDataList(), row => row.Name == reward);
		Assert.True(Game.RunUntil(() => !open.isEnabled));
		lock (Program.Sync)
		{
			Assert.Single(Program.Social.Mails(account), mail => mail.FromName == reward);
			Assert.DoesNotContain(account.Items, item => item.Code == (int)config.Max);
		}
	}

	// Job 30: a returning player (the server's --comeback) gets the day's comeback gift at the
	// day's first login: the lobby shows it with the first day marked, and the day's two items come
	// as mail; a second login that day brings neither.
	[Fact]
	public void ComebackGiftComesAtTheDaysFirstLogin()
	{
		int acctid = Game.LogIn();
		Account account;
		lock (Program.Sync)
		{
			account = Program.Store.FindById(acctid);
			Program.Comeback = account.Nickname;
		}
		try
		{
			Game.LogInAgain(acctid);
			Game.EnterLobby();
			Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_Popup_ComebackGift/Days/Day_1/Outline") != null));
			Assert.False(Child("PF_Popup_ComebackGift", "Days/Day_2/Outline").activeSelf);
			Game.LogInAgain(acctid);
			Assert.Equal(0, PlayerDataManager.GetComeBackReward());
		}
		finally
		{
			Program.Comeback = null;
		}
		ComeBackRewardData day = FileManager.findComeBackRewardData(1);
		lock (Program.Sync)
		{
			List<Mail> gift = Program.Social.Mails(account).FindAll(mail => mail.FromName == "Comeback");
			Assert.Equal(new[] { day.RewardID[0], day.RewardID[1] }, gift.ConvertAll(mail => mail.Value));
			Assert.Equal(new[] { day.RewardNum[0], day.RewardNum[1] }, gift.ConvertAll(mail => mail.Count));
		}
	}

	// Job 30: a time event the server runs (--time-event) shows as a line beside the lobby's bottom
	// menu (EventBuffUI); the notice board's time event button opens the week's list on today.
	[Fact]
	public void TimeEventShowsBesideTheBottomMenu()
	{
		Program.TimeEvent = (int)EnumDefine.TimeEventT.GOLD_x2;
		try
		{
			Game.LogInToLobby();
		}
		finally
		{
			Program.TimeEvent = -1;
		}
		string buff = "UI Root/Camera/Panel_UI_02_BaseBottomMenu/Anchor(TopLeft)/PF_Event_Buff/";
		Assert.True(Game.RunUntil(() => EngineHost.Find(buff + "Line_1/Gold") != null));
		Assert.Null(EngineHost.Find(buff + "Line_2"));

		EngineHost.Click("UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopRight)/Button_Notice");
		Assert.True(EngineHost.Click("UI Root/Camera/PF_Popup_NoticeBoxUI/Btn_TimeEvent"));
		string today = new[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" }[(int)DateTime.UtcNow.DayOfWeek];
		Assert.True(Child("PF_Popup_TimeEventNotice", "Days/" + today + "/Today").activeSelf);
		Assert.NotNull(EngineHost.Find("UI Root/Camera/PF_Popup_TimeEventNotice/List/Item"));
	}

	// Job 30: the day's first login brings the day's daily login reward (DailyEventData's first row:
	// an instant clear ticket, in the login's totals). The lobby's first entry shows its popup on day
	// 1, and the lobby tutorial waits until its close button is tapped; a second login that day is
	// not the day's first and brings nothing.
	[Fact]
	public void DailyLoginRewardShowsAtTheDaysFirstLobbyEntry()
	{
		int acctid = Game.LogIn();
		DailyEventData day = FileManager.GetDailyEventDataList()[0];
		Assert.Equal(day.ID, PlayerDataManager.GetCountDailyReward());
		Assert.Equal(day.RewardV_1, PlayerDataManager.GetInstantClearTicket());

		Game.LoadScene("03_LobbyScene");
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_DailyEvent_UI/Days/Day_1/Today") != null));
		Assert.False(Child("PF_DailyEvent_UI", "Days/Day_2/Today").activeSelf);
		Assert.Equal(day.Desc_1, Child("PF_DailyEvent_UI", "Today/Label_Reward").GetComponent<UILabel>().text);
		GameObject skip = UIManager.m_CinemaSkipBtn;
		Game.RunUntil(() => false, 2f);
		Assert.False(skip.activeSelf);
		Assert.True(EngineHost.Click("UI Root/Camera/PF_DailyEvent_UI/Btn_Close"));
		Assert.True(Game.RunUntil(() => skip.activeSelf && ExTutorialManager.IsShowTutorial()));

		Game.LogInAgain(acctid);
		Assert.Equal(0, PlayerDataManager.GetDailyFirstLogin());
		Assert.Equal(day.ID, PlayerDataManager.GetCountDailyReward());
		Assert.Equal(day.RewardV_1, PlayerDataManager.GetInstantClearTicket());
	}
}

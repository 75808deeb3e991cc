/*
 * Handles the server's JSON replies for guild actions. Each WaitFor_ method hides the wait window,
 * parses the reply with LitJson into its answer type, and writes the result into the static
 * GuildManager, and for some replies into PlayerDataManager. It then updates whichever UI is open
 * by finding a GameObject by name and calling it through SendMessage or a component method.
 * Several handlers then send a TCP notice or guild chat line. Some replies start further requests,
 * such as the title-scene chain from guild info to skill list to friend list, and the member-list
 * reply is routed by a request type that GuildManager must already hold.
 */
using UnityEngine;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using LitJson;
using NetMessages;

public partial class HttpHandler2
{
	/// <summary>
	/// Static, so every HttpHandler2 instance shares this one delegate slot of the small OK popup's
	/// FuncOK type.
	/// </summary>
	private static PopUpSmallOkUI.FuncOK m_FuncOk;
	
	public HttpHandler2()
	{
	}
	
	/// <summary>
	/// Loads the logo scene by its scene name, passing false as the second argument of
	/// ResetScene.LoadLevel.
	/// </summary>
	public void GoLogoScene()
	{
		ResetScene.LoadLevel ("01_LogoScene", false);
	}
	
	/// <summary>
	/// The update URL is chosen by using the current market value as an index into the path table.
	/// The URL is opened before the application quits, so the request goes out while the app is
	/// still running.
	/// </summary>
	public void GoUpdatePage()
	{
		Application.OpenURL( EnumDefine.m_MarketTUpdatePath[(int)GeneralDefine.m_MarketT] );
		UIHelper.ApplicationQuit ();
	}
	
	/// <summary>
	/// Rebuilds the player's guild state from a full info reply, then tells the current scene. A
	/// jstatecd of zero clears everything. Any other value is cast straight to
	/// GuildManager.GuildState, so server codes must line up with that enum's values.
	/// </summary>
	public int WaitFor_GuildInfo(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		GuildInfoAns msg = JsonMapper.ToObject<GuildInfoAns>( json );
		
		if( msg.jstatecd == 0 )
		{
			//해체된 길드 
			GuildManager.Reset();
		}
		else
		{
			// Numeric reply fields are cast to int before storing; members such as rankno, curpcnt
			// and donation are passed without a cast.
			GuildManager.SetGuildID((int)msg.guildid);
			GuildManager.SetGuildState ((GuildManager.GuildState)(int)msg.jstatecd);
			GuildManager.SetGuildName(msg.name);
			GuildManager.SetGuildExp((int)msg.exp);
			GuildManager.SetGuildLevel( (int)msg.lvl );
			GuildManager.SetGuildEmblemLayer1( msg.markcd1 );
			GuildManager.SetGuildEmblemLayer2( msg.markcd2 );
			GuildManager.SetGuildTitleMsg(msg.desc);
			GuildManager.SetGuildRanking (msg.rankno);
			GuildManager.SetGuildMasterName(msg.masternm);
			GuildManager.SetCurMemberNum (msg.curpcnt);
			GuildManager.SetMaxMemberNum (msg.maxpcnt);
			// The player's own guild experience is the player's contribution (acctexp), apart
			// from the guild's experience.
			GuildManager.SetMyGuildExp(msg.acctexp);
			GuildManager.SetRemainGuildEnergy((int)msg.dailyexp);
			GuildManager.SetGuildFundNum(msg.donation);
			
			// Only the account IDs of the sub-masters are kept. An empty smlist stores an empty
			// list, so sub-masters from an earlier reply do not survive.
			List<int> smList = new List<int>();
			
			for(int i=0; i<msg.smlist.Count; i++)
			{
				smList.Add( msg.smlist[i].acctid );
			}
			
			GuildManager.SetSubMasterAccountList( smList );
			
			// The role is chosen only after every setter above has run, so whatever GuildManager
			// state these two checks read already holds this reply's data.
			if( GuildManager.IsGuildMaster() )
				GuildManager.SetMemberT( EnumDefine.GuildMemberT.GUILDMASTER );
			else if( GuildManager.IsSubGuildMaster() )
				GuildManager.SetMemberT( EnumDefine.GuildMemberT.SUB_GUILDMASTER );
			else
				GuildManager.SetMemberT( EnumDefine.GuildMemberT.NORMAL );
		}
		
		// The follow-up depends on the scene that is loaded, and it runs even when the guild was
		// just reset. In the title scene the skill list is requested at once, using the guild ID
		// that GuildManager now holds.
		if( Application.loadedLevelName == "02_TitleScene" )
		{
			HttpSendHelper.Instance.SendMsg_GuildSkillList( GuildManager.GetGuildID(), EnumDefine.RequestGuildSkillListT.Min );
		}
		else if( Application.loadedLevelName == "03_LobbyScene" )
		{
			// In the lobby only the bottom menu is told, and only while it is active. Any other
			// scene gets no notice.
			GameObject tempObj = GameObject.Find( "_LobbyScene" );
			if( tempObj != null )
			{
				LobbyScene lobbyScene = tempObj.GetComponent<LobbyScene>();
				if( lobbyScene != null )
				{
					GameObject baseMenu = lobbyScene.GetBaseBottomMenuUI();
					if( baseMenu != null && baseMenu.activeSelf )
					{
						baseMenu.SendMessage( "RecvGuildInfo" );
					}
				}
			}else
			{
				SDebug.Log("Error Not Found _LobbyScene");
			}
		}
		
		// Returns 1 on every path.
		return 1;

	}

	/// <summary>
	/// Stores guild skill points and skills, then acts on the reply's type. Type 0 continues by
	/// requesting the friend list, type 1 refreshes the guild UI, and type 2 only logs. Any other
	/// type logs an error, but the data has still been stored.
	/// </summary>
	public int WaitFor_GuildSkillList(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		GuildSkillListAns msg = JsonMapper.ToObject<GuildSkillListAns>( json );
		
		if( msg.type != 2 )
		{
			UIHelper.ShowWaitWnd(false);
		}
		
		GuildManager.SetUsedSkillPoint( msg.usedskillpt );
		GuildManager.SetRemainSkillPoint( (int)msg.leftskillpt );
		// The list is cleared before it is refilled, so a skill missing from this reply does not
		// remain from an earlier one.
		GuildManager.ClearSkillList();
		
		for(int i=0; i<msg.skills.Count; i++)
		{
			GuildManager.SetSkillInfo( msg.skills[i].scd, msg.skills[i].lvl );
		}

		if( msg.type == 0 )
		{
			// 친구목록 
			HttpSendHelper.Instance.SendMsg_FriendList();
		}
		else if( msg.type == 1 )
		{
			GameObject tempObj = GameObject.Find("PF_GuildUI");
			if( tempObj != null )
			{
				tempObj.SendMessage( "RecvGuildSkillInfo" );
			}else
			{
				Debug.Log("Error : Not Found PF_GuildUI");
			}
		}
		else if( msg.type == 2 )
		{
			SDebug.Log("Recv Background SkillInfo");
			for(int i=0; i<msg.skills.Count; i++)
			{
				SDebug.Log("skillInfo : " + msg.skills[i].scd + ", Lv : " + msg.skills[i].lvl );
			}
		}
		else
		{
			SDebug.Log("Error : skilllist Type : " + msg.type );
		}
		
		return 1;
	}

	/// <summary>
	/// Builds a new guild locally from the reply with the caller as master.
	/// </summary>
	public int WaitFor_CreateGuild(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		CreateGuildAns msg = JsonMapper.ToObject<CreateGuildAns>( json );
		
		// The maximum member count comes from the "GMMN" global reference entry's Min field.
		GlobalRefData maxGuildMemberFromData = FileManager.findGlobalRefFromId( "GMMN" );
		
		// Gold is set to the coinamt balance sent by the server, not reduced locally.
		PlayerDataManager.SetGold( msg.coinamt );
		// Reset runs first so nothing from a previous guild remains. The setters below then give
		// starting values: level 1, zero exp, rank and fund, one member, one remaining skill point
		// and an empty title message.
		GuildManager.Reset();

		GuildManager.SetGuildID((int)msg.guildid);
		GuildManager.SetGuildState (GuildManager.GuildState.JOIN);
		GuildManager.SetGuildMasterName(PlayerDataManager.GetNickName());
		GuildManager.SetGuildName(msg.guildnm);
		GuildManager.SetGuildLevel(1);
		GuildManager.SetGuildExp(0);
		GuildManager.SetGuildRanking(0);
		GuildManager.SetGuildFundNum(0);
		GuildManager.SetGuildEmblemLayer1(msg.markcd1);
		GuildManager.SetGuildEmblemLayer2(msg.markcd2);
		GuildManager.SetCurMemberNum(1);
		GuildManager.SetMaxMemberNum((int)maxGuildMemberFromData.Min);
		GuildManager.SetGuildTitleMsg(string.Empty);
		GuildManager.SetRemainSkillPoint(1);
		GuildManager.SetUsedSkillPoint(0);
		GuildManager.SetMyGuildExp(0);
		GuildManager.SetRemainGuildEnergy((int)msg.dailyexp);
		GuildManager.SetMemberT( EnumDefine.GuildMemberT.GUILDMASTER );

		// The new guild name is passed as the format argument of popup text 603.
		UIHelper.PopupUI_SmallOk( 603, null, new object[]{ msg.guildnm } );

		GameObject tempObj = GameObject.Find("PF_GuildUI");
		if( tempObj != null )
		{
			tempObj.SendMessage( "RecvCreateGuild" );
		}else
		{
			Debug.Log("Error : Not Found PF_GuildUI");
		}
		
		 // Sent after SetGuildID above, so the notice carries the new guild's ID.
		 TcpSendHelper.Instance.sendMsg_CreateGuildNoticeReq( (uint)GuildManager.GetGuildID() );
		
		return 1;
	}

	/// <summary>
	/// Only result 200 sends the disband notice and tells the guild UI, using the guild ID that
	/// GuildManager still holds, since nothing here clears it. Any other result shows the raw
	/// status code in a state notice.
	/// </summary>
	public int WaitFor_DisbandGuild(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		DisbandGuildAns msg = JsonMapper.ToObject<DisbandGuildAns>( json );
		
		if ( msg.result == 200 )
		{
			TcpSendHelper.Instance.sendMsg_DisbandGuildNoticeReq( (uint)GuildManager.GetGuildID() );


			GameObject tempObj = GameObject.Find("PF_GuildUI");
			if( tempObj != null )
			{
				tempObj.SendMessage( "RecvDeleteGuild" );
			}else
			{
				Debug.Log("Error : Not Found PF_GuildUI");
			}
		}
		else
		{
			string notice = "Status Error : " + msg.result.ToString();
			UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.Min, notice , 0f );
		}
		
		return 1;
	}

	/// <summary>
	/// Applies a new emblem. The ruby balance is taken from the reply.
	/// </summary>
	public int WaitFor_ChangeGuildMark(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		ChangeGuildMarkAns msg = JsonMapper.ToObject<ChangeGuildMarkAns>( json );
		
		PlayerDataManager.SetRuby( (int)msg.rubyamt );
		GuildManager.SetGuildEmblemLayer1( (int)msg.markcd1 );
		GuildManager.SetGuildEmblemLayer2( (int)msg.markcd2 );
		
		GameObject tempObj = GameObject.Find("PF_GuildCreateMarkUI");
		if( tempObj != null )
		{
			tempObj.SendMessage( "RecvChangeMarkOK" );
		}else
		{
			Debug.Log("Error : Not Found PF_GuildCreateMarkUI");
		}

		// This notice uses the guild ID and mark codes from the reply, not the values stored in
		// GuildManager.
		TcpSendHelper.Instance.sendMsg_ChangeGuildMarkNoticeReq( (uint)msg.guildid, (uint)msg.markcd1, (uint)msg.markcd2 );

		return 1;
	}

	/// <summary>
	/// Renames the guild. The fund is reduced locally by the Min field of the "GNRCN" global
	/// reference entry, not read from the reply. For example, a fund of 5000 with a Min of 1000
	/// becomes 4000.
	/// </summary>
	public int WaitFor_ChangeGuildName(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		ChangeGuildNameAns msg = JsonMapper.ToObject<ChangeGuildNameAns>( json );
		
		GlobalRefData renameGuildCost = FileManager.findGlobalRefFromId( "GNRCN" );
		
		GuildManager.SetGuildName( msg.guildnm );
		GuildManager.SetGuildFundNum( GuildManager.GetGuildFundNum() - renameGuildCost.Min );
		
		GameObject tempObj = GameObject.Find("PF_GuildUI");
		if( tempObj != null )
		{
			tempObj.SendMessage( "RecvChangeGuildName" );
		}else
		{
			Debug.Log("Error : Not Found PF_GuildUI");
		}

		// The notice carries the reply's guild ID and name.
		TcpSendHelper.Instance.sendMsg_ChangeGuildNameNoticeReq( (uint)msg.guildid, msg.guildnm );

		return 1;
	}

	/// <summary>
	/// The JSON is not parsed here; the guild UI is only told that the join reply arrived.
	/// </summary>
	public int WaitFor_JoinGuildMember(string json)
	{
		UIHelper.ShowWaitWnd (false);

		GameObject tempObj = GameObject.Find("PF_GuildUI");
		if( tempObj != null )
		{
			tempObj.SendMessage( "RecvJoinGuild" );
		}else
		{
			SDebug.Log("Error : Not Found PF_GuildUI");
		}
		
		return 1;
	}

	/// <summary>
	/// Result 200 accepts the applicant. Results 370 and 424 show their own popups and drop the
	/// applicant from the list without any chat or notice. Any other result only closes the wait
	/// window.
	/// </summary>
	public int WaitFor_AcceptGuildMember(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		AcceptGuildMemberAns msg = JsonMapper.ToObject<AcceptGuildMemberAns>( json );

		if( msg.result == 200 )
		{
			UIHelper.PopupUI_SmallOk( 623, null );

			GameObject tempObj = GameObject.Find("04_RequestJoinList");
			if( tempObj != null )
			{
				RequestJoinListUI requestJoinListUI = tempObj.GetComponent<RequestJoinListUI>();
				if( requestJoinListUI != null )
				{
					// The applicant is looked up before RecvRemoveInJoinListInfo below, because
					// the chat line and the notice need the name from that entry. If the entry is
					// not found, no messages are sent, but the removal is still attempted.
					RequestJoinListUI.RequestJoinUnit requestJoinUnit = requestJoinListUI.FindInJoinListInfo( msg.acceptacctid );
					if( requestJoinUnit !=  null )
					{
						TextData notice = FileManager.findTextDataFromId( 658 );

						// m_SB is a shared static builder. Setting Length to 0 clears what earlier
						// callers left, and the text is read with ToString before anything else
						// can reuse it.
						GeneralDefine.m_SB.Length = 0;
						// The name field of text 658 is the format string, with the applicant's
						// name as its argument.
						GeneralDefine.m_SB.AppendFormat( notice.name, requestJoinUnit.m_Name );
						TcpSendHelper.Instance.sendMsg_GuildChatReq( (uint)msg.guildid, GeneralDefine.m_SB.ToString() );
						TcpSendHelper.Instance.sendMsg_AcceptGuildNoticeReq( (uint)GuildManager.GetGuildID(), GuildManager.GetGuildName(), requestJoinUnit.m_Name );
					}

					requestJoinListUI.RecvRemoveInJoinListInfo( msg.acceptacctid );
				}else
				{
					Debug.Log("Error : Not Found RequestJoinListUI Script");
				}
			}else
			{
				Debug.Log("Error : Not Found 04_RequestJoinList");
			}
		}
		else if(msg.result == 370 || msg.result == 424)
		{
			if( msg.result == 370 )
				UIHelper.PopupUI_SmallOk( 5245, null );
			else if( msg.result == 424 )
				UIHelper.PopupUI_SmallOk( 5246, null );
				

			GameObject tempObj = GameObject.Find("04_RequestJoinList");
			if( tempObj != null )
			{
				RequestJoinListUI requestJoinListUI = tempObj.GetComponent<RequestJoinListUI>();
				if( requestJoinListUI != null )
				{
					requestJoinListUI.RecvRemoveInJoinListInfo( msg.acceptacctid );
				}else
				{
					Debug.Log("Error : Not Found RequestJoinListUI Script");
				}
			}else
			{
				Debug.Log("Error : Not Found 04_RequestJoinList");
			}
		}

		return 1;
	}

	/// <summary>
	/// Results 200 and 458 both show popup 622 and remove the entry, but only 200 looks up the name
	/// and sends the reject notice. Result 370 shows its own popup and removes the entry. Any other
	/// result does nothing further.
	/// </summary>
	public int WaitFor_RejectGuildMember(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		RejectGuildMemberAns msg = JsonMapper.ToObject<RejectGuildMemberAns>( json );

		if( msg.result == 200 || msg.result == 458 )
		{
			UIHelper.PopupUI_SmallOk( 622, null );


			GameObject tempObj = GameObject.Find("04_RequestJoinList");
			if( tempObj != null )
			{
				RequestJoinListUI requestJoinListUI = tempObj.GetComponent<RequestJoinListUI>();
				if( requestJoinListUI != null )
				{
					if( msg.result == 200 )
					{
						RequestJoinListUI.RequestJoinUnit requestJoinUnit = requestJoinListUI.FindInJoinListInfo( msg.rejectacctid );
						if( requestJoinUnit !=  null )
						{
							TcpSendHelper.Instance.sendMsg_RejectGuildNoticeReq( (uint)GuildManager.GetGuildID(), GuildManager.GetGuildName(), requestJoinUnit.m_Name );
						}
					}

					requestJoinListUI.RecvRemoveInJoinListInfo( msg.rejectacctid );
				}else
				{
					Debug.Log("Error : Not Found RequestJoinListUI Script");
				}
			}else
			{
				Debug.Log("Error : Not Found 04_RequestJoinList");
			}
		}
		// 길드에 가입신청중인 유저가 없다. 
		else if(msg.result == 370)
		{
			UIHelper.PopupUI_SmallOk( 5245, null );

			GameObject tempObj = GameObject.Find("04_RequestJoinList");
			if( tempObj != null )
			{
				RequestJoinListUI requestJoinListUI = tempObj.GetComponent<RequestJoinListUI>();
				if( requestJoinListUI != null )
				{
					requestJoinListUI.RecvRemoveInJoinListInfo( msg.rejectacctid );
				}else
				{
					Debug.Log("Error : Not Found RequestJoinListUI Script");
				}
			}else
			{
				Debug.Log("Error : Not Found 04_RequestJoinList");
			}
		}

		return 1;
	}

	/// <summary>
	/// The reply is sent to one of three UIs, chosen by the request type GuildManager holds, which
	/// must be set before the member list is requested. Each branch maps the same member fields.
	/// Entries are appended to the list the UI returns, and nothing here clears that list first.
	/// </summary>
	public int WaitFor_GuildMemberList(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		GuildMemberListAns msg = JsonMapper.ToObject<GuildMemberListAns>( json );
		
		// 팝업에 길드멤버 표시 
		if( GuildManager.GetRequestGuildMemberType() == GuildManager.RequestGuildMemberT.PVPGUILDENTRY )
		{
			GameObject guildEntryPopup = GameObject.Find("PF_GvGEntry_PopupUI");
			if( guildEntryPopup != null )
			{
				GvGEntry_PopupUI gvgEntryPopup = guildEntryPopup.GetComponent<GvGEntry_PopupUI>();
				
				if( gvgEntryPopup != null )
				{
					List<GvGEntry_PopupUI.GuildMemberUnit> guildMemberList = gvgEntryPopup.GetGuildMemberList();
					
					for(int i=0; i<msg.lists.Count; i++)
					{
						GvGEntry_PopupUI.GuildMemberUnit guildMemberUnit = new GvGEntry_PopupUI.GuildMemberUnit();
						
						guildMemberUnit.m_PlatformID = msg.lists[i].kid;
						guildMemberUnit.m_AccountId = msg.lists[i].id;
						guildMemberUnit.m_ProfilePath = msg.lists[i].pp;
						guildMemberUnit.m_Name = msg.lists[i].nm;
						guildMemberUnit.m_JobT = (EnumDefine.JobT)msg.lists[i].jcd;
						guildMemberUnit.m_Level = msg.lists[i].lvl;
						guildMemberUnit.m_PvpLevel = msg.lists[i].plvl;
						guildMemberUnit.m_LastConnectSec = msg.lists[i].tm;
						guildMemberUnit.m_OnOff = msg.lists[i].of;
						guildMemberUnit.m_GuildExp = msg.lists[i].exp;
						guildMemberUnit.m_GuildFund = msg.lists[i].donation;
						// Only the entry popup's units also copy the guild name and both emblem
						// layers from GuildManager.
						guildMemberUnit.m_strGuildName = GuildManager.GetGuildName();
						guildMemberUnit.m_EmblemLayer1 = GuildManager.GetGuildEmblemLayer1();
						guildMemberUnit.m_EmblemLayer2 = GuildManager.GetGuildEmblemLayer2();
						
						
						guildMemberUnit.m_KakaoName = string.Empty;
						
						
						// When m_UseKakao is set, the FacebookManager list is not checked. A
						// friend whose userid equals the member's platform ID replaces the profile
						// path and supplies the platform nickname. Without a match, the server's
						// path and an empty name stay.
						if( GeneralDefine.m_UseKakao )
						{
							// The delegate captures guildMemberUnit, which is a new variable on
							// each pass, so each search matches the current member's platform ID.
							KakaoManager.Friend friendData = KakaoManager.Instance.appFriends.Find( delegate (KakaoManager.Friend x) { return x.userid == guildMemberUnit.m_PlatformID; } );
							if( friendData != null )
							{
								guildMemberUnit.m_ProfilePath = friendData.profileImageUrl;
								guildMemberUnit.m_KakaoName = friendData.nickname;
							}
						}
						else if( GeneralDefine.m_UseFaceBook )
						{
							FacebookManager.Friend friendData = FacebookManager.appFriends.Find(delegate(FacebookManager.Friend x) { return x.userid == guildMemberUnit.m_PlatformID; });
							if( friendData != null )
							{
								guildMemberUnit.m_ProfilePath = friendData.profileImageUrl;
								guildMemberUnit.m_KakaoName = friendData.nickname;
							}
						}
						
						// pf 0 hides the profile and 1 shows it. Any other value leaves the unit's
						// default.
						if( msg.lists[i].pf == 0 )
						{
							guildMemberUnit.m_ShowProfile = false;
						}
						else if( msg.lists[i].pf == 1 )
						{
							guildMemberUnit.m_ShowProfile = true;
						}
						
						// The mf flag is inverted: 0 marks messages as blocked and 1 as allowed.
						// Any other value leaves the default.
						if( msg.lists[i].mf == 0 )
						{
							guildMemberUnit.m_MessageBlocked = true;
						}
						else if( msg.lists[i].mf == 1 )
						{
							guildMemberUnit.m_MessageBlocked = false;
						}
						
						guildMemberList.Add( guildMemberUnit );
					}
					
					gvgEntryPopup.RecvGuildMemberInfo();
				}else
				{
					Debug.Log("Error : Not Found GvGEntry_PopupUI Script");
				}
			}else
			{
				Debug.Log("Error : Not Found PF_GvGEntry_PopupUI");
			}
		}
		else if( GuildManager.GetRequestGuildMemberType() == GuildManager.RequestGuildMemberT.NORMAL )
		{
			GameObject tempObj = GameObject.Find("03_GuildMember");
			if( tempObj != null )
			{
				GuildMemberUI guildMemberListUI = tempObj.GetComponent<GuildMemberUI>();
				if( guildMemberListUI != null )
				{
					List<GuildMemberUI.GuildMemberUnit> guildMemberList = guildMemberListUI.GetGuildMemberList();
					
					for(int i=0; i<msg.lists.Count; i++)
					{
						GuildMemberUI.GuildMemberUnit guildMemberUnit = new GuildMemberUI.GuildMemberUnit();
						
						guildMemberUnit.m_PlatformID = msg.lists[i].kid;
						guildMemberUnit.m_AccountId = msg.lists[i].id;
						guildMemberUnit.m_ProfilePath = msg.lists[i].pp;
						guildMemberUnit.m_Name = msg.lists[i].nm;
						guildMemberUnit.m_JobT = (EnumDefine.JobT)msg.lists[i].jcd;
						guildMemberUnit.m_Level = msg.lists[i].lvl;
						guildMemberUnit.m_PvpLevel = msg.lists[i].plvl;
						guildMemberUnit.m_LastConnectSec = msg.lists[i].tm;
						guildMemberUnit.m_OnOff = msg.lists[i].of;
						guildMemberUnit.m_GuildExp = msg.lists[i].exp;
						guildMemberUnit.m_GuildFund = msg.lists[i].donation;
						
						guildMemberUnit.m_KakaoName = string.Empty;
						
						
						if( GeneralDefine.m_UseKakao )
						{
							KakaoManager.Friend friendData = KakaoManager.Instance.appFriends.Find( delegate (KakaoManager.Friend x) { return x.userid == guildMemberUnit.m_PlatformID; } );
							if( friendData != null )
							{
								guildMemberUnit.m_ProfilePath = friendData.profileImageUrl;
								guildMemberUnit.m_KakaoName = friendData.nickname;
							}
						}
						else if( GeneralDefine.m_UseFaceBook )
						{
							FacebookManager.Friend friendData = FacebookManager.appFriends.Find(delegate(FacebookManager.Friend x) { return x.userid == guildMemberUnit.m_PlatformID; });
							if( friendData != null )
							{
								guildMemberUnit.m_ProfilePath = friendData.profileImageUrl;
								guildMemberUnit.m_KakaoName = friendData.nickname;
							}
						}
						
						if( msg.lists[i].pf == 0 )
						{
							guildMemberUnit.m_ShowProfile = false;
						}
						else if( msg.lists[i].pf == 1 )
						{
							guildMemberUnit.m_ShowProfile = true;
						}
						
						if( msg.lists[i].mf == 0 )
						{
							guildMemberUnit.m_MessageBlocked = true;
						}
						else if( msg.lists[i].mf == 1 )
						{
							guildMemberUnit.m_MessageBlocked = false;
						}
						
						guildMemberList.Add( guildMemberUnit );
					}
					
					guildMemberListUI.RecvGuildMemberInfo();
				}else
				{
					Debug.Log("Error : Not Found GuildMemberUI Script");
				}
			}else
			{
				Debug.Log("Error : Not Found 03_GuildMember");
			}
		}
		else if( GuildManager.GetRequestGuildMemberType() == GuildManager.RequestGuildMemberT.ENTRUST )
		{
			GameObject tempObj = GameObject.Find("05_EntrustGuildMaster");
			if( tempObj != null )
			{
				EntrustGuildMasterUI entrustGuildMasterUI = tempObj.GetComponent<EntrustGuildMasterUI>();
				if( entrustGuildMasterUI != null )
				{
					List<EntrustGuildMasterUI.EntrustGuildMasterUnit> entrustGuildMasterList = entrustGuildMasterUI.GetEntrustGuildMasterList();
					
					for(int i=0; i<msg.lists.Count; i++)
					{
						EntrustGuildMasterUI.EntrustGuildMasterUnit guildMemberUnit = new EntrustGuildMasterUI.EntrustGuildMasterUnit();
						
						guildMemberUnit.m_PlatformID = msg.lists[i].kid;
						guildMemberUnit.m_AccountId = msg.lists[i].id;
						guildMemberUnit.m_ProfilePath = msg.lists[i].pp;
						guildMemberUnit.m_Name = msg.lists[i].nm;
						guildMemberUnit.m_JobT = (EnumDefine.JobT)msg.lists[i].jcd;
						guildMemberUnit.m_Level = msg.lists[i].lvl;
						guildMemberUnit.m_PvpLevel = msg.lists[i].plvl;
						guildMemberUnit.m_LastConnectSec = msg.lists[i].tm;
						guildMemberUnit.m_OnOff = msg.lists[i].of;
						guildMemberUnit.m_GuildExp = msg.lists[i].exp;
						guildMemberUnit.m_GuildFundNum = msg.lists[i].donation;
						
						guildMemberUnit.m_KakaoName = string.Empty;
						
						
						if( GeneralDefine.m_UseKakao )
						{
							KakaoManager.Friend friendData = KakaoManager.Instance.appFriends.Find( delegate (KakaoManager.Friend x) { return x.userid == guildMemberUnit.m_PlatformID; } );
							if( friendData != null )
							{
								guildMemberUnit.m_ProfilePath = friendData.profileImageUrl;
								guildMemberUnit.m_KakaoName = friendData.nickname;
							}
						}
						else if( GeneralDefine.m_UseFaceBook )
						{
							FacebookManager.Friend friendData = FacebookManager.appFriends.Find(delegate(FacebookManager.Friend x) { return x.userid == guildMemberUnit.m_PlatformID; });
							if( friendData != null )
							{
								guildMemberUnit.m_ProfilePath = friendData.profileImageUrl;
								guildMemberUnit.m_KakaoName = friendData.nickname;
							}
						}
						
						if( msg.lists[i].pf == 0 )
						{
							guildMemberUnit.m_ShowProfile = false;
						}
						else if( msg.lists[i].pf == 1 )
						{
							guildMemberUnit.m_ShowProfile = true;
						}
						
						if( msg.lists[i].mf == 0 )
						{
							guildMemberUnit.m_MessageBlocked = true;
						}
						else if( msg.lists[i].mf == 1 )
						{
							guildMemberUnit.m_MessageBlocked = false;
						}
						
						entrustGuildMasterList.Add( guildMemberUnit );
					}
					
					entrustGuildMasterUI.RecvGuildMemberInfo();
				}else
				{
					Debug.Log("Error : Not Found EntrustGuildMasterUI Script");
				}
			}else
			{
				Debug.Log("Error : Not Found 05_EntrustGuildMaster");
			}
		}
		else
		{
			// An unknown request type only logs, and no UI receives the parsed list.
			SDebug.Log("Error : " + GuildManager.GetRequestGuildMemberType() );
		}
		
		return 1;
	}

	/// <summary>
	/// Fills the join-request list with the same field mapping as the member lists, but without
	/// guild exp or fund fields. Entries are appended to the UI's existing list before it is told
	/// to refresh.
	/// </summary>
	public int WaitFor_JoinGuildMemberList(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		JoinGuildMemberListAns msg = JsonMapper.ToObject<JoinGuildMemberListAns>( json );

		GameObject tempObj = GameObject.Find("04_RequestJoinList");
		if( tempObj != null )
		{
			RequestJoinListUI requestJoinListUI = tempObj.GetComponent<RequestJoinListUI>();
			if( requestJoinListUI != null )
			{
				List<RequestJoinListUI.RequestJoinUnit> requestJoinList = requestJoinListUI.GetRequestJoinList();

				for(int i=0; i<msg.lists.Count; i++)
				{
					RequestJoinListUI.RequestJoinUnit requestJoinUnit = new RequestJoinListUI.RequestJoinUnit();

					requestJoinUnit.m_PlatformID = msg.lists[i].kid;
					requestJoinUnit.m_AccountId = msg.lists[i].id;
					requestJoinUnit.m_ProfilePath = msg.lists[i].pp;
					requestJoinUnit.m_Name = msg.lists[i].nm;
					requestJoinUnit.m_JobT = (EnumDefine.JobT)msg.lists[i].jcd;
					requestJoinUnit.m_Level = msg.lists[i].lvl;
					requestJoinUnit.m_PvpLevel = msg.lists[i].plvl;
					requestJoinUnit.m_LastConnectSec = msg.lists[i].tm;
					requestJoinUnit.m_OnOff = msg.lists[i].of;
					
					requestJoinUnit.m_KakaoName = string.Empty;
					
	                if( GeneralDefine.m_UseKakao )
					{
						KakaoManager.Friend friendData = KakaoManager.Instance.appFriends.Find( delegate (KakaoManager.Friend x) { return x.userid == requestJoinUnit.m_PlatformID; } );
						if( friendData != null )
						{
							requestJoinUnit.m_ProfilePath = friendData.profileImageUrl;
							requestJoinUnit.m_KakaoName = friendData.nickname;
						}
					}
					else if( GeneralDefine.m_UseFaceBook )
					{
						FacebookManager.Friend friendData = FacebookManager.appFriends.Find(delegate(FacebookManager.Friend x) { return x.userid == requestJoinUnit.m_PlatformID; });
						if( friendData != null )
						{
							requestJoinUnit.m_ProfilePath = friendData.profileImageUrl;
							requestJoinUnit.m_KakaoName = friendData.nickname;
						}
					}
					
					if( msg.lists[i].pf == 0 )
					{
						requestJoinUnit.m_ShowProfile = false;
					}
					else if( msg.lists[i].pf == 1 )
					{
						requestJoinUnit.m_ShowProfile = true;
					}
					
					if( msg.lists[i].mf == 0 )
					{
						requestJoinUnit.m_MessageBlocked = true;
					}
					else if( msg.lists[i].mf == 1 )
					{
						requestJoinUnit.m_MessageBlocked = false;
					}
					
					requestJoinList.Add( requestJoinUnit );
				}

				requestJoinListUI.RecvRequestJoinListInfo();
			}else
			{
				Debug.Log("Error : Not Found RequestJoinListUI Script");
			}
		}else
		{
			Debug.Log("Error : Not Found 04_RequestJoinList");
		}
		
		return 1;
	}

	/// <summary>
	/// The new description is applied only when the reply's guild ID matches the guild stored in
	/// GuildManager. On a mismatch, the reply's ID is shown in a state notice and nothing is
	/// stored.
	/// </summary>
	public int WaitFor_ChangeGuildDesc(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		ChangeGuildDescAns msg = JsonMapper.ToObject<ChangeGuildDescAns>( json );
		
		if( msg.guildid == GuildManager.GetGuildID() )
		{
			GuildManager.SetGuildTitleMsg( msg.desc );
			
			GameObject tempObj = GameObject.Find("PF_GuildUI");
			if( tempObj != null )
			{
				tempObj.SendMessage( "RecvChangeGuildMsg" );
			}else
			{
				Debug.Log("Error : Not Found PF_GuildUI");
			}
		}
		else
		{
			string notice = "Error ChangeGuildDesc: " + msg.guildid.ToString();
			UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.Min, notice, 0.0f );
		}
		return 1;
	}

	/// <summary>
	/// Kicks a member. The member count is reduced by one before the UI lookup, so it drops even if
	/// the UI or entry is missing; for example, 20 becomes 19.
	/// </summary>
	public int WaitFor_KickGuildMember(string json)
	{
		UIHelper.ShowWaitWnd (false);
		
		KickGuildMemberAns msg = JsonMapper.ToObject<KickGuildMemberAns>( json );

		GuildManager.SetCurMemberNum( GuildManager.GetCurMemberNum() - 1 );

		UIHelper.PopupUI_SmallOk( 627, null );
		
		GameObject tempObj = GameObject.Find("03_GuildMember");
		if( tempObj != null )
		{
			GuildMemberUI guildMemberUI = tempObj.GetComponent<GuildMemberUI>();
			if( guildMemberUI != null )
			{
				// The member is found before RecvRemoveInGuildMember below, because the chat line
				// and the notice need the name from that entry.
				GuildMemberUI.GuildMemberUnit guildMemberUnit = guildMemberUI.FindInGuildMember( msg.kickacctid );
				if( guildMemberUnit !=  null )
				{
					TextData notice = FileManager.findTextDataFromId( 658 );

					GeneralDefine.m_SB.Length = 0;
					// The desc field of text 658 is used as the format here, while the accept
					// handler uses the name field of the same text entry.
					GeneralDefine.m_SB.AppendFormat( notice.desc, guildMemberUnit.m_Name );
					TcpSendHelper.Instance.sendMsg_GuildChatReq( (uint)msg.guildid, GeneralDefine.m_SB.ToString() );
					TcpSendHelper.Instance.sendMsg_KickGuildNoticeReq( (uint)GuildManager.GetGuildID(), GuildManager.GetGuildName(), guildMemberUnit.m_Name );
				}

				guildMemberUI.RecvRemoveInGuildMember( msg.kickacctid );
			}else
			{
				Debug.Log("Error : Not Found GuildMemberUI Script");
			}
		}else
		{
			Debug.Log("Error : Not Found 03_GuildMember");
		}
		
		return 1;
	}
 }

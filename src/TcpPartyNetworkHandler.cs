/*
 * Handles party-room answers and broadcasts from the TCP server, one public method per message.
 * Each method takes its payload as object, casts it to MemoryStream, and decodes it with the
 * shared PBSerializer into one Packet message type. It then copies the fields into the static
 * PlayerDataManager store and into lobby or in-game UI objects that it looks up by name. Every
 * return in these methods gives Packet.Error.SUCCESS, even when the message reports a failure.
 * Many UI updates share one pattern: remember whether the wait room was active, activate it for
 * the call, call UIHelper.BackRemove if it had been hidden, then restore its visibility.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using System.IO;

/// <summary>
/// Apart from its two serializer instances, the class keeps no state of its own. Room and player
/// state live in PlayerDataManager and in scene objects, so their contents depend on the order in
/// which the server's messages reach these methods.
/// </summary>
public class TcpPartyNetworkHandler
{
	/// <summary>
	/// One PBSerializer is reused by every handler. Each call passes the stream, a null second
	/// argument and the expected message type, then casts with as, so a result of another type
	/// becomes null instead of throwing.
	/// </summary>
	private PBSerializer serializer = new PBSerializer ();
	private PBSerializer2 serializer2 = new PBSerializer2 ();

	/// <summary>
	/// Only logs the result code of the connect answer. No state changes, and a non-zero result
	/// still returns SUCCESS.
	/// </summary>
	public int ConnectGameServerHandler (object data)
	{
		Packet.ConnectGameServerAns r = serializer.Deserialize (( MemoryStream )data, null, typeof(Packet.ConnectGameServerAns)) as Packet.ConnectGameServerAns;

		SDebug.Log ("[ConnectGameServerAns]  result" + r.result );

		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// Answer to this client's own room creation. It clears the connecting indicator, sets the user
	/// state to WAIT, stores the room id, hands the room to the lobby panel for its mode, and
	/// finally stores an empty password, the room id and the room name.
	/// </summary>
	public int CreateRoomHandler(object data)
	{
		UIHelper.TcpConnecting(false);

		Packet.CreateRoomAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.CreateRoomAns)) as Packet.CreateRoomAns;

		SDebug.Log ("[CreateRoomAns]  " );
		
		PlayerDataManager.SetUsrState(( int )PlayerDataManager.UsrState.WAIT );

		PlayerDataManager.SetRoomID ( ( int )r.roomid);

			// RAID, ADVENT and DAILY all go to the raid panel (GetRaidUI / RaidModeUI) with
			// identical arguments; only PARTY uses the stage-select panel. For any other gametype
			// no panel is touched, but the room data after the branch is still stored.
			if(r.gametype == ( int )EnumDefine.GameModeT.RAID )
			{
				GameObject lobbyScene = GameObject.Find("_LobbyScene");
				if( lobbyScene != null )
				{
					LobbyScene lobbySceneComp = lobbyScene.GetComponent<LobbyScene>();
					if( lobbySceneComp != null )
					{
						// A hidden panel is activated before RecvMakeRoom and left active
						// afterwards. This differs from the wait-room updates elsewhere, which
						// restore the earlier visibility.
						GameObject inviteUIContainer = lobbySceneComp.GetRaidUI();
						if( !inviteUIContainer.activeSelf )
						{
							inviteUIContainer.SetActive(true);
						}
						
						RaidModeUI inviteUIComp = inviteUIContainer.GetComponent<RaidModeUI>();
						// The numeric wire fields are narrowed to int, and gametype goes through
						// int before the cast to GameModeT.
						inviteUIComp.RecvMakeRoom((int)r.stageid,( EnumDefine.GameModeT )( int )r.gametype,r.roomname,(int)r.roomid);
					}
				}
			}
			else if( r.gametype == ( int )EnumDefine.GameModeT.PARTY )
			{
				GameObject inviteUIContainer = null;
				GameObject lobbyScene = GameObject.Find("_LobbyScene");
				if( lobbyScene != null )
				{
					LobbyScene lobbySceneComp = lobbyScene.GetComponent<LobbyScene>();
					if( lobbySceneComp != null )
					{
						// For PARTY the stage-select panel takes the place of the raid panel. It
						// is activated and left shown in the same way.
						inviteUIContainer = lobbySceneComp.GetSelectStageUI();
						if( !inviteUIContainer.activeSelf )
						{
							inviteUIContainer.SetActive(true);
						}
						
						SelectStageExUI inviteUIComp = inviteUIContainer.GetComponent<SelectStageExUI>();
						inviteUIComp.RecvMakeRoom((int)r.stageid,( EnumDefine.GameModeT )( int )r.gametype,r.roomname,(int)r.roomid);
					}
				}
			}
			else if( r.gametype == ( int )EnumDefine.GameModeT.ADVENT )
			{
				GameObject lobbyScene = GameObject.Find("_LobbyScene");
				if( lobbyScene != null )
				{
					LobbyScene lobbySceneComp = lobbyScene.GetComponent<LobbyScene>();
					if( lobbySceneComp != null )
					{
						GameObject inviteUIContainer = lobbySceneComp.GetRaidUI();
						if( !inviteUIContainer.activeSelf )
						{
							inviteUIContainer.SetActive(true);
						}
						RaidModeUI inviteUIComp = inviteUIContainer.GetComponent<RaidModeUI>();
						inviteUIComp.RecvMakeRoom((int)r.stageid,( EnumDefine.GameModeT )( int )r.gametype,r.roomname,(int)r.roomid);
					}
				}
			}
			else if( r.gametype == ( int )EnumDefine.GameModeT.DAILY )
			{
				GameObject lobbyScene = GameObject.Find("_LobbyScene");
				if( lobbyScene != null )
				{
					LobbyScene lobbySceneComp = lobbyScene.GetComponent<LobbyScene>();
					if( lobbySceneComp != null )
					{
						GameObject inviteUIContainer = lobbySceneComp.GetRaidUI();
						if( !inviteUIContainer.activeSelf )
						{
							inviteUIContainer.SetActive(true);
						}
						RaidModeUI inviteUIComp = inviteUIContainer.GetComponent<RaidModeUI>();
						inviteUIComp.RecvMakeRoom((int)r.stageid,( EnumDefine.GameModeT )( int )r.gametype,r.roomname,(int)r.roomid);
					}
				}
			}
		// These steps run whether or not _LobbyScene or its LobbyScene component was found, so the
		// stored room data never depends on the UI.
		PlayerDataManager.SetPassword(string.Empty);
		
		PlayerDataManager.SetRoomID ( ( int )r.roomid);
		PlayerDataManager.SetRoomName( r.roomname);

		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// Answer to this client's join request. A non-zero result shows an error, tells an existing
	/// wait room the join failed, and calls TcpNetworks Disconnect. A zero result, in the lobby
	/// scene only, stores the room in PlayerDataManager, opens the wait room in member mode for the
	/// room's game mode, and adds every player carried by the answer.
	/// </summary>
	public int JoinRoomHandler(object data)
	{
		UIHelper.TcpConnecting(false);

		Packet.JoinRoomAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.JoinRoomAns)) as Packet.JoinRoomAns;

		SDebug.Log ("[JoinRoomAns]  " );
		
		// WAIT is set before the result is checked, so it is also set on a failed join.
		PlayerDataManager.SetUsrState(( int )PlayerDataManager.UsrState.WAIT );

		if (  r.result != 0 )
		{
			// Known error codes pick popup text ids: E_UNKNOWN_INVITE 463, E_DAILY 464, E_ADVENT
			// 465, E_SEASON 5188. Any other code is shown as a raw notice; for example, result 7
			// shows "Status Error : 7".
			if ( r.result == ( int )Packet.Error.E_UNKNOWN_INVITE )
			{
				UIHelper.PopupUI_SmallOk(463);
			}
			else if ( r.result == ( int )Packet.Error.E_DAILY )
			{
				UIHelper.PopupUI_SmallOk(464);
			}
			else if ( r.result == ( int )Packet.Error.E_ADVENT )
			{
				UIHelper.PopupUI_SmallOk(465);
			}
			else if ( r.result == ( int )Packet.Error.E_SEASON )
			{
				UIHelper.PopupUI_SmallOk(5188);
			}
			else
			{
				string notice = ("Status Error : " + r.result);
				
				UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, notice, 0.0f);
				SDebug.Log("status:" + notice);
			}

			// The wait room is touched only if it has already been created. It is activated so the
			// FailedToJoinOtherRoom message reaches it, because Unity's SendMessage skips inactive
			// objects, and then set back to its earlier visibility.
			if(UIHelper.IsCreateWaitRoom_PartyUI())
			{
				GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();

				if ( objWaitRoom != null )
				{
					bool isActive = objWaitRoom.activeSelf;
					
					if( objWaitRoom.activeSelf == false )
					{
						objWaitRoom.SetActive(true);
					}
					
					objWaitRoom.SendMessage("FailedToJoinOtherRoom");
					
					if( isActive == false )
					{
						UIHelper.BackRemove();
					}

					objWaitRoom.SetActive(isActive);
				}
			}
			
			// Disconnect runs on every failed join, whether or not a wait room existed.
			TcpNetworks.Instance.Disconnect( TcpNetworks.ConnectT.Min );
		}
		else
		{
			// A successful join that arrives outside the lobby scene is only logged. No room data
			// is stored and no UI is opened.
			if( Application.loadedLevelName != "03_LobbyScene" )
			{
				SDebug.Log("Error Not LobbyScene CurScene : " + Application.loadedLevelName);
				return ( int )Packet.Error.SUCCESS;
			}

			// 친구 초대수락으로 방 입장시 친구초대UI 창 끄기
			GameObject goInvite = UIManager.GetCommonUI(UIManager.CommonUI.ButtonInviteUI) ;
			
			if( goInvite != null )
			{
				Button_InviteUI InviteUICmp = goInvite.GetComponent<Button_InviteUI>() ;
				
				// 요청과 수락에 대한 방장 ID/모드가 동일하면 ( 그렇지 않아도 되지만 ... )
				if( r.roomid == InviteUICmp.GetInviteRoomID()  &&  
					r.gametype == ( uint )InviteUICmp.GetInviteGameModeT() )
				{
					// 친구 초대요청UI 끄기
					InviteUICmp.RecvCancelInvite(string.Empty) ;
				}
			}
			
			// Room id, name, game mode and room type PARTY are stored before the lobby and
			// wait-room calls below.
			PlayerDataManager.SetRoomID ( ( int )r.roomid);
			PlayerDataManager.SetRoomName( r.roomname);
			PlayerDataManager.SetGameModeT( ( EnumDefine.GameModeT )( int )r.gametype);

			PlayerDataManager.SetGameRoomT( EnumDefine.GameRoomT.PARTY ) ;
			
			// If _LobbyScene is found, it is activated when hidden and left active so
			// RecvJoinPartyUI is delivered. RaidModeUI's static mode is then set: RAID, ADVENT and
			// DAILY are passed through, and every other mode (PARTY included) becomes None.
			GameObject lobbyScene = GameObject.Find("_LobbyScene");
			if( lobbyScene != null )
			{
				if( lobbyScene.activeSelf == false )
				{
					lobbyScene.SetActive(true);
				}
				
				// lobbyScene에서 파티방을 등록해 준다.
				lobbyScene.SendMessage("RecvJoinPartyUI");

				LobbyScene lobbySceneComp = lobbyScene.GetComponent<LobbyScene>() ;

				if ( r.gametype == ( int )EnumDefine.GameModeT.RAID )
				{
					RaidModeUI.SetGameModeT(EnumDefine.GameModeT.RAID);
				}
				else if( r.gametype == ( int )EnumDefine.GameModeT.ADVENT )
				{
					RaidModeUI.SetGameModeT(EnumDefine.GameModeT.ADVENT);
				}
				else if( r.gametype == ( int )EnumDefine.GameModeT.DAILY )
				{
					RaidModeUI.SetGameModeT(EnumDefine.GameModeT.DAILY);
				}
				else
				{
					RaidModeUI.SetGameModeT(EnumDefine.GameModeT.None);
				}
			}




			// The wait room is shown and reset for a joining member before the mode branch. Unlike
			// the broadcast handlers, it stays active afterwards.
			GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();

			objWaitRoom.SetActive(true);


			WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();
			objWaitRoomComp.InitUIForJoinRoom() ;
			objWaitRoomComp.m_RoomName.SetRoomType(SetRoomNameUI.RoomMode.MEMBER);
			
			
			// RAID, ADVENT and DAILY send OnAcceptRaidInvite and call EnterSpecialDungeon with
			// false. RAID then uses the raid attend and stage calls; ADVENT and DAILY use the
			// special-dungeon ones with the mode. PARTY and unknown modes send
			// OnAcceptPartyInvite, and only PARTY sets the clear-type tab. SetStageID gets true
			// here, while ChangeStageBcHandler passes false.
			if ( r.gametype == ( int )EnumDefine.GameModeT.RAID )
			{
				lobbyScene.SendMessage("OnAcceptRaidInvite");
				lobbyScene.GetComponent<LobbyScene>().EnterSpecialDungeon((int)r.stageid,( EnumDefine.GameModeT )( int )r.gametype,false);

				objWaitRoomComp.AttendRoom_Raid();
				objWaitRoomComp.SetStageID_Raid( ( int )r.stageid );
			}
			else if( r.gametype == ( int )EnumDefine.GameModeT.ADVENT )
			{
				lobbyScene.SendMessage("OnAcceptRaidInvite");
				lobbyScene.GetComponent<LobbyScene>().EnterSpecialDungeon((int)r.stageid,( EnumDefine.GameModeT )( int )r.gametype,false);
				
				objWaitRoomComp.AttendRoom_SpecialDungeon((EnumDefine.GameModeT)( int )r.gametype) ;
				objWaitRoomComp.SetStageID_SpecialDungeon( ( int )r.stageid, (EnumDefine.GameModeT)( int )r.gametype ) ;
			}
			else if( r.gametype == ( int )EnumDefine.GameModeT.DAILY )
			{
				lobbyScene.SendMessage("OnAcceptRaidInvite");
				lobbyScene.GetComponent<LobbyScene>().EnterSpecialDungeon((int)r.stageid,( EnumDefine.GameModeT )( int )r.gametype,false);
				
				objWaitRoomComp.AttendRoom_SpecialDungeon((EnumDefine.GameModeT)( int )r.gametype) ;
				objWaitRoomComp.SetStageID_SpecialDungeon( ( int )r.stageid, (EnumDefine.GameModeT)( int )r.gametype ) ;
			}
			else if( r.gametype == ( int )EnumDefine.GameModeT.PARTY )
			{
				lobbyScene.SendMessage("OnAcceptPartyInvite");
				objWaitRoomComp.AttendRoom();
				objWaitRoomComp.ActiveStageClearTypeTab((EnumDefine.StageClearT)r.cleartype) ;
				objWaitRoomComp.SetStageID( ( int )r.stageid , true );
			}
			else
			{
				lobbyScene.SendMessage("OnAcceptPartyInvite");
				objWaitRoomComp.AttendRoom();
				objWaitRoomComp.SetStageID( ( int )r.stageid , true );
			}
			

			Packet.RoomPlayerData roomPlayerData = new Packet.RoomPlayerData() ;

			
			// One PartyUserInfo variable is filled again for each listed player before AttendUser.
			// Any field the loop does not assign on a pass keeps the value from the previous pass.
			WaitRoom_PartyUI.PartyUserInfo partyUserInfo = new WaitRoom_PartyUI.PartyUserInfo() ;

			for ( int i = 0; i < r.players.Count; ++i )
			{
				roomPlayerData = r.players[i] ;

				SDebug.Log("quickroom player data. charcd:" + roomPlayerData.id + " lvl:" + roomPlayerData.level + " job:" + roomPlayerData.job );
				partyUserInfo.accountID = ( int )roomPlayerData.id;
				partyUserInfo.jobT = ( EnumDefine.JobT )( int )roomPlayerData.job;
				partyUserInfo.profile = roomPlayerData.picspath;
				partyUserInfo.level = ( int )roomPlayerData.level;
				partyUserInfo.pvpLevel = ( int )roomPlayerData.plvl;
				// Nicknames arrive as Base64 of UTF-8 bytes. Convert.FromBase64String throws
				// FormatException on malformed text, which would end the handler at that player.
				partyUserInfo.nickName =  System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( roomPlayerData.name ) ) ;

				// Any host or ready value above zero counts as true, not just 1.
				partyUserInfo.isHost = ( ( int )roomPlayerData.host > 0 ? true : false );
				partyUserInfo.isReady = ( ( int )roomPlayerData.ready > 0 ? true : false );
				// randomBuffId comes from the room-level blessingbuffstep, so every listed player
				// gets the same value.
				partyUserInfo.randomBuffId = ( int )r.blessingbuffstep ;
				partyUserInfo.strguildname = roomPlayerData.guildname;
				partyUserInfo.imark1 = (int)roomPlayerData.guildmark1;
				partyUserInfo.imark2 = (int)roomPlayerData.guildmark2;
				// 부가캐릭터
				partyUserInfo.subHero = (int)roomPlayerData.ai;
				
				// Each player flagged as host overwrites the stored host account id, so if several
				// were flagged, the last one in the list wins.
				if ( partyUserInfo.isHost == true )
				{
					PlayerDataManager.SetHostAccountID( partyUserInfo.accountID ) ;
				}
				
				// ######################################
				// 부가캐릭터는 무조건 레디상태.
				// ######################################
				if( roomPlayerData.ai == 1 )
				{
					partyUserInfo.isReady = true ;
				}
				
				
				
				// pf 0 hides the profile and 1 shows it. Any other value keeps whatever
				// bShowProfile held from the previous player, or the default on the first.
				if ( roomPlayerData.pf == 0 )
				{
					partyUserInfo.bShowProfile = false ;
				}
				else if ( roomPlayerData.pf == 1 )
				{
					partyUserInfo.bShowProfile = true ;
				}
				
				
				objWaitRoomComp.AttendUser( partyUserInfo );
			}

			//버프
			if ( r.blessingbuffperformingid != null )
			{
				// Each listed id is stored as the blessing-buff caster with the room's single
				// step. Because the same setters run for each entry, only the last id stays in
				// PlayerDataManager, while the wait room gets one OnCastBlessingBuff per id. A
				// null list resets the buff display; an empty list does neither.
				for ( int j = 0; j < r.blessingbuffperformingid.Count; ++j )
				{
					PlayerDataManager.SetMiniShopRandomBuffAccountID( ( int )r.blessingbuffperformingid[j] ) ;
					PlayerDataManager.SetMiniShopRandomBuffID( ( int )r.blessingbuffstep ) ;
					objWaitRoomComp.OnCastBlessingBuff( ( int )r.blessingbuffperformingid[j], ( int )r.blessingbuffstep, true ) ;
				}
			}
			else
			{
				objWaitRoomComp.OnResetCastBlessingBuff() ;
			}

		}

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Closes the wait window and logs. The decoded answer is not read.
	/// </summary>
	public int AiAddRoomHandler(object data)
	{

		UIHelper.ShowWaitWnd( false );

		Packet.AiAddRoomAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.AiAddRoomAns)) as Packet.AiAddRoomAns;

		SDebug.Log ("[AiAddRoomAns]  " );

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Closes the wait window and logs. The matching-start answer's fields are not used.
	/// </summary>
	public int MatchingStartHandler(object data)
	{

		UIHelper.ShowWaitWnd( false );

		Packet.MatchingStartAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.MatchingStartAns)) as Packet.MatchingStartAns;

		SDebug.Log ("[MatchingStartAns]  " );

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Closes the wait window and logs. The matching-stop answer's fields are not used.
	/// </summary>
	public int MatchingStopHandler(object data)
	{

		UIHelper.ShowWaitWnd( false );

		Packet.MatchingStopAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.MatchingStopAns)) as Packet.MatchingStopAns;

		SDebug.Log ("[MatchingStopAns]  " );

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Confirms this client's own exit. Room id goes to 0, the wait room is activated and left
	/// active so RecvExitRoom runs on it, and TcpNetworks Disconnect is called last, after the UI
	/// has been updated.
	/// </summary>
	public int ExitRoomHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.ExitRoomAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ExitRoomAns)) as Packet.ExitRoomAns;

		SDebug.Log ("[ExitRoomAns]  " );

		PlayerDataManager.SetRoomID ( 0 ) ;

		GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();
		
		if( objWaitRoom.activeSelf == false )
		{
			objWaitRoom.SetActive(true);
		}

		WaitRoom_PartyUI waitRoomUIComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();

		waitRoomUIComp.RecvExitRoom();

		TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
		
		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Closes the wait window and logs the revive result. State changes for revives happen in
	/// ReviveBcHandler.
	/// </summary>
	public int ReviveHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.ReviveAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ReviveAns)) as Packet.ReviveAns;

		SDebug.Log ("[ReviveAns]  result:" + r.result );

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Answer to this client's blessing-buff purchase. Only the ruby money type reports a tracking
	/// event, and the stored ruby balance is not changed here.
	/// </summary>
	public int BuyBlessingBufHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.BuyBlessingBuffAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.BuyBlessingBuffAns)) as Packet.BuyBlessingBuffAns;

		SDebug.Log ("[BuyBlessingBuffAns]  " );
		
		if ( r.moneytype == ( int )Packet.eMoneyType.Ruby )
		{
			// The event gets the stored ruby balance minus goldamt; for example, a balance of 120
			// and goldamt 20 report 100.
			TapjoyHelper.TrackEvent_UseRubyInEtc( TapjoyHelper.UseRubyEtcT.Etc_BattleShop_01, PlayerDataManager.GetRuby() - ( int )r.goldamt ) ;
		}

		GameObject objWaitRoom = GameObject.Find ("PF_WaitRoom_PartyUI");
		
		
		// GameObject.Find only returns active objects, so the wait room is updated only while it
		// is showing, and it is never activated here.
		if ( objWaitRoom != null &&  objWaitRoom.activeSelf == true )
		{
			WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();

			objWaitRoomComp.RecvBlessingBuff( ( int )r.goldamt, ( int )r.buffstep, ( int )r.moneytype );
		}

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Closes the wait window and logs. The room list is not read.
	/// </summary>
	public int WaitRoomListHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.WaitRoomListAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.WaitRoomListAns)) as Packet.WaitRoomListAns;

		SDebug.Log ("[WaitRoomListAns]  " );

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Closes the wait window and logs. The stored name is changed by ChangeRoomNameBcHandler
	/// instead.
	/// </summary>
	public int ChangeRoomNameHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.ChangeRoomNameAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ChangeRoomNameAns)) as Packet.ChangeRoomNameAns;

		SDebug.Log ("[ChangeRoomNameAns]  " );

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Another member left the room, and what happens depends on the loaded scene. In the lobby,
	/// the wait room applies the new host and drops the user. In the game and PvP scenes, the super
	/// peer is updated, the leaver's hero is removed, and the party status panel is told. In every
	/// scene, PlayerDataManager then forgets the leaver using the broadcast's host id.
	/// </summary>
	public int ExitRoomBcHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.ExitRoomBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ExitRoomBc)) as Packet.ExitRoomBc;

		SDebug.Log ("[ExitRoomBc]  acctid:" + r.acctid + " hostid:" + r.hostid + " superpeerid:" + r.superpeerid );

		if ( Application.loadedLevelName == "03_LobbyScene" )
		{
			if(UIHelper.IsCreateWaitRoom_PartyUI())
			{
				GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();
				
				if ( objWaitRoom != null )
				{
					bool isActive = objWaitRoom.activeSelf;
					
					if( objWaitRoom.activeSelf == false )
					{
						objWaitRoom.SetActive(true);
					}
					
					WaitRoom_PartyUI waitRoomUIComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>() ;
					
					// A wait room with stage id 0 skips both the host change and the removal. Only
					// its visibility is restored.
					if ( waitRoomUIComp.GetStageID () != 0 )
					{
						// The host change is applied before the leaver's slot is removed.
						waitRoomUIComp.RecvChangeHost( ( int )r.hostid ) ;
						waitRoomUIComp.LeaveUser( ( int )r.acctid ) ;
					}
					
					if( isActive == false )
					{
						UIHelper.BackRemove();
					}
					
					objWaitRoom.SetActive(isActive);
				}
			}
		}
		else if ( Application.loadedLevelName == "04_GameScene" )
		{
			// The super peer id is replaced only when it changed. If this client is now the super
			// peer, monsters are woken with SetAwakeMonsters(true).
			int oldSuperPeerId = PlayerDataManager.GetSuperPeerId() ;
			int newSuperPeerId = ( int )r.superpeerid ;

			if ( oldSuperPeerId != newSuperPeerId )
			{
				SDebug.Log("SuperPeerChanged: " + oldSuperPeerId.ToString() + " to " + newSuperPeerId.ToString() );
				PlayerDataManager.SetSuperPeerId( ( int )r.superpeerid ) ;
				
				if ( PlayHelper.IsSuperPeer() == true )
				{
					PlayHelper.SetAwakeMonsters(true);
				}
			}
			
			int memberCount = PlayerDataManager.GetGamePlayerNum() ;
			
			// The loop matches the account id or the parent account id and never breaks. So a
			// leaving player's ai sub heroes, which GameStartBcHandler stores with negative ids
			// and that player's id as parent, are removed along with the player's own hero.
			for ( int i = 0; i < memberCount; ++i )
			{
				PlayerDataManager.GamePlayerInfo playerInfo = PlayerDataManager.GetGamePlayerInfo( i ) ;

				if ( playerInfo.m_AccountId == ( long )r.acctid || playerInfo.m_ParentAccountId == ( long )r.acctid )
				{
					// Heroes are looked up by the account id as a string; for a sub hero that is
					// its negative id, for example "-1".
					_BaseHero hero = PlayHelper.FindHero( playerInfo.m_AccountId.ToString() ) ;

					if ( hero != null )
					{
						GameObject objPlayerNameRoot = GameObject.Find ("PlayerNameRoot");
						
						if ( objPlayerNameRoot != null )
						{
							objPlayerNameRoot.SendMessage ("OnExitHero", hero );
						}
						
						// Effect 3 plays at the hero and effect 9 at each pet before each is
						// handed back to ObjectManager. Pets are handled only when m_bPetSystem is
						// on.
						FxManager.PlayEff(3, hero.transform.position, 0.0f);
						ObjectManager.PayBackHero(hero.GetId(), hero.gameObject) ;
						
						if ( GeneralDefine.m_bPetSystem == true )
						{
							List<_BasePet> pets = hero.GetEquipedPetList() ;
							
							for ( int j = 0; j < pets.Count; ++j )
							{
								FxManager.PlayEff(9, pets[j].transform.position, 0.0f);
								ObjectManager.PayBackPet( pets[j].GetId(), pets[j].GetGrade(), pets[j].gameObject) ;
							}
						}
						
						TextData textData = FileManager.findTextDataFromId(127) ;
						
						if ( textData != null )
						{
							// The notice is the player's nickname followed by the name text of
							// entry 127, shown only if that entry exists.
							UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, playerInfo.m_NickName + textData.name, 0.0f);
						}
						
						// Triggers are refreshed after each removed hero in the game scene. The
						// PvP branch does not do this.
						StageManager.RefreshTrigs() ;
					}
				}
			}

			// The party status panel is found by child name under Anchor(TopLeft) and activated
			// only for the ExitPartyMemberInPlay message. Its visibility is then restored without
			// BackRemove.
			GameObject partyStatusUI = GameObject.Find("Anchor(TopLeft)").transform.FindChild("PartyStatusUI").gameObject ;

			if ( partyStatusUI != null )
			{
				bool isActive = partyStatusUI.activeSelf ;

				if ( partyStatusUI.activeSelf == false )
				{
					partyStatusUI.SetActive(true);
				}
				
				partyStatusUI.SendMessage("ExitPartyMemberInPlay", ( int )r.acctid ) ;

				partyStatusUI.SetActive(isActive);
			}
		}



		else if ( Application.loadedLevelName == "06_PvPScene" )
		{
			int oldSuperPeerId = PlayerDataManager.GetSuperPeerId() ;
			int newSuperPeerId = ( int )r.superpeerid ;

			if ( oldSuperPeerId != newSuperPeerId )
			{
				SDebug.Log("SuperPeerChanged: " + oldSuperPeerId.ToString() + " to " + newSuperPeerId.ToString() );
				PlayerDataManager.SetSuperPeerId( ( int )r.superpeerid ) ;
				
				if ( PlayHelper.IsSuperPeer() == true )
				{
					PlayHelper.SetAwakeMonsters(true);
				}
			}
			
			int memberCount = PlayerDataManager.GetGamePlayerNum() ;
			
			for ( int i = 0; i < memberCount; ++i )
			{
				PlayerDataManager.GamePlayerInfo playerInfo = PlayerDataManager.GetGamePlayerInfo( i ) ;

				// In PvP only the exact account id matches, and the loop stops at the first match,
				// so sub heroes are not looked for.
				if ( playerInfo.m_AccountId == ( long )r.acctid )
				{
					_BaseHero hero = PlayHelper.FindHero( playerInfo.m_AccountId.ToString() ) ;

					if ( hero != null )
					{
						GameObject objPlayerNameRoot = GameObject.Find ("PlayerNameRoot");
						
						if ( objPlayerNameRoot != null )
						{
							objPlayerNameRoot.SendMessage ("OnExitHero", hero );
						}
						
						FxManager.PlayEff(3, hero.transform.position, 0.0f);
						ObjectManager.PayBackHero(hero.GetId(), hero.gameObject) ;
						
						if ( GeneralDefine.m_bPetSystem == true )
						{
							List<_BasePet> pets = hero.GetEquipedPetList() ;
							
							for ( int j = 0; j < pets.Count; ++j )
							{
								FxManager.PlayEff(9, pets[j].transform.position, 0.0f);
								ObjectManager.PayBackPet( pets[j].GetId(), pets[j].GetGrade(), pets[j].gameObject) ;
							}
						}
						
						TextData textData = FileManager.findTextDataFromId(127) ;
						
						if ( textData != null )
						{
							UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, playerInfo.m_NickName + textData.name, 0.0f);
						}
					}
	
					break ;
				}
			}

			GameObject partyStatusUI = GameObject.Find("Anchor(TopLeft)").transform.FindChild("PartyStatusUI").gameObject ;

			if ( partyStatusUI != null )
			{
				bool isActive = partyStatusUI.activeSelf ;

				if ( partyStatusUI.activeSelf == false )
				{
					partyStatusUI.SetActive(true);
				}
				
				partyStatusUI.SendMessage("ExitPartyMemberInPlay", ( int )r.acctid ) ;

				partyStatusUI.SetActive(isActive);
			}
		}
		
		// Runs for every scene, including scenes not handled above, and after the UI work. So the
		// UI calls still find the leaver in the stored list.
		PlayerDataManager.LeaveGamePlayerInfo ( ( int )r.acctid, ( int )r.hostid ) ;


		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// A new member joined. It is added to PlayerDataManager's player list and, if the wait room
	/// exists, as a wait-room slot. Both copies start as not host and not ready, but only the
	/// wait-room slot records subHero and forces an ai member to ready.
	/// </summary>
	public int JoinRoomBcHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.JoinRoomBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.JoinRoomBc)) as Packet.JoinRoomBc;

		SDebug.Log ("[JoinRoomBc]  " );

		PlayerDataManager.GamePlayerInfo playerInfo = new PlayerDataManager.GamePlayerInfo( ) ;
		
		if ( playerInfo != null )
		{
			playerInfo.m_AccountId = ( int )r.acctid ;
			playerInfo.m_JobT = ( EnumDefine.JobT )( int )r.job ;
			playerInfo.m_ProfilePath = ( string )r.picspath ;
			playerInfo.m_Lv = ( int )r.level ;
			playerInfo.m_PvpLevel = ( int )r.plvl;
			// Same Base64 UTF-8 decoding as the join answer. Malformed text throws before the
			// player is stored.
			playerInfo.m_NickName =  System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(r.name)); ;
			
			playerInfo.m_bHost = false ;
			playerInfo.m_bReady = false ;
			playerInfo.m_RandomBuffId = ( int )r.blessingbuffstep ;
			// 길드
			playerInfo.m_GuildName = r.guildname;
			playerInfo.m_GuildEmblemLayer1 = (int)r.guildmark1;
			playerInfo.m_GuildEmblemLayer2 = (int)r.guildmark2;
			
			// pf 0 hides and 1 shows the profile. Any other value leaves the GamePlayerInfo
			// default.
			if ( r.pf == 0 )
			{
				playerInfo.m_bShowProfile = false ;
			}
			else if ( r.pf == 1 )
			{
				playerInfo.m_bShowProfile = true ;
			}
			
			PlayerDataManager.AddGamePlayerInfo( playerInfo ) ;
		}
		
		
		// If the wait room was never created, only a log line records it. The player list still
		// gains the new member.
		if ( UIHelper.IsCreateWaitRoom_PartyUI() == true )
		{
			GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();
			
			if ( objWaitRoom != null )
			{
				bool isActive = objWaitRoom.activeSelf;

				if( objWaitRoom.activeSelf == false )
				{
					objWaitRoom.SetActive(true);
				}

				WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();
				
				WaitRoom_PartyUI.PartyUserInfo user = new WaitRoom_PartyUI.PartyUserInfo();
				user.accountID = ( int )r.acctid;
				user.jobT = ( EnumDefine.JobT )( int )r.job;
				user.profile = r.picspath;
				user.level = ( int )r.level;
				user.pvpLevel = ( int )r.plvl;
				user.nickName =  System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(r.name)); ;
				user.isHost = false;
				user.isReady = false;
				user.randomBuffId = ( int )r.blessingbuffstep ;
				// 길드
				user.strguildname = r.guildname;
				user.imark1 = (int)r.guildmark1;
				user.imark2 = (int)r.guildmark2;
				// 부가캐릭터
				user.subHero = (int)r.ai;
				
				// ######################################
				// 부가캐릭터는 무조건 레디상태.
				// ######################################
				if( r.ai == 1 )
				{
					user.isReady = true ;
				}
				
				
				if ( r.pf == 0 )
				{
					user.bShowProfile = false ;
				}
				else if ( r.pf == 1 )
				{
					user.bShowProfile = true ;
				}
				
				
				objWaitRoomComp.AttendUser( user );

				// BackRemove runs only when this handler activated a hidden wait room, before it
				// is hidden again.
				if( isActive == false )
				{
					UIHelper.BackRemove();
				}

				objWaitRoom.SetActive(isActive);
			}
		}
		else
		{
			SDebug.Log("Error : Bug");
		}		

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Only in the lobby scene does the wait room, found by name, remove the ai slot matching the
	/// account and job. Visibility is restored without BackRemove.
	/// </summary>
	public int AiDeleteRoomBcHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.AiDeleteRoomBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.AiDeleteRoomBc)) as Packet.AiDeleteRoomBc;

		SDebug.Log ("[AiDeleteRoomBc]  " );

		if ( Application.loadedLevelName == "03_LobbyScene" )
		{
			GameObject objWaitRoom = GameObject.Find ("PF_WaitRoom_PartyUI");
			
			if ( objWaitRoom != null )
			{
				bool isActive = objWaitRoom.activeSelf ;

				if ( objWaitRoom.activeSelf == false )
				{
					objWaitRoom.SetActive(true);
				}

				WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();

				objWaitRoomComp.RecvAiDeleteRoom( ( int )r.acctid, ( EnumDefine.JobT )( int )r.job );

				objWaitRoom.SetActive(isActive);
			}
		}

		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// Party chat line. The nickname is Base64-decoded, while the message is used as sent. The line
	/// is logged, pushed as "nick : msg" to the party chat content, and also printed in the wait
	/// room (lobby) or above the players (game and PvP), the latter with the emoticon id.
	/// </summary>
	public int ChatRoomBcHandler(object data)
	{
		Packet.ChatRoomBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ChatRoomBc)) as Packet.ChatRoomBc;

		string nickname = System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( r.nickname ) ) ;
		string msg = r.message;
		// GeneralDefine.m_SB is a shared StringBuilder. Setting Length to 0 empties it before each
		// format, and its text is read with ToString before the next reset. For example, nickname
		// "Ann" and message "hi" give "Ann : hi".
		GeneralDefine.m_SB.Length = 0 ;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}", "data: nickname:", nickname, " msg:", msg );
		
		SDebug.Log(GeneralDefine.m_SB.ToString());
		
		GeneralDefine.m_SB.Length = 0 ;
		GeneralDefine.m_SB.AppendFormat("{0} : {1}", nickname, msg);
		
		string notice = GeneralDefine.m_SB.ToString();

		// 대화채팅보이게 ㅋ
		UIHelper.UpdateChatContent(ChatUI.ChatT.PARTY, notice) ;



		// No activation here: Find returns the wait room only when it is active, so a hidden wait
		// room misses the chat print.
		if ( Application.loadedLevelName == "03_LobbyScene" )
		{
			GameObject objWaitRoom = GameObject.Find ("PF_WaitRoom_PartyUI");
			
			if ( objWaitRoom != null )
			{
				WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();

				objWaitRoomComp.PrintPartyChat ( nickname, msg ) ;
			}
		}

		if ( Application.loadedLevelName == "04_GameScene" ||
			 Application.loadedLevelName == "06_PvPScene")
		{
			GameObject plrNameRoot = GameObject.Find("PlayerNameRoot");
			if (plrNameRoot != null)
			{
				PlayerNameUI plrName = plrNameRoot.GetComponent<PlayerNameUI>();

				plrName.PrintPartyChat(nickname, msg, ( int )r.emoticon ) ;
			}
		}

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// The host changed the stage. Only the lobby scene reacts, and the branch is chosen by the
	/// mode stored in PlayerDataManager, not by anything in the packet.
	/// </summary>
	public int ChangeStageBcHandler(object data)
	{

		UIHelper.ShowWaitWnd( false );


		Packet.ChangeStageBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ChangeStageBc)) as Packet.ChangeStageBc;

		SDebug.Log ("[ChangeStageBc]  : " + r.stageid.ToString() );

		if ( Application.loadedLevelName == "03_LobbyScene" )
		{

			GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();;
			
			if ( objWaitRoom != null )
			{
				bool isActive = objWaitRoom.activeSelf ;
				
				if ( objWaitRoom.activeSelf == false )
				{
					objWaitRoom.SetActive(true);
				}
				
				WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();
				// [2013/06/10] 스테이지 ID 업데이트 하드코딩 수정
				if ( (int)( PlayerDataManager.GetGameModeT() ) == ( int ) EnumDefine.GameModeT.PARTY )
				{
					PlayerDataManager.SetStageID( ( int )r.stageid ) ;
					objWaitRoomComp.SetStageID( ( int )r.stageid , false );
				}
				else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.ADVENT )
				{
					AdventData beforPlayDungeondata = FileManager.findAdventDataFromId(PlayerDataManager.GetStageID()) ;
					// ADVENT, DAILY and RAID first look the new id up in their own data table. If
					// there is no entry, the wait room's visibility is restored and the handler
					// returns with the stored stage id unchanged.
					AdventData newPlayDungeondata = FileManager.findAdventDataFromId((int)r.stageid) ;
					
					// 데이터 파일이 없을 경우 서버에서 주는 정보가 이상한 것이다.
					if( newPlayDungeondata == null )
					{
						// 방장 변경 관계로 파티유아이를 닫는 로직이 추가되어 이값을 보낼경우
						// 팅겨나오는 문제발생
						if( isActive == false )
						{
							UIHelper.BackRemove();
						}
						
						objWaitRoom.SetActive(isActive);
						return ( int )Packet.Error.SUCCESS;
					}
					
					// Only after the table check passes are the stored stage id and the wait
					// room's special-dungeon stage updated.
					PlayerDataManager.SetStageID((int)r.stageid);
					objWaitRoomComp.SetStageID_SpecialDungeon( ( int )r.stageid, (EnumDefine.GameModeT)(int)EnumDefine.GameModeT.ADVENT );
				}
				else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DAILY )
				{
					DailyDungeonData beforPlayDungeondata = FileManager.findDailyDungeonDataFromId(PlayerDataManager.GetStageID()) ;
					DailyDungeonData newPlayDungeondata = FileManager.findDailyDungeonDataFromId((int)r.stageid) ;
					
					// 데이터 파일이 없을 경우 서버에서 주는 정보가 이상한 것이다.
					if( newPlayDungeondata == null )
					{
						// 방장 변경 관계로 파티유아이를 닫는 로직이 추가되어 이값을 보낼경우
						// 팅겨나오는 문제발생
						if( isActive == false )
						{
							UIHelper.BackRemove();
						}
						
						objWaitRoom.SetActive(isActive);
						return ( int )Packet.Error.SUCCESS;
					}
					
					PlayerDataManager.SetStageID( ( int )r.stageid ) ;
					objWaitRoomComp.SetStageID_SpecialDungeon( ( int )r.stageid , (EnumDefine.GameModeT)(int)EnumDefine.GameModeT.DAILY );
				}
				else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.RAID )
				{
					RaidData beforPlayDungeondata = FileManager.findRaidDataFromId(PlayerDataManager.GetStageID()) ;
					RaidData newPlayDungeondata = FileManager.findRaidDataFromId((int)r.stageid) ;
					
					// 데이터 파일이 없을 경우 서버에서 주는 정보가 이상한 것이다.
					if( newPlayDungeondata == null )
					{
						// 방장 변경 관계로 파티유아이를 닫는 로직이 추가되어 이값을 보낼경우
						// 팅겨나오는 문제발생
						if( isActive == false )
						{
							UIHelper.BackRemove();
						}
						
						objWaitRoom.SetActive(isActive);

						return ( int )Packet.Error.SUCCESS;
					}
					
					PlayerDataManager.SetStageID((int)r.stageid);
					objWaitRoomComp.SetStageID_Raid( ( int )r.stageid );
				}
				
				if( isActive == false )
				{
					UIHelper.BackRemove();
				}
				
				objWaitRoom.SetActive(isActive);
			}
		}

		return ( int )Packet.Error.SUCCESS;

	}

	/// <summary>
	/// Stores the new clear type, then shows the matching tab in the wait room using the
	/// temporary-activation pattern. Unlike the stage change, this runs in any scene.
	/// </summary>
	public int ChangeStageClearBcHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.ChangeStageClearBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ChangeStageClearBc)) as Packet.ChangeStageClearBc;

		SDebug.Log ("[ChangeStageClearBc]" );

		// 데이터 세팅
		PlayerDataManager.SetStageClearT((EnumDefine.StageClearT)(int)r.type);

			GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();
			
			if ( objWaitRoom != null )
			{
				bool isActive = objWaitRoom.activeSelf ;
				
				if ( objWaitRoom.activeSelf == false )
				{
					objWaitRoom.SetActive(true);
				}
				
				WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();
				objWaitRoomComp.ActiveStageClearTypeTab((EnumDefine.StageClearT)r.type) ;
				
				if( isActive == false )
				{
					UIHelper.BackRemove();
				}
				
				objWaitRoom.SetActive(isActive);
			}

		return ( int )Packet.Error.SUCCESS;

	}

	/// <summary>
	/// The game is starting. The handler sets state LOAD, stores stage and super peer, turns single
	/// play off, rebuilds the time and season event lists, sends the first-play tracking events,
	/// and rebuilds the whole player list with equipment, costumes, pets and skills. It then tells
	/// the wait room to start.
	/// </summary>
	public int GameStartBcHandler(object data)
	{
		SDebug.Log ("[GameStartBc]" );

		UIHelper.ShowWaitWnd( false );


		Packet.GameStartBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.GameStartBc)) as Packet.GameStartBc;

		PlayerDataManager.SetUsrState(( int )PlayerDataManager.UsrState.LOAD );
		PlayerDataManager.SetStageID ( ( int )r.stageid );
		PlayerDataManager.SetSuperPeerId ( ( int )r.superpeerid ) ;
		
		PlayHelper.SetStartSinglePlay(false);

		// aPeer에서 이벤트가 없으면 타임이벤트 처리 해주지 않아도 되도록 수정되었음.
		// 시간이벤트 정보를 받아보자
		PlayerDataManager.ResetTimeEventList() ;

		// Both event lists are reset first, so a missing or empty list leaves no events of that
		// kind.
		if ( r.timeevt != null && r.timeevt.Count > 0 )
		{
			for ( int i = 0; i < r.timeevt.Count; ++i )
			{
				PlayerDataManager.AddTimeEvent( ( EnumDefine.TimeEventT )( int )r.timeevt[i].id, ( float )r.timeevt[i].sec, string.Empty );
			}
		}
		
		// 시즌이벤트 정보를 받아보자
		PlayerDataManager.ResetSeasonEventList() ;
		if ( r.seasonevt != null && r.seasonevt.Count > 0 )
		{
			for ( int i = 0; i < r.seasonevt.Count; ++i )
			{
				// Season events carry no duration of their own and all get 14 days: 14 × 24 × 60 ×
				// 60 = 1,209,600 seconds.
				PlayerDataManager.AddSeasonEvent( ( EnumDefine.SeasonEventT )( int )r.seasonevt[i], 14.0f * 24.0f * 60.0f * 60.0f ) ;
			}
		}
		

		// Tapjoy 플레이스타일 측정 이벤트 전송
		bool isFirstContents = PlayerDataManager.IsFirstContentsLogin( ( EnumDefine.GameModeT )( int )r.gametype ) ;

		// The first-time flag is read before it is cleared. So the tracking call still reports
		// true on the first start of that mode and false on every later one.
		if ( isFirstContents == true )
		{
			PlayerDataManager.SetFirstContentsLogin( ( EnumDefine.GameModeT )( int )r.gametype, false ) ;
		}
		
		TapjoyHelper.TrackEvent_PlayStyleContents( ( EnumDefine.GameModeT )( int )r.gametype, ( int )r.stageid, isFirstContents ) ;

		
		// Tapjoy 플레이 스타일 멀티 플레이 이벤트 전송
		bool isFirstParty = PlayerDataManager.IsFirstPartyPlay() ;

		// Same read-then-clear order for the first party play, tracked per start.
		if ( isFirstParty == true )
		{
			PlayerDataManager.SetFirstPartyPlay( false ) ;
		}
		
		TapjoyHelper.TrackEvent_PlayStyleMultiplay( ( EnumDefine.GameModeT )( int )r.gametype, ( int )r.stageid, isFirstParty ) ;
		

		// Sub heroes get synthetic account ids counting down from -1 in list order, while
		// m_ParentAccountId always takes the entry's own id. For example, entries [real 101, ai id
		// 101, ai id 101] become 101, -1, -2, each with parent 101.
		int subHeroId = -1;
		Packet.StartGamePlayerData playerData = new Packet.StartGamePlayerData() ;
		// The stored player list is cleared, so members added earlier by join broadcasts are
		// replaced by this full set.
		PlayerDataManager.ClearGamePlayerInfo() ;
		
		for ( int i = 0; i < r.players.Count; ++i )
		{
			playerData = r.players[i] ;

			PlayerDataManager.GamePlayerInfo playerInfo = new PlayerDataManager.GamePlayerInfo( ) ;
			
			playerInfo.m_bSubHero = playerData.ai == 1;
			playerInfo.m_ParentAccountId = ( int )playerData.id ;
			
			
			if( playerInfo.m_bSubHero == true )
			{
				playerInfo.m_AccountId = subHeroId ;
				subHeroId--;
			}
			else
			{
				playerInfo.m_AccountId = ( int )playerData.id ;
			}
			
			playerInfo.m_JobT = ( EnumDefine.JobT )( int )playerData.job ;
			playerInfo.m_HairIndex = ( int )playerData.headcd ;
			playerInfo.m_FaceIndex = ( int )playerData.facecd ;
			playerInfo.m_ProfilePath = ( string )playerData.picspath ;
			playerInfo.m_Lv = ( int )playerData.level ;
			playerInfo.m_PvpLevel = ( int )playerData.plvl ;
			playerInfo.m_NickName =  System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(playerData.name)); ;
			
			playerInfo.m_bHost = ( ( int )playerData.host > 0 ? true : false );
			// Ready, revive and random buff start cleared for every player; ai entries are then
			// forced ready.
			playerInfo.m_bReady = false;
			playerInfo.m_BattleId = (int)playerData.battleid;
			playerInfo.m_bRevive = false;
			playerInfo.m_RandomBuffId = 0;

			if ( playerData.ai == 1 )
			{
				playerInfo.m_bReady = true;
			}
			
			if ( playerData.picsflag == 0 )
			{
				playerInfo.m_bShowProfile = false ;
			}
			else if ( playerData.picsflag == 1 )
			{
				playerInfo.m_bShowProfile = true ;
			}
			
			// Only this client's own non-ai entry updates its job and its entry counter. PARTY and
			// DAILY set the play key and its seconds. ADVENT sets the advent ticket when
			// m_bUseAdventPrivateTicket is on, otherwise the play key. Any other mode sets the
			// horn count and seconds, so amt and tm mean different counters per mode.
			if ( PlayerDataManager.GetAccountID() == ( int )playerData.id && playerInfo.m_bSubHero == false )
			{
				PlayerDataManager.SetActiveJobT( ( EnumDefine.JobT )( int )playerData.job );				

				if ( r.gametype == ( int )EnumDefine.GameModeT.PARTY )
				{
					PlayerDataManager.SetPlayKey( ( int )playerData.amt );
					PlayerDataManager.SetRemainPlayKeySec( ( float )playerData.tm ) ;
				}
				else if( r.gametype == ( int )EnumDefine.GameModeT.DAILY )
				{
					PlayerDataManager.SetPlayKey( ( int )playerData.amt );
					PlayerDataManager.SetRemainPlayKeySec( ( float )playerData.tm ) ;
				}
				else if( r.gametype == ( int )EnumDefine.GameModeT.ADVENT )
				{
					if(GeneralDefine.m_bUseAdventPrivateTicket == true)
					{
						PlayerDataManager.SetAdventTicket( ( int )playerData.amt );
					}
					else
					{
						PlayerDataManager.SetPlayKey( ( int )playerData.amt );
						PlayerDataManager.SetRemainPlayKeySec( ( float )playerData.tm ) ;
					}
				}
				else
				{
					PlayerDataManager.SetHorn( ( int )playerData.amt );
					PlayerDataManager.SetRemainHornSec( ( float )playerData.tm ) ;
				}
			}
			
			// Runes are read before items because every item setup below receives m_RuneList.
			if ( playerData.runes != null )
			{
				_BaseItem item = null;
				for (int j = 0; j < playerData.runes.Count; ++j)
				{
					item = new _BaseItem() ;

					CommonHelper.SetBaseItemInfo_TCP(playerData.runes[j], ref item, null, null, null) ;

					playerInfo.m_RuneList.Add( item ) ;
				}
			}
			
			// These two lists collect the player's equipped pieces and are passed to each
			// SetBaseItemInfo_TCP and SetCostumeItemInfo_TCP call, so each later call sees the
			// pieces already added.
			List<_BaseItem> itemInfoList = new List<_BaseItem>();
			List<_BaseItem> costumeInfoList = new List<_BaseItem>();

			if ( playerData.items != null )
			{
				for (int j = 0; j < playerData.items.Count; ++j)
				{
					uint slot = playerData.items[j].slot ;
					_BaseItem baseItemInfo = null ;

					// A slot below EquipItemIndex.END uses the fixed equip array entry and adds it
					// to itemInfoList. Any other slot, for example END or above, gets a new item
					// appended to m_SubPartsInfo instead.
					if ( slot >= 0 && slot < ( int )PlayerDataManager.EquipItemIndex.END )
					{
						baseItemInfo = playerInfo.m_EquipInfo[ slot ] ;
						itemInfoList.Add( playerInfo.m_EquipInfo[ slot ] ) ;
					}
					else
					{
						baseItemInfo = new _BaseItem() ;
						playerInfo.m_SubPartsInfo.Add( baseItemInfo ) ;
					}

					CommonHelper.SetBaseItemInfo_TCP( playerData.items[j], ref baseItemInfo, playerInfo.m_RuneList, itemInfoList, costumeInfoList);
				}
			}

			if ( playerData.citems != null )
			{
				for (int j = 0; j < playerData.citems.Count; ++j)
				{
					uint slot = playerData.citems[j].slot ;

					// Costume and pet slots index their arrays directly, so each slot must lie
					// within that array. The costume entry is listed before it is filled by ref.
					costumeInfoList.Add( playerInfo.m_CostumeEquipInfo[ slot ] ) ;
					CommonHelper.SetCostumeItemInfo_TCP( playerData.citems[j], ref playerInfo.m_CostumeEquipInfo[ slot ], itemInfoList, costumeInfoList);
				}
			}
			
			if ( playerData.pets != null )
			{
				for (int j = 0; j < playerData.pets.Count; ++j)
				{
					uint slot = playerData.pets[j].slot ;
					CommonHelper.SetPetItemInfo_TCP(playerData.pets[j], ref playerInfo.m_PetEquipInfo[ slot ]);
				}
			}
			
			if ( playerData.skills != null )
			{
				for (int j = 0; j < playerData.skills.Count; ++j)
				{
					PlayerDataManager.SkillInfo skillInfo = new PlayerDataManager.SkillInfo();
					
					skillInfo.m_Id = ( int )playerData.skills[j].skillcd;
					skillInfo.m_Lv = ( int )playerData.skills[j].skilllvl;

					playerInfo.m_SkillInfo.Add ( skillInfo );
				}
			}

			playerInfo.m_GuildID = (int)playerData.guildid;
			// 길드
			playerInfo.m_GuildName = playerData.guildname;
			playerInfo.m_GuildEmblemLayer1 = (int)playerData.guildmark1;
			playerInfo.m_GuildEmblemLayer2 = (int)playerData.guildmark2;
			
			if ( playerData.guildskills != null )
			{
				for ( int j = 0; j < playerData.guildskills.Count; ++j )
				{
					GuildManager.GSkillInfo skillInfo = new GuildManager.GSkillInfo() ;

					skillInfo.m_Id = ( int )playerData.guildskills[j].skillcd ;
					skillInfo.m_Lv = ( int )playerData.guildskills[j].skilllvl ;

					playerInfo.m_GuildSkillInfo.Add ( skillInfo ) ;
				}
			}
			
			// Added once per listed entry, ai sub heroes included.
			PlayerDataManager.AddGamePlayerInfo( playerInfo ) ;
		}

		PlayerDataManager.SetStageID ( ( int )r.stageid ) ;

		GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();
		
		if ( objWaitRoom != null )
		{
			bool isActive = objWaitRoom.activeSelf ;

			if ( objWaitRoom.activeSelf == false )
			{
				objWaitRoom.SetActive(true);
			}
			
			WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();

			// The wait room gets the mode and clear type from this packet. BackRemove and the
			// visibility restore follow the usual pattern.
			objWaitRoomComp.RecvGameStart( (EnumDefine.GameModeT)( int )r.gametype, (EnumDefine.StageClearT)(int)r.cleartype ) ;
			
			if( isActive == false )
			{
				UIHelper.BackRemove();
			}
			
			objWaitRoom.SetActive(isActive);
		}

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Only the host reacts. The wait room is found as a child of UI Root/Camera, which works
	/// whether or not it is active, and RecvNotGameStart gets the listed account ids.
	/// </summary>
	public int TicketNoticeBcHandler(object data)
	{
		Packet.TicketNoticeBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.TicketNoticeBc)) as Packet.TicketNoticeBc;

		SDebug.Log ("[TicketNoticeBcHandler] " );
		
		GameObject cameraScene = GameObject.Find("UI Root/Camera");
		
		if( cameraScene != null )
		{
			Transform ChildTr = cameraScene.transform.FindChild("PF_WaitRoom_PartyUI");
			
			if( ChildTr != null )
			{
				GameObject waitRoomObject = ChildTr.gameObject;
				
				if( waitRoomObject != null )
				{
					WaitRoom_PartyUI waitRoomUI = waitRoomObject.GetComponent<WaitRoom_PartyUI>();
					if(waitRoomUI.IsHost())
					{
						waitRoomUI.RecvNotGameStart(r.acctlists) ;
					}
				}
			}
		}
		

		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// Same lookup as the ticket notice. For the host only, the wait window is closed and
	/// RecvNotStageChange gets the list; other clients leave the wait window as it is.
	/// </summary>
	public int StageNoticeBcHandler(object data)
	{
		Packet.StageNoticeBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.StageNoticeBc)) as Packet.StageNoticeBc;
		
		SDebug.Log ("[StageNoticeBcHandler] " );
		
		GameObject cameraScene = GameObject.Find("UI Root/Camera");
		
		if( cameraScene != null )
		{
			Transform ChildTr = cameraScene.transform.FindChild("PF_WaitRoom_PartyUI");
			
			if( ChildTr != null )
			{
				GameObject waitRoomObject = ChildTr.gameObject;
				
				if( waitRoomObject != null )
				{
					WaitRoom_PartyUI waitRoomUI = waitRoomObject.GetComponent<WaitRoom_PartyUI>();
					if(waitRoomUI.IsHost())
					{
						UIHelper.ShowWaitWnd( false );
						waitRoomUI.RecvNotStageChange(r.acctlists) ;
					}
				}
			}
		}
		
		
		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Another member or this client finished loading. If the packet is ours, state becomes ENTER,
	/// and when buffs are present, gold and ruby come from the packet. If it is another member's
	/// packet while this client is still in WAIT, a ReGameStart is sent.
	/// </summary>
	public int GameLoadedBcHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );

		Packet.GameLoadedBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.GameLoadedBc)) as Packet.GameLoadedBc;

		SDebug.Log ("[GameLoadedBc]  result:" + r.result );

		if ( PlayerDataManager.GetAccountID() == ( int )r.acctid )
		{
			PlayerDataManager.SetUsrState(( int )PlayerDataManager.UsrState.ENTER );
			
			if ( r.buffcnt > 0 )
			{
				PlayerDataManager.SetGold( ( int )r.coin );
				PlayerDataManager.SetRuby( ( int )r.ruby );
			}
		}
		//나보다 빨리 들어온 게임로딩패킷
		else
		{
			//나보다 빨리 들어온 게임로딩패킷은 나도 준비가 되었다는 게임로딩패킷을 보낸다.
			if ( PlayerDataManager.GetUsrState() == ( int )PlayerDataManager.UsrState.WAIT )
			{
				TcpSendHelper.Instance.sendMsg_ReGameStart();
			}
		}

		if ( r.buffcnt > 0 )
		{
			// buffcnt only gates the loop, which runs over bufflist.Count, storing each buff id
			// under the sender's account.
			for ( int i = 0; i < r.bufflist.Count; ++i )
			{
				PlayerDataManager.AddPartyBuffID ( ( int )r.acctid, ( int )r.bufflist[i] ) ;
			}
		}
		
		if ( r.blessingbuffstep > 0 )
		{
			PlayerDataManager.SetPartyRandomBuffID( ( int )r.acctid, ( int )r.blessingbuffstep ) ;
		}
		
		// result 1 means everyone is ready. State becomes READY and _GameScene gets
		// OnAllUserReady; for this client's own packet, the state goes through ENTER and then
		// READY in this one call.
		if ( r.result == 1 )
		{
			PlayerDataManager.SetUsrState(( int )PlayerDataManager.UsrState.READY );

			GameObject gameScene = GameObject.Find("_GameScene");

			if( gameScene.activeSelf == false )
			{
				gameScene.SetActive(true);
			}

			gameScene.SendMessage ("OnAllUserReady" );
		}

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Game end. State END is always set; only result 1 switches the scene process to Result.
	/// </summary>
	public int GameEndBcHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );

		Packet.GameEndBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.GameEndBc)) as Packet.GameEndBc;

		SDebug.Log ("[GameEndBc]  " );

		PlayerDataManager.SetUsrState(( int )PlayerDataManager.UsrState.END );

		if ( r.result == 1 )
		{
			GameSceneManager.ChangeProcess(GameSceneManager.eProcess.Result) ;
		}

		return ( int )Packet.Error.SUCCESS;
	}


	/// <summary>
	/// Someone was revived. Both nicknames are decoded and compared with this client's nickname to
	/// pick the role. As reviver, this client's rubies are updated; as the revived player, the
	/// death and mini-shop UI close, a rebirth is sent for the hero, and controls, camera and
	/// cooldowns are restored. If both names match, both parts run.
	/// </summary>
	public int ReviveBcHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.ReviveBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ReviveBc)) as Packet.ReviveBc;

		string playerNick = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( r.playernm ) );
		string revNick = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( r.revivednm ) ) ;

		SDebug.Log ("[ReviveBc]  playernm:" + playerNick + " revivednm:" + revNick + " rubyamt:" + r.rubyamt );

		TextData textData = FileManager.findTextDataFromId ( 375 ) ;

		GeneralDefine.m_SB.Length = 0 ;
		// Text 375's name is used as a format string: {0} gets the revived player's nickname and
		// {1} the reviver's.
		GeneralDefine.m_SB.AppendFormat( textData.name, revNick, playerNick ) ;


		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM, GeneralDefine.m_SB.ToString(), 0.0f);
		// ## TAPJOY ##
		
		if ( playerNick == PlayerDataManager.GetNickName() )
		{
			// The tracking value is computed before SetRuby overwrites the balance with rubyamt.
			// For example, a stored 50 and a rubyamt of 40 report 10.
			TapjoyHelper.TrackEvent_UseRubyInEtc( TapjoyHelper.UseRubyEtcT.Etc_PartyRebirth, PlayerDataManager.GetRuby() - ( int )r.rubyamt ) ;
			PlayerDataManager.SetRuby ( ( int )r.rubyamt );
		}

		if ( revNick == PlayerDataManager.GetNickName() )
		{
			// Each revive of this client adds one to the rebirth count.
			BattleManager.SetRebirthCount( BattleManager.GetRebirthCount() + 1 );
			
			GameObject objDeadPartyRoot = GameObject.Find( "UI Root/Camera/_InDead" ).transform.FindChild ( "DeadPartyRoot" ).gameObject;
			
			if ( objDeadPartyRoot != null )
			{
				objDeadPartyRoot.SetActive ( false ) ;
			}
			else
			{
				SDebug.Log ( "Not Found DeadPartyRoot" );
			}
			
			// 미니상점 닫기
            GameObject objMiniShopUI = GameObject.Find( "PF_ShopUI_InGame" ) ;
			
			if ( objMiniShopUI != null )
			{
				objMiniShopUI.SetActive( false ) ;
			}
			else
			{
				SDebug.Log ( "Not Found ShopUI_InGame" );
			}
			
			if( ObjectManager.m_MyHero != null )
			{
				// 캐릭터 리바이브
				_BaseHero objHero = ObjectManager.m_MyHero.GetComponent<_BaseHero>() ;
				
				// The hero's own name is passed as both name arguments, with its current direction
				// and the rebirth position.
				SendObjMsgHelper.SendMsg_Rebirth(objHero.GetName(), objHero.GetName(), objHero.GetDirection(), PlayHelper.GetRebirthPosition()) ;
				
				UIHelper.SetActiveControlPad ( true ) ;
				PlayHelper.SetCameraChaseTarget ( ObjectManager.m_MyHero, false ) ;
			}
			else
			{
				SDebug.Log ( "Not Found MyHero" );
			}

			UIHelper.ResetCoolTime () ;
		}

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Closes the wait window and logs. The state change it carries is not applied here.
	/// </summary>
	public int ChangeUsrStateBcHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.ChangeUsrStateBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ChangeUsrStateBc)) as Packet.ChangeUsrStateBc;

		SDebug.Log ("[ChangeUsrStateBc]  " );

		return ( int )Packet.Error.SUCCESS;
	}

	/// <summary>
	/// Another member bought a blessing buff.
	/// </summary>
	public int BuyBlessingBuffBcHandler(object data)
	{
		UIHelper.ShowWaitWnd( false );


		Packet.BuyBlessingBuffBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.BuyBlessingBuffBc)) as Packet.BuyBlessingBuffBc;

		SDebug.Log ("[BuyBlessingBuffBc]  " );

		// Buyer and step are stored as the mini-shop random buff, and on the buyer's player entry
		// if one exists.
		PlayerDataManager.SetMiniShopRandomBuffAccountID ( ( int )r.acctid ) ;
		PlayerDataManager.SetMiniShopRandomBuffID ( ( int )r.buffstep ) ;

		PlayerDataManager.GamePlayerInfo playerInfo = PlayerDataManager.GetGamePlayerInfoByAccountID ( ( int )r.acctid ) ;
			
		if ( playerInfo != null )
		{
			playerInfo.m_RandomBuffId = ( int )r.buffstep ;
		}


		// The wait room under UI Root/Camera is updated whether or not it is active, and without
		// the activation pattern.
		GameObject cameraScene = GameObject.Find("UI Root/Camera");
		
		if( cameraScene != null )
		{
			Transform ChildTr = cameraScene.transform.FindChild("PF_WaitRoom_PartyUI");
			
			if( ChildTr != null )
			{
				GameObject waitRoomObject = ChildTr.gameObject;
				
				if( waitRoomObject != null )
				{
					WaitRoom_PartyUI waitRoomUI = waitRoomObject.GetComponent<WaitRoom_PartyUI>();

					waitRoomUI.OnCastBlessingBuff( ( int )r.acctid, ( int )r.buffstep, true ) ;
					waitRoomUI.OnRefreshBlessingBuffInUserSlot( true ) ;
				}
			}
		}
		

		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// Passes the result straight to the game scene's OnAllUserDown, which it gets from PlayHelper.
	/// </summary>
	public int AllHeroDownBcHandler( object data )
	{
		UIHelper.ShowWaitWnd( false );

		Packet.AllHeroDownBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.AllHeroDownBc)) as Packet.AllHeroDownBc;
		
		SDebug.Log ("[AllHeroDownBc]  " );

		PlayHelper.GetGameScene().OnAllUserDown((int)r.result);

		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// Stores the flag, cast to PartyReserveExitT, on the named player. An unknown account is only
	/// logged.
	/// </summary>
	public int ReservedExitRoomBcHandler( object data )
	{
		UIHelper.ShowWaitWnd( false );

		Packet.ReservedExitRoomBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ReservedExitRoomBc)) as Packet.ReservedExitRoomBc;

		SDebug.Log ("[ReservedExitRoomBc]  " );
		
		PlayerDataManager.GamePlayerInfo playerInfo = PlayerDataManager.GetGamePlayerInfoByAccountID ( ( int )r.acctid ) ;
		
		if ( playerInfo != null )
		{
			playerInfo.m_ReserveExitT = ( EnumDefine.PartyReserveExitT )( int )r.flag ;
		}
		else
		{
			SDebug.Log ( "Error : ReservedExitRoomBcHandler()  acctID : " + r.acctid ) ;
		}

		return ( int )Packet.Error.SUCCESS;
	}
	
	
	/// <summary>
	/// The new room name is stored before the wait room shows it through SetMemberRoomName.
	/// </summary>
	public int ChangeRoomNameBcHandler( object data )
	{
		UIHelper.ShowWaitWnd( false );

		Packet.ChangeRoomNameBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ChangeRoomNameBc)) as Packet.ChangeRoomNameBc;

		SDebug.Log ("[ChangeRoomNameBc]  " );

		PlayerDataManager.SetRoomName(r.roomname);
		{

			GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();
			
			if ( objWaitRoom != null )
			{
				bool isActive = objWaitRoom.activeSelf;

				if ( objWaitRoom.activeSelf == false )
				{
					objWaitRoom.SetActive(true);
				}
				
				WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();
				objWaitRoomComp.SetMemberRoomName(r.roomname);

				if( isActive == false )
				{
					UIHelper.BackRemove();
				}

				objWaitRoom.SetActive(isActive);
			}
		}

		return ( int )Packet.Error.SUCCESS;
	}
	
	
	/// <summary>
	/// Answer to this client's ready toggle. A failure only logs the code. On success, the wait
	/// room, if active, marks this account ready when state is 1 and not ready otherwise;
	/// PlayerDataManager is updated by PVEReadyBcHandler.
	/// </summary>
	public int PVEReadyAnsHandler( object data )
	{
		UIHelper.ShowWaitWnd( false );
		

		Packet.PVEGameReadyAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.PVEGameReadyAns)) as Packet.PVEGameReadyAns;
		
		SDebug.Log ("[PVEReadyAnsHandler]  " );
		
		if ( r.result != ( int )Packet.Error.SUCCESS )
		{
			SDebug.Log( r.result );
		}
		else
		{
			GameObject objWaitRoom = GameObject.Find ("PF_WaitRoom_PartyUI");
			
			if ( objWaitRoom != null )
			{
				WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();

				objWaitRoomComp.SetReady ( PlayerDataManager.GetAccountID(), r.state == 1, false );
			}
		}

		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// A member's ready state changed. State 1 means ready and anything else not ready, in both the
	/// stored entry and the wait-room mark.
	/// </summary>
	public int PVEReadyBcHandler( object data )
	{
		Packet.PVEGameReadyBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.PVEGameReadyBc)) as Packet.PVEGameReadyBc;
		
		SDebug.Log ("[PVEReadyBcHandler]  " );
		
		PlayerDataManager.GamePlayerInfo playerInfo = PlayerDataManager.GetGamePlayerInfoByAccountID ( ( int )r.acctid ) ;
		
		if ( playerInfo != null )
		{
			playerInfo.m_bReady = r.state == 1 ;
		}

		GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();

		if ( objWaitRoom != null )
		{
			bool isActive = objWaitRoom.activeSelf;
			
			if ( objWaitRoom.activeSelf == false )
			{
				objWaitRoom.SetActive(true);
			}

			WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();
			
			objWaitRoomComp.SetReady ( ( int )r.acctid, r.state == 1, false );

			if( isActive == false )
			{
				UIHelper.BackRemove();
			}

			objWaitRoom.SetActive(isActive);
		}
	
		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// Closes the wait window and logs. The removal itself is handled by DeportRoomBcHandler.
	/// </summary>
	public int DeportRoomAnsHandler( object data )
	{
		UIHelper.ShowWaitWnd( false );


		Packet.DeportRoomAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.DeportRoomAns)) as Packet.DeportRoomAns;
		
		SDebug.Log ("[DeportRoomAns]  " );

		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// A member was kicked. The account is removed with -1 as the host id, unlike
	/// ExitRoomBcHandler, which passes the broadcast's host. DeportUser is then sent to the
	/// temporarily activated wait room.
	/// </summary>
	public int DeportRoomBcHandler( object data )
	{
		UIHelper.ShowWaitWnd( false );

		Packet.DeportRoomBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.DeportRoomBc)) as Packet.DeportRoomBc;
		PlayerDataManager.LeaveGamePlayerInfo ( ( int )r.acctid, -1 ) ;

		SDebug.Log ("[DeportRoomBc]  " );
		GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();
		
		if ( objWaitRoom != null )
		{
			bool isActive = objWaitRoom.activeSelf;
			
			if ( objWaitRoom.activeSelf == false )
			{
				objWaitRoom.SetActive(true);
			}
			
			// 강퇴시 처리.
			objWaitRoom.SendMessage ("DeportUser", ( int )r.acctid) ;
			
			if( isActive == false )
			{
				UIHelper.BackRemove();
			}

			objWaitRoom.SetActive(isActive);
		}
		
		
		return ( int )Packet.Error.SUCCESS;
	}
	
	
	// 강제추방 콜백
	public int DeportRoomInfHandler( object data ) 
	{
		// This client was kicked. Outside the lobby, only the reserve-deport flag is set. In the
		// lobby, this handler does nothing beyond closing the wait window.
		UIHelper.ShowWaitWnd( false );

		Packet.DeportRoomInf r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.DeportRoomInf)) as Packet.DeportRoomInf;
		
		// 전투중에는 강제추방에 대한 예약시스템 작동
		if ( !PlayHelper.IsLobbyScene () ) 
		{
			PlayerDataManager.SetReserveDeport(true);
		}
		
		SDebug.Log ("[DeportRoomInf]  " );

		return ( int )Packet.Error.SUCCESS;
	}


	/// <summary>
	/// Closes the wait window and logs. The change is applied in ChangeCharacterBcHandler.
	/// </summary>
	public int ChangeCharacterAnsHandler( object data )
	{
		UIHelper.ShowWaitWnd( false );

		Packet.ChangeCharacterAns r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ChangeCharacterAns)) as Packet.ChangeCharacterAns;
		
		SDebug.Log ("[ChangeCharacterAns]  " );

		return ( int )Packet.Error.SUCCESS;
	}
	
	/// <summary>
	/// A member changed character. The stored player entry and a fresh wait-room slot both get the
	/// new job, levels, name, host, ready and guild data. For either copy the profile is forced
	/// visible and set to KakaoManager's thumbnail for this client, whichever account changed.
	/// </summary>
	public int ChangeCharacterBcHandler( object data )
	{
		UIHelper.ShowWaitWnd( false );


		Packet.ChangeCharacterBc r = serializer.Deserialize ((MemoryStream)data, null, typeof (Packet.ChangeCharacterBc)) as Packet.ChangeCharacterBc;
		
		SDebug.Log ("[ChangeCharacterBc]  " );
		
		// The stored entry is found by r.player.id, while the branch below compares r.acctid with
		// this client's account id.
		PlayerDataManager.GamePlayerInfo playerInfo = PlayerDataManager.GetGamePlayerInfoByAccountID ( ( int )r.player.id ) ;
		
		if ( playerInfo != null )
		{
			playerInfo.m_JobT = ( EnumDefine.JobT )( int )r.player.job ;
			playerInfo.m_bShowProfile = true ;
			playerInfo.m_ProfilePath = KakaoManager.GetMyKakaoThumbnailImg();
			playerInfo.m_Lv = ( int )r.player.level ;
			playerInfo.m_PvpLevel = ( int )r.player.plvl ;
			playerInfo.m_NickName =  System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(r.player.name)); ;
			playerInfo.m_bHost = ( r.player.host == 1 );
			playerInfo.m_bReady = ( r.player.ready == 1 );
			playerInfo.m_GuildName = r.player.guildname;
			playerInfo.m_GuildEmblemLayer1 = (int)r.player.guildmark1;
			playerInfo.m_GuildEmblemLayer2 = (int)r.player.guildmark2;
		}
		
		GameObject objWaitRoom = UIHelper.GetWaitRoom_PartyUI();
		
		if ( objWaitRoom != null )
		{
			bool isActive = objWaitRoom.activeSelf;

			if ( objWaitRoom.activeSelf == false )
			{
				objWaitRoom.SetActive(true);
			}
			
			WaitRoom_PartyUI objWaitRoomComp = objWaitRoom.GetComponent<WaitRoom_PartyUI>();
			
			WaitRoom_PartyUI.PartyUserInfo user = new WaitRoom_PartyUI.PartyUserInfo();
			user.accountID = ( int )r.player.id;
			user.jobT = ( EnumDefine.JobT )( int )r.player.job;
			user.bShowProfile = true;
			user.profile = KakaoManager.GetMyKakaoThumbnailImg();
			user.level = ( int )r.player.level;
			user.pvpLevel = ( int )r.player.plvl;
			user.nickName =  System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(r.player.name));
			user.isHost = ( r.player.host == 1 );
			user.isReady = ( r.player.ready == 1 );
			user.strguildname = r.player.guildname;
			user.imark1 = (int)r.player.guildmark1;
			user.imark2 = (int)r.player.guildmark2;
			
			EnumDefine.JobT jobT = ( EnumDefine.JobT )( int ) r.curjob;

			// If the changer is this client, RecvChangeJob runs; otherwise RecvChangePlayerJob
			// runs. Both get the slot and the job cast from curjob.
			if ( ( int )r.acctid == PlayerDataManager.GetAccountID () )
			{
				objWaitRoomComp.RecvChangeJob ( user, jobT ) ;
			}
			else
			{
				objWaitRoomComp.RecvChangePlayerJob ( user, jobT ) ;
			}
			
			if( isActive == false )
			{
				UIHelper.BackRemove();
			}

			objWaitRoom.SetActive(isActive);
		}
		
		return ( int )Packet.Error.SUCCESS;
	}

}

/*
 * Turns protobuf packets from the PvP TCP connection into client state and UI changes for PvP
 * rooms, matching, match start and end, room chat and guild battles. Each public handler takes the
 * raw payload as an object that must be a Stream and deserializes one packet type with the shared
 * serializer. It then writes into static managers such as PlayerDataManager, PvPSceneManager and
 * GvGManager, and drives scene objects it finds by name. The handlers expect a sequence: creating
 * or joining a room sets user state 1 and a room id, the game start broadcast rebuilds the player
 * list and sets state 2 before loading the PvP scene, the loaded broadcast moves to 3 or 4, and
 * the end broadcasts set 5 and switch to the result step. Several handlers branch on
 * Application.loadedLevelName, so the same packet does different work in the lobby, game and PvP
 * scenes. Every handler returns 1 whatever the packet contains.
 */
using System;
using System.Text;
using System.IO;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Groups the PvP and GvG packet handlers and keeps no instance state apart from the serializer, so
/// what a handler does depends on the static manager data and the scene that is loaded when its
/// packet arrives.
/// </summary>
public class TcpPvPNetworkHandler
{
    /// <summary>
    /// Game type that PvPPrivateMatchingHandler checks for; only a packet whose gametype equals it
    /// gets the popup that sends the player back to the lobby.
    /// </summary>
    private const uint PRIVATE_MATCHING_GAME_TYPE = 3;

    private static PopUpSmallOkUI.FuncOK m_OkCallback = null;

    /// <summary>
    /// Shared by every handler, and each call passes the payload stream, null and the expected
    /// packet type; a payload that is not a Stream fails at the cast with InvalidCastException
    /// before deserialization starts.
    /// </summary>
    private PBSerializer serializer = new PBSerializer();

    /// <summary>
    /// Only logs the connection result. The answer is read, no client state changes, and 1 is
    /// returned whether the result reports success or not.
    /// </summary>
    public int ConnectPvPServerHandler(object data)
    {
        Packet.ConnectGameServerAns res = (Packet.ConnectGameServerAns)serializer.Deserialize((Stream)data, null, typeof(Packet.ConnectGameServerAns));

        SDebug.Log("[ConnectPvPServerHandler]  result" + res.result);

        return 1;
    }

    /// <summary>
    /// Builds the single opponent record for a private match. It hides the wait and connecting
    /// indicators, counts an attendance mission, reserves the NEWCHALLENGER step of PvPMatchScene,
    /// and then rebuilds the player list from this one packet.
    /// </summary>
    public int PvPPrivatePlayerDataBcHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);
        UIHelper.TcpConnecting(false);

        // 친구 대결 참여 미션 카운트
        PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.PVP_PRIVATE_ATTEND, 1, 0);

        Packet.PvPPrivatePlayerDataBc p = (Packet.PvPPrivatePlayerDataBc)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPPrivatePlayerDataBc));
        SDebug.Log("[PvPPrivatePlayerDataBc]  ");
        PvPMatchScene.ReserveProcess(PvPMatchScene.eProcess.NEWCHALLENGER);

        // Earlier player entries are cleared before the new record is built, so the entry added at
        // the end of this handler is the one built from this packet.
        PlayerDataManager.ClearGamePlayerInfo();

        PlayerDataManager.GamePlayerInfo newPlayer = new PlayerDataManager.GamePlayerInfo();
        newPlayer.m_AccountId = (int)p.acctid;
        newPlayer.m_JobT = (EnumDefine.JobT)(int)p.job;
        newPlayer.m_HairIndex = (int)p.headcd;
        newPlayer.m_FaceIndex = (int)p.facecd;
        newPlayer.m_ProfilePath = p.picspath;
        newPlayer.m_Lv = (int)p.level;
        newPlayer.m_PvpLevel = (int)p.plvl;	// 현재 PVP 레벨
        // Names arrive as Base64-encoded UTF-8 bytes; Convert.FromBase64String throws
        // FormatException on malformed text, which would end the handler before AddGamePlayerInfo
        // is reached.
        newPlayer.m_NickName = Encoding.UTF8.GetString(System.Convert.FromBase64String(p.name));
        newPlayer.m_PvP11CurConVictory = (int)p.weekwincnt;
        newPlayer.m_PvP11CurScore = (int)p.weekscore;
        newPlayer.m_bRevive = false;

        // 프로필 보기
        if (p.pf == 0)
        {
            // Only pf values 0 and 1 are handled; any other value matches neither branch and
            // leaves m_bShowProfile at the value the new GamePlayerInfo starts with.
            newPlayer.m_bShowProfile = false;
        }
        else if (p.pf == 1)
        {
            newPlayer.m_bShowProfile = true;
        }

        // 룬
        if (p.runes != null)
        {
            // Runes are parsed before equipment because the equipment loop hands m_RuneList to
            // SetBaseItemInfo_TCP, and a rune list filled later would not be seen there.
            for (int j = 0; j < p.runes.Count; j++)
            {
                _BaseItem info = new _BaseItem();
                CommonHelper.SetBaseItemInfo_TCP(p.runes[j], ref info);
                newPlayer.m_RuneList.Add(info);
            }
        }

        // 장비
        List<_BaseItem> findEquipList = new List<_BaseItem>();
        List<_BaseItem> findSubParts = new List<_BaseItem>();
        if (p.items != null)
        {
            for (int j = 0; j < p.items.Count; j++)
            {
                uint eqp_slot = p.items[j].slot;
                _BaseItem equip = null;
                // Slots from HEAD_UPPER up to, but not including, FOOT index the existing
                // m_EquipInfo entries, which are also collected in findEquipList; any other slot,
                // FOOT included, gets a fresh _BaseItem appended to m_SubPartsInfo.
                if (eqp_slot >= (uint)EnumDefine.EquipPosition.HEAD_UPPER && eqp_slot < (uint)EnumDefine.EquipPosition.FOOT)
                {
                    equip = (_BaseItem)newPlayer.m_EquipInfo[eqp_slot];
                    findEquipList.Add(newPlayer.m_EquipInfo[eqp_slot]);
                }
                else
                {
                    equip = new _BaseItem();
                    newPlayer.m_SubPartsInfo.Add(equip);
                }

                // Fills the chosen item in place through ref; this method adds to findSubParts
                // only in the costume loop below.
                CommonHelper.SetBaseItemInfo_TCP(p.items[j], ref equip, newPlayer.m_RuneList, findEquipList, findSubParts);
            }
        }

        // 코스튬
        if (p.citems != null)
        {
            for (int j = 0; j < p.citems.Count; j++)
            {
                uint slot = p.citems[j].slot;
                // The costume slot is used directly as an index into m_CostumeEquipInfo. That
                // entry is recorded in findSubParts before it is filled, so SetCostumeItemInfo_TCP
                // receives both the equipment list and the growing sub-part list.
                findSubParts.Add(newPlayer.m_CostumeEquipInfo[slot]);
                CommonHelper.SetCostumeItemInfo_TCP(p.citems[j], ref newPlayer.m_CostumeEquipInfo[slot], findEquipList, findSubParts);
            }
        }

        // 펫
        if (p.pets != null)
        {
            for (int j = 0; j < p.pets.Count; j++)
            {
                uint petSlot = p.pets[j].slot;
                // Pet slots index m_PetEquipInfo directly and the entry is filled in place through
                // ref; no list of found pets is kept.
                CommonHelper.SetPetItemInfo_TCP(p.pets[j], ref newPlayer.m_PetEquipInfo[petSlot]);
            }
        }

        // 스킬
        if (p.skills != null)
        {
            for (int j = 0; j < p.skills.Count; j++)
            {
                // Each learned skill becomes a new SkillInfo, with its code and level cast from
                // the packet's unsigned fields to int.
                PlayerDataManager.SkillInfo info = new PlayerDataManager.SkillInfo();
                info.m_Id = (int)p.skills[j].skillcd;
                info.m_Lv = (int)p.skills[j].skilllvl;
                newPlayer.m_SkillInfo.Add(info);
            }
        }

        // 길드 정보
        newPlayer.m_GuildID = (int)p.guildid;
        newPlayer.m_GuildName = p.guildname;
        newPlayer.m_GuildEmblemLayer1 = (int)p.guildmark1;
        newPlayer.m_GuildEmblemLayer2 = (int)p.guildmark2;
        // 길드 스킬 정보
        if (p.guildskills != null)
        {
            // Guild skills are copied the same way as personal skills, into m_GuildSkillInfo.
            for (int j = 0; j < p.guildskills.Count; j++)
            {
                GuildManager.GSkillInfo info = new GuildManager.GSkillInfo();
                info.m_Id = (int)p.guildskills[j].skillcd;
                info.m_Lv = (int)p.guildskills[j].skilllvl;
                newPlayer.m_GuildSkillInfo.Add(info);
            }
        }

        // The record is added only after every field and list above has been filled.
        PlayerDataManager.AddGamePlayerInfo(newPlayer);

        return 1;
    }

    /// <summary>
    /// Handles the answer to this client's room creation. It sets user state 1 and stores the room
    /// id for every game type, but only a PVP_TEAM room opens the team UI; any other game type is
    /// just logged.
    /// </summary>
    public int PvPCreateRoomHandler( object data )
    {
        UIHelper.TcpConnecting(false);

        Packet.PvPCreateRoomAns res = (Packet.PvPCreateRoomAns)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPCreateRoomAns));
        SDebug.Log("[PvPCreateRoomAns]  ");
        PlayerDataManager.SetUsrState(1);
        PlayerDataManager.SetRoomID((int)res.roomid);

        if (res.gametype == (uint)EnumDefine.GameModeT.PVP_TEAM)
        {
            // The lobby root, its LobbyScene component and the team UI object are each
            // null-checked, so outside the lobby the room id is still stored but the UI does not
            // change.
            GameObject topObj = GameObject.Find("_LobbyScene");
            if (topObj != null)
            {
                LobbyScene lb = topObj.GetComponent<LobbyScene>();
				if(lb != null)
				{
					GameObject pvpUI = lb.GetPvpTeamUI ();
					if (pvpUI != null)
					{
						// The team UI is activated first if it is hidden, so RecvMakeRoom runs on
						// a visible window.
						if(!pvpUI.activeSelf)
						{
							pvpUI.SetActive (true);
						}
						PvpTeamUI p = pvpUI.GetComponent<PvpTeamUI>();
						p.RecvMakeRoom();
					}
				}
            }
        }
        else
        {
            SDebug.Log("Error PvPCreateRoomHandler gametype : " + res.gametype);
        }

        return 1;
    }

    /// <summary>
    /// Handles the answer to a join request. A positive result is an error: known codes show a
    /// popup, other codes show a notice, and the handler returns before the room id or any UI is
    /// touched. User state 1 is set before that check, so it is set for failed joins too.
    /// </summary>
    public int PvPJoinRoomHandler( object data )
    {
        UIHelper.TcpConnecting(false);

        Packet.PvPJoinRoomAns res = (Packet.PvPJoinRoomAns)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPJoinRoomAns));
        SDebug.Log("[JoinRoomAns]  ");
        PlayerDataManager.SetUsrState(1);
        if (res.result > 0)
        {
            if (res.result == 358)
            {	// 예외처리	
                UIHelper.PopupUI_SmallOk(463);
            }
            else if (res.result == 504)
            {   // Not Matched Client Version
                UIHelper.PopupUI_SmallOk(464);
            }
            else if (res.result == 503)
            {	//PVP 참여 불가
                UIHelper.PopupUI_SmallOk(465);
            }
            else
            {
                // Unlisted codes are shown as they are; for example, a result of 500 produces the
                // notice "Status Error : 500".
                string errorMsg = "Status Error : " + res.result;
                UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, errorMsg, 0f);
                SDebug.Log("status:" + errorMsg);
            }
            return 1;
        }

        // The join takes effect only in the lobby scene; in any other scene the packet is logged
        // and dropped without storing the room id.
        if (Application.loadedLevelName != "03_LobbyScene")
        {
            SDebug.Log("Error Not LobbyScene CurScene : " + Application.loadedLevelName);
            return 1;
        }

        PlayerDataManager.SetRoomID((int)res.roomid);

        // 퀵매칭방에선 파티방 UI를 갖고 있지 않으므로 로비에게 파티방 UI 열어달라는 메시지를 보낸다..
        GameObject lobbyTopObj = GameObject.Find("_LobbyScene");
        if (lobbyTopObj != null)
        {
            if (!lobbyTopObj.activeSelf)
            {
                lobbyTopObj.SetActive(true);
            }
            // Sent only when the lobby root exists, and the root is activated first because
            // Unity's SendMessage does not reach inactive objects.
            lobbyTopObj.SendMessage("RecvJoinPartyUI");
        }

        // The party wait-room UI is activated whatever its earlier state was, and it then receives
        // the room's player list.
        GameObject ui = UIHelper.GetWaitRoom_PartyUI();
        ui.SetActive(true);
        WaitRoom_PartyUI wUI = ui.GetComponent<WaitRoom_PartyUI>();

        // For team PvP the lobby also receives OnAcceptPvpTeamInvite, and the wait room is
        // switched to team mode before any player is added, so AttendUser runs on a room already
        // set up for that mode.
        if (res.gametype == (uint)EnumDefine.GameModeT.PVP_TEAM)
        {
            lobbyTopObj.SendMessage("OnAcceptPvpTeamInvite");   // 팀원 승낙시 열린 파티창 닫기.

            wUI.AttendRoom_PvpTeam();
            wUI.SetStageID_PvpTeam(true);
        }

        Packet.RoomPlayerData player = new Packet.RoomPlayerData();
        WaitRoom_PartyUI.PartyUserInfo info = new WaitRoom_PartyUI.PartyUserInfo();
        // Every player in res.players is passed to AttendUser with a nickname decoded from Base64,
        // and the host and ready flags are true for any value above zero.
        for (int i = 0; i < res.players.Count; i++)
        {
            player = res.players[i];
            SDebug.Log("quickroom player data. charcd:" + player.id + " lvl:" + player.level + " job:" + player.job);
            info.accountID = (int)player.id;
            info.jobT = (EnumDefine.JobT)(int)player.job;
            info.profile = player.picspath;
            info.level = (int)player.level;
            info.pvpLevel = (int)player.plvl;
            info.nickName = Encoding.UTF8.GetString(System.Convert.FromBase64String(player.name));
            info.isHost = ((int)player.host > 0) ? true : false;
            info.isReady = ((int)player.ready > 0) ? true : false;
            info.strguildname = player.guildname;
            info.imark1 = (int)player.guildmark1;
            info.imark2 = (int)player.guildmark2;

            // 프로필 보기
            if (player.pf == 0)
            {
                info.bShowProfile = false;
            }
            else if (player.pf == 1)
            {
                info.bShowProfile = true;
            }
            wUI.AttendUser(info);
        }

        return 1;
    }

    /// <summary>
    /// Reads a PvPPrivateMatchingReq. When its gametype equals PRIVATE_MATCHING_GAME_TYPE, popup
    /// 5483 is shown, and only pressing OK resets the PvP open countdown, reloads the lobby and
    /// closes the connection, in that order. For any other game type the handler only clears the
    /// connecting indicator.
    /// </summary>
    public int PvPPrivateMatchingHandler( object data )
    {
        UIHelper.TcpConnecting(false);

        Packet.PvPPrivateMatchingReq res = (Packet.PvPPrivateMatchingReq)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPPrivateMatchingReq));
        SDebug.Log("[PvPPrivateMatchingAns]  ");

        if (res.gametype == PRIVATE_MATCHING_GAME_TYPE)
        {
            UIHelper.PopupUI_SmallOk(5483, delegate()
            {
                PlayerDataManager.SetPvP11RemainTimeForPVPOpen(0);
                ResetScene.LoadLevel("03_LobbyScene", true);
                TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);

            } );
        }

        return 1;
    }

    /// <summary>
    /// Leaves private matching whatever the answer holds: the lobby reload is requested first and
    /// the connection is closed afterwards.
    /// </summary>
    public int PvPPrivateMatchingStopHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);
        Packet.PvPPrivateMatchingStopAns res = (Packet.PvPPrivateMatchingStopAns)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPPrivateMatchingStopAns));
        SDebug.Log("[PvPPrivateMatchingStopAns]  ");

        ResetScene.LoadLevel("03_LobbyScene", true);

        TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);

        return 1;
    }

    /// <summary>
    /// Only hides the wait window and logs; the deserialized packet is not read further.
    /// </summary>
    public int PvPTeamMatchingHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);

        Packet.PvPTeamMatchingReq res = (Packet.PvPTeamMatchingReq)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPTeamMatchingReq));
        SDebug.Log("[PvPTeamMatchingReq]  ");

        return 1;
    }

    /// <summary>
    /// Like the team matching handler, this only hides the wait window and logs; the stop answer
    /// changes no state.
    /// </summary>
    public int PvPTeamMatchingStopHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);

        Packet.PvPTeamMatchingStopAns res = (Packet.PvPTeamMatchingStopAns)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPTeamMatchingStopAns));
        SDebug.Log("[PvPTeamMatchingStopAns]  ");

        return 1;
    }

    public int PvPExitRoomHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);

        Packet.PvPExitRoomAns res = (Packet.PvPExitRoomAns)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPExitRoomAns));
        SDebug.Log("[PvPExitRoomAns]  ");
        // The room id is set to 0 before the scene branches, so it is 0 whichever scene handles
        // the exit.
        PlayerDataManager.SetRoomID(0);
        // The PvP scene returns to the lobby. The lobby shows the party wait room and lets it
        // process the exit, and other scenes do nothing here.
        if (Application.loadedLevelName == "06_PvPScene")
        {
            ResetScene.LoadLevel("03_LobbyScene", true);
        }
        else if (Application.loadedLevelName == "03_LobbyScene")
        {
            GameObject ui = UIHelper.GetWaitRoom_PartyUI();
            if (!ui.activeSelf)
            {
                ui.SetActive(true);
            }
            WaitRoom_PartyUI wUI = ui.GetComponent<WaitRoom_PartyUI>();
            wUI.RecvExitRoom();
        }

        // Disconnect follows the scene work in every case, including scenes other than the two
        // checked above.
        TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);

        return 1;
    }

    /// <summary>
    /// After a revive, the ruby balance and the win streak come from the answer. PvPMatchScene is
    /// flagged for rematching before the match scene load is requested.
    /// </summary>
    public int PvPReviveHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);

        Packet.PvPReviveAns res = (Packet.PvPReviveAns)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPReviveAns));
        SDebug.Log("[PvPReviveAns]  ");

        PlayerDataManager.SetRuby((int)res.rubyamt);

        PlayerDataManager.SetPvP11CurConVictory((int)(res.wincnt));
        PvPMatchScene.SetReMatching();
        ResetScene.LoadLevel("07_PvPMatchScene", false);

        return 1;
    }

    /// <summary>
    /// Handles another member leaving. In the lobby it updates the party wait room; in the game and
    /// PvP scenes it may move the super peer role, removes the leaver's hero and pets, and updates
    /// both party status panels. The stored player entry is removed last in every scene, because
    /// the scene code looks the leaver up in that list.
    /// </summary>
    public int PvPExitRoomBcHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);

        Packet.PvPExitRoomBc res = (Packet.PvPExitRoomBc)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPExitRoomBc));
        SDebug.Log("[PvPExitRoomBc]  " + "acctid:" + res.acctid + " hostid:" + res.hostid + " superpeerid:" + res.superpeerid);

        if (Application.loadedLevelName == "03_LobbyScene")
        {
            GameObject obj = UIHelper.GetWaitRoom_PartyUI();
            // The window's earlier active state is saved so the window can be shown long enough to
            // update and then put back; BackRemove runs only when the window had been hidden.
            bool oldActive = obj.activeSelf;
            if (!obj.activeSelf)
            {
                obj.SetActive(true);
            }
            WaitRoom_PartyUI ui = obj.GetComponent<WaitRoom_PartyUI>();
            // The leaver is removed from the wait room before the host is updated from hostid.
            ui.LeaveUser((int)res.acctid);		// 나간사람
            ui.RecvChangeHost((int)res.hostid);	// 방장

            if (oldActive == false)
            {
                UIHelper.BackRemove();
            }
            obj.SetActive(oldActive);
        }
        else if (Application.loadedLevelName == "04_GameScene")
        {
            // When the server names a different super peer, the new id is stored, and if
            // PlayHelper.IsSuperPeer then reports this client, the monsters are woken.
            int oldSuperPeerId = PlayerDataManager.GetSuperPeerId();
            int curSuperPeerId = (int)res.superpeerid;
            if (oldSuperPeerId != curSuperPeerId)
            {
                SDebug.Log("SuperPeerChanged: " + oldSuperPeerId.ToString() + " to " + curSuperPeerId.ToString());
                PlayerDataManager.SetSuperPeerId((int)res.superpeerid);

                if (PlayHelper.IsSuperPeer())
                {
                    PlayHelper.SetAwakeMonsters(true);
                }
            }

            int playerNum = PlayerDataManager.GetGamePlayerNum();

            // Linear search of the current player list for the leaver's account id; the loop stops
            // at the first match, and if no hero is found nothing is removed from the scene.
            for (int i = 0; i < playerNum; ++i)
            {
                PlayerDataManager.GamePlayerInfo playerInfo = PlayerDataManager.GetGamePlayerInfo(i);
                if (playerInfo.m_AccountId == res.acctid)
                {
                    // Heroes are looked up by the account id as a string, so account 1024 is
                    // looked up as "1024".
                    _BaseHero hero = PlayHelper.FindHero(playerInfo.m_AccountId.ToString());
                    if (hero != null)
                    {
                        GameObject playerNameRoot = GameObject.Find("PlayerNameRoot");

                        if( playerNameRoot != null )
                            playerNameRoot.SendMessage( "OnExitHero", hero );

                        //hero를 랜더링 하지 않고 비활성 상태가 된다.
                        FxManager.PlayEff( (int)EnumDefine.FxId.EFF_EXIT_HERO, hero.transform.position, 0.0f );
                        // The exit effect is played at the hero's position before the hero object
                        // is handed back to ObjectManager.
                        ObjectManager.PayBackHero(hero.GetId(), hero.gameObject);


                        // Pets are handed back only when the pet system flag is on, and each pet
                        // gets its own exit effect first.
                        if (GeneralDefine.m_bPetSystem)
                        {
                            List<_BasePet> petList = hero.GetEquipedPetList();
                            for (int j = 0; j < petList.Count; ++j )
                            {
                                FxManager.PlayEff( (int)EnumDefine.FxId.EFF_EXIT_PET, petList[j].transform.position, 0.0f );
                                ObjectManager.PayBackPet(petList[j].GetId(), petList[j].GetGrade(), petList[j].gameObject );
                            }
                        }
                        
                        // 상단메시지에 찍어준다.
                        TextData td = FileManager.findTextDataFromId( (int)EnumDefine.TextId.NAME_DISCONNECT ); // [ ○○○님이 접속을 해제했습니다. ]
                        // The notice is the player's nickname followed by the text entry's name,
                        // and it is skipped when the text id is not found.
                        if( td != null )
                        {
                            UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.Min, playerInfo.m_NickName + td.name, 0.0f );
                        }

                        // Only the game scene refreshes stage triggers after a hero leaves; the
                        // PvP branch below does the same work without this call.
                        StageManager.RefreshTrigs();
                    }
                    break;
                }
            }

            // Unity's SendMessage does not reach inactive objects, so each status panel is
            // activated for the call and then set back to its saved state.
            if (GameObject.Find("Anchor(TopLeft)") != null)
            {
                // PartyStatusUI
                GameObject partyStatusObj = GameObject.Find("Anchor(TopLeft)").transform.FindChild("PartyStatusUI").gameObject;
                if (partyStatusObj != null)
                {
                    bool bObjAlive = partyStatusObj.activeSelf;
                    if (!partyStatusObj.activeSelf)
                    {
                        partyStatusObj.SetActive(true);
                    }
                    partyStatusObj.SendMessage("ExitPartyMemberInPlay", (int)res.acctid );
                    partyStatusObj.SetActive(bObjAlive);
                }
            }

            // The enemy panel under Anchor(TopRight)/PVP_Enemy receives the same account id, so
            // whichever panel lists the leaver can drop that player.
            if (GameObject.Find("Anchor(TopRight)/PVP_Enemy") != null)
            {
                // Enemy PartyStatusUI
                GameObject enemyPartyStatusObj = GameObject.Find("Anchor(TopRight)/PVP_Enemy").transform.FindChild("EnemyPartyStatusUI").gameObject;
                if (enemyPartyStatusObj != null)
                {
                    bool bObjAlive = enemyPartyStatusObj.activeSelf;
                    if (!enemyPartyStatusObj.activeSelf)
                    {
                        enemyPartyStatusObj.SetActive(true);
                    }
                    enemyPartyStatusObj.SendMessage("ExitPartyMemberInPlay", (int)res.acctid );
                    enemyPartyStatusObj.SetActive(bObjAlive);
                }
            }
        }
        else if (Application.loadedLevelName == "06_PvPScene")
        {
            // Same super peer handover as in the game scene branch.
            int oldSuperPeerId = PlayerDataManager.GetSuperPeerId();
            int curSuperPeerId = (int)res.superpeerid;
            if (oldSuperPeerId != curSuperPeerId)
            {
                SDebug.Log("SuperPeerChanged: " + oldSuperPeerId.ToString() + " to " + curSuperPeerId.ToString());
                PlayerDataManager.SetSuperPeerId((int)res.superpeerid);

                if (PlayHelper.IsSuperPeer())
                {
                    PlayHelper.SetAwakeMonsters(true);
                }
            }

            int playerNum = PlayerDataManager.GetGamePlayerNum();

            for (int i = 0; i < playerNum; ++i)
            {
                PlayerDataManager.GamePlayerInfo playerInfo = PlayerDataManager.GetGamePlayerInfo(i);
                if (playerInfo.m_AccountId == res.acctid)
                {
                    _BaseHero hero = PlayHelper.FindHero(playerInfo.m_AccountId.ToString());
                    if (hero != null)
                    {
                        GameObject playerNameRoot = GameObject.Find("PlayerNameRoot");

                        if( playerNameRoot != null )
                            playerNameRoot.SendMessage( "OnExitHero", hero );

                        FxManager.PlayEff( (int)EnumDefine.FxId.EFF_EXIT_HERO, hero.transform.position, 0.0f );
                        ObjectManager.PayBackHero(hero.GetId(), hero.gameObject);

                        if (GeneralDefine.m_bPetSystem)
                        {
                            List<_BasePet> petList = hero.GetEquipedPetList();
                            for (int j = 0; j < petList.Count; ++j )
                            {
                                FxManager.PlayEff( (int)EnumDefine.FxId.EFF_EXIT_PET, petList[j].transform.position, 0.0f );
                                ObjectManager.PayBackPet(petList[j].GetId(), petList[j].GetGrade(), petList[j].gameObject );
                            }
                        }
                        
                        // 상단메시지에 찍어준다.
                        TextData td = FileManager.findTextDataFromId( (int)EnumDefine.TextId.NAME_DISCONNECT ); // [ ○○○님이 접속을 해제했습니다. ]
                        if( td != null )
                        {
                            UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.Min, playerInfo.m_NickName + td.name, 0.0f );
                        }
                    }
                    break;
                }
            }

            // As in the game scene, each panel is active only for the duration of its message and
            // is then restored.
            if (GameObject.Find("Anchor(TopLeft)") != null)
            {
                // PartyStatusUI
                GameObject partyStatusObj = GameObject.Find("Anchor(TopLeft)").transform.FindChild("PartyStatusUI").gameObject;
                if (partyStatusObj != null)
                {
                    bool bObjAlive = partyStatusObj.activeSelf;
                    if (!partyStatusObj.activeSelf)
                    {
                        partyStatusObj.SetActive(true);
                    }
                    partyStatusObj.SendMessage("ExitPartyMemberInPlay", (int)res.acctid);
                    partyStatusObj.SetActive(bObjAlive);
                }
            }

            if (GameObject.Find("Anchor(TopRight)/PVP_Enemy") != null)
            {
                // Enemy PartyStatusUI
                GameObject enemyPartyStatusObj = GameObject.Find("Anchor(TopRight)/PVP_Enemy").transform.FindChild("EnemyPartyStatusUI").gameObject;
                if (enemyPartyStatusObj != null)
                {
                    bool bObjAlive = enemyPartyStatusObj.activeSelf;
                    if (!enemyPartyStatusObj.activeSelf)
                    {
                        enemyPartyStatusObj.SetActive(true);
                    }
                    enemyPartyStatusObj.SendMessage("ExitPartyMemberInPlay", (int)res.acctid);
                    enemyPartyStatusObj.SetActive(bObjAlive);
                }
            }
        }

        // Runs after the scene-specific work in every scene, including scenes not matched above,
        // and passes both the leaver and the new host.
        PlayerDataManager.LeaveGamePlayerInfo((int)res.acctid, (int)res.hostid);

        return 1;
    }

    /// <summary>
    /// Adds a newly joined member to the player list and to the party wait room; the newcomer
    /// always starts as neither host nor ready. Unlike the game start broadcast, this packet
    /// supplies no hair, face, equipment or skill data.
    /// </summary>
    public int PvPJoinRoomBcHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);

        Packet.PvPJoinRoomBc res = (Packet.PvPJoinRoomBc)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPJoinRoomBc));
        SDebug.Log("[PvPJoinRoomBc]  ");

        PlayerDataManager.GamePlayerInfo newPlayer = new PlayerDataManager.GamePlayerInfo();
        if (newPlayer != null)
        {
            newPlayer.m_AccountId = (int)res.acctid;
            newPlayer.m_JobT = (EnumDefine.JobT)(int)res.job;
            newPlayer.m_ProfilePath = res.picspath;
            newPlayer.m_Lv = (int)res.level;
            newPlayer.m_PvpLevel = (int)res.plvl;	// 현재 PVP 레벨
            newPlayer.m_NickName = Encoding.UTF8.GetString(System.Convert.FromBase64String(res.name));
            newPlayer.m_bHost = false;
            newPlayer.m_bReady = false;
            newPlayer.m_GuildName = res.guildname;
            newPlayer.m_GuildEmblemLayer1 = (int)res.guildmark1;
            newPlayer.m_GuildEmblemLayer2 = (int)res.guildmark2;
            // 프로필 보기
            if (res.pf == 0)
            {
                newPlayer.m_bShowProfile = false;
            }
            else if (res.pf == 1)
            {
                newPlayer.m_bShowProfile = true;
            }
            PlayerDataManager.AddGamePlayerInfo(newPlayer);
        }

        // The wait room is shown only for this update and is then returned to its earlier state,
        // with BackRemove run if it had been hidden, as in PvPExitRoomBcHandler.
        GameObject obj = UIHelper.GetWaitRoom_PartyUI();
        bool oldActive = obj.activeSelf;
        if (!obj.activeSelf)
        {
            obj.SetActive(true);
        }
        WaitRoom_PartyUI ui = obj.GetComponent<WaitRoom_PartyUI>();
        WaitRoom_PartyUI.PartyUserInfo info = new WaitRoom_PartyUI.PartyUserInfo();
        info.accountID = (int)res.acctid;
        info.jobT = (EnumDefine.JobT)(int)res.job;
        info.profile = res.picspath;
        info.level = (int)res.level;
        info.pvpLevel = (int)res.plvl;
        info.nickName = Encoding.UTF8.GetString(System.Convert.FromBase64String(res.name));
        info.isHost = false;
        info.isReady = false;
        info.strguildname = res.guildname;
        info.imark1 = (int)res.guildmark1;
        info.imark2 = (int)res.guildmark2;

        // 프로필 보기
        if (res.pf == 0)
        {
            info.bShowProfile = false;
        }
        else if (res.pf == 1)
        {
            info.bShowProfile = true;
        }

        // AttendUser receives a separate PartyUserInfo built from the same packet fields as the
        // player entry added above.
        ui.AttendUser(info);
        if (oldActive == false)
        {
            UIHelper.BackRemove();
        }
        obj.SetActive(oldActive);

        return 1;
    }

    /// <summary>
    /// Starts a match. It stores the map, user state 2 and the super peer, reports the analytics
    /// events, rebuilds the whole player list from the packet with full equipment data, and then
    /// loads the PvP scene. The list is cleared before the loop, so entries left from the room
    /// stage are replaced by the packet's players.
    /// </summary>
    public int PvPGameStartBcHandler( object data )
    {
        SDebug.Log("[PvPGameStartBcHandler]");

        UIHelper.ShowWaitWnd(false);

        Packet.PvPGameStartBc res = (Packet.PvPGameStartBc)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPGameStartBc));

        PlayerDataManager.SetStageID((int)res.mapid);

        SDebug.Log("[PvPGameStartBcHandler]superpeerid : " + res.superpeerid + ", gamemodeT :" + res.gametype + ", clearT : " + res.cleartype);
        PlayerDataManager.SetUsrState(2);
        PlayerDataManager.SetSuperPeerId((int)res.superpeerid);

		// 컨텐츠별 첫 로그인 시
		// 타입 정해지는 부분에서 호출하게됨
		bool firstContentsLogin = PlayerDataManager.IsFirstContentsLogin((EnumDefine.GameModeT)(int)res.gametype);
		// The first-login flag is read and cleared for this mode, and the tracker receives the
		// value read before clearing, so it sees true on the call that clears the flag.
		if(firstContentsLogin)
		{
			PlayerDataManager.SetFirstContentsLogin((EnumDefine.GameModeT)(int)res.gametype, false);
		}

		TapjoyHelper.TrackEvent_PlayStyleContents((EnumDefine.GameModeT)(int)res.gametype, (int)EnumDefine.PlayStyleContentsTapjoyTrackerT.ENTERING, firstContentsLogin);

		// 멀티플레이 첫 전투
		bool firstPartyPlay = PlayerDataManager.IsFirstPartyPlay();
		// The first party play flag uses the same pattern: read, clear if set, then report the
		// value read.
		if(firstPartyPlay)
		{
			PlayerDataManager.SetFirstPartyPlay(false);
		}

		TapjoyHelper.TrackEvent_PlayStyleMultiplay((EnumDefine.GameModeT)(int)res.gametype, (int)EnumDefine.PlayStyleMultiplayTapjoyTrackerT.ENTERING, firstPartyPlay);

        Packet.PvPPlayerData player = new Packet.PvPPlayerData();
        PlayerDataManager.ClearGamePlayerInfo();

        for (int i = 0; i < res.players.Count; i++)
        {
            player = res.players[i];

            PlayerDataManager.GamePlayerInfo newPlayer = new PlayerDataManager.GamePlayerInfo();
            newPlayer.m_AccountId = (int)player.id;
            newPlayer.m_JobT = (EnumDefine.JobT)(int)player.job;
            newPlayer.m_HairIndex = (int)player.headcd;
            newPlayer.m_FaceIndex = (int)player.facecd;
            newPlayer.m_ProfilePath = player.picspath;
            newPlayer.m_Lv = (int)player.level;
            newPlayer.m_PvpLevel = (int)player.plvl;	// 현재 PVP 레벨
            newPlayer.m_NickName = Encoding.UTF8.GetString(System.Convert.FromBase64String(player.name));
            // Host is true for any positive value, and ready is always reset to false for the new
            // match.
            newPlayer.m_bHost = ((int)player.host > 0) ? true : false;
            newPlayer.m_bReady = false;
            newPlayer.m_TeamId = (int)player.teamid;
            newPlayer.m_BattleId = (int)player.battleid;

            newPlayer.m_bRevive = false;

            // 승리 시, 워치
            newPlayer.m_VictoryMsg = Encoding.UTF8.GetString(System.Convert.FromBase64String(player.victorymsg));
            newPlayer.m_RandomBuffId = 0;

            // Only logs which player holds the super peer role; the id itself was stored before
            // the loop.
            if ((int)res.superpeerid == newPlayer.m_AccountId)
            {
                SDebug.Log("SuperPeer ID : " + newPlayer.m_AccountId + ", name : " + newPlayer.m_NickName);
            }

            // 프로필 보기
            if (player.picsflag == 0)
            {
                newPlayer.m_bShowProfile = false;
            }
            else if (player.picsflag == 1)
            {
                newPlayer.m_bShowProfile = true;
            }

            // For this client's own entry, the active job is set from the packet, and the play
            // count and remaining seconds go to the PvP11 fields for PVP_PRIVATE or the PvP33
            // fields for PVP_TEAM; other modes update neither.
            if (PlayerDataManager.GetAccountID() == (int)player.id)
            {
                PlayerDataManager.SetActiveJobT((EnumDefine.JobT)(int)player.job);

                if (res.gametype == (uint)EnumDefine.GameModeT.PVP_PRIVATE)
                {
                    PlayerDataManager.SetPvP11PlayCount((int)player.amt);
                    PlayerDataManager.SetPvP11RemainPlayCountSec((int)player.tm);
                }
                else if (res.gametype == (uint)EnumDefine.GameModeT.PVP_TEAM)
                {
                    PlayerDataManager.SetPvP33PlayCount((int)player.amt);
                    PlayerDataManager.SetPvP33RemainPlayCountSec((int)player.tm);
                }
            }

            // 룬
            if (player.runes != null)
            {
                for (int j = 0; j < player.runes.Count; j++)
                {
                    _BaseItem info = new _BaseItem();
                    CommonHelper.SetBaseItemInfo_TCP(player.runes[j], ref info);
                    newPlayer.m_RuneList.Add(info);
                }
            }

            // 장비
            List<_BaseItem> findEquipList = new List<_BaseItem>();
            List<_BaseItem> findSubParts = new List<_BaseItem>();
            // Same slot split as in the private player handler: slots from HEAD_UPPER up to before
            // FOOT fill m_EquipInfo in place, other slots add new sub parts, and runes are already
            // in m_RuneList.
            if (player.items != null)
            {
                for (int j = 0; j < player.items.Count; j++)
                {
                    Packet.EquipItem equip = player.items[j];
                    uint eqp_slot = equip.slot;
                    _BaseItem equp = null;
                    if (eqp_slot >= (uint)EnumDefine.EquipPosition.HEAD_UPPER && eqp_slot < (uint)EnumDefine.EquipPosition.FOOT)
                    {
                        equp = (_BaseItem)newPlayer.m_EquipInfo[eqp_slot];
                        findEquipList.Add(newPlayer.m_EquipInfo[eqp_slot]);
                    }
                    else
                    {
                        equp = new _BaseItem();
                        newPlayer.m_SubPartsInfo.Add(equp);
                    }

                    CommonHelper.SetBaseItemInfo_TCP(player.items[j], ref equp, newPlayer.m_RuneList, findEquipList, findSubParts);
                }
            }

            // 코스튬
            if (player.citems != null)
            {
                for (int j = 0; j < player.citems.Count; j++)
                {
                    Packet.EquipCostumeItem equip = player.citems[j];
                    uint slot = equip.slot;
                    // Costume slots index m_CostumeEquipInfo, and each entry is added to
                    // findSubParts before it is filled.
                    findSubParts.Add(newPlayer.m_CostumeEquipInfo[slot]);
                    CommonHelper.SetCostumeItemInfo_TCP(player.citems[j], ref newPlayer.m_CostumeEquipInfo[slot], findEquipList, findSubParts);
                }
            }

            // 펫
            if (player.pets != null)
            {
                for (int j = 0; j < player.pets.Count; j++)
                {
                    Packet.EquipPet equip = player.pets[j];
                    uint petSlot = equip.slot;
                    CommonHelper.SetPetItemInfo_TCP(player.pets[j], ref newPlayer.m_PetEquipInfo[petSlot]);
                }
            }

            // 스킬
            if (player.skills != null)
            {
                for (int j = 0; j < player.skills.Count; j++)
                {
                    PlayerDataManager.SkillInfo info = new PlayerDataManager.SkillInfo();
                    info.m_Id = (int)player.skills[j].skillcd;
                    info.m_Lv = (int)player.skills[j].skilllvl;
                    newPlayer.m_SkillInfo.Add(info);
                }
            }

            // Equipped skills are built only for AI players other than this client that have a
            // skill list. The list is split on ';' and the last element is skipped, so "101;205;"
            // gives the ids 101 and 205.
            if( player.ai == 1 && PlayerDataManager.GetAccountID() != (int)player.id && player.skilllist != null )
            {
                // AI 스킬 할당
                string[] s = player.skilllist.Split(';');
                for (int k = 0; k < (s.Length - 1); k++)
                {
                    PlayerDataManager.SkillInfo info = new PlayerDataManager.SkillInfo();
                    
                    // int.Parse throws FormatException on a non-numeric id, which would stop the
                    // handler before this player is added.
                    info.m_Id = int.Parse(s[k]);
                    // The level comes from the learned skill with the same id in m_SkillInfo,
                    // which is filled above, and defaults to 1 when no such skill exists.
                    PlayerDataManager.SkillInfo findInfo = newPlayer.m_SkillInfo.Find(x => x.m_Id == info.m_Id);
                    if (findInfo != null)
                    {
                        info.m_Lv = findInfo.m_Lv;
                    }
                    else
                    {
                        info.m_Lv = 1;
                    }
                        
                    newPlayer.m_EquipSkillInfo.Add(info);
                }
            }

            // 길드 정보
            newPlayer.m_GuildID = (int)player.guildid;
            newPlayer.m_GuildName = player.guildname;
            newPlayer.m_GuildEmblemLayer1 = (int)player.guildmark1;
            newPlayer.m_GuildEmblemLayer2 = (int)player.guildmark2;
            // 길드 스킬 정보
            if (player.guildskills != null)
            {
                for (int j = 0; j < player.guildskills.Count; j++)
                {
                    GuildManager.GSkillInfo info = new GuildManager.GSkillInfo();
                    info.m_Id = (int)player.guildskills[j].skillcd;
                    info.m_Lv = (int)player.guildskills[j].skilllvl;
                    newPlayer.m_GuildSkillInfo.Add(info);
                }
            }

            // The AI flag is written only for other players and only for ai values 0 or 1; this
            // client's entry and any other ai value keep the initial value.
            if (newPlayer.m_AccountId != PlayerDataManager.GetAccountID())
            {
                if (player.ai == 0)
                {
                    newPlayer.m_bAiInPvPPrivate = false;
                }
                else if (player.ai == 1)
                {
                    newPlayer.m_bAiInPvPPrivate = true;
                }
            }
            
            PlayerDataManager.AddGamePlayerInfo(newPlayer);
        }

        // The mode is stored as given. The clear type is set only for PVP_PRIVATE, PVP_TEAM and
        // GVG, so any other mode leaves the earlier clear type in place.
        PlayerDataManager.SetGameModeT((EnumDefine.GameModeT)(int)res.gametype);
        PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.PARTY);
        if (res.gametype == (uint)EnumDefine.GameModeT.PVP_PRIVATE)
        {
            PlayerDataManager.SetStageClearT(EnumDefine.StageClearT.PVP_PRIVATE);
        }
        else if (res.gametype == (uint)EnumDefine.GameModeT.PVP_TEAM)
        {
            PlayerDataManager.SetStageClearT(EnumDefine.StageClearT.PVP_TEAM);
        }
        else if( res.gametype == (uint)EnumDefine.GameModeT.GVG )
        {
            PlayerDataManager.SetStageClearT(EnumDefine.StageClearT.GVG);
        }

        // The scene load is requested last, after all player and mode data is in place.
        ResetScene.LoadLevel("06_PvPScene", true);

        return 1;
    }

    /// <summary>
    /// Broadcast when a player finishes loading. For this client's own account the state becomes 3;
    /// otherwise, if this client is still in state 1, it sends a game start request again. When
    /// result is 1, the state moves to 4 and the PvP scene root receives OnAllUserReady.
    /// </summary>
    public int PvPGameLoadedBcHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);

        Packet.PvPGameLoadedBc res = (Packet.PvPGameLoadedBc)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPGameLoadedBc));
        SDebug.Log("[PvPGameLoadedBcHandler]  result:" + res.result);

        if (PlayerDataManager.GetAccountID() == res.acctid)
        {
            PlayerDataManager.SetUsrState(3);
        }

        else if (PlayerDataManager.GetUsrState() == 1)
        {
            TcpSendHelper.Instance.sendMsg_ReGameStart();
        }

        // Checked after the account branch, so for this client's own packet with result 1 the
        // state goes to 3 and then to 4.
        if (res.result == 1)
        {
            PlayerDataManager.SetUsrState(4);
            // The scene root is activated before SendMessage, because inactive objects do not
            // receive messages.
            GameObject pvpObj = GameObject.Find("_PvPScene");
            if (!pvpObj.activeSelf)
            {
                pvpObj.SetActive(true);
            }
            pvpObj.SendMessage("OnAllUserReady");
        }

        return 1;
    }

    /// <summary>
    /// Ends a match with a single winner account. The winner's id, name and victory message go to
    /// PvPScene_Result if the account is in the player list; otherwise only a log is written, and
    /// the result step starts either way.
    /// </summary>
    public int PvPGameEndBcHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);

        Packet.PvPGameEndBc res = (Packet.PvPGameEndBc)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPGameEndBc));
        SDebug.Log("[PvPGameEndBc] result :   " + res.result);

        PlayerDataManager.GamePlayerInfo winnerInfo = PlayerDataManager.GetGamePlayerInfoByAccountID((int)res.acctid);
        if (winnerInfo == null)
        {
            SDebug.Log("Not Found In GamePlayerInfo. acctid : " + res.acctid);
        }
        else
        {
            PvPScene_Result.SetWinnerAccountID(winnerInfo.m_AccountId);	// Intro유아이에서 승리,패배 구분때문
            PvPScene_Result.SetWinnerName(winnerInfo.m_NickName);
            PvPScene_Result.SetWinnerVictoryMsg(winnerInfo.m_VictoryMsg);
        }

        // Waiting is turned off and state 5 is set before the process switches to Result.
        PvPSceneManager.SetWaitForResult(false);
        PlayerDataManager.SetUsrState(5);

        PvPSceneManager.ChangeProcess(PvPSceneManager.eProcess.Result);

        return 1;
    }

    /// <summary>
    /// Team end broadcast. Each listed account's score is written onto its player entry, unknown
    /// accounts are logged and skipped, and then the same switch to the result step follows.
    /// </summary>
    public int PvPTeamGameEndBcHandler( object data )
    {
        UIHelper.ShowWaitWnd(false);

        Packet.PvPTeamGameEndBc res = (Packet.PvPTeamGameEndBc)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPTeamGameEndBc));

        for (int i = 0; i < res.players.Count; i++)
        {
            PlayerDataManager.GamePlayerInfo winnerInfo = PlayerDataManager.GetGamePlayerInfoByAccountID((int)res.players[i].acctid);
            if (winnerInfo == null)
            {
                SDebug.Log("Not Found In GamePlayerInfo. acctid : " + res.players[i].acctid);
            }
            else
            {
                winnerInfo.m_PvpTeamScore = (int)res.players[i].score;
            }
        }

        PvPSceneManager.SetWaitForResult(false);
        PlayerDataManager.SetUsrState(5);

        PvPSceneManager.ChangeProcess(PvPSceneManager.eProcess.Result);

        return 1;
    }

    /// <summary>
    /// Shows a room chat line wherever it can: the chat window, the line chat, and, depending on
    /// the scene, the party wait room or the player name overlay with the emoticon id. Only the
    /// nickname is Base64-decoded; the message text is used as received.
    /// </summary>
    public int PvPChatRoomBcHandler( object data )
    {
        Packet.PvPChatRoomBc res = (Packet.PvPChatRoomBc)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPChatRoomBc));
        string nickName = Encoding.UTF8.GetString(System.Convert.FromBase64String(res.nickname));
        string msg = res.message;

        // GeneralDefine.m_SB is a shared StringBuilder, so its Length is reset to 0 before each
        // use to drop earlier contents.
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}", "data: nickname:", nickName, " msg:", msg);
        SDebug.Log(GeneralDefine.m_SB.ToString());

        ChatUI ui = UIHelper.GetChatUI();
        if (ui != null)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0} : {1}", nickName, msg);
            ui.PrintTalk(ChatUI.ChatT.PARTY, GeneralDefine.m_SB.ToString(), -1);

        }
        else
        {

            SDebug.Log("Not Found ChatUI");
        }

        LineChatUI line = UIHelper.GetLineChatUI();
        if (line != null)
        {
            line.PrintTalk(ChatUI.ChatT.PARTY, nickName, msg, string.Empty);
        }
        else
        {

            SDebug.Log("Not Found ChatUI");
        }

        // The lobby prints to the wait room, while the game and PvP scenes print above the players
        // through PlayerNameUI together with the emoticon.
        if (Application.loadedLevelName == "03_LobbyScene")
        {
            GameObject waitpartyObj = UIHelper.GetWaitRoom_PartyUI();
            if (waitpartyObj != null)
            {
                WaitRoom_PartyUI ui2 = waitpartyObj.GetComponent<WaitRoom_PartyUI>();
                ui2.PrintPartyChat(nickName, msg);
            }

        }else if (Application.loadedLevelName == "04_GameScene" || Application.loadedLevelName == "06_PvPScene")
        {
            GameObject playerNameObj = GameObject.Find("PlayerNameRoot");
            if (playerNameObj != null)
            {
                PlayerNameUI ui2 = playerNameObj.GetComponent<PlayerNameUI>();
                ui2.PrintPartyChat(nickName, msg, (int)res.emoticon );
            }
        }

        return 1;
    }

    /// <summary>
    /// Updates the room id and sets the host flag only on the entry whose account id matches,
    /// clearing it on all others; if no entry matches, no player is host afterwards.
    /// </summary>
    public int PvPChangeHostHandler(object data)
    {
        Packet.PvPChangeHost res = (Packet.PvPChangeHost)serializer.Deserialize((Stream)data, null, typeof(Packet.PvPChangeHost));
        SDebug.Log("[PvPChangeHost] - roomid : " + res.roomid + ", hostAccountID : " + res.acctid);

        // Host 변경
        PlayerDataManager.SetRoomID((int)res.roomid);
        List<PlayerDataManager.GamePlayerInfo> gamePlayerInfoList = PlayerDataManager.GetGamePlayerInfoList();
        for (int i = 0; i < gamePlayerInfoList.Count; i++)
        {
            if (gamePlayerInfoList[i].m_AccountId == (int)res.acctid)
            {
                gamePlayerInfoList[i].m_bHost = true;
            }
            else
            {
                gamePlayerInfoList[i].m_bHost = false;
            }
        }

        return 1;
    }


	public int NoticeMatchingHandler(object data)
	{
		Packet.NoticeMatchingBc res = (Packet.NoticeMatchingBc)serializer.Deserialize((Stream)data, null, typeof(Packet.NoticeMatchingBc));
		SDebug.Log("[NoticeMatchingBc] ");
		
		// onoff 1 turns the wait-room matching state on and 2 turns it off; any other value leaves
		// it unchanged.
		if(res.onoff == 1)
		{
			WaitRoom_PartyUI.SetMatching( true );
		}
		else if(res.onoff == 2)
		{
			WaitRoom_PartyUI.SetMatching( false );
		}
		
		return 1;
	}


	/// <summary>
	/// Guild battle join answer: each listed player's decoded nickname is marked ready in
	/// GvGManager, and a null list is only logged.
	/// </summary>
	public int GvGJoinHandler(object data)
	{
		UIHelper.TcpConnecting(false);
		
		Packet.GvGJoinAns res = (Packet.GvGJoinAns)serializer.Deserialize((Stream)data, null, typeof(Packet.GvGJoinAns));
		SDebug.Log("[GvGJoinAns] ");
		
		if(res.players != null)
		{
			for(int i = 0; i < res.players.Count; i ++)
			{
				Packet.RoomPlayerData player = res.players[i];
				
				string nickName = System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( player.name ) );
				GvGManager.SetReady(nickName);
				SDebug.Log("[GvGJoinAns] User  :" + nickName);
			}
		}
		else 
		{
			SDebug.Log("[GvGJoinAns] : players data null");
		}
		
		return 1;
	}

	/// <summary>
	/// Marks one newly joined guild battle player as ready, using the nickname decoded from Base64.
	/// </summary>
	public int GvGJoinBcHandler(object data)
	{
		Packet.GvGJoinBc res = (Packet.GvGJoinBc)serializer.Deserialize((Stream)data, null, typeof(Packet.GvGJoinBc));
		SDebug.Log("[GvGJoinBc] ");
		
		string nickName = System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( res.name ) );
		GvGManager.SetReady(nickName);
		SDebug.Log("[GvGJoinBc] User  :" + nickName);
		
		return 1;
	}

	/// <summary>
	/// Only deserializes and logs; no state changes.
	/// </summary>
	public int GvGEndHandler(object data)
	{
		Packet.GvGEndAns res = (Packet.GvGEndAns)serializer.Deserialize((Stream)data, null, typeof(Packet.GvGEndAns));
		SDebug.Log("[GvGJoinAns] ");
		
		return 1;
	}

	/// <summary>
	/// Stores the winning guild id and both scores in GvGManager, then follows the same result
	/// sequence as the PvP end handlers: stop waiting, set state 5, switch to the Result step.
	/// </summary>
	public int GvGEndBcHandler(object data)
	{
		Packet.GvGEndBc res = (Packet.GvGEndBc)serializer.Deserialize((Stream)data, null, typeof(Packet.GvGEndBc));
		SDebug.Log("[GvGJoinBc] : winguildid : " + res.winguildid + ", winscore : " + res.winnerscore + ", losescore : " + res.loserscore);

		GvGManager.SetWinnerGuildId((int)res.winguildid);
		GvGManager.SetWinnerScore((int)res.winnerscore);
		GvGManager.SetLoserScore((int)res.loserscore);
		
		// 결과창 이동//
		PvPSceneManager.SetWaitForResult(false);
		PlayerDataManager.SetUsrState(5);
		
		PvPSceneManager.ChangeProcess(PvPSceneManager.eProcess.Result);
		
		return 1;
	}


}

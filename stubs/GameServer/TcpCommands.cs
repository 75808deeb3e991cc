// Stands in for the game server's socket logic: the party rooms (create, join, matching, start,
// loading, end, relay of the players' messages to the others of the room), the PvP and GvG rooms,
// the towns (players, moves, chat) and the chat server (channels, whispers, invitations, notices,
// guild chat, groups). An answer comes back under the command of its request; what the others of a
// room, town or group must see goes to them as the Packet.CMD broadcast TcpDispatcher routes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Packet;

namespace GameServer
{
	/// <summary>
	/// A party or PvP room (a GvG battle is a PvP room of the id the guilds were given).
	/// </summary>
	public class TcpRoom
	{
		public uint Id;
		public bool PvP;
		public string Name = string.Empty;
		public string Password = string.Empty;
		public uint StageId;
		public uint GameType;
		public uint ClearType;
		public bool Matching;
		public bool Started;
		public readonly List<TcpSession> Members = new List<TcpSession>();
		// Sub heroes a host added (C_AI_ADD_ROOM): owner's account and the hero's job.
		public readonly List<RoomPlayerData> Ais = new List<RoomPlayerData>();
		public readonly HashSet<uint> Loaded = new HashSet<uint>();
		// Members that asked to start a PvP game (C_PVP_GAME_START).
		public readonly HashSet<uint> StartAsked = new HashSet<uint>();

		public TcpSession Host
		{
			get { return Members.Count > 0 ? Members[0] : null; }
		}
	}

	/// <summary>
	/// A chat group of the chat server.
	/// </summary>
	public class ChatGroup
	{
		public uint Id;
		public string Name = string.Empty;
		public uint HostId;
		public readonly List<uint> Members = new List<uint>();
	}

	public class TcpCommands
	{
		// Party rooms hold the player and two more (GameEndReq.playerno: 1 or 3).
		const int PartySize = 3;
		// Towns 1..TownCount (channels of the town server).
		const uint TownCount = 5;
		// The chat server's and town server's answer for success (TcpChatNetworkHandler.RESULT_SUCCESS).
		const uint ChatSuccess = 200;
		// The team battle's entry type the team PvP screen creates its room with (PvpTeamUI).
		const uint TeamEntryType = 5;

		readonly List<TcpSession> m_Sessions = new List<TcpSession>();
		readonly List<TcpRoom> m_Rooms = new List<TcpRoom>();
		readonly List<TcpSession> m_PrivateMatching = new List<TcpSession>();
		readonly List<ChatGroup> m_Groups = new List<ChatGroup>();
		readonly Stopwatch m_Clock = Stopwatch.StartNew();
		uint m_NextRoomId = 1;
		uint m_NextGroupId = 1;

		/// <summary>
		/// The party server's commands (the one TcpGameServer of the process), for the HTTP
		/// server's party room list (WaitRoomList 324).
		/// </summary>
		public static TcpCommands Current { get; private set; }

		public TcpCommands()
		{
			Current = this;
		}

		/// <summary>
		/// The party rooms another player can join: not PvP, not started, not full (as the TCP
		/// C_WAITROOM_LIST answers). Called under Program.Sync.
		/// </summary>
		public List<TcpRoom> OpenPartyRooms()
		{
			return m_Rooms.FindAll(room => !room.PvP && !room.Started && room.Members.Count < PartySize);
		}

		public void Handle(TcpSession session, int cmd, byte[] body)
		{
			if (!m_Sessions.Contains(session))
				m_Sessions.Add(session);

			CMD command = (CMD)cmd;
			if (cmd >= (int)CMD.C_GAME_RELAY_ARROW_SHOWER && cmd <= (int)CMD.C_GAME_RELAY_FLUSH)
			{
				Relay(session, cmd, body);
				return;
			}

			switch (command)
			{
				// ---- game (party) server ----
				case CMD.C_HEART_BEAT:
				{
					Request<HeartBeatReq>(session, command, body);
					session.Send(command, new HeartBeatAns());
					break;
				}
				case CMD.C_PACKETDATACHECK:
				{
					PacketDataCheck check = Request<PacketDataCheck>(session, command, body);
					Program.Log("TCP data check " + check.type + ": " + check.data);
					break;
				}
				case CMD.C_CONNECT_GAMESERVER:
				{
					ConnectGameServerReq req = Request<ConnectGameServerReq>(session, command, body);
					SetWho(session, req.acctid, req.name, req.job, req.level, req.plvl, req.headcd, req.facecd, req.picsflag, req.picspath);
					SetGuild(session, req.guildid, req.guildname, req.guildmark1, req.guildmark2);
					session.Send(command, new ConnectGameServerAns());
					break;
				}
				case CMD.C_CREATE_ROOM:
				{
					CreateRoomReq req = Request<CreateRoomReq>(session, command, body);
					TcpRoom room = NewRoom(session, false, req.gametype);
					room.StageId = req.stageid;
					room.Name = req.roomname ?? string.Empty;
					room.Password = req.password ?? string.Empty;
					room.ClearType = req.cleartype;

					CreateRoomAns ans = new CreateRoomAns();
					ans.roomid = room.Id;
					ans.roomname = room.Name;
					ans.stageid = room.StageId;
					ans.gametype = room.GameType;
					session.Send(command, ans);
					break;
				}
				case CMD.C_JOIN_ROOM:
				{
					JoinRoom(session, Request<JoinRoomReq>(session, command, body));
					break;
				}
				case CMD.C_EXIT_ROOM:
				{
					Request<ExitRoomReq>(session, command, body);
					session.Send(command, new ExitRoomAns());
					LeaveRoom(session);
					break;
				}
				case CMD.C_MATCHING_START:
				case CMD.C_MATCHING_STOP:
				{
					bool start = command == CMD.C_MATCHING_START;
					if (start)
					{
						Request<MatchingStartReq>(session, command, body);
						session.Send(command, new MatchingStartAns());
					}
					else
					{
						Request<MatchingStopReq>(session, command, body);
						session.Send(command, new MatchingStopAns());
					}
					SetMatching(session.Room, start);
					break;
				}
				case CMD.C_CHAT_ROOM:
				{
					ChatRoomReq req = Request<ChatRoomReq>(session, command, body);
					ChatRoomBc bc = new ChatRoomBc();
					bc.nickname = session.Name;
					bc.message = req.message;
					bc.emoticon = req.emoticon;
					ToRoom(session.Room, null, CMD.S_CHAT_ROOM_BC, bc);
					break;
				}
				case CMD.C_AI_ADD_ROOM:
				{
					AiAddRoomReq req = Request<AiAddRoomReq>(session, command, body);
					session.Send(command, new AiAddRoomAns());
					if (session.Room != null)
					{
						RoomPlayerData ai = PlayerData(session, false);
						ai.job = req.job;
						ai.level = req.level;
						ai.plvl = req.plvl;
						ai.ready = 1;
						ai.ai = 1;
						session.Room.Ais.Add(ai);

						JoinRoomBc bc = JoinBc(session);
						bc.job = req.job;
						bc.level = req.level;
						bc.plvl = req.plvl;
						bc.ai = 1;
						ToRoom(session.Room, null, CMD.S_JOIN_ROOM_BC, bc);
					}
					break;
				}
				case CMD.C_AI_DEL_ROOM:
				{
					AiDeleteRoomReq req = Request<AiDeleteRoomReq>(session, command, body);
					if (session.Room != null)
					{
						session.Room.Ais.RemoveAll(ai => ai.id == session.AcctId && ai.job == req.job);
						AiDeleteRoomBc bc = new AiDeleteRoomBc();
						bc.acctid = session.AcctId;
						bc.job = req.job;
						ToRoom(session.Room, null, CMD.S_AI_DELETE_ROOM_BC, bc);
					}
					break;
				}
				case CMD.C_CHANGE_STAGE:
				{
					ChangeStageReq req = Request<ChangeStageReq>(session, command, body);
					if (session.Room != null)
					{
						session.Room.StageId = req.stageid;
						ChangeStageBc bc = new ChangeStageBc();
						bc.stageid = req.stageid;
						ToRoom(session.Room, session, CMD.S_CHANGE_STAGE_BC, bc);
					}
					break;
				}
				case CMD.C_CHANGE_STAGECLEAR:
				{
					ChangeStageClearReq req = Request<ChangeStageClearReq>(session, command, body);
					if (session.Room != null)
					{
						session.Room.ClearType = req.type;
						ChangeStageClearBc bc = new ChangeStageClearBc();
						bc.type = req.type;
						ToRoom(session.Room, session, CMD.S_CHANGE_STAGECLEAR_BC, bc);
					}
					break;
				}
				case CMD.C_GAME_START:
				{
					GameStartReq req = Request<GameStartReq>(session, command, body);
					TcpRoom room = session.Room;
					if (room == null)
						break;
					room.StageId = req.stageid;
					StartGame(room, req.gametype);

					GameStartBc bc = new GameStartBc();
					bc.gametype = room.GameType;
					bc.stageid = room.StageId;
					bc.cleartype = room.ClearType;
					bc.superpeerid = room.Host.AcctId;
					foreach (TcpSession member in room.Members)
					{
						bc.players.Add(StartData(member, member == room.Host));
					}
					ToRoom(room, null, CMD.S_GAME_START_BC, bc);
					break;
				}
				case CMD.C_GAME_LOADED:
				{
					GameLoadedReq req = Request<GameLoadedReq>(session, command, body);
					TcpRoom room = session.Room;
					if (room == null)
						break;
					room.Loaded.Add(session.AcctId);

					Account account = Program.Store.FindById((int)session.AcctId);
					GameLoadedBc bc = new GameLoadedBc();
					bc.acctid = session.AcctId;
					// 1 once every member has loaded: the game starts for all.
					bc.result = AllIn(room, room.Loaded) ? 1u : 0u;
					bc.bufflist.AddRange(req.bufflist);
					bc.buffcnt = (uint)req.bufflist.Count;
					bc.coin = account != null ? (uint)account.Gold : 0;
					bc.ruby = account != null ? (uint)account.Ruby : 0;
					ToRoom(room, null, CMD.S_GAME_LOADED_BC, bc);
					break;
				}
				case CMD.C_GAME_END:
				{
					// Only the super peer sends it (GameSceneManager.StageClear, GameScene.AllDestroyGame):
					// its result (1 cleared, 0 all fallen) ends the game for the whole room.
					GameEndReq req = Request<GameEndReq>(session, command, body);
					TcpRoom room = session.Room;
					if (room == null || !room.Started)
						break;
					room.Started = false;
					GameEndBc bc = new GameEndBc();
					bc.result = req.result;
					ToRoom(room, null, CMD.S_GAME_END_BC, bc);
					break;
				}
				case CMD.C_REVIVE:
				{
					ReviveReq req = Request<ReviveReq>(session, command, body);
					session.Send(command, new ReviveAns());
					Account account = Program.Store.FindById((int)session.AcctId);
					ReviveBc bc = new ReviveBc();
					bc.playernm = session.Name;
					bc.revivednm = req.revivednm;
					bc.rubyamt = account != null ? (uint)account.Ruby : 0;
					ToRoom(session.Room, null, CMD.S_REVIVE_BC, bc);
					break;
				}
				case CMD.C_CHANGE_USR_STATE:
				{
					ChangeUsrStateReq req = Request<ChangeUsrStateReq>(session, command, body);
					ChangeUsrStateBc bc = new ChangeUsrStateBc();
					bc.acctid = session.AcctId;
					bc.state = req.state;
					ToRoom(session.Room, null, CMD.S_CHANGE_USR_STATE_BC, bc);
					break;
				}
				case CMD.C_BUY_BLESSING_BUFF:
				{
					// Nothing is charged: the answer carries the account's total of the money type.
					BuyBlessingBuffReq req = Request<BuyBlessingBuffReq>(session, command, body);
					Account account = Program.Store.FindById((int)session.AcctId);
					BuyBlessingBuffAns ans = new BuyBlessingBuffAns();
					ans.moneytype = req.moneytype;
					ans.buffstep = req.buffstep;
					if (account != null)
						ans.goldamt = (uint)(req.moneytype == (uint)eMoneyType.Ruby ? account.Ruby : account.Gold);
					session.Send(command, ans);

					BuyBlessingBuffBc bc = new BuyBlessingBuffBc();
					bc.acctid = session.AcctId;
					bc.buffstep = req.buffstep;
					ToRoom(session.Room, session, CMD.S_BUY_BLESSING_BUFF_BC, bc);
					break;
				}
				case CMD.C_PLAYER_LVUP:
				{
					session.Level = Request<PlayerLevelUp>(session, command, body).level;
					break;
				}
				case CMD.C_ALL_HERO_DOWN:
				{
					AllHeroDownBc bc = new AllHeroDownBc();
					bc.result = Request<AllHeroDownReq>(session, command, body).result;
					ToRoom(session.Room, null, CMD.S_ALL_HERO_DOWN_BC, bc);
					break;
				}
				case CMD.C_REGAME_START:
				{
					Request<ReGameStartReq>(session, command, body);
					// Asked by a member still waiting when another's loaded message came first: it
					// is told again who has loaded.
					TcpRoom room = session.Room;
					if (room == null)
						break;
					foreach (uint loaded in room.Loaded)
					{
						GameLoadedBc bc = new GameLoadedBc();
						bc.acctid = loaded;
						bc.result = AllIn(room, room.Loaded) ? 1u : 0u;
						session.Send(CMD.S_GAME_LOADED_BC, bc);
					}
					break;
				}
				case CMD.C_RESERVE_EXIT_ROOM:
				{
					ReservedExitRoomBc bc = new ReservedExitRoomBc();
					bc.acctid = session.AcctId;
					bc.flag = Request<ReservedExitRoomReq>(session, command, body).flag;
					ToRoom(session.Room, null, CMD.S_RESERVE_EXIT_ROOM_BC, bc);
					break;
				}
				case CMD.C_WAITROOM_LIST:
				{
					Request<WaitRoomListReq>(session, command, body);
					WaitRoomListAns ans = new WaitRoomListAns();
					foreach (TcpRoom room in OpenPartyRooms())
					{
						RoomData data = new RoomData();
						data.roomid = room.Id;
						data.roomname = room.Name;
						data.stageid = room.StageId;
						data.gametype = room.GameType;
						ans.rooms.Add(data);
					}
					session.Send(command, ans);
					break;
				}
				case CMD.C_CHANGE_ROOM_NAME:
				{
					ChangeRoomNameReq req = Request<ChangeRoomNameReq>(session, command, body);
					session.Send(command, new ChangeRoomNameAns());
					if (session.Room != null)
					{
						session.Room.Name = req.roomname ?? string.Empty;
						ChangeRoomNameBc bc = new ChangeRoomNameBc();
						bc.roomname = session.Room.Name;
						ToRoom(session.Room, session, CMD.S_CHANGE_ROOM_NAME_BC, bc);
					}
					break;
				}
				case CMD.C_PVE_GAME_READY:
				{
					PVEGameReadyReq req = Request<PVEGameReadyReq>(session, command, body);
					PVEGameReadyAns ans = new PVEGameReadyAns();
					ans.state = req.state;
					session.Send(command, ans);

					PVEGameReadyBc bc = new PVEGameReadyBc();
					bc.acctid = session.AcctId;
					bc.state = req.state;
					ToRoom(session.Room, session, CMD.S_PVE_GAME_READY_BC, bc);
					break;
				}
				case CMD.C_DEPORT_ROOM:
				{
					DeportRoomReq req = Request<DeportRoomReq>(session, command, body);
					session.Send(command, new DeportRoomAns());
					TcpRoom room = session.Room;
					TcpSession deported = room != null ? room.Members.Find(m => m.AcctId == req.acctid) : null;
					if (deported == null || deported == session)
						break;
					DeportRoomBc bc = new DeportRoomBc();
					bc.acctid = deported.AcctId;
					ToRoom(room, deported, CMD.S_DEPORT_ROOM_BC, bc);
					deported.Send(CMD.S_DEPORT_ROOM_INF, new DeportRoomInf());
					room.Members.Remove(deported);
					deported.Room = null;
					break;
				}
				case CMD.C_CHANGE_CHARACTER:
				{
					ChangeCharacterReq req = Request<ChangeCharacterReq>(session, command, body);
					session.Job = req.curjob;
					session.Level = req.level;
					session.HeadCode = req.headcd;
					session.FaceCode = req.facecd;
					session.Send(command, new ChangeCharacterAns());

					ChangeCharacterBc bc = new ChangeCharacterBc();
					bc.acctid = session.AcctId;
					bc.curjob = req.curjob;
					bc.player = PlayerData(session, session.Room != null && session.Room.Host == session);
					ToRoom(session.Room, session, CMD.S_CHANGE_CHARACTER_BC, bc);
					break;
				}

				// ---- PvP and GvG server ----
				case CMD.C_PVP_CONNECT_SERVER:
				{
					ConnectPvPServerReq req = Request<ConnectPvPServerReq>(session, command, body);
					SetWho(session, req.acctid, req.name, req.job, req.level, session.PvpLevel, req.headcd, req.facecd, req.picsflag, req.picspath);
					SetGuild(session, req.guildid, req.guildname, req.guildmark1, req.guildmark2);
					session.VictoryMessage = req.victorymsg ?? string.Empty;
					session.Send(command, new ConnectGameServerAns());
					break;
				}
				case CMD.C_PVP_CREATE_ROOM:
				{
					// PvpTeamUI asks with the team battle's entry type (5, as PvPBuyTicket's); the
					// room is a team battle room (TcpPvPNetworkHandler.PvPCreateRoomHandler opens
					// the team wait room for GameModeT.PVP_TEAM).
					PvPCreateRoomReq req = Request<PvPCreateRoomReq>(session, command, body);
					TcpRoom room = NewRoom(session, true, req.gametype == TeamEntryType ? (uint)EnumDefine.GameModeT.PVP_TEAM : req.gametype);
					PvPCreateRoomAns ans = new PvPCreateRoomAns();
					ans.roomid = room.Id;
					ans.gametype = room.GameType;
					session.Send(command, ans);
					break;
				}
				case CMD.C_PVP_JOIN_ROOM:
				{
					PvPJoinRoomReq req = Request<PvPJoinRoomReq>(session, command, body);
					TcpRoom room = m_Rooms.Find(r => r.PvP && r.Id == req.roomid && !r.Started);
					PvPJoinRoomAns ans = new PvPJoinRoomAns();
					ans.roomid = req.roomid;
					ans.gametype = req.gametype;
					if (room == null)
					{
						ans.result = (uint)Error.E_UNKNOWN_INVITE;
						session.Send(command, ans);
						break;
					}
					Enter(session, room);
					foreach (TcpSession member in room.Members)
					{
						ans.players.Add(PlayerData(member, member == room.Host));
					}
					session.Send(command, ans);

					PvPJoinRoomBc bc = new PvPJoinRoomBc();
					bc.acctid = session.AcctId;
					bc.job = session.Job;
					bc.level = session.Level;
					bc.plvl = session.PvpLevel;
					bc.name = session.Name;
					bc.picspath = session.PicsPath;
					bc.pf = session.PicsFlag;
					bc.guildname = session.GuildName;
					bc.guildmark1 = session.GuildMark1;
					bc.guildmark2 = session.GuildMark2;
					ToRoom(room, session, CMD.S_PVP_JOIN_ROOM_BC, bc);
					break;
				}
				case CMD.C_PVP_PRIVATE_MATCHING:
				{
					// The request comes back as the answer; two players waiting are put together.
					PvPPrivateMatchingReq req = Request<PvPPrivateMatchingReq>(session, command, body);
					session.Send(command, req);
					m_PrivateMatching.Remove(session);
					TcpSession rival = m_PrivateMatching.Find(s => s != session);
					if (rival == null)
					{
						m_PrivateMatching.Add(session);
						break;
					}
					m_PrivateMatching.Remove(rival);
					TcpRoom room = NewRoom(rival, true, req.gametype);
					Enter(session, room);
					rival.Send(CMD.S_PVP_PRIVATE_PLAYER_DATA_BC, PrivatePlayerData(session));
					session.Send(CMD.S_PVP_PRIVATE_PLAYER_DATA_BC, PrivatePlayerData(rival));
					break;
				}
				case CMD.C_PVP_PRIVATE_MATCHING_STOP:
				{
					Request<PvPPrivateMatchingStopReq>(session, command, body);
					m_PrivateMatching.Remove(session);
					session.Send(command, new PvPPrivateMatchingStopAns());
					break;
				}
				case CMD.C_PVP_TEAM_MATCHING:
				case CMD.C_PVP_TEAM_MATCHING_STOP:
				{
					// The matching request comes back as the answer, as for 1:1 matching.
					bool start = command == CMD.C_PVP_TEAM_MATCHING;
					if (start)
					{
						session.Send(command, Request<PvPTeamMatchingReq>(session, command, body));
					}
					else
					{
						Request<PvPTeamMatchingStopReq>(session, command, body);
						session.Send(command, new PvPTeamMatchingStopAns());
					}
					SetMatching(session.Room, start);
					break;
				}
				case CMD.C_PVP_GAME_START:
				{
					// Both players of a 1:1 match ask once their count-down is over; the game
					// starts when every member of the room has asked, each paying a 1:1 ticket.
					PvPGameStartReq req = Request<PvPGameStartReq>(session, command, body);
					TcpRoom room = session.Room;
					if (room == null || room.Started)
						break;
					room.StartAsked.Add(session.AcctId);
					if (!AllIn(room, room.StartAsked))
						break;
					room.StartAsked.Clear();
					StartGame(room, req.gametype);

					PvPGameStartBc bc = new PvPGameStartBc();
					bc.gametype = room.GameType;
					bc.mapid = 1;
					bc.cleartype = room.ClearType;
					bc.superpeerid = room.Host.AcctId;
					for (int i = 0; i < room.Members.Count; ++i)
					{
						PvPPlayerData player = PvPData(room.Members[i], room, i);
						if (room.GameType == (uint)EnumDefine.GameModeT.PVP_PRIVATE)
						{
							PvpRecord record = Program.Pvp.Get((int)player.id);
							Program.Pvp.UseTicket(record);
							player.amt = (uint)record.Tickets;
							player.tm = (uint)Program.Pvp.SecondsToNextTicket(record);
						}
						bc.players.Add(player);
					}
					ToRoom(room, null, CMD.S_PVP_GAME_START_BC, bc);
					break;
				}
				case CMD.C_PVP_GAME_LOADED:
				{
					Request<PvPGameLoadedReq>(session, command, body);
					TcpRoom room = session.Room;
					if (room == null)
						break;
					room.Loaded.Add(session.AcctId);
					PvPGameLoadedBc bc = new PvPGameLoadedBc();
					bc.acctid = session.AcctId;
					bc.result = AllIn(room, room.Loaded) ? 1u : 0u;
					ToRoom(room, null, CMD.S_PVP_GAME_LOADED_BC, bc);
					break;
				}
				case CMD.C_PVP_GAME_END:
				{
					PvPGameEndReq req = Request<PvPGameEndReq>(session, command, body);
					if (session.Room != null)
						session.Room.Started = false;
					PvPGameEndBc bc = new PvPGameEndBc();
					bc.acctid = req.acctid != 0 ? req.acctid : session.AcctId;
					bc.result = req.result;
					ToRoom(session.Room, null, CMD.S_PVP_GAME_END_BC, bc);
					break;
				}
				case CMD.C_PVP_TEAM_GAME_END:
				{
					// acctptlist holds account and points, pair after pair.
					PvPTeamGameEndReq req = Request<PvPTeamGameEndReq>(session, command, body);
					if (session.Room != null)
						session.Room.Started = false;
					PvPTeamGameEndBc bc = new PvPTeamGameEndBc();
					List<uint> list = req.acctptlist ?? new List<uint>();
					for (int i = 0; i + 1 < list.Count; i += 2)
					{
						PvPTeamScore score = new PvPTeamScore();
						score.acctid = list[i];
						score.score = list[i + 1];
						bc.players.Add(score);
					}
					ToRoom(session.Room, null, CMD.S_PVP_TEAM_GAME_END_BC, bc);
					break;
				}
				case CMD.C_PVP_CHAT_ROOM:
				{
					PvPChatRoomReq req = Request<PvPChatRoomReq>(session, command, body);
					PvPChatRoomBc bc = new PvPChatRoomBc();
					bc.nickname = session.Name;
					bc.message = req.message;
					bc.emoticon = req.emoticon;
					ToRoom(session.Room, null, CMD.S_PVP_CHAT_ROOM_BC, bc);
					break;
				}
				case CMD.C_PVP_REVIVE:
				{
					Request<PvPReviveReq>(session, command, body);
					Account account = Program.Store.FindById((int)session.AcctId);
					PvPReviveAns ans = new PvPReviveAns();
					ans.rubyamt = account != null ? (uint)account.Ruby : 0;
					session.Send(command, ans);
					break;
				}
				case CMD.C_PVP_EXIT_ROOM:
				{
					Request<PvPExitRoomReq>(session, command, body);
					session.Send(command, new PvPExitRoomAns());
					LeaveRoom(session);
					break;
				}
				case CMD.C_GUILD_GAME_GV_JOIN:
				{
					// Both guilds' players come with the room id the GvG match gave them.
					GvGJoinReq req = Request<GvGJoinReq>(session, command, body);
					TcpRoom room = m_Rooms.Find(r => r.PvP && r.Id == req.roomid);
					if (room == null)
					{
						room = NewRoom(session, true, (uint)EnumDefine.GameModeT.GVG);
						room.Id = req.roomid;
					}
					else
					{
						Enter(session, room);
					}
					GvGJoinAns ans = new GvGJoinAns();
					foreach (TcpSession member in room.Members)
					{
						ans.players.Add(PlayerData(member, member == room.Host));
					}
					session.Send(command, ans);

					GvGJoinBc bc = new GvGJoinBc();
					bc.name = session.Name;
					ToRoom(room, session, CMD.S_GUILD_GAME_GV_JOIN_BC, bc);
					break;
				}
				case CMD.C_GUILD_GAME_GV_END:
				{
					GvGEndReq req = Request<GvGEndReq>(session, command, body);
					session.Send(command, new GvGEndAns());
					GvGEndBc bc = new GvGEndBc();
					bc.winguildid = req.winteamid;
					bc.winnerscore = req.curhp;
					bc.loserscore = req.totalhp > req.curhp ? req.totalhp - req.curhp : 0;
					ToRoom(session.Room, session, CMD.S_GUILD_GAME_GV_END_BC, bc);
					break;
				}

				// ---- town server ----
				case CMD.C_TOWN_LOGIN:
				{
					ConnectTownServerReq req = Request<ConnectTownServerReq>(session, command, body);
					SetWho(session, req.acctid, req.name, req.job, req.level, session.PvpLevel, req.headcd, req.facecd, session.PicsFlag, session.PicsPath);
					SetGuild(session, req.guildid, req.guildname, req.guildmark1, req.guildmark2);
					session.Country = req.country;
					ConnectTownServerAns ans = new ConnectTownServerAns();
					ans.result = ChatSuccess;
					session.Send(command, ans);
					break;
				}
				case CMD.C_TOWN_ENTER_REQ:
				{
					EnterTown(session, Request<EnterTownReq>(session, command, body).townid);
					EnterTownAns ans = new EnterTownAns();
					ans.townid = session.Town;
					ans.pos = session.Position;
					session.Send(command, ans);

					MoveChunkBc others = new MoveChunkBc();
					foreach (TcpSession other in InTown(session.Town, session))
					{
						others.idle.Add(Idle(other));
					}
					if (others.idle.Count > 0)
						session.Send(CMD.S_TOWN_MOVE_CHUNK_BC, others);

					MoveChunkBc arrival = new MoveChunkBc();
					arrival.idle.Add(Idle(session));
					ToTown(session.Town, session, CMD.S_TOWN_MOVE_CHUNK_BC, arrival);
					break;
				}
				case CMD.C_TOWN_EXIT_REQ:
				{
					ExitTownAns ans = new ExitTownAns();
					ans.state = Request<ExitTownReq>(session, command, body).state;
					session.Send(command, ans);
					ExitTown(session);
					break;
				}
				case CMD.C_TOWN_LIST_REQ:
				{
					TownListAns ans = new TownListAns();
					for (uint town = 1; town <= TownCount; ++town)
					{
						TownInfo info = new TownInfo();
						info.townid = town;
						ans.townlists.Add(info);
					}
					session.Send(command, ans);
					break;
				}
				case CMD.C_TOWN_CHANGE_REQ:
				{
					uint town = Request<ChangeTownReq>(session, command, body).townid;
					ExitTown(session);
					ChangeTownAns ans = new ChangeTownAns();
					ans.townid = town >= 1 && town <= TownCount ? town : 1;
					session.Send(command, ans);
					break;
				}
				case CMD.C_TOWN_COUNTRY_CHANGE_REQ:
				{
					session.Country = Request<ChangeCountryInTownReq>(session, command, body).country;
					ExitTown(session);
					ChangeCountryInTownAns ans = new ChangeCountryInTownAns();
					ans.result = ChatSuccess;
					ans.country = session.Country;
					ans.townid = 1;
					session.Send(command, ans);
					break;
				}
				case CMD.C_TOWN_PLAYER_DETAIL:
				{
					PlayerDetailReq req = Request<PlayerDetailReq>(session, command, body);
					PlayerDetailAns ans = new PlayerDetailAns();
					foreach (uint id in req.acctids ?? new List<uint>())
					{
						TcpSession other = m_Sessions.Find(s => s.AcctId == id && s.Town != 0);
						if (other != null)
							ans.ans.Add(Detail(other));
					}
					session.Send(command, ans);
					break;
				}
				case CMD.C_TOWN_TIME_SYNC:
				{
					TimeSyncAns ans = new TimeSyncAns();
					ans.ltime = Request<TimeSyncReq>(session, command, body).ltime;
					ans.gtime = m_Clock.ElapsedMilliseconds;
					session.Send(command, ans);
					break;
				}
				case CMD.C_TOWN_MOVETO:
				{
					MoveToReq req = Request<MoveToReq>(session, command, body);
					session.Position = req.pos;
					MoveUnit unit = new MoveUnit();
					unit.acctid = session.AcctId;
					unit.pos = req.pos;
					unit.dir = req.dir;
					MoveChunkBc bc = new MoveChunkBc();
					bc.move.Add(unit);
					ToTown(session.Town, session, CMD.S_TOWN_MOVE_CHUNK_BC, bc);
					break;
				}
				case CMD.C_TOWN_IDLE:
				{
					IdleReq req = Request<IdleReq>(session, command, body);
					session.Position = req.pos;
					session.Direction = req.dir;
					MoveChunkBc bc = new MoveChunkBc();
					bc.idle.Add(Idle(session));
					ToTown(session.Town, session, CMD.S_TOWN_MOVE_CHUNK_BC, bc);
					break;
				}
				case CMD.C_TOWN_PLAYER_SOCIAL_ACTION:
				{
					SocialActionReq req = Request<SocialActionReq>(session, command, body);
					session.Position = req.pos;
					session.Direction = req.dir;
					StateUnit unit = new StateUnit();
					unit.acctid = session.AcctId;
					unit.pos = req.pos;
					unit.dir = req.dir;
					unit.state = (int)req.action;
					MoveChunkBc bc = new MoveChunkBc();
					bc.state.Add(unit);
					ToTown(session.Town, session, CMD.S_TOWN_MOVE_CHUNK_BC, bc);
					break;
				}
				case CMD.C_TOWN_CHAT_REQ:
				{
					TownChatReq req = Request<TownChatReq>(session, command, body);
					TownChatBc bc = new TownChatBc();
					bc.acctid = session.AcctId;
					bc.nickname = req.nickname;
					bc.message = req.message;
					bc.emoticon = req.emoticon;
					ToTown(session.Town, null, CMD.S_TOWN_CHAT_BC, bc);
					break;
				}

				// ---- chat server (the notices also come on the town socket) ----
				case CMD.C_MESSENGER_SERVER:
				{
					ConnectChatServerReq req = Request<ConnectChatServerReq>(session, command, body);
					SetWho(session, req.acctid, req.nickname, req.job, req.level, req.plvl, session.HeadCode, session.FaceCode, req.picsflag, req.picspath);
					SetGuild(session, req.guildid, req.guildname, req.guildmark1, req.guildmark2);
					session.Country = req.country;
					ConnectChatServerAns ans = new ConnectChatServerAns();
					ans.result = ChatSuccess;
					session.Send(command, ans);
					break;
				}
				case CMD.C_MESSENGER_HEART_BEAT:
				{
					HeartBeatChatAns ans = new HeartBeatChatAns();
					ans.acctid = Request<HeartBeatChatReq>(session, command, body).acctid;
					session.Send(command, ans);
					break;
				}
				case CMD.C_NOTICE_REQ_ALL:
				{
					ToRole(session, command, Request<NoticeAllReq>(session, command, body));
					break;
				}
				case CMD.C_NOTICE_REQ:
				{
					ToRole(session, command, Request<NoticeReq>(session, command, body));
					break;
				}
				case CMD.C_RANK_NOTICE_REQ:
				{
					ToRole(session, command, Request<NoticeRankReq>(session, command, body));
					break;
				}
				case CMD.C_CHANNEL_CHATTING_REQ:
				{
					ChannelChattingReq req = Request<ChannelChattingReq>(session, command, body);
					foreach (TcpSession other in OfRole(session.Role))
					{
						if (other.Channel == session.Channel)
							other.Send(command, req);
					}
					break;
				}
				case CMD.C_WHISPER_CHATTING_REQ:
				{
					WhisperChattingReq req = Request<WhisperChattingReq>(session, command, body);
					WhisperChattingAns ans = new WhisperChattingAns();
					ans.nickname = session.Name;
					ans.message = req.message;
					ToNamed(session, req.nickname, command, ans);
					break;
				}
				case CMD.C_CHANNEL_CHANGE_REQ:
				{
					session.Channel = Request<ChangeChannelReq>(session, command, body).channelid;
					ChangeChannelAns ans = new ChangeChannelAns();
					ans.result = ChatSuccess;
					ans.channelid = session.Channel;
					session.Send(command, ans);
					break;
				}
				case CMD.C_MESSENGER_COUNTRY_CHANGE_REQ:
				{
					session.Country = Request<ChangeCountryInChatReq>(session, command, body).country;
					ChangeCountryInChatAns ans = new ChangeCountryInChatAns();
					ans.result = ChatSuccess;
					ans.country = session.Country;
					session.Send(command, ans);
					break;
				}
				case CMD.C_MESSENGER_INVITE_CALL:
				{
					FriendInviteCallReq req = Request<FriendInviteCallReq>(session, command, body);
					ToNamed(session, req.nickname, command, req);
					break;
				}
				case CMD.C_MESSENGER_REJECT_CALL:
				{
					FriendRejectCallReq req = Request<FriendRejectCallReq>(session, command, body);
					ToNamed(session, req.rejectednickname, command, req);
					break;
				}
				case CMD.C_MESSENGER_ACCEPT_CALL:
				{
					FriendAcceptCallReq req = Request<FriendAcceptCallReq>(session, command, body);
					ToNamed(session, req.nickname, command, req);
					break;
				}
				case CMD.C_PARTY_INVITE_CALL:
				{
					GameModeInviteCallReq req = Request<GameModeInviteCallReq>(session, command, body);
					ToNamed(session, req.invitednickname, command, req);
					break;
				}
				case CMD.C_PARTY_REJECT_CALL:
				case CMD.C_PARTY_INVITE_CANCEL_CALL:
				{
					// Goes to the other side of the invitation, whichever of the two names it is.
					GameModeRejectCallReq req = Request<GameModeRejectCallReq>(session, command, body);
					ToNamed(session, req.invitingnickname, command, req);
					ToNamed(session, req.nickname, command, req);
					break;
				}
				case CMD.C_GUILD_CREATE_NOTICE_REQ:
				{
					CreateGuildNoticeReq req = Request<CreateGuildNoticeReq>(session, command, body);
					SetGuild(session, req.guildid, req.guildname, req.guildmark1, req.guildmark2);
					ToGuild(session, req.guildid, command, req);
					break;
				}
				case CMD.C_GUILD_DISBAND_NOTICE_REQ:
				{
					DisbandGuildNoticeReq req = Request<DisbandGuildNoticeReq>(session, command, body);
					ToGuild(session, req.guildid, command, req);
					foreach (TcpSession member in InGuild(req.guildid))
						SetGuild(member, 0, string.Empty, 0, 0);
					break;
				}
				case CMD.C_GUILD_ACCEPT_NOTICE_REQ:
				{
					AcceptGuildNoticeReq req = Request<AcceptGuildNoticeReq>(session, command, body);
					foreach (TcpSession joined in Named(session, req.nickname))
						SetGuild(joined, req.guildid, req.guildname, 0, 0);
					ToGuild(session, req.guildid, command, req);
					break;
				}
				case CMD.C_GUILD_REJECT_NOTICE_REQ:
				{
					RejectGuildNoticeReq req = Request<RejectGuildNoticeReq>(session, command, body);
					ToNamed(session, req.nickname, command, req);
					break;
				}
				case CMD.C_GUILD_KICK_NOTICE_REQ:
				{
					KickGuildNoticeReq req = Request<KickGuildNoticeReq>(session, command, body);
					ToGuild(session, req.guildid, command, req);
					foreach (TcpSession kicked in Named(session, req.nickname))
						SetGuild(kicked, 0, string.Empty, 0, 0);
					break;
				}
				case CMD.C_GUILD_LEAVE_NOTICE_REQ:
				{
					LeaveGuildNoticeReq req = Request<LeaveGuildNoticeReq>(session, command, body);
					ToGuild(session, req.guildid, command, req);
					SetGuild(session, 0, string.Empty, 0, 0);
					break;
				}
				case CMD.C_GUILD_CHANGE_NAME_REQ:
				{
					ChangeGuildNameNoticeReq req = Request<ChangeGuildNameNoticeReq>(session, command, body);
					foreach (TcpSession member in InGuild(req.guildid))
						member.GuildName = req.guildnm ?? string.Empty;
					ToGuild(session, req.guildid, command, req);
					break;
				}
				case CMD.C_GUILD_CHANGE_MASTER_REQ:
				{
					ChangeGuildMasterNoticeReq req = Request<ChangeGuildMasterNoticeReq>(session, command, body);
					ToGuild(session, req.guildid, command, req);
					break;
				}
				case CMD.C_GUILD_CHANGE_MARK_REQ:
				{
					ChangeGuildMarkNoticeReq req = Request<ChangeGuildMarkNoticeReq>(session, command, body);
					foreach (TcpSession member in InGuild(req.guildid))
					{
						member.GuildMark1 = req.guildmark1;
						member.GuildMark2 = req.guildmark2;
					}
					ToGuild(session, req.guildid, command, req);
					break;
				}
				case CMD.C_GUILD_CHANGE_DONATION_REQ:
				{
					ChangeGuildDonationReq req = Request<ChangeGuildDonationReq>(session, command, body);
					ToGuild(session, req.guildid, command, req);
					break;
				}
				case CMD.C_GUILD_CHAT_REQ:
				{
					GuildChatReq req = Request<GuildChatReq>(session, command, body);
					foreach (TcpSession member in InGuild(req.guildid))
					{
						if (member.Role == session.Role)
							member.Send(command, req);
					}
					break;
				}
				case CMD.C_GVG_START_RELAY_REQ:
				{
					SiegeStartRelayReq req = Request<SiegeStartRelayReq>(session, command, body);
					SiegeStartRelayBc bc = new SiegeStartRelayBc();
					bc.agid = req.agid;
					bc.dgid = req.dgid;
					bc.dacctid = req.dacctid;
					foreach (TcpSession defender in OfRole(session.Role).FindAll(s => s.AcctId == req.dacctid))
						defender.Send(command, bc);
					break;
				}
				case CMD.C_GVG_END_RELAY_REQ:
				{
					SiegeEndRelayReq req = Request<SiegeEndRelayReq>(session, command, body);
					SiegeEndRelayBc bc = new SiegeEndRelayBc();
					bc.agid = req.agid;
					bc.dgid = req.dgid;
					bc.dacctid = req.dacctid;
					bc.medal = req.medal;
					foreach (TcpSession defender in OfRole(session.Role).FindAll(s => s.AcctId == req.dacctid))
						defender.Send(command, bc);
					break;
				}
				case CMD.C_GROUP_CREATE_REQ:
				{
					ChatGroup group = new ChatGroup();
					group.Id = m_NextGroupId++;
					group.Name = Request<CreateGroupReq>(session, command, body).roomname ?? string.Empty;
					group.HostId = session.AcctId;
					group.Members.Add(session.AcctId);
					m_Groups.Add(group);

					CreateGroupAns ans = new CreateGroupAns();
					ans.roomid = group.Id;
					ans.roomname = group.Name;
					session.Send(command, ans);
					break;
				}
				case CMD.C_GROUP_INVITE_REQ:
				{
					InviteGroupReq req = Request<InviteGroupReq>(session, command, body);
					ChatGroup group = m_Groups.Find(g => g.Id == req.inviteroomid);
					if (group == null)
						break;
					InviteGroupBc bc = new InviteGroupBc();
					bc.roomid = group.Id;
					bc.roomname = group.Name;
					bc.nickname = session.Name;
					bc.job = req.inviterjob;
					ToNamed(session, req.playername, CMD.S_GROUP_INVITE_BC, bc);
					break;
				}
				case CMD.C_GROUP_ACCEPT_REQ:
				{
					AcceptGroupReq req = Request<AcceptGroupReq>(session, command, body);
					ChatGroup group = m_Groups.Find(g => g.Id == req.roomid);
					if (group == null)
						break;
					if (!group.Members.Contains(session.AcctId))
						group.Members.Add(session.AcctId);
					AcceptGroupAns ans = new AcceptGroupAns();
					ans.roomid = group.Id;
					ans.roomname = group.Name;
					ans.hostid = group.HostId;
					session.Send(command, ans);
					break;
				}
				case CMD.C_GROUP_REFUSAL_REQ:
				{
					RefusalGroupReq req = Request<RefusalGroupReq>(session, command, body);
					ChatGroup group = m_Groups.Find(g => g.Id == req.roomid);
					session.Send(command, req);
					if (group != null)
						ToGroup(group, session, command, req);
					break;
				}
				case CMD.C_GROUP_LEAVE_REQ:
				{
					LeaveGroupReq req = Request<LeaveGroupReq>(session, command, body);
					ChatGroup group = m_Groups.Find(g => g.Id == req.roomid);
					if (group != null)
						group.Members.Remove(session.AcctId);
					session.Send(command, req);
					break;
				}
				case CMD.C_GROUP_DISBAND_REQ:
				{
					DisbandGroupReq req = Request<DisbandGroupReq>(session, command, body);
					ChatGroup group = m_Groups.Find(g => g.Id == req.roomid);
					if (group == null)
						break;
					ToGroup(group, null, command, req);
					m_Groups.Remove(group);
					break;
				}
				case CMD.C_GROUP_CHAT_REQ:
				{
					GroupChatReq req = Request<GroupChatReq>(session, command, body);
					ChatGroup group = m_Groups.Find(g => g.Id == req.roomid);
					if (group != null)
						ToGroup(group, null, command, req);
					break;
				}
				default:
				{
					Program.Log("TCP " + session.Role + " <- " + cmd + " from " + session.Who + " (" + body.Length + " bytes): no answer");
					break;
				}
			}
		}

		/// <summary>
		/// A connection closed: its player leaves room, town and matching.
		/// </summary>
		public void Closed(TcpSession session)
		{
			m_PrivateMatching.Remove(session);
			LeaveRoom(session);
			ExitTown(session);
			m_Sessions.Remove(session);
		}

		/// <summary>
		/// Reads the request's message and prints its line.
		/// </summary>
		static T Request<T>(TcpSession session, CMD command, byte[] body)
		{
			T message = TcpSession.Read<T>(body);
			Program.Log("TCP " + session.Role + " <- " + (int)command + " " + command + " from " + session.Who + " " + Program.Short(LitJson.JsonMapper.ToJson(message)));
			return message;
		}

		// ---- relay -------------------------------------------------------------------------------

		/// <summary>
		/// The players' own messages (moves, attacks, skills...) go on unchanged to the others of
		/// the room under the same command; the flush that ends a batch is not passed on.
		/// </summary>
		void Relay(TcpSession session, int cmd, byte[] body)
		{
			if (cmd == (int)CMD.C_GAME_RELAY_FLUSH || session.Room == null)
				return;
			int count = 0;
			foreach (TcpSession member in session.Room.Members)
			{
				if (member == session)
					continue;
				member.SendFrame(cmd, body);
				++count;
			}
			Program.Log("TCP " + session.Role + " relay " + cmd + " " + (CMD)cmd + " from " + session.Who + " to " + count + " (" + body.Length + " bytes)");
		}

		// ---- rooms -------------------------------------------------------------------------------

		TcpRoom NewRoom(TcpSession host, bool pvp, uint gameType)
		{
			LeaveRoom(host);
			TcpRoom room = new TcpRoom();
			room.Id = m_NextRoomId++;
			room.PvP = pvp;
			room.GameType = gameType;
			m_Rooms.Add(room);
			Enter(host, room);
			return room;
		}

		void Enter(TcpSession session, TcpRoom room)
		{
			if (session.Room == room)
				return;
			LeaveRoom(session);
			room.Members.Add(session);
			session.Room = room;
		}

		/// <summary>
		/// Joins the room of the id, or with id 0 a waiting room of the stage and mode (a matching
		/// one first). 358 when there is none or it is full.
		/// </summary>
		void JoinRoom(TcpSession session, JoinRoomReq req)
		{
			Predicate<TcpRoom> open = r => !r.PvP && !r.Started && r.Members.Count > 0 && r.Members.Count + r.Ais.Count < PartySize && r.Members[0] != session;
			TcpRoom room = req.roomid != 0
				? m_Rooms.Find(r => r.Id == req.roomid && open(r))
				: m_Rooms.Find(r => open(r) && r.Matching && r.GameType == req.gametype && r.StageId == req.stageid)
					?? m_Rooms.Find(r => open(r) && r.GameType == req.gametype && r.StageId == req.stageid);

			JoinRoomAns ans = new JoinRoomAns();
			if (room == null)
			{
				ans.result = (uint)Error.E_UNKNOWN_INVITE;
				ans.roomid = req.roomid;
				session.Send(CMD.C_JOIN_ROOM, ans);
				return;
			}

			Enter(session, room);
			ans.roomid = room.Id;
			ans.roomname = room.Name;
			ans.gametype = room.GameType;
			ans.stageid = room.StageId;
			ans.cleartype = room.ClearType;
			foreach (TcpSession member in room.Members)
			{
				ans.players.Add(PlayerData(member, member == room.Host));
			}
			ans.players.AddRange(room.Ais);
			session.Send(CMD.C_JOIN_ROOM, ans);
			ToRoom(room, session, CMD.S_JOIN_ROOM_BC, JoinBc(session));
		}

		/// <summary>
		/// The others of the room are told who came in: the player with its current hero.
		/// </summary>
		static JoinRoomBc JoinBc(TcpSession session)
		{
			JoinRoomBc bc = new JoinRoomBc();
			bc.acctid = session.AcctId;
			bc.job = session.Job;
			bc.level = session.Level;
			bc.plvl = session.PvpLevel;
			bc.name = session.Name;
			bc.picspath = session.PicsPath;
			bc.pf = session.PicsFlag;
			bc.guildname = session.GuildName;
			bc.guildmark1 = session.GuildMark1;
			bc.guildmark2 = session.GuildMark2;
			return bc;
		}

		/// <summary>
		/// A party or team PvP room's matching goes on or off; its members are told (1 on, 2 off).
		/// </summary>
		static void SetMatching(TcpRoom room, bool start)
		{
			if (room == null)
				return;
			room.Matching = start;
			NoticeMatchingBc notice = new NoticeMatchingBc();
			notice.onoff = start ? 1u : 2u;
			ToRoom(room, null, CMD.S_NOTICE_MATCHING_BC, notice);
		}

		void LeaveRoom(TcpSession session)
		{
			TcpRoom room = session.Room;
			if (room == null)
				return;
			session.Room = null;
			room.Members.Remove(session);
			room.Ais.RemoveAll(ai => ai.id == session.AcctId);
			room.Loaded.Remove(session.AcctId);
			if (room.Members.Count == 0)
			{
				m_Rooms.Remove(room);
				return;
			}

			uint hostId = room.Host.AcctId;
			if (room.PvP)
			{
				PvPExitRoomBc bc = new PvPExitRoomBc();
				bc.acctid = session.AcctId;
				bc.hostid = hostId;
				bc.superpeerid = hostId;
				ToRoom(room, null, CMD.S_PVP_EXIT_ROOM_BC, bc);
			}
			else
			{
				ExitRoomBc bc = new ExitRoomBc();
				bc.acctid = session.AcctId;
				bc.hostid = hostId;
				bc.superpeerid = hostId;
				ToRoom(room, null, CMD.S_EXIT_ROOM_BC, bc);
			}
		}

		/// <summary>
		/// The room's game starts: its matching ends and nobody has loaded or ended yet.
		/// </summary>
		static void StartGame(TcpRoom room, uint gameType)
		{
			room.Started = true;
			room.Matching = false;
			room.GameType = gameType;
			room.Loaded.Clear();
		}

		static bool AllIn(TcpRoom room, HashSet<uint> done)
		{
			return room.Members.TrueForAll(m => done.Contains(m.AcctId));
		}

		static void ToRoom<T>(TcpRoom room, TcpSession except, CMD cmd, T message)
		{
			if (room == null)
				return;
			foreach (TcpSession member in room.Members.ToArray())
			{
				if (member != except)
					member.Send(cmd, message);
			}
		}

		// ---- towns -------------------------------------------------------------------------------

		void EnterTown(TcpSession session, uint town)
		{
			ExitTown(session);
			session.Town = town >= 1 && town <= TownCount ? town : 1;
			// A newcomer stands beside those already there (2 apart along x), not inside another's hero.
			session.Position = new Packet.cVector3 { x = 2f * InTown(session.Town, session).Count };
			session.Direction = new Packet.cVector3();
		}

		void ExitTown(TcpSession session)
		{
			if (session.Town == 0)
				return;
			uint town = session.Town;
			session.Town = 0;
			ExitTownBc bc = new ExitTownBc();
			bc.acctid = session.AcctId;
			ToTown(town, session, CMD.S_TOWN_EXIT_BC, bc);
		}

		List<TcpSession> InTown(uint town, TcpSession except)
		{
			return m_Sessions.FindAll(s => s.Town == town && town != 0 && s != except);
		}

		void ToTown<T>(uint town, TcpSession except, CMD cmd, T message)
		{
			foreach (TcpSession other in InTown(town, except))
				other.Send(cmd, message);
		}

		static IdleUnit Idle(TcpSession session)
		{
			IdleUnit unit = new IdleUnit();
			unit.acctid = session.AcctId;
			unit.pos = session.Position;
			unit.dir = session.Direction;
			return unit;
		}

		PlayerDetail Detail(TcpSession session)
		{
			PlayerDetail detail = new PlayerDetail();
			detail.acctid = session.AcctId;
			detail.jobcd = session.Job;
			detail.level = session.Level;
			detail.name = session.Name;
			detail.headcd = session.HeadCode;
			detail.facecd = session.FaceCode;
			detail.guildname = session.GuildName;
			detail.guildmark1 = session.GuildMark1;
			detail.guildmark2 = session.GuildMark2;
			detail.pos = session.Position;
			detail.items.AddRange(Equipped(session));
			return detail;
		}

		// ---- chat --------------------------------------------------------------------------------

		List<TcpSession> OfRole(string role)
		{
			return m_Sessions.FindAll(s => s.Role == role);
		}

		/// <summary>
		/// To every session of the sender's server, the sender's own too.
		/// </summary>
		void ToRole<T>(TcpSession sender, CMD cmd, T message)
		{
			foreach (TcpSession other in OfRole(sender.Role))
				other.Send(cmd, message);
		}

		/// <summary>
		/// The chat sessions of that nickname, other than the sender's.
		/// </summary>
		List<TcpSession> Named(TcpSession sender, string nickname)
		{
			if (string.IsNullOrEmpty(nickname))
				return new List<TcpSession>();
			return m_Sessions.FindAll(s => s != sender && s.Role == sender.Role && s.Name == nickname);
		}

		void ToNamed<T>(TcpSession sender, string nickname, CMD cmd, T message)
		{
			foreach (TcpSession other in Named(sender, nickname))
				other.Send(cmd, message);
		}

		List<TcpSession> InGuild(uint guildId)
		{
			return m_Sessions.FindAll(s => guildId != 0 && s.GuildId == guildId);
		}

		void ToGuild<T>(TcpSession sender, uint guildId, CMD cmd, T message)
		{
			foreach (TcpSession member in InGuild(guildId))
			{
				if (member != sender && member.Role == sender.Role)
					member.Send(cmd, message);
			}
		}

		void ToGroup<T>(ChatGroup group, TcpSession except, CMD cmd, T message)
		{
			foreach (TcpSession member in m_Sessions.FindAll(s => s.Role == "chat" && group.Members.Contains(s.AcctId)))
			{
				if (member != except)
					member.Send(cmd, message);
			}
		}

		// ---- who is who ----------------------------------------------------------------------------

		static void SetWho(TcpSession session, uint acctid, string name, uint job, uint level, uint pvpLevel, uint head, uint face, uint picsFlag, string picsPath)
		{
			session.AcctId = acctid;
			session.Name = name ?? string.Empty;
			session.Job = job;
			session.Level = level;
			session.PvpLevel = pvpLevel;
			session.HeadCode = head;
			session.FaceCode = face;
			session.PicsFlag = picsFlag;
			session.PicsPath = picsPath ?? string.Empty;
		}

		static void SetGuild(TcpSession session, uint id, string name, uint mark1, uint mark2)
		{
			session.GuildId = id;
			session.GuildName = name ?? string.Empty;
			session.GuildMark1 = mark1;
			session.GuildMark2 = mark2;
		}

		static RoomPlayerData PlayerData(TcpSession session, bool host)
		{
			RoomPlayerData data = new RoomPlayerData();
			data.id = session.AcctId;
			data.job = session.Job;
			data.level = session.Level;
			data.plvl = session.PvpLevel;
			data.name = session.Name;
			data.picspath = session.PicsPath;
			data.pf = session.PicsFlag;
			data.host = host ? 1u : 0u;
			data.guildname = session.GuildName;
			data.guildmark1 = session.GuildMark1;
			data.guildmark2 = session.GuildMark2;
			return data;
		}

		static StartGamePlayerData StartData(TcpSession session, bool host)
		{
			StartGamePlayerData data = new StartGamePlayerData();
			data.id = session.AcctId;
			data.job = session.Job;
			data.level = session.Level;
			data.plvl = session.PvpLevel;
			data.name = session.Name;
			data.picsflag = session.PicsFlag;
			data.picspath = session.PicsPath;
			data.headcd = session.HeadCode;
			data.facecd = session.FaceCode;
			data.host = host ? 1u : 0u;
			data.battleid = session.AcctId;
			data.guildid = session.GuildId;
			data.guildname = session.GuildName;
			data.guildmark1 = session.GuildMark1;
			data.guildmark2 = session.GuildMark2;
			data.items.AddRange(Equipped(session));
			return data;
		}

		static PvPPlayerData PvPData(TcpSession session, TcpRoom room, int index)
		{
			PvPPlayerData data = new PvPPlayerData();
			data.id = session.AcctId;
			data.job = session.Job;
			data.level = session.Level;
			data.plvl = session.PvpLevel;
			data.name = session.Name;
			data.picsflag = session.PicsFlag;
			data.picspath = session.PicsPath;
			data.headcd = session.HeadCode;
			data.facecd = session.FaceCode;
			data.host = session == room.Host ? 1u : 0u;
			// The first half of the room is team 1, the second team 2.
			data.teamid = index < (room.Members.Count + 1) / 2 ? 1u : 2u;
			data.battleid = (uint)index;
			data.victorymsg = session.VictoryMessage;
			data.skilllist = string.Empty;
			data.guildid = session.GuildId;
			data.guildname = session.GuildName;
			data.guildmark1 = session.GuildMark1;
			data.guildmark2 = session.GuildMark2;
			data.items.AddRange(Equipped(session));
			return data;
		}

		static PvPPrivatePlayerDataBc PrivatePlayerData(TcpSession session)
		{
			PvPPrivatePlayerDataBc data = new PvPPrivatePlayerDataBc();
			data.acctid = session.AcctId;
			data.job = session.Job;
			data.level = session.Level;
			data.plvl = session.PvpLevel;
			data.name = session.Name;
			data.pf = session.PicsFlag;
			data.picspath = session.PicsPath;
			data.headcd = session.HeadCode;
			data.facecd = session.FaceCode;
			data.guildid = session.GuildId;
			data.guildname = session.GuildName;
			data.guildmark1 = session.GuildMark1;
			data.guildmark2 = session.GuildMark2;
			data.items.AddRange(Equipped(session));
			return data;
		}

		/// <summary>
		/// The items the player's current character wears, from the account store.
		/// </summary>
		static List<EquipItem> Equipped(TcpSession session)
		{
			List<EquipItem> list = new List<EquipItem>();
			Account account = Program.Store.FindById((int)session.AcctId);
			if (account == null)
				return list;
			foreach (Item item in account.Items)
			{
				if (item.Slot < 0 || item.Job != (int)session.Job)
					continue;
				EquipItem equip = new EquipItem();
				equip.iid = (uint)item.Id;
				equip.cjcd = (uint)item.Job;
				equip.icd = (uint)item.Code;
				equip.slot = (uint)item.Slot;
				equip.job = (uint)item.Job;
				equip.parts = (uint)item.Parts;
				equip.g = (uint)item.Grade;
				equip.qcd = (uint)item.Quality;
				equip.sc = (uint)item.Count;
				equip.lvl = (uint)item.Level;
				equip.exp = (uint)item.Exp;
				equip.lf = item.Locked ? 1u : 0u;
				equip.mo = string.Empty;
				equip.opt = string.Empty;
				list.Add(equip);
			}
			return list;
		}
	}
}

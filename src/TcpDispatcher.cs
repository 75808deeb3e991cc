using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Routes a received frame to its handler by the command id of its header, as HttpDispatcher does
/// for the HTTP replies. TcpNetworks and TcpChatNetworks each own one; both register every
/// handler, so a command is handled the same way whichever socket it arrives on.
/// </summary>
public class TcpDispatcher
{
	/// <summary>
	/// Command id to handler. A handler takes the frame's stream, positioned at the body, and
	/// returns its result code.
	/// </summary>
	private Dictionary<int, Func<object, int>> handler;

	/// <summary>
	/// Registers every handled command once; Dictionary.Add throws on a command registered twice.
	/// Each dispatcher has its own handler objects.
	/// </summary>
	public TcpDispatcher()
	{
		// This is filled only in this constructor and read only by Dispatch, so the set of handled
		// commands is fixed once the dispatcher exists.
		handler = new Dictionary<int, Func<object, int>>();

		// There is one object per handler class, captured by the lambdas below. Any state a
		// handler object keeps between frames is shared by every command routed to it on this
		// dispatcher. The locals are never reassigned, so every call reaches the same objects.
		TcpTownNetworkHandler townH = new TcpTownNetworkHandler();
		TcpPartyNetworkHandler partyH = new TcpPartyNetworkHandler();
		TcpPvPNetworkHandler pvpH = new TcpPvPNetworkHandler();
		TcpRelayNetworkHandler relayH = new TcpRelayNetworkHandler();
		TcpChatNetworkHandler chatH = new TcpChatNetworkHandler();

		// town server =====================================================================================
		handler.Add((int)Packet.CMD.C_TOWN_LOGIN, new Func<object, int>( (msg) => townH.ConnectTownServerHandler(msg) ));
		// Keys are the int values of Packet.CMD, matched against the int command id passed to
		// Dispatch. If two members share a value, Add throws here and the dispatcher is never
		// built, so new members need values distinct from all of these.
		handler.Add((int)Packet.CMD.C_TOWN_ENTER_REQ, new Func<object, int>( (msg) => townH.EnterTownHandler(msg) ));
		handler.Add((int)Packet.CMD.C_TOWN_EXIT_REQ, new Func<object, int>( (msg) => townH.ExitTownHandler(msg) ));
		handler.Add((int)Packet.CMD.C_TOWN_LIST_REQ, new Func<object, int>( (msg) => townH.TownListHandler(msg) ));
		handler.Add((int)Packet.CMD.C_TOWN_CHANGE_REQ, new Func<object, int>( (msg) => townH.ChangeTownHandler(msg) ));
		handler.Add((int)Packet.CMD.C_TOWN_COUNTRY_CHANGE_REQ, new Func<object, int>( (msg) => townH.ChangeCountryInTownHandler(msg) ));
		// The handler receives the MemoryStream typed as object, like every entry here. Dispatch
		// hands it over unchanged, positioned as the caller left it.
		handler.Add((int)Packet.CMD.C_TOWN_TIME_SYNC, new Func<object, int>( (msg) => townH.TimeSyncHandler(msg) ));
		handler.Add((int)Packet.CMD.C_TOWN_PLAYER_DETAIL, new Func<object, int>( (msg) => townH.PlayerDetailHandler(msg) ));
		handler.Add((int)Packet.CMD.S_TOWN_MOVE_CHUNK_BC, new Func<object, int>( (msg) => townH.MoveChunkBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_TOWN_EXIT_BC, new Func<object, int>( (msg) => townH.ExitTownBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_TOWN_CHAT_BC, new Func<object, int>( (msg) => townH.TownChatBcHandler(msg) ));

		// game (party) server =============================================================================
		handler.Add((int)Packet.CMD.C_CONNECT_GAMESERVER, new Func<object, int>( (msg) => partyH.ConnectGameServerHandler(msg) ));
		// Received frames are looked up by the same C_ ids the client sends, so the answer to a
		// request reaches the method registered under that request's id.
		handler.Add((int)Packet.CMD.C_CREATE_ROOM, new Func<object, int>( (msg) => partyH.CreateRoomHandler(msg) ));
		handler.Add((int)Packet.CMD.C_JOIN_ROOM, new Func<object, int>( (msg) => partyH.JoinRoomHandler(msg) ));
		handler.Add((int)Packet.CMD.C_AI_ADD_ROOM, new Func<object, int>( (msg) => partyH.AiAddRoomHandler(msg) ));
		handler.Add((int)Packet.CMD.C_MATCHING_START, new Func<object, int>( (msg) => partyH.MatchingStartHandler(msg) ));
		handler.Add((int)Packet.CMD.C_MATCHING_STOP, new Func<object, int>( (msg) => partyH.MatchingStopHandler(msg) ));
		handler.Add((int)Packet.CMD.C_EXIT_ROOM, new Func<object, int>( (msg) => partyH.ExitRoomHandler(msg) ));
		handler.Add((int)Packet.CMD.C_REVIVE, new Func<object, int>( (msg) => partyH.ReviveHandler(msg) ));
		handler.Add((int)Packet.CMD.C_BUY_BLESSING_BUFF, new Func<object, int>( (msg) => partyH.BuyBlessingBufHandler(msg) ));
		handler.Add((int)Packet.CMD.C_WAITROOM_LIST, new Func<object, int>( (msg) => partyH.WaitRoomListHandler(msg) ));
		handler.Add((int)Packet.CMD.C_CHANGE_ROOM_NAME, new Func<object, int>( (msg) => partyH.ChangeRoomNameHandler(msg) ));
		// C_PVE_GAME_READY and S_PVE_GAME_READY_BC go to two different methods, so a change to the
		// ready flow has to cover both. The same holds for the DEPORT_ROOM and CHANGE_CHARACTER
		// pairs.
		handler.Add((int)Packet.CMD.C_PVE_GAME_READY, new Func<object, int>( (msg) => partyH.PVEReadyAnsHandler(msg) ));
		handler.Add((int)Packet.CMD.C_DEPORT_ROOM, new Func<object, int>( (msg) => partyH.DeportRoomAnsHandler(msg) ));
		handler.Add((int)Packet.CMD.C_CHANGE_CHARACTER, new Func<object, int>( (msg) => partyH.ChangeCharacterAnsHandler(msg) ));
		handler.Add((int)Packet.CMD.S_EXIT_ROOM_BC, new Func<object, int>( (msg) => partyH.ExitRoomBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_JOIN_ROOM_BC, new Func<object, int>( (msg) => partyH.JoinRoomBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_AI_DELETE_ROOM_BC, new Func<object, int>( (msg) => partyH.AiDeleteRoomBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_CHAT_ROOM_BC, new Func<object, int>( (msg) => partyH.ChatRoomBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_CHANGE_STAGE_BC, new Func<object, int>( (msg) => partyH.ChangeStageBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_CHANGE_STAGECLEAR_BC, new Func<object, int>( (msg) => partyH.ChangeStageClearBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_GAME_START_BC, new Func<object, int>( (msg) => partyH.GameStartBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_TICKET_NOTICE_BC, new Func<object, int>( (msg) => partyH.TicketNoticeBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_STAGE_NOTICE_BC, new Func<object, int>( (msg) => partyH.StageNoticeBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_GAME_LOADED_BC, new Func<object, int>( (msg) => partyH.GameLoadedBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_GAME_END_BC, new Func<object, int>( (msg) => partyH.GameEndBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_REVIVE_BC, new Func<object, int>( (msg) => partyH.ReviveBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_CHANGE_USR_STATE_BC, new Func<object, int>( (msg) => partyH.ChangeUsrStateBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_BUY_BLESSING_BUFF_BC, new Func<object, int>( (msg) => partyH.BuyBlessingBuffBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_ALL_HERO_DOWN_BC, new Func<object, int>( (msg) => partyH.AllHeroDownBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_RESERVE_EXIT_ROOM_BC, new Func<object, int>( (msg) => partyH.ReservedExitRoomBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_CHANGE_ROOM_NAME_BC, new Func<object, int>( (msg) => partyH.ChangeRoomNameBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVE_GAME_READY_BC, new Func<object, int>( (msg) => partyH.PVEReadyBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_DEPORT_ROOM_BC, new Func<object, int>( (msg) => partyH.DeportRoomBcHandler(msg) ));
		// Deport uses three ids (C_DEPORT_ROOM, S_DEPORT_ROOM_BC and S_DEPORT_ROOM_INF), and each
		// has its own method.
		handler.Add((int)Packet.CMD.S_DEPORT_ROOM_INF, new Func<object, int>( (msg) => partyH.DeportRoomInfHandler(msg) ));
		handler.Add((int)Packet.CMD.S_CHANGE_CHARACTER_BC, new Func<object, int>( (msg) => partyH.ChangeCharacterBcHandler(msg) ));

		// PvP and GvG server ==============================================================================
		handler.Add((int)Packet.CMD.C_PVP_CONNECT_SERVER, new Func<object, int>( (msg) => pvpH.ConnectPvPServerHandler(msg) ));
		// Every PvP mode and both GvG commands share the one pvpH object, so state kept there for
		// one mode is visible to the others on this dispatcher.
		handler.Add((int)Packet.CMD.C_PVP_CREATE_ROOM, new Func<object, int>( (msg) => pvpH.PvPCreateRoomHandler(msg) ));
		handler.Add((int)Packet.CMD.C_PVP_JOIN_ROOM, new Func<object, int>( (msg) => pvpH.PvPJoinRoomHandler(msg) ));
		handler.Add((int)Packet.CMD.C_PVP_PRIVATE_MATCHING, new Func<object, int>( (msg) => pvpH.PvPPrivateMatchingHandler(msg) ));
		handler.Add((int)Packet.CMD.C_PVP_PRIVATE_MATCHING_STOP, new Func<object, int>( (msg) => pvpH.PvPPrivateMatchingStopHandler(msg) ));
		handler.Add((int)Packet.CMD.C_PVP_TEAM_MATCHING, new Func<object, int>( (msg) => pvpH.PvPTeamMatchingHandler(msg) ));
		handler.Add((int)Packet.CMD.C_PVP_TEAM_MATCHING_STOP, new Func<object, int>( (msg) => pvpH.PvPTeamMatchingStopHandler(msg) ));
		handler.Add((int)Packet.CMD.C_PVP_EXIT_ROOM, new Func<object, int>( (msg) => pvpH.PvPExitRoomHandler(msg) ));
		handler.Add((int)Packet.CMD.C_PVP_REVIVE, new Func<object, int>( (msg) => pvpH.PvPReviveHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GUILD_GAME_GV_JOIN, new Func<object, int>( (msg) => pvpH.GvGJoinHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GUILD_GAME_GV_END, new Func<object, int>( (msg) => pvpH.GvGEndHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVP_PRIVATE_PLAYER_DATA_BC, new Func<object, int>( (msg) => pvpH.PvPPrivatePlayerDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVP_EXIT_ROOM_BC, new Func<object, int>( (msg) => pvpH.PvPExitRoomBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVP_JOIN_ROOM_BC, new Func<object, int>( (msg) => pvpH.PvPJoinRoomBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVP_GAME_START_BC, new Func<object, int>( (msg) => pvpH.PvPGameStartBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVP_GAME_LOADED_BC, new Func<object, int>( (msg) => pvpH.PvPGameLoadedBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVP_GAME_END_BC, new Func<object, int>( (msg) => pvpH.PvPGameEndBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVP_TEAM_GAME_END_BC, new Func<object, int>( (msg) => pvpH.PvPTeamGameEndBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVP_CHAT_ROOM_BC, new Func<object, int>( (msg) => pvpH.PvPChatRoomBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_PVP_CHANGE_HOST, new Func<object, int>( (msg) => pvpH.PvPChangeHostHandler(msg) ));
		handler.Add((int)Packet.CMD.S_NOTICE_MATCHING_BC, new Func<object, int>( (msg) => pvpH.NoticeMatchingHandler(msg) ));
		handler.Add((int)Packet.CMD.S_GUILD_GAME_GV_JOIN_BC, new Func<object, int>( (msg) => pvpH.GvGJoinBcHandler(msg) ));
		handler.Add((int)Packet.CMD.S_GUILD_GAME_GV_END_BC, new Func<object, int>( (msg) => pvpH.GvGEndBcHandler(msg) ));

		// heartbeat and relay of the current game socket ==================================================
		handler.Add((int)Packet.CMD.C_HEART_BEAT, new Func<object, int>( (msg) => relayH.HeartBeatHandler(msg) ));
		// This heartbeat is separate from C_MESSENGER_HEART_BEAT, which chatH handles, so changing
		// one leaves the other as it is.
		handler.Add((int)Packet.CMD.C_GAME_RELAY_DATA, new Func<object, int>( (msg) => relayH.RelayDataBcHandler(msg) ));
		// Every relay id has its own method. A new relay message needs both a Packet.CMD member
		// and a line here, or Dispatch returns null for it.
		handler.Add((int)Packet.CMD.C_GAME_RELAY_IDLE, new Func<object, int>( (msg) => relayH.Idle_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_MOVE, new Func<object, int>( (msg) => relayH.Move_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_MOVETO, new Func<object, int>( (msg) => relayH.MoveTo_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_TURN, new Func<object, int>( (msg) => relayH.Turn_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ATTACKED, new Func<object, int>( (msg) => relayH.Attacked_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ATTACKED_EFF, new Func<object, int>( (msg) => relayH.AttackedEff_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_DIE, new Func<object, int>( (msg) => relayH.Die_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_CREATEBULLET, new Func<object, int>( (msg) => relayH.CreateBullet_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_CREATEBULLETS, new Func<object, int>( (msg) => relayH.CreateBullets_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_MULTIBULLET, new Func<object, int>( (msg) => relayH.CreateMultiBullet_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_BUFF, new Func<object, int>( (msg) => relayH.Buff_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_DEBUFF, new Func<object, int>( (msg) => relayH.Debuff_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_REMOVEBUFF, new Func<object, int>( (msg) => relayH.RemoveBuff_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_REMOVEDEBUFF, new Func<object, int>( (msg) => relayH.RemoveDebuff_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_REMOVEALLBUFF, new Func<object, int>( (msg) => relayH.RemoveAllBuff_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_REMOVEALLDEBUFF, new Func<object, int>( (msg) => relayH.RemoveAllDebuff_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_REMOVEBUFFLIST, new Func<object, int>( (msg) => relayH.RemoveBuffList_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_REMOVEDEBUFFLIST, new Func<object, int>( (msg) => relayH.RemoveDebuffList_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_STUFFBUFF, new Func<object, int>( (msg) => relayH.StuffBuff_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_CHANGE_ATTT, new Func<object, int>( (msg) => relayH.ChangeAttributeType_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_CHANGE_WEAKPOINT, new Func<object, int>( (msg) => relayH.ChangeWeakpoint_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_LEVELUP, new Func<object, int>( (msg) => relayH.LevelUp_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_RUSH, new Func<object, int>( (msg) => relayH.Rush_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_REBIRTH, new Func<object, int>( (msg) => relayH.Rebirth_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ATTACK, new Func<object, int>( (msg) => relayH.Attack_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_DASHATTACK, new Func<object, int>( (msg) => relayH.DashAttack_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_POWER_SLASH, new Func<object, int>( (msg) => relayH.PowerSlash_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_SHOCKWAVE, new Func<object, int>( (msg) => relayH.ShockWave_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_FATAL_CIRCLE, new Func<object, int>( (msg) => relayH.FatalCircle_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_WHIRL_WIND, new Func<object, int>( (msg) => relayH.WhirlWind_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_WHIRL_WIND_MOVE, new Func<object, int>( (msg) => relayH.WhirlWindMove_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_SHADOW_DANCE, new Func<object, int>( (msg) => relayH.ShadowDance_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_CRY_OF_WARRIOR, new Func<object, int>( (msg) => relayH.CryOfWarrior_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_FREEZE_SLASH, new Func<object, int>( (msg) => relayH.FreezeSlash_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ELECTRIC_WIND, new Func<object, int>( (msg) => relayH.ElectricWind_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ELECTRIC_WIND_MOVE, new Func<object, int>( (msg) => relayH.ElectricWindMove_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_MULTISHOT, new Func<object, int>( (msg) => relayH.MultiShot_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ARROW_SHOWER, new Func<object, int>( (msg) => relayH.ArrowShower_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ARROW_SHOWER_TURN, new Func<object, int>( (msg) => relayH.ArrowShowerTurn_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_EXIT_SHOT, new Func<object, int>( (msg) => relayH.ExitShot_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_LEOPARD_TECH, new Func<object, int>( (msg) => relayH.LeopardTech_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_PHOENIX_BOMB, new Func<object, int>( (msg) => relayH.PhoenixBomb_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_FLAME_SHOT, new Func<object, int>( (msg) => relayH.FlameShot_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_HAIL_SHOWER, new Func<object, int>( (msg) => relayH.HailShower_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_HAIL_SHOWER_TURN, new Func<object, int>( (msg) => relayH.HailShowerTurn_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_MEDUSA_BOMB, new Func<object, int>( (msg) => relayH.MedusaBomb_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ENERGYBALL, new Func<object, int>( (msg) => relayH.EnergyBall_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_POISONBALL, new Func<object, int>( (msg) => relayH.PoisonBall_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_METEO, new Func<object, int>( (msg) => relayH.Meteo_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_THUNDER_STOTM, new Func<object, int>( (msg) => relayH.ThunderStorm_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_BLAIZRD, new Func<object, int>( (msg) => relayH.Blizzard_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_HEAL, new Func<object, int>( (msg) => relayH.Heal_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_BLESS_CIRCLE, new Func<object, int>( (msg) => relayH.BlessCircle_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_CURSE, new Func<object, int>( (msg) => relayH.Curse_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_NEAR_ATTACK, new Func<object, int>( (msg) => relayH.NearAttack_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_SHOOT_ATTACK, new Func<object, int>( (msg) => relayH.ShootAttack_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_RUSH_ATTACK, new Func<object, int>( (msg) => relayH.RushAttack_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_WHIRLWIND_ATTACK, new Func<object, int>( (msg) => relayH.WhirlWindAttack_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_REPEAT_ATTACK, new Func<object, int>( (msg) => relayH.RepeatAttack_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ROT_REPEAT_ATTACK, new Func<object, int>( (msg) => relayH.RotRepeatAttack_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_DROP_BULLET_ATTACK, new Func<object, int>( (msg) => relayH.DropBulletAttack_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_MON_SPAWN_START, new Func<object, int>( (msg) => relayH.MonSpawnStart_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_MON_SPAWN_END, new Func<object, int>( (msg) => relayH.MonSpawnEnd_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_CREATE_MONSTER, new Func<object, int>( (msg) => relayH.CreateMonsters_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_JUMP_OUT, new Func<object, int>( (msg) => relayH.JumpOut_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_JUMP_IN, new Func<object, int>( (msg) => relayH.JumpIn_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_SPELL_SKILL, new Func<object, int>( (msg) => relayH.SpellSkill_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_ITEM_SKILL, new Func<object, int>( (msg) => relayH.ItemSkill_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_TRIG_ACTION, new Func<object, int>( (msg) => relayH.TrigAction_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_PET_SKILL, new Func<object, int>( (msg) => relayH.PetSkill_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_POWERUP_ADVENT, new Func<object, int>( (msg) => relayH.PowerUpAdvent_MsgDataBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GAME_RELAY_FLOORTYPEMONSPAWN, new Func<object, int>( (msg) => relayH.FloorTypeMonSpawn_MsgDataBcHandler(msg) ));

		// chat server (notices also come on the town socket) ==============================================
		handler.Add((int)Packet.CMD.C_MESSENGER_SERVER, new Func<object, int>( (msg) => chatH.ConnectChatServerHandler(msg) ));
		// Both dispatchers register these, so a chat or notice id that arrives on the town socket
		// still reaches chatH, here the one belonging to that socket's dispatcher.
		handler.Add((int)Packet.CMD.C_MESSENGER_HEART_BEAT, new Func<object, int>( (msg) => chatH.HeartBeatChatHandler(msg) ));
		handler.Add((int)Packet.CMD.C_NOTICE_REQ_ALL, new Func<object, int>( (msg) => chatH.NoticeAllHandler(msg) ));
		handler.Add((int)Packet.CMD.C_NOTICE_REQ, new Func<object, int>( (msg) => chatH.NoticeHandler(msg) ));
		handler.Add((int)Packet.CMD.C_CHANNEL_CHATTING_REQ, new Func<object, int>( (msg) => chatH.ChannelChattingHandler(msg) ));
		handler.Add((int)Packet.CMD.C_WHISPER_CHATTING_REQ, new Func<object, int>( (msg) => chatH.WhisperChattingHandler(msg) ));
		handler.Add((int)Packet.CMD.C_CHANNEL_CHANGE_REQ, new Func<object, int>( (msg) => chatH.ChangeChannelHandler(msg) ));
		handler.Add((int)Packet.CMD.C_MESSENGER_COUNTRY_CHANGE_REQ, new Func<object, int>( (msg) => chatH.ChangeCountryInChatHandler(msg) ));
		handler.Add((int)Packet.CMD.C_MESSENGER_INVITE_CALL, new Func<object, int>( (msg) => chatH.FriendInviteCallHandler(msg) ));
		handler.Add((int)Packet.CMD.C_MESSENGER_ACCEPT_CALL, new Func<object, int>( (msg) => chatH.FriendAcceptCallHandler(msg) ));
		handler.Add((int)Packet.CMD.C_PARTY_INVITE_CALL, new Func<object, int>( (msg) => chatH.GameModeInviteCallHandler(msg) ));
		handler.Add((int)Packet.CMD.C_PARTY_INVITE_CANCEL_CALL, new Func<object, int>( (msg) => chatH.GameModeInviteCancelCallHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GUILD_CHAT_REQ, new Func<object, int>( (msg) => chatH.GuildChatHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GROUP_CREATE_REQ, new Func<object, int>( (msg) => chatH.CreateGroupHandler(msg) ));
		// This broadcast id sits among the group requests only for reading. Lookup is by key, so
		// the order of the Add calls has no effect.
		handler.Add((int)Packet.CMD.S_GROUP_INVITE_BC, new Func<object, int>( (msg) => chatH.InviteGroupBcHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GROUP_ACCEPT_REQ, new Func<object, int>( (msg) => chatH.AcceptGroupHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GROUP_REFUSAL_REQ, new Func<object, int>( (msg) => chatH.RefusalGroupHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GROUP_LEAVE_REQ, new Func<object, int>( (msg) => chatH.LeaveGroupHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GROUP_DISBAND_REQ, new Func<object, int>( (msg) => chatH.DisbandGroupHandler(msg) ));
		handler.Add((int)Packet.CMD.C_GROUP_CHAT_REQ, new Func<object, int>( (msg) => chatH.GroupChatHandler(msg) ));
	}

	/// <summary>
	/// Runs the handler of cmd on data and returns its result, boxed; returns null when no handler
	/// is registered for cmd, which the callers log as an unknown command.
	/// </summary>
	public object Dispatch(int cmd, MemoryStream data)
	{
		Func<object, int> func;
		// TryGetValue lets an unregistered id return null instead of throwing
		// KeyNotFoundException, as the indexer would.
		if (handler.TryGetValue(cmd, out func) == false)
		{
			// This returns null rather than a result code, so a caller can tell an unknown command
			// from any int a handler returns, 0 and negatives included.
			return null;
		}
		// The int result is boxed into object. Exceptions thrown by a handler are not caught here
		// and reach the caller. The stream is left wherever the handler stopped reading.
		return func(data);
	}
}

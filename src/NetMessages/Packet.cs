using System.Collections.Generic;

/// <summary>
/// Messages of the game, PvP, town and chat sockets. Each frame is an 8-byte header (command id,
/// body length) and a protobuf body written and read by PBSerializer (src/PBSerializer.cs). Field numbers
/// are the order of the fields below, starting at 1; PBSerializer.Messages.cs writes them.
/// Messages that TcpSendHelper declares without new are structs; the rest are classes, because
/// the handlers read them with as.
/// </summary>
namespace Packet
{
    /// <summary>
    /// Command id in the first 4 bytes of every frame. TcpDispatcher picks the handler of a received
    /// frame by this id.
    /// </summary>
    public enum CMD
    {
        // Game (party) server: requests; an answer comes back under the command of its request.
        C_CONNECT_GAMESERVER = 1001,
        C_CREATE_ROOM = 1002,
        C_JOIN_ROOM = 1003,
        C_EXIT_ROOM = 1004,
        C_MATCHING_START = 1005,
        C_MATCHING_STOP = 1006,
        C_CHAT_ROOM = 1007,
        C_AI_ADD_ROOM = 1008,
        C_AI_DEL_ROOM = 1009,
        C_CHANGE_STAGE = 1010,
        C_CHANGE_STAGECLEAR = 1011,
        C_GAME_START = 1012,
        C_GAME_LOADED = 1013,
        C_GAME_END = 1014,
        C_REVIVE = 1015,
        C_CHANGE_USR_STATE = 1016,
        C_BUY_BLESSING_BUFF = 1017,
        C_PLAYER_LVUP = 1018,
        C_ALL_HERO_DOWN = 1019,
        C_REGAME_START = 1020,
        C_RESERVE_EXIT_ROOM = 1021,
        C_WAITROOM_LIST = 1022,
        C_CHANGE_ROOM_NAME = 1023,
        C_PVE_GAME_READY = 1024,
        C_DEPORT_ROOM = 1025,
        C_CHANGE_CHARACTER = 1026,
        C_PACKETDATACHECK = 1027,

        // Game (party) server: broadcasts to the members of a room.
        S_EXIT_ROOM_BC = 1101,
        S_JOIN_ROOM_BC = 1102,
        S_AI_DELETE_ROOM_BC = 1103,
        S_CHAT_ROOM_BC = 1104,
        S_CHANGE_STAGE_BC = 1105,
        S_CHANGE_STAGECLEAR_BC = 1106,
        S_GAME_START_BC = 1107,
        S_TICKET_NOTICE_BC = 1108,
        S_STAGE_NOTICE_BC = 1109,
        S_GAME_LOADED_BC = 1110,
        S_GAME_END_BC = 1111,
        S_REVIVE_BC = 1112,
        S_CHANGE_USR_STATE_BC = 1113,
        S_BUY_BLESSING_BUFF_BC = 1114,
        S_ALL_HERO_DOWN_BC = 1115,
        S_RESERVE_EXIT_ROOM_BC = 1116,
        S_CHANGE_ROOM_NAME_BC = 1117,
        S_PVE_GAME_READY_BC = 1118,
        S_DEPORT_ROOM_BC = 1119,
        S_DEPORT_ROOM_INF = 1120,
        S_CHANGE_CHARACTER_BC = 1121,

        // PvP and GvG server: requests and the answers to them.
        C_PVP_CONNECT_SERVER = 2001,
        C_PVP_CREATE_ROOM = 2002,
        C_PVP_JOIN_ROOM = 2003,
        C_PVP_EXIT_ROOM = 2004,
        C_PVP_PRIVATE_MATCHING = 2005,
        C_PVP_PRIVATE_MATCHING_STOP = 2006,
        C_PVP_TEAM_MATCHING = 2007,
        C_PVP_TEAM_MATCHING_STOP = 2008,
        C_PVP_GAME_START = 2009,
        C_PVP_GAME_LOADED = 2010,
        C_PVP_GAME_END = 2011,
        C_PVP_TEAM_GAME_END = 2012,
        C_PVP_CHAT_ROOM = 2013,
        C_PVP_REVIVE = 2014,
        C_GUILD_GAME_GV_JOIN = 2015,
        C_GUILD_GAME_GV_END = 2016,

        // PvP and GvG server: broadcasts.
        S_PVP_PRIVATE_PLAYER_DATA_BC = 2101,
        S_PVP_EXIT_ROOM_BC = 2102,
        S_PVP_JOIN_ROOM_BC = 2103,
        S_PVP_GAME_START_BC = 2104,
        S_PVP_GAME_LOADED_BC = 2105,
        S_PVP_GAME_END_BC = 2106,
        S_PVP_TEAM_GAME_END_BC = 2107,
        S_PVP_CHAT_ROOM_BC = 2108,
        S_PVP_CHANGE_HOST = 2109,
        S_NOTICE_MATCHING_BC = 2110,
        S_GUILD_GAME_GV_JOIN_BC = 2111,
        S_GUILD_GAME_GV_END_BC = 2112,

        // Relay messages of the current game socket; the server passes each one on to the other players under the same command.
        C_GAME_RELAY_ARROW_SHOWER = 2901,
        C_GAME_RELAY_ARROW_SHOWER_TURN = 2902,
        C_GAME_RELAY_ATTACK = 2903,
        C_GAME_RELAY_ATTACKED = 2904,
        C_GAME_RELAY_ATTACKED_EFF = 2905,
        C_GAME_RELAY_BLAIZRD = 2906,
        C_GAME_RELAY_BLESS_CIRCLE = 2907,
        C_GAME_RELAY_BUFF = 2908,
        C_GAME_RELAY_CHANGE_ATTT = 2909,
        C_GAME_RELAY_CHANGE_WEAKPOINT = 2910,
        C_GAME_RELAY_CREATEBULLET = 2911,
        C_GAME_RELAY_CREATEBULLETS = 2912,
        C_GAME_RELAY_CREATE_MONSTER = 2913,
        C_GAME_RELAY_CRY_OF_WARRIOR = 2914,
        C_GAME_RELAY_CURSE = 2915,
        C_GAME_RELAY_DASHATTACK = 2916,
        C_GAME_RELAY_DATA = 2917,
        C_GAME_RELAY_DEBUFF = 2918,
        C_GAME_RELAY_DIE = 2919,
        C_GAME_RELAY_DROP_BULLET_ATTACK = 2920,
        C_GAME_RELAY_ELECTRIC_WIND = 2921,
        C_GAME_RELAY_ELECTRIC_WIND_MOVE = 2922,
        C_GAME_RELAY_ENERGYBALL = 2923,
        C_GAME_RELAY_EXIT_SHOT = 2924,
        C_GAME_RELAY_FATAL_CIRCLE = 2925,
        C_GAME_RELAY_FLAME_SHOT = 2926,
        C_GAME_RELAY_FLOORTYPEMONSPAWN = 2927,
        C_GAME_RELAY_FREEZE_SLASH = 2928,
        C_GAME_RELAY_HAIL_SHOWER = 2929,
        C_GAME_RELAY_HAIL_SHOWER_TURN = 2930,
        C_GAME_RELAY_HEAL = 2931,
        C_GAME_RELAY_IDLE = 2932,
        C_GAME_RELAY_ITEM_SKILL = 2933,
        C_GAME_RELAY_JUMP_IN = 2934,
        C_GAME_RELAY_JUMP_OUT = 2935,
        C_GAME_RELAY_LEOPARD_TECH = 2936,
        C_GAME_RELAY_LEVELUP = 2937,
        C_GAME_RELAY_MEDUSA_BOMB = 2938,
        C_GAME_RELAY_METEO = 2939,
        C_GAME_RELAY_MON_SPAWN_END = 2940,
        C_GAME_RELAY_MON_SPAWN_START = 2941,
        C_GAME_RELAY_MOVE = 2942,
        C_GAME_RELAY_MOVETO = 2943,
        C_GAME_RELAY_MULTIBULLET = 2944,
        C_GAME_RELAY_MULTISHOT = 2945,
        C_GAME_RELAY_NEAR_ATTACK = 2946,
        C_GAME_RELAY_PET_SKILL = 2947,
        C_GAME_RELAY_PHOENIX_BOMB = 2948,
        C_GAME_RELAY_POISONBALL = 2949,
        C_GAME_RELAY_POWERUP_ADVENT = 2950,
        C_GAME_RELAY_POWER_SLASH = 2951,
        C_GAME_RELAY_REBIRTH = 2952,
        C_GAME_RELAY_REMOVEALLBUFF = 2953,
        C_GAME_RELAY_REMOVEALLDEBUFF = 2954,
        C_GAME_RELAY_REMOVEBUFF = 2955,
        C_GAME_RELAY_REMOVEBUFFLIST = 2956,
        C_GAME_RELAY_REMOVEDEBUFF = 2957,
        C_GAME_RELAY_REMOVEDEBUFFLIST = 2958,
        C_GAME_RELAY_REPEAT_ATTACK = 2959,
        C_GAME_RELAY_ROT_REPEAT_ATTACK = 2960,
        C_GAME_RELAY_RUSH = 2961,
        C_GAME_RELAY_RUSH_ATTACK = 2962,
        C_GAME_RELAY_SHADOW_DANCE = 2963,
        C_GAME_RELAY_SHOCKWAVE = 2964,
        C_GAME_RELAY_SHOOT_ATTACK = 2965,
        C_GAME_RELAY_SPELL_SKILL = 2966,
        C_GAME_RELAY_STUFFBUFF = 2967,
        C_GAME_RELAY_THUNDER_STOTM = 2968,
        C_GAME_RELAY_TRIG_ACTION = 2969,
        C_GAME_RELAY_TURN = 2970,
        C_GAME_RELAY_WHIRLWIND_ATTACK = 2971,
        C_GAME_RELAY_WHIRL_WIND = 2972,
        C_GAME_RELAY_WHIRL_WIND_MOVE = 2973,
        // A flush carries an empty body, which is why TcpNetworks.Send and SendQ let a zero
        // length through for 2998 only.
        C_GAME_RELAY_FLUSH = 2998,
        C_HEART_BEAT = 2999,

        // Chat (messenger) server: requests, and what the server passes on to other players under the same command.
        C_MESSENGER_SERVER = 3001,
        C_NOTICE_REQ_ALL = 3002,
        C_NOTICE_REQ = 3003,
        C_RANK_NOTICE_REQ = 3004,
        C_CHANNEL_CHATTING_REQ = 3005,
        C_WHISPER_CHATTING_REQ = 3006,
        C_CHANNEL_CHANGE_REQ = 3007,
        C_MESSENGER_COUNTRY_CHANGE_REQ = 3008,
        C_MESSENGER_INVITE_CALL = 3009,
        C_MESSENGER_REJECT_CALL = 3010,
        C_MESSENGER_ACCEPT_CALL = 3011,
        C_PARTY_INVITE_CALL = 3012,
        C_PARTY_REJECT_CALL = 3013,
        C_PARTY_INVITE_CANCEL_CALL = 3014,
        // TcpSendHelper.sendMsg_HeartBeatChat writes this value as the literal 3030.
        C_MESSENGER_HEART_BEAT = 3030,

        // Chat server: guild notices and guild chat.
        C_GUILD_CREATE_NOTICE_REQ = 3015,
        C_GUILD_DISBAND_NOTICE_REQ = 3016,
        C_GUILD_ACCEPT_NOTICE_REQ = 3017,
        C_GUILD_REJECT_NOTICE_REQ = 3018,
        C_GUILD_KICK_NOTICE_REQ = 3019,
        C_GUILD_LEAVE_NOTICE_REQ = 3020,
        C_GUILD_CHANGE_NAME_REQ = 3021,
        C_GUILD_CHANGE_MASTER_REQ = 3022,
        C_GUILD_CHANGE_MARK_REQ = 3023,
        C_GUILD_CHANGE_DONATION_REQ = 3024,
        C_GUILD_CHAT_REQ = 3025,
        C_GVG_START_RELAY_REQ = 3026,
        C_GVG_END_RELAY_REQ = 3027,

        // Chat server: group chat.
        C_GROUP_CREATE_REQ = 3031,
        C_GROUP_INVITE_REQ = 3032,
        C_GROUP_ACCEPT_REQ = 3033,
        C_GROUP_REFUSAL_REQ = 3034,
        C_GROUP_LEAVE_REQ = 3035,
        C_GROUP_DISBAND_REQ = 3036,
        C_GROUP_CHAT_REQ = 3037,

        // Chat server: messages of its own.
        S_GROUP_INVITE_BC = 3101,

        // Town server: requests and the answers to them.
        C_TOWN_LOGIN = 4001,
        C_TOWN_ENTER_REQ = 4002,
        C_TOWN_EXIT_REQ = 4003,
        C_TOWN_LIST_REQ = 4004,
        C_TOWN_CHANGE_REQ = 4005,
        C_TOWN_COUNTRY_CHANGE_REQ = 4006,
        C_TOWN_PLAYER_DETAIL = 4007,
        C_TOWN_TIME_SYNC = 4008,
        C_TOWN_MOVETO = 4009,
        C_TOWN_IDLE = 4010,
        C_TOWN_PLAYER_SOCIAL_ACTION = 4011,
        C_TOWN_CHAT_REQ = 4012,

        // Town server: broadcasts.
        S_TOWN_MOVE_CHUNK_BC = 4101,
        S_TOWN_EXIT_BC = 4102,
        S_TOWN_CHAT_BC = 4103
    }

    /// <summary>
    /// Result codes of the game server answers. The error values follow the popups the handlers
    /// show: JoinRoom shows 463, 464 and 465 for E_UNKNOWN_INVITE, E_DAILY and E_ADVENT, the same
    /// popups PvPJoinRoom shows for results 358, 504 and 503. E_SEASON has no such counterpart;
    /// it takes 505, the code beside them that no handler reads.
    /// </summary>
    public enum Error
    {
        SUCCESS = 0,
        E_UNKNOWN_INVITE = 358,
        E_ADVENT = 503,
        E_DAILY = 504,
        E_SEASON = 505,
    }

    /// <summary>
    /// Currency of a blessing buff purchase; 2 is ruby, as in the HTTP answer of the same purchase
    /// (HttpHandler.WaitFor_BlessingBuff).
    /// </summary>
    public enum eMoneyType
    {
        Ruby = 2,
    }

    // --------------------------------------------------------------------------------------------
    // Data carried inside other messages

    /// <summary>
    /// Position or direction in town messages; PlayHelper.ConverTo turns it into a Vector3.
    /// </summary>
    public struct cVector3
    {
        public float x;
        public float y;
        public float z;
    }

    /// <summary>
    /// Equipped item or rune of a player, with the fields of the HTTP item (tItemData).
    /// Carried in StartGamePlayerData.items, StartGamePlayerData.runes, PvPPlayerData.items,
    /// PvPPlayerData.runes, PlayerDetail.items, PvPPrivatePlayerDataBc.items,
    /// PvPPrivatePlayerDataBc.runes.
    /// </summary>
    public class EquipItem
    {
        public uint iid;
        public uint cjcd;
        public uint icd;
        public uint slot;
        public uint job;
        public uint parts;
        public uint g;
        public uint qcd;
        public uint sc;
        public uint dsc;
        public uint exp;
        public uint lvl;
        public uint lf;
        public uint rx;
        public uint att;
        public uint ro;
        public uint sw;
        public uint skc;
        public uint skl;
        public List<uint> rs = new List<uint>();
        public string mo;
        public string opt;
    }

    /// <summary>
    /// Equipped costume of a player, with the fields of the HTTP costume (tCostumeItemData).
    /// Carried in StartGamePlayerData.citems, PvPPlayerData.citems, PlayerDetail.citems,
    /// PvPPrivatePlayerDataBc.citems.
    /// </summary>
    public class EquipCostumeItem
    {
        public uint iid;
        public uint cjcd;
        public uint icd;
        public uint slot;
        public uint job;
        public uint parts;
        public uint show;
        public string opt;
        public string optv;
        public uint lf;
    }

    /// <summary>
    /// Equipped pet of a player, with the fields of the HTTP pet (tPetData).
    /// Carried in StartGamePlayerData.pets, PvPPlayerData.pets, PlayerDetail.pets,
    /// PvPPrivatePlayerDataBc.pets.
    /// </summary>
    public class EquipPet
    {
        public uint pid;
        public uint cjcd;
        public uint icd;
        public uint g;
        public uint slot;
        public uint qcd;
        public uint exp;
        public uint lvl;
        public uint lf;
    }

    /// <summary>
    /// Carried in StartGamePlayerData.skills, StartGamePlayerData.guildskills, PvPPlayerData.skills,
    /// PvPPlayerData.guildskills, PvPPrivatePlayerDataBc.skills, PvPPrivatePlayerDataBc.guildskills.
    /// </summary>
    public class SkillList
    {
        public uint skillcd;
        public uint skilllvl;
    }

    /// <summary>
    /// Carried in GameStartBc.timeevt.
    /// </summary>
    public class tEventData
    {
        public uint id;
        public uint sec;
    }

    /// <summary>
    /// Carried in FriendInviteCallReq.info, FriendAcceptCallReq.info.
    /// </summary>
    public class tRFriendData
    {
        public uint id;
        public uint jcd;
        public uint lvl;
        public uint plvl;
        public string nm;
        public uint of;
        public uint tm;
        public uint pf;
        public uint mf;
        public string pp;
        public string guildname;
        public uint guildmark1;
        public uint guildmark2;
    }

    /// <summary>
    /// Carried in JoinRoomAns.players, ChangeCharacterBc.player, PvPJoinRoomAns.players,
    /// GvGJoinAns.players.
    /// </summary>
    public class RoomPlayerData
    {
        public uint id;
        public uint job;
        public uint level;
        public uint plvl;
        public string name;
        public string picspath;
        public uint pf;
        public uint host;
        public uint ready;
        public string guildname;
        public uint guildmark1;
        public uint guildmark2;
        public uint ai;
    }

    /// <summary>
    /// Carried in WaitRoomListAns.rooms.
    /// </summary>
    public class RoomData
    {
        public uint roomid;
        public string roomname;
        public uint stageid;
        public uint gametype;
    }

    /// <summary>
    /// Carried in GameStartBc.players.
    /// </summary>
    public class StartGamePlayerData
    {
        public uint id;
        public uint job;
        public uint level;
        public uint plvl;
        public string name;
        public uint picsflag;
        public string picspath;
        public uint headcd;
        public uint facecd;
        public uint host;
        public uint battleid;
        public uint ai;
        public uint amt;
        public uint tm;
        public uint guildid;
        public string guildname;
        public uint guildmark1;
        public uint guildmark2;
        public List<EquipItem> items = new List<EquipItem>();
        public List<EquipCostumeItem> citems = new List<EquipCostumeItem>();
        public List<EquipPet> pets = new List<EquipPet>();
        public List<EquipItem> runes = new List<EquipItem>();
        public List<SkillList> skills = new List<SkillList>();
        public List<SkillList> guildskills = new List<SkillList>();
    }

    /// <summary>
    /// Carried in PvPGameStartBc.players.
    /// </summary>
    public class PvPPlayerData
    {
        public uint id;
        public uint job;
        public uint level;
        public uint plvl;
        public string name;
        public uint picsflag;
        public string picspath;
        public uint headcd;
        public uint facecd;
        public uint host;
        public uint teamid;
        public uint battleid;
        public string victorymsg;
        public uint ai;
        public uint amt;
        public uint tm;
        public string skilllist;
        public uint guildid;
        public string guildname;
        public uint guildmark1;
        public uint guildmark2;
        public List<EquipItem> items = new List<EquipItem>();
        public List<EquipCostumeItem> citems = new List<EquipCostumeItem>();
        public List<EquipPet> pets = new List<EquipPet>();
        public List<EquipItem> runes = new List<EquipItem>();
        public List<SkillList> skills = new List<SkillList>();
        public List<SkillList> guildskills = new List<SkillList>();
    }

    /// <summary>
    /// Carried in PvPTeamGameEndBc.players.
    /// </summary>
    public class PvPTeamScore
    {
        public uint acctid;
        public uint score;
    }

    /// <summary>
    /// Carried in TownListAns.townlists.
    /// </summary>
    public class TownInfo
    {
        public uint townid;
    }

    /// <summary>
    /// Carried in MoveChunkBc.idle.
    /// </summary>
    public class IdleUnit
    {
        public uint acctid;
        public cVector3 pos;
        public cVector3 dir;
    }

    /// <summary>
    /// Carried in MoveChunkBc.move.
    /// </summary>
    public class MoveUnit
    {
        public uint acctid;
        public cVector3 pos;
        public cVector3 dir;
    }

    /// <summary>
    /// Carried in MoveChunkBc.state.
    /// </summary>
    public class StateUnit
    {
        public uint acctid;
        public cVector3 pos;
        public cVector3 dir;
        public int state;
    }

    /// <summary>
    /// Carried in PlayerDetailAns.ans.
    /// </summary>
    public class PlayerDetail
    {
        public uint acctid;
        public uint jobcd;
        public uint level;
        public string name;
        public uint headcd;
        public uint facecd;
        public string guildname;
        public uint guildmark1;
        public uint guildmark2;
        public cVector3 pos;
        public List<EquipItem> items = new List<EquipItem>();
        public List<EquipCostumeItem> citems = new List<EquipCostumeItem>();
        public List<EquipPet> pets = new List<EquipPet>();
    }

    // --------------------------------------------------------------------------------------------
    // Game (party) server

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PacketDataCheck under CMD.C_PACKETDATACHECK.
    /// </summary>
    public class PacketDataCheck
    {
        public uint type;
        public string data;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_HeartBeat under CMD.C_HEART_BEAT.
    /// </summary>
    public class HeartBeatReq
    {
        public uint acctid;
    }

    /// <summary>
    /// Read by TcpRelayNetworkHandler.HeartBeatHandler under CMD.C_HEART_BEAT.
    /// </summary>
    public class HeartBeatAns
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ConnectGameServer under CMD.C_CONNECT_GAMESERVER.
    /// </summary>
    public class ConnectGameServerReq
    {
        public uint acctid;
        public uint job;
        public uint level;
        public string name;
        public uint picsflag;
        public string picspath;
        public uint plvl;
        public uint headcd;
        public uint facecd;
        public uint guildid;
        public uint guildmark1;
        public uint guildmark2;
        public string guildname;
        public uint partyplay;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ConnectGameServerHandler under CMD.C_CONNECT_GAMESERVER.
    /// Read by TcpPvPNetworkHandler.ConnectPvPServerHandler under CMD.C_PVP_CONNECT_SERVER.
    /// </summary>
    public class ConnectGameServerAns
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_CreateRoom under CMD.C_CREATE_ROOM.
    /// </summary>
    public class CreateRoomReq
    {
        public uint stageid;
        public uint gametype;
        public string roomname;
        public string password;
        public uint cleartype;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.CreateRoomHandler under CMD.C_CREATE_ROOM.
    /// </summary>
    public class CreateRoomAns
    {
        public uint roomid;
        public string roomname;
        public uint stageid;
        public uint gametype;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_JoinRoom under CMD.C_JOIN_ROOM.
    /// </summary>
    public class JoinRoomReq
    {
        public uint roomid;
        public uint gametype;
        public uint stageid;
        public uint joinmode;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.JoinRoomHandler under CMD.C_JOIN_ROOM.
    /// </summary>
    public class JoinRoomAns
    {
        public uint result;
        public uint roomid;
        public string roomname;
        public uint gametype;
        public uint stageid;
        public uint cleartype;
        public uint blessingbuffstep;
        public List<uint> blessingbuffperformingid = new List<uint>();
        public List<RoomPlayerData> players = new List<RoomPlayerData>();
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.JoinRoomBcHandler under CMD.S_JOIN_ROOM_BC.
    /// </summary>
    public class JoinRoomBc
    {
        public uint acctid;
        public uint job;
        public uint level;
        public uint plvl;
        public string name;
        public string picspath;
        public uint pf;
        public string guildname;
        public uint guildmark1;
        public uint guildmark2;
        public uint blessingbuffstep;
        public uint ai;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_MatchingStart under CMD.C_MATCHING_START.
    /// </summary>
    public class MatchingStartReq
    {
        public uint stageid;
        public uint gametype;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.MatchingStartHandler under CMD.C_MATCHING_START.
    /// </summary>
    public class MatchingStartAns
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_MatchingStop under CMD.C_MATCHING_STOP.
    /// </summary>
    public class MatchingStopReq
    {
        public uint roomid;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.MatchingStopHandler under CMD.C_MATCHING_STOP.
    /// </summary>
    public class MatchingStopAns
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ExitRoom under CMD.C_EXIT_ROOM.
    /// </summary>
    public class ExitRoomReq
    {
        public uint acctid;
        public uint roomid;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ExitRoomHandler under CMD.C_EXIT_ROOM.
    /// </summary>
    public class ExitRoomAns
    {
        public uint result;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ExitRoomBcHandler under CMD.S_EXIT_ROOM_BC.
    /// </summary>
    public class ExitRoomBc
    {
        public uint acctid;
        public uint hostid;
        public uint superpeerid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChatRoom under CMD.C_CHAT_ROOM.
    /// </summary>
    public class ChatRoomReq
    {
        public uint roomid;
        public string message;
        public uint emoticon;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ChatRoomBcHandler under CMD.S_CHAT_ROOM_BC.
    /// </summary>
    public class ChatRoomBc
    {
        public string nickname;
        public string message;
        public uint emoticon;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_AiAddRoom under CMD.C_AI_ADD_ROOM.
    /// </summary>
    public class AiAddRoomReq
    {
        public uint roomid;
        public uint job;
        public uint level;
        public uint plvl;
        public uint slot;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.AiAddRoomHandler under CMD.C_AI_ADD_ROOM.
    /// </summary>
    public class AiAddRoomAns
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_AiDelRoom under CMD.C_AI_DEL_ROOM.
    /// </summary>
    public class AiDeleteRoomReq
    {
        public uint roomid;
        public uint job;
        public uint stageid;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.AiDeleteRoomBcHandler under CMD.S_AI_DELETE_ROOM_BC.
    /// </summary>
    public class AiDeleteRoomBc
    {
        public uint acctid;
        public uint job;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeStage under CMD.C_CHANGE_STAGE.
    /// </summary>
    public class ChangeStageReq
    {
        public uint stageid;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ChangeStageBcHandler under CMD.S_CHANGE_STAGE_BC.
    /// </summary>
    public class ChangeStageBc
    {
        public uint stageid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeStageClear under CMD.C_CHANGE_STAGECLEAR.
    /// </summary>
    public class ChangeStageClearReq
    {
        public uint type;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ChangeStageClearBcHandler under CMD.S_CHANGE_STAGECLEAR_BC.
    /// </summary>
    public class ChangeStageClearBc
    {
        public uint type;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_GameStart under CMD.C_GAME_START.
    /// </summary>
    public class GameStartReq
    {
        public uint stageid;
        public uint gametype;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.GameStartBcHandler under CMD.S_GAME_START_BC.
    /// </summary>
    public class GameStartBc
    {
        public uint gametype;
        public uint stageid;
        public uint cleartype;
        public uint superpeerid;
        public List<StartGamePlayerData> players = new List<StartGamePlayerData>();
        public List<tEventData> timeevt = new List<tEventData>();
        public List<uint> seasonevt = new List<uint>();
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.TicketNoticeBcHandler under CMD.S_TICKET_NOTICE_BC.
    /// </summary>
    public class TicketNoticeBc
    {
        public List<uint> acctlists = new List<uint>();
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.StageNoticeBcHandler under CMD.S_STAGE_NOTICE_BC.
    /// </summary>
    public class StageNoticeBc
    {
        public List<uint> acctlists = new List<uint>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_GameLoaded under CMD.C_GAME_LOADED.
    /// </summary>
    public class GameLoadedReq
    {
        public uint loaded;
        public string skilllist;
        public List<uint> bufflist = new List<uint>();
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.GameLoadedBcHandler under CMD.S_GAME_LOADED_BC.
    /// </summary>
    public class GameLoadedBc
    {
        public uint acctid;
        public uint result;
        public uint buffcnt;
        public List<uint> bufflist = new List<uint>();
        public uint coin;
        public uint ruby;
        public uint blessingbuffstep;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_GameEnd under CMD.C_GAME_END.
    /// </summary>
    public class GameEndReq
    {
        public uint stageid;
        public uint result;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.GameEndBcHandler under CMD.S_GAME_END_BC.
    /// </summary>
    public class GameEndBc
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Revive under CMD.C_REVIVE.
    /// </summary>
    public class ReviveReq
    {
        public string revivednm;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ReviveHandler under CMD.C_REVIVE.
    /// </summary>
    public class ReviveAns
    {
        public uint result;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ReviveBcHandler under CMD.S_REVIVE_BC.
    /// </summary>
    public class ReviveBc
    {
        public string playernm;
        public string revivednm;
        public uint rubyamt;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeUsrState under CMD.C_CHANGE_USR_STATE.
    /// </summary>
    public class ChangeUsrStateReq
    {
        public uint state;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ChangeUsrStateBcHandler under CMD.S_CHANGE_USR_STATE_BC.
    /// </summary>
    public class ChangeUsrStateBc
    {
        public uint acctid;
        public uint state;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_BuyBlessingBuff under CMD.C_BUY_BLESSING_BUFF.
    /// </summary>
    public struct BuyBlessingBuffReq
    {
        public uint acctid;
        public uint moneytype;
        public uint buffstep;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.BuyBlessingBufHandler under CMD.C_BUY_BLESSING_BUFF.
    /// </summary>
    public class BuyBlessingBuffAns
    {
        public uint moneytype;
        public uint goldamt;
        public uint buffstep;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.BuyBlessingBuffBcHandler under CMD.S_BUY_BLESSING_BUFF_BC.
    /// </summary>
    public class BuyBlessingBuffBc
    {
        public uint acctid;
        public uint buffstep;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PlayerLevelUp under CMD.C_PLAYER_LVUP.
    /// </summary>
    public struct PlayerLevelUp
    {
        public uint level;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_AllHeroDown under CMD.C_ALL_HERO_DOWN.
    /// </summary>
    public struct AllHeroDownReq
    {
        public uint result;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.AllHeroDownBcHandler under CMD.S_ALL_HERO_DOWN_BC.
    /// </summary>
    public class AllHeroDownBc
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ReGameStart under CMD.C_REGAME_START.
    /// </summary>
    public struct ReGameStartReq
    {
        public uint acctid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ReservedExitRoom under CMD.C_RESERVE_EXIT_ROOM.
    /// </summary>
    public struct ReservedExitRoomReq
    {
        public uint flag;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ReservedExitRoomBcHandler under CMD.S_RESERVE_EXIT_ROOM_BC.
    /// </summary>
    public class ReservedExitRoomBc
    {
        public uint acctid;
        public uint flag;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_WaitRoomList under CMD.C_WAITROOM_LIST.
    /// </summary>
    public struct WaitRoomListReq
    {
        public uint acctid;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.WaitRoomListHandler under CMD.C_WAITROOM_LIST.
    /// </summary>
    public class WaitRoomListAns
    {
        public List<RoomData> rooms = new List<RoomData>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeRoomName under CMD.C_CHANGE_ROOM_NAME.
    /// </summary>
    public struct ChangeRoomNameReq
    {
        public uint roomid;
        public string roomname;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ChangeRoomNameHandler under CMD.C_CHANGE_ROOM_NAME.
    /// </summary>
    public class ChangeRoomNameAns
    {
        public uint result;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ChangeRoomNameBcHandler under CMD.S_CHANGE_ROOM_NAME_BC.
    /// </summary>
    public class ChangeRoomNameBc
    {
        public string roomname;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PVEGameReady under CMD.C_PVE_GAME_READY.
    /// </summary>
    public struct PVEGameReadyReq
    {
        public uint acctid;
        public uint state;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.PVEReadyAnsHandler under CMD.C_PVE_GAME_READY.
    /// </summary>
    public class PVEGameReadyAns
    {
        public uint result;
        public uint state;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.PVEReadyBcHandler under CMD.S_PVE_GAME_READY_BC.
    /// </summary>
    public class PVEGameReadyBc
    {
        public uint acctid;
        public uint state;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_DeportRoom under CMD.C_DEPORT_ROOM.
    /// </summary>
    public struct DeportRoomReq
    {
        public uint gamemode;
        public uint roomid;
        public uint hostid;
        public uint acctid;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.DeportRoomAnsHandler under CMD.C_DEPORT_ROOM.
    /// </summary>
    public class DeportRoomAns
    {
        public uint result;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.DeportRoomBcHandler under CMD.S_DEPORT_ROOM_BC.
    /// </summary>
    public class DeportRoomBc
    {
        public uint acctid;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.DeportRoomInfHandler under CMD.S_DEPORT_ROOM_INF.
    /// </summary>
    public class DeportRoomInf
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeCharacter under CMD.C_CHANGE_CHARACTER.
    /// </summary>
    public class ChangeCharacterReq
    {
        public uint job;
        public uint level;
        public uint headcd;
        public uint facecd;
        public uint curjob;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ChangeCharacterAnsHandler under CMD.C_CHANGE_CHARACTER.
    /// </summary>
    public class ChangeCharacterAns
    {
        public uint result;
    }

    /// <summary>
    /// Read by TcpPartyNetworkHandler.ChangeCharacterBcHandler under CMD.S_CHANGE_CHARACTER_BC.
    /// </summary>
    public class ChangeCharacterBc
    {
        public uint acctid;
        public uint curjob;
        public RoomPlayerData player;
    }

    // --------------------------------------------------------------------------------------------
    // PvP and GvG server

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ConnectPvPServer under CMD.C_PVP_CONNECT_SERVER.
    /// </summary>
    public struct ConnectPvPServerReq
    {
        public uint acctid;
        public uint job;
        public uint level;
        public string name;
        public uint picsflag;
        public string picspath;
        public string victorymsg;
        public uint pvprank;
        public uint guildid;
        public uint guildmark1;
        public uint guildmark2;
        public string guildname;
        public uint headcd;
        public uint facecd;
        public uint attackpt;
        public uint defensept;
        public uint partyplay;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPPrivatePlayerDataBcHandler under
    /// CMD.S_PVP_PRIVATE_PLAYER_DATA_BC.
    /// </summary>
    public class PvPPrivatePlayerDataBc
    {
        public uint acctid;
        public uint job;
        public uint level;
        public uint plvl;
        public string name;
        public uint pf;
        public string picspath;
        public uint headcd;
        public uint facecd;
        public uint weekwincnt;
        public uint weekscore;
        public uint guildid;
        public string guildname;
        public uint guildmark1;
        public uint guildmark2;
        public List<EquipItem> items = new List<EquipItem>();
        public List<EquipCostumeItem> citems = new List<EquipCostumeItem>();
        public List<EquipPet> pets = new List<EquipPet>();
        public List<EquipItem> runes = new List<EquipItem>();
        public List<SkillList> skills = new List<SkillList>();
        public List<SkillList> guildskills = new List<SkillList>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPCreateRoom under CMD.C_PVP_CREATE_ROOM.
    /// </summary>
    public struct PvPCreateRoomReq
    {
        public uint gametype;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPCreateRoomHandler under CMD.C_PVP_CREATE_ROOM.
    /// </summary>
    public class PvPCreateRoomAns
    {
        public uint roomid;
        public uint gametype;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPJoinRoom under CMD.C_PVP_JOIN_ROOM.
    /// </summary>
    public struct PvPJoinRoomReq
    {
        public uint roomid;
        public uint gametype;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPJoinRoomHandler under CMD.C_PVP_JOIN_ROOM.
    /// </summary>
    public class PvPJoinRoomAns
    {
        public uint result;
        public uint roomid;
        public uint gametype;
        public List<RoomPlayerData> players = new List<RoomPlayerData>();
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPJoinRoomBcHandler under CMD.S_PVP_JOIN_ROOM_BC.
    /// </summary>
    public class PvPJoinRoomBc
    {
        public uint acctid;
        public uint job;
        public uint level;
        public uint plvl;
        public string name;
        public string picspath;
        public uint pf;
        public string guildname;
        public uint guildmark1;
        public uint guildmark2;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPPrivateMatching under CMD.C_PVP_PRIVATE_MATCHING.
    /// Read by TcpPvPNetworkHandler.PvPPrivateMatchingHandler under CMD.C_PVP_PRIVATE_MATCHING.
    /// </summary>
    public struct PvPPrivateMatchingReq
    {
        public uint gametype;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPPrivateMatchingStop under CMD.C_PVP_PRIVATE_MATCHING_STOP.
    /// </summary>
    public struct PvPPrivateMatchingStopReq
    {
        public uint roomid;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPPrivateMatchingStopHandler under
    /// CMD.C_PVP_PRIVATE_MATCHING_STOP.
    /// </summary>
    public class PvPPrivateMatchingStopAns
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPTeamMatching under CMD.C_PVP_TEAM_MATCHING.
    /// Read by TcpPvPNetworkHandler.PvPTeamMatchingHandler under CMD.C_PVP_TEAM_MATCHING.
    /// </summary>
    public struct PvPTeamMatchingReq
    {
        public uint gametype;
        public uint matchtype;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPTeamMatchingStop under CMD.C_PVP_TEAM_MATCHING_STOP.
    /// </summary>
    public struct PvPTeamMatchingStopReq
    {
        public uint roomid;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPTeamMatchingStopHandler under CMD.C_PVP_TEAM_MATCHING_STOP.
    /// </summary>
    public class PvPTeamMatchingStopAns
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPExitRoom under CMD.C_PVP_EXIT_ROOM.
    /// </summary>
    public class PvPExitRoomReq
    {
        public uint acctid;
        public uint roomid;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPExitRoomHandler under CMD.C_PVP_EXIT_ROOM.
    /// </summary>
    public class PvPExitRoomAns
    {
        public uint result;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPExitRoomBcHandler under CMD.S_PVP_EXIT_ROOM_BC.
    /// </summary>
    public class PvPExitRoomBc
    {
        public uint acctid;
        public uint hostid;
        public uint superpeerid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPRevive under CMD.C_PVP_REVIVE.
    /// </summary>
    public class PvPReviveReq
    {
        public uint acctid;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPReviveHandler under CMD.C_PVP_REVIVE.
    /// </summary>
    public class PvPReviveAns
    {
        public uint rubyamt;
        public uint wincnt;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPGameStart under CMD.C_PVP_GAME_START.
    /// </summary>
    public struct PvPGameStartReq
    {
        public uint gametype;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPGameStartBcHandler under CMD.S_PVP_GAME_START_BC.
    /// </summary>
    public class PvPGameStartBc
    {
        public uint gametype;
        public uint mapid;
        public uint cleartype;
        public uint superpeerid;
        public List<PvPPlayerData> players = new List<PvPPlayerData>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPGameLoaded under CMD.C_PVP_GAME_LOADED.
    /// </summary>
    public struct PvPGameLoadedReq
    {
        public uint delaytick;
        public uint tickcount;
        public uint loaded;
        public string skilllist;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPGameLoadedBcHandler under CMD.S_PVP_GAME_LOADED_BC.
    /// </summary>
    public class PvPGameLoadedBc
    {
        public uint acctid;
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPGameEnd under CMD.C_PVP_GAME_END.
    /// </summary>
    public struct PvPGameEndReq
    {
        public uint gametype;
        public uint acctid;
        public uint result;
        public uint hp;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPGameEndBcHandler under CMD.S_PVP_GAME_END_BC.
    /// </summary>
    public class PvPGameEndBc
    {
        public uint acctid;
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPTeamGameEnd under CMD.C_PVP_TEAM_GAME_END.
    /// </summary>
    public struct PvPTeamGameEndReq
    {
        public uint gametype;
        public uint winteamid;
        public List<uint> acctptlist;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPTeamGameEndBcHandler under CMD.S_PVP_TEAM_GAME_END_BC.
    /// </summary>
    public class PvPTeamGameEndBc
    {
        public List<PvPTeamScore> players = new List<PvPTeamScore>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PvPChatRoom under CMD.C_PVP_CHAT_ROOM.
    /// </summary>
    public struct PvPChatRoomReq
    {
        public uint roomid;
        public string message;
        public uint emoticon;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPChatRoomBcHandler under CMD.S_PVP_CHAT_ROOM_BC.
    /// </summary>
    public class PvPChatRoomBc
    {
        public string nickname;
        public string message;
        public uint emoticon;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.PvPChangeHostHandler under CMD.S_PVP_CHANGE_HOST.
    /// </summary>
    public class PvPChangeHost
    {
        public uint roomid;
        public uint acctid;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.NoticeMatchingHandler under CMD.S_NOTICE_MATCHING_BC.
    /// </summary>
    public class NoticeMatchingBc
    {
        public uint onoff;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_GvGJoin under CMD.C_GUILD_GAME_GV_JOIN.
    /// </summary>
    public struct GvGJoinReq
    {
        public uint roomid;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.GvGJoinHandler under CMD.C_GUILD_GAME_GV_JOIN.
    /// </summary>
    public class GvGJoinAns
    {
        public List<RoomPlayerData> players = new List<RoomPlayerData>();
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.GvGJoinBcHandler under CMD.S_GUILD_GAME_GV_JOIN_BC.
    /// </summary>
    public class GvGJoinBc
    {
        public string name;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_GvGEnd under CMD.C_GUILD_GAME_GV_END.
    /// </summary>
    public struct GvGEndReq
    {
        public uint winteamid;
        public uint totalhp;
        public uint curhp;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.GvGEndHandler under CMD.C_GUILD_GAME_GV_END.
    /// </summary>
    public class GvGEndAns
    {
        public uint result;
    }

    /// <summary>
    /// Read by TcpPvPNetworkHandler.GvGEndBcHandler under CMD.S_GUILD_GAME_GV_END_BC.
    /// </summary>
    public class GvGEndBc
    {
        public uint winguildid;
        public uint winnerscore;
        public uint loserscore;
    }

    // --------------------------------------------------------------------------------------------
    // Town server

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ConnectTownServer under CMD.C_TOWN_LOGIN.
    /// </summary>
    public struct ConnectTownServerReq
    {
        public uint acctid;
        public uint job;
        public uint level;
        public string name;
        public uint headcd;
        public uint facecd;
        public uint guildid;
        public uint guildmark1;
        public uint guildmark2;
        public string guildname;
        public uint country;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.ConnectTownServerHandler under CMD.C_TOWN_LOGIN.
    /// </summary>
    public class ConnectTownServerAns
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_EnterTown under CMD.C_TOWN_ENTER_REQ.
    /// </summary>
    public struct EnterTownReq
    {
        public uint townid;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.EnterTownHandler under CMD.C_TOWN_ENTER_REQ.
    /// </summary>
    public class EnterTownAns
    {
        public uint townid;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ExitTown under CMD.C_TOWN_EXIT_REQ.
    /// </summary>
    public struct ExitTownReq
    {
        public uint state;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.ExitTownHandler under CMD.C_TOWN_EXIT_REQ.
    /// </summary>
    public class ExitTownAns
    {
        public uint state;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.ExitTownBcHandler under CMD.S_TOWN_EXIT_BC.
    /// </summary>
    public class ExitTownBc
    {
        public uint acctid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_TownList under CMD.C_TOWN_LIST_REQ.
    /// </summary>
    public struct TownListReq
    {
        public uint acctid;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.TownListHandler under CMD.C_TOWN_LIST_REQ.
    /// </summary>
    public class TownListAns
    {
        public List<TownInfo> townlists = new List<TownInfo>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeTown under CMD.C_TOWN_CHANGE_REQ.
    /// </summary>
    public struct ChangeTownReq
    {
        public uint townid;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.ChangeTownHandler under CMD.C_TOWN_CHANGE_REQ.
    /// </summary>
    public class ChangeTownAns
    {
        public uint townid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeCountryInTown under CMD.C_TOWN_COUNTRY_CHANGE_REQ.
    /// </summary>
    public struct ChangeCountryInTownReq
    {
        public uint country;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.ChangeCountryInTownHandler under CMD.C_TOWN_COUNTRY_CHANGE_REQ.
    /// </summary>
    public class ChangeCountryInTownAns
    {
        public uint result;
        public uint country;
        public uint townid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PlayerDetail under CMD.C_TOWN_PLAYER_DETAIL.
    /// </summary>
    public struct PlayerDetailReq
    {
        public List<uint> acctids;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.PlayerDetailHandler under CMD.C_TOWN_PLAYER_DETAIL.
    /// </summary>
    public class PlayerDetailAns
    {
        public List<PlayerDetail> ans = new List<PlayerDetail>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_TimeSync under CMD.C_TOWN_TIME_SYNC.
    /// </summary>
    public struct TimeSyncReq
    {
        public int gtime;
        public float ltime;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.TimeSyncHandler under CMD.C_TOWN_TIME_SYNC.
    /// </summary>
    public class TimeSyncAns
    {
        public float ltime;
        public long gtime;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_MoveTo under CMD.C_TOWN_MOVETO.
    /// </summary>
    public class MoveToReq
    {
        public int gtime;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Idle under CMD.C_TOWN_IDLE.
    /// </summary>
    public class IdleReq
    {
        public int gtime;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_SocialAction under CMD.C_TOWN_PLAYER_SOCIAL_ACTION.
    /// </summary>
    public class SocialActionReq
    {
        public uint action;
        public int gtime;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.MoveChunkBcHandler under CMD.S_TOWN_MOVE_CHUNK_BC.
    /// </summary>
    public class MoveChunkBc
    {
        public List<IdleUnit> idle = new List<IdleUnit>();
        public List<MoveUnit> move = new List<MoveUnit>();
        public List<StateUnit> state = new List<StateUnit>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_TownChatReq under CMD.C_TOWN_CHAT_REQ.
    /// </summary>
    public struct TownChatReq
    {
        public string nickname;
        public string message;
        public uint emoticon;
    }

    /// <summary>
    /// Read by TcpTownNetworkHandler.TownChatBcHandler under CMD.S_TOWN_CHAT_BC.
    /// </summary>
    public class TownChatBc
    {
        public uint acctid;
        public string nickname;
        public string message;
        public uint emoticon;
    }

    // --------------------------------------------------------------------------------------------
    // Chat (messenger) server. What the server passes on to other players comes
    // under the command of the request, in the request's own message.

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ConnectChatServer under CMD.C_MESSENGER_SERVER.
    /// </summary>
    public struct ConnectChatServerReq
    {
        public string picspath;
        public uint picsflag;
        public uint acctid;
        public string nickname;
        public uint job;
        public uint level;
        public uint plvl;
        public uint guildid;
        public uint guildmark1;
        public uint guildmark2;
        public string guildname;
        public uint sessionkey;
        public uint country;
    }

    /// <summary>
    /// Read by TcpChatNetworkHandler.ConnectChatServerHandler under CMD.C_MESSENGER_SERVER.
    /// </summary>
    public class ConnectChatServerAns
    {
        public uint result;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_HeartBeatChat under CMD.C_MESSENGER_HEART_BEAT.
    /// </summary>
    public struct HeartBeatChatReq
    {
        public uint acctid;
    }

    /// <summary>
    /// Read by TcpChatNetworkHandler.HeartBeatChatHandler under CMD.C_MESSENGER_HEART_BEAT.
    /// </summary>
    public class HeartBeatChatAns
    {
        public uint acctid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_NoticeAll under CMD.C_NOTICE_REQ_ALL.
    /// Sent by TcpSendHelper.sendMsg_NoticeAllTown under CMD.C_NOTICE_REQ_ALL.
    /// Read by TcpChatNetworkHandler.NoticeAllHandler under CMD.C_NOTICE_REQ_ALL.
    /// </summary>
    public struct NoticeAllReq
    {
        public string message;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Notice under CMD.C_NOTICE_REQ.
    /// Sent by TcpSendHelper.sendMsg_NoticeTown under CMD.C_NOTICE_REQ.
    /// Read by TcpChatNetworkHandler.NoticeHandler under CMD.C_NOTICE_REQ.
    /// </summary>
    public struct NoticeReq
    {
        public string msg1;
        public string msg2;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_NoticeRank under CMD.C_RANK_NOTICE_REQ.
    /// </summary>
    public struct NoticeRankReq
    {
        public string name;
        public int type;
        public int rank;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChannelChattingReq under CMD.C_CHANNEL_CHATTING_REQ.
    /// Read by TcpChatNetworkHandler.ChannelChattingHandler under CMD.C_CHANNEL_CHATTING_REQ.
    /// </summary>
    public struct ChannelChattingReq
    {
        public string nickname;
        public string message;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_WhisperChattingReq under CMD.C_WHISPER_CHATTING_REQ.
    /// </summary>
    public struct WhisperChattingReq
    {
        public string nickname;
        public string message;
    }

    /// <summary>
    /// Read by TcpChatNetworkHandler.WhisperChattingHandler under CMD.C_WHISPER_CHATTING_REQ.
    /// </summary>
    public class WhisperChattingAns
    {
        public string nickname;
        public string message;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeChannelReq under CMD.C_CHANNEL_CHANGE_REQ.
    /// </summary>
    public struct ChangeChannelReq
    {
        public string nickname;
        public uint channelid;
    }

    /// <summary>
    /// Read by TcpChatNetworkHandler.ChangeChannelHandler under CMD.C_CHANNEL_CHANGE_REQ.
    /// </summary>
    public class ChangeChannelAns
    {
        public uint result;
        public uint channelid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeCountryInChatReq under CMD.C_MESSENGER_COUNTRY_CHANGE_REQ.
    /// </summary>
    public struct ChangeCountryInChatReq
    {
        public uint country;
    }

    /// <summary>
    /// Read by TcpChatNetworkHandler.ChangeCountryInChatHandler under
    /// CMD.C_MESSENGER_COUNTRY_CHANGE_REQ.
    /// </summary>
    public class ChangeCountryInChatAns
    {
        public uint result;
        public uint country;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_FriendInviteCallReq under CMD.C_MESSENGER_INVITE_CALL.
    /// </summary>
    public struct FriendInviteCallReq
    {
        public string nickname;
        public tRFriendData info;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_FriendRejectCallReq under CMD.C_MESSENGER_REJECT_CALL.
    /// </summary>
    public struct FriendRejectCallReq
    {
        public string rejectednickname;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_FriendAcceptCallReq under CMD.C_MESSENGER_ACCEPT_CALL.
    /// </summary>
    public struct FriendAcceptCallReq
    {
        public string nickname;
        public uint expiredtm;
        public tRFriendData info;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_GameModeInviteCallReq under CMD.C_PARTY_INVITE_CALL.
    /// Read by TcpChatNetworkHandler.GameModeInviteCallHandler under CMD.C_PARTY_INVITE_CALL.
    /// </summary>
    public struct GameModeInviteCallReq
    {
        public uint roomid;
        public uint stageid;
        public string nickname;
        public string invitednickname;
        public uint gamemode;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_GameModeRejectCallReq under CMD.C_PARTY_REJECT_CALL.
    /// Sent by TcpSendHelper.sendMsg_GameModeInviteCancelCallReq under CMD.C_PARTY_INVITE_CANCEL_CALL.
    /// Read by TcpChatNetworkHandler.GameModeInviteCancelCallHandler under
    /// CMD.C_PARTY_INVITE_CANCEL_CALL.
    /// </summary>
    public struct GameModeRejectCallReq
    {
        public string nickname;
        public string invitingnickname;
        public uint gamemode;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_DisbandGuildNoticeReq under CMD.C_GUILD_DISBAND_NOTICE_REQ.
    /// </summary>
    public struct DisbandGuildNoticeReq
    {
        public uint guildid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_AcceptGuildNoticeReq under CMD.C_GUILD_ACCEPT_NOTICE_REQ.
    /// </summary>
    public struct AcceptGuildNoticeReq
    {
        public uint guildid;
        public string guildname;
        public string nickname;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_KickGuildNoticeReq under CMD.C_GUILD_KICK_NOTICE_REQ.
    /// </summary>
    public struct KickGuildNoticeReq
    {
        public uint guildid;
        public string guildname;
        public string nickname;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RejectGuildNoticeReq under CMD.C_GUILD_REJECT_NOTICE_REQ.
    /// </summary>
    public struct RejectGuildNoticeReq
    {
        public uint guildid;
        public string guildname;
        public string nickname;
    }

    public class RejectGuildNoticeAns
    {
        public uint guildid;
        public string guildname;
        public string nickname;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_GuildChatReq under CMD.C_GUILD_CHAT_REQ.
    /// Read by TcpChatNetworkHandler.GuildChatHandler under CMD.C_GUILD_CHAT_REQ.
    /// </summary>
    public struct GuildChatReq
    {
        public uint guildid;
        public string message;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_LeaveGuildNoticeReq under CMD.C_GUILD_LEAVE_NOTICE_REQ.
    /// </summary>
    public struct LeaveGuildNoticeReq
    {
        public uint guildid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_CreateGuildNoticeReq under CMD.C_GUILD_CREATE_NOTICE_REQ.
    /// </summary>
    public struct CreateGuildNoticeReq
    {
        public uint guildid;
        public uint guildmark1;
        public uint guildmark2;
        public string guildname;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeGuildNameNoticeReq under CMD.C_GUILD_CHANGE_NAME_REQ.
    /// </summary>
    public struct ChangeGuildNameNoticeReq
    {
        public uint guildid;
        public string guildnm;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeGuildMasterNoticeReq under CMD.C_GUILD_CHANGE_MASTER_REQ.
    /// </summary>
    public struct ChangeGuildMasterNoticeReq
    {
        public uint guildid;
        public string guildmaster;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeGuildMarkNoticeReq under CMD.C_GUILD_CHANGE_MARK_REQ.
    /// </summary>
    public struct ChangeGuildMarkNoticeReq
    {
        public uint guildid;
        public uint guildmark1;
        public uint guildmark2;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeGuildDoantionReq under CMD.C_GUILD_CHANGE_DONATION_REQ.
    /// </summary>
    public struct ChangeGuildDonationReq
    {
        public uint guildid;
        public uint donationamt;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_SiegeStartRelayReq under CMD.C_GVG_START_RELAY_REQ.
    /// </summary>
    public struct SiegeStartRelayReq
    {
        public uint agid;
        public uint dgid;
        public uint dacctid;
    }

    public class SiegeStartRelayBc
    {
        public uint agid;
        public uint dgid;
        public uint dacctid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_SiegeEndRelayBc under CMD.C_GVG_END_RELAY_REQ.
    /// </summary>
    public struct SiegeEndRelayReq
    {
        public uint agid;
        public uint dgid;
        public uint dacctid;
        public uint medal;
    }

    public class SiegeEndRelayBc
    {
        public uint agid;
        public uint dgid;
        public uint dacctid;
        public uint medal;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_CreateGroupReq under CMD.C_GROUP_CREATE_REQ.
    /// </summary>
    public struct CreateGroupReq
    {
        public string roomname;
    }

    /// <summary>
    /// Read by TcpChatNetworkHandler.CreateGroupHandler under CMD.C_GROUP_CREATE_REQ.
    /// </summary>
    public class CreateGroupAns
    {
        public uint roomid;
        public string roomname;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_InviteGroupReq under CMD.C_GROUP_INVITE_REQ.
    /// </summary>
    public struct InviteGroupReq
    {
        public uint inviteroomid;
        public string playername;
        public uint inviterjob;
    }

    /// <summary>
    /// Read by TcpChatNetworkHandler.InviteGroupBcHandler under CMD.S_GROUP_INVITE_BC.
    /// </summary>
    public class InviteGroupBc
    {
        public uint roomid;
        public string roomname;
        public string nickname;
        public uint job;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_AcceptGroupReq under CMD.C_GROUP_ACCEPT_REQ.
    /// </summary>
    public struct AcceptGroupReq
    {
        public uint roomid;
        public uint acctid;
    }

    /// <summary>
    /// Read by TcpChatNetworkHandler.AcceptGroupHandler under CMD.C_GROUP_ACCEPT_REQ.
    /// </summary>
    public class AcceptGroupAns
    {
        public uint roomid;
        public string roomname;
        public uint hostid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RefusalGroupReq under CMD.C_GROUP_REFUSAL_REQ.
    /// Read by TcpChatNetworkHandler.RefusalGroupHandler under CMD.C_GROUP_REFUSAL_REQ.
    /// </summary>
    public struct RefusalGroupReq
    {
        public uint roomid;
        public uint acctid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_LeaveGroupReq under CMD.C_GROUP_LEAVE_REQ.
    /// Read by TcpChatNetworkHandler.LeaveGroupHandler under CMD.C_GROUP_LEAVE_REQ.
    /// </summary>
    public struct LeaveGroupReq
    {
        public uint roomid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_DisbandGroupReq under CMD.C_GROUP_DISBAND_REQ.
    /// Read by TcpChatNetworkHandler.DisbandGroupHandler under CMD.C_GROUP_DISBAND_REQ.
    /// </summary>
    public struct DisbandGroupReq
    {
        public uint roomid;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_GroupChatReq under CMD.C_GROUP_CHAT_REQ.
    /// Read by TcpChatNetworkHandler.GroupChatHandler under CMD.C_GROUP_CHAT_REQ.
    /// </summary>
    public struct GroupChatReq
    {
        public uint roomid;
        public string nickname;
        public string message;
    }
}

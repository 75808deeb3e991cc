/*
 * Declares integer command codes and the fixed-shape message records that go with them, with no
 * executable logic of its own. PACKET holds the codes as int constants, clustered in numeric bands
 * by feature rather than in one ascending run. The structs after it are plain field bags named
 * with Req and Ans suffixes, whose fields carry an integer index attribute numbered from 0 in
 * declaration order, PacketSerializable in most places and MPF.Index in some. Nothing here links a
 * code to a struct or fills a field, so there is no shared state and no required call order. The
 * last two types carry no index attributes at all.
 */
using System;
using System.Collections.Generic;

namespace NetMessages
{
    /// <summary>
    /// Serves only as a holder for int constants; nothing here creates an instance. The members are
    /// const, so their values are copied into every calling assembly at compile time, and a changed
    /// number takes effect only after all users are rebuilt. The values are grouped by feature and
    /// are not declared in ascending order, yet across the whole list each value occurs once. A new
    /// code must therefore avoid every number already used, not just its neighbours.
    /// </summary>
    public struct PACKET
    {
        /// <summary>
        /// The opening block spans 101 to 136 with gaps: 104, 105, 111 to 114, 121, 124, 126 to 129
        /// and 135 have no constant in this list.
        /// </summary>
        public const int CMD_INVALID = 101;
        public const int CMD_PATCHING = 102;
        public const int CMD_SERVER_DOWN = 103;
        public const int CMD_PROMOTION_CHECK = 106;
        public const int CMD_MISP_REGISTER = 107;
        public const int CMD_MISP_TRANSFER = 108;
        public const int CMD_PLAY_PARK_AUTH = 116;
        public const int CMD_JALVAZA_AUTH = 117;
        public const int CMD_JALVAZA_REGISTER = 118;
        public const int CMD_ZALMEVIA_AUTH = 119;
        /// <summary>
        /// 109 and 110 are declared after 116 to 119, so reading the block top to bottom does not
        /// give numeric order; search by value when checking whether a number is free.
        /// </summary>
        public const int CMD_NET_STATUS = 109;
        public const int CMD_VERSION = 110;
        public const int CMD_NET_CHECK = 115;
        public const int CMD_CREATE_ACCOUNT = 120;
        public const int CMD_CREATE_NICKNAME = 122;
        public const int CMD_CHOICE_CHARACTER = 123;
        public const int CMD_LOGIN = 125;
        public const int CMD_TERM = 130;
        public const int CMD_BUY_CHARACTER = 131;
        public const int CMD_COUNT_CHARACTER = 132;
        public const int CMD_LEAVE_GAME = 133;
        public const int CMD_KAKAO_OPTION = 134;
        public const int CMD_RETURN_GAME = 136;

        /// <summary>
        /// The friend codes form one unbroken run from 279 to 290.
        /// </summary>
        public const int CMD_KAKAO_FRIEND_LIST = 279;
        public const int CMD_FRIEND_LIST = 280;
        public const int CMD_RECOMMEND_FRIENDS = 281;
        public const int CMD_INVITE_FRIEND = 282;
        public const int CMD_ACCEPT_FRIEND = 283;
        public const int CMD_REJECT_FRIEND = 284;
        public const int CMD_DELETE_FRIEND = 285;
        public const int CMD_FIND_FRIEND = 286;
        public const int CMD_GIVE_FRIEND_PT = 287;
        public const int CMD_KAKAO_INVITE_FRIEND = 288;
        public const int CMD_LINE_FRIEND_PT = 289;
        public const int CMD_GIVE_ALL_FRIEND_PT = 290;

        /// <summary>
        /// This block mixes ranges: 312 to 329 run in order, then 830, 550 and 560 appear among
        /// them before the guild codes from 410.
        /// </summary>
        public const int CMD_STAGE_LIST = 312;
        public const int CMD_ITEM_LIST = 313;
        public const int CMD_SKILL_LIST = 314;
        public const int CMD_MISSION_LIST = 315;
        public const int CMD_POSTBOX_LIST = 316;
        public const int CMD_PLAYER_INFO = 317;
        public const int CMD_REVIEW = 318;
        public const int CMD_EVENT_DAY = 319;
        public const int CMD_COSTUME_ITEM_LIST = 320;
        public const int CMD_CHALLENGE_LIST = 321;
        public const int CMD_CHALLENGE_COMPLETE = 322;
        public const int CMD_FREE_GATCHA = 323;
        public const int CMD_WAIT_ROOM_LIST = 324;
        public const int CMD_RUBY_HISTORY = 325;
        public const int CMD_CHARACTER_INFO = 326;
        public const int CMD_RUNE_LIST = 327;
        public const int CMD_INSTANCE_ITEM_LIST = 328;
        public const int CMD_PLAY_CNT = 329;
        /// <summary>
        /// 830 lies far outside the surrounding 3xx values, so code that groups commands by numeric
        /// band would not find it beside the list requests it is declared with.
        /// </summary>
        public const int CMD_TUTORIAL_STEP = 830;
        /// <summary>
        /// 550 and 560 sit near the pet action codes 570 to 574 declared further down, not near the
        /// list codes around them.
        /// </summary>
        public const int CMD_PET_LIST = 550;
        public const int CMD_TIME_EVENT_LIST = 560;
        /// <summary>
        /// Guild codes run without gaps from 410 to 435 and continue as the GvG codes 436 to 440,
        /// so guild and GvG together occupy 410 to 440.
        /// </summary>
        public const int CMD_CREATE_GUILD = 410;
        public const int CMD_DISBAND_GUILD = 411;
        public const int CMD_CHANGE_GUILD_MARK = 412;
        public const int CMD_CHANGE_GUILD_NAME = 413;
        public const int CMD_JOIN_GUILD_MEMBER = 414;
        public const int CMD_ACCEPT_GUILD_MEMBER = 415;
        public const int CMD_REJECT_GUILD_MEMBER = 416;
        public const int CMD_GUILD_MEMBER_LIST = 417;
        public const int CMD_JOIN_GUILD_MEMBER_LIST = 418;
        public const int CMD_GUILD_SKILL_LIST = 419;
        public const int CMD_CHANGE_GUILD_DESC = 420;
        public const int CMD_KICK_GUILD_MEMBER = 421;
        public const int CMD_LEAVE_GUILD = 422;
        public const int CMD_LEARN_GUILD_SKILL = 423;
        public const int CMD_RESET_GUILD_SKILL = 424;
        public const int CMD_GUILD_INFO = 425;
        public const int CMD_CANCEL_JOIN_GUILD = 426;
        public const int CMD_EXTEND_GUILD_MEMBER = 427;
        public const int CMD_SEARCH_GUILD = 428;
        public const int CMD_GUILD_RANK_LIST = 429;
        public const int CMD_CHANGE_GUILD_MASTER = 430;
        public const int CMD_CHARGE_GUILD_EXP = 431;
        public const int CMD_CHANGE_GUILD_MEM_LVL = 432;
        public const int CMD_DONATION_GUILD = 433;
        public const int CMD_LEVELUP_GUILD = 434;
        public const int CMD_GUILD_PVP_RANK_LIST = 435;

        public const int CMD_GVG_REQUEST = 436;
        public const int CMD_GVG_REQUEST_VIEW = 437;
        public const int CMD_GVG_REQUEST_CANCEL = 438;
        public const int CMD_GVG_MATCH_VIEW = 439;
        public const int CMD_GVG_END = 440;

        /// <summary>
        /// The shop block runs from 330 to 369 but skips 334 to 339. Four item codes in it, 700 to
        /// 703, come from a separate band.
        /// </summary>
        public const int CMD_SHOP = 330;
        public const int CMD_SHOP_PACKAGE = 331;
        public const int CMD_SHOP_PACKAGE_LIST = 332;
        public const int CMD_TW_VERIFY_BILLING = 333;
        public const int CMD_BUY_CHARGE = 340;
        public const int CMD_DRAW_ITEM  = 341;
        public const int CMD_SELL_ITEM  = 342;
        public const int CMD_EQUIP_ITEM  = 343;
        public const int CMD_SALVAGE_ITEM  = 344;
        public const int CMD_UNEQUIP_ITEM  = 345;
        public const int CMD_STRENGTH_ITEM  = 346;
        public const int CMD_MIX_ITEM  = 347;
        public const int CMD_EXPAND_SLOT  = 348;
        public const int CMD_BUY_RANDOM_BUFF = 349;
        public const int CMD_SELL_ITEM_CNT  = 350;
        public const int CMD_BUY_CASH       = 351;
        public const int CMD_COUPON  = 352;
        public const int CMD_CHANGE_PARTS_OPT  = 353;
        public const int CMD_CHANGE_PARTS_GROWTH  = 354;
        public const int CMD_EQUIP_COSTUME_ITEM  = 355;
        public const int CMD_UNEQUIP_COSTUME_ITEM  = 356;
        public const int CMD_SHOW_ITEM  = 357;
        public const int CMD_PRESENT_RUBY = 358;
        public const int CMD_PRESENT_BOX = 359;
        public const int CMD_ROULETTE = 360;
        public const int CMD_ITEM_LOCK = 361;
        public const int CMD_RANKUP_ITEM = 362;
        public const int CMD_SWAP_SUBEQUIP_ITEM = 363;
        public const int CMD_BUY_BLESSING_BUFF = 364;
        public const int CMD_EXIT_ROOM = 365;
        public const int CMD_AGE_FLAG = 366;
        /// <summary>
        /// 700 is declared between 366 and 367; with 701 to 703 further down it forms a small run
        /// outside the shop numbers.
        /// </summary>
        public const int CMD_ITEM_SKILL_UP = 700;
        public const int CMD_OPEN_RUNE_SLOT = 367;
        public const int CMD_EQUIP_RUNE_ITEM = 368;
        public const int CMD_UNEQUIP_RUNE_ITEM = 369;
        public const int CMD_USE_BUFF_ITEM = 701;
        public const int CMD_RUNE_SYNTHSIS = 702;
        public const int CMD_LIMIT_BREAK = 703;

        /// <summary>
        /// Tower codes take 370 to 375 in order.
        /// </summary>
        public const int CMD_IFTOWER_START = 370;
        public const int CMD_IFTOWER_END = 371;
        public const int CMD_IFTOWER_REWARD = 372;
        public const int CMD_IFTOWER_TOTAL_RANK = 373;
        public const int CMD_IFTOWER_KAKAO_RANK = 374;
        public const int CMD_IFTOWER_INSTANCE = 375;

        /// <summary>
        /// The raid and daily start/end pairs are adjacent (376/377 and 378/379). Their list codes,
        /// 383 and 382, come after the mission reward codes 380 and 381.
        /// </summary>
        public const int CMD_RAID_START = 376;
        public const int CMD_RAID_END = 377;
        public const int CMD_RAID_LIST = 383;

        public const int CMD_DAILY_START = 378;
        public const int CMD_DAILY_END = 379;
        public const int CMD_DAILY_LIST = 382;

        public const int CMD_MISSION_REWARD = 380;
        public const int CMD_MISSION_ALL_REWARD = 381;

        /// <summary>
        /// 384 has no constant; the postbox rewards take 385 and 386.
        /// </summary>
        public const int CMD_POSTBOX_REWARD = 385;
        public const int CMD_POSTBOX_ALL_REWARD = 386;

        public const int CMD_LEARN_SKILL = 390;

        //@pvp
        public const int CMD_PVP_PRIVATE_GAMEEND = 395;
        /// <summary>
        /// PvP codes cover 395 to 408 without gaps. 409 stays free, and the guild band starts right
        /// after at 410.
        /// </summary>
        public const int CMD_PVP_TEAM_GAMEEND = 396;
        public const int CMD_PVP_BATTLE_PT_REWARD = 397;

        public const int CMD_PVP_VICTORY_MSG = 398;
        public const int CMD_PVP_TOTAL_RANK = 399;
        public const int CMD_PVP_KAKAO_RANK = 400;
        public const int CMD_PVP_BUY_TICKET = 401;
        public const int CMD_PVP_PRIVATE_REWARD = 402;
        public const int CMD_PVP_TEAM_BATTLE_PT_REWARD = 403;
        public const int CMD_PVP_TEAM_TOTAL_RANK = 404;
        public const int CMD_PVP_TEAM_KAKAO_RANK = 405;
        public const int CMD_PVP_TEAM_REWARD = 406;
        public const int CMD_PVP_PRIVATE_INFO = 407;

        public const int CMD_PVP_TOP_RANK = 408;

        /// <summary>
        /// The game flow codes are 600, 601, 604 and 605; 602 and 603 have no constant in this
        /// list.
        /// </summary>
        public const int CMD_GAME_START = 600;
        public const int CMD_GAME_END = 601;
        public const int CMD_GAME_RESULTFAIL = 604;

        public const int CMD_REVIVE = 605;

        //advent-교단 MISP
        public const int CMD_ADVENT_LIST = 501;
        /// <summary>
        /// These advent codes, 501 to 503, share no numbers with the POS advent codes at 1101 to
        /// 1107.
        /// </summary>
        public const int CMD_ADVENT_START = 502;
        public const int CMD_ADVENT_END = 503;

        // 수련
        public const int CMD_TRAINING_START = 610;
        /// <summary>
        /// Training codes 610 to 613 follow the game flow numbers, separated from 605 only by the
        /// unused 606 to 609.
        /// </summary>
        public const int CMD_TRAINING_END = 611;
        public const int CMD_TRAINING_LIST = 612;
        public const int CMD_TRAINING_INSTANCE = 613;

        //공룡
        public const int CMD_EQUIP_PET = 570;
        /// <summary>
        /// Pet actions take 570 to 574; the pet list code is 550, declared earlier.
        /// </summary>
        public const int CMD_UNEQUIP_PET = 571;
        public const int CMD_STRENGTH_PET = 572;
        public const int CMD_MIX_PET = 573;
        public const int CMD_SUMMON_PET = 574;

        //@dev
        public const int CMD_DATA_CHECK = 900;

        // POS Advent
        public const int CMD_POS_ADVENT_INFO = 1101;
        /// <summary>
        /// The POS advent set spans 1101 to 1107 in order, and the siege set starts at 1111 after a
        /// gap of three.
        /// </summary>
        public const int CMD_POS_ADVENT_SELECT = 1102;
        public const int CMD_POS_ADVENT_START = 1103;
        public const int CMD_POS_ADVENT_END = 1104;
        public const int CMD_POS_ADVENT_RANK = 1105;
        public const int CMD_POS_ADVENT_REWARD = 1106;
        public const int CMD_POS_ADVENT_FRIEND_RANK = 1107;
        
        /// <summary>
        /// Siege codes run 1111 to 1124 in three sub-groups: information and log first, then start,
        /// end and ranking, then the formation and buff actions.
        /// </summary>
        public const int CMD_SIEGE_STATE_INFO = 1111;
        public const int CMD_SIEGE_READY_INFO = 1112;
        public const int CMD_SIEGE_SITUATION_INFO = 1113;
        public const int CMD_SIEGE_LOG = 1114;

        public const int CMD_SIEGE_START = 1115;
        public const int CMD_SIEGE_END = 1116;
        public const int CMD_SIEGE_RANK_LIST = 1117;
        public const int CMD_SIEGE_RANK_INFO = 1118;

        public const int CMD_SIEGE_BUY_FORMATION = 1119;
        public const int CMD_SIEGE_SELECT_FORMATION = 1120;
        public const int CMD_SIEGE_DISBAND_FORMATION = 1121;
        public const int CMD_SIEGE_BUY_BUFF = 1122;
        public const int CMD_SIEGE_SELECT_BUFF = 1123;
        /// <summary>
        /// 1124 is the highest value in the list, so a new band placed above it cannot collide with
        /// any existing code.
        /// </summary>
        public const int CMD_SIEGE_DISBAND_BUFF = 1124;
    }

    /// <summary>
    /// A string identifier plus the platform int that recurs in most requests below. No struct in
    /// the file declares initializers, so a default value of any of them holds null strings, null
    /// arrays and zero numbers.
    /// </summary>
    public struct CreateAccountReq
    {
        [PacketSerializable(0)]
        public string kakaoid;
        [PacketSerializable(1)]
        public int platform;
    }

    /// <summary>
    /// Answer shape with result first. ZalmeViaAuthAns has the same four indices and types, with
    /// masterid in place of kakaoid.
    /// </summary>
    public struct CreateAccountAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public string kakaoid;
        [PacketSerializable(3)]
        public string nicknm;
    }

    /// <summary>
    /// Shares acctid, platform, market and pushkey with CreateNickNameReq, but the indices differ:
    /// pushkey is 3 here and 4 there. A field's index must be read per struct, never assumed from
    /// its name.
    /// </summary>
    public struct CountCharacterReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int platform;
        [PacketSerializable(2)]
        public int market;
        [PacketSerializable(3)]
        public string pushkey; // fcm token
    }

    public struct CountCharacterAns
    {
        [PacketSerializable(0)]
        public int count;
    }

    /// <summary>
    /// The only request with both nickname and masterid. masterid at 5 is a string, as in
    /// AuthJalvaZaReq and ZalmeViaAuthReq, whereas ChangeGuildMasterReq's masterid is an int.
    /// </summary>
    public struct CreateNickNameReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public string nickname;
        [PacketSerializable(2)]
        public int platform;
        [PacketSerializable(3)]
        public int market;
        [PacketSerializable(4)]
        public string pushkey; // fcm token
        [PacketSerializable(5)]
        public string masterid;
    }

    /// <summary>
    /// Echoes acctid and nickname at 0 and 1, the same order as the first two fields of
    /// CreateNickNameReq.
    /// </summary>
    public struct CreateNickNameAns
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public string nickname;
    }

    /// <summary>
    /// ChoiceCharacterReq and BuyCharacterReq declare the same six fields with the same indices and
    /// types. A value of one maps onto the other field by field; only the type name tells them
    /// apart.
    /// </summary>
    public struct ChoiceCharacterReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public string nickname;
        [PacketSerializable(3)]
        public int headcd;
        [PacketSerializable(4)]
        public int facecd;
        [PacketSerializable(5)]
        public int platform;
    }

    /// <summary>
    /// Returns charjobcd, headcd and facecd at 0, 1 and 2, while the request holds them at 1, 3 and
    /// 4. The indices are renumbered, not carried over.
    /// </summary>
    public struct ChoiceCharacterAns
    {
        [PacketSerializable(0)]
        public int charjobcd;
        [PacketSerializable(1)]
        public int headcd;
        [PacketSerializable(2)]
        public int facecd;       
    }

    /// <summary>
    /// Its six fields match ChoiceCharacterReq index for index; editing one struct alone leaves the
    /// two shapes different.
    /// </summary>
    public struct BuyCharacterReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public string nickname;
        [PacketSerializable(3)]
        public int headcd;
        [PacketSerializable(4)]
        public int facecd;
        [PacketSerializable(5)]
        public int platform;
    }

    /// <summary>
    /// job is a plain int, so nothing in the type limits it to the values listed in its comment.
    /// cookie is the last field, at 4.
    /// </summary>
    public struct LoginReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public string picspath; //검증을 위한 경로
        [PacketSerializable(2)]
        public int job;         //0~3 로비 혹은 월드에서 귀환 3 튜토리얼
        [PacketSerializable(3)]
        public int platform;
        [PacketSerializable(4)]
        public string cookie; // kakao user_name
    }

    /// <summary>
    /// Carries both tokens and a nonce as strings. The answer below returns the two token strings
    /// at 0 and 1, the same indices MispTransferReq uses for them, so an answer's tokens line up
    /// with the transfer request's first two fields.
    /// </summary>
    public struct MispRegisterReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public string nickname;
        [PacketSerializable(2)]
        public string accesstoken; // misp access token
        [PacketSerializable(3)]
        public string idtoken;     // misp idtoken
        [PacketSerializable(4)]
        public string nonce;
        [PacketSerializable(5)]
        public int platform;
    }
    
    public struct MispRegisterAns
    {
        [PacketSerializable(0)]
        public string accesstoken; // misp access token
        [PacketSerializable(1)]
        public string idtoken;     // misp idtoken
    }
    
    /// <summary>
    /// Unlike MispRegisterReq, there is no acctid or nickname here; the two tokens lead and
    /// platform follows at 2.
    /// </summary>
    public struct MispTransferReq
    {
        [PacketSerializable(0)]
        public string accesstoken; // misp access token
        [PacketSerializable(1)]
        public string idtoken;     // misp idtoken
        [PacketSerializable(2)]
        public int platform;
    }

    /// <summary>
    /// Holds masterid and platform only. ZalmeViaAuthReq adds a token string at index 1, which
    /// pushes platform to 2.
    /// </summary>
    public struct AuthJalvaZaReq
    {
        [PacketSerializable(0)]
        public string masterid;
        [PacketSerializable(1)]
        public int platform;
    }

    public struct EventDayReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int skey;
        [PacketSerializable(2)]
        public int platform;
    }

    public struct ZalmeViaAuthReq
    {
        [PacketSerializable(0)]
        public string masterid;
        [PacketSerializable(1)]
        public string token;
        [PacketSerializable(2)]
        public int platform;
    }
    
    public struct ZalmeViaAuthAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public string masterid;
        [PacketSerializable(3)]
        public string nicknm;
    }
    
    /// <summary>
    /// The answer drops acctid and moves optiontype and optionvalue down to 0 and 1. Both stay
    /// ints, so any option encoding is numeric.
    /// </summary>
    public struct KaKaoOptionReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int optiontype;
        [PacketSerializable(2)]
        public int optionvalue;
    }

    public struct KaKaoOptionAns
    {
        [PacketSerializable(0)]
        public int optiontype;
        [PacketSerializable(1)]
        public int optionvalue;
    }

    /// <summary>
    /// Only the string id is sent, and the answer is a lone result int.
    /// </summary>
    public struct LeaveGameReq
    {
        [PacketSerializable(0)]
        public string kakaoid;
    }

    public struct LeaveGameAns
    {
        [PacketSerializable(0)]
        public int result;
    }

    /// <summary>
    /// kakaolist is a string array. In a default struct it is null rather than empty, so code
    /// reading it must handle both null and zero length.
    /// </summary>
    public struct KakaoFriendListReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public string snsid;
        [PacketSerializable(2)]
        public string[] kakaolist;
    }

    /// <summary>
    /// Friend list and stage list requests each carry nothing but acctid at 0.
    /// </summary>
    public struct FriendListReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    /// <summary>
    /// The answer repeats the three request fields after a leading result, shifting each up by one
    /// index: acctid from 0 to 1, invitedid from 1 to 2, invitednm from 2 to 3.
    /// </summary>
    public struct InviteFriendReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int invitedid;
        [PacketSerializable(2)]
        public string invitednm;
    }

    public struct InviteFriendAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public int invitedid;
        [PacketSerializable(3)]
        public string invitednm;
    }

    /// <summary>
    /// Request and answer have the same two int fields at the same indices, so the answer shape is
    /// a field-for-field match of the request.
    /// </summary>
    public struct DeleteFriendReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int deleteid;
    }

    public struct DeleteFriendAns
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int deleteid;
    }

    /// <summary>
    /// Looks a friend up by the string nicknm rather than by an id.
    /// </summary>
    public struct FindFriendReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public string nicknm;
    }

    public struct KakaoInviteFriendReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    /// <summary>
    /// LindFriendPtReq pairs with LineFriendPtAns only by its name stem. The request holds acctid
    /// and platform, and the answer a single int.
    /// </summary>
    public struct LindFriendPtReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int platform;
    }

    public struct LineFriendPtAns
    {
        [PacketSerializable(0)]
        public int fpt; // 파트 포인트
    }

    /// <summary>
    /// recvid sits at index 3 here and at 1 in the answer, where it follows expiretm, an int.
    /// </summary>
    public struct GiveFriendPtReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int recvid;
        [PacketSerializable(3)]
        public string nicknm;
    }

    public struct GiveFriendPtAns
    {
        [PacketSerializable(0)]
        public int expiretm; // 완료시간
        [PacketSerializable(1)]
        public int recvid;
    }

    /// <summary>
    /// Unlike GiveFriendPtReq there is no receiver id; snsflg takes index 2, with the values named
    /// in its comment.
    /// </summary>
    public struct GiveFriendAllPtReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int snsflg; // 0 : 카카오, 2 : 라인
        [PacketSerializable(3)]
        public string nicknm;
    }

    public struct StageListReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    /// <summary>
    /// The answer keeps itemid, lockflag and itemtype in the same relative order, each one index
    /// lower because acctid is removed.
    /// </summary>
    public struct LockItemReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int itemid;
        [PacketSerializable(2)]
        public int lockflag;    // 0 잠금이 안되어있으면 1을 보낸다 
        [PacketSerializable(3)]
        public int itemtype;    // 0 : 아이템  1: 룬
    }

    public struct LockItemAns
    {
        [PacketSerializable(0)]
        public int itemid;
        [PacketSerializable(1)]
        public int lockflag;    // 0 잠금이 안되어있으면 1을 보낸다
        [PacketSerializable(2)]
        public int itemtype;    // 0 : 아이템  1: 룬
    }

    /// <summary>
    /// Item, skill, mission and play count requests share the same single acctid field at 0.
    /// </summary>
    public struct ItemListReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    /// <summary>
    /// type and msg travel together as an int and a free-form string, and the answer is a lone
    /// result int.
    /// </summary>
    public struct DataCheckReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int type;
        [PacketSerializable(2)]
        public string msg;
    }

    public struct DataCheckAns
    {
        [PacketSerializable(0)]
        public int result;
    }

    /// <summary>
    /// nm is the only string; the other two fields are ints.
    /// </summary>
    public struct CharacterInfoReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int jobcd;
        [PacketSerializable(2)]
        public string nm;     // 캐릭터정보 생성전에만 사용
    }

    public struct SkillListReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    public struct MissionListReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    /// <summary>
    /// state is an int with no range given in this code.
    /// </summary>
    public struct PlayerInfoReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int state;
    }

    public struct PlayCntReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    public struct CostumeItemListReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    public struct ChallengeListReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    public struct ChallengeListAns
    {
        [PacketSerializable(0)]
        public int cd;
        [PacketSerializable(1)]
        public int cnt;
    }

    /// <summary>
    /// chcd in the request and nextchcd in the answer are both ints. The answer carries no result
    /// code, only that next value.
    /// </summary>
    public struct ChallengeCompleteReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int chcd;
        [PacketSerializable(2)]
        public int platform;
    }

    public struct ChallengeCompleteAns
    {
        [PacketSerializable(0)]
        public int nextchcd;
    }

    /// <summary>
    /// The request has acctid and platform, and the answer one int flag.
    /// </summary>
    public struct FreeGatchaReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int platform;
    }

    public struct FreeGatchaAns
    {
        [PacketSerializable(0)]
        public int gatchaflg;
    }

    /// <summary>
    /// Two flag ints sit between acctid and platform; as ints they are not limited to 0 and 1 by
    /// their type.
    /// </summary>
    public struct AgeFlagReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int acceptflg;
        [PacketSerializable(2)]
        public int marketalarmflg;
        [PacketSerializable(3)]
        public int platform;
    }

    #region Sx_Guild

    /// <summary>
    /// Carries two mark codes and two strings, with the master's name string at 4 and platform last
    /// at 5.
    /// </summary>
    public struct CreateGuildReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int markcd1;
        [PacketSerializable(2)]
        public int markcd2;
        [PacketSerializable(3)]
        public string guildnm;
        //GUILD MASTER이름
        [PacketSerializable(4)]
        public string guildmasternm;
        [PacketSerializable(5)]
        public int platform;
    }

    /// <summary>
    /// The answer reorders the fields: markcd1 moves from 1 in the request to 2 here, and guildnm
    /// from 3 to 5, after coinamt and dailyexp.
    /// </summary>
    public struct CreateGuildAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int coinamt;
        [PacketSerializable(2)]
        public int markcd1;
        [PacketSerializable(3)]
        public int markcd2;
        [PacketSerializable(4)]
        public int dailyexp;
        [PacketSerializable(5)]
        public string guildnm;
    }

    /// <summary>
    /// Disband, cancel-join and leave requests all place acctid at 0 and guildid at 1; only disband
    /// adds platform.
    /// </summary>
    public struct DisbandGuildReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;    
        [PacketSerializable(2)]
        public int platform;
    }

    public struct DisbandGuildAns
    {
        [PacketSerializable(0)]
        public int result;
    }

    public struct CancelJoinGuildReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
    }
    
    public struct CancelJoinGuildAns
    {
        [PacketSerializable(0)]
        public int guildid;
    }

    public struct LeaveGuildReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
    }
    
    public struct LeaveGuildAns
    {
        [PacketSerializable(0)]
        public int guildid;
    }

    /// <summary>
    /// The mark, name, description, master and member level changes each echo guildid at index 0 of
    /// their answers, followed by the changed values. The mark and name answers also add a currency
    /// amount int, rubyamt or coinamt.
    /// </summary>
    public struct ChangeGuildMarkReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int markcd1;
        [PacketSerializable(3)]
        public int markcd2;
        [PacketSerializable(4)]
        public int platform;
    }

    public struct ChangeGuildMarkAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int markcd1;
        [PacketSerializable(2)]
        public int markcd2;
        [PacketSerializable(3)]
        public int rubyamt;
    }

    public struct ChangeGuildNameReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public string guildnm;
        [PacketSerializable(3)]
        public int platform;
    }

    public struct ChangeGuildNameAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public string guildnm;
        [PacketSerializable(2)]
        public int coinamt;
    }

    /// <summary>
    /// masterid is an int here, not the string masterid used by the nickname and authentication
    /// requests; masternm holds the name separately.
    /// </summary>
    public struct ChangeGuildMasterReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int masterid;
        [PacketSerializable(3)]
        public string masternm;
        [PacketSerializable(4)]
        public int platform;
    }

    public struct ChangeGuildMasterAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int masterid;
        [PacketSerializable(2)]
        public string masternm;
    }

    /// <summary>
    /// The answer drops acctid and keeps guildid, memacctid and lvl in that order at 0 to 2.
    /// </summary>
    public struct ChangeGuildMemLvlReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int memacctid;
        [PacketSerializable(3)]
        public int lvl;
    }

    public struct ChangeGuildMemLvlAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int memacctid;
        [PacketSerializable(2)]
        public int lvl;
    }


    /// <summary>
    /// desc is at 2 and platform at 3; the blank line between them does not affect the indices.
    /// </summary>
    public struct ChangeGuildDescReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public string desc;

        [PacketSerializable(3)]
        public int platform;
    }

    public struct ChangeGuildDescAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public string desc;
    }

    /// <summary>
    /// Field order differs from the join and leave requests: kickacctid sits at 1 and guildid at 2,
    /// and the answer puts kickacctid first.
    /// </summary>
    public struct KickGuildMemberReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int kickacctid;
        [PacketSerializable(2)]
        public int guildid;
    }

    public struct KickGuildMemberAns
    {
        [PacketSerializable(0)]
        public int kickacctid;
        [PacketSerializable(1)]
        public int guildid;        
    }

    public struct JoinGuildMemberReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
    }

    public struct JoinGuildMemberAns
    {
        [PacketSerializable(0)]
        public int guildid;
    }

    /// <summary>
    /// maxno is returned at 1 as an int, and coinamt follows at 2.
    /// </summary>
    public struct ExtendGuildMemberReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int platform;
    }

    public struct ExtendGuildMemberAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int maxno;
        [PacketSerializable(2)]
        public int coinamt;
    }

    /// <summary>
    /// GuildMemberListReq and JoinGuildMemberListReq have the same two ints at the same indices;
    /// only the type name separates them.
    /// </summary>
    public struct GuildMemberListReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
    }

    public struct JoinGuildMemberListReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
    }

    /// <summary>
    /// type is an int, so other values than the two named in its comment are not excluded by the
    /// type.
    /// </summary>
    public struct GuildSkillListReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int type;        //type : 0 (사용 중인 guild skill list SX_GUILD_USED_SKILL, type : 1 (보유 중인 guild skill list SX_GUILD_HAVE_SKILL)
    }

    public struct GuildInfoReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    /// <summary>
    /// rankno appears in several rank-list requests (guild, guild PvP, tower, siege and POS
    /// advent), always as an int; here it follows acctid at 1.
    /// </summary>
    public struct GuildRankListReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int rankno;
    }

    /// <summary>
    /// The answer reports curruby and exp as ints after guildid.
    /// </summary>
    public struct ChargeGuildExpReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int platform;
    }

    public struct ChargeGuildExpAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int curruby;
        [PacketSerializable(2)]
        public int exp;
    }

    /// <summary>
    /// donation is sent as an int. The answer adds tdonation at 1 and puts donation at 2.
    /// </summary>
    public struct DonationGuildReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int donation;
    }

    public struct DonationGuildAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int tdonation;
        [PacketSerializable(2)]
        public int donation;
    }

    /// <summary>
    /// lvl is sent and echoed, and the answer places donation at 2 beside it.
    /// </summary>
    public struct LevelupGuildReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int lvl;
    }

    public struct LevelupGuildAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int lvl;
        [PacketSerializable(2)]
        public int donation;
    }

    public struct GuildPvPRankListReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int rankno;
    }

    /// <summary>
    /// The answer adds skilllvl, skillpt and usedskillpt after the echoed guildid and skillcd, all
    /// as ints.
    /// </summary>
    public struct LearnGuildSkillReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int skillcd;
        [PacketSerializable(3)]
        public int platform;
    }

    public struct LearnGuildSkillAns
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int skillcd;
        [PacketSerializable(2)]
        public int skilllvl;
        [PacketSerializable(3)]
        public int skillpt;
        [PacketSerializable(4)]
        public int usedskillpt;
    }

    /// <summary>
    /// member at index 2 is an array and is null in a default value until assigned.
    /// </summary>
    public struct GvGRequestReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public tGvGMeberData[] member;
    }

    public struct GvGRequestAns
    {
        [PacketSerializable(0)]
        public int result;
    }

    /// <summary>
    /// GvGReqestViewReq, GvGReqestCancelReq and GvGReqestCancelAns are spelled with Reqest, while
    /// GvGRequestReq and GvGRequestViewAns use Request. Any lookup by type name must use each
    /// spelling exactly as it stands.
    /// </summary>
    public struct GvGReqestViewReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
    }

    public struct GvGRequestViewAns
    {
        [PacketSerializable(0)]
        public tGvGMeberData[] member;        
    }

    /// <summary>
    /// The cancel, match view and end requests put guildid at 0 and acctid at 1, the reverse of
    /// GvGRequestReq and GvGReqestViewReq.
    /// </summary>
    public struct GvGReqestCancelReq
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int acctid;
    }

    public struct GvGReqestCancelAns
    {
        [PacketSerializable(0)]
        public int result;
    }

    public struct GvGMatchViewReq
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int acctid;
    }

    /// <summary>
    /// myteam and enemyteam share one element type, so the same handling applies to both sides. rid
    /// at 0 is an int.
    /// </summary>
    public struct GvGMatchViewAns
    {
        [PacketSerializable(0)]
        public int rid;
        [PacketSerializable(1)]
        public tGvGMatchMember[] myteam;
        [PacketSerializable(2)]
        public tGvGMatchMember[] enemyteam;
    }

    /// <summary>
    /// The longest GvG request has ints from 0 to 8 and the info array at 9. ishost and win are
    /// ints rather than bools, unlike the bool autoretry fields in the start requests.
    /// </summary>
    public struct GvGEndReq
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public int job;
        [PacketSerializable(3)]
        public int roomid;
        [PacketSerializable(4)]
        public int ishost;
        [PacketSerializable(5)]
        public int win;
        [PacketSerializable(6)]
        public int apt;
        [PacketSerializable(7)]
        public int dpt;
        [PacketSerializable(8)]
        public int pt;
        /// <summary>
        /// Like every array field in the file, info is null in a default value rather than empty.
        /// </summary>
        [PacketSerializable(9)]
        public tGvGGuildList[] info;
    }

    public struct GvGEndAns
    {
        [PacketSerializable(0)]
        public int result;
    }
    #endregion

    #region GvG_Siege
    /// <summary>
    /// The answer echoes ui at 0; in the request it comes ahead of acctid and guildid.
    /// </summary>
    public struct GvGSiegeStateInfoReq
    {
        [PacketSerializable(0)]
        public int ui;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public int guildid;
    }

    public struct GvGSiegeStateInfoAns
    {
        [PacketSerializable(0)]
        public int ui;
        [PacketSerializable(1)]
        public int s;
        [PacketSerializable(2)]
        public int l;
        [PacketSerializable(3)]
        public int e;
        [PacketSerializable(4)]
        public int ltc;
        [PacketSerializable(5)]
        public int rcnt;
    }

    /// <summary>
    /// Requests by guildid alone. The answer's pairing of a single value with an array reappears
    /// twice in GvGSiegeSituationInfoAns.
    /// </summary>
    public struct GvGSiegeReadyInfoReq
    {
        [PacketSerializable(0)]
        public int guildid;
    }

    public struct GvGSiegeReadyInfoAns
    {
        [PacketSerializable(0)]
        public tGvGSiegeGuildInfo info;
        [PacketSerializable(1)]
        public tGvGSiegeMemList[] gmi;
    }

    /// <summary>
    /// mgid and egid are both ints at 0 and 1.
    /// </summary>
    public struct GvGSiegeSituationInfoReq
    {
        [PacketSerializable(0)]
        public int mgid;
        [PacketSerializable(1)]
        public int egid;
    }

    /// <summary>
    /// result comes first, then two pairs with identical types at 1 and 2 and at 3 and 4, in the
    /// same order as mgid and egid in the request.
    /// </summary>
    public struct GvGSiegeSituationInfoAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public tGvGSiegeGuildInfo mg;
        [PacketSerializable(2)]
        public tGvGSiegeMemList[] mmi;
        [PacketSerializable(3)]
        public tGvGSiegeGuildInfo eg;
        [PacketSerializable(4)]
        public tGvGSiegeMemList[] emi;
    }

    public struct GvGSiegeLogReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
    }

    /// <summary>
    /// The answer holds result, an array, and stageid, which echoes the request's stageid at index
    /// 2 instead of 4.
    /// </summary>
    public struct GvGSiegeStartReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int jcd;
        [PacketSerializable(2)]
        public int enemyid;
        [PacketSerializable(3)]
        public int eguildid;
        [PacketSerializable(4)]
        public int stageid;
    }

    public struct GvGSiegeStartAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public tPvPPrivatePlayerDataBc[] epi;
        [PacketSerializable(2)]
        public int stageid;
    }

    /// <summary>
    /// The answer echoes iswin, gmc and type at 0 to 2, which are the request's last three fields
    /// at 3 to 5; iswin is an int, not a bool.
    /// </summary>
    public struct GvGSiegeEndReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int enemyid;
        [PacketSerializable(2)]
        public int eguildid;
        [PacketSerializable(3)]
        public int iswin;
        [PacketSerializable(4)]
        public int gmc;
        [PacketSerializable(5)]
        public int type;
    }

    public struct GvGSiegeEndAns
    {
        [PacketSerializable(0)]
        public int iswin;
        [PacketSerializable(1)]
        public int gmc;
        [PacketSerializable(2)]
        public int type;
    }

    public struct GvGSiegeRankListReq
    {
        [PacketSerializable(0)]
        public int rankno;
    }

    /// <summary>
    /// The field is spelled guildId here, while every other struct uses guildid, so code that sets
    /// it by name must use this casing.
    /// </summary>
    public struct GvGSiegeRankInfoReq
    {
        [PacketSerializable(0)]
        public int guildId;
    }

    /// <summary>
    /// Buy formation takes index and grididx. Select adds squad before them, and disband keeps
    /// squad and grididx but drops index.
    /// </summary>
    public struct GvGSiegeBuyFormationReq
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public int index;
        [PacketSerializable(3)]
        public int grididx;
    }

    public struct GvGSiegeSelectFormationReq
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public int squad;
        [PacketSerializable(3)]
        public int index;
        [PacketSerializable(4)]
        public int grididx;
    }

    public struct GvGSiegeDisbandFormationReq
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public int squad;
        [PacketSerializable(3)]
        public int grididx;
    }

    /// <summary>
    /// The buff requests mirror the formation ones without grid positions: buy has index, select
    /// has squad then index, disband has only squad.
    /// </summary>
    public struct GvGSiegeBuyBuffReq
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public int index;
    }

    public struct GvGSiegeSelectBuffReq
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public int squad;
        [PacketSerializable(3)]
        public int index;
    }

    public struct GvGSiegeDisbandBuffReq
    {
        [PacketSerializable(0)]
        public int guildid;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public int squad;
    }
    #endregion

    #region Game_Start_End
    //게임구분값 (규칙을 정해서 사용하시면 됩니다. ex. pvp_gameend 는 인터페이스가 다르므로 GAME_TYPE 1000, gamelog 는 1002 등... )
    public enum GAME_TYPE
    {
        /// <summary>
        /// DEFAULT is 0, which is also what an uninitialized GAME_TYPE holds. No struct in this
        /// file declares a GAME_TYPE field, so the enum applies only where code casts an int to it.
        /// </summary>
        DEFAULT = 0,
        DAILY = 1,
        TOWER = 2,
        RAID = 3,
    }

    /// <summary>
    /// GameStartReq, DailyStartReq, InfiniteTowerStartReq and AdventStartReq share acctid,
    /// charjobcd, charlvl, stagecd and skilllists at 0 to 4; after that their fields and indices
    /// differ.
    /// </summary>
    public struct GameStartReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int charlvl;
        [PacketSerializable(3)]
        public int stagecd;                   // 스테이지 ID
        /// <summary>
        /// Being a single string, the whole skill selection travels as one value. Following the
        /// format in the comment, "3003#30001(3)" splits on '#' into two entries, the second
        /// carrying 3 in parentheses.
        /// </summary>
        [PacketSerializable(4)]
        public string skilllists;             // 전투 중 사용할 스킬들을 설정한 문자열(스킬1(지속시간)#스킬2(지속시간)#...), ex) "3003#3004#3005#30001(3)#30002(4)#30003(5)"
        /// <summary>
        /// Assigning a GameStartReq copies the struct, but bufflists and rc are arrays, so both
        /// copies refer to the same arrays and an element changed through one shows in the other.
        /// </summary>
        [PacketSerializable(5)]
        public int[] bufflists;               // 장착중인 소모품 ID 리스트
        [PacketSerializable(6)]
        public int platform;
        /// <summary>
        /// rc is an int array here but a List&lt;int&gt; in GameEndReq; both are null by default.
        /// </summary>
        [PacketSerializable(7)]
        public int[] rc;
        [PacketSerializable(8)]
        public int dummyid;
        /// <summary>
        /// autoretry is last, at 9; DailyStartReq puts it at 8 because it has no dummyid.
        /// </summary>
        [PacketSerializable(9)]
        public bool autoretry;
    }

    /// <summary>
    /// Fields 0 to 16 use PacketSerializable and 17 to 18 use MPF.Index. GameResultFailReq and
    /// DailyEndReq reuse many of these names at other indices.
    /// </summary>
    public struct GameEndReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int charjobcd;         // 캐릭터 ID
        [PacketSerializable(2)]
        public int stagecd;           // 스테이지 ID
        [PacketSerializable(3)]
        public int rank;              // 랭크살파.
        /// <summary>
        /// gametype is a plain int, not GAME_TYPE, so nothing in its type ties it to that enum's
        /// members.
        /// </summary>
        [PacketSerializable(4)]
        public int gametype;          // 1 사냥, 2 무한의탑, 3 임무
        [PacketSerializable(5)]
        public int cleartm;           // 클리어타임
        [PacketSerializable(6)]
        public int playtm;            // 총 플레이 시간
        [PacketSerializable(7)]
        public int coin;              // 획득 코인
        [PacketSerializable(8)]
        public int exp;               // 획득 경험치(용병)
        [PacketSerializable(9)]
        public int iexp;              // 획득 경험치(장비)
        [PacketSerializable(10)]
        public int addcoin;           // 추가보상(코인박스 등)
        [PacketSerializable(11)]
        public int playerno;          // 1 or 3 (1p or 3p)
        [PacketSerializable(12)]
        public int[] useitems;        // 사용한 아이템 ID 리스트(ex: [2001, 2002])
        [PacketSerializable(13)]
        public double itembuff;       // 획득경험치,획득코인 버프,획득드랍 버프(ex: 15% 이면 0.15)
        [PacketSerializable(14)]
        public int platform;
        [PacketSerializable(15)]
        public int apt;
        [PacketSerializable(16)]
        public int dpt;
        /// <summary>
        /// plist and rc continue the numbering after dpt at 16 under MPF.Index. Both are
        /// List&lt;int&gt; and are null until assigned.
        /// </summary>
        [MPF.Index(17)]
        public List<int> plist;
        [MPF.Index(18)]
        public List<int> rc;
    }

    // 재도전 실패
    public struct GameResultFailReq
    {
        /// <summary>
        /// Holds many of GameEndReq's fields, renumbered: coin is 4 here and 7 there, and playerno
        /// is 8 against 11. There is no rank, cleartm, addcoin, itembuff, plist or rc.
        /// </summary>
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int charjobcd;         // 캐릭터 ID
        [PacketSerializable(2)]
        public int stagecd;           // 스테이지 ID
        [PacketSerializable(3)]
        public int gametype;          // 1 사냥, 2 무한의탑, 3 임무
        [PacketSerializable(4)]
        public int coin;              // 획득 코인
        [PacketSerializable(5)]
        public int exp;               // 획득 경험치(용병)
        [PacketSerializable(6)]
        public int iexp;              // 획득 경험치(장비)
        [PacketSerializable(7)]
        public int playtm;                    // 총 플레이 시간
        [PacketSerializable(8)]
        public int playerno;          // 1 or 3 (1p or 3p)
        [PacketSerializable(9)]
        public int[] useitems;        // 사용한 아이템 ID 리스트(ex: [2001, 2002])
        [PacketSerializable(10)]
        public int platform;
        [PacketSerializable(11)]
        public int apt;
        [PacketSerializable(12)]
        public int dpt;
    }
    #endregion
    
    #region 무한의 탑
    /// <summary>
    /// Same first five fields as GameStartReq, then platform at 5; there are no buff, rc or retry
    /// fields.
    /// </summary>
    public struct InfiniteTowerStartReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int charlvl;
        [PacketSerializable(3)]
        public int stagecd;                 // 스테이지 ID
        [PacketSerializable(4)]
        public string skilllists;           // 전투 중 사용할 스킬들을 설정한 문자열(스킬1(지속시간)#스킬2(지속시간)#...), ex) "3003#3004#3005#30001(3)#30002(4)#30003(5)"
        [PacketSerializable(5)]
        public int platform;                // 플랫폼
    }

    /// <summary>
    /// score takes the place of rank, and there are no experience fields; apt and dpt close the
    /// struct at 8 and 9.
    /// </summary>
    public struct InfiniteTowerEndReq
    {
        [PacketSerializable(0)]
        public int acctid;                  // 계정
        [PacketSerializable(1)]
        public int charjobcd;               // 캐릭터 ID
        [PacketSerializable(2)]
        public int stagecd;                 // 무한의탑 단 ID
        [PacketSerializable(3)]
        public int score;                   // 점수
        [PacketSerializable(4)]
        public int coin;                    // 획득 코인
        [PacketSerializable(5)]
        public int playtm;                  // 총 플레이 시간
        [PacketSerializable(6)]
        public int[] useitems;              // 사용한 아이템 ID 리스트(ex: [2001, 2002])
        [PacketSerializable(7)]
        public int platform;
        [PacketSerializable(8)]
        public int apt;
        [PacketSerializable(9)]
        public int dpt;
    }

    //이 구조체는 무한의탑에서 중간에 게임 저장시 사용하는 구조체입니다.
    public struct InfiniteTowerInstanceReq
    {
        /// <summary>
        /// Repeats the tower start fields at 0 to 4 but drops platform and adds apt, dpt and coin
        /// at 5 to 7, so its layout matches InfiniteTowerStartReq only up to index 4.
        /// </summary>
        [PacketSerializable(0)]
        public int acctid;                  // 계정
        [PacketSerializable(1)]
        public int charjobcd;               // 캐릭터 ID
        [PacketSerializable(2)]
        public int charlvl;                 // 캐릭터 레벨
        [PacketSerializable(3)]
        public int stagecd;                 // 무한의탑 단 ID
        [PacketSerializable(4)]
        public string skilllists;           // 전투 중 사용할 스킬들을 설정한 문자열(스킬1(지속시간)#스킬2(지속시간)#...), ex) "3003#3004#3005#30001(3)#30002(4)#30003(5)"
        [PacketSerializable(5)]
        public int apt;
        [PacketSerializable(6)]
        public int dpt;
        [PacketSerializable(7)]
        public int coin;                    // 획득 코인
    }

    /// <summary>
    /// rankno at 1 is the only difference from InfiniteTowerKaKaoRankReq, which holds acctid alone.
    /// </summary>
    public struct InfiniteTowerTotalRankReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int rankno;
    }
    
    public struct InfiniteTowerKaKaoRankReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }
    
    public struct InfiniteTowerRewardReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int platform;
    }

    /// <summary>
    /// The answer has result and rubyamt; no account id or platform is returned.
    /// </summary>
    public struct InfiniteTowerRewardAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int rubyamt;
        
    }
    #endregion

    #region job_mission
    public struct DailyListReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
    }

    /// <summary>
    /// Matches GameStartReq through platform at 6 and rc at 7, but has no dummyid, so autoretry
    /// sits at 8 here rather than 9.
    /// </summary>
    public struct DailyStartReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int charjobcd;         // 캐릭터 ID
        [PacketSerializable(2)]
        public int charlvl;           // 캐릭터 레벨
        [PacketSerializable(3)]
        public int stagecd;           // 미션 ID
        [PacketSerializable(4)]
        public string skilllists;     // 전투 중 사용할 스킬들을 설정한 문자열(스킬1(지속시간)#스킬2(지속시간)#...), ex) "3003#3004#3005#30001(3)#30002(4)#30003(5)"
        [PacketSerializable(5)]
        public int[] bufflists;       // 장착중인 소모품 ID 리스트
        [PacketSerializable(6)]
        public int platform;
        [PacketSerializable(7)]
        public int[] rc;
        [PacketSerializable(8)]
        public bool autoretry;
    }

    /// <summary>
    /// Compared with GameEndReq, gameresult takes index 4 in place of gametype, cleartm is absent,
    /// coin moves from 7 to 5, addcoin from 10 to 6, and week is added at 13. Indices 14 to 18 then
    /// line up with GameEndReq's.
    /// </summary>
    public struct DailyEndReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int charjobcd;         // 캐릭터 ID
        [PacketSerializable(2)]
        public int stagecd;           // 스테이지 ID
        [PacketSerializable(3)]
        public int rank;              // 랭크살파.
        [PacketSerializable(4)]
        public int gameresult;        // 0 실패 1 성공
        [PacketSerializable(5)]
        public int coin;              // 획득 코인
        [PacketSerializable(6)]
        public int addcoin;           // 추가보상(코인박스 등)
        [PacketSerializable(7)]
        public int exp;               // 획득 경험치(용병)
        [PacketSerializable(8)]
        public int iexp;              // 획득 경험치(장비)
        [PacketSerializable(9)]
        public int playtm;                    // 총 플레이 시간
        [PacketSerializable(10)]
        public int playerno;          // 1 or 3 (1p or 3p)
        [PacketSerializable(11)]
        public int[] useitems;        // 사용한 아이템 ID 리스트(ex: [2001, 2002])
        [PacketSerializable(12)]
        public double itembuff;       // 획득경험치,획득코인 버프,획득드랍 버프(ex: 15% 이면 0.15)
        /// <summary>
        /// week is an int, so values beyond the two named in its comment are not excluded by its
        /// type.
        /// </summary>
        [PacketSerializable(13)]
        public int week;              //0:일주일치,1:오늘(데일리일때만유효함)
        [PacketSerializable(14)]
        public int platform;
        [PacketSerializable(15)]
        public int apt;
        [PacketSerializable(16)]
        public int dpt;
        [MPF.Index(17)]
        public List<int> plist;
        [MPF.Index(18)]
        public List<int> rc;
    }

    /// <summary>
    /// mcd and lvl pick one reward, while MissionAllRewardReq replaces them with missiontype.
    /// </summary>
    public struct MissionRewardReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int mcd;               // mcd
        [PacketSerializable(2)]
        public int lvl;               // lvl
        [PacketSerializable(3)]
        public int platform;
    }

    public struct MissionAllRewardReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int missiontype;       // missiontype (1:일일임무,2:성장임무)
        [PacketSerializable(2)]
        public int platform;
    }
    
    public struct PostBoxListReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
    }

    /// <summary>
    /// mailid selects one entry; PostBoxAllRewardReq uses category instead and carries no character
    /// code.
    /// </summary>
    public struct PostBoxRewardReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int mailid;            // mailid
        [PacketSerializable(2)]
        public int charjobcd;         // 캐릭터id
        [PacketSerializable(3)]
        public int platform;
    }

    public struct PostBoxAllRewardReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int category;          // category
        [PacketSerializable(2)]
        public int platform;
    }

    /// <summary>
    /// buytype keeps index 3 in both this request and its answer, even though the fields around it
    /// change.
    /// </summary>
    public struct LearnSkillReq   // 스킬을 배울수 있실 레벨 초과(00000005)
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int charjobcd;         // 캐릭터 id
        [PacketSerializable(2)]
        public int skillcd;           // 캐릭터가 배우려는 스킬의 코드
        [PacketSerializable(3)]
        public int buytype;           // 뷰티타입 1:골드, 2기사단비용, 3: 루비
        [PacketSerializable(4)]
        public int platform;
    }

    /// <summary>
    /// charjobcd and skillcd are echoed at 0 and 1, and skilllvl is added at 2; money at 4 is an
    /// int.
    /// </summary>
    public struct LearnSkillAns   // 스킬을 배울수 있실 레벨 초과(00000005)
    {
        [PacketSerializable(0)]
        public int charjobcd;         // 캐릭터 id
        [PacketSerializable(1)]
        public int skillcd;           // 배운스킬코드
        [PacketSerializable(2)]
        public int skilllvl;          // 배운스킬레벨
        [PacketSerializable(3)]
        public int buytype;           // 소비 재화 종류(1:골드, 2기사단비용, 3: 루비)
        [PacketSerializable(4)]
        public int money;             // 소비 재화 수량 
    }
    
    #endregion

    #region PVP
    public struct PvPKakaoRankReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    #endregion
    /// <summary>
    /// Both status fields are ints, and the answer is a single result int.
    /// </summary>
    public struct NetStatusReq
    {
        [PacketSerializable(0)]
        public int maintenance;
        [PacketSerializable(1)]
        public int serveron;
    }

    public struct NetStatusAns
    {
        [PacketSerializable(0)]
        public int result;
    }

    #region  SHOP 
    /// <summary>
    /// Any method that takes one int[] and returns void can be bound to this delegate.
    /// </summary>
    public delegate void ShopResultCallback(int[] nRecousreID);

    /// <summary>
    /// A single member with value 3. Casting any other int to GOLD_SHOP still compiles and gives an
    /// unnamed value.
    /// </summary>
    public enum GOLD_SHOP
    {
        SELL_ITEM = 3
    }

    /// <summary>
    /// The values are not contiguous: 6, 9 to 27, 29 and 30 are not named. Enum casts do not check
    /// membership, so the int 6 becomes a CASH_SHOP with no name, and its ToString gives "6".
    /// </summary>
    public enum CASH_SHOP
    {
        ORDER_GACHA_ALL = 0,
        BUY_EQUIP_INVEN = 1,
        BUY_RANDOM_BUFF = 2,
        PURCHASE_SHOP_PACKAGE = 3,
        PURCHASE_SHOP_CHARGE = 4,
        ORDER_GACHA_POINT = 5,
        BUY_ARTIFACT_FROM_SHOP = 7,
        ORDER_GACHA_COMBO =8,
        UPGRADE_BUILDING_STORE = 28,
        BOX_CONTAINER = 31,
        BUG_ITEM_DURA = 32,
        SUMMON_PET = 33,
        BUY_CHARACTER = 34,
    }

    /// <summary>
    /// The answer keeps itemcd and the count, renaming itemcount to itemcnt, and puts type and
    /// money ahead of them.
    /// </summary>
    public struct BuyItemReq
    {
        [PacketSerializable(0)]
        public int acctid;    // 계정
        [PacketSerializable(1)]    // 구매를 시도하는 아이템의 코드
        public int itemcd;
        [PacketSerializable(2)]    // 구매 양
        public int itemcount;
        [PacketSerializable(3)]
        public int platform;
    }

    public struct BuyItemAns
    {
        [PacketSerializable(0)]
        public int type;    // 결제수단 1: 골드, 2: 루비
        [PacketSerializable(1)]
        public int money;   // 결제한 금액
        [PacketSerializable(2)]
        public int itemcd;  // 결제아이템 cd
        [PacketSerializable(3)]
        public int itemcnt; // 결제한 수량
    } 

    /// <summary>
    /// BuyChargeAns has the same type and money ints at 0 and 1 as BuyItemAns, followed by
    /// chargetype and chargecnt.
    /// </summary>
    public struct BuyChargeReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int itemcd;
        [PacketSerializable(2)]
        public int platform;
    }

    public struct BuyChargeAns
    {
        [PacketSerializable(0)]
        public int type;
        [PacketSerializable(1)]
        public int money;
        [PacketSerializable(2)]
        public int chargetype;
        [PacketSerializable(3)]
        public int chargecnt;
    }

    /// <summary>
    /// type is at 1 in the request and is echoed last, at 2, in the answer after slot and ruby.
    /// </summary>
    public struct ExpandSlotReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int type;
        [PacketSerializable(2)]
        public int platform;
    }

    public struct ExpandSlotAns
    {
        [PacketSerializable(0)]
        public int slot;
        [PacketSerializable(1)]
        public int ruby;
        [PacketSerializable(2)]
        public int type;
    }

    #endregion    

    #region Item_Skill 
    /// <summary>
    /// mitem at 4 uses MPF.Index while its neighbours use PacketSerializable, and it is a
    /// List&lt;int&gt; that is null until assigned. The index sequence 0 to 6 stays unbroken across
    /// the two attributes.
    /// </summary>
    public struct ItemSkillLevelUpReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int job;            // 직업코드
        [PacketSerializable(2)]
        public int siid;           // 메인 아이템 ID
        [PacketSerializable(3)]
        public int diid;           // 도우미 아이템 ID
        [MPF.Index(4)]
        public List<int> mitem;    // 재료 아이템 ID
        [PacketSerializable(5)]
        public int mt;             // 강화 타입 1 : 일반, 2 : 행운
        [PacketSerializable(6)]
        public int platform;
    }

    /// <summary>
    /// Holds the same siid and diid as ItemSkillLevelUpReq, but at 1 and 2, because there is no job
    /// field.
    /// </summary>
    public struct LimitBreakItemReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int siid;           // 메인 아이템 ID
        [PacketSerializable(2)]
        public int diid;           // 도우미 아이템 ID
    }

    /// <summary>
    /// All seven fields are ints; feeding and pack have no range given in this code.
    /// </summary>
    public struct UseBuffItemReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int id;
        [PacketSerializable(2)]
        public int charjobcd;
        [PacketSerializable(3)]
        public int feeding;
        [PacketSerializable(4)]
        public int pack;
        [PacketSerializable(5)]
        public int platform;
        [PacketSerializable(6)]
        public int itemid;
    }
    #endregion 

    #region COUPON
    /// <summary>
    /// couponid is a string, so a code with letters or leading zeros keeps its exact text.
    /// </summary>
    public struct CouponReq
    {
        [PacketSerializable(0)]
        public int acctid;    // 계정
        [PacketSerializable(1)]    // 스트링
        public string couponid;
        [PacketSerializable(2)]    
        public int platform;
    }
    #endregion

    #region BUY_CASH
    /// <summary>
    /// Shares market, kakaoid, originaljson and signature with BuyCashReq, but at 5, 7, 8 and 9
    /// rather than 3 to 6, because it also carries charjobcd, the receiver, the shop entry and a
    /// nickname.
    /// </summary>
    public struct PresentRubyReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int recvacctid;
        [PacketSerializable(3)]
        public int shopid;
        [PacketSerializable(4)]
        public int platform;
        [PacketSerializable(5)]
        public int market;
        [PacketSerializable(6)]
        public string nicknm;
        [PacketSerializable(7)]
        public string kakaoid;
        [PacketSerializable(8)]
        public string originaljson;
        [PacketSerializable(9)]
        public string signature;
    }

    /// <summary>
    /// The answer inserts recvacctid at 1, so shopid, rubyamt and signature each sit one index
    /// higher than in BuyCashAns.
    /// </summary>
    public struct PresentRubyAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int recvacctid;
        [PacketSerializable(2)]
        public int shopid;
        [PacketSerializable(3)]
        public int rubyamt;
        [PacketSerializable(4)]
        public string signature;
    }

    public struct PresentBoxReq
    {
        [PacketSerializable(0)]
        public int acctid;    // 계정
        [PacketSerializable(1)]    
        public int platform;
    }

    public struct BuyCashReq
    {
        [PacketSerializable(0)]
        public int acctid;    // 계정
        [PacketSerializable(1)]    // Cash 샵 상품 ID
        public int shopid;
        [PacketSerializable(2)]
        public int platform;
        [PacketSerializable(3)]    // 0: Kakao User Native Hash, 1: AOS IAP PID or iOS Transaction ID
        public int market;
        [PacketSerializable(4)]    // Kakao User Integer ID
        public string kakaoid;
        [PacketSerializable(5)]    // origin signature verification json data string
        public string originaljson;
        [PacketSerializable(6)]    // origin signature verification base64 data hash
        public string signature;
    }

    public struct BuyCashAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int shopid;
        [PacketSerializable(2)]
        public int rubyamt;
        [PacketSerializable(3)]
        public string signature;
    }
    
    #endregion

    #region XSLA_BLESSING_BUFF
    /// <summary>
    /// step is at 1 and type at 2, and the answer keeps that order at 0 and 1, with money after
    /// them.
    /// </summary>
    public struct BuyBlessingBuffReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]    // type 0 : 골드/mRate 1: 루비/eRate
        public int step;
        [PacketSerializable(2)]    // steptype
        public int type;
        [PacketSerializable(3)]    // platform
        public int platform;
    }

    public struct BuyBlessingBuffAns
    {
        [PacketSerializable(0)]
        public int step;
        [PacketSerializable(1)]
        public int type;
        [PacketSerializable(2)]
        public int money;
    }
    #endregion

    #region POPCORN_SHOP
    /// <summary>
    /// The request names no item, only acctid and platform; the answer returns buffid and coin as
    /// ints.
    /// </summary>
    public struct BuyRandomBuffReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int platform;
    }
    public struct BuyRandomBuffAns
    {
        [PacketSerializable(0)]
        public int buffid;
        [PacketSerializable(1)]
        public int coin;
    }
    #endregion SP_BUY_RANDOM_BUFF

    // Wait_Room
    #region  WAIT_ROOM
    public struct ExitRoomReq
    {
        /// <summary>
        /// Carries only acctid and platform.
        /// </summary>
        [PacketSerializable(0)]
        public int acctid;    // 계정
        [PacketSerializable(1)]
        public int platform;
    }
    #endregion

    #region POPCORN_SHOP
    /// <summary>
    /// PetListReq and InstanceItemListReq are both single-acctid requests, like the other list
    /// requests.
    /// </summary>
    public struct PetListReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    public struct InstanceItemListReq
    {
        [PacketSerializable(0)]
        public int acctid;    // 계정
    }
    
    #endregion

    #region Attaching_Implant_Skill
    /// <summary>
    /// Has no acctid, unlike EquipPetReq. The answer repeats all four fields at the same indices.
    /// </summary>
    public struct EquipItemReq
    {
        [PacketSerializable(0)]
        public int equipitemid;       // 장착될 장비 아이템
        [PacketSerializable(1)]
        public int unequipitemid;     // 장착 해제될 장비 아이템
        [PacketSerializable(2)]
        public int slot;              // 장착하는 슬롯의 자리수
        [PacketSerializable(3)]
        public int charjobcd;         // 캐릭터 코드
    }

    public struct EquipItemAns
    {
        [PacketSerializable(0)]
        public int equipitemid;       // 장착될 장비 아이템
        [PacketSerializable(1)]
        public int unequipitemid;     // 장착 해제될 장비 아이템
        [PacketSerializable(2)]
        public int slot;              // 장착하는 슬롯의 자리수
        [PacketSerializable(3)]
        public int charjobcd;         // 장착대상 케릭터.
    }

    /// <summary>
    /// acctid takes index 0, so equippetid, unequippetid, slot and charjobcd sit at 1 to 4, one
    /// above where EquipPetAns holds them.
    /// </summary>
    public struct EquipPetReq
    {
        [PacketSerializable(0)]
        public int acctid;            // 계정
        [PacketSerializable(1)]
        public int equippetid;        // 장착될 장비 아이템
        [PacketSerializable(2)]
        public int unequippetid;      // 장착 해제될 장비 아이템
        [PacketSerializable(3)]       // 장착하는 슬롯의 자리수
        public int slot;
        [PacketSerializable(4)]     // 장착 케릭터
        public int charjobcd;
    }

    public struct EquipPetAns
    {
        [PacketSerializable(0)]
        public int equippetid;        // 장착될 공룡
        [PacketSerializable(1)]
        public int unequippetid;      // 해제될 공룡
        [PacketSerializable(2)]       // 장착위치
        public int slot;
        [PacketSerializable(3)]
        public int charjobcd;         // 장착될케릭.
    }

    /// <summary>
    /// Same four fields and indices as EquipItemReq, and the answer again has an identical layout.
    /// </summary>
    public struct EquipCostumeItemReq
    {
        [PacketSerializable(0)]
        public int equipitemid;           // 장착될 코스튬
        [PacketSerializable(1)]
        public int unequipitemid;           // 해제될 코스튬
        [PacketSerializable(2)]
        public int slot;              // 장착하는 슬롯의 자리수
        [PacketSerializable(3)]
        public int charjobcd;         // 코스튬 아이템 대상 케릭터 코드
    }

    public struct EquipCostumeItemAns
    {
        [PacketSerializable(0)]
        public int equipitemid;           // 장착될 코스튬
        [PacketSerializable(1)]
        public int unequipitemid;         // 장착 해제될 코스튬
        [PacketSerializable(2)]
        public int slot;              // 장착하는 슬롯의 번호 (1~6)
        [PacketSerializable(3)]
        public int charjobcd;         // 코스튬 아이템 대상 케릭터 코드
    }

    /// <summary>
    /// No acctid or character code; three ints select the item, the rune and the slot.
    /// </summary>
    public struct EquipRuneItemReq
    {
        [PacketSerializable(0)]
        public int itemid;      // 모스*한 장비 아이템 id
        [PacketSerializable(1)]
        public int runeitemid;  // 장착될 룬 또는 0(장착)이면 장착된 것 unequip
        [PacketSerializable(2)]
        public int slot;        // 어느 슬롯에 장착할 것이냐
    }

    /// <summary>
    /// paytype comes ahead of itemid and slot, and all of them are ints.
    /// </summary>
    public struct OpenRuneSlotReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int paytype;     // 0 : 소모품 을 통한 slot open
        [PacketSerializable(2)]
        public int itemid;      // 소모품 아이템 id
        [PacketSerializable(3)]
        public int slot;        // 슬롯 넘버
        [PacketSerializable(4)]
        public int platform;
    }
    #endregion

    #region STRENGTH, MIXTURE
    /// <summary>
    /// ChangePartsOptionReq and ChangePartsGrowthReq share one layout. The growth answer returns ar
    /// as a double, the only fractional field in that group.
    /// </summary>
    public struct ChangePartsOptionReq
    {
        [PacketSerializable(0)]
        public int acctid;    // 계정
        [PacketSerializable(1)]
        public int itemid;    // 옵션을 변경하고자 하는 장비 아이템
    }

    public struct ChangePartsGrowthReq
    {
        [PacketSerializable(0)]
        public int acctid;    // 계정
        [PacketSerializable(1)]
        public int itemid;    // 성장을 변경하고자 하는 장비 아이템
    }

    public struct ChangePartsGrowthAns
    {
        [PacketSerializable(0)]
        public int goldamt;
        [PacketSerializable(1)]
        public int itemid;
        [PacketSerializable(2)]
        public double ar;
    }

    /// <summary>
    /// eid with ecnt, iid with icnt and cid with ccnt are six separate arrays. Nothing in the
    /// struct ties an id array's length to its count array, so any pairing by position is kept by
    /// the code that fills them. For example, eid {11, 12} with ecnt {1} leaves the second id
    /// without a count.
    /// </summary>
    public struct MixItemReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int srcitemid;    // 강화 대상 아이템 일반 강화 이면 0, 행운 강화, 각성 강화 이면 target item id
        [PacketSerializable(3)]
        public int[] eid;        // 강화에 사용될 장비 아이템 ID, bp
        [PacketSerializable(4)]
        public int[] ecnt;
        [PacketSerializable(5)]
        public int[] iid;        // 강화에 사용될 소비아이템 ID 
        [PacketSerializable(6)]
        public int[] icnt;
        [PacketSerializable(7)]
        public int[] cid;
        [PacketSerializable(8)]
        public int[] ccnt;
        [PacketSerializable(9)]
        public int platform;
    }

    /// <summary>
    /// Only the source pet id is sent; unlike MixItemReq there are no material arrays.
    /// </summary>
    public struct MixPetReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int srcpetid;    // 강화 대상 아이템 일반 강화 이면 0, 행운 강화, 각성 강화 이면 target item id
        [PacketSerializable(3)]
        public int platform;
    }
    #endregion

    #region POS_ADVENT
    public struct PosAdventInfoReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    /// <summary>
    /// diff is an int at 1.
    /// </summary>
    public struct PosAdventSelectReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int diff;
    }

    /// <summary>
    /// skilllists at 3 is the only string, and there is no platform field, unlike PosAdventEndReq,
    /// which ends with platform, apt and dpt at 8 to 10.
    /// </summary>
    public struct PosAdventStartReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int chapter;
        [PacketSerializable(3)]
        public string skilllists;
    }

    /// <summary>
    /// clear is an int rather than a bool; weekid and chapter are ints at 4 and 5.
    /// </summary>
    public struct PosAdventEndReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int score;
        [PacketSerializable(3)]
        public int clear;
        [PacketSerializable(4)]
        public int weekid;
        [PacketSerializable(5)]
        public int chapter;
        [PacketSerializable(6)]
        public int playtm;
        [PacketSerializable(7)]
        public int[] useitems;
        [PacketSerializable(8)]
        public int platform;
        [PacketSerializable(9)]
        public int apt;
        [PacketSerializable(10)]
        public int dpt;
    }

    public struct PosAdventRankReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int rankno;
    }

    public struct PosAdventRewardReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    public struct PosAdventFriendRankReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }
    #endregion


    #region 교단_MISP 
    public struct AdventListReq
    {
        [PacketSerializable(0)]
        public int acctid;
    }

    /// <summary>
    /// After the shared first five fields the layout diverges from GameStartReq: a byte array and
    /// an int array at 5 and 6, autoretry at 7, rc at 8, bufflists at 9 and platform last at 10.
    /// </summary>
    public struct AdventStartReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int charlvl;
        [PacketSerializable(3)]
        public int stagecd;
        [PacketSerializable(4)]
        public string skilllists;
        [PacketSerializable(5)]
        public byte[] id;
        [PacketSerializable(6)]
        public int[] ic;
        [PacketSerializable(7)]
        public bool autoretry;
        [PacketSerializable(8)]
        public int[] rc;
        [PacketSerializable(9)]
        public int[] bufflists;
        [PacketSerializable(10)]
        public int platform;
    }
    /// <summary>
    /// Adds gcoin, combokill and stylerating to the usual result fields. itembuff at 16 is a float
    /// here, whereas GameEndReq and DailyEndReq use double, and plist at 19 uses PacketSerializable
    /// instead of MPF.Index.
    /// </summary>
    public struct AdventEndReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int charjobcd;
        [PacketSerializable(2)]
        public int stagecd;
        [PacketSerializable(3)]
        public int rank;
        [PacketSerializable(4)]
        public int coin;
        [PacketSerializable(5)]
        public int gcoin;
        [PacketSerializable(6)]
        public int playtm;
        [PacketSerializable(7)]
        public int combokill;
        [PacketSerializable(8)]
        public int stylerating;
        [PacketSerializable(9)]
        public int[] useitems;
        [PacketSerializable(10)]
        public int platform;
        [PacketSerializable(11)]
        public int apt;
        [PacketSerializable(12)]
        public int dpt;
        [PacketSerializable(13)]
        public int gameresult;
        [PacketSerializable(14)]
        public int exp;
        [PacketSerializable(15)]
        public int iexp;
        [PacketSerializable(16)]
        public float itembuff;
        [PacketSerializable(17)]
        public int playerno;
        [PacketSerializable(18)]
        public int addcoin;
        [PacketSerializable(19)]
        public List<int> plist;
    }
    #endregion
    
    #region SPHINX 

    //어드벤처 자동 재시작을 위한 구조체 입니다.
    [Serializable]
    public class MpfDataRestart
    {
        /// <summary>
        /// A class, not a struct, marked [Serializable] and indexed with MPF.Index 0 to 6.
        /// RestartData below has the same fields without gtype or attributes, so copying into
        /// RestartData drops gtype, and a new MpfDataRestart filled from one has gtype 0 unless it
        /// is set.
        /// </summary>
        [MPF.Index(0)]
        public int acctid;
        [MPF.Index(1)]
        public int charjobcd;
        [MPF.Index(2)]
        public int charlvl;
        [MPF.Index(3)]
        public int stagecd;
        /// <summary>
        /// The class and the array are both reference types, so assigning rc from another object
        /// shares that array rather than copying its elements.
        /// </summary>
        [MPF.Index(4)]
        public int[] rc;
        [MPF.Index(5)]
        public int gtype;
        [MPF.Index(6)]
        public int platform;
    }

    //어드벤처 자동 재시작을 위한 로컬 구조체 입니다.
    public class RestartData
    {
        /// <summary>
        /// RestartData fields carry no index attributes, so nothing here fixes a numbering for
        /// them; platform is last, as in MpfDataRestart.
        /// </summary>
        public int acctid;
        public int charjobcd;
        public int charlvl;
        public int stagecd;
        public int[] rc;
        public int platform;
    }

    public struct AdventCoopLobbyHistory
    {
        /// <summary>
        /// Three plain fields with no index attributes, unlike most structs in the file; user_nick
        /// is null in a default value.
        /// </summary>
        public int user_lv;
        public string user_nick;
        public int job_cd;
    }
    #endregion
}

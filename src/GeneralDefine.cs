/*
 * Holds the game's global settings as public static fields of one static class: platform, login,
 * store and service switches that keep their initializer values, plus balance and UI values that
 * Init_BalanceData overwrites from the global reference table reached through
 * FileManager.findGlobalRefFromId. Every field is mutable shared state read directly by the rest
 * of the program, so a value read before Init_BalanceData runs is the default written here, and
 * one read after it is whatever the table supplied. Each table record exposes Min and Max; most
 * settings read Min, some read Max, and a few records feed two fields, one from each. Whole-number
 * settings and switches are taken from the record through an int cast, and a switch is on only
 * when that integer equals 1. Small nested enums carry fixed text, sound, job and content ids for
 * the PvP and guild screens.
 */
using UnityEngine;

public static class GeneralDefine
{
    /// <summary>
    /// Starts as null and is never assigned inside this class, so any reader has to cope with null
    /// until it is stored from outside.
    /// </summary>
    public static AndroidJavaObject m_AndroidJavaActivity = null;

    //공통 설정	-------------------------------------------------------------
    public static bool m_UseGooglePlay = true;
    public static string m_SubLanguagePrefName = "SubLanguage";         //Sub Language PrefrenceName
    
    public static string m_FriendUI_PrefabName = string.Empty;
    
    public static bool m_UseSubLanguage = false;

    /// <summary>
    /// These integration switches, like every field above the balance-data divider, are never
    /// written by Init_BalanceData, so their initializer values stand unless other code assigns
    /// them.
    /// </summary>
    public static bool m_UseFaceBook = true;
    public static bool m_bUseFacebookPublishInstall = true;
    public static bool m_bUseADBRIX = false;
    public static bool m_bUsePartyTrack = false;
    public static bool m_bUseAppsFlyer = true;
    public static bool m_bUseProfileImg = false;

    public static EnumDefine.EventBtnT m_EventBtnT = EnumDefine.EventBtnT.UseNotice;

    public static bool m_bUseNHNCrossPromotion = false;
    public static bool m_bHNHPokoPangSendLv3 = false;

    public static bool m_UseKakao = false;

    public static bool m_DebugNetMsg = false;

    /// <summary>
    /// Both start at the Min member of their enum and keep it until set from elsewhere;
    /// Init_BalanceData does not touch either one.
    /// </summary>
    public static EnumDefine.PlatformT m_PlatformT = EnumDefine.PlatformT.Min;
    public static EnumDefine.MarketT m_MarketT = EnumDefine.MarketT.Min;

    /// <summary>
    /// One builder instance is shared by every user of this class, so text appended by an earlier
    /// use remains until the builder is cleared.
    /// </summary>
    public static System.Text.StringBuilder m_SB = new System.Text.StringBuilder();
    /// <summary>
    /// Reference UI size of 1280 by 800, an aspect ratio of 1.6; a 1920 by 1080 screen has about
    /// 1.78, so its shape differs from this reference.
    /// </summary>
    public static int m_UIDefaultW = 1280;
    public static int m_UIDefaultH = 800;
	/// <summary>
	/// Both default to off and Min, and nothing in this class changes them.
	/// </summary>
	public static bool m_bNeedScreenAdjust = false;
    public static EnumDefine.ScreenAdjustT	m_ScreenAdjustT = EnumDefine.ScreenAdjustT.Min;

    public static int m_FrameRate = 60;         //기본 프레임. 디바이스 설정에 따른다

    /// <summary>
    /// A float, so a fractional limit such as 2.5 seconds can be set.
    /// </summary>
    public static float m_WWWTimeOutSec = 10.0f;
    
    public static string m_YDSDKGameName = "YOUR_YDSDK_GAME_NAME";
    public static string m_CafeEventURL = "http://m.cafe.example/ArticleList.nhn?search.clubid=00000000&search.menuid=19&search.boardtype=L";
    
    /// <summary>
    /// Starts at the LIVE member; only this initializer sets it within the class.
    /// </summary>
    public static EnumDefine.ServiceT	m_ServiceT = EnumDefine.ServiceT.LIVE;
    public static EnumDefine.BillingT	m_BillingT = EnumDefine.BillingT.Min;

    public static bool	m_bReviewOn	= false;	//iOS 어뷰징 리뷰 전략 Toggle.
    public static EnumDefine.ServerIPT	m_ServerIPType = EnumDefine.ServerIPT.None;	//엔진 스크립트에서 넘겨줄  서버IP Type

    public static bool m_bUseLoginUI = true;		//최초에 EDLoginControllerUI_Sorted를 이용하는
    public static bool m_bUseUUID = false;	//각 플랫폼의 Login API 이용하여 Login하고, UUID생성 할지.

    public static bool m_bUseMISP = false;
    public static bool m_bUseGPG = false;

    public static bool m_bCostumeShop = true;   //샀는데 진행 못한 코스튬 샵과 관련된 부분
    
    public static bool m_bBuyRuby = true;     //[EEControl_Main_Script.cs> Initialization()] false로 설정하면 무료충전소가 Support Btn으로 전환된다 
    
    public static string m_MISPPath = string.Empty;

    public static string	m_RedirectURL_Line = string.Empty;

    public static bool m_OneStoreDebugMode = false;

    // 발송한 보상에 Sender Msg Id
    public static int m_Kakao_Invite_Msgid = 0;
    public static int m_Kakao_Fpoint_Msgid = 0;
    public static int m_Kakao_Party_Msgid = 0;

    //인게임 설정 -------------------------------------------------------------
    public static bool m_BGMOff = false;
    public static bool m_SndOff = false;

    //Dev
    public static bool m_DevMonSpawnSkill = false;
    /// <summary>
    /// Developer switches that all start off and are not loaded from the table.
    /// </summary>
    public static bool m_DevAutoHpPotion = false;
    public static bool m_DevAutoMpPotion = false;

//================================= From_Balance Data ==============================================
    
    // General DATA ---------------------------------------------------------
    public static float m_AttTDmgUPRate = 0f;

    /// <summary>
    /// Like the other float fields in this block, zero until Init_BalanceData copies the table's
    /// Min value into it.
    /// </summary>
    public static float m_ComboCheckDelay = 0f;	
    public static float m_TotemSleepTimeMax = 0f;
	
    public static float m_PoisonDebuffTime = 0f;
    public static float m_IceDebuffTime = 0f;
    public static float m_FireDebuffTime = 0f;
    public static float m_ThunderDebuffTime = 0f;	
	
    public static float m_IceDebuffRate	= 0f;
    public static float m_FireDebuffRange = 0f;	
	
    public static float m_RushCoolTime = 0f;
    public static float m_RushHealRate = 0f;
    public static float m_RushDistanceRate = 0f;
	
    /// <summary>
    /// Not loaded from the table, so the 4 written here is the value every reader gets unless other
    /// code assigns it.
    /// </summary>
    public static int m_SkillSlotMax = 4;			//스킬 슬롯 최대ATT_TYPE_DEC
	
    public static int m_StuffBreakBuffCount = 0;
    public static float m_StuffBuffRate = 0f;
    public static float m_StuffHpUpPercent = 0f;
    public static float m_StuffMpUpPercent = 0f;

    /// <summary>
    /// These four have no initializer, so they hold 0 until Init_BalanceData fills them; each goes
    /// through an int cast, so a table value of 2.7 would be stored as 2.
    /// </summary>
    public static int m_PortionMaxNumInBattle;		//포션 최대 사용 가능 횟수
    public static int m_PortionCoolTime;		//포션 사용후 쿨타임
    public static int m_HPPortionHealP;		//HP포션 회복량
    public static int m_MPPortionHealP;		//MP포션 회복량

    public static float m_MUStartTime = 0f;
    public static float m_MUATTRate = 0f;
    public static float m_MUSPDRate = 0f;

    public static float m_StrengthUpOffValue = 0f;
    public static float m_ApplyRateInSubParts = 0f;

    //UI Setting
    public static int[] m_StageMaxInChapter = { -1, 15, 15, 15, 15, 20 };
    /// <summary>
    /// Fixed here and not read from the table, unlike m_MaxOpenGrade, which Init_BalanceData loads;
    /// the two are separate values.
    /// </summary>
    public static int m_MaxGrade = 7;
    public static int m_PartyUserCntMax = 3;
    public static int m_MiniShopBuffCntMax = 4;     //최대 버프 활성화 갯수.
    public static int m_3vs3TeamPlayerMax = 3;
    public static int m_LocalModeStateId = 1;
    /// <summary>
    /// No initializer, so it reads 0 until Init_BalanceData copies the table value in.
    /// </summary>
    public static int m_PartsNoticeGradeMin;
    public static float m_YellowDelayTime = 0.3f;
    public static float m_YellowGageSpeed = 5;

    public static float m_BattleInviteCoolTime = 60;

    public static int m_DisplayMajorVer = 1;
    
    public static string m_SkillRefreshByGuildmaster = "SkillRefreshByGuildmaster";

    // 로비에서의 UI preload를 사용하느냐.
    public static bool m_UsePreLoadUIInLobby = true;

    /// <summary>
    /// A Unity layer index; Unity allows 0 to 31, and a layer mask for it would be 1 &lt;&lt; 19 =
    /// 524288.
    /// </summary>
    public static int m_UIHideLayer = 19;

    // 슬롯용 장비 셋트 효과 마스크 갯수 = SlotUI를 몇개까지 찍을 것인가.
    public static int m_MaxPartsSetEffNum = 4;
    //포스트 어드밴트 시작 등급
    public static int m_MaxPosAdventPowerLv = 4;
    
    public static int m_EXPBuffPotion_MiniShopID = 4;
    public static int m_ATTBuffPotion_MiniShopID = 1;
    public static int m_DEFBuffPotion_MiniShopID = 2;

    // 타 유저가 상점에서 몇 초 이상 지나면 메인 로비로 나가게.
    public static float m_BackgroundLimitSec = 9999f;

    /// <summary>
    /// Both ranges start at 12 and 6 but are replaced by the table values when Init_BalanceData
    /// runs.
    /// </summary>
    public static float m_TownUserCullingRange = 12f;
    public static float m_TownPlayerCardCullingRange = 6f;
    /// <summary>
    /// Init_BalanceData writes the three entries in place from the keys m_TownUserLimits_0, _1 and
    /// _2 without replacing the array, so its length stays 3 and any reference already taken sees
    /// the new numbers.
    /// </summary>
    public static int[] m_TownUserLimits = { 30, 50, 100 };

    /// <summary>
    /// m_OpenTrainingTower is loaded from the key OPTT rather than from a key matching its name.
    /// </summary>
    public static float m_DebuffBlockCoolTime = 3f;
    public static bool m_OpenTrainingTower = false;

    /// <summary>
    /// Every PvP display switch in this group is overwritten by Init_BalanceData, so these defaults
    /// only apply before that call.
    /// </summary>
    public static bool m_bShowPvpVictoryMsg = false;
    public static bool m_bShowLobbyPvPBtn = false;
    public static bool m_bShowTeamPvpMenu = false;

    public static bool m_bShowPvPInfoInStatusView = false;

    public static bool m_bShowPvPSprAndLabel = false;
    public static float m_PvPDebuffDecRate = 0;                 // 스테이지 탭 PvP 버프치 감소(0.0f)
    public static bool m_bSellGrowStoneInShop = true;
    public static bool m_bRebirthInTraningTower = true;     // 스테이지 탭 이어하기
    public static bool m_bUseGoldShop = false;               // 실버상점에 골드 대신 Gold 사용

    public static bool m_UseCostumeSetBuff = false;

    public static bool m_bShowLobbyGuildBtn = true;
    
    /// <summary>
    /// Its type is EnumDefine.GuildCotentT, not the nested GuildContentT below; Init_BalanceData
    /// casts the table integer straight to it with no range check.
    /// </summary>
    public static EnumDefine.GuildCotentT m_GuildContentT = EnumDefine.GuildCotentT.LEVEL_MAX;

    // Guild content types after LEVEL_MAX (1): the unit guild hides score and fund, the tower guild
    // hides rank and score.
    public enum GuildContentT
    {
        /// <summary>
        /// A separate type from the EnumDefine.GuildCotentT held in m_GuildContentT, so comparing
        /// the two takes an int cast, for example (int)GuildContentT.UNIT == 2.
        /// </summary>
        UNIT = 2,
        Tower = 3,
    }

    // The general-user guild content hides score and fund in the entrust list.
    public enum ContentT
    {
        GeneralUser = 4,
    }

    public enum JOB_T
    {
        /// <summary>
        /// Takes the integer value of EnumDefine.JobT.Max as a constant, so it is fixed when
        /// compiled and follows that enum on each rebuild.
        /// </summary>
        MAX = (int)EnumDefine.JobT.Max,
    }

    // Text ids of the labels shared by the PvP screens.
    public enum ConstStringTable
    {
        /// <summary>
        /// The three status ids run 10, 11, 12 in a row, so COMMMON_STATUS_MIN plus 1 and plus 2
        /// give the ATT and DEF ids.
        /// </summary>
        COMMMON_STATUS_MIN = 10,
        COMMMON_STATUS_ATT = 11,
        COMMMON_STATUS_DEF = 12,
        COMMON_SCORE = 555,
        COMMON_CANCEL_BTN = 621,
        COMMON_PLACEMENTMATCH_REMAINDER_1 = 5469,
        COMMON_COMEBACK = 5470,
    }

    // Sound ids (SndDefine.m_SndSrcPaths) of the PvP match screen.
    public enum SoundData
    {
        PvP = 267,
        /// <summary>
        /// The two count sounds are consecutive ids, 274 and 275, with the victory sound next at
        /// 276.
        /// </summary>
        COUNT1 = 274,
        COUNT2 = 275,
        PvPVICTORY = 276,
    }

    /// <summary>
    /// Every switch from here to m_bUseFriendSpawn is overwritten by Init_BalanceData;
    /// m_bUseFriendSpawn reads the key FRSP instead of its own name.
    /// </summary>
    public static bool m_bInsertSpaceInMailDesc = false;
    
    public static bool m_bShowPartsLvUpInResultUI = true;
    public static bool m_bLimitPartsLvUp_ByCharLv = false;
    public static bool m_bUseOpenChapter = false;

    public static bool m_bUseChatCountry = false;

    public static bool m_bUseAttAndDefRounds = false;

    public static bool m_bTimeAttackFirstReward = false;

    public static bool m_bSubClassRevival = true;

    public static bool m_bGuildPVP = true;

    public static bool m_bUseFriendSpawn = true;

    public static int m_MaxOpenGrade = 6;   // 낮으면 5.0.x 에 대해서 대처되고, 크면 5.1.x 업데이트.
    /// <summary>
    /// Loaded from the table; the 10 written here only holds before Init_BalanceData.
    /// </summary>
    public static int m_ItemSkillMax = 10;

    public static int m_LastStageId = 240;              // 마왕성 1스테이지 ID.

    /// <summary>
    /// Also loaded from the table, along with m_LackSlotNum, m_ActiveSkillLvMax and
    /// m_CostumeOptionMax below.
    /// </summary>
    public static int m_GroupMaxJoinUser = 100;

    // 다수 타격 증폭 슬롯 갯수.
    public static int m_LackSlotNum = 3;
    // 액티브 스킬 만렙 확장
    public static int m_ActiveSkillLvMax = 12;
    // 코스튬 보유 효과 갯수. ( 7 이면 7개 )
    public static int m_CostumeOptionMax = 6;

    // 강화장 프로필에서 이름 표시 유무.
    public static bool m_bShowItemNameInUnit = false;

    /// <summary>
    /// Both widths come from the table; 96 and 210 are only the values before loading.
    /// </summary>
    public static int m_ItemPartsLabelWidthInParts = 96;
    public static int m_ItemPartsLabelWidthInItem = 210;

    // 부위옵션 변경, 보공 변경 버튼 표시 여부.
    public static bool m_bShowChangeOptionBtn = false;
    public static bool m_bShowChangeMaxAttDefBtn = false;


    /// <summary>
    /// Both sub-item limits are loaded from keys matching their names.
    /// </summary>
    public static int m_MaxSubItemNumInPartsRankUp = 10;
    public static int m_MaxSubItemNumInPartsStrength = 10;

    // 스페셜던전 최대 레벨.
    public static int m_SpecialDungeonMaxLevel = 10;

    // 길드.
    public static int m_MinFundNum = 1000;          // 길드 자금 최소 수치.
    /// <summary>
    /// Both guild numbers are loaded from the table by Init_BalanceData.
    /// </summary>
    public static int m_SubMasterNum = 3;           // 부길드장 숫자.

    // 파티 채팅.
    public static float m_PartyChatDispTimeMax = 5;

    // 타운 채팅.
    public static float m_TownChatDispTimeMax = 5;

    // 장비 셋트 효과 사용 여부.
    public static bool m_bUsePartsSetEffect = false;

    // NEW 아이콘. 상점, 뽑기 버튼의 NEW 아이콘 표시 여부
    public static bool m_bShowNewIconInGachaBtn = false;
    // Chance Up 아이콘.
    public static bool m_bShowChanceUpIconInGachaBtn = false;

    // NEW 아이콘. 마일리지 뽑기 버튼의 NEW 아이콘 표시 여부
    public static bool m_bShowNewIconInShopBtn = false;
    // Chance Up 아이콘.
    public static bool m_bShowChanceUpIconInShopBtn = false;

    // 6성 승급 5포마, 7성 승급 5추틱
    public static bool m_NeedEmeraldIn_67_Evolution = false;
    /// <summary>
    /// Each evolution step reads one record for both values: its Min becomes the item id and its
    /// Max the count, so the defaults 5005 with 20 and 5005 with 100 stand for two such records.
    /// </summary>
    public static int m_EmeraldID_In6Evolution = 5005;
    public static int m_EmeraldNum_In6Evolution = 20;
    public static int m_EmeraldID_In7Evolution = 5005;
    public static int m_EmeraldNum_In7Evolution = 100;

    // 승급 전용 티켓. 보유량 max, 판매 숫자( 0이면 구매 불가능 ), 한장 사용시 줄 증폭 포인트 수치.
    public static bool m_bUseAdventPrivateTicket = false;
    /// <summary>
    /// Comes from the Max of the same ERPT record whose Min sets m_bUseAdventPrivateTicket; only
    /// the cap is kept here.
    /// </summary>
    public static int m_MaxAdventPrivateTicket = 20;

    // 5성 승급 구슬 경험치량을 6성 승급해서 만들어지는 아이템 경험치 계산에 사용할지.
    public static bool m_bUse6GradeAccPrivateExpTbl = false;

    // 승급 재료 포마틱 .CSV 사용할지.
    public static bool m_bUseCategoryElementIn6Evo = false;

    // pvp에서도 attchannel의 att, def 버프가 적용되는지
    public static bool m_bApplyATTDEFInPvP = false;

    // 상점 패키지 상품별 별도 버튼 보여줄지
    public static bool m_bShowShopPackageBtns = false;

    // 펫 시스템 사용여부.
    public static bool m_bPetSystem = false;
    // 펫 장착수.
    public static int m_PetEquipCountMax = 2;
    // 펫 레벨 최대치.
    public static int m_PetLvMax = 20;
    // 펫 경험치 증가량.
    public static float m_PetExpRate = 50.0f;

    /// <summary>
    /// Each Android and iOS pair shares one record: Min sets the Android switch and Max the iOS
    /// one, so a record with Min 1 and Max 0 turns on the feature for Android only.
    /// </summary>
    public static bool m_bUseReviewInAndroid = false;
    public static bool m_bUseReviewInIOS = false;
    public static bool m_bUseCouponInAndroid = false;
    public static bool m_bUseCouponInIOS = false;

    /// <summary>
    /// Same pattern: the SnowGoogleLoginBtn record's Min drives Android and its Max drives iOS.
    /// </summary>
    public static bool m_bSnowGoogleLoginBtnInAndroid = false;
    public static bool m_bSnowGoogleLoginBtnInIOS = false;

    // 룬 합성 시스템.
    public static bool m_bEnableRuneMixSystem = false;
    // 펫 승급 최대 Lv.
    public static int m_MaxOpenPetGrade = 7;
    // 승급전 슬롯 link 갯수.
    public static int m_MaxSubItemNumInPetLvGrowth = 10;

    // 전투 즉시 종료 시스템 ON.
    public static bool m_InstantClearTicketSystem = false;

    // 무한의 탑 전용 티켓.     보유량 max, 판매수, 소비시 증가하는 층수
    public static bool m_bUseInfinityTowerPrivateTicket = false;
    /// <summary>
    /// Comes from the Max of the ITPT record, whose Min sets m_bUseInfinityTowerPrivateTicket.
    /// </summary>
    public static int m_MaxInfinityTowerPrivateTicket = 5;

    // PVP 리뉴얼 사용 여부
    public static bool m_bPvPRenewalFlag = true;
    // PVP 프로 랭커 설정 매칭인 경우의 게임횟수
    public static int m_PvPPlacementMatchMaxCnt = 10;
    // PVP 게임 승리시 획득 점수
    public static int m_PvPWinnerPoint = 20;
    // PVP 게임 패배시 획득 점수
    public static int m_PvPLoserPoint = -20;

    // 포스트 어드밴트 초월 보물 재료 사용
    public static bool m_UsePosAdvent = false;

    // 리밋브레이크 최대 갯수
    public static int m_LimitBreakMaxCnt = 0;
    // 리밋브레이크 사용 여부
    public static bool m_UseLimitBreak = false;
    //리밋 브레이크 등급 제한
    public static int m_LimitBreakTermGrade = 0;
    //리밋 브레이크 품질 제한
    public static int m_LimitBreakTermQuality = 0;
    //리밋 브레이크 레벨 당 주문서 강화 최대치.
    public static int m_ItemSkillMaxLvPerLB = 0;
    //실제 점검은 굴인데  서버 이전에 사용하기 위해 추가함. 서버선택 UI 사용 여부
    public static bool m_UseServerSelect = false;
    //GvG 최대 수량.
    public static int m_GvGSiegeMaxCount = 0;
    //iOS ReplayKit 사용 여부
    public static bool m_UseIOSReplayKit = false;
    //GvG 공성전 길드원 최소 인원 수
    public static int m_GvGSiegeMemberMin = 10;
    //GvG 공성전 점령에 필요한 메달 개수
    public static float m_GvGSiegeMedalCon = 120f;
    //GvG 공성전 사용 여부
    public static bool m_UseGvGSiege = false;
    //공성전 성주 형상 최대 레벨
    public static int m_SiegeFormMaxLv = 0;
    //안드로이드 커스텀 키보드 사용여부
    public static bool m_UseAndroidCustumKeyboard = false;
    //글로벌 로그인 시스템 사용여부
    public static bool m_UseGlobalLoginSystem = false;
    
//===============================================================================================

    // 게임 글로벌 값 초기화
    public static void Init_BalanceData ()
    {
        // Copies every table-driven setting into its field, one lookup per read, and returns
        // nothing. It has to run after the table behind FileManager.findGlobalRefFromId is loaded;
        // a second call reads everything again and overwrites it. Fields it never assigns keep
        // their initializer values. Keys are matched as exact strings, so renaming a field leaves
        // its key unchanged, and several keys such as OPTT or ITPT differ from their field names
        // entirely.
        m_AttTDmgUPRate               = FileManager.findGlobalRefFromId("m_AttTDmgUPRate").Min;

        m_ComboCheckDelay             = FileManager.findGlobalRefFromId("m_ComboCheckDelay").Min;
        m_TotemSleepTimeMax           = FileManager.findGlobalRefFromId("m_TotemSleepTimeMax").Min;

        m_PoisonDebuffTime            = FileManager.findGlobalRefFromId("m_PoisonDebuffTime").Min;
        m_IceDebuffTime               = FileManager.findGlobalRefFromId("m_IceDebuffTime").Min;
        m_FireDebuffTime              = FileManager.findGlobalRefFromId("m_FireDebuffTime").Min;
        m_ThunderDebuffTime           = FileManager.findGlobalRefFromId("m_ThunderDebuffTime").Min;

        m_IceDebuffRate               = FileManager.findGlobalRefFromId("m_IceDebuffRate").Min;
        m_FireDebuffRange             = FileManager.findGlobalRefFromId("m_FireDebuffRange").Min;

        m_RushCoolTime                = FileManager.findGlobalRefFromId("m_RushCoolTime").Min;
        m_RushHealRate                = FileManager.findGlobalRefFromId("m_RushHealRate").Min;
        m_RushDistanceRate            = FileManager.findGlobalRefFromId("m_RushDistanceRate").Min;

        // For a fractional table value the int cast truncates toward zero, so 3.9 gives 3 and -2.5
        // gives -2.
        m_StuffBreakBuffCount         = (int)FileManager.findGlobalRefFromId("m_StuffBreakBuffCount").Min;
        m_StuffBuffRate               = FileManager.findGlobalRefFromId("m_StuffBuffRate").Min;
        m_StuffHpUpPercent            = FileManager.findGlobalRefFromId("m_StuffHpUpPercent").Min;
        m_StuffMpUpPercent            = FileManager.findGlobalRefFromId("m_StuffMpUpPercent").Min;

        m_PortionMaxNumInBattle       = (int)FileManager.findGlobalRefFromId("m_PortionMaxNumInBattle").Min;
        m_PortionCoolTime             = (int)FileManager.findGlobalRefFromId("m_PortionCoolTime").Min;
        m_HPPortionHealP              = (int)FileManager.findGlobalRefFromId("m_HPPortionHealP").Min;
        m_MPPortionHealP              = (int)FileManager.findGlobalRefFromId("m_MPPortionHealP").Min;

        m_PartsNoticeGradeMin         = (int)FileManager.findGlobalRefFromId("m_PartsNoticeGradeMin").Min;

        m_MUStartTime                 = FileManager.findGlobalRefFromId("m_MUStartTime").Min;
        m_MUATTRate                   = FileManager.findGlobalRefFromId("m_MUATTRate").Min;
        m_MUSPDRate                   = FileManager.findGlobalRefFromId("m_MUSPDRate").Min;

        m_BackgroundLimitSec          = FileManager.findGlobalRefFromId("m_BackgroundLimitSec").Min;

        m_StrengthUpOffValue          = FileManager.findGlobalRefFromId("m_StrengthUpOffValue").Min;
        m_ApplyRateInSubParts         = FileManager.findGlobalRefFromId("m_ApplyRateInSubParts").Min;

        m_TownUserCullingRange        = FileManager.findGlobalRefFromId("m_TownUserCullingRange").Min;
        m_TownPlayerCardCullingRange  = FileManager.findGlobalRefFromId("m_TownPlayerCardCullingRange").Min;
        // The three limits use numbered keys, _0 to _2, matching the array positions 0 to 2.
        m_TownUserLimits[0]           = (int)FileManager.findGlobalRefFromId("m_TownUserLimits_0").Min;
        m_TownUserLimits[1]           = (int)FileManager.findGlobalRefFromId("m_TownUserLimits_1").Min;
        m_TownUserLimits[2]           = (int)FileManager.findGlobalRefFromId("m_TownUserLimits_2").Min;

        m_DebuffBlockCoolTime         = FileManager.findGlobalRefFromId("m_DebuffBlockCoolTime").Min;

        // A switch is true only when the truncated Min equals 1: 1 and 1.5 both give true, while
        // 0, 2 and -1 give false.
        m_OpenTrainingTower           = (int)FileManager.findGlobalRefFromId("OPTT").Min == 1 ? true : false;

        m_bShowPvpVictoryMsg          = (int)FileManager.findGlobalRefFromId("m_bShowPvpVictoryMsg").Min == 1 ? true : false;
        m_bShowLobbyPvPBtn            = (int)FileManager.findGlobalRefFromId("m_bShowLobbyPvPBtn").Min == 1 ? true : false;
        m_bShowTeamPvpMenu            = (int)FileManager.findGlobalRefFromId("m_bShowTeamPvpMenu").Min == 1 ? true : false;

        m_bShowPvPInfoInStatusView    = (int)FileManager.findGlobalRefFromId("m_bShowPvPInfoInStatusView").Min == 1 ? true : false;

        m_bShowPvPSprAndLabel         = (int)FileManager.findGlobalRefFromId("m_bShowPvPSprAndLabel").Min == 1 ? true : false;
        // The key drops the m_ prefix, and with no int cast the fraction is kept, so 0.25 stays
        // 0.25.
        m_PvPDebuffDecRate            = FileManager.findGlobalRefFromId("PvPDebuffDecRate").Min;
        m_bSellGrowStoneInShop        = (int)FileManager.findGlobalRefFromId("m_bSellGrowStoneInShop").Min == 1 ? true : false;
        m_bRebirthInTraningTower      = (int)FileManager.findGlobalRefFromId("m_bRebirthInTraningTower").Min == 1 ? true : false;
        m_bUseGoldShop                = (int)FileManager.findGlobalRefFromId("m_bUseGoldShop").Min == 1 ? true : false;

        m_UseCostumeSetBuff           = (int)FileManager.findGlobalRefFromId("m_UseCostumeSetBuff").Min == 1 ? true : false;
        
        m_bShowLobbyGuildBtn          = (int)FileManager.findGlobalRefFromId("m_bShowLobbyGuildBtn").Min == 1 ? true : false;
        // No range check: a table value of 7 becomes a GuildCotentT of 7 even if no member has
        // that number.
        m_GuildContentT               = (EnumDefine.GuildCotentT)(int)FileManager.findGlobalRefFromId("m_GuildContentT").Min;
        
        m_bInsertSpaceInMailDesc      = (int)FileManager.findGlobalRefFromId("m_bInsertSpaceInMailDesc").Min == 1 ? true : false;
        
        m_bShowPartsLvUpInResultUI    = (int)FileManager.findGlobalRefFromId("m_bShowPartsLvUpInResultUI").Min == 1 ? true : false;
        m_bLimitPartsLvUp_ByCharLv    = (int)FileManager.findGlobalRefFromId("m_bLimitPartsLvUp_ByCharLv").Min == 1 ? true : false;
        m_bUseOpenChapter             = (int)FileManager.findGlobalRefFromId("m_bUseOpenChapter").Min == 1 ? true : false;

        m_bUseChatCountry             = (int)FileManager.findGlobalRefFromId("m_bUseChatCountry").Min == 1 ? true : false;

        m_bUseAttAndDefRounds         = (int)FileManager.findGlobalRefFromId("m_bUseAttAndDefRounds").Min == 1 ? true : false;

        m_bTimeAttackFirstReward      = (int)FileManager.findGlobalRefFromId("m_bTimeAttackFirstReward").Min == 1 ? true : false;

        m_bSubClassRevival            = (int)FileManager.findGlobalRefFromId("m_bSubClassRevival").Min == 1 ? true : false;

        m_bGuildPVP                   = (int)FileManager.findGlobalRefFromId("m_bGuildPVP").Min == 1 ? true : false;

        // Uses the key FRSP, not the field name.
        m_bUseFriendSpawn             = (int)FileManager.findGlobalRefFromId("FRSP").Min == 1 ? true : false;

        m_MaxOpenGrade                = (int)FileManager.findGlobalRefFromId("m_MaxOpenGrade").Min;
        m_ItemSkillMax                = (int)FileManager.findGlobalRefFromId("m_ItemSkillMax").Min;

        m_LastStageId                 = (int)FileManager.findGlobalRefFromId("m_LastStageId").Min;

        m_GroupMaxJoinUser            = (int)FileManager.findGlobalRefFromId("m_GroupMaxJoinUser").Min;

        m_LackSlotNum                 = (int)FileManager.findGlobalRefFromId("m_LackSlotNum").Min;

        m_ActiveSkillLvMax            = (int)FileManager.findGlobalRefFromId("m_ActiveSkillLvMax").Min;

        m_CostumeOptionMax            = (int)FileManager.findGlobalRefFromId("m_CostumeOptionMax").Min;

        m_bShowItemNameInUnit         = (int)FileManager.findGlobalRefFromId("m_bShowItemNameInUnit").Min == 1 ? true : false;

        m_ItemPartsLabelWidthInParts  = (int)FileManager.findGlobalRefFromId("m_ItemPartsLabelWidthInParts").Min;
        m_ItemPartsLabelWidthInItem   = (int)FileManager.findGlobalRefFromId("m_ItemPartsLabelWidthInItem").Min;

        m_bShowChangeOptionBtn        = (int)FileManager.findGlobalRefFromId("m_bShowChangeOptionBtn").Min == 1 ? true : false;
        m_bShowChangeMaxAttDefBtn     = (int)FileManager.findGlobalRefFromId("m_bShowChangeMaxAttDefBtn").Min == 1 ? true : false;

        m_MaxSubItemNumInPartsRankUp  = (int)FileManager.findGlobalRefFromId("m_MaxSubItemNumInPartsRankUp").Min;
        m_MaxSubItemNumInPartsStrength= (int)FileManager.findGlobalRefFromId("m_MaxSubItemNumInPartsStrength").Min;

        m_SpecialDungeonMaxLevel      = (int)FileManager.findGlobalRefFromId("m_SpecialDungeonMaxLevel").Min;

        m_MinFundNum                  = (int)FileManager.findGlobalRefFromId("m_MinFundNum").Min;
        m_SubMasterNum                = (int)FileManager.findGlobalRefFromId("m_SubMasterNum").Min;

        m_PartyChatDispTimeMax        = FileManager.findGlobalRefFromId("m_PartyChatDispTimeMax").Min;

        m_TownChatDispTimeMax         = FileManager.findGlobalRefFromId("m_TownChatDispTimeMax").Min;

        m_bUsePartsSetEffect          = (int)FileManager.findGlobalRefFromId("m_bUsePartsSetEffect").Min == 1 ? true : false;

        m_bShowNewIconInGachaBtn      = (int)FileManager.findGlobalRefFromId("m_bShowNewIconInGachaBtn").Min == 1 ? true : false;
        m_bShowChanceUpIconInGachaBtn = (int)FileManager.findGlobalRefFromId("m_bShowChanceUpIconInGachaBtn").Min == 1 ? true : false;

        m_bShowNewIconInShopBtn      = (int)FileManager.findGlobalRefFromId("m_bShowNewIconInShopBtn").Min == 1 ? true : false;
        m_bShowChanceUpIconInShopBtn = (int)FileManager.findGlobalRefFromId("m_bShowChanceUpIconInShopBtn").Min == 1 ? true : false;

        m_NeedEmeraldIn_67_Evolution = (int)FileManager.findGlobalRefFromId("m_NeedEmeraldIn_67_Evolution").Min == 1 ? true : false;
        // The same key is looked up twice, once for Min as the item id and once for Max as the
        // count; a record with Min 5005 and Max 20 gives id 5005 and count 20.
        m_EmeraldID_In6Evolution     = (int)FileManager.findGlobalRefFromId("m_InfoEmeraldIn_6_Evolution").Min;
        m_EmeraldNum_In6Evolution    = (int)FileManager.findGlobalRefFromId("m_InfoEmeraldIn_6_Evolution").Max;
        m_EmeraldID_In7Evolution     = (int)FileManager.findGlobalRefFromId("m_InfoEmeraldIn_7_Evolution").Min;
        m_EmeraldNum_In7Evolution    = (int)FileManager.findGlobalRefFromId("m_InfoEmeraldIn_7_Evolution").Max;

        // One ERPT record serves two fields: its Min decides the switch and its Max sets the
        // ticket cap.
        m_bUseAdventPrivateTicket    = (int)FileManager.findGlobalRefFromId("ERPT").Min == 1 ? true : false;
        m_MaxAdventPrivateTicket     = (int)FileManager.findGlobalRefFromId("ERPT").Max;

        // Both keys here are short codes, so only the exact string ties each field to its record.
        m_bUse6GradeAccPrivateExpTbl = (int)FileManager.findGlobalRefFromId("UU6GAET").Min == 1 ? true : false;

        m_bUseCategoryElementIn6Evo  = (int)FileManager.findGlobalRefFromId("UCEI6E").Min == 1 ? true : false;
        
        m_bApplyATTDEFInPvP          = (int)FileManager.findGlobalRefFromId("ApplyATTDEFInPvP").Min == 1 ? true : false;
        m_bShowShopPackageBtns       = (int)FileManager.findGlobalRefFromId("ShowShopPackageBtns").Min == 1 ? true : false;

        m_bPetSystem               = (int)FileManager.findGlobalRefFromId("m_bPetSystem").Min == 1 ? true : false;
        m_PetEquipCountMax         = (int)FileManager.findGlobalRefFromId("m_PetEquipCountMax").Min;
        m_PetLvMax                 = (int)FileManager.findGlobalRefFromId("m_PetLvMax").Min;
        m_PetExpRate               = FileManager.findGlobalRefFromId("m_PetExpRate").Min;

        // Min feeds Android and Max feeds iOS; a UseReview record with Min 0 and Max 1 enables
        // review on iOS only.
        m_bUseReviewInAndroid         = (int)FileManager.findGlobalRefFromId("UseReview").Min == 1 ? true : false;
        m_bUseReviewInIOS             = (int)FileManager.findGlobalRefFromId("UseReview").Max == 1 ? true : false;
        m_bUseCouponInAndroid         = (int)FileManager.findGlobalRefFromId("UseCoupon").Min == 1 ? true : false;
        m_bUseCouponInIOS             = (int)FileManager.findGlobalRefFromId("UseCoupon").Max == 1 ? true : false;

        // Same Min-for-Android, Max-for-iOS split as the review and coupon switches above.
        m_bSnowGoogleLoginBtnInAndroid = (int)FileManager.findGlobalRefFromId("SnowGoogleLoginBtn").Min == 1 ? true : false;
        m_bSnowGoogleLoginBtnInIOS     = (int)FileManager.findGlobalRefFromId("SnowGoogleLoginBtn").Max == 1 ? true : false;

        m_bEnableRuneMixSystem         = (int)FileManager.findGlobalRefFromId("m_bEnableRuneMixSystem").Min == 1 ? true : false;

        // Both pet limits are read from Min and cast to int.
        m_MaxOpenPetGrade              = (int)FileManager.findGlobalRefFromId("m_MaxOpenPetGrade").Min;

        m_MaxSubItemNumInPetLvGrowth   = (int)FileManager.findGlobalRefFromId("m_MaxSubItemNumInPetLvGrowth").Min;

        m_InstantClearTicketSystem     = (int)FileManager.findGlobalRefFromId("m_InstantClearTicketSystem").Min == 1 ? true : false;

        // The ITPT record gives the switch from Min and the cap from Max.
        m_bUseInfinityTowerPrivateTicket= (int)FileManager.findGlobalRefFromId("ITPT").Min == 1 ? true : false;
        m_MaxInfinityTowerPrivateTicket = (int)FileManager.findGlobalRefFromId("ITPT").Max;

        m_bPvPRenewalFlag              = (int)FileManager.findGlobalRefFromId("m_bPvPRenewalFlag").Min == 1 ? true : false;
        // The placement-match count comes from the Min of the PVPBASIC key.
        m_PvPPlacementMatchMaxCnt      = (int)FileManager.findGlobalRefFromId("PVPBASIC").Min;
        // The PVPSCORE record stores the win points in Min and the loss points in Max; the
        // defaults 20 and -20 show that Max can be below Min here.
        m_PvPWinnerPoint               = (int)FileManager.findGlobalRefFromId("PVPSCORE").Min;
        m_PvPLoserPoint                = (int)FileManager.findGlobalRefFromId("PVPSCORE").Max;
        m_UsePosAdvent                 = (int)FileManager.findGlobalRefFromId("POSADVENT_ON").Min == 1 ? true : false;

        // Reads Max rather than Min, unlike most single-value settings in this method.
        m_LimitBreakMaxCnt             = (int)FileManager.findGlobalRefFromId("m_LimitBreakMaxCnt").Max;
        m_UseLimitBreak                = (int)FileManager.findGlobalRefFromId("LIMITBREAK_ON").Min == 1 ? true : false;
        // One record gives two limits: the grade from Min and the quality from Max.
        m_LimitBreakTermGrade          = (int)FileManager.findGlobalRefFromId("LIMITBREAK_TURMS").Min;
        m_LimitBreakTermQuality        = (int)FileManager.findGlobalRefFromId("LIMITBREAK_TURMS").Max;
        m_ItemSkillMaxLvPerLB          = (int)FileManager.findGlobalRefFromId("m_ItemSkillMaxLvPerLB").Min;

        // Shares the exact-1 rule of the other switches, read from the USESERVERSELECT key.
        m_UseServerSelect              = (int)FileManager.findGlobalRefFromId("USESERVERSELECT").Min == 1 ? true : false;

        // The siege count is taken from Max of its key.
        m_GvGSiegeMaxCount            = (int)FileManager.findGlobalRefFromId("GVG_SIEGE_MC").Max;

        m_UseIOSReplayKit             = (int)FileManager.findGlobalRefFromId("USEIOSREPLAYKIT").Min == 1 ? true : false;
        
        m_GvGSiegeMemberMin           = (int)FileManager.findGlobalRefFromId("GVG_SIEGE_MEMBER").Min;
        
        // Read from Max with no int cast, so a fractional value such as 120.5 is kept as it is.
        m_GvGSiegeMedalCon            = FileManager.findGlobalRefFromId("GVG_SIEGE_BT").Max;
        
        m_UseGvGSiege                 = (int)FileManager.findGlobalRefFromId("USE_GVGSIEGE").Min == 1 ? true : false;

        // The form level cap also comes from Max.
        m_SiegeFormMaxLv              = (int)FileManager.findGlobalRefFromId("GVG_SIEGE_FORM_MAXLV").Max;
        
        // Set without a table lookup, so after this method the field is true whatever its
        // initializer held.
        m_UseGlobalLoginSystem        = true;
    }
}

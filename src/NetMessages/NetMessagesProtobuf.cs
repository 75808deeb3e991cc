/*
 * Declares plain data carriers that have no methods. Each top-level type bundles integer fields,
 * strings and lists of small row types such as tUpdateItem, tRankingData, tPvPRankingData and
 * tPostBoxRewardData for the feature named in its summary. No constructor assigns anything, so
 * every int starts at 0 and every list, string, array or class-typed member starts null until
 * something sets it. Readers must therefore null-check lists before iterating. Several types are
 * structs: copying one duplicates its ints but leaves both copies pointing at the same List
 * instances. Types with matching member sets share no base type, so a change to one shape has to
 * be repeated in each.
 */
using System.Collections.Generic;

namespace NetMessages
{
    /// <summary>
    /// 커스텀 강화
    /// </summary>
    public struct ItemSkillLevelUpAns
    {
        /// <summary>
        /// Because this is a struct, default(ItemSkillLevelUpAns) has result 0 and ditem null. A
        /// copy made by assignment or by passing it by value refers to the same ditem list, so an
        /// item added through one copy shows up in the other.
        /// </summary>
        public int result;
        public int siid;
        public int diid;
        public int ruby;
        public int gold;
        public int skc;
        public int skl;
        /// <summary>
        /// ditem is an auto-property while the ints above are public fields. Reflection reports it
        /// as a PropertyInfo and them as FieldInfo, so code that walks only one member kind sees
        /// only part of this type.
        /// </summary>
        public List<tUpdateItem> ditem { get; set; }
    };

    /// <summary>
    /// 우편함 쿠폰등록
    /// </summary>
    public class CouponAns
    {
        public int result;
        /// <summary>
        /// lists uses the same tPostBoxData row type as PresentBoxAns.lists and
        /// PvPBattlePtRewardAns.lists, so one routine that reads post box rows can take any of the
        /// three.
        /// </summary>
        public List<tPostBoxData> lists { get; set; }
    };

    /// <summary>
    /// 랜덤옵션 재설정
    /// </summary>
    public struct ChangePartsOptionAns
    {
        public int rubyamt;
        public int itemid;
        /// <summary>
        /// opt and optv are carried as raw strings. Nothing here parses them, so any format they
        /// follow is up to the reader, and both are null in default(ChangePartsOptionAns).
        /// </summary>
        public string opt { get; set; }
        public string optv { get; set; }
    };

    /// <summary>
    /// 보상함 목록
    /// </summary>
    public class PresentBoxAns
    {
        public List<tPostBoxData> lists { get; set; }
        public int rewardid;
        public int leftstackcnt;
    };

    /// <summary>
    /// 룬합성
    /// </summary>
    public struct RuneSynthsisAns
    {
        public int success;
        public int curruby;
        /// <summary>
        /// The three lists use two row types: dritems and diitems hold tUpdateItem while newrune
        /// holds tItemData. All three are null in a default value of this struct.
        /// </summary>
        public List<tUpdateItem> dritems { get; set; }
        public List<tUpdateItem> diitems { get; set; }
        public List<tItemData> newrune { get; set; }
    };

    /// <summary>
    /// 슬롯
    /// </summary>
    public class OpenRuneSlotAns
    {
        /// <summary>
        /// Shares paytype, money, itemid and slot with UnEquipRuneItemAns; only this type also
        /// carries the ditems list.
        /// </summary>
        public List<tUpdateItem> ditems { get; set; }
        public int money;
        public int paytype;
        public int itemid;
        public int slot;
    };

    /// <summary>
    /// 슬롯
    /// </summary>
    public class EquipRuneItemAns
    {
        /// <summary>
        /// Unlike the slot-opening and unequip types, this one has no paytype or money members, so
        /// it carries no cost data.
        /// </summary>
        public int itemid;
        public int runeitemid;
        public int slot;
    };

    /// <summary>
    /// 룬 장착해제
    /// </summary>
    public class UnEquipRuneItemAns
    {
        public int paytype;
        public int itemid;
        public int money;
        public int slot;
    };

    /// <summary>
    /// 룬 분해
    /// </summary>
    public class SalvageItemAns
    {
        /// <summary>
        /// ritems holds full tItemData rows rather than the two-member tUpdateItem rows used by
        /// most other change lists here.
        /// </summary>
        public List<tItemData> ritems { get; set; }
        public int itemid;
    };

    /// <summary>
    /// 펫 강화
    /// </summary>
    public class StrengthPetAns
    {
        /// <summary>
        /// dpets uses tUpdateItem, the same row type as the item lists. Pet rows and item rows are
        /// therefore read through the same iid and sc members.
        /// </summary>
        public List<tUpdateItem> dpets { get; set; }
        public List<tUpdateItem> diitems { get; set; }
        public int gold;
        public int srcpetid;
        public int srcpetlvl;
        public int srcpetexp;
    };

    /// <summary>
    /// 펫 합성
    /// </summary>
    public class MixIPetAns
    {
        public List<tUpdateItem> diitems { get; set; }
        public int srcpetid;
        public int grade;
        public int gold;
    };

    /// <summary>
    /// 펫 소환
    /// </summary>
    public class SummonPetAns
    {
        public List<tUpdateItem> diitems { get; set; }
        public int petcd;
        /// <summary>
        /// pet is a public field of class type, so it is null unless assigned, unlike the int
        /// members beside it.
        /// </summary>
        public tPetData pet;
    };

    /// <summary>
    /// 무한의탑 시작
    /// </summary>
    public class InfiniteTowerStartAns
    {
        /// <summary>
        /// InfiniteTowerInstanceAns repeats this same set of seasonevt, timeevt, charjobcd,
        /// stagecd, hornamt and horntm and adds coin and it.
        /// </summary>
        public List<tEventData> seasonevt { get; set; }
        public List<tEventData> timeevt { get; set; }
        public int charjobcd;
        public int stagecd;
        public int hornamt;
        public int horntm;
    };

    /// <summary>
    /// Row type shared by ditem, ditems, diitems, dritems, dpets and every sitemlist. Both members
    /// are properties, so an object initializer can set them.
    /// </summary>
    public class tUpdateItem
    {
        public int iid { get; set; }
        public int sc { get; set; }        
    }

    /// <summary>
    /// 무한의탑 종료
    /// </summary>
    public class InfiniteTowerEndAns
    {
        /// <summary>
        /// Unlike the raid, daily, advent, training and general game end types, this one has no
        /// TorchNHornInfo member.
        /// </summary>
        public int coin;
        public int score;
        public int rank;
        public int playernum;
        public int trycnt;
        public int playtm;
        public List<tUpdateItem> sitemlist { get; set; }
    };

    public class tRankingData
    {
        /// <summary>
        /// tRankingData and tPvPRankingData share i, r, s, n, c, lvl, pf, p, m1, m2 and gnm. This
        /// one also has plvl, the PvP one has w instead, and the two declare their members in
        /// different orders. They are unrelated types, so a List&lt;tRankingData&gt; cannot be
        /// assigned where a List&lt;tPvPRankingData&gt; is expected.
        /// </summary>
        public int i { get; set; }
        public int r { get; set; }
        public int s { get; set; }
        public string n { get; set; }
        public int c { get; set; }
        public int lvl { get; set; }
        public int pf { get; set; }
        public int plvl { get; set; }
        public string p { get; set; }
        public int m1 { get; set; }
        public int m2 { get; set; }
        public string gnm { get; set; }
    }
    /// <summary>
    /// 무한의탑 랭킹(전체)
    /// </summary>
    public class InfiniteTowerTotalRankAns
    {
        /// <summary>
        /// This type and PosAdventRankAns, PosAdventFriendRankAns and the other tower ranking type
        /// each hold only a List&lt;tRankingData&gt;, so one reader can fill any of them.
        /// </summary>
        public List<tRankingData> lists { get; set; }
    };


    /// <summary>
    /// 무한의탑 랭킹(전체)
    /// </summary>
    public class InfiniteTowerKaKaoRankAns
    {
        public List<tRankingData> lists { get; set; }
    };

    /// <summary>
    /// 무한의탑 진행중 정보
    /// </summary>
    public class InfiniteTowerInstanceAns
    {
        public List<tEventData> seasonevt { get; set; }
        public List<tEventData> timeevt { get; set; }
        public int charjobcd;
        public int stagecd;
        public int hornamt;
        public int horntm;
        public int coin;
        public int it;
    };

    /// <summary>
    /// 레이드 시작
    /// </summary>
    public class RaidStartAns
    {
        /// <summary>
        /// Raid and training start types report hornamt and horntm. Daily, advent and general game
        /// start types report torchamt and torchtm in the same position, so code reading a start
        /// type must pick the pair that matches it.
        /// </summary>
        public int result;
        public List<tEventData> seasonevt { get; set; }
        public List<tEventData> timeevt { get; set; }
        /// <summary>
        /// Each rlc row pairs job with ac. The same list member appears in the daily, advent,
        /// training and general game start types.
        /// </summary>
        public List<tRecallSubCharacterCnt> rlc { get; set; }
        public int charjobcd;
        public int stagecd;
        public int hornamt;
        public int horntm;
        public int coin;
        public int ruby;
    };

    /// <summary>
    /// 레이드 종료
    /// </summary>
    public class RaidEndAns
    {
        /// <summary>
        /// RaidEndAns, AdventEndAns and DailyEndAns declare the same members in the same order, and
        /// DailyEndAns adds rc. TrainingEndAns drops partyreward and adds rc. GameEndAns has
        /// gametype in place of gameresult and adds rc, rtype and ssRankReward. A new common member
        /// must be added to each one separately.
        /// </summary>
        public int stagecd;
        public int gameresult;
        public int charjobcd;
        public int charlvl;
        public int charexp;
        public int levelupflg;
        public int coin;
        public int addcoin;
        public int totalcoin;
        public int rank;
        public int itemcnt;
        public tTorchNHornInfo TorchNHornInfo;
        public List<tUpdateItem> sitemlist { get; set; }
        public List<tEquipItemExpNLvlData> eitems { get; set; }
        public List<tItemData> itemlist { get; set; }
        /// <summary>
        /// partyreward is a public field, not a property like the three lists above it; its rows
        /// hold pacctid and ruby.
        /// </summary>
        public List<tPartyReward> partyreward;
    };

    /// <summary>
    /// 레이드 리스트
    /// </summary>
    public class RaidListAns
    {
        public List<RaidListData> lists { get; set; }
    };

    /// <summary>
    /// RaidListData and DailyListData declare identical c and job fields but are distinct types.
    /// tAdventData declares c, t and job as properties instead.
    /// </summary>
    public class RaidListData
    {
        public int c;
        public int job;
    };

    /// <summary>
    /// 일일시작
    /// </summary>
    public class DailyStartAns
    {
        /// <summary>
        /// Matches AdventStartAns member for member, just as TrainingStartAns matches RaidStartAns.
        /// </summary>
        public int result;
        public List<tEventData> seasonevt { get; set; }
        public List<tEventData> timeevt { get; set; }
        public List<tRecallSubCharacterCnt> rlc { get; set; }
        public int charjobcd;
        public int stagecd;
        public int torchamt;
        public int torchtm;
        public int coin;
        public int ruby;
    };

    /// <summary>
    /// 일일종료
    /// </summary>
    public class DailyEndAns
    {
        public int stagecd;
        public int gameresult;
        public int charjobcd;
        public int charlvl;
        public int charexp;
        public int levelupflg;
        public int coin;
        public int addcoin;
        public int totalcoin;
        public int rank;
        public int itemcnt;
        public tTorchNHornInfo TorchNHornInfo;
        public List<tUpdateItem> sitemlist { get; set; }
        public List<tEquipItemExpNLvlData> eitems { get; set; }
        public List<tItemData> itemlist { get; set; }
        public List<tPartyReward> partyreward;
        /// <summary>
        /// rc is a public field whose rows carry lvl, exp and job; TrainingEndAns and GameEndAns
        /// declare the same field.
        /// </summary>
        public List<tSubCharacterExpLvl> rc;
    };


    /// <summary>
    /// 일일리스트
    /// </summary>
    public class DailyListAns
    {
        public List<DailyListData> lists { get; set; }
    };

    public class DailyListData
    {
        public int c;
        public int job;
    };

    /// <summary>
    /// 모험의 땅 요일 에피소드 리스트
    /// </summary>
    public class tAdventData
    {
        public int c { get; set; }
        public int t { get; set; }
        public int job { get; set; }
    }
    public class AdventListAns
    {
        /// <summary>
        /// Unlike the raid and daily list rows, each tAdventData row also carries t.
        /// </summary>
        public List<tAdventData> lists { get; set; }
    }
    /// <summary>
    /// 모험의 땅 시작
    /// </summary>
    public class AdventStartAns
    {
        public int result;
        public List<tEventData> seasonevt { get; set; }
        public List<tEventData> timeevt { get; set; }
        public List<tRecallSubCharacterCnt> rlc { get; set; }
        public int charjobcd;
        public int stagecd;
        public int torchamt;
        public int torchtm;
        public int coin;
        public int ruby;
    };
    /// <summary>
    /// 모험의 땅 종료
    /// </summary>
    public class AdventEndAns
    {
        public int stagecd;
        public int gameresult;
        public int charjobcd;
        public int charlvl;
        public int charexp;
        public int levelupflg;
        public int coin;
        public int addcoin;
        public int totalcoin;
        public int rank;
        public int itemcnt;
        public tTorchNHornInfo TorchNHornInfo;
        public List<tUpdateItem> sitemlist { get; set; }
        public List<tEquipItemExpNLvlData> eitems { get; set; }
        public List<tItemData> itemlist { get; set; }
        public List<tPartyReward> partyreward;

        /// <summary>
        /// The empty constructor adds nothing to default initialization: ints stay 0 and lists stay
        /// null. It keeps a public parameterless constructor available if another constructor is
        /// added later.
        /// </summary>
        public AdventEndAns() { }
    };
    /// <summary>
    /// 수련의 탑 시작
    /// </summary>
    public class TrainingStartAns
    {
        public int result;
        public List<tEventData> seasonevt { get; set; }
        public List<tEventData> timeevt { get; set; }
        public List<tRecallSubCharacterCnt> rlc { get; set; }
        public int charjobcd;
        public int stagecd;
        public int hornamt;
        public int horntm;
        public int coin;
        public int ruby;
    };

    /// <summary>
    /// 수련의 탑 종료
    /// </summary>
    public class TrainingEndAns
    {
        public int stagecd;
        public int gameresult;
        public int charjobcd;
        public int charlvl;
        public int charexp;
        public int levelupflg;
        public int coin;
        public int addcoin;
        public int totalcoin;
        public int rank;
        public int itemcnt;
        public tTorchNHornInfo TorchNHornInfo;
        public List<tUpdateItem> sitemlist { get; set; }
        public List<tEquipItemExpNLvlData> eitems { get; set; }
        public List<tItemData> itemlist { get; set; }
        /// <summary>
        /// This type has no partyreward member, unlike the raid, daily and advent end types.
        /// </summary>
        public List<tSubCharacterExpLvl> rc;
    }

    /// <summary>
    /// 수련의 탑 진행중 정보
    /// </summary>
    public class TrainingInstanceAns
    {
        /// <summary>
        /// Combines the end-type members from stagecd through itemlist, without partyreward, with
        /// the start-type hornamt, horntm, seasonevt and timeevt. It also carries it, which
        /// InfiniteTowerInstanceAns has too.
        /// </summary>
        public int stagecd;
        public int gameresult;
        public int charjobcd;
        public int charlvl;
        public int charexp;
        public int levelupflg;
        public int coin;
        public int addcoin;
        public int totalcoin;
        public int rank;
        public int itemcnt;
        public List<tUpdateItem> sitemlist { get; set; }
        public List<tEquipItemExpNLvlData> eitems { get; set; }
        public List<tItemData> itemlist { get; set; }
        public int hornamt;
        public int horntm;
        public tTorchNHornInfo TorchNHornInfo;
        public List<tEventData> seasonevt { get; set; }
        public List<tEventData> timeevt { get; set; }
        public int it;

    }
    /// <summary>
    /// 수련의 탑 리스트
    /// </summary>
    public class TrainingListAns
    {
        public List<TrainingListData> lists { get; set; }
    };

    public class TrainingListData
    {
        /// <summary>
        /// Training rows carry scd and rk, unlike the c and job pair in the raid and daily list
        /// rows.
        /// </summary>
        public int scd;
        public int rk;
    };

    /// <summary>
    /// 포지션 모험 - 던전 정보
    /// </summary>
    public class PosAdventInfoAns
    {
        /// <summary>
        /// Every member is a plain int, so a value the sender never set reads as 0 and cannot be
        /// told apart from a real 0.
        /// </summary>
        public int chapter;
        public int pchapter;
        public int ltm;
        public int mltm;
        public int score;
        public int ticket;
        public int rank;
        public int maxuser;
        public int diff;
        public int rw;
    };

    /// <summary>
    /// 포지션 모험 - 던전 선택
    /// </summary>
    public class PosAdventSelectAns
    {
        /// <summary>
        /// diff carries the same name as the diff in PosAdventInfoAns and PosAdventStartAns.
        /// </summary>
        public int diff;
    };

    /// <summary>
    /// 포지션 모험 - 시작
    /// </summary>
    public class PosAdventStartAns
    {
        public List<tEventData> seasonevt { get; set; }
        public List<tEventData> timeevt { get; set; }
        /// <summary>
        /// Has the season and time event lists of the other start types but no rlc, coin or ruby.
        /// </summary>
        public int weekid;
        public int paticket;
        public int chapter;
        public int diff;
    };

    /// <summary>
    /// 포지션 모험 - 종료
    /// </summary>
    public class PosAdventEndAns
    {
        public int clear;
        public int score;
        public int round;
        public int rankno;
        public int rwitemn;
        /// <summary>
        /// sitemlist is the only list here; there is no TorchNHornInfo or itemlist.
        /// </summary>
        public List<tUpdateItem> sitemlist { get; set; }
    };

    /// <summary>
    /// 포지션 모험 - 랭킹
    /// </summary>
    public class PosAdventRankAns
    {
        public List<tRankingData> lists { get; set; }
    };

    /// <summary>
    /// 포지션 모험 - 보상수령
    /// </summary>
    public class PosAdventRewardAns
    {
    };

    /// <summary>
    /// 포지션 모험 - 친구랭킹
    /// </summary>
    public class PosAdventFriendRankAns
    {
        public List<tRankingData> lists { get; set; }
    };

    /// <summary>
    /// 미션 보상
    /// </summary>
    public struct MissionRewardAns
    {
        /// <summary>
        /// MissionRewardAns and MissionAllRewardAns are structs with the same single list, so a
        /// default value of either holds a null lists.
        /// </summary>
        public List<tMissionReward> lists { get; set; }
    };

    /// <summary>
    /// 미션 모두 보상
    /// </summary>
    public struct MissionAllRewardAns
    {
        public List<tMissionReward> lists { get; set; }
    };

    /// <summary>
    /// 우편함 보상
    /// </summary>
    public class tPostBoxRewardData
    {
        /// <summary>
        /// PostBoxRewardAns and PostBoxAllRewardAns both use these t and v pairs in their plist.
        /// </summary>
        public int t { get; set; }
        public int v { get; set; }
    }
    public class PostBoxRewardAns
    {
        /// <summary>
        /// Only this type returns full tItemData rows alongside plist. PostBoxAllRewardAns carries
        /// plist with category instead.
        /// </summary>
        public List<tItemData> itemlist { get; set; }
        public List<tPostBoxRewardData> plist { get; set; }
        public int mailid;
    };

    /// <summary>
    /// 우편함 모두 보상
    /// </summary>
    public class PostBoxAllRewardAns
    {
        public List<tPostBoxRewardData> plist { get; set; }
        public int category;
    };

    /// <summary>
    /// PvP 배틀패스 보상
    /// </summary>
    public class PvPBattlePtRewardAns
    {
        /// <summary>
        /// Has the same lists and result members as CouponAns, plus rewardid, which PresentBoxAns
        /// also carries.
        /// </summary>
        public List<tPostBoxData> lists { get; set; }
        public int result;
        public int rewardid;
    };

    /// <summary>
    /// PvP 랭킹 데이터
    /// </summary>
    public class tPvPRankingData
    {
        public int i { get; set; }
        public int s { get; set; }
        public int r { get; set; }
        public int w { get; set; }
        public string n { get; set; }
        public int c { get; set; }
        public int lvl { get; set; }
        public int pf { get; set; }
        public string p { get; set; }
        public int m1 { get; set; }
        public int m2 { get; set; }
        public string gnm { get; set; }
    }

    /// <summary>
    /// PvP 개인랭킹 - 전체
    /// </summary>
    public class PvPTotalRankAns
    {
        /// <summary>
        /// This type and the four other PvP ranking types below hold nothing but a
        /// List&lt;tPvPRankingData&gt;.
        /// </summary>
        public List<tPvPRankingData> lists { get; set; }
    };

    /// <summary>
    /// PvP 팀 전체랭킹 - 전체
    /// </summary>
    public class PvPTeamTotalRankAns
    {
        public List<tPvPRankingData> lists { get; set; }
    };

    /// <summary>
    /// Top 랭킹 - 전체
    /// </summary>
    public class PvPTopRankAns
    {
        public List<tPvPRankingData> lists { get; set; }
    };

    /// <summary>
    /// PvP 개인랭킹 - 전체
    /// </summary>
    public class PvPKaKaoRankAns
    {
        public List<tPvPRankingData> lists { get; set; }
    };

    /// <summary>
    /// PvP 팀 전체랭킹 - 전체
    /// </summary>
    public class PvPTeamKaKaoRankAns
    {
        public List<tPvPRankingData> lists { get; set; }
    };

    /// <summary>
    /// L:GameStartAns
    /// </summary>
    public class tRecallSubCharacterCnt
    {
        public int job { get; set; }
        public int ac { get; set; }
    }

    /// <summary>
    /// L:GameStartAns
    /// </summary>
    public struct DummyData
    {
        /// <summary>
        /// Embedded by value in GameStartAns.dummy, so a GameStartAns always holds a DummyData even
        /// when every list in it is null.
        /// </summary>
        public int acctid;
        public int ct;
        public List<tSkill> skill { get; set; }
        public List<tSkill> guildskill { get; set; }
        public List<tItemData> eitem { get; set; }
        public List<tItemData> runes { get; set; }
        public List<tCostumeItemData> ecitem { get; set; }
        public List<tPetData> pets { get; set; }
        public string slits;
    };

    /// <summary>
    /// C:GameStartAns
    /// </summary>
    public class GameStartAns
    {
        public List<tEventData> seasonevt { get; set; }
        public List<tEventData> timeevt { get; set; }
        public List<tRecallSubCharacterCnt> rlc { get; set; }
        public int result;
        public int charjobcd;
        public int stagecd;
        public int coin;
        public int ruby;
        public int torchamt;
        public int torchtm;
        /// <summary>
        /// dummy is a field, not a property, so ans.dummy.acctid = 5 writes into the stored struct.
        /// Through a property the same statement would not compile, because it would change a
        /// temporary copy.
        /// </summary>
        public DummyData dummy;
    };


    /// <summary>
    /// L:GameEndAns, C:GameEndAns
    /// </summary>
    public class tEquipItemExpNLvlData
    {
        /// <summary>
        /// eitems rows reuse the iid name from tUpdateItem and add lvl and exp.
        /// </summary>
        public int iid { get; set; }
        public int lvl { get; set; }
        public int exp { get; set; }
    }

    /// <summary>
    /// C:GameEndAns
    /// </summary>
    public class tSSrankRewardItemData
    {
        /// <summary>
        /// GameEndAns holds a single instance of this in ssRankReward rather than a list, so that
        /// member is null whenever nothing assigns it.
        /// </summary>
        public int cd { get; set; }
        public int cnt { get; set; }
    }

    /// <summary>
    /// C:GameEndAns
    /// </summary>
    public class tPartyReward
    {
        public int pacctid { get; set; }
        public int ruby { get; set; }
    }

    /// <summary>
    /// C:GameEndAns
    /// </summary>
    public class tSubCharacterExpLvl
    {
        public int lvl { get; set; }
        public int exp { get; set; }
        public int job { get; set; }
    }

    public class GameEndAns
    {
        public List<tUpdateItem> sitemlist { get; set; }
        public List<tEquipItemExpNLvlData> eitems { get; set; }
        public List<tItemData> itemlist { get; set; }
        public List<tPartyReward> partyreward;
        public List<tSubCharacterExpLvl> rc;
        public int stagecd;
        public int gametype;
        public int charjobcd;
        public int charlvl;
        public int charexp;
        public int levelupflg;
        public int coin;
        public int addcoin;
        public int totalcoin;
        public int rank;
        public int itemcnt;
        public int rtype;
        public tTorchNHornInfo TorchNHornInfo;
        public tSSrankRewardItemData ssRankReward; // 행운의달품표 보상
    };

    /// <summary>
    /// C:GameResultFailAns
    /// </summary>
    public class GameResultFailAns
    {
        /// <summary>
        /// Reuses the GameEndAns members for character state, coin, sitemlist, eitems and
        /// TorchNHornInfo. It lacks addcoin, totalcoin, rank, itemcnt, itemlist and the reward
        /// members.
        /// </summary>
        public int stagecd;
        public int gametype;
        public int charjobcd;
        public int charlvl;
        public int charexp;
        public int levelupflg;
        public int coin;
        public List<tUpdateItem> sitemlist { get; set; }
        public List<tEquipItemExpNLvlData> eitems { get; set; }
        public tTorchNHornInfo TorchNHornInfo;
    };

    /// <summary>
    /// 길드원
    /// </summary>
    public class tGuildMemberData
    {
        /// <summary>
        /// tJoinGuildMemberData repeats these members except exp and donation, so the two row types
        /// cannot be filled by one shared mapping without handling that gap.
        /// </summary>
        public int id { get; set; }
        public int jcd { get; set; }
        public int lvl { get; set; }
        public int exp { get; set; }
        public int of { get; set; }
        public int tm { get; set; }
        public int pf { get; set; }
        public int mf { get; set; }
        public int plvl { get; set; }
        public string pp { get; set; }
        public string nm { get; set; }
        public string kid { get; set; }
        public int donation { get; set; }
    }

    public class GuildMemberListAns
    {
        public List<tGuildMemberData> lists { get; set; }
    }

    /// <summary>
    /// 길드원 가입 요청
    /// </summary>
    public class tJoinGuildMemberData
    {
        public int id { get; set; }
        public int jcd { get; set; }
        public int lvl { get; set; }
        public int of { get; set; }
        public int tm { get; set; }
        public int pf { get; set; }
        public int mf { get; set; }
        public int plvl { get; set; }
        public string pp { get; set; }
        public string nm { get; set; }
        public string kid { get; set; }
    }

    public class JoinGuildMemberListAns
    {
        public List<tJoinGuildMemberData> lists { get; set; }
    }

    /// <summary>
    /// 길드 스킬 정보
    /// </summary>
    public class GuildSkillListAns
    {
        public List<tSkill> skills { get; set; }
        public int type;
        /// <summary>
        /// usedskillpt and leftskillpt arrive as separate values; nothing here derives one from the
        /// other.
        /// </summary>
        public int usedskillpt;
        public int leftskillpt;
    }

    /// <summary>
    /// 길드 기본 정보
    /// </summary>
    public struct GuildInfoAns
    {
        /// <summary>
        /// This struct has sixteen members, and every assignment or by-value pass copies all of
        /// them. The copies still share the same smlist instance.
        /// </summary>
        public List<tSubMasterData> smlist { get; set; }
        public int guildid;
        public int jstatecd;
        public string name;
        public int exp;
        public int lvl;
        public int markcd1;
        public int markcd2;
        public string desc;
        public int rankno;
        public string masternm;
        public int maxpcnt;
        public int curpcnt;
        public int acctexp;
        public int dailyexp;
        public int donation;
    }

    /// <summary>
    /// 길드 랭킹 정보
    /// </summary>
    public class GuildRankListAns
    {
        /// <summary>
        /// GuildRankListAns and GuildPvPRankListAns have the same shape: a
        /// List&lt;tGuildRankData&gt; plus rankno.
        /// </summary>
        public List<tGuildRankData> lists { get; set; }
        public int rankno;
    }

    /// <summary>
    /// 길드 Pvp랭킹 정보
    /// </summary>
    public class GuildPvPRankListAns
    {
        public List<tGuildRankData> lists { get; set; }
        public int rankno;
    }

    /// <summary>
    /// 비공개 PVP 데이터
    /// </summary>
    public struct tPvPPrivatePlayerDataBc
    {
        /// <summary>
        /// Mirrors the DummyData lists under different names (skills, guildskills and items against
        /// skill, guildskill and eitem), so copying between the two has to be written member by
        /// member.
        /// </summary>
        public List<tSkill> skills { get; set; }
        public List<tSkill> guildskills { get; set; }
        public List<tItemData> items { get; set; }
        public List<tItemData> runes { get; set; }
        public List<tCostumeItemData> ecitem { get; set; }
        public List<tPetData> pets { get; set; }
        public int acctid;
        public int job;
        public int level;
        public string name;
        public int guildid;
        public int guildmark1;
        public int guildmark2;
        public string guildname;
        public int headcd;
        public int facecd;
        public int ai;
    }

    /// <summary>
    /// 시즈전 랭킹 - 대화방
    /// </summary>
    public struct GvGSiegeLogAns
    {
        public string nicknm;
        /// <summary>
        /// llist is the only list; nicknm is a single string alongside it, and both are null in a
        /// default value of this struct.
        /// </summary>
        public List<tSiegeLogData> llist { get; set; }
    }

    /// <summary>
    /// 시즈전 랭킹 리스트
    /// </summary>
    public class GvGSiegeRankListAns
    {
        /// <summary>
        /// Same shape as the guild ranking types, but its rows are tGvGSiegeRankData.
        /// </summary>
        public List<tGvGSiegeRankData> lists { get; set; }
        public int rankno;
    }

    /// <summary>
    /// 시즈전 랭킹 정보
    /// </summary>
    public class GvGSiegeRankInfoAns
    {
        public int myspt;
        public int myrank;
        public int wcnt;
        public int lcnt;
        public int dcnt;
    }

    /// <summary>
    /// 시즈전 포메이션 구매하기
    /// </summary>
    public class GvGSiegeBuyFormationAns
    {
        public int index;
        public int donation;
        public int grididx;
        /// <summary>
        /// ufl is an array that stays null unless assigned, and its length is set only by whoever
        /// fills it.
        /// </summary>
        public int[] ufl; // 자신이 구매하여 사용중인 모든 진형의 인덱스 정보
    }

    /// <summary>
    /// 시즈전 포메이션 변경하기
    /// </summary>
    public class GvGSiegeSelectFormationAns
    {
        /// <summary>
        /// The select and disband formation types both carry squad and grididx. The buff
        /// counterparts keep squad and have no grididx.
        /// </summary>
        public int squad;
        public int index;
        public int grididx;
    }

    /// <summary>
    /// 시즈전 포메이션 해산하기
    /// </summary>
    public class GvGSiegeDisbandFormationAns
    {
        public int squad;
        public int grididx;
    }

    /// <summary>
    /// 시즈전 버프 구매하기
    /// </summary>
    public class GvGSiegeBuyBuffAns
    {
        public int index;
        /// <summary>
        /// The buff purchase reports honorpt, while the formation purchase reports donation.
        /// </summary>
        public int honorpt;
    }

    /// <summary>
    /// 시즈전 버프 변경하기
    /// </summary>
    public class GvGSiegeSelectBuffAns
    {
        public int squad;
        public int index;
    }

    /// <summary>
    /// 시즈전 버프 해산하기
    /// </summary>
    public class GvGSiegeDisbandBuffAns
    {
        /// <summary>
        /// Carries only squad, like GvGSiegeDisbandFormationAns without grididx.
        /// </summary>
        public int squad;
    }
}

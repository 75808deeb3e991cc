/*
 * Holds plain data containers for message exchange. Every type is a struct made only of public
 * fields, with no constructors, methods or checks, so the code that fills or reads them sets every
 * meaning and range. Many types come in pairs whose names end in Req and Ans. Because they are
 * structs, assigning one copies its fields. Array, List and string fields are references, though,
 * so two copies share the same array or list object. A default instance has every int at 0, every
 * bool false and every reference field null.
 */
using System.Collections.Generic;

namespace NetMessages {
    /// <summary>
    /// A default instance already carries result 0, so a reader cannot tell an answer that was
    /// never filled from one whose result was set to 0.
    /// </summary>
    public struct PromotionCheckAns {
	    public int result;
	}

    public struct PromotionCheckReq {
	    public int promotion;
    }
    
    public struct PvPBattlePtRewardReq {
	    public int acctid;
	    public int platform;
    }
    
    public struct PvPBuyTicketAns {
	    public int result;
	    public int rubyamt;
	    public int type;
	    public int cnt;
	    public int tm;
    }
    
    public struct PvPBuyTicketReq {
	    public int acctid;
	    public int type;
	    public int platform;
    }
    
    public struct PvPKaKaoRankReq {
	    public int acctid;
    }
    
    /// <summary>
    /// Shares the field names pcs, pwc, ptc, ws and ls with PvPPrivateInfoAns, but declares them in
    /// a different order. Code that copies between the two must match fields by name, not by
    /// position.
    /// </summary>
    public struct PvPPrivateGameEndAns {
	    public int result;
	    public int type;
	    public int battlept;
	    public int rank;
	    public int pcs;
	    public int pwc;
	    public int ptc;
		    public int ws;
		    public int ls;
	    }
    
    public struct PvPPrivateGameEndReq {
	    public int acctid;
	    public int charjobcd;
	    public int result;
	    public int type;
	    public int platform;
	    public int apt;
	    public int dpt;
    }
    
    public struct PvPPrivateInfoAns {
	    public int rn;
	    public int pcs;
	    public int ptc;
	    public int pwc;
	    public int bpt;
	    public int ws;
	    public int ls;
	    public int dsp;
	    public int result;
	    public int lefttm;
    }
    
    public struct PvPPrivateInfoReq {
	    public int acctid;
    }
    
    public struct PvPPrivateRewardAns {
	    public int result;
	    public int week;
	    public int first;
	    public int total;
    }
    
    public struct PvPPrivateRewardReq {
	    public int acctid;
	    public int platform;
    }
    
    public struct PvPTeamBattlePtRewardAns {
	    public int result;
	    public int rewardid;
    }
    
    /// <summary>
    /// Declares the same two fields as PvPBattlePtRewardReq, PvPPrivateRewardReq and
    /// PvPTeamRewardReq. They are still distinct struct types, so one cannot be assigned to another
    /// without copying field by field.
    /// </summary>
    public struct PvPTeamBattlePtRewardReq {
	    public int acctid;
	    public int platform;
    }
    
    public struct PvPTeamGameEndAns {
	    public int result;
	    public int battlept;
	    public int rank;
	    public int playernum;
	    public int plvl;
	    public int pexp;
	    public int pcs;
	    public int pwc;
	    public int ptc;
    }
    
    public struct PvPTeamGameEndReq {
	    public int acctid;
	    public int charjobcd;
	    public int result;
	    public int score;
	    public int platform;
	    public int apt;
	    public int dpt;
    }
    
    public struct PvPTeamKaKaoRankReq {
	    public int acctid;
    }
    
    /// <summary>
    /// Has the same four int fields, in the same order, as PvPPrivateRewardAns.
    /// </summary>
    public struct PvPTeamRewardAns {
	    public int result;
	    public int week;
	    public int first;
	    public int total;
    }
    
    public struct PvPTeamRewardReq {
	    public int acctid;
	    public int platform;
    }
    
    public struct PvPTeamTotalRankReq {
	    public int acctid;
	    public int rankno;
    }
    
    /// <summary>
    /// Its only field is a bool, so a default instance asks with lastweek set to false.
    /// </summary>
    public struct PvPTopRankReq {
	    public bool lastweek;
    }

    public struct PvPTotalRankReq {
	    public int rankid;
	    public int rankno;
    }
    
    public struct PvPVictoryMsgAns {
	    /// <summary>
	    /// msg is a reference field and stays null until assigned, here and in PvPVictoryMsgReq.
	    /// </summary>
	    public string msg;
    }
    
    public struct PvPVictoryMsgReq {
	    public int acctid;
	    public string msg;
    }
    
    public struct RaidEndReq {
	    public int acctid;
	    public int charjobcd;
	    public int stagecd;
	    public int rank;
	    public int gameresult;
	    public int coin;
	    public int addcoin;
	    public int exp;
	    public int iexp;
	    public int playtm;
	    public int playerno;
	    /// <summary>
	    /// useitems is an int[] and plist a List&lt;int&gt;. Both are null in a default instance,
	    /// so readers must check for null before counting or indexing them.
	    /// </summary>
	    public int[] useitems;
	    /// <summary>
	    /// itembuff is the only floating-point field here; the other numeric fields are all int.
	    /// </summary>
	    public double itembuff;
	    public int platform;
	    public int apt;
	    public int dpt;
	    public List<int> plist;	// 알림 플레이어id 리스트
    }
	
    public struct RaidListReq {
	    public int acctid;
    }
    
    public struct RaidStartReq {
	    public int acctid;
	    public int charjobcd;
	    public int charlvl;
	    public int stagecd;
	    /// <summary>
	    /// Skills travel as a single string while buffs use an int[], so the string's layout is
	    /// fixed only by the code that builds and parses it.
	    /// </summary>
	    public string skilllists;
	    public int[] bufflists;
	    public int platform;
	    /// <summary>
	    /// rc is an int[] here and in TrainingStartReq but a List&lt;int&gt; in TrainingEndReq.
	    /// Moving values between them needs a conversion such as ToArray() or new
	    /// List&lt;int&gt;(array).
	    /// </summary>
	    public int[] rc;
	    public bool autoretry;
    }
    
    public struct RankUpItemReq {
	    public int acctid;
	    public int charjobcd;
	    public int srcitemid;
	    /// <summary>
	    /// Each id array sits beside a count array (eid with ecnt, iid with icnt). The struct keeps
	    /// no link between them, so equal lengths and index-by-index pairing are up to the code
	    /// that fills and reads it.
	    /// </summary>
	    public int[] eid;
	    public int[] ecnt;
	    public int[] iid;
	    public int[] icnt;
	    public int platform;
    }
    
    public struct RecommendFriendsReq {
	    public int acctid;
	    public int charlvl;
    }
    
    public struct RegisterJalvaZaAns {
	    public int result;
	    public string masterid;
    }
    
    public struct RegisterJalvaZaReq {
	    public string masterid;
	    public string transferid;
	    public int platform;
    }
    
    /// <summary>
    /// Declares exactly the fields of RejectFriendReq in the same order, so an answer can be filled
    /// field by field from the request.
    /// </summary>
    public struct RejectFriendAns {
	    public int acctid;
	    public int rejectid;
    }
    
    public struct RejectFriendReq {
	    public int acctid;
	    public int rejectid;
    }
    
    public struct RejectGuildMemberAns {
	    public int result;
	    public int guildid;
	    public int rejectacctid;
    }
    
    public struct RejectGuildMemberReq {
	    public int acctid;
	    public int rejectacctid;
	    public int guildid;
    }
    
    public struct ResetGuildSkillAns {
	    public int guildid;
	    public int totalpt;
	    public int rubyamt;
    }
    
    public struct ResetGuildSkillReq {
	    public int acctid;
	    public int guildid;
	    public int platform;
    }
    
    public struct ReturnGameAns {
	    public int result;
    }
    
    public struct ReturnGameReq {
	    public string kakaoid;
    }
    
    public struct ReviewAns {
	    public int reviewflg;
	    public int rubyamt;
    }
    
    public struct ReviewReq {
	    public int acctid;
	    public int reviewflg;
	    public int platform;
    }
    
    public struct ReviveAns {
	    public int ruby;
	    public int job;
    }
    
    public struct ReviveReq {
	    public int acctid;
	    public int platform;
	    public int job;
    }
    
    public struct RouletteAns {
	    public int rewardid;
	    public int type;
	    public int count;
    }
    
    public struct RouletteReq {
	    public int acctid;
	    public int type;
	    public int platform;
    }
    
    public struct RubyHistoryAns {
	    public int rubyamt;
	    public int cashrubyamt;
    }
    
    public struct RubyHistoryReq {
	    public int acctid;
    }
    
    public struct RuneItemListReq {
	    public int acctid;
    }
    
    public struct RuneSynthsisReq {
	    public int acctid;
	    public int charjobcd;
	    public int paid;
	    public int[] useitems;
    }
    
    public struct SalvageItemReq {
	    public int acctid;
	    public int itemid;
	    public int charjobcd;
	    public int platform;
    }
    
    public struct SearchGuildAns {
	    public int guildid;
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
	    public int donation;
    }
    
    public struct SearchGuildReq {
	    public int acctid;
	    public string guildnm;
    }
    
    /// <summary>
    /// Names one item by itemid with a count, whereas SellItemReq takes an int[] of items along
    /// with an itemtype.
    /// </summary>
    public struct SellItemCntReq {
	    public int acctid;
	    public int itemid;
	    public int itemcnt;
	    public int platform;
    }
    
    public struct SellItemReq {
	    public int acctid;
	    public int itemtype;
	    public int[] itemlist;
	    public int platform;
    }
    
    public struct ShopPackageAns {
	    public int result;
	    public int intype;
	    public int inmoney;
	    public int shopno;
	    public int purchasecnt;
	    public string mkid;
	    public string nm;
	    public int price;
	    public int rubyamt;
	    public string signature;
    }
    
    public struct ShopPackageListReq {
	    public int acctid;
	    public int country;
    }
    
    public struct ShopPackageReq {
	    public int acctid;
	    public string mkid;
	    public int charjobcd;
	    public int charlvl;
	    public int platform;
	    public int market;
	    public string kakaoid;
	    public string originaljson;
	    public string signature;
    }
    
    public struct ShopReq {
	    public int acctid;
	    public int shopid;
	    public int charjobcd;
	    public int pricetype;
	    public int charlvl;
	    public int platform;
    }
    
    /// <summary>
    /// Mirrors ShowItemReq field for field: itemid, show and type.
    /// </summary>
    public struct ShowItemAns {
	    public int itemid;
	    public int show;
	    public int type;
    }
    
    public struct ShowItemReq {
	    public int itemid;
	    public int show;
	    public int type;
    }
    
    public struct StrengthItemReq {
	    public int acctid;
	    public int charjobcd;
	    public int srcitemid;
	    public int[] eid;
	    public int[] ecnt;
	    public int[] iid;
	    public int[] icnt;
	    /// <summary>
	    /// Adds a third id/count pair, cid with ccnt, to the eid/ecnt and iid/icnt pairs. As with
	    /// those, nothing here keeps the lengths of each pair equal.
	    /// </summary>
	    public int[] cid;
	    public int[] ccnt;
	    public int platform;
    }
    
    public struct StrengthPetReq {
	    public int acctid;
	    public int charjobcd;
	    public int srcpetid;
	    /// <summary>
	    /// pid with pcnt and iid with icnt are separate arrays, so their pairing depends entirely
	    /// on the code that uses them.
	    /// </summary>
	    public int[] pid;
	    public int[] pcnt;
	    public int[] iid;
	    public int[] icnt;
	    public int platform;
    }
    
    public struct SummonPetReq {
	    public int acctid;
	    public int charjobcd;
	    public int petcd;
	    public int platform;
    }
    
    public struct SwapSubEquipItemAns {
	    public int itemid;
	    public int slot;
    }
    
    public struct SwapSubEquipItemReq {
	    public int acctid;
	    public int charjobcd;
	    public int itemid;
	    public int slot;
    }
    
    public struct TimeEvtListReq {
	    public int acctid;
    }
    
    public struct tTimeEvtList {
	    public int idx;
	    public int dayweek;
	    public int evtid;
	    public int shour;
	    public int ehour;
	    public string desc;
	}
    
    /// <summary>
    /// Declares the same fields as RaidEndReq, with the same types and in the same order, through
    /// dpt. Its final List&lt;int&gt; is named rc where RaidEndReq has plist, so code shared
    /// between the two must treat that last field separately.
    /// </summary>
    public struct TrainingEndReq {
	    public int acctid;
	    public int charjobcd;
	    public int stagecd;
	    public int rank;
	    public int gameresult;
	    public int coin;
	    public int addcoin;
	    public int exp;
	    public int iexp;
	    public int playtm;
	    public int playerno;
	    public int[] useitems;
	    public double itembuff;
	    public int platform;
	    public int apt;
	    public int dpt;
	    public List<int> rc;
    }
    
    public struct TrainingInstanceReq {
	    public int acctid;
	    public int charjobcd;
	    public int charlvl;
	    public int stagecd;
	    public int platform;
	    public int rank;
	    public int coin;
	    public int addcoin;
	    public int exp;
	    public int iexp;
	    public int apt;
	    public int dpt;
	    public string skilllists;
    }
    
    public struct TrainingListReq {
	    public int acctid;
    }
    
    public struct TrainingStartReq {
	    public int acctid;
	    public int charjobcd;
	    public int charlvl;
	    public int stagecd;
	    public string skilllists;
	    public int platform;
	    public int[] rc;
    }
    
    public struct TutorialStepAns {
	    public int result;
	    public int step;
    }
    
    public struct TutorialStepReq {
	    public int acctid;
	    public int step;
    }
    
    /// <summary>
    /// Holds the same single equipitemid field as UnEquipCostumeItemReq; the item pair below
    /// follows the same pattern.
    /// </summary>
    public struct UnEquipCostumeItemAns {
	    public int equipitemid;
    }
    
    public struct UnEquipCostumeItemReq {
	    public int equipitemid;
    }
    
    public struct UnEquipItemAns {
	    public int equipitemid;
    }
    
    public struct UnEquipItemReq {
	    public int equipitemid;
    }
    
    public struct UnEquipPetAns {
	    public int equippetid;
    }
    
    public struct UnEquipPetReq {
	    public int acctid;
	    public int equippetid;
    }
    
    public struct UnEquipRuneItemReq {
	    public int acctid;
	    public int paytype;
	    public int itemid;
	    public int slot;
	    public int platform;
    }
    
    public struct UpdateAgeFlgReq {
	    public int acctid;
	    public int af;
	    public int platform;
    }
    
    public struct UseBuffItemAns {
	    public int expiretm;
	    public int bufftype;
	    public int iid;
	    public int sc;
    }
    
    public struct VerifyBillingForTWReq {
	    public int acctid;
    }
    
    public struct VersionAns {
	    public int version;
	    public int platform;
	    public string seed;
    }
    
    /// <summary>
    /// Carries version and platform, the same first two fields as VersionAns, which adds only seed.
    /// </summary>
    public struct VersionReq {
	    public int version;
	    public int platform;
    }
    
    public struct WaitRoomListReq {
	    public int acctid;
	}

    /// <summary>
    /// Has twelve fields whose types run in the same order as those of SearchGuildAns (int, string,
    /// int, int, int, int, string, int, string, int, int, int), so values can be copied across
    /// position by position.
    /// </summary>
    public struct tGuildRankData {
	    public int i;
	    public string n;
	    public int e;
	    public int l;
	    public int m1;
	    public int m2;
	    public string d;
	    public int r;
	    public string m;
	    public int mc;
	    public int cp;
	    public int damt;
	}
    
    public struct tGvGGuildList {
	    public int guildid;
	}

	public struct tGvGMatchMember {
	    public int aid;
	    public int job;
	    public string nm;
	    public int lvl;
	    public int gid;
	    public string gnm;
	    public int mark1;
	    public int mark2;
	}
    
    public struct tGvGMeberData {
	    public int aid;
	    public int job;
	}
    
    public struct tGvGSiegeGuildInfo {
	    public int guildid;
	    public int glvl;
	    public string guildnm;
	    public int m1;
	    public int m2;
	    public int spt;		//시즌포인트
	    public int fcnt;	//fw카운트
	    public int rank;
	    public int wcnt;
	    public int lcnt;
	    public int dcnt;
	    public int dsp;		//다음시간 파워
	    public int[] ufl;	//상위길드리스트
	    /// <summary>
	    /// The struct holds both int[] ufl and List&lt;int&gt; fl, and both int[] ubl and
	    /// List&lt;int&gt; bl. These are separate objects, so changing one does not change its
	    /// partner, and any code that uses both must keep them in step itself.
	    /// </summary>
	    public List<int> fl;	    
	    public int[] ubl;	//하위길드리스트
	    public List<int> bl;
	    public int hpt;
	}
    
    public struct tGvGSiegeMemList {
	public string nm;
	public int aid;
	public int jcd;
	public int lvl;
	public int lmc;		//레이드최고매수
	public int dummy;
	public int ttl;
	}
    
    public struct tGvGSiegeRankData {
	    public int r;
	    public string n;
	    public int m1;
	    public int m2;
	    public int spt;
	}
    
    public struct tMissionReward {
	    public int mcd;
	    public int lvl;
	    public tPostBoxData data;  //보상아이템
	}
    
    public struct tSiegeLogData {
	    public string nm;
	    public int iswin;
	    public int medal;
	    public string sdate;
	}
    
    public struct tSubMasterData {
	    public int acctid;
	}
}

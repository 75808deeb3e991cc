/*
 * Plain data shapes for network messages: PPJDT is a general envelope whose data member is typed
 * only as object, and the NetMessages classes are concrete reply bodies, most with an Ans suffix,
 * built from smaller t-prefixed records. None of them has methods or logic. Every member is a
 * public field or an auto-property with no initializer, so lists, arrays, strings and nested
 * records stay null, and numbers stay zero, until something assigns them. Several records are
 * reused across replies: tItemData appears in item, buy, shop and player data, and tPlayerInfo in
 * player, character and room data. Four of the types are structs and copy by value.
 */
using System.Collections.Generic;
using Packet;
using UnityEngine;

/// <summary>
/// PPJDT is declared outside the NetMessages namespace, so code can use it without that using
/// directive. Because data is declared as object, the compiler knows nothing of its shape, and a
/// reader must cast or convert it before reading any member.
/// </summary>
public class PPJDT
{
	public int status;

	public int cmd;

	public string seqno;

	public object data;
}

namespace NetMessages
{
/// <summary>
/// A smaller record than tCharData. It holds only job, lvl and the two strings nm and dt, and it is
/// reached through tMispAcctData.chars.
/// </summary>
public class tMispCharData
{
	public int job
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}

	public string nm
	{
		get;
		set;
	}

	public string dt
	{
		get;
		set;
	}
}

/// <summary>
/// Pairs an integer id with its character list. If chars is never set it is null, not an empty
/// list, so check it for null before iterating.
/// </summary>
public class tMispAcctData
{
	public int id
	{
		get;
		set;
	}

	public List<tMispCharData> chars
	{
		get;
		set;
	}
}

/// <summary>
/// Mixes an auto-property (accts) with two public string fields. Whatever fills this object must
/// set both kinds of member for the account list and the two tokens to arrive together.
/// </summary>
public class MispTransferAns
{
	public List<tMispAcctData> accts
	{
		get;
		set;
	}

	public string accesstoken;

	public string idtoken;
}
/// <summary>
/// A flat account record, mostly integers. plist, pklist and sug are plain strings, and this class
/// does not split or parse them.
/// </summary>
public class tAcctData
{
	public int job
	{
		get;
		set;
	}

	public string nm
	{
		get;
		set;
	}

	public int coin
	{
		get;
		set;
	}

	public int ruby
	{
		get;
		set;
	}

	public int fp
	{
		get;
		set;
	}

	public int eic
	{
		get;
		set;
	}

	public int iic
	{
		get;
		set;
	}

	public int ric
	{
		get;
		set;
	}

	public int pic
	{
		get;
		set;
	}

	/// <summary>
	/// The same four members torch, horn, torchtm and horntm also appear on EventDayAns and on the
	/// tTorchNHornInfo struct. Nothing in these types copies values from one to another.
	/// </summary>
	public int torch
	{
		get;
		set;
	}

	public int horn
	{
		get;
		set;
	}

	public int torchtm
	{
		get;
		set;
	}

	public int horntm
	{
		get;
		set;
	}

	public int buffid
	{
		get;
		set;
	}

	public int daily
	{
		get;
		set;
	}

	public int ano
	{
		get;
		set;
	}

	public int ddf
	{
		get;
		set;
	}

	public int pf
	{
		get;
		set;
	}

	public int mf
	{
		get;
		set;
	}

	public string plist
	{
		get;
		set;
	}

	public int gf
	{
		get;
		set;
	}

	public int ur
	{
		get;
		set;
	}

	public int rf
	{
		get;
		set;
	}

	public int tpf
	{
		get;
		set;
	}

	public int rc
	{
		get;
		set;
	}

	public int af
	{
		get;
		set;
	}

	public int kc
	{
		get;
		set;
	}

	public string pklist
	{
		get;
		set;
	}

	public string sug
	{
		get;
		set;
	}

	public int it
	{
		get;
		set;
	}

	public int dgg
	{
		get;
		set;
	}

	public int dgd
	{
		get;
		set;
	}
}
/// <summary>
/// A per-character record, listed in LoinAns.charlist and returned singly as
/// BuyCharacterAns.charinfo. Its skills member is one string, while tPlayerInfo carries skills as a
/// List of tSkill.
/// </summary>
public class tCharData
{
	public int job
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}

	public int exp
	{
		get;
		set;
	}

	public int plvl
	{
		get;
		set;
	}

	public int pexp
	{
		get;
		set;
	}

	public int icnt
	{
		get;
		set;
	}

	public string skills
	{
		get;
		set;
	}

	public int hc
	{
		get;
		set;
	}

	public int fc
	{
		get;
		set;
	}

	public int rc
	{
		get;
		set;
	}
}
public class tInfiniteTowerData
{
	public int ifrf
	{
		get;
		set;
	}

	public int score
	{
		get;
		set;
	}

	public int rank
	{
		get;
		set;
	}

	public int trycnt
	{
		get;
		set;
	}

	public int playercnt
	{
		get;
		set;
	}
}
/// <summary>
/// Reached through LoinAns.pvpinfo.
/// </summary>
public class tPvPPrivateData
{
	public int pcnt
	{
		get;
		set;
	}

	public int ptm
	{
		get;
		set;
	}

	public string msg
	{
		get;
		set;
	}
}
/// <summary>
/// Shares pcnt and ptm with tPvPPrivateData but is a separate class, so neither type can stand in
/// for the other.
/// </summary>
public class tPvPTeamData
{
	public int rflg
	{
		get;
		set;
	}

	public int bpt
	{
		get;
		set;
	}

	public int rank
	{
		get;
		set;
	}

	public int pnum
	{
		get;
		set;
	}

	public int pcnt
	{
		get;
		set;
	}

	public int ptm
	{
		get;
		set;
	}

	public int pcs
	{
		get;
		set;
	}

	public int pwc
	{
		get;
		set;
	}

	public int ptc
	{
		get;
		set;
	}
}
/// <summary>
/// Not the same as tGuildInfo: this record has id and scd and no skills list.
/// </summary>
public class tGuildData
{
	public int id
	{
		get;
		set;
	}

	public int scd
	{
		get;
		set;
	}

	public int m1
	{
		get;
		set;
	}

	public int m2
	{
		get;
		set;
	}

	public string nm
	{
		get;
		set;
	}
}
/// <summary>
/// An aggregate reply that nests the account, character list, tower, PvP and guild records. Each
/// nested property stays null unless assigned, so a reply without guildinfo leaves it null. The
/// scalar members from uuid onward are public fields, not properties.
/// </summary>
public class LoinAns
{
	public List<tCharData> charlist
	{
		get;
		set;
	}

	public tAcctData acctinfo
	{
		get;
		set;
	}

	public tInfiniteTowerData iftinfo
	{
		get;
		set;
	}

	public tPvPPrivateData pvpinfo
	{
		get;
		set;
	}

	public string uuid;

	public int skey;

	public int pvpbeta;

	public int remainday;

	public tGuildData guildinfo
	{
		get;
		set;
	}

	public int pdrd;

	public int ts;

	public int cb;
}
/// <summary>
/// Uses only public fields, including two lists, and each list stays null when nothing assigns it.
/// </summary>
public class BuyCharacterAns
{
	public int coin;

	public tCharData charinfo;

	public List<tItemData> itemlists;

	public List<tSkillData> skilllists;
}
public class tStageData
{
	public int jcd
	{
		get;
		set;
	}

	public int scd
	{
		get;
		set;
	}

	public int nr
	{
		get;
		set;
	}

	public int ntm
	{
		get;
		set;
	}

	public int tr
	{
		get;
		set;
	}

	public int ttm
	{
		get;
		set;
	}
}
public class StageListAns
{
	public List<tStageData> lists
	{
		get;
		set;
	}
}
/// <summary>
/// The widest item record. tInstanceItemData and tRuneItemData each carry a subset of its members
/// with the same names and types, but they are separate classes and cannot be converted to it.
/// </summary>
public class tItemData
{
	public int iid
	{
		get;
		set;
	}

	public int cjcd
	{
		get;
		set;
	}

	public int icd
	{
		get;
		set;
	}

	public int slot
	{
		get;
		set;
	}

	public int job
	{
		get;
		set;
	}

	public int parts
	{
		get;
		set;
	}

	public int g
	{
		get;
		set;
	}

	public int qcd
	{
		get;
		set;
	}

	public int sc
	{
		get;
		set;
	}

	public int dsc
	{
		get;
		set;
	}

	public int exp
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}

	public int lf
	{
		get;
		set;
	}

	public int rx
	{
		get;
		set;
	}

	public int att
	{
		get;
		set;
	}

	public int ro
	{
		get;
		set;
	}

	public int sw
	{
		get;
		set;
	}

	public int skc
	{
		get;
		set;
	}

	public int skl
	{
		get;
		set;
	}

	/// <summary>
	/// A plain int array. Its length is whatever was assigned, and it is null if never set.
	/// </summary>
	public int[] rs
	{
		get;
		set;
	}

	public string mo
	{
		get;
		set;
	}

	public string opt
	{
		get;
		set;
	}

	public string optv
	{
		get;
		set;
	}

	public string ropt
	{
		get;
		set;
	}

	public int rtype
	{
		get;
		set;
	}

	public int clone
	{
		get;
		set;
	}

	public int lb
	{
		get;
		set;
	}

	public int iar
	{
		get;
		set;
	}
}
public class ItemListAns
{
	public List<tItemData> lists
	{
		get;
		set;
	}
}
public class tInstanceItemData
{
	public int iid
	{
		get;
		set;
	}

	public int icd
	{
		get;
		set;
	}

	public int parts
	{
		get;
		set;
	}

	public int g
	{
		get;
		set;
	}

	public int qcd
	{
		get;
		set;
	}

	public int sc
	{
		get;
		set;
	}
}
public class InstanceItemListAns
{
	public List<tInstanceItemData> lists
	{
		get;
		set;
	}
}
public class tRuneItemData
{
	public int iid
	{
		get;
		set;
	}

	public int icd
	{
		get;
		set;
	}

	public int parts
	{
		get;
		set;
	}

	public int g
	{
		get;
		set;
	}

	public int qcd
	{
		get;
		set;
	}

	public string mo
	{
		get;
		set;
	}

	public string opt
	{
		get;
		set;
	}

	public string optv
	{
		get;
		set;
	}

	public string ropt
	{
		get;
		set;
	}

	public int lf
	{
		get;
		set;
	}
}
public class RuneItemListAns
{
	public List<tRuneItemData> lists
	{
		get;
		set;
	}
}
/// <summary>
/// Keyed by pid rather than by the iid that the item records use.
/// </summary>
public class tPetData
{
	public int pid
	{
		get;
		set;
	}

	public int cjcd
	{
		get;
		set;
	}

	public int icd
	{
		get;
		set;
	}

	public int g
	{
		get;
		set;
	}

	public int slot
	{
		get;
		set;
	}

	public int qcd
	{
		get;
		set;
	}

	public int exp
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}

	public int lf
	{
		get;
		set;
	}
}
public class PetListAns
{
	public List<tPetData> lists
	{
		get;
		set;
	}
}
/// <summary>
/// Carries cjcd alongside scd and lvl. tSkill, which tPlayerInfo and tGuildInfo use, has only scd
/// and lvl.
/// </summary>
public class tSkillData
{
	public int cjcd
	{
		get;
		set;
	}

	public int scd
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}
}
public class SkillListAns
{
	public List<tSkillData> lists
	{
		get;
		set;
	}
}
public class tMissionData
{
	public int mcd
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}

	public int pcnt
	{
		get;
		set;
	}

	public int rflg
	{
		get;
		set;
	}
}
public class MissionListAns
{
	public List<tMissionData> lists
	{
		get;
		set;
	}
}
/// <summary>
/// Shared by PostBoxListAns and KakaoInviteFriendAns.lists.
/// </summary>
public class tPostBoxData
{
	public int id
	{
		get;
		set;
	}

	public int ca
	{
		get;
		set;
	}

	public int mt
	{
		get;
		set;
	}

	public int rv
	{
		get;
		set;
	}

	public int ct
	{
		get;
		set;
	}

	public int rt
	{
		get;
		set;
	}

	public int tm
	{
		get;
		set;
	}

	public int jc
	{
		get;
		set;
	}

	public string nm
	{
		get;
		set;
	}
}
public class PostBoxListAns
{
	public List<tPostBoxData> lists
	{
		get;
		set;
	}
}
public class tSkill
{
	public int scd
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}
}
/// <summary>
/// runes is a List of tItemData, the same type as eitems, not tRuneItemData, and ecitems holds
/// tCostumeItemData. PlayerInfoAns, CharacterInfoAns and both team lists of tRoomData all use this
/// one type.
/// </summary>
public class tPlayerInfo
{
	public List<tSkill> skills
	{
		get;
		set;
	}

	public List<tItemData> eitems
	{
		get;
		set;
	}

	public List<tItemData> runes
	{
		get;
		set;
	}

	public List<tCostumeItemData> ecitems
	{
		get;
		set;
	}

	public int jcd
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}

	public List<tPetData> pets
	{
		get;
		set;
	}

	public int hc
	{
		get;
		set;
	}

	public int fc
	{
		get;
		set;
	}
}
public class tGuildInfo
{
	public int m1
	{
		get;
		set;
	}

	public int m2
	{
		get;
		set;
	}

	public List<tSkill> skills
	{
		get;
		set;
	}

	public string nm
	{
		get;
		set;
	}
}
/// <summary>
/// Has the same guildinfo and playerlist as CharacterInfoAns. The two differ only in their trailing
/// field: an int state here and a string nm there.
/// </summary>
public class PlayerInfoAns
{
	public tGuildInfo guildinfo
	{
		get;
		set;
	}

	public List<tPlayerInfo> playerlist
	{
		get;
		set;
	}

	public int state;
}
public class CharacterInfoAns
{
	public tGuildInfo guildinfo
	{
		get;
		set;
	}

	public List<tPlayerInfo> playerlist
	{
		get;
		set;
	}

	public string nm;
}
public class tEventData
{
	public int id;

	public int sec;

	public string desc;
}
/// <summary>
/// Has the same id and sec as tEventData, but a nm string in place of desc. Among these types only
/// EventDayAns.seasonevt uses it.
/// </summary>
public class tEventData2
{
	public int id;

	public int sec;

	public string nm;
}
public class tStData
{
	public int id;

	public int cnt;
}
/// <summary>
/// Groups five event lists, four of tEventData plus seasonevt of tEventData2, alongside integer
/// members. ss and sl are public fields, and everything else is an auto-property.
/// </summary>
public class EventDayAns
{
	public List<tEventData2> seasonevt
	{
		get;
		set;
	}

	public List<tEventData> timeevt
	{
		get;
		set;
	}

	public List<tEventData> daydungeonevt
	{
		get;
		set;
	}

	public List<tEventData> adventevt
	{
		get;
		set;
	}

	public int exptm
	{
		get;
		set;
	}

	public int atttm
	{
		get;
		set;
	}

	public int deftm
	{
		get;
		set;
	}

	public List<tEventData> dailyevt
	{
		get;
		set;
	}

	public int day
	{
		get;
		set;
	}

	public int dc
	{
		get;
		set;
	}

	public int torch
	{
		get;
		set;
	}

	public int horn
	{
		get;
		set;
	}

	public int torchtm
	{
		get;
		set;
	}

	public int horntm
	{
		get;
		set;
	}

	public int gpf
	{
		get;
		set;
	}

	public int gs
	{
		get;
		set;
	}

	public int gt
	{
		get;
		set;
	}

	public int rt
	{
		get;
		set;
	}

	public int it
	{
		get;
		set;
	}

	public int ss;

	public int sl;
}
/// <summary>
/// Shares most of its members with tItemData and adds show, which tItemData lacks.
/// </summary>
public class tCostumeItemData
{
	public int iid
	{
		get;
		set;
	}

	public int cjcd
	{
		get;
		set;
	}

	public int icd
	{
		get;
		set;
	}

	public int slot
	{
		get;
		set;
	}

	public int job
	{
		get;
		set;
	}

	public int parts
	{
		get;
		set;
	}

	public int show
	{
		get;
		set;
	}

	public string opt
	{
		get;
		set;
	}

	public string optv
	{
		get;
		set;
	}

	public int lf
	{
		get;
		set;
	}
}
public class CostumeItemListAns
{
	public List<tCostumeItemData> lists
	{
		get;
		set;
	}
}
/// <summary>
/// Two team lists of tPlayerInfo plus single-letter members. Both lists are null until assigned.
/// </summary>
public class tRoomData
{
	public List<tPlayerInfo> team1
	{
		get;
		set;
	}

	public List<tPlayerInfo> team2
	{
		get;
		set;
	}

	public int m
	{
		get;
		set;
	}

	public int i
	{
		get;
		set;
	}

	public int s
	{
		get;
		set;
	}

	public int t
	{
		get;
		set;
	}

	public string n
	{
		get;
		set;
	}

	public string h
	{
		get;
		set;
	}

	public string p
	{
		get;
		set;
	}
}
public class WaitRoomListAns
{
	public List<tRoomData> rooms
	{
		get;
		set;
	}
}
/// <summary>
/// As a struct it copies by value. Assigning it or passing it to a method hands over an independent
/// copy, so changes made to the copy leave the source unchanged.
/// </summary>
public struct tTorchNHornInfo
{
	public int torch
	{
		get;
		set;
	}

	public int horn
	{
		get;
		set;
	}

	public int torchtm
	{
		get;
		set;
	}

	public int horntm
	{
		get;
		set;
	}
}
/// <summary>
/// A struct of eleven integers. default(PlayCntAns) has every member at zero.
/// </summary>
public struct PlayCntAns
{
	public int s
	{
		get;
		set;
	}

	public int r
	{
		get;
		set;
	}

	public int i
	{
		get;
		set;
	}

	public int a
	{
		get;
		set;
	}

	public int d
	{
		get;
		set;
	}

	public int p
	{
		get;
		set;
	}

	public int t
	{
		get;
		set;
	}

	public int sr
	{
		get;
		set;
	}

	public int pc
	{
		get;
		set;
	}

	public int pt
	{
		get;
		set;
	}

	public int pp
	{
		get;
		set;
	}
}
/// <summary>
/// A struct that wraps a reference. Copying it copies only the list reference, so both copies share
/// one List and an Add through either copy shows in both. A default value holds a null list.
/// </summary>
public struct TimeEntListAns
{
	public List<tTimeEvtList> lists
	{
		get;
		set;
	}
}
public class tFriendData
{
	public int fs
	{
		get;
		set;
	}

	public int id
	{
		get;
		set;
	}

	public int jcd
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}

	public int of
	{
		get;
		set;
	}

	public int tm
	{
		get;
		set;
	}

	public int etm
	{
		get;
		set;
	}

	public int pf
	{
		get;
		set;
	}

	public int mf
	{
		get;
		set;
	}

	public int plvl
	{
		get;
		set;
	}

	public string pp
	{
		get;
		set;
	}

	public string nm
	{
		get;
		set;
	}

	public string kid
	{
		get;
		set;
	}

	public int m1
	{
		get;
		set;
	}

	public int m2
	{
		get;
		set;
	}

	public string gnm
	{
		get;
		set;
	}

	public int ct
	{
		get;
		set;
	}
}
public class FriendListAns
{
	public List<tFriendData> lists
	{
		get;
		set;
	}
}
/// <summary>
/// Has the same shape as FriendListAns but is a distinct type, so the two cannot be assigned to
/// each other.
/// </summary>
public class KakaoFriendListAns
{
	public List<tFriendData> lists
	{
		get;
		set;
	}
}
/// <summary>
/// Holds the members of tFriendData except fs, etm, kid and ct.
/// </summary>
public class tRFriendData
{
	public int id
	{
		get;
		set;
	}

	public int jcd
	{
		get;
		set;
	}

	public int lvl
	{
		get;
		set;
	}

	public int of
	{
		get;
		set;
	}

	public int tm
	{
		get;
		set;
	}

	public int pf
	{
		get;
		set;
	}

	public int mf
	{
		get;
		set;
	}

	public int plvl
	{
		get;
		set;
	}

	public string pp
	{
		get;
		set;
	}

	public string nm
	{
		get;
		set;
	}

	public int m1
	{
		get;
		set;
	}

	public int m2
	{
		get;
		set;
	}

	public string gnm
	{
		get;
		set;
	}
}
public class RecommendFriendsAns
{
	public List<tRFriendData> lists
	{
		get;
		set;
	}
}
public class FindFriendAns
{
	public List<tRFriendData> lists
	{
		get;
		set;
	}
}
/// <summary>
/// A struct that mixes a List property with two int fields. Copies share the same recvlist.
/// </summary>
public struct GiveFriendAllPtAns
{
	public List<int> recvlist
	{
		get;
		set;
	}

	public int expiretm;

	public int snsflg;
}
public class KakaoInviteFriendAns
{
	public List<tPostBoxData> lists
	{
		get;
		set;
	}

	public int torchamt;

	public int invitecnt;
}
/// <summary>
/// An outitem list of tItemData plus five public int fields.
/// </summary>
public class ShopAns
{
	public List<tItemData> outitem
	{
		get;
		set;
	}

	public int shopid;

	public int intype;

	public int inmoney;

	public int outtype;

	public int outmoney;
}
/// <summary>
/// price is a double, the only floating-point member in these types. The other numbers, pricet
/// included, are int.
/// </summary>
public class tPackageItem
{
	public int id
	{
		get;
		set;
	}

	public int no
	{
		get;
		set;
	}

	public string nm
	{
		get;
		set;
	}

	public string desc
	{
		get;
		set;
	}

	public string ma
	{
		get;
		set;
	}

	public string mi
	{
		get;
		set;
	}

	public string ba
	{
		get;
		set;
	}

	public string bi
	{
		get;
		set;
	}

	public string mid
	{
		get;
		set;
	}

	public string tmid
	{
		get;
		set;
	}

	public string imid
	{
		get;
		set;
	}

	public string idmid
	{
		get;
		set;
	}

	public string iqmid
	{
		get;
		set;
	}

	public int max
	{
		get;
		set;
	}

	public int pricet
	{
		get;
		set;
	}

	public double price
	{
		get;
		set;
	}
}
public class ShopPackageListAns
{
	public List<tPackageItem> lists
	{
		get;
		set;
	}
}
/// <summary>
/// Two auto-properties followed by public fields with a p prefix.
/// </summary>
public class tBillingDataForTW
{
	public int shopcd
	{
		get;
		set;
	}

	public int shoptype
	{
		get;
		set;
	}

	public int pintype;

	public int pinmoney;

	public int ppurchasecnt;

	public string pmkid;

	public string pnm;

	public int pprice;
}
public class VerifyBillingForTWAns
{
	public List<tBillingDataForTW> lists
	{
		get;
		set;
	}

	public int result;

	public int rubyamt;
}
/// <summary>
/// itemlist is a plain int array and is null when absent.
/// </summary>
public class SellItemAns
{
	public int acctid;

	public int itemtype;

	public int[] itemlist;

	public int money;
}
public class SellItemCntAns
{
	public int itemid;

	public int itemcnt;

	public int money;
}
/// <summary>
/// StrengthItemAns, MixItemAns and RankUpItemAns all return item changes as deitems and diitems
/// lists of tUpdateItem. The first two also have dcitems, and RankUpItemAns does not.
/// </summary>
public class StrengthItemAns
{
	public List<tUpdateItem> deitems
	{
		get;
		set;
	}

	public List<tUpdateItem> diitems
	{
		get;
		set;
	}

	public List<tUpdateItem> dcitems
	{
		get;
		set;
	}

	public int jackpot;

	public int gold;

	public int srcitemid;

	public int srcitemlvl;

	public int srcitemexp;

	public int additemcnt;
}
public class MixItemAns
{
	public List<tUpdateItem> deitems
	{
		get;
		set;
	}

	public List<tUpdateItem> diitems
	{
		get;
		set;
	}

	public List<tUpdateItem> dcitems
	{
		get;
		set;
	}

	public string mo
	{
		get;
		set;
	}

	public string opt
	{
		get;
		set;
	}

	public string optv
	{
		get;
		set;
	}

	public string rankopt
	{
		get;
		set;
	}

	public int srcitemid;

	public int grade;

	public int gold;
}
/// <summary>
/// Here opt and optval are public string fields, whereas MixItemAns exposes opt and optv as
/// properties.
/// </summary>
public class RankUpItemAns
{
	public List<tUpdateItem> deitems
	{
		get;
		set;
	}

	public List<tUpdateItem> diitems
	{
		get;
		set;
	}

	public int jackpot;

	public int gold;

	public int srcitemid;

	public int rankupexp;

	public int qualitycd;

	public string opt;

	public string optval;
}
public class LimitBreakItemAns
{
	public int siid;

	public int diid;

	public int coin;
}
}

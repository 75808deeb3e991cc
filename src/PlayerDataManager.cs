/*
 * Keeps one player's account, currencies, refill timers, heroes, items, room members, friends,
 * chat groups, missions, events and per-mode statistics in static fields of one static class,
 * exposed through static accessors. Init builds an offline player from data-table lookups plus
 * fixed sample values and is guarded by m_bInit, which CleanForReload lowers again.
 * ResetInfoForNetwork zeroes most of that state in place and relies on Init having already created
 * one HeroInfo per job. The Update…Sec methods turn elapsed seconds into refilled play keys, horns
 * and PvP play counts up to a cap, carrying leftover time from one refill to the next.
 * MissionCheck feeds game events into mission progress and, through MissionClear, calls itself
 * once more to advance the daily or weekly completion counters.
 */
using System.Collections.Generic;
using System;
using Packet;
using PROTOCOL.GAME;
using UnityEngine;

/// <summary>
/// Static holder for one player's state. Init() fills it with local sample data, and
/// ResetInfoForNetwork() zeroes it before server data arrives.
/// </summary>
[System.Serializable]
public static class PlayerDataManager
{
    #region SetData
    /// <summary>
    /// Seconds needed to refill one play key. Read once in Init from the "KCS" global reference
    /// (its Min).
    /// </summary>
    public static float GetPlayKeySecMax()
    {
        // The field has no initializer, so this returns 0 until Init has run.
        // UpdateRemainPlayKeySecNew restarts its countdown at this value after each refill, and
        // also whenever the player is already at the cap.
        return m_PlayKeySecMax;
    }

    /// <summary>
    /// Seconds needed to refill one horn. Read once in Init from the "KCS" global reference (its
    /// Max).
    /// </summary>
    public static float GetHornSecMax()
    {
        // Like the play key period, this is 0 before Init. UpdateRemainHornSecNew restarts the
        // horn countdown at this value after every refill and whenever the horn count is at or
        // above its cap.
        return m_HornSecMax;
    }

    /// <summary>
    /// The play key cap is the highest MaxTorchNum among enabled heroes, looked up by each hero's
    /// level. It returns 0 when no hero is enabled or no level row is found, and then the refill
    /// never adds keys.
    /// </summary>
    public static int GetMaxTorchNum()
    {
        // Starting from 0 keeps the result at 0 or above. A table row with a negative MaxTorchNum
        // can never lower the cap below 0.
        int maxTorchNum = 0;
        for (int i = 0; i < m_HeroInfoList.Count; i++)
        {
            // The HeroInfo constructor sets m_bEnable to false, and neither Init nor
            // ResetInfoForNetwork sets it to true. So right after either of them the cap is 0
            // until other code enables a hero.
            if (m_HeroInfoList[i].m_bEnable == false)
                continue;
            // The lookup is keyed by hero level, so the cap can rise when a hero levels up.
            ChExpData chExpData = FileManager.findChExpFromId(m_HeroInfoList[i].m_Lv);
            if (chExpData == null)
                continue;

            // Only a strictly larger value replaces the running maximum. For example, two enabled
            // heroes whose level rows give 3 and 5 make the cap 5, in either list order.
            if (maxTorchNum < chExpData.MaxTorchNum)
                maxTorchNum = chExpData.MaxTorchNum;
        }
        return maxTorchNum;
    }

    /// <summary>
    /// Horn cap from the "MNTH" global reference, set once in Init.
    /// </summary>
    public static int GetMaxHornNum()
    {
        return m_MaxHornNum;
    }

    /// <summary>
    /// These setters are plain string storage with matching getters below. Each field starts as
    /// string.Empty, so a getter called before any set returns an empty string rather than null.
    /// </summary>
    public static void SetExecArgsType(string value) { m_ExecArgsType = value; }
    public static void SetExecArgsItem01(string value) { m_ExecArgsItem01 = value; }
    public static void SetExecArgsItem02(string value) { m_ExecArgsItem02 = value; }
    public static void SetExecArgsItem03(string value) { m_ExecArgsItem03 = value; }
    public static void SetExecArgsItem04(string value) { m_ExecArgsItem04 = value; }

    /// <summary>
    /// The three MISP values are stored exactly as given, with no check or transformation. Neither
    /// reset method in this class changes them.
    /// </summary>
    public static void SetExecArgsMISPAccessToken(string value) { m_ExecArgs_MISPAccessToken = value; }
    public static void SetExecArgsMISPIDToken(string value) { m_ExecArgs_MISPIDToken = value; }
    public static void SetExecArgsMISPCode(string value) { m_ExecArgs_MISPCode = value; }

    public static string GetExecArgsType() { return m_ExecArgsType; }
    public static string GetExecArgsItem01() { return m_ExecArgsItem01; }
    public static string GetExecArgsItem02() { return m_ExecArgsItem02; }
    public static string GetExecArgsItem03() { return m_ExecArgsItem03; }
    public static string GetExecArgsItem04() { return m_ExecArgsItem04; }
    public static string GetExecArgsMISPAccessToken() { return m_ExecArgs_MISPAccessToken; }
    public static string GetExecArgsMISPIDToken() { return m_ExecArgs_MISPIDToken; }
    public static string GetExecArgsMISPCode() { return m_ExecArgs_MISPCode; }

    /// <summary>
    /// The count starts at 0, and neither Init nor ResetInfoForNetwork writes it. A value set
    /// during one session therefore survives a network reset.
    /// </summary>
    public static int GetInstantClearTicket()
    {
        return m_InstantClearTicket;
    }

    /// <summary>
    /// The value is stored as given. UseInstantClearTicket later subtracts from this same field.
    /// </summary>
    public static void SetInstantClearTicket(int count)
    {
        m_InstantClearTicket = count;
    }

    /// <summary>
    /// No lower bound here, so a count larger than the balance leaves a negative value.
    /// </summary>
    public static void UseInstantClearTicket(int count)
    {
        m_InstantClearTicket -= count;
    }

    /// <summary>
    /// This returns the live list, so callers that add or remove entries change the stored friends
    /// directly. ResetInfoForNetwork nulls and clears the list in place, so a reference kept by a
    /// caller then sees it empty.
    /// </summary>
    public static List<PlayerDataManager.PlatformFriendInfo> GetPlatformFriendInfoList()
    {
        return m_PlatformFriendInfoList;
    }

    public static List<PlayerDataManager.PlatformInviteInfo> GetPlatformInviteInfoList()
    {
        return m_PlatformInviteInfoList;
    }

    public static List<PlayerDataManager.GameFriendInfo> GetGameFriendInfoList()
    {
        return m_GameFriendInfoList;
    }

    /// <summary>
    /// This list uses the same GameFriendInfo type as the friend list but is a separate list. Init
    /// fills it with three sample entries, and both CleanForReload and ResetInfoForNetwork empty
    /// it.
    /// </summary>
    public static List<PlayerDataManager.GameFriendInfo> GetGameReadyAcceptInfoList()
    {
        return m_GameReadyAcceptInfoList;
    }

    /// <summary>
    /// ResetFindFriend empties only this list, leaving the other friend lists alone.
    /// </summary>
    public static List<PlayerDataManager.GameMakeFriendInfo> GetGameMakeFriendtInfoList()
    {
        return m_GameMakeFriendInfoList;
    }

    /// <summary>
    /// In a PARTY room this returns every member's account except the local player's. In any other
    /// room type it returns an empty list.
    /// </summary>
    public static List<int> GetPartyPlayerAccountList()
    {
        // A new list is built on each call, so the caller may change it freely. For example,
        // members with accounts 5, 7 and 9, with 7 as the local account, give [5, 9].
        List<int> partyAccountList = new List<int>();
        if (m_GameRoomT == EnumDefine.GameRoomT.PARTY)
        {
            for (int i = 0; i < m_GamePlayerInfoList.Count; i++)
            {
                // The local player is found by comparing against GetAccountID(), so the account id
                // must be set before calling this.
                if (m_GamePlayerInfoList[i].m_AccountId != GetAccountID())
                    partyAccountList.Add(m_GamePlayerInfoList[i].m_AccountId);
            }
        }
        return partyAccountList;
    }

    /// <summary>
    /// Returns the live list. ResetClearInfoList empties it, and GetCurrentClearAdvent reads it to
    /// pick the hardest record for each open chapter.
    /// </summary>
    public static List<PlayerDataManager.ClearAdventInfo> GetClearAdventInfoQuestList()
    {
        return m_ClearAdventInfoQuestList;
    }

    /// <summary>
    /// Stores the caller's list itself, so later changes the caller makes to it show up here.
    /// </summary>
    public static void SetClearAdventInfoQuestList(List<PlayerDataManager.ClearAdventInfo> List)
    {
        m_ClearAdventInfoQuestList = List;
    }

    /// <summary>
    /// Only the reference is stored. Neither reset method nor ClearGamePlayerInfo clears it, so it
    /// keeps pointing at the last player set here.
    /// </summary>
    public static void SetFriendSpawnInfo(GamePlayerInfo info)
    {
        m_FriendSpawnInfo = info;
    }

    public static GamePlayerInfo GetFriendSpawnInfo()
    {
        return m_FriendSpawnInfo;
    }

    /// <summary>
    /// Init seeds the four tower values with sample numbers. ResetInfoForNetwork leaves all four
    /// unchanged.
    /// </summary>
    public static void SetIFTowerMyScore(int score)
    {
        m_IFTower_MyScore = score;
    }

    public static int GetIFTowerMyScore()
    {
        return m_IFTower_MyScore;
    }

    /// <summary>
    /// The play count is stored as given, and no refill method in this class updates it.
    /// </summary>
    public static void SetIFTowerMyPlayCount(int count)
    {
        m_IFTower_MyPlayCount = count;
    }

    public static int GetIFTowerMyPlayCount()
    {
        return m_IFTower_MyPlayCount;
    }

    public static void SetIFTowerMyRank(int rank)
    {
        m_IFTower_MyRank = rank;
    }

    public static int GetIFTowerMyRank()
    {
        return m_IFTower_MyRank;
    }

    public static void SetIFTowerMaxUser(int user)
    {
        m_IFTower_MaxUser = user;
    }

    public static int GetIFTowerMaxUser()
    {
        return m_IFTower_MaxUser;
    }

    /// <summary>
    /// ResetInfoForNetwork zeroes most PvP11 values. It sets the tier back to 1 and the change flag
    /// back to Rank_Keep, and leaves the remain-time type flag as it was.
    /// </summary>
    public static void SetPvP11CurScore(int curScore)
    {
        m_PvP11_CurScore = curScore;
    }

    public static int GetPvP11CurScore()
    {
        return m_PvP11_CurScore;
    }

    public static void SetPvP11AcumWinCount(int acumWinCount)
    {
        m_PvP11_AcumWinCount = acumWinCount;
    }

    public static int GetPvP11AcumWinCount()
    {
        return m_PvP11_AcumWinCount;
    }

    public static void SetPvP11AcumPlayCount(int acumPlayCount)
    {
        m_PvP11_AcumPlayCount = acumPlayCount;
    }

    public static int GetPvP11AcumPlayCount()
    {
        return m_PvP11_AcumPlayCount;
    }

    public static void SetPvP11MaxConVictory(int conVictory)
    {
        m_PvP11_MaxConVictory = conVictory;
    }

    public static int GetPvP11MaxConVictory()
    {
        return m_PvP11_MaxConVictory;
    }

    public static void SetPvP11CurConVictory(int conVictory)
    {
        m_PvP11_CurConVictory = conVictory;
    }

    public static int GetPvP11CurConVictory()
    {
        return m_PvP11_CurConVictory;
    }

    public static void SetPvP11MyRank(int rank)
    {
        m_PvP11_MyRank = rank;
    }

    public static int GetPvP11MyRank()
    {
        return m_PvP11_MyRank;
    }

    public static void SetPvP11MaxUser(int score)
    {
        m_PvP11_MaxUser = score;
    }

    public static int GetPvP11MaxUser()
    {
        return m_PvP11_MaxUser;
    }

    public static void SetPvP11CurBattlePoint(int point)
    {
        m_PvP11_CurBattlePoint = point;
    }

    public static int GetPvP11CurBattlePoint()
    {
        return m_PvP11_CurBattlePoint;
    }

    /// <summary>
    /// UpdatePvP11RemainPlayCountSec adds play counts only while this value is below
    /// m_PvP11_MaxPlayCount. Setting it at or above that cap holds the countdown at its full
    /// period.
    /// </summary>
    public static void SetPvP11PlayCount(int count)
    {
        m_PvP11_PlayCount = count;
    }

    public static int GetPvP11PlayCount()
    {
        return m_PvP11_PlayCount;
    }

    /// <summary>
    /// This is the countdown in seconds to the next PvP11 play count. The update method subtracts
    /// elapsed time from it and restarts it at m_PvP11_RemainPlayCountSecMax each time it reaches
    /// 0.
    /// </summary>
    public static void SetPvP11RemainPlayCountSec(float sec)
    {
        m_PvP11_RemainPlayCountSec = sec;
    }

    public static float GetPvP11RemainPlayCountSec()
    {
        return m_PvP11_RemainPlayCountSec;
    }

    public static void SetPvP11VictoryMsg(string content)
    {
        m_PvP11_VictoryMsg = content;
    }

    public static string GetPvP11VictoryMsg()
    {
        return m_PvP11_VictoryMsg;
    }

    /// <summary>
    /// The field holds a tier id. Both Init and the network reset set it to 1.
    /// </summary>
    public static int GetPvP11Tier()
    {
        return m_PvP11_Tier;
    }

    public static void SetPvP11Tier(int tierID)
    {
        m_PvP11_Tier = tierID;
    }

    public static int GetPvP11WinStreak()
    {
        return m_PvP11_WinStreak;
    }

    public static void SetPvP11WinStreak(int count)
    {
        m_PvP11_WinStreak = count;
    }

    public static int GetPvP11LoseStreak()
    {
        return m_PvP11_LoseStreak;
    }

    public static void SetPvP11LoseStreak(int count)
    {
        m_PvP11_LoseStreak = count;
    }

    /// <summary>
    /// Both Init and ResetInfoForNetwork set this flag to Rank_Keep.
    /// </summary>
    public static EnumDefine.TierChangeFlagState GetPvP11TierChangeFlag()
    {
        return m_PvP11_TierChangeFlag;
    }

    public static void SetPvP11TierChangeFlag(EnumDefine.TierChangeFlagState tierState)
    {
        m_PvP11_TierChangeFlag = tierState;
    }

    /// <summary>
    /// The value is stored as given. No update method in this class counts it down.
    /// </summary>
    public static float GetPvP11RemainTimeForPVPOpen()
    {
        return m_PvP11_RemainTimeForPVPOpen;
    }

    public static void SetPvP11RemainTimeForPVPOpen(float sec)
    {
        m_PvP11_RemainTimeForPVPOpen = sec;
    }

    /// <summary>
    /// Getter and setter use the "Reamin" spelling; callers must use the same names.
    /// </summary>
    public static bool GetReaminTimeTypePvp11()
    {
        return m_RemainTimeTypePvP11;
    }

    public static void SetReaminTimeTypePvp11(bool bflag)
    {
        m_RemainTimeTypePvP11 = bflag;
    }

    /// <summary>
    /// ResetInfoForNetwork zeroes the PvP33 counts, ranks, honor points and timer. It leaves the
    /// tier, both streaks and the tier change flag as they were.
    /// </summary>
    public static void SetPvP33WeekHonorPoint(int point)
    {
        m_PvP33_WeekHonorPoint = point;
    }

    public static int GetPvP33WeekHonorPoint()
    {
        return m_PvP33_WeekHonorPoint;
    }

    public static void SetPvP33AcumWinCount(int acumWinCount)
    {
        m_PvP33_AcumWinCount = acumWinCount;
    }

    public static int GetPvP33AcumWinCount()
    {
        return m_PvP33_AcumWinCount;
    }

    public static void SetPvP33AcumPlayCount(int acumPlayCount)
    {
        m_PvP33_AcumPlayCount = acumPlayCount;
    }

    public static int GetPvP33AcumPlayCount()
    {
        return m_PvP33_AcumPlayCount;
    }

    public static void SetPvP33MyRank(int rank)
    {
        m_PvP33_MyRank = rank;
    }

    public static int GetPvP33MyRank()
    {
        return m_PvP33_MyRank;
    }

    public static void SetPvP33MaxUser(int score)
    {
        m_PvP33_MaxUser = score;
    }

    public static int GetPvP33MaxUser()
    {
        return m_PvP33_MaxUser;
    }

    public static void SetPvP33CurHonorPoint(int point)
    {
        m_PvP33_CurHonorPoint = point;
    }

    public static int GetPvP33CurHonorPoint()
    {
        return m_PvP33_CurHonorPoint;
    }

    /// <summary>
    /// UpdatePvP33RemainPlayCountSec adds play counts only while this value is below
    /// m_PvP33_MaxPlayCount, which is read from the PVP33_AI row in Init.
    /// </summary>
    public static void SetPvP33PlayCount(int count)
    {
        m_PvP33_PlayCount = count;
    }

    public static int GetPvP33PlayCount()
    {
        return m_PvP33_PlayCount;
    }

    /// <summary>
    /// This is the PvP33 countdown in seconds. The update method restarts it at
    /// m_PvP33_RemainPlayCountSecMax when it reaches 0, and also when the play count is already at
    /// the cap.
    /// </summary>
    public static void SetPvP33RemainPlayCountSec(float sec)
    {
        m_PvP33_RemainPlayCountSec = sec;
    }

    public static float GetPvP33RemainPlayCountSec()
    {
        return m_PvP33_RemainPlayCountSec;
    }
    
    /// <summary>
    /// Init sets the tier to 1. It does not set either PvP33 streak, so those keep the int default
    /// of 0 unless code sets them.
    /// </summary>
    public static int GetPvP33Tier()
    {
        return m_PvP33_Tier;
    }

    public static void SetPvP33Tier(int tierID)
    {
        m_PvP33_Tier = tierID;
    }

    public static int GetPvP33WinStreak()
    {
        return m_PvP33_WinStreak;
    }

    public static void SetPvP33WinStreak(int count)
    {
        m_PvP33_WinStreak = count;
    }

    public static int GetPvP33LoseStreak()
    {
        return m_PvP33_LoseStreak;
    }

    public static void SetPvP33LoseStreak(int count)
    {
        m_PvP33_LoseStreak = count;
    }

    public static EnumDefine.TierChangeFlagState GetPvP33TierChangeFlag()
    {
        return m_PvP33_TierChangeFlag;
    }

    public static void SetPvP33TierChangeFlag(EnumDefine.TierChangeFlagState tierState)
    {
        m_PvP33_TierChangeFlag = tierState;
    }

    /// <summary>
    /// The player's state in a room, as SetUsrState stores it: waiting in the room, loading the
    /// stage, own loading done, every member loaded, and the match ended.
    /// </summary>
    public enum UsrState
    {
        /// <summary>
        /// The values start at 1, so the field's default of 0 matches no member until SetUsrState
        /// stores a value.
        /// </summary>
        WAIT = 1,
        LOAD = 2,
        ENTER = 3,
        READY = 4,
        END = 5,
    }

    /// <summary>
    /// Item slots of a room member below END are the fixed equipment slots; higher ones are sub
    /// parts.
    /// </summary>
    public enum EquipItemIndex
    {
        /// <summary>
        /// END equals ChEquipT.Max, which is also the length of HeroInfo.m_Equip and
        /// GamePlayerInfo.m_EquipInfo.
        /// </summary>
        END = (int)EnumDefine.ChEquipT.Max,
    }

    public static int GetUsrState()
    {
        return m_userState;
    }

    /// <summary>
    /// The setter takes a plain int rather than UsrState. Callers pass (int)UsrState values, and
    /// any other number is stored as well.
    /// </summary>
    public static void SetUsrState(int state)
    {
        m_userState = state;
    }

    public static bool GetRecvLoginPacket()
    {
        return m_recvLoginPacket;
    }

    /// <summary>
    /// Neither Init nor ResetInfoForNetwork clears this flag.
    /// </summary>
    public static void SetRecvLoginPacket(bool recv)
    {
        m_recvLoginPacket = recv;
    }

    /// <summary>
    /// The bundle version string and the three numeric parts are stored separately. Nothing in this
    /// class combines or compares them.
    /// </summary>
    public static void SetBundleVersion(string bundleVersion)
    {
        m_BundleVersion = bundleVersion;
    }

    public static string GetBundleVersion()
    {
        return m_BundleVersion;
    }

    public static void SetMajorVersion(int majorVersion)
    {
        m_MajorVersion = majorVersion;
    }

    public static int GetMajorVersion()
    {
        return m_MajorVersion;
    }

    public static void SetMiddleVersion(int middleVersion)
    {
        m_MiddleVersion = middleVersion;
    }

    public static int GetMiddleVersion()
    {
        return m_MiddleVersion;
    }

    public static void SetMinorVersion(int minorVersion)
    {
        m_MinorVersion = minorVersion;
    }

    public static int GetMinorVersion()
    {
        return m_MinorVersion;
    }

    /// <summary>
    /// Both Init and ResetInfoForNetwork set this back to false.
    /// </summary>
    public static void SetFirstLogin(bool bFirst)
    {
        m_FirstLogin = bFirst;
    }

    public static bool GetFirstLogin()
    {
        return m_FirstLogin;
    }

    public static void SetChanelID(int chanelID)
    {
        m_ChanelID = chanelID;
    }

    public static int GetChanelID()
    {
        return m_ChanelID;
    }


    /// <summary>
    /// GetPartyPlayerAccountList, ClearEnemyGamePlayerInfo and related code compare room members
    /// against this id to find the local player. Init stores a fixed sample id, and
    /// ResetInfoForNetwork does not change it.
    /// </summary>
    public static void SetAccountID(int accountID)
    {
        m_AccountID = accountID;
    }
    public static int GetAccountID()
    {
        return m_AccountID;
    }

    /// <summary>
    /// The key is stored as given. Neither reset method writes it.
    /// </summary>
    public static void SetSessionKey(int key)
    {
        m_SessionKey = key;
    }
    public static int GetSessionKey()
    {
        return m_SessionKey;
    }

    public static void SetNickName(string nickname)
    {
        m_NickName = nickname;
    }
    public static string GetNickName()
    {
        return m_NickName;
    }

    /// <summary>
    /// There is no upper bound here. A count above GetMaxTorchNum is kept, and
    /// UpdateRemainPlayKeySecNew then only resets the countdown without adding keys.
    /// </summary>
    public static void SetPlayKey(int playKey)
    {
        m_PlayKey = playKey;
    }
    public static int GetPlayKey()
    {
        return m_PlayKey;
    }

    /// <summary>
    /// The refill loop counts this value down. A value above m_PlayKeySecMax is kept until it runs
    /// out, and after that the loop restarts it at the maximum.
    /// </summary>
    public static void SetRemainPlayKeySec(float remainplaykeysec)
    {
        m_RemainPlayKeySec = remainplaykeysec;
    }
    public static float GetRemainPlayKeySec()
    {
        return m_RemainPlayKeySec;
    }

    public static int GetAgeVerification()
    {
        return m_iAgeVerification;
    }

    public static void SetAgeVerification(int iVerification)
    {
        m_iAgeVerification = iVerification;
    }

    /// <summary>
    /// As with play keys, the horn count is not capped here. UpdateRemainHornSecNew adds horns only
    /// while the count is below GetMaxHornNum.
    /// </summary>
    public static void SetHorn(int horn)
    {
        m_Horn = horn;
    }
    public static int GetHorn()
    {
        return m_Horn;
    }

    public static void SetRemainHornSec(float remainhornsec)
    {
        m_RemainHornSec = remainhornsec;
    }
    public static float GetRemainHornSec()
    {
        return m_RemainHornSec;
    }

    /// <summary>
    /// Both tickets are plain counters. Init sets each to 5, and ResetInfoForNetwork sets each to
    /// 0.
    /// </summary>
    public static void SetAdventTicket(int num)
    {
        m_AdventTicket = num;
    }
    public static int GetAdventTicket()
    {
        return m_AdventTicket;
    }

    public static void SetInfinityTowerTicket(int num)
    {
        m_InfinityTowerTicket = num;
    }

    public static int GetInfinityTowerTicket()
    {
        return m_InfinityTowerTicket;
    }

    /// <summary>
    /// Both Init and ResetInfoForNetwork set the remaining days of both variants to 0.
    /// </summary>
    public static void SetMonthlyRuby_RemainDay(int day)
    {
        m_MonthlyRuby_RemainDay = day;
    }

    public static int GetMonthlyRuby_RemainDay()
    {
        return m_MonthlyRuby_RemainDay;
    }

    public static void SetMonthlyRubyEX_RemainDay(int day)
    {
        m_MonthlyRubyEX_RemainDay = day;
    }
    public static int GetMonthlyRubyEX_RemainDay()
    {
        return m_MonthlyRubyEX_RemainDay;
    }

    /// <summary>
    /// This field is separate from the m_bHost flags on room members. LeaveGamePlayerInfo updates
    /// those flags but not this field.
    /// </summary>
    public static void SetHostAccountID(int hostaccountID)
    {
        m_HostAccountID = hostaccountID;
    }
    public static int GetHostAccountID()
    {
        return m_HostAccountID;
    }

    /// <summary>
    /// This stores the raw amount. GetGold subtracts wait-room commitments only when read in the
    /// lobby, so the stored value is never reduced by that rule.
    /// </summary>
    public static void SetGold(int gold)
    {
        m_Gold = gold;
    }
    public static void SetRuby(int ruby)
    {
        m_Ruby = ruby;
    }

    /// <summary>
    /// The points are stored as given. Init sets 300, and the network reset sets 0.
    /// </summary>
    public static void SetFSPoint(int fsPoint)
    {
        m_FSPoint = fsPoint;
    }
    public static int GetFSPoint()
    {
        return m_FSPoint;
    }

    /// <summary>
    /// The stored job is what GetActiveJobT returns outside the tutorial game scene. The equipment
    /// getters also use it when they are passed JobT.None.
    /// </summary>
    public static void SetActiveJobT(EnumDefine.JobT jobT)
    {
        m_ActiveJobT = jobT;
    }

    /// <summary>
    /// The group enum value is used directly as the array index, so it must be below
    /// ItemGroupT.Max.
    /// </summary>
    public static void SetInvenSize(EnumDefine.ItemGroupT itemGroupT, int size)
    {
        m_InvenSize[(int)itemGroupT] = size;
    }

    /// <summary>
    /// The same index rule as the setter applies here. A group value outside the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int GetInvenSize(EnumDefine.ItemGroupT itemGroupT)
    {
        return m_InvenSize[(int)itemGroupT];
    }

    /// <summary>
    /// Init writes 1 and the network reset writes 0. The comment in Init lists 1 and 2 as the
    /// values it uses.
    /// </summary>
    public static void SetDailyFirstLogin(int recv)
    {
        m_DailyFirstLogin = recv;
    }

    public static int GetDailyFirstLogin()
    {
        return m_DailyFirstLogin;
    }

    /// <summary>
    /// Play time is kept as double seconds. Both Init and the network reset set it to 0.
    /// </summary>
    public static void SetPlayTimeSec(double sec)
    {
        m_PlayTimeSec = sec;
    }

    public static double GetPlayTimeSec()
    {
        return m_PlayTimeSec;
    }

    public static void SetCountDailyReward(int count)
    {
        m_CountDailyReward = count;
    }

    public static int GetCountDailyReward()
    {
        return m_CountDailyReward;
    }
    public static void SetPlatformInviteNum(int num)
    {
        m_PlatformInviteNum = num;
    }
    public static int GetPlatformInviteNum()
    {
        return m_PlatformInviteNum;
    }

    public static void SetDailyDeleteFriendCount(int count)
    {
        m_DailyDeleteFriendCount = count;
    }

    public static int GetDailyDeleteFriendCount()
    {
        return m_DailyDeleteFriendCount;
    }

    /// <summary>
    /// Both Init and ResetInfoForNetwork set this value and m_ShowMyImg to 1, not 0.
    /// </summary>
    public static void SetRecvKakaoMsg(int msg)
    {
        m_RecvKakaoMsg = msg;
    }

    public static int GetRecvKakaoMsg()
    {
        return m_RecvKakaoMsg;
    }

    public static void SetShowMyImg(int msg)
    {
        m_ShowMyImg = msg;
    }

    public static int GetShowMyImg()
    {
        return m_ShowMyImg;
    }

    /// <summary>
    /// The field starts as null rather than empty, and no reset in this class changes it.
    /// </summary>
    public static void SetGCMRegistID(string registId)
    {
        m_GCMRegistID = registId;
    }

    public static string GetGCMRegistID()
    {
        return m_GCMRegistID;
    }

    /// <summary>
    /// Init leaves these three reward types at their None default, and ResetInfoForNetwork sets
    /// them back to None.
    /// </summary>
    public static void SetIFTowerRewardT(EnumDefine.WeekRewardT type)
    {
        m_IFTowerRewardT = type;
    }

    public static EnumDefine.WeekRewardT GetIFTowerRewardT()
    {
        return m_IFTowerRewardT;
    }

    public static void SetPvp11RewardT(EnumDefine.WeekRewardT type)
    {
        m_Pvp11RewardT = type;
    }

    public static EnumDefine.WeekRewardT GetPvp11RewardT()
    {
        return m_Pvp11RewardT;
    }

    public static void SetPvp33RewardT(EnumDefine.WeekRewardT type)
    {
        m_Pvp33RewardT = type;
    }

    public static EnumDefine.WeekRewardT GetPvp33RewardT()
    {
        return m_Pvp33RewardT;
    }

    /// <summary>
    /// Both resets set the random buff id and its account id to 0.
    /// </summary>
    public static void SetMiniShopRandomBuffID(int buffid)
    {
        m_MiniShopRandomBuffID = buffid;
    }
    public static int GetMiniShopRandomBuffID()
    {
        return m_MiniShopRandomBuffID;
    }

    public static void SetMiniShopRandomBuffAccountID(int accountID)
    {
        m_MiniShopRandomBuffAccountID = accountID;
    }
    public static int GetMiniShopRandomBuffAccountID()
    {
        return m_MiniShopRandomBuffAccountID;
    }

    /// <summary>
    /// num indexes a fixed array of GeneralDefine.m_MiniShopBuffCntMax entries.
    /// ResetMiniShopBuffInfo and the shop-buff readers use slots 0 to 3.
    /// </summary>
    public static void SetMiniShopBuffID(int num, int roomItemID)
    {
        m_MiniShopBuffID[num] = roomItemID;
    }
    public static int GetMiniShopBuffID(int num)
    {
        return m_MiniShopBuffID[num];
    }

    /// <summary>
    /// Entries are appended without a duplicate check. Only ClearSubClassJob empties the list;
    /// neither reset method touches it.
    /// </summary>
    public static void AddSubClassJob(int jobT) { m_SubClassList.Add(jobT); }
    public static List<int> GetSubClassJob() { return m_SubClassList; }
    public static void ClearSubClassJob() { m_SubClassList.Clear(); }

    /// <summary>
    /// The flag is also a public field, so code can bypass these accessors. Both Init and the
    /// network reset set it to false.
    /// </summary>
    public static void SetChangeDay(bool bChange) { m_bChangeDay = bChange; }
    public static bool IsChangeDay() { return m_bChangeDay; }

    /// <summary>
    /// The seed is also a public field and starts as string.Empty. No reset in this class changes
    /// it.
    /// </summary>
    public static void SetXignCodeServerSeed(string seed) { m_XignCodeServerSeed = seed; }
    public static string GetXignCodeServerSeed() { return m_XignCodeServerSeed; }

    /// <summary>
    /// Both Init and ResetInfoForNetwork set this to false. The field is public as well.
    /// </summary>
    public static void SetOpenGuildPvpEvent(bool bOpen) { m_bOpenGuildPvpEvent = bOpen; }
    public static bool IsOpenGuildPvpEvent() { return m_bOpenGuildPvpEvent; }

    /// <summary>
    /// Both resets put the step back to None and its remaining time back to 0.
    /// </summary>
    public static void SetGVGStep(EnumDefine.GVGStep step) { m_CurGVGStep = step; }
    public static EnumDefine.GVGStep GetGVGStep() { return m_CurGVGStep; }

    public static void SetGVGStepRemainTime(float remainTime) { m_CurGVGStepRemainTime = remainTime; }
    public static float GetGVGStepRemainTime() { return m_CurGVGStepRemainTime; }

    /// <summary>
    /// The gift pack day count and group are public fields that neither reset touches.
    /// </summary>
    public static void SetDailyGiftPackDayCount(int dayCount) { m_DailyGiftPackDayCount = dayCount; }
    public static int GetDailyGiftPackDayCount() { return m_DailyGiftPackDayCount; }

    public static void SetDailyGiftPackGroup(int group) { m_DailyGiftPackGroup = group; }
    public static int GetDailyGiftPackGroup() { return m_DailyGiftPackGroup; }

    // SuperPower + HiddenBuff
    public static void SetPartyRandomBuffID(int accId, int buffId)
    {
        // Every member whose account matches gets the buff, so repeated members all change
        // together. An unknown account changes nothing and logs nothing.
        for (int i = 0; i < m_GamePlayerInfoList.Count; i++)
        {
            if(m_GamePlayerInfoList[i].m_AccountId == accId)
            {
                m_GamePlayerInfoList[i].m_RandomBuffId = buffId;
            }
        }
    }
    /// <summary>
    /// Appends without checking for duplicates, so adding the same buff twice stores it twice.
    /// </summary>
    public static void AddPartyBuffID(int accId, int buffId)
    {
        for (int i = 0; i < m_GamePlayerInfoList.Count; i++)
        {
            if (m_GamePlayerInfoList[i].m_AccountId == accId)
            {
                m_GamePlayerInfoList[i].m_BuffIds.Add(buffId);
            }
        }
    }
    /// <summary>
    /// Clears the four shop buff slots and every party member's stacked buff ids. It leaves each
    /// member's m_RandomBuffId untouched.
    /// </summary>
    public static void ResetMiniShopBuffInfo()
    {
        // These four writes need GeneralDefine.m_MiniShopBuffCntMax to be at least 4, because the
        // setter indexes the array directly.
        SetMiniShopBuffID(0, 0);
        SetMiniShopBuffID(1, 0);
        SetMiniShopBuffID(2, 0);
        SetMiniShopBuffID(3, 0);

        // Only the stacked list of each member is emptied. The member entries themselves stay in
        // the room list.
        for (int i = 0; i < m_GamePlayerInfoList.Count; ++i)
        {
            m_GamePlayerInfoList[i].m_BuffIds.Clear();
        }
    }

    /// <summary>
    /// The initializer sets -1 to mean not in a room. ResetInfoForNetwork does not restore it, so
    /// the last id set stays.
    /// </summary>
    public static void SetRoomID(int id)
    {
        m_RoomID = id;
    }
    public static int GetRoomID()
    {
        return m_RoomID;
    }
    /// <summary>
    /// The room name and password both start as null, and neither reset writes them.
    /// </summary>
    public static void SetRoomName(string name)
    {
        m_RoomName = name;
    }
    public static string GetRoomName()
    {
        return m_RoomName;
    }
    public static void SetPassword(string password)
    {
        m_PassWord = password;
    }
    public static string GetPassword()
    {
        return m_PassWord;
    }
    /// <summary>
    /// The stage id is kept only in encoded form. Always go through these accessors rather than
    /// reading m_StageIDEnc.
    /// </summary>
    public static void SetStageID(int id)
    {
        m_StageIDEnc = AhHelper.XEncInt(id);
    }
    public static int GetStageID()
    {
        // Decoding mirrors the encoding used by SetStageID, Init and ResetInfoForNetwork. Any new
        // code that writes m_StageIDEnc must also go through XEncInt.
        return AhHelper.XDecToInt(m_StageIDEnc);
    }
    /// <summary>
    /// GetActiveJobT reads this mode together with the loaded scene name. Only that pair forces
    /// JobT.Min during the tutorial.
    /// </summary>
    public static void SetGameModeT(EnumDefine.GameModeT gameModeT)
    {
        m_GameModeT = gameModeT;
    }
    public static EnumDefine.GameModeT GetGameModeT()
    {
        return m_GameModeT;
    }

    /// <summary>
    /// Only PARTY makes GetPartyPlayerAccountList return members. ResetInfoForNetwork sets the room
    /// type to None.
    /// </summary>
    public static void SetGameRoomT(EnumDefine.GameRoomT gameRoomT)
    {
        m_GameRoomT = gameRoomT;
    }
    public static EnumDefine.GameRoomT GetGameRoomT()
    {
        return m_GameRoomT;
    }

    /// <summary>
    /// Init sets Min, while ResetInfoForNetwork sets None.
    /// </summary>
    public static void SetStageClearT(EnumDefine.StageClearT stageClearT)
    {
        m_StageClearT = stageClearT;
    }
    public static EnumDefine.StageClearT GetStageClearT()
    {
        return m_StageClearT;
    }

    public static void SetSuperPeerId(int superPeerId)
    {
        m_SuperPeerId = superPeerId;
    }
    public static int GetSuperPeerId()
    {
        return m_SuperPeerId;
    }

    /// <summary>
    /// Both Init and ResetInfoForNetwork write 0 for the review and promotion values and 1 for the
    /// tutorial reward.
    /// </summary>
    public static void SetWriteReview(int writeReview)
    {
        m_WriteReview = writeReview;
    }

    public static int GetWriteReview()
    {
        return m_WriteReview;
    }

    public static void SetTutorialReward(int tutorialReward)
    {
        m_TutorialReward = tutorialReward;

    }

    public static int GetTutorialReward()
    {
        return m_TutorialReward;
    }

    public static void SetSKPromotion(int skPromotion)
    {
        m_SKPromotion = skPromotion;
    }

    public static int GetSKPromotion()
    {
        return m_SKPromotion;
    }

    /// <summary>
    /// Both Init and the network reset set the roulette count to 0.
    /// </summary>
    public static void SetRouletteCount(int roulettcount)
    {
        m_RouletteCount = roulettcount;
    }

    public static int GetRouletteCount()
    {
        return m_RouletteCount;
    }

    /// <summary>
    /// Neither reset writes the comeback reward, so it keeps its last value.
    /// </summary>
    public static void SetComeBackReward(int comebackreward)
    {
        m_ComebackReward = comebackreward;
    }

    public static int GetComeBackReward()
    {
        return m_ComebackReward;
    }

    /// <summary>
    /// Both resets turn automatic party joining off.
    /// </summary>
    public static bool GetPartyJoinAuto()
    {
        return m_bPartyJoinAuto;
    }

    public static void SetPartyJoinAuto(bool bJoin)
    {
        m_bPartyJoinAuto = bJoin;
    }

    /// <summary>
    /// The field starts as None and is not touched by either reset.
    /// </summary>
    public static EnumDefine.ShopCategoryT GetShopAuto()
    {
        return m_ShopAuto;
    }

    public static void SetShopAuto(EnumDefine.ShopCategoryT shopT)
    {
        m_ShopAuto = shopT;
    }

    /// <summary>
    /// ClearSelectSellItme also turns this mode off, and ResetInfoForNetwork sets it to false.
    /// </summary>
    public static void SetSelectSellMode(bool bSelectSellMode)
    {
        m_bSelectSellMode = bSelectSellMode;
    }

    public static bool GetSelectSellMode()
    {
        return m_bSelectSellMode;
    }

    /// <summary>
    /// Chatting
    /// </summary>
    /// <param name="GroupChatList"></param>
    public static void SetGroupChatList(List<ChatGroupInfo> GroupChatList)
    {
        // The caller's list object itself is stored. ResetInfoForNetwork clears it in place, so
        // the caller's own reference is emptied as well.
        m_GroupChatList = GroupChatList;
    }

    public static List<ChatGroupInfo> GetGroupChatList()
    {
        return m_GroupChatList;
    }

    /// <summary>
    /// Linear search by group id. Returns null when the id is absent.
    /// </summary>
    public static ChatGroupInfo GetGroupChat(int groupID) 
    {
        for (int i = 0; i < m_GroupChatList.Count; i++)
        {
            if (m_GroupChatList[i].m_iGroupID == groupID)
                return m_GroupChatList[i];
        }
        return null;
    }

    /// <summary>
    /// Returns the list index of the group, or -1 when absent.
    /// </summary>
    public static int GetGroupSlot(int GroupID) { 
        for (int i = 0; i < m_GroupChatList.Count; i++)
        {
            if (m_GroupChatList[i].m_iGroupID == GroupID)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The group is appended without checking for an existing id. GetGroupChat and GetGroupSlot
    /// then return the first entry with that id.
    /// </summary>
    public static void AddGroupChatList(ChatGroupInfo groupinfo) { 
        m_GroupChatList.Add(groupinfo); 
    
    }

    /// <summary>
    /// The slot index and the current group are stored independently, and nothing here keeps them
    /// consistent. m_CurGroupChat starts as a new ChatGroupInfo, not null.
    /// </summary>
    public static ChatGroupInfo GetCurrentGroup(){ return m_CurGroupChat; }
    public static int GetCurrentGroupSlot() { return m_ChatGroup; }
    public static void SetCurrentGroupSlot(int groupslot) { m_ChatGroup= groupslot; }
    public static void SetCurrentGroup(ChatGroupInfo groupinfo) { m_CurGroupChat= groupinfo; }

    /// <summary>
    /// Removes only the first entry with this id, then returns.
    /// </summary>
    public static void RemoveGroupChatInfo(int groupID) {       
        for (int i = 0; i < m_GroupChatList.Count; i++)
        {
            if (m_GroupChatList[i].m_iGroupID == groupID)
            {
                // Returning right after Remove keeps the loop from continuing over shifted
                // indices. It also means only one duplicate is removed per call.
                m_GroupChatList.Remove(m_GroupChatList[i]);
                return;
            }


        }
    }

    /// <summary>
    /// The caller's list is stored by reference, and ResetInfoForNetwork clears it in place.
    /// </summary>
    public static void SetGroupChatInviteList(List<GroupInvite> InviteList)
    {
        m_GroupChatInviteList = InviteList;
    }

    public static List<GroupInvite> GetGroupChatInviteList()
    {
        return m_GroupChatInviteList;
    }

    /// <summary>
    /// Invites are appended without a duplicate check. RemoveGroupChatInviteInfo removes one entry
    /// per call, so an invite added twice needs two removals.
    /// </summary>
    public static void AddGroupChatInviteList(GroupInvite groupinfo) { 
        m_GroupChatInviteList.Add(groupinfo); 
    
    }

    /// <summary>
    /// Removes only the first invite with this group id.
    /// </summary>
    public static void RemoveGroupChatInviteInfo(int groupID) {
        for (int i = 0; i < m_GroupChatInviteList.Count; i++)
        {
            if (m_GroupChatInviteList[i].m_iGroupID == groupID)
            {
                // Returning right after Remove stops the scan before indices shift.
                m_GroupChatInviteList.Remove(m_GroupChatInviteList[i]);

                return;
            }


        }
    
    }

    /// <summary>
    /// The network reset sets this to false, while Init leaves it alone.
    /// </summary>
    public static bool GetUserAllReady()
    {
        return m_UserAllReady;
    }

    public static void SetUserAllReady(bool AllReady)
    {
        m_UserAllReady = AllReady;
    }

    public static bool GetReserveDeport()
    {
        return m_bReserveDeport;
    }

    public static void SetReserveDeport(bool reserveDeport)
    {
        m_bReserveDeport = reserveDeport;
    }

    /// <summary>
    /// In the game scene during the tutorial this always reports JobT.Min, whatever job is stored.
    /// Use GetActiveJobT2 for the stored value.
    /// </summary>
    public static EnumDefine.JobT GetActiveJobT()
    {
        // Application.loadedLevelName is the name of the current scene. Both conditions must hold:
        // tutorial mode in any other scene returns the stored job.
        if (Application.loadedLevelName == "04_GameScene" && GetGameModeT() == EnumDefine.GameModeT.TUTORIAL)
            return EnumDefine.JobT.Min;
        return m_ActiveJobT;
    }

    /// <summary>
    /// Returns the stored job with no scene or mode check. Use this when the real selection matters
    /// during the tutorial.
    /// </summary>
    public static EnumDefine.JobT GetActiveJobT2()
    {
        return m_ActiveJobT;
    }

    /// <summary>
    /// Shared display state for every friend list entry: the profile picture, its load step and the
    /// loaded texture.
    /// </summary>
    public class FriendBase
    {
        /// <summary>
        /// The load step and texture are private and reachable only through the accessors below.
        /// Code tracking a profile picture load therefore goes through GetTexLoadStep and
        /// SetTexLoadStep.
        /// </summary>
        public string m_ProfilePath;
        EnumDefine.LoadStepT m_TexLoadStep;
        Texture2D m_ProfileTexture2D;

        /// <summary>
        /// The constructor leaves every field at its default, so m_TexLoadStep starts at the enum's
        /// 0 value and the texture starts null.
        /// </summary>
        public FriendBase()
        {
            
        }

        public EnumDefine.LoadStepT GetTexLoadStep()
        {
            return m_TexLoadStep;
        }

        public void SetTexLoadStep(EnumDefine.LoadStepT step)
        {
            m_TexLoadStep = step;
        }

        public Texture2D GetProfileTexture()
        {
            return m_ProfileTexture2D;
        }

        public void SetProfileTexture(Texture2D tex)
        {
            m_ProfileTexture2D = tex;
        }

        /// <summary>
        /// Only m_MessageBlocked and m_FriendSpawnCooltime have explicit initializers. Init sets
        /// the cooldown for the first five sample platform friends.
        /// </summary>
        public bool m_ShowProfile;
        public string m_Name;
        public bool m_MessageBlocked = false;
        public float m_FriendSpawnCooltime = 0f;
    }

    /// <summary>
    /// m_PvpLevel defaults to 1 while the other numbers default to 0. FindPlatformFriend and
    /// IsMyPlatformFriend match on the inherited m_Name field.
    /// </summary>
    public class PlatformFriendInfo :FriendBase
    {
		public string m_strGuildName = string.Empty;
        public string m_PlatformID;
        public string m_KakaoName;
        public EnumDefine.JobT m_JobT;
        public int m_FriendState;
        public int m_Id;
        public int m_EmblemLayer1;
        public int m_EmblemLayer2;
        public int m_Level;
        public int m_LastConnectSec;
        public int m_OnOff;
        public int m_FriendShipCoolTime;
        public float m_BattleInviteCoolTime;

        public int m_PvpLevel = 1;
    }

    /// <summary>
    /// A plain record for an invitable platform contact. Its two flags default to false.
    /// </summary>
    public class PlatformInviteInfo :FriendBase
    {
        public string m_PlatformID;
        public bool m_bSupportedDevice;
        public bool m_bRequestInvited;
    }

    /// <summary>
    /// Holds the same display data as a platform friend plus guild fields, with m_PvpLevel again
    /// defaulting to 1.
    /// </summary>
    public class GameFriendInfo :FriendBase
    {
        public int m_FriendState;
        public int m_Id;
        public EnumDefine.JobT m_JobT;
        public int m_Level;
        public int m_LastConnectSec;
        public int m_OnOff;
        public int m_FriendShipCoolTime;

        public int m_strGuildID;
		public string m_strGuildName = string.Empty;
        public int m_EmblemLayer1;
        public int m_EmblemLayer2;

        public int m_PvpLevel = 1;
    }

    /// <summary>
    /// Holds an entry in the find-friend results, which ResetFindFriend clears.
    /// </summary>
    public class GameMakeFriendInfo : FriendBase
    {
        public int m_Id;
        public EnumDefine.JobT m_JobT;
        public int m_Level;
        public int m_OnOff;
        public int m_LastConnectSec;
		public string m_strGuildName = string.Empty;
        public int m_EmblemLayer1;
        public int m_EmblemLayer2;

        public int m_PvpLevel = 1;
    }

    #region StageClearInfo
    /// <summary>
    /// Per-stage clear record for one hero. N fields hold the normal clear and T fields the
    /// time-attack clear.
    /// </summary>
    [System.Serializable]
    public class StageClearInfo
    {
        /// <summary>
        /// m_ID matches a stage data id. Init numbers the entries from 1 to GetNumStageData().
        /// </summary>
        public int m_ID;
        public bool m_bNClear;
        public bool m_bTClear;

        public EnumDefine.StageRankT m_NRankT;
        public EnumDefine.StageRankT m_TRankT;

        /// <summary>
        /// A time of 0 means no time has been recorded. SetStageClear stores a new time when the
        /// stored one is 0 or less, or when the new time is smaller.
        /// </summary>
        public float m_NClearTime;
        public float m_TClearTime;

        public StageClearInfo()
        {
            // ResetClearInfo is shared with the network reset, so a new record and a reset record
            // have the same defaults apart from m_ID.
            m_ID = 0;
            ResetClearInfo();
        }

        /// <summary>
        /// Resets both modes to not cleared, rank Min and time 0. The stage id is kept.
        /// </summary>
        public void ResetClearInfo()
        {
            m_bNClear = false;
            m_bTClear = false;

            m_NRankT = EnumDefine.StageRankT.Min;
            m_TRankT = EnumDefine.StageRankT.Min;

            m_NClearTime = 0f;
            m_TClearTime = 0f;
        }
    }

    /// <summary>
    /// Same record as StageClearInfo but with a single mode, used for the shared training tower
    /// list.
    /// </summary>
    [System.Serializable]
    public class TrainingStageClearInfo
    {
        /// <summary>
        /// m_ID runs from 1 to the training tower row count. One shared list holds these for every
        /// hero.
        /// </summary>
        public int m_ID;
        public bool m_bClear;

        public EnumDefine.StageRankT m_RankT;

        /// <summary>
        /// A stored 0 means no time yet. SetTrainingStageClear accepts any time while the stored
        /// one is 0 or less.
        /// </summary>
        public float m_ClearTime;

        public TrainingStageClearInfo()
        {
            m_ID = 0;
            ResetClearInfo();
        }

        public void ResetClearInfo()
        {
            m_bClear = false;

            m_RankT = EnumDefine.StageRankT.Min;

            m_ClearTime = 0f;
        }
    }
    #endregion
    #region Mission
    /// <summary>
    /// One mission track. missionLv walks up through the mission table, and bGetReward doubles as
    /// "track finished".
    /// </summary>
    [System.Serializable]
    public class MissionInfo
    {
        /// <summary>
        /// missionID and missionLv together select the MissionBaseData row. curCount counts toward
        /// that row's GoalCount, and MissionClear sets bComplete.
        /// </summary>
        public EnumDefine.MissionT missionT;
        public int missionID;
        public int missionLv;
        public int curCount;
        public bool bGetReward;
        public bool bComplete;

        /// <summary>
        /// The constructor sets nothing. Init sets every field explicitly after construction,
        /// starting missionLv at 1.
        /// </summary>
        public MissionInfo()
        {
                
        }

        /// <summary>
        /// Moves to the next level if the table has a row for missionLv+1, resetting progress. With
        /// no next row the track is marked rewarded, so MissionCheck skips it from then on.
        /// </summary>
        public void CheckNext()
        {
            // For example, missionLv 2 looks for a row at level 3. If one exists, the track moves
            // to level 3 with curCount 0 and both flags cleared.
            MissionBaseData missionBaseData = FileManager.findMissionBaseDataFromId(missionID, missionLv+1,false);
            if (missionBaseData != null)
            {
                missionLv++;
                curCount = 0;
                bGetReward = false;
                bComplete = false;
            }
            else {
                bGetReward = true;
            }

        }
    }
    /// <summary>
    /// The list is public, so other code can read or change tracks directly. Init appends one track
    /// per mission tree row, and CleanForReload clears it.
    /// </summary>
    public static List<MissionInfo> m_MissionInfoList = new List<MissionInfo>();
    #endregion
    #region HeroInfo

    [System.Serializable]
    public class SkillInfo
    {
        /// <summary>
        /// -1 in both fields marks an empty entry. ResetInfoForNetwork writes 0 into the slots
        /// instead.
        /// </summary>
        public int m_Id;
        public int m_Lv;

        /// <summary>
        /// An id and level of -1 mark an empty skill entry or slot.
        /// </summary>
        public SkillInfo()
        {
            m_Id = -1;
            m_Lv = -1;
        }

        /// <summary>
        /// Puts both fields back to -1. ResetInfoForNetwork does not call this; it writes id and
        /// level 0 into the slot entries.
        /// </summary>
        public void Reset()
        {
            m_Id = -1;
            m_Lv = -1;
        }
    }

    /// <summary>
    /// One cleared dungeon entry. The list holding these mixes all heroes and modes, and queries
    /// filter by mode, chapter and optionally job.
    /// </summary>
    [System.Serializable]
    public class DungeonClearInfo
    {
        /// <summary>
        /// m_durngeonT holds the game mode, and the queries handle ADVENT, DAILY and RAID.
        /// m_dungeonID is an id in that mode's data table.
        /// </summary>
        public EnumDefine.GameModeT m_durngeonT;
        public EnumDefine.JobT m_jobT;
        public int m_dungeonID;
        public DungeonClearInfo()
        {

        }
    }

    /// <summary>
    /// Per-job hero record. Equipment arrays hold item uids, with 0 meaning an empty slot. Skill
    /// slots are created up front so they are never null.
    /// </summary>
    public class HeroInfo
    {
        /// <summary>
        /// Only enabled heroes count in GetMaxTorchNum, GetMaxLvInHero, GetMaxLvInHeroJob and
        /// GetEnableHeroNum.
        /// </summary>
        public bool m_bEnable;

        public EnumDefine.JobT m_JobT;

        public int m_HairIndex;
        public int m_FaceIndex;

        /// <summary>
        /// m_Lv is the key for the ChExpData lookup in GetMaxTorchNum, so changing a hero's level
        /// can change the play key cap.
        /// </summary>
        public int m_Lv;
        public ulong m_Exp;
        public int m_PvpLv;
        public ulong m_PvpExp;

        /// <summary>
        /// Init sets 8 sub part slots per hero, and the network reset sets 0.
        /// </summary>
        public int m_SubPartsSize;

        /// <summary>
        /// Init marks stages 1 through this id as cleared when it builds each hero's stage list.
        /// </summary>
        public int m_ClearStageID;

        /// <summary>
        /// The constructor sets this to 0, and neither reset method changes it afterwards.
        /// </summary>
        public int m_SubClassSpawnCount;

        /// <summary>
        /// Indexed by ChEquipT. Each value is a uid searched for in m_PartsItemList.
        /// </summary>
        public int[] m_Equip = new int[(int)EnumDefine.ChEquipT.Max];

        /// <summary>
        /// Indexed by the costume slot. Each value is a uid searched for in m_CostumeItemList.
        /// </summary>
        public int[] m_CostumeEquip = new int[(int)EnumDefine.ChCostumeEquipT.Max];

        /// <summary>
        /// Indexed by pet slot 0..m_PetEquipCountMax-1. Each value is a uid searched for in
        /// m_PetItemList.
        /// </summary>
        public int[] m_PetEquip = new int[GeneralDefine.m_PetEquipCountMax];

        /// <summary>
        /// The list holds every known skill with its level, and the array holds the equipped
        /// skills. Slots are separate objects, so changing a list entry's level does not change a
        /// slot holding the same id.
        /// </summary>
        public List<SkillInfo> m_SkillInfoList = new List<SkillInfo>();
        public SkillInfo[] m_SkillSlotInfo = new SkillInfo[GeneralDefine.m_SkillSlotMax];

        public List<StageClearInfo> m_StageClearInfoList = new List<StageClearInfo>();

        public HeroInfo()
        {
            // Hair and face indexes and both levels start at 1, both exp values at 0, and the job
            // at None. Init overwrites the job right after construction.
            m_bEnable = false;
            m_JobT = EnumDefine.JobT.None;
            m_HairIndex = 1;
            m_FaceIndex = 1;
            m_Lv = 1;
            m_Exp = 0;
            m_PvpLv = 1;
            m_PvpExp = 0;

            for (int i = 0; i < (int)EnumDefine.ChEquipT.Max; ++i)
            {
                m_Equip[i] = 0;
            }

            for (int i = 0; i < (int)EnumDefine.ChCostumeEquipT.Max; ++i)
            {
                m_CostumeEquip[i] = 0;
            }

            for (int i = 0; i < GeneralDefine.m_PetEquipCountMax; ++i)
            {
                m_PetEquip[i] = 0;
            }

            m_SkillInfoList.Clear();
            // A new array of SkillInfo holds nulls, so this loop is what makes every slot non-null
            // for GetSkillSlotInfo and SetSkillSlotInfo.
            for (int i = 0; i < GeneralDefine.m_SkillSlotMax; ++i)
            {
                m_SkillSlotInfo[i] = new SkillInfo();
            }
            m_SubPartsSize = 0;
            m_SubClassSpawnCount = 0;
        }

        public SkillInfo GetSkillInfo(int skillID)
        {
            // Returns null when the hero has no entry for this skill id.
            SkillInfo skillInfo = m_SkillInfoList.Find(x => x.m_Id == skillID);
            return skillInfo;
        }
    }
    /// <summary>
    /// The list is public, and lookups use Find on m_JobT, which returns the first hero with a
    /// given job.
    /// </summary>
    public static List<HeroInfo> m_HeroInfoList = new List<HeroInfo>();

    #endregion
    //##Time Event  ================================================================
    public class STimeEventInfo
    {
        /// <summary>
        /// A plain record held in m_TotalTimeEventList. This class only returns that list and
        /// resets it.
        /// </summary>
        public int m_Today;
        public int m_EventType;
        public int m_sTime;
        public int m_eTime;
        public string m_Desc;
    }

    /// <summary>
    /// An active timed event. AddTimeEvent keeps at most one per event type.
    /// </summary>
    public class STimeEvent
    {
        /// <summary>
        /// The remaining time is stored when the event is added. Nothing in this class counts it
        /// down.
        /// </summary>
        public EnumDefine.TimeEventT m_EventT = EnumDefine.TimeEventT.None;
        public float m_RemainTimeSec = 0f;

        public string m_Desc = string.Empty;
    }
    /// <summary>
    /// The defaults are stage id 1, chapter 1, difficulty 0 and time count 1000.
    /// GetCurrentClearAdvent builds entries with difficulty -1 for chapters that have no record.
    /// </summary>
    public class ClearAdventInfo
    {
        /// <summary>
        /// 난이도.
        /// </summary>
        public int m_Difficulty = 0;
        /// <summary>
        /// 클리어시간.
        /// </summary>
        public int m_iClearTime = 0;
        /// <summary>
        /// 클리어시간(보여지는 건 반올림한 값).
        /// </summary>
        public int m_iTimeCount = 1000;
        /// <summary>
        /// 스테이지ID.
        /// </summary>
        public int m_iStageID = 1;
        /// <summary>
        /// 챕터.
        /// </summary>
        public int m_iChapter = 1;
    }

    /// <summary>
    /// An active season event with its remaining seconds. AddSeasonEvent keeps at most one per
    /// type.
    /// </summary>
    public class SSeasonEvent
    {
        /// <summary>
        /// The remaining time is a double, unlike STimeEvent's float. GetSeasonEventRemainTimeSec
        /// returns 0 for an inactive type.
        /// </summary>
        public EnumDefine.SeasonEventT m_EventT = EnumDefine.SeasonEventT.None;
        public double m_RemainTimeSec = 0;
        public string m_Content_01 = string.Empty;
    }

    /// <summary>
    /// A chapter of advent mode currently open. -1 means unset.
    /// </summary>
    public class ActiveAdventEvent
    {
        public int m_Chapter = -1;
    }

    /// <summary>
    /// m_Chapter is filled from a stage id passed to AddDailyEvent.
    /// </summary>
    public class ActiveDailyEvent
    {
        public int m_Chapter = -1;

        /// <summary>
        /// The remaining seconds are stored as passed to AddDailyEvent and not counted down here.
        /// </summary>
        public float m_RemainTimeSec;

    }


    /// <summary>
    /// An active buff potion. m_MiniShopID points at the shop buff row whose option it applies.
    /// </summary>
    public class SBuffPotion
    {
        /// <summary>
        /// The MiniShopID is looked up by GetExpUpInBattleShop to add the potion's EXP_UP value.
        /// </summary>
        public EnumDefine.BuffPotionT m_BuffPotionT = EnumDefine.BuffPotionT.None;
        public int m_MiniShopID;
        public double m_RemainTimeSec;
    }
    //===============================================================================
    
    //party
    public class GamePlayerInfo
    {
        /// <summary>
        /// m_AccountId identifies a member in every lookup and removal below. The constructor
        /// leaves it, m_ParentAccountId and m_JobT at 0.
        /// </summary>
        public int m_ParentAccountId;
        public int m_AccountId;
        public EnumDefine.JobT m_JobT;
        public int m_HairIndex;
        public int m_FaceIndex;
        public bool m_bShowProfile;
        public string m_ProfilePath;
        public int m_Lv;
        public string m_NickName;
        public bool m_bHost;
        public bool m_bReady;
        /// <summary>
        /// m_TeamId decides which members ClearEnemyGamePlayerInfo keeps. The constructor sets it
        /// and m_BattleId to 0.
        /// </summary>
        public int m_BattleId;
        public int m_TeamId;
        public bool m_bRevive;
        public int m_ReviveCount;
        public int m_GuildID;
        public string m_GuildName;
        public int m_GuildEmblemLayer1;
        public int m_GuildEmblemLayer2;
        /// <summary>
        /// SetPartyRandomBuffID writes this field. ResetMiniShopBuffInfo clears m_BuffIds but
        /// leaves this value.
        /// </summary>
        public int m_RandomBuffId;
        public int m_PvpTeamScore;
        public int m_PvP11CurConVictory;
        public int m_PvP11CurScore;

        public int m_PvpLevel = 1;

        public string m_VictoryMsg = string.Empty;

        /// <summary>
        /// Every member starts as not reserved to exit, and the constructor sets the value again
        /// explicitly.
        /// </summary>
        public EnumDefine.PartyReserveExitT m_ReserveExitT = EnumDefine.PartyReserveExitT.RESERVE_NOTEXIT;

        /// <summary>
        /// These arrays are filled with empty items in the constructor, so their slots start
        /// non-null.
        /// </summary>
        public _BaseItem[] m_EquipInfo = new _BaseItem[(int)EnumDefine.ChEquipT.Max];
        /// <summary>
        /// Sub parts, skills, guild skills and runes start as empty lists, so callers can add to
        /// them without a null check.
        /// </summary>
        public List<_BaseItem> m_SubPartsInfo= new List<_BaseItem>();
        public _BaseItem[] m_CostumeEquipInfo = new _BaseItem[(int)EnumDefine.ChCostumeEquipT.Max];
        public _BaseItem[] m_PetEquipInfo = new _BaseItem[GeneralDefine.m_PetEquipCountMax];
        public List<SkillInfo> m_SkillInfo = new List<SkillInfo>();
        public List<SkillInfo> m_EquipSkillInfo = new List<SkillInfo>();
        public List<GuildManager.GSkillInfo> m_GuildSkillInfo = new List<GuildManager.GSkillInfo>();
        public List<_BaseItem> m_RuneList = new List<_BaseItem>();
        public bool m_bSubHero;
        public bool m_bAiInPvPPrivate;
        /// <summary>
        /// AddPartyBuffID appends to this list and ResetMiniShopBuffInfo empties it.
        /// </summary>
        public List<int> m_BuffIds = new List<int>();

        public GamePlayerInfo()
        {
            // Several fields are set both by an initializer and here, so the constructor's values
            // are the ones that count.
            m_HairIndex = 1;
            m_FaceIndex = 1;
            m_bShowProfile = false;
            m_ProfilePath = string.Empty;
            m_Lv = 1;
            m_NickName = string.Empty;
            m_bHost = false;
            m_bReady = false;
            m_BattleId = 0;
            m_TeamId = 0;
            m_bRevive = false;

            // Filling each slot with a new _BaseItem lets readers index any slot without meeting
            // null. ClearGamePlayerInfo and ClearEnemyGamePlayerInfo null these slots before
            // dropping a member.
            for (int i = 0; i < (int)EnumDefine.ChEquipT.Max; ++i)
            {
                m_EquipInfo[i] = new _BaseItem();
            }

            for (int i = 0; i < (int)EnumDefine.ChCostumeEquipT.Max; ++i)
            {
                m_CostumeEquipInfo[i] = new _BaseItem();
            }

            for (int i=0; i< GeneralDefine.m_PetEquipCountMax; ++i)
            {
                m_PetEquipInfo[i] = new _BaseItem();
            }

            m_RandomBuffId = 0;
            m_BuffIds.Clear();
            m_SkillInfo.Clear();
            
            m_GuildName = string.Empty;
            m_GuildEmblemLayer1 = 0;
			m_GuildEmblemLayer2 = 0;
            m_GuildSkillInfo.Clear();
            
            m_EquipSkillInfo.Clear();
            
            m_PvP11CurConVictory = 0;
            m_PvP11CurScore = 0;
            m_PvpLevel = 1;
            m_ReserveExitT = EnumDefine.PartyReserveExitT.RESERVE_NOTEXIT;
            m_bSubHero = false;
            m_bAiInPvPPrivate = false;
        }

        /// <summary>
        /// The finalizer only nulls references the object already owns; it releases no outside
        /// resource.
        /// </summary>
        ~GamePlayerInfo()
        {
            for (int i = 0; i < (int)EnumDefine.ChEquipT.Max; ++i)
            {
                m_EquipInfo[i] = null;
            }

            for (int i = 0; i < (int)EnumDefine.ChCostumeEquipT.Max; ++i)
            {
                m_CostumeEquipInfo[i] = null;
            }

            for (int i = 0; i < GeneralDefine.m_PetEquipCountMax; ++i)
            {
                m_PetEquipInfo[i] = null;
            }

            for (int i = 0; i < m_SkillInfo.Count; i++)
            {
                m_SkillInfo[i] = null;
            }
            m_SkillInfo.Clear();

            for (int i = 0; i < m_EquipSkillInfo.Count; i++)
            {
                m_EquipSkillInfo[i] = null; 
            }
            m_EquipSkillInfo.Clear();

            for (int i = 0; i < m_GuildSkillInfo.Count; i++)
            {
                m_GuildSkillInfo[i] = null;
            }
            m_GuildSkillInfo.Clear();
            for (int i = 0; i < m_SubPartsInfo.Count; i++)
            {
                m_SubPartsInfo[i] = null;
            }
            m_SubPartsInfo.Clear();

            for (int i = 0; i < m_RuneList.Count; i++)
            {
                m_RuneList[i] = null;
            }
            m_RuneList.Clear();
        }
    }

    /// <summary>
    /// Records of this type go in the public m_EquipedPetInfo list, which Init clears.
    /// </summary>
    public class EquipedPetInfo
    {
        public int m_ID;
        public int m_Lv;
    }

    /// <summary>
    /// SetSTPurchaseInfo keeps at most one record per shop id.
    /// </summary>
    public class STPurchaseInfo
    {
        public int m_ShopID;
        public int m_Count;
        public STPurchaseInfo()
        {

        }


    }

    /// <summary>
    /// Guards Init so that sample data is built only once until CleanForReload clears it.
    /// </summary>
    static bool m_bInit = false;

    // from server
    static int m_userState;
    /// <summary>
    /// Plain flag with accessors; neither reset method writes it.
    /// </summary>
    static bool m_recvLoginPacket;

    static string m_BundleVersion;

    static int m_MajorVersion;
    static int m_MiddleVersion;
    static int m_MinorVersion;

    static bool m_FirstLogin;

    /// <summary>
    /// The account id and session key are not written by ResetInfoForNetwork. Init writes only the
    /// account id.
    /// </summary>
    static int m_AccountID;
    static int m_SessionKey;
    static int m_ChanelID;

    static int m_HostAccountID;
    static string m_NickName;

    /// <summary>
    /// m_PlayKey and m_RemainPlayKeySec are live state. m_PlayKeySecMax is fixed from the global
    /// reference table in Init.
    /// </summary>
    static int m_PlayKey;
    static float m_RemainPlayKeySec;
    static float m_PlayKeySecMax;

    static int m_iAgeVerification;

    /// <summary>
    /// The horn fields mirror the play key ones, with m_MaxHornNum as a fixed cap instead of a
    /// hero-based one.
    /// </summary>
    static int m_Horn;
    static float m_RemainHornSec;
    static float m_HornSecMax;
    static int m_MaxHornNum;

    static int m_AdventTicket;
    static int m_InfinityTowerTicket;
    /// <summary>
    /// m_Gold and m_Ruby hold raw amounts. Their getters subtract lobby wait-room commitments on
    /// read.
    /// </summary>
    static int m_Gold;
    static int m_Ruby;
    static int m_FSPoint;

    /// <summary>
    /// The launch strings start as empty strings so their getters never return null before a set.
    /// </summary>
    static string m_ExecArgsType = string.Empty;
    static string m_ExecArgsItem01 = string.Empty;
    static string m_ExecArgsItem02 = string.Empty;
    static string m_ExecArgsItem03 = string.Empty;
    static string m_ExecArgsItem04 = string.Empty;

    static string m_ExecArgs_MISPAccessToken = string.Empty;
    static string m_ExecArgs_MISPIDToken = string.Empty;
    static string m_ExecArgs_MISPCode = string.Empty;

    /// <summary>
    /// The active job starts as None, Init sets Min, and the network reset sets None again.
    /// </summary>
    static EnumDefine.JobT m_ActiveJobT = EnumDefine.JobT.None;

    /// <summary>
    /// One size per item group, indexed by ItemGroupT.
    /// </summary>
    static int[] m_InvenSize = new int[(int)EnumDefine.ItemGroupT.Max];

    /// <summary>
    /// Init sets 1 and the network reset sets 0.
    /// </summary>
    static int m_DailyFirstLogin;

    static double m_PlayTimeSec;

    static int m_CountDailyReward;

    /// <summary>
    /// Both resets set the invite number and the daily friend deletion count to 0.
    /// </summary>
    static int m_PlatformInviteNum = 0;

    static int m_DailyDeleteFriendCount = 0;

    /// <summary>
    /// Each weekly reward type starts as None, and the network reset writes None again.
    /// </summary>
    static EnumDefine.WeekRewardT m_IFTowerRewardT = EnumDefine.WeekRewardT.None;
    static EnumDefine.WeekRewardT m_Pvp11RewardT = EnumDefine.WeekRewardT.None;
    static EnumDefine.WeekRewardT m_Pvp33RewardT = EnumDefine.WeekRewardT.None;

    static int m_MiniShopRandomBuffID;
    static int m_MiniShopRandomBuffAccountID;
    /// <summary>
    /// The array length comes from GeneralDefine, and the resets and shop-buff readers use indexes
    /// 0 to 3.
    /// </summary>
    static int[] m_MiniShopBuffID = new int[GeneralDefine.m_MiniShopBuffCntMax];

    static int m_RecvKakaoMsg;
    static int m_ShowMyImg;

    /// <summary>
    /// Starts null and is written only through SetGCMRegistID.
    /// </summary>
    static string m_GCMRegistID = null;

    static int m_MonthlyRuby_RemainDay;
    static int m_MonthlyRubyEX_RemainDay;

    /// <summary>
    /// Indexed by GameModeT, so SetFirstContentsLogin and IsFirstContentsLogin need a mode below
    /// GameModeT.Max. Both resets set every entry to false.
    /// </summary>
    static bool[] m_bFirstContentsLogin = new bool[(int)EnumDefine.GameModeT.Max];
    static bool m_bFirstPartyPlay = false;
    /// <summary>
    /// A float total written through SetAcumPayment. Both resets set it to 0 directly, without the
    /// refresh that the setter performs.
    /// </summary>
    static float m_AcumPayment = 0;
    static bool m_bFirstUseRuby = false;
    /// <summary>
    /// AddFirstPay keeps the keys unique. Both resets clear the list.
    /// </summary>
    static List<string> m_FirstPayList = new List<string>();
    /// <summary>
    /// Counts are appended in order and read back by 1-based number. Both resets clear the list.
    /// </summary>
    static List<int> m_PackageBuyContList = new List<int>();
    /// <summary>
    /// Initialised to 1 per type in Init and in the network reset, not 0.
    /// </summary>
    static int[] m_StepUpGachaBuyCount = new int[(int)EnumDefine.StepUpGachaT.MAX]; 

    /// <summary>
    /// Both resets write 0, 1 and 0 to these three values.
    /// </summary>
    static int m_WriteReview = 0;
    static int m_TutorialReward = 0;
    static int m_SKPromotion = 0;

    static int m_RouletteCount = 0;
    static int m_ComebackReward = 0;

    /// <summary>
    /// -1 means no day has been set yet.
    /// </summary>
    static int m_TodayDaily = -1;

    /// <summary>
    /// Both resets set automatic party joining to false. The shop auto category is not reset.
    /// </summary>
    static bool m_bPartyJoinAuto = false;
    static EnumDefine.ShopCategoryT m_ShopAuto = EnumDefine.ShopCategoryT.None;

    /// <summary>
    /// Holds the stage id only in encoded form, written through AhHelper.XEncInt.
    /// </summary>
    static int m_StageIDEnc;
    static EnumDefine.GameModeT m_GameModeT = EnumDefine.GameModeT.None;
    static bool m_bSelectSellMode = false;
    static EnumDefine.GameRoomT m_GameRoomT = EnumDefine.GameRoomT.None;
    static EnumDefine.StageClearT m_StageClearT = EnumDefine.StageClearT.None;

    /// <summary>
    /// Stored as given and not reset here.
    /// </summary>
    static int m_SuperPeerId;

    /// <summary>
    /// -1 means not in a room.
    /// </summary>
    static int m_RoomID = -1;
    /// <summary>
    /// Both start as null and are written only through their setters.
    /// </summary>
    static string m_RoomName = null;
    static string m_PassWord = null;
    /// <summary>
    /// Room members, including the local player. ResetInfoForNetwork does not touch this list;
    /// ClearGamePlayerInfo empties it.
    /// </summary>
    static List<GamePlayerInfo> m_GamePlayerInfoList = new List<GamePlayerInfo>();
    static GamePlayerInfo m_FriendSpawnInfo = null;
    /// <summary>
    /// Entries are added by AddSubClassJob and removed only by ClearSubClassJob.
    /// </summary>
    static List<int> m_SubClassList = new List<int>();
    /// <summary>
    /// One list shared by all heroes. Init builds it, CleanForReload clears it, and the network
    /// reset resets each entry's values.
    /// </summary>
    static List<TrainingStageClearInfo> m_TrainingStageClearInfoList = new List<TrainingStageClearInfo>();

    //친구리스트 스테이터스
    static List<PlatformFriendInfo> m_PlatformFriendInfoList = new List<PlatformFriendInfo>();
    /// <summary>
    /// These friend lists are filled with samples by Init. The network reset nulls and clears them
    /// in place.
    /// </summary>
    static List<PlatformInviteInfo> m_PlatformInviteInfoList = new List<PlatformInviteInfo>();
    static List<GameFriendInfo> m_GameFriendInfoList = new List<GameFriendInfo>();
    static List<GameFriendInfo> m_GameReadyAcceptInfoList = new List<GameFriendInfo>();
    static List<GameMakeFriendInfo> m_GameMakeFriendInfoList = new List<GameMakeFriendInfo>();

    /// <summary>
    /// One clear stage id per daily chapter, indexed by DailyChapterT. Both Init and the network
    /// reset zero every entry.
    /// </summary>
    static int[] m_iClearDailyStageID = new int[(int)EnumDefine.DailyChapterT.Max];

    static int[] m_iClearRaidStageID = new int[(int)EnumDefine.RaidChapterT.Max];

    /// <summary>
    /// Holds three entries, one per advent chapter slot.
    /// </summary>
    static int[] m_iClearAdventStageID = new int[3];

    /// <summary>
    /// Both of these lists are emptied by ResetClearInfoList. The dungeon list mixes every hero and
    /// mode.
    /// </summary>
    static List<ClearAdventInfo> m_ClearAdventInfoQuestList = new List<ClearAdventInfo>();
    /// <summary>
    /// SetDungeonClearInfo appends to this list. IsEmptyClearInfo, GetLastDifficultyInfo and
    /// GetLastDifficulty read it.
    /// </summary>
    static List<DungeonClearInfo> m_AllHeroDungeonClearInfoList = new List<DungeonClearInfo>();

    /// <summary>
    /// These public lists are filled by AddItem according to item group. The equip getters search
    /// them by uid, and the network reset clears all five.
    /// </summary>
    public static List<_BaseItem> m_InstanceItemList = new List<_BaseItem>();
    public static List<_BaseItem> m_RuneItemList = new List<_BaseItem>();
    public static List<_BaseItem> m_PartsItemList = new List<_BaseItem>();
    public static List<_BaseItem> m_CostumeItemList = new List<_BaseItem>();
    public static List<_BaseItem> m_PetItemList = new List<_BaseItem>();
    public static List<EquipedPetInfo> m_EquipedPetInfo = new List<EquipedPetInfo>();

    /// <summary>
    /// A public flag with no accessor and no reset in this class.
    /// </summary>
    public static bool m_bInvetoryReverseSort = false;

    /// <summary>
    /// The total time event list is only returned and reset here. The time event list is filled by
    /// AddTimeEvent with one entry per type.
    /// </summary>
    static List<STimeEventInfo> m_TotalTimeEventList = new List<STimeEventInfo>();
    static List<STimeEvent> m_TimeEventList = new List<STimeEvent>();
    static List<SSeasonEvent> m_SeasonEventList = new List<SSeasonEvent>();
    static List<ActiveAdventEvent> m_ActiveAdventEventList = new List<ActiveAdventEvent>();
    static List<ActiveDailyEvent> m_ActiveDailyEventList = new List<ActiveDailyEvent>();

    /// <summary>
    /// Holds UI entries picked for selling, unique by reference through AddSelectSellItme.
    /// </summary>
    static List<InvenItem_UnitUI> m_SelectSellItemList = new List<InvenItem_UnitUI>();
    /// <summary>
    /// One record per shop id, updated through SetSTPurchaseInfo. Init and the network reset clear
    /// it.
    /// </summary>
    static List<STPurchaseInfo> m_STPurchaseInfo = new List<STPurchaseInfo>();

    /// <summary>
    /// The chat group and invite lists are replaced by their setters and cleared in place by the
    /// network reset.
    /// </summary>
    static List<ChatGroupInfo> m_GroupChatList = new List<ChatGroupInfo>();
    static List<GroupInvite> m_GroupChatInviteList = new List<GroupInvite>();
    /// <summary>
    /// The current group starts as a fresh object, so GetCurrentGroup does not return null before a
    /// set.
    /// </summary>
    static ChatGroupInfo m_CurGroupChat = new ChatGroupInfo();
    static int m_ChatGroup = 0;

    /// <summary>
    /// The network reset sets this to false, while Init does not touch it.
    /// </summary>
    static bool m_UserAllReady = false;

    public static string m_XignCodeServerSeed = string.Empty;

    /// <summary>
    /// Starts at 0 and is not written by either reset.
    /// </summary>
    static int m_InstantClearTicket = 0;

    static bool m_bReserveDeport = false;

    public static bool m_bOpenGuildPvpEvent = false;
    static EnumDefine.GVGStep m_CurGVGStep = EnumDefine.GVGStep.None;
    static float m_CurGVGStepRemainTime = 0f;

    public static int m_DailyGiftPackDayCount = 0;
    public static int m_DailyGiftPackGroup = 0;

    #endregion

    //IFTower
    static int m_IFTower_MyScore;
    /// <summary>
    /// Init seeds the tower values, and ResetInfoForNetwork leaves all four alone.
    /// </summary>
    static int m_IFTower_MyPlayCount;
    static int m_IFTower_MyRank;
    static int m_IFTower_MaxUser;

    /// <summary>
    /// Init reads this through GetTrainingClearStageID when it builds the training list. It must be
    /// set before Init for entries to start cleared.
    /// </summary>
    static int m_ClearTrainingStageID = 0;

    //Pvp11
    static int m_PvP11_CurScore;
    /// <summary>
    /// Current PvP11 statistics. Init writes sample values, and ResetInfoForNetwork zeroes them.
    /// </summary>
    static int m_PvP11_AcumWinCount;
    static int m_PvP11_AcumPlayCount;
    static int m_PvP11_MaxConVictory;
    static int m_PvP11_CurConVictory;
    static int m_PvP11_MyRank;
    static int m_PvP11_MaxUser;
    static int m_PvP11_CurBattlePoint;
    static int m_PvP11_PlayCount;
    static float m_PvP11_RemainPlayCountSec;
    /// <summary>
    /// These two come from the PVP11_AI row in Init and bound the PvP11 refill. Before Init both
    /// are 0.
    /// </summary>
    static float m_PvP11_RemainPlayCountSecMax;
    static int m_PvP11_MaxPlayCount;
    static string m_PvP11_VictoryMsg;
    static int m_PvP11_Tier;
    static int m_PvP11_WinStreak;
    static int m_PvP11_LoseStreak;
    static EnumDefine.TierChangeFlagState m_PvP11_TierChangeFlag;
    static float m_PvP11_RemainTimeForPVPOpen;
    static bool m_RemainTimeTypePvP11 = false;

    //Pvp33

	//Honor Point
    static int m_PvP33_WeekHonorPoint;
    /// <summary>
    /// Current PvP33 statistics. Init writes sample values, and ResetInfoForNetwork zeroes most of
    /// them.
    /// </summary>
    static int m_PvP33_AcumWinCount;
    static int m_PvP33_AcumPlayCount;    
    static int m_PvP33_MyRank;
    static int m_PvP33_MaxUser;
    static int m_PvP33_CurHonorPoint;
    static int m_PvP33_PlayCount;
    static float m_PvP33_RemainPlayCountSec;
    /// <summary>
    /// These two come from the PVP33_AI row in Init and bound the PvP33 refill.
    /// </summary>
    static float m_PvP33_RemainPlayCountSecMax;
    static int m_PvP33_MaxPlayCount;
    static int m_PvP33_Tier;
    static int m_PvP33_WinStreak;
    static int m_PvP33_LoseStreak;
    static EnumDefine.TierChangeFlagState m_PvP33_TierChangeFlag;

    /// <summary>
    /// A public field with accessors above. Both resets set it to false.
    /// </summary>
    public static bool m_bChangeDay = false;

    /// <summary>
    /// Allows Init to run again. Only the training, hero, mission and friend lists are cleared
    /// here. Other fields are overwritten when Init runs again.
    /// </summary>
    public static void CleanForReload()
    {
        // Lowering the guard lets the next Init run in full. The lists cleared below are the ones
        // Init appends to.
        m_bInit = false;

        // Each hero owns its stage clear list, so clearing m_HeroInfoList discards those lists as
        // well.
        m_TrainingStageClearInfoList.Clear();
        m_HeroInfoList.Clear();
        m_MissionInfoList.Clear();

        // Init adds sample platform friends, game friends and pending accepts, so these lists must
        // be empty before it runs again.
        m_PlatformFriendInfoList.Clear();
        m_GameFriendInfoList.Clear();
        m_GameReadyAcceptInfoList.Clear();
        m_GameMakeFriendInfoList.Clear();
    }

    /// <summary>
    /// Builds a complete offline player: caps from the global reference table, sample PvP and tower
    /// numbers, every hero with equipment, cleared stages and skills, events, buffs, missions and
    /// sample friends. Runs once per CleanForReload.
    /// </summary>
    public static void Init()
    {
        
        
        // Init appends to lists, so running it twice without CleanForReload would duplicate
        // heroes, stages and missions.
        if (m_bInit)
            return;
        // The flag is raised before any work. If anything below throws, a later Init call returns
        // at once and the player stays half-built until CleanForReload.
        m_bInit = true;

        // unmodified data
        m_PlayKeySecMax = (float)FileManager.findGlobalRefFromId("KCS").Min;
        // Both timer periods come from the same row, Min for play keys and Max for horns. Each
        // lookup result is dereferenced, so the row must exist.
        m_HornSecMax = (float)FileManager.findGlobalRefFromId("KCS").Max;
        // The cast to int drops any fraction from the horn cap.
        m_MaxHornNum = (int)FileManager.findGlobalRefFromId("MNTH").Max;

        // Each PvP row gives the countdown period in seconds in Min and the play-count cap in Max.
        // The PvP refill methods use both.
        m_PvP11_RemainPlayCountSecMax = (float)FileManager.findGlobalRefFromId("PVP11_AI").Min;
        m_PvP11_MaxPlayCount = (int)FileManager.findGlobalRefFromId("PVP11_AI").Max;

        m_PvP33_RemainPlayCountSecMax = (float)FileManager.findGlobalRefFromId("PVP33_AI").Min;
        m_PvP33_MaxPlayCount = (int)FileManager.findGlobalRefFromId("PVP33_AI").Max;
        
        //IFTower
        m_IFTower_MyScore = 2368;
        // Fixed sample tower numbers for the offline player.
        m_IFTower_MyPlayCount = 7;
        m_IFTower_MyRank = 789;
        m_IFTower_MaxUser = 23604;

        //Pvp11
        m_PvP11_CurScore = 4000;
        // Sample PvP11 numbers. Whether the refill runs depends on m_PvP11_PlayCount against the
        // cap read from the table above.
        m_PvP11_AcumWinCount = 1000;
        m_PvP11_AcumPlayCount = 9;
        m_PvP11_MaxConVictory = 12;
        m_PvP11_CurConVictory = 2;
        m_PvP11_MyRank = 3;
        m_PvP11_MaxUser = 7320;
        m_PvP11_CurBattlePoint = 1;
        m_PvP11_PlayCount = 5;
        m_PvP11_RemainPlayCountSec = 20f;
        m_PvP11_VictoryMsg = "victory!!!";
        m_PvP11_Tier = 1;
        m_PvP11_WinStreak = 0;
        m_PvP11_LoseStreak = 0;
        m_PvP11_TierChangeFlag = EnumDefine.TierChangeFlagState.Rank_Keep;
        m_PvP11_RemainTimeForPVPOpen = 0f;

        // Sample PvP33 numbers. Neither streak is set here, so both keep their previous values.
        m_PvP33_WeekHonorPoint = 260;
        m_PvP33_AcumWinCount = 10;
        m_PvP33_AcumPlayCount = 20;
        m_PvP33_MyRank = 333;
        m_PvP33_MaxUser = 9876;
        m_PvP33_CurHonorPoint = 17;
        m_PvP33_PlayCount = 9;
        m_PvP33_RemainPlayCountSec = 10f;
        m_PvP33_Tier = 1;
        m_PvP33_TierChangeFlag = EnumDefine.TierChangeFlagState.Rank_Keep;

        // The clear stage ids of every daily chapter, every raid chapter and the three advent
        // slots all start at 0.
        for (int i = 0; i < (int)EnumDefine.DailyChapterT.Max; i++)
            m_iClearDailyStageID[i] = 0;

        for (int i = 0; i < (int)EnumDefine.RaidChapterT.Max; i++)
            m_iClearRaidStageID[i] = 0;

        for (int i = 0; i < m_iClearAdventStageID.Length; i++)
            m_iClearAdventStageID[i] = 0;

        // Min is used here, while the network reset uses None.
        SetStageClearT(EnumDefine.StageClearT.Min);

        // The training tower list gets one entry per table row, with ids 1..count. Entries up to
        // GetTrainingClearStageID() start cleared at rank SS.
        int totalCount = FileManager.GetTrainingTowerStageDataCount();

        for (int i = 0; i < totalCount; ++i)
        {
            TrainingStageClearInfo trainingStageClearInfo = new TrainingStageClearInfo();
            trainingStageClearInfo.m_ID = i + 1;
            // For example, with 30 table rows and a training clear id of 12, entries 1 to 12 start
            // cleared at rank SS and 13 to 30 start uncleared at rank Min.
            if (trainingStageClearInfo.m_ID <= GetTrainingClearStageID())
            {
                trainingStageClearInfo.m_bClear = true;
                trainingStageClearInfo.m_RankT = EnumDefine.StageRankT.SS;
            }

            m_TrainingStageClearInfoList.Add(trainingStageClearInfo);
        }

        // One hero is created for every job value from 0 to JobT.Max-1, so GetHeroInfo finds every
        // job after this.
        for (int i = 0; i < (int)EnumDefine.JobT.Max; ++i)
        {
            HeroInfo heroInfo = new HeroInfo();
            // The loop index is cast to JobT, so one hero exists for every integer below JobT.Max.
            heroInfo.m_JobT = (EnumDefine.JobT)i;
            heroInfo.m_Lv = 1;
            heroInfo.m_PvpLv = 1;
            // Every sample hero gets 8 sub part slots.
            heroInfo.m_SubPartsSize = 8;
            for (int j = 0; j < (int)EnumDefine.ChEquipT.Max; ++j)
            {
                // Rune, wing, pet and title slots stay empty in the sample data.
                if (j == (int)EnumDefine.ChEquipT.YELLOWRUNE 
                  || j == (int)EnumDefine.ChEquipT.VIOLETRUNE 
                  || j == (int)EnumDefine.ChEquipT.WING
                  || j == (int)EnumDefine.ChEquipT.PET
                  || j == (int)EnumDefine.ChEquipT.TITLE
                  )
                {
                    heroInfo.m_Equip[j] = 0;
                    continue;
                }
                // The sample uid is unique per job and slot. For example, if ChEquipT.Max is 10,
                // job 1 slot 2 gets 1*10+2+1 = 13.
                heroInfo.m_Equip[j] = i * (int)EnumDefine.ChEquipT.Max + j + 1;
                

            }

            // The sample hero has cleared stages 1..180 in normal mode at rank SS. Time attack is
            // ranked A but not flagged as cleared.
            heroInfo.m_ClearStageID = 180;
            // Every hero gets one StageClearInfo per stage data row, numbered 1 to count, whether
            // cleared or not.
            int count = FileManager.GetNumStageData();
            for (int j = 0; j < count; ++j)
            {
                StageClearInfo stageClearInfo = new StageClearInfo();
                // Ids start at 1, so entry j stands for stage j+1.
                stageClearInfo.m_ID = j + 1;

                if (stageClearInfo.m_ID <= heroInfo.m_ClearStageID)
                {
                    stageClearInfo.m_bNClear = true;
                    stageClearInfo.m_NRankT = EnumDefine.StageRankT.SS;
                    stageClearInfo.m_TRankT = EnumDefine.StageRankT.A;
                }


                heroInfo.m_StageClearInfoList.Add(stageClearInfo);
            }
            // The hero must be in the list before the skill calls below, because they look it up
            // through GetHeroInfo.
            m_HeroInfoList.Add(heroInfo);

            // Skill tree rows are read per job by index, from 0 to numSkill-1.
            int numSkill = FileManager.GetNumSkillTreeJobFromId((EnumDefine.JobT)i);
            for (int j = 0; j < numSkill; ++j)
            {
                SkillTreeJobData skillTreeJobData = FileManager.findSkillTreeJobFromNum((EnumDefine.JobT)i, j);
                // Every skill in the job's tree is added at level 0 before the starter skills are
                // raised to level 1.
                AddHeroSkillInfo((EnumDefine.JobT)i, skillTreeJobData.SkillTreeID, 0);
            }

            // Starter skills per job are raised to level 1, and the first four are put in slots 0
            // to 3.
            if (i == (int)EnumDefine.JobT.Min)
            {
                // UpdateHeroSkillLevel logs and returns when an id is missing from the hero's
                // list. A starter id absent from the tree is skipped, and Init goes on.
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 10001, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 10101, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 10201, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 10301, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 10401, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 10501, 1);
                // Slot writes copy an id and a level into the existing slot objects. They do not
                // link a slot to the list entry.
                SetSkillSlotInfo((EnumDefine.JobT)i, 0, 10001, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 1, 10101, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 2, 10201, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 3, 10301, 1);
            }
            else if (i == (int)EnumDefine.JobT.AC)
            {
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 20001, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 20101, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 20201, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 20301, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 20401, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 0, 20001, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 1, 20101, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 2, 20201, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 3, 20301, 1);
            }
            else if (i == (int)EnumDefine.JobT.WZ)
            {
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 30001, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 30101, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 30201, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 30301, 1);
                UpdateHeroSkillLevel((EnumDefine.JobT)i, 30401, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 0, 30001, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 1, 30101, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 2, 30201, 1);
                SetSkillSlotInfo((EnumDefine.JobT)i, 3, 30301, 1);
            }
        }

        m_FirstLogin = false;

        // A fixed sample account id. Lookups such as ClearEnemyGamePlayerInfo compare room members
        // against it.
        m_AccountID = 1234567890;
        // No hero is enabled after Init, so GetMaxTorchNum is 0 and these 4 keys already sit at or
        // above the cap. The refill then only resets the countdown.
        m_PlayKey = 4;
        m_RemainPlayKeySec = 10.0f;
        // The horn count is compared with m_MaxHornNum, read from the table above, so refills run
        // only if 3 is below that cap.
        m_Horn = 3;
        m_AdventTicket = 5;
        m_InfinityTowerTicket = 5;
        m_RemainHornSec = 30.0f;
        m_Gold = 500000;
        m_Ruby = 500;
        m_FSPoint = 300;

        // The active job matches the job whose skills and slots were filled above.
        m_ActiveJobT = EnumDefine.JobT.Min;

        // Each of the four item groups gets 80 slots in the sample data.
        m_InvenSize[0] = 80;
        m_InvenSize[1] = 80;
        m_InvenSize[2] = 80;
        m_InvenSize[3] = 80;

        m_DailyFirstLogin = 1; // 1: default, 2: reward
        m_PlayTimeSec = 0;
        // The daily reward count starts at 15 in the sample data and 0 after a network reset.
        m_CountDailyReward = 15;

        m_PlatformInviteNum = 0;
        m_DailyDeleteFriendCount = 0;
        
        // The random buff, its account and the four shop buff slots all start empty at 0.
        m_MiniShopRandomBuffID = 0;
        m_MiniShopRandomBuffAccountID = 0;
        m_MiniShopBuffID[0] = 0;
        m_MiniShopBuffID[1] = 0;
        m_MiniShopBuffID[2] = 0;
        m_MiniShopBuffID[3] = 0;

        m_MonthlyRuby_RemainDay = 0;
        m_MonthlyRubyEX_RemainDay = 0;

        // No game mode counts as a first login for its content in the sample data.
        for (int i = 0; i < m_bFirstContentsLogin.Length; ++i)
        {
            m_bFirstContentsLogin[i] = false;
        }

        m_bFirstPartyPlay = false;
        m_AcumPayment = 0;
        m_bFirstUseRuby = false;
        m_FirstPayList.Clear();
        m_PackageBuyContList.Clear();

        for(int i=0; i<m_StepUpGachaBuyCount.Length; ++i)
            m_StepUpGachaBuyCount[i] = 1;

        m_WriteReview = 0;
        m_TutorialReward = 1;
        m_SKPromotion = 0;

        // Both flags start at 1, the same as after a network reset.
        m_RecvKakaoMsg = 1;
        m_ShowMyImg = 1;

        // The stage starts at the local-mode id, stored encoded like every other stage id.
        m_StageIDEnc = AhHelper.XEncInt(GeneralDefine.m_LocalModeStateId);

        // Level 1 with 0 exp for the three playable sample jobs. m_bEnable is left as set earlier,
        // so these heroes still count as disabled.
        RegistHeroInfo(EnumDefine.JobT.Min, 1, 0);
        RegistHeroInfo(EnumDefine.JobT.AC, 1, 0);
        RegistHeroInfo(EnumDefine.JobT.WZ, 1, 0);

        // The event lists are emptied first because the Add calls skip types already present. This
        // guarantees that the entries below are added.
        ResetTotalTimeEventList();
        ResetTimeEventList();
        ResetAdventEventList();
        ResetSeasonEventList();
        // 1209600 seconds is 14 days (14 × 86400).
        AddSeasonEvent(EnumDefine.SeasonEventT.Min, 1209600, string.Empty);         // 14 day
        AddSeasonEvent(EnumDefine.SeasonEventT.EVENT_100THDAY, 1209600, string.Empty); // 14 day
        AddSeasonEvent(EnumDefine.SeasonEventT.EVENT_CHALLENGEMODE_01, 1209600, string.Empty); // 14 day
        AddSeasonEvent(EnumDefine.SeasonEventT.SELL_DAILYRUBY, 1209600, string.Empty); // 14 day
        AddSeasonEvent(EnumDefine.SeasonEventT.SELL_DAILYRUBYEX, 1209600, string.Empty); // 14 day
        AddSeasonEvent(EnumDefine.SeasonEventT.STEPUPGACHA, 1209600, string.Empty); // 14 day
        AddSeasonEvent(EnumDefine.SeasonEventT.SHOP_PACKAGE, 1209600, "content...");  // 14 day
        //##Time Event
        AddTimeEvent(EnumDefine.TimeEventT.GROWTHSTONE, 1209600, string.Empty); // 14 day
        AddTimeEvent(EnumDefine.TimeEventT.ITEM_DROP_CNT_X2, 1209600, string.Empty); // 14 day
        AddTimeEvent(EnumDefine.TimeEventT.CUSTOM_EVENT, 1209600, "test custom!!"); // 14 day
        AddTimeEvent(EnumDefine.TimeEventT.RUNE_SYNTHESIS, 1209600, string.Empty); // 14 day
        //===============================================================================
        AddSeasonEvent(EnumDefine.SeasonEventT.SELL_DAILYGIFTPACK, 1209600, string.Empty);// 14 day

        // The list is emptied first, because AddBuffPotion ignores a type that is already active.
        ResetBuffPotionList();
        // 3600 s = 60 min, 1800 s = 30 min.
        AddBuffPotion(EnumDefine.BuffPotionT.Min, 3600);        // 60 min
        AddBuffPotion(EnumDefine.BuffPotionT.ATT, 1800);        // 30 min
        // The DEF potion gets only 30 seconds, unlike the minute-scale values above.
        AddBuffPotion(EnumDefine.BuffPotionT.DEF, 30);        // 30 sec

        // One mission track per mission tree row, starting at level 1 with no progress.
        List<MissionTreeData> dataList = FileManager.GetMissionTreeDataList();
        for(int i=0 ; i< dataList.Count;++i)
        {
            MissionInfo missionInfo = new MissionInfo();
            // Each track copies the mission type and id from its tree row. Its level and progress
            // are set just below.
            missionInfo.missionT = dataList[i].MissionT;
            missionInfo.missionID = dataList[i].ID;
            missionInfo.missionLv = 1;
            missionInfo.curCount = 0;
            missionInfo.bComplete = false;
            missionInfo.bGetReward = false;
            m_MissionInfoList.Add(missionInfo);
        }
        // One counter gives unique ids across the platform and game friends: platform friends get
        // 1 to 9 and game friends 10 to 18.
        int curFriendID = 1;
        PlatformFriendInfo platformInfo = null;
        // Nine sample platform friends. Even i are offline (i%2 = 0), jobs cycle through JobT, and
        // the first five get cooldowns of 0, 60, 120, 180 and 240 s.
        for (int i = 0; i < 9; ++i)
        {
            platformInfo = new PlatformFriendInfo();
            platformInfo.m_FriendState = 1;
            // Entries alternate between 0 and 1: i=0 gives 0 and i=1 gives 1.
            platformInfo.m_OnOff = i%2;
            platformInfo.m_Id = curFriendID++;
            platformInfo.m_JobT = (EnumDefine.JobT)(i % (int)EnumDefine.JobT.Max);
            // Names count down: i=0 gives Player_9 and i=8 gives Player_1.
            platformInfo.m_Name = "Player_" + (9 - i).ToString();

            platformInfo.m_ProfilePath = "UI_WaitRoom_028";
            platformInfo.m_ShowProfile = true;
            // Levels run from 0 to 8 and PvP levels from 1 to 9.
            platformInfo.m_Level = i;
            platformInfo.m_PvpLevel = i + 1;

            if(i < 5)
                platformInfo.m_FriendSpawnCooltime = 60*i;
            // 36*60*i gives 0, 2160, 4320… seconds since the last connection.
            platformInfo.m_LastConnectSec = 36*60*i;
            if(i<5)
                platformInfo.m_FriendShipCoolTime = 60 * i;
            m_PlatformFriendInfoList.Add(platformInfo);
        }
        GameFriendInfo info = null;
        for (int i = 0; i < 9;++i )
        {
            info = new GameFriendInfo();
            // The friend state is picked at random between 1 and 4, so the sample list differs
            // from run to run.
            if (UnityEngine.Random.Range(0, 2) == 0)
                info.m_FriendState = 1;
            else
                info.m_FriendState = 4;
            
            // Every sample game friend is online.
            info.m_OnOff = 1;
            info.m_Id = curFriendID++;
            info.m_JobT = (EnumDefine.JobT)(i % (int)EnumDefine.JobT.Max);
            // Levels run from 0 to 80 in steps of 10.
            info.m_Level = i*10;
            info.m_Name = "Player_" + (9 - i).ToString();
            info.m_PvpLevel = i + 1;

            info.m_LastConnectSec = 36*60*i;
            if(i<5)
                info.m_FriendShipCoolTime = 60 * i;
            m_GameFriendInfoList.Add(info);
        }

        // Three sample pending-accept entries.
        for (int i = 0; i < 3; ++i)
        {
            info = new GameFriendInfo();
            info.m_Id = curFriendID++;
            info.m_Id = i;
            info.m_JobT = (EnumDefine.JobT)(i % (int)EnumDefine.JobT.Max);
            info.m_Name = "Player_" + i.ToString();
            // This gives 0, 21600 and 43200 seconds.
            info.m_LastConnectSec = 36 * 60 * i*10;
            info.m_PvpLevel = i + 1;
            m_GameReadyAcceptInfoList.Add(info);
        }

        // Equipped pets and purchase records start empty.
        m_EquipedPetInfo.Clear();
        m_STPurchaseInfo.Clear();


        // A fixed sample nickname. The network reset replaces it with an empty string.
        m_NickName = "LocalTester01";

        // Helpers and managers elsewhere are reset once the player data is built.
        CommonHelper.SetNewPlay();
        CommonHelper.StageAllOpenClose(true);
        ChallengeModeManager.Init(2, 0);
        UIHelper.ResetShowWaitWndCount();

        // These run last, so they override any value the helpers above might have set.
        m_RouletteCount = 0;
        m_TodayDaily = -1;
        m_bPartyJoinAuto = false;
        m_bChangeDay = false;
        m_bOpenGuildPvpEvent = false;
        m_CurGVGStep = EnumDefine.GVGStep.None;
        m_CurGVGStepRemainTime = 0f;
    }

    public static void ResetFindFriend()
    {
        // Only the find-friend results are emptied. The other friend lists are kept.
        m_GameMakeFriendInfoList.Clear();
    }

    /// <summary>
    /// Zeroes currencies, ranks, progress, items, friends, mail, events and the room state before
    /// server data fills them in. The hero, mission and training lists keep their entries and only
    /// have their values reset, so Init must have built them first.
    /// </summary>
    public static void ResetInfoForNetwork()
    {
        // Fields are reset in place rather than rebuilt, so existing references to lists and hero
        // objects stay valid.
        m_FirstLogin = false;

        // The nickname becomes an empty string rather than null.
        m_NickName = string.Empty;
        m_PlayKey = 0;
        m_RemainPlayKeySec = 0;
        m_Horn = 0;
        m_RemainHornSec = 0;
        m_AdventTicket = 0;
        m_InfinityTowerTicket = 0;
        m_Gold = 0;
        m_Ruby = 0;
        m_FSPoint = 0;

        // With job None stored, the equipment getters called with JobT.None search for a hero of
        // job None until a real job is set.
        m_ActiveJobT = EnumDefine.JobT.None;

        m_InvenSize[0] = 0;
        m_InvenSize[1] = 0;
        m_InvenSize[2] = 0;
        // Group 3 keeps 80 slots while the other groups drop to 0.
        m_InvenSize[3] = 80;

        m_DailyFirstLogin = 0;
        m_PlayTimeSec = 0;
        m_CountDailyReward = 0;
        m_PlatformInviteNum = 0;
        m_DailyDeleteFriendCount = 0;

        // Both flags return to 1, the same as Init.
        m_RecvKakaoMsg = 1;
        m_ShowMyImg = 1;

        // All three weekly reward types go back to None.
        m_IFTowerRewardT = EnumDefine.WeekRewardT.None;
        m_Pvp11RewardT = EnumDefine.WeekRewardT.None;
        m_Pvp33RewardT = EnumDefine.WeekRewardT.None;
        
        // PvP11 numbers drop to 0, the victory message to an empty string, and the tier to 1.
        m_PvP11_CurScore = 0;
        m_PvP11_AcumWinCount = 0;
        m_PvP11_AcumPlayCount = 0;
        m_PvP11_MaxConVictory = 0;
        m_PvP11_CurConVictory = 0;
        m_PvP11_MyRank = 0;
        m_PvP11_MaxUser = 0;
        m_PvP11_CurBattlePoint = 0;
        m_PvP11_PlayCount = 0;
        m_PvP11_RemainPlayCountSec = 0;
        m_PvP11_VictoryMsg = string.Empty;
        // The tier id is reset to 1, not 0, matching Init.
        m_PvP11_Tier = 1;
        m_PvP11_WinStreak = 0;
        m_PvP11_LoseStreak = 0;
        m_PvP11_TierChangeFlag = EnumDefine.TierChangeFlagState.Rank_Keep;
        m_PvP11_RemainTimeForPVPOpen = 0f;

        // PvP33 counts and timer drop to 0. The tier, streaks and change flag are not written.
        m_PvP33_WeekHonorPoint = 0;
        m_PvP33_AcumWinCount = 0;
        m_PvP33_AcumPlayCount = 0;
        m_PvP33_MyRank = 0;
        m_PvP33_MaxUser = 0;
        m_PvP33_CurHonorPoint = 0;
        m_PvP33_PlayCount = 0;
        m_PvP33_RemainPlayCountSec = 0;

        // The daily, raid and advent clear stage ids all go back to 0, as in Init.
        for (int i = 0; i < (int)EnumDefine.DailyChapterT.Max; i++)
            m_iClearDailyStageID[i] = 0;

        for (int i = 0; i < (int)EnumDefine.RaidChapterT.Max; i++)
            m_iClearRaidStageID[i] = 0;

        for (int i = 0; i < m_iClearAdventStageID.Length; i++)
            m_iClearAdventStageID[i] = 0;

        // The shop buff slots are cleared here directly, but the member buff lists cleared by
        // ResetMiniShopBuffInfo are not.
        m_MiniShopRandomBuffID = 0;
        m_MiniShopRandomBuffAccountID = 0;
        m_MiniShopBuffID[0] = 0;
        m_MiniShopBuffID[1] = 0;
        m_MiniShopBuffID[2] = 0;
        m_MiniShopBuffID[3] = 0;

        m_MonthlyRuby_RemainDay = 0;
        m_MonthlyRubyEX_RemainDay = 0;

        for (int i = 0; i < m_bFirstContentsLogin.Length; ++i)
        {
            m_bFirstContentsLogin[i] = false;
        }

        m_bFirstPartyPlay = false;
        m_AcumPayment = 0;
        m_bFirstUseRuby = false;
        m_FirstPayList.Clear();
        m_PackageBuyContList.Clear();

        // Every step-up gacha type starts again at 1, as in Init.
        for (int i = 0; i < m_StepUpGachaBuyCount.Length; ++i)
            m_StepUpGachaBuyCount[i] = 1;

        m_WriteReview = 0;
        m_TutorialReward = 1;
        m_SKPromotion = 0;

        // Advent, time and season events are emptied here, and buff potions at the end. The daily
        // event list is not reset.
        ResetAdventEventList();
        ResetTotalTimeEventList();               
        ResetTimeEventList();
        ResetSeasonEventList();

        for (int i = 0; i < (int)EnumDefine.JobT.Max; ++i)
        {
            // GetHeroInfo returns null for a job with no hero, and the next line would then throw.
            // Init must have created every job before this loop.
            HeroInfo heroInfo = GetHeroInfo((EnumDefine.JobT)i);
            // Each hero is disabled, so GetMaxTorchNum and the level queries see no heroes until
            // something enables them again.
            heroInfo.m_bEnable = false;
            heroInfo.m_Lv = 1;
            heroInfo.m_Exp = 0;
            heroInfo.m_PvpLv = 1;
            heroInfo.m_PvpExp = 0;
            heroInfo.m_SubPartsSize = 0;

            // Every equipment, costume and pet slot goes back to uid 0, meaning empty.
            for (int j = 0; j < (int)EnumDefine.ChEquipT.Max; ++j)
            {
                heroInfo.m_Equip[j] = 0;
            }

            for (int j = 0; j < (int)EnumDefine.ChCostumeEquipT.Max; ++j)
            {
                heroInfo.m_CostumeEquip[j] = 0;
            }

            for (int j = 0; j < GeneralDefine.m_PetEquipCountMax; ++j)
            {
                heroInfo.m_PetEquip[j] = 0;
            }


            // Skill entries are kept and set to level 0, so the skill list keeps the same ids.
            for (int j = 0; j < heroInfo.m_SkillInfoList.Count; j++)
            {
                heroInfo.m_SkillInfoList[j].m_Lv = 0;
            }

            for (int j = 0; j < heroInfo.m_SkillSlotInfo.Length; ++j)
            {
                // Slots get id 0 and level 0 rather than the -1 used by the SkillInfo constructor.
                heroInfo.m_SkillSlotInfo[j].m_Id = 0;
                heroInfo.m_SkillSlotInfo[j].m_Lv = 0;
            }

            // The hero's clear stage drops to 0, while its stage list keeps its entries.
            heroInfo.m_ClearStageID = 0;
            for (int j = 0; j < heroInfo.m_StageClearInfoList.Count; j++)
            {
                // Stage entries keep their ids; only flags, ranks and times return to their
                // defaults.
                heroInfo.m_StageClearInfoList[j].ResetClearInfo();
            }

            // This resets the shared training list once per hero pass. The repeats have no further
            // effect.
            for (int j = 0; j < m_TrainingStageClearInfoList.Count; j++)
            {
                m_TrainingStageClearInfoList[j].ResetClearInfo();
            }
        }

        // All five item lists are emptied, so every equipped uid now points at nothing until items
        // are added again.
        m_InstanceItemList.Clear();
        m_RuneItemList.Clear();
        m_PartsItemList.Clear();
        m_CostumeItemList.Clear();
        m_PetItemList.Clear();

        // Missions keep their ids and types and restart at level 1 with no progress.
        for(int i =0; i < m_MissionInfoList.Count;++i)
        {
            m_MissionInfoList[i].missionLv = 1;
            m_MissionInfoList[i].curCount = 0;
            m_MissionInfoList[i].bComplete = false;
            m_MissionInfoList[i].bGetReward = false;
        }

        // Entries are set to null before Clear, the same pattern used by the other reset helpers.
        for (int i = 0; i < m_PlatformFriendInfoList.Count; ++i)
        {
            m_PlatformFriendInfoList[i] = null;
        }
        m_PlatformFriendInfoList.Clear();

        for (int i = 0; i < m_PlatformInviteInfoList.Count; ++i)
        {
            m_PlatformInviteInfoList[i] = null;
        }
        m_PlatformInviteInfoList.Clear();

        for (int i = 0; i < m_GameFriendInfoList.Count; ++i)
        {
            m_GameFriendInfoList[i] = null;
        }
        m_GameFriendInfoList.Clear();

        for (int i = 0; i < m_GameReadyAcceptInfoList.Count; ++i)
        {
            m_GameReadyAcceptInfoList[i] = null;
        }
        m_GameReadyAcceptInfoList.Clear();


        for (int i = 0; i < m_GameMakeFriendInfoList.Count; ++i)
        {
            m_GameMakeFriendInfoList[i] = null;
        }
        m_GameMakeFriendInfoList.Clear();

        // The mailbox list is fetched from MailBoxUI and cleared in place, so every holder of that
        // list sees it empty.
        List<MailBoxUI.MailUnitInfo> mailList = MailBoxUI.GetMailList();
        for(int i=0; i<mailList.Count; ++i)
        {
            mailList[i] = null;
        }
        mailList.Clear();

        // Rank and static data held by other UI classes and managers are reset in the same pass.
        InfinityTowerUI.ResetRankInfo();
        PvpPrivateUI.ResetRankInfo();
        PosAdventUI.ResetRankInfo();
        GuildManager.Reset();
        ChallengeModeManager.ResetInfo();
        UIHelper.ResetShowWaitWndCount();
        SelectStageExUI.ResetStaticData();

        // These match the tail of Init, so both paths leave the same flags.
        m_RouletteCount = 0;
        m_TodayDaily = -1;
        m_bPartyJoinAuto = false;
        m_bChangeDay = false;
        m_bOpenGuildPvpEvent = false;
        m_CurGVGStep = EnumDefine.GVGStep.None;
        m_CurGVGStepRemainTime = 0f;

        // The stage goes back to the local-mode id, encoded the same way as in Init.
        m_StageIDEnc = AhHelper.XEncInt(GeneralDefine.m_LocalModeStateId);
        m_GameModeT = EnumDefine.GameModeT.None;
        m_bSelectSellMode = false;
        m_GameRoomT = EnumDefine.GameRoomT.None;
        m_StageClearT = EnumDefine.StageClearT.None;
        // The chat lists are cleared in place, which also empties any list a caller handed in
        // through the setters.
        m_GroupChatList.Clear();
        m_GroupChatInviteList.Clear();
        m_SelectSellItemList.Clear();
        m_UserAllReady = false;
        m_bReserveDeport = false;
        m_STPurchaseInfo.Clear();

        // Buff potions are cleared last.
        ResetBuffPotionList(); 
    }

    #region DungeonClear
    public static void ResetClearInfoList()
    {
        // Clears both the advent record list and the mixed dungeon record list.
        m_ClearAdventInfoQuestList.Clear();
        m_AllHeroDungeonClearInfoList.Clear();
    }

    /// <summary>
    /// Appends a clear record for the job, mode and dungeon id. Duplicates are allowed, and the
    /// queries below tolerate them.
    /// </summary>
    public static void SetDungeonClearInfo(EnumDefine.JobT jobT, EnumDefine.GameModeT modeT, int id)
    {
        HeroInfo heroinfo = GetHeroInfo(jobT);
        // The record stores only the job, mode and id. Queries resolve chapter and difficulty
        // later from the data tables.
        DungeonClearInfo newInfo = new DungeonClearInfo();
        newInfo.m_dungeonID = id;
        newInfo.m_durngeonT = modeT;
        newInfo.m_jobT = jobT;
        m_AllHeroDungeonClearInfoList.Add(newInfo);
    }

    /// <summary>
    /// True when no clear is recorded for this chapter and mode. With JobT.None every job counts;
    /// otherwise only that job. Modes other than ADVENT, DAILY and RAID always give true.
    /// </summary>
    public static bool IsEmptyClearInfo(int chapter,EnumDefine.GameModeT modeT,EnumDefine.JobT jobT=EnumDefine.JobT.None)
    {
        // Counts matching records. Any count above 0 makes the result false.
        int nCount = 0;
        if (modeT == EnumDefine.GameModeT.ADVENT)
        {            
            foreach(DungeonClearInfo temp in m_AllHeroDungeonClearInfoList) {
                if(temp.m_durngeonT == modeT) {
                    // Each recorded id must exist in the matching data table, because the result
                    // is dereferenced without a null check.
                    AdventData adventdata = FileManager.findAdventDataFromId(temp.m_dungeonID);
                    if(adventdata.Chapter == chapter) {
                        // For example, one ADVENT record in chapter 2 made by job AC gives false
                        // for chapter 2 with JobT.None or AC, and true for any other job.
                        if(jobT == EnumDefine.JobT.None)
                            nCount++;
                        else {
                            if(jobT == temp.m_jobT)
                                nCount++;
                        }
                    }
                }
            }
        }
        else if (modeT == EnumDefine.GameModeT.DAILY)
        {
            foreach(DungeonClearInfo temp in m_AllHeroDungeonClearInfoList) {
                if(temp.m_durngeonT == modeT) {
                    // The same filter runs against the daily dungeon table, whose rows must exist
                    // for every recorded id.
                    DailyDungeonData dailydungeondata = FileManager.findDailyDungeonDataFromId(temp.m_dungeonID);
                    if(dailydungeondata.Chapter == chapter) {
                        if(jobT == EnumDefine.JobT.None)
                            nCount++;
                        else {
                            if(jobT == temp.m_jobT)
                                nCount++;
                        }
                    }
                }
            }
        }
        else if (modeT == EnumDefine.GameModeT.RAID)
        {
            foreach(DungeonClearInfo temp in m_AllHeroDungeonClearInfoList) {
                if(temp.m_durngeonT == modeT) {
                    // The same filter runs against the raid table.
                    RaidData raiddata = FileManager.findRaidDataFromId(temp.m_dungeonID);
                    if(raiddata.Chapter == chapter) {
                        if(jobT == EnumDefine.JobT.None)
                            nCount++;
                        else {
                            if(jobT == temp.m_jobT)
                                nCount++;
                        }
                    }
                }
            }
        }

        return (nCount == 0);
    }

    /// <summary>
    /// Returns the data id of the hardest cleared difficulty in the chapter. It starts from the
    /// difficulty-0 row, so with no clears it returns that row's id rather than -1.
    /// </summary>
    public static int GetLastDifficultyInfo(int chapter,EnumDefine.GameModeT modeT,EnumDefine.JobT jobT=EnumDefine.JobT.None) {
        if (modeT == EnumDefine.GameModeT.ADVENT)
        {
            // The chapter's difficulty-0 row is both the starting candidate and the fallback, so
            // it must exist.
            AdventData oridata = FileManager.findAdventData(0, chapter);
            foreach(DungeonClearInfo temp in m_AllHeroDungeonClearInfoList) {
                if(temp.m_durngeonT == EnumDefine.GameModeT.ADVENT) {
                    AdventData comparedata = FileManager.findAdventDataFromId(temp.m_dungeonID);
                    if(comparedata.Chapter == chapter) {
                        // A strict > means a clear at difficulty 0 never replaces the starting
                        // row. Both give the same id.
                        if(comparedata.Diff > oridata.Diff) {
                            if(jobT == EnumDefine.JobT.None)
                                oridata = comparedata;
                            else {
                                if(jobT == temp.m_jobT)
                                    oridata = comparedata;
                            }
                        }
                    }
                }
            }
            // For example, records at difficulties 1 and 3 in the chapter return the id of the
            // difficulty-3 row in either order. A record by another job is skipped when jobT is
            // given.
            return oridata.ID;
        }
        else if (modeT == EnumDefine.GameModeT.RAID)
        {
            // Same search over raid rows, starting from the chapter's difficulty-0 raid row.
            RaidData oridata = FileManager.findRaidData(0, chapter);
            foreach(DungeonClearInfo temp in m_AllHeroDungeonClearInfoList) {
                if(temp.m_durngeonT == EnumDefine.GameModeT.RAID) {
                    RaidData comparedata = FileManager.findRaidDataFromId(temp.m_dungeonID);
                    if(comparedata.Chapter == chapter) {
                        if(comparedata.Diff > oridata.Diff) {
                            if(jobT == EnumDefine.JobT.None)
                                oridata = comparedata;
                            else {
                                if(jobT == temp.m_jobT)
                                    oridata = comparedata;
                            }
                        }
                    }
                }
            }
            return oridata.ID;
        }
        else if (modeT == EnumDefine.GameModeT.DAILY)
        {
            // Same search over daily rows.
            DailyDungeonData oridata = FileManager.findDailyDungeonData(0, chapter);
            foreach(DungeonClearInfo temp in m_AllHeroDungeonClearInfoList) {
                if(temp.m_durngeonT == EnumDefine.GameModeT.DAILY) {
                    DailyDungeonData comparedata = FileManager.findDailyDungeonDataFromId(temp.m_dungeonID);
                    if(comparedata.Chapter == chapter) {
                        if(comparedata.Diff > oridata.Diff) {
                            if(jobT == EnumDefine.JobT.None)
                                oridata = comparedata;
                            else {
                                if(jobT == temp.m_jobT)
                                    oridata = comparedata;
                            }
                        }
                    }
                }
            }
            return oridata.ID;
        }
        // Any other mode gives -1 without reading the list.
        return -1;
    }

    /// <summary>
    /// Returns the hardest cleared difficulty number, or -1 when nothing in the chapter was
    /// cleared. It uses &gt;= so that a difficulty-0 clear also counts as cleared.
    /// </summary>
    public static int GetLastDifficulty(int chapter, EnumDefine.GameModeT modeT, EnumDefine.JobT jobT = EnumDefine.JobT.None)
    {
        if (modeT == EnumDefine.GameModeT.ADVENT)
        {
            bool bNotClear = true;
            // The difficulty-0 row seeds the comparison. bNotClear alone decides whether a clear
            // was found.
            AdventData temp = FileManager.findAdventData(0, chapter);
            foreach(DungeonClearInfo info in m_AllHeroDungeonClearInfoList) {
                if(info.m_durngeonT == EnumDefine.GameModeT.ADVENT) {
                    AdventData comparedata = FileManager.findAdventDataFromId(info.m_dungeonID);
                    if(comparedata.Chapter == chapter) {
                        if(comparedata.Diff >= temp.Diff) {
                            if(jobT == EnumDefine.JobT.None) {
                                bNotClear = false;
                                temp = comparedata;
                            } else {
                                if(jobT == info.m_jobT) {
                                    bNotClear = false;
                                    temp = comparedata;
                                }
                            }
                        }
                    }
                }
            }
            // For example, clears at difficulties 0 and 2 return 2. With no matching clear the
            // result is -1, not 0.
            return (bNotClear == true)? -1 : temp.Diff;
        }
        else if (modeT == EnumDefine.GameModeT.RAID)
        {
            bool bNotClear = true;
            // Same search over raid rows with the inclusive comparison.
            RaidData temp = FileManager.findRaidData(0, chapter);
            foreach(DungeonClearInfo info in m_AllHeroDungeonClearInfoList) {
                if(info.m_durngeonT ==EnumDefine.GameModeT.RAID) {
                    RaidData comparedata = FileManager.findRaidDataFromId(info.m_dungeonID);
                    if(comparedata.Chapter == chapter) {
                        if(comparedata.Diff >= temp.Diff) {
                            if(jobT == EnumDefine.JobT.None) {
                                bNotClear = false;
                                temp = comparedata;
                            } else {
                                if(jobT == info.m_jobT) {
                                    bNotClear = false;
                                    temp = comparedata;
                                }
                            }
                        }
                    }
                }
            }
            return (bNotClear == true)? -1 : temp.Diff;
        }
        else if (modeT == EnumDefine.GameModeT.DAILY)
        {
            bool bNotClear = true;
            // Same search over daily rows.
            DailyDungeonData temp = FileManager.findDailyDungeonData(0, chapter);
            foreach(DungeonClearInfo info in m_AllHeroDungeonClearInfoList) {
                if(info.m_durngeonT == EnumDefine.GameModeT.DAILY) {
                    DailyDungeonData comparedata = FileManager.findDailyDungeonDataFromId(info.m_dungeonID);
                    if(comparedata.Chapter == chapter) {
                        if(comparedata.Diff >= temp.Diff) {
                            if(jobT == EnumDefine.JobT.None) {
                                bNotClear = false;
                                temp = comparedata;
                            } else {
                                if(jobT == info.m_jobT) {
                                    bNotClear = false;
                                    temp = comparedata;
                                }
                            }
                        }
                    }
                }
            }
            return (bNotClear == true)? -1 : temp.Diff;
        }
        // Any other mode gives -1.
        return -1;
    }
    #endregion

    /// <summary>
    /// Sets the level and exp of an existing hero. An unknown job is silently ignored.
    /// </summary>
    public static void RegistHeroInfo(EnumDefine.JobT jobT, int level, ulong exp)
    {
        // Uses Find directly rather than GetHeroInfo, so a missing job is not logged.
        HeroInfo heroInfo = m_HeroInfoList.Find(x => x.m_JobT == jobT);
        if (heroInfo == null)
            return;
        heroInfo.m_Lv = level;
        heroInfo.m_Exp = exp;
    }

    /// <summary>
    /// Logs the error and returns null for a job with no hero. Several callers below do not check
    /// for null.
    /// </summary>
    public static HeroInfo GetHeroInfo(EnumDefine.JobT jobT)
    {
        // Find returns the first hero with the job. Init creates exactly one per job value.
        HeroInfo heroInfo = m_HeroInfoList.Find(x => x.m_JobT == jobT);
        if (heroInfo == null)
            SDebug.Log("Error jobT : " + jobT);
        return heroInfo;
    }

    //여기 직업별로 달라짐. SkillJob의 Lv
    public static List<SkillInfo> GetHeroSkillInfoList(EnumDefine.JobT jobT)
    {
        // The result is null-checked, so an unknown job returns null after GetHeroInfo logs it.
        HeroInfo heroInfo = GetHeroInfo(jobT);
        if (heroInfo == null)
            return null;

        return heroInfo.m_SkillInfoList;
    }

    public static SkillInfo GetHeroSkillInfo(EnumDefine.JobT jobT, int skillID)
    {
        HeroInfo heroInfo = GetHeroInfo(jobT);
        if (heroInfo == null)
            return null;

        return heroInfo.GetSkillInfo(skillID);
    }

    /// <summary>
    /// Appends without checking for an existing entry with the same id. GetSkillInfo returns the
    /// first match.
    /// </summary>
    public static SkillInfo AddHeroSkillInfo(EnumDefine.JobT jobT, int skillID, int skillLv)
    {
        HeroInfo heroInfo = GetHeroInfo(jobT);
        if (heroInfo == null)
            return null;

        // The new entry is both appended to the hero and returned, so a change through the
        // returned object shows in the list.
        SkillInfo newSkillInfo = new SkillInfo();

        newSkillInfo.m_Id = skillID;
        newSkillInfo.m_Lv = skillLv;

        heroInfo.m_SkillInfoList.Add(newSkillInfo);

        return newSkillInfo;
    }

    public static void UpdateHeroSkillLevel(EnumDefine.JobT jobT, int skillID, int skillLv)
    {
        // Only the list entry changes. A slot holding the same skill keeps its own level until
        // SetSkillSlotInfo writes it.
        SkillInfo skillInfo = GetHeroSkillInfo(jobT, skillID);
        if (skillInfo == null)
        {
            SDebug.Log("Not Found SkillInfo JobT : " + jobT.ToString() + ", SkillLv : " + skillLv.ToString());
            return;
        }
        // The level is written as given, with no range check.
        skillInfo.m_Lv = skillLv;
    }



    // 물약티 갯수와, 충전중인 게이지를 계산한다.
    public static void UpdateRemainPlayKeySecNew(float deltaTime)
    {

        // At or above the cap, the countdown is held at its full period and the elapsed time is
        // not saved toward later keys.
        if (PlayerDataManager.GetPlayKey() >= PlayerDataManager.GetMaxTorchNum())
        {
            m_RemainPlayKeySec = m_PlayKeySecMax;           // 꽉찬상태지만, 충전시간을 초기화 해준다.
            return;
        }

        // Carries overflow time into later keys. For example, with 300 s per key, 10 s remaining
        // and delta 625, the player gains keys at 10, 310 and 610 s, leaving 285 s. Reaching the
        // cap stops the loop early.
        while (deltaTime > 0)
        {
            m_RemainPlayKeySec -= deltaTime;
            if (m_RemainPlayKeySec < 0)
            {
                // The part of deltaTime beyond this countdown is carried into the next cycle.
                deltaTime = m_RemainPlayKeySec * -1.0f;
                m_RemainPlayKeySec = 0;
            }
            else
            {
                // The whole delta fitted into the current countdown, so this is the last pass.
                deltaTime = 0.0f;
            }

            if (m_RemainPlayKeySec <= 0)
            {
                // The countdown restarts at the full period before the cap is checked, so it reads
                // full when the loop exits at the cap.
                m_RemainPlayKeySec = m_PlayKeySecMax;
                // When this refill reaches the cap, the loop returns on a later zero and drops any
                // remaining delta. For example, one key below the cap with a delta covering two
                // periods adds one key and drops the rest.
                if (PlayerDataManager.GetPlayKey() < PlayerDataManager.GetMaxTorchNum())
                {
                    PlayerDataManager.SetPlayKey(PlayerDataManager.GetPlayKey() + 1);
                }
                else if (PlayerDataManager.GetPlayKey() >= PlayerDataManager.GetMaxTorchNum())
                {
                    return;
                }
            }
        }
    }
    // 뿔개수, 충전중인 게이지를 계산한다.
    public static void UpdateRemainHornSecNew(float deltaTime)
    {
        // The same carry-over loop as the play key refill, with m_HornSecMax as the period and
        // GetMaxHornNum as the cap.
        if (PlayerDataManager.GetHorn() >= GetMaxHornNum())
        {
            m_RemainHornSec = m_HornSecMax;     // 꽉찬상태지만, 충전시간을 초기화 해준다.
            return;
        }
        // For example, with a 600 s period, 100 s left, delta 1300 and room under the cap, horns
        // are added at 100, 700 and 1300 s and the countdown ends at 600. Landing exactly on 0
        // counts as a refill.
        while (deltaTime > 0)
        {
            m_RemainHornSec -= deltaTime;
            if (m_RemainHornSec < 0)
            {
                deltaTime = m_RemainHornSec * -1.0f;
                m_RemainHornSec = 0;
            }
            else
            {
                deltaTime = 0.0f;
            }

            if (m_RemainHornSec <= 0)
            {
                m_RemainHornSec = m_HornSecMax;
                if (GetHorn() < GetMaxHornNum())
                {
                    SetHorn(GetHorn() + 1);
                }
                else if (GetHorn() >= GetMaxHornNum())
                {
                    return;
                }
            }
        }
    }

    /////////////////////////////////////
    // Pvp11 
    /////////////////////////////////////
    public static void UpdatePvP11RemainPlayCountSec(float deltaTime)
    {
        // Before Init both the cap and the period are 0, so a play count of 0 already counts as
        // full and the countdown is set to 0.
        if (m_PvP11_PlayCount >= m_PvP11_MaxPlayCount)
        {
            m_PvP11_RemainPlayCountSec = m_PvP11_RemainPlayCountSecMax;
            return;
        }

        while (deltaTime > 0)
        {
            m_PvP11_RemainPlayCountSec -= deltaTime;
            if (m_PvP11_RemainPlayCountSec < 0)
            {
                deltaTime = m_PvP11_RemainPlayCountSec * -1.0f;
                m_PvP11_RemainPlayCountSec = 0;
            }
            else
            {
                deltaTime = 0.0f;
            }

            if (m_PvP11_RemainPlayCountSec <= 0)
            {
                m_PvP11_RemainPlayCountSec = m_PvP11_RemainPlayCountSecMax;

                if (m_PvP11_PlayCount < m_PvP11_MaxPlayCount)
                {
                    m_PvP11_PlayCount++;
                }
                else if (m_PvP11_PlayCount >= m_PvP11_MaxPlayCount)
                {
                    return;
                }
            }
        }
    }

    /////////////////////////////////////
    // Pvp33 
    /////////////////////////////////////
    public static void UpdatePvP33RemainPlayCountSec(float deltaTime)
    {
        // The same refill shape on the PvP33 fields, bounded by the PVP33_AI values read in Init.
        if (m_PvP33_PlayCount >= m_PvP33_MaxPlayCount)
        {
            m_PvP33_RemainPlayCountSec = m_PvP33_RemainPlayCountSecMax;
            return;
        }

        while (deltaTime > 0)
        {
            m_PvP33_RemainPlayCountSec -= deltaTime;
            if (m_PvP33_RemainPlayCountSec < 0)
            {
                deltaTime = m_PvP33_RemainPlayCountSec * -1.0f;
                m_PvP33_RemainPlayCountSec = 0;
            }
            else
            {
                deltaTime = 0.0f;
            }

            if (m_PvP33_RemainPlayCountSec <= 0)
            {
                m_PvP33_RemainPlayCountSec = m_PvP33_RemainPlayCountSecMax;

                if (m_PvP33_PlayCount < m_PvP33_MaxPlayCount)
                {
                    m_PvP33_PlayCount++;
                }
                else if (m_PvP33_PlayCount >= m_PvP33_MaxPlayCount)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Files the item into the list for its group. An item whose group matches none of the five
    /// lists is dropped without notice.
    /// </summary>
    public static void AddItem(_BaseItem addItem)
    {
        // The group comes from the item's type through CommonHelper. The item is appended without
        // checking for an existing uid.
        EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupT(addItem.GetItemType());

        // The checks run as an if-else chain, so an item lands in at most one list.
        if (itemGroupT == EnumDefine.ItemGroupT.Instance)
        {
            m_InstanceItemList.Add(addItem);
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Rune)
        {
            m_RuneItemList.Add(addItem);
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Parts)
        {
            m_PartsItemList.Add(addItem);
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Costume)
        {
            m_CostumeItemList.Add(addItem);
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Pet)
        {
            m_PetItemList.Add(addItem);
        }
    }

    /// <summary>
    /// Looks up the uid in the hero's slot among parts items. JobT.None means the active job, which
    /// is Min during the tutorial. An empty slot (uid 0) returns null unless some item has uid 0.
    /// </summary>
    public static _BaseItem GetEquipItem(EnumDefine.ChEquipT equipT, EnumDefine.JobT jobT = EnumDefine.JobT.None)
    {
        if (jobT == EnumDefine.JobT.None)
            jobT = PlayerDataManager.GetActiveJobT();

        HeroInfo heroInfo = m_HeroInfoList.Find(x => x.m_JobT == jobT);
        if (heroInfo != null)
        {
            // equipT indexes m_Equip directly, so its value must be below ChEquipT.Max.
            int itemUID = heroInfo.m_Equip[(int)equipT];
            // Only parts items are searched. A uid that exists only in another group's list is not
            // found.
            _BaseItem item = m_PartsItemList.Find(x => x.GetUid() == itemUID);
            if (item != null)
                return item;
        }
        else
        {
            SDebug.Log("Error");
        }
        return null;
    }

    /// <summary>
    /// Returns the live list, not a copy. Returns null for any other group.
    /// </summary>
    public static List<_BaseItem> GetItemList(EnumDefine.ItemGroupT itemGroupT)
    {
        // Each group maps to exactly one list.
        if (itemGroupT == EnumDefine.ItemGroupT.Instance)
        {
            return m_InstanceItemList;
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Rune)
        {
            return m_RuneItemList;
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Parts)
        {
            return m_PartsItemList;
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Costume)
        {
            return m_CostumeItemList;
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Pet)
        {
            return m_PetItemList;
        }
        return null;
    }

    /// <summary>
    /// Searches only the list of the given group. debugLog=false suppresses the miss log for
    /// expected lookups.
    /// </summary>
    public static _BaseItem GetItem(EnumDefine.ItemGroupT itemGroupT, int itemUID, bool debugLog = true)
    {
        // For example, GetItem(Parts, 13) searches only the parts list. The same uid in the rune
        // list gives null and a log line.
        _BaseItem item = null;

        if (itemGroupT == EnumDefine.ItemGroupT.Instance)
        {
            item = m_InstanceItemList.Find(x => x.GetUid() == itemUID);
            if (item == null && debugLog)
                SDebug.Log("Not Found Item Uid : " + itemUID.ToString());
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Rune)
        {
            item = m_RuneItemList.Find(x => x.GetUid() == itemUID);
            if (item == null && debugLog)
                SDebug.Log("Not Found Item Uid : " + itemUID.ToString());
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Parts)
        {
            item = m_PartsItemList.Find(x => x.GetUid() == itemUID);
            if (item == null && debugLog)
                SDebug.Log("Not Found Item Uid : " + itemUID.ToString());
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Costume)
        {
            item = m_CostumeItemList.Find(x => x.GetUid() == itemUID);
            if (item == null && debugLog)
                SDebug.Log("Not Found Item Uid : " + itemUID.ToString());
        }
        else if (itemGroupT == EnumDefine.ItemGroupT.Pet)
        {
            item = m_PetItemList.Find(x => x.GetUid() == itemUID);
            if (item == null && debugLog)
                SDebug.Log("Not Found Item Uid : " + itemUID.ToString());
        }
        return item;
    }

    /// <summary>
    /// Sums the stack counts of every item with this table id. If the id maps to no known group,
    /// the list is null and the loop throws.
    /// </summary>
    public static int GetItemNum(int itemID)
    {
        // The group comes from the table id here, while AddItem uses the item's type.
        EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupTbyItemID(itemID);
        List<_BaseItem> equipedItemList = GetItemList(itemGroupT);
        int num = 0;
        for (int i = 0; i < equipedItemList.Count; ++i)
        {
            if (equipedItemList[i].GetId() == itemID)
            {
                // Stack counts are summed across entries, so two stacks of 5 and 3 give 8.
                num += equipedItemList[i].GetStackCount();
            }
        }
        return num;
    }

    /// <summary>
    /// equipT is a ChEquipT used to index the costume slot array, so its value must be below
    /// ChCostumeEquipT.Max.
    /// </summary>
    public static _BaseItem GetCostumeEquipItem(EnumDefine.ChEquipT equipT, EnumDefine.JobT jobT = EnumDefine.JobT.None)
    {
        if (jobT == EnumDefine.JobT.None)
            jobT = PlayerDataManager.GetActiveJobT();

        HeroInfo heroInfo = m_HeroInfoList.Find(x => x.m_JobT == jobT);
        if (heroInfo != null)
        {
            // An equipT value at or above ChCostumeEquipT.Max throws IndexOutOfRangeException.
            int itemUID = heroInfo.m_CostumeEquip[(int)equipT];
            _BaseItem item = m_CostumeItemList.Find(x => x.GetUid() == itemUID);
            if (item != null)
                return item;
        }
        else
        {
            SDebug.Log("Error");
        }
        return null;
    }

    /// <summary>
    /// Returns null with a log when the slot is outside 0..m_PetEquipCountMax-1.
    /// </summary>
    public static _BaseItem GetPetEquipItem(int slot, EnumDefine.JobT jobT = EnumDefine.JobT.None)
    {
        // The slot is checked before the job lookup, so a bad slot returns before anything else is
        // done.
        if (slot < 0 || slot >= GeneralDefine.m_PetEquipCountMax)
        {
            SDebug.Log("Error In GetPetEquipItem, slot : " + slot + ", jobT : " + jobT);
            return null;
        }

        if (jobT == EnumDefine.JobT.None)
            jobT = PlayerDataManager.GetActiveJobT();

        HeroInfo heroInfo = m_HeroInfoList.Find(x => x.m_JobT == jobT);
        if (heroInfo != null)
        {
            // Only pet items are searched for the uid.
            int itemUID = heroInfo.m_PetEquip[slot];
            _BaseItem item = m_PetItemList.Find(x => x.GetUid() == itemUID);
            if (item != null)
                return item;
        }
        else
        {
            SDebug.Log("Error");
        }
        return null;
    }

    /// <summary>
    /// Slot range is checked, but the hero lookup result is used without a null check.
    /// </summary>
    public static SkillInfo GetSkillSlotInfo(EnumDefine.JobT jobT, int slotNum)
    {
        if (slotNum < 0 || slotNum >= GeneralDefine.m_SkillSlotMax)
        {
            SDebug.Log("SlotNum Error : " + slotNum.ToString());
            return null;
        }
        HeroInfo heroInfo = GetHeroInfo(jobT);
        // Returns the slot object itself, so changes made by the caller change the hero's slot.
        return heroInfo.m_SkillSlotInfo[slotNum];
    }

    public static void SetSkillSlotInfo(EnumDefine.JobT jobT, int slotNum, int skillID, int skillLv)
    {
        if (slotNum < 0 || slotNum >= GeneralDefine.m_SkillSlotMax)
        {
            SDebug.Log("SlotNum Error : " + slotNum.ToString());
            return;
        }
        HeroInfo heroInfo = GetHeroInfo(jobT);
        // Writes into the existing slot object instead of replacing it, so holders of that object
        // see the new values.
        heroInfo.m_SkillSlotInfo[slotNum].m_Id = skillID;
        heroInfo.m_SkillSlotInfo[slotNum].m_Lv = skillLv;
    }

    public static StageClearInfo GetStageClearInfo(EnumDefine.JobT jobT, int stageID)
    {
        HeroInfo heroInfo = GetHeroInfo(jobT);
        if (heroInfo == null)
            return null;

        // First entry with the stage id. A missing id logs and returns null.
        StageClearInfo stageClearInfo = heroInfo.m_StageClearInfoList.Find(x => x.m_ID == stageID);
        if (stageClearInfo == null)
        {
            SDebug.Log("Not Found StageClearInfo, id : " + stageID.ToString());
            return null;
        }
        return stageClearInfo;
    }

    public static StageClearInfo GetStageClearInfo(EnumDefine.JobT jobT, EnumDefine.StageDifT diff, int chapter, int stage)
    {
        // Resolves the stage id from difficulty, chapter and stage number, then delegates to the
        // id overload.
        StageData stageData = FileManager.findStageData(diff, chapter, stage);
        if (stageData == null)
            return null;

        int stageID = stageData.ID;

        return GetStageClearInfo(jobT, stageID);
    }

    //울트라하드코딩.
    public static TrainingStageClearInfo GetTrainingTowerStageClearInfo(int stageID)
    {
        // There is one shared list and no job parameter, so every hero sees the same training
        // progress.
        TrainingStageClearInfo TrainingStageClearInfo = m_TrainingStageClearInfoList.Find(x => x.m_ID == stageID);
        if (TrainingStageClearInfo == null)
        {
            SDebug.Log("Not Found StageClearInfo, id : " + stageID.ToString());
            return null;
        }
        return TrainingStageClearInfo;
    }

    //울트라하드코딩.
    public static bool SetTrainingStageClear(EnumDefine.JobT jobT, int clearID, EnumDefine.StageClearT clearT, EnumDefine.StageRankT rank, float clearTime)
    {
        // The jobT and clearT parameters are not used here. The training list is shared by all
        // heroes.
        TrainingStageClearInfo trainingstageClearInfo = m_TrainingStageClearInfoList.Find(x => x.m_ID == clearID);
        if (trainingstageClearInfo == null)
        {
            SDebug.Log("Not Found TrainingStageClearInfo, id : " + clearID.ToString());
            return false;
        }

        // Returns true only on the first clear. The rank only rises, and the time is stored when
        // none is set yet or when it is smaller than the stored value.
        bool bFirstClear = false;
        if (trainingstageClearInfo.m_bClear != true)
            bFirstClear = true;
        trainingstageClearInfo.m_bClear = true;

        // Ranks are compared by enum value, so clearing again at a lower rank keeps the stored
        // one.
        if ((int)rank > (int)trainingstageClearInfo.m_RankT)
            trainingstageClearInfo.m_RankT = rank;

        // For example, a stored time of 0 takes any new time, and a stored 42.5 is replaced by 40
        // but not by 45.
        if (trainingstageClearInfo.m_ClearTime <= 0f || clearTime < trainingstageClearInfo.m_ClearTime)
            trainingstageClearInfo.m_ClearTime = clearTime;

        return bFirstClear;
    }

    public static bool SetStageClear(EnumDefine.JobT jobT, int clearID, EnumDefine.StageClearT clearT, EnumDefine.StageRankT rank, float clearTime)
    {
        // jobT must have a hero, since the lookup result is dereferenced on the next line.
        HeroInfo heroInfo = GetHeroInfo(jobT);
        StageClearInfo stageClearInfo = heroInfo.m_StageClearInfoList.Find(x => x.m_ID == clearID);
        if (stageClearInfo == null)
        {
            SDebug.Log("Not Found StageClearInfo, id : " + clearID.ToString());
            return false;
        }

        // "First clear" means neither mode was cleared before, so clearing time attack after
        // normal does not count as first.
        bool bFirstClear = false;

        if (clearT == EnumDefine.StageClearT.NORMAL)
        {
            if (stageClearInfo.m_bNClear == false && stageClearInfo.m_bTClear == false)
                bFirstClear = true;

            stageClearInfo.m_bNClear = true;
            // Ranks are compared by enum value, so a higher StageRankT must mean a better rank.
            if ((int)rank > (int)stageClearInfo.m_NRankT)
                stageClearInfo.m_NRankT = rank;

            // For example, a stored 0 takes any new time, and a stored 42.5 is replaced by 40 but
            // kept against 45.
            if (stageClearInfo.m_NClearTime <= 0f || clearTime < stageClearInfo.m_NClearTime)
                stageClearInfo.m_NClearTime = clearTime;
        }
        else if (clearT == EnumDefine.StageClearT.TIMEATTACK)
        {
            if (stageClearInfo.m_bNClear == false && stageClearInfo.m_bTClear == false)
                bFirstClear = true;

            stageClearInfo.m_bTClear = true;
            if ((int)rank > (int)stageClearInfo.m_TRankT)
                stageClearInfo.m_TRankT = rank;

            // Time attack keeps its own best time under the same rule. A StageClearT other than
            // NORMAL or TIMEATTACK changes nothing and returns false.
            if (stageClearInfo.m_TClearTime <= 0f || clearTime < stageClearInfo.m_TClearTime)
                stageClearInfo.m_TClearTime = clearTime;
        }
        return bFirstClear;
    }

    public static void SetClearStageID(EnumDefine.JobT jobT, int stageId)
    {
        HeroInfo heroInfo = GetHeroInfo(jobT);
        // The result is dereferenced, so jobT must have a hero.
        heroInfo.m_ClearStageID = stageId;
    }

    public static int GetClearStageID(EnumDefine.JobT jobT)
    {
        HeroInfo heroInfo = GetHeroInfo(jobT);
        // Unlike the setter, an unknown job gives 0.
        if (heroInfo == null)
            return 0;

        int clearStageID = heroInfo.m_ClearStageID;
        return clearStageID;
    }

    public static void SetTrainingClearStageID(int stageId)
    {
        // Init reads this value to mark training entries cleared. Changing it later does not
        // update the list.
        m_ClearTrainingStageID = stageId;
    }

    public static int GetTrainingClearStageID()
    {
        return m_ClearTrainingStageID;
    }
    public static List<StageClearInfo> GetStageClearInfoList(EnumDefine.JobT jobT)
    {
        HeroInfo heroInfo = GetHeroInfo(jobT);
        // The live stage list is returned. jobT must have a hero, because the result is
        // dereferenced.
        return heroInfo.m_StageClearInfoList;
    }
    public static List<TrainingStageClearInfo> GetTrainingStageClrearList()
    {
        return m_TrainingStageClearInfoList;
    }

    /// <summary>
    /// Nulls each player's equipment references and then empties the list. References held by other
    /// code are not affected.
    /// </summary>
    public static void ClearGamePlayerInfo()
    {
        for (int i = 0; i < m_GamePlayerInfoList.Count; ++i)
        {
            // Only m_EquipInfo is nulled in each member before the member entry is dropped.
            for (int j=0; j<m_GamePlayerInfoList[i].m_EquipInfo.Length; ++j)
            {
                m_GamePlayerInfoList[i].m_EquipInfo[j] = null;
            }
            m_GamePlayerInfoList[i] = null;
        }
        m_GamePlayerInfoList.Clear();
    }

    /// <summary>
    /// Keeps only players on the local player's team. If the local account is absent, team 0 is
    /// kept.
    /// </summary>
    public static void ClearEnemyGamePlayerInfo()
    {
        int myTeamid = 0;
        for (int i = 0; i < m_GamePlayerInfoList.Count; ++i)
        {
            // The local player is the first member whose account matches GetAccountID().
            if (m_GamePlayerInfoList[i].m_AccountId == GetAccountID())
            {
                myTeamid = m_GamePlayerInfoList[i].m_TeamId;
                break;
            }
        }

        //ReverseLoop 
        for (int i = m_GamePlayerInfoList.Count - 1; i >= 0; --i )
        {
            if (m_GamePlayerInfoList[i].m_TeamId == myTeamid)
                continue;

            for (int j = 0; j < m_GamePlayerInfoList[i].m_EquipInfo.Length; ++j)
            {
                m_GamePlayerInfoList[i].m_EquipInfo[j] = null;
            }
            // For example, teams [1, 2, 1] with the local player on team 1 remove only the middle
            // member.
            m_GamePlayerInfoList.Remove(m_GamePlayerInfoList[i]);
        }
    }

    public static List<GamePlayerInfo> GetGamePlayerInfoList()
    {
        return m_GamePlayerInfoList;
    }
    public static void AddGamePlayerInfo(GamePlayerInfo Info)
    {
        // Appended without a duplicate check on the account id.
        m_GamePlayerInfoList.Add(Info);
    }

    public static int GetGamePlayerNum()
    {
        return m_GamePlayerInfoList.Count;
    }

    public static GamePlayerInfo GetGamePlayerInfo(int num)
    {
        // An index outside the list logs and returns null rather than throwing.
        if (num < 0 || num >= m_GamePlayerInfoList.Count)
        {
            SDebug.Log("Error GetGamePlayerInfo Num : " + num.ToString());
            return null;
        }
        return m_GamePlayerInfoList[num];
    }

    public static GamePlayerInfo GetGamePlayerInfoByAccountID(int accountID)
    {
        // First member with the account. Null when none matches.
        for (int i = 0; i < m_GamePlayerInfoList.Count; ++i)
        {
            if (m_GamePlayerInfoList[i].m_AccountId == accountID)
            {
                return m_GamePlayerInfoList[i];
            }
        }
        return null;
    }

    public static GamePlayerInfo GetGamePlayerInfoByNickName(string nick)
    {
        for (int i = 0; i < m_GamePlayerInfoList.Count; ++i)
        {
            // String == compares ordinally and case-sensitively, and the first match wins.
            if (m_GamePlayerInfoList[i].m_NickName == nick)
            {
                return m_GamePlayerInfoList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Removes the leaving player, then marks exactly the new host as host and clears the flag on
    /// everyone else. An unknown new host id leaves the room with no host flagged.
    /// </summary>
    public static void LeaveGamePlayerInfo(int accountID, int newHostAccountID)
    {
        for (int i = 0; i < m_GamePlayerInfoList.Count; ++i)
        {
            // Only the first member with the leaving account is removed, and break stops the loop
            // right after Remove.
            if (m_GamePlayerInfoList[i].m_AccountId == accountID)
            {
                m_GamePlayerInfoList.Remove(m_GamePlayerInfoList[i]);
                break;
            }
        }

        // Every member's flag is rewritten, so at most the new host keeps m_bHost true.
        for (int i = 0; i < m_GamePlayerInfoList.Count; ++i)
        {
            if (m_GamePlayerInfoList[i].m_AccountId == newHostAccountID)
            {
                m_GamePlayerInfoList[i].m_bHost = true;
            }
            else
            {
                m_GamePlayerInfoList[i].m_bHost = false;
            }
        }
    }

    public static List<MissionInfo> GetMissionList()
    {
        return m_MissionInfoList;
    }

    public static MissionInfo GetMissionInfo(int missionID)
    {
        // First track with the id. When none matches, the miss is logged and null is returned.
        MissionInfo missionInfo = m_MissionInfoList.Find(x => x.missionID == missionID);
        if (missionInfo == null)
            SDebug.Log("Error : Not Found In missionInfo : missionID : " + missionID);
        return missionInfo;
    }

    /// <summary>
    /// Marks the mission complete at its goal count and reports its id and level through the ref
    /// parameters. Finishing a daily or weekly mission also advances the matching "missions
    /// completed" category, unless the finished mission is itself that category, which stops the
    /// recursion.
    /// </summary>
    private static void MissionClear(MissionInfo missionInfo, ref int completeID, ref int completeLv)
    {
        if (missionInfo == null)
        {
            SDebug.Log("Error In MissionClear");
            return;
        }

        // A missing row leaves the mission untouched and the ref outputs unchanged.
        MissionBaseData baseData = FileManager.findMissionBaseDataFromId(missionInfo.missionID, missionInfo.missionLv);
        if (baseData == null)
            return;

        // The achievement call runs before the local flags change.
        GPGHelper.AchivementComplete(missionInfo.missionID, missionInfo.missionLv);
        missionInfo.bComplete = true;
        // curCount is set to the goal. For example, a HEROLEVEL mission with goal 30, reached with
        // addCount 35, stores 30.
        missionInfo.curCount = baseData.GoalCount;
        completeID = missionInfo.missionID;
        completeLv = missionInfo.missionLv;

        // mission complete check mission
        if (missionInfo.missionT == EnumDefine.MissionT.DAILY && 
            baseData.MissionCategoryT != EnumDefine.MissionCategoryT.DAILY_MISSION_COMPLETE)
        {
            // The nested MissionCheck runs a full pass and its own completion UI call before the
            // outer loop goes on.
            MissionCheck(EnumDefine.MissionCategoryT.DAILY_MISSION_COMPLETE, 1);
        }

        if (missionInfo.missionT == EnumDefine.MissionT.WEEKLY &&
            baseData.MissionCategoryT != EnumDefine.MissionCategoryT.WEEKLY_MISSION_COMPLETE)
        {
            MissionCheck(EnumDefine.MissionCategoryT.WEEKLY_MISSION_COMPLETE, 1);
        }
    }
    /// <summary>
    /// Advances every open mission of this category. Only the last completion found is passed to
    /// the completion UI. -1 means none completed.
    /// </summary>
    public static void MissionCheck(EnumDefine.MissionCategoryT missionCaT, int addCount, int exValue = 0)
    {
        // -1 stays in both outputs when no mission completes in this pass.
        int completeID = -1;
        int completeLv = -1;
        for (int i = 0; i < m_MissionInfoList.Count; ++i)
        {
            // Completed or rewarded tracks are skipped until CheckNext moves them to the next
            // level.
            if (m_MissionInfoList[i].bComplete == true ||
                m_MissionInfoList[i].bGetReward == true)
                continue;

            // Each pass reads the row for the track's current level, so a track advanced by
            // CheckNext is matched against its new row.
            MissionBaseData baseData = FileManager.findMissionBaseDataFromId(m_MissionInfoList[i].missionID, m_MissionInfoList[i].missionLv);
            if (baseData == null) 
                continue;

            // Tracks of other categories are left untouched.
            if (baseData.MissionCategoryT != missionCaT)
                continue;

            //!이건 제일 최악의 구조.. 미안하다.
            if (missionCaT == EnumDefine.MissionCategoryT.HEROLEVEL)
            {
                // Hero level missions take addCount as the absolute current value, not as an
                // increment.
                m_MissionInfoList[i].curCount = addCount;
                // For example, addCount 12 against a goal of 10 completes the track; a later call
                // with 8 would set the count back down if the track were still open.
                if (m_MissionInfoList[i].curCount >= baseData.GoalCount)
                {
                    MissionClear(m_MissionInfoList[i], ref completeID, ref completeLv);
                }
            }
            else if (missionCaT == EnumDefine.MissionCategoryT.DESTROYDUNGEONCLEAR_BYID)
            {
                // These categories complete outright when exValue equals the goal count. curCount
                // is not used.
                if (exValue == baseData.GoalCount)
                {
                    // For example, with a goal of 4, exValue 4 completes the track and exValue 5
                    // does nothing.
                    MissionClear(m_MissionInfoList[i], ref completeID, ref completeLv);
                }
            }  
            else if (baseData.MissionCategoryT == EnumDefine.MissionCategoryT.ADVENTMODECLEAR)
            {
                if (exValue == baseData.GoalCount)
                {
                    MissionClear(m_MissionInfoList[i], ref completeID, ref completeLv);
                }
            }
            else if (baseData.MissionCategoryT == EnumDefine.MissionCategoryT.ADVENTMODE_CHAPTER_PARTYCLEAR)
            {
                // exValue is an advent data id here, and its chapter must equal Param_1.
                AdventData data = FileManager.findAdventDataFromId(exValue);
                // An unknown advent id skips this track without logging.
                if (data == null)
                    continue;

                // For example, with Param_1 2, a clear whose advent row is in chapter 2 adds
                // addCount; rows in other chapters add nothing.
                if (baseData.Param_1 == data.Chapter)
                {
                    m_MissionInfoList[i].curCount += addCount;

                    if (m_MissionInfoList[i].curCount >= baseData.GoalCount)
                    {
                        MissionClear(m_MissionInfoList[i], ref completeID, ref completeLv);
                    }
                }
            }
            else if (baseData.MissionCategoryT == EnumDefine.MissionCategoryT.TRAININGTOWER_CLEAR)
            {
                // In the categories that follow, progress counts only when exValue equals Param_1.
                if (exValue == baseData.Param_1)
                {
                    m_MissionInfoList[i].curCount += addCount;

                    if (m_MissionInfoList[i].curCount >= baseData.GoalCount)
                    {
                        MissionClear(m_MissionInfoList[i], ref completeID, ref completeLv);
                    }
                }
            }
            else if(baseData.MissionCategoryT == EnumDefine.MissionCategoryT.WP_MAXLEVEL
                ||baseData.MissionCategoryT== EnumDefine.MissionCategoryT.DEF_MAXLEVEL
                ||baseData.MissionCategoryT== EnumDefine.MissionCategoryT.ACC_MAXLEVEL)
            {
                // The three max-level categories share one rule: progress counts only when exValue
                // equals Param_1.
                if(exValue == baseData.Param_1)
                {
                    m_MissionInfoList[i].curCount += addCount;

                    if(m_MissionInfoList[i].curCount >= baseData.GoalCount)
                    {
                        MissionClear(m_MissionInfoList[i],ref completeID,ref completeLv); 
                    }
                }
            }
            else if(baseData.MissionCategoryT == EnumDefine.MissionCategoryT.ATTRIBUTE_PARTS_PLUS4)
            {
                // Same match-then-add rule on Param_1, as for the categories before and after.
                if(exValue == baseData.Param_1)
                {
                    m_MissionInfoList[i].curCount += addCount;

                    if(m_MissionInfoList[i].curCount >= baseData.GoalCount)
                    {
                        MissionClear(m_MissionInfoList[i],ref completeID,ref completeLv); 
                    }
                }
            }
            else if(baseData.MissionCategoryT == EnumDefine.MissionCategoryT.GET5GRADEPARTS_BYMIX)
            {
                if(exValue == baseData.Param_1)
                {
                    m_MissionInfoList[i].curCount += addCount;

                    if(m_MissionInfoList[i].curCount >= baseData.GoalCount)
                    {
                        MissionClear(m_MissionInfoList[i],ref completeID,ref completeLv); 
                    }
                }
            }
            else if(baseData.MissionCategoryT == EnumDefine.MissionCategoryT.GET6GRADEPARTS2)
            {
                if(exValue == baseData.Param_1)
                {
                    m_MissionInfoList[i].curCount += addCount;

                    if(m_MissionInfoList[i].curCount >= baseData.GoalCount)
                    {
                        MissionClear(m_MissionInfoList[i],ref completeID,ref completeLv); 
                    }
                }
            }
            else if(baseData.MissionCategoryT == EnumDefine.MissionCategoryT.ALLOPEN_RUNESLOT)
            {
                if(exValue == baseData.Param_1)
                {
                    m_MissionInfoList[i].curCount += addCount;

                    if(m_MissionInfoList[i].curCount >= baseData.GoalCount)
                    {
                        MissionClear(m_MissionInfoList[i],ref completeID,ref completeLv); 
                    }
                }
            }
            else if(baseData.MissionCategoryT == EnumDefine.MissionCategoryT.GETPLUSRUNE_BYRUNEMIX)
            {
                if(exValue == baseData.Param_1)
                {
                    m_MissionInfoList[i].curCount += addCount;

                    if(m_MissionInfoList[i].curCount >= baseData.GoalCount)
                    {
                        MissionClear(m_MissionInfoList[i],ref completeID,ref completeLv); 
                    }
                }
            }
            else if(baseData.MissionCategoryT == EnumDefine.MissionCategoryT.GETPET)
            {
                if(exValue == baseData.Param_1)
                {
                    m_MissionInfoList[i].curCount += addCount;

                    if(m_MissionInfoList[i].curCount >= baseData.GoalCount)
                    {
                        MissionClear(m_MissionInfoList[i],ref completeID,ref completeLv); 
                    }
                }
            }
            else
            {
                // Every other category adds addCount unconditionally.
                m_MissionInfoList[i].curCount += addCount;

                // For example, a goal of 5 with a count of 3 and addCount 2 completes the track on
                // this call.
                if(m_MissionInfoList[i].curCount >= baseData.GoalCount)
                {
                    MissionClear(m_MissionInfoList[i],ref completeID,ref completeLv); 
                }
            }
        }

        // This runs on every call, nested ones included, so one event can trigger more than one
        // completion UI call.
        UIHelper.CheckShowMissionCompleteUI(completeID, completeLv);
    }

    /////////////////////////////////
    //////For BuffItem 
    /////////////////////////////////
    public static float GetExpUpInBattleShop()
    {
        float count = 0.0f;
        // Four slots are read, matching ResetMiniShopBuffInfo. Empty slots with id 0 or less are
        // skipped.
        for (int i = 0; i < 4; ++i)
        {
            int miniShopBuffID = GetMiniShopBuffID(i);
            if (miniShopBuffID > 0)
            {
                MiniShopBuffData miniShopBuffData = FileManager.findIfMiniShopBuffDataFromId(miniShopBuffID);
                if (miniShopBuffData != null)
                {
                    if (miniShopBuffData.OptID == (int)EnumShortOptionT.EXP_UP)
                    {
                        count += miniShopBuffData.GetOptValue(); 
                    }
                }
            }        
        }

        //buffpotion
        List<PlayerDataManager.SBuffPotion> buffPotionList = GetBuffPotionList();
        // Potion rows are looked up without the id > 0 check used for slots. For example, a slot
        // worth 10 plus a potion worth 20 gives 30.
        for (int i = 0; i < buffPotionList.Count; ++i)
        {
            MiniShopBuffData miniShopBuffData = FileManager.findIfMiniShopBuffDataFromId(buffPotionList[i].m_MiniShopID);
            if (miniShopBuffData != null)
            {
                if (miniShopBuffData.OptID == (int)EnumShortOptionT.EXP_UP)
                {
                    count += miniShopBuffData.GetOptValue();
                }
            }
        }
        return count;
    }
    /// <summary>
    /// True when any shop buff slot holds a row whose option id is -1.
    /// </summary>
    public static bool IsBuyInfinityDashInBattleShop()
    {
        for (int i = 0; i < 4; ++i)
        {
            // Empty slots with id 0 or less are skipped, as in GetExpUpInBattleShop.
            int miniShopBuffID = GetMiniShopBuffID(i);
            if (miniShopBuffID > 0)
            {
                MiniShopBuffData miniShopBuffData = FileManager.findIfMiniShopBuffDataFromId(miniShopBuffID);
                if (miniShopBuffData != null)
                {
                    if (miniShopBuffData.OptID == -1)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }




    /// <summary>
    /// 판매아이템
    /// </summary>
    /// <param name="uid"></param>
    public static bool IsInclideSelectSellIteme(InvenItem_UnitUI uid)
    {
        for (int i = 0; i < m_SelectSellItemList.Count; i++)
        {
            // Entries are compared by reference to the UI object.
            if (m_SelectSellItemList[i] == uid)
                return true;
        }                
        return false;
    }

    /// <summary>
    /// Adds the item once. Repeated adds are ignored.
    /// </summary>
    public static void AddSelectSellItme(InvenItem_UnitUI uid)
    {
        for (int i = 0; i < m_SelectSellItemList.Count; i++)
        {
            if (m_SelectSellItemList[i] == uid)
                return;
        }
        m_SelectSellItemList.Add(uid);
    }

    public static void DeleteSelectSellItem(InvenItem_UnitUI uid)
    {
        // AddSelectSellItme stores no duplicates, so at most one entry matches the reference.
        for (int i = 0; i < m_SelectSellItemList.Count; i++)
        {
            if (m_SelectSellItemList[i] == uid)
                m_SelectSellItemList.Remove(uid);
        }
        
    }

    public static List<InvenItem_UnitUI> GetSelectSellItemList()
    {
        return m_SelectSellItemList;      
    }

    /// <summary>
    /// Hides each selected marker before leaving sell mode and clearing the selection.
    /// </summary>
    public static void ClearSelectSellItme()
    {
        for (int i = 0; i < GetSelectSellItemList().Count; i++)
        {
            // Each entry's m_SelectedUI is deactivated without a null check, so it must be set.
            GetSelectSellItemList()[i].m_SelectedUI.SetActive(false);
        }
        PlayerDataManager.SetSelectSellMode(false);

        m_SelectSellItemList.Clear();
    }

    public static void SetFirstContentsLogin(EnumDefine.GameModeT gameMode, bool bFirstContentsLogin)
    {
        // The mode is used directly as the array index, so it must be below GameModeT.Max.
        m_bFirstContentsLogin[(int)gameMode] = bFirstContentsLogin;
    }

    public static bool IsFirstContentsLogin(EnumDefine.GameModeT gameMode)
    {
        // The same index rule applies as in the setter.
        return m_bFirstContentsLogin[(int)gameMode];
    }

    public static void SetFirstPartyPlay(bool bFirstPartyPlay)
    {
        // Both resets set the first party play flag to false.
        m_bFirstPartyPlay = bFirstPartyPlay;
    }

    public static bool IsFirstPartyPlay()
    {
        return m_bFirstPartyPlay;
    }

    /// <summary>
    /// Also refreshes the Tapjoy cohort derived from the payment total.
    /// </summary>
    public static void SetAcumPayment(float amount)
    {
        m_AcumPayment = amount;
        TapjoyHelper.SetAcumPaymentCohort();
    }

    public static float GetAcumPayment()
    {
        return m_AcumPayment;
    }

    public static void SetFirstUseRuby(bool bFirst)
    {
        // Both resets set the first ruby use flag to false.
        m_bFirstUseRuby = bFirst;
    }

    public static bool IsFirstUseRuby()
    {
        return m_bFirstUseRuby;
    }

    /// <summary>
    /// Records a pay key once. Duplicates are ignored.
    /// </summary>
    public static void AddFirstPay(string sKey)
    {
        // Linear scan with ordinal string equality.
        for (int i = 0; i < m_FirstPayList.Count; ++i)
        {
            if (m_FirstPayList[i] == sKey)
                return;
        }

        m_FirstPayList.Add(sKey);
    }

    /// <summary>
    /// Exact ordinal match. An empty list gives false.
    /// </summary>
    public static bool IsExistFirstPay(string sKey)
    {
        for (int i = 0; i < m_FirstPayList.Count; ++i)
        {
            if (m_FirstPayList[i] == sKey)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Any stored key other than "0" counts as a payment.
    /// </summary>
    public static bool IsExistPay()
    {
        for (int i = 0; i < m_FirstPayList.Count; ++i)
        {
            if (m_FirstPayList[i] != "0")
                return true;
        }
        return false;
    }

    public static void AddPackageBuyCount(int count)
    {
        // Counts are appended in order, so the first one added is number 1 for the getter and the
        // refresh method.
        m_PackageBuyContList.Add(count);
    }

    /// <summary>
    /// no is 1-based: no=1 reads index 0. An out-of-range number returns 0.
    /// </summary>
    public static int GetPackageBuyCount(int no)
    {
        no--;
        if (no < 0 || no >= m_PackageBuyContList.Count)
            return 0;

        // For example, with counts [3, 7] added, no=2 returns 7 and no=3 returns 0.
        return m_PackageBuyContList[no];
    }

    /// <summary>
    /// Same 1-based numbering. An out-of-range number is logged and ignored.
    /// </summary>
    public static void RefreshPackageBuyCount(int no, int count)
    {
        no--;
        if (no < 0 || no >= m_PackageBuyContList.Count)
        {
            SDebug.Log("Error RefreshPackageBuyCount No : " + no + ", count : " + count);
            return;
        }

        // Only an existing entry is overwritten. The list never grows here.
        m_PackageBuyContList[no] = count;
    }

    /// <summary>
    /// Rejects types outside 0..MAX-1 with a log. The getter returns -1 in that case.
    /// </summary>
    public static void SetStepUpGachaBuyCount(EnumDefine.StepUpGachaT type, int buyCount)
    {
        // type < 0 compares the enum with 0, so negative values are rejected as well as MAX and
        // above.
        if (type < 0 || (int)type >= (int)EnumDefine.StepUpGachaT.MAX)
        {
            SDebug.Log("Error SetSteupUpGachaBuyCount : type : " + type + ", buyCount : " + buyCount);
            return;
        }
        // For example, SetStepUpGachaBuyCount for a valid type with 3 makes the getter return 3
        // for that type; every type starts at 1.
        m_StepUpGachaBuyCount[(int)type] = buyCount;
    }

    public static int GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT type)
    {
        if (type < 0 || (int)type >= (int)EnumDefine.StepUpGachaT.MAX)
        {
            SDebug.Log("Error GetStepUpGachaBuyCount : type : " + type);
            return -1;
        }
        return m_StepUpGachaBuyCount[(int)type];
    }

    public static PlatformFriendInfo FindPlatformFriend(string name)
    {
        // First friend whose display name matches exactly. Names are not unique keys.
        PlatformFriendInfo info = m_PlatformFriendInfoList.Find(x => x.m_Name == name);
        if (info != null)
            return info;

        return null;
    }
    public static bool IsMyPlatformFriend(string name)
    {
        // Same name match as FindPlatformFriend, reduced to a bool.
        PlatformFriendInfo info = m_PlatformFriendInfoList.Find(x => x.m_Name == name);
        if (info != null)
            return true;

        return false;
    }

    /// <summary>
    /// Always true.
    /// </summary>
    public static bool IsBuyAutoSkillInBattleShop()
    {
        return true;
    }

    //##Time Event 
    public static List<STimeEventInfo> GetTotalTimeEventList()
    {
        return m_TotalTimeEventList;
    }

    public static void ResetTotalTimeEventList()
    {
        // Entries are nulled before Clear. Other holders of the same entries still keep them.
        for (int i = 0; i < m_TotalTimeEventList.Count; ++i)
        {
            m_TotalTimeEventList[i] = null;
        }
        m_TotalTimeEventList.Clear();
    }

    public static List<STimeEvent> GetTimeEventList()
    {
        return m_TimeEventList;
    }

    public static void ResetTimeEventList()
    {
        for (int i = 0; i < m_TimeEventList.Count; ++i)
        {
            m_TimeEventList[i] = null;
        }
        m_TimeEventList.Clear();
    }

    public static void ResetAdventEventList()
    {
        // Same null-then-clear pattern for the active advent chapters.
        for (int i = 0; i < m_ActiveAdventEventList.Count; ++i)
        {
            m_ActiveAdventEventList[i] = null;
        }
        m_ActiveAdventEventList.Clear();
    }
    public static void ResetDailyEventList()
    {
        for (int i = 0; i < m_ActiveDailyEventList.Count; ++i)
        {
            m_ActiveDailyEventList[i] = null;
        }
        m_ActiveDailyEventList.Clear();
    }

    public static int CurTimeEventNum()
    {
        // Counts active time events, at most one per type through AddTimeEvent.
        return m_TimeEventList.Count;
    }

    public static int CurAdventEventNum()
    {
        return m_ActiveAdventEventList.Count;
    }

    public static int CurDailyEventNum()
    {
        return m_ActiveDailyEventList.Count;
    }

    public static bool IsOpenAdventChapter(int chapter)
    {
        // Linear scan over the active advent chapters.
        for (int i = 0; i < m_ActiveAdventEventList.Count; ++i)
        {
            if (m_ActiveAdventEventList[i].m_Chapter == chapter)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Persists the id of the given difficulty per chapter in PlayerPrefs under
    /// "ClearAdventStageID_&lt;chapter&gt;". The data row must exist.
    /// </summary>
    public static void SetLastClearAdventDift(int chapter,int diff)
    {
        // The stored value is the row id, not the difficulty number. The row for the chapter and
        // difficulty must exist.
        AdventData data= FileManager.findAdventData(diff, chapter);
        // Written through Unity's PlayerPrefs without Save, unlike the sub-language value, which
        // goes through SPlayerPrefs and saves right away.
        PlayerPrefs.SetInt("ClearAdventStageID_"+chapter, data.ID);
    }
    /// <summary>
    /// Returns -1 when nothing was stored for the chapter.
    /// </summary>
    public static int GetLastClearAdventDiftID(int chapter) { return PlayerPrefs.GetInt("ClearAdventStageID_"+chapter, -1); }

    public static bool IsOnTimeEvent(EnumDefine.TimeEventT timeEventT)
    {
        // Linear scan over the active time events.
        for (int i = 0; i < m_TimeEventList.Count; ++i)
        {
            if (m_TimeEventList[i].m_EventT == timeEventT)
                return true;
        }
        return false;
    }

    public static string GetTimeEventDesc(EnumDefine.TimeEventT timeEventT)
    {
        // An empty string when the event is not active.
        string desc = string.Empty;
        for (int i = 0; i < m_TimeEventList.Count; ++i)
        {
            if (m_TimeEventList[i].m_EventT == timeEventT)
            {
                desc = m_TimeEventList[i].m_Desc;
                break;
            }
        }
        return desc;
    }

    public static void SetDay(int day)
    {
        // Both Init and the network reset set the day back to -1.
        m_TodayDaily = day;
    }

    public static int GetDay()
    {
        return m_TodayDaily;
    }

    /// <summary>
    /// Ignored when this event type is already active, so the first remaining time and description
    /// are kept.
    /// </summary>
    public static void AddTimeEvent(EnumDefine.TimeEventT timeEventT, float remainTimeSec, string desc)
    {
        if (IsOnTimeEvent(timeEventT))
            return;

        STimeEvent timeEvent = new STimeEvent();
        timeEvent.m_EventT = timeEventT;
        timeEvent.m_RemainTimeSec = remainTimeSec;
        timeEvent.m_Desc = desc;
        m_TimeEventList.Add(timeEvent);
    }

    public static void AddAdventEvent(int chapter)
    {
        // No duplicate check, unlike time and season events, so the same chapter can be added
        // twice.
        ActiveAdventEvent timeEvent = new ActiveAdventEvent();
        timeEvent.m_Chapter = chapter;
        m_ActiveAdventEventList.Add(timeEvent);
    }

    public static void AddDailyEvent(int stageID, float remainTimeSec)
    {
        ActiveDailyEvent timeEvent = new ActiveDailyEvent();
        // No duplicate check either. The stage id goes into m_Chapter as given.
        timeEvent.m_Chapter = stageID;
        timeEvent.m_RemainTimeSec = remainTimeSec;
        m_ActiveDailyEventList.Add(timeEvent);
    }
    public static List<SSeasonEvent> GetSeasonEventList()
    {
        // Returns the live list, which holds at most one entry per season type.
        return m_SeasonEventList;
    }

    public static List<ActiveAdventEvent> GetAdventEventList()
    {
        return m_ActiveAdventEventList;
    }

    public static ActiveAdventEvent GetAdventEventfromChapter(int chapter)
    {
        for (int i = 0; i < m_ActiveAdventEventList.Count; ++i)
        {
            if (m_ActiveAdventEventList[i].m_Chapter == chapter)
                return m_ActiveAdventEventList[i];
        }
        return null;
    }

    public static List<ActiveDailyEvent> GetDailyEventList()
    {
        return m_ActiveDailyEventList;
    }

    public static List<ActiveAdventEvent> GetActiveAdventEventList()
    {
        // Returns the same list object as GetAdventEventList.
        return m_ActiveAdventEventList;
    }


    /// <summary>
    /// For each open advent chapter, returns the hardest recorded clear, or a placeholder at
    /// difficulty -1 when there is none. It also persists the last difficulty of every real entry.
    /// In local test mode it returns fixed entries for chapters 1 to 3.
    /// </summary>
    public static List<PlayerDataManager.ClearAdventInfo> GetCurrentClearAdvent()
    {
        List<ActiveAdventEvent> activeAdventEventList = PlayerDataManager.GetActiveAdventEventList();
        List<PlayerDataManager.ClearAdventInfo> clearAdventInfoQuestList = PlayerDataManager.GetClearAdventInfoQuestList();

        List<ClearAdventInfo> adventEventList = new List<ClearAdventInfo>();
        // The local test branch reads the difficulty-0 rows of chapters 1 to 3 and ignores the
        // stored records and open chapters.
        if (DebugForTestUI.IsLocalTest())
        {
            
            // Chapters 1 to 3: each difficulty-0 row must exist.
            for (int i = 1; i < 4; i++)
            {
                PlayerDataManager.ClearAdventInfo temp = new ClearAdventInfo();
                AdventData adventData = FileManager.findAdventData(0, i);
                temp.m_iStageID = adventData.ID;
                temp.m_iChapter = adventData.Chapter;
                temp.m_Difficulty = adventData.Diff;
                // Sample time counts: 1000, 2000 and 3000.
                temp.m_iTimeCount = i*1000;
                adventEventList.Add(temp);
            }
            return adventEventList;
        }
        

        PlayerDataManager.ClearAdventInfo temp2 = null;

        // For example, open chapters 1 and 2 with records at difficulties 0 and 2 for chapter 1
        // only give [chapter 1 at difficulty 2, chapter 2 at difficulty -1].
        for (int i = 0; i < activeAdventEventList.Count; i++)
        {
            for (int j = 0; j < clearAdventInfoQuestList.Count; j++)
            {
                if(activeAdventEventList[i].m_Chapter == clearAdventInfoQuestList[j].m_iChapter)
                {
                    // The highest m_Difficulty among records for this chapter wins. On a tie, the
                    // first record is kept.
                    if (temp2 == null)
                        temp2 = clearAdventInfoQuestList[j];
                    else
                    {
                        if (temp2.m_Difficulty < clearAdventInfoQuestList[j].m_Difficulty)
                            temp2 = clearAdventInfoQuestList[j];
                    }
                }
            }
            // Each open chapter needs its difficulty-0 row, because the placeholder below
            // dereferences it.
            AdventData adventData = FileManager.findAdventData(0, activeAdventEventList[i].m_Chapter);
            if (temp2 != null)
            {
                adventEventList.Add(temp2);
                // Reset so the next chapter starts its search fresh.
                temp2 = null;
            }
            else
            {
                // A placeholder points at the difficulty-0 row but carries difficulty -1, so the
                // persist loop below skips it.
                PlayerDataManager.ClearAdventInfo temp3 = new ClearAdventInfo();
                AdventData adventData2 = FileManager.findAdventData(0, activeAdventEventList[i].m_Chapter);
                temp3.m_iStageID = adventData2.ID;
                temp3.m_iChapter = adventData2.Chapter;
                temp3.m_Difficulty = -1;
                adventEventList.Add(temp3);
            }

            // This runs inside the chapter loop, so entries added earlier are written again on
            // each pass. The result is the same.
            for (int j = 0; j < adventEventList.Count; j++)
			{
                // Persists the id of the row for each real entry's difficulty. That row must
                // exist.
                if(adventEventList[j].m_Difficulty != -1)
                    SetLastClearAdventDift(adventEventList[j].m_iChapter, adventEventList[j].m_Difficulty);
			}

            
        }

        return adventEventList;
    }


    public static void ResetSeasonEventList()
    {
        // Same null-then-clear pattern for season events.
        for (int i = 0; i < m_SeasonEventList.Count; ++i)
        {
            m_SeasonEventList[i] = null;
        }
        m_SeasonEventList.Clear();
    }

    public static int CurSeasonEventNum()
    {
        return m_SeasonEventList.Count;
    }

    public static bool IsOnSeasonEvent(EnumDefine.SeasonEventT seasonEventT)
    {
        for (int i = 0; i < m_SeasonEventList.Count; ++i)
        {
            if (m_SeasonEventList[i].m_EventT == seasonEventT)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Ignored when this season event type is already active.
    /// </summary>
    public static void AddSeasonEvent(EnumDefine.SeasonEventT seasonEventT, double remainTimeSec, string content_01 = "")
    {
        // The first remaining time and content are kept when the type is already active.
        if (IsOnSeasonEvent(seasonEventT))
            return;

        SSeasonEvent seasonEvent = new SSeasonEvent();
        seasonEvent.m_EventT = seasonEventT;
        seasonEvent.m_RemainTimeSec = remainTimeSec;
        seasonEvent.m_Content_01 = content_01;
        m_SeasonEventList.Add(seasonEvent);
    }

    public static SSeasonEvent GetSeasonEvent(EnumDefine.SeasonEventT seasonEventT)
    {
        // First entry of the type, or null when it is not active.
        for (int i = 0; i < m_SeasonEventList.Count; ++i)
        {
            if (m_SeasonEventList[i].m_EventT == seasonEventT)
                return m_SeasonEventList[i];
        }
        return null;
    }

    public static double GetSeasonEventRemainTimeSec(EnumDefine.SeasonEventT seasonEventT)
    {
        for (int i = 0; i < m_SeasonEventList.Count; ++i)
        {
            if (m_SeasonEventList[i].m_EventT == seasonEventT)
                return m_SeasonEventList[i].m_RemainTimeSec;
        }
        // 0 when the event is not active.
        return 0;
    }

    /// <summary>
    /// Highest level among enabled heroes, or 0 when none is enabled.
    /// </summary>
    public static int GetMaxLvInHero()
    {
        // Disabled heroes are skipped, so the result is 0 when none is enabled.
        int maxLv = 0;
        for (int i = 0; i < m_HeroInfoList.Count; ++i)
        {
            if (m_HeroInfoList[i].m_bEnable == false)
                continue;
            if (maxLv < m_HeroInfoList[i].m_Lv)
                maxLv = m_HeroInfoList[i].m_Lv;
        }
        return maxLv;
    }

    /// <summary>
    /// Returns JobT.None when no hero is enabled. On equal levels the first in list order wins.
    /// </summary>
    public static EnumDefine.JobT GetMaxLvInHeroJob()
    {
        EnumDefine.JobT jobT = EnumDefine.JobT.None;
        int maxLv = 0;
        for (int i = 0; i < m_HeroInfoList.Count; ++i)
        {
            if (m_HeroInfoList[i].m_bEnable == false)
                continue;
            // A strict < keeps the earlier hero on ties, and a hero at level 0 or below never
            // becomes the answer.
            if (maxLv < m_HeroInfoList[i].m_Lv)
            {
                maxLv = m_HeroInfoList[i].m_Lv;
                jobT = m_HeroInfoList[i].m_JobT;
            }
        }
        return jobT;
    }

    /// <summary>
    /// In the lobby, gold already committed in the single and party wait rooms is subtracted, so
    /// the value shown is what remains spendable. Elsewhere the stored amount is returned.
    /// </summary>
    public static int GetGold()       
    {
        // 선택레벨/아이템을 골드를 차감하여 select가 가능한 버전이다.
        if (PlayHelper.IsLobbyScene())
            return m_Gold - WaitRoom_SingleUI.GetTotalUseGold() - WaitRoom_PartyUI.GetTotalUseGold();
        else
            return m_Gold;
    }

    /// <summary>
    /// Ruby follows the same lobby rule as gold.
    /// </summary>
    public static int GetRuby()
    {
        // For example, 1000 stored with 200 committed in the single room and 300 in the party room
        // shows 700 in the lobby. The result can be negative if the commitments exceed the stored
        // amount.
        if (PlayHelper.IsLobbyScene())
            return m_Ruby - WaitRoom_SingleUI.GetTotalUseRuby() - WaitRoom_PartyUI.GetTotalUseRuby();
        else
            return m_Ruby;
    }

    public static int GetEnableHeroNum()
    {
        // Counts enabled heroes, which is 0 right after either reset.
        int num = 0;
        for (int i = 0; i < m_HeroInfoList.Count; ++i)
        {
            if (m_HeroInfoList[i].m_bEnable)
                num++;
        }
        return num;
    }

    public static bool IsExistSubLanguageInfo()
    {
        // Only checks that a value is saved, not what it holds.
        return SPlayerPrefs.HasKey(GeneralDefine.m_SubLanguagePrefName);
    }

    public static void SetSubLanguage(EnumDefine.SubLanguage subLang)
    {
        // Save is called at once so the choice persists.
        SPlayerPrefs.SetInt(GeneralDefine.m_SubLanguagePrefName, (int)subLang);
        SPlayerPrefs.Save();
    }

    /// <summary>
    /// With sub-languages off this is always GL. Otherwise the saved value is used, defaulting to
    /// ENG.
    /// </summary>
    public static EnumDefine.SubLanguage GetSubLanguage()
    {
        EnumDefine.SubLanguage subLang = EnumDefine.SubLanguage.None;
        // None is only a starting value. Both branches overwrite it.
        if (GeneralDefine.m_UseSubLanguage == false)
        {
            subLang = EnumDefine.SubLanguage.GL;
        }
        else
        {
            // Any saved integer is cast to the enum without a range check.
            subLang = (EnumDefine.SubLanguage)SPlayerPrefs.GetInt(GeneralDefine.m_SubLanguagePrefName, (int)EnumDefine.SubLanguage.ENG);
        }
        return subLang;
    }

    /// <summary>
    /// AddBuffPotion keeps at most one potion per type. Init and the network reset empty the list.
    /// </summary>
    static List<SBuffPotion> m_BuffPotionList = new List<SBuffPotion>();
    public static List<SBuffPotion> GetBuffPotionList()
    {
        return m_BuffPotionList;
    }

    public static void ResetBuffPotionList()
    {
        // Same null-then-clear pattern as the event lists.
        for (int i = 0; i < m_BuffPotionList.Count; ++i)
        {
            m_BuffPotionList[i] = null;
        }
        m_BuffPotionList.Clear();
    }

    public static bool IsOnBuffPotion(EnumDefine.BuffPotionT buffPotionT)
    {
        // Linear scan by potion type.
        for (int i = 0; i < m_BuffPotionList.Count; ++i)
        {
            if (m_BuffPotionList[i].m_BuffPotionT == buffPotionT)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Ignored when this potion type is already active. Each type maps to its shop buff row through
    /// GeneralDefine ids; other types keep a MiniShopID of 0.
    /// </summary>
    public static void AddBuffPotion(EnumDefine.BuffPotionT buffPotionT, double remainTimeSec)
    {
        if (IsOnBuffPotion(buffPotionT))
            return;

        SBuffPotion buffpotion = new SBuffPotion();
        buffpotion.m_BuffPotionT = buffPotionT;
        // Each known type gets its shop buff row id from GeneralDefine.
        if (buffpotion.m_BuffPotionT == EnumDefine.BuffPotionT.Min)
            buffpotion.m_MiniShopID = GeneralDefine.m_EXPBuffPotion_MiniShopID;
        else if (buffpotion.m_BuffPotionT == EnumDefine.BuffPotionT.ATT)
            buffpotion.m_MiniShopID = GeneralDefine.m_ATTBuffPotion_MiniShopID;
        else if (buffpotion.m_BuffPotionT == EnumDefine.BuffPotionT.DEF)
            buffpotion.m_MiniShopID = GeneralDefine.m_DEFBuffPotion_MiniShopID;

        // The time is stored as given and not counted down here.
        buffpotion.m_RemainTimeSec = remainTimeSec;
        m_BuffPotionList.Add(buffpotion);
    }

    public static double GetBuffPotionRemainTimeSec(EnumDefine.BuffPotionT buffPotionT)
    {
        // Linear scan. The first entry of the type answers.
        for (int i = 0; i < m_BuffPotionList.Count; ++i)
        {
            if (m_BuffPotionList[i].m_BuffPotionT == buffPotionT)
                return m_BuffPotionList[i].m_RemainTimeSec;
        }
        // 0 when the potion is not active.
        return 0;
    }
    // buffItem

    public static void SetSTPurchaseInfo(int shopID, int count)
    {
        // A known shop id has its count replaced; a new one is appended.
        STPurchaseInfo STPurchaseInfo = m_STPurchaseInfo.Find(x => x.m_ShopID == shopID);

        if (STPurchaseInfo == null)
        {
            STPurchaseInfo newInfo = new STPurchaseInfo();
            newInfo.m_ShopID = shopID;
            newInfo.m_Count = count;
            m_STPurchaseInfo.Add(newInfo);
        }
        else
        {
            STPurchaseInfo.m_Count = count;
        }
    }

    /// <summary>
    /// Returns -1 with a log when the shop id has no record.
    /// </summary>
    public static int GetSTPurchaseCountbyShopID(int shopID)
    {
        // -1 stays the result when the shop id has no record.
        int purchaseCount = -1;
        STPurchaseInfo STPurchaseInfo = m_STPurchaseInfo.Find(x => x.m_ShopID == shopID);

        if (STPurchaseInfo == null)
        {
            SDebug.Log("Error GetSTPurchaseCountbyShopID shopID : " + shopID);
        }
        else
        {
            purchaseCount = STPurchaseInfo.m_Count;
        }
        return purchaseCount;
    }
}

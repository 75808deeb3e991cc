using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// The rest of the precompiled protobuf-net model for the Packet messages: the key table, the
/// three TypeModel members that work by key, and a Write and a Read for every message. Every
/// field is written, zero or not, except null strings, lists and messages; Read accepts the
/// fields in any order and skips unknown ones.
/// </summary>
public sealed partial class PBSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Message type to key. The key is the type's place among the Packet message names compared
    /// without regard to case; keys 205 to 238 are the ones the typed entry points _205 to _238
    /// in PBSerializer.cs stand for. Keys 151 to 204 belong to no message of this client.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes;

    /// <summary>
    /// Capacity 185 is exactly the number of entries added below: keys 0 to 150 make 151 and keys
    /// 205 to 238 make 34. Every key here must also have a case in Serialize and in Deserialize
    /// with the same type.
    /// </summary>
    static PBSerializer()
    {
        knownTypes = new Dictionary<Type, int>(185);
        knownTypes.Add(typeof(global::Packet.AcceptGroupAns), 0);
        knownTypes.Add(typeof(global::Packet.AcceptGroupReq), 1);
        knownTypes.Add(typeof(global::Packet.AcceptGuildNoticeReq), 2);
        knownTypes.Add(typeof(global::Packet.AiAddRoomAns), 3);
        knownTypes.Add(typeof(global::Packet.AiAddRoomReq), 4);
        knownTypes.Add(typeof(global::Packet.AiDeleteRoomBc), 5);
        knownTypes.Add(typeof(global::Packet.AiDeleteRoomReq), 6);
        knownTypes.Add(typeof(global::Packet.AllHeroDownBc), 7);
        knownTypes.Add(typeof(global::Packet.AllHeroDownReq), 8);
        knownTypes.Add(typeof(global::Packet.BuyBlessingBuffAns), 9);
        knownTypes.Add(typeof(global::Packet.BuyBlessingBuffBc), 10);
        knownTypes.Add(typeof(global::Packet.BuyBlessingBuffReq), 11);
        knownTypes.Add(typeof(global::Packet.ChangeChannelAns), 12);
        knownTypes.Add(typeof(global::Packet.ChangeChannelReq), 13);
        knownTypes.Add(typeof(global::Packet.ChangeCharacterAns), 14);
        knownTypes.Add(typeof(global::Packet.ChangeCharacterBc), 15);
        knownTypes.Add(typeof(global::Packet.ChangeCharacterReq), 16);
        knownTypes.Add(typeof(global::Packet.ChangeCountryInChatAns), 17);
        knownTypes.Add(typeof(global::Packet.ChangeCountryInChatReq), 18);
        knownTypes.Add(typeof(global::Packet.ChangeCountryInTownAns), 19);
        knownTypes.Add(typeof(global::Packet.ChangeCountryInTownReq), 20);
        knownTypes.Add(typeof(global::Packet.ChangeGuildDonationReq), 21);
        knownTypes.Add(typeof(global::Packet.ChangeGuildMarkNoticeReq), 22);
        knownTypes.Add(typeof(global::Packet.ChangeGuildMasterNoticeReq), 23);
        knownTypes.Add(typeof(global::Packet.ChangeGuildNameNoticeReq), 24);
        knownTypes.Add(typeof(global::Packet.ChangeRoomNameAns), 25);
        knownTypes.Add(typeof(global::Packet.ChangeRoomNameBc), 26);
        knownTypes.Add(typeof(global::Packet.ChangeRoomNameReq), 27);
        knownTypes.Add(typeof(global::Packet.ChangeStageBc), 28);
        knownTypes.Add(typeof(global::Packet.ChangeStageClearBc), 29);
        knownTypes.Add(typeof(global::Packet.ChangeStageClearReq), 30);
        knownTypes.Add(typeof(global::Packet.ChangeStageReq), 31);
        knownTypes.Add(typeof(global::Packet.ChangeTownAns), 32);
        knownTypes.Add(typeof(global::Packet.ChangeTownReq), 33);
        knownTypes.Add(typeof(global::Packet.ChangeUsrStateBc), 34);
        knownTypes.Add(typeof(global::Packet.ChangeUsrStateReq), 35);
        knownTypes.Add(typeof(global::Packet.ChannelChattingReq), 36);
        knownTypes.Add(typeof(global::Packet.ChatRoomBc), 37);
        knownTypes.Add(typeof(global::Packet.ChatRoomReq), 38);
        knownTypes.Add(typeof(global::Packet.ConnectChatServerAns), 39);
        knownTypes.Add(typeof(global::Packet.ConnectChatServerReq), 40);
        knownTypes.Add(typeof(global::Packet.ConnectGameServerAns), 41);
        knownTypes.Add(typeof(global::Packet.ConnectGameServerReq), 42);
        knownTypes.Add(typeof(global::Packet.ConnectPvPServerReq), 43);
        knownTypes.Add(typeof(global::Packet.ConnectTownServerAns), 44);
        knownTypes.Add(typeof(global::Packet.ConnectTownServerReq), 45);
        knownTypes.Add(typeof(global::Packet.CreateGroupAns), 46);
        knownTypes.Add(typeof(global::Packet.CreateGroupReq), 47);
        knownTypes.Add(typeof(global::Packet.CreateGuildNoticeReq), 48);
        knownTypes.Add(typeof(global::Packet.CreateRoomAns), 49);
        knownTypes.Add(typeof(global::Packet.CreateRoomReq), 50);
        // cVector3 sits between CreateRoomReq and DeportRoomAns because the name order ignores
        // case. A type added by name order would move the key of every type after it, and both
        // switches and the entry points would have to move with them.
        knownTypes.Add(typeof(global::Packet.cVector3), 51);
        knownTypes.Add(typeof(global::Packet.DeportRoomAns), 52);
        knownTypes.Add(typeof(global::Packet.DeportRoomBc), 53);
        knownTypes.Add(typeof(global::Packet.DeportRoomInf), 54);
        knownTypes.Add(typeof(global::Packet.DeportRoomReq), 55);
        knownTypes.Add(typeof(global::Packet.DisbandGroupReq), 56);
        knownTypes.Add(typeof(global::Packet.DisbandGuildNoticeReq), 57);
        knownTypes.Add(typeof(global::Packet.EnterTownAns), 58);
        knownTypes.Add(typeof(global::Packet.EnterTownReq), 59);
        knownTypes.Add(typeof(global::Packet.EquipCostumeItem), 60);
        knownTypes.Add(typeof(global::Packet.EquipItem), 61);
        knownTypes.Add(typeof(global::Packet.EquipPet), 62);
        knownTypes.Add(typeof(global::Packet.ExitRoomAns), 63);
        knownTypes.Add(typeof(global::Packet.ExitRoomBc), 64);
        knownTypes.Add(typeof(global::Packet.ExitRoomReq), 65);
        knownTypes.Add(typeof(global::Packet.ExitTownAns), 66);
        knownTypes.Add(typeof(global::Packet.ExitTownBc), 67);
        knownTypes.Add(typeof(global::Packet.ExitTownReq), 68);
        knownTypes.Add(typeof(global::Packet.FriendAcceptCallReq), 69);
        knownTypes.Add(typeof(global::Packet.FriendInviteCallReq), 70);
        knownTypes.Add(typeof(global::Packet.FriendRejectCallReq), 71);
        knownTypes.Add(typeof(global::Packet.GameEndBc), 72);
        knownTypes.Add(typeof(global::Packet.GameEndReq), 73);
        knownTypes.Add(typeof(global::Packet.GameLoadedBc), 74);
        knownTypes.Add(typeof(global::Packet.GameLoadedReq), 75);
        knownTypes.Add(typeof(global::Packet.GameModeInviteCallReq), 76);
        knownTypes.Add(typeof(global::Packet.GameModeRejectCallReq), 77);
        knownTypes.Add(typeof(global::Packet.GameStartBc), 78);
        knownTypes.Add(typeof(global::Packet.GameStartReq), 79);
        knownTypes.Add(typeof(global::Packet.GroupChatReq), 80);
        knownTypes.Add(typeof(global::Packet.GuildChatReq), 81);
        knownTypes.Add(typeof(global::Packet.GvGEndAns), 82);
        knownTypes.Add(typeof(global::Packet.GvGEndBc), 83);
        knownTypes.Add(typeof(global::Packet.GvGEndReq), 84);
        knownTypes.Add(typeof(global::Packet.GvGJoinAns), 85);
        knownTypes.Add(typeof(global::Packet.GvGJoinBc), 86);
        knownTypes.Add(typeof(global::Packet.GvGJoinReq), 87);
        knownTypes.Add(typeof(global::Packet.HeartBeatAns), 88);
        knownTypes.Add(typeof(global::Packet.HeartBeatChatAns), 89);
        knownTypes.Add(typeof(global::Packet.HeartBeatChatReq), 90);
        knownTypes.Add(typeof(global::Packet.HeartBeatReq), 91);
        knownTypes.Add(typeof(global::Packet.IdleReq), 92);
        knownTypes.Add(typeof(global::Packet.IdleUnit), 93);
        knownTypes.Add(typeof(global::Packet.InviteGroupBc), 94);
        knownTypes.Add(typeof(global::Packet.InviteGroupReq), 95);
        knownTypes.Add(typeof(global::Packet.JoinRoomAns), 96);
        knownTypes.Add(typeof(global::Packet.JoinRoomBc), 97);
        knownTypes.Add(typeof(global::Packet.JoinRoomReq), 98);
        knownTypes.Add(typeof(global::Packet.KickGuildNoticeReq), 99);
        knownTypes.Add(typeof(global::Packet.LeaveGroupReq), 100);
        knownTypes.Add(typeof(global::Packet.LeaveGuildNoticeReq), 101);
        knownTypes.Add(typeof(global::Packet.MatchingStartAns), 102);
        knownTypes.Add(typeof(global::Packet.MatchingStartReq), 103);
        knownTypes.Add(typeof(global::Packet.MatchingStopAns), 104);
        knownTypes.Add(typeof(global::Packet.MatchingStopReq), 105);
        knownTypes.Add(typeof(global::Packet.MoveChunkBc), 106);
        knownTypes.Add(typeof(global::Packet.MoveToReq), 107);
        knownTypes.Add(typeof(global::Packet.MoveUnit), 108);
        knownTypes.Add(typeof(global::Packet.NoticeAllReq), 109);
        knownTypes.Add(typeof(global::Packet.NoticeMatchingBc), 110);
        knownTypes.Add(typeof(global::Packet.NoticeRankReq), 111);
        knownTypes.Add(typeof(global::Packet.NoticeReq), 112);
        knownTypes.Add(typeof(global::Packet.PacketDataCheck), 113);
        knownTypes.Add(typeof(global::Packet.PlayerDetail), 114);
        knownTypes.Add(typeof(global::Packet.PlayerDetailAns), 115);
        knownTypes.Add(typeof(global::Packet.PlayerDetailReq), 116);
        knownTypes.Add(typeof(global::Packet.PlayerLevelUp), 117);
        // PVEGameReady sorts before PvPChangeHost because the names compare without case, as pve
        // against pvp.
        knownTypes.Add(typeof(global::Packet.PVEGameReadyAns), 118);
        knownTypes.Add(typeof(global::Packet.PVEGameReadyBc), 119);
        knownTypes.Add(typeof(global::Packet.PVEGameReadyReq), 120);
        knownTypes.Add(typeof(global::Packet.PvPChangeHost), 121);
        knownTypes.Add(typeof(global::Packet.PvPChatRoomBc), 122);
        knownTypes.Add(typeof(global::Packet.PvPChatRoomReq), 123);
        knownTypes.Add(typeof(global::Packet.PvPCreateRoomAns), 124);
        knownTypes.Add(typeof(global::Packet.PvPCreateRoomReq), 125);
        knownTypes.Add(typeof(global::Packet.PvPExitRoomAns), 126);
        knownTypes.Add(typeof(global::Packet.PvPExitRoomBc), 127);
        knownTypes.Add(typeof(global::Packet.PvPExitRoomReq), 128);
        knownTypes.Add(typeof(global::Packet.PvPGameEndBc), 129);
        knownTypes.Add(typeof(global::Packet.PvPGameEndReq), 130);
        knownTypes.Add(typeof(global::Packet.PvPGameLoadedBc), 131);
        knownTypes.Add(typeof(global::Packet.PvPGameLoadedReq), 132);
        knownTypes.Add(typeof(global::Packet.PvPGameStartBc), 133);
        knownTypes.Add(typeof(global::Packet.PvPGameStartReq), 134);
        knownTypes.Add(typeof(global::Packet.PvPJoinRoomAns), 135);
        knownTypes.Add(typeof(global::Packet.PvPJoinRoomBc), 136);
        knownTypes.Add(typeof(global::Packet.PvPJoinRoomReq), 137);
        knownTypes.Add(typeof(global::Packet.PvPPlayerData), 138);
        knownTypes.Add(typeof(global::Packet.PvPPrivateMatchingReq), 139);
        knownTypes.Add(typeof(global::Packet.PvPPrivateMatchingStopAns), 140);
        knownTypes.Add(typeof(global::Packet.PvPPrivateMatchingStopReq), 141);
        knownTypes.Add(typeof(global::Packet.PvPPrivatePlayerDataBc), 142);
        knownTypes.Add(typeof(global::Packet.PvPReviveAns), 143);
        knownTypes.Add(typeof(global::Packet.PvPReviveReq), 144);
        knownTypes.Add(typeof(global::Packet.PvPTeamGameEndBc), 145);
        knownTypes.Add(typeof(global::Packet.PvPTeamGameEndReq), 146);
        knownTypes.Add(typeof(global::Packet.PvPTeamMatchingReq), 147);
        knownTypes.Add(typeof(global::Packet.PvPTeamMatchingStopAns), 148);
        knownTypes.Add(typeof(global::Packet.PvPTeamMatchingStopReq), 149);
        knownTypes.Add(typeof(global::Packet.PvPTeamScore), 150);
        // The jump from 150 to 205 is the unused range 151 to 204; no type maps there, so
        // GetKeyImpl never returns those keys.
        knownTypes.Add(typeof(global::Packet.RefusalGroupReq), 205);
        knownTypes.Add(typeof(global::Packet.ReGameStartReq), 206);
        knownTypes.Add(typeof(global::Packet.RejectGuildNoticeAns), 207);
        knownTypes.Add(typeof(global::Packet.RejectGuildNoticeReq), 208);
        knownTypes.Add(typeof(global::Packet.ReservedExitRoomBc), 209);
        knownTypes.Add(typeof(global::Packet.ReservedExitRoomReq), 210);
        knownTypes.Add(typeof(global::Packet.ReviveAns), 211);
        knownTypes.Add(typeof(global::Packet.ReviveBc), 212);
        knownTypes.Add(typeof(global::Packet.ReviveReq), 213);
        knownTypes.Add(typeof(global::Packet.RoomData), 214);
        knownTypes.Add(typeof(global::Packet.RoomPlayerData), 215);
        knownTypes.Add(typeof(global::Packet.SiegeEndRelayBc), 216);
        knownTypes.Add(typeof(global::Packet.SiegeEndRelayReq), 217);
        knownTypes.Add(typeof(global::Packet.SiegeStartRelayBc), 218);
        knownTypes.Add(typeof(global::Packet.SiegeStartRelayReq), 219);
        knownTypes.Add(typeof(global::Packet.SkillList), 220);
        knownTypes.Add(typeof(global::Packet.SocialActionReq), 221);
        knownTypes.Add(typeof(global::Packet.StageNoticeBc), 222);
        knownTypes.Add(typeof(global::Packet.StartGamePlayerData), 223);
        knownTypes.Add(typeof(global::Packet.StateUnit), 224);
        // tEventData and tRFriendData fall among the T names for the same case-blind order.
        knownTypes.Add(typeof(global::Packet.tEventData), 225);
        knownTypes.Add(typeof(global::Packet.TicketNoticeBc), 226);
        knownTypes.Add(typeof(global::Packet.TimeSyncAns), 227);
        knownTypes.Add(typeof(global::Packet.TimeSyncReq), 228);
        knownTypes.Add(typeof(global::Packet.TownChatBc), 229);
        knownTypes.Add(typeof(global::Packet.TownChatReq), 230);
        knownTypes.Add(typeof(global::Packet.TownInfo), 231);
        knownTypes.Add(typeof(global::Packet.TownListAns), 232);
        knownTypes.Add(typeof(global::Packet.TownListReq), 233);
        knownTypes.Add(typeof(global::Packet.tRFriendData), 234);
        knownTypes.Add(typeof(global::Packet.WaitRoomListAns), 235);
        knownTypes.Add(typeof(global::Packet.WaitRoomListReq), 236);
        knownTypes.Add(typeof(global::Packet.WhisperChattingAns), 237);
        knownTypes.Add(typeof(global::Packet.WhisperChattingReq), 238);
    }

    /// <summary>
    /// The key of a message type, or -1 for a type this model does not know.
    /// </summary>
    protected override int GetKeyImpl(Type key)
    {
        // A key of -1 tells the TypeModel base that this model has no serializer for the type.
        int index;
        if (knownTypes.TryGetValue(key, out index))
        {
            return index;
        }
        return -1;
    }

    /// <summary>
    /// Writes the fields of value, whose type has the given key, with its Write overload.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        // Each case casts value to the type its key stands for. The key and the object must come
        // from the same GetKeyImpl lookup, or the cast throws InvalidCastException.
        switch (key)
        {
            case 0: Write((global::Packet.AcceptGroupAns)value, dest); return;
            case 1: Write((global::Packet.AcceptGroupReq)value, dest); return;
            case 2: Write((global::Packet.AcceptGuildNoticeReq)value, dest); return;
            case 3: Write((global::Packet.AiAddRoomAns)value, dest); return;
            case 4: Write((global::Packet.AiAddRoomReq)value, dest); return;
            case 5: Write((global::Packet.AiDeleteRoomBc)value, dest); return;
            case 6: Write((global::Packet.AiDeleteRoomReq)value, dest); return;
            case 7: Write((global::Packet.AllHeroDownBc)value, dest); return;
            case 8: Write((global::Packet.AllHeroDownReq)value, dest); return;
            case 9: Write((global::Packet.BuyBlessingBuffAns)value, dest); return;
            case 10: Write((global::Packet.BuyBlessingBuffBc)value, dest); return;
            case 11: Write((global::Packet.BuyBlessingBuffReq)value, dest); return;
            case 12: Write((global::Packet.ChangeChannelAns)value, dest); return;
            case 13: Write((global::Packet.ChangeChannelReq)value, dest); return;
            case 14: Write((global::Packet.ChangeCharacterAns)value, dest); return;
            case 15: Write((global::Packet.ChangeCharacterBc)value, dest); return;
            case 16: Write((global::Packet.ChangeCharacterReq)value, dest); return;
            case 17: Write((global::Packet.ChangeCountryInChatAns)value, dest); return;
            case 18: Write((global::Packet.ChangeCountryInChatReq)value, dest); return;
            case 19: Write((global::Packet.ChangeCountryInTownAns)value, dest); return;
            case 20: Write((global::Packet.ChangeCountryInTownReq)value, dest); return;
            case 21: Write((global::Packet.ChangeGuildDonationReq)value, dest); return;
            case 22: Write((global::Packet.ChangeGuildMarkNoticeReq)value, dest); return;
            case 23: Write((global::Packet.ChangeGuildMasterNoticeReq)value, dest); return;
            case 24: Write((global::Packet.ChangeGuildNameNoticeReq)value, dest); return;
            case 25: Write((global::Packet.ChangeRoomNameAns)value, dest); return;
            case 26: Write((global::Packet.ChangeRoomNameBc)value, dest); return;
            case 27: Write((global::Packet.ChangeRoomNameReq)value, dest); return;
            case 28: Write((global::Packet.ChangeStageBc)value, dest); return;
            case 29: Write((global::Packet.ChangeStageClearBc)value, dest); return;
            case 30: Write((global::Packet.ChangeStageClearReq)value, dest); return;
            case 31: Write((global::Packet.ChangeStageReq)value, dest); return;
            case 32: Write((global::Packet.ChangeTownAns)value, dest); return;
            case 33: Write((global::Packet.ChangeTownReq)value, dest); return;
            case 34: Write((global::Packet.ChangeUsrStateBc)value, dest); return;
            case 35: Write((global::Packet.ChangeUsrStateReq)value, dest); return;
            case 36: Write((global::Packet.ChannelChattingReq)value, dest); return;
            case 37: Write((global::Packet.ChatRoomBc)value, dest); return;
            case 38: Write((global::Packet.ChatRoomReq)value, dest); return;
            case 39: Write((global::Packet.ConnectChatServerAns)value, dest); return;
            case 40: Write((global::Packet.ConnectChatServerReq)value, dest); return;
            case 41: Write((global::Packet.ConnectGameServerAns)value, dest); return;
            case 42: Write((global::Packet.ConnectGameServerReq)value, dest); return;
            case 43: Write((global::Packet.ConnectPvPServerReq)value, dest); return;
            case 44: Write((global::Packet.ConnectTownServerAns)value, dest); return;
            case 45: Write((global::Packet.ConnectTownServerReq)value, dest); return;
            case 46: Write((global::Packet.CreateGroupAns)value, dest); return;
            case 47: Write((global::Packet.CreateGroupReq)value, dest); return;
            case 48: Write((global::Packet.CreateGuildNoticeReq)value, dest); return;
            case 49: Write((global::Packet.CreateRoomAns)value, dest); return;
            case 50: Write((global::Packet.CreateRoomReq)value, dest); return;
            case 51: Write((global::Packet.cVector3)value, dest); return;
            case 52: Write((global::Packet.DeportRoomAns)value, dest); return;
            case 53: Write((global::Packet.DeportRoomBc)value, dest); return;
            case 54: Write((global::Packet.DeportRoomInf)value, dest); return;
            case 55: Write((global::Packet.DeportRoomReq)value, dest); return;
            case 56: Write((global::Packet.DisbandGroupReq)value, dest); return;
            case 57: Write((global::Packet.DisbandGuildNoticeReq)value, dest); return;
            case 58: Write((global::Packet.EnterTownAns)value, dest); return;
            case 59: Write((global::Packet.EnterTownReq)value, dest); return;
            case 60: Write((global::Packet.EquipCostumeItem)value, dest); return;
            case 61: Write((global::Packet.EquipItem)value, dest); return;
            case 62: Write((global::Packet.EquipPet)value, dest); return;
            case 63: Write((global::Packet.ExitRoomAns)value, dest); return;
            case 64: Write((global::Packet.ExitRoomBc)value, dest); return;
            case 65: Write((global::Packet.ExitRoomReq)value, dest); return;
            case 66: Write((global::Packet.ExitTownAns)value, dest); return;
            case 67: Write((global::Packet.ExitTownBc)value, dest); return;
            case 68: Write((global::Packet.ExitTownReq)value, dest); return;
            case 69: Write((global::Packet.FriendAcceptCallReq)value, dest); return;
            case 70: Write((global::Packet.FriendInviteCallReq)value, dest); return;
            case 71: Write((global::Packet.FriendRejectCallReq)value, dest); return;
            case 72: Write((global::Packet.GameEndBc)value, dest); return;
            case 73: Write((global::Packet.GameEndReq)value, dest); return;
            case 74: Write((global::Packet.GameLoadedBc)value, dest); return;
            case 75: Write((global::Packet.GameLoadedReq)value, dest); return;
            case 76: Write((global::Packet.GameModeInviteCallReq)value, dest); return;
            case 77: Write((global::Packet.GameModeRejectCallReq)value, dest); return;
            case 78: Write((global::Packet.GameStartBc)value, dest); return;
            case 79: Write((global::Packet.GameStartReq)value, dest); return;
            case 80: Write((global::Packet.GroupChatReq)value, dest); return;
            case 81: Write((global::Packet.GuildChatReq)value, dest); return;
            case 82: Write((global::Packet.GvGEndAns)value, dest); return;
            case 83: Write((global::Packet.GvGEndBc)value, dest); return;
            case 84: Write((global::Packet.GvGEndReq)value, dest); return;
            case 85: Write((global::Packet.GvGJoinAns)value, dest); return;
            case 86: Write((global::Packet.GvGJoinBc)value, dest); return;
            case 87: Write((global::Packet.GvGJoinReq)value, dest); return;
            case 88: Write((global::Packet.HeartBeatAns)value, dest); return;
            case 89: Write((global::Packet.HeartBeatChatAns)value, dest); return;
            case 90: Write((global::Packet.HeartBeatChatReq)value, dest); return;
            case 91: Write((global::Packet.HeartBeatReq)value, dest); return;
            case 92: Write((global::Packet.IdleReq)value, dest); return;
            case 93: Write((global::Packet.IdleUnit)value, dest); return;
            case 94: Write((global::Packet.InviteGroupBc)value, dest); return;
            case 95: Write((global::Packet.InviteGroupReq)value, dest); return;
            case 96: Write((global::Packet.JoinRoomAns)value, dest); return;
            case 97: Write((global::Packet.JoinRoomBc)value, dest); return;
            case 98: Write((global::Packet.JoinRoomReq)value, dest); return;
            case 99: Write((global::Packet.KickGuildNoticeReq)value, dest); return;
            case 100: Write((global::Packet.LeaveGroupReq)value, dest); return;
            case 101: Write((global::Packet.LeaveGuildNoticeReq)value, dest); return;
            case 102: Write((global::Packet.MatchingStartAns)value, dest); return;
            case 103: Write((global::Packet.MatchingStartReq)value, dest); return;
            case 104: Write((global::Packet.MatchingStopAns)value, dest); return;
            case 105: Write((global::Packet.MatchingStopReq)value, dest); return;
            case 106: Write((global::Packet.MoveChunkBc)value, dest); return;
            case 107: Write((global::Packet.MoveToReq)value, dest); return;
            case 108: Write((global::Packet.MoveUnit)value, dest); return;
            case 109: Write((global::Packet.NoticeAllReq)value, dest); return;
            case 110: Write((global::Packet.NoticeMatchingBc)value, dest); return;
            case 111: Write((global::Packet.NoticeRankReq)value, dest); return;
            case 112: Write((global::Packet.NoticeReq)value, dest); return;
            case 113: Write((global::Packet.PacketDataCheck)value, dest); return;
            case 114: Write((global::Packet.PlayerDetail)value, dest); return;
            case 115: Write((global::Packet.PlayerDetailAns)value, dest); return;
            case 116: Write((global::Packet.PlayerDetailReq)value, dest); return;
            case 117: Write((global::Packet.PlayerLevelUp)value, dest); return;
            case 118: Write((global::Packet.PVEGameReadyAns)value, dest); return;
            case 119: Write((global::Packet.PVEGameReadyBc)value, dest); return;
            case 120: Write((global::Packet.PVEGameReadyReq)value, dest); return;
            case 121: Write((global::Packet.PvPChangeHost)value, dest); return;
            case 122: Write((global::Packet.PvPChatRoomBc)value, dest); return;
            case 123: Write((global::Packet.PvPChatRoomReq)value, dest); return;
            case 124: Write((global::Packet.PvPCreateRoomAns)value, dest); return;
            case 125: Write((global::Packet.PvPCreateRoomReq)value, dest); return;
            case 126: Write((global::Packet.PvPExitRoomAns)value, dest); return;
            case 127: Write((global::Packet.PvPExitRoomBc)value, dest); return;
            case 128: Write((global::Packet.PvPExitRoomReq)value, dest); return;
            case 129: Write((global::Packet.PvPGameEndBc)value, dest); return;
            case 130: Write((global::Packet.PvPGameEndReq)value, dest); return;
            case 131: Write((global::Packet.PvPGameLoadedBc)value, dest); return;
            case 132: Write((global::Packet.PvPGameLoadedReq)value, dest); return;
            case 133: Write((global::Packet.PvPGameStartBc)value, dest); return;
            case 134: Write((global::Packet.PvPGameStartReq)value, dest); return;
            case 135: Write((global::Packet.PvPJoinRoomAns)value, dest); return;
            case 136: Write((global::Packet.PvPJoinRoomBc)value, dest); return;
            case 137: Write((global::Packet.PvPJoinRoomReq)value, dest); return;
            case 138: Write((global::Packet.PvPPlayerData)value, dest); return;
            case 139: Write((global::Packet.PvPPrivateMatchingReq)value, dest); return;
            case 140: Write((global::Packet.PvPPrivateMatchingStopAns)value, dest); return;
            case 141: Write((global::Packet.PvPPrivateMatchingStopReq)value, dest); return;
            case 142: Write((global::Packet.PvPPrivatePlayerDataBc)value, dest); return;
            case 143: Write((global::Packet.PvPReviveAns)value, dest); return;
            case 144: Write((global::Packet.PvPReviveReq)value, dest); return;
            case 145: Write((global::Packet.PvPTeamGameEndBc)value, dest); return;
            case 146: Write((global::Packet.PvPTeamGameEndReq)value, dest); return;
            case 147: Write((global::Packet.PvPTeamMatchingReq)value, dest); return;
            case 148: Write((global::Packet.PvPTeamMatchingStopAns)value, dest); return;
            case 149: Write((global::Packet.PvPTeamMatchingStopReq)value, dest); return;
            case 150: Write((global::Packet.PvPTeamScore)value, dest); return;
            // No case exists for 151 to 204; those keys fall to the default and throw.
            case 205: Write((global::Packet.RefusalGroupReq)value, dest); return;
            case 206: Write((global::Packet.ReGameStartReq)value, dest); return;
            case 207: Write((global::Packet.RejectGuildNoticeAns)value, dest); return;
            case 208: Write((global::Packet.RejectGuildNoticeReq)value, dest); return;
            case 209: Write((global::Packet.ReservedExitRoomBc)value, dest); return;
            case 210: Write((global::Packet.ReservedExitRoomReq)value, dest); return;
            case 211: Write((global::Packet.ReviveAns)value, dest); return;
            case 212: Write((global::Packet.ReviveBc)value, dest); return;
            case 213: Write((global::Packet.ReviveReq)value, dest); return;
            case 214: Write((global::Packet.RoomData)value, dest); return;
            case 215: Write((global::Packet.RoomPlayerData)value, dest); return;
            case 216: Write((global::Packet.SiegeEndRelayBc)value, dest); return;
            case 217: Write((global::Packet.SiegeEndRelayReq)value, dest); return;
            case 218: Write((global::Packet.SiegeStartRelayBc)value, dest); return;
            case 219: Write((global::Packet.SiegeStartRelayReq)value, dest); return;
            case 220: Write((global::Packet.SkillList)value, dest); return;
            case 221: Write((global::Packet.SocialActionReq)value, dest); return;
            case 222: Write((global::Packet.StageNoticeBc)value, dest); return;
            case 223: Write((global::Packet.StartGamePlayerData)value, dest); return;
            case 224: Write((global::Packet.StateUnit)value, dest); return;
            case 225: Write((global::Packet.tEventData)value, dest); return;
            case 226: Write((global::Packet.TicketNoticeBc)value, dest); return;
            case 227: Write((global::Packet.TimeSyncAns)value, dest); return;
            case 228: Write((global::Packet.TimeSyncReq)value, dest); return;
            case 229: Write((global::Packet.TownChatBc)value, dest); return;
            case 230: Write((global::Packet.TownChatReq)value, dest); return;
            case 231: Write((global::Packet.TownInfo)value, dest); return;
            case 232: Write((global::Packet.TownListAns)value, dest); return;
            case 233: Write((global::Packet.TownListReq)value, dest); return;
            case 234: Write((global::Packet.tRFriendData)value, dest); return;
            case 235: Write((global::Packet.WaitRoomListAns)value, dest); return;
            case 236: Write((global::Packet.WaitRoomListReq)value, dest); return;
            case 237: Write((global::Packet.WhisperChattingAns)value, dest); return;
            case 238: Write((global::Packet.WhisperChattingReq)value, dest); return;
            // Reached only by a key that GetKeyImpl never hands out, since every key it returns
            // has a case above.
            default: throw new ArgumentOutOfRangeException("key", key, "no message type has this key");
        }
    }

    /// <summary>
    /// Reads a message of the type with the given key through its typed entry point _key.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        // value is the object to read into, or null for a new one. The result is the object read,
        // which can be a new instance rather than value.
        switch (key)
        {
            case 0: return _0(value, source);
            case 1: return _1(value, source);
            case 2: return _2(value, source);
            case 3: return _3(value, source);
            case 4: return _4(value, source);
            case 5: return _5(value, source);
            case 6: return _6(value, source);
            case 7: return _7(value, source);
            case 8: return _8(value, source);
            case 9: return _9(value, source);
            case 10: return _10(value, source);
            case 11: return _11(value, source);
            case 12: return _12(value, source);
            case 13: return _13(value, source);
            case 14: return _14(value, source);
            case 15: return _15(value, source);
            case 16: return _16(value, source);
            case 17: return _17(value, source);
            case 18: return _18(value, source);
            case 19: return _19(value, source);
            case 20: return _20(value, source);
            case 21: return _21(value, source);
            case 22: return _22(value, source);
            case 23: return _23(value, source);
            case 24: return _24(value, source);
            case 25: return _25(value, source);
            case 26: return _26(value, source);
            case 27: return _27(value, source);
            case 28: return _28(value, source);
            case 29: return _29(value, source);
            case 30: return _30(value, source);
            case 31: return _31(value, source);
            case 32: return _32(value, source);
            case 33: return _33(value, source);
            case 34: return _34(value, source);
            case 35: return _35(value, source);
            case 36: return _36(value, source);
            case 37: return _37(value, source);
            case 38: return _38(value, source);
            case 39: return _39(value, source);
            case 40: return _40(value, source);
            case 41: return _41(value, source);
            case 42: return _42(value, source);
            case 43: return _43(value, source);
            case 44: return _44(value, source);
            case 45: return _45(value, source);
            case 46: return _46(value, source);
            case 47: return _47(value, source);
            case 48: return _48(value, source);
            case 49: return _49(value, source);
            case 50: return _50(value, source);
            case 51: return _51(value, source);
            case 52: return _52(value, source);
            case 53: return _53(value, source);
            case 54: return _54(value, source);
            case 55: return _55(value, source);
            case 56: return _56(value, source);
            case 57: return _57(value, source);
            case 58: return _58(value, source);
            case 59: return _59(value, source);
            case 60: return _60(value, source);
            case 61: return _61(value, source);
            case 62: return _62(value, source);
            case 63: return _63(value, source);
            case 64: return _64(value, source);
            case 65: return _65(value, source);
            case 66: return _66(value, source);
            case 67: return _67(value, source);
            case 68: return _68(value, source);
            case 69: return _69(value, source);
            case 70: return _70(value, source);
            case 71: return _71(value, source);
            case 72: return _72(value, source);
            case 73: return _73(value, source);
            case 74: return _74(value, source);
            case 75: return _75(value, source);
            case 76: return _76(value, source);
            case 77: return _77(value, source);
            case 78: return _78(value, source);
            case 79: return _79(value, source);
            case 80: return _80(value, source);
            case 81: return _81(value, source);
            case 82: return _82(value, source);
            case 83: return _83(value, source);
            case 84: return _84(value, source);
            case 85: return _85(value, source);
            case 86: return _86(value, source);
            case 87: return _87(value, source);
            case 88: return _88(value, source);
            case 89: return _89(value, source);
            case 90: return _90(value, source);
            case 91: return _91(value, source);
            case 92: return _92(value, source);
            case 93: return _93(value, source);
            case 94: return _94(value, source);
            case 95: return _95(value, source);
            case 96: return _96(value, source);
            case 97: return _97(value, source);
            case 98: return _98(value, source);
            case 99: return _99(value, source);
            case 100: return _100(value, source);
            case 101: return _101(value, source);
            case 102: return _102(value, source);
            case 103: return _103(value, source);
            case 104: return _104(value, source);
            case 105: return _105(value, source);
            case 106: return _106(value, source);
            case 107: return _107(value, source);
            case 108: return _108(value, source);
            case 109: return _109(value, source);
            case 110: return _110(value, source);
            case 111: return _111(value, source);
            case 112: return _112(value, source);
            case 113: return _113(value, source);
            case 114: return _114(value, source);
            case 115: return _115(value, source);
            case 116: return _116(value, source);
            case 117: return _117(value, source);
            case 118: return _118(value, source);
            case 119: return _119(value, source);
            case 120: return _120(value, source);
            case 121: return _121(value, source);
            case 122: return _122(value, source);
            case 123: return _123(value, source);
            case 124: return _124(value, source);
            case 125: return _125(value, source);
            case 126: return _126(value, source);
            case 127: return _127(value, source);
            case 128: return _128(value, source);
            case 129: return _129(value, source);
            case 130: return _130(value, source);
            case 131: return _131(value, source);
            case 132: return _132(value, source);
            case 133: return _133(value, source);
            case 134: return _134(value, source);
            case 135: return _135(value, source);
            case 136: return _136(value, source);
            case 137: return _137(value, source);
            case 138: return _138(value, source);
            case 139: return _139(value, source);
            case 140: return _140(value, source);
            case 141: return _141(value, source);
            case 142: return _142(value, source);
            case 143: return _143(value, source);
            case 144: return _144(value, source);
            case 145: return _145(value, source);
            case 146: return _146(value, source);
            case 147: return _147(value, source);
            case 148: return _148(value, source);
            case 149: return _149(value, source);
            case 150: return _150(value, source);
            // From 205 upward the entry points are declared in PBSerializer.cs.
            case 205: return _205(value, source);
            case 206: return _206(value, source);
            case 207: return _207(value, source);
            case 208: return _208(value, source);
            case 209: return _209(value, source);
            case 210: return _210(value, source);
            case 211: return _211(value, source);
            case 212: return _212(value, source);
            case 213: return _213(value, source);
            case 214: return _214(value, source);
            case 215: return _215(value, source);
            case 216: return _216(value, source);
            case 217: return _217(value, source);
            case 218: return _218(value, source);
            case 219: return _219(value, source);
            case 220: return _220(value, source);
            case 221: return _221(value, source);
            case 222: return _222(value, source);
            case 223: return _223(value, source);
            case 224: return _224(value, source);
            case 225: return _225(value, source);
            case 226: return _226(value, source);
            case 227: return _227(value, source);
            case 228: return _228(value, source);
            case 229: return _229(value, source);
            case 230: return _230(value, source);
            case 231: return _231(value, source);
            case 232: return _232(value, source);
            case 233: return _233(value, source);
            case 234: return _234(value, source);
            case 235: return _235(value, source);
            case 236: return _236(value, source);
            case 237: return _237(value, source);
            case 238: return _238(value, source);
            // Same rule as the default of Serialize: a key outside the table throws before
            // anything is read from the stream.
            default: throw new ArgumentOutOfRangeException("key", key, "no message type has this key");
        }
    }

    /// <summary>
    /// Typed entry points for the keys the other part does not declare, in the same form.
    /// </summary>
    internal static object _0(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.AcceptGroupAns)value, reader); return Read(default(global::Packet.AcceptGroupAns), reader); }
    /// <summary>
    /// As in _0 above and in every entry point here, value is cast only when it is non-null.
    /// Unboxing null to a struct type would throw, so default(T) gives Read either null or an empty
    /// struct to start from.
    /// </summary>
    internal static object _1(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.AcceptGroupReq)value, reader); return Read(default(global::Packet.AcceptGroupReq), reader); }
    internal static object _2(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.AcceptGuildNoticeReq)value, reader); return Read(default(global::Packet.AcceptGuildNoticeReq), reader); }
    internal static object _3(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.AiAddRoomAns)value, reader); return Read(default(global::Packet.AiAddRoomAns), reader); }
    internal static object _4(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.AiAddRoomReq)value, reader); return Read(default(global::Packet.AiAddRoomReq), reader); }
    internal static object _5(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.AiDeleteRoomBc)value, reader); return Read(default(global::Packet.AiDeleteRoomBc), reader); }
    internal static object _6(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.AiDeleteRoomReq)value, reader); return Read(default(global::Packet.AiDeleteRoomReq), reader); }
    internal static object _7(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.AllHeroDownBc)value, reader); return Read(default(global::Packet.AllHeroDownBc), reader); }
    internal static object _8(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.AllHeroDownReq)value, reader); return Read(default(global::Packet.AllHeroDownReq), reader); }
    internal static object _9(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.BuyBlessingBuffAns)value, reader); return Read(default(global::Packet.BuyBlessingBuffAns), reader); }
    internal static object _10(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.BuyBlessingBuffBc)value, reader); return Read(default(global::Packet.BuyBlessingBuffBc), reader); }
    internal static object _11(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.BuyBlessingBuffReq)value, reader); return Read(default(global::Packet.BuyBlessingBuffReq), reader); }
    internal static object _12(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeChannelAns)value, reader); return Read(default(global::Packet.ChangeChannelAns), reader); }
    internal static object _13(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeChannelReq)value, reader); return Read(default(global::Packet.ChangeChannelReq), reader); }
    internal static object _14(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeCharacterAns)value, reader); return Read(default(global::Packet.ChangeCharacterAns), reader); }
    internal static object _15(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeCharacterBc)value, reader); return Read(default(global::Packet.ChangeCharacterBc), reader); }
    internal static object _16(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeCharacterReq)value, reader); return Read(default(global::Packet.ChangeCharacterReq), reader); }
    internal static object _17(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeCountryInChatAns)value, reader); return Read(default(global::Packet.ChangeCountryInChatAns), reader); }
    internal static object _18(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeCountryInChatReq)value, reader); return Read(default(global::Packet.ChangeCountryInChatReq), reader); }
    internal static object _19(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeCountryInTownAns)value, reader); return Read(default(global::Packet.ChangeCountryInTownAns), reader); }
    internal static object _20(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeCountryInTownReq)value, reader); return Read(default(global::Packet.ChangeCountryInTownReq), reader); }
    internal static object _21(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeGuildDonationReq)value, reader); return Read(default(global::Packet.ChangeGuildDonationReq), reader); }
    internal static object _22(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeGuildMarkNoticeReq)value, reader); return Read(default(global::Packet.ChangeGuildMarkNoticeReq), reader); }
    internal static object _23(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeGuildMasterNoticeReq)value, reader); return Read(default(global::Packet.ChangeGuildMasterNoticeReq), reader); }
    internal static object _24(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeGuildNameNoticeReq)value, reader); return Read(default(global::Packet.ChangeGuildNameNoticeReq), reader); }
    internal static object _25(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeRoomNameAns)value, reader); return Read(default(global::Packet.ChangeRoomNameAns), reader); }
    internal static object _26(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeRoomNameBc)value, reader); return Read(default(global::Packet.ChangeRoomNameBc), reader); }
    internal static object _27(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeRoomNameReq)value, reader); return Read(default(global::Packet.ChangeRoomNameReq), reader); }
    internal static object _28(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeStageBc)value, reader); return Read(default(global::Packet.ChangeStageBc), reader); }
    internal static object _29(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeStageClearBc)value, reader); return Read(default(global::Packet.ChangeStageClearBc), reader); }
    internal static object _30(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeStageClearReq)value, reader); return Read(default(global::Packet.ChangeStageClearReq), reader); }
    internal static object _31(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeStageReq)value, reader); return Read(default(global::Packet.ChangeStageReq), reader); }
    internal static object _32(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeTownAns)value, reader); return Read(default(global::Packet.ChangeTownAns), reader); }
    internal static object _33(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeTownReq)value, reader); return Read(default(global::Packet.ChangeTownReq), reader); }
    internal static object _34(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeUsrStateBc)value, reader); return Read(default(global::Packet.ChangeUsrStateBc), reader); }
    internal static object _35(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChangeUsrStateReq)value, reader); return Read(default(global::Packet.ChangeUsrStateReq), reader); }
    internal static object _36(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChannelChattingReq)value, reader); return Read(default(global::Packet.ChannelChattingReq), reader); }
    internal static object _37(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChatRoomBc)value, reader); return Read(default(global::Packet.ChatRoomBc), reader); }
    internal static object _38(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ChatRoomReq)value, reader); return Read(default(global::Packet.ChatRoomReq), reader); }
    internal static object _39(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ConnectChatServerAns)value, reader); return Read(default(global::Packet.ConnectChatServerAns), reader); }
    internal static object _40(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ConnectChatServerReq)value, reader); return Read(default(global::Packet.ConnectChatServerReq), reader); }
    internal static object _41(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ConnectGameServerAns)value, reader); return Read(default(global::Packet.ConnectGameServerAns), reader); }
    internal static object _42(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ConnectGameServerReq)value, reader); return Read(default(global::Packet.ConnectGameServerReq), reader); }
    internal static object _43(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ConnectPvPServerReq)value, reader); return Read(default(global::Packet.ConnectPvPServerReq), reader); }
    internal static object _44(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ConnectTownServerAns)value, reader); return Read(default(global::Packet.ConnectTownServerAns), reader); }
    internal static object _45(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ConnectTownServerReq)value, reader); return Read(default(global::Packet.ConnectTownServerReq), reader); }
    internal static object _46(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.CreateGroupAns)value, reader); return Read(default(global::Packet.CreateGroupAns), reader); }
    internal static object _47(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.CreateGroupReq)value, reader); return Read(default(global::Packet.CreateGroupReq), reader); }
    internal static object _48(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.CreateGuildNoticeReq)value, reader); return Read(default(global::Packet.CreateGuildNoticeReq), reader); }
    internal static object _49(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.CreateRoomAns)value, reader); return Read(default(global::Packet.CreateRoomAns), reader); }
    internal static object _50(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.CreateRoomReq)value, reader); return Read(default(global::Packet.CreateRoomReq), reader); }
    internal static object _51(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.cVector3)value, reader); return Read(default(global::Packet.cVector3), reader); }
    internal static object _52(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.DeportRoomAns)value, reader); return Read(default(global::Packet.DeportRoomAns), reader); }
    internal static object _53(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.DeportRoomBc)value, reader); return Read(default(global::Packet.DeportRoomBc), reader); }
    internal static object _54(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.DeportRoomInf)value, reader); return Read(default(global::Packet.DeportRoomInf), reader); }
    internal static object _55(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.DeportRoomReq)value, reader); return Read(default(global::Packet.DeportRoomReq), reader); }
    internal static object _56(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.DisbandGroupReq)value, reader); return Read(default(global::Packet.DisbandGroupReq), reader); }
    internal static object _57(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.DisbandGuildNoticeReq)value, reader); return Read(default(global::Packet.DisbandGuildNoticeReq), reader); }
    internal static object _58(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.EnterTownAns)value, reader); return Read(default(global::Packet.EnterTownAns), reader); }
    internal static object _59(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.EnterTownReq)value, reader); return Read(default(global::Packet.EnterTownReq), reader); }
    internal static object _60(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.EquipCostumeItem)value, reader); return Read(default(global::Packet.EquipCostumeItem), reader); }
    internal static object _61(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.EquipItem)value, reader); return Read(default(global::Packet.EquipItem), reader); }
    internal static object _62(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.EquipPet)value, reader); return Read(default(global::Packet.EquipPet), reader); }
    internal static object _63(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ExitRoomAns)value, reader); return Read(default(global::Packet.ExitRoomAns), reader); }
    internal static object _64(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ExitRoomBc)value, reader); return Read(default(global::Packet.ExitRoomBc), reader); }
    internal static object _65(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ExitRoomReq)value, reader); return Read(default(global::Packet.ExitRoomReq), reader); }
    internal static object _66(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ExitTownAns)value, reader); return Read(default(global::Packet.ExitTownAns), reader); }
    internal static object _67(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ExitTownBc)value, reader); return Read(default(global::Packet.ExitTownBc), reader); }
    internal static object _68(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.ExitTownReq)value, reader); return Read(default(global::Packet.ExitTownReq), reader); }
    internal static object _69(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.FriendAcceptCallReq)value, reader); return Read(default(global::Packet.FriendAcceptCallReq), reader); }
    internal static object _70(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.FriendInviteCallReq)value, reader); return Read(default(global::Packet.FriendInviteCallReq), reader); }
    internal static object _71(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.FriendRejectCallReq)value, reader); return Read(default(global::Packet.FriendRejectCallReq), reader); }
    internal static object _72(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GameEndBc)value, reader); return Read(default(global::Packet.GameEndBc), reader); }
    internal static object _73(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GameEndReq)value, reader); return Read(default(global::Packet.GameEndReq), reader); }
    internal static object _74(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GameLoadedBc)value, reader); return Read(default(global::Packet.GameLoadedBc), reader); }
    internal static object _75(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GameLoadedReq)value, reader); return Read(default(global::Packet.GameLoadedReq), reader); }
    internal static object _76(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GameModeInviteCallReq)value, reader); return Read(default(global::Packet.GameModeInviteCallReq), reader); }
    internal static object _77(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GameModeRejectCallReq)value, reader); return Read(default(global::Packet.GameModeRejectCallReq), reader); }
    internal static object _78(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GameStartBc)value, reader); return Read(default(global::Packet.GameStartBc), reader); }
    internal static object _79(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GameStartReq)value, reader); return Read(default(global::Packet.GameStartReq), reader); }
    internal static object _80(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GroupChatReq)value, reader); return Read(default(global::Packet.GroupChatReq), reader); }
    internal static object _81(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GuildChatReq)value, reader); return Read(default(global::Packet.GuildChatReq), reader); }
    internal static object _82(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GvGEndAns)value, reader); return Read(default(global::Packet.GvGEndAns), reader); }
    internal static object _83(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GvGEndBc)value, reader); return Read(default(global::Packet.GvGEndBc), reader); }
    internal static object _84(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GvGEndReq)value, reader); return Read(default(global::Packet.GvGEndReq), reader); }
    internal static object _85(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GvGJoinAns)value, reader); return Read(default(global::Packet.GvGJoinAns), reader); }
    internal static object _86(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GvGJoinBc)value, reader); return Read(default(global::Packet.GvGJoinBc), reader); }
    internal static object _87(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.GvGJoinReq)value, reader); return Read(default(global::Packet.GvGJoinReq), reader); }
    internal static object _88(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.HeartBeatAns)value, reader); return Read(default(global::Packet.HeartBeatAns), reader); }
    internal static object _89(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.HeartBeatChatAns)value, reader); return Read(default(global::Packet.HeartBeatChatAns), reader); }
    internal static object _90(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.HeartBeatChatReq)value, reader); return Read(default(global::Packet.HeartBeatChatReq), reader); }
    internal static object _91(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.HeartBeatReq)value, reader); return Read(default(global::Packet.HeartBeatReq), reader); }
    internal static object _92(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.IdleReq)value, reader); return Read(default(global::Packet.IdleReq), reader); }
    internal static object _93(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.IdleUnit)value, reader); return Read(default(global::Packet.IdleUnit), reader); }
    internal static object _94(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.InviteGroupBc)value, reader); return Read(default(global::Packet.InviteGroupBc), reader); }
    internal static object _95(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.InviteGroupReq)value, reader); return Read(default(global::Packet.InviteGroupReq), reader); }
    internal static object _96(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.JoinRoomAns)value, reader); return Read(default(global::Packet.JoinRoomAns), reader); }
    internal static object _97(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.JoinRoomBc)value, reader); return Read(default(global::Packet.JoinRoomBc), reader); }
    internal static object _98(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.JoinRoomReq)value, reader); return Read(default(global::Packet.JoinRoomReq), reader); }
    internal static object _99(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.KickGuildNoticeReq)value, reader); return Read(default(global::Packet.KickGuildNoticeReq), reader); }
    internal static object _100(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.LeaveGroupReq)value, reader); return Read(default(global::Packet.LeaveGroupReq), reader); }
    internal static object _101(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.LeaveGuildNoticeReq)value, reader); return Read(default(global::Packet.LeaveGuildNoticeReq), reader); }
    internal static object _102(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.MatchingStartAns)value, reader); return Read(default(global::Packet.MatchingStartAns), reader); }
    internal static object _103(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.MatchingStartReq)value, reader); return Read(default(global::Packet.MatchingStartReq), reader); }
    internal static object _104(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.MatchingStopAns)value, reader); return Read(default(global::Packet.MatchingStopAns), reader); }
    internal static object _105(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.MatchingStopReq)value, reader); return Read(default(global::Packet.MatchingStopReq), reader); }
    internal static object _106(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.MoveChunkBc)value, reader); return Read(default(global::Packet.MoveChunkBc), reader); }
    internal static object _107(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.MoveToReq)value, reader); return Read(default(global::Packet.MoveToReq), reader); }
    internal static object _108(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.MoveUnit)value, reader); return Read(default(global::Packet.MoveUnit), reader); }
    internal static object _109(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.NoticeAllReq)value, reader); return Read(default(global::Packet.NoticeAllReq), reader); }
    internal static object _110(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.NoticeMatchingBc)value, reader); return Read(default(global::Packet.NoticeMatchingBc), reader); }
    internal static object _111(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.NoticeRankReq)value, reader); return Read(default(global::Packet.NoticeRankReq), reader); }
    internal static object _112(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.NoticeReq)value, reader); return Read(default(global::Packet.NoticeReq), reader); }
    internal static object _113(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PacketDataCheck)value, reader); return Read(default(global::Packet.PacketDataCheck), reader); }
    internal static object _114(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PlayerDetail)value, reader); return Read(default(global::Packet.PlayerDetail), reader); }
    internal static object _115(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PlayerDetailAns)value, reader); return Read(default(global::Packet.PlayerDetailAns), reader); }
    internal static object _116(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PlayerDetailReq)value, reader); return Read(default(global::Packet.PlayerDetailReq), reader); }
    internal static object _117(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PlayerLevelUp)value, reader); return Read(default(global::Packet.PlayerLevelUp), reader); }
    internal static object _118(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PVEGameReadyAns)value, reader); return Read(default(global::Packet.PVEGameReadyAns), reader); }
    internal static object _119(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PVEGameReadyBc)value, reader); return Read(default(global::Packet.PVEGameReadyBc), reader); }
    internal static object _120(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PVEGameReadyReq)value, reader); return Read(default(global::Packet.PVEGameReadyReq), reader); }
    internal static object _121(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPChangeHost)value, reader); return Read(default(global::Packet.PvPChangeHost), reader); }
    internal static object _122(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPChatRoomBc)value, reader); return Read(default(global::Packet.PvPChatRoomBc), reader); }
    internal static object _123(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPChatRoomReq)value, reader); return Read(default(global::Packet.PvPChatRoomReq), reader); }
    internal static object _124(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPCreateRoomAns)value, reader); return Read(default(global::Packet.PvPCreateRoomAns), reader); }
    internal static object _125(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPCreateRoomReq)value, reader); return Read(default(global::Packet.PvPCreateRoomReq), reader); }
    internal static object _126(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPExitRoomAns)value, reader); return Read(default(global::Packet.PvPExitRoomAns), reader); }
    internal static object _127(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPExitRoomBc)value, reader); return Read(default(global::Packet.PvPExitRoomBc), reader); }
    internal static object _128(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPExitRoomReq)value, reader); return Read(default(global::Packet.PvPExitRoomReq), reader); }
    internal static object _129(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPGameEndBc)value, reader); return Read(default(global::Packet.PvPGameEndBc), reader); }
    internal static object _130(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPGameEndReq)value, reader); return Read(default(global::Packet.PvPGameEndReq), reader); }
    internal static object _131(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPGameLoadedBc)value, reader); return Read(default(global::Packet.PvPGameLoadedBc), reader); }
    internal static object _132(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPGameLoadedReq)value, reader); return Read(default(global::Packet.PvPGameLoadedReq), reader); }
    internal static object _133(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPGameStartBc)value, reader); return Read(default(global::Packet.PvPGameStartBc), reader); }
    internal static object _134(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPGameStartReq)value, reader); return Read(default(global::Packet.PvPGameStartReq), reader); }
    internal static object _135(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPJoinRoomAns)value, reader); return Read(default(global::Packet.PvPJoinRoomAns), reader); }
    internal static object _136(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPJoinRoomBc)value, reader); return Read(default(global::Packet.PvPJoinRoomBc), reader); }
    internal static object _137(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPJoinRoomReq)value, reader); return Read(default(global::Packet.PvPJoinRoomReq), reader); }
    internal static object _138(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPPlayerData)value, reader); return Read(default(global::Packet.PvPPlayerData), reader); }
    internal static object _139(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPPrivateMatchingReq)value, reader); return Read(default(global::Packet.PvPPrivateMatchingReq), reader); }
    internal static object _140(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPPrivateMatchingStopAns)value, reader); return Read(default(global::Packet.PvPPrivateMatchingStopAns), reader); }
    internal static object _141(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPPrivateMatchingStopReq)value, reader); return Read(default(global::Packet.PvPPrivateMatchingStopReq), reader); }
    internal static object _142(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPPrivatePlayerDataBc)value, reader); return Read(default(global::Packet.PvPPrivatePlayerDataBc), reader); }
    internal static object _143(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPReviveAns)value, reader); return Read(default(global::Packet.PvPReviveAns), reader); }
    internal static object _144(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPReviveReq)value, reader); return Read(default(global::Packet.PvPReviveReq), reader); }
    internal static object _145(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPTeamGameEndBc)value, reader); return Read(default(global::Packet.PvPTeamGameEndBc), reader); }
    internal static object _146(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPTeamGameEndReq)value, reader); return Read(default(global::Packet.PvPTeamGameEndReq), reader); }
    internal static object _147(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPTeamMatchingReq)value, reader); return Read(default(global::Packet.PvPTeamMatchingReq), reader); }
    internal static object _148(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPTeamMatchingStopAns)value, reader); return Read(default(global::Packet.PvPTeamMatchingStopAns), reader); }
    internal static object _149(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPTeamMatchingStopReq)value, reader); return Read(default(global::Packet.PvPTeamMatchingStopReq), reader); }
    internal static object _150(object value, ProtoReader reader) { if (value != null) return Read((global::Packet.PvPTeamScore)value, reader); return Read(default(global::Packet.PvPTeamScore), reader); }

    /// <summary>
    /// Field writers (PBSerializer2 uses them too). A scalar is written even when it is zero, so that no message goes out with an
    /// empty body (TcpNetworks.FlushQueue drops frames whose body is empty, and TcpNetworks.Send drops
    /// them when m_DebugNetMsg is on). A null string, list or message is left out. Lists are written
    /// one element per field, unpacked.
    /// </summary>
    internal static void WriteField(int field, uint value, ProtoWriter writer)
    {
        // Field 1 with WireType.Variant gives the one-byte tag 0x08; field numbers from 16 up need
        // two tag bytes. A uint of 300 then follows as AC 02.
        ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
        ProtoWriter.WriteUInt32(value, writer);
    }

    internal static void WriteField(int field, int value, ProtoWriter writer)
    {
        // A negative int is sign-extended to 64 bits and takes ten bytes: -1 goes out as nine FF
        // bytes and a final 01. Zero and positive values take one to five.
        ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value, writer);
    }

    internal static void WriteField(int field, long value, ProtoWriter writer)
    {
        // A long uses the same Variant wire type as int and uint; only the value decides its
        // length, up to ten bytes.
        ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value, writer);
    }

    internal static void WriteField(int field, float value, ProtoWriter writer)
    {
        // A float is always four bytes after its tag, so the x, y and z of a cVector3 take fifteen
        // bytes whatever their values.
        ProtoWriter.WriteFieldHeader(field, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(value, writer);
    }

    internal static void WriteField(int field, bool value, ProtoWriter writer)
    {
        // A bool goes out as a one-byte varint, 0 or 1.
        ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(value, writer);
    }

    internal static void WriteField(int field, string value, ProtoWriter writer)
    {
        // Null writes nothing, but an empty string still writes its tag and a zero length (0A 00
        // for field 1). The reader therefore sees a difference: an absent field leaves the target
        // as it was, an empty one sets it to an empty string.
        if (value == null)
        {
            return;
        }
        ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
        ProtoWriter.WriteString(value, writer);
    }

    internal static void WriteField(int field, List<uint> values, ProtoWriter writer)
    {
        if (values == null)
        {
            return;
        }
        // One tag per element, unpacked: three uints make three tag-and-value pairs. An empty list
        // writes nothing, the same as null, and reads back as a null list.
        for (int i = 0; i < values.Count; i++)
        {
            WriteField(field, values[i], writer);
        }
    }

    internal static void WriteField(int field, List<int> values, ProtoWriter writer)
    {
        if (values == null)
        {
            return;
        }
        // Same layout as the uint list; a negative element costs ten bytes like any negative int.
        for (int i = 0; i < values.Count; i++)
        {
            WriteField(field, values[i], writer);
        }
    }

    /// <summary>
    /// Writes a nested message as a length-delimited field; write is the Write overload of its type.
    /// </summary>
    internal static void WriteMessage<T>(int field, T value, Action<T, ProtoWriter> write, ProtoWriter writer)
    {
        // A null message leaves its field out, and the reader then keeps whatever the target field
        // already held.
        if (value == null)
        {
            return;
        }
        ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
        // StartSubItem reserves the length prefix and EndSubItem fills it in once the body is
        // known. The two calls must pair up around the write, or the outer message is framed
        // wrongly.
        SubItemToken token = ProtoWriter.StartSubItem(value, writer);
        write(value, writer);
        ProtoWriter.EndSubItem(token, writer);
    }

    internal static void WriteMessages<T>(int field, List<T> values, Action<T, ProtoWriter> write, ProtoWriter writer)
    {
        if (values == null)
        {
            return;
        }
        for (int i = 0; i < values.Count; i++)
        {
            // Elements go in list order. A null element is skipped by WriteMessage, so the list
            // read back is one shorter for each null.
            WriteMessage(field, values[i], write, writer);
        }
    }

    /// <summary>
    /// Reads a nested message into value with read, the Read overload of its type.
    /// </summary>
    internal static T ReadMessage<T>(T value, Func<T, ProtoReader, T> read, ProtoReader reader)
    {
        // StartSubItem limits the reader to the sub-message's length, so the inner loop's
        // ReadFieldHeader returns 0 at its end. EndSubItem restores the outer limit; leaving out
        // either call misreads the rest of the outer message.
        SubItemToken token = ProtoReader.StartSubItem(reader);
        value = read(value, reader);
        ProtoReader.EndSubItem(token, reader);
        return value;
    }

    /// <summary>
    /// Appends one element of a repeated field, creating the list on the first one.
    /// </summary>
    internal static List<T> AddTo<T>(List<T> list, T item)
    {
        // A list that already exists is added to, not replaced: reading into an existing object
        // appends the new elements after the ones it had.
        if (list == null)
        {
            list = new List<T>();
        }
        list.Add(item);
        return list;
    }

    /// <summary>
    /// Three fixed32 fields, fifteen bytes in all. As the pos field of IdleUnit that becomes
    /// seventeen with the tag 0x12 and the length byte 0x0F.
    /// </summary>
    internal static void Write(global::Packet.cVector3 obj, ProtoWriter writer)
    {
        WriteField(1, obj.x, writer);
        WriteField(2, obj.y, writer);
        WriteField(3, obj.z, writer);
    }

    /// <summary>
    /// A field that repeats overwrites the earlier value; one that is missing keeps the value obj
    /// already had.
    /// </summary>
    internal static global::Packet.cVector3 Read(global::Packet.cVector3 obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.x = reader.ReadSingle(); break;
                case 2: obj.y = reader.ReadSingle(); break;
                case 3: obj.z = reader.ReadSingle(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Fields 1 to 19 are single uints, rs at 20 is a repeated uint, and mo and opt are strings.
    /// From field 16 on, every tag takes two bytes.
    /// </summary>
    internal static void Write(global::Packet.EquipItem obj, ProtoWriter writer)
    {
        WriteField(1, obj.iid, writer);
        WriteField(2, obj.cjcd, writer);
        WriteField(3, obj.icd, writer);
        WriteField(4, obj.slot, writer);
        WriteField(5, obj.job, writer);
        WriteField(6, obj.parts, writer);
        WriteField(7, obj.g, writer);
        WriteField(8, obj.qcd, writer);
        WriteField(9, obj.sc, writer);
        WriteField(10, obj.dsc, writer);
        WriteField(11, obj.exp, writer);
        WriteField(12, obj.lvl, writer);
        WriteField(13, obj.lf, writer);
        WriteField(14, obj.rx, writer);
        WriteField(15, obj.att, writer);
        WriteField(16, obj.ro, writer);
        WriteField(17, obj.sw, writer);
        WriteField(18, obj.skc, writer);
        WriteField(19, obj.skl, writer);
        WriteField(20, obj.rs, writer);
        WriteField(21, obj.mo, writer);
        WriteField(22, obj.opt, writer);
    }

    /// <summary>
    /// rs collects one element per field-20 entry, in arrival order. Every list element of this
    /// type arrives with obj null and is created here.
    /// </summary>
    internal static global::Packet.EquipItem Read(global::Packet.EquipItem obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.EquipItem();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.iid = reader.ReadUInt32(); break;
                case 2: obj.cjcd = reader.ReadUInt32(); break;
                case 3: obj.icd = reader.ReadUInt32(); break;
                case 4: obj.slot = reader.ReadUInt32(); break;
                case 5: obj.job = reader.ReadUInt32(); break;
                case 6: obj.parts = reader.ReadUInt32(); break;
                case 7: obj.g = reader.ReadUInt32(); break;
                case 8: obj.qcd = reader.ReadUInt32(); break;
                case 9: obj.sc = reader.ReadUInt32(); break;
                case 10: obj.dsc = reader.ReadUInt32(); break;
                case 11: obj.exp = reader.ReadUInt32(); break;
                case 12: obj.lvl = reader.ReadUInt32(); break;
                case 13: obj.lf = reader.ReadUInt32(); break;
                case 14: obj.rx = reader.ReadUInt32(); break;
                case 15: obj.att = reader.ReadUInt32(); break;
                case 16: obj.ro = reader.ReadUInt32(); break;
                case 17: obj.sw = reader.ReadUInt32(); break;
                case 18: obj.skc = reader.ReadUInt32(); break;
                case 19: obj.skl = reader.ReadUInt32(); break;
                case 20: obj.rs = AddTo(obj.rs, reader.ReadUInt32()); break;
                case 21: obj.mo = reader.ReadString(); break;
                case 22: obj.opt = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// opt and optv are the only strings and drop out when null; lf comes last at field 10, after
    /// them.
    /// </summary>
    internal static void Write(global::Packet.EquipCostumeItem obj, ProtoWriter writer)
    {
        WriteField(1, obj.iid, writer);
        WriteField(2, obj.cjcd, writer);
        WriteField(3, obj.icd, writer);
        WriteField(4, obj.slot, writer);
        WriteField(5, obj.job, writer);
        WriteField(6, obj.parts, writer);
        WriteField(7, obj.show, writer);
        WriteField(8, obj.opt, writer);
        WriteField(9, obj.optv, writer);
        WriteField(10, obj.lf, writer);
    }

    /// <summary>
    /// All ten fields are single-valued, so a field sent twice keeps the later value.
    /// </summary>
    internal static global::Packet.EquipCostumeItem Read(global::Packet.EquipCostumeItem obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.EquipCostumeItem();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.iid = reader.ReadUInt32(); break;
                case 2: obj.cjcd = reader.ReadUInt32(); break;
                case 3: obj.icd = reader.ReadUInt32(); break;
                case 4: obj.slot = reader.ReadUInt32(); break;
                case 5: obj.job = reader.ReadUInt32(); break;
                case 6: obj.parts = reader.ReadUInt32(); break;
                case 7: obj.show = reader.ReadUInt32(); break;
                case 8: obj.opt = reader.ReadString(); break;
                case 9: obj.optv = reader.ReadString(); break;
                case 10: obj.lf = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Nine uint fields and no strings, so the body is never shorter than eighteen bytes: one tag
    /// byte and at least one value byte each.
    /// </summary>
    internal static void Write(global::Packet.EquipPet obj, ProtoWriter writer)
    {
        WriteField(1, obj.pid, writer);
        WriteField(2, obj.cjcd, writer);
        WriteField(3, obj.icd, writer);
        WriteField(4, obj.g, writer);
        WriteField(5, obj.slot, writer);
        WriteField(6, obj.qcd, writer);
        WriteField(7, obj.exp, writer);
        WriteField(8, obj.lvl, writer);
        WriteField(9, obj.lf, writer);
    }

    /// <summary>
    /// pid to lf map one to one onto fields 1 to 9; any field above 9 is skipped.
    /// </summary>
    internal static global::Packet.EquipPet Read(global::Packet.EquipPet obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.EquipPet();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.pid = reader.ReadUInt32(); break;
                case 2: obj.cjcd = reader.ReadUInt32(); break;
                case 3: obj.icd = reader.ReadUInt32(); break;
                case 4: obj.g = reader.ReadUInt32(); break;
                case 5: obj.slot = reader.ReadUInt32(); break;
                case 6: obj.qcd = reader.ReadUInt32(); break;
                case 7: obj.exp = reader.ReadUInt32(); break;
                case 8: obj.lvl = reader.ReadUInt32(); break;
                case 9: obj.lf = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// skillcd 0 and skilllvl 0 still make the four bytes 08 00 10 00.
    /// </summary>
    internal static void Write(global::Packet.SkillList obj, ProtoWriter writer)
    {
        WriteField(1, obj.skillcd, writer);
        WriteField(2, obj.skilllvl, writer);
    }

    /// <summary>
    /// Each element of skills and guildskills in the player messages is read through here into a
    /// new SkillList.
    /// </summary>
    internal static global::Packet.SkillList Read(global::Packet.SkillList obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.SkillList();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.skillcd = reader.ReadUInt32(); break;
                case 2: obj.skilllvl = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// With id 1 and sec 3600 the body is five bytes: two tags, one byte for id and the two bytes
    /// 90 1C for sec.
    /// </summary>
    internal static void Write(global::Packet.tEventData obj, ProtoWriter writer)
    {
        WriteField(1, obj.id, writer);
        WriteField(2, obj.sec, writer);
    }

    /// <summary>
    /// Read once per element of GameStartBc.timeevt.
    /// </summary>
    internal static global::Packet.tEventData Read(global::Packet.tEventData obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.tEventData();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.id = reader.ReadUInt32(); break;
                case 2: obj.sec = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// nm, pp and guildname are strings and drop out when null; the ten uints are always present.
    /// </summary>
    internal static void Write(global::Packet.tRFriendData obj, ProtoWriter writer)
    {
        WriteField(1, obj.id, writer);
        WriteField(2, obj.jcd, writer);
        WriteField(3, obj.lvl, writer);
        WriteField(4, obj.plvl, writer);
        WriteField(5, obj.nm, writer);
        WriteField(6, obj.of, writer);
        WriteField(7, obj.tm, writer);
        WriteField(8, obj.pf, writer);
        WriteField(9, obj.mf, writer);
        WriteField(10, obj.pp, writer);
        WriteField(11, obj.guildname, writer);
        WriteField(12, obj.guildmark1, writer);
        WriteField(13, obj.guildmark2, writer);
    }

    /// <summary>
    /// guildmark1 and guildmark2 at 12 and 13 follow guildname at 11. The field numbers, not the
    /// arrival order, decide where each value lands.
    /// </summary>
    internal static global::Packet.tRFriendData Read(global::Packet.tRFriendData obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.tRFriendData();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.id = reader.ReadUInt32(); break;
                case 2: obj.jcd = reader.ReadUInt32(); break;
                case 3: obj.lvl = reader.ReadUInt32(); break;
                case 4: obj.plvl = reader.ReadUInt32(); break;
                case 5: obj.nm = reader.ReadString(); break;
                case 6: obj.of = reader.ReadUInt32(); break;
                case 7: obj.tm = reader.ReadUInt32(); break;
                case 8: obj.pf = reader.ReadUInt32(); break;
                case 9: obj.mf = reader.ReadUInt32(); break;
                case 10: obj.pp = reader.ReadString(); break;
                case 11: obj.guildname = reader.ReadString(); break;
                case 12: obj.guildmark1 = reader.ReadUInt32(); break;
                case 13: obj.guildmark2 = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// name, picspath and guildname are the strings; host, ready and ai go as plain uints like the
    /// others.
    /// </summary>
    internal static void Write(global::Packet.RoomPlayerData obj, ProtoWriter writer)
    {
        WriteField(1, obj.id, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.plvl, writer);
        WriteField(5, obj.name, writer);
        WriteField(6, obj.picspath, writer);
        WriteField(7, obj.pf, writer);
        WriteField(8, obj.host, writer);
        WriteField(9, obj.ready, writer);
        WriteField(10, obj.guildname, writer);
        WriteField(11, obj.guildmark1, writer);
        WriteField(12, obj.guildmark2, writer);
        WriteField(13, obj.ai, writer);
    }

    /// <summary>
    /// Each player of JoinRoomAns, PvPJoinRoomAns and GvGJoinAns is read through here into its own
    /// new object.
    /// </summary>
    internal static global::Packet.RoomPlayerData Read(global::Packet.RoomPlayerData obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.RoomPlayerData();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.id = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.plvl = reader.ReadUInt32(); break;
                case 5: obj.name = reader.ReadString(); break;
                case 6: obj.picspath = reader.ReadString(); break;
                case 7: obj.pf = reader.ReadUInt32(); break;
                case 8: obj.host = reader.ReadUInt32(); break;
                case 9: obj.ready = reader.ReadUInt32(); break;
                case 10: obj.guildname = reader.ReadString(); break;
                case 11: obj.guildmark1 = reader.ReadUInt32(); break;
                case 12: obj.guildmark2 = reader.ReadUInt32(); break;
                case 13: obj.ai = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomname sits between the numbers at field 2; a null roomname leaves only fields 1, 3 and 4.
    /// </summary>
    internal static void Write(global::Packet.RoomData obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.roomname, writer);
        WriteField(3, obj.stageid, writer);
        WriteField(4, obj.gametype, writer);
    }

    /// <summary>
    /// Read once for every element of WaitRoomListAns.rooms.
    /// </summary>
    internal static global::Packet.RoomData Read(global::Packet.RoomData obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.RoomData();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.roomname = reader.ReadString(); break;
                case 3: obj.stageid = reader.ReadUInt32(); break;
                case 4: obj.gametype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Fields 19 to 24 are repeated sub-messages. runes share the EquipItem writer with items, and
    /// guildskills share the SkillList writer with skills.
    /// </summary>
    internal static void Write(global::Packet.StartGamePlayerData obj, ProtoWriter writer)
    {
        WriteField(1, obj.id, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.plvl, writer);
        WriteField(5, obj.name, writer);
        WriteField(6, obj.picsflag, writer);
        WriteField(7, obj.picspath, writer);
        WriteField(8, obj.headcd, writer);
        WriteField(9, obj.facecd, writer);
        WriteField(10, obj.host, writer);
        WriteField(11, obj.battleid, writer);
        WriteField(12, obj.ai, writer);
        WriteField(13, obj.amt, writer);
        WriteField(14, obj.tm, writer);
        WriteField(15, obj.guildid, writer);
        WriteField(16, obj.guildname, writer);
        WriteField(17, obj.guildmark1, writer);
        WriteField(18, obj.guildmark2, writer);
        WriteMessages(19, obj.items, Write, writer);
        WriteMessages(20, obj.citems, Write, writer);
        WriteMessages(21, obj.pets, Write, writer);
        WriteMessages(22, obj.runes, Write, writer);
        WriteMessages(23, obj.skills, Write, writer);
        WriteMessages(24, obj.guildskills, Write, writer);
    }

    /// <summary>
    /// Lists stay null until their first element arrives, so a player sent with no pets has pets
    /// null, not an empty list.
    /// </summary>
    internal static global::Packet.StartGamePlayerData Read(global::Packet.StartGamePlayerData obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.StartGamePlayerData();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.id = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.plvl = reader.ReadUInt32(); break;
                case 5: obj.name = reader.ReadString(); break;
                case 6: obj.picsflag = reader.ReadUInt32(); break;
                case 7: obj.picspath = reader.ReadString(); break;
                case 8: obj.headcd = reader.ReadUInt32(); break;
                case 9: obj.facecd = reader.ReadUInt32(); break;
                case 10: obj.host = reader.ReadUInt32(); break;
                case 11: obj.battleid = reader.ReadUInt32(); break;
                case 12: obj.ai = reader.ReadUInt32(); break;
                case 13: obj.amt = reader.ReadUInt32(); break;
                case 14: obj.tm = reader.ReadUInt32(); break;
                case 15: obj.guildid = reader.ReadUInt32(); break;
                case 16: obj.guildname = reader.ReadString(); break;
                case 17: obj.guildmark1 = reader.ReadUInt32(); break;
                case 18: obj.guildmark2 = reader.ReadUInt32(); break;
                case 19: obj.items = AddTo(obj.items, ReadMessage(default(global::Packet.EquipItem), Read, reader)); break;
                case 20: obj.citems = AddTo(obj.citems, ReadMessage(default(global::Packet.EquipCostumeItem), Read, reader)); break;
                case 21: obj.pets = AddTo(obj.pets, ReadMessage(default(global::Packet.EquipPet), Read, reader)); break;
                case 22: obj.runes = AddTo(obj.runes, ReadMessage(default(global::Packet.EquipItem), Read, reader)); break;
                case 23: obj.skills = AddTo(obj.skills, ReadMessage(default(global::Packet.SkillList), Read, reader)); break;
                case 24: obj.guildskills = AddTo(obj.guildskills, ReadMessage(default(global::Packet.SkillList), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// skilllist at 17 is a string and skills at 26 a list of SkillList; both are written, each on
    /// its own.
    /// </summary>
    internal static void Write(global::Packet.PvPPlayerData obj, ProtoWriter writer)
    {
        WriteField(1, obj.id, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.plvl, writer);
        WriteField(5, obj.name, writer);
        WriteField(6, obj.picsflag, writer);
        WriteField(7, obj.picspath, writer);
        WriteField(8, obj.headcd, writer);
        WriteField(9, obj.facecd, writer);
        WriteField(10, obj.host, writer);
        WriteField(11, obj.teamid, writer);
        WriteField(12, obj.battleid, writer);
        WriteField(13, obj.victorymsg, writer);
        WriteField(14, obj.ai, writer);
        WriteField(15, obj.amt, writer);
        WriteField(16, obj.tm, writer);
        WriteField(17, obj.skilllist, writer);
        WriteField(18, obj.guildid, writer);
        WriteField(19, obj.guildname, writer);
        WriteField(20, obj.guildmark1, writer);
        WriteField(21, obj.guildmark2, writer);
        WriteMessages(22, obj.items, Write, writer);
        WriteMessages(23, obj.citems, Write, writer);
        WriteMessages(24, obj.pets, Write, writer);
        WriteMessages(25, obj.runes, Write, writer);
        WriteMessages(26, obj.skills, Write, writer);
        WriteMessages(27, obj.guildskills, Write, writer);
    }

    /// <summary>
    /// Same list handling as StartGamePlayerData, moved to fields 22 to 27 by teamid and
    /// victorymsg.
    /// </summary>
    internal static global::Packet.PvPPlayerData Read(global::Packet.PvPPlayerData obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPPlayerData();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.id = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.plvl = reader.ReadUInt32(); break;
                case 5: obj.name = reader.ReadString(); break;
                case 6: obj.picsflag = reader.ReadUInt32(); break;
                case 7: obj.picspath = reader.ReadString(); break;
                case 8: obj.headcd = reader.ReadUInt32(); break;
                case 9: obj.facecd = reader.ReadUInt32(); break;
                case 10: obj.host = reader.ReadUInt32(); break;
                case 11: obj.teamid = reader.ReadUInt32(); break;
                case 12: obj.battleid = reader.ReadUInt32(); break;
                case 13: obj.victorymsg = reader.ReadString(); break;
                case 14: obj.ai = reader.ReadUInt32(); break;
                case 15: obj.amt = reader.ReadUInt32(); break;
                case 16: obj.tm = reader.ReadUInt32(); break;
                case 17: obj.skilllist = reader.ReadString(); break;
                case 18: obj.guildid = reader.ReadUInt32(); break;
                case 19: obj.guildname = reader.ReadString(); break;
                case 20: obj.guildmark1 = reader.ReadUInt32(); break;
                case 21: obj.guildmark2 = reader.ReadUInt32(); break;
                case 22: obj.items = AddTo(obj.items, ReadMessage(default(global::Packet.EquipItem), Read, reader)); break;
                case 23: obj.citems = AddTo(obj.citems, ReadMessage(default(global::Packet.EquipCostumeItem), Read, reader)); break;
                case 24: obj.pets = AddTo(obj.pets, ReadMessage(default(global::Packet.EquipPet), Read, reader)); break;
                case 25: obj.runes = AddTo(obj.runes, ReadMessage(default(global::Packet.EquipItem), Read, reader)); break;
                case 26: obj.skills = AddTo(obj.skills, ReadMessage(default(global::Packet.SkillList), Read, reader)); break;
                case 27: obj.guildskills = AddTo(obj.guildskills, ReadMessage(default(global::Packet.SkillList), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then score, both uints; each element of PvPTeamGameEndBc.players is one of these.
    /// </summary>
    internal static void Write(global::Packet.PvPTeamScore obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.score, writer);
    }

    /// <summary>
    /// Unknown fields are skipped, so a sender with extra per-player fields still parses.
    /// </summary>
    internal static global::Packet.PvPTeamScore Read(global::Packet.PvPTeamScore obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPTeamScore();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.score = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// townid 0 still gives the body 08 00, so no element of TownListAns is empty.
    /// </summary>
    internal static void Write(global::Packet.TownInfo obj, ProtoWriter writer)
    {
        WriteField(1, obj.townid, writer);
    }

    /// <summary>
    /// Read once per townlists element.
    /// </summary>
    internal static global::Packet.TownInfo Read(global::Packet.TownInfo obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.TownInfo();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.townid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// pos and dir are nested messages; either one left null simply drops out of the body.
    /// </summary>
    internal static void Write(global::Packet.IdleUnit obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteMessage(2, obj.pos, Write, writer);
        WriteMessage(3, obj.dir, Write, writer);
    }

    /// <summary>
    /// pos and dir are read into the instances obj already holds, if any, so a coordinate missing
    /// from the wire keeps its old value.
    /// </summary>
    internal static global::Packet.IdleUnit Read(global::Packet.IdleUnit obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.IdleUnit();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.pos = ReadMessage(obj.pos, Read, reader); break;
                case 3: obj.dir = ReadMessage(obj.dir, Read, reader); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same layout as IdleUnit; only the list it travels in, MoveChunkBc.move, differs.
    /// </summary>
    internal static void Write(global::Packet.MoveUnit obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteMessage(2, obj.pos, Write, writer);
        WriteMessage(3, obj.dir, Write, writer);
    }

    /// <summary>
    /// Elements of MoveChunkBc arrive with obj null, so pos and dir merge into whatever a new
    /// MoveUnit starts with.
    /// </summary>
    internal static global::Packet.MoveUnit Read(global::Packet.MoveUnit obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.MoveUnit();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.pos = ReadMessage(obj.pos, Read, reader); break;
                case 3: obj.dir = ReadMessage(obj.dir, Read, reader); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// state is an int: a negative state takes ten bytes on the wire, any other value one to five.
    /// </summary>
    internal static void Write(global::Packet.StateUnit obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteMessage(2, obj.pos, Write, writer);
        WriteMessage(3, obj.dir, Write, writer);
        WriteField(4, obj.state, writer);
    }

    /// <summary>
    /// state is read back as a signed 32-bit value, matching the int write.
    /// </summary>
    internal static global::Packet.StateUnit Read(global::Packet.StateUnit obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.StateUnit();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.pos = ReadMessage(obj.pos, Read, reader); break;
                case 3: obj.dir = ReadMessage(obj.dir, Read, reader); break;
                case 4: obj.state = reader.ReadInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// pos at 10 is a single nested message; items, citems and pets at 11 to 13 repeat one
    /// sub-message per element.
    /// </summary>
    internal static void Write(global::Packet.PlayerDetail obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.jobcd, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.name, writer);
        WriteField(5, obj.headcd, writer);
        WriteField(6, obj.facecd, writer);
        WriteField(7, obj.guildname, writer);
        WriteField(8, obj.guildmark1, writer);
        WriteField(9, obj.guildmark2, writer);
        WriteMessage(10, obj.pos, Write, writer);
        WriteMessages(11, obj.items, Write, writer);
        WriteMessages(12, obj.citems, Write, writer);
        WriteMessages(13, obj.pets, Write, writer);
    }

    /// <summary>
    /// Each element of PlayerDetailAns.ans is read here. Its lists start null and grow by one per
    /// element.
    /// </summary>
    internal static global::Packet.PlayerDetail Read(global::Packet.PlayerDetail obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PlayerDetail();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.jobcd = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.name = reader.ReadString(); break;
                case 5: obj.headcd = reader.ReadUInt32(); break;
                case 6: obj.facecd = reader.ReadUInt32(); break;
                case 7: obj.guildname = reader.ReadString(); break;
                case 8: obj.guildmark1 = reader.ReadUInt32(); break;
                case 9: obj.guildmark2 = reader.ReadUInt32(); break;
                case 10: obj.pos = ReadMessage(obj.pos, Read, reader); break;
                case 11: obj.items = AddTo(obj.items, ReadMessage(default(global::Packet.EquipItem), Read, reader)); break;
                case 12: obj.citems = AddTo(obj.citems, ReadMessage(default(global::Packet.EquipCostumeItem), Read, reader)); break;
                case 13: obj.pets = AddTo(obj.pets, ReadMessage(default(global::Packet.EquipPet), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// data is the only string; type is written even when it is 0.
    /// </summary>
    internal static void Write(global::Packet.PacketDataCheck obj, ProtoWriter writer)
    {
        WriteField(1, obj.type, writer);
        WriteField(2, obj.data, writer);
    }

    /// <summary>
    /// data stays as obj had it when the body carries no field 2.
    /// </summary>
    internal static global::Packet.PacketDataCheck Read(global::Packet.PacketDataCheck obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PacketDataCheck();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.type = reader.ReadUInt32(); break;
                case 2: obj.data = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// The whole body is acctid: 0 gives 08 00 and 150 gives 08 96 01, so the frame is never empty.
    /// </summary>
    internal static void Write(global::Packet.HeartBeatReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
    }

    internal static global::Packet.HeartBeatReq Read(global::Packet.HeartBeatReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.HeartBeatReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// One field, result, so the body is two to six bytes.
    /// </summary>
    internal static void Write(global::Packet.HeartBeatAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// A body without field 1 leaves result as the new object has it.
    /// </summary>
    internal static global::Packet.HeartBeatAns Read(global::Packet.HeartBeatAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.HeartBeatAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Fourteen fields, with name, picspath and guildname as strings. Here guildname at 13 comes
    /// after the two marks, unlike in the room messages.
    /// </summary>
    internal static void Write(global::Packet.ConnectGameServerReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.name, writer);
        WriteField(5, obj.picsflag, writer);
        WriteField(6, obj.picspath, writer);
        WriteField(7, obj.plvl, writer);
        WriteField(8, obj.headcd, writer);
        WriteField(9, obj.facecd, writer);
        WriteField(10, obj.guildid, writer);
        WriteField(11, obj.guildmark1, writer);
        WriteField(12, obj.guildmark2, writer);
        WriteField(13, obj.guildname, writer);
        WriteField(14, obj.partyplay, writer);
    }

    /// <summary>
    /// partyplay at 14 is the last known field; any higher number is skipped.
    /// </summary>
    internal static global::Packet.ConnectGameServerReq Read(global::Packet.ConnectGameServerReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ConnectGameServerReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.name = reader.ReadString(); break;
                case 5: obj.picsflag = reader.ReadUInt32(); break;
                case 6: obj.picspath = reader.ReadString(); break;
                case 7: obj.plvl = reader.ReadUInt32(); break;
                case 8: obj.headcd = reader.ReadUInt32(); break;
                case 9: obj.facecd = reader.ReadUInt32(); break;
                case 10: obj.guildid = reader.ReadUInt32(); break;
                case 11: obj.guildmark1 = reader.ReadUInt32(); break;
                case 12: obj.guildmark2 = reader.ReadUInt32(); break;
                case 13: obj.guildname = reader.ReadString(); break;
                case 14: obj.partyplay = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result only: two bytes when it is below 128.
    /// </summary>
    internal static void Write(global::Packet.ConnectGameServerAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// result is the only field taken; anything else in the body is skipped field by field.
    /// </summary>
    internal static global::Packet.ConnectGameServerAns Read(global::Packet.ConnectGameServerAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ConnectGameServerAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomname and password are strings. Null leaves them out, while an empty password is still
    /// sent as a zero-length field.
    /// </summary>
    internal static void Write(global::Packet.CreateRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.stageid, writer);
        WriteField(2, obj.gametype, writer);
        WriteField(3, obj.roomname, writer);
        WriteField(4, obj.password, writer);
        WriteField(5, obj.cleartype, writer);
    }

    /// <summary>
    /// stageid, gametype and cleartype are uints; either string can be absent and then keeps the
    /// new object's value.
    /// </summary>
    internal static global::Packet.CreateRoomReq Read(global::Packet.CreateRoomReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.CreateRoomReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.stageid = reader.ReadUInt32(); break;
                case 2: obj.gametype = reader.ReadUInt32(); break;
                case 3: obj.roomname = reader.ReadString(); break;
                case 4: obj.password = reader.ReadString(); break;
                case 5: obj.cleartype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same four fields as RoomData, in the same order and with the same numbers.
    /// </summary>
    internal static void Write(global::Packet.CreateRoomAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.roomname, writer);
        WriteField(3, obj.stageid, writer);
        WriteField(4, obj.gametype, writer);
    }

    /// <summary>
    /// A missing roomname keeps the value of the new object.
    /// </summary>
    internal static global::Packet.CreateRoomAns Read(global::Packet.CreateRoomAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.CreateRoomAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.roomname = reader.ReadString(); break;
                case 3: obj.stageid = reader.ReadUInt32(); break;
                case 4: obj.gametype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Four uints, so the body is eight to twenty-four bytes.
    /// </summary>
    internal static void Write(global::Packet.JoinRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.gametype, writer);
        WriteField(3, obj.stageid, writer);
        WriteField(4, obj.joinmode, writer);
    }

    /// <summary>
    /// Fields are matched by number, so gametype at 2 and stageid at 3 can arrive in either order.
    /// </summary>
    internal static global::Packet.JoinRoomReq Read(global::Packet.JoinRoomReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.JoinRoomReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.gametype = reader.ReadUInt32(); break;
                case 3: obj.stageid = reader.ReadUInt32(); break;
                case 4: obj.joinmode = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// blessingbuffperformingid at 8 is a repeated uint and players at 9 a repeated RoomPlayerData;
    /// each element gets its own tag.
    /// </summary>
    internal static void Write(global::Packet.JoinRoomAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
        WriteField(2, obj.roomid, writer);
        WriteField(3, obj.roomname, writer);
        WriteField(4, obj.gametype, writer);
        WriteField(5, obj.stageid, writer);
        WriteField(6, obj.cleartype, writer);
        WriteField(7, obj.blessingbuffstep, writer);
        WriteField(8, obj.blessingbuffperformingid, writer);
        WriteMessages(9, obj.players, Write, writer);
    }

    /// <summary>
    /// Both lists are created on their first element, so a reply without players leaves players
    /// null.
    /// </summary>
    internal static global::Packet.JoinRoomAns Read(global::Packet.JoinRoomAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.JoinRoomAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                case 2: obj.roomid = reader.ReadUInt32(); break;
                case 3: obj.roomname = reader.ReadString(); break;
                case 4: obj.gametype = reader.ReadUInt32(); break;
                case 5: obj.stageid = reader.ReadUInt32(); break;
                case 6: obj.cleartype = reader.ReadUInt32(); break;
                case 7: obj.blessingbuffstep = reader.ReadUInt32(); break;
                case 8: obj.blessingbuffperformingid = AddTo(obj.blessingbuffperformingid, reader.ReadUInt32()); break;
                case 9: obj.players = AddTo(obj.players, ReadMessage(default(global::Packet.RoomPlayerData), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Twelve fields, three of them strings; blessingbuffstep and ai follow the guild fields.
    /// </summary>
    internal static void Write(global::Packet.JoinRoomBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.plvl, writer);
        WriteField(5, obj.name, writer);
        WriteField(6, obj.picspath, writer);
        WriteField(7, obj.pf, writer);
        WriteField(8, obj.guildname, writer);
        WriteField(9, obj.guildmark1, writer);
        WriteField(10, obj.guildmark2, writer);
        WriteField(11, obj.blessingbuffstep, writer);
        WriteField(12, obj.ai, writer);
    }

    /// <summary>
    /// Field numbers match the write above one to one; any other field is skipped.
    /// </summary>
    internal static global::Packet.JoinRoomBc Read(global::Packet.JoinRoomBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.JoinRoomBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.plvl = reader.ReadUInt32(); break;
                case 5: obj.name = reader.ReadString(); break;
                case 6: obj.picspath = reader.ReadString(); break;
                case 7: obj.pf = reader.ReadUInt32(); break;
                case 8: obj.guildname = reader.ReadString(); break;
                case 9: obj.guildmark1 = reader.ReadUInt32(); break;
                case 10: obj.guildmark2 = reader.ReadUInt32(); break;
                case 11: obj.blessingbuffstep = reader.ReadUInt32(); break;
                case 12: obj.ai = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// stageid comes first here, while GameStartBc puts gametype first; the field numbers, not the
    /// names, must match the peer.
    /// </summary>
    internal static void Write(global::Packet.MatchingStartReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.stageid, writer);
        WriteField(2, obj.gametype, writer);
    }

    /// <summary>
    /// Two uints, taken in whatever order they arrive.
    /// </summary>
    internal static global::Packet.MatchingStartReq Read(global::Packet.MatchingStartReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.MatchingStartReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.stageid = reader.ReadUInt32(); break;
                case 2: obj.gametype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Only result; zero is still written, so the reply always has a body.
    /// </summary>
    internal static void Write(global::Packet.MatchingStartAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Any field besides 1 is skipped.
    /// </summary>
    internal static global::Packet.MatchingStartAns Read(global::Packet.MatchingStartAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.MatchingStartAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid alone, written even when it is 0.
    /// </summary>
    internal static void Write(global::Packet.MatchingStopReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
    }

    /// <summary>
    /// roomid is the only field taken.
    /// </summary>
    internal static global::Packet.MatchingStopReq Read(global::Packet.MatchingStopReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.MatchingStopReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone; 0 still gives the two bytes 08 00.
    /// </summary>
    internal static void Write(global::Packet.MatchingStopAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept; others are skipped.
    /// </summary>
    internal static global::Packet.MatchingStopAns Read(global::Packet.MatchingStopAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.MatchingStopAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then roomid, both always present, so the body is at least four bytes.
    /// </summary>
    internal static void Write(global::Packet.ExitRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.roomid, writer);
    }

    /// <summary>
    /// Matched by number: roomid lands in field 2's slot even if it arrives first.
    /// </summary>
    internal static global::Packet.ExitRoomReq Read(global::Packet.ExitRoomReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ExitRoomReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.roomid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone; at least two bytes.
    /// </summary>
    internal static void Write(global::Packet.ExitRoomAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// A missing result field leaves the new object's value.
    /// </summary>
    internal static global::Packet.ExitRoomAns Read(global::Packet.ExitRoomAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ExitRoomAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid, hostid and superpeerid, all uints and all written even when zero.
    /// </summary>
    internal static void Write(global::Packet.ExitRoomBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.hostid, writer);
        WriteField(3, obj.superpeerid, writer);
    }

    /// <summary>
    /// A missing superpeerid keeps the new object's value.
    /// </summary>
    internal static global::Packet.ExitRoomBc Read(global::Packet.ExitRoomBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ExitRoomBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.hostid = reader.ReadUInt32(); break;
                case 3: obj.superpeerid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// message is the only string; with a null message only roomid and emoticon are sent.
    /// </summary>
    internal static void Write(global::Packet.ChatRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.message, writer);
        WriteField(3, obj.emoticon, writer);
    }

    /// <summary>
    /// emoticon at 3 is read as a uint whether or not a message came.
    /// </summary>
    internal static global::Packet.ChatRoomReq Read(global::Packet.ChatRoomReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChatRoomReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.message = reader.ReadString(); break;
                case 3: obj.emoticon = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// nickname and message are strings and emoticon a uint; with both strings null the body is
    /// just the emoticon field.
    /// </summary>
    internal static void Write(global::Packet.ChatRoomBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteField(2, obj.message, writer);
        WriteField(3, obj.emoticon, writer);
    }

    /// <summary>
    /// A field 1 or 2 that is present but empty sets an empty string, which is not the same as the
    /// field being absent.
    /// </summary>
    internal static global::Packet.ChatRoomBc Read(global::Packet.ChatRoomBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChatRoomBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.message = reader.ReadString(); break;
                case 3: obj.emoticon = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Five uints; slot at 5 is sent even when it is 0.
    /// </summary>
    internal static void Write(global::Packet.AiAddRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.plvl, writer);
        WriteField(5, obj.slot, writer);
    }

    /// <summary>
    /// roomid through slot map onto fields 1 to 5 in order.
    /// </summary>
    internal static global::Packet.AiAddRoomReq Read(global::Packet.AiAddRoomReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.AiAddRoomReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.plvl = reader.ReadUInt32(); break;
                case 5: obj.slot = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result only.
    /// </summary>
    internal static void Write(global::Packet.AiAddRoomAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Other fields are skipped.
    /// </summary>
    internal static global::Packet.AiAddRoomAns Read(global::Packet.AiAddRoomAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.AiAddRoomAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid, job and stageid as fields 1 to 3.
    /// </summary>
    internal static void Write(global::Packet.AiDeleteRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.stageid, writer);
    }

    /// <summary>
    /// All three are uints; a missing one keeps the new object's value.
    /// </summary>
    internal static global::Packet.AiDeleteRoomReq Read(global::Packet.AiDeleteRoomReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.AiDeleteRoomReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.stageid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid and job only; this broadcast carries no room or stage field.
    /// </summary>
    internal static void Write(global::Packet.AiDeleteRoomBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.job, writer);
    }

    /// <summary>
    /// Two uints read by field number.
    /// </summary>
    internal static global::Packet.AiDeleteRoomBc Read(global::Packet.AiDeleteRoomBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.AiDeleteRoomBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// stageid alone: stage 0 makes the body 08 00.
    /// </summary>
    internal static void Write(global::Packet.ChangeStageReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.stageid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeStageReq Read(global::Packet.ChangeStageReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeStageReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.stageid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// stageid alone, always written.
    /// </summary>
    internal static void Write(global::Packet.ChangeStageBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.stageid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeStageBc Read(global::Packet.ChangeStageBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeStageBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.stageid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// type alone, always written.
    /// </summary>
    internal static void Write(global::Packet.ChangeStageClearReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.type, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeStageClearReq Read(global::Packet.ChangeStageClearReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeStageClearReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.type = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// type alone, always written.
    /// </summary>
    internal static void Write(global::Packet.ChangeStageClearBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.type, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeStageClearBc Read(global::Packet.ChangeStageClearBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeStageClearBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.type = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// stageid then gametype, both uints, both always written.
    /// </summary>
    internal static void Write(global::Packet.GameStartReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.stageid, writer);
        WriteField(2, obj.gametype, writer);
    }

    /// <summary>
    /// The two uints can arrive in either order.
    /// </summary>
    internal static global::Packet.GameStartReq Read(global::Packet.GameStartReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GameStartReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.stageid = reader.ReadUInt32(); break;
                case 2: obj.gametype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// players at 5 are StartGamePlayerData sub-messages and timeevt at 6 tEventData sub-messages.
    /// seasonevt at 7 is a repeated uint with one tag per value.
    /// </summary>
    internal static void Write(global::Packet.GameStartBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.gametype, writer);
        WriteField(2, obj.stageid, writer);
        WriteField(3, obj.cleartype, writer);
        WriteField(4, obj.superpeerid, writer);
        WriteMessages(5, obj.players, Write, writer);
        WriteMessages(6, obj.timeevt, Write, writer);
        WriteField(7, obj.seasonevt, writer);
    }

    /// <summary>
    /// All three lists grow in arrival order and stay null when the body has no element for them.
    /// </summary>
    internal static global::Packet.GameStartBc Read(global::Packet.GameStartBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GameStartBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gametype = reader.ReadUInt32(); break;
                case 2: obj.stageid = reader.ReadUInt32(); break;
                case 3: obj.cleartype = reader.ReadUInt32(); break;
                case 4: obj.superpeerid = reader.ReadUInt32(); break;
                case 5: obj.players = AddTo(obj.players, ReadMessage(default(global::Packet.StartGamePlayerData), Read, reader)); break;
                case 6: obj.timeevt = AddTo(obj.timeevt, ReadMessage(default(global::Packet.tEventData), Read, reader)); break;
                case 7: obj.seasonevt = AddTo(obj.seasonevt, reader.ReadUInt32()); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctlists is the whole body; a null or empty list writes nothing at all, so the body is then
    /// empty.
    /// </summary>
    internal static void Write(global::Packet.TicketNoticeBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctlists, writer);
    }

    /// <summary>
    /// Each field-1 entry adds one account id; none leaves acctlists null.
    /// </summary>
    internal static global::Packet.TicketNoticeBc Read(global::Packet.TicketNoticeBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.TicketNoticeBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctlists = AddTo(obj.acctlists, reader.ReadUInt32()); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same single repeated field as TicketNoticeBc; a null or empty acctlists gives an empty body.
    /// </summary>
    internal static void Write(global::Packet.StageNoticeBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctlists, writer);
    }

    /// <summary>
    /// Ids are appended in arrival order.
    /// </summary>
    internal static global::Packet.StageNoticeBc Read(global::Packet.StageNoticeBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.StageNoticeBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctlists = AddTo(obj.acctlists, reader.ReadUInt32()); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// loaded is a uint, skilllist a string and bufflist a repeated uint at 3.
    /// </summary>
    internal static void Write(global::Packet.GameLoadedReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.loaded, writer);
        WriteField(2, obj.skilllist, writer);
        WriteField(3, obj.bufflist, writer);
    }

    /// <summary>
    /// bufflist gets one element per field-3 entry; skilllist stays as it was if absent.
    /// </summary>
    internal static global::Packet.GameLoadedReq Read(global::Packet.GameLoadedReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GameLoadedReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.loaded = reader.ReadUInt32(); break;
                case 2: obj.skilllist = reader.ReadString(); break;
                case 3: obj.bufflist = AddTo(obj.bufflist, reader.ReadUInt32()); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// buffcnt at 3 and bufflist at 4 are written separately; nothing here ties the count to the
    /// list length.
    /// </summary>
    internal static void Write(global::Packet.GameLoadedBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.result, writer);
        WriteField(3, obj.buffcnt, writer);
        WriteField(4, obj.bufflist, writer);
        WriteField(5, obj.coin, writer);
        WriteField(6, obj.ruby, writer);
        WriteField(7, obj.blessingbuffstep, writer);
    }

    /// <summary>
    /// bufflist collects field-4 values in order, and buffcnt is taken as sent.
    /// </summary>
    internal static global::Packet.GameLoadedBc Read(global::Packet.GameLoadedBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GameLoadedBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.result = reader.ReadUInt32(); break;
                case 3: obj.buffcnt = reader.ReadUInt32(); break;
                case 4: obj.bufflist = AddTo(obj.bufflist, reader.ReadUInt32()); break;
                case 5: obj.coin = reader.ReadUInt32(); break;
                case 6: obj.ruby = reader.ReadUInt32(); break;
                case 7: obj.blessingbuffstep = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// stageid then result, both uints.
    /// </summary>
    internal static void Write(global::Packet.GameEndReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.stageid, writer);
        WriteField(2, obj.result, writer);
    }

    /// <summary>
    /// Fields matched by number; others skipped.
    /// </summary>
    internal static global::Packet.GameEndReq Read(global::Packet.GameEndReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GameEndReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.stageid = reader.ReadUInt32(); break;
                case 2: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result only.
    /// </summary>
    internal static void Write(global::Packet.GameEndBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.GameEndBc Read(global::Packet.GameEndBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GameEndBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// revivednm is the only field, so a null name gives an empty body.
    /// </summary>
    internal static void Write(global::Packet.ReviveReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.revivednm, writer);
    }

    /// <summary>
    /// A missing field leaves revivednm as the new object has it.
    /// </summary>
    internal static global::Packet.ReviveReq Read(global::Packet.ReviveReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ReviveReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.revivednm = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result only, always written.
    /// </summary>
    internal static void Write(global::Packet.ReviveAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ReviveAns Read(global::Packet.ReviveAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ReviveAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// playernm and revivednm are strings; rubyamt is a uint written even at 0.
    /// </summary>
    internal static void Write(global::Packet.ReviveBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.playernm, writer);
        WriteField(2, obj.revivednm, writer);
        WriteField(3, obj.rubyamt, writer);
    }

    /// <summary>
    /// Either name can be absent and then keeps the new object's value.
    /// </summary>
    internal static global::Packet.ReviveBc Read(global::Packet.ReviveBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ReviveBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.playernm = reader.ReadString(); break;
                case 2: obj.revivednm = reader.ReadString(); break;
                case 3: obj.rubyamt = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// state alone, always written.
    /// </summary>
    internal static void Write(global::Packet.ChangeUsrStateReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.state, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeUsrStateReq Read(global::Packet.ChangeUsrStateReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeUsrStateReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.state = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then state, both uints.
    /// </summary>
    internal static void Write(global::Packet.ChangeUsrStateBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.state, writer);
    }

    /// <summary>
    /// The two uints can arrive in either order.
    /// </summary>
    internal static global::Packet.ChangeUsrStateBc Read(global::Packet.ChangeUsrStateBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeUsrStateBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.state = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid, moneytype and buffstep, all uints.
    /// </summary>
    internal static void Write(global::Packet.BuyBlessingBuffReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.moneytype, writer);
        WriteField(3, obj.buffstep, writer);
    }

    /// <summary>
    /// Three uints matched by field number.
    /// </summary>
    internal static global::Packet.BuyBlessingBuffReq Read(global::Packet.BuyBlessingBuffReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.moneytype = reader.ReadUInt32(); break;
                case 3: obj.buffstep = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// goldamt at 2 sits between moneytype and buffstep.
    /// </summary>
    internal static void Write(global::Packet.BuyBlessingBuffAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.moneytype, writer);
        WriteField(2, obj.goldamt, writer);
        WriteField(3, obj.buffstep, writer);
    }

    /// <summary>
    /// Matched by number, so the order of arrival does not matter.
    /// </summary>
    internal static global::Packet.BuyBlessingBuffAns Read(global::Packet.BuyBlessingBuffAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.BuyBlessingBuffAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.moneytype = reader.ReadUInt32(); break;
                case 2: obj.goldamt = reader.ReadUInt32(); break;
                case 3: obj.buffstep = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then buffstep.
    /// </summary>
    internal static void Write(global::Packet.BuyBlessingBuffBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.buffstep, writer);
    }

    /// <summary>
    /// Only fields 1 and 2 are kept.
    /// </summary>
    internal static global::Packet.BuyBlessingBuffBc Read(global::Packet.BuyBlessingBuffBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.BuyBlessingBuffBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.buffstep = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// level alone, always written.
    /// </summary>
    internal static void Write(global::Packet.PlayerLevelUp obj, ProtoWriter writer)
    {
        WriteField(1, obj.level, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PlayerLevelUp Read(global::Packet.PlayerLevelUp obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.level = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone, always written.
    /// </summary>
    internal static void Write(global::Packet.AllHeroDownReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.AllHeroDownReq Read(global::Packet.AllHeroDownReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone, always written.
    /// </summary>
    internal static void Write(global::Packet.AllHeroDownBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.AllHeroDownBc Read(global::Packet.AllHeroDownBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.AllHeroDownBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid alone, always written.
    /// </summary>
    internal static void Write(global::Packet.ReGameStartReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ReGameStartReq Read(global::Packet.ReGameStartReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// flag alone, written even when it is 0.
    /// </summary>
    internal static void Write(global::Packet.ReservedExitRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.flag, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ReservedExitRoomReq Read(global::Packet.ReservedExitRoomReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.flag = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then flag.
    /// </summary>
    internal static void Write(global::Packet.ReservedExitRoomBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.flag, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.ReservedExitRoomBc Read(global::Packet.ReservedExitRoomBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ReservedExitRoomBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.flag = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid alone, always written.
    /// </summary>
    internal static void Write(global::Packet.WaitRoomListReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.WaitRoomListReq Read(global::Packet.WaitRoomListReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// rooms is the whole body, so with no rooms nothing is written.
    /// </summary>
    internal static void Write(global::Packet.WaitRoomListAns obj, ProtoWriter writer)
    {
        WriteMessages(1, obj.rooms, Write, writer);
    }

    /// <summary>
    /// An empty reply leaves rooms null rather than an empty list.
    /// </summary>
    internal static global::Packet.WaitRoomListAns Read(global::Packet.WaitRoomListAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.WaitRoomListAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.rooms = AddTo(obj.rooms, ReadMessage(default(global::Packet.RoomData), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid then roomname; a null name sends roomid only.
    /// </summary>
    internal static void Write(global::Packet.ChangeRoomNameReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.roomname, writer);
    }

    /// <summary>
    /// roomname stays as it was when the body has no field 2.
    /// </summary>
    internal static global::Packet.ChangeRoomNameReq Read(global::Packet.ChangeRoomNameReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.roomname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result only.
    /// </summary>
    internal static void Write(global::Packet.ChangeRoomNameAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeRoomNameAns Read(global::Packet.ChangeRoomNameAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeRoomNameAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomname alone, so a null name gives an empty body.
    /// </summary>
    internal static void Write(global::Packet.ChangeRoomNameBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomname, writer);
    }

    /// <summary>
    /// A missing name keeps the new object's value.
    /// </summary>
    internal static global::Packet.ChangeRoomNameBc Read(global::Packet.ChangeRoomNameBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeRoomNameBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then state.
    /// </summary>
    internal static void Write(global::Packet.PVEGameReadyReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.state, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PVEGameReadyReq Read(global::Packet.PVEGameReadyReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.state = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result then state.
    /// </summary>
    internal static void Write(global::Packet.PVEGameReadyAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
        WriteField(2, obj.state, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PVEGameReadyAns Read(global::Packet.PVEGameReadyAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PVEGameReadyAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                case 2: obj.state = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then state.
    /// </summary>
    internal static void Write(global::Packet.PVEGameReadyBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.state, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PVEGameReadyBc Read(global::Packet.PVEGameReadyBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PVEGameReadyBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.state = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// gamemode leads at 1, then roomid, hostid and acctid; all four are always written.
    /// </summary>
    internal static void Write(global::Packet.DeportRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gamemode, writer);
        WriteField(2, obj.roomid, writer);
        WriteField(3, obj.hostid, writer);
        WriteField(4, obj.acctid, writer);
    }

    /// <summary>
    /// Four uints matched by number.
    /// </summary>
    internal static global::Packet.DeportRoomReq Read(global::Packet.DeportRoomReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gamemode = reader.ReadUInt32(); break;
                case 2: obj.roomid = reader.ReadUInt32(); break;
                case 3: obj.hostid = reader.ReadUInt32(); break;
                case 4: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result only.
    /// </summary>
    internal static void Write(global::Packet.DeportRoomAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.DeportRoomAns Read(global::Packet.DeportRoomAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.DeportRoomAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid alone.
    /// </summary>
    internal static void Write(global::Packet.DeportRoomBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.DeportRoomBc Read(global::Packet.DeportRoomBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.DeportRoomBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone.
    /// </summary>
    internal static void Write(global::Packet.DeportRoomInf obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.DeportRoomInf Read(global::Packet.DeportRoomInf obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.DeportRoomInf();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// curjob at 5 comes after job at 1; both are always written.
    /// </summary>
    internal static void Write(global::Packet.ChangeCharacterReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.job, writer);
        WriteField(2, obj.level, writer);
        WriteField(3, obj.headcd, writer);
        WriteField(4, obj.facecd, writer);
        WriteField(5, obj.curjob, writer);
    }

    /// <summary>
    /// Five uints matched by number.
    /// </summary>
    internal static global::Packet.ChangeCharacterReq Read(global::Packet.ChangeCharacterReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeCharacterReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.job = reader.ReadUInt32(); break;
                case 2: obj.level = reader.ReadUInt32(); break;
                case 3: obj.headcd = reader.ReadUInt32(); break;
                case 4: obj.facecd = reader.ReadUInt32(); break;
                case 5: obj.curjob = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result only.
    /// </summary>
    internal static void Write(global::Packet.ChangeCharacterAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeCharacterAns Read(global::Packet.ChangeCharacterAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeCharacterAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// player at 3 is one nested message written through the Write overload of its type; a null
    /// player drops out.
    /// </summary>
    internal static void Write(global::Packet.ChangeCharacterBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.curjob, writer);
        WriteMessage(3, obj.player, Write, writer);
    }

    /// <summary>
    /// player is read into obj.player if one is already there, so its absent fields keep their
    /// values.
    /// </summary>
    internal static global::Packet.ChangeCharacterBc Read(global::Packet.ChangeCharacterBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeCharacterBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.curjob = reader.ReadUInt32(); break;
                case 3: obj.player = ReadMessage(obj.player, Read, reader); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Seventeen fields, with name, picspath, victorymsg and guildname as strings. Fields 16 and 17
    /// take two-byte tags.
    /// </summary>
    internal static void Write(global::Packet.ConnectPvPServerReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.name, writer);
        WriteField(5, obj.picsflag, writer);
        WriteField(6, obj.picspath, writer);
        WriteField(7, obj.victorymsg, writer);
        WriteField(8, obj.pvprank, writer);
        WriteField(9, obj.guildid, writer);
        WriteField(10, obj.guildmark1, writer);
        WriteField(11, obj.guildmark2, writer);
        WriteField(12, obj.guildname, writer);
        WriteField(13, obj.headcd, writer);
        WriteField(14, obj.facecd, writer);
        WriteField(15, obj.attackpt, writer);
        WriteField(16, obj.defensept, writer);
        WriteField(17, obj.partyplay, writer);
    }

    /// <summary>
    /// attackpt and defensept at 15 and 16 are uints; any field past 17 is skipped.
    /// </summary>
    internal static global::Packet.ConnectPvPServerReq Read(global::Packet.ConnectPvPServerReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.name = reader.ReadString(); break;
                case 5: obj.picsflag = reader.ReadUInt32(); break;
                case 6: obj.picspath = reader.ReadString(); break;
                case 7: obj.victorymsg = reader.ReadString(); break;
                case 8: obj.pvprank = reader.ReadUInt32(); break;
                case 9: obj.guildid = reader.ReadUInt32(); break;
                case 10: obj.guildmark1 = reader.ReadUInt32(); break;
                case 11: obj.guildmark2 = reader.ReadUInt32(); break;
                case 12: obj.guildname = reader.ReadString(); break;
                case 13: obj.headcd = reader.ReadUInt32(); break;
                case 14: obj.facecd = reader.ReadUInt32(); break;
                case 15: obj.attackpt = reader.ReadUInt32(); break;
                case 16: obj.defensept = reader.ReadUInt32(); break;
                case 17: obj.partyplay = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// The lists at 16 to 21 all take two-byte tags, as their field numbers are 16 or more.
    /// </summary>
    internal static void Write(global::Packet.PvPPrivatePlayerDataBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.plvl, writer);
        WriteField(5, obj.name, writer);
        WriteField(6, obj.pf, writer);
        WriteField(7, obj.picspath, writer);
        WriteField(8, obj.headcd, writer);
        WriteField(9, obj.facecd, writer);
        WriteField(10, obj.weekwincnt, writer);
        WriteField(11, obj.weekscore, writer);
        WriteField(12, obj.guildid, writer);
        WriteField(13, obj.guildname, writer);
        WriteField(14, obj.guildmark1, writer);
        WriteField(15, obj.guildmark2, writer);
        WriteMessages(16, obj.items, Write, writer);
        WriteMessages(17, obj.citems, Write, writer);
        WriteMessages(18, obj.pets, Write, writer);
        WriteMessages(19, obj.runes, Write, writer);
        WriteMessages(20, obj.skills, Write, writer);
        WriteMessages(21, obj.guildskills, Write, writer);
    }

    /// <summary>
    /// Every list starts null and gets one element per matching sub-message, in arrival order.
    /// </summary>
    internal static global::Packet.PvPPrivatePlayerDataBc Read(global::Packet.PvPPrivatePlayerDataBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPPrivatePlayerDataBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.plvl = reader.ReadUInt32(); break;
                case 5: obj.name = reader.ReadString(); break;
                case 6: obj.pf = reader.ReadUInt32(); break;
                case 7: obj.picspath = reader.ReadString(); break;
                case 8: obj.headcd = reader.ReadUInt32(); break;
                case 9: obj.facecd = reader.ReadUInt32(); break;
                case 10: obj.weekwincnt = reader.ReadUInt32(); break;
                case 11: obj.weekscore = reader.ReadUInt32(); break;
                case 12: obj.guildid = reader.ReadUInt32(); break;
                case 13: obj.guildname = reader.ReadString(); break;
                case 14: obj.guildmark1 = reader.ReadUInt32(); break;
                case 15: obj.guildmark2 = reader.ReadUInt32(); break;
                case 16: obj.items = AddTo(obj.items, ReadMessage(default(global::Packet.EquipItem), Read, reader)); break;
                case 17: obj.citems = AddTo(obj.citems, ReadMessage(default(global::Packet.EquipCostumeItem), Read, reader)); break;
                case 18: obj.pets = AddTo(obj.pets, ReadMessage(default(global::Packet.EquipPet), Read, reader)); break;
                case 19: obj.runes = AddTo(obj.runes, ReadMessage(default(global::Packet.EquipItem), Read, reader)); break;
                case 20: obj.skills = AddTo(obj.skills, ReadMessage(default(global::Packet.SkillList), Read, reader)); break;
                case 21: obj.guildskills = AddTo(obj.guildskills, ReadMessage(default(global::Packet.SkillList), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// gametype alone, always written.
    /// </summary>
    internal static void Write(global::Packet.PvPCreateRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gametype, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PvPCreateRoomReq Read(global::Packet.PvPCreateRoomReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gametype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid then gametype.
    /// </summary>
    internal static void Write(global::Packet.PvPCreateRoomAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.gametype, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PvPCreateRoomAns Read(global::Packet.PvPCreateRoomAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPCreateRoomAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.gametype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid then gametype.
    /// </summary>
    internal static void Write(global::Packet.PvPJoinRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.gametype, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PvPJoinRoomReq Read(global::Packet.PvPJoinRoomReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.gametype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// players at 4 repeat one RoomPlayerData per player.
    /// </summary>
    internal static void Write(global::Packet.PvPJoinRoomAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
        WriteField(2, obj.roomid, writer);
        WriteField(3, obj.gametype, writer);
        WriteMessages(4, obj.players, Write, writer);
    }

    /// <summary>
    /// players stays null when the reply carries none.
    /// </summary>
    internal static global::Packet.PvPJoinRoomAns Read(global::Packet.PvPJoinRoomAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPJoinRoomAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                case 2: obj.roomid = reader.ReadUInt32(); break;
                case 3: obj.gametype = reader.ReadUInt32(); break;
                case 4: obj.players = AddTo(obj.players, ReadMessage(default(global::Packet.RoomPlayerData), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Ten fields; name, picspath and guildname are the strings.
    /// </summary>
    internal static void Write(global::Packet.PvPJoinRoomBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.plvl, writer);
        WriteField(5, obj.name, writer);
        WriteField(6, obj.picspath, writer);
        WriteField(7, obj.pf, writer);
        WriteField(8, obj.guildname, writer);
        WriteField(9, obj.guildmark1, writer);
        WriteField(10, obj.guildmark2, writer);
    }

    /// <summary>
    /// Fields match the write one to one; any other is skipped.
    /// </summary>
    internal static global::Packet.PvPJoinRoomBc Read(global::Packet.PvPJoinRoomBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPJoinRoomBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.plvl = reader.ReadUInt32(); break;
                case 5: obj.name = reader.ReadString(); break;
                case 6: obj.picspath = reader.ReadString(); break;
                case 7: obj.pf = reader.ReadUInt32(); break;
                case 8: obj.guildname = reader.ReadString(); break;
                case 9: obj.guildmark1 = reader.ReadUInt32(); break;
                case 10: obj.guildmark2 = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// gametype alone.
    /// </summary>
    internal static void Write(global::Packet.PvPPrivateMatchingReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gametype, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PvPPrivateMatchingReq Read(global::Packet.PvPPrivateMatchingReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gametype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid alone.
    /// </summary>
    internal static void Write(global::Packet.PvPPrivateMatchingStopReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PvPPrivateMatchingStopReq Read(global::Packet.PvPPrivateMatchingStopReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone.
    /// </summary>
    internal static void Write(global::Packet.PvPPrivateMatchingStopAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PvPPrivateMatchingStopAns Read(global::Packet.PvPPrivateMatchingStopAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPPrivateMatchingStopAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// gametype then matchtype.
    /// </summary>
    internal static void Write(global::Packet.PvPTeamMatchingReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gametype, writer);
        WriteField(2, obj.matchtype, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PvPTeamMatchingReq Read(global::Packet.PvPTeamMatchingReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gametype = reader.ReadUInt32(); break;
                case 2: obj.matchtype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid alone.
    /// </summary>
    internal static void Write(global::Packet.PvPTeamMatchingStopReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PvPTeamMatchingStopReq Read(global::Packet.PvPTeamMatchingStopReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone.
    /// </summary>
    internal static void Write(global::Packet.PvPTeamMatchingStopAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PvPTeamMatchingStopAns Read(global::Packet.PvPTeamMatchingStopAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPTeamMatchingStopAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then roomid.
    /// </summary>
    internal static void Write(global::Packet.PvPExitRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.roomid, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PvPExitRoomReq Read(global::Packet.PvPExitRoomReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPExitRoomReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.roomid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone.
    /// </summary>
    internal static void Write(global::Packet.PvPExitRoomAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PvPExitRoomAns Read(global::Packet.PvPExitRoomAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPExitRoomAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid, hostid and superpeerid, the same fields as ExitRoomBc.
    /// </summary>
    internal static void Write(global::Packet.PvPExitRoomBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.hostid, writer);
        WriteField(3, obj.superpeerid, writer);
    }

    /// <summary>
    /// Three uints matched by number.
    /// </summary>
    internal static global::Packet.PvPExitRoomBc Read(global::Packet.PvPExitRoomBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPExitRoomBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.hostid = reader.ReadUInt32(); break;
                case 3: obj.superpeerid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid alone.
    /// </summary>
    internal static void Write(global::Packet.PvPReviveReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PvPReviveReq Read(global::Packet.PvPReviveReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPReviveReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// rubyamt then wincnt.
    /// </summary>
    internal static void Write(global::Packet.PvPReviveAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.rubyamt, writer);
        WriteField(2, obj.wincnt, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PvPReviveAns Read(global::Packet.PvPReviveAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPReviveAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.rubyamt = reader.ReadUInt32(); break;
                case 2: obj.wincnt = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// gametype alone.
    /// </summary>
    internal static void Write(global::Packet.PvPGameStartReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gametype, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.PvPGameStartReq Read(global::Packet.PvPGameStartReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gametype = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// players here are PvPPlayerData sub-messages, not the StartGamePlayerData of GameStartBc.
    /// </summary>
    internal static void Write(global::Packet.PvPGameStartBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.gametype, writer);
        WriteField(2, obj.mapid, writer);
        WriteField(3, obj.cleartype, writer);
        WriteField(4, obj.superpeerid, writer);
        WriteMessages(5, obj.players, Write, writer);
    }

    /// <summary>
    /// mapid sits at 2 where GameStartBc has stageid; players stays null if none came.
    /// </summary>
    internal static global::Packet.PvPGameStartBc Read(global::Packet.PvPGameStartBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPGameStartBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gametype = reader.ReadUInt32(); break;
                case 2: obj.mapid = reader.ReadUInt32(); break;
                case 3: obj.cleartype = reader.ReadUInt32(); break;
                case 4: obj.superpeerid = reader.ReadUInt32(); break;
                case 5: obj.players = AddTo(obj.players, ReadMessage(default(global::Packet.PvPPlayerData), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// delaytick, tickcount and loaded are uints; skilllist is a string dropped when null.
    /// </summary>
    internal static void Write(global::Packet.PvPGameLoadedReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.delaytick, writer);
        WriteField(2, obj.tickcount, writer);
        WriteField(3, obj.loaded, writer);
        WriteField(4, obj.skilllist, writer);
    }

    /// <summary>
    /// skilllist keeps its value when field 4 is absent.
    /// </summary>
    internal static global::Packet.PvPGameLoadedReq Read(global::Packet.PvPGameLoadedReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.delaytick = reader.ReadUInt32(); break;
                case 2: obj.tickcount = reader.ReadUInt32(); break;
                case 3: obj.loaded = reader.ReadUInt32(); break;
                case 4: obj.skilllist = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then result.
    /// </summary>
    internal static void Write(global::Packet.PvPGameLoadedBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.result, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PvPGameLoadedBc Read(global::Packet.PvPGameLoadedBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPGameLoadedBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Four uints: gametype, acctid, result and hp.
    /// </summary>
    internal static void Write(global::Packet.PvPGameEndReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gametype, writer);
        WriteField(2, obj.acctid, writer);
        WriteField(3, obj.result, writer);
        WriteField(4, obj.hp, writer);
    }

    /// <summary>
    /// Fields matched by number; others skipped.
    /// </summary>
    internal static global::Packet.PvPGameEndReq Read(global::Packet.PvPGameEndReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gametype = reader.ReadUInt32(); break;
                case 2: obj.acctid = reader.ReadUInt32(); break;
                case 3: obj.result = reader.ReadUInt32(); break;
                case 4: obj.hp = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid then result.
    /// </summary>
    internal static void Write(global::Packet.PvPGameEndBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.result, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PvPGameEndBc Read(global::Packet.PvPGameEndBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPGameEndBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctptlist at 3 is a repeated uint with one tag per value.
    /// </summary>
    internal static void Write(global::Packet.PvPTeamGameEndReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gametype, writer);
        WriteField(2, obj.winteamid, writer);
        WriteField(3, obj.acctptlist, writer);
    }

    /// <summary>
    /// acctptlist grows in arrival order.
    /// </summary>
    internal static global::Packet.PvPTeamGameEndReq Read(global::Packet.PvPTeamGameEndReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gametype = reader.ReadUInt32(); break;
                case 2: obj.winteamid = reader.ReadUInt32(); break;
                case 3: obj.acctptlist = AddTo(obj.acctptlist, reader.ReadUInt32()); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// players is the whole body: one PvPTeamScore per entry, nothing when the list is empty.
    /// </summary>
    internal static void Write(global::Packet.PvPTeamGameEndBc obj, ProtoWriter writer)
    {
        WriteMessages(1, obj.players, Write, writer);
    }

    /// <summary>
    /// players stays null when no entry came.
    /// </summary>
    internal static global::Packet.PvPTeamGameEndBc Read(global::Packet.PvPTeamGameEndBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPTeamGameEndBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.players = AddTo(obj.players, ReadMessage(default(global::Packet.PvPTeamScore), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same layout as ChatRoomReq: roomid, message, emoticon.
    /// </summary>
    internal static void Write(global::Packet.PvPChatRoomReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.message, writer);
        WriteField(3, obj.emoticon, writer);
    }

    /// <summary>
    /// A missing message keeps its previous value.
    /// </summary>
    internal static global::Packet.PvPChatRoomReq Read(global::Packet.PvPChatRoomReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.message = reader.ReadString(); break;
                case 3: obj.emoticon = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same layout as ChatRoomBc.
    /// </summary>
    internal static void Write(global::Packet.PvPChatRoomBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteField(2, obj.message, writer);
        WriteField(3, obj.emoticon, writer);
    }

    /// <summary>
    /// An empty nickname or message is set as an empty string; an absent one is left as is.
    /// </summary>
    internal static global::Packet.PvPChatRoomBc Read(global::Packet.PvPChatRoomBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPChatRoomBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.message = reader.ReadString(); break;
                case 3: obj.emoticon = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid then acctid.
    /// </summary>
    internal static void Write(global::Packet.PvPChangeHost obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.acctid, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.PvPChangeHost Read(global::Packet.PvPChangeHost obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PvPChangeHost();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// onoff alone, written even when 0.
    /// </summary>
    internal static void Write(global::Packet.NoticeMatchingBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.onoff, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.NoticeMatchingBc Read(global::Packet.NoticeMatchingBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.NoticeMatchingBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.onoff = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid alone.
    /// </summary>
    internal static void Write(global::Packet.GvGJoinReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.GvGJoinReq Read(global::Packet.GvGJoinReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// players is the whole body, one RoomPlayerData each.
    /// </summary>
    internal static void Write(global::Packet.GvGJoinAns obj, ProtoWriter writer)
    {
        WriteMessages(1, obj.players, Write, writer);
    }

    /// <summary>
    /// players stays null when the reply lists none.
    /// </summary>
    internal static global::Packet.GvGJoinAns Read(global::Packet.GvGJoinAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GvGJoinAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.players = AddTo(obj.players, ReadMessage(default(global::Packet.RoomPlayerData), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// name alone, so a null name gives an empty body.
    /// </summary>
    internal static void Write(global::Packet.GvGJoinBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.name, writer);
    }

    /// <summary>
    /// A missing name keeps the new object's value.
    /// </summary>
    internal static global::Packet.GvGJoinBc Read(global::Packet.GvGJoinBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GvGJoinBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.name = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// winteamid, totalhp and curhp as fields 1 to 3.
    /// </summary>
    internal static void Write(global::Packet.GvGEndReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.winteamid, writer);
        WriteField(2, obj.totalhp, writer);
        WriteField(3, obj.curhp, writer);
    }

    /// <summary>
    /// Three uints matched by number.
    /// </summary>
    internal static global::Packet.GvGEndReq Read(global::Packet.GvGEndReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.winteamid = reader.ReadUInt32(); break;
                case 2: obj.totalhp = reader.ReadUInt32(); break;
                case 3: obj.curhp = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone.
    /// </summary>
    internal static void Write(global::Packet.GvGEndAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.GvGEndAns Read(global::Packet.GvGEndAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GvGEndAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// winguildid, winnerscore and loserscore.
    /// </summary>
    internal static void Write(global::Packet.GvGEndBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.winguildid, writer);
        WriteField(2, obj.winnerscore, writer);
        WriteField(3, obj.loserscore, writer);
    }

    /// <summary>
    /// Three uints matched by number.
    /// </summary>
    internal static global::Packet.GvGEndBc Read(global::Packet.GvGEndBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.GvGEndBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.winguildid = reader.ReadUInt32(); break;
                case 2: obj.winnerscore = reader.ReadUInt32(); break;
                case 3: obj.loserscore = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Eleven fields; country at 11 closes the list, with name and guildname as the strings.
    /// </summary>
    internal static void Write(global::Packet.ConnectTownServerReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.job, writer);
        WriteField(3, obj.level, writer);
        WriteField(4, obj.name, writer);
        WriteField(5, obj.headcd, writer);
        WriteField(6, obj.facecd, writer);
        WriteField(7, obj.guildid, writer);
        WriteField(8, obj.guildmark1, writer);
        WriteField(9, obj.guildmark2, writer);
        WriteField(10, obj.guildname, writer);
        WriteField(11, obj.country, writer);
    }

    /// <summary>
    /// Fields matched by number; others skipped.
    /// </summary>
    internal static global::Packet.ConnectTownServerReq Read(global::Packet.ConnectTownServerReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.job = reader.ReadUInt32(); break;
                case 3: obj.level = reader.ReadUInt32(); break;
                case 4: obj.name = reader.ReadString(); break;
                case 5: obj.headcd = reader.ReadUInt32(); break;
                case 6: obj.facecd = reader.ReadUInt32(); break;
                case 7: obj.guildid = reader.ReadUInt32(); break;
                case 8: obj.guildmark1 = reader.ReadUInt32(); break;
                case 9: obj.guildmark2 = reader.ReadUInt32(); break;
                case 10: obj.guildname = reader.ReadString(); break;
                case 11: obj.country = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone.
    /// </summary>
    internal static void Write(global::Packet.ConnectTownServerAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ConnectTownServerAns Read(global::Packet.ConnectTownServerAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ConnectTownServerAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// townid alone.
    /// </summary>
    internal static void Write(global::Packet.EnterTownReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.townid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.EnterTownReq Read(global::Packet.EnterTownReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.townid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// pos at 2 is a nested message that drops out when null.
    /// </summary>
    internal static void Write(global::Packet.EnterTownAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.townid, writer);
        WriteMessage(2, obj.pos, Write, writer);
    }

    /// <summary>
    /// pos is read into any pos obj already holds.
    /// </summary>
    internal static global::Packet.EnterTownAns Read(global::Packet.EnterTownAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.EnterTownAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.townid = reader.ReadUInt32(); break;
                case 2: obj.pos = ReadMessage(obj.pos, Read, reader); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// state alone.
    /// </summary>
    internal static void Write(global::Packet.ExitTownReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.state, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ExitTownReq Read(global::Packet.ExitTownReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.state = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// state alone.
    /// </summary>
    internal static void Write(global::Packet.ExitTownAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.state, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ExitTownAns Read(global::Packet.ExitTownAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ExitTownAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.state = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid alone.
    /// </summary>
    internal static void Write(global::Packet.ExitTownBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ExitTownBc Read(global::Packet.ExitTownBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ExitTownBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid alone.
    /// </summary>
    internal static void Write(global::Packet.TownListReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.TownListReq Read(global::Packet.TownListReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// townlists is the whole body, one TownInfo per town.
    /// </summary>
    internal static void Write(global::Packet.TownListAns obj, ProtoWriter writer)
    {
        WriteMessages(1, obj.townlists, Write, writer);
    }

    /// <summary>
    /// townlists stays null when no town came.
    /// </summary>
    internal static global::Packet.TownListAns Read(global::Packet.TownListAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.TownListAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.townlists = AddTo(obj.townlists, ReadMessage(default(global::Packet.TownInfo), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// townid alone.
    /// </summary>
    internal static void Write(global::Packet.ChangeTownReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.townid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeTownReq Read(global::Packet.ChangeTownReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.townid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// townid alone.
    /// </summary>
    internal static void Write(global::Packet.ChangeTownAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.townid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeTownAns Read(global::Packet.ChangeTownAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeTownAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.townid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// country alone.
    /// </summary>
    internal static void Write(global::Packet.ChangeCountryInTownReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.country, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeCountryInTownReq Read(global::Packet.ChangeCountryInTownReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.country = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result, country and townid as fields 1 to 3.
    /// </summary>
    internal static void Write(global::Packet.ChangeCountryInTownAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
        WriteField(2, obj.country, writer);
        WriteField(3, obj.townid, writer);
    }

    /// <summary>
    /// Three uints matched by number.
    /// </summary>
    internal static global::Packet.ChangeCountryInTownAns Read(global::Packet.ChangeCountryInTownAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeCountryInTownAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                case 2: obj.country = reader.ReadUInt32(); break;
                case 3: obj.townid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctids is the whole body, one tag per id; an empty list gives an empty body.
    /// </summary>
    internal static void Write(global::Packet.PlayerDetailReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctids, writer);
    }

    /// <summary>
    /// Ids are appended in arrival order.
    /// </summary>
    internal static global::Packet.PlayerDetailReq Read(global::Packet.PlayerDetailReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctids = AddTo(obj.acctids, reader.ReadUInt32()); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// ans is the whole body, one PlayerDetail per player.
    /// </summary>
    internal static void Write(global::Packet.PlayerDetailAns obj, ProtoWriter writer)
    {
        WriteMessages(1, obj.ans, Write, writer);
    }

    /// <summary>
    /// ans stays null when no player came.
    /// </summary>
    internal static global::Packet.PlayerDetailAns Read(global::Packet.PlayerDetailAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.PlayerDetailAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.ans = AddTo(obj.ans, ReadMessage(default(global::Packet.PlayerDetail), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// gtime goes as a varint and ltime as a four-byte fixed32 float; the overloads are picked by
    /// the field types.
    /// </summary>
    internal static void Write(global::Packet.TimeSyncReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gtime, writer);
        WriteField(2, obj.ltime, writer);
    }

    /// <summary>
    /// gtime is taken as a 32-bit int and ltime as a float.
    /// </summary>
    internal static global::Packet.TimeSyncReq Read(global::Packet.TimeSyncReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gtime = reader.ReadInt32(); break;
                case 2: obj.ltime = reader.ReadSingle(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// ltime comes first here, then gtime, the reverse of the request.
    /// </summary>
    internal static void Write(global::Packet.TimeSyncAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.ltime, writer);
        WriteField(2, obj.gtime, writer);
    }

    /// <summary>
    /// gtime is taken as a 64-bit value and ltime as a float.
    /// </summary>
    internal static global::Packet.TimeSyncAns Read(global::Packet.TimeSyncAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.TimeSyncAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.ltime = reader.ReadSingle(); break;
                case 2: obj.gtime = reader.ReadInt64(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// gtime, then dir and pos as nested messages; a null dir or pos drops out.
    /// </summary>
    internal static void Write(global::Packet.MoveToReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gtime, writer);
        WriteMessage(2, obj.dir, Write, writer);
        WriteMessage(3, obj.pos, Write, writer);
    }

    /// <summary>
    /// dir and pos merge into the instances obj already holds, if any.
    /// </summary>
    internal static global::Packet.MoveToReq Read(global::Packet.MoveToReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.MoveToReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gtime = reader.ReadInt32(); break;
                case 2: obj.dir = ReadMessage(obj.dir, Read, reader); break;
                case 3: obj.pos = ReadMessage(obj.pos, Read, reader); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same layout as MoveToReq.
    /// </summary>
    internal static void Write(global::Packet.IdleReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.gtime, writer);
        WriteMessage(2, obj.dir, Write, writer);
        WriteMessage(3, obj.pos, Write, writer);
    }

    /// <summary>
    /// dir and pos merge into existing instances, as in MoveToReq.
    /// </summary>
    internal static global::Packet.IdleReq Read(global::Packet.IdleReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.IdleReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.gtime = reader.ReadInt32(); break;
                case 2: obj.dir = ReadMessage(obj.dir, Read, reader); break;
                case 3: obj.pos = ReadMessage(obj.pos, Read, reader); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// action leads at 1 and pushes gtime, dir and pos one field along compared with MoveToReq.
    /// </summary>
    internal static void Write(global::Packet.SocialActionReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.action, writer);
        WriteField(2, obj.gtime, writer);
        WriteMessage(3, obj.dir, Write, writer);
        WriteMessage(4, obj.pos, Write, writer);
    }

    /// <summary>
    /// gtime is taken as a 32-bit int; dir and pos merge into existing instances.
    /// </summary>
    internal static global::Packet.SocialActionReq Read(global::Packet.SocialActionReq obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.SocialActionReq();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.action = reader.ReadUInt32(); break;
                case 2: obj.gtime = reader.ReadInt32(); break;
                case 3: obj.dir = ReadMessage(obj.dir, Read, reader); break;
                case 4: obj.pos = ReadMessage(obj.pos, Read, reader); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// idle, move and state are three lists of sub-messages; each element is length-prefixed on its
    /// own.
    /// </summary>
    internal static void Write(global::Packet.MoveChunkBc obj, ProtoWriter writer)
    {
        WriteMessages(1, obj.idle, Write, writer);
        WriteMessages(2, obj.move, Write, writer);
        WriteMessages(3, obj.state, Write, writer);
    }

    /// <summary>
    /// Each list grows in arrival order and stays null when no element came for it.
    /// </summary>
    internal static global::Packet.MoveChunkBc Read(global::Packet.MoveChunkBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.MoveChunkBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.idle = AddTo(obj.idle, ReadMessage(default(global::Packet.IdleUnit), Read, reader)); break;
                case 2: obj.move = AddTo(obj.move, ReadMessage(default(global::Packet.MoveUnit), Read, reader)); break;
                case 3: obj.state = AddTo(obj.state, ReadMessage(default(global::Packet.StateUnit), Read, reader)); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// nickname and message are strings, emoticon a uint.
    /// </summary>
    internal static void Write(global::Packet.TownChatReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteField(2, obj.message, writer);
        WriteField(3, obj.emoticon, writer);
    }

    /// <summary>
    /// Absent strings keep their previous value.
    /// </summary>
    internal static global::Packet.TownChatReq Read(global::Packet.TownChatReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.message = reader.ReadString(); break;
                case 3: obj.emoticon = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid leads, then the same three fields as the request, one number higher.
    /// </summary>
    internal static void Write(global::Packet.TownChatBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
        WriteField(2, obj.nickname, writer);
        WriteField(3, obj.message, writer);
        WriteField(4, obj.emoticon, writer);
    }

    /// <summary>
    /// Fields matched by number; others skipped.
    /// </summary>
    internal static global::Packet.TownChatBc Read(global::Packet.TownChatBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.TownChatBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                case 2: obj.nickname = reader.ReadString(); break;
                case 3: obj.message = reader.ReadString(); break;
                case 4: obj.emoticon = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// picspath leads at field 1 here, unlike the other connect requests; sessionkey at 12 is a
    /// uint.
    /// </summary>
    internal static void Write(global::Packet.ConnectChatServerReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.picspath, writer);
        WriteField(2, obj.picsflag, writer);
        WriteField(3, obj.acctid, writer);
        WriteField(4, obj.nickname, writer);
        WriteField(5, obj.job, writer);
        WriteField(6, obj.level, writer);
        WriteField(7, obj.plvl, writer);
        WriteField(8, obj.guildid, writer);
        WriteField(9, obj.guildmark1, writer);
        WriteField(10, obj.guildmark2, writer);
        WriteField(11, obj.guildname, writer);
        WriteField(12, obj.sessionkey, writer);
        WriteField(13, obj.country, writer);
    }

    /// <summary>
    /// Thirteen fields matched by number; any other is skipped.
    /// </summary>
    internal static global::Packet.ConnectChatServerReq Read(global::Packet.ConnectChatServerReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.picspath = reader.ReadString(); break;
                case 2: obj.picsflag = reader.ReadUInt32(); break;
                case 3: obj.acctid = reader.ReadUInt32(); break;
                case 4: obj.nickname = reader.ReadString(); break;
                case 5: obj.job = reader.ReadUInt32(); break;
                case 6: obj.level = reader.ReadUInt32(); break;
                case 7: obj.plvl = reader.ReadUInt32(); break;
                case 8: obj.guildid = reader.ReadUInt32(); break;
                case 9: obj.guildmark1 = reader.ReadUInt32(); break;
                case 10: obj.guildmark2 = reader.ReadUInt32(); break;
                case 11: obj.guildname = reader.ReadString(); break;
                case 12: obj.sessionkey = reader.ReadUInt32(); break;
                case 13: obj.country = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result alone.
    /// </summary>
    internal static void Write(global::Packet.ConnectChatServerAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ConnectChatServerAns Read(global::Packet.ConnectChatServerAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ConnectChatServerAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid alone.
    /// </summary>
    internal static void Write(global::Packet.HeartBeatChatReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.HeartBeatChatReq Read(global::Packet.HeartBeatChatReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// acctid alone.
    /// </summary>
    internal static void Write(global::Packet.HeartBeatChatAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.acctid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.HeartBeatChatAns Read(global::Packet.HeartBeatChatAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.HeartBeatChatAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// message alone, so a null message gives an empty body.
    /// </summary>
    internal static void Write(global::Packet.NoticeAllReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.message, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.NoticeAllReq Read(global::Packet.NoticeAllReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.message = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// msg1 and msg2 are both strings; with both null the body is empty.
    /// </summary>
    internal static void Write(global::Packet.NoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.msg1, writer);
        WriteField(2, obj.msg2, writer);
    }

    /// <summary>
    /// Either message can be absent and then keeps its previous value.
    /// </summary>
    internal static global::Packet.NoticeReq Read(global::Packet.NoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.msg1 = reader.ReadString(); break;
                case 2: obj.msg2 = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// type and rank are ints, so a negative value takes ten bytes.
    /// </summary>
    internal static void Write(global::Packet.NoticeRankReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.name, writer);
        WriteField(2, obj.type, writer);
        WriteField(3, obj.rank, writer);
    }

    /// <summary>
    /// type and rank are taken as signed 32-bit values.
    /// </summary>
    internal static global::Packet.NoticeRankReq Read(global::Packet.NoticeRankReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.name = reader.ReadString(); break;
                case 2: obj.type = reader.ReadInt32(); break;
                case 3: obj.rank = reader.ReadInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// nickname then message, both strings.
    /// </summary>
    internal static void Write(global::Packet.ChannelChattingReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteField(2, obj.message, writer);
    }

    /// <summary>
    /// Two strings matched by number.
    /// </summary>
    internal static global::Packet.ChannelChattingReq Read(global::Packet.ChannelChattingReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.message = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// nickname then message.
    /// </summary>
    internal static void Write(global::Packet.WhisperChattingReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteField(2, obj.message, writer);
    }

    /// <summary>
    /// Two strings matched by number.
    /// </summary>
    internal static global::Packet.WhisperChattingReq Read(global::Packet.WhisperChattingReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.message = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// nickname then message.
    /// </summary>
    internal static void Write(global::Packet.WhisperChattingAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteField(2, obj.message, writer);
    }

    /// <summary>
    /// An empty string is set as empty; an absent one is left as is.
    /// </summary>
    internal static global::Packet.WhisperChattingAns Read(global::Packet.WhisperChattingAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.WhisperChattingAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.message = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// nickname as a string, channelid as a uint.
    /// </summary>
    internal static void Write(global::Packet.ChangeChannelReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteField(2, obj.channelid, writer);
    }

    /// <summary>
    /// Matched by number; others skipped.
    /// </summary>
    internal static global::Packet.ChangeChannelReq Read(global::Packet.ChangeChannelReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.channelid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result then channelid.
    /// </summary>
    internal static void Write(global::Packet.ChangeChannelAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
        WriteField(2, obj.channelid, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.ChangeChannelAns Read(global::Packet.ChangeChannelAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeChannelAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                case 2: obj.channelid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// country alone.
    /// </summary>
    internal static void Write(global::Packet.ChangeCountryInChatReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.country, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.ChangeCountryInChatReq Read(global::Packet.ChangeCountryInChatReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.country = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// result then country.
    /// </summary>
    internal static void Write(global::Packet.ChangeCountryInChatAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.result, writer);
        WriteField(2, obj.country, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.ChangeCountryInChatAns Read(global::Packet.ChangeCountryInChatAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.ChangeCountryInChatAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.result = reader.ReadUInt32(); break;
                case 2: obj.country = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// info at 2 is a nested message written through the Write overload of its type; null drops it.
    /// </summary>
    internal static void Write(global::Packet.FriendInviteCallReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteMessage(2, obj.info, Write, writer);
    }

    /// <summary>
    /// info merges into any instance obj already holds.
    /// </summary>
    internal static global::Packet.FriendInviteCallReq Read(global::Packet.FriendInviteCallReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.info = ReadMessage(obj.info, Read, reader); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// rejectednickname alone, so a null name gives an empty body.
    /// </summary>
    internal static void Write(global::Packet.FriendRejectCallReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.rejectednickname, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.FriendRejectCallReq Read(global::Packet.FriendRejectCallReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.rejectednickname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// expiredtm at 2 is a uint; info at 3 is nested and drops out when null.
    /// </summary>
    internal static void Write(global::Packet.FriendAcceptCallReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteField(2, obj.expiredtm, writer);
        WriteMessage(3, obj.info, Write, writer);
    }

    /// <summary>
    /// info merges into any instance obj already holds.
    /// </summary>
    internal static global::Packet.FriendAcceptCallReq Read(global::Packet.FriendAcceptCallReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.expiredtm = reader.ReadUInt32(); break;
                case 3: obj.info = ReadMessage(obj.info, Read, reader); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Two strings between roomid and stageid at the front and gamemode at the end.
    /// </summary>
    internal static void Write(global::Packet.GameModeInviteCallReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.stageid, writer);
        WriteField(3, obj.nickname, writer);
        WriteField(4, obj.invitednickname, writer);
        WriteField(5, obj.gamemode, writer);
    }

    /// <summary>
    /// Five fields matched by number.
    /// </summary>
    internal static global::Packet.GameModeInviteCallReq Read(global::Packet.GameModeInviteCallReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.stageid = reader.ReadUInt32(); break;
                case 3: obj.nickname = reader.ReadString(); break;
                case 4: obj.invitednickname = reader.ReadString(); break;
                case 5: obj.gamemode = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// nickname and invitingnickname are strings, gamemode a uint.
    /// </summary>
    internal static void Write(global::Packet.GameModeRejectCallReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.nickname, writer);
        WriteField(2, obj.invitingnickname, writer);
        WriteField(3, obj.gamemode, writer);
    }

    /// <summary>
    /// Three fields matched by number.
    /// </summary>
    internal static global::Packet.GameModeRejectCallReq Read(global::Packet.GameModeRejectCallReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.nickname = reader.ReadString(); break;
                case 2: obj.invitingnickname = reader.ReadString(); break;
                case 3: obj.gamemode = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// guildid alone.
    /// </summary>
    internal static void Write(global::Packet.DisbandGuildNoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.DisbandGuildNoticeReq Read(global::Packet.DisbandGuildNoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// guildid, guildname and nickname; the two strings drop out when null.
    /// </summary>
    internal static void Write(global::Packet.AcceptGuildNoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.guildname, writer);
        WriteField(3, obj.nickname, writer);
    }

    /// <summary>
    /// Three fields matched by number.
    /// </summary>
    internal static global::Packet.AcceptGuildNoticeReq Read(global::Packet.AcceptGuildNoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.guildname = reader.ReadString(); break;
                case 3: obj.nickname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same layout as AcceptGuildNoticeReq.
    /// </summary>
    internal static void Write(global::Packet.KickGuildNoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.guildname, writer);
        WriteField(3, obj.nickname, writer);
    }

    /// <summary>
    /// Three fields matched by number.
    /// </summary>
    internal static global::Packet.KickGuildNoticeReq Read(global::Packet.KickGuildNoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.guildname = reader.ReadString(); break;
                case 3: obj.nickname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same layout as AcceptGuildNoticeReq.
    /// </summary>
    internal static void Write(global::Packet.RejectGuildNoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.guildname, writer);
        WriteField(3, obj.nickname, writer);
    }

    /// <summary>
    /// Three fields matched by number.
    /// </summary>
    internal static global::Packet.RejectGuildNoticeReq Read(global::Packet.RejectGuildNoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.guildname = reader.ReadString(); break;
                case 3: obj.nickname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same three fields as the request.
    /// </summary>
    internal static void Write(global::Packet.RejectGuildNoticeAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.guildname, writer);
        WriteField(3, obj.nickname, writer);
    }

    /// <summary>
    /// Matched by number; others skipped.
    /// </summary>
    internal static global::Packet.RejectGuildNoticeAns Read(global::Packet.RejectGuildNoticeAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.RejectGuildNoticeAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.guildname = reader.ReadString(); break;
                case 3: obj.nickname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// guildid then message.
    /// </summary>
    internal static void Write(global::Packet.GuildChatReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.message, writer);
    }

    /// <summary>
    /// Matched by number; others skipped.
    /// </summary>
    internal static global::Packet.GuildChatReq Read(global::Packet.GuildChatReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.message = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// guildid alone.
    /// </summary>
    internal static void Write(global::Packet.LeaveGuildNoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.LeaveGuildNoticeReq Read(global::Packet.LeaveGuildNoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// guildname comes last at 4, after the two marks.
    /// </summary>
    internal static void Write(global::Packet.CreateGuildNoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.guildmark1, writer);
        WriteField(3, obj.guildmark2, writer);
        WriteField(4, obj.guildname, writer);
    }

    /// <summary>
    /// Four fields matched by number.
    /// </summary>
    internal static global::Packet.CreateGuildNoticeReq Read(global::Packet.CreateGuildNoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.guildmark1 = reader.ReadUInt32(); break;
                case 3: obj.guildmark2 = reader.ReadUInt32(); break;
                case 4: obj.guildname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// guildid then guildnm.
    /// </summary>
    internal static void Write(global::Packet.ChangeGuildNameNoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.guildnm, writer);
    }

    /// <summary>
    /// Matched by number; others skipped.
    /// </summary>
    internal static global::Packet.ChangeGuildNameNoticeReq Read(global::Packet.ChangeGuildNameNoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.guildnm = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// guildmaster is a string at 2.
    /// </summary>
    internal static void Write(global::Packet.ChangeGuildMasterNoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.guildmaster, writer);
    }

    /// <summary>
    /// Matched by number; others skipped.
    /// </summary>
    internal static global::Packet.ChangeGuildMasterNoticeReq Read(global::Packet.ChangeGuildMasterNoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.guildmaster = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// guildid and the two marks.
    /// </summary>
    internal static void Write(global::Packet.ChangeGuildMarkNoticeReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.guildmark1, writer);
        WriteField(3, obj.guildmark2, writer);
    }

    /// <summary>
    /// Three uints matched by number.
    /// </summary>
    internal static global::Packet.ChangeGuildMarkNoticeReq Read(global::Packet.ChangeGuildMarkNoticeReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.guildmark1 = reader.ReadUInt32(); break;
                case 3: obj.guildmark2 = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// guildid then donationamt.
    /// </summary>
    internal static void Write(global::Packet.ChangeGuildDonationReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.guildid, writer);
        WriteField(2, obj.donationamt, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.ChangeGuildDonationReq Read(global::Packet.ChangeGuildDonationReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.guildid = reader.ReadUInt32(); break;
                case 2: obj.donationamt = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// agid, dgid and dacctid, all uints.
    /// </summary>
    internal static void Write(global::Packet.SiegeStartRelayReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.agid, writer);
        WriteField(2, obj.dgid, writer);
        WriteField(3, obj.dacctid, writer);
    }

    /// <summary>
    /// Three uints matched by number.
    /// </summary>
    internal static global::Packet.SiegeStartRelayReq Read(global::Packet.SiegeStartRelayReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.agid = reader.ReadUInt32(); break;
                case 2: obj.dgid = reader.ReadUInt32(); break;
                case 3: obj.dacctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same three fields as the request.
    /// </summary>
    internal static void Write(global::Packet.SiegeStartRelayBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.agid, writer);
        WriteField(2, obj.dgid, writer);
        WriteField(3, obj.dacctid, writer);
    }

    /// <summary>
    /// Three uints matched by number.
    /// </summary>
    internal static global::Packet.SiegeStartRelayBc Read(global::Packet.SiegeStartRelayBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.SiegeStartRelayBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.agid = reader.ReadUInt32(); break;
                case 2: obj.dgid = reader.ReadUInt32(); break;
                case 3: obj.dacctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// medal at 4 follows the three start fields.
    /// </summary>
    internal static void Write(global::Packet.SiegeEndRelayReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.agid, writer);
        WriteField(2, obj.dgid, writer);
        WriteField(3, obj.dacctid, writer);
        WriteField(4, obj.medal, writer);
    }

    /// <summary>
    /// Four uints matched by number.
    /// </summary>
    internal static global::Packet.SiegeEndRelayReq Read(global::Packet.SiegeEndRelayReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.agid = reader.ReadUInt32(); break;
                case 2: obj.dgid = reader.ReadUInt32(); break;
                case 3: obj.dacctid = reader.ReadUInt32(); break;
                case 4: obj.medal = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Same four fields as the request.
    /// </summary>
    internal static void Write(global::Packet.SiegeEndRelayBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.agid, writer);
        WriteField(2, obj.dgid, writer);
        WriteField(3, obj.dacctid, writer);
        WriteField(4, obj.medal, writer);
    }

    /// <summary>
    /// Four uints matched by number.
    /// </summary>
    internal static global::Packet.SiegeEndRelayBc Read(global::Packet.SiegeEndRelayBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.SiegeEndRelayBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.agid = reader.ReadUInt32(); break;
                case 2: obj.dgid = reader.ReadUInt32(); break;
                case 3: obj.dacctid = reader.ReadUInt32(); break;
                case 4: obj.medal = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomname alone, so a null name gives an empty body.
    /// </summary>
    internal static void Write(global::Packet.CreateGroupReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomname, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.CreateGroupReq Read(global::Packet.CreateGroupReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid then roomname.
    /// </summary>
    internal static void Write(global::Packet.CreateGroupAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.roomname, writer);
    }

    /// <summary>
    /// Matched by number; others skipped.
    /// </summary>
    internal static global::Packet.CreateGroupAns Read(global::Packet.CreateGroupAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.CreateGroupAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.roomname = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// playername is the only string, between inviteroomid and inviterjob.
    /// </summary>
    internal static void Write(global::Packet.InviteGroupReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.inviteroomid, writer);
        WriteField(2, obj.playername, writer);
        WriteField(3, obj.inviterjob, writer);
    }

    /// <summary>
    /// Three fields matched by number.
    /// </summary>
    internal static global::Packet.InviteGroupReq Read(global::Packet.InviteGroupReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.inviteroomid = reader.ReadUInt32(); break;
                case 2: obj.playername = reader.ReadString(); break;
                case 3: obj.inviterjob = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid, roomname, nickname and job.
    /// </summary>
    internal static void Write(global::Packet.InviteGroupBc obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.roomname, writer);
        WriteField(3, obj.nickname, writer);
        WriteField(4, obj.job, writer);
    }

    /// <summary>
    /// Four fields matched by number.
    /// </summary>
    internal static global::Packet.InviteGroupBc Read(global::Packet.InviteGroupBc obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.InviteGroupBc();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.roomname = reader.ReadString(); break;
                case 3: obj.nickname = reader.ReadString(); break;
                case 4: obj.job = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid then acctid.
    /// </summary>
    internal static void Write(global::Packet.AcceptGroupReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.acctid, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.AcceptGroupReq Read(global::Packet.AcceptGroupReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomname sits between roomid and hostid.
    /// </summary>
    internal static void Write(global::Packet.AcceptGroupAns obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.roomname, writer);
        WriteField(3, obj.hostid, writer);
    }

    /// <summary>
    /// Three fields matched by number.
    /// </summary>
    internal static global::Packet.AcceptGroupAns Read(global::Packet.AcceptGroupAns obj, ProtoReader reader)
    {
        if (obj == null)
        {
            obj = new global::Packet.AcceptGroupAns();
        }
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.roomname = reader.ReadString(); break;
                case 3: obj.hostid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid then acctid, as in AcceptGroupReq.
    /// </summary>
    internal static void Write(global::Packet.RefusalGroupReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.acctid, writer);
    }

    /// <summary>
    /// Two uints matched by number.
    /// </summary>
    internal static global::Packet.RefusalGroupReq Read(global::Packet.RefusalGroupReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.acctid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid alone.
    /// </summary>
    internal static void Write(global::Packet.LeaveGroupReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.LeaveGroupReq Read(global::Packet.LeaveGroupReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid alone.
    /// </summary>
    internal static void Write(global::Packet.DisbandGroupReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
    }

    /// <summary>
    /// Only field 1 is kept.
    /// </summary>
    internal static global::Packet.DisbandGroupReq Read(global::Packet.DisbandGroupReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }

    /// <summary>
    /// roomid, then nickname and message as strings.
    /// </summary>
    internal static void Write(global::Packet.GroupChatReq obj, ProtoWriter writer)
    {
        WriteField(1, obj.roomid, writer);
        WriteField(2, obj.nickname, writer);
        WriteField(3, obj.message, writer);
    }

    /// <summary>
    /// Three fields matched by number.
    /// </summary>
    internal static global::Packet.GroupChatReq Read(global::Packet.GroupChatReq obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1: obj.roomid = reader.ReadUInt32(); break;
                case 2: obj.nickname = reader.ReadString(); break;
                case 3: obj.message = reader.ReadString(); break;
                default: reader.SkipField(); break;
            }
        }
        return obj;
    }
}

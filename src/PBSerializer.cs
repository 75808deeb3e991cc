/*
 * Exposes 34 static adapters, _205 through _238, on a sealed partial subclass of protobuf-net's
 * TypeModel. All of them share the signature (object, ProtoReader) returning object, so any of
 * them fits the same delegate shape without naming a concrete Packet type. Each adapter converts
 * the untyped value to one specific Packet type. It then passes that value, together with the same
 * reader, to the Read overload for that type and returns the result as object. A null value is
 * never cast; it is replaced by default of the target type. The adapters touch no fields and share
 * no state with each other.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using Packet;
    
#pragma warning disable 1591
    
public sealed partial class PBSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// The null check picks the branch before any cast happens. If the target type were a value
    /// type, unboxing a null object would throw NullReferenceException, so null goes through
    /// default(T) instead. A non-null value of an unrelated type makes the cast throw
    /// InvalidCastException before Read is reached. A value whose type derives from the target type
    /// passes the cast unchanged. Whatever the chosen Read overload returns is converted to object
    /// on the way out.
    /// </summary>
    internal static object _205(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.RefusalGroupReq)value, reader); return Read(default(global::Packet.RefusalGroupReq), reader); }
    internal static object _206(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.ReGameStartReq)value, reader); return Read(default(global::Packet.ReGameStartReq), reader); }
    internal static object _207(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.RejectGuildNoticeAns)value, reader); return Read(default(global::Packet.RejectGuildNoticeAns), reader); }
    internal static object _208(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.RejectGuildNoticeReq)value, reader); return Read(default(global::Packet.RejectGuildNoticeReq), reader); }
    /// <summary>
    /// Example: called with null, this takes the second branch and calls
    /// Read(default(ReservedExitRoomBc), reader). Called with a ReservedExitRoomBc instance, it
    /// calls Read with that same instance.
    /// </summary>
    internal static object _209(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.ReservedExitRoomBc)value, reader); return Read(default(global::Packet.ReservedExitRoomBc), reader); }
    internal static object _210(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.ReservedExitRoomReq)value, reader); return Read(default(global::Packet.ReservedExitRoomReq), reader); }
    internal static object _211(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.ReviveAns)value, reader); return Read(default(global::Packet.ReviveAns), reader); }
    internal static object _212(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.ReviveBc)value, reader); return Read(default(global::Packet.ReviveBc), reader); }
    internal static object _213(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.ReviveReq)value, reader); return Read(default(global::Packet.ReviveReq), reader); }
    /// <summary>
    /// Passing a ReviveAns object here fails at the RoomData cast and never calls Read. Passing
    /// null hands Read the default of RoomData, which is null when RoomData is a class.
    /// </summary>
    internal static object _214(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.RoomData)value, reader); return Read(default(global::Packet.RoomData), reader); }
    internal static object _215(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.RoomPlayerData)value, reader); return Read(default(global::Packet.RoomPlayerData), reader); }
    internal static object _216(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.SiegeEndRelayBc)value, reader); return Read(default(global::Packet.SiegeEndRelayBc), reader); }
    internal static object _217(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.SiegeEndRelayReq)value, reader); return Read(default(global::Packet.SiegeEndRelayReq), reader); }
    internal static object _218(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.SiegeStartRelayBc)value, reader); return Read(default(global::Packet.SiegeStartRelayBc), reader); }
    internal static object _219(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.SiegeStartRelayReq)value, reader); return Read(default(global::Packet.SiegeStartRelayReq), reader); }
    /// <summary>
    /// The number in each method's name follows the listing order, which is alphabetical by type
    /// name from RefusalGroupReq to WhisperChattingReq. The methods themselves never look at that
    /// number.
    /// </summary>
    internal static object _220(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.SkillList)value, reader); return Read(default(global::Packet.SkillList), reader); }
    internal static object _221(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.SocialActionReq)value, reader); return Read(default(global::Packet.SocialActionReq), reader); }
    internal static object _222(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.StageNoticeBc)value, reader); return Read(default(global::Packet.StageNoticeBc), reader); }
    internal static object _223(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.StartGamePlayerData)value, reader); return Read(default(global::Packet.StartGamePlayerData), reader); }
    internal static object _224(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.StateUnit)value, reader); return Read(default(global::Packet.StateUnit), reader); }
    /// <summary>
    /// The lowercase-prefixed type name is used exactly as it is declared. Overload resolution
    /// picks the Read that takes tEventData, so a change to that type's name or namespace has to be
    /// matched here.
    /// </summary>
    internal static object _225(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.tEventData)value, reader); return Read(default(global::Packet.tEventData), reader); }
    internal static object _226(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.TicketNoticeBc)value, reader); return Read(default(global::Packet.TicketNoticeBc), reader); }
    internal static object _227(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.TimeSyncAns)value, reader); return Read(default(global::Packet.TimeSyncAns), reader); }
    internal static object _228(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.TimeSyncReq)value, reader); return Read(default(global::Packet.TimeSyncReq), reader); }
    internal static object _229(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.TownChatBc)value, reader); return Read(default(global::Packet.TownChatBc), reader); }
    internal static object _230(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.TownChatReq)value, reader); return Read(default(global::Packet.TownChatReq), reader); }
    /// <summary>
    /// Request and answer types get separate adapters, for example TownListAns at _232 and
    /// TownListReq at _233. Each adapter casts only to its own type, so the two are not
    /// interchangeable even when the messages look alike.
    /// </summary>
    internal static object _231(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.TownInfo)value, reader); return Read(default(global::Packet.TownInfo), reader); }
    internal static object _232(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.TownListAns)value, reader); return Read(default(global::Packet.TownListAns), reader); }
    internal static object _233(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.TownListReq)value, reader); return Read(default(global::Packet.TownListReq), reader); }
    internal static object _234(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.tRFriendData)value, reader); return Read(default(global::Packet.tRFriendData), reader); }
    internal static object _235(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.WaitRoomListAns)value, reader); return Read(default(global::Packet.WaitRoomListAns), reader); }
    internal static object _236(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.WaitRoomListReq)value, reader); return Read(default(global::Packet.WaitRoomListReq), reader); }
    internal static object _237(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.WhisperChattingAns)value, reader); return Read(default(global::Packet.WhisperChattingAns), reader); }
    /// <summary>
    /// The reader is passed through untouched, so after the call its position is wherever the
    /// matching Read left it. This adapter does not check or reset that position, and it adds no
    /// handling of its own around failures from the cast or from Read.
    /// </summary>
    internal static object _238(object value, global::ProtoBuf.ProtoReader reader) { if (value != null) return Read((global::Packet.WhisperChattingReq)value, reader); return Read(default(global::Packet.WhisperChattingReq), reader); }
}

#pragma warning restore 1591

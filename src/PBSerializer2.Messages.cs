using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using static PBSerializer;

/// <summary>
/// The rest of the precompiled protobuf-net model for the RelayPacket messages: the three
/// TypeModel members that work by key (the keys are set in PBSerializer2.cs), the typed entry
/// points _0 to _62, and a Write and a Read for every message.
/// </summary>
public sealed partial class PBSerializer2 : global::ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Filled by the static constructor in PBSerializer2.cs, one key per RelayPacket type.
	/// </summary>
	private static readonly Dictionary<Type, int> knownTypes;

	/// <summary>
	/// The key of a message type, or -1 for a type this model does not know.
	/// </summary>
	protected override int GetKeyImpl(Type key)
	{
		// The lookup is by exact Type. A type derived from a message type is not among the keys
		// and gets -1, just like an unrelated type.
		int index;
		// TryGetValue handles an unknown type without an exception. A null key still throws
		// ArgumentNullException from the dictionary.
		if (knownTypes.TryGetValue(key, out index))
		{
			return index;
		}
		// -1 is the not-found signal. 0 cannot play that part, because it is the key of
		// ArrowShowerMsgDataBc.
		return -1;
	}

	/// <summary>
	/// Writes the fields of value, whose type has the given key, with its Write overload.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		// The key must be the one GetKeyImpl returns for value's type. A value of another type
		// makes the cast throw InvalidCastException before anything is written. value must not be
		// null, because each Write reads members of it straight away.
		switch (key)
		{
			// The cases run in case-insensitive order of type name, with cVector3 between
			// CurseMsgDataBc and DashAttackMsgDataBc. If that order is kept when a type is added,
			// every later key moves. This switch, Deserialize and the _N methods must then all
			// move together, or a value is written with one type's layout and read with another's.
			case 0: Write((global::RelayPacket.ArrowShowerMsgDataBc)value, dest); return;
			case 1: Write((global::RelayPacket.ArrowShowerTurnMsgDataBc)value, dest); return;
			case 2: Write((global::RelayPacket.AttackedEffMsgDataBc)value, dest); return;
			case 3: Write((global::RelayPacket.AttackedMsgDataBc)value, dest); return;
			case 4: Write((global::RelayPacket.AttackMsgDataBc)value, dest); return;
			case 5: Write((global::RelayPacket.BlessCircleMsgDataBc)value, dest); return;
			case 6: Write((global::RelayPacket.BlizzardMsgDataBc)value, dest); return;
			case 7: Write((global::RelayPacket.BuffMsgDataBc)value, dest); return;
			case 8: Write((global::RelayPacket.ChangeAttributeTypeMsgDataBc)value, dest); return;
			case 9: Write((global::RelayPacket.ChangeWeakpointMsgDataBc)value, dest); return;
			case 10: Write((global::RelayPacket.CreateBulletMsgDataBc)value, dest); return;
			case 11: Write((global::RelayPacket.CreateBulletsMsgDataBc)value, dest); return;
			case 12: Write((global::RelayPacket.CreateMonstersMsgDataBc)value, dest); return;
			case 13: Write((global::RelayPacket.CreateMultiBulletMsgDataBc)value, dest); return;
			case 14: Write((global::RelayPacket.CryOfWarriorMsgDataBc)value, dest); return;
			case 15: Write((global::RelayPacket.CurseMsgDataBc)value, dest); return;
			case 16: Write((global::RelayPacket.cVector3)value, dest); return;
			case 17: Write((global::RelayPacket.DashAttackMsgDataBc)value, dest); return;
			case 18: Write((global::RelayPacket.DebuffMsgDataBc)value, dest); return;
			case 19: Write((global::RelayPacket.DieMsgDataBc)value, dest); return;
			case 20: Write((global::RelayPacket.DropBulletAttackMsgDataBc)value, dest); return;
			case 21: Write((global::RelayPacket.ElectricWindMoveMsgDataBc)value, dest); return;
			case 22: Write((global::RelayPacket.ElectricWindMsgDataBc)value, dest); return;
			case 23: Write((global::RelayPacket.EnergyBallMsgDataBc)value, dest); return;
			case 24: Write((global::RelayPacket.ExitShotMsgDataBc)value, dest); return;
			case 25: Write((global::RelayPacket.FatalCircleMsgDataBc)value, dest); return;
			case 26: Write((global::RelayPacket.FlameShotMsgDataBc)value, dest); return;
			case 27: Write((global::RelayPacket.FloorTypeMonSpawnMsgDataBc)value, dest); return;
			case 28: Write((global::RelayPacket.FreezeSlashMsgDataBc)value, dest); return;
			case 29: Write((global::RelayPacket.HailShowerMsgDataBc)value, dest); return;
			case 30: Write((global::RelayPacket.HailShowerTurnMsgDataBc)value, dest); return;
			case 31: Write((global::RelayPacket.HealMsgDataBc)value, dest); return;
			case 32: Write((global::RelayPacket.IdleMsgDataBc)value, dest); return;
			case 33: Write((global::RelayPacket.ItemSkillMsgDataBc)value, dest); return;
			case 34: Write((global::RelayPacket.JumpInMsgDataBc)value, dest); return;
			case 35: Write((global::RelayPacket.JumpOutMsgDataBc)value, dest); return;
			case 36: Write((global::RelayPacket.LeopardTechMsgDataBc)value, dest); return;
			case 37: Write((global::RelayPacket.LevelUpMsgDataBc)value, dest); return;
			case 38: Write((global::RelayPacket.MedusaBombMsgDataBc)value, dest); return;
			case 39: Write((global::RelayPacket.MeteoMsgDataBc)value, dest); return;
			case 40: Write((global::RelayPacket.MonSpawnEndMsgDataBc)value, dest); return;
			case 41: Write((global::RelayPacket.MonSpawnStartMsgDataBc)value, dest); return;
			case 42: Write((global::RelayPacket.MoveMsgDataBc)value, dest); return;
			case 43: Write((global::RelayPacket.MoveToMsgDataBc)value, dest); return;
			case 44: Write((global::RelayPacket.MultiShotMsgDataBc)value, dest); return;
			case 45: Write((global::RelayPacket.NearAttackMsgDataBc)value, dest); return;
			case 46: Write((global::RelayPacket.PetSkillMsgDataBc)value, dest); return;
			case 47: Write((global::RelayPacket.PhoenixBombMsgDataBc)value, dest); return;
			case 48: Write((global::RelayPacket.PoisonBallMsgDataBc)value, dest); return;
			case 49: Write((global::RelayPacket.PowerSlashMsgDataBc)value, dest); return;
			case 50: Write((global::RelayPacket.PowerUpAdventMsgDataBc)value, dest); return;
			case 51: Write((global::RelayPacket.RebirthMsgDataBc)value, dest); return;
			case 52: Write((global::RelayPacket.RelayDataBc)value, dest); return;
			case 53: Write((global::RelayPacket.RelayFlush)value, dest); return;
			case 54: Write((global::RelayPacket.RemoveAllBuffMsgDataBc)value, dest); return;
			case 55: Write((global::RelayPacket.RemoveAllDebuffMsgDataBc)value, dest); return;
			case 56: Write((global::RelayPacket.RemoveBuffListMsgDataBc)value, dest); return;
			case 57: Write((global::RelayPacket.RemoveBuffMsgDataBc)value, dest); return;
			case 58: Write((global::RelayPacket.RemoveDebuffListMsgDataBc)value, dest); return;
			case 59: Write((global::RelayPacket.RemoveDebuffMsgDataBc)value, dest); return;
			case 60: Write((global::RelayPacket.RepeatAttackMsgDataBc)value, dest); return;
			case 61: Write((global::RelayPacket.RotRepeatAttackMsgDataBc)value, dest); return;
			case 62: Write((global::RelayPacket.RushAttackMsgDataBc)value, dest); return;
			case 63: Write((global::RelayPacket.RushMsgDataBc)value, dest); return;
			case 64: Write((global::RelayPacket.ShadowDanceMsgDataBc)value, dest); return;
			case 65: Write((global::RelayPacket.ShockWaveMsgDataBc)value, dest); return;
			case 66: Write((global::RelayPacket.ShootAttackMsgDataBc)value, dest); return;
			case 67: Write((global::RelayPacket.SpellSkillMsgDataBc)value, dest); return;
			case 68: Write((global::RelayPacket.StuffBuffMsgDataBc)value, dest); return;
			case 69: Write((global::RelayPacket.ThunderStormMsgDataBc)value, dest); return;
			case 70: Write((global::RelayPacket.TrigActionMsgDataBc)value, dest); return;
			case 71: Write((global::RelayPacket.TurnMsgDataBc)value, dest); return;
			case 72: Write((global::RelayPacket.WhirlWindAttackMsgDataBc)value, dest); return;
			case 73: Write((global::RelayPacket.WhirlWindMoveMsgDataBc)value, dest); return;
			case 74: Write((global::RelayPacket.WhirlWindMsgDataBc)value, dest); return;
			// A key outside 0 to 74 throws here rather than writing an empty body, which would
			// otherwise be read back as a fresh default message.
			default: throw new ArgumentOutOfRangeException("key", key, "no message type has this key");
		}
	}

	/// <summary>
	/// Reads a message of the type with the given key through its typed entry point _key.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		// value is null for a fresh message, or an existing instance whose members are kept unless
		// the stream carries them. The caller must use the returned object, which is a new
		// instance whenever value was null.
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
			// As in Serialize, an unknown key throws instead of returning null, so a caller never
			// mistakes it for an empty message.
			default: throw new ArgumentOutOfRangeException("key", key, "no message type has this key");
		}
	}

	/// <summary>
	/// Typed entry points for the keys the other part does not declare, in the same form.
	/// </summary>
	internal static object _0(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.ArrowShowerMsgDataBc)value, reader); return Read(default(global::RelayPacket.ArrowShowerMsgDataBc), reader); }
	/// <summary>
	/// Every _N follows one rule. value is null or an instance of exactly the type for key N, and
	/// the returned object replaces it. An instance of any other type fails the cast with
	/// InvalidCastException.
	/// </summary>
	internal static object _1(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.ArrowShowerTurnMsgDataBc)value, reader); return Read(default(global::RelayPacket.ArrowShowerTurnMsgDataBc), reader); }
	internal static object _2(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.AttackedEffMsgDataBc)value, reader); return Read(default(global::RelayPacket.AttackedEffMsgDataBc), reader); }
	internal static object _3(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.AttackedMsgDataBc)value, reader); return Read(default(global::RelayPacket.AttackedMsgDataBc), reader); }
	internal static object _4(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.AttackMsgDataBc)value, reader); return Read(default(global::RelayPacket.AttackMsgDataBc), reader); }
	internal static object _5(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.BlessCircleMsgDataBc)value, reader); return Read(default(global::RelayPacket.BlessCircleMsgDataBc), reader); }
	internal static object _6(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.BlizzardMsgDataBc)value, reader); return Read(default(global::RelayPacket.BlizzardMsgDataBc), reader); }
	internal static object _7(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.BuffMsgDataBc)value, reader); return Read(default(global::RelayPacket.BuffMsgDataBc), reader); }
	internal static object _8(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.ChangeAttributeTypeMsgDataBc)value, reader); return Read(default(global::RelayPacket.ChangeAttributeTypeMsgDataBc), reader); }
	internal static object _9(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.ChangeWeakpointMsgDataBc)value, reader); return Read(default(global::RelayPacket.ChangeWeakpointMsgDataBc), reader); }
	internal static object _10(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.CreateBulletMsgDataBc)value, reader); return Read(default(global::RelayPacket.CreateBulletMsgDataBc), reader); }
	internal static object _11(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.CreateBulletsMsgDataBc)value, reader); return Read(default(global::RelayPacket.CreateBulletsMsgDataBc), reader); }
	internal static object _12(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.CreateMonstersMsgDataBc)value, reader); return Read(default(global::RelayPacket.CreateMonstersMsgDataBc), reader); }
	internal static object _13(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.CreateMultiBulletMsgDataBc)value, reader); return Read(default(global::RelayPacket.CreateMultiBulletMsgDataBc), reader); }
	internal static object _14(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.CryOfWarriorMsgDataBc)value, reader); return Read(default(global::RelayPacket.CryOfWarriorMsgDataBc), reader); }
	internal static object _15(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.CurseMsgDataBc)value, reader); return Read(default(global::RelayPacket.CurseMsgDataBc), reader); }
	/// <summary>
	/// The null check is needed for value types. Unboxing a null object into a struct throws, so a
	/// missing value is replaced by default(cVector3) instead. For a class type both branches pass
	/// Read the same null.
	/// </summary>
	internal static object _16(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.cVector3)value, reader); return Read(default(global::RelayPacket.cVector3), reader); }
	internal static object _17(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.DashAttackMsgDataBc)value, reader); return Read(default(global::RelayPacket.DashAttackMsgDataBc), reader); }
	internal static object _18(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.DebuffMsgDataBc)value, reader); return Read(default(global::RelayPacket.DebuffMsgDataBc), reader); }
	internal static object _19(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.DieMsgDataBc)value, reader); return Read(default(global::RelayPacket.DieMsgDataBc), reader); }
	internal static object _20(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.DropBulletAttackMsgDataBc)value, reader); return Read(default(global::RelayPacket.DropBulletAttackMsgDataBc), reader); }
	internal static object _21(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.ElectricWindMoveMsgDataBc)value, reader); return Read(default(global::RelayPacket.ElectricWindMoveMsgDataBc), reader); }
	internal static object _22(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.ElectricWindMsgDataBc)value, reader); return Read(default(global::RelayPacket.ElectricWindMsgDataBc), reader); }
	internal static object _23(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.EnergyBallMsgDataBc)value, reader); return Read(default(global::RelayPacket.EnergyBallMsgDataBc), reader); }
	internal static object _24(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.ExitShotMsgDataBc)value, reader); return Read(default(global::RelayPacket.ExitShotMsgDataBc), reader); }
	internal static object _25(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.FatalCircleMsgDataBc)value, reader); return Read(default(global::RelayPacket.FatalCircleMsgDataBc), reader); }
	internal static object _26(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.FlameShotMsgDataBc)value, reader); return Read(default(global::RelayPacket.FlameShotMsgDataBc), reader); }
	internal static object _27(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.FloorTypeMonSpawnMsgDataBc)value, reader); return Read(default(global::RelayPacket.FloorTypeMonSpawnMsgDataBc), reader); }
	internal static object _28(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.FreezeSlashMsgDataBc)value, reader); return Read(default(global::RelayPacket.FreezeSlashMsgDataBc), reader); }
	internal static object _29(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.HailShowerMsgDataBc)value, reader); return Read(default(global::RelayPacket.HailShowerMsgDataBc), reader); }
	internal static object _30(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.HailShowerTurnMsgDataBc)value, reader); return Read(default(global::RelayPacket.HailShowerTurnMsgDataBc), reader); }
	internal static object _31(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.HealMsgDataBc)value, reader); return Read(default(global::RelayPacket.HealMsgDataBc), reader); }
	internal static object _32(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.IdleMsgDataBc)value, reader); return Read(default(global::RelayPacket.IdleMsgDataBc), reader); }
	internal static object _33(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.ItemSkillMsgDataBc)value, reader); return Read(default(global::RelayPacket.ItemSkillMsgDataBc), reader); }
	internal static object _34(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.JumpInMsgDataBc)value, reader); return Read(default(global::RelayPacket.JumpInMsgDataBc), reader); }
	internal static object _35(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.JumpOutMsgDataBc)value, reader); return Read(default(global::RelayPacket.JumpOutMsgDataBc), reader); }
	internal static object _36(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.LeopardTechMsgDataBc)value, reader); return Read(default(global::RelayPacket.LeopardTechMsgDataBc), reader); }
	internal static object _37(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.LevelUpMsgDataBc)value, reader); return Read(default(global::RelayPacket.LevelUpMsgDataBc), reader); }
	internal static object _38(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.MedusaBombMsgDataBc)value, reader); return Read(default(global::RelayPacket.MedusaBombMsgDataBc), reader); }
	internal static object _39(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.MeteoMsgDataBc)value, reader); return Read(default(global::RelayPacket.MeteoMsgDataBc), reader); }
	internal static object _40(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.MonSpawnEndMsgDataBc)value, reader); return Read(default(global::RelayPacket.MonSpawnEndMsgDataBc), reader); }
	internal static object _41(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.MonSpawnStartMsgDataBc)value, reader); return Read(default(global::RelayPacket.MonSpawnStartMsgDataBc), reader); }
	internal static object _42(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.MoveMsgDataBc)value, reader); return Read(default(global::RelayPacket.MoveMsgDataBc), reader); }
	internal static object _43(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.MoveToMsgDataBc)value, reader); return Read(default(global::RelayPacket.MoveToMsgDataBc), reader); }
	internal static object _44(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.MultiShotMsgDataBc)value, reader); return Read(default(global::RelayPacket.MultiShotMsgDataBc), reader); }
	internal static object _45(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.NearAttackMsgDataBc)value, reader); return Read(default(global::RelayPacket.NearAttackMsgDataBc), reader); }
	internal static object _46(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.PetSkillMsgDataBc)value, reader); return Read(default(global::RelayPacket.PetSkillMsgDataBc), reader); }
	internal static object _47(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.PhoenixBombMsgDataBc)value, reader); return Read(default(global::RelayPacket.PhoenixBombMsgDataBc), reader); }
	internal static object _48(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.PoisonBallMsgDataBc)value, reader); return Read(default(global::RelayPacket.PoisonBallMsgDataBc), reader); }
	internal static object _49(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.PowerSlashMsgDataBc)value, reader); return Read(default(global::RelayPacket.PowerSlashMsgDataBc), reader); }
	internal static object _50(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.PowerUpAdventMsgDataBc)value, reader); return Read(default(global::RelayPacket.PowerUpAdventMsgDataBc), reader); }
	internal static object _51(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RebirthMsgDataBc)value, reader); return Read(default(global::RelayPacket.RebirthMsgDataBc), reader); }
	/// <summary>
	/// RelayDataBc is read through the same shape as the MsgDataBc types, although its fields
	/// differ; only the type behind key 52 decides which Read runs.
	/// </summary>
	internal static object _52(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RelayDataBc)value, reader); return Read(default(global::RelayPacket.RelayDataBc), reader); }
	/// <summary>
	/// RelayFlush has no fields, but this entry point still exists, so a RelayFlush read by key
	/// goes through the same path as every other message.
	/// </summary>
	internal static object _53(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RelayFlush)value, reader); return Read(default(global::RelayPacket.RelayFlush), reader); }
	internal static object _54(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RemoveAllBuffMsgDataBc)value, reader); return Read(default(global::RelayPacket.RemoveAllBuffMsgDataBc), reader); }
	internal static object _55(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RemoveAllDebuffMsgDataBc)value, reader); return Read(default(global::RelayPacket.RemoveAllDebuffMsgDataBc), reader); }
	internal static object _56(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RemoveBuffListMsgDataBc)value, reader); return Read(default(global::RelayPacket.RemoveBuffListMsgDataBc), reader); }
	internal static object _57(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RemoveBuffMsgDataBc)value, reader); return Read(default(global::RelayPacket.RemoveBuffMsgDataBc), reader); }
	internal static object _58(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RemoveDebuffListMsgDataBc)value, reader); return Read(default(global::RelayPacket.RemoveDebuffListMsgDataBc), reader); }
	internal static object _59(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RemoveDebuffMsgDataBc)value, reader); return Read(default(global::RelayPacket.RemoveDebuffMsgDataBc), reader); }
	internal static object _60(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RepeatAttackMsgDataBc)value, reader); return Read(default(global::RelayPacket.RepeatAttackMsgDataBc), reader); }
	internal static object _61(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RotRepeatAttackMsgDataBc)value, reader); return Read(default(global::RelayPacket.RotRepeatAttackMsgDataBc), reader); }
	internal static object _62(object value, ProtoReader reader) { if (value != null) return Read((global::RelayPacket.RushAttackMsgDataBc)value, reader); return Read(default(global::RelayPacket.RushAttackMsgDataBc), reader); }

	/// <summary>
	/// Field numbers 1 to 3 are the wire contract for x, y and z. Read below must use the same
	/// numbers, and each number must keep the float type it has now.
	/// </summary>
	internal static void Write(global::RelayPacket.cVector3 obj, ProtoWriter writer)
	{
		WriteField(1, obj.x, writer);
		WriteField(2, obj.y, writer);
		WriteField(3, obj.z, writer);
	}

	/// <summary>
	/// Read starts from the obj it is given and assigns only the fields that appear, so absent
	/// coordinates keep their incoming value. With obj at {1, 2, 3} and a stream holding only field
	/// 2 = 5, the result is {1, 5, 3}. Callers must keep the returned value, because that is where
	/// the assignments end up.
	/// </summary>
	internal static global::RelayPacket.cVector3 Read(global::RelayPacket.cVector3 obj, ProtoReader reader)
	{
		int field;
		// ReadFieldHeader gives 0 when the message body ends, which stops the loop. Wire field
		// numbers are at least 1, so every real header keeps it going.
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				// Coordinates are floats and are read with ReadSingle. Changing a member to double
				// without changing both sides would misread the value.
				case 1: obj.x = reader.ReadSingle(); break;
				case 2: obj.y = reader.ReadSingle(); break;
				case 3: obj.z = reader.ReadSingle(); break;
				// Field numbers this message does not know are skipped, not rejected, so data from
				// a sender with more fields still reads. The skipped content is dropped, and a
				// later Write of this object does not carry it.
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// This is the only message here whose cmd is unsigned. Its fields are cmd and a string data,
	/// with no sender or receiver.
	/// </summary>
	internal static void Write(global::RelayPacket.RelayDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		// data is a single string field. If field 2 appears twice, Read keeps the last one.
		WriteField(2, obj.data, writer);
	}

	/// <summary>
	/// Unlike the MsgDataBc messages, field 2 here is data, not sender, so a MsgDataBc body read
	/// with this Read would put the sender into data and skip everything after field 2.
	/// </summary>
	internal static global::RelayPacket.RelayDataBc Read(global::RelayPacket.RelayDataBc obj, ProtoReader reader)
	{
		// A null obj asks for a fresh message. An existing obj is filled in place, so members
		// whose fields are absent keep what they held.
		if (obj == null)
		{
			obj = new global::RelayPacket.RelayDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				// ReadUInt32 must pair with the unsigned encoding of cmd. Reading it as ReadInt32
				// would turn values above 2147483647 negative.
				case 1: obj.cmd = reader.ReadUInt32(); break;
				case 2: obj.data = reader.ReadString(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Nothing is written, so a RelayFlush body is zero bytes long and only its type key tells it
	/// apart.
	/// </summary>
	internal static void Write(global::RelayPacket.RelayFlush obj, ProtoWriter writer)
	{
	}

	internal static global::RelayPacket.RelayFlush Read(global::RelayPacket.RelayFlush obj, ProtoReader reader)
	{
		// An empty body still yields an instance, never null, because a fresh RelayFlush is
		// created before the loop.
		if (obj == null)
		{
			obj = new global::RelayPacket.RelayFlush();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				// Every field is unknown to RelayFlush, so any content is skipped and the result
				// is the same as for an empty body.
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Fields 1 to 3 (cmd, sender, receiver) have the same numbers and types in every MsgDataBc
	/// message here. dir and pos are nested cVector3 messages at 4 and 5.
	/// </summary>
	internal static void Write(global::RelayPacket.IdleMsgDataBc obj, ProtoWriter writer)
	{
		// Fields are written in ascending number. Read does not depend on that order, since it
		// dispatches on each header as it comes.
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		// dir and pos go through the cVector3 Write as nested messages. Their numbers 1 to 3 live
		// inside this field's body and do not clash with cmd, sender and receiver.
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.IdleMsgDataBc Read(global::RelayPacket.IdleMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.IdleMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				// cmd is a signed 32-bit value in every MsgDataBc message. ReadInt32 has to match
				// the integer encoding WriteField uses for an int.
				case 1: obj.cmd = reader.ReadInt32(); break;
				// sender and receiver are strings at 2 and 3. A message without them leaves
				// whatever obj already held, including null on a fresh instance if the constructor
				// sets nothing.
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				// The current dir is passed in as the starting value and the result is assigned
				// back. A second occurrence of field 4 therefore goes through the cVector3 Read
				// starting from what the first occurrence left.
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// The layout is the same as IdleMsgDataBc, number for number. A body routed to the wrong one
	/// of the two would read without error, so the type key alone keeps them apart.
	/// </summary>
	internal static void Write(global::RelayPacket.MoveMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.MoveMsgDataBc Read(global::RelayPacket.MoveMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.MoveMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Field 4 here is targetPos, not dir. In messages that have a target, field 4 names a
	/// different member from one message to the next.
	/// </summary>
	internal static void Write(global::RelayPacket.MoveToMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.targetPos, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.MoveToMsgDataBc Read(global::RelayPacket.MoveToMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.MoveToMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				// targetPos and pos are both cVector3 and both merge into their current value, so
				// swapping the case numbers would swap the two positions silently.
				case 4: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// This message has eight fields. bLeftTurn at 7 is a bool and turnTime at 8 a float, and Write
	/// and Read must keep these numbers and types paired.
	/// </summary>
	internal static void Write(global::RelayPacket.TurnMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		// targetPos comes after dir and pos here, at 6, unlike MoveToMsgDataBc where it is 4.
		WriteMessage(6, obj.targetPos, Write, writer);
		WriteField(7, obj.bLeftTurn, writer);
		WriteField(8, obj.turnTime, writer);
	}

	internal static global::RelayPacket.TurnMsgDataBc Read(global::RelayPacket.TurnMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.TurnMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				// ReadBoolean pairs with the bool member. A body from a sender that put a number
				// at 7 would be read as true for any non-zero value.
				case 7: obj.bLeftTurn = reader.ReadBoolean(); break;
				case 8: obj.turnTime = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// This message has nineteen fields. A tag is the varint of (number &lt;&lt; 3) | wire type, so
	/// numbers 1 to 15 fit in one byte (at most 15 &lt;&lt; 3 | 7 = 127). Numbers 16 to 19 need two
	/// bytes, because 16 &lt;&lt; 3 alone is 128.
	/// </summary>
	internal static void Write(global::RelayPacket.AttackedMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.pos, Write, writer);
		WriteMessage(5, obj.forceOrigin, Write, writer);
		WriteMessage(6, obj.force, Write, writer);
		// dmg and admg are floats at 7 and 8, while attackedEffType at 9 is an int. Moving a
		// member to another member's number changes the wire type, and the value would be misread.
		WriteField(7, obj.dmg, writer);
		WriteField(8, obj.admg, writer);
		WriteField(9, obj.attackedEffType, writer);
		WriteField(10, obj.resultHp, writer);
		WriteField(11, obj.attType, writer);
		WriteField(12, obj.forceDebuffTime, writer);
		// The three bools isDOG, isCR and later isBlockAttackedEff sit at 13, 14 and 19. Only 19
		// needs a two-byte tag.
		WriteField(13, obj.isDOG, writer);
		WriteField(14, obj.isCR, writer);
		WriteField(15, obj.HPA, writer);
		WriteField(16, obj.attackedEffTime, writer);
		WriteField(17, obj.attackerType, writer);
		WriteField(18, obj.admgDebuff, writer);
		WriteField(19, obj.isBlockAttackedEff, writer);
	}

	/// <summary>
	/// Fields 16 to 19 read like any other, because the switch takes the decoded number and never
	/// looks at the tag bytes.
	/// </summary>
	internal static global::RelayPacket.AttackedMsgDataBc Read(global::RelayPacket.AttackedMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.AttackedMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 5: obj.forceOrigin = ReadMessage(obj.forceOrigin, Read, reader); break;
				case 6: obj.force = ReadMessage(obj.force, Read, reader); break;
				case 7: obj.dmg = reader.ReadSingle(); break;
				case 8: obj.admg = reader.ReadSingle(); break;
				case 9: obj.attackedEffType = reader.ReadInt32(); break;
				case 10: obj.resultHp = reader.ReadSingle(); break;
				case 11: obj.attType = reader.ReadInt32(); break;
				case 12: obj.forceDebuffTime = reader.ReadSingle(); break;
				case 13: obj.isDOG = reader.ReadBoolean(); break;
				case 14: obj.isCR = reader.ReadBoolean(); break;
				case 15: obj.HPA = reader.ReadSingle(); break;
				case 16: obj.attackedEffTime = reader.ReadSingle(); break;
				case 17: obj.attackerType = reader.ReadInt32(); break;
				case 18: obj.admgDebuff = reader.ReadSingle(); break;
				case 19: obj.isBlockAttackedEff = reader.ReadBoolean(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// This message shares member names with AttackedMsgDataBc but not their numbers.
	/// attackedEffType is 7 here and 9 there, attackedEffTime is 8 here and 16 there, and
	/// attackerType is 9 here and 17 there.
	/// </summary>
	internal static void Write(global::RelayPacket.AttackedEffMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.pos, Write, writer);
		WriteMessage(5, obj.forceOrigin, Write, writer);
		WriteMessage(6, obj.force, Write, writer);
		WriteField(7, obj.attackedEffType, writer);
		WriteField(8, obj.attackedEffTime, writer);
		WriteField(9, obj.attackerType, writer);
	}

	internal static global::RelayPacket.AttackedEffMsgDataBc Read(global::RelayPacket.AttackedEffMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.AttackedEffMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 5: obj.forceOrigin = ReadMessage(obj.forceOrigin, Read, reader); break;
				case 6: obj.force = ReadMessage(obj.force, Read, reader); break;
				case 7: obj.attackedEffType = reader.ReadInt32(); break;
				case 8: obj.attackedEffTime = reader.ReadSingle(); break;
				case 9: obj.attackerType = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// This message has the same layout as IdleMsgDataBc, with cmd, sender, receiver, dir at 4 and
	/// pos at 5.
	/// </summary>
	internal static void Write(global::RelayPacket.DieMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.DieMsgDataBc Read(global::RelayPacket.DieMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.DieMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// This message has seventeen fields, and 16 and 17 (attackerEffType, attackerEffParam1) take
	/// two-byte tags. It has a single dir at 4, while CreateBulletsMsgDataBc below has a list.
	/// </summary>
	internal static void Write(global::RelayPacket.CreateBulletMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.bulletId, writer);
		// damageRate and the other rates and times are floats. Ids and type codes such as bulletId
		// and forceDmgAttType are ints, and each Read case below uses the matching reader.
		WriteField(7, obj.damageRate, writer);
		WriteField(8, obj.forceDmgAttType, writer);
		WriteField(9, obj.forceDmgAddRate, writer);
		WriteField(10, obj.forceDebuffTime, writer);
		WriteField(11, obj.dropDelay, writer);
		WriteField(12, obj.scale, writer);
		WriteField(13, obj.attackerType, writer);
		WriteField(14, obj.attackedEffTime, writer);
		WriteField(15, obj.attackedEffType, writer);
		WriteField(16, obj.attackerEffType, writer);
		WriteField(17, obj.attackerEffParam1, writer);
	}

	internal static global::RelayPacket.CreateBulletMsgDataBc Read(global::RelayPacket.CreateBulletMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.CreateBulletMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.bulletId = reader.ReadInt32(); break;
				case 7: obj.damageRate = reader.ReadSingle(); break;
				case 8: obj.forceDmgAttType = reader.ReadInt32(); break;
				case 9: obj.forceDmgAddRate = reader.ReadSingle(); break;
				case 10: obj.forceDebuffTime = reader.ReadSingle(); break;
				case 11: obj.dropDelay = reader.ReadSingle(); break;
				case 12: obj.scale = reader.ReadSingle(); break;
				case 13: obj.attackerType = reader.ReadInt32(); break;
				case 14: obj.attackedEffTime = reader.ReadSingle(); break;
				case 15: obj.attackedEffType = reader.ReadInt32(); break;
				case 16: obj.attackerEffType = reader.ReadInt32(); break;
				case 17: obj.attackerEffParam1 = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Compared with CreateBulletMsgDataBc, the single dir is gone, pos moves to 4, dropDelay and
	/// scale are absent, and the number of every later field drops.
	/// </summary>
	internal static void Write(global::RelayPacket.CreateBulletsMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.pos, Write, writer);
		WriteField(5, obj.bulletId, writer);
		WriteField(6, obj.damageRate, writer);
		WriteField(7, obj.forceDmgAttType, writer);
		WriteField(8, obj.forceDmgAddRate, writer);
		WriteField(9, obj.forceDebuffTime, writer);
		WriteField(10, obj.attackerType, writer);
		WriteField(11, obj.attackedEffTime, writer);
		WriteField(12, obj.attackedEffType, writer);
		WriteField(13, obj.attackerEffType, writer);
		WriteField(14, obj.attackerEffParam1, writer);
		// dirs is repeated, so each element becomes its own field-15 entry holding a nested
		// cVector3.
		WriteMessages(15, obj.dirs, Write, writer);
	}

	internal static global::RelayPacket.CreateBulletsMsgDataBc Read(global::RelayPacket.CreateBulletsMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.CreateBulletsMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 5: obj.bulletId = reader.ReadInt32(); break;
				case 6: obj.damageRate = reader.ReadSingle(); break;
				case 7: obj.forceDmgAttType = reader.ReadInt32(); break;
				case 8: obj.forceDmgAddRate = reader.ReadSingle(); break;
				case 9: obj.forceDebuffTime = reader.ReadSingle(); break;
				case 10: obj.attackerType = reader.ReadInt32(); break;
				case 11: obj.attackedEffTime = reader.ReadSingle(); break;
				case 12: obj.attackedEffType = reader.ReadInt32(); break;
				case 13: obj.attackerEffType = reader.ReadInt32(); break;
				case 14: obj.attackerEffParam1 = reader.ReadSingle(); break;
				// Each field-15 entry is read from default(cVector3), not from an existing
				// element, so every element starts empty. AddTo gets the current list and the new
				// element, and its result replaces dirs. An object that already holds dirs
				// therefore gains entries instead of being reset. A message with no field 15
				// leaves dirs untouched.
				case 15: obj.dirs = AddTo(obj.dirs, ReadMessage(default(global::RelayPacket.cVector3), Read, reader)); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Neither a single dir nor a pos is sent here. Directions and positions travel as two lists at
	/// 14 and 15.
	/// </summary>
	internal static void Write(global::RelayPacket.CreateMultiBulletMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.bulletId, writer);
		WriteField(5, obj.damageRate, writer);
		WriteField(6, obj.forceDmgAttType, writer);
		WriteField(7, obj.forceDmgAddRate, writer);
		WriteField(8, obj.forceDebuffTime, writer);
		WriteField(9, obj.attackerType, writer);
		WriteField(10, obj.attackedEffTime, writer);
		WriteField(11, obj.attackedEffType, writer);
		WriteField(12, obj.attackerEffType, writer);
		WriteField(13, obj.attackerEffParam1, writer);
		WriteMessages(14, obj.dirs, Write, writer);
		// positions and dirs are written as separate lists, and nothing here checks that their
		// lengths match.
		WriteMessages(15, obj.positions, Write, writer);
	}

	internal static global::RelayPacket.CreateMultiBulletMsgDataBc Read(global::RelayPacket.CreateMultiBulletMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.CreateMultiBulletMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.bulletId = reader.ReadInt32(); break;
				case 5: obj.damageRate = reader.ReadSingle(); break;
				case 6: obj.forceDmgAttType = reader.ReadInt32(); break;
				case 7: obj.forceDmgAddRate = reader.ReadSingle(); break;
				case 8: obj.forceDebuffTime = reader.ReadSingle(); break;
				case 9: obj.attackerType = reader.ReadInt32(); break;
				case 10: obj.attackedEffTime = reader.ReadSingle(); break;
				case 11: obj.attackedEffType = reader.ReadInt32(); break;
				case 12: obj.attackerEffType = reader.ReadInt32(); break;
				case 13: obj.attackerEffParam1 = reader.ReadSingle(); break;
				// Each entry of 14 and 15 starts from default(cVector3) and is added to its own
				// list. Entries of the two fields may be interleaved on the wire without mixing
				// the lists.
				case 14: obj.dirs = AddTo(obj.dirs, ReadMessage(default(global::RelayPacket.cVector3), Read, reader)); break;
				case 15: obj.positions = AddTo(obj.positions, ReadMessage(default(global::RelayPacket.cVector3), Read, reader)); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// The refDebuff fields at 8 to 11 follow buffId, time, value and value2 at 4 to 7 with the
	/// same types in the same order: an int id, then three floats.
	/// </summary>
	internal static void Write(global::RelayPacket.BuffMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.buffId, writer);
		WriteField(5, obj.time, writer);
		// value and value2 are floats. The member named value is unrelated to the value parameter
		// of Serialize and Deserialize.
		WriteField(6, obj.value, writer);
		WriteField(7, obj.value2, writer);
		WriteField(8, obj.refDebuffId, writer);
		WriteField(9, obj.refDebuffTime, writer);
		WriteField(10, obj.refDebuffValue, writer);
		WriteField(11, obj.refDebuffValue2, writer);
	}

	internal static global::RelayPacket.BuffMsgDataBc Read(global::RelayPacket.BuffMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.BuffMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.buffId = reader.ReadInt32(); break;
				case 5: obj.time = reader.ReadSingle(); break;
				case 6: obj.value = reader.ReadSingle(); break;
				case 7: obj.value2 = reader.ReadSingle(); break;
				case 8: obj.refDebuffId = reader.ReadInt32(); break;
				case 9: obj.refDebuffTime = reader.ReadSingle(); break;
				case 10: obj.refDebuffValue = reader.ReadSingle(); break;
				case 11: obj.refDebuffValue2 = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// isBlock at 8 is the only bool here. debuffId at 4 is an int, and time, value and value2 are
	/// floats.
	/// </summary>
	internal static void Write(global::RelayPacket.DebuffMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.debuffId, writer);
		WriteField(5, obj.time, writer);
		WriteField(6, obj.value, writer);
		WriteField(7, obj.value2, writer);
		WriteField(8, obj.isBlock, writer);
	}

	internal static global::RelayPacket.DebuffMsgDataBc Read(global::RelayPacket.DebuffMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.DebuffMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.debuffId = reader.ReadInt32(); break;
				case 5: obj.time = reader.ReadSingle(); break;
				case 6: obj.value = reader.ReadSingle(); break;
				case 7: obj.value2 = reader.ReadSingle(); break;
				case 8: obj.isBlock = reader.ReadBoolean(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// RemoveBuffMsgDataBc and RemoveDebuffMsgDataBc share one layout, with an int id at 4. Only
	/// the type key tells a buff id from a debuff id.
	/// </summary>
	internal static void Write(global::RelayPacket.RemoveBuffMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.buffId, writer);
	}

	internal static global::RelayPacket.RemoveBuffMsgDataBc Read(global::RelayPacket.RemoveBuffMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RemoveBuffMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.buffId = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.RemoveDebuffMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.debuffId, writer);
	}

	internal static global::RelayPacket.RemoveDebuffMsgDataBc Read(global::RelayPacket.RemoveDebuffMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RemoveDebuffMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.debuffId = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// RemoveAllBuffMsgDataBc and RemoveAllDebuffMsgDataBc carry only the common header fields 1 to
	/// 3.
	/// </summary>
	internal static void Write(global::RelayPacket.RemoveAllBuffMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
	}

	internal static global::RelayPacket.RemoveAllBuffMsgDataBc Read(global::RelayPacket.RemoveAllBuffMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RemoveAllBuffMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.RemoveAllDebuffMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
	}

	internal static global::RelayPacket.RemoveAllDebuffMsgDataBc Read(global::RelayPacket.RemoveAllDebuffMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RemoveAllDebuffMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// buffIds is written through WriteField, not WriteMessages, since its items are plain ints and
	/// not nested messages.
	/// </summary>
	internal static void Write(global::RelayPacket.RemoveBuffListMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.buffIds, writer);
	}

	internal static global::RelayPacket.RemoveBuffListMsgDataBc Read(global::RelayPacket.RemoveBuffListMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RemoveBuffListMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				// Each field-4 value adds one id to buffIds. Duplicates and order are kept as
				// read, and a body with no field 4 leaves the list as the object had it.
				case 4: obj.buffIds = AddTo(obj.buffIds, reader.ReadInt32()); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.RemoveDebuffListMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.debuffIds, writer);
	}

	internal static global::RelayPacket.RemoveDebuffListMsgDataBc Read(global::RelayPacket.RemoveDebuffListMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RemoveDebuffListMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				// This works the same way as buffIds in RemoveBuffListMsgDataBc. An existing
				// debuffIds list grows rather than being replaced.
				case 4: obj.debuffIds = AddTo(obj.debuffIds, reader.ReadInt32()); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// stuffBuffId comes before dir and pos here, so dir is 5 and pos 6 instead of the usual 4 and
	/// 5.
	/// </summary>
	internal static void Write(global::RelayPacket.StuffBuffMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.stuffBuffId, writer);
		WriteMessage(5, obj.dir, Write, writer);
		WriteMessage(6, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.StuffBuffMsgDataBc Read(global::RelayPacket.StuffBuffMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.StuffBuffMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.stuffBuffId = reader.ReadInt32(); break;
				case 5: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 6: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// prevAttT and nextAttT are both ints at 4 and 5. Swapping their case numbers would reverse
	/// the change without any error.
	/// </summary>
	internal static void Write(global::RelayPacket.ChangeAttributeTypeMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.prevAttT, writer);
		WriteField(5, obj.nextAttT, writer);
	}

	internal static global::RelayPacket.ChangeAttributeTypeMsgDataBc Read(global::RelayPacket.ChangeAttributeTypeMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ChangeAttributeTypeMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.prevAttT = reader.ReadInt32(); break;
				case 5: obj.nextAttT = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// weakpoint at 4 is an int, while refValue1 and refValue2 at 5 and 6 are floats.
	/// </summary>
	internal static void Write(global::RelayPacket.ChangeWeakpointMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.weakpoint, writer);
		WriteField(5, obj.refValue1, writer);
		WriteField(6, obj.refValue2, writer);
	}

	internal static global::RelayPacket.ChangeWeakpointMsgDataBc Read(global::RelayPacket.ChangeWeakpointMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ChangeWeakpointMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.weakpoint = reader.ReadInt32(); break;
				case 5: obj.refValue1 = reader.ReadSingle(); break;
				case 6: obj.refValue2 = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// level at 6 is an int and follows the usual dir and pos at 4 and 5.
	/// </summary>
	internal static void Write(global::RelayPacket.LevelUpMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.level, writer);
	}

	internal static global::RelayPacket.LevelUpMsgDataBc Read(global::RelayPacket.LevelUpMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.LevelUpMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.level = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// RushMsgDataBc and RebirthMsgDataBc below have the IdleMsgDataBc layout.
	/// </summary>
	internal static void Write(global::RelayPacket.RushMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.RushMsgDataBc Read(global::RelayPacket.RushMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RushMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.RebirthMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.RebirthMsgDataBc Read(global::RelayPacket.RebirthMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RebirthMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// attackIdx at 6 is an int after the usual dir and pos.
	/// </summary>
	internal static void Write(global::RelayPacket.AttackMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.attackIdx, writer);
	}

	internal static global::RelayPacket.AttackMsgDataBc Read(global::RelayPacket.AttackMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.AttackMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.attackIdx = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// targetPos follows dir and pos at 6, the same place as in TurnMsgDataBc.
	/// </summary>
	internal static void Write(global::RelayPacket.DashAttackMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteMessage(6, obj.targetPos, Write, writer);
	}

	internal static global::RelayPacket.DashAttackMsgDataBc Read(global::RelayPacket.DashAttackMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.DashAttackMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// PowerSlashMsgDataBc and ShockWaveMsgDataBc have the IdleMsgDataBc layout.
	/// </summary>
	internal static void Write(global::RelayPacket.PowerSlashMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.PowerSlashMsgDataBc Read(global::RelayPacket.PowerSlashMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.PowerSlashMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.ShockWaveMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.ShockWaveMsgDataBc Read(global::RelayPacket.ShockWaveMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ShockWaveMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// range at 6 is a float. ExitShotMsgDataBc and ThunderStormMsgDataBc use the same layout.
	/// </summary>
	internal static void Write(global::RelayPacket.FatalCircleMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.range, writer);
	}

	internal static global::RelayPacket.FatalCircleMsgDataBc Read(global::RelayPacket.FatalCircleMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.FatalCircleMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.range = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// timeMax at 6 is a float. ElectricWindMsgDataBc, ArrowShowerMsgDataBc, HailShowerMsgDataBc
	/// and WhirlWindAttackMsgDataBc share this layout.
	/// </summary>
	internal static void Write(global::RelayPacket.WhirlWindMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.timeMax, writer);
	}

	internal static global::RelayPacket.WhirlWindMsgDataBc Read(global::RelayPacket.WhirlWindMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.WhirlWindMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.timeMax = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// moveDir at 6 is a third cVector3 after dir and pos. ElectricWindMoveMsgDataBc has the same
	/// layout.
	/// </summary>
	internal static void Write(global::RelayPacket.WhirlWindMoveMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteMessage(6, obj.moveDir, Write, writer);
	}

	internal static global::RelayPacket.WhirlWindMoveMsgDataBc Read(global::RelayPacket.WhirlWindMoveMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.WhirlWindMoveMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.moveDir = ReadMessage(obj.moveDir, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// hitCount at 6 is an int, not a float like the other sixth fields of this group.
	/// </summary>
	internal static void Write(global::RelayPacket.ShadowDanceMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.hitCount, writer);
	}

	internal static global::RelayPacket.ShadowDanceMsgDataBc Read(global::RelayPacket.ShadowDanceMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ShadowDanceMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.hitCount = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// This message, FreezeSlashMsgDataBc and MultiShotMsgDataBc have the IdleMsgDataBc layout.
	/// </summary>
	internal static void Write(global::RelayPacket.CryOfWarriorMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.CryOfWarriorMsgDataBc Read(global::RelayPacket.CryOfWarriorMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.CryOfWarriorMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.FreezeSlashMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.FreezeSlashMsgDataBc Read(global::RelayPacket.FreezeSlashMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.FreezeSlashMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.ElectricWindMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.timeMax, writer);
	}

	internal static global::RelayPacket.ElectricWindMsgDataBc Read(global::RelayPacket.ElectricWindMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ElectricWindMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.timeMax = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.ElectricWindMoveMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteMessage(6, obj.moveDir, Write, writer);
	}

	internal static global::RelayPacket.ElectricWindMoveMsgDataBc Read(global::RelayPacket.ElectricWindMoveMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ElectricWindMoveMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.moveDir = ReadMessage(obj.moveDir, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.MultiShotMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.MultiShotMsgDataBc Read(global::RelayPacket.MultiShotMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.MultiShotMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.ArrowShowerMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.timeMax, writer);
	}

	internal static global::RelayPacket.ArrowShowerMsgDataBc Read(global::RelayPacket.ArrowShowerMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ArrowShowerMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.timeMax = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// turnDir at 6 is a cVector3. HailShowerTurnMsgDataBc uses the same layout.
	/// </summary>
	internal static void Write(global::RelayPacket.ArrowShowerTurnMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteMessage(6, obj.turnDir, Write, writer);
	}

	internal static global::RelayPacket.ArrowShowerTurnMsgDataBc Read(global::RelayPacket.ArrowShowerTurnMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ArrowShowerTurnMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.turnDir = ReadMessage(obj.turnDir, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.ExitShotMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.range, writer);
	}

	internal static global::RelayPacket.ExitShotMsgDataBc Read(global::RelayPacket.ExitShotMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ExitShotMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.range = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// This message and the bomb, shot, ball, meteo, heal, circle and curse messages below all have
	/// the IdleMsgDataBc layout.
	/// </summary>
	internal static void Write(global::RelayPacket.LeopardTechMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.LeopardTechMsgDataBc Read(global::RelayPacket.LeopardTechMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.LeopardTechMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.PhoenixBombMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.PhoenixBombMsgDataBc Read(global::RelayPacket.PhoenixBombMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.PhoenixBombMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.FlameShotMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.FlameShotMsgDataBc Read(global::RelayPacket.FlameShotMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.FlameShotMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.HailShowerMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.timeMax, writer);
	}

	internal static global::RelayPacket.HailShowerMsgDataBc Read(global::RelayPacket.HailShowerMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.HailShowerMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.timeMax = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.HailShowerTurnMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteMessage(6, obj.turnDir, Write, writer);
	}

	internal static global::RelayPacket.HailShowerTurnMsgDataBc Read(global::RelayPacket.HailShowerTurnMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.HailShowerTurnMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.turnDir = ReadMessage(obj.turnDir, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.MedusaBombMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.MedusaBombMsgDataBc Read(global::RelayPacket.MedusaBombMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.MedusaBombMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.EnergyBallMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.EnergyBallMsgDataBc Read(global::RelayPacket.EnergyBallMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.EnergyBallMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.PoisonBallMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.PoisonBallMsgDataBc Read(global::RelayPacket.PoisonBallMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.PoisonBallMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.MeteoMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.MeteoMsgDataBc Read(global::RelayPacket.MeteoMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.MeteoMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.ThunderStormMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.range, writer);
	}

	internal static global::RelayPacket.ThunderStormMsgDataBc Read(global::RelayPacket.ThunderStormMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ThunderStormMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.range = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// distance at 6 is a float, laid out like range in FatalCircleMsgDataBc.
	/// </summary>
	internal static void Write(global::RelayPacket.BlizzardMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.distance, writer);
	}

	internal static global::RelayPacket.BlizzardMsgDataBc Read(global::RelayPacket.BlizzardMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.BlizzardMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.distance = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.HealMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.HealMsgDataBc Read(global::RelayPacket.HealMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.HealMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.BlessCircleMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.BlessCircleMsgDataBc Read(global::RelayPacket.BlessCircleMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.BlessCircleMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.CurseMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.CurseMsgDataBc Read(global::RelayPacket.CurseMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.CurseMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// targetPos is 4 and pos 5, followed by skillIdx as an int at 6. ShootAttackMsgDataBc is
	/// identical.
	/// </summary>
	internal static void Write(global::RelayPacket.NearAttackMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.targetPos, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.skillIdx, writer);
	}

	internal static global::RelayPacket.NearAttackMsgDataBc Read(global::RelayPacket.NearAttackMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.NearAttackMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.skillIdx = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.ShootAttackMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.targetPos, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.skillIdx, writer);
	}

	internal static global::RelayPacket.ShootAttackMsgDataBc Read(global::RelayPacket.ShootAttackMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ShootAttackMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.skillIdx = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// pos is 4 and dir 5 here, the reverse of the usual order, and targetPos follows at 6. The
	/// case numbers in Read must keep this reversed pairing.
	/// </summary>
	internal static void Write(global::RelayPacket.RushAttackMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.pos, Write, writer);
		WriteMessage(5, obj.dir, Write, writer);
		WriteMessage(6, obj.targetPos, Write, writer);
		WriteField(7, obj.timeMax, writer);
	}

	internal static global::RelayPacket.RushAttackMsgDataBc Read(global::RelayPacket.RushAttackMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RushAttackMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				// Field 4 is pos in this message but dir in most others. A body read with the
				// wrong Read would swap the two vectors without error.
				case 4: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 5: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 6: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				case 7: obj.timeMax = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.WhirlWindAttackMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.timeMax, writer);
	}

	internal static global::RelayPacket.WhirlWindAttackMsgDataBc Read(global::RelayPacket.WhirlWindAttackMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.WhirlWindAttackMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.timeMax = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// targetPos is 4, dir 5 and pos 6, with timeMax as a float at 7. Each of the three vectors
	/// sits at a different number than in RushAttackMsgDataBc.
	/// </summary>
	internal static void Write(global::RelayPacket.RepeatAttackMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.targetPos, Write, writer);
		WriteMessage(5, obj.dir, Write, writer);
		WriteMessage(6, obj.pos, Write, writer);
		WriteField(7, obj.timeMax, writer);
	}

	internal static global::RelayPacket.RepeatAttackMsgDataBc Read(global::RelayPacket.RepeatAttackMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RepeatAttackMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				case 5: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 6: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 7: obj.timeMax = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// srcAngle, destAngle and timeMax at 6 to 8 are all floats. Swapping srcAngle and destAngle
	/// would reverse the sweep without any error.
	/// </summary>
	internal static void Write(global::RelayPacket.RotRepeatAttackMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.srcAngle, writer);
		WriteField(7, obj.destAngle, writer);
		WriteField(8, obj.timeMax, writer);
	}

	internal static global::RelayPacket.RotRepeatAttackMsgDataBc Read(global::RelayPacket.RotRepeatAttackMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.RotRepeatAttackMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.srcAngle = reader.ReadSingle(); break;
				case 7: obj.destAngle = reader.ReadSingle(); break;
				case 8: obj.timeMax = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// pos is 4 and targetPos 5, the other way round from NearAttackMsgDataBc, although the types
	/// and skillIdx at 6 match.
	/// </summary>
	internal static void Write(global::RelayPacket.DropBulletAttackMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.pos, Write, writer);
		WriteMessage(5, obj.targetPos, Write, writer);
		WriteField(6, obj.skillIdx, writer);
	}

	internal static global::RelayPacket.DropBulletAttackMsgDataBc Read(global::RelayPacket.DropBulletAttackMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.DropBulletAttackMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 5: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				case 6: obj.skillIdx = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// MonSpawnStartMsgDataBc and MonSpawnEndMsgDataBc have the IdleMsgDataBc layout and differ
	/// only by type key.
	/// </summary>
	internal static void Write(global::RelayPacket.MonSpawnStartMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.MonSpawnStartMsgDataBc Read(global::RelayPacket.MonSpawnStartMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.MonSpawnStartMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.MonSpawnEndMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.MonSpawnEndMsgDataBc Read(global::RelayPacket.MonSpawnEndMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.MonSpawnEndMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// basePos and baseDir are at 4 and 5 in that order. radius is a float, and monId, monLv,
	/// monGrade and monCount are ints.
	/// </summary>
	internal static void Write(global::RelayPacket.CreateMonstersMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.basePos, Write, writer);
		WriteMessage(5, obj.baseDir, Write, writer);
		WriteField(6, obj.radius, writer);
		WriteField(7, obj.monId, writer);
		WriteField(8, obj.monLv, writer);
		WriteField(9, obj.monGrade, writer);
		WriteField(10, obj.monCount, writer);
	}

	internal static global::RelayPacket.CreateMonstersMsgDataBc Read(global::RelayPacket.CreateMonstersMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.CreateMonstersMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.basePos = ReadMessage(obj.basePos, Read, reader); break;
				case 5: obj.baseDir = ReadMessage(obj.baseDir, Read, reader); break;
				case 6: obj.radius = reader.ReadSingle(); break;
				case 7: obj.monId = reader.ReadInt32(); break;
				case 8: obj.monLv = reader.ReadInt32(); break;
				case 9: obj.monGrade = reader.ReadInt32(); break;
				case 10: obj.monCount = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// JumpOutMsgDataBc and JumpInMsgDataBc share a layout, with targetPos at 4 and pos at 5.
	/// </summary>
	internal static void Write(global::RelayPacket.JumpOutMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.targetPos, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.JumpOutMsgDataBc Read(global::RelayPacket.JumpOutMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.JumpOutMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	internal static void Write(global::RelayPacket.JumpInMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.targetPos, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.JumpInMsgDataBc Read(global::RelayPacket.JumpInMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.JumpInMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.targetPos = ReadMessage(obj.targetPos, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// hitEffId at 4 is the only field after the header. There are no positions in this message.
	/// </summary>
	internal static void Write(global::RelayPacket.SpellSkillMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.hitEffId, writer);
	}

	internal static global::RelayPacket.SpellSkillMsgDataBc Read(global::RelayPacket.SpellSkillMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.SpellSkillMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.hitEffId = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// trigType at 6 is an int after the usual dir and pos.
	/// </summary>
	internal static void Write(global::RelayPacket.ItemSkillMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.trigType, writer);
	}

	internal static global::RelayPacket.ItemSkillMsgDataBc Read(global::RelayPacket.ItemSkillMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.ItemSkillMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.trigType = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// strId at 4 is a string. It is the only field 4 in these messages read with ReadString, so it
	/// must not be given an int reader.
	/// </summary>
	internal static void Write(global::RelayPacket.TrigActionMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteField(4, obj.strId, writer);
	}

	internal static global::RelayPacket.TrigActionMsgDataBc Read(global::RelayPacket.TrigActionMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.TrigActionMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.strId = reader.ReadString(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// petSkillId and petSlotId at 6 and 7 are both ints, and swapping their numbers would go
	/// unnoticed on read.
	/// </summary>
	internal static void Write(global::RelayPacket.PetSkillMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.petSkillId, writer);
		WriteField(7, obj.petSlotId, writer);
	}

	internal static global::RelayPacket.PetSkillMsgDataBc Read(global::RelayPacket.PetSkillMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.PetSkillMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.petSkillId = reader.ReadInt32(); break;
				case 7: obj.petSlotId = reader.ReadInt32(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// This message has the IdleMsgDataBc layout.
	/// </summary>
	internal static void Write(global::RelayPacket.PowerUpAdventMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
	}

	internal static global::RelayPacket.PowerUpAdventMsgDataBc Read(global::RelayPacket.PowerUpAdventMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.PowerUpAdventMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}

	/// <summary>
	/// spawnTimeMax at 6 is a float after the usual dir and pos.
	/// </summary>
	internal static void Write(global::RelayPacket.FloorTypeMonSpawnMsgDataBc obj, ProtoWriter writer)
	{
		WriteField(1, obj.cmd, writer);
		WriteField(2, obj.sender, writer);
		WriteField(3, obj.receiver, writer);
		WriteMessage(4, obj.dir, Write, writer);
		WriteMessage(5, obj.pos, Write, writer);
		WriteField(6, obj.spawnTimeMax, writer);
	}

	internal static global::RelayPacket.FloorTypeMonSpawnMsgDataBc Read(global::RelayPacket.FloorTypeMonSpawnMsgDataBc obj, ProtoReader reader)
	{
		if (obj == null)
		{
			obj = new global::RelayPacket.FloorTypeMonSpawnMsgDataBc();
		}
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: obj.cmd = reader.ReadInt32(); break;
				case 2: obj.sender = reader.ReadString(); break;
				case 3: obj.receiver = reader.ReadString(); break;
				case 4: obj.dir = ReadMessage(obj.dir, Read, reader); break;
				case 5: obj.pos = ReadMessage(obj.pos, Read, reader); break;
				case 6: obj.spawnTimeMax = reader.ReadSingle(); break;
				default: reader.SkipField(); break;
			}
		}
		return obj;
	}
}

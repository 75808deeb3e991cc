using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using ProtoBuf.Meta;
using ProtoBuf;
using ProtoBuf.Serializers;
using ProtoBuf.Compiler;
using RelayPacket;

public sealed partial class PBSerializer2 : TypeModel{
		/// <summary>
		/// Typed deserialization entry point for index 63. It takes the untyped existing value and
		/// the reader, forwards to the strongly typed Read overload, and returns that result boxed
		/// as object.
		/// </summary>
		internal static object _63(object value, ProtoReader reader)
		{
			// Unboxing or casting null to a value type throws. Null is therefore routed through
			// default(T) instead of the cast, so the same shape works whether the message type is
			// a class or a struct.
			if (value != null) {
				return Read((RushMsgDataBc) value, reader);
			}
			// No existing instance was supplied, so Read receives the type's default value instead
			// of an object to fill in.
			return Read(default(RushMsgDataBc), reader);
		}

		internal static object _64(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((ShadowDanceMsgDataBc) value, reader);
			}
			return Read(default(ShadowDanceMsgDataBc), reader);
		}

		internal static object _65(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((ShockWaveMsgDataBc) value, reader);
			}
			return Read(default(ShockWaveMsgDataBc), reader);
		}

		internal static object _66(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((ShootAttackMsgDataBc) value, reader);
			}
			return Read(default(ShootAttackMsgDataBc), reader);
		}

		internal static object _67(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((SpellSkillMsgDataBc) value, reader);
			}
			return Read(default(SpellSkillMsgDataBc), reader);
		}

		internal static object _68(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((StuffBuffMsgDataBc) value, reader);
			}
			return Read(default(StuffBuffMsgDataBc), reader);
		}

		internal static object _69(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((ThunderStormMsgDataBc) value, reader);
			}
			return Read(default(ThunderStormMsgDataBc), reader);
		}

		internal static object _70(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((TrigActionMsgDataBc) value, reader);
			}
			return Read(default(TrigActionMsgDataBc), reader);
		}

		internal static object _71(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((TurnMsgDataBc) value, reader);
			}
			return Read(default(TurnMsgDataBc), reader);
		}

		internal static object _72(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((WhirlWindAttackMsgDataBc) value, reader);
			}
			return Read(default(WhirlWindAttackMsgDataBc), reader);
		}

		internal static object _73(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((WhirlWindMoveMsgDataBc) value, reader);
			}
			return Read(default(WhirlWindMoveMsgDataBc), reader);
		}

		internal static object _74(object value, ProtoReader reader)
		{
			if (value != null) {
				return Read((WhirlWindMsgDataBc) value, reader);
			}
			return Read(default(WhirlWindMsgDataBc), reader);
		}

		/// <summary>
		/// A parameterless public constructor is kept so the model can be created directly. All
		/// type registration happens in the static constructor, not here.
		/// </summary>
		public PBSerializer2()
		{
		}

		/// <summary>
		/// Builds the type-to-index table once per AppDomain. The index given to each type must
		/// equal the suffix of its typed entry point, such as 63 for RushMsgDataBc and _63.
		/// Renumbering or reordering an entry without renaming the matching method would route a
		/// message to the wrong reader.
		/// </summary>
		static PBSerializer2()
		{
			// Capacity 75 equals the number of entries added below (indexes 0 to 74), so the
			// dictionary never has to grow while it is filled.
			knownTypes = new Dictionary<Type, int>(75);
			// Dictionary.Add throws on a duplicate key. Registering the same type twice would make
			// this static constructor fail, and the class would become unusable with a
			// TypeInitializationException.
			knownTypes.Add(typeof(ArrowShowerMsgDataBc), 0);
			knownTypes.Add(typeof(ArrowShowerTurnMsgDataBc), 1);
			knownTypes.Add(typeof(AttackedEffMsgDataBc), 2);
			knownTypes.Add(typeof(AttackedMsgDataBc), 3);
			knownTypes.Add(typeof(AttackMsgDataBc), 4);
			knownTypes.Add(typeof(BlessCircleMsgDataBc), 5);
			knownTypes.Add(typeof(BlizzardMsgDataBc), 6);
			knownTypes.Add(typeof(BuffMsgDataBc), 7);
			knownTypes.Add(typeof(ChangeAttributeTypeMsgDataBc), 8);
			knownTypes.Add(typeof(ChangeWeakpointMsgDataBc), 9);
			knownTypes.Add(typeof(CreateBulletMsgDataBc), 10);
			knownTypes.Add(typeof(CreateBulletsMsgDataBc), 11);
			knownTypes.Add(typeof(CreateMonstersMsgDataBc), 12);
			knownTypes.Add(typeof(CreateMultiBulletMsgDataBc), 13);
			knownTypes.Add(typeof(CryOfWarriorMsgDataBc), 14);
			knownTypes.Add(typeof(CurseMsgDataBc), 15);
			knownTypes.Add(typeof(RelayPacket.cVector3), 16);
			knownTypes.Add(typeof(DashAttackMsgDataBc), 17);
			knownTypes.Add(typeof(DebuffMsgDataBc), 18);
			knownTypes.Add(typeof(DieMsgDataBc), 19);
			knownTypes.Add(typeof(DropBulletAttackMsgDataBc), 20);
			knownTypes.Add(typeof(ElectricWindMoveMsgDataBc), 21);
			knownTypes.Add(typeof(ElectricWindMsgDataBc), 22);
			knownTypes.Add(typeof(EnergyBallMsgDataBc), 23);
			knownTypes.Add(typeof(ExitShotMsgDataBc), 24);
			knownTypes.Add(typeof(FatalCircleMsgDataBc), 25);
			knownTypes.Add(typeof(FlameShotMsgDataBc), 26);
			knownTypes.Add(typeof(FloorTypeMonSpawnMsgDataBc), 27);
			knownTypes.Add(typeof(FreezeSlashMsgDataBc), 28);
			knownTypes.Add(typeof(HailShowerMsgDataBc), 29);
			knownTypes.Add(typeof(HailShowerTurnMsgDataBc), 30);
			knownTypes.Add(typeof(HealMsgDataBc), 31);
			knownTypes.Add(typeof(IdleMsgDataBc), 32);
			knownTypes.Add(typeof(ItemSkillMsgDataBc), 33);
			knownTypes.Add(typeof(JumpInMsgDataBc), 34);
			knownTypes.Add(typeof(JumpOutMsgDataBc), 35);
			knownTypes.Add(typeof(LeopardTechMsgDataBc), 36);
			knownTypes.Add(typeof(LevelUpMsgDataBc), 37);
			knownTypes.Add(typeof(MedusaBombMsgDataBc), 38);
			knownTypes.Add(typeof(MeteoMsgDataBc), 39);
			knownTypes.Add(typeof(MonSpawnEndMsgDataBc), 40);
			knownTypes.Add(typeof(MonSpawnStartMsgDataBc), 41);
			knownTypes.Add(typeof(MoveMsgDataBc), 42);
			knownTypes.Add(typeof(MoveToMsgDataBc), 43);
			knownTypes.Add(typeof(MultiShotMsgDataBc), 44);
			knownTypes.Add(typeof(NearAttackMsgDataBc), 45);
			knownTypes.Add(typeof(PetSkillMsgDataBc), 46);
			knownTypes.Add(typeof(PhoenixBombMsgDataBc), 47);
			knownTypes.Add(typeof(PoisonBallMsgDataBc), 48);
			knownTypes.Add(typeof(PowerSlashMsgDataBc), 49);
			knownTypes.Add(typeof(PowerUpAdventMsgDataBc), 50);
			knownTypes.Add(typeof(RebirthMsgDataBc), 51);
			knownTypes.Add(typeof(RelayDataBc), 52);
			knownTypes.Add(typeof(RelayFlush), 53);
			knownTypes.Add(typeof(RemoveAllBuffMsgDataBc), 54);
			knownTypes.Add(typeof(RemoveAllDebuffMsgDataBc), 55);
			knownTypes.Add(typeof(RemoveBuffListMsgDataBc), 56);
			knownTypes.Add(typeof(RemoveBuffMsgDataBc), 57);
			knownTypes.Add(typeof(RemoveDebuffListMsgDataBc), 58);
			knownTypes.Add(typeof(RemoveDebuffMsgDataBc), 59);
			knownTypes.Add(typeof(RepeatAttackMsgDataBc), 60);
			knownTypes.Add(typeof(RotRepeatAttackMsgDataBc), 61);
			knownTypes.Add(typeof(RushAttackMsgDataBc), 62);
			// Index 63 is paired with _63 above. Every index from 63 to 74 in this table has a
			// matching _NN method in this part of the class.
			knownTypes.Add(typeof(RushMsgDataBc), 63);
			knownTypes.Add(typeof(ShadowDanceMsgDataBc), 64);
			knownTypes.Add(typeof(ShockWaveMsgDataBc), 65);
			knownTypes.Add(typeof(ShootAttackMsgDataBc), 66);
			knownTypes.Add(typeof(SpellSkillMsgDataBc), 67);
			knownTypes.Add(typeof(StuffBuffMsgDataBc), 68);
			knownTypes.Add(typeof(ThunderStormMsgDataBc), 69);
			knownTypes.Add(typeof(TrigActionMsgDataBc), 70);
			knownTypes.Add(typeof(TurnMsgDataBc), 71);
			knownTypes.Add(typeof(WhirlWindAttackMsgDataBc), 72);
			knownTypes.Add(typeof(WhirlWindMoveMsgDataBc), 73);
			// The last index is 74, one less than the capacity. A new type added here needs index
			// 75, a matching _75 entry point, and the capacity raised to 76.
			knownTypes.Add(typeof(WhirlWindMsgDataBc), 74);
		}

	}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Delivers object messages (BaseMsgData) to the object named as their receiver. Messages made on
/// this client come through SendObjMsg (see SendObjMsgHelper); messages of the other players come
/// back from the relay through OnReceiveRelayData, either already copied into a *_MsgData or as
/// the raw bytes of a generic relay packet, which are decoded here by their command.
/// </summary>
public static class ObjMsgRouter
{
	/// <summary>
	/// Reads the relay packet of one command from a stream and routes it back here.
	/// </summary>
	public delegate int RelayDecodeFunc(object stream);

	static TcpRelayNetworkHandler m_RelayHandler = null;
	static Dictionary<int, RelayDecodeFunc> m_RelayDecoders = new Dictionary<int, RelayDecodeFunc>();

	/// <summary>
	/// Called once at start-up: each command is paired with the relay handler that reads its
	/// packet type, so a generic relay payload can be turned into the same message.
	/// </summary>
	public static void Init()
	{
		m_RelayHandler = new TcpRelayNetworkHandler();
		m_RelayDecoders.Clear();

		RegistRelayDecoder(eCmd.ArrowShower, m_RelayHandler.ArrowShower_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ArrowShowerTurn, m_RelayHandler.ArrowShowerTurn_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Attack, m_RelayHandler.Attack_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Attacked, m_RelayHandler.Attacked_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.AttackedEff, m_RelayHandler.AttackedEff_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.BlessCircle, m_RelayHandler.BlessCircle_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Blizzard, m_RelayHandler.Blizzard_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Buff, m_RelayHandler.Buff_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ChangeAttributeType, m_RelayHandler.ChangeAttributeType_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ChangeWeakpoint, m_RelayHandler.ChangeWeakpoint_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.CreateBullet, m_RelayHandler.CreateBullet_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.CreateBullets, m_RelayHandler.CreateBullets_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.CreateMonsters, m_RelayHandler.CreateMonsters_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.CreateMultiBullet, m_RelayHandler.CreateMultiBullet_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.CryOfWarrior, m_RelayHandler.CryOfWarrior_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Curse, m_RelayHandler.Curse_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.DashAttack, m_RelayHandler.DashAttack_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Debuff, m_RelayHandler.Debuff_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Die, m_RelayHandler.Die_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.DropBulletAttack, m_RelayHandler.DropBulletAttack_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ElectricWind, m_RelayHandler.ElectricWind_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ElectricWindMove, m_RelayHandler.ElectricWindMove_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.EnergyBall, m_RelayHandler.EnergyBall_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ExitShot, m_RelayHandler.ExitShot_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.FatalCircle, m_RelayHandler.FatalCircle_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.FlameShot, m_RelayHandler.FlameShot_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.FloorTypeMonSpawn, m_RelayHandler.FloorTypeMonSpawn_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.FreezeSlash, m_RelayHandler.FreezeSlash_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.HailShower, m_RelayHandler.HailShower_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.HailShowerTurn, m_RelayHandler.HailShowerTurn_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Heal, m_RelayHandler.Heal_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Idle, m_RelayHandler.Idle_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ItemSkill, m_RelayHandler.ItemSkill_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.JumpIn, m_RelayHandler.JumpIn_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.JumpOut, m_RelayHandler.JumpOut_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.LeopardTech, m_RelayHandler.LeopardTech_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.LevelUp, m_RelayHandler.LevelUp_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.MedusaBomb, m_RelayHandler.MedusaBomb_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Meteo, m_RelayHandler.Meteo_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.MonSpawnEnd, m_RelayHandler.MonSpawnEnd_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.MonSpawnStart, m_RelayHandler.MonSpawnStart_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Move, m_RelayHandler.Move_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.MoveTo, m_RelayHandler.MoveTo_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.MultiShot, m_RelayHandler.MultiShot_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.NearAttack, m_RelayHandler.NearAttack_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.PetSkill, m_RelayHandler.PetSkill_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.PhoenixBomb, m_RelayHandler.PhoenixBomb_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.PoisonBall, m_RelayHandler.PoisonBall_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.PowerSlash, m_RelayHandler.PowerSlash_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.PowerUpAdvent, m_RelayHandler.PowerUpAdvent_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Rebirth, m_RelayHandler.Rebirth_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.RemoveAllBuff, m_RelayHandler.RemoveAllBuff_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.RemoveAllDebuff, m_RelayHandler.RemoveAllDebuff_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.RemoveBuff, m_RelayHandler.RemoveBuff_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.RemoveBuffList, m_RelayHandler.RemoveBuffList_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.RemoveDebuff, m_RelayHandler.RemoveDebuff_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.RemoveDebuffList, m_RelayHandler.RemoveDebuffList_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.RepeatAttack, m_RelayHandler.RepeatAttack_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.RotRepeatAttack, m_RelayHandler.RotRepeatAttack_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Rush, m_RelayHandler.Rush_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.RushAttack, m_RelayHandler.RushAttack_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ShadowDance, m_RelayHandler.ShadowDance_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ShockWave, m_RelayHandler.ShockWave_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ShootAttack, m_RelayHandler.ShootAttack_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.SpellSkill, m_RelayHandler.SpellSkill_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.StuffBuff, m_RelayHandler.StuffBuff_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.ThunderStorm, m_RelayHandler.ThunderStorm_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.TrigAction, m_RelayHandler.TrigAction_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.Turn, m_RelayHandler.Turn_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.WhirlWind, m_RelayHandler.WhirlWind_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.WhirlWindAttack, m_RelayHandler.WhirlWindAttack_MsgDataBcHandler);
		RegistRelayDecoder(eCmd.WhirlWindMove, m_RelayHandler.WhirlWindMove_MsgDataBcHandler);
	}

	static void RegistRelayDecoder(eCmd cmd, RelayDecodeFunc func)
	{
		m_RelayDecoders[(int)cmd] = func;
	}

	/// <summary>
	/// Hands the message to its receiver on this client. A receiver that is not (or no longer)
	/// in the scene drops the message; so does an object with no handler for the command.
	/// </summary>
	public static void SendObjMsg(eCmd cmd, BaseMsgData data)
	{
		string receiver = data.GetReceiver();
		if (string.IsNullOrEmpty(receiver))
		{
			return;
		}

		GameObject obj = ObjectManager.FindObject(receiver);
		if (obj == null)
		{
			// Objects shown in the lobby and other UI scenes are kept by ObjectManagerInUI.
			obj = ObjectManagerInUI.FindObject(receiver);
		}
		if (obj == null)
		{
			return;
		}

		_BaseObject baseObj = obj.GetComponent<_BaseObject>();
		if (baseObj == null)
		{
			return;
		}

		baseObj.OnObjMsg(cmd, data);
	}

	/// <summary>
	/// A message of another player, already copied out of its relay packet.
	/// </summary>
	public static void OnReceiveRelayData(int cmd, BaseMsgData data)
	{
		SendObjMsg((eCmd)cmd, data);
	}

	/// <summary>
	/// The payload of a generic relay packet: the bytes of the relay packet for cmd. They must be
	/// read during this call, since the stream is reused for the next packet.
	/// </summary>
	public static void OnReceiveRelayData(int cmd, System.IO.MemoryStream stream)
	{
		if (m_RelayHandler == null)
		{
			Init();
		}

		RelayDecodeFunc func = null;
		if (!m_RelayDecoders.TryGetValue(cmd, out func))
		{
			Debug.LogError("ObjMsgRouter::Not Found Relay Cmd: " + cmd);
			return;
		}

		func(stream);
	}
}

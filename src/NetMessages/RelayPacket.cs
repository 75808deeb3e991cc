using System.Collections.Generic;

/// <summary>
/// Relay messages: one per *_MsgData struct of Monster.MessageData.cs and PartsMsgPack.cs, with
/// the same fields and field types, plus the generic RelayDataBc and the empty RelayFlush. They
/// travel on the game socket and are written and read by PBSerializer2 (src/PBSerializer2.cs).
/// </summary>
namespace RelayPacket
{
    /// <summary>
    /// Position or direction in relay messages, copied component by component from
    /// and into the cVector3 fields of the *_MsgData structs.
    /// </summary>
    public struct cVector3
    {
        public float x;
        public float y;
        public float z;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RelayData under CMD.C_GAME_RELAY_DATA.
    /// Read by TcpRelayNetworkHandler.RelayDataBcHandler under CMD.C_GAME_RELAY_DATA.
    /// </summary>
    public class RelayDataBc
    {
        public uint cmd;
        public string data;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RelayFlush under CMD.C_GAME_RELAY_FLUSH.
    /// </summary>
    public class RelayFlush
    {
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Idle_MsgData under CMD.C_GAME_RELAY_IDLE.
    /// Read by TcpRelayNetworkHandler.Idle_MsgDataBcHandler under CMD.C_GAME_RELAY_IDLE.
    /// </summary>
    public class IdleMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Move_MsgData under CMD.C_GAME_RELAY_MOVE.
    /// Read by TcpRelayNetworkHandler.Move_MsgDataBcHandler under CMD.C_GAME_RELAY_MOVE.
    /// </summary>
    public class MoveMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_MoveTo_MsgData under CMD.C_GAME_RELAY_MOVETO.
    /// Read by TcpRelayNetworkHandler.MoveTo_MsgDataBcHandler under CMD.C_GAME_RELAY_MOVETO.
    /// </summary>
    public class MoveToMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 targetPos;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Turn_MsgData under CMD.C_GAME_RELAY_TURN.
    /// Read by TcpRelayNetworkHandler.Turn_MsgDataBcHandler under CMD.C_GAME_RELAY_TURN.
    /// </summary>
    public class TurnMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public cVector3 targetPos;
        public bool bLeftTurn;
        public float turnTime;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Attacked_MsgData under CMD.C_GAME_RELAY_ATTACKED.
    /// Read by TcpRelayNetworkHandler.Attacked_MsgDataBcHandler under CMD.C_GAME_RELAY_ATTACKED.
    /// </summary>
    public class AttackedMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 pos;
        public cVector3 forceOrigin;
        public cVector3 force;
        public float dmg;
        public float admg;
        public int attackedEffType;
        public float resultHp;
        public int attType;
        public float forceDebuffTime;
        public bool isDOG;
        public bool isCR;
        public float HPA;
        public float attackedEffTime;
        public int attackerType;
        public float admgDebuff;
        public bool isBlockAttackedEff;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_AttackedEff_MsgData under CMD.C_GAME_RELAY_ATTACKED_EFF.
    /// Read by TcpRelayNetworkHandler.AttackedEff_MsgDataBcHandler under CMD.C_GAME_RELAY_ATTACKED_EFF.
    /// </summary>
    public class AttackedEffMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 pos;
        public cVector3 forceOrigin;
        public cVector3 force;
        public int attackedEffType;
        public float attackedEffTime;
        public int attackerType;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Die_MsgData under CMD.C_GAME_RELAY_DIE.
    /// Read by TcpRelayNetworkHandler.Die_MsgDataBcHandler under CMD.C_GAME_RELAY_DIE.
    /// </summary>
    public class DieMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_CreateBullet_MsgData under CMD.C_GAME_RELAY_CREATEBULLET.
    /// Read by TcpRelayNetworkHandler.CreateBullet_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_CREATEBULLET.
    /// </summary>
    public class CreateBulletMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public int bulletId;
        public float damageRate;
        public int forceDmgAttType;
        public float forceDmgAddRate;
        public float forceDebuffTime;
        public float dropDelay;
        public float scale;
        public int attackerType;
        public float attackedEffTime;
        public int attackedEffType;
        public int attackerEffType;
        public float attackerEffParam1;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_CreateBullets_MsgData under CMD.C_GAME_RELAY_CREATEBULLETS.
    /// Read by TcpRelayNetworkHandler.CreateBullets_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_CREATEBULLETS.
    /// </summary>
    public class CreateBulletsMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 pos;
        public int bulletId;
        public float damageRate;
        public int forceDmgAttType;
        public float forceDmgAddRate;
        public float forceDebuffTime;
        public int attackerType;
        public float attackedEffTime;
        public int attackedEffType;
        public int attackerEffType;
        public float attackerEffParam1;
        public List<cVector3> dirs = new List<cVector3>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_CreateMultiBullet_MsgData under CMD.C_GAME_RELAY_MULTIBULLET.
    /// Read by TcpRelayNetworkHandler.CreateMultiBullet_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_MULTIBULLET.
    /// </summary>
    public class CreateMultiBulletMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public int bulletId;
        public float damageRate;
        public int forceDmgAttType;
        public float forceDmgAddRate;
        public float forceDebuffTime;
        public int attackerType;
        public float attackedEffTime;
        public int attackedEffType;
        public int attackerEffType;
        public float attackerEffParam1;
        public List<cVector3> dirs = new List<cVector3>();
        public List<cVector3> positions = new List<cVector3>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Buff_MsgData under CMD.C_GAME_RELAY_BUFF.
    /// Read by TcpRelayNetworkHandler.Buff_MsgDataBcHandler under CMD.C_GAME_RELAY_BUFF.
    /// </summary>
    public class BuffMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public int buffId;
        public float time;
        public float value;
        public float value2;
        public int refDebuffId;
        public float refDebuffTime;
        public float refDebuffValue;
        public float refDebuffValue2;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_DeBuff_MsgData under CMD.C_GAME_RELAY_DEBUFF.
    /// Read by TcpRelayNetworkHandler.Debuff_MsgDataBcHandler under CMD.C_GAME_RELAY_DEBUFF.
    /// </summary>
    public class DebuffMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public int debuffId;
        public float time;
        public float value;
        public float value2;
        public bool isBlock;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RemoveBuff_MsgData under CMD.C_GAME_RELAY_REMOVEBUFF.
    /// Read by TcpRelayNetworkHandler.RemoveBuff_MsgDataBcHandler under CMD.C_GAME_RELAY_REMOVEBUFF.
    /// </summary>
    public class RemoveBuffMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public int buffId;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RemoveDeBuff_MsgData under CMD.C_GAME_RELAY_REMOVEDEBUFF.
    /// Read by TcpRelayNetworkHandler.RemoveDebuff_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_REMOVEDEBUFF.
    /// </summary>
    public class RemoveDebuffMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public int debuffId;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RemoveAllBuff_MsgData under CMD.C_GAME_RELAY_REMOVEALLBUFF.
    /// Read by TcpRelayNetworkHandler.RemoveAllBuff_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_REMOVEALLBUFF.
    /// </summary>
    public class RemoveAllBuffMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RemoveAllDeBuff_MsgData under CMD.C_GAME_RELAY_REMOVEALLDEBUFF.
    /// Read by TcpRelayNetworkHandler.RemoveAllDebuff_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_REMOVEALLDEBUFF.
    /// </summary>
    public class RemoveAllDebuffMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RemoveBuffList_MsgData under CMD.C_GAME_RELAY_REMOVEBUFFLIST.
    /// Read by TcpRelayNetworkHandler.RemoveBuffList_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_REMOVEBUFFLIST.
    /// </summary>
    public class RemoveBuffListMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public List<int> buffIds = new List<int>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RemoveDebuffList_MsgData under CMD.C_GAME_RELAY_REMOVEDEBUFFLIST.
    /// Read by TcpRelayNetworkHandler.RemoveDebuffList_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_REMOVEDEBUFFLIST.
    /// </summary>
    public class RemoveDebuffListMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public List<int> debuffIds = new List<int>();
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_StuffBuff_MsgData under CMD.C_GAME_RELAY_STUFFBUFF.
    /// Read by TcpRelayNetworkHandler.StuffBuff_MsgDataBcHandler under CMD.C_GAME_RELAY_STUFFBUFF.
    /// </summary>
    public class StuffBuffMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public int stuffBuffId;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeAttributeType_MsgData under CMD.C_GAME_RELAY_CHANGE_ATTT.
    /// Read by TcpRelayNetworkHandler.ChangeAttributeType_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_CHANGE_ATTT.
    /// </summary>
    public class ChangeAttributeTypeMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public int prevAttT;
        public int nextAttT;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ChangeWeakpoint_MsgData under CMD.C_GAME_RELAY_CHANGE_WEAKPOINT.
    /// Read by TcpRelayNetworkHandler.ChangeWeakpoint_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_CHANGE_WEAKPOINT.
    /// </summary>
    public class ChangeWeakpointMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public int weakpoint;
        public float refValue1;
        public float refValue2;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_LevelUp_MsgData under CMD.C_GAME_RELAY_LEVELUP.
    /// Read by TcpRelayNetworkHandler.LevelUp_MsgDataBcHandler under CMD.C_GAME_RELAY_LEVELUP.
    /// </summary>
    public class LevelUpMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public int level;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Rush_MsgData under CMD.C_GAME_RELAY_RUSH.
    /// Read by TcpRelayNetworkHandler.Rush_MsgDataBcHandler under CMD.C_GAME_RELAY_RUSH.
    /// </summary>
    public class RushMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Rebirth_MsgData under CMD.C_GAME_RELAY_REBIRTH.
    /// Read by TcpRelayNetworkHandler.Rebirth_MsgDataBcHandler under CMD.C_GAME_RELAY_REBIRTH.
    /// </summary>
    public class RebirthMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Attack_MsgData under CMD.C_GAME_RELAY_ATTACK.
    /// Read by TcpRelayNetworkHandler.Attack_MsgDataBcHandler under CMD.C_GAME_RELAY_ATTACK.
    /// </summary>
    public class AttackMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public int attackIdx;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_DashAttack_MsgData under CMD.C_GAME_RELAY_DASHATTACK.
    /// Read by TcpRelayNetworkHandler.DashAttack_MsgDataBcHandler under CMD.C_GAME_RELAY_DASHATTACK.
    /// </summary>
    public class DashAttackMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public cVector3 targetPos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PowerSlash_MsgData under CMD.C_GAME_RELAY_POWER_SLASH.
    /// Read by TcpRelayNetworkHandler.PowerSlash_MsgDataBcHandler under CMD.C_GAME_RELAY_POWER_SLASH.
    /// </summary>
    public class PowerSlashMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ShockWave_MsgData under CMD.C_GAME_RELAY_SHOCKWAVE.
    /// Read by TcpRelayNetworkHandler.ShockWave_MsgDataBcHandler under CMD.C_GAME_RELAY_SHOCKWAVE.
    /// </summary>
    public class ShockWaveMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_FatalCircle_MsgData under CMD.C_GAME_RELAY_FATAL_CIRCLE.
    /// Read by TcpRelayNetworkHandler.FatalCircle_MsgDataBcHandler under CMD.C_GAME_RELAY_FATAL_CIRCLE.
    /// </summary>
    public class FatalCircleMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float range;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_WhirlWind_MsgData under CMD.C_GAME_RELAY_WHIRL_WIND.
    /// Read by TcpRelayNetworkHandler.WhirlWind_MsgDataBcHandler under CMD.C_GAME_RELAY_WHIRL_WIND.
    /// </summary>
    public class WhirlWindMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float timeMax;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_WhirlWindMove_MsgData under CMD.C_GAME_RELAY_WHIRL_WIND_MOVE.
    /// Read by TcpRelayNetworkHandler.WhirlWindMove_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_WHIRL_WIND_MOVE.
    /// </summary>
    public class WhirlWindMoveMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public cVector3 moveDir;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ShadowDance_MsgData under CMD.C_GAME_RELAY_SHADOW_DANCE.
    /// Read by TcpRelayNetworkHandler.ShadowDance_MsgDataBcHandler under CMD.C_GAME_RELAY_SHADOW_DANCE.
    /// </summary>
    public class ShadowDanceMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public int hitCount;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_CryOfWarrior_MsgData under CMD.C_GAME_RELAY_CRY_OF_WARRIOR.
    /// Read by TcpRelayNetworkHandler.CryOfWarrior_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_CRY_OF_WARRIOR.
    /// </summary>
    public class CryOfWarriorMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_FreezeSlash_MsgData under CMD.C_GAME_RELAY_FREEZE_SLASH.
    /// Read by TcpRelayNetworkHandler.FreezeSlash_MsgDataBcHandler under CMD.C_GAME_RELAY_FREEZE_SLASH.
    /// </summary>
    public class FreezeSlashMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ElectricWind_MsgData under CMD.C_GAME_RELAY_ELECTRIC_WIND.
    /// Read by TcpRelayNetworkHandler.ElectricWind_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_ELECTRIC_WIND.
    /// </summary>
    public class ElectricWindMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float timeMax;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ElectricWindMove_MsgData under
    /// CMD.C_GAME_RELAY_ELECTRIC_WIND_MOVE.
    /// Read by TcpRelayNetworkHandler.ElectricWindMove_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_ELECTRIC_WIND_MOVE.
    /// </summary>
    public class ElectricWindMoveMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public cVector3 moveDir;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_MultiShot_MsgData under CMD.C_GAME_RELAY_MULTISHOT.
    /// Read by TcpRelayNetworkHandler.MultiShot_MsgDataBcHandler under CMD.C_GAME_RELAY_MULTISHOT.
    /// </summary>
    public class MultiShotMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ArrowShower_MsgData under CMD.C_GAME_RELAY_ARROW_SHOWER.
    /// Read by TcpRelayNetworkHandler.ArrowShower_MsgDataBcHandler under CMD.C_GAME_RELAY_ARROW_SHOWER.
    /// </summary>
    public class ArrowShowerMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float timeMax;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ArrowShowerTurn_MsgData under CMD.C_GAME_RELAY_ARROW_SHOWER_TURN.
    /// Read by TcpRelayNetworkHandler.ArrowShowerTurn_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_ARROW_SHOWER_TURN.
    /// </summary>
    public class ArrowShowerTurnMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public cVector3 turnDir;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ExitShot_MsgData under CMD.C_GAME_RELAY_EXIT_SHOT.
    /// Read by TcpRelayNetworkHandler.ExitShot_MsgDataBcHandler under CMD.C_GAME_RELAY_EXIT_SHOT.
    /// </summary>
    public class ExitShotMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float range;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_LeopardTech_MsgData under CMD.C_GAME_RELAY_LEOPARD_TECH.
    /// Read by TcpRelayNetworkHandler.LeopardTech_MsgDataBcHandler under CMD.C_GAME_RELAY_LEOPARD_TECH.
    /// </summary>
    public class LeopardTechMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PhoenixBomb_MsgData under CMD.C_GAME_RELAY_PHOENIX_BOMB.
    /// Read by TcpRelayNetworkHandler.PhoenixBomb_MsgDataBcHandler under CMD.C_GAME_RELAY_PHOENIX_BOMB.
    /// </summary>
    public class PhoenixBombMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_FlameShot_MsgData under CMD.C_GAME_RELAY_FLAME_SHOT.
    /// Read by TcpRelayNetworkHandler.FlameShot_MsgDataBcHandler under CMD.C_GAME_RELAY_FLAME_SHOT.
    /// </summary>
    public class FlameShotMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_HailShower_MsgData under CMD.C_GAME_RELAY_HAIL_SHOWER.
    /// Read by TcpRelayNetworkHandler.HailShower_MsgDataBcHandler under CMD.C_GAME_RELAY_HAIL_SHOWER.
    /// </summary>
    public class HailShowerMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float timeMax;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_HailShowerTurn_MsgData under CMD.C_GAME_RELAY_HAIL_SHOWER_TURN.
    /// Read by TcpRelayNetworkHandler.HailShowerTurn_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_HAIL_SHOWER_TURN.
    /// </summary>
    public class HailShowerTurnMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public cVector3 turnDir;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_MedusaBomb_MsgData under CMD.C_GAME_RELAY_MEDUSA_BOMB.
    /// Read by TcpRelayNetworkHandler.MedusaBomb_MsgDataBcHandler under CMD.C_GAME_RELAY_MEDUSA_BOMB.
    /// </summary>
    public class MedusaBombMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_EnergyBall_MsgData under CMD.C_GAME_RELAY_ENERGYBALL.
    /// Read by TcpRelayNetworkHandler.EnergyBall_MsgDataBcHandler under CMD.C_GAME_RELAY_ENERGYBALL.
    /// </summary>
    public class EnergyBallMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PoisonBall_MsgData under CMD.C_GAME_RELAY_POISONBALL.
    /// Read by TcpRelayNetworkHandler.PoisonBall_MsgDataBcHandler under CMD.C_GAME_RELAY_POISONBALL.
    /// </summary>
    public class PoisonBallMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Meteo_MsgData under CMD.C_GAME_RELAY_METEO.
    /// Read by TcpRelayNetworkHandler.Meteo_MsgDataBcHandler under CMD.C_GAME_RELAY_METEO.
    /// </summary>
    public class MeteoMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ThunderStorm_MsgData under CMD.C_GAME_RELAY_THUNDER_STOTM.
    /// Read by TcpRelayNetworkHandler.ThunderStorm_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_THUNDER_STOTM.
    /// </summary>
    public class ThunderStormMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float range;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Blizzard_MsgData under CMD.C_GAME_RELAY_BLAIZRD.
    /// Read by TcpRelayNetworkHandler.Blizzard_MsgDataBcHandler under CMD.C_GAME_RELAY_BLAIZRD.
    /// </summary>
    public class BlizzardMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float distance;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Heal_MsgData under CMD.C_GAME_RELAY_HEAL.
    /// Read by TcpRelayNetworkHandler.Heal_MsgDataBcHandler under CMD.C_GAME_RELAY_HEAL.
    /// </summary>
    public class HealMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_BlessCircle_MsgData under CMD.C_GAME_RELAY_BLESS_CIRCLE.
    /// Read by TcpRelayNetworkHandler.BlessCircle_MsgDataBcHandler under CMD.C_GAME_RELAY_BLESS_CIRCLE.
    /// </summary>
    public class BlessCircleMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_Curse_MsgData under CMD.C_GAME_RELAY_CURSE.
    /// Read by TcpRelayNetworkHandler.Curse_MsgDataBcHandler under CMD.C_GAME_RELAY_CURSE.
    /// </summary>
    public class CurseMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_NearAttack_MsgData under CMD.C_GAME_RELAY_NEAR_ATTACK.
    /// Read by TcpRelayNetworkHandler.NearAttack_MsgDataBcHandler under CMD.C_GAME_RELAY_NEAR_ATTACK.
    /// </summary>
    public class NearAttackMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 targetPos;
        public cVector3 pos;
        public int skillIdx;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ShootAttack_MsgData under CMD.C_GAME_RELAY_SHOOT_ATTACK.
    /// Read by TcpRelayNetworkHandler.ShootAttack_MsgDataBcHandler under CMD.C_GAME_RELAY_SHOOT_ATTACK.
    /// </summary>
    public class ShootAttackMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 targetPos;
        public cVector3 pos;
        public int skillIdx;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RushAttack_MsgData under CMD.C_GAME_RELAY_RUSH_ATTACK.
    /// Read by TcpRelayNetworkHandler.RushAttack_MsgDataBcHandler under CMD.C_GAME_RELAY_RUSH_ATTACK.
    /// </summary>
    public class RushAttackMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 pos;
        public cVector3 dir;
        public cVector3 targetPos;
        public float timeMax;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_WhirlWindAttack_MsgData under CMD.C_GAME_RELAY_WHIRLWIND_ATTACK.
    /// Read by TcpRelayNetworkHandler.WhirlWindAttack_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_WHIRLWIND_ATTACK.
    /// </summary>
    public class WhirlWindAttackMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float timeMax;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RepeatAttack_MsgData under CMD.C_GAME_RELAY_REPEAT_ATTACK.
    /// Read by TcpRelayNetworkHandler.RepeatAttack_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_REPEAT_ATTACK.
    /// </summary>
    public class RepeatAttackMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 targetPos;
        public cVector3 dir;
        public cVector3 pos;
        public float timeMax;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_RotRepeatAttack_MsgData under CMD.C_GAME_RELAY_ROT_REPEAT_ATTACK.
    /// Read by TcpRelayNetworkHandler.RotRepeatAttack_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_ROT_REPEAT_ATTACK.
    /// </summary>
    public class RotRepeatAttackMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float srcAngle;
        public float destAngle;
        public float timeMax;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_DropBulletAttack_MsgData under
    /// CMD.C_GAME_RELAY_DROP_BULLET_ATTACK.
    /// Read by TcpRelayNetworkHandler.DropBulletAttack_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_DROP_BULLET_ATTACK.
    /// </summary>
    public class DropBulletAttackMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 pos;
        public cVector3 targetPos;
        public int skillIdx;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_MonSpawnStart_MsgData under CMD.C_GAME_RELAY_MON_SPAWN_START.
    /// Read by TcpRelayNetworkHandler.MonSpawnStart_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_MON_SPAWN_START.
    /// </summary>
    public class MonSpawnStartMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_MonSpawnEnd_MsgData under CMD.C_GAME_RELAY_MON_SPAWN_END.
    /// Read by TcpRelayNetworkHandler.MonSpawnEnd_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_MON_SPAWN_END.
    /// </summary>
    public class MonSpawnEndMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_CreateMonsters_MsgData under CMD.C_GAME_RELAY_CREATE_MONSTER.
    /// Read by TcpRelayNetworkHandler.CreateMonsters_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_CREATE_MONSTER.
    /// </summary>
    public class CreateMonstersMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 basePos;
        public cVector3 baseDir;
        public float radius;
        public int monId;
        public int monLv;
        public int monGrade;
        public int monCount;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_JumpOut_MsgData under CMD.C_GAME_RELAY_JUMP_OUT.
    /// Read by TcpRelayNetworkHandler.JumpOut_MsgDataBcHandler under CMD.C_GAME_RELAY_JUMP_OUT.
    /// </summary>
    public class JumpOutMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 targetPos;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_JumpIn_MsgData under CMD.C_GAME_RELAY_JUMP_IN.
    /// Read by TcpRelayNetworkHandler.JumpIn_MsgDataBcHandler under CMD.C_GAME_RELAY_JUMP_IN.
    /// </summary>
    public class JumpInMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 targetPos;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_SpellSkill_MsgData under CMD.C_GAME_RELAY_SPELL_SKILL.
    /// Read by TcpRelayNetworkHandler.SpellSkill_MsgDataBcHandler under CMD.C_GAME_RELAY_SPELL_SKILL.
    /// </summary>
    public class SpellSkillMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public int hitEffId;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_ItemSkill_MsgData under CMD.C_GAME_RELAY_ITEM_SKILL.
    /// Read by TcpRelayNetworkHandler.ItemSkill_MsgDataBcHandler under CMD.C_GAME_RELAY_ITEM_SKILL.
    /// </summary>
    public class ItemSkillMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public int trigType;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_TrigAction_MsgData under CMD.C_GAME_RELAY_TRIG_ACTION.
    /// Read by TcpRelayNetworkHandler.TrigAction_MsgDataBcHandler under CMD.C_GAME_RELAY_TRIG_ACTION.
    /// </summary>
    public class TrigActionMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public string strId;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PetSkill_MsgData under CMD.C_GAME_RELAY_PET_SKILL.
    /// Read by TcpRelayNetworkHandler.PetSkill_MsgDataBcHandler under CMD.C_GAME_RELAY_PET_SKILL.
    /// </summary>
    public class PetSkillMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public int petSkillId;
        public int petSlotId;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_PowerUpAdvent_MsgData under CMD.C_GAME_RELAY_POWERUP_ADVENT.
    /// Read by TcpRelayNetworkHandler.PowerUpAdvent_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_POWERUP_ADVENT.
    /// </summary>
    public class PowerUpAdventMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
    }

    /// <summary>
    /// Sent by TcpSendHelper.sendMsg_FloorTypeMonSpawn_MsgData under
    /// CMD.C_GAME_RELAY_FLOORTYPEMONSPAWN.
    /// Read by TcpRelayNetworkHandler.FloorTypeMonSpawn_MsgDataBcHandler under
    /// CMD.C_GAME_RELAY_FLOORTYPEMONSPAWN.
    /// </summary>
    public class FloorTypeMonSpawnMsgDataBc
    {
        public int cmd;
        public string sender;
        public string receiver;
        public cVector3 dir;
        public cVector3 pos;
        public float spawnTimeMax;
    }
}

/*
 * Holds the message payloads exchanged about monsters, one serializable struct per command, plus
 * cVector3, a plain three-float copy of a UnityEngine.Vector3. Each message struct implements
 * BaseMsgData through GetCmd and GetReceiver, which return its cmd and receiver fields unchanged.
 * Any code that holds only a BaseMsgData can therefore route a message by receiver and command
 * without knowing its concrete type. Positions and directions are converted into cVector3 with Set
 * before sending and back with Get after receiving. Being structs, messages are copied on
 * assignment, except for the array and List fields, whose contents every copy shares.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

#region Struct.
//struct은 unity에서 프로퍼티로 지원되는 vector3형을 사용할 수 없기때문에, 편의를 위해 필요에 의해서만 사용함.
//이미 생성된 Message가 있어서, struct형을 사용해야만 하기때문에, NormalMessage로 수정하면서 구조체형을 사용함.
[System.Serializable]
public struct cVector3
{
	/// <summary>
	/// Three independent float components. A default cVector3 has all three at 0, so Get on a field
	/// that was never Set returns (0,0,0).
	/// </summary>
	public float x, y, z;

	/// <summary>
	/// Set overwrites the instance it is called on. If it is called on a temporary copy, such as a
	/// struct returned by a method or read out of a List, the change is lost when that copy is
	/// discarded.
	/// </summary>
	public void Set(Vector3 val)
	{
		x = val.x;
		y = val.y;
		z = val.z;
	}

	/// <summary>
	/// Builds the Vector3 field by field instead of calling its constructor. Once x, y and z are
	/// all assigned, the uninitialised local counts as fully assigned, so it can be returned.
	/// Example: x=1, y=2, z=3 gives (1,2,3).
	/// </summary>
	public Vector3 Get()
	{
		Vector3 temp;
		temp.x = x;
		temp.y = y;
		temp.z = z;

		return temp;
	}
}

/// <summary>
/// Every message struct below follows this shape: cmd, sender and receiver, then a payload. Only
/// cmd and receiver are exposed through BaseMsgData, and no method here reads sender. Passing a
/// struct as BaseMsgData boxes a copy of it, so changes made to the original variable afterwards
/// are not seen through that reference.
/// </summary>
[System.Serializable]
public struct Idle_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// Has the same fields as Idle_MsgData and Die_MsgData (cmd, routing, dir, pos), so only the struct
/// type and the cmd value tell these messages apart.
/// </summary>
[System.Serializable]
public struct Move_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}

}

/// <summary>
/// Carries a start pos and a targetPos but, unlike Move_MsgData, no dir.
/// </summary>
[System.Serializable]
public struct MoveTo_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 pos, targetPos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// The only message with a turn side flag (bLeftTurn) and a duration (turnTime), alongside three
/// vectors.
/// </summary>
[System.Serializable]
public struct Turn_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos, targetPos;
	public bool bLeftTurn;
	public float turnTime;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// Only pos, forceOrigin and force are cVector3; all other fields are plain numbers and flags,
/// copied along with the struct.
/// </summary>
[System.Serializable]
public struct Attacked_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 pos, forceOrigin, force;
	public float dmg, admg;
	public int attackedEffType; //속성데미지
	public float resultHp;
	public int attType;
	public float forceDebuffTime;
	public bool isDOG; // DamageOverGuard
	public bool isCR; // CrystalReduce
	public float HPA;
	public float attackedEffTime; //attackedEffType별 Time
	public int attackerType;
	public float admgDebuff;
	public bool isBlockAttackedEff;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// Carries the same vector fields and the same attackedEffType, attackedEffTime and attackerType as
/// Attacked_MsgData, but none of its damage, HP or flag fields.
/// </summary>
[System.Serializable]
public struct AttackedEff_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 pos, forceOrigin, force;
	public int attackedEffType; //속성데미지
	public float attackedEffTime; //attackedEffType별 Time
	public int attackerType;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct Die_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// Describes a single bullet with one dir and one pos. The dropDelay and scale fields exist only
/// here, not in the two multi-bullet messages below.
/// </summary>
[System.Serializable]
public struct CreateBullet_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;
	public int bulletId;
	public float damageRate;
	public int forceDmgAttType;
	public float forceAttTDmgUPRate;
	public float forceDebuffTime;
	public float dropDelay;
	public float scale;
	public int attackerType;
	public float attackedEffTime;
	public int attackedEffType; //자신이 속성데미지를 사용할 경우 (불탐 번개맞음)
	public int attackerEffType;
	public float attackerEffParam1;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}

}

/// <summary>
/// All directions in dirs share the single pos. The array is a reference, so copies of this message
/// share one array, and it is null until assigned.
/// </summary>
[System.Serializable]
public struct CreateBullets_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3[] dirs;
	public cVector3 pos;
	public int bulletId;
	public float damageRate;
	public int forceDmgAttType;
	public float forceAttTDmgUPRate;
	public float forceDebuffTime;
	public int attackerType;
	public float attackedEffTime;
	public int attackedEffType;
	public int attackerEffType;
	public float attackerEffParam1;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}

}

/// <summary>
/// Both dirs and positions are arrays, null by default and shared between copies. Nothing in this
/// struct requires their lengths to match.
/// </summary>
[System.Serializable]
public struct CreateMultiBullet_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3[] dirs;
	public cVector3[] positions;
	public int bulletId;
	public float damageRate;
	public int forceDmgAttType;
	public float forceAttTDmgUPRate;
	public float forceDebuffTime;
	public int attackerType;
	public float attackedEffTime;
	public int attackedEffType; //자신이 속성데미지를 사용할 경우 (불탐 번개맞음)
	public int attackerEffType;
	public float attackerEffParam1;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}

}

/// <summary>
/// Pairs the buff values (buffId, time, value, value2) with a second set of the same shape under
/// the refDebuff prefix.
/// </summary>
[System.Serializable]
public struct Buff_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public int buffId;
	public float time, value, value2;
	public int refDebuffId;
	public float refDebuffTime, refDebuffValue, refDebuffValue2;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// Same value triple as Buff_MsgData plus isBlock, without the refDebuff fields.
/// </summary>
[System.Serializable]
public struct Debuff_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public int debuffId;
	public float time, value, value2;
	public bool isBlock;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// Names one buff by id; RemoveDebuff_MsgData below is the debuff counterpart, with debuffId.
/// </summary>
[System.Serializable]
public struct RemoveBuff_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public int buffId;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct RemoveDebuff_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public int debuffId;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// No payload beyond cmd and the routing strings; RemoveAllDebuff_MsgData has the same shape.
/// </summary>
[System.Serializable]
public struct RemoveAllBuff_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct RemoveAllDebuff_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// buffIds is a List reference: null unless assigned, and shared by every copy of the message, so
/// adding to it after sending changes what every holder sees.
/// </summary>
[System.Serializable]
public struct RemoveBuffList_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public List<int> buffIds;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct RemoveDebuffList_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public List<int> debuffIds;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct StuffBuff_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public int stuffBuffId;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct LevelUp_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;
	public int level;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// Rush, Rebirth, PowerSlash, ShockWave, CryOfWarrior and FreezeSlash below carry only dir and pos,
/// the same payload as Idle_MsgData.
/// </summary>
[System.Serializable]
public struct Rush_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct Rebirth_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct Attack_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;
	public int attackIdx;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct ItemSkill_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;
	public int trigType;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct PetSkill_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;
	public int petSlotId, petSkillId;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// The only message with no vector field; its payload is the strId string, which is null unless
/// set.
/// </summary>
[System.Serializable]
public struct TrigAction_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public string strId;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct DashAttack_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos, targetPos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct PowerSlash_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct ShockWave_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

/// <summary>
/// FatalCircle adds a float range. The WhirlWind messages add timeMax or a separate moveDir, and
/// ShadowDance adds a hitCount.
/// </summary>
[System.Serializable]
public struct FatalCircle_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;
	public float range;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct WhirlWind_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;
	public float timeMax;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct WhirlWindMove_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos, moveDir;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct ShadowDance_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;
	public int hitCount;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct CryOfWarrior_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}

[System.Serializable]
public struct FreezeSlash_MsgData : BaseMsgData
{
	public int cmd;
	public string sender, receiver;
	public cVector3 dir, pos;

	public int GetCmd()
	{
		return cmd;
	}
	public string GetReceiver()
	{
		return receiver;
	}
}
#endregion

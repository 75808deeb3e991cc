/*
 * Declares plain data records that are passed around as BaseMsgData, plus one static path prefix.
 * A struct can only implement interfaces, so BaseMsgData is an interface here, and every record
 * implements it the same way: it holds an int cmd and sender and receiver strings, and returns cmd
 * and receiver through GetCmd and GetReceiver. Code that holds only the interface can therefore
 * read the command and the addressee without knowing the concrete type. The other public fields
 * carry positions, directions, angles, times, ranges and ids that the sending code fills in. None
 * of the types share state or call each other.
 */
using UnityEngine;

/// <summary>
/// Each record is a value type, so assigning it or passing it by value copies every field. Passing
/// it as BaseMsgData boxes a copy, and later changes to the local struct do not reach the boxed
/// copy. The attribute marks the type for serialization, and only its public fields hold data.
/// </summary>
[System.Serializable]
public struct ElectricWind_MsgData : BaseMsgData
{
	/// <summary>
	/// Nothing in the struct checks or limits cmd; any int the sender stores is returned unchanged
	/// by GetCmd.
	/// </summary>
	public int cmd;
	public string sender;
	public string receiver;

	public cVector3 dir;
	public cVector3 pos;
	// Skill Data
	public float timeMax;
	
	/// <summary>
	/// Both accessors only read fields. For a struct left at its defaults (new
	/// ElectricWind_MsgData()), GetCmd gives 0 and GetReceiver gives null, so receivers must handle
	/// a null addressee.
	/// </summary>
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

/// <summary>
/// Differs from the record above in one field: it carries a third vector, moveDir, in place of the
/// float timeMax.
/// </summary>
[System.Serializable]
public struct ElectricWindMove_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	public cVector3 moveDir;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
#region Blackpatch
// 궁신 강신술 - 흑권형 강신 ===============================================
[System.Serializable]
public struct MultiShot_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

/// <summary>
/// Follows the same shape as ElectricWind_MsgData, with dir, pos and a float timeMax. The record
/// that follows swaps timeMax for a turnDir vector.
/// </summary>
[System.Serializable]
public struct ArrowShower_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;

	public cVector3 dir;
	public cVector3 pos;
	// Skill Data
	public float timeMax;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

/// <summary>
/// Adds turnDir to the shared dir and pos. It has no time field, so any timing has to come from an
/// earlier message or from the receiver's own state.
/// </summary>
[System.Serializable]
public struct ArrowShowerTurn_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	public cVector3 turnDir;
		
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

/// <summary>
/// Carries range where the other skill records carry timeMax. Its value is whatever the sender
/// sets, with no bounds enforced here.
/// </summary>
[System.Serializable]
public struct ExitShot_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;

	public cVector3 dir;
	public cVector3 pos;
	// Skill Data
	public float range;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

#endregion

#region Chibipatch1
// 궁신 강신술 - 치비권형 강신 ===============================================
[System.Serializable]
public struct LeopardTech_MsgData : BaseMsgData
{
	/// <summary>
	/// This record and those up to Curse_MsgData hold only the common header plus dir and pos, or
	/// add a single float. The cmd value is what tells apart records that share the same layout.
	/// </summary>
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
	public struct PhoenixBomb_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
#endregion
#region Blizzardpatch
// 궁신 강신술 - 빙설권형 강신 ===============================================
[System.Serializable]
	public struct FlameShot_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;

	public cVector3 dir;
	public cVector3 pos;

	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
	public struct HailShower_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	// Skill Data
	public float timeMax;

	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
	public struct HailShowerTurn_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;

	public cVector3 dir;
	public cVector3 pos;
	public cVector3 turnDir;

	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
#endregion

#region Samuraipatch
// 궁신 강신술 - 무사권형 강신 ===============================================
[System.Serializable]
	public struct MedusaBomb_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
#endregion
#region Priestpatch
// 궁신 강신술 - 신관권형 강신 ===============================================
[System.Serializable]
	public struct EnergyBall_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;

	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
	public struct PoisonBall_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;

	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
#endregion

#region Zealpatch
// 궁신 강신술 - 열혈권형 강신 ===============================================
[System.Serializable]
	public struct Meteo_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
	public struct ThunderStorm_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	// Skill Data
	public float range;

	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

#endregion
#region Monkpatch
// 궁신 강신술 - 무승권형 강신 ===============================================
[System.Serializable]
	public struct Blizzard_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	// Skill Data
	public float distance;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
#endregion
#region Spiderpatch
// 궁신 강신술 - 거미권형 강신 ===============================================
[System.Serializable]
	public struct Heal_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
#endregion
#region Witchpatch
// 궁신 강신술 - 마녀권형 강신 ===============================================
[System.Serializable]
	public struct BlessCircle_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;

	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
	public struct Curse_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
#endregion
// 공격스킬 메세징 //
[System.Serializable]
public struct NearAttack_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos, Dir
	public cVector3 pos;
	/// <summary>
	/// Only two points are stored and there is no dir field, despite the heading comment. Any
	/// direction has to be derived by the receiver from pos and targetPos.
	/// </summary>
	public cVector3 targetPos;
	
	// SrcSkill
	public int skillIdx;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct ShootAttack_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos, Dir
	public cVector3 pos;
	/// <summary>
	/// Same layout as NearAttack_MsgData: two points plus skillIdx, an int that names the source
	/// skill and is not range-checked here.
	/// </summary>
	public cVector3 targetPos;
	
	// SrcSkill
	public int skillIdx;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct RushAttack_MsgData : BaseMsgData	// target으로 돌진공격
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos, Dir
	public cVector3 pos;
	/// <summary>
	/// Unlike the other attack records, this one carries a direction, a target point and a duration
	/// together.
	/// </summary>
	public cVector3 dir;
	public cVector3 targetPos;
	
	// Skill Data
	public float timeMax;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct WhirlWindAttack_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos, Dir
	public cVector3 dir;
	public cVector3 pos;
	
	// Skill Data
	public float timeMax;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct RepeatAttack_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos, Dir
	public cVector3 dir;
	public cVector3 pos;
	public cVector3 targetPos;
	
	// Skill Data
	public float timeMax;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct RotRepeatAttack_MsgData : BaseMsgData		// 회전에 대한 보간이 들어간다
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos, Dir
	public cVector3 dir;
	public cVector3 pos;
	/// <summary>
	/// srcAngle and destAngle replace a target point. The struct does not fix their units or order
	/// them, so a destAngle smaller than srcAngle is stored as given.
	/// </summary>
	public float srcAngle;
	public float destAngle;
	
	// Skill Data
	public float timeMax;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct DropBulletAttack_MsgData : BaseMsgData	// 타겟포인트위에 run skill 친다
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos, Dir
	public cVector3 pos;
	/// <summary>
	/// Same three data fields as NearAttack_MsgData and ShootAttack_MsgData; only cmd and the
	/// concrete type distinguish the three records.
	/// </summary>
	public cVector3 targetPos;
	
	// SrcSkill
	public int skillIdx;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
// 몬스터 소환 메세징 //
[System.Serializable]
public struct MonSpawnStart_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct MonSpawnEnd_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

/// <summary>
/// A single record describes a whole group: a base point and direction, a radius, and one id,
/// level, grade and count shared by every monster in it.
/// </summary>
[System.Serializable]
public struct CreateMonsters_MsgData : BaseMsgData	// 몬스터 생성 명령
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos
	public cVector3 basePos;
	public cVector3 baseDir;
	
	/// <summary>
	/// A float radius around basePos. Zero or negative values are not rejected here.
	/// </summary>
	public float radius;
	
	/// <summary>
	/// These four ints are stored as sent. For example, monCount = 0 still yields a valid record,
	/// and how a count is acted on depends on the receiver.
	/// </summary>
	public int monId;
	public int monLv;
	public int monGrade;
	public int monCount;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}


// 점프대 //
[System.Serializable]
public struct JumpOut_MsgData : BaseMsgData
{
	/// <summary>
	/// This record and JumpIn_MsgData share an identical layout of a start point and a target
	/// point, so only the type and cmd separate them.
	/// </summary>
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 pos;
	public cVector3 targetPos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct JumpIn_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;

	public cVector3 pos;
	public cVector3 targetPos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

// 강신술 //
[System.Serializable]
public struct SpellSkill_MsgData : BaseMsgData
{
	/// <summary>
	/// Unlike the other records, this one carries no position or direction, only an effect id
	/// (hitEffId).
	/// </summary>
	public int cmd;
	public string sender;
	public string receiver;
	
	// Skill Data
	public int hitEffId;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct ChangeAttributeType_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	/// <summary>
	/// Both the previous and the next attribute values travel in one record. The struct does not
	/// require them to differ.
	/// </summary>
	public int prevAttT;
	public int nextAttT;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
public struct ChangeWeakpoint_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;

	/// <summary>
	/// weakpoint is an int id, and the two floats travel alongside it unnamed. Their meaning is
	/// fixed by whoever fills and reads the record, not here.
	/// </summary>
	public int weakpoint;
	public float refValue1;
	public float refValue2;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

[System.Serializable]
	public struct PowerUpAdvent_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	public cVector3 dir;
	public cVector3 pos;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}
/// <summary>
/// Same dir and pos as the other spawn records, plus a spawn duration held in spawnTimeMax.
/// </summary>
[System.Serializable]
public struct FloorTypeMonSpawn_MsgData : BaseMsgData
{
	public int cmd;
	public string sender;
	public string receiver;
	
	// Pos
	public cVector3 dir;
	public cVector3 pos;
	
	public float spawnTimeMax;
	
	public int GetCmd() { return cmd; }
	public string GetReceiver() { return receiver; }
}

///////////////////////////////////////////////////////////
//	강신, 쿨팩. 멀티몹 동기화						 	//
///////////////////////////////////////////////////////////

public static class PartsDefine
{
	/// <summary>
	/// This is a public static field, not a const or readonly, so any code can reassign it at
	/// runtime and every later reader sees the new value. The trailing slash lets plain
	/// concatenation form a path: appending Foo gives Heros/_Parts/Foo.
	/// </summary>
	public static string m_PartsSrcPathPrefix = "Heros/_Parts/";
}

/*
 * Turns broadcast packets from a relay connection into in-game messages and hands each one to
 * ObjMsgRouter.OnReceiveRelayData. Every public handler takes the raw packet as an object that
 * must be a Stream. It decodes exactly one packet type and returns 1. The typed handlers use
 * serializer2 to read a RelayPacket type, copy its fields one by one into a local message value of
 * the matching *_MsgData type, and route that value by the packet's cmd. RelayDataBcHandler
 * instead unpacks a Base64 body into the shared ms_ stream and routes the stream itself. Apart
 * from ms_ and the two serializer instances, no state is kept between calls, so the handlers can
 * run in any order.
 */
using UnityEngine;

public class TcpRelayNetworkHandler
{
	/// <summary>
	/// Scratch stream that RelayDataBcHandler reuses for every relayed payload instead of
	/// allocating one per packet. Its contents stay valid only until the next RelayDataBcHandler
	/// call on this instance. Whatever OnReceiveRelayData does with it must therefore finish
	/// reading before another relay packet is handled, and two such calls on one instance must not
	/// overlap.
	/// </summary>
	System.IO.MemoryStream ms_ = new System.IO.MemoryStream ();
	/// <summary>
	/// Decoder used only by HeartBeatHandler, whose answer type comes from the Packet namespace
	/// rather than RelayPacket.
	/// </summary>
	PBSerializer serializer = new PBSerializer ();
	/// <summary>
	/// Decoder for every RelayPacket broadcast type. Each call names the exact type it expects, so
	/// the stream passed to a handler must hold that packet and nothing else.
	/// </summary>
	PBSerializer2 serializer2 = new PBSerializer2 ();

	/// <summary>
	/// All state comes from the field initializers, which run before this empty body, so each new
	/// instance starts with an empty ms_ and its own pair of serializers.
	/// </summary>
	public TcpRelayNetworkHandler ()
	{
	}

	/// <summary>
	/// Consumes one heartbeat answer from the stream with serializer and reports 1. Nothing from
	/// the answer is forwarded to ObjMsgRouter, unlike every other handler here.
	/// </summary>
	public int HeartBeatHandler(object data){
		// The cast to Stream throws InvalidCastException when data is anything else; the same cast
		// opens every handler in this class.
		Packet.HeartBeatAns ans = serializer.Deserialize ((System.IO.Stream)data, null, typeof(Packet.HeartBeatAns)) as Packet.HeartBeatAns;
		return 1;
	}

	/// <summary>
	/// Handles the one broadcast whose body is an opaque Base64 string rather than typed fields. It
	/// decodes the text to bytes, loads them into ms_, and routes the stream by cmd. Parsing those
	/// bytes is left to whatever ObjMsgRouter passes the stream on to.
	/// </summary>
	public int RelayDataBcHandler(object data){
		RelayPacket.RelayDataBc relayData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RelayDataBc)) as RelayPacket.RelayDataBc;
		
		// Convert.FromBase64String throws ArgumentNullException on null and FormatException on
		// malformed text; either one leaves ms_ still holding the previous payload. Size example:
		// a 16-character string without padding decodes to 12 bytes, and one ending in a single
		// "=" decodes to 11.
		byte[] buf = System.Convert.FromBase64String(relayData.data);
		// Rewinding and truncating to zero together discard the last payload. Without SetLength, a
		// 40-byte payload written after a 100-byte one would leave Length at 100, and the reader
		// would see 60 stale bytes after the new data.
		ms_.Seek(0, System.IO.SeekOrigin.Begin) ;
		ms_.SetLength(0);
		ms_.Write(buf, 0, buf.Length) ;
		// Write leaves the position at buf.Length, so it is moved back to 0 for the reader to
		// start at the first payload byte. An empty payload is still routed, as a stream of length
		// 0.
		ms_.Position = 0 ;
		
		// cmd is cast to int here, while the typed handlers pass msgData.cmd as it stands. The
		// same ms_ object is handed over on every call, refilled each time.
		ObjMsgRouter.OnReceiveRelayData((int)relayData.cmd, ms_) ;
		
		return 1;
	}

	/// <summary>
	/// Decodes an idle broadcast and forwards it as an Idle_MsgData carrying sender, receiver,
	/// facing dir and position.
	/// </summary>
	public int Idle_MsgDataBcHandler(object data){
		// If serializer2 returns an object of another type, the as cast yields null and the first
		// msgData field read throws NullReferenceException. Every typed handler follows this same
		// decode-then-read pattern.
		RelayPacket.IdleMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.IdleMsgDataBc)) as RelayPacket.IdleMsgDataBc;
		
		// Built with new, so any Idle_MsgData field that is not copied below keeps its default
		// value rather than an undefined one.
		Idle_MsgData parseData = new Idle_MsgData ();
		// cmd is stored in the message as well as used as the routing key at the end, so the
		// receiver of parseData can still read which command it got.
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		// Vectors are copied one component at a time (x, then y, then z) into the message's own
		// dir and pos, and each value keeps exactly what was decoded.
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		// The routing key is the packet's own cmd value, not anything fixed by the handler that
		// decoded it, and the handler reports 1 whatever the router does with the message.
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Same shape as the idle handler (identity, dir and pos), but read as MoveMsgDataBc and
	/// forwarded as a Move_MsgData, so the packet type decides which struct reaches the router.
	/// </summary>
	public int Move_MsgDataBcHandler(object data){
		RelayPacket.MoveMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.MoveMsgDataBc)) as RelayPacket.MoveMsgDataBc;
		
		Move_MsgData parseData = new Move_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Carries no dir: it copies pos and targetPos, each component by component, and leaves every
	/// other Move-to field at the default that new gives it.
	/// </summary>
	public int MoveTo_MsgDataBcHandler(object data){
		RelayPacket.MoveToMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.MoveToMsgDataBc)) as RelayPacket.MoveToMsgDataBc;
		
		MoveTo_MsgData parseData = new MoveTo_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// The widest of the movement handlers: it copies dir, pos and targetPos, then bLeftTurn and
	/// turnTime unchanged. None of these values is checked or converted on the way through.
	/// </summary>
	public int Turn_MsgDataBcHandler(object data){
		RelayPacket.TurnMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.TurnMsgDataBc)) as RelayPacket.TurnMsgDataBc;
		
		Turn_MsgData parseData = new Turn_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		// bLeftTurn and turnTime are copied as plain values after the three vectors; the order of
		// these assignments has no effect because each one writes a separate field.
		parseData.bLeftTurn = msgData.bLeftTurn;
		parseData.turnTime = msgData.turnTime;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Forwards a hit result made of three vectors (pos, forceOrigin, force) and thirteen scalar
	/// fields. The scalars are copied verbatim, so damage and hp values arrive exactly as decoded,
	/// with no range check applied here.
	/// </summary>
	public int Attacked_MsgDataBcHandler(object data){
		RelayPacket.AttackedMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.AttackedMsgDataBc)) as RelayPacket.AttackedMsgDataBc;
		
		Attacked_MsgData parseData = new Attacked_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		// forceOrigin and force are separate vectors, and each is copied into its own field, so
		// mixing them up here would swap the two silently, since both have x, y and z.
		parseData.forceOrigin.x = msgData.forceOrigin.x;
		parseData.forceOrigin.y = msgData.forceOrigin.y;
		parseData.forceOrigin.z = msgData.forceOrigin.z;
		parseData.force.x = msgData.force.x;
		parseData.force.y = msgData.force.y;
		parseData.force.z = msgData.force.z;
		// Each field from dmg through isBlockAttackedEff is a one-to-one copy under the same name,
		// so a new packet field only reaches the receiver once a matching line is added here.
		parseData.dmg = msgData.dmg;
		parseData.admg = msgData.admg;
		parseData.attackedEffType = msgData.attackedEffType;
		parseData.resultHp = msgData.resultHp;
		parseData.attType = msgData.attType;
		parseData.forceDebuffTime = msgData.forceDebuffTime;
		parseData.isDOG = msgData.isDOG;
		parseData.isCR = msgData.isCR;
		parseData.HPA = msgData.HPA;
		parseData.attackedEffTime = msgData.attackedEffTime;
		parseData.attackerType = msgData.attackerType;
		parseData.admgDebuff = msgData.admgDebuff;
		parseData.isBlockAttackedEff = msgData.isBlockAttackedEff;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies the same pos, forceOrigin and force vectors as the attacked handler, plus its
	/// attackedEffType, attackedEffTime and attackerType fields, but no damage or hp values.
	/// </summary>
	public int AttackedEff_MsgDataBcHandler(object data){
		RelayPacket.AttackedEffMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.AttackedEffMsgDataBc)) as RelayPacket.AttackedEffMsgDataBc;
		
		AttackedEff_MsgData parseData = new AttackedEff_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.forceOrigin.x = msgData.forceOrigin.x;
		parseData.forceOrigin.y = msgData.forceOrigin.y;
		parseData.forceOrigin.z = msgData.forceOrigin.z;
		parseData.force.x = msgData.force.x;
		parseData.force.y = msgData.force.y;
		parseData.force.z = msgData.force.z;
		parseData.attackedEffType = msgData.attackedEffType;
		parseData.attackedEffTime = msgData.attackedEffTime;
		parseData.attackerType = msgData.attackerType;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Forwards identity, dir and pos only; because the struct starts from new, any other field in
	/// Die_MsgData arrives at its default.
	/// </summary>
	public int Die_MsgDataBcHandler(object data){
		RelayPacket.DieMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.DieMsgDataBc)) as RelayPacket.DieMsgDataBc;
		
		Die_MsgData parseData = new Die_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies a spawn with a single direction: dir and pos plus twelve scalar parameters, from
	/// bulletId through attackerEffParam1.
	/// </summary>
	public int CreateBullet_MsgDataBcHandler(object data){
		RelayPacket.CreateBulletMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.CreateBulletMsgDataBc)) as RelayPacket.CreateBulletMsgDataBc;
		
		CreateBullet_MsgData parseData = new CreateBullet_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.bulletId = msgData.bulletId;
		parseData.damageRate = msgData.damageRate;
		parseData.forceDmgAttType = msgData.forceDmgAttType;
		// The packet's forceDmgAddRate is stored in forceAttTDmgUPRate. The two names differ, so
		// searching for one will not find the other.
		parseData.forceAttTDmgUPRate = msgData.forceDmgAddRate;
		parseData.forceDebuffTime = msgData.forceDebuffTime;
		// dropDelay and scale are copied only by this single-bullet handler; the two
		// multi-direction bullet handlers below never set them.
		parseData.dropDelay = msgData.dropDelay;
		parseData.scale = msgData.scale;
		parseData.attackerType = msgData.attackerType;
		parseData.attackedEffTime = msgData.attackedEffTime;
		parseData.attackedEffType = msgData.attackedEffType;
		parseData.attackerEffType = msgData.attackerEffType;
		parseData.attackerEffParam1 = msgData.attackerEffParam1;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Like the single-bullet handler, but with a list of directions that all share one pos. The
	/// list is copied into a new cVector3 array of the same length.
	/// </summary>
	public int CreateBullets_MsgDataBcHandler(object data){
		RelayPacket.CreateBulletsMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.CreateBulletsMsgDataBc)) as RelayPacket.CreateBulletsMsgDataBc;
		
		CreateBullets_MsgData parseData = new CreateBullets_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		// The count of msgData.dirs sets the array size: 5 incoming directions give dirs[0]
		// through dirs[4], and an empty list yields a zero-length array, not null. A null dirs
		// list would throw when Count is read.
		var dirs_len = msgData.dirs.Count;
		parseData.dirs = new cVector3[dirs_len];
		for(int i=0; i<dirs_len; ++i){
			// Components are written straight into the array element with the same index, so the
			// order of directions in the message matches the packet.
			parseData.dirs[i].x = msgData.dirs[i].x;
			parseData.dirs[i].y = msgData.dirs[i].y;
			parseData.dirs[i].z = msgData.dirs[i].z;
		}
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.bulletId = msgData.bulletId;
		parseData.damageRate = msgData.damageRate;
		parseData.forceDebuffTime = msgData.forceDebuffTime;
		// The same rename as in the single-bullet handler applies here: forceDmgAddRate is stored
		// as forceAttTDmgUPRate.
		parseData.forceAttTDmgUPRate = msgData.forceDmgAddRate;
		parseData.forceDmgAttType = msgData.forceDmgAttType;
		parseData.attackerType = msgData.attackerType;
		parseData.attackedEffTime = msgData.attackedEffTime;
		parseData.attackedEffType = msgData.attackedEffType;
		parseData.attackerEffType = msgData.attackerEffType;
		parseData.attackerEffParam1 = msgData.attackerEffParam1;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies two arrays, dirs and positions, each sized from its own incoming list, together with
	/// the shared bullet parameters.
	/// </summary>
	public int CreateMultiBullet_MsgDataBcHandler(object data){
		RelayPacket.CreateMultiBulletMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.CreateMultiBulletMsgDataBc)) as RelayPacket.CreateMultiBulletMsgDataBc;
		
		CreateMultiBullet_MsgData parseData = new CreateMultiBullet_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		var dirs_len = msgData.dirs.Count;
		parseData.dirs = new cVector3[dirs_len];
		for(int i=0; i<dirs_len; ++i){
			parseData.dirs[i].x = msgData.dirs[i].x;
			parseData.dirs[i].y = msgData.dirs[i].y;
			parseData.dirs[i].z = msgData.dirs[i].z;
		}
		// dirs_len is reused for the positions count, and the two lengths are never compared.
		// Three directions with two positions produce arrays of 3 and 2, and the receiver has to
		// handle any mismatch.
		dirs_len = msgData.positions.Count;
		parseData.positions = new cVector3[dirs_len];
		for(int i=0; i<dirs_len; ++i){
			parseData.positions[i].x = msgData.positions[i].x;
			parseData.positions[i].y = msgData.positions[i].y;
			parseData.positions[i].z = msgData.positions[i].z;
		}
		parseData.bulletId = msgData.bulletId;
		parseData.damageRate = msgData.damageRate;
		parseData.forceDebuffTime = msgData.forceDebuffTime;
		parseData.forceAttTDmgUPRate = msgData.forceDmgAddRate;
		parseData.forceDmgAttType = msgData.forceDmgAttType;
		parseData.attackerType = msgData.attackerType;
		parseData.attackedEffTime = msgData.attackedEffTime;
		parseData.attackedEffType = msgData.attackedEffType;
		parseData.attackerEffType = msgData.attackerEffType;
		parseData.attackerEffParam1 = msgData.attackerEffParam1;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Buff_MsgData is declared without new and then passed by value. C# only allows that for a
	/// struct whose every field has been definitely assigned, so a field added to that struct needs
	/// a matching copy line here or the call stops compiling.
	/// </summary>
	public int Buff_MsgDataBcHandler(object data){
		RelayPacket.BuffMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.BuffMsgDataBc)) as RelayPacket.BuffMsgDataBc;
		
		Buff_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		// The buff id, time, the two values and the four refDebuff fields are copied exactly as
		// decoded, with no lookup or clamping.
		parseData.buffId = msgData.buffId;
		parseData.time = msgData.time;
		parseData.value = msgData.value;
		parseData.value2 = msgData.value2;
		parseData.refDebuffId = msgData.refDebuffId;
		parseData.refDebuffTime = msgData.refDebuffTime;
		parseData.refDebuffValue = msgData.refDebuffValue;
		parseData.refDebuffValue2 = msgData.refDebuffValue2;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// The same all-fields rule as the buff handler applies. Besides the debuff id, time and two
	/// values, this one carries isBlock.
	/// </summary>
	public int Debuff_MsgDataBcHandler(object data){
		RelayPacket.DebuffMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.DebuffMsgDataBc)) as RelayPacket.DebuffMsgDataBc;
		
		Debuff_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.debuffId = msgData.debuffId;
		parseData.time = msgData.time;
		parseData.value = msgData.value;
		parseData.value2 = msgData.value2;
		parseData.isBlock = msgData.isBlock;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// A struct declared without new, filled with identity plus the single buffId to drop; all of
	/// its fields must be assigned before the call compiles.
	/// </summary>
	public int RemoveBuff_MsgDataBcHandler(object data){
		RelayPacket.RemoveBuffMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RemoveBuffMsgDataBc)) as RelayPacket.RemoveBuffMsgDataBc;
		
		RemoveBuff_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.buffId = msgData.buffId;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Mirrors the single-buff removal handler, but copies debuffId into a RemoveDebuff_MsgData
	/// struct, again declared without new.
	/// </summary>
	public int RemoveDebuff_MsgDataBcHandler(object data){
		RelayPacket.RemoveDebuffMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RemoveDebuffMsgDataBc)) as RelayPacket.RemoveDebuffMsgDataBc;
		
		RemoveDebuff_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.debuffId = msgData.debuffId;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Only cmd, sender and receiver are copied. That is all the struct holds, so it counts as
	/// fully assigned and can be passed without new.
	/// </summary>
	public int RemoveAllBuff_MsgDataBcHandler(object data){
		RelayPacket.RemoveAllBuffMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RemoveAllBuffMsgDataBc)) as RelayPacket.RemoveAllBuffMsgDataBc;
		
		RemoveAllBuff_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Like the remove-all-buff handler, only identity is copied; the two differ just in packet
	/// type and struct type, and so in which cmd they carry.
	/// </summary>
	public int RemoveAllDebuff_MsgDataBcHandler(object data){
		RelayPacket.RemoveAllDebuffMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RemoveAllDebuffMsgDataBc)) as RelayPacket.RemoveAllDebuffMsgDataBc;
		
		RemoveAllDebuff_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies the id list element by element into a fresh List&lt;int&gt;, so the forwarded struct
	/// does not share the packet's collection. Order and duplicates are kept: ids [4, 7, 4] arrive
	/// as [4, 7, 4].
	/// </summary>
	public int RemoveBuffList_MsgDataBcHandler(object data){
		RelayPacket.RemoveBuffListMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RemoveBuffListMsgDataBc)) as RelayPacket.RemoveBuffListMsgDataBc;
		
		RemoveBuffList_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		// A new list is created on every call, so an empty incoming list yields an empty, non-null
		// list. A null incoming list would throw when Count is read in the loop.
		parseData.buffIds = new System.Collections.Generic.List<int>();
		parseData.buffIds.Clear ();
		for (int i = 0; i < msgData.buffIds.Count; ++i) {
			parseData.buffIds.Add(msgData.buffIds[i]);
		}
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Applies the same element-by-element copy as the buff-list handler to debuffIds, producing a
	/// separate List&lt;int&gt; the receiver can keep.
	/// </summary>
	public int RemoveDebuffList_MsgDataBcHandler(object data){
		RelayPacket.RemoveDebuffListMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RemoveDebuffListMsgDataBc)) as RelayPacket.RemoveDebuffListMsgDataBc;
		
		RemoveDebuffList_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.debuffIds = new System.Collections.Generic.List<int>();
		parseData.debuffIds.Clear ();
		for (int i = 0; i < msgData.debuffIds.Count; ++i) {
			parseData.debuffIds.Add(msgData.debuffIds[i]);
		}
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Forwards a stuffBuffId together with dir and pos. Unlike the other buff structs it starts
	/// from new, so the all-fields rule does not constrain it.
	/// </summary>
	public int StuffBuff_MsgDataBcHandler(object data){
		RelayPacket.StuffBuffMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.StuffBuffMsgDataBc)) as RelayPacket.StuffBuffMsgDataBc;
		
		StuffBuff_MsgData parseData = new StuffBuff_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.stuffBuffId = msgData.stuffBuffId;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// A struct without new: prevAttT and nextAttT are copied as given, with no check that they
	/// differ or fall in any range.
	/// </summary>
	public int ChangeAttributeType_MsgDataBcHandler(object data){
		RelayPacket.ChangeAttributeTypeMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ChangeAttributeTypeMsgDataBc)) as RelayPacket.ChangeAttributeTypeMsgDataBc;
		
		ChangeAttributeType_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.prevAttT = msgData.prevAttT;
		parseData.nextAttT = msgData.nextAttT;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// A struct without new, holding weakpoint and two refValue fields, each copied unchanged. All
	/// of them must be assigned before parseData can be passed.
	/// </summary>
	public int ChangeWeakpoint_MsgDataBcHandler(object data){
		RelayPacket.ChangeWeakpointMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ChangeWeakpointMsgDataBc)) as RelayPacket.ChangeWeakpointMsgDataBc;
		
		ChangeWeakpoint_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.weakpoint = msgData.weakpoint;
		parseData.refValue1 = msgData.refValue1;
		parseData.refValue2 = msgData.refValue2;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds the level value to the usual dir and pos. level is passed through unchanged, so a value
	/// at or below the current one is forwarded just the same.
	/// </summary>
	public int LevelUp_MsgDataBcHandler(object data){
		RelayPacket.LevelUpMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.LevelUpMsgDataBc)) as RelayPacket.LevelUpMsgDataBc;
		
		LevelUp_MsgData parseData = new LevelUp_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.level = msgData.level;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Only identity, dir and pos are copied; every other Rush_MsgData field keeps the default that
	/// new gives it.
	/// </summary>
	public int Rush_MsgDataBcHandler(object data){
		RelayPacket.RushMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RushMsgDataBc)) as RelayPacket.RushMsgDataBc;
		
		Rush_MsgData parseData = new Rush_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// The same identity-dir-pos copy, routed by the cmd found in the RebirthMsgDataBc packet.
	/// </summary>
	public int Rebirth_MsgDataBcHandler(object data){
		RelayPacket.RebirthMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RebirthMsgDataBc)) as RelayPacket.RebirthMsgDataBc;
		
		Rebirth_MsgData parseData = new Rebirth_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds attackIdx to dir and pos. The index is copied without bounds checking, so whatever
	/// range the receiver expects is not enforced here.
	/// </summary>
	public int Attack_MsgDataBcHandler(object data){
		RelayPacket.AttackMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.AttackMsgDataBc)) as RelayPacket.AttackMsgDataBc;
		
		Attack_MsgData parseData = new Attack_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.attackIdx = msgData.attackIdx;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies three vectors (dir, pos and targetPos), each one component at a time, into a
	/// DashAttack_MsgData built with new.
	/// </summary>
	public int DashAttack_MsgDataBcHandler(object data){
		RelayPacket.DashAttackMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.DashAttackMsgDataBc)) as RelayPacket.DashAttackMsgDataBc;
		
		DashAttack_MsgData parseData = new DashAttack_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Identity, dir and pos only; the struct comes from new, so any extra PowerSlash_MsgData field
	/// is left at its default.
	/// </summary>
	public int PowerSlash_MsgDataBcHandler(object data){
		RelayPacket.PowerSlashMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.PowerSlashMsgDataBc)) as RelayPacket.PowerSlashMsgDataBc;
		
		PowerSlash_MsgData parseData = new PowerSlash_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// The same three-part copy (identity, dir, pos) for the ShockWaveMsgDataBc packet.
	/// </summary>
	public int ShockWave_MsgDataBcHandler(object data){
		RelayPacket.ShockWaveMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ShockWaveMsgDataBc)) as RelayPacket.ShockWaveMsgDataBc;
		
		ShockWave_MsgData parseData = new ShockWave_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds range to dir and pos; the value is copied unchanged, so a zero or negative range is
	/// passed on as it is.
	/// </summary>
	public int FatalCircle_MsgDataBcHandler(object data){
		RelayPacket.FatalCircleMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.FatalCircleMsgDataBc)) as RelayPacket.FatalCircleMsgDataBc;
		
		FatalCircle_MsgData parseData = new FatalCircle_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.range = msgData.range;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds timeMax to dir and pos, copied as decoded; the moving variant below sends moveDir
	/// instead of a duration.
	/// </summary>
	public int WhirlWind_MsgDataBcHandler(object data){
		RelayPacket.WhirlWindMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.WhirlWindMsgDataBc)) as RelayPacket.WhirlWindMsgDataBc;
		
		WhirlWind_MsgData parseData = new WhirlWind_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.timeMax = msgData.timeMax;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Carries moveDir as a third vector, separate from the facing dir, so both directions reach
	/// the receiver independently.
	/// </summary>
	public int WhirlWindMove_MsgDataBcHandler(object data){
		RelayPacket.WhirlWindMoveMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.WhirlWindMoveMsgDataBc)) as RelayPacket.WhirlWindMoveMsgDataBc;
		
		WhirlWindMove_MsgData parseData = new WhirlWindMove_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.moveDir.x = msgData.moveDir.x;
		parseData.moveDir.y = msgData.moveDir.y;
		parseData.moveDir.z = msgData.moveDir.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds hitCount to dir and pos; the count is copied as is, including zero.
	/// </summary>
	public int ShadowDance_MsgDataBcHandler(object data){
		RelayPacket.ShadowDanceMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ShadowDanceMsgDataBc)) as RelayPacket.ShadowDanceMsgDataBc;
		
		ShadowDance_MsgData parseData = new ShadowDance_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.hitCount = msgData.hitCount;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Only identity, dir and pos are carried; everything else in CryOfWarrior_MsgData stays at its
	/// default from new.
	/// </summary>
	public int CryOfWarrior_MsgDataBcHandler(object data){
		RelayPacket.CryOfWarriorMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.CryOfWarriorMsgDataBc)) as RelayPacket.CryOfWarriorMsgDataBc;
		
		CryOfWarrior_MsgData parseData = new CryOfWarrior_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// The same identity-dir-pos copy, decoded as FreezeSlashMsgDataBc and forwarded as a
	/// FreezeSlash_MsgData.
	/// </summary>
	public int FreezeSlash_MsgDataBcHandler(object data){
		RelayPacket.FreezeSlashMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.FreezeSlashMsgDataBc)) as RelayPacket.FreezeSlashMsgDataBc;
		
		FreezeSlash_MsgData parseData = new FreezeSlash_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Has the same shape as the whirlwind handler: dir, pos and timeMax copied unchanged.
	/// </summary>
	public int ElectricWind_MsgDataBcHandler(object data){
		RelayPacket.ElectricWindMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ElectricWindMsgDataBc)) as RelayPacket.ElectricWindMsgDataBc;
		
		ElectricWind_MsgData parseData = new ElectricWind_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.timeMax = msgData.timeMax;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Like the whirlwind-move handler, it copies moveDir beside dir and pos as a separate vector.
	/// </summary>
	public int ElectricWindMove_MsgDataBcHandler(object data){
		RelayPacket.ElectricWindMoveMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ElectricWindMoveMsgDataBc)) as RelayPacket.ElectricWindMoveMsgDataBc;
		
		ElectricWindMove_MsgData parseData = new ElectricWindMove_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.moveDir.x = msgData.moveDir.x;
		parseData.moveDir.y = msgData.moveDir.y;
		parseData.moveDir.z = msgData.moveDir.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Only identity, dir and pos are copied; no direction list is carried, unlike the
	/// multi-direction bullet handlers above.
	/// </summary>
	public int MultiShot_MsgDataBcHandler(object data){
		RelayPacket.MultiShotMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.MultiShotMsgDataBc)) as RelayPacket.MultiShotMsgDataBc;
		
		MultiShot_MsgData parseData = new MultiShot_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds timeMax to dir and pos, the same pattern as the other timed area handlers.
	/// </summary>
	public int ArrowShower_MsgDataBcHandler(object data){
		RelayPacket.ArrowShowerMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ArrowShowerMsgDataBc)) as RelayPacket.ArrowShowerMsgDataBc;
		
		ArrowShower_MsgData parseData = new ArrowShower_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.timeMax = msgData.timeMax;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies turnDir as a third vector next to dir and pos; the turn carries no duration field of
	/// its own.
	/// </summary>
	public int ArrowShowerTurn_MsgDataBcHandler(object data){
		RelayPacket.ArrowShowerTurnMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ArrowShowerTurnMsgDataBc)) as RelayPacket.ArrowShowerTurnMsgDataBc;
		
		ArrowShowerTurn_MsgData parseData = new ArrowShowerTurn_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.turnDir.x = msgData.turnDir.x;
		parseData.turnDir.y = msgData.turnDir.y;
		parseData.turnDir.z = msgData.turnDir.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds range to dir and pos, copied as decoded, just as the fatal-circle handler does.
	/// </summary>
	public int ExitShot_MsgDataBcHandler(object data){
		RelayPacket.ExitShotMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ExitShotMsgDataBc)) as RelayPacket.ExitShotMsgDataBc;
		
		ExitShot_MsgData parseData = new ExitShot_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.range = msgData.range;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Identity, dir and pos only, read from LeopardTechMsgDataBc into a LeopardTech_MsgData built
	/// with new.
	/// </summary>
	public int LeopardTech_MsgDataBcHandler(object data){
		RelayPacket.LeopardTechMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.LeopardTechMsgDataBc)) as RelayPacket.LeopardTechMsgDataBc;
		
		LeopardTech_MsgData parseData = new LeopardTech_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// The same identity-dir-pos copy for PhoenixBombMsgDataBc; any other field of the message
	/// stays at its default.
	/// </summary>
	public int PhoenixBomb_MsgDataBcHandler(object data){
		RelayPacket.PhoenixBombMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.PhoenixBombMsgDataBc)) as RelayPacket.PhoenixBombMsgDataBc;
		
		PhoenixBomb_MsgData parseData = new PhoenixBomb_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies identity, dir and pos from FlameShotMsgDataBc, routed by the packet's cmd.
	/// </summary>
	public int FlameShot_MsgDataBcHandler(object data){
		RelayPacket.FlameShotMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.FlameShotMsgDataBc)) as RelayPacket.FlameShotMsgDataBc;
		
		FlameShot_MsgData parseData = new FlameShot_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds timeMax to dir and pos, mirroring the arrow-shower handler field for field.
	/// </summary>
	public int HailShower_MsgDataBcHandler(object data){
		RelayPacket.HailShowerMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.HailShowerMsgDataBc)) as RelayPacket.HailShowerMsgDataBc;
		
		HailShower_MsgData parseData = new HailShower_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.timeMax = msgData.timeMax;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies turnDir beside dir and pos, mirroring the arrow-shower-turn handler.
	/// </summary>
	public int HailShowerTurn_MsgDataBcHandler(object data){
		RelayPacket.HailShowerTurnMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.HailShowerTurnMsgDataBc)) as RelayPacket.HailShowerTurnMsgDataBc;
		
		HailShowerTurn_MsgData parseData = new HailShowerTurn_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.turnDir.x = msgData.turnDir.x;
		parseData.turnDir.y = msgData.turnDir.y;
		parseData.turnDir.z = msgData.turnDir.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Identity, dir and pos only, carried over from MedusaBombMsgDataBc.
	/// </summary>
	public int MedusaBomb_MsgDataBcHandler(object data){
		RelayPacket.MedusaBombMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.MedusaBombMsgDataBc)) as RelayPacket.MedusaBombMsgDataBc;
		
		MedusaBomb_MsgData parseData = new MedusaBomb_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// The same three-part copy for EnergyBallMsgDataBc, with each vector copied component by
	/// component.
	/// </summary>
	public int EnergyBall_MsgDataBcHandler(object data){
		RelayPacket.EnergyBallMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.EnergyBallMsgDataBc)) as RelayPacket.EnergyBallMsgDataBc;
		
		EnergyBall_MsgData parseData = new EnergyBall_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Identity, dir and pos from PoisonBallMsgDataBc; nothing else is set on the new
	/// PoisonBall_MsgData.
	/// </summary>
	public int PoisonBall_MsgDataBcHandler(object data){
		RelayPacket.PoisonBallMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.PoisonBallMsgDataBc)) as RelayPacket.PoisonBallMsgDataBc;
		
		PoisonBall_MsgData parseData = new PoisonBall_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies identity, dir and pos from MeteoMsgDataBc, keeping the type names exactly as
	/// declared.
	/// </summary>
	public int Meteo_MsgDataBcHandler(object data){
		RelayPacket.MeteoMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.MeteoMsgDataBc)) as RelayPacket.MeteoMsgDataBc;
		
		Meteo_MsgData parseData = new Meteo_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds range to dir and pos; range is passed through unchanged, like the other range-carrying
	/// handlers.
	/// </summary>
	public int ThunderStorm_MsgDataBcHandler(object data){
		RelayPacket.ThunderStormMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ThunderStormMsgDataBc)) as RelayPacket.ThunderStormMsgDataBc;
		
		ThunderStorm_MsgData parseData = new ThunderStorm_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.range = msgData.range;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds distance, a field found only in this handler, to dir and pos, copied as decoded.
	/// </summary>
	public int Blizzard_MsgDataBcHandler(object data){
		RelayPacket.BlizzardMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.BlizzardMsgDataBc)) as RelayPacket.BlizzardMsgDataBc;
		
		Blizzard_MsgData parseData = new Blizzard_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.distance = msgData.distance;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Identity, dir and pos only; any heal amount would have to come from another message, since
	/// none is copied here.
	/// </summary>
	public int Heal_MsgDataBcHandler(object data){
		RelayPacket.HealMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.HealMsgDataBc)) as RelayPacket.HealMsgDataBc;
		
		Heal_MsgData parseData = new Heal_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// The same identity-dir-pos copy for BlessCircleMsgDataBc into a BlessCircle_MsgData built
	/// with new.
	/// </summary>
	public int BlessCircle_MsgDataBcHandler(object data){
		RelayPacket.BlessCircleMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.BlessCircleMsgDataBc)) as RelayPacket.BlessCircleMsgDataBc;
		
		BlessCircle_MsgData parseData = new BlessCircle_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies identity, dir and pos from CurseMsgDataBc; other fields stay at their defaults.
	/// </summary>
	public int Curse_MsgDataBcHandler(object data){
		RelayPacket.CurseMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.CurseMsgDataBc)) as RelayPacket.CurseMsgDataBc;
		
		Curse_MsgData parseData = new Curse_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies targetPos before pos, then skillIdx, and carries no dir. The order of assignment does
	/// not matter because each line writes a separate field.
	/// </summary>
	public int NearAttack_MsgDataBcHandler(object data){
		RelayPacket.NearAttackMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.NearAttackMsgDataBc)) as RelayPacket.NearAttackMsgDataBc;
		
		NearAttack_MsgData parseData = new NearAttack_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.skillIdx = msgData.skillIdx;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies pos, targetPos and skillIdx, the same field set as the near-attack handler but as a
	/// different struct and cmd.
	/// </summary>
	public int ShootAttack_MsgDataBcHandler(object data){
		RelayPacket.ShootAttackMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ShootAttackMsgDataBc)) as RelayPacket.ShootAttackMsgDataBc;
		
		ShootAttack_MsgData parseData = new ShootAttack_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		parseData.skillIdx = msgData.skillIdx;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies dir, pos and targetPos plus timeMax, the only handler besides the repeat attack that
	/// pairs a target with a duration.
	/// </summary>
	public int RushAttack_MsgDataBcHandler(object data){
		RelayPacket.RushAttackMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RushAttackMsgDataBc)) as RelayPacket.RushAttackMsgDataBc;
		
		RushAttack_MsgData parseData = new RushAttack_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		parseData.timeMax = msgData.timeMax;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies dir, pos and timeMax without a target, matching the skill-side whirlwind handler
	/// field for field but forwarded as a separate struct.
	/// </summary>
	public int WhirlWindAttack_MsgDataBcHandler(object data){
		RelayPacket.WhirlWindAttackMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.WhirlWindAttackMsgDataBc)) as RelayPacket.WhirlWindAttackMsgDataBc;
		
		WhirlWindAttack_MsgData parseData = new WhirlWindAttack_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.timeMax = msgData.timeMax;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Carries the same fields as the rush attack (dir, pos, targetPos and timeMax), decoded from
	/// RepeatAttackMsgDataBc.
	/// </summary>
	public int RepeatAttack_MsgDataBcHandler(object data){
		RelayPacket.RepeatAttackMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RepeatAttackMsgDataBc)) as RelayPacket.RepeatAttackMsgDataBc;
		
		RepeatAttack_MsgData parseData = new RepeatAttack_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		parseData.timeMax = msgData.timeMax;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies srcAngle and destAngle as plain numbers next to dir, pos and timeMax; no
	/// normalisation or ordering is imposed on the two angles.
	/// </summary>
	public int RotRepeatAttack_MsgDataBcHandler(object data){
		RelayPacket.RotRepeatAttackMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.RotRepeatAttackMsgDataBc)) as RelayPacket.RotRepeatAttackMsgDataBc;
		
		RotRepeatAttack_MsgData parseData = new RotRepeatAttack_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.srcAngle = msgData.srcAngle;
		parseData.destAngle = msgData.destAngle;
		parseData.timeMax = msgData.timeMax;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies pos, targetPos and skillIdx, the same field set as the shoot-attack handler.
	/// </summary>
	public int DropBulletAttack_MsgDataBcHandler(object data){
		RelayPacket.DropBulletAttackMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.DropBulletAttackMsgDataBc)) as RelayPacket.DropBulletAttackMsgDataBc;
		
		DropBulletAttack_MsgData parseData = new DropBulletAttack_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		parseData.skillIdx = msgData.skillIdx;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Identity, dir and pos only; MonSpawnStart_MsgData starts from new, so nothing else is set.
	/// </summary>
	public int MonSpawnStart_MsgDataBcHandler(object data){
		RelayPacket.MonSpawnStartMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.MonSpawnStartMsgDataBc)) as RelayPacket.MonSpawnStartMsgDataBc;
		
		MonSpawnStart_MsgData parseData = new MonSpawnStart_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// The closing counterpart of the spawn-start handler, copying the same identity, dir and pos
	/// fields.
	/// </summary>
	public int MonSpawnEnd_MsgDataBcHandler(object data){
		RelayPacket.MonSpawnEndMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.MonSpawnEndMsgDataBc)) as RelayPacket.MonSpawnEndMsgDataBc;
		
		MonSpawnEnd_MsgData parseData = new MonSpawnEnd_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Describes a group of monsters in one message: basePos, baseDir, radius, monId, monLv,
	/// monGrade and monCount. The count is forwarded as is rather than expanded here, so a count of
	/// 0 passes through unchanged.
	/// </summary>
	public int CreateMonsters_MsgDataBcHandler(object data){
		RelayPacket.CreateMonstersMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.CreateMonstersMsgDataBc)) as RelayPacket.CreateMonstersMsgDataBc;
		
		CreateMonsters_MsgData parseData = new CreateMonsters_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.basePos.x = msgData.basePos.x;
		parseData.basePos.y = msgData.basePos.y;
		parseData.basePos.z = msgData.basePos.z;
		parseData.baseDir.x = msgData.baseDir.x;
		parseData.baseDir.y = msgData.baseDir.y;
		parseData.baseDir.z = msgData.baseDir.z;
		parseData.radius = msgData.radius;
		parseData.monId = msgData.monId;
		parseData.monLv = msgData.monLv;
		parseData.monGrade = msgData.monGrade;
		parseData.monCount = msgData.monCount;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies pos and targetPos with no dir, into a JumpOut_MsgData built with new.
	/// </summary>
	public int JumpOut_MsgDataBcHandler(object data){
		RelayPacket.JumpOutMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.JumpOutMsgDataBc)) as RelayPacket.JumpOutMsgDataBc;
		
		JumpOut_MsgData parseData = new JumpOut_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies the same pos and targetPos pair as the jump-out handler, but routed by the cmd of a
	/// JumpInMsgDataBc packet.
	/// </summary>
	public int JumpIn_MsgDataBcHandler(object data){
		RelayPacket.JumpInMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.JumpInMsgDataBc)) as RelayPacket.JumpInMsgDataBc;
		
		JumpIn_MsgData parseData = new JumpIn_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.targetPos.x = msgData.targetPos.x;
		parseData.targetPos.y = msgData.targetPos.y;
		parseData.targetPos.z = msgData.targetPos.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// A struct without new holding only identity and hitEffId, so all four fields must be set for
	/// the call to compile.
	/// </summary>
	public int SpellSkill_MsgDataBcHandler(object data){
		RelayPacket.SpellSkillMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.SpellSkillMsgDataBc)) as RelayPacket.SpellSkillMsgDataBc;
		
		SpellSkill_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.hitEffId = msgData.hitEffId;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies pos, dir and trigType; pos is assigned before dir here, which has no effect since the
	/// fields are independent.
	/// </summary>
	public int ItemSkill_MsgDataBcHandler(object data){
		RelayPacket.ItemSkillMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.ItemSkillMsgDataBc)) as RelayPacket.ItemSkillMsgDataBc;
		
		ItemSkill_MsgData parseData = new ItemSkill_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.trigType = msgData.trigType;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// A struct without new: strId is copied as decoded after the identity fields, completing the
	/// struct before it is passed.
	/// </summary>
	public int TrigAction_MsgDataBcHandler(object data){
		RelayPacket.TrigActionMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.TrigActionMsgDataBc)) as RelayPacket.TrigActionMsgDataBc;
		
		TrigAction_MsgData parseData;
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.strId = msgData.strId;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Copies pos and dir plus petSkillId and petSlotId, each taken unchanged from the packet.
	/// </summary>
	public int PetSkill_MsgDataBcHandler(object data){
		RelayPacket.PetSkillMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.PetSkillMsgDataBc)) as RelayPacket.PetSkillMsgDataBc;
		
		PetSkill_MsgData parseData = new PetSkill_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.petSkillId = msgData.petSkillId;
		parseData.petSlotId = msgData.petSlotId;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Only identity, pos and dir are copied into a PowerUpAdvent_MsgData built with new.
	/// </summary>
	public int PowerUpAdvent_MsgDataBcHandler(object data){
		RelayPacket.PowerUpAdventMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.PowerUpAdventMsgDataBc)) as RelayPacket.PowerUpAdventMsgDataBc;
		
		PowerUpAdvent_MsgData parseData = new PowerUpAdvent_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
	
	/// <summary>
	/// Adds spawnTimeMax to pos and dir. Like every handler here it routes by cmd and returns 1
	/// whatever the router does with the message.
	/// </summary>
	public int FloorTypeMonSpawn_MsgDataBcHandler(object data){
		RelayPacket.FloorTypeMonSpawnMsgDataBc msgData = serializer2.Deserialize((System.IO.Stream)data, null, typeof(RelayPacket.FloorTypeMonSpawnMsgDataBc)) as RelayPacket.FloorTypeMonSpawnMsgDataBc;
		
		FloorTypeMonSpawn_MsgData parseData = new FloorTypeMonSpawn_MsgData ();
		parseData.cmd = msgData.cmd;
		parseData.sender = msgData.sender;
		parseData.receiver = msgData.receiver;
		parseData.pos.x = msgData.pos.x;
		parseData.pos.y = msgData.pos.y;
		parseData.pos.z = msgData.pos.z;
		parseData.dir.x = msgData.dir.x;
		parseData.dir.y = msgData.dir.y;
		parseData.dir.z = msgData.dir.z;
		parseData.spawnTimeMax = msgData.spawnTimeMax;
		
		ObjMsgRouter.OnReceiveRelayData (msgData.cmd, parseData);
		return 1;
	}
}

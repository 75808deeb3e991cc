//============================================================
//path : client/Assets/Script/PlayScripts/SendObjMsgHelper.cs
//Desc : ObjMsg(자신의 _BaseObject)에게 Msg를 보낼 때 
//       메시지 구조
//       LocalPlay :   ComSendToObject -> _BaseObject
//       OnlineParty : TcpSend -> Server -> TcpReceive -> ComReceiveFromObj -> _BaseObject
//       OnlineTown :  TcpSend -> Server -> TcpReceive -> ComSendToObject...
//============================================================
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Packs character actions, combat results, buffs and monster behaviour into typed message objects,
/// and hands each one to the local object router and, depending on play mode, to the TCP sender.
/// Most methods fill a new *_MsgData with cmd, receiver, sender and payload, pass it to
/// ObjMsgRouter.SendObjMsg, and then pass the same object to TcpSendHelper.Instance when
/// PlayHelper.IsMultiPlay() is true. Some methods split these paths. Move, WhirlWindMove and
/// ElectricWindMove route only locally, while their SendMsgToParty_* twins only send over TCP. The
/// town methods check IsTownMode, LevelUp only sends over TCP, and FloorTypeMonSpawn only routes
/// locally. The two SendMsg_Attacked overloads run BattleCalcHelper, derive the knockback and
/// remaining HP, and call SendMsg_AttackedMsg. The monster overload then also emits buffs and
/// reflected damage and notifies the local hero's controller. The class keeps no state of its own.
/// </summary>
public static class SendObjMsgHelper 
{
	//idle 상태를 타 Obj 에게 알림
	public static void SendMsg_Idle(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// A fresh message object is built on every call. The direction and position go through Set
		// on the message's own vector fields rather than being assigned directly.
		Idle_MsgData idleData = new Idle_MsgData();
		idleData.cmd = (int)eCmd.Idle;
		idleData.receiver = receiver;
		idleData.sender = sender;
		idleData.dir.Set(dir);
		idleData.pos.Set(pos);
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Idle, idleData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			// The object handed to the router a moment earlier is the one sent here, so local
			// handling and the party see the same field values.
			TcpSendHelper.Instance.sendMsg_Idle_MsgData(idleData);	
		}
	}
	
	//Town 에서 idle 상태를 타 Obj 에게 알림
	public static void SendMsgToTown_Idle(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Builds the same Idle payload as SendMsg_Idle. Only the network branch differs: it is
		// gated on town mode instead of multiplay.
		Idle_MsgData idleData = new Idle_MsgData();
		idleData.cmd = (int)eCmd.Idle;
		idleData.receiver = receiver;
		idleData.sender = sender;
		idleData.dir.Set(dir);
		idleData.pos.Set(pos);

		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Idle, idleData );
		//for Town
		if( PlayHelper.IsTownMode() == true) {
			// The town path sends only dir and pos. receiver, sender and the prepared message
			// object are not passed on, so a town server cannot learn who the message was
			// addressed to.
			TcpSendHelper.Instance.sendMsg_Idle(dir,pos);		
		}
	}

	//move 상태를 타 Obj 에게 알림
	public static void SendMsg_Move(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Routes only locally. The party copy goes out through SendMsgToParty_Move, so party play
		// needs both calls and single play needs just this one.
		Move_MsgData moveData = new Move_MsgData();
		moveData.cmd = (int)eCmd.Move;
		moveData.receiver = receiver;
		moveData.sender = sender;
		moveData.dir.Set(dir);
		moveData.pos.Set(pos);
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Move, moveData );
	}
	/// <summary>
	/// TCP-only twin of SendMsg_Move. It never touches the local router, so calling it alone
	/// updates other clients but not this one.
	/// </summary>
	public static void SendMsgToParty_Move(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Returns before allocating anything when not in multiplay, so calling it in single play
		// costs nothing and sends nothing.
		if( PlayHelper.IsMultiPlay() == false ) {
			return;
		}

		Move_MsgData moveData = new Move_MsgData();
		moveData.cmd = (int)eCmd.Move;
		moveData.receiver = receiver;
		moveData.sender = sender;
		moveData.dir.Set(dir);
		moveData.pos.Set(pos);
		
		// The payload is identical to SendMsg_Move's, so both calls with the same arguments
		// describe one move.
		TcpSendHelper.Instance.sendMsg_Move_MsgData(moveData);
	}
	
	//desc : for Town Play
	public static void SendMsgToTown_MoveTo(Vector3 tagetPos )
	{ 
		// Town-only. Outside town mode this method does nothing at all, not even local routing.
		if( PlayHelper.IsTownMode() == false ) {
			return;
		}
		// Only the target point travels. There is no receiver, sender or current position on this
		// path.
		TcpSendHelper.Instance.sendMsg_MoveTo(tagetPos);	
	}
	
	//moveTo 상태를 타 Obj 에게 알림
	public static void SendMsg_MoveTo(string receiver, string sender, 
		Vector3 pos,Vector3 targetPos)
	{ 
		// pos is the start and targetPos the destination. Both go through Set on separate message
		// fields.
		MoveTo_MsgData moveToData = new MoveTo_MsgData();
		moveToData.cmd = (int)eCmd.MoveTo;
		moveToData.receiver = receiver;
		moveToData.sender = sender;
		moveToData.pos.Set(pos);
		moveToData.targetPos.Set(targetPos);
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.MoveTo, moveToData );
		//for OnlineParty
		if( PlayHelper.IsTownMode() == false 
			&& PlayHelper.IsMultiPlay() == true) {
			// The party copy requires multiplay and also not town mode. Town movement is sent
			// separately through SendMsgToTown_MoveTo.
			TcpSendHelper.Instance.sendMsg_MoveTo_MsgData(moveToData);
		}
	}	
	
	//turn 상태를 타 Obj 에게 알림
	public static void SendMsg_Turn(string receiver, string sender, 
		Vector3 dir, Vector3 pos, Vector3 targetPos ,bool bLeftTurn, float turnTime)
	{ 
		// Besides facing and position, a turn carries the point being turned toward, the side
		// (bLeftTurn) and the duration, so receivers can animate the same turn.
		Turn_MsgData turnData = new Turn_MsgData();
		turnData.cmd = (int)eCmd.Turn;
		turnData.receiver = receiver;
		turnData.sender = sender;
		turnData.dir.Set(dir);
		turnData.pos.Set(pos);		
		turnData.targetPos.Set(targetPos);
		turnData.bLeftTurn = bLeftTurn;
		turnData.turnTime = turnTime;

		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Turn, turnData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Turn_MsgData(turnData);	
		}
	}
	
	//attacked msg 를 생성
	public static void SendMsg_AttackedMsg(string receiver, string sender, 
		Vector3 pos, Vector3 forceOrigin, Vector3 force, float dmg, 
		float admg_Normal, float admg_Debuff, int attEffType, 
		float resultHp, int attType, float forceDebuffTime, bool isDOG, 
		bool isCR, float HPA, float attackedEffTime,int attackerType, bool isBlockAttackedEff )
	{
		// Only packs values that were already computed; no damage math happens here. Both
		// SendMsg_Attacked overloads end by calling this, and other callers can use it directly.
		// admg_Normal lands in the admg field and admg_Debuff in admgDebuff.
		Attacked_MsgData attackedData = new Attacked_MsgData();
		attackedData.cmd = (int)eCmd.Attacked;
		attackedData.receiver = receiver;
		attackedData.sender = sender;
		attackedData.pos.Set(pos);
		attackedData.forceOrigin.Set(forceOrigin);
		attackedData.force.Set(force);
		attackedData.dmg = dmg;
		attackedData.admg = admg_Normal;
		attackedData.admgDebuff = admg_Debuff;
		attackedData.attackedEffType = attEffType;
		attackedData.resultHp = resultHp;
		attackedData.attType = attType;
		attackedData.forceDebuffTime = forceDebuffTime;
		attackedData.isDOG = isDOG;
		attackedData.isCR = isCR;
		attackedData.HPA = HPA;
		attackedData.attackedEffTime = attackedEffTime;
		attackedData.attackerType = attackerType;
		attackedData.isBlockAttackedEff = isBlockAttackedEff;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg(eCmd.Attacked, attackedData);

		// The network copy carries the resulting HP (resultHp), not just the damage, so remote
		// clients receive the sender's computed HP value.
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Attacked_MsgData(attackedData);	
		}
	}
	
	//for pet attack
	public static void SendMsg_Attacked(_BaseCharacter enemy, 
		_BasePet attacker,        
		float forceScalar,
		float damageRate,
		EnumDefine.AttackedEffT attEffType, 
		EnumDefine.DmgAttT forceAttType = EnumDefine.DmgAttT.None,
		float forceAttTDmgUPRate = 0f,
		float forceDebuffTime = 0f,
		float attackedEffTime = 0f,
		EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.PetSkill,
		EnumDefine.AttackerEffType attackerEffType = EnumDefine.AttackerEffType.Min,
		float attackerEffParam1 = 0f)
	{
		// The enemy maps the requested effect type to the one it actually suffers, for example
		// through resistances. The result is kept as an int for the message and for the Weak
		// checks below.
		int attackedEffTypeValue = (int)enemy.ResearchAttEffType(attEffType);
		
		//PetSuperSkill 은 Weak 이면 원래 attEffType 을 사용
		if ( attackerType == EnumDefine.AttackerType.PetSuperSkill ) {
			if( attackedEffTypeValue == (int)EnumDefine.AttackedEffT.Weak 
							&& enemy.GetObjType() == 0 ) {
							attackedEffTypeValue = (int)attEffType;	//PetSkill은 Weak를 쓰지 않는다.
			}
		}
		//그 외에는 Weak 이면 return
		else {
			// Every other attacker type stops here on Weak. No damage is calculated, no message is
			// sent and the router is never called.
			if( attackedEffTypeValue == (int)EnumDefine.AttackedEffT.Weak ) {
					return;
			}
		}
		
		// Both positions are flattened to y = 0 so the push is horizontal. Example: attacker
		// (0,5,0) and enemy (3,0,4) give (3,0,4), which normalises to (0.6,0,0.8); with
		// forceScalar 10 the force is (6,0,8). If the two are at the same XZ point, Unity's
		// Normalize yields a zero vector and there is no push.
		Vector3 attackerPos = attacker.transform.position;
		Vector3 enemyPos = enemy.transform.position;
		attackerPos.y = 0f;
		enemyPos.y = 0f;
		Vector3 forceVec = enemyPos - attackerPos;
		forceVec.Normalize();
		forceVec *= forceScalar;

		//2014.06.03 add itemskill effect
		//itemSkill, petSkill 효과를 적용
		BattleCalcHelper.CalcDmgForPet( attacker, enemy, damageRate, forceAttType,
		                           attackerType, attackerEffType, attackerEffParam1 );
		// The pet path reads only admg_Normal from the calculation. dmg, admg_Debuff and HPA are
		// sent as 0 and isDOG/isCR as false, so pet hits reduce HP solely through admg_Normal.
		int 	admg_Normal = BattleCalcHelper.GetADMG_Normal();		//상대의 attackedEff 주기
        // The predicted HP is the value GetStatusBase returns for BaseStatT.Min, minus
        // admg_Normal, clamped at 0. Example: 100 - 30 = 70; 20 - 30 = -10 becomes 0.
        float reduceHp = enemy.GetStatusBase(EnumDefine.BaseStatT.Min);
        reduceHp -= admg_Normal;
		if (reduceHp < 0.0f) {
			reduceHp = 0.0f;
		}

		// The flattened enemy position becomes the hit position and the flattened attacker
		// position the force origin. The pet path forwards the caller's forceAttType unchanged.
		// isBlockAttackedEff is evaluated for the adjusted effect type, not the requested one.
		SendMsg_AttackedMsg(enemy.GetName(), attacker.GetName(),
		                    enemyPos, attackerPos, forceVec,
		                    0, admg_Normal, 0,
		                    attackedEffTypeValue, reduceHp, (int)forceAttType, forceDebuffTime,
		                    false, false,
		                    0, attackedEffTime,(int)attackerType, 
		                    enemy.IsBlockAttackedEff( (EnumDefine.AttackedEffT)attackedEffTypeValue) );
	}
	
	//for monster Attack
	public static void SendMsg_Attacked(_BaseCharacter enemy, 
		_BaseCharacter attacker, float forceScalar, float damageRate, 
		EnumDefine.AttackedEffT attEffType,
		EnumDefine.DmgAttT forceAttType = EnumDefine.DmgAttT.None,
		float forceAttTDmgUPRate = 0f,
		float forceDebuffTime = 0f,
		float attackedEffTime = 0f,
		EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.MonSkill,
		EnumDefine.AttackerEffType attackerEffType = EnumDefine.AttackerEffType.Min,
		float attackerEffParam1 = 0f
		)
	{
		//상대의 Weakpoint 와 attEffType 을 비교해서 resistance and weakpoint 반영 
		int attackedEffTypeValue = (int)enemy.ResearchAttEffType(attEffType);
		// A Weak result stops the whole attack. No UI change, damage, buff, reflection or hero
		// callback happens.
		if( attackedEffTypeValue == (int)EnumDefine.AttackedEffT.Weak) {
			return;
		}

		//2014.01.07
		//mob의 attacker는 my hero (heavy attack, skill2) 이면 HP_UI를 표시하도록 한다.
		//mob의 attacker가 heavy attack
		if (PlayHelper.IsMyHero(attacker.GetName())) {
			// When the local hero lands the hit and the mode is not PvP, the monster status UI
			// switches to this enemy. The enemy is cast to _BaseMonster for that call.
			if (PlayHelper.IsPvPMode() == false) {
				UIHelper.ChangeMonStatusUI((_BaseMonster)enemy);
			}
		}
		
		//2014.06.03 add itemskill effect
		//itemSkill, petSkill 효과를 적용
		damageRate = PlayHelper.GetBuffDamageRate(enemy, attacker, damageRate);
		// damageRate is adjusted first by active buffs and then by item passives, each taking the
		// previous result. Changing the order changes the final rate whenever either step is not a
		// simple multiplication.
		damageRate = PlayHelper.GetItemPassiveDamageRate( enemy, attacker, damageRate, attackerType);
		
		// Same flattening and scaling as in the pet overload, so the knockback is horizontal and
		// forceScalar long. Coincident XZ positions give a zero force.
		Vector3 attackerPos = attacker.transform.position;
		Vector3 enemyPos = enemy.transform.position;
		attackerPos.y = 0f;
		enemyPos.y = 0f;
		Vector3 forceVec = enemyPos - attackerPos;
		forceVec.Normalize();
		forceVec *= forceScalar;
		
		//CalcDmg를 여기서 바로 계산
		BattleCalcHelper.CalcDmg( attacker, enemy, damageRate, forceAttType,
		                         forceAttTDmgUPRate, attackerType );
		// These getters take no arguments and are read right after CalcDmg. Keep any other
		// BattleCalcHelper calculation out of the space between them, or they may report the wrong
		// hit.
		bool  	isDOG = BattleCalcHelper.IsDOG();
		bool  	isCR = BattleCalcHelper.IsCR();
		int 	dmg = BattleCalcHelper.GetDMG();
		bool 	isApplyDebuff = BattleCalcHelper.IsApplyDebuff();
		// The attribute type comes from the calculation's result, not the forceAttType parameter.
		// This is what the message carries, unlike the pet path, which forwards the parameter.
		EnumDefine.DmgAttT forceAttT = BattleCalcHelper.GetDmgAttT();
		int 	admg_Normal = BattleCalcHelper.GetADMG_Normal();		//상대의 attackedEff 주기
		int 	admg_Debuff = BattleCalcHelper.GetADMG_Debuff();		//상대의 attackedEff 주기
		float 	HPA = BattleCalcHelper.GetHPA();						//attacker의 HP 흡수량
		float	targetAddHp = BattleCalcHelper.GetTargetAddHp();		//target의 HP 상승량
		float 	reflectDmg = BattleCalcHelper.GetReflectDMG();			//적에게 반사되는 데미지
        // The predicted HP subtracts both direct damage and admg_Normal, but not admg_Debuff, and
        // is clamped at 0. Example: 500 - (120 + 30) = 350; 100 - (120 + 30) = -50 becomes 0. This
        // clamped value also decides below whether the hit counts as a kill.
        float reduceHp = enemy.GetStatusBase(EnumDefine.BaseStatT.Min);
        reduceHp -= (dmg + admg_Normal); //현재 체력에서 받은 데미지를 뺌 
		if (reduceHp < 0.0f) {
			reduceHp = 0.0f;
		}

		// The message is sent before the follow-up buffs and reflection, so receivers see the hit
		// first. The flattened positions are used as hit position and force origin.
		SendMsg_AttackedMsg(enemy.GetName(), attacker.GetName(),
		                    enemyPos, attackerPos, forceVec,
		                    dmg, admg_Normal, admg_Debuff,
		                    attackedEffTypeValue, reduceHp, (int)forceAttT, forceDebuffTime,
		                    isDOG, isCR, HPA,
		                    attackedEffTime, (int)attackerType, 
		                    enemy.IsBlockAttackedEff( (EnumDefine.AttackedEffT)attackedEffTypeValue) );

		//HPA(HP Absorb)가 있으면 그것을 send 함 (공격자에 대한 +HP임)
		if (HPA > 0f ) {
			// The absorbed HP goes back to the attacker as buff id 1, with the attacker as both
			// receiver and sender. time and value2 are 0 and HPA rides in value.
			int buffId = 1; //hpa
			SendMsg_Buff (attacker.GetName(), attacker.GetName(), buffId, 0f, HPA, 0f);
		}

		//targetAddHp 계산
		if (targetAddHp > 0f ) {
			// The target's HP gain is sent as buff id 4 only if the enemy is not dead when checked
			// here, which is after the Attacked message has already been routed.
			if (enemy.IsDead() == false) {
				int buffId = 4;
				SendMsg_Buff (enemy.GetName(), attacker.GetName(), buffId, 0f, targetAddHp, 0f);
			}
		}

		//2015.05.11 reflectDmg (반사 데미지) 효과 추가
		//단, MonGrade.Stuff 한정해서는 적용하지 말 것
		if (reflectDmg > 0f) {
			// Reflection needs a living attacker, a target that is not a STUFF-grade monster, and
			// an attacker controller that exists and is awake. If any of these fails, the
			// reflected amount is dropped without being sent.
			if( attacker.IsDead() == false) {
				bool isAbleReflect = true;

                // The object-type check comes first so the cast to _BaseMonster runs only for
                // monsters. Other target types always allow reflection.
                if (enemy.GetObjType() == EnumDefine.ObjType.MON) {
					_BaseMonster mon = (_BaseMonster)enemy;
					if(mon.GetGrade() == EnumDefine.MonGrade.STUFF) {
						isAbleReflect = false;
					}
				}

				if( isAbleReflect == true ) {
					// Reflection is applied through the attacker's controller, not through a
					// routed message, so it does not pass through ObjMsgRouter or TCP from this
					// method.
					_BaseCtrl con = attacker.GetCtrl();
					if (con != null) {
						if (con.IsAwake()) {
							con.TryReflectDamage( attacker, reflectDmg );
						}
					}
				}
			}
		}

		//attacker 가 MyHero 처럼 계산... 이후 처리할 내용 처리
		//1) HP 감소... heavyAttack, skill 등
		if( PlayHelper.IsMyHero(attacker.GetName()) == true) {
			// Any HP left (reduceHp > 0) counts as a hit, and the event depends on the attacker
			// type. Only HeroAttack and HeroSkill raise events; other types raise nothing on a
			// hit. Because reduceHp is clamped, exactly 0 HP always counts as a kill.
			if( reduceHp > 0f) {
				if (attackerType == EnumDefine.AttackerType.HeroAttack) {
					// Unity's SendMessage looks up the handler by its string name, so renaming
					// OnMyHeroAttackHit, OnMyHeroSkillHit or OnMyHeroKillEnemy on the hero
					// controller breaks these calls without a compile error.
					CtrlManager.m_MyHeroCtrl.SendMessage("OnMyHeroAttackHit", enemy);
				}
				if (attackerType == EnumDefine.AttackerType.HeroSkill) {
					CtrlManager.m_MyHeroCtrl.SendMessage("OnMyHeroSkillHit", enemy);
				}
			}
			//2) HP가 0 이 되서 상대를 죽임
			else {
				// A kill is reported for any attacker type whenever the attacker is the local hero
				// and the predicted HP reached 0.
				CtrlManager.m_MyHeroCtrl.SendMessage("OnMyHeroKillEnemy", enemy);
			}
		}
	}
	
	//attackedEffect 를 생성
	public static void SendMsg_AttackedEff(string receiver, string sender, 
		Vector3 pos, Vector3 forceOrigin, Vector3 force, int attEffType, 
		float attackedEffTime, int attackerType )
	{
		// Carries only the visual and knockback part of a hit: positions, force, effect type and
		// duration, with no damage or HP values.
		AttackedEff_MsgData attackedEffData = new AttackedEff_MsgData();
		attackedEffData.cmd = (int)eCmd.AttackedEff;
		attackedEffData.receiver = receiver;
		attackedEffData.sender = sender;
		attackedEffData.pos.Set(pos);
		attackedEffData.forceOrigin.Set(forceOrigin);
		attackedEffData.force.Set(force);
		attackedEffData.attackedEffType = attEffType;
		attackedEffData.attackedEffTime = attackedEffTime;
		attackedEffData.attackerType = attackerType;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg(eCmd.AttackedEff, attackedEffData);
		
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_AttackedEff_MsgData(attackedEffData);	
		}
	}
	
	//Die 상태를 타 Obj 에게 알림
	public static void SendMsg_Die(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Direction and position at death are included so receivers can place the body where the
		// sender saw it.
		Die_MsgData dieData = new Die_MsgData();
		dieData.cmd = (int)eCmd.Die;
		dieData.receiver = receiver;
		dieData.sender = sender;
		dieData.dir.Set(dir);
		dieData.pos.Set(pos);
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Die, dieData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Die_MsgData(dieData);	
		}
	}
	
	//bullet Create 상태를 타 Obj 에게 알림
	public static void SendMsg_CreateBullet(string receiver, string sender, 
		Vector3 dir, Vector3 pos, int bulletId, float damageRate, 
		EnumDefine.DmgAttT forceDmgAttType = EnumDefine.DmgAttT.None, 
		float forceAttTDmgUPRate = 0f, float forceDebuffTime = 0f,
		float dropDelay = 0f, float scale = 1f,EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.MonSkill,
		float attackedEffTime = 0f, EnumDefine.AttackedEffT attackedEffType = EnumDefine.AttackedEffT.None,
		EnumDefine.AttackerEffType attackerEffType = EnumDefine.AttackerEffType.Min, float attackerEffParam1 = 0f)
	{ 
		// Enum parameters are stored as ints for transport. Defaults give no forced attribute,
		// scale 1 and a MonSkill attacker.
		CreateBullet_MsgData bulletData = new CreateBullet_MsgData();
		bulletData.cmd = (int)eCmd.CreateBullet;
		bulletData.receiver = receiver;
		bulletData.sender = sender;
		bulletData.dir.Set(dir);
		bulletData.pos.Set(pos);
		bulletData.bulletId = bulletId;
		bulletData.damageRate = damageRate;
		bulletData.forceDmgAttType = (int)forceDmgAttType;
		bulletData.forceAttTDmgUPRate = forceAttTDmgUPRate;
		bulletData.forceDebuffTime = forceDebuffTime;
		bulletData.dropDelay = dropDelay;
		bulletData.scale = scale;
		bulletData.attackerType = (int)attackerType;
		bulletData.attackedEffTime = attackedEffTime;
		bulletData.attackedEffType = (int)attackedEffType;
		
		// The attacker-effect pair is set after the rest and travels with every bullet message,
		// including the default Min with param 0.
		bulletData.attackerEffType = (int)attackerEffType;
		bulletData.attackerEffParam1 = attackerEffParam1;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.CreateBullet, bulletData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_CreateBullet_MsgData(bulletData);	
		}
	}
	
	//bullets Create 상태를 타 Obj 에게 알림
	public static void SendMsg_CreateBullets(string receiver, string sender, 
		Vector3 baseDir, Vector3 pos, int bulletId, float damageRate, 
		int count, float angleOffset,
		EnumDefine.DmgAttT forceDmgAttType = EnumDefine.DmgAttT.None, 
		float forceAttTDmgUPRate = 0f, float forceDebuffTime = 0f,
		EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.MonSkill,
		float attackedEfftime = 0f, EnumDefine.AttackedEffT attackedEffType = EnumDefine.AttackedEffT.None,
		EnumDefine.AttackerEffType attackerEffType = EnumDefine.AttackerEffType.Min, float attackerEffParam1 = 0f)
	{ 
		// Unlike SendMsg_CreateBullet, the single baseDir is not stored. It is expanded into one
		// direction per bullet in dirs.
		CreateBullets_MsgData bulletData = new CreateBullets_MsgData();
		bulletData.cmd = (int)eCmd.CreateBullets;
		bulletData.receiver = receiver;
		bulletData.sender = sender;
		bulletData.pos.Set(pos);
		bulletData.bulletId = bulletId;
		bulletData.damageRate = damageRate;
		bulletData.forceDmgAttType = (int)forceDmgAttType;
		bulletData.forceAttTDmgUPRate = forceAttTDmgUPRate;
		bulletData.forceDebuffTime = forceDebuffTime;
		bulletData.attackerType = (int)attackerType;
		bulletData.attackedEffTime = attackedEfftime;
		bulletData.attackedEffType = (int)attackedEffType;
		
		bulletData.attackerEffType = (int)attackerEffType;
		bulletData.attackerEffParam1 = attackerEffParam1;
		
		//목표 점들로 부터 방향벡터를 생성
		Vector3 dir = baseDir;
		// The fan is centred on baseDir. The start angle is -(count-1)*angleOffset/2 and each
		// bullet adds angleOffset. Example: count 3, offset 30 gives -30, 0, 30; count 4, offset
		// 20 gives -30, -10, 10, 30; count 1 gives just 0.
		float angle = (count-1) * angleOffset / 2f;
		angle *= -1f;
		
		// count 0 makes an empty array, so the message is sent with no directions. A negative
		// count makes this allocation throw before anything is sent.
		bulletData.dirs = new cVector3[count];
		
		for( int i=0; i<count; i++) {
			// Quaternion.AngleAxis takes degrees, and the rotation is about world up, so the
			// spread stays in the horizontal plane whatever tilt baseDir has.
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.up);
			Vector3 d = q * dir;
			bulletData.dirs[i].Set(d);
			
			//다음 angle 을 처리
			angle += angleOffset;
		}
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.CreateBullets, bulletData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_CreateBullets_MsgData(bulletData);	
		}
	}
	
	//for multi bullet
	//bullets Create 상태를 타 Obj 에게 알림
	//여러개의 서로 다른 dir 과 pos 를 가진 Bullets
	public static void SendMsg_CreateMultiBullet(string receiver, string sender, 
		Vector3[] dirs, Vector3[] positions, int bulletId, float damageRate, 
		int count, 
		EnumDefine.DmgAttT forceDmgAttType = EnumDefine.DmgAttT.None, 
		float forceAttTDmgUPRate = 0f, float forceDebuffTime = 0f,
		EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.MonSkill,
		float attackedEfftime = 0f, EnumDefine.AttackedEffT attackedEffType = EnumDefine.AttackedEffT.None,
		EnumDefine.AttackerEffType attackerEffType = EnumDefine.AttackerEffType.Min, float attackerEffParam1 = 0f)
	{ 
		// Each bullet has its own direction and start point, given pairwise by index, instead of
		// the fan that SendMsg_CreateBullets computes.
		CreateMultiBullet_MsgData bulletData = new CreateMultiBullet_MsgData();
		bulletData.cmd = (int)eCmd.CreateMultiBullet;
		bulletData.receiver = receiver;
		bulletData.sender = sender;
		bulletData.bulletId = bulletId;
		bulletData.damageRate = damageRate;
		bulletData.forceDmgAttType = (int)forceDmgAttType;
		bulletData.forceAttTDmgUPRate = forceAttTDmgUPRate;
		bulletData.forceDebuffTime = forceDebuffTime;
		bulletData.attackerType = (int)attackerType;
		bulletData.attackedEffTime = attackedEfftime;
		bulletData.attackedEffType = (int)attackedEffType;
		
		bulletData.attackerEffType = (int)attackerEffType;
		bulletData.attackerEffParam1 = attackerEffParam1;
		
		// dirs and positions must each hold at least count entries or the loop throws. Entries
		// beyond count are ignored.
		bulletData.dirs = new cVector3[count];
		bulletData.positions = new cVector3[count];
		
		for( int i=0; i<count; i++) {
			bulletData.dirs[i].Set(dirs[i]);
			bulletData.positions[i].Set(positions[i]);
		}
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.CreateMultiBullet, bulletData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_CreateMultiBullet_MsgData(bulletData);	
		}
	}
	
	
	//buff 생성 알림
	//value 와 value2 는 buffId 에 따라 그 의미가 달라짐
	public static void SendMsg_Buff(string receiver, string sender, 
		int buffId, float time, float value, float value2) 
	{ 
		// The reference-debuff fields are zeroed so this message matches SendMsg_BuffWithRefDebuff
		// with no debuff attached. Both use eCmd.Buff and the same TCP sender.
		Buff_MsgData buffData = new Buff_MsgData();
		buffData.cmd = (int)eCmd.Buff;
		buffData.receiver = receiver;
		buffData.sender = sender;
		buffData.buffId = buffId;
		buffData.time = time;
		buffData.value = value;
		buffData.value2 = value2;
		buffData.refDebuffId = 0;
		buffData.refDebuffTime = 0f;
		buffData.refDebuffValue = 0f;
		buffData.refDebuffValue2 = 0f;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Buff, buffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Buff_MsgData(buffData);	
		}
	}
	
	//refDebuff
	public static void SendMsg_BuffWithRefDebuff(string receiver, string sender, 
		int buffId, float time, float value, float value2,
		int refDebuffId, float refDebuffTime, float refDebuffValue, float refDebuffValue2)
	{ 
		// Same command and sender as SendMsg_Buff. The only difference is that the four
		// reference-debuff fields carry caller values instead of zeros.
		Buff_MsgData buffData = new Buff_MsgData();
		buffData.cmd = (int)eCmd.Buff;
		buffData.receiver = receiver;
		buffData.sender = sender;
		buffData.buffId = buffId;
		buffData.time = time;
		buffData.value = value;
		buffData.value2 = value2;
		buffData.refDebuffId = refDebuffId;
		buffData.refDebuffTime = refDebuffTime;
		buffData.refDebuffValue = refDebuffValue;
		buffData.refDebuffValue2 = refDebuffValue2;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Buff, buffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Buff_MsgData(buffData);	
		}
	}
	
	//debuff 생성 알림
	//value 와 value2 는 debuffId 에 따라 그 의미가 달라짐
	public static void SendMsg_Debuff(string receiver, string sender, 
		int debuffId, float time, float value, float value2,bool isBlock) 
	{ 
		//2014.02.21, PvP의 경우는 Debuff 수치를 감소
		if( PlayHelper.IsPvPMode() == true) {
			// In PvP, value is cut by m_PvPDebuffDecRate percent. Example: a rate of 30 gives 0.3,
			// so value 100 becomes 70. time and value2 are left unchanged, and the reduced value
			// is what both the local route and the party receive.
			float rate = GeneralDefine.m_PvPDebuffDecRate * 0.01f;
			value -= (value * rate);
		}
		
		Debuff_MsgData debuffData = new Debuff_MsgData();
		debuffData.cmd = (int)eCmd.Debuff;
		debuffData.receiver = receiver;
		debuffData.sender = sender;
		debuffData.debuffId = debuffId;
		debuffData.time = time;
		debuffData.value = value;
		debuffData.value2 = value2;
		debuffData.isBlock = isBlock;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Debuff, debuffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_DeBuff_MsgData(debuffData);	
		}
	}
	
	//buff 제거 알림
	public static void SendMsg_RemoveBuff(string receiver, string sender, 
		int buffId)
	{ 
		// Removes a single buff by id. The whole-set and list variants below use their own
		// commands.
		RemoveBuff_MsgData buffData = new RemoveBuff_MsgData();
		buffData.cmd = (int)eCmd.RemoveBuff;
		buffData.receiver = receiver;
		buffData.sender = sender;
		buffData.buffId = buffId;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.RemoveBuff, buffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_RemoveBuff_MsgData(buffData);	
		}
	}
	
	//debuff 제거 알림
	public static void SendMsg_RemoveDebuff(string receiver, string sender, 
		int debuffId)
	{ 
		// Debuff counterpart of SendMsg_RemoveBuff, sent through the DeBuff-named TCP method.
		RemoveDebuff_MsgData debuffData = new RemoveDebuff_MsgData();
		debuffData.cmd = (int)eCmd.RemoveDebuff;
		debuffData.receiver = receiver;
		debuffData.sender = sender;
		debuffData.debuffId = debuffId;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.RemoveDebuff, debuffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_RemoveDeBuff_MsgData(debuffData);	
		}
	}
	
	
	//all buff 제거 알림
	public static void SendMsg_RemoveAllBuff(string receiver, string sender)
	{ 
		// Carries no id. Receivers clear every buff of the receiver.
		RemoveAllBuff_MsgData buffData = new RemoveAllBuff_MsgData();
		buffData.cmd = (int)eCmd.RemoveAllBuff;
		buffData.receiver = receiver;
		buffData.sender = sender;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.RemoveAllBuff, buffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_RemoveAllBuff_MsgData(buffData);	
		}
	}
	
	//all debuff 제거 알림
	public static void SendMsg_RemoveAllDebuff(string receiver, string sender)
	{ 
		// Carries no id. Receivers clear every debuff of the receiver.
		RemoveAllDebuff_MsgData debuffData = new RemoveAllDebuff_MsgData();
		debuffData.cmd = (int)eCmd.RemoveAllDebuff;
		debuffData.receiver = receiver;
		debuffData.sender = sender;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.RemoveAllDebuff, debuffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_RemoveAllDeBuff_MsgData(debuffData);	
		}
	}
	
	//remove buff list
	public static void SendMsg_RemoveBuffList(string receiver, string sender,
		List<int> buffIds)
	{
		// The ids are copied into a new list, so later edits to the caller's list do not change
		// this message. buffIds must not be null. An empty list still produces and sends a
		// message.
		RemoveBuffList_MsgData buffData = new RemoveBuffList_MsgData();
		buffData.cmd = (int)eCmd.RemoveBuffList;
		buffData.receiver = receiver;
		buffData.sender = sender;
		buffData.buffIds = new List<int>();
		buffData.buffIds.Clear();

		for( int i=0; i<buffIds.Count; i++) {
			buffData.buffIds.Add(buffIds[i]);
		}

		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.RemoveBuffList, buffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_RemoveBuffList_MsgData(buffData);	
		}
	}
	//remove debuff list
	public static void SendMsg_RemoveDebuffList(string receiver, string sender,
		List<int> debuffIds)
	{
		// Same copy-into-new-list rule as SendMsg_RemoveBuffList. A null debuffIds throws at Count
		// before anything is routed.
		RemoveDebuffList_MsgData debuffData = new RemoveDebuffList_MsgData();
		debuffData.cmd = (int)eCmd.RemoveDebuffList;
		debuffData.receiver = receiver;
		debuffData.sender = sender;
		debuffData.debuffIds = new List<int>();
		debuffData.debuffIds.Clear();
		
		for( int i=0; i<debuffIds.Count; i++) {
			debuffData.debuffIds.Add(debuffIds[i]);
		}
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.RemoveDebuffList, debuffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_RemoveDebuffList_MsgData(debuffData);	
		}
	}
	
	//2015.07.17
	//for StuffBuff
	public static void SendMsg_StuffBuff(string receiver, string sender, 
		int stuffBuffId, Vector3 dir, Vector3 pos) 
	{ 
		// Carries a stuff-buff id plus direction and position, and uses the usual local route plus
		// party copy.
		StuffBuff_MsgData stuffBuffData = new StuffBuff_MsgData();
		stuffBuffData.cmd = (int)eCmd.StuffBuff;
		stuffBuffData.receiver = receiver;
		stuffBuffData.sender = sender;
		stuffBuffData.stuffBuffId = stuffBuffId;
		stuffBuffData.dir.Set(dir);
		stuffBuffData.pos.Set(pos);

		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.StuffBuff, stuffBuffData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_StuffBuff_MsgData(stuffBuffData);	
		}
	}
	
	//for Level 
	public static void SendMsg_LevelUp(string receiver, string sender, 
	                                   Vector3 dir, Vector3 pos, int level) 
	{ 
		// There is no local route. In single play nothing happens at all, and in multiplay only
		// other clients hear about the level-up.
		LevelUp_MsgData levelUpData = new LevelUp_MsgData();
		levelUpData.cmd = (int)eCmd.LevelUp;
		levelUpData.receiver = receiver;
		levelUpData.sender = sender;
		levelUpData.dir.Set(dir);
		levelUpData.pos.Set(pos);
		levelUpData.level = level;

		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_LevelUp_MsgData(levelUpData);	
		}
	}
	
	
	//Rush 상태를 Obj 에게 알림
	public static void SendMsg_Rush(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried; the rest of the rush is left to the receivers.
		Rush_MsgData rushData = new Rush_MsgData();
		rushData.cmd = (int)eCmd.Rush;
		rushData.receiver = receiver;
		rushData.sender = sender;
		rushData.dir.Set(dir);
		rushData.pos.Set(pos);
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Rush, rushData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Rush_MsgData(rushData);	
		}
	}
	
	//Rebirth 상태를 Obj 에게 알림
	public static void SendMsg_Rebirth(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Direction and position tell receivers where the object comes back.
		Rebirth_MsgData rebirthData = new Rebirth_MsgData();
		rebirthData.cmd = (int)eCmd.Rebirth;
		rebirthData.receiver = receiver;
		rebirthData.sender = sender;
		rebirthData.dir.Set(dir);
		rebirthData.pos.Set(pos);
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Rebirth, rebirthData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Rebirth_MsgData(rebirthData);	
		}
	}
	
	//attack1,2,3,4 (주먹, 발차기) 상태를 타 Obj 에게 알림
	public static void SendMsg_Attack(string receiver, string sender, 
		Vector3 dir, Vector3 pos, int attackIdx)
	{ 
		// attackIdx selects which of the basic attacks receivers play.
		Attack_MsgData attackData = new Attack_MsgData();
		attackData.cmd = (int)eCmd.Attack;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.dir.Set(dir);
		attackData.pos.Set(pos);
		attackData.attackIdx = attackIdx;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Attack, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Attack_MsgData(attackData);	
		}
	}
	
	//itemSkill 상태를 타 Obj 에게 알림
	public static void SendMsg_ItemSkill(string receiver, string sender, 
		Vector3 dir, Vector3 pos, EnumDefine.ItemSkillTrigType trigType)
	{ 
		// The trigger type enum is stored as an int for transport.
		ItemSkill_MsgData itemSkillData = new ItemSkill_MsgData();
		itemSkillData.cmd = (int)eCmd.ItemSkill;
		itemSkillData.receiver = receiver;
		itemSkillData.sender = sender;
		itemSkillData.dir.Set(dir);
		itemSkillData.pos.Set(pos);
		itemSkillData.trigType = (int)trigType;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ItemSkill, itemSkillData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ItemSkill_MsgData(itemSkillData);	
		}
	}
	
	//PetSkill 상태를 타 Obj 에게 알림
	public static void SendMsg_PetSkill(string receiver, string sender, 
		Vector3 dir, Vector3 pos,int petSlotId, int petSkillId)
	{ 
		// Slot and skill ids are stored as given, with no range check here.
		PetSkill_MsgData petSkillData = new PetSkill_MsgData();
		petSkillData.cmd = (int)eCmd.PetSkill;
		petSkillData.receiver = receiver;
		petSkillData.sender = sender;
		petSkillData.dir.Set(dir);
		petSkillData.pos.Set(pos);
		petSkillData.petSlotId = petSlotId;			//1, 2
		petSkillData.petSkillId = petSkillId;		//0, 1, 2  (Min, A, S)
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.PetSkill, petSkillData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_PetSkill_MsgData(petSkillData);	
		}
	}
	
	//TrigAction 상태를 타 Obj 에게 알림, 물건 줍기, 아이템 입수 등 이미 작성한 것을 그대로 사용
	public static void SendMsg_TrigAction(string receiver, string sender, string strId)
	{ 
		// strId identifies the triggered action and is passed through unchanged.
		TrigAction_MsgData trigData = new TrigAction_MsgData();
		trigData.cmd = (int)eCmd.TrigAction;
		trigData.receiver = receiver;
		trigData.sender = sender;
		trigData.strId = strId;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.TrigAction, trigData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_TrigAction_MsgData(trigData);	
		}
	}
	
	//dashAttack 상태를 타 Obj 에게 알림
	public static void SendMsg_DashAttack(string receiver, string sender, 
		Vector3 dir, Vector3 pos, Vector3 targetPos)
	{ 
		// The target point is included so receivers can run the dash toward the same spot.
		DashAttack_MsgData dashAttackData = new DashAttack_MsgData();
		dashAttackData.cmd = (int)eCmd.DashAttack;
		dashAttackData.receiver = receiver;
		dashAttackData.sender = sender;
		dashAttackData.dir.Set(dir);
		dashAttackData.pos.Set(pos);		
		dashAttackData.targetPos.Set(targetPos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.DashAttack, dashAttackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_DashAttack_MsgData(dashAttackData);	
		}
	}
	
	//PowerSlash 상태를 타 Obj 에게 알림
	public static void SendMsg_PowerSlash(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Like most skill messages below, this carries only direction and position. What the skill
		// does is left to the receiver.
		PowerSlash_MsgData powerSlashData = new PowerSlash_MsgData();
		powerSlashData.cmd = (int)eCmd.PowerSlash;
		powerSlashData.receiver = receiver;
		powerSlashData.sender = sender;
		powerSlashData.dir.Set(dir);
		powerSlashData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.PowerSlash, powerSlashData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_PowerSlash_MsgData(powerSlashData);	
		}
	}
	
	//ShockWave 상태를 타 Obj 에게 알림
	public static void SendMsg_ShockWave(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Same shape as SendMsg_PowerSlash, but with its own command and TCP method.
		ShockWave_MsgData shockWaveData = new ShockWave_MsgData();
		shockWaveData.cmd = (int)eCmd.ShockWave;
		shockWaveData.receiver = receiver;
		shockWaveData.sender = sender;
		shockWaveData.dir.Set(dir);
		shockWaveData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ShockWave, shockWaveData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ShockWave_MsgData(shockWaveData);	
		}
	}
	
	//FatalCircle 상태를 타 Obj 에게 알림
	public static void SendMsg_FatalCircle(string receiver, string sender, 
		Vector3 dir, Vector3 pos, float range)
	{ 
		// range is sent with the skill so every receiver uses the sender's radius.
		FatalCircle_MsgData fatalCircleData = new FatalCircle_MsgData();
		fatalCircleData.cmd = (int)eCmd.FatalCircle;
		fatalCircleData.receiver = receiver;
		fatalCircleData.sender = sender;
		fatalCircleData.dir.Set(dir);
		fatalCircleData.pos.Set(pos);		
		fatalCircleData.range = range;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.FatalCircle, fatalCircleData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_FatalCircle_MsgData(fatalCircleData);	
		}
	}
	
	//WhirlWind 상태를 타 Obj 에게 알림
	public static void SendMsg_WhirlWind(string receiver, string sender, 
		Vector3 dir, Vector3 pos, float timeMax)
	{ 
		// timeMax gives the duration to receivers. Movement during the skill is sent separately
		// through the WhirlWindMove methods.
		WhirlWind_MsgData whirlWindData = new WhirlWind_MsgData();
		whirlWindData.cmd = (int)eCmd.WhirlWind;
		whirlWindData.receiver = receiver;
		whirlWindData.sender = sender;
		whirlWindData.dir.Set(dir);
		whirlWindData.pos.Set(pos);		
		whirlWindData.timeMax = timeMax;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.WhirlWind, whirlWindData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_WhirlWind_MsgData(whirlWindData);	
		}
	}
	
	//WhirlWindMove 상태를 타 Obj 에게 알림 , for online
	public static void SendMsg_WhirlWindMove(string receiver, string sender, 
		Vector3 dir, Vector3 pos, Vector3 moveDir)
	{ 
		// Local route only. The party copy goes through SendMsgToParty_WhirlWindMove, so callers
		// in party play need both calls.
		WhirlWindMove_MsgData whirlWindMoveData = new WhirlWindMove_MsgData();
		whirlWindMoveData.cmd = (int)eCmd.WhirlWindMove;
		whirlWindMoveData.receiver = receiver;
		whirlWindMoveData.sender = sender;
		whirlWindMoveData.dir.Set(dir);
		whirlWindMoveData.pos.Set(pos);		
		whirlWindMoveData.moveDir.Set(moveDir);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.WhirlWindMove, whirlWindMoveData );
	}
	/// <summary>
	/// TCP-only twin of SendMsg_WhirlWindMove. It never touches the local router.
	/// </summary>
	public static void SendMsgToParty_WhirlWindMove(string receiver, string sender, 
		Vector3 dir, Vector3 pos, Vector3 moveDir)
	{
		// Returns early outside multiplay, before the message is allocated.
		if( PlayHelper.IsMultiPlay() == false ) {
			return;
		}
		
		WhirlWindMove_MsgData whirlWindMoveData = new WhirlWindMove_MsgData();
		whirlWindMoveData.cmd = (int)eCmd.WhirlWindMove;
		whirlWindMoveData.receiver = receiver;
		whirlWindMoveData.sender = sender;
		whirlWindMoveData.dir.Set(dir);
		whirlWindMoveData.pos.Set(pos);		
		whirlWindMoveData.moveDir.Set(moveDir);		
		//for OnlineParty
		TcpSendHelper.Instance.sendMsg_WhirlWindMove_MsgData(whirlWindMoveData);	
	}
	
	//ShadowDance 상태를 타 Obj 에게 알림
	public static void SendMsg_ShadowDance(string receiver, string sender, 
		Vector3 dir, Vector3 pos, int hitCount)
	{ 
		// hitCount tells receivers how many hits the skill performs.
		ShadowDance_MsgData shadowDanceData = new ShadowDance_MsgData();
		shadowDanceData.cmd = (int)eCmd.ShadowDance;
		shadowDanceData.receiver = receiver;
		shadowDanceData.sender = sender;
		shadowDanceData.dir.Set(dir);
		shadowDanceData.pos.Set(pos);		
		shadowDanceData.hitCount = hitCount;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ShadowDance, shadowDanceData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ShadowDance_MsgData(shadowDanceData);	
		}
	}
	
	//CryOfWarrior 상태를 타 Obj 에게 알림
	public static void SendMsg_CryOfWarrior(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		CryOfWarrior_MsgData cryOfWarriorData = new CryOfWarrior_MsgData();
		cryOfWarriorData.cmd = (int)eCmd.CryOfWarrior;
		cryOfWarriorData.receiver = receiver;
		cryOfWarriorData.sender = sender;
		cryOfWarriorData.dir.Set(dir);
		cryOfWarriorData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.CryOfWarrior, cryOfWarriorData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_CryOfWarrior_MsgData(cryOfWarriorData);	
		}
	}
	
	//FreezeSlash 상태를 타 Obj 에게 알림
	public static void SendMsg_FreezeSlash(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		FreezeSlash_MsgData freezeSlashData = new FreezeSlash_MsgData();
		freezeSlashData.cmd = (int)eCmd.FreezeSlash;
		freezeSlashData.receiver = receiver;
		freezeSlashData.sender = sender;
		freezeSlashData.dir.Set(dir);
		freezeSlashData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.FreezeSlash, freezeSlashData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_FreezeSlash_MsgData(freezeSlashData);	
		}
	}
	
	//ElectricWind 상태를 타 Obj 에게 알림
	public static void SendMsg_ElectricWind(string receiver, string sender, 
		Vector3 dir, Vector3 pos, float timeMax)
	{ 
		// timeMax sets the duration. Movement while it runs is sent through the ElectricWindMove
		// pair.
		ElectricWind_MsgData electricWindData = new ElectricWind_MsgData();
		electricWindData.cmd = (int)eCmd.ElectricWind;
		electricWindData.receiver = receiver;
		electricWindData.sender = sender;
		electricWindData.dir.Set(dir);
		electricWindData.pos.Set(pos);		
		electricWindData.timeMax = timeMax;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ElectricWind, electricWindData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ElectricWind_MsgData(electricWindData);	
		}
	}
	
	//ElectricWindMove 상태를 타 Obj 에게 알림 , for online
	public static void SendMsg_ElectricWindMove(string receiver, string sender, 
		Vector3 dir, Vector3 pos, Vector3 moveDir)
	{ 
		// Local route only. Pair it with SendMsgToParty_ElectricWindMove for the party copy.
		ElectricWindMove_MsgData electricWindMoveData = new ElectricWindMove_MsgData();
		electricWindMoveData.cmd = (int)eCmd.ElectricWindMove;
		electricWindMoveData.receiver = receiver;
		electricWindMoveData.sender = sender;
		electricWindMoveData.dir.Set(dir);
		electricWindMoveData.pos.Set(pos);		
		electricWindMoveData.moveDir.Set(moveDir);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ElectricWindMove, electricWindMoveData );
	}
	/// <summary>
	/// TCP-only twin of SendMsg_ElectricWindMove.
	/// </summary>
	public static void SendMsgToParty_ElectricWindMove(string receiver, string sender, 
		Vector3 dir, Vector3 pos, Vector3 moveDir)
	{
		// Returns early outside multiplay, so single play sends nothing from here.
		if( PlayHelper.IsMultiPlay() == false ) {
			return;
		}
		
		ElectricWindMove_MsgData electricWindMoveData = new ElectricWindMove_MsgData();
		electricWindMoveData.cmd = (int)eCmd.ElectricWindMove;
		electricWindMoveData.receiver = receiver;
		electricWindMoveData.sender = sender;
		electricWindMoveData.dir.Set(dir);
		electricWindMoveData.pos.Set(pos);		
		electricWindMoveData.moveDir.Set(moveDir);		
		//for OnlineParty
		TcpSendHelper.Instance.sendMsg_ElectricWindMove_MsgData(electricWindMoveData);	
	}
	
	//MultiShot 상태를 타 Obj 에게 알림
	public static void SendMsg_MultiShot(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		MultiShot_MsgData multiShotData = new MultiShot_MsgData();
		multiShotData.cmd = (int)eCmd.MultiShot;
		multiShotData.receiver = receiver;
		multiShotData.sender = sender;
		multiShotData.dir.Set(dir);
		multiShotData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.MultiShot, multiShotData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_MultiShot_MsgData(multiShotData);	
		}
	}
	
	//ArrowShower 상태를 타 Obj 에게 알림
	public static void SendMsg_ArrowShower(string receiver, string sender, 
		Vector3 dir, Vector3 pos, float timeMax)
	{ 
		// timeMax is the duration sent to receivers. Turning during the skill uses
		// SendMsg_ArrowShowerTurn.
		ArrowShower_MsgData arrowShowerData = new ArrowShower_MsgData();
		arrowShowerData.cmd = (int)eCmd.ArrowShower;
		arrowShowerData.receiver = receiver;
		arrowShowerData.sender = sender;
		arrowShowerData.dir.Set(dir);
		arrowShowerData.pos.Set(pos);		
		arrowShowerData.timeMax = timeMax;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ArrowShower, arrowShowerData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ArrowShower_MsgData(arrowShowerData);	
		}
	}
	
	//ArrowShowerTurn 상태를 타 Obj 에게 알림 , for online
	public static void SendMsg_ArrowShowerTurn(string receiver, string sender, 
		Vector3 dir, Vector3 pos, Vector3 turnDir)
	{ 
		// Unlike the WhirlWindMove and ElectricWindMove pairs, this turn update routes locally and
		// sends to the party in one call.
		ArrowShowerTurn_MsgData arrowShowerTurnData = new ArrowShowerTurn_MsgData();
		arrowShowerTurnData.cmd = (int)eCmd.ArrowShowerTurn;
		arrowShowerTurnData.receiver = receiver;
		arrowShowerTurnData.sender = sender;
		arrowShowerTurnData.dir.Set(dir);
		arrowShowerTurnData.pos.Set(pos);		
		arrowShowerTurnData.turnDir.Set(turnDir);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ArrowShowerTurn, arrowShowerTurnData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ArrowShowerTurn_MsgData(arrowShowerTurnData);	
		}
	}
	
	//ExitShot 상태를 타 Obj 에게 알림
	public static void SendMsg_ExitShot(string receiver, string sender, 
		Vector3 dir, Vector3 pos, float range)
	{ 
		// range is carried so receivers use the sender's value.
		ExitShot_MsgData exitShotData = new ExitShot_MsgData();
		exitShotData.cmd = (int)eCmd.ExitShot;
		exitShotData.receiver = receiver;
		exitShotData.sender = sender;
		exitShotData.dir.Set(dir);
		exitShotData.pos.Set(pos);		
		exitShotData.range = range;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ExitShot, exitShotData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ExitShot_MsgData(exitShotData);	
		}
	}
	
	//LeopardTech 상태를 타 Obj 에게 알림
	public static void SendMsg_LeopardTech(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		LeopardTech_MsgData leopardTechData = new LeopardTech_MsgData();
		leopardTechData.cmd = (int)eCmd.LeopardTech;
		leopardTechData.receiver = receiver;
		leopardTechData.sender = sender;
		leopardTechData.dir.Set(dir);
		leopardTechData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.LeopardTech, leopardTechData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_LeopardTech_MsgData(leopardTechData);	
		}
	}
	
	//PhoenixBomb 상태를 타 Obj 에게 알림
	public static void SendMsg_PhoenixBomb(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		PhoenixBomb_MsgData phoenixBombData = new PhoenixBomb_MsgData();
		phoenixBombData.cmd = (int)eCmd.PhoenixBomb;
		phoenixBombData.receiver = receiver;
		phoenixBombData.sender = sender;
		phoenixBombData.dir.Set(dir);
		phoenixBombData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.PhoenixBomb, phoenixBombData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_PhoenixBomb_MsgData(phoenixBombData);	
		}
	}
	
	//FlameShot 상태를 타 Obj 에게 알림
	public static void SendMsg_FlameShot(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		FlameShot_MsgData flameShotData = new FlameShot_MsgData();
		flameShotData.cmd = (int)eCmd.FlameShot;
		flameShotData.receiver = receiver;
		flameShotData.sender = sender;
		flameShotData.dir.Set(dir);
		flameShotData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.FlameShot, flameShotData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_FlameShot_MsgData(flameShotData);	
		}
	}
	
	//HailShower 상태를 타 Obj 에게 알림
	public static void SendMsg_HailShower(string receiver, string sender, 
		Vector3 dir, Vector3 pos, float timeMax)
	{ 
		// timeMax is the duration. Turning during the skill uses SendMsg_HailShowerTurn.
		HailShower_MsgData hailShowerData = new HailShower_MsgData();
		hailShowerData.cmd = (int)eCmd.HailShower;
		hailShowerData.receiver = receiver;
		hailShowerData.sender = sender;
		hailShowerData.dir.Set(dir);
		hailShowerData.pos.Set(pos);		
		hailShowerData.timeMax = timeMax;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.HailShower, hailShowerData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_HailShower_MsgData(hailShowerData);	
		}
	}
	
	//HailShowerTurn 상태를 타 Obj 에게 알림 , for online
	public static void SendMsg_HailShowerTurn(string receiver, string sender, 
		Vector3 dir, Vector3 pos, Vector3 turnDir)
	{ 
		// Like ArrowShowerTurn, this sends locally and, in multiplay, to the party in one call.
		HailShowerTurn_MsgData hailShowerTurnData = new HailShowerTurn_MsgData();
		hailShowerTurnData.cmd = (int)eCmd.HailShowerTurn;
		hailShowerTurnData.receiver = receiver;
		hailShowerTurnData.sender = sender;
		hailShowerTurnData.dir.Set(dir);
		hailShowerTurnData.pos.Set(pos);		
		hailShowerTurnData.turnDir.Set(turnDir);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.HailShowerTurn, hailShowerTurnData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_HailShowerTurn_MsgData(hailShowerTurnData);	
		}
	}
	
	//MedusaBomb 상태를 타 Obj 에게 알림
	public static void SendMsg_MedusaBomb(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		MedusaBomb_MsgData medusaBombData = new MedusaBomb_MsgData();
		medusaBombData.cmd = (int)eCmd.MedusaBomb;
		medusaBombData.receiver = receiver;
		medusaBombData.sender = sender;
		medusaBombData.dir.Set(dir);
		medusaBombData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.MedusaBomb, medusaBombData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_MedusaBomb_MsgData(medusaBombData);	
		}
	}
	
	//EnergyBall 상태를 타 Obj 에게 알림
	public static void SendMsg_EnergyBall(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		EnergyBall_MsgData energyBallData = new EnergyBall_MsgData();
		energyBallData.cmd = (int)eCmd.EnergyBall;
		energyBallData.receiver = receiver;
		energyBallData.sender = sender;
		energyBallData.dir.Set(dir);
		energyBallData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.EnergyBall, energyBallData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_EnergyBall_MsgData(energyBallData);	
		}
	}
	
	//PoisonBall 상태를 타 Obj 에게 알림
	public static void SendMsg_PoisonBall(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		PoisonBall_MsgData poisonBallData = new PoisonBall_MsgData();
		poisonBallData.cmd = (int)eCmd.PoisonBall;
		poisonBallData.receiver = receiver;
		poisonBallData.sender = sender;
		poisonBallData.dir.Set(dir);
		poisonBallData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.PoisonBall, poisonBallData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_PoisonBall_MsgData(poisonBallData);	
		}
	}
	
	//Meteo 상태를 타 Obj 에게 알림
	public static void SendMsg_Meteo(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		Meteo_MsgData meteoData = new Meteo_MsgData();
		meteoData.cmd = (int)eCmd.Meteo;
		meteoData.receiver = receiver;
		meteoData.sender = sender;
		meteoData.dir.Set(dir);
		meteoData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Meteo, meteoData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Meteo_MsgData(meteoData);	
		}
	}
	
	//ThunderStorm 상태를 타 Obj 에게 알림
	public static void SendMsg_ThunderStorm(string receiver, string sender, 
		Vector3 dir, Vector3 pos, float range)
	{ 
		// range is carried with the skill.
		ThunderStorm_MsgData thunderStormData = new ThunderStorm_MsgData();
		thunderStormData.cmd = (int)eCmd.ThunderStorm;
		thunderStormData.receiver = receiver;
		thunderStormData.sender = sender;
		thunderStormData.dir.Set(dir);
		thunderStormData.pos.Set(pos);		
		thunderStormData.range = range;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ThunderStorm, thunderStormData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ThunderStorm_MsgData(thunderStormData);	
		}
	}
	
	//Blizzard 상태를 타 Obj 에게 알림
	public static void SendMsg_Blizzard(string receiver, string sender, 
		Vector3 dir, Vector3 pos, float distance)
	{ 
		// distance is carried with the skill.
		Blizzard_MsgData blizzardData = new Blizzard_MsgData();
		blizzardData.cmd = (int)eCmd.Blizzard;
		blizzardData.receiver = receiver;
		blizzardData.sender = sender;
		blizzardData.dir.Set(dir);
		blizzardData.pos.Set(pos);		
		blizzardData.distance = distance;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Blizzard, blizzardData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Blizzard_MsgData(blizzardData);	
		}
	}
	
	//Heal 상태를 타 Obj 에게 알림
	public static void SendMsg_Heal(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		Heal_MsgData healData = new Heal_MsgData();
		healData.cmd = (int)eCmd.Heal;
		healData.receiver = receiver;
		healData.sender = sender;
		healData.dir.Set(dir);
		healData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Heal, healData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Heal_MsgData(healData);	
		}
	}
	
	//BlessCircle 상태를 타 Obj 에게 알림
	public static void SendMsg_BlessCircle(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		BlessCircle_MsgData blessCircleData = new BlessCircle_MsgData();
		blessCircleData.cmd = (int)eCmd.BlessCircle;
		blessCircleData.receiver = receiver;
		blessCircleData.sender = sender;
		blessCircleData.dir.Set(dir);
		blessCircleData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.BlessCircle, blessCircleData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_BlessCircle_MsgData(blessCircleData);	
		}
	}
	
	//Curse 상태를 타 Obj 에게 알림
	public static void SendMsg_Curse(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// Only direction and position are carried.
		Curse_MsgData curseData = new Curse_MsgData();
		curseData.cmd = (int)eCmd.Curse;
		curseData.receiver = receiver;
		curseData.sender = sender;
		curseData.dir.Set(dir);
		curseData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.Curse, curseData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_Curse_MsgData(curseData);	
		}
	}
	
	//monster의 NearAttack 상태를 타 Obj 에게 알림
	public static void SendMsg_NearAttack(string receiver, string sender, 
		Vector3 pos, Vector3 targetPos, int skillIdx)
	{ 
		// The monster attack methods below take pos and targetPos or dir in their own order, not
		// the dir-then-pos order of the hero skills above. Check the argument order when calling
		// them.
		NearAttack_MsgData attackData = new NearAttack_MsgData();
		attackData.cmd = (int)eCmd.NearAttack;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.pos.Set(pos);
		attackData.targetPos.Set(targetPos);
		attackData.skillIdx = skillIdx;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.NearAttack, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_NearAttack_MsgData(attackData);	
		}
	}
	
	//monster의 ShootAttack 상태를 타 Obj 에게 알림
	public static void SendMsg_ShootAttack(string receiver, string sender, 
		Vector3 pos, Vector3 targetPos, int skillIdx)
	{ 
		// Same fields as NearAttack (pos, targetPos, skillIdx) under a different command.
		ShootAttack_MsgData attackData = new ShootAttack_MsgData();
		attackData.cmd = (int)eCmd.ShootAttack;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.pos.Set(pos);
		attackData.targetPos.Set(targetPos);
		attackData.skillIdx = skillIdx;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ShootAttack, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ShootAttack_MsgData(attackData);	
		}
	}
	
	//monster의 RushAttack 상태를 타 Obj 에게 알림
	public static void SendMsg_RushAttack(string receiver, string sender, 
		Vector3 pos, Vector3 dir, Vector3 targetPos, float timeMax)
	{ 
		// The parameter order is pos, dir, targetPos, timeMax. pos comes before dir here.
		RushAttack_MsgData attackData = new RushAttack_MsgData();
		attackData.cmd = (int)eCmd.RushAttack;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.pos.Set(pos);
		attackData.dir.Set(dir);
		attackData.targetPos.Set(targetPos);
		attackData.timeMax = timeMax;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.RushAttack, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_RushAttack_MsgData(attackData);	
		}
	}
	
	//monster의 WhirlWindAttack 상태를 타 Obj 에게 알림
	public static void SendMsg_WhirlWindAttack(string receiver, string sender, 
		Vector3 pos, Vector3 dir, float timeMax)
	{ 
		// pos comes before dir here as well; timeMax sets the duration.
		WhirlWindAttack_MsgData attackData = new WhirlWindAttack_MsgData();
		attackData.cmd = (int)eCmd.WhirlWindAttack;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.pos.Set(pos);
		attackData.dir.Set(dir);
		attackData.timeMax = timeMax;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.WhirlWindAttack, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_WhirlWindAttack_MsgData(attackData);	
		}
	}
	
	//monster의 RepeatAttack 상태를 타 Obj 에게 알림
	public static void SendMsg_RepeatAttack(string receiver, string sender, 
		Vector3 pos, Vector3 dir, Vector3 targetPos, float timeMax)
	{ 
		// Same fields and order as RushAttack under a different command.
		RepeatAttack_MsgData attackData = new RepeatAttack_MsgData();
		attackData.cmd = (int)eCmd.RepeatAttack;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.pos.Set(pos);
		attackData.dir.Set(dir);
		attackData.targetPos.Set(targetPos);
		attackData.timeMax = timeMax;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.RepeatAttack, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_RepeatAttack_MsgData(attackData);	
		}
	}
	
	//monster의 RotRepeatAttack 상태를 타 Obj 에게 알림
	public static void SendMsg_RotRepeatAttack(string receiver, string sender, 
		Vector3 pos, Vector3 dir, float srcAngle, float destAngle, float timeMax)
	{ 
		// srcAngle and destAngle bound the rotation and are passed through unchanged along with
		// timeMax.
		RotRepeatAttack_MsgData attackData = new RotRepeatAttack_MsgData();
		attackData.cmd = (int)eCmd.RotRepeatAttack;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.pos.Set(pos);
		attackData.dir.Set(dir);
		attackData.srcAngle = srcAngle;
		attackData.destAngle = destAngle;
		attackData.timeMax = timeMax;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.RotRepeatAttack, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_RotRepeatAttack_MsgData(attackData);	
		}
	}
	
	//monster의 DropBullet 상태를 타 Obj 에게 알림
	public static void SendMsg_DropBulletAttack(string receiver, string sender, 
		Vector3 pos, Vector3 targetPos, int skillIdx)
	{ 
		// Same fields as NearAttack and ShootAttack under a different command.
		DropBulletAttack_MsgData attackData = new DropBulletAttack_MsgData();
		attackData.cmd = (int)eCmd.DropBulletAttack;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.pos.Set(pos);
		attackData.targetPos.Set(targetPos);
		attackData.skillIdx = skillIdx;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.DropBulletAttack, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_DropBulletAttack_MsgData(attackData);	
		}
	}
	
	//monster의 MonSpawnStart 상태를 타 Obj 에게 알림
	public static void SendMsg_MonSpawnStart(string receiver, string sender, 
		Vector3 dir, Vector3 pos)
	{ 
		// This goes back to the dir-then-pos order used by the hero skills.
		MonSpawnStart_MsgData attackData = new MonSpawnStart_MsgData();
		attackData.cmd = (int)eCmd.MonSpawnStart;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.dir.Set(dir);
		attackData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.MonSpawnStart, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_MonSpawnStart_MsgData(attackData);	
		}
	}
	
	//monster의 MonSpawnEnd 상태를 타 Obj 에게 알림
	public static void SendMsg_MonSpawnEnd(string receiver, string sender, 
		Vector3 dir, Vector3 pos )
	{ 
		// Ends the spawn that MonSpawnStart began. It has the same fields.
		MonSpawnEnd_MsgData attackData = new MonSpawnEnd_MsgData();
		attackData.cmd = (int)eCmd.MonSpawnEnd;
		attackData.receiver = receiver;
		attackData.sender = sender;
		attackData.dir.Set(dir);
		attackData.pos.Set(pos);		
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.MonSpawnEnd, attackData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_MonSpawnEnd_MsgData(attackData);	
		}
	}
	
	//create monsters
	public static void SendMsg_CreateMonsters(string receiver, string sender, 
		Vector3 basePos, Vector3 baseDir, float radius,
		int monId, int monGrade, int monLv, int monCount )
	{ 
		// Carries the spawn centre, facing, radius and the monster id, grade, level and count, all
		// passed through as given.
		CreateMonsters_MsgData msgData = new CreateMonsters_MsgData();
		msgData.cmd = (int)eCmd.CreateMonsters;
		msgData.receiver = receiver;
		msgData.sender = sender;
		msgData.basePos.Set(basePos);
		msgData.baseDir.Set(baseDir);
		msgData.radius = radius;		
		msgData.monId = monId;
		msgData.monGrade = monGrade;
		msgData.monLv = monLv;
		msgData.monCount = monCount;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.CreateMonsters, msgData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_CreateMonsters_MsgData(msgData);	
		}
	}
	
	
	//create jumpOut msg
	public static void SendMsg_JumpOut(string receiver, string sender, 
		Vector3 pos, Vector3 targetPos )
	{ 
		// pos is the start and targetPos the landing point.
		JumpOut_MsgData msgData = new JumpOut_MsgData();
		msgData.cmd = (int)eCmd.JumpOut;
		msgData.receiver = receiver;
		msgData.sender = sender;
		msgData.pos.Set(pos);
		msgData.targetPos.Set(targetPos);
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.JumpOut, msgData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_JumpOut_MsgData(msgData);	
		}
	}
	
	//create jumpIn msg
	public static void SendMsg_JumpIn(string receiver, string sender, 
		Vector3 pos, Vector3 targetPos )
	{ 
		// Same fields as JumpOut under the JumpIn command.
		JumpIn_MsgData msgData = new JumpIn_MsgData();
		msgData.cmd = (int)eCmd.JumpIn;
		msgData.receiver = receiver;
		msgData.sender = sender;
		msgData.pos.Set(pos);
		msgData.targetPos.Set(targetPos);
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.JumpIn, msgData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_JumpIn_MsgData(msgData);	
		}
	}
	
	//spellSkill 상태를 타 Obj 에게 알림 (blizzard 등 특정 위치에 고정 유지하면서 Atk 수행
	public static void SendMsg_SpellSkill(string receiver, string sender, int hitEffId)
	{ 
		// Only the hit-effect id is carried. There is no position in this message.
		SpellSkill_MsgData spellData = new SpellSkill_MsgData();
		spellData.cmd = (int)eCmd.SpellSkill;
		spellData.receiver = receiver;
		spellData.sender = sender;
		spellData.hitEffId = hitEffId;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.SpellSkill, spellData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_SpellSkill_MsgData(spellData);	
		}
	}
	
	//change atttype
	public static void SendMsg_ChangeAttributeType(string receiver, string sender, int prevAttT, int nextAttT)
	{
		// Both the previous and next attribute types are sent as ints, so receivers can act on the
		// transition.
		ChangeAttributeType_MsgData attrData = new ChangeAttributeType_MsgData();
		attrData.cmd = (int)eCmd.ChangeAttributeType;
		attrData.receiver = receiver;
		attrData.sender = sender;
		attrData.prevAttT = prevAttT;
		attrData.nextAttT = nextAttT;

		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ChangeAttributeType, attrData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ChangeAttributeType_MsgData(attrData);	
		}
	}
	
	//change weakpoint
	public static void SendMsg_ChangeWeakpoint(string receiver, string sender, 
		int weakpoint, float refValue1, float refValue2)
	{
		// The new weakpoint value comes with two reference values, passed through unchanged.
		ChangeWeakpoint_MsgData msgData  = new ChangeWeakpoint_MsgData();
		msgData.cmd = (int)eCmd.ChangeWeakpoint;
		msgData.receiver = receiver;
		msgData.sender = sender;
		msgData.weakpoint = weakpoint;
		msgData.refValue1 = refValue1;
		msgData.refValue2 = refValue2;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.ChangeWeakpoint, msgData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_ChangeWeakpoint_MsgData(msgData);	
		}
	}

	//powerUp Advent
	public static void SendMsg_PowerUpAdvent(string receiver, string sender, 
	                                         Vector3 dir, Vector3 pos)
	{
		// Only direction and position are carried.
		PowerUpAdvent_MsgData msgData = new PowerUpAdvent_MsgData();
		msgData.cmd = (int)eCmd.PowerUpAdvent;
		msgData.receiver = receiver;
		msgData.sender = sender;
		msgData.dir.Set(dir);
		msgData.pos.Set(pos);
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.PowerUpAdvent, msgData );
		//for OnlineParty
		if (PlayHelper.IsMultiPlay() == true) {
			TcpSendHelper.Instance.sendMsg_PowerUpAdvent_MsgData(msgData);	
		}
	}

	/// <summary>
	/// Routes only locally, with no party copy in this method. spawnTimeMax is carried along with
	/// direction and position.
	/// </summary>
	public static void SendMsg_FloorTypeMonSpawn(string receiver, string sender,
	                                         Vector3 dir, Vector3 pos, float spawnTimeMax)
	{
		FloorTypeMonSpawn_MsgData msgData = new FloorTypeMonSpawn_MsgData();
		msgData.cmd = (int)eCmd.FloorTypeMonSpawn;
		msgData.receiver = receiver;
		msgData.sender = sender;
		msgData.dir.Set(dir);
		msgData.pos.Set(pos);
		msgData.spawnTimeMax = spawnTimeMax;
		
		//for LocalPlay
		ObjMsgRouter.SendObjMsg( eCmd.FloorTypeMonSpawn, msgData );
	}
}

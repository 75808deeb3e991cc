/*
 * Runs a raid boss whose attacks are started by command messages. Each OnMsg handler snaps the
 * boss to the sent position, faces the target, records a skill index in m_CurSkillIdx and changes
 * to a state whose Enter plays that skill's animation. Animation events registered in Init call
 * OnSkillOn at the skill's hit time and OnSkillEnd at clip end, and both branch on m_CurSkillIdx,
 * so the index set by the message decides the hit logic and the next state. Hit results go to
 * Raid001_MonCtrl only while the controller IsAwake. The jump states move the boss to
 * m_AttackTargetPos and back, hiding its shadow and collider and switching camera mode meanwhile.
 */
using UnityEngine;
using System;

public class Raid001_Monster : _BaseMonster
{
	/// <summary>
	/// Values run from NearAttack = 15 to InIdle = 25 (Max = 26). They are cast to int for
	/// RegistState and ChangeState, which also take CommonState values such as Chase, so
	/// renumbering must keep the two sets distinct.
	/// </summary>
	public enum eState
	{
		NearAttack = 15,
		DropBulletAttack,
		RushAttackReady,
		RushAttack,
		ShootAttack,
		MonSpawn,
		SpecialAttack,

		JumpOut,
		OutIdle,
		JumpIn,
		InIdle,

		Max
	}

	public float m_AttackSight;
	public float m_ChaseSight;
	public GameObject m_RangeAttackSkillObj;
	public GameObject m_DropBulletSkillObj;
	public GameObject m_RushAttackSkillObj;
	public GameObject m_ShootBulletSkillObj;
	public GameObject m_MonSpawnSkillObj;
	public GameObject m_SpecialAttackSkillObj;

	public int m_DragonHeartMonId = 93;
	public EnumDefine.MonGrade m_DragonHeartMonGrade;
	public float m_SpecialAttackDelayTime = 10f;
	public EnumDefine.eMonSpecialAttackType m_SpecialAttackType;

	public int[] m_GenSkullCustomSpells;
	public int[] m_DieSkullCustomSpells;

	protected RangeAttackSkill m_RangeAttackSkill;
	protected DropBulletSkill m_DropBulletSkill;
	protected RushAttackSkill m_RushAttackSkill;
	protected ShootBulletSkill m_ShootBulletSkill;
	protected MonSpawnSkill m_MonSpawnSkill;
	/// <summary>
	/// The special attack reuses the RangeAttackSkill component type, so it has the same sphere
	/// collider and hit fields as the near attack.
	/// </summary>
	protected RangeAttackSkill m_SpecialAttackSkill;

	/// <summary>
	/// Set by the attack and jump messages. Jump states teleport the boss here, and the other
	/// attacks turn toward it. Rush and spawn messages leave it unchanged.
	/// </summary>
	protected Vector3 m_AttackTargetPos;
	/// <summary>
	/// Skill index that selects the OnSkillOn and OnSkillEnd branches. The values used are 0 near,
	/// 1 drop bullet, 2 rush, 3 shoot, 4 spawn and 5 special.
	/// </summary>
	protected int m_CurSkillIdx;

	/// <summary>
	/// Rush length in seconds, taken from the rush message and compared against m_StateTimer in
	/// RushAttack_Update.
	/// </summary>
	protected float m_RushTimeMax;
	/// <summary>
	/// Rush effect instance, parented to the boss while rushing and stopped on leaving RushAttack.
	/// </summary>
	protected GameObject m_RushAttEff;

	/// <summary>
	/// Position given to Enable. JumpOut turns toward it and the special attack plays effect 135
	/// there.
	/// </summary>
	protected Vector3 m_BasePos;

	#region Base



	/// <summary>
	/// Must run before any message arrives, because it caches the skill components and registers
	/// every state, message handler and animation event used below.
	/// </summary>
	public override void Init( int uid )
	{
		base.Init( uid );

		//스킬 준비
		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent< RangeAttackSkill >();
		m_RangeAttackSkill.Init();

		m_DropBulletSkill = m_DropBulletSkillObj.GetComponent< DropBulletSkill >();
		m_DropBulletSkill.Init();

		m_RushAttackSkill = m_RushAttackSkillObj.GetComponent< RushAttackSkill >();
		m_RushAttackSkill.Init();

		m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent< ShootBulletSkill >();
		m_ShootBulletSkill.Init();

		m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent< MonSpawnSkill >();
		m_MonSpawnSkill.Init();

		m_SpecialAttackSkill = m_SpecialAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_SpecialAttackSkill.Init();

		// Sphere colliders start disabled so no hit volume is live until a skill uses it.
		m_MonSpawnSkill.m_SphereCol.enabled = false;
		m_SpecialAttackSkill.m_SphereCol.enabled = false;

		RegistState( (int)Raid001_Monster.eState.NearAttack, new StateFunc.EnterFunc( NearAttack_Enter ), null, new StateFunc.ExitFunc( NearAttack_Exit ) );
		RegistState( (int)Raid001_Monster.eState.DropBulletAttack, new StateFunc.EnterFunc( DropBulletAttack_Enter ), null, new StateFunc.ExitFunc( DropBulletAttack_Exit ) );
		RegistState( (int)Raid001_Monster.eState.RushAttackReady, new StateFunc.EnterFunc( RushAttackReady_Enter ), null, null );
		RegistState( (int)Raid001_Monster.eState.RushAttack, new StateFunc.EnterFunc( RushAttack_Enter ), new StateFunc.UpdateFunc( RushAttack_Update ), new StateFunc.ExitFunc( RushAttack_Exit ) );
		RegistState( (int)Raid001_Monster.eState.ShootAttack, new StateFunc.EnterFunc( ShootAttack_Enter ), null, new StateFunc.ExitFunc( ShootAttack_Exit ) );
		RegistState( (int)Raid001_Monster.eState.MonSpawn, new StateFunc.EnterFunc( MonSpawn_Enter ), null, null );
		RegistState( (int)Raid001_Monster.eState.SpecialAttack, new StateFunc.EnterFunc( SpecialAttack_Enter ), null, null );

		RegistState( (int)Raid001_Monster.eState.JumpOut, new StateFunc.EnterFunc( JumpOut_Enter ), new StateFunc.UpdateFunc( JumpOut_Update ), null );
		RegistState( (int)Raid001_Monster.eState.OutIdle, new StateFunc.EnterFunc( OutIdle_Enter ), new StateFunc.UpdateFunc( OutIdle_Update ), null );
		RegistState( (int)Raid001_Monster.eState.JumpIn, new StateFunc.EnterFunc( JumpIn_Enter ), new StateFunc.UpdateFunc( JumpIn_Update ), null );
		RegistState( (int)Raid001_Monster.eState.InIdle, new StateFunc.EnterFunc( InIdle_Enter ), new StateFunc.UpdateFunc( InIdle_Update ), null );

		RegistMsgHandler( eCmd.NearAttack, OnMsg_NearAttack );
		RegistMsgHandler( eCmd.DropBulletAttack, OnMsg_DropBulletAttack );
		RegistMsgHandler( eCmd.RushAttack, OnMsg_RushAttack );
		RegistMsgHandler( eCmd.ShootAttack, OnMsg_ShootAttack );
		RegistMsgHandler( eCmd.MonSpawnStart, OnMsg_MonSpawnStart );
		RegistMsgHandler( eCmd.JumpOut, OnMsg_JumpOut );
		RegistMsgHandler( eCmd.JumpIn, OnMsg_JumpIn );

		// The jump hit callbacks fire at fixed points in the JumpOut and JumpIn clips.
		// JumpIn_Enter also plays the "JumpOut" clip, so OnJumpOutHit fires during the JumpIn
		// state too.
		RegistAniEvt("JumpOut", "OnJumpOutHit", 0.53f);
		RegistAniEvt("JumpIn", "OnJumpInHit", 0.26f);
		
		// OnSkillEnd is registered at each clip's full length and OnSkillOn at the skill's hit
		// time. The clip must exist on m_FBX.animation, because GetClip(...).length is read here.
		RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_RangeAttackSkill.m_SkillAniName ).length );
		RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime );

		RegistAniEvt( m_DropBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_DropBulletSkill.m_SkillAniName ).length );
		RegistAniEvt( m_DropBulletSkill.m_SkillAniName, "OnSkillOn", m_DropBulletSkill.m_SkillHitTime );

		// The rush has no OnSkillOn. Its only OnSkillEnd hangs on the ready clip, which exists
		// only when a ready animation name is set. Without one, RushAttackReady_Enter switches
		// straight to RushAttack and the rush ends by timer.
		if( m_RushAttackSkill.m_ReadyAniName.Length > 0 )
		{
			RegistAniEvt( m_RushAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_RushAttackSkill.m_ReadyAniName ).length );
		}

		RegistAniEvt( m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_ShootBulletSkill.m_SkillAniName ).length );
		RegistAniEvt( m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime );

		RegistAniEvt( m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_MonSpawnSkill.m_SkillAniName ).length );
		RegistAniEvt( m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime );

		RegistAniEvt( m_SpecialAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_SpecialAttackSkill.m_SkillAniName ).length );
		RegistAniEvt( m_SpecialAttackSkill.m_SkillAniName, "OnSkillOn", m_SpecialAttackSkill.m_SkillHitTime );
	}

	/// <summary>
	/// Resets per-spawn state. m_BasePos keeps the spawn point for the jump and special-attack
	/// logic.
	/// </summary>
	public override void Enable( Vector3 pos )
	{
		base.Enable( pos );

		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;

		m_RushTimeMax = 0f;
		m_RushAttEff = null;

		m_BasePos = pos;
	}

	public Vector3 GetBasePos()
	{
		return m_BasePos;
	}

	/// <summary>
	/// Replaces the STF, SLD, DWN and STN reaction types with Min. Every other type goes to the
	/// base rule.
	/// </summary>
	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		if( srcType == EnumDefine.AttackedEffT.STF )
		{
			return EnumDefine.AttackedEffT.Min;
		}
		else if( srcType == EnumDefine.AttackedEffT.SLD )
		{
			return EnumDefine.AttackedEffT.Min;
		}
		else if( srcType == EnumDefine.AttackedEffT.DWN )
		{
			return EnumDefine.AttackedEffT.Min;
		}
		else if( srcType == EnumDefine.AttackedEffT.STN )
		{
			return EnumDefine.AttackedEffT.Min;
		}

		return base.ResearchAttEffType( srcType );
	}

	/// <summary>
	/// Refuses hits while shooting, during the special attack and in all four jump states. Any
	/// other state defers to the base class.
	/// </summary>
	public override bool IsPossibleAttacked()
	{
		if( m_CurState == ( int )Raid001_Monster.eState.ShootAttack )
		{
			return false;
		}
		if( m_CurState == ( int )Raid001_Monster.eState.SpecialAttack )
		{
			return false;
		}
		if( m_CurState == ( int )Raid001_Monster.eState.JumpOut )
		{
			return false;
		}
		if( m_CurState == ( int )Raid001_Monster.eState.OutIdle )
		{
			return false;
		}
		if( m_CurState == ( int )Raid001_Monster.eState.JumpIn )
		{
			return false;
		}
		if( m_CurState == ( int )Raid001_Monster.eState.InIdle )
		{
			return false;
		}
		return base.IsPossibleAttacked();
	}

	#endregion



	#region Skill

	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}

	public DropBulletSkill GetDropBulletSkill()
	{
		return m_DropBulletSkill;
	}

	public RushAttackSkill GetRushAttackSkill()
	{
		return m_RushAttackSkill;
	}

	public ShootBulletSkill GetShootBulletSkill()
	{
		return m_ShootBulletSkill;
	}

	public MonSpawnSkill GetMonSpawnSkill()
	{
		return m_MonSpawnSkill;
	}

	public RangeAttackSkill GetSpecialAttackSkill()
	{
		return m_SpecialAttackSkill;
	}

	/// <summary>
	/// Only plays the skill's sound when an id is set (&gt;= 0). Nothing else happens on a rush hit
	/// here.
	/// </summary>
	public void OnRushAttackHit( _BaseCharacter enemy )
	{
		if( m_RushAttackSkill.m_AttackedSndId >= 0 )
		{
			SndManager.PlaySnd( m_RushAttackSkill.m_AttackedSndId, gameObject );
		}
	}

	#endregion



	#region Anim Event

	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		// Shakes the main camera on Y only when a camera object is registered.
		if( ObjectManager.m_MainCamObj != null)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
		}
	}

	public override void OnDieEvt()
	{
		base.OnDieEvt();
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	/// <summary>
	/// Animation event from the "JumpOut" clip: two sounds, effect 7 at the current position and a
	/// Y camera shake. OnJumpInHit does the same for the "JumpIn" clip.
	/// </summary>
	public void OnJumpOutHit()
	{
		SndManager.PlaySnd(152, this.gameObject);
		SndManager.PlaySnd(22, this.gameObject);
		FxManager.PlayEff(7, this.gameObject.transform.position);
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	public void OnJumpInHit()
	{
		SndManager.PlaySnd(152, this.gameObject);
		SndManager.PlaySnd(22, this.gameObject);
		FxManager.PlayEff(7, this.gameObject.transform.position);
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	/// <summary>
	/// Picks the follow-up state at clip end. Index 2 (rush ready clip) goes to RushAttack, and 3
	/// (shoot) or 5 (special) go to OutIdle. Every other index, including 0, 1 and 4, returns to
	/// Chase. For example, index 3 leaves the boss in OutIdle until a JumpIn message arrives.
	/// </summary>
	public void OnSkillEnd()
	{
		if( m_CurSkillIdx == 2 )
		{
			ChangeState( (int)Raid001_Monster.eState.RushAttack);
		}
		else if( m_CurSkillIdx == 3 )
		{
			ChangeState( (int)Raid001_Monster.eState.OutIdle );
		}
		else if( m_CurSkillIdx == 5 )
		{
			ChangeState( (int)Raid001_Monster.eState.OutIdle );
		}
		else
		{
			ChangeState( (int)CommonState.Chase );
		}
	}

	/// <summary>
	/// Runs at the skill's hit time. Index 2 has no branch, so the rush does nothing here.
	/// </summary>
	public void OnSkillOn()
	{
		if( m_CurSkillIdx == 0 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			if( m_RangeAttackSkill.m_HitEffId >= 0 )
			{
				GameObject eff = FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, gameObject.transform.position);
				eff.SendMessage( "Look", GetDirection() );
				eff.SendMessage("SetEffScale", 2f);
			}

			if( m_RangeAttackSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_RangeAttackSkill.m_HitSndId, gameObject );
			}

			// This fills m_HitEnemys, which is read next and cleared afterward. It is cleared even
			// when the controller is not awake, so the next swing starts from an empty list.
			ResearchRangeSkillHit( ( BaseSphereSkill )m_RangeAttackSkill );

			if( m_Ctrl.IsAwake() && m_HitEnemys.Count > 0 )
			{
				Raid001_MonCtrl monCtrl = ( Raid001_MonCtrl )m_Ctrl;

				for( int hit_i=0; hit_i<m_HitEnemys.Count; hit_i++ )
				{
					monCtrl.OnNearAttackHit( m_HitEnemys[hit_i], m_RangeAttackSkill );
				}
			}

			m_HitEnemys.Clear();
		}
		else if( m_CurSkillIdx == 1 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			if( m_DropBulletSkill.m_HitEffId >= 0 )
			{
				FxManager.PlayEff(m_DropBulletSkill.m_HitEffId, gameObject.transform.position);
			}

			if( m_DropBulletSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_DropBulletSkill.m_HitSndId, gameObject );
			}

			// Only the awake controller spawns the bullets. Otherwise just the local effect and
			// sound play.
			if( m_Ctrl.IsAwake() )
			{
				Raid001_MonCtrl monCtrl = ( Raid001_MonCtrl )m_Ctrl;
				monCtrl.OnDropBulletAttack( m_DropBulletSkill );
			}
		}
		else if( m_CurSkillIdx == 3 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			if( m_ShootBulletSkill.m_HitEffId >= 0 )
			{
				FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position);
			}

			if( m_ShootBulletSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_ShootBulletSkill.m_HitSndId, gameObject );
			}

			if( m_Ctrl.IsAwake() )
			{
				Raid001_MonCtrl monCtrl = ( Raid001_MonCtrl )m_Ctrl;
				monCtrl.OnShootAttack( m_ShootBulletSkill );
			}
		}
		else if( m_CurSkillIdx == 4 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			if( m_MonSpawnSkill.m_HitEffId >= 0 )
			{
				FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position);
			}

			if( m_MonSpawnSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_MonSpawnSkill.m_HitSndId, gameObject );
			}

			if( m_Ctrl.IsAwake() )
			{
				Raid001_MonCtrl monCtrl = ( Raid001_MonCtrl )m_Ctrl;
				monCtrl.OnMonSpawn();
			}
		}
		else if( m_CurSkillIdx == 5 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			if( m_SpecialAttackSkill.m_HitEffId >= 0 )
			{
				GameObject eff = FxManager.PlayEff(m_SpecialAttackSkill.m_HitEffId, gameObject.transform.position);
				eff.SendMessage( "Look", GetDirection() );
				eff.SendMessage("SetEffScale", 2f);
			}
			
			if( m_SpecialAttackSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_SpecialAttackSkill.m_HitSndId, gameObject );
			}

			// Besides the skill effect, effect 135 plays at the spawn point and a screen flash is
			// triggered.
			FxManager.PlayEff(135, GetBasePos());
			FxManager.PlayFlashEff();

			if( m_Ctrl.IsAwake() )
			{
				Raid001_MonCtrl monCtrl = ( Raid001_MonCtrl )m_Ctrl;
				monCtrl.OnSpecialAttack();
			}
		}
	}

	#endregion



	#region Msg Func

	/// <summary>
	/// skillIdx 5 routes to the SpecialAttack state and any other index to NearAttack. In
	/// NearAttack the range skill animation always plays, while OnSkillOn branches on the index.
	/// For example, index 0 runs the sphere hit at m_SkillHitTime and then returns to Chase at clip
	/// end.
	/// </summary>
	public void OnMsg_NearAttack( BaseMsgData baseData )
	{
		NearAttack_MsgData msgData = ( NearAttack_MsgData )baseData;

		gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get(), 0.2f );

		m_AttackTargetPos = msgData.targetPos.Get();

		m_CurSkillIdx = msgData.skillIdx;

		if( m_CurSkillIdx == 5 )
		{
			ChangeState( (int)Raid001_Monster.eState.SpecialAttack );
		}
		else
		{
			ChangeState( (int)Raid001_Monster.eState.NearAttack );
		}
	}

	public void OnMsg_DropBulletAttack( BaseMsgData baseData )
	{
		DropBulletAttack_MsgData msgData = ( DropBulletAttack_MsgData )baseData;

		gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get(), 0.2f );

		m_AttackTargetPos = msgData.targetPos.Get();

		m_CurSkillIdx = msgData.skillIdx;

		ChangeState( (int)Raid001_Monster.eState.DropBulletAttack );
	}

	public void OnMsg_RushAttack( BaseMsgData baseData )
	{
		RushAttack_MsgData msgData = ( RushAttack_MsgData )baseData;

		gameObject.transform.position = msgData.pos.Get();
		// With a ready clip, the boss turns toward the target during wind-up. Without one, it
		// snaps to the sent direction at once, because RushAttack_Update moves along
		// GetDirection().
		if( m_RushAttackSkill.m_ReadyAniName.Length > 0 )
		{
			Turn( msgData.targetPos.Get(), 0.2f );
		}
		else
		{
			Look( msgData.dir.Get() );
		}

		// The rush message carries no skill index, so 2 is fixed here to make OnSkillEnd continue
		// into RushAttack.
		m_CurSkillIdx = 2;
		m_RushTimeMax = msgData.timeMax;

		ChangeState( (int)Raid001_Monster.eState.RushAttackReady );
	}

	public void OnMsg_ShootAttack( BaseMsgData baseData )
	{
		ShootAttack_MsgData msgData = ( ShootAttack_MsgData )baseData;

		gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get(), 0.2f );

		m_AttackTargetPos = msgData.targetPos.Get();

		m_CurSkillIdx = msgData.skillIdx;

		ChangeState( (int)Raid001_Monster.eState.ShootAttack );
	}

	public void OnMsg_MonSpawnStart( BaseMsgData baseData )
	{
		MonSpawnStart_MsgData msgData = ( MonSpawnStart_MsgData )baseData;

		gameObject.transform.position = msgData.pos.Get();
		Look( msgData.dir.Get() );

		// Fixed index 4 selects the spawn branch in OnSkillOn and the Chase branch in OnSkillEnd.
		m_CurSkillIdx = 4;

		ChangeState( (int)Raid001_Monster.eState.MonSpawn );
	}

	public void OnMsg_JumpOut( BaseMsgData baseData )
	{
		JumpOut_MsgData msgData = ( JumpOut_MsgData )baseData;

		gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get() , 0.2f );

		m_AttackTargetPos = msgData.targetPos.Get();

		ChangeState( (int)Raid001_Monster.eState.JumpOut );
	}

	public void OnMsg_JumpIn( BaseMsgData baseData )
	{
		JumpIn_MsgData msgData = ( JumpIn_MsgData )baseData;

		gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get(), 0.2f );

		m_AttackTargetPos = msgData.targetPos.Get();

		ChangeState((int)Raid001_Monster.eState.JumpIn);
	}

	#endregion



	#region Common State Func

	public override void Advent_Enter( StateParam param )
	{
		base.Advent_Enter( param );

		// Keeps the near-attack hit volume off when the boss appears or goes idle.
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter( param );

		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	public void NearAttack_Enter( StateParam param )
	{
		// Collision with heroes stays off for the whole swing and is restored in NearAttack_Exit.
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, true );

		PlayAni( m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed );

		if( m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
		{
			PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
		}
	}

	public void NearAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, false );

		// Stopping the animation on exit keeps the pending OnSkillOn and OnSkillEnd events from
		// firing once the state has been left early.
		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}



	public void DropBulletAttack_Enter( StateParam param )
	{
		SndManager.PlaySnd(151, this.gameObject);
		PlayAni( m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed );
	}

	public void DropBulletAttack_Exit()
	{
		m_FBX.animation.Stop();
	}



	public void RushAttackReady_Enter( StateParam param )
	{
		// An empty ready name skips wind-up entirely and rushes at once.
		if( m_RushAttackSkill.m_ReadyAniName.Length > 0 )
		{
			PlayAni( m_RushAttackSkill.m_ReadyAniName, 0.2f, false );

			if( m_RushAttackSkill.m_ReadySndId >=0 )
				SndManager.PlaySnd(m_RushAttackSkill.m_ReadySndId, gameObject);

			if( m_RushAttackSkill != null && m_RushAttackSkill.m_ShowRangeEff)
			{
				PlayAttackRangeEff(gameObject, EnumDefine.SkillRangeT.Min);
			}
		}
		else
		{
			ChangeState( (int)Raid001_Monster.eState.RushAttack );
		}
	}



	public void RushAttack_Enter( StateParam param )
	{
		// The boss passes through heroes while rushing, and RushAttack_Exit restores collision.
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, true );

		if( m_RushAttackSkill.m_HitEffId >= 0 )
		{
			m_RushAttEff = FxManager.PlayEff(m_RushAttackSkill.m_HitEffId, gameObject.transform.position);
			m_RushAttEff.SendMessage("Look", GetDirection());
			// Parenting makes the effect travel with the boss for the length of the rush.
			m_RushAttEff.transform.parent = gameObject.transform;
		}

		if( m_RushAttackSkill.m_HitSndId >= 0 )
		{
			SndManager.PlaySnd( m_RushAttackSkill.m_HitSndId, gameObject );
		}

		PlayAni( m_RushAttackSkill.m_SkillAniName, 0.2f, false, m_RushAttackSkill.m_SkillAniSpeed );
	}

	/// <summary>
	/// The rush lasts m_RushTimeMax seconds of accumulated delta. A value of 0 or less ends it on
	/// the first update.
	/// </summary>
	public void RushAttack_Update( float delta )
	{
		m_StateTimer += delta;
		if( m_StateTimer >= m_RushTimeMax )
		{
			ChangeState( (int)CommonState.Chase );
			return;
		}

		// The rush runs at three times the base move speed. With a base MS of 4, velocity is 12
		// along the facing each update.
		float baseMoveSpeed = GetStatusBase( EnumDefine.BaseStatT.MS ) * 3;

		rigidbody.velocity = GetDirection() * baseMoveSpeed;
	}

	public void RushAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, false );

		FxManager.StopEff( m_RushAttEff );
	}



	public void ShootAttack_Enter( StateParam param )
	{
		PlayAni( m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed );
	}

	public void ShootAttack_Exit()
	{
		m_FBX.animation.Stop();
	}



	public void MonSpawn_Enter( StateParam param )
	{
		// Plays at fixed speed 1 rather than the skill's m_SkillAniSpeed.
		PlayAni( m_MonSpawnSkill.m_SkillAniName, 0.2f, false ,1f);
	}



	public void SpecialAttack_Enter( StateParam param )
	{
		PlayAni( m_SpecialAttackSkill.m_SkillAniName, 0.2f, false, m_SpecialAttackSkill.m_SkillAniSpeed );
	}

	public void JumpOut_Enter(StateParam param)
	{
		PlayAni("JumpOut", 0.2f,false,1f);

		// Shadow and capsule collider stay off from here until InIdle_Enter turns them back on.
		m_Shadow.SetActive(false);
		m_CapsuleCol.enabled = false;
	}

	public void JumpOut_Update(float delta)
	{
		m_StateTimer += delta;

		// After 1 second the boss lands at the message's target position. It faces the spawn
		// point, shakes the camera, switches camera mode to 1 and waits in OutIdle.
		if(m_StateTimer >= 1f)
		{
			
			gameObject.transform.position = m_AttackTargetPos;
			Turn(m_BasePos,0.1f);
			
			FxManager.PlayEff(7, gameObject.transform.position);
			
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			
			StageManager.ChangeCamMod(1, 0.3f);
			
			ChangeState((int)Raid001_Monster.eState.OutIdle, null);
			return;
		}
	}

	public void OutIdle_Enter(StateParam param)
	{
		// Tells the awake controller the jump out has finished. This state is also reached from
		// OnSkillEnd after the shoot and special attacks.
		if( m_Ctrl.IsAwake() )
		{
			Raid001_MonCtrl monCtrl = ( Raid001_MonCtrl )m_Ctrl;
			monCtrl.OnJumpOutEnd();
		}
		PlayAni("Idle", 0.2f, false, 1f);
	}

	/// <summary>
	/// Left empty on purpose, so the boss stays in OutIdle until a message such as JumpIn changes
	/// state.
	/// </summary>
	public void OutIdle_Update(float delta)
	{
	}

	public void JumpIn_Enter(StateParam param)
	{
		PlayAni("JumpOut", 0.2f, false, 1f);

	}

	public void JumpIn_Update(float delta)
	{
		m_StateTimer += delta;
		
		// After 1 second of the take-off clip, the landing happens in InIdle.
		if(m_StateTimer >= 1f)
		{
			
			ChangeState((int)Raid001_Monster.eState.InIdle, null);
			return;
		}
	}

	public void InIdle_Enter(StateParam param)
	{
		// Landing point is the target sent with the JumpIn message.
		gameObject.transform.position = m_AttackTargetPos;
		
		
		PlayAni("JumpIn", 0.2f, false, 1f);
		
		// Camera mode returns to 0, undoing the mode 1 set in JumpOut_Update.
		StageManager.ChangeCamMod(0, 0.3f);
		
		
		m_Shadow.SetActive(true);
		m_CapsuleCol.enabled = true;
	}

	public void InIdle_Update(float delta)
	{
		m_StateTimer += delta;
		// After 0.5 seconds on the ground, the boss resumes chasing.
		if(m_StateTimer >= 0.5f)
		{
			ChangeState((int)CommonState.Chase, null);
			return;
		}
	}

	#endregion
}

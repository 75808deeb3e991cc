/*
 * Runs a boss monster with four attack skills and a power-up sequence, each a state entered from a
 * received message. Each handler moves the monster to the sent position and facing, stores the
 * active skill in m_CurSkillIdx, then changes state. The state's enter method plays an animation,
 * and animation events registered in Init call OnSkillOn at the skill's hit time and OnSkillEnd at
 * the clip's end. Both callbacks branch on m_CurSkillIdx, so the index must be set before the
 * state change. Rush and floor-spawn attacks end on timers, and the power-up clip calls PowerUp,
 * which raises the level and can end the event.
 */
using UnityEngine;

public class PosAdvent002_Monster : _BaseMonster
{
	//=========================================================
	public enum eState
	{
		/// <summary>
		/// These IDs go through RegistState and ChangeState alongside eStateDefine values such as
		/// Idle, numbering upward from 15.
		/// </summary>
		RangeAttack = 15,
		RushAttackReady,
		RushAttack,
		ShootMultiBullet,
		SpawnFloorTypeBulletReady,
		SpawnFloorTypeBullet,
		PowerUpAdvent,
		
		Max,
	}
	
	//=========================================================
	public float               m_PowerUpHitTime = 0f;
	public float               m_AttackSight = 0f;
	public float               m_ChaseSight = 0f;
	public int                 m_NormalWarningTextId = 0;
	public int                 m_FinishWarningTextId = 0;
	
	public GameObject          m_RangeAttackSkillObj = null;
	public GameObject          m_RushAttackSkillObj = null;
	public GameObject          m_ShootMultiBulletSkillObj = null;
	public GameObject          m_SpawnFloorTypeBulletSkillObj = null;
	
	protected RangeAttackSkill      m_RangeAttackSkill = null;
	protected RushAttackSkill       m_RushAttackSkill = null;
	protected ShootBulletSkill      m_ShootMultiBulletSkill = null;
	protected FloorTypeMonSpawnSkill  m_SpawnFloorTypeBulletSkill = null;
	
	protected Vector3          m_AttackTargetPos = Vector3.zero;
	/// <summary>
	/// Active skill: 0 near, 1 rush, 2 shoot (sent in the shoot message), 3 floor spawn; OnSkillOn
	/// and OnSkillEnd branch on this value.
	/// </summary>
	protected int              m_CurSkillIdx = 0;
	
	
	/// <summary>
	/// Position passed to Enable, returned unchanged by GetBasePos.
	/// </summary>
	protected Vector3          m_BasePos = Vector3.zero;
	protected int              m_AttackCnt = 0;
	
	
	/// <summary>
	/// Rush duration from the rush message; RushAttack_Update returns to Idle once the state timer
	/// reaches it.
	/// </summary>
	protected float            m_RushTimeMax = 0f;
	protected GameObject       m_RushAttEff = null;
	
	/// <summary>
	/// Power level, held in 0..GeneralDefine.m_MaxPosAdventPowerLv after each PowerUp and used as
	/// the index into EnumDefine.PosAdventEffIDs.
	/// </summary>
	protected int              m_CurPowerLv = 0;
	
	/// <summary>
	/// Floor-spawn duration from its message, checked by SpawnFloorTypeBullet_Update.
	/// </summary>
	protected float            m_SpawnTimeMax = 0f;
	
	public int                 m_PowerUPHitSndId = -1;
	
	public bool                m_bUseFinishAttack = true;
	/// <summary>
	/// Level that PowerUp compares the unclamped level against, only while m_bUseFinishAttack is
	/// set.
	/// </summary>
	public int                 m_FinishAttackPowerLv = GeneralDefine.m_MaxPosAdventPowerLv;
	//=========================================================
	public override void Init( int uid )
	{
		base.Init( uid );
		
		// Each skill object must carry the matching component, and each skill is initialised
		// before its animation names and hit times are read for the event registrations below.
		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeAttackSkill.Init();	
		
		m_RushAttackSkill = m_RushAttackSkillObj.GetComponent<RushAttackSkill>();
		m_RushAttackSkill.Init();		
		
		m_ShootMultiBulletSkill = m_ShootMultiBulletSkillObj.GetComponent<ShootBulletSkill>();
		m_ShootMultiBulletSkill.Init();
		
		m_SpawnFloorTypeBulletSkill = m_SpawnFloorTypeBulletSkillObj.GetComponent<FloorTypeMonSpawnSkill>();
		m_SpawnFloorTypeBulletSkill.Init();
		
		// RangeAttack uses the NearAttack handlers; states with a null update leave only through
		// animation events or an immediate ChangeState in their enter method.
		RegistState( (int)eState.RangeAttack, NearAttack_Enter, null, NearAttack_Exit );
		RegistState( (int)eState.RushAttackReady, RushAttackReady_Enter, null, RushAttackReady_Exit );
		RegistState( (int)eState.RushAttack, RushAttack_Enter, RushAttack_Update, RushAttack_Exit );
		RegistState( (int)eState.ShootMultiBullet, ShootMultiBullet_Enter, null, ShootMultiBullet_Exit );
		RegistState( (int)eState.SpawnFloorTypeBulletReady, SpawnFloorTypeBulletReady_Enter, null, null );
		RegistState( (int)eState.SpawnFloorTypeBullet, SpawnFloorTypeBullet_Enter, SpawnFloorTypeBullet_Update, null );
		RegistState( (int)eState.PowerUpAdvent, PowerUpAdvent_Enter, null, null );
		
		RegistMsgHandler( eCmd.NearAttack, OnMsg_NearAttack );
		RegistMsgHandler( eCmd.RushAttack, OnMsg_RushAttack );
		RegistMsgHandler( eCmd.ShootAttack, OnMsg_ShootAttack );
		RegistMsgHandler( eCmd.FloorTypeMonSpawn, OnMsg_FloorTypeMonSpawnStart );
		RegistMsgHandler( eCmd.PowerUpAdvent, OnMsg_PowerUpAdvent );
		
		// The PowerUp clip calls OnPowerUpHit at m_PowerUpHitTime and OnPowerUpEnd at its full
		// length.
		RegistAniEvt( "PowerUp", "OnPowerUpHit", m_PowerUpHitTime );
		RegistAniEvt( "PowerUp", "OnPowerUpEnd", m_FBX.animation.GetClip("PowerUp").length );
		
		// Near and shoot skill clips get OnSkillEnd at clip end and OnSkillOn at the hit time; the
		// rush and floor-spawn skill clips get no events because their states end on timers.
		RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_RangeAttackSkill.m_SkillAniName ).length );
		RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime );
		
		// Ready-clip events exist only when a ready animation is named; otherwise the ready states
		// jump straight to the attack state in their enter methods.
		if( m_RushAttackSkill.m_ReadyAniName.Length > 0 )
		{
			RegistAniEvt( m_RushAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_RushAttackSkill.m_ReadyAniName ).length );
		}
		
		RegistAniEvt( m_ShootMultiBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_ShootMultiBulletSkill.m_SkillAniName ).length );
		RegistAniEvt( m_ShootMultiBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootMultiBulletSkill.m_SkillHitTime );
		
		if( m_SpawnFloorTypeBulletSkill.m_ReadyAniName.Length > 0 )
		{
			RegistAniEvt( m_SpawnFloorTypeBulletSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip( m_SpawnFloorTypeBulletSkill.m_ReadyAniName ).length );
		}
		
		
	}
	
	//=========================================================
	public override void Enable( Vector3 pos )
	{
		base.Enable( pos );
		
		// Resets per-spawn state, so a reused monster starts at level 0 with no stale target,
		// timers, skill index or rush effect.
		m_AttackTargetPos = Vector3.zero;	
		
		m_CurSkillIdx = 0;
		
		m_BasePos = pos;
		
		m_AttackCnt = 0;
		
		m_RushTimeMax = 0f;
		m_RushAttEff = null;
		
		m_SpawnTimeMax = 0f;
		
		m_CurPowerLv = 0;
	}
	
	//=========================================================
	public Vector3 GetBasePos()
	{
		return m_BasePos;
	}
	
	//=========================================================
	public int GetPowerLevel()
	{
		return m_CurPowerLv;
	}
	
	//=========================================================	
	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// These four incoming reaction types map to Min instead of reaching the base mapping; any
		// other type gets the base result.
		if( srcType == EnumDefine.AttackedEffT.STF ) return EnumDefine.AttackedEffT.Min;
		if( srcType == EnumDefine.AttackedEffT.SLD ) return EnumDefine.AttackedEffT.Min;
		
		if( srcType == EnumDefine.AttackedEffT.DWN ) return EnumDefine.AttackedEffT.Min;
		if( srcType == EnumDefine.AttackedEffT.STN ) return EnumDefine.AttackedEffT.Min;
		
		return base.ResearchAttEffType( srcType );
	}
	
	//=========================================================	
	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}
	
	//=========================================================
	public RushAttackSkill GetRushAttackSkill()
	{
		return m_RushAttackSkill;
	}
	
	//=========================================================
	public ShootBulletSkill GetShootMultiBulletSkill()
	{
		return m_ShootMultiBulletSkill;
	}
	
	//=========================================================
	public FloorTypeMonSpawnSkill GetSpawnFloorTypeBulletSkill()
	{
		return m_SpawnFloorTypeBulletSkill;
	}
	
	//=========================================================
	public void ChangeBodyEff()
	{
		// Guards the table index; after the clamp in PowerUp this returns only when the table has
		// fewer entries than the maximum level plus one.
		if( m_CurPowerLv >= EnumDefine.PosAdventEffIDs.Length ) return;
		
		int bodyEffId = EnumDefine.PosAdventEffIDs[ m_CurPowerLv ];
		
		// In the lobby scene the table ID is replaced by the converted lobby ID.
		if( PlayHelper.IsLobbyScene() )
		{
			bodyEffId = PlayHelper.ConvertMonBodyEffInLobby( EnumDefine.PosAdventEffIDs[ m_CurPowerLv ] );
		}
		
		GameObject eff = FxManager.PlayEff( bodyEffId, Vector3.zero );
		// The previous level's effect is stopped only once the new one exists, so a failed spawn
		// leaves the old effect showing.
		if( eff == null ) return;
		
		// Removes the effect with the previous level's ID from the children of m_DummyCenter.
		FxManager.StopChildEffs( m_DummyCenter.gameObject, EnumDefine.PosAdventEffIDs[ m_CurPowerLv -1 ] );
		
		// The effect is scaled to twice the body range by message, then parented under
		// m_DummyCenter with its local transform reset to origin, identity and unit scale.
		eff.SendMessage( "SetEffScale", m_BodyRange * 2.0 );
	
		eff.transform.parent = m_DummyCenter;
		eff.transform.localPosition = Vector3.zero;
		eff.transform.localRotation = Quaternion.identity;
		
		eff.transform.localScale = Vector3.one;

	}	
	
	//=========================================================
	public void PowerUp()
	{
		m_CurPowerLv++;

		// Checked before the clamp below, so with m_FinishAttackPowerLv equal to the max level,
		// the event ends only on the power-up after the max is reached, when the unclamped level
		// is max + 1. The end fells the heroes and clears the stage once, which brings the run's
		// result (GameScene_Result: PosAdventEnd as a clear, then PF_PosAdventResultUI).
		if( m_CurPowerLv > m_FinishAttackPowerLv && m_bUseFinishAttack )
		{
			PosAdventManager.SetPosAdventGameEnd( true );
			if( PlayHelper.IsStageClear() == false )
				PlayHelper.StageClear();
		}
		
		// Notices use the unclamped level: exactly the maximum shows the finish warning, while
		// lower levels, or any level when the finish attack is off, show the normal one. With the
		// finish attack on, a level of max + 1 matches neither branch, so that power-up shows no
		// notice.
		if( m_CurPowerLv == GeneralDefine.m_MaxPosAdventPowerLv && m_bUseFinishAttack )
		{
			if( m_FinishWarningTextId > 0 )
			{
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.TOP2, m_FinishWarningTextId, 3f );
			}
		}
		else if( m_CurPowerLv < GeneralDefine.m_MaxPosAdventPowerLv || !m_bUseFinishAttack )
		{
			if( m_NormalWarningTextId > 0 )
			{
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.TOP2, m_NormalWarningTextId, 3f );
			}
		}
		
		
		// Keeps the effect index and status level in range; with maximum M, a power-up from M
		// gives M + 1 above and M again here.
		m_CurPowerLv = Mathf.Clamp( m_CurPowerLv, 0, GeneralDefine.m_MaxPosAdventPowerLv );
		
		ChangeBodyEff();
		
		SetPosAdventPowerUpStatus( m_CurPowerLv );
		
		
		if( m_PowerUPHitSndId >= 0 )
		{
			SndManager.PlaySnd( m_PowerUPHitSndId );
		}
		
		
		// Ctrl
		if( m_Ctrl.IsAwake() )
		{
			// The controller re-ranks its skills for the new level, and is told only while it is
			// awake.
			PosAdvent002_MonCtrl ctrl = (PosAdvent002_MonCtrl)m_Ctrl;
			ctrl.RefreshSkillPriority();
		}
	}
	
	//=========================================================
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		
		// The shake needs the main camera object; the camera mode change runs either way.
		if( ObjectManager.m_MainCamObj != null )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );	
		}
		
		StageManager.ChangeCamMod( 0, 0.3f );
	}
	
	//=========================================================
	public override void OnDieEvt()
	{
		base.OnDieEvt();
		
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );	
	}
	
	//=========================================================
	public void OnPowerUpHit()
	{
		PowerUp();
	}

	//=========================================================
	public void OnPowerUpEnd()
	{
		// Called at the end of the PowerUp clip, returning the monster to Idle.
		ChangeState( (int)eStateDefine.Idle );
	}
	
	//=========================================================
	public void OnRushAttackHit( _BaseCharacter enemy )
	{
		// Plays only the skill's attacked sound; the hit enemy is not used here.
		if( m_RushAttackSkill.m_AttackedSndId >= 0 )
		{
			SndManager.PlaySnd( m_RushAttackSkill.m_AttackedSndId, gameObject );
		}			
	}
	
	//=========================================================
	public void OnSkillEnd()
	{
		// The end of a ready clip leads into the attack for rush (1) and floor spawn (3); the end
		// of any other skill clip, near or shoot, returns to Idle.
		if( m_CurSkillIdx == 1 )
		{
			ChangeState( (int)eState.RushAttack );		
		}
		else if( m_CurSkillIdx == 3 )
		{
			ChangeState( (int)eState.SpawnFloorTypeBullet );
		}
		else
		{
			ChangeState( (int)eStateDefine.Idle );		
		}
	}

	//=========================================================
	public void OnSkillOn()
	{
		// Near hit: the effect faces the monster's direction at double scale, then
		// ResearchRangeSkillHit runs before m_HitEnemys is read.
		if( m_CurSkillIdx == 0 ) // NearAttack
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
			
			if( m_RangeAttackSkill.m_HitEffId >= 0 )
			{
				GameObject attEff = FxManager.PlayEff( m_RangeAttackSkill.m_HitEffId, gameObject.transform.position );
				attEff.SendMessage( "Look", GetDirection() );		
				attEff.SendMessage( "SetEffScale", 2f );
			}
		 	
			if( m_RangeAttackSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_RangeAttackSkill.m_HitSndId, gameObject );				
			}
			
			ResearchRangeSkillHit( m_RangeAttackSkill );
			
			// Each collected enemy is reported to the controller while it is awake; the list is
			// cleared either way, so the next swing starts empty.
			if( m_Ctrl.IsAwake() )
			{
				if( m_HitEnemys.Count > 0 )
				{
					PosAdvent002_MonCtrl ctrl = (PosAdvent002_MonCtrl)m_Ctrl;
					for( int i = 0; i < m_HitEnemys.Count; ++i )
					{
						ctrl.OnNearAttackHit( m_HitEnemys[i], m_RangeAttackSkill );
					}
				}
			}
			m_HitEnemys.Clear();
		}
		else if( m_CurSkillIdx == 2 ) // ShootAttack
		{
			// Shoot hit: this side plays the shake, effect and sound, and hands the skill to the
			// controller's OnShootAttackHit when it is awake.
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
			
			if( m_ShootMultiBulletSkill.m_HitEffId >= 0 )
			{
				FxManager.PlayEff( m_ShootMultiBulletSkill.m_HitEffId, gameObject.transform.position );	
			}
			
			if( m_ShootMultiBulletSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_ShootMultiBulletSkill.m_HitSndId, gameObject );			
			}
			
			if( m_Ctrl.IsAwake() )
			{
				PosAdvent002_MonCtrl ctrl = (PosAdvent002_MonCtrl)m_Ctrl;
				ctrl.OnShootAttackHit( m_ShootMultiBulletSkill );
			}
		}
	}
	
	//=========================================================
	public void OnMsg_NearAttack( BaseMsgData baseData )
	{
		// Position and target come from the message, but RangeAttack is entered only for skill
		// index 0; other indices update position, facing, target and index only.
		NearAttack_MsgData msgData = (NearAttack_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get(), 0.2f );
		
		m_AttackTargetPos = msgData.targetPos.Get();	
		
		m_CurSkillIdx = msgData.skillIdx;

		if( m_CurSkillIdx  == 0 ) // Near
		{
			ChangeState( (int)eState.RangeAttack );		
		}	
	}
	
	//=========================================================
	public void OnMsg_RushAttack( BaseMsgData baseData )
	{
		RushAttack_MsgData  msgData = (RushAttack_MsgData)baseData;
		
		gameObject.transform.position = msgData.pos.Get();
		
		// With a ready clip the monster turns toward the target over time; without one it faces
		// dir at once, since the rush starts immediately.
		if( m_RushAttackSkill.m_ReadyAniName.Length > 0 )
		{
			Turn( msgData.targetPos.Get(), 0.2f );
		}
		else
		{
			Look( msgData.dir.Get() );
		}
		
		// Index 1 makes OnSkillEnd move from the ready clip into RushAttack.
		m_CurSkillIdx = 1;
		m_RushTimeMax = msgData.timeMax;
			
		ChangeState( (int)eState.RushAttackReady );			
	}
	
	//=========================================================
	public void OnMsg_ShootAttack( BaseMsgData baseData )
	{
		ShootAttack_MsgData msgData = (ShootAttack_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get(), 0.2f );
		
		m_AttackTargetPos = msgData.targetPos.Get();	
		
		m_CurSkillIdx = msgData.skillIdx;

		ChangeState( (int)eState.ShootMultiBullet );				
	}
	
	//=========================================================
	public void OnMsg_FloorTypeMonSpawnStart( BaseMsgData baseData )
	{
		FloorTypeMonSpawn_MsgData msgData = (FloorTypeMonSpawn_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();	
		Look( msgData.dir.Get() );
		
		m_SpawnTimeMax = msgData.spawnTimeMax;		
		
		// Index 3 makes OnSkillEnd move from the ready clip into SpawnFloorTypeBullet.
		m_CurSkillIdx = 3;
		
		ChangeState( (int)eState.SpawnFloorTypeBulletReady );				
	}
	
	//=========================================================
	public void OnMsg_PowerUpAdvent( BaseMsgData baseData )
	{
		PowerUpAdvent_MsgData msgData = (PowerUpAdvent_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();	
		Look( msgData.dir.Get() );
		
		ChangeState( (int)eState.PowerUpAdvent );				
	}
	
	//=========================================================
	public override void Advent_Enter( StateParam param )
	{
		base.Advent_Enter( param );
		
		// Keeps the range skill's sphere collider off outside the near attack; Idle_Enter and
		// NearAttack_Exit do the same.
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	//=========================================================
	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter( param );
		
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	//=========================================================
	public void NearAttack_Enter( StateParam param )
	{
		// Hero collisions are ignored for the swing and restored in NearAttack_Exit.
		PlayHelper.IgnoreCollisionToHeros( gameObject, true );		
		
		PlayAni( m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed );
		
		if( m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff )
		{
			PlayAttackRangeEff( m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE );
		}
		
	} 	
	
	//=========================================================
	public void NearAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros( gameObject, false );
		
		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	//=========================================================
	public void RushAttackReady_Enter( StateParam param )
	{
		if( m_RushAttackSkill.m_ReadyAniName.Length > 0 )
		{
			PlayAni( m_RushAttackSkill.m_ReadyAniName, 0.2f, false, 1f );
			if( m_RushAttackSkill.m_ReadySndId >= 0 )
			{
				SndManager.PlaySnd( m_RushAttackSkill.m_ReadySndId, gameObject );	
			}
			
			if( m_RushAttackSkill != null && m_RushAttackSkill.m_ShowRangeEff )
			{
				PlayAttackRangeEff( gameObject, EnumDefine.SkillRangeT.Min );
			}
		}
		else
		{
			// With no ready clip, the state goes straight to the rush, so no OnSkillEnd is needed.
			ChangeState( (int)eState.RushAttack );
		}			
	}
	
	//=========================================================
	public void RushAttackReady_Exit()
	{
	}	
	
	//=========================================================
	public void RushAttack_Enter( StateParam param )
	{
		// Hero collisions are ignored for the rush; the effect is parented to the monster so it
		// travels with it, and kept for RushAttack_Exit to stop.
		PlayHelper.IgnoreCollisionToHeros( gameObject, true );
		
		if( m_RushAttackSkill.m_HitEffId >= 0 )
		{
			m_RushAttEff = FxManager.PlayEff( m_RushAttackSkill.m_HitEffId, gameObject.transform.position );
			m_RushAttEff.SendMessage( "Look", GetDirection() );	
			m_RushAttEff.transform.parent = gameObject.transform;
		}
		
		if( m_RushAttackSkill.m_HitSndId >= 0 )
		{
			SndManager.PlaySnd( m_RushAttackSkill.m_HitSndId, gameObject );				
		}
		
		PlayAni( m_RushAttackSkill.m_SkillAniName, 0.2f, false, m_RushAttackSkill.m_SkillAniSpeed );
	}
	
	//=========================================================
	public void RushAttack_Update( float delta )
	{
		// The timer is checked first, so the frame that reaches m_RushTimeMax switches to Idle
		// without setting velocity.
		m_StateTimer += delta;
		if( m_StateTimer >= m_RushTimeMax )
		{
			ChangeState( (int)eStateDefine.Idle );	
			return;
		}
		
		// Velocity is set every frame to three times the base move speed along the facing; for
		// example, a move speed of 2 gives 6 units per second.
		float movePow = GetStatusBase( EnumDefine.BaseStatT.MS ) * 3f;
		rigidbody.velocity = GetDirection() * movePow;
	}
	
	//=========================================================
	public void RushAttack_Exit()
	{
		// Restores hero collisions and stops the rush effect, whether the rush ended on time or
		// the state was changed early.
		PlayHelper.IgnoreCollisionToHeros( gameObject, false );
		
		FxManager.StopEff( m_RushAttEff );
	}
	
	//=========================================================
	public void ShootMultiBullet_Enter( StateParam param )
	{
		PlayAni( m_ShootMultiBulletSkill.m_SkillAniName, 0.2f, false, m_ShootMultiBulletSkill.m_SkillAniSpeed );
	}
	
	//=========================================================
	public void ShootMultiBullet_Exit()
	{
		// Stops the shoot clip when the state is left, including an early exit.
		m_FBX.animation.Stop();
	}	
	
	//=========================================================
	public void SpawnFloorTypeBulletReady_Enter( StateParam param )
	{
		if( m_SpawnFloorTypeBulletSkill.m_ReadyAniName.Length > 0 )
		{
			PlayAni( m_SpawnFloorTypeBulletSkill.m_ReadyAniName, 0.2f, false, 1f );
			if( m_SpawnFloorTypeBulletSkill.m_ReadySndId >= 0 )
			{
				SndManager.PlaySnd( m_SpawnFloorTypeBulletSkill.m_ReadySndId, gameObject );	
			}
		}
		else
		{
			ChangeState( (int)eState.SpawnFloorTypeBullet );
		}	
	}

	//=========================================================
	public void SpawnFloorTypeBullet_Enter( StateParam param )
	{
		// This clip has no events; SpawnFloorTypeBullet_Update ends the state once m_SpawnTimeMax
		// is reached.
		PlayAni( m_SpawnFloorTypeBulletSkill.m_SkillAniName, 0.2f, false, m_SpawnFloorTypeBulletSkill.m_SkillAniSpeed );
	}
	
	//=========================================================
	public void SpawnFloorTypeBullet_Update( float delta )
	{
		m_StateTimer += delta;
		if( m_StateTimer >= m_SpawnTimeMax )
		{
			ChangeState( (int)eStateDefine.Idle );	
			return;
		}
	}
	
	//=========================================================
	public void PowerUpAdvent_Enter( StateParam param )
	{
		// Debuffs are cleared before the PowerUp clip starts, and that clip's events drive
		// OnPowerUpHit and OnPowerUpEnd.
		RemoveAllDebuffs();
		
		PlayAni( "PowerUp", 0.2f, false, 1f );
	}
}

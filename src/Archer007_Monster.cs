/*
 * Runs three skills for this monster: a bullet shot, a bullet drop and a monster spawn. Each skill
 * starts from its own command message, which places and turns the monster, sets m_CurSkillIdx and
 * enters a state whose Enter plays the skill animation. Timing comes from animation events rather
 * than per-frame updates. OnSkillOn fires at the skill's hit time and plays the effect, sound and
 * camera shake, then tells the controller. OnSkillEnd fires at the end of the clip and returns to
 * Idle. Because all three clips share these two handlers, m_CurSkillIdx must be set before the
 * state changes.
 */
using UnityEngine;
using enums;

public class Archer007_Monster : _BaseMonster
{
    public enum eState
    {
		/// <summary>
		/// Numbering starts at eStateDefine.Max so these ids follow the base state ids.
		/// </summary>
		ShootAttack = eStateDefine.Max,
		DropBulletAttack,
		MonSpawn,
		Max,
	}

	public float m_AttackSight;				
	public float m_ChaseSight;

	public GameObject m_ShootBulletSkillObj;
	protected ShootBulletSkill m_ShootBulletSkill;

	public GameObject m_DropBulletSkillObj;
	protected DropBulletSkill m_DropBulletSkill;

	public GameObject m_MonSpawnSkillObj;
	protected MonSpawnSkill m_MonSpawnSkill;

	protected Vector3 m_AttackTargetPos;
	protected int m_CurSkillIdx;
	/// <summary>
	/// Spawn position recorded by Enable and returned by GetBasePos.
	/// </summary>
	protected Vector3 m_BasePos;
	
	//. public
	public override void Init( int uid )
	{
		base.Init( uid );
		
		m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
		m_ShootBulletSkill.Init();
		
		m_DropBulletSkill = m_DropBulletSkillObj.GetComponent<DropBulletSkill>();
		m_DropBulletSkill.Init();
		
		m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
		m_MonSpawnSkill.Init();
		// The spawn skill's sphere collider is turned off at setup and is not turned on anywhere
		// in this class.
		m_MonSpawnSkill.m_SphereCol.enabled = false;
		
		RegistState( (int)eState.ShootAttack, ShootAttack_Enter, null, ShootAttack_Exit );
		RegistState( (int)eState.DropBulletAttack, DropBulletAttack_Enter, null, DropBulletAttack_Exit );
		
		RegistState( (int)eState.MonSpawn, MonSpawn_Enter, null, null );
		
		RegistMsgHandler( eCmd.ShootAttack, OnMsg_ShootAttack );
		
		RegistMsgHandler( eCmd.DropBulletAttack, OnMsg_DropBulletAttack );
		
		RegistMsgHandler( eCmd.MonSpawnStart, OnMsg_MonSpawnStart );
		
		// Each skill clip gets an OnSkillEnd event at its full length and an OnSkillOn event at
		// its hit time; the handlers tell the skills apart by m_CurSkillIdx, not by the clip.
		RegistAniEvt( m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation[m_ShootBulletSkill.m_SkillAniName].length );
		RegistAniEvt( m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime );
		
		RegistAniEvt( m_DropBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation[m_DropBulletSkill.m_SkillAniName].length );
		RegistAniEvt( m_DropBulletSkill.m_SkillAniName, "OnSkillOn", m_DropBulletSkill.m_SkillHitTime );
		
		RegistAniEvt( m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation[m_MonSpawnSkill.m_SkillAniName].length );
		RegistAniEvt( m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime );
		
		// One move event is registered for each listed time, so an empty array registers none.
		for( int i = 0; i < m_ShootBulletSkill.m_SkillMoveStartTimes.Length; ++i )
		{
			RegistAniEvt( m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveStart", m_ShootBulletSkill.m_SkillMoveStartTimes[i] );
		}
		
		for( int i = 0; i < m_ShootBulletSkill.m_SkillMoveEndTimes.Length; ++i )
		{
			RegistAniEvt( m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveEnd", m_ShootBulletSkill.m_SkillMoveEndTimes[i] );
		}
	}
	
	public override void Enable( Vector3 pos )
	{
        base.Enable( pos );
		
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		m_BasePos = pos;
	}
	
	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// Stagger, slide and down reactions all become Min whatever the state; other types go to
		// the base rule.
		if( srcType == EnumDefine.AttackedEffT.STF )
			return EnumDefine.AttackedEffT.Min;
		if( srcType == EnumDefine.AttackedEffT.SLD )
			return EnumDefine.AttackedEffT.Min;
		if( srcType == EnumDefine.AttackedEffT.DWN )
			return EnumDefine.AttackedEffT.Min;
		
		return base.ResearchAttEffType( srcType );
	}
	
	public Vector3 GetBasePos()
	{
		return m_BasePos;
	}
	
	public ShootBulletSkill GetShootBulletSkill()
	{
		return m_ShootBulletSkill;		
	}
	
	public DropBulletSkill GetDropBulletSkill()
	{
		return m_DropBulletSkill;		
	}
	
	public MonSpawnSkill GetMonSpawnSkill()
	{
		return m_MonSpawnSkill;		
	}
	
	//.fucntion
	protected void OnTriggerEnter( Collider collision )
	{
		if( collision.gameObject.layer != 9 )		// BtlChar
			return;
		
        _BaseCharacter attackTarget = collision.gameObject.GetComponent<_BaseCharacter>();
		if( attackTarget == null )
			return;
		
		if( attackTarget.IsPossibleAttacked() == false )
			return;
	}
	
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		
		if( ObjectManager.m_MainCamObj != null )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
		}
	}

	public override void OnDieEvt()
	{
		base.OnDieEvt();
		
		// Both appearance and death shake the main camera on the Y animation.
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
	}
	
	//. event
	public void OnSkillEnd()
	{
		ChangeState( eStateDefine.Idle, null );
	}
	
	public void OnSkillOn()
	{
		// Index 0 is the shot, 1 the drop and 2 the spawn, and any other value does nothing. The
		// branch follows the index carried by the message, not the current state.
		if( m_CurSkillIdx == 0 )
		{
			// Each branch shakes the camera on Z, plays the skill's hit effect and sound when
			// their ids are not negative, and then calls the controller.
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
			
			if( m_ShootBulletSkill.m_HitEffId >= 0 )
			{
	        	FxManager.PlayEff( m_ShootBulletSkill.m_HitEffId, this.gameObject.transform.position );
			}
			
			if( m_ShootBulletSkill.m_HitSndId >= 0 )
			{
	        	SndManager.PlaySnd( m_ShootBulletSkill.m_HitSndId, this.gameObject );
			}
			
        	// The effect and sound play regardless, but the controller acts only while awake; the
        	// cast requires an Archer007_MonCtrl.
        	if( m_Ctrl.IsAwake() )
        	{
        		Archer007_MonCtrl monCtrl = (Archer007_MonCtrl)m_Ctrl;
				monCtrl.OnShootAttack( m_ShootBulletSkill );
			}
		}
		else if( m_CurSkillIdx == 1 )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
			
			if( m_DropBulletSkill.m_HitEffId >= 0 )
			{
	        	FxManager.PlayEff( m_DropBulletSkill.m_HitEffId, this.gameObject.transform.position );
			}
			
			if( m_DropBulletSkill.m_HitSndId >= 0 )
			{
	        	SndManager.PlaySnd( m_DropBulletSkill.m_HitSndId, this.gameObject );
			}
			
        	if( m_Ctrl.IsAwake() )
        	{
        		Archer007_MonCtrl monCtrl = (Archer007_MonCtrl)m_Ctrl;
				monCtrl.OnDropBulletAttack( m_DropBulletSkill );
			}			
		}
		else if( m_CurSkillIdx == 2 )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
			
			if( m_MonSpawnSkill.m_HitEffId >= 0 )
			{
	        	FxManager.PlayEff( m_MonSpawnSkill.m_HitEffId, this.gameObject.transform.position );
			}
			
			if( m_MonSpawnSkill.m_HitSndId >= 0 )
			{
	        	SndManager.PlaySnd( m_MonSpawnSkill.m_HitSndId, this.gameObject );
			}
			
        	if( m_Ctrl.IsAwake() )
        	{
        		Archer007_MonCtrl monCtrl = (Archer007_MonCtrl)m_Ctrl;
				monCtrl.OnMonSpawn();
			}			
		}
	}
	
	//. cmd
	public void OnMsg_ShootAttack( BaseMsgData baseData )
	{
		ShootAttack_MsgData msg = (ShootAttack_MsgData)baseData;
		
		this.gameObject.transform.position = msg.pos.Get();
		// Turns toward the target over 0.2 s, and also keeps the target point for this attack.
		Turn( msg.targetPos.Get(), 0.2f );
		m_AttackTargetPos = msg.targetPos.Get();
		m_CurSkillIdx = msg.skillIdx;
		
		ChangeState( (int)eState.ShootAttack, null );
	}
	
	public void OnMsg_DropBulletAttack( BaseMsgData baseData )
	{
		DropBulletAttack_MsgData msg = (DropBulletAttack_MsgData)baseData;
		
		this.gameObject.transform.position = msg.pos.Get();
		Turn( msg.targetPos.Get(), 0.2f );
		m_AttackTargetPos = msg.targetPos.Get();
		m_CurSkillIdx = msg.skillIdx;
		
		ChangeState( (int)eState.DropBulletAttack, null );
	}
	
	public void OnMsg_MonSpawnStart( BaseMsgData baseData )
	{
		MonSpawnStart_MsgData msg = (MonSpawnStart_MsgData)baseData;
		
		this.gameObject.transform.position = msg.pos.Get();
		Look( msg.dir.Get() );
		
		// The spawn message carries no index, so 2 is set here to select the spawn branch of
		// OnSkillOn.
		m_CurSkillIdx = 2;
		
		ChangeState( (int)eState.MonSpawn, null );
	}
	
	//. state
	public void ShootAttack_Enter( StateParam param )
	{
		PlayAni( m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed );
	}
	
	public void ShootAttack_Exit()
	{
		// Stopping every clip on exit keeps the skill animation from running into the next state.
		m_FBX.animation.Stop();
	}

	public void DropBulletAttack_Enter( StateParam param )
	{
		PlayAni( m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed );
	}
	
	public void DropBulletAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
	
	public void MonSpawn_Enter( StateParam param )
	{
		// Plays at a fixed speed of 1.0, and with no exit registered for this state, the clip is
		// not stopped when it ends.
		PlayAni( m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1.0f );
	}
}

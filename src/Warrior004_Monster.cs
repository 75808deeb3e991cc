/*
 * Runs a monster with a range attack, used when m_CurSkillIdx is 0, and a bullet skill, used when
 * it is 1. The NearAttack and ShootAttack messages each snap the monster to the sent position and
 * turn it toward the target. Each stores the skill index from the message and enters its own
 * state, which plays that skill's animation. Both animations fire OnSkillOn at their hit times and
 * OnSkillEnd at the clip end, and OnSkillEnd returns to Idle. OnSkillOn branches on m_CurSkillIdx:
 * the range branch collects hits for Warrior004_MonCtrl, and the bullet branch asks that
 * controller to shoot.
 */
using UnityEngine;

public class Warrior004_Monster : _BaseMonster
{
	public enum eState
	{
		NearAttack = State.NOT_USE_STANDARD + 0,	// 15
		ShootAttack,		// 16
		Max,				// 17
	}

	public float				m_AttackSight;
	public float				m_ChaseSight;
	public GameObject			m_RangeAttackSkillObj;		// custom
	public GameObject			m_ShootBulletSkillObj;		// custom
	
	protected RangeAttackSkill	m_RangeAttackSkill;				// AI 변수: m_RangeAttackSkillObj로 빌드됨
	protected ShootBulletSkill	m_ShootBulletSkill;				// AI 변수: m_ShootBulletSkillObj로 빌드됨
	protected Vector3			m_AttackTargetPos;
	protected int				m_CurSkillIdx;

	public override void Init( int uid )
	{
		base.Init( uid );
		
		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeAttackSkill.Init();
		
		m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
		m_ShootBulletSkill.Init();
		
		RegistState( (int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit );
		// Neither custom state has an update callback; each one is ended by the OnSkillEnd
		// animation event.
		RegistState( (int)eState.ShootAttack, ShootAttack_Enter, null, ShootAttack_Exit );
		RegistMsgHandler( (int)eCmd.NearAttack, OnMsg_NearAttack );
		RegistMsgHandler( (int)eCmd.ShootAttack, OnMsg_ShootAttack );
		
		RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length );
		RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime );
		// Each extra hit time fires OnSkillOn again during the range animation. For example, a hit
		// time plus one extra time gives two hit checks per attack.
		for( int i = 0; i < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; ++i )
			RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i] );
		
		// The bullet skill gets a single OnSkillOn event at its hit time, which leads to one
		// OnShootAttack call per animation.
		RegistAniEvt( m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length );
		RegistAniEvt( m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime );
	}

	public override void Enable( Vector3 pos )
	{
		base.Enable( pos );
		
		m_AttackTargetPos = Vector3.zero;
		// Reset on enable so that a re-enabled monster does not keep an earlier target or skill
		// index.
		m_CurSkillIdx = 0;
	}

	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// STF, SLD and DWN reactions collapse to Min; every other type falls through to the base
		// class.
		if( srcType == EnumDefine.AttackedEffT.STF )	return EnumDefine.AttackedEffT.Min;
		else if( srcType == EnumDefine.AttackedEffT.SLD ) return EnumDefine.AttackedEffT.Min;
		else if( srcType == EnumDefine.AttackedEffT.DWN ) return EnumDefine.AttackedEffT.Min;
		return base.ResearchAttEffType(srcType);
	}

	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}

	public ShootBulletSkill GetShootBulletSkill()
	{
		return m_ShootBulletSkill;
	}

	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		
		if( ObjectManager.m_MainCamObj != null ) {
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
		}
	}
	
	public override void OnDieEvt()
	{
		base.OnDieEvt();
		
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
	}

	public void OnSkillEnd()
	{
		ChangeState( State.Idle, null );
	}
	
	public void OnSkillOn()
	{
		// Both branches shake the camera on Z at every hit event.
		if( m_CurSkillIdx == 0 ) {
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
			if( m_RangeAttackSkill.m_HitEffId >= 0 ) {
				FxManager.PlayEff( m_RangeAttackSkill.m_HitEffId, this.gameObject.transform.position, 0.0f );
			}
			if( m_RangeAttackSkill.m_HitSndId >= 0 ) {
				SndManager.PlaySnd( m_RangeAttackSkill.m_HitSndId, this.gameObject );
			}
			
			// ResearchRangeSkillHit fills m_HitEnemys. The list is cleared even when the
			// controller is asleep, so stale hits do not carry over.
			ResearchRangeSkillHit( m_RangeAttackSkill );
			if( m_Ctrl.IsAwake() && m_HitEnemys.Count > 0 )
			{
				Warrior004_MonCtrl tCtrl = (Warrior004_MonCtrl)m_Ctrl;
				for( int i = 0; i < m_HitEnemys.Count; ++i )
					tCtrl.OnNearAttackHit( m_HitEnemys[i], m_RangeAttackSkill );
			}
			m_HitEnemys.Clear();
		}
		else if( m_CurSkillIdx == 1 ) {
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
			if( m_ShootBulletSkill.m_HitEffId >= 0 ) {
				FxManager.PlayEff( m_ShootBulletSkill.m_HitEffId, this.gameObject.transform.position, 0.0f );
			}
			if( m_ShootBulletSkill.m_HitSndId >= 0 ) {
				SndManager.PlaySnd( m_ShootBulletSkill.m_HitSndId, this.gameObject );
			}
			
			// The bullet itself is left to the controller, and no hit list is used on this path.
			if( m_Ctrl.IsAwake() )
			{
				Warrior004_MonCtrl tCtrl = (Warrior004_MonCtrl)m_Ctrl;
				tCtrl.OnShootAttack( m_ShootBulletSkill );
			}
		}
	}
	
	public void OnMsg_NearAttack( BaseMsgData baseData )
	{
		NearAttack_MsgData msgData = (NearAttack_MsgData)baseData;
		
		this.gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get(), 0.2f );
		
		m_AttackTargetPos = msgData.targetPos.Get();
		m_CurSkillIdx = msgData.skillIdx;
		
		ChangeState( (int)eState.NearAttack, null );
	}
	
	public void OnMsg_ShootAttack( BaseMsgData baseData )
	{
		ShootAttack_MsgData msgData = (ShootAttack_MsgData)baseData;

		this.gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get(), 0.2f );
		
		m_AttackTargetPos = msgData.targetPos.Get();
		// OnSkillOn picks its branch from this index rather than from the current state.
		m_CurSkillIdx = msgData.skillIdx;
		
		ChangeState( (int)eState.ShootAttack, null );
	}
	
	public override void Advent_Enter( StateParam param )
	{
		base.Advent_Enter( param );
		// Keeps the range skill's collider off while arriving and while idle, so it cannot
		// register hits.
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter( param );
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	public void NearAttack_Enter( StateParam param )
	{
		// Unlike the near attacks in the other warrior classes, this one leaves hero collision
		// unchanged.
		PlayAni( m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed );
		if( m_RangeAttackSkill != null )
		{
			if( m_RangeAttackSkill.m_ShowRangeEff )
			{
				PlayAttackRangeEff( m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE );
			}
		}
	}
	
	public void NearAttack_Exit()
	{
		// Stops the animation, because the state may be left before the clip ends, and switches
		// the hit collider off.
		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	public void ShootAttack_Enter( StateParam param )
	{
		PlayAni( m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed );
	}
	
	public void ShootAttack_Exit()
	{
		// Stops the shoot animation in case the state is left before its OnSkillEnd event.
		m_FBX.animation.Stop();
	}
}

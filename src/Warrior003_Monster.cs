/*
 * Runs a monster with two skills, a range attack used when m_CurSkillIdx is 0 and a rush attack
 * used when it is 1. The NearAttack message enters NearAttack, whose animation fires OnSkillOn at
 * the hit time and OnSkillEnd at the clip end. OnSkillOn collects hits and forwards them to
 * Warrior003_MonCtrl. The RushAttack message sets the index to 1 and enters RushAttackReady. That
 * state either plays a ready animation, whose end fires OnSkillEnd and moves on to RushAttack, or
 * goes straight to RushAttack when no ready animation is named. RushAttack pushes the rigidbody
 * forward each update until m_StateTimer reaches m_RushTimeMax, then returns to Idle.
 */
using UnityEngine;

public class Warrior003_Monster : _BaseMonster
{
	public enum eState
	{
		NearAttack = State.NOT_USE_STANDARD + 0,	// 15
		RushAttackReady,	// 16
		RushAttack,			// 17
		Max,				// 18
	}

	public float				m_AttackSight;
	public float				m_ChaseSight;
	public GameObject			m_RangeAttackSkillObj;		// custom
	public GameObject			m_RushAttackSkillObj;		// custom
	
	protected RangeAttackSkill	m_RangeAttackSkill;				// AI 변수: m_RangeAttackSkillObj로 빌드됨
	protected RushAttackSkill	m_RushAttackSkill;				// AI 변수: m_RushAttackSkillObj로 빌드됨
	protected Vector3			m_AttackTargetPos;
	protected int				m_CurSkillIdx;
	/// <summary>
	/// Rush duration taken from the message, in the same units as the delta passed to
	/// RushAttack_Update.
	/// </summary>
	protected float				m_RushTimeMax;
	/// <summary>
	/// Effect instance attached to the monster during a rush; it is set in RushAttack_Enter and
	/// stopped in RushAttack_Exit.
	/// </summary>
	protected GameObject		m_RushAttEff;
	
	public override void Init( int uid )
	{
		base.Init( uid );
		
		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeAttackSkill.Init();
		
		m_RushAttackSkill = m_RushAttackSkillObj.GetComponent<RushAttackSkill>();
		m_RushAttackSkill.Init();
		
		RegistState( (int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit );
		RegistState( (int)eState.RushAttackReady, RushAttackReady_Enter, null, null );
		// RushAttack is the only state here with an update callback, and it uses that callback to
		// end itself by time.
		RegistState( (int)eState.RushAttack, RushAttack_Enter, RushAttack_Update, RushAttack_Exit );
		RegistMsgHandler( (int)eCmd.NearAttack, OnMsg_NearAttack );
		RegistMsgHandler( (int)eCmd.RushAttack, OnMsg_RushAttack );
		
		// The range skill registers no extra hit times here, so each play of its animation calls
		// OnSkillOn once.
		RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length );
		RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime );
		for( int i = 0; i < m_RangeAttackSkill.m_SkillMoveStartTimes.Length; ++i )
			RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeAttackSkill.m_SkillMoveStartTimes[i] );
		for( int i = 0; i < m_RangeAttackSkill.m_SkillMoveEndTimes.Length; ++i )
			RegistAniEvt( m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeAttackSkill.m_SkillMoveEndTimes[i] );
		// The ready animation is optional, and an empty name skips this event. Its end event is
		// what moves RushAttackReady on to RushAttack, through OnSkillEnd.
		if( m_RushAttackSkill.m_ReadyAniName.Length > 0 )
		{
			RegistAniEvt( m_RushAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RushAttackSkill.m_ReadyAniName).length );
		}
	}

	public override void Enable( Vector3 pos )
	{
		base.Enable( pos );
		
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		// Reset on enable so that no rush duration or effect reference carries over.
		m_RushTimeMax = 0.0f;
		m_RushAttEff = null;
	}

	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		if( srcType == EnumDefine.AttackedEffT.STF )	return EnumDefine.AttackedEffT.Min;
		else if( srcType == EnumDefine.AttackedEffT.SLD ) return EnumDefine.AttackedEffT.Min;
		else if( srcType == EnumDefine.AttackedEffT.DWN ) return EnumDefine.AttackedEffT.Min;
		return base.ResearchAttEffType(srcType);
	}
	
	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}
	
	public RushAttackSkill GetRushAttackSkill()
	{
		return m_RushAttackSkill;
	}
	
	public void OnRushAttackHit( _BaseCharacter enemy )
	{
		// A rush hit only plays the attacked sound here; a negative id plays nothing.
		if( m_RushAttackSkill.m_AttackedSndId >= 0 )
		{
			SndManager.PlaySnd( m_RushAttackSkill.m_AttackedSndId, this.gameObject );
		}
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
		// Index 1 means the ready animation has just ended, so the rush itself begins; any other
		// index returns to Idle.
		if( m_CurSkillIdx == 1 ) {
			ChangeState( (int)eState.RushAttack, null );
		} else {
			ChangeState( State.Idle, null );
		}
	}
	
	public void OnSkillOn()
	{
		// Only the range skill is handled here. Rush hits arrive through OnRushAttackHit instead.
		if( m_CurSkillIdx == 0 ) {
			if( m_RangeAttackSkill.m_HitEffId >= 0 ) {
				FxManager.PlayEff( m_RangeAttackSkill.m_HitEffId, this.gameObject.transform.position, 0.0f );
			}
			if( m_RangeAttackSkill.m_HitSndId >= 0 ) {
				SndManager.PlaySnd( m_RangeAttackSkill.m_HitSndId, this.gameObject );
			}
			
			ResearchRangeSkillHit( m_RangeAttackSkill );
			if( m_Ctrl.IsAwake() && m_HitEnemys.Count > 0 )
			{
				Warrior003_MonCtrl tCtrl = (Warrior003_MonCtrl)m_Ctrl;
				for( int i = 0; i < m_HitEnemys.Count; ++i )
					tCtrl.OnNearAttackHit( m_HitEnemys[i], m_RangeAttackSkill );
			}
			m_HitEnemys.Clear();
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
	
	public void OnMsg_RushAttack( BaseMsgData baseData )
	{
		RushAttack_MsgData msgData = (RushAttack_MsgData)baseData;

		this.gameObject.transform.position = msgData.pos.Get();
		// With a ready animation the monster turns toward the target over 0.2; without one it
		// faces msgData.dir through Look.
		if( m_RushAttackSkill.m_ReadyAniName.Length > 0 ) {
			Turn( msgData.targetPos.Get(), 0.2f );
		} else {
			Look( msgData.dir.Get() );
		}
		
		// Fixed at 1 rather than read from the message, so that OnSkillEnd and OnSkillOn treat
		// what follows as the rush.
		m_CurSkillIdx = 1;
		m_RushTimeMax = msgData.timeMax;
		ChangeState( (int)eState.RushAttackReady, null );
	}
	
	public override void Advent_Enter( StateParam param )
	{
		base.Advent_Enter( param );
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter( param );
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	public void NearAttack_Enter( StateParam param )
	{
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, true );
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
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, false );
		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	public void RushAttackReady_Enter( StateParam param )
	{
		// When no ready animation is named, this state does nothing but pass straight on to
		// RushAttack.
		if( m_RushAttackSkill.m_ReadyAniName.Length > 0 ) {
			PlayAni( m_RushAttackSkill.m_ReadyAniName, 0.2f, false, 1.0f );
			if( m_RushAttackSkill.m_ReadySndId >= 0 ) {
				SndManager.PlaySnd( m_RushAttackSkill.m_ReadySndId, this.gameObject );
			}
			if( m_RushAttackSkill != null )
			{
				if( m_RushAttackSkill.m_ShowRangeEff )
				{
					// The range effect is drawn on the monster itself with SkillRangeT.Min.
					PlayAttackRangeEff( this.gameObject, EnumDefine.SkillRangeT.Min );
				}
			}
		} else {
			ChangeState( (int)eState.RushAttack, null );
		}
	}

	public void RushAttack_Enter( StateParam param )
	{
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, true );
		if( m_RushAttackSkill.m_HitEffId >= 0 ) {
			// The effect is pointed along the current facing and parented to the monster, so it
			// travels with the rush.
			m_RushAttEff = FxManager.PlayEff( m_RushAttackSkill.m_HitEffId, this.gameObject.transform.position, 0.0f );
			m_RushAttEff.SendMessage( "Look", GetDirection() );
			m_RushAttEff.transform.parent = this.gameObject.transform;
		}
		if( m_RushAttackSkill.m_HitSndId >= 0 ) {
			SndManager.PlaySnd( m_RushAttackSkill.m_HitSndId, this.gameObject );
		}
		PlayAni( m_RushAttackSkill.m_SkillAniName, 0.2f, false, m_RushAttackSkill.m_SkillAniSpeed );
	}
	
	public void RushAttack_Update( float delta )
	{
		m_StateTimer += delta;
		
		// m_StateTimer adds up delta each update. With m_RushTimeMax 1.5, the state changes to
		// Idle on the first update where the sum reaches 1.5.
		if( m_StateTimer >= m_RushTimeMax ) {
			ChangeState( State.Idle, null );
			return;
		}
		
		// The rush speed is three times the base MS stat, so MS 4 gives a velocity of 12 along
		// GetDirection(). The velocity is set again on every update.
		float mSpd = GetStatusBase( EnumDefine.BaseStatT.MS ) * 3.0f;
		this.gameObject.rigidbody.velocity = GetDirection() * mSpd;
	}
	
	public void RushAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, false );
		// Restores hero collision and stops the effect started in RushAttack_Enter.
		FxManager.StopEff( m_RushAttEff );
	}
}

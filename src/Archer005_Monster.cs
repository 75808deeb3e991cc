/*
 * Runs a spinning attack for this monster. A command message places and turns the monster and
 * stores a start angle, an end angle and a duration. A ready phase follows, and then a spin that
 * turns the facing from the start angle to the end angle over that duration while trigger contacts
 * are passed to the controller. Init registers the two extra states and the message handler, and
 * Enable clears the attack values and returns to Idle. The angles and duration must come from the
 * message before the spin state runs, because RotRepeatAttack_Update reads them every frame. The
 * spin effect is attached to the monster and stopped on exit from the spin or on death.
 */
using UnityEngine;
using enums;

public class Archer005_Monster : _BaseMonster
{
    public enum eState
    {
		/// <summary>
		/// Numbering starts at eStateDefine.Max so these state ids follow the base state ids and
		/// never collide with them.
		/// </summary>
		RotRepeatAttackReady = eStateDefine.Max,
		RotRepeatAttack,
		Max,
	}

	public float m_AttackSight;				
	public float m_ChaseSight;

	public GameObject m_RotRepeatAttackSkillObj;
	protected RotRepeatAttackSkill m_RotRepeatAttackSkill;
	
	/// <summary>
	/// Spin length in seconds, taken from the message; zero until a message arrives.
	/// </summary>
	protected float m_RotRepeatAttackTimeMax;
	protected GameObject m_RotRepeatAttEff;
	
	/// <summary>
	/// Angles in degrees about the world up axis, used as inputs to Quaternion.AngleAxis.
	/// </summary>
	protected float m_RotSrcAngle;
	protected float m_RotDestAngle;

	/// <summary>
	/// Length of the ready phase in seconds: the ready clip's length, or 1.5 when the skill names
	/// no ready animation.
	/// </summary>
	protected float m_ReadyTimeMax;
	
	//. public
	public override void Init( int uid )
	{
		base.Init( uid );
		
		// The skill object must carry a RotRepeatAttackSkill, and it is initialised before its
		// fields are read below.
		m_RotRepeatAttackSkill = m_RotRepeatAttackSkillObj.GetComponent<RotRepeatAttackSkill>();
		m_RotRepeatAttackSkill.Init();
		
		RegistState( (int)eState.RotRepeatAttackReady, RotRepeatAttackReady_Enter, RotRepeatAttackReady_Update, RotRepeatAttackReady_Exit );
		RegistState( (int)eState.RotRepeatAttack, RotRepeatAttack_Enter, RotRepeatAttack_Update, RotRepeatAttack_Exit );
		
		RegistMsgHandler( eCmd.RotRepeatAttack, OnMsg_RotRepeatAttack );
		
		m_ReadyTimeMax = 1.5f;
		// An empty ready animation name means there is no clip, so the 1.5 s fallback stays.
		if( m_RotRepeatAttackSkill.m_ReadyAniName.Length > 0 ) {
			m_ReadyTimeMax = m_FBX.animation[m_RotRepeatAttackSkill.m_ReadyAniName].length;
		}
	}
	
	public override void Enable( Vector3 pos )
	{
        base.Enable( pos );
		
		// Clears values from any earlier attack so a new spawn starts with no duration and no live
		// effect.
		m_RotRepeatAttackTimeMax = 0.0f;
		m_RotRepeatAttEff = null;
        
		//. unactive collision movement
        SetCollisionMove( false );
		
		ChangeState( eStateDefine.Idle, null );
	}
	
	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// Every incoming hit type maps to None, so this monster shows no hit reaction whatever the
		// source.
		return EnumDefine.AttackedEffT.None;		
	}
	
	public RotRepeatAttackSkill GetRotRepeatAttackSkill()
	{
		return m_RotRepeatAttackSkill;		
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
		
		//. do hit
		if( m_CurState == (int)eState.RotRepeatAttack )
		{
			// A negative sound id means the skill has no hit sound.
			if( m_RotRepeatAttackSkill.m_AttackedSndId >= 0 )
			{
	        	SndManager.PlaySnd( m_RotRepeatAttackSkill.m_AttackedSndId, this.gameObject );
			}
			
        	// The sound plays either way, but the controller hears of the hit only while it is
        	// awake; the cast requires an Archer005_MonCtrl.
        	if( m_Ctrl.IsAwake() )
        	{
        		Archer005_MonCtrl monCtrl = (Archer005_MonCtrl)m_Ctrl;
				monCtrl.OnRotRepeatAttackHit( attackTarget );
			}
		}
	}
	
	public override void ForceDead()
	{
		// Marks the monster for removal and plays a death effect and sound directly, without
		// entering the Die state.
		m_bReserveRemove = true;
		
		FxManager.PlayEff( 19, this.gameObject.transform.position );
		SndManager.PlaySnd( 18, this.gameObject );
		
		UIHelper.RemoveMonStatusUI( this );
	}	
	
	//. cmd
	public void OnMsg_RotRepeatAttack( BaseMsgData baseData )
	{
		RotRepeatAttack_MsgData msg = (RotRepeatAttack_MsgData)baseData;
		
		// The position is set before Look so the ready effect spawned on the state change starts
		// at the commanded spot.
		this.gameObject.transform.position = msg.pos.Get();
		Look( msg.dir.Get() );
		m_RotSrcAngle = msg.srcAngle;
		m_RotDestAngle = msg.destAngle;

		m_RotRepeatAttackTimeMax = msg.timeMax;

		ChangeState( (int)eState.RotRepeatAttackReady, null );
	}
	
	//. state
	public override void Advent_Enter( StateParam param )
	{
		base.Advent_Enter( param );
		
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter( param );
		
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}
	
	public override void Sleep_Enter( StateParam param )
	{
		base.Sleep_Enter( param );
		
		PlayAni( "Idle", 0.2f );
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}
	
	public override void Die_Enter( StateParam param )
	{
		base.Die_Enter( param );
		
		// The effect is null when the skill has no hit effect or no spin was running, so it is
		// stopped only when present.
		if( m_RotRepeatAttEff != null )
		{
			FxManager.StopEff( m_RotRepeatAttEff );
		}
	}

	public void RotRepeatAttackReady_Enter( StateParam param )
	{
		if( m_RotRepeatAttackSkill.m_ReadyEffId >= 0 )
		{
        	GameObject eff = FxManager.PlayEff( m_RotRepeatAttackSkill.m_ReadyEffId, this.gameObject.transform.position );
			// The ready effect is turned to the monster's current facing through a "Look" message.
			eff.SendMessage( "Look", GetDirection() );
		}
		
		if( m_RotRepeatAttackSkill.m_ReadySndId >= 0 )
		{
        	SndManager.PlaySnd( m_RotRepeatAttackSkill.m_ReadySndId, this.gameObject );
		}
	
		if( m_RotRepeatAttackSkill.m_ReadyAniName.Length > 0 ) {
			PlayAni( m_RotRepeatAttackSkill.m_ReadyAniName, 0.0f );
		}
	}
	
	public void RotRepeatAttackReady_Update( float delta )
	{
		m_StateTimer += delta;
		// With the default 1.5 s ready length, the spin begins on the first frame where the summed
		// time reaches 1.5.
		if( m_StateTimer >= m_ReadyTimeMax )
		{
			ChangeState( (int)eState.RotRepeatAttack, null );
			return;
		}
	}
	
	public void RotRepeatAttackReady_Exit()
	{
	}
	
	public void RotRepeatAttack_Enter( StateParam param )
	{
		if( m_RotRepeatAttackSkill.m_HitEffId >= 0 )
		{
        	m_RotRepeatAttEff = FxManager.PlayEff( m_RotRepeatAttackSkill.m_HitEffId, this.gameObject.transform.position );
			
			// Parenting at the local origin with identity rotation makes the effect turn with the
			// monster as it spins.
			m_RotRepeatAttEff.transform.parent = this.gameObject.transform;
			m_RotRepeatAttEff.transform.localPosition = Vector3.zero;
			m_RotRepeatAttEff.transform.localRotation = Quaternion.identity;
			m_RotRepeatAttEff.transform.localScale = Vector3.one;			
		}
		if( m_RotRepeatAttackSkill.m_HitSndId >= 0 )
		{
        	SndManager.PlaySnd( m_RotRepeatAttackSkill.m_HitSndId, this.gameObject );
		}
	
		PlayAni( m_RotRepeatAttackSkill.m_SkillAniName, 0.2f, false, m_RotRepeatAttackSkill.m_SkillAniSpeed );
		
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}
	
	public void RotRepeatAttack_Update( float delta )
	{
		m_StateTimer += delta;
		// A zero duration ends the spin on the first update, and because this check comes first
		// the division below never sees zero.
		if( m_StateTimer >= m_RotRepeatAttackTimeMax )
		{
			//. finished to attack
			ChangeState( eStateDefine.Idle, null );
			return;
		}
		
		//. rotating
		float factor = m_StateTimer / m_RotRepeatAttackTimeMax;
		// Plain linear interpolation with no wrapping, so an end angle beyond 360 gives more than
		// one full turn.
		float destAngle = m_RotSrcAngle + ( (m_RotDestAngle-m_RotSrcAngle) * factor );
		
		Quaternion rotQ = Quaternion.AngleAxis( destAngle, Vector3.up );
		Vector3 dir = rotQ * Vector3.forward;
		Look( dir );
	}
	
	public void RotRepeatAttack_Exit()
	{
		//. rotate by final destAngle
		Quaternion rotQ = Quaternion.AngleAxis( m_RotDestAngle, Vector3.up );
		Vector3 dir = rotQ * Vector3.forward;
		Look( dir );

		FxManager.StopEff( m_RotRepeatAttEff );
		m_RotRepeatAttEff = null;
		// The box collider is left off after the spin ends.
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;		
	}	
}

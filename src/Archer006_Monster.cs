/*
 * Runs a repeated attack for this monster in two steps. A command message places the monster,
 * turns it toward a target point, stores the attack duration and enters the ready state, which
 * plays the ready animation. An animation event at the end of that clip calls OnSkillEnd, which
 * moves to the attack state. The attack state plays the skill animation and effect, reports
 * trigger contacts to the controller and returns to Idle once the stored duration has passed.
 * ResearchAttEffType reduces incoming hit reactions, more strongly in one state id.
 */
using UnityEngine;
using enums;

public class Archer006_Monster : _BaseMonster
{
    public enum eState
    {
		/// <summary>
		/// Numbering starts at eStateDefine.Max so these ids follow the base state ids.
		/// </summary>
		RepeatAttackReady = eStateDefine.Max,
		RepeatAttack,
		Max,
	}

	public float m_AttackSight;				
	public float m_ChaseSight;

	public GameObject m_RepeatAttackSkillObj;
	protected RepeatAttackSkill m_RepeatAttackSkill;

	protected Vector3 m_AttackTargetPos;
	protected float m_RepeatAttackTimeMax;
	protected GameObject m_RepeatAttEff;
	
	//. public
	public override void Init( int uid )
	{
		base.Init( uid );
		
		m_RepeatAttackSkill = m_RepeatAttackSkillObj.GetComponent<RepeatAttackSkill>();
		m_RepeatAttackSkill.Init();
		
		// The ready state has no update or exit; it is left only through the OnSkillEnd animation
		// event.
		RegistState( (int)eState.RepeatAttackReady, RepeatAttackReady_Enter, null, null );
		RegistState( (int)eState.RepeatAttack, RepeatAttack_Enter, RepeatAttack_Update, RepeatAttack_Exit );
		
		RegistMsgHandler( eCmd.RepeatAttack, OnMsg_RepeatAttack );
		
		// The event fires at the ready clip's full length, so the attack starts exactly when the
		// ready animation finishes.
		RegistAniEvt( m_RepeatAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation[m_RepeatAttackSkill.m_ReadyAniName].length );
	}
	
	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// In state id 12, stagger, slide and down reactions all become Min; in other states only
		// down is reduced to slide, and everything else goes to the base rule.
		if( m_CurState == 12 )
		{
			if( srcType == EnumDefine.AttackedEffT.STF )
				return EnumDefine.AttackedEffT.Min;
			if( srcType == EnumDefine.AttackedEffT.SLD )
				return EnumDefine.AttackedEffT.Min;
			if( srcType == EnumDefine.AttackedEffT.DWN )
				return EnumDefine.AttackedEffT.Min;
		}
		else {
			if( srcType == EnumDefine.AttackedEffT.DWN )
				return EnumDefine.AttackedEffT.SLD;
		}
		
		return base.ResearchAttEffType( srcType );
	}
	
	public override void Enable( Vector3 pos )
	{
        base.Enable( pos );
		
		// Clears values from an earlier attack; a zero duration would end the attack state on its
		// first update.
		m_AttackTargetPos = Vector3.zero;
		m_RepeatAttackTimeMax = 0.0f;
		m_RepeatAttEff = null;
	}
	
	public RepeatAttackSkill GetRepeatAttackSkill()
	{
		return m_RepeatAttackSkill;		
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
		if( m_CurState == (int)eState.RepeatAttack )
		{
			if( m_RepeatAttackSkill.m_AttackedSndId >= 0 )
			{
	        	SndManager.PlaySnd( m_RepeatAttackSkill.m_AttackedSndId, this.gameObject );
			}
			
        	// The hit sound plays regardless, but the controller is told only while awake; the
        	// cast requires an Archer006_MonCtrl.
        	if( m_Ctrl.IsAwake() )
        	{
        		Archer006_MonCtrl monCtrl = (Archer006_MonCtrl)m_Ctrl;
				monCtrl.OnRepeatAttackHit( attackTarget );
			}
		}
	}
	
	//. event
	public void OnSkillEnd()
	{
		ChangeState( (int)eState.RepeatAttack, null );
	}
	
	//. cmd
	public void OnMsg_RepeatAttack( BaseMsgData baseData )
	{
		RepeatAttack_MsgData msg = (RepeatAttack_MsgData)baseData;
		
		this.gameObject.transform.position = msg.pos.Get();
		// Turns toward the target over 0.2 s while the ready animation starts.
		Turn( msg.targetPos.Get(), 0.2f );
		m_RepeatAttackTimeMax = msg.timeMax;
		
		ChangeState( (int)eState.RepeatAttackReady, null );
	}
	
	//. state
	public void RepeatAttackReady_Enter( StateParam param )
	{
		if( m_RepeatAttackSkill.m_ReadySndId >= 0 )
		{
        	SndManager.PlaySnd( m_RepeatAttackSkill.m_ReadySndId, this.gameObject );
		}
		
		PlayAni( m_RepeatAttackSkill.m_ReadyAniName, 0.2f, false, 1.0f );
	}
	
	public void RepeatAttack_Enter( StateParam param )
	{
		if( m_RepeatAttackSkill.m_HitEffId >= 0 )
		{
        	m_RepeatAttEff = FxManager.PlayEff( m_RepeatAttackSkill.m_HitEffId, this.gameObject.transform.position );
			// The effect is aimed once at the facing when the attack starts and is not attached to
			// the monster here.
			m_RepeatAttEff.SendMessage( "Look", GetDirection() );
		}
		if( m_RepeatAttackSkill.m_HitSndId >= 0 )
		{
        	SndManager.PlaySnd( m_RepeatAttackSkill.m_HitSndId, this.gameObject );
		}
	
		PlayAni( m_RepeatAttackSkill.m_SkillAniName, 0.2f, false, m_RepeatAttackSkill.m_SkillAniSpeed );
		
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}
	
	public void RepeatAttack_Update( float delta )
	{
		m_StateTimer += delta;
		// Summed frame time is compared with the duration from the message; for a duration of 3,
		// Idle follows on the first frame where the total reaches 3.
		if( m_StateTimer >= m_RepeatAttackTimeMax )
		{
			//. finished to attack
			ChangeState( eStateDefine.Idle, null );
			return;
		}
	}
	
	public void RepeatAttack_Exit()
	{
		// Stops the effect when the attack ends, whether by timeout or by any other state change.
		FxManager.StopEff( m_RepeatAttEff );
		m_RepeatAttEff = null;
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}	
}

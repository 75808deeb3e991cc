/*
 * Runs a monster that owns a list of range-attack skills, one per entry of m_SkillObjs. A
 * NearAttack command message snaps the monster to the sent position and turns it toward the
 * target. It also stores the chosen skill index and enters the NearAttack state, which plays that
 * skill's animation. Animation events set up in Init call OnSkillOn at each hit time and
 * OnSkillEnd at the clip's end. OnSkillOn plays effects and sounds, collects hits and passes each
 * one to the Warrior002_MonCtrl controller, and OnSkillEnd returns to Idle. m_CurSkillIdx and
 * m_CurAttackIdx are the state shared across these calls.
 */
using UnityEngine;

public class Warrior002_Monster : _BaseMonster
{
	public enum eState
	{
		/// <summary>
		/// Custom state values start at State.NOT_USE_STANDARD, and Init registers NearAttack under
		/// that number.
		/// </summary>
		NearAttack = State.NOT_USE_STANDARD + 0,
		Max,
	}

	public float				m_AttackSight;
	public float				m_ChaseSight;
	public GameObject[]			m_SkillObjs;
	
	/// <summary>
	/// Same order as m_SkillObjs; m_CurSkillIdx indexes into it.
	/// </summary>
	protected RangeAttackSkill[]	m_Skills;	// AI 변수: m_SkillObjs로 빌드됨
	protected Vector3				m_AttackTargetPos;
	protected int					m_CurSkillIdx;
	/// <summary>
	/// Counts the hits made so far by the current skill, and selects the next entry of
	/// m_CustomHitEffIds; NearAttack_Enter resets it to zero.
	/// </summary>
	protected int					m_CurAttackIdx;

	public override void Init( int uid )
	{
		base.Init( uid );
		
		// Every object in m_SkillObjs must carry a RangeAttackSkill component.
		m_Skills = new RangeAttackSkill[m_SkillObjs.Length];
		for( int i = 0; i < m_Skills.Length; ++i )
		{
			m_Skills[i] = m_SkillObjs[i].GetComponent<RangeAttackSkill>();
			m_Skills[i].Init();
		}
		
		// NearAttack has no update callback; the state lasts until the OnSkillEnd animation event
		// changes it.
		RegistState( (int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit );
		RegistMsgHandler( (int)eCmd.NearAttack, OnMsg_NearAttack );
		
		for( int i = 0; i < m_Skills.Length; ++i )
		{
			MonsterSkill ms = m_Skills[i];
			// OnSkillEnd is registered at the clip's full length, so the state returns to Idle
			// when the animation finishes; the clip must exist on m_FBX.
			RegistAniEvt( ms.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(ms.m_SkillAniName).length );
			RegistAniEvt( ms.m_SkillAniName, "OnSkillOn", ms.m_SkillHitTime );
			RangeAttackSkill tRASkill = (RangeAttackSkill)ms;
			if( tRASkill != null )
			{
				// Each extra hit time fires OnSkillOn again, so one animation can hit several
				// times. For example, a hit time plus two extra times gives three OnSkillOn calls,
				// and each of those calls advances m_CurAttackIdx.
				for( int j = 0; j < tRASkill.m_ExtraSkillHitTimes.Length; ++j )
					RegistAniEvt( tRASkill.m_SkillAniName, "OnSkillOn", tRASkill.m_ExtraSkillHitTimes[j] );
				for( int j = 0; j < tRASkill.m_SkillMoveStartTimes.Length; ++j )
					RegistAniEvt( tRASkill.m_SkillAniName, "OnSkillMoveStart", tRASkill.m_SkillMoveStartTimes[j] );
				for( int j = 0; j < tRASkill.m_SkillMoveEndTimes.Length; ++j )
					RegistAniEvt( tRASkill.m_SkillAniName, "OnSkillMoveEnd", tRASkill.m_SkillMoveEndTimes[j] );
			}
		}
	}

	public override void Enable( Vector3 pos )
	{
		base.Enable( pos );
		
		// Reset here so that a re-enabled monster starts again from skill 0 with no leftover
		// target.
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		m_CurAttackIdx = 0;
	}

	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// STF, SLD and DWN reactions all collapse to Min for this monster; every other type is
		// left to the base class.
		if( srcType == EnumDefine.AttackedEffT.STF )	return EnumDefine.AttackedEffT.Min;
		else if( srcType == EnumDefine.AttackedEffT.SLD ) return EnumDefine.AttackedEffT.Min;
		else if( srcType == EnumDefine.AttackedEffT.DWN ) return EnumDefine.AttackedEffT.Min;
		return base.ResearchAttEffType(srcType);
	}

	public MonsterSkill GetMonsterSkill( int idx )
	{
		// An out-of-range index is logged and returns null, so callers must handle null.
		if( idx < 0 || idx >= m_Skills.Length ) {
			Debug.LogError( "Invalid MonsterSkill idx: " + idx );
			return null;
		}
		return m_Skills[idx];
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
		// Skill index 1 adds a Z camera shake on every hit.
		if( m_CurSkillIdx == 1 ) 
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
		}
		
		if( m_Skills[m_CurSkillIdx].m_HitEffId >= 0 ) {
			FxManager.PlayEff( m_Skills[m_CurSkillIdx].m_HitEffId, this.gameObject.transform.position, 0.0f );
		}
		// Custom effects are used in order, one per hit. With two ids and three hits, the first
		// hit plays ids[0], the second plays ids[1], and the third plays none.
		if( m_Skills[m_CurSkillIdx].m_CustomHitEffIds.Length > 0 && m_CurAttackIdx < m_Skills[m_CurSkillIdx].m_CustomHitEffIds.Length ) 
		{
			int effId = m_Skills[m_CurSkillIdx].m_CustomHitEffIds[m_CurAttackIdx];
			FxManager.PlayEff( effId, this.gameObject.transform.position, 0.0f );
			++m_CurAttackIdx;
		}
		if( m_Skills[m_CurSkillIdx].m_HitSndId >= 0 ) {
			SndManager.PlaySnd( m_Skills[m_CurSkillIdx].m_HitSndId, this.gameObject );
		}
		// ResearchRangeSkillHit fills m_HitEnemys. The list is cleared whether or not the
		// controller was awake, so the next hit starts empty.
		ResearchRangeSkillHit( m_Skills[m_CurSkillIdx] );
		if( m_Ctrl.IsAwake() && m_HitEnemys.Count > 0 )
		{
			Warrior002_MonCtrl tCtrl = (Warrior002_MonCtrl)m_Ctrl;
			for( int i = 0; i < m_HitEnemys.Count; ++i )
				tCtrl.OnNearAttackHit( m_HitEnemys[i], m_Skills[m_CurSkillIdx] );
		}
		m_HitEnemys.Clear();
	}
	
	public void OnMsg_NearAttack( BaseMsgData baseData )
	{
		NearAttack_MsgData msgData = (NearAttack_MsgData)baseData;
		
		// Snaps to the sender's position before turning, so the attack starts from where the
		// message says.
		this.gameObject.transform.position = msgData.pos.Get();
		Turn( msgData.targetPos.Get(), 0.2f );
		
		m_AttackTargetPos = msgData.targetPos.Get();
		// This index is not range-checked here, and it must be valid for m_Skills.
		m_CurSkillIdx = msgData.skillIdx;
		
		ChangeState( (int)eState.NearAttack, null );
	}
	
	public override void Advent_Enter( StateParam param )
	{
		base.Advent_Enter( param );
		
		// Skill colliders are switched off on Advent and Idle so that no hit volume stays enabled
		// outside an attack.
		for( int i = 0; i < m_Skills.Length; ++i )
		{
			m_Skills[i].m_SphereCol.enabled = false;
		}
	}
	
	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter( param );
		
		for( int i = 0; i < m_Skills.Length; ++i )
		{
			m_Skills[i].m_SphereCol.enabled = false;
		}
	}
	
	public void NearAttack_Enter( StateParam param )
	{
		m_CurAttackIdx = 0;
		
		// Collision with heroes stays off for the whole attack and is restored in NearAttack_Exit.
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, true );
		PlayAni( m_Skills[m_CurSkillIdx].m_SkillAniName, 0.2f, false, m_Skills[m_CurSkillIdx].m_SkillAniSpeed );
		if( m_Skills[m_CurSkillIdx] != null )
		{
			if( m_Skills[m_CurSkillIdx].m_ShowRangeEff )
			{
				PlayAttackRangeEff( m_Skills[m_CurSkillIdx].gameObject, EnumDefine.SkillRangeT.CIRCLE );
			}
		}
	}
	
	public void NearAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros( this.gameObject, false );
		// Stops the animation, because the state may be left before the clip ends.
		m_FBX.animation.Stop();
		m_Skills[m_CurSkillIdx].m_SphereCol.enabled = false;
	}
}

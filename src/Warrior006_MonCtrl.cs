/*
 * Drives a monster AI that alternates a near attack with bullets dropped from above; Init caches
 * the owning Warrior006_Monster and registers Idle and MoveTo handlers. Idle counts down a
 * cooldown, then attacks a hero inside attack sight or starts chasing one inside chase sight.
 * MoveTo re-aims every half second or returns to idle. DoSkill picks the attack and sends its
 * message, and OnDropBulletAttack scatters falling bullets around the nearest hero in chase sight.
 */
using UnityEngine;

public class Warrior006_MonCtrl : _MonCtrl
{
	protected Warrior006_Monster		m_Warrior006;
	protected float 					m_ChaseAngle;
	protected float 					m_CurCoolTime;
	
	public void OnNearAttackHit( _BaseCharacter enemy, RangeAttackSkill skill )
	{
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior006, skill.m_ForceScalar, 
				skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0f, 0f, 0f,
				EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0f );	
		TrigActiveOnHitExSkill( enemy );
	}

	/// <summary>
	/// Targets the nearest hero within chase sight, not necessarily the hero DoSkill aimed at, and
	/// sends nothing when none is found.
	/// </summary>
	public void OnDropBulletAttack( DropBulletSkill skill )
	{
		GameObject hero = PlayHelper.GetNearEnemyHero( m_Warrior006.m_ChaseSight, m_Warrior006.gameObject );
		if ( hero == null )
			return;
		
		Vector3 dir = -Vector3.up;
		Vector3 dropPos = hero.transform.position;
		float delayTime = 0.1f;
		// No bullets are sent when m_BulletCount is zero or less.
		for( int i = 0; i < skill.m_BulletCount; i++ )
		{
			// Offsets accumulate from the previous drop point rather than from the hero, so the
			// scatter drifts. With drop range 1, the first bullet lands within 1 of the hero on x
			// and z, the second within 2, and so on.
			dropPos.x += Random.Range( -skill.m_DropRange, skill.m_DropRange );
			// Each bullet starts at height 20 and travels along -Vector3.up.
			dropPos.y = 20f;
			dropPos.z += Random.Range( -skill.m_DropRange, skill.m_DropRange );
			SendObjMsgHelper.SendMsg_CreateBullet( m_Warrior006.GetName(), m_Warrior006.GetName(), dir, dropPos, 
							skill.m_BulletId, skill.m_DamageRate, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
							delayTime, 1f, EnumDefine.AttackerType.MonSkill, 0f, EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0f );		
			// Delays grow from 0.1 by m_DropDelay per bullet: a drop delay of 0.2 gives 0.1, 0.3
			// and 0.5 for three bullets.
			delayTime += skill.m_DropDelay;
		}
	}
	
	#region Unit State
	
	public override void Init( int id, string targetName )
	{
		base.Init( id, targetName );
		
		// m_OwnerScript is read after base.Init returns; an owner of another type makes this cast
		// throw InvalidCastException.
		m_Warrior006 = (Warrior006_Monster)m_OwnerScript;
		m_ChaseAngle = 0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		
		RegistStateHandler( (int)UnitState.Idle, new StateFunc( Idle_Update ) );
		RegistStateHandler( (int)UnitState.MoveTo, new StateFunc( MoveTo_Update ) );
	}
	
	protected void DoSkill( GameObject hero )
	{
		int attSkillCount = 2;
		int exSkillCount = m_Warrior006.GetSpellExSkillCount();
		// With 2 spell skills the integer roll is 0..3, so basic attacks win half the time. A null
		// from IssueSpellExSkill forces the basic branch regardless.
		int iSkill = Random.Range( 0, attSkillCount + exSkillCount );
		BaseMonExSkill skill = m_Warrior006.IssueSpellExSkill();
		if ( iSkill < attSkillCount || skill == null )
		{
			// Even second roll: 0 sends a near attack, 1 a drop-bullet attack.
			iSkill = Random.Range( 0, attSkillCount );
			if ( iSkill == 0 )
			{
				RangeAttackSkill rangeAtt = m_Warrior006.GetRangeAttackSkill();
				m_CurCoolTime = rangeAtt.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack( m_Warrior006.GetName(), m_Warrior006.GetName(),
													 m_Warrior006.transform.position, hero.transform.position,
													 iSkill );
			}
			else
			{
				DropBulletSkill dropAtt = m_Warrior006.GetDropBulletSkill();
				m_CurCoolTime = dropAtt.GetCoolTime();
				SendObjMsgHelper.SendMsg_DropBulletAttack( m_Warrior006.GetName(), m_Warrior006.GetName(),
													  m_Warrior006.transform.position, hero.transform.position,
													  iSkill );
			}
		}
		else
		{
			// Spell skills use a fixed 3-second cooldown and are stored in m_CurSpellSkill.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = skill;
			SendObjMsgHelper.SendMsg_SpellSkill( m_Warrior006.GetName(), m_Warrior006.GetName(), BaseMonExSkill.GetHitEffId(skill) );	
		}
	}
	
	public void Idle_Update( float delta )
	{
		// Only this handler counts the cooldown down, so no attack or chase starts until it
		// reaches zero.
		m_CurCoolTime -= delta;
		if ( m_CurCoolTime > 0f )
			return;
		
		GameObject enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior006.m_AttackSight, m_Warrior006.gameObject );
		if ( enemyHero && m_Warrior006.IsPossibleSkill() )
		{
			DoSkill( enemyHero );
			return;
		}		
		
		// 캐릭터가 추적영역안에 있으면 추적...
		enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior006.m_ChaseSight, m_Warrior006.gameObject );
		if ( enemyHero && m_Warrior006.IsPossibleMoveTo() )
		{
			// 추적 시작...
			m_StateTimer = 0f;
			
			// 낼 공격 범위에 들어가게 끔...
			// 추격각도
			float[] chaseAngles = { 0f, -90f, 90f };
			// Equal chance of 0, -90 or 90; the angle stays fixed for the whole chase.
			int rand = Random.Range( 0, chaseAngles.Length );
			m_ChaseAngle = chaseAngles[ rand ];
			Vector3 destTargetPos = PlayHelper.GetEnemyNearPosition( m_Warrior006.gameObject, enemyHero, m_Warrior006.m_AttackSight, m_ChaseAngle );
			SendObjMsgHelper.SendMsg_MoveTo( m_Warrior006.GetName(), m_Warrior006.GetName(), m_Warrior006.gameObject.transform.position, destTargetPos );
			return;
		}
	}
	
	public void MoveTo_Update( float delta )
	{
		// Attack sight is checked every tick with no cooldown check, so a hero in range interrupts
		// the move immediately.
		GameObject enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior006.m_AttackSight, m_Warrior006.gameObject );
		if ( enemyHero && m_Warrior006.IsPossibleSkill() )
		{
			DoSkill( enemyHero );
			return;
		}
		
		m_StateTimer += delta;
		// Re-aims at most once per 0.5 seconds of accumulated time.
		if ( m_StateTimer < 0.5f )
			return;
		
		m_StateTimer = 0f;
		
		// 캐릭터가 추적영역안에 있으면 추적...
		enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior006.m_ChaseSight, m_Warrior006.gameObject );
		// Without a reachable hero in chase sight, the Idle message below stops the chase.
		if ( enemyHero && m_Warrior006.IsPossibleMoveTo() )
		{
			// 추적 시작...
			// 낼 공격 범위에 들어가게 끔...
			Vector3 destTargetPos = PlayHelper.GetEnemyNearPosition( m_Warrior006.gameObject, enemyHero, m_Warrior006.m_AttackSight, m_ChaseAngle );
			SendObjMsgHelper.SendMsg_MoveTo( m_Warrior006.GetName(), m_Warrior006.GetName(), m_Warrior006.gameObject.transform.position, destTargetPos );
			return;
		}
		
		// Idle....
		SendObjMsgHelper.SendMsg_Idle( m_Warrior006.GetName(), m_Warrior006.GetName(), m_Warrior006.GetDirection(), m_Warrior006.gameObject.transform.position );		
	}
	
	#endregion
}

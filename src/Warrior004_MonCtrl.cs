/*
 * Drives a monster AI that alternates a near attack with a bullet shot; Init caches the owning
 * Warrior004_Monster and registers only the Idle and MoveTo handlers. Idle counts down a cooldown,
 * then attacks a hero inside attack sight or starts a chase on one inside chase sight. MoveTo
 * re-aims that chase every half second or falls back to idle. DoSkill chooses the attack, sets the
 * cooldown and sends its message, and OnShootAttack turns a shot into a bullet-creation message.
 */
using UnityEngine;

public class Warrior004_MonCtrl : _MonCtrl
{
	protected Warrior004_Monster		m_Warrior004;
	/// <summary>
	/// Chosen when a chase starts in Idle_Update and kept for every re-aim of that chase.
	/// </summary>
	protected float 					m_ChaseAngle;
	/// <summary>
	/// Seconds left before Idle_Update may act again; refilled by DoSkill from the chosen skill's
	/// cooldown.
	/// </summary>
	protected float 					m_CurCoolTime;
	
	public void OnNearAttackHit( _BaseCharacter enemy, RangeAttackSkill skill )
	{
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior004, skill.m_ForceScalar, 
				skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0f, 0f, 0f,
				EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0f );	
		TrigActiveOnHitExSkill( enemy );
	}
	
	/// <summary>
	/// Bullets spawn m_PosOffset units ahead along the facing: an offset of 1.5 while facing +x
	/// puts them 1.5 units to the monster's +x. Count, angle offset and forced-damage settings pass
	/// through unchanged.
	/// </summary>
	public void OnShootAttack( ShootBulletSkill skill )
	{
		Vector3 bulletPos = m_Warrior004.gameObject.transform.position + ( m_Warrior004.GetDirection() * skill.m_PosOffset );
		SendObjMsgHelper.SendMsg_CreateBullets( m_Warrior004.GetName(), m_Warrior004.GetName(), m_Warrior004.GetDirection(), bulletPos,
					skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset,
					skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
					EnumDefine.AttackerType.MonSkill, 0f, EnumDefine.AttackedEffT.None,
					EnumDefine.AttackerEffType.Min, 0f );		
	}

	#region Unit State
	
	public override void Init( int id, string targetName )
	{
		base.Init( id, targetName );
		
		// m_OwnerScript is read after base.Init returns; an owner of another type makes this
		// explicit cast throw InvalidCastException.
		m_Warrior004 = (Warrior004_Monster)m_OwnerScript;
		m_ChaseAngle = 0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		
		RegistStateHandler( (int)UnitState.Idle, new StateFunc( Idle_Update ) );
		RegistStateHandler( (int)UnitState.MoveTo, new StateFunc( MoveTo_Update ) );
	}
	
	protected void DoSkill( GameObject hero )
	{
		int attSkillCount = 2;
		int exSkillCount = m_Warrior004.GetSpellExSkillCount();
		// With 1 spell skill the integer roll is 0..2, so basic attacks get two chances in three
		// and the spell one, provided IssueSpellExSkill returns a skill; on null the basic branch
		// runs anyway.
		int iSkill = Random.Range( 0, attSkillCount + exSkillCount );
		BaseMonExSkill skill = m_Warrior004.IssueSpellExSkill();
		if ( iSkill < attSkillCount || skill == null )
		{
			// An even second roll: 0 sends a near attack, 1 a shoot attack, and iSkill also
			// travels in the message.
			iSkill = Random.Range( 0, attSkillCount );
			if ( iSkill == 0 )
			{
				RangeAttackSkill rangeAtt = m_Warrior004.GetRangeAttackSkill();
				m_CurCoolTime = rangeAtt.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack( m_Warrior004.GetName(), m_Warrior004.GetName(),
													 m_Warrior004.transform.position, hero.transform.position,
													 iSkill );
			}
			else
			{
				ShootBulletSkill shootAtt = m_Warrior004.GetShootBulletSkill();
				m_CurCoolTime = shootAtt.GetCoolTime();
				SendObjMsgHelper.SendMsg_ShootAttack( m_Warrior004.GetName(), m_Warrior004.GetName(),
													  m_Warrior004.transform.position, hero.transform.position,
													  iSkill );
			}
		}
		else
		{
			// Spell skills use a fixed 3-second cooldown and are stored in m_CurSpellSkill.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = skill;
			SendObjMsgHelper.SendMsg_SpellSkill( m_Warrior004.GetName(), m_Warrior004.GetName(), BaseMonExSkill.GetHitEffId(skill) );
		}
	}
	
	public void Idle_Update( float delta )
	{
		// Only this handler counts the cooldown down, so no attack or chase starts until it
		// reaches zero.
		m_CurCoolTime -= delta;
		if ( m_CurCoolTime > 0f )
			return;
		
		GameObject enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior004.m_AttackSight, m_Warrior004.gameObject );
		if ( enemyHero && m_Warrior004.IsPossibleSkill() )
		{
			DoSkill( enemyHero );
			return;
		}		
		
		// 캐릭터가 추적영역안에 있으면 추적...
		enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior004.m_ChaseSight, m_Warrior004.gameObject );
		if ( enemyHero && m_Warrior004.IsPossibleMoveTo() )
		{
			// 추적 시작...
			m_StateTimer = 0f;
			
			// 낼 공격 범위에 들어가게 끔...
			// 추격각도
			float[] chaseAngles = { 0f, -90f, 90f };
			// Equal chance of 0, -90 or 90; the angle and attack sight go to GetEnemyNearPosition
			// to pick the move target.
			int rand = Random.Range( 0, chaseAngles.Length );
			m_ChaseAngle = chaseAngles[ rand ];
			Vector3 destTargetPos = PlayHelper.GetEnemyNearPosition( m_Warrior004.gameObject, enemyHero, m_Warrior004.m_AttackSight, m_ChaseAngle );
			SendObjMsgHelper.SendMsg_MoveTo( m_Warrior004.GetName(), m_Warrior004.GetName(), m_Warrior004.gameObject.transform.position, destTargetPos );
			return;
		}
	}
	
	public void MoveTo_Update( float delta )
	{
		// Attack sight is checked every tick with no cooldown check, so a hero in range interrupts
		// the move immediately.
		GameObject enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior004.m_AttackSight, m_Warrior004.gameObject );
		if ( enemyHero && m_Warrior004.IsPossibleSkill() )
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
		enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior004.m_ChaseSight, m_Warrior004.gameObject );
		// Without a reachable hero in chase sight, the Idle message below stops the chase.
		if ( enemyHero && m_Warrior004.IsPossibleMoveTo() )
		{
			// 추적 시작...
			// 낼 공격 범위에 들어가게 끔...
			Vector3 destTargetPos = PlayHelper.GetEnemyNearPosition( m_Warrior004.gameObject, enemyHero, m_Warrior004.m_AttackSight, m_ChaseAngle );
			SendObjMsgHelper.SendMsg_MoveTo( m_Warrior004.GetName(), m_Warrior004.GetName(), m_Warrior004.gameObject.transform.position, destTargetPos );
			return;
		}
		
		// Idle....
		SendObjMsgHelper.SendMsg_Idle( m_Warrior004.GetName(), m_Warrior004.GetName(), m_Warrior004.GetDirection(), m_Warrior004.gameObject.transform.position );
	}
	
	#endregion
}

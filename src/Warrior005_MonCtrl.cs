/*
 * Drives a monster AI with three basic attacks (near, shoot, whirlwind) plus spell skills. Init
 * caches the owning Warrior005_Monster and its whirlwind skill, then registers Idle, MoveTo and
 * WhirlWindAttack handlers. Idle counts down a cooldown, then attacks a hero in attack sight or
 * begins chasing one in chase sight, and MoveTo re-aims every half second. While whirling,
 * WhirlWindAttack_Update repeatedly hits heroes and hero-team monsters within range of the
 * monster, reporting each to the monster object and sending attacked messages.
 */
using UnityEngine;

public class Warrior005_MonCtrl : _MonCtrl
{
	protected Warrior005_Monster		m_Warrior005;
	protected float 					m_ChaseAngle;
	/// <summary>
	/// Seconds left before Idle_Update may act again; DoSkill refills it from whichever skill
	/// fired.
	/// </summary>
	protected float 					m_CurCoolTime;
	protected WhirlWindAttackSkill		m_WhirlWindAttackSkill;
	
	public void OnNearAttackHit( _BaseCharacter enemy, RangeAttackSkill skill )
	{
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior005, skill.m_ForceScalar, 
				skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0f, 0f, 0f,
				EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0f );
		TrigActiveOnHitExSkill( enemy );		
	}
	
	/// <summary>
	/// Bullets spawn m_PosOffset units ahead along the facing, e.g. an offset of 2 while facing -z
	/// puts them 2 units behind on z. The skill's count and angle offset are passed through.
	/// </summary>
	public void OnShootAttack( ShootBulletSkill skill )
	{
		Vector3 bulletPos = m_Warrior005.gameObject.transform.position + ( m_Warrior005.GetDirection() * skill.m_PosOffset );
		SendObjMsgHelper.SendMsg_CreateBullets( m_Warrior005.GetName(), m_Warrior005.GetName(), m_Warrior005.GetDirection(), bulletPos,
					skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset,
					skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
					EnumDefine.AttackerType.MonSkill, 0f, EnumDefine.AttackedEffT.None,
					EnumDefine.AttackerEffType.Min, 0f );
	}
	
	/// <summary>
	/// Reads the whirlwind skill cached in Init, so it relies on Init having run; the hit is tagged
	/// as a monster skill and then triggers on-hit extra skills.
	/// </summary>
	public void OnWhirlWindAttackHit( _BaseCharacter enemy )
	{
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior005, m_WhirlWindAttackSkill.m_ForceScalar, 
				m_WhirlWindAttackSkill.m_DamageRate, m_WhirlWindAttackSkill.m_AttEffT, EnumDefine.DmgAttT.None, 0f, 0f, 0f,
				EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0f );
		TrigActiveOnHitExSkill( enemy );
	}
	
	#region Unit State
	
	public override void Init( int id, string targetName )
	{
		base.Init( id, targetName );
		
		m_Warrior005 = (Warrior005_Monster)m_OwnerScript;
		m_ChaseAngle = 0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		// Cached once here; OnWhirlWindAttackHit, DoSkill and WhirlWindAttack_Update all read this
		// field.
		m_WhirlWindAttackSkill = m_Warrior005.GetWhirlWindAttackSkill();
		
		RegistStateHandler( (int)UnitState.Idle, new StateFunc( Idle_Update ) );
		RegistStateHandler( (int)UnitState.MoveTo, new StateFunc( MoveTo_Update ) );
		RegistStateHandler( (int)UnitState.WhirlWindAttack, new StateFunc( WhirlWindAttack_Update ) );
	}
	
	protected void CheckWhirlWindAttack( float range )
	{
		for( int i = 0; i < ObjectManager.m_Heros.Count; i++ )
		{
			_BaseHero target = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if ( !target.IsPossibleAttacked() )
				continue;
			
			// The circle is centred on the monster itself, so targets on every side within range
			// are hit, not just those ahead.
			float dis = PlayHelper.GetDistance( m_Warrior005.gameObject, target.gameObject );
			if ( dis <= range )
			{
				// Each target in range is reported to the monster object first, then to this
				// controller, which sends the attacked message.
				m_Warrior005.OnWhirlWindAttackHit( target );
				OnWhirlWindAttackHit( target );
				continue;
			}
		}
		
		// Hero-team monsters go through the same test, so one check can hit heroes and allied
		// monsters together.
		for( int i = 0; i < ObjectManager.m_HeroTeamMons.Count; i++ )
		{
			_BaseCharacter target = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
			if ( !target.IsPossibleAttacked() )
				continue;
			
			float dis = PlayHelper.GetDistance( m_Warrior005.gameObject, target.gameObject );
			if ( dis <= range )
			{
				m_Warrior005.OnWhirlWindAttackHit( target );
				OnWhirlWindAttackHit( target );
				continue;
			}		
		}		
	}	
	
	protected void DoSkill( GameObject hero )
	{
		int attSkillCount = 3;
		int exSkillCount = m_Warrior005.GetSpellExSkillCount();
		// The integer roll excludes its maximum. With 3 basic attacks and 2 spell skills it runs
		// 0..4, and 0 to 2 (three in five) go to a basic attack.
		int iSkill = Random.Range( 0, attSkillCount + exSkillCount );
		// Requested before the roll is checked; a null result falls back to a basic attack even
		// when the roll chose a spell.
		BaseMonExSkill skill = m_Warrior005.IssueSpellExSkill();
		if ( iSkill < attSkillCount || skill == null )
		{
			// Each basic attack gets a third of this roll: 0 near, 1 shoot, 2 whirlwind.
			iSkill = Random.Range( 0, attSkillCount );
			if ( iSkill == 0 ) // NearAttack...
			{
				RangeAttackSkill rangeAtt = m_Warrior005.GetRangeAttackSkill();
				m_CurCoolTime = rangeAtt.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack( m_Warrior005.GetName(), m_Warrior005.GetName(), m_Warrior005.transform.position, hero.transform.position, iSkill );
			}
			else if ( iSkill == 1 ) // ShootAttack...
			{
				ShootBulletSkill shootAtt = m_Warrior005.GetShootBulletSkill();
				m_CurCoolTime = shootAtt.GetCoolTime();
				SendObjMsgHelper.SendMsg_ShootAttack( m_Warrior005.GetName(), m_Warrior005.GetName(), m_Warrior005.transform.position, hero.transform.position, iSkill );
			}
			else
			{
				m_CurCoolTime = m_WhirlWindAttackSkill.GetCoolTime();
				// Presets the state timer to the hit time that WhirlWindAttack_Update waits for,
				// so a tick starting from this value checks hits at once.
				m_StateTimer = m_WhirlWindAttackSkill.m_SkillHitTime;
				Vector3 dir = hero.transform.position - m_Warrior005.transform.position;
				dir.Normalize();
				// The direction toward the hero is normalized first. A hero at the monster's exact
				// position gives a zero vector, since Unity's Normalize returns zero for near-zero
				// vectors.
				SendObjMsgHelper.SendMsg_WhirlWindAttack( m_Warrior005.GetName(), m_Warrior005.GetName(), m_Warrior005.transform.position, dir, m_WhirlWindAttackSkill.m_WhirlWindTime );
			}
		}
		else
		{
			// Spell skills use a fixed 3-second cooldown and are stored in m_CurSpellSkill.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = skill;
			SendObjMsgHelper.SendMsg_SpellSkill( m_Warrior005.GetName(), m_Warrior005.GetName(), BaseMonExSkill.GetHitEffId(skill) );
		}
	}
	
	public void Idle_Update( float delta )
	{
		// Only this handler counts the cooldown down, so nothing starts until it reaches zero.
		m_CurCoolTime -= delta;
		if ( m_CurCoolTime > 0f )
			return;
		
		GameObject enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior005.m_AttackSight, m_Warrior005.gameObject );
		if ( enemyHero && m_Warrior005.IsPossibleSkill() )
		{
			DoSkill( enemyHero );
			return;
		}		
		
		// 캐릭터가 추적영역안에 있으면 추적...
		enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior005.m_ChaseSight, m_Warrior005.gameObject );
		if ( enemyHero && m_Warrior005.IsPossibleMoveTo() )
		{
			// 추적 시작...
			m_StateTimer = 0f;
			
			// 낼 공격 범위에 들어가게 끔...
			// 추격각도
			float[] chaseAngles = { 0f, -90f, 90f };
			// Equal chance of 0, -90 or 90; the angle and attack sight go to GetEnemyNearPosition
			// to pick where to move.
			int rand = Random.Range( 0, chaseAngles.Length );
			m_ChaseAngle = chaseAngles[ rand ];
			Vector3 destTargetPos = PlayHelper.GetEnemyNearPosition( m_Warrior005.gameObject, enemyHero, m_Warrior005.m_AttackSight, m_ChaseAngle );
			SendObjMsgHelper.SendMsg_MoveTo( m_Warrior005.GetName(), m_Warrior005.GetName(), m_Warrior005.gameObject.transform.position, destTargetPos );
			return;
		}
	}
	
	public void MoveTo_Update( float delta )
	{
		// Attack sight is checked every tick with no cooldown check, so a hero in range interrupts
		// the move at once.
		GameObject enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior005.m_AttackSight, m_Warrior005.gameObject );
		if ( enemyHero && m_Warrior005.IsPossibleSkill() )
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
		enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior005.m_ChaseSight, m_Warrior005.gameObject );
		// Without a reachable hero in chase sight, the Idle message below ends the chase.
		if ( enemyHero && m_Warrior005.IsPossibleMoveTo() )
		{
			// 추적 시작...
			// 낼 공격 범위에 들어가게 끔...
			Vector3 destTargetPos = PlayHelper.GetEnemyNearPosition( m_Warrior005.gameObject, enemyHero, m_Warrior005.m_AttackSight, m_ChaseAngle );
			SendObjMsgHelper.SendMsg_MoveTo( m_Warrior005.GetName(), m_Warrior005.GetName(), m_Warrior005.gameObject.transform.position, destTargetPos );
			return;
		}
		
		// Idle....
		SendObjMsgHelper.SendMsg_Idle( m_Warrior005.GetName(), m_Warrior005.GetName(), m_Warrior005.GetDirection(), m_Warrior005.gameObject.transform.position );
	}
	
	public void WhirlWindAttack_Update( float delta )
	{
		m_StateTimer += delta;
		// The timer resets to zero rather than subtracting the interval, so overshoot is dropped.
		// With hit time 0.3 and ticks of 0.2, the timer reaches 0.2 then 0.4, giving a check every
		// 0.4 s.
		if ( m_StateTimer >= m_WhirlWindAttackSkill.m_SkillHitTime )
		{
			m_StateTimer = 0f;
			CheckWhirlWindAttack( m_WhirlWindAttackSkill.m_HitRange );
		}
	}
	
	#endregion
}

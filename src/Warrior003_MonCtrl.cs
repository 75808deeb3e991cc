/*
 * Drives one monster's AI as a state machine. Init caches the owning Warrior003_Monster and its
 * rush skill, then registers update handlers for Idle, MoveTo and RushAttack. Idle counts down a
 * cooldown, then either attacks a hero inside attack sight or starts chasing one inside chase
 * sight, and MoveTo re-aims that chase every half second. DoSkill picks a near attack, a rush or a
 * spell skill, sets the cooldown and sends the matching message. During a rush, RushAttack_Update
 * periodically hits heroes and hero-team monsters ahead of the monster.
 */
using UnityEngine;

public class Warrior003_MonCtrl : _MonCtrl
{
	protected Warrior003_Monster		m_Warrior003;
	/// <summary>
	/// Flank angle picked once when a chase starts in Idle_Update and reused by every re-aim in
	/// MoveTo_Update, so one chase keeps approaching from the same side.
	/// </summary>
	protected float 					m_ChaseAngle;
	/// <summary>
	/// Seconds left before Idle_Update may act again; only Idle_Update counts it down, and DoSkill
	/// refills it from whichever skill was used.
	/// </summary>
	protected float 					m_CurCoolTime;
	protected RushAttackSkill			m_RushAttackSkill;
	
	/// <summary>
	/// Turns a near-attack hit into an attacked message carrying the skill's force, damage rate and
	/// effect, tagged as a monster skill, then fires any on-hit extra skills against the same
	/// enemy.
	/// </summary>
	public void OnNearAttackHit( _BaseCharacter enemy, RangeAttackSkill skill )
	{
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior003, skill.m_ForceScalar, 
				skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0f, 0f, 0f,
				EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0f );
		TrigActiveOnHitExSkill( enemy );
	}
	
	public void OnRushAttackHit( _BaseCharacter enemy )
	{
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Warrior003, m_RushAttackSkill.m_ForceScalar, 
				m_RushAttackSkill.m_DamageRate, m_RushAttackSkill.m_AttEffT, EnumDefine.DmgAttT.None, 0f, 0f, 0f,
				EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0f );
		TrigActiveOnHitExSkill( enemy );
	}
	
	#region Unit State

	public override void Init( int id, string targetName )
	{
		base.Init( id, targetName );
		
		// m_OwnerScript is read after base.Init returns; an owner of any other type makes this
		// explicit cast throw InvalidCastException.
		m_Warrior003 = (Warrior003_Monster)m_OwnerScript;
		m_ChaseAngle = 0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		m_RushAttackSkill = m_Warrior003.GetRushAttackSkill();
		
		RegistStateHandler( (int)UnitState.Idle, new StateFunc( Idle_Update ) );
		RegistStateHandler( (int)UnitState.MoveTo, new StateFunc( MoveTo_Update ) );
		RegistStateHandler( (int)UnitState.RushAttack, new StateFunc( RushAttack_Update ) );
	}
	
	protected void CheckRushAttack( float range )
	{
		// The hit circle has radius range and is centred range units ahead along the facing. With
		// range 2 facing +z, targets within 2 of the point 2 ahead are hit, so anything from the
		// monster's own position to 4 units ahead on that line qualifies.
		Vector3 pos = m_Warrior003.gameObject.transform.position + ( m_Warrior003.GetDirection() * range );
		for( int i = 0; i < ObjectManager.m_Heros.Count; i++ )
		{
			_BaseHero target = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if ( !target.IsPossibleAttacked() )
				continue;
			
			float dis = Vector3.Distance( pos, target.gameObject.transform.position );
			if ( dis <= range )
			{
				// Each target in range is reported twice: first to the monster object, then to
				// this controller, which sends the attacked message.
				m_Warrior003.OnRushAttackHit( target );
				OnRushAttackHit( target );
				continue;
			}
		}
		
		// Hero-team monsters are checked the same way, so one check can hit heroes and allied
		// monsters together.
		for( int i = 0; i < ObjectManager.m_HeroTeamMons.Count; i++ )
		{
			_BaseCharacter target = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
			if ( !target.IsPossibleAttacked() )
				continue;
			
			float dis = Vector3.Distance( pos, target.gameObject.transform.position );
			if ( dis <= range )
			{
				m_Warrior003.OnRushAttackHit( target );
				OnRushAttackHit( target );
				continue;
			}		
		}	
	}
	
	protected void DoSkill( GameObject hero )
	{
		int attSkillCount = 2;
		int exSkillCount = m_Warrior003.GetSpellExSkillCount();
		// Unity's integer Random.Range excludes the maximum. With 3 spell skills the roll is 0..4,
		// and 0 or 1 (two chances in five) goes to a basic attack.
		int iSkill = Random.Range( 0, attSkillCount + exSkillCount );
		// The spell skill is requested before the roll is checked. A null result forces the
		// basic-attack branch even when the roll chose a spell.
		BaseMonExSkill skill = m_Warrior003.IssueSpellExSkill();
		if ( iSkill < attSkillCount || skill == null )
		{
			// A second, even roll between the two basic attacks: 0 is the near attack, 1 the rush.
			iSkill = Random.Range( 0, attSkillCount );
			if ( iSkill == 0 )
			{
				RangeAttackSkill rangeAtt = m_Warrior003.GetRangeAttackSkill();
				m_CurCoolTime = rangeAtt.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack( m_Warrior003.GetName(), m_Warrior003.GetName(), m_Warrior003.transform.position, hero.transform.position, iSkill );
			}
			else
			{
				m_CurCoolTime = m_RushAttackSkill.GetCoolTime();
				// Presets the state timer to the same hit time that RushAttack_Update waits for,
				// so a tick starting from this value checks for hits at once instead of one
				// interval later.
				m_StateTimer = m_RushAttackSkill.m_SkillHitTime;
				Vector3 dir = hero.transform.position - m_Warrior003.transform.position;
				dir.Normalize();
				SendObjMsgHelper.SendMsg_RushAttack( m_Warrior003.GetName(), m_Warrior003.GetName(), m_Warrior003.transform.position, dir, hero.transform.position, m_RushAttackSkill.m_RushTime );
			}
		}
		else
		{
			// Spell skills use a fixed 3-second cooldown and are kept in m_CurSpellSkill.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = skill;
			SendObjMsgHelper.SendMsg_SpellSkill( m_Warrior003.GetName(), m_Warrior003.GetName(), BaseMonExSkill.GetHitEffId(skill) );
		}
	}
	
	public void Idle_Update( float delta )
	{
		// The cooldown only runs down here; until it reaches zero the monster neither attacks nor
		// starts a chase.
		m_CurCoolTime -= delta;
		if ( m_CurCoolTime > 0f )
			return;
		
		GameObject enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior003.m_AttackSight, m_Warrior003.gameObject );
		if ( enemyHero && m_Warrior003.IsPossibleSkill() )
		{
			DoSkill( enemyHero );
			return;
		}		
		
		// 캐릭터가 추적영역안에 있으면 추적...
		enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior003.m_ChaseSight, m_Warrior003.gameObject );
		if ( enemyHero && m_Warrior003.IsPossibleMoveTo() )
		{
			// 추적 시작...
			m_StateTimer = 0f;
			
			// 낼 공격 범위에 들어가게 끔...
			// 추격각도
			float[] chaseAngles = { 0f, -90f, 90f };
			// Picks 0, -90 or 90 with equal chance. The angle goes to GetEnemyNearPosition, with
			// attack sight as the distance, to choose the point to move to.
			int rand = Random.Range( 0, chaseAngles.Length );
			m_ChaseAngle = chaseAngles[ rand ];
			Vector3 destTargetPos = PlayHelper.GetEnemyNearPosition( m_Warrior003.gameObject, enemyHero, m_Warrior003.m_AttackSight, m_ChaseAngle );
			SendObjMsgHelper.SendMsg_MoveTo( m_Warrior003.GetName(), m_Warrior003.GetName(), m_Warrior003.gameObject.transform.position, destTargetPos );
			return;
		}
	}
	
	public void MoveTo_Update( float delta )
	{
		// MoveTo checks attack sight on every tick without consulting m_CurCoolTime, so a hero
		// coming into range interrupts the move with a skill straight away.
		GameObject enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior003.m_AttackSight, m_Warrior003.gameObject );
		if ( enemyHero && m_Warrior003.IsPossibleSkill() )
		{
			DoSkill( enemyHero );
			return;
		}
		
		m_StateTimer += delta;
		// Re-aims at most once per 0.5 seconds of accumulated time; m_StateTimer was zeroed when
		// the chase began.
		if ( m_StateTimer < 0.5f )
			return;
		
		m_StateTimer = 0f;
		
		// 캐릭터가 추적영역안에 있으면 추적...
		enemyHero = PlayHelper.GetNearEnemyHero( m_Warrior003.m_ChaseSight, m_Warrior003.gameObject );
		// If no hero is in chase sight or movement is not possible, the Idle message below ends
		// the chase, keeping the current facing and position.
		if ( enemyHero && m_Warrior003.IsPossibleMoveTo() )
		{
			// 추적 시작...
			// 낼 공격 범위에 들어가게 끔...
			Vector3 destTargetPos = PlayHelper.GetEnemyNearPosition( m_Warrior003.gameObject, enemyHero, m_Warrior003.m_AttackSight, m_ChaseAngle );
			SendObjMsgHelper.SendMsg_MoveTo( m_Warrior003.GetName(), m_Warrior003.GetName(), m_Warrior003.gameObject.transform.position, destTargetPos );
			return;
		}
		
		// Idle....
		SendObjMsgHelper.SendMsg_Idle( m_Warrior003.GetName(), m_Warrior003.GetName(), m_Warrior003.GetDirection(), m_Warrior003.gameObject.transform.position );
	}
	
	public void RushAttack_Update( float delta )
	{
		m_StateTimer += delta;
		// Hit checks repeat every m_SkillHitTime seconds, and a target still in the circle is hit
		// again each time. With hit time 0.3 and the timer preset by DoSkill, the first tick
		// checks at once, then again after each further 0.3 s.
		if ( m_StateTimer >= m_RushAttackSkill.m_SkillHitTime )
		{
			m_StateTimer = 0f;
			CheckRushAttack( m_RushAttackSkill.m_HitRange );
		}		
	}
	
	#endregion	
}

/*
 * Runs one monster's AI as a set of state handlers. Init takes four skills from the owning
 * monster, sets their priorities from the current power level, sorts them and registers update
 * handlers for four states. Every tick a power-up countdown runs. When it expires, a flag makes
 * the next Idle or MoveTo tick send a power-up message instead of acting. Otherwise those states
 * use a skill when a hero is within attack sight, or turn toward or move toward one within chase
 * sight. All actions and hits go out as messages through SendObjMsgHelper rather than changing the
 * targets directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class PosAdvent002_MonCtrl : _MonCtrl {
	protected PosAdvent002_Monster m_PosAdvent002;

	protected float m_ChaseAngle;
	/// <summary>
	/// Seconds left before Idle may try a skill. DoSkill sets it from the chosen skill's cool time,
	/// and only Idle_Update counts it down.
	/// </summary>
	protected float m_CurCoolTime;
	
	protected float m_PowerUpCoolTimeMax;
	/// <summary>
	/// Counts down from m_PowerUpCoolTimeMax, which is the KeepUpTime of the power data looked up
	/// for a level.
	/// </summary>
	protected float m_CurPowerUpCoolTime;

	// 몬스터스킬
	protected RangeAttackSkill m_RangeAttackSkill;
	protected RushAttackSkill m_RushAttackSkill;
	protected ShootBulletSkill m_ShootMultiBulletSkill;
	protected FloorTypeMonSpawnSkill m_SpawnFloorTypeBulletSkill;

	/// <summary>
	/// Holds the four skills sorted ascending by m_Priority, so DoSkill tries the lowest priority
	/// value first.
	/// </summary>
	protected List<MonsterSkill> m_SkillList = new List<MonsterSkill>();

	protected bool m_PowerUpFlag;
	/// <summary>
	/// Index into the spawn skill's m_MonSpawnPosQueue. DoSkill resets it to 0 and
	/// SpawnFloorTypeMon advances it.
	/// </summary>
	protected int m_CurSpawnIndex;


	// inspector
	public int[] m_RangeAttackSkillPrioritys = new int[5];
	public int[] m_RushAttackSkillPrioritys = new int[5];
	public int[] m_ShootMultiBulletSkillPrioritys = new int[5];
	public int[] m_SpawnFloorTypeBulletSkillPrioritys = new int[5];

	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

		// The cast throws if the owner script is not a PosAdvent002_Monster.
		m_PosAdvent002 = (PosAdvent002_Monster)m_OwnerScript;

		m_ChaseAngle = 0.0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

		m_PowerUpCoolTimeMax = FileManager.findPosAdventPowerData(m_PosAdvent002.GetPowerLevel()).KeepUpTime;
		m_CurPowerUpCoolTime = m_PowerUpCoolTimeMax;

		m_RangeAttackSkill = m_PosAdvent002.GetRangeAttackSkill();
		m_SkillList.Add( m_RangeAttackSkill );
		
		m_RushAttackSkill = m_PosAdvent002.GetRushAttackSkill();
		m_SkillList.Add( m_RushAttackSkill );
		
		m_ShootMultiBulletSkill = m_PosAdvent002.GetShootMultiBulletSkill();
		m_SkillList.Add( m_ShootMultiBulletSkill );
		
		m_SpawnFloorTypeBulletSkill = m_PosAdvent002.GetSpawnFloorTypeBulletSkill();
		m_SkillList.Add( m_SpawnFloorTypeBulletSkill );
		
		
		// Must run after all four Adds, because it only sets priorities on skills it finds in
		// m_SkillList.
		RefreshSkillPriority();

		m_SkillList.Sort( delegate( MonsterSkill s1, MonsterSkill s2 ) {
			return s1.m_Priority.CompareTo( s2.m_Priority );
		} );

		m_PowerUpFlag = false;

		m_CurSpawnIndex = 0;

		// Only these four states get handlers from this class.
		RegistStateHandler( EnumDefine.State.Idle, Idle_Update );
		RegistStateHandler( EnumDefine.State.MoveTo, MoveTo_Update );
		RegistStateHandler( EnumDefine.State.RushAttack, RushAttack_Update );
		RegistStateHandler( EnumDefine.State.SpawnFloorTypeBullet, SpawnFloorTypeBullet_Update );
	}


	protected override void UpdateCtrl( float delta )
	{
		base.UpdateCtrl( delta );

		// The power-up timer runs every tick whatever the state, after the base update.
		UpdateMonPowerUpTimer( delta );
	}


	public virtual void TrigActiveOnHitExSkill( _BaseCharacter tg, int debuffId )
	{
		// A negative debuff id means the hit carries no extra on-hit skill.
		if( 0 > debuffId )
			return;

		BaseMonExSkill monEx = m_Monster.IssueActiveOnHitExSkill( debuffId );

		// A skill is triggered only when IssueActiveOnHitExSkill returns one.
		if( monEx != null )
			monEx.TrigActiveOnHit( tg );
	}


	protected void UpdateMonPowerUpTimer( float delta )
	{
		this.m_CurPowerUpCoolTime -= delta;
		
		// On expiry, the timer refills with the KeepUpTime of the next level (current + 1, clamped
		// to 4) and raises the flag. The level itself is not changed here; at level 4 the timer
		// keeps refilling from level 4's data and keeps raising the flag.
		if( 0.0f > m_CurPowerUpCoolTime )
		{
			int powerLev = m_PosAdvent002.GetPowerLevel() + 1;
			powerLev = Mathf.Clamp( powerLev, 0, 4 );

			m_PowerUpCoolTimeMax = FileManager.findPosAdventPowerData( powerLev ).KeepUpTime;
			m_CurPowerUpCoolTime = m_PowerUpCoolTimeMax;

			m_PowerUpFlag = true;
		}
	}
	
	
	protected void CheckRushAttack( float range )
	{
		// The hit circle is centred range units ahead along the facing, with radius range. With
		// range 2, the centre is 2 units ahead, and targets up to 4 units in front can be hit.
		Vector3 pos = m_PosAdvent002.gameObject.transform.position + m_PosAdvent002.GetDirection() * range;

		for( int i=0; i<ObjectManager.m_Heros.Count; i++ )
		{
			_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();

			if( !hero.IsPossibleAttacked() )
				continue;

			float length = Vector3.Distance( pos, hero.gameObject.transform.position );
			if( length <= range  )
			{
				// The owner is notified first; this controller's OnRushAttackHit then sends the
				// damage message.
				m_PosAdvent002.OnRushAttackHit( hero );
				
				OnRushAttackHit( hero );
			}
		}
		
		// Hero-team monsters get the same test and hits as heroes.
		for( int i=0; i<ObjectManager.m_HeroTeamMons.Count; i++ )
		{
			_BaseCharacter mon = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();

			if( !mon.IsPossibleAttacked() )
				continue;

			float length = Vector3.Distance( pos, mon.gameObject.transform.position );
			if( length <= range  )
			{
				m_PosAdvent002.OnRushAttackHit( mon );
				
				OnRushAttackHit( mon );
			}
		}
	}

	protected void SpawnFloorTypeMon()
	{
		OnSpawnFloorMon( m_SpawnFloorTypeBulletSkill.m_MonSpawnPosQueue[m_CurSpawnIndex] );
		
		m_CurSpawnIndex++;
		// Clamping holds the index on the last queued position, so extra ticks reuse it instead of
		// running past the end. With three positions, ticks use indices 0, 1, 2, 2, 2.
		m_CurSpawnIndex = Mathf.Clamp( m_CurSpawnIndex, 0, m_SpawnFloorTypeBulletSkill.m_MonSpawnPosQueue.Count - 1 );
	}



	/// <summary>
	/// Public so priorities can be reapplied and the list re-sorted after the power level changes.
	/// </summary>
	public void RefreshSkillPriority()
	{
		int powerLev = m_PosAdvent002.GetPowerLevel();
		powerLev = Mathf.Clamp( powerLev, 0, 4 );

		foreach( MonsterSkill skill in m_SkillList )
		{
			if( skill.Equals(m_RangeAttackSkill) )
			{
				m_RangeAttackSkill.SetPriority( m_RangeAttackSkillPrioritys[powerLev] );
			}
			else if( skill.Equals(m_RushAttackSkill) )
			{
				m_RushAttackSkill.SetPriority( m_RushAttackSkillPrioritys[powerLev] );
			}
			else if( skill.Equals(m_ShootMultiBulletSkill) )
			{
				m_ShootMultiBulletSkill.SetPriority( m_ShootMultiBulletSkillPrioritys[powerLev] );
			}
			else if( skill.Equals(m_SpawnFloorTypeBulletSkill) )
			{
				m_SpawnFloorTypeBulletSkill.SetPriority( m_SpawnFloorTypeBulletSkillPrioritys[powerLev] );
			}
		}
		
		m_SkillList.Sort( delegate( MonsterSkill s1, MonsterSkill s2 ) {
			return s1.m_Priority.CompareTo( s2.m_Priority );
		} );
	}
	
	
	/// <summary>
	/// Takes the first skill in priority order whose SelectSkill returns true, sets the cooldown
	/// from it and sends its action message. The break means at most one skill per call. If none is
	/// selectable, nothing is sent and m_CurCoolTime is left unchanged.
	/// </summary>
	protected void DoSkill( GameObject hero )
	{
		foreach( MonsterSkill skill in m_SkillList )
		{
			if( false == skill.SelectSkill() )
				continue;

			if( skill.Equals(m_RangeAttackSkill) )
			{
				m_CurCoolTime = m_RangeAttackSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.transform.position, hero.transform.position, 0 );
			}
			else if( skill.Equals(m_RushAttackSkill) )
			{
				m_CurCoolTime = m_RushAttackSkill.GetCoolTime();
				// Presets the state timer to the hit time, so if it still holds this value when
				// RushAttack_Update runs, the first hit check fires on that first tick.
				m_StateTimer = m_RushAttackSkill.m_SkillHitTime;

				Vector3 dir = hero.transform.position - m_PosAdvent002.transform.position;
				dir.Normalize();
				SendObjMsgHelper.SendMsg_RushAttack( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.transform.position, dir, hero.transform.position, m_RushAttackSkill.m_RushTime );
			}
			else if( skill.Equals(m_ShootMultiBulletSkill) )
			{
				m_CurCoolTime = m_ShootMultiBulletSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_ShootAttack( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.transform.position, hero.transform.position, 2 );
			}
			else if( skill.Equals(m_SpawnFloorTypeBulletSkill) )
			{
				// The index is reset and spawn positions are refreshed before the message, so
				// SpawnFloorTypeMon starts from the first new position.
				m_CurSpawnIndex = 0;
				m_SpawnFloorTypeBulletSkill.SetSpawnPos();

				m_CurCoolTime = m_SpawnFloorTypeBulletSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_FloorTypeMonSpawn( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.GetDirection(), m_PosAdvent002.transform.position, m_SpawnFloorTypeBulletSkill.m_SpawnTime );
			}
			
			break;
		}
	}
	
	protected void DoPoewerUp()
	{
		// The flag is cleared before sending, so only one power-up message goes out per timer
		// expiry.
		m_PowerUpFlag = false;

		SendObjMsgHelper.SendMsg_PowerUpAdvent( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.transform.forward, m_PosAdvent002.transform.position );
	}
	
	public void OnNearAttackHit( _BaseCharacter enemy, RangeAttackSkill skill )
	{
		SendObjMsgHelper.SendMsg_Attacked( 	enemy, m_PosAdvent002, skill.m_ForceScalar, skill.m_DamageRate, 
		                                  	skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
		                                  	EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f );

		TrigActiveOnHitExSkill( enemy, skill.m_HitDebuffId );
	}
	
	public void OnRushAttackHit( _BaseCharacter enemy )
	{
		SendObjMsgHelper.SendMsg_Attacked( 	enemy, m_PosAdvent002, m_RushAttackSkill.m_ForceScalar, m_RushAttackSkill.m_DamageRate,
		                                  	m_RushAttackSkill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
		                                  	EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f );

		TrigActiveOnHitExSkill( enemy, m_RushAttackSkill.m_HitDebuffId );
	}
	
	public void OnShootAttackHit( ShootBulletSkill skill )
	{
		// Bullets start m_PosOffset units ahead of the monster along its facing.
		Vector3 pos = m_PosAdvent002.transform.position + m_PosAdvent002.GetDirection() * skill.m_PosOffset;
		
		SendObjMsgHelper.SendMsg_CreateBullets( 	m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.GetDirection(), pos, skill.m_BulletId, 
		                                        	skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
		                                        	EnumDefine.AttackerType.MonSkill, 0.0f, EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f );
	}

	// m_SpawnFloorTypeBulletSkill
	public void OnSpawnFloorMon( GameObject spawnPosObj )
	{
		// The integer Random.Range excludes its upper bound, so any index of m_MonIds can be
		// drawn. The same index reads m_MonGrades, so that array must be at least as long.
		int randIndex = Random.Range( 0, m_SpawnFloorTypeBulletSkill.m_MonIds.Length );
		int monId = m_SpawnFloorTypeBulletSkill.m_MonIds[randIndex];
		int monGrowth = m_PosAdvent002.GetGrowth( EnumDefine.GrowthT.Min );
		EnumDefine.MonGrade monGrade = m_SpawnFloorTypeBulletSkill.m_MonGrades[randIndex];

		SendObjMsgHelper.SendMsg_CreateMonsters( 	m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), spawnPosObj.transform.position, m_PosAdvent002.GetDirection(), 0.0f,
		                                         	monId, (int)monGrade, monGrowth, 1 );
	}
	

	public void DoFinishAttack_AllKill()
	{
		// Sends Die, credited to this monster, to every hero and hero-team monster not already
		// dead.
		for( int i=0; i < ObjectManager.m_HeroScripts.Count; i++ )
		{
			_BaseHero hero = ObjectManager.m_HeroScripts[i];
			
			if( hero.GetCurState() == EnumDefine.State.Die )
				continue;
			
			SendObjMsgHelper.SendMsg_Die( hero.GetName(), m_PosAdvent002.GetName(), hero.GetDirection(), hero.transform.position );
		}
		
		for( int i=0; i < ObjectManager.m_HeroTeamMons.Count; i++ )
		{
			_BaseCharacter mon = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
			
			if( mon.GetCurState() == EnumDefine.State.Die )
				continue;
			
			SendObjMsgHelper.SendMsg_Die( mon.GetName(), m_PosAdvent002.GetName(), mon.GetDirection(), mon.transform.position );
		}
	}


	// state
	public void Idle_Update( float delta )
	{
		// A pending power-up takes precedence over everything else in Idle, and the skill cooldown
		// does not tick on that frame.
		if( m_PowerUpFlag )
		{
			DoPoewerUp();
			return;
		}

		m_CurCoolTime -= delta;
		// Skills are tried only once the cooldown has reached zero or below.
		if( 0.0f < this.m_CurCoolTime )
			return;


		GameObject nearHero = PlayHelper.GetNearEnemyHero( m_PosAdvent002.m_AttackSight, m_PosAdvent002.gameObject );
		if( nearHero && m_PosAdvent002.IsPossibleSkill() )
		{
			DoSkill( nearHero );
			return;
		}
		
		// Falls back to the chase range when no usable target is within attack sight.
		nearHero = PlayHelper.GetNearEnemyHero( m_PosAdvent002.m_ChaseSight, m_PosAdvent002.gameObject );
		if( nearHero && m_PosAdvent002.IsPossibleMoveTo() )
		{
			m_StateTimer = 0.0f;

			Vector3 dir = nearHero.transform.localPosition - m_PosAdvent002.transform.localPosition;
			dir.Normalize();
			
			float dot = Vector3.Dot( m_PosAdvent002.GetDirection(), dir );
			
			// For unit vectors, a dot of 0.98 is roughly 11.5 degrees, so the monster turns first
			// unless the target is nearly straight ahead.
			if( dot < 0.98f )
			{
				// In Unity's left-handed axes, facing (0,0,1) crossed with up gives (-1,0,0),
				// which points left. A positive dot therefore means the target is on the left.
				Vector3 cross = Vector3.Cross( m_PosAdvent002.GetDirection(), Vector3.up );
				dot = Vector3.Dot( dir, cross );
				
				bool left = false;
				if( dot > 0.0f )
					left = true;
				
				SendObjMsgHelper.SendMsg_Turn( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.GetDirection(), m_PosAdvent002.transform.position, nearHero.transform.position, left, 0.5f );
			}
			else
			{
				// The chase angle is always reset to 0 before computing the approach point near
				// the target.
				m_ChaseAngle = 0.0f;

				Vector3 movePos = PlayHelper.GetEnemyNearPosition( m_PosAdvent002.gameObject, nearHero, m_PosAdvent002.m_AttackSight, m_ChaseAngle );
				SendObjMsgHelper.SendMsg_MoveTo( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.transform.position, movePos );
			}
		}
	}

	public void MoveTo_Update( float delta )
	{
		if( m_PowerUpFlag )
		{
			DoPoewerUp();
			return;
		}

		GameObject nearHero = PlayHelper.GetNearEnemyHero( m_PosAdvent002.m_AttackSight, m_PosAdvent002.gameObject );
		// Unlike Idle, MoveTo tries a skill every tick without waiting on m_CurCoolTime.
		if( nearHero && m_PosAdvent002.IsPossibleSkill() )
		{
			DoSkill( nearHero );
			return;
		}
		
		m_StateTimer += delta;
		// The chase decision is re-evaluated only every 0.5 seconds while moving.
		if( m_StateTimer >= 0.5f )
		{
			m_StateTimer = 0.0f;
			
			nearHero = PlayHelper.GetNearEnemyHero( m_PosAdvent002.m_ChaseSight, m_PosAdvent002.gameObject );
			if( nearHero && m_PosAdvent002.IsPossibleMoveTo() )
			{
				Vector3 dir = nearHero.transform.localPosition - m_PosAdvent002.transform.localPosition;
				dir.Normalize();
				
				float dot = Vector3.Dot( m_PosAdvent002.GetDirection(), dir );
				
				if( dot < 0.98f )
				{
					Vector3 cross = Vector3.Cross( m_PosAdvent002.GetDirection(), Vector3.up );
					dot = Vector3.Dot( dir, cross );
					
					bool left = false;
					if( dot > 0.0f )
						left = true;
					
					SendObjMsgHelper.SendMsg_Turn( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.GetDirection(), m_PosAdvent002.transform.position, nearHero.transform.position, left, 0.5f );
				}
				else
				{
					m_ChaseAngle = 0.0f;
					
					Vector3 movePos = PlayHelper.GetEnemyNearPosition( m_PosAdvent002.gameObject, nearHero, m_PosAdvent002.m_AttackSight, m_ChaseAngle );
					SendObjMsgHelper.SendMsg_MoveTo( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.transform.position, movePos );
				}
			}
			else
			{
				// With no reachable target in chase sight, the monster is sent back to Idle.
				SendObjMsgHelper.SendMsg_Idle( m_PosAdvent002.GetName(), m_PosAdvent002.GetName(), m_PosAdvent002.GetDirection(), m_PosAdvent002.transform.position );
			}
		}
	}

	public void RushAttack_Update( float delta )
	{
		m_StateTimer += delta;
		// The hit check repeats every m_SkillHitTime while the rush lasts, so a target that stays
		// in range can be hit more than once.
		if( m_StateTimer >= m_RushAttackSkill.m_SkillHitTime )
		{
			m_StateTimer = 0.0f;
			CheckRushAttack( m_RushAttackSkill.m_HitRange );
		}
	}

	public void SpawnFloorTypeBullet_Update( float delta )
	{
		m_StateTimer += delta;
		// One monster spawns at the next queued position each m_SkillHitTime interval.
		if( m_StateTimer >= m_SpawnFloorTypeBulletSkill.m_SkillHitTime )
		{
			m_StateTimer = 0.0f;
			SpawnFloorTypeMon();
		}
	}
}

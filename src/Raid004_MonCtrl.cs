/*
 * Drives a raid boss's AI as a per-frame state controller. Init caches the owner monster and its
 * skill objects, then registers handlers for the Idle, MoveTo and OutIdle states. UpdateCtrl ticks
 * two shared cooldowns, the jump-out timer and the spawn timer. The Idle and MoveTo handlers
 * choose, in fixed priority, spawning, jumping out, a skill on a hero in attack sight, or turning
 * and moving toward a hero in chase sight, and they send each action as a message through
 * SendObjMsgHelper. The On... callbacks fire bullets, create the heart monster, track the child
 * monster by name, count flight laps and resolve special attacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Raid004_MonCtrl : _MonCtrl {

	/// <summary>
	/// Seconds between jump-outs. Init and DoJumpOut reset m_JumpOutTimer to this, and
	/// UpdateJumpOutTimer counts it down to zero.
	/// </summary>
	protected const float m_JumpOutCooltimeMax = 15.0f;

	/// <summary>
	/// Outcome of a flight phase. DoJumpOut resets it to None, OnDieChildMon sets HeartBreak when
	/// the tracked child dies, and that value makes OnFlightAroundEnd send a jump-in.
	/// </summary>
	public enum eFlightResult { None = 0, HeartBreak, }
	
	protected Raid004_Monster m_Raid004;
	/// <summary>
	/// Angle passed to GetEnemyNearPosition when picking a chase point; each chase sets it to zero
	/// just before the call.
	/// </summary>
	protected float m_ChaseAngle;
	/// <summary>
	/// Cooldown before the next attack. DoSkill sets it from the chosen skill, and only Idle_Update
	/// counts it down.
	/// </summary>
	protected float m_CurCoolTime;

	protected DropBulletSkill m_DropBulletSkill;
	protected DropBulletSkill m_DropThunderSkill;
	protected MonSpawnSkill	m_MonSpawnSkill;

	protected float m_JumpOutTimer;
	/// <summary>
	/// Flight laps finished since the last jump-out; OnFlightAroundEnd compares it with
	/// m_Raid004.m_FlightAroundCount.
	/// </summary>
	protected int m_AccumFlightAroundCnt;

	protected float m_CurMonSpawnCoolTime;
    /// <summary>
    /// Name of the last child monster passed to OnAdventChildMon. It stays empty until then, and
    /// the special attacks send it a die message only when it is non-empty.
    /// </summary>
    protected string m_ChildObjName;
	protected eFlightResult m_FlightResult;

	/// <summary>
	/// Drop-thunder volleys fired since DoSkill last chose that skill. Zero marks the first volley,
	/// which reads reference positions from index 0.
	/// </summary>
	protected int m_CurDropThunderIdx;

	public override void Init (int id, string targetName )
	{
		base.Init ( id, targetName );

		m_Raid004 = (Raid004_Monster)m_OwnerScript;
		m_ChaseAngle = 0.0f;

		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

		m_DropBulletSkill = m_Raid004.GetDropBulletSkill();
		m_DropThunderSkill = m_Raid004.GetDropThunderSkill();
		m_MonSpawnSkill = m_Raid004.GetMonSpawnSkill();

		m_JumpOutTimer = m_JumpOutCooltimeMax;

		// The spawn skill starts on a full cooldown, so no spawn can happen until
		// m_MonSpawnCoolTime seconds have passed outside the paused states.
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		m_ChildObjName = string.Empty;

		// This class registers handlers for only these three states.
		RegistStateHandler( (int)EnumDefine.CharStateType.Idle, new StateFunc( Idle_Update ) );
		RegistStateHandler( (int)EnumDefine.CharStateType.MoveTo, new StateFunc( MoveTo_Update ) );		
		RegistStateHandler( (int)EnumDefine.CharStateType.OutIdle, new StateFunc( OutIdle_Update ) );
	}


	protected override void UpdateCtrl ( float delta )
	{
		base.UpdateCtrl (delta);

		// Both timers tick after the base update.
		UpdateJumpOutTimer( delta );
		UpdateMonSpawnTimer( delta );
	}

	/// <summary>
	/// Pauses the jump-out countdown during OutIn, CustomSpell, OutIdle and OutOut, so time spent
	/// flying or casting does not bring the next jump-out closer. The value clamps at zero, which
	/// is the trigger value that Idle_Update and MoveTo_Update test.
	/// </summary>
	private void UpdateJumpOutTimer( float delta )
	{
		int iState = m_Raid004.GetCurState();
		if ( iState == (int)EnumDefine.CharStateType.OutIn )
			return;

		if ( iState == (int)EnumDefine.CharStateType.CustomSpell )
			return;

		if ( iState == (int)EnumDefine.CharStateType.OutIdle )
			return;
		
		if ( iState == (int)EnumDefine.CharStateType.OutOut )
			return;

		m_JumpOutTimer -= delta;
		if ( m_JumpOutTimer < 0.0f )
			m_JumpOutTimer = 0.0f;
	}

	/// <summary>
	/// Uses the same pause list and zero clamp as the jump-out timer, applied here to the spawn
	/// cooldown.
	/// </summary>
	private void UpdateMonSpawnTimer( float delta )
	{
		int iState = m_Raid004.GetCurState();
		if ( iState == (int)EnumDefine.CharStateType.OutIn )
			return;
		
		if ( iState == (int)EnumDefine.CharStateType.CustomSpell )
			return;
		
		if ( iState == (int)EnumDefine.CharStateType.OutIdle )
			return;
		
		if ( iState == (int)EnumDefine.CharStateType.OutOut )
			return;

		m_CurMonSpawnCoolTime -= delta;
		if ( m_CurMonSpawnCoolTime < 0.0f )
			m_CurMonSpawnCoolTime = 0.0f;
	}

	/// <summary>
	/// Chooses one of four fixed attacks or a spell ex-skill. skillNum is 4 plus the spell count,
	/// and a roll below 4 means a fixed attack. For example, with 2 spells a roll of 4 or 5 picks
	/// the spell, a 2 in 6 chance. If IssueSpellExSkill returns null, a fixed attack is used
	/// anyway.
	/// </summary>
	protected void DoSkill( GameObject hero )
	{
		int		TBSIdx;
		int		RangeSkillIdx;
		int		ThunderSkillIdx;		
		int		actSkillNum = 4;
		int		spellSkillNum = m_Raid004.GetSpellExSkillCount();
		int		skillNum = actSkillNum + spellSkillNum;
		
		int		iSkillIdx = Random.Range( 0, skillNum );

		// Issue Spell Skill...
		BaseMonExSkill spellSkill = m_Raid004.IssueSpellExSkill();

		if ( iSkillIdx < actSkillNum || spellSkill == null )
		{
			// Rolls again in 0..3 so the four fixed attacks are equally likely, whatever the first
			// roll was.
			iSkillIdx = Random.Range( 0, actSkillNum );
			TBSIdx = 0;
			RangeSkillIdx = 1;
			ThunderSkillIdx = 2;
			
			// Index 0 sends a near attack with the range attack skill's cooldown, 1 a drop-bullet
			// attack, 2 a near attack with the spin skill's cooldown, and 3 a drop-thunder attack.
			// The last message argument carries the index.
			if ( iSkillIdx == TBSIdx )
			{
				RangeAttackSkill skill = m_Raid004.GetRangeAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.transform.position, hero.transform.position, 0 );
			}
			else
				if ( iSkillIdx == RangeSkillIdx )
			{
				m_CurCoolTime = m_DropBulletSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_DropBulletAttack( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.transform.position, hero.transform.position, 1 );
			}		
			else
				if ( iSkillIdx == ThunderSkillIdx )
			{
				RangeAttackSkill skill = m_Raid004.GetRangeSpinAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.transform.position, hero.transform.position, 2 );
			}
			else 
				if ( iSkillIdx == 3 )
			{
				// Resets the volley counter so OnDropThunderAttack starts from reference position
				// 0 for this cast.
				m_CurDropThunderIdx = 0;
				m_CurCoolTime = m_DropThunderSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_DropBulletAttack( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.transform.position, hero.transform.position, 3 );
			}
		}
		else
		{
			// Spells use a fixed three-second cooldown and are stored in the base-class field
			// m_CurSpellSkill.
			m_CurCoolTime = 3.0f;
			m_CurSpellSkill = spellSkill;
			SendObjMsgHelper.SendMsg_SpellSkill( m_Raid004.GetName(), m_Raid004.GetName(), BaseMonExSkill.GetHitEffId(spellSkill) );
		}
	}

	protected void DoSpawn()
	{
		// Restarts the spawn cooldown before the message is sent, so the spawn check does not fire
		// again on the next frame.
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		SendObjMsgHelper.SendMsg_MonSpawnStart( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.GetDirection(), m_Raid004.transform.position );
	}

	protected void DoJumpOut()
	{
		// Resets everything the flight sequence reads: the state timer that paces OutIdle thunder,
		// the jump-out cooldown, the lap count and the flight result. It then asks the boss to
		// jump from its position to its base position.
		m_StateTimer = 0.0f;
		m_JumpOutTimer = m_JumpOutCooltimeMax;
		m_AccumFlightAroundCnt = 0;

		m_FlightResult = eFlightResult.None;
		SendObjMsgHelper.SendMsg_JumpOut( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.transform.position, m_Raid004.GetBasePos() );
	}

	/// <summary>
	/// Drops m_FlightThunderCount bullets straight down from height 20. They land at points up to 5
	/// units off on x and z around the nearest hero in chase sight. Nothing fires if no hero is in
	/// range.
	/// </summary>
	protected void DoFlightThunder()
	{
		GameObject hero = PlayHelper.GetNearEnemyHero(m_Raid004.m_ChaseSight, m_Raid004.gameObject);
		if ( hero == null )
			return;

		Vector3 heroPosition = hero.transform.position;
		int drawDragonCnt = m_Raid004.m_FlightThunderCount;
		Vector3[] dirs = new Vector3[drawDragonCnt];
		Vector3[] positions = new Vector3[drawDragonCnt];
		for ( int ii=0; ii < drawDragonCnt; ii++ )
		{
			dirs[ii] = -Vector3.up;
			positions[ii] = heroPosition;
			positions[ii].y = 20.0f;
			positions[ii].x += Random.Range(-5.0f, 5.0f);
			positions[ii].z += Random.Range(-5.0f, 5.0f);
		}

		SendObjMsgHelper.SendMsg_CreateMultiBullet( m_Raid004.GetName(), m_Raid004.GetName(), dirs, positions, 34, 1.0f, drawDragonCnt, 
		                                           EnumDefine.DmgAttT.TD, 30.0f, 3.0f, 
		                                           EnumDefine.AttackerType.MonSkill, 0.0f, EnumDefine.AttackedEffT.None,
		                                           EnumDefine.AttackerEffType.Min, 0.0f );
	}

	/// <summary>
	/// Creates one heart monster at the base position, facing -Z, at the boss's minimum growth
	/// value.
	/// </summary>
	public void OnJumpOutEnd()
	{
		int growth = m_Raid004.GetGrowth( EnumDefine.GrowthT.Min );
		SendObjMsgHelper.SendMsg_CreateMonsters( m_Raid004.GetName(), m_Raid004.GetName(),
		                                        m_Raid004.GetBasePos(), -Vector3.forward, 1.0f,
		                                        m_Raid004.m_DragonHeartMonId, 
		                                        (int)m_Raid004.m_DragonHeartMonGrade,
		                                        growth, 1 );
	}

	/// <summary>
	/// Remembers the child's name so its death can end the flight with HeartBreak. In CustomSpell
	/// mode it rolls 1..100 for each listed skull spell, and a roll at or below TrigRate triggers
	/// it, so TrigRate 30 fires 30 percent of the time. Only entries whose DebuffId is at or above
	/// the skull range minimum apply a debuff.
	/// </summary>
	public override void OnAdventChildMon (_BaseMonster childMon)
	{
		m_ChildObjName = childMon.GetName();

		if ( m_Raid004.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.CustomSpell )
		{
			for ( int ii=0; ii < m_Raid004.m_GenSkullCustomSpells.Length; ii++ )
			{
				List<MonExSkillData> skills = FileManager.findEtcMonExSkillData( m_Raid004.m_GenSkullCustomSpells[ii] );
				if ( skills == null )
					continue;
				
				for ( int jj=0; jj < skills.Count; jj++ )
				{
					int rndRate = Random.Range( 1, 101 );
					if ( rndRate <= skills[jj].TrigRate )
					{
						if ( skills[jj].DebuffId >= (int)EnumDefine.eMonSkullDebuffIdRange.Min )
							DoCustomSpellDebuff( skills[jj] );
					}
				}
			}
		}
	}

	/// <summary>
	/// Only the most recently announced child counts; any other child dying changes nothing here.
	/// </summary>
	public override void OnDieChildMon (_BaseMonster childMon)
	{
		if ( m_ChildObjName == childMon.GetName() )
		{
			m_StateTimer = 0.0f;
			m_FlightResult = eFlightResult.HeartBreak; // 심장부서짐!...
		}

	}

	/// <summary>
	/// Called after each flight lap. A broken heart ends the flight at once with a jump-in toward
	/// the hero reference position, and that lap is not counted. Otherwise the lap is counted. From
	/// the m_FlightAroundCount-th lap on, near attack index 5 is sent toward that position, since
	/// the counter is not reset here.
	/// </summary>
	public void OnFlightAroundEnd()
	{
		if ( m_FlightResult == eFlightResult.HeartBreak )
		{
			SendObjMsgHelper.SendMsg_JumpIn( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.transform.position, StageManager.GetRefPosition( (int)EnumDefine.eRefObjIdx.Hero ) );
			return;
		}

		m_AccumFlightAroundCnt++;
		if ( m_AccumFlightAroundCnt >= m_Raid004.m_FlightAroundCount )
		{
			SendObjMsgHelper.SendMsg_NearAttack( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.transform.position, StageManager.GetRefPosition( (int)EnumDefine.eRefObjIdx.Hero ), 5 );
		}
	}

	/// <summary>
	/// Applies the skill's force, damage rate and effect to the character hit, then lets on-hit
	/// ex-skills trigger on it.
	/// </summary>
	public void OnNearAttackHit( _BaseCharacter enemy, RangeAttackSkill skill )
	{
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Raid004, skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT,
		                                  EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
		                                  EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f );

		TrigActiveOnHitExSkill( enemy );
	}
	
	/// <summary>
	/// Handles the spin attack exactly as OnNearAttackHit handles the near attack.
	/// </summary>
	public void OnNearSpinAttackHit( _BaseCharacter enemy, RangeAttackSkill skill )
	{
		SendObjMsgHelper.SendMsg_Attacked( enemy, m_Raid004, skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT,
		                                  EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
		                                  EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f );

		TrigActiveOnHitExSkill( enemy );
	}

	public void OnDropBulletAttack( DropBulletSkill skill )
	{
		GameObject hero = PlayHelper.GetNearEnemyHero(m_Raid004.m_ChaseSight, m_Raid004.gameObject);
		if ( hero == null )
			return;
		
		Vector3 dir = -Vector3.up;
		Vector3 targetPos = hero.transform.position;		
		// Bullets are staggered in time: the first waits 0.1 seconds and each later one waits
		// m_DropDelay more.
		float timeDelay = 0.1f;

		for ( int ii=0; ii < skill.m_BulletCount; ii++ )
		{
			// The random offset adds up on targetPos, so each bullet lands within m_DropRange of
			// the previous one, not of the hero. With range 3, the third bullet can be up to 9
			// units from the hero on each axis.
			targetPos.x += Random.Range( -skill.m_DropRange, skill.m_DropRange );
			targetPos.y = 20.0f;
			targetPos.z += Random.Range( -skill.m_DropRange, skill.m_DropRange );

			SendObjMsgHelper.SendMsg_CreateBullet( m_Raid004.GetName(), m_Raid004.GetName(), 
			                                      dir, targetPos, 
			                                      skill.m_BulletId, skill.m_DamageRate, 
			                                      skill.m_ForceDmgAttType, 
			                                      skill.m_ForceDmgAddRate,
			                                      skill.m_ForceDebuffTime, 
			                                      timeDelay,
			                                      1.0f, EnumDefine.AttackerType.MonSkill,
			                                      0.0f, EnumDefine.AttackedEffT.None,
			                                      EnumDefine.AttackerEffType.Min, 0.0f );

			timeDelay += skill.m_DropDelay;
		}
	}

	public void OnDropThunderAttack( DropBulletSkill skill )
	{
		int count = skill.m_BulletCount;
		// Rejects a bullet count larger than the reference positions left from the start index,
		// since each bullet takes one position in turn.
		if ( count + ( m_CurDropThunderIdx > 0 ? 5 : 0 ) > skill.m_RefPositions.Length )
		{
			Debug.Log("OnDropThunderAttack: Invalid Ref Positions");
			return;
		}

		Vector3[] dirs = new Vector3[count];
		Vector3[] positions = new Vector3[count];

		int startIdx = 0;
		// The second and later volleys read reference positions from index 5 on, so with a count
		// of c the array needs 5 + c entries, which the length check above covers.
		if ( m_CurDropThunderIdx > 0 )
			startIdx = 5;

		for ( int ii=0; ii < count; ii++ )
		{
			dirs[ii] = -Vector3.up;
			// startIdx advances once per bullet. With 3 bullets, the first volley uses positions
			// 0..2 and later volleys use 5..7, each spread by up to 2 units.
			positions[ii] = skill.m_RefPositions[startIdx].transform.position;
			positions[ii].y = 20.0f;
			positions[ii].x += Random.Range(-2.0f, 2.0f);
			positions[ii].z += Random.Range(-2.0f, 2.0f);
			startIdx++;
		}
		
		SendObjMsgHelper.SendMsg_CreateMultiBullet( m_Raid004.GetName(), m_Raid004.GetName(), dirs, positions, skill.m_BulletId, skill.m_DamageRate, count, 
		                                           skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
		                                           EnumDefine.AttackerType.MonSkill, 0.0f, EnumDefine.AttackedEffT.None,
		                                           EnumDefine.AttackerEffType.Min, 0.0f );

		// The counter is raised after firing, so every volley after the first uses the block that
		// starts at index 5.
		m_CurDropThunderIdx++;
	}

	public void OnMonSpawn()
	{
		// 랜덤으로 소환합니다.
		int randomIdx = Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		// Picks one monster type at random. Its grade comes from the matching m_MonGrades entry
		// when one exists, and is MonGrade.Min otherwise.
		int monId = m_MonSpawnSkill.m_MonIds[randomIdx];
		// The integer Random.Range excludes its upper bound, so the +1 makes m_MonCountMax
		// reachable.
		int monCount = Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax+1);
		int growth = m_Raid004.GetGrowth( EnumDefine.GrowthT.Min );
		int curMonCount = ObjectManager.m_Monsters.Count - 1; // Except My Object.
		EnumDefine.MonGrade monGrade = EnumDefine.MonGrade.Min;
		if ( randomIdx < m_MonSpawnSkill.m_MonGrades.Length )
			monGrade = m_MonSpawnSkill.m_MonGrades[randomIdx];

		// Tops up to the rolled total instead of adding that many. With a roll of 5 and 2 other
		// monsters alive, 3 are created; with 5 or more alive, none are.
		if ( monCount > curMonCount )
		{
			monCount -= curMonCount; // 전체 - 현재 존재하는 수 = 소환해야 하는 수

			SendObjMsgHelper.SendMsg_CreateMonsters( m_Raid004.GetName(), m_Raid004.GetName(),
				                                        m_Raid004.GetBasePos(), m_Raid004.GetDirection(), 
				                                        5.0f, monId, (int)monGrade, growth, monCount );
		}
	}

	/// <summary>
	/// Dispatches on the configured special attack type; any other type does nothing.
	/// </summary>
	public void OnSpecialAttack()
	{
		if ( m_Raid004.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.AllKill )
			OnSpecialAttack_AllKill();
		else
			if ( m_Raid004.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.CustomSpell )
				OnSpecialAttack_CustomSpell();
	}

	/// <summary>
	/// Sends a die message to every hero and hero-team monster not already in the Die state, then
	/// to the tracked child if there is one.
	/// </summary>
	private void OnSpecialAttack_AllKill()
	{

		for ( int ii=0; ii < ObjectManager.m_HeroScripts.Count; ii++ )
		{
			_BaseHero hero = ObjectManager.m_HeroScripts[ii];
			if ( hero.GetCurState() == (int)EnumDefine.CharStateType.Die )
				continue;
			
			SendObjMsgHelper.SendMsg_Die( hero.GetName(), m_Raid004.GetName(), hero.GetDirection(), hero.transform.position );			
		}
		
		for ( int ii=0; ii < ObjectManager.m_HeroTeamMons.Count; ii++ )
		{
			_BaseCharacter heroTeamMon = ObjectManager.m_HeroTeamMons[ii].GetComponent<_BaseCharacter>();
			if ( heroTeamMon.GetCurState() == (int)EnumDefine.CharStateType.Die )
				continue;
			
			SendObjMsgHelper.SendMsg_Die( heroTeamMon.GetName(), m_Raid004.GetName(), heroTeamMon.GetDirection(), heroTeamMon.transform.position );			
		}

		if ( m_ChildObjName.Length > 0 )
		{
			SendObjMsgHelper.SendMsg_Die( m_ChildObjName, m_Raid004.GetName(), m_Raid004.GetDirection(), m_Raid004.GetBasePos() );
		}
	}

	/// <summary>
	/// Applies OnAdventChildMon's trigger rule to the die-skull spell list, then kills the tracked
	/// child.
	/// </summary>
	private void OnSpecialAttack_CustomSpell()
	{
		for ( int ii=0; ii < m_Raid004.m_DieSkullCustomSpells.Length; ii++ )
		{
			List<MonExSkillData> skills = FileManager.findEtcMonExSkillData( m_Raid004.m_DieSkullCustomSpells[ii] );
			if ( skills == null )
				continue;

			for ( int jj=0; jj < skills.Count; jj++ )
			{
				int rndRate = Random.Range( 1, 101 );
				if ( rndRate <= skills[jj].TrigRate )
				{
					if ( skills[jj].DebuffId >= (int)EnumDefine.eMonSkullDebuffIdRange.Min )
						DoCustomSpellDebuff( skills[jj] );
				}
			}
		}

		if ( m_ChildObjName.Length > 0 )
		{
			SendObjMsgHelper.SendMsg_Die( m_ChildObjName, m_Raid004.GetName(), m_Raid004.GetDirection(), m_Raid004.GetBasePos() );
		}
	}

	/// <summary>
	/// Priority is spawn, then jump-out, both gated by IsPossibleSkill, then the attack cooldown.
	/// Once the cooldown is spent, a hero in attack sight gets a skill; otherwise a hero in chase
	/// sight is turned toward or approached.
	/// </summary>
	public void Idle_Update( float delta )
	{
		if ( m_CurMonSpawnCoolTime <= 0.0f && m_Raid004.IsPossibleSkill() )
		{
			DoSpawn();
			return;
		}

		if ( m_JumpOutTimer <= 0.0f && m_Raid004.IsPossibleSkill() )
		{
			DoJumpOut();
			return;
		}

		// While no hero is in range, m_CurCoolTime keeps going negative, so a skill fires as soon
		// as a hero enters attack sight.
		m_CurCoolTime -= delta;
		if ( m_CurCoolTime > 0.0f )
			return;

		GameObject hero;

		// 스킬영역안에 캐릭터가 들어왔나?
		hero = PlayHelper.GetNearEnemyHero( m_Raid004.m_AttackSight, m_Raid004.gameObject );
		if ( hero && m_Raid004.IsPossibleSkill() )
		{
			DoSkill(hero);
			return;
		}

		hero = PlayHelper.GetNearEnemyHero( m_Raid004.m_ChaseSight, m_Raid004.gameObject );
		if ( hero && m_Raid004.IsPossibleMoveTo() )
		{
			m_StateTimer = 0.0f;

			Vector3 dir = hero.transform.localPosition - m_Raid004.transform.localPosition;
			dir.Normalize();
			
			// A dot product below 0.98 means the hero is more than about 11.5 degrees off the
			// facing, so the boss turns first instead of moving.
			float dot = Vector3.Dot( m_Raid004.GetDirection(), dir );
			if ( dot < 0.98f )
			{
				// The sign of dir against facing × up shows which side the hero is on; a positive
				// value sets LR to true.
				Vector3 cross = Vector3.Cross( m_Raid004.GetDirection(), Vector3.up );
				dot = Vector3.Dot( dir, cross );
				bool LR = false; // false = 시계방향 ( Right ), true = 반시계 방향 ( Left )
				if ( dot > 0.0f )
					LR = true;

				SendObjMsgHelper.SendMsg_Turn( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.GetDirection(),
				                              m_Raid004.transform.position, hero.transform.position,
				                              LR, 0.5f );
			}
			else
			{
				m_ChaseAngle = 0.0f;
				Vector3 targetPos = PlayHelper.GetEnemyNearPosition( m_Raid004.gameObject, hero, m_Raid004.m_AttackSight, m_ChaseAngle );
				
				SendObjMsgHelper.SendMsg_MoveTo( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.transform.position, targetPos );
			}
		}
	}

	/// <summary>
	/// Checks spawn, jump-out and attack each frame as Idle does, but does not wait for
	/// m_CurCoolTime. The chase is re-aimed only every 0.5 seconds, and losing the hero sends the
	/// boss back to Idle.
	/// </summary>
	public void MoveTo_Update( float delta )
	{
		if ( m_CurMonSpawnCoolTime <= 0.0f && m_Raid004.IsPossibleSkill() )
		{
			DoSpawn();
			return;
		}

		if ( m_JumpOutTimer <= 0.0f && m_Raid004.IsPossibleSkill() )
		{
			DoJumpOut();
			return;
		}
		
		GameObject hero = PlayHelper.GetNearEnemyHero( m_Raid004.m_AttackSight, m_Raid004.gameObject );
		if ( hero && m_Raid004.IsPossibleSkill() )
		{
			DoSkill(hero);
			return;
		}

		m_StateTimer += delta;
		if ( m_StateTimer >= 0.5f )
		{
			m_StateTimer = 0.0f;
			hero = PlayHelper.GetNearEnemyHero( m_Raid004.m_ChaseSight, m_Raid004.gameObject );
			if ( hero && m_Raid004.IsPossibleMoveTo() )
			{
				Vector3 dir = hero.transform.localPosition - m_Raid004.transform.localPosition;
				dir.Normalize();
				
				float dot = Vector3.Dot( m_Raid004.GetDirection(), dir );
				if ( dot < 0.98f )
				{
					Vector3 cross = Vector3.Cross( m_Raid004.GetDirection(), Vector3.up );
					dot = Vector3.Dot( dir, cross );
					bool LR = false; // false = 시계방향 ( Right ), true = 반시계 방향 ( Left )
					if ( dot > 0.0f )
						LR = true;
					
					SendObjMsgHelper.SendMsg_Turn( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.GetDirection(),
					                              m_Raid004.transform.position, hero.transform.position,
					                              LR, 0.5f );
				}
				else
				{
					m_ChaseAngle = 0.0f;
					Vector3 targetPos = PlayHelper.GetEnemyNearPosition( m_Raid004.gameObject, hero, m_Raid004.m_AttackSight, m_ChaseAngle );
					
					SendObjMsgHelper.SendMsg_MoveTo( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.transform.position, targetPos );
				}
			}
			else
			{							
				SendObjMsgHelper.SendMsg_Idle( m_Raid004.GetName(), m_Raid004.GetName(), m_Raid004.GetDirection(), m_Raid004.transform.position );
			}
		}
	}

	/// <summary>
	/// While airborne, fires a flight thunder every m_FlightThunderDelayTime seconds. The timer
	/// resets even when IsPossibleSkill blocks the shot, so a blocked shot waits a full interval.
	/// </summary>
	public void OutIdle_Update( float delta )
	{
		m_StateTimer += delta;

		if ( m_StateTimer >= m_Raid004.m_FlightThunderDelayTime )
		{
			m_StateTimer = 0.0f;
			if ( m_Raid004.IsPossibleSkill() )
				DoFlightThunder();
			return;
		}
	}
}

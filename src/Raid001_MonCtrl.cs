/*
 * Drives a raid boss as a per-tick state machine. Init registers handlers for four states, and
 * UpdateCtrl calls the base update before advancing two shared countdowns: jump-out and monster
 * spawn. Idle and MoveTo check the spawn timer first, then the jump-out timer, then attacks and
 * chasing, so a ready spawn beats a ready jump-out in the same tick. DoJumpOut alternates normal
 * and special out-phases through m_AccumJumpOutCnt and m_bSpecialState, which OutIdle_Update reads
 * to pick its branch. Child-monster callbacks end the out-phase early. The public On methods turn
 * skill data into bullets, damage, spawns and deaths, sent as messages.
 */
using UnityEngine;

public class Raid001_MonCtrl : _MonCtrl
{
	/// <summary>
	/// Seconds between jump-outs. The timer restarts at this value in Init and in every DoJumpOut.
	/// </summary>
	protected const float m_JumpOutCooltimeMax		= 15.0f;
	/// <summary>
	/// Seconds between the cycles of OutIdle_Normal.
	/// </summary>
	protected const float m_OutIdleTimeMax			= 2.0f;
	/// <summary>
	/// Shoot cycles in a normal out-phase before the boss jumps back in. Setting the counter
	/// straight to this value forces a jump-in on the next cycle.
	/// </summary>
	protected const int m_OutIdleAttackMax			= 3;
	protected const int m_JumpCntToSpecialAttack	= 1;

	protected Raid001_Monster	m_Raid001;
	protected float				m_ChaseAngle;
	/// <summary>
	/// Attack cooldown. DoSkill and OutIdle_Normal set it, but only Idle_Update counts it down.
	/// </summary>
	protected float				m_CurCoolTime;
	protected DropBulletSkill	m_DropBulletSkill;
	protected RushAttackSkill	m_RushAttackSkill;
	protected MonSpawnSkill		m_MonSpawnSkill;
	/// <summary>
	/// Counts down to zero and stays there until DoJumpOut refills it. It is paused in OutIdle and
	/// skill states.
	/// </summary>
	protected float				m_JumpOutTimer;
	/// <summary>
	/// Shoot cycles done in the current out-phase. DoJumpOut resets it to zero.
	/// </summary>
	protected int				m_OutIdleAttackCnt;
	protected float				m_CurMonSpawnCoolTime;
	/// <summary>
	/// Toggles between 0 and 1 in DoJumpOut, so every second jump-out is special.
	/// </summary>
	protected int				m_AccumJumpOutCnt;
	/// <summary>
	/// Picks the OutIdle branch. OutIdle_Special, OnDieChildMon and the next normal jump-out clear
	/// it.
	/// </summary>
	protected bool				m_bSpecialState;
	/// <summary>
	/// Name of the most recently advented child monster, empty until one appears. It is used to
	/// match that child's death and to kill it in special attacks.
	/// </summary>
	protected string			m_ChildObjName;

	public Raid001_MonCtrl() {}

	public override void Init (int id, string targetName)
	{
		base.Init(id, targetName);
		// The owner script must be a Raid001_Monster, or this cast throws InvalidCastException.
		m_Raid001				= (Raid001_Monster)m_OwnerScript;
		m_ChaseAngle			= 0.0f;
		m_CurCoolTime			= PlayHelper.GetMonInitCoolTime();
		m_DropBulletSkill		= m_Raid001.GetDropBulletSkill();
		m_RushAttackSkill		= m_Raid001.GetRushAttackSkill();
		m_MonSpawnSkill			= m_Raid001.GetMonSpawnSkill();
		// Both countdowns start full, so the first jump-out comes only after 15 seconds spent
		// outside the paused states.
		m_JumpOutTimer			= m_JumpOutCooltimeMax;
		m_CurMonSpawnCoolTime	= m_MonSpawnSkill.m_MonSpawnCoolTime;
		m_AccumJumpOutCnt		= 0;
		m_bSpecialState			= false;
		m_ChildObjName			= string.Empty;
		// Only these four states get a handler from this class.
		RegistStateHandler((int)EnumDefine.eMonState.Idle, new StateFunc(Idle_Update));
		RegistStateHandler((int)EnumDefine.eMonState.MoveTo, new StateFunc(MoveTo_Update));
		RegistStateHandler((int)EnumDefine.eMonState.RushAttack, new StateFunc(RushAttack_Update));
		RegistStateHandler((int)EnumDefine.eMonState.OutIdle, new StateFunc(OutIdle_Update));
	}
	protected override void UpdateCtrl(float delta)
	{
		base.UpdateCtrl(delta);
		// Both countdowns advance after the base update on each tick.
		UpdateJumpOutTimer(delta);
		UpdateMonSpawnTimer(delta);
	}
	private void UpdateJumpOutTimer(float delta)
	{
		// Time spent in OutIdle or in any of the listed skill states does not count toward the
		// next jump-out.
		var curState = m_Raid001.GetCurState();
		//	스킬동작에서는 (자동으로) 멈춰있음.
		if(curState == (int)EnumDefine.eMonState.Attack)			{return;}
		else if(curState == (int)EnumDefine.eMonState.SpecialAttack)	{return;}
		else if(curState == (int)EnumDefine.eMonState.LaserAppear)	{return;}
		else if(curState == (int)EnumDefine.eMonState.OutIdle)		{return;}
		else if(curState == (int)EnumDefine.eMonState.LaserAttack)	{return;}
		else if(curState == (int)EnumDefine.eMonState.ShootAttack)	{return;}
		m_JumpOutTimer -= delta;
		// The clamp keeps the timer at zero, so the <= 0 check in Idle and MoveTo stays true until
		// DoJumpOut refills it. For example, 0.1 left with a delta of 0.3 gives 0, not -0.2.
		if(m_JumpOutTimer < 0.0f) m_JumpOutTimer = 0.0f;
	}
	private void UpdateMonSpawnTimer(float delta)
	{
		// The spawn countdown pauses in the same six states as the jump-out timer.
		var curState = m_Raid001.GetCurState();
		if(curState == (int)EnumDefine.eMonState.Attack)			{return;}
		else if(curState == (int)EnumDefine.eMonState.SpecialAttack)	{return;}
		else if(curState == (int)EnumDefine.eMonState.LaserAppear)	{return;}
		else if(curState == (int)EnumDefine.eMonState.OutIdle)		{return;}
		else if(curState == (int)EnumDefine.eMonState.LaserAttack)	{return;}
		else if(curState == (int)EnumDefine.eMonState.ShootAttack)	{return;}
		m_CurMonSpawnCoolTime -= delta;
		if(m_CurMonSpawnCoolTime < 0.0f) m_CurMonSpawnCoolTime = 0.0f;
	}
	protected void CheckRushAttack(float range)
	{
		// The hit sphere is centred range units ahead along the boss's facing and has radius
		// range, so it reaches from the boss out to 2×range. For example, range 3 covers targets
		// up to 6 units ahead.
		var attackPos = m_Raid001.gameObject.transform.position + m_Raid001.GetDirection()*range;
		for(int a=0; a < ObjectManager.m_Heros.Count; a++)
		{
			var hero			= ObjectManager.m_Heros[a].GetComponent<_BaseHero>();
			if(hero.IsPossibleAttacked() == false) continue;
			var distance		= Vector3.Distance(attackPos, hero.gameObject.transform.position);
			if(distance <= range)
			{
				// Each target in range is reported to the monster first, then to this controller's
				// OnRushAttackHit, which sends the damage message.
				m_Raid001.OnRushAttackHit(hero);
				OnRushAttackHit(hero);
			}
		}
		// Hero-team monsters are tested the same way, but through _BaseCharacter.
		for(int a=0; a < ObjectManager.m_HeroTeamMons.Count; a++)
		{
			var hero			= ObjectManager.m_HeroTeamMons[a].GetComponent<_BaseCharacter>();
			if(hero.IsPossibleAttacked() == false) continue;
			var distance		= Vector3.Distance(attackPos, hero.gameObject.transform.position);
			if(distance <= range)
			{
				m_Raid001.OnRushAttackHit(hero);
				OnRushAttackHit(hero);
			}
		}
	}
	protected void DoSkill(GameObject hero)
	{
		const int monSkillCnt		= 3;
		int exSkillCnt				= m_Raid001.GetSpellExSkillCount();
		// The roll covers the three base skills plus the spell slots. With exSkillCnt 2 it gives
		// 0..4, and only 3 or 4 can pick a spell.
		int randVal					= Random.Range(0, monSkillCnt+exSkillCnt);
		// IssueSpellExSkill is called whatever the roll is. A spell is used only if this returns
		// one and the roll lands past the base skills.
		var callSpellSkill			= m_Raid001.IssueSpellExSkill();
		if(randVal >= monSkillCnt && callSpellSkill != null)
		{
			// Spells get a fixed 3-second cooldown instead of a skill's own cooldown.
			m_CurCoolTime			= 3.0f;
			m_CurSpellSkill			= callSpellSkill;
			SendObjMsgHelper.SendMsg_SpellSkill(m_Raid001.GetName(), m_Raid001.GetName(), BaseMonExSkill.GetHitEffId(callSpellSkill));
		}
		else
		{
			// Re-rolling evenly over the three base skills means a spell roll with no issued spell
			// still produces an attack.
			randVal					= Random.Range(0, monSkillCnt);
			if(randVal == 0)
			{
				var skill			= m_Raid001.GetRangeAttackSkill();
				m_CurCoolTime		= skill.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.transform.position, hero.transform.position, (int)EnumDefine.eHitPosType.Pivot);
			}
			else if(randVal == 1)
			{
				m_CurCoolTime		= m_DropBulletSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_DropBulletAttack(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.transform.position, hero.transform.position, (int)EnumDefine.eHitPosType.Center);
			}
			else if(randVal == 2)
			{
				m_CurCoolTime		= m_RushAttackSkill.GetCoolTime();
				// Presetting the state timer to the hit time lets the first RushAttack_Update tick
				// reach its threshold, unless the timer is reset in between.
				m_StateTimer		= m_RushAttackSkill.m_SkillHitTime;
				var shootDir		= hero.transform.position - m_Raid001.transform.position;
				shootDir.Normalize();
				SendObjMsgHelper.SendMsg_RushAttack(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.transform.position, shootDir, hero.transform.position, m_RushAttackSkill.m_RushTime);
			}
		}
	}
	protected void DoSpawn()
	{
		// The spawn countdown restarts when the spawn is issued, not when monsters appear.
		m_CurMonSpawnCoolTime	= m_MonSpawnSkill.m_MonSpawnCoolTime;
		SendObjMsgHelper.SendMsg_MonSpawnStart(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.GetDirection(), m_Raid001.transform.position);
	}
	protected void DoJumpOut()
	{
		// Zeroing the state timer makes the OutIdle handlers count their delays from the jump-out.
		m_StateTimer			= 0.0f;
		m_JumpOutTimer			= m_JumpOutCooltimeMax;
		m_OutIdleAttackCnt		= 0;	//	붙잡힐때마다 다시 발사.
		// The jump-outs alternate. The first is normal (count 0 becomes 1), the second special (1
		// becomes 0), the third normal again.
		if(m_AccumJumpOutCnt >= 1)
		{
			m_AccumJumpOutCnt	= 0;
			m_bSpecialState		= true;
		}
		else
		{
			++m_AccumJumpOutCnt;
			m_bSpecialState		= false;
		}
		SendObjMsgHelper.SendMsg_JumpOut(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.transform.position, StageManager.GetRefPosition((int)EnumDefine.eMonSpawnState.Center));
	}
	public void OnJumpOutEnd()
	{
		// Only a special out-phase creates a monster: one m_DragonHeartMonId at the base position,
		// facing -forward.
		if(m_bSpecialState)
		{
			var growth		= m_Raid001.GetGrowth(EnumDefine.GrowthT.Min);
			SendObjMsgHelper.SendMsg_CreateMonsters(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.GetBasePos(), -Vector3.forward, 1.0f, m_Raid001.m_DragonHeartMonId, (int)m_Raid001.m_DragonHeartMonGrade, growth, 1);
		}
	}
	public override void OnAdventChildMon(_BaseMonster childMon)
	{
		// Each advent overwrites the recorded name, so only the latest child is tracked.
		m_ChildObjName	= childMon.GetName();
		if(m_Raid001.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.CustomSpell)
		{
			for(int a=0; a < m_Raid001.m_GenSkullCustomSpells.Length; a++)
			{
				var list = FileManager.findEtcMonExSkillData(m_Raid001.m_GenSkullCustomSpells[a]);
				if(list == null) continue;
				for(int b=0; b < list.Count; b++)
				{
					// Random.Range on ints excludes the maximum, so this gives 1..100 and TrigRate
					// works as a percent. With TrigRate 30, rolls 1 to 30 trigger.
					var rate			= Random.Range(1, 101);
					if(rate <= list[b].TrigRate)
					{
						// Only entries whose DebuffId is 100 or more are applied. Triggered
						// entries below that do nothing here.
						if(list[b].DebuffId >= 100)
						{
							DoCustomSpellDebuff(list[b]);
						}
					}
				}
			}
		}
	}
	public override void OnDieChildMon(_BaseMonster childMon)
	{
		if(m_ChildObjName == childMon.GetName())
		{
			// Maxing the counter and zeroing the timer makes the next OutIdle_Normal cycle, 2
			// seconds later, jump in. Clearing the flag moves OutIdle to the normal branch.
			m_OutIdleAttackCnt		= m_OutIdleAttackMax;
			m_StateTimer			= 0.0f;
			m_bSpecialState			= false;
		}
	}
	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Raid001, skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);
		TrigActiveOnHitExSkill(enemy);
	}
	public void OnDropBulletAttack(DropBulletSkill skill)
	{
		var bulletCnt			= skill.m_BulletCount;
		// Each bullet needs its own reference position. If there are too few, nothing is fired.
		if(bulletCnt > skill.m_RefPositions.Length)
		{
			Debug.Log("OnDropBulletAttack: Invalid Ref Positions");
			return;
		}
		var dirs			= new Vector3[bulletCnt];
		var pos				= new Vector3[bulletCnt];
		for(int a=0; a < bulletCnt; a++)
		{
			dirs[a]			= -Vector3.up;
			pos[a]			= skill.m_RefPositions[a].transform.position;
			// Bullets start at height 20 above their reference point, jittered up to 2 units on x
			// and z, and fall straight down.
			pos[a].y		= 20.0f;
			pos[a].x		+= Random.Range(-2.0f, 2.0f);
			pos[a].z		+= Random.Range(-2.0f, 2.0f);
		}
		SendObjMsgHelper.SendMsg_CreateMultiBullet(m_Raid001.GetName(), m_Raid001.GetName(), dirs, pos, skill.m_BulletId, skill.m_DamageRate, bulletCnt, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime, EnumDefine.AttackerType.MonSkill);
	}
	public void OnRushAttackHit(_BaseCharacter enemy)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Raid001, m_RushAttackSkill.m_ForceScalar, m_RushAttackSkill.m_DamageRate, m_RushAttackSkill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);
		TrigActiveOnHitExSkill(enemy);
	}
	public void OnShootAttack(ShootBulletSkill skill)
	{
		// At least five reference positions are needed for the two patterns: indices {0,1,2} or
		// {0,3,4}.
		if(skill.m_RefPositions.Length < 5) return;
		const int bulletCnt	= 3;
		var dirs			= new Vector3[bulletCnt];
		var pos				= new Vector3[bulletCnt];
		// The integer range excludes 2, so num is 0 or 1 and one of the branches always fills pos.
		var num				= Random.Range(0, 2);
		for(int a=0; a < bulletCnt; a++) dirs[a]	= m_Raid001.GetDirection();
		if(num == 0)
		{
			pos[0]			= skill.m_RefPositions[0].transform.position;
			pos[1]			= skill.m_RefPositions[1].transform.position;
			pos[2]			= skill.m_RefPositions[2].transform.position;
		}
		else if(num == 1)
		{
			pos[0]			= skill.m_RefPositions[0].transform.position;
			pos[1]			= skill.m_RefPositions[3].transform.position;
			pos[2]			= skill.m_RefPositions[4].transform.position;
		}
		SendObjMsgHelper.SendMsg_CreateMultiBullet(m_Raid001.GetName(), m_Raid001.GetName(), dirs, pos, skill.m_BulletId, skill.m_DamageRate, bulletCnt, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime, EnumDefine.AttackerType.MonSkill);
	}
	public void OnMonSpawn()
	{
		var num			= Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		var monId		= m_MonSpawnSkill.m_MonIds[num];
		// The int maximum is exclusive, so the +1 makes m_MonCountMax itself possible.
		var monCnt				= Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax+1);
		var growth				= m_Raid001.GetGrowth(EnumDefine.GrowthT.Min);
		// The count assumes the boss itself is in m_Monsters.
		var curMonCnt			= ObjectManager.m_Monsters.Count-1;	//	본인 제외.
		var monGrade		= (int)EnumDefine.MonGrade.Min;
		// Grades run in parallel with the ids. An id without a grade spawns at the minimum grade.
		if(num < m_MonSpawnSkill.m_MonGrades.Length) monGrade	= (int)m_MonSpawnSkill.m_MonGrades[num];
		// Only the shortfall is spawned. A roll of 5 with 2 other monsters alive creates 3; with 6
		// alive it creates none.
		if(monCnt > curMonCnt)
		{
			monCnt		-= curMonCnt;
			SendObjMsgHelper.SendMsg_CreateMonsters(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.GetBasePos(), m_Raid001.GetDirection(), 5.0f, monId, monGrade, growth, monCnt);
		}
	}
	public void OnSpecialAttack()
	{
		// Any other special attack type does nothing.
		if(m_Raid001.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.AllKill)
		{
			OnSpecialAttack_AllKill();
		}
		else if(m_Raid001.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.CustomSpell)
		{
			OnSpecialAttack_CustomSpell();
		}
	}
	void OnSpecialAttack_AllKill()
	{
		for(int a=0; a < ObjectManager.m_HeroScripts.Count; a++)
		{
			var hero		= ObjectManager.m_HeroScripts[a];
			if(hero.GetCurState() == (int)EnumDefine.eHeroState.Die) continue;
			// The option is a percent chance to survive, truncated to an int. At 40.7, rolls 1 to
			// 40 survive and the rest die. Heroes without the option always die.
			var perDrop		= hero.GetStatusOption(EnumDefine.OptT.BR_RAID001_SPECIAL_ATT);
			if(perDrop > 0.0f)
			{
				var dropRan	= Random.Range(1, 101);
				if(dropRan <= (int)perDrop)
				{
					// A surviving hero sends no message; only the local player's hero shows the
					// survival effects.
					if(PlayHelper.IsMyHero(hero.gameObject))
					{
						var effPos	= hero.transform.position + Vector3.up;
						FxManager.PlayEff((int)EnumDefine.eFxList.UI_FX_115, effPos);
						FxManager.PlayEff((int)EnumDefine.eFxList.UI_FX_115_1, hero.transform.position);
					}
				}
				else
				{
					SendObjMsgHelper.SendMsg_Die(hero.GetName(), m_Raid001.GetName(), hero.GetDirection(), hero.transform.position);
				}
			}
			else
			{
				SendObjMsgHelper.SendMsg_Die(hero.GetName(), m_Raid001.GetName(), hero.GetDirection(), hero.transform.position);
			}
		}
		// Hero-team monsters that are still alive always die, with no survival roll.
		for(int a=0; a < ObjectManager.m_HeroTeamMons.Count; a++)
		{
			var teamMon		= ObjectManager.m_HeroTeamMons[a].GetComponent<_BaseCharacter>();
			if(teamMon.GetCurState() == (int)EnumDefine.eHeroState.Die) continue;
			SendObjMsgHelper.SendMsg_Die(teamMon.GetName(), m_Raid001.GetName(), teamMon.GetDirection(), teamMon.transform.position);
		}
		// The recorded child dies too, if one has appeared.
		if(m_ChildObjName.Length > 0)
		{
			SendObjMsgHelper.SendMsg_Die(m_ChildObjName, m_Raid001.GetName(), m_Raid001.GetDirection(), m_Raid001.GetBasePos());
		}
	}
	void OnSpecialAttack_CustomSpell()
	{
		// Same trigger-roll and DebuffId filter as in OnAdventChildMon, but over the die spell
		// list.
		for(int a=0; a < m_Raid001.m_DieSkullCustomSpells.Length; a++)
		{
			var list = FileManager.findEtcMonExSkillData(m_Raid001.m_DieSkullCustomSpells[a]);
			if(list == null) continue;
			for(int b=0; b < list.Count; b++)
			{
				var rate			= Random.Range(1, 101);
				if(rate <= list[b].TrigRate)
				{
					if(list[b].DebuffId >= 100)
					{
						DoCustomSpellDebuff(list[b]);
					}
				}
			}
		}
		if(m_ChildObjName.Length > 0)
		{
			SendObjMsgHelper.SendMsg_Die(m_ChildObjName, m_Raid001.GetName(), m_Raid001.GetDirection(), m_Raid001.GetBasePos());
		}
	}
	public void Idle_Update(float delta)
	{
		// The order is spawn, then jump-out, then attack, then chase. Each action returns, so only
		// one is issued per tick.
		if(m_CurMonSpawnCoolTime <= 0.0f && m_Raid001.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}
		if(m_JumpOutTimer <= 0.0f && m_Raid001.IsPossibleSkill())
		{
			DoJumpOut();
			return;
		}
		// The cooldown only ticks down here. Once it is expired, the boss attacks as soon as a
		// hero enters attack sight.
		m_CurCoolTime		-= delta;
		if(m_CurCoolTime > 0.0f) return;
		var hero			= PlayHelper.GetNearEnemyHero(m_Raid001.m_AttackSight, m_Raid001.gameObject);
		if(hero != null && m_Raid001.IsPossibleSkill())
		{
			DoSkill(hero);
			return;
		}
		// If no hero is within attack sight, the boss looks out to the wider chase sight and turns
		// or moves toward the hero it finds.
		hero				= PlayHelper.GetNearEnemyHero(m_Raid001.m_ChaseSight, m_Raid001.gameObject);
		if(hero != null && m_Raid001.IsPossibleMoveTo())
		{
			m_StateTimer	= 0.0f;
			var toEnemy		= hero.transform.localPosition - m_Raid001.transform.localPosition;
			toEnemy.Normalize();
			var chkDot		= Vector3.Dot(m_Raid001.GetDirection(), toEnemy);
			// 0.98 is roughly an 11 degree cone; outside it the boss turns first. The sign of the
			// dot with the left vector (forward × up) picks the turn side.
			if(chkDot < 0.98f)
			{
				var leftDir		= Vector3.Cross(m_Raid001.GetDirection(), Vector3.up);
				chkDot				= Vector3.Dot(toEnemy, leftDir);
				var goLeft			= false;
				if(chkDot > 0.0f) goLeft	= true;
				SendObjMsgHelper.SendMsg_Turn(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.GetDirection(), m_Raid001.transform.position, hero.transform.position, goLeft, 0.5f);
			}
			else
			{
				// The chase angle is reset to zero before every move request.
				m_ChaseAngle	= 0.0f;
				var moveToPos	= PlayHelper.GetEnemyNearPosition(m_Raid001.gameObject, hero, m_Raid001.m_AttackSight, m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.transform.position, moveToPos);
			}
		}
	}
	public void MoveTo_Update(float delta)
	{
		if(m_CurMonSpawnCoolTime <= 0.0f && m_Raid001.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}
		if(m_JumpOutTimer <= 0.0f && m_Raid001.IsPossibleSkill())
		{
			DoJumpOut();
			return;
		}
		// MoveTo does not check m_CurCoolTime. A hero in attack sight gets an attack whenever
		// IsPossibleSkill allows one.
		var hero			= PlayHelper.GetNearEnemyHero(m_Raid001.m_AttackSight, m_Raid001.gameObject);
		if(hero != null && m_Raid001.IsPossibleSkill())
		{
			DoSkill(hero);
			return;
		}
		// The chase target is re-evaluated every 0.5 seconds. With no hero in chase sight, the
		// boss goes back to Idle.
		m_StateTimer		+= delta;
		if(m_StateTimer >= 0.5f)
		{
			m_StateTimer	= 0.0f;
			hero			= PlayHelper.GetNearEnemyHero(m_Raid001.m_ChaseSight, m_Raid001.gameObject);
			if(hero != null && m_Raid001.IsPossibleMoveTo())
			{
				var toEnemy		= hero.transform.localPosition - m_Raid001.transform.localPosition;
				toEnemy.Normalize();
				var chkDot		= Vector3.Dot(m_Raid001.GetDirection(), toEnemy);
				if(chkDot < 0.98f)
				{
					var leftDir		= Vector3.Cross(m_Raid001.GetDirection(), Vector3.up);
					chkDot				= Vector3.Dot(toEnemy, leftDir);
					var goLeft			= false;
					if(chkDot > 0.0f) goLeft	= true;
					SendObjMsgHelper.SendMsg_Turn(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.GetDirection(), m_Raid001.transform.position, hero.transform.position, goLeft, 0.5f);
				}
				else
				{
					m_ChaseAngle	= 0.0f;
					var moveToPos	= PlayHelper.GetEnemyNearPosition(m_Raid001.gameObject, hero, m_Raid001.m_AttackSight, m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.transform.position, moveToPos);
				}
			}
			else
			{
				SendObjMsgHelper.SendMsg_Idle(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.GetDirection(), m_Raid001.transform.position);
			}
		}
	}
	public void RushAttack_Update(float delta)
	{
		// A hit check runs every m_SkillHitTime seconds for as long as the state lasts, so a
		// target can be hit more than once.
		m_StateTimer		+= delta;
		if(m_StateTimer >= m_RushAttackSkill.m_SkillHitTime)
		{
			m_StateTimer	= 0.0f;
			CheckRushAttack(m_RushAttackSkill.m_HitRange);
		}
	}
	void OutIdle_Normal(float delta)
	{
		m_StateTimer	+= delta;
		// Every 2 seconds, the boss either jumps back in after enough cycles or shoots.
		if(m_StateTimer >= m_OutIdleTimeMax)
		{
			m_StateTimer	= 0.0f;
			if(m_OutIdleAttackCnt >= m_OutIdleAttackMax)
			{
				SendObjMsgHelper.SendMsg_JumpIn(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.transform.position, m_Raid001.GetBasePos());
			}
			else
			{
				if(m_Raid001.IsPossibleSkill())
				{
					var skill	= m_Raid001.GetShootBulletSkill();
					// The cooldown set here carries over, so Idle waits it out after the boss
					// jumps back in.
					m_CurCoolTime	= skill.GetCoolTime();
					SendObjMsgHelper.SendMsg_ShootAttack(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.transform.position, m_Raid001.GetBasePos(), (int)EnumDefine.eHitPosType.Right);
				}
				// The counter grows even when the shot is blocked. A normal out-phase runs three
				// shoot cycles and jumps in on the fourth, about 8 seconds in, unless a child dies
				// first.
				++m_OutIdleAttackCnt;
			}
		}
	}
	void OutIdle_Special(float delta)
	{
		m_StateTimer		+= delta;
		// After the special delay, the near attack is sent once. Maxing the counter and clearing
		// the flag hand the next ticks to OutIdle_Normal, which jumps in 2 seconds later.
		if(m_StateTimer >= m_Raid001.m_SpecialAttackDelayTime)
		{
			SendObjMsgHelper.SendMsg_NearAttack(m_Raid001.GetName(), m_Raid001.GetName(), m_Raid001.transform.position, m_Raid001.GetBasePos(), (int)EnumDefine.eHitPosType.LeftDown);
			m_OutIdleAttackCnt	= m_OutIdleAttackMax;
			m_StateTimer		= 0.0f;
			m_bSpecialState		= false;
		}
		return;
	}
	public void OutIdle_Update(float delta)
	{
		// The flag set by DoJumpOut, and cleared by OutIdle_Special or OnDieChildMon, picks the
		// branch on each tick.
		if(m_bSpecialState)						OutIdle_Special(delta);
		else									OutIdle_Normal(delta);
		return;
	}
}

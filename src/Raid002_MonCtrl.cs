/*
 * Runs a raid boss's behaviour through per-state handlers registered in Init, plus two countdowns
 * that UpdateCtrl ticks every frame except while the boss is jumping, attacking, out or killing.
 * Idle and MoveTo check in a fixed order: spawn when the spawn countdown is spent, jump out when
 * the jump-out countdown is spent, attack a hero in attack sight, then turn or walk toward a hero
 * in chase sight. Jump-outs alternate between normal and special rounds. In OutIdle a normal round
 * fires out-skills on a timer before jumping back in, while a special round waits and then
 * launches the special attack. Actions are sent as messages, and the On... callbacks apply their
 * effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class Raid002_MonCtrl : _MonCtrl
{
    /// <summary>
    /// Seconds of counted time between jump-outs; Init and DoJumpOut both refill m_JumpOutTimer to
    /// this.
    /// </summary>
    protected const float	m_JumpOutCooltimeMax = 15.0f;
    
    /// <summary>
    /// Seconds between out-phase actions in OutIdle_Normal.
    /// </summary>
    protected const float	m_OutIdleTimeMax = 2.0f;
	/// <summary>
	/// Out-phase action count after which OutIdle_Normal sends JumpIn; writing this value into
	/// m_OutIdleAttackCnt forces a jump-in at the next interval.
	/// </summary>
	protected const int		m_OutIdleAttackMax = 3;

	/// <summary>
	/// With 1, DoJumpOut alternates: first jump-out sees count 0, raises it to 1 and is normal; the
	/// second sees 1, resets to 0 and is special.
	/// </summary>
	protected const int		m_JumpCntToSpecialAttack = 1;

	/// <summary>
	/// Owner script cast to the boss type in Init; a different owner type throws
	/// InvalidCastException there.
	/// </summary>
	protected Raid002_Monster	m_Raid002;

	/// <summary>
	/// Set to 0 before each use, so GetEnemyNearPosition always receives 0.
	/// </summary>
	protected float				m_ChaseAngle;
	/// <summary>
	/// Attack cooldown, decremented only in Idle_Update and set by whichever skill fires.
	/// </summary>
	protected float				m_CurCoolTime;

	protected MonSpawnSkill		m_MonSpawnSkill;
	protected DropBulletSkill	m_DropBulletSkill;

	
	protected float				m_JumpOutTimer;
	protected int				m_OutIdleAttackCnt;

	protected float				m_CurMonSpawnCoolTime;

	/// <summary>
	/// Jump-outs since the last special round.
	/// </summary>
	protected int				m_AccumJumpOutCnt;
	protected bool				m_bSpecialState;
	/// <summary>
	/// Empty until OnAdventChildMon records a child; both special attacks skip the child when it is
	/// empty.
	/// </summary>
	protected string			m_ChildObjName;


#region BASE_FUNCS
    public Raid002_MonCtrl()
	{
	}

    public override void Init(int id, string targetName) 
	{
		// Base init runs first because it provides m_OwnerScript for the cast below.
		base.Init(id, targetName);

		m_Raid002		= (Raid002_Monster)m_OwnerScript;
		m_ChaseAngle	= 0.0f;
		m_CurCoolTime	= PlayHelper.GetMonInitCoolTime();
		m_MonSpawnSkill	= m_Raid002.GetMonSpawnSkill();
		m_DropBulletSkill	= m_Raid002.GetDropBulletSkill();

		// Timers start full, so the boss neither spawns nor jumps out at once.
		m_JumpOutTimer			= m_JumpOutCooltimeMax;
		m_CurMonSpawnCoolTime	= m_MonSpawnSkill.m_MonSpawnCoolTime;

		m_AccumJumpOutCnt		= 0;

		m_bSpecialState			= false;
		m_ChildObjName			= string.Empty;

		// Only Idle, MoveTo and OutIdle get handlers here.
		RegistStateHandler((int)EnumDefine.MonStateT.Idle,		Idle_Update);
		RegistStateHandler((int)EnumDefine.MonStateT.MoveTo,	MoveTo_Update);

		RegistStateHandler((int)EnumDefine.MonStateT.OutIdle,	OutIdle_Update);
    }

	protected override void UpdateCtrl(float delta)
	{
		base.UpdateCtrl(delta);

		UpdateJumpOutTimer(delta);

		UpdateMonSpawnTimer(delta);
	}

	private void UpdateJumpOutTimer(float delta)
	{
		// Time spent in any listed state is not counted: 5 s of NearAttack leaves the 15 s timer
		// unchanged. Clamping at 0 keeps the Idle/MoveTo <= 0 check true until DoJumpOut refills
		// it.
		int curState = m_Raid002.GetCurState();
		if (curState == (int)EnumDefine.MonStateT.JumpOut)
			return;
		else if (curState == (int)EnumDefine.MonStateT.JumpOutEnd)
			return;
		else if (curState == (int)EnumDefine.MonStateT.SpellAttack)
			return;
		else if (curState == (int)EnumDefine.MonStateT.NearAttack)
			return;
		else if (curState == (int)EnumDefine.MonStateT.OutIdle)
			return;
		else if (curState == (int)EnumDefine.MonStateT.JumpIn)
			return;
		else if (curState == (int)EnumDefine.MonStateT.AllKill)
			return;

		m_JumpOutTimer -= delta;
		if (m_JumpOutTimer < 0.0f)
		{
			m_JumpOutTimer = 0.0f;
		}
	}

	private void UpdateMonSpawnTimer(float delta)
	{
		// Same frozen-state list as the jump-out timer, so both countdowns pause together.
		int curState = m_Raid002.GetCurState();
		if (curState == (int)EnumDefine.MonStateT.JumpOut)
			return;
		else if (curState == (int)EnumDefine.MonStateT.JumpOutEnd)
			return;
		else if (curState == (int)EnumDefine.MonStateT.SpellAttack)
			return;
		else if (curState == (int)EnumDefine.MonStateT.NearAttack)
			return;
		else if (curState == (int)EnumDefine.MonStateT.OutIdle)
			return;
		else if (curState == (int)EnumDefine.MonStateT.JumpIn)
			return;
		else if (curState == (int)EnumDefine.MonStateT.AllKill)
			return;

		m_CurMonSpawnCoolTime -= delta;
		if (m_CurMonSpawnCoolTime < 0.0f)
		{
			m_CurMonSpawnCoolTime = 0.0f;
		}
	}

#endregion // BASE_FUNCS

#region MONSTER_ACTION
	protected void DoSkill(GameObject hero)
	{
		int normalSkillCount  = 2;
		int spellSkillCount  = m_Raid002.GetSpellExSkillCount();


		// With 2 spell skills, idx 0–3: 0–1 picks a normal skill, 2–3 a spell unless
		// IssueSpellExSkill returned null, which also falls back to normal. IssueSpellExSkill is
		// called on every path.
		int skillIdx = Random.Range(0, normalSkillCount + spellSkillCount);
		BaseMonExSkill spellSkill = m_Raid002.IssueSpellExSkill();
		if (skillIdx < normalSkillCount
			|| spellSkill == null)
		{
			// Second roll, even odds between the CrossAndX and Star range attacks.
			skillIdx = Random.Range(0, normalSkillCount);
			if (skillIdx == 0)
			{
				RangeAttackSkill skill = m_Raid002.GetRangeAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();

				SendObjMsgHelper.SendMsg_NearAttack(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.transform.position, hero.transform.position, (int)EnumDefine.RangeAttackT.CrossAndX);
			}
			else if (skillIdx == 1)
			{
				RangeAttackSkill skill = m_Raid002.GetRangeJumpAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();

				SendObjMsgHelper.SendMsg_NearAttack(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.transform.position, hero.transform.position, (int)EnumDefine.RangeAttackT.Star);
			}
		}
		else
		{
			// Spells use a fixed 3 s cooldown; m_CurSpellSkill is inherited state.
			m_CurCoolTime = 3.0f;

			m_CurSpellSkill = spellSkill;
			SendObjMsgHelper.SendMsg_SpellSkill(m_Raid002.GetName(), m_Raid002.GetName(), BaseMonExSkill.GetHitEffId(spellSkill));
		}
	}

	
	protected void DoOutSkill()
	{
		// Even odds between a three-bullet shot and a bullet drop, both aimed at the base
		// position.
		int randNum = Random.Range(0, 2);
		if (randNum == 0)
		{
			ShootBulletSkill skill = m_Raid002.GetShootBulletSkill();
			m_CurCoolTime = skill.GetCoolTime();
			
			SendObjMsgHelper.SendMsg_ShootAttack(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.transform.position, m_Raid002.GetBasePos(), (int)EnumDefine.ShootAttackT.Blue_3);
		}
		else if (randNum == 1)
		{
			m_CurCoolTime = m_DropBulletSkill.GetCoolTime();
			SendObjMsgHelper.SendMsg_DropBulletAttack(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.transform.position, m_Raid002.GetBasePos(), (int)EnumDefine.DropBulletAttackT.Normal);
		}
	}

	protected void DoSpawn()
	{
		// Only the cooldown reset and start message happen here; OnMonSpawn picks and creates the
		// monsters.
		m_CurMonSpawnCoolTime	= m_MonSpawnSkill.m_MonSpawnCoolTime;
		SendObjMsgHelper.SendMsg_MonSpawnStart(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.GetDirection(), m_Raid002.transform.position);
	}

	protected void DoJumpOut()
	{
		// Zeroing m_StateTimer and the action count lets OutIdle start its intervals fresh.
		m_StateTimer			= 0.0f;
		m_JumpOutTimer			= m_JumpOutCooltimeMax;
		m_OutIdleAttackCnt		= 0;

		if (m_AccumJumpOutCnt >= m_JumpCntToSpecialAttack)
		{
			m_AccumJumpOutCnt	= 0;
			m_bSpecialState		= true;
		}
		else
		{
			m_AccumJumpOutCnt++;
			m_bSpecialState		= false;
		}

		SendObjMsgHelper.SendMsg_JumpOut(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.transform.position, StageManager.GetRefPosition(0));
	}

	public void OnJumpOutEnd()
	{
		// Only special rounds create a single monster at the base position facing -forward.
		if (m_bSpecialState)
		{
			int monGrowth = m_Raid002.GetGrowth(EnumDefine.GrowthT.Min);
			SendObjMsgHelper.SendMsg_CreateMonsters(m_Raid002.GetName(), m_Raid002.GetName(),	m_Raid002.GetBasePos(), -Vector3.forward, 1.0f, 
															m_Raid002.m_DragonHeartMonId, (int)m_Raid002.m_DragonHeartMonGrade, monGrowth, 1);
		}
	}

	public override void OnAdventChildMon( _BaseMonster childMon)
	{
		// Name kept so OnDieChildMon and the special attacks can match this child.
		m_ChildObjName = childMon.GetName();
		if (m_Raid002.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.CustomSpell)
		{
			for (int i = 0; i < m_Raid002.m_GenSkullCustomSpells.Length; ++i)
			{
				List<MonExSkillData> fDataList = FileManager.findEtcMonExSkillData(m_Raid002.m_GenSkullCustomSpells[i]);
				if (fDataList == null)
					continue;

				for (int j = 0; j < fDataList.Count; ++j)
				{
					// Roll 1–100 against TrigRate: TrigRate 30 triggers on 1–30, 30% of the time.
					// Only entries with DebuffId >= 100 are applied.
					int trigProbNum = Random.Range(1, 101);
					if (trigProbNum <= fDataList[j].TrigRate)
					{
						if (fDataList[j].DebuffId >= 100)
							DoCustomSpellDebuff(fDataList[j]);
					}
				}
			}
		}
	}

	public override void OnDieChildMon( _BaseMonster childMon)
	{
		// The child's death ends the out phase: the count jumps to the max, so OutIdle_Normal
		// sends JumpIn after one interval, and special mode is cleared.
		if (m_ChildObjName == childMon.GetName())
		{
			m_OutIdleAttackCnt = m_OutIdleAttackMax;
			m_StateTimer = 0.0f;

			m_bSpecialState = false;
		}
	}

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		// Applies the skill's force, damage rate and effect type, then on-hit extra skills; same
		// as the jump-attack handler below.
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Raid002, skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);
		TrigActiveOnHitExSkill(enemy);
	}

	public void OnNearJumpAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Raid002, skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);
		TrigActiveOnHitExSkill(enemy);
	}
	
	public void OnMonSpawn()
	{
		// Random.Range with ints excludes the max, hence the +1 to include m_MonCountMax.
		int monsterIdx	= Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		int monId		= m_MonSpawnSkill.m_MonIds[monsterIdx];
		int monCount	= Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax+1);

		int monGrowth	= m_Raid002.GetGrowth(EnumDefine.GrowthT.Min);

		// Monster count minus one for the boss: other monsters already alive.
		int bossCount = ObjectManager.m_Monsters.Count - 1;
		EnumDefine.MonGrade grade = EnumDefine.MonGrade.Min;

		// A grade list shorter than the id list falls back to MonGrade.Min.
		if (monsterIdx < m_MonSpawnSkill.m_MonGrades.Length)
			grade = m_MonSpawnSkill.m_MonGrades[monsterIdx];

		// Existing monsters reduce the spawn: roll 4 with 1 alive creates 3; roll 2 with 3 alive
		// creates none.
		if (monCount > bossCount)
		{
			monCount = monCount - bossCount;
			
			SendObjMsgHelper.SendMsg_CreateMonsters(m_Raid002.GetName(), m_Raid002.GetName(),	m_Raid002.GetBasePos(), m_Raid002.GetDirection(), 5.0f, 
															monId, (int)grade, monGrowth, monCount);
		}
	}

	public void OnShootAttack(ShootBulletSkill skill)
	{
		// Needs at least five reference points, since pattern 1 reads index 4.
		if (skill.m_RefPositions.Length < 5)
			return;

		int shootCount = 3;
		Vector3[] shootDirs = new Vector3[shootCount];
		Vector3[] shootPositions = new Vector3[shootCount];

		int randNum = Random.Range(0, 2);
		for (int i = 0; i < shootCount; ++i)
		{
			shootDirs[i] = m_Raid002.GetDirection();
		}

		// Pattern 0 fires from points 0,1,2 and pattern 1 from 0,3,4; all three bullets share the
		// boss's facing.
		if (randNum == 0)
		{
			shootPositions[0] = skill.m_RefPositions[0].transform.position;
			shootPositions[1] = skill.m_RefPositions[1].transform.position;
			shootPositions[2] = skill.m_RefPositions[2].transform.position;
		}
		else if (randNum == 1)
		{
			shootPositions[0] = skill.m_RefPositions[0].transform.position;
			shootPositions[1] = skill.m_RefPositions[3].transform.position;
			shootPositions[2] = skill.m_RefPositions[4].transform.position;
		}
		
		SendObjMsgHelper.SendMsg_CreateMultiBullet(	m_Raid002.GetName(),		m_Raid002.GetName(), 
												shootDirs,		shootPositions, 
												skill.m_BulletId,	skill.m_DamageRate,	shootCount, 
												skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
												EnumDefine.AttackerType.MonSkill, 0.0f, EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f);
	}

	public void OnDropBulletAttack(DropBulletSkill skill)
	{
		// Aims at the nearest hero in chase sight; no hero means no bullets.
		GameObject hero = PlayHelper.GetNearEnemyHero(m_Raid002.m_ChaseSight, m_Raid002.gameObject);
		if (hero == null)
		{
			return;
		}

		Vector3 dir = -(Vector3.up);
		Vector3 heroPos = hero.transform.position;

		float delay = 0.1f;
		for (int i = 0; i < skill.m_BulletCount; ++i)
		{
			// Offsets add up over the loop, so each drop point wanders from the previous one, not
			// from the hero. Height is fixed at 20 with a straight-down direction.
			heroPos.x += Random.Range(-skill.m_DropRange, skill.m_DropRange);
			heroPos.y = 20.0f;
			heroPos.z += Random.Range(-skill.m_DropRange, skill.m_DropRange);

			SendObjMsgHelper.SendMsg_CreateBullet(	m_Raid002.GetName(),		m_Raid002.GetName(), 
												dir,				heroPos, 
												skill.m_BulletId,	skill.m_DamageRate,		
												skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
												delay, 1.0f, EnumDefine.AttackerType.MonSkill, 0.0f,
												EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f);
			// Staggered delays: with m_DropDelay 0.2 and three bullets, 0.1, 0.3 and 0.5.
			delay += skill.m_DropDelay;
		}
	}

	public void OnSpecialAttack()
	{
        // Other special attack types do nothing.
        if (m_Raid002.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.AllKill)
        {
			OnSpecialAttack_AllKill();
        }
		else if (m_Raid002.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.CustomSpell)
		{
			OnSpecialAttack_CustomSpell();
		}
	}

	private void OnSpecialAttack_AllKill()
	{
		// Sends Die to every hero and hero-team monster not already in the Die state, then to the
		// recorded child.
		for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
		{
			_BaseHero hero = ObjectManager.m_HeroScripts[i];
			if (hero.GetCurState() == (int)EnumDefine.MonStateT.Die)
				continue;

			SendObjMsgHelper.SendMsg_Die(hero.GetName(), m_Raid002.GetName(), hero.GetDirection(), hero.transform.position);
		}

		for (int i = 0; i < ObjectManager.m_HeroTeamMons.Count; ++i)
		{
			_BaseCharacter mon = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
			// GetComponent result is used directly, so each entry must carry a _BaseCharacter.
			if (mon.GetCurState() == (int)EnumDefine.MonStateT.Die)
				continue;

			SendObjMsgHelper.SendMsg_Die(mon.GetName(), m_Raid002.GetName(), mon.GetDirection(), mon.transform.position);
		}

		if (m_ChildObjName.Length > 0)
		{
			SendObjMsgHelper.SendMsg_Die(m_ChildObjName, m_Raid002.GetName(), m_Raid002.GetDirection(), m_Raid002.GetBasePos());
		}
	}

	private void OnSpecialAttack_CustomSpell()
	{
		// Same 1–100 roll against TrigRate as in OnAdventChildMon, over the die-skull spell list,
		// then the child is killed.
		for (int i = 0; i < m_Raid002.m_DieSkullCustomSpells.Length; ++i)
		{
			List<MonExSkillData> fDataList = FileManager.findEtcMonExSkillData(m_Raid002.m_DieSkullCustomSpells[i]);
			if (fDataList == null)
				continue;

			for (int j = 0; j < fDataList.Count; ++j)
			{
				int trigProbNum = Random.Range(1, 101);
				if (trigProbNum <= fDataList[j].TrigRate)
				{
					if (fDataList[j].DebuffId >= 100)
						DoCustomSpellDebuff(fDataList[j]);
				}
			}
		}

		if (m_ChildObjName.Length > 0)
		{
			SendObjMsgHelper.SendMsg_Die(m_ChildObjName, m_Raid002.GetName(), m_Raid002.GetDirection(), m_Raid002.GetBasePos());
		}
	}

#endregion // MONSTER_ACTION

#region STATE_UPDATE
	public void Idle_Update(float delta)
	{
		// Priority: spawn, then jump-out, then attack; each branch returns, so the cooldown only
		// ticks when neither of the first two fires.
		if (m_CurMonSpawnCoolTime <= 0.0f 
			&& m_Raid002.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}

		if (m_JumpOutTimer <= 0.0f 
			&& m_Raid002.IsPossibleSkill())
		{
			DoJumpOut();
			return;
		}

		m_CurCoolTime -= delta;
		// A still-running cooldown blocks both attacking and chasing this frame.
		if (m_CurCoolTime > 0.0f)
		{
			return;
		}

		GameObject hero = PlayHelper.GetNearEnemyHero(m_Raid002.m_AttackSight, m_Raid002.gameObject);

		if (hero != null
			&& m_Raid002.IsPossibleSkill())
		{
			DoSkill(hero);
			return;
		}

		hero = PlayHelper.GetNearEnemyHero(m_Raid002.m_ChaseSight, m_Raid002.gameObject);
		if (hero != null
			&& m_Raid002.IsPossibleMoveTo())
		{
			m_StateTimer = 0.0f;
			Vector3 enemyDir = hero.transform.localPosition - m_Raid002.transform.localPosition;
			enemyDir.Normalize();

			// A dot product of 0.98 or more means within about 11.5 degrees of the hero. Otherwise
			// the boss turns first and moves on a later frame.
			float angle = Vector3.Dot(m_Raid002.GetDirection(), enemyDir);
			if (angle < 0.98f)
			{
				// Cross(dir, up) points to the boss's left: forward (0,0,1) gives (-1,0,0). A hero
				// on that side sets clockWise.
				Vector3 newLeft = Vector3.Cross(m_Raid002.GetDirection(), Vector3.up);
				angle = Vector3.Dot(enemyDir, newLeft);

				bool clockWise =  false;
				if (angle > 0.0f)
					clockWise = true;
				SendObjMsgHelper.SendMsg_Turn(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.GetDirection(), m_Raid002.transform.position, 
												hero.transform.position, clockWise, 0.5f);
			}
			else
			{
				m_ChaseAngle = 0.0f;

				// 근접지점 갱신
				Vector3 near = PlayHelper.GetEnemyNearPosition(m_Raid002.gameObject, hero, m_Raid002.m_AttackSight, m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.transform.position, near);
			}
		}
	}
	
	public void MoveTo_Update(float delta)
	{
		if (m_CurMonSpawnCoolTime <= 0.0f 
			&& m_Raid002.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}

		if (m_JumpOutTimer <= 0.0f 
			&& m_Raid002.IsPossibleSkill())
		{
			DoJumpOut();
			return;
		}

		// Attacks as soon as a hero is in attack sight; m_CurCoolTime is not checked in this
		// state.
		GameObject hero = PlayHelper.GetNearEnemyHero(m_Raid002.m_AttackSight, m_Raid002.gameObject);
		if (hero != null
			&& m_Raid002.IsPossibleSkill())
		{
			DoSkill(hero);
			return;
		}

		m_StateTimer += delta;

		// Chase target and facing are re-evaluated every 0.5 s. Losing the hero from chase sight,
		// or being unable to move, drops back to Idle.
		if (m_StateTimer >= 0.5f)
		{
			m_StateTimer = 0.0f;
			
			hero = PlayHelper.GetNearEnemyHero(m_Raid002.m_ChaseSight, m_Raid002.gameObject);
			if (hero != null
				&& m_Raid002.IsPossibleMoveTo())
			{
				Vector3 enemyDir = hero.transform.localPosition - m_Raid002.transform.localPosition;
				enemyDir.Normalize();

				float angle = Vector3.Dot(m_Raid002.GetDirection(), enemyDir);
				if (angle < 0.98f)
				{
					Vector3 newLeft = Vector3.Cross(m_Raid002.GetDirection(), Vector3.up);
					angle = Vector3.Dot(enemyDir, newLeft);

					bool clockWise =  false;
					if (angle > 0.0f)
						clockWise = true;
					SendObjMsgHelper.SendMsg_Turn(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.GetDirection(), m_Raid002.transform.position, 
													hero.transform.position, clockWise, 0.5f);
				}
				else
				{
					m_ChaseAngle = 0.0f;

					// 근접지점 갱신
					Vector3 near = PlayHelper.GetEnemyNearPosition(m_Raid002.gameObject, hero, m_Raid002.m_AttackSight, m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.transform.position, near);
				}
			}
			else
			{
				SendObjMsgHelper.SendMsg_Idle(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.GetDirection(), m_Raid002.transform.position);
			}
		}
	}

	private void OutIdle_Normal(float delta)
	{
		m_StateTimer += delta;
		// With count 0 after DoJumpOut, actions come at 2, 4 and 6 s and JumpIn at 8 s. The count
		// rises even when no skill could be cast.
		if (m_StateTimer >= m_OutIdleTimeMax)
		{
			m_StateTimer = 0.0f;
			if (m_OutIdleAttackCnt >= m_OutIdleAttackMax)
			{
				SendObjMsgHelper.SendMsg_JumpIn(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.transform.position, m_Raid002.GetBasePos());
			}
			else
			{
				if (m_Raid002.IsPossibleSkill())
				{
					DoOutSkill();
				}

				m_OutIdleAttackCnt++;
			}
		}
	}

	private void OutIdle_Special(float delta)
	{
		m_StateTimer += delta;
		// After m_SpecialAttackDelayTime one Special attack fires, and the count is set to the
		// max. Clearing m_bSpecialState hands later frames to OutIdle_Normal, which jumps in after
		// one more interval.
		if (m_StateTimer >= m_Raid002.m_SpecialAttackDelayTime)
		{
			SendObjMsgHelper.SendMsg_NearAttack(m_Raid002.GetName(), m_Raid002.GetName(), m_Raid002.transform.position, m_Raid002.GetBasePos(), (int)EnumDefine.RangeAttackT.Special);
			m_OutIdleAttackCnt	= m_OutIdleAttackMax;
			m_StateTimer		= 0.0f;
			m_bSpecialState		= false;

			return;
		}
	}

	public void OutIdle_Update(float delta)
	{
		// The special flag set by DoJumpOut picks the out-phase routine each frame.
		if (m_bSpecialState)
		{
			OutIdle_Special(delta);
		}
		else
		{
			OutIdle_Normal(delta);
		}
	}


#endregion // STATE_UPDATE
	
   
}

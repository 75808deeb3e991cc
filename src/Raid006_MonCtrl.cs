/*
 * Runs the Raid006 boss's AI on top of _MonCtrl. Idle_Update and MoveTo_Update run as state
 * handlers and, in priority order, pick a parts spawn, a mob spawn, an attack or a chase, each
 * sent as a message through SendObjMsgHelper. Three countdowns are shared state: attack cool time,
 * mob spawn cool time and parts spawn cool time. UpdateCtrl and the handlers count them down, and
 * the Do methods restart them. m_CurPartsMonId records which body parts are alive as child
 * monsters; it gates parts spawning and adds damage and debuffs in OnNearAttackHit, while the
 * other public On methods turn a skill hit into bullets or created monsters.
 */
using LitJson;

using UnityEngine;
using System;
using System.Collections.Generic;

public class Raid006_MonCtrl : _MonCtrl
{
	// Variables
	//========================================
	// Protected
	//------------------------------
	protected Raid006_Monster	m_Raid006;

	/// <summary>
	/// Set to 0 before every chase position request in this class, so it never varies here.
	/// </summary>
	protected float				m_ChaseAngle;
	/// <summary>
	/// Seconds until the next attack or spell; set from the chosen skill in DoSkill and counted
	/// down only in Idle_Update's attack branch.
	/// </summary>
	protected float				m_CurCoolTime;

	protected DropBulletSkill	m_DropBulletSkill;
	protected MonSpawnSkill		m_MonSpawnSkill;

	/// <summary>
	/// Counted down every tick by UpdateMonSpawnTimer and clamped at 0; a value of 0 lets the state
	/// handlers call DoSpawn, which restarts it.
	/// </summary>
	protected float				m_CurMonSpawnCoolTime;
	/// <summary>
	/// Counted down by UpdatePartsSpawnTimer only while a part slot is free; DoPartsSpawn restarts
	/// it from m_PartsSpawnDelayTime.
	/// </summary>
	protected float				m_CurPartsSpawnCoolTime;
	/// <summary>
	/// Indexed by Raid006MonParts; 0 marks a missing part, any other value is the child monster id
	/// recorded by OnAdventChildMon and cleared by OnDieChildMon.
	/// </summary>
	protected int[]				m_CurPartsMonId = new int[3];

// Funcs
	//========================================
	// Public
	//------------------------------
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

		// A plain cast, so an owner script of another type throws InvalidCastException here
		// instead of failing later.
		m_Raid006 = (Raid006_Monster)m_OwnerScript;

		m_ChaseAngle = 0.0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        m_DropBulletSkill = m_Raid006.GetDropBulletSkill();
        m_MonSpawnSkill = m_Raid006.GetMonSpawnSkill();

		// Both spawn timers start full, so neither spawn can fire on the first ticks after Init.
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		m_CurPartsSpawnCoolTime = m_Raid006.m_PartsSpawnDelayTime;
		for (int i = 0; i < m_CurPartsMonId.Length; ++i)
		{
			m_CurPartsMonId[i] = 0;
		}

		RegistStateHandler((int)EnumDefine.MonState.Idle, Idle_Update);
		RegistStateHandler((int)EnumDefine.MonState.MoveTo, MoveTo_Update);
    }

	protected override void UpdateCtrl(float delta) 
	{
		base.UpdateCtrl(delta);
		
		// Runs after base.UpdateCtrl on every tick, whatever the current state, so the spawn
		// timers keep running during attacks and turns.
		UpdateMonSpawnTimer(delta);
		UpdatePartsSpawnTimer(delta);
	}

	private void UpdateMonSpawnTimer(float delta)
	{
		int stateIdx = m_Raid006.GetCurState();

		m_CurMonSpawnCoolTime -= delta;
		if (m_CurMonSpawnCoolTime < 0.0f)
		{
			m_CurMonSpawnCoolTime = 0.0f;
		}
	}

	private void UpdatePartsSpawnTimer(float delta)
	{
		// The parts timer freezes while all three parts are alive, so a new part can only appear a
		// full delay after one dies or after the last spawn.
		if (m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.Tail] > 0 &&
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.LeftHand] > 0 &&
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.RightHand] > 0)
		{
			return;
		}

		int stateIdx = m_Raid006.GetCurState();
		// It also pauses during the DropShiled and Flash states without being reset.
		if (stateIdx == (int)EnumDefine.Raid006MonState.DropShiled)
		{
			return;
		}
		if (stateIdx == (int)EnumDefine.Raid006MonState.Flash)
		{
			return;
		}

		m_CurPartsSpawnCoolTime -= delta;
		if (m_CurPartsSpawnCoolTime < 0.0f)
		{
			m_CurPartsSpawnCoolTime = 0.0f;
		}
	}

	protected void DoSkill(GameObject hero)
	{
		int num = 4;
		int specialNum = m_Raid006.GetSpellExSkillCount();
		// The roll covers the normal attacks plus one slot per spell; with specialNum 2, values 4
		// and 5 choose a spell, a 2 in 6 chance.
		int pattern = UnityEngine.Random.Range(0, num + specialNum);
		// 필살기 패턴에 들어갔으면 필살기 발동 
		BaseMonExSkill skill = m_Raid006.IssueSpellExSkill();

		// A spell roll with no spell issued falls back to a normal attack.
		if (pattern < num || skill == null)
		{
			// Rolled again so each of the four normal attacks is equally likely, whatever the
			// first roll was.
			pattern = UnityEngine.Random.Range(0, num);

			if (pattern == 0)
			{
				RangeAttackSkill leftRangeAttack = m_Raid006.GetLeftRangeAttackSkill();
				m_CurCoolTime = leftRangeAttack.GetCoolTime();

				SendObjMsgHelper.SendMsg_NearAttack(
					m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.transform.position,
					hero.transform.position, (int)EnumDefine.Raid006NearAttackSkillIdx.LeftAttack);
			}
			else if (pattern == 1)
			{
				RangeAttackSkill rightRangeAttack = m_Raid006.GetRightRangeAttackSkill();
				m_CurCoolTime = rightRangeAttack.GetCoolTime();
				
				SendObjMsgHelper.SendMsg_NearAttack(
					m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.transform.position,
					hero.transform.position, (int)EnumDefine.Raid006NearAttackSkillIdx.RightAttack);
			}
			else if (pattern == 2)
			{
				RangeAttackSkill tailRangeAttack = m_Raid006.GetTailRangeAttackSkill();
				m_CurCoolTime = tailRangeAttack.GetCoolTime();

				SendObjMsgHelper.SendMsg_NearAttack(
					m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.transform.position,
					hero.transform.position, (int)EnumDefine.Raid006NearAttackSkillIdx.TailAttack);
			}
			else if (pattern == 3)
			{
				// The drop bullet attack reuses the NearAttack index enum for its skill index.
				m_CurCoolTime = m_DropBulletSkill.GetCoolTime();

				SendObjMsgHelper.SendMsg_DropBulletAttack(
					m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.transform.position,
					hero.transform.position, (int)EnumDefine.Raid006NearAttackSkillIdx.DropBullet);
			}
		}
		else
		{
			// Spells use a fixed 3 second cool time, not a value from the skill.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = skill;
			SendObjMsgHelper.SendMsg_SpellSkill(m_Raid006.GetName(), m_Raid006.GetName(), 
								  BaseMonExSkill.GetHitEffId(skill));
		}
	}

	protected void DoSpawn()
	{
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		SendObjMsgHelper.SendMsg_MonSpawnStart(m_Raid006.GetName(), m_Raid006.GetName(),
												m_Raid006.GetDirection(), m_Raid006.transform.position);
	}

	protected bool IsPossiblePartsSpawn()
	{
		// Requires the timer to have reached its clamped 0, the owner to allow skills and at least
		// one free part slot.
		if (m_CurPartsSpawnCoolTime > 0.0f) return false;
		if (!m_Raid006.IsPossibleSkill()) return false;

		if (m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.Tail] > 0 &&
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.LeftHand] > 0 &&
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.RightHand] > 0)
		{
			return false;
		}

		return true;
	}

	protected void DoPartsSpawn()
	{
		// Only sends the JumpOut message; the part monster itself is created in OnPartsSpawnHit,
		// which fills the first free slot.
		m_StateTimer = 0.0f;
		m_CurPartsSpawnCoolTime = m_Raid006.m_PartsSpawnDelayTime;
		SendObjMsgHelper.SendMsg_JumpOut(m_Raid006.GetName(), m_Raid006.GetName(),
										  m_Raid006.transform.position, m_Raid006.transform.position);
	}

	public override void OnAdventChildMon(_BaseMonster childMon)
	{
		int childMonId = childMon.GetId();
			
		// Ids that match none of the three part ids are ignored; if two part ids were equal, the
		// first branch in this chain would win.
		if (childMonId == m_Raid006.m_TailMonId)
		{
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.Tail] = childMonId;
		}
		else if (childMonId == m_Raid006.m_LeftHandMonId)
		{
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.LeftHand] = childMonId;
		}
		else if (childMonId == m_Raid006.m_RightHandMonId)
		{
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.RightHand] = childMonId;
		}
	}
	
	public override void OnDieChildMon(_BaseMonster childMon)
	{
		int childMonId = childMon.GetId();
		
		if (childMonId == m_Raid006.m_TailMonId)
		{
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.Tail] = 0;
		}
		else if (childMonId == m_Raid006.m_LeftHandMonId)
		{
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.LeftHand] = 0;
		}
		else if (childMonId == m_Raid006.m_RightHandMonId)
		{
			m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.RightHand] = 0;
		}
		
		// After a part dies, JumpIn is sent only when the owner can use a skill at that moment.
		if (m_Raid006.IsPossibleSkill())
		{
			SendObjMsgHelper.SendMsg_JumpIn(m_Raid006.GetName(), m_Raid006.GetName(),
											m_Raid006.transform.position, m_Raid006.transform.position);
		}
	}

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill, int skillIdx)
	{
		float addDamageRate = 0f;
		// Extra damage and custom spell debuffs apply only when the hand or tail used for the
		// attack is alive; DropBullet and other indices add nothing.
		if (skillIdx == (int)EnumDefine.Raid006NearAttackSkillIdx.LeftAttack)
		{
			if (m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.LeftHand] > 0)
			{
				addDamageRate = m_Raid006.m_LeftHandAddDamageRate;

				for (int i = 0; i < m_Raid006.m_LeftHandCustomSpells.Length; ++i)
				{
					List<MonExSkillData> exSkillDatas = FileManager.findEtcMonExSkillData(m_Raid006.m_LeftHandCustomSpells[i]);
					if (exSkillDatas == null)
						continue;

					for (int j = 0; j < exSkillDatas.Count; ++j)
					{
						// Range(1, 101) gives 1 to 100, so TrigRate works as a percent: with
						// TrigRate 30, 30 of the 100 values trigger. Entries with DebuffId below
						// 100 are skipped.
						int rand = UnityEngine.Random.Range(1, 101);
						if (rand <= exSkillDatas[j].TrigRate && exSkillDatas[j].DebuffId >= 100)
						{
							DoCustomSpellDebuff(exSkillDatas[j]);
						}
					}
				}
			}
		}
		else if (skillIdx == (int)EnumDefine.Raid006NearAttackSkillIdx.RightAttack)
		{
			if (m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.RightHand] > 0)
			{
				addDamageRate = m_Raid006.m_RightHandAddDamageRate;

				for (int i = 0; i < m_Raid006.m_RightHandCustomSpells.Length; ++i)
				{
					List<MonExSkillData> exSkillDatas = FileManager.findEtcMonExSkillData(m_Raid006.m_RightHandCustomSpells[i]);
					if (exSkillDatas == null)
						continue;
					
					for (int j = 0; j < exSkillDatas.Count; ++j)
					{
						int rand = UnityEngine.Random.Range(1, 101);
						if (rand <= exSkillDatas[j].TrigRate && exSkillDatas[j].DebuffId >= 100)
						{
							DoCustomSpellDebuff(exSkillDatas[j]);
						}
					}
				}
			}
		}
		else if (skillIdx == (int)EnumDefine.Raid006NearAttackSkillIdx.TailAttack)
		{
			if (m_CurPartsMonId[(int)EnumDefine.Raid006MonParts.Tail] > 0)
			{
				addDamageRate = m_Raid006.m_TailAddDamageRate;
				
				for (int i = 0; i < m_Raid006.m_TailCustomSpells.Length; ++i)
				{
					List<MonExSkillData> exSkillDatas = FileManager.findEtcMonExSkillData(m_Raid006.m_TailCustomSpells[i]);
					if (exSkillDatas == null)
						continue;
					
					for (int j = 0; j < exSkillDatas.Count; ++j)
					{
						int rand = UnityEngine.Random.Range(1, 101);
						if (rand <= exSkillDatas[j].TrigRate && exSkillDatas[j].DebuffId >= 100)
						{
							DoCustomSpellDebuff(exSkillDatas[j]);
						}
					}
				}
			}
		}

		// Damage rate is the skill's rate plus the part bonus, so a rate of 1.0 with a live left
		// hand rated 0.5 sends 1.5.
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Raid006, 
			skill.m_ForceScalar, skill.m_DamageRate + addDamageRate, skill.m_AttEffT,
			EnumDefine.DmgAttT.None, 0f, 0f, skill.m_AttEffTime,
			EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0f);
		TrigActiveOnHitExSkill(enemy);
	}

	public void OnDropBulletAttack(DropBulletSkill skill)
	{
		int bulletCount = skill.m_BulletCount;
		// Each bullet needs its own reference point, so a skill with fewer points than bullets
		// fires nothing.
		if (bulletCount > skill.m_RefPositions.Length)
		{
			Debug.Log("OnDropBulletAttack: Invalid Ref Positions");
			return;
		}
		
		Vector3[] bulletDirs = new Vector3[bulletCount];
		Vector3[] bulletPositions = new Vector3[bulletCount];
		
		for (int i = 0; i < bulletCount; ++i)
		{
			// Each bullet falls straight down from height 20 over its reference point, offset by
			// up to 3 units on x and z.
			bulletDirs[i] = -Vector3.up;
			
			bulletPositions[i] = skill.m_RefPositions[i].transform.position;
			bulletPositions[i].y = 20f;
			bulletPositions[i].x += UnityEngine.Random.Range(-3f, 3f);
			bulletPositions[i].z += UnityEngine.Random.Range(-3f, 3f);
		}
		
		SendObjMsgHelper.SendMsg_CreateMultiBullet(m_Raid006.GetName(), m_Raid006.GetName(),
			bulletDirs, bulletPositions,
			skill.m_BulletId, skill.m_DamageRate, bulletCount,
			skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
			EnumDefine.AttackerType.MonSkill, 0f, EnumDefine.AttackedEffT.None,
			EnumDefine.AttackerEffType.Min, 0f);
	}

	public void OnMonSpawn()
	{
		int idx = UnityEngine.Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		int monId = m_MonSpawnSkill.m_MonIds[idx];
		// The int overload excludes the max, so the +1 makes it inclusive: min 2 and max 4 give 2,
		// 3 or 4.
		int monCount = UnityEngine.Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax+1);
		int growth = m_Raid006.GetGrowth(EnumDefine.GrowthT.Min);

		int remainMonSlot = ObjectManager.m_Monsters.Count - 1;

		EnumDefine.MonGrade grade = EnumDefine.MonGrade.Min;
		// If m_MonGrades is shorter than m_MonIds, the chosen monster keeps grade Min.
		if (idx < m_MonSpawnSkill.m_MonGrades.Length)
		{
			grade = m_MonSpawnSkill.m_MonGrades[idx];
		}

		// As written, with 5 monsters on the field remainMonSlot is 4, so a roll of 6 creates 2
		// and a roll of 4 creates none.
		if (monCount > remainMonSlot)
		{
			monCount -= remainMonSlot;
			SendObjMsgHelper.SendMsg_CreateMonsters(
				m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.GetBasePos(), m_Raid006.GetDirection(), 
				5, monId, (int)grade, growth, monCount);
		}
	}

	private int GetNextPartsIdx()
	{
		// Slots are scanned in array order, so the lowest free index is refilled first; -1 means
		// every part is alive.
		for (int i = 0; i < m_CurPartsMonId.Length; ++i)
		{
			if (m_CurPartsMonId[i] <= 0)
			{
				return i;
			}
		}

		return -1;
	}

	public void OnPartsSpawnHit()
	{
		int growth = m_Raid006.GetGrowth(EnumDefine.GrowthT.Min);
		int partsMonId = 0;
		EnumDefine.MonGrade monGrade = EnumDefine.MonGrade.None;

		// Nothing is recorded in m_CurPartsMonId here; the slot stays free until OnAdventChildMon
		// sees the new child.
		int partsSpawnIdx = GetNextPartsIdx();
		if (partsSpawnIdx < 0)
		{
			return;
		}

		if (partsSpawnIdx == (int)EnumDefine.Raid006MonParts.Tail)
		{
			partsMonId = m_Raid006.m_TailMonId;
			monGrade = m_Raid006.m_TailMonGrade;
		}
		else if (partsSpawnIdx == (int)EnumDefine.Raid006MonParts.LeftHand)
		{
			partsMonId = m_Raid006.m_LeftHandMonId;
			monGrade = m_Raid006.m_LeftHandMonGrade;
		}
		else if (partsSpawnIdx == (int)EnumDefine.Raid006MonParts.RightHand)
		{
			partsMonId = m_Raid006.m_RightHandMonId;
			monGrade = m_Raid006.m_RightHandMonGrade;
		}
		
		// A part with id 0 or grade None is never created.
		if (partsMonId > 0 && monGrade != EnumDefine.MonGrade.None)
		{
			SendObjMsgHelper.SendMsg_CreateMonsters(
				m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.transform.position, m_Raid006.GetDirection(), 
				0, partsMonId, (int)monGrade, growth, 1);
		}
	}

	public void Idle_Update(float delta) 
	{ 
		GameObject hero = null;

		// Parts spawn comes before mob spawn, and both come before attacks, so no attack or chase
		// happens on a tick that spawns.
		if (IsPossiblePartsSpawn())
		{
			DoPartsSpawn();
		}
		else if (m_CurMonSpawnCoolTime <= 0f && m_Raid006.IsPossibleSkill())
		{
			DoSpawn();
		}
		else
		{
			// The attack cool time counts down only on ticks where neither spawn fires.
			m_CurCoolTime -= delta;
			if (m_CurCoolTime > 0.0f) { return; }
			
			// 공격
			hero = PlayHelper.GetNearEnemyHero(m_Raid006.m_AttackSight, m_Raid006.gameObject);
			// A hero in attack sight is attacked only if the owner allows skills; otherwise the
			// code falls through to chasing.
			if (hero && m_Raid006.IsPossibleSkill())
			{
				DoSkill(hero);
			}
			// 추적
			else
			{
				hero = PlayHelper.GetNearEnemyHero(m_Raid006.m_ChaseSight, m_Raid006.gameObject);
				if (hero && m_Raid006.IsPossibleMoveTo())
				{
					// Zeroed so that the MoveTo handler's 0.5 second count starts afresh.
					m_StateTimer = 0f;
					
					Vector3 toHeroDir = hero.transform.localPosition - m_Raid006.transform.localPosition;
					toHeroDir.Normalize();
					
					float angle = Vector3.Dot(m_Raid006.GetDirection(), toHeroDir);
					// A dot product below 0.98 means the hero is more than about 11.5 degrees off
					// the facing, so the boss turns before it moves.
					if (angle < 0.98f)
					{
						// Cross(dir, up) points to the left of the facing: facing +z gives (-1, 0,
						// 0), so a hero toward +x gives a negative dot and isLeft stays false.
						Vector3 sideDir = Vector3.Cross(m_Raid006.GetDirection(), Vector3.up);
						angle = Vector3.Dot(toHeroDir, sideDir);
						
						bool isLeft = false;
						if (angle > 0)
						{
							isLeft = true;
						}
						
						SendObjMsgHelper.SendMsg_Turn(m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.GetDirection(),
													  m_Raid006.transform.position, hero.transform.position, isLeft, 0.5f);
					}
					else
					{
						m_ChaseAngle = 0f;
						Vector3 chasePosition = PlayHelper.GetEnemyNearPosition(m_Raid006.gameObject, hero, m_Raid006.m_AttackSight,
																				m_ChaseAngle);
						SendObjMsgHelper.SendMsg_MoveTo(m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.transform.position, chasePosition);
					}
				}
			}
		}
	}
	
	public void MoveTo_Update(float delta) 
	{
		GameObject hero = null;
		
		// Unlike Idle_Update, this handler returns after a spawn and checks no attack cool time
		// before attacking.
		if (IsPossiblePartsSpawn())
		{
			DoPartsSpawn();
			return;
		}
		else if (m_CurMonSpawnCoolTime <= 0f && m_Raid006.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}
		
		// 공격
		hero = PlayHelper.GetNearEnemyHero(m_Raid006.m_AttackSight, m_Raid006.gameObject);
		if (hero && m_Raid006.IsPossibleSkill())
		{
			DoSkill(hero);
		}
		// 추적
		else
		{
			m_StateTimer += delta;
			// Chase targets are recomputed at most every 0.5 seconds instead of every tick.
			if (m_StateTimer >= 0.5f)
			{
				m_StateTimer = 0f;
				hero = PlayHelper.GetNearEnemyHero(m_Raid006.m_ChaseSight, m_Raid006.gameObject);
				if (hero && m_Raid006.IsPossibleMoveTo())
				{
					Vector3 toHeroDir = hero.transform.localPosition - m_Raid006.transform.localPosition;
					toHeroDir.Normalize();
					
					float angle = Vector3.Dot(m_Raid006.GetDirection(), toHeroDir);
					if (angle < 0.98f)
					{
						Vector3 sideDir = Vector3.Cross(m_Raid006.GetDirection(), Vector3.up);
						angle = Vector3.Dot(toHeroDir, sideDir);
						
						bool isLeft = false;
						if (angle > 0)
						{
							isLeft = true;
						}
						
						SendObjMsgHelper.SendMsg_Turn(m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.GetDirection(),
													  m_Raid006.transform.position, hero.transform.position, isLeft, 0.5f);
					}
					else
					{
						m_ChaseAngle = 0f;
						Vector3 chasePosition = PlayHelper.GetEnemyNearPosition(m_Raid006.gameObject, hero, m_Raid006.m_AttackSight,
																				m_ChaseAngle);
						SendObjMsgHelper.SendMsg_MoveTo(m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.transform.position, chasePosition);
					}
				}
				else	
				{
					// With no hero in chase sight, or when the owner can't move, the boss goes
					// back to Idle.
					SendObjMsgHelper.SendMsg_Idle(m_Raid006.GetName(), m_Raid006.GetName(), m_Raid006.GetDirection(), m_Raid006.transform.position);					
				}
			}
		}
	}
}

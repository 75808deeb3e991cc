/*
 * Drives one raid monster's AI by counting down three timers each tick (special attack, minion
 * spawn and tail spawn) and, in its Idle and MoveTo state handlers, choosing one action per tick
 * in a fixed order: tail spawn, special attack, minion spawn, regular skill, then turning or
 * moving toward the nearest hero. Each action is issued as a message through SendObjMsgHelper
 * rather than applied here. The public On... methods turn later hit and spawn events into damage,
 * bullet and monster-creation messages. Init must run first because it caches the owner and its
 * skill objects that every other method reads.
 */
using UnityEngine;

public class Raid003_MonCtrl : _MonCtrl
{
	protected Raid003_Monster		m_Raid003;
	/// <summary>
	/// Set to 0 right before each GetEnemyNearPosition call, so the chase position is always
	/// requested with angle 0.
	/// </summary>
	protected float					m_ChaseAngle;
	/// <summary>
	/// Cooldown for the regular skills picked in DoSkill; unlike the other timers it is not
	/// decremented in UpdateCtrl, only in Idle_Update.
	/// </summary>
	protected float					m_CurCoolTime;
	protected DropBulletSkill		m_DropBulletSkill;
	protected MonSpawnSkill			m_MonSpawnSkill;
	protected float					m_CurMonSpawnCoolTime;
	protected float					m_CurSpecialAttackTime;
	protected float					m_CurTailSpawnCoolTime;
	/// <summary>
	/// Name of the live tail child; an empty string means no child exists, which is what lets the
	/// tail timer run and tail spawning happen.
	/// </summary>
	protected string				m_ChildObjName;

	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

		m_Raid003 = (Raid003_Monster)m_OwnerScript;
		m_ChaseAngle = 0.0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		m_DropBulletSkill = m_Raid003.GetDropBulletSkill();
		m_MonSpawnSkill = m_Raid003.GetMonSpawnSkill();
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		m_CurSpecialAttackTime = m_Raid003.m_SpecialAttackDelayTime;
		m_CurTailSpawnCoolTime = m_Raid003.m_TailSpawnDelayTime;
		m_ChildObjName = string.Empty;

		// Only Idle and MoveTo get handlers here, so the decision logic below runs only in those
		// two states.
		RegistStateHandler((int)EnumDefine.MonsterState.Idle, Idle_Update);
		RegistStateHandler((int)EnumDefine.MonsterState.MoveTo, MoveTo_Update);
	}

	protected override void UpdateCtrl(float delta)
	{
		base.UpdateCtrl(delta);

		// All three timers clamp at zero, so the readiness checks elsewhere can compare with <= 0
		// without the value drifting negative over long waits.
		UpdateSpecialAttackTimer(delta);
		UpdateMonSpawnTimer(delta);
		UpdateTailSpawnTimer(delta);
	}

	private void UpdateSpecialAttackTimer(float delta)
	{
		int state = m_Raid003.GetCurState();
		// The special-attack timer is paused while the monster is in Rest.
		if (state == (int)EnumDefine.MonsterState.Rest)
		    return;

		m_CurSpecialAttackTime -= delta;
		if (m_CurSpecialAttackTime < 0.0f)
			m_CurSpecialAttackTime = 0.0f;
	}

	private void UpdateMonSpawnTimer(float delta)
	{
		int state = m_Raid003.GetCurState();
		if (state == (int)EnumDefine.MonsterState.Rest)
		    return;

		m_CurMonSpawnCoolTime -= delta;
		if (m_CurMonSpawnCoolTime < 0.0f)
			m_CurMonSpawnCoolTime = 0.0f;
	}

	private void UpdateTailSpawnTimer(float delta)
	{
		// The tail timer is frozen while a tail child is alive and during Fall and FallStandUp, so
		// downtime does not bring the next tail spawn closer.
		if (m_ChildObjName.Length > 0)
			return;

		int state = m_Raid003.GetCurState();
		if (state == (int)EnumDefine.MonsterState.Fall)
			return;
		if (state == (int)EnumDefine.MonsterState.FallStandUp)
			return;

		m_CurTailSpawnCoolTime -= delta;
		if (m_CurTailSpawnCoolTime < 0.0f)
			m_CurTailSpawnCoolTime = 0.0f;
	}

	protected void DoSkill(GameObject hero)
	{
		// The roll covers 4 basic attacks plus the ex-skill count. Example: exSkillCount 2 gives
		// randValue 0..5, so 4 or 5 (2 in 6) picks the spell ex skill, provided IssueSpellExSkill
		// returned one.
		int randType = 4;
		int exSkillCount = m_Raid003.GetSpellExSkillCount();
		int randValue = UnityEngine.Random.Range(0, randType + exSkillCount);

		// IssueSpellExSkill is called on every DoSkill, including when a basic attack ends up
		// chosen.
		BaseMonExSkill exSkill = m_Raid003.IssueSpellExSkill();
		if (randValue < randType || exSkill == null)
		{
			// Re-rolled over just the 4 basic attacks so each has an equal chance; each branch
			// takes its cooldown from the chosen skill.
			randValue = UnityEngine.Random.Range(0, randType);
			if (randValue == 0)
			{
				RangeAttackSkill skill = m_Raid003.GetRangeAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();

				SendObjMsgHelper.SendMsg_NearAttack(m_Raid003.GetName(), m_Raid003.GetName(),
					m_Raid003.transform.position, hero.transform.position,
					(int)EnumDefine.MonStateParam.RabidDogSkill_Normal);
			}
			else if (randValue == 1)
			{
				m_CurCoolTime = m_DropBulletSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_DropBulletAttack(m_Raid003.GetName(), m_Raid003.GetName(),
					m_Raid003.transform.position, hero.transform.position,
					(int)EnumDefine.MonStateParam.RabidDogSkill_DropBullet);
			}
			else if (randValue == 2)
			{
				RangeAttackSkill skill = m_Raid003.GetRangeJumpAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();

				SendObjMsgHelper.SendMsg_NearAttack(m_Raid003.GetName(), m_Raid003.GetName(),
					m_Raid003.transform.position, hero.transform.position,
					(int)EnumDefine.MonStateParam.RabidDogSkill_JumpAttack);
			}
			else if (randValue == 3)
			{
				RangeAttackSkill skill = m_Raid003.GetRangeRushAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();

				SendObjMsgHelper.SendMsg_NearAttack(m_Raid003.GetName(), m_Raid003.GetName(),
					m_Raid003.transform.position, hero.transform.position,
					(int)EnumDefine.MonStateParam.RabidDogSkill_RushAttack);
			}
		}
		else
		{
			// Spell ex skills use a fixed 3 second cooldown and are stored in m_CurSpellSkill.
			m_CurCoolTime = 3.0f;
			m_CurSpellSkill = exSkill;

			SendObjMsgHelper.SendMsg_SpellSkill(m_Raid003.GetName(), m_Raid003.GetName(),
				BaseMonExSkill.GetHitEffId(exSkill));
		}
	}

	protected void DoSpawn()
	{
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

		SendObjMsgHelper.SendMsg_MonSpawnStart(m_Raid003.GetName(), m_Raid003.GetName(),
			m_Raid003.GetDirection(), m_Raid003.transform.position);
	}

	protected void DoSpecialAttack(GameObject hero)
	{
		m_CurSpecialAttackTime = m_Raid003.m_SpecialAttackDelayTime;

		SendObjMsgHelper.SendMsg_NearAttack(m_Raid003.GetName(), m_Raid003.GetName(),
			m_Raid003.transform.position, hero.transform.position,
			(int)EnumDefine.MonStateParam.RabidDogSkill_SpecialAttack);
	}

	/// <summary>
	/// A tail spawn needs the timer at zero, the owner able to use a skill and no tail child alive.
	/// </summary>
	protected bool IsPossibleTailSpawn()
	{
		if (m_CurTailSpawnCoolTime > 0.0f)
			return false;

		if (m_Raid003.IsPossibleSkill() == false)
			return false;

		if (m_ChildObjName.Length > 0)
			return false;

		return true;
	}

	protected void DoTailSpawn()
	{
		// Resets the shared state timer so the 0.5 second re-target interval in MoveTo_Update
		// starts over.
		m_StateTimer = 0.0f;
		m_CurTailSpawnCoolTime = m_Raid003.m_TailSpawnDelayTime;

		SendObjMsgHelper.SendMsg_JumpOut(m_Raid003.GetName(), m_Raid003.GetName(),
			m_Raid003.transform.position, m_Raid003.transform.position);
	}

	public override void OnAdventChildMon(_BaseMonster childMon)
	{
		m_ChildObjName = childMon.GetName();
	}

	public override void OnDieChildMon(_BaseMonster childMon)
	{
		m_ChildObjName = string.Empty;

		// The JumpIn message is sent only if the owner can use a skill at the moment the child
		// dies.
		if (m_Raid003.IsPossibleSkill())
		{
			SendObjMsgHelper.SendMsg_JumpIn(m_Raid003.GetName(), m_Raid003.GetName(),
				m_Raid003.transform.position, m_Raid003.transform.position);
		}
	}

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		// The normal and special hits pass the skill's m_AttEffTime; the jump and rush hits pass 0
		// for that argument.
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Raid003, skill.m_ForceScalar, skill.m_DamageRate,
			skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, skill.m_AttEffTime, 
			EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);
		TrigActiveOnHitExSkill(enemy);
	}

	public void OnDropBulletAttack(DropBulletSkill skill)
	{
		GameObject enemy = PlayHelper.GetNearEnemyHero(m_Raid003.m_ChaseSight, m_Raid003.gameObject);
		if (enemy == null)
			return;

		// Bullets fall straight down from a height of 20. The x and z offsets accumulate across
		// iterations, so each bullet is placed relative to the previous one. Example: m_DropRange
		// 2 and 3 bullets can land up to 6 units from the hero.
		Vector3 dir = -Vector3.up;
		Vector3 pos = enemy.transform.position;
		float delay = 0.1f;
		for (int i = 0; i < skill.m_BulletCount; ++i)
		{
			pos.x += UnityEngine.Random.Range(-skill.m_DropRange, skill.m_DropRange);
			pos.y = 20.0f;
			pos.z += UnityEngine.Random.Range(-skill.m_DropRange, skill.m_DropRange);
			SendObjMsgHelper.SendMsg_CreateBullet(m_Raid003.GetName(), m_Raid003.GetName(), dir, pos,
				skill.m_BulletId, skill.m_DamageRate, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate,
				skill.m_ForceDebuffTime, delay, 1.0f, EnumDefine.AttackerType.MonSkill, 0.0f,
				EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f);

			// Spawn delays step by m_DropDelay. Example: m_DropDelay 0.2 gives 0.1, 0.3, 0.5.
			delay += skill.m_DropDelay;
		}
	}

	public void OnNearJumpAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Raid003, skill.m_ForceScalar, skill.m_DamageRate,
			skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
			EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);
		TrigActiveOnHitExSkill(enemy);
	}

	public void OnNearRushAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Raid003, skill.m_ForceScalar, skill.m_DamageRate,
			skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, 
			EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);
		TrigActiveOnHitExSkill(enemy);
	}

	public void OnMonSpawn()
	{
		// The integer Random.Range excludes its upper bound, so m_MonIds must not be empty. The +1
		// on the count makes m_MonCountMax inclusive.
		int randIndex = UnityEngine.Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		int monId = m_MonSpawnSkill.m_MonIds[randIndex];
		int monCount = UnityEngine.Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax + 1);
		int monGrowth = m_Raid003.GetGrowth(EnumDefine.GrowthT.Min);
		int restMonCount = ObjectManager.m_Monsters.Count - 1;

		EnumDefine.MonGrade monGrade = EnumDefine.MonGrade.Min;
		// Falls back to grade Min when m_MonGrades is shorter than m_MonIds.
		if (randIndex < m_MonSpawnSkill.m_MonGrades.Length)
			monGrade = m_MonSpawnSkill.m_MonGrades[randIndex];

		// 등장물이 가질수 있는 제한 인구수 예외처리.
		if (monCount > restMonCount)
		{
			// Monsters are created only when the rolled count exceeds restMonCount, and only the
			// difference is sent. Example: count 5 with 4 monsters in the list (restMonCount 3)
			// creates 2; count 3 creates none.
			monCount -= restMonCount;

			SendObjMsgHelper.SendMsg_CreateMonsters(m_Raid003.GetName(), m_Raid003.GetName(),
				m_Raid003.GetBasePos(), m_Raid003.GetDirection(), 5.0f,
				monId, (int)monGrade, monGrowth, monCount);
		}
	}

	public void OnSpecialAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Raid003, skill.m_ForceScalar, skill.m_DamageRate,
			skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, skill.m_AttEffTime, 
			EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);
		TrigActiveOnHitExSkill(enemy);
	}

	public void OnTailSpawnHit()
	{
		// Exactly one tail monster is created at the owner's current position, with a spread
		// radius of 0.
		int monGrowth = m_Raid003.GetGrowth(EnumDefine.GrowthT.Min);

		SendObjMsgHelper.SendMsg_CreateMonsters(m_Raid003.GetName(), m_Raid003.GetName(),
			m_Raid003.transform.position, m_Raid003.GetDirection(), 0.0f,
			m_Raid003.m_TailMonId, (int)m_Raid003.m_TailMonGrade, monGrowth, 1);
	}

	#region UpdateFunc

	public void Idle_Update(float delta)
	{
		GameObject enemy = null;

		// The checks run in priority order and each success returns, so at most one action starts
		// per tick.
		if (IsPossibleTailSpawn())
		{
			DoTailSpawn();
			return;
		}

		if (m_CurSpecialAttackTime <= 0.0f && m_Raid003.IsPossibleSkill())
		{
			enemy = PlayHelper.GetNearEnemyHero(m_Raid003.m_AttackSight, m_Raid003.gameObject);
			if (enemy)
			{
				DoSpecialAttack(enemy);
				return;
			}
		}

		if (m_CurMonSpawnCoolTime <= 0.0f && m_Raid003.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}

		// The regular cooldown only ticks once none of the higher-priority actions has fired.
		m_CurCoolTime -= delta;
		if (m_CurCoolTime > 0.0f)
			return;

		enemy = PlayHelper.GetNearEnemyHero(m_Raid003.m_AttackSight, m_Raid003.gameObject);
		if (enemy && m_Raid003.IsPossibleSkill())
		{
			DoSkill(enemy);
			return;
		}

		enemy = PlayHelper.GetNearEnemyHero(m_Raid003.m_ChaseSight, m_Raid003.gameObject);
		if (enemy && m_Raid003.IsPossibleMoveTo())
		{
			m_StateTimer = 0.0f;

			Vector3 heroDir = enemy.transform.localPosition - m_Raid003.transform.localPosition;
			heroDir.Normalize();

			// A dot product of 0.98 or more, within about 11.5 degrees, counts as facing the hero.
			// Cross(direction, up) points to the monster's left. Example: facing +z with the hero
			// at +x gives a dot of -1 with that vector, so the monster turns right.
			float angle = Vector3.Dot(m_Raid003.GetDirection(), heroDir);
			if (angle < 0.98f)
			{
				Vector3 leftDir = Vector3.Cross(m_Raid003.GetDirection(), Vector3.up);
				angle = Vector3.Dot(heroDir, leftDir);

				bool isLeft = false;
				if (angle > 0.0f)
					isLeft = true;

				SendObjMsgHelper.SendMsg_Turn(m_Raid003.GetName(), m_Raid003.GetName(), m_Raid003.GetDirection(), 
					m_Raid003.transform.position, enemy.transform.position, isLeft, 0.5f);
			}
			else
			{
				m_ChaseAngle = 0.0f;
				Vector3 movePos = PlayHelper.GetEnemyNearPosition(m_Raid003.gameObject, enemy, m_Raid003.m_AttackSight, m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Raid003.GetName(), m_Raid003.GetName(), 
					m_Raid003.transform.position, movePos);
			}
		}
	}

	public void MoveTo_Update(float delta)
	{
		GameObject enemy = null;

		if (IsPossibleTailSpawn())
		{
			DoTailSpawn();
			return;
		}

		if (m_CurSpecialAttackTime <= 0.0f && m_Raid003.IsPossibleSkill())
		{
			enemy = PlayHelper.GetNearEnemyHero(m_Raid003.m_AttackSight, m_Raid003.gameObject);
			if (enemy)
			{
				DoSpecialAttack(enemy);
				return;
			}
		}

		if (m_CurMonSpawnCoolTime <= 0.0f && m_Raid003.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}
			
		// Unlike Idle_Update, this path does not check m_CurCoolTime before using a regular skill.
		enemy = PlayHelper.GetNearEnemyHero(m_Raid003.m_AttackSight, m_Raid003.gameObject);
		if (enemy && m_Raid003.IsPossibleSkill())
		{
			DoSkill(enemy);
			return;
		}

		// Re-targets every 0.5 seconds. If no hero is within chase sight or moving isn't possible,
		// it sends Idle.
		m_StateTimer += delta;
		if (m_StateTimer >= 0.5f)
		{
			m_StateTimer = 0.0f;

			enemy = PlayHelper.GetNearEnemyHero(m_Raid003.m_ChaseSight, m_Raid003.gameObject);
			if (enemy && m_Raid003.IsPossibleMoveTo())
			{
				Vector3 heroDir = enemy.transform.localPosition - m_Raid003.transform.localPosition;
				heroDir.Normalize();

				float angle = Vector3.Dot(m_Raid003.GetDirection(), heroDir);
				if (angle < 0.98f)
				{
					Vector3 leftDir = Vector3.Cross(m_Raid003.GetDirection(), Vector3.up);
					angle = Vector3.Dot(heroDir, leftDir);

					bool isLeft = false;
					if (angle > 0.0f)
						isLeft = true;

					SendObjMsgHelper.SendMsg_Turn(m_Raid003.GetName(), m_Raid003.GetName(), m_Raid003.GetDirection(), 
						m_Raid003.transform.position, enemy.transform.position, isLeft, 0.5f);
				}
				else
				{
					m_ChaseAngle = 0.0f;
					Vector3 movePos = PlayHelper.GetEnemyNearPosition(m_Raid003.gameObject, enemy, m_Raid003.m_AttackSight, m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Raid003.GetName(), m_Raid003.GetName(), 
						m_Raid003.transform.position, movePos);
				}
			}
			else
			{
				SendObjMsgHelper.SendMsg_Idle(m_Raid003.GetName(), m_Raid003.GetName(), 
					m_Raid003.GetDirection(), m_Raid003.transform.position);
			}
		}
	}

	#endregion	
}

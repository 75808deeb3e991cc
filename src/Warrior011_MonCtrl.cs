/*
 * Runs a monster AI through Idle, MoveTo and RushAttack state handlers: it spawns minions on a
 * cooldown, uses a near, shoot or rush attack or a spell on heroes within attack sight, and
 * otherwise turns toward and chases heroes within chase sight. m_CurMonSpawnCoolTime falls on
 * every UpdateCtrl call, while m_CurCoolTime falls only in Idle_Update and is refilled by DoSkill.
 * Before chasing, the monster requests turns until it faces the hero within about 11.5 degrees,
 * and only then moves straight at it. A rush presets m_StateTimer so that RushAttack_Update runs
 * CheckRushAttack every m_SkillHitTime.
 */
using UnityEngine;

public class Warrior011_MonCtrl : _MonCtrl
{
	protected Warrior011_Monster m_Warrior011;
	protected float m_ChaseAngle;
	protected float m_CurCoolTime = 0f;
	protected MonSpawnSkill m_MonSpawnSkill;
	protected float m_CurMonSpawnCoolTime = 0f;
	/// <summary>
	/// Cached in Init because DoSkill, OnRushAttackHit and RushAttack_Update all read its cooldown,
	/// timing, range and damage values.
	/// </summary>
	protected RushAttackSkill m_RushAttackSkill;
	
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);
		
		// The owner must be a Warrior011_Monster, because the explicit cast throws
		// InvalidCastException otherwise.
		m_Warrior011 = (Warrior011_Monster)m_OwnerScript;
		m_ChaseAngle = 0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		m_MonSpawnSkill = m_Warrior011.GetMonSpawnSkill();
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		m_RushAttackSkill = m_Warrior011.GetRushAttackSkill();
		
		RegistStateHandler((int)EnumDefine.MonCtrlAniT.Idle, Idle_Update);
		RegistStateHandler((int)EnumDefine.MonCtrlAniT.MoveTo, MoveTo_Update);
		// RushAttack is the only state that performs timed hit checks; the other two handlers only
		// decide the next action.
		RegistStateHandler((int)EnumDefine.MonCtrlAniT.RushAttack, RushAttack_Update);
	}
	
	protected override void UpdateCtrl(float delta)
	{
		base.UpdateCtrl(delta);
		
		// Clamped at zero so the <= 0 spawn checks stay true until DoSpawn refills it.
		m_CurMonSpawnCoolTime -= delta;
		if (m_CurMonSpawnCoolTime < 0f)
		{
			m_CurMonSpawnCoolTime = 0f;
		}
	}
	
	/// <summary>
	/// Tests each attackable hero and hero-team monster against a circle of radius range centred
	/// range units ahead. The covered area therefore runs from the monster's own position to 2 ×
	/// range in front; for example, range 2 at the origin facing +z is centred at (0,0,2).
	/// </summary>
	protected void CheckRushAttack(float range)
	{
		Vector3 chkOwnerPos = m_Warrior011.gameObject.transform.position + m_Warrior011.GetDirection() * range;
		foreach (GameObject hero in ObjectManager.m_Heros)
		{
			_BaseHero iScript = hero.GetComponent<_BaseHero>();
			if (iScript.IsPossibleAttacked() == false)
			{
				continue;
			}
			
			float dist = Vector3.Distance(chkOwnerPos, iScript.gameObject.transform.position);
			if (dist <= range)
			{
				// Both the monster's own OnRushAttackHit and this controller's are called for each
				// target, and the controller's sends the damage. A target still in range on the
				// next check is hit again.
				m_Warrior011.OnRushAttackHit(iScript);
				OnRushAttackHit(iScript);
			}
		}
		
		foreach (GameObject mon in ObjectManager.m_HeroTeamMons)
		{
			_BaseCharacter iScript = mon.GetComponent<_BaseCharacter>();
			if (iScript.IsPossibleAttacked() == false)
			{
				continue;
			}
			
			float dist = Vector3.Distance(chkOwnerPos, iScript.gameObject.transform.position);
			if (dist <= range)
			{
				m_Warrior011.OnRushAttackHit(iScript);
				OnRushAttackHit(iScript);
			}
		}
	}
	
	protected void DoSkill(GameObject hero)
	{
		int iLimitCount = 3;// 이 몬스터가 가진 스킬 횟수에 맞춰야 함  // nearattack, shootattack, rushattack
		int iExSkillCount = m_Warrior011.GetSpellExSkillCount();
		int iMaxCount = iLimitCount + iExSkillCount;
		// With 3 base attacks and 2 spell skills the roll is 0..4, so 3 in 5 take a base attack
		// and the rest try the spell.
		int iSelectSkill = Random.Range(0, iMaxCount);
		
		// Issued before the branch is decided, so it runs even when a base attack wins; a null
		// result also falls back to a base attack.
		BaseMonExSkill curExSkill = m_Warrior011.IssueSpellExSkill();
		if (iSelectSkill < iLimitCount || curExSkill == null)
		{
			// Rerolled over the three base attacks so each gets even odds.
			iSelectSkill = Random.Range(0, iLimitCount);
			if (iSelectSkill == 0)
			{
				RangeAttackSkill nearAttack = m_Warrior011.GetRangeAttackSkill();
				m_CurCoolTime = nearAttack.GetCoolTime();
				
				SendObjMsgHelper.SendMsg_NearAttack(m_Warrior011.GetName(), m_Warrior011.GetName(), 
					m_Warrior011.gameObject.transform.position, hero.transform.position,
					(int)iSelectSkill);
			}
			else if (iSelectSkill == 1)
			{
				ShootBulletSkill shotBullet = m_Warrior011.GetShootBulletSkill();
				m_CurCoolTime = shotBullet.GetCoolTime();
				
				SendObjMsgHelper.SendMsg_ShootAttack(m_Warrior011.GetName(), m_Warrior011.GetName(), 
					m_Warrior011.gameObject.transform.position, hero.transform.position,
					(int)iSelectSkill);
			}
			else if (iSelectSkill == 2)
			{
				m_CurCoolTime = m_RushAttackSkill.GetCoolTime();
				// Presetting the timer to the hit time makes RushAttack_Update reach its threshold
				// on its first tick and check hits immediately, unless the timer is reset in
				// between.
				m_StateTimer = m_RushAttackSkill.m_SkillHitTime;
				// Aimed at the hero's position at the moment the rush starts; later hero movement
				// does not change it.
				Vector3 dir = hero.transform.position - m_Warrior011.transform.position;
				dir.Normalize();
				SendObjMsgHelper.SendMsg_RushAttack(m_Warrior011.GetName(), m_Warrior011.GetName(), 
					m_Warrior011.transform.position, dir, hero.transform.position, m_RushAttackSkill.m_RushTime);
			}
		}
		else
		{
			// Spell skills use a fixed 3 second cooldown rather than a per-skill value.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = curExSkill;
			SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior011.GetName(), m_Warrior011.GetName(), BaseMonExSkill.GetHitEffId(curExSkill));
		}
	}
	
	protected void DoSpawn()
	{
		// Refilled at once so the handlers do not call DoSpawn again on the next tick.
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		SendObjMsgHelper.SendMsg_MonSpawnStart(m_Warrior011.GetName(), m_Warrior011.GetName(), m_Warrior011.GetDirection(), m_Warrior011.gameObject.transform.position);
	}
	
	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior011, skill.m_ForceScalar, 
			skill.m_DamageRate, skill.m_AttEffT,
			EnumDefine.DmgAttT.None, 0f, 0f, 0f,
			EnumDefine.AttackerType.MonSkill,
			EnumDefine.AttackerEffType.Min, 0f);
			TrigActiveOnHitExSkill(enemy);
	}
	
	public void OnShootAttack(ShootBulletSkill skill)
	{
		Vector3 createPos = m_Warrior011.gameObject.transform.position + m_Warrior011.GetDirection() * skill.m_PosOffset;
		SendObjMsgHelper.SendMsg_CreateBullets(m_Warrior011.GetName(), m_Warrior011.GetName(), 
			m_Warrior011.GetDirection(), createPos,
			skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset, 
			skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
			EnumDefine.AttackerType.MonSkill, 0f, EnumDefine.AttackedEffT.None, 
			EnumDefine.AttackerEffType.Min, 0f);
	}
	
	public void OnMonSpawn()
	{
		int winMonId = Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		int monId = m_MonSpawnSkill.m_MonIds[winMonId];
		// Max + 1 because the int Random.Range excludes its upper bound, so min 2 and max 4 yields
		// 2, 3 or 4.
		int monCount = Random.Range(m_MonSpawnSkill.m_MonCountMin, (m_MonSpawnSkill.m_MonCountMax + 1));
		int monGrowth = m_Warrior011.GetGrowth(EnumDefine.GrowthT.Min);
		int iMonCount = ObjectManager.m_Monsters.Count - 1;
		EnumDefine.MonGrade grade = EnumDefine.MonGrade.Min;
		if (winMonId < m_MonSpawnSkill.m_MonGrades.Length)
		{
			grade = m_MonSpawnSkill.m_MonGrades[winMonId];
		}
		// Only the excess over iMonCount is created. Rolling 4 with 3 entries in m_Monsters gives
		// iMonCount 2 and spawns 2; rolling 2 or fewer spawns nothing.
		if (monCount > iMonCount)
		{
			monCount -= iMonCount;
			float spawnRadius = 5f;
			SendObjMsgHelper.SendMsg_CreateMonsters(m_Warrior011.GetName(), m_Warrior011.GetName(), 
				m_Warrior011.GetBasePos(), m_Warrior011.GetDirection(), spawnRadius,
				monId, (int)grade, (int)monGrowth, monCount);
		}
	}
	
	/// <summary>
	/// Damage comes from the cached m_RushAttackSkill, not from a passed-in skill. Any on-hit extra
	/// skill is then triggered for the same target.
	/// </summary>
	public void OnRushAttackHit(_BaseCharacter enemy)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior011, m_RushAttackSkill.m_ForceScalar, 
			m_RushAttackSkill.m_DamageRate, m_RushAttackSkill.m_AttEffT,
			EnumDefine.DmgAttT.None, 0f, 0f, 0f,
			EnumDefine.AttackerType.MonSkill,
			EnumDefine.AttackerEffType.Min, 0f);
		TrigActiveOnHitExSkill(enemy);
	}
	
	public void Idle_Update(float delta)
	{
		// Spawning is checked before the attack cooldown, so it can happen while m_CurCoolTime is
		// still running, and it leaves that cooldown unchanged.
		if (m_CurMonSpawnCoolTime <= 0f && m_Warrior011.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}
		
		m_CurCoolTime -= delta;
		if (m_CurCoolTime > 0f)
		{
			return;
		}
		
			GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior011.m_AttackSight, m_Warrior011.gameObject);
			if (hero != null && m_Warrior011.IsPossibleSkill())
			{
				DoSkill(hero);
				return;
			}
			
			hero = PlayHelper.GetNearEnemyHero(m_Warrior011.m_ChaseSight, m_Warrior011.gameObject);
			if (hero != null && m_Warrior011.IsPossibleMoveTo())
			{
				m_StateTimer = 0f;
				
				// The dot product is the cosine between facing and hero direction when both are
				// unit length. Below 0.98, which is about 11.5 degrees off, the monster turns
				// instead of moving.
				Vector3 vecToHero = hero.transform.localPosition - m_Warrior011.transform.localPosition;
				vecToHero.Normalize();
				float dp = Vector3.Dot(m_Warrior011.GetDirection(), vecToHero);
				if (dp < 0.98f)
				{
					// Crossing the facing with up gives the monster's left in Unity's axes (facing
					// +z gives -x), so a positive dot means the hero is on the left.
					Vector3 leftVec = Vector3.Cross(m_Warrior011.GetDirection(), Vector3.up);
					dp = Vector3.Dot(vecToHero, leftVec);
					bool isLeft = false;
					if (dp > 0f)
					{
						isLeft = true;
					}
					SendObjMsgHelper.SendMsg_Turn(m_Warrior011.GetName(), m_Warrior011.GetName(), 
						m_Warrior011.GetDirection(), m_Warrior011.transform.position, hero.transform.position, isLeft, 0.5f);
				}else
				{
					// Chases head-on; this class never picks a side offset.
					m_ChaseAngle =  0f;
					Vector3 moveTo = PlayHelper.GetEnemyNearPosition(m_Warrior011.gameObject, hero, m_Warrior011.m_AttackSight, m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Warrior011.GetName(), m_Warrior011.GetName(), m_Warrior011.gameObject.transform.position, moveTo);
				}
			}
	}
	
	public void MoveTo_Update(float delta)
	{
		// MoveTo_Update never reads m_CurCoolTime, so while moving, a skill can start as soon as a
		// hero is in attack sight and IsPossibleSkill allows it.
		if (m_CurMonSpawnCoolTime <= 0f && m_Warrior011.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}

			GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior011.m_AttackSight, m_Warrior011.gameObject);
			if (hero != null && m_Warrior011.IsPossibleSkill())
			{
				DoSkill(hero);
				return;
			}
			
			m_StateTimer += delta;
			// Every 0.5 seconds the chase is refreshed. The monster turns again if the hero has
			// left the facing cone, moves if it is still aligned, or returns to Idle if no hero is
			// in chase sight or it cannot move.
			if (m_StateTimer >= 0.5f)
			{
				m_StateTimer = 0f;
				
				hero = PlayHelper.GetNearEnemyHero(m_Warrior011.m_ChaseSight, m_Warrior011.gameObject);
				if (hero != null && m_Warrior011.IsPossibleMoveTo())
				{
					Vector3 vecToHero = hero.transform.localPosition - m_Warrior011.transform.localPosition;
					vecToHero.Normalize();
					float dp = Vector3.Dot(m_Warrior011.GetDirection(), vecToHero);
					if (dp < 0.98f)
					{
						Vector3 leftVec = Vector3.Cross(m_Warrior011.GetDirection(), Vector3.up);
						dp = Vector3.Dot(vecToHero, leftVec);
						bool isLeft = false;
						if (dp > 0f)
						{
							isLeft = true;
						}
						SendObjMsgHelper.SendMsg_Turn(m_Warrior011.GetName(), m_Warrior011.GetName(), 
							m_Warrior011.GetDirection(), m_Warrior011.transform.position, hero.transform.position, isLeft, 0.5f);
					}else
					{
						m_ChaseAngle = 0f;
						Vector3 moveTo = PlayHelper.GetEnemyNearPosition(m_Warrior011.gameObject, hero, m_Warrior011.m_AttackSight, m_ChaseAngle);
						SendObjMsgHelper.SendMsg_MoveTo(m_Warrior011.GetName(), m_Warrior011.GetName(), m_Warrior011.gameObject.transform.position, moveTo);
					}
				}
				else
				{
					SendObjMsgHelper.SendMsg_Idle(m_Warrior011.GetName(), m_Warrior011.GetName(), m_Warrior011.GetDirection(), m_Warrior011.gameObject.transform.position);
				}
			}
	}
	
	public void RushAttack_Update(float delta)
	{
		// Counts up from the value DoSkill preset. Each time it reaches m_SkillHitTime it resets
		// to 0 and runs one hit check, so hits repeat at that interval until the state changes.
		m_StateTimer += delta;
		if (m_StateTimer >= m_RushAttackSkill.m_SkillHitTime)
		{
			m_StateTimer = 0f;
			CheckRushAttack(m_RushAttackSkill.m_HitRange);
		}
	}
}

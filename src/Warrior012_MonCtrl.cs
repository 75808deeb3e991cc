/*
 * Runs a monster AI through Idle and MoveTo state handlers: it spawns minions on a cooldown, uses
 * a near attack, a twin attack or a spell on heroes within attack sight, and otherwise chases
 * heroes within chase sight. m_CurMonSpawnCoolTime falls on every UpdateCtrl call, while
 * m_CurCoolTime falls only in Idle_Update and is refilled by DoSkill. Idle_Update first turns the
 * monster to face the hero before sending a MoveTo. MoveTo_Update then only retargets every 0.5
 * seconds without any turn check.
 */
using UnityEngine;

public class Warrior012_MonCtrl : _MonCtrl
{
	protected Warrior012_Monster m_Warrior012;
	protected float m_ChaseAngle;
	protected float m_CurCoolTime = 0f;
	protected MonSpawnSkill m_MonSpawnSkill;
	protected float m_CurMonSpawnCoolTime = 0f;
	
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);
		
		// The owner must be a Warrior012_Monster, because the explicit cast throws
		// InvalidCastException otherwise.
		m_Warrior012 = (Warrior012_Monster)m_OwnerScript;
		m_ChaseAngle = 0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		m_MonSpawnSkill = m_Warrior012.GetMonSpawnSkill();
		// Starting at the full cooldown makes the first spawn wait a whole cooldown.
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

		RegistStateHandler((int)EnumDefine.MonCtrlAniT.Idle, Idle_Update);
		RegistStateHandler((int)EnumDefine.MonCtrlAniT.MoveTo, MoveTo_Update);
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
	
	protected void DoSkill(GameObject hero)
	{
		int iLimitCount = 2;// 이 몬스터가 가진 스킬 횟수에 맞춰야 함  // nearattack, twinattack
		int iExSkillCount = m_Warrior012.GetSpellExSkillCount();
		int iMaxCount = iLimitCount + iExSkillCount;
		// With 2 base attacks and 1 spell skill the roll is 0..2, so 2 in 3 take a base attack.
		int iSelectSkill = Random.Range(0, iMaxCount);
		
		BaseMonExSkill curExSkill = m_Warrior012.IssueSpellExSkill();
		if (iSelectSkill < iLimitCount || curExSkill == null)
		{
			// Both base attacks are sent through SendMsg_NearAttack. The index 0 or 1 sent with
			// the message is what tells the near attack from the twin attack, and the cooldown
			// comes from the matching skill.
			iSelectSkill = Random.Range(0, iLimitCount);
			if (iSelectSkill == 0)
			{
				RangeAttackSkill nearAttack = m_Warrior012.GetRangeAttackSkill();
				m_CurCoolTime = nearAttack.GetCoolTime();
				
				SendObjMsgHelper.SendMsg_NearAttack(m_Warrior012.GetName(), m_Warrior012.GetName(), 
					m_Warrior012.gameObject.transform.position, hero.transform.position,
					(int)iSelectSkill);
			}
			else
			{
				RangeAttackSkill twinAttack = m_Warrior012.GetRangeTwinAttackSkill();
				m_CurCoolTime = twinAttack.GetCoolTime();
				
				SendObjMsgHelper.SendMsg_NearAttack(m_Warrior012.GetName(), m_Warrior012.GetName(), 
					m_Warrior012.gameObject.transform.position, hero.transform.position,
					(int)iSelectSkill);
			}
		}
		else
		{
			// Spell skills use a fixed 3 second cooldown rather than a per-skill value.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = curExSkill;
			SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior012.GetName(), m_Warrior012.GetName(), BaseMonExSkill.GetHitEffId(curExSkill));
		}
	}
	
	protected void DoSpawn()
	{
		// Refilled at once so the handlers do not call DoSpawn again on the next tick.
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		SendObjMsgHelper.SendMsg_MonSpawnStart(m_Warrior012.GetName(), m_Warrior012.GetName(), m_Warrior012.GetDirection(), m_Warrior012.gameObject.transform.position);
	}
	
	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		// Sends damage from the given skill's force, damage rate and effect, then triggers any
		// on-hit extra skill for the same target.
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior012, skill.m_ForceScalar, 
			skill.m_DamageRate, skill.m_AttEffT,
			EnumDefine.DmgAttT.None, 0f, 0f, 0f,
			EnumDefine.AttackerType.MonSkill,
			EnumDefine.AttackerEffType.Min, 0f);
			
			TrigActiveOnHitExSkill(enemy);
	}
	
	public void OnMonSpawn()
	{
		int winMonId = Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		int monId = m_MonSpawnSkill.m_MonIds[winMonId];
		// Max + 1 because the int Random.Range excludes its upper bound, so min 2 and max 4 yields
		// 2, 3 or 4.
		int monCount = Random.Range(m_MonSpawnSkill.m_MonCountMin, (m_MonSpawnSkill.m_MonCountMax + 1));
		int monGrowth = m_Warrior012.GetGrowth(EnumDefine.GrowthT.Min);
		int iMonCount = ObjectManager.m_Monsters.Count - 1;
		EnumDefine.MonGrade grade = EnumDefine.MonGrade.Min;
		if (winMonId < m_MonSpawnSkill.m_MonGrades.Length)
		{
			grade = m_MonSpawnSkill.m_MonGrades[winMonId];
		}
		// Only the excess over iMonCount is created. Rolling 4 with 3 entries in m_Monsters spawns
		// 2, and a roll at or below iMonCount spawns nothing.
		if (monCount > iMonCount)
		{
			monCount -= iMonCount;
			float spawnRadius = 5f;
			SendObjMsgHelper.SendMsg_CreateMonsters(m_Warrior012.GetName(), m_Warrior012.GetName(), 
				m_Warrior012.GetBasePos(), m_Warrior012.GetDirection(), spawnRadius,
				monId, (int)grade, (int)monGrowth, monCount);
		}
	}
	
	public void Idle_Update(float delta)
	{
		// Spawning is checked before the attack cooldown, so it can happen while m_CurCoolTime is
		// still running.
		if (m_CurMonSpawnCoolTime <= 0f && m_Warrior012.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}
		
		m_CurCoolTime -= delta;
		if (m_CurCoolTime > 0f)
		{
			return;
		}
		
			GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior012.m_AttackSight, m_Warrior012.gameObject);
			if (hero != null && m_Warrior012.IsPossibleSkill())
			{
				DoSkill(hero);
				return;
			}
			
			hero = PlayHelper.GetNearEnemyHero(m_Warrior012.m_ChaseSight, m_Warrior012.gameObject);
			if (hero != null && m_Warrior012.IsPossibleMoveTo())
			{
				m_StateTimer = 0f;
				
				Vector3 vecToHero = hero.transform.localPosition - m_Warrior012.transform.localPosition;
				vecToHero.Normalize();
				// Below 0.98, which is about 11.5 degrees between unit facing and hero direction,
				// the monster turns first instead of moving.
				float dp = Vector3.Dot(m_Warrior012.GetDirection(), vecToHero);
				if (dp < 0.98f)
				{
					// Facing crossed with up points to the monster's left (facing +z gives -x), so
					// a positive dot means the hero is on the left.
					Vector3 leftVec = Vector3.Cross(m_Warrior012.GetDirection(), Vector3.up);
					dp = Vector3.Dot(vecToHero, leftVec);
					bool isLeft = false;
					if (dp > 0f)
					{
						isLeft = true;
					}
					SendObjMsgHelper.SendMsg_Turn(m_Warrior012.GetName(), m_Warrior012.GetName(), 
						m_Warrior012.GetDirection(), m_Warrior012.transform.position, hero.transform.position, isLeft, 0.5f);
				}else
				{
					// Set to 0 here and in Init only, so every chase is head-on.
					m_ChaseAngle =  0f;
					Vector3 moveTo = PlayHelper.GetEnemyNearPosition(m_Warrior012.gameObject, hero, m_Warrior012.m_AttackSight, m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Warrior012.GetName(), m_Warrior012.GetName(), m_Warrior012.gameObject.transform.position, moveTo);
				}
			}
	}
	
	public void MoveTo_Update(float delta)
	{
		// MoveTo_Update never reads m_CurCoolTime, so a skill can start while moving whenever a
		// hero is in attack sight.
		if (m_CurMonSpawnCoolTime <= 0f && m_Warrior012.IsPossibleSkill())
		{
			DoSpawn();
			return;
		}
		
			GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior012.m_AttackSight, m_Warrior012.gameObject);
			if (hero != null && m_Warrior012.IsPossibleSkill())
			{
				DoSkill(hero);
				return;
			}
			
			m_StateTimer += delta;
			// Every 0.5 seconds the destination is recomputed with the same zero offset. No facing
			// check is made here, and the monster returns to Idle when no hero is in chase sight
			// or it cannot move.
			if (m_StateTimer >= 0.5f)
			{
				m_StateTimer = 0f;
				
				hero = PlayHelper.GetNearEnemyHero(m_Warrior012.m_ChaseSight, m_Warrior012.gameObject);
				if (hero != null && m_Warrior012.IsPossibleMoveTo())
				{
					Vector3 moveTo = PlayHelper.GetEnemyNearPosition(m_Warrior012.gameObject, hero, m_Warrior012.m_AttackSight, m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Warrior012.GetName(), m_Warrior012.GetName(), m_Warrior012.gameObject.transform.position, moveTo);
				}
				else
				{
					SendObjMsgHelper.SendMsg_Idle(m_Warrior012.GetName(), m_Warrior012.GetName(), m_Warrior012.GetDirection(), m_Warrior012.gameObject.transform.position);
				}
			}
	}
}

/*
 * Drives a monster's AI through registered Idle and MoveTo state handlers: it spawns minions on a
 * cooldown, attacks or casts a spell when a hero is within attack sight, and otherwise chases a
 * hero within chase sight. Two countdowns are shared. m_CurMonSpawnCoolTime falls on every
 * UpdateCtrl call whatever the state, while m_CurCoolTime falls only in Idle_Update and is
 * refilled by whichever skill DoSkill picks. Actions are requested through SendObjMsgHelper
 * messages, and the public On... methods carry out the hit, bullet and spawn work for them.
 */
using UnityEngine;

public class Warrior010_MonCtrl : _MonCtrl
{
	protected Warrior010_Monster m_Warrior010;
	/// <summary>
	/// Side offset in degrees, picked when a chase starts in Idle_Update and reused by every
	/// MoveTo_Update refresh, so the whole chase keeps the same offset.
	/// </summary>
	protected float m_ChaseAngle;
	protected float m_CurCoolTime = 0f;
	protected MonSpawnSkill m_MonSpawnSkill;
	protected float m_CurMonSpawnCoolTime = 0f;
	
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);
		
		// The owner must be a Warrior010_Monster, because the explicit cast throws
		// InvalidCastException otherwise.
		m_Warrior010 = (Warrior010_Monster)m_OwnerScript;
		m_ChaseAngle = 0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		m_MonSpawnSkill = m_Warrior010.GetMonSpawnSkill();
		// Starting at the full cooldown makes the first spawn wait a whole cooldown instead of
		// firing at once.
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
		int iLimitCount = 2;// nearattack, shootattack
		int iExSkillCount = m_Warrior010.GetSpellExSkillCount();
		int iMaxCount = iLimitCount + iExSkillCount;
		// The int Random.Range excludes its max. With 2 base attacks and 3 spell skills the roll
		// is 0..4: 0 or 1 (2 in 5) takes a base attack, and 2..4 tries the spell skill.
		int iSelectSkill = Random.Range(0, iMaxCount);
		
		// Issued before the branch is decided, so it runs even when a base attack wins; a null
		// result also falls back to a base attack.
		BaseMonExSkill curExSkill = m_Warrior010.IssueSpellExSkill();
		if (iSelectSkill < iLimitCount || curExSkill == null)
		{
			// Rerolled so both base attacks get even odds, because the first roll only chose base
			// attack versus spell. The index is also sent with the message as the attack slot.
			iSelectSkill = Random.Range(0, iLimitCount);
			if (iSelectSkill == 0)
			{
				RangeAttackSkill nearAttack = m_Warrior010.GetRangeAttackSkill();
				m_CurCoolTime = nearAttack.GetCoolTime();
				
				SendObjMsgHelper.SendMsg_NearAttack(m_Warrior010.GetName(), m_Warrior010.GetName(), 
					m_Warrior010.gameObject.transform.position, hero.transform.position,
					(int)iSelectSkill);
			}
			else
			{
				ShootBulletSkill shotBullet = m_Warrior010.GetShootBulletSkill();
				m_CurCoolTime = shotBullet.GetCoolTime();
				
				SendObjMsgHelper.SendMsg_ShootAttack(m_Warrior010.GetName(), m_Warrior010.GetName(), 
					m_Warrior010.gameObject.transform.position, hero.transform.position,
					(int)iSelectSkill);
			}
		}
		else
		{
			// Spell skills use a fixed 3 second cooldown rather than a per-skill value.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = curExSkill;
			SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior010.GetName(), m_Warrior010.GetName(), BaseMonExSkill.GetHitEffId(curExSkill));
		}
	}
	
	protected void DoSpawn()
	{
		// Refilled at once so Idle_Update and MoveTo_Update do not call DoSpawn again on the next
		// tick.
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		SendObjMsgHelper.SendMsg_MonSpawnStart(m_Warrior010.GetName(), m_Warrior010.GetName(), m_Warrior010.GetDirection(), m_Warrior010.gameObject.transform.position);
	}
	
	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior010, skill.m_ForceScalar, 
			skill.m_DamageRate, skill.m_AttEffT,
			EnumDefine.DmgAttT.None, 0f, 0f, 0f,
			EnumDefine.AttackerType.MonSkill,
			EnumDefine.AttackerEffType.Min, 0f);
			
			TrigActiveOnHitExSkill(enemy);
	}
	
	public void OnShootAttack(ShootBulletSkill skill)
	{
		// Bullets start m_PosOffset ahead along the facing. For example, at (0,0,0) facing +x with
		// offset 1.5 they are created at (1.5,0,0).
		Vector3 createPos = m_Warrior010.gameObject.transform.position + m_Warrior010.GetDirection() * skill.m_PosOffset;
		SendObjMsgHelper.SendMsg_CreateBullets(m_Warrior010.GetName(), m_Warrior010.GetName(), 
			m_Warrior010.GetDirection(), createPos,
			skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset, 
			skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
			EnumDefine.AttackerType.MonSkill,
			0f,  EnumDefine.AttackedEffT.None,
			EnumDefine.AttackerEffType.Min, 0f);
	}
	
	public void OnMonSpawn()
	{
		int winMonId = Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		int monId = m_MonSpawnSkill.m_MonIds[winMonId];
		// Max + 1 because the int Random.Range excludes its upper bound, so min 2 and max 4 yields
		// 2, 3 or 4.
		int monCount = Random.Range(m_MonSpawnSkill.m_MonCountMin, (m_MonSpawnSkill.m_MonCountMax + 1));
		int monGrowth = m_Warrior010.GetGrowth(EnumDefine.GrowthT.Min);
		int iMonCount = ObjectManager.m_Monsters.Count - 1;
		EnumDefine.MonGrade grade = EnumDefine.MonGrade.Min;
		// Grades are matched to ids by index, so an id without a grade entry spawns at
		// MonGrade.Min.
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
			SendObjMsgHelper.SendMsg_CreateMonsters(m_Warrior010.GetName(), m_Warrior010.GetName(), 
				m_Warrior010.GetBasePos(), m_Warrior010.GetDirection(), spawnRadius,
				monId, (int)grade, (int)monGrowth, monCount);
		}
	}
	
	public void Idle_Update(float delta)
	{
		// Here the attack cooldown is counted down before the spawn check, so a spawn also waits
		// for m_CurCoolTime to expire.
		m_CurCoolTime -= delta;
		if (m_CurCoolTime > 0f)
		{
			return;
		}
		
			if (m_CurMonSpawnCoolTime <= 0f && m_Warrior010.IsPossibleSkill())
			{
				DoSpawn();
				return;
			}
			
			// Priority runs spawn, then attack, then chase, and each branch returns, so at most
			// one action is sent per tick.
			GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior010.m_AttackSight, m_Warrior010.gameObject);
			if (hero != null && m_Warrior010.IsPossibleSkill())
			{
				DoSkill(hero);
				return;
			}
			
			hero = PlayHelper.GetNearEnemyHero(m_Warrior010.m_ChaseSight, m_Warrior010.gameObject);
			if (hero != null && m_Warrior010.IsPossibleMoveTo())
			{
				m_StateTimer = 0f;
				// Straight ahead, -90 or 90 degrees with equal odds.
				float[] angleOffsets = {0f,-90f, 90f};
				
				int iIndex = Random.Range(0, angleOffsets.Length);
				m_ChaseAngle =  angleOffsets[iIndex];
				Vector3 moveTo = PlayHelper.GetEnemyNearPosition(m_Warrior010.gameObject, hero, m_Warrior010.m_AttackSight, m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Warrior010.GetName(), m_Warrior010.GetName(), m_Warrior010.gameObject.transform.position, moveTo);
			}
	}
	
	public void MoveTo_Update(float delta)
	{
			// MoveTo_Update never reads m_CurCoolTime, so while moving, a skill can start as soon
			// as a hero enters attack sight and IsPossibleSkill allows it.
			if (m_CurMonSpawnCoolTime <= 0f && m_Warrior010.IsPossibleSkill())
			{
				DoSpawn();
				return;
			}
			
			GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior010.m_AttackSight, m_Warrior010.gameObject);
			if (hero != null && m_Warrior010.IsPossibleSkill())
			{
				DoSkill(hero);
				return;
			}
			
			m_StateTimer += delta;
			// The destination is recomputed only every 0.5 seconds. Losing the hero from chase
			// sight, or being unable to move, sends the monster back to Idle.
			if (m_StateTimer >= 0.5f)
			{
				m_StateTimer = 0f;
				
				hero = PlayHelper.GetNearEnemyHero(m_Warrior010.m_ChaseSight, m_Warrior010.gameObject);
				if (hero != null && m_Warrior010.IsPossibleMoveTo())
				{
					Vector3 moveTo = PlayHelper.GetEnemyNearPosition(m_Warrior010.gameObject, hero, m_Warrior010.m_AttackSight, m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Warrior010.GetName(), m_Warrior010.GetName(), m_Warrior010.gameObject.transform.position, moveTo);
				}
				else
				{
					SendObjMsgHelper.SendMsg_Idle(m_Warrior010.GetName(), m_Warrior010.GetName(), m_Warrior010.GetDirection(), m_Warrior010.gameObject.transform.position);
				}
			}
	}
}

/*
 * Runs a melee monster with two normal attacks through Idle and MoveTo state handlers on top of
 * _MonCtrl. Idle_Update waits out the attack cool time, then attacks a hero in attack sight or
 * starts a chase at a random side angle. MoveTo_Update attacks when it can and otherwise re-aims
 * the chase every 0.5 seconds. DoSkill picks between the two attacks or a spell and sets the cool
 * time from what it used, and OnNearAttackHit turns a hit into an Attacked message.
 */
using LitJson;

using UnityEngine;
using System;

public class Warrior002_MonCtrl : _MonCtrl
{
	// Variables
	//========================================
	// Protected
	//------------------------------
	protected Warrior002_Monster	m_Warrior002;
	
	/// <summary>
	/// Chosen in Idle_Update when a chase starts and reused by every MoveTo re-aim.
	/// </summary>
	protected float				m_ChaseAngle;
	protected float				m_CurCoolTime;
	
	// Funcs
	//========================================
	// Public
	//------------------------------
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);
		
		m_Warrior002 = (Warrior002_Monster)m_OwnerScript;
		
		m_ChaseAngle = 0.0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		
		RegistStateHandler((int)EnumDefine.MonState.Idle, Idle_Update);
		RegistStateHandler((int)EnumDefine.MonState.MoveTo, MoveTo_Update);
    }

	protected void DoSkill(GameObject hero)
	{
		int num = 2;
		int specialNum = m_Warrior002.GetSpellExSkillCount();
		// Values 0 and 1 mean a normal attack; with specialNum 1 that is 2 chances in 3.
		int pattern = UnityEngine.Random.Range(0, num + specialNum);
		// 필살기 패턴에 들어갔으면 필살기 발동 
		BaseMonExSkill skill = m_Warrior002.IssueSpellExSkill();

		if (pattern < num || skill == null)
		{
			// Rolled again so both attacks are equally likely; the same index selects the skill
			// data and is sent with the attack.
			pattern = UnityEngine.Random.Range(0, num);

			MonsterSkill skillData = m_Warrior002.GetMonsterSkill(pattern);
			m_CurCoolTime = skillData.GetCoolTime();
			
			SendObjMsgHelper.SendMsg_NearAttack(m_Warrior002.GetName(), m_Warrior002.GetName(), m_Warrior002.transform.position,
												hero.transform.position, pattern);
		}
		else
		{
			// Spells use a fixed 3 second cool time instead of a skill value.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = skill;				
			SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior002.GetName(), m_Warrior002.GetName(), 
												BaseMonExSkill.GetHitEffId(skill));
		}
	}

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior002, 
			skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT,
			EnumDefine.DmgAttT.None, 0f, 0f, 0f,
			EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0f);
		TrigActiveOnHitExSkill(enemy);
	}
	
	public void Idle_Update(float delta) 
	{
		// Only Idle counts this down, so the wait runs only while the monster is idle.
		m_CurCoolTime -= delta;
		if (m_CurCoolTime > 0.0f) { return; }
		
		GameObject hero = null;
		
		// 공격
		hero = PlayHelper.GetNearEnemyHero(m_Warrior002.m_AttackSight, m_Warrior002.gameObject);
		if (hero && m_Warrior002.IsPossibleSkill())
		{
			DoSkill(hero);
		}
		// 추적
		else
		{
			hero = PlayHelper.GetNearEnemyHero(m_Warrior002.m_ChaseSight, m_Warrior002.gameObject);
			if (hero && m_Warrior002.IsPossibleMoveTo())
			{
				m_StateTimer = 0f;
				
				// The chase goes at angle 0, -90 or 90, chosen with equal chance.
				float[] angles = new float[] {0f, -90f, 90f};
				int idx = UnityEngine.Random.Range(0, angles.Length);
				m_ChaseAngle = angles[idx];
				Vector3 chasePosition = PlayHelper.GetEnemyNearPosition(m_Warrior002.gameObject, hero, m_Warrior002.m_AttackSight,
																		m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Warrior002.GetName(), m_Warrior002.GetName(), m_Warrior002.transform.position, chasePosition);
			}
		}
	}
	
	public void MoveTo_Update(float delta) 
	{
		GameObject hero = null;

		// 공격
		hero = PlayHelper.GetNearEnemyHero(m_Warrior002.m_AttackSight, m_Warrior002.gameObject);
		if (hero && m_Warrior002.IsPossibleSkill())
		{
			DoSkill(hero);
		}
		// 추적
		else
		{
			m_StateTimer += delta;
			// The chase target is refreshed at most every 0.5 seconds.
			if (m_StateTimer >= 0.5f)
			{
				m_StateTimer = 0f;
				hero = PlayHelper.GetNearEnemyHero(m_Warrior002.m_ChaseSight, m_Warrior002.gameObject);
				if (hero && m_Warrior002.IsPossibleMoveTo())
				{
					Vector3 chasePosition = PlayHelper.GetEnemyNearPosition(m_Warrior002.gameObject, hero, m_Warrior002.m_AttackSight,
																			m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Warrior002.GetName(), m_Warrior002.GetName(), m_Warrior002.transform.position, chasePosition);
				}
				else	
				{
					// With no hero in chase sight, or when the owner can't move, the monster drops
					// back to Idle.
					SendObjMsgHelper.SendMsg_Idle(m_Warrior002.GetName(), m_Warrior002.GetName(), m_Warrior002.GetDirection(), m_Warrior002.transform.position);					
				}
			}
		}
	}
}

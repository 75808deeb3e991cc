/*
 * Runs a single-attack melee monster's AI on top of _MonCtrl through Idle and MoveTo state
 * handlers. Idle_Update waits out the attack cool time, then attacks a hero in attack sight or
 * starts a chase with a random side angle. MoveTo_Update attacks when it can and otherwise re-aims
 * the chase at most every 0.5 seconds, using the angle chosen in Idle. DoSkill sets the cool time
 * from the skill used, and OnNearAttackHit turns a hit into an Attacked message.
 */
using LitJson;

using UnityEngine;
using System;

public class Warrior001_MonCtrl : _MonCtrl
{
	// Variables
	//========================================
	// Protected
	//------------------------------
	protected Warrior001_Monster	m_Warrior001;

	/// <summary>
	/// Picked in Idle_Update and kept for every MoveTo re-aim until the next chase starts.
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
		
		m_Warrior001 = (Warrior001_Monster)m_OwnerScript;
		
		m_ChaseAngle = 0.0f;
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
		
		RegistStateHandler((int)EnumDefine.MonState.Idle, Idle_Update);
		RegistStateHandler((int)EnumDefine.MonState.MoveTo, MoveTo_Update);
    }

	protected void DoSkill(GameObject hero)
	{
		int num = 1;
		int specialNum = m_Warrior001.GetSpellExSkillCount();
		// With one normal attack, pattern 0 is the normal attack; with specialNum 2 it comes up 1
		// time in 3.
		int pattern = UnityEngine.Random.Range(0, num + specialNum);
		// 필살기 패턴에 들어갔으면 필살기 발동 
		BaseMonExSkill skill = m_Warrior001.IssueSpellExSkill();

		if (pattern < num || skill == null)
		{
			// The only normal attack is sent as skill index 0.
			pattern = 0;
			MonsterSkill normalAttack = m_Warrior001.GetMonsterSkill();
			m_CurCoolTime = normalAttack.GetCoolTime();
			
			SendObjMsgHelper.SendMsg_NearAttack(m_Warrior001.GetName(), m_Warrior001.GetName(), m_Warrior001.transform.position,
												hero.transform.position, pattern);
		}
		else
		{
			// Spells use a fixed 3 second cool time.
			m_CurCoolTime = 3f;
			m_CurSpellSkill = skill;				
			SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior001.GetName(), m_Warrior001.GetName(), 
												BaseMonExSkill.GetHitEffId(skill));
		}
	}

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior001, 
			skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT,
			EnumDefine.DmgAttT.None, 0f, 0f, 0f,
			EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0f);
		TrigActiveOnHitExSkill(enemy);
	}
	
	public void Idle_Update(float delta) 
	{
		// Counted down only in Idle; MoveTo_Update doesn't check this value before attacking.
		m_CurCoolTime -= delta;
		if (m_CurCoolTime > 0.0f) { return; }
		
		GameObject hero = null;
		
		// 공격
		hero = PlayHelper.GetNearEnemyHero(m_Warrior001.m_AttackSight, m_Warrior001.gameObject);
		if (hero && m_Warrior001.IsPossibleSkill())
		{
			DoSkill(hero);
		}
		// 추적
		else
		{
			hero = PlayHelper.GetNearEnemyHero(m_Warrior001.m_ChaseSight, m_Warrior001.gameObject);
			if (hero && m_Warrior001.IsPossibleMoveTo())
			{
				m_StateTimer = 0f;
				
				// The chase angle is 0, -90 or 90, each equally likely.
				float[] angles = new float[] {0f, -90f, 90f};
				int idx = UnityEngine.Random.Range(0, angles.Length);
				m_ChaseAngle = angles[idx];
				Vector3 chasePosition = PlayHelper.GetEnemyNearPosition(m_Warrior001.gameObject, hero, m_Warrior001.m_AttackSight,
																		m_ChaseAngle);
				SendObjMsgHelper.SendMsg_MoveTo(m_Warrior001.GetName(), m_Warrior001.GetName(), m_Warrior001.transform.position, chasePosition);
			}
		}
	}
	
	public void MoveTo_Update(float delta) 
	{
		GameObject hero = null;
		
		// 공격
		hero = PlayHelper.GetNearEnemyHero(m_Warrior001.m_AttackSight, m_Warrior001.gameObject);
		if (hero && m_Warrior001.IsPossibleSkill())
		{
			DoSkill(hero);
		}
		// 추적
		else
		{
			m_StateTimer += delta;
			// Limits chase re-aiming to once every 0.5 seconds.
			if (m_StateTimer >= 0.5f)
			{
				m_StateTimer = 0f;
				hero = PlayHelper.GetNearEnemyHero(m_Warrior001.m_ChaseSight, m_Warrior001.gameObject);
				if (hero && m_Warrior001.IsPossibleMoveTo())
				{
					Vector3 chasePosition = PlayHelper.GetEnemyNearPosition(m_Warrior001.gameObject, hero, m_Warrior001.m_AttackSight,
																			m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Warrior001.GetName(), m_Warrior001.GetName(), m_Warrior001.transform.position, chasePosition);
				}
				else	
				{
					// With no hero in chase sight, or when the owner can't move, the monster
					// returns to Idle.
					SendObjMsgHelper.SendMsg_Idle(m_Warrior001.GetName(), m_Warrior001.GetName(), m_Warrior001.GetDirection(), m_Warrior001.transform.position);					
				}
			}
		}
	}
}

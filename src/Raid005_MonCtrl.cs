/*
 * Runs the AI for a raid boss by turning timers and state ticks into messages. Init caches the
 * owner and its skills, seeds the attack, spawn and jump-out timers, and registers handlers for
 * the Idle, OutIdle and Groggy states. Each UpdateCtrl tick runs the base update and then counts
 * down the jump-out and spawn timers, except while the boss is in one of six StBoss005 states.
 * Idle_Update picks a spawn, a jump-out or an attack, in that order. The Do* methods only send
 * messages through SendObjMsgHelper, while the public On* methods carry out hits, bullets, spawns
 * and special attacks. m_ChildObjName holds the name of the monster passed to OnAdventChildMon;
 * its death triggers a jump-in, and the special attacks send it a Die message.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The owner must be a Raid005_Monster: Init casts m_OwnerScript to it, and that cast throws if the
/// owner is any other type.
/// </summary>
public class Raid005_MonCtrl : _MonCtrl
{
	// 스킬 쿨타임.
    protected const float m_JumpOutCooltimeMax = 15.0f;
	protected const float m_GroggyTimeMax = 5.0f;
	
	protected Raid005_Monster	m_Raid005;
	
	protected float m_ChaseAngle;
	
	/// <summary>
	/// The attack cooldown drops only inside Idle_Update, and only on ticks that don't spawn or
	/// jump out. DoSkill sets it to the chosen skill's cool time, or to 3 seconds for a spell.
	/// </summary>
	protected float m_CurCoolTime;

	protected DropBulletSkill m_DropBulletSkill;
	protected MonSpawnSkill m_MonSpawnSkill;

    /// <summary>
    /// Both timers below count down in UpdateCtrl and stop at zero. Once a timer reaches zero,
    /// Idle_Update may fire its action.
    /// </summary>
    protected float m_CurMonSpawnCoolTime;
    protected float m_JumpOutTimer;

	// 대장몹으로 하여금 소환된 몹인지 확인하기 위함
	protected string m_ChildObjName;	
	
	//==============================================================================================
	// INITIALIZE
	//==============================================================================================		
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);
		m_Raid005 = (Raid005_Monster)m_OwnerScript;
		m_ChaseAngle = 0.0f;
		
		// The first attack waits for the initial cool time from PlayHelper, not for a skill's cool
		// time.
		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

		// 기초 스킬 초기화
		m_DropBulletSkill = m_Raid005.GetDropBulletSkill();
		m_MonSpawnSkill = m_Raid005.GetMonSpawnSkill();

        // Both timers start full, so the first spawn and the first jump-out each come only after
        // their whole cooldown has passed.
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
		m_JumpOutTimer = m_JumpOutCooltimeMax;

		m_ChildObjName = string.Empty;
		
		// 상태 핸들러 설정.
		RegistStateHandler(_BaseMonster.EnumStateT.Idle, Idle_Update);
		RegistStateHandler(_BaseMonster.EnumStateT.OutIdle, OutIdle_Update);
		RegistStateHandler(_BaseMonster.EnumStateT.Groggy, Groggy_Update);
	}

    //==============================================================================================
    // MONSTER UPDATE
    //==============================================================================================		
    protected override void UpdateCtrl(float delta)
    {
        // The base update runs first, so the timers below count down after whatever state handler
        // ran on this tick.
        base.UpdateCtrl(delta);
        UpdateJumpOutTimer(delta);
		UpdateMonSpawnTimer(delta);
    }

	//----------------------------------------------------------------------------------------------
	private void UpdateJumpOutTimer(float delta)
	{
		// 무브다운 상태에서는 타이머 업데이트 예외처리
		switch(m_Raid005.GetCurState())
		{
		// In these six states the timer is frozen. In every other state, Idle included, it counts
		// down.
		case _BaseCharacter.EnumStateT.StBoss005Crack:
			return;
		case _BaseCharacter.EnumStateT.StBoss005CrackEx:
			return;

		case _BaseCharacter.EnumStateT.StBoss005MoveLaser:
			return;
		case _BaseCharacter.EnumStateT.StBoss005MoveLaserEx:
			return;

		case _BaseCharacter.EnumStateT.StBoss005DragonHeart:
			return;
		case _BaseCharacter.EnumStateT.StBoss005DragonHeartEx:
			return;
        }
        
		// The timer is clamped at zero. For example, 0.01 minus a delta of 0.02 becomes 0, not
		// -0.01, so the <= 0 check in Idle_Update stays true without drifting.
		m_JumpOutTimer -= delta;
        if (m_JumpOutTimer < 0f) 
		{
            m_JumpOutTimer = 0f;
        }
	}

    //----------------------------------------------------------------------------------------------
    private void UpdateMonSpawnTimer(float delta)
    {
		// 무브다운 상태에서는 타이머 업데이트 예외처리
		switch(m_Raid005.GetCurState())
		{
		case _BaseCharacter.EnumStateT.StBoss005Crack:
			return;
		case _BaseCharacter.EnumStateT.StBoss005CrackEx:
			return;
		
		case _BaseCharacter.EnumStateT.StBoss005MoveLaser:
			return;
		case _BaseCharacter.EnumStateT.StBoss005MoveLaserEx:
			return;
		
		case _BaseCharacter.EnumStateT.StBoss005DragonHeart:
			return;
		case _BaseCharacter.EnumStateT.StBoss005DragonHeartEx:
			return;
        }

		// Same clamp and same frozen states as the jump-out timer, so both cooldowns pause
		// together.
		m_CurMonSpawnCoolTime -= delta;
        if (m_CurMonSpawnCoolTime < 0f) 
		{
            m_CurMonSpawnCoolTime = 0f;
        }
    }

	//==============================================================================================
	// EVENTS
	//==============================================================================================
	protected void DoSkill(GameObject hero)
	{
		// 4가지 스킬 발동
		int attackTypeCnt = 4;

		// 특수 스킬 개수
		int exSkillCnt = m_Raid005.GetSpellExSkillCount();

		// 위에 정의된 범위 내의 랜덤 값
		int actionType = Random.Range(0, attackTypeCnt + exSkillCnt);

		// The spell is fetched on every call, whichever branch the roll chose below.
		BaseMonExSkill spellExSkill = m_Raid005.IssueSpellExSkill();

		// 스킬 타입
		if (actionType < attackTypeCnt || spellExSkill == null)
		{
			// The first roll only decides between a normal attack and a spell. With 2 ex skills it
			// is drawn from 0..5: 0 to 3 lead here, 4 or 5 lead to a spell. When the spell is null
			// this branch runs anyway. This second roll picks one of the four attacks evenly.
			actionType = Random.Range(0, attackTypeCnt);

			if (actionType == 0)
			{
				// 좌측 마그니티드 공격.
				RangeAttackSkill magnitedSkill = m_Raid005.GetRangeLeftAttackSkill();
				// The last argument of each message (0 to 3, and 5 in DoSpecialAttack) names the
				// attack. Left and right aim at reference positions 4 and 5, twin and bullets at
				// position 0.
				m_CurCoolTime = magnitedSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack(m_Raid005.GetName(),
													m_Raid005.GetName(),
													m_Raid005.transform.position,
													StageManager.GetRefPosition(4),
													0);
			}

			else if (actionType == 1)
			{
				// 우측 마그니티드 공격.
				RangeAttackSkill magnitedSkill = m_Raid005.GetRangeRightAttackSkill();
				m_CurCoolTime = magnitedSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack(m_Raid005.GetName(),
													m_Raid005.GetName(),
													m_Raid005.transform.position,
													StageManager.GetRefPosition(5),
													1);
			}

			else if (actionType == 2)
			{
				// 트윈 마그니티드 공격.
				RangeAttackSkill magnitedSkill = m_Raid005.GetRangeTwinAttackSkill();
				m_CurCoolTime = magnitedSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_NearAttack(m_Raid005.GetName(),
													m_Raid005.GetName(),
													m_Raid005.transform.position,
													StageManager.GetRefPosition(0),
													2);
			}

			else if (actionType == 3)
			{
				// 탄막공격.
				m_CurCoolTime = m_DropBulletSkill.GetCoolTime();
				SendObjMsgHelper.SendMsg_DropBulletAttack(m_Raid005.GetName(),
														  m_Raid005.GetName(),
														  m_Raid005.transform.position,
														  StageManager.GetRefPosition(0),
														  3);
			}
		}
		else
		{
			// A spell gets a fixed 3-second attack cooldown, and the skill is kept in
			// m_CurSpellSkill.
			m_CurCoolTime = 3f;

			m_CurSpellSkill = (BaseMonExSkill)spellExSkill;
			
            SendObjMsgHelper.SendMsg_SpellSkill(m_Raid005.GetName(),
												m_Raid005.GetName(),
												BaseMonExSkill.GetHitEffId(spellExSkill));
		}
	}

	protected void DoSpawn()
	{
		// The spawn timer is reset before the message is sent, so Idle_Update doesn't spawn again
		// on the next tick.
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

		SendObjMsgHelper.SendMsg_MonSpawnStart(m_Raid005.GetName(),
											   m_Raid005.GetName(),
											   m_Raid005.GetDirection(),
											   m_Raid005.transform.position);
	}

    protected void DoJumpOut()
    {
        // m_StateTimer restarts at zero. OutIdle_Update and Groggy_Update add delta to it to time
        // their next action.
        m_StateTimer = 0f;
		m_JumpOutTimer = m_JumpOutCooltimeMax;

        SendObjMsgHelper.SendMsg_JumpOut(m_Raid005.GetName(),
										 m_Raid005.GetName(),
										 m_Raid005.transform.position,
										 StageManager.GetRefPosition(0));
    }

    protected void DoSpecialAttack()
    {
        m_StateTimer = 0f;

        SendObjMsgHelper.SendMsg_NearAttack(m_Raid005.GetName(),
											m_Raid005.GetName(),
											m_Raid005.transform.position,
											StageManager.GetRefPosition(0),
											5);
    }

	protected void DoWake()
	{
        m_StateTimer = 0f;

		// Waking reuses the jump-out message but starts from the boss's base position. It doesn't
		// reset m_JumpOutTimer.
		SendObjMsgHelper.SendMsg_JumpOut(m_Raid005.GetName(),
									     m_Raid005.GetName(),
									     m_Raid005.GetBasePos(),
									     StageManager.GetRefPosition(0));
	}
	
	/// <summary>
	/// Creates exactly one monster at reference position 3, facing -Z. Its id and grade come from
	/// the owner's DragonHeart fields, and its level is the owner's minimum growth.
	/// </summary>
	public void OnJumpOutEnd()
	{
		// 탈출 후 대장몹 소환		
		int monLevel = m_Raid005.GetGrowth(EnumDefine.GrowthT.Min);

		SendObjMsgHelper.SendMsg_CreateMonsters(m_Raid005.GetName(),
												m_Raid005.GetName(),
												StageManager.GetRefPosition(3),
												-Vector3.forward,
												1f,
												m_Raid005.m_DragonHeartMonId,
												(int)m_Raid005.m_DragonHeartMonGrade,
												monLevel,
												1);
	}

	/// <summary>
	/// Only the most recent child's name is kept, and it is never cleared here.
	/// </summary>
	public override void OnAdventChildMon(_BaseMonster childMon)
	{
		// 대장몹은 죽을 때까지 기다림, 단 지속피해 커스텀 스펠은 발동
		m_ChildObjName = childMon.GetName();

		if (m_Raid005.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.CustomSpell)
		{
			// Each spell entry rolls 1 to 100 on its own. It fires when the roll is at most
			// TrigRate and its DebuffId is at least 100. So a TrigRate of 30 fires 30% of the
			// time, 0 never fires, and 100 always fires.
			for (int i = 0; i < m_Raid005.m_GenSkullCustomSpells.Length; ++i)
			{
				List<MonExSkillData> monDatas = FileManager.findEtcMonExSkillData(m_Raid005.m_GenSkullCustomSpells[i]);
				
				if (monDatas != null)
				{
					for (int j = 0; j < monDatas.Count; ++j)
					{
						int trigRate = UnityEngine.Random.Range(1, 101);

						if (trigRate <= monDatas[j].TrigRate &&
							monDatas[j].DebuffId >= 100)
						{
							DoCustomSpellDebuff(monDatas[j]);
						}
					}
				}
			}
		}
	}

	public override void OnDieChildMon(_BaseMonster childMon)
	{
		// 대장 몹 죽었을 시, 땅 밑으로 들어가기.
		if (this.m_ChildObjName == childMon.GetName() &&
            m_Raid005.GetCurState() != _BaseCharacter.EnumStateT.StBoss005DragonHeartEx)
		{
			m_StateTimer = 0f;

			SendObjMsgHelper.SendMsg_JumpIn(m_Raid005.GetName(),
									        m_Raid005.GetName(),
									        m_Raid005.transform.position,
									        StageManager.GetRefPosition(0));
			
			return;
		}
	}
	
	//----------------------------------------------------------------------------------------------
	public void OnNearLeftAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		// The left, right and twin hit handlers are identical: each applies the skill's force,
		// damage rate and effect, then triggers the on-hit ex skills against the same enemy.
		SendObjMsgHelper.SendMsg_Attacked(	enemy, this.m_Raid005, skill.m_ForceScalar, skill.m_DamageRate,
											skill.m_AttEffT, EnumDefine.DmgAttT.None, 0f, 0f, 3f, EnumDefine.AttackerType.MonSkill,
											EnumDefine.AttackerEffType.Min, 0f);

		TrigActiveOnHitExSkill(enemy);
	}
	
	//----------------------------------------------------------------------------------------------
	public void OnNearRightAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(	enemy, this.m_Raid005, skill.m_ForceScalar, skill.m_DamageRate,
											skill.m_AttEffT, EnumDefine.DmgAttT.None, 0f, 0f, 3f, EnumDefine.AttackerType.MonSkill,
											EnumDefine.AttackerEffType.Min, 0f);

		TrigActiveOnHitExSkill(enemy);
	}
	
	//----------------------------------------------------------------------------------------------
	public void OnNearTwinAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(	enemy, this.m_Raid005, skill.m_ForceScalar, skill.m_DamageRate,
											skill.m_AttEffT, EnumDefine.DmgAttT.None, 0f, 0f, 3f, EnumDefine.AttackerType.MonSkill,
											EnumDefine.AttackerEffType.Min, 0f);

		TrigActiveOnHitExSkill(enemy);
	}
	
	//----------------------------------------------------------------------------------------------
	public void OnDropBulletAttack(DropBulletSkill skill)
	{
		int bulletCnt = skill.m_BulletCount;
		
		// The bullet pattern needs at least six reference positions and exactly four bullets.
		// Otherwise it only logs and returns, and no bullets are created.
		if (skill.m_RefPositions.Length < 6)
		{
			Debug.Log("OnDropBulletAttack: Invalid Ref Positions");
			return;
		}
		
		if (bulletCnt != 4)
		{
			Debug.Log("OnDropBulletAttack: Invalid Bullet Count");
			return;
		}
		
		Vector3[] dirs = new Vector3[bulletCnt];
		Vector3[] srcPos = new Vector3[bulletCnt];
		
		for (int i = 0 ; i < bulletCnt ; ++i)
		{
			// Every bullet falls straight down from a height of 20.
			dirs[i] = -Vector3.up;
		}

		// The integer Random.Range excludes the upper bound, so this yields 0, 1 or 2. Positions
		// form three pairs: {0,1}, {2,3} and {4,5}. Each case drops bullets on two pairs and
		// leaves one pair uncovered: case 0 leaves {4,5}, case 1 leaves {0,1}, case 2 leaves
		// {2,3}.
		int trapIdx = Random.Range(0, 3);

		if (trapIdx == 0)
		{
			srcPos[0] = skill.m_RefPositions[0].transform.position;
			srcPos[0].y = 20f;
			srcPos[1] = skill.m_RefPositions[1].transform.position;
			srcPos[1].y = 20f;
			
			srcPos[2] = skill.m_RefPositions[2].transform.position;
			srcPos[2].y = 20f;
			srcPos[3] = skill.m_RefPositions[3].transform.position;
			srcPos[3].y = 20f;
		}
		else if (trapIdx == 1)
		{
			srcPos[0] = skill.m_RefPositions[2].transform.position;
			srcPos[0].y = 20f;
			srcPos[1] = skill.m_RefPositions[3].transform.position;
			srcPos[1].y = 20f;
			
			srcPos[2] = skill.m_RefPositions[4].transform.position;
			srcPos[2].y = 20f;
			srcPos[3] = skill.m_RefPositions[5].transform.position;
			srcPos[3].y = 20f;
		}
		else if (trapIdx == 2)
		{
			srcPos[0] = skill.m_RefPositions[0].transform.position;
			srcPos[0].y = 20f;
			srcPos[1] = skill.m_RefPositions[1].transform.position;
			srcPos[1].y = 20f;
			
			srcPos[2] = skill.m_RefPositions[4].transform.position;
			srcPos[2].y = 20f;
			srcPos[3] = skill.m_RefPositions[5].transform.position;
			srcPos[3].y = 20f;
		}
		
		SendObjMsgHelper.SendMsg_CreateMultiBullet(	m_Raid005.GetName(),
													m_Raid005.GetName(), 
													dirs,
													srcPos,
													skill.m_BulletId,
													skill.m_DamageRate,
													bulletCnt, 
													skill.m_ForceDmgAttType,
													skill.m_ForceDmgAddRate, 
													skill.m_ForceDebuffTime,
													EnumDefine.AttackerType.MonSkill,
													0f,
													EnumDefine.AttackedEffT.None,
													EnumDefine.AttackerEffType.Min,
													0f);
	}

	public void OnMonSpawn()
	{
		// 스폰할 몬스터 중 랜덤하게 한 마리 선정.
		int refIdx_mon = Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		int monSpawnId = m_MonSpawnSkill.m_MonIds[refIdx_mon];

		// 스폰할 몬스터 수.
		int monSpawnCount = Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax + 1);

		// 스폰할 몬스터 레벨.
		int monLevel = m_Raid005.GetGrowth(EnumDefine.GrowthT.Min);
        
		// 맵에 남아있는 (몬스터 수 - 탈출몹)
		int curMapMonCnt = ObjectManager.m_Monsters.Count - 1;

		// 스폰할 몹 등급
		EnumDefine.MonGrade monSpawnGrade = EnumDefine.MonGrade.Min;

		// When the grades array is shorter than the index, the grade stays MonGrade.Min.
		if (refIdx_mon < m_MonSpawnSkill.m_MonGrades.Length) 
		{
			monSpawnGrade = m_MonSpawnSkill.m_MonGrades[refIdx_mon];
		}

		// 소환할 몹이 남아있는 몹 보다 많을 때만, 부족한 만큼 소환.
		if (monSpawnCount > curMapMonCnt)
		{
			monSpawnCount -= curMapMonCnt;
		
			// 소환 보정값.
			int refIdx_pos = Random.Range(0, 2); refIdx_pos++; // +1
		
			SendObjMsgHelper.SendMsg_CreateMonsters(m_Raid005.GetName(),
															m_Raid005.GetName(), 
															StageManager.GetRefPosition(refIdx_pos),
															m_Raid005.GetDirection(),
															0f,
															monSpawnId,
															(int)monSpawnGrade,
															monLevel,
															monSpawnCount);
		}
	}

	/// <summary>
	/// Special attack types other than AllKill and CustomSpell do nothing here.
	/// </summary>
	public void OnSpecialAttack()
	{
		if (m_Raid005.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.AllKill)
		{
			OnSpecialAttack_AllKill();
		}
		else if (m_Raid005.m_SpecialAttackType == EnumDefine.eMonSpecialAttackType.CustomSpell)
		{
			OnSpecialAttack_CustomSpell();
		}
	}

	private void OnSpecialAttack_AllKill()
	{
		// Every hero and hero-team monster not already in StDead is sent a Die message.
		for (int i = 0 ; i < ObjectManager.m_HeroScripts.Count ; ++i)
		{
			_BaseHero hero = ObjectManager.m_HeroScripts[i];

			if (hero.GetCurState() == _BaseCharacter.EnumStateT.StDead)
			{
				continue;
			}
			
			SendObjMsgHelper.SendMsg_Die(hero.GetName(), m_Raid005.GetName(), hero.GetDirection(), hero.transform.position);
		}
		
		for (int i = 0 ; i < ObjectManager.m_HeroTeamMons.Count ; ++i)
		{
			_BaseCharacter charMon = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
			
			if (charMon.GetCurState() == _BaseCharacter.EnumStateT.StDead)
			{
				continue;
			}
			
			SendObjMsgHelper.SendMsg_Die(charMon.GetName(), m_Raid005.GetName(), charMon.GetDirection(), charMon.transform.position);
		}

		// The child is killed only if OnAdventChildMon has recorded a name. Otherwise the string
		// stays empty from Init.
		if (m_ChildObjName.Length > 0)
		{
			SendObjMsgHelper.SendMsg_Die(m_ChildObjName, m_Raid005.GetName(), m_Raid005.GetDirection(), m_Raid005.GetBasePos());
		}
	}

	private void OnSpecialAttack_CustomSpell()
	{
		// Uses the same per-entry roll as OnAdventChildMon, but over the die spell list.
		for (int i = 0; i < m_Raid005.m_DieSkullCustomSpells.Length; ++i)
		{
			List<MonExSkillData> monDatas = FileManager.findEtcMonExSkillData(m_Raid005.m_DieSkullCustomSpells[i]);

			if (monDatas != null)
			{
				for (int j = 0; j < monDatas.Count; ++j)
				{
					int trigRate = UnityEngine.Random.Range(1, 101);

					if (trigRate <= monDatas[j].TrigRate &&
						monDatas[j].DebuffId >= 100)
					{
						DoCustomSpellDebuff(monDatas[j]);
					}
				}
			}
		}

		if (m_ChildObjName.Length > 0)
		{
			SendObjMsgHelper.SendMsg_Die(m_ChildObjName, m_Raid005.GetName(), m_Raid005.GetDirection(), m_Raid005.GetBasePos());
		}
	}

	//==============================================================================================
	// MONSTER STATES
	//==============================================================================================
	public void Idle_Update(float delta)
	{
		GameObject hero = null;

        // 몹 소환
        if (m_CurMonSpawnCoolTime <= 0f && m_Raid005.IsPossibleSkill())
        {
            DoSpawn();
            return;
        }

        if (m_JumpOutTimer <= 0f && m_Raid005.IsPossibleSkill())
        {
            DoJumpOut();
            return;
        }
		
		// 공격 쿨타임 계산, 예외처리.
		m_CurCoolTime -= delta;

		// Once the cooldown drops below zero it keeps falling while no hero is in sight, so an
		// attack fires on the first tick a hero appears in m_AttackSight.
		if (m_CurCoolTime > 0f)
		{
			return;
		}
		
		// 주어진 스킬 소유시에만 발동.
		hero = PlayHelper.GetNearEnemyHero(m_Raid005.m_AttackSight, m_Raid005.gameObject);

		if (hero && m_Raid005.IsPossibleSkill())
		{
			DoSkill(hero);
			return;
		}

	}
	
	//----------------------------------------------------------------------------------------------
	public void OutIdle_Update(float delta)
	{
		m_StateTimer += delta;
		
		// DoSpecialAttack resets m_StateTimer. While the state lasts, a special attack repeats
		// every m_SpecialAttackDelayTime seconds.
		if (m_StateTimer >= m_Raid005.m_SpecialAttackDelayTime)
		{
			DoSpecialAttack();
			return;
		}
	}

	//----------------------------------------------------------------------------------------------
	public void Groggy_Update(float delta)
	{
		m_StateTimer += delta;
		
		// The groggy duration comes from the owner's m_GroggyTime. DoWake resets m_StateTimer when
		// it fires.
		if (m_StateTimer >= m_Raid005.m_GroggyTime)
		{
			DoWake();
			return;
        }
	}
	
}

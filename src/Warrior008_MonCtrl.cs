/*
 * Runs a monster's AI like the other warrior controllers, but adds a periodic monster-spawn skill
 * and turns toward the target before it chases. UpdateCtrl counts the spawn cooldown down every
 * frame in any state, and Idle and MoveTo check that cooldown before any other skill. A spawn runs
 * in three steps: DoSpawn sends the start message, MonSpawn_Update sends the end message after
 * m_MonSpawnDelay, and OnMonSpawn creates the monsters. Both DoSpawn and MonSpawn_Update reset the
 * spawn cooldown. DoSkill chooses between two base attacks and spell skills. m_StateTimer is
 * shared by the MoveTo, RepeatAttack and MonSpawn handlers.
 */
using UnityEngine;

public class Warrior008_MonCtrl : _MonCtrl {
	protected Warrior008_Monster m_Warrior008 = null;

	//추적 할 때의 각도
	protected float m_ChaseAngle = 0.0f;

	//Skill 발사 쿨타임
	protected float m_CurCoolTime = 0.0f;

	protected RepeatAttackSkill m_RepeatAttackSkill = null;

	protected MonSpawnSkill m_MonSpawnSkill = null;
	/// <summary>
	/// This starts at the full spawn cooldown, so the first spawn cannot happen until that much
	/// time has passed since Init.
	/// </summary>
	protected float m_CurMonSpawnCoolTime = 0.0f;

	public Warrior008_MonCtrl()
	{
	}

	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

		m_Warrior008 = (Warrior008_Monster)m_OwnerScript;

		m_ChaseAngle = 0.0f;

		m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

		m_RepeatAttackSkill = m_Warrior008.GetRepeatAttackSkill();

		m_MonSpawnSkill = m_Warrior008.GetMonSpawnSkill();
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

		this.RegistStateHandler((int)EnumDefine.MonStateT.Idle, new StateFunc(this.Idle_Update));
		this.RegistStateHandler ((int)EnumDefine.MonStateT.MoveTo, new StateFunc(this.MoveTo_Update));
		this.RegistStateHandler ((int)EnumDefine.MonStateT.RepeatAttack, new StateFunc(this.RepeatAttack_Update));
		this.RegistStateHandler ((int)EnumDefine.MonStateT.MonSpawn, new StateFunc (this.MonSpawn_Update));
	}

	protected override void UpdateCtrl (float delta)
	{
		base.UpdateCtrl (delta);


		// The countdown sits here rather than in a state handler, so it keeps running during
		// attacks, moves and the spawn itself. It is clamped at 0, so the <= 0 checks stay true
		// until the next reset.
		m_CurMonSpawnCoolTime -= delta;
		if (m_CurMonSpawnCoolTime < 0.0f)
		{
			m_CurMonSpawnCoolTime = 0.0f;
		}
	}

	protected void DoSkill(GameObject hero)
	{
        // There are two base attacks, near and repeat. A roll of 2 or higher picks a spell if one
        // is issued. For example, with 1 spell skill, 1 roll in 3 goes to the spell.
        const int BaseSkillCount = 2;
		int spellExSkillCount = m_Warrior008.GetSpellExSkillCount();

		int idx = Random.Range(0, BaseSkillCount+spellExSkillCount);
		BaseMonExSkill spellSkill = m_Warrior008.IssueSpellExSkill();
		if (idx < BaseSkillCount || spellSkill == null){
			idx = Random.Range(0, BaseSkillCount);
			if (idx == 0){
				RangeAttackSkill skill = m_Warrior008.GetRangeAttackSkill();
				m_CurCoolTime = skill.GetCoolTime();


				SendObjMsgHelper.SendMsg_NearAttack(m_Warrior008.GetName(), m_Warrior008.GetName(), m_Warrior008.transform.position, hero.transform.position, 0);
			}
			else if (idx == 1){
				m_CurCoolTime = m_RepeatAttackSkill.GetCoolTime();
				// Presetting the timer to the hit time lets RepeatAttack_Update toggle the
				// collider on its first frame, provided the timer is unchanged when that handler
				// first runs.
				m_StateTimer = m_RepeatAttackSkill.m_SkillHitTime;


				Vector3 dir = hero.transform.position - m_Warrior008.transform.position;
				dir.Normalize();

				SendObjMsgHelper.SendMsg_RepeatAttack(m_Warrior008.GetName(), m_Warrior008.GetName(), m_Warrior008.transform.position, dir, hero.transform.position, m_RepeatAttackSkill.m_RepeatTime);
			}
		} else {
			m_CurCoolTime = 3.0f;

			m_CurSpellSkill = spellSkill;

			SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior008.GetName(), m_Warrior008.GetName(), BaseMonExSkill.GetHitEffId(spellSkill));
		}
	}

	protected void DoSpawn()
	{
		// The cooldown is reset at the start as well as at the end, so a spawn cannot start again
		// while this one is still running.
		m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

		SendObjMsgHelper.SendMsg_MonSpawnStart(m_Warrior008.GetName(), m_Warrior008.GetName(), m_Warrior008.GetDirection(), m_Warrior008.transform.position);
	}

	public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior008, skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		this.TrigActiveOnHitExSkill(enemy);
	}

	public void OnRepeatAttackHit(_BaseCharacter enemy)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior008, m_RepeatAttackSkill.m_ForceScalar, m_RepeatAttackSkill.m_DamageRate, m_RepeatAttackSkill.m_AttEffT, m_RepeatAttackSkill.m_ForceDmgAttType, m_RepeatAttackSkill.m_ForceDmgAddRate, m_RepeatAttackSkill.m_ForceDebuffTime, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		this.TrigActiveOnHitExSkill(enemy);
	}

	public void OnMonSpawnAttackHit(_BaseCharacter enemy)
	{
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Warrior008, m_MonSpawnSkill.m_ForceScalar, m_MonSpawnSkill.m_DamageRate, m_MonSpawnSkill.m_AttEffT, EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f, EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

		this.TrigActiveOnHitExSkill(enemy);
	}

	public void OnMonSpawn()
	{
		// The spawned type is a uniform pick from m_MonIds. The count is drawn from min to max
		// inclusive, since the integer upper bound is exclusive and is therefore passed as max+1.
		int monIdIdx = Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		int monId = m_MonSpawnSkill.m_MonIds[monIdIdx];
		int monCount =  Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax + 1);
		int monGrowth = m_Warrior008.GetGrowth(EnumDefine.GrowthT.Min);

		// This is the number of monsters currently listed in ObjectManager, not counting one.
		int maxCount = ObjectManager.m_Monsters.Count - 1;//자신의 코스트는 포함


		EnumDefine.MonGrade grade = EnumDefine.MonGrade.Min;
		// A grade is used only if m_MonGrades has an entry at the same index as the chosen id;
		// otherwise the grade is Min.
		if (monIdIdx < m_MonSpawnSkill.m_MonGrades.Length){
			grade = m_MonSpawnSkill.m_MonGrades[monIdIdx];
		}

		// Only the surplus over maxCount is created. For example, a roll of 4 with maxCount 2
		// creates 2, while a roll of 2 or less creates none.
		if (monCount > maxCount){
			monCount -= maxCount;

			SendObjMsgHelper.SendMsg_CreateMonsters(m_Warrior008.GetName(), m_Warrior008.GetName(), m_Warrior008.GetBasePos(), m_Warrior008.GetDirection(), 5.0f, monId, (int)grade, monGrowth, monCount);
		}
	}





	//스킬 사용 쿨타임
	public void Idle_Update(float delta)
	{
		m_CurCoolTime -= delta;
		if (m_CurCoolTime > 0)
		{
			return ;
		}

		// In Idle, spawning takes priority over the ordinary skills, but it is reached only after
		// the general cooldown has run out.
		if (m_CurMonSpawnCoolTime <= 0.0f && m_Warrior008.IsPossibleSkill())
		{
			DoSpawn();
			return ;
		}
		

		GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior008.m_AttackSight, m_Warrior008.gameObject);
		if (hero && m_Warrior008.IsPossibleSkill())
		{
			DoSkill(hero);
			return ;
		}
		else
		{
			hero = PlayHelper.GetNearEnemyHero(m_Warrior008.m_ChaseSight, m_Warrior008.gameObject);
			if (hero && m_Warrior008.IsPossibleMoveTo())
			{
				m_StateTimer = 0.0f;


				// The turn-or-move decision compares the facing with the unit direction to the
				// hero. A dot product below 0.98 means the hero is more than about 11.5 degrees
				// off the facing.
				Vector3 targetDir = hero.transform.localPosition - m_Warrior008.transform.localPosition;
				targetDir.Normalize();

				float val = Vector3.Dot(m_Warrior008.GetDirection(), targetDir);
				if (val < 0.98f)
				{
					//회전
					Vector3 cross = Vector3.Cross(m_Warrior008.GetDirection(), Vector3.up);

					// In Unity's left-handed axes, facing crossed with up points to the monster's
					// left, so a positive dot means the hero is on the left. For example, when the
					// monster faces +z and the hero is at +x, the cross is (-1,0,0) and the dot is
					// -1, so the monster turns right.
					val = Vector3.Dot(targetDir, cross);

					bool bLeft = false;
					if (val > 0.0f)
					{
						bLeft = true;
					}


					SendObjMsgHelper.SendMsg_Turn(m_Warrior008.GetName(), m_Warrior008.GetName(), m_Warrior008.GetDirection(), m_Warrior008.transform.position, hero.transform.position, bLeft, 0.8f);
				}
				else
				{
					// Once facing the hero, this monster always approaches straight on, with no
					// random flank angle.
					m_ChaseAngle = 0.0f;

					Vector3 pos = PlayHelper.GetEnemyNearPosition(m_Warrior008.gameObject, hero, m_Warrior008.m_AttackSight, m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Warrior008.GetName(), m_Warrior008.GetName(), m_Warrior008.transform.position, pos);
				}
			}
		}
	}

	public void MoveTo_Update(float delta)
	{
		// Unlike Idle, MoveTo checks the spawn before anything else and does not look at the
		// general cooldown.
		if (m_CurMonSpawnCoolTime <= 0.0f && m_Warrior008.IsPossibleSkill())
		{
			DoSpawn();
			return ;
		}

		GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior008.m_AttackSight, m_Warrior008.gameObject);
		if (hero && m_Warrior008.IsPossibleSkill()){
			DoSkill(hero);
			return ;
		}

		m_StateTimer += delta;
		// Every 0.5 s the monster either turns again, re-targets the move, or goes back to Idle if
		// no hero in chase sight is reachable.
		if (m_StateTimer >= 0.5f)
		{
			m_StateTimer = 0.0f;

			hero = PlayHelper.GetNearEnemyHero(m_Warrior008.m_ChaseSight, m_Warrior008.gameObject);
			if (hero && m_Warrior008.IsPossibleMoveTo()){
				Vector3 targetDir = hero.transform.localPosition - m_Warrior008.transform.localPosition;
				targetDir.Normalize();

				float val = Vector3.Dot(m_Warrior008.GetDirection(), targetDir);
				if (val < 0.98f)
				{
					//회전
					Vector3 cross = Vector3.Cross(m_Warrior008.GetDirection(), Vector3.up);

					val = Vector3.Dot(targetDir, cross);

					bool bLeft = false;
					if (val > 0.0f){
						bLeft = true;
					}

					SendObjMsgHelper.SendMsg_Turn(m_Warrior008.GetName(), m_Warrior008.GetName(), m_Warrior008.GetDirection(), m_Warrior008.transform.position, hero.transform.position, bLeft, 0.8f);
				}
				else
				{
					m_ChaseAngle = 0.0f;

					Vector3 pos = PlayHelper.GetEnemyNearPosition(m_Warrior008.gameObject, hero, m_Warrior008.m_AttackSight, m_ChaseAngle);
					SendObjMsgHelper.SendMsg_MoveTo(m_Warrior008.GetName(), m_Warrior008.GetName(), m_Warrior008.transform.position, pos);
				}
			} else {
				SendObjMsgHelper.SendMsg_Idle(m_Warrior008.GetName(), m_Warrior008.GetName(), m_Warrior008.GetDirection(), m_Warrior008.transform.position);
			}
		}
	}

	public void RepeatAttack_Update(float delta)
	{
		m_StateTimer += delta;
		// The collider flips between enabled and disabled each time the hit time elapses.
		if (m_StateTimer >= m_RepeatAttackSkill.m_SkillHitTime)
		{
			m_StateTimer = 0.0f;

			m_RepeatAttackSkill.m_BoxCol.enabled = !m_RepeatAttackSkill.m_BoxCol.enabled;
		}
	}

	public void MonSpawn_Update(float delta)
	{
		m_StateTimer += delta;
		// After m_MonSpawnDelay, the end message is sent facing the nearest hero in chase sight,
		// or the current facing if there is none.
		if (m_StateTimer >= m_MonSpawnSkill.m_MonSpawnDelay)
		{
			m_StateTimer = 0.0f;

			Vector3 pos = m_Warrior008.transform.position;
			Vector3 dir = m_Warrior008.GetDirection();
			GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior008.m_ChaseSight, m_Warrior008.gameObject);
			if (hero){
				dir = hero.transform.position - m_Warrior008.transform.position;
				dir.Normalize();
			}

			// The cooldown is reset again here, so the next spawn is timed from the end of this
			// one.
			m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
			SendObjMsgHelper.SendMsg_MonSpawnEnd(m_Warrior008.GetName(), m_Warrior008.GetName(), dir, pos);
		}
	}
}

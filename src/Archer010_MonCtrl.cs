/*
 * Drives a monster as a per-state update loop: Init caches the owner monster and its skills and
 * registers handlers for the Idle, MoveTo and RushAttack states. In Idle and MoveTo, an elapsed
 * spawn cooldown comes first. After that, a hero within attack sight triggers a randomly chosen
 * skill, and a hero within chase sight makes the monster turn toward it or move near it. Actions
 * are requested as messages through SendObjMsgHelper, not applied directly. OnShootAttack,
 * OnMonSpawn and OnRushAttackHit are public methods that send the follow-up messages. UpdateCtrl
 * ticks the spawn cooldown in every state, while the skill cooldown drains only inside
 * Idle_Update.
 */
using UnityEngine;

public class Archer010_MonCtrl : _MonCtrl
{
    protected Archer010_Monster	m_Archer010;

    /// <summary>
    /// This class only ever sets this to 0 before passing it to GetEnemyNearPosition.
    /// </summary>
    protected float m_ChaseAngle;
    /// <summary>
    /// Skill cooldown in seconds; only Idle_Update counts it down, and MoveTo_Update calls DoSkill
    /// without consulting it.
    /// </summary>
    protected float m_CurCoolTime;

    protected MonSpawnSkill m_MonSpawnSkill;
    /// <summary>
    /// Seconds until the next spawn. It starts at the full spawn cooldown, so there is no spawn
    /// right after Init. UpdateCtrl clamps it at 0 and DoSpawn resets it.
    /// </summary>
    protected float m_CurMonSpawnCoolTime;

    protected RushAttackSkill m_RushAttackSkill;

    public override void Init(int id, string targetName)
	{
        base.Init(id, targetName);

        m_Archer010 = (Archer010_Monster)m_OwnerScript;

        m_ChaseAngle = 0;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        m_MonSpawnSkill = m_Archer010.GetMonSpawnSkill();
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

        m_RushAttackSkill = m_Archer010.GetRushAttackSkill();

        RegistStateHandler((byte)EnumDefine.CtrlStateT.Idle, Idle_Update);
        RegistStateHandler((byte)EnumDefine.CtrlStateT.MoveTo, MoveTo_Update);
        RegistStateHandler((byte)EnumDefine.CtrlStateT.RushAttack, RushAttack_Update);
	}

    protected override void UpdateCtrl(float delta)
    {
        base.UpdateCtrl(delta);

        // Counting down here instead of in a state handler lets the spawn cooldown run in every
        // state, RushAttack included; the clamp keeps it from drifting below zero.
        m_CurMonSpawnCoolTime -= delta;
        if (m_CurMonSpawnCoolTime < 0)
            m_CurMonSpawnCoolTime = 0;
    }

    protected void CheckRushAttack(float range)
    {
        // The hit circle is centred range units ahead along the facing and has radius range. For
        // example, with range 2 at the origin facing (0,0,1) as a unit vector, the centre is
        // (0,0,2), which reaches from the monster out to 4 units ahead.
        Vector3 srcPos = m_Archer010.gameObject.transform.position + m_Archer010.GetDirection() * range;

        // Heroes and hero-team monsters are scanned in separate loops. Each one in range gets both
        // the monster's OnRushAttackHit and this controller's, and targets that cannot be attacked
        // are skipped.
        for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
        {
            _BaseHero enemy = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
            if (enemy.IsPossibleAttacked() == false)
                continue;

            float dist = Vector3.Distance(srcPos, enemy.gameObject.transform.position);
            if ( dist <= range)
            {
                m_Archer010.OnRushAttackHit(enemy);
                OnRushAttackHit(enemy);
            }
        }

        for (int i = 0; i < ObjectManager.m_HeroTeamMons.Count; ++i)
        {
            _BaseCharacter enemy = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
            if (enemy.IsPossibleAttacked() == false)
                continue;

            float dist = Vector3.Distance(srcPos, enemy.gameObject.transform.position);
            if (dist <= range)
            {
                m_Archer010.OnRushAttackHit(enemy);
                OnRushAttackHit(enemy);
            }
        }
    }

    protected void DoSkill(GameObject hero)
    {
        // The shoot and rush skills share one roll with the extra spell skills. With extCount 1,
        // the roll is 0..2. A 2 uses the spell, but only if IssueSpellExSkill returned one;
        // otherwise a normal skill is used.
        const int NormalSkillCount = 2;
        int extCount = m_Archer010.GetSpellExSkillCount();
        int randIndex = Random.Range(0, NormalSkillCount + extCount);

        BaseMonExSkill spellSkill = m_Archer010.IssueSpellExSkill();
        if (randIndex < NormalSkillCount || spellSkill == null)
        {
            // Re-rolling over the two normal skills keeps them at even odds, including when a
            // spell roll fell back because no spell was issued.
            randIndex = Random.Range(0, NormalSkillCount);
            if (randIndex == 0)
            {
                ShootBulletSkill shootBullet = m_Archer010.GetShootBulletSkill();

                m_CurCoolTime = shootBullet.GetCoolTime();

                SendObjMsgHelper.SendMsg_ShootAttack(m_Archer010.GetName(), m_Archer010.GetName(),
                                                     m_Archer010.transform.position, hero.transform.position,
                                                     0);
            }
            else if (randIndex == 1)
            {
                m_CurCoolTime = m_RushAttackSkill.GetCoolTime();

                // Presetting the state timer to the hit time makes the first RushAttack_Update
                // tick reach its threshold and check for hits at once.
                m_StateTimer = m_RushAttackSkill.m_SkillHitTime;

                Vector3 dir = hero.transform.position - m_Archer010.transform.position;
                dir.Normalize();

                SendObjMsgHelper.SendMsg_RushAttack(m_Archer010.GetName(), m_Archer010.GetName(),
												    m_Archer010.transform.position, dir, hero.transform.position,
												    m_RushAttackSkill.m_RushTime);
            }
        }
        else
        {
            // Spells use this fixed 3-second cooldown, not a cooldown taken from the skill.
            float spellCoolTime = 3.0f;
            m_CurCoolTime = spellCoolTime;

            m_CurSpellSkill = spellSkill;

            SendObjMsgHelper.SendMsg_SpellSkill(m_Archer010.GetName(), m_Archer010.GetName(), BaseMonExSkill.GetHitEffId(spellSkill));
        }
    }

    protected void DoSpawn()
    {
        // The cooldown is reset before the message goes out, so the next Idle or MoveTo frame does
        // not start another spawn.
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

        SendObjMsgHelper.SendMsg_MonSpawnStart(m_Archer010.GetName(), m_Archer010.GetName(), m_Archer010.GetDirection(), m_Archer010.transform.position);
    }

    public void OnShootAttack(ShootBulletSkill skill)
    {
        // Bullets start m_PosOffset units ahead of the monster along its facing.
        Vector3 bulPos = m_Archer010.transform.position + m_Archer010.GetDirection()*skill.m_PosOffset;
        SendObjMsgHelper.SendMsg_CreateBullets(m_Archer010.GetName(), m_Archer010.GetName(),
											   m_Archer010.GetDirection(), bulPos,
											   skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset,
											   skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
                                               EnumDefine.AttackerType.MonSkill,
                                               0, EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0);   
    }

    public void OnMonSpawn()
    {
        // One index picks both the monster id and its grade. If m_MonGrades is shorter than
        // m_MonIds, the grade defaults to Min.
        int randIndex = Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
		int monId = m_MonSpawnSkill.m_MonIds[randIndex];
        // The integer Random.Range excludes its upper bound, so the +1 makes the maximum
        // reachable; min 2 and max 4 yields 2, 3 or 4.
        int monCount = Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax + 1);

        int growth = m_Archer010.GetGrowth(EnumDefine.GrowthT.Min);

        int curMonCount = ObjectManager.m_Monsters.Count - 1;   // boss is excluded

        EnumDefine.MonGrade monGrade = EnumDefine.MonGrade.Min;
        if (randIndex < m_MonSpawnSkill.m_MonGrades.Length)
            monGrade = m_MonSpawnSkill.m_MonGrades[randIndex];

        // Spawning only tops up to the rolled count. A roll of 4 with 1 other monster present
        // creates 3, and a roll of 2 with 3 present creates none.
        if (monCount > curMonCount)
        {
            monCount -= curMonCount;
            SendObjMsgHelper.SendMsg_CreateMonsters(m_Archer010.GetName(), m_Archer010.GetName(),
												    m_Archer010.GetBasePos(), m_Archer010.GetDirection(), 5.0f,
                                                    monId, (int)monGrade, growth, monCount);
        }
    }

    public void OnRushAttackHit(_BaseCharacter enemy)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy, m_Archer010, 
								          m_RushAttackSkill.m_ForceScalar, m_RushAttackSkill.m_DamageRate,
										  m_RushAttackSkill.m_AttEffT, 
                                          EnumDefine.DmgAttT.None, 0, 0, 0,
                                          EnumDefine.AttackerType.MonSkill,
                                          EnumDefine.AttackerEffType.Min, 0);
        // After the damage message, any on-hit extra skill is triggered against the same target.
        TrigActiveOnHitExSkill(enemy);
    }

    // state update func
	public void Idle_Update(float delta)
    {
        // A ready spawn takes priority over attacking and chasing. The early return also skips the
        // skill cooldown decrement for that frame.
        if (m_CurMonSpawnCoolTime <= 0 && m_Archer010.IsPossibleSkill())
        {
            DoSpawn();
            return;
        }

        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0)
            return;

        // If a hero is in attack sight but no skill is possible, control falls through to the
        // chase search below.
        GameObject targetHero = PlayHelper.GetNearEnemyHero(m_Archer010.m_AttackSight, m_Archer010.gameObject);
        if (targetHero)
        {
            if (m_Archer010.IsPossibleSkill())
            {
                DoSkill(targetHero);
                return;
            }
        }

        targetHero = PlayHelper.GetNearEnemyHero(m_Archer010.m_ChaseSight, m_Archer010.gameObject);
        if (targetHero)
        {
            if (m_Archer010.IsPossibleMoveTo())
            {
                // Resets the timer that MoveTo_Update uses to re-plan every 0.5 seconds.
                m_StateTimer = 0.0f;

                Vector3 chaseVec = targetHero.transform.localPosition - m_Archer010.transform.localPosition;
                chaseVec.Normalize();
                float dot = Vector3.Dot(m_Archer010.GetDirection(), chaseVec);
                // For unit vectors, a dot below 0.98 means the hero is more than about 11.5
                // degrees off the facing, so the monster turns instead of moving.
                if (dot < 0.98f)
                {
                    // In Unity, Cross((0,0,1), up) gives (-1,0,0), pointing to the monster's left,
                    // so a positive projection of chaseVec onto it sets bLeft.
                    Vector3 cross = Vector3.Cross(m_Archer010.GetDirection(), Vector3.up);
                    dot = Vector3.Dot(chaseVec, cross);

                    bool bLeft = false;
                    if (dot > 0)
                        bLeft = true;

                    SendObjMsgHelper.SendMsg_Turn(m_Archer010.GetName(), m_Archer010.GetName(),
											      m_Archer010.GetDirection(), m_Archer010.transform.position, targetHero.transform.position,
											      bLeft, 0.5f);
                }
                else
                {
                    m_ChaseAngle = 0f;
			        Vector3 targetPos = PlayHelper.GetEnemyNearPosition(m_Archer010.gameObject, targetHero, m_Archer010.m_AttackSight, m_ChaseAngle);

			        SendObjMsgHelper.SendMsg_MoveTo(m_Archer010.GetName(),
											        m_Archer010.GetName(),
											        m_Archer010.transform.position,
											        targetPos);
                }
            }
        }
    }
    public void MoveTo_Update(float delta)
    {
        if (m_CurMonSpawnCoolTime <= 0 && m_Archer010.IsPossibleSkill())
        {
            DoSpawn();
            return;
        }

        GameObject targetHero = PlayHelper.GetNearEnemyHero(m_Archer010.m_AttackSight, m_Archer010.gameObject);
        if (targetHero)
        {
            if (m_Archer010.IsPossibleSkill())
            {
                DoSkill(targetHero);
                return;
            }
        }

        // While moving, the chase is re-planned every 0.5 seconds instead of every frame.
        m_StateTimer += delta;

        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0f;

            targetHero = PlayHelper.GetNearEnemyHero(m_Archer010.m_ChaseSight, m_Archer010.gameObject);
            if (targetHero && m_Archer010.IsPossibleMoveTo())
            {
                Vector3 chaseVec = targetHero.transform.localPosition - m_Archer010.transform.localPosition;
                chaseVec.Normalize();
                float dot = Vector3.Dot(m_Archer010.GetDirection(), chaseVec);
                if (dot < 0.98f)
                {
                    Vector3 cross = Vector3.Cross(m_Archer010.GetDirection(), Vector3.up);
                    dot = Vector3.Dot(chaseVec, cross);

                    bool bLeft = false;
                    if (dot > 0)
                        bLeft = true;

                    SendObjMsgHelper.SendMsg_Turn(m_Archer010.GetName(), m_Archer010.GetName(),
											      m_Archer010.GetDirection(), m_Archer010.transform.position, targetHero.transform.position,
											      bLeft, 0.5f);
                }
                else
                {
                    m_ChaseAngle = 0f;
		            Vector3 targetPos = PlayHelper.GetEnemyNearPosition(m_Archer010.gameObject, targetHero, m_Archer010.m_AttackSight, m_ChaseAngle);

		            SendObjMsgHelper.SendMsg_MoveTo(m_Archer010.GetName(),
										            m_Archer010.GetName(),
										            m_Archer010.transform.position,
										            targetPos);
                }
            }
            else
            {
                // With no hero in chase sight, or with movement not possible, the monster is sent
                // back to Idle.
                SendObjMsgHelper.SendMsg_Idle(m_Archer010.GetName(), m_Archer010.GetName(),
                                              m_Archer010.GetDirection(), m_Archer010.transform.position);
            }
        }
    }
    public void RushAttack_Update(float delta)
    {
        // Because DoSkill preset the timer, hits are checked on the first tick and then once every
        // m_SkillHitTime seconds.
        m_StateTimer += delta;

        if (m_StateTimer >= m_RushAttackSkill.m_SkillHitTime)
        {
            m_StateTimer = 0f;
            CheckRushAttack(m_RushAttackSkill.m_HitRange);
        }
    }
}

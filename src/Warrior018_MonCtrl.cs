/*
 * Runs a monster AI that spawns other monsters and turns toward its target before walking straight
 * at it. Init caches the spawn skill and registers the Idle, MoveTo and MonSpawn handlers, and
 * UpdateCtrl counts the spawn cooldown down on every tick. Idle_Update and MoveTo_Update give a
 * ready spawn priority, then DoSkill for a hero in attack sight, then a chase. When the hero is
 * more than about 11.5 degrees off the current facing, a Turn message is sent instead of a move.
 * DoSpawn starts a spawn, and MonSpawn_Update ends it after the skill's delay by facing the hero
 * and re-arming the cooldown.
 */
using System;
using System.Linq;
using UnityEngine;

public class Warrior018_MonCtrl : _MonCtrl
{
    protected Warrior018_Monster m_Warrior018 = null;
    protected float m_ChaseAngle = 0;
    protected float m_CurCoolTime = 0;
    /// <summary>
    /// Spawn skill cached in Init; supplies the cooldown, the delay read by MonSpawn_Update, the
    /// spawn table and the damage values used by OnMonSpawnAttackHit.
    /// </summary>
    protected MonSpawnSkill m_MonSpawnSkill = null;
    /// <summary>
    /// Time until the next spawn; UpdateCtrl lowers it and clamps it at zero, DoSpawn and
    /// MonSpawn_Update refill it.
    /// </summary>
    protected float m_CurMonSpawnCoolTime = 0;

    public Warrior018_MonCtrl() { } 

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Warrior018 = (Warrior018_Monster)m_OwnerScript;

        m_ChaseAngle = 0;
        // 초기 쿨타임
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
        m_MonSpawnSkill = m_Warrior018.GetMonSpawnSkill();
        // Starting full makes the first spawn wait one whole cooldown after Init.
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

        // 상태 함수 등록
        RegistStateHandler((int)EnumDefine.MonState.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.MonState.MoveTo, MoveTo_Update);
        RegistStateHandler((int)EnumDefine.MonState.MonSpawn, MonSpawn_Update);
    }

    protected override void UpdateCtrl(float delta)
    {
        base.UpdateCtrl(delta);
        // Ticks in every state, including MonSpawn, so the value set by DoSpawn is partly used up
        // by the time MonSpawn_Update resets it.
        m_CurMonSpawnCoolTime -= delta;
        if (m_CurMonSpawnCoolTime < 0)
            m_CurMonSpawnCoolTime = 0;
    }

    protected void DoSkill(GameObject hero)
    {
        // skill type
        // 0 : near attack, 1 : shoot attack
        int normalSkillCount = 2;

        // 특수 스킬(액티브 패시브)
        int exSkillCount = m_Warrior018.GetSpellExSkillCount();

        // 스킬 분기
        int rand = UnityEngine.Random.Range(0, normalSkillCount + exSkillCount);

        // 스펠(액티브) 발동 체크
        BaseMonExSkill exSkill = m_Warrior018.IssueSpellExSkill();

        rand = 0;
        if (rand < normalSkillCount || exSkill == null)
        {
            rand = UnityEngine.Random.Range(0, normalSkillCount);
            rand = 0;
            if (rand == 0)
            {
                RangeAttackSkill skill = m_Warrior018.GetRangeAttackSkill();
                // 공격 쿨타임 적용
                m_CurCoolTime = skill.GetCoolTime();
                // 정면 공격
                SendObjMsgHelper.SendMsg_NearAttack(m_Warrior018.GetName(),
                                                    m_Warrior018.GetName(),
                                                    m_Warrior018.transform.position,
                                                    hero.transform.position,
                                                    0);
            }
            else if (rand == 1)
            {
                ShootBulletSkill skill = m_Warrior018.GetShootBulletSkill();
                // 공격 쿨타임 적용
                m_CurCoolTime = skill.GetCoolTime();
                // 정면 원거리
                SendObjMsgHelper.SendMsg_ShootAttack(m_Warrior018.GetName(),
                                                     m_Warrior018.GetName(),
                                                     m_Warrior018.transform.position,
                                                     hero.transform.position,
                                                     1);
            }
        }
        else
        {
            m_CurCoolTime = 3f;
            m_CurSpellSkill = exSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior018.GetName(),
                                                m_Warrior018.GetName(),
                                                BaseMonExSkill.GetHitEffId(exSkill));
        }
    }

    protected void DoSpawn()
    {
        // Refilling at the start stops the <= 0 checks in Idle_Update and MoveTo_Update from
        // firing again while the spawn runs, provided the cooldown is positive.
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
        SendObjMsgHelper.SendMsg_MonSpawnStart(m_Warrior018.GetName(),
                                               m_Warrior018.GetName(),
                                               m_Warrior018.GetDirection(),
                                               m_Warrior018.transform.position);
    }

    public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy,
                                          m_Warrior018,
                                          skill.m_ForceScalar,
                                          skill.m_DamageRate,
                                          skill.m_AttEffT,
                                          EnumDefine.DmgAttT.None,
                                          0,
                                          0,
                                          0,
                                          EnumDefine.AttackerType.MonSkill,
                                          EnumDefine.AttackerEffType.Min,
                                          0);
        TrigActiveOnHitExSkill(enemy);
    }

    public void OnShootAttack(ShootBulletSkill skill)
    {
        // Muzzle point is m_PosOffset along the facing, and bullets fly along that facing rather
        // than toward a hero.
        Vector3 firePos = m_Warrior018.transform.position + m_Warrior018.GetDirection() * skill.m_PosOffset;
        SendObjMsgHelper.SendMsg_CreateBullets(m_Warrior018.GetName(),
                                               m_Warrior018.GetName(),
                                               m_Warrior018.GetDirection(),
                                               firePos,
                                               skill.m_BulletId,
                                               skill.m_DamageRate,
                                               skill.m_BulletCount,
                                               skill.m_AngleOffset,
                                               skill.m_ForceDmgAttType,
                                               skill.m_ForceDmgAddRate,
                                               skill.m_ForceDebuffTime,
                                               EnumDefine.AttackerType.MonSkill,
                                               0,
                                               EnumDefine.AttackedEffT.None,
                                               EnumDefine.AttackerEffType.Min,
                                               0);
    }

    /// <summary>
    /// Builds the Attacked message from the spawn skill's own force, damage rate and effect instead
    /// of an attack skill's, then runs on-hit spell triggers for that enemy.
    /// </summary>
    public void OnMonSpawnAttackHit(_BaseCharacter enemy)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy,
                                          m_Warrior018,
                                          m_MonSpawnSkill.m_ForceScalar,
                                          m_MonSpawnSkill.m_DamageRate,
                                          m_MonSpawnSkill.m_AttEffT,
                                          EnumDefine.DmgAttT.None,
                                          0,
                                          0,
                                          0,
                                          EnumDefine.AttackerType.MonSkill,
                                          EnumDefine.AttackerEffType.Min,
                                          0);
        TrigActiveOnHitExSkill(enemy);
    }

    /// <summary>
    /// Picks a random monster id, a count within the skill's range and this monster's Min growth
    /// value for the spawned monsters.
    /// </summary>
    public void OnMonSpawn()
    {
        int idIdx = UnityEngine.Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
        int monId = m_MonSpawnSkill.m_MonIds[idIdx];
        // The +1 makes m_MonCountMax reachable because integer Random.Range excludes its upper
        // bound: min 1 and max 3 give 1, 2 or 3.
        int spawnCount = UnityEngine.Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax + 1);
        int growthLevel = m_Warrior018.GetGrowth(EnumDefine.GrowthT.Min);
        int leftSpace = ObjectManager.m_Monsters.Count - 1;
        // Grades are matched to ids by index, with MonGrade.Min used for any id past the end of
        // m_MonGrades.
        EnumDefine.MonGrade grade = EnumDefine.MonGrade.Min;
        if (idIdx < m_MonSpawnSkill.m_MonGrades.Length)
            grade = m_MonSpawnSkill.m_MonGrades[idIdx];

        if (spawnCount > leftSpace)
        {
            spawnCount -= leftSpace;
            SendObjMsgHelper.SendMsg_CreateMonsters(m_Warrior018.GetName(),
                                                    m_Warrior018.GetName(),
                                                    m_Warrior018.GetBasePos(),
                                                    m_Warrior018.GetDirection(),
                                                    5f,
                                                    monId,
                                                    (int)grade,
                                                    growthLevel,
                                                    spawnCount);
        }
    }

    /// <summary>
    /// After the attack cooldown, priority is spawn, then attack within m_AttackSight, then chase
    /// within m_ChaseSight; a ready spawn still waits for m_CurCoolTime to reach zero because its
    /// check sits behind that gate.
    /// </summary>
    public void Idle_Update(float delta)
    {
        // 스킬 쿨 체크
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0)
            return;

        // 소환 스킬
        if (m_CurMonSpawnCoolTime <= 0 && m_Warrior018.IsPossibleSkill() == true)
        {
            DoSpawn();
            return;
        }

        // 일반 스킬
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior018.m_AttackSight, m_Warrior018.gameObject);
        if (hero != null && m_Warrior018.IsPossibleSkill() == true)
        {
            DoSkill(hero);
            return;
        }

        // 타겟 추격
        hero = PlayHelper.GetNearEnemyHero(m_Warrior018.m_ChaseSight, m_Warrior018.gameObject);
        if (hero != null && m_Warrior018.IsPossibleMoveTo() == true)
        {
            // The re-aim timer starts from zero, so MoveTo_Update waits a full 0.5 before its
            // first re-check.
            m_StateTimer = 0;
            
            // 대상 방향
            Vector3 moveDir = hero.transform.localPosition - m_Warrior018.transform.localPosition;
            // Normalizing makes dotR below the cosine of the angle between facing and target, as
            // long as GetDirection is unit length.
            moveDir.Normalize();
            // 현재 방향
            float dotR = Vector3.Dot(m_Warrior018.GetDirection(), moveDir);
            // Below 0.98 the hero is more than about 11.5 degrees off the facing, so the monster
            // turns in place instead of moving; a hero to the side gives 0 and one behind gives
            // -1, and both turn.
            if (dotR < 0.98f)
            {
                    // Cross(forward, up) points to the monster's left in Unity's left-handed
                    // frame, so a positive dot means the hero is to the left.
                    Vector3 leftDir = Vector3.Cross(m_Warrior018.GetDirection(), Vector3.up);
                    dotR = Vector3.Dot(moveDir, leftDir);
                    // left = true, right = false
                    bool turnType = false;
                    // Only the sign matters: positive turns left, zero or negative turns right, so
                    // a hero exactly behind gives 0 and the monster turns right.
                    if (dotR > 0)
                        turnType = true;
                    SendObjMsgHelper.SendMsg_Turn(m_Warrior018.GetName(),
                                                  m_Warrior018.GetName(),
                                                  m_Warrior018.GetDirection(),
                                                  m_Warrior018.transform.position,
                                                  hero.transform.position,
                                                  turnType,
                                                  0.8f);
                    // Returning here leaves the move to a later tick, when the facing is tested
                    // again.
                    return;
            }
            else
            {
                // The offset is forced to 0, so this monster approaches head-on and never uses a
                // side offset.
                m_ChaseAngle = 0;
                Vector3 movePos = PlayHelper.GetEnemyNearPosition(m_Warrior018.gameObject,
                                                                  hero,
                                                                  m_Warrior018.m_AttackSight,
                                                                  m_ChaseAngle);

                SendObjMsgHelper.SendMsg_MoveTo(m_Warrior018.GetName(),
                                                m_Warrior018.GetName(),
                                                m_Warrior018.gameObject.transform.position,
                                                movePos);
            }
        }
    }

    /// <summary>
    /// Same priorities as Idle_Update without the attack cooldown gate; every 0.5 of accumulated
    /// delta it re-checks the hero and then turns, moves straight on, or sends Idle when no hero is
    /// in chase sight or movement is not possible.
    /// </summary>
    public void MoveTo_Update(float delta)
    {
        // 소환 스킬
        if (m_CurMonSpawnCoolTime <= 0 && m_Warrior018.IsPossibleSkill() == true)
        {
            DoSpawn();
            return;
        }

        // 일반 스킬
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior018.m_AttackSight, m_Warrior018.gameObject);
        if (hero != null && m_Warrior018.IsPossibleSkill() == true)
        {
            DoSkill(hero);
            return;
        }

        // 목표 변경 갱신
        m_StateTimer += delta;
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0;
            hero = PlayHelper.GetNearEnemyHero(m_Warrior018.m_ChaseSight, m_Warrior018.gameObject);
            if (hero != null && m_Warrior018.IsPossibleMoveTo() == true)
            {
                // 대상 방향
                Vector3 moveDir = hero.transform.localPosition - m_Warrior018.transform.localPosition;
                moveDir.Normalize();
                // 현재 방향
                float dotR = Vector3.Dot(m_Warrior018.GetDirection(), moveDir);
                // Same 0.98 alignment test as in Idle_Update; a hero drifting more than about 11.5
                // degrees off the facing during a chase stops the move and sends Turn.
                if (dotR < 0.98f)
                {
                    Vector3 leftDir = Vector3.Cross(m_Warrior018.GetDirection(), Vector3.up);
                    dotR = Vector3.Dot(moveDir, leftDir);
                    // left = true, right = false
                    bool turnType = false;
                    if (dotR > 0)
                        turnType = true;
                    SendObjMsgHelper.SendMsg_Turn(m_Warrior018.GetName(),
                                                  m_Warrior018.GetName(),
                                                  m_Warrior018.GetDirection(),
                                                  m_Warrior018.transform.position,
                                                  hero.transform.position,
                                                  turnType,
                                                  0.8f);
                    return;
                }
                else
                {
                    m_ChaseAngle = 0;
                    Vector3 movePos = PlayHelper.GetEnemyNearPosition(m_Warrior018.gameObject,
                                                                      hero,
                                                                      m_Warrior018.m_AttackSight,
                                                                      m_ChaseAngle);

                    SendObjMsgHelper.SendMsg_MoveTo(m_Warrior018.GetName(),
                                                    m_Warrior018.GetName(),
                                                    m_Warrior018.gameObject.transform.position,
                                                    movePos);
                }
            }
            else
            {
                SendObjMsgHelper.SendMsg_Idle(m_Warrior018.GetName(),
                                              m_Warrior018.GetName(),
                                              m_Warrior018.GetDirection(),
                                              m_Warrior018.transform.position);
            }
        }
    }

    /// <summary>
    /// Waits m_MonSpawnDelay of accumulated delta, then ends the spawn facing the hero returned
    /// within chase sight, or keeping the current facing when none is found.
    /// </summary>
    public void MonSpawn_Update(float delta)
    {
        m_StateTimer += delta;
        if (m_StateTimer >= m_MonSpawnSkill.m_MonSpawnDelay)
        {
            m_StateTimer = 0;
            // Position and direction are read after the delay, so the end message reflects where
            // the monster stands and faces at that moment.
            Vector3 pos = m_Warrior018.transform.position;
            Vector3 dir = m_Warrior018.GetDirection();
            GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior018.m_ChaseSight, m_Warrior018.gameObject);
            if (hero != null)
            {
                dir = hero.transform.position - m_Warrior018.transform.position;
                dir.Normalize();
            }

            // Refilling again here makes the wait count from the end of the spawn: with cooldown
            // 10 and delay 1, the value DoSpawn set has dropped to 9 by now and is put back to 10.
            m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
            SendObjMsgHelper.SendMsg_MonSpawnEnd(m_Warrior018.GetName(),
                                                 m_Warrior018.GetName(),
                                                 dir,
                                                 pos);
        }
    }
}

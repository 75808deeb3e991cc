/*
 * Runs a monster AI that adds a periodic monster spawn on top of the same attack and chase logic.
 * Init caches a regular and a second-phase spawn skill and registers the Idle and MoveTo handlers.
 * UpdateCtrl counts the spawn cooldown down on every tick in any state, while the attack cooldown
 * runs only in Idle_Update. In both handlers a ready spawn comes first and DoSpawn re-arms it,
 * then DoSkill for a hero in attack sight, then a MoveTo toward one in chase sight. OnMonSpawn and
 * On2ndPhaseSpawn turn a spawn skill's ids, grades and count range into a CreateMonsters message.
 */
using System;
using System.Linq;
using UnityEngine;

public class Warrior017_MonCtrl : _MonCtrl
{
    protected Warrior017_Monster m_Warrior017 = null;
    /// <summary>
    /// Side offset picked when a chase starts and reused by every re-aim in MoveTo_Update.
    /// </summary>
    protected float m_ChaseAngle = 0;
    protected float m_CurCoolTime = 0;
    /// <summary>
    /// Regular spawn skill; its cooldown sets when DoSpawn may run, and its ids, grades and count
    /// range feed OnMonSpawn.
    /// </summary>
    protected MonSpawnSkill m_MonSpawnSkill = null;
    /// <summary>
    /// Time until the next regular spawn; UpdateCtrl lowers it and clamps it at zero, and a value
    /// of zero means a spawn is ready.
    /// </summary>
    protected float m_CurMonSpawnCoolTime = 0;
    /// <summary>
    /// Separate spawn skill read only by On2ndPhaseSpawn; no cooldown in this class governs it.
    /// </summary>
    protected MonSpawnSkill m_2ndPhaseSpawnSkill = null;

    public Warrior017_MonCtrl() { } 

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Warrior017 = (Warrior017_Monster)m_OwnerScript;

        m_ChaseAngle = 0;
        // 초기 쿨타임
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
        m_MonSpawnSkill = m_Warrior017.GetMonSpawnSkill();
        // Starting at the full cooldown makes the first spawn wait one whole period after Init
        // instead of firing at once.
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
        m_2ndPhaseSpawnSkill = m_Warrior017.Get2ndPhaseSpawnSkill();

        // 상태 함수 등록
        RegistStateHandler((int)EnumDefine.MonState.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.MonState.MoveTo, MoveTo_Update);
    }

    /// <summary>
    /// Base update runs first; then the spawn cooldown ticks in every state, and the clamp stops a
    /// long wait from driving it below zero.
    /// </summary>
    protected override void UpdateCtrl(float delta)
    {
        base.UpdateCtrl(delta);
        m_CurMonSpawnCoolTime -= delta;
        if (m_CurMonSpawnCoolTime < 0)
            m_CurMonSpawnCoolTime = 0;
    }

    /// <summary>
    /// Two normal slots plus the spell count make up the first draw; a spell is used only for a
    /// draw of 2 or more when IssueSpellExSkill returned one, otherwise a second draw of 0 or 1
    /// picks near attack or bullet shot. Example: with two spells the first draw is 0 to 3, giving
    /// at most a 2 in 4 chance of a spell.
    /// </summary>
    protected void DoSkill(GameObject hero)
    {
        // skill type
        // 0 : near attack, 1 : shoot
        int normalSkillCount = 2;

        // 특수 스킬(액티브 패시브)
        int exSkillCount = m_Warrior017.GetSpellExSkillCount();

        // 스킬 분기
        int rand = UnityEngine.Random.Range(0, normalSkillCount + exSkillCount);

        // 스펠(액티브) 발동 체크
        BaseMonExSkill exSkill = m_Warrior017.IssueSpellExSkill();

        if (rand < normalSkillCount || exSkill == null)
        {
            // Anything other than 0 falls to the shot branch, so both normal skills are equally
            // likely.
            rand = UnityEngine.Random.Range(0, normalSkillCount);
            if (rand == 0)
            {
                RangeAttackSkill skill = m_Warrior017.GetRangeAttackSkill();
                // 공격 쿨타임 적용
                m_CurCoolTime = skill.GetCoolTime();
                // 정면 공격
                SendObjMsgHelper.SendMsg_NearAttack(m_Warrior017.GetName(),
                                                    m_Warrior017.GetName(),
                                                    m_Warrior017.transform.position,
                                                    hero.transform.position,
                                                    0);
            }
            else
            {
                ShootBulletSkill skill = m_Warrior017.GetShootBulletSkill();
                // 공격 쿨타임 적용
                m_CurCoolTime = skill.GetCoolTime();
                // 정면 공격
                SendObjMsgHelper.SendMsg_ShootAttack(m_Warrior017.GetName(),
                                                     m_Warrior017.GetName(),
                                                     m_Warrior017.transform.position,
                                                     hero.transform.position,
                                                     1);
            }
        }
        else
        {
            // A spell gets a fixed cooldown of 3 and is recorded in m_CurSpellSkill before its
            // effect id is sent.
            m_CurCoolTime = 3f;
            m_CurSpellSkill = exSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior017.GetName(),
                                                m_Warrior017.GetName(),
                                                BaseMonExSkill.GetHitEffId(exSkill));
        }
    }

    /// <summary>
    /// Re-arms the spawn cooldown as the spawn starts, then sends only MonSpawnStart with the
    /// current facing and position; no monsters are requested here.
    /// </summary>
    protected void DoSpawn()
    {
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
        SendObjMsgHelper.SendMsg_MonSpawnStart(m_Warrior017.GetName(),
                                               m_Warrior017.GetName(),
                                               m_Warrior017.GetDirection(),
                                               m_Warrior017.transform.position);
    }

    public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy,
                                          m_Warrior017,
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
        // than toward the hero.
        Vector3 firePos = m_Warrior017.transform.position + m_Warrior017.GetDirection() * skill.m_PosOffset;
        SendObjMsgHelper.SendMsg_CreateBullets(m_Warrior017.GetName(),
                                               m_Warrior017.GetName(),
                                               m_Warrior017.GetDirection(),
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
    /// Picks one monster id at random and a count within the skill's range, and uses this monster's
    /// Min growth value for the spawned monsters.
    /// </summary>
    public void OnMonSpawn()
    {
        int idIdx = UnityEngine.Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
        int monId = m_MonSpawnSkill.m_MonIds[idIdx];
        // The +1 makes m_MonCountMax reachable, since integer Random.Range excludes its upper
        // bound: min 2 and max 4 give 2, 3 or 4.
        int spawnCount = UnityEngine.Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax + 1);
        int growthLevel = m_Warrior017.GetGrowth(EnumDefine.GrowthT.Min);
        int leftSpace = ObjectManager.m_Monsters.Count - 1;
        EnumDefine.MonGrade grade = EnumDefine.MonGrade.Min;
        // Grades match ids by index; when m_MonGrades is shorter than m_MonIds, later ids fall
        // back to MonGrade.Min, e.g. three ids with one grade use Min for indices 1 and 2.
        if (idIdx < m_MonSpawnSkill.m_MonGrades.Length)
            grade = m_MonSpawnSkill.m_MonGrades[idIdx];

        if (spawnCount > leftSpace)
        {
            spawnCount -= leftSpace;
            // The request carries GetBasePos rather than the current position, together with this
            // monster's facing.
            SendObjMsgHelper.SendMsg_CreateMonsters(m_Warrior017.GetName(),
                                                    m_Warrior017.GetName(),
                                                    m_Warrior017.GetBasePos(), 
                                                    m_Warrior017.GetDirection(),
                                                    5f,
                                                    monId,
                                                    (int)grade,
                                                    growthLevel,
                                                    spawnCount);
        }
    }

    /// <summary>
    /// Same steps as OnMonSpawn but drawing ids, grades and counts from m_2ndPhaseSpawnSkill;
    /// neither spawn cooldown is touched.
    /// </summary>
    public void On2ndPhaseSpawn()
    {
        int idIdx = UnityEngine.Random.Range(0, m_2ndPhaseSpawnSkill.m_MonIds.Length);
        int monId = m_2ndPhaseSpawnSkill.m_MonIds[idIdx];
        int spawnCount = UnityEngine.Random.Range(m_2ndPhaseSpawnSkill.m_MonCountMin, m_2ndPhaseSpawnSkill.m_MonCountMax + 1);
        int growthLevel = m_Warrior017.GetGrowth(EnumDefine.GrowthT.Min);
        int leftSpace = ObjectManager.m_Monsters.Count - 1;
        EnumDefine.MonGrade grade = EnumDefine.MonGrade.Min;
        if (idIdx < m_2ndPhaseSpawnSkill.m_MonGrades.Length)
            grade = m_2ndPhaseSpawnSkill.m_MonGrades[idIdx];

        if (spawnCount > leftSpace)
        {
            spawnCount -= leftSpace;
            SendObjMsgHelper.SendMsg_CreateMonsters(m_Warrior017.GetName(),
                                                    m_Warrior017.GetName(),
                                                    m_Warrior017.GetBasePos(),
                                                    m_Warrior017.GetDirection(),
                                                    5f,
                                                    monId,
                                                    (int)grade,
                                                    growthLevel,
                                                    spawnCount);
        }
    }

    /// <summary>
    /// After the attack cooldown, priority is spawn, then attack within m_AttackSight, then chase
    /// within m_ChaseSight. Because the spawn check sits behind the cooldown gate, a ready spawn
    /// still waits in Idle until m_CurCoolTime reaches zero.
    /// </summary>
    public void Idle_Update(float delta)
    {
        // 스킬 쿨 체크
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0)
            return;

        // 소환 스킬
        if (m_CurMonSpawnCoolTime <= 0 && m_Warrior017.IsPossibleSkill() == true)
        {
            DoSpawn();
            return;
        }

        // 일반 스킬
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior017.m_AttackSight, m_Warrior017.gameObject);
        if (hero != null && m_Warrior017.IsPossibleSkill() == true)
        {
            DoSkill(hero);
            return;
        }

        // 추격
        hero = PlayHelper.GetNearEnemyHero(m_Warrior017.m_ChaseSight, m_Warrior017.gameObject);
        if (hero != null && m_Warrior017.IsPossibleMoveTo() == true)
        {
            // Restarting the timer gives MoveTo_Update a full 0.5 before its first re-aim.
            m_StateTimer = 0;
            float[] AngleOffset = { 0, -90f, 90f };
            // Range(0, 3) picks one of the three offsets with equal chance.
            int angRand = UnityEngine.Random.Range(0, AngleOffset.Length);
            m_ChaseAngle = AngleOffset[angRand];

            Vector3 movePos = PlayHelper.GetEnemyNearPosition(m_Warrior017.gameObject,
                                                              hero,
                                                              m_Warrior017.m_AttackSight,
                                                              m_ChaseAngle);

            SendObjMsgHelper.SendMsg_MoveTo(m_Warrior017.GetName(),
                                            m_Warrior017.GetName(),
                                            m_Warrior017.gameObject.transform.position,
                                            movePos);
            return;
        }
    }

    /// <summary>
    /// No attack cooldown gate here: a ready spawn or a hero in attack sight interrupts the chase
    /// on the tick it applies.
    /// </summary>
    public void MoveTo_Update(float delta)
    {
        // 소환 스킬
        if (m_CurMonSpawnCoolTime <= 0 && m_Warrior017.IsPossibleSkill() == true)
        {
            DoSpawn();
            return;
        }

        // 일반 스킬
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior017.m_AttackSight, m_Warrior017.gameObject);
        if (hero != null && m_Warrior017.IsPossibleSkill() == true)
        {
            DoSkill(hero);
            return;
        }

        // 목표 변경 갱신
        m_StateTimer += delta;
        // Re-aims every 0.5 of accumulated delta with the stored m_ChaseAngle, or sends Idle when
        // no hero is in chase sight or movement is not possible.
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0;
            hero = PlayHelper.GetNearEnemyHero(m_Warrior017.m_ChaseSight, m_Warrior017.gameObject);
            if (hero != null && m_Warrior017.IsPossibleMoveTo() == true)
            {
                Vector3 movePos = PlayHelper.GetEnemyNearPosition(m_Warrior017.gameObject,
                                                                  hero,
                                                                  m_Warrior017.m_AttackSight,
                                                                  m_ChaseAngle);

                SendObjMsgHelper.SendMsg_MoveTo(m_Warrior017.GetName(),
                                                m_Warrior017.GetName(),
                                                m_Warrior017.gameObject.transform.position,
                                                movePos);
            }
            else
            {
                SendObjMsgHelper.SendMsg_Idle(m_Warrior017.GetName(),
                                              m_Warrior017.GetName(),
                                              m_Warrior017.GetDirection(),
                                              m_Warrior017.transform.position);
            }
        }
    }
}

/*
 * Runs one monster's AI as a set of per-state update handlers that Init registers for the Idle,
 * MoveTo and RushAttack states. Idle_Update waits out an attack cooldown, then uses DoSkill when a
 * hero is within attack sight or starts a chase toward one within chase sight, and MoveTo_Update
 * re-aims that chase every 0.5 of accumulated delta. Actions are not carried out here but sent as
 * messages through SendObjMsgHelper, and the public hit and shot methods turn a landed hit or a
 * fired shot into Attacked or CreateBullets messages. While rushing, RushAttack_Update repeats
 * CheckRushAttack at intervals of the rush skill's hit time.
 */
using System;
using System.Linq;
using UnityEngine;


public class Warrior016_MonCtrl : _MonCtrl
{
    protected Warrior016_Monster m_Warrior016 = null;
    /// <summary>
    /// Side offset of 0, -90 or 90 picked when a chase starts; MoveTo_Update reuses it on every
    /// re-aim, so one chase keeps the same offset throughout.
    /// </summary>
    protected float m_ChaseAngle = 0;
    /// <summary>
    /// Time left before Idle_Update may choose another action; it is decreased only in Idle_Update
    /// and reloaded by DoSkill from the chosen skill's cooldown.
    /// </summary>
    protected float m_CurCoolTime = 0;
    /// <summary>
    /// Rush skill cached in Init; its cooldown, hit time, rush time, hit range and damage values
    /// are read by DoSkill, RushAttack_Update, CheckRushAttack and OnRushAttackHit.
    /// </summary>
    protected RushAttackSkill m_RushAttackSkill = null;

    public Warrior016_MonCtrl() { } 

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        // The cast assumes the owner script is a Warrior016_Monster; any other type throws
        // InvalidCastException here.
        m_Warrior016 = (Warrior016_Monster)m_OwnerScript;

        m_ChaseAngle = 0;
        // 초기 쿨타임
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        // 황소돌격 스킬
        m_RushAttackSkill = m_Warrior016.GetRushAttackSkill();

        // 상태 함수 등록
        RegistStateHandler((int)EnumDefine.MonState.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.MonState.MoveTo, MoveTo_Update);
        RegistStateHandler((int)EnumDefine.MonState.RushAttack, RushAttack_Update);
    }

    /// <summary>
    /// Hit test for one rush interval: the centre is placed range units along the facing, and every
    /// attackable target within range of that centre is hit. Example: monster at the origin facing
    /// (0,0,1) with range 2 gives centre (0,0,2); a hero at (0,0,3.5) is 1.5 away and hit, one at
    /// (2.5,0,0) is about 3.2 away and missed.
    /// </summary>
    protected void CheckRushAttack(float range)
    {
        // 돌격 히트 타겟 체크
        Vector3 atkPos = (m_Warrior016.gameObject.transform.position + m_Warrior016.GetDirection() * range);

        // 피아식별
        for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
        {
            _BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
            if (hero.IsPossibleAttacked() == false)
                continue;
            float dist = Vector3.Distance(atkPos, hero.gameObject.transform.position);
            if (dist > range)
                continue;
            // Each target inside the sphere goes to both the monster's OnRushAttackHit and this
            // controller's, and is hit again on every later interval it is still inside.
            m_Warrior016.OnRushAttackHit(hero);
            OnRushAttackHit(hero);
        }
        // Monsters on the hero team get the same test, so the rush damages them as well.
        for (int i = 0; i < ObjectManager.m_HeroTeamMons.Count; ++i)
        {
            _BaseCharacter monster = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
            if (monster.IsPossibleAttacked() == false)
                continue;
            float dist = Vector3.Distance(atkPos, monster.gameObject.transform.position);
            if (dist > range)
                continue;
            m_Warrior016.OnRushAttackHit(monster);
            OnRushAttackHit(monster);
        }
    }

    /// <summary>
    /// Chooses one action for a hero in attack sight. The first draw runs over three normal slots
    /// plus the spell count; a spell is used only when the draw lands past the normal slots and
    /// IssueSpellExSkill returned one, otherwise a second draw picks near attack, bullet shot or
    /// rush with equal chance. Example: with one spell the first draw is 0 to 3, so at most 1 in 4
    /// picks go to the spell.
    /// </summary>
    protected void DoSkill(GameObject hero)
    {
        // 평타 스킬
        int normalSkillCount = 3;

        // 특수 스킬(액티브 패시브)
        int exSkillCount = m_Warrior016.GetSpellExSkillCount();

        // 스킬 분기
        int rand = UnityEngine.Random.Range(0, normalSkillCount + exSkillCount);

        // 스펠(액티브) 발동 체크
        BaseMonExSkill exSkill = m_Warrior016.IssueSpellExSkill();
        // IssueSpellExSkill has already run before this branch, even when a normal skill ends up
        // chosen.
        if (rand < normalSkillCount || exSkill == null)
        {
            // Integer Random.Range excludes its upper bound, so this yields 0, 1 or 2.
            rand = UnityEngine.Random.Range(0, normalSkillCount);
            if (rand == 0)
            {
                RangeAttackSkill skill = m_Warrior016.GetRangeAttackSkill();
                // 공격 쿨타임 적용
                m_CurCoolTime = skill.GetCoolTime();
                // 정면 공격
                SendObjMsgHelper.SendMsg_NearAttack(m_Warrior016.GetName(),
                                                    m_Warrior016.GetName(),
                                                    m_Warrior016.transform.position,
                                                    hero.transform.position,
                                                    0);
            }
            else if (rand == 1)
            {
                ShootBulletSkill skill = m_Warrior016.GetShootBulletSkill();
                // 공격 쿨타임 적용
                m_CurCoolTime = skill.GetCoolTime();
                // 탄환 발사
                SendObjMsgHelper.SendMsg_ShootAttack(m_Warrior016.GetName(),
                                                     m_Warrior016.GetName(),
                                                     m_Warrior016.transform.position,
                                                     hero.transform.position,
                                                     rand);
            }
            else if (rand == 2)
            {
                m_CurCoolTime = m_RushAttackSkill.GetCoolTime();
                // 스킬 히트 딜레이
                m_StateTimer = m_RushAttackSkill.m_SkillHitTime;
                // 방향
                Vector3 dir = hero.transform.position - m_Warrior016.transform.position;
                // Gives the rush message a unit direction from monster to hero; Unity's Normalize
                // leaves a zero vector when the two positions coincide.
                dir.Normalize();
                // 황소돌격
                SendObjMsgHelper.SendMsg_RushAttack(m_Warrior016.GetName(),
                                                    m_Warrior016.GetName(),
                                                    m_Warrior016.transform.position,
                                                    dir,
                                                    hero.transform.position,
                                                    m_RushAttackSkill.m_RushTime);
            }
        }
        else
        {
            // A spell gets a fixed cooldown of 3 instead of a skill value, and m_CurSpellSkill
            // records which spell was issued.
            m_CurCoolTime = 3f;
            m_CurSpellSkill = exSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Warrior016.GetName(),
                                                m_Warrior016.GetName(),
                                                BaseMonExSkill.GetHitEffId(exSkill));
        }
    }

    /// <summary>
    /// Builds the Attacked message from the given near attack skill's force, damage rate and
    /// effect, then runs the on-hit spell triggers for that enemy.
    /// </summary>
    public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy,
                                          m_Warrior016,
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
        // Muzzle point m_PosOffset along the facing: at the origin facing (1,0,0) with offset 1.5
        // it is (1.5,0,0).
        Vector3 firePos = m_Warrior016.transform.position + m_Warrior016.GetDirection() * skill.m_PosOffset;
        // Bullets fly along the current facing, not toward the hero; the skill's bullet count and
        // angle offset are passed through unchanged.
        SendObjMsgHelper.SendMsg_CreateBullets(m_Warrior016.GetName(),
                                               m_Warrior016.GetName(),
                                               m_Warrior016.GetDirection(),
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
    /// Same as OnNearAttackHit but with the cached rush skill's values; CheckRushAttack calls it
    /// once per target per interval.
    /// </summary>
    public void OnRushAttackHit(_BaseCharacter enemy)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy,
                                          m_Warrior016,
                                          m_RushAttackSkill.m_ForceScalar,
                                          m_RushAttackSkill.m_DamageRate,
                                          m_RushAttackSkill.m_AttEffT,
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
    /// Priority order is cooldown, then attack within m_AttackSight, then chase within
    /// m_ChaseSight; when none applies the monster stays idle this tick.
    /// </summary>
    public void Idle_Update(float delta)
    {
        // 스킬 쿨 체크
        m_CurCoolTime -= delta;
        // Example: a cooldown of 0.5 with delta 0.25 leaves 0.25 and returns on the first tick,
        // then reaches 0 and passes on the second.
        if (m_CurCoolTime > 0)
            return;

        // 스킬 체크
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior016.m_AttackSight, m_Warrior016.gameObject);
        if (hero != null && m_Warrior016.IsPossibleSkill() == true)
        {
            DoSkill(hero);
            return;
        }

        // 추격
        hero = PlayHelper.GetNearEnemyHero(m_Warrior016.m_ChaseSight, m_Warrior016.gameObject);
        if (hero != null && m_Warrior016.IsPossibleMoveTo() == true)
        {
            // The re-aim timer restarts from zero, so MoveTo_Update's first re-aim comes after a
            // full 0.5.
            m_StateTimer = 0;
            float[] AngleOffset = { 0, -90f, 90f };
            // Range(0, 3) picks index 0, 1 or 2 with equal chance, one entry of the offset table.
            int angRand = UnityEngine.Random.Range(0, AngleOffset.Length);
            m_ChaseAngle = AngleOffset[angRand];

            Vector3 movePos = PlayHelper.GetEnemyNearPosition(m_Warrior016.gameObject,
                                                              hero,
                                                              m_Warrior016.m_AttackSight,
                                                              m_ChaseAngle);

            SendObjMsgHelper.SendMsg_MoveTo(m_Warrior016.GetName(),
                                            m_Warrior016.GetName(),
                                            m_Warrior016.gameObject.transform.position,
                                            movePos);
            return;
        }
    }

    /// <summary>
    /// No cooldown gate here, so a hero coming into attack sight during a chase gets DoSkill at
    /// once even while m_CurCoolTime is still positive.
    /// </summary>
    public void MoveTo_Update(float delta)
    {
        GameObject hero = PlayHelper.GetNearEnemyHero(m_Warrior016.m_AttackSight, m_Warrior016.gameObject);
        // 스킬 체크
        if (hero != null && m_Warrior016.IsPossibleSkill() == true)
        {
            DoSkill(hero);
            return;
        }

        // 목표 변경 갱신
        m_StateTimer += delta;
        // Re-aims only once 0.5 of delta has built up, about every 30 ticks at 1/60 per tick;
        // losing the hero from chase sight or being unable to move sends Idle instead.
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0;
            hero = PlayHelper.GetNearEnemyHero(m_Warrior016.m_ChaseSight, m_Warrior016.gameObject);
            if (hero != null && m_Warrior016.IsPossibleMoveTo() == true)
            {
                Vector3 movePos = PlayHelper.GetEnemyNearPosition(m_Warrior016.gameObject,
                                                                  hero,
                                                                  m_Warrior016.m_AttackSight,
                                                                  m_ChaseAngle);

                SendObjMsgHelper.SendMsg_MoveTo(m_Warrior016.GetName(),
                                                m_Warrior016.GetName(),
                                                m_Warrior016.gameObject.transform.position,
                                                movePos);
            }
            else
            {
                SendObjMsgHelper.SendMsg_Idle(m_Warrior016.GetName(),
                                              m_Warrior016.GetName(),
                                              m_Warrior016.GetDirection(),
                                              m_Warrior016.transform.position);
            }
        }
    }

    /// <summary>
    /// Runs a hit check each time the timer reaches m_SkillHitTime, then restarts it; with hit time
    /// 0.5 and delta 0.25 a check falls on every second tick for as long as this state lasts.
    /// </summary>
    public void RushAttack_Update(float delta)
    {
        m_StateTimer += delta;
        if (m_StateTimer >= m_RushAttackSkill.m_SkillHitTime)
        {
            m_StateTimer = 0;
            CheckRushAttack(m_RushAttackSkill.m_HitRange);
        }
    }
}

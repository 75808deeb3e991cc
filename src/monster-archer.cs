/*
 * Five archer monster controllers built on _MonCtrl, each driven by per-state update callbacks
 * that Init registers with RegistStateHandler. In the idle state a controller counts down its
 * cooldown, then attacks a hero inside m_AttackSight or starts walking toward one inside
 * m_ChaseSight. In the move state it can attack every tick and re-aims its walk every 0.5 s, or
 * sends itself back to idle. DoSkill picks an attack, sets the next cooldown and sends a message,
 * and the On* callbacks later turn skill data into bullet or damage messages. Archer003 and
 * Archer005 also have a repeat-attack state that switches a box collider on and off at a fixed
 * interval, and they share m_StateTimer with the move logic.
 */
using UnityEngine;
using System;
using static EnumDefine;

/// <summary>
/// Archer with one normal shooting attack plus the owner's ex skills, using idle and move states.
/// </summary>
public class Archer001_MonCtrl :  _MonCtrl
{
    protected Archer001_Monster m_Archer001;
    /// <summary>
    /// Side offset passed to GetEnemyNearPosition; it is picked when the move starts from
    /// Idle_Update and kept for every rescan in MoveTo_Update, so the archer keeps approaching from
    /// the same side.
    /// </summary>
    protected float m_ChaseAngle;
    /// <summary>
    /// Seconds left before Idle_Update may attack; only Idle_Update counts it down, and DoSkill
    /// sets it again.
    /// </summary>
    protected float m_CurCoolTime;

    /// <summary>
    /// The cast throws InvalidCastException if the owner script is not an Archer001_Monster.
    /// </summary>
    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);
        m_Archer001 = (Archer001_Monster)m_OwnerScript;
        m_ChaseAngle = 0.0f;
        // The first attack from idle waits this long, because Idle_Update returns early while the
        // value is above zero.
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
        //정지상 상태
        RegistStateHandler((int)MonBaseState.IDLE, Idle_Update);
        //걸어가는 상태
        RegistStateHandler((int)MonBaseState.MOVETO, MoveTo_Update);
    }

    /// <summary>
    /// Rolls a uniform integer in [0, 1 + exCount), where the upper bound is exclusive. With 2 ex
    /// skills the roll is 0, 1 or 2, and only 0 picks the normal shot. IssueSpellExSkill is called
    /// whatever the roll is.
    /// </summary>
    protected void DoSkill(GameObject hero)
    {
        int spellNomalCount = 1;
        int spellExCount = m_Archer001.GetSpellExSkillCount();
        int attackType = UnityEngine.Random.Range(0, spellNomalCount + spellExCount);
        BaseMonExSkill exSkill = m_Archer001.IssueSpellExSkill();
        // A null ex skill falls back to the normal shot, so an ex roll never leaves the monster
        // without an attack.
        if (attackType < spellNomalCount || exSkill == null)
        {
            attackType = (int)StageMonSkillType.NORMAL;
            // The normal shot's cooldown comes from the monster's skill data.
            m_CurCoolTime = m_Archer001.GetMonsterSkill().GetCoolTime();
            SendObjMsgHelper.SendMsg_ShootAttack(m_Archer001.GetName(), m_Archer001.GetName(), m_Archer001.transform.position, hero.transform.position, attackType);
        }
        else
        {
            // Every ex skill uses a fixed 3 s cooldown. m_CurSpellSkill keeps the chosen skill for
            // the handler of the spell message.
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = exSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Archer001.GetName(), m_Archer001.GetName(), BaseMonExSkill.GetHitEffId(exSkill));
        }
        
    }

    public void OnShootAttack(ShootBulletSkill skill)
    {
        // Pushes the spawn point forward along the facing. For example, position (0,0,0),
        // direction (0,0,1) and m_PosOffset 1.5 give (0,0,1.5).
        Vector3 srcPos = m_Archer001.transform.position + (m_Archer001.GetDirection() * skill.m_PosOffset);
        SendObjMsgHelper.SendMsg_CreateBullets(m_Archer001.GetName(), m_Archer001.GetName(), m_Archer001.GetDirection(),
            srcPos, skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate,
            skill.m_ForceDebuffTime, AttackerType.MonSkill, 0.0f, AttackedEffT.None, AttackerEffType.Min, 0.0f);
    }

    //정지상 상태
	public void Idle_Update(float delta)
    {
        // The value keeps falling below zero. Once it is at or below zero the hero scans run on
        // every tick until DoSkill resets it.
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0.0f) return;
        //주변에 스킬 체크
        GameObject nearHero = PlayHelper.GetNearEnemyHero(m_Archer001.m_AttackSight, m_Archer001.gameObject);
        // If a hero is in attack sight but IsPossibleSkill is false, the code goes on to try
        // chasing instead.
        if (nearHero != null)
        {
            if (m_Archer001.IsPossibleSkill())
            {
                DoSkill(nearHero);
                return;
            }
        }
        //주변에 탐지 체크
        nearHero = PlayHelper.GetNearEnemyHero(m_Archer001.m_ChaseSight, m_Archer001.gameObject);
        if (nearHero != null)
        {
            if (m_Archer001.IsPossibleMoveTo())
            {
                // Resetting the shared timer makes the first rescan in MoveTo_Update happen 0.5 s
                // after the move starts.
                m_StateTimer = 0.0f;
                // Each of the three angles has a one-in-three chance, since the int Range excludes
                // its upper bound.
                float[] angles = new float[] { 0.0f, -90.0f, 90.0f };
                int index = UnityEngine.Random.Range(0, angles.Length);
                m_ChaseAngle = angles[index];
                Vector3 targetPos = PlayHelper.GetEnemyNearPosition( m_Archer001.gameObject, nearHero, m_Archer001.m_AttackSight, m_ChaseAngle );
                SendObjMsgHelper.SendMsg_MoveTo(m_Archer001.GetName(), m_Archer001.GetName(), m_Archer001.transform.position, targetPos);
                return;
            }
        }
	}
    //이동하는 상태
    public void MoveTo_Update(float delta)
    {
        // This attack check does not read m_CurCoolTime, so a walking archer attacks as soon as a
        // hero enters attack sight and IsPossibleSkill allows it.
        GameObject nearHero = PlayHelper.GetNearEnemyHero(m_Archer001.m_AttackSight, m_Archer001.gameObject);
        if (nearHero != null)
        {
            if (m_Archer001.IsPossibleSkill())
            {
                DoSkill(nearHero);
                return;
            }
        }
        //0.5초마다 한번씩 주변을 탐색하기 위해
        m_StateTimer += delta;
        // Limits the chase-sight scan to one every half second. At 60 fps about 30 ticks pass
        // between scans.
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;
            //주변에 탐지 체크
            nearHero = PlayHelper.GetNearEnemyHero(m_Archer001.m_ChaseSight, m_Archer001.gameObject);
            if (nearHero != null)
            {
                if (m_Archer001.IsPossibleMoveTo())
                {
                    // Reuses the m_ChaseAngle picked in Idle_Update, so the target position tracks
                    // the moving hero from the same side.
                    Vector3 targetPos = PlayHelper.GetEnemyNearPosition(m_Archer001.gameObject, nearHero, m_Archer001.m_AttackSight, m_ChaseAngle);
                    SendObjMsgHelper.SendMsg_MoveTo(m_Archer001.GetName(), m_Archer001.GetName(), m_Archer001.transform.position, targetPos);
                    return;
                }
            }

            //주위에 몬스터가 없으면 그냥 멈추어 있기
            SendObjMsgHelper.SendMsg_Idle(m_Archer001.GetName(), m_Archer001.GetName(), m_Archer001.GetDirection(), m_Archer001.transform.position);
        }
    }
}

/// <summary>
/// Archer with two normal shooting skills plus ex skills; the state logic is the same as
/// Archer001_MonCtrl.
/// </summary>
public class Archer002_MonCtrl :  _MonCtrl
{
    protected Archer002_Monster m_Archer002;
    protected float m_ChaseAngle;
    protected float m_CurCoolTime;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);
        // Throws InvalidCastException if the owner script is not an Archer002_Monster.
        m_Archer002 = (Archer002_Monster)m_OwnerScript;
        m_ChaseAngle = 0.0f;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
        //정지상 상태
        RegistStateHandler((int)MonBaseState.IDLE, Idle_Update);
        //걸어가는 상태
        RegistStateHandler((int)MonBaseState.MOVETO, MoveTo_Update);
    }

    protected void DoSkill(GameObject hero)
    {
        // Two normal skills. With 1 ex skill the first roll is 0, 1 or 2, and 0 or 1 leads to a
        // normal attack.
        int spellNomalCount = 2;
        int spellExCount = m_Archer002.GetSpellExSkillCount();
        int attackType = UnityEngine.Random.Range(0, spellNomalCount + spellExCount);
        BaseMonExSkill exSkill = m_Archer002.IssueSpellExSkill();
        // Falls back to a normal attack when the roll is below 2 or no ex skill was issued.
        if (attackType < spellNomalCount || exSkill == null)
        {
            // Rerolls among the normal skills, so which shot is used does not depend on the first
            // roll. Each has a 50% chance.
            attackType = UnityEngine.Random.Range(0, spellNomalCount);
            // The cooldown comes from the chosen skill's own data, and the index is also sent as
            // the attack type.
            MonsterSkill skill = m_Archer002.GetMonsterSkill(attackType);
            m_CurCoolTime = skill.GetCoolTime();
            SendObjMsgHelper.SendMsg_ShootAttack(m_Archer002.GetName(), m_Archer002.GetName(), m_Archer002.transform.position, hero.transform.position, attackType);
        }
        else
        {
            // Ex skills use a fixed 3 s cooldown.
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = exSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Archer002.GetName(), m_Archer002.GetName(), BaseMonExSkill.GetHitEffId(exSkill));
        }
    }

    public void OnShootAttack(ShootBulletSkill skill)
    {
        // The spawn point is offset along the facing by m_PosOffset, as in Archer001_MonCtrl.
        Vector3 srcPos = m_Archer002.transform.position + (m_Archer002.GetDirection() * skill.m_PosOffset);
        SendObjMsgHelper.SendMsg_CreateBullets(m_Archer002.GetName(), m_Archer002.GetName(), m_Archer002.GetDirection(),
            srcPos, skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate,
            skill.m_ForceDebuffTime, AttackerType.MonSkill, 0.0f, AttackedEffT.None, AttackerEffType.Min, 0.0f);
    }

    //정지상 상태
	public void Idle_Update(float delta)
    {
        // The cooldown gate works as in Archer001_MonCtrl.Idle_Update: it counts down, then the
        // scans run every tick.
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0.0f) return;
        //주변에 스킬 체크
        GameObject nearHero = PlayHelper.GetNearEnemyHero(m_Archer002.m_AttackSight, m_Archer002.gameObject);
        if (nearHero != null)
        {
            if (m_Archer002.IsPossibleSkill())
            {
                DoSkill(nearHero);
                return;
            }
        }
        //주변에 탐지 체크
        nearHero = PlayHelper.GetNearEnemyHero(m_Archer002.m_ChaseSight, m_Archer002.gameObject);
        if (nearHero != null)
        {
            if (m_Archer002.IsPossibleMoveTo())
            {
                // Resets the shared timer so the first move rescan comes 0.5 s after the move
                // starts.
                m_StateTimer = 0.0f;
                float[] angles = new float[] { 0.0f, -90.0f, 90.0f };
                int index = UnityEngine.Random.Range(0, angles.Length);
                m_ChaseAngle = angles[index];
                Vector3 targetPos = PlayHelper.GetEnemyNearPosition( m_Archer002.gameObject, nearHero, m_Archer002.m_AttackSight, m_ChaseAngle );
                SendObjMsgHelper.SendMsg_MoveTo(m_Archer002.GetName(), m_Archer002.GetName(), m_Archer002.transform.position, targetPos);
                return;
            }
        }
	}
    //이동하는 상태
    public void MoveTo_Update(float delta)
    {
        // The move-state attack ignores m_CurCoolTime.
        GameObject nearHero = PlayHelper.GetNearEnemyHero(m_Archer002.m_AttackSight, m_Archer002.gameObject);
        if (nearHero != null)
        {
            if (m_Archer002.IsPossibleSkill())
            {
                DoSkill(nearHero);
                return;
            }
        }
        //0.5초마다 한번씩 주변을 탐색하기 위해
        m_StateTimer += delta;
        // Rescans chase sight every 0.5 s and reuses m_ChaseAngle from idle.
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;
            //주변에 탐지 체크
            nearHero = PlayHelper.GetNearEnemyHero(m_Archer002.m_ChaseSight, m_Archer002.gameObject);
            if (nearHero != null)
            {
                if (m_Archer002.IsPossibleMoveTo())
                {
                    Vector3 targetPos = PlayHelper.GetEnemyNearPosition( m_Archer002.gameObject, nearHero, m_Archer002.m_AttackSight, m_ChaseAngle );
                    SendObjMsgHelper.SendMsg_MoveTo(m_Archer002.GetName(), m_Archer002.GetName(), m_Archer002.transform.position, targetPos);
                    return;
                }
            }
            //주위에 몬스터가 없으면 그냥 멈추어 있기
            SendObjMsgHelper.SendMsg_Idle(m_Archer002.GetName(), m_Archer002.GetName(), m_Archer002.GetDirection(), m_Archer002.transform.position);
        }
    }
}

/// <summary>
/// Archer whose two normal attacks are a bullet shot and a repeat attack; the repeat attack has its
/// own state that pulses a hit box.
/// </summary>
public class Archer003_MonCtrl :  _MonCtrl
{
	protected Archer003_Monster m_Archer003;
    protected float m_ChaseAngle;
    protected float m_CurCoolTime;
    /// <summary>
    /// Taken from the owner in Init and used by DoSkill, OnRepeatAttackHit and RepeatAttack_Update.
    /// </summary>
    protected RepeatAttackSkill m_RepeatAttackSkill;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);
        m_Archer003 = (Archer003_Monster)m_OwnerScript;
        m_ChaseAngle = 0.0f;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
        
        // Read once here, so later calls use this same skill object.
        m_RepeatAttackSkill = m_Archer003.GetRepeatAttackSkill();
        RegistStateHandler((int)MonBaseState.IDLE, Idle_Update);
        RegistStateHandler((int)MonBaseState.MOVETO, MoveTo_Update);
        // Adds a third state on top of idle and move.
        RegistStateHandler((int)MonBaseState.REPEATATTACK, RepeatAttack_Update);
    }

    protected void DoSkill(GameObject hero)
    {
        int spellNormalCount = 2;
        int expSpellCount = m_Archer003.GetSpellExSkillCount();

        // The roll is in [0, 2 + exCount), where the upper bound is exclusive.
        int attackType = UnityEngine.Random.Range(0, spellNormalCount+expSpellCount);
        BaseMonExSkill exSkill = m_Archer003.IssueSpellExSkill();
        // A roll below 2 or a null issued ex skill leads to one of the two normal attacks.
        if (attackType < spellNormalCount || exSkill == null)
        {
            // Rerolls 0 or 1. The value equal to StageMonSkillType.NORMAL shoots, and any other
            // value does the repeat attack.
            attackType = UnityEngine.Random.Range(0, spellNormalCount);
            if (attackType == (int)StageMonSkillType.NORMAL)
            {
                ShootBulletSkill skill = m_Archer003.GetShootBulletSkill();
                m_CurCoolTime = skill.GetCoolTime();
                SendObjMsgHelper.SendMsg_ShootAttack(m_Archer003.GetName(), m_Archer003.GetName(), m_Archer003.transform.position, hero.transform.position, attackType);
            }
            else
            {
                // The repeat attack's cooldown comes from its skill data.
                m_CurCoolTime = m_RepeatAttackSkill.GetCoolTime();
                // Starting the timer at m_SkillHitTime makes the first RepeatAttack_Update tick
                // reach the threshold and toggle the collider at once.
                m_StateTimer = m_RepeatAttackSkill.m_SkillHitTime;
                // Unit direction toward the hero. Unity's Normalize gives a zero vector if the two
                // positions coincide.
                Vector3 heroDir = hero.transform.position - m_Archer003.transform.position;
                heroDir.Normalize();

                SendObjMsgHelper.SendMsg_RepeatAttack(m_Archer003.GetName(), m_Archer003.GetName(),
                m_Archer003.transform.position, heroDir, hero.transform.position, m_RepeatAttackSkill.m_RepeatTime);
            }
        }
        else
        {
            // Ex skills use a fixed 3 s cooldown.
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = exSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Archer003.GetName(), m_Archer003.GetName(), BaseMonExSkill.GetHitEffId(exSkill));
        }
    }

    public void OnShootAttack(ShootBulletSkill skill)
    {
        // The spawn point is offset along the facing by m_PosOffset.
        Vector3 srcPos = m_Archer003.transform.position + (m_Archer003.GetDirection() * skill.m_PosOffset);
        SendObjMsgHelper.SendMsg_CreateBullets(m_Archer003.GetName(), m_Archer003.GetName(), m_Archer003.GetDirection(),
            srcPos, skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate,
            skill.m_ForceDebuffTime, AttackerType.MonSkill, 0.0f, AttackedEffT.None, AttackerEffType.Min, 0.0f);
    }

    /// <summary>
    /// Called for each enemy the repeat-attack collider hits. It sends damage using the repeat
    /// skill's force, rate and effect values, tagged as a monster skill.
    /// </summary>
    public void OnRepeatAttackHit(_BaseCharacter enemy)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy, m_Archer003, m_RepeatAttackSkill.m_ForceScalar, 
            m_RepeatAttackSkill.m_DamageRate, m_RepeatAttackSkill.m_AttEffT, m_RepeatAttackSkill.m_ForceDmgAttType, m_RepeatAttackSkill.m_ForceDmgAddRate,
            m_RepeatAttackSkill.m_ForceDebuffTime, 0.0f, AttackerType.MonSkill, AttackerEffType.Min, 0.0f);

        // Runs after the damage message, so on-hit ex skills fire after the hit is sent.
        TrigActiveOnHitExSkill(enemy);
    }


    //정지상 상태
	public void Idle_Update(float delta)
    {
        // Cooldown gate as in the other archers; the scans start once the value is at or below
        // zero.
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0.0f) return;
        //주변에 스킬 체크
        GameObject nearHero = PlayHelper.GetNearEnemyHero(m_Archer003.m_AttackSight, m_Archer003.gameObject);
        if (nearHero != null)
        {
            if (m_Archer003.IsPossibleSkill())
            {
                DoSkill(nearHero);
                return;
            }
        }
        //주변에 탐지 체크
        nearHero = PlayHelper.GetNearEnemyHero(m_Archer003.m_ChaseSight, m_Archer003.gameObject);
        if (nearHero != null)
        {
            if (m_Archer003.IsPossibleMoveTo())
            {
                // Resets the shared timer so the first move rescan is 0.5 s later.
                m_StateTimer = 0.0f;
                float[] angles = new float[] { 0.0f, -90.0f, 90.0f };
                int index = UnityEngine.Random.Range(0, angles.Length);
                m_ChaseAngle = angles[index];
                Vector3 targetPos = PlayHelper.GetEnemyNearPosition( m_Archer003.gameObject, nearHero, m_Archer003.m_AttackSight, m_ChaseAngle );
                SendObjMsgHelper.SendMsg_MoveTo(m_Archer003.GetName(), m_Archer003.GetName(), m_Archer003.transform.position, targetPos);
                return;
            }
        }
	}
    //이동하는 상태
    public void MoveTo_Update(float delta)
    {
        // The move-state attack ignores m_CurCoolTime.
        GameObject nearHero = PlayHelper.GetNearEnemyHero(m_Archer003.m_AttackSight, m_Archer003.gameObject);
        if (nearHero != null)
        {
            if (m_Archer003.IsPossibleSkill())
            {
                DoSkill(nearHero);
                return;
            }
        }
        //0.5초마다 한번씩 주변을 탐색하기 위해
        m_StateTimer += delta;
        // Rescans chase sight every 0.5 s, keeping the same m_ChaseAngle.
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;
            //주변에 탐지 체크
            nearHero = PlayHelper.GetNearEnemyHero(m_Archer003.m_ChaseSight, m_Archer003.gameObject);
            if (nearHero != null)
            {
                if (m_Archer003.IsPossibleMoveTo())
                {
                    Vector3 targetPos = PlayHelper.GetEnemyNearPosition( m_Archer003.gameObject, nearHero, m_Archer003.m_AttackSight, m_ChaseAngle );
                    SendObjMsgHelper.SendMsg_MoveTo(m_Archer003.GetName(), m_Archer003.GetName(), m_Archer003.transform.position, targetPos);
                    return;
                }
            }
            //주위에 몬스터가 없으면 그냥 멈추어 있기
            SendObjMsgHelper.SendMsg_Idle(m_Archer003.GetName(), m_Archer003.GetName(), m_Archer003.GetDirection(), m_Archer003.transform.position);
        }
    }

    /// <summary>
    /// Flips the hit box every m_SkillHitTime seconds. For example, with 0.2 s the box toggles on
    /// the first tick (the timer was preset by DoSkill) and then at about 0.2, 0.4 and 0.6 s, so a
    /// hero is hit only in the intervals when it is enabled.
    /// </summary>
    public void RepeatAttack_Update(float delta)
    {
        m_StateTimer += delta;
        if (m_StateTimer >= m_RepeatAttackSkill.m_SkillHitTime)
        {
            m_StateTimer = 0.0f;
            // Toggling instead of setting a value means the on/off pattern depends on the
            // collider's state when the attack starts.
            m_RepeatAttackSkill.m_BoxCol.enabled = !m_RepeatAttackSkill.m_BoxCol.enabled;
        }
    }
}

/// <summary>
/// Archer whose two normal attacks are a forward shot and bullets dropped from above the hero.
/// </summary>
public class Archer004_MonCtrl : _MonCtrl
{
    protected Archer004_Monster m_Archer004;
    protected float m_ChaseAngle;
    protected float m_CurCoolTime;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);
        // Throws InvalidCastException if the owner script is not an Archer004_Monster.
        m_Archer004 = (Archer004_Monster)m_OwnerScript;
        m_ChaseAngle = 0.0f;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();
        //정지상 상태
        RegistStateHandler((int)MonBaseState.IDLE, Idle_Update);
        //걸어가는 상태
        RegistStateHandler((int)MonBaseState.MOVETO, MoveTo_Update);
    }

    protected void DoSkill(GameObject hero)
    {
        int spellNomalCount = 2;
        int spellExCount = m_Archer004.GetSpellExSkillCount();
        // The roll is in [0, 2 + exCount), and values 0 and 1 lead to normal attacks.
        int attackType = UnityEngine.Random.Range(0, spellNomalCount + spellExCount);
        BaseMonExSkill exSkill = m_Archer004.IssueSpellExSkill();
        if (attackType < spellNomalCount || exSkill == null)
        {
            attackType = UnityEngine.Random.Range(0, spellNomalCount);
            // The 0/1 reroll is matched against NORMAL and NORMAL2. If it equals neither, no
            // message is sent and m_CurCoolTime stays as it was.
            if (attackType == (int)StageMonSkillType.NORMAL)
            {
                ShootBulletSkill skill = m_Archer004.GetShootBulletSkill();
                m_CurCoolTime = skill.GetCoolTime();
                SendObjMsgHelper.SendMsg_ShootAttack(m_Archer004.GetName(), m_Archer004.GetName(), m_Archer004.transform.position, hero.transform.position, attackType);
            }
            else if (attackType == (int)StageMonSkillType.NORMAL2)
            {
                DropBulletSkill skill = m_Archer004.GetDropBulletSkill();
                // The drop attack's cooldown comes from the drop skill's data.
                m_CurCoolTime = skill.GetCoolTime();
                SendObjMsgHelper.SendMsg_DropBulletAttack(m_Archer004.GetName(), m_Archer004.GetName(), m_Archer004.transform.position, hero.transform.position, attackType);
            }
        }
        else
        {
            // Ex skills use a fixed 3 s cooldown.
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = exSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Archer004.GetName(), m_Archer004.GetName(), BaseMonExSkill.GetHitEffId(exSkill));
        }

    }

    public void OnShootAttack(ShootBulletSkill skill)
    {
        // The spawn point is offset along the facing by m_PosOffset.
        Vector3 srcPos = m_Archer004.transform.position + (m_Archer004.GetDirection() * skill.m_PosOffset);
        SendObjMsgHelper.SendMsg_CreateBullets(m_Archer004.GetName(), m_Archer004.GetName(), m_Archer004.GetDirection(),
            srcPos, skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate,
            skill.m_ForceDebuffTime, AttackerType.MonSkill, 0.0f, AttackedEffT.None, AttackerEffType.Min, 0.0f);
    }

    /// <summary>
    /// Creates skill.m_BulletCount bullets that point straight down and start at height 20 around
    /// the hero's position, each one delayed more than the last.
    /// </summary>
    public void OnDropBulletAttack(DropBulletSkill skill)
    {
        // Looks for a hero again using chase sight, which can differ from the hero that triggered
        // the attack. If none is found, nothing drops.
        GameObject nearEnemy = PlayHelper.GetNearEnemyHero(m_Archer004.m_ChaseSight, m_Archer004.gameObject);
        if (nearEnemy == null) return;
        Vector3 srcDir = -Vector3.up;
        Vector3 srcPos = nearEnemy.transform.position;
        float curDelay = 0.1f;
        // Zero or fewer bullets leave the loop without sending anything.
        for (int i = 0; i < skill.m_BulletCount; ++i)
        {
            // The offsets add up, so each bullet lands near the previous one. With m_DropRange 2,
            // the third bullet can be up to 6 units from the hero on x and on z.
            srcPos.x += UnityEngine.Random.Range(-skill.m_DropRange, skill.m_DropRange);
            // Only the height is reset on each pass, and the hero's own y is dropped.
            srcPos.y = 20.0f;
            srcPos.z += UnityEngine.Random.Range(-skill.m_DropRange, skill.m_DropRange);

            SendObjMsgHelper.SendMsg_CreateBullet(m_Archer004.GetName(), m_Archer004.GetName(), srcDir,
                srcPos, skill.m_BulletId, skill.m_DamageRate, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate,
                skill.m_ForceDebuffTime, curDelay, 1.0f, AttackerType.MonSkill, 0.0f, AttackedEffT.None, AttackerEffType.Min, 0.0f);

            // Delays grow in steps. With m_DropDelay 0.2 the bullets start at 0.1, 0.3 and 0.5 s.
            curDelay += skill.m_DropDelay;
        }
    }

    //정지상 상태
    public void Idle_Update(float delta)
    {
        // Cooldown gate; the scans run once the value is at or below zero.
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0.0f) return;
        //주변에 스킬 체크
        GameObject nearHero = PlayHelper.GetNearEnemyHero(m_Archer004.m_AttackSight, m_Archer004.gameObject);
        if (nearHero != null)
        {
            if (m_Archer004.IsPossibleSkill())
            {
                DoSkill(nearHero);
                return;
            }
        }
        //주변에 탐지 체크
        nearHero = PlayHelper.GetNearEnemyHero(m_Archer004.m_ChaseSight, m_Archer004.gameObject);
        if (nearHero != null)
        {
            if (m_Archer004.IsPossibleMoveTo())
            {
                // Resets the shared timer so the first move rescan is 0.5 s later.
                m_StateTimer = 0.0f;
                float[] angles = new float[] { 0.0f, -90.0f, 90.0f };
                int index = UnityEngine.Random.Range(0, angles.Length);
                m_ChaseAngle = angles[index];
                Vector3 targetPos = PlayHelper.GetEnemyNearPosition(m_Archer004.gameObject, nearHero, m_Archer004.m_AttackSight, m_ChaseAngle);
                SendObjMsgHelper.SendMsg_MoveTo(m_Archer004.GetName(), m_Archer004.GetName(), m_Archer004.transform.position, targetPos);
                return;
            }
        }
    }
    //이동하는 상태
    public void MoveTo_Update(float delta)
    {
        // The move-state attack ignores m_CurCoolTime.
        GameObject nearHero = PlayHelper.GetNearEnemyHero(m_Archer004.m_AttackSight, m_Archer004.gameObject);
        if (nearHero != null)
        {
            if (m_Archer004.IsPossibleSkill())
            {
                DoSkill(nearHero);
                return;
            }
        }
        //0.5초마다 한번씩 주변을 탐색하기 위해
        m_StateTimer += delta;
        // Rescans chase sight every 0.5 s, keeping the same m_ChaseAngle.
        if (m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;
            //주변에 탐지 체크
            nearHero = PlayHelper.GetNearEnemyHero(m_Archer004.m_ChaseSight, m_Archer004.gameObject);
            if (nearHero != null)
            {
                if (m_Archer004.IsPossibleMoveTo())
                {
                    Vector3 targetPos = PlayHelper.GetEnemyNearPosition(m_Archer004.gameObject, nearHero, m_Archer004.m_AttackSight, m_ChaseAngle);
                    SendObjMsgHelper.SendMsg_MoveTo(m_Archer004.GetName(), m_Archer004.GetName(), m_Archer004.transform.position, targetPos);
                    return;
                }
            }

            //주위에 몬스터가 없으면 그냥 멈추어 있기
            SendObjMsgHelper.SendMsg_Idle(m_Archer004.GetName(), m_Archer004.GetName(), m_Archer004.GetDirection(), m_Archer004.transform.position);
        }
    }
}

/// <summary>
/// Stationary archer: it only idles and does a rotating repeat attack, and it never chases.
/// </summary>
public class Archer005_MonCtrl : _MonCtrl
{
    protected Archer005_Monster m_Archer005;
    protected float m_ChaseAngle;
    protected float m_CurCoolTime;
    protected RotRepeatAttackSkill m_RotRepeatAttackSkill;
    /// <summary>
    /// Direction for the next PINGPONG sweep. It starts true in Init and is flipped by each
    /// PINGPONG DoSkill.
    /// </summary>
    protected bool m_bPingpongFoward;

    /// <summary>
    /// m_CurCoolTime is not set here, so in a new instance it starts at 0 unless SetCurCoolTime is
    /// called, and the first scan can happen on the first idle tick.
    /// </summary>
    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);
        m_Archer005 = (Archer005_Monster)m_OwnerScript;
        m_ChaseAngle = 0.0f;
        m_bPingpongFoward = true;

        // Read once and shared by DoSkill, OnRotRepeatAttackHit and RotRepeatAttack_Update.
        m_RotRepeatAttackSkill = m_Archer005.GetRotRepeatAttackSkill();
        RegistStateHandler((int)MonBaseState.IDLE, Idle_Update);
        RegistStateHandler((int)MonBaseState.ROTREPEATATTACK, RotRepeatAttack_Update);
    }

    /// <summary>
    /// Lets other code set the wait before the next idle attack.
    /// </summary>
    public void SetCurCoolTime(float time) { m_CurCoolTime = time; }

    protected void DoSkill(GameObject hero)
    {
        // The cooldown is the skill's m_CoolTime field.
        m_CurCoolTime = m_RotRepeatAttackSkill.m_CoolTime;
        // Presetting the timer to the hit time makes the first RotRepeatAttack_Update tick toggle
        // the collider at once.
        m_StateTimer = m_RotRepeatAttackSkill.m_SkillHitTime;

        // Sweeps start from the current local yaw in degrees, which Unity reports in [0, 360).
        float beginRotAngle = m_Archer005.transform.localRotation.eulerAngles.y;
        float targetRotAngle = beginRotAngle;
        // For example, with a yaw of 30 and m_RotOffset 90, FOWARD always targets 120. The next
        // sweep starts wherever the rotation ended, so it keeps turning the same way.
        if (m_RotRepeatAttackSkill.m_RotType == MonRotType.FOWARD)
        {
            targetRotAngle += m_RotRepeatAttackSkill.m_RotOffset;  
        }
        else if (m_RotRepeatAttackSkill.m_RotType == MonRotType.PINGPONG)
        {
            // PINGPONG alternates between adding and subtracting the offset, so the first sweep
            // turns forward and the next turns back.
            if (m_bPingpongFoward)
                targetRotAngle += m_RotRepeatAttackSkill.m_RotOffset;  
            else
                targetRotAngle -= m_RotRepeatAttackSkill.m_RotOffset;

            m_bPingpongFoward = !m_bPingpongFoward;
        }

        // Sends the sweep from the start angle to the target angle over m_RepeatTime along with
        // the current facing.
        SendObjMsgHelper.SendMsg_RotRepeatAttack(m_Archer005.GetName(), m_Archer005.GetName(),
          m_Archer005.transform.position, m_Archer005.GetDirection(), beginRotAngle, targetRotAngle, m_RotRepeatAttackSkill.m_RepeatTime);
    }


    /// <summary>
    /// Called for each enemy the rotating hit box touches. The damage is tagged
    /// AttackerType.TotemAttack, and on-hit ex skills trigger after it.
    /// </summary>
    public void OnRotRepeatAttackHit(_BaseCharacter enemy)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy, m_Archer005, m_RotRepeatAttackSkill.m_ForceScalar,
            m_RotRepeatAttackSkill.m_DamageRate, m_RotRepeatAttackSkill.m_AttEffT, m_RotRepeatAttackSkill.m_ForceDmgAttType, m_RotRepeatAttackSkill.m_ForceDmgAddRate,
            m_RotRepeatAttackSkill.m_ForceDebuffTime, 0.0f, AttackerType.TotemAttack, AttackerEffType.Min, 0.0f);

        TrigActiveOnHitExSkill(enemy);
    }


    //정지상 상태
    public void Idle_Update(float delta)
    {
        // Cooldown gate. Without a move state, a hero only in chase sight is ignored.
        m_CurCoolTime -= delta;
        if (m_CurCoolTime > 0.0f) return;
        //주변에 스킬 체크
        GameObject nearHero = PlayHelper.GetNearEnemyHero(m_Archer005.m_AttackSight, m_Archer005.gameObject);
        if (nearHero != null)
        {
            if (m_Archer005.IsPossibleSkill())
            {
                DoSkill(nearHero);
                return;
            }
        }
    }

    /// <summary>
    /// Flips the rotating hit box every m_SkillHitTime seconds, as in
    /// Archer003_MonCtrl.RepeatAttack_Update.
    /// </summary>
    public void RotRepeatAttack_Update(float delta)
    {
        m_StateTimer += delta;
        if (m_StateTimer >= m_RotRepeatAttackSkill.m_SkillHitTime)
        {
            m_StateTimer = 0.0f;
            m_RotRepeatAttackSkill.m_BoxCol.enabled = !m_RotRepeatAttackSkill.m_BoxCol.enabled;
        }
    }
}

/*
 * Drives one boss-style monster's AI by registering per-state update handlers with the base
 * controller and picking actions from timers and flags. Init collects seven skills from the owning
 * monster into a list sorted by priority values drawn from per-power-level tables. Each frame
 * UpdateCtrl counts down a jump-out timer and a power-up timer, except while the monster is in any
 * of its out-of-arena states. Idle and MoveTo handlers first act on a pending power-up, then on an
 * expired jump-out timer, and only then attack or chase the nearest hero. Jump-outs lead to an
 * OutIdle phase that spawns monsters or, every few jumps, runs a special attack before jumping
 * back in.
 */
using UnityEngine;
using System.Collections.Generic;

public class PosAdvent001_MonCtrl : _MonCtrl
{
    /// <summary>
    /// Per-power-level priority tables, indexed by the clamped power level in RefreshSkillPriority;
    /// a lower value puts the skill earlier in the list DoSkill walks.
    /// </summary>
    public int[] m_RangeAttackSkillPrioritys = new int[(int)EnumDefine.MonAdvPowerLv.Length];
    public int[] m_DoubleShootSkillPrioritys = new int[(int)EnumDefine.MonAdvPowerLv.Length];
    public int[] m_MonCustomSpellSkillPrioritys = new int[(int)EnumDefine.MonAdvPowerLv.Length];
    public int[] m_RushAttackSkillPrioritys = new int[(int)EnumDefine.MonAdvPowerLv.Length];
    public int[] m_RepeatAttackSkillPrioritys = new int[(int)EnumDefine.MonAdvPowerLv.Length];
    /// <summary>
    /// Number of normal jump-outs between special ones; DoJumpOut compares m_AccumJumpOutCnt
    /// against it.
    /// </summary>
    public int m_JumpCntToSpecialAttack;
    /// <summary>
    /// Seconds between jump-outs; Idle_Update and MoveTo_Update trigger a jump-out once
    /// m_JumpOutTimer reaches zero.
    /// </summary>
    public float m_JumpOutCooltimeMax = 10.0f;
    /// <summary>
    /// Seconds per OutIdle tick; each tick either spawns or, after m_OutIdleAttackMax ticks, jumps
    /// back in.
    /// </summary>
    public float m_OutIdleTimeMax = 1.0f;
    public int m_OutIdleAttackMax = 3;

    protected bool m_bPingpongFoward;
    protected PosAdvent001_Monster m_PosAdvent001;
    protected float m_ChaseAngle;

    /// <summary>
    /// Shared attack cooldown, set by whichever skill DoSkill fires and counted down only in
    /// Idle_Update.
    /// </summary>
    protected float m_CurCoolTime;

    protected float m_PowerUpCoolTimeMax;
    protected float m_CurPowerUpCoolTime;

    protected RangeAttackSkill m_RangeAttackSkill;
    protected ShootBulletSkill m_DoubleShootSkill;
    protected MonCustomSpellSkill m_MonCustomSpellSkill;
    protected MonSpawnSkill m_SpawnBombSkill;
    protected RangeAttackSkill m_SpecialAttackSkill;
    protected RushAttackSkill m_RushAttackSkill;
    protected RepeatAttackSkill m_RepeatAttackSkill;

    protected List<MonsterSkill> m_SkillList = new List<MonsterSkill>();

    /// <summary>
    /// Counts down toward zero and is clamped there; reset to m_JumpOutCooltimeMax by DoJumpOut and
    /// DoPoewerUp.
    /// </summary>
    protected float m_JumpOutTimer;
    protected int m_OutIdleAttackCnt;
    protected int m_AccumJumpOutCnt;
    /// <summary>
    /// When set at jump-out, OutIdle runs the special-attack path instead of the spawn loop, and
    /// OnJumpOutEnd creates an extra monster.
    /// </summary>
    protected bool m_bSpecialState;

    /// <summary>
    /// Name of the child monster reported by OnAdventChildMon; empty means none is tracked, which
    /// DoFinishAttack_AllKill checks.
    /// </summary>
    protected string m_ChildObjName;

    /// <summary>
    /// Raised when the power-up timer expires or by OnSpecialAttack; consumed by DoPoewerUp, which
    /// Idle and MoveTo run before anything else.
    /// </summary>
    protected bool m_PowerUpFlag;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);
        // The owner must be a PosAdvent001_Monster; every later step reads skills and power level
        // through this cast reference.
        this.m_PosAdvent001 = (PosAdvent001_Monster)this.m_OwnerScript;
        this.m_ChaseAngle = 0.0f;

        this.m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        // The power-up countdown starts from the KeepUpTime of the monster's current power level.
        this.m_PowerUpCoolTimeMax = FileManager.findPosAdventPowerData(this.m_PosAdvent001.GetPowerLevel()).KeepUpTime;
        this.m_CurPowerUpCoolTime = this.m_PowerUpCoolTimeMax;

        // Each skill is fetched from the owner and added to m_SkillList; RefreshSkillPriority
        // matches list entries back to these fields, so both must be filled first.
        this.m_RangeAttackSkill = this.m_PosAdvent001.GetRangeAttackSkill();
        this.m_SkillList.Add(this.m_RangeAttackSkill);

        this.m_DoubleShootSkill = this.m_PosAdvent001.GetDoubleShootSkill();
        this.m_SkillList.Add(this.m_DoubleShootSkill);

        this.m_MonCustomSpellSkill = this.m_PosAdvent001.GetMonCustomSpellSkill();
        this.m_SkillList.Add(this.m_MonCustomSpellSkill);

        this.m_SpawnBombSkill = this.m_PosAdvent001.GetSpawnBombSkill();
        this.m_SkillList.Add(this.m_SpawnBombSkill);

        this.m_SpecialAttackSkill = this.m_PosAdvent001.GetSpecialAttackSkill();
        this.m_SkillList.Add(this.m_SpecialAttackSkill);

        this.m_RushAttackSkill = this.m_PosAdvent001.GetRushAttackSkill();
        this.m_SkillList.Add(this.m_RushAttackSkill);

        this.m_RepeatAttackSkill = this.m_PosAdvent001.GetRepeatAttackSkill();
        this.m_SkillList.Add(this.m_RepeatAttackSkill);

        // Priorities come from the tables at the current power level; the spawn-bomb and
        // special-attack skills keep whatever priority they already had.
        this.RefreshSkillPriority();

        this.m_SkillList.Sort(delegate(MonsterSkill s1, MonsterSkill s2)
        {
            return s1.m_Priority.CompareTo(s2.m_Priority);
        }
        );

        // The first jump-out can only happen after a full m_JumpOutCooltimeMax of in-arena time.
        this.m_JumpOutTimer = this.m_JumpOutCooltimeMax;
        this.m_AccumJumpOutCnt = 0;
        this.m_bSpecialState = false;

        this.m_ChildObjName = string.Empty;

        this.m_PowerUpFlag = false;

        this.m_bPingpongFoward = true;

        // Only these five states get handlers here; other states, such as the jump states, are
        // driven elsewhere.
        this.RegistStateHandler((int)EnumDefine.StateT.Idle, new StateFunc(this.Idle_Update));
        this.RegistStateHandler((int)EnumDefine.StateT.MoveTo, new StateFunc(this.MoveTo_Update));
        this.RegistStateHandler((int)EnumDefine.StateT.OutIdle, new StateFunc(this.OutIdle_Update));
        this.RegistStateHandler((int)EnumDefine.StateT.RushAttack, new StateFunc(this.RushAttack_Update));
        this.RegistStateHandler((int)EnumDefine.StateT.RepeatAttack, new StateFunc(this.RepeatAttack_Update));
    }

    protected override void UpdateCtrl(float delta)
    {
        // Base update runs first, so state handlers see this frame before the timers below are
        // decremented.
        base.UpdateCtrl(delta);

        this.UpdateJumpOutTimer(delta);
        this.UpdateMonPowerUpTimer(delta);
    }

    /// <summary>
    /// Negative debuffId means the hit carries no on-hit effect; otherwise the monster issues the
    /// matching ex-skill, and a null result is skipped.
    /// </summary>
    public virtual void TrigActiveOnHitExSkill(_BaseCharacter tg, int debuffId)
    {
        if (debuffId < 0)
        {
            return;
        }
        BaseMonExSkill skill = this.m_Monster.IssueActiveOnHitExSkill(debuffId);
        if (skill != null)
        {
            skill.TrigActiveOnHit(tg);
        }
    }
    #region update timer
    private void UpdateJumpOutTimer(float delta)
    {
        // While the monster is in any of the six out-of-arena states (OutWait, JumpOut,
        // JumpOutRepeatAttack, OutIdle, JumpIn, JumpInReturn) the jump-out timer is frozen, so
        // time spent outside never counts toward the next jump-out.
        int state = this.m_PosAdvent001.GetCurState();
        if (state == (int)EnumDefine.StateT.OutWait)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.JumpOut)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.JumpOutRepeatAttack)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.OutIdle)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.JumpIn)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.JumpInReturn)
        {
            return;
        }

        // Clamped at zero so the check in Idle and MoveTo sees exactly 0 rather than a growing
        // negative value.
        this.m_JumpOutTimer -= delta;
        if (this.m_JumpOutTimer < 0.0f)
        {
            this.m_JumpOutTimer = 0.0f;
        }
    }

    private void UpdateMonPowerUpTimer(float delta)
    {
        // Same frozen states as the jump-out timer: the power-up countdown pauses while the
        // monster is out of the arena.
        int state = this.m_PosAdvent001.GetCurState();
        if (state == (int)EnumDefine.StateT.OutWait)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.JumpOut)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.JumpOutRepeatAttack)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.OutIdle)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.JumpIn)
        {
            return;
        }
        else if (state == (int)EnumDefine.StateT.JumpInReturn)
        {
            return;
        }

        // When the countdown passes below zero, the timer is reloaded with the next grade's
        // KeepUpTime and m_PowerUpFlag is set; the power level itself is not changed here. For
        // example, at level 1 the timer reloads with level 2's time, and at the maximum level the
        // clamp reuses the maximum level's time.
        this.m_CurPowerUpCoolTime -= delta;
        if (this.m_CurPowerUpCoolTime >= 0.0f)
        {
            return;
        }
        int nextGrade = m_PosAdvent001.GetPowerLevel() + 1;
        this.m_PowerUpCoolTimeMax = FileManager.findPosAdventPowerData(Mathf.Clamp(nextGrade, 0, GeneralDefine.m_MaxPosAdventPowerLv)).KeepUpTime;
        this.m_CurPowerUpCoolTime = this.m_PowerUpCoolTimeMax;
        this.m_PowerUpFlag = true;
    }
    #endregion


    #region Inteface
    /// <summary>
    /// The test sphere is centred range units ahead of the monster, so with range 2 it covers
    /// targets from the monster's own position out to 4 units along its facing.
    /// </summary>
    protected void CheckRushAttack(float range)
    {
        Vector3 pos = this.m_PosAdvent001.gameObject.transform.position + this.m_PosAdvent001.GetDirection() * range;
        // Heroes and hero-team monsters are scanned separately; those that cannot currently be
        // attacked are skipped, and each one inside the sphere is hit through both the monster and
        // this controller.
        for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
        {
            _BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
            if (!hero.IsPossibleAttacked())
            {
                continue;
            }
            float dist = Vector3.Distance(pos, hero.gameObject.transform.position);
            if (dist <= range)
            {
                // The monster's own OnRushAttackHit runs before this controller's, which sends the
                // damage message and any on-hit debuff.
                this.m_PosAdvent001.OnRushAttackHit(hero);
                this.OnRushAttackHit(hero);
            }
        }

        for (int i = 0; i < ObjectManager.m_HeroTeamMons.Count; ++i)
        {
            _BaseCharacter hero = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
            if (!hero.IsPossibleAttacked())
            {
                continue;
            }
            float dist = Vector3.Distance(pos, hero.gameObject.transform.position);
            if (dist <= range)
            {
                this.m_PosAdvent001.OnRushAttackHit(hero);
                this.OnRushAttackHit(hero);
            }
        }
    }

    /// <summary>
    /// Levels outside the table range are clamped, so a power level of -1 reads index 0 and one
    /// past the end reads the last entry.
    /// </summary>
    public void RefreshSkillPriority()
    {
        int powerLv = this.m_PosAdvent001.GetPowerLevel();
        powerLv = Mathf.Clamp(powerLv, 0, (int)EnumDefine.MonAdvPowerLv.Length - 1);
        // Equals matches each list entry to its skill field, since the list order changes after
        // each sort.
        foreach (MonsterSkill skill in this.m_SkillList)
        {
            if (skill.Equals(this.m_RangeAttackSkill))
            {
                this.m_RangeAttackSkill.SetPriority(this.m_RangeAttackSkillPrioritys[powerLv]);
            }
            else if (skill.Equals(this.m_DoubleShootSkill))
            {
                this.m_DoubleShootSkill.SetPriority(this.m_DoubleShootSkillPrioritys[powerLv]);
            }
            else if (skill.Equals(this.m_MonCustomSpellSkill))
            {
                this.m_MonCustomSpellSkill.SetPriority(this.m_MonCustomSpellSkillPrioritys[powerLv]);
            }
            else if (skill.Equals(this.m_SpawnBombSkill))
            {
                continue;
            }
            else if (skill.Equals(this.m_SpecialAttackSkill))
            {
                continue;
            }
            else if (skill.Equals(this.m_RushAttackSkill))
            {
                this.m_RushAttackSkill.SetPriority(this.m_RushAttackSkillPrioritys[powerLv]);
            }
            else if (skill.Equals(this.m_RepeatAttackSkill))
            {
                this.m_RepeatAttackSkill.SetPriority(this.m_RepeatAttackSkillPrioritys[powerLv]);
            }
        }

        // Ascending sort: a skill with priority 1 is placed before one with priority 5 and is
        // tried first by DoSkill.
        this.m_SkillList.Sort(delegate(MonsterSkill s1, MonsterSkill s2)
        {
            return s1.m_Priority.CompareTo(s2.m_Priority);
        }
        );
    }

    /// <summary>
    /// Walks the priority-sorted list and fires only the first skill whose SelectSkill returns
    /// true, then breaks; if none is selected, nothing is sent and m_CurCoolTime stays as it was.
    /// </summary>
    protected void DoSkill(GameObject hero)
    {
        foreach (MonsterSkill skill in this.m_SkillList)
        {
            if (!skill.SelectSkill())
            {
                continue;
            }
            if (skill.Equals(this.m_RangeAttackSkill))
            {
                // Each branch stores the fired skill's cooldown in m_CurCoolTime and sends the
                // message that switches the monster into that skill's state.
                this.m_CurCoolTime = this.m_RangeAttackSkill.GetCoolTime();
                SendObjMsgHelper.SendMsg_NearAttack(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.transform.position,
                    hero.transform.position, (int)EnumDefine.Anim.Attack1);
            }
            else if (skill.Equals(this.m_DoubleShootSkill))
            {
                this.m_CurCoolTime = this.m_DoubleShootSkill.GetCoolTime();
                SendObjMsgHelper.SendMsg_ShootAttack(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.transform.position,
                    hero.transform.position, (int)EnumDefine.Anim.Attack2);
            }
            else if (skill.Equals(this.m_MonCustomSpellSkill))
            {
                this.m_CurCoolTime = 3.0f;
                // The spell is issued from the skill's data; the spell message is sent only if an
                // ex-skill was actually created, though the cooldown is set either way.
                this.m_CurSpellSkill = this.m_PosAdvent001.IssueSpellExSkillFromData(
                    this.m_MonCustomSpellSkill.m_IsBuff, this.m_MonCustomSpellSkill.m_SubId, this.m_MonCustomSpellSkill.m_KeyId);
                if (this.m_CurSpellSkill != null)
                {
                    SendObjMsgHelper.SendMsg_SpellSkill(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), BaseMonExSkill.GetHitEffId(this.m_CurSpellSkill));
                }
            }
            else if (skill.Equals(this.m_SpawnBombSkill))
            {
            }
            else if (skill.Equals(this.m_SpecialAttackSkill))
            {
            }
            else if (skill.Equals(this.m_RushAttackSkill))
            {
                this.m_CurCoolTime = this.m_RushAttackSkill.GetCoolTime();
                // m_StateTimer is preset to the hit interval so the first RushAttack_Update or
                // RepeatAttack_Update tick fires at once.
                this.m_StateTimer = this.m_RushAttackSkill.m_SkillHitTime;
                // Direction toward the target is normalised before being sent along with the
                // target position and the skill's duration.
                Vector3 dir = hero.transform.position - this.m_PosAdvent001.transform.position;
                dir.Normalize();
                SendObjMsgHelper.SendMsg_RushAttack(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(),
                    this.m_PosAdvent001.transform.position, dir, hero.transform.position, this.m_RushAttackSkill.m_RushTime);
            }
            else if (skill.Equals(this.m_RepeatAttackSkill))
            {
                this.m_CurCoolTime = this.m_RepeatAttackSkill.GetCoolTime();
                this.m_StateTimer = this.m_RepeatAttackSkill.m_SkillHitTime;
                Vector3 dir = hero.transform.position - this.m_PosAdvent001.transform.position;
                dir.Normalize();
                SendObjMsgHelper.SendMsg_RepeatAttack(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(),
                    this.m_PosAdvent001.transform.position, dir, hero.transform.position, this.m_RepeatAttackSkill.m_RepeatTime);
            }
            break;
        }
    }

    protected void DoJumpOut()
    {
        // Resets the out phase: state timer, jump-out cooldown and OutIdle spawn count all start
        // fresh.
        this.m_StateTimer = 0.0f;
        this.m_JumpOutTimer = this.m_JumpOutCooltimeMax;
        this.m_OutIdleAttackCnt = 0;
        // With m_JumpCntToSpecialAttack at 2, the count goes 0→1 and 1→2 on normal jump-outs, and
        // on the third it is at 2, so it resets to 0 and this jump-out is special. With 0, every
        // jump-out is special.
        if (this.m_AccumJumpOutCnt >= this.m_JumpCntToSpecialAttack)
        {
            this.m_AccumJumpOutCnt = 0;
            this.m_bSpecialState = true;
        }
        else
        {
            this.m_AccumJumpOutCnt++;
            this.m_bSpecialState = false;
        }

        // The jump target is stage reference position 0.
        SendObjMsgHelper.SendMsg_JumpOut(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.transform.position,
            StageManager.GetRefPosition(0));
    }
    /// <summary>
    /// Clears the pending flag and restarts the jump-out cooldown, so a jump-out cannot follow
    /// immediately after a power-up.
    /// </summary>
    protected void DoPoewerUp()
    {
        this.m_PowerUpFlag = false;
        this.m_JumpOutTimer = this.m_JumpOutCooltimeMax;
        SendObjMsgHelper.SendMsg_PowerUpAdvent(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.transform.forward,
            this.m_PosAdvent001.transform.position);
    }

    /// <summary>
    /// Only a special jump-out creates one monster at the base position facing -Z, using the
    /// owner's m_DragonHeartMonId and grade at minimum growth.
    /// </summary>
    public void OnJumpOutEnd()
    {
        if (this.m_bSpecialState)
        {
            int growth = this.m_PosAdvent001.GetGrowth(EnumDefine.GrowthT.Min);
            SendObjMsgHelper.SendMsg_CreateMonsters(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetBasePos(),
                -Vector3.forward, 1.0f, this.m_PosAdvent001.m_DragonHeartMonId, (int)this.m_PosAdvent001.m_DragonHeartMonGrade, growth,
                1);
        }
    }

    public override void OnAdventChildMon(_BaseMonster childMon)
    {
        this.m_ChildObjName = childMon.GetName();
    }

    /// <summary>
    /// When the tracked child dies, the OutIdle count is forced to its maximum and the timer reset,
    /// so the next OutIdle tick jumps back in; the special state and any pending power-up are also
    /// dropped.
    /// </summary>
    public override void OnDieChildMon(_BaseMonster childMon)
    {
        if (this.m_ChildObjName == childMon.GetName())
        {
            this.m_OutIdleAttackCnt = this.m_OutIdleAttackMax;
            this.m_StateTimer = 0.0f;
            this.m_bSpecialState = false;
            this.m_PowerUpFlag = false;
        }
    }

    /// <summary>
    /// Damage values come from the given skill, and its m_HitDebuffId is then passed on for an
    /// optional on-hit effect.
    /// </summary>
    public void OnNearAttackHit(_BaseCharacter enemy, RangeAttackSkill skill)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy, this.m_PosAdvent001, skill.m_ForceScalar, skill.m_DamageRate, skill.m_AttEffT,
            EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
            EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

        this.TrigActiveOnHitExSkill(enemy, skill.m_HitDebuffId);
    }
    /// <summary>
    /// One random index selects both the monster id and its grade, so m_MonGrades must be at least
    /// as long as m_MonIds.
    /// </summary>
    public void OnSpawnBomb()
    {
        int mIdx = UnityEngine.Random.Range(0, this.m_SpawnBombSkill.m_MonIds.Length);
        int monID = this.m_SpawnBombSkill.m_MonIds[mIdx];

        int growth = this.m_PosAdvent001.GetGrowth(EnumDefine.GrowthT.Min);
        EnumDefine.MonGrade monGrade = this.m_SpawnBombSkill.m_MonGrades[mIdx];

        // One monster is created at the position of each living hero, facing the boss's current
        // direction.
        for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
        {
            _BaseHero hero = ObjectManager.m_HeroScripts[i];
            if (hero == null || hero.IsDead())
            {
                continue;
            }
            
            SendObjMsgHelper.SendMsg_CreateMonsters(m_PosAdvent001.GetName(), m_PosAdvent001.GetName(), hero.transform.position, 
                (Vector3)m_PosAdvent001.GetDirection(),
            0.0f, monID, (int)monGrade, growth, 1);
        }
    }

    /// <summary>
    /// Only raises the flag; the power-up itself runs in the next Idle or MoveTo update where a
    /// skill is possible.
    /// </summary>
    public void OnSpecialAttack()
    {
        this.m_PowerUpFlag = true;
        
    }

    /// <summary>
    /// Each volley uses a block of four reference points: attackCnt 0 reads indices 0–3 and
    /// attackCnt 1 reads 4–7, so m_RefPositions needs at least (attackCnt + 1) × 4 entries.
    /// </summary>
    public void OnDoubleShootAttackHit(ShootBulletSkill skill, int attackCnt)
    {
        int dirCnt = 4;
        Vector3[] dirs = new Vector3[dirCnt];
        Vector3[] attackPositions = new Vector3[dirCnt];
        for (int i = 0; i < dirCnt; ++i)
        {
            // Each bullet starts at its reference point and travels along that point's forward
            // axis.
            attackPositions[i] = skill.m_RefPositions[i + attackCnt * 4].transform.position;
            dirs[i] = skill.m_RefPositions[i + attackCnt * 4].transform.forward;

        }

        SendObjMsgHelper.SendMsg_CreateMultiBullet(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(),
            dirs, attackPositions, skill.m_BulletId, skill.m_DamageRate, dirCnt, skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
            EnumDefine.AttackerType.MonSkill, 0.0f, 
            EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f);
    }

    public void OnRushAttackHit(_BaseCharacter enemy)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy, this.m_PosAdvent001, this.m_RushAttackSkill.m_ForceScalar,
            this.m_RushAttackSkill.m_DamageRate, this.m_RushAttackSkill.m_AttEffT,
            EnumDefine.DmgAttT.None, 0.0f, 0.0f, 0.0f,
            EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

        this.TrigActiveOnHitExSkill(enemy, this.m_RushAttackSkill.m_HitDebuffId);
    }

    /// <summary>
    /// Unlike the rush hit, the repeat hit forwards the skill's forced damage type, add rate and
    /// debuff time.
    /// </summary>
    public void OnRepeatAttackHit(_BaseCharacter enemy)
    {
        SendObjMsgHelper.SendMsg_Attacked(enemy, this.m_PosAdvent001, this.m_RepeatAttackSkill.m_ForceScalar,
            this.m_RepeatAttackSkill.m_DamageRate, this.m_RepeatAttackSkill.m_AttEffT,
            this.m_RepeatAttackSkill.m_ForceDmgAttType, this.m_RepeatAttackSkill.m_ForceDmgAddRate, this.m_RepeatAttackSkill.m_ForceDebuffTime, 0.0f,
            EnumDefine.AttackerType.MonSkill, EnumDefine.AttackerEffType.Min, 0.0f);

        this.TrigActiveOnHitExSkill(enemy, this.m_RepeatAttackSkill.m_HitDebuffId);
    }

    /// <summary>
    /// Sends a Die message for every hero and hero-team monster not already dead, then for the
    /// tracked child if a name is recorded.
    /// </summary>
    public void DoFinishAttack_AllKill()
    {
        for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
        {
            _BaseHero enemy = ObjectManager.m_HeroScripts[i];
            if (enemy.GetCurState() == (int)EnumDefine.StateT.Dead)
            {
                continue;
            }
            SendObjMsgHelper.SendMsg_Die(enemy.GetName(), this.m_PosAdvent001.GetName(), enemy.GetDirection(), enemy.transform.position);
        }

        for (int i = 0; i < ObjectManager.m_HeroTeamMons.Count; ++i)
        {
            _BaseCharacter enemy = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();
            if (enemy.GetCurState() == (int)EnumDefine.StateT.Dead)
            {
                continue;
            }
            SendObjMsgHelper.SendMsg_Die(enemy.GetName(), this.m_PosAdvent001.GetName(), enemy.GetDirection(), enemy.transform.position);
        }

        if (this.m_ChildObjName.Length > 0)
        {
            SendObjMsgHelper.SendMsg_Die(this.m_ChildObjName, this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetDirection(),
                this.m_PosAdvent001.GetBasePos());
        }
    }
    #endregion

    #region State Handler
    /// <summary>
    /// The order of checks sets precedence: pending power-up, then expired jump-out timer, then
    /// cooldown, then attack, then chase.
    /// </summary>
    public void Idle_Update(float delta)
    {
        if (this.m_PowerUpFlag && this.m_PosAdvent001.IsPossibleSkill())
        {
            this.DoPoewerUp();
            return;
        }
        else if (this.m_JumpOutTimer <= 0.0f && this.m_PosAdvent001.IsPossibleSkill())
        {
            this.DoJumpOut();
            return;
        }

        // The shared cooldown ticks down only here, so attacks from Idle wait until it reaches
        // zero.
        this.m_CurCoolTime -= delta;
        if (this.m_CurCoolTime > 0.0f)
        {
            return;
        }

        // A hero inside attack sight gets a skill; otherwise the wider chase sight is searched for
        // a target to approach.
        GameObject hero = PlayHelper.GetNearEnemyHero(this.m_PosAdvent001.m_AttackSight, this.m_PosAdvent001.gameObject);
        if (hero != default(GameObject) && this.m_PosAdvent001.IsPossibleSkill())
        {
            this.DoSkill(hero);
        }
        else
        {
            hero = PlayHelper.GetNearEnemyHero(this.m_PosAdvent001.m_ChaseSight, this.m_PosAdvent001.gameObject);
            if (hero && this.m_PosAdvent001.IsPossibleMoveTo())
            {
                this.m_StateTimer = 0.0f;
                Vector3 toDir = hero.transform.localPosition - this.m_PosAdvent001.transform.localPosition;
                toDir.Normalize();
                float dot = Vector3.Dot(this.m_PosAdvent001.GetDirection(), toDir);
                // A dot product below 0.98 means the target is more than about 11.5 degrees off
                // the facing direction, so the monster turns before moving.
                if (dot < 0.98f)
                {
                    // Crossing the facing with world up gives a vector pointing to the monster's
                    // left: facing +Z gives (-1, 0, 0). A positive dot with it means the target is
                    // on the left.
                    Vector3 dir = Vector3.Cross(this.m_PosAdvent001.GetDirection(), Vector3.up);

                    dot = Vector3.Dot(toDir, dir);
                    bool bLeft = false;
                    if (dot > 0.0f)
                    {
                        bLeft = true;
                    }

                    SendObjMsgHelper.SendMsg_Turn(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetDirection(),
                        this.m_PosAdvent001.transform.position,
                        hero.transform.position, bLeft, 0.5f);
                }
                else
                {
                    // m_ChaseAngle is reset to 0 before it is used, so the approach point is
                    // always computed at angle 0 within attack sight.
                    this.m_ChaseAngle = 0.0f;
                    Vector3 pos = PlayHelper.GetEnemyNearPosition(this.m_PosAdvent001.gameObject, hero, this.m_PosAdvent001.m_AttackSight, this.m_ChaseAngle);
                    SendObjMsgHelper.SendMsg_MoveTo(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.transform.position, pos);
                }
            }
        }
    }

    /// <summary>
    /// Unlike Idle_Update, no cooldown check comes before the skill attempt here, so a hero in
    /// attack sight triggers DoSkill whenever a skill is possible.
    /// </summary>
    public void MoveTo_Update(float delta)
    {
        if (this.m_PowerUpFlag && this.m_PosAdvent001.IsPossibleSkill())
        {
            this.DoPoewerUp();
            return;
        }
        else if (this.m_JumpOutTimer <= 0.0f && this.m_PosAdvent001.IsPossibleSkill())
        {
            this.DoJumpOut();
            return;
        }

        GameObject hero = PlayHelper.GetNearEnemyHero(this.m_PosAdvent001.m_AttackSight, this.m_PosAdvent001.gameObject);
        if (hero && this.m_PosAdvent001.IsPossibleSkill())
        {
            this.DoSkill(hero);
            return;
        }

        // The chase target is re-evaluated only every 0.5 seconds; if no hero is in chase sight,
        // or movement is not possible, the monster returns to Idle.
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= 0.5f)
        {
            this.m_StateTimer = 0.0f;
            hero = PlayHelper.GetNearEnemyHero(this.m_PosAdvent001.m_ChaseSight, this.m_PosAdvent001.gameObject);
            if (hero && this.m_PosAdvent001.IsPossibleMoveTo())
            {
                Vector3 toDir = hero.transform.localPosition - this.m_PosAdvent001.transform.localPosition;
                toDir.Normalize();
                float dot = Vector3.Dot(this.m_PosAdvent001.GetDirection(), toDir);
                if (dot < 0.98f)
                {
                    Vector3 dir = Vector3.Cross(this.m_PosAdvent001.GetDirection(), Vector3.up);

                    dot = Vector3.Dot(toDir, dir);
                    bool bLeft = false;
                    if (dot > 0.0f)
                    {
                        bLeft = true;
                    }

                    SendObjMsgHelper.SendMsg_Turn(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetDirection(),
                        this.m_PosAdvent001.transform.position,
                        hero.transform.position, bLeft, 0.5f);
                }
                else
                {
                    this.m_ChaseAngle = 0.0f;
                    Vector3 pos = PlayHelper.GetEnemyNearPosition(this.m_PosAdvent001.gameObject, hero, this.m_PosAdvent001.m_AttackSight, this.m_ChaseAngle);
                    SendObjMsgHelper.SendMsg_MoveTo(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.transform.position, pos);
                }
            }
            else
            {
                SendObjMsgHelper.SendMsg_Idle(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetDirection(),
                    this.m_PosAdvent001.transform.position);
            }
        }
    }

    /// <summary>
    /// With m_OutIdleTimeMax 1.0 and m_OutIdleAttackMax 3, ticks at 1, 2 and 3 seconds raise the
    /// count to 3 and the tick at 4 seconds sends JumpIn.
    /// </summary>
    private void OutIdle_Normal(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= this.m_OutIdleTimeMax)
        {
            this.m_StateTimer = 0.0f;
            if (this.m_OutIdleAttackCnt >= this.m_OutIdleAttackMax)
            {
                SendObjMsgHelper.SendMsg_JumpIn(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.transform.position,
                    this.m_PosAdvent001.GetBasePos());
            }
            else
            {
                // Spawning starts only above power level One; the count still rises on every tick,
                // so lower levels just wait out the ticks.
                if (this.m_PosAdvent001.IsPossibleSkill() && this.m_PosAdvent001.GetPowerLevel() > (int)EnumDefine.MonAdvPowerLv.One)
                {
                    this.m_CurCoolTime = this.m_SpawnBombSkill.GetCoolTime();
                    SendObjMsgHelper.SendMsg_MonSpawnStart(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetDirection(),
                        this.m_PosAdvent001.transform.position);
                }
                this.m_OutIdleAttackCnt++;
            }
        }
    }

    /// <summary>
    /// After the owner's special delay, the Attack6 near attack is aimed at the base position and
    /// the special state is cleared, so later OutIdle ticks follow the normal path from a reset
    /// timer.
    /// </summary>
    private void OutIdle_Special(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= this.m_PosAdvent001.m_SpecialAttackDelayTime)
        {
            this.m_StateTimer = 0.0f;
            SendObjMsgHelper.SendMsg_NearAttack(this.m_PosAdvent001.GetName(), this.m_PosAdvent001.GetName(), this.m_PosAdvent001.transform.position,
                    this.m_PosAdvent001.GetBasePos(), (int)EnumDefine.Anim.Attack6);
            this.m_bSpecialState = false;
        }
        else
        {
            return;
        }
    }

    public void OutIdle_Update(float delta)
    {
        if (this.m_bSpecialState)
        {
            this.OutIdle_Special(delta);
        }
        else
        {
            this.OutIdle_Normal(delta);
        }
    }

    /// <summary>
    /// Re-runs the hit check every m_SkillHitTime seconds while rushing, so a target that stays in
    /// range can be hit more than once.
    /// </summary>
    public void RushAttack_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= this.m_RushAttackSkill.m_SkillHitTime)
        {
            this.m_StateTimer = 0.0f;
            this.CheckRushAttack(this.m_RushAttackSkill.m_HitRange);
        }
    }

    public void RepeatAttack_Update(float delta)
    {
        this.m_StateTimer += delta;
        if (this.m_StateTimer >= this.m_RepeatAttackSkill.m_SkillHitTime)
        {
            this.m_StateTimer = 0.0f;
            // Each interval flips the skill's box collider on or off, making hits come in pulses.
            this.m_RepeatAttackSkill.m_BoxCol.enabled = !this.m_RepeatAttackSkill.m_BoxCol.enabled;
        }
    }

    #endregion
}

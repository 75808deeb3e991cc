/*
 * Runs a monster's AI with two bullet attacks, spell skills and a periodic monster spawn.
 * UpdateCtrl runs the spawn cooldown down every frame in any state. The Idle and MoveTo handlers
 * give spawning priority, then attacking a hero in attack sight, then chasing one in chase sight.
 * DoSpawn only sends a spawn-start message. OnMonSpawn later decides how many monsters to create,
 * and OnShootAttack and OnDropBulletAttack create the bullets for their attacks.
 */
using UnityEngine;

public class Archer007_MonCtrl : _MonCtrl
{
    protected Archer007_Monster m_Archer007;

    protected float m_ChaseAngle;

    protected float m_CurCoolTime;

    protected MonSpawnSkill m_MonSpawnSkill;

    /// <summary>
    /// Seconds until the next spawn is allowed. It counts down in every state and is clamped at
    /// zero by UpdateCtrl.
    /// </summary>
    protected float m_CurMonSpawnCoolTime;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Archer007 = (Archer007_Monster)m_OwnerScript;
        m_ChaseAngle = 0.0f;
        m_CurCoolTime = PlayHelper.GetMonInitCoolTime();

        m_MonSpawnSkill = m_Archer007.GetMonSpawnSkill();
        // Starts full, so the first spawn comes a whole spawn cooldown after Init.
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;

        RegistStateHandler((int)EnumDefine.ObjectState.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.ObjectState.MoveTo, MoveTo_Update);
    }

    protected override void UpdateCtrl(float delta)
    {
        base.UpdateCtrl(delta);
        m_CurMonSpawnCoolTime -= delta;
        if(m_CurMonSpawnCoolTime < 0.0f)
            m_CurMonSpawnCoolTime = 0.0f;
    }

    protected void DoSkill(GameObject hero)
    {
        int attCount = 2;
        int spellCount = m_Archer007.GetSpellExSkillCount();
        // Two attack slots plus one per spell. With 1 spell, r is drawn from 0..2 and an attack is
        // chosen 2 times in 3.
        int r = Random.Range(0, attCount + spellCount);
        BaseMonExSkill spellExSkill = m_Archer007.IssueSpellExSkill();

        if(r < attCount || spellExSkill == null)
        {
            // A second roll splits the attack branch evenly between the shoot attack (0) and the
            // drop attack (1). The roll is also passed as the last message argument.
            r = Random.Range(0, attCount);
            if(r == 0)
            {
                ShootBulletSkill shootBulletSkill = m_Archer007.GetShootBulletSkill();
                m_CurCoolTime = shootBulletSkill.GetCoolTime();
                SendObjMsgHelper.SendMsg_ShootAttack(
                    m_Archer007.GetName(), m_Archer007.GetName(), 
                    m_Archer007.transform.position, hero.transform.position, r);
            }
            else if(r == 1)
            {
                DropBulletSkill dropBulletSkill = m_Archer007.GetDropBulletSkill();
                m_CurCoolTime = dropBulletSkill.GetCoolTime();
                SendObjMsgHelper.SendMsg_DropBulletAttack(
                    m_Archer007.GetName(), m_Archer007.GetName(),
                    m_Archer007.transform.position, hero.transform.position, r);
            }
        }
        else
        {
            // Spells use a fixed 3 second cooldown.
            m_CurCoolTime = 3.0f;
            m_CurSpellSkill = spellExSkill;
            SendObjMsgHelper.SendMsg_SpellSkill(m_Archer007.GetName(), m_Archer007.GetName(), BaseMonExSkill.GetHitEffId(m_CurSpellSkill));
        }
    }

    protected void DoSpawn()
    {
        // The spawn cooldown restarts when the spawn begins, not when the monsters appear in
        // OnMonSpawn.
        m_CurMonSpawnCoolTime = m_MonSpawnSkill.m_MonSpawnCoolTime;
        SendObjMsgHelper.SendMsg_MonSpawnStart(
            m_Archer007.GetName(), m_Archer007.GetName(),
            m_Archer007.GetDirection(), m_Archer007.transform.position);
    }

    public void OnShootAttack(ShootBulletSkill skill)
    {
        // Bullets start m_PosOffset units ahead of the monster along its facing.
        Vector3 pos = m_Archer007.transform.position + (m_Archer007.GetDirection() * skill.m_PosOffset);
        SendObjMsgHelper.SendMsg_CreateBullets(
            m_Archer007.GetName(), m_Archer007.GetName(),
            m_Archer007.GetDirection(), pos, skill.m_BulletId, skill.m_DamageRate, skill.m_BulletCount, skill.m_AngleOffset,
            skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime,
            EnumDefine.AttackerType.MonSkill, 0.0f, EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f);
    }

    public void OnDropBulletAttack(DropBulletSkill skill)
    {
        // Picks the nearest hero in chase sight at the moment of dropping. If there is none, no
        // bullets are made.
        GameObject enemyHero = PlayHelper.GetNearEnemyHero(m_Archer007.m_ChaseSight, m_Archer007.gameObject);
        if(enemyHero == null)
            return;

        Vector3 dir = -Vector3.up;
        Vector3 pos = enemyHero.transform.position;
        float dropTimer = 0.1f;

        for(int i = 0; i < skill.m_BulletCount; ++i)
        {
            pos.x += Random.Range(-skill.m_DropRange, skill.m_DropRange);
            // Every bullet starts 20 units up and falls along the down direction set above.
            pos.y = 20f;
            pos.z += Random.Range(-skill.m_DropRange, skill.m_DropRange);

            SendObjMsgHelper.SendMsg_CreateBullet(
                m_Archer007.GetName(), m_Archer007.GetName(),
                dir, pos, skill.m_BulletId, skill.m_DamageRate,
                skill.m_ForceDmgAttType, skill.m_ForceDmgAddRate, skill.m_ForceDebuffTime, dropTimer,
                1.0f, EnumDefine.AttackerType.MonSkill, 0.0f, EnumDefine.AttackedEffT.None, EnumDefine.AttackerEffType.Min, 0.0f);

            // Staggers the drops. With a DropDelay of 0.2, the bullets get timers of 0.1, 0.3, 0.5
            // and so on.
            dropTimer += skill.m_DropDelay;
        }
    }

    public void OnMonSpawn()
    {
        // The same index r chooses both the monster id and its grade. If m_MonGrades is shorter
        // than m_MonIds, the grade stays at Min.
        int r = Random.Range(0, m_MonSpawnSkill.m_MonIds.Length);
        int monId = m_MonSpawnSkill.m_MonIds[r];
        // Random.Range excludes its integer upper bound, so the +1 makes m_MonCountMax reachable.
        int monCount = Random.Range(m_MonSpawnSkill.m_MonCountMin, m_MonSpawnSkill.m_MonCountMax + 1);
        int monGrowth = m_Archer007.GetGrowth(EnumDefine.GrowthT.Min);

        int curMon = (ObjectManager.m_Monsters.Count-1);
        EnumDefine.MonGrade monGrade = EnumDefine.MonGrade.Min;
        if(r < m_MonSpawnSkill.m_MonGrades.Length)
            monGrade = m_MonSpawnSkill.m_MonGrades[r];


        // Only the amount by which the roll exceeds curMon is created. For example, with 3
        // monsters listed, curMon is 2, so a roll of 5 sends 3 and a roll of 2 sends nothing.
        if(monCount > curMon)
        {
            monCount -= curMon;
            SendObjMsgHelper.SendMsg_CreateMonsters(
                m_Archer007.GetName(), m_Archer007.GetName(),
                m_Archer007.GetBasePos(), m_Archer007.GetDirection(), 5.0f,
                monId, (int)monGrade, monGrowth, monCount);
        }
    }

    public void Idle_Update(float delta)
    {
        m_CurCoolTime -= delta;
        if(m_CurCoolTime > 0.0f)
            return;

        // Once both cooldowns have run out, spawning wins over attacking.
        if(m_CurMonSpawnCoolTime <= 0.0f)
        {
            if(m_Archer007.IsPossibleSkill())
            {
                DoSpawn();
                return;
            }
        }

        GameObject hero = PlayHelper.GetNearEnemyHero(m_Archer007.m_AttackSight, m_Archer007.gameObject);
        if(hero != null && m_Archer007.IsPossibleSkill())
        {
            DoSkill(hero);
            return;
        }

        hero = PlayHelper.GetNearEnemyHero(m_Archer007.m_ChaseSight, m_Archer007.gameObject);
        if(hero != null && m_Archer007.IsPossibleMoveTo())
        {
            m_StateTimer = 0.0f;

            float[] anglePool = new float[3]{ 0.0f, -90.0f, 90.0f };
            int r = Random.Range(0, anglePool.Length);
            m_ChaseAngle = anglePool[r];

            Vector3 moveToPos = PlayHelper.GetEnemyNearPosition(m_Archer007.gameObject, hero, m_Archer007.m_AttackSight, m_ChaseAngle);
            SendObjMsgHelper.SendMsg_MoveTo(m_Archer007.GetName(), m_Archer007.GetName(), m_OwnerScript.transform.position, moveToPos);
            return;
        }
    }

    public void MoveTo_Update(float delta)
    {
        // The MoveTo handler never reads m_CurCoolTime, so a spawn or an attack can start here as
        // soon as the monster can use a skill.
        if(m_CurMonSpawnCoolTime <= 0.0f)
        {
            if(m_Archer007.IsPossibleSkill())
            {
                DoSpawn();
                return;
            }
        }

        GameObject hero = PlayHelper.GetNearEnemyHero(m_Archer007.m_AttackSight, m_Archer007.gameObject);
        if(hero != null && m_Archer007.IsPossibleSkill())
        {
            DoSkill(hero);
            return;
        }

        m_StateTimer += delta;
        // Re-plans the chase every 0.5 s with the flank angle kept from Idle_Update.
        if(m_StateTimer >= 0.5f)
        {
            m_StateTimer = 0.0f;

            hero = PlayHelper.GetNearEnemyHero(m_Archer007.m_ChaseSight, m_Archer007.gameObject);
            if(hero != null && m_Archer007.IsPossibleMoveTo())
            {
                Vector3 moveToPos = PlayHelper.GetEnemyNearPosition(m_Archer007.gameObject, hero, m_Archer007.m_AttackSight, m_ChaseAngle);
                SendObjMsgHelper.SendMsg_MoveTo(m_Archer007.GetName(), m_Archer007.GetName(), m_OwnerScript.transform.position, moveToPos);
            }
            else
                SendObjMsgHelper.SendMsg_Idle(m_Archer007.GetName(), m_Archer007.GetName(), m_Archer007.GetDirection(), m_OwnerScript.transform.position);
        }
    }
}

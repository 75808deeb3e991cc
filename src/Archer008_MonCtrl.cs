/*
 * Runs a stationary monster's AI with a single Idle handler that tries three things in priority
 * order: an attribute change, a monster spawn, then a rotating repeat attack. The attribute-change
 * and spawn cooldowns tick in UpdateCtrl, but not while the monster is in the SpellSkill state.
 * DoSkill turns the monster forward or back and forth by a fixed offset. RotRepeatAttack_Update
 * switches the attack's box collider on and off, and OnRotRepeatAttackHit applies each hit.
 * OnMonSpawn receives its skill as a parameter and caps the spawn count against the monsters
 * already listed.
 */
using UnityEngine;

public class Archer008_MonCtrl : _MonCtrl
{
    protected Archer008_Monster m_Archer008;

    protected float m_ChaseAngle;

    /// <summary>
    /// Init never sets this, so it starts at zero unless SetCurCoolTime is called first.
    /// </summary>
    protected float m_CurCoolTime;

    protected RotRepeatAttackSkill m_RotRepeatAttackSkill;

    protected ChangeAttributeSkill m_ChangeAttributeSkill;

    /// <summary>
    /// Direction of the next ping-pong swing. It starts forward and flips on each PINGPONG attack.
    /// </summary>
    protected bool m_bPingpongFoward;

    protected float m_CurChangeAttCoolTime;

    protected float m_CurMonSpawnCoolTime;

    public override void Init(int id, string targetName)
    {
        base.Init(id, targetName);

        m_Archer008 = (Archer008_Monster)m_OwnerScript;
        m_ChaseAngle = 0.0f;

        m_bPingpongFoward = true;
        m_RotRepeatAttackSkill = m_Archer008.GetRotRepeatAttackSkill();

        m_ChangeAttributeSkill = m_Archer008.GetChangeAttributeSkill();
        m_CurChangeAttCoolTime = m_ChangeAttributeSkill.m_CoolTime;

        // The spawn skill is not cached; GetMonSpawnSkill is read again here and in DoSpawn.
        m_CurMonSpawnCoolTime = m_Archer008.GetMonSpawnSkill().m_MonSpawnCoolTime;

        RegistStateHandler((int)EnumDefine.ObjectState.Idle, Idle_Update);
        RegistStateHandler((int)EnumDefine.ObjectState.RepeatAttack, RotRepeatAttack_Update);
    }

    public void SetCurCoolTime(float time)
    {
        m_CurCoolTime = time;
    }

    protected override void UpdateCtrl(float delta)
    {
        base.UpdateCtrl(delta);

        // Both extra cooldowns pause while a spell skill is running.
        if(m_Archer008.GetCurState() != (int)EnumDefine.ObjectState.SpellSkill)
        {
            m_CurChangeAttCoolTime -= delta;
            if(m_CurChangeAttCoolTime < 0.0f)
                m_CurChangeAttCoolTime = 0.0f;

            m_CurMonSpawnCoolTime -= delta;
            if(m_CurMonSpawnCoolTime < 0.0f)
                m_CurMonSpawnCoolTime = 0.0f;
        }
    }

    protected void DoSkill(GameObject hero)
    {
        m_CurCoolTime = m_RotRepeatAttackSkill.m_CoolTime;
        // Starting the timer at the hit time makes the first RotRepeatAttack_Update tick toggle
        // the collider straight away.
        m_StateTimer = m_RotRepeatAttackSkill.m_SkillHitTime;

        Vector3 rotAngles = m_Archer008.transform.localRotation.eulerAngles;
        // The target angle is built from the current yaw. For example, at 90 with an offset of 45,
        // FOWARD always aims at 135.
        float curAngle = rotAngles.y;

        float angleToRotAngle = curAngle;

        if(m_RotRepeatAttackSkill.m_RotType == EnumDefine.MonRotType.FOWARD)
            angleToRotAngle += m_RotRepeatAttackSkill.m_RotOffset;
        else if(m_RotRepeatAttackSkill.m_RotType == EnumDefine.MonRotType.PINGPONG)
        {
            // Ping-pong alternates the sign of the offset. At a yaw of 90 with an offset of 45,
            // one call aims at 135 and the next aims at yaw minus 45.
            if(m_bPingpongFoward == true)
                angleToRotAngle += m_RotRepeatAttackSkill.m_RotOffset;
            else
                angleToRotAngle -= m_RotRepeatAttackSkill.m_RotOffset;

            m_bPingpongFoward = !m_bPingpongFoward;
        }
        SendObjMsgHelper.SendMsg_RotRepeatAttack(m_Archer008.GetName(), m_Archer008.GetName(), m_OwnerScript.transform.position, m_Archer008.GetDirection(), curAngle, angleToRotAngle, m_RotRepeatAttackSkill.m_RepeatTime);
    }

    protected void DoChangeAttributeType()
    {
        m_CurChangeAttCoolTime = m_ChangeAttributeSkill.m_CoolTime;
        // Any entry in m_AttTypes may be picked, including the attribute the monster already has.
        int r = Random.Range(0, m_ChangeAttributeSkill.m_AttTypes.Length);
        SendObjMsgHelper.SendMsg_ChangeAttributeType(m_Archer008.GetName(), m_Archer008.GetName(), (int)m_Archer008.GetAttAttributT(), (int)m_ChangeAttributeSkill.m_AttTypes[r]);
    }

    protected void DoSpawn()
    {
        m_CurMonSpawnCoolTime = m_Archer008.GetMonSpawnSkill().m_MonSpawnCoolTime;
        SendObjMsgHelper.SendMsg_MonSpawnStart(
            m_Archer008.GetName(), m_Archer008.GetName(),
            m_Archer008.GetDirection(), m_Archer008.transform.position);
    }
    

    public void OnRotRepeatAttackHit(_BaseCharacter enemy)
    {
        // The hit uses the rotating skill's values and is tagged as a TotemAttack.
        SendObjMsgHelper.SendMsg_Attacked(
            enemy, m_Archer008,
            m_RotRepeatAttackSkill.m_ForceScalar, m_RotRepeatAttackSkill.m_DamageRate, m_RotRepeatAttackSkill.m_AttEffT,
            m_RotRepeatAttackSkill.m_ForceDmgAttType, m_RotRepeatAttackSkill.m_ForceDmgAddRate, m_RotRepeatAttackSkill.m_ForceDebuffTime,
            0.0f, EnumDefine.AttackerType.TotemAttack, EnumDefine.AttackerEffType.Min, 0.0f);

        TrigActiveOnHitExSkill(enemy);
    }

    public void OnMonSpawn(MonSpawnSkill monSpawnSkill)
    {
        int r = Random.Range(0, monSpawnSkill.m_MonIds.Length);
        int monId = monSpawnSkill.m_MonIds[r];
        int monCount = Random.Range(monSpawnSkill.m_MonCountMin, monSpawnSkill.m_MonCountMax + 1);
        int monGrowth = m_Archer008.GetGrowth(EnumDefine.GrowthT.Min);

        // For example, with 4 monsters listed, curMon is 3, so a roll of 5 creates 2 and a roll of
        // 3 or less creates none.
        int curMon = (ObjectManager.m_Monsters.Count-1);
        EnumDefine.MonGrade monGrade = EnumDefine.MonGrade.Min;
        if(r < monSpawnSkill.m_MonGrades.Length)
            monGrade = monSpawnSkill.m_MonGrades[r];


        if(monCount > curMon)
        {
            monCount -= curMon;
            SendObjMsgHelper.SendMsg_CreateMonsters(
                m_Archer008.GetName(), m_Archer008.GetName(),
                m_Archer008.GetBasePos(), m_Archer008.GetDirection(), 5.0f,
                monId, (int)monGrade, monGrowth, monCount);
        }
    }

    public void Idle_Update(float delta)
    {
        // The attribute-change and spawn checks run every frame, before m_CurCoolTime is touched.
        // That cooldown only runs down on frames where neither of them fires.
        if(m_CurChangeAttCoolTime <= 0.0f)
        {
            if(m_Archer008.IsPossibleSkill())
            {
                DoChangeAttributeType();
                return;
            }
        }


        if(m_CurMonSpawnCoolTime <= 0.0f)
        {
            if(m_Archer008.IsPossibleSkill())
            {
                DoSpawn();
                return;
            }
        }


        // After the cooldown, only a hero within attack sight matters, because no chase state is
        // registered here.
        m_CurCoolTime -= delta;
        if(m_CurCoolTime > 0.0f)
            return;

        GameObject hero = PlayHelper.GetNearEnemyHero(m_Archer008.m_AttackSight, m_Archer008.gameObject);
        if(hero != null && m_Archer008.IsPossibleSkill())
        {
            DoSkill(hero);
            return;
        }
    }

    public void RotRepeatAttack_Update(float delta)
    {
        m_StateTimer += delta;
        if(m_StateTimer >= m_RotRepeatAttackSkill.m_SkillHitTime)
        {
            m_StateTimer = 0.0f;
            // Alternates the collider between on and off once per hit interval.
            m_RotRepeatAttackSkill.m_BoxCol.enabled = !m_RotRepeatAttackSkill.m_BoxCol.enabled;
        }
    }
}

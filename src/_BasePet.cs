/*
 * Drives a pet that follows an owner hero, fights through a state machine and reports skill
 * results to its controller. Init registers the state callbacks, the message handlers and the
 * animation events. SetInfo builds the skill list and encoded stats from data tables, and
 * RefreshStat then scales them by the owner's item passives. While idle, cooldowns tick and the
 * _PetCtrl is asked to try each ready skill; an accepted skill's index is kept in m_CurSkillIdx.
 * The skill's hit frame (OnSkillOn or OnSuperSkillOn) finds the targets and sends results to the
 * controller, but only while that controller is awake. OnSkillEnd returns the pet to Idle, which
 * clears the current skill index.
 */
using UnityEngine;
using System.Collections.Generic;

public class _BasePet : _BaseActor
{
  //--------------------
  public enum eState
  {
    None = 0, 
    Sleep, 
    Idle,
    ShootAttack,
    NearAttack,
    DashAttack,
    SuperSkill,
    SpellSkill,
    LobbyIdle,
    LobbyAction, 
    Max,

    Attack = SuperSkill, // 주인 영웅의 펫 스킬 공격
  }
  
  /// <summary>
  /// A runtime copy of one PetSkillData row. curCoolTime counts down in Idle_Update and is set back
  /// to coolTimeMax when the skill fires.
  /// </summary>
  public class SkillInfo
  {
    public int id;
    public EnumDefine.PetSkillTrigType trigType;
    public float curCoolTime = 0f;
    public float coolTimeMax = 0f;
    //--
    public float refValue1 = 0f;
    public float refValue2 = 0f;
    public float refValue3 = 0f;
    //--
    public int[] libs = new int[6]; // lib id
    public int[] hitLibs = new int[3];
  }

  /// <summary>
  /// Holds one successful lib roll. ResearchLibResInfo sets buffT for entries in the buff list and
  /// debuffT for entries in the debuff list, and the SetLib*Targets methods fill targets.
  /// </summary>
  public class LibResInfo // Lib Skill Result Info
  {
    public EnumDefine.BuffT buffT;
    public EnumDefine.DebuffT debuffT;
    public float param1;
    public float param2;
    public float param3;
    public List<_BaseCharacter> targets = new List<_BaseCharacter>();
  }

  /// <summary>
  /// One target's debuff types to strip, gathered from the end of its debuff list first.
  /// </summary>
  public class RemoveDebuffResInfo
  {
    public _BaseCharacter target;
    public List<int> debuffs = new List<int>();
  }

  /// <summary>
  /// One target's buff types to strip, gathered from the end of its buff list first.
  /// </summary>
  public class RemoveBuffResInfo
  {
    public _BaseCharacter target;
    public List<int> buffs = new List<int>();
  }


  //--------------------
  // Object.
  public GameObject m_CenterDummy;
  //--
  public PetShootBulletSkill m_ShootBulletSkill;
  public PetRangeAttackSkill m_RangeAttackSkill;
  public PetDashAttackSkill m_DashAttackSkill;
  public PetRangeAttackSkill m_SuperSkill;
  public PetSpellSkill m_SpellSkill;

  //---------------

  //--------------------
  protected int m_Level = 0;
  protected int m_Grade = 0;
  /// <summary>
  /// Index into the owner's m_PetNodes; Idle uses it to pick the point the pet faces, so it must be
  /// set before Idle runs with an owner present.
  /// </summary>
  protected int m_SlotIdx = -1;
  //--
  protected GameObject m_EffBody = null;
  public int m_VocSndId = -1;
  public float m_EffBodyScale = 1f;
  //--
  protected CapsuleCollider m_CapsuleCol = null;
  protected _BaseHero m_OwnerHero = null;
  //--
  protected string[] m_EncStats = new string[4];
  /// <summary>
  /// Three passive slots; 0 means empty.
  /// </summary>
  protected int[] m_PassiveIds = new int[3];
  /// <summary>
  /// SetInfo rebuilds this list and Disable clears it. Its order is the order in which Idle_Update
  /// tries skills.
  /// </summary>
  protected List<SkillInfo> m_SkillInfo = new List<SkillInfo>();
  /// <summary>
  /// Index of the skill in progress, or -1. Idle_Update and SuperSkill_Enter set it and Idle_Enter
  /// resets it; OnSkillOn reads it to choose its branch.
  /// </summary>
  protected int m_CurSkillIdx = -1;
  /// <summary>
  /// Scratch list filled by ResearchRangeSkillHit and cleared after each hit frame.
  /// </summary>
  protected List<_BaseCharacter> m_HitEnemys = new List<_BaseCharacter>();
  /// <summary>
  /// Dash distance budget set by OnMsg_DashAttack; DashAttack_Update adds to m_CurDashAttackMove
  /// until it reaches this value.
  /// </summary>
  protected float m_DashAttackMoveMax = 0f;
  protected float m_CurDashAttackMove = 0f;
  protected Vector3 m_DashDir = Vector3.zero;
  protected List<LibResInfo> m_LibBuffResInfo = new List<LibResInfo>();
  protected List<LibResInfo> m_LibDebuffResInfo = new List<LibResInfo>();
  protected List<RemoveDebuffResInfo> m_RemoveDebuffResInfo = new List<RemoveDebuffResInfo>();
  protected List<RemoveBuffResInfo> m_RemoveBuffResInfo = new List<RemoveBuffResInfo>();
  //--
  protected float m_LobbyIdleTimerMax = 0f;
  //--------------------

  public float GetBodyRadius()
  {
    // Init caches the collider, so this returns 0 when the pet has none.
    if (m_CapsuleCol)
      return m_CapsuleCol.radius;
    return 0f;
  }

  public PetShootBulletSkill GetShootBulletSkill()
  {
    return m_ShootBulletSkill;
  }
  public PetRangeAttackSkill GetRangeAttackSkill()
  {
    return m_RangeAttackSkill;
  }
  public PetDashAttackSkill GetDashAttackSkill()
  {
    return m_DashAttackSkill;
  }
  public PetRangeAttackSkill GetSuperSkill()
  {
    return m_SuperSkill;
  }
  public PetSpellSkill GetSpellSkill()
  {
    return m_SpellSkill;
  }


  public void EnableCapsuleCol(bool flag)
  {
    if (m_CapsuleCol)
      m_CapsuleCol.enabled = flag;
  }
  
  public bool IsMyPet()
  {
    // An unowned pet never counts as the local player's; otherwise the owner's name decides.
    if (m_OwnerHero == null)
      return false;

    return PlayHelper.IsMyHero(m_OwnerHero.GetName());
  }

  public int GetGrade()
  {
    return m_Grade;
  }

  public void SetOwnerHero(_BaseHero hero)
  {
    m_OwnerHero = hero;
  }
  
  public _BaseHero GetOwnerHero()
  {
    return m_OwnerHero;
  }
  
  public void SetSlotIdx(int idx)
  {
    m_SlotIdx = idx;
  }

  public int GetSlotIdx()
  {
    return m_SlotIdx;
  }

  public int[] GetPassiveIds()
  {
    return m_PassiveIds;
  }

  public SkillInfo GetCurSkillInfo()
  {
    // Returns null outside a skill, because Idle_Enter sets the index to -1.
    if (m_CurSkillIdx < 0 || m_CurSkillIdx >= m_SkillInfo.Count)
      return null;

    return m_SkillInfo[m_CurSkillIdx];
  }

  public SkillInfo GetSuperSkillInfo()
  {
    // Returns the first entry with the SuperSkill trigger, or null. SetInfo adds the super skill
    // last.
    SkillInfo info = null;

    for (int i = 0; i < m_SkillInfo.Count; ++i)
    {
      if (m_SkillInfo[i].trigType == EnumDefine.PetSkillTrigType.SuperSkill)
      {
        info = m_SkillInfo[i];
        break;
      }
    }
    
    return info;
  }

  /// <summary>
  /// Same search as GetSuperSkillInfo but returns the index, or -1; SuperSkill_Enter uses it to set
  /// m_CurSkillIdx.
  /// </summary>
  int GetSuperSkillInfoIdx()
  {
    for (int i = 0; i < m_SkillInfo.Count; ++i)
    {
      if (m_SkillInfo[i].trigType == EnumDefine.PetSkillTrigType.SuperSkill)
        return i;
    }

    return -1;
  }

  public override void Init(int uid)
  {
    // The base init runs first, then per-use lists and owner data are reset so a pooled pet starts
    // clean. m_SkillInfo is left as is here; SetInfo rebuilds it.
    base.Init(uid);

    m_ObjType = EnumDefine.ObjType.PET;

    m_HitEnemys.Clear();

    m_LibBuffResInfo.Clear();
    m_LibDebuffResInfo.Clear();
    m_RemoveDebuffResInfo.Clear();
    m_RemoveBuffResInfo.Clear();

    m_OwnerHero = null;
    m_SlotIdx = -1;
    m_Level = 0;

    for (int i = 0; i < m_EncStats.Length; ++i)
    {
      m_EncStats[i] = string.Empty;
    }

    m_FBX.SendMessage("SetParent", gameObject);

    // Cached for GetBodyRadius and EnableCapsuleCol.
    m_CapsuleCol = gameObject.GetComponent<CapsuleCollider>();

    // A null callback means the state has no handler for that phase; for example, Sleep has only
    // an enter.
    RegistState((int)eState.Sleep, new StateFunc.EnterFunc(Sleep_Enter), null, null);
    RegistState((int)eState.Idle, new StateFunc.EnterFunc(Idle_Enter), new StateFunc.UpdateFunc(Idle_Update), null);
    RegistState((int)eState.ShootAttack, new StateFunc.EnterFunc(ShootAttack_Enter), null, new StateFunc.ExitFunc(ShootAttack_Exit));
    RegistState((int)eState.NearAttack, new StateFunc.EnterFunc(NearAttack_Enter), null, new StateFunc.ExitFunc(NearAttack_Exit));
    RegistState((int)eState.DashAttack, new StateFunc.EnterFunc(DashAttack_Enter), new StateFunc.UpdateFunc(DashAttack_Update), null);
    RegistState((int)eState.SuperSkill, new StateFunc.EnterFunc(SuperSkill_Enter), null, new StateFunc.ExitFunc(SuperSkill_Exit));
    RegistState((int)eState.SpellSkill, new StateFunc.EnterFunc(SpellSkill_Enter), null, new StateFunc.ExitFunc(SpellSkill_Exit));
    RegistState((int)eState.LobbyIdle, new StateFunc.EnterFunc(LobbyIdle_Enter), new StateFunc.UpdateFunc(LobbyIdle_Update), null);
    RegistState((int)eState.LobbyAction, new StateFunc.EnterFunc(LobbyAction_Enter), null, null);


    RegistMsgHandler(eCmd.Idle, OnMsg_Idle);
    RegistMsgHandler(eCmd.ShootAttack, OnMsg_ShootAttack);
    RegistMsgHandler(eCmd.CreateBullets, OnMsg_CreateBullets);
    RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
    RegistMsgHandler(eCmd.DashAttack, OnMsg_DashAttack);
    RegistMsgHandler(eCmd.SpellSkill, OnMsg_SpellSkill);


    // For each assigned skill, OnSkillEnd fires at the clip's full length and OnSkillOn at the
    // skill's hit time. GetClip(...).length is read directly, so the skill's clip must exist on
    // m_FBX.
    if (m_ShootBulletSkill != null)
    {
      m_ShootBulletSkill.Init();

      RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
      RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime);
    }

    if (m_RangeAttackSkill != null)
    {
      m_RangeAttackSkill.Init();

      RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
      RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
    }

    if (m_DashAttackSkill != null)
    {
      m_DashAttackSkill.Init();

      RegistAniEvt(m_DashAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_DashAttackSkill.m_SkillAniName).length);
      RegistAniEvt(m_DashAttackSkill.m_SkillAniName, "OnSkillOn", m_DashAttackSkill.m_SkillHitTime);
    }

    // The super skill gets no animation events here; its hits go through OnSuperSkillOn, and its
    // state exit handles the visual return.
    if (m_SuperSkill != null)
    {
      m_SuperSkill.Init();
    }

    if (m_SpellSkill != null)
    {
      m_SpellSkill.Init();

      RegistAniEvt(m_SpellSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_SpellSkill.m_SkillAniName).length);
      RegistAniEvt(m_SpellSkill.m_SkillAniName, "OnSkillOn", m_SpellSkill.m_SkillHitTime);
    }

    // Idle2 is optional; if it exists, its end returns the pet from LobbyAction to LobbyIdle.
    AnimationClip aniClip = m_FBX.animation.GetClip("Idle2");
    if (aniClip != null)
      RegistAniEvt("Idle2", "OnLobbyActionEnd", aniClip.length);
  }

  public override void Enable(Vector3 pos)
  {
    base.Enable(pos);

    // The body effect is rebuilt on every enable because Disable stops it.
    SetBodyEff();

    m_BulletUidCount = 0;

    // Each enable begins in Idle, which faces the owner's pet node and starts the cooldown loop.
    ChangeState((int)eState.Idle, null);
  }

  void SetBodyEff()
  {
    // Cleared first so Disable never stops a stale effect when no new one is made.
    m_EffBody = null;

    if (m_OwnerHero == null)
      return;

    // In town mode only the local player's pet shows the effect.
    if (PlayHelper.IsTownMode() && !PlayHelper.IsMyHero(m_OwnerHero.GetName()))
      return;

    // A non-positive id for the grade means no effect.
    int m_EffBodyId = EffDefine.GetPetBodyStoryEffId(m_Grade);

    if (m_EffBodyId > 0 && m_CenterDummy != null)
    {
      m_EffBody = FxManager.PlayStoryEff(m_EffBodyId, Vector3.zero, 0f);

      m_EffBody.SendMessage("SetEffScale", m_EffBodyScale);
      
      // Parented under the center dummy with its local transform reset, so the effect follows the
      // pet's body.
      m_EffBody.transform.parent = m_CenterDummy.transform;
      m_EffBody.transform.localPosition = Vector3.zero;
      m_EffBody.transform.localRotation = Quaternion.identity;
      m_EffBody.transform.localScale = Vector3.one;
    }
  }

  public override void Disable()
  {
    if (m_EffBody != null)
    {
      FxManager.StopEff(m_EffBody);
    }

    // Clearing the skills means SetInfo must run again before the pet can use skills after the
    // next Enable.
    m_SkillInfo.Clear();
    
    base.Disable();
  }

  /// <summary>
  /// True only in states not listed below: None, Idle, LobbyIdle and LobbyAction. This blocks a new
  /// skill while one is playing or the pet sleeps.
  /// </summary>
  public virtual bool IsPossibleSkill()
  {
    if (m_CurState == (int)eState.Sleep)
      return false;

    if (m_CurState == (int)eState.ShootAttack)
      return false;

    if (m_CurState == (int)eState.NearAttack)
      return false;

    if (m_CurState == (int)eState.DashAttack)
      return false;

    if (m_CurState == (int)eState.SuperSkill)
      return false;

    if (m_CurState == (int)eState.SpellSkill)
      return false;

    return true;
  }
  
  void AddSkillInfo(int skillId)
  {
    // Ids of 0 or less mean no skill; an id missing from the table is logged and skipped.
    if (skillId <= 0)
      return;

    PetSkillData data = FileManager.findPetSkillData(skillId);
    if (data == null)
    {
      Debug.LogError("Not Found Pet Skill Data - ID: " + skillId);
      return;
    }

    SkillInfo info = new SkillInfo();
    
    info.id = skillId;
    info.trigType = data.TrigType;
    info.coolTimeMax = data.CoolTime;
    // The cooldown starts full, so a new skill first fires only after coolTimeMax seconds of awake
    // Idle time.
    info.curCoolTime = info.coolTimeMax;
    info.refValue1 = data.RefValue1;
    info.refValue2 = data.RefValue2;
    info.refValue3 = data.RefValue3;
    info.libs[0] = data.Lib1;
    info.libs[1] = data.Lib2;
    info.libs[2] = data.Lib3;
    info.libs[3] = data.Lib4;
    info.libs[4] = data.Lib5;
    info.libs[5] = data.Lib6;
    info.hitLibs[0] = data.HitLib1;
    info.hitLibs[1] = data.HitLib2;
    info.hitLibs[2] = data.HitLib3;

    m_SkillInfo.Add(info);
  }


  public void SetInfo(int level, int grade)
  {
    // Skills and passives are reset before the lookup; if PetData is missing, the pet keeps no
    // skills.
    m_SkillInfo.Clear();

    for (int i = 0; i < m_PassiveIds.Length; ++i)
      m_PassiveIds[i] = 0;

    m_Level = level;
    m_Grade = grade;

    // The row is keyed by pet id and grade, so m_Grade must be assigned first.
    PetData data = FileManager.findPetData(m_Id, m_Grade);
    if (data == null)
    {
      SDebug.Log("PetData is null - ID: " + m_Id);
      return;
    }

    if (data.PassiveId1 > 0)
      m_PassiveIds[0] = data.PassiveId1;

    if (data.PassiveId2 > 0)
      m_PassiveIds[1] = data.PassiveId2;

    if (data.PassiveId3 > 0)
      m_PassiveIds[2] = data.PassiveId3;

    // Skills are added in the order SkillId1, SkillId2, then SuperSkillId, which sets the priority
    // in Idle_Update.
    if (data.SkillId1 > 0)
    {
      AddSkillInfo(data.SkillId1);
    }
    if (data.SkillId2 > 0)
    {
      AddSkillInfo(data.SkillId2);
    }
    if (data.SuperSkillId > 0)
    {
      AddSkillInfo(data.SuperSkillId);
    }
    
    //---
    float min = CommonHelper.GetPetStat(EnumDefine.PetStatT.Min, m_Id, m_Grade, m_Level);
    float mag = CommonHelper.GetPetStat(EnumDefine.PetStatT.MAG, m_Id, m_Grade, m_Level);
    float intel = CommonHelper.GetPetStat(EnumDefine.PetStatT.INT, m_Id, m_Grade, m_Level);
    float addDmg = CommonHelper.GetPetStat(EnumDefine.PetStatT.ADDDMG, m_Id, m_Grade, m_Level);
    
    m_EncStats[0] = AhHelper.EncFloat(min); 
    m_EncStats[1] = AhHelper.EncFloat(mag);
    m_EncStats[2] = AhHelper.EncFloat(intel);
    m_EncStats[3] = AhHelper.EncFloat(addDmg);
  }

  public void RefreshStat()
  {
    // Needs the owner, because every bonus comes from the owner's item passives.
    if (m_OwnerHero == null)
    {
      Debug.LogError("Not Set Owner Hero!");
      return;
    }

    float value = 0f;


    // Passive values are percentages: 20 becomes a 0.2 rate.
    float passiveRefValue1 = m_OwnerHero.GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveT.PETCoolTime);
    float passiveRateRef1 = 0f;
    if (passiveRefValue1 > 0f)
    {
      passiveRateRef1 = passiveRefValue1 * 0.01f;

      for (int i = 0; i < m_SkillInfo.Count; ++i)
      {
        if (m_SkillInfo[i].trigType == EnumDefine.PetSkillTrigType.SuperSkill)
          continue;

        // The reduction works on the current coolTimeMax, so each call shrinks it again: 10s at 20
        // gives 8s, and a second call gives 6.4s. Super skills are skipped, and the countdown is
        // reset to the new maximum.
        m_SkillInfo[i].coolTimeMax -= m_SkillInfo[i].coolTimeMax * passiveRateRef1;
        m_SkillInfo[i].curCoolTime = m_SkillInfo[i].coolTimeMax;
      }
    }


    passiveRefValue1 = m_OwnerHero.GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveT.PETMIN);
    if (passiveRefValue1 > 0f)
    {
      passiveRateRef1 = passiveRefValue1 * 0.01f;

      // The bonus is added to the current decoded value, so repeated calls stack: Min 100 at 10
      // gives 110, then 121. ADDDMG is not adjusted here.
      value = GetStatusBase(EnumDefine.PetBaseStatT.Min);
      value += value * passiveRateRef1;
      m_EncStats[0] = AhHelper.EncFloat(value);
    }

    passiveRefValue1 = m_OwnerHero.GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveT.PETMAG);
    if (passiveRefValue1 > 0f)
    {
      passiveRateRef1 = passiveRefValue1 * 0.01f;

      value = GetStatusBase(EnumDefine.PetBaseStatT.MAG);
      value += value * passiveRateRef1;
      m_EncStats[1] = AhHelper.EncFloat(value);
    }

    passiveRefValue1 = m_OwnerHero.GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveT.PETINT);
    if (passiveRefValue1 > 0f)
    {
      passiveRateRef1 = passiveRefValue1 * 0.01f;

      value = GetStatusBase(EnumDefine.PetBaseStatT.INT);
      value += value * passiveRateRef1;
      m_EncStats[2] = AhHelper.EncFloat(value);
    }
  }

  public float GetStatusBase(EnumDefine.PetBaseStatT statT)
  {
    // The cast enum value is the array index, so statT must be 0 to 3.
    return AhHelper.DecToFloat(m_EncStats[(int)statT]);
  }

  /// <summary>
  /// Fills m_HitEnemys with enemies that overlap a sphere. A target counts when the distance from
  /// the collider center, minus the target's body radius, is within the sphere radius. For example,
  /// radius 2 and a target 2.5 away with body radius 0.6 gives 1.9, which is a hit.
  /// </summary>
  void ResearchRangeSkillHit(SphereCollider weaponCol, EnumDefine.AttackerType attackerType, int attackedSndId)
  {
    m_HitEnemys.Clear();

    Vector3 hitPos = weaponCol.transform.position;
    float range = weaponCol.radius;

    for (int i = 0; i < ObjectManager.m_Monsters.Count; ++i)
    {
      _BaseMonster mon = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();

      // Same-team and currently unattackable monsters are skipped.
      if (mon.GetTeamId() == GetTeamId())
        continue;

      if (!mon.IsPossibleAttacked())
        continue;

      float dist = Vector3.Distance(hitPos, mon.gameObject.transform.position);

      dist -= mon.GetBodyRadius();
      
      if (dist <= range)
      {
        // The hit sound plays once per target struck, not once per attack.
        if (attackedSndId >= 0)
          SndManager.PlaySnd(attackedSndId, gameObject);

        m_HitEnemys.Add(mon);
      }
    }

    // Stuff monsters can be hit by normal pet skills but not by the super skill.
    if (attackerType != EnumDefine.AttackerType.PetSuperSkill)
    {
      for (int i = 0; i < ObjectManager.m_StuffMonsters.Count; ++i)
      {
        _BaseMonster mon = ObjectManager.m_StuffMonsters[i].GetComponent<_BaseMonster>();

        if (mon.GetTeamId() == GetTeamId())
          continue;

        if (!mon.IsPossibleAttacked())
          continue;

        float dist = Vector3.Distance(hitPos, mon.gameObject.transform.position);

        dist -= mon.GetBodyRadius();

        if (dist <= range)
        {
          if (attackedSndId >= 0)
            SndManager.PlaySnd(attackedSndId, gameObject);

          m_HitEnemys.Add(mon);
        }
      }
    }

    for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
    {
      _BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();

      if (hero.GetTeamId() == GetTeamId())
        continue;

      // Heroes hit by the super skill pass a separate attackability check from the one used for
      // other pet skills.
      if (attackerType == EnumDefine.AttackerType.PetSuperSkill)
      {
        if (!hero.IsPossibleAttackedPetSuperSkill())
          continue;
      }
      else
      {
        if (!hero.IsPossibleAttacked())
          continue;
      }

      float dist = Vector3.Distance(hitPos, hero.gameObject.transform.position);

      dist -= hero.GetBodyRadius();

      if (dist <= range)
      {
        if (attackedSndId >= 0)
          SndManager.PlaySnd(attackedSndId, gameObject);

        m_HitEnemys.Add(hero);
      }
    }

  }

  /// <summary>
  /// Rolls the skill's libs, sends each buff and debuff result to the controller, then clears both
  /// lists so the next hit frame starts empty.
  /// </summary>
  void TryLibs(SkillInfo si)
  {
    _PetCtrl myCtrl = (_PetCtrl)m_Ctrl;

    ResearchLibResInfo(si);
    if (m_LibBuffResInfo.Count > 0)
    {
      for (int i = 0; i < m_LibBuffResInfo.Count; ++i)
        myCtrl.OnLibBuffHit( m_LibBuffResInfo[i] );
    }
    
    if (m_LibDebuffResInfo.Count > 0)
    {
      for (int i = 0; i < m_LibDebuffResInfo.Count; ++i)
        myCtrl.OnLibDebuffHit( m_LibDebuffResInfo[i] );
    }

    m_LibBuffResInfo.Clear();
    m_LibDebuffResInfo.Clear();
  }
  
  /// <summary>
  /// Each lib passes when a roll in 0..100 is at or below its Rate. Rate 30 passes about 30% of the
  /// time, and Rate 100 or more always passes.
  /// </summary>
  void ResearchLibResInfo(SkillInfo info)
  {
    m_LibBuffResInfo.Clear();
    m_LibDebuffResInfo.Clear();

    for (int i = 0; i < info.libs.Length; ++i)
    {
      if (info.libs[i] <= 0)
        continue;

      PetSkillLibData libData = FileManager.findPetSkillLibData(info.libs[i]);
      if (libData == null)
        continue;

      float ranVal = Random.Range(0f, 100f);
      if (ranVal > libData.Rate)
        continue;
      
      // A lib with both a buff id and a debuff id yields two results with the same params. Count
      // must be positive, and a result with no targets is dropped.
      if (libData.BuffId > 0 && libData.Count > 0)
      {
        LibResInfo buffRes = new LibResInfo();

        buffRes.buffT = (EnumDefine.BuffT)libData.BuffId;
        buffRes.param1 = libData.Param1;
        buffRes.param2 = libData.Param2;
        buffRes.param3 = libData.Param3;

        SetLibBuffTargets(buffRes, libData.Count );
        if (buffRes.targets.Count > 0)
        {
          m_LibBuffResInfo.Add(buffRes);
        }
      }

      if (libData.DebuffId > 0 && libData.Count > 0)
      {
        LibResInfo debuffRes = new LibResInfo();

        debuffRes.debuffT = (EnumDefine.DebuffT)libData.DebuffId;
        debuffRes.param1 = libData.Param1;
        debuffRes.param2 = libData.Param2;
        debuffRes.param3 = libData.Param3;

        SetLibDebuffTargets(debuffRes, libData.Count);
        if (debuffRes.targets.Count > 0)
        {
          m_LibDebuffResInfo.Add(debuffRes);
        }
      }
    }
  }

  /// <summary>
  /// The owner is always the first target, then other heroes on the owner's team, up to countMax.
  /// With countMax 1 only the owner is buffed.
  /// </summary>
  void SetLibBuffTargets(LibResInfo res, int countMax)
  {
    res.targets.Clear();

    if (countMax <= 0)
      return;

    int addCount = 0;

    res.targets.Add(m_OwnerHero); ++addCount;

    if (addCount >= countMax)
      return;

    for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
    {
      // Heroes are matched by name, so the owner is not added a second time.
      if (m_OwnerHero.GetName() == ObjectManager.m_HeroScripts[i].GetName())
        continue;

      if (m_OwnerHero.GetTeamId() != ObjectManager.m_HeroScripts[i].GetTeamId())
        continue;

      res.targets.Add(ObjectManager.m_HeroScripts[i]);

      ++addCount;

      if (addCount >= countMax)
        return;
    }
  }

  /// <summary>
  /// Targets in priority order: enemy heroes, then enemy boss monsters from the elite list, then
  /// non-boss enemy monsters. With countMax 3, one enemy hero and one boss, the result is the hero,
  /// the boss and the first ordinary monster.
  /// </summary>
  void SetLibDebuffTargets(LibResInfo res, int countMax)
  {
    res.targets.Clear();

    if (countMax <= 0)
      return;

    int addCount = 0;
    
    for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
    {
      if (m_OwnerHero.GetName() == ObjectManager.m_HeroScripts[i].GetName())
        continue;

      if (m_OwnerHero.GetTeamId() == ObjectManager.m_HeroScripts[i].GetTeamId())
        continue;

      res.targets.Add(ObjectManager.m_HeroScripts[i]);

      ++addCount;

      if (addCount >= countMax)
        return;
    }

    for (int i = 0; i < ObjectManager.m_EliteBodyMons.Count; ++i)
    {
      _BaseMonster mon = ObjectManager.m_EliteBodyMons[i].GetComponent<_BaseMonster>();

      if (mon == null) continue;

      if (m_OwnerHero.GetTeamId() == mon.GetTeamId())
        continue;
      
      if (mon.GetGrade() != EnumDefine.MonGrade.BOSS)
        continue;

      res.targets.Add(mon);

      ++addCount;

      if (addCount >= countMax)
        return;
    }

    for (int i = 0; i < ObjectManager.m_Monsters.Count; ++i)
    {
      _BaseMonster mon = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();

      if (mon == null) continue;

      if (m_OwnerHero.GetTeamId() == mon.GetTeamId())
        continue;

      if (mon.GetGrade() == EnumDefine.MonGrade.BOSS)
        continue;

      res.targets.Add(mon);

      ++addCount;

      if (addCount >= countMax)
        return;
    }
  }

  /// <summary>
  /// Picks up to refValue1 targets, the owner first and then teammates, and up to refValue2 debuffs
  /// from each. A value of 0.9 truncates to 0 and yields nothing.
  /// </summary>
  void ResearchRemoveDebuffResInfo(SkillInfo si)
  {
    m_RemoveDebuffResInfo.Clear();

    int removeTargetMax = (int)si.refValue1;
    int removeCountMax = (int)si.refValue2;

    if (removeTargetMax <= 0 || removeCountMax <= 0)
      return;

    int addCount = 0;

    // A target with no debuffs still gets an entry, with an empty list.
    RemoveDebuffResInfo res = new RemoveDebuffResInfo();
    SetRemoveDebuffs(res, removeCountMax, m_OwnerHero);
    res.target = m_OwnerHero;
    m_RemoveDebuffResInfo.Add(res);
    ++addCount;

    if (addCount >= removeTargetMax)
      return;

    //--
    for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
    {
      if (m_OwnerHero.GetName() == ObjectManager.m_HeroScripts[i].GetName())
        continue;

      if (m_OwnerHero.GetTeamId() != ObjectManager.m_HeroScripts[i].GetTeamId())
        continue;

      res = new RemoveDebuffResInfo();
      SetRemoveDebuffs(res, removeCountMax, ObjectManager.m_HeroScripts[i]);
      res.target = ObjectManager.m_HeroScripts[i];
      m_RemoveDebuffResInfo.Add(res);

      ++addCount;

      if (addCount >= removeTargetMax)
        return;
    }

  }

  /// <summary>
  /// Walks from the end of the list, so the last-added debuffs are chosen first. For example, with
  /// three debuffs and a limit of 2, the third and second are taken. Only the types are recorded;
  /// removal happens in the controller.
  /// </summary>
  void SetRemoveDebuffs(RemoveDebuffResInfo info, int removeCountMax, _BaseCharacter target)
  {
    List<BaseDebuff> debuffList = target.GetDebuffList();
    int removeCount = 0;

    for (int i = debuffList.Count - 1; i >= 0; --i)
    {
      info.debuffs.Add((int)debuffList[i].GetDebuffType());

      ++removeCount;
      if (removeCount >= removeCountMax)
        return;
    }
  }

  /// <summary>
  /// Uses the same target order as SetLibDebuffTargets: enemy heroes, then boss monsters, then
  /// other enemy monsters, up to refValue1 targets.
  /// </summary>
  void ResearchRemoveBuffResInfo(SkillInfo si)
  {
    m_RemoveBuffResInfo.Clear();

    int removeTargetMax = (int)si.refValue1;
    int removeCountMax = (int)si.refValue2;

    if (removeTargetMax <= 0 || removeCountMax <= 0)
      return;

    RemoveBuffResInfo res = null;
    int addCount = 0;

    for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
    {
      if (m_OwnerHero.GetName() == ObjectManager.m_HeroScripts[i].GetName())
        continue;

      if (m_OwnerHero.GetTeamId() == ObjectManager.m_HeroScripts[i].GetTeamId())
        continue;

      res = new RemoveBuffResInfo();
      SetRemoveBuffs(res, removeCountMax, ObjectManager.m_HeroScripts[i]);
      res.target = ObjectManager.m_HeroScripts[i];
      m_RemoveBuffResInfo.Add(res);

      ++addCount;

      if (addCount >= removeTargetMax)
        return;
    }

    for (int i = 0; i < ObjectManager.m_EliteBodyMons.Count; ++i)
    {
      _BaseMonster mon = ObjectManager.m_EliteBodyMons[i].GetComponent<_BaseMonster>();

      if (mon == null) continue;

      if (m_OwnerHero.GetTeamId() == mon.GetTeamId())
        continue;

      if (mon.GetGrade() != EnumDefine.MonGrade.BOSS)
        continue;
      
      res = new RemoveBuffResInfo();
      SetRemoveBuffs(res, removeCountMax, mon);
      res.target = mon;
      m_RemoveBuffResInfo.Add(res);

      ++addCount;

      if (addCount >= removeTargetMax)
        return;
    }

    for (int i = 0; i < ObjectManager.m_Monsters.Count; ++i)
    {
      _BaseMonster mon = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();

      if (mon == null) continue;

      if (m_OwnerHero.GetTeamId() == mon.GetTeamId())
        continue;

      if (mon.GetGrade() == EnumDefine.MonGrade.BOSS)
        continue;
      
      res = new RemoveBuffResInfo();
      SetRemoveBuffs(res, removeCountMax, mon);
      res.target = mon;
      m_RemoveBuffResInfo.Add(res);

      ++addCount;

      if (addCount >= removeTargetMax)
        return;
    }

  }

  /// <summary>
  /// Mirrors SetRemoveDebuffs for buffs: the last entries first, up to removeCountMax.
  /// </summary>
  void SetRemoveBuffs(RemoveBuffResInfo info, int removeCountMax, _BaseCharacter target)
  {
    List<BaseBuff> buffList = target.GetBuffList();
    int removeCount = 0;

    for (int i = buffList.Count - 1; i >= 0; --i)
    {
      info.buffs.Add((int)buffList[i].GetBuffType());

      ++removeCount;
      if (removeCount >= removeCountMax)
        return;
    }
  }



  //--------------------------------------------------------------
  //-- Event Handle Functions In AniEvt Class
  public void OnLobbyActionEnd()
  {
    // Fired when Idle2 ends, as registered in Init.
    ChangeState((int)eState.LobbyIdle, null);
  }

  /// <summary>
  /// Fired at the end of each skill clip; entering Idle clears m_CurSkillIdx.
  /// </summary>
  public void OnSkillEnd()
  {
    ChangeState((int)eState.Idle, null);
  }

  /// <summary>
  /// The skill's hit frame. Effects and sounds play on every instance, but damage, removals and lib
  /// rolls reach the controller only when it is awake. The SuperSkill trigger has no branch here;
  /// OnSuperSkillOn handles it.
  /// </summary>
  public void OnSkillOn()
  {
    if (m_CurSkillIdx < 0 || m_CurSkillIdx >= m_SkillInfo.Count)
      return;

    SkillInfo info = m_SkillInfo[m_CurSkillIdx];
    _PetCtrl myCtrl = null;

    // The controller spawns the shot; no hit scan is made here.
    if (info.trigType == EnumDefine.PetSkillTrigType.ShootBullet)
    {
      if (m_ShootBulletSkill.m_HitEffId >= 0 && m_CenterDummy != null)
      {
        GameObject effObj = FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, m_CenterDummy.transform.position, 0f);
        effObj.SendMessage("SetEffScale", m_ShootBulletSkill.m_HitEffScale);
      }

      if (m_ShootBulletSkill.m_HitSndId >= 0)
        SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, gameObject);

      if (m_Ctrl.IsAwake())
      {
        myCtrl = (_PetCtrl)m_Ctrl;

        myCtrl.OnShootAttack(info, m_ShootBulletSkill);
        TryLibs(info);
      }
    }
    else if (info.trigType == EnumDefine.PetSkillTrigType.NearAttack)
    {
      if (m_RangeAttackSkill.m_HitEffId >= 0 && m_CenterDummy != null)
      {
        GameObject effObj = FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, m_CenterDummy.transform.position, 0f);
        effObj.SendMessage("SetEffScale", m_RangeAttackSkill.m_HitEffScale);
      }

      if (m_RangeAttackSkill.m_HitSndId >= 0)
        SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);

      // The hit sphere is the skill's own collider at this frame, so the pet's pose at the hit
      // time decides what is struck.
      ResearchRangeSkillHit(m_RangeAttackSkill.m_SphereCol, EnumDefine.AttackerType.PetSkill, m_RangeAttackSkill.m_AttackedSndId);

      if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
      {
        myCtrl = (_PetCtrl)m_Ctrl;

        for (int i = 0; i < m_HitEnemys.Count; ++i)
        {
          myCtrl.OnNearAttackHit(m_HitEnemys[i], info, m_RangeAttackSkill);
        }
      }
      // Cleared even when asleep, because the scan ran anyway.
      m_HitEnemys.Clear();

      if (m_Ctrl.IsAwake())
      {
        TryLibs(info);
      }
    }
    else if (info.trigType == EnumDefine.PetSkillTrigType.DashAttack)
    {
      if (m_DashAttackSkill.m_HitEffId >= 0 && m_CenterDummy != null)
      {
        GameObject effObj = FxManager.PlayEff(m_DashAttackSkill.m_HitEffId, m_CenterDummy.transform.position, 0f);
        effObj.SendMessage("SetEffScale", m_DashAttackSkill.m_HitEffScale);
      }

      if (m_DashAttackSkill.m_HitSndId >= 0)
        SndManager.PlaySnd(m_DashAttackSkill.m_HitSndId, gameObject);

      ResearchRangeSkillHit(m_DashAttackSkill.m_SphereCol, EnumDefine.AttackerType.PetSkill, m_DashAttackSkill.m_AttackedSndId);

      if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
      {
        myCtrl = (_PetCtrl)m_Ctrl;

        for (int i = 0; i < m_HitEnemys.Count; ++i)
        {
          myCtrl.OnDashAttackHit(m_HitEnemys[i], info, m_DashAttackSkill);
        }
      }
      m_HitEnemys.Clear();

      if (m_Ctrl.IsAwake())
      {
        TryLibs(info);
      }
    }
    else if (info.trigType == EnumDefine.PetSkillTrigType.Spell)
    {
      // The spell, remove-debuff and remove-buff branches all use m_SpellSkill's effect and sound.
      if (m_SpellSkill.m_HitEffId >= 0 && m_CenterDummy != null)
      {
        GameObject effObj = FxManager.PlayEff(m_SpellSkill.m_HitEffId, m_CenterDummy.transform.position, 0f);
        effObj.SendMessage("SetEffScale", m_SpellSkill.m_HitEffScale);
      }

      if (m_SpellSkill.m_HitSndId >= 0)
        SndManager.PlaySnd(m_SpellSkill.m_HitSndId, gameObject);
      
      if (m_Ctrl.IsAwake())
      {
        TryLibs(info);
      }
    }
    else if (info.trigType == EnumDefine.PetSkillTrigType.RemoveDebuffs)
    {
      if (m_SpellSkill.m_HitEffId >= 0 && m_CenterDummy != null)
      {
        GameObject effObj = FxManager.PlayEff(m_SpellSkill.m_HitEffId, m_CenterDummy.transform.position, 0f);
        effObj.SendMessage("SetEffScale", m_SpellSkill.m_HitEffScale);
      }

      if (m_SpellSkill.m_HitSndId >= 0)
        SndManager.PlaySnd(m_SpellSkill.m_HitSndId, gameObject);

      if (m_Ctrl.IsAwake())
      {
        myCtrl = (_PetCtrl)m_Ctrl;

        // Targets and types are gathered first and sent to the controller, then the scratch list
        // is cleared before the libs roll.
        ResearchRemoveDebuffResInfo(info);

        for (int i = 0; i < m_RemoveDebuffResInfo.Count; ++i)
        {
          myCtrl.OnRemoveDebuffsHit(m_RemoveDebuffResInfo[i].target, m_RemoveDebuffResInfo[i].debuffs);
        }

        m_RemoveDebuffResInfo.Clear();


        TryLibs(info);
      }
    }
    else if (info.trigType == EnumDefine.PetSkillTrigType.RemoveBuffs)
    {
      if (m_SpellSkill.m_HitEffId >= 0 && m_CenterDummy != null)
      {
        GameObject effObj = FxManager.PlayEff(m_SpellSkill.m_HitEffId, m_CenterDummy.transform.position, 0f);
        effObj.SendMessage("SetEffScale", m_SpellSkill.m_HitEffScale);
      }

      if (m_SpellSkill.m_HitSndId >= 0)
        SndManager.PlaySnd(m_SpellSkill.m_HitSndId, gameObject);

      if (m_Ctrl.IsAwake())
      {
        myCtrl = (_PetCtrl)m_Ctrl;

        ResearchRemoveBuffResInfo(info);

        for (int i = 0; i < m_RemoveBuffResInfo.Count; ++i)
        {
          myCtrl.OnRemoveBuffsHit(m_RemoveBuffResInfo[i].target, m_RemoveBuffResInfo[i].buffs);
        }

        m_RemoveBuffResInfo.Clear();


        TryLibs(info);
      }
    }
  }


  /// <summary>
  /// The super skill's hit frame. The scan always runs so hit sounds play, but results go out only
  /// when awake and a super skill entry exists.
  /// </summary>
  public void OnSuperSkillOn()
  {
    ResearchRangeSkillHit(m_SuperSkill.m_SphereCol, EnumDefine.AttackerType.PetSuperSkill, m_SuperSkill.m_AttackedSndId);

    if (m_Ctrl.IsAwake())
    {
      SkillInfo info = GetSuperSkillInfo();

      if (info != null)
      {
        _PetCtrl myCtrl = (_PetCtrl)m_Ctrl;

        for (int i = 0; i < m_HitEnemys.Count; ++i)
        {
          myCtrl.OnSuperSkillHit(m_HitEnemys[i], info, m_SuperSkill);
        }
      }
    }

    m_HitEnemys.Clear();
    
    if (m_Ctrl.IsAwake())
    {
      SkillInfo info = GetSuperSkillInfo();

      if (info != null)
      {
        TryLibs(info);
      }
    }
  }
  //------------------------------------------------




  //////////////////////////////////////////////////
  /// message handling
  public void OnMsg_Idle(BaseMsgData baseData)
  {
    // The payload is cast but not read; any Idle command resets to Idle.
    Idle_MsgData data = (Idle_MsgData)baseData;
    
    ChangeState((int)eState.Idle, null);
  }


  public void OnMsg_ShootAttack(BaseMsgData baseData)
  {
    ShootAttack_MsgData data = (ShootAttack_MsgData)baseData;

    // Turns toward the target over 0.2 before the attack animation starts.
    Turn(data.targetPos.Get(), 0.2f);
    ChangeState((int)eState.ShootAttack, null);
  }

  /// <summary>
  /// Spawns one bullet per direction. Bullet and controller pools are loaded lazily, sized by the
  /// direction count.
  /// </summary>
  public void OnMsg_CreateBullets(BaseMsgData baseData)
  {
    CreateBullets_MsgData data = (CreateBullets_MsgData)baseData;

    if (!ObjectManager.IsLoadedBulletSource(data.bulletId))
    {
      ObjectManager.LoadBulletSource(data.bulletId, data.dirs.Length);
    }

    for (int i = 0; i < data.dirs.Length; ++i)
    {
      // Names combine the pet name with a running uid, so bullets from one volley stay distinct.
      string bulletName = m_Name + "_Bullet_" + GetBulletUid().ToString();
      GameObject bulletObj = ObjectManager.IssueBullet(data.bulletId, bulletName);
      PetBullet bullet = bulletObj.GetComponent<PetBullet>();

      bullet.Shoot(GetTeamId(), m_Name, data.pos.Get(), data.dirs[i].Get(), data.damageRate, 0f);
      bullet.SetAttackedEffTime(data.attackedEffTime);
      bullet.SetAttackerType((EnumDefine.AttackerType)data.attackerType);
      bullet.SetAttackerEffInfo((EnumDefine.AttackerEffType)data.attackerEffType, data.attackerEffParam1);
      // An attackedEffType of -1 keeps the bullet's own setting, and a forced damage type of None
      // skips the forced damage info.
      if (data.attackedEffType != -1)
      {
        bullet.SetAttackedEffType((EnumDefine.AttackedEffT)data.attackedEffType);
      }
      EnumDefine.DmgAttT forceDmgAttT = (EnumDefine.DmgAttT)data.forceDmgAttType;
      if (forceDmgAttT != EnumDefine.DmgAttT.None) bullet.SetForceDmgInfo(forceDmgAttT, data.forceAttTDmgUPRate, data.forceDebuffTime);

      if (!CtrlManager.IsLoadedBulletCtrlSource(bullet.m_CtrlId))
      {
        CtrlManager.LoadBulletCtrlSource(bullet.m_CtrlId, data.dirs.Length);
      }

      GameObject ctrlObj = CtrlManager.IssueBulletCtrl(bulletObj);

      // A bullet controller is woken only when this pet's controller is awake, matching which side
      // reports hits.
      if (m_Ctrl.IsAwake())
      {
        ctrlObj.SendMessage("SetAwake", true);
      }
    }
  }

  public void OnMsg_NearAttack(BaseMsgData baseData)
  {
    NearAttack_MsgData data = (NearAttack_MsgData)baseData;

    Turn(data.targetPos.Get(), 0.2f);
    ChangeState((int)eState.NearAttack, null);
  }

  public void OnMsg_DashAttack(BaseMsgData baseData)
  {
    DashAttack_MsgData data = (DashAttack_MsgData)baseData;

    // Snaps to the sent start position and clears velocity so every instance dashes from the same
    // point.
    gameObject.transform.position = data.pos.Get();
    gameObject.rigidbody.velocity = Vector3.zero;
    Look(data.dir.Get());
    m_DashDir = data.dir.Get();

    Vector3 diff = data.targetPos.Get() - gameObject.transform.position;
    // The dash stops 0.3 short of the target: a target 5 away gives a budget of 4.7.
    m_DashAttackMoveMax = diff.magnitude - 0.3f;
    m_CurDashAttackMove = 0f;

    ChangeState((int)eState.DashAttack, null);
  }


  public void OnMsg_SpellSkill(BaseMsgData baseData)
  {
    SpellSkill_MsgData data = (SpellSkill_MsgData)baseData;

    ChangeState((int)eState.SpellSkill, null);
  }
  //--------------------------------------------------------------
  


  /////////////////////////////////////////////////
  /// States.
  /// 

  // Sleep State.
  public virtual void Sleep_Enter(StateParam param)
  {
  }


  // Idle State.
  public virtual void Idle_Enter(StateParam param)
  {
    if (m_OwnerHero != null)
    {
      // Faces a point 3 units ahead of the pet's node along the owner's facing direction.
      Vector3 eyeToPosNode = m_OwnerHero.m_PetNodes[m_SlotIdx].transform.position + (m_OwnerHero.GetDirection() * 3f);
      Turn(eyeToPosNode, 0.2f);
    }

    // Clearing the index ends the previous skill, so GetCurSkillInfo returns null until the next
    // one fires.
    m_CurSkillIdx = -1;

    PlayAni("Idle1", 0f, false, 1f);
  }

  public void Idle_Update(float delta)
  {
    m_StateTimer += delta;
        
    if (m_OwnerHero != null)
    {
      // After 0.2s of Idle the pet snaps to face that point every frame, tracking the owner's
      // turns.
      if (m_StateTimer >= 0.2f)
      {
        Vector3 eyeToPosNode = m_OwnerHero.m_PetNodes[m_SlotIdx].transform.position + (m_OwnerHero.GetDirection() * 3f);
        Turn(eyeToPosNode, 0f);
      }
    }


    // Above 0.7 speed the pet plays Move, with animation speed equal to half its velocity, clamped
    // to 0.5..1.5. Speed 2 gives 1.0, and speed 4 gives 2.0, which clamps to 1.5.
    if (gameObject.rigidbody.velocity.magnitude > 0.7f)
    {
      if (!m_FBX.animation.IsPlaying("Move"))
        PlayAni("Move", 0.2f, false, 1f);

      float aniSpeed = gameObject.rigidbody.velocity.magnitude * 0.5f;
      if (aniSpeed < 0.5f)
        aniSpeed = 0.5f;
      else if (aniSpeed > 1.5f)
        aniSpeed = 1.5f;
      ChangeAniSpeed("Move", aniSpeed);
    }
    else
    {
      if (!m_FBX.animation.IsPlaying("Idle1"))
        PlayAni("Idle1", 0.1f, false, 1f);
    }


    // Cooldowns tick only while the controller is awake and the owner is alive; the super skill is
    // not on this timer.
    if (m_Ctrl != null && m_Ctrl.IsAwake())
    {
      if (m_OwnerHero != null && !m_OwnerHero.IsDead())
      {
        for (int i = 0; i < m_SkillInfo.Count; ++i)
        {
          if (m_SkillInfo[i].trigType == EnumDefine.PetSkillTrigType.SuperSkill)
            continue;

          m_SkillInfo[i].curCoolTime -= delta;

          if (m_SkillInfo[i].curCoolTime <= 0f)
          {
            _PetCtrl myCtrl = (_PetCtrl)m_Ctrl;
            // The first ready skill the controller accepts wins, and the return stops the rest
            // from ticking this frame. A rejected skill stays ready and is retried each frame.
            if (myCtrl.OnTrySkill(m_SkillInfo[i]))
            {
              m_SkillInfo[i].curCoolTime = m_SkillInfo[i].coolTimeMax;

              m_CurSkillIdx = i;

              return;
            }
          }
        }
      }
    }
  }


  // ShootAttack State.
  public void ShootAttack_Enter(StateParam param)
  {
    PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
  }

  public void ShootAttack_Exit()
  {
    m_FBX.animation.Stop();
  }


  // NearAttack State.
  public void NearAttack_Enter(StateParam param)
  {
    PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);
  }

  public void NearAttack_Exit()
  {
    m_FBX.animation.Stop();
  }

  public void DashAttack_Enter(StateParam param)
  {
    SndManager.PlaySnd( 10, gameObject);

    // The dash animation plays until OnSkillEnd returns the pet to Idle.
    PlayAni(m_DashAttackSkill.m_SkillAniName, 0f, true, 1f);

    if (m_CenterDummy != null)
    {
      FxManager.PlayEff(13, m_CenterDummy.transform.position, 0f);
    }
  }

  public void DashAttack_Update(float delta)
  {
    m_StateTimer += delta;

    // Moves at 30 units per second, but a step is taken only while the running total is under the
    // budget, so the pet may stop up to one step early. With a budget of 4.7 and delta 0.1, the
    // first step totals 3 and moves, and the second totals 6 and does not, so the pet travels 3.
    m_CurDashAttackMove += 30f * delta;
    if (m_CurDashAttackMove < m_DashAttackMoveMax)
    {
      Vector3 pos = gameObject.transform.position;
      pos = pos + (GetDirection() * (30f * delta));
      gameObject.transform.position = pos;
    }

    // Facing is reapplied each frame so the dash keeps the direction it was sent.
    Look(m_DashDir);
  }

  // SuperSkill State.
  public void SuperSkill_Enter(StateParam param)
  {
    FxManager.PlayEff(203, gameObject.transform.position, 0f);

    // The pet is hidden while the super skill runs, and m_CurSkillIdx points at the super skill's
    // entry.
    gameObject.SetActive(false);
    
    m_CurSkillIdx = GetSuperSkillInfoIdx();
  }

  public void SuperSkill_Exit()
  {
    // Shows the pet again and plays the same effect as on entry, at its current position.
    gameObject.SetActive(true);
    FxManager.PlayEff(203, gameObject.transform.position, 0f);
  }


  // SpellSkill State.
  public void SpellSkill_Enter(StateParam param)
  {
    PlayAni(m_SpellSkill.m_SkillAniName, 0f, true, 1f);
  }

  public void SpellSkill_Exit()
  {
    m_FBX.animation.Stop();
  }


  public void LobbyIdle_Enter(StateParam param)
  {
    // The lobby idle loop; nothing in Update moves the pet on.
    PlayAni("Idle1", 0f, true, 1f);
  }

  public void LobbyIdle_Update(float delta)
  {
  }

  public void LobbyAction_Enter(StateParam param)
  {
    // A voice sound of -1 means none.
    if (m_VocSndId >= 0)
      SndManager.PlaySnd(m_VocSndId);

    // Its end fires OnLobbyActionEnd, as registered in Init, which returns the pet to LobbyIdle.
    PlayAni("Idle2", 0f, true, 1f);
  }
    
  /// States.
  //-------------------------

}

/*
 * _BaseAiCtrl is a MonoBehaviour bound by name to an actor; while awake, each frame it reads the
 * actor's current state and calls the handler registered for it. _HeroAiCtrl adds hero behaviour:
 * its Idle, MoveTo and Attack handlers set m_bAttack or send move messages toward the nearest
 * enemy or next waypoint. A timer triggers automatic potion presses. An AiActiveSkillInfo table
 * tracks MP cost and cooldowns for subclasses that fire skills themselves. Game callbacks toggle
 * m_bActive and forward to child controllers.
 */
using UnityEngine;
using System.Collections.Generic;

public class _BaseAiCtrl : MonoBehaviour
{
	#region delegate
	public delegate void StateFunc(float delta);
	#endregion

	#region attribute
	protected bool m_bAwake = false;

	protected string m_Name = "";
	protected int m_Id = GameDefine.INVALID_ID;

	protected GameObject m_OwnerObj = null;
	protected _BaseActor m_OwnerScript = null;

	/// <summary>
	/// Maps an owner state value, cast from EnumDefine.ObjState, to its handler; it is filled by
	/// RegistStateHandler after Init clears it.
	/// </summary>
	protected Dictionary<int, StateFunc> m_StateFuncs = new Dictionary<int, StateFunc>();
	protected int m_OwnerState = 0;

	protected WaypointTrig m_PrevWaypoint = null;
	protected WaypointTrig m_NextWaypoint = null;

	protected float m_StateTimer = 0f;
	#endregion
	
	public _BaseAiCtrl()
	{
	}

	/// <summary>
	/// Finds the owner by targetName, renames this GameObject after it, and resets state.
	/// Subclasses call this first and register handlers afterwards. If the owner lacks a
	/// _BaseActor, it logs an error and returns before the waypoint and handler reset.
	/// </summary>
	public virtual void Init(int id, string targetName)
	{
		// clear
		m_bAwake = false;

		// static
		m_Name = targetName + "_AiCtrl";
		m_OwnerObj = ObjectManager.FindObject(targetName);
		m_OwnerScript = m_OwnerObj.GetComponent<_BaseActor>();
        m_Id = id;

        // my name set
        this.gameObject.name = m_Name;

		// not found _BaseActor
		if (m_OwnerScript == null) {
			Debug.LogError("Not Found _BaseActor.");
			return;
		}

        // clear
        m_NextWaypoint = null;
        m_PrevWaypoint = null;

        // clear
		m_StateFuncs.Clear();
		m_StateTimer = 0f;
	}

	// common interface

	public int GetId()
	{
		return m_Id;
	}
	public string GetName()
	{
		return m_Name;
	}

    /// <summary>
    /// Each call fires OnWake or OnSleep even when the flag is unchanged.
    /// </summary>
    public void SetAwake(bool flag)
    {
        m_bAwake = flag;

        if (m_bAwake) {
            OnWake();
        }
        else {
            OnSleep();
        }
    }
    public bool IsAwake()
    {
        return m_bAwake;
    }
	
	protected virtual void OnWake()
	{
	}
	protected virtual void OnSleep()
	{
	}
	/// <summary>
	/// Dictionary.Add throws on a second handler for the same state, so each state is registered
	/// once per Init.
	/// </summary>
	protected void RegistStateHandler(int state, StateFunc func)
	{
		m_StateFuncs.Add(state, func);
	}

	protected void Update()
	{
		if (!m_bAwake) {
			return;
		}
		UpdateCtrl(Time.deltaTime);
	}
	protected virtual void UpdateCtrl(float delta)
	{
        // get owner state
        m_OwnerState = m_OwnerScript.GetCurState();

		if (m_StateFuncs.ContainsKey(m_OwnerState)) {
			m_StateFuncs[m_OwnerState](delta);
		}
	}
}


/// <summary>
/// Holds a skill's current and maximum cooldown as strings written with AhHelper.EncFloat and read
/// back with DecToFloat, plus its MP cost.
/// </summary>
public class AiActiveSkillInfo
{
	public string m_CurCoolTimeStr;
	public string m_CoolTimeMaxStr;
	public float m_MpCost;

	public AiActiveSkillInfo()
	{
	}
}

public class _HeroAiCtrl : _BaseAiCtrl
{
	// property
	protected _BaseHero m_Hero;
	protected _HeroCtrl m_HeroCtrl;

	// flag
	protected bool m_bActive;
	/// <summary>
	/// Set by the state handlers when the nearest enemy is inside the attack radius, and read
	/// through IsAttack.
	/// </summary>
	protected bool m_bAttack;

	/// <summary>
	/// MoveToEnemy and MoveToNextWaypoint share this timer, so elapsed time carries over when the
	/// hero switches between chasing and waypoint travel.
	/// </summary>
	protected float m_SearchTimer;
	protected float m_EnemySearchDelayMax = 0.5f;
	protected float m_WaySearchDelayMax = 1.0f;
    /// <summary>
    /// Fraction of m_AutoAttackRange used as the attack radius; a range of 2.0 gives 1.6.
    /// </summary>
    protected float m_AttackRadiusRate = 0.8f;

    protected float m_PotionCheckTimer;
    protected float m_PotionCheckDelayMax = 1.0f;

	// childs
	protected List<_HeroAiCtrl> m_ChildAiCtrls = new List<_HeroAiCtrl>();

	// skill info
	protected Dictionary<EnumDefine.SkillID, AiActiveSkillInfo> m_SkillInfo = new Dictionary<EnumDefine.SkillID, AiActiveSkillInfo>();

	public _HeroAiCtrl()
	{
	}

	public bool IsAttack()
	{
		return m_bAttack;
	}
	public _BaseHero GetHero()
	{
		return m_Hero;
	}
	
	public void AddChildAiCtrl(_HeroAiCtrl child)
	{
		m_ChildAiCtrls.Add(child);
	}
	public void RemoveChildAiCtrl(_HeroAiCtrl child)
	{
		bool isExist = m_ChildAiCtrls.Exists((aiCtrl) => { return (aiCtrl == child); });
		if (isExist) {
			m_ChildAiCtrls.Remove(child);
		}
	}
	public List<_HeroAiCtrl> GetChildAiCtrls()
	{
		return m_ChildAiCtrls;
	}

	/// <summary>
	/// Casts the owner to _BaseHero, takes its controller, and registers the three shared handlers.
	/// m_bActive starts false, so the AI stays passive until a spawn, zone or monster-clear
	/// callback turns it on.
	/// </summary>
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);

		// owner
		m_Hero = (_BaseHero)m_OwnerScript;

        // hero ctrl
        m_HeroCtrl = (_HeroCtrl)m_Hero.GetCtrl();

        // ai child link
        m_ChildAiCtrls.Clear();

		// state func
        RegistStateHandler((int)EnumDefine.ObjState.Idle, Idle_Update);
		RegistStateHandler((int)EnumDefine.ObjState.MoveTo, MoveTo_Update);
		RegistStateHandler((int)EnumDefine.ObjState.Attack, Attack_Update);

		// others
		m_bActive = false;
        m_bAttack = false;
		m_SearchTimer = 0f;

        // potion
        m_PotionCheckTimer = 0f;

        // clear
        m_SkillInfo.Clear();
	}

    /// <summary>
    /// Looks up the skill data for this level and adds an entry with current cooldown 0, so the
    /// skill is ready at once. Returns false with an error if no data exists. A repeated skillId
    /// throws from Dictionary.Add.
    /// </summary>
    public bool AddActiveSkillInfo(EnumDefine.SkillID skillId, int level)
    {
		SkillDefine.BaseActiveSkillInfo info = SkillDefine.FindActiveSkillInfo(skillId, level);
		if (info == null) {
			Debug.LogError("Not Found BaseActiveSkillInfo: " + skillId);
			return false;
		}

		AiActiveSkillInfo item = new AiActiveSkillInfo();
		item.m_CurCoolTimeStr = AhHelper.EncFloat(0f);
		item.m_CoolTimeMaxStr = AhHelper.EncFloat(info.GetCollTime());
		item.m_MpCost = info.GetMPCost();

		m_SkillInfo.Add(skillId, item);
		return true;
    }

	
    /// <summary>
    /// Checks, in order: controller awake, skill registered, hero not already in that skill or an
    /// item skill, hero able to cast, cooldown at 0, and current MP at least the cost.
    /// </summary>
    protected bool IsPossibleSkillTrigger(EnumDefine.SkillID skillId)
    {
        // hero ctrl
        if (!m_HeroCtrl.IsAwake()) {
            return false;
        }

		// find info
		if (!m_SkillInfo.ContainsKey(skillId)) {
			return false;
		}

		// active skill state
		if (m_Hero.IsSkillState(skillId)) {
			return false;
		}
		
		// item skill state
		if (m_Hero.IsItemSkillState()) {
			return false;
		}
		
		// possible
		if (!m_Hero.IsPossibleSkill()) {
			return false;
		}
        
		// cool down time
        if (AhHelper.DecToFloat(m_SkillInfo[skillId].m_CurCoolTimeStr) > 0f) {
			return false;
		}

		// mp check
		float currMp = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MP);
		if (currMp < m_SkillInfo[skillId].m_MpCost) {
			return false;
		}

    	return true;
    }

    /// <summary>
    /// Deducts the MP cost, clamped at 0, asks the hero controller to use the skill, and restarts
    /// the cooldown at its maximum. The spawn controllers call this only after
    /// IsPossibleSkillTrigger passes.
    /// </summary>
    protected void TryActiveSkill(EnumDefine.SkillID skillId)
    {
        // hero ctrl
        if (!m_HeroCtrl.IsAwake()) {
            return;
        }

		// find info
		if (!m_SkillInfo.ContainsKey(skillId)) {
			return;
		}

		// sub mp
		float currMp = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MP);
		currMp -= m_SkillInfo[skillId].m_MpCost;
		if (currMp < 0f) {
			currMp = 0f;
		}
		m_Hero.SetStatusBase(EnumDefine.BaseStatT.MP, currMp);

		// cool time
		m_HeroCtrl.OnUseActiveSkill(skillId, false);
		float skillMaxCoolTime = AhHelper.DecToFloat(m_SkillInfo[skillId].m_CoolTimeMaxStr);
		m_SkillInfo[skillId].m_CurCoolTimeStr = AhHelper.EncFloat(skillMaxCoolTime);
    }
	/// <summary>
	/// Runs the state handler first, then accumulates time toward a potion check once per
	/// m_PotionCheckDelayMax seconds (1 by default).
	/// </summary>
	protected override void UpdateCtrl(float delta)
	{
		base.UpdateCtrl(delta);
		
		// potion check
        m_PotionCheckTimer += delta;
        if (m_PotionCheckTimer >= m_PotionCheckDelayMax) {
	        m_PotionCheckTimer = 0f;
            CheckPotionUse();
        }
	}

    /// <summary>
    /// Each potion button is sent OnPressBtn when its dev flag is on, its ratio is at most 0.3, and
    /// the button is active. For example, 25 of 100 HP gives 0.25 and presses the HP potion.
    /// </summary>
    private void CheckPotionUse()
    {
        // HealthPotion
        if (GeneralDefine.m_DevAutoHpPotion) {
            float maxHp = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MHP);
		    float currHp = m_Hero.GetStatusBase(EnumDefine.BaseStatT.Min);
            float hpRate = currHp / maxHp;
            if (hpRate <= 0.3f &&
                UIManager.m_HpPotionBtn != null &&
                UIManager.m_HpPotionBtn.activeInHierarchy) {
                UIManager.m_HpPotionBtn.SendMessage("OnPressBtn");
            }
        }

        // ManaPotion
        if (GeneralDefine.m_DevAutoMpPotion) {
            float maxMp = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MMP);
		    float currMp = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MP);
            float mpRate = currMp / maxMp;
            if (mpRate <= 0.3f &&
                UIManager.m_MpPotionBtn != null &&
                UIManager.m_MpPotionBtn.activeInHierarchy) {
                UIManager.m_MpPotionBtn.SendMessage("OnPressBtn");
            }
        }
    }

    /// <summary>
    /// Counts each cooldown down only while the hero is not in that skill's state, so the countdown
    /// starts after the skill ends. It clamps at 0, so 0.1 minus a delta of 0.3 becomes 0.
    /// </summary>
    protected void UpdateCoolTime(float delta)
    {
		foreach (KeyValuePair<EnumDefine.SkillID,AiActiveSkillInfo> pair in m_SkillInfo) {
			EnumDefine.SkillID skillId = pair.Key;
			AiActiveSkillInfo info = pair.Value;
			
			float curCoolTime = AhHelper.DecToFloat(info.m_CurCoolTimeStr);

			if (curCoolTime > 0f &&
				!m_Hero.IsSkillState(skillId)) {

				curCoolTime -= delta;
				if (curCoolTime < 0f) {
					curCoolTime = 0f;
				}
		
				info.m_CurCoolTimeStr = AhHelper.EncFloat(curCoolTime);
			}
		}
	}

	// callback by spawner
	public void OnSpawned()
	{
		// Enables the AI, faces the direction of ObjectManager.m_MyHeroScript, starts a rush and
		// plays an effect at the hero's position.
		m_bActive = true;
        m_Hero.Look(ObjectManager.m_MyHeroScript.GetDirection());

        // spawn skill
        m_HeroCtrl.OnUseRush();
		FxManager.PlayEff(203, m_Hero.transform.position, 0f);
	}
	// callback by main game
	public void OnStageClear()
	{
		// Each lifecycle callback sets m_bActive and repeats itself on every child controller,
		// which in turn repeat it on their own children.
		m_bActive = false;

		// sync with child
		for (int i = 0; i < m_ChildAiCtrls.Count; ++i) {
			m_ChildAiCtrls[i].OnStageClear();
		}
	}
	// callback by mtb
	public void OnZoneStart(int zoneIdx)
	{
		m_bActive = true;

		// sync with child
		for (int i = 0; i < m_ChildAiCtrls.Count; ++i) {
			m_ChildAiCtrls[i].OnZoneStart(zoneIdx);
		}
	}
	// callback by mtb
	public void OnZoneClear(int zoneIdx)
	{
		m_bActive = false;

		// sync with child
		for (int i = 0; i < m_ChildAiCtrls.Count; ++i) {
			m_ChildAiCtrls[i].OnZoneClear(zoneIdx);
		}
	}
	// callback by monclear trig
	public void OnMonClear(MonClearCheckTrig trig)
	{
		m_bActive = false;
		// Resetting the timer makes the next movement search wait a full delay.
		m_SearchTimer = 0f;

		// sync with child
		for (int i = 0; i < m_ChildAiCtrls.Count; ++i) {
			m_ChildAiCtrls[i].OnMonClear(trig);
		}
	}
	// callback by monclear trig
	public void OnMonClearActionTriggerd(MonClearCheckTrig trig)
	{
		m_bActive = true;
		m_SearchTimer = 0f;

		// sync with child
		for (int i = 0; i < m_ChildAiCtrls.Count; ++i) {
			m_ChildAiCtrls[i].OnMonClearActionTriggerd(trig);
		}
	}
	// callback by wp trig
	public void OnEnterWaypoint(WaypointTrig wp)
	{
		// Setting the timer to the waypoint delay makes the next movement call search at once.
		m_SearchTimer = m_WaySearchDelayMax;

		// sync with child
		for (int i = 0; i < m_ChildAiCtrls.Count; ++i) {
			m_ChildAiCtrls[i].OnEnterWaypoint(wp);
		}
	}
	
	protected override void OnWake()
	{
		base.OnWake();
		m_SearchTimer = m_WaySearchDelayMax;
	}
	protected override void OnSleep()
	{
		base.OnSleep();
		m_SearchTimer = 0f;

		// Stops a hero that is still walking by sending an Idle message at its current position
		// and direction.
		if (m_Hero.GetCurState() == (int)EnumDefine.ObjState.MoveTo) {
			SendObjMsgHelper.SendMsg_Idle(m_Hero.GetName(), m_Hero.GetName(), m_Hero.GetDirection(), m_Hero.transform.position);
		}
	}
	
	/// <summary>
	/// Searches at most once per m_WaySearchDelayMax, and sends a MoveTo only when the hero can
	/// move and a next waypoint exists.
	/// </summary>
	protected void MoveToNextWaypoint(float delta)
	{
		m_SearchTimer += delta;
		if (m_SearchTimer >= m_WaySearchDelayMax) {
			m_SearchTimer = 0f;

			// possible moveto
			if (m_Hero.IsPossibleMoveTo()) {
				WaypointTrig nextWaypoint = PlayHelper.SearchNextWaypoint(m_Hero.gameObject);
				if (nextWaypoint != null) {
					SendObjMsgHelper.SendMsg_MoveTo(m_Hero.GetName(), m_Hero.GetName(), m_Hero.transform.position, nextWaypoint.transform.position);
				}
			}
		}
	}
	protected void MoveToEnemy(GameObject mon, float delta)
	{
		m_SearchTimer += delta;
		if (m_SearchTimer >= m_EnemySearchDelayMax) {
			m_SearchTimer = 0f;

			// possible moveto
			if (m_Hero.IsPossibleMoveTo()) {
				SendObjMsgHelper.SendMsg_MoveTo(m_Hero.GetName(), m_Hero.GetName(), m_Hero.transform.position, mon.transform.position);
			}
		}
	}
	
	public virtual void Idle_Update(float delta)
	{
		if (!PlayHelper.IsPlayerAllReady()) {
			return;
		}

		if (PlayHelper.IsStageClear()) {
			return;
		}

		if (!m_bActive) {
			return;
		}
	
        // possible move to
		GameObject mon = null;
		float monDist = PlayHelper.GetNearEnemyDistance(m_Hero, 100f, out mon);
		// A negative distance is treated as no enemy, which sends the hero toward the next
		// waypoint. With m_AutoAttackRange 2.0, an enemy at 1.5 sets attack, and one at 3 starts a
		// chase.
		if (monDist >= 0.0f) {
			if (monDist <= (m_Hero.m_AutoAttackRange * m_AttackRadiusRate)) {	// attack
                m_bAttack = true;
            }
			else {	// close
                m_bAttack = false;
				MoveToEnemy(mon, delta);
			}
		}
		else {	// next waypoint
            m_bAttack = false;
			MoveToNextWaypoint(delta);
		}

        // if avail joy dir, enable move
        if (m_HeroCtrl.IsAvailJoyDir()) {
            m_bAttack = false;
        }
	}
	public virtual void MoveTo_Update(float delta)
    {
		if (!m_bActive) {
			return;
		}

        // possible move to
		GameObject mon = null;
		float monDist = PlayHelper.GetNearEnemyDistance(m_Hero, 100f, out mon);
		// Unlike Idle_Update, finding no enemy here does not start waypoint travel.
		if (monDist >= 0.0f) {
            if (monDist <= (m_Hero.m_AutoAttackRange * m_AttackRadiusRate)) {	// attack
                m_bAttack = true;
            }
			else {	// close
                m_bAttack = false;
				MoveToEnemy(mon, delta);
			}
        }
    }
	public virtual void Attack_Update(float delta)
	{
        GameObject mon = null;
		// The search radius equals the attack radius, so any enemy beyond it counts as none. This
		// handler only clears m_bAttack, on joystick input, no enemy in range, or death.
		float monDist = PlayHelper.GetNearEnemyDistance(m_Hero, m_Hero.m_AutoAttackRange * m_AttackRadiusRate, out mon);

        // if avail joy dir, break attack
        if (m_HeroCtrl.IsAvailJoyDir()) {
            m_bAttack = false;
        }

        // check only attack distance
		if (monDist <= 0.0f) {
            m_bAttack = false;
		}

        // check dead
        if (m_Hero.IsDead()) {
			m_bAttack = false;
		}
	}
}

/*
 * Turns player input, or the hero's AI, into commands for one hero and applies the side effects of
 * its hits, skills, kills and rushes. Each frame UpdateCtrl reads the swipe gestures, the joystick
 * and the attack button (or the AI's attack flag) into m_JoyDir, m_RushDir and m_bHoldAttack. It
 * then calls the base update, and the per-state handlers registered in Init turn those values into
 * rush, attack, combo, move and idle messages sent through SendObjMsgHelper. The rush cooldown
 * lives in two strings written with AhHelper.EncFloat and read back with DecToFloat. The
 * item-skill hit callbacks read the skill id and level stored by OnUseItemActiveSkill, so they
 * depend on that call coming first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Controller for a hero object; Init must run before any update, since it binds m_Hero and
/// registers the state handlers that the base class dispatches to.
/// </summary>
public class _HeroCtrl : _BaseCtrl 
{
	//----- MEMBER -----
	protected _BaseHero m_Hero;
	/// <summary>
	/// Fetched lazily in UpdateCtrl; while it is null or not awake, attack input comes from the
	/// on-screen button instead of the AI.
	/// </summary>
	protected _HeroAiCtrl m_HeroAiCtrl;
	/// <summary>
	/// Horizontal joystick vector, with stick X in x and stick Y in z; it is zeroed whenever the
	/// stick is missing or inactive.
	/// </summary>
	protected Vector3 m_JoyDir;
	protected bool m_bHoldAttack;
	/// <summary>
	/// Highest combo index for this hero, taken from HeroDefine by hero id; m_CurAttackIdx runs
	/// from 0 up to this value.
	/// </summary>
	protected int m_AttackIdxMax;
	protected int m_CurAttackIdx;
	/// <summary>
	/// Set while an attack is playing and the player keeps holding; Idle_Update consumes it to send
	/// the next combo step.
	/// </summary>
	protected bool m_bReserveNextAttack;
	/// <summary>
	/// Counts up in the move states; each time it reaches m_SendMoveTimeMax, a move message also
	/// goes to the party, so at 0.3 that happens about three times a second.
	/// </summary>
	protected float m_SendMoveTimer;
	protected float m_SendMoveTimeMax = 0.3f;
	/// <summary>
	/// Per-touch swipe tracking for touch indexes 0 and 1: whether a touch is being watched, where
	/// it started, and how long it has been down.
	/// </summary>
	protected bool[] m_bRushCheck = new bool[2];
	protected Vector3[] m_RushTouchStartPos = new Vector3[2];
	protected float[] m_RushCheckTimer = new float[2];

	protected bool m_bEnableSwipeRush;
	/// <summary>
	/// Remaining and full rush cooldown in seconds, kept only in AhHelper's encoded string form;
	/// callers use GetCurRushCoolTime and GetMaxRushCoolTime to get floats.
	/// </summary>
	protected string m_CurRushCoolTimeStr;
	protected string m_MaxRushCoolTimeStr;
	/// <summary>
	/// Rush direction requested this frame, set by a swipe or by OnUseRush; UpdateCtrl zeroes it
	/// after the state handlers run, so a request lives for a single update.
	/// </summary>
	protected Vector3 m_RushDir;
	protected int m_TourchIdx;
	/// <summary>
	/// Deferred enable flag; UpdateCtrl copies it into m_bEnableSwipeRush only at its very end, so
	/// swipes are accepted from the following frame on.
	/// </summary>
	protected bool m_bSwipeEnableRushNextFrame;
	protected bool m_bLockDashAttack;
	protected GameObject m_HeroDirMarker;

	/// <summary>
	/// Item skill currently in use, stored by OnUseItemActiveSkill; the OnItemSkill*Hit callbacks
	/// look up upgrade data with this id and level.
	/// </summary>
	protected int m_CurItemSkillId;
	protected int m_CurItemSkillLv;
	protected EnumDefine.ItemSkillTrigType m_CurItemSkillTrigType;
	/// <summary>
	/// Party member picked for single-target item buffs; it is cleared after every buff or attack
	/// hit that gets past the data lookup.
	/// </summary>
	protected _BaseHero m_CurSelectedPartyHero;


	public void EnableSwipeRushNextFrame()
	{
		m_bSwipeEnableRushNextFrame = true;
	}
	public void SetLockDashAttack(bool flag)
	{
		m_bLockDashAttack = flag;
	}
	public void ClearSelectPartyHero()
	{
		m_CurSelectedPartyHero = null;
	}
	public void SetSelectPartyHero(_BaseHero hero)
	{
		m_CurSelectedPartyHero = hero;
	}
	public _BaseHero GetHero()
	{
		return m_Hero;
	}
	public float GetCurRushCoolTime()
	{
		// Decodes the current remaining cooldown; this value reaches 0 once the rush is ready.
		return AhHelper.DecToFloat(m_CurRushCoolTimeStr);
	}
	public float GetMaxRushCoolTime()
	{
		return AhHelper.DecToFloat(m_MaxRushCoolTimeStr);
	}


	//========== virtual FUNC ==========
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);
		m_Hero = (_BaseHero)m_OwnerScript;
		m_AttackIdxMax = HeroDefine.m_AttackIdxMaxs[m_Hero.GetId()];
		// Builds the full rush cooldown in steps, each overriding or scaling the previous: the
		// general default, then the skill's upPercent if RUSH_COOL_DOWN is learned, then a percent
		// reduction, then the PvP adjustment, then zero if infinite dash was bought.
		m_MaxRushCoolTimeStr = AhHelper.EncFloat(GeneralDefine.m_RushCoolTime);

		HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(EnumDefine.SkillID.RUSH_COOL_DOWN);
		if(skillInfo != null)
		{
			if(skillInfo.level > 0)
				m_MaxRushCoolTimeStr = AhHelper.EncFloat(skillInfo.upPercent);
		}

		// The option is a percent: a cooldown of 10 with a rate of 20 becomes 10 - 10*0.2 = 8.
		// Rates above 100 would go negative, so the result is clamped at 0.
		float rateDown = m_Hero.GetStatusOption(EnumDefine.OptT.RS_CT_DOWNR);
		if(rateDown>0)
		{
			float rv = AhHelper.DecToFloat(m_MaxRushCoolTimeStr);
			rv = rv - (rv*(rateDown/100f));
			if(rv < 0.0f) rv = 0.0f;
			m_MaxRushCoolTimeStr = AhHelper.EncFloat(rv);
		}

		// Passed by ref so PvPManager can replace the encoded value; this runs after the option
		// reduction and before the infinite-dash override.
		PvPManager.RushCoolTimeFix(ref m_MaxRushCoolTimeStr);

		if(PlayerDataManager.IsBuyInfinityDashInBattleShop())
			m_MaxRushCoolTimeStr = AhHelper.EncFloat(0f);

		// VCAnalogJoystickBase
		VCAnalogJoystickBase joystick2 = VCAnalogJoystickBase.GetInstance("stick");
		if(joystick2 != null)
		{
			// A fixed joypad stays visible at its set place, while a floating one hides when idle
			// and appears where the touch lands.
			if(OptionUI.GetFixedJoypad()>0)
			{
				joystick2.visibleWhenNotActive = true;
				joystick2.positionAtTouchLocation = false;
			}
			else
			{
				joystick2.visibleWhenNotActive = false;
				joystick2.positionAtTouchLocation = true;
			}
		}

		m_bEnableSwipeRush = true;
		m_JoyDir = Vector3.zero;
		m_bHoldAttack = false;
		m_bReserveNextAttack = false;
		// Clears the per-touch swipe state. m_RushCheckTimer is left as is here;
		// SetEnableSwipeRush sets it.
		for(int i=0;i<m_bRushCheck.Length;i++)
			m_bRushCheck[i] = false;
		for(int i=0;i<m_RushTouchStartPos.Length;i++)
			m_RushTouchStartPos[i] = Vector3.zero;
		m_RushDir = Vector3.zero;
		m_bSwipeEnableRushNextFrame = false;
		m_HeroDirMarker = null;
		m_bLockDashAttack = false;
		m_CurItemSkillId = 0;
		m_CurItemSkillLv = 0;
		m_CurItemSkillTrigType = EnumDefine.ItemSkillTrigType.None;
		m_CurSelectedPartyHero = null;

		// Binds each COM_STATE to its update method; the base controller calls the handler for the
		// current state from its own UpdateCtrl.
		RegistStateHandler((int)EnumDefine.COM_STATE.IDLE, new StateFunc(Idle_Update));
		RegistStateHandler((int)EnumDefine.COM_STATE.MOVE, new StateFunc(Move_Update));
		RegistStateHandler((int)EnumDefine.COM_STATE.MOVET, new StateFunc(MoveTo_Update));
		RegistStateHandler((int)EnumDefine.COM_STATE.ATTACK, new StateFunc(Attack_Update));
		RegistStateHandler((int)EnumDefine.COM_STATE.STIFF, new StateFunc(Stiff_Update));
		RegistStateHandler((int)EnumDefine.COM_STATE.SLD, new StateFunc(Slide_Update));
	}

	public void ResetItemSkillInfo()
	{
		m_CurItemSkillId = 0;
		m_CurItemSkillLv = 0;
		m_CurItemSkillTrigType = EnumDefine.ItemSkillTrigType.None;
	}

	/// <summary>
	/// Turning swipe rush on sets every touch timer to 1.0. A touch already in progress therefore
	/// fails the 0.5 second limit on release, and only touches pressed after this call can start a
	/// rush.
	/// </summary>
	public void SetEnableSwipeRush(bool flag)
	{
		m_bEnableSwipeRush = flag;
		if(m_bEnableSwipeRush == true)
		{
			for(int i=0;i<m_RushCheckTimer.Length;i++)
				m_RushCheckTimer[i] = 1.0f;
		}
	}

	public bool IsAvailJoyDir()
	{
		// Requires both a movable hero and a stick pushed past 0.5: (0.3, 0, 0.3) has a magnitude
		// of about 0.42, so it is ignored.
		if(m_Hero.IsPossibleMove() && m_JoyDir.magnitude > 0.5f)
			return true;
		return false;
	}

	protected bool IsAvailRushDir()
	{
		// Any non-zero request counts, since rush directions are normalized or come from facing
		// vectors; the 0.1 threshold only filters out the zeroed state.
		if(m_RushDir.magnitude > 0.1f)
			return true;
		return false;
	}

	protected Vector3 GetJoyDir()
	{
		return m_JoyDir;
	}

	protected Vector3 GetRushDir()
	{
		return m_RushDir;
	}

	/// <summary>
	/// Picks the attack direction by priority: the live joystick, then the flattened unit vector
	/// toward the nearest enemy within auto-attack range, then the hero's current facing.
	/// </summary>
	public virtual Vector3 GetAttackDir(bool bSkill = false)
	{
		if(IsAvailJoyDir())
			return GetJoyDir();
		GameObject ret_mon;
		float dist = PlayHelper.GetNearEnemyDistance(m_Hero, m_Hero.m_AutoAttackRange, out ret_mon);
		// GetNearEnemyDistance returns a negative value when nothing is in range, and only then is
		// ret_mon left unused.
		if(dist >= 0.0f)
		{
			Vector3 gapDir = ret_mon.gameObject.transform.position - m_OwnerObj.transform.position;
			gapDir.y = 0;
			gapDir.Normalize();
			return gapDir;
		}
		return m_Hero.GetDirection();
	}


	//========== Preset FUNC ==========
	protected override void UpdateCtrl(float delta)
	{
		if(m_HeroAiCtrl == null)
		{
			m_HeroAiCtrl = (_HeroAiCtrl)m_Hero.GetAiCtrl();
		}

		// Touch, joystick and direction-marker input are read only when the object is not a
		// spawned team object.
		if(IsSpawedTeamObj() == false)
		{
			UpdateRushState(delta);
			UpdateJoyState(delta);

			if(OptionUI.GetDisplayDir() > 0)
				UpdateHeroDirMarker(delta);
		}

		// An awake AI supplies the hold-attack flag. If the AI is not awake and the object is a
		// spawned team object, m_bHoldAttack keeps its previous value.
		if(m_HeroAiCtrl != null && m_HeroAiCtrl.IsAwake())
		{
			UpdateAttackState(delta);
		}
		else if(IsSpawedTeamObj() == false)
		{
			UpdateAttackBtnState(delta);
		}

		// Input must be gathered before this call, because the state handlers it runs read
		// m_JoyDir, m_RushDir and m_bHoldAttack.
		base.UpdateCtrl(delta);

		// Clearing after the handlers ran makes a rush request one-shot; without this, a single
		// swipe would trigger a rush again in every later frame.
		m_RushDir = Vector3.zero;

		// Applied after the handlers so a rush cannot be triggered by a swipe during the same
		// frame that enabled it.
		if(m_bSwipeEnableRushNextFrame)
		{
			m_bEnableSwipeRush = true;
			m_bSwipeEnableRushNextFrame = false;
		}
	}

	protected void UpdateJoyState(float delta)
	{
		VCAnalogJoystickBase joystick = VCAnalogJoystickBase.GetInstance("stick");
		if(joystick != null && joystick.gameObject.activeSelf == true)
		{
			m_JoyDir.x = joystick.AxisX;
			m_JoyDir.y = 0;
			m_JoyDir.z = joystick.AxisY;
		}
		else
		{
			m_JoyDir = Vector3.zero;
		}
	}

	protected void UpdateHeroDirMarker(float delta)
	{
		// The marker effect is created once and parented to the hero with a zeroed local transform
		// so it follows the hero; the town mode uses a different effect id.
		if(m_HeroDirMarker == null)
		{
			int effId = 131;
			if(PlayHelper.IsTownMode())
				effId = 8;

			m_HeroDirMarker = FxManager.PlayEff(effId, Vector3.zero);
			m_HeroDirMarker.transform.parent = m_Hero.gameObject.transform;
			m_HeroDirMarker.transform.localPosition = Vector3.zero;
			m_HeroDirMarker.transform.localRotation = Quaternion.identity;
			m_HeroDirMarker.transform.localScale = Vector3.one;
		}

		// The marker is visible only while IsAvailJoyDir holds, and SetActive is called only when
		// the state actually changes.
		if(IsAvailJoyDir())
		{
			if(m_HeroDirMarker.activeSelf == false)
				m_HeroDirMarker.SetActive(true);
		}
		else if(m_HeroDirMarker.activeSelf == true)
		{
			m_HeroDirMarker.SetActive(false);
		}
	}

	protected void UpdateRushState(float delta)
	{
		// CoolTime 계산 Update
		float rushCoolTime = AhHelper.DecToFloat(m_CurRushCoolTimeStr);
		// Counts down only while positive. The ready message goes to the rush button once, in the
		// frame where the value drops below zero, and the value is clamped to 0 before it is
		// stored.
		if(rushCoolTime > 0.0f)
		{
			rushCoolTime -= delta;
			if(rushCoolTime < 0.0f)
			{
				rushCoolTime = 0.0f;
				if(UIManager.m_RushBtn != null && UIManager.m_RushBtn.activeInHierarchy)
					UIManager.m_RushBtn.SendMessage("OnReadyRushBtn");
			}
		}
		m_CurRushCoolTimeStr = AhHelper.EncFloat(rushCoolTime);

		// The cooldown above keeps ticking even when the swipe-rush option, the hero's state, the
		// enable flag or the joystick blocks gesture detection below.
		if(OptionUI.GetDragRush() == 0)
			return;

		if(m_Hero.IsPossibleRush() == false)
			return;

		if(m_bEnableSwipeRush == false)
			return;

		// PROCESS RUSH
		VCAnalogJoystickBase joystick = VCAnalogJoystickBase.GetInstance("stick");
		if(joystick == null || joystick.gameObject.activeSelf == false)
			return;

		for(int i=0;i<m_bRushCheck.Length;i++)
		{
			// A Push starts watching touch i, records its start position and restarts its timer.
			// The timer then grows by delta on every frame while the touch is watched.
			if(TouchManager.GetTouchState(i) == TouchManager.State.Push)
			{
				m_bRushCheck[i] = true;
				m_RushTouchStartPos[i] = TouchManager.GetTouchPos(i);
				m_RushCheckTimer[i] = 0.0f;
			}
			if(m_bRushCheck[i] == true)
				m_RushCheckTimer[i] += delta;

			bool bReleased = false;
			if(TouchManager.GetTouchState(i) == TouchManager.State.Release)
				bReleased = true;

			if(bReleased == true)
			{
				m_bRushCheck[i] = false;
				// Swipes held longer than 0.5 seconds are not rushes. This returns from the
				// method, so the other touch index is not examined in this frame.
				if(m_RushCheckTimer[i] > 0.5f)
					return;
				float acumDist = Vector3.Distance(m_RushTouchStartPos[i], TouchManager.GetTouchAcumPos(i));
				// The start position is compared with TouchManager's accumulated position, and the
				// swipe must cover at least 150 in those units. A shorter swipe only ends the
				// watch for that touch.
				if(acumDist >= 150f)
				{
					if(AhHelper.DecToFloat(m_CurRushCoolTimeStr) > 0.0f)
					{
						UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM, 302); // 대쉬 준비중입니다.
						return;
					}
					// Screen-space drag becomes a ground direction: screen y maps to world z and
					// height is zeroed, so dragging straight up gives (0, 0, 1).
					Vector3 acumV = TouchManager.GetTouchAcumPos(i) - m_RushTouchStartPos[i];
					Vector3 rushDir = acumV;
					rushDir.y = 0;
					rushDir.z = acumV.y;
					rushDir.Normalize();

					// The button is sent OnPressBtn to mirror the swipe visually. The actual rush
					// happens when a state handler sees m_RushDir in this same update.
					if(UIManager.m_RushBtn.activeInHierarchy)
						UIManager.m_RushBtn.SendMessage("OnPressBtn");
					m_RushDir = rushDir;
					return;
				}
			}
		}
	}

	protected void UpdateAttackState(float delta)
	{
		if(m_HeroAiCtrl.IsAttack())
			m_bHoldAttack = true;
		else
			m_bHoldAttack = false;

		// The hero's attack permission overrides both input sources, so no attack is held while
		// IsPossibleAttack is false.
		if( m_Hero.IsPossibleAttack() == false) //승리 선언 이후 공격 안함
			m_bHoldAttack = false;
	}

	protected void UpdateAttackBtnState(float delta)
	{
		VCButtonBase gui=VCButtonBase.GetInstance("A");
		// The button counts only while its parent object is active. Any positive hold time means
		// the attack is held, so a single press also starts an attack.
		if(gui != null && gui.gameObject.transform.parent.gameObject.activeSelf)
		{
			if(gui.HoldTime > 0.0f)
			{
				m_bHoldAttack = true;
			}
			else
			{
				m_bHoldAttack = false;
			}
		}
		else
		{
			m_bHoldAttack = false;
		}
		
		if( m_Hero.IsPossibleAttack() == false) //승리 선언 이후 공격 안함
			m_bHoldAttack = false;
	}

	protected void TryDebuffOnItemSkillHit(_BaseCharacter enemy, ItemSkillUpgradeInfoData data)
	{
		if(enemy.IsDead() == true)
			return;
		// Debuff ids under 100 are skipped here.
		if(data.DebuffId < 100) //Use GrudeData
			return;

		if(enemy.IsPossibleDebuff((EnumDefine.DebuffT)data.DebuffId) == false)
			return;
		// Random.Range with ints excludes the upper bound, so rv is 1 to 100 and a TrigRate of 30
		// passes 30 out of 100 rolls; a TrigRate of 0 never fires.
		int rv = Random.Range(1, 101);
		if(rv <= data.TrigRate)
		{
			float param2 = PlayHelper.GetNormalizedSkillParam2(enemy, (EnumDefine.DebuffT)data.DebuffId, data.Param2);
			SendObjMsgHelper.SendMsg_Debuff(enemy.GetName(), m_Hero.GetName(), data.DebuffId, data.Param1, param2, data.Param3, enemy.IsBlockDebuff((EnumDefine.DebuffT)data.DebuffId) );
		}
	}

	/// <summary>
	/// Applies the debuff to every non-STUFF monster on another team, and to enemy heroes in PvP,
	/// with no chance roll, distance limit, dead check or debuff id check.
	/// </summary>
	protected void TryDebuffOnItemSkillHit(ItemSkillUpgradeInfoData data)
	{
		for(int i=0;i<ObjectManager.m_Monsters.Count;i++)
		{
			_BaseMonster enemy = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			if(enemy.GetGrade() == EnumDefine.MonGrade.STUFF)
				continue;
			if(enemy.GetTeamId() == m_Hero.GetTeamId())
				continue;
			float param2 = PlayHelper.GetNormalizedSkillParam2(enemy, (EnumDefine.DebuffT)data.DebuffId, data.Param2);
			SendObjMsgHelper.SendMsg_Debuff(enemy.GetName(), m_Hero.GetName(), data.DebuffId, data.Param1, param2, data.Param3, enemy.IsBlockDebuff((EnumDefine.DebuffT)data.DebuffId) );
		}

		if(PlayHelper.IsPvPMode())
		{
		    for(int i=0;i<ObjectManager.m_Heros.Count;i++)
			{
				_BaseHero enemyHero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
				if(enemyHero.GetTeamId() != m_Hero.GetTeamId())
				{
					float param2 = PlayHelper.GetNormalizedSkillParam2(enemyHero, (EnumDefine.DebuffT)data.DebuffId, data.Param2);
					SendObjMsgHelper.SendMsg_Debuff(enemyHero.GetName(), m_Hero.GetName(), data.DebuffId, data.Param1, param2, data.Param3, enemyHero.IsBlockDebuff((EnumDefine.DebuffT)data.DebuffId) );
				}
		    }
		}
	}

	/// <summary>
	/// Same targets as the overload above, but each target must be within RefValue1 of the hero and
	/// rolls TrigRate on its own, so with two enemies in range either, both or neither may be hit.
	/// </summary>
	protected void TryDebuffOnItemSkillHit_RangeCheck(ItemSkillUpgradeInfoData data)
	{
		for(int i=0;i<ObjectManager.m_Monsters.Count;i++)
		{
			_BaseMonster enemy = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			if(enemy.GetGrade() == EnumDefine.MonGrade.STUFF)
				continue;
			if(enemy.GetTeamId() == m_Hero.GetTeamId())
				continue;

			float dist = PlayHelper.GetDistance(m_Hero.gameObject, enemy.gameObject);
			if(dist > data.RefValue1)
				continue;

			int rv = Random.Range(1, 101);
			if(rv <= data.TrigRate)
			{
				float param2 = PlayHelper.GetNormalizedSkillParam2(enemy, (EnumDefine.DebuffT)data.DebuffId, data.Param2);
				SendObjMsgHelper.SendMsg_Debuff(enemy.GetName(), m_Hero.GetName(), data.DebuffId, data.Param1, param2, data.Param3, enemy.IsBlockDebuff((EnumDefine.DebuffT)data.DebuffId));
			}
		}

		if(PlayHelper.IsPvPMode())
		{
		    for(int i=0;i<ObjectManager.m_Heros.Count;i++)
			{
				_BaseHero enemyHero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
				if(enemyHero.GetTeamId() == m_Hero.GetTeamId())
					continue;

				float dist = PlayHelper.GetDistance(m_Hero.gameObject, enemyHero.gameObject);
				if(dist > data.RefValue1)
					continue;

				int rv = Random.Range(1, 101);
				if(rv <= data.TrigRate)
				{
					float param2 = PlayHelper.GetNormalizedSkillParam2(enemyHero, (EnumDefine.DebuffT)data.DebuffId, data.Param2);
					SendObjMsgHelper.SendMsg_Debuff(enemyHero.GetName(), m_Hero.GetName(), data.DebuffId, data.Param1, param2, data.Param3, enemyHero.IsBlockDebuff((EnumDefine.DebuffT)data.DebuffId));
				}
			}
		}
	}

	/// <summary>
	/// One roll decides for the whole team: if it passes, every living hero on this hero's team,
	/// including this one, gets the buff.
	/// </summary>
	protected void TryBuffOnItemSkillHit(ItemSkillUpgradeInfoData data)
	{
		if(data.BuffId < 100) //Use GrudeData
			return;

		int rv = Random.Range(1, 101);
		if(rv <= data.TrigRate)
		{
			for(int i=0;i<ObjectManager.m_Heros.Count;i++)
			{
				_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
				if(hero.GetTeamId() == m_Hero.GetTeamId() && hero.IsDead() == false)
				{
					SendObjMsgHelper.SendMsg_Buff(hero.GetName(), m_Hero.GetName(), data.BuffId, data.Param1, data.Param2, data.Param3 );
				}
			}
		}
	}

	public void OnAttacked(Attacked_MsgData data)
	{
		if(data.isBlockAttackedEff == true)
			return;

		// Only the object the player controls shakes the main camera; spawned team objects skip
		// it.
		if(IsSpawedTeamObj() == false)
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY_Small");

		// The hero may change or cancel the incoming effect. For attacker type 5 a cancelled
		// result falls back to the raw effect from the message.
		EnumDefine.AttackedEffT attEffT = m_Hero.ResearchAttEffType((EnumDefine.AttackedEffT)data.attackedEffType);

		if(data.attackerType == 5 && // Monster Attack
		   attEffT == EnumDefine.AttackedEffT.None)
		{
			attEffT = (EnumDefine.AttackedEffT)data.attackedEffType;
		}

		if(attEffT == EnumDefine.AttackedEffT.None
		   || attEffT == 0)
		{}
		else
		{
			// For attacker type 1 only stun is applied; any other effect from that type is
			// dropped, and so are None and 0 from any type.
			if(data.attackerType == 1 && //def_att.
			   attEffT != EnumDefine.AttackedEffT.STN)
			{}
			else
			{
				SendObjMsgHelper.SendMsg_AttackedEff(m_Hero.GetName(), m_Hero.GetName(), m_Hero.transform.position,
				                                     data.forceOrigin.Get(), data.force.Get(), (int)attEffT, data.attackedEffTime, data.attackerType);
			}
		}
	}

	public void OnDebuffAttacked(_BaseCharacter target, EnumDefine.DebuffT debuffT, float damage)
	{
		// Damage is truncated toward zero, and the target's remaining value is its base Min status
		// minus that damage, clamped at 0. For example, 12.7 damage against 30 sends 12 and 18.
		int rv_damage = (int)damage;
		float T_HP= target.GetStatusBase(EnumDefine.BaseStatT.Min);

		T_HP -= rv_damage;
		if(T_HP < 0)
			T_HP = 0;
		
		SendObjMsgHelper.SendMsg_AttackedMsg(target.GetName(), m_Hero.GetName(), target.transform.position, m_Hero.transform.position, Vector3.forward, rv_damage, 0, 0, 0, T_HP, 0, 0, false, false, 0, 0, 1, false);
	}

	public void OnDead()
	{
		// ((숲 10스테이지 승리후 구름) 이펙트(영역 밖으로 나가면서 발생) 재생시 탕진현상 방지위해 결과창 출력 후에는 영웅 사망에 따른 카메라 흔들림 금지.)
		if(PlayHelper.IsStageClear())
			return;

		if(IsSpawedTeamObj() == false)
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
		
		SendObjMsgHelper.SendMsg_Die(m_Hero.GetName(), m_Hero.GetName(), m_Hero.GetDirection(), m_Hero.transform.position);
	}

	/// <summary>
	/// Any active skill cancels the combo: the reserve flag, combo index and hold flag are reset so
	/// the skill is not followed by a queued attack.
	/// </summary>
	public virtual void OnUseActiveSkill(EnumDefine.SkillID skillId, bool bActiveSkillEx)
	{
		m_bReserveNextAttack = false;
		m_CurAttackIdx = 0;
		m_bHoldAttack = false;
		m_Hero.ResetAccumAttackedRate();

		if(m_Hero.GetAccountId() == PlayerDataManager.GetAccountID())
		{
			ChallengeModeManager.OnUseActiveSkill();
		}

		// Ex skills skip the per-damage-type heal in OnMyHeroSkillUse. A normal skill missing from
		// the hero's skill list logs and skips it too.
		if(bActiveSkillEx == false)
		{
			HeroSkillInfo skillInfo = m_Hero.GetSkillInfo(skillId);
			if(skillInfo == null)
			{
				SDebug.Log("GetSkillInfo Find Error : Not Regist Skill");
				return;
			}

			OnMyHeroSkillUse(skillInfo.dmgAttType);
		}
	}
	public void OnUseItemActiveSkill(int itemSkillId, int itemSkillLv)
	{
		// If the skill data is missing, nothing is reset and no message is sent.
		ItemSkillData skillData = FileManager.findItemSkillFromId(itemSkillId);
		if(skillData == null)
		{
			Debug.LogError("Not Found ItemSkillData: " + itemSkillId);
			return;
		}
		m_bReserveNextAttack = false;
		m_CurAttackIdx = 0;
		m_bHoldAttack = false;
		m_Hero.ResetAccumAttackedRate();
		// Id and level are stored before the upgrade lookup, so they stay set for the hit
		// callbacks even when that lookup fails and this method returns early.
		m_CurItemSkillId = itemSkillId;
		m_CurItemSkillLv = itemSkillLv;
		ItemSkillUpgradeInfoData data = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if(data == null)
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}

		if(m_Hero.GetAccountId() == PlayerDataManager.GetAccountID())
		{
			ChallengeModeManager.OnUseActiveSkill();
		}

		m_StateTimer = 0.0f;
		// The trigger type is normalized for this hero and debuff and then kept, so
		// OnMyHeroBulletSkillHit can tell whether this was an Ex skill.
		m_CurItemSkillTrigType = PlayHelper.GetNormalizedItemSkillTrigType(m_Hero, data.DebuffId, skillData.TrigType);
		if(IsSpawedTeamObj() == false && m_CurItemSkillTrigType != EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			FxManager.PlayHeroSkillEff();
		}
		SendObjMsgHelper.SendMsg_ItemSkill(m_Hero.GetName(), m_Hero.GetName(), GetAttackDir(), m_Hero.transform.position, m_CurItemSkillTrigType);

		// The damage type defaults to Min and is read from RefValue2 only for the Ex and three
		// SuperAttack trigger types; OnMyHeroSkillUse uses it to pick which passive heal bonus
		// applies.
		EnumDefine.DmgAttT dmgAttType = EnumDefine.DmgAttT.Min;

		if(skillData.TrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
			dmgAttType = (EnumDefine.DmgAttT)skillData.RefValue2;
		if(skillData.TrigType == EnumDefine.ItemSkillTrigType.SuperAttack)
			dmgAttType = (EnumDefine.DmgAttT)skillData.RefValue2;
		if(skillData.TrigType == EnumDefine.ItemSkillTrigType.SuperAttackToOne)
			dmgAttType = (EnumDefine.DmgAttT)skillData.RefValue2;
		if(skillData.TrigType == EnumDefine.ItemSkillTrigType.SuperAttackToMonGrade)
			dmgAttType = (EnumDefine.DmgAttT)skillData.RefValue2;

		OnMyHeroSkillUse(dmgAttType);
	}
	public void OnUsePetActiveSkill(int petSlotId, int petSkillId)
	{
		PetSkillData skillData = FileManager.findPetSkillData(petSkillId);
		if(skillData == null)
		{
			Debug.LogError("Not Found PetSkillData: " + petSkillId);
			return;
		}
		m_bReserveNextAttack = false;
		m_CurAttackIdx = 0;
		m_bHoldAttack = false;

		if(IsSpawedTeamObj() == false)
		{
			FxManager.PlayHeroSkillEff();
		}
		m_Hero.ResetAccumAttackedRate();
		SendObjMsgHelper.SendMsg_PetSkill(m_Hero.GetName(), m_Hero.GetName(), GetAttackDir(), m_Hero.transform.position, petSlotId, petSkillId);
	}

	/// <summary>
	/// Resets the combo and aims the rush with the stick, or with the current facing. The cooldown
	/// is set later, when a state handler sends the rush message.
	/// </summary>
	public void OnUseRush()
	{
		m_bReserveNextAttack = false;
		m_CurAttackIdx = 0;
		m_bHoldAttack = false;

		if(IsAvailJoyDir())
		{
			m_RushDir = GetJoyDir();
		}
		else
		{
			m_RushDir = m_Hero.GetDirection(); 
		}
	}

	public void OnRushAttackHit(_BaseCharacter enemy, EnumDefine.DmgAttT dmgAttType, float damageRate, float attDmgUpRate, int libId)
	{
		// Every rush hit uses the fixed value 15 with the slide effect. The optional library
		// debuff after it has no chance roll and is applied whenever the library entry names a
		// debuff the enemy can take.
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Hero, 15f, damageRate, EnumDefine.AttackedEffT.SLD, 
		                                  dmgAttType, attDmgUpRate, 0.0f, 0.0f,
		    							  EnumDefine.AttackerType.HeroSkill);
		if(libId <= 0)
			return;
		PetSkillLibData libData = FileManager.findPetSkillLibData(libId);
		if(libData == null)
			return;
		if(libData.DebuffId <= 0)
			return;
		EnumDefine.DebuffT debuffId = (EnumDefine.DebuffT)libData.DebuffId;
		if(enemy.IsPossibleDebuff(debuffId) == false)
			return;
		float param2 = PlayHelper.GetNormalizedSkillParam2(enemy, debuffId, libData.Param2);

		SendObjMsgHelper.SendMsg_Debuff(enemy.GetName(), m_Hero.GetName(), (int)debuffId, libData.Param1, param2, libData.Param3, enemy.IsBlockDebuff(debuffId));
	}

	public void OnRushEnd()
	{
		// 대쉬 공격 회복 옵션
		float percent = m_Hero.GetStatusOption(EnumDefine.OptT.RS_HPUP);
		if(percent > 0.0f)
		{
			// This roll uses Random.Range(0, 101), so it covers 0 to 100, and it is compared with
			// the general rush heal rate, not the option value. The option value is passed as the
			// buff's second parameter.
			int randV = Random.Range(0, 101);
			if(randV <= GeneralDefine.m_RushHealRate
			   && m_Hero.IsDead() == false)
			{
				int buffId = 0; // 체력수급 복구
				SendObjMsgHelper.SendMsg_Buff(m_Hero.GetName(), m_Hero.GetName(), buffId, 0, percent, 0);
			}
		}

		// 대쉬 시간 초기화 옵션 
		percent = m_Hero.GetStatusOption(EnumDefine.OptT.RS_CT_RT);
		if(percent > 0.0f)
		{
			int randV = Random.Range(0,101);
			if(randV <= percent)
			{
				// Sets 0.1 instead of 0 so the countdown in UpdateRushState runs and sends
				// OnReadyRushBtn to the rush button once the value drops below zero.
				m_CurRushCoolTimeStr = AhHelper.EncFloat(0.1f);
			}
		}
	}

	// 주변에 있는 파티원들에게 버프
	public void OnItemSkillBuffHit(EnumDefine.ItemSkillTrigType trigType)
	{
		// Uses the skill stored by OnUseItemActiveSkill. A single TrigRate roll gates the whole
		// effect, and the trigger type selects self, one ally, the team, or debuff removal.
		ItemSkillUpgradeInfoData data = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if(data == null)
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}
		int rv = Random.Range(1, 101);
		if(rv <= data.TrigRate)
		{
			if(IsSpawedTeamObj() == false)
				ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if(trigType == EnumDefine.ItemSkillTrigType.Passive)
			{
				if(m_Hero.IsDead() == false)
				{
					float param1 = PlayHelper.GetNormalizedBuffTimeFromItemPassive(m_Hero, data.BuffId, data.Param1);
					SendObjMsgHelper.SendMsg_BuffWithRefDebuff(m_Hero.GetName(), m_Hero.GetName(), data.BuffId, param1, data.Param2, data.Param3, 
					                                           data.DebuffId, data.RefValue1, data.RefValue2, data.RefValue3);
				}
			}
			else if(trigType == EnumDefine.ItemSkillTrigType.BuffToOne)
			{
				// If no party member was picked, a target is chosen by PlayHelper. A dead target
				// means no buff is sent, but the selection is still cleared below.
				if(m_CurSelectedPartyHero == null)
				{
					m_CurSelectedPartyHero = PlayHelper.FindBuffToOneTarget(m_Hero, data.BuffId);
				}
				
				if(m_CurSelectedPartyHero != null && m_CurSelectedPartyHero.IsDead() == false)
				{
					float param1 = PlayHelper.GetNormalizedBuffTimeFromItemPassive(m_Hero, data.BuffId, data.Param1);
					SendObjMsgHelper.SendMsg_Buff(m_CurSelectedPartyHero.GetName(), m_Hero.GetName(), data.BuffId, param1, data.Param2, data.Param3);
				}
			}
			else if(trigType == EnumDefine.ItemSkillTrigType.BuffToParty)
			{
				// Loops over every hero script and keeps living members of this hero's team, this
				// hero included; the buff's time and second value are normalized for each one.
				for(int i=0;i<ObjectManager.m_HeroScripts.Count;i++)
				{
					_BaseHero member = ObjectManager.m_HeroScripts[i];
					if(member.IsDead() == true)
						continue;
					if(member.GetTeamId() != m_Hero.GetTeamId())
						continue;
					float param1 = PlayHelper.GetNormalizedBuffTimeFromItemPassive(m_Hero, data.BuffId, data.Param1);
					float param2 = PlayHelper.GetNormalizedPartyBuffSkillParam2(m_Hero, (EnumDefine.BuffT)data.BuffId, data.Param2, data.Level);
					SendObjMsgHelper.SendMsg_Buff(member.GetName(), m_Hero.GetName(), data.BuffId, param1, param2, data.Param3);
				}
			}
			else if(trigType == EnumDefine.ItemSkillTrigType.RemoveDebuffToOne)
			{
				// Single-target debuff removal with no pick falls back to the hero itself.
				if(m_CurSelectedPartyHero == null)
				{
					m_CurSelectedPartyHero = m_Hero;
				}
				
				if(m_CurSelectedPartyHero != null && m_CurSelectedPartyHero.IsDead() == false)
				{
					SendObjMsgHelper.SendMsg_RemoveDebuff(m_CurSelectedPartyHero.GetName(), m_Hero.GetName(), data.DebuffId);
					PlayHelper.DoBuffOnRemoveDebuff(m_CurSelectedPartyHero, m_Hero, (EnumDefine.DebuffT)data.DebuffId);
				}
			}
			else if(trigType == EnumDefine.ItemSkillTrigType.RemoveDebuffToParty)
			{
				for(int i=0;i<ObjectManager.m_HeroScripts.Count;i++)
				{
					_BaseHero member = ObjectManager.m_HeroScripts[i];
					if(member.IsDead() == true)
						continue;
					if(member.GetTeamId() != m_Hero.GetTeamId())
						continue;

					SendObjMsgHelper.SendMsg_RemoveDebuff(member.GetName(), m_Hero.GetName(), data.DebuffId);
					PlayHelper.DoBuffOnRemoveDebuff(member, m_Hero, (EnumDefine.DebuffT)data.DebuffId);
				}
			}
		}

		// 파티원 선택된 상태 해제
		m_CurSelectedPartyHero = null;
		GameObject where = GameObject.Find("Anchor(TopLeft)").transform.FindChild( "PartyStatusUI" ).gameObject;
		if(where!=null && where.activeSelf)
		{
			where.SendMessage("ResetFocus");
		}
	}

	// 주변에 있는 적에게 디버프
	public void OnItemSkillDebuffHit(EnumDefine.ItemSkillTrigType trigType)
	{
		ItemSkillUpgradeInfoData data = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if(data == null)
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}
		// Debuff hits always use the range-checked variant, so the trigger type passed in does not
		// change the result.
		TryDebuffOnItemSkillHit_RangeCheck(data);
	}

	public void OnItemSkillAttackHit(_BaseCharacter enemy, EnumDefine.ItemSkillTrigType trigType)
	{
		ItemSkillUpgradeInfoData data = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
		if(data == null)
		{
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
			return;
		}

		// Each helper returning false ends the hit early, which skips both the monster status UI
		// update and the selection reset. Trigger types with no helper go straight to those steps.
		if(trigType == EnumDefine.ItemSkillTrigType.AttackToDebuffEnemy)
		{
			if(OnItemSkillAttackHit_AttackToDebuffEnemy(enemy, data) == false)
				return;
		}
		else if(trigType == EnumDefine.ItemSkillTrigType.SuperAttackToOne)
		{
			if(OnItemSkillAttackHit_SuperAttackToOne(enemy, data) == false)
				return;
		}
		else if(trigType == EnumDefine.ItemSkillTrigType.SuperAttackToMonGrade)
		{
			if(OnItemSkillAttackHit_SuperAttackToMonGrade(enemy, data) == false)
				return;
		}
		else if(trigType == EnumDefine.ItemSkillTrigType.SuperAttack)
		{
			if(OnItemSkillAttackHit_SuperAttack(enemy, data) == false)
				return;
		}

		// Outside PvP the enemy is cast to a monster to refresh its status display.
		if(PlayHelper.IsPvPMode() == false)
			UIHelper.ChangeMonStatusUI((_BaseMonster)enemy);

		// 파티원 선택된 상태 해제
		m_CurSelectedPartyHero = null;
		GameObject where = GameObject.Find("Anchor(TopLeft)").transform.FindChild( "PartyStatusUI" ).gameObject;
		if(where!=null && where.activeSelf)
		{
			where.SendMessage("ResetFocus");
		}
	}
	private bool OnItemSkillAttackHit_AttackToDebuffEnemy(_BaseCharacter enemy, ItemSkillUpgradeInfoData data) //10129
	{
		// A result of -1 means the enemy refuses the down effect, and the hit is not sent at all.
		int attEffT = (int)enemy.ResearchAttEffType(EnumDefine.AttackedEffT.DWN);

		if(attEffT == -1)
			return false;

		// The push vector points from the hero to the enemy and is scaled to length 5.
		Vector3 forceOrigin = enemy.transform.position - m_Hero.transform.position;
		forceOrigin.Normalize();
		forceOrigin *= 5f;
		
		float rv_base = enemy.GetStatusBase(EnumDefine.BaseStatT.Min);
		float maxHp = enemy.GetStatusBase(EnumDefine.BaseStatT.MHP);
		float percent = 0.0f;
		
		float rv_bonus = 0.0f; 
		bool isDodged = true;
		
		// The bonus only applies when the TrigRate roll passes and the enemy already carries the
		// named debuff. Otherwise it stays 0 and the hit is sent with the dodged flag set.
		int rv = Random.Range(1, 101);
		if(rv <= data.TrigRate)
		{
			if(enemy.HasDebuff((EnumDefine.DebuffT)data.DebuffId) == true)
			{
				percent = PlayHelper.GetNormalizedUpRateAttackToDebuffEnemy(m_Hero, (EnumDefine.DebuffT)data.DebuffId, data.RefValue1, data.Level) / 100;
				// The bonus is a share of max HP taken off the enemy's base Min status: with a
				// percent of 0.15, max HP 1000 and base 400, the bonus is 150 and 250 is sent.
				rv_bonus = maxHp * percent;
				isDodged = false;
			}
		}
		
		rv_base = rv_base - rv_bonus;
		
		if(rv_base < 0)
			rv_base = 0;
		
		SendObjMsgHelper.SendMsg_AttackedMsg(enemy.GetName(), m_Hero.GetName(), enemy.transform.position, m_Hero.transform.position, forceOrigin, rv_bonus,
		                                     0, 0, attEffT, rv_base, 0, 0, isDodged, false, 0, 0, 2, false);

		return true;
	}

	private bool OnItemSkillAttackHit_SuperAttackToOne(_BaseCharacter enemy, ItemSkillUpgradeInfoData data) 
	{
		ItemSkillData skillData = FileManager.findItemSkillFromId(m_CurItemSkillId);
		if(skillData == null)
		{
			Debug.LogError("Not Found ItemSkillData: " + m_CurItemSkillId);
			return false;
		}
		// RefValue1 to RefValue4 of the upgrade data give rate, damage type, attack-up rate and
		// defense penetration for the hit.
		float dmgRate = data.RefValue1;
		EnumDefine.DmgAttT dmgAttType = (EnumDefine.DmgAttT)(int)data.RefValue2;
		float attDmgUpRate = data.RefValue3;
		float defPenetRate = data.RefValue4;

		bool isBoss = false;
		if(enemy.GetObjType() == EnumDefine.ObjType.MON)
		{
			_BaseMonster mon = (_BaseMonster)enemy;
			// A monster whose id equals the skill's RefValue1 gets rate and attack-up from
			// RefValue5 and RefValue6, and only that monster also gets a debuff attempt.
			if(mon != null && mon.GetId() == (int)skillData.RefValue1)
			{
				dmgRate = data.RefValue5;
				attDmgUpRate = data.RefValue6;
				isBoss = true;
			}
		}
		
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Hero, 20f, dmgRate,  
		                                  EnumDefine.AttackedEffT.DWN, dmgAttType, attDmgUpRate, defPenetRate, 0.0f,
		    							  EnumDefine.AttackerType.HeroSkill);
		if(isBoss == true)
		{
			TryDebuffOnItemSkillHit(enemy, data);
		}
		
		return true;
	}
	private bool OnItemSkillAttackHit_SuperAttackToMonGrade(_BaseCharacter enemy, ItemSkillUpgradeInfoData data) 
	{
		ItemSkillData skillData = FileManager.findItemSkillFromId(m_CurItemSkillId);
		if(skillData == null)
		{
			Debug.LogError("Not Found ItemSkillData: " + m_CurItemSkillId);
			return false;
		}
		float dmgRate = data.RefValue1;
		EnumDefine.DmgAttT dmgAttType = (EnumDefine.DmgAttT)(int)data.RefValue2;
		float attDmgUpRate = data.RefValue3;
		float defPenetRate = data.RefValue4;

		bool isBoss = false;
		if(enemy.GetObjType() == EnumDefine.ObjType.MON)
		{
			_BaseMonster mon = (_BaseMonster)enemy;
			// Same as the single-target version, but the match is on monster grade instead of id,
			// so every monster of that grade gets the stronger values and the debuff attempt.
			if(mon != null && mon.GetGrade() == (EnumDefine.MonGrade)skillData.RefValue1)
			{
				dmgRate = data.RefValue5;
				attDmgUpRate = data.RefValue6;
				isBoss = true;
			}
		}
		
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Hero, 20f, dmgRate,
		                                  EnumDefine.AttackedEffT.DWN, dmgAttType, attDmgUpRate, defPenetRate, 0.0f,
		    							  EnumDefine.AttackerType.HeroSkill);
		
		if(isBoss == true)
		{
			TryDebuffOnItemSkillHit(enemy, data);
		}
		
		return true;
	}
	private bool OnItemSkillAttackHit_SuperAttack(_BaseCharacter enemy, ItemSkillUpgradeInfoData data) 
	{
		float dmgRate = data.RefValue1;
		EnumDefine.DmgAttT dmgAttType = (EnumDefine.DmgAttT)(int)data.RefValue2;
		float attDmgUpRate = data.RefValue3;
		float defPenetRate = data.RefValue4;
		
		SendObjMsgHelper.SendMsg_Attacked(enemy, m_Hero, 20f, dmgRate,
		                                  EnumDefine.AttackedEffT.DWN, dmgAttType, attDmgUpRate, defPenetRate, 0.0f,
		    							  EnumDefine.AttackerType.HeroSkill);
		// Unlike the targeted variants, every enemy hit gets a debuff attempt.
		TryDebuffOnItemSkillHit(enemy, data);
		
		return true;
	}

	public void OnMyHeroAttackHit(_BaseCharacter enemy)
	{
		// 자신에게 걸린 버프 중, 공격 시 타겟에게 디버프를 주는 버프들 처리
		List<BaseBuff> buffs = m_Hero.GetBuffList();
		// Each buff on this hero that grants debuffs gets a chance to apply to the enemy that was
		// struck.
		for(int i=0; i<buffs.Count; i++)
		{
			if(buffs[i].IsGrantDebuff())
			{
				buffs[i].TryGrantDebuff(enemy);
			}
		}

		List<int> removeBuffIds = PlayHelper.GetRemoveBuffIdsFromItemPassiveNOpt(m_Hero, enemy);
		if(removeBuffIds.Count > 0)
			SendObjMsgHelper.SendMsg_RemoveBuffList(enemy.GetName(), m_Hero.GetName(), removeBuffIds);

		// 기본공격 성공 시 자신의 랜덤 버프 부여
		float refValue1 = m_Hero.GetItemPassiveAccumRefValue1(10141);
		if(refValue1 > 0)
		{
			int rv = Random.Range(1, 101);
			if(rv <= refValue1)
			{
				float param1 = m_Hero.GetItemPassiveAccumRefValue2(10141);
				float param2 = m_Hero.GetItemPassiveAccumRefValue3(10141);
				SendObjMsgHelper.SendMsg_Buff(m_Hero.GetName(), m_Hero.GetName(), 141, param1, param2, 0);
			}
		}
		
	}

	public void OnMyHeroSkillUse(EnumDefine.DmgAttT dmgAttType)
	{
		// Adds the general passive value, one value for the matching damage type and the 10192
		// value. A total of 5 on a hero with 2000 max HP sends buff 4 with 100.
		float refValue1 = m_Hero.GetItemPassiveAccumRefValue1(10186);
		if(dmgAttType == EnumDefine.DmgAttT.Min)
		{
			refValue1 += m_Hero.GetItemPassiveAccumRefValue1(10187);
		}
		else
		if(dmgAttType == EnumDefine.DmgAttT.PS)
		{
			refValue1 += m_Hero.GetItemPassiveAccumRefValue1(10188);
		}
		else
		if(dmgAttType == EnumDefine.DmgAttT.IC)
		{
			refValue1 += m_Hero.GetItemPassiveAccumRefValue1(10189);
		}
		else
		if(dmgAttType == EnumDefine.DmgAttT.FR)
		{
			refValue1 += m_Hero.GetItemPassiveAccumRefValue1(10190);
		}
		else
		if(dmgAttType == EnumDefine.DmgAttT.TD)
		{
			refValue1 += m_Hero.GetItemPassiveAccumRefValue1(10191);
		}
		
		refValue1 += m_Hero.GetItemPassiveAccumRefValue1(10192);
		if(refValue1 > 0)
		{
			// 최대 HP의 X% 만큼 회복시킨다
			float param2 = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MHP) * (refValue1 * 0.01f);
			SendObjMsgHelper.SendMsg_Buff(m_Hero.GetName(), m_Hero.GetName(), 4, 0, param2, 0);
		}
	}
	public void OnMyHeroSkillHit(_BaseCharacter enemy)
	{
		List<int> removeBuffIds = PlayHelper.GetRemoveBuffIdsFromItemPassiveNOpt(m_Hero, enemy);
		if(removeBuffIds.Count > 0)
			SendObjMsgHelper.SendMsg_RemoveBuffList(enemy.GetName(), m_Hero.GetName(), removeBuffIds);
	}
	
	public void OnMyHeroBulletSkillHit(_BaseCharacter enemy)
	{
		// Only Ex item skills add a debuff attempt to bullet hits; the data comes from the id and
		// level stored by OnUseItemActiveSkill.
		if(m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			ItemSkillUpgradeInfoData data = FileManager.findItemSkillUpgradeInfoFromeId(m_CurItemSkillId, m_CurItemSkillLv);
			if(data == null)
			{
				Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_CurItemSkillId);
				return;
			}
			
			TryDebuffOnItemSkillHit(enemy, data);
		}
	}
	
	public void OnMyHeroKillEnemy(_BaseCharacter enemy)
	{
		if(enemy.GetObjType() == EnumDefine.ObjType.MON)
		{
			_BaseMonster mon = (_BaseMonster)enemy;
			if(mon != null && mon.GetGrade() == EnumDefine.MonGrade.STUFF)
				return;
		}

		// 제물(STUFF) 일땐 소모품감소 적용 안됨.
		float refValue1 = m_Hero.GetItemPassiveAccumRefValue1(10147);
		if(refValue1 > 0)
		{
			refValue1 += m_Hero.GetItemPassiveAccumRefValue1(10192);
			float param2 = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MHP) * (refValue1 * 0.01f);
			SendObjMsgHelper.SendMsg_Buff(m_Hero.GetName(), m_Hero.GetName(), 4, 0, param2, 0);
		}
		
		refValue1 = m_Hero.GetItemPassiveAccumRefValue1(10148);
		if(refValue1 > 0)
		{
			refValue1 += m_Hero.GetItemPassiveAccumRefValue1(10193);
			float param2 = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MMP) * (refValue1 * 0.01f);
			SendObjMsgHelper.SendMsg_Buff(m_Hero.GetName(), m_Hero.GetName(), 5, 0, param2, 0);
		}
	}
	
	public void OnAttackEnd()
	{
		// Queues the next combo step when the attack ends while the button is still held and the
		// chain is not yet at its last index.
		if(m_CurAttackIdx < m_AttackIdxMax && m_bHoldAttack == true)
		{
			m_bReserveNextAttack = true;
		}
	}

	/// <summary>
	/// Handles, in priority order: a queued combo step, then a rush, then a held attack, then
	/// movement. Only the first one that applies runs in a given frame.
	/// </summary>
	public virtual void Idle_Update(float delta)
	{
		if(m_bReserveNextAttack)
		{
			// With a max of 3 and a current index of 2, the index becomes 3 and attack 3 is sent.
			// Going past the max resets the index to 0 and leaves the reserve flag set for the
			// next idle frame.
			m_CurAttackIdx++;
			if(m_CurAttackIdx > m_AttackIdxMax)
			{
				m_CurAttackIdx = 0;
			}
			else
			{
				m_bReserveNextAttack = false;
				if(m_Hero.IsPossibleAttack())
					SendObjMsgHelper.SendMsg_Attack(m_Hero.GetName(), m_Hero.GetName(), GetAttackDir(), m_Hero.transform.position, m_CurAttackIdx);
			}
		}
		else
		{
			m_CurAttackIdx = 0;
			if(IsAvailRushDir())
			{
				// Starting a rush resets the remaining cooldown to the full value, and
				// UpdateRushState then counts it down.
				m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
				SendObjMsgHelper.SendMsg_Rush(m_Hero.GetName(), m_Hero.GetName(), GetRushDir(), m_Hero.transform.position);
			}
			else
			if(m_bHoldAttack)
			{
				m_bReserveNextAttack = false;
				if(m_Hero.IsPossibleAttack())
					SendObjMsgHelper.SendMsg_Attack(m_Hero.GetName(), m_Hero.GetName(), GetAttackDir(), m_Hero.transform.position, 0);
			}
			else
			if(IsAvailJoyDir())
			{
				if(m_HeroAiCtrl != null && m_HeroAiCtrl.IsAwake() == false)
				{
					// Priming the timer to its max makes the first Move_Update send a party move
					// right away, because its timer plus delta already reaches 0.3.
					m_SendMoveTimer = m_SendMoveTimeMax;
				}
				SendObjMsgHelper.SendMsg_Move(m_Hero.GetName(), m_Hero.GetName(), GetJoyDir(), m_Hero.transform.position);
			}
		}
	}

	/// <summary>
	/// Same priority as idle, minus the combo step. Movement is sent to the hero every frame and to
	/// the party only when the 0.3 second timer fills; with no input the hero returns to idle.
	/// </summary>
	public virtual void Move_Update(float delta)
	{
		if(IsAvailRushDir())
		{
			m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
			SendObjMsgHelper.SendMsg_Rush(m_Hero.GetName(),  m_Hero.GetName(), GetRushDir(), m_Hero.transform.position);
		}
		else
		if(m_bHoldAttack)
		{
			m_bReserveNextAttack = false;
			if(m_Hero.IsPossibleAttack())
				SendObjMsgHelper.SendMsg_Attack(m_Hero.GetName(),  m_Hero.GetName(), GetAttackDir(), m_Hero.transform.position, 0);
		}
		else
		if(IsAvailJoyDir())
		{
			m_SendMoveTimer += delta;
			if(m_SendMoveTimer >= m_SendMoveTimeMax)
			{
				m_SendMoveTimer = 0.0f;
				SendObjMsgHelper.SendMsgToParty_Move(m_Hero.GetName(), m_Hero.GetName(), GetJoyDir(), m_Hero.transform.position);
			}
			SendObjMsgHelper.SendMsg_Move(m_Hero.GetName(), m_Hero.GetName(), GetJoyDir(), m_Hero.transform.position);
		}
		else
		{
			SendObjMsgHelper.SendMsg_Idle(m_Hero.GetName(), m_Hero.GetName(), m_Hero.GetDirection(), m_Hero.transform.position);
		}
	}

	/// <summary>
	/// Unlike Move_Update, this sends no idle message when the stick is released.
	/// </summary>
	public virtual void MoveTo_Update(float delta)
	{
		if(IsAvailRushDir())
		{
			m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
			SendObjMsgHelper.SendMsg_Rush(m_Hero.GetName(),  m_Hero.GetName(), GetRushDir(), m_Hero.transform.position);
		}
		else
		if(m_bHoldAttack)
		{
			m_bReserveNextAttack = false;
			if(m_Hero.IsPossibleAttack())
				SendObjMsgHelper.SendMsg_Attack(m_Hero.GetName(),  m_Hero.GetName(), GetAttackDir(), m_Hero.transform.position, 0);
		}
		else
		if(IsAvailJoyDir())
		{
			m_SendMoveTimer += delta;
			if(m_SendMoveTimer >= m_SendMoveTimeMax)
			{
				m_SendMoveTimer = 0.0f;
				SendObjMsgHelper.SendMsgToParty_Move(m_Hero.GetName(), m_Hero.GetName(), GetJoyDir(), m_Hero.transform.position);
			}
			SendObjMsgHelper.SendMsg_Move(m_Hero.GetName(), m_Hero.GetName(), GetJoyDir(), m_Hero.transform.position);
		}
	}

	/// <summary>
	/// A rush cancels the combo. Otherwise, holding during an attack queues the next step if the
	/// hero allows a combo at the current index, and Idle_Update then sends it.
	/// </summary>
	public virtual void Attack_Update(float delta)
	{
		if(IsAvailRushDir())
		{
			m_CurAttackIdx = 0;
			m_bReserveNextAttack = false;
			m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
			SendObjMsgHelper.SendMsg_Rush(m_Hero.GetName(), m_Hero.GetName(), GetRushDir(), m_Hero.transform.position);
		}
		else
		if(m_CurAttackIdx < m_AttackIdxMax && m_bHoldAttack
		   && m_Hero.IsPossibleNextCombo(m_CurAttackIdx) )
		{
			m_bReserveNextAttack = true;
		}
	}

	public void Stiff_Update(float delta)
	{
		//이 상태는 HitStop때문에 _BaseHero에서 처리함. rush만 진입 가능
		if(IsAvailRushDir())
		{
			// This state only accepts a rush, which also restarts the full cooldown.
			m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
			SendObjMsgHelper.SendMsg_Rush(m_Hero.GetName(), m_Hero.GetName(), GetRushDir(), m_Hero.transform.position);
		}
	}

	public void Slide_Update(float delta)
	{
		//Rush만 진입 가능
		if(IsAvailRushDir())
		{
			// Like the stiff state, the slide only accepts a rush, which also restarts the full
			// cooldown.
			m_CurRushCoolTimeStr = m_MaxRushCoolTimeStr;
			SendObjMsgHelper.SendMsg_Rush(m_Hero.GetName(), m_Hero.GetName(), GetRushDir(), m_Hero.transform.position);
		}
	}
}

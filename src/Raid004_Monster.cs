/*
 * Drives one raid boss as a state machine built on _BaseMonster. A Raid004_MonCtrl controller
 * sends command messages; their handlers place and turn the boss, record a skill index in
 * m_CurSkillIdx and switch to the matching state. Each attack state plays its skill clip, and
 * animation events registered in Init call OnSkillOn at the hit time and OnSkillEnd at the clip's
 * end. OnSkillOn branches on m_CurSkillIdx to play effects, sound and camera shake, and reports
 * hits back to the controller when it is awake. A separate jump-out, fly-around, jump-in cycle
 * hides the boss, its shadow, its collider and its HP bar, and switches the camera mode while it
 * is away.
 */
using UnityEngine;

public class Raid004_Monster : _BaseMonster
{
	// 기본 몬스터 상태
	public enum eState
	{
		/// <summary>
		/// Custom states start at eDefaultMonState.Max so their integer values never collide with
		/// the base states. The six attack states match skill indexes 0 to 5 in order, as the
		/// message handlers assign them.
		/// </summary>
		NearAttack = eDefaultMonState.Max,
		DropBulletAttack,
		NearSpinAttack,
		DropThunderAttack,
		MonSpawn,
		SpecialAttack,
		// 특수 상태
		JumpOut,
		OutIdle,
		JumpIn,
		
		Max,
	}
	
	public int m_DragonHeartMonId = 93; // 심장 몬스터 아이디
	public float m_AttackSight;
	public float m_ChaseSight;
	
	// 일반공격
	public GameObject m_RangeAttackSkillObj;
	// 광역공격
	public GameObject m_DropBulletSkillObj;
	// 난폭회오리공격
	public GameObject m_RangeSpinAttackSkillObj;
	// 번개공격
	public GameObject m_DropThunderSkillObj;
	// 몹 소환
	public GameObject m_MonSpawnSkillObj;
	// 특수 공격 (Red Heart)
	public GameObject m_SpecialAttackSkillObj;
	
	// 공격시 Pivot 위치
	public GameObject m_HeadDummyObj;
	
	// 비행 횟수
	public int m_FlightAroundCount = 1;
	// 번개 딜레이 시간
	public float m_FlightThunderDelayTime = 1.5f;
	// 번개 횟수
	public int m_FlightThunderCount = 2;
	
	/// <summary>
	/// Component handles fetched in Init from the matching ...SkillObj fields. The spin and special
	/// attacks reuse RangeAttackSkill, and the thunder attack reuses DropBulletSkill.
	/// </summary>
	protected RangeAttackSkill m_RangeAttackSkill;
	protected DropBulletSkill m_DropBulletSkill;
	protected RangeAttackSkill m_RangeSpinAttackSkill;
	protected DropBulletSkill m_DropThunderSkill;
	protected MonSpawnSkill m_MonSpawnSkill;
	protected RangeAttackSkill m_SpecialAttackSkill;
	
	// 타겟위치
	protected Vector3 m_AttackTargetPos;
	// 스킬 인덱스
	protected int m_CurSkillIdx;
	// 기준 위치
	protected Vector3 m_BasePos;
	
	// 드랍되는 몬스터 등급
	public EnumDefine.MonGrade m_DragonHeartMonGrade;
	
	// 특수공격타입
	public EnumDefine.eMonSpecialAttackType m_SpecialAttackType;
	
	// 해골생성시 주문
	public int[] m_GenSkullCustomSpells;
	
	// 해골소멸시 주문
	public int[] m_DieSkullCustomSpells;
	
	public override void Init(int uid)
	{
		base.Init(uid);
		
		// Every skill object must carry the named component; if GetComponent returns null, the
		// Init call that follows throws.
		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeAttackSkill.Init();
		
		m_DropBulletSkill = m_DropBulletSkillObj.GetComponent<DropBulletSkill>();
		m_DropBulletSkill.Init();
		
		m_RangeSpinAttackSkill = m_RangeSpinAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeSpinAttackSkill.Init();
		
		m_DropThunderSkill = m_DropThunderSkillObj.GetComponent<DropBulletSkill>();
		m_DropThunderSkill.Init();
		
		m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
		m_MonSpawnSkill.Init();
		
		m_SpecialAttackSkill = m_SpecialAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_SpecialAttackSkill.Init();
		
		// Only the spawn and special skills have their sphere colliders turned off here. The two
		// range skills are switched off again on Advent and Idle entry and in their exit handlers.
		m_MonSpawnSkill.m_SphereCol.enabled = false;
		m_SpecialAttackSkill.m_SphereCol.enabled = false;
		
		// Attack states register no update callback; they move on through the animation events
		// registered below rather than through a per-frame check.
		RegistState((int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit);
		RegistState((int)eState.DropBulletAttack, DropBulletAttack_Enter, null, DropBulletAttack_Exit);
		RegistState((int)eState.NearSpinAttack, NearSpinAttack_Enter, null, NearSpinAttack_Exit);
		RegistState((int)eState.DropThunderAttack, DropThunderAttack_Enter, null, DropThunderAttack_Exit);
		RegistState((int)eState.MonSpawn, MonSpawn_Enter, null, null);
		RegistState((int)eState.SpecialAttack, SpecialAttack_Enter, null, null);
		// 특수 상태
		RegistState((int)eState.JumpOut, JumpOut_Enter, JumpOut_Update, null);
		RegistState((int)eState.OutIdle, OutIdle_Enter, OutIdle_Update, null);
		RegistState((int)eState.JumpIn, JumpIn_Enter, JumpIn_Update, null);
		
		// 메시지 핸들러 등록
		RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
		RegistMsgHandler(eCmd.DropBulletAttack, OnMsg_DropBulletAttack);
		RegistMsgHandler(eCmd.MonSpawnStart, OnMsg_MonSpawnStart);
		RegistMsgHandler(eCmd.JumpOut, OnMsg_JumpOut);
		RegistMsgHandler(eCmd.JumpIn, OnMsg_JumpIn);
		
		// 스킬 애니 등록
		RegistAniEvt("JumpOut", "OnJumpOutHit", 0.53f);
		RegistAniEvt("JumpIn", "OnJumpInHit", 0.53f);
		// Registering at the clip's full length makes OnFlightAroundEnd run each time a
		// FlightAround pass finishes.
		RegistAniEvt("FlightAround", "OnFlightAroundEnd", m_FBX.animation.GetClip("FlightAround").length);
		
		// Each skill gets an OnSkillEnd event at its clip length and an OnSkillOn event at its hit
		// time. The shared handlers tell skills apart only by m_CurSkillIdx, so the index must be
		// set before the state change that starts the clip.
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
		// Only the basic range attack registers move start and move end events, one for each entry
		// in its time arrays; empty arrays register none.
		for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveStartTimes.Length; ++i) {RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeAttackSkill.m_SkillMoveStartTimes[i]);}
		for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveEndTimes.Length; ++i) {RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeAttackSkill.m_SkillMoveEndTimes[i]);}
		
		RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_DropBulletSkill.m_SkillAniName).length);
		RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillOn", m_DropBulletSkill.m_SkillHitTime);
		
		RegistAniEvt(m_RangeSpinAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeSpinAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_RangeSpinAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeSpinAttackSkill.m_SkillHitTime);
		
		RegistAniEvt(m_DropThunderSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_DropThunderSkill.m_SkillAniName).length);
		RegistAniEvt(m_DropThunderSkill.m_SkillAniName, "OnSkillOn", m_DropThunderSkill.m_SkillHitTime);
		// The thunder skill gets a second OnSkillOn 1.5 seconds after the first, so index 3 runs
		// its hit branch twice per cast. For example, a hit time of 0.8 gives events at 0.8 and
		// 2.3.
		RegistAniEvt(m_DropThunderSkill.m_SkillAniName, "OnSkillOn", m_DropThunderSkill.m_SkillHitTime + 1.5f);
		
		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);
		
		RegistAniEvt(m_SpecialAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_SpecialAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_SpecialAttackSkill.m_SkillAniName, "OnSkillOn", m_SpecialAttackSkill.m_SkillHitTime);
	}
	
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		
		// Resets the per-spawn state: no target, skill index 0, and the enable position kept as
		// the base position that GetBasePos returns.
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		m_BasePos = pos;
	}
	
	public Vector3 GetBasePos()
	{
		return m_BasePos;
	}
	
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		// The four listed hit-effect types are reduced to AttackedEffT.Min for this boss; any
		// other type falls through to the base rule.
		if (srcType == EnumDefine.AttackedEffT.STF)
			return EnumDefine.AttackedEffT.Min;
		else if (srcType == EnumDefine.AttackedEffT.SLD)
			return EnumDefine.AttackedEffT.Min;
		else if (srcType == EnumDefine.AttackedEffT.DWN)
			return EnumDefine.AttackedEffT.Min;
		else if (srcType == EnumDefine.AttackedEffT.STN)
			return EnumDefine.AttackedEffT.Min;
		
		return base.ResearchAttEffType(srcType);
	}
	
	public override bool IsPossibleAttacked()
	{
		// The boss cannot be hit while the special attack plays or at any stage of the jump-out,
		// fly-around, jump-in cycle; every other state defers to the base check.
		if (m_CurState == (int)eState.SpecialAttack
			||m_CurState == (int)eState.JumpOut
			||m_CurState == (int)eState.OutIdle
			||m_CurState == (int)eState.JumpIn)
		{
			return false;
		}
		
		return base.IsPossibleAttacked();
	}
	
	/// <summary>
	/// The accessors return the skill components cached in Init; they hold null until Init has run.
	/// </summary>
	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}
	
	public DropBulletSkill GetDropBulletSkill()
	{
		return m_DropBulletSkill;
	}
	
	public RangeAttackSkill GetRangeSpinAttackSkill()
	{
		return m_RangeSpinAttackSkill;
	}
	
	public DropBulletSkill GetDropThunderSkill()
	{
		return m_DropThunderSkill;
	}
	
	public MonSpawnSkill GetMonSpawnSkill()
	{
		return m_MonSpawnSkill;
	}
	
	public RangeAttackSkill GetSpecialAttackSkill()
	{
		return m_SpecialAttackSkill;
	}
	
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		
		// The camera shake on appearance is skipped when no main camera object is set.
		if (ObjectManager.m_MainCamObj != null)
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}
	
	public override void OnDieEvt()
	{
		base.OnDieEvt();
		
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}
	
	public void OnJumpOutHit()
	{
		// Landing feedback for the JumpOut clip: two sounds, an effect at the boss position and a
		// ShakeY camera shake. OnJumpInHit does the same for JumpIn.
		SndManager.PlaySnd(152, gameObject);
		SndManager.PlaySnd(22, gameObject);
		FxManager.PlayEff(7, gameObject.transform.position, 0f);
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}
	
	public void OnJumpInHit()
	{
		SndManager.PlaySnd(152, gameObject);
		SndManager.PlaySnd(22, gameObject);
		FxManager.PlayEff(7, gameObject.transform.position, 0f);
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}
	
	public void OnFlightAroundEnd()
	{
		// Replays FlightAround at the end of each pass, so OutIdle keeps flying until another
		// state is entered. An awake controller is told about every finished pass.
		PlayAni("FlightAround", 0.2f, true, 1f);
		
		if (m_Ctrl.IsAwake())
		{
			Raid004_MonCtrl ctrl = (Raid004_MonCtrl)m_Ctrl;
			ctrl.OnFlightAroundEnd();
		}
	}
	
	// Animation Events
	//===========================================================
	public void OnSkillEnd()
	{
		// After the special attack (index 5) the boss goes on into JumpIn; every other skill
		// returns to Idle. Of the handlers here, only OnMsg_NearAttack can set index 5.
		if (m_CurSkillIdx == 5)
		{
			// JumpIn
			ChangeState((int)eState.JumpIn);
		}
		else
		{
			// Idle
			ChangeState((int)eDefaultMonState.Idle);
		}
	}
	
	public void OnSkillOn()
	{
		// Index 0 is the basic range attack: its hit is tested locally, and each enemy hit is
		// reported to the controller.
		if (m_CurSkillIdx == 0)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			
			if (m_RangeAttackSkill.m_HitEffId >= 0)
			{
				GameObject eff = FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
				// The effect is aimed along the boss's current facing and scaled to 2; the spin
				// attack uses scale 3.
				eff.SendMessage("Look", GetDirection());
				eff.SendMessage("SetEffScale", 2f);
			}
			
			if (m_RangeAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);
			
			ResearchRangeSkillHit(m_RangeAttackSkill);
			
			// m_HitEnemys is read after ResearchRangeSkillHit and handed entry by entry to the
			// controller. It is cleared even when the controller is asleep, so the next hit starts
			// empty.
			if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
			{
				Raid004_MonCtrl ctrl = (Raid004_MonCtrl)m_Ctrl;
				
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					ctrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
				}
			}
			
			m_HitEnemys.Clear();
		}
		else if (m_CurSkillIdx == 1)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if (m_DropBulletSkill.m_HitEffId >= 0)
			{
				GameObject eff = FxManager.PlayEff(m_DropBulletSkill.m_HitEffId, gameObject.transform.position, 0f);
				// The effect is parented to m_HeadDummyObj with zeroed local position and
				// rotation, so it sits on the head pivot and follows it instead of staying where
				// it was spawned.
				eff.transform.parent = m_HeadDummyObj.transform;
				eff.transform.localPosition = Vector3.zero;
				eff.transform.localRotation = Quaternion.identity;
			}
			
			if (m_DropBulletSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_DropBulletSkill.m_HitSndId, gameObject);
			
			// The drop attacks run no local hit test; the controller receives the skill and does
			// the rest.
			if (m_Ctrl.IsAwake())
			{
				Raid004_MonCtrl ctrl = (Raid004_MonCtrl)m_Ctrl;
				ctrl.OnDropBulletAttack(m_DropBulletSkill);
			}
		}
		else if (m_CurSkillIdx == 2)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			
			if (m_RangeSpinAttackSkill.m_HitEffId >= 0)
			{
				GameObject eff = FxManager.PlayEff(m_RangeSpinAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
				eff.SendMessage("Look", GetDirection());
				eff.SendMessage("SetEffScale", 3f);
			}
			
			if (m_RangeSpinAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeSpinAttackSkill.m_HitSndId, gameObject);
			
			// The spin attack follows the same collect, report and clear steps as index 0, but
			// reports through OnNearSpinAttackHit.
			ResearchRangeSkillHit(m_RangeSpinAttackSkill);
			
			if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
			{
				Raid004_MonCtrl ctrl = (Raid004_MonCtrl)m_Ctrl;
				
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					ctrl.OnNearSpinAttackHit(m_HitEnemys[i], m_RangeSpinAttackSkill);
				}
			}
			
			m_HitEnemys.Clear();
		}
		else if (m_CurSkillIdx == 3)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if (m_DropThunderSkill.m_HitEffId >= 0)
			{
				GameObject eff = FxManager.PlayEff(m_DropThunderSkill.m_HitEffId, gameObject.transform.position, 0f);
				eff.transform.parent = m_HeadDummyObj.transform;
				eff.transform.localPosition = Vector3.zero;
				eff.transform.localRotation = Quaternion.identity;
			}
			
			if (m_DropThunderSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_DropThunderSkill.m_HitSndId, gameObject);
			
			// Runs on each of the two thunder events, so the controller is called twice per cast.
			if (m_Ctrl.IsAwake())
			{
				Raid004_MonCtrl ctrl = (Raid004_MonCtrl)m_Ctrl;
				ctrl.OnDropThunderAttack(m_DropThunderSkill);
			}
		}
		else if (m_CurSkillIdx == 4)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if (m_MonSpawnSkill.m_HitEffId >= 0)
				FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position, 0f);
			if (m_MonSpawnSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);
			
			// Here only the effect and sound play; the spawn itself is left to the controller.
			if (m_Ctrl.IsAwake())
			{
				Raid004_MonCtrl ctrl = (Raid004_MonCtrl)m_Ctrl;
				ctrl.OnMonSpawn();
			}
		}
		else if (m_CurSkillIdx == 5)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if (m_SpecialAttackSkill.m_HitEffId >= 0)
			{
				GameObject eff = FxManager.PlayEff(m_SpecialAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
				eff.transform.parent = m_HeadDummyObj.transform;
				eff.transform.localPosition = Vector3.zero;
				eff.transform.localRotation = Quaternion.identity;
			}
			
			if (m_SpecialAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_SpecialAttackSkill.m_HitSndId, gameObject);
			
			// Red Heart!!
			FxManager.PlayEff2D(141, 0f);
			
			// OnSkillEnd for index 5 later moves the boss into JumpIn rather than Idle.
			if (m_Ctrl.IsAwake())
			{
				Raid004_MonCtrl ctrl = (Raid004_MonCtrl)m_Ctrl;
				ctrl.OnSpecialAttack();
			}
		}
	}
	
	// Msg Core Functions
	//===========================================================
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData data = (NearAttack_MsgData)baseData;
		
		// The position is set straight from the message, then the boss turns toward the target
		// over 0.2. Only skill indexes 0, 2 and 5 change state; any other index is still stored in
		// m_CurSkillIdx but leaves the current state running.
		gameObject.transform.position = data.pos.Get();
		
		Turn(data.targetPos.Get(), 0.2f);
		
		m_AttackTargetPos = data.targetPos.Get();
		
		m_CurSkillIdx = data.skillIdx;
		
		if (m_CurSkillIdx == 0)
			ChangeState((int)eState.NearAttack);
		else if (m_CurSkillIdx == 2)
			ChangeState((int)eState.NearSpinAttack);
		else if (m_CurSkillIdx == 5)
			ChangeState((int)eState.SpecialAttack);
	}
	
	public void OnMsg_DropBulletAttack(BaseMsgData baseData)
	{
		DropBulletAttack_MsgData data = (DropBulletAttack_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		
		Turn(data.targetPos.Get(), 0.2f);
		
		m_AttackTargetPos = data.targetPos.Get();
		
		m_CurSkillIdx = data.skillIdx;
		
		// Only indexes 1 and 3 start a drop attack; other values are stored but cause no state
		// change.
		if (m_CurSkillIdx == 1)
			ChangeState((int)eState.DropBulletAttack);
		else if (m_CurSkillIdx == 3)
			ChangeState((int)eState.DropThunderAttack);
	}
	
	public void OnMsg_MonSpawnStart(BaseMsgData baseData)
	{
		MonSpawnStart_MsgData data = (MonSpawnStart_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		// Spawn messages carry a facing direction instead of a target, so the boss looks along it
		// rather than turning, and the skill index is fixed at 4.
		Look(data.dir.Get());
		
		m_CurSkillIdx = 4;
		
		ChangeState((int)eState.MonSpawn);
	}
	
	public void OnMsg_JumpOut(BaseMsgData baseData)
	{
		JumpOut_MsgData data = (JumpOut_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		
		Turn(data.targetPos.Get(), 0.2f);
		
		// The jump messages store the target but leave m_CurSkillIdx unchanged, so it keeps the
		// last skill's value.
		m_AttackTargetPos = data.targetPos.Get();
		
		ChangeState((int)eState.JumpOut);
	}
	
	public void OnMsg_JumpIn(BaseMsgData baseData)
	{
		JumpIn_MsgData data = (JumpIn_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		
		Turn(data.targetPos.Get(), 0.2f);
		
		m_AttackTargetPos = data.targetPos.Get();
		
		ChangeState((int)eState.JumpIn);
	}
	
	// State Core Functions
	//===========================================================
	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);
		
		// Both range skill colliders are reset to off whenever the boss appears or goes idle.
		m_RangeAttackSkill.m_SphereCol.enabled = false;
		m_RangeSpinAttackSkill.m_SphereCol.enabled = false;
	}
	
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);
		
		m_RangeAttackSkill.m_SphereCol.enabled = false;
		m_RangeSpinAttackSkill.m_SphereCol.enabled = false;
	}
	
	public void NearAttack_Enter(StateParam param)
	{
		// Hero collisions are ignored only during the basic range attack; NearAttack_Exit turns
		// them back on.
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);
		
		PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);
		
		// A range marker is drawn only when the skill's m_ShowRangeEff is set.
		if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
			PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}
	
	public void NearAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);
		
		// Every attack exit stops the current animation, and the range skills also turn their
		// sphere collider off again.
		m_FBX.animation.Stop();
		
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	public void DropBulletAttack_Enter(StateParam param)
	{
		// Both drop attacks play the same cast sound before their clip starts.
		SndManager.PlaySnd(151, gameObject);
		
		PlayAni(m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed);
	}
	
	public void DropBulletAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
	
	public void NearSpinAttack_Enter(StateParam param)
	{
		PlayAni(m_RangeSpinAttackSkill.m_SkillAniName, 0.2f, false, m_RangeSpinAttackSkill.m_SkillAniSpeed);
		
		if (m_RangeSpinAttackSkill != null && m_RangeSpinAttackSkill.m_ShowRangeEff)
			PlayAttackRangeEff(m_RangeSpinAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}
	
	public void NearSpinAttack_Exit()
	{
		m_FBX.animation.Stop();
		
		m_RangeSpinAttackSkill.m_SphereCol.enabled = false;
	}
	
	public void DropThunderAttack_Enter(StateParam param)
	{
		SndManager.PlaySnd(151, gameObject);
		
		PlayAni(m_DropThunderSkill.m_SkillAniName, 0.2f, false, m_DropThunderSkill.m_SkillAniSpeed);
	}
	
	public void DropThunderAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
	
	public void MonSpawn_Enter(StateParam param)
	{
		// The spawn clip always runs at speed 1 and does not use the skill's m_SkillAniSpeed.
		PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1f);
	}
	
	public void SpecialAttack_Enter(StateParam param)
	{
		PlayAni(m_SpecialAttackSkill.m_SkillAniName, 0.2f, false, m_SpecialAttackSkill.m_SkillAniSpeed);
	}
	
	// Custom State
	//===========================================================
	public void JumpOut_Enter(StateParam param)
	{
		PlayAni("JumpOut", 0.2f, false, 1f);
		
		// Hides the shadow, the body collider and the HP bar, and flags the HP bar as disabled,
		// for the whole time the boss is away.
		m_Shadow.SetActive(false);
		m_CapsuleCol.enabled = false;
		m_bDisableMonHpBar = true;
		m_HpBar.gameObject.SetActive(false);
	}
	
	public void JumpOut_Update(float delta)
	{
		m_StateTimer += delta;
		
		// After one second of summed delta, the boss faces world forward, shakes the camera,
		// switches to camera mode 1 over 0.3 and enters OutIdle. The return ends this update once
		// the state has changed.
		if (m_StateTimer >= 1f)
		{
			Look(Vector3.forward);
			
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			
			StageManager.ChangeCamMod(1, 0.3f);
			
			ChangeState((int)eState.OutIdle);
			
			return;
		}
	}
	
	public void OutIdle_Enter(StateParam param)
	{
		// The controller hears that the jump-out has finished before the first FlightAround pass
		// starts; later passes are restarted by OnFlightAroundEnd.
		if (m_Ctrl.IsAwake())
		{
			Raid004_MonCtrl ctrl = (Raid004_MonCtrl)m_Ctrl;
			ctrl.OnJumpOutEnd();
		}
		
		PlayAni("FlightAround", 0.2f, false, 1f);
	}
	
	/// <summary>
	/// Left empty because OutIdle moves on only through FlightAround animation events and the
	/// JumpIn message.
	/// </summary>
	public void OutIdle_Update(float delta)
	{
		
	}
	
	public void JumpIn_Enter(StateParam param)
	{
		PlayAni("JumpIn", 0.2f, true, 1f);
	}
	
	public void JumpIn_Update(float delta)
	{
		m_StateTimer += delta;
		
		// After one second this undoes JumpOut_Enter: the HP bar, shadow and collider come back,
		// the camera returns to mode 0 over 0.3, and the boss goes to Idle.
		if (m_StateTimer >= 1f)
		{
			m_bDisableMonHpBar = false;
			m_HpBar.gameObject.SetActive(true);
			
			m_Shadow.SetActive(true);
			m_CapsuleCol.enabled = true;
			
			StageManager.ChangeCamMod(0, 0.3f);
			
			ChangeState((int)eDefaultMonState.Idle);
			
			return;
		}
	}
}

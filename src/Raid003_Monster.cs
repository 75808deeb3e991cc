/*
 * Runs a raid boss on the client. Init gets the six skill components from their assigned objects
 * and registers the boss states, the command handlers and the animation-event callbacks at fixed
 * clip times. A command message places the boss, sets its facing and m_CurSkillIdx, then changes
 * state; the state's Enter plays the skill animation. At the skill's hit time the shared OnSkillOn
 * handler reads m_CurSkillIdx to pick the effects, hit test and controller callback. OnSkillEnd at
 * the clip's end returns to Idle. The tail states instead leave after a fixed time on
 * m_StateTimer, so m_CurSkillIdx must be set before any state change that plays a skill clip.
 */
using UnityEngine;
using Packet;

public class Raid003_Monster:_BaseMonster
{
	public enum eState
	{
		/// <summary>
		/// Members count up from 15, so TailBreak is 22. These ints are passed to RegistState and
		/// ChangeState and compared with m_CurState, the same as the _BaseMonster.eState values
		/// used elsewhere.
		/// </summary>
		NearAttack = 15,						// 근접 공격
		DropBulletAttack,						// 원거리 공중 폭격
		NearJumpAttack,							// 근접 점프 공격
		NearRushAttack,							// 근접 돌진 공격
		MonSpawn,								// 몬스터 소환
		SpecialAttack,							// 페이즈2 특수공격
		TailSpawn,								// 꼬리 소환
		TailBreak,								// 꼬리 파괴(15초 물림 스턴)

		Max,
	}

	// AI 관련 속성들
	public float				m_AttackSight;										// 공격 인식 범위
	public float				m_ChaseSight;										// 추격 인식 범위

	// 스킬 관련 속성들
	public GameObject			m_RangeAttackSkillObj;								// 전방 제자리 공격 스킬 GameObject
	public GameObject			m_DropBulletSkillObj;								// 공중 폭격 공격 스킬 GameObject
	public GameObject			m_RangeJumpAttackSkillObj;							// 전방 근접 점프 공격 스킬 GameObject
	public GameObject			m_RangeRushAttackSkillObj;							// 전방 근접 돌진 공격 스킬 GameObject
	public GameObject			m_MonSpawnSkillObj;									// 몬스터 소환 스킬 GameObject
	public GameObject			m_SpecialAttackSkillObj;							// 특수 공격 스킬 GameObject
	public float				m_SpecialAttackDelayTime = 10.0f;					// 특수 공격 딜레이 시간
	
	// 꼬리 관련 속성들
	public int					m_TailMonId = 96;									// 꼬리 몬스터 Id
	public GameObject			m_HeadDummyObj;										// 머리 더미 GameObject
	public GameObject			m_TailDummyObj;										// 꼬리 더미 GameObject
	public EnumDefine.MonGrade	m_TailMonGrade;										// 꼬리 몬스터 MonGrade
	public string				m_TailSpawnAniName;									// 꼬리 각성 애니메이션 명
	public string				m_TailBreakAniName;									// 꼬리 파괴 애니메이션 명
	public float				m_TailSpawnDelayTime = 5.0f;						// 꼬리 소환 딜레이 시간
	
	/// <summary>
	/// Each of these is filled in Init by GetComponent on the matching public object. m_CurSkillIdx
	/// selects between them: 0 range, 1 drop bullet, 2 jump, 3 rush, 4 monster spawn, 5 special.
	/// </summary>
	protected RangeAttackSkill	m_RangeAttackSkill;									// 전방 제자리 공격 스킬
	protected DropBulletSkill	m_DropBulletSkill;									// 공중 폭격 공격 스킬
	protected RangeAttackSkill	m_RangeJumpAttackSkill;								// 전방 근접 점프 공격 스켈
	protected RangeAttackSkill	m_RangeRushAttackSkill;								// 전방 근접 돌진 공격 스킬
	protected MonSpawnSkill		m_MonSpawnSkill;									// 몬스터 소환 스킬
	protected RangeAttackSkill	m_SpecialAttackSkill;								// 특수 공격 스킬

	protected Vector3			m_AttackTargetPos;									// 공격 타게팅 포지션
	/// <summary>
	/// Set by the message handlers before each state change and read later by OnSkillOn and
	/// OnSkillMoveStart. Those animation events are shared by every skill clip, so this index is
	/// the only thing that tells them which skill is running.
	/// </summary>
	protected int				m_CurSkillIdx;										// 현재 스킬 인덱스

	/// <summary>
	/// Holds the position given to Enable and does not change afterwards; GetBasePos hands it out.
	/// </summary>
	protected Vector3			m_BasePos;											// 보스 기준 포지션

	/// <summary>
	/// Each skill object must carry the requested component, since every GetComponent result is
	/// used at once through Init() and later through its fields.
	/// </summary>
	public override void Init(int uid)
	{
		base.Init(uid);

		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();	m_RangeAttackSkill.Init();
		m_DropBulletSkill = m_DropBulletSkillObj.GetComponent<DropBulletSkill>();		m_DropBulletSkill.Init();
		m_RangeJumpAttackSkill = m_RangeJumpAttackSkillObj.GetComponent<RangeAttackSkill>();	m_RangeJumpAttackSkill.Init();
		m_RangeRushAttackSkill = m_RangeRushAttackSkillObj.GetComponent<RangeAttackSkill>();	m_RangeRushAttackSkill.Init();
		m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();				m_MonSpawnSkill.Init();
		m_SpecialAttackSkill = m_SpecialAttackSkillObj.GetComponent<RangeAttackSkill>();	m_SpecialAttackSkill.Init();

		// 몬스터 소환 스킬과 히트 콜라이더 충돌 설정
		m_MonSpawnSkill.m_SphereCol.enabled = false;

		// 상태 핸들러 등록 .. 
		RegistState((int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit);
		RegistState((int)eState.DropBulletAttack, DropBulletAttack_Enter, null, DropBulletAttack_Exit);
		RegistState((int)eState.NearJumpAttack, NearJumpAttack_Enter, null, NearJumpAttack_Exit);
		RegistState((int)eState.NearRushAttack, NearRushAttack_Enter, null, NearRushAttack_Exit);
		// MonSpawn has no Exit handler, so leaving it neither stops the animation nor touches any
		// collider.
		RegistState((int)eState.MonSpawn, MonSpawn_Enter, null, null);
		RegistState((int)eState.SpecialAttack, SpecialAttack_Enter, null, SpecialAttack_Exit);
		// Only the tail states have Update handlers, because they end on a timer instead of an
		// OnSkillEnd event.
		RegistState((int)eState.TailSpawn, TailSpawn_Enter, TailSpawn_Update, null);
		RegistState((int)eState.TailBreak, TailBreak_Enter, TailBreak_Update, null);

		// 커맨드 핸들러 등록..
		RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
		RegistMsgHandler(eCmd.DropBulletAttack, OnMsg_DropBulletAttack);
		RegistMsgHandler(eCmd.MonSpawnStart, OnMsg_MonSpawnStart);
		RegistMsgHandler(eCmd.JumpOut, OnMsg_JumpOut);
		RegistMsgHandler(eCmd.JumpIn, OnMsg_JumpIn);

		// 애니메이션 이벤트  콜백 등록 ..
		RegistAniEvt(m_TailSpawnAniName, "OnJumpOutHit", 1.56f);
		RegistAniEvt(m_TailBreakAniName, "OnJumpInHit", 0.2f);

		// For every skill clip, OnSkillEnd is placed at the clip's full length so the state
		// returns to Idle when the clip finishes, and OnSkillOn is placed at the skill's hit time.
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
		RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_DropBulletSkill.m_SkillAniName).length);
        RegistAniEvt(m_DropBulletSkill.m_SkillAniName, "OnSkillOn", m_DropBulletSkill.m_SkillHitTime);
		RegistAniEvt(m_RangeJumpAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeJumpAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeJumpAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeJumpAttackSkill.m_SkillHitTime);
		RegistAniEvt(m_RangeRushAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeRushAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeRushAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeRushAttackSkill.m_SkillHitTime);
		// Only the jump and rush clips get move events, one per entry in their time arrays; an
		// empty array registers none.
		for (int i = 0; i < m_RangeJumpAttackSkill.m_SkillMoveStartTimes.Length; ++i)
			RegistAniEvt(m_RangeJumpAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeJumpAttackSkill.m_SkillMoveStartTimes[i]);

		for (int i = 0; i < m_RangeJumpAttackSkill.m_SkillMoveEndTimes.Length; ++i)
			RegistAniEvt(m_RangeJumpAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeJumpAttackSkill.m_SkillMoveEndTimes[i]);

		for (int i = 0; i < m_RangeRushAttackSkill.m_SkillMoveStartTimes.Length; ++i)
			RegistAniEvt(m_RangeRushAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeRushAttackSkill.m_SkillMoveStartTimes[i]);

		for (int i = 0; i < m_RangeRushAttackSkill.m_SkillMoveEndTimes.Length; ++i)
			RegistAniEvt(m_RangeRushAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeRushAttackSkill.m_SkillMoveEndTimes[i]);

		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);
		RegistAniEvt(m_SpecialAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_SpecialAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_SpecialAttackSkill.m_SkillAniName, "OnSkillOn", m_SpecialAttackSkill.m_SkillHitTime);
	}

	/// <summary>
	/// Clears the target position and skill index each time the boss is enabled and records the
	/// spawn point as the base position.
	/// </summary>
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);

		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;

		m_BasePos = pos;
	}

	public Vector3 GetBasePos() { return m_BasePos; }

	/// <summary>
	/// Stiffen, slide and down effects always become Min here. Stun becomes Min only during
	/// TailSpawn or TailBreak. For example, a stun hit while Idle falls through to the base class,
	/// which decides the result.
	/// </summary>
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		if (srcType == EnumDefine.AttackedEffT.STF) return EnumDefine.AttackedEffT.Min;	// 경직 공격은 무효 
		else if (srcType == EnumDefine.AttackedEffT.SLD) return EnumDefine.AttackedEffT.Min;	// 슬라이드 공격은 무효
		else if (srcType == EnumDefine.AttackedEffT.DWN) return EnumDefine.AttackedEffT.Min;	// 다운 공격은 무효
		else if (srcType == EnumDefine.AttackedEffT.STN)										// 스턴 공격의 경우도 꼬리 소환, 꼬리 파괴중일 때는 무효
		{
			if (m_CurState == (int)eState.TailSpawn) return EnumDefine.AttackedEffT.Min;
			else if (m_CurState == (int)eState.TailBreak) return EnumDefine.AttackedEffT.Min;
		}

		return base.ResearchAttEffType(srcType);
	}

	public RangeAttackSkill GetRangeAttackSkill() {return m_RangeAttackSkill;}
	public DropBulletSkill GetDropBulletSkill() {return m_DropBulletSkill;}
	public RangeAttackSkill GetRangeJumpAttackSkill() {return m_RangeJumpAttackSkill;}
	public RangeAttackSkill GetRangeRushAttackSkill() {return m_RangeRushAttackSkill;}
	public MonSpawnSkill GetMonSpawnSkill() {return m_MonSpawnSkill;}
	public RangeAttackSkill GetSpecialAttackSkill() {return m_SpecialAttackSkill;}

	/// <summary>
	/// The tail monster is parented to the tail dummy with a zero local transform, so it moves with
	/// that bone. It has collision movement off and ignores map collision. Monsters with any other
	/// id are left unchanged.
	/// </summary>
	public override void OnCreateMonster(_BaseMonster mon)
	{
		// 꼬리 몬스터인 경우..
		if (mon.GetId() == m_TailMonId)
		{
			mon.SetCollisionMove(false);
			mon.transform.parent = m_TailDummyObj.transform;
			mon.transform.localPosition = Vector3.zero;
			mon.transform.localRotation = Quaternion.identity;
			mon.transform.localScale = Vector3.one;
			PlayHelper.IgnoreMapCollision(mon.gameObject, true);	// 맵 충돌 무시
		}
	}

	public override void OnAdventEvt()
	{
		base.OnAdventEvt();

		// 카메라 쉐이킹 ..
		if (ObjectManager.m_MainCamObj != null)
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	public override void OnDieEvt()
	{
		base.OnDieEvt();

		// 카메라 쉐이킹 ..
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	//========================================================================================================
	//	AnimationEvent 핸들러 ..
	//========================================================================================================
	public void OnSkillEnd()
	{
		ChangeState((int)_BaseMonster.eState.Idle);
	}

	/// <summary>
	/// Indices 0, 2, 3 and 5 share one pattern: camera shake, effect, sound, range hit test, then
	/// one controller callback per entry in m_HitEnemys. Index 1 runs no hit test and only notifies
	/// the controller. Index 4 plays its effect unrotated and unscaled and asks the controller to
	/// spawn monsters. Any other index does nothing.
	/// </summary>
	public void OnSkillOn()
	{
		if (m_CurSkillIdx == 0)
		{
			// 카메라 쉐이킹 ..
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// 이펙트 생성 및 사운드 재생 ..
			if (m_RangeAttackSkill.m_HitEffId >= 0)
			{
				GameObject hitEff = FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, gameObject.transform.position, 0.0f);
				hitEff.SendMessage("Look", GetDirection());
				hitEff.SendMessage("SetEffScale", 2.0f);
			}
			if (m_RangeAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);

			// 현재 타게팅된 히트충돌체와 리스트 히트검사
			ResearchRangeSkillHit(m_RangeAttackSkill);

			// Controller callbacks run only when the controller reports it is awake. Otherwise the
			// hit test still runs, but its results only reach the Clear below.
			if (m_Ctrl.IsAwake() == true && m_HitEnemys.Count > 0)
			{
				Raid003_MonCtrl ctrl = (Raid003_MonCtrl)m_Ctrl;
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					// 몬스터 퍼즐RPG 로직 핸들러
					ctrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
				}
			}

			// The list is cleared whether or not the controller was called, so hits from this
			// swing never carry into the next OnSkillOn.
			m_HitEnemys.Clear();
		}
		else if (m_CurSkillIdx == 1)
		{
			// 카메라 쉐이킹 ..
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// 이펙트 생산 및 사운드 재생 ..
			if (m_DropBulletSkill.m_HitEffId >= 0 && m_HeadDummyObj != null)
			{
				// The drop-bullet effect is reparented to the head dummy with a zero local offset,
				// so it follows the head. Without an assigned head dummy no effect is spawned at
				// all.
				GameObject hitEff = FxManager.PlayEff(m_DropBulletSkill.m_HitEffId, gameObject.transform.position, 0.0f);
				hitEff.transform.parent = m_HeadDummyObj.transform;
				hitEff.transform.localPosition = Vector3.zero;
				hitEff.transform.localRotation = Quaternion.identity;
			}
			if (m_DropBulletSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_DropBulletSkill.m_HitSndId, gameObject);

			if (m_Ctrl.IsAwake() == true)
			{
				Raid003_MonCtrl ctrl = (Raid003_MonCtrl)m_Ctrl;

				// 몬스터 퍼즐RPG 로직 핸들러
				ctrl.OnDropBulletAttack(m_DropBulletSkill);
			}
		}
		else if (m_CurSkillIdx == 2)
		{
			// 카메라 쉐이킹 ..
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// 이펙트 생성 및 사운드 재생 ..
			if (m_RangeJumpAttackSkill.m_HitEffId >= 0)
			{
				GameObject hitEft = FxManager.PlayEff(m_RangeJumpAttackSkill.m_HitEffId, gameObject.transform.position, 0.0f);
				hitEft.SendMessage("Look", GetDirection());
				hitEft.SendMessage("SetEffScale", 2.0f);
			}
			if (m_RangeJumpAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeJumpAttackSkill.m_HitSndId, gameObject);

			// 현재 타게팅된 히트충돌체와 리스트 히트검사
			ResearchRangeSkillHit(m_RangeJumpAttackSkill);

			if (m_Ctrl.IsAwake() == true && m_HitEnemys.Count > 0)
			{
				Raid003_MonCtrl ctrl = (Raid003_MonCtrl)m_Ctrl;
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					// 몬스터 퍼즐RPG 로직 핸들러
					ctrl.OnNearJumpAttackHit(m_HitEnemys[i], m_RangeJumpAttackSkill);
				}
			}

			m_HitEnemys.Clear();
		}
		else if (m_CurSkillIdx == 3)
		{
			// 카메라 쉐이킹 ..
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// 이펙트 생성 및 사운드 재생 ..
			if (m_RangeRushAttackSkill.m_HitEffId >= 0)
			{
				GameObject hitEff = FxManager.PlayEff(m_RangeRushAttackSkill.m_HitEffId, gameObject.transform.position, 0.0f);
				hitEff.SendMessage("Look", GetDirection());
				hitEff.SendMessage("SetEffScale", 2.0f);
			}
			if (m_RangeRushAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeRushAttackSkill.m_HitSndId, gameObject);

			// 현재 타게팅된 히트충돌체와 리스트 히트검사
			ResearchRangeSkillHit(m_RangeRushAttackSkill);

			if (m_Ctrl.IsAwake() == true && m_HitEnemys.Count > 0)
			{
				Raid003_MonCtrl ctrl = (Raid003_MonCtrl)m_Ctrl;
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					// 몬스터 퍼즐RPG 로직 핸들러
					ctrl.OnNearRushAttackHit(m_HitEnemys[i], m_RangeRushAttackSkill);
				}
			}

			m_HitEnemys.Clear();
		}
		else if (m_CurSkillIdx == 4)
		{
			// 카메라 쉐이킹 ..
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			if (m_MonSpawnSkill.m_HitEffId >= 0)
				FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position, 0.0f);
			if (m_MonSpawnSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);

			// 몬스터 퍼즐RPG 로직 핸들러
			if (m_Ctrl.IsAwake() == true)
			{
				Raid003_MonCtrl ctrl = (Raid003_MonCtrl)m_Ctrl;
				ctrl.OnMonSpawn();
			}
		}
		else if (m_CurSkillIdx == 5)
		{
			// 카메라 쉐이킹 ..
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// 이펙트 생성 및 사운드 재생 ..
			if (m_SpecialAttackSkill.m_HitEffId >= 0)
			{
				// The special attack's effect is placed 6 units ahead along the facing direction
				// and scaled to 3, instead of at the boss's feet like the others.
				Vector3 pos = gameObject.transform.position + GetDirection() * 6.0f;
				GameObject hitEff = FxManager.PlayEff(m_SpecialAttackSkill.m_HitEffId, pos, 0.0f);
				hitEff.SendMessage("SetEffScale", 3.0f);
			}
			if (m_SpecialAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_SpecialAttackSkill.m_HitSndId, gameObject);

			// 현재 타게팅된 히트충돌체와 리스트 히트검사
			ResearchRangeSkillHit(m_SpecialAttackSkill);

			if (m_Ctrl.IsAwake() == true && m_HitEnemys.Count > 0)
			{
				Raid003_MonCtrl ctrl = (Raid003_MonCtrl)m_Ctrl;
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					// 몬스터 퍼즐RPG 로직 핸들러
					ctrl.OnSpecialAttackHit(m_HitEnemys[i], m_SpecialAttackSkill);
				}
			}

			m_HitEnemys.Clear();
		}
	}

	/// <summary>
	/// Sets the body's velocity along the facing at each move-start event. Rush (index 3) uses
	/// double the scalar: with m_SkillMoveScalar 5 the rush moves at 10 and the jump at 5. A zero
	/// scalar leaves the velocity untouched.
	/// </summary>
	public override void OnSkillMoveStart()
	{
		if (m_SkillMoveScalar != 0.0f)
		{
			// 스킬의 종류에 따라 이동 거리 스칼라 값 수정 ..
			if (m_CurSkillIdx == 3) gameObject.rigidbody.velocity = GetDirection() * (m_SkillMoveScalar * 2.0f);
			else gameObject.rigidbody.velocity = GetDirection() * m_SkillMoveScalar;
		}
	}

	/// <summary>
	/// At the tail-spawn hit time, the boss drops all buffs, reloads its ex skills for the JumpOut
	/// state, and fires each init buff at once. Only then does it tell an awake controller the tail
	/// spawn hit.
	/// </summary>
	public void OnJumpOutHit()
	{
		// 카메라 쉐이킹 ..
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

		RemoveAllBuffs();					// 모든 버프 초기화
		RefreshExSkills((int)_BaseMonster.eState.JumpOut);		// 익시스트 스킬 갱신
		for (int i = 0; i < m_InitBuffExSkills.Count; ++i) m_InitBuffExSkills[i].TrigInitBuff();	// 초기화시 발생하는 버프 바로 실행

		// 몬스터 퍼즐RPG 로직 핸들러
		if (m_Ctrl.IsAwake() == true)
		{
			Raid003_MonCtrl ctrl = (Raid003_MonCtrl)m_Ctrl;
			ctrl.OnTailSpawnHit();
		}
	}

	public void OnJumpInHit()
	{
		// 카메라 쉐이킹 ..
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	//========================================================================================================
	//	Msg 핸들러 ..
	//========================================================================================================
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData data = (NearAttack_MsgData)baseData;

		// 몬스터 퍼즐RPG 로직 핸들러
		gameObject.transform.position = data.pos.Get();
		// Position is set from the message first, then the boss turns toward the target, so facing
		// is taken from the synced spot.
		Turn(data.targetPos.Get(), 0.2f);
		m_AttackTargetPos = data.targetPos.Get();
		m_CurSkillIdx = data.skillIdx;

		// Only indices 0, 2, 3 and 5 change state. Any other index leaves the current state
		// running, but m_CurSkillIdx still holds the new value and OnSkillOn will read it.
		if (m_CurSkillIdx == 0)
			ChangeState((int)eState.NearAttack);
		else if (m_CurSkillIdx == 2)
			ChangeState((int)eState.NearJumpAttack);
		else if (m_CurSkillIdx == 3)
			ChangeState((int)eState.NearRushAttack);
		else if (m_CurSkillIdx == 5)
			ChangeState((int)eState.SpecialAttack);
	}

	public void OnMsg_DropBulletAttack(BaseMsgData baseData)
	{
		DropBulletAttack_MsgData data = (DropBulletAttack_MsgData)baseData;
		
		// 몬스터 퍼즐RPG 로직 핸들러
		gameObject.transform.position = data.pos.Get();
		Turn(data.targetPos.Get(), 0.2f);
		m_AttackTargetPos = data.targetPos.Get();
		m_CurSkillIdx = data.skillIdx;
		
		// The drop-bullet message always enters DropBulletAttack, whatever index it carries. The
		// index it stores is what OnSkillOn later reads.
		ChangeState((int)eState.DropBulletAttack);
	}

	public void OnMsg_MonSpawnStart(BaseMsgData baseData)
	{
		MonSpawnStart_MsgData data = (MonSpawnStart_MsgData)baseData;
		
		// 몬스터 퍼즐RPG 로직 핸들러
		gameObject.transform.position = data.pos.Get();
		Look(data.dir.Get());
		// The only message fields read here are position and direction, so the spawn-skill index
		// is set directly to 4.
		m_CurSkillIdx = 4;
		
		ChangeState((int)eState.MonSpawn);
	}

	public void OnMsg_JumpOut(BaseMsgData baseData)
	{
		JumpOut_MsgData data = (JumpOut_MsgData)baseData;

		// 몬스터 퍼즐RPG 로직 핸들러
		gameObject.transform.position = data.pos.Get();

		// JumpOut only places the boss and enters TailSpawn. The buff reset and the controller
		// notice wait for the OnJumpOutHit animation event.
		ChangeState((int)eState.TailSpawn);
	}

	public void OnMsg_JumpIn(BaseMsgData baseData)
	{
		JumpIn_MsgData data = (JumpIn_MsgData)baseData;

		// 몬스터 퍼즐RPG 로직 핸들러
		gameObject.transform.position = data.pos.Get();

		// JumpIn places the boss and enters TailBreak, whose Enter handler resets buffs at once.
		ChangeState((int)eState.TailBreak);
	}

	//========================================================================================================
	//	StateFunc 관련 ..
	//========================================================================================================
	public override void Advent_Enter(StateParam param)
	{
		// Turns off the four range-skill hit colliders on entry, so none stays active from a skill
		// cut short before its Exit ran.
		base.Advent_Enter(param);

		// 히트콜라이더 비활성화
		m_RangeAttackSkill.m_SphereCol.enabled = false;
		m_RangeJumpAttackSkill.m_SphereCol.enabled = false;
		m_RangeRushAttackSkill.m_SphereCol.enabled = false;
		m_SpecialAttackSkill.m_SphereCol.enabled = false;
	}

	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);

		// 히트콜라이더 비활성화
		m_RangeAttackSkill.m_SphereCol.enabled = false;
		m_RangeJumpAttackSkill.m_SphereCol.enabled = false;
		m_RangeRushAttackSkill.m_SphereCol.enabled = false;
		m_SpecialAttackSkill.m_SphereCol.enabled = false;
	}

	public void NearAttack_Enter(StateParam param)
	{
		// The skill's own animation speed is used, and the clip events registered in Init drive
		// the hit and the return to Idle.
		PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

		// 스킬 범위 이펙트 출력
		if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff == true)
			PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}

	public void NearAttack_Exit()
	{
		// Stops the clip and turns off the hit collider when the state is left, normally through
		// OnSkillEnd's change to Idle.
		m_FBX.animation.Stop();

		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	public void DropBulletAttack_Enter(StateParam param)
	{
		// 사운드 재생 ..
		SndManager.PlaySnd(151, gameObject);
		// Unlike the range skills, drop bullet shows no range effect and has no hit collider to
		// turn off on exit.
		PlayAni(m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed);
	}

	public void DropBulletAttack_Exit()
	{
		m_FBX.animation.Stop();
	}

	public void NearJumpAttack_Enter(StateParam param)
	{
		// 히어로와의 모든 충돌무시
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);

		// Hero collisions stay off for the whole jump so the boss can move through heroes;
		// NearJumpAttack_Exit turns them back on.
		PlayAni(m_RangeJumpAttackSkill.m_SkillAniName, 0.2f, false, m_RangeJumpAttackSkill.m_SkillAniSpeed);

		// 스킬 범위 이펙트 출력
		if (m_RangeJumpAttackSkill != null && m_RangeJumpAttackSkill.m_ShowRangeEff == true)
			PlayAttackRangeEff(m_RangeJumpAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}

	public void NearJumpAttack_Exit()
	{
		// 히어로와의 모든 충돌무시
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);

		m_FBX.animation.Stop();

		m_RangeJumpAttackSkill.m_SphereCol.enabled = false;
	}

	public void NearRushAttack_Enter(StateParam param)
	{
		// 히어로와의 모든 충돌무시
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);

		PlayAni(m_RangeRushAttackSkill.m_SkillAniName, 0.2f, false, m_RangeRushAttackSkill.m_SkillAniSpeed);

		// 스킬 범위 이펙트 출력
		if (m_RangeRushAttackSkill != null && m_RangeRushAttackSkill.m_ShowRangeEff == true)
			PlayAttackRangeEff(gameObject, EnumDefine.SkillRangeT.Min);
	}

	public void NearRushAttack_Exit()
	{
		// 히어로와의 모든 충돌무시
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);

		m_FBX.animation.Stop();

		m_RangeRushAttackSkill.m_SphereCol.enabled = false;
	}

	public void MonSpawn_Enter(StateParam param)
	{
		// Plays at a fixed speed of 1.0 instead of a skill speed; the OnSkillEnd event at the
		// clip's length returns the boss to Idle.
		PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1.0f);
	}

	public void SpecialAttack_Enter(StateParam param)
	{
		PlayAni(m_SpecialAttackSkill.m_SkillAniName, 0.2f, false, m_SpecialAttackSkill.m_SkillAniSpeed);

		// 스킬 범위 이펙트 출력
		if (m_SpecialAttackSkill != null && m_SpecialAttackSkill.m_ShowRangeEff == true)
			PlayAttackRangeEff(m_SpecialAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}

	public void SpecialAttack_Exit()
	{
		m_FBX.animation.Stop();

		m_SpecialAttackSkill.m_SphereCol.enabled = false;
	}

	public void TailSpawn_Enter(StateParam param)
	{
		PlayAni(m_TailSpawnAniName, 0.2f, false, 1.0f);
	}

	/// <summary>
	/// The tail-spawn clip fires no OnSkillEnd, so this timer ends the state. With a delta of 0.02
	/// per frame, the check passes after about 130 updates, once the sum reaches 2.6.
	/// </summary>
	public void TailSpawn_Update(float delta)
	{
		m_StateTimer += delta;

		// 모션 종료 시간이 되면 ..
		if (m_StateTimer >= 2.6f)
		{
			ChangeState((int)_BaseMonster.eState.Idle);
			return;
		}
	}

	/// <summary>
	/// Same buff reset as OnJumpOutHit, but it runs at once on entry and reloads ex skills for the
	/// JumpIn state.
	/// </summary>
	public void TailBreak_Enter(StateParam param)
	{
		RemoveAllBuffs();					// 모든 버프 초기화
		RefreshExSkills((int)_BaseMonster.eState.JumpIn);		// 익시스트 스킬 갱신
		for (int i = 0; i < m_InitBuffExSkills.Count; ++i) m_InitBuffExSkills[i].TrigInitBuff();	// 초기화시 발생하는 버프 바로 실행

		PlayAni(m_TailBreakAniName, 0.2f, false, 1.0f);
	}

	/// <summary>
	/// Works like TailSpawn_Update, but the state lasts 4.0 seconds before returning to Idle.
	/// </summary>
	public void TailBreak_Update(float delta)
	{
		m_StateTimer += delta;

		// 모션 종료 시간이 되면 ..
		if (m_StateTimer >= 4.0f)
		{
			ChangeState((int)_BaseMonster.eState.Idle);
			return;
		}
	}
};

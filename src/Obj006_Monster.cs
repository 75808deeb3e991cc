/*
 * Drives a monster that dashes forward for a set time. A RushAttack message places and turns the
 * monster, stores the rush duration and enters RushAttackReady. If the skill has a ready
 * animation, that clip plays and its end event (OnSkillEnd) switches to RushAttack; otherwise the
 * switch is immediate. RushAttack spawns the hit effect, plays sound and animation, then sets the
 * rigidbody velocity along the facing at the MS stat every update until m_StateTimer reaches
 * m_RushTimeMax. It then returns to Idle, which plays the end animation and stops the body. Death
 * also shakes the main camera.
 */
using UnityEngine;

public class Obj006_Monster : _BaseMonster
{
	public enum eState
	{
		/// <summary>
		/// State IDs start at 15 so they are registered alongside the common states passed to
		/// ChangeState.
		/// </summary>
		RushAttackReady = 15,	// 렛쉬 공격 준비
		RushAttack,			// 렛쉬 공격
		Max,
	};

	public float	m_AttackSight;
	public float	m_ChaseSight;

	public GameObject	m_RushAttackSkillObj;		// 대쉬 공격 스킬 오브젝트

	protected RushAttackSkill	m_RushAttackSkill;
	/// <summary>
	/// Rush duration in seconds, taken from the RushAttack message and reset to 0 on Enable.
	/// </summary>
	protected float				m_RushTimeMax;
	/// <summary>
	/// Holds the hit effect only when it loops, so RushAttack_Exit can stop it.
	/// </summary>
	protected GameObject		m_RushAttEff;

	//---------------------------------------------------------------------------------------------------
	// 로드할 때 호출된다
	//---------------------------------------------------------------------------------------------------
	public override void Init(int uid)
	{
		base.Init(uid);

		// 스킬 초기화
		m_RushAttackSkill = m_RushAttackSkillObj.GetComponent<RushAttackSkill>();
		m_RushAttackSkill.Init();

		// 상태 정의
		RegistState((int)eState.RushAttackReady,	RushAttackReady_Enter,	null,				RushAttackReady_Exit);
		RegistState((int)eState.RushAttack,			RushAttack_Enter,		RushAttack_Update,	RushAttack_Exit);

		// 메시지 정의
		RegistMsgHandler(eCmd.RushAttack, OnMsg_RushAttack);

		// 애니메이션 이벤트 등록
		if (m_RushAttackSkill.m_ReadyAniName.Length > 0) {
			// Registered only when a ready animation is named, because GetClip needs that clip.
			// Without it, RushAttackReady_Enter skips straight to RushAttack.
			RegistAniEvt(m_RushAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RushAttackSkill.m_ReadyAniName).length);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);

		m_RushTimeMax	= 0f;
		m_RushAttEff	= null;

		SetCollisionMove(false);
	}

	//---------------------------------------------------------------------------------------------------
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		// Every incoming reaction type maps to None, so attacks do not trigger hit reactions on
		// this monster.
		return EnumDefine.AttackedEffT.None;
	}

	//---------------------------------------------------------------------------------------------------
	public RushAttackSkill GetRushAttackSkill()
	{
		return m_RushAttackSkill;
	}

	//---------------------------------------------------------------------------------------------------
	public void OnRushAttackHit(_BaseCharacter enemy)
	{
		// Only plays the skill's attacked sound, if the sound ID is not negative.
		if (m_RushAttackSkill.m_AttackedSndId	>= 0) { SndManager.PlaySnd(m_RushAttackSkill.m_AttackedSndId, gameObject); }
	}

	//---------------------------------------------------------------------------------------------------
	public override void OnDieEvt()
	{
		// Base death handling runs first, then the main camera receives a vertical shake animation
		// request.
		base.OnDieEvt();

		// 죽었을 때 진탕 처리 !!
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	//---------------------------------------------------------------------------------------------------
	// 스킬 종료 키 핸들러 함수
	//---------------------------------------------------------------------------------------------------
	public void OnSkillEnd()
	{
		// Ends the ready phase when the ready clip finishes and starts the rush.
		ChangeState((int)eState.RushAttack);
	}



	//---------------------------------------------------------------------------------------------------
	//
	// 메시지 처리 함수 
	//
	//---------------------------------------------------------------------------------------------------
	public void OnMsg_RushAttack(BaseMsgData baseData)
	{
		RushAttack_MsgData data = (RushAttack_MsgData)baseData;

		gameObject.transform.position = data.pos.Get();
		// Look sets the facing that RushAttack_Update later uses as the movement direction.
		Look(data.dir.Get());

		// Copied before the state change so RushAttack_Update compares against this message's
		// duration.
		m_RushTimeMax = data.timeMax;

		ChangeState((int)eState.RushAttackReady);
	}



	//---------------------------------------------------------------------------------------------------
	//
	//	상태 처리 함수 
	//
	//---------------------------------------------------------------------------------------------------
	public override void Idle_Enter(StateParam param)
	{
		// Does not call the base Idle_Enter. It plays the skill's end animation if one is named,
		// and a looping "Idle" otherwise.
		if (m_RushAttackSkill.m_EndAniName.Length > 0) {
			PlayAni(m_RushAttackSkill.m_EndAniName, 0.2f, true);
		}
		else {
			PlayAni("Idle", 0.2f, true);
		}

		if (m_RushAttackSkill.m_EndSndId	>= 0) { SndManager.PlaySnd(m_RushAttackSkill.m_EndSndId, gameObject); }

		// Obj006의 경우 루트모션을 사용한 뱅글뱅글도는 기술 때문에 idle상태로 넘어왔을 때 velocity 초기화 필요
		if (gameObject.rigidbody != null) {
			// Checks the rigidbody for null before zeroing its velocity.
			gameObject.rigidbody.velocity = Vector3.zero;
		}
	}

	//---------------------------------------------------------------------------------------------------
	public override void Sleep_Enter(StateParam param)
	{
		// Same visuals and sound as Idle_Enter, but this override runs the base Sleep logic first.
		base.Sleep_Enter(param);

		if (m_RushAttackSkill.m_EndAniName.Length > 0) {
			PlayAni(m_RushAttackSkill.m_EndAniName, 0.2f, true);
		}
		else {
			PlayAni("Idle", 0.2f, true);
		}

		if (m_RushAttackSkill.m_EndSndId	>= 0) { SndManager.PlaySnd(m_RushAttackSkill.m_EndSndId, gameObject); }
	}

	//---------------------------------------------------------------------------------------------------
	public void RushAttackReady_Enter(StateParam param)
	{
		// The range preview appears only on the path that plays a ready animation.
		if (m_RushAttackSkill.m_ReadyAniName.Length > 0) {
			PlayAni(m_RushAttackSkill.m_ReadyAniName, 0.2f, false);

			// 사운드 출력
			if (m_RushAttackSkill.m_ReadySndId	>= 0) { SndManager.PlaySnd(m_RushAttackSkill.m_ReadySndId, gameObject); }

			if (m_RushAttackSkill != null && m_RushAttackSkill.m_ShowRangeEff) {
				PlayAttackRangeEff(gameObject, EnumDefine.SkillRangeT.Min);
			}
		}
		else {
			ChangeState((int)eState.RushAttack);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void RushAttackReady_Exit()
	{
	}

	//---------------------------------------------------------------------------------------------------
	public void RushAttack_Enter(StateParam param)
	{
		// 히트 효과 출력
		if (m_RushAttackSkill.m_HitEffId >= 0) {
			// Spawned at the monster's position and turned to its current facing.
			m_RushAttEff = FxManager.PlayEff(m_RushAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
			m_RushAttEff.SendMessage("Look", GetDirection());

			// 추적 이펙트일 경우 자신의 자식에 붙여 준다
			if (m_RushAttackSkill.m_bHitEffLoop) {
				// A looping effect is parented so it follows the rush and is kept for Exit to
				// stop. A one-shot effect reference is dropped at once.
				m_RushAttEff.transform.parent = gameObject.transform;
			}
			else {
				m_RushAttEff = null;
			}
		}

		// 사운드 출력
		if (m_RushAttackSkill.m_HitSndId	>= 0) { SndManager.PlaySnd(m_RushAttackSkill.m_HitSndId, gameObject); }

		// 애니메이션 재생
		PlayAni(m_RushAttackSkill.m_SkillAniName, 0.2f, false, m_RushAttackSkill.m_SkillAniSpeed);
	}

	//---------------------------------------------------------------------------------------------------
	public void RushAttack_Update(float delta)
	{
		// Example: with a duration of 1.5, the rush ends on the first update where the timer
		// reaches 1.5. A duration of 0 ends it on the first update.
		m_StateTimer	+= delta;

		// 시간이 지나면 종료한다.
		if (m_StateTimer >= m_RushTimeMax) {
			ChangeState((int)StateDefine.eCommon.Idle);
			return;
		}

		float speed = GetStatusBase(EnumDefine.BaseStatT.MS);
		// Velocity is set again every frame, so the speed tracks the current MS stat. At MS 6, the
		// monster moves 6 units per second along its facing.
		gameObject.rigidbody.velocity = GetDirection() * speed;
	}

	//---------------------------------------------------------------------------------------------------
	public void RushAttack_Exit()
	{
		// Clears the reference after stopping it so the next rush starts with none.
		FxManager.StopEff(m_RushAttEff);
		m_RushAttEff = null;
	}
}

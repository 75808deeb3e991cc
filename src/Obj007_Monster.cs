/*
 * Drives a story-mode monster that does not attack but shows and changes a weak point. A
 * ChangeWeakpoint message stores a pending skill ID and reference value and enters the
 * ChangeWeakpoint state. That state shakes the camera and attaches a mark effect to the player
 * name UI. After m_ApplyWeakpointDelay, it copies the pending values into the active weak-point
 * fields, attaches an attack mark tagged with the skill, and returns to Idle. On appearing and on
 * dying, it notifies the controllers of boss-grade elite monsters, and on appearing it scales its
 * max HP by m_HpAddRate. Both mark effects are stopped on either death path.
 */
using UnityEngine;

//==============================================================================
//
// 스토리 모드 7번 몹(받침대)
//
//==============================================================================
public class Obj007_Monster : _BaseMonster
{
	public enum eState
	{
		/// <summary>
		/// Starts at 15, matching the numbering of the other monster-specific states.
		/// </summary>
		ChangeWeakpoint = 15,
		Max,
	};

	// 출현 시 출력할 대사
	public int					m_GenTextId;
	// 사망했을 때 출력할 대사
	public int					m_DieTextId;
	// 차일드 오브젝트인가
	public bool					m_bChildObj;
	// 약점 변경 대기 시간
	public float				m_ApplyWeakpointDelay;
	// 스토리 모드 약점 스킬 후보군
	public EnumDefine.SkillID[]	m_WeakpointSkills;
	// 약점 스킬 참조값(몬스터 타입에 맞게 사용자가 설정한다)
	public float[]				m_WeakpointRefValues;

	// 약점 변경 마크 이펙트
	protected GameObject		m_WeakpointEff;
	// 공격 기믹 마크 이펙트
	protected GameObject		m_AttackGizmoEff;

	/// <summary>
	/// Pending weak-point values. They stay inactive until ChangeWeakpoint_Update copies them after
	/// the delay.
	/// </summary>
	protected EnumDefine.SkillID	m_NextWeakpointSkillID;
	protected float					m_NextWeakpointRefValue;

	/// <summary>
	/// Multiplier applied to max HP on appearance. For example, MHP 1000 with a rate of 1.5 becomes
	/// 1500, and HP is set to the same value.
	/// </summary>
	public float	m_HpAddRate	= 1f;


	//---------------------------------------------------------------------------------------------------
	public override bool IsRewardMonster()
	{
		// Always false, so this monster is never treated as a reward monster.
		return false;
	}

	//---------------------------------------------------------------------------------------------------
	// 로드할 때 호출된다
	//---------------------------------------------------------------------------------------------------
	public override void Init(int uid)
	{
		base.Init(uid);

		// 상태 정의
		RegistState((int)eState.ChangeWeakpoint,	ChangeWeakpoint_Enter,	ChangeWeakpoint_Update,	ChangeWeakpoint_Exit);

		// 메시지 정의
		RegistMsgHandler(eCmd.ChangeWeakpoint,	OnMsg_ChangeWeakpoint);
	}

	//---------------------------------------------------------------------------------------------------
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);

		m_WeakpointEff		= null;
		m_AttackGizmoEff	= null;

		// 차일드 오브젝트일 경우 데이터 패킷의 좌표와 방향을 무시한다
		if (m_bChildObj) {
			// Only sets the flag to true. A child object keeps the position and direction it
			// already has instead of taking them from message data.
			m_bIgnorePosDirOnMsg = true;
		}

		// Clears pending values so a re-enabled instance cannot apply a previous weak point.
		m_NextWeakpointSkillID = EnumDefine.SkillID.None;
		m_NextWeakpointRefValue = 0f;
	}

	//---------------------------------------------------------------------------------------------------
	public override bool IsShowMonGuide()
	{
		return false;
	}

	//---------------------------------------------------------------------------------------------------
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		// Stagger, slide, down and stun reactions are reduced to Min. Every other type goes
		// through the base rule.
		if (srcType == EnumDefine.AttackedEffT.STF) return EnumDefine.AttackedEffT.Min;
		if (srcType == EnumDefine.AttackedEffT.SLD) return EnumDefine.AttackedEffT.Min;
		if (srcType == EnumDefine.AttackedEffT.DWN) return EnumDefine.AttackedEffT.Min;
		if (srcType == EnumDefine.AttackedEffT.STN) return EnumDefine.AttackedEffT.Min;

		return base.ResearchAttEffType(srcType);
	}

	//---------------------------------------------------------------------------------------------------
	protected void OnTriggerEnter(Collider collision)
	{
		// Passes only attackable _BaseCharacter objects on layer 9.
		if (collision.gameObject.layer != 9) return;

		_BaseCharacter enemy = collision.gameObject.GetComponent<_BaseCharacter>();
		if (enemy == null) return;
		if (!enemy.IsPossibleAttacked()) return;
	}

	//---------------------------------------------------------------------------------------------------
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();

		// Story effect 10 plays at the monster's position when it appears.
		FxManager.PlayStoryEff(10, gameObject.transform.position, 0f);

		// A text ID of 0 or below means no notice.
		if (m_GenTextId > 0) {
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, m_GenTextId);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public override void OnDieEvt()
	{
		base.OnDieEvt();

		FxManager.PlayStoryEff(11, gameObject.transform.position, 0f);

		// The death notice is skipped once the stage is already cleared.
		if (m_DieTextId > 0 && !PlayHelper.IsStageClear()) {
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, m_DieTextId);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public override void OnAdventEnd()
	{
		base.OnAdventEnd();

		// 약점 스킬 순환을 시작한다
		if (m_Ctrl.IsAwake()) {
			// Starts the weak-point cycle. This needs an awake controller that is an
			// Obj007_MonCtrl.
			Obj007_MonCtrl ctrl = (Obj007_MonCtrl)m_Ctrl;
			ctrl.OnAdventEnd();
		}
	}

	//---------------------------------------------------------------------------------------------------
	//
	// 메시지 처리 함수 
	//
	//---------------------------------------------------------------------------------------------------
	public void OnMsg_ChangeWeakpoint(BaseMsgData baseData)
	{
		ChangeWeakpoint_MsgData changeData	= (ChangeWeakpoint_MsgData)baseData;

		// The message carries the weak point as a number, cast here to SkillID.
		m_NextWeakpointSkillID	= (EnumDefine.SkillID)changeData.weakpoint;
		m_NextWeakpointRefValue	= changeData.refValue1;

		ChangeState((int)eState.ChangeWeakpoint);
	}

	//---------------------------------------------------------------------------------------------------
	public override void OnMsg_Die(BaseMsgData baseData)
	{
		// Replaces the base death handling. It marks the monster for removal, plays a death effect
		// at its body centre scaled by its body range, plays a sound, removes its status UI and
		// stops both mark effects.
		Die_MsgData data = (Die_MsgData)baseData;

		m_bReserveRemove = true;

		GameObject eff = FxManager.PlayEff(19, data.pos.Get() + m_BodyCenter, 0f);
		eff.SendMessage("SetEffScale", m_BodyRange);

		// 사운드 출력
		SndManager.PlaySnd(18, gameObject);

		// 몬스터 상태 UI 삭제(리워드 몬스터가 아닐 경우) 
		UIHelper.RemoveMonStatusUI(this);

		// 약점 스킬 변경 마크 이펙트 중지
		if (m_WeakpointEff != null) {
			FxManager.StopEff(m_WeakpointEff);
			m_WeakpointEff = null;
		}

		// 공격 기믹 마크 이펙트 중지
		if (m_AttackGizmoEff != null) {
			FxManager.StopEff(m_AttackGizmoEff);
			m_AttackGizmoEff = null;
		}
	}

	//---------------------------------------------------------------------------------------------------
	//
	//	상태 처리 함수 
	//
	//---------------------------------------------------------------------------------------------------
	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);

		// 이벤트 박스에 이벤트를 전달한다
		for (int i = 0; i < ObjectManager.m_EliteBodyMons.Count; i++) {
			_BaseMonster mon = ObjectManager.m_EliteBodyMons[i].GetComponent<_BaseMonster>();
			if (mon.GetGrade() == EnumDefine.MonGrade.BOSS) {
				_MonCtrl ctrl = (_MonCtrl)mon.GetCtrl();
				if (ctrl != null && ctrl.IsAwake()) {
					ctrl.OnAdventChildMon(this);
				}
			}
		}

		// 체력을 쇼어로 변동시킨다
		float maxHp	= GetStatusBase(EnumDefine.BaseStatT.MHP);
		// Both HP and MHP get the scaled value, so the monster starts at full health.
		maxHp		*= m_HpAddRate;
		SetStatusBase(EnumDefine.BaseStatT.HP, maxHp);
		SetStatusBase(EnumDefine.BaseStatT.MHP, maxHp);
	}

	//---------------------------------------------------------------------------------------------------
	public override void Idle_Enter(StateParam param)
	{
		// The HP bar is refreshed on every return to Idle, including after a weak-point change.
		base.Idle_Enter(param);

		// 체력바 갱신
		RefreshHpBar();
	}

	//---------------------------------------------------------------------------------------------------
	public override void Die_Enter(StateParam param)
	{
		base.Die_Enter(param);

		// 약점 스킬 변경 마크 이펙트 중지
		if (m_WeakpointEff != null) {
			// Mirrors the cleanup in OnMsg_Die, then tells awake boss controllers that this child
			// died.
			FxManager.StopEff(m_WeakpointEff);
			m_WeakpointEff = null;
		}

		// 공격 기믹 마크 이펙트 중지
		if (m_AttackGizmoEff != null) {
			FxManager.StopEff(m_AttackGizmoEff);
			m_AttackGizmoEff = null;
		}

		// 이벤트 박스에 이벤트를 전달한다
		for (int i = 0; i < ObjectManager.m_EliteBodyMons.Count; i++) {
			_BaseMonster mon = ObjectManager.m_EliteBodyMons[i].GetComponent<_BaseMonster>();
			if (mon.GetGrade() == EnumDefine.MonGrade.BOSS) {
				_MonCtrl ctrl = (_MonCtrl)mon.GetCtrl();
				if (ctrl != null && ctrl.IsAwake()) {
					ctrl.OnDieChildMon(this);
				}
			}
		}

	}

	//---------------------------------------------------------------------------------------------------
	public void ChangeWeakpoint_Enter(StateParam param)
	{
		// The camera shake signals the start of a weak-point change.
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

		GameScene gamescene = PlayHelper.GetGameScene();
		// The mark appears only when a game scene and its player name UI exist. Otherwise
		// m_WeakpointEff stays null.
		if (gamescene != null) {
			GameObject parent = gamescene.GetPlayerNameUI();
			if (parent != null) {

				// 약점 변경 마크 이펙트
				m_WeakpointEff = FxManager.PlayEff(199, Vector3.zero, 0f);
				// After parenting, the local transform is reset so the effect sits at the UI
				// object's origin with no offset, rotation or scale change.
				m_WeakpointEff.transform.parent = parent.transform;
				m_WeakpointEff.transform.localPosition = Vector3.zero;
				m_WeakpointEff.transform.localRotation = Quaternion.identity;
				m_WeakpointEff.transform.localScale = Vector3.one;
				m_WeakpointEff.SendMessage("SetMonster", this);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ChangeWeakpoint_Update(float delta)
	{
		// The timer accumulates time spent in this state. With a delay of 2, the new weak point
		// applies on the first update after 2 seconds.
		m_StateTimer	+= delta;

		if (m_StateTimer >= m_ApplyWeakpointDelay) {
			// 새로운 약점값으로 변경
			m_WeakpointSkillID	= m_NextWeakpointSkillID;
			m_WeakpointRefValue	= m_NextWeakpointRefValue;

			GameScene gamescene = PlayHelper.GetGameScene();
			GameObject parent	= gamescene.GetPlayerNameUI();
			if (parent != null) {
				// 공격 기믹 마크 이펙트
				m_AttackGizmoEff = FxManager.PlayEff(200, Vector3.zero, 0f);
				m_AttackGizmoEff.transform.parent = parent.transform;
				m_AttackGizmoEff.transform.localPosition = Vector3.zero;
				m_AttackGizmoEff.transform.localRotation = Quaternion.identity;
				m_AttackGizmoEff.transform.localScale = Vector3.one;
				m_AttackGizmoEff.SendMessage("SetMonster", this);
				// Tells the attack mark which skill is now the weak point.
				m_AttackGizmoEff.SendMessage("SetSkillID", m_WeakpointSkillID);
			}

			// Leaving the state runs ChangeWeakpoint_Exit, which removes the change mark. The
			// attack mark stays until death.
			ChangeState((int)StateDefine.eCommon.Idle);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ChangeWeakpoint_Exit()
	{
		// 약점 스킬 변경 마크 이펙트 중지
		if (m_WeakpointEff != null) {
			// Removes only the change mark. m_AttackGizmoEff is left running.
			FxManager.StopEff(m_WeakpointEff);
			m_WeakpointEff = null;
		}
	}
}

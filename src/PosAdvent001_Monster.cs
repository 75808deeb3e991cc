/*
 * Drives a boss monster through its attack, jump-away and power-up states, with each action chosen
 * outside this class and delivered as a message. Each OnMsg_ handler places the monster at the
 * sent position, sets what the coming state needs (the skill index, the target point or a
 * duration), and changes state. The state's enter function starts an animation, and events
 * registered in Init call OnSkillOn at the hit time and OnSkillEnd at the clip's end. Both branch
 * on m_CurSkillIdx, so that field must be set before the state starts. Hits, spawns and power
 * changes go to a PosAdvent001_MonCtrl controller, but only while it reports it is awake.
 */
using UnityEngine;

public class PosAdvent001_Monster : _BaseMonster
{
	/// <summary>
	/// State ids passed to RegistState and compared with m_CurState; numbering starts at 15 and
	/// runs on, so NearAttack is 15, JumpOut 19, RushAttack 24 and PowerUpAdvent 27.
	/// </summary>
	public enum eState
	{
		NearAttack = 15,	// 근접 공격(deep_1)
		DoubleShootAttack,	// 원거리 공격(deep_2)
		MonSpawn,			// 몬스터 호출(deep_3)
		SpecialAttack , 	// 강력한 원거리 공격 (deep_5)
		JumpOut , 			// 몬스터 딥 창조 나가기 (deep_6)
		OutIdle , 			// 몬스터 딥 창조 대기 (deep_6)
		JumpIn , 			// 몬스터 딥 창조 접근 (deep_7)
		InIdle , 			// 몬스터 딥 창조 등장 (deep_7)
		RushAttackReady, 	// 돌진공격 예비자세(deep_8)
		RushAttack, 		// 돌진공격(deep_8)
		RepeatAttackReady, 	// 반복공격 예비자세(deep_4)
		RepeatAttack, 		// 반복공격(deep_4)
		PowerUpAdvent, 		// 파워업(deep_power_up 애니메이션 후에 power_up1~4와 동일하게 공격력, 이동속도, 반복공격 시체공시) 
		Max,	
	};

	/// <summary>
	/// Read once in Init to place the OnPowerUpHit event on the PowerUp clip, so changing it
	/// afterwards does not move the event.
	/// </summary>
	public float m_PowerUpHitTime;	// PowerUp 애니메이션에서 파워업하는 시점
	public int m_PowerUPHitSndId = -1;
	public float m_AttackSight;
	public float m_ChaseSight;

	// 근접공격 - deep_1
	public GameObject m_RangeAttackSkillObj;
	protected RangeAttackSkill m_RangeAttackSkill = null;
	// 원거리공격(datk_atk_1, 2) - deep_2
	public GameObject m_DoubleShootSkillObj;
	protected ShootBulletSkill m_DoubleShootSkill = null;
	// 커스텀 스펠 - ...
	public GameObject m_MonCustomSpellSkillObj;
	protected MonCustomSpellSkill m_MonCustomSpellSkill = null;
	// 몬스터 호출 - deep_3
	public GameObject m_SpawnBombSkillObj;
	protected MonSpawnSkill m_SpawnBombSkill = null;
	// 강력한 원거리 공격(Special_atk) - deep_5
	public GameObject m_SpecialAttackSkillObj;
	public float m_SpecialAttackDelayTime = 10f;	// 발사 후 폭발까지의 딜레이 타임
	protected RangeAttackSkill m_SpecialAttackSkill = null;
	// 돌진공격(rush_atk) - deep_8
	public GameObject m_RushAttackSkillObj;
	protected RushAttackSkill m_RushAttackSkill = null;
	// 반복 공격
	public GameObject m_RepeatAttackSkillObj;
	protected RepeatAttackSkill m_RepeatAttackSkill = null;
	public GameObject m_HeadDummyObj;	// 모션 이펙트의 부모가 되는 더미

	public int m_DragonHeartMonId;
	public EnumDefine.MonGrade m_DragonHeartMonGrade;
	/// <summary>
	/// With this on, PowerUp ends the game once the level passes m_FinishAttackPowerLv and shows
	/// the finish warning on reaching the maximum level; with it off, every power-up shows the
	/// normal warning.
	/// </summary>
	public bool m_bUseFinishAttack = true;
	public int m_FinishAttackPowerLv = GeneralDefine.m_MaxPosAdventPowerLv;
	/// <summary>
	/// Text ids for the warnings shown by PowerUp; only values above zero are shown, so the default
	/// -1 shows nothing.
	/// </summary>
	public int m_NormalWarningTextId = -1;
	public int m_FinishWarningTextId = -1;

	/// <summary>
	/// Set by the attack and jump messages; JumpOut_Update and InIdle_Enter move the monster
	/// straight onto this point.
	/// </summary>
	protected Vector3 m_AttackTargetPos = Vector3.zero;	// 공격대상 위치
	/// <summary>
	/// Selects the branch in OnSkillOn and OnSkillEnd: 0 near attack, 1 double shoot, 3 monster
	/// spawn, 5 special attack, 6 rush, 7 repeat attack; 2 only shakes the camera in OnSkillOn and
	/// 4 only leads to OutIdle in OnSkillEnd.
	/// </summary>
	protected int m_CurSkillIdx = 0;					// 현재 발동중인 스킬 인덱스
	protected Vector3 m_BasePos;			// 창조된 위치 지점
	/// <summary>
	/// Toggles between 0 and 1 across the two shots of the double shoot and tells OnSkillEnd
	/// whether a second shot follows.
	/// </summary>
	protected int m_AttackCnt = 0;			// 레이저 공격 횟수
	/// <summary>
	/// Rush length in seconds from the rush message, compared with m_StateTimer in
	/// RushAttack_Update.
	/// </summary>
	protected float m_RushTimeMax = 0;
	protected GameObject m_RushAttEff = null;
	protected int m_SleepCnt = 0;			// 잠깨는 주기
	/// <summary>
	/// Raised by PowerUp and clamped to 0..GeneralDefine.m_MaxPosAdventPowerLv; it also indexes
	/// EnumDefine.PosAdventEffIDs for the body effect.
	/// </summary>
	protected int m_CurPowerLv = 0;			// 파워 레벨
	protected GameObject m_RepeatAttEff = null;
	protected float m_RotSrcAngle = 0f;
	protected float m_RotDestAngle = 0f;
	/// <summary>
	/// Duration from the repeat attack message, after which RepeatAttack_Update returns to Idle.
	/// </summary>
	protected float m_RepeatAttackTimeMax = 0f;	// 반복공격 시간
	protected float m_ReadyTimeMax = 0f;

	/// <summary>
	/// Caches each skill component from its object and initialises it before the code below reads
	/// the skills' animation names and hit times; a skill object without the expected component
	/// makes its Init call fail.
	/// </summary>
	public override void Init(int uid)
	{
		base.Init(uid);

		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeAttackSkill.Init();
		m_DoubleShootSkill = m_DoubleShootSkillObj.GetComponent<ShootBulletSkill>();
		m_DoubleShootSkill.Init();
		m_MonCustomSpellSkill = m_MonCustomSpellSkillObj.GetComponent<MonCustomSpellSkill>();
		m_MonCustomSpellSkill.Init();
		m_SpawnBombSkill = m_SpawnBombSkillObj.GetComponent<MonSpawnSkill>();
		m_SpawnBombSkill.Init();
		m_SpecialAttackSkill = m_SpecialAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_SpecialAttackSkill.Init();
		m_RushAttackSkill = m_RushAttackSkillObj.GetComponent<RushAttackSkill>();
		m_RushAttackSkill.Init();
		m_RepeatAttackSkill = m_RepeatAttackSkillObj.GetComponent<RepeatAttackSkill>();
		m_RepeatAttackSkill.Init();

		// The special attack's sphere collider starts disabled.
		m_SpecialAttackSkill.m_SphereCol.enabled = false;

		// Enter, update and exit callbacks per state; a null slot means no work in that phase, so
		// MonSpawn, SpecialAttack and PowerUpAdvent leave only through animation events, and
		// RepeatAttackReady through OnSkillEnd on its ready clip.
		RegistState((int)eState.NearAttack,				new StateFunc.EnterFunc(NearAttack_Enter),					null,                   new StateFunc.ExitFunc(NearAttack_Exit));
		RegistState((int)eState.DoubleShootAttack,		new StateFunc.EnterFunc(DoubleShootAttack_Enter),			null,                   new StateFunc.ExitFunc(DoubleShootAttack_Exit));
		RegistState((int)eState.MonSpawn,				new StateFunc.EnterFunc(MonSpawn_Enter),					null,					null);
		RegistState((int)eState.SpecialAttack,			new StateFunc.EnterFunc(SpecialAttack_Enter),				null,					null);
		RegistState((int)eState.JumpOut,				new StateFunc.EnterFunc(JumpOut_Enter),						new StateFunc.UpdateFunc(JumpOut_Update),				null);
		RegistState((int)eState.OutIdle,				new StateFunc.EnterFunc(OutIdle_Enter),						new StateFunc.UpdateFunc(OutIdle_Update),				null);
		RegistState((int)eState.JumpIn,					new StateFunc.EnterFunc(JumpIn_Enter),						new StateFunc.UpdateFunc(JumpIn_Update),				null);
		RegistState((int)eState.InIdle,					new StateFunc.EnterFunc(InIdle_Enter),						new StateFunc.UpdateFunc(InIdle_Update),				null);
		RegistState((int)eState.RushAttackReady,		new StateFunc.EnterFunc(RushAttackReady_Enter),				null,           new StateFunc.ExitFunc(RushAttackReady_Exit));
		RegistState((int)eState.RushAttack,				new StateFunc.EnterFunc(RushAttack_Enter),					new StateFunc.UpdateFunc(RushAttack_Update),          new StateFunc.ExitFunc(RushAttack_Exit));
		RegistState((int)eState.RepeatAttackReady,		new StateFunc.EnterFunc(RepeatAttackReady_Enter),			null,			null);
		RegistState((int)eState.RepeatAttack,			new StateFunc.EnterFunc(RepeatAttack_Enter),				new StateFunc.UpdateFunc(RepeatAttack_Update),          new StateFunc.ExitFunc(RepeatAttack_Exit));
		RegistState((int)eState.PowerUpAdvent,			new StateFunc.EnterFunc(PowerUpAdvent_Enter),				null,			null);

		// 등장도중 패킷 받는 경우
		RegistMsgHandler(eCmd.NearAttack,				new OnMsgFunc(OnMsg_NearAttack));
		RegistMsgHandler(eCmd.ShootAttack,				new OnMsgFunc(OnMsg_ShootAttack));
		RegistMsgHandler(eCmd.MonSpawnStart,			new OnMsgFunc(OnMsg_MonSpawnStart));
		RegistMsgHandler(eCmd.JumpOut,					new OnMsgFunc(OnMsg_JumpOut));
		RegistMsgHandler(eCmd.JumpIn,					new OnMsgFunc(OnMsg_JumpIn));
		RegistMsgHandler(eCmd.RushAttack,				new OnMsgFunc(OnMsg_RushAttack));
		RegistMsgHandler(eCmd.RepeatAttack,				new OnMsgFunc(OnMsg_RepeatAttack));
		RegistMsgHandler(eCmd.PowerUpAdvent,			new OnMsgFunc(OnMsg_PowerUpAdvent));

		// The third argument is when the event fires in the clip; passing the clip length makes
		// OnSkillEnd fire as the clip finishes, while OnSkillOn fires at each skill's own hit
		// time.
		RegistAniEvt("JumpOut", "OnJumpOutHit", 0.53f);
		RegistAniEvt("JumpIn", "OnJumpInHit", 0.26f);
		RegistAniEvt("PowerUp", "OnPowerUpHit", m_PowerUpHitTime);
		RegistAniEvt("PowerUp", "OnPowerUpEnd", m_FBX.animation.GetClip("PowerUp").length);
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
		RegistAniEvt(m_DoubleShootSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_DoubleShootSkill.m_SkillAniName).length);
		RegistAniEvt(m_DoubleShootSkill.m_SkillAniName, "OnSkillOn", m_DoubleShootSkill.m_SkillHitTime);
		RegistAniEvt(m_SpawnBombSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_SpawnBombSkill.m_SkillAniName).length);
		RegistAniEvt(m_SpawnBombSkill.m_SkillAniName, "OnSkillOn", m_SpawnBombSkill.m_SkillHitTime);
		RegistAniEvt(m_SpecialAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_SpecialAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_SpecialAttackSkill.m_SkillAniName, "OnSkillOn", m_SpecialAttackSkill.m_SkillHitTime);
		// Ready clips are optional: an empty name means no ready animation, so no clip is looked
		// up and no end event is registered.
		if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
		{
			RegistAniEvt(m_RushAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RushAttackSkill.m_ReadyAniName).length);
		}	// end if
		if (m_RepeatAttackSkill.m_ReadyAniName.Length > 0)
		{
			RegistAniEvt(m_RepeatAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RepeatAttackSkill.m_ReadyAniName).length);
		}	// end if
	}	// Init()

	/// <summary>
	/// Resets all per-appearance state after the base enable and stores the spawn point as
	/// m_BasePos, which JumpOut_Update later turns toward.
	/// </summary>
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);

		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		m_BasePos = pos;
		m_AttackCnt = 0;
		m_RushTimeMax = 0;
		m_RushAttEff = null;
		m_SleepCnt = 0;
		m_CurPowerLv = 0;
		m_RepeatAttEff = null;
		m_RotSrcAngle = 0f;
		m_RotDestAngle = 0f;
		m_RepeatAttackTimeMax = 0f;
	}	// Enable()

	public Vector3 GetBasePos()
	{
		return m_BasePos;
	}	// GetBasePos()

	public int GetPowerLevel()
	{
		return m_CurPowerLv;
	}	// GetPowerLevel()

	/// <summary>
	/// Turns the four listed reaction types into Min, so this monster skips those hit reactions;
	/// every other type goes to the base rule.
	/// </summary>
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		if (srcType == EnumDefine.AttackedEffT.STF || 
			srcType == EnumDefine.AttackedEffT.SLD || 
			srcType == EnumDefine.AttackedEffT.DWN || 
			srcType == EnumDefine.AttackedEffT.STN)
		{
			return EnumDefine.AttackedEffT.Min;
		}

		return base.ResearchAttEffType(srcType);
	}	// ResearchAttEffType()

	/// <summary>
	/// Cannot be hit while summoning, firing the special attack, or in any of the four jump-away
	/// and return states; otherwise the base rule decides.
	/// </summary>
	public override bool IsPossibleAttacked()
	{
		if ((int)eState.MonSpawn == m_CurState)		return false;
		if ((int)eState.SpecialAttack == m_CurState)	return false;
		if ((int)eState.JumpOut == m_CurState)		return false;
		if ((int)eState.OutIdle == m_CurState)		return false;
		if ((int)eState.JumpIn == m_CurState)		return false;
		if ((int)eState.InIdle == m_CurState)		return false;

		return base.IsPossibleAttacked();
	}	// IsPossibleAttacked()

	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}	// GetRangeAttackSkill()

	public ShootBulletSkill GetDoubleShootSkill()
	{
		return m_DoubleShootSkill;
	}	// GetDoubleShootSkill()

	public MonCustomSpellSkill GetMonCustomSpellSkill()
	{
		return m_MonCustomSpellSkill;
	}	// GetMonCustomSpellSkill()

	public MonSpawnSkill GetSpawnBombSkill()
	{
		return m_SpawnBombSkill;
	}	// GetSpawnBombSkill()

	public RangeAttackSkill GetSpecialAttackSkill()
	{
		return m_SpecialAttackSkill;
	}	// GetSpecialAttackSkill()

	public RushAttackSkill GetRushAttackSkill()
	{
		return m_RushAttackSkill;
	}	// GetRushAttackSkill()

	public RepeatAttackSkill GetRepeatAttackSkill()
	{
		return m_RepeatAttackSkill;
	}	// GetRepeatAttackSkill()

	/// <summary>
	/// Attaches the body effect for the current power level to m_DummyCenter and stops the previous
	/// level's effect there. Example: at level 2 it plays PosAdventEffIDs[2] and stops
	/// PosAdventEffIDs[1]. A level at or past the table's end, or a failed effect spawn, leaves the
	/// current effect in place.
	/// </summary>
	public void ChangeBodyEff()
	{
		if (m_CurPowerLv >= EnumDefine.PosAdventEffIDs.Length)	return;

		int effId = EnumDefine.PosAdventEffIDs[m_CurPowerLv];
		// In the lobby scene the effect id is replaced by the one ConvertMonBodyEffInLobby
		// returns.
		if (PlayHelper.IsLobbyScene() == true)		// 로비에서 등장하면
		{
			effId = PlayHelper.ConvertMonBodyEffInLobby(EnumDefine.PosAdventEffIDs[m_CurPowerLv]);
		}	// end if
		GameObject bodyObj = FxManager.PlayEff(effId, Vector3.zero, 0f);
		if (null == bodyObj)		return;

		FxManager.StopChildEffs(m_DummyCenter.gameObject, EnumDefine.PosAdventEffIDs[m_CurPowerLv - 1]);

		// Effect size follows the body at twice m_BodyRange; the local transform is then reset so
		// the effect sits at the dummy's centre with the dummy's orientation.
		bodyObj.SendMessage("SetEffScale", m_BodyRange * 2d);
		bodyObj.transform.parent = m_DummyCenter;
		bodyObj.transform.localPosition = Vector3.zero;
		bodyObj.transform.localRotation = Quaternion.identity;
		bodyObj.transform.localScale = Vector3.one;
	}   // ChangeBodyEff()

	/// <summary>
	/// Raises the power level by one, handles the game-end check and warning text, then applies the
	/// clamped level to the body effect, stats, sound and the controller's skill priorities.
	/// </summary>
	public void PowerUp()
	{
		m_CurPowerLv++;

		#region PosAdvent 특별처리

		
		// This check reads the unclamped level, so it must stay before the clamp below. Example
		// with the finish level left at the maximum M: going from M to M+1 ends the game, and the
		// clamp then returns the level to M.
		if (m_CurPowerLv > m_FinishAttackPowerLv && m_bUseFinishAttack == true)
		{
			PosAdventManager.SetPosAdventGameEnd(true);
		}

		// Reaching exactly the maximum shows the finish warning, a level above it shows nothing,
		// and every other case, including all levels when the finish attack is off, shows the
		// normal warning for 3 seconds.
		if (m_CurPowerLv == GeneralDefine.m_MaxPosAdventPowerLv && m_bUseFinishAttack == true)
		{
			if (m_FinishWarningTextId > 0)
            {
                UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, m_FinishWarningTextId, 3f);            
			}	// end if
		}
		else if (m_CurPowerLv >= GeneralDefine.m_MaxPosAdventPowerLv && m_bUseFinishAttack == true)
		{
			// 그대로 유지
		}
		else
		{
			if (m_NormalWarningTextId > 0)
			{
				UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, m_NormalWarningTextId, 3f);
			}
		}

		#endregion

		// The clamp keeps the level inside the range that ChangeBodyEff and
		// SetPosAdventPowerUpStatus receive.
		m_CurPowerLv = Mathf.Clamp(m_CurPowerLv, 0, GeneralDefine.m_MaxPosAdventPowerLv);
		ChangeBodyEff();
		SetPosAdventPowerUpStatus(m_CurPowerLv);

		if (m_PowerUPHitSndId >= 0)	SndManager.PlaySnd(m_PowerUPHitSndId);

		// Priorities are refreshed only while the controller is awake; the cast expects that
		// controller to be a PosAdvent001_MonCtrl.
		if (m_Ctrl.IsAwake() == true)
		{
			PosAdvent001_MonCtrl monCtrl = (PosAdvent001_MonCtrl)m_Ctrl;
			monCtrl.RefreshSkillPriority();
		}	// end if
	}   // PowerUp()

	/// <summary>
	/// Contact damage: only colliders on layer 9 carrying a hittable _BaseCharacter count, and only
	/// during RepeatAttack; the controller's OnRepeatAttackHit decides the damage.
	/// </summary>
	protected void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.layer != 9)	return;
		_BaseCharacter attackedTarget = collision.gameObject.GetComponent<_BaseCharacter>();
		if (null == attackedTarget)		return;
		if (attackedTarget.IsPossibleAttacked() == false)	return;

		if (m_CurState == (int)eState.RepeatAttack)	// 반복공격에 대해서만 부딪히면 데미지 준다. 근접공격인 반복공격이 아닌, 다른 공격 스킬에서는 딜레이 타격 되지 않도록 주의
		{
			if (m_RepeatAttackSkill.m_AttackedSndId >= 0)
			{
				SndManager.PlaySnd(m_RepeatAttackSkill.m_AttackedSndId, gameObject);
			}	// end if

			if (m_Ctrl.IsAwake() == true)
			{
				PosAdvent001_MonCtrl monCtrl = (PosAdvent001_MonCtrl)m_Ctrl;
				monCtrl.OnRepeatAttackHit(attackedTarget);
			}	// end if
		}	// end if
	}	// OnTriggerEnter()

	/// <summary>
	/// Adds a vertical camera shake when the main camera exists and switches the camera to mode 0
	/// over 0.3.
	/// </summary>
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();

		// 카메라 쉐이크
		if (null != ObjectManager.m_MainCamObj)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
		}	// end if

		StageManager.ChangeCamMod(0, 0.3f);
	}	// OnAdventEvt()

	public override void OnDieEvt()
	{
		base.OnDieEvt();

		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}	// OnDieEvt()

	/// <summary>
	/// Fires 0.53 into the JumpOut clip: two fixed sounds, effect 7 at the current position and a
	/// vertical shake.
	/// </summary>
	public void OnJumpOutHit()
	{
		SndManager.PlaySnd(152, gameObject);
		SndManager.PlaySnd(22, gameObject);
		FxManager.PlayEff(7, gameObject.transform.position, 0f);

		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}	// OnJumpOutHit()

	/// <summary>
	/// Fires 0.26 into the JumpIn clip, which InIdle_Enter plays after the monster lands, so the
	/// same feedback plays at the arrival point.
	/// </summary>
	public void OnJumpInHit()
	{
		SndManager.PlaySnd(152, gameObject);
		SndManager.PlaySnd(22, gameObject);
		FxManager.PlayEff(7, gameObject.transform.position, 0f);

		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}	// OnJumpInHit()


	/// <summary>
	/// Animation event at m_PowerUpHitTime in the PowerUp clip; the level rises here, not when the
	/// power-up message arrives.
	/// </summary>
	public void OnPowerUpHit()
	{
		PowerUp();
	}   // OnPowerUpHit()

	/// <summary>
	/// Animation event at the end of the PowerUp clip that returns to Idle.
	/// </summary>
	public void OnPowerUpEnd()
	{
		ChangeState((int)_BaseObject.eState.Idle);
	}   // OnPowerUpEnd()


	/// <summary>
	/// Called at the end of each skill or ready clip; picks the next state from m_CurSkillIdx.
	/// Double shoot trace: the first OnSkillOn sets m_AttackCnt to 1, so this requests
	/// DoubleShootAttack again; the second sets it back to 0, so this falls through to Idle. Spawn,
	/// 4 and special go to OutIdle, rush and repeat move from ready into the attack, and all else
	/// returns to Idle.
	/// </summary>
	public void OnSkillEnd()
	{
		if (1 == m_CurSkillIdx)
		{
			if (1 == m_AttackCnt)
			{
				ChangeState((int)eState.DoubleShootAttack);
				return;
			}
		}
		else if (3 == m_CurSkillIdx)
		{
			ChangeState((int)eState.OutIdle);
			return;
		}
		else if (4 == m_CurSkillIdx)
		{
			ChangeState((int)eState.OutIdle);
			return;
		}
		else if (5 == m_CurSkillIdx)
		{
			ChangeState((int)eState.OutIdle);
			return;
		}
		else if (6 == m_CurSkillIdx)
		{
			ChangeState((int)eState.RushAttack);
			return;
		}
		else if (7 == m_CurSkillIdx)
		{
			ChangeState((int)eState.RepeatAttack);
			return;
		}

		ChangeState((int)_BaseObject.eState.Idle);
	}	// OnSkillEnd()

	/// <summary>
	/// Only plays the rush hit sound.
	/// </summary>
	public void OnRushAttackHit(_BaseCharacter enemy)
	{
		if (m_RushAttackSkill.m_AttackedSndId >= 0)	SndManager.PlaySnd(m_RushAttackSkill.m_AttackedSndId, gameObject);
	}	// OnRushAttackHit()

	/// <summary>
	/// Hit moment of each skill, chosen by m_CurSkillIdx; each branch shakes the camera along Z
	/// before its own effects, and indexes 4, 6 and 7 have no branch here.
	/// </summary>
	public void OnSkillOn()
	{
		if (0 == m_CurSkillIdx)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// 근접공격 이펙트와 소리
			if (m_RangeAttackSkill.m_HitEffId >= 0)
			{
				// The effect is pointed along the monster's facing and scaled by 2.
				GameObject shootObj = FxManager.PlayEff(m_RangeAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
				shootObj.SendMessage("Look", GetDirection());
				shootObj.SendMessage("SetEffScale", 2f);
			}	// end if
			if (m_RangeAttackSkill.m_HitSndId >= 0)		SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);

			// 공격 적중 대상 찾기
			ResearchRangeSkillHit(m_RangeAttackSkill);
			// ResearchRangeSkillHit fills m_HitEnemys; the list is cleared after the loop even
			// when the controller is not awake, so this attack's hits are not left in it.
			if (true == m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
			{
				PosAdvent001_MonCtrl monCtrl = (PosAdvent001_MonCtrl)m_Ctrl;
				for (int i = 0; i < m_HitEnemys.Count; i++)
				{
					monCtrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
				}	// end for
			}	// end if
			m_HitEnemys.Clear();
		}
		else if (1 == m_CurSkillIdx)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// 원거리 공격 이펙트와 소리
			if (m_DoubleShootSkill.m_HitEffId >= 0)
			{
				GameObject shootObj = FxManager.PlayEff(m_DoubleShootSkill.m_HitEffId, gameObject.transform.position, 0f);
				shootObj.SendMessage("Look", GetDirection());
				shootObj.SendMessage("SetEffScale", 2f);
			}	// end if
			if (m_DoubleShootSkill.m_HitSndId >= 0)		SndManager.PlaySnd(m_DoubleShootSkill.m_HitSndId, gameObject);


			// The shot number goes to the controller before m_AttackCnt flips, so the first shot
			// reports 0 and the second 1. If the controller is not awake the count stays 0 and
			// OnSkillEnd ends the attack after one shot.
			if (true == m_Ctrl.IsAwake())
			{
				PosAdvent001_MonCtrl monCtrl = (PosAdvent001_MonCtrl)m_Ctrl;
				monCtrl.OnDoubleShootAttackHit(m_DoubleShootSkill, m_AttackCnt);
				if (m_AttackCnt == 0)
				{
					m_AttackCnt++;
				}	// end if
				else if(m_AttackCnt > 0)
				{
					m_AttackCnt = 0;
				}	// end else
			}	// end if
		}
		else if (2 == m_CurSkillIdx)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
		}
		else if (3 == m_CurSkillIdx)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			if (m_SpawnBombSkill.m_HitEffId >= 0)		FxManager.PlayEff(m_SpawnBombSkill.m_HitEffId, gameObject.transform.position, 0f);
			if (m_SpawnBombSkill.m_HitSndId >= 0)		SndManager.PlaySnd(m_SpawnBombSkill.m_HitSndId, gameObject);

			// 몬스터 소환
			if (true == m_Ctrl.IsAwake())
			{
				PosAdvent001_MonCtrl monCtrl = (PosAdvent001_MonCtrl)m_Ctrl;
				// The controller performs the summon; this class only plays its effect and sound.
				monCtrl.OnSpawnBomb();
			}	// end if
		}
		else if (5 == m_CurSkillIdx)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			if (m_SpecialAttackSkill.m_HitSndId >= 0)	SndManager.PlaySnd(m_SpecialAttackSkill.m_HitSndId, gameObject);

			if (true == m_Ctrl.IsAwake())
			{
				PosAdvent001_MonCtrl monCtrl = (PosAdvent001_MonCtrl)m_Ctrl;
				monCtrl.OnSpecialAttack();
			}	// end if
		}	// end if
	}	// OnSkillOn()


//****************************************** 메세지 수신 처리

	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		// Handles both the near attack (index 0) and the special attack (index 5); any other index
		// stores the index and target but changes no state.
		NearAttack_MsgData recvData = (NearAttack_MsgData)baseData;

		// The monster is placed at the sent position and turned toward the target over 0.2 before
		// the state starts, so the attack begins from the sent pose.
		gameObject.transform.position = recvData.pos.Get();
		Turn(recvData.targetPos.Get(), 0.2f);

		m_AttackTargetPos = recvData.targetPos.Get();
		m_CurSkillIdx = recvData.skillIdx;

		if (0 == m_CurSkillIdx)
		{
			ChangeState((int)eState.NearAttack);
		}
		else if (5 == m_CurSkillIdx)
		{
			ChangeState((int)eState.SpecialAttack);
		}
	}	// OnMsg_NearAttack()

	public void OnMsg_ShootAttack(BaseMsgData baseData)
	{
		ShootAttack_MsgData recvData = (ShootAttack_MsgData)baseData;

		gameObject.transform.position = recvData.pos.Get();
		Turn(recvData.targetPos.Get(), 0.2f);

		m_AttackTargetPos = recvData.targetPos.Get();
		m_CurSkillIdx = recvData.skillIdx;

		ChangeState((int)eState.DoubleShootAttack);
	}	// OnMsg_ShootAttack()

	public void OnMsg_MonSpawnStart(BaseMsgData baseData)
	{
		MonSpawnStart_MsgData recvData = (MonSpawnStart_MsgData)baseData;

		gameObject.transform.position = recvData.pos.Get();
		Look(recvData.dir.Get());

		// The spawn message carries no skill index, so 3 is set here for OnSkillOn and OnSkillEnd.
		m_CurSkillIdx = 3;
		ChangeState((int)eState.MonSpawn);
	}	// OnMsg_MonSpawnStart()

	/// <summary>
	/// Stores the point JumpOut_Update teleports to after one second.
	/// </summary>
	public void OnMsg_JumpOut(BaseMsgData baseData)
	{
		JumpOut_MsgData recvData = (JumpOut_MsgData)baseData;

		gameObject.transform.position = recvData.pos.Get();
		Turn(recvData.targetPos.Get(), 0.2f);

		m_AttackTargetPos = recvData.targetPos.Get();
		ChangeState((int)eState.JumpOut);
	}	// OnMsg_JumpOut()

	/// <summary>
	/// Stores the point InIdle_Enter lands the monster on.
	/// </summary>
	public void OnMsg_JumpIn(BaseMsgData baseData)
	{
		JumpIn_MsgData recvData = (JumpIn_MsgData)baseData;

		gameObject.transform.position = recvData.pos.Get();
		Turn(recvData.targetPos.Get(), 0.2f);

		m_AttackTargetPos = recvData.targetPos.Get();
		ChangeState((int)eState.JumpIn);
	}	// OnMsg_JumpIn()

	public void OnMsg_RushAttack(BaseMsgData baseData)
	{
		RushAttack_MsgData recvData = (RushAttack_MsgData)baseData;

		gameObject.transform.position = recvData.pos.Get();

		// With a ready clip the monster turns toward the target; without one it takes the sent
		// direction directly, because RushAttackReady_Enter then starts the rush at once.
		if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
		{
			Turn(recvData.targetPos.Get(), 0.2f);
		}
		else
		{
			Look(recvData.dir.Get());
		}

		// Rush flow: RushAttackReady plays the ready clip, whose OnSkillEnd with index 6 moves to
		// RushAttack, which lasts timeMax seconds.
		m_CurSkillIdx = 6;
		m_RushTimeMax = recvData.timeMax;
		ChangeState((int)eState.RushAttackReady);
	}	// OnMsg_RushAttack()

	public void OnMsg_PowerUpAdvent(BaseMsgData baseData)
	{
		PowerUpAdvent_MsgData recvData = (PowerUpAdvent_MsgData)baseData;

		gameObject.transform.position = recvData.pos.Get();
		// Facing is set at once from the sent direction rather than turned over time.
		gameObject.transform.forward = recvData.dir.Get();

		ChangeState((int)eState.PowerUpAdvent);
	}	// OnMsg_PowerUpAdvent()

	public void OnMsg_RepeatAttack(BaseMsgData baseData)
	{
		RepeatAttack_MsgData recvData = (RepeatAttack_MsgData)baseData;

		gameObject.transform.position = recvData.pos.Get();
		Turn(recvData.targetPos.Get(), 0.2f);
		// Repeat flow: RepeatAttackReady plays the ready clip, whose OnSkillEnd with index 7 moves
		// to RepeatAttack for timeMax seconds.
		m_RepeatAttackTimeMax = recvData.timeMax;
		m_CurSkillIdx = 7;

		ChangeState((int)eState.RepeatAttackReady);
	}	// OnMsg_RepeatAttack()


//****************************************** 상태 처리
	public override void Advent_Enter(StateParam param = null)
	{
		// Both skill colliders are switched off on appearing and on every entry to Idle, so
		// neither hit volume stays on past its attack.
		base.Advent_Enter(param);

		m_RepeatAttackSkill.m_BoxCol.enabled = false;
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}	// Advent_Enter()

	public override void Idle_Enter(StateParam param = null)
	{
		base.Idle_Enter(param);

		m_RepeatAttackSkill.m_BoxCol.enabled = false;
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}	// Idle_Enter()

	/// <summary>
	/// Hero collisions are ignored during the attack and restored in NearAttack_Exit.
	/// </summary>
	public void NearAttack_Enter(StateParam param = null)
	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);
		PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

		if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
		{
			PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
		}
	}	// NearAttack_Enter()

	/// <summary>
	/// Stops the animation and disables the sphere collider whichever state follows.
	/// </summary>
	public void NearAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);
		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}	// NearAttack_Exit()


	/// <summary>
	/// Entered once per shot, twice for a full double shoot; hero collisions are ignored until
	/// DoubleShootAttack_Exit.
	/// </summary>
	public void DoubleShootAttack_Enter(StateParam param = null)
	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);
		PlayAni(m_DoubleShootSkill.m_SkillAniName, 0.2f, false, m_DoubleShootSkill.m_SkillAniSpeed);
	}	// DoubleShootAttack_Enter()

	public void DoubleShootAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);
		m_FBX.animation.Stop();
	}	// DoubleShootAttack_Exit()


	/// <summary>
	/// No update or exit: OnSkillOn summons and OnSkillEnd moves on to OutIdle.
	/// </summary>
	public void MonSpawn_Enter(StateParam param)
	{
		PlayAni(m_SpawnBombSkill.m_SkillAniName, 0.2f, false, m_SpawnBombSkill.m_SkillAniSpeed);
	}	// MonSpawn_Enter()


	/// <summary>
	/// No update or exit: OnSkillOn hands the attack to the controller and OnSkillEnd moves on to
	/// OutIdle.
	/// </summary>
	public void SpecialAttack_Enter(StateParam param)
	{
		PlayAni(m_SpecialAttackSkill.m_SkillAniName, 0.2f, false, m_SpecialAttackSkill.m_SkillAniSpeed);
	}	// SpecialAttack_Enter()

	/// <summary>
	/// Hides the shadow and disables the body collider for the jump; InIdle_Enter turns both back
	/// on.
	/// </summary>
	public void JumpOut_Enter(StateParam param)
	{
		PlayAni("JumpOut");

		m_Shadow.SetActive(false);
		m_CapsuleCol.enabled = false;
	}	// JumpOut_Enter()

	/// <summary>
	/// After one second the monster appears at m_AttackTargetPos, turns toward its spawn point,
	/// switches the camera to mode 1 and hovers in OutIdle.
	/// </summary>
	public void JumpOut_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1f)
		{
			gameObject.transform.position = m_AttackTargetPos;
			Turn(m_BasePos, 0.1f);

			FxManager.PlayEff(7, gameObject.transform.position, 0f);
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			StageManager.ChangeCamMod(1, 0.3f);
			ChangeState((int)eState.OutIdle);
			return;
		}
	}	// JumpOut_Update()


	/// <summary>
	/// Also reached from OnSkillEnd after the spawn and special attacks, so OnJumpOutEnd runs then
	/// as well.
	/// </summary>
	public void OutIdle_Enter(StateParam param)
	{
		// 몸체 변경
		if (m_Ctrl.IsAwake() == true)
		{
			PosAdvent001_MonCtrl monCtrl = (PosAdvent001_MonCtrl)m_Ctrl;
			monCtrl.OnJumpOutEnd();
		}

		PlayAni("Flight");
	}	// OutIdle_Enter()

	/// <summary>
	/// Empty: OutIdle lasts until a message changes the state, such as the JumpIn message.
	/// </summary>
	public void OutIdle_Update(float delta)
	{
	}	// OutIdle_Update()


	public void JumpIn_Enter(StateParam param)
	{
		PlayAni("FlightOut");
	}	// JumpIn_Enter()

	/// <summary>
	/// JumpIn holds the FlightOut clip for one second before landing in InIdle.
	/// </summary>
	public void JumpIn_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1f)
		{
			ChangeState((int)eState.InIdle);
			return;
		}
	}	// JumpIn_Update()


	/// <summary>
	/// Lands on the stored target and restores camera mode 0, the shadow and the body collider;
	/// InIdle_Update returns to Idle after 0.5 seconds.
	/// </summary>
	public void InIdle_Enter(StateParam param)
	{
		gameObject.transform.position = m_AttackTargetPos;
		PlayAni("JumpIn");

		StageManager.ChangeCamMod(0 , 0.3f);

		m_Shadow.SetActive(true);
		m_CapsuleCol.enabled = true;
	}	// InIdle_Enter()

	public void InIdle_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.5f)
		{
			ChangeState((int)_BaseObject.eState.Idle);
			return;
		}
	}	// InIdle_Update()


	/// <summary>
	/// Without a ready clip the rush starts straight away; otherwise that clip's OnSkillEnd starts
	/// it.
	/// </summary>
	public void RushAttackReady_Enter(StateParam param)
	{
		if (m_RushAttackSkill.m_ReadyAniName.Length > 0)
		{
			PlayAni(m_RushAttackSkill.m_ReadyAniName);

			if (m_RushAttackSkill.m_ReadySndId >= 0)
				SndManager.PlaySnd(m_RushAttackSkill.m_ReadySndId, gameObject);

			if (m_RushAttackSkill != null && m_RushAttackSkill.m_ShowRangeEff)
			{
				PlayAttackRangeEff(gameObject, EnumDefine.SkillRangeT.Min);
			}
		}
		else
		{
			ChangeState((int)eState.RushAttack);
		}
	}	// RushAttackReady_Enter()

	public void RushAttackReady_Exit()
	{
	}	// RushAttackReady_Exit()

	/// <summary>
	/// The rush effect is parented to the monster so it travels with it; RushAttack_Exit stops it
	/// and restores hero collisions.
	/// </summary>
	public void RushAttack_Enter(StateParam param)
	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);

		// 공격 이펙트와 소리
		if (m_RushAttackSkill.m_HitEffId >= 0)
		{
			m_RushAttEff = FxManager.PlayEff(m_RushAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
			m_RushAttEff.SendMessage("Look", GetDirection());
			m_RushAttEff.transform.parent = gameObject.transform;
		}	// end if
		if (m_RushAttackSkill.m_HitSndId >= 0)		SndManager.PlaySnd(m_RushAttackSkill.m_HitSndId, gameObject);


		PlayAni(m_RushAttackSkill.m_SkillAniName, 0.2f, false, m_RushAttackSkill.m_SkillAniSpeed);
	}	// RushAttack_Enter()

	public void RushAttack_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= m_RushTimeMax)
		{
			ChangeState((int)_BaseObject.eState.Idle);
			return;
		}

		// Speed is three times the base move stat, applied along the facing on each update.
		// Example: a base MS of 4 gives a velocity of 12 along the facing.
		float MoveSpd = (GetStatusBase(EnumDefine.BaseStatT.MS) * 3f);
		gameObject.rigidbody.velocity = GetDirection() * MoveSpd;
	}	// RushAttack_Update()

	public void RushAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);
		FxManager.StopEff(m_RushAttEff);
	}	// RushAttack_Exit()

	/// <summary>
	/// Clears every debuff before the PowerUp clip, whose events raise the level and then return to
	/// Idle.
	/// </summary>
	public void PowerUpAdvent_Enter(StateParam param)
	{
		RemoveAllDebuffs();

		PlayAni("PowerUp");
	}	// PowerUpAdvent_Enter()

	/// <summary>
	/// Shows the range marker, plays the ready sound and, if named, the ready clip; that clip's
	/// OnSkillEnd event moves on to RepeatAttack.
	/// </summary>
	public void RepeatAttackReady_Enter(StateParam param)
	{
		if (m_RepeatAttackSkill.m_ShowRangeEff)
		{
			PlayAttackRangeEff(gameObject, EnumDefine.SkillRangeT.Min);
		}
		if (m_RepeatAttackSkill.m_ReadySndId >= 0)
		{
			SndManager.PlaySnd(m_RepeatAttackSkill.m_ReadySndId, gameObject);
		}
		if (m_RepeatAttackSkill.m_ReadyAniName.Length > 0)
		{
			PlayAni(m_RepeatAttackSkill.m_ReadyAniName, 0f, true);
		}
	}	// RepeatAttackReady_Enter()

	public void RepeatAttackReady_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= m_ReadyTimeMax)
		{
			ChangeState((int)eState.RepeatAttack);
			return;
		}
	}	// RepeatAttackReady_Update()

	public void RepeatAttackReady_Exit()
	{
	}	// RepeatAttackReady_Exit()


	/// <summary>
	/// The effect is attached to the head dummy with its local transform reset, so it follows the
	/// head through the attack.
	/// </summary>
	public void RepeatAttack_Enter(StateParam param)
	{
		if (m_RepeatAttackSkill.m_HitEffId >= 0)
		{
			m_RepeatAttEff = FxManager.PlayEff(m_RepeatAttackSkill.m_HitEffId, m_HeadDummyObj.transform.position, 0f);
			m_RepeatAttEff.transform.parent = m_HeadDummyObj.transform.transform;
			m_RepeatAttEff.transform.localPosition = Vector3.zero;
			m_RepeatAttEff.transform.localRotation = Quaternion.identity;
			m_RepeatAttEff.transform.localScale = Vector3.one;
		}	// end if
		if (m_RepeatAttackSkill.m_HitSndId >= 0)	SndManager.PlaySnd(m_RepeatAttackSkill.m_HitSndId, gameObject);

		PlayAni(m_RepeatAttackSkill.m_SkillAniName, 0.2f, false, m_RepeatAttackSkill.m_SkillAniSpeed);

		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}	// RepeatAttack_Enter()

	/// <summary>
	/// Damage in this state comes from OnTriggerEnter; this update only ends the state after
	/// m_RepeatAttackTimeMax seconds.
	/// </summary>
	public void RepeatAttack_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= m_RepeatAttackTimeMax)
		{
			ChangeState((int)_BaseObject.eState.Idle);
			return;
		}
	}	// RepeatAttack_Update()

	/// <summary>
	/// Stops and drops the effect and disables the box collider.
	/// </summary>
	public void RepeatAttack_Exit()
	{
		FxManager.StopEff(m_RepeatAttEff);
		m_RepeatAttEff = null;

		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}	// RepeatAttack_Exit()
}	// PosAdvent001_Monster

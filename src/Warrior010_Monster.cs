using UnityEngine;

/// <summary>
/// Boss with a range strike, a projectile shot and a minion summon. Every skill ends with its
/// animation's OnSkillEnd and goes back to idle.
/// </summary>
public class Warrior010_Monster : _BaseMonster
{
	/////////////////////////////////////////////////////////////////////////////////
	//member var
	public float			m_AttackSight;								//공격사거리
	public float			m_ChaseSight;								//추적사거리

	public GameObject		m_RangeAttackSkillObj;						//범위 스킬 오브젝트
	public GameObject		m_ShootBulletSkillObj;						//원거리어택
	public GameObject		m_MonSpawnSkillObj;							//몬스터 스폰스킬

	protected RangeAttackSkill	m_RangeAttackSkill;						//범위공격 스킬
	protected ShootBulletSkill	m_ShootBulletSkill;						//원거리어택 스킬
	protected MonSpawnSkill		m_MonSpawnSkill;						//몬스터 스폰 스킬

	protected Vector3		m_AttackTargetPos;							//그냥 저장해두는 좌표
	protected int			m_CurSkillIdx;								//현재 사용중인 스킬식별id
	protected Vector3		m_BasePos;									//기지외삽좌표 = 등장(진격)좌표 = 자기자신의 pos속성
	protected int			m_CurAttackIdx;								//공격이펙트 인덱스
	

	/////////////////////////////////////////////////////////////////////////////////
	//member function

	/// <summary>
	//프리로드시 1회만 호출
	/// </summary>
	public override void Init(int uid)
	{
		base.Init(uid);

		//스킬 클래스 할당 및 초기화
		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>() as RangeAttackSkill;
		m_RangeAttackSkill.Init();

		//스킬 클래스 할당 및 초기화
		m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>() as ShootBulletSkill;
		m_ShootBulletSkill.Init();

		//스킬 클래스 할당 및 초기화
		m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>() as MonSpawnSkill;
		m_MonSpawnSkill.Init();
		// The spawn sphere collider starts off and nothing here turns it on.
		m_MonSpawnSkill.m_SphereCol.enabled = false;

		//상태별 이벤트 함수 등록
		RegistState((int)eState.NearAttack, new StateFunc.EnterFunc(NearAttack_Enter), null, new StateFunc.ExitFunc(NearAttack_Exit));
		RegistState((int)eState.ShootAttack, new StateFunc.EnterFunc(ShootAttack_Enter), null, new StateFunc.ExitFunc(ShootAttack_Exit));
		RegistState((int)eState.MonSpawn, new StateFunc.EnterFunc(MonSpawn_Enter), null, null);

		//메시지 핸들러 할당
		RegistMsgHandler(eCmd.NearAttack, new OnMsgFunc(OnMsg_NearAttack));
		RegistMsgHandler(eCmd.ShootAttack, new OnMsgFunc(OnMsg_ShootAttack));
		RegistMsgHandler(eCmd.MonSpawnStart, new OnMsgFunc(OnMsg_MonSpawnStart));

		//애니메이션 이벤트 등록
		//	근접공격
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
		for (int i = 0; i < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; i++)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);
		}
		for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveStartTimes.Length; i++)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeAttackSkill.m_SkillMoveStartTimes[i]);
		}
		for (int i = 0; i < m_RangeAttackSkill.m_SkillMoveEndTimes.Length; i++)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeAttackSkill.m_SkillMoveEndTimes[i]);
		}

		//	원거리공격
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime);
		for (int i = 0; i < m_ShootBulletSkill.m_SkillMoveStartTimes.Length; i++)
		{
			RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveStart", m_ShootBulletSkill.m_SkillMoveStartTimes[i]);
		}
		for (int i = 0; i < m_ShootBulletSkill.m_SkillMoveEndTimes.Length; i++)
		{
			RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillMoveEnd", m_ShootBulletSkill.m_SkillMoveEndTimes[i]);
		}

		//	몬스터 스폰
		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);
	}

	/// <summary>
	// 초기화
	/// </summary>
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		// The spawn position is kept as the base position for GetBasePos.
		m_BasePos = pos;
		m_CurAttackIdx = 0;
	}

	public Vector3 GetBasePos()
	{
		return m_BasePos;
	}

	/// <summary>
	// 버프에 따른 피격이펙트 타입 대체처리
	/// </summary>
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		if (srcType == EnumDefine.AttackedEffT.STF)			return EnumDefine.AttackedEffT.Min;
		else if (srcType == EnumDefine.AttackedEffT.SLD)			return EnumDefine.AttackedEffT.Min;
		else if (srcType == EnumDefine.AttackedEffT.DWN)			return EnumDefine.AttackedEffT.Min;

		return base.ResearchAttEffType(srcType);
	}

	//rkEffekseer에 등록된 리얼타임 이펙트에서 호출된다.
	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}

	//rkEffekseer에 등록된 리얼타임 이펙트에서 호출된다.
	public ShootBulletSkill GetShootBulletSkill()
	{
		return m_ShootBulletSkill;
	}

	//rkEffekseer에 등록된 리얼타임 이펙트에서 호출된다.
	public MonSpawnSkill GetMonSpawnSkill()
	{
		return m_MonSpawnSkill;
	}

	/// <summary>
	// 등장 이벤트
	/// </summary>
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		if (ObjectManager.m_MainCamObj != null)
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	/// <summary>
	/// 죽엇
	/// </summary>
	public override void OnDieEvt()
	{
		base.OnDieEvt();
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	/// <summary>
	// 스킬 종료 Ani 이벤트
	/// </summary>
	public void OnSkillEnd()
	{
		// There are no ready states, so every skill goes back to idle once its animation ends.
		ChangeState((int)_BaseObject.eState.IDLE);
	}

	/// <summary>
	// 스킬 On Ani 이벤트
	/// </summary>
	public void OnSkillOn()
	{
		if (m_CurSkillIdx == 0)			//기본스킬용
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			//피격 사운드 플레이
			if (m_RangeAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, this.gameObject);

			//피격 이펙트
			int eff_id = -1;
			// Without a custom scale for this hit, the scale stays at 1.
			float eff_scale = 1.0f;
			if (m_RangeAttackSkill.m_CustomHitEffIds.Length > 0)
			{
				//몬스터 공격횟수가 커스톰 이펙트 인덱스를 넘지 않도록
				if (m_CurAttackIdx < m_RangeAttackSkill.m_CustomHitEffIds.Length)
				{
					// The index is not moved here. It goes up once per hit further down, so ids
					// and scales share the same index.
					eff_id = m_RangeAttackSkill.m_CustomHitEffIds[m_CurAttackIdx];
				}
			}
			else
			{
				eff_id = m_RangeAttackSkill.m_HitEffId;
			}

			//	이펙트의 스케일값은 설정값에 무조건 따른다.
			if (m_RangeAttackSkill.m_CustomHitEffScales.Length > 0 && m_CurAttackIdx < m_RangeAttackSkill.m_CustomHitEffScales.Length)
			{
				eff_scale = m_RangeAttackSkill.m_CustomHitEffScales[m_CurAttackIdx];
			}

			if (eff_id >= 0)
			{
				GameObject eff_obj = FxManager.PlayEff(eff_id, gameObject.transform.position, 0.5f);
				eff_obj.SendMessage("Look", GetDirection());
				eff_obj.SendMessage("SetEffScale", eff_scale);
			}

			//히트되는 객체 판정체크
			ResearchRangeSkillHit(m_RangeAttackSkill);

			//히트되는 객체 강제로 CtrlAI에서 판정하도록 전달한다
			if (m_Ctrl.IsAwake() && m_HitEnemys.Count > 0)
			{
				Warrior010_MonCtrl ctrl = (Warrior010_MonCtrl)m_Ctrl;
				for (int i = 0; i < m_HitEnemys.Count; ++i)
				{
					ctrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
				}
			}
			// This counts up on every hit, even when no effect played, so the next hit reads the
			// next slot.
			m_CurAttackIdx += 1;

			m_HitEnemys.Clear();
		}
		else if (m_CurSkillIdx == 1)	//원거리 공격용
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			//피격 이펙트
			if (m_ShootBulletSkill.m_HitEffId >= 0)
			{
				FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position);
			}

			//피격 사운드 플레이
			if (m_ShootBulletSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, this.gameObject);

			//히트되는 객체 강제로 CtrlAI에서 판정하도록 전달한다
			if (m_Ctrl.IsAwake())
			{
				Warrior010_MonCtrl ctrl = (Warrior010_MonCtrl)m_Ctrl;
				// Spawning the projectile is left to the controller, and only an awake controller
				// fires it.
				ctrl.OnShootAttack(m_ShootBulletSkill);
			}
		}
		else if (m_CurSkillIdx == 2)	//몬스터 스폰
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			//피격 이펙트
			if (m_MonSpawnSkill.m_HitEffId >= 0)
			{
				FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position);
			}

			//피격 사운드 플레이
			if (m_MonSpawnSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, this.gameObject);

			//히트되는 객체 강제로 CtrlAI에서 판정하도록 전달한다
			if (m_Ctrl.IsAwake())
			{
				Warrior010_MonCtrl ctrl = (Warrior010_MonCtrl)m_Ctrl;
				// The summon itself only happens through an awake controller.
				ctrl.OnMonSpawn();
			}
		}
	}

	/// <summary>
	/// 보스가 NearAttack할때 자기 위치랑 대상 위치를 보내준다
	/// </summary>
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData msg_data = (NearAttack_MsgData)baseData;

		gameObject.transform.position = msg_data.pos.Get();
		Turn(msg_data.targetPos.Get(), 0.2f);

		m_AttackTargetPos = msg_data.targetPos.Get();

		m_CurSkillIdx = msg_data.skillIdx;

		ChangeState((int)eState.NearAttack);
	}

	/// <summary>
	/// 보스가 ShootAttack할때 자기 위치랑 대상 위치를 보내준다
	/// </summary>
	public void OnMsg_ShootAttack(BaseMsgData baseData)
	{
		ShootAttack_MsgData msg_data = (ShootAttack_MsgData)baseData;

		gameObject.transform.position = msg_data.pos.Get();
		Turn(msg_data.targetPos.Get(), 0.2f);

		m_AttackTargetPos = msg_data.targetPos.Get();

		// For OnSkillOn to run the shot branch, skillIdx in the message must be 1.
		m_CurSkillIdx = msg_data.skillIdx;

		ChangeState((int)eState.ShootAttack);
	}

	/// <summary>
	/// 보스가 MonSpawn할때 자기 위치랑 방향을 보내준다
	/// </summary>
	public void OnMsg_MonSpawnStart(BaseMsgData baseData)
	{
		MonSpawnStart_MsgData msg_data = (MonSpawnStart_MsgData)baseData;

		gameObject.transform.position = msg_data.pos.Get();
		// The boss takes the sent direction at once, with no turn.
		Look(msg_data.dir.Get());		//회전 처리 뺀다.

		// Index 2 chooses the summon branch in OnSkillOn.
		m_CurSkillIdx = 2;		//몬스터 스폰스킬

		ChangeState((int)eState.MonSpawn);
	}
	

	/// <summary>
	/// 상태 처리
	/// </summary>
	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);

		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);

		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	public void NearAttack_Enter(StateParam param)
	{
		m_CurAttackIdx = 0;

		PlayHelper.IgnoreCollisionToHeros(this.gameObject, true);
		PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

		//공격범위 이펙트
		if (m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff == true)
			PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}
	public void NearAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros(this.gameObject, false);

		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
	}

	public void ShootAttack_Enter(StateParam param)
	{
		PlayHelper.IgnoreCollisionToHeros(this.gameObject, true);
		PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
	}
	public void ShootAttack_Exit()
	{
		PlayHelper.IgnoreCollisionToHeros(this.gameObject, false);
		m_FBX.animation.Stop();
	}
	public void MonSpawn_Enter(StateParam param)
	{
		// Collision with heroes stays on during the summon, unlike the strike and the shot.
		PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1.0f);
	}

	/// <summary>
	/// These numbers start at 15 and must not collide with the base state ids. Max marks the end.
	/// </summary>
	public enum eState
	{
		NearAttack = 15,
		ShootAttack = 16,
		MonSpawn = 17,
		Max = 18,
	}

} //end of class

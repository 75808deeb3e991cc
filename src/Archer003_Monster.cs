/*
 * Drives a monster with two attacks: a single bullet shot and a timed repeat attack that begins
 * with a ready animation. A ShootAttack message enters state ShootAttack, and that clip's hit and
 * end events fire OnSkillOn and OnSkillEnd. A RepeatAttack message sets m_CurSkillIdx to 1, stores
 * the duration and enters RepeatAttackReady. When the ready clip ends, the same OnSkillEnd sees
 * index 1 and moves into RepeatAttack. That state runs for the sent duration while OnTriggerEnter
 * reports qualifying colliders to the controller, and m_RepeatAttEff holds its effect between
 * enter and exit.
 */
using UnityEngine;

public class Archer003_Monster : _BaseMonster
{
	public float m_AttackSight;
	public float m_ChaseSight;
	public GameObject m_ShootBulletSkillObj;
	public GameObject m_RepeatAttackSkillObj;
	
	protected ShootBulletSkill m_ShootBulletSkill;
	protected RepeatAttackSkill m_RepeatAttackSkill;
	protected Vector3 m_AttackTargetPos;
	/// <summary>
	/// 1 marks the repeat attack path; OnSkillEnd reads it to decide whether a finished clip leads
	/// into RepeatAttack or back to state 3.
	/// </summary>
	protected int m_CurSkillIdx;
	/// <summary>
	/// How long RepeatAttack lasts, measured against m_StateTimer and taken from the RepeatAttack
	/// message.
	/// </summary>
	protected float m_RepeatAttackTimeMax;
	/// <summary>
	/// Effect started on entering RepeatAttack; kept so both the state's exit and death can stop
	/// it.
	/// </summary>
	protected GameObject m_RepeatAttEff;
	
	public enum eState : int
	{
		/// <summary>
		/// Values are 15, 16 and 17, with Max at 18.
		/// </summary>
		ShootAttack = 15, 
		RepeatAttackReady,
		RepeatAttack,
		Max,
	}
	
	public override void Init(int uid)
	{
		base.Init(uid);
		
		m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();m_ShootBulletSkill.Init();
		m_RepeatAttackSkill = m_RepeatAttackSkillObj.GetComponent<RepeatAttackSkill>();m_RepeatAttackSkill.Init();
		
		RegistState((int)eState.ShootAttack, new StateFunc.EnterFunc(ShootAttack_Enter), null, new StateFunc.ExitFunc(ShootAttack_Exit));
		RegistState((int)eState.RepeatAttackReady, new StateFunc.EnterFunc(RepeatAttackReady_Enter), null, null);
		RegistState((int)eState.RepeatAttack, new StateFunc.EnterFunc(RepeatAttack_Enter), new StateFunc.UpdateFunc(RepeatAttack_Update), new StateFunc.ExitFunc(RepeatAttack_Exit));
		RegistMsgHandler(eCmd.ShootAttack                  , OnMsg_ShootAttack);
		RegistMsgHandler(eCmd.RepeatAttack                 , OnMsg_RepeatAttack);
		
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName , "OnSkillEnd"  , m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName , "OnSkillOn"   , m_ShootBulletSkill.m_SkillHitTime);
		// The ready clip shares OnSkillEnd with the shot clip, which is how the ready phase hands
		// over to RepeatAttack without a separate callback.
		RegistAniEvt(m_RepeatAttackSkill.m_ReadyAniName , "OnSkillEnd", m_FBX.animation.GetClip(m_RepeatAttackSkill.m_ReadyAniName).length);
	}
	
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		
		m_AttackTargetPos       = Vector3.zero;
		m_CurSkillIdx						= 0;
		m_RepeatAttackTimeMax		= 0f;
		m_RepeatAttEff					= null;
	}
	
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		if(srcType == EnumDefine.AttackedEffT.STF)
			return EnumDefine.AttackedEffT.Min;
		else if(srcType == EnumDefine.AttackedEffT.SLD)
			return EnumDefine.AttackedEffT.Min;
		else if(srcType == EnumDefine.AttackedEffT.DWN)
			return EnumDefine.AttackedEffT.Min;
		
		return base.ResearchAttEffType(srcType);
	}
	
	public ShootBulletSkill GetShootBulletSkill()
	{
		return m_ShootBulletSkill;
	}
	
	public RepeatAttackSkill GetRepeatAttackSkill()
	{
		return m_RepeatAttackSkill;
	}
	
	
	protected void OnTriggerEnter(Collider collision)
	{
		// 무적상태체크 (안맞음)
		// 몬스터레이어체크 (안맞음)
		if(collision.gameObject.layer != 9)
			return;
		
		_BaseCharacter victim = collision.gameObject.GetComponent<_BaseCharacter>();
		if(victim == null)
			return;
		if(victim.IsPossibleAttacked() == false)
			return;
		
		// Hits are reported only during RepeatAttack; in other states the checks above run but
		// nothing follows.
		if(m_CurState == (int)eState.RepeatAttack)
		{
			// 반복공격의 경우 OnTriggerEnter 에서 처리
			if(m_RepeatAttackSkill.m_AttackedSndId >= 0)		{SndManager.PlaySnd(m_RepeatAttackSkill.m_AttackedSndId, gameObject);}
			
			if(m_Ctrl.IsAwake() == true)
			{
				Archer003_MonCtrl ctrl = (Archer003_MonCtrl)m_Ctrl;
				ctrl.OnRepeatAttackHit(victim);
			}
		}
	}
	
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		
		if(ObjectManager.m_MainCamObj != null)
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}
	
	public override void OnDieEvt()
	{
		base.OnDieEvt();
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}
	
	public void OnSkillEnd()
	{
		// A ShootAttack message whose skillIdx is 1 also takes this branch when its clip ends.
		if(m_CurSkillIdx == 1)
		{
			// Repeat
			ChangeState((int)eState.RepeatAttack, null);
		}
		else
		{
			ChangeState(3, null);
		}
	}
	
	public void OnSkillOn()
	{
		if(m_ShootBulletSkill.m_HitEffId >= 0)		{FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position, 0f);}
		if(m_ShootBulletSkill.m_HitSndId >= 0) 		{SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, gameObject);}
		
		if(m_Ctrl.IsAwake() == true)
		{
			Archer003_MonCtrl ctrl = (Archer003_MonCtrl)m_Ctrl;
			ctrl.OnShootAttack(m_ShootBulletSkill);
		}
	}
	
	public void OnMsg_ShootAttack(BaseMsgData baseData)
	{
		ShootAttack_MsgData data = (ShootAttack_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		Turn(data.targetPos.Get(), 0.2f);
		
		m_AttackTargetPos = data.targetPos.Get();
		m_CurSkillIdx			= data.skillIdx;
		
		ChangeState((int)eState.ShootAttack, null);
	}
	
	public void OnMsg_RepeatAttack(BaseMsgData baseData)
	{
		RepeatAttack_MsgData data = (RepeatAttack_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		Turn(data.targetPos.Get(), 0.2f);
		
		m_RepeatAttackTimeMax	= data.timeMax;
		// Fixed to 1 so that the ready clip's end event leads into RepeatAttack.
		m_CurSkillIdx					= 1;
		
		ChangeState((int)eState.RepeatAttackReady, null);
	}
	
	public void ShootAttack_Enter(StateParam param)
	{
		PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
	}
	
	public void ShootAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
	
	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);
		// The repeat attack's box collider is kept disabled on appearing, on idling, and on
		// entering and leaving RepeatAttack.
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}
	
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}
	
	public override void Die_Enter(StateParam param)
	{
		base.Die_Enter(param);
		
		// 반복공격 이펙트 제거
		if(m_RepeatAttEff != null)							{FxManager.StopEff(m_RepeatAttEff);}
	}
	
	public void RepeatAttackReady_Enter(StateParam param)
	{
		if(m_RepeatAttackSkill.m_ReadySndId >= 0)		{SndManager.PlaySnd(m_RepeatAttackSkill.m_ReadySndId, gameObject);}
		
		PlayAni(m_RepeatAttackSkill.m_ReadyAniName, 0.2f, false, 1f);
		
		if(m_RepeatAttackSkill != null && m_RepeatAttackSkill.m_ShowRangeEff == true)
		{PlayAttackRangeEff(gameObject, EnumDefine.SkillRangeT.Min);}
	}

	public void RepeatAttack_Enter(StateParam param)
	{
		if(m_RepeatAttackSkill.m_HitEffId >= 0)
		{
			m_RepeatAttEff = FxManager.PlayEff(m_RepeatAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
			// The effect is sent the monster's current direction, so it points the way the message
			// handler turned the monster.
			m_RepeatAttEff.SendMessage("Look", GetDirection());
		}
		if(m_RepeatAttackSkill.m_HitSndId >= 0)			{SndManager.PlaySnd(m_RepeatAttackSkill.m_HitSndId, gameObject);}
		
		PlayAni(m_RepeatAttackSkill.m_SkillAniName, 0.2f, false, m_RepeatAttackSkill.m_SkillAniSpeed);
		
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public void RepeatAttack_Update(float delta)
	{
		// Example: with m_RepeatAttackTimeMax at 2 and frames of 0.5, a timer starting at 0
		// reaches 2 on the fourth update, and the state switches to 3.
		m_StateTimer += delta;
		
		// 반복공격 끝나면!
		if(m_StateTimer >= m_RepeatAttackTimeMax)
		{
			ChangeState(3, null);
			return;
		}
	}

	public void RepeatAttack_Exit()
	{
		// Clearing the reference after stopping keeps Die_Enter from stopping the same effect
		// again.
		FxManager.StopEff(m_RepeatAttEff);
		m_RepeatAttEff						= null;
		m_RepeatAttackSkill.m_BoxCol.enabled = false;
	}
}

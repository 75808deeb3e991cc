/*
 * Drives a ranged monster with one bullet skill through an extra attack state. A ShootAttack
 * message snaps the monster to the sent position, turns it toward the target and enters state
 * ShootAttack, whose enter plays the skill clip. Animation events registered in Init fire
 * OnSkillOn at the skill's hit time and OnSkillEnd at the end of the clip. OnSkillOn plays the hit
 * effects and hands the skill to the controller, and OnSkillEnd returns the monster to state 3.
 */
using UnityEngine;

public class Archer001_Monster : _BaseMonster
{
	public float m_AttackSight;
	public float m_ChaseSight;
	public GameObject m_SkillObj;

	protected ShootBulletSkill m_Skill;
	protected Vector3 m_AttackTargetPos;
	
	/// <summary>
	/// Values continue from 15, so Max is 16; these numbers are what RegistState and ChangeState
	/// receive.
	/// </summary>
	public enum eState : int
	{
		ShootAttack = 15,
		Max,
	}
	
	public override void Init(int uid)
	{
		base.Init(uid);
		
		m_Skill = m_SkillObj.GetComponent<ShootBulletSkill>();m_Skill.Init();
		
		RegistState((int)eState.ShootAttack, new StateFunc.EnterFunc(ShootAttack_Enter), null, new StateFunc.ExitFunc(ShootAttack_Exit));
		RegistMsgHandler(eCmd.ShootAttack            , OnMsg_ShootAttack);
		
		// Events are keyed by clip name, so they fire only while the skill clip plays; the end
		// event uses the full clip length, making OnSkillEnd the exit from ShootAttack.
		RegistAniEvt(m_Skill.m_SkillAniName , "OnSkillEnd"      , m_FBX.animation.GetClip(m_Skill.m_SkillAniName).length);
		RegistAniEvt(m_Skill.m_SkillAniName , "OnSkillOn"       , m_Skill.m_SkillHitTime);
		for(int i=0; i < m_Skill.m_SkillMoveStartTimes.Length; ++i)
		{RegistAniEvt(m_Skill.m_SkillAniName , "OnSkillMoveStart", m_Skill.m_SkillMoveStartTimes[i]);}
		for(int i=0; i < m_Skill.m_SkillMoveEndTimes.Length; ++i)
		{RegistAniEvt(m_Skill.m_SkillAniName , "OnSkillMoveEnd"  , m_Skill.m_SkillMoveEndTimes[i]);}
	}
	
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		
		m_AttackTargetPos = Vector3.zero;
	}
	
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		// STF, SLD and DWN hit effects are reduced to Min only while in state 12; in any other
		// state, and for any other type, the base class decides.
		if(m_CurState == 12)
		{
			if(srcType == EnumDefine.AttackedEffT.STF)
				return EnumDefine.AttackedEffT.Min;
			else if(srcType == EnumDefine.AttackedEffT.SLD)
				return EnumDefine.AttackedEffT.Min;
			else if(srcType == EnumDefine.AttackedEffT.DWN)
				return EnumDefine.AttackedEffT.Min;
		}
		
		return base.ResearchAttEffType(srcType);
	}
	
	
	public MonsterSkill GetMonsterSkill()
	{
		return m_Skill;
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
	}
	
	public void OnSkillEnd()
	{
		ChangeState(3, null);
	}
	
	public void OnSkillOn()
	{
		if(m_Skill.m_HitEffId >= 0)							{FxManager.PlayEff(m_Skill.m_HitEffId, gameObject.transform.position, 0f);}
		if(m_Skill.m_HitSndId >= 0) 						{SndManager.PlaySnd(m_Skill.m_HitSndId, gameObject);}
		
		// The controller is cast to Archer001_MonCtrl, so the monster must be paired with that
		// controller type; while the controller is not awake, no shot is passed on.
		if(m_Ctrl.IsAwake() == true)
		{
			Archer001_MonCtrl ctrl = (Archer001_MonCtrl)m_Ctrl;
			ctrl.OnShootAttack(m_Skill);
		}
	}
	
	public void OnMsg_ShootAttack(BaseMsgData baseData)
	{
		ShootAttack_MsgData data = (ShootAttack_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		Turn(data.targetPos.Get(), 0.2f);
		
		m_AttackTargetPos = data.targetPos.Get();
		
		ChangeState((int)eState.ShootAttack, null);
	}
	
	public void ShootAttack_Enter(StateParam param)
	{
		PlayAni(m_Skill.m_SkillAniName, 0.2f, false, m_Skill.m_SkillAniSpeed);
	}
	
	public void ShootAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
}

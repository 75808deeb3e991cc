/*
 * Drives a monster with two attacks, a bullet shot and a bullet drop, each with its own state and
 * clip. Either message places and turns the monster, stores the message's skillIdx and enters the
 * matching state, whose enter plays that skill's clip. Hit events on both clips call the same
 * OnSkillOn, which picks the skill by m_CurSkillIdx, shakes the camera and passes the skill to the
 * controller. End events on both clips return to state 3. Appearing and dying shake the camera
 * with a different clip.
 */
using UnityEngine;

public class Archer004_Monster : _BaseMonster
{
	public float m_AttackSight;
	public float m_ChaseSight;
	public GameObject m_ShootBulletSkillObj;
	public GameObject m_DropBulletSkillObj;
	
	protected ShootBulletSkill m_ShootBulletSkill;
	protected DropBulletSkill m_DropBulletSkill;
	protected Vector3 m_AttackTargetPos;
	/// <summary>
	/// 0 selects the shot and 1 the drop in OnSkillOn; any other value makes the hit event do
	/// nothing.
	/// </summary>
	protected int m_CurSkillIdx;
	
	public enum eState : int
	{
		/// <summary>
		/// Values are 15 and 16, with Max at 17.
		/// </summary>
		ShootAttack = 15, 
		DropBulletAttack,
		Max,
	}
	
	public override void Init(int uid)
	{
		base.Init(uid);
		
		m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();m_ShootBulletSkill.Init();
		m_DropBulletSkill = m_DropBulletSkillObj.GetComponent<DropBulletSkill>();m_DropBulletSkill.Init();
		
		RegistState((int)eState.ShootAttack, new StateFunc.EnterFunc(ShootAttack_Enter), null, new StateFunc.ExitFunc(ShootAttack_Exit));
		RegistState((int)eState.DropBulletAttack, new StateFunc.EnterFunc(DropBulletAttack_Enter), null, new StateFunc.ExitFunc(DropBulletAttack_Exit));
		RegistMsgHandler(eCmd.ShootAttack                  , OnMsg_ShootAttack);
		RegistMsgHandler(eCmd.DropBulletAttack             , OnMsg_DropBulletAttack);
		
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName  , "OnSkillEnd" , m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName  , "OnSkillOn"  , m_ShootBulletSkill.m_SkillHitTime);
		// Both clips register the same callbacks, so the hit and end handling is shared and told
		// apart only by m_CurSkillIdx.
		RegistAniEvt(m_DropBulletSkill.m_SkillAniName , "OnSkillEnd"   , m_FBX.animation.GetClip(m_DropBulletSkill.m_SkillAniName).length);
		RegistAniEvt(m_DropBulletSkill.m_SkillAniName , "OnSkillOn"    , m_DropBulletSkill.m_SkillHitTime);
	}
	
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx			= 0;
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
	
	public DropBulletSkill GetDropBulletSkill()
	{
		return m_DropBulletSkill;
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
		ChangeState(3, null);
	}
	
	public void OnSkillOn()
	{
		// The branch follows m_CurSkillIdx, not the playing clip: a drop message carrying skillIdx
		// 0 plays the drop clip but fires the shoot skill.
		if(m_CurSkillIdx == 0)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if(m_ShootBulletSkill.m_HitEffId >= 0)		{FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position, 0f);}
			if(m_ShootBulletSkill.m_HitSndId >= 0) 		{SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, gameObject);}
			
			if(m_Ctrl.IsAwake() == true)
			{
				Archer004_MonCtrl ctrl = (Archer004_MonCtrl)m_Ctrl;
				ctrl.OnShootAttack(m_ShootBulletSkill);
			}
		}
		else if(m_CurSkillIdx == 1)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if(m_DropBulletSkill.m_HitEffId >= 0)		{FxManager.PlayEff(m_DropBulletSkill.m_HitEffId, gameObject.transform.position, 0f);}
			if(m_DropBulletSkill.m_HitSndId >= 0) 		{SndManager.PlaySnd(m_DropBulletSkill.m_HitSndId, gameObject);}
			
			if(m_Ctrl.IsAwake() == true)
			{
				Archer004_MonCtrl ctrl = (Archer004_MonCtrl)m_Ctrl;
				ctrl.OnDropBulletAttack(m_DropBulletSkill);
			}
		}
	}
	
	public void OnMsg_ShootAttack(BaseMsgData baseData)
	{
		ShootAttack_MsgData data = (ShootAttack_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		Turn(data.targetPos.Get(), 0.2f);
		
		m_AttackTargetPos = data.targetPos.Get();
		// Must be 0 for the shot to reach OnShootAttack at hit time.
		m_CurSkillIdx			= data.skillIdx;
		
		ChangeState((int)eState.ShootAttack, null);
	}
	
	public void OnMsg_DropBulletAttack(BaseMsgData baseData)
	{
		DropBulletAttack_MsgData data = (DropBulletAttack_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		Turn(data.targetPos.Get(), 0.2f);
		
		m_AttackTargetPos = data.targetPos.Get();
		// Must be 1 for OnSkillOn to call OnDropBulletAttack; the message type picks the state,
		// and this index picks the skill.
		m_CurSkillIdx			= data.skillIdx;
		
		ChangeState((int)eState.DropBulletAttack, null);
	}
	
	public void ShootAttack_Enter(StateParam param)
	{
		PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
	}
	
	public void ShootAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
	
	public void DropBulletAttack_Enter(StateParam param)
	{
		PlayAni(m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed);
	}
	
	/// <summary>
	/// Stops every clip on the model when the state is left, ending the drop clip even if it is cut
	/// short.
	/// </summary>
	public void DropBulletAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
}

/*
 * Drives a ranged monster that owns several bullet skills and plays one of them per attack. Init
 * builds m_Skills in the same order as m_SkillObjs and registers hit and end events for every
 * skill clip. A ShootAttack message places and turns the monster and stores the chosen skillIdx in
 * m_CurSkillIdx. The state's enter, OnSkillOn and, through it, the controller all read that index,
 * so they act on the same skill. Appearing and dying also shake the main camera.
 */
using UnityEngine;

public class Archer002_Monster : _BaseMonster
{
	public float m_AttackSight;
	public float m_ChaseSight;
	public GameObject[] m_SkillObjs;
	
	protected ShootBulletSkill[] m_Skills;
	protected Vector3 m_AttackTargetPos;
	/// <summary>
	/// Set by each ShootAttack message and reset to 0 on Enable; it must lie within m_Skills, since
	/// ShootAttack_Enter and OnSkillOn index the array with it directly.
	/// </summary>
	protected int m_CurSkillIdx;
	
	public enum eState : int
	{
		ShootAttack = 15, 
		Max,
	}
	
	public override void Init(int uid)
	{
		base.Init(uid);
		
		m_Skills = new ShootBulletSkill[m_SkillObjs.Length];
		for(int i=0; i < m_Skills.Length; ++i)
		{
			m_Skills[i] = m_SkillObjs[i].GetComponent<ShootBulletSkill>();m_Skills[i].Init();
		}
		
		RegistState((int)eState.ShootAttack, new StateFunc.EnterFunc(ShootAttack_Enter), null, new StateFunc.ExitFunc(ShootAttack_Exit));
		RegistMsgHandler(eCmd.ShootAttack, OnMsg_ShootAttack);
		
		// Each skill's clip gets its own events, so whichever clip ShootAttack_Enter plays fires
		// its matching hit and end callbacks.
		for(int i=0; i < m_Skills.Length; ++i)
		{
			MonsterSkill skill = m_Skills[i];
			RegistAniEvt(skill.m_SkillAniName , "OnSkillEnd", m_FBX.animation.GetClip(skill.m_SkillAniName).length);
			RegistAniEvt(skill.m_SkillAniName , "OnSkillOn" , skill.m_SkillHitTime);
		}
	}
	
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx			= 0;
	}
	
	/// <summary>
	/// STF, SLD and DWN hit effects become Min in every state; other types fall through to the base
	/// class.
	/// </summary>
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
	
	
	public MonsterSkill GetMonsterSkill(int idx)
	{
		// With three skills, an idx of 3 or -1 logs an error and yields null, so callers must
		// handle a null result.
		if(idx < 0 || idx >= m_Skills.Length)
		{
			Debug.LogError("Invalid MonsterSkill idx: "+idx);
			return null;
		}
		
		return m_Skills[idx];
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
		if(m_Skills[m_CurSkillIdx].m_HitEffId >= 0)		{FxManager.PlayEff(m_Skills[m_CurSkillIdx].m_HitEffId, gameObject.transform.position, 0f);}
		if(m_Skills[m_CurSkillIdx].m_HitSndId >= 0) 		{SndManager.PlaySnd(m_Skills[m_CurSkillIdx].m_HitSndId, gameObject);}
		
		if(m_Ctrl.IsAwake() == true)
		{
			Archer002_MonCtrl ctrl = (Archer002_MonCtrl)m_Ctrl;
			ctrl.OnShootAttack(m_Skills[m_CurSkillIdx]);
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
	
	public void ShootAttack_Enter(StateParam param)
	{
		PlayAni(m_Skills[m_CurSkillIdx].m_SkillAniName, 0.2f, false, m_Skills[m_CurSkillIdx].m_SkillAniSpeed);
	}
	
	public void ShootAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
}

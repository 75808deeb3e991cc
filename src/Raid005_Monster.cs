/*
 * Drives a raid boss as a state machine on top of _BaseMonster, with melee, bullet-drop, summon
 * and special attacks plus a jump-out, jump-in, groggy and wake cycle. Init caches the skill
 * components and registers each state's enter, update and exit handlers, the network message
 * handlers and the animation events. A message handler snaps position and facing, stores the
 * target and m_CurSkillIdx, then changes state, and the entered state plays the skill animation.
 * The OnSkillOn event reads m_CurSkillIdx to choose effects and hit logic and forwards results to
 * Raid005_MonCtrl, while OnSkillEnd returns the boss to Idle. The boss can only be hit while
 * Groggy, the one state that enables its capsule collider.
 */
using UnityEngine;

public class Raid005_Monster : _BaseMonster
{
	public enum eState
	{	
		/// <summary>
		/// Ids start at 15, so NearLeftAttack is 15, Groggy is 24 and Max is 26; the trailing
		/// numbers 0 to 5 are the m_CurSkillIdx values that OnSkillOn dispatches on, not these ids.
		/// </summary>
		NearLeftAttack	= 15,	//일반 공격 0
		NearRightAttack	,	//일반 공격 1
		NearTwinAttack	,	//일반 공격 2
		
		DropBulletAttack,	//스킬 공격 3
		MonSpawn,		//소환 4
		
		SpecialAttack,	//특수 공격 5
		
		JumpOut,		//점프 탈출 6
		OutIdle,		//빈공중에 매달려 있는 상태.. 6-1
		
		JumpIn,			//점프 인			7
		Groggy,			//기절 상태 7-1
		Wake,			//기상 상태 7-2
		

		Max,			//내용상의 맥스..
	}

	public float	m_AttackSight;

	public float	m_ChaseSight;

	public int		m_DragonHeartMonId = 93;

	public GameObject		m_RangeLeftAttackSkillObj;
	public GameObject		m_RangeRightAttackSkillObj;
	public GameObject		m_RangeTwinAttackSkillObj;
	public GameObject		m_DropBulletSkillObj;
	public GameObject		m_MonSpawnSkillObj;
	public GameObject		m_SpecialAttackSkillObj;
	
	/// <summary>
	/// Head dummy anchors the groggy effects; the left and right dummies are where the melee hit
	/// effects spawn.
	/// </summary>
	public GameObject 		m_HeadDummyObj;
	public GameObject 		m_LeftDummyObj;
	public GameObject 		m_RightDummyObj;

	public float			m_SpecialAttackDelayTime = 10.0f;
	
	public float				m_GroggyTime = 5.0f;

	public EnumDefine.MonGrade 		m_DragonHeartMonGrade;

	public EnumDefine.eMonSpecialAttackType	m_SpecialAttackType;

	public int[]		m_GenSkullCustomSpells;
	public int[]		m_DieSkullCustomSpells;

	protected 	RangeAttackSkill		m_RangeLeftAttackSkill;
	protected 	RangeAttackSkill		m_RangeRightAttackSkill;
	protected 	RangeAttackSkill		m_RangeTwinAttackSkill;
	protected 	DropBulletSkill			m_DropBulletSkill;
	protected 	MonSpawnSkill			m_MonSpawnSkill;
	protected 	RangeAttackSkill		m_SpecialAttackSkill;

	/// <summary>
	/// Stored by every message handler except OnMsg_MonSpawnStart and cleared to zero in Enable.
	/// </summary>
	protected	Vector3					m_AttackTargetPos;

	/// <summary>
	/// Set by the message handlers before the state change and read by OnSkillOn: 0 left, 1 right,
	/// 2 twin, 3 bullet drop, 4 summon, 5 special.
	/// </summary>
	protected int						m_CurSkillIdx;

	/// <summary>
	/// Captured from the spawn position in Enable and exposed only through GetBasePos.
	/// </summary>
	protected Vector3					m_BasePos;

	/// <summary>
	/// Both effects are created in Groggy_Enter and stopped in Groggy_Exit; Enable resets them to
	/// null for each spawn.
	/// </summary>
	protected 	GameObject			m_GroggyEff;
	protected 	GameObject			m_AttackGizmoEff;

	

	public override void	Init(int uid)
	{
		base.Init(uid);

		// Each skill object must carry the matching component, since the result is used without a
		// null check on the next line.
		m_RangeLeftAttackSkill = m_RangeLeftAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeLeftAttackSkill.Init();

		m_RangeRightAttackSkill = m_RangeRightAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeRightAttackSkill.Init();

		m_RangeTwinAttackSkill = m_RangeTwinAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeTwinAttackSkill.Init();

		m_DropBulletSkill = m_DropBulletSkillObj.GetComponent<DropBulletSkill>();
		m_DropBulletSkill.Init();

		m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
		m_MonSpawnSkill.Init();
		
		m_SpecialAttackSkill = m_SpecialAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_SpecialAttackSkill.Init();

		// The special and summon skills start with their sphere colliders off; the three melee
		// colliders are turned off in Advent_Enter and Idle_Enter instead.
		m_SpecialAttackSkill.m_SphereCol.enabled = false;

		m_MonSpawnSkill.m_SphereCol.enabled = false;

		// Arguments are enter, update and exit handlers; null means the state does nothing on that
		// step.
		RegistState( (int)eState.NearLeftAttack, 	new StateFunc.EnterFunc(NearLeftAttack_Enter), 	 null,	new StateFunc.ExitFunc(NearLeftAttack_Exit));
		RegistState( (int)eState.NearRightAttack, 	new StateFunc.EnterFunc(NearRightAttack_Enter), 	 null,	new StateFunc.ExitFunc(NearRightAttack_Exit));
		RegistState( (int)eState.NearTwinAttack, 	new StateFunc.EnterFunc(NearTwinAttack_Enter), 	 null,	new StateFunc.ExitFunc(NearTwinAttack_Exit));

		RegistState( (int)eState.DropBulletAttack, 	new StateFunc.EnterFunc(DropBulletAttack_Enter), 	 null,	new StateFunc.ExitFunc(DropBulletAttack_Exit));
		RegistState( (int)eState.MonSpawn, 			new StateFunc.EnterFunc(MonSpawn_Enter), 			 null, null);

		RegistState( (int)eState.SpecialAttack, 	new StateFunc.EnterFunc(SpecialAttack_Enter), 	 null,	new StateFunc.ExitFunc(SpecialAttack_Exit));

		RegistState( (int)eState.JumpOut, 	new StateFunc.EnterFunc(JumpOut_Enter), new StateFunc.UpdateFunc(JumpOut_Update), null);
		RegistState( (int)eState.OutIdle, 	new StateFunc.EnterFunc(OutIdle_Enter),	null, null);

		RegistState( (int)eState.JumpIn, 	new StateFunc.EnterFunc(JumpIn_Enter), new StateFunc.UpdateFunc(JumpIn_Update), null);
		RegistState( (int)eState.Groggy, 	new StateFunc.EnterFunc(Groggy_Enter), null, new StateFunc.ExitFunc(Groggy_Exit));
		RegistState( (int)eState.Wake, 		new StateFunc.EnterFunc(Wake_Enter), new StateFunc.UpdateFunc(Wake_Update), null);
		



		RegistMsgHandler( eCmd.NearAttack, new OnMsgFunc(OnMsg_NearAttack));
		RegistMsgHandler( eCmd.DropBulletAttack, new OnMsgFunc(OnMsg_DropBulletAttack));
		RegistMsgHandler( eCmd.MonSpawnStart, new OnMsgFunc(OnMsg_MonSpawnStart));

		RegistMsgHandler( eCmd.JumpOut, new OnMsgFunc(OnMsg_JumpOut));
		RegistMsgHandler( eCmd.JumpIn, new OnMsgFunc(OnMsg_JumpIn));

		// Each skill gets two animation events: OnSkillEnd at the clip's full length, so the state
		// returns to Idle when the animation finishes, and OnSkillOn at the skill's hit time,
		// which applies the hit.
		RegistAniEvt(  m_RangeLeftAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeLeftAttackSkill.m_SkillAniName).length);
		RegistAniEvt(  m_RangeLeftAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeLeftAttackSkill.m_SkillHitTime);
		RegistAniEvt(  m_RangeRightAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeRightAttackSkill.m_SkillAniName).length);
		RegistAniEvt(  m_RangeRightAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeRightAttackSkill.m_SkillHitTime);
		RegistAniEvt(  m_RangeTwinAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeTwinAttackSkill.m_SkillAniName).length);
		RegistAniEvt(  m_RangeTwinAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeTwinAttackSkill.m_SkillHitTime);

		RegistAniEvt(  m_DropBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_DropBulletSkill.m_SkillAniName).length);
		RegistAniEvt(  m_DropBulletSkill.m_SkillAniName, "OnSkillOn", m_DropBulletSkill.m_SkillHitTime);
		RegistAniEvt(  m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
		RegistAniEvt(  m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);
		RegistAniEvt(  m_SpecialAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_SpecialAttackSkill.m_SkillAniName).length);
		RegistAniEvt(  m_SpecialAttackSkill.m_SkillAniName, "OnSkillOn", m_SpecialAttackSkill.m_SkillHitTime);

		// Skill7_1 is the JumpIn animation; 1.6 seconds into it OnCinemaEff_1 shakes the camera
		// and plays the summon sound.
		RegistAniEvt(  "Skill7_1", "OnCinemaEff_1", 1.6f);
	}


	public override void	Enable(Vector3 pos)
	{
		// Resets per-spawn state after the base enable, so a reused monster does not carry a
		// target, skill index or groggy effects from a previous life.
		base.Enable(pos);

		m_AttackTargetPos = Vector3.zero;

		m_CurSkillIdx = 0;

		m_BasePos = pos;

		m_GroggyEff = null;
		m_AttackGizmoEff = null;

		// The capsule collider stays off outside Groggy, which is the only state that turns it on.
		m_CapsuleCol.enabled = false;

		SetCollisionMove(false);
	}

	public Vector3	GetBasePos()
	{
		return m_BasePos;
	}

	/// <summary>
	/// Returns false for Idle and for every state in this class except Groggy, so only Groggy
	/// reaches the base check and can take damage.
	/// </summary>
	public override bool	IsPossibleAttacked()
	{
		if( m_CurState == (int)_BaseMonster.eState.Idle)
			return false;

		if( m_CurState == (int)eState.NearLeftAttack)
			return false;

		if( m_CurState == (int)eState.NearRightAttack)
			return false;

		if( m_CurState == (int)eState.NearTwinAttack)
			return false;

		if( m_CurState == (int)eState.DropBulletAttack)
			return false;

		if( m_CurState == (int)eState.MonSpawn)
			return false;

		if( m_CurState == (int)eState.SpecialAttack)
			return false;

		if( m_CurState == (int)eState.JumpOut)
			return false;

		if( m_CurState == (int)eState.OutIdle)
			return false;

		if( m_CurState == (int)eState.JumpIn)
			return false;

		if( m_CurState == (int)eState.Wake)
			return false;

		return base.IsPossibleAttacked();
	}

	/// <summary>
	/// Maps the STF, SLD, DWN and STN reaction types to Min and lets the base class handle any
	/// other type.
	/// </summary>
	public override EnumDefine.AttackedEffT		ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		if( srcType == EnumDefine.AttackedEffT.STF)
			return EnumDefine.AttackedEffT.Min;

		if( srcType == EnumDefine.AttackedEffT.SLD)
			return EnumDefine.AttackedEffT.Min;

		if( srcType == EnumDefine.AttackedEffT.DWN)
			return EnumDefine.AttackedEffT.Min;

		if( srcType == EnumDefine.AttackedEffT.STN)
			return EnumDefine.AttackedEffT.Min;

		return base.ResearchAttEffType(srcType);
	}

	
	public RangeAttackSkill	GetRangeLeftAttackSkill()
	{
		return m_RangeLeftAttackSkill;
	}

	public RangeAttackSkill	GetRangeRightAttackSkill()
	{
		return m_RangeRightAttackSkill;
	}

	public RangeAttackSkill	GetRangeTwinAttackSkill()
	{
		return m_RangeTwinAttackSkill;
	}

	public DropBulletSkill	GetDropBulletSkill()
	{
		return m_DropBulletSkill;
	}

	public MonSpawnSkill	GetMonSpawnSkill()
	{
		return m_MonSpawnSkill;
	}

	public RangeAttackSkill	GetSpecialAttackSkill()
	{
		return m_SpecialAttackSkill;
	}

	/// <summary>
	/// Called by the animation event registered on Skill7_1 at 1.6 seconds.
	/// </summary>
	public void 	OnCinemaEff_1()
	{
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

		SndManager.PlaySnd( (int)EnumDefine.Snd.Mon_Sum, gameObject);
	}
	

    public override void OnAdventEvt()
    {
        base.OnAdventEvt();

        if (ObjectManager.m_MainCamObj != null)
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");			
        }
    }

	public override void OnDieEvt()
	{
		base.OnDieEvt();

		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");			
	}

	/// <summary>
	/// Fired at the end of each skill clip; switching to Idle runs the current state's exit
	/// handler, which for the melee and special states stops the animation.
	/// </summary>
	public void OnSkillEnd()
	{
		ChangeState((int)_BaseMonster.eState.Idle, null);
	}

	/// <summary>
	/// Dispatches on m_CurSkillIdx, which the message handler set before entering the skill state;
	/// any index outside 0 to 5 does nothing.
	/// </summary>
	public void OnSkillOn()
	{

		// Left swing: the hit effect spawns at the left dummy, scaled by 2 and turned to face the
		// boss's direction.
		if( m_CurSkillIdx == 0)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

			if( m_RangeLeftAttackSkill.m_HitEffId >= 0)
			{
				GameObject hitEff = FxManager.PlayEff(m_RangeLeftAttackSkill.m_HitEffId, m_LeftDummyObj.transform.position, 0);
				hitEff.SendMessage("Look", GetDirection());
				hitEff.SendMessage("SetEffScale", 2.0f);
			}
			
			if( m_RangeLeftAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeLeftAttackSkill.m_HitSndId, gameObject);

			// Fills m_HitEnemys from this skill's range; each hit enemy is then reported to the
			// controller once.
			ResearchRangeSkillHit(m_RangeLeftAttackSkill);

			// The controller is notified only while it is awake, but the hit list is still cleared
			// afterwards, so the next swing always starts from an empty list.
			if( m_Ctrl.IsAwake() &&  m_HitEnemys.Count > 0)
			{
				Raid005_MonCtrl monCtrl = (Raid005_MonCtrl)m_Ctrl;

				for(int i=0; i<m_HitEnemys.Count; i++)
				{
					monCtrl.OnNearLeftAttackHit(m_HitEnemys[i], m_RangeLeftAttackSkill);
				}
			
			}

			m_HitEnemys.Clear();

		}
		else if(m_CurSkillIdx == 1)
		{

			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

			if( m_RangeRightAttackSkill.m_HitEffId >= 0)
			{
				GameObject hitEff = FxManager.PlayEff(m_RangeRightAttackSkill.m_HitEffId, m_RightDummyObj.transform.position, 0);
				hitEff.SendMessage("Look", GetDirection());
				hitEff.SendMessage("SetEffScale", 2.0f);
			}
	
			if( m_RangeRightAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeRightAttackSkill.m_HitSndId, gameObject);

			ResearchRangeSkillHit(m_RangeRightAttackSkill);

			if( m_Ctrl.IsAwake() &&  m_HitEnemys.Count > 0)
			{
				Raid005_MonCtrl monCtrl = (Raid005_MonCtrl)m_Ctrl;

				for(int i=0; i<m_HitEnemys.Count; i++)
				{
					monCtrl.OnNearRightAttackHit(m_HitEnemys[i], m_RangeRightAttackSkill);
				}
			
			}

			m_HitEnemys.Clear();
		}
		else if(m_CurSkillIdx == 2)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

			if( m_RangeTwinAttackSkill.m_HitEffId >= 0)
			{
				GameObject hitEff = FxManager.PlayEff(m_RangeTwinAttackSkill.m_HitEffId, m_LeftDummyObj.transform.position, 0);
				hitEff.SendMessage("Look", GetDirection());
				hitEff.SendMessage("SetEffScale", 2.0f);

				hitEff = FxManager.PlayEff(m_RangeTwinAttackSkill.m_HitEffId, m_RightDummyObj.transform.position, 0);
				hitEff.SendMessage("Look", GetDirection());
				hitEff.SendMessage("SetEffScale", 2.0f);
			}
	
			if( m_RangeTwinAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_RangeTwinAttackSkill.m_HitSndId, gameObject);

			ResearchRangeSkillHit(m_RangeTwinAttackSkill);

			if( m_Ctrl.IsAwake() &&  m_HitEnemys.Count > 0)
			{
				Raid005_MonCtrl monCtrl = (Raid005_MonCtrl)m_Ctrl;

				for(int i=0; i<m_HitEnemys.Count; i++)
				{
					monCtrl.OnNearTwinAttackHit(m_HitEnemys[i], m_RangeTwinAttackSkill);		
				}
			
			}

			m_HitEnemys.Clear();
		}
		else if(m_CurSkillIdx == 3)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			if( m_DropBulletSkill.m_HitEffId >= 0)
				FxManager.PlayEff(m_DropBulletSkill.m_HitEffId, gameObject.transform.position, 0);
	
			if( m_DropBulletSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_DropBulletSkill.m_HitSndId, gameObject);

			if( m_Ctrl.IsAwake() )
			{
				Raid005_MonCtrl monCtrl = (Raid005_MonCtrl)m_Ctrl;

				monCtrl.OnDropBulletAttack(m_DropBulletSkill);
			
			}
		}
		else if(m_CurSkillIdx == 4)
		{
			
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

			if( m_MonSpawnSkill.m_HitEffId >= 0)
				FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position, 0);
	
			if( m_MonSpawnSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);

			if( m_Ctrl.IsAwake() )
			{
				Raid005_MonCtrl monCtrl = (Raid005_MonCtrl)m_Ctrl;

				monCtrl.OnMonSpawn();
			
			}
		}
		else if(m_CurSkillIdx == 5)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

			if( m_SpecialAttackSkill.m_HitEffId >= 0)
			{
				Vector3	hitPos = gameObject.transform.position + GetDirection()*6.0f;
				GameObject hitEff = FxManager.PlayEff(m_SpecialAttackSkill.m_HitEffId, hitPos, 0);

				hitEff.SendMessage("SetEffScale", 5.0f);
			}
			
			if( m_SpecialAttackSkill.m_HitSndId >= 0)
				SndManager.PlaySnd(m_SpecialAttackSkill.m_HitSndId, gameObject);

			// Plays a second, fixed sound on top of the skill's own hit sound.
			SndManager.PlaySnd((int)EnumDefine.Snd.Mon_Lashuel, gameObject);

			if( m_Ctrl.IsAwake() )
			{
				Raid005_MonCtrl monCtrl = (Raid005_MonCtrl)m_Ctrl;

				monCtrl.OnSpecialAttack();
			}
		}

		
	}

	/// <summary>
	/// Handles the melee swings and the special attack; position and facing are snapped to the
	/// message values first, so the attack starts from the sender's pose.
	/// </summary>
	public void	OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData msgData = (NearAttack_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();

		Turn(msgData.targetPos.Get(), 0.2f);

		m_AttackTargetPos = msgData.targetPos.Get();

		// The index is stored even when it is 3 or 4, in which case no state change follows.
		m_CurSkillIdx = msgData.skillIdx;

		if(m_CurSkillIdx == 0)
			ChangeState( (int)eState.NearLeftAttack, null);
		else if(m_CurSkillIdx == 1)
			ChangeState( (int)eState.NearRightAttack, null);
		else if(m_CurSkillIdx == 2)
			ChangeState( (int)eState.NearTwinAttack, null);
		else if(m_CurSkillIdx == 5)
			ChangeState( (int)eState.SpecialAttack, null);
	}

	/// <summary>
	/// The skill index comes from the message rather than being fixed at 3, so OnSkillOn follows
	/// whatever index the sender put in.
	/// </summary>
	public void	OnMsg_DropBulletAttack(BaseMsgData baseData)
	{
		DropBulletAttack_MsgData msgData = (DropBulletAttack_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();

		Turn(msgData.targetPos.Get(), 0.2f);

		m_AttackTargetPos = msgData.targetPos.Get();

		m_CurSkillIdx = msgData.skillIdx;

		ChangeState( (int)eState.DropBulletAttack, null);
	}

	/// <summary>
	/// Uses Look with a direction instead of Turn toward a target, and forces index 4 so OnSkillOn
	/// takes the summon branch.
	/// </summary>
	public void	OnMsg_MonSpawnStart(BaseMsgData baseData)
	{
		MonSpawnStart_MsgData msgData = (MonSpawnStart_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();

		Look(msgData.dir.Get());

		m_CurSkillIdx = 4;

		ChangeState( (int)eState.MonSpawn, null);
	}

	/// <summary>
	/// The same message ends the groggy phase: while Groggy it goes to Wake, otherwise it starts a
	/// jump-out.
	/// </summary>
	public void	OnMsg_JumpOut(BaseMsgData baseData)
	{
		JumpOut_MsgData msgData = (JumpOut_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();

		Turn(msgData.targetPos.Get(), 0.2f);

		m_AttackTargetPos = msgData.targetPos.Get();

		if( m_CurState == (int)eState.Groggy)
		{
			ChangeState( (int)eState.Wake, null);
		}
		else
		{
			ChangeState( (int)eState.JumpOut, null);
		}
	}

	public void	OnMsg_JumpIn(BaseMsgData baseData)
	{
		JumpIn_MsgData msgData = (JumpIn_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();

		Turn(msgData.targetPos.Get(), 0.2f);

		m_AttackTargetPos = msgData.targetPos.Get();

		ChangeState( (int)eState.JumpIn, null);
	}

	/// <summary>
	/// Turns off the three melee hit colliders so none stays active when the boss appears.
	/// </summary>
	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);

		m_RangeLeftAttackSkill.m_SphereCol.enabled = false;

		m_RangeRightAttackSkill.m_SphereCol.enabled = false;

		m_RangeTwinAttackSkill.m_SphereCol.enabled = false;
		
	}

	/// <summary>
	/// Entering Idle after a swing leaves the melee hit colliders off until the next attack needs
	/// them.
	/// </summary>
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);

		m_RangeLeftAttackSkill.m_SphereCol.enabled = false;

		m_RangeRightAttackSkill.m_SphereCol.enabled = false;

		m_RangeTwinAttackSkill.m_SphereCol.enabled = false;
	}
	
	/// <summary>
	/// The left, right and twin enter handlers share one pattern: hero skill effect, one skill
	/// animation, then an optional range indicator at the skill object when m_ShowRangeEff is set.
	/// </summary>
	public void NearLeftAttack_Enter(StateParam param)
	{
		FxManager.PlayHeroSkillEff();

		PlayAni(m_RangeLeftAttackSkill.m_SkillAniName, 0.2f, false, m_RangeLeftAttackSkill.m_SkillAniSpeed);

		if( m_RangeLeftAttackSkill != null && m_RangeLeftAttackSkill.m_ShowRangeEff)
			PlayAttackRangeEff(m_RangeLeftAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}

	/// <summary>
	/// Stops the skill animation and turns off this skill's hit collider whenever the state is
	/// left, whether by OnSkillEnd or by another message.
	/// </summary>
	public void NearLeftAttack_Exit()
	{
		m_FBX.animation.Stop();

		m_RangeLeftAttackSkill.m_SphereCol.enabled = false;
	}
	
	
	public void NearRightAttack_Enter(StateParam param)
	{
		FxManager.PlayHeroSkillEff();

		PlayAni(m_RangeRightAttackSkill.m_SkillAniName, 0.2f, false, m_RangeRightAttackSkill.m_SkillAniSpeed);


		if( m_RangeRightAttackSkill != null && m_RangeRightAttackSkill.m_ShowRangeEff)
			PlayAttackRangeEff(m_RangeRightAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}

	public void NearRightAttack_Exit()
	{
		m_FBX.animation.Stop();

		m_RangeRightAttackSkill.m_SphereCol.enabled = false;
	}

	
	public void NearTwinAttack_Enter(StateParam param)
	{
		FxManager.PlayHeroSkillEff();

		PlayAni(m_RangeTwinAttackSkill.m_SkillAniName, 0.2f, false, m_RangeTwinAttackSkill.m_SkillAniSpeed);

		if( m_RangeTwinAttackSkill != null && m_RangeTwinAttackSkill.m_ShowRangeEff)
			PlayAttackRangeEff(m_RangeTwinAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
	}

	public void NearTwinAttack_Exit()
	{
		m_FBX.animation.Stop();

		m_RangeTwinAttackSkill.m_SphereCol.enabled = false;
	}
	
	/// <summary>
	/// Switches the camera to its custom mode for the whole bullet drop; the exit handler restores
	/// AUTO_3D.
	/// </summary>
	public void DropBulletAttack_Enter(StateParam param)
	{
		StageManager.ChangeCamMod((int)EnumDefine.CamMod.CUST,  0.3f);
		SndManager.PlaySnd((int)EnumDefine.Snd.Mon_Sum_B, gameObject);

		PlayAni(m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed);
	}

	public void DropBulletAttack_Exit()
	{
		StageManager.ChangeCamMod((int)EnumDefine.CamMod.AUTO_3D,  0.3f);

		m_FBX.animation.Stop();
	}

	
	/// <summary>
	/// Always plays at speed 1.0 instead of the skill's own speed; no exit handler is registered,
	/// so leaving this state does not stop the animation here.
	/// </summary>
	public void MonSpawn_Enter(StateParam param)
	{
		PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1.0f);
	}
	
	public void SpecialAttack_Enter(StateParam param)
	{
		PlayAni(m_SpecialAttackSkill.m_SkillAniName, 0.2f, false, m_SpecialAttackSkill.m_SkillAniSpeed);
	}
	
	public void SpecialAttack_Exit()
	{
		m_FBX.animation.Stop();
	}
	
	
	/// <summary>
	/// First step of the jump cycle; the update handler moves on to OutIdle after 1 second.
	/// </summary>
	public void JumpOut_Enter(StateParam param)
	{
		SndManager.PlaySnd((int)EnumDefine.Snd.Mon_Lashuel, gameObject);
		PlayAni("Skill6_1", 0.2f, false, 1.0f);
	}
	
	public void JumpOut_Update(float delta)
	{
		// The state timer adds up frame deltas, so the switch comes on the first frame at or after
		// 1.0 seconds.
		m_StateTimer += delta;

		if(m_StateTimer >= 1.0f)
		{
			ChangeState( (int)eState.OutIdle , null);
			return;
		}
	}
	
	/// <summary>
	/// Tells the controller the jump-out has finished, then plays the hanging animation; the boss
	/// stays here until a JumpIn message.
	/// </summary>
	public void OutIdle_Enter(StateParam param)
	{
		if( m_Ctrl.IsAwake() )
		{
			Raid005_MonCtrl st = (Raid005_MonCtrl)m_Ctrl;

			st.OnJumpOutEnd();
		
		}
		
		PlayAni("Skill6_2", 0.2f, false, 1.0f);
	}
	
	public void JumpIn_Enter(StateParam param)
	{
		PlayAni("Skill7_1", 0.2f, false, 1.0f);
	}
	
	/// <summary>
	/// After 2 seconds of the landing animation the boss falls into Groggy.
	/// </summary>
	public void JumpIn_Update(float delta)
	{
		m_StateTimer += delta;

		if(m_StateTimer >= 2.0f)
		{
			ChangeState( (int)eState.Groggy, null);
			return;
		}
	}

	/// <summary>
	/// The only state in this class where the boss can be hit: it turns on the capsule collider and
	/// IsPossibleAttacked does not reject it.
	/// </summary>
	public void Groggy_Enter(StateParam param)
	{
		SndManager.PlaySnd((int)EnumDefine.Snd.Mon_Lashuel, gameObject);

		if(m_HeadDummyObj != null)
		{
			// Effects are created only when a head dummy is assigned; the second one spawns 1 unit
			// below the head.
			m_GroggyEff = FxManager.PlayEff(93, m_HeadDummyObj.transform.position, 0);

			Vector3 attPos = m_HeadDummyObj.transform.position;
			attPos.y -= 1.0f;

			m_AttackGizmoEff = FxManager.PlayEff(143, attPos, 0);

		}

		m_CapsuleCol.enabled = true;

		PlayAni("Skill7_2", 0.2f, false, 1.0f);
	}

	/// <summary>
	/// Stops both groggy effects and turns off the capsule collider again, so the boss cannot be
	/// hit once it leaves Groggy.
	/// </summary>
	public void Groggy_Exit()
	{
		FxManager.StopEff(m_AttackGizmoEff);
		FxManager.StopEff(m_GroggyEff);


		m_CapsuleCol.enabled = false;
	}
	
	
	/// <summary>
	/// Entered from Groggy through a JumpOut message; the update handler returns to Idle after 1
	/// second.
	/// </summary>
	public void Wake_Enter(StateParam param)
	{
		SndManager.PlaySnd((int)EnumDefine.Snd.Mon_Lashuel, gameObject);

		PlayAni("Skill7_3", 0.2f, false, 1.0f);
	}
	
	public void Wake_Update(float delta)
	{
		m_StateTimer += delta;

		if(m_StateTimer >= 1.0f)
		{
			ChangeState( (int)_BaseMonster.eState.Idle , null);
			return;
		}
	}

}

/*
 * Runs a monster with three separately configured skills: a melee range attack, a bullet shot and
 * a rush. Each message handler places the monster, sets its facing and m_CurSkillIdx, then changes
 * state. Melee and shot states play an animation whose timed events call OnSkillOn for hits and
 * OnSkillEnd to return to Idle. The rush first enters RushAttackReady, which either plays an
 * optional ready clip whose end event moves on to RushAttack, or jumps there at once. RushAttack
 * then pushes the rigidbody forward each update until the state timer reaches the duration from
 * the message.
 */
using UnityEngine;

public class Warrior016_Monster : _BaseMonster 
{
	public enum eState
	{
		/// <summary>
		/// State ids run from 15 to 18, and Max is 19.
		/// </summary>
		NearAttack = 15,
		ShootAttack,
		RushAttackReady,
		RushAttack,
		
		Max,
	};
	
	// Skill index (m_CurSkillIdx): 0 melee, 1 bullets, 2 the rush (its ready animation first).
	public enum eSkill
	{
		NearAttack = 0,
		ShootAttack,
		/// <summary>
		/// OnSkillEnd reads index 2 to tell that the ending clip was the rush's ready animation.
		/// </summary>
		RngHome,
	};
	
	public float		m_AttackSight = 0f;
	public float		m_ChaseSight = 0f;
		
	public GameObject	m_RangeAttackSkillObj;
	public GameObject	m_ShootBulletSkillObj;
	public GameObject	m_RushAttackSkillObj;
	
	protected RangeAttackSkill	m_RangeAttackSkill;
	protected ShootBulletSkill	m_ShootBulletSkill;
	protected RushAttackSkill	m_RushAttackSkill;
	
	protected Vector3	m_AttackTargetPos;
	protected int		m_CurSkillIdx = 0;
	/// <summary>
	/// This is the rush duration from the message, compared against m_StateTimer in
	/// RushAttack_Update.
	/// </summary>
	protected float		m_RushTimeMax = 0f;
	
	/// <summary>
	/// The rush effect is kept here so RushAttack_Exit can stop it.
	/// </summary>
	protected GameObject	m_RushAttEff;
	
	// Hit시 사용
	protected int		m_CurAttackIdx = 0;
	
	public override void Init(int uid)
    {
		base.Init(uid);
		
		// RangeAttack Init
		m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RangeAttackSkill.Init();
		
		// ShootBullet Init
		m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
		m_ShootBulletSkill.Init();
		
		// RushAttack Init
		m_RushAttackSkill = m_RushAttackSkillObj.GetComponent<RushAttackSkill>();
		m_RushAttackSkill.Init();
		
		// State
		RegistState((int)(eState.NearAttack), NearAttack_Enter, null, NearAttack_Exit);
		RegistState((int)(eState.ShootAttack), ShootAttack_Enter, null, ShootAttack_Exit);
		RegistState((int)(eState.RushAttackReady), RushAttackReady_Enter, null, null);
		RegistState((int)(eState.RushAttack), RushAttack_Enter, RushAttack_Update, RushAttack_Exit);
		
		RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
		RegistMsgHandler(eCmd.ShootAttack, OnMsg_ShootAttack);
		RegistMsgHandler(eCmd.RushAttack, OnMsg_RushAttack);		
		
		// AniEvent
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
		RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);
		
		for(int i = 0; i < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; ++i)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);	
		}
		
		for(int i = 0; i < m_RangeAttackSkill.m_SkillMoveStartTimes.Length; ++i)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveStart", m_RangeAttackSkill.m_SkillMoveStartTimes[i]);	
		}
		
		for(int i = 0; i < m_RangeAttackSkill.m_SkillMoveEndTimes.Length; ++i)
		{
			RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillMoveEnd", m_RangeAttackSkill.m_SkillMoveEndTimes[i]);
		}
		
		// The shot gets only an end event and a single hit event.
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime);
		
		// The ready clip is optional, and an empty name registers nothing. The rush clip itself
		// never gets an end event, so a rush ends only through its timer.
		if(m_RushAttackSkill.m_ReadyAniName.Length > 0)
		{
			RegistAniEvt(m_RushAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RushAttackSkill.m_ReadyAniName).length);
		}
    }
	
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		// Per-spawn fields are reset so a new Enable starts without old rush timing or a stale
		// effect.
		m_RushTimeMax = 0f;
		m_RushAttEff = null;
		
		m_CurAttackIdx = 0;
	}
	
	// 몬스터한테는 Min/Max가 의미없기 떄문에, 임의의 변경
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
		if(srcType == EnumDefine.AttackedEffT.STF)
		{
			return EnumDefine.AttackedEffT.Min;
		}
		else if(srcType == EnumDefine.AttackedEffT.SLD)
		{
			return EnumDefine.AttackedEffT.Min;
		}
		else if(srcType == EnumDefine.AttackedEffT.DWN)
		{
			return EnumDefine.AttackedEffT.Min;
		}
		return base.ResearchAttEffType(srcType);
	}
	
	public RangeAttackSkill GetRangeAttackSkill()
	{
		return m_RangeAttackSkill;
	}
	
	public ShootBulletSkill GetShootBulletSkill()
	{
		return m_ShootBulletSkill;
	}
	
	public RushAttackSkill GetRushAttackSkill()
	{
		return m_RushAttackSkill;
	}
	
	public void OnRushAttackHit(_BaseCharacter enemy)
	{
		// A negative id means the attacked sound is skipped.
		if(m_RushAttackSkill.m_AttackedSndId >= 0)
		{
			SndManager.PlaySnd(m_RushAttackSkill.m_AttackedSndId, gameObject);	
		}
	}
	
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		
		// 메인카메라에 쉐이크 삽입
		if(ObjectManager.m_MainCamObj != null)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
		}
				
		// The effect plays in every scene except the one named here.
		if(Application.loadedLevelName != "03_LobbyScene")
		{					
			FxManager.PlayEff(7, this.gameObject.transform.position,0f);	
		}
	}
	
	public override void OnDieEvt()
	{
		base.OnDieEvt();

		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}
	
	// Anim Event
	public void OnSkillEnd()
	{
		// At index RngHome the clip that just ended is the ready animation, so the rush begins;
		// every other skill returns to Idle.
		if(m_CurSkillIdx == (int)(Warrior016_Monster.eSkill.RngHome))
		{
			ChangeState((int)eState.RushAttack, null);
		}
		else
		{
			ChangeState((int)_BaseCharacter.eState.Idle, null);
		}
	}
	
	public void OnSkillOn()
	{		
		// Near Skill
		if(m_CurSkillIdx == (int)(Warrior016_Monster.eSkill.NearAttack))
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if(m_RangeAttackSkill.m_HitSndId >= 0)
			{
				SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);	
			}
			
			int hitEffId = -1;
			
			// A non-empty custom list replaces m_HitEffId entirely. Once the list runs out,
			// hitEffId stays -1 and no effect plays: two ids over three hits give ids[0], ids[1],
			// then nothing.
			if(m_RangeAttackSkill.m_CustomHitEffIds.Length > 0)
			{				
				if(m_CurAttackIdx < m_RangeAttackSkill.m_CustomHitEffIds.Length)
				{
					hitEffId = m_RangeAttackSkill.m_CustomHitEffIds[m_CurAttackIdx];
					m_CurAttackIdx += 1;
				}
			}
			else
			{
				hitEffId = m_RangeAttackSkill.m_HitEffId;
			}
			
			if(hitEffId >= 0)
			{
				GameObject eff = FxManager.PlayEff(hitEffId, gameObject.transform.position, 0f);
				// The effect is turned to match the monster's current direction.
				eff.SendMessage("Look",GetDirection ());
			}
			
			// Temp Target
			ResearchRangeSkillHit(m_RangeAttackSkill);
			
			// UpperState Listener
			if(m_Ctrl.IsAwake() == true && m_HitEnemys.Count > 0)
			{
				Warrior016_MonCtrl ctrl = (Warrior016_MonCtrl)m_Ctrl;
					
				for(int i = 0; i < m_HitEnemys.Count; ++i)
				{
					ctrl.OnNearAttackHit(m_HitEnemys[i], m_RangeAttackSkill);
				}
			}
			// Clearing the list keeps old targets from being reported on the next hit.
			m_HitEnemys.Clear();
		}
		// Shoot Skill
		else if(m_CurSkillIdx == (int)(Warrior016_Monster.eSkill.ShootAttack))
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if(m_ShootBulletSkill.m_HitEffId >= 0)
			{				
				FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position, 0f);
			}
			
			if(m_ShootBulletSkill.m_HitSndId >= 0)
			{
				SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, gameObject);	
			}
			
			if(m_Ctrl.IsAwake() == true)
			{
				Warrior016_MonCtrl ctrl = (Warrior016_MonCtrl)m_Ctrl;	
				// The controller receives the skill and handles the shot from there.
				ctrl.OnShootAttack(m_ShootBulletSkill);
			}
		}
	}
	
	/////////////////////////////////////////////////
	// MsgHandler
	/////////////////////////////////////////////////
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData data = (NearAttack_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		
		Turn(data.targetPos.Get(), 0.2f);
		m_AttackTargetPos = data.targetPos.Get();
		m_CurSkillIdx = data.skillIdx;
		
		ChangeState((int)(eState.NearAttack), null);
	}
	
	public void OnMsg_ShootAttack(BaseMsgData baseData)
	{
		ShootAttack_MsgData data = (ShootAttack_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		
		Turn(data.targetPos.Get(), 0.2f);
		m_AttackTargetPos = data.targetPos.Get();
		// The shot branch in OnSkillOn runs only if this index equals 1.
		m_CurSkillIdx = data.skillIdx;
		
		ChangeState((int)(eState.ShootAttack), null);
	}
	
	public void OnMsg_RushAttack(BaseMsgData baseData)
	{
		RushAttack_MsgData data = (RushAttack_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		
		// With a ready clip the monster turns toward the target over 0.2, otherwise it snaps
		// straight to the sent direction.
		if(m_RushAttackSkill.m_ReadyAniName.Length > 0)
		{
			Turn(data.targetPos.Get(), 0.2f);	
		}
		else
		{
			Look(data.dir.Get());		
		}
		
		m_CurSkillIdx = (int)(Warrior016_Monster.eSkill.RngHome);
		m_RushTimeMax = data.timeMax;
		
		// The rush always passes through the ready state, even when there is no ready clip.
		ChangeState((int)(eState.RushAttackReady), null);
	}
	
	/////////////////////////////////////////////////
	// State
	/////////////////////////////////////////////////
	public override void Advent_Enter(StateParam param)
   	{
		base.Advent_Enter(param);
		
		// Only the melee collider is switched off here, because the other skills are not handled
		// through a sphere collider in this class.
		m_RangeAttackSkill.m_SphereCol.enabled = false;		
    }
	
	public override void Die_Enter(StateParam param)
	{
		base.Die_Enter(param);
	}
	
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);
		m_RangeAttackSkill.m_SphereCol.enabled = false;		
		
	}
	
	
   	public void NearAttack_Enter(StateParam param)
   	{
		m_CurAttackIdx = 0;
		
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);
		
		PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);
		
		if(m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff == true)
		{
			PlayAttackRangeEff(m_RangeAttackSkillObj,EnumDefine.SkillRangeT.CIRCLE);
		}
   	}
	
	public void NearAttack_Exit()
   	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);
		
		m_FBX.animation.Stop();
		m_RangeAttackSkill.m_SphereCol.enabled = false;
    }
	
	public void ShootAttack_Enter(StateParam param)
   	{
		PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);		
   	}
	
	public void ShootAttack_Exit()
   	{
		m_FBX.animation.Stop();
    }
	
	public void RushAttackReady_Enter(StateParam param)
   	{
		// With a ready clip the state plays it, its sound and a range effect centred on the
		// monster, and waits for OnSkillEnd. Without one it moves straight on to RushAttack.
		if(m_RushAttackSkill.m_ReadyAniName.Length > 0)
		{
			PlayAni(m_RushAttackSkill.m_ReadyAniName, 0.2f, false, 1f);
			
			if(m_RushAttackSkill.m_ReadySndId >= 0)
			{
				SndManager.PlaySnd(m_RushAttackSkill.m_ReadySndId, gameObject);	
			}
			
			if(m_RushAttackSkill != null && m_RushAttackSkill.m_ShowRangeEff == true)
			{
				PlayAttackRangeEff(gameObject,EnumDefine.SkillRangeT.Min);
			}
		}
		else
		{
			ChangeState((int)eState.RushAttack, null);
		}		
   	}
	
	public void RushAttack_Enter(StateParam param)
   	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);
		
		if(m_RushAttackSkill.m_HitEffId >= 0)
		{
			// The effect is aimed along the facing and parented to the monster, so it travels with
			// the rush.
			m_RushAttEff = FxManager.PlayEff(m_RushAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
			m_RushAttEff.SendMessage("Look", GetDirection());
			m_RushAttEff.transform.parent = gameObject.transform;
		}
	
		
		if(m_RushAttackSkill.m_HitSndId >= 0)
		{
			SndManager.PlaySnd(m_RushAttackSkill.m_HitSndId, gameObject);	
		}
		
		PlayAni(m_RushAttackSkill.m_SkillAniName, 0.2f, false, m_RushAttackSkill.m_SkillAniSpeed);
   	}
	
	public void RushAttack_Update(float delta)
	{
		// Once the accumulated time reaches m_RushTimeMax the rush ends in Idle. Until then
		// velocity is reset each update to the facing times three times the base move speed, so an
		// MS of 4 gives a speed of 12.
		m_StateTimer += delta;
		
		if(m_StateTimer >= m_RushTimeMax)
		{
			ChangeState((int)_BaseCharacter.eState.Idle, null);
		}
		else
		{		
			float ms = GetStatusBase(EnumDefine.BaseStatT.MS) * 3f;
			gameObject.rigidbody.velocity = GetDirection() * ms;
		}
	}
	
	public void RushAttack_Exit()
	{
		// Hero collision is restored and the attached rush effect is stopped, however the rush was
		// left.
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);
		
		FxManager.StopEff(m_RushAttEff);
	}
}

/*
 * Runs a monster that has two near attacks, taken from m_SkillObjs, and a summon skill. Init finds
 * the skill components and registers states, message handlers and animation events at each skill's
 * clip timings. A message handler places and turns the monster, stores the skill index in
 * m_CurSkillIdx and changes state, and the state's enter plays the skill animation. The timed
 * events then call back: OnSkillOn uses m_CurSkillIdx to choose the near-hit or summon branch, and
 * OnSkillEnd returns to Idle. m_CurAttackIdx steps through custom hit effects within one attack
 * and is reset on each NearAttack_Enter.
 */
using UnityEngine;

public class Warrior015_Monster : _BaseMonster 
{
	public enum eState
	{
		/// <summary>
		/// State ids start at 15, so MonSpawn is 16 and Max is 17.
		/// </summary>
		NearAttack = 15,
		MonSpawn,
		
		Max,
	};
	
	// Skill index (m_CurSkillIdx): the two near attacks of m_Skills, then the summon.
	public enum eSkill
	{
		NearAttack_001 = 0,
		NearAttack_002,
		MonSpawn,
	};
	
	public float		m_AttackSight = 0f;
	public float		m_ChaseSight = 0f;
	
	public GameObject[]	m_SkillObjs;
	public GameObject	m_MonSpawnSkillObj;
	
	protected RangeAttackSkill[]	m_Skills;
	protected MonSpawnSkill			m_MonSpawnSkill;
	
	protected Vector3	m_AttackTargetPos;
	protected int		m_CurSkillIdx = 0;
	
	protected Vector3 m_BasePos;
	
	// Hit시 사용
	protected int		m_CurAttackIdx = 0;
	
	public override void Init(int uid)
    {
		base.Init(uid);
		
		// The array has one slot per inspector object, and each object must carry a
		// RangeAttackSkill because Init is called on the component directly.
		m_Skills = new RangeAttackSkill[m_SkillObjs.Length];
		
		// RangeAttack Skill Init
		for(int i = 0; i < m_Skills.Length; ++i)
		{
			m_Skills[i] = m_SkillObjs[i].GetComponent<RangeAttackSkill>();
			m_Skills[i].Init(); 
		}
		
		m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
		m_MonSpawnSkill.Init();
		
		// The summon collider is turned off once here, while the near-attack colliders are turned
		// off again in Advent_Enter, Idle_Enter and NearAttack_Exit.
		m_MonSpawnSkill.m_SphereCol.enabled = false;
		
		// State
		RegistState((int)(eState.NearAttack), NearAttack_Enter, null, NearAttack_Exit);
		RegistState((int)(eState.MonSpawn), MonSpawn_Enter, null, null);
		
		RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
		RegistMsgHandler(eCmd.MonSpawnStart, OnMsg_MonSpawnStart);
		
		// AniEvent
		for(int i = 0; i < m_Skills.Length; ++i)
		{
			MonsterSkill skill = m_Skills[i];		
			// OnSkillEnd fires at the clip's full length and OnSkillOn fires at the hit time, plus
			// once per extra hit time; a hit time of 0.3 with extras [0.6, 0.9] gives three
			// OnSkillOn calls in one swing.
			RegistAniEvt(skill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(skill.m_SkillAniName).length);
			RegistAniEvt(skill.m_SkillAniName, "OnSkillOn", skill.m_SkillHitTime);
			
			RangeAttackSkill rangeSkill = (RangeAttackSkill)skill; 
						
			if(rangeSkill != null)
			{
				for(int j = 0; j < rangeSkill.m_ExtraSkillHitTimes.Length; ++j)
				{
					RegistAniEvt(rangeSkill.m_SkillAniName, "OnSkillOn", rangeSkill.m_ExtraSkillHitTimes[j]);	
				}
				
				for(int j = 0; j < rangeSkill.m_SkillMoveStartTimes.Length; ++j)
				{
					RegistAniEvt(rangeSkill.m_SkillAniName, "OnSkillMoveStart", rangeSkill.m_SkillMoveStartTimes[j]);	
				}
								
				for(int j = 0; j < rangeSkill.m_SkillMoveEndTimes.Length; ++j)
				{
					RegistAniEvt(rangeSkill.m_SkillAniName, "OnSkillMoveEnd", rangeSkill.m_SkillMoveEndTimes[j]);	
				}
			}			
		}

		// The summon gets only an end event and a single hit event, with no extra hits or move
		// events.
		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
		RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);		
    }
	
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		
		m_AttackTargetPos = Vector3.zero;
		// Per-spawn fields are reset here so values from an earlier Enable don't carry over.
		m_CurSkillIdx = 0;
		
		m_CurAttackIdx = 0;
		
		// The spawn position is kept for GetBasePos.
		m_BasePos = pos;
	}
	
	public Vector3 GetBasePos()
	{
		return m_BasePos;
	}
		
	// 몬스터한테는 Min/Max가 의미없기 떄문에, 임의의 변경
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
		// STF, SLD and DWN all collapse to Min, and every other type goes to the base rule.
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
		
	public MonsterSkill GetMonsterSkill(int idx)
	{
		// Valid indexes run from 0 to m_Skills.Length - 1, and anything else logs an error and
		// returns null; the summon skill is reached through GetMonSpawnSkill instead.
		if(idx < 0 || idx >= m_Skills.Length)
		{
			Debug.LogError("Invalid MonsterSkill idx: " + idx);
			return null;
		}
		
		return m_Skills[idx];
	}
	
	public MonSpawnSkill GetMonSpawnSkill()
	{
		return m_MonSpawnSkill;
	}
	
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		
		// 메인카메라에 쉐이크 삽입
		if(ObjectManager.m_MainCamObj != null)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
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
		ChangeState((int)_BaseCharacter.eState.Idle, null);
	}
	
	public void OnSkillOn()
	{		
		// Near Skill
		if(m_CurSkillIdx == (int)(Warrior015_Monster.eSkill.NearAttack_001) ||
			m_CurSkillIdx == (int)(Warrior015_Monster.eSkill.NearAttack_002))
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			
			if(m_Skills[m_CurSkillIdx].m_HitEffId >= 0)
			{				
				FxManager.PlayEff(m_Skills[m_CurSkillIdx].m_HitEffId, gameObject.transform.position, 0f);
			}
			
			// This custom effect plays in addition to m_HitEffId, one per hit; with two custom ids
			// and three hit events, the third hit plays no custom effect.
			if(m_Skills[m_CurSkillIdx].m_CustomHitEffIds.Length > 0 && m_CurAttackIdx < m_Skills[m_CurSkillIdx].m_CustomHitEffIds.Length)
			{					
				int effId = m_Skills[m_CurSkillIdx].m_CustomHitEffIds[m_CurAttackIdx];
				FxManager.PlayEff(effId, gameObject.transform.position, 0f);	
				m_CurAttackIdx += 1;
			}
			
			if(m_Skills[m_CurSkillIdx].m_HitSndId >= 0)
			{
				SndManager.PlaySnd(m_Skills[m_CurSkillIdx].m_HitSndId, gameObject);	
			}
			
			// Temp Target(MonSpawn = Zero)
			ResearchRangeSkillHit(m_Skills[m_CurSkillIdx]);
			
			// UpperState Listener
			if(m_Ctrl.IsAwake() == true && m_HitEnemys.Count > 0)
			{
				Warrior015_MonCtrl ctrl = (Warrior015_MonCtrl)m_Ctrl;
					
				for(int i = 0; i < m_HitEnemys.Count; ++i)
				{
					ctrl.OnNearAttackHit(m_HitEnemys[i], m_Skills[m_CurSkillIdx]);
				}
			}
			// The list is cleared whether or not anything was reported, so the next hit starts
			// empty.
			m_HitEnemys.Clear();
		}
		// MonSpawn Skill
		else if(m_CurSkillIdx == (int)(Warrior015_Monster.eSkill.MonSpawn))
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			if(m_MonSpawnSkill.m_HitEffId >= 0)
			{				
				FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position, 0f);
			}
			
			if(m_MonSpawnSkill.m_HitSndId >= 0)
			{
				SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);	
			}
			
			if(m_Ctrl.IsAwake() == true)
			{
				Warrior015_MonCtrl ctrl = (Warrior015_MonCtrl)m_Ctrl;	
				// The controller carries out the actual spawning.
				ctrl.OnMonSpawn();
			}
		}
	}
	
	/////////////////////////////////////////////////
	// MsgHandler
	/////////////////////////////////////////////////
	public void OnMsg_NearAttack(BaseMsgData baseData)
	{
		NearAttack_MsgData data = (NearAttack_MsgData)baseData;
		
		// The position is snapped to the sent position before turning, so the attack starts from
		// the sender's place.
		gameObject.transform.position = data.pos.Get();
		
		Turn(data.targetPos.Get(), 0.2f);
		m_AttackTargetPos = data.targetPos.Get();
		// skillIdx is used unchecked as an index into m_Skills by NearAttack_Enter and OnSkillOn,
		// so it must be 0 or 1.
		m_CurSkillIdx = data.skillIdx;
		
		ChangeState((int)(eState.NearAttack), null);
	}
	
	public void OnMsg_MonSpawnStart(BaseMsgData baseData)
	{
		MonSpawnStart_MsgData data = (MonSpawnStart_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		Look(data.dir.Get());
		
		// A fixed index sends the later OnSkillOn into the summon branch.
		m_CurSkillIdx = (int)(Warrior015_Monster.eSkill.MonSpawn);
		
		ChangeState((int)eState.MonSpawn, null);
	}
	
	/////////////////////////////////////////////////
	// State
	/////////////////////////////////////////////////
	public override void Advent_Enter(StateParam param)
   	{
		base.Advent_Enter(param);
		
		for(int i = 0; i < m_Skills.Length; ++i) 
		{
			m_Skills[i].m_SphereCol.enabled = false;
		}
    }
	
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);
		
		for(int i = 0; i < m_Skills.Length; ++i) 
		{
			m_Skills[i].m_SphereCol.enabled = false;
		}		
	}
	
	
   	public void NearAttack_Enter(StateParam param)
   	{
		// The reset makes the first hit of each attack use the first custom effect id.
		m_CurAttackIdx = 0;
		
		// Collision with heroes is ignored for the whole attack and restored in NearAttack_Exit.
		PlayHelper.IgnoreCollisionToHeros(gameObject, true);
		
		PlayAni(m_Skills[m_CurSkillIdx].m_SkillAniName, 0.2f, false, m_Skills[m_CurSkillIdx].m_SkillAniSpeed);
		
		if(m_Skills[m_CurSkillIdx] != null && m_Skills[m_CurSkillIdx].m_ShowRangeEff == true)
		{
			PlayAttackRangeEff(m_Skills[m_CurSkillIdx].gameObject, EnumDefine.SkillRangeT.CIRCLE);
		}
   	}
	
	public void NearAttack_Exit()
   	{
		PlayHelper.IgnoreCollisionToHeros(gameObject, false);
		
		// Stopping the animation and disabling every collider means an interrupted attack leaves
		// no active hit area behind.
		m_FBX.animation.Stop();
		for(int i = 0; i < m_Skills.Length; ++i)
		{
			m_Skills[i].m_SphereCol.enabled = false;
		}
    }
	
	public void MonSpawn_Enter(StateParam param)
   	{
		// The summon plays at a fixed speed of 1, not at a skill-defined speed.
		PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1f);
   	}
}

/*
 * Drives the wizard hero on top of _BaseHero. Init ties animation clip times to callback methods,
 * registers one state per wizard skill and intro step, and routes skill commands to message
 * handlers. A skill starts when an OnMsg_ handler snaps position and facing, records m_CurSkillId
 * and changes state. The state's Enter plays the clip, sounds and camera work, and the clip's
 * registered events then call OnSkillOn and the slow and move callbacks at fixed times. Gameplay
 * effects go through the WizardCtrl in m_Ctrl or through weapon colliders caught by
 * OnTriggerEnter, and only while m_Ctrl.IsAwake() is true.
 */
using messages;
using UnityEngine;

public class Wizard : _BaseHero
{
	// state definition
	public enum eState
	{
		/// <summary>
		/// Ids passed to ChangeState and compared with GetCurStateId. The same calls also take
		/// eCharStateDefine values such as Idle and ItemSkillAttack, so both share one integer
		/// space and new values here must not overlap those.
		/// </summary>
		EnergyBall = 35,
		PoisonBall = 36,
		Meteo = 37,
		ThunderStorm = 38,
		Blizzard = 39,
		Heal = 40,
		BlessCircle = 41,
		Curse = 42,
		
		/// <summary>
		/// The intro states form a chain: IntroActionReady plays CutScene1, IntroAction1 waits one
		/// unit of m_StateTimer, IntroAction2 runs the slowed CutScene2, and IntroAction3 reports
		/// back to the character select scene.
		/// </summary>
		IntroActionReady = 43,
		IntroAction1 = 44,
		IntroAction2 = 45,
		IntroAction3 = 46,
	}
	
	// constructor
	public Wizard()
	{
	}
	
	// data initialize
	public override void Init(System.Int32 uid)
	{
		// m_JobT is assigned before base.Init. jobID and every HeroDefine row lookup below (hit
		// times, item skill hit times) are indexed by it.
		m_JobT = EnumDefine.JobT.WZ;
		
		base.Init(uid);
		
		int jobID = (int)m_JobT;
		
		// ani event regist
		RegistAniEvt("Move", "OnRunLeft", 0.1f);
		RegistAniEvt("Move", "OnRunRight", 0.3f);
		// Each RegistAniEvt binds a clip name to a method name at a time within that clip. Passing
		// the clip's own length, as for Wake, puts the event at the clip's end.
		// GetClip(...).length is read with no null check, so the Wake clip must exist on m_FBX.
		RegistAniEvt("Wake", "OnWakeEnd", m_FBX.animation.GetClip("Wake").length);
		
		// The bound is inclusive. An m_AttackIdxMaxs entry of 2 registers Combo1, Combo2 and
		// Combo3, each with OnAttackEnd at its end and OnAttackOn at its m_AttackHits time. Every
		// ComboN clip up to that bound must exist.
		for(int i = 0; i <= HeroDefine.m_AttackIdxMaxs[jobID]; i++)
		{
			string aniName = "Combo" + (i + 1).ToString();
			RegistAniEvt(aniName, "OnAttackEnd", m_FBX.animation.GetClip(aniName).length);
			RegistAniEvt(aniName, "OnAttackOn", HeroDefine.m_AttackHits[jobID, i]);
		}
		
		// Item skill clips are optional. Events for ActiveSkill_3 and ActiveSkillEx are registered
		// only when m_FBX has the clip named in m_ItemSkillAniNames, and the hit time comes from
		// this job's row of m_ItemSkillHitTimes.
		int skillIdx = (int)EnumDefine.ItemSkillTrigType.ActiveSkill_3;		
		if(m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[skillIdx]) != null)
		{
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[skillIdx],
				"OnSkillOn", HeroDefine.m_ItemSkillHitTimes[(int)m_JobT, skillIdx]);
			
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[skillIdx], "OnSkillEnd",
				m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[skillIdx]).length);
		}
		
		skillIdx = (int)EnumDefine.ItemSkillTrigType.ActiveSkillEx;		
		if(m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[skillIdx]) != null)
		{
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[skillIdx],
				"OnSkillOn", HeroDefine.m_ItemSkillHitTimes[(int)m_JobT, skillIdx]);
			
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[skillIdx], "OnSkillEnd",
				m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[skillIdx]).length);
			
			// Only the ActiveSkillEx clip gets slow and move events. It plays at 0.2 speed from
			// 1.25 to 1.30, then slides from 1.50 to 1.83; in the ItemSkillAttack state that slide
			// is a velocity of -30 along GetDirection().
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[skillIdx],
				"OnSkillSlowStart", 1.25f);
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[skillIdx],
				"OnSkillSlowEnd", 1.30f);
			
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[skillIdx],
				"OnSkillMoveStart", 1.50f);
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[skillIdx],
				"OnSkillMoveEnd", 1.83f);
		}
		
		// Skill1 is shared by EnergyBall and PoisonBall. The slide starts at 1.24, OnSkillOn fires
		// the shot at 1.26, and the slide stops at 1.44.
		RegistAniEvt("Skill1", "OnSkillEnd", m_FBX.animation.GetClip("Skill1").length);
		RegistAniEvt("Skill1", "OnSkillMoveStart", 1.24f);
		RegistAniEvt("Skill1", "OnSkillMoveEnd", 1.44f);
		RegistAniEvt("Skill1", "OnSkillOn", 1.26f);
		
		// Skill6 is the ThunderStorm clip. OnSkillOn at 0.70 enables m_WeaponCol, then the slide
		// runs from 0.73 to 0.93.
		RegistAniEvt("Skill6", "OnSkillEnd", m_FBX.animation.GetClip("Skill6").length);
		RegistAniEvt("Skill6", "OnSkillOn", 0.70f);
		RegistAniEvt("Skill6", "OnSkillMoveStart", 0.73f);
		RegistAniEvt("Skill6", "OnSkillMoveEnd", 0.93f);
		
		// Skill7 is shared by Heal, BlessCircle and Curse and only needs its hit and end events.
		RegistAniEvt("Skill7", "OnSkillEnd", m_FBX.animation.GetClip("Skill7").length);
		RegistAniEvt("Skill7", "OnSkillOn", 0.33f);
		
		// Skill3 is the Blizzard clip. It is slowed from 1.0 to 1.1, OnSkillOn at 1.4 enables
		// m_BulletWeaponCol, and OnSkillOff at 1.6 disables both skill colliders again.
		RegistAniEvt("Skill3", "OnSkillEnd", m_FBX.animation.GetClip("Skill3").length);
		RegistAniEvt("Skill3", "OnSkillOn", 1.4f);
		RegistAniEvt("Skill3", "OnSkillOff", 1.6f);
		RegistAniEvt("Skill3", "OnSkillSlowStart", 1.0f);
		RegistAniEvt("Skill3", "OnSkillSlowEnd", 1.1f);
		
		// Skill5 is the Meteo clip. It is slowed from 0.53 to 0.73, the slide runs from 0.86 to
		// 1.0, and OnSkillOn is set to the same 1.0 as the slide's end.
		RegistAniEvt("Skill5", "OnSkillEnd", m_FBX.animation.GetClip("Skill5").length);
		RegistAniEvt("Skill5", "OnSkillMoveStart", 0.86f);
		RegistAniEvt("Skill5", "OnSkillMoveEnd", 1.0f);
		RegistAniEvt("Skill5", "OnSkillOn", 1.0f);
		RegistAniEvt("Skill5", "OnSkillSlowStart", 0.53f);
		RegistAniEvt("Skill5", "OnSkillSlowEnd", 0.73f);
		
		// IntroAction2_Enter drops the time scale to 0.1. CutScene2 restores it at 0.1 into the
		// clip, then plays the 2D effect and shake at 0.4.
		RegistAniEvt("CutScene2", "OnIntroActionHit_1", 0.1f);
		RegistAniEvt("CutScene2", "OnIntroActionHit_2", 0.4f);
		
		// state regist
		RegistState((int)eState.EnergyBall, EnergyBall_Enter, EnergyBall_Update, null);
		// Each state gets an Enter and an Update handler, and null in the third slot. The skill
		// states' Updates only advance m_StateTimer, which ResearchAttEffType reads.
		RegistState((int)eState.PoisonBall, PoisonBall_Enter, PoisonBall_Update, null);
		RegistState((int)eState.Meteo, Meteo_Enter, Meteo_Update, null);
		RegistState((int)eState.ThunderStorm, ThunderStorm_Enter, ThunderStorm_Update, null);
		RegistState((int)eState.Blizzard, Blizzard_Enter, Blizzard_Update, null);
		RegistState((int)eState.Heal, Heal_Enter, Heal_Update, null);
		RegistState((int)eState.BlessCircle, BlessCircle_Enter, BlessCircle_Update, null);
		RegistState((int)eState.Curse, Curse_Enter, Curse_Update, null);
		
		RegistState((int)eState.IntroActionReady, IntroActionReady_Enter, IntroActionReady_Update, null);
		RegistState((int)eState.IntroAction1, IntroAction1_Enter, IntroAction1_Update, null);
		RegistState((int)eState.IntroAction2, IntroAction2_Enter, IntroAction2_Update, null);
		RegistState((int)eState.IntroAction3, IntroAction3_Enter, IntroAction3_Update, null);
		
		// message regist
		RegistMsgHandler(eCmd.EnergyBall, OnMsg_EnergyBall);
		// Each skill command id is routed to its OnMsg_ handler. Those handlers are the only
		// places in this class that set m_CurSkillId and enter a wizard skill state.
		RegistMsgHandler(eCmd.PoisonBall, OnMsg_PoisonBall);
		RegistMsgHandler(eCmd.Meteo, OnMsg_Meteo);
		RegistMsgHandler(eCmd.ThunderStorm, OnMsg_ThunderStorm);
		RegistMsgHandler(eCmd.Blizzard, OnMsg_Blizzard);
		RegistMsgHandler(eCmd.Heal, OnMsg_Heal);
		RegistMsgHandler(eCmd.BlessCircle, OnMsg_BlessCircle);
		RegistMsgHandler(eCmd.Curse, OnMsg_Curse);
	}
	
	// object enable
	public override void Enable(Vector3 pos)
	{
		// Base enabling runs first. The MS base status is then overwritten with the Min of the
		// MS_WZ global reference, and the hero starts in Idle.
		base.Enable(pos);
		
		SetStatusBase(EnumDefine.BaseStatT.MS,
			FileManager.findGlobalRefFromId("MS_WZ").Min);
		
		ChangeState((int)eCharStateDefine.Idle);
	}
	
	// status option refresh
	protected override void RefreshOption()
	{
		// After the base refresh, each wizard skill the hero has (GetSkillInfo returns non-null)
		// gets its damage attribute type set here. ENERGY_BALL is the only one gated by an option:
		// it switches to FR only when MF_EB_FR is above zero, and a value of 0 leaves it untouched
		// here.
		base.RefreshOption();
		
		HeroSkillInfo skillInfo = GetSkillInfo(EnumDefine.SkillID.ENERGY_BALL);
		if(skillInfo != null)
		{
			float val = GetStatusOption(EnumDefine.OptT.MF_EB_FR);
			if(val > 0.0f)
			{
				ModifySkillDmgAttType(EnumDefine.SkillID.ENERGY_BALL,
					EnumDefine.DmgAttT.FR);
			}
		}
		
		skillInfo = GetSkillInfo(EnumDefine.SkillID.THUNDER_STORM);
		if(skillInfo != null)
		{
			ModifySkillDmgAttType(EnumDefine.SkillID.THUNDER_STORM,
				EnumDefine.DmgAttT.TD);
		}
		
		skillInfo = GetSkillInfo(EnumDefine.SkillID.BLIZZARD);
		if(skillInfo != null)
		{
			ModifySkillDmgAttType(EnumDefine.SkillID.BLIZZARD,
				EnumDefine.DmgAttT.IC);
		}
		
		skillInfo = GetSkillInfo(EnumDefine.SkillID.POISON_BALL);
		if(skillInfo != null)
		{
			ModifySkillDmgAttType(EnumDefine.SkillID.POISON_BALL,
				EnumDefine.DmgAttT.PS);
		}
		
		skillInfo = GetSkillInfo(EnumDefine.SkillID.METEO);
		if(skillInfo != null)
		{
			ModifySkillDmgAttType(EnumDefine.SkillID.METEO,
				EnumDefine.DmgAttT.FR);
		}
	}
	
	// research attacked effect type
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		// In the eight skill states the incoming-hit effect is replaced. In PvP, EnergyBall and
		// PoisonBall return Min once m_StateTimer passes 1.3, and Blizzard does so past 1.6;
		// otherwise these states return None. Example: PvP, EnergyBall, timer 1.4 gives Min, while
		// timer 1.2 gives None. All other states pass srcType to the base.
		if(GetCurStateId() == (int)eState.EnergyBall)
		{
			if(PlayHelper.IsPvPMode() == true && m_StateTimer > 1.3f) return EnumDefine.AttackedEffT.Min;
			return EnumDefine.AttackedEffT.None;
		}
		else if(GetCurStateId() == (int)eState.PoisonBall)
		{
			if(PlayHelper.IsPvPMode() == true && m_StateTimer > 1.3f) return EnumDefine.AttackedEffT.Min;
			return EnumDefine.AttackedEffT.None;
		}
		else if(GetCurStateId() == (int)eState.Meteo)
		{
			return EnumDefine.AttackedEffT.None;
		}
		else if(GetCurStateId() == (int)eState.ThunderStorm)
		{
			return EnumDefine.AttackedEffT.None;
		}
		else if(GetCurStateId() == (int)eState.Blizzard)
		{
			if(PlayHelper.IsPvPMode() == true && m_StateTimer > 1.6f) return EnumDefine.AttackedEffT.Min;
			return EnumDefine.AttackedEffT.None;
		}
		else if(GetCurStateId() == (int)eState.Heal)
		{
			return EnumDefine.AttackedEffT.None;
		}
		else if(GetCurStateId() == (int)eState.BlessCircle)
		{
			return EnumDefine.AttackedEffT.None;
		}
		else if(GetCurStateId() == (int)eState.Curse)
		{
			return EnumDefine.AttackedEffT.None;
		}
		
		return base.ResearchAttEffType(srcType);
	}
	
	// check skill state
	public override bool IsSkillState()
	{
		// True in any of the eight wizard skill states; any other state gets the base answer.
		if(GetCurStateId() == (int)eState.EnergyBall) return true;
		else if(GetCurStateId() == (int)eState.PoisonBall) return true;
		else if(GetCurStateId() == (int)eState.Meteo) return true;
		else if(GetCurStateId() == (int)eState.ThunderStorm) return true;
		else if(GetCurStateId() == (int)eState.Blizzard) return true;
		else if(GetCurStateId() == (int)eState.Heal) return true;
		else if(GetCurStateId() == (int)eState.BlessCircle) return true;
		else if(GetCurStateId() == (int)eState.Curse) return true;
		
		return base.IsSkillState();
	}
	
	// check skill state
	public override bool IsSkillState(EnumDefine.SkillID skillId)
	{
		// Each skill id only matches its own state. Asking about HEAL while in the Meteo state
		// falls through to the base.
		if(skillId == EnumDefine.SkillID.ENERGY_BALL && GetCurStateId() == (int)eState.EnergyBall) return true;
		else if(skillId == EnumDefine.SkillID.POISON_BALL && GetCurStateId() == (int)eState.PoisonBall) return true;
		else if(skillId == EnumDefine.SkillID.METEO && GetCurStateId() == (int)eState.Meteo) return true;
		else if(skillId == EnumDefine.SkillID.THUNDER_STORM && GetCurStateId() == (int)eState.ThunderStorm) return true;
		else if(skillId == EnumDefine.SkillID.BLIZZARD && GetCurStateId() == (int)eState.Blizzard) return true;
		else if(skillId == EnumDefine.SkillID.HEAL && GetCurStateId() == (int)eState.Heal) return true;
		else if(skillId == EnumDefine.SkillID.BLESS_CIRCLE && GetCurStateId() == (int)eState.BlessCircle) return true;
		else if(skillId == EnumDefine.SkillID.CURSE && GetCurStateId() == (int)eState.Curse) return true;
		
		return base.IsSkillState(skillId);
	}
	
	// check iron state
	public override bool IsIronState()
	{
		// All eight skill states count as iron state; other states defer to the base.
		if(GetCurStateId() == (int)eState.EnergyBall) return true;
		else if(GetCurStateId() == (int)eState.PoisonBall) return true;
		else if(GetCurStateId() == (int)eState.Meteo) return true;
		else if(GetCurStateId() == (int)eState.ThunderStorm) return true;
		else if(GetCurStateId() == (int)eState.Blizzard) return true;
		else if(GetCurStateId() == (int)eState.Heal) return true;
		else if(GetCurStateId() == (int)eState.BlessCircle) return true;
		else if(GetCurStateId() == (int)eState.Curse) return true;
		
		return base.IsIronState();
	}
	
	// check possible attacked state
	public override bool IsPossibleAttacked()
	{
		return base.IsPossibleAttacked();
	}
	
	// check possible active skill state
	public override bool IsPossibleSkill()
	{
		// No new active skill can start during any of the eight skill states. The item skill, pet
		// skill and move checks below refuse the same list.
		if(GetCurStateId() == (int)eState.EnergyBall) return false;
		else if(GetCurStateId() == (int)eState.PoisonBall) return false;
		else if(GetCurStateId() == (int)eState.Meteo) return false;
		else if(GetCurStateId() == (int)eState.ThunderStorm) return false;
		else if(GetCurStateId() == (int)eState.Blizzard) return false;
		else if(GetCurStateId() == (int)eState.Heal) return false;
		else if(GetCurStateId() == (int)eState.BlessCircle) return false;
		else if(GetCurStateId() == (int)eState.Curse) return false;
		
		return base.IsPossibleSkill();
	}
	
	// check possible item skill state
	public override bool IsPossibleItemSkill()
	{
		if(GetCurStateId() == (int)eState.EnergyBall) return false;
		else if(GetCurStateId() == (int)eState.PoisonBall) return false;
		else if(GetCurStateId() == (int)eState.Meteo) return false;
		else if(GetCurStateId() == (int)eState.ThunderStorm) return false;
		else if(GetCurStateId() == (int)eState.Blizzard) return false;
		else if(GetCurStateId() == (int)eState.Heal) return false;
		else if(GetCurStateId() == (int)eState.BlessCircle) return false;
		else if(GetCurStateId() == (int)eState.Curse) return false;
		
		return base.IsPossibleItemSkill();
	}
	
	// check possible pet skill state
	public override bool IsPossiblePetSkill()
	{
		if(GetCurStateId() == (int)eState.EnergyBall) return false;
		else if(GetCurStateId() == (int)eState.PoisonBall) return false;
		else if(GetCurStateId() == (int)eState.Meteo) return false;
		else if(GetCurStateId() == (int)eState.ThunderStorm) return false;
		else if(GetCurStateId() == (int)eState.Blizzard) return false;
		else if(GetCurStateId() == (int)eState.Heal) return false;
		else if(GetCurStateId() == (int)eState.BlessCircle) return false;
		else if(GetCurStateId() == (int)eState.Curse) return false;
		
		return base.IsPossiblePetSkill();
	}
	
	// check possible move to state
	public override bool IsPossibleMoveTo()
	{
		if(GetCurStateId() == (int)eState.EnergyBall) return false;
		else if(GetCurStateId() == (int)eState.PoisonBall) return false;
		else if(GetCurStateId() == (int)eState.Meteo) return false;
		else if(GetCurStateId() == (int)eState.ThunderStorm) return false;
		else if(GetCurStateId() == (int)eState.Blizzard) return false;
		else if(GetCurStateId() == (int)eState.Heal) return false;
		else if(GetCurStateId() == (int)eState.BlessCircle) return false;
		else if(GetCurStateId() == (int)eState.Curse) return false;
		
		return base.IsPossibleMoveTo();
	}
	
	// trigger callback
	protected void OnTriggerEnter(Collider collision)
	{
		// Only contacts on the Monster, Mess or Character layers go further, and then only if they
		// carry a _BaseCharacter on another team that IsPossibleAttacked accepts.
		if(collision.gameObject.layer != (int)eLayerDefine.Monster &&
			collision.gameObject.layer != (int)eLayerDefine.Mess &&
			collision.gameObject.layer != (int)eLayerDefine.Character)
			return;
		
		_BaseCharacter attackedInst = collision.gameObject.GetComponent<_BaseCharacter>();
		if(attackedInst == null) return;
		
		if(attackedInst.GetTeamId() == GetTeamId()) return;
		if(attackedInst.IsPossibleAttacked() == false) return;
		
		// The hit routine is chosen by the current state, not by which collider touched.
		// ThunderStorm and Blizzard go to WizardCtrl; ItemSkillAttack goes to _HeroCtrl with the
		// active trigger type. Each cast throws InvalidCastException if m_Ctrl is not of that
		// type.
		if(GetCurStateId() == (int)eState.ThunderStorm && m_Ctrl.IsAwake() == true)
		{
			WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
			ctrl.OnThunderStormHit(attackedInst);
		}
		if(GetCurStateId() == (int)eState.Blizzard && m_Ctrl.IsAwake() == true)
		{
			WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
			ctrl.OnBlizzardHit(attackedInst);
		}
		if(GetCurStateId() == (int)eCharStateDefine.ItemSkillAttack && m_Ctrl.IsAwake() == true)
		{
			_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
			ctrl.OnItemSkillAttackHit(attackedInst, m_CurItemSkillTrigType);
		}
	}
	
	// animation callback
	public void OnAttackOn()
	{
		// Fires at each combo clip's hit time. The swing sound and voice are looked up by GetId()
		// and m_CurAttackIdx, and a voice id below zero means no voice plays.
		SndManager.PlaySnd(HeroDefine.m_AttackSndIds[(int)GetId(), m_CurAttackIdx], gameObject);
		
		if(m_CurAttackIdx == (int)EnumDefine.HeroAttackIdxT.Combo3)
		{
			// On Combo3 the voice plays only half the time, because Random.Range(0, 2) with int
			// arguments returns 0 or 1.
			int randValue = Random.Range(0, 2);
			if(randValue == 0 && HeroDefine.m_AttackVocIds[(int)GetId(), m_CurAttackIdx] >= 0)
				SndManager.PlaySnd(HeroDefine.m_AttackVocIds[(int)GetId(), m_CurAttackIdx], gameObject);
		}
		else
		{
			if(HeroDefine.m_AttackVocIds[(int)GetId(), m_CurAttackIdx] >= 0)
				SndManager.PlaySnd(HeroDefine.m_AttackVocIds[(int)GetId(), m_CurAttackIdx], gameObject);
		}
		
		// Sounds above play regardless of controller state. The shot, and the small shake on
		// Combo3, need an awake controller.
		if(m_Ctrl.IsAwake() == true)
		{
			if(m_CurAttackIdx == (int)EnumDefine.HeroAttackIdxT.Combo3)
			{
				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY_Small");
			}
			
			WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
			ctrl.OnAttackShoot(m_CurAttackIdx);
		}
	}
	
	public void OnSkillMoveStart()
	{
		float moveSpeed = 0.0f;
		
		// Velocity is GetDirection() times a negative speed, so the slide runs opposite to it.
		// Item skill attack uses 30 and the five listed skills use 25 with dust; any other skill
		// keeps speed 0 and just zeroes velocity. Example: facing (1,0,0) in ItemSkillAttack gives
		// velocity (-30,0,0).
		if(GetCurStateId() == (int)eCharStateDefine.ItemSkillAttack)
		{
			moveSpeed = -30.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.ENERGY_BALL)
		{
			m_DustEff.Play();
			moveSpeed = -25.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.POISON_BALL)
		{
			m_DustEff.Play();
			moveSpeed = -25.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.METEO)
		{
			m_DustEff.Play();
			moveSpeed = -25.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.THUNDER_STORM)
		{
			m_DustEff.Play();
			moveSpeed = -25.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.CURSE)
		{
			m_DustEff.Play();
			moveSpeed = -25.0f;
		}
		
		gameObject.rigidbody.velocity = GetDirection() * moveSpeed;
	}
	
	/// <summary>
	/// Pairs with OnSkillMoveStart: stops the dust and zeroes velocity whatever the skill.
	/// </summary>
	public void OnSkillMoveEnd()
	{
		m_DustEff.Stop();
		
		gameObject.rigidbody.velocity = Vector3.zero;
	}
	
	public void OnSkillOn()
	{
		// The item skill states are tested before m_CurSkillId. m_CurSkillId is set only by the
		// OnMsg_ handlers and never cleared in this class, so during an item skill it can still
		// hold the last wizard skill; testing it first would fire that skill again.
		if(GetCurStateId() == (int)eCharStateDefine.ItemSkillBuff)
		{
			FxManager.PlayEff(14, gameObject.transform.position, 0.0f);
			SndManager.PlaySnd(42, gameObject);

			if(m_Ctrl.IsAwake() == true)
			{
				_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
				ctrl.OnItemSkillBuffHit(m_CurItemSkillTrigType);
			}
		}
		else if(GetCurStateId() == (int)eCharStateDefine.ItemSkillDebuff)
		{
			FxManager.PlayStoryEff(46, gameObject.transform.position, 0.0f);
			SndManager.PlaySnd(185, gameObject);

			if(m_Ctrl.IsAwake() == true)
			{
				_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
				ctrl.OnItemSkillDebuffHit(m_CurItemSkillTrigType);
			}
		}
		else if(GetCurStateId() == (int)eCharStateDefine.ItemSkillAttack &&
				m_CurItemSkillTrigType != EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			// A non-Ex item attack turns its effect to face GetDirection(). When awake, it enables
			// m_ItemSkillWeaponCol, so contacts reach the ItemSkillAttack branch of
			// OnTriggerEnter.
			GameObject eff = FxManager.PlayEff(178, gameObject.transform.position, 0.6f);
			eff.SendMessage("Look", GetDirection());

			SndManager.PlaySnd(144, gameObject);
			SndManager.PlaySnd(177, gameObject);

			if(m_Ctrl.IsAwake() == true)
			{
				m_ItemSkillWeaponCol.enabled = true;

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			}
		}
		else if(GetCurStateId() == (int)eCharStateDefine.ItemSkillAttack &&
				m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			// ActiveSkillEx takes the same collider path, with a different effect and a single
			// sound.
			GameObject eff = FxManager.PlayEff(6, gameObject.transform.position, 1.5f);
			eff.SendMessage("Look", GetDirection());
			
			SndManager.PlaySnd(144, gameObject);
			
			if(m_Ctrl.IsAwake() == true)
			{
				m_ItemSkillWeaponCol.enabled = true;

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			}
		}
		else if(m_CurSkillId == EnumDefine.SkillID.ENERGY_BALL)
		{
			// The projectile skills hand the shot to WizardCtrl instead of enabling a collider.
			// The shake only plays when IsSpawedTeamObj() is false.
			SndManager.PlaySnd(78, gameObject);
			SndManager.PlaySnd(25, gameObject);
			
			if(m_Ctrl.IsAwake() == true)
			{
				WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
				ctrl.OnEnergyBallShoot();

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			}
		}
		else if(m_CurSkillId == EnumDefine.SkillID.POISON_BALL)
		{
			SndManager.PlaySnd(78, gameObject);
			SndManager.PlaySnd(25, gameObject);
			
			if(m_Ctrl.IsAwake() == true)
			{
				WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
				ctrl.OnPoisonBallShoot();

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			}
		}
		else if(m_CurSkillId == EnumDefine.SkillID.METEO)
		{
			SndManager.PlaySnd(51, gameObject);
			
			if(m_Ctrl.IsAwake() == true)
			{
				WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
				ctrl.OnMeteoShoot();

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			}
		}
		else if(m_CurSkillId == EnumDefine.SkillID.THUNDER_STORM)
		{
			// ThunderStorm effects spawn at m_Weapon, which OnMsg_ThunderStorm pushed
			// m_CurSkillRange forward. The effect scale is range * 0.5 - 0.2, so a range of 6
			// gives 2.8.
			FxManager.PlayEff(54, m_Weapon.transform.position, 0.0f);
			FxManager.PlayEff(55, m_Weapon.transform.position, 0.0f);
			GameObject eff = FxManager.PlayEff(57, m_Weapon.transform.position, 0.0f);
			eff.SendMessage("SetEffScale", m_CurSkillRange * 0.5f - 0.2f);
			
			SndManager.PlaySnd(70, gameObject);

			if(m_Ctrl.IsAwake() == true)
			{
				// m_WeaponCol is enabled with a radius equal to the range, centred on the moved
				// weapon, and ThunderStorm contacts arrive through OnTriggerEnter.
				m_WeaponCol.enabled = true;
				m_WeaponCol.radius = m_CurSkillRange;

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			}
		}
		else if(m_CurSkillId == EnumDefine.SkillID.BLIZZARD)
		{
			// One effect is reserved per 4 units of range, each 2 units further along
			// GetDirection() and 0.2 later than the last. Range 10 gives count 2: effects 2 and 4
			// units ahead, at times 0 and 0.2. A range below 4 reserves none.
			Vector3 pos = gameObject.transform.position;
			int count = (int)(m_CurSkillRange / 4.0f);
			float time = 0.0f;
			for(int i = 0; i < count; ++i)
			{
				pos += (GetDirection() * 2.0f);
				FxManager.ReserveEff(time, 58, pos, 0.0f, 22);
				time += 0.2f;
			}
			
			if(m_Ctrl.IsAwake() == true)
			{
				// The box's z size is set to the full range. OnMsg_Blizzard placed m_BulletWeapon
				// at half that distance, so a box centred on that transform runs from 0 to the
				// distance along local z.
				m_BulletWeaponCol.enabled = true;
				Vector3 scale = m_BulletWeaponCol.size;
				scale.z = m_CurSkillRange;
				m_BulletWeaponCol.size = scale;

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			}
		}
		else if(m_CurSkillId == EnumDefine.SkillID.HEAL)
		{
			// Heal, BlessCircle and Curse start nothing in their Enter. Their single WizardCtrl
			// call happens here, at Skill7's hit time.
			SndManager.PlaySnd(60, gameObject);

			if(m_Ctrl.IsAwake() == true)
			{
				WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
				ctrl.OnHealHit();

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			}
		}
		else if(m_CurSkillId == EnumDefine.SkillID.BLESS_CIRCLE)
		{
			FxManager.PlayEff(60, gameObject.transform.position, 0.0f);
			SndManager.PlaySnd(60, gameObject);

			if(m_Ctrl.IsAwake() == true)
			{
				WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
				ctrl.OnBlessCircleHit();

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			}
		}
		else if(m_CurSkillId == EnumDefine.SkillID.CURSE)
		{
			SndManager.PlaySnd(2, gameObject);
			SndManager.PlaySnd(85, gameObject);

			if(m_Ctrl.IsAwake() == true)
			{
				WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
				ctrl.OnCurseHit();

				if(m_Ctrl.IsSpawedTeamObj() == false)
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			}
		}
	}
	
	/// <summary>
	/// Turns off both skill colliders enabled by OnSkillOn. Init binds it only to Skill3.
	/// </summary>
	public void OnSkillOff()
	{
		m_WeaponCol.enabled = false;
		m_BulletWeaponCol.enabled = false;
	}
	
	/// <summary>
	/// Drops the playing skill clip to 0.2 speed until OnSkillSlowEnd sets 1.0 again. Each branch
	/// names the clip that skill's Enter plays. The item branch looks the clip up by
	/// m_CurItemSkillTrigType, which must be a valid index into m_ItemSkillAniNames.
	/// </summary>
	public void OnSkillSlowStart()
	{
		if(GetCurStateId() == (int)eCharStateDefine.ItemSkillAttack)
		{
			string aniName = HeroDefine.m_ItemSkillAniNames[(int)m_CurItemSkillTrigType];
			m_FBX.animation[aniName].speed = 0.2f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.ENERGY_BALL)
		{
			m_FBX.animation["Skill1"].speed = 0.2f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.POISON_BALL)
		{
			m_FBX.animation["Skill1"].speed = 0.2f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.METEO)
		{
			m_FBX.animation["Skill5"].speed = 0.2f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.THUNDER_STORM)
		{
			m_FBX.animation["Skill6"].speed = 0.2f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.BLIZZARD)
		{
			m_FBX.animation["Skill3"].speed = 0.2f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.HEAL)
		{
			m_FBX.animation["Skill7"].speed = 0.2f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.BLESS_CIRCLE)
		{
			m_FBX.animation["Skill7"].speed = 0.2f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.CURSE)
		{
			m_FBX.animation["Skill7"].speed = 0.2f;
		}
	}
	
	/// <summary>
	/// Must mirror the branches of OnSkillSlowStart, or a clip would be left at 0.2 speed.
	/// </summary>
	public void OnSkillSlowEnd()
	{
		if(GetCurStateId() == (int)eCharStateDefine.ItemSkillAttack)
		{
			string aniName = HeroDefine.m_ItemSkillAniNames[(int)m_CurItemSkillTrigType];
			m_FBX.animation[aniName].speed = 1.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.ENERGY_BALL)
		{
			m_FBX.animation["Skill1"].speed = 1.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.POISON_BALL)
		{
			m_FBX.animation["Skill1"].speed = 1.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.METEO)
		{
			m_FBX.animation["Skill5"].speed = 1.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.THUNDER_STORM)
		{
			m_FBX.animation["Skill6"].speed = 1.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.BLIZZARD)
		{
			m_FBX.animation["Skill3"].speed = 1.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.HEAL)
		{
			m_FBX.animation["Skill7"].speed = 1.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.BLESS_CIRCLE)
		{
			m_FBX.animation["Skill7"].speed = 1.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.CURSE)
		{
			m_FBX.animation["Skill7"].speed = 1.0f;
		}
	}
	
	public void OnIntroActionHit_1()
	{
		// Undoes the 0.1 time scale set by IntroAction2_Enter, so the slow motion ends 0.1 into
		// CutScene2.
		Time.timeScale = 1.0f;
	}
	
	public void OnIntroActionHit_2()
	{
		FxManager.PlayStoryEff2D(2, 0.0f);
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}
	
	// message handler
	public void OnMsg_EnergyBall(BaseMsgData baseData)
	{
		// Each handler casts to its own message type, so a mismatched payload throws
		// InvalidCastException. Position snaps to the sender's pos with velocity zeroed before
		// facing dir. m_CurSkillId is set before ChangeState so that Enter and the later clip
		// events branch on this skill.
		EnergyBall_MsgData data = (EnergyBall_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;		
		Look(data.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.ENERGY_BALL;
		
		ChangeState((int)eState.EnergyBall);
	}
	
	public void OnMsg_PoisonBall(BaseMsgData baseData)
	{
		PoisonBall_MsgData data = (PoisonBall_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;		
		Look(data.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.POISON_BALL;
		
		ChangeState((int)eState.PoisonBall);
	}
	
	public void OnMsg_Meteo(BaseMsgData baseData)
	{
		Meteo_MsgData data = (Meteo_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;		
		Look(data.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.METEO;
		
		ChangeState((int)eState.Meteo);
	}
	
	public void OnMsg_ThunderStorm(BaseMsgData baseData)
	{
		ThunderStorm_MsgData data = (ThunderStorm_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;		
		Look(data.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.THUNDER_STORM;
		
		// The range is kept for OnSkillOn, and m_Weapon moves to local z = range. A range of 6
		// puts the strike point 6 units out, where the effects spawn and the collider is centred.
		m_CurSkillRange = data.range;
		Vector3 pos = m_Weapon.transform.localPosition;
		pos.z = data.range;
		m_Weapon.transform.localPosition = pos;
		
		ChangeState((int)eState.ThunderStorm);
	}
	
	public void OnMsg_Blizzard(BaseMsgData baseData)
	{
		Blizzard_MsgData data = (Blizzard_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;		
		Look(data.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.BLIZZARD;
		
		// The distance becomes m_CurSkillRange, and m_BulletWeapon is centred halfway along it. A
		// distance of 10 puts it at local z 5.
		m_CurSkillRange = data.distance;
		Vector3 pos = m_BulletWeapon.transform.localPosition;
		pos.z = data.distance * 0.5f;
		m_BulletWeapon.transform.localPosition = pos;
		
		ChangeState((int)eState.Blizzard);
	}
	
	public void OnMsg_Heal(BaseMsgData baseData)
	{
		Heal_MsgData data = (Heal_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;		
		Look(data.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.HEAL;
		ChangeState((int)eState.Heal);
	}
	
	public void OnMsg_BlessCircle(BaseMsgData baseData)
	{
		BlessCircle_MsgData data = (BlessCircle_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;		
		Look(data.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.BLESS_CIRCLE;
		ChangeState((int)eState.BlessCircle);
	}
	
	public void OnMsg_Curse(BaseMsgData baseData)
	{
		Curse_MsgData data = (Curse_MsgData)baseData;
		
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;		
		Look(data.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.CURSE;
		ChangeState((int)eState.Curse);
	}
	
	// state handler
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);
	}
	
	public override void ItemSkillBuff_Enter(StateParam param)
	{
		base.ItemSkillBuff_Enter(param);
		
		// Buff and debuff item skills add the same entry sound on top of the base entry.
		SndManager.PlaySnd(178, gameObject);
	}
	
	public override void ItemSkillDebuff_Enter(StateParam param)
	{
		base.ItemSkillDebuff_Enter(param);
		
		SndManager.PlaySnd(178, gameObject);
	}
	
	public override void ItemSkillAttack_Enter(StateParam param)
	{
		base.ItemSkillAttack_Enter(param);
		
		SndManager.PlaySnd(78, gameObject);
		
		if(m_Ctrl.IsAwake() == true)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_EnergyBall");
			
			Vector3 moveDir = Vector3.zero;
			// The camera target is pushed against the facing on z and mirrored on x. Facing (0.6,
			// 0, 0.8) gives moveDir (-0.6, 0, -1) and a force of (-300, 0, -500).
			if(m_Direction.z >= 0.0f)	moveDir.z = -1.0f;
			else						moveDir.z = 1.0f;
			moveDir.x = -m_Direction.x;
			ObjectManager.m_MainCamTarget.rigidbody.AddForce(moveDir * 500.0f);
		}
	}
	
	public override void PetSkill_Enter(StateParam param)
	{
		base.PetSkill_Enter(param);
		
		SndManager.PlaySnd(84, gameObject);
	}
	
	public void EnergyBall_Enter(StateParam param)
	{
		PlayAni("Skill1", 0.0f, true, 1.0f);
		
		GameObject eff = FxManager.PlayEff(63, gameObject.transform.position, 0.0f);
		// The cast effect is reparented under the parent of m_TrailEffs[0] with zero local offset
		// and rotation, so it follows that node. m_TrailEffs needs at least one entry.
		eff.transform.parent = m_TrailEffs[0].transform.parent;
		eff.transform.localPosition = Vector3.zero;
		eff.transform.localRotation = Quaternion.identity;
		
		// Under ActiveSkillEx the cast voice is fixed. Otherwise one of two voices is picked with
		// equal chance.
		if(m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd(79, gameObject);
		}
		else
		{
			int randValue = Random.Range(0, 2);
			if(randValue == 0)	SndManager.PlaySnd(79, gameObject);
			else				SndManager.PlaySnd(103, gameObject);
		}
		
		FxManager.PlayEff(104, gameObject.transform.position, 0.0f);
		
		if(m_Ctrl.IsAwake() == true)
		{
			if(m_Ctrl.IsSpawedTeamObj() == false)
				ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_EnergyBall");
			
			WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
			// OnEnergyBallStart runs at state entry. The projectile itself is sent later by
			// OnEnergyBallShoot at Skill1's hit event.
			ctrl.OnEnergyBallStart();
		}
	}
	
	public void EnergyBall_Update(float delta)
	{
		m_StateTimer += delta;
	}
	
	public void PoisonBall_Enter(StateParam param)
	{
		PlayAni("Skill1", 0.0f, true, 1.0f);
		
		GameObject eff = FxManager.PlayEff(64, gameObject.transform.position, 0.0f);
		eff.transform.parent = m_TrailEffs[0].transform.parent;
		eff.transform.localPosition = Vector3.zero;
		eff.transform.localRotation = Quaternion.identity;
		
		if(m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd(79, gameObject);
		}
		else
		{
			int randValue = Random.Range(0, 2);
			if(randValue == 0)	SndManager.PlaySnd(79, gameObject);
			else				SndManager.PlaySnd(104, gameObject);
		}
		
		FxManager.PlayEff(104, gameObject.transform.position, 0.0f);
		
		if(m_Ctrl.IsAwake() == true)
		{
			if(m_Ctrl.IsSpawedTeamObj() == false)
				ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_EnergyBall");
			
			WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
			// Same flow as EnergyBall: the start call happens now and OnPoisonBallShoot follows at
			// the hit event.
			ctrl.OnPoisonBallStart();
		}
	}
	
	public void PoisonBall_Update(float delta)
	{
		m_StateTimer += delta;
	}
	
	public void Meteo_Enter(StateParam param)
	{
		PlayAni("Skill5", 0.0f, true, 1.0f);
		
		FxManager.PlayEff(53, m_Weapon.transform.position, 4.0f);
		
		if(m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd(74, gameObject);
		}
		else
		{
			int randValue = Random.Range(0, 2);
			if(randValue == 0)	SndManager.PlaySnd(80, gameObject);
			else				SndManager.PlaySnd(105, gameObject);
		}
		SndManager.PlaySnd(10, gameObject);
		
		FxManager.PlayEff(104, gameObject.transform.position, 0.0f);
		
		if(m_Ctrl.IsAwake() == true)
		{
			if(m_Ctrl.IsSpawedTeamObj() == false)
			{
				Vector3 moveDir = Vector3.zero;
				// The camera target gets a push of 500 along x, signed by the facing's x. Facing x
				// of -0.3 gives -500.
				if(m_Direction.x >= 0.0f)	moveDir.x = 1.0f;
				else						moveDir.x = -1.0f;
				moveDir.z = -moveDir.z;
				ObjectManager.m_MainCamTarget.rigidbody.AddForce(moveDir * 500.0f);
				
				ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Meteo");
			}
			
			WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
			// OnMeteoStart runs at entry; OnMeteoShoot follows at Skill5's hit time.
			ctrl.OnMeteoStart();
		}
	}
	
	public void Meteo_Update(float delta)
	{
		m_StateTimer += delta;
	}
	
	public void ThunderStorm_Enter(StateParam param)
	{
		PlayAni("Skill6", 0.0f, true, 1.0f);
		
		if(m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd(79, gameObject);
		}
		else
		{
			int randValue = Random.Range(0, 2);
			if(randValue == 0)	SndManager.PlaySnd(81, gameObject);
			else				SndManager.PlaySnd(106, gameObject);
		}
		SndManager.PlaySnd(10, gameObject);
		
		// ThunderStorm makes no WizardCtrl call at entry. Its hits come from m_WeaponCol contacts
		// once OnSkillOn enables it.
		if(m_Ctrl.IsAwake() == true && m_Ctrl.IsSpawedTeamObj() == false)
		{
			Vector3 moveDir = Vector3.zero;
			if(m_Direction.x >= 0.0f)	moveDir.x = 1.0f;
			else						moveDir.x = -1.0f;
			moveDir.z = -moveDir.z;
			ObjectManager.m_MainCamTarget.rigidbody.AddForce(moveDir * 500.0f);
			
			ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_ThunderStorm");
		}
	}
	
	public void ThunderStorm_Update(float delta)
	{
		m_StateTimer += delta;
	}
	
	public void Blizzard_Enter(StateParam param)
	{
		PlayAni("Skill3", 0.0f, true, 1.0f);
		
		if(m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd(74, gameObject);
		}
		else
		{
			int randValue = Random.Range(0, 2);
			if(randValue == 0)	SndManager.PlaySnd(83, gameObject);
			else				SndManager.PlaySnd(107, gameObject);
		}
		SndManager.PlaySnd(10, gameObject);
		
		FxManager.PlayEff(104, gameObject.transform.position, 0.0f);
		
		if(m_Ctrl.IsAwake() == true)
		{
			if(m_Ctrl.IsSpawedTeamObj() == false)
			{
				Vector3 moveDir = Vector3.zero;
				if(m_Direction.x >= 0.0f)	moveDir.x = 1.0f;
				else						moveDir.x = -1.0f;
				moveDir.z = -moveDir.z;
				ObjectManager.m_MainCamTarget.rigidbody.AddForce(moveDir * 500.0f);
				
				ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_PowerSlash");
			}
			
			WizardCtrl ctrl = (WizardCtrl)m_Ctrl;
			// OnBlizzardStart runs now. Damage comes later, when m_BulletWeaponCol contacts are
			// routed to OnBlizzardHit.
			ctrl.OnBlizzardStart();
		}
	}
	
	public void Blizzard_Update(float delta)
	{
		m_StateTimer += delta;
	}
	
	public void Heal_Enter(StateParam param)
	{
		// Heal, BlessCircle and Curse all play Skill7 and differ only in voice, which is fixed
		// when the trigger type is ActiveSkillEx.
		PlayAni("Skill7", 0.0f, true, 1.0f);
		
		if(m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd(74, gameObject);
		}
		else
		{
			SndManager.PlaySnd(82, gameObject);
		}
	}
	
	public void Heal_Update(float delta)
	{
		m_StateTimer += delta;
	}
	
	public void BlessCircle_Enter(StateParam param)
	{
		PlayAni("Skill7", 0.0f, true, 1.0f);
		
		if(m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd(79, gameObject);
		}
		else
		{
			SndManager.PlaySnd(108, gameObject);
		}
	}
	
	public void BlessCircle_Update(float delta)
	{
		m_StateTimer += delta;
	}
	
	public void Curse_Enter(StateParam param)
	{
		PlayAni("Skill7", 0.0f, true, 1.0f);
		
		if(m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd(79, gameObject);
		}
		else
		{
			SndManager.PlaySnd(84, gameObject);
		}
	}
	
	public void Curse_Update(float delta)
	{
		m_StateTimer += delta;
	}
	
	public void IntroActionReady_Enter(StateParam param)
	{
		// Plays CutScene1. The Update for this state is empty, so the state holds until something
		// calls ChangeState.
		PlayAni("CutScene1", 0.2f, false, 1.0f);
	}

	public void IntroActionReady_Update(float delta)
	{
	}
	
	public void IntroAction1_Enter(StateParam param)
	{
	}
	
	public void IntroAction1_Update(float delta)
	{
		// Moves to IntroAction2 in the first frame where the accumulated m_StateTimer reaches 1.0.
		m_StateTimer += delta;
		if(m_StateTimer >= 1.0f)
		{
			ChangeState((int)eState.IntroAction2);
		}
	}
	
	public void IntroAction2_Enter(StateParam param)
	{
		SndManager.PlaySnd(24, gameObject);
		FxManager.PlayHeroSkillEff();

		// Time.timeScale 0.1 slows the whole game until OnIntroActionHit_1 restores it. The camera
		// is found by the MainCamObj tag and must carry SelectHeroCamera, or these calls
		// dereference null.
		Time.timeScale = 0.1f;
		PlayAni("CutScene2", 0.0f, true, 1.0f);
		
		GameObject camObj = GameObject.FindWithTag("MainCamObj");
		SelectHeroCamera cam = camObj.GetComponent<SelectHeroCamera>();
		cam.PlayCamAni("Ani_CAM_SelectWizard_002", 0.0f);
	}
	
	public void IntroAction2_Update(float delta)
	{
		m_StateTimer += delta;
		// After 0.5 of m_StateTimer the chain moves to IntroAction3, and the return ends this
		// update.
		if(m_StateTimer >= 0.5f)
		{
			ChangeState((int)eState.IntroAction3);
			return;
		}
	}
	
	public void IntroAction3_Enter(StateParam param)
	{
		// When the character select scene exists, it is told this job's intro has ended. Outside
		// that scene the call is skipped, and the hero blends to Idle either way.
		CharacterSelectScene pScene = PlayHelper.GetCharSelectScene();
		if(pScene != null)
		{
			pScene.OnEndHeroIntroAction(GetJobT());
		}
		
		PlayAni("Idle", 0.2f, false, 1.0f);
	}
	
	public void IntroAction3_Update(float delta)
	{
	}
	
}

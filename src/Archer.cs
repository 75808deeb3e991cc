/*
 * Drives the archer hero's skills, animation-timed hits and effects on top of the shared hero
 * base. Init ties named animation clips to event methods at fixed clip times, registers eight
 * skill states and four intro cut-scene states, and maps network commands to the OnMsg_ handlers.
 * A handler snaps position and facing from its message, stores the skill id and changes state. The
 * state's Enter starts a clip, and that clip's events (OnSkillOn, OnSkillMoveStart,
 * OnSkillSlowStart and their pairs) then play effects, push the body and switch weapon colliders
 * on and off. Collider contacts arrive in OnTriggerEnter, which passes hits to ArcherCtrl only
 * while the controller is awake. The two shower states share one timer, one effect handle and one
 * list of targets already hit.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every state query and capability override below answers only for the archer's own skill states
/// and hands all other states to _BaseHero.
/// </summary>
public class Archer : _BaseHero
{
	/// <summary>
	/// These values are cast to int and stored in the same m_CurState as the
	/// EnumDefine.eStateDefine values (OnTriggerEnter compares it against both), so the numbers
	/// must stay distinct from those.
	/// </summary>
	public enum eState
	{
		MultiShot = 35,
		ArrowShower = 36,
		ExitShot = 37,
		PhoenixBomb = 38,
		LeopardTech = 39,
		FlameShot = 40,
		HailShower = 41,
		MedusaBomb = 42,
		
		/// <summary>
		/// Cut-scene states run as a timed chain: IntroAction1 moves to IntroAction2 once
		/// m_StateTimer reaches 1.0 s, and IntroAction2 moves to IntroAction3 once it reaches 0.5
		/// s.
		/// </summary>
		IntroActionReady = 43,
		IntroAction1 = 44,
		IntroAction2 = 45,
		IntroAction3 = 46,
	}

	/// <summary>
	/// Spawn point for arrow, shot and ready effects; OnAttackReady also parents its effect to this
	/// transform so the effect follows it.
	/// </summary>
	public GameObject						m_ArrowPos;

	/// <summary>
	/// Seconds since the shower collider was last toggled; both shower messages reset it to 0 and
	/// the shower Updates flip the collider each time it passes 0.3 s.
	/// </summary>
	protected float							m_ArrowShowerTimer = 0;
	/// <summary>
	/// Handle to the looping effect of whichever shower is active; the Turn messages re-aim it and
	/// the shower Exit methods stop it.
	/// </summary>
	protected GameObject					m_ArrowShowerEff = null;

	/// <summary>
	/// Targets already reported in the current shower window; it is cleared when a shower starts
	/// and again each time the bullet collider switches back on, so each target counts at most once
	/// per window.
	/// </summary>
	protected List<GameObject>				m_ShowerAttackedObjs = new List<GameObject>();
	
	//---------------------------------------------------------------------------------------------------
	// for all
	public override void Init(int uid)
	{
		// m_JobT is read later in this method to index HeroDefine.m_ItemSkillHitTimes, so it has
		// to be set first.
		m_JobT = EnumDefine.JobT.AC;
		base.Init(uid);
		
		// Fixed row index for the combo tables below; the item-skill hit table further down is
		// indexed by (int)m_JobT instead.
		int jobIdx = 1;
		
		// Footstep events at two points of the Move clip.
		RegistAniEvt("Move", "OnRunLeft", 0.26f);
		RegistAniEvt("Move", "OnRunRight", 0.46f);
		
		// OnWakeEnd is placed at the clip's full length, so it fires as Wake finishes.
		RegistAniEvt("Wake", "OnWakeEnd", m_FBX.animation.GetClip("Wake").length);
		
		// The bound is inclusive, so a table maximum of 4 registers Combo1 through Combo5. Each
		// clip gets OnAttackEnd at its own length and OnAttackOn at the hit time from
		// m_AttackHits.
		for (int i = 0; i <= HeroDefine.m_AttackIdxMaxs[jobIdx]; ++i)
		{
			string strAttackName = "Combo" + (i + 1).ToString();
			RegistAniEvt(strAttackName, "OnAttackEnd", m_FBX.animation.GetClip(strAttackName).length);
			RegistAniEvt(strAttackName, "OnAttackOn", HeroDefine.m_AttackHits[jobIdx, i]);
			
			// Only the final combo clip gets the 0.3 s ready effect.
			if (i == HeroDefine.m_AttackIdxMaxs[jobIdx])
			{
				RegistAniEvt(strAttackName, "OnAttackReady", 0.3f);
			}
		}

		// Item-skill events are registered only when the model actually has the clip; for a
		// missing clip, GetClip returns null and both registrations are skipped.
		int itemSkillIdx = (int)EnumDefine.ItemSkillTrigType.Potion;
		if (m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[itemSkillIdx]) != null)
		{
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillOn", HeroDefine.m_ItemSkillHitTimes[(int)m_JobT, itemSkillIdx]);
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillEnd", m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[itemSkillIdx]).length);
		}
		
		// The ActiveSkillEx clip also gets a slow window (1.5–1.55 s) followed by a backward move
		// window (1.6–1.83 s); the ItemSkill branches of OnSkillSlowStart and OnSkillMoveStart
		// handle these.
		itemSkillIdx = (int)EnumDefine.ItemSkillTrigType.ActiveSkillEx;
		if (m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[itemSkillIdx]) != null)
		{
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillOn", HeroDefine.m_ItemSkillHitTimes[(int)m_JobT, itemSkillIdx]);
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillEnd", m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[itemSkillIdx]).length);
			
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillSlowStart", 1.5f);
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillSlowEnd", 1.55f);
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillMoveStart", 1.6f);
			RegistAniEvt(HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillMoveEnd", 1.83f);
		}
		
		// Skill1 is shared by MultiShot and FlameShot. The slow window (0.92–1.0 s) comes before
		// the hit at 1.13 s, and the backward push runs from 1.26 to 1.56 s.
		RegistAniEvt("Skill1", "OnSkillEnd", m_FBX.animation.GetClip("Skill1").length);
		RegistAniEvt("Skill1", "OnSkillMoveStart", 1.26f);
		RegistAniEvt("Skill1", "OnSkillMoveEnd", 1.56f);
		RegistAniEvt("Skill1", "OnSkillOn", 1.13f);
		
		RegistAniEvt("Skill1", "OnSkillSlowStart", 0.92f);
		RegistAniEvt("Skill1", "OnSkillSlowEnd", 1.0f);
		
		// Skill2 gets four OnSkillOn events and no OnSkillEnd. Each one spawns one random arrow or
		// hail effect through the shower branch of OnSkillOn, and the shower states end by timer
		// in their Update methods instead.
		RegistAniEvt("Skill2", "OnSkillOn", 0.13f);
		RegistAniEvt("Skill2", "OnSkillOn", 0.10f);
		RegistAniEvt("Skill2", "OnSkillOn", 0.07f);
		RegistAniEvt("Skill2", "OnSkillOn", 0.03f);
		
		// ExitShot opens its radius collider at 0.73 s (OnSkillOn) and closes it at 0.93 s
		// (OnSkillOff), which gives a 0.2 s hit window in clip time.
		RegistAniEvt("Skill3", "OnSkillEnd", m_FBX.animation.GetClip("Skill3").length);
		RegistAniEvt("Skill3", "OnSkillMoveStart", 0.8f);
		RegistAniEvt("Skill3", "OnSkillMoveEnd", 1.5f);
		RegistAniEvt("Skill3", "OnSkillOn", 0.73f);
		RegistAniEvt("Skill3", "OnSkillOff", 0.93f);
		RegistAniEvt("Skill3", "OnAttackReady", 0.4f);
		
		// LeopardTech's hit comes at 1.73 s, well after the backward move window ends at 0.8 s.
		RegistAniEvt("Skill4", "OnSkillEnd", m_FBX.animation.GetClip("Skill4").length);
		RegistAniEvt("Skill4", "OnSkillMoveStart", 0.23f);
		RegistAniEvt("Skill4", "OnSkillMoveEnd", 0.8f);
		RegistAniEvt("Skill4", "OnSkillOn", 1.73f);
		RegistAniEvt("Skill4", "OnAttackReady", 1.0f);
		
		// Skill5 serves both PhoenixBomb and MedusaBomb. It has two backward move windows
		// (0.13–0.4 s and 1.4–1.96 s), and the hit at 1.36 s falls just after the slow window ends
		// at 1.26 s.
		RegistAniEvt("Skill5", "OnSkillEnd", m_FBX.animation.GetClip("Skill5").length);
		RegistAniEvt("Skill5", "OnSkillMoveStart", 0.13f);
		RegistAniEvt("Skill5", "OnSkillMoveEnd", 0.4f);
		RegistAniEvt("Skill5", "OnSkillMoveStart", 1.4f);
		RegistAniEvt("Skill5", "OnSkillMoveEnd", 1.96f);
		RegistAniEvt("Skill5", "OnSkillOn", 1.36f);
		
		RegistAniEvt("Skill5", "OnSkillSlowStart", 1.0f);
		RegistAniEvt("Skill5", "OnSkillSlowEnd", 1.26f);
		
		// In the second cut-scene clip, the first event restores normal time scale and the second
		// plays the 2D story effect and a camera shake.
		RegistAniEvt("CutScene2", "OnIntroActionHit_1", 0.1f);
		RegistAniEvt("CutScene2", "OnIntroActionHit_2", 0.4f);
		
		// Each skill state is bound by its int value to Enter/Update/Exit delegates. The Update
		// methods advance m_StateTimer, which ResearchAttEffType reads for its PvP thresholds.
		RegistState((int)eState.MultiShot, new StateFunc.EnterFunc(MultiShot_Enter),
		            													new StateFunc.UpdateFunc(MultiShot_Update));
		
		RegistState((int)eState.ArrowShower, new StateFunc.EnterFunc(ArrowShower_Enter),
									 		 								new StateFunc.UpdateFunc(ArrowShower_Update),
																			new StateFunc.ExitFunc(ArrowShower_Exit));
		
		RegistState((int)eState.ExitShot, new StateFunc.EnterFunc(ExitShot_Enter),
									 		 				new StateFunc.UpdateFunc(ExitShot_Update),
									 		 				new StateFunc.ExitFunc(ExitShot_Exit));
		
		RegistState((int)eState.LeopardTech, new StateFunc.EnterFunc(LeopardTech_Enter), 
						 		 					  new StateFunc.UpdateFunc(LeopardTech_Update));
		
		// PhoenixBomb and MedusaBomb are registered with an Enter only, so no Update here advances
		// m_StateTimer for them.
		RegistState((int)eState.PhoenixBomb, new StateFunc.EnterFunc(PhoenixBomb_Enter));

		RegistState((int)eState.FlameShot, new StateFunc.EnterFunc(FlameShot_Enter),
							 		 		  						  new StateFunc.UpdateFunc(FlameShot_Update));
		
		RegistState((int)eState.HailShower, new StateFunc.EnterFunc(HailShower_Enter),
									 		 								new StateFunc.UpdateFunc(HailShower_Update),
																			new StateFunc.ExitFunc(HailShower_Exit));
		
		RegistState((int)eState.MedusaBomb, new StateFunc.EnterFunc(MedusaBomb_Enter));

		RegistState((int)eState.IntroActionReady, new StateFunc.EnterFunc(IntroActionReady_Enter),
					 	 									new StateFunc.UpdateFunc(IntroActionReady_Update));
		
		RegistState((int)eState.IntroAction1, new StateFunc.EnterFunc(IntroAction1_Enter),
					 	 									new StateFunc.UpdateFunc(IntroAction1_Update));
		
		RegistState((int)eState.IntroAction2, new StateFunc.EnterFunc(IntroAction2_Enter),
					 	 									new StateFunc.UpdateFunc(IntroAction2_Update));

		RegistState((int)eState.IntroAction3, new StateFunc.EnterFunc(IntroAction3_Enter),
					 	 									new StateFunc.UpdateFunc(IntroAction3_Update));
		
		// Each handler casts the incoming BaseMsgData to its own message type, so a command must
		// carry the matching payload class or the cast throws.
		RegistMsgHandler(eCmd.MultiShot, OnMsg_MultiShot);
		RegistMsgHandler(eCmd.ArrowShower, OnMsg_ArrowShower);
		RegistMsgHandler(eCmd.ArrowShowerTurn, OnMsg_ArrowShowerTurn);
		
		RegistMsgHandler(eCmd.ExitShot, OnMsg_ExitShot);
		
		RegistMsgHandler(eCmd.LeopardTech, OnMsg_LeopardTech);
		
		RegistMsgHandler(eCmd.PhoenixBomb, OnMsg_PhoenixBomb);

		RegistMsgHandler(eCmd.FlameShot, OnMsg_FlameShot);
		
		RegistMsgHandler(eCmd.HailShower, OnMsg_HailShower);
		RegistMsgHandler(eCmd.HailShowerTurn, OnMsg_HailShowerTurn);

		RegistMsgHandler(eCmd.MedusaBomb, OnMsg_MedusaBomb);
	}

	public override void Enable(Vector3 pos)
	{
		// The base enable runs first; the move-speed status and the Idle state are then applied on
		// top of it.
		base.Enable(pos);
		
		// Base move speed is taken from the Min field of the global reference entry "MS_AC".
		SetStatusBase(EnumDefine.BaseStatT.MS, FileManager.findGlobalRefFromId("MS_AC").Min);
		
		ChangeState((int)EnumDefine.eStateDefine.Idle);
	}
	
	protected override void RefreshOption()
	{
		// Damage attributes are rewritten only for skills this hero has, since GetSkillInfo
		// returns null for the others and those blocks are skipped.
		base.RefreshOption();
		
		HeroSkillInfo skillInfo = GetSkillInfo(EnumDefine.SkillID.MULTI_SHOT);
		if (skillInfo != null)
		{
			// MultiShot, ExitShot and ArrowShower switch attribute only when their option value is
			// positive; an option of 0 keeps the existing attribute.
			float value = GetStatusOption(EnumDefine.OptT.MF_MS_IC);
			if (value > 0)
			{
				ModifySkillDmgAttType(EnumDefine.SkillID.MULTI_SHOT, EnumDefine.DmgAttT.IC);
			}
		}
		
		skillInfo = GetSkillInfo(EnumDefine.SkillID.EXIT_SHOT);
		if (skillInfo != null)
		{
			float value = GetStatusOption(EnumDefine.OptT.MF_ES_TD);
			if (value > 0)
			{
				ModifySkillDmgAttType(EnumDefine.SkillID.EXIT_SHOT, EnumDefine.DmgAttT.TD);
			}
		}
		
		skillInfo = GetSkillInfo(EnumDefine.SkillID.ARROW_SHOWER);
		if (skillInfo != null)
		{
			float value = GetStatusOption(EnumDefine.OptT.MF_AS_PS);
			if (value > 0)
			{
				ModifySkillDmgAttType(EnumDefine.SkillID.ARROW_SHOWER, EnumDefine.DmgAttT.PS);
			}
		}
		
		// The remaining four skills get a fixed attribute whenever they are owned, with no option
		// check.
		skillInfo = GetSkillInfo(EnumDefine.SkillID.FLAME_SHOT);
		if (skillInfo != null)
		{
			ModifySkillDmgAttType(EnumDefine.SkillID.FLAME_SHOT, EnumDefine.DmgAttT.FR);
		}
		
		skillInfo = GetSkillInfo(EnumDefine.SkillID.MEDUSA_BOMB);
		if (skillInfo != null)
		{
			ModifySkillDmgAttType(EnumDefine.SkillID.MEDUSA_BOMB, EnumDefine.DmgAttT.PS);
		}
		
		skillInfo = GetSkillInfo(EnumDefine.SkillID.HAIL_SHOWER);
		if (skillInfo != null)
		{
			ModifySkillDmgAttType(EnumDefine.SkillID.HAIL_SHOWER, EnumDefine.DmgAttT.IC);
		}
		
		skillInfo = GetSkillInfo(EnumDefine.SkillID.PHOENIX_BOMB);
		if (skillInfo != null)
		{
			ModifySkillDmgAttType(EnumDefine.SkillID.PHOENIX_BOMB, EnumDefine.DmgAttT.FR);
		}
	}

	//---------------------------------------------------------------------------------------------------
	// for character
	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		// During skill states the hit reaction is None, except in PvP after a time threshold. For
		// example, a MultiShot at m_StateTimer 1.0 gives None, and at 1.3 it gives Min. srcType is
		// ignored in every branch here.
		if (m_CurState == (int)eState.MultiShot)
		{
			if (PlayHelper.IsPvPMode() && m_StateTimer > 1.2f)
				return EnumDefine.AttackedEffT.Min;
				
			return EnumDefine.AttackedEffT.None;
		}
		else if (m_CurState == (int)eState.ArrowShower)
		{
			// Both showers return Min at any time in PvP, with no timer threshold.
			if (PlayHelper.IsPvPMode())
				return EnumDefine.AttackedEffT.Min;
				
			return EnumDefine.AttackedEffT.None;
		}
		else if (m_CurState == (int)eState.ExitShot)
		{
			// ExitShot's PvP threshold is 0.8 s, earlier than the 1.2 s used for MultiShot and
			// FlameShot.
			if (PlayHelper.IsPvPMode() && m_StateTimer > 0.8f)
				return EnumDefine.AttackedEffT.Min;
				
			return EnumDefine.AttackedEffT.None;
		}
		else if (m_CurState == (int)eState.LeopardTech)
		{
			// LeopardTech, PhoenixBomb and MedusaBomb return None in every mode.
			return EnumDefine.AttackedEffT.None;
		}
		else if (m_CurState == (int)eState.PhoenixBomb)
		{
			return EnumDefine.AttackedEffT.None;
		}
		else if (m_CurState == (int)eState.FlameShot)
		{
			if (PlayHelper.IsPvPMode() && m_StateTimer > 1.2f)
				return EnumDefine.AttackedEffT.Min;
				
			return EnumDefine.AttackedEffT.None;
		}
		else if (m_CurState == (int)eState.HailShower)
		{
			if (PlayHelper.IsPvPMode())
				return EnumDefine.AttackedEffT.Min;
				
			return EnumDefine.AttackedEffT.None;
		}
		else if (m_CurState == (int)eState.MedusaBomb)
		{
			return EnumDefine.AttackedEffT.None;
		}
		
		// Every non-archer state keeps the base reaction.
		return base.ResearchAttEffType(srcType);
	}
	
	public override bool IsSkillState()
	{
		// True in all eight archer skill states; other states defer to the base.
		if (m_CurState == (int)eState.MultiShot)
    		return true;
    	else if (m_CurState == (int)eState.ArrowShower)
    		return true;
    	else if (m_CurState == (int)eState.ExitShot)
    		return true;
    	else if (m_CurState == (int)eState.LeopardTech)
    		return true;
    	else if (m_CurState == (int)eState.PhoenixBomb)
    		return true;
    	else if (m_CurState == (int)eState.FlameShot)
    		return true;
    	else if (m_CurState == (int)eState.HailShower)
    		return true;
    	else if (m_CurState == (int)eState.MedusaBomb)
    		return true;
    	
		return base.IsSkillState();
	}

	public override bool IsSkillState(EnumDefine.SkillID skillId)
	{
		// Matches only when the requested id and the current state belong to the same skill; for
		// example, MULTI_SHOT while in FlameShot returns the base answer, not true.
		if (skillId == EnumDefine.SkillID.MULTI_SHOT && m_CurState == (int)eState.MultiShot)
    		return true;
    	else if (skillId == EnumDefine.SkillID.ARROW_SHOWER && m_CurState == (int)eState.ArrowShower)
    		return true;
    	else if (skillId == EnumDefine.SkillID.EXIT_SHOT && m_CurState == (int)eState.ExitShot)
    		return true;
    	else if (skillId == EnumDefine.SkillID.LEOPARD_TECH && m_CurState == (int)eState.LeopardTech)
    		return true;
    	else if (skillId == EnumDefine.SkillID.PHOENIX_BOMB && m_CurState == (int)eState.PhoenixBomb)
    		return true;
    	else if (skillId == EnumDefine.SkillID.FLAME_SHOT && m_CurState == (int)eState.FlameShot)
    		return true;
    	else if (skillId == EnumDefine.SkillID.HAIL_SHOWER && m_CurState == (int)eState.HailShower)
    		return true;
    	else if (skillId == EnumDefine.SkillID.MEDUSA_BOMB && m_CurState == (int)eState.MedusaBomb)
    		return true;
    	
		return base.IsSkillState(skillId);
	}

	public override bool IsIronState()
	{
		// All eight skill states report iron state, which pairs with the None reactions from
		// ResearchAttEffType.
		if (m_CurState == (int)eState.MultiShot)
    		return true;
    	else if (m_CurState == (int)eState.ArrowShower)
    		return true;
    	else if (m_CurState == (int)eState.ExitShot)
    		return true;
    	else if (m_CurState == (int)eState.LeopardTech)
    		return true;
    	else if (m_CurState == (int)eState.PhoenixBomb)
    		return true;
    	else if (m_CurState == (int)eState.FlameShot)
    		return true;
    	else if (m_CurState == (int)eState.HailShower)
    		return true;
    	else if (m_CurState == (int)eState.MedusaBomb)
    		return true;
    	
		return base.IsIronState();
	}
	
	public override bool IsPossibleAttacked()
	{
		// No archer-specific rule; the base decides.
		return base.IsPossibleAttacked();
	}

	public override bool IsPossibleSkill()
	{
		// While any archer skill runs, starting another skill is refused.
		if (m_CurState == (int)eState.MultiShot)
    		return false;
    	else if (m_CurState == (int)eState.ArrowShower)
    		return false;
    	else if (m_CurState == (int)eState.ExitShot)
    		return false;
    	else if (m_CurState == (int)eState.LeopardTech)
    		return false;
    	else if (m_CurState == (int)eState.PhoenixBomb)
    		return false;
    	else if (m_CurState == (int)eState.FlameShot)
    		return false;
    	else if (m_CurState == (int)eState.HailShower)
    		return false;
    	else if (m_CurState == (int)eState.MedusaBomb)
    		return false;
    	
		return base.IsPossibleSkill();
	}

	public override bool IsPossibleItemSkill()
	{
		// Item skills are blocked in the same eight states.
		if (m_CurState == (int)eState.MultiShot)
    		return false;
    	else if (m_CurState == (int)eState.ArrowShower)
    		return false;
    	else if (m_CurState == (int)eState.ExitShot)
    		return false;
    	else if (m_CurState == (int)eState.LeopardTech)
    		return false;
    	else if (m_CurState == (int)eState.PhoenixBomb)
    		return false;
    	else if (m_CurState == (int)eState.FlameShot)
    		return false;
    	else if (m_CurState == (int)eState.HailShower)
    		return false;
    	else if (m_CurState == (int)eState.MedusaBomb)
    		return false;
    	
		return base.IsPossibleItemSkill();
	}

	public override bool IsPossiblePetSkill()
	{
		// Pet skills are blocked in the same eight states.
		if (m_CurState == (int)eState.MultiShot)
    		return false;
    	else if (m_CurState == (int)eState.ArrowShower)
    		return false;
    	else if (m_CurState == (int)eState.ExitShot)
    		return false;
    	else if (m_CurState == (int)eState.LeopardTech)
    		return false;
    	else if (m_CurState == (int)eState.PhoenixBomb)
    		return false;
    	else if (m_CurState == (int)eState.FlameShot)
    		return false;
    	else if (m_CurState == (int)eState.HailShower)
    		return false;
    	else if (m_CurState == (int)eState.MedusaBomb)
    		return false;
    	
		return base.IsPossiblePetSkill();
	}

	public override bool IsPossibleMoveTo()
	{
		// Move-to commands are refused during skills, so a skill's position comes only from its
		// message and the move windows.
		if (m_CurState == (int)eState.MultiShot)
    		return false;
    	else if (m_CurState == (int)eState.ArrowShower)
    		return false;
    	else if (m_CurState == (int)eState.ExitShot)
    		return false;
    	else if (m_CurState == (int)eState.LeopardTech)
    		return false;
    	else if (m_CurState == (int)eState.PhoenixBomb)
    		return false;
    	else if (m_CurState == (int)eState.FlameShot)
    		return false;
    	else if (m_CurState == (int)eState.HailShower)
    		return false;
    	else if (m_CurState == (int)eState.MedusaBomb)
    		return false;
    	
		return base.IsPossibleMoveTo();
	}

	public override bool IsPossibleRush()
	{
		// Only the two shower states allow rushing; every other state keeps the base answer.
		if (m_CurState == (int)eState.ArrowShower)
			return true;
		else if (m_CurState == (int)eState.HailShower)
			return true;
			
		return base.IsPossibleRush();
	}
	
	//---------------------------------------------------------------------------------------------------
	// for archer
	protected void PlayArrowEff()
	{
		// Integer Random.Range excludes its upper bound, so this picks effect id 15, 16 or 17.
		int effId = UnityEngine.Random.Range(15, 17+1);
		
		// The spawn offset is m_Direction rotated by a random yaw of up to 80° either way, with a
		// height jitter of ±0.5. The effect is still aimed along the unrotated GetDirection, so
		// arrows scatter in position but fly parallel.
		Quaternion qt = Quaternion.AngleAxis(UnityEngine.Random.Range(-80.0f, 80.0f), Vector3.up);
		Vector3 diff = qt * m_Direction;
		
		Vector3 pos = m_ArrowPos.transform.position + diff;
		pos.y += UnityEngine.Random.Range(-0.5f, 0.5f);

		GameObject arrowEff = FxManager.PlayEff(effId, pos, 0);
		arrowEff.SendMessage("Look", GetDirection());
	}
	
	protected void PlayHailEff()
	{
		// Same scatter as PlayArrowEff, but it picks from ids 67 to 69 inclusive.
		int effId = UnityEngine.Random.Range(67, 69+1);
		
		Quaternion qt = Quaternion.AngleAxis(UnityEngine.Random.Range(-80.0f, 80.0f), Vector3.up);
		Vector3 diff = qt * m_Direction;
		
		Vector3 pos = m_ArrowPos.transform.position + diff;
		pos.y += UnityEngine.Random.Range(-0.5f, 0.5f);

		GameObject arrowEff = FxManager.PlayEff(effId, pos, 0);
		arrowEff.SendMessage("Look", GetDirection());
	}

	protected bool IsShowerAttackedObjs(GameObject enemyObj)
	{
		// Linear scan comparing GameObject references; the list holds only the targets of one
		// window, so it stays short.
		return m_ShowerAttackedObjs.Exists(obj=>obj == enemyObj);
	}
		
	protected void OnTriggerEnter(Collider collision)
	{
		// Contacts with objects on any layer other than 9, 10 or 14 are dropped before any
		// component lookup.
		if (collision.gameObject.layer != 10 &&
			collision.gameObject.layer != 14 &&
			collision.gameObject.layer != 9)
			return;
		
		// Objects without a _BaseCharacter and allies are ignored.
		_BaseCharacter charCtrl = collision.gameObject.GetComponent<_BaseCharacter>();
		if (charCtrl == null)
			return;
		
		if (charCtrl.GetTeamId() == GetTeamId())
			return;

		// 미사일류는 uncountable이라도 적용이 되야 함
		if (charCtrl.IsPossibleAttacked() == false)
			return;

		// Shower hits play the hit sound on every contact. Only the awake controller adds the
		// target to the window list and reports it, so a second contact in the same window makes a
		// sound but does no damage.
		if (m_CurState == (int)eState.ArrowShower)
		{
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SHOWERHIT1, gameObject);
			
			if (m_Ctrl.IsAwake() && 
				IsShowerAttackedObjs(charCtrl.gameObject) == false)
			{
				m_ShowerAttackedObjs.Add(charCtrl.gameObject);
			
				ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
				archerCtrl.OnArrowShowerHit(charCtrl);
			}
		}
		
		// ExitShot, PhoenixBomb and MedusaBomb keep no list, so every trigger entry while the
		// collider is open is reported.
		if (m_CurState == (int)eState.ExitShot && m_Ctrl.IsAwake())
		{
			ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
			archerCtrl.OnExitShotHit(charCtrl);
		}
		
		if (m_CurState == (int)eState.PhoenixBomb && m_Ctrl.IsAwake())
		{
			ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
			archerCtrl.OnPhoenixBombHit(charCtrl);
		}
		
		if (m_CurState == (int)eState.HailShower)
		{
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SHOWERHIT1, gameObject);
			
			if (m_Ctrl.IsAwake() && 
				IsShowerAttackedObjs(charCtrl.gameObject) == false)
			{
				m_ShowerAttackedObjs.Add(charCtrl.gameObject);
				
				ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
				archerCtrl.OnHailShowerHit(charCtrl);
			}
		}
		
		if (m_CurState == (int)eState.MedusaBomb && m_Ctrl.IsAwake())
		{
			ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
			archerCtrl.OnMedusaBombHit(charCtrl);
		}
		
		// Item-skill attack contacts go to the generic hero controller with the current trigger
		// type, not to ArcherCtrl.
		if (m_CurState == (int)EnumDefine.eStateDefine.ItemSkill && m_Ctrl.IsAwake())
		{
			_HeroCtrl heroCtrl = (_HeroCtrl)m_Ctrl;
			heroCtrl.OnItemSkillAttackHit(charCtrl, m_CurItemSkillTrigType);
		}
	}
	
	// for ani event
	public void OnAttackReady()
	{
		// Parenting the ready effect to m_ArrowPos keeps it attached as the animation moves the
		// arrow point.
		GameObject fxObj = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_COMBOREADY, m_ArrowPos.transform.position);
		fxObj.transform.parent = m_ArrowPos.transform;
	}
	
	public void OnAttackOn()
	{
		// The hit sound is looked up by hero id and current combo index.
		SndManager.PlaySnd(HeroDefine.m_AttackSndIds[GetId(), m_CurAttackIdx], gameObject);
		// At combo index 4 the voice plays on a coin flip, Random.Range(0, 2) giving 0 or 1; at
		// other indices it plays every time. A negative voice id means no voice in either case.
		if (m_CurAttackIdx == 4)
		{
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_SHOT, m_ArrowPos.transform.position);
		
			int randNum = UnityEngine.Random.Range(0, 2);
			if (randNum == 0 && HeroDefine.m_AttackVocIds[GetId(), m_CurAttackIdx] >= 0)
			{
				SndManager.PlaySnd(HeroDefine.m_AttackVocIds[GetId(), m_CurAttackIdx], gameObject);
			}
		}
		else
		{
			if (HeroDefine.m_AttackVocIds[GetId(), m_CurAttackIdx] >= 0)
			{
				SndManager.PlaySnd(HeroDefine.m_AttackVocIds[GetId(), m_CurAttackIdx], gameObject);
			}
		}
		
		// Only the awake controller triggers the actual shot; the camera shake for index 4
		// additionally needs IsSpawedTeamObj to be false.
		if (m_Ctrl.IsAwake())
		{
			if (m_CurAttackIdx == 4 && m_Ctrl.IsSpawedTeamObj() == false)
			{
				ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY_Small");
			}
		
			ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
			archerCtrl.OnAttackShoot(m_CurAttackIdx);
		}
	}

	public void OnSkillMoveStart()
	{
		float forwardSpeed = 0;
		
		// The ItemSkill state is checked first, so its −30 push wins over whatever skill id is
		// left in m_CurSkillId.
		if (m_CurState == (int)EnumDefine.eStateDefine.ItemSkill)
		{
			forwardSpeed = -30.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.MULTI_SHOT)
		{
			m_DustEff.Play();
			forwardSpeed = -15.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.EXIT_SHOT)
		{
			forwardSpeed = -10.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.LEOPARD_TECH)
		{
			forwardSpeed = -10.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.PHOENIX_BOMB)
		{
			forwardSpeed = -15.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.FLAME_SHOT)
		{
			m_DustEff.Play();
			forwardSpeed = -15.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.MEDUSA_BOMB)
		{
			forwardSpeed = -15.0f;
		}
		
		// Speeds are negative, so the hero is pushed backward. For example, facing (0,0,1) with
		// MultiShot gives velocity (0,0,−15). Showers match no branch, so their velocity becomes
		// zero.
		gameObject.rigidbody.velocity = GetDirection() * forwardSpeed;
	}

	public void OnSkillMoveEnd()
	{
		// Closes any move window: the dust effect stops and the body halts, whichever skill opened
		// the window.
		m_DustEff.Stop();
	
		gameObject.rigidbody.velocity = Vector3.zero;
	}

	public void OnSkillOn()
	{
		// The state branches come first; only outside the three item-skill states does the stored
		// skill id choose the effect.
		if (m_CurState == (int)EnumDefine.eStateDefine.SelfItemSkillBuff)
		{
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_ITEMSELFBUFF, gameObject.transform.position);
			
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_PL_SKILLBUFF, gameObject);
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_PL_USEITEM2, gameObject);
			
			if (m_Ctrl.IsAwake())
			{
				_HeroCtrl heroCtrl = (_HeroCtrl)m_Ctrl;
				heroCtrl.OnItemSkillBuffHit(m_CurItemSkillTrigType);
			}
		}
		else if (m_CurState == (int)EnumDefine.eStateDefine.SelfItemSkillDebuff)
		{
			FxManager.PlayStoryEff((int)EnumDefine.eStoryFxDefine.STORY_MATHIASLASTSKILL, gameObject.transform.position);
			
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_PL_SPECIALATTACK3, gameObject);
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_PL_USEITEM2, gameObject);
			
			if (m_Ctrl.IsAwake())
			{
				_HeroCtrl heroCtrl = (_HeroCtrl)m_Ctrl;
				heroCtrl.OnItemSkillDebuffHit(m_CurItemSkillTrigType);
			}
		}
		else if (m_CurState == (int)EnumDefine.eStateDefine.ItemSkill)
		{
			GameObject fxObj = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AGENTSKILL_EX, gameObject.transform.position, 0.6f);
			fxObj.SendMessage("Look", GetDirection());
			
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_MS2, gameObject);
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_PL_USEITEM1, gameObject);
			
			if (m_Ctrl.IsAwake())
			{
				// The item-skill weapon collider is enabled only on the awake controller, so only
				// that side produces OnItemSkillAttackHit calls.
				m_ItemSkillWeaponCol.enabled = true;
				
				if (m_Ctrl.IsSpawedTeamObj() == false)
				{
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
				}
			}
		}
		else if (m_CurSkillId == EnumDefine.SkillID.MULTI_SHOT)
		{
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_SHOT, m_ArrowPos.transform.position);
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_MS1, gameObject);
		
			if (m_Ctrl.IsAwake())
			{
				ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
				archerCtrl.OnMultiShotShoot();
				
				if (m_Ctrl.IsSpawedTeamObj() == false)
				{
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
				}
			}
		}
		else if (m_CurSkillId == EnumDefine.SkillID.ARROW_SHOWER)
		{
			// Each Skill2 OnSkillOn event spawns one scattered arrow; the damage comes from the
			// timer-toggled bullet collider, not from here.
			PlayArrowEff();
		}
		else if (m_CurSkillId == EnumDefine.SkillID.EXIT_SHOT)
		{
			GameObject gustObj = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_GUST, gameObject.transform.position);
			gustObj.SendMessage("Look", GetDirection());
			
			HeroSkillInfo skillInfo = GetSkillInfo(EnumDefine.SkillID.EXIT_SHOT);
			// The extra team-option effect shows only when RefreshOption has switched ExitShot to
			// the TD attribute.
			if (skillInfo != null && skillInfo.dmgAttType == EnumDefine.DmgAttT.TD)
			{
				FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_TeamOption1, gameObject.transform.position);
			}
			
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_SHOT, m_ArrowPos.transform.position);
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_ES1, gameObject);
		
			if (m_Ctrl.IsAwake())
			{
				// The weapon collider radius comes from the range carried by the ExitShot message;
				// OnSkillOff closes it 0.2 s later in clip time.
				m_WeaponCol.enabled = true;
				m_WeaponCol.radius = m_CurSkillRange;
			
				if (m_Ctrl.IsSpawedTeamObj() == false)
				{
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
				}
			}
		}
		else if (m_CurSkillId == EnumDefine.SkillID.LEOPARD_TECH)
		{
			Vector3 pos = gameObject.transform.position;
			pos.y += 2.5f;
		
			// The buff effect is placed 2.5 units up and 3 units ahead of the hero.
			GameObject gustObj = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_ITEMSELFBUFF, pos + GetDirection() * 3);
			gustObj.SendMessage("Look", GetDirection());
			
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_SHOT, m_ArrowPos.transform.position);
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_PL_SKILLBUFF, gameObject);
		
			if (m_Ctrl.IsAwake())
			{
				ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
				archerCtrl.OnLeopardTechHit();
			
				if (m_Ctrl.IsSpawedTeamObj() == false)
				{
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
				}
			}
		}
		else if (m_CurSkillId == EnumDefine.SkillID.PHOENIX_BOMB)
		{
			GameObject bombObj = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_PB, gameObject.transform.position);
			bombObj.SendMessage("Look", GetDirection());
			
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_SHOT, m_ArrowPos.transform.position);
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_PB, gameObject);
		
			if (m_Ctrl.IsAwake())
			{
				// The bullet collider is widened to 10 on x for the bomb, against 1.5 for the
				// showers; both bombs use this same width.
				m_BulletWeaponCol.enabled = true;
				Vector3 size = m_BulletWeaponCol.size;
				size.x = 10.0f;
				m_BulletWeaponCol.size = size;
				
				if (m_Ctrl.IsSpawedTeamObj() == false)
				{
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
				}
			}
		}
		else if (m_CurSkillId == EnumDefine.SkillID.FLAME_SHOT)
		{
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_SHOT, m_ArrowPos.transform.position);
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_MS1, gameObject);
		
			if (m_Ctrl.IsAwake())
			{
				ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
				archerCtrl.OnFlameShotShoot();
				
				if (m_Ctrl.IsSpawedTeamObj() == false)
				{
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
				}
			}
		}
		else if (m_CurSkillId == EnumDefine.SkillID.HAIL_SHOWER)
		{
			PlayHailEff();
		}
		else if (m_CurSkillId == EnumDefine.SkillID.MEDUSA_BOMB)
		{
			GameObject bombObj = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_MB_MA_PB, gameObject.transform.position);
			bombObj.SendMessage("Look", GetDirection());
			
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_SHOT, m_ArrowPos.transform.position);
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_MA_PB, gameObject);
		
			if (m_Ctrl.IsAwake())
			{
				m_BulletWeaponCol.enabled = true;
				Vector3 size = m_BulletWeaponCol.size;
				size.x = 10.0f;
				m_BulletWeaponCol.size = size;
				
				if (m_Ctrl.IsSpawedTeamObj() == false)
				{
					ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
				}
			}
		}
	}
	
	public void OnSkillOff()
	{
		m_WeaponCol.enabled = false;
		m_BulletWeaponCol.enabled = false;
	}
	
	public void OnSkillSlowStart()
	{
		if (m_CurState == (int)EnumDefine.eStateDefine.ItemSkill)
		{
			string aniName = HeroDefine.m_ItemSkillAniNames[(int)m_CurItemSkillTrigType];
			// At speed 0.2 the clip runs five times slower; Skill1's 0.92–1.0 s window, 0.08 s of
			// clip time, takes about 0.4 s to play.
			m_FBX.animation[aniName].speed = 0.2f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.MULTI_SHOT)
		{
			m_FBX.animation["Skill1"].speed = 0.2f;
			// Multi and flame shots also show the ready effect at the arrow point when the
			// slowdown begins.
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_COMBOREADY, m_ArrowPos.transform.position);
		}
		else if (m_CurSkillId == EnumDefine.SkillID.EXIT_SHOT)
		{
			m_FBX.animation["Skill3"].speed = 0.2f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.LEOPARD_TECH)
		{
			m_FBX.animation["Skill4"].speed = 0.2f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.PHOENIX_BOMB)
		{
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_PBREADY, m_ArrowPos.transform.position);
			m_FBX.animation["Skill5"].speed = 0.2f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.FLAME_SHOT)
		{
			m_FBX.animation["Skill1"].speed = 0.2f;
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_COMBOREADY, m_ArrowPos.transform.position);
		}
		else if (m_CurSkillId == EnumDefine.SkillID.MEDUSA_BOMB)
		{
			FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_MB_MA_PBREADY, m_ArrowPos.transform.position);
			m_FBX.animation["Skill5"].speed = 0.2f;
		}
	}
	
	public void OnSkillSlowEnd()
	{
		if (m_CurState == (int)EnumDefine.eStateDefine.ItemSkill)
		{
			string aniName = HeroDefine.m_ItemSkillAniNames[(int)m_CurItemSkillTrigType];
			// Puts the clip selected by the same state and skill checks back to normal speed,
			// undoing OnSkillSlowStart.
			m_FBX.animation[aniName].speed = 1.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.MULTI_SHOT)
		{
			m_FBX.animation["Skill1"].speed = 1.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.EXIT_SHOT)
		{
			m_FBX.animation["Skill3"].speed = 1.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.LEOPARD_TECH)
		{
			m_FBX.animation["Skill4"].speed = 1.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.PHOENIX_BOMB)
		{
			m_FBX.animation["Skill5"].speed = 1.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.FLAME_SHOT)
		{
			m_FBX.animation["Skill1"].speed = 1.0f;
		}
		else if (m_CurSkillId == EnumDefine.SkillID.MEDUSA_BOMB)
		{
			m_FBX.animation["Skill5"].speed = 1.0f;
		}
	}
	
	public void OnIntroActionHit_1()
	{
		// Restores the normal time scale, undoing the 0.1 set in IntroAction2_Enter.
		Time.timeScale = 1;
	}
	
	public void OnIntroActionHit_2()
	{
		// Second cut-scene beat: story overlay, select sound and camera shake, all unconditional.
		FxManager.PlayStoryEff2D((int)EnumDefine.eStoryFxDefine.STORY_ARCHERLASTSKILL);
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_SELECT_SKILL3, gameObject);
		
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	//---------------------------------------------------------------------------------------------------
	public void OnMsg_MultiShot(BaseMsgData baseData)
	{
		MultiShot_MsgData msgData = (MultiShot_MsgData)baseData;
		
		// Every skill message resets position, stops the body and faces the sent direction before
		// the state change, so the state's Enter starts from the sender's pose.
		gameObject.transform.position = msgData.pos.Get();
		
		gameObject.rigidbody.velocity = Vector3.zero;
		
		Look(msgData.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.MULTI_SHOT;
		ChangeState((int)eState.MultiShot);
	}
	
	public void OnMsg_ArrowShower(BaseMsgData baseData)
	{
		ArrowShower_MsgData msgData = (ArrowShower_MsgData)baseData;
		
		gameObject.transform.position = msgData.pos.Get();
		
		gameObject.rigidbody.velocity = Vector3.zero;
		
		Look(msgData.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.ARROW_SHOWER;
		// The shower's length comes from the message, and the toggle timer and move direction
		// start from zero.
		m_CurSkillTimeMax = msgData.timeMax;
		
		m_MoveDirection = Vector3.zero;
		m_ArrowShowerTimer = 0;
		
		ChangeState((int)eState.ArrowShower);
	}

	public void OnMsg_ArrowShowerTurn(BaseMsgData baseData)
	{
		// A turn that arrives after the shower has ended is dropped.
		if (GetCurState() != (int)eState.ArrowShower)
			return;
	
		ArrowShowerTurn_MsgData msgData = (ArrowShowerTurn_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();
		// A zero turnDir clears movement and falls back to the message's base dir for facing; a
		// nonzero one turns both the hero and the shower effect toward it.
		m_MoveDirection = msgData.turnDir.Get();
		
		if (msgData.turnDir.Get() != Vector3.zero)
		{
			Look(msgData.turnDir.Get());
			if (m_ArrowShowerEff)
				m_ArrowShowerEff.SendMessage("Look", msgData.turnDir.Get());
		}
		else
		{
			Look(msgData.dir.Get());
			if (m_ArrowShowerEff)
				m_ArrowShowerEff.SendMessage("Look", msgData.dir.Get());
		}
	}

	public void OnMsg_ExitShot(BaseMsgData baseData)
	{
		ExitShot_MsgData msgData = (ExitShot_MsgData)baseData;
		
		gameObject.transform.position = msgData.pos.Get();

		gameObject.rigidbody.velocity = Vector3.zero;

		Look(msgData.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.EXIT_SHOT;
		// Stored for OnSkillOn, which uses it as the weapon collider radius.
		m_CurSkillRange = msgData.range;
		ChangeState((int)eState.ExitShot);
	}

	public void OnMsg_LeopardTech(BaseMsgData baseData)
	{
		LeopardTech_MsgData msgData = (LeopardTech_MsgData)baseData;
		
		gameObject.transform.position = msgData.pos.Get();

		gameObject.rigidbody.velocity = Vector3.zero;

		Look(msgData.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.LEOPARD_TECH;
		ChangeState((int)eState.LeopardTech);
	}
	
	public void OnMsg_PhoenixBomb(BaseMsgData baseData)
	{
		PhoenixBomb_MsgData msgData = (PhoenixBomb_MsgData)baseData;
		
		gameObject.transform.position = msgData.pos.Get();

		gameObject.rigidbody.velocity = Vector3.zero;

		Look(msgData.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.PHOENIX_BOMB;
		ChangeState((int)eState.PhoenixBomb);
	}

	public void OnMsg_FlameShot(BaseMsgData baseData)
	{
		FlameShot_MsgData msgData = (FlameShot_MsgData)baseData;
		
		gameObject.transform.position = msgData.pos.Get();

		gameObject.rigidbody.velocity = Vector3.zero;

		Look(msgData.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.FLAME_SHOT;
		ChangeState((int)eState.FlameShot);
	}

	public void OnMsg_HailShower(BaseMsgData baseData)
	{
		HailShower_MsgData msgData = (HailShower_MsgData)baseData;
		
		// Same setup as ArrowShower: position, stop, facing, duration from the message and reset
		// timers.
		gameObject.transform.position = msgData.pos.Get();
		
		gameObject.rigidbody.velocity = Vector3.zero;
		
		Look(msgData.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.HAIL_SHOWER;
		m_CurSkillTimeMax = msgData.timeMax;
		
		m_MoveDirection = Vector3.zero;
		m_ArrowShowerTimer = 0;
		
		ChangeState((int)eState.HailShower);
	}
	
	public void OnMsg_HailShowerTurn(BaseMsgData baseData)
	{
		// Ignored unless HailShower is the current state; otherwise it behaves like the
		// ArrowShower turn.
		if (GetCurState() != (int)eState.HailShower)
			return;
	
		HailShowerTurn_MsgData msgData = (HailShowerTurn_MsgData)baseData;

		gameObject.transform.position = msgData.pos.Get();
		m_MoveDirection = msgData.turnDir.Get();
		
		if (msgData.turnDir.Get() != Vector3.zero)
		{
			Look(msgData.turnDir.Get());
			if (m_ArrowShowerEff)
				m_ArrowShowerEff.SendMessage("Look", msgData.turnDir.Get());
		}
		else
		{
			Look(msgData.dir.Get());
			if (m_ArrowShowerEff)
				m_ArrowShowerEff.SendMessage("Look", msgData.dir.Get());
		}
	}

	public void OnMsg_MedusaBomb(BaseMsgData baseData)
	{
		MedusaBomb_MsgData msgData = (MedusaBomb_MsgData)baseData;
		
		gameObject.transform.position = msgData.pos.Get();

		gameObject.rigidbody.velocity = Vector3.zero;

		Look(msgData.dir.Get());
		
		m_CurSkillId = EnumDefine.SkillID.MEDUSA_BOMB;
		ChangeState((int)eState.MedusaBomb);
	}

	// for state
	// for Idle
	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);
	}

	// for item skill buff
	public override void ItemSkillBuff_Enter(StateParam param)
	{
		base.ItemSkillBuff_Enter(param);
		
		// Each item-skill entry adds the same archer shout after the base setup.
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SA9, gameObject);
	}

	// for item skill debuff
	public override void ItemSkillDebuff_Enter(StateParam param)
	{
		base.ItemSkillDebuff_Enter(param);
		
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SA9, gameObject);
	}

	// for item skill attack
	public override void ItemSkillAttack_Enter(StateParam param)
	{
		base.ItemSkillAttack_Enter(param);
		
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SA9, gameObject);
	
		if (m_Ctrl.IsAwake())
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_MultiShot");
			
			// for shake camera
			Vector3 forceDir = Vector3.zero;
			
			// The camera target is pushed against the facing: z flips by the sign of facing z, and
			// x takes negative facing x. For example, facing (0.6,0,0.8) gives (−0.6,0,−1) × 500.
			if (m_Direction.z >= 0)
				forceDir.z = -1;
			else
				forceDir.z = 1;
				
			forceDir.x = -m_Direction.x;
			
			ObjectManager.m_MainCamTarget.rigidbody.AddForce(forceDir * 500);
		}
	}

	// for pet skill
	public override void PetSkill_Enter(StateParam param)
	{
		base.PetSkill_Enter(param);
		
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_PB, gameObject);
	}

	// for multi shot
	public void MultiShot_Enter(StateParam param)
	{
		PlayAni("Skill1");
		
		// The shot effect is aimed along the facing that the message just set.
		GameObject skillShot = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_MSSHOT, gameObject.transform.position);
		skillShot.SendMessage("Look", GetDirection());
		
		// ActiveSkillEx always uses the special-attack voice; otherwise a coin flip picks between
		// the two voices.
		if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SPECIALATTACK1, gameObject);
		}
		else
		{
			int randNum = UnityEngine.Random.Range(0, 2);
			if (randNum == 0)
			{
				SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SKILL1, gameObject);
			}
			else
			{
				SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SPECIALATTACK1, gameObject);
			}
		}
		
		// The camera animation plays only on the awake controller and only when IsSpawedTeamObj is
		// false.
		if (m_Ctrl.IsAwake() && m_Ctrl.IsSpawedTeamObj() == false)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_MultiShot");
		}
	}
	
	public void MultiShot_Update(float delta)
	{
		// The timer drives the PvP 1.2 s threshold in ResearchAttEffType.
		m_StateTimer += delta;
	}

	// for arrow shower
	public void ArrowShower_Enter(StateParam param)
	{
		PlayAni("Skill2");
		
		// The handle is kept so the Turn messages can re-aim the effect and ArrowShower_Exit can
		// stop it.
		m_ArrowShowerEff = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_SR, gameObject.transform.position);
		
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SHOWERSTART, gameObject);
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SHOWER, gameObject);
		
		// The hit setup needs both an awake controller and IsSpawedTeamObj false: it clears the
		// list and opens a narrow 1.5-wide bullet collider.
		if (m_Ctrl.IsAwake() && m_Ctrl.IsSpawedTeamObj() == false)
		{
			m_ShowerAttackedObjs.Clear();
			
			m_BulletWeaponCol.enabled = true;
			Vector3 size = m_BulletWeaponCol.size;
			size.x = 1.5f;
			m_BulletWeaponCol.size = size;
			
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
		}
	}
	
	public void ArrowShower_Update(float delta)
	{
		m_StateTimer += delta;
		
		// for end check
		if (m_StateTimer >= m_CurSkillTimeMax)
		{
			ChangeState((int)EnumDefine.eStateDefine.Idle);
		
			return;
		}
		
		// for attack check
		m_ArrowShowerTimer += delta;
		// The collider goes off and on every 0.3 s, and the timer resets to 0 rather than keeping
		// the overshoot, so periods run slightly long. With timeMax 3.0, windows open at about 0,
		// 0.6, 1.2, 1.8 and 2.4 s, so one target can be reported up to five times.
		if (0.3f <= m_ArrowShowerTimer)
		{
			m_ArrowShowerTimer = 0;
		
			if (m_Ctrl.IsAwake())
			{
				m_BulletWeaponCol.enabled = !m_BulletWeaponCol.enabled;
				if (m_BulletWeaponCol.enabled == true)
				{
					m_ShowerAttackedObjs.Clear();
				}
			}
		}
	}
	
	public void ArrowShower_Exit()
	{
		// Stops the shower effect on any way out of the state, timed or not.
		if (m_ArrowShowerEff)
			FxManager.StopEff(m_ArrowShowerEff);
	}

	// for exit shot
	public void ExitShot_Enter(StateParam param)
	{
		// Drag is dropped to 0 so the backward push from OnSkillMoveStart isn't damped;
		// ExitShot_Exit puts it back to 7.
		rigidbody.drag = 0;
		PlayAni("Skill3");
		
		// A coin flip picks one of two sounds.
		int randNum = UnityEngine.Random.Range(0, 2);
		if (randNum == 0)
		{
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_PL_USEITEM1, gameObject);
		}
		else
		{
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SKILL2, gameObject);
		}
		
		if (m_Ctrl.IsAwake() && m_Ctrl.IsSpawedTeamObj() == false)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_ExitShot");
		}
	}
	
	public void ExitShot_Update(float delta)
	{
		m_StateTimer += delta;
	}

	public void ExitShot_Exit()
	{
		// Restores the drag removed in ExitShot_Enter.
		rigidbody.drag = 7;
	}

	// for leopard tech
	public void LeopardTech_Enter(StateParam param)
	{
		PlayAni("Skill4");
		
		// A coin flip picks one of two sounds.
		int randNum = UnityEngine.Random.Range(0, 2);
		if (randNum == 0)
		{
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_LEOPARDTECH, gameObject);
		}
		else
		{
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_ES2, gameObject);
		}
	}
	
	public void LeopardTech_Update(float delta)
	{
		m_StateTimer += delta;
	}

	// for phoenix bomb
	public void PhoenixBomb_Enter(StateParam param)
	{
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SA10, gameObject);
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_MA_PB, gameObject);
		
		PlayAni("Skill5");
		
		// The shot effect starts one unit above the hero's feet.
		GameObject skillShot = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_MSSHOT, gameObject.transform.position + Vector3.up);
		skillShot.SendMessage("Look", GetDirection());
		
		FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_PBCAST, gameObject.transform.position);
		
		if (m_Ctrl.IsAwake())
		{
			if (m_Ctrl.IsSpawedTeamObj() == false)
			{
				ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_PhoenixBomb");
				
				// for shake camera
				Vector3 forceDir = Vector3.zero;
				
				// forceDir.z starts at zero, so negating it leaves zero, and the push is purely
				// ±500 on x, following the sign of facing x.
				if (m_Direction.x >= 0)
					forceDir.x = 1;
				else
					forceDir.x = -1;
					
				forceDir.z = -forceDir.z;
				
				ObjectManager.m_MainCamTarget.rigidbody.AddForce(forceDir * 500);
			}			

			// OnPhoenixBombStart runs on the awake controller even for team-spawned objects; only
			// the camera work above is limited to IsSpawedTeamObj false.
			ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
			archerCtrl.OnPhoenixBombStart();
		}
	}

	// for flame shot
	public void FlameShot_Enter(StateParam param)
	{
		PlayAni("Skill1");
		
		// Plays the same Skill1 clip and shot effect as MultiShot; OnSkillOn tells the two apart
		// by m_CurSkillId.
		GameObject skillShot = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_MSSHOT, gameObject.transform.position);
		skillShot.SendMessage("Look", GetDirection());
		
		if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SPECIALATTACK1, gameObject);
		}
		else
		{
			int randNum = UnityEngine.Random.Range(0, 2);
			if (randNum == 0)
			{
				SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_MS, gameObject);
			}
			else
			{
				SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SPECIALATTACK1, gameObject);
			}
		}
		
		if (m_Ctrl.IsAwake() && m_Ctrl.IsSpawedTeamObj() == false)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_MultiShot");
		}
	}
	
	public void FlameShot_Update(float delta)
	{
		// Drives the PvP 1.2 s threshold, the same as MultiShot.
		m_StateTimer += delta;
	}
	
	// for hail shower
	public void HailShower_Enter(StateParam param)
	{
		PlayAni("Skill2");
		
		// Uses its own shower effect but shares m_ArrowShowerEff, the toggle timer and the hit
		// list with ArrowShower.
		m_ArrowShowerEff = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_MB_MA_SR, gameObject.transform.position);
		
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SHOWERSTART, gameObject);
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_SHOWER, gameObject);
		
		// Unlike ArrowShower_Enter, the collider setup here needs only IsAwake; IsSpawedTeamObj
		// gates just the camera shake.
		if (m_Ctrl.IsAwake())
		{
			m_ShowerAttackedObjs.Clear();
			
			m_BulletWeaponCol.enabled = true;
			Vector3 size = m_BulletWeaponCol.size;
			size.x = 1.5f;
			m_BulletWeaponCol.size = size;
			
			if (m_Ctrl.IsSpawedTeamObj() == false)
			{
				ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
			}
		}
	}
	
	public void HailShower_Update(float delta)
	{
		m_StateTimer += delta;
		
		// for end check
		if (m_StateTimer >= m_CurSkillTimeMax)
		{
			ChangeState((int)EnumDefine.eStateDefine.Idle);
		
			return;
		}
		
		// for attack check
		m_ArrowShowerTimer += delta;
		// Same 0.3 s on/off cycle as ArrowShower, clearing the hit list each time the collider
		// comes back on.
		if (0.3f <= m_ArrowShowerTimer)
		{
			m_ArrowShowerTimer = 0;
		
			if (m_Ctrl.IsAwake())
			{
				m_BulletWeaponCol.enabled = !m_BulletWeaponCol.enabled;
				if (m_BulletWeaponCol.enabled == true)
				{
					m_ShowerAttackedObjs.Clear();
				}
			}
		}
	}
	
	public void HailShower_Exit()
	{
		// Stops the hail effect on exit.
		if (m_ArrowShowerEff)
			FxManager.StopEff(m_ArrowShowerEff);
	}

	// for Medusa bomb
	public void MedusaBomb_Enter(StateParam param)
	{
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_AC_PB, gameObject);
		SndManager.PlaySnd(99, gameObject);
		
		PlayAni("Skill5");
		
		// Same cast presentation as PhoenixBomb; only the sounds and the start call on ArcherCtrl
		// differ.
		GameObject skillShot = FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_MSSHOT, gameObject.transform.position + Vector3.up);
		skillShot.SendMessage("Look", GetDirection());
		
		FxManager.PlayEff((int)EnumDefine.eFxDefine.FX_AC_PBCAST, gameObject.transform.position);
		
		if (m_Ctrl.IsAwake())
		{
			if (m_Ctrl.IsSpawedTeamObj() == false)
			{
				ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_PhoenixBomb");
				
				// for shake camera
				Vector3 forceDir = Vector3.zero;
				
				// As in PhoenixBomb_Enter, forceDir.z stays zero, so the push is ±500 on x only.
				if (m_Direction.x >= 0)
					forceDir.x = 1;
				else
					forceDir.x = -1;
					
				forceDir.z = -forceDir.z;
				
				ObjectManager.m_MainCamTarget.rigidbody.AddForce(forceDir * 500);
			}			

			// Runs on the awake controller regardless of IsSpawedTeamObj.
			ArcherCtrl archerCtrl = (ArcherCtrl)m_Ctrl;
			archerCtrl.OnMedusaBombStart();
		}
	}

	// for cut scene
	public void IntroActionReady_Enter(StateParam param)
	{
		// Starts the first cut-scene clip; this state has no timer and no transition of its own.
		PlayAni("CutScene1", 0.2f, false);
	}

	public void IntroActionReady_Update(float delta)
	{
		
	}
	
	public void IntroAction1_Enter(StateParam param)
	{
		
	}

	public void IntroAction1_Update(float delta)
	{
		// Waits 1.0 s of accumulated state time before the slowed second beat.
		m_StateTimer += delta;
		if (m_StateTimer >= 1.0f)
		{
			ChangeState((int)eState.IntroAction2);
			return;
		}
	}

	public void IntroAction2_Enter(StateParam param)
	{
		SndManager.PlaySnd((int)EnumDefine.eSndDefine.SND_SELECT_SKILL2, gameObject);
		
		FxManager.PlayHeroSkillEff();
		
		// Slows the whole game to a tenth; the CutScene2 event OnIntroActionHit_1 at 0.1 s sets it
		// back to 1.
		Time.timeScale = 0.1f;
		
		PlayAni("CutScene2");
		
		// Assumes an object tagged MainCamObj with a SelectHeroCamera exists; if either is missing
		// the next lines throw.
		GameObject lookObj = GameObject.FindWithTag("MainCamObj");
		SelectHeroCamera selectHeroCam = lookObj.GetComponent<SelectHeroCamera>();
		
		selectHeroCam.PlayCamAni("Ani_CAM_SelectArcher_002", 0);
	}

	public void IntroAction2_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.5f)
		{
			ChangeState((int)eState.IntroAction3);
			return;
		}
	}

	public void IntroAction3_Enter(StateParam param)
	{
		// The select scene is told only if it exists, so the intro can also finish without one.
		CharacterSelectScene selectScene = PlayHelper.GetCharSelectScene();
		if (selectScene != null)
		{
			selectScene.OnEndHeroIntroAction(GetJobT());
		}

		// Returns to the Idle clip while staying in IntroAction3, whose Update does nothing.
		PlayAni("Idle", 0.2f, false);
	}

	public void IntroAction3_Update(float delta)
	{
	}
}

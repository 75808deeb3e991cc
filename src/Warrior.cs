/*
 * Drives one melee hero class on top of _BaseHero. Init registers animation-event timings, state
 * callbacks and message handlers. Incoming OnMsg_* messages snap position and facing, store the
 * skill id, range or duration, and call ChangeState. Each state's Enter and Update methods play
 * animations, effects and sounds and move the body. Animation events fired at the registered clip
 * times enable weapon colliders, slow clips for hit-stop and end dashes. OnTriggerEnter and
 * OnSkillOn then pass hits to the WarriorCtrl controller according to m_CurState or m_CurSkillId.
 * Because the callbacks read fields the handlers set beforehand, each handler assigns them before
 * it changes state.
 */
using UnityEngine;

public class Warrior : _BaseHero 
{
    /// <summary>
    /// Each value is cast to int for RegistState and ChangeState and compared with m_CurState, so
    /// the numbers themselves are the state keys; renumbering one changes which registered
    /// callbacks run for it.
    /// </summary>
    public enum eState
    {
        DashAttack = 35,
        PowerSlash = 36,
        ShockWave = 37,
        FatalCircle = 38,
        WhirlWind = 39,
        ShadowDance = 40,
        CryOfWarrior = 41,	
        FreezeSlash = 42,
        ElectricWind = 43,
        Exhaust = 44,
        BackJump = 45,
        IntroActionReady = 46,
        IntroAction1 = 47,
        IntroAction2 = 48,
        IntroAction3 = 49,
    }

	/// <summary>
	/// Indexed by m_ShadowDancePhase to place each phase's effect, so it needs an entry for every
	/// index from 0 through m_ShadowDancePhaseMax; it is null until assigned, being a public field
	/// Unity serializes.
	/// </summary>
	public GameObject[]	m_ShadowDancePos = null;
	/// <summary>
	/// Index of the last entry in HeroDefine.m_ShadowDanceAniNames, set in Init; reaching this
	/// phase plays the final strike.
	/// </summary>
	protected int		m_ShadowDancePhaseMax = 0;
	/// <summary>
	/// Reset to 0 by OnMsg_ShadowDance, advanced every 0.3 s by ShadowDance_Update and passed to
	/// the controller on each hit.
	/// </summary>
	protected int		m_ShadowDancePhase = 0;
	/// <summary>
	/// Taken from the message; when the advanced phase equals this minus one, the sequence skips
	/// straight to the final phase.
	/// </summary>
	protected int		m_ShadowDanceHitCount = 0;
	/// <summary>
	/// Effect handle shared by WhirlWind and ElectricWind, stopped in their exit callbacks and
	/// dropped in Enable.
	/// </summary>
	protected GameObject m_WhirlWindEff = null;

	/// <summary>
	/// Distance the dash may travel, which is the gap to the target minus 0.3, computed in
	/// OnMsg_DashAttack.
	/// </summary>
	protected float		m_DashAttackMoveMax;
	/// <summary>
	/// Distance counted so far in DashAttack_Update, reset to 0 by each dash message.
	/// </summary>
	protected float		m_CurDashAttackMove;

    #region Character BaseMethod

	public override void Init( int uid )
	{
		// m_JobT is assigned before base.Init and is read again below as the row index into the
		// item-skill hit times.
		m_JobT = EnumDefine.JobT.Min;
		base.Init(uid);

		int jobIdx = 0;		// barbarian
		
		// The second argument names a public method of this object as a string, so renaming a
		// callback such as OnSkillOn breaks the event without a compile error.
		RegistAniEvt( "Move", "OnRunLeft", 0.26f );
		RegistAniEvt( "Move", "OnRunRight", 0.46f );
		// Events timed at the clip length fire as the clip ends; GetClip returns null for a
		// missing clip, so reading .length throws if the model lacks "Wake".
		RegistAniEvt( "Wake", "OnWakeEnd", m_FBX.animation.GetClip("Wake").length );
		// The bound is inclusive, so m_AttackIdxMaxs holds the last combo index: a value of 4
		// registers Combo1 through Combo5, matching the m_CurAttackIdx == 4 checks elsewhere.
		for( int i = 0; i <= HeroDefine.m_AttackIdxMaxs[jobIdx]; i++ )
		{
			string aniName = "Combo" + (i+1).ToString();
			RegistAniEvt( aniName, "OnAttackEnd", m_FBX.animation.GetClip(aniName).length );
			RegistAniEvt( aniName, "OnAttackMoveStart", HeroDefine.m_AttackMoveStarts[jobIdx,i] );
			RegistAniEvt( aniName, "OnAttackMoveEnd", HeroDefine.m_AttackMoveEnds[jobIdx,i] );
			RegistAniEvt( aniName, "OnAttackOn", HeroDefine.m_AttackHits[jobIdx,i] );
		}
		
		int itemSkillIdx = 1;		// trihit
		// Item-skill events are registered only when the model has the clip, so a model without it
		// silently skips them instead of throwing.
		if( m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[itemSkillIdx]) != null )
		{
			RegistAniEvt( HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillOn", HeroDefine.m_ItemSkillHitTimes[(int)m_JobT,itemSkillIdx] );
			RegistAniEvt( HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillEnd", m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[itemSkillIdx]).length );
		}
		itemSkillIdx = 3;			// aerial
		if( m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[itemSkillIdx]) != null )
		{
			RegistAniEvt( HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillOn", HeroDefine.m_ItemSkillHitTimes[(int)m_JobT,itemSkillIdx] );
			RegistAniEvt( HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillEnd", m_FBX.animation.GetClip(HeroDefine.m_ItemSkillAniNames[itemSkillIdx]).length );
			// The aerial item skill slows between 1.30 and 1.35 s and lunges between 1.56 and 1.83
			// s of clip time, through the same callbacks the regular skills use.
			RegistAniEvt( HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillSlowStart", 1.30f );
			RegistAniEvt( HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillSlowEnd", 1.35f );
			RegistAniEvt( HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillMoveStart", 1.56f );
			RegistAniEvt( HeroDefine.m_ItemSkillAniNames[itemSkillIdx], "OnSkillMoveEnd", 1.83f);
		}

		// Combo1_1 serves the dash attack: it hits at 0.16 s and returns to Idle when the clip
		// ends.
		RegistAniEvt( "Combo1_1", "OnDashAttackEnd", m_FBX.animation.GetClip("Combo1_1").length );
		RegistAniEvt( "Combo1_1", "OnDashAttackOn", 0.16f );

		// Skill3 plays for both PowerSlash and FreezeSlash, so these times serve both skills, and
		// the callbacks branch on m_CurSkillId. It moves from 0.10 to 0.26 s, slows from 0.16 to
		// 0.33 s and hits at 0.46 s.
		RegistAniEvt( "Skill3", "OnSkillEnd", m_FBX.animation.GetClip("Skill3").length );
		RegistAniEvt( "Skill3", "OnSkillMoveStart", 0.10f );
		RegistAniEvt( "Skill3", "OnSkillMoveEnd", 0.26f );
		RegistAniEvt( "Skill3", "OnSkillOn", 0.46f );
		RegistAniEvt( "Skill3", "OnSkillSlowStart", 0.16f );
		RegistAniEvt( "Skill3", "OnSkillSlowEnd", 0.33f );		
		// Skill2 is the shock wave clip, with a lunge from 0.16 to 0.50 s, a slow window from 0.50
		// to 0.66 s and the hit at 0.76 s.
		RegistAniEvt( "Skill2", "OnSkillEnd", m_FBX.animation.GetClip("Skill2").length );
		RegistAniEvt( "Skill2", "OnSkillMoveStart", 0.16f );
		RegistAniEvt( "Skill2", "OnSkillMoveEnd", 0.50f );
		RegistAniEvt( "Skill2", "OnSkillOn", 0.76f );
		RegistAniEvt( "Skill2", "OnSkillSlowStart", 0.50f );
		RegistAniEvt( "Skill2", "OnSkillSlowEnd", 0.66f );
		// Skill4 is the fatal circle clip; it has no move events, so the hero stays in place.
		RegistAniEvt( "Skill4", "OnSkillEnd", m_FBX.animation.GetClip("Skill4").length );
		RegistAniEvt( "Skill4", "OnSkillOn", 1.76f );
		RegistAniEvt( "Skill4", "OnSkillSlowStart", 1.40f );
		RegistAniEvt( "Skill4", "OnSkillSlowEnd", 1.60f );

		// Every clip before the last fires OnSkillOn at its own end, so each intermediate phase
		// hits as its clip finishes. With five names, phases 0 to 3 hit at clip end, and phase 4
		// hits at 0.83 s with a slow window from 0.40 to 0.60 s.
		m_ShadowDancePhaseMax = HeroDefine.m_ShadowDanceAniNames.Length - 1;
		for( int i = 0; i < m_ShadowDancePhaseMax; i++ )
		{
			RegistAniEvt( HeroDefine.m_ShadowDanceAniNames[i], "OnSkillOn", m_FBX.animation.GetClip(HeroDefine.m_ShadowDanceAniNames[i]).length );
		}
		RegistAniEvt( HeroDefine.m_ShadowDanceAniNames[m_ShadowDancePhaseMax], "OnSkillEnd", m_FBX.animation.GetClip(HeroDefine.m_ShadowDanceAniNames[m_ShadowDancePhaseMax]).length );
		RegistAniEvt( HeroDefine.m_ShadowDanceAniNames[m_ShadowDancePhaseMax], "OnSkillOn", 0.83f );
		RegistAniEvt( HeroDefine.m_ShadowDanceAniNames[m_ShadowDancePhaseMax], "OnSkillSlowStart", 0.40f );
		RegistAniEvt( HeroDefine.m_ShadowDanceAniNames[m_ShadowDancePhaseMax], "OnSkillSlowEnd", 0.60f );

		// Skill6 is the cry of warrior clip, with the hit at 0.66 s.
		RegistAniEvt( "Skill6", "OnSkillEnd", m_FBX.animation.GetClip("Skill6").length );
		RegistAniEvt( "Skill6", "OnSkillOn", 0.66f );

		// CutScene7 plays while IntroAction2_Enter holds Time.timeScale at 0.1; the first event
		// restores normal time and the second plays the hit effect.
		RegistAniEvt( "CutScene7", "OnIntroActionHit_1", 0.1f );
		RegistAniEvt( "CutScene7", "OnIntroActionHit_2", 0.2f );
		
		// Only WhirlWind and ElectricWind register an exit callback, which stops their attached
		// looping effect.
		RegistState( (int)eState.DashAttack, new StateFunc.EnterFunc(DashAttack_Enter), new StateFunc.UpdateFunc(DashAttack_Update), null );
		RegistState( (int)eState.PowerSlash, new StateFunc.EnterFunc(PowerSlash_Enter), new StateFunc.UpdateFunc(PowerSlash_Update), null );
		RegistState( (int)eState.ShockWave, new StateFunc.EnterFunc(ShockWave_Enter), new StateFunc.UpdateFunc(ShockWave_Update), null );
		RegistState( (int)eState.FatalCircle, new StateFunc.EnterFunc(FatalCircle_Enter), new StateFunc.UpdateFunc(FatalCircle_Update), null );
		RegistState( (int)eState.WhirlWind, new StateFunc.EnterFunc(WhirlWind_Enter), new StateFunc.UpdateFunc(WhirlWind_Update), new StateFunc.ExitFunc(WhirlWind_Exit) );
		RegistState( (int)eState.ShadowDance, new StateFunc.EnterFunc(ShadowDance_Enter), new StateFunc.UpdateFunc(ShadowDance_Update), null );
		RegistState( (int)eState.CryOfWarrior, new StateFunc.EnterFunc(CryOfWarrior_Enter), new StateFunc.UpdateFunc(CryOfWarrior_Update), null );
		RegistState( (int)eState.FreezeSlash, new StateFunc.EnterFunc(FreezeSlash_Enter), new StateFunc.UpdateFunc(FreezeSlash_Update), null );
		RegistState( (int)eState.ElectricWind, new StateFunc.EnterFunc(ElectricWind_Enter), new StateFunc.UpdateFunc(ElectricWind_Update), new StateFunc.ExitFunc(ElectricWind_Exit) );
		RegistState( (int)eState.Exhaust, new StateFunc.EnterFunc(Exhaust_Enter), new StateFunc.UpdateFunc(Exhaust_Update), null );
		RegistState( (int)eState.BackJump, new StateFunc.EnterFunc(BackJump_Enter), new StateFunc.UpdateFunc(BackJump_Update), null );
		RegistState( (int)eState.IntroActionReady, new StateFunc.EnterFunc(IntroActionReady_Enter), new StateFunc.UpdateFunc(IntroActionReady_Update), null );
		RegistState( (int)eState.IntroAction1, new StateFunc.EnterFunc(IntroAction1_Enter), new StateFunc.UpdateFunc(IntroAction1_Update), null );
		RegistState( (int)eState.IntroAction2, new StateFunc.EnterFunc(IntroAction2_Enter), new StateFunc.UpdateFunc(IntroAction2_Update), null );
		RegistState( (int)eState.IntroAction3, new StateFunc.EnterFunc(IntroAction3_Enter), new StateFunc.UpdateFunc(IntroAction3_Update), null );

		// The two *Move commands have no state of their own; they only steer a spin that is
		// already running.
		RegistMsgHandler( eCmd.DashAttack, new OnMsgFunc(OnMsg_DashAttack) );
		RegistMsgHandler( eCmd.PowerSlash, new OnMsgFunc(OnMsg_PowerSlash) );
		RegistMsgHandler( eCmd.ShockWave, new OnMsgFunc(OnMsg_ShockWave) );
		RegistMsgHandler( eCmd.FatalCircle, new OnMsgFunc(OnMsg_FatalCircle) );
		RegistMsgHandler( eCmd.WhirlWind, new OnMsgFunc(OnMsg_WhirlWind) );
		RegistMsgHandler( eCmd.WhirlWindMove, new OnMsgFunc(OnMsg_WhirlWindMove) );
		RegistMsgHandler( eCmd.ShadowDance, new OnMsgFunc(OnMsg_ShadowDance) );
		RegistMsgHandler( eCmd.CryOfWarrior, new OnMsgFunc(OnMsg_CryOfWarrior) );
		RegistMsgHandler( eCmd.FreezeSlash, new OnMsgFunc(OnMsg_FreezeSlash) );
		RegistMsgHandler( eCmd.ElectricWind, new OnMsgFunc(OnMsg_ElectricWind) );
		RegistMsgHandler( eCmd.ElectricWindMove, new OnMsgFunc(OnMsg_ElectricWindMove) );
	}

	public override void Enable( Vector3 pos )
	{
		base.Enable( pos );

		// Drops any effect handle kept from before the hero was enabled; the exit callbacks pass
		// this field to FxManager.StopEff.
		m_WhirlWindEff = null;

		// WhirlWind_Update and ElectricWind_Update move at half of this base speed.
		SetStatusBase( EnumDefine.BaseStatT.MS, FileManager.findGlobalRefFromId("MS_WR").Min );		// barbarian move speed

		ChangeState( (int)StateCommon.eStateCommon.Idle, null );
	}

	/// <summary>
	/// Rewrites skill damage attributes. Shock wave, freeze slash and electric wind are changed
	/// whenever the skill exists; power slash, fatal circle and shadow dance change only when their
	/// status option is above zero. The Enter methods and OnSkillOn read the resulting dmgAttType
	/// to pick alternate effects: 144 for thunder, 145 for fire, 146 for ice.
	/// </summary>
	protected override void RefreshOption()
	{
		base.RefreshOption();

		HeroSkillInfo skillInfo = GetSkillInfo( EnumDefine.SkillID.Min );
		if( skillInfo != null )
		{
			float value = GetStatusOption(EnumDefine.OptT.MF_PS_TD);		// power slash change thunder dmge by special special
			if( value > 0.0f )
			{
				ModifySkillDmgAttType( EnumDefine.SkillID.Min, EnumDefine.DmgAttT.TD );
			}	
		}

		skillInfo = GetSkillInfo( EnumDefine.SkillID.SHOCK_WAVE );	// forced, no hot button
		if( skillInfo != null )
		{
			ModifySkillDmgAttType( EnumDefine.SkillID.SHOCK_WAVE, EnumDefine.DmgAttT.FR );
		}

		skillInfo = GetSkillInfo( EnumDefine.SkillID.FATAL_CIRCLE ); 
		if( skillInfo != null )
		{
			float value = GetStatusOption(EnumDefine.OptT.MF_FC_FR);	// fatal circle by special change fire 
			if( value > 0.0f )
			{
				ModifySkillDmgAttType( EnumDefine.SkillID.FATAL_CIRCLE, EnumDefine.DmgAttT.FR );
			}
		}

		skillInfo = GetSkillInfo( EnumDefine.SkillID.FREEZE_SLASH );	// forced, no hot button
		if( skillInfo != null )
		{
			ModifySkillDmgAttType( EnumDefine.SkillID.FREEZE_SLASH, EnumDefine.DmgAttT.IC );
		}	

		skillInfo = GetSkillInfo( EnumDefine.SkillID.ELECTRIC_WIND );	// forced, no hot button
		if( skillInfo != null )
		{
			ModifySkillDmgAttType( EnumDefine.SkillID.ELECTRIC_WIND, EnumDefine.DmgAttT.TD );
		}

		skillInfo = GetSkillInfo( EnumDefine.SkillID.SHADOW_DANCE );	// forced, no hot button
		if( skillInfo != null )
		{
			float value = GetStatusOption(EnumDefine.OptT.MF_SD_IC);	// shadow dance by special hawk change ice
			if( value > 0.0f )
			{
				ModifySkillDmgAttType( EnumDefine.SkillID.SHADOW_DANCE, EnumDefine.DmgAttT.IC );
			}
		}
	}

	/// <summary>
	/// srcType is used only in the fall-through to base. The oni combo (index 4) and the dash
	/// attack always return Min; every skill state returns None outside PvP. In PvP, power slash
	/// and freeze slash return Min once m_StateTimer passes 0.5 s, shock wave after 0.8 s, and both
	/// spins always. Example: a power slash in PvP returns None at 0.4 s and Min at 0.6 s.
	/// </summary>
	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		int curState = m_CurState;

		if( curState == (int)StateCommon.eStateCommon.Attack && m_CurAttackIdx == 4 ) // oni
		{
			return EnumDefine.AttackedEffT.Min;
		}
		else if( curState == (int)eState.DashAttack )
		{
			return EnumDefine.AttackedEffT.Min;
		}
		else if( curState == (int)eState.PowerSlash )		// power slash
		{
			if( PlayHelper.IsPvPMode() && m_StateTimer > 0.5f )
			{
				return EnumDefine.AttackedEffT.Min;
			}
			return EnumDefine.AttackedEffT.None;
		}
		else if( curState == (int)eState.ShockWave )		// shock wave
		{
			if( PlayHelper.IsPvPMode() && m_StateTimer > 0.8f )
			{
				return EnumDefine.AttackedEffT.Min;
			}
			return EnumDefine.AttackedEffT.None;
		}
		else if( curState == (int)eState.FatalCircle )		// fatal circle
		{
			return EnumDefine.AttackedEffT.None;
		}
		else if( curState == (int)eState.WhirlWind )		// whirl wind
		{
			if( PlayHelper.IsPvPMode() )
			{
				return EnumDefine.AttackedEffT.Min;
			}
			return EnumDefine.AttackedEffT.None;
		}
		else if( curState == (int)eState.ShadowDance )		// shadow dance
		{
			return EnumDefine.AttackedEffT.None;
		}
		else if( curState == (int)eState.CryOfWarrior )		// cry of warrior
		{
			return EnumDefine.AttackedEffT.None;
		}
		else if( curState == (int)eState.FreezeSlash )		// freeze slash
		{
			if( PlayHelper.IsPvPMode() && m_StateTimer > 0.5f )
			{
				return EnumDefine.AttackedEffT.Min;
			}
			return EnumDefine.AttackedEffT.None;
		}
		else if( curState == (int)eState.ElectricWind )		// windlow
		{
			if( PlayHelper.IsPvPMode() )
			{
				return EnumDefine.AttackedEffT.Min;
			}
			return EnumDefine.AttackedEffT.None;
		}

		return base.ResearchAttEffType( srcType );
	}

	/// <summary>
	/// True for the eight skill states; DashAttack and the intro states fall through to base.
	/// </summary>
	public override bool IsSkillState()
	{
		int curState = m_CurState;

		if( curState == (int)eState.PowerSlash )		// power slash
		{
			return true;
		}
		else if( curState == (int)eState.ShockWave )		// shock wave
		{
			return true;
		}
		else if( curState == (int)eState.FatalCircle )		// fatal circle
		{
			return true;
		}
		else if( curState == (int)eState.WhirlWind )		// whirl wind
		{
			return true;
		}
		else if( curState == (int)eState.CryOfWarrior )		// cry of warrior
		{
			return true;
		}
		else if( curState == (int)eState.ShadowDance )		// shadow dance
		{
			return true;
		}
		else if( curState == (int)eState.FreezeSlash )		// freeze slash
		{
			return true;
		}
		else if( curState == (int)eState.ElectricWind )		// windlow
		{
			return true;
		}
		return base.IsSkillState();
	}

	/// <summary>
	/// Both the id and the state must match; power slash pairs with SkillID.Min.
	/// </summary>
	public override bool IsSkillState( EnumDefine.SkillID skillId )
	{
		int curState = m_CurState;

		if( skillId == EnumDefine.SkillID.Min && curState == (int)eState.PowerSlash )		// power slash
		{
			return true;
		}
		else if( skillId == EnumDefine.SkillID.SHOCK_WAVE && curState == (int)eState.ShockWave )		// shock wave
		{
			return true;
		}
		else if( skillId == EnumDefine.SkillID.FATAL_CIRCLE && curState == (int)eState.FatalCircle )		// fatal circle
		{
			return true;
		}
		else if( skillId == EnumDefine.SkillID.WHIRL_WIND && curState == (int)eState.WhirlWind )		// whirl wind
		{
			return true;
		}
		else if( skillId == EnumDefine.SkillID.CRY_OF_WARRIOR && curState == (int)eState.CryOfWarrior )		// cry of warrior
		{
			return true;
		}
		else if( skillId == EnumDefine.SkillID.SHADOW_DANCE && curState == (int)eState.ShadowDance )		// shadow dance
		{
			return true;
		}
		else if( skillId == EnumDefine.SkillID.FREEZE_SLASH && curState == (int)eState.FreezeSlash )		// freeze slash
		{
			return true;
		}
		else if( skillId == EnumDefine.SkillID.ELECTRIC_WIND && curState == (int)eState.ElectricWind )		// windlow
		{
			return true;
		}

		return base.IsSkillState( skillId );
	}

	/// <summary>
	/// The same eight skill states count as iron; every other state defers to base.
	/// </summary>
	public override bool IsIronState()
	{
		int curState = m_CurState;

		if( curState == (int)eState.PowerSlash )		// power slash
		{
			return true;
		}
		else if( curState == (int)eState.ShockWave )		// shock wave
		{
			return true;
		}
		else if( curState == (int)eState.FatalCircle )		// fatal circle
		{
			return true;
		}
		else if( curState == (int)eState.WhirlWind )		// whirl wind
		{
			return true;
		}
		else if( curState == (int)eState.CryOfWarrior )		// cry of warrior
		{
			return true;
		}
		else if( curState == (int)eState.ShadowDance )		// shadow dance
		{
			return true;
		}
		else if( curState == (int)eState.FreezeSlash )		// freeze slash
		{
			return true;
		}
		else if( curState == (int)eState.ElectricWind )		// windlow
		{
			return true;
		}

		return base.IsIronState();
	}

	public override bool IsPossibleAttacked()
	{
		return base.IsPossibleAttacked();
	}

	/// <summary>
	/// Casting another skill is refused in all eight skill states; DashAttack defers to base.
	/// </summary>
	public override bool IsPossibleSkill()
	{
		int curState = m_CurState;

		if( curState == (int)eState.PowerSlash )		// power slash
		{
			return false;
		}
		else if( curState == (int)eState.ShockWave )		// shock wave
		{
			return false;
		}
		else if( curState == (int)eState.FatalCircle )		// fatal circle
		{
			return false;
		}
		else if( curState == (int)eState.WhirlWind )		// whirl wind
		{
			return false;
		}
		else if( curState == (int)eState.ShadowDance )		// shadow dance
		{
			return false;
		}
		else if( curState == (int)eState.CryOfWarrior )		// cry of warrior
		{
			return false;
		}
		else if( curState == (int)eState.FreezeSlash )		// freeze slash
		{
			return false;
		}
		else if( curState == (int)eState.ElectricWind )		// windlow
		{
			return false;
		}

		return base.IsPossibleSkill();
	}

	/// <summary>
	/// Item skills are refused in the same eight states.
	/// </summary>
	public override bool IsPossibleItemSkill()
	{
		int curState = m_CurState;

		if( curState == (int)eState.PowerSlash )		// power slash
		{
			return false;
		}
		else if( curState == (int)eState.ShockWave )		// shock wave
		{
			return false;
		}
		else if( curState == (int)eState.FatalCircle )		// fatal circle
		{
			return false;
		}
		else if( curState == (int)eState.WhirlWind )		// whirl wind
		{
			return false;
		}
		else if( curState == (int)eState.ShadowDance )		// shadow dance
		{
			return false;
		}
		else if( curState == (int)eState.CryOfWarrior )		// cry of warrior
		{
			return false;
		}
		else if( curState == (int)eState.FreezeSlash )		// freeze slash
		{
			return false;
		}
		else if( curState == (int)eState.ElectricWind )		// windlow
		{
			return false;
		}

		return base.IsPossibleItemSkill();
	}

	/// <summary>
	/// Pet skills are refused in the same eight states.
	/// </summary>
	public override bool IsPossiblePetSkill()
	{
		int curState = m_CurState;

		if( curState == (int)eState.PowerSlash )		// power slash
		{
			return false;
		}
		else if( curState == (int)eState.ShockWave )		// shock wave
		{
			return false;
		}
		else if( curState == (int)eState.FatalCircle )		// fatal circle
		{
			return false;
		}
		else if( curState == (int)eState.WhirlWind )		// whirl wind
		{
			return false;
		}
		else if( curState == (int)eState.ShadowDance )		// shadow dance
		{
			return false;
		}
		else if( curState == (int)eState.CryOfWarrior )		// cry of warrior
		{
			return false;
		}
		else if( curState == (int)eState.FreezeSlash )		// freeze slash
		{
			return false;
		}
		else if( curState == (int)eState.ElectricWind )		// windlow
		{
			return false;
		}

		return base.IsPossiblePetSkill();
	}

	/// <summary>
	/// Move-to commands are refused in the same eight states; the spins move only through their
	/// *Move messages.
	/// </summary>
	public override bool IsPossibleMoveTo()
	{
		int curState = m_CurState;

		if( curState == (int)eState.PowerSlash )		// power slash
		{
			return false;
		}
		else if( curState == (int)eState.ShockWave )		// shock wave
		{
			return false;
		}
		else if( curState == (int)eState.FatalCircle )		// fatal circle
		{
			return false;
		}
		else if( curState == (int)eState.WhirlWind )		// whirl wind
		{
			return false;
		}
		else if( curState == (int)eState.ShadowDance )		// shadow dance
		{
			return false;
		}
		else if( curState == (int)eState.CryOfWarrior )		// cry of warrior
		{
			return false;
		}
		else if( curState == (int)eState.FreezeSlash )		// freeze slash
		{
			return false;
		}
		else if( curState == (int)eState.ElectricWind )		// windlow
		{
			return false;
		}

		return base.IsPossibleMoveTo();
	}

	/// <summary>
	/// Only the two spinning states allow a rush here; all others defer to base.
	/// </summary>
	public override bool IsPossibleRush()
	{
		int curState = m_CurState;

		if( curState == (int)eState.WhirlWind )		// whirl wind
		{
			return true;
		}
		else if( curState == (int)eState.ElectricWind )		// windlow
		{
			return true;
		}

		return base.IsPossibleRush();
	}

    protected void PlayAttackEff( int attackIdx )
    {
		// The attack index selects the column of the effect table. The dash attack passes 0.
		int jobIdx = 0;  // barbarian

		int effId = -1;
		// The current damage attribute selects one of the five effect tables; any other attribute
		// leaves effId at -1 and no effect plays.
		EnumDefine.DmgAttT dmgAttT = GetAttAttributT();
		if( dmgAttT == EnumDefine.DmgAttT.CM )
		{
			effId = HeroDefine.m_AttackEffIds[jobIdx,attackIdx];
		}
		else if( dmgAttT == EnumDefine.DmgAttT.PS )
		{
			effId = HeroDefine.m_PoisonAttackEffIds[jobIdx,attackIdx];
		}
		else if( dmgAttT == EnumDefine.DmgAttT.IC )
		{
			effId = HeroDefine.m_IceAttackEffIds[jobIdx,attackIdx];
		}
		else if( dmgAttT == EnumDefine.DmgAttT.FR )
		{
			effId = HeroDefine.m_FireAttackEffIds[jobIdx,attackIdx];
		}
		else if( dmgAttT == EnumDefine.DmgAttT.TD )
		{
			effId = HeroDefine.m_ThunderAttackEffIds[jobIdx,attackIdx];
		}
		if( effId < 0 )
		{
			return;
		}

		GameObject effObj = FxManager.PlayEff( effId, gameObject.transform.position, 0.0f );
		// The effect is placed at the hero's position and turned to face the hero through its
		// "Look" message.
		effObj.SendMessage( "Look", GetDirection() );
    }

    protected void PlayAttackSnd()
    {
        // Random.Range with int arguments excludes the maximum, so this picks sound 11, 12 or 13.
        int val = Random.Range(11, 14);
        SndManager.PlaySnd(val, gameObject);
    }

	public void OnWhirlWindHit( _BaseCharacter enemy )
	{
		// Only the hit sound plays here; no damage is applied in this method.
		PlayAttackSnd();
	}

	public void OnElectricWindHit( _BaseCharacter enemy )
	{
		PlayAttackSnd();
		SndManager.PlaySnd( 70, enemy.gameObject );		// human electric shock
	}

	#region Collider Method

	protected void OnTriggerEnter( Collider collision )
	{
		// Only colliders on layers 9, 10 and 14 pass, and after them only enemies on another team
		// that can currently be attacked.
		if( collision.gameObject.layer != 10 &&
			collision.gameObject.layer != 14 && 
			collision.gameObject.layer != 9 )
		{
			return;
		}

		_BaseCharacter enemy = collision.gameObject.GetComponent<_BaseCharacter>();
		if( enemy == null )
		{
			return;
		}
		if( enemy.GetTeamId() == GetTeamId() )
		{
			return;
		}
		if( !enemy.IsPossibleAttacked() )
		{
			return;
		}

		// Each branch below is its own if, keyed on m_CurState. Hits go to the controller only
		// when IsAwake is true, but the sound plays either way. Fatal circle and the spins are not
		// handled here.
		if( m_CurState == (int)StateCommon.eStateCommon.Attack )		// auto or touch combo
		{
			if( m_Ctrl.IsAwake() )
			{
				// The cast throws InvalidCastException if m_Ctrl is not a WarriorCtrl.
				WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
				ctrl.OnAttackHit( m_CurAttackIdx, enemy );
			}
			PlayAttackSnd();
		}
		if( m_CurState == (int)eState.DashAttack )
		{
			if( m_Ctrl.IsAwake() )
			{
				WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
				ctrl.OnDashAttackHit( enemy );
			}
			PlayAttackSnd();
		}
		if( m_CurState == (int)eState.PowerSlash )		// power slash
		{
			if( m_Ctrl.IsAwake() )
			{
				WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
				ctrl.OnPowerSlashHit( enemy );
			}
			PlayAttackSnd();
		}
		if( m_CurState == (int)eState.ShockWave )		// shock wave
		{
			if( m_Ctrl.IsAwake() )
			{
				WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
				ctrl.OnShockWaveHit( enemy );
			}
			PlayAttackSnd();
		}
		if( m_CurState == (int)eState.ShadowDance )	// shadow dance
		{
			if( m_Ctrl.IsAwake() )
			{
				WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
				// The phase is passed along so the controller can tell which strike of the
				// sequence landed.
				ctrl.OnShadowDanceHit( m_ShadowDancePhase, enemy );
			}
			PlayAttackSnd();
		}
		if( m_CurState == (int)eState.FreezeSlash )	// freeze slash
		{
			if( m_Ctrl.IsAwake() )
			{
				WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
				ctrl.OnFreezeSlashHit( enemy );
			}
			PlayAttackSnd();
		}
		// Item attacks report through the base _HeroCtrl with the trigger type and play no sound
		// here.
		if( m_CurState == (int)FSDefine.eState_Hero_ItemAttack && m_Ctrl.IsAwake() )
		{
			_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
			ctrl.OnItemSkillAttackHit( enemy, m_CurItemSkillTrigType );
		}
	}

	#endregion
	
	#region AnimationEvent Callback

	public void OnAttackOn()
	{
		// Sound and voice tables are indexed by GetId() and the combo index; a negative voice id
		// means no voice.
		SndManager.PlaySnd( HeroDefine.m_AttackSndIds[GetId(),m_CurAttackIdx], gameObject );

        if( m_CurAttackIdx == 4 )
        {
            // For combo index 4 the voice plays only when Random.Range(0, 2) returns 0, which is
            // half the time.
            int randVal = Random.Range(0, 2);
            if (randVal == 0 && HeroDefine.m_AttackVocIds[GetId(), m_CurAttackIdx] >= 0)
            {
                SndManager.PlaySnd( HeroDefine.m_AttackVocIds[GetId(),m_CurAttackIdx], gameObject );
            }
        }
        else if( HeroDefine.m_AttackVocIds[GetId(),m_CurAttackIdx] >= 0 )
		{
			SndManager.PlaySnd( HeroDefine.m_AttackVocIds[GetId(),m_CurAttackIdx], gameObject );
		}

		// Enabling the weapon collider with this combo's radius lets OnTriggerEnter report hits
		// for the rest of the swing.
		m_WeaponCol.enabled = true;
		m_WeaponCol.radius = HeroDefine.m_AttackRadius[GetId(),m_CurAttackIdx];

		PlayAttackEff( m_CurAttackIdx );

		// The camera shakes only when the controller is awake and IsSpawedTeamObj is false.
		if( m_Ctrl.IsAwake() && !m_Ctrl.IsSpawedTeamObj() )
		{
			if( m_CurAttackIdx == 4 )   // 4 is oni
			{
				ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY_Small" );
			}
		}
	}

	public void OnDashAttackOn()
	{
		// Random.Range(0, 2) returns 0 or 1, so each of the two hit sounds plays half the time.
		int randVal = Random.Range(0,2);
		if( randVal == 0 )
		{
			SndManager.PlaySnd(128, gameObject);			// hero hit 01
		}
		else
		{
			SndManager.PlaySnd(5, gameObject);			// hero hit 02
		}

		m_WeaponCol.enabled = true;
		// The dash uses a fixed hit radius of 1.25 and the first combo's effect instead of
		// per-combo table values.
		m_WeaponCol.radius = 1.25f;;

		PlayAttackEff(0);

		if( m_Ctrl.IsAwake() && !m_Ctrl.IsSpawedTeamObj() )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY_Small" );
		}
	}

	public void OnDashAttackEnd()
	{
		// A dead hero is left in its current state instead of being returned to Idle.
		if( IsDead() == true )
		{
			return;
		}

		ChangeState( (int)StateCommon.eStateCommon.Idle, null );
	}

	// skill common
	public void OnSkillMoveStart()
	{
		// Item attacks are checked first, so their speed of 30 wins whatever m_CurSkillId still
		// holds. Any skill not listed gets 0, which stops the body. Example: freeze slash moves at
		// 15 across the 0.10 to 0.26 s window of Skill3, about 2.4 units.
		float moveSpd = 0.0f;
		if( m_CurState == (int)FSDefine.eState_Hero_ItemAttack )
		{
			moveSpd = 30.0f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.Min )
		{
			moveSpd = 15.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.SHOCK_WAVE )		// shock wave
		{
			moveSpd = 10.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.FREEZE_SLASH )	// freeze slash
		{
			moveSpd = 15.0f;
		}
		gameObject.rigidbody.velocity = GetDirection() * moveSpd;
	}

	public void OnSkillMoveEnd()
	{
		// Ends the lunge started by OnSkillMoveStart, since the velocity would otherwise keep
		// carrying the body.
		gameObject.rigidbody.velocity = Vector3.zero;
	}

	public void OnSkillOn()
	{
		// m_CurState is checked for the item-skill states before m_CurSkillId, so item skills take
		// priority over the last stored skill id.
		if( m_CurState == (int)FSDefine.eState_Hero_ItemSkillBuff )
		{
			FxManager.PlayEff( 14, gameObject.transform.position );

			SndManager.PlaySnd( 42, gameObject );
			SndManager.PlaySnd( 173, gameObject );

			if( m_Ctrl.IsAwake() )
			{
				_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
				ctrl.OnItemSkillBuffHit( m_CurItemSkillTrigType );
			}
		}
		else if( m_CurState == (int)FSDefine.eState_Hero_ItemSkillDebuff )
		{
			FxManager.PlayStoryEff( 46, gameObject.transform.position );

			SndManager.PlaySnd( 185, gameObject );
			SndManager.PlaySnd( 173, gameObject );

			if( m_Ctrl.IsAwake() )
			{
				_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
				ctrl.OnItemSkillDebuffHit( m_CurItemSkillTrigType );
			}
		}
		else if( m_CurState == (int)FSDefine.eState_Hero_ItemAttack )
		{
			GameObject bombEffObj = FxManager.PlayEff( 178, gameObject.transform.position, 0.6f );
			bombEffObj.SendMessage( "Look", GetDirection() );

			SndManager.PlaySnd( 144, gameObject );
			SndManager.PlaySnd( 88, gameObject );

			if( m_Ctrl.IsAwake() )
			{
				// The item-skill collider is what triggers the item-attack branch of
				// OnTriggerEnter.
				m_ItemSkillWeaponCol.enabled = true;
				if( !m_Ctrl.IsSpawedTeamObj() )
				{
					ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
				}
			}
		}
		else if( m_CurSkillId == EnumDefine.SkillID.Min )			// power slash
		{
			SndManager.PlaySnd( 8, gameObject );
			SndManager.PlaySnd( 88, gameObject );

			if( m_Ctrl.IsAwake() )
			{
				m_WeaponCol.enabled = true;
				m_WeaponCol.radius = 3.5f;
				if( !m_Ctrl.IsSpawedTeamObj() )
				{
					ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
				}
			}
		}
		else if( m_CurSkillId == EnumDefine.SkillID.SHOCK_WAVE )		// shock wave
		{
			GameObject bombEffObj = FxManager.PlayEff( 6, gameObject.transform.position, 1.5f );
			bombEffObj.SendMessage( "Look", GetDirection() );

			SndManager.PlaySnd( 144, gameObject );
			SndManager.PlaySnd( 89, gameObject );

			if( m_Ctrl.IsAwake() )
			{
				// Shock wave hits through the bullet collider rather than the weapon collider.
				m_BulletWeaponCol.enabled = true;
				if( !m_Ctrl.IsSpawedTeamObj() )
				{
					ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
				}
			}
		}
		else if( m_CurSkillId == EnumDefine.SkillID.FATAL_CIRCLE )		// fatal circle
		{
			SndManager.PlaySnd( 144, gameObject );

			// The radius comes from the range in the FatalCircle message. ResearchRangeSkillHit
			// fills m_HitEnemys at once, and the list is cleared below so the next cast starts
			// empty.
			m_WeaponCol.radius = m_CurSkillRange;
			ResearchRangeSkillHit( m_WeaponCol );
			if( m_HitEnemys.Count > 0 )
			{
				PlayAttackSnd();
			}

			if( m_Ctrl.IsAwake() )
			{
				if( !m_Ctrl.IsSpawedTeamObj() )
				{
					ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
				}

				WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
				for( int i = 0; i < m_HitEnemys.Count; i++ )
				{
					ctrl.OnFatalCircleHit( m_HitEnemys[i] );
				}
			}

			m_HitEnemys.Clear();
		}
		else if( m_CurSkillId == EnumDefine.SkillID.SHADOW_DANCE )		// shadow dancing
		{
			// OnSkillOn fires once per phase; only the final phase plays the large effect, chosen
			// as 146 when RefreshOption made the skill ice.
			if( m_ShadowDancePhase == m_ShadowDancePhaseMax )
			{
				int effId = 7;		
				HeroSkillInfo skillInfo = GetSkillInfo(EnumDefine.SkillID.SHADOW_DANCE);
				if( skillInfo != null && skillInfo.dmgAttType == EnumDefine.DmgAttT.IC )
				{
					effId = 146;
				}
				GameObject bombEffObj = FxManager.PlayEff( effId, gameObject.transform.position, 0.0f );
				bombEffObj.SendMessage( "Look", GetDirection() );

				SndManager.PlaySnd( 22, gameObject );
			}

			if( m_Ctrl.IsAwake() )
			{
				// The collider is re-enabled for every phase; ShadowDance_Update turns it off each
				// time it advances a phase.
				m_WeaponCol.enabled = true;
				m_WeaponCol.radius = 4.5f;
				if( !m_Ctrl.IsSpawedTeamObj() )
				{
					if( m_ShadowDancePhase == m_ShadowDancePhaseMax )
					{
						ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
					}
					else
					{
						ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY_Small" );
					}
				}
			}
		}
		else if( m_CurSkillId == EnumDefine.SkillID.CRY_OF_WARRIOR )	// cry of warrior
		{
			if( m_Ctrl.IsAwake() )
			{
				WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
				// Cry of warrior enables no collider; its effect goes entirely through the
				// controller call.
				ctrl.OnCryOfWarriorHit();
				if( !m_Ctrl.IsSpawedTeamObj() )
				{
					ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
				}
			}
		}
		else if( m_CurSkillId == EnumDefine.SkillID.FREEZE_SLASH )	// freeze slash
		{
			// Freeze slash uses the same hit sounds, radius of 3.5 and camera shake as power
			// slash.
			SndManager.PlaySnd( 8, gameObject );
			SndManager.PlaySnd( 88, gameObject );

			if( m_Ctrl.IsAwake() )
			{
				m_WeaponCol.enabled = true;
				m_WeaponCol.radius = 3.5f;
				if( !m_Ctrl.IsSpawedTeamObj() )
				{
					ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
				}
			}
		}
	}

	/// <summary>
	/// A clip speed of 0.2 plays at one fifth of normal, giving a hit-stop. Example: Skill3 slows
	/// from 0.16 to 0.33 s of clip time, so those 0.17 clip seconds last about 0.85 s until
	/// OnSkillSlowEnd restores the speed.
	/// </summary>
	public void OnSkillSlowStart()
	{
		if( m_CurState == (int)FSDefine.eState_Hero_ItemAttack )
		{
			// The item-skill trigger type, cast to int, indexes the clip name table.
			string itemSkillAniName = HeroDefine.m_ItemSkillAniNames[(int)m_CurItemSkillTrigType];
			m_FBX.animation[itemSkillAniName].speed = 0.2f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.Min )			// power slash
		{
			m_FBX.animation["Skill3"].speed = 0.2f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.SHOCK_WAVE )		// shock wave
		{
			m_FBX.animation["Skill2"].speed = 0.2f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.FATAL_CIRCLE )		// fatal circle
		{
			if( m_Ctrl.IsAwake() )
			{
				FxManager.PlayHeroSkillEff();
			}

			// Random.Range(0, 3) yields 0, 1 or 2, so sound 9 plays one time in three and sound 32
			// otherwise.
			int rndVal = Random.Range(0,3);
			if( rndVal == 0 )
			{
				SndManager.PlaySnd( 9, gameObject );
			}
			else
			{
				SndManager.PlaySnd( 32, gameObject );
			}
			m_FBX.animation["Skill4"].speed = 0.2f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.SHADOW_DANCE )		// shadow dancing
		{
			if( m_Ctrl.IsAwake() )
			{
				FxManager.PlayHeroSkillEff();
			}
			// Only the final phase clip is slowed, because only that clip registers slow events in
			// Init.
			m_FBX.animation[HeroDefine.m_ShadowDanceAniNames[m_ShadowDancePhaseMax]].speed = 0.2f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.CRY_OF_WARRIOR )	// cry of warrior
		{
			m_FBX.animation["Skill6"].speed = 0.2f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.FREEZE_SLASH )		// freeze slash
		{
			m_FBX.animation["Skill3"].speed = 0.2f;
		}
	}

	public void OnSkillSlowEnd()
	{
		// Sets speed 1.0 on the clip each branch names, ending the hit-stop.
		if( m_CurState == (int)FSDefine.eState_Hero_ItemAttack )
		{
			string itemSkillAniName = HeroDefine.m_ItemSkillAniNames[(int)m_CurItemSkillTrigType];
			m_FBX.animation[itemSkillAniName].speed = 1.0f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.Min )			// power slash
		{
			m_FBX.animation["Skill3"].speed = 1.0f;
		}
		else if(m_CurSkillId == EnumDefine.SkillID.SHOCK_WAVE )		// shock wave
		{
			m_FBX.animation["Skill2"].speed = 1.0f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.FATAL_CIRCLE )		// fatal circle
		{
			m_FBX.animation["Skill4"].speed = 1.0f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.SHADOW_DANCE )		// shadow dancing
		{
			m_FBX.animation[HeroDefine.m_ShadowDanceAniNames[4]].speed = 1.0f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.CRY_OF_WARRIOR )	// cry of warrior
		{
			m_FBX.animation["Skill6"].speed = 1.0f;
		}
		else if( m_CurSkillId == EnumDefine.SkillID.FREEZE_SLASH )		// freeze slash
		{
			m_FBX.animation["Skill3"].speed = 1.0f;
		}
	}

	public void OnIntroActionHit_1()
	{
		// Undoes the 0.1 time scale set in IntroAction2_Enter.
		Time.timeScale = 1.0f;
	}

	public void OnIntroActionHit_2()
	{
		FxManager.PlayStoryEff( 7, gameObject.transform.position, 0.0f );
		SndManager.PlaySnd( 22, gameObject );
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
	}

	#endregion

	#region State Callback

	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter(param);
	}

	public override void Attack_Enter( StateParam param )
	{
		base.Attack_Enter(param);

		// The dust effect is started only when it is not already playing, so a running effect is
		// not restarted with every combo swing.
		if (!m_DustEff.isPlaying)
		{
			m_DustEff.Play();
		}
	}

	public override void ItemSkillBuff_Enter( StateParam param )
	{
		base.ItemSkillBuff_Enter( param );
		// Each of the three item-skill entries plays sound 172 after the base entry.
		SndManager.PlaySnd( 172, gameObject );
	}

	public override void ItemSkillDebuff_Enter( StateParam param )
	{
		base.ItemSkillDebuff_Enter( param );
		SndManager.PlaySnd( 172, gameObject );
	}

	public override void ItemSkillAttack_Enter( StateParam param )
	{
		base.ItemSkillAttack_Enter( param );
		SndManager.PlaySnd( 172, gameObject );

		if( m_Ctrl.IsAwake() && !m_Ctrl.IsSpawedTeamObj() )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_FatalCircle" );

			Vector3 forceDir = Vector3.zero;
			// The push on the camera target opposes the hero's facing. Example: a direction of
			// (0.6, 0, 0.8) gives forceDir (-0.6, 0, -1), scaled by 500 to (-300, 0, -500).
			if( m_Direction.z >= 0.0f )
			{
				forceDir.z = -1.0f;
			}
			else
			{
				forceDir.z = 1.0f;
			}
			forceDir.x = -m_Direction.x;
			
			ObjectManager.m_MainCamTarget.rigidbody.AddForce( forceDir * 500.0f );
		}
	}

	public override void PetSkill_Enter( StateParam param )
	{
		base.PetSkill_Enter(param);
		SndManager.PlaySnd( 39, gameObject );
	}

	public void DashAttack_Enter( StateParam param )
	{
		SndManager.PlaySnd(10, gameObject);		// hawk attack voice

        // Movement comes from DashAttack_Update; the clip's end event returns the hero to Idle.
        PlayAni("Combo1_1", 0.0f, true);
    }

	public void DashAttack_Update( float delta )
	{
		m_StateTimer += delta;

		// The counter grows before the check, so a step that would reach the cap is not taken.
		// Example: with a cap of 4.7 and delta 0.02 (1.2 per frame), the hero moves on three
		// frames to 3.6 and then stops. The position changes through the transform rather than the
		// rigidbody.
		m_CurDashAttackMove += 60.0f * delta;
		if( m_CurDashAttackMove < m_DashAttackMoveMax )
		{
			Vector3 pos = gameObject.transform.position;
			pos += GetDirection() * 60.0f * delta;
			gameObject.transform.position = pos;
		}
	}

    public void PowerSlash_Enter(StateParam param)
    {
        PlayAni("Skill3", 0.0f, true);

		// Sound 9 plays one time in three and sound 87 otherwise.
		int rndVal = Random.Range(0,3);
		if( rndVal == 0 )
		{
			SndManager.PlaySnd(9, gameObject);
		}
		else
		{
			SndManager.PlaySnd(87, gameObject);
		}

		// Effect 144 replaces it when RefreshOption has made power slash thunder. Parenting the
		// effect keeps it attached as the hero lunges.
		int effId = 4;		// warrior power slash
		HeroSkillInfo skillInfo = GetSkillInfo( EnumDefine.SkillID.Min );
		if( skillInfo != null && skillInfo.dmgAttType == EnumDefine.DmgAttT.TD )
		{
			effId = 144;	
		}
		GameObject bombEffObj = FxManager.PlayEff( effId, gameObject.transform.position, 0.0f );
		bombEffObj.SendMessage( "Look", GetDirection() );
		bombEffObj.transform.parent = gameObject.transform;

		if( m_Ctrl.IsAwake() && !m_Ctrl.IsSpawedTeamObj() )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_PowerSlash" );
		}
    }

	public void PowerSlash_Update( float delta )
	{
		// Only the timer advances, which feeds the PvP timing in ResearchAttEffType.
		m_StateTimer += delta;
	}

	public void ShockWave_Enter( StateParam param )
	{
		PlayAni( "Skill2", 0.0f, true );

		SndManager.PlaySnd( 6, gameObject );			// warrior shotwave target noti
		SndManager.PlaySnd( 7, gameObject );			// warrior shotwave consume

		FxManager.PlayEff( 104, gameObject.transform.position );

		if( m_Ctrl.IsAwake() )
		{
			WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
			// The controller hears of the cast at entry, before the hit event at 0.76 s.
			ctrl.OnShockWaveStart();

			if( !m_Ctrl.IsSpawedTeamObj() )
			{
				ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_ShockWave" );
			}
		}
	}

	public void ShockWave_Update( float delta )
	{
		m_StateTimer += delta;
	}

	public void FatalCircle_Enter( StateParam param )
	{
		PlayAni( "Skill4", 0.0f, true );

		// Effect 145 replaces it when RefreshOption has made fatal circle fire.
		int effId = 5;		// warrior fatal circal
		HeroSkillInfo skillInfo = GetSkillInfo(EnumDefine.SkillID.FATAL_CIRCLE);
		if( skillInfo != null && skillInfo.dmgAttType == EnumDefine.DmgAttT.FR )
		{
			effId = 145;	// warrior firecircal
		}
		GameObject bombEffObj = FxManager.PlayEff( effId, gameObject.transform.position, 0.0f );
		bombEffObj.SendMessage( "Look", GetDirection() );

		SndManager.PlaySnd( 31, gameObject );

		FxManager.PlayEff( 104, gameObject.transform.position );

		if( m_Ctrl.IsAwake() )
		{
			WarriorCtrl ctrl = (WarriorCtrl)m_Ctrl;
			ctrl.OnFatalCircleStart();

			if( !m_Ctrl.IsSpawedTeamObj() )
			{
				ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_FatalCircle" );
			}
		}
	}

	public void FatalCircle_Update( float delta )
	{
		m_StateTimer += delta;
	}

	public void WhirlWind_Enter( StateParam param )
	{
		// The spin clip runs at speed 0.7, the same argument position through which ShadowDance
		// passes animSpd.
		PlayAni( "Skill1", 0.0f, true, 0.7f );

		SndManager.PlaySnd( 40, gameObject );
		SndManager.PlaySnd( 41, gameObject );

		// The effect follows the hero as a child object and stays until WhirlWind_Exit stops it.
		m_WhirlWindEff = FxManager.PlayEff( 26, gameObject.transform.position, 0.0f );
		m_WhirlWindEff.transform.parent = gameObject.transform;

		if( m_Ctrl.IsAwake() && !m_Ctrl.IsSpawedTeamObj() )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
		}
	}

	public void WhirlWind_Update( float delta )
	{
		m_StateTimer += delta;

		// The spin lasts the timeMax carried by the message, then returns to Idle.
		if( m_StateTimer >= m_CurSkillTimeMax )
		{
			ChangeState( (int)StateCommon.eStateCommon.Idle, null );
			return;
		}

		// m_MoveDirection starts at zero and is set only by WhirlWindMove messages, and its length
		// scales the speed. Example: a base speed of 6 and a unit direction give 3 units per
		// second.
		float moveSpd = GetStatusBase(EnumDefine.BaseStatT.MS) * 0.50f;
		gameObject.rigidbody.velocity = m_MoveDirection * moveSpd;
	}

	public void WhirlWind_Exit()
	{
		FxManager.StopEff( m_WhirlWindEff );
	}

	public void ShadowDance_Enter( StateParam param )
	{
		// Phase 0 starts at the first marker at a quarter of normal clip speed.
		FxManager.PlayEff( 3, m_ShadowDancePos[m_ShadowDancePhase].transform.position, 0.0f);

		PlayAni( HeroDefine.m_ShadowDanceAniNames[m_ShadowDancePhase], 0.0f, true, 0.25f);

		SndManager.PlaySnd( 3, gameObject );			// invasion amaging eye flash
		SndManager.PlaySnd( 10, gameObject );			// hawk attack voice

		if( m_Ctrl.IsAwake() && !m_Ctrl.IsSpawedTeamObj() )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_ShadowDance" );
		}
	}

	public void ShadowDance_Update( float delta )
	{
		m_StateTimer += delta;

		// Once the final phase is reached nothing advances; the phase stays there.
		if( m_ShadowDancePhase >= HeroDefine.m_ShadowDanceAniNames.Length-1 )
		{
			return;
		}

		// A phase advances every 0.3 s. Example: with hitCount 3 and a final index of 4, phase 1
		// starts at 0.3 s; at 0.6 s phase 2 equals hitCount - 1 and is replaced by 4, so three
		// strikes play as phases 0, 1 and 4. A hitCount of 1 or less never matches after the first
		// increment, so every phase plays.
		if( m_StateTimer >= 0.3f )
		{
			m_ShadowDancePhase++;
			if( m_ShadowDanceHitCount-1 == m_ShadowDancePhase )
			{
				m_ShadowDancePhase = m_ShadowDancePhaseMax;
			}
			m_WeaponCol.enabled = false;

			m_StateTimer = 0.0f;

			float animSpd = 0.25f;
			if( m_ShadowDancePhase == m_ShadowDancePhaseMax )
			{
				// The final strike turns the hero to face the opposite way and plays at normal
				// speed.
				Vector3 newDir = GetDirection();
				newDir.x = -newDir.x;
				newDir.z = -newDir.z;
				Look( newDir );

				animSpd = 1.0f;

				int rndVal = Random.Range(0,2);
				if( rndVal == 0 )
				{
					SndManager.PlaySnd( 39, gameObject );			// hawk attack
				}
				else
				{
					SndManager.PlaySnd( 7, gameObject );			// warrior final hit
				}
			}
			else
			{
				// Random.Range(3, 5) returns 3 or 4.
				int sndIdx = Random.Range(3,5);		
				SndManager.PlaySnd( sndIdx, gameObject );		// whwwwing
			}
			SndManager.PlaySnd( 10, gameObject );			// hawk attack voice

			// m_ShadowDancePos must hold an entry for this phase index, or the array access
			// throws.
			FxManager.PlayEff( 3, m_ShadowDancePos[m_ShadowDancePhase].transform.position, 0.0f) ;

			PlayAni( HeroDefine.m_ShadowDanceAniNames[m_ShadowDancePhase], 0.0f, true, animSpd);
		}
	}

	public void CryOfWarrior_Enter( StateParam param )
	{
		// Cry of warrior hits at 0.66 s through OnSkillOn and needs no movement here.
		PlayAni( "Skill6", 0.0f, true );

		SndManager.PlaySnd( 42, gameObject );
		SndManager.PlaySnd( 43, gameObject );
	}

	public void CryOfWarrior_Update( float delta )
	{
		m_StateTimer += delta;
	}

	public void FreezeSlash_Enter( StateParam param )
	{
		// Freeze slash shares Skill3, its event timings and the power slash camera animation; only
		// its sounds and effect 65 differ.
		PlayAni( "Skill3", 0.0f, true );

		int rndVal = Random.Range(0,3);
		if( rndVal == 0 )
		{
			SndManager.PlaySnd(9, gameObject);
		}
		else
		{
			SndManager.PlaySnd(92, gameObject);				// warrior freeze slash
		}

		GameObject bombEffObj = FxManager.PlayEff( 65, gameObject.transform.position, 0.0f );
		bombEffObj.SendMessage( "Look", GetDirection() );
		bombEffObj.transform.parent = gameObject.transform;

		if( m_Ctrl.IsAwake() && !m_Ctrl.IsSpawedTeamObj() )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_PowerSlash" );
		}
	}

	public void FreezeSlash_Update( float delta )
	{
		m_StateTimer += delta;
	}

	public void ElectricWind_Enter( StateParam param )
	{
		// The electric spin mirrors WhirlWind but uses effect 66, stored in the same
		// m_WhirlWindEff field.
		PlayAni( "Skill1", 0.0f, true, 0.7f );

		SndManager.PlaySnd( 40, gameObject );
		SndManager.PlaySnd( 41, gameObject );

		m_WhirlWindEff = FxManager.PlayEff( 66, gameObject.transform.position, 0.0f );
		m_WhirlWindEff.transform.parent = gameObject.transform;

		if( m_Ctrl.IsAwake() && !m_Ctrl.IsSpawedTeamObj() )
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
		}
	}

	public void ElectricWind_Update( float delta )
	{
		m_StateTimer += delta;

		// Ends after the message's timeMax, exactly as WhirlWind does.
		if( m_StateTimer >= m_CurSkillTimeMax )
		{
			ChangeState( (int)StateCommon.eStateCommon.Idle, null );
			return;
		}

		float moveSpd = GetStatusBase(EnumDefine.BaseStatT.MS) * 0.50f;
		gameObject.rigidbody.velocity = m_MoveDirection * moveSpd;
	}

	public void ElectricWind_Exit()
	{
		FxManager.StopEff( m_WhirlWindEff );
	}

	public void Exhaust_Enter( StateParam param )
	{
		// Exhaust and BackJump only play a clip and count time; neither ends itself.
		PlayAni( "CutScene1", 0.0f, true );
	}

	public void Exhaust_Update( float delta )
	{
		m_StateTimer += delta;
	}


	public void BackJump_Enter( StateParam param )
	{
		PlayAni( "CutScene3", 0.0f, true );
	}

	public void BackJump_Update( float delta )
	{
		m_StateTimer += delta;
	}

	public void IntroActionReady_Enter( StateParam param )
	{
		// This state stays until other code changes it; its update does nothing.
		PlayAni( "CutScene6", 0.2f, false);
	}

	public void IntroActionReady_Update( float delta )
	{
	}

	public void IntroAction1_Enter( StateParam param )
	{
	}

	public void IntroAction1_Update( float delta )
	{
		m_StateTimer += delta;
		// After 1 s the intro moves on to IntroAction2, giving the chain IntroAction1, then 2,
		// then 3.
		if( m_StateTimer >= 1.0f )
		{
			ChangeState( (int)eState.IntroAction2, null );
			return;
		}
	}

	public void IntroAction2_Enter( StateParam param )
	{
		SndManager.PlaySnd( 24, gameObject );

		FxManager.PlayHeroSkillEff();

		// The slowed time stays until OnIntroActionHit_1 fires from CutScene7 and sets it back to
		// 1.
		Time.timeScale = 0.1f;		// for click animation	

		PlayAni( "CutScene7", 0.0f, true );

		// cam ani
		GameObject camObj = GameObject.FindWithTag( "MainCamObj" );
		// The object tagged "MainCamObj" must exist and carry SelectHeroCamera, or this line
		// throws NullReferenceException.
		SelectHeroCamera mainCam = camObj.GetComponent<SelectHeroCamera>();
		mainCam.PlayCamAni( "Ani_CAM_SelectWarrior_002",0 );
	}

	public void IntroAction2_Update( float delta )
	{
		m_StateTimer += delta;
		// After 0.5 s the intro moves on to IntroAction3.
		if( m_StateTimer >= 0.5f )
		{
			ChangeState( (int)eState.IntroAction3, null );
			return;
		}
	}

	public void IntroAction3_Enter( StateParam param )
	{
		// The character select scene is notified only when one is present, then the hero blends
		// into Idle.
		CharacterSelectScene charSelect = PlayHelper.GetCharSelectScene();
		if( charSelect != null )
		{
			charSelect.OnEndHeroIntroAction(GetJobT());
		}

		PlayAni( "Idle", 0.2f, false);
	}

	public void IntroAction3_Update( float delta )
	{
	}

	#endregion

#endregion

	public void OnMsg_DashAttack( BaseMsgData baseData )
	{
		DashAttack_MsgData data = (DashAttack_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;
		Look( data.dir.Get() );

		// Example: a target 5 units away gives a dash cap of 4.7. A target within 0.3 makes the
		// cap negative, so the dash plays without moving.
		Vector3 diffPos = data.targetPos.Get() - gameObject.transform.position;
		m_DashAttackMoveMax = (diffPos.magnitude) - 0.3f;
		m_CurDashAttackMove = 0.0f;

		ChangeState( (int)eState.DashAttack, null );
	}

	public void OnMsg_PowerSlash( BaseMsgData baseData )
	{
		PowerSlash_MsgData data = (PowerSlash_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;
		Look( data.dir.Get() );

		// Power slash is keyed by SkillID.Min in every check in this class.
		m_CurSkillId = EnumDefine.SkillID.Min;

		ChangeState( (int)eState.PowerSlash, null );
	}

	public void OnMsg_ShockWave( BaseMsgData baseData )
	{
		ShockWave_MsgData data = (ShockWave_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;
		Look( data.dir.Get() );

		m_CurSkillId = EnumDefine.SkillID.SHOCK_WAVE;

		ChangeState( (int)eState.ShockWave, null );
	}

	public void OnMsg_FatalCircle( BaseMsgData baseData )
	{
		FatalCircle_MsgData data = (FatalCircle_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;
		Look( data.dir.Get() );

		m_CurSkillId = EnumDefine.SkillID.FATAL_CIRCLE;
		// OnSkillOn uses this range as the weapon collider's radius when gathering hits.
		m_CurSkillRange = data.range;

		ChangeState( (int)eState.FatalCircle, null );
	}

	public void OnMsg_WhirlWind( BaseMsgData baseData )
	{
		WhirlWind_MsgData data = (WhirlWind_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;
		Look( data.dir.Get() );

		m_CurSkillId = EnumDefine.SkillID.WHIRL_WIND;
		// The duration and a zero move direction are set before ChangeState, so the spin starts
		// standing still until a move message arrives.
		m_CurSkillTimeMax = data.timeMax;

		m_MoveDirection = Vector3.zero;

		ChangeState( (int)eState.WhirlWind, null );
	}

	public void OnMsg_WhirlWindMove( BaseMsgData baseData )
	{
		// Move messages are ignored unless the spin is running.
		int curState = GetCurState();
		if( curState != (int)eState.WhirlWind )
		{
			return;
		}

		WhirlWindMove_MsgData data = (WhirlWindMove_MsgData)baseData;
		Vector3 nextPos = data.pos.Get();
		Vector3 nextDir = data.dir.Get();
		Vector3 nextMove = data.moveDir.Get();

		// Within 0.01 of the reported position, the hero snaps to it and adopts its move
		// direction, facing that direction or the reported facing when it is zero. Farther away,
		// the hero steers toward the reported position at the move vector's speed. Example: from
		// the origin toward (3, 0, 4) with a unit move, m_MoveDirection becomes (0.6, 0, 0.8).
		Vector3 diffPos = (nextPos - gameObject.transform.position);
		if( diffPos.magnitude < 0.01f )
		{
			gameObject.transform.position = nextPos;
			m_MoveDirection = nextMove;

			if( nextMove != Vector3.zero )
			{
				Look( nextMove );
			}
			else
			{
				Look( nextDir );
			}
		}
		else
		{
			diffPos.Normalize();
			diffPos = diffPos * nextMove.magnitude;
			m_MoveDirection = diffPos;
			Look( diffPos );
		}
	}

	public void OnMsg_ShadowDance( BaseMsgData baseData )
	{
		ShadowDance_MsgData data = (ShadowDance_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;
		Look( data.dir.Get() );

		m_CurSkillId = EnumDefine.SkillID.SHADOW_DANCE;
		// The phase is reset before ChangeState so ShadowDance_Enter starts from marker 0.
		m_ShadowDanceHitCount = data.hitCount;
		m_ShadowDancePhase = 0;

		ChangeState( (int)eState.ShadowDance, null );
	}

	public void OnMsg_CryOfWarrior( BaseMsgData baseData )
	{
		CryOfWarrior_MsgData data = (CryOfWarrior_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;
		Look( data.dir.Get() );

		m_CurSkillId = EnumDefine.SkillID.CRY_OF_WARRIOR;

		ChangeState( (int)eState.CryOfWarrior, null );
	}

	public void OnMsg_FreezeSlash( BaseMsgData baseData )
	{
		FreezeSlash_MsgData data = (FreezeSlash_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;
		Look( data.dir.Get() );

		m_CurSkillId = EnumDefine.SkillID.FREEZE_SLASH;

		ChangeState( (int)eState.FreezeSlash, null );
	}

	public void OnMsg_ElectricWind( BaseMsgData baseData )
	{
		ElectricWind_MsgData data = (ElectricWind_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		gameObject.rigidbody.velocity = Vector3.zero;
		Look( data.dir.Get() );

		m_CurSkillId = EnumDefine.SkillID.ELECTRIC_WIND;
		// Mirrors OnMsg_WhirlWind for the electric spin.
		m_CurSkillTimeMax = data.timeMax;

		m_MoveDirection = Vector3.zero;

		ChangeState( (int)eState.ElectricWind, null );
	}

	public void OnMsg_ElectricWindMove( BaseMsgData baseData )
	{
		// Same steering as OnMsg_WhirlWindMove, accepted only in the ElectricWind state.
		int curState = GetCurState();
		if( curState != (int)eState.ElectricWind )
		{
			return;
		}

		ElectricWindMove_MsgData data = (ElectricWindMove_MsgData)baseData;
		Vector3 nextPos = data.pos.Get();
		Vector3 nextDir = data.dir.Get();
		Vector3 nextMove = data.moveDir.Get();

		Vector3 diffPos = (nextPos - gameObject.transform.position);
		if( diffPos.magnitude < 0.01f )
		{
			gameObject.transform.position = nextPos;
			m_MoveDirection = nextMove;

			if( nextMove != Vector3.zero )
			{
				Look( nextMove );
			}
			else
			{
				Look( nextDir );
			}
		}
		else
		{
			diffPos.Normalize();
			diffPos = diffPos * nextMove.magnitude;
			m_MoveDirection = diffPos;
			Look( diffPos );
		}
	}
}

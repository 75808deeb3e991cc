/*
 * Implements the common monster behaviour on top of _BaseCharacter's state machine and message
 * table. Init registers state functions, network message handlers and animation-clip events.
 * Enable resets a pooled monster for a new spawn, reloads its ex skills and moves it to Advent or
 * Idle. The ex-skill lists and rate bands built by RefreshExSkills and SetExSkills are read later
 * by the debuff block check, the option bonuses and the Issue* pickers. SetStatus and
 * SetStatusByLevel fill stats from table data, and the OnMsg_ handlers and per-state Enter/Update
 * functions drive hits, bullets, summons, spells and death.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Subclasses override the virtual hooks (IsRewardMonster, IsShowMonGuide, OnCreateMonster, the
/// Enter functions, ForceDead) and add their own states numbered from eState.Max onward.
/// </summary>
public class _BaseMonster : _BaseCharacter
{
	/// <summary>
	/// The first members reuse the base class state numbers, so an int cast from either enum
	/// reaches the same state registered in Init.
	/// </summary>
	public enum eState {
        Spawn = (int)_BaseCharacter.eState.Advent,		// 등장
        Idle = (int)_BaseCharacter.eState.Idle,
        DeadAward = (int)_BaseCharacter.eState.Die,		// 죽음 (보상)
        /// <summary>
        /// Init registers this id with SpellSkill_Enter. OnMsg_SpellSkill enters it, and the
        /// OnSpellEnd clip event leaves it.
        /// </summary>
        SpellSkill = 14,
        Max,

        // The first state of each monster's own list starts at Max (15).
        NearAttack = Max,

        // Ex skill phase given to RefreshExSkills: jumping out reloads the first table (the one
        // loaded at spawn), jumping back in loads the second one.
        JumpOut = 1,
        JumpIn = 2,
	}

	/// <summary>
	/// Filled together by SetStatus from the mob list row and its reference row.
	/// </summary>
	protected int m_RefTbl;
	/// <summary>
	/// Selects the NMB or FMB stat columns in SetStatusByLevel. Any other value leaves base attack,
	/// defence, HP and MP at 0.
	/// </summary>
	protected EnumDefine.MobStatusT m_Type;
	protected EnumDefine.DmgAttT m_AttrubutT;
	/// <summary>
	/// Stays unset until SetStatus finds both table rows, so GetDspName can return null before
	/// that.
	/// </summary>
	protected string m_DspName;
	protected string m_IconName;
	
	/// <summary>
	/// Init sets it to Min and SetGrade changes it. It indexes the per-grade stat arrays and picks
	/// which ex-skill table, HP rate and reward rules apply.
	/// </summary>
	protected EnumDefine.MonGrade m_Grade;
	
	/// <summary>
	/// Found among the children in Init. Every use in this class checks it for null first, and
	/// damage numbers and the stun effect are placed at its position.
	/// </summary>
	protected MonHpBar m_HpBar;
	/// <summary>
	/// Set only by DisableMonHpBar and cleared only in Init, so it survives Enable. Only
	/// RefreshHpBar honours it, and SetActiveHpBar and GetHeadDummy can still show the bar.
	/// </summary>
	protected bool m_bDisableMonHpBar;

	/// <summary>
	/// Taken from the capsule radius in Init and used as the scale for the advent, body, anger,
	/// death and spell effects.
	/// </summary>
	protected float m_BodyRange;
	/// <summary>
	/// Offset from the pivot to the body middle. It stays zero when the monster has no HP bar.
	/// </summary>
	protected Vector3 m_BodyCenter;

	/// <summary>
	/// The first transform named "Dummy_Center" in the hierarchy, or null. The body and anger
	/// effects are parented to it so they follow the body.
	/// </summary>
	protected Transform m_DummyCenter;

	/// <summary>
	/// Cleared in Enable and set by ForceDead. This class only writes it.
	/// </summary>
	protected bool m_bForceDead;

	/// <summary>
	/// Each list holds the ex skills of one trigger type. RefreshExSkills empties all four and
	/// SetExSkills refills them, so the list objects are reused across spawns.
	/// </summary>
	protected List<BaseMonExSkill> m_InitBuffExSkills = new List<BaseMonExSkill>();
	protected List<BaseMonExSkill> m_PassiveExSkills = new List<BaseMonExSkill>();
	protected List<BaseMonExSkill> m_ActiveOnHitExSkills = new List<BaseMonExSkill>();
	protected List<BaseMonExSkill> m_SpellExSkills = new List<BaseMonExSkill>();

	/// <summary>
	/// Effect id for the extra spell hit effect, or -1 for none. OnMsg_SpellSkill sets it, Enable
	/// resets it and OnSpellHit reads it.
	/// </summary>
	protected int m_CurSpellHitId;

	/// <summary>
	/// When true, Idle and Attacked messages neither move nor turn the monster. MoveTo and Turn
	/// messages ignore this flag.
	/// </summary>
	protected bool m_bIgnorePosDirOnMsg;

	/// <summary>
	/// True only for summons. Enable clears it, EnableSpawnMonster sets it, and IsRewardMonster
	/// turns it into "no reward".
	/// </summary>
	protected bool m_bSpawnMonster;

	/// <summary>
	/// Speed applied along the facing direction by OnSkillMoveStart. A value of 0 turns that push
	/// off.
	/// </summary>
	public float m_SkillMoveScalar = 0f;

	/// <summary>
	/// A negative time means no event. Init reads these time fields once, so changing them after
	/// Init adds no events.
	/// </summary>
	public float m_AdventEvtTime = -1f;
	public int m_AdventEvtSndId = -1;
	public float m_DieEvtTime = -1f;
	public int m_DieEvtSndId = -1;

	/// <summary>
	/// Init adds one OnMoveHit event on the Move clip per entry. For example, {0.2, 0.6} gives two
	/// move sounds during the clip.
	/// </summary>
	public float[] m_MoveHitTimes;
	/// <summary>
	/// Offset of the OnSpellHit event in the Spell1 clip. The default 0 fires it at the clip start.
	/// </summary>
	public float m_SpellSkillHitTime = 0f;
	/// <summary>
	/// Sound ids played on entering Advent and Die. A negative id plays nothing.
	/// </summary>
	public int m_AdventSndId = -1;
	public int m_DieSndId = -1;

	/// <summary>
	/// A non-negative value replaces the message-supplied duration in Stiff_Update or Slide_Update.
	/// </summary>
	public float m_CustomStiffTime = -1f;
	public float m_CustomSlideTime = -1f;

	/// <summary>
	/// Body effect played on every Enable. It is negative when there is none.
	/// </summary>
	public int m_BodyEffId = -1;

	public int m_MoveSndId = -1;

	/// <summary>
	/// Not reset by Enable, so a value set through SetShowAdventEff stays for later spawns of the
	/// same object.
	/// </summary>
	public bool m_bShowAdventEff = true;

	public string GetDspName()
	{
		return m_DspName;
	}
	
	/// <summary>
	/// Defence and attack attribute are the same single value, read from the mob list by SetStatus.
	/// </summary>
	public override EnumDefine.DmgAttT GetDefAttributT()
	{
		return m_AttrubutT;
	}

	public override EnumDefine.DmgAttT GetAttAttributT()
	{
		return m_AttrubutT;
	}
	
	/// <summary>
	/// Die_Enter consults this for normal, elite and stuff grades. A subclass can override it to
	/// withhold or force rewards.
	/// </summary>
	public virtual bool IsRewardMonster()
	{
		// Summoned monsters never give kill rewards.
		if(m_bSpawnMonster) return false;
		return true;
	}

	public void SetShowAdventEff( bool flag )
	{
		m_bShowAdventEff = flag;
	}

	// virtual
	public virtual bool IsShowMonGuide()
	{
		// The base monster returns true. Subclasses override it to hide the guide.
		return true;
	}

	/// <summary>
	/// Three checks run in order and the first success blocks: the base rules, a chance against
	/// every debuff, then a chance against one debuff type. The two chances roll separately. With
	/// BR_ALL_DEBUFF Param1 30 and BR_DEBUFF Param1 50 for the incoming type, a first roll of 70
	/// passes and a second roll of 40 still blocks.
	/// </summary>
	public override bool IsBlockDebuff(EnumDefine.DebuffT debuffId)
	{
		// for Super
		if(base.IsBlockDebuff(debuffId)) return true;

		BaseMonExSkill skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.BR_ALL_DEBUFF);
		if(skill != null)
		{
			// The float Random.Range includes both ends, so a Param1 of 100 always blocks and 0
			// blocks only on an exact 0 roll.
			float rnd = Random.Range(0f, 100f);
			if(rnd <= skill.GetParam1()) return true;
		}
		
		skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.BR_DEBUFF);
		if(skill != null)
		{
			// For BR_DEBUFF, Param2 holds the debuff type as a number, and only that one type is
			// tested against Param1's chance.
			EnumDefine.DebuffT type = (EnumDefine.DebuffT)(int)skill.GetParam2();

			if(type == debuffId)
			{
				float rnd = Random.Range(0f, 100f);
				if(rnd <= skill.GetParam1()) return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// The HP bar object doubles as the head anchor. There is none, and null is returned, when the
	/// monster has no bar.
	/// </summary>
	public override GameObject GetHeadDummy()
	{
		// Fetching the head dummy also makes the HP bar visible.
		if(m_HpBar == null) return null;
		m_HpBar.gameObject.SetActive(true);

		return m_HpBar.gameObject;
	}

	// Class Method
	public override void Init(int uid)
	{
		// Init wires states, message handlers and clip events, while Enable resets what each spawn
		// needs.
		base.Init(uid);

		m_ObjType = EnumDefine.ObjType.MON;

		m_Grade = EnumDefine.MonGrade.Min;

		m_bDisableMonHpBar = false;

		// Also the default scale for effects, so monsters with a larger capsule get proportionally
		// larger effects.
		m_BodyRange = m_CapsuleCol.radius;
		m_BodyCenter = Vector3.zero;

		m_bIgnorePosDirOnMsg = false;
		
		m_HpBar = gameObject.GetComponentInChildren<MonHpBar>();
		if( m_HpBar )
		{
			m_HpBar.SetInfo( gameObject );

			// The body centre sits halfway up to the HP bar. Advent and death effects are placed
			// there.
			m_BodyCenter.y = m_HpBar.transform.localPosition.y / 2;
		}

		// GetComponentsInChildren also includes this object itself, and the first name match wins.
		Transform[] xforms = gameObject.GetComponentsInChildren<Transform>();
		for(int i=0; i<xforms.Length; ++i)
		{
			if( xforms[i].name == "Dummy_Center" )
			{
				m_DummyCenter = xforms[i];
				break;
			}
		}
		
		// state ctrl init
		RegistState( (int)_BaseCharacter.eState.Sleep, 		new StateFunc.EnterFunc(Sleep_Enter), 		null, 						null );
		// States with only an Enter function (Sleep, Advent, Idle, Die, SpellSkill) end through
		// clip events or messages. Timed states carry an Update function, and only Stun has an
		// Exit, which stops its effect.
		RegistState( (int)_BaseCharacter.eState.Advent, 		new StateFunc.EnterFunc(Advent_Enter), 		null, 						null );
		RegistState( (int)_BaseCharacter.eState.Idle, 		 	new StateFunc.EnterFunc(Idle_Enter), 		null, 						null );
        RegistState( (int)_BaseCharacter.eState.MoveTo, 	 	new StateFunc.EnterFunc(MoveTo_Enter), 		new StateFunc.UpdateFunc(MoveTo_Update), 		null );
		RegistState( (int)_BaseCharacter.eState.Turn, 		 	new StateFunc.EnterFunc(Turn_Enter), 		new StateFunc.UpdateFunc(Turn_Update), 			null );
		RegistState( (int)_BaseCharacter.eState.Stiff, 	 	new StateFunc.EnterFunc(Stiff_Enter), 		new StateFunc.UpdateFunc(Stiff_Update), 		null );
		RegistState( (int)_BaseCharacter.eState.Slide, 	 	new StateFunc.EnterFunc(Slide_Enter), 		new StateFunc.UpdateFunc(Slide_Update), 		null );
		RegistState( (int)_BaseCharacter.eState.Down, 		 	new StateFunc.EnterFunc(Down_Enter), 		new StateFunc.UpdateFunc(Down_Update), 			null );
		RegistState( (int)_BaseCharacter.eState.StunSlide,  	new StateFunc.EnterFunc(StunSlide_Enter), 	new StateFunc.UpdateFunc(StunSlide_Update), 	null );
		RegistState( (int)_BaseCharacter.eState.Stun,				new StateFunc.EnterFunc(Stun_Enter), 		new StateFunc.UpdateFunc(Stun_Update), 			new StateFunc.ExitFunc(Stun_Exit) );
		RegistState( (int)_BaseCharacter.eState.Die, 		 	new StateFunc.EnterFunc(Die_Enter), 		null, 						null );
		RegistState( (int)eState.SpellSkill, 	new StateFunc.EnterFunc(SpellSkill_Enter), 	null, 						null );


		// msg handler regist
		RegistMsgHandler( eCmd.Idle, new OnMsgFunc(OnMsg_Idle) );
		// Each command id is routed to the OnMsg_ handler named after it. Registering a second
		// handler for the same command would follow whatever RegistMsgHandler does with
		// duplicates.
		RegistMsgHandler( eCmd.MoveTo, new OnMsgFunc(OnMsg_MoveTo) );
		RegistMsgHandler( eCmd.Turn, new OnMsgFunc(OnMsg_Turn) );
		RegistMsgHandler( eCmd.Attacked, new OnMsgFunc(OnMsg_Attacked) );
		RegistMsgHandler( eCmd.Die, new OnMsgFunc(OnMsg_Die) );
		RegistMsgHandler( eCmd.CreateBullet, new OnMsgFunc(OnMsg_CreateBullet) );
		RegistMsgHandler( eCmd.CreateBullets, new OnMsgFunc(OnMsg_CreateBullets) );
		RegistMsgHandler( eCmd.CreateMultiBullet, new OnMsgFunc(OnMsg_CreateMultiBullet) );
		RegistMsgHandler( eCmd.Buff, new OnMsgFunc(OnMsg_Buff) );
		RegistMsgHandler( eCmd.Debuff, new OnMsgFunc(OnMsg_Debuff) );
		RegistMsgHandler( eCmd.RemoveBuff, new OnMsgFunc(OnMsg_RemoveBuff) );
		RegistMsgHandler( eCmd.RemoveDebuff, new OnMsgFunc(OnMsg_RemoveDebuff) );
		RegistMsgHandler( eCmd.RemoveAllBuff, new OnMsgFunc(OnMsg_RemoveAllBuff) );
		RegistMsgHandler( eCmd.RemoveAllDebuff, new OnMsgFunc(OnMsg_RemoveAllDebuff) );
		RegistMsgHandler( eCmd.RemoveBuffList, new OnMsgFunc(OnMsg_RemoveBuffList) );
		RegistMsgHandler( eCmd.RemoveDebuffList, new OnMsgFunc(OnMsg_RemoveDebuffList) );
		RegistMsgHandler( eCmd.CreateMonsters, new OnMsgFunc(OnMsg_CreateMonsters) );
		RegistMsgHandler( eCmd.SpellSkill, new OnMsgFunc(OnMsg_SpellSkill) );
		
		// animation event init
		if(m_FBX.animation != null)
		{
			// End events are placed at the clip length, so Advent, Die and SpellSkill finish
			// exactly when their clip does. Without a clip the event is never registered.
			if(m_FBX.animation.GetClip("Advent") != null)
			{
				RegistAniEvt("Advent", "OnAdventEnd", m_FBX.animation.GetClip("Advent").length);
			}

			if(m_FBX.animation.GetClip("Die") != null)
			{
				RegistAniEvt("Die", "OnDieEnd", m_FBX.animation.GetClip("Die").length);
			}
			
			if(m_FBX.animation.GetClip("Spell1") != null)
			{
				RegistAniEvt("Spell1", "OnSpellHit", m_SpellSkillHitTime);
				RegistAniEvt("Spell1", "OnSpellEnd", m_FBX.animation.GetClip("Spell1").length);
			}
		}

		// These optional mid-clip events are registered even when the animation component or the
		// clip itself is absent.
		if(m_AdventEvtTime >= 0f)
		{
			RegistAniEvt("Advent", "OnAdventEvt", m_AdventEvtTime);
		}

		if(m_DieEvtTime >= 0f)
		{
			RegistAniEvt("Die", "OnDieEvt", m_DieEvtTime);
		}

		// m_MoveHitTimes must be assigned, even if empty, because Init reads its length without a
		// null check.
		for(int i=0; i<m_MoveHitTimes.Length; ++i)
		{
			RegistAniEvt("Move", "OnMoveHit", m_MoveHitTimes[i]);
		}
	}

	/// <summary>
	/// Each option type looks up one passive skill id and returns 0 when the monster lacks that
	/// skill. Only the first matching passive counts (see GetPassiveExSkill).
	/// </summary>
	protected override float GetOptUpValueFromMonPassiveSkill(EnumDefine.OptT optionType)
	{
		float value = 0f;

		BaseMonExSkill skill = null;

		if(optionType == EnumDefine.OptT.ATTR)
		{
			// With Param1 20 and Param2 30, a remaining rate of 25 returns 20 and a rate of 40
			// returns 0. Param2 is compared in the same scale that GetRemainHpRate returns.
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.ATTUP_ON_HPDW);
			if(skill != null)
			{
				// HP-threshold passives give Param1 only while the remaining HP rate is at or
				// below Param2. Above that threshold they add nothing.
				if(GetRemainHpRate() <= skill.GetParam2()) value = skill.GetParam1();
			}
		}
		else if(optionType == EnumDefine.OptT.DEFR)
		{
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.DEFUP_ON_HPDW);
			if(skill != null)
			{
				if(GetRemainHpRate() <= skill.GetParam2()) value = skill.GetParam1();
			}
		}
		else if(optionType == EnumDefine.OptT.MSR)
		{
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.MSUP_ON_HPDW);
			if(skill != null)
			{
				if(GetRemainHpRate() <= skill.GetParam2()) value = skill.GetParam1();
			}
		}

		// 속성댐 증가
		else if(optionType == EnumDefine.OptT.ND_UPR) 
		{
			//무속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.ND_UPR_UP);
			// The attribute damage up and down options apply at any HP and return Param1
			// unchanged.
			if(skill != null)
				value = skill.GetParam1();
		} 
		else if(optionType == EnumDefine.OptT.PD_UPR) 
		{
			//물리속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.PD_UPR_UP);
			if(skill != null)
				value = skill.GetParam1();
		} 
		else if(optionType == EnumDefine.OptT.ID_UPR) 
		{
			//독속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.ID_UPR_UP);
			if(skill != null)
				value = skill.GetParam1();
		} 
		else if(optionType == EnumDefine.OptT.TD_UPR)
		{
			//전격속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.TD_UPR_UP);
			if(skill != null)
				value = skill.GetParam1();
		} 
		else if(optionType == EnumDefine.OptT.FD_UPR)
		{
			//화염속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.FD_UPR_UP);
			if(skill != null)
				value = skill.GetParam1();
		}

		// 속성댐 감소
		else if(optionType == EnumDefine.OptT.ND_DOWNR) 
		{
			//무속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.ND_DOWNR_UP);
			if(skill != null)
				value = skill.GetParam1();
		} 
		else if(optionType == EnumDefine.OptT.PD_DOWNR) 
		{
			//물리속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.PD_DOWNR_UP);
			if(skill != null)
				value = skill.GetParam1();
		} 
		else if(optionType == EnumDefine.OptT.ID_DOWNR) 
		{
			//독속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.ID_DOWNR_UP);
			if(skill != null)
				value = skill.GetParam1();
		} 
		else if(optionType == EnumDefine.OptT.TD_DOWNR)
		{
			//전격속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.TD_DOWNR_UP);
			if(skill != null)
				value = skill.GetParam1();
		} 
		else if(optionType == EnumDefine.OptT.FD_DOWNR)
		{
			//화염속성
			skill = GetPassiveExSkill(EnumDefine.MonPassiveSkillID.FD_DOWNR_UP);
			if(skill != null)
				value = skill.GetParam1();
		}
		
		return value;
	}

	public override void SetTeamId( int teamId )
	{
		base.SetTeamId( teamId );
		// Every team except 100 is added to the hero-team monster list, which
		// ResearchRangeSkillHit also scans for targets.
		if(teamId != 100) ObjectManager.AddHeroTeamMonster(gameObject);
	}
	
	/// <summary>
	/// Attaches a range-indicator effect to the target, sized from its collider. A range type other
	/// than CIRCLE or CAPSULE does nothing.
	/// </summary>
	public void PlayAttackRangeEff(GameObject target, EnumDefine.SkillRangeT rangeT)
	{
		GameObject eff = null;
		float effSc = 0f;

		if(rangeT == EnumDefine.SkillRangeT.CIRCLE)
		{
			if(target.GetComponent<SphereCollider>() != null)
			{
				// The circle effect uses the sphere radius divided by 4, and the fallback scale of
				// 1 matches a radius of 4.
				effSc = target.GetComponent<SphereCollider>().radius / 4;
				eff = FxManager.PlayStoryEff(47, Vector3.zero, 0f);
                eff.transform.parent = target.transform;
                eff.transform.localPosition = target.GetComponent<SphereCollider>().center;
			}
			else
			{
				effSc = 1;
				eff = FxManager.PlayStoryEff(47, Vector3.zero, 0f);
                eff.transform.parent = target.transform;
                eff.transform.localPosition = Vector3.zero;
			}

			// Setting transform.parent keeps the world transform, so rotation and scale are reset
			// afterwards. Only SetEffScale then sets the size, for example radius 8 gives scale 2.
			eff.transform.localRotation = Quaternion.identity;
            eff.transform.localScale = Vector3.one;
			eff.GetComponentInChildren<BaseEff>().SetEffScale(effSc);

		}
		else if(rangeT == EnumDefine.SkillRangeT.CAPSULE)
		{
			if(target.GetComponent<CapsuleCollider>() != null)
			{
				// The capsule effect scale is the radius divided by 0.5, which is radius * 2, so
				// the fallback 4 matches a radius of 2.
				effSc = target.GetComponent<CapsuleCollider>().radius / (2f * 0.25f);
				eff = FxManager.PlayStoryEff(52, Vector3.zero, 0f);
                eff.transform.parent = target.transform;
                eff.transform.localPosition = target.GetComponent<CapsuleCollider>().center;
			}
			else
			{
				effSc = 4f;
				eff = FxManager.PlayStoryEff(52, Vector3.zero, 0f);
                eff.transform.parent = target.transform;
                eff.transform.localPosition = Vector3.zero;
			}

			eff.transform.localRotation = Quaternion.identity;
            eff.transform.localScale = Vector3.one;
			eff.GetComponentInChildren<BaseEff>().SetEffScale(effSc);
		}
	}

	/// <summary>
	/// Only stops RefreshHpBar from showing the bar. Init clears the flag again.
	/// </summary>
	public void DisableMonHpBar()
	{
		m_bDisableMonHpBar = true;
	}

	public void EnableSpawnMonster()
	{
		m_bSpawnMonster = true;
	}

	/// <summary>
	/// Order matters: base enable, HP bar hidden, spawn effects, flag resets, ex-skill reload, init
	/// buffs, and then the first state.
	/// </summary>
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		
		if(m_HpBar != null)
		{
			// The bar stays hidden until RefreshHpBar (on damage) or GetHeadDummy shows it.
			m_HpBar.Reset();
			m_HpBar.gameObject.SetActive(false);
		}

		if(m_bShowAdventEff)
		{
			// The advent effect sits at the spawn position plus the body centre and is scaled by
			// the body range.
			GameObject eff = FxManager.PlayStoryEff(13, pos + m_BodyCenter, 0f);
			eff.SendMessage("SetEffScale", m_BodyRange);
		}

		// In the lobby the body effect id is converted, and the converted id is the one played.
		int bodyEffId = m_BodyEffId;
		// The body effect is scaled to twice the body range and parented to m_DummyCenter so it
		// follows the body.
		if(bodyEffId >= 0)
		{
			if(PlayHelper.IsLobbyScene()) bodyEffId = PlayHelper.ConvertMonBodyEffInLobby(bodyEffId);
			GameObject eff = FxManager.PlayEff(bodyEffId, Vector3.zero);
			eff.SendMessage("SetEffScale", m_BodyRange*2f);

			eff.transform.parent = m_DummyCenter;
			eff.transform.localPosition = Vector3.zero;
			eff.transform.localRotation = Quaternion.identity;
			eff.transform.localScale = Vector3.one;
		}

		m_CapsuleCol.enabled = true;
		m_bForceDead = false;

		// -1 means no extra spell hit effect until the next OnMsg_SpellSkill.
		m_CurSpellHitId = -1;

		// Enable clears the summon flag. OnMsg_CreateMonsters therefore has to send
		// EnableSpawnMonster after Enable, or the summon would count as a reward monster.
		m_bSpawnMonster = false;

		SetCollisionMove(true);
		
		// Skills must be reloaded before the init buffs fire, because TrigInitBuff runs on the
		// freshly built list.
		RefreshExSkills(1);
		for(int i=0; i<m_InitBuffExSkills.Count; ++i)
		{
			m_InitBuffExSkills[i].TrigInitBuff();
		}
		
		// Monsters without an Advent clip go straight to Idle, since only the clip's end event
		// would leave Advent.
		if(m_FBX.animation != null && m_FBX.animation.GetClip("Advent") != null)
		{
			ChangeState((int)_BaseCharacter.eState.Advent);
		}
		else ChangeState((int)_BaseCharacter.eState.Idle);
	}

	/// <summary>
	/// Rebuilds all four ex-skill lists for the current game mode, grade and stage. A missing table
	/// is logged and leaves the lists empty. Modes or grades not handled below also leave them
	/// empty. Only the advent boss uses dataId (see eState.JumpOut and JumpIn), and Enable always
	/// passes 1.
	/// </summary>
	protected void RefreshExSkills(int dataId)
	{
		// Clearing first means a failed lookup leaves no skills from the previous spawn.
		m_InitBuffExSkills.Clear();
		m_PassiveExSkills.Clear();
		m_ActiveOnHitExSkills.Clear();
		m_SpellExSkills.Clear();

		EnumDefine.GameModeT gameMode = PlayerDataManager.GetGameModeT();
		EnumDefine.MonGrade grade = GetGrade();
		int stageId = PlayerDataManager.GetStageID();
		
		// Within each mode the grade checks are exclusive because m_Grade has one value, so at
		// most one table is loaded.
		if(gameMode == EnumDefine.GameModeT.NORMAL)
		{
			if(grade == EnumDefine.MonGrade.BOSS)
			{
				List<MonExSkillData> data = FileManager.findNorBossMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.ELITE)
			{
				List<MonExSkillData> data = FileManager.findNorEliteMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.NORMAL)
			{
				List<MonExSkillData> data = FileManager.findNorNorMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}
		}
		else if(gameMode == EnumDefine.GameModeT.RAID)
		{
			if(grade == EnumDefine.MonGrade.BOSS)
			{
				List<MonExSkillData> data = FileManager.findExDgBossMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.ELITE)
			{
				List<MonExSkillData> data = FileManager.findExDgEliteMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.NORMAL)
			{
				List<MonExSkillData> data = FileManager.findExDgNorMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}
		}
		else if(gameMode == EnumDefine.GameModeT.ADVENT)
		{
			if(grade == EnumDefine.MonGrade.BOSS)
			{
				List<MonExSkillData> data =null;
				// dataId picks between the two advent boss tables. Any other value leaves data
				// null and falls into the error path.
				if(dataId == 1)
				{
					data = FileManager.findAdventBossMonExSkillData(stageId);
				}
			    else if(dataId == 2)
				{
					data = FileManager.findAdventBossMonExSkillData_2(stageId);
				}
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.ELITE)
			{
				List<MonExSkillData> data = FileManager.findAdventEliteMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.NORMAL)
			{
				List<MonExSkillData> data = FileManager.findAdventNorMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}
		}
		else if(gameMode == EnumDefine.GameModeT.DAILY)
		{
			if(grade == EnumDefine.MonGrade.BOSS)
			{
				List<MonExSkillData> data = FileManager.findDailyBossMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.ELITE)
			{
				List<MonExSkillData> data = FileManager.findDailyEliteMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.NORMAL)
			{
				List<MonExSkillData> data = FileManager.findDailyNorMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}
		}
		else if(gameMode == EnumDefine.GameModeT.TRAINING)
		{
			if(grade == EnumDefine.MonGrade.BOSS)
			{
				List<MonExSkillData> data = FileManager.findTrainBossMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.ELITE)
			{
				List<MonExSkillData> data = FileManager.findTrainEliteMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}
			
			if(grade == EnumDefine.MonGrade.NORMAL)
			{
				List<MonExSkillData> data = FileManager.findTrainNorMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}
		}
		else if(gameMode == EnumDefine.GameModeT.INFINITY_TOWER)
		{
			// Infinity tower has no boss table, so a boss there runs with no ex skills.
			if(grade == EnumDefine.MonGrade.ELITE)
			{
				List<MonExSkillData> data = FileManager.findIfTowerEliteMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}

			if(grade == EnumDefine.MonGrade.NORMAL)
			{
				List<MonExSkillData> data = FileManager.findIfTowerNorMonExSkillData(stageId);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - StageId: " + stageId);
					return;
				}
				SetExSkills(data);
			}
		}

		// Pos-advent combines the common group 0 with the group chosen by PosAdventManager. Common
		// entries come first, so their on-hit and spell bands are assigned before the group's.
		if(gameMode == EnumDefine.GameModeT.POSADVENT)
		{
			if(grade == EnumDefine.MonGrade.BOSS)
			{
				List<MonExSkillData> commonData = FileManager.findPosAdventBossMonExSkillData(0);
				if(commonData == null)
				{
					Debug.LogError("Not Found MonExData - Id: 0");
					return;
				}
				List<MonExSkillData> data = FileManager.findPosAdventBossMonExSkillData(PosAdventManager.m_ExSkillGroupID);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - Id: " + stageId);
					return;
				}
				commonData.AddRange(data);
				SetExSkills(commonData);
			}
			if(grade == EnumDefine.MonGrade.ELITE)
			{
				List<MonExSkillData> commonData = FileManager.findPosAdventEliteMonExSkillData(0);
				if(commonData == null)
				{
					Debug.LogError("Not Found MonExData - Id: 0");
					return;
				}
				List<MonExSkillData> data = FileManager.findPosAdventEliteMonExSkillData(PosAdventManager.m_ExSkillGroupID);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - Id: " + stageId);
					return;
				}
				commonData.AddRange(data);
				SetExSkills(commonData);
			}
			if(grade == EnumDefine.MonGrade.NORMAL)
			{
				List<MonExSkillData> commonData = FileManager.findPosAdventNorMonExSkillData(0);
				if(commonData == null)
				{
					Debug.LogError("Not Found MonExData - Id: 0");
					return;
				}
				List<MonExSkillData> data = FileManager.findPosAdventNorMonExSkillData(PosAdventManager.m_ExSkillGroupID);
				if(data == null)
				{
					Debug.LogError("Not Found MonExData - Id: " + stageId);
					return;
				}
				commonData.AddRange(data);
				SetExSkills(commonData);
			}
		}
	}

	/// <summary>
	/// Builds one skill object per row and files it by trigger type. Rows of any other trigger type
	/// are initialised but kept in no list. Then consecutive 1–100 rate bands are laid out for the
	/// on-hit and spell lists separately.
	/// </summary>
	protected void SetExSkills(List<MonExSkillData> data)
	{
		for(int i=0; i<data.Count; ++i)
		{
			// The skill class comes from trigger type and sub id. It gets its owner and trigger
			// rate from OnInit and its buff, debuff and four parameters from SetInfo.
			BaseMonExSkill skill = BaseMonExSkill.GetInstance(data[i].TrigType, data[i].SubId);
			skill.OnInit(data[i].TrigType, data[i].SubId, data[i].TrigRate, this);
			skill.SetInfo(data[i].BuffId, data[i].DebuffId, data[i].Param1, data[i].Param2, data[i].Param3, data[i].Param4);

			if(data[i].TrigType == EnumDefine.MonExSkillTrigType.InitBuff)
			{
				m_InitBuffExSkills.Add(skill);
			}
			else if(data[i].TrigType == EnumDefine.MonExSkillTrigType.Passive)
			{
				m_PassiveExSkills.Add(skill);
			}
			else if(data[i].TrigType == EnumDefine.MonExSkillTrigType.ActiveOnHit)
			{
				m_ActiveOnHitExSkills.Add(skill);
			}
			else if(data[i].TrigType == EnumDefine.MonExSkillTrigType.Spell)
			{
				m_SpellExSkills.Add(skill);
			}
		}
		
		// assign rate
		int tmpMin = 1;
		// Bands follow list order. Rates 30, 0 and 50 give 1–30, no band, and 31–80, so a roll of
		// 81–100 picks nothing. Totals above 100 leave the later bands unreachable by the 1–100
		// roll.
		for(int i=0; i<m_ActiveOnHitExSkills.Count; ++i)
		{
			int rate = m_ActiveOnHitExSkills[i].GetTrigRate();
			if(rate <= 0) continue;

			int min = tmpMin;
			int max = tmpMin + rate - 1;
			m_ActiveOnHitExSkills[i].SetRateBand(min, max);
			tmpMin = max+1;
		}

		// The spell list starts its own band sequence at 1, independent of the on-hit bands.
		tmpMin = 1;
		for(int i=0; i<m_SpellExSkills.Count; ++i)
		{
			int rate = m_SpellExSkills[i].GetTrigRate();
			if(rate <= 0) continue;

			int min = tmpMin;
			int max = tmpMin + rate - 1;
			m_SpellExSkills[i].SetRateBand(min, max);
			tmpMin = max+1;
		}
	}
	
	/// <summary>
	/// Returns the live list, so callers see and affect later refreshes.
	/// </summary>
	public List<BaseMonExSkill> GetPassiveExSkillList()
	{
		return m_PassiveExSkills;
	}

	/// <summary>
	/// Matches on sub id only. With duplicate sub ids the earliest entry in list order is returned.
	/// </summary>
	public BaseMonExSkill GetPassiveExSkill(EnumDefine.MonPassiveSkillID id)
	{
		BaseMonExSkill skill = m_PassiveExSkills.Find(delegate(BaseMonExSkill x){
			return x.GetSubId() == (int)id;
		});

		if(skill != null) return skill;
		
		return null;
	}

	/// <summary>
	/// Picks at most one on-hit skill per call using the bands from SetExSkills. It returns null
	/// when the list is empty or the roll lands past the last band.
	/// </summary>
	public BaseMonExSkill IssueActiveOnHitExSkill()
	{
		if(m_ActiveOnHitExSkills.Count <= 0) return null;

		// Random.Range with int arguments excludes the upper bound, so this rolls 1..100 to match
		// the bands built in SetExSkills.
		int rnd = Random.Range(1, 101);
		for(int i=0; i<m_ActiveOnHitExSkills.Count; ++i)
		{
			int min = m_ActiveOnHitExSkills[i].GetMinRateBand();
			int max = m_ActiveOnHitExSkills[i].GetMaxRateBand();
			if(rnd >= min && rnd <= max)
				return m_ActiveOnHitExSkills[i];
		}

		return null;
	}

	public BaseMonExSkill IssueActiveOnHitExSkill(int DebuffId)
	{
		// This only bails out early when both the id is -1 and the list is empty. Otherwise it
		// returns the first on-hit skill whose debuff id matches, or null.
		if(DebuffId == -1 && m_ActiveOnHitExSkills.Count <= 0) return null;

		return m_ActiveOnHitExSkills.Find(delegate(BaseMonExSkill x){
			return x.GetDebuffId() == DebuffId;
		});
	}

	public int GetSpellExSkillCount()
	{
		return m_SpellExSkills.Count;
	}
	
	/// <summary>
	/// Same roll and band rule as the on-hit picker, applied to the spell list.
	/// </summary>
	public BaseMonExSkill IssueSpellExSkill()
	{
		if(m_SpellExSkills.Count <= 0) return null;

		int rnd = Random.Range(1, 101);
		for(int i=0; i<m_SpellExSkills.Count; ++i)
		{
			int min = m_SpellExSkills[i].GetMinRateBand();
			int max = m_SpellExSkills[i].GetMaxRateBand();
			if(rnd >= min && rnd <= max)
				return m_SpellExSkills[i];
		}
		
		return null;
	}

	public BaseMonExSkill IssueSpellExSkillFromData(bool isBuff, int subId, int mainId)
	{
		// Buff skills match on buff id and the others on debuff id. Both also need the sub id to
		// match, and the first match in list order wins.
		if(isBuff) return m_SpellExSkills.Find(delegate(BaseMonExSkill x){
			return (x.GetSubId() == subId && x.GetBuffId() == mainId);
		});

		return m_SpellExSkills.Find(delegate(BaseMonExSkill x){
			return (x.GetSubId() == subId && x.GetDebuffId() == mainId);
		});
	}

	/// <summary>
	/// The anger effect is created at the monster's position, then parented to the body centre
	/// dummy with a reset local transform. Without a dummy nothing is played.
	/// </summary>
	public void EnableAngerEff()
	{
		if(m_DummyCenter == null) return;
		
		GameObject eff = FxManager.PlayEff(90, gameObject.transform.position);
		eff.SendMessage("SetEffScale", m_BodyRange);

		eff.transform.parent = m_DummyCenter;
		eff.transform.localPosition = Vector3.zero;
		eff.transform.localRotation = Quaternion.identity;
		eff.transform.localScale = Vector3.one;
	}

	public void SetActiveHpBar( bool flag )
	{
		if(m_HpBar != null) m_HpBar.gameObject.SetActive(flag);
	}

	/// <summary>
	/// Re-shows a hidden bar on each call unless it was disabled, then redraws the gauge from
	/// current HP.
	/// </summary>
	public void RefreshHpBar()
	{
		if(m_HpBar != null)
		{
			// A disabled bar stays hidden even when HP changes.
			if(m_bDisableMonHpBar) return;
			if(!m_HpBar.gameObject.activeSelf) m_HpBar.gameObject.SetActive(true);

			m_HpBar.RefreshHpGauge();
		}
	}

	public void SetGrade(EnumDefine.MonGrade grade)
	{
		m_Grade = grade;
	}

	public EnumDefine.MonGrade GetGrade()
	{
		return m_Grade;
	}

	public void SetMonStatusUI()
	{
		UIHelper.AddMonStatusUI(this);
	}

	/// <summary>
	/// Both table rows must exist. If either is missing the identity fields keep whatever values
	/// they already had.
	/// </summary>
	public void SetStatus()
	{
		MobListData listData = FileManager.findMobListFromId(m_Id);
		if(listData == null) return;
		MobRefData refData = FileManager.findMobRefFromId(listData.RefTbl);
		if(refData == null) return;

		m_RefTbl = listData.RefTbl;
		m_Type = listData.Type;
		m_AttrubutT = listData.Attribut;
		m_DspName = refData.Name;
		m_IconName = refData.Icon;
	}

	/// <summary>
	/// Copies option values and move speed from the mob list, then computes base attack, defence,
	/// HP and MP from the level row, grade and mode. A missing list row changes nothing. A missing
	/// level row leaves options and move speed set but attack and HP untouched.
	/// </summary>
	public override void SetStatusByLevel(int level)
	{
		MobListData listData = FileManager.findMobListFromId(m_Id);
		if(listData == null) return;

		// Copies every option from POINT up to, but not including, MAX, indexed by option id.
		for(int i=(int)EnumDefine.OptT.POINT; i<(int)EnumDefine.OptT.MAX; ++i)
		{
			SetStatusOption((EnumDefine.OptT)i, listData.option[i]);
		}

		SetStatusBase(EnumDefine.BaseStatT.MS, listData.MS);

		// The level is the row key into the basic stat table.
		MobBasicStatData basicData = FileManager.findMobBasicStatFromId(level);
		if(basicData == null) return;

		float att = 0f;
		float def = 0f;
		float hp = 0f;

		float att2 = 0f;
		float def2 = 0f;
		float hp2 = 0f;
		float mp2 = 0f;

		// mhurCRT stays 1 for grades other than elite and boss. Elite uses the MHUR Min value and
		// boss the MHUR Max value.
		float mhurCRT = 1f;
		float stageHpCRT = 1f;
		
		// The MHUR row's Min and Max are used directly as the elite and boss HP multipliers.
		GlobalRefData globalData = FileManager.findGlobalRefFromId("MHUR");
		
		if(m_Grade == EnumDefine.MonGrade.ELITE) mhurCRT = globalData.Min;
		else if(m_Grade == EnumDefine.MonGrade.BOSS) mhurCRT = globalData.Max;
		
		// The grade value is the index into each per-grade array, so grades must stay within the
		// arrays' length.
		if(m_Type == EnumDefine.MobStatusT.NMB)
		{
			att2 = basicData.NMB_ATT[(int)m_Grade];
			def2 = basicData.NMB_DEF[(int)m_Grade];
			hp2 = basicData.NMB_HP[(int)m_Grade];
			mp2 = basicData.NMB_MP[(int)m_Grade];
		}
		else if(m_Type == EnumDefine.MobStatusT.FMB)
		{
			att2 = basicData.FMB_ATT[(int)m_Grade];
			def2 = basicData.FMB_DEF[(int)m_Grade];
			hp2 = basicData.FMB_HP[(int)m_Grade];
			mp2 = basicData.FMB_MP[(int)m_Grade];
		}

		// Each mode branch multiplies by its own stage row's attack and defence factors and
		// per-grade HP rate.
		EnumDefine.GameModeT mode = PlayerDataManager.GetGameModeT();
		int stageId = PlayerDataManager.GetStageID();
		
		if(mode == EnumDefine.GameModeT.NORMAL || mode == EnumDefine.GameModeT.TUTORIAL)
		{
			// The second argument is passed as true for normal and tutorial stage lookups
			// (training does the same below).
			StageData stageData = FileManager.findStageDataFromId(stageId, true);
			if(m_Grade == EnumDefine.MonGrade.NORMAL) stageHpCRT = stageData.NormalMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.ELITE) stageHpCRT = stageData.EliteMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.BOSS) stageHpCRT = stageData.BossMonHPRate;

			att = att2 * listData.ATT_CRT * stageData.MonAttCRT;
			def = def2 * listData.DEF_CRT * stageData.MonDefCRT;
			// HP is derived from the already-scaled attack and defence. For example, att2 100,
			// ATT_CRT 1.2 and MonAttCRT 1.5 give att 180. def2 50 with both defence factors at 1
			// gives def 50. hp is then (90 + 50) * 2 * HP_CRT 1 = 280, before the grade and stage
			// HP multipliers.
			hp = ((att / 2f) + def) * 2f * listData.HP_CRT;
			
			hp *= mhurCRT;
			hp *= stageHpCRT;

			if(PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY)
			{
				// cnt counts the party members besides one player. For example, 3 players with a
				// Max of 10 gives att * (1 + 2 * 10 / 100) = att * 1.2, and HP gets the same kind
				// of bonus. Because HP was computed above, this attack bonus does not feed back
				// into HP.
				int cnt = PlayerDataManager.GetGamePlayerNum() - 1;
				if(cnt > 0)
				{
					// Normal and tutorial use the _MISSION bonus keys. Raid and training use
					// _EXTRA, advent uses _RAID and daily uses _DAILY.
					att = att + (att * (cnt * FileManager.findGlobalRefFromId("AUP_MISSION").Max / 100f));
					hp = hp + (hp * (cnt * FileManager.findGlobalRefFromId("HUP_MISSION").Max / 100f));
				}
			}
		}
		else if(mode == EnumDefine.GameModeT.RAID)
		{
			RaidData stageData = FileManager.findRaidDataFromId(stageId);
			if(m_Grade == EnumDefine.MonGrade.NORMAL) stageHpCRT = stageData.NormalMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.ELITE) stageHpCRT = stageData.EliteMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.BOSS) stageHpCRT = stageData.BossMonHPRate;

			att = att2 * listData.ATT_CRT * stageData.MonAttCRT;
			def = def2 * listData.DEF_CRT * stageData.MonDefCRT;
			hp = ((att / 2f) + def) * 2f * listData.HP_CRT;

			hp *= mhurCRT;
			hp *= stageHpCRT;
			
			
			if(PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY)
			{
				int cnt = PlayerDataManager.GetGamePlayerNum() - 1;
				if(cnt > 0)
				{
					att = att + (att * (cnt * FileManager.findGlobalRefFromId("AUP_EXTRA").Max / 100f));
					hp = hp + (hp * (cnt * FileManager.findGlobalRefFromId("HUP_EXTRA").Max / 100f));
				}
			}
			
		}
		else if(mode == EnumDefine.GameModeT.ADVENT)
		{
			AdventData stageData = FileManager.findAdventDataFromId(stageId);
			if(m_Grade == EnumDefine.MonGrade.NORMAL) stageHpCRT = stageData.NormalMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.ELITE) stageHpCRT = stageData.EliteMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.BOSS) stageHpCRT = stageData.BossMonHPRate;

			att = att2 * listData.ATT_CRT * stageData.MonAttCRT;
			def = def2 * listData.DEF_CRT * stageData.MonDefCRT;
			hp = ((att / 2f) + def) * 2f * listData.HP_CRT;

			hp *= mhurCRT;
			hp *= stageHpCRT;
			
			if(PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY)
			{
				int cnt = PlayerDataManager.GetGamePlayerNum() - 1;
				if(cnt > 0)
				{
					att = att + (att * (cnt * FileManager.findGlobalRefFromId("AUP_RAID").Max / 100f));
					hp = hp + (hp * (cnt * FileManager.findGlobalRefFromId("HUP_RAID").Max / 100f));
				}
			}
		}
		else if(mode == EnumDefine.GameModeT.DAILY)
		{
			DailyDungeonData stageData = FileManager.findDailyDungeonDataFromId(stageId);
			if(m_Grade == EnumDefine.MonGrade.NORMAL) stageHpCRT = stageData.NormalMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.ELITE) stageHpCRT = stageData.EliteMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.BOSS) stageHpCRT = stageData.BossMonHPRate;

			att = att2 * listData.ATT_CRT * stageData.MonAttCRT;
			def = def2 * listData.DEF_CRT * stageData.MonDefCRT;
			hp = ((att / 2f) + def) * 2f * listData.HP_CRT;

			hp *= mhurCRT;
			hp *= stageHpCRT;
			
			if(PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY)
			{
				int cnt = PlayerDataManager.GetGamePlayerNum() - 1;
				if(cnt > 0)
				{
					att = att + (att * (cnt * FileManager.findGlobalRefFromId("AUP_DAILY").Max / 100f));
					hp = hp + (hp * (cnt * FileManager.findGlobalRefFromId("HUP_DAILY").Max / 100f));
				}
			}
		}
		else if(mode == EnumDefine.GameModeT.INFINITY_TOWER)
		{
			IfTowerData stageData = FileManager.findIfTowerDataFromId(stageId);
			if(m_Grade == EnumDefine.MonGrade.NORMAL) stageHpCRT = stageData.NormalMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.ELITE) stageHpCRT = stageData.EliteMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.BOSS) stageHpCRT = stageData.BossMonHPRate;

			// Infinity tower and pos-advent apply no party-size bonus.
			att = att2 * listData.ATT_CRT * stageData.MonAttCRT;
			def = def2 * listData.DEF_CRT * stageData.MonDefCRT;
			hp = ((att / 2f) + def) * 2f * listData.HP_CRT;

			hp *= mhurCRT;
			hp *= stageHpCRT;
			
		}
		else if(mode == EnumDefine.GameModeT.TRAINING)
		{
			TrainingTowerStageData stageData = FileManager.findTrainingTowerStageDataFromId(stageId, true);
			if(m_Grade == EnumDefine.MonGrade.NORMAL) stageHpCRT = stageData.NormalMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.ELITE) stageHpCRT = stageData.EliteMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.BOSS) stageHpCRT = stageData.BossMonHPRate;

			att = att2 * listData.ATT_CRT * stageData.MonAttCRT;
			def = def2 * listData.DEF_CRT * stageData.MonDefCRT;
			hp = ((att / 2f) + def) * 2f * listData.HP_CRT;

			hp *= mhurCRT;
			hp *= stageHpCRT;
			
			if(PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY)
			{
				int cnt = PlayerDataManager.GetGamePlayerNum() - 1;
				if(cnt > 0)
				{
					att = att + (att * (cnt * FileManager.findGlobalRefFromId("AUP_EXTRA").Max / 100f));
					hp = hp + (hp * (cnt * FileManager.findGlobalRefFromId("HUP_EXTRA").Max / 100f));
				}
			}
		}
		else if(mode == EnumDefine.GameModeT.POSADVENT)
		{
			PosAdventData stageData = FileManager.findPosAdventData(stageId);
			if(m_Grade == EnumDefine.MonGrade.NORMAL) stageHpCRT = stageData.NormalMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.ELITE) stageHpCRT = stageData.EliteMonHPRate;
			else if(m_Grade == EnumDefine.MonGrade.BOSS) stageHpCRT = stageData.BossMonHPRate;

			att = att2 * listData.ATT_CRT * stageData.MonAttCRT;
			def = def2 * listData.DEF_CRT * stageData.MonDefCRT;
			hp = ((att / 2f) + def) * 2f * listData.HP_CRT;

			hp *= mhurCRT;
			hp *= stageHpCRT;
		}
		else
		{
			// The lobby and town scenes are expected to land here without a log.
			if(Application.loadedLevelName != "03_LobbyScene" && Application.loadedLevelName != "08_TownScene")
			{
				SDebug.Log("Need GameMode Check");
			}
			
			// Outside known modes there are no stage factors, and only the grade HP multiplier
			// applies.
			att = att2 * listData.ATT_CRT;
			def = def2 * listData.DEF_CRT;
			hp = ((att / 2f) + def) * 2f * listData.HP_CRT;
			
			hp *= mhurCRT;
		}

		// Current and max HP both take the computed value, and MP is set from mp2 with no mode
		// scaling.
		SetStatusBase(EnumDefine.BaseStatT.ATT, att);
		SetStatusBase(EnumDefine.BaseStatT.DEF, def);
		// Current HP (Min) and max HP both start at the computed value.
		SetStatusBase(EnumDefine.BaseStatT.Min, hp);
		SetStatusBase(EnumDefine.BaseStatT.MHP, hp);
		SetStatusBase(EnumDefine.BaseStatT.MP, mp2);

		SetStatusBase(EnumDefine.BaseStatT.MMP, mp2);

		// SetMonsterUp multiplies the stored base values. Each extra call compounds the bonus, so
		// it must run only once, after the bases are set.
		if(BattleManager.IsMonsterUpTime()) SetMonsterUp();
	}

	/// <summary>
	/// Base stats are stored encoded, so each is decoded, multiplied and re-encoded. For example, a
	/// move speed of 5 with a rate of 1.2 becomes 6.
	/// </summary>
	public void SetMonsterUp()
	{
		//이속
		float ms = AhHelper.DecToFloat(m_Stat.BaseStr[(int)EnumDefine.BaseStatT.MS])*GeneralDefine.m_MUSPDRate;
		m_Stat.BaseStr[(int)EnumDefine.BaseStatT.MS] = AhHelper.EncFloat(ms);
		//물리 데미지
		float att = AhHelper.DecToFloat(m_Stat.BaseStr[(int)EnumDefine.BaseStatT.ATT])*GeneralDefine.m_MUATTRate;
		m_Stat.BaseStr[(int)EnumDefine.BaseStatT.ATT] = AhHelper.EncFloat(att);
	}

	/// <summary>
	/// Like SetMonsterUp, this multiplies the current base values, so repeated calls stack.
	/// </summary>
	public void SetPosAdventPowerUpStatus(int curPower)
	{
		//이속
		float ms = AhHelper.DecToFloat(m_Stat.BaseStr[(int)EnumDefine.BaseStatT.MS])*FileManager.findPosAdventPowerData(curPower).MSRate;
		m_Stat.BaseStr[(int)EnumDefine.BaseStatT.MS] = AhHelper.EncFloat(ms);
		//물리 데미지
		float att = AhHelper.DecToFloat(m_Stat.BaseStr[(int)EnumDefine.BaseStatT.ATT])*FileManager.findPosAdventPowerData(curPower).ATTRate;
		m_Stat.BaseStr[(int)EnumDefine.BaseStatT.ATT] = AhHelper.EncFloat(att);
		//물리 방어력
		float def = AhHelper.DecToFloat(m_Stat.BaseStr[(int)EnumDefine.BaseStatT.DEF])*FileManager.findPosAdventPowerData(curPower).DEFRate;
		m_Stat.BaseStr[(int)EnumDefine.BaseStatT.DEF] = AhHelper.EncFloat(def);
	}

	protected override void UpdateObj(float delta)
	{
		base.UpdateObj(delta);
		
		// Returning to the pool happens after the base update of the frame in which OnMsg_Die set
		// the flag.
		if(m_bReserveRemove)
		{
			ObjectManager.PayBackMon(GetId(), gameObject, GetGrade());
			return;
		}
	}
	
	
	protected override BaseDebuff AddDebuff(EnumDefine.DebuffT type, float time, float value, float value2)
	{
		// STUFF-grade monsters ignore every debuff.
		if(m_Grade == EnumDefine.MonGrade.STUFF) return null;

		return base.AddDebuff(type, time, value, value2);
	}

	/// <summary>
	/// Shows a damage number at the HP bar. Unless this is a pos-advent boss, it stores the
	/// caller's resultHp as current HP and enters Die when that truncates to 0 or below.
	/// </summary>
	public override void SelfDamage(float damage, float resultHp, int effId, int numEffId)
	{
		base.SelfDamage(damage, resultHp, effId, numEffId);

		// The shown value is the negated damage truncated toward zero. A damage of -12.7 shows 12,
		// and -0.4 truncates to 0 and so shows 1.
		int num = (int)(-damage);
		// A hit that truncates to 0 is still shown as 1.
		if(num == 0) num = 1;
		if(m_HpBar != null)
		{
			GameObject eff = FxManager.PlayEff(numEffId, m_HpBar.transform.position);
			eff.SendMessage("SetValue", num);
		}

		// A pos-advent boss converts damage into score and never has its HP lowered here. It
		// therefore cannot die through this path.
		if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.POSADVENT && m_Grade == EnumDefine.MonGrade.BOSS)
		{
			PosAdventManager.AddScore((int)damage);
		}
		else
		{
			SetStatusBase(EnumDefine.BaseStatT.Min, resultHp);
			RefreshHpBar();
	
			// The HP is cast to int first, so 0.9 remaining HP counts as dead.
			if((int)GetStatusBase(EnumDefine.BaseStatT.Min) <= 0)
			{
				if(m_HpBar != null && m_HpBar.gameObject.activeSelf) m_HpBar.gameObject.SetActive(false);
	
				m_StateParam.vValue1 = Vector3.zero;
				ChangeState((int)_BaseCharacter.eState.Die, m_StateParam);
				return;
			}
		}
	}

	/// <summary>
	/// Takes the same route as a lethal hit, with zero force and no HP check. Die_Enter then zeroes
	/// HP and runs the reward rules.
	/// </summary>
	public virtual void ForceDead()
	{
		if(m_HpBar != null && m_HpBar.gameObject.activeSelf) m_HpBar.gameObject.SetActive(false);

		m_StateParam.vValue1 = Vector3.zero;
		m_bForceDead = true;
		ChangeState((int)_BaseCharacter.eState.Die, m_StateParam);
	}

	/// <summary>
	/// A boss looks up the boss status UI by object name on each call and plays its removal effect
	/// before the buff is removed.
	/// </summary>
	public override void RemoveBuff(EnumDefine.BuffT type)
	{
		GameObject bossStatus = null;

		if(m_Grade == EnumDefine.MonGrade.BOSS)
		{
			bossStatus = GameObject.Find("BossStatusUI");
			if(bossStatus != null && bossStatus.activeSelf)
			{
				BossStatusUI statusUI = bossStatus.GetComponent<BossStatusUI>();
				if(statusUI != null)
				{
					statusUI.PlayRemoveBuffEff(this, type);
				}
			}
		}
		
		base.RemoveBuff( type );
	}

	/// <summary>
	/// Fills m_HitEnemys with every attackable hero and hero-team monster on another team whose
	/// pivot lies within the skill sphere's radius of the skill's position. The hit sound plays
	/// once per target found.
	/// </summary>
	protected virtual void ResearchRangeSkillHit(RangeAttackSkill skill)
	{
		m_HitEnemys.Clear();
		Vector3 skillPos = skill.transform.position;
		// Only the raw radius value is compared, measured from the skill object's position.
		float skillRange = skill.m_SphereCol.radius;
		
		// hero
		for(int i=0; i<ObjectManager.m_Heros.Count; ++i)
		{
			_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();

			if(hero.GetTeamId() == GetTeamId()) continue;
			if(!hero.IsPossibleAttacked()) continue;

			float dist = Vector3.Distance(skillPos, hero.gameObject.transform.position);
			if(dist <= skillRange)
			{
				if(skill.m_AttackedSndId >= 0) {
                    SndManager.PlaySnd(skill.m_AttackedSndId, gameObject);
                }
				m_HitEnemys.Add((_BaseCharacter)hero);
			}
		}

		// monster
		for(int i=0; i<ObjectManager.m_HeroTeamMons.Count; ++i)
		{
			_BaseCharacter target = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();

			if(target.GetTeamId() == GetTeamId()) continue;
			if(!target.IsPossibleAttacked()) continue;
			
			float dist = Vector3.Distance(skillPos, target.gameObject.transform.position);
			if(dist <= skillRange)
			{
                if (skill.m_AttackedSndId >= 0)
                {
                    SndManager.PlaySnd(skill.m_AttackedSndId, gameObject);
                }
				m_HitEnemys.Add(target);
			}
		}
	}

	/// <summary>
	/// Called once per summon from OnMsg_CreateMonsters after that summon is enabled and given a
	/// controller. The base does nothing.
	/// </summary>
	public virtual void OnCreateMonster(_BaseMonster mon)
	{
	}
	
	public virtual void OnAdventEvt()
	{
		if(m_AdventEvtSndId >= 0) SndManager.PlaySnd(m_AdventEvtSndId, gameObject);
	}

	public virtual void OnDieEvt()
	{
		if(m_DieEvtSndId >= 0) SndManager.PlaySnd(m_DieEvtSndId, gameObject);
	}

	/// <summary>
	/// Fired by the clip-end event registered in Init, and the only way out of Advent.
	/// </summary>
	public virtual void OnAdventEnd()
	{
		ChangeState((int)_BaseCharacter.eState.Idle);
	}

	public virtual void OnDieEnd()
	{
		// Sleep is entered first so the body stops before the controller learns of the death.
		ChangeState((int)_BaseCharacter.eState.Sleep);

		// Only the super peer reports the death to the controller, so this is done once per game.
		if(PlayHelper.IsSuperPeer())
		{
			_MonCtrl mon = (_MonCtrl)m_Ctrl;
			mon.OnDead();
		}
	}
	
	public void OnMoveHit()
	{
		if(m_MoveSndId >= 0) SndManager.PlaySnd(m_MoveSndId, gameObject);
	}

	public virtual void OnSkillMoveStart()
	{
		// A monster without a rigidbody, or with a scalar of 0, is not pushed.
		if(m_SkillMoveScalar != 0f && gameObject.rigidbody != null)
		{
			gameObject.rigidbody.velocity = GetDirection() * m_SkillMoveScalar;
		}
	}

	public virtual void OnSkillMoveEnd()
	{
		if(gameObject.rigidbody != null) gameObject.rigidbody.velocity = Vector3.zero;
	}

	/// <summary>
	/// Spell hit effect 175 and sound 159 play on every spell. The per-spell hit effect from
	/// OnMsg_SpellSkill is added on top.
	/// </summary>
	public void OnSpellHit()
	{
		GameObject spellEff = FxManager.PlayEff(175, gameObject.transform.position);
        spellEff.SendMessage("SetEffScale", m_BodyRange * 4f);
        SndManager.PlaySnd(159, gameObject);

		if(m_CurSpellHitId >= 0)
		{
			spellEff = FxManager.PlayEff(m_CurSpellHitId, gameObject.transform.position);
            spellEff.SendMessage("SetEffScale", m_BodyRange * 4f);
		}

		// Only an awake controller is told about the spell hit.
		if(m_Ctrl.IsAwake())
		{
			_MonCtrl mon = (_MonCtrl)m_Ctrl;
			mon.OnSpellHit();
		}
	}
	
	public void OnSpellEnd()
	{
		ChangeState((int)_BaseCharacter.eState.Idle);
	}

	public void OnMsg_Idle( BaseMsgData baseData )
	{
		Idle_MsgData data = (Idle_MsgData)baseData;

		// Position and facing are snapped to the sender's values, so peers stay in sync.
		if(!m_bIgnorePosDirOnMsg)
		{
			gameObject.transform.position = data.pos.Get();
			Look(data.dir.Get());
		}
		
		ChangeState((int)_BaseCharacter.eState.Idle);
	}

	public void OnMsg_MoveTo( BaseMsgData baseData )
	{
		MoveTo_MsgData data = (MoveTo_MsgData)baseData;
		// MoveTo always snaps to the sender's start position and turns toward the target over 0.2
		// s. MoveTo_Update then walks there.
		gameObject.transform.position = data.pos.Get();
		Turn(data.targetPos.Get(), 0.2f);
		m_MoveToPos = data.targetPos.Get();
		ChangeState((int)_BaseCharacter.eState.MoveTo);
	}

	public void OnMsg_Turn( BaseMsgData baseData )
	{
		Turn_MsgData data = (Turn_MsgData)baseData;
		gameObject.transform.position = data.pos.Get();
		Look(data.dir.Get());
		Turn(data.targetPos.Get(), data.turnTime);
		// Turn_Update ends the state by this time.
		m_TurnTimeMax = data.turnTime;
		// Turn_Enter reads bValue1 to choose the left or right turn clip.
		m_StateParam.bValue1 = data.bLeftTurn;
		ChangeState((int)_BaseCharacter.eState.Turn, m_StateParam);
	}


	/// <summary>
	/// Processes one hit in a fixed order: sync position, combo UI, wake from sleep, hit effect,
	/// damage numbers, knock-down resist, elemental debuff, HP and death, and then the hit
	/// reaction. Death returns before the reaction step.
	/// </summary>
	public void OnMsg_Attacked( BaseMsgData baseData )
	{
		Attacked_MsgData data = (Attacked_MsgData)baseData;
		
		if(!m_bIgnorePosDirOnMsg) gameObject.transform.position = data.pos.Get();

		// The combo UI counts the hit only when this client's own hero sent it.
		if(PlayHelper.IsMyHero(data.sender) && UIManager.m_ComboUI.activeInHierarchy)
		{
			UIManager.m_ComboUI.SendMessage("OnEnemyHit");
		}

		// Any hit wakes a sleeping monster.
		if(HasDebuff(EnumDefine.DebuffT.SLP))
		{
			RemoveDebuff(EnumDefine.DebuffT.SLP);
		}

		EnumDefine.DmgAttT dmgAtt = (EnumDefine.DmgAttT)data.attType;
		EnumDefine.AttackedEffT attackedEff = (EnumDefine.AttackedEffT)data.attackedEffType;

		// The hit effect id depends on both the damage attribute and the reaction type.
		PlayAttackedEff(data.forceOrigin.Get(), PlayHelper.GetAttackedEffId(dmgAtt, attackedEff));
		
		if(data.isDOG && m_HpBar != null) FxManager.PlayEff(37, m_HpBar.transform.position);

		GameObject eff = null;
		// Critical hits use the fixed number effect 36. Other hits use the number effect returned
		// for monsters with attribute Min.
		if(data.isCR)
		{
			if(m_HpBar != null)
			{
				eff = FxManager.PlayEff(36, m_HpBar.transform.position);
				eff.SendMessage("SetValue", (int)data.dmg);
			}
		}
		else if(m_HpBar != null)
		{
			int numEffId = PlayHelper.GetDamageNumEffId(EnumDefine.ObjType.MON, EnumDefine.DmgAttT.Min);
			eff = FxManager.PlayEff(numEffId, m_HpBar.transform.position);
			eff.SendMessage("SetValue", (int)data.dmg);
		}

		// A resisted knock-down is downgraded to NORMAL. None of the reaction branches below then
		// match, and the monster keeps its current state.
		if(data.isBlockAttackedEff && data.attackedEffType == (int)EnumDefine.AttackedEffT.KNOCK_DOWN)
		{
			if(m_HpBar != null) FxManager.PlayEff(205, m_HpBar.transform.position);	// resist eff

			data.attackedEffType = (int)EnumDefine.AttackedEffT.NORMAL;
		}

		// Additional attribute damage gets its own number, coloured by attribute and drawn 0.5
		// units below the main one.
		if(data.admg > 0f && m_HpBar != null)
		{
			int numEffId = PlayHelper.GetDamageNumEffId(EnumDefine.ObjType.MON, dmgAtt); 	// dmg attk type
			Vector3 numPos = m_HpBar.transform.position + new Vector3(0, -0.5f, 0);			// dmg pos
			eff = FxManager.PlayEff(numEffId, numPos);
			eff.SendMessage("SetValue", (int)data.admg);									// dmg value
		}

		// Each element uses the message's debuff time, or its global default when that time is 0
		// or below. Ice applies the global ice rate, and the other elements apply admgDebuff as
		// the debuff value.
		if(data.admgDebuff > 0f)
		{
			float time = data.forceDebuffTime;
			if(dmgAtt == EnumDefine.DmgAttT.PS)
			{
				if(time <= 0f) time = GeneralDefine.m_PoisonDebuffTime;
				AddDebuff(EnumDefine.DebuffT.CommonDebuffMin, time, data.admgDebuff, 0f);
			}
			else if(dmgAtt == EnumDefine.DmgAttT.IC)
			{
				if(time <= 0f) time = GeneralDefine.m_IceDebuffTime;
				AddDebuff(EnumDefine.DebuffT.IC, time, GeneralDefine.m_IceDebuffRate, 0f);
			}
			else if(dmgAtt == EnumDefine.DmgAttT.FR)
			{
				if(time <= 0f) time = GeneralDefine.m_FireDebuffTime;
				AddDebuff(EnumDefine.DebuffT.FR, time, data.admgDebuff, 0f);
			}
			else if(dmgAtt == EnumDefine.DmgAttT.TD)
			{
				if(time <= 0f) time = GeneralDefine.m_ThunderDebuffTime;
				AddDebuff(EnumDefine.DebuffT.TD, time, data.admgDebuff, 0f);
			}
		}

		// As in SelfDamage, a pos-advent boss turns damage into score, and its HP and death are
		// not processed.
		if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.POSADVENT && m_Grade == EnumDefine.MonGrade.BOSS)
		{
			PosAdventManager.AddScore((int)data.dmg);
		}
		else
		{
			SetStatusBase(EnumDefine.BaseStatT.Min, data.resultHp);
			if(m_HpBar != null) RefreshHpBar();
		
			// Death is checked before any hit reaction, so a killing blow never enters Stiff,
			// Slide, Down or Stun.
			if((int)GetStatusBase(EnumDefine.BaseStatT.Min) <= 0)
			{
				if(m_HpBar != null && m_HpBar.gameObject.activeSelf) m_HpBar.gameObject.SetActive(false);
				
				m_StateParam.vValue1 = data.force.Get();
				ChangeState((int)_BaseCharacter.eState.Die, m_StateParam);
				return;
			}
		}

		
		// This is stored even when no reaction follows, and Stiff, Slide, Down and Stun read it.
		m_AttackedEffTimeMax = data.attackedEffTime;

		if(data.attackedEffType == (int)EnumDefine.AttackedEffT.STIFF)
		{
			// A non-positive time from the message falls back to 0.5 s for stiff, 0.7 s for slide
			// and 1.5 s for knock-down.
			if(m_AttackedEffTimeMax <= 0f) m_AttackedEffTimeMax = 0.5f;

			if(!m_bIgnorePosDirOnMsg) Turn(data.forceOrigin.Get(), 0.1f);
			
			ChangeState((int)_BaseCharacter.eState.Stiff);
		}
		else if(data.attackedEffType == (int)EnumDefine.AttackedEffT.SLIDE)
		{
			if(m_AttackedEffTimeMax <= 0f) m_AttackedEffTimeMax = 0.7f;

			if(!m_bIgnorePosDirOnMsg) Turn(data.forceOrigin.Get(), 0.1f);

			StateParam slideInfo = new StateParam();
			slideInfo.vValue1 = data.force.Get();
			ChangeState((int)_BaseCharacter.eState.Slide, slideInfo);
		}
		else if(data.attackedEffType == (int)EnumDefine.AttackedEffT.KNOCK_DOWN)
		{
			if(m_AttackedEffTimeMax <= 0f) m_AttackedEffTimeMax = 1.5f;
			
			if(!m_bIgnorePosDirOnMsg) Turn(data.forceOrigin.Get(), 0.1f);

			m_StateParam.vValue1 = data.force.Get();
			ChangeState((int)_BaseCharacter.eState.Down, m_StateParam);
		}
		else if(data.attackedEffType == (int)EnumDefine.AttackedEffT.STUN)
		{
			// Stun has no fallback time. A stun time of 0 on a monster not already stunned ends on
			// its first Stun_Update.
			if(!m_bIgnorePosDirOnMsg) Turn(data.forceOrigin.Get(), 0.1f);

			m_StateParam.vValue1 = data.force.Get();

			// While already stunned, a new stun only extends the duration if it is longer. The
			// longer of the two is kept, and the times are not added.
			if(m_CurState == (int)_BaseCharacter.eState.Stun)
			{
				// stun time cumulative
				if(m_AttackedEffTimeMax > m_StunTimeMax)
					m_StunTimeMax = m_AttackedEffTimeMax;
			}
			else m_StunTimeMax = m_AttackedEffTimeMax;

			// Normal-grade monsters slide for 0.3 s (StunSlide_Update) before the stun starts.
			if(GetGrade() == EnumDefine.MonGrade.NORMAL)
			{
				// 일반 몬스터는 약간 slide 효과 후 stun
				ChangeState((int)_BaseCharacter.eState.StunSlide, m_StateParam);
			}
			else
			{
				// grade elite, boss는 바로 stun
				ChangeState((int)_BaseCharacter.eState.Stun);
			}
		}
	}

	/// <summary>
	/// Does not change state. It plays death effect 19 and sound 18 and removes the status UI, and
	/// UpdateObj then returns the object to the pool.
	/// </summary>
	public virtual void OnMsg_Die( BaseMsgData baseData )
	{
		Die_MsgData data = (Die_MsgData)baseData;

		// This flag makes UpdateObj return the object to the pool on the next update.
		m_bReserveRemove = true;

		GameObject eff = FxManager.PlayEff(19, data.pos.Get() + m_BodyCenter);
        eff.SendMessage("SetEffScale", m_BodyRange);
		SndManager.PlaySnd(18, gameObject);

		UIHelper.RemoveMonStatusUI(this);
	}

	public void OnMsg_CreateBullet( BaseMsgData baseData )
	{
		CreateBullet_MsgData data = (CreateBullet_MsgData)baseData;

		// The bullet source is loaded lazily with a pool size of one, because this message fires a
		// single bullet.
		if(!ObjectManager.IsLoadedBulletSource(data.bulletId))
			ObjectManager.LoadBulletSource(data.bulletId, 1);

		// Each bullet gets a unique id from the monster name and its bullet counter.
		string bulletUid = m_Name + "_Bullet_" + GetBulletUid();
		GameObject obj = ObjectManager.IssueBullet(data.bulletId, bulletUid);
		MonsterBullet bullet = obj.GetComponent<MonsterBullet>();
		bullet.Shoot(GetTeamId(), m_Name, data.pos.Get(), data.dir.Get(), data.damageRate, data.dropDelay);
        bullet.SetAttackedEffTime( data.attackedEffTime );
		bullet.SetAttackerType( (EnumDefine.AttackerType)data.attackerType );
		bullet.SetAttackerEffInfo( (EnumDefine.AttackerEffType)data.attackerEffType, data.attackerEffParam1 );

		if(data.attackedEffType != -1)
		{
			bullet.SetAttackedEffType( (EnumDefine.AttackedEffT)data.attackedEffType );
		}

		EnumDefine.DmgAttT forceDmgAttT = (EnumDefine.DmgAttT)data.forceDmgAttType;
		// A forced damage attribute other than None overrides the bullet's damage type with its
		// own rate and debuff time.
		if(forceDmgAttT != EnumDefine.DmgAttT.None) bullet.SetForceDmgInfo(forceDmgAttT, data.forceAttTDmgUPRate, data.forceDebuffTime);

		if(!CtrlManager.IsLoadedBulletCtrlSource(bullet.m_CtrlId))
			CtrlManager.LoadBulletCtrlSource(bullet.m_CtrlId, 1);

		GameObject ctrlObj = CtrlManager.IssueBulletCtrl( obj );

		// Only the super peer wakes the bullet controller, and other peers just show the bullet.
		if(PlayHelper.IsSuperPeer()) ctrlObj.SendMessage("SetAwake", true);
	}

	public void OnMsg_CreateBullets( BaseMsgData baseData )
	{
		CreateBullets_MsgData data = (CreateBullets_MsgData)baseData;
				
		// The pool is sized to the number of directions so that one volley can be issued in full.
		if(!ObjectManager.IsLoadedBulletSource(data.bulletId))
			ObjectManager.LoadBulletSource(data.bulletId, data.dirs.Length);

		// Every bullet in the volley shares the start position, damage rate and settings and
		// differs only in direction, with no drop delay.
		for(int i=0; i<data.dirs.Length; ++i)
		{
			string bulletUid = m_Name + "_Bullet_" + GetBulletUid();
			GameObject obj = ObjectManager.IssueBullet(data.bulletId, bulletUid);
			MonsterBullet bullet = obj.GetComponent<MonsterBullet>();
			bullet.Shoot(GetTeamId(), m_Name, data.pos.Get(), data.dirs[i].Get(), data.damageRate, 0f);
			bullet.SetAttackedEffTime( data.attackedEffTime );
			bullet.SetAttackerType( (EnumDefine.AttackerType)data.attackerType );
			bullet.SetAttackerEffInfo( (EnumDefine.AttackerEffType)data.attackerEffType, data.attackerEffParam1 );

			if(data.attackedEffType != -1)
			{
				bullet.SetAttackedEffType( (EnumDefine.AttackedEffT)data.attackedEffType );
			}

			EnumDefine.DmgAttT forceDmgAttT = (EnumDefine.DmgAttT)data.forceDmgAttType;
			if(forceDmgAttT != EnumDefine.DmgAttT.None) bullet.SetForceDmgInfo(forceDmgAttT, data.forceAttTDmgUPRate, data.forceDebuffTime);
			
			if(!CtrlManager.IsLoadedBulletCtrlSource(bullet.m_CtrlId))
				CtrlManager.LoadBulletCtrlSource(bullet.m_CtrlId, data.dirs.Length);

			GameObject ctrlObj = CtrlManager.IssueBulletCtrl( obj );
			
			if(PlayHelper.IsSuperPeer()) ctrlObj.SendMessage("SetAwake", true);
		}
	}

	/// <summary>
	/// Loads no sources, so the bullet and its controller must already be loaded. Each direction
	/// pairs with the position at the same index, so positions must be at least as long as dirs.
	/// </summary>
	public void OnMsg_CreateMultiBullet( BaseMsgData baseData )
	{
		CreateMultiBullet_MsgData data = (CreateMultiBullet_MsgData)baseData;
				
		for(int i=0; i<data.dirs.Length; ++i)
		{
			string bulletUid = m_Name + "_Bullet_" + GetBulletUid();
			GameObject obj = ObjectManager.IssueBullet(data.bulletId, bulletUid);
			MonsterBullet bullet = obj.GetComponent<MonsterBullet>();
			bullet.Shoot(GetTeamId(), m_Name, data.positions[i].Get(), data.dirs[i].Get(), data.damageRate, 0f);
			bullet.SetAttackedEffTime( data.attackedEffTime );
			bullet.SetAttackerType( (EnumDefine.AttackerType)data.attackerType );
			bullet.SetAttackerEffInfo( (EnumDefine.AttackerEffType)data.attackerEffType, data.attackerEffParam1 );

			if(data.attackedEffType != -1)
			{
				bullet.SetAttackedEffType( (EnumDefine.AttackedEffT)data.attackedEffType );
			}

			EnumDefine.DmgAttT forceDmgAttT = (EnumDefine.DmgAttT)data.forceDmgAttType;
			if(forceDmgAttT != EnumDefine.DmgAttT.None) bullet.SetForceDmgInfo(forceDmgAttT, data.forceAttTDmgUPRate, data.forceDebuffTime);

			GameObject ctrlObj = CtrlManager.IssueBulletCtrl( obj );
			
			if(PlayHelper.IsSuperPeer()) ctrlObj.SendMessage("SetAwake", true);
		}
	}
	
	public void OnMsg_Debuff( BaseMsgData baseData )
	{
		Debuff_MsgData data = (Debuff_MsgData)baseData;

		// A blocked debuff shows block message effect 181 placed by this monster and applies
		// nothing.
		if(data.isBlock)
		{
            GameObject blockMsgObj = FxManager.PlayEff(181, Vector3.zero);
			blockMsgObj.SendMessage("SetDebuffType", (EnumDefine.DebuffT)data.debuffId);
			blockMsgObj.SendMessage("RefreshPosition", this);
		}
		else
		{
			AddDebuff((EnumDefine.DebuffT)data.debuffId, data.time, data.value, data.value2);
		}
	}

	/// <summary>
	/// Spawns monCount monsters of one id and grade in a ring, each on team 100, enabled, marked as
	/// a summon and given a controller.
	/// </summary>
	public void OnMsg_CreateMonsters( BaseMsgData baseData )
	{
		CreateMonsters_MsgData data = (CreateMonsters_MsgData)baseData;

		// Sources are loaded with monCount objects only on first use. Later larger summons rely on
		// the pool growing on its own.
		if(!ObjectManager.IsLoadedMonSource(data.monId)) ObjectManager.LoadMonSource(data.monId, data.monCount);
		if(!CtrlManager.IsLoadedMonCtrlSource(data.monId)) CtrlManager.LoadMonCtrlSource(data.monId, data.monCount);

		Vector3 basePos = data.basePos.Get();
		Vector3 targetPos = Vector3.zero;
		float g = 0f;
		// Summons are spread evenly on a ring around basePos. For example, 4 monsters are placed
		// at 0, 90, 180 and 270 degrees, at data.radius along baseDir rotated about the up axis. A
		// count of 0 makes this step infinite, but the loop then never runs.
		float offsetAngle = 360 / (float)data.monCount;

		// The ring radius comes from scaling baseDir, so baseDir is expected to have unit length
		// for data.radius to be the distance.
		Vector3 baseMonDir = data.baseDir.Get() * data.radius;
		
		for(int i=0; i<data.monCount; ++i)
		{
			Quaternion rot = Quaternion.AngleAxis(g, Vector3.up);
			Vector3 monDir = rot * baseMonDir;
			targetPos = basePos + monDir;
			g += offsetAngle;

			string uid = "Monster_" + ObjectManager.GetMonUid();
			GameObject obj = ObjectManager.IssueMon(data.monId, uid, (EnumDefine.MonGrade)data.monGrade);
			// Team 100 is the one team SetTeamId does not register as a hero-team monster.
			obj.SendMessage("SetTeamId", 100);
			// A positive stage mob level overrides the level carried in the message.
			if(BattleManager.GetStageMobLv() > 0) {
                obj.SendMessage("SetLevel", BattleManager.GetStageMobLv());
            }
            else {
                obj.SendMessage("SetLevel", data.monLv);
            }
			obj.SendMessage("Enable", targetPos);
			obj.SendMessage("Look", data.baseDir.Get());
			obj.SendMessage("SetMonStatusUI");
			// This must come after Enable, which resets the summon flag (see Enable).
			obj.SendMessage("EnableSpawnMonster");

			// As with bullets, only the super peer wakes the summon's controller.
			GameObject ctrlObj = CtrlManager.IssueMonCtrl(obj);
			if(PlayHelper.IsSuperPeer()) ctrlObj.SendMessage("SetAwake", true);

			OnCreateMonster(obj.GetComponent<_BaseMonster>());
		}
	}

	public void OnMsg_SpellSkill( BaseMsgData baseData )
	{
		SpellSkill_MsgData data = (SpellSkill_MsgData)baseData;
		
		// Stored before the state change so that OnSpellHit, fired later from the Spell1 clip,
		// sees this spell's effect.
		m_CurSpellHitId = data.hitEffId;
		
		ChangeState( (int)eState.SpellSkill );
	}

	/// <summary>
	/// Sleep only stops movement. The monster stays there until Enable or a state change.
	/// </summary>
	public virtual void Sleep_Enter(StateParam param)
	{
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.velocity = Vector3.zero;
		}
	}

	public virtual void Advent_Enter(StateParam param)
	{
		if(m_AdventSndId >= 0 && !m_bMute) SndManager.PlaySnd(m_AdventSndId, gameObject);
		
		PlayAni("Advent", 0f, true);
		
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.velocity = Vector3.zero;
		}

		// Advent sound 38 plays for every monster unless muted, in addition to m_AdventSndId.
		if(!m_bMute) SndManager.PlaySnd(38, gameObject);
	}

	/// <summary>
	/// Idle stops the body on entry.
	/// </summary>
	public virtual void Idle_Enter(StateParam param)
	{
		PlayAni("Idle", 0.2f, false);
		
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.velocity = Vector3.zero;
		}
	}

	public void MoveTo_Enter( StateParam param )
	{
		// PlayAni때문에
        float msRate = 100f;
		if(PlayHelper.IsPvPMode())
        {
			// The move animation speed follows move speed. For example, a +20 percent MS gives 120
			// / 100 = 1.2 playback speed.
			msRate = 100f + GetStatusBaseP(EnumDefine.BaseStatT.MS, true);
        }
        else {
            msRate = 100f + GetStatusBaseP(EnumDefine.BaseStatT.MS);
        }
		
		// The last argument is the playback speed. Without an MS bonus it is 100 / 100 = 1.
		PlayAni("Move", 0.2f, false, msRate / 100f);
	}

	public void MoveTo_Update( float delta )
	{
		// Arrival counts within 0.1 units, to avoid overshooting back and forth around the target.
		if(Vector3.Distance(gameObject.transform.position, m_MoveToPos) <= 0.1f)
		{
			ChangeState( (int)_BaseCharacter.eState.Idle );
			return;
		}

		// 방향을 구한다.
		Vector3 moveDir = m_MoveToPos - gameObject.transform.position;
		moveDir.Normalize();
		
		if(gameObject.rigidbody != null)
		{
			// Velocity is reset every frame at base move speed. Without a rigidbody the monster
			// never moves but still checks arrival.
			gameObject.rigidbody.velocity = moveDir * GetStatusBase(EnumDefine.BaseStatT.MS);
		}
	}

	/// <summary>
	/// A missing param is logged and no clip plays, but the state stays Turn until its timer runs
	/// out.
	/// </summary>
	public void Turn_Enter( StateParam param )
	{
		if(param == null) {
            Debug.LogError("Not Set param: Turn_Enter");
            return;
        }

		if(param.bValue1)
		{
			PlayAni("TurnLeft", 0.1f, false);
		}
		else
		{
			PlayAni("TurnRight", 0.1f, false);
		}
	}

	public void Turn_Update( float delta )
	{
		m_StateTimer += delta;
		// Turn ends purely on elapsed time, so m_TurnTimeMax must be set before entering Turn;
		// OnMsg_Turn does this from the message's turnTime.
		if(m_StateTimer >= m_TurnTimeMax)
		{
			// Passes a null param to Idle, which Idle_Enter does not read.
			ChangeState( (int)_BaseCharacter.eState.Idle, null );
			return;
		}
	}

	/// <summary>
	/// Stiff plays the hit clip and leaves velocity untouched. Stiff_Update ends it.
	/// </summary>
	public void Stiff_Enter(StateParam param)
	{
		PlayAni("Attacked", 0f, true);
	}
	
	public void Stiff_Update( float delta )
	{
		m_StateTimer += delta;

		float attackedEffTime = m_AttackedEffTimeMax;
		// A non-negative custom time overrides the hit-reaction duration for stiff, and likewise
		// for slide below.
		if(m_CustomStiffTime >= 0f) attackedEffTime = m_CustomStiffTime;

		if(m_StateTimer >= attackedEffTime)
		{
			ChangeState( (int)_BaseCharacter.eState.Idle );
			return;
		}
	}

	public void Slide_Enter(StateParam param)
	{
		// Slide, Down, StunSlide and Die all take their initial velocity from vValue1, which the
		// caller must fill.
		Vector3 force = param.vValue1;
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.velocity = force;
		}
		
		PlayAni("Attacked", 0f, true);
	}

	public void Slide_Update( float delta )
	{
		m_StateTimer += delta;
		
		float attackedEffTime = m_AttackedEffTimeMax;
		if(m_CustomSlideTime >= 0f) attackedEffTime = m_CustomSlideTime;

		if(m_StateTimer >= attackedEffTime)
		{
			ChangeState( (int)_BaseCharacter.eState.Idle );
			return;
		}
	}

	public void Down_Enter(StateParam param)
	{
		Vector3 force = param.vValue1;
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.velocity = force;
		}

		PlayAni("Down", 0.1f, true);
	}

	public void Down_Update( float delta )
	{
		m_StateTimer += delta;
		// Down has no custom time override, so its length comes only from the message (or the 1.5
		// s fallback).
		if(m_StateTimer >= m_AttackedEffTimeMax)
		{
			ChangeState( (int)_BaseCharacter.eState.Idle );
			return;
		}
	}

	/// <summary>
	/// Stops the body with the given force, plays Die, zeroes HP, drops all buffs and debuffs, then
	/// grants the kill reward when the rules below allow it. OnDieEnd later moves to Sleep.
	/// </summary>
	public virtual void Die_Enter(StateParam param)
	{
		Vector3 force = param.vValue1;
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.velocity = force;
		}

		PlayAni("Die", 0.1f, true);
		// Current HP is forced to 0 on entering Die, including a forced death.
		SetStatusBase(EnumDefine.BaseStatT.Min, 0);

		RemoveAllDebuffs();
		RemoveAllBuffs();
		
		if(m_DieSndId >= 0) SndManager.PlaySnd(m_DieSndId, gameObject);

		// monster reward
		float challenge = 0f;
		// Filled by GetRewardbyKill. Only challenge is used here: a value of 1 or more plays
		// effect 42 at the body.
		int aos = 0;

		// Team 0 never gets kill rewards. OBJECT and NPC grades never reward, and normal, elite
		// and stuff grades reward only when they are not summons. Boss kills always reward.
		if(GetTeamId() != 0)
		{
			bool bReward = true;
			
			if(m_Grade == EnumDefine.MonGrade.OBJECT)
			{
				bReward = false;
			}

			if(m_Grade == EnumDefine.MonGrade.NPC)
			{
				bReward = false;
			}
			
			if(m_Grade == EnumDefine.MonGrade.NORMAL && !IsRewardMonster())
			{
				bReward = false;
			}

			if(m_Grade == EnumDefine.MonGrade.ELITE && !IsRewardMonster())
			{
				bReward = false;
			}
			if(m_Grade == EnumDefine.MonGrade.STUFF && !IsRewardMonster())
			{
				bReward = false;
			}

			if(bReward)
			{
				BattleManager.GetRewardbyKill(GetGrade(), out challenge, out aos);
				if(challenge >= 1f) FxManager.PlayEff(42, gameObject.transform.position);
			}
		}
	}

	/// <summary>
	/// Short slide before the stun on normal-grade monsters, using the hit's force.
	/// </summary>
	public void StunSlide_Enter(StateParam param)
	{
		Vector3 force = param.vValue1;
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.velocity = force;
		}

		PlayAni("Attacked", 0f, true);
	}

	public void StunSlide_Update( float delta )
	{
		m_StateTimer += delta;

		// Fixed 0.3 s, independent of the stun length, and then Stun starts with m_StunTimeMax
		// already set.
		if(m_StateTimer >= 0.3f)
		{
			ChangeState( (int)_BaseCharacter.eState.Stun );
			return;
		}
	}

	/// <summary>
	/// Stun reuses the Idle clip, stops the body and shows effect 93 over the HP bar.
	/// </summary>
	public void Stun_Enter(StateParam param)
	{
		PlayAni("Idle", 0.2f, false);
		
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.velocity = Vector3.zero;
		}

		// The stun effect lasts m_StunTimeMax and is stopped early in Stun_Exit if the state ends
		// sooner.
		if(m_HpBar)
			m_StunEff = FxManager.PlayEff( 93, m_HpBar.transform.position, m_StunTimeMax );
	}

	/// <summary>
	/// m_StunTimeMax can grow while stunned (see OnMsg_Attacked), and this check uses the current
	/// value each frame.
	/// </summary>
	public void Stun_Update( float delta )
	{
		m_StateTimer += delta;
		if(m_StateTimer >= m_StunTimeMax)
		{
			ChangeState( (int)_BaseCharacter.eState.Idle );
			return;
		}
	}

	/// <summary>
	/// Runs on any exit from Stun, including a hit that kills or knocks down mid-stun, so the
	/// effect never outlives the state.
	/// </summary>
	public void Stun_Exit()
	{
		if(m_StunEff)
		{
			FxManager.StopEff( m_StunEff );
			m_StunEff = null;
		}
	}

	/// <summary>
	/// SpellSkill has no timer. It ends only through the OnSpellEnd event on the Spell1 clip, which
	/// Init registers only when that clip exists.
	/// </summary>
	public void SpellSkill_Enter(StateParam param)
	{
		PlayAni("Spell1", 0.2f, false);
	}
}

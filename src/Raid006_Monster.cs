/// <summary>
/// Raid boss monster whose actions are driven by command messages: each handler snaps the body to
/// the sent position, may face a target, sets m_CurSkillIdx and changes to a registered state that
/// plays an animation. Animation events registered in Init at fixed times call OnSkillOn,
/// OnSkillEnd, OnJumpOutHit and OnJumpInHit while those animations play. OnSkillOn reads
/// m_CurSkillIdx to decide which skill resolves, and hands the results to Raid006_MonCtrl when the
/// controller is awake. OnSkillEnd, or a timer in the parts states, returns the monster to Idle.
/// Child monsters whose ids match the tail or hand ids are attached to the dummy objects when
/// created.
/// </summary>
public class Raid006_Monster : _BaseMonster 
{
	// unity inspector
	public float m_AttackSight;
	public float m_ChaseSight;

	/// <summary>
	/// Init reads a RangeAttackSkill component from each of these objects, so each must carry one
	/// or Init fails on a null reference.
	/// </summary>
	public UnityEngine.GameObject	m_NearLeftAttackSkillObj;
	public UnityEngine.GameObject	m_NearRightAttackSkillObj;
	public UnityEngine.GameObject	m_NearTailAttackSkillObj;

	/// <summary>
	/// Init reads a DropBulletSkill component from the first object and a MonSpawnSkill component
	/// from the second.
	/// </summary>
	public UnityEngine.GameObject	m_DropBulletSkillObj;
	public UnityEngine.GameObject	m_MonSpawnSkillObj;

	/// <summary>
	/// Attach points for part monsters in OnCreateMonster. The left and right dummies also set
	/// where hit effects spawn in OnSkillOn, and the tail hit uses both of them rather than the
	/// tail dummy.
	/// </summary>
	public UnityEngine.GameObject	m_LeftDummyObj;
	public UnityEngine.GameObject	m_RightDummyObj;
	public UnityEngine.GameObject	m_TailDummyObj;

	/// <summary>
	/// OnCreateMonster compares a created monster's id against the tail, left-hand and right-hand
	/// ids in that order, so if two ids are equal only the first matching branch runs; with all
	/// three left at 96, every match is attached to the tail.
	/// </summary>
	public int 						m_TailMonId = 96;
	public EnumDefine.MonGrade		m_TailMonGrade;
	public float 					m_TailAddDamageRate;
	public int[]					m_TailCustomSpells;
	public int 						m_LeftHandMonId = 96;
	public EnumDefine.MonGrade		m_LeftHandMonGrade;
	public float 					m_LeftHandAddDamageRate;
	public int[]					m_LeftHandCustomSpells;
	public int 						m_RightHandMonId = 96;
	public EnumDefine.MonGrade		m_RightHandMonGrade;
	public float 					m_RightHandAddDamageRate;
	public int[]					m_RightHandCustomSpells;

	/// <summary>
	/// Spawn position recorded by Enable and returned by GetBasePos; the message handlers move the
	/// transform but never change this value.
	/// </summary>
	protected UnityEngine.Vector3	m_BasePos;
	
	public float 					m_PartsSpawnDelayTime = 5.0f;
	/// <summary>
	/// Animation clips played by the PartsSpawn and PartsBreak states; Init also registers the jump
	/// hit events on these clip names.
	/// </summary>
	public string					m_PartsSpawnAniName;
	public string					m_PartsBreakAniName;

	// internal
	protected RangeAttackSkill	m_LeftRangeAttackSkill;
	protected RangeAttackSkill	m_RightRangeAttackSkill;
	protected RangeAttackSkill	m_TailRangeAttackSkill;

	protected DropBulletSkill	m_DropBulletSkill;
	protected MonSpawnSkill		m_MonSpawnSkill;

	// temp runtime variables
	protected UnityEngine.Vector3 	m_AttackTargetPos;
	/// <summary>
	/// Selects the skill OnSkillOn resolves: 0 left, 1 right, 2 tail, 3 drop bullet, 4 monster
	/// spawn. Any other value makes OnSkillOn do nothing.
	/// </summary>
	protected int 					m_CurSkillIdx;

	// state
	public enum eState
	{
		/// <summary>
		/// Numbering starts at 15. These values are cast to int and stored in the same m_CurState
		/// as _BaseMonster.eState values such as Idle, so they must not overlap the base enum's
		/// numbers.
		/// </summary>
		NearLeftAttack = 15,
		NearRightAttack,
		NearTailAttack,
		DropBulletAttack,
		MonSpawn,
		PartsSpawn,
		PartsBreak,
		Max,
	}

	public override void Init( int uid )
	{
		// The base class runs first so that m_FBX and the registration methods used below are
		// ready.
		base.Init(uid);
		
		// skill init
		m_LeftRangeAttackSkill = m_NearLeftAttackSkillObj.GetComponent<RangeAttackSkill>();
		// Each skill is fetched and initialised before the animation events below read its
		// m_SkillAniName and hit times.
		m_LeftRangeAttackSkill.Init();
		m_RightRangeAttackSkill = m_NearRightAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_RightRangeAttackSkill.Init();
		m_TailRangeAttackSkill = m_NearTailAttackSkillObj.GetComponent<RangeAttackSkill>();
		m_TailRangeAttackSkill.Init();

		m_DropBulletSkill = m_DropBulletSkillObj.GetComponent<DropBulletSkill>();
		m_DropBulletSkill.Init();
		m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
		m_MonSpawnSkill.Init();
		// The spawn skill's sphere collider starts off; no state in this class turns it back on.
		m_MonSpawnSkill.m_SphereCol.enabled = false;

		// state
		RegistState( (int)eState.NearLeftAttack,	new StateFunc.EnterFunc(NearLeftAttack_Enter), null, new StateFunc.ExitFunc(NearLeftAttack_Exit) );
		RegistState( (int)eState.NearRightAttack, new StateFunc.EnterFunc(NearRightAttack_Enter), null, new StateFunc.ExitFunc(NearRightAttack_Exit) );
		RegistState( (int)eState.NearTailAttack, new StateFunc.EnterFunc(NearTailAttack_Enter), null, new StateFunc.ExitFunc(NearTailAttack_Exit) );
		RegistState( (int)eState.DropBulletAttack,	new StateFunc.EnterFunc(DropBulletAttack_Enter), null, new StateFunc.ExitFunc(DropBulletAttack_Exit) );
		RegistState( (int)eState.MonSpawn, new StateFunc.EnterFunc(MonSpawn_Enter), null, null );
		RegistState( (int)eState.PartsSpawn, new StateFunc.EnterFunc(PartsSpawn_Enter), new StateFunc.UpdateFunc(PartsSpawn_Update), null );
		RegistState( (int)eState.PartsBreak, new StateFunc.EnterFunc(PartsBreak_Enter), new StateFunc.UpdateFunc(PartsBreak_Update), null );

		// msg
		RegistMsgHandler( eCmd.NearAttack,		new _BaseObject.OnMsgFunc(OnMsg_NearAttack) );
		RegistMsgHandler( eCmd.DropBulletAttack,		new _BaseObject.OnMsgFunc(OnMsg_DropBulletAttack) );
		RegistMsgHandler( eCmd.MonSpawnStart,		new _BaseObject.OnMsgFunc(OnMsg_MonSpawnStart) );
		RegistMsgHandler( eCmd.JumpOut,		new _BaseObject.OnMsgFunc(OnMsg_JumpOut) );
		RegistMsgHandler( eCmd.JumpIn,		new _BaseObject.OnMsgFunc(OnMsg_JumpIn) );

		// anievt
		RegistAniEvt( m_PartsSpawnAniName, "OnJumpOutHit", 1.66f );
		RegistAniEvt( m_PartsBreakAniName, "OnJumpInHit", 0.2f );
		
		// OnSkillEnd is registered at the full clip length, so Idle starts as the animation
		// finishes, and OnSkillOn is registered at the skill's hit time. GetClip must find the
		// named clip, or reading .length throws.
		RegistAniEvt( m_LeftRangeAttackSkill.m_SkillAniName,	"OnSkillEnd", m_FBX.animation.GetClip(m_LeftRangeAttackSkill.m_SkillAniName).length  );
		RegistAniEvt( m_LeftRangeAttackSkill.m_SkillAniName,	"OnSkillOn", m_LeftRangeAttackSkill.m_SkillHitTime  );
		RegistAniEvt( m_RightRangeAttackSkill.m_SkillAniName,	"OnSkillEnd", m_FBX.animation.GetClip(m_RightRangeAttackSkill.m_SkillAniName).length  );
		RegistAniEvt( m_RightRangeAttackSkill.m_SkillAniName,	"OnSkillOn", m_RightRangeAttackSkill.m_SkillHitTime  );
		RegistAniEvt( m_TailRangeAttackSkill.m_SkillAniName,	"OnSkillEnd", m_FBX.animation.GetClip(m_TailRangeAttackSkill.m_SkillAniName).length  );
		RegistAniEvt( m_TailRangeAttackSkill.m_SkillAniName,	"OnSkillOn", m_TailRangeAttackSkill.m_SkillHitTime  );
		// Only the tail attack gets move start and end events; the hand and area skills register
		// none.
		for( int i=0; i<m_TailRangeAttackSkill.m_SkillMoveStartTimes.Length; i++ )
			RegistAniEvt( m_TailRangeAttackSkill.m_SkillAniName,	"OnSkillMoveStart", m_TailRangeAttackSkill.m_SkillMoveStartTimes[i]  );
		for( int i=0; i<m_TailRangeAttackSkill.m_SkillMoveEndTimes.Length; i++ )
			RegistAniEvt( m_TailRangeAttackSkill.m_SkillAniName,	"OnSkillMoveEnd", m_TailRangeAttackSkill.m_SkillMoveEndTimes[i]  );

		RegistAniEvt( m_DropBulletSkill.m_SkillAniName,	"OnSkillEnd", m_FBX.animation.GetClip(m_DropBulletSkill.m_SkillAniName).length  );
		RegistAniEvt( m_DropBulletSkill.m_SkillAniName,	"OnSkillOn", m_DropBulletSkill.m_SkillHitTime  );
		RegistAniEvt( m_MonSpawnSkill.m_SkillAniName,	"OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length  );
		RegistAniEvt( m_MonSpawnSkill.m_SkillAniName,	"OnSkillOn", m_MonSpawnSkill.m_SkillHitTime  );
	}
	
	public override void Enable( UnityEngine.Vector3 pos )
	{
		base.Enable(pos);
		// Clears per-spawn attack data so a reused monster starts with skill index 0.
		m_AttackTargetPos = UnityEngine.Vector3.zero;
		m_CurSkillIdx = 0;

		m_BasePos = pos;
	}

	public UnityEngine.Vector3 GetBasePos()
	{
		return m_BasePos;
	}

	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// Stiffen, slide and down reactions are always replaced by Min. Stun is replaced only
		// during the two parts states, and every other case falls through to the base rule.
		if( srcType == EnumDefine.AttackedEffT.STF )
			return EnumDefine.AttackedEffT.Min;
		if( srcType == EnumDefine.AttackedEffT.SLD )
			return EnumDefine.AttackedEffT.Min;
		if( srcType == EnumDefine.AttackedEffT.DWN )
			return EnumDefine.AttackedEffT.Min;
		if( srcType == EnumDefine.AttackedEffT.STN )
		{
			if( m_CurState == (int)eState.PartsSpawn )
				return EnumDefine.AttackedEffT.Min; // 이펙트만 플레이
			else if( m_CurState == (int)eState.PartsBreak )
				return EnumDefine.AttackedEffT.Min; // 이펙트만 플레이
		}

		return base.ResearchAttEffType( srcType );
	}

	public override bool IsPossibleSkill()
	{
		// No skill may start while parts are spawning or breaking; outside those states the base
		// rule decides.
		if( m_CurState == (int)eState.PartsSpawn )
			return false;
		else if( m_CurState == (int)eState.PartsBreak )
			return false;

		return base.IsPossibleSkill();
	}

	public RangeAttackSkill GetLeftRangeAttackSkill()
	{
		return m_LeftRangeAttackSkill;
	}
	
	public RangeAttackSkill GetRightRangeAttackSkill()
	{
		return m_RightRangeAttackSkill;
	}
	
	public RangeAttackSkill GetTailRangeAttackSkill()
	{
		return m_TailRangeAttackSkill;
	}
	
	public DropBulletSkill GetDropBulletSkill()
	{
		return m_DropBulletSkill;
	}

	public MonSpawnSkill GetMonSpawnSkill()
	{
		return m_MonSpawnSkill;
	}

	public override void OnCreateMonster( _BaseMonster mon )
	{
		// A matching part is parented to its dummy with zero local offset, identity rotation and
		// unit scale so it follows the dummy exactly. Collision movement and map collision are
		// switched off so it does not push away from the body. Monsters with other ids are left
		// untouched.
		if( mon.GetId() == m_TailMonId )
		{
			mon.SetCollisionMove( false );
			mon.transform.parent = m_TailDummyObj.transform;
			mon.transform.localPosition = UnityEngine.Vector3.zero;
			mon.transform.localRotation = UnityEngine.Quaternion.identity;
			mon.transform.localScale = UnityEngine.Vector3.one;
			PlayHelper.IgnoreMapCollision( mon.gameObject, true );
		}
		else if( mon.GetId() == m_LeftHandMonId )
		{
			mon.SetCollisionMove( false );
			mon.transform.parent = m_LeftDummyObj.transform;
			mon.transform.localPosition = UnityEngine.Vector3.zero;
			mon.transform.localRotation = UnityEngine.Quaternion.identity;
			mon.transform.localScale = UnityEngine.Vector3.one;
			PlayHelper.IgnoreMapCollision( mon.gameObject, true );
		}
		else if( mon.GetId() == m_RightHandMonId )
		{
			mon.SetCollisionMove( false );
			mon.transform.parent = m_RightDummyObj.transform;
			mon.transform.localPosition = UnityEngine.Vector3.zero;
			mon.transform.localRotation = UnityEngine.Quaternion.identity;
			mon.transform.localScale = UnityEngine.Vector3.one;
			PlayHelper.IgnoreMapCollision( mon.gameObject, true );
		}
	}

	public override void	OnAdventEvt()
	{
		base.OnAdventEvt();
		
		// The camera shake on advent is skipped when no main camera object is set.
		if(ObjectManager.m_MainCamObj != null)
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	public override void	OnDieEvt()
	{
		base.OnDieEvt();
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	public void OnSkillEnd()
	{
		// Called by the animation event at clip end. Idle_Enter then disables the three range
		// colliders.
		ChangeState( (int)_BaseMonster.eState.Idle, null );
	}

	public void OnSkillOn()
	{
		// Each hand or tail hit shakes the camera, plays the skill's effect and sound, fills
		// m_HitEnemys through ResearchRangeSkillHit, reports each hit to the controller when it is
		// awake, then clears the list. For example, with index 1 the effect spawns at the right
		// dummy and m_RightRangeAttackSkill is tested.
		if( m_CurSkillIdx == 0 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// A negative effect or sound id means none is played.
			if( m_LeftRangeAttackSkill.m_HitEffId >= 0 )
			{
				UnityEngine.GameObject	eff = FxManager.PlayEff( m_LeftRangeAttackSkill.m_HitEffId , m_LeftDummyObj.transform.position, 0.0f );
				eff.SendMessage("Look",GetDirection());
				eff.SendMessage("SetEffScale", 2.0f );
			}
	
			if( m_LeftRangeAttackSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_LeftRangeAttackSkill.m_HitSndId , gameObject);
			}

			ResearchRangeSkillHit( m_LeftRangeAttackSkill );

			if(m_Ctrl.IsAwake() && m_HitEnemys.Count>0)
			{
				Raid006_MonCtrl serverCtrl = (Raid006_MonCtrl)m_Ctrl;
				for(int i=0; i<m_HitEnemys.Count; i++)
				{
					serverCtrl.OnNearAttackHit( m_HitEnemys[i], m_LeftRangeAttackSkill, m_CurSkillIdx );
				}
			}
			// The list is cleared whether or not the controller was awake, so stale hits never
			// carry into the next OnSkillOn.
			m_HitEnemys.Clear();
		}
		else if( m_CurSkillIdx == 1 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			if( m_RightRangeAttackSkill.m_HitEffId >= 0 )
			{
				UnityEngine.GameObject eff = FxManager.PlayEff( m_RightRangeAttackSkill.m_HitEffId , m_RightDummyObj.transform.position, 0.0f );
				eff.SendMessage("Look",GetDirection());
				eff.SendMessage("SetEffScale", 2.0f );
			}
	
			if( m_RightRangeAttackSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_RightRangeAttackSkill.m_HitSndId , gameObject);
			}

			ResearchRangeSkillHit( m_RightRangeAttackSkill );

			if(m_Ctrl.IsAwake() && m_HitEnemys.Count>0)
			{
				Raid006_MonCtrl serverCtrl = (Raid006_MonCtrl)m_Ctrl;
				for(int i=0; i<m_HitEnemys.Count; i++)
				{
					serverCtrl.OnNearAttackHit( m_HitEnemys[i], m_RightRangeAttackSkill, m_CurSkillIdx );
				}
			}
			m_HitEnemys.Clear();
		}
		else if( m_CurSkillIdx == 2 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			if( m_TailRangeAttackSkill.m_HitEffId >= 0 )
			{
				// The tail hit spawns the same effect twice, once at each hand dummy.
				UnityEngine.GameObject	eff = FxManager.PlayEff( m_TailRangeAttackSkill.m_HitEffId , m_LeftDummyObj.transform.position, 0.0f );
				eff.SendMessage("Look",GetDirection());
				eff.SendMessage("SetEffScale", 2.0f );

				eff = FxManager.PlayEff( m_TailRangeAttackSkill.m_HitEffId , m_RightDummyObj.transform.position, 0.0f );
				eff.SendMessage("Look",GetDirection());
				eff.SendMessage("SetEffScale", 2.0f );
			}

			if( m_TailRangeAttackSkill.m_HitSndId >= 0 )
			{
				SndManager.PlaySnd( m_TailRangeAttackSkill.m_HitSndId , gameObject);
			}

			ResearchRangeSkillHit( m_TailRangeAttackSkill );

			if(m_Ctrl.IsAwake() && m_HitEnemys.Count>0)
			{
				Raid006_MonCtrl serverCtrl = (Raid006_MonCtrl)m_Ctrl;
				for(int i=0; i<m_HitEnemys.Count; i++)
				{
					serverCtrl.OnNearAttackHit( m_HitEnemys[i], m_TailRangeAttackSkill, m_CurSkillIdx );
				}
			}
			m_HitEnemys.Clear();
		}
		else if( m_CurSkillIdx == 3 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// effect
			if( m_DropBulletSkill.m_HitEffId >= 0 )
				FxManager.PlayEff( m_DropBulletSkill.m_HitEffId , gameObject.transform.position, 0.0f );
			if( m_DropBulletSkill.m_HitSndId >= 0 )
				SndManager.PlaySnd( m_DropBulletSkill.m_HitSndId , gameObject);

			// The drop bullet skill does no local hit test; the controller receives the skill and
			// does the rest.
			if(m_Ctrl.IsAwake())
			{
				// server work
				
				Raid006_MonCtrl serverCtrl = (Raid006_MonCtrl)m_Ctrl;
				serverCtrl.OnDropBulletAttack( m_DropBulletSkill );
			}
		}
		else if( m_CurSkillIdx == 4 )
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

			// effect
			if( m_MonSpawnSkill.m_HitEffId >= 0 )
				FxManager.PlayEff( m_MonSpawnSkill.m_HitEffId , gameObject.transform.position, 0.0f );
			if( m_MonSpawnSkill.m_HitSndId >= 0 )
				SndManager.PlaySnd( m_MonSpawnSkill.m_HitSndId , gameObject);
			
			// Monster spawning is left entirely to the controller's OnMonSpawn.
			if(m_Ctrl.IsAwake())
			{
				// server work
				Raid006_MonCtrl serverCtrl = (Raid006_MonCtrl)m_Ctrl;
				serverCtrl.OnMonSpawn();
			}
		}
	}

	public void OnJumpOutHit()
	{
		// Camera shake timed to the jump-out animation. The controller is then told that parts
		// spawn.
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

		if(m_Ctrl.IsAwake())
		{
			// server work
			Raid006_MonCtrl serverCtrl = (Raid006_MonCtrl)m_Ctrl;
			serverCtrl.OnPartsSpawnHit();
		}
	}

	public void	OnJumpInHit()
	{
		// Only a camera shake; no controller call follows the jump-in hit.
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	public void OnMsg_NearAttack( BaseMsgData baseData )
	{
		NearAttack_MsgData castData = (NearAttack_MsgData)baseData;
		// The body is snapped to the sent position before turning, and the turn is given a 0.2
		// time value.
		gameObject.transform.position = castData.pos.Get();
		Turn( castData.targetPos.Get(), 0.2f );
		m_AttackTargetPos = castData.targetPos.Get();
		m_CurSkillIdx = castData.skillIdx;
		
		// An index outside 0–2 changes no state but stays stored, so a later OnSkillOn would still
		// act on it.
		if( m_CurSkillIdx == 0 )
			ChangeState( (int)eState.NearLeftAttack, null );
		else if( m_CurSkillIdx == 1 )
			ChangeState( (int)eState.NearRightAttack, null );
		else if( m_CurSkillIdx == 2 )
			ChangeState( (int)eState.NearTailAttack, null );
	}

	public void OnMsg_DropBulletAttack( BaseMsgData baseData )
	{
		DropBulletAttack_MsgData castData = (DropBulletAttack_MsgData)baseData;
		gameObject.transform.position = castData.pos.Get();
		Turn( castData.targetPos.Get(), 0.2f );
		m_AttackTargetPos = castData.targetPos.Get();
		// The index comes from the message unchanged; OnSkillOn plays drop bullet effects only
		// when it is 3.
		m_CurSkillIdx = castData.skillIdx;

		ChangeState( (int)eState.DropBulletAttack, null );
	}

	public void OnMsg_MonSpawnStart( BaseMsgData baseData )
	{
		MonSpawnStart_MsgData castData = (MonSpawnStart_MsgData)baseData;
		gameObject.transform.position = castData.pos.Get();
		// Faces along the sent direction with Look instead of turning toward a target, and fixes
		// the index at 4 so OnSkillOn resolves the spawn.
		Look( castData.dir.Get() );
		m_CurSkillIdx = 4;

		ChangeState( (int)eState.MonSpawn, null );
	}

	public void OnMsg_JumpOut( BaseMsgData baseData )
	{
		JumpOut_MsgData castData = (JumpOut_MsgData)baseData;
		// Moves to the sent position and enters PartsSpawn, which blocks skills and suppresses
		// stun effects until it ends.
		gameObject.transform.position = castData.pos.Get();
		ChangeState( (int)eState.PartsSpawn, null );
	}


	public void OnMsg_JumpIn( BaseMsgData baseData )
	{
		JumpIn_MsgData castData = (JumpIn_MsgData)baseData;
		// Same as jump out but enters PartsBreak, which lasts longer before Idle.
		gameObject.transform.position = castData.pos.Get();
		ChangeState( (int)eState.PartsBreak, null );
	}

	// state
	public override void Advent_Enter( StateParam param )
	{
		base.Advent_Enter( param );

		// Advent and Idle both turn off the three range colliders, so hit spheres are inactive
		// outside the attack states.
		m_LeftRangeAttackSkill.m_SphereCol.enabled = false;
		m_RightRangeAttackSkill.m_SphereCol.enabled = false;
		m_TailRangeAttackSkill.m_SphereCol.enabled = false;
	}

	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter( param );

		m_LeftRangeAttackSkill.m_SphereCol.enabled = false;
		m_RightRangeAttackSkill.m_SphereCol.enabled = false;
		m_TailRangeAttackSkill.m_SphereCol.enabled = false;
	}

	public void NearLeftAttack_Enter( StateParam param  )
	{
		// Plays the skill clip at the skill's own speed. The range marker is shown as a circle
		// around the skill object only when the skill asks for it.
		PlayAni( m_LeftRangeAttackSkill.m_SkillAniName, 0.2f, false, m_LeftRangeAttackSkill.m_SkillAniSpeed );
		if( m_LeftRangeAttackSkill != null && m_LeftRangeAttackSkill.m_ShowRangeEff )
			PlayAttackRangeEff( m_NearLeftAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE );
	}
	
	public void NearLeftAttack_Exit()
	{
		// Stopping the clip and disabling the collider on exit means an interrupted attack leaves
		// no running animation or active hit sphere.
		m_FBX.animation.Stop();
		m_LeftRangeAttackSkill.m_SphereCol.enabled = false;
	}
	
	public void NearRightAttack_Enter( StateParam param  )
	{
		PlayAni( m_RightRangeAttackSkill.m_SkillAniName, 0.2f, false, m_RightRangeAttackSkill.m_SkillAniSpeed );
		if( m_RightRangeAttackSkill != null && m_RightRangeAttackSkill.m_ShowRangeEff )
			PlayAttackRangeEff( m_NearRightAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE );
	}
	
	public void NearRightAttack_Exit()
	{
		m_FBX.animation.Stop();
		m_RightRangeAttackSkill.m_SphereCol.enabled = false;
	}

	public void NearTailAttack_Enter( StateParam param  )
	{
		PlayAni( m_TailRangeAttackSkill.m_SkillAniName, 0.2f, false, m_TailRangeAttackSkill.m_SkillAniSpeed );
		// Unlike the hand attacks, the tail range marker is drawn with SkillRangeT.Min instead of
		// CIRCLE.
		if( m_TailRangeAttackSkill != null && m_TailRangeAttackSkill.m_ShowRangeEff )
			PlayAttackRangeEff( m_NearTailAttackSkillObj, EnumDefine.SkillRangeT.Min );
	}
	
	public void NearTailAttack_Exit()
	{
		m_FBX.animation.Stop();
		m_TailRangeAttackSkill.m_SphereCol.enabled = false;
	}

	public void DropBulletAttack_Enter( StateParam param  )
	{
		// A fixed sound id plays on entry, in addition to the hit sound OnSkillOn plays later.
		SndManager.PlaySnd(151, gameObject);
		PlayAni( m_DropBulletSkill.m_SkillAniName, 0.2f, false, m_DropBulletSkill.m_SkillAniSpeed );
	}

	public void	DropBulletAttack_Exit()
	{
		m_FBX.animation.Stop();
	}

	public void MonSpawn_Enter( StateParam param  )
	{
		// The spawn clip always plays at speed 1.0 rather than at a skill speed.
		PlayAni( m_MonSpawnSkill.m_SkillAniName, 0.2f, false, 1.0f );
	}

	public void PartsSpawn_Enter( StateParam param  )
	{
		PlayAni( m_PartsSpawnAniName, 0.2f, false, 1.0f );
	}
	public void PartsSpawn_Update( float delta  )
	{
		// Adds each frame's delta. At about 60 frames per second the 2.6 s limit is reached after
		// roughly 156 updates, and the state returns to Idle.
		m_StateTimer += delta;
		if( m_StateTimer >= 2.6f )
		{
			ChangeState( (int)_BaseMonster.eState.Idle, null );
			return;
		}
	}

	public void PartsBreak_Enter( StateParam param  )
	{
		PlayAni( m_PartsBreakAniName, 0.2f, false, 1.0f );
	}
	public void PartsBreak_Update( float delta  )
	{
		// Same timer as PartsSpawn with a 4.0 s limit, well after the jump-in hit at 0.2 s.
		m_StateTimer += delta;
		if( m_StateTimer >= 4.0f )
		{
			ChangeState( (int)_BaseMonster.eState.Idle, null );
			return;
		}
	}
}

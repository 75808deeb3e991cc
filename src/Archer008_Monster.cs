/*
 * Drives a monster with three skills that its controller orders: a sweeping rotation attack, a
 * timed change of its damage attribute, and a monster-spawn cast. Message handlers registered in
 * Init take each order, set position, facing and m_CurSkillIdx, and then enter a state registered
 * with the base state machine. Each state's update or an animation event returns the monster to
 * Idle. Hits and spawns are not resolved here; they are passed to the Archer008_MonCtrl
 * controller, and only while it reports awake. Effect objects started by states are kept in fields
 * so that exit and Die_Enter can stop them.
 */
using UnityEngine;

public class Archer008_Monster : _BaseMonster
{
	/// <summary>
	/// Values start at 15 and are passed as int to RegistState and ChangeState alongside the
	/// _BaseMonster.eState ids.
	/// </summary>
	public enum eState
	{
		RotRepeatAttackReady = 15,
		RotRepeatAttack,
		ChangeAttributeType,
		MonSpawn,
		Max
	}

	public float m_AttackSight;
	public float m_ChaseSight;
	public GameObject m_RotRepeatAttackSkillObj;
	public GameObject m_ChangeAttributeSkillObj;
	public GameObject[] m_MonSpawnSkillObjs;

	protected RotRepeatAttackSkill		m_RotRepeatAttackSkill;
	protected ChangeAttributeSkill		m_ChangeAttributeSkill;
	protected MonSpawnSkill[]			m_MonSpawnSkills;

	protected float			m_RotRepeatAttackTimeMax;	
	protected GameObject	m_RotRepeatAttEff;

	protected float		m_RotSrcAngle;
	protected float		m_RotDestAngle;

	protected float			m_ReadyTimeMax;

	/// <summary>
	/// Which skill is running: 0 is the rotation attack, 1 the attribute change and 2 the monster
	/// spawn. Each message handler sets it, and OnSkillOn reads it.
	/// </summary>
	protected int			m_CurSkillIdx;
	protected Vector3		m_BasePos;
	protected GameObject	m_RouletteEff;
	protected GameObject	m_RouletteBodyEff;
	/// <summary>
	/// Attribute received by OnMsg_ChangeAttributeType; it is applied only when
	/// ChangeAttributeType_Update reaches the skill's hit time.
	/// </summary>
	protected EnumDefine.DmgAttT	m_NextAttType;

	public override void Init( int uid )
	{
		base.Init( uid );
		
		// Each skill object set in the inspector must carry its component. Every spawn entry must
		// also have a sphere collider, which starts disabled.
		m_RotRepeatAttackSkill = m_RotRepeatAttackSkillObj.GetComponent<RotRepeatAttackSkill>();
		m_RotRepeatAttackSkill.Init();

		m_ChangeAttributeSkill = m_ChangeAttributeSkillObj.GetComponent<ChangeAttributeSkill>();
		m_ChangeAttributeSkill.Init();

		m_MonSpawnSkills = new MonSpawnSkill[m_MonSpawnSkillObjs.Length];
		for (int i = 0; i < m_MonSpawnSkills.Length; ++i)
		{
			m_MonSpawnSkills[i] = m_MonSpawnSkillObjs[i].GetComponent<MonSpawnSkill>();
			m_MonSpawnSkills[i].Init();
			
			m_MonSpawnSkills[i].m_SphereCol.enabled = false;
		}

		// MonSpawn registers only an enter callback, so it has no timer and leaves through the
		// OnSkillEnd animation event registered below.
		RegistState( (int)eState.RotRepeatAttackReady, new StateFunc.EnterFunc(RotRepeatAttackReady_Enter), new StateFunc.UpdateFunc(RotRepeatAttackReady_Update), new StateFunc.ExitFunc(RotRepeatAttackReady_Exit) );
		RegistState( (int)eState.RotRepeatAttack, new StateFunc.EnterFunc(RotRepeatAttack_Enter), new StateFunc.UpdateFunc(RotRepeatAttack_Update), new StateFunc.ExitFunc(RotRepeatAttack_Exit) );
		RegistState( (int)eState.ChangeAttributeType, new StateFunc.EnterFunc(ChangeAttributeType_Enter), new StateFunc.UpdateFunc(ChangeAttributeType_Update), new StateFunc.ExitFunc(ChangeAttributeType_Exit) );
		RegistState( (int)eState.MonSpawn, new StateFunc.EnterFunc(MonSpawn_Enter), null, null );
		
		RegistMsgHandler( eCmd.RotRepeatAttack, OnMsg_RotRepeatAttack );
		RegistMsgHandler( eCmd.ChangeAttributeType, OnMsg_ChangeAttributeType );
		RegistMsgHandler( eCmd.MonSpawnStart, OnMsg_MonSpawnStart );
		
		// The ready phase lasts 1.5 seconds by default, or the ready clip's length when the skill
		// names one. RotRepeatAttackReady_Update compares its timer against this value.
		m_ReadyTimeMax = 1.5f;
		if (m_RotRepeatAttackSkill.m_ReadyAniName.Length > 0)
		{
			m_ReadyTimeMax = m_FBX.animation[m_RotRepeatAttackSkill.m_ReadyAniName].length;
		}

		// Animation events are tied only to the first spawn skill's clip name: OnSkillOn fires at
		// its hit time and OnSkillEnd at the clip's full length.
		if (m_MonSpawnSkills.Length > 0)
		{
			RegistAniEvt(m_MonSpawnSkills[0].m_SkillAniName, "OnSkillEnd", m_FBX.animation[m_MonSpawnSkills[0].m_SkillAniName].length);
			RegistAniEvt(m_MonSpawnSkills[0].m_SkillAniName, "OnSkillOn", m_MonSpawnSkills[0].m_SkillHitTime);
		}
	}

	public override void Enable( Vector3 pos )
	{
		base.Enable( pos );
		
		// Clears per-spawn state so a reused monster starts with no effect handles, skill index 0
		// and no pending attribute. The spawn position becomes the base position that GetBasePos
		// returns.
		m_RotRepeatAttackTimeMax = 0;
		m_RotRepeatAttEff = null;
		m_RouletteEff = null;
		m_RouletteBodyEff = null;
		m_BasePos = pos;
		m_CurSkillIdx = 0;
		m_NextAttType = EnumDefine.DmgAttT.Min;
	}

	public Vector3 GetBasePos() { return m_BasePos; }

	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// These four reaction types map to Min; every other type falls through to the base rule.
		if (srcType == EnumDefine.AttackedEffT.STF) { return EnumDefine.AttackedEffT.Min; }
		if (srcType == EnumDefine.AttackedEffT.SLD) { return EnumDefine.AttackedEffT.Min; }
		if (srcType == EnumDefine.AttackedEffT.DWN) { return EnumDefine.AttackedEffT.Min; }
		if (srcType == EnumDefine.AttackedEffT.STN) { return EnumDefine.AttackedEffT.Min; }
		return base.ResearchAttEffType( srcType );
	}

	public override bool IsPossibleSelfAttackedEff()
	{
		return false;
	}

	public RotRepeatAttackSkill GetRotRepeatAttackSkill() { return m_RotRepeatAttackSkill; }
	public ChangeAttributeSkill GetChangeAttributeSkill() { return m_ChangeAttributeSkill; }
	/// <summary>
	/// Picks the spawn skill by the current attribute's integer value and falls back to entry 0
	/// when the value is past the array end. With three entries, attribute value 4 gives entry 0.
	/// </summary>
	public MonSpawnSkill GetMonSpawnSkill()
	{
		int attIdx = (int)m_AttrubutT;
		if (attIdx >= m_MonSpawnSkills.Length) { attIdx = 0; }
		return m_MonSpawnSkills[attIdx];
	}

	/// <summary>
	/// Shakes the camera, stores the attribute, refreshes the attribute UI and plays 2D, flash and
	/// sound effects. It then picks the rotation attack's hit effect id for the new attribute.
	/// </summary>
	protected void ChangeAttribute( EnumDefine.DmgAttT nextT )
	{
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );

		m_AttrubutT = nextT;
		UIHelper.RefreshMonAttributeType( this );
		FxManager.PlayEff2DTop( 197 );
		FxManager.PlayFlashEff();
		SndManager.PlaySnd( 64, gameObject );

		// Attributes not listed here leave the previous hit effect id in place.
		if ((int)m_AttrubutT == 0) { m_RotRepeatAttackSkill.m_HitEffId = 51; }
		else if (m_AttrubutT == EnumDefine.DmgAttT.PS) { m_RotRepeatAttackSkill.m_HitEffId = 113; }
		else if (m_AttrubutT == EnumDefine.DmgAttT.IC) { m_RotRepeatAttackSkill.m_HitEffId = 114; }
		else if (m_AttrubutT == EnumDefine.DmgAttT.FR) { m_RotRepeatAttackSkill.m_HitEffId = 112; }
		else if (m_AttrubutT == EnumDefine.DmgAttT.TD) { m_RotRepeatAttackSkill.m_HitEffId = 115; }
	}
	
	protected void OnTriggerEnter( Collider collision )
	{
		// Contact counts only for objects on layer 9 that carry a _BaseCharacter which can
		// currently be attacked.
		if (collision.gameObject.layer != 9) { return; }
		_BaseCharacter target = collision.gameObject.GetComponent<_BaseCharacter>();
		if (target == null) { return; }
		if (!target.IsPossibleAttacked()) { return; }

		// Hits register only during the rotation attack itself; the ready phase and other states
		// ignore contact.
		if (m_CurState == (int)eState.RotRepeatAttack)
		{
			if (m_RotRepeatAttackSkill.m_AttackedSndId >= 0)
			{
				SndManager.PlaySnd( m_RotRepeatAttackSkill.m_AttackedSndId, gameObject );
			}

			// The sound plays on every hit, but the hit is handed to the controller only while it
			// is awake.
			if (m_Ctrl.IsAwake())
			{
				Archer008_MonCtrl monCtrl = (Archer008_MonCtrl)m_Ctrl;
				monCtrl.OnRotRepeatAttackHit( target );
			}
		}
	}

	public void OnSkillEnd()
	{
		ChangeState( (int)_BaseMonster.eState.Idle );
	}

	public void OnSkillOn()
	{
		// Only the spawn skill acts on this event; other skill indices ignore it.
		if (m_CurSkillIdx == 2)
		{
			ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );

			// The spawn skill is chosen by the attribute held at the moment the event fires.
			MonSpawnSkill skillInfo = GetMonSpawnSkill();
			if (skillInfo.m_HitEffId >= 0)
			{
				FxManager.PlayEff( skillInfo.m_HitEffId, gameObject.transform.position );
			}
			if (skillInfo.m_HitSndId >= 0)
			{
				SndManager.PlaySnd( skillInfo.m_HitSndId, gameObject );
			}
			if (m_Ctrl.IsAwake())
			{
				Archer008_MonCtrl monCtrl = (Archer008_MonCtrl)m_Ctrl;
				monCtrl.OnMonSpawn( skillInfo );
			}
		}
	}
	
	/// <summary>
	/// Places and faces the monster as the message says and stores the sweep's start angle, end
	/// angle and duration before the ready phase begins.
	/// </summary>
	public void OnMsg_RotRepeatAttack( BaseMsgData baseData )
	{
		RotRepeatAttack_MsgData msgData = (RotRepeatAttack_MsgData)baseData;
		gameObject.transform.position = msgData.pos.Get();
		Look( msgData.dir.Get() );
		m_RotSrcAngle = msgData.srcAngle;
		m_RotDestAngle = msgData.destAngle;
		m_RotRepeatAttackTimeMax = msgData.timeMax;

		m_CurSkillIdx = 0;
		ChangeState( (int)eState.RotRepeatAttackReady );
	}

	public void OnMsg_ChangeAttributeType( BaseMsgData baseData )
	{
		ChangeAttributeType_MsgData msgData = (ChangeAttributeType_MsgData)baseData;
		m_NextAttType = (EnumDefine.DmgAttT)msgData.nextAttT;

		m_CurSkillIdx = 1;
		ChangeState( (int)eState.ChangeAttributeType );
	}

	public void OnMsg_MonSpawnStart( BaseMsgData baseData )
	{
		MonSpawnStart_MsgData msgData = (MonSpawnStart_MsgData)baseData;
		gameObject.transform.position = msgData.pos.Get();
		Look( msgData.dir.Get() );
		
		m_CurSkillIdx = 2;
		ChangeState( (int)eState.MonSpawn );
	}
	
	public override void Advent_Enter( StateParam param )
	{
		base.Advent_Enter( param );
		// Advent, Idle and Sleep entry each switch the rotation attack's box collider off.
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter( param );
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public override void Sleep_Enter( StateParam param )
	{
		base.Sleep_Enter( param );
		// Sleep also restarts the looping Idle clip with a 0.2-second blend.
		PlayAni( "Idle", 0.2f, true, 1.0f );
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public override void Die_Enter( StateParam param )
	{
		base.Die_Enter( param );

		// Stops any effect still held from the rotation attack or the attribute change.
		if (m_RotRepeatAttEff != null)
		{
			FxManager.StopEff( m_RotRepeatAttEff );
		}
		if (m_RouletteEff != null)
		{
			FxManager.StopEff( m_RouletteEff );
		}
		if (m_RouletteBodyEff != null)
		{
			FxManager.StopEff( m_RouletteBodyEff );
		}
	}

	public void RotRepeatAttackReady_Enter( StateParam param )
	{
		// A negative id means no effect or sound. The ready effect spawns one unit above the
		// monster and is told to face the current direction.
		if (m_RotRepeatAttackSkill.m_ReadyEffId >= 0)
		{
			Vector3 effPos = gameObject.transform.position + Vector3.up;
			GameObject readyEffObj = FxManager.PlayEff( m_RotRepeatAttackSkill.m_ReadyEffId, effPos );
			readyEffObj.SendMessage( "Look", GetDirection() );
		}
		if (m_RotRepeatAttackSkill.m_ReadySndId >= 0)
		{
			SndManager.PlaySnd( m_RotRepeatAttackSkill.m_ReadySndId, gameObject );
		}
		if (m_RotRepeatAttackSkill.m_ReadyAniName.Length > 0)
		{
			PlayAni( m_RotRepeatAttackSkill.m_ReadyAniName, 0.0f, true, 1.0f );
		}
	}

	public void RotRepeatAttackReady_Update( float delta )
	{
		m_StateTimer += delta;
		if (m_StateTimer >= m_ReadyTimeMax)
		{
			ChangeState( (int)eState.RotRepeatAttack );
			return;
		}
	}

	public void RotRepeatAttackReady_Exit()
	{

	}

	public void RotRepeatAttack_Enter( StateParam param )
	{
		// The hit effect is parented one unit above the monster with identity local rotation and
		// unit scale, so it turns with the sweep.
		if (m_RotRepeatAttackSkill.m_HitEffId >= 0)
		{
			Vector3 effPos = Vector3.zero;
			effPos.y = 1.0f;
			m_RotRepeatAttEff = FxManager.PlayEff( m_RotRepeatAttackSkill.m_HitEffId, gameObject.transform.position );
			m_RotRepeatAttEff.transform.parent = gameObject.transform;
			m_RotRepeatAttEff.transform.localPosition = effPos;
			m_RotRepeatAttEff.transform.localRotation = Quaternion.identity;
			m_RotRepeatAttEff.transform.localScale = Vector3.one;
		}
		if (m_RotRepeatAttackSkill.m_HitSndId >= 0)
		{
			SndManager.PlaySnd( m_RotRepeatAttackSkill.m_HitSndId, gameObject );
		}
		PlayAni( m_RotRepeatAttackSkill.m_SkillAniName, 0.2f, false, m_RotRepeatAttackSkill.m_SkillAniSpeed );
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public void RotRepeatAttack_Update( float delta )
	{
		m_StateTimer += delta;
		// This check runs before the division below, so a duration of 0 ends the state on its
		// first update.
		if (m_StateTimer >= m_RotRepeatAttackTimeMax)
		{
			ChangeState( (int)_BaseMonster.eState.Idle );
			return;
		}

		// Update RotRepeatAttack logic
		float dirPer = m_StateTimer / m_RotRepeatAttackTimeMax;
		// Facing is interpolated linearly from the source angle to the destination angle around
		// the up axis. For example, a sweep from 0 to 180 degrees over 2 seconds, at a timer of
		// 0.5, gives dirPer 0.25 and angle 45.
		float angle = m_RotSrcAngle + ((m_RotDestAngle - m_RotSrcAngle) * dirPer);
		Quaternion rot = Quaternion.AngleAxis( angle, Vector3.up );
		Vector3 dir = rot * Vector3.forward;
		Look( dir );
	}

	public void RotRepeatAttack_Exit()
	{
		// The last update can stop short of the end angle, so exit snaps the facing to the
		// destination before stopping and releasing the sweep effect.
		Quaternion rot = Quaternion.AngleAxis( m_RotDestAngle, Vector3.up );
		Vector3 dir = rot * Vector3.forward;
		Look( dir );
		FxManager.StopEff( m_RotRepeatAttEff );
		m_RotRepeatAttEff = null;
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public void ChangeAttributeType_Enter( StateParam param )
	{
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );

		// The roulette effect plays on the 2D top layer. The body effect is attached to
		// m_DummyCenter only when that exists and a hit effect id is set.
		m_RouletteEff = FxManager.PlayEff2DTop( 196 );
		if (m_DummyCenter != null && m_ChangeAttributeSkill.m_HitEffId >= 0)
		{
			m_RouletteBodyEff = FxManager.PlayEff( m_ChangeAttributeSkill.m_HitEffId, Vector3.zero );
			m_RouletteBodyEff.transform.parent = m_DummyCenter;
			m_RouletteBodyEff.transform.localPosition = Vector3.zero;
			m_RouletteBodyEff.transform.localRotation = Quaternion.identity;
			m_RouletteBodyEff.transform.localScale = Vector3.one;
		}
		if (m_ChangeAttributeSkill.m_HitSndId >= 0)
		{
			SndManager.PlaySnd( m_ChangeAttributeSkill.m_HitSndId, gameObject );
		}
		PlayAni( m_ChangeAttributeSkill.m_SkillAniName, 0.2f, false, m_ChangeAttributeSkill.m_SkillAniSpeed );
		m_RotRepeatAttackSkill.m_BoxCol.enabled = false;
	}

	public void ChangeAttributeType_Update( float delta )
	{
		m_StateTimer += delta;
		// The new attribute takes effect at the skill's hit time; the state then returns to Idle,
		// and its exit stops the roulette effects.
		if (m_StateTimer >= m_ChangeAttributeSkill.m_SkillHitTime)
		{
			ChangeAttribute(m_NextAttType);
			ChangeState( (int)_BaseMonster.eState.Idle );
			return;
		}
	}

	public void ChangeAttributeType_Exit()
	{
		// Both handles are cleared after stopping so that Die_Enter does not stop them again.
		if (m_RouletteEff != null)
		{
			FxManager.StopEff( m_RouletteEff );
		}
		if (m_RouletteBodyEff != null)
		{
			FxManager.StopEff( m_RouletteBodyEff );
		}
		m_RouletteEff = null;
		m_RouletteBodyEff = null;
	}

	public void MonSpawn_Enter( StateParam param )
	{
		// Plays the clip of the spawn skill chosen by the current attribute; the timed events come
		// from the registration in Init.
		PlayAni( GetMonSpawnSkill().m_SkillAniName, 0.2f, false, 1.0f );
	}
}

/*
 * Provides the shared runtime state and rules for a game character built on _BaseActor: its state
 * machine values, stored stats, and the lists of active buffs and debuffs. Each frame, UpdateObj
 * ticks every buff and debuff, removes the timed ones that have run out, refreshes the on-screen
 * check, and nudges a stalled rigidbody so it can get free of a collision. Stat reads such as
 * GetStatusBase and GetStatusOption combine the stored values with the active buffs, debuffs and
 * passive-skill hooks, so the result depends on list contents at the moment of the call. Incoming
 * OnMsg_* handlers cast a BaseMsgData to its concrete message type and then route it into the add
 * and remove methods. Buffs and debuffs are refreshed in place by type, so AddBuff and AddDebuff
 * never hold two entries of the same type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class _BaseCharacter : _BaseActor
{
	/// <summary>
	/// States are stored in m_CurState as plain ints, so every check casts the enum value; the
	/// numeric values are also quoted in the trailing comments of the Is* checks.
	/// </summary>
	public enum eState : int
	{
		None = 0,
		Sleep = 1,
		Advent = 2,
		Idle = 3,
		Move = 4,
		MoveTo = 5,
		Turn = 6,
		CriticalStiff = 7,
		Stiff = 8,
		Slide = 9,
		Down = 10,
		StunSlide = 11,
		Stun = 12,
		Die = 13,
		Max = 14,

		/// <summary>
		/// Walk shares the value 5 with MoveTo, so code that compares the int cannot tell the two
		/// apart.
		/// </summary>
		Walk = MoveTo,	// 걷기: 몬스터가 목표로 걸어가는 상태
	}

	protected Vector3				m_MoveDirection;
	protected Vector3				m_MoveToPos;

	protected float					m_TurnTimeMax;

	// Stat
	protected CharStat				m_Stat = new CharStat();

	// Buff & Debuff
	protected List<BaseBuff>		m_Buffs = new List<BaseBuff>();
	protected List<BaseDebuff>		m_Debuffs = new List<BaseDebuff>();

	// Collider Reference
	protected CapsuleCollider		m_CapsuleCol;

	// etc
	protected bool 					m_bCameraFrustum;
	protected Vector3				m_ScreenPos;
	protected bool					m_bCollisionMove;
	protected bool					m_bForwardCollisionMove;
	/// <summary>
	/// Counts up in UpdateObj and wraps every 1.0 second, flipping m_bForwardCollisionMove each
	/// time.
	/// </summary>
	protected float					m_CollisionMoveTimer;
	protected List<_BaseCharacter>	m_HitEnemys = new List<_BaseCharacter>();
	protected float					m_AttackedEffTimeMax;
	/// <summary>
	/// Longest stun duration requested while the character is stunned; SelfAttackedEff only raises
	/// it during an ongoing Stun and resets it for a new one.
	/// </summary>
	protected float					m_StunTimeMax;
	protected GameObject			m_StunEff;
	protected bool					m_bMute;
	protected EnumDefine.SkillID	m_WeakpointSkillID;
	protected float					m_WeakpointRefValue;
	//----------------------------------------------------------------
	public	List<BaseBuff>		GetBuffList()			{ return m_Buffs; }
	public	List<BaseDebuff>	GetDebuffList()			{ return m_Debuffs; }
	public	bool				IsInnerCameraFrustum()	{ return m_bCameraFrustum; }
	public	Vector3				GetScreenPos()			{ return m_ScreenPos; }
	public	virtual GameObject	GetHeadDummy()			{ return null; }
	public	virtual	GameObject	GetCenterDummy()		{ return null; }
	public	void 				SetCollisionMove( bool flag ) { m_bCollisionMove = flag; }
	public	bool				IsCollisionMove()		{ return m_bCollisionMove; }
	/// <summary>
	/// Returns 0 when no CapsuleCollider was found in Init, so callers get a zero radius rather
	/// than an exception.
	/// </summary>
	public	float				GetBodyRadius()
	{
		if( m_CapsuleCol ) return m_CapsuleCol.radius;
		return 0.0f;
	}

	public	void	EnableCapsuleCol( bool flag )
	{
		if( m_CapsuleCol ) m_CapsuleCol.enabled = flag;
	}

	/// <summary>
	/// Base version passes the requested hit-reaction type through unchanged; overrides can
	/// substitute a different reaction.
	/// </summary>
	public virtual EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		return srcType;
	}

	public	void				SetMute( bool bMute ) { m_bMute = bMute; }
	public	EnumDefine.SkillID	GetWeakpointSkillID() { return m_WeakpointSkillID; }
	public	float				GetWeakpointRefValue() { return m_WeakpointRefValue; }

	// --------------------------------------------------------------------------------
	// Stat and Status
	// --------------------------------------------------------------------------------
	public override void Init( int uid )
	{
		// The base Init runs first; after it, the FBX object is told to attach to this game
		// object, and the capsule collider is cached for the radius, enable and hit-effect code.
		base.Init( uid );

		m_bMute = false;
		m_HitEnemys.Clear();

		m_FBX.SendMessage( "SetParent", gameObject );
		m_CapsuleCol = gameObject.GetComponent<CapsuleCollider>();
	}

	public override void Enable( Vector3 pos )
	{
		// Resets per-spawn state after the base Enable. The buff and debuff lists are emptied with
		// Clear, so no OnDestroy or OnRemoveDebuff callbacks run here, unlike in RemoveAllBuffs
		// and RemoveAllDebuffs.
		base.Enable( pos );

		// Init Parameters
		m_MoveDirection = Vector3.zero;
		m_bCameraFrustum = true;
		m_AttackedEffTimeMax = 0.0f;
		m_StunTimeMax = 0.0f;

		m_bCollisionMove = true;
		m_bForwardCollisionMove = true;
		m_CollisionMoveTimer = 0.0f;

		m_WeakpointSkillID = EnumDefine.SkillID.None;
		m_WeakpointRefValue = 0.0f;

		m_Buffs.Clear();
		m_Debuffs.Clear();
	}

	//------------------------------
	// Movement
	//------------------------------
	public void SetMoveDirection( Vector3 dir ) // NetCom에서 Direction을 받아 MoveDirection설정
	{
		m_MoveDirection = dir;
	}

	//------------------------------
	// etc.
	//------------------------------
	public override void OnObjectDestroy() // Before Destroy
	{
		m_StunEff = null;

		base.OnObjectDestroy();
	}

	/// <summary>
	/// Only the Die state counts as dead; a character with zero HP in any other state returns
	/// false.
	/// </summary>
	public bool IsDead()
	{
		if( m_CurState == (int)eState.Die ) return true;
		return false;
	}

	public virtual bool IsPossibleAttackedSearch()
	{
		return true;
	}

	//--------------------------------------------
	// 일반 스킬과 궁에서 공용으로 사용하는 경우
	//--------------------------------------------
	public virtual bool IsPossibleAttacked()
	{
		// Sleeping and dead characters cannot be hit; every other state, including Stun and Down,
		// allows it.
		if( m_CurState == (int)eState.Sleep ) return false; // 1	잠듦
		if( m_CurState == (int)eState.Die )			  return false; // 13	죽음

		return true;
	}

	//--------------------------------------------
	// 펫의 궁전용
	//--------------------------------------------
	public virtual bool IsPossibleAttackedPetSuperSkill()
	{
		// Same state rules as IsPossibleAttacked in this base version; each can be overridden on
		// its own.
		if( m_CurState == (int)eState.Sleep ) return false; // 1	잠듦
		if( m_CurState == (int)eState.Die )			  return false; // 13	죽음

		return true;
	}

	//--------------------------------------------
	// 내가 맞았을 때 상황인지
	//--------------------------------------------
	public virtual bool IsPossibleSelfAttackedEff()
	{
		// Returns false while a hit reaction is already playing (Stiff, Slide, Down, StunSlide or
		// Stun), so a new reaction does not restart it.
		if( m_CurState == (int)eState.Stiff ) return false; // 8	넉다운
		if( m_CurState == (int)eState.Slide ) return false; // 9	벽에서 미끄러짐
		if( m_CurState == (int)eState.Down ) return false; // 10	정신못차림
		if( m_CurState == (int)eState.StunSlide ) return false; // 11	기절 이펙트(정신못차림)
		if( m_CurState == (int)eState.Stun ) return false; // 12	기절(스턴)

		return true;
	}

	/// <summary>
	/// Blocks skills in incapacitated states and under any of eight control debuffs; the state
	/// checks run first, and the first match returns.
	/// </summary>
	public virtual bool IsPossibleSkill()
	{
		if( m_CurState == (int)eState.Sleep ) return false; // 1	잠듦
		if( m_CurState == (int)eState.Die ) return false; // 13	죽음
		if( m_CurState == (int)eState.Slide ) return false; // 9	벽에서 미끄러짐
		if( m_CurState == (int)eState.Down ) return false; // 10	정신못차림
		if( m_CurState == (int)eState.Stun ) return false; // 12	기절(스턴)
		if( m_CurState == (int)eState.CriticalStiff ) return false; // 7	경직

		if( HasDebuff( EnumDefine.DebuffT.FER ) ) return false;	// 1	공포
		if( HasDebuff( EnumDefine.DebuffT.SLP ) ) return false;	// 6	슬립
		if( HasDebuff( EnumDefine.DebuffT.STN ) ) return false;	// 7	스턴
		if( HasDebuff( EnumDefine.DebuffT.BOW ) ) return false;	// 29	스킬봉인
		if( HasDebuff( EnumDefine.DebuffT.FGT ) ) return false;	// 32	도발
		if( HasDebuff( EnumDefine.DebuffT.BOA ) ) return false;	// 33	스킬언락봉인
		if( HasDebuff( EnumDefine.DebuffT.CHM ) ) return false;	// 38	매혹
		if( HasDebuff( EnumDefine.DebuffT.JOK ) ) return false;	// 40	조커(모든 캐릭터 스킬 쓰게 만들기)

		return true;
	}

	// USK-101532:2014/08/27:이동관련 함수+디버프 검사
	public virtual bool IsPossibleMoveTo()
	{
		// Uses the same state list as IsPossibleSkill but only four of its debuffs; the
		// skill-seal, taunt, unlock-seal and joker debuffs still allow movement.
		if( m_CurState == (int)eState.Sleep )			return false; // 1	잠듦
		if( m_CurState == (int)eState.Die )				return false; // 13	죽음
		if( m_CurState == (int)eState.Slide )			return false; // 9	벽에서 미끄러짐
		if( m_CurState == (int)eState.Down )			return false; // 10	정신못차림
		if( m_CurState == (int)eState.Stun )			return false; // 12	기절(스턴)
		if( m_CurState == (int)eState.CriticalStiff )	return false; // 7	경직

		if( HasDebuff( EnumDefine.DebuffT.FER ) ) return false;	// 1	공포
		if( HasDebuff( EnumDefine.DebuffT.SLP ) ) return false;	// 6	슬립
		if( HasDebuff( EnumDefine.DebuffT.STN ) ) return false;	// 7	스턴
		if( HasDebuff( EnumDefine.DebuffT.CHM ) ) return false;	// 38	매혹

		return true;
	}

	/// <summary>
	/// Decides whether an incoming debuff is resisted. A BR_DEBUFF buff gives a chance to block any
	/// type, and each BR_* buff blocks only its matching debuff type.
	/// </summary>
	public virtual bool IsBlockDebuff( EnumDefine.DebuffT debuffId )
	{
		if( HasBuff( EnumDefine.BuffT.BR_DEBUFF ) ) {
			BaseBuff brDebuff = GetBuff( EnumDefine.BuffT.BR_DEBUFF );
			float refValue = brDebuff.GetValue();
			// Range is 0 to 100, and the buff value is read as a percentage: with a value of 30, a
			// roll of 30 or less blocks, so about 30 percent of debuffs are stopped. A value of 0
			// blocks only on a roll of exactly 0.
			float random = UnityEngine.Random.Range( 0.0f, 100.0f );
			if( random <= refValue ) return true;
		}

		// When the random roll fails, execution falls through to these per-type checks, so a
		// matching BR_* buff still blocks regardless of the roll.
		if( debuffId == EnumDefine.DebuffT.CTU && HasBuff( EnumDefine.BuffT.BR_CTU ) ) return true;
		if( debuffId == EnumDefine.DebuffT.NMR && HasBuff( EnumDefine.BuffT.BR_NMR ) ) return true;
		if( debuffId == EnumDefine.DebuffT.UDD && HasBuff( EnumDefine.BuffT.BR_UDD ) ) return true;
		if( debuffId == EnumDefine.DebuffT.GDG && HasBuff( EnumDefine.BuffT.BR_GDG ) ) return true;
		if( debuffId == EnumDefine.DebuffT.ATH && HasBuff( EnumDefine.BuffT.BR_ATH ) ) return true;
		if( debuffId == EnumDefine.DebuffT.ETR && HasBuff( EnumDefine.BuffT.BR_ETR ) ) return true;
		if( debuffId == EnumDefine.DebuffT.HNG && HasBuff( EnumDefine.BuffT.BR_HNG ) ) return true;
		if( debuffId == EnumDefine.DebuffT.FER && HasBuff( EnumDefine.BuffT.BR_FER ) ) return true;
		if( debuffId == EnumDefine.DebuffT.WEK && HasBuff( EnumDefine.BuffT.BR_WEK ) ) return true;
		if( debuffId == EnumDefine.DebuffT.VAN && HasBuff( EnumDefine.BuffT.BR_VAN ) ) return true;
		if( debuffId == EnumDefine.DebuffT.SLC && HasBuff( EnumDefine.BuffT.BR_SLC ) ) return true;
		if( debuffId == EnumDefine.DebuffT.BOD && HasBuff( EnumDefine.BuffT.BR_BOD ) ) return true;
		if( debuffId == EnumDefine.DebuffT.NMB && HasBuff( EnumDefine.BuffT.BR_NMB ) ) return true;
		if( debuffId == EnumDefine.DebuffT.CS && HasBuff( EnumDefine.BuffT.BR_CS ) ) return true;
		if( debuffId == EnumDefine.DebuffT.BLD && HasBuff( EnumDefine.BuffT.BR_BLD ) ) return true;
		if( debuffId == EnumDefine.DebuffT.MCU && HasBuff( EnumDefine.BuffT.BR_MCU ) ) return true;
		if( debuffId == EnumDefine.DebuffT.SLP && HasBuff( EnumDefine.BuffT.BR_SLP ) ) return true;
		if( debuffId == EnumDefine.DebuffT.STN && HasBuff( EnumDefine.BuffT.BR_STN ) ) return true;
		if( debuffId == EnumDefine.DebuffT.ALB && HasBuff( EnumDefine.BuffT.BR_ALB ) ) return true;
		if( debuffId == EnumDefine.DebuffT.SLW && HasBuff( EnumDefine.BuffT.BR_SLW ) ) return true;
		if( debuffId == EnumDefine.DebuffT.POS && HasBuff( EnumDefine.BuffT.BR_POS ) ) return true;
		if( debuffId == EnumDefine.DebuffT.SOD && HasBuff( EnumDefine.BuffT.BR_SOD ) ) return true;
		// Here the CommonDebuffMin value is paired with the BR_PS buff; the pairing is kept as
		// written.
		if( debuffId == EnumDefine.DebuffT.CommonDebuffMin && HasBuff( EnumDefine.BuffT.BR_PS ) ) return true;
		if( debuffId == EnumDefine.DebuffT.BOW && HasBuff( EnumDefine.BuffT.BR_BOW ) ) return true;
		if( debuffId == EnumDefine.DebuffT.BOA && HasBuff( EnumDefine.BuffT.BR_BOA ) ) return true;
		if( debuffId == EnumDefine.DebuffT.FGT && HasBuff( EnumDefine.BuffT.BR_FGT ) ) return true;
		if( debuffId == EnumDefine.DebuffT.CHM && HasBuff( EnumDefine.BuffT.BR_CHM ) ) return true;
		if( debuffId == EnumDefine.DebuffT.FR && HasBuff( EnumDefine.BuffT.BR_FR ) ) return true;

		return false;
	}

	// 푸쉬 또는 미끄러짐에 관한 함수
	public virtual bool IsBlockAttackedEff( EnumDefine.AttackedEffT attEffT )
	{
		// The base character never blocks push or slide reactions; overrides may.
		return false;
	}

	public virtual bool IsPossibleDebuff( EnumDefine.DebuffT type )
	{
		return true;
	}

	//-------------------------------
	// Self Damage
	//-------------------------------
	public virtual void SelfDamage( float damage, float resultHp, int effId, int numEffId )
	{
		// Passes its own position as the attacker position, so in PlayAttackedEff the direction is
		// zero and the effect lands at the collider center; damage and resultHp are not applied
		// here.
		PlayAttackedEff( this.gameObject.transform.position, effId );
	}

	//-------------------------------
	// Self MP Damage
	//-------------------------------
	public virtual void SelfMpDamage( float mpDamage, float resultMp, int effId )
	{
		// Like SelfDamage, this only plays the hit effect at the character; the MP values are left
		// to overrides.
		PlayAttackedEff( this.gameObject.transform.position, effId );
	}

	//-------------------------------
	// Self Attacked Eff
	//-------------------------------
	public void SelfAttackedEff( EnumDefine.AttackedEffT attackedEffT, float effTimeMax )
	{
		// The duration is stored before the type check, so a type not listed below still
		// overwrites m_AttackedEffTimeMax without changing state.
		m_AttackedEffTimeMax = effTimeMax;
		if( attackedEffT == EnumDefine.AttackedEffT.STF )
		{
			ChangeState( (int)eState.Stiff );
		}
		else if( attackedEffT == EnumDefine.AttackedEffT.SLD )
		{
			// State param vValue1 carries the direction opposite the character's facing for slide,
			// down and stun, presumably as the knock-back direction for the target state.
			m_StateParam.vValue1 = -GetDirection();
			ChangeState( (int)eState.Slide, m_StateParam ); // 미끄러짐
		}
		else if( attackedEffT == EnumDefine.AttackedEffT.DWN )
		{
			m_StateParam.vValue1 = -GetDirection();
			ChangeState( (int)eState.Down, m_StateParam ); // 정신못차림
		}
		else if( attackedEffT == EnumDefine.AttackedEffT.STN )
		{
			m_StateParam.vValue1 = -GetDirection();
			// A stun that arrives during Stun only extends the time: with 3 seconds stored, a new
			// 2 keeps 3 and a new 5 raises it to 5. Outside Stun, the new time replaces the old
			// one outright.
			if( m_CurState == (int)eState.Stun )
			{
				// 스턴은 지속시간이 바뀔 수 있기때문에 치명이 들어가면 스턴의 지속시간 갱신 후,
				// Debuff_Stun의 OnInit시에 한번 더 스턴 애니메이션 재생
				if( m_AttackedEffTimeMax > m_StunTimeMax ) m_StunTimeMax = m_AttackedEffTimeMax;
			}
			else
			{
				m_StunTimeMax = m_AttackedEffTimeMax;
			}
			// A stun always enters StunSlide first rather than Stun directly.
			ChangeState( (int)eState.StunSlide, m_StateParam ); // 기절
		}
		else if( attackedEffT == EnumDefine.AttackedEffT.CR_STF )
		{
			ChangeState( (int)eState.CriticalStiff );
		}
	}

	/// <summary>
	/// Places a hit effect on the capsule surface facing the attacker and flashes the character for
	/// 0.15 seconds. It reads m_CapsuleCol without the null check used elsewhere, so it needs a
	/// collider.
	/// </summary>
	public void PlayAttackedEff( Vector3 attackerPos, int effId )
	{
		// Example: self at (0,0,0), attacker at (5,0,0) and radius 0.5 give dir (-1,0,0) and a
		// position of (0.5,0,0) plus the collider center. If both positions match, Unity's
		// Normalize leaves a zero vector and no offset is applied.
		Vector3 dir = gameObject.transform.position - attackerPos;
		dir.Normalize();
		Vector3 pos = gameObject.transform.position - m_CapsuleCol.radius * dir;
		pos += m_CapsuleCol.center;
		FxManager.PlayEff( effId, pos, 0.0f );
		ShineEff( 0.15f );
	}

	//--------------------------------------------------------------------------------
	// Buffs
	//--------------------------------------------------------------------------------
	public int GetBuffCount()
	{
		return m_Buffs.Count;
	}

	/// <summary>
	/// List.Find returns the first match or null; each lookup by type is a linear scan of the list.
	/// </summary>
	public bool HasBuff( EnumDefine.BuffT type )
	{
		BaseBuff findBuff = m_Buffs.Find( buff => { return buff.GetBuffType() == type; } );
		if( findBuff != null ) return true;
		return false;
	}

	public BaseBuff GetBuff( EnumDefine.BuffT type )
	{
		BaseBuff findBuff = m_Buffs.Find( buff => { return buff.GetBuffType() == type; } );
		if( findBuff != null ) return findBuff;
		return null;
	}

	public float GetBuffValue( EnumDefine.BuffT type )
	{
		BaseBuff findBuff = m_Buffs.Find( buff => { return buff.GetBuffType() == type; } );
		if( findBuff != null ) return findBuff.GetValue();
		return 0.0f;
	}

	/// <summary>
	/// Sums the values of every buff flagged IsAttupOnDebuff and returns 0 for an empty list;
	/// GetStatusOption adds this to ATTR.
	/// </summary>
	public float GetBuffATTROnDebuff()
	{
		float value = 0.0f;

		for( int i=0; i<m_Buffs.Count; i++ )
		{
			if( m_Buffs[i].IsAttupOnDebuff() ) value += m_Buffs[i].GetValue();
		}
		return value;
	}

	public float GetBuffDEFROnDebuff()
	{
		float value = 0.0f;

		for( int i=0; i<m_Buffs.Count; i++ )
		{
			if( m_Buffs[i].IsDefupOnDebuff() ) value += m_Buffs[i].GetValue();
		}
		return value;
	}

	/// <summary>
	/// An existing buff of the same type is reset in place (OnDestroy, then OnInit with the new
	/// values) and keeps its list position, so a type appears at most once.
	/// </summary>
	public BaseBuff AddBuff( EnumDefine.BuffT type, float time, float value, float value2 )
	{
		BaseBuff findBuff = m_Buffs.Find( buff => { return buff.GetBuffType() == type; } );
		if( findBuff != null )
		{
			findBuff.OnDestroy();
			findBuff.OnInit( type, time, this, value, value2 );
			return findBuff;
		}

		// A new instance is added to the list before OnInit runs, so code inside OnInit that looks
		// up this character's buffs already finds it.
		BaseBuff newBuff = BaseBuff.GetInstance( type );
		m_Buffs.Add( newBuff );
		newBuff.OnInit( type, time, this, value, value2 );

		return newBuff;
	}

	/// <summary>
	/// Removes the entry from the list before OnDestroy, so the teardown does not see the buff as
	/// still active; an absent type does nothing.
	/// </summary>
	public virtual void RemoveBuff( EnumDefine.BuffT type )
	{
		BaseBuff findBuff = m_Buffs.Find( buff => { return buff.GetBuffType() == type; } );
		if( findBuff != null )
		{
			m_Buffs.Remove( findBuff );
			findBuff.OnDestroy();
		}
	}

	/// <summary>
	/// Walks backward so RemoveAt does not shift the entries still to be visited.
	/// </summary>
	public void RemoveAllBuffs()
	{
		for( int i=m_Buffs.Count-1; i>=0; i-- )
		{
			BaseBuff buff = m_Buffs[i];
			m_Buffs.RemoveAt( i );
			buff.OnDestroy();
		}
	}

	//--------------------------------------------------------------------------------
	// Debuffs
	//--------------------------------------------------------------------------------
	public int GetDebuffCount()
	{
		return m_Debuffs.Count;
	}

	public bool HasDebuff( EnumDefine.DebuffT type )
	{
		BaseDebuff findDebuff = m_Debuffs.Find( debuff => { return debuff.GetDebuffType() == type; } );
		if( findDebuff != null ) return true;
		return false;
	}

	public BaseDebuff GetDebuff( EnumDefine.DebuffT type )
	{
		BaseDebuff findDebuff = m_Debuffs.Find( debuff => { return debuff.GetDebuffType() == type; } );
		if( findDebuff != null ) return findDebuff;
		return null;
	}

	public float GetDebuffValue( EnumDefine.DebuffT type )
	{
		BaseDebuff findDebuff = m_Debuffs.Find( debuff => { return debuff.GetDebuffType() == type; } );
		if( findDebuff != null ) return findDebuff.GetValue();
		return 0.0f;
	}

	/// <summary>
	/// Protected and virtual so subclasses control how debuffs are applied; the refresh rule
	/// matches AddBuff.
	/// </summary>
	protected virtual BaseDebuff AddDebuff( EnumDefine.DebuffT type, float time, float value, float value2 )
	{
		BaseDebuff findDebuff = m_Debuffs.Find( debuff => { return debuff.GetDebuffType() == type; } );
		if( findDebuff != null )
		{ // 갱신처리
			// The true argument marks this OnDestroy as a refresh; real removals in this class
			// pass false.
			findDebuff.OnDestroy( true );
			findDebuff.OnInit( type, time, this, value, value2 );
			return findDebuff;
		}

		BaseDebuff newDebuff = BaseDebuff.GetInstance( type );
		m_Debuffs.Add( newDebuff );
		newDebuff.OnInit( type, time, this, value, value2 );

		return newDebuff;
	}

	/// <summary>
	/// Calls the OnRemoveDebuff hook with bForceRemove true before the entry leaves the list; timer
	/// expiry in UpdateDebuffs passes false instead.
	/// </summary>
	public virtual void RemoveDebuff( EnumDefine.DebuffT type )
	{
		BaseDebuff findDebuff = m_Debuffs.Find( debuff => { return debuff.GetDebuffType() == type; } );
		if( findDebuff != null )
		{
			OnRemoveDebuff( findDebuff.GetDebuffType(), true );
			m_Debuffs.Remove( findDebuff );
			findDebuff.OnDestroy( false );
		}
	}

	/// <summary>
	/// Same order as RemoveDebuff for each entry, walking backward so removal keeps the remaining
	/// indices valid.
	/// </summary>
	public void RemoveAllDebuffs()
	{
		for( int i=m_Debuffs.Count-1; i>=0; i-- )
		{
			BaseDebuff debuff = m_Debuffs[i];
			OnRemoveDebuff( debuff.GetDebuffType(), true );
			m_Debuffs.RemoveAt( i );
			debuff.OnDestroy( false );
		}
	}

	//--------------------------------
	// Processes
	//--------------------------------
	protected override void UpdateObj( float delta )
	{
		// The order is fixed: base update first, then buffs, then debuffs, then the screen check.
		// Stat reads made later in the frame see the expired entries already removed.
		base.UpdateObj( delta );

		UpdateBuffs( delta );

		UpdateDebuffs( delta );

		// Is In Camera Culling check
		CheckInCameraFrustum();

		// The anti-stuck nudge runs only for living characters with collision-move enabled. In the
		// lobby scene it returns before touching the timer or velocity.
		if( GetCurState() != (int)eState.Die && m_bCollisionMove )
		{
			if( Application.loadedLevelName == "03_LobbyScene" ) { return; }		// QA 사항.. 마을에서 이상하게 못움직이던 문제 해결..
			m_CollisionMoveTimer += delta;
			if( m_CollisionMoveTimer >= 1.0f )
			{
				m_CollisionMoveTimer = 0.0f;
				m_bForwardCollisionMove = !m_bForwardCollisionMove;
			}

			// A speed of 0.1 or less is treated as being stuck against something. The nudge is the
			// facing direction scaled by delta * 3, so at a 0.016 second frame the velocity is set
			// to about 0.048 forward, or backward on alternate seconds.
			float velocityMagnitude = gameObject.rigidbody.velocity.magnitude;
			if( velocityMagnitude <= 0.1f ) // Collision 발생
			{
				if( m_bForwardCollisionMove )
				gameObject.rigidbody.velocity = GetDirection() * ( delta * 3.0f );
				else
				gameObject.rigidbody.velocity = -GetDirection() * ( delta * 3.0f );
			}
		}
	}

	/// <summary>
	/// Recomputes m_ScreenPos and m_bCameraFrustum every frame from Camera.main; it needs a main
	/// camera to exist.
	/// </summary>
	protected void CheckInCameraFrustum()
	{
		m_ScreenPos = Camera.main.WorldToScreenPoint( gameObject.transform.localPosition ); // main Camera
		// A z of zero or less means the point is behind the camera. Its x and y are sign-flipped
		// before the bounds test below.
		if( m_ScreenPos.z <= 0f )
		{
			m_ScreenPos.x *= -1f;
			m_ScreenPos.y *= -1f;
		}

		// Any coordinate outside 0 to Screen.width or 0 to Screen.height counts as off screen.
		// Only x and y are tested here.
		if( m_ScreenPos.x > Screen.width || m_ScreenPos.x < 0 || m_ScreenPos.y > Screen.height || m_ScreenPos.y < 0 )
		{  // It is out of screen
			m_bCameraFrustum = false;
		}
		else
		{
			m_bCameraFrustum = true;
		}
	}

	// FixedUpdate should not be used. Thus a method has been made.
	protected void UpdateBuffs( float delta )
	{
		// Every buff gets OnUpdate first. Then a backward pass counts down only the Timer-type
		// buffs and removes those that reach zero or below; other lifecycle types stay until
		// removed explicitly.
		for( int i=0; i<m_Buffs.Count; i++ )
			m_Buffs[i].OnUpdate( delta );

		// USK-70238:버프 시간 거꾸로 도는 문제
		for( int i=m_Buffs.Count-1; i>=0; i-- )
		{
			if( m_Buffs[i].GetLifeCycleType() == EnumDefine.BuffLifeCycleType.Timer )
			{
				m_Buffs[i].m_Time -= delta;
				if( m_Buffs[i].m_Time <= 0.0f )
				{
					BaseBuff buff = m_Buffs[i];
					m_Buffs.RemoveAt( i );
					buff.OnDestroy();
				}
			}
		}
	}

	/// <summary>
	/// Empty hook that subclasses override to react before a debuff leaves the list; bForceRemove
	/// is true for explicit removal and false for timer expiry.
	/// </summary>
	protected virtual void OnRemoveDebuff( EnumDefine.DebuffT type, bool bForceRemove )
	{

	}

	/// <summary>
	/// Mirrors UpdateBuffs. Expired timed debuffs also trigger OnRemoveDebuff with bForceRemove
	/// false before removal and OnDestroy(false).
	/// </summary>
	protected void UpdateDebuffs( float delta )
	{
		for( int i=0; i<m_Debuffs.Count; i++ )
			m_Debuffs[i].OnUpdate( delta );

		// USK-70238:버프 시간 거꾸로 도는 문제
		for( int i=m_Debuffs.Count-1; i>=0; i-- )
		{
			if( m_Debuffs[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer )
			{
				m_Debuffs[i].m_Time -= delta;
				if( m_Debuffs[i].m_Time <= 0.0f )
				{
					BaseDebuff debuff = m_Debuffs[i];
					OnRemoveDebuff( debuff.GetDebuffType(), false );
					m_Debuffs.RemoveAt( i );
					debuff.OnDestroy( false );
				}
			}
		}
	}

	/// <summary>
	/// The base version only logs an error, so every character type that calls SetLevel needs an
	/// override.
	/// </summary>
	public virtual void SetStatusByLevel( int level ) // virtual	레벨에 맞게 스텟 설정
	{
		SDebug.Log( "Error : This Func Virtual" );
	}

	/// <summary>
	/// Stores the level in the GrowthT.Min growth slot, then lets the subclass rebuild its stats
	/// from that level.
	/// </summary>
	public void SetLevel( int level ) // 레벨에 맞게 스텟 설정
	{
		// USK-86713:pc에서 보스가 한 타 맞는 문제
		// 보스 레벨은 Local Mob Level사용
		if( m_ObjType == EnumDefine.ObjType.MON ) {
			// For monsters, a nonzero level from DebugForTestUI replaces the requested level; a
			// zero value keeps it.
			int debugMobLv = DebugForTestUI.GetDebugMobLv();
			if( debugMobLv != 0 ) level = debugMobLv;
		}

		SetGrowth( EnumDefine.GrowthT.Min, level );
		SetStatusByLevel( level ); // SetStatus 재계산
	}

	/// <summary>
	/// Rejects negative values and values at or past Max before they are used as array indices into
	/// m_Stat, logging the bad value; the two checks below follow the same rule.
	/// </summary>
	protected bool CheckGrowth( EnumDefine.GrowthT growthType )
	{
		if( growthType < 0 || growthType >= EnumDefine.GrowthT.Max )
		{
			SDebug.Log( "Type Error : " + growthType.ToString() );
			return false;
		}
		return true;
	}

	protected bool CheckStatusBase( EnumDefine.BaseStatT baseType )
	{
		if( baseType < 0 || baseType >= EnumDefine.BaseStatT.Max )
		{
			SDebug.Log( "Type Error : " + baseType.ToString() );
			return false;
		}
		return true;
	}

	protected bool CheckStatusOption( EnumDefine.OptT optionType )
	{
		if( optionType < 0 || optionType >= EnumDefine.OptT.Max )
		{
			SDebug.Log( "Type Error : " + optionType.ToString() );
			return false;
		}
		return true;
	}

	/// <summary>
	/// Values are kept only in encoded form through AhHelper, so reads must go through the matching
	/// decode call, as GetGrowth does.
	/// </summary>
	public void SetGrowth( EnumDefine.GrowthT growthType, int value )
	{
		if( !CheckGrowth( growthType ) ) return;

		m_Stat.GrowthEnc[( int )growthType] = AhHelper.XEncInt( value );
	}

	public virtual int GetGrowth( EnumDefine.GrowthT growthType )
	{
		if( !CheckGrowth( growthType ) ) return 0;
		return AhHelper.XDecToInt( m_Stat.GrowthEnc[( int )growthType] );
	}

	/// <summary>
	/// Stored values are raw. Percent bonuses, buffs and debuffs are added only when read through
	/// GetStatusBase.
	/// </summary>
	public void SetStatusBase( EnumDefine.BaseStatT baseType, float value )
	{
		if( !CheckStatusBase( baseType ) ) return;
		m_Stat.BaseStr[( int )baseType] = AhHelper.EncFloat( value );
	}

	/// <summary>
	/// Returns the percent option tied to a base stat, or 0 for base stats without one. With addPvp
	/// set, the PvP-only options for MHP, ATT and DEF are added on top.
	/// </summary>
	public virtual float GetStatusBaseP( EnumDefine.BaseStatT baseType, bool addPvp = false )
	{
		if( !CheckStatusBase( baseType ) ) return 0.0f;

		float pValue = 0.0f;
		switch( baseType )
		{
			case EnumDefine.BaseStatT.MPC: pValue = GetStatusOption( EnumDefine.OptT.MPA ); break;
			case EnumDefine.BaseStatT.MHP: pValue = GetStatusOption( EnumDefine.OptT.HPU );
				if( addPvp == true ) pValue += GetStatusOption( EnumDefine.OptT.HPU_PVP );
				break;
			case EnumDefine.BaseStatT.MMP: pValue = GetStatusOption( EnumDefine.OptT.MPU ); break;
			case EnumDefine.BaseStatT.ATT: pValue = GetStatusOption( EnumDefine.OptT.ATTR );
				if( addPvp == true ) pValue += GetStatusOption( EnumDefine.OptT.ATTR_PVP );
				break;
			case EnumDefine.BaseStatT.DEF: pValue = GetStatusOption( EnumDefine.OptT.DEFR );
				if( addPvp == true ) pValue += GetStatusOption( EnumDefine.OptT.DEFR_PVP );
				break;
			case EnumDefine.BaseStatT.MS: pValue = GetStatusOption( EnumDefine.OptT.MSR ); break;
		}

		return pValue;
	}

	/// <summary>
	/// Returns the decoded stored value with no options, buffs or debuffs applied.
	/// </summary>
	public virtual float GetStatusBaseOrg( EnumDefine.BaseStatT baseType )
	{
		if( !CheckStatusBase( baseType ) ) return 0.0f;

		return AhHelper.DecToFloat( m_Stat.BaseStr[( int )baseType] );
	}

	/// <summary>
	/// Builds the effective stat in this order: stored value, option percent, dot-buff
	/// accumulation, CS reduction, and finally the SOD override.
	/// </summary>
	public virtual float GetStatusBase( EnumDefine.BaseStatT baseType )
	{
		if( !CheckStatusBase( baseType ) ) return 0.0f;

		float retValue = AhHelper.DecToFloat( m_Stat.BaseStr[( int )baseType] );
		float pValue = 0.0f;

		//USK-82187:[PA기능] PVP로 진입후 종료했을때 PA ATTR_PVP, DEFR_PVP가 적용협주세요.
		if( PlayHelper.IsPvPMode() ) pValue = GetStatusBaseP( baseType, true );
		else pValue = GetStatusBaseP( baseType, false );

		// MPC takes its option as a flat addition. Every other stat scales by it: ATT 200 with
		// ATTR 10 gives 200 + 200 * 0.10 = 220.
		if( baseType == EnumDefine.BaseStatT.MPC )
		{
			retValue += pValue;
		}
		else
		{
			retValue += retValue * (pValue / 100.0f);
		}

		// BuffBase: AttUp.Option 적용 대상
		BaseBuff buff = GetBuff( EnumDefine.BuffT.DT_ATTUP );
		// The cast to Buff_DotAttUp assumes every DT_ATTUP entry is of that class; the same holds
		// for DT_DEFUP below.
		if( buff != null && baseType == EnumDefine.BaseStatT.ATT )
		{
			Buff_DotAttUp buffDotAttUp = ( Buff_DotAttUp )buff;
			retValue += buffDotAttUp.GetAccumATT();
		}

		// BuffBase: DefUp.Option 적용 대상
		buff = GetBuff( EnumDefine.BuffT.DT_DEFUP );
		if( buff != null && baseType == EnumDefine.BaseStatT.DEF )
		{
			Buff_DotDefUp buffDotDefUp = ( Buff_DotDefUp )buff;
			retValue += buffDotDefUp.GetAccumDEF();
		}

		// CS cuts ATT and DEF by its value as a percent, so 220 with CS 20 becomes 220 - 44 = 176.
		if( HasDebuff( EnumDefine.DebuffT.CS ) )
		{
			float percent = GetDebuffValue( EnumDefine.DebuffT.CS ) / 100.0f;
			if( baseType == EnumDefine.BaseStatT.ATT ) retValue -= ( retValue * percent );
			if( baseType == EnumDefine.BaseStatT.DEF ) retValue -= ( retValue * percent );
		}
		// Runs last and assigns rather than adjusts, so under SOD the ATT and DEF results equal
		// the debuff value, whatever the earlier steps produced.
		if( HasDebuff( EnumDefine.DebuffT.SOD ) )
		{
			if( baseType == EnumDefine.BaseStatT.ATT )
				retValue = GetDebuffValue( EnumDefine.DebuffT.SOD );
			if( baseType == EnumDefine.BaseStatT.DEF )
				retValue = GetDebuffValue( EnumDefine.DebuffT.SOD );
		}

		return retValue;
	}

	public void SetStatusOption( EnumDefine.OptT optionType, float value )
	{
		if( !CheckStatusOption( optionType ) ) return;
		m_Stat.OptStr[( int )optionType] = AhHelper.EncFloat( value );
	}

	/// <summary>
	/// Builds the effective option from the stored value, then adds buff and debuff values and both
	/// passive-skill hooks. ATTR and DEFR feed GetStatusBase, so changes here also change the
	/// effective ATT, DEF and other base stats.
	/// </summary>
	public virtual float GetStatusOption( EnumDefine.OptT optionType )
	{
		if( !CheckStatusOption( optionType ) ) return 0.0f;

		float retValue = AhHelper.DecToFloat( m_Stat.OptStr[( int )optionType] );

		//이미 Option에 연계되어 있는 조건들은 예외처리 넣지 않는다.
		if( optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR || optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR || optionType == EnumDefine.OptT.TD_UPR )
		{
			// Each of the five damage-rate up options also takes a shared stored value from a
			// fixed index, and the five down options take another; these indices must stay in step
			// with the option table.
			retValue += AhHelper.DecToFloat( m_Stat.OptStr[221] );
		}
		if( optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR || optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR || optionType == EnumDefine.OptT.TD_DOWNR )
		{
			retValue += AhHelper.DecToFloat( m_Stat.OptStr[107] );
		}


		// Only one branch of this chain runs for a given option type, so each option gets just its
		// own buff and debuff adjustments.
		if( optionType == EnumDefine.OptT.ATTR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.ATTUP );
			retValue += GetBuffATTROnDebuff();
			retValue -= GetDebuffValue( EnumDefine.DebuffT.ATTDWN );
		}
		else if( optionType == EnumDefine.OptT.DEFR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.DEFUP );
			retValue += GetBuffDEFROnDebuff();
			retValue -= GetDebuffValue( EnumDefine.DebuffT.DEFDWN );
		}
		else if( optionType == EnumDefine.OptT.ASR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.ASUP );
		}
		else if( optionType == EnumDefine.OptT.MSR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.MSRUP );
			retValue -= GetDebuffValue( EnumDefine.DebuffT.IC );
			retValue -= GetDebuffValue( EnumDefine.DebuffT.SLW );
		}
		else if( optionType == EnumDefine.OptT.TD_UPR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.TDRU );
		}
		else if( optionType == EnumDefine.OptT.ID_UPR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.IDRU );
		}
		else if( optionType == EnumDefine.OptT.FD_UPR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.FDRU );
		}
		else if( optionType == EnumDefine.OptT.PD_UPR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.PDRU );
		}
		else if( optionType == EnumDefine.OptT.ND_UPR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.NDRU );
		}
		else if( optionType == EnumDefine.OptT.CR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.CRUP );
		}
		else if( optionType == EnumDefine.OptT.CDR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.CDRUP );
		}
		else if( optionType == EnumDefine.OptT.CDRR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.CDRRUP );
		}
		else if( optionType == EnumDefine.OptT.DOGR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.DOGRUP );
			retValue -= GetDebuffValue( EnumDefine.DebuffT.DOGDWN );
		}
		else if( optionType == EnumDefine.OptT.ND_DOWNR )
		{
			retValue -= GetDebuffValue( EnumDefine.DebuffT.ND_DOWNR_DWN );
		}
		else if( optionType == EnumDefine.OptT.PD_DOWNR )
		{
			retValue -= GetDebuffValue( EnumDefine.DebuffT.PD_DOWNR_DWN );
		}
		else if( optionType == EnumDefine.OptT.ID_DOWNR )
		{
			retValue -= GetDebuffValue( EnumDefine.DebuffT.ID_DOWNR_DWN );
		}
		else if( optionType == EnumDefine.OptT.FD_DOWNR )
		{
			retValue -= GetDebuffValue( EnumDefine.DebuffT.FD_DOWNR_DWN );
		}
		else if( optionType == EnumDefine.OptT.TD_DOWNR )
		{
			retValue -= GetDebuffValue( EnumDefine.DebuffT.TD_DOWNR_DWN );
		}
		else if( optionType == EnumDefine.OptT.HITR )
		{
			retValue += GetBuffValue( EnumDefine.BuffT.HITRUP );
		}

		// The NMB debuff lowers only HITR, after the HITRUP buff has been added.
		if( HasDebuff( EnumDefine.DebuffT.NMB ) && optionType == EnumDefine.OptT.HITR )
		{
			retValue -= GetDebuffValue( EnumDefine.DebuffT.NMB );
		}
		// Both passive-skill hooks return 0 in the base class; subclasses add item or monster
		// passive bonuses here.
		retValue += GetOptUpValueFromItemPassiveSkill( optionType );
		retValue += GetOptUpValueFromMonPassiveSkill( optionType );

		return retValue;
	}

	/// <summary>
	/// Overridden to return the item passive bonus for an option; any value added here reaches
	/// every GetStatusOption call.
	/// </summary>
	protected virtual float GetOptUpValueFromItemPassiveSkill( EnumDefine.OptT optionType )
	{
		return 0;
	}

	protected virtual float GetOptUpValueFromMonPassiveSkill( EnumDefine.OptT optionType )
	{
		return 0;
	}

	/// <summary>
	/// The base returns DmgAttT.Min as the defence attribute; the attack version below also logs an
	/// error, so characters that attack need an override.
	/// </summary>
	public virtual EnumDefine.DmgAttT GetDefAttributT()
	{
		return EnumDefine.DmgAttT.Min;
	}

	public virtual EnumDefine.DmgAttT GetAttAttributT()
	{
		SDebug.Log( "Error " );
		return EnumDefine.DmgAttT.Min;
	}

	/// <summary>
	/// Uses the BaseStatT.Min slot as current HP (the same slot the healing branches of OnMsg_Buff
	/// write to) against MHP, and returns a percentage: 250 of 1000 gives 25.
	/// </summary>
	public float GetRemainHpRate()
	{
		float remainHp = GetStatusBase( EnumDefine.BaseStatT.Min );
		float maxHp = GetStatusBase( EnumDefine.BaseStatT.MHP );
		return ( remainHp / maxHp ) * 100.0f;
	}

	/// <summary>
	/// Each OnMsg_* handler casts the incoming message to its concrete type, so a message of
	/// another type throws InvalidCastException.
	/// </summary>
	public void OnMsg_RemoveBuff( BaseMsgData baseData )
	{
		RemoveBuff_MsgData removeBuffData = ( RemoveBuff_MsgData )baseData;
		RemoveBuff( ( EnumDefine.BuffT )removeBuffData.buffId );
	}

	public void OnMsg_RemoveAllBuff( BaseMsgData baseData )
	{
		RemoveAllBuff_MsgData	removeAllBuffData = (RemoveAllBuff_MsgData)baseData;
		RemoveAllBuffs();
	}

	public void OnMsg_RemoveDebuff( BaseMsgData baseData )
	{
		RemoveDebuff_MsgData removeDebuffData = ( RemoveDebuff_MsgData )baseData;
		RemoveDebuff( ( EnumDefine.DebuffT )removeDebuffData.debuffId );
	}

	public void OnMsg_RemoveAllDebuff( BaseMsgData baseData )
	{
		RemoveAllDebuff_MsgData	removeAllDebuffData = (RemoveAllDebuff_MsgData)baseData;
		RemoveAllDebuffs();
	}

	/// <summary>
	/// Removes every listed buff type in order; types not present are skipped by RemoveBuff.
	/// </summary>
	public void OnMsg_RemoveBuffList( BaseMsgData baseData )
	{
		RemoveBuffList_MsgData removeBuffListData = ( RemoveBuffList_MsgData )baseData;
		for( int i = 0; i < removeBuffListData.buffIds.Count; i++ )
		{
			RemoveBuff( ( EnumDefine.BuffT )removeBuffListData.buffIds[i] );
		}
	}

	public void OnMsg_RemoveDebuffList( BaseMsgData baseData )
	{
		RemoveDebuffList_MsgData removeDebuffListData = ( RemoveDebuffList_MsgData )baseData;
		for( int i = 0; i < removeDebuffListData.debuffIds.Count; i++ )
		{
			RemoveDebuff( ( EnumDefine.DebuffT )removeDebuffListData.debuffIds[i] );
		}
	}

	/// <summary>
	/// Applies a buff message. Six instant restore types change HP or MP right away and never enter
	/// m_Buffs; every other id goes through AddBuff.
	/// </summary>
	public virtual void OnMsg_Buff( BaseMsgData baseData )
	{
		// Dead characters ignore all buff messages, healing included.
		if( IsDead() ) // 죽었으면 버프 받지 않음
		{
			return;
		}

		Buff_MsgData buffData = ( Buff_MsgData )baseData;
		// HP_UP heals a percentage of max HP: with MHP 1000 and value 25, it adds 250, capped at
		// MHP.
		if( buffData.buffId == ( int )EnumDefine.BuffT.HP_UP )
		{
			float hp = GetStatusBase( EnumDefine.BaseStatT.Min );
			float orgHp = GetStatusBase( EnumDefine.BaseStatT.MHP );
			// The flat heals below add buffData.value directly and use the same cap, so
			// overhealing is discarded.
			float valueRate = orgHp * ( buffData.value * 0.01f );

			hp += valueRate;
			if( hp > orgHp ) hp = orgHp;
			SetStatusBase( EnumDefine.BaseStatT.Min, hp );
			FxManager.PlayEff( 59, gameObject.transform.position, 0.0f );
			SndManager.PlaySnd( 60, gameObject );
		}
		else if( buffData.buffId == ( int )EnumDefine.BuffT.HP_HEAL )
		{
			float hp = GetStatusBase( EnumDefine.BaseStatT.Min );
			float orgHp = GetStatusBase( EnumDefine.BaseStatT.MHP );

			hp += buffData.value;
			if( hp > orgHp ) hp = orgHp;
			SetStatusBase( EnumDefine.BaseStatT.Min, hp );
		}
		else if( buffData.buffId == ( int )EnumDefine.BuffT.HR_POTION )
		{
			float hp = GetStatusBase( EnumDefine.BaseStatT.Min );
			float orgHp = GetStatusBase( EnumDefine.BaseStatT.MHP );

			hp += buffData.value;
			if( hp > orgHp ) hp = orgHp;
			SetStatusBase( EnumDefine.BaseStatT.Min, hp );

			FxManager.PlayEff( 82, gameObject.transform.position, 0.0f );
		}
		else if( buffData.buffId == ( int )EnumDefine.BuffT.MR_POTION )
		{
			float mp = GetStatusBase( EnumDefine.BaseStatT.MP );
			float orgMp = GetStatusBase( EnumDefine.BaseStatT.MMP );

			mp += buffData.value;
			if( mp > orgMp ) mp = orgMp;
			SetStatusBase( EnumDefine.BaseStatT.MP, mp );

			FxManager.PlayEff( 83, gameObject.transform.position, 0.0f );
		}
		else if( buffData.buffId == ( int )EnumDefine.BuffT.HR_BAT )
		{
			float hp = GetStatusBase( EnumDefine.BaseStatT.Min );
			float orgHp = GetStatusBase( EnumDefine.BaseStatT.MHP );

			hp += buffData.value;
			if( hp > orgHp ) hp = orgHp;
			SetStatusBase( EnumDefine.BaseStatT.Min, hp );

			FxManager.PlayEff( 164, gameObject.transform.position, 0.0f );
		}
		else if( buffData.buffId == ( int )EnumDefine.BuffT.MR_BAT )
		{
			float mp = GetStatusBase( EnumDefine.BaseStatT.MP );
			float orgMp = GetStatusBase( EnumDefine.BaseStatT.MMP );

			mp += buffData.value;
			if( mp > orgMp ) mp = orgMp;
			SetStatusBase( EnumDefine.BaseStatT.MP, mp );
			FxManager.PlayEff( 165, gameObject.transform.position, 0.0f );
		}
		else // Buff AddBuff
		{
			// Only BLESS keeps a handle to its effect. It is parented to the character so it
			// follows, and it uses the buff time as its duration.
			GameObject eff = null;
			if( buffData.buffId == ( int )EnumDefine.BuffT.BLESS )
			{
				// Any BLESS effect already on the character is stopped first, so a reapplied BLESS
				// does not stack visuals.
				FxManager.StopChildEffs( gameObject, 61 );
				eff = FxManager.PlayEff( 61, gameObject.transform.position, buffData.time );
				if( eff != null ) eff.transform.parent = gameObject.transform;
			}
			else if( buffData.buffId == ( int )EnumDefine.BuffT.HIDEBODY )
			{
				FxManager.PlayEff( 14, gameObject.transform.position, 0.0f );
			}
			else if( buffData.buffId == ( int )EnumDefine.BuffT.BR_STONE )
			{
				FxManager.PlayEff( 103, gameObject.transform.position, 0.0f );
			}


			// AddBuff refreshes an existing buff of this type, so the extra data set below
			// overwrites that buff's earlier reference data.
			BaseBuff buff = AddBuff( ( EnumDefine.BuffT )buffData.buffId, buffData.time, buffData.value, buffData.value2 );
			// The casts rely on each flag matching the concrete buff class; a buff reporting
			// IsGrantDebuff must be a Buff_GrantDebuff, and likewise for the two on-debuff flags.
			if( buff != null && buff.IsGrantDebuff() == true )
			{
				Buff_GrantDebuff buff_GrantDebuff = ( Buff_GrantDebuff )buff;
				buff_GrantDebuff.SetGrantInfo( buffData.refDebuffId, buffData.refDebuffTime, buffData.refDebuffValue, buffData.refDebuffValue2 );
			}
			if( buff != null && buff.IsAttupOnDebuff() == true )
			{
				Buff_AttupOnDebuff buff_AttupOnDebuff = ( Buff_AttupOnDebuff )buff;
				buff_AttupOnDebuff.SetRefDebuffId( buffData.refDebuffId );
			}
			if( buff != null && buff.IsDefupOnDebuff() == true )
			{
				Buff_DefupOnDebuff buff_DefupOnDebuff = ( Buff_DefupOnDebuff )buff;
				buff_DefupOnDebuff.SetRefDebuffId( buffData.refDebuffId );
			}
		}
	}
}

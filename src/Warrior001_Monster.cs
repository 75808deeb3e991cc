/// <summary>
/// Single-skill melee monster. A NearAttack command snaps the body to the sent position, turns it
/// toward the target and plays the skill animation. Animation events registered in Init call
/// OnSkillOn at the main hit time and at each extra hit time, and call OnSkillEnd at clip end to
/// return to Idle. Each hit plays a sound and an effect, tests the range collider, and reports
/// every hit enemy to Warrior001_MonCtrl when the controller is awake.
/// </summary>
public class Warrior001_Monster : _BaseMonster 
{
	// unity inspector
	public float m_AttackSight;
	public float m_ChaseSight;

	public UnityEngine.GameObject	m_SkillObj;

	// internal
	protected RangeAttackSkill	m_Skill;

	// temp runtime variables
	protected UnityEngine.Vector3 	m_AttackTargetPos;
	/// <summary>
	/// Counts hits within one attack to pick from m_CustomHitEffIds; NearAttack_Enter resets it to
	/// 0.
	/// </summary>
	protected int m_CurAttackIdx;

	// state
	public enum eState
	{
		NearAttack = 15,
		Max,
	}

	public override void Init( int uid )
	{
		base.Init(uid);
		
		// skill init
		m_Skill = m_SkillObj.GetComponent<RangeAttackSkill>();
		// The skill must be initialised before its animation name and hit times are read for the
		// events below.
		m_Skill.Init();
		
		// state
		RegistState( (int)eState.NearAttack,	new StateFunc.EnterFunc(NearAttack_Enter), null, new StateFunc.ExitFunc(NearAttack_Exit) );
		
		// msg
		RegistMsgHandler( eCmd.NearAttack,		new _BaseObject.OnMsgFunc(OnMsg_NearAttack) );
		
		// anievt
		RegistAniEvt( m_Skill.m_SkillAniName,	"OnSkillEnd", m_FBX.animation.GetClip(m_Skill.m_SkillAniName).length  );
		RegistAniEvt( m_Skill.m_SkillAniName,	"OnSkillOn", m_Skill.m_SkillHitTime  );
		// Every extra hit time registers another OnSkillOn, so a single animation can hit several
		// times.
		for( int i=0; i<m_Skill.m_ExtraSkillHitTimes.Length; i++ )
			RegistAniEvt( m_Skill.m_SkillAniName,	"OnSkillOn", m_Skill.m_ExtraSkillHitTimes[i]  );
		for( int i=0; i<m_Skill.m_SkillMoveStartTimes.Length; i++ )
			RegistAniEvt( m_Skill.m_SkillAniName,	"OnSkillMoveStart", m_Skill.m_SkillMoveStartTimes[i]  );
		for( int i=0; i<m_Skill.m_SkillMoveEndTimes.Length; i++ )
			RegistAniEvt( m_Skill.m_SkillAniName,	"OnSkillMoveEnd", m_Skill.m_SkillMoveEndTimes[i]  );
	}
	
	public override void Enable( UnityEngine.Vector3 pos )
	{
		base.Enable(pos);
		m_AttackTargetPos = UnityEngine.Vector3.zero;
		m_CurAttackIdx = 0;
	}

	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// Stiffen, slide and down reactions are replaced by Min only while m_CurState equals
		// _BaseMonster.eState.NearAttack; in other states the base rule applies.
		if( m_CurState == (int)_BaseMonster.eState.NearAttack )
		{
			if( srcType == EnumDefine.AttackedEffT.STF )
				return EnumDefine.AttackedEffT.Min;
			if( srcType == EnumDefine.AttackedEffT.SLD )
				return EnumDefine.AttackedEffT.Min;
			if( srcType == EnumDefine.AttackedEffT.DWN )
				return EnumDefine.AttackedEffT.Min;
		}

		return base.ResearchAttEffType( srcType );
	}

	public MonsterSkill GetMonsterSkill()
	{
		return m_Skill;
	}

	public void OnSkillEnd()
	{
		ChangeState( (int)_BaseMonster.eState.Idle, null );
	}

	public void OnSkillOn()
	{
		if( m_Skill.m_HitSndId >= 0 )
		{
			SndManager.PlaySnd( m_Skill.m_HitSndId , gameObject);
		}
		
		int hitEffId = -1;
		// When custom effect ids exist they are used in order, one per hit. For example, with
		// three ids, hits 0, 1 and 2 use entries 0, 1 and 2, and a fourth hit gets -1 and plays no
		// effect. With no custom ids, every hit uses m_HitEffId.
		if( m_Skill.m_CustomHitEffIds.Length > 0 )
		{
			if( m_CurAttackIdx < m_Skill.m_CustomHitEffIds.Length )
			{
				hitEffId = m_Skill.m_CustomHitEffIds[m_CurAttackIdx];
				m_CurAttackIdx++;
			}
		}
		else
		{
			hitEffId = m_Skill.m_HitEffId;
		}

		if( hitEffId >= 0 )
		{
			UnityEngine.GameObject	hitEff = FxManager.PlayEff( hitEffId , gameObject.transform.position, 0.0f );
			hitEff.SendMessage("Look",GetDirection());
		}

		ResearchRangeSkillHit( m_Skill );

		if(m_Ctrl.IsAwake() && m_HitEnemys.Count>0)
		{
			Warrior001_MonCtrl serverCtrl = (Warrior001_MonCtrl)m_Ctrl;
			for(int i=0; i<m_HitEnemys.Count; i++)
			{
				serverCtrl.OnNearAttackHit( m_HitEnemys[i], m_Skill );
			}
		}
		// The list is cleared after every hit so each OnSkillOn reports only its own targets.
		m_HitEnemys.Clear();
	}

	public void OnMsg_NearAttack( BaseMsgData baseData )
	{
		NearAttack_MsgData castData = (NearAttack_MsgData)baseData;
		gameObject.transform.position = castData.pos.Get();
		// No skill index is read from the message; this monster has only one attack.
		Turn( castData.targetPos.Get(), 0.2f );
		m_AttackTargetPos = castData.targetPos.Get();

		ChangeState( (int)eState.NearAttack, null );
	}


	// state
	public override void Advent_Enter( StateParam param )
	{
		base.Advent_Enter( param );

		m_Skill.m_SphereCol.enabled = false;
	}

	public override void Idle_Enter( StateParam param )
	{
		base.Idle_Enter( param );

		m_Skill.m_SphereCol.enabled = false;
	}

	public void NearAttack_Enter( StateParam param  )
	{
		// Resetting here makes every attack start again from the first custom effect id.
		m_CurAttackIdx = 0;
		PlayAni( m_Skill.m_SkillAniName, 0.2f, false, m_Skill.m_SkillAniSpeed );
	}
	
	public void NearAttack_Exit()
	{
		// Stopping the clip and disabling the collider means an interrupted attack leaves no
		// active hit sphere.
		m_FBX.animation.Stop();
		m_Skill.m_SphereCol.enabled = false;
	}
}

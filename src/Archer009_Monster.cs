/*
 * Drives a monster with two attacks that its controller orders: a single bullet shot and a
 * repeated attack that strikes in several directions at once. OnMsg_ShootAttack places and turns
 * the monster and enters ShootAttack. That state's animation events fire OnSkillOn, which hands
 * the shot to the Archer009_MonCtrl controller, and OnSkillEnd, which leaves the state.
 * OnMsg_RepeatAttack enters a ready phase whose clip ends in the same OnSkillEnd event, and
 * m_CurSkillIdx 1 then moves on to MultiRepeatAttack, which runs for the message's time and
 * reports hits through OnTriggerEnter.
 */
using UnityEngine;

public class Archer009_Monster : _BaseMonster
{
	public enum eState
	{
		ShootAttack = 15,
		MultiRepeatAttackReady,
		MultiRepeatAttack,
		Max
	}

	public float m_AttackSight;
	public float m_ChaseSight;
	public GameObject m_ShootBulletSkillObj;
	public GameObject m_MultiRepeatAttackSkillObj;
	
	protected ShootBulletSkill		m_ShootBulletSkill;
	protected MultiRepeatAttackSkill m_MultiRepeatAttackSkill;

	protected Vector3	m_AttackTargetPos;
	/// <summary>
	/// OnMsg_ShootAttack copies this from the message and OnMsg_RepeatAttack sets it to 1.
	/// OnSkillEnd moves to MultiRepeatAttack when it is 1 and to Idle otherwise.
	/// </summary>
	protected int		m_CurSkillIdx;

	protected float		m_RepeatAttackTimeMax;
	/// <summary>
	/// Holds one effect slot per attack direction and is reallocated at each Enable from
	/// m_AttackDirCount.
	/// </summary>
	protected GameObject[] m_RepeatAttEff;

	public override void Init( int uid )
	{
		base.Init( uid );

		m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
		m_ShootBulletSkill.Init();

		m_MultiRepeatAttackSkill = m_MultiRepeatAttackSkillObj.GetComponent<MultiRepeatAttackSkill>();
		m_MultiRepeatAttackSkill.Init();

		RegistState((int)eState.ShootAttack, new StateFunc.EnterFunc(ShootAttack_Enter), null, new StateFunc.ExitFunc(ShootAttack_Exit));
		RegistState((int)eState.MultiRepeatAttackReady, new StateFunc.EnterFunc(MultiRepeatAttackReady_Enter), null, null);
		RegistState((int)eState.MultiRepeatAttack, new StateFunc.EnterFunc(MultiRepeatAttack_Enter), new StateFunc.UpdateFunc(MultiRepeatAttack_Update), new StateFunc.ExitFunc(MultiRepeatAttack_Exit));

		RegistMsgHandler(eCmd.ShootAttack, OnMsg_ShootAttack);
		RegistMsgHandler(eCmd.RepeatAttack, OnMsg_RepeatAttack);

		// Shoot events fire at the hit time and at the clip's end. The ready clip gets only an end
		// event, which OnSkillEnd turns into the start of the repeat attack.
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation[m_ShootBulletSkill.m_SkillAniName].length);
		RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime);
		RegistAniEvt(m_MultiRepeatAttackSkill.m_ReadyAniName, "OnSkillEnd", m_FBX.animation[m_MultiRepeatAttackSkill.m_ReadyAniName].length);
	}

	public override void Enable( Vector3 pos )
	{
		base.Enable( pos );
		
		m_AttackTargetPos = Vector3.zero;
		m_CurSkillIdx = 0;
		m_RepeatAttackTimeMax = 0;
		// Every loop over directions indexes m_BoxCols, m_RefBoxCollider and this array up to
		// m_AttackDirCount, so the skill's arrays need at least that many entries.
		m_RepeatAttEff = new GameObject[m_MultiRepeatAttackSkill.m_AttackDirCount];
	}

	public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
	{
		// These three reaction types map to Min; the rest use the base rule.
		if (srcType == EnumDefine.AttackedEffT.STF) { return EnumDefine.AttackedEffT.Min; }
		if (srcType == EnumDefine.AttackedEffT.SLD) { return EnumDefine.AttackedEffT.Min; }
		if (srcType == EnumDefine.AttackedEffT.DWN) { return EnumDefine.AttackedEffT.Min; }
		return base.ResearchAttEffType( srcType );
	}

	public ShootBulletSkill GetShootBulletSkill() { return m_ShootBulletSkill; }
	public MultiRepeatAttackSkill GetMultiRepeatAttackSkill() { return m_MultiRepeatAttackSkill; }

	protected void OnTriggerEnter( Collider collision )
	{
		if (collision.gameObject.layer != 9) { return; }
		_BaseCharacter target = collision.gameObject.GetComponent<_BaseCharacter>();
		if (target == null) { return; }
		if (!target.IsPossibleAttacked()) { return; }

		// Hits count only in the MultiRepeatAttack state. The attack sound plays for each hit, and
		// the controller is told only while it is awake.
		if (m_CurState == (int)eState.MultiRepeatAttack)
		{
			if ( m_MultiRepeatAttackSkill.m_AttackedSndId >= 0)
			{
				SndManager.PlaySnd( m_MultiRepeatAttackSkill.m_AttackedSndId, gameObject );
			}

			if (m_Ctrl.IsAwake())
			{
				Archer009_MonCtrl monCtrl = (Archer009_MonCtrl)m_Ctrl;
				monCtrl.OnMultiRepeatAttackHit( target );
			}
		}
	}

	public override void OnAdventEvt()
	{
		base.OnAdventEvt();
		if (ObjectManager.m_MainCamObj != null) { ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY"); }
	}

	public override void OnDieEvt()
	{
		base.OnDieEvt();
		ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeY" );
	}

	public void OnSkillEnd()
	{
		// The shoot clip and the repeat ready clip both end in this event, so the skill index
		// decides the next state. A shoot message carrying skill index 1 also leads into
		// MultiRepeatAttack.
		if (m_CurSkillIdx == 1)
		{
			ChangeState((int)eState.MultiRepeatAttack);
		}
		else
		{
			ChangeState((int)_BaseMonster.eState.Idle);
		}
	}

	public void OnSkillOn()
	{
		// Fires at the shoot clip's hit time; the effect and sound play at the monster when their
		// ids are non-negative.
		if (m_ShootBulletSkill.m_HitEffId >= 0)
		{
			FxManager.PlayEff( m_ShootBulletSkill.m_HitEffId, gameObject.transform.position );
		}
		if (m_ShootBulletSkill.m_HitSndId >= 0)
		{
			SndManager.PlaySnd( m_ShootBulletSkill.m_HitSndId, gameObject );
		}
		if (m_Ctrl.IsAwake())
		{
			Archer009_MonCtrl monCtrl = (Archer009_MonCtrl)m_Ctrl;
			monCtrl.OnShootAttack(m_ShootBulletSkill);
		}
	}

	public void OnMsg_ShootAttack(BaseMsgData baseData)
	{
		ShootAttack_MsgData msgData = (ShootAttack_MsgData)baseData;
		gameObject.transform.position = msgData.pos.Get();
		// The target position is kept for the shot after the monster moves to the message position
		// and turns toward the target.
		Turn(msgData.targetPos.Get(), 0.2f);
		m_AttackTargetPos = msgData.targetPos.Get();
		m_CurSkillIdx = msgData.skillIdx;

		ChangeState((int)eState.ShootAttack);
	}

	public void OnMsg_RepeatAttack(BaseMsgData baseData)
	{
		RepeatAttack_MsgData msgData = (RepeatAttack_MsgData)baseData;
		gameObject.transform.position = msgData.pos.Get();
		Turn(msgData.targetPos.Get(), 0.2f);
		m_RepeatAttackTimeMax = msgData.timeMax;
		m_CurSkillIdx = 1;

		ChangeState((int)eState.MultiRepeatAttackReady);
	}

	public override void Advent_Enter(StateParam param)
	{
		base.Advent_Enter(param);
		for(int i=0;i< m_MultiRepeatAttackSkill.m_AttackDirCount; ++i)
		{
			m_MultiRepeatAttackSkill.m_BoxCols[i].enabled = false;
		}
	}

	public override void Idle_Enter(StateParam param)
	{
		base.Idle_Enter(param);
		for (int i = 0; i < m_MultiRepeatAttackSkill.m_AttackDirCount; ++i)
		{
			m_MultiRepeatAttackSkill.m_BoxCols[i].enabled = false;
		}
	}

	public override void Die_Enter(StateParam param)
	{
		base.Die_Enter(param);

		// Stops any per-direction effect still held when the monster dies.
		for (int i = 0; i < m_MultiRepeatAttackSkill.m_AttackDirCount; ++i)
		{
			if (m_RepeatAttEff[i] != null)
			{
				FxManager.StopEff(m_RepeatAttEff[i]);
			}
		}
	}

	public void ShootAttack_Enter(StateParam param)
	{
		PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed );
	}

	public void ShootAttack_Exit()
	{
		// Stops every clip on the model when the shot state ends.
		m_FBX.animation.Stop();
	}

	public void MultiRepeatAttackReady_Enter(StateParam param)
	{
		if (m_MultiRepeatAttackSkill.m_ReadySndId >= 0)
		{
			SndManager.PlaySnd( m_MultiRepeatAttackSkill.m_ReadySndId, gameObject );
		}
		PlayAni(m_MultiRepeatAttackSkill.m_ReadyAniName, 0.2f, false, 1.0f);

		// When range display is on, one range marker is drawn from each direction's reference
		// collider during the ready phase.
		if (m_MultiRepeatAttackSkill != null && m_MultiRepeatAttackSkill.m_ShowRangeEff == true)
		{
			for (int i = 0; i < m_MultiRepeatAttackSkill.m_AttackDirCount; ++i)
			{
				PlayAttackRangeEff(m_MultiRepeatAttackSkill.m_RefBoxCollider[i], EnumDefine.SkillRangeT.Min);
			}
		}
	}

	public void MultiRepeatAttack_Enter(StateParam param)
	{
		if (m_MultiRepeatAttackSkill.m_HitEffId >= 0)
		{
			// One hit effect per direction is spawned at the monster and told to face along its
			// reference collider's forward axis.
			for (int i = 0; i < m_MultiRepeatAttackSkill.m_AttackDirCount; ++i)
			{
				m_RepeatAttEff[i] = FxManager.PlayEff(m_MultiRepeatAttackSkill.m_HitEffId, gameObject.transform.position );
				m_RepeatAttEff[i].SendMessage("Look", m_MultiRepeatAttackSkill.m_RefBoxCollider[i].transform.forward );
			}
		}
		if (m_MultiRepeatAttackSkill.m_HitSndId >= 0)
		{
			SndManager.PlaySnd( m_MultiRepeatAttackSkill.m_HitSndId, gameObject );
		}
		PlayAni(m_MultiRepeatAttackSkill.m_SkillAniName, 0.2f, false, m_MultiRepeatAttackSkill.m_SkillAniSpeed );
		for (int i = 0; i < m_MultiRepeatAttackSkill.m_AttackDirCount; ++i)
		{
			m_MultiRepeatAttackSkill.m_BoxCols[i].enabled = false;
		}
	}

	public void MultiRepeatAttack_Update(float delta)
	{
		m_StateTimer += delta;
		// The attack ends after the message's timeMax seconds; a value of 0 ends it on the first
		// update.
		if (m_StateTimer >= m_RepeatAttackTimeMax)
		{
			ChangeState((int)_BaseMonster.eState.Idle);
			return;
		}
	}

	public void MultiRepeatAttack_Exit()
	{
		// Stops and clears every direction's effect, then switches off each direction's collider.
		for (int i = 0; i < m_MultiRepeatAttackSkill.m_AttackDirCount; ++i)
		{
			FxManager.StopEff(m_RepeatAttEff[i]);
			m_RepeatAttEff[i] = null;
		}
		for (int i = 0; i < m_MultiRepeatAttackSkill.m_AttackDirCount; ++i)
		{
			m_MultiRepeatAttackSkill.m_BoxCols[i].enabled = false;
		}
	}
}

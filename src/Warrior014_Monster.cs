/*
 * A boss monster with three skills: a range melee attack (index 0), a bullet shot (1) and a
 * whirlwind (2). Command messages set m_CurSkillIdx and enter a state, and animation events
 * registered in Init call OnSkillOn, OnSkillEnd and OnSkillReadyEnd. The whirlwind runs as a
 * chain: Ready, then WhirlWindAttack when the ready clip ends, then Finish after
 * m_WhirlWindTimeMax seconds, then Idle when the finish clip ends. Hits and shots are passed to
 * Warrior014_MonCtrl only while the controller reports IsAwake.
 */
using UnityEngine;

// 고대 해골

public class Warrior014_Monster : _BaseMonster
{
    /// <summary>
    /// These values share the int state ids used with eCommonState in RegistState and ChangeState;
    /// the three whirlwind states form one sequence.
    /// </summary>
    public enum eState
    {
        NearAttack	            = 15,
        ShootAttack	            = 16,
        WhirlWindAttackReady	= 17,
        WhirlWindAttack			= 18,
        WhirlWindAttackFinish	= 19,
        
        Max                     = 20,
    }
    
	// debug	
	public float		m_AttackSight;
	public float		m_ChaseSight;     

    public GameObject           m_RangeAttackSkillObj;
    public GameObject           m_ShootBulletSkillObj;
    public GameObject           m_WhirlWindAttackSkillObj;

    protected RangeAttackSkill          m_RangeAttackSkill;
    protected ShootBulletSkill          m_ShootBulletSkill;
    protected MoveWhirlWindAttackSkill  m_WhirlWindAttackSkill;

    protected Vector3                   m_AttackTargetPos;
    protected int                       m_CurSkillIdx;
    /// <summary>
    /// The whirlwind length in seconds, taken from the message and checked against m_StateTimer
    /// each update.
    /// </summary>
    protected float                     m_WhirlWindTimeMax;
    protected GameObject                m_WhirlWindAttEff;
    /// <summary>
    /// Counts the hit events within one near attack so that each one takes the next custom hit
    /// effect; it is reset in NearAttack_Enter.
    /// </summary>
    protected int                       m_CurAttackIdx;
    
    public override void Init(int uid)
    {
        base.Init(uid);

        // Skill
        m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_RangeAttackSkill.Init();

        m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
        m_ShootBulletSkill.Init();

        m_WhirlWindAttackSkill = m_WhirlWindAttackSkillObj.GetComponent<MoveWhirlWindAttackSkill>();
        m_WhirlWindAttackSkill.Init();

        // State
        RegistState(	(int)eState.NearAttack	                ,new StateFunc.EnterFunc(NearAttack_Enter),
        														null,
        														new StateFunc.ExitFunc (NearAttack_Exit) );
        RegistState(	(int)eState.ShootAttack	                ,new StateFunc.EnterFunc(ShootAttack_Enter),
        														null,
                                                                new StateFunc.ExitFunc (ShootAttack_Exit));
        // The Ready and Finish states have only an enter function, and they move on through
        // animation events.
        RegistState(	(int)eState.WhirlWindAttackReady        ,new StateFunc.EnterFunc(WhirlWindAttackReady_Enter),
        															null,
        															null);
        RegistState(	(int)eState.WhirlWindAttack             ,new StateFunc.EnterFunc(WhirlWindAttack_Enter),
        															new StateFunc.UpdateFunc(WhirlWindAttack_Update),
        															new StateFunc.ExitFunc (WhirlWindAttack_Exit) );
        RegistState(	(int)eState.WhirlWindAttackFinish        ,new StateFunc.EnterFunc(WhirlWindAttackFinish_Enter),
        															null,
        															null);
       
        RegistMsgHandler(eCmd.NearAttack	                ,OnMsg_NearAttack );
        RegistMsgHandler(eCmd.ShootAttack                  ,OnMsg_ShootAttack );
        RegistMsgHandler(eCmd.WhirlWindAttack              ,OnMsg_WhirlWindAttack );

        // aniEvt
        RegistAniEvt(	m_RangeAttackSkill.m_SkillAniName       ,"OnSkillEnd"      ,m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
        RegistAniEvt(	m_RangeAttackSkill.m_SkillAniName       ,"OnSkillOn"       ,m_RangeAttackSkill.m_SkillHitTime);

        for( int i=0; i<m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; i++ )
            RegistAniEvt(	m_RangeAttackSkill.m_SkillAniName   ,"OnSkillOn"       ,m_RangeAttackSkill.m_ExtraSkillHitTimes[i]);
        
        RegistAniEvt(	m_ShootBulletSkill.m_SkillAniName       ,"OnSkillEnd"      ,m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
        RegistAniEvt(	m_ShootBulletSkill.m_SkillAniName       ,"OnSkillOn"       ,m_ShootBulletSkill.m_SkillHitTime);

        // The end of the ready clip advances the whirlwind, and the end of the finish clip returns
        // to Idle. Move start times belong to the spinning clip and move end times to the finish
        // clip.
        RegistAniEvt(	m_WhirlWindAttackSkill.m_ReadyAniName    ,"OnSkillReadyEnd" ,m_FBX.animation.GetClip(m_WhirlWindAttackSkill.m_ReadyAniName).length);
        RegistAniEvt(	m_WhirlWindAttackSkill.m_FinishAniName   ,"OnSkillEnd"      ,m_FBX.animation.GetClip(m_WhirlWindAttackSkill.m_FinishAniName).length);
        RegistAniEvt(	m_WhirlWindAttackSkill.m_SkillAniName    ,"OnSkillMoveStart",m_WhirlWindAttackSkill.m_SkillMoveStartTimes);
        RegistAniEvt(	m_WhirlWindAttackSkill.m_FinishAniName   ,"OnSkillMoveEnd"  ,m_WhirlWindAttackSkill.m_SkillMoveEndTimes);
    }

    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        m_AttackTargetPos = Vector3.zero;
        m_CurSkillIdx = 0;
        m_WhirlWindTimeMax = 0f;
        m_WhirlWindAttEff = null;
        m_CurAttackIdx = 0;
    }

    /// <summary>
    /// Three attacked-effect types (STF, SLD, DWN) become Min for this monster; the rest go to the
    /// base rule.
    /// </summary>
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        if( srcType == EnumDefine.AttackedEffT.STF )
            return EnumDefine.AttackedEffT.Min;
        else if( srcType == EnumDefine.AttackedEffT.SLD )
            return EnumDefine.AttackedEffT.Min;
        else if( srcType == EnumDefine.AttackedEffT.DWN )
            return EnumDefine.AttackedEffT.Min;

        return base.ResearchAttEffType(srcType);
    }

    public RangeAttackSkill GetRangeAttackSkill()
    {
        return m_RangeAttackSkill;
    }

    public ShootBulletSkill GetShootBulletSkill()
    {
        return m_ShootBulletSkill;
    }

    public MoveWhirlWindAttackSkill GetWhirlWindAttackSkill()
    {
        return m_WhirlWindAttackSkill;
    }

    /// <summary>
    /// Only plays the skill's attacked sound, and only when its id is not negative.
    /// </summary>
    public void OnWhirlWindAttackHit(_BaseCharacter enemy)
    {
        if( m_WhirlWindAttackSkill.m_AttackedSndId >= 0 )
            SndManager.PlaySnd(m_WhirlWindAttackSkill.m_AttackedSndId,gameObject);
    }
    
	public override void OnAdventEvt()
	{
		base.OnAdventEvt();

		// cam shake
		if( ObjectManager.m_MainCamObj != null )
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

	public override void OnDieEvt()
	{
		base.OnDieEvt();

		// cam shake
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
	}

    /// <summary>
    /// The ready clip advances only while index 2 is active, so this event is ignored at any other
    /// time.
    /// </summary>
    public void OnSkillReadyEnd()
    {
        if( m_CurSkillIdx == 2 )
            ChangeState( (int)eState.WhirlWindAttack );
    }
    
    public void OnSkillEnd()
    {
        // (Normal) Next State
        ChangeState( (int)eCommonState.Idle );
    }

    /// <summary>
    /// The branch follows the skill index supplied by the last message rather than the state that
    /// is active.
    /// </summary>
    public void OnSkillOn()
    {
        // eff, snd
        if( m_CurSkillIdx == 0 )
        {
            int hitEffId = -1;
            // When custom ids exist, each hit takes the next one, and after they run out no effect
            // plays. For example, with two ids and three hits, the hits use ids[0], ids[1] and
            // then nothing. m_HitEffId is used only when the array is empty.
            if( m_RangeAttackSkill.m_CustomHitEffIds.Length > 0 )
            {
                if( m_CurAttackIdx < m_RangeAttackSkill.m_CustomHitEffIds.Length )
                {
                    hitEffId = m_RangeAttackSkill.m_CustomHitEffIds[m_CurAttackIdx];
                    m_CurAttackIdx++;
                }
            }
            else
            {
                hitEffId = m_RangeAttackSkill.m_HitEffId;
            }

            if( hitEffId >= 0 )
            {
                GameObject effObj = FxManager.PlayEff( hitEffId, gameObject.transform.position, 0f);
                // The effect is turned along the monster's current facing.
                effObj.SendMessage("Look",GetDirection());
            }

            if( m_RangeAttackSkill.m_HitSndId >= 0 )
                SndManager.PlaySnd( m_RangeAttackSkill.m_HitSndId, gameObject);
            
            // ResearchRangeSkillHit
            ResearchRangeSkillHit( m_RangeAttackSkill );

            // 나에 대한 공격 판정
            if( m_Ctrl.IsAwake() && m_HitEnemys.Count > 0 )
            {
                Warrior014_MonCtrl warrior_ctrl = (Warrior014_MonCtrl)m_Ctrl;
                for( int i=0; i<m_HitEnemys.Count; i++ )
                {
                    warrior_ctrl.OnNearAttackHit(m_HitEnemys[i],m_RangeAttackSkill);
                }
            }

            // The list is cleared whether or not anything was reported, so the next hit starts
            // empty.
            m_HitEnemys.Clear();
        }
        else if( m_CurSkillIdx == 1 )
        {
            // For the shot, the controller receives the skill at hit time after the shake, effect
            // and sound.
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
            
            if( m_ShootBulletSkill.m_HitEffId >= 0 )
                FxManager.PlayEff( m_ShootBulletSkill.m_HitEffId, gameObject.transform.position, 0f);
            if( m_ShootBulletSkill.m_HitSndId >= 0 )
                SndManager.PlaySnd( m_ShootBulletSkill.m_HitSndId, gameObject);

            if( m_Ctrl.IsAwake() )
            {
                Warrior014_MonCtrl warrior_ctrl = (Warrior014_MonCtrl)m_Ctrl;
                warrior_ctrl.OnShootAttack( m_ShootBulletSkill );
            }
        }
    }

    //==================================================================================================
    // Msg
    //==================================================================================================
    public void OnMsg_NearAttack(BaseMsgData baseData)
    {
        NearAttack_MsgData msgData = (NearAttack_MsgData)baseData;

        gameObject.transform.position = msgData.pos.Get();
        Turn(msgData.targetPos.Get(),0.2f);

        m_AttackTargetPos = msgData.targetPos.Get();
        m_CurSkillIdx = msgData.skillIdx;

        // State
        ChangeState((int)eState.NearAttack);
    }   

    public void OnMsg_ShootAttack(BaseMsgData baseData)
    {
        ShootAttack_MsgData msgData = (ShootAttack_MsgData)baseData;

        gameObject.transform.position = msgData.pos.Get();
        Turn(msgData.targetPos.Get(),0.2f);

        m_AttackTargetPos = msgData.targetPos.Get();
        m_CurSkillIdx = msgData.skillIdx;

        // State
        ChangeState((int)eState.ShootAttack);
    }

    public void OnMsg_WhirlWindAttack(BaseMsgData baseData)
    {
        WhirlWindAttack_MsgData msgData = (WhirlWindAttack_MsgData)baseData;

        gameObject.transform.position = msgData.pos.Get();
        Look(msgData.dir.Get());

        // The whirlwind runs for timeMax seconds from the message, and index 2 lets
        // OnSkillReadyEnd advance.
        m_WhirlWindTimeMax = msgData.timeMax;
        m_CurSkillIdx = 2;

        // State
        ChangeState((int)eState.WhirlWindAttackReady);
    }

    //==================================================================================================
    // state
    //==================================================================================================
    public override void Advent_Enter(StateParam param)
    {
        base.Advent_Enter(param);
        // The melee collider is switched off whenever the monster appears.
        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public override void Idle_Enter(StateParam param)
    {
        base.Idle_Enter(param);
        // It is also switched off on each return to Idle.
        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public void NearAttack_Enter(StateParam param)
    {
        // Restarting the counter makes every attack begin at the first custom hit effect.
        m_CurAttackIdx = 0;

        PlayAni( m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);
        
        if( m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff  )
            PlayAttackRangeEff(m_RangeAttackSkillObj,EnumDefine.SkillRangeT.CIRCLE);
    }

    public void NearAttack_Exit()
    {
        // Stops the animation and switches off the collider on any exit, even when the attack is
        // cut short.
        m_FBX.animation.Stop();
        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public void ShootAttack_Enter(StateParam param)
    {
        PlayAni( m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
    }

    public void ShootAttack_Exit()
    {
        // Stopping the animation on exit ends the shot clip when the state is left early.
        m_FBX.animation.Stop();
    }

    public void WhirlWindAttackReady_Enter(StateParam param)
    {
        // The ready animation plays at speed 1, and its clip-end event calls OnSkillReadyEnd.
        PlayAni( m_WhirlWindAttackSkill.m_ReadyAniName, 0.2f, false, 1f);
    }

    public void WhirlWindAttack_Enter(StateParam param)
    {
        // The effect is parented to the monster so it moves with it while spinning; it is kept so
        // that WhirlWindAttack_Exit can stop it.
        if( m_WhirlWindAttackSkill.m_HitEffId >= 0 )
        {
            m_WhirlWindAttEff = FxManager.PlayEff( m_WhirlWindAttackSkill.m_HitEffId, gameObject.transform.position, 0f);
            m_WhirlWindAttEff.SendMessage("Look",GetDirection());
            m_WhirlWindAttEff.transform.parent = gameObject.transform;
        }
        if( m_WhirlWindAttackSkill.m_HitSndId >= 0 )
            SndManager.PlaySnd( m_WhirlWindAttackSkill.m_HitSndId, gameObject);

        PlayAni( m_WhirlWindAttackSkill.m_SkillAniName, 0.2f, false, m_WhirlWindAttackSkill.m_SkillAniSpeed);
    }

    public void WhirlWindAttack_Update( float delta )
    {
        // For example, with timeMax 2.0 and a delta of 0.5, the fourth update moves to the finish
        // state.
        m_StateTimer += delta;

        // time out
        if( m_StateTimer >= m_WhirlWindTimeMax )
        {
            ChangeState( (int)eState.WhirlWindAttackFinish );
            return;
        }
    }

    public void WhirlWindAttack_Exit()
    {
        // Stops the spin effect on any exit from the state.
        FxManager.StopEff(m_WhirlWindAttEff);
    }

    public void WhirlWindAttackFinish_Enter(StateParam param)
    {
        // The finish clip plays at speed 1, and its clip-end OnSkillEnd event returns the monster
        // to Idle.
        PlayAni( m_WhirlWindAttackSkill.m_FinishAniName, 0.2f, false, 1f);
    }
}

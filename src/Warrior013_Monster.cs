/*
 * A boss monster that acts only on command messages. Each handler stores a skill index in
 * m_CurSkillIdx and enters one of three custom states, and animation events registered in Init
 * then call OnSkillOn and OnSkillEnd. Index 0 or 1 selects a range attack from m_Skills, 2 marks
 * an attribute change and 3 marks a monster spawn. The attribute change is driven by a timer in
 * ChangeAttributeType_Update rather than by an animation event; it swaps the body effect to match
 * the new m_AttrubutT. Hits and spawns are passed to Warrior013_MonCtrl only while its controller
 * reports IsAwake.
 */
using UnityEngine;

// 폭탄광대

public class Warrior013_Monster : _BaseMonster
{
    /// <summary>
    /// These values are passed as ints to RegistState and ChangeState together with eCommonState
    /// values such as Idle, so they must not collide with those ids; Max is one past the last
    /// state.
    /// </summary>
    public enum eState
    {
        NearAttack		= 15,
        ChangeAttributeType	= 16,
        MonSpawn		= 17,
        
        Max             = 18,
    }
    
	// debug	
	public float		m_AttackSight;
	public float		m_ChaseSight;     

    /// <summary>
    /// Every object must carry a RangeAttackSkill, because Init calls GetComponent without a null
    /// check; its position in the array is the skill index sent in NearAttack messages.
    /// </summary>
    public GameObject[] m_SkillObjs;
    public GameObject   m_ChangeAttributeSkillObj;
    /// <summary>
    /// This array is indexed by the current attribute value in GetMonSpawnSkill, so its order
    /// follows the DmgAttT values.
    /// </summary>
    public GameObject[] m_MonSpawnSkillObjs;

    protected RangeAttackSkill[]    m_Skills;
    protected ChangeAttributeSkill  m_ChangeAttributeSkill;
    protected MonSpawnSkill[]       m_MonSpawnSkills;
    protected Vector3               m_AttackTargetPos;
    /// <summary>
    /// This index is shared by the message handlers, the state methods and OnSkillOn, which
    /// branches on it; 0 and 1 are range attacks, 2 is the attribute change and 3 is the spawn.
    /// </summary>
    protected int                   m_CurSkillIdx;
    /// <summary>
    /// Holds the position given to Enable, kept for GetBasePos after the monster has moved.
    /// </summary>
    protected Vector3               m_BasePos;
    /// <summary>
    /// The two roulette effects exist only during the ChangeAttributeType state, while m_BodyEff
    /// stays until the next attribute change replaces it.
    /// </summary>
    protected GameObject            m_RouletteEff;
    protected GameObject            m_RouletteBodyEff;
    protected GameObject            m_BodyEff;

    /// <summary>
    /// Stored by OnMsg_ChangeAttributeType and applied only when the change timer reaches the
    /// skill's hit time.
    /// </summary>
    protected EnumDefine.DmgAttT    m_NextAttType;

    public override void Init(int uid)
    {
        base.Init(uid);

        // Skill
        m_Skills = new RangeAttackSkill[m_SkillObjs.Length];
        for( int i=0; i<m_Skills.Length; i++ )
        {
            m_Skills[i] = m_SkillObjs[i].GetComponent<RangeAttackSkill>();
            m_Skills[i].Init();
        }

        m_ChangeAttributeSkill = m_ChangeAttributeSkillObj.GetComponent<ChangeAttributeSkill>();
        m_ChangeAttributeSkill.Init();

        m_MonSpawnSkills = new MonSpawnSkill[m_MonSpawnSkillObjs.Length];
        for( int i=0; i<m_MonSpawnSkills.Length; i++ )
        {
            m_MonSpawnSkills[i] = m_MonSpawnSkillObjs[i].GetComponent<MonSpawnSkill>();
            m_MonSpawnSkills[i].Init();
            // Spawn skill colliders are switched off at init and are not enabled anywhere in this
            // class.
            m_MonSpawnSkills[i].m_SphereCol.enabled = false;
        }

        // State
        RegistState(	(int)eState.NearAttack	   ,new StateFunc.EnterFunc(NearAttack_Enter),
        															null,
        															new StateFunc.ExitFunc (NearAttack_Exit) );
        RegistState(	(int)eState.ChangeAttributeType,new StateFunc.EnterFunc(ChangeAttributeType_Enter),
        															new StateFunc.UpdateFunc(ChangeAttributeType_Update),
                                                                    new StateFunc.ExitFunc (ChangeAttributeType_Exit));
        RegistState(	(int)eState.MonSpawn	   ,new StateFunc.EnterFunc(MonSpawn_Enter),
        														    null, null);

        RegistMsgHandler(eCmd.NearAttack	   ,OnMsg_NearAttack );
        RegistMsgHandler(eCmd.ChangeAttributeType,OnMsg_ChangeAttributeType );
        RegistMsgHandler(eCmd.MonSpawnStart,OnMsg_MonSpawnStart );

        // aniEvt
        for( int i=0; i<m_Skills.Length; i++ )
        {
            MonsterSkill ms_skill = m_Skills[i];

            RegistAniEvt(	ms_skill.m_SkillAniName,"OnSkillEnd",m_FBX.animation.GetClip(ms_skill.m_SkillAniName).length);
            RegistAniEvt(	ms_skill.m_SkillAniName,"OnSkillOn" ,ms_skill.m_SkillHitTime);

            RangeAttackSkill range_skill = ms_skill as RangeAttackSkill;
            if( range_skill != null )
            {
                // A clip can carry several move start and move end events, one for each time in
                // the arrays.
                for( int k=0; k<range_skill.m_SkillMoveStartTimes.Length; k++ )
                {
                    RegistAniEvt(	range_skill.m_SkillAniName,"OnSkillMoveStart" ,range_skill.m_SkillMoveStartTimes[k]);
                }

                for( int k=0; k<range_skill.m_SkillMoveEndTimes.Length; k++ )
                {
                    RegistAniEvt(	range_skill.m_SkillAniName,"OnSkillMoveEnd" ,range_skill.m_SkillMoveEndTimes[k]);
                }
            }
        }

        // Events come only from element 0's animation name and hit time, and they are skipped
        // entirely when the array is empty.
        if( m_MonSpawnSkills.Length > 0 )
        {
            RegistAniEvt(	m_MonSpawnSkills[0].m_SkillAniName,"OnSkillEnd",m_FBX.animation.GetClip(m_MonSpawnSkills[0].m_SkillAniName).length);
            RegistAniEvt(	m_MonSpawnSkills[0].m_SkillAniName,"OnSkillOn" ,m_MonSpawnSkills[0].m_SkillHitTime);
        }
    }

    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        // Per-spawn state is reset here; the attribute to change to starts at DmgAttT.Min until a
        // message sets it.
        m_AttackTargetPos = Vector3.zero;
        m_CurSkillIdx = 0;
        m_RouletteEff = null;
        m_RouletteBodyEff = null;
        m_BodyEff = null;
        m_BasePos = pos;

        m_NextAttType = EnumDefine.DmgAttT.Min;
    }

    public Vector3 GetBasePos()
    {
        return m_BasePos;
    }

    /// <summary>
    /// Four attacked-effect types (STF, SLD, DWN, STN) are turned into Min for this monster; any
    /// other type goes to the base rule.
    /// </summary>
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        if( srcType == EnumDefine.AttackedEffT.STF )
            return EnumDefine.AttackedEffT.Min;
        else if( srcType == EnumDefine.AttackedEffT.SLD )
            return EnumDefine.AttackedEffT.Min;
        else if( srcType == EnumDefine.AttackedEffT.DWN )
            return EnumDefine.AttackedEffT.Min;
        else if( srcType == EnumDefine.AttackedEffT.STN )
            return EnumDefine.AttackedEffT.Min;

        return base.ResearchAttEffType(srcType);
    }

    public override bool IsPossibleSelfAttackedEff()
    {
        return false;
    }

    /// <summary>
    /// An index outside the array logs an error and returns null. For example, with two skill
    /// objects, index 2 fails and index 1 returns the second skill.
    /// </summary>
    public MonsterSkill GetMonsterSkill( int idx )
    {
        if( idx < 0 || idx >= m_Skills.Length )
        {
            Debug.LogError("Invalid MonsterSkill idx: "+idx);
            return null;
        }

        return m_Skills[idx];
    }

    public ChangeAttributeSkill GetChangeAttributeSkill()
    {
        return m_ChangeAttributeSkill;
    }

    /// <summary>
    /// The attribute enum is cast to an index, and values at or past the array length fall back to
    /// 0. For example, with two spawn skills, an attribute value of 3 uses element 0.
    /// </summary>
    public MonSpawnSkill GetMonSpawnSkill()
    {
        int idx = (int)m_AttrubutT;

        if( idx >= m_MonSpawnSkills.Length )
        {
            idx = 0;
        }

        return m_MonSpawnSkills[idx];
    }

    /// <summary>
    /// Applies a new attribute: it shakes the camera, stores and shows the attribute in the UI,
    /// plays screen effects and a sound, then replaces the body effect.
    /// </summary>
    protected void ChangeAttribute( EnumDefine.DmgAttT nextT )
    {
        // shake
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni",   "Ani_CAM_ShakeY");

        // attribute
        m_AttrubutT = nextT;
        UIHelper.RefreshMonAttributeType(this);

        // eff
        FxManager.PlayEff2DTop(197,0f);
        FxManager.PlayFlashEff();

        // snd
        SndManager.PlaySnd(64,gameObject);

        // body eff 
        if( m_BodyEff != null )
        {
            FxManager.StopEff(m_BodyEff);
            m_BodyEff = null;
        }

        // Only PS, IC, FR and TD have a body effect; any other attribute leaves the id at -1, so
        // the monster is left with no body effect.
        int body_eff_id = -1;
        if( m_AttrubutT == EnumDefine.DmgAttT.PS )
            body_eff_id = 107;
        else if( m_AttrubutT == EnumDefine.DmgAttT.IC )
            body_eff_id = 108;
        else if( m_AttrubutT == EnumDefine.DmgAttT.FR )
            body_eff_id = 106;
        else if( m_AttrubutT == EnumDefine.DmgAttT.TD )
            body_eff_id = 109;

        if( body_eff_id > 0 )
        {
            m_BodyEff = FxManager.PlayEff(body_eff_id,Vector3.zero,0f); 
            m_BodyEff.SendMessage("SetEffScale",m_BodyRange*2f);
            // Parenting to m_DummyCenter with an identity local transform makes the effect follow
            // the body centre.
            m_BodyEff.transform.parent = m_DummyCenter;
            m_BodyEff.transform.localPosition = Vector3.zero;
            m_BodyEff.transform.localRotation = Quaternion.identity;
            m_BodyEff.transform.localScale = Vector3.one;
        }
    }

	/// <summary>
	/// The camera shakes when the monster appears, but only if a main camera object exists.
	/// </summary>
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
    /// Called by the clip-end animation event of every registered skill animation, including the
    /// spawn animation; leaving the state runs that state's exit.
    /// </summary>
    public void OnSkillEnd()
    {
        // (Normal) Next State
        ChangeState( (int)eCommonState.Idle );
    }

    /// <summary>
    /// The branch is chosen by m_CurSkillIdx. Index 1 adds a Z shake to the index 0 handling, index
    /// 3 triggers the spawn, and index 2 does nothing here because the attribute change runs on its
    /// own timer.
    /// </summary>
    public void OnSkillOn()
    {
        // eff, snd
        if( m_CurSkillIdx == 0 || m_CurSkillIdx == 1 )
        {
            if( m_CurSkillIdx == 1 )
                ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if( m_Skills[m_CurSkillIdx].m_HitEffId >= 0 )
                FxManager.PlayEff( m_Skills[m_CurSkillIdx].m_HitEffId, gameObject.transform.position, 0f);
            if( m_Skills[m_CurSkillIdx].m_HitSndId >= 0 )
                SndManager.PlaySnd( m_Skills[m_CurSkillIdx].m_HitSndId, gameObject);
            
            // ResearchRangeSkillHit
            ResearchRangeSkillHit( m_Skills[m_CurSkillIdx] );

            // 나에 대한 공격 판정
            if( m_Ctrl.IsAwake() && m_HitEnemys.Count > 0 )
            {
                Warrior013_MonCtrl warrior_ctrl = (Warrior013_MonCtrl)m_Ctrl;
                for( int i=0; i<m_HitEnemys.Count; i++ )
                {
                    warrior_ctrl.OnNearAttackHit(m_HitEnemys[i],m_Skills[m_CurSkillIdx]);
                }
            }

            // The list is cleared even when no hits were reported, so entries never carry over to
            // the next hit event.
            m_HitEnemys.Clear();
        }
        else if( m_CurSkillIdx == 3 )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            MonSpawnSkill monSpawnSkill = GetMonSpawnSkill();
            if( monSpawnSkill.m_HitEffId >= 0 )
                FxManager.PlayEff( monSpawnSkill.m_HitEffId, gameObject.transform.position, 0f);
            if( monSpawnSkill.m_HitSndId >= 0 )
                SndManager.PlaySnd( monSpawnSkill.m_HitSndId, gameObject);

            if( m_Ctrl.IsAwake() )
            {
                Warrior013_MonCtrl warrior_ctrl = (Warrior013_MonCtrl)m_Ctrl;
                warrior_ctrl.OnMonSpawn(monSpawnSkill);
            }
        }
    }

    //==================================================================================================
    // Msg
    //==================================================================================================
    public void OnMsg_NearAttack(BaseMsgData baseData)
    {
        NearAttack_MsgData msgData = (NearAttack_MsgData)baseData;

        // The monster snaps to the position in the message before turning over 0.2 toward the
        // target; the skill index from the message then selects the animation and the OnSkillOn
        // branch.
        gameObject.transform.position = msgData.pos.Get();
        Turn(msgData.targetPos.Get(),0.2f);

        m_AttackTargetPos = msgData.targetPos.Get();
        m_CurSkillIdx = msgData.skillIdx;

        // State
        ChangeState((int)eState.NearAttack);
    }   

    public void OnMsg_ChangeAttributeType(BaseMsgData baseData)
    {
        ChangeAttributeType_MsgData msgData = (ChangeAttributeType_MsgData)baseData;

        m_NextAttType = (EnumDefine.DmgAttT)msgData.nextAttT;
        // The index is fixed at 2 so that OnSkillOn does nothing during this state.
        m_CurSkillIdx = 2;

        // State
        ChangeState((int)eState.ChangeAttributeType);
    }

    public void OnMsg_MonSpawnStart(BaseMsgData baseData)
    {
        MonSpawnStart_MsgData msgData = (MonSpawnStart_MsgData)baseData;

        gameObject.transform.position = msgData.pos.Get();
        Look(msgData.dir.Get());

        // Index 3 sends the next OnSkillOn to the spawn branch.
        m_CurSkillIdx = 3;

        // State
        ChangeState((int)eState.MonSpawn);
    }

    //==================================================================================================
    // state
    //==================================================================================================
    public override void Advent_Enter(StateParam param)
    {
        base.Advent_Enter(param);

        // Attack colliders are switched off whenever the monster appears.
        for( int i=0; i<m_Skills.Length; i++ )
            m_Skills[i].m_SphereCol.enabled = false;
    }

    public override void Idle_Enter(StateParam param)
    {
        base.Idle_Enter(param);

        // They are also switched off on every return to Idle, which follows each skill.
        for( int i=0; i<m_Skills.Length; i++ )
            m_Skills[i].m_SphereCol.enabled = false;
    }

    public void NearAttack_Enter(StateParam param)
    {
        // Hero collision is ignored for the length of the attack; NearAttack_Exit restores it on
        // any way out of the state.
        PlayHelper.IgnoreCollisionToHeros(gameObject,true);
        PlayAni( m_Skills[m_CurSkillIdx].m_SkillAniName, 0.2f, false, m_Skills[m_CurSkillIdx].m_SkillAniSpeed);
        
        if( m_Skills[m_CurSkillIdx] != null && m_Skills[m_CurSkillIdx].m_ShowRangeEff  )
            PlayAttackRangeEff(m_Skills[m_CurSkillIdx].gameObject,EnumDefine.SkillRangeT.CIRCLE);
    }

    public void NearAttack_Exit()
    {
        PlayHelper.IgnoreCollisionToHeros(gameObject,false);
        m_FBX.animation.Stop();
        for( int i=0; i<m_Skills.Length; i++ )
            m_Skills[i].m_SphereCol.enabled = false;
    }

    public void ChangeAttributeType_Enter(StateParam param)
    {
        // shake
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");

        // The screen roulette effect always plays, while the body roulette needs both a dummy
        // centre and a valid effect id.
        m_RouletteEff = FxManager.PlayEff2DTop(196,0f);
        if( m_DummyCenter != null && m_ChangeAttributeSkill.m_HitEffId >= 0 )
        {
            m_RouletteBodyEff = FxManager.PlayEff(m_ChangeAttributeSkill.m_HitEffId,Vector3.zero,0f);
            m_RouletteBodyEff.transform.parent = m_DummyCenter;
            m_RouletteBodyEff.transform.localPosition = Vector3.zero;
            m_RouletteBodyEff.transform.localRotation = Quaternion.identity;
            m_RouletteBodyEff.transform.localScale = Vector3.one;
        }
        if( m_ChangeAttributeSkill.m_HitSndId >= 0 )
            SndManager.PlaySnd( m_ChangeAttributeSkill.m_HitSndId, gameObject);

        PlayAni( m_ChangeAttributeSkill.m_SkillAniName, 0.2f, false, m_ChangeAttributeSkill.m_SkillAniSpeed );
    }

    /// <summary>
    /// m_StateTimer grows by delta each update until it reaches the skill hit time. For example,
    /// with a hit time of 1.5 and a delta of 0.5, the third update applies the change.
    /// </summary>
    public void ChangeAttributeType_Update( float delta )
    {
        m_StateTimer += delta;

        // time out, back to next state
        if( m_StateTimer >= m_ChangeAttributeSkill.m_SkillHitTime )
        {
            // The attribute is applied before the state changes, so ChangeAttributeType_Exit stops
            // the roulette effects after the new body effect has started.
            ChangeAttribute(m_NextAttType);
            ChangeState((int)eCommonState.Idle);
            return;
        }
    }

    /// <summary>
    /// Runs on any exit from the state, so the roulette effects never outlive it.
    /// </summary>
    public void ChangeAttributeType_Exit()
    {
        if( m_RouletteEff != null )
            FxManager.StopEff(m_RouletteEff);
        if( m_RouletteBodyEff != null )
            FxManager.StopEff(m_RouletteBodyEff);

        m_RouletteEff = null;
        m_RouletteBodyEff = null;
    }

    public void MonSpawn_Enter(StateParam param)
    {
        // The animation follows the current attribute at speed 1; the return to Idle relies on the
        // OnSkillEnd event registered for element 0's animation.
        PlayAni( GetMonSpawnSkill().m_SkillAniName, 0.2f, false, 1f );
    }
}

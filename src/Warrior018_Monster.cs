/*
 * Drives a monster with a ranged area attack, a bullet shot and a spawn skill that runs in three
 * states. Message handlers snap the position, face a target or direction, store the skill index
 * and switch state. Animation events registered in Init call OnSkillOn at hit times, OnSkillOff
 * 0.2 seconds later and OnSkillEnd at clip end. The spawn runs MonSpawnStart, which hides the body
 * at its hit; then MonSpawn, which hands spawning to the controller and cannot be attacked; then
 * MonSpawnEnd on a later message, which restores the body. Hits and spawns reach
 * Warrior018_MonCtrl only while it is awake.
 */
using UnityEngine;

public class Warrior018_Monster : _BaseMonster
{
    public float m_AttackSight;
    public float m_ChaseSight;
    public GameObject m_RangeAttackSkillObj;
    public GameObject m_ShootBulletSkillObj;
    public GameObject m_MonSpawnSkillObj;
    public bool m_bUseForCinema;

    /// <summary>
    /// MonSpawnStart, MonSpawn and MonSpawnEnd are the three steps of one spawn. OnSkillEnd moves
    /// from MonSpawnStart to MonSpawn, while MonSpawnEnd is entered only through its message.
    /// </summary>
    public enum eState
    {
        NearAttack = 15,
        ShootAttack = 16,
        MonSpawnStart = 17,
        MonSpawn = 18,
        MonSpawnEnd = 19,
        Max,
    }

    protected RangeAttackSkill m_RangeAttackSkill;
    protected ShootBulletSkill m_ShootBulletSkill;
    protected MonSpawnSkill m_MonSpawnSkill;

    protected Vector3 m_AttackTargetPos;
    /// <summary>
    /// 0 is the range attack, 1 the bullet shot and 2 the spawn. OnMsg_MonSpawnEnd does not set
    /// this index, so the end step relies on it still being 2 from OnMsg_MonSpawnStart; a near or
    /// shoot message in between would send the end clip's events down another branch.
    /// </summary>
    protected int     m_CurSkillIdx;

    protected Vector3 m_BasePos;

    protected int m_CurAttackIdx;

    /// <summary>
    /// Resolves and initializes the three skill components, then registers states, message handlers
    /// and animation events. The clip lengths come from m_FBX, so both spawn clips must exist on
    /// it.
    /// </summary>
    public override void Init(int uid)
    {
        base.Init(uid);

        m_RangeAttackSkill = m_RangeAttackSkillObj.GetComponent<RangeAttackSkill>();
        m_RangeAttackSkill.Init();

        m_ShootBulletSkill = m_ShootBulletSkillObj.GetComponent<ShootBulletSkill>();
        m_ShootBulletSkill.Init();
        
        m_MonSpawnSkill = m_MonSpawnSkillObj.GetComponent<MonSpawnSkill>();
        m_MonSpawnSkill.Init();

        RegistState( (int)eState.NearAttack, NearAttack_Enter, null, NearAttack_Exit ); 
        RegistState( (int)eState.ShootAttack, ShootAttack_Enter, null, ShootAttack_Exit ); 
        RegistState( (int)eState.MonSpawnStart, MonSpawnStart_Enter, null, null ); 
        RegistState( (int)eState.MonSpawn, MonSpawn_Enter, null, null );
        RegistState( (int)eState.MonSpawnEnd, MonSpawnEnd_Enter, null, null );

        RegistMsgHandler(eCmd.NearAttack, OnMsg_NearAttack);
        RegistMsgHandler(eCmd.ShootAttack, OnMsg_ShootAttack);
        RegistMsgHandler(eCmd.MonSpawnStart, OnMsg_MonSpawnStart);
        RegistMsgHandler(eCmd.MonSpawnEnd, OnMsg_MonSpawnEnd);

        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_RangeAttackSkill.m_SkillAniName).length);
        RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_SkillHitTime);

        for(int ii = 0; ii < m_RangeAttackSkill.m_ExtraSkillHitTimes.Length; ++ii)
        {
            RegistAniEvt(m_RangeAttackSkill.m_SkillAniName, "OnSkillOn", m_RangeAttackSkill.m_ExtraSkillHitTimes[ii]);
        }

        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_ShootBulletSkill.m_SkillAniName).length);
        RegistAniEvt(m_ShootBulletSkill.m_SkillAniName, "OnSkillOn", m_ShootBulletSkill.m_SkillHitTime);

        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillAniName).length);
        // Both spawn clips end with OnSkillEnd; the current state decides in OnSkillEnd which
        // transition follows.
        RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillEnd", m_FBX.animation.GetClip(m_MonSpawnSkill.m_SkillEndAniName).length);

        // Each spawn clip opens a hit window: OnSkillOn at its hit time turns the spawn sphere
        // collider on, and OnSkillOff 0.2 seconds later turns it off. Example: an end hit time of
        // 0.5 gives a window from 0.5 to 0.7.
        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillHitTime);
        RegistAniEvt(m_MonSpawnSkill.m_SkillAniName, "OnSkillOff", m_MonSpawnSkill.m_SkillHitTime + 0.2f);   
        RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillOn", m_MonSpawnSkill.m_SkillEndHitTime);
        RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillOff", m_MonSpawnSkill.m_SkillEndHitTime + 0.2f);

        // Move events are registered only for positive times, so a time of 0 leaves them out.
        if( m_MonSpawnSkill.m_SkillMoveStartTime > 0f )
        {
            RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillMoveStart", m_MonSpawnSkill.m_SkillMoveStartTime); 
        }

        if( m_MonSpawnSkill.m_SkillMoveEndTime > 0f )
        {
            RegistAniEvt(m_MonSpawnSkill.m_SkillEndAniName, "OnSkillMoveEnd", m_MonSpawnSkill.m_SkillMoveEndTime); 
        }
    }

    /// <summary>
    /// Resets the per-activation attack state and records the spawn position for GetBasePos.
    /// </summary>
    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        m_AttackTargetPos = Vector3.zero;
        m_CurSkillIdx     = 0;
        m_CurAttackIdx    = 0;

        m_BasePos         = pos;
    }

    public Vector3 GetBasePos()
    {
        return m_BasePos;
    }

    /// <summary>
    /// Nothing can attack the monster while it is in MonSpawn, which is entered only after the
    /// start hit has hidden its body.
    /// </summary>
    public override bool IsPossibleAttacked()
    {
        if( m_CurState == (int)eState.MonSpawn )
            return false;

        return base.IsPossibleAttacked();
    }

    /// <summary>
    /// Hit reactions STF, SLD and DWN are all mapped to Min; every other type goes to the base
    /// class.
    /// </summary>
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        if( srcType == EnumDefine.AttackedEffT.STF )
        {
            return EnumDefine.AttackedEffT.Min;
        }
        else if( srcType == EnumDefine.AttackedEffT.SLD )
        {
            return EnumDefine.AttackedEffT.Min;
        }
        else if( srcType == EnumDefine.AttackedEffT.DWN )
        {
            return EnumDefine.AttackedEffT.Min;
        }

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

    public MonSpawnSkill GetMonSpawnSkill()
    {
        return m_MonSpawnSkill;
    }

    /// <summary>
    /// Trigger contacts count only for hero-layer objects with a _BaseCharacter that can currently
    /// be attacked, and only during MonSpawnStart or MonSpawnEnd. Both branches play the attacked
    /// sound and report the character to an awake controller.
    /// </summary>
    protected void OnTriggerEnter(Collider collision)
    {
		if( collision.gameObject.layer != (int)EnumDefine.eGameLayers.Hero )
			return;
	
		_BaseCharacter character = collision.gameObject.GetComponent<_BaseCharacter>();
		if(character == null)
			return;
	
		if( !character.IsPossibleAttacked() )
			return;

        if( m_CurState == (int)eState.MonSpawnStart )
        {
            if( m_MonSpawnSkill.m_AttackedSndId >= 0 )
            {
                SndManager.PlaySnd(m_MonSpawnSkill.m_AttackedSndId, gameObject);
            }

            if( m_Ctrl.IsAwake() )
            {
                Warrior018_MonCtrl ctrl = (Warrior018_MonCtrl)m_Ctrl;
                ctrl.OnMonSpawnAttackHit(character);
            }
        }
        else if( m_CurState == (int)eState.MonSpawnEnd )
        {
            if( m_MonSpawnSkill.m_AttackedSndId >= 0 )
            {
                SndManager.PlaySnd(m_MonSpawnSkill.m_AttackedSndId, gameObject);
            }

            if( m_Ctrl.IsAwake() )
            {
                Warrior018_MonCtrl ctrl = (Warrior018_MonCtrl)m_Ctrl;
                ctrl.OnMonSpawnAttackHit(character);
            }
        }
    }

    public override void OnAdventEvt()
    {
        base.OnAdventEvt();

        if( ObjectManager.m_MainCamObj != null )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
        }

        // Effect 7 plays at the monster's position in every scene except the one named
        // 03_LobbyScene.
        if( Application.loadedLevelName != "03_LobbyScene" )
        {
            FxManager.PlayEff(7, gameObject.transform.position);
        }
    }

    /// <summary>
    /// Adds a Y camera shake to the base death handling.
    /// </summary>
    public override void OnDieEvt()
    {
        base.OnDieEvt();

        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
    }

    /// <summary>
    /// For the spawn index, the end of MonSpawnStart's clip leads into MonSpawn and the end of
    /// MonSpawnEnd's clip leads to Walk; in any other state nothing changes. The other skills
    /// always return to Walk.
    /// </summary>
    public void OnSkillEnd()
    {   
        if( m_CurSkillIdx == 2 )
        {
            if( m_CurState == (int)eState.MonSpawnStart )
            {
                ChangeState((int)eState.MonSpawn);
            }
            else if( m_CurState == (int)eState.MonSpawnEnd )
            {
                ChangeState((int)_BaseCharacter.eState.Walk);
            }
        }
        else
        {
            ChangeState((int)_BaseCharacter.eState.Walk);
        }
    }
    
    /// <summary>
    /// Branches on m_CurSkillIdx; only the spawn branch also looks at the current state.
    /// </summary>
    public void OnSkillOn()
    {
        if( m_CurSkillIdx == 0 )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if( m_RangeAttackSkill.m_HitSndId >= 0 )
            {
                SndManager.PlaySnd(m_RangeAttackSkill.m_HitSndId, gameObject);
            }

            int hitEffId = -1;
            float hitEffScale = 1f;
            // Effect selection works as in a range hit: custom ids are indexed by m_CurAttackIdx,
            // and an index past the end leaves -1, so nothing plays. Example: ids {4} play effect
            // 4 on the first hit only.
            if (m_RangeAttackSkill.m_CustomHitEffIds.Length > 0)
            {
                if (m_CurAttackIdx < m_RangeAttackSkill.m_CustomHitEffIds.Length)
                {
                    hitEffId = m_RangeAttackSkill.m_CustomHitEffIds[m_CurAttackIdx];
                }
            }
            else
            {
                hitEffId = m_RangeAttackSkill.m_HitEffId;
            }

            if (m_RangeAttackSkill.m_CustomHitEffScales.Length > 0)
            {
                if (m_CurAttackIdx < m_RangeAttackSkill.m_CustomHitEffScales.Length)
                {
                    hitEffScale = m_RangeAttackSkill.m_CustomHitEffScales[m_CurAttackIdx];
                }
            }

            if (hitEffId >= 0)
            {
                GameObject eff = FxManager.PlayEff(hitEffId, gameObject.transform.position, 0.5f);
                eff.SendMessage("Look", GetDirection());
                eff.SendMessage("SetEffScale", hitEffScale);
            }

            // After ResearchRangeSkillHit, entries in m_HitEnemys go to an awake controller, and
            // the list is cleared below either way.
            ResearchRangeSkillHit(m_RangeAttackSkill);

            if( m_Ctrl.IsAwake() )
            {
                if(m_HitEnemys.Count > 0)
                {
                    Warrior018_MonCtrl ctrl = (Warrior018_MonCtrl)m_Ctrl;

                    for(int ii=0; ii < m_HitEnemys.Count; ++ii)
                    {
                        ctrl.OnNearAttackHit( m_HitEnemys[ii], m_RangeAttackSkill );
                    }
                }
            }

            m_CurAttackIdx++;
            m_HitEnemys.Clear();
        }
        else if( m_CurSkillIdx == 1 )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            if( m_ShootBulletSkill.m_HitEffId >= 0 )
            {
                FxManager.PlayEff(m_ShootBulletSkill.m_HitEffId, gameObject.transform.position);
            }

            if( m_ShootBulletSkill.m_HitSndId >= 0 )
            {
                SndManager.PlaySnd(m_ShootBulletSkill.m_HitSndId, gameObject);
            }

            if( m_Ctrl.IsAwake() )
            {
                Warrior018_MonCtrl ctrl = (Warrior018_MonCtrl)m_Ctrl;
                ctrl.OnShootAttack(m_ShootBulletSkill);
            }
        }
        else if( m_CurSkillIdx == 2 )
        {
            ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");

            // The spawn sphere collider is enabled at both spawn hits and switched off again by
            // OnSkillOff.
            m_MonSpawnSkill.m_SphereCol.enabled = true;

            // At the start hit the body is hidden: the capsule collider, shadow and HP bar (when
            // present) are turned off and stay off through MonSpawn until the end hit.
            if( m_CurState == (int)eState.MonSpawnStart )
            {
                if( m_MonSpawnSkill.m_HitEffId >= 0 )
                {
                    FxManager.PlayEff(m_MonSpawnSkill.m_HitEffId, gameObject.transform.position);
                }

                if( m_MonSpawnSkill.m_HitSndId >= 0 )
                {
                    SndManager.PlaySnd(m_MonSpawnSkill.m_HitSndId, gameObject);
                }

                m_CapsuleCol.enabled = false;
                m_Shadow.SetActive(false);
                if (m_HpBar)
                    m_HpBar.gameObject.SetActive(false);
            }
            else if( m_CurState == (int)eState.MonSpawnEnd )
            {
                // The end hit restores the capsule, shadow and HP bar; its effect is scaled by a
                // fixed 6.
                if( m_MonSpawnSkill.m_EndHitEffId >= 0 )
                {
                    GameObject eff = FxManager.PlayEff(m_MonSpawnSkill.m_EndHitEffId, gameObject.transform.position);
                    eff.SendMessage("SetEffScale", 6f);
                }
				
				if( m_MonSpawnSkill.m_EndHitSndId >= 0 )
				{
					SndManager.PlaySnd(m_MonSpawnSkill.m_EndHitSndId, gameObject);
				}

                m_CapsuleCol.enabled = true;

                m_Shadow.SetActive(true);
                if (m_HpBar)
                    m_HpBar.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Closes the hit window opened by OnSkillOn for both sphere colliders, whichever skill is
    /// running.
    /// </summary>
    public void OnSkillOff()
    {
        m_RangeAttackSkill.m_SphereCol.enabled = false;
        m_MonSpawnSkill.m_SphereCol.enabled = false;
    }

    /// <summary>
    /// Shakes the camera on Y and plays sound 22; Init does not register it as an animation event.
    /// </summary>
    public void OnCinemaEff_1()
    {
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
        SndManager.PlaySnd(22, gameObject);
    }

    /// <summary>
    /// Snaps to the sent position and stores the target and skill index before entering NearAttack;
    /// unlike the shoot handler, it does not turn toward the target.
    /// </summary>
    public void OnMsg_NearAttack(BaseMsgData baseData)
    {
        NearAttack_MsgData data = (NearAttack_MsgData)baseData;

        gameObject.transform.position = data.pos.Get();

        m_AttackTargetPos = data.targetPos.Get();
        m_CurSkillIdx     = data.skillIdx;

        ChangeState((int)eState.NearAttack);
    }

    /// <summary>
    /// Fixes the skill index to 2 so that every later spawn event, including those of MonSpawnEnd,
    /// takes the spawn branch.
    /// </summary>
    public void OnMsg_MonSpawnStart(BaseMsgData baseData)
    {
        MonSpawnStart_MsgData data = (MonSpawnStart_MsgData)baseData;

        gameObject.transform.position = data.pos.Get();

        Look( data.dir.Get() );

        m_CurSkillIdx = 2;

        ChangeState((int)eState.MonSpawnStart);
    }

    /// <summary>
    /// Enters MonSpawnEnd facing the sent direction without touching m_CurSkillIdx.
    /// </summary>
    public void OnMsg_MonSpawnEnd(BaseMsgData baseData)
    {
        MonSpawnEnd_MsgData data = (MonSpawnEnd_MsgData)baseData;

        gameObject.transform.position = data.pos.Get();

        Look( data.dir.Get() );

        ChangeState((int)eState.MonSpawnEnd);
    }

    public void OnMsg_ShootAttack(BaseMsgData baseData)
    {
        ShootAttack_MsgData data = (ShootAttack_MsgData)baseData;

        gameObject.transform.position = data.pos.Get();
        
        Turn( data.targetPos.Get(), 0.2f );

        m_AttackTargetPos = data.targetPos.Get();
        m_CurSkillIdx     = data.skillIdx;

        ChangeState((int)eState.ShootAttack);
    }
    
    /// <summary>
    /// The range attack collider is switched off on entering Advent, and again in Idle_Enter.
    /// </summary>
    public override void Advent_Enter(StateParam param)
    {
        base.Advent_Enter(param);

        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    public override void Die_Enter(StateParam param)
    {
        base.Die_Enter(param);
    }

    public override void Idle_Enter(StateParam param)
    {
        base.Idle_Enter(param);

        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    /// <summary>
    /// Plays the range clip, resets the hit counter used for effect slots and shows a circular
    /// range marker when the skill asks for one. Hero collision is left unchanged here.
    /// </summary>
    public void NearAttack_Enter(StateParam param)
    {
        PlayAni(m_RangeAttackSkill.m_SkillAniName, 0.2f, false, m_RangeAttackSkill.m_SkillAniSpeed);

        m_CurAttackIdx = 0;

        if(m_RangeAttackSkill != null && m_RangeAttackSkill.m_ShowRangeEff)
        {
            PlayAttackRangeEff(m_RangeAttackSkillObj, EnumDefine.SkillRangeT.CIRCLE);
        }
    }

    public void NearAttack_Exit()
    {
        m_FBX.animation.Stop();
        m_RangeAttackSkill.m_SphereCol.enabled = false;
    }

    /// <summary>
    /// Turns off collision with heroes for the shot; ShootAttack_Exit turns it back on.
    /// </summary>
    public void ShootAttack_Enter(StateParam param)
    {
        PlayHelper.IgnoreCollisionToHeros(gameObject, true);
        PlayAni(m_ShootBulletSkill.m_SkillAniName, 0.2f, false, m_ShootBulletSkill.m_SkillAniSpeed);
    }

    public void ShootAttack_Exit()
    {
        PlayHelper.IgnoreCollisionToHeros(gameObject, false);
        m_FBX.animation.Stop();
    }

    /// <summary>
    /// Plays the spawn opening clip; its OnSkillOn hides the body, and its OnSkillEnd leads to
    /// MonSpawn.
    /// </summary>
    public void MonSpawnStart_Enter(StateParam param)
    {
        PlayAni(m_MonSpawnSkill.m_SkillAniName, 0.2f, false);
    }

    /// <summary>
    /// No clip plays here, so no OnSkillEnd leaves this state; only a message handler's ChangeState
    /// does. On entry it only asks an awake controller to spawn.
    /// </summary>
    public void MonSpawn_Enter(StateParam param)
    {
        if( m_Ctrl.IsAwake() )
        {
            Warrior018_MonCtrl ctrl = (Warrior018_MonCtrl)m_Ctrl;
            ctrl.OnMonSpawn();
        }
    }

    /// <summary>
    /// Plays the closing clip and shows a circular range marker for the spawn skill before the end
    /// hit restores the body.
    /// </summary>
    public void MonSpawnEnd_Enter(StateParam param)
    {
        PlayAni(m_MonSpawnSkill.m_SkillEndAniName, 0.2f, false);

        if(m_MonSpawnSkill != null )
        {
            PlayAttackRangeEff(m_MonSpawnSkillObj, EnumDefine.SkillRangeT.CIRCLE);
        }
    }
}

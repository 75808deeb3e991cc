/*
 * Runs an object monster that revives. When it dies without being forced, it skips the normal end
 * of death: it enters Die, takes every OBJECT-grade monster in ObjectManager.m_ObjMonsters down
 * with it, and sets m_bRevive. The next Idle_Enter refills its HP to m_MaxHp and, unless the stage
 * is cleared, brings the dead OBJECT monsters back to Idle. Two effects placed at the HP bar are
 * stopped on death and on Disable.
 */
using UnityEngine;

public class Obj003_Monster : _BaseMonster
{
    public float m_HpAddRate = 1f;
    protected GameObject m_AttackGizmoEff;
    protected GameObject m_ActiveEff;
    /// <summary>
    /// HP after m_HpAddRate scaling. Advent_Enter sets it, and each Idle entry restores HP to it.
    /// </summary>
    protected float m_MaxHp;
    /// <summary>
    /// OnDieEnd sets this flag and Idle_Enter uses it to revive the group. When the stage is
    /// cleared the flag stays set.
    /// </summary>
    protected bool m_bRevive;



    //-------------------------------------------------------------------------------------------------------
    public override bool IsRewardMonster() { return false; }


    //-------------------------------------------------------------------------------------------------------
    public override void Init( int uid )
    {
        base.Init( uid );
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);
        m_AttackGizmoEff    = null;
        m_ActiveEff         = null;
        m_bRevive           = false;
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Disable()
    {
        base.Disable();
        // The effects are stopped after base.Disable. Their references stay until Enable clears
        // them.
        if (m_AttackGizmoEff != null) FxManager.StopEff(m_AttackGizmoEff);
        if (m_ActiveEff != null) FxManager.StopEff(m_ActiveEff);
    }

    //-------------------------------------------------------------------------------------------------------
    public override EnumDefine.AttackedEffT ResearchAttEffType( EnumDefine.AttackedEffT srcType )
    {
        if( srcType == EnumDefine.AttackedEffT.STF ) return EnumDefine.AttackedEffT.Min;
        else if( srcType == EnumDefine.AttackedEffT.SLD ) return EnumDefine.AttackedEffT.Min;
        else if (srcType == EnumDefine.AttackedEffT.DWN) return EnumDefine.AttackedEffT.Min;
        else if (srcType == EnumDefine.AttackedEffT.STN) return EnumDefine.AttackedEffT.Min;
        return base.ResearchAttEffType( srcType );
    }

    //---------------------------------------------------------------------------------
    protected void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.layer != (int)EnumDefine.eLayer.Hero) return;

        _BaseCharacter hero = collision.gameObject.GetComponent<_BaseCharacter>();
        if (hero == null) return;
        if (!hero.IsPossibleAttacked()) return;
    }

    //-------------------------------------------------------------------------------------------------------
    public override void OnAdventEvt()
    {
        base.OnAdventEvt();
        SetCollisionMove(false);
    }

    //-------------------------------------------------------------------------------------------------------
    public override void OnDieEvt()
    {
        base.OnDieEvt();
        FxManager.PlayStoryEff((int)eFxId.Story_Drone_Break, gameObject.transform.position, 0f);
    }

    //-------------------------------------------------------------------------------------------------------
    public override void OnDieEnd()
    {
        // A forced death ends through the base. Any other death takes the revive path below and
        // never calls base.OnDieEnd.
        if( m_bForceDead )
        {
            base.OnDieEnd();
            return;
        }

        if (m_AttackGizmoEff != null)
        {
            FxManager.StopEff(m_AttackGizmoEff);
            m_AttackGizmoEff = null;
        }
        if (m_ActiveEff != null)
        {
            FxManager.StopEff(m_ActiveEff);
            m_ActiveEff = null;
        }

        UIHelper.RemoveMonStatusUI(this);
        ChangeState( (int)StateParam.eState.Die );

        // Each OBJECT-grade monster in the list is sent to Die, whatever its current state.
        for( int i=0; i<ObjectManager.m_ObjMonsters.Count; ++i )
        {
            _BaseMonster m = ObjectManager.m_ObjMonsters[i].GetComponent<_BaseMonster>();
            if (m.GetGrade() == EnumDefine.MonGrade.OBJECT) m.ChangeState((int)StateParam.eState.Die);
        }
        
        SndManager.PlaySnd(73);
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, 912, 0f);
        m_bRevive = true;

        // Only an awake controller is told to sleep; m_Ctrl must be an Obj003_MonCtrl for the cast
        // to succeed.
        if (m_Ctrl.IsAwake()) {
            Obj003_MonCtrl ctrl = (Obj003_MonCtrl)m_Ctrl;
            ctrl.OnSleep();
        }
    }
    
    //-------------------------------------------------------------------------------------------------------
    public override void Advent_Enter( StateParam param )
    {
        base.Advent_Enter( param );

        float curHp = GetStatusBase(EnumDefine.BaseStatT.MHP);
        curHp *= m_HpAddRate;
        m_MaxHp = curHp;
        SetStatusBase(EnumDefine.BaseStatT.Min, curHp);
        SetStatusBase(EnumDefine.BaseStatT.MHP, curHp);
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Idle_Enter( StateParam param )
    {
        base.Idle_Enter( param );

        // HP is refilled on each Idle entry, so a revived object comes back at its full scaled HP.
        SetStatusBase(EnumDefine.BaseStatT.Min, m_MaxHp);
        SetStatusBase(EnumDefine.BaseStatT.MHP, m_MaxHp);

        Vector3 startPos = m_HpBar.transform.position;
        // Both offsets apply to the same startPos. For example, with the bar at y 5 the first
        // effect goes to y 6 and the second to y 4. If the first effect already exists, the second
        // goes to y 3.
        if (m_AttackGizmoEff == null)
        {
            startPos.y += 1f;
            m_AttackGizmoEff = FxManager.PlayEff(143, startPos, 0f);
        }

        if (m_ActiveEff == null)
        {
            startPos.y -= 2f;
            m_ActiveEff = FxManager.PlayEff(147, startPos, 0f);
        }

        if( m_bRevive && !PlayHelper.IsStageClear() )
        {
            m_bRevive = false;
            for( int i=0; i<ObjectManager.m_ObjMonsters.Count; ++i )
            {
                _BaseMonster m = ObjectManager.m_ObjMonsters[i].GetComponent<_BaseMonster>();
                // Only OBJECT monsters currently in Die are returned to Idle. The flag is cleared
                // first, so the revive runs once per death.
                if (m.GetGrade() == EnumDefine.MonGrade.OBJECT && m.GetCurState() == (int)StateParam.eState.Die)
                {
                    m.ChangeState( (int)StateParam.eState.Idle );
                }
            }

            SndManager.PlaySnd(73);
            UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, 913, 0f);
        }
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Die_Enter( StateParam param )
    {
        // Replaces the base die entry: only the Die animation and the die sound play.
        PlayAni( "Die", 0.1f, true, 1f );
        if( m_DieSndId >= 0 ) SndManager.PlaySnd( m_DieSndId, gameObject );
    }
}

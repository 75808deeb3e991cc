/*
 * Runs an object monster that gives no reward and shows no monster guide, and reports its arrival
 * and death to each awake boss in ObjectManager.m_EliteBodyMons. On advent it scales its HP by
 * m_HpAddRate. On Idle it pins an effect above its HP bar, which Die_Enter stops. Story effects
 * and optional notices mark its landing and breaking.
 */
using UnityEngine;

public class Obj001_Monster : _BaseMonster
{
    /// <summary>
    /// Multiplier applied to the base MHP on each advent; 1 leaves it unchanged.
    /// </summary>
    public float m_HpAddRate = 1f;
    /// <summary>
    /// Notice text ids shown for 3 on advent and on death. A value of 0 or less shows no notice.
    /// </summary>
    public int m_GenTextId;
    public int m_DieTextId;
    /// <summary>
    /// When set, Enable turns m_bIgnorePosDirOnMsg on. A false value leaves that flag as it was.
    /// </summary>
    public bool m_bChildObj;
    /// <summary>
    /// Height of the Idle effect above the HP bar, in the bar's local space.
    /// </summary>
    public float m_GizmoOffsetY = 1f;
    protected GameObject m_AttackGizmoEff;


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
        m_AttackGizmoEff = null;
        if (m_bChildObj) m_bIgnorePosDirOnMsg = true;
    }

    //-------------------------------------------------------------------------------------------------------
    public override bool IsShowMonGuide() { return false; }

    //-------------------------------------------------------------------------------------------------------
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        // STF, SLD, DWN and STN reactions are replaced by Min; any other type goes to the base
        // rule.
        if (srcType == EnumDefine.AttackedEffT.STF) return EnumDefine.AttackedEffT.Min;
        else if (srcType == EnumDefine.AttackedEffT.SLD) return EnumDefine.AttackedEffT.Min;
        else if (srcType == EnumDefine.AttackedEffT.DWN) return EnumDefine.AttackedEffT.Min;
        else if (srcType == EnumDefine.AttackedEffT.STN) return EnumDefine.AttackedEffT.Min;
        return base.ResearchAttEffType(srcType);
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
        FxManager.PlayStoryEff((int)eFxId.Story_Drone_Land, gameObject.transform.position, 0f);
        if (m_GenTextId > 0) UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, m_GenTextId, 3f);
    }

    //-------------------------------------------------------------------------------------------------------
    public override void OnDieEvt()
    {
        base.OnDieEvt();
        FxManager.PlayStoryEff((int)eFxId.Story_Drone_Break, gameObject.transform.position, 0f);
        // The death notice is withheld once the stage is cleared.
        if (m_DieTextId > 0 && !PlayHelper.IsStageClear()) UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, m_DieTextId, 3f);
    }
    
    //-------------------------------------------------------------------------------------------------------
    public override void Advent_Enter( StateParam param )
    {
        base.Advent_Enter( param );

        // Every awake BOSS-grade controller in the elite list is told of this arrival. Other
        // grades, and controllers that are absent or asleep, are skipped.
        for( int i=0; i<ObjectManager.m_EliteBodyMons.Count; ++i )
        {
            _BaseMonster m = ObjectManager.m_EliteBodyMons[i].GetComponent<_BaseMonster>();
            if( m.GetGrade() == EnumDefine.MonGrade.BOSS )
            {
                _MonCtrl ctrl = (_MonCtrl)m.GetCtrl();
                if (ctrl != null && ctrl.IsAwake())
                {
                    ctrl.OnAdventChildMon(this);
                }
            }
        }

        // For example, MHP 2000 with a rate of 1.5 gives 3000, which is written to both the Min
        // and MHP entries.
        float curHp = GetStatusBase(EnumDefine.BaseStatT.MHP);
        curHp *= m_HpAddRate;
        SetStatusBase(EnumDefine.BaseStatT.Min, curHp);
        SetStatusBase(EnumDefine.BaseStatT.MHP, curHp);
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Idle_Enter( StateParam param )
    {
        base.Idle_Enter( param );
        RefreshHpBar();

        // Parented to the HP bar with a local offset of m_GizmoOffsetY, identity rotation and unit
        // scale, so the effect follows the bar.
        m_AttackGizmoEff = FxManager.PlayEff(143, Vector3.zero, 0f);
        m_AttackGizmoEff.transform.parent = m_HpBar.transform;
        m_AttackGizmoEff.transform.localPosition = new Vector3(0f, m_GizmoOffsetY, 0f);
        m_AttackGizmoEff.transform.localRotation = Quaternion.identity;
        m_AttackGizmoEff.transform.localScale = Vector3.one;
            
    }

//-------------------------------------------------------------------------------------------------------
    public override void Die_Enter( StateParam param )
    {
        base.Die_Enter( param );

        // Stops the Idle effect and clears its reference, then reports the death to bosses in the
        // same way Advent_Enter reports the arrival.
        if( m_AttackGizmoEff != null )
        {
            FxManager.StopEff(m_AttackGizmoEff);
            m_AttackGizmoEff = null;
        }

        for( int i=0; i<ObjectManager.m_EliteBodyMons.Count; ++i )
        {
            _BaseMonster m = ObjectManager.m_EliteBodyMons[i].GetComponent<_BaseMonster>();
            if( m.GetGrade() == EnumDefine.MonGrade.BOSS )
            {
                _MonCtrl ctrl = (_MonCtrl)m.GetCtrl();
                if (ctrl != null && ctrl.IsAwake()) ctrl.OnDieChildMon(this);
            }
        }
    }
}

/*
 * Runs a breakable object that attack searches skip. During advent it is muted, its collision
 * movement is turned off and its HP is fixed at 1. Forced death and the die message only flag it
 * for removal and drop its status UI. Entering Die reports it to StageManager.OnBreakStuff.
 */
using UnityEngine;

public class Obj004_Monster : _BaseMonster
{
    //-------------------------------------------------------------------------------------------------------
    public override bool IsPossibleAttackedSearch() { return false; }


    //-------------------------------------------------------------------------------------------------------
    public override void Init( int uid )
    {
        base.Init( uid );
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Enable( Vector3 pos )
    {
        base.Enable( pos );
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Disable()
    {
        base.Disable();
    }

    //---------------------------------------------------------------------------------
    public override void ForceDead()
    {
        // Bypasses the base ForceDead: the body is only flagged for removal and its status UI
        // removed. This method does not enter Die itself.
        m_bReserveRemove = true;
        UIHelper.RemoveMonStatusUI(this);
    }

    //-------------------------------------------------------------------------------------------------------
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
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

    //---------------------------------------------------------------------------------
    // public function
    //---------------------------------------------------------------------------------
    public override void OnMsg_Die( BaseMsgData baseData )
    {
        // Works like ForceDead; the base die handler is not run.
        m_bReserveRemove = true;
        UIHelper.RemoveMonStatusUI(this);
    }
    
    //-------------------------------------------------------------------------------------------------------
    public override void Advent_Enter( StateParam param )
    {
        // Mute and collision movement are set before base.Advent_Enter runs.
        SetMute(true);
        SetCollisionMove(false);
        base.Advent_Enter( param );

        // HP is fixed at 1 in both the Min and MHP entries, whatever the base stats were.
        float curHp = 1f;
        SetStatusBase(EnumDefine.BaseStatT.Min, curHp);
        SetStatusBase(EnumDefine.BaseStatT.MHP, curHp);
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Idle_Enter( StateParam param )
    {
        base.Idle_Enter( param );
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Die_Enter( StateParam param )
    {
        base.Die_Enter( param );

        // The stage is told of the break after the base die entry has run.
        StageManager.OnBreakStuff(this);
    }
}

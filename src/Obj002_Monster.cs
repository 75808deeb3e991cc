/*
 * Runs a simple object monster that gives no reward and replaces the STF, SLD, DWN and STN
 * reactions with Min. On each Enable it attaches a story effect to its center dummy. It plays
 * story effects when it lands and when it breaks; its state entries defer to the base.
 */
using UnityEngine;

public class Obj002_Monster : _BaseMonster
{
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

        // The effect is parented to m_DummyCenter and its local position, rotation and scale are
        // reset, so it sits on the dummy and moves with it.
        GameObject gridObj = FxManager.PlayStoryEff(12, Vector3.zero, 0f);
        gridObj.transform.parent = m_DummyCenter;
        gridObj.transform.localPosition = Vector3.zero;
        gridObj.transform.localRotation = Quaternion.identity;
        gridObj.transform.localScale = Vector3.one;
    }

    //-------------------------------------------------------------------------------------------------------
    public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
    {
        // These four reaction types become Min; all other types go to the base rule.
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
        // The landing effect plays at the body's position when it arrives.
        FxManager.PlayStoryEff((int)eFxId.Story_Drone_Land, gameObject.transform.position, 0f);
    }

    //-------------------------------------------------------------------------------------------------------
    public override void OnDieEvt()
    {
        base.OnDieEvt();
        // The break effect plays where the body dies.
        FxManager.PlayStoryEff((int)eFxId.Story_Drone_Break, gameObject.transform.position, 0f);
    }
    
    //-------------------------------------------------------------------------------------------------------
    public override void Advent_Enter( StateParam param )
    {
        base.Advent_Enter( param );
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
    }
}

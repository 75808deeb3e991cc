/*
 * Notifies the local hero's AI controller when that hero enters this waypoint's trigger collider;
 * every other collider is ignored.
 */
using UnityEngine;

public class WaypointTrig : _BaseTrig {
    public int                          m_Index;

    // --------------------------
    public override void    Init()
    {
        base.Init();

    }
    
    // --------------------------
    public override void    OnRefresh()
    {
        base.OnRefresh();
    }
    
    // --------------------------
    public override void    OnAction()
    {
        base.OnAction();
    }

    // ---------------------
    protected void          OnTriggerEnter(Collider collision)
    {
        // Three filters run in turn: the Hero layer, a _BaseHero component and the local hero's
        // name. Only a collider that passes all three reaches OnEnterWaypoint.
        if( collision.gameObject.layer != (int)EnumDefine.eLayer.Hero )
        {
            return;
        }

        _BaseHero collisionHero = collision.gameObject.GetComponent<_BaseHero>();

        if( collisionHero == null  )
        {
            return;
        }

        if( !PlayHelper.IsMyHero( collisionHero.GetName() ) )
        {
            return;
        }

        // m_MyHeroAiCtrl is cached by _BaseTrig.Update, so this relies on that Update having run
        // once outside the lobby.
        m_MyHeroAiCtrl.OnEnterWaypoint( this );

    }
}

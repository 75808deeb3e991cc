/*
 * Switches the town camera mode while the local player's hero is inside this object's trigger
 * collider. Entering applies the mode in m_EnterParam, and leaving applies the mode in
 * m_ExitParam. Each callback handles only colliders on the HeroMonster layer that carry a
 * _BaseHero marked as the player's own.
 */
using UnityEngine;

public class TownHeroEnterTrig : _BaseTrig
{
    public enum eActionType
    {
        ChangeCamMod,
    };

    public TownHeroEnterTrig.eActionType m_ActionType = TownHeroEnterTrig.eActionType.ChangeCamMod;
    /// <summary>
    /// Parsed with int.Parse on each event, so it must hold an integer string or the trigger
    /// callback throws a FormatException.
    /// </summary>
    public string                        m_EnterParam;
    public string                        m_ExitParam;

    protected BoxCollider                m_BoxCol     = null;
    
    public override void Init ()
    {
        base.Init();

        this.m_BoxCol = this.gameObject.GetComponent<BoxCollider>();

        if (this.m_BoxCol == null)
        {
            Debug.LogError("Not Found BoxCollider");
            return;
        }
    }

    public override void OnRefresh ()
    {
        base.OnRefresh ();
        
        // With the box collider disabled, Unity stops sending OnTriggerEnter and OnTriggerExit
        // here until something enables it again.
        m_BoxCol.enabled = false;
    }

    public override void OnAction()
    {
        base.OnAction();
    }

    protected void OnTriggerEnter(Collider collision)
    {
        // The layer check runs first, because it is cheaper than the component lookup and the
        // IsMyHero check that follow.
        if (collision.gameObject.layer != (int)CollisionLayer.HeroMonster)
        {
            return;
        }

        _BaseHero hero = collision.gameObject.GetComponent<_BaseHero>();

        if (hero == null)
        {
            return;
        }

        if (PlayHelper.IsMyHero(hero.gameObject) == false)
        {
            return;
        }
        
        if (this.m_ActionType == TownHeroEnterTrig.eActionType.ChangeCamMod)
        {
            // Both enter and exit use the same fixed 2.0 value as the second argument, so only the
            // mode number differs between the two.
            TownStageManager.ChangeCamMod(int.Parse(this.m_EnterParam), 2.0f);
        }
    }

    protected void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.layer != (int)CollisionLayer.HeroMonster)
        {
            return;
        }

        _BaseHero hero = collision.gameObject.GetComponent<_BaseHero>();

        if (hero == null)
        {
            return;
        }

        if (PlayHelper.IsMyHero(hero.gameObject) == false)
        {
            return;
        }
        
        if (this.m_ActionType == TownHeroEnterTrig.eActionType.ChangeCamMod)
        {
            TownStageManager.ChangeCamMod(int.Parse(this.m_ExitParam), 2.0f);
        }
    }
}

/*
 * Implements a per-object state machine for triggers. Subclasses register enter, update and exit
 * handlers by integer state. ChangeState runs the old state's exit handler, then the new state's
 * enter handler, and resets m_StateTimer. Unity's Update passes the scaled frame delta to the
 * current state's update handler. Update also lazily caches the local hero and its AI controller
 * outside the lobby, and it skips state updates in town mode or until all players are ready.
 */
using System.Collections.Generic;
using UnityEngine;


public class _BaseTrig : MonoBehaviour {

    protected _BaseHero                     m_MyHero;
    protected _HeroAiCtrl                   m_MyHeroAiCtrl;
    
    protected int                           m_CurState;
    protected float                         m_StateTimer;

    protected Vector3                       m_Direction;

    protected Dictionary<int,StateFunc>     m_StateFunc = new Dictionary<int, StateFunc>(); 

    // --------------------------
    protected void          RegistState( int state, StateFunc.EnterFunc enter, StateFunc.UpdateFunc update = null, StateFunc.ExitFunc exit = null )
    {
        StateFunc stateFunc   = new StateFunc();
        stateFunc.enterFunc    = enter;
        stateFunc.updateFunc   = update;
        stateFunc.exitFunc     = exit;

        // Dictionary.Add throws on a repeated state id, which is why Init clears the table before
        // subclasses register.
        m_StateFunc.Add( state, stateFunc );
    }

    // --------------------------
    public virtual bool     IsPreOrderTrig()
    {
        return false;
    }

    // --------------------------
    protected void                  ChangeState(int state, StateParam param = null )
    {
        // Missing states or handlers are passed over silently, so an unregistered id still becomes
        // the current state.
        if( m_StateFunc.ContainsKey( m_CurState ) && m_StateFunc[m_CurState].exitFunc != null )
        {
            m_StateFunc[m_CurState].exitFunc();
        }

        if( m_StateFunc.ContainsKey( state ) && m_StateFunc[state].enterFunc != null )
        {
            m_StateFunc[state].enterFunc( param );
        }

        // The state and timer are set after the enter handler returns, so any m_StateTimer value
        // written inside an enter handler is overwritten with 0.
        m_CurState   = state;
        m_StateTimer = 0f;
    }

    // --------------------------
    public int              GetCurState()
    {
        return m_CurState;
    }

    // --------------------------
    public virtual void     Init()
    {
        m_StateFunc.Clear();

        // -1 means no state yet, so the first ChangeState runs no exit handler unless -1 is
        // registered.
        m_CurState  = -1;
        m_StateTimer = 0f;

        m_Direction = gameObject.transform.localRotation * Vector3.forward; 
    }

    // --------------------------
    public virtual void     OnRefresh()
    {

    }
    
    // --------------------------
    public virtual void     OnAction()
    {

    }

    // --------------------------
    protected void          Update()
    {
        if ( !PlayHelper.IsLobbyScene() )
        {
            if( m_MyHero == null )
            {
                // The hero must already exist in ObjectManager when this first runs outside the
                // lobby.
                m_MyHero  = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
            }

            if( m_MyHeroAiCtrl == null )
            {
                // The explicit cast throws if the hero's AI controller is not a _HeroAiCtrl.
                m_MyHeroAiCtrl = (_HeroAiCtrl)m_MyHero.GetAiCtrl();
            }
        }

        if( PlayHelper.IsTownMode() ) return;
        if( PlayHelper.IsPlayerAllReady() == false ) return;

         // Time.deltaTime is scaled by Time.timeScale, so state timers slow down along with slow
         // motion.
         UpdateTrig( Time.deltaTime );
    }

    // --------------------------
    protected virtual void  UpdateTrig(float delta)
    {
        if( m_StateFunc.ContainsKey( m_CurState ) && m_StateFunc[m_CurState].updateFunc != null )
        {
            m_StateFunc[m_CurState].updateFunc( delta );
        }
    }
}

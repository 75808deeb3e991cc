/*
 * Holds an NPC in the monster framework. It goes straight to Idle when enabled, and its empty
 * Advent_Enter skips the base advent behaviour. It can carry an NpcCard, which is handed back to
 * ObjectManager on Disable. For cut-scene id 10003 it drives three timed cut-scene effects.
 */
using UnityEngine;

public class Npc001_Monster : _BaseMonster
{
    public enum eState
    {
        SocialAction = 15,
        Max
    };

    public GameObject m_HeadDummy;
    public int m_CutSceneNpcId;

    protected NpcCard m_NpcCard;

    //-------------------------------------------------------------------------------------------------------
    public void SetNpcCard( NpcCard npcCard ) { m_NpcCard = npcCard; }
    public NpcCard GetNpcCard() { return m_NpcCard; }

    //-------------------------------------------------------------------------------------------------------
    public bool IsActiveNpcCard()
    {
        // Having no card counts as inactive; otherwise the card object's own active flag decides.
        if (m_NpcCard == null) return false;
        return m_NpcCard.gameObject.activeSelf;
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Init( int uid )
    {
        base.Init( uid );

        RegistState((int)eState.SocialAction,   new StateFunc.EnterFunc(SocialAction_Enter),    null, new StateFunc.ExitFunc(SocialAction_Exit) );

        // Only this cut-scene id gets the events. They fire at 0.16, 0.4 and 0.56 into CutScene1
        // and call OnCinemaEff_1, _2 and _3 in that order.
        if (m_CutSceneNpcId == 10003)
        {
            RegistAniEvt("CutScene1", "OnCinemaEff_1", 0.16f);
            RegistAniEvt("CutScene1", "OnCinemaEff_2", 0.4f);
            RegistAniEvt("CutScene1", "OnCinemaEff_3", 0.56f);
        }
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Enable( Vector3 pos)
    {
        base.Enable( pos );

        ChangeState( (int)StateParam.eState.Idle );
    }

    //-------------------------------------------------------------------------------------------------------
    public override void Disable()
    {
        if (m_NpcCard != null)
        {
            // The card goes back to ObjectManager before base.Disable, and the reference is
            // cleared so that a second Disable returns nothing twice.
            ObjectManager.PayBackNpcCard(m_NpcCard.gameObject);
            m_NpcCard = null;
        }

        base.Disable();
    }

     //-------------------------------------------------------------------------------------------------------
    public void OnCinemaEff_1()
    {
        FxManager.PlayHeroSkillEff();
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
        SndManager.PlaySnd(159, gameObject);

        // Time.timeScale is global, so the whole game runs at a tenth of normal speed until
        // OnCinemaEff_2 sets it back to 1.
        Time.timeScale = 0.1f;
    }

    //-------------------------------------------------------------------------------------------------------
    public void OnCinemaEff_2()
    {
        // Restores normal speed after the slowdown set by OnCinemaEff_1.
        Time.timeScale = 1f;
    }

    //-------------------------------------------------------------------------------------------------------
    public void OnCinemaEff_3()
    {
        SndManager.PlaySnd(23, gameObject);
        ObjectManager.m_MainCamObj.SendMessage( "PlayShakeAni", "Ani_CAM_ShakeZ" );
    }


    //-------------------------------------------------------------------------------------------------------
    public override void Advent_Enter( StateParam param )
    {
    }

    //-------------------------------------------------------------------------------------------------------
    public void SocialAction_Enter( StateParam param )
    {
    }

    //---------------------------------------------------------------------------------
    public void SocialAction_Exit()
    {
    }
}

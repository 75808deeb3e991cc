/*
 * Toggles a gate between closed and open. Each OnAction switches the state, and entering a state
 * plays the matching clip on the child Animation along with the stage's door sound.
 */
using UnityEngine;
using static EnumDefine;

public class DoorTrig : _BaseTrig
{
    public DoorTrig.eState m_InitState;

    protected UnityEngine.Animation m_Animation;

    public override void Init()
    {
        base.Init();
        // Looked up before the initial ChangeState because entering any state plays a clip and a
        // sound straight away.
        this.m_Animation = base.gameObject.GetComponentInChildren<UnityEngine.Animation>();
        base.RegistState(0, new StateFunc.EnterFunc(this.Close_Enter), null, null);
        base.RegistState(1, new StateFunc.EnterFunc(this.Open_Enter), null, null);
        base.ChangeState((int)this.m_InitState, null);
    }

    public override void OnAction()
    {
        if (this.m_CurState == 0)
        {
            base.ChangeState(1, null);
        }
        else if (this.m_CurState == 1)
        {
            base.ChangeState(0, null);
        }
    }

    public void Close_Enter(StateParam param)
    {
        this.m_Animation.Play("Ani_DOBJ_Gate_Able");
        SndManager.PlaySnd(StageManager.GetDoorSndId(), base.gameObject);
    }

    public void Open_Enter(StateParam param)
    {
        this.m_Animation.Play("Ani_DOBJ_Gate_Disable");
        SndManager.PlaySnd(StageManager.GetDoorSndId(), base.gameObject);
    }

    public enum eState
    {
        Close,
        Open
    }
}

/*
 * Times a sleep period for an object. OnSleep sets the timer to the global totem sleep maximum,
 * and Sleep_Update counts it down each frame and sends an Idle message once it reaches zero. Idle
 * does nothing.
 */
using UnityEngine;

public class Obj003_MonCtrl : _MonCtrl
{
    protected Obj003_Monster m_Obj003;

    protected float          m_SleepTimer;

    public override void Init(int id, string targetName)
	{
        base.Init(id, targetName);

        m_Obj003 = (Obj003_Monster)m_OwnerScript;

        RegistStateHandler((byte)EnumDefine.CtrlStateT.Sleep, Sleep_Update);
        RegistStateHandler((byte)EnumDefine.CtrlStateT.Idle, Idle_Update);

        m_SleepTimer = 0;
	}

    public void OnSleep()
    {
        m_SleepTimer = GeneralDefine.m_TotemSleepTimeMax;
    }

    public void Sleep_Update(float delta)
    {
        m_SleepTimer -= delta;
        if (m_SleepTimer <= 0)
        {
            m_SleepTimer = 0;
            SendObjMsgHelper.SendMsg_Idle(m_Obj003.GetName(), m_Obj003.GetName(), m_Obj003.GetDirection(), m_Obj003.transform.position);
        }
    }

    public void Idle_Update(float delta)
    {
    }
}

/*
 * Registers Idle and MoveTo handlers that do nothing, so after Init binds the owner, this monster
 * takes no action of its own.
 */
using UnityEngine;

public class Npc001_MonCtrl : _MonCtrl
{
    protected Npc001_Monster	m_Npc001;

    public override void Init(int id, string targetName)
	{
        base.Init(id, targetName);

        m_Npc001 = (Npc001_Monster)m_OwnerScript;

        RegistStateHandler((byte)EnumDefine.CtrlStateT.Idle, Idle_Update);
        RegistStateHandler((byte)EnumDefine.CtrlStateT.MoveTo, MoveTo_Update);
	}

    public void Idle_Update(float delta)
    {
    }
    public void MoveTo_Update(float delta)
    {
    }
}

/*
 * Registers only an empty Idle handler after binding the owner, leaving the object with no
 * behaviour here.
 */
using UnityEngine;

public class Obj004_MonCtrl : _MonCtrl
{
    protected Obj004_Monster m_Obj004;

    public override void Init(int id, string targetName)
	{
        base.Init(id, targetName);

        m_Obj004 = (Obj004_Monster)m_OwnerScript;

        RegistStateHandler((byte)EnumDefine.CtrlStateT.Idle, Idle_Update);
	}

    public void Idle_Update(float delta)
    {
    }
}

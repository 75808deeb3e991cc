/*
 * When OnAdventEnd is called, picks one weakpoint skill at random and sends a ChangeWeakpoint
 * message with its kind as an int and the reference value at the same index. The Idle handler does
 * nothing.
 */
using UnityEngine;

using static EnumDefine;

public class Obj007_MonCtrl : _MonCtrl
{
    protected Obj007_Monster	m_Obj007;

    public override void Init(int id, string targetName)
	{
        base.Init(id, targetName);

        m_Obj007 = (Obj007_Monster)m_OwnerScript;

        RegistStateHandler((byte)EnumDefine.CtrlStateT.Idle, Idle_Update);
	}

    public void OnAdventEnd()
    {
        if (m_Obj007.m_WeakpointSkills.Length <= 0)
            return;

        // Both arrays are read with one index, so mismatched lengths abort instead of risking an
        // out-of-range read.
        if (m_Obj007.m_WeakpointSkills.Length != m_Obj007.m_WeakpointRefValues.Length)
            return;
        

        int randIndex = Random.Range(0, m_Obj007.m_WeakpointSkills.Length);
        int changeCoefKind = (int)m_Obj007.m_WeakpointSkills[randIndex];
        float changeCoefValue = m_Obj007.m_WeakpointRefValues[randIndex];

        SendObjMsgHelper.SendMsg_ChangeWeakpoint(m_Obj007.GetName(), m_Obj007.GetName(), changeCoefKind, changeCoefValue, 0f);
    }

    public void Idle_Update(float delta)
    {
    }
}

/*
 * Holds a list of stuff objects; OnAction does nothing.
 */
using UnityEngine;

public class StuffGroupTrig : _BaseTrig {

	public GameObject[] m_StuffObjs;

	public override void Init()
	{
		base.Init();
	}

	public override void OnAction()
	{

	}
}

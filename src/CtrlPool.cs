using UnityEngine;

/// <summary>
/// Pool of controller objects (_BaseCtrl and its kinds) made from one source. Copies are made
/// once and switched on and off; CtrlManager calls the controller's Init(id, targetName) after
/// Pop, so the pool itself gives no uid. When every copy is out, Pop makes reallocSize more.
/// </summary>
public class CtrlPool : GameObjectPool
{
	public CtrlPool()
	{
	}

	/// <summary>
	/// A controller taken back is put to sleep.
	/// </summary>
	protected override void OnTakenBack(GameObject ctrl)
	{
		_BaseCtrl baseCtrl = ctrl.GetComponent<_BaseCtrl>();
		if (baseCtrl != null)
		{
			baseCtrl.SetAwake(false);
		}
	}
}

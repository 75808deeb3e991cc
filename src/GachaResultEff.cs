/*
 * Adds no behaviour to BaseEff; its Init and Enable overrides only call the base.
 */
using UnityEngine;

public class GachaResultEff : BaseEff
{
	public override void Init (int uid)
	{
		base.Init (uid);
	}

	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
	}

	public void SetActiveText(int idx)
	{
	}
}

/*
 * Creates PosAdventUnitRewardData rows by returning the result of a new object's setData.
 * setData_Lang is empty, so language rows are ignored.
 */
using System.Collections.Generic;

class PosAdventUnitRewardDataTraits : BaseTraits<PosAdventUnitRewardData>
{
	public PosAdventUnitRewardDataTraits() : base() { }

	public PosAdventUnitRewardData	setData(string[] data)
	{
		PosAdventUnitRewardData info = new PosAdventUnitRewardData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

/*
 * Creates PosAdventPowerData rows from string arrays. setData_Lang has no body, so language rows
 * leave this table untouched.
 */
using System.Collections.Generic;

class PosAdventPowerDataTraits : BaseTraits<PosAdventPowerData>
{
	public PosAdventPowerDataTraits() : base() { }

	public PosAdventPowerData	setData(string[] data)
	{
		PosAdventPowerData info = new PosAdventPowerData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

/*
 * Creates GVGSiegeBuffData rows from string arrays. Its language hook is empty, so language rows
 * change nothing here.
 */
using System.Collections.Generic;

internal class GVGSiegeBuffDataTraits : BaseTraits<GVGSiegeBuffData>
{
	public GVGSiegeBuffDataTraits() : base() { }

	public GVGSiegeBuffData	setData(string[] data)
	{
		GVGSiegeBuffData info = new GVGSiegeBuffData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

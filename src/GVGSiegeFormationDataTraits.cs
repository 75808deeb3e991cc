/*
 * Creates GVGSiegeFormationData rows from string arrays. setData_Lang does nothing, so language
 * rows leave these entries unchanged.
 */
using System.Collections.Generic;

internal class GVGSiegeFormationDataTraits : BaseTraits<GVGSiegeFormationData>
{
	public GVGSiegeFormationDataTraits() : base() { }

	public GVGSiegeFormationData	setData(string[] data)
	{
		GVGSiegeFormationData info = new GVGSiegeFormationData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

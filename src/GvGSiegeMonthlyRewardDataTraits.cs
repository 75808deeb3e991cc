/*
 * Creates GvGSiegeMonthlyRewardData rows by returning the result of a new object's setData.
 * setData_Lang is empty, so language rows are ignored.
 */
using System.Collections.Generic;

internal class GvGSiegeMonthlyRewardDataTraits : BaseTraits<GvGSiegeMonthlyRewardData>
{
	public GvGSiegeMonthlyRewardDataTraits() : base() { }

	public GvGSiegeMonthlyRewardData	setData(string[] data)
	{
		GvGSiegeMonthlyRewardData info = new GvGSiegeMonthlyRewardData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

/*
 * Creates GvGSiegeDailyRewardData rows by returning the result of a new object's setData.
 * setData_Lang has no body, so language rows are ignored.
 */
using System.Collections.Generic;

internal class GvGSiegeDailyRewardDataTraits : BaseTraits<GvGSiegeDailyRewardData>
{
	public GvGSiegeDailyRewardDataTraits() : base() { }

	public GvGSiegeDailyRewardData	setData(string[] data)
	{
		GvGSiegeDailyRewardData info = new GvGSiegeDailyRewardData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

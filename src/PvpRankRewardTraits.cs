/*
 * Builds PvpRankRewardData rows from string arrays and merges language rows into entries that are
 * already loaded, matching them by ID.
 */
using System.Collections.Generic;

class PvpRankRewardTraits : BaseTraits<PvpRankRewardData>
{
	public PvpRankRewardTraits() : base() { }

	public PvpRankRewardData	setData(string[] data)
	{
		PvpRankRewardData info = new PvpRankRewardData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
		// The list must really be a List<PvpRankRewardData>. The row is parsed into a temporary
		// object only to get its ID, and only the first matching entry receives the language
		// fields.
		List<PvpRankRewardData> result = list as List<PvpRankRewardData>;
		PvpRankRewardData info = new PvpRankRewardData();
		info.setData(data);
		PvpRankRewardData findData = result.Find(delegate(PvpRankRewardData x) { return (x.ID == info.ID) ? true : false; });
		if (findData == null)
		{
			SDebug.Log("Error Not Found... : " + info.ID);
		}
		else
			findData.setData_Lang(data);

		info = null;
	}
}

/*
 * Builds DailyGiftPackData rows from string arrays and merges language rows into entries that are
 * already loaded, matching them by ID.
 */
using System.Collections.Generic;

class DailyGiftPackTraits : BaseTraits<DailyGiftPackData>
{
	public DailyGiftPackTraits() : base() { }

	public DailyGiftPackData	setData(string[] data)
	{
		DailyGiftPackData info = new DailyGiftPackData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
		// The list must really be a List<DailyGiftPackData>. The row is parsed into a throwaway
		// object only to read its ID, and Find updates just the first entry with that ID.
		List<DailyGiftPackData> result = list as List<DailyGiftPackData>;
		DailyGiftPackData info = new DailyGiftPackData();
		info.setData(data);
		DailyGiftPackData findData = result.Find(delegate(DailyGiftPackData x) { return (x.ID == info.ID) ? true : false; });
		if (findData == null)
		{
			SDebug.Log("Error Not Found... : " + info.ID);
		}
		else
			findData.setData_Lang(data);

		info = null;
	}
}

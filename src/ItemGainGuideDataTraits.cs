/*
 * Builds ItemGainGuideData rows from string arrays and merges language rows into entries that are
 * already loaded, matching them by Index rather than ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

class ItemGainGuideDataTraits : BaseTraits<ItemGainGuideData>
{
	public ItemGainGuideDataTraits() : base() { }

	public ItemGainGuideData	setData(string[] data)
	{
		ItemGainGuideData info = new ItemGainGuideData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
		List<ItemGainGuideData> result = list as List<ItemGainGuideData>;
		ItemGainGuideData info = new ItemGainGuideData();
		info.setData(data);
		// The lookup compares Index, while the not-found log prints ID. The list must be a
		// List<ItemGainGuideData>, and only the first entry with a matching Index is updated.
		ItemGainGuideData findData = result.Find(delegate(ItemGainGuideData x) { return (x.Index == info.Index) ? true : false; });
		if (findData == null)
		{
			SDebug.Log("Error Not Found... : " + info.ID);
		}
		else
			findData.setData_Lang(data);

		info = null;
	}
}

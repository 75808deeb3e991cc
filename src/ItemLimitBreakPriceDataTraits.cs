/*
 * Creates ItemLimitBreakPriceData rows by returning the result of a new object's setData.
 * setData_Lang is empty, so language rows are ignored.
 */
using System.Collections.Generic;

class ItemLimitBreakPriceDataTraits : BaseTraits<ItemLimitBreakPriceData>
{
	public ItemLimitBreakPriceDataTraits() : base() { }

	public ItemLimitBreakPriceData	setData(string[] data)
	{
		ItemLimitBreakPriceData info = new ItemLimitBreakPriceData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

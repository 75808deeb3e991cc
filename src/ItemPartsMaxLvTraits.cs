/*
 * Builds an ItemPartsMaxLvData from each split row with its own setData. Language loading does
 * nothing here.
 */
using System.Collections.Generic;

/*
  ITEMID, MAXLEVEL 
 */

class ItemPartsMaxLvTraits : BaseTraits<ItemPartsMaxLvData>
{
	public ItemPartsMaxLvTraits()
	{
	}
	
	public ItemPartsMaxLvData setData(string[] data)
	{
		ItemPartsMaxLvData obj = new ItemPartsMaxLvData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

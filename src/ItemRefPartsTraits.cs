/*
 * Parses fusion rows into ItemRefPartsData using the data type's setData. setData_Lang is empty,
 * so nothing is localized.
 */
using System.Collections.Generic;

/*
  ID, FUSIONITEMID , FUSIONITEMCNT , FUSIONCOST 
 */

class ItemRefPartsTraits : BaseTraits<ItemRefPartsData>
{
	public ItemRefPartsTraits()
	{
	}
	
	public ItemRefPartsData setData(string[] data)
	{
		ItemRefPartsData obj = new ItemRefPartsData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

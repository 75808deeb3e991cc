/*
 * Builds one ItemPartsMinRefLvData per split row via that type's setData. The empty language hook
 * ignores language rows.
 */
using System.Collections.Generic;

/*
  ITEMID, REF_MIN_LEVEL 
 */

class ItemPartsMinRefLvTraits : BaseTraits<ItemPartsMinRefLvData>
{
	public ItemPartsMinRefLvTraits()
	{
	}
	
	public ItemPartsMinRefLvData setData(string[] data)
	{
		ItemPartsMinRefLvData obj = new ItemPartsMinRefLvData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

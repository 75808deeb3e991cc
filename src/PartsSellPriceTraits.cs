/*
 * Parses one PartsSellPriceData per split row using that type's setData. The empty language hook
 * leaves rows unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

/*
  ITEM_LEVEL, WEAPON_WEIGHT, ACCESSORY_WEIGHT 
 */

class PartsSellPriceTraits : BaseTraits<PartsSellPriceData>
{
	public PartsSellPriceTraits()
	{
	}
	
	public PartsSellPriceData setData(string[] data)
	{
		PartsSellPriceData obj = new PartsSellPriceData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

/*
 * Turns each split reward row into IfTowerWeekRewardData via that type's setData. The language
 * pass leaves these rows untouched.
 */
using UnityEngine;
using System.Collections.Generic;

/*
    IF_Rank, Week_exp, Week_gold, Week_itemID, gacha_ItemId, itemCnt
 */

class IfTowerWeekRewardTraits : BaseTraits<IfTowerWeekRewardData>
{
	public IfTowerWeekRewardTraits()
	{
	}
	
	public IfTowerWeekRewardData setData(string[] data)
	{
		IfTowerWeekRewardData obj = new IfTowerWeekRewardData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

/*
 * Turns a split table row into ChPartsStatData through the type's own setData. setData_Lang is
 * empty, so language loading changes nothing here.
 */
using UnityEngine;
using System.Collections.Generic;

/*
  PARTS_ID_FORMULA, PARTS_ID_FORMULA_1, HP, ATK, DEFENCE 
 */

class ChPartsStatTraits : BaseTraits<ChPartsStatData>
{
	public ChPartsStatTraits()
	{
	}
	
	public ChPartsStatData setData(string[] data)
	{
		ChPartsStatData obj = new ChPartsStatData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

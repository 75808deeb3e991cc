using UnityEngine;
using System.Collections.Generic;

/*
  CHARACTER_ID_FORMULA, CHARACTER_ID_FORMULA_1, HP, ATTK, DEFENCE, CRATIO, CDMG, DIST, PET_NUM
 */

class ChBasicStatTraits : BaseTraits<ChBasicStatData>
{
	public ChBasicStatTraits()
	{
	}
	
	/// <summary>
	/// Each row is parsed into a new ChBasicStatData; this table has no translated text.
	/// </summary>
	public ChBasicStatData setData(string[] data)
	{
		ChBasicStatData obj = new ChBasicStatData();
		return obj.setData(data);
	}

	/// <summary>
	/// No translated columns, so language rows are ignored.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

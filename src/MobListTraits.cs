using UnityEngine;
using System.Collections.Generic;

/*
  Number, Code, Basic, Prefab, Res, LEVEL, REWARD_EXP 
 */

class MobListTraits : BaseTraits<MobListData>
{
	public MobListTraits()
	{
	}
	
	/// <summary>
	/// Builds one MobListData per table row.
	/// </summary>
	public MobListData setData(string[] data)
	{
		MobListData obj = new MobListData();
		return obj.setData(data);
	}

	/// <summary>
	/// No translated columns to merge.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

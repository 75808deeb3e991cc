/*
 * Turns each split row into TrainingTowerRandomRewardData using that type's setData. setData_Lang
 * is empty, so language loading leaves these rows as they are.
 */
using UnityEngine;
using System.Collections.Generic;

/*
	level,		maxDam,		min,		max,		reward1,		weight1,		reward2,		weightEnd
 */

class TrainingTowerRandomRewardTraits : BaseTraits<TrainingTowerRandomRewardData>
{
	public TrainingTowerRandomRewardTraits()
	{
	}
	
	public TrainingTowerRandomRewardData setData(string[] data)
	{
		TrainingTowerRandomRewardData obj = new TrainingTowerRandomRewardData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

/*
 * Parses one TrainingTowerStageRewardData per level-and-wave row via that type's setData. The
 * language hook is empty, so these rows are never localized.
 */
using UnityEngine;
using System.Collections.Generic;

// level, wave, 	rewardID_1, 	rewardCnt_1, 	rewardID_2, 	rewardCnt_2, 	rewardID_3, 	rewardCnt_3

class TrainingTowerStageRewardTraits : BaseTraits<TrainingTowerStageRewardData>
{
	public TrainingTowerStageRewardTraits()
	{
	}
	
	public TrainingTowerStageRewardData setData(string[] data)
	{
		TrainingTowerStageRewardData obj = new TrainingTowerStageRewardData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

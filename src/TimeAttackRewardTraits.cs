/*
 * Parses grade/point-range reward rows into TimeAttackRewardData through its own setData. The
 * language pass does nothing.
 */
using System.Collections.Generic;

/*
  Grade, MinPoint, MaxPoint, RewardID, RewardCnt 
 */

class TimeAttackRewardTraits : BaseTraits<TimeAttackRewardData>
{
	public TimeAttackRewardTraits()
	{
	}
	
	public TimeAttackRewardData setData(string[] data)
	{
		TimeAttackRewardData obj = new TimeAttackRewardData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

/*
 * Builds one StageRewardData per split row via that type's setData. setData_Lang is empty, so
 * language rows are ignored.
 */
using System.Collections.Generic;

// NONE = 0, // NORMAL_NONE NORMAL_FULLHP NORMAL_NODIE HELL_NONE HELL_FULLHP HELL_NODIE

class StageRewardTraits : BaseTraits<StageRewardData>
{
	public StageRewardTraits()
	{
	}
	
	public StageRewardData setData(string[] data)
	{
		StageRewardData obj = new StageRewardData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

using System.Collections.Generic;

/*
  ID, STATE, ADVENT_IMG, ADVENT_FLIP, ADVENT_NAME, ADVENT_DESC, MAX_LEVEL, OPENLEVEL, 
  UNLOCK_QUEST, UNLOCK_LEVEL, OPENDATA, ENEMYGROUPID, REWARDGROUPID, 
  REWARD_ID, REWARD_CNT_DEFAULT, REWARD_ID_CLEAR, REWARD_CNT_CLEAR, 
  ADVENT_MAP, ADVENT_BG, BGM
 */

class AdventTraits : BaseTraits<AdventData>
{
	public AdventTraits()
	{
	}
	
	/// <summary>
	/// Builds one AdventData per advent row.
	/// </summary>
	public AdventData setData(string[] data)
	{
		AdventData obj = new AdventData();
		return obj.setData(data);
	}

	/// <summary>
	/// Name and description are not merged from language rows.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

using System.Collections.Generic;

/*
  ID, STATE, DAILYDUNGEON_IMG, DAILYDUNGEON_FLIP, DAILYDUNGEON_NAME, DAILYDUNGEON_DESC, MAX_LEVEL, OPENLEVEL, 
  UNLOCK_QUEST, UNLOCK_LEVEL, OPENDATA, ENEMYGROUPID, REWARDGROUPID, 
  REWARD_ID_DEFAULT, REWARD_CNT_DEFAULT, REWARD_ID_CLEAR, REWARD_CNT_CLEAR,
  DAILYDUNGEON_MAP, DAILYDUNGEON_BG, BGM
 */

class DailyDungeonTraits : BaseTraits<DailyDungeonData>
{
	public DailyDungeonTraits()
	{
	}
	
	/// <summary>
	/// Builds one DailyDungeonData per dungeon row.
	/// </summary>
	public DailyDungeonData setData(string[] data)
	{
		DailyDungeonData obj = new DailyDungeonData();
		return obj.setData(data);
	}

	/// <summary>
	/// Name and description are not merged from language rows.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

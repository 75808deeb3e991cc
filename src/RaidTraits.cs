using System.Collections.Generic;

/*
  ID, STATE, RAID_IMG, RAID_FLIP, RAID_NAME, RAID_DESC, MAX_LEVEL, OPENLEVEL, 
  UNLOCK_QUEST, UNLOCK_LEVEL, OPENDATA, ENEMYGROUPID, REWARD_GROUP_ID, 
  REWARD_ID_DEFAULT, REWARD_CNT_DEFAULT, REWARD_ID_CLEAR, REWARD_CNT_CLEAR, 
  RAID_MAP, RAID_BG, BGM
 */

class RaidTraits : BaseTraits<RaidData>
{
	public RaidTraits()
	{
	}
	
	/// <summary>
	/// Builds one RaidData per raid row.
	/// </summary>
	public RaidData setData(string[] data)
	{
		RaidData obj = new RaidData();
		return obj.setData(data);
	}

	/// <summary>
	/// Name and description are not merged from language rows.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

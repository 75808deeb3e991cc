using System.Collections.Generic;

/*
  GRADE, ID, NAME, REQUIRE_CNT, MISSION_ID_1, MISSION_ID_2, MISSION_ID_3, MISSION_ID_4, MISSION_ID_5, 
  REWARDITEMCLASS1, REWARDITEMCLASS2, REWARDITEMCLASS3, REWARDITEMCLASS4, 
  REWARDITEMVALUE1, REWARDITEMVALUE2, REWARDITEMVALUE3, REWARDITEMVALUE4, 
  REWARDITEMCOUNT1, REWARDITEMCOUNT2, REWARDITEMCOUNT3, REWARDITEMCOUNT4 
 */

class MissionTreeTraits : BaseTraits<MissionTreeData>
{
	public MissionTreeTraits()
	{
	}
	
	/// <summary>
	/// Builds one MissionTreeData per tree row.
	/// </summary>
	public MissionTreeData setData(string[] data)
	{
		MissionTreeData obj = new MissionTreeData();
		return obj.setData(data);
	}

	/// <summary>
	/// The NAME column is not merged here, so language rows are ignored for this table.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}	
}

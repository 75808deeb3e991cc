using System.Collections.Generic;

/*
  ID, QUESTNAME, DESC, 
  ICONPATH, STATE, MAXLEVEL, CONDITIONTYPE, CONDITIONVALUE, CONDITIONSUBVALUE, 
  REWARDITEMCLASS1, REWARDITEMCLASS2, REWARDITEMCLASS3, REWARDITEMCLASS4, 
  REWARDITEMVALUE1, REWARDITEMVALUE2, REWARDITEMVALUE3, REWARDITEMVALUE4, 
  REWARDITEMCOUNT1, REWARDITEMCOUNT2, REWARDITEMCOUNT3, REWARDITEMCOUNT4, 
  Tree_ID
 */

class MissionBaseTraits : BaseTraits<MissionBaseData>
{
	public MissionBaseTraits()
	{
	}
	
	public MissionBaseData setData(string[] data)
	{
		MissionBaseData obj = new MissionBaseData();
		return obj.setData(data);
	}

	/// <summary>
	/// Finds the loaded mission with the language row's ID and merges its text into it; an
	/// unmatched ID is only logged and the row is dropped. T must be MissionBaseData.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		List<MissionBaseData> srcList = list as List<MissionBaseData>;	
		
		MissionBaseData newobj = new MissionBaseData();
		newobj.setData(data);
		
		MissionBaseData userObj = srcList.Find
		(
			delegate (MissionBaseData x)
			{
				return x.ID == newobj.ID;
			}
		);
		
		if( userObj == null)
		{
			SDebug.Log("Error Not Found... : " + newobj.ID);
		}
		else
		{
			userObj.setData_Lang(data);
		}	

		newobj = null;
	}	
}

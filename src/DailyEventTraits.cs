/*
 * Parses DailyEventData rows. A later language pass finds the already loaded row with the same ID
 * and hands it the localized fields.
 */
using System.Collections.Generic;

/*
  ID, MESSAGE_01, MESSAGE_02, MESSAGE_03, MESSAGE_04, MESSAGE_05, MESSAGE_06, 	IMAGE_PATH, ICON_LIST, START_TIME, END_TIME 
 */

class DailyEventTraits : BaseTraits<DailyEventData>
{
	public DailyEventTraits()
	{
	}
	
	public DailyEventData setData(string[] data)
	{
		DailyEventData obj = new DailyEventData();
		return obj.setData(data);
	}
	
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		// The list must really be a List<DailyEventData>; otherwise the cast gives null and the
		// Find below throws.
		List<DailyEventData> srcList = list as List<DailyEventData>;	
		
		// This temporary parse of the same fields only supplies the ID to match on. It is never
		// stored.
		DailyEventData newobj = new DailyEventData();
		newobj.setData(data);
		
		DailyEventData userObj = srcList.Find
		(
			delegate (DailyEventData x)
			{
				return x.ID == newobj.ID;
			}
		);
		
		// A language row with no loaded counterpart is only logged, never added. With duplicate
		// IDs, Find updates only the first.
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

/*
 * Parses PvpPointRewardData rows. A language pass finds the loaded row with the same ID and passes
 * it the localized fields.
 */
using System.Collections.Generic;

/*
  ID, OPEN_STATE, WIN_POINT, DRAW_POINT, LOSE_POINT, REWARD_ID,    REWARD_CNT,
 */

class PvpPointRewardTraits : BaseTraits<PvpPointRewardData>
{
	public PvpPointRewardTraits()
	{
	}
	
	public PvpPointRewardData setData(string[] data)
	{
		PvpPointRewardData obj = new PvpPointRewardData();
		return obj.setData(data);
	}
	
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		List<PvpPointRewardData> srcList = list as List<PvpPointRewardData>;	
		
		// This parse only supplies the ID to search for, and the object is never kept. Unmatched
		// rows are logged; with duplicate IDs, only the first match is updated.
		PvpPointRewardData newobj = new PvpPointRewardData();
		newobj.setData(data);
		
		PvpPointRewardData userObj = srcList.Find
		(
			delegate (PvpPointRewardData x)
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

using System.Collections.Generic;

/*
  ID, NAME, DESC, CLOSEDESC, ICONPATH, GETTING, MAXLEVEL, TOTAL_TAP_COUNT, PER_TAP_COUNT, ITEM_TYPE, 
  USE_TYPE, GROUPMAXLEVEL, STARTLEVEL, USE_GROUPLEVEL, SELL_REWARD, TYPE_IMGPATH, GROUP_IMGPATH, HEAVY 
*/

class ItemRefTraits : BaseTraits<ItemRefData>
{
	public ItemRefTraits()
	{
	}
	
	public ItemRefData setData(string[] data)
	{
		ItemRefData obj = new ItemRefData();
		return obj.setData(data);
	}
	
	/// <summary>
	/// Matches the language row to a loaded item by ID and merges its text; an unmatched ID is only
	/// logged. T must be ItemRefData.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		List<ItemRefData> srcList = list as List<ItemRefData>;	
		
		ItemRefData newobj = new ItemRefData();
		newobj.setData(data);
		
		ItemRefData userObj = srcList.Find
		(
			delegate (ItemRefData x)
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

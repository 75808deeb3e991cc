using System.Collections.Generic;

/*
  ID, GROUP, GROUPLEVEL, NAME, DESC, CLOSEDESC, ICONPATH, GETTING, STATE, MAXLEVEL, 
  UseConditionLv, SaleConditionLv, USETYPE, USEVALUE1, USEVALUE2, BUYTYPE, BUYVALUE, BUY_CNT, BSELL, SELLTYPE, SELLVALUE 
 */

class ItemTraits : BaseTraits<ItemData>
{
	public ItemTraits()
	{
	}
	
	public ItemData setData(string[] data)
	{
		ItemData obj = new ItemData();
		return obj.setData(data);
	}
	
	/// <summary>
	/// Parses the language row only to read its ID, then copies its text into the already loaded
	/// item with that ID; rows with no match are logged and dropped. T must be ItemData.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		List<ItemData> srcList = list as List<ItemData>;	
		
		ItemData newobj = new ItemData();
		newobj.setData(data);
		
		ItemData userObj = srcList.Find
		(
			delegate (ItemData x)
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

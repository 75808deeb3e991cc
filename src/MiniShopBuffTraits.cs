/*
 * Parses MiniShopBuffData rows. A language pass then matches each language row by ID to a loaded
 * row and gives it the localized fields.
 */
using System.Collections.Generic;

/*
  ID, NAME, DESC, BUYTYPE, BUYVALUE, PRICE, HIDEPRICE, EFFECTING_1, EFFECTING_2, SLOTBACK, ECOMMERCE_KEY 
 */

class MiniShopBuffTraits : BaseTraits<MiniShopBuffData>
{
	public MiniShopBuffTraits()
	{
	}
	
	public MiniShopBuffData setData(string[] data)
	{
		MiniShopBuffData obj = new MiniShopBuffData();
		return obj.setData(data);
	}
	
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		// A list that is not a List<MiniShopBuffData> becomes null here, and Find then throws.
		List<MiniShopBuffData> srcList = list as List<MiniShopBuffData>;	
		
		MiniShopBuffData newobj = new MiniShopBuffData();
		newobj.setData(data);
		
		MiniShopBuffData userObj = srcList.Find
		(
			delegate (MiniShopBuffData x)
			{
				return x.ID == newobj.ID;
			}
		);
		
		// Unmatched language rows are logged and dropped. With duplicate IDs, only the first match
		// is updated.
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

using System.Collections.Generic;

/*
  Local, BuyKind, ID, TYPE, USE_TYPE, NAME, DESC, GOODS_TITLE, GOODS_SLOGAN, GOODS_DESC, IMG, PUNCH_IMG, REWARD_TYPE, REWARD_COUNT, 
 REWARD_MAX_COUNT, REWARD_REMAIN_COUNT, BUYTYPE, BUYVALUE, PRICE, HIDEPRICE, SELLTYPE, SELLVALUE, SHOP_SELL_PRICE, 
 OPENLEVEL, POPUP_LEVEL, SLOT_BACK, NOTICE_COLOR, TIME_START, TIME_END, TIME_INI_SALE, DESIGN_TYPE, WITH_MONEY_TYPE, WITH_MONEY, 
 CASH, RATE, SORT, EVENT_NAME, EVENT_ITEM_ID, EVENT_ITEM_CNT, EVENT_POINT_NAME, EVENT_POINT_ID, EVENT_POINT_CNT, ACTIVE
 */

class ShopTraits : BaseTraits<ShopData>
{
	public ShopTraits()
	{
	}
	
	public ShopData setData(string[] data)
	{
		ShopData obj = new ShopData();
		return obj.setData(data);
	}
	
	/// <summary>
	/// Merges a language row into the loaded shop entry with the same ID; when none is found it is
	/// only logged. T must be ShopData.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		List<ShopData> srcList = list as List<ShopData>;	
		
		ShopData newobj = new ShopData();
		newobj.setData(data);
		
		ShopData userObj = srcList.Find
		(
			delegate (ShopData x)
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

using System.Collections.Generic;

/*
  ID, NAME, DESC, BUYTYPE, BUYVALUE, PRICE, HIDEPRICE, EFFECTING_1, EFFECTING_2, SLOTBACK, ECOMMERCE_KEY 
 */

class MiniShopBlessingBuffTraits : BaseTraits<MiniShopBlessingBuffData>
{
	public MiniShopBlessingBuffTraits()
	{
	}
	
	/// <summary>
	/// Builds one MiniShopBlessingBuffData per row.
	/// </summary>
	public MiniShopBlessingBuffData setData(string[] data)
	{
		MiniShopBlessingBuffData obj = new MiniShopBlessingBuffData();
		return obj.setData(data);
	}
	
	/// <summary>
	/// Unlike MiniShopBuffTraits, language rows are not merged for this table.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}

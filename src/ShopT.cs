/*
 * Parses shop product rows and costume-unlock rows from string arrays by fixed column index.
 * Numeric columns go through System.Convert, and enum columns are cast from their integer value
 * without a range check. The string columns, such as the market IDs and image names, are stored as
 * given.
 */
using UnityEngine;

public class ShopData
{
	public int		ID;
	public string	MarketID;	
	public string	TSMarketID;	
	public string  IOSMarketID;
	public string  DEV_IOSMarketID;
    public string QA_IOSMarketID;
    public string SKey;
	public EnumDefine.SeasonEventT	SeasonEventT;
	public EnumDefine.ShopCategoryT	CategoryT;
	public int		SortNum;
	public EnumDefine.ShopProductT	ProductT;
	public int	ProductNum;
	public int	BonusNum;
	public int AddNum;
	public int		Event_ProductNum;
	public EnumDefine.ShopPriceT	PriceT;
	public int	PriceItemID;
	public float	Price;
	public float	DCPrice;
	public int	Img_Index;	
	public int ItemID;	
	public string	TitleName;
	public string	BottomDesc;
	public string	MainImg_Atlas;
	public string	MainImg_Icon;
	public EnumDefine.JobT	JobT;
	public int PackageID;
	public string NameForTapjoy;

	/// <summary>
	/// Needs at least 28 columns (0–27). Any numeric column that is empty or non-numeric makes
	/// Convert throw FormatException, and the row is then left partly filled.
	/// </summary>
	public ShopData setData(string[] data)
	{
		ID	 = System.Convert.ToInt32(data[0]);
		
		MarketID = data[1];
		TSMarketID = data[2];
      IOSMarketID = data[3];
      DEV_IOSMarketID = data[4];
      QA_IOSMarketID = data[5];
		SKey = data[6];
		SeasonEventT = (EnumDefine.SeasonEventT)System.Convert.ToInt32(data[7]);
		CategoryT = (EnumDefine.ShopCategoryT)System.Convert.ToInt32(data[8]);
		SortNum = System.Convert.ToInt32(data[9]);
		ProductT = (EnumDefine.ShopProductT)System.Convert.ToInt32(data[10]);
		ProductNum = System.Convert.ToInt32(data[11]);
		BonusNum = System.Convert.ToInt32(data[12]);
		AddNum = System.Convert.ToInt32(data[13]);
		Event_ProductNum = System.Convert.ToInt32(data[14]);
		PriceT = (EnumDefine.ShopPriceT)System.Convert.ToInt32(data[15]);
		PriceItemID = System.Convert.ToInt32(data[16]);
		// Price and DCPrice are parsed with the current culture's number format, so the decimal
		// separator in the table must match the device locale.
		Price = System.Convert.ToSingle(data[17]);
		DCPrice = System.Convert.ToSingle(data[18]);
		Img_Index = System.Convert.ToInt32(data[19]);	
		ItemID = System.Convert.ToInt32(data[20]);
		TitleName = data[21];
		BottomDesc = data[22];
		MainImg_Atlas = data[23];
		MainImg_Icon = data[24];
		JobT = (EnumDefine.JobT)System.Convert.ToInt32(data[25]);
		PackageID = System.Convert.ToInt32(data[26]);		
		NameForTapjoy = data[27];
		
		return this;
	}
	
	/// <summary>
	/// Replaces only TitleName, taken from column 21 as in setData. The language row must therefore
	/// be at least 22 columns wide.
	/// </summary>
	public ShopData setData_Lang(string[] data)
	{
		TitleName =	data[21];
		return this;
	}
}

public class OpenCostumeData
{
	public int		ID;
	public EnumDefine.JobT	JobT;
	public int		ShopID;

	/// <summary>
	/// Links a job type to a shop entry ID. Columns 0–2 fill ID, JobT and ShopID.
	/// </summary>
	public OpenCostumeData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		JobT = (EnumDefine.JobT)System.Convert.ToInt32(data[1]);
		ShopID = System.Convert.ToInt32(data[2]);	
		
		return this;
	}
}

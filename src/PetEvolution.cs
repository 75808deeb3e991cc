/*
 * Defines four pet growth row types, each parsed by setData from fixed columns; the array fields
 * are allocated at construction with fixed lengths, so setData only fills existing slots and never
 * resizes them.
 */
using System;

//! ペット進化に必要な経験値一覧
public class PetGrowthExpData
{
	public int grade;			//!< ペットのグレード
	public int[] exp = new int[5];			//!< 進化に必要な経験値
	public PetGrowthExpData()
	{
	}	//すべてデータを設定する
	public PetGrowthExpData setData(string[] data)
	{
		grade		= Convert.ToInt32(data[0]);
		// Column n + 1 fills exp[n]: a row of 6 columns gives grade at 0 and five thresholds at 1
		// to 5.
		exp[0]	= Convert.ToInt32(data[1]);
		exp[1]	= Convert.ToInt32(data[2]);
		exp[2]	= Convert.ToInt32(data[3]);
		exp[3]	= Convert.ToInt32(data[4]);
		exp[4]	= Convert.ToInt32(data[5]);
		return this;
	}
}

//! ペット進化に必要なゴールド一覧
public class PetGrowthPriceData
{
	public int	grade;				//!< ペットのグレード
	public int[]	price = new int[5];				//!< 進化に必要なゴールド
	public PetGrowthPriceData()
	{
	}	//すべてデータを設定する
	public PetGrowthPriceData setData(string[] data)
	{
		grade		= Convert.ToInt32(data[0]);
		// Same layout as the experience table, with price[n] read from column n + 1.
		price[0]	= Convert.ToInt32(data[1]);
		price[1]	= Convert.ToInt32(data[2]);
		price[2]	= Convert.ToInt32(data[3]);
		price[3]	= Convert.ToInt32(data[4]);
		price[4]	= Convert.ToInt32(data[5]);
		return this;
	}
}

//! ペット進化アイテム一覧
public class PetUpgradeData 
{
	public int	ID;		//!< ペットのid
	public int	Grade;	//!< ペットのグレード
	public int[]	ItemID = new int[4];	//!< 進化に必要なアイテムID	
	public int[]	ItemNum = new int[4];	//!< 進化に必要なアイテム個数	
	public int	Gold;	//!< 進化に必要なゴールド
	//コンストラクタ
	public PetUpgradeData()
	{
	}
	//すべてデータを設定する
	public PetUpgradeData setData(string[] data)
	{
		ID	= Convert.ToInt32(data[0]);
		Grade	= Convert.ToInt32(data[1]);
		// Item requirements interleave as ID then count, so slot k reads columns 2 + 2k and 3 +
		// 2k; slot 3 uses 8 and 9 and Gold follows at 10.
		ItemID[0]	= Convert.ToInt32(data[2]);
		ItemNum[0]	= Convert.ToInt32(data[3]);
		ItemID[1]	= Convert.ToInt32(data[4]);
		ItemNum[1]	= Convert.ToInt32(data[5]);
		ItemID[2]	= Convert.ToInt32(data[6]);
		ItemNum[2]	= Convert.ToInt32(data[7]);
		ItemID[3]	= Convert.ToInt32(data[8]);
		ItemNum[3]	= Convert.ToInt32(data[9]);
		Gold	= Convert.ToInt32(data[10]);
		return this;
	}
}
//! ペット召喚アイテム一覧
public class PetSummonData
{
	public int	ID;		//!< ペットのid
	public int	PetItemID;//!< ID
	public int[]	ItemID = new int[4];	//!< 合成に必要なアイテムID	
	public int[]	ItemNum = new int[4];	//!< 合成に必要なアイテム個数	
	public int[]	ItemInfo = new int[4];	//!< 合成に必要な不都合情報
	//コンストラクタ
	public PetSummonData()
	{
	}
	//すべてデータを設定する
	public PetSummonData setData(string[] data)
	{
		ID = Convert.ToInt32(data[0]);
		PetItemID = Convert.ToInt32(data[1]);
		// Requirements come in triples of ID, count and info, so slot k reads columns 2 + 3k to 4
		// + 3k; slot 3 ends at column 13.
		ItemID[0] = Convert.ToInt32(data[2]);
		ItemNum[0] = Convert.ToInt32(data[3]);
		ItemInfo[0] = Convert.ToInt32(data[4]);
		ItemID[1] = Convert.ToInt32(data[5]);
		ItemNum[1] = Convert.ToInt32(data[6]);
		ItemInfo[1] = Convert.ToInt32(data[7]);
		ItemID[2] = Convert.ToInt32(data[8]);
		ItemNum[2] = Convert.ToInt32(data[9]);
		ItemInfo[2] = Convert.ToInt32(data[10]);
		ItemID[3] = Convert.ToInt32(data[11]);
		ItemNum[3] = Convert.ToInt32(data[12]);
		ItemInfo[3] = Convert.ToInt32(data[13]);

		return this;
	}
}

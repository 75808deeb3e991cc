/*
 * Parses one five-column row pairing an item grade and quality enum with the MinLv and MaxLv
 * bounds, read as integers from columns 3 and 4.
 */
using UnityEngine;
using System.Text;	//使用Encoding使用するのに使用

//! グロウストーンを使用した場合の強化可能なレベル確認データ.
public class ItemGrowthStoneCheckLevelData
{
	public int 		ID;							//!< ID
	public int		Grade; 						//!< そのアイテムのグレード
	public EnumDefine.QualityT	Quality;		//!< そのアイテムの品質
	public int 		MinLv; 						//!< 消費可能な最低のレベル
	public int 		MaxLv; 						//!< 消費可能な最大のレベル
	//コンストラクタ
	public ItemGrowthStoneCheckLevelData()
	{
	}
	//すべてデータを設定する
	public ItemGrowthStoneCheckLevelData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		Grade = System.Convert.ToInt32(data[1]);
		Quality = (EnumDefine.QualityT)System.Convert.ToInt32(data[2]);
		MinLv = System.Convert.ToInt32(data[3]);
		MaxLv = System.Convert.ToInt32(data[4]);
		return this;
	}
}

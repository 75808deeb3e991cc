/*
 * Parses one four-column step gacha row.
 */
using UnityEngine;
using System.Text;	//使用Encoding使用するのに使用

//! ステップガチャデータ.
public class StepUpGachaData
{
	public int ID;							//!< ID
	public EnumDefine.StepUpGachaT Type;	//!< ステップガチャの種類
	public int Step;						//!< 何回目かの値
	public int Ruby;						//!< お値段的な数値
	//コンストラクタ
	public StepUpGachaData()
	{
		
	}
	//すべてデータを設定する
	public StepUpGachaData setData(string[] data)
	{
		ID = System.Convert.ToInt32( data[0]);
		// The table's type number is shifted down by one before the enum cast, so a cell of 1
		// becomes enum value 0.
		Type = (EnumDefine.StepUpGachaT)( System.Convert.ToInt32( data[1])-1);
		Step = System.Convert.ToInt32( data[2]);
		Ruby = System.Convert.ToInt32( data[3]);
		return this;
	}
}

/*
 * Parses one five-column status-effect row, casting column 0 to the StuffBuffID enum and reading
 * the rate and three effect values as floats.
 */
using UnityEngine;
using System.Text;	//使用Encoding使用するのに使用

//! STUFF標準状態異常の設定データ.
public class StuffBuffData
{	
	public EnumDefine.StuffBuffID	ID;	//!< STUFF標準種別
	public float		Rate;		//!< 発動確率
	public float		Param1;		//!< 効果値１
	public float		Param2;		//!< 効果値２
	public float		Param3;		//!< 効果値３
	//コンストラクタ
	public StuffBuffData()
	{
	}
	//すべてデータを設定する
	public StuffBuffData setData(string[] data)
	{
		// The ID cast keeps any unlisted number as-is.
		ID = (EnumDefine.StuffBuffID)System.Convert.ToInt32( data[0]);
		Rate = System.Convert.ToSingle( data[1]);
		Param1 = System.Convert.ToSingle( data[2]);
		Param2 = System.Convert.ToSingle( data[3]);
		Param3 = System.Convert.ToSingle( data[4]);
		return this;
	}
}

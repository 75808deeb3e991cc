using UnityEngine;
using System;
using System.Text;	//使用Encoding使用するのに使用

//! アイテムスキルレベル追加料金データ.
public class ItmeskilladditionalfeeData 
{
	public int		grade;  // ルーンのグレード 1:F  2:E  3:D
	public float	gold;   // ゴールド追加係数
	public float	ruby;   // ルビー追加係数
	//コンストラクタ
	public ItmeskilladditionalfeeData()
	{
		
	}
	//すべてデータを設定する
	public ItmeskilladditionalfeeData setData(string[] data)
	{
		// Grade is an integer, the two fee multipliers are floats; three columns needed.
		grade = Convert.ToInt32(data[0]);
		gold = Convert.ToSingle(data[1]);
		ruby = Convert.ToSingle(data[2]);
		
		return this;
	}
}

/*
 * Holds one row mapping an ID to a converted stage ID, with six mode flags parsed from integer
 * columns 2 to 7.
 */
using UnityEngine;
using System.Text;	//使用Encoding使用するのに使用

//! EventStage攻略難易度優先度.
public class ConvertItemInGSEventData
{
	public int ID;			//!< ID
	public int CID;			//!< 変換後のギミックモードステージID

	//!	通常
	public bool Normal			= false;
	//!	タイムアタック
	public bool TimeAttack		= false;
	//!	周回
	public bool Daily			= false;
	//!	アバター
	public bool Extra			= false;
	//!	突撃戦
	public bool Raid			= false;
	//!	特訓ダンジョン
	public bool Training		= false;

	//コンストラクタ
	public ConvertItemInGSEventData()
	{
		
	}
	//すべてデータを設定する
	public ConvertItemInGSEventData setData(string[] data)
	{
		ID				= System.Convert.ToInt32( data[0]);
		CID				= System.Convert.ToInt32( data[1]);
		// A flag is true only when its column is exactly 1; for example 0, 2 or -1 all give false,
		// while a non-numeric cell throws.
		Normal			= ( System.Convert.ToInt32( data[2]) == 1)? true : false;
		TimeAttack		= ( System.Convert.ToInt32( data[3]) == 1)? true : false;
		Daily			= ( System.Convert.ToInt32( data[4]) == 1)? true : false;
		Extra			= ( System.Convert.ToInt32( data[5]) == 1)? true : false;
		Raid			= ( System.Convert.ToInt32( data[6]) == 1)? true : false;
		Training		= ( System.Convert.ToInt32( data[7]) == 1)? true : false;
		return this;
	}
}

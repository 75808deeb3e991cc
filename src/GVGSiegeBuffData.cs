/*
 * Describes one purchasable siege buff. setData fills it from an 8-column string row. The duration
 * and both parameters are stored as strings through AhHelper.EncFloat, and the getters read them
 * back with AhHelper.DecToFloat.
 */
using UnityEngine;
using System;

public class GVGSiegeBuffData
{
	//// File Save ////
    public int Index;				//길드경쟁 진형 버프의 index값
	public int BuffId;				//버프 인덱스
    public string BuffTime;			//버프 지속시간
    public string Param1;			//버프 적용 강화치 Value
    public string Param2;			//버프 적용 강화치 Value2	
	public int Price;				//버프를 구매하기 위한 금액
	public string Name;
	public string Desc;

	public float GetBuffTime() { return AhHelper.DecToFloat(BuffTime); }
    public void SetBuffTime( float val ) { BuffTime = AhHelper.EncFloat( val ); }
    public float GetParam1() { return AhHelper.DecToFloat(Param1); }
    public void SetParam1( float val ) { Param1 = AhHelper.EncFloat( val ); }
    public float GetParam2() { return AhHelper.DecToFloat(Param2); }
    public void SetParam2( float val ) { Param2 = AhHelper.EncFloat( val ); }

	/// <summary>
	/// Columns are read by position, 0 to 7. A shorter row throws IndexOutOfRangeException and
	/// non-numeric text throws FormatException; fields set before the failing column keep their new
	/// values.
	/// </summary>
	public GVGSiegeBuffData setData(string[] data)
	{
        Index = System.Convert.ToInt32(data[0]);
		BuffId = System.Convert.ToInt32(data[1]);
		SetBuffTime(System.Convert.ToSingle(data[2]));
		SetParam1(System.Convert.ToSingle(data[3]));
		SetParam2(System.Convert.ToSingle(data[4]));
		Price = System.Convert.ToInt32(data[5]);
		Name = System.Convert.ToString(data[6]);
		Desc = System.Convert.ToString(data[7]);
        return this;
	}
};

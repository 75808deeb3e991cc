using UnityEngine;
using System;

/// <summary>
/// 무기 연성 가격 데이터
/// </summary>
public class ItemLimitBreakPriceData
{

	///////////////////////////// File Save/////////////////////////////

	public int LimitBreakCnt;			//한계돌파 공식 카운트
	public int GoldPrice;				//가격


	/// <summary>
	/// Two columns: a count, then a gold price. No bounds are checked, so negative values load as
	/// written.
	/// </summary>
	public ItemLimitBreakPriceData setData(string[] data)
	{
		LimitBreakCnt = System.Convert.ToInt32(data[0]);
		GoldPrice = System.Convert.ToInt32(data[1]);
		return this;
	}
};

using UnityEngine;

/// <summary>
/// Keys five prices by quality instead of by grade. Cell 0 is cast to the quality enum and cells
/// 1-5 fill price[0..4].
/// </summary>
public class PartsRankUpPriceData {
	public EnumDefine.QualityT Quality;
	public int[] price	= new int[ 5];
	
	public PartsRankUpPriceData(){}
	
	public PartsRankUpPriceData setData( string[] data) {
		Quality				= (EnumDefine.QualityT)System.Convert.ToInt32( data[ 0]);
		price[ 0]			= System.Convert.ToInt32(data[ 1]);
		price[ 1]			= System.Convert.ToInt32(data[ 2]);
		price[ 2]			= System.Convert.ToInt32(data[ 3]);
		price[ 3]			= System.Convert.ToInt32(data[ 4]);
		price[ 4]			= System.Convert.ToInt32(data[ 5]);
		
		return this;
	}
}

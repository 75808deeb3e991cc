using UnityEngine;

/// <summary>
/// Stores a grade from cell 0 and five prices from cells 1-5, with price[k] taken from cell k+1.
/// </summary>
public class PartsUpGrowthPriceData {
	public int grade;
	public int[] price	= new int[ 5];
	
	public PartsUpGrowthPriceData(){}
	
	public PartsUpGrowthPriceData setData( string[] data) {	
		grade				= System.Convert.ToInt32(data[ 0]);
		price[ 0]			= System.Convert.ToInt32(data[ 1]);
		price[ 1]			= System.Convert.ToInt32(data[ 2]);
		price[ 2]			= System.Convert.ToInt32(data[ 3]);
		price[ 3]			= System.Convert.ToInt32(data[ 4]);
		price[ 4]			= System.Convert.ToInt32(data[ 5]);

		return this;
	}
}

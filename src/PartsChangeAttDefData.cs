using UnityEngine;

/// <summary>
/// Stores a grade and five prices, with cells 1-5 going to price[0..4]. A row shorter than 6 cells
/// throws IndexOutOfRangeException.
/// </summary>
public class PartsChangeAttDefData {
	public int grade;
	public int[] price	= new int[ 5];

	public PartsChangeAttDefData(){}
	
	public PartsChangeAttDefData setData( string[] data) {	
		grade				= System.Convert.ToInt32(data[ 0]);
		price[ 0]			= System.Convert.ToInt32(data[ 1]);
		price[ 1]			= System.Convert.ToInt32(data[ 2]);
		price[ 2]			= System.Convert.ToInt32(data[ 3]);
		price[ 3]			= System.Convert.ToInt32(data[ 4]);
		price[ 4]			= System.Convert.ToInt32(data[ 5]);
		
		return this;
	}
}

/*
 * Maps an item ID to eight integer weights in cells 1-8 and a description in cell 9.
 */
using UnityEngine;

public class RandomPartsData {
	public int	itemID;
	public string	strDesc;
	public int[] PartT 		= new int[8];	// 파츠 확률

	public RandomPartsData(){}

	public RandomPartsData setData( string[] data) {	
		itemID				= System.Convert.ToInt32(data[ 0]);
		// 파츠 확률
		PartT[ 0]			= System.Convert.ToInt32(data[ 1]);
		PartT[ 1]			= System.Convert.ToInt32(data[ 2]);
		PartT[ 2]			= System.Convert.ToInt32(data[ 3]);
		PartT[ 3]			= System.Convert.ToInt32(data[ 4]);
		PartT[ 4]			= System.Convert.ToInt32(data[ 5]);
		PartT[ 5]			= System.Convert.ToInt32(data[ 6]);
		PartT[ 6]			= System.Convert.ToInt32(data[ 7]);
		PartT[ 7]			= System.Convert.ToInt32(data[ 8]);
		
		// Convert.ToString on a string returns that string, so this equals a direct assignment.
		strDesc				= System.Convert.ToString( data[9]);
		
		
		return this;
	}
}

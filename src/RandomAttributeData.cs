using UnityEngine;

/// <summary>
/// Maps an item ID to five integer weights in cells 1-5.
/// </summary>
public class RandomAttributeData {

	public int	itemID;
	public int[] DmgAttT 	= new int[ 5];	// 무기속성 확률

	public RandomAttributeData(){}
	
	public RandomAttributeData setData( string[] data) {	
		itemID				= System.Convert.ToInt32(data[ 0]);
		
		// 무기속성 확률
		DmgAttT[ 0]			= System.Convert.ToInt32(data[ 1]);
		DmgAttT[ 1]			= System.Convert.ToInt32(data[ 2]);
		DmgAttT[ 2]			= System.Convert.ToInt32(data[ 3]);
		DmgAttT[ 3]			= System.Convert.ToInt32(data[ 4]);
		DmgAttT[ 4]			= System.Convert.ToInt32(data[ 5]);

		return this;
	}
}

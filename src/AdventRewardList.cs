/*
 * Holds one parsed row of a reward table. There are three first-clear drops, three weighted item
 * drops and three user first-clear drops, each stored as parallel arrays indexed 0 to 2. setData
 * fills every field from fixed cell positions and returns the same instance, so it can be chained
 * on construction. The row needs at least 25 cells. A missing cell throws
 * IndexOutOfRangeException, and a non-numeric cell throws FormatException.
 */
using UnityEngine;

public class AdventRewardList {
	public int ID;
	public int ItemDropStyle;
	public int ItemDropNum;
	public EnumDefine.StageClearRewardT	FirstClearFlag;
	/// <summary>
	/// Slot k of FirstClearDropID pairs with slot k of FirstClearNum. setData fills exactly three
	/// slots.
	/// </summary>
	public int[] FirstClearDropID		= new int[ 3];
	public int[] FirstClearNum			= new int[ 3];
	public int[] ItemDropID				= new int[ 3];
	public float[] ItemDropProb			= new float[ 3];
	public int[] ItemDropCount			= new int[ 3];
	public int[] UserFirstClearDropID	= new int[ 3];
	public int[] UserFirstClearNumID	= new int[ 3];
	
	public AdventRewardList(){}
	
	/// <summary>
	/// Cells 1-6 alternate ID and count for the first-clear slots, so cells 3 and 4 go to slot 1.
	/// Cells 9-17 repeat ID, probability and count for the drop slots.
	/// </summary>
	public AdventRewardList setData( string[] data) {	
		ID						= System.Convert.ToInt32(data[ 0]);
		FirstClearDropID[ 0]	= System.Convert.ToInt32(data[ 1]);
		FirstClearNum[ 0]		= System.Convert.ToInt32(data[ 2]);
		FirstClearDropID[ 1]	= System.Convert.ToInt32(data[ 3]);
		FirstClearNum[ 1]		= System.Convert.ToInt32(data[ 4]);
		FirstClearDropID[ 2]	= System.Convert.ToInt32(data[ 5]);
		FirstClearNum[ 2]		= System.Convert.ToInt32(data[ 6]);
		ItemDropStyle			= System.Convert.ToInt32(data[ 7]);
		ItemDropNum				= System.Convert.ToInt32(data[ 8]);
		ItemDropID[ 0]			= System.Convert.ToInt32(data[ 9]);
		// The float parse uses the invariant culture, so a dot is read as the decimal
		// separator in every locale.
		ItemDropProb[ 0]		= System.Convert.ToSingle(data[ 10], System.Globalization.CultureInfo.InvariantCulture);
		ItemDropCount[ 0]		= System.Convert.ToInt32(data[ 11]);
		ItemDropID[ 1]			= System.Convert.ToInt32(data[ 12]);
		ItemDropProb[ 1]		= System.Convert.ToSingle(data[ 13], System.Globalization.CultureInfo.InvariantCulture);
		ItemDropCount[ 1]		= System.Convert.ToInt32(data[ 14]);
		ItemDropID[ 2]			= System.Convert.ToInt32(data[ 15]);
		ItemDropProb[ 2]		= System.Convert.ToSingle(data[ 16], System.Globalization.CultureInfo.InvariantCulture);
		ItemDropCount[ 2]		= System.Convert.ToInt32(data[ 17]);
		// The integer is cast to the enum without a range check, so any number in the cell is kept
		// as is.
		FirstClearFlag			= (EnumDefine.StageClearRewardT)System.Convert.ToInt32(data[ 18]);
		UserFirstClearDropID[ 0]	= System.Convert.ToInt32(data[ 19]);
		UserFirstClearNumID[ 0]		= System.Convert.ToInt32(data[ 20]);
		UserFirstClearDropID[ 1]	= System.Convert.ToInt32(data[ 21]);
		UserFirstClearNumID[ 1]		= System.Convert.ToInt32(data[ 22]);
		UserFirstClearDropID[ 2]	= System.Convert.ToInt32(data[ 23]);
		UserFirstClearNumID[ 2]		= System.Convert.ToInt32(data[ 24]);
		
		return this;
	}
}

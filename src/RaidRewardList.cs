using UnityEngine;

/// <summary>
/// Holds one raid reward row in the same 25-cell layout as AdventRewardList. Cells 1-6 hold
/// first-clear ID/count pairs, 9-17 three ID/probability/count drop triples, 18 the flag and 19-24
/// the user first-clear pairs.
/// </summary>
public class RaidRewardList {
	public int ID;
	public int ItemDropStyle;
	public int ItemDropNum;
	public EnumDefine.StageClearRewardT	FirstClearFlag;
	public int[] FirstClearDropID		= new int[ 3];
	/// <summary>
	/// Despite the name, holds the counts paired with FirstClearDropID by slot.
	/// </summary>
	public int[] FirstClearNumID		= new int[ 3];
	public int[] ItemDropID				= new int[ 3];
	public float[] ItemDropProb			= new float[ 3];
	public int[] ItemDropCount			= new int[ 3];
	public int[] UserFirstClearDropID	= new int[ 3];
	public int[] UserFirstClearNumID	= new int[ 3];

	public RaidRewardList(){}

	public RaidRewardList setData( string[] data) {	
		ID						= System.Convert.ToInt32(data[ 0]);
		FirstClearDropID[ 0]	= System.Convert.ToInt32(data[ 1]);
		FirstClearNumID[ 0]		= System.Convert.ToInt32(data[ 2]);
		FirstClearDropID[ 1]	= System.Convert.ToInt32(data[ 3]);
		FirstClearNumID[ 1]		= System.Convert.ToInt32(data[ 4]);
		FirstClearDropID[ 2]	= System.Convert.ToInt32(data[ 5]);
		FirstClearNumID[ 2]		= System.Convert.ToInt32(data[ 6]);
		ItemDropStyle			= System.Convert.ToInt32(data[ 7]);
		ItemDropNum				= System.Convert.ToInt32(data[ 8]);
		ItemDropID[ 0]			= System.Convert.ToInt32(data[ 9]);
		// Parsed with the current culture, as no format provider is passed.
		ItemDropProb[ 0]		= System.Convert.ToSingle(data[ 10]);
		ItemDropCount[ 0]		= System.Convert.ToInt32(data[ 11]);
		ItemDropID[ 1]			= System.Convert.ToInt32(data[ 12]);
		ItemDropProb[ 1]		= System.Convert.ToSingle(data[ 13]);
		ItemDropCount[ 1]		= System.Convert.ToInt32(data[ 14]);
		ItemDropID[ 2]			= System.Convert.ToInt32(data[ 15]);
		ItemDropProb[ 2]		= System.Convert.ToSingle(data[ 16]);
		ItemDropCount[ 2]		= System.Convert.ToInt32(data[ 17]);
		// Cast to the enum without checking the value is defined.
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

/*
 * Holds one dungeon reward row with the same 25-cell layout as AdventRewardList. Cells 1-6 hold
 * the first-clear pairs, 7-8 the drop style and count, 9-17 three ID/probability/count drop
 * triples, 18 the flag and 19-24 the user first-clear pairs. setData returns this.
 */
using UnityEngine;

public class DailyDungeonRewardList {
	public int ID;
	public int ItemDropStyle;
	public int ItemDropNum;
	public EnumDefine.StageClearRewardT	FirstClearFlag;
	public int[] FirstClearDropID		= new int[ 3];
	public int[] FirstClearNum			= new int[ 3];
	public int[] ItemDropID				= new int[ 3];
	public float[] ItemDropProb			= new float[ 3];
	public int[] ItemDropCount			= new int[ 3];
	public int[] UserFirstClearDropID	= new int[ 3];
	public int[] UserFirstClearNum		= new int[ 3];

	public DailyDungeonRewardList(){}

	public DailyDungeonRewardList setData( string[] data) {	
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
		// These probabilities go through Convert.ToSingle without a format provider, so the
		// decimal separator follows the current culture.
		ItemDropProb[ 0]		= System.Convert.ToSingle(data[ 10]);
		ItemDropCount[ 0]		= System.Convert.ToInt32(data[ 11]);
		ItemDropID[ 1]			= System.Convert.ToInt32(data[ 12]);
		ItemDropProb[ 1]		= System.Convert.ToSingle(data[ 13]);
		ItemDropCount[ 1]		= System.Convert.ToInt32(data[ 14]);
		ItemDropID[ 2]			= System.Convert.ToInt32(data[ 15]);
		ItemDropProb[ 2]		= System.Convert.ToSingle(data[ 16]);
		ItemDropCount[ 2]		= System.Convert.ToInt32(data[ 17]);
		FirstClearFlag			= (EnumDefine.StageClearRewardT)System.Convert.ToInt32(data[ 18]);
		// UserFirstClearDropID[k] and UserFirstClearNum[k] come from adjacent cells, 19+2k and
		// 20+2k, e.g. slot 2 reads cells 23 and 24.
		UserFirstClearDropID[ 0]= System.Convert.ToInt32(data[ 19]);
		UserFirstClearNum[ 0]	= System.Convert.ToInt32(data[ 20]);
		UserFirstClearDropID[ 1]= System.Convert.ToInt32(data[ 21]);
		UserFirstClearNum[ 1]	= System.Convert.ToInt32(data[ 22]);
		UserFirstClearDropID[ 2]= System.Convert.ToInt32(data[ 23]);
		UserFirstClearNum[ 2]	= System.Convert.ToInt32(data[ 24]);

		return this;
	}
}

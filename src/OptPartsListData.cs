/*
 * Links a part type to a rank option ID, a basic option group and the quality at which the rank
 * option opens.
 */
using UnityEngine;

public class OptPartsListData {
	public int					ID;
	public EnumDefine.PartsT	Parts;
	public EnumDefine.QualityT	RankOpt_OpenV;
	public int					RankOpt_ID;
	public int					BasicOpt_GroupID;

	public OptPartsListData() {}

	public OptPartsListData setData( string[] data) {
		ID				= System.Convert.ToInt32( data[ 0]);
		Parts			= (EnumDefine.PartsT)System.Convert.ToInt32( data[ 1]);
		// The quality enum is cast from the cell's integer without validation.
		RankOpt_OpenV	= (EnumDefine.QualityT)System.Convert.ToInt32( data[ 2]);
		RankOpt_ID		= System.Convert.ToInt32( data[ 3]);
		BasicOpt_GroupID = System.Convert.ToInt32( data[ 4]);
		
		return this;
	}
}

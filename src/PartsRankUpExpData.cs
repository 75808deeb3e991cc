using UnityEngine;

/// <summary>
/// Holds a quality's accumulated experience as ulong and its needed experience as int, from cells 1
/// and 2.
/// </summary>
public class PartsRankUpExpData {
	public EnumDefine.QualityT Quality;
	public ulong AcumExp;
	public int NeedExp;

	public PartsRankUpExpData() {}

	public PartsRankUpExpData setData( string[] data) {	
		Quality				= (EnumDefine.QualityT)System.Convert.ToInt32( data[ 0]);
		AcumExp				= System.Convert.ToUInt64( data[ 1]);
		NeedExp				= System.Convert.ToInt32( data[ 2]);
		
		return this;
	}
}

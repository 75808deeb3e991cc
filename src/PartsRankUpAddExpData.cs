using UnityEngine;

/// <summary>
/// Pairs a quality with an unsigned 64-bit experience amount. A negative cell throws
/// OverflowException.
/// </summary>
public class PartsRankUpAddExpData {
	public EnumDefine.QualityT Quality;
	public ulong AddExp;
	
	public PartsRankUpAddExpData(){}
	
	public PartsRankUpAddExpData setData( string[] data) {	
		Quality				= (EnumDefine.QualityT)System.Convert.ToInt32( data[ 0]);
		AddExp				= System.Convert.ToUInt64( data[ 1]);
		
		return this;
	}
}

using UnityEngine;

/// <summary>
/// Holds one point reward of type, value, count, percent, index and name. setData_Lang replaces
/// only Name from cell 6.
/// </summary>
public class PvpPointRewardData {
	public int				ID;
	public EnumDefine.PvpPointRewardT	Type;
	public int				Value;
	public int				Count;
	public float			Percent;
	public int				ObjIdx;	// 인벤 선물 NGUI 번호
	public string			Name;

	public PvpPointRewardData(){}

	public PvpPointRewardData setData( string[] data) {	
		ID					= System.Convert.ToInt32(data[ 0]);
		Type				= (EnumDefine.PvpPointRewardT)System.Convert.ToInt32( data[ 1]);
		Value				= System.Convert.ToInt32(data[ 2]);
		Count				= System.Convert.ToInt32(data[ 3]);
		// Parsed with the current culture's decimal separator since no format provider is passed.
		Percent				= System.Convert.ToSingle( data[ 4]);
		ObjIdx				= System.Convert.ToInt32(data[ 5]);
		Name				= data[ 6];

		return this;
	}
	
	public PvpPointRewardData setData_Lang( string[] data) {	
		Name				= data[ 6];
		
		return this;
	}
}

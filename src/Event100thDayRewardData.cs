/*
 * Holds one reward entry of type, value, count, percent, index and name. setData reads seven
 * cells, and setData_Lang replaces only Name from cell 6.
 */
using UnityEngine;

public class Event100thDayRewardData {
	public int				ID;
	public EnumDefine.MailT	Type;
	public int				Value;
	public int				Count;
	public float			Percent;
	public int				ObjIdx;	// 인벤 선물 NGUI 번호
	public string			Name;

	public Event100thDayRewardData(){}

	public Event100thDayRewardData setData( string[] data) {	
		ID					= System.Convert.ToInt32(data[ 0]);
		Type				= (EnumDefine.MailT)System.Convert.ToInt32( data[ 1]);
		Value				= System.Convert.ToInt32(data[ 2]);
		Count				= System.Convert.ToInt32(data[ 3]);
		// Parsed with the current culture's number format, since no format provider is passed.
		Percent				= System.Convert.ToSingle( data[ 4]);
		ObjIdx				= System.Convert.ToInt32(data[ 5]);
		Name				= data[ 6];

		return this;
	}
	
	public Event100thDayRewardData setData_Lang( string[] data) {	
		Name				= data[ 6];
		
		return this;
	}
}

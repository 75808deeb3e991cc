using UnityEngine;

/// <summary>
/// Holds one roulette slot of type, value, count, percent, name and image number.
/// </summary>
public class RouletteRewardData {
	public int				ID;
	public EnumDefine.RouletteRewardItem	Type;
	public int				Value;
	public int				Count;
	public float			Percent;
	public string			Name;
	public int				ImgNum;

	public RouletteRewardData(){}

	public RouletteRewardData setData( string[] data) {	
		ID					= System.Convert.ToInt32(data[ 0]);
		Type				= (EnumDefine.RouletteRewardItem)System.Convert.ToInt32( data[ 1]);
		Value				= System.Convert.ToInt32(data[ 2]);
		Count				= System.Convert.ToInt32(data[ 3]);
		Percent				= System.Convert.ToSingle( data[ 4]);
		Name				= data[ 5];
		ImgNum				= System.Convert.ToInt32(data[ 6]);

		return this;
	}
	
	/// <summary>
	/// Name sits in cell 5 in this layout, and the language row must use the same position.
	/// </summary>
	public RouletteRewardData setData_Lang( string[] data) {	
		Name				= data[ 5];
		
		return this;
	}
}

/*
 * Holds one shop buff. Its option value is never stored as a float, only as the string produced by
 * AhHelper.EncFloat. setData_Lang replaces Desc alone.
 */
using UnityEngine;

public class MiniShopBuffData {
	public int 					ID;
	public int					OptID;
	/// <summary>
	/// Private, so it is reachable only through GetOptValue and SetOptValue.
	/// </summary>
	private string				OptValueStr;
	public EnumDefine.ShopPriceT	PriceT;
	public int					Price;
	public string				IconImgInRoom;
	public string				IconImgInGame;
	public string				Desc;

	public MiniShopBuffData() {}

	public float GetOptValue() {
		return AhHelper.DecToFloat( OptValueStr);
	}
	public void SetOptValue( float val) {
		OptValueStr = AhHelper.EncFloat( val);
	}

	public MiniShopBuffData setData( string[] data) {
		ID					= System.Convert.ToInt32(data[ 0]);
		OptID				= System.Convert.ToInt32(data[ 1]);
		// Cell 2 is parsed to a float with the current culture and then routed through SetOptValue
		// instead of being assigned directly.
		SetOptValue( System.Convert.ToSingle(data[ 2]));
		PriceT				= (EnumDefine.ShopPriceT)System.Convert.ToInt32(data[ 3]);
		Price				= System.Convert.ToInt32(data[ 4]);
		IconImgInRoom		= data[ 5];
		IconImgInGame		= data[ 6];
		Desc				= data[ 7];
		
		return this;
	}
	
	//다국어 데이터
	public MiniShopBuffData setData_Lang( string[] data) {
		Desc				= data[ 7];
		
		return this;
	}
}

/*
 * Holds one shop buff with two option ID/value pairs, icons and prices. Cells are read in the
 * order options, icons, then Desc, Gold and Ruby.
 */
using UnityEngine;

public class MiniShopBlessingBuffData {
	public int			ID;
	public string		IconImgInRoom;
	public string		IconImgInGame;
	public int			Desc;
	public int			Gold;
	public int			Ruby;
	public int[]		OptID			= new int[ 2];
	public float[]		OptValue		= new float[ 2];

	public MiniShopBlessingBuffData() {}

	public MiniShopBlessingBuffData setData( string[] data) {
		ID					= System.Convert.ToInt32(data[ 0]);
		OptID[ 0]			= System.Convert.ToInt32(data[ 1]);
		OptValue[ 0]		= System.Convert.ToSingle(data[ 2]);
		OptID[ 1]			= System.Convert.ToInt32(data[ 3]);
		OptValue[ 1]		= System.Convert.ToSingle(data[ 4]);
		IconImgInRoom		= data[ 5];
		IconImgInGame		= data[ 6];
 		// Desc is parsed as an integer here, not kept as text.
 		Desc				= System.Convert.ToInt32(data[7]);
		Gold				= System.Convert.ToInt32(data[8]);
		Ruby				= System.Convert.ToInt32(data[9]);
		
		return this;
	}
}

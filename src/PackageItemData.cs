/*
 * Maps a package ID to six item IDs, one per equipment slot field. They are read in order WP, HM,
 * FC, UP, LW, BK from cells 1-6.
 */
using UnityEngine;

public class PackageItemData {

	public int ID;
	public int WP_ID;
	public int HM_ID;
	public int FC_ID;
	public int UP_ID;
	public int LW_ID;
	public int BK_ID;

	public PackageItemData() {}

	public PackageItemData setData( string[] data) {	
		ID						= System.Convert.ToInt32( data[ 0]);
		WP_ID					= System.Convert.ToInt32( data[ 1]);
		HM_ID					= System.Convert.ToInt32( data[ 2]);
		FC_ID					= System.Convert.ToInt32( data[ 3]);
		UP_ID					= System.Convert.ToInt32( data[ 4]);
		LW_ID					= System.Convert.ToInt32( data[ 5]);
		BK_ID					= System.Convert.ToInt32( data[ 6]);

		return this;
	}
}

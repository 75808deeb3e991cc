/*
 * Maps an integer ID to six hair and face strings taken from cells 1-6. Only cell 0 is parsed as a
 * number, and setData returns this.
 */
using UnityEngine;

public class ChHairFaceUIData {
	public int	ID;
	public string	WR_Hair;	
	public string	WR_Face;	
	public string	AC_Hair;	
	public string	AC_Face;	
	public string	WZ_Hair;	
	public string	WZ_Face;	

	public ChHairFaceUIData() {}

	public ChHairFaceUIData setData( string[] data) {	//데이타 셋	
		ID					= System.Convert.ToInt32(data[ 0]);		
		WR_Hair				= data[ 1];
		WR_Face				= data[ 2];
		AC_Hair				= data[ 3];
		AC_Face				= data[ 4];
		WZ_Hair				= data[ 5];
		WZ_Face				= data[ 6];
				
		return this;
	}
}

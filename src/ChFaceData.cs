/*
 * Maps an integer ID to six strings taken from cells 1-6 in order. Only the ID is parsed, and
 * setData returns this for chaining.
 */
using UnityEngine;

public class ChFaceData {
	public int	ID;
	public string	WR_O;	
	public string	WR_C;	
	public string	AC_O;	
	public string	AC_C;	
	public string	WZ_O;	
	public string	WZ_C;	

	public ChFaceData() {}

	public ChFaceData setData( string[] data) {	//데이타 셋
		ID					= System.Convert.ToInt32(data[ 0]);
		WR_O				= data[ 1];
		WR_C				= data[ 2];
		AC_O				= data[ 3];
		AC_C				= data[ 4];
		WZ_O				= data[ 5];
		WZ_C				= data[ 6];
		
		return this;
	}
}

/*
 * Holds one option entry of index, option ID, value range, limit rate and two extra parameters,
 * read from cells 0-6.
 */
using UnityEngine;

public class OptListData {
	public int		Index;
	public int		OptionID;
	public float	ValueMin;
	public float	ValueMax;
	public float	LimitRate;
	public float	Param1;
	public float	Param2;

	public OptListData() {}

	/// <summary>
	/// Cells 2-6 are parsed as floats in the invariant culture.
	/// </summary>
	public OptListData setData( string[] data) {
		Index			= System.Convert.ToInt32( data[ 0]);
		OptionID		= System.Convert.ToInt32( data[ 1]);
		// ValueMin and ValueMax are stored as read, and nothing here checks that min is not
		// greater than max.
		ValueMin		= System.Convert.ToSingle( data[ 2], System.Globalization.CultureInfo.InvariantCulture);
		ValueMax		= System.Convert.ToSingle( data[ 3], System.Globalization.CultureInfo.InvariantCulture);
		LimitRate		= System.Convert.ToSingle( data[ 4], System.Globalization.CultureInfo.InvariantCulture);
		Param1			= System.Convert.ToSingle( data[ 5], System.Globalization.CultureInfo.InvariantCulture);
		Param2			= System.Convert.ToSingle( data[ 6], System.Globalization.CultureInfo.InvariantCulture);
 
		return this;
	}
}

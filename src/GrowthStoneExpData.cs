/*
 * Stores a grade from cell 0 and five experience values from cells 1-5 in exp[0..4]. Cells 1-5 map
 * to exp[0..4] in order.
 */
using UnityEngine;

public class GrowthStoneExpData {
	public int grade;
	public int[] exp	= new int[ 5];
	
	public GrowthStoneExpData(){}
	
	public GrowthStoneExpData setData( string[] data) {	
		grade				= System.Convert.ToInt32(data[ 0]);
		exp[ 0]				= System.Convert.ToInt32(data[ 1]);
		exp[ 1]				= System.Convert.ToInt32(data[ 2]);
		exp[ 2]				= System.Convert.ToInt32(data[ 3]);
		exp[ 3]				= System.Convert.ToInt32(data[ 4]);
		exp[ 4]				= System.Convert.ToInt32(data[ 5]);

		return this;
	}

}

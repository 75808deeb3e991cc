using UnityEngine;

/// <summary>
/// Stores a grade from cell 0 and five experience values from cells 1-5, with exp[k] taken from
/// cell k+1.
/// </summary>
public class PartsUpPartsExpData {
	public int grade;
	public int[] exp	= new int[ 5];
	
	public PartsUpPartsExpData(){}
	
	public PartsUpPartsExpData setData( string[] data) {	
		grade				= System.Convert.ToInt32(data[ 0]);
		exp[ 0]				= System.Convert.ToInt32(data[ 1]);
		exp[ 1]				= System.Convert.ToInt32(data[ 2]);
		exp[ 2]				= System.Convert.ToInt32(data[ 3]);
		exp[ 3]				= System.Convert.ToInt32(data[ 4]);
		exp[ 4]				= System.Convert.ToInt32(data[ 5]);

		return this;
	}

}

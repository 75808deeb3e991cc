/*
 * Stores a tip keyed by ID. Every backtick in the cell becomes a comma, so "a`b" yields "a,b".
 */
using UnityEngine;

public class GuideInLoadData {
	public int ID;
	public string Tip;

	public GuideInLoadData() {}

	public GuideInLoadData setData( string[] _data) {	
		ID					= System.Convert.ToInt32( _data[0]);
		Tip					= _data[ 1].Replace( "`", ",");

		return this;
	}
	
	public GuideInLoadData setData_Lang( string[] _data) {
		// Applies the same backtick replacement as setData, so reloaded language text matches the
		// first load.
		Tip					= _data[ 1].Replace( "`", ",");
		
		return this;
	}

}

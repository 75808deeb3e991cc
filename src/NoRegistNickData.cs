/*
 * Keeps cell 0 of a row as a plain string.
 */
using UnityEngine;

public class NoRegistNickData {
	public string Str;

	public NoRegistNickData() {}

	public NoRegistNickData setData( string[] data) {	
		Str					= data[ 0];
		
		return this;
	}

}

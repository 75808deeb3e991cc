/*
 * Holds one text row: an ID, a name and a description.
 */
using UnityEngine;

//! String Data Class
public class TextData {
	public int id;	// indicates TextID
	public string	name;
	public string	desc;

	public TextData setData( string[] data ){
		id = System.Convert.ToInt32( data[0] );
		name = data[1];
		desc = data[2];
		return this;
	}
	
	/// <summary>
	/// Leaves id unchanged and replaces name and description from columns 1 and 2.
	/// </summary>
	public TextData setData_Lang(string[] data)
	{
		name = data[1];
		desc = data[2];
		return this;
	}
}

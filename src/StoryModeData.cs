using UnityEngine;

/// <summary>
/// Holds one story line. Optional numeric cells may be empty: a blank actor becomes -1 and a blank
/// face or emoticon becomes 0. setData_Lang swaps the five text fields in cells 7-11.
/// </summary>
public class StoryModeData {
	public int	ID;
	public int	SeqID;
	public int	Actor;
	public string	Action;
	public string	SubAction;
	public int		Face;
	public int		Emoticon;
	public string	Name;
	public string	Text;
	public string[] TextJob = new string[3];

	public StoryModeData() {}

	public StoryModeData setData( string[] data) {	//데이타 셋	
		ID			= System.Convert.ToInt32(data[ 0]);
		SeqID		= System.Convert.ToInt32(data[ 1]);
		
		// Convert.ToInt32 throws FormatException on an empty string, so the blank case is handled
		// first.
		if(data[2].Length == 0) {			
			Actor	= -1;
		} else {
			Actor	= System.Convert.ToInt32(data[ 2]); 
		}						
		Action		= data[ 3];
		SubAction	= data[ 4];
		// A blank face cell gives 0, not -1 as with Actor.
		if(data[5].Length == 0) {			
			Face	= 0;
		} else {
			Face	= System.Convert.ToInt32(data[ 5]); 
		}	
		if(data[6].Length == 0) {			
			Emoticon	= 0;
		} else {
			Emoticon	= System.Convert.ToInt32(data[ 6]); 
		}
		
		Name		= data[ 7];
		Text		= data[ 8];
		// Three per-job texts from cells 9-11, so a row needs at least 12 cells.
		TextJob[0]	= data[ 9];
		TextJob[1]	= data[ 10];
		TextJob[2]	= data[ 11];
		
		return this;
	}
	
	public StoryModeData setData_Lang( string[] data) {	
		Name		= data[ 7];
		Text		= data[ 8];
		TextJob[0]	= data[ 9];
		TextJob[1]	= data[ 10];
		TextJob[2]	= data[ 11];
		
		return this;
	}

}

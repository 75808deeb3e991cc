using UnityEngine;

/// <summary>
/// Stores a map ID and an integer type from the first two cells.
/// </summary>
public class PvpMapData {
	public int				ID;
	public int				Type;

	public PvpMapData(){}

	public PvpMapData setData( string[] data) {	
		ID					= System.Convert.ToInt32(data[ 0]);
		Type				= System.Convert.ToInt32(data[ 1]);

		return this;
	}

}

using UnityEngine;

/// <summary>
/// Stores an ID and a tip string taken from cell 1 exactly as given.
/// </summary>
public class TipPatchSceneData {
	public int ID;
	public string Tip;

	public TipPatchSceneData() {}

	public TipPatchSceneData setData( string[] data) {	//데이타 셋
		ID					= System.Convert.ToInt32( data[0]);
		Tip					= data[ 1];
		
		return this;
	}
}

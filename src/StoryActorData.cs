using UnityEngine;

/// <summary>
/// Maps an actor ID to a name and a resource string. setData_Lang replaces only Name.
/// </summary>
public class StoryActorData {
	public int ID;
	public string Name;
	public string Res;

	public StoryActorData() {}

	public StoryActorData setData( string[] data) {	//데이타 셋	
		ID				= System.Convert.ToInt32(data[ 0]);
		Name			= data[ 1];
		Res				= data[ 2];		
		return this;
	}
	
	public StoryActorData setData_Lang( string[] data) {		
		Name			= data[ 1];
		return this;
	}
		
}

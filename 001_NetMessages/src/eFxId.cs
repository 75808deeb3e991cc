/// <summary>
/// Story effect ids of the drone objects.
/// </summary>
public enum eFxId
{
	Story_Drone_Land = 981,
	Story_Drone_Break = 982,
}

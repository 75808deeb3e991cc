/// <summary>
/// Base monster states of Raid001; Chase is the character MoveTo.
/// </summary>
public enum CommonState
{
	Chase = 5,
}

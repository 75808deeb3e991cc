/// <summary>
/// Base monster states of Warrior013 and Warrior014.
/// </summary>
public enum eCommonState
{
	Idle = 3,
}

/// <summary>
/// Base monster states of Warrior002 to Warrior004: Idle is the character Idle state and
/// NOT_USE_STANDARD the first id a monster may use for its own states. Passed straight to
/// ChangeState and used in enum initializers, so these are int constants.
/// </summary>
public static class State
{
	public const int Idle = 3;
	public const int NOT_USE_STANDARD = 15;
}

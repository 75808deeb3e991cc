/// <summary>
/// Base monster states of Warrior005, Warrior006 and Warrior008; Chase is the character MoveTo.
/// </summary>
public enum BaseState
{
	Idle = 3,
	Chase = 5,
}

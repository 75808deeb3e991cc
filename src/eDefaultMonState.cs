/// <summary>
/// Base monster states, as Raid004 uses them: Idle is the character Idle state, Max the first id
/// of a monster's own states (Raid004_Monster.eState starts there). Used in an enum initializer,
/// so these are int constants.
/// </summary>
public static class eDefaultMonState
{
	public const int Idle = 3;
	public const int Max = 15;
}

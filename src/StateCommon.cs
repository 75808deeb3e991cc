/// <summary>
/// Hero states the warrior checks: the character Idle state and the hero Attack state
/// (_BaseHero.eState.Attack).
/// </summary>
public static class StateCommon
{
	public enum eStateCommon
	{
		Idle = 3,
		Attack = 16,
	}
}

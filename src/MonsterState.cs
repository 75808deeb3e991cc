/// <summary>
/// Character states the opening tutorial puts its boss in: Show is the advent (entrance) state,
/// GimmickDie the death state of _BaseCharacter.eState. Passed straight to ChangeState, so these
/// are int constants.
/// </summary>
public static class MonsterState
{
	public const int Show = 2;
	public const int GimmickDie = 13;
}

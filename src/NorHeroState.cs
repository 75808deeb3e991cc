/// <summary>
/// Hero states the tutorial and training tower scripts pass straight to ChangeState: Show and Win
/// of _BaseHero.eState (the win pose is held while the training tower cinema waits).
/// </summary>
public static class NorHeroState
{
	public const int TrainingTower_Win_Wait = 26;
	public const int Show = 30;
}

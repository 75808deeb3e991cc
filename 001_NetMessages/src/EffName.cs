/// <summary>
/// Effect ids of the Raid002 dragon.
/// </summary>
public enum EffName
{
	DRY_CAVE_DRAGON_JUMPIN = 971,
	DRY_CAVE_DRAGON_EFF = 972,
}

/// <summary>
/// Effect ids of the Raid002 dragon.
/// </summary>
public enum EffName
{
	// Indexes 263-264 of EffDefine.m_EffSrcPaths (were 971-972, past the end of the table).
	DRY_CAVE_DRAGON_JUMPIN = 263,
	DRY_CAVE_DRAGON_EFF = 264,
}

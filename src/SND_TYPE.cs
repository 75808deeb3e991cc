/// <summary>
/// Sound ids of the 100th-day event, passed straight to SndManager.PlaySnd, so these are int
/// constants.
/// </summary>
public static class SND_TYPE
{
	// Indexes 308-309 of SndDefine.m_SndSrcPaths (were 971-972, past the end of the table).
	public const int CUT_STARTED = 308;
	public const int GACHA_BOXOPEN = 309;
}

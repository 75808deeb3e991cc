/// <summary>
/// Sound ids of the 100th-day event, passed straight to SndManager.PlaySnd, so these are int
/// constants.
/// </summary>
public static class SND_TYPE
{
	public const int CUT_STARTED = 971;
	public const int GACHA_BOXOPEN = 972;
}

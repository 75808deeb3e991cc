/// <summary>
/// Sound ids named after their numbers, passed straight to SndManager.PlaySnd.
/// </summary>
public static class _SndInfo
{
	public const int SND_60 = 60;
	public const int SND_157 = 157;
}

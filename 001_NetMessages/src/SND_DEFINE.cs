/// <summary>
/// Sound ids of the wave bosses in the story cinemas, passed straight to SndManager.PlaySnd, so
/// these are int constants.
/// </summary>
public static class SND_DEFINE
{
	public const int MON_WAVESCREAMER_TAUNT02 = 961;
	public const int MON_WAVESCREAMER_ROAR01 = 962;
	public const int MON_WAVESCREAMER_DESTROY = 963;
	public const int MON_WAVEJUMPER_SLOW01 = 964;
	public const int MON_WAVEJUMPER_JUMP01 = 965;
	public const int MON_WAVEADVENT_SMASH01 = 966;
}

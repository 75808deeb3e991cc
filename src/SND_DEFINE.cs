/// <summary>
/// Sound ids of the wave bosses in the story cinemas, passed straight to SndManager.PlaySnd, so
/// these are int constants.
/// </summary>
public static class SND_DEFINE
{
	// Indexes 302-307 of SndDefine.m_SndSrcPaths (were 961-966, past the end of the table).
	public const int MON_WAVESCREAMER_TAUNT02 = 302;
	public const int MON_WAVESCREAMER_ROAR01 = 303;
	public const int MON_WAVESCREAMER_DESTROY = 304;
	public const int MON_WAVEJUMPER_SLOW01 = 305;
	public const int MON_WAVEJUMPER_JUMP01 = 306;
	public const int MON_WAVEADVENT_SMASH01 = 307;
}

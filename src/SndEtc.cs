/// <summary>
/// Sound ids of the title screen.
/// </summary>
public enum SndEtc
{
	// The tap-to-start sound TitleScene.PushStartBtn plays (was 994, past the end of the table).
	START = 35,
}

/// <summary>
/// Sound ids of the title screen.
/// </summary>
public enum SndEtc
{
	START = 994,
}

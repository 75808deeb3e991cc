/// <summary>
/// Background music ids.
/// </summary>
public enum SndBGM
{
	OPENING = 1,
}

/// <summary>
/// Monster ids of the wave bosses the story cinemas spawn.
/// </summary>
public enum EMonIndex
{
	WaveScreamerRED = 1901,
	WaveJumperRED = 1902,
	WaveAdventRED = 1903,
}

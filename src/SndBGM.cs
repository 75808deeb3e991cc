/// <summary>
/// Background music ids.
/// </summary>
public enum SndBGM
{
	// The title BGM TitleScene plays (179); 1 is a battle sound, not a BGM of the sound bundle.
	OPENING = 179,
}

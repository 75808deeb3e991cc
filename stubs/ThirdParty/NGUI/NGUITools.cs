// Stands in for the NGUI-style UI library's NGUITools: the volume (0 to 1) of the UI's own sounds,
// kept and read back. No UI sound is played.
public static class NGUITools
{
	public static float soundVolume = 1f;
}

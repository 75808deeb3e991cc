/// <summary>
/// General values of the game objects.
/// </summary>
public static class GameDefine
{
	public const int INVALID_ID = -1;

	/// <summary>
	/// Physics layers; event coins are picked up on the battle character layer (9).
	/// </summary>
	public enum eLayerType
	{
		TypeRedEvent = 9,
	}
}

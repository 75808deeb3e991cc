namespace PacketDefinesRelay
{
	/// <summary>
	/// Values of the PvP relay messages.
	/// </summary>
	public class PacketDefinesPvP
	{
		/// <summary>
		/// Game type a PvP game is started with; the server sends it back as the game type, which
		/// the client reads as EnumDefine.GameModeT.
		/// </summary>
		public enum MatchingGameMode
		{
			PVP_PRIVATE = (int)EnumDefine.GameModeT.PVP_PRIVATE,
		}
	}
}

using System;
using System.Text;

/// <summary>
/// Decoding of the game server's HTTP replies (HttpDispatcher.ParsePacket). The reply body is the
/// JSON envelope as UTF-8 bytes written out in Base64; the game-server stand-in encodes what it
/// sends the same way. This plain form uses no secret, so InitKey only prepares the text decoder.
/// </summary>
public static class Crypto
{
	private static Encoding m_TextEncoding = null;

	/// <summary>
	/// Called once from InitScene.InitSystem, before any reply can arrive.
	/// </summary>
	public static void InitKey()
	{
		// Invalid UTF-8 throws instead of turning into replacement characters.
		m_TextEncoding = new UTF8Encoding(false, true);
	}

	/// <summary>
	/// Returns the JSON text of one reply. Text that is not Base64 throws FormatException, which
	/// HttpDispatcher.HttpPacketProcess passes on to its caller.
	/// </summary>
	public static string DecryptData(string data)
	{
		if (m_TextEncoding == null)
		{
			InitKey();
		}

		if (string.IsNullOrEmpty(data))
		{
			return string.Empty;
		}

		return m_TextEncoding.GetString(Convert.FromBase64String(data));
	}
}

/// <summary>
/// Text ids of guild messages.
/// </summary>
public enum eTextGuild
{
	CHAT_NEW_MEMBER = 6601,
}

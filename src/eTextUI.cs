/// <summary>
/// Text ids of the title screen's login and server panels.
/// </summary>
public enum eTextUI
{
	START = 6401,
	idchange,
	cbtlogintitle,
	logintitle,
	GameServerInfo,
}

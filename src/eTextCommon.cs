/// <summary>
/// Text ids of the title screen's status and notice labels.
/// </summary>
public enum eTextCommon
{
	START = 6501,
	CONNECTING,
	COPYRIGHT,
	NOTICE,
	LOGIN,
	Confirm,
	WAITFOR_CONNECT,
	VERSIONCHECKING,
	MAINTENANCE,
	WAITIN,
	WAITFORENTER,
	CHAT_SERVER_CONNECTING,
	WAIT_MOMENT,
}

/// <summary>
/// Text ids of the first-meeting and friend spawn screens.
/// </summary>
public enum CommonTextType
{
	UI_OK = 6301,
	UI_MEETING,
	UI_INVITE,
	UI_DONE_INVITE,
	UI_FRIEND_SPAWN_LIST,
	UI_FRIEND_SPAWN_START,
	UI_FRIEND_SPAWN_NO_FRIEND,
}

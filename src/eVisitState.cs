/// <summary>
/// Why the lobby opened another player's info. The order follows the player-info request kinds
/// the screens send (Guild 1, PVP 2, Team 3, Infinity 4, guild war entry 5, siege 7 and 8);
/// PvpTeam sends (int)Team as its kind.
/// </summary>
public enum eVisitState
{
	Friend = 0,
	Guild,
	PVP,
	Team,
	Infinity,
	GvGEntryRegist,
	GvGEntryReady,
	GvGSiegeReady,
	GvGSiegeProgress,
	PosAdvent,
	FriendSpawn,
}

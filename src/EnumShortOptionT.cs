namespace PROTOCOL.GAME
{
	/// <summary>
	/// Option ids of the mini shop buffs (the OptID column of the mini shop buff table).
	/// </summary>
	public enum EnumShortOptionT
	{
		EXP_UP = 1,
	}
}

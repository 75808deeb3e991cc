/// <summary>
/// Ids of the sound table as the extra tutorial names them.
/// </summary>
public static class Database
{
	public enum GetSound
	{
		BtnPopOpen = 991,
		BtnPopClose = 992,
		ItemEquip = 993,
	}
}

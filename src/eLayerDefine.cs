namespace messages
{
	/// <summary>
	/// Physics layers a wizard bullet may hit: 9 the battle character, 10 the monster, 14 the
	/// dead or annoying player.
	/// </summary>
	public enum eLayerDefine
	{
		Character = 9,
		Monster = 10,
		Mess = 14,
	}
}

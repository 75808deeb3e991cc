using System;
using Xunit;

public class EnumTests
{
	// The game-start answers index the first-entry table (sized by GameModeT.Max) with the room's
	// game mode, so every mode a game can be started in needs a slot below Max.
	[Fact]
	public void EveryGameModeHasItsFirstEntrySlot()
	{
		foreach (EnumDefine.GameModeT mode in Enum.GetValues(typeof(EnumDefine.GameModeT)))
		{
			if (mode == EnumDefine.GameModeT.None || mode == EnumDefine.GameModeT.Max)
				continue;
			PlayerDataManager.SetFirstContentsLogin(mode, true);
			Assert.True(PlayerDataManager.IsFirstContentsLogin(mode), mode.ToString());
		}
	}
}

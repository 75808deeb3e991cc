using UnityEngine;
using Xunit;

// Job 9: daily dungeon (the lobby's special dungeon popup; DailyList 382, DailyStart 378, DailyEnd 379).
public class Job09DailyDungeonTests
{
	// Today's daily dungeon (EventDay's daily events) from the battle menu's special dungeon popup:
	// the raid screen on the daily dungeon, played alone to the result; DailyEnd records the clear
	// and gives the dungeon's drop (DailyDungeonRewardList).
	[Fact]
	public void DailyDungeonPlayedAloneIsCleared()
	{
		int acctid = Game.LogInToLobby().Id;
		Assert.NotEmpty(PlayerDataManager.GetDailyEventList());
		Assert.True(EngineHost.Click("Button_Battle"));
		Assert.True(EngineHost.Click("SubMenu_Button_SpecialDungeon"));
		Assert.True(EngineHost.Click("PF_Popup_SpecialDungeon/Btn_Daily"));

		Job08RaidTests.PlayAloneToTheResultScreen(EnumDefine.GameModeT.DAILY);
		Assert.True(Job08RaidTests.ClearedOnServer(acctid, EnumDefine.GameModeT.DAILY, 1));
		Job08RaidTests.GotTheDrop(acctid, FileManager.findDailyDungeonRewardData(FileManager.findDailyDungeonDataFromId(1).RewardID).ItemDropID[0]);
	}
}

using UnityEngine;
using Xunit;

// Job 10: advent (Popup_SelectEventBattleUI, Popup_AdventQuestListUI, AdventRewardItemUI;
// AdventList 501, AdventStart 502, AdventEnd 503).
public class Job10AdventTests
{
	// The running advent (EventDay's advent events) from the special dungeon popup's advent list:
	// its enter button opens the raid screen on it, played alone to the result; AdventEnd records
	// the clear and gives the advent's drop (AdventRewardList), which the result shows.
	[Fact]
	public void AdventPlayedAloneIsCleared()
	{
		int acctid = Game.LogInToLobby().Id;
		Assert.NotEmpty(PlayerDataManager.GetAdventEventList());
		Assert.True(EngineHost.Click("Button_Battle"));
		Assert.True(EngineHost.Click("SubMenu_Button_SpecialDungeon"));
		Assert.True(EngineHost.Click("PF_Popup_SpecialDungeon/Btn_Advent"));
		Game.RunUntil(() => false, 0.2f);
		Assert.True(EngineHost.Click("PF_AdventQuestList/Btn_Enter"));

		Job08RaidTests.PlayAloneToTheResultScreen(EnumDefine.GameModeT.ADVENT);
		Assert.True(Job08RaidTests.ClearedOnServer(acctid, EnumDefine.GameModeT.ADVENT, 1));
		Job08RaidTests.GotTheDrop(acctid, FileManager.findAdventRewardData(FileManager.findAdventDataFromId(1).RewardID).ItemDropID[0]);
	}
}

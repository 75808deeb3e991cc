using GameServer;
using UnityEngine;
using Xunit;

// Job 8: raid (RaidModeUI, Raid00x bosses; RaidStart 376, RaidEnd 377, RaidList 383).
public class Job08RaidTests
{
	// The lobby's battle menu's raid button opens the raid screen on the first raid; entering it
	// alone makes a room played alone, whose start (RaidStart) loads the raid zone with its boss; the
	// hero on auto play beats the boss (and the rabbits it summons), the closing cinema ends the raid,
	// RaidEnd records the clear on the server and the result screen shows.
	[Fact]
	public void RaidPlayedAloneBeatsTheBoss()
	{
		int acctid = Game.LogInToLobby().Id;
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
		Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_Raid"));
		PlayAloneToTheResultScreen(EnumDefine.GameModeT.RAID);
		Assert.True(ClearedOnServer(acctid, EnumDefine.GameModeT.RAID, 1));
	}

	// From the raid screen (RaidModeUI, raid, daily or advent) on: the room played alone, its start,
	// the battle on auto play with the zone's boss, and the result screen.
	internal static void PlayAloneToTheResultScreen(EnumDefine.GameModeT gameMode)
	{
		Assert.True(EngineHost.Click("PF_RaidUI/Btn_Single"));
		Assert.True(EngineHost.Click("PF_WaitRoom_PartyUI/Btn_GameStart"));

		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count > 0, 10f));
		Assert.Equal(gameMode, PlayerDataManager.GetGameModeT());
		Assert.Contains(ObjectManager.m_Monsters, m => m.GetComponent<_BaseMonster>().GetGrade() == EnumDefine.MonGrade.BOSS);
		// The raid's and the daily dungeon's monsters hit back (their table's MonAttCRT).
		if (gameMode != EnumDefine.GameModeT.ADVENT)
			Assert.All(ObjectManager.m_Monsters, m => Assert.True(m.GetComponent<_BaseMonster>().GetStatusBase(EnumDefine.BaseStatT.ATT) > 0f));
		// The auto play setting is kept between battles (UIManager's pref): turned on when it is off.
		if (!UIManager.IsActiveAutoPlay())
			Assert.True(EngineHost.Click("Button_AutoPlay"));
		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 60f));
		Assert.Empty(ObjectManager.m_Monsters);
	}

	internal static bool ClearedOnServer(int acctid, EnumDefine.GameModeT gameMode, int stageId)
	{
		lock (Program.Sync)
			return DungeonClears.Of(Program.Store.FindById(acctid)).Exists(c => c.GameMode == (int)gameMode && c.Stage == stageId && c.Job == (int)EnumDefine.JobT.WR);
	}
}

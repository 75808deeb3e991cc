using GameServer;
using UnityEngine;
using Xunit;

// Job 8: raid (RaidModeUI, Raid00x bosses; RaidStart 376, RaidEnd 377, RaidList 383).
public class Job08RaidTests
{
	// The lobby's battle menu's raid button opens the raid screen on the first raid; entering it
	// alone makes a room played alone, whose start (RaidStart) loads the raid zone with its boss; the
	// hero on auto play beats the boss (and the rabbits it summons), the closing cinema ends the raid,
	// RaidEnd records the clear on the server and gives the raid's drop (RaidRewardList), which the
	// result screen shows.
	[Fact]
	public void RaidPlayedAloneBeatsTheBoss()
	{
		int acctid = Game.LogInToLobby().Id;
		Assert.True(EngineHost.Click("Panel_UI_02_BaseBottomMenu/Button_Battle"));
		Assert.True(EngineHost.Click("SubBattle/SubMenu_Button_Raid"));
		PlayAloneToTheResultScreen(EnumDefine.GameModeT.RAID);
		Assert.True(ClearedOnServer(acctid, EnumDefine.GameModeT.RAID, 1));
		GotTheDrop(acctid, FileManager.findRaidRewardData(FileManager.findRaidDataFromId(1).RewardID).ItemDropID[0]);
	}

	// From the raid screen (RaidModeUI, raid, daily or advent) on: the room played alone, its start,
	// the battle on auto play with the zone's boss, and the result screen.
	internal static void PlayAloneToTheResultScreen(EnumDefine.GameModeT gameMode)
	{
		Assert.True(EngineHost.Click("PF_RaidUI/Btn_Single"));
		Assert.True(EngineHost.Click("PF_WaitRoom_PartyUI/Btn_GameStart"));

		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count > 0, 10f));
		Assert.Equal(gameMode, PlayerDataManager.GetGameModeT());
		_BaseMonster boss = ObjectManager.m_Monsters.Find(m => m.GetComponent<_BaseMonster>().GetGrade() == EnumDefine.MonGrade.BOSS).GetComponent<_BaseMonster>();
		// The monsters hit back (their table's MonAttCRT); the boss (GlobalRef MHUR's Max times a
		// monster's HP) outlasts the hero's hardest hit (GlobalRef NARAN: the damage as computed).
		Assert.All(ObjectManager.m_Monsters, m => Assert.True(m.GetComponent<_BaseMonster>().GetStatusBase(EnumDefine.BaseStatT.ATT) > 0f));
		BattleCalcHelper.CalcDmg(ObjectManager.m_MyHeroScript, boss, 1.5f, EnumDefine.DmgAttT.None, 0f, EnumDefine.AttackerType.HeroAttack);
		Assert.InRange(BattleCalcHelper.GetDMG() + BattleCalcHelper.GetADMG_Normal(), 3, (int)boss.GetStatusBase(EnumDefine.BaseStatT.MHP) - 1);
		// The auto play setting is kept between battles (UIManager's pref): turned on when it is off.
		if (!UIManager.IsActiveAutoPlay())
			Assert.True(EngineHost.Click("Button_AutoPlay"));
		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 60f));
		Assert.Empty(ObjectManager.m_Monsters);
	}

	// The clear's drop (its reward list's first item, at 100%) on the result screen and on the account.
	internal static void GotTheDrop(int acctid, int drop)
	{
		Assert.Equal(1, BattleManager.GetResultRewardItemNum());
		Assert.Equal(drop, BattleManager.GetResultRewardItem(0).GetId());
		lock (Program.Sync)
			Assert.Contains(Program.Store.FindById(acctid).Items, i => i.Code == drop);
	}

	internal static bool ClearedOnServer(int acctid, EnumDefine.GameModeT gameMode, int stageId)
	{
		lock (Program.Sync)
			return DungeonClears.Of(Program.Store.FindById(acctid)).Exists(c => c.GameMode == (int)gameMode && c.Stage == stageId && c.Job == (int)EnumDefine.JobT.WR);
	}
}

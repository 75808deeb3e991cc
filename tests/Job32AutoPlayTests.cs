using UnityEngine;
using Xunit;

// Job 32: auto play (AutoPlayBtn, UIManager's saved setting).
public class Job32AutoPlayTests
{
	// With auto play off the hero stands still and the monsters stay; the battle's auto play
	// button wakes the hero's AI, which clears the stage, and the setting is kept for next time.
	[Fact]
	public void AutoPlayButtonMakesTheHeroFight()
	{
		Job07StageBattleTests.OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));

		float start = Time.time;
		Game.RunUntil(() => Time.time - start > 5f, 10f);
		Assert.Equal(3, ObjectManager.m_Monsters.Count);

		Assert.True(EngineHost.Click("Button_AutoPlay"));
		Assert.True(UIManager.IsActiveAutoPlay());
		Assert.True(Game.RunUntil(() => GameObject.Find("Panel_UI_12_Result") != null, 60f));
		Assert.Empty(ObjectManager.m_Monsters);
	}

	// Auto retry, open once stage 1-1 is cleared (OpenModeData 31): switched on in the wait room for
	// the stage's gold (StageData AutoGold), the macro then plays on its own: start, friend list,
	// battle on auto play, result, retry through the lobby back into the wait room and the next
	// battle. The battle's auto retry switch stops it.
	[Fact]
	public void AutoRetryReplaysTheStageUntilStopped()
	{
		int loads = 0;
		System.Action<string> count = name => { if (name == "04_GameScene") ++loads; };
		Job07StageBattleTests.OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
		UIManager.SetAutoPlayEnable(false);
		int gold = PlayerDataManager.GetGold();
		int price = FileManager.findStageDataFromId(1, true).AutoGold;
		Assert.True(price > 0);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/AutoRetry/Btn_AutoRetry"));
		Assert.True(EngineHost.Click("PF_PopUpSmallSelUI/Btn_OK"));
		Assert.True(AutoRetryMacro.Instance.IsRunning());
		Assert.Equal(gold - price, PlayerDataManager.GetGold());

		EngineHost.SceneLoaded += count;
		try
		{
			Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
			Assert.True(Game.RunUntil(() => loads == 2 && ObjectManager.m_Monsters.Count == 3, 90f));
		}
		finally
		{
			EngineHost.SceneLoaded -= count;
		}
		Assert.True(UIManager.IsActiveAutoPlay());
		// The server took the price on the macro's first start (stage 1's monsters drop no gold, so
		// the gold the second start answers with is the first battle's less the price).
		Assert.Equal(gold - price, PlayerDataManager.GetGold());

		Assert.True(EngineHost.Click("UI Root/Camera/Anchor(TopRight)/AutoRetry/Btn_Macro"));
		Assert.True(EngineHost.Click("UI Root/Camera/Anchor(TopRight)/AutoRetry/Options/Btn_AutoRetry"));
		Assert.True(EngineHost.Click("PF_PopUpSmallSelUI/Btn_OK"));
		Assert.False(AutoRetryMacro.Instance.IsRunning());
	}
}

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
}

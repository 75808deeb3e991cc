using UnityEngine;
using Xunit;

public class BattleTests
{
	// In stage 1-1 (entered as job 7's tests enter it, auto play off), the warrior's first attack
	// landing on one of the zone's monsters (WarriorCtrl.OnAttackHit -> SendObjMsgHelper.SendMsg_Attacked)
	// lowers its HP by what BattleCalcHelper computed for that hit (damage and attack-type damage);
	// a timed debuff sent to the monster and a timed buff sent to the hero (SendMsg_Debuff,
	// SendMsg_Buff) hold for their time and are gone once the frames have run it down.
	[Fact]
	public void HitLowersHpByTheCalculatedDamageAndTimedEffectsEnd()
	{
		Job07StageBattleTests.OpenWaitRoomOfClearedStage(EnumDefine.JobT.WR, 1);
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));
		_BaseHero hero = ObjectManager.m_MyHeroScript;
		_BaseMonster monster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();

		float hp = monster.GetStatusBase(EnumDefine.BaseStatT.Min);
		CtrlManager.m_MyHeroCtrl.GetComponent<WarriorCtrl>().OnAttackHit(0, monster);
		int hit = BattleCalcHelper.GetDMG() + BattleCalcHelper.GetADMG_Normal();
		Assert.True(hit > 0 || BattleCalcHelper.IsDOG());
		Assert.Equal(Mathf.Max(0f, hp - hit), monster.GetStatusBase(EnumDefine.BaseStatT.Min));

		SendObjMsgHelper.SendMsg_Debuff(monster.GetName(), hero.GetName(), (int)EnumDefine.DebuffT.NMB, 1f, 0f, 0f, false);
		SendObjMsgHelper.SendMsg_Buff(hero.GetName(), hero.GetName(), (int)EnumDefine.BuffT.ATTUP, 1f, 10f, 0f);
		float start = Time.time;
		Game.RunUntil(() => Time.time - start >= 0.9f);
		Assert.True(monster.HasDebuff(EnumDefine.DebuffT.NMB));
		Assert.True(hero.HasBuff(EnumDefine.BuffT.ATTUP));
		Assert.True(Game.RunUntil(() => !monster.HasDebuff(EnumDefine.DebuffT.NMB) && !hero.HasBuff(EnumDefine.BuffT.ATTUP)));
		Assert.InRange(Time.time - start, 0.95f, 1.1f);
	}
}

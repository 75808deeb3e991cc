using UnityEngine;
using Xunit;

public class BattleTests
{
	// A timed debuff that reaches a monster stays on it for its time and is gone once the monster's
	// own frame updates have run that time down. The monster is built as its prefab would be and
	// the message handed to it as ObjMsgRouter does (the stand-in has no monster prefabs or pools
	// for ObjectManager.IssueMon yet).
	[Fact]
	public void DebuffEndsAfterItsTime()
	{
		Game.Start();
		_BaseMonster monster = null;
		Game.LoadScene(() =>
		{
			GameObject go = new GameObject("Monster_1");
			go.AddComponent<CapsuleCollider>();
			monster = go.AddComponent<_BaseMonster>();
			monster.m_MoveHitTimes = new float[0];
		});
		monster.Init(1);
		monster.SetGrade(EnumDefine.MonGrade.NORMAL);

		Debuff_MsgData debuff = new Debuff_MsgData();
		debuff.cmd = (int)eCmd.Debuff;
		debuff.receiver = "Monster_1";
		debuff.debuffId = (int)EnumDefine.DebuffT.NMB;
		debuff.time = 1f;
		monster.OnObjMsg(eCmd.Debuff, debuff);

		float start = Time.time;
		Game.RunUntil(() => Time.time - start >= 0.9f);
		Assert.True(monster.HasDebuff(EnumDefine.DebuffT.NMB));
		Assert.True(Game.RunUntil(() => !monster.HasDebuff(EnumDefine.DebuffT.NMB)));
		Assert.InRange(Time.time - start, 0.95f, 1.1f);
	}
}

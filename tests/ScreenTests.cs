using GameServer;
using Xunit;

public class ScreenTests
{
	// The stage screens open a stage by CommonHelper.IsClearStage over the clear records that
	// WaitFor_StageList keeps in PlayerDataManager from the server's stage list.
	[Fact]
	public void StageListReplyDecidesWhichStagesAreCleared()
	{
		int acctid = Game.LogIn(EnumDefine.JobT.WR);
		lock (Program.Sync)
		{
			Account account = Program.Store.FindById(acctid);
			account.GetStage((int)EnumDefine.JobT.WR, 1).NormalRank = (int)EnumDefine.StageRankT.A;
			account.GetStage((int)EnumDefine.JobT.WR, 2).TimeAttackRank = (int)EnumDefine.StageRankT.D;
		}

		HttpSendHelper.Instance.SendMsg_StageList();

		Assert.True(Game.RunUntil(() => CommonHelper.IsClearStage(EnumDefine.JobT.WR, 1)));
		Assert.True(CommonHelper.IsClearStage(EnumDefine.JobT.WR, 2));
		Assert.False(CommonHelper.IsClearStage(EnumDefine.StageClearT.NORMAL, EnumDefine.JobT.WR, 2));
		Assert.False(CommonHelper.IsClearStage(EnumDefine.JobT.WR, 3));
		Assert.False(CommonHelper.IsClearStage(EnumDefine.JobT.AC, 1));
	}
}

using System;
using System.Net;
using Xunit;

public class DataTests
{
	// Start-up loads every shipped table without a missing file or a row its setData rejects; the
	// title screen takes the server addresses from row 1; the stage list finds a stage by
	// difficulty, chapter and stage, and the stage that opens it by id (SelectStageExUI).
	[Fact]
	public void TablesGiveTheLoopbackServerAndTheStageRows()
	{
		Game.Start();
		Assert.DoesNotMatch("Not Found Table|Table Row Error", Game.StartErrors);

		ServerAddressData server = FileManager.findServerAddressData(1);
		Assert.True(IPAddress.IsLoopback(IPAddress.Parse(new Uri(server.Http).Host)));
		foreach (string ip in new[] { server.ChatIP, server.TownIP, server.PvPIP, server.PartyIP })
			Assert.True(IPAddress.IsLoopback(IPAddress.Parse(ip)), ip);

		StageData second = FileManager.findStageData(EnumDefine.StageDifT.EASY, 1, 2);
		StageData opener = FileManager.findStageDataFromId(second.OpenStageID);
		Assert.Equal(EnumDefine.StageDifT.EASY, opener.StageDifT);
		Assert.Equal(1, opener.Chapter);
		Assert.Equal(1, opener.Stage);
	}
}

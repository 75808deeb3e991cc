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

	// Levels, gold and skill values are kept encoded in memory (AhHelper); each must decode to
	// itself, also after a battle scene's start picks a new mask for floats (Reset).
	[Fact]
	public void EncodedValuesDecodeToThemselves()
	{
		int[] ints = { 0, 1, -1, 123456789, int.MinValue, int.MaxValue };
		float[] floats = { 0f, 1.5f, -2.25f, 1e-7f, float.MaxValue };
		int[] encodedInts = Array.ConvertAll(ints, AhHelper.XEncInt);
		string[] encodedFloats = Array.ConvertAll(floats, AhHelper.EncFloat);
		AhHelper.Reset();

		for (int i = 0; i < ints.Length; ++i)
		{
			Assert.Equal(ints[i], AhHelper.XDecToInt(encodedInts[i]));
			Assert.Equal(ints[i], AhHelper.XDecToInt(AhHelper.XEncInt(ints[i])));
		}
		for (int i = 0; i < floats.Length; ++i)
		{
			Assert.Equal(floats[i], AhHelper.DecToFloat(encodedFloats[i]));
			Assert.Equal(floats[i], AhHelper.DecToFloat(AhHelper.EncFloat(floats[i])));
		}
	}
}

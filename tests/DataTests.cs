using System;
using System.Globalization;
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

	// The archer's and the wizard's skill trees and the warrior's 10301/10401 give each level a skill
	// that SkillDefine built from the level's row (ActiveSkillBtn.SetSkillInfo and the skill screen
	// look it up so): with no info the skill button does nothing.
	[Fact]
	public void ArcherWizardAndWarriorTreesResolveTheirSkillInfo()
	{
		Game.Start();
		foreach (var (jobT, treeId) in new[] { (EnumDefine.JobT.AC, 20001), (EnumDefine.JobT.AC, 20101), (EnumDefine.JobT.AC, 20201), (EnumDefine.JobT.AC, 20301), (EnumDefine.JobT.AC, 20401), (EnumDefine.JobT.WZ, 30001), (EnumDefine.JobT.WZ, 30101), (EnumDefine.JobT.WZ, 30201), (EnumDefine.JobT.WZ, 30301), (EnumDefine.JobT.WZ, 30401), (EnumDefine.JobT.WR, 10301), (EnumDefine.JobT.WR, 10401) })
		{
			for (int lv = 1; lv <= 10; ++lv)
			{
				SkillBaseData row = FileManager.findSkillBaseFromId(FileManager.GetSkillBaseID(jobT, treeId, lv));
				SkillDefine.BaseActiveSkillInfo info = SkillDefine.FindActiveSkillInfo(row.EnumID, lv);
				Assert.True(info != null && info.GetMPCost() > 0f && info.GetCollTime() > 0f, treeId + " lv " + lv);
			}
		}
	}

	// On a device whose culture writes decimals with a comma, a table's dot decimals keep their
	// value: the post-advent power level 1 raises ATT by 1.1 and DEF by 1.05 (PosAdventPowerData).
	[Fact]
	public void TablesKeepTheirDecimalsUnderACommaCulture()
	{
		Game.Start();
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			BaseTraits<PosAdventPowerData> power = new BaseTraits<PosAdventPowerData>();
			power.LoadFile("data/PosAdventPowerData");
			PosAdventPowerData level = power.m_List.Find(x => x.ID == 1);
			Assert.Equal(1.1f, level.ATTRate);
			Assert.Equal(1.05f, level.DEFRate);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}
}

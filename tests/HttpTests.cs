using GameServer;
using Xunit;

public class HttpTests
{
	// A guest sign-up goes to the server stand-in over HTTP; its reply reaches WaitFor_CreateAccount,
	// which keeps the new account id in the prefs and the player data and asks for a nickname.
	[Fact]
	public void CreateAccountReplyKeepsTheNewAccount()
	{
		Game.StartServer();
		// The tests' own scene, so no scene script of an earlier test takes part.
		Game.LoadScene((System.Action)null);
		TitleScene.ReserveProcess(TitleScene.eProcess.ACCOUNT);
		HttpSendHelper.Instance.SendMsg_CreateAccount("tests-create-account");

		Assert.True(Game.RunUntil(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.NICKNAME));
		int acctid = Program.Store.FindByKey("tests-create-account").Id;
		Assert.Equal(acctid, SPlayerPrefs.GetInt("acctid"));
		Assert.Equal(acctid, PlayerDataManager.GetAccountID());
	}

	// HttpDispatcher hands a reply to its handler only when its status is 200: a nickname in use
	// (408) shows its message (text 132) and leaves the player without it and the title screen
	// where it was; a free one is taken.
	[Fact]
	public void FailureStatusReachesNoHandler()
	{
		Game.StartServer();
		// The tests' own scene: no scene script of an earlier test takes part, the shared popups
		// are hidden.
		Game.LoadScene((System.Action)null);
		lock (Program.Sync)
			Program.Store.Create("tests-nickname-holder").Nickname = "TakenName";
		TitleScene.ReserveProcess(TitleScene.eProcess.ACCOUNT);
		HttpSendHelper.Instance.SendMsg_CreateAccount("tests-nickname");
		Assert.True(Game.RunUntil(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.NICKNAME));
		int acctid = SPlayerPrefs.GetInt("acctid");

		HttpSendHelper.Instance.SendMsg_CreateNickName(acctid, "TakenName", GeneralDefine.m_PlatformT, GeneralDefine.m_MarketT, string.Empty);
		// The failure's popup, not the handler (the reply singleton NetMessageCoder.Instance is
		// overwritten by any later reply, so it is not what is waited on).
		PopUpSmallOkUI popup = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk).GetComponent<PopUpSmallOkUI>();
		Assert.True(Game.RunUntil(() => popup.gameObject.activeSelf));
		TextData taken = FileManager.findTextDataFromId(132);
		Assert.Equal(taken == null ? "132" : string.Format(taken.desc, 408), popup.m_LabelContent.text);
		Assert.Equal(TitleScene.eProcess.NICKNAME, TitleScene.GetReserveProcess());
		Assert.NotEqual("TakenName", PlayerDataManager.GetNickName());

		HttpSendHelper.Instance.SendMsg_CreateNickName(acctid, "FreeName", GeneralDefine.m_PlatformT, GeneralDefine.m_MarketT, string.Empty);
		Assert.True(Game.RunUntil(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.ANNOUNCE));
		Assert.Equal("FreeName", PlayerDataManager.GetNickName());
		Assert.Equal("FreeName", SPlayerPrefs.GetString("nickname"));
	}
}

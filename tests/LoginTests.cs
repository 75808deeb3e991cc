using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class LoginTests
{
	// A new install's guest path, driven by the host's input file (stubs/Player/login.steps) through
	// the game's own code against the server stand-in: title, terms, guest login, the nickname
	// warning for an empty name (no request sent), the tutorial battle, character creation, the
	// login list chain and chat, the lobby with the new account. Then a second start with the same
	// PlayerPrefs logs straight in from the title tap.
	[Fact]
	public void NewGuestReachesTheLobbyAndLogsStraightInAgain()
	{
		// The title takes the server from row 1 of the address table (TitleScene.CheckSelectServer),
		// which Game.StartServer points where this run's server listens.
		Game.StartServer();
		CloseGame();
		// A new install on a phone this server has not seen (the guest account goes by the device
		// id, which other tests of this run may have used): no saved prefs, no account in memory.
		PlayerPrefs.DeleteAll();
		InitScene.m_UUID = "login-test-" + Guid.NewGuid().ToString("N");
		PlayerDataManager.SetAccountID(0);
		InputSteps.AddFile(Path.Combine(RepositoryFolder(), "stubs", "Player", "login.steps"));

		ResetScene.LoadLevel("01_LogoScene", false);
		Assert.True(Play(() => InputSteps.Next == "click UI Root/Camera/PF_PopUpSmallOkUI/Btn_OK", 30f), "waiting at: " + InputSteps.Next);
		Assert.NotNull(EngineHost.Find("UI Root/Camera/PF_PopUpSmallOkUI"));
		Assert.Equal((int)Command.AuthJalvaZa, NetworkCheckManager.PacketCmd);

		Assert.True(Play(() => InputSteps.QuitStep, 120f), "waiting at: " + InputSteps.Next);
		Assert.Equal("03_LobbyScene", Application.loadedLevelName);
		int acctid = PlayerDataManager.GetAccountID();
		Assert.Equal(acctid, SPlayerPrefs.GetInt("acctid"));
		Assert.Equal("Guest01", PlayerDataManager.GetNickName());
		Assert.Equal(EnumDefine.JobT.WR, PlayerDataManager.GetActiveJobT());
		Assert.True(PlayerDataManager.GetHeroInfo(EnumDefine.JobT.WR).m_bEnable);
		GameServer.Account account = GameServer.Program.Store.FindById(acctid);
		Assert.Equal("Guest01", account.Nickname);
		Assert.Single(account.Characters);

		// The game is closed (PlayerPrefs are kept) and started again from the logo.
		bool askedAgain = false;
		CloseGame();
		ResetScene.LoadLevel("01_LogoScene", false);
		Assert.True(Play(() => EngineHost.Click("UI Root/Camera/PushStartRect"), 30f));
		Assert.True(Play(() =>
		{
			askedAgain |= TitleScene.GetReserveProcess() == TitleScene.eProcess.POPUP_STIPULATION || TitleScene.GetReserveProcess() == TitleScene.eProcess.NICKNAME;
			return Application.loadedLevelName == "03_LobbyScene";
		}, 30f));
		Assert.False(askedAgain);
		Assert.Equal(acctid, PlayerDataManager.GetAccountID());
		Assert.Single(account.Characters);
	}

	// Job 2: while the servers are closed for maintenance, the title's tap asks the network status
	// (NetworkStatus), whose answer opens the game's maintenance notice; nothing more is sent (no
	// version check, no account). When the server holds a newer app version than the game's (15),
	// the Version answer's status opens the update notice before any account is asked for. The
	// notice's OK closes the game.
	[Theory]
	[InlineData(true, 0, Command.NetworkStatus)]
	[InlineData(false, 16, Command.Version)]
	public void MaintenanceOrUpdateNoticeStopsTheTitle(bool maintenance, int serverVersion, Command lastAsked)
	{
		Game.StartServer();
		GameServer.Program.Maintenance = maintenance;
		GameServer.Program.AppVersion = serverVersion;
		try
		{
			Game.LoadScene("01_LogoScene");
			Assert.True(Game.RunUntil(() => EngineHost.Click("UI Root/Camera/PushStartRect"), 30f));
			GameObject notice = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk);
			Assert.True(Game.RunUntil(() => notice.activeSelf));
			Game.RunUntil(() => false, 0.5f);
			Assert.Equal((int)lastAsked, NetworkCheckManager.PacketCmd);

			Assert.True(EngineHost.Click(notice.name + "/Btn_OK"));
			Assert.True(EngineHost.QuitRequested);
		}
		finally
		{
			GameServer.Program.Maintenance = false;
			GameServer.Program.AppVersion = 0;
		}
	}

	// Job 2: the title's notice button opens the shared news notice and hides itself; the notice's
	// close button brings it back (TitleScene.NoticeClose).
	[Fact]
	public void TitleNoticeButtonOpensTheNewsNoticeAndItsCloseBringsTheButtonBack()
	{
		Game.StartServer();
		Game.LoadScene("01_LogoScene");
		Assert.True(Game.RunUntil(() => EngineHost.Click("UI Root/Camera/Btn_Notice"), 30f));
		GameObject notice = EngineHost.Find("UI Root/Camera/PF_Popup_NoticeUI_Global");
		Assert.NotNull(notice);
		Assert.Null(EngineHost.Find("UI Root/Camera/Btn_Notice"));

		Assert.True(EngineHost.Click("UI Root/Camera/PF_Popup_NoticeUI_Global/Btn_Close"));
		Assert.False(notice.activeSelf);
		Assert.NotNull(EngineHost.Find("UI Root/Camera/Btn_Notice"));
	}

	// Job 3 with Kakao sign-in: a sign-up the service refuses with a body that is not JSON shows the
	// error popup, and a profile without image fields still takes the new user on to the game
	// server (AuthJalvaZa) and its nickname step.
	[Fact]
	public void KakaoSignUpErrorAndProfileWithoutImagesGoOnToTheNickname()
	{
		Game.StartServer();
		Game.LoadScene((Action)null);
		KakaoApi.Start(q => q.StartsWith("/v1/user/signup") ? Tuple.Create(500, "Internal Server Error")
			: Tuple.Create(200, "{\"id\":7,\"uuid\":\"kakao-" + Guid.NewGuid().ToString("N") + "\",\"remaining_invite_count\":30,\"remaining_group_msg_count\":10,\"properties\":{\"nickname\":\"K\"}}"));
		TitleScene.ReserveProcess(TitleScene.eProcess.ACCOUNT);
		KakaoManager.Instance.onSignedUpResult("false");
		Assert.True(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk).activeSelf);
		Assert.Equal((int)Command.AuthJalvaZa, NetworkCheckManager.PacketCmd);
		Assert.True(Game.RunUntil(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.NICKNAME));
	}

	// What closing the game does to what it keeps across scenes (the scenes' OnApplicationQuit,
	// GameScene.cs:1786): the login flag is dropped and the chat socket closed.
	static void CloseGame()
	{
		EngineHost.Quit();
		PlayerDataManager.SetRecvLoginPacket(false);
		TcpChatNetworks.Instance.Disconnect();
	}

	static double s_Played;

	// Frames of 1/30 s with the host's input steps until done() holds or the real-time limit passes.
	static bool Play(Func<bool> done, float seconds)
	{
		return Game.RunUntil(() =>
		{
			s_Played += 1f / 30f;
			InputSteps.Run(s_Played);
			return done();
		}, seconds);
	}

	static string RepositoryFolder([CallerFilePath] string thisFile = null)
	{
		return Path.GetDirectoryName(Path.GetDirectoryName(thisFile));
	}
}

using System;
using System.Net;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

public class HttpTests
{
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

	// HttpClient.Fail: a request that gets no answer (nothing listens on the server's port) shows
	// the game's network error popup, whose OK takes the player back to the logo scene.
	[Fact]
	public void UnreachableServerShowsTheNetworkErrorAndGoesBackToTheLogo()
	{
		Game.StartServer();
		Game.LoadScene((Action)null);
		string server = NetworkHelper.httpip_;
		UriBuilder closed = new UriBuilder(server);
		// A port of the server's host that was free a moment ago.
		TcpListener probe = new TcpListener(IPAddress.Parse(closed.Host), 0);
		probe.Start();
		closed.Port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		PopUpSmallOkUI popup = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk).GetComponent<PopUpSmallOkUI>();
		try
		{
			NetworkHelper.httpip_ = closed.Uri.ToString();
			HttpSendHelper.Instance.SendMsg_Version(0);
			Assert.True(Game.RunUntil(() => popup.gameObject.activeSelf, 15f));
		}
		finally
		{
			NetworkHelper.httpip_ = server;
		}

		Assert.True(EngineHost.Click(popup.name + "/Btn_OK"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "01_LogoScene"));
	}
}

// What every test shares. The engine stand-in is one per process (static), so the tests run one at a
// time. Game.Start() starts the game as the host does: the host's scenes (stubs/Player HostScenes),
// 00_InitScene with its InitScene script, whose start-up loads the tables (FileManager.init in
// InitSystem_Next) and the managers; then what the patch scene does (UIManager.Init_BundleUI) in the
// tests' own scene (the UI camera only), so the init scene does not move on to the logo.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	/// <summary>
	/// What the engine and the game wrote as errors while the game started.
	/// </summary>
	public static string StartErrors;

	static bool s_Started;
	static bool s_ServerStarted;
	static Action s_SceneBuild;
	static int s_Accounts;

	/// <summary>
	/// Starts the game once per test run, with PlayerPrefs in a new temporary folder and the
	/// repository's Resources folder.
	/// </summary>
	public static void Start()
	{
		if (s_Started)
			return;
		s_Started = true;

		EngineHost.PlayerPrefsFolder = Path.Combine(Path.GetTempPath(), "tests-prefs-" + Guid.NewGuid().ToString("N"));
		EngineHost.ResourcesFolder = Path.Combine(RepositoryFolder(), "001_NetMessages", "Resources");
		HostScenes.Register();
		EngineHost.RegisterScene("Tests", () =>
		{
			GameObject root = new GameObject("UI Root");
			EngineHost.AddComponent(root, "UIRoot");
			GameObject camera = new GameObject("Camera");
			camera.transform.parent = root.transform;
			EngineHost.AddComponent(camera, "Camera");
			EngineHost.AddComponent(camera, "UICamera");
			if (s_SceneBuild != null)
				s_SceneBuild();
		});

		TextWriter error = Console.Error;
		StringWriter captured = new StringWriter();
		Console.SetError(captured);
		EngineHost.LoadScene("00_InitScene");
		// InitScene's start-up ends by keeping the network check object across scenes.
		bool started = RunUntil(() => EngineHost.Find("_NetworkCheckManager") != null, 10f);
		Console.SetError(error);
		StartErrors = captured.ToString();
		if (!started)
			throw new InvalidOperationException("the init scene did not finish its start-up");

		LoadScene((Action)null);
		UIManager.Init_BundleUI();
	}

	/// <summary>
	/// Switches to a scene of the host's table ("03_LobbyScene"...) as the game does
	/// (ResetScene.LoadLevel); returns once it is built, before its scripts' Start.
	/// </summary>
	public static void LoadScene(string name)
	{
		Start();
		ResetScene.LoadLevel(name, false);
		EngineHost.RunFrame(1f / 30f);
	}

	/// <summary>
	/// Switches to a new test scene: the UI camera, with the shared panels attached as every scene
	/// does, and what build makes. As in any scene, its scripts' unset serialized references get
	/// blank placeholders once build returns.
	/// </summary>
	public static void LoadScene(Action build)
	{
		Start();
		s_SceneBuild = build;
		LoadScene("Tests");
		UIManager.AttachCommonUIAll(EngineHost.Find("UI Root/Camera"));
	}

	/// <summary>
	/// Starts the game and the game-server stand-in in this process on the ports of the shipped
	/// ServerAddressData row 1 (each one that another run's server holds is moved to a free port),
	/// and points the game at it as the title screen does with server select off
	/// (TitleScene.CheckSelectServer).
	/// </summary>
	public static void StartServer()
	{
		Start();
		if (s_ServerStarted)
			return;

		ServerAddressData address = FileManager.findServerAddressData(1);
		Uri http = new Uri(address.Http);
		Dictionary<string, int> ports = new Dictionary<string, int>();
		ports["http"] = FreeOrOther(http.Host, http.Port);
		ports["chat"] = FreeOrOther(address.ChatIP, address.ChatPort);
		ports["town"] = FreeOrOther(address.TownIP, address.TownPort);
		ports["pvp"] = FreeOrOther(address.PvPIP, address.PvPPort);
		ports["party"] = FreeOrOther(address.PartyIP, address.PartyPort);
		GameServer.Program.Start(Path.Combine(EngineHost.ResourcesFolder, "data", "ServerAddressData.txt"), 1, ports);
		s_ServerStarted = true;

		UriBuilder httpMoved = new UriBuilder(http);
		httpMoved.Port = ports["http"];
		NetworkHelper.httpip_ = httpMoved.Uri.ToString();
		NetworkHelper.tcpip_ = address.PartyIP;
		NetworkHelper.tcpport_ = ports["party"];
		NetworkHelper.tcpipchat_ = address.ChatIP;
		NetworkHelper.tcpchatport_ = ports["chat"];
		NetworkHelper.tcpippvp_ = address.PvPIP;
		NetworkHelper.tcppvpport_ = ports["pvp"];
		NetworkHelper.tcpiptown_ = address.TownIP;
		NetworkHelper.tcpporttown_ = ports["town"];
	}

	/// <summary>
	/// Makes a new guest account with a hero of that job and logs it in, as the title screen's
	/// guest path does: version check, CreateAccount, CreateNickName, ChoiceCharacter, whose reply
	/// sends Login, whose reply starts the login list chain (StageList ... PostBoxList). Returns the
	/// account id once the chain's last reply is handled, with PlayerDataManager holding the account.
	/// </summary>
	public static int LogIn(EnumDefine.JobT job = EnumDefine.JobT.WR)
	{
		StartServer();
		int number = ++s_Accounts;

		TitleScene.ReserveProcess(TitleScene.eProcess.VERSIONCHECK);
		HttpSendHelper.Instance.SendMsg_Version(0);
		Expect(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.PATCH, "Version");
		HttpSendHelper.Instance.SendMsg_CreateAccount("tests-guest-" + number);
		Expect(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.NICKNAME, "CreateAccount");
		int acctid = SPlayerPrefs.GetInt("acctid");
		HttpSendHelper.Instance.SendMsg_CreateNickName(acctid, "Tester" + number, GeneralDefine.m_PlatformT, GeneralDefine.m_MarketT, string.Empty);
		Expect(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.ANNOUNCE, "CreateNickName");

		// The chain's last reply (WaitFor_PostBoxList) rebuilds the mail list, which drops this mark.
		MailBoxUI.GetMailList().Add(null);
		HttpSendHelper.Instance.SendMsg_ChoiceCharacter(acctid, (int)job, 1, 1);
		Expect(() => !MailBoxUI.GetMailList().Contains(null), "the login list chain");
		return acctid;
	}

	/// <summary>
	/// Runs frames of 1/30 s of game time until done() holds or the real-time limit has passed;
	/// true when done() held.
	/// </summary>
	public static bool RunUntil(Func<bool> done, float seconds = 5f)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			if (clock.Elapsed.TotalSeconds > seconds)
				return false;
			EngineHost.RunFrame(1f / 30f);
			Thread.Sleep(1);
		}
		return true;
	}

	static void Expect(Func<bool> done, string step)
	{
		if (!RunUntil(done, 10f))
			throw new InvalidOperationException("LogIn: no answer to " + step);
	}

	static int FreeOrOther(string host, int port)
	{
		TcpListener probe = new TcpListener(IPAddress.Parse(host), port);
		try
		{
			probe.Start();
		}
		catch (SocketException)
		{
			probe = new TcpListener(IPAddress.Parse(host), 0);
			probe.Start();
		}
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	static string RepositoryFolder([CallerFilePath] string thisFile = null)
	{
		return Path.GetDirectoryName(Path.GetDirectoryName(thisFile));
	}
}

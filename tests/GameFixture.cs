// What every test shares. The engine stand-in is one per process (static), so the tests run one at a
// time. Game.Start() starts the game as the host does: the host's scenes (stubs/Player HostScenes),
// 00_InitScene with its InitScene script, whose start-up loads the tables (FileManager.init in
// InitSystem_Next) and the managers; then what the patch scene does (PatchScene: the patch address,
// UIManager.Init_BundleUI, ObjectManager.LoadBattleEffSources, UIManager.LoadGeneralPrefabRes) in the
// tests' own scene (the UI camera only), so the init scene does not move on to the logo.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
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
	static float s_SceneLoadedAt = -1f;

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
		EngineHost.ResourcesFolder = Path.Combine(RepositoryFolder(), "Resources");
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

		EngineHost.SceneLoaded += delegate { s_SceneLoadedAt = Time.time; };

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
		NetworkHelper.patchUrl = NetworkHelper.cdnUrlStr;
		UIManager.Init_BundleUI();
		ObjectManager.LoadBattleEffSources();
		UIManager.LoadGeneralPrefabRes();
	}

	/// <summary>
	/// Switches to a scene of the host's table ("03_LobbyScene"...) as the game does
	/// (ResetScene.LoadLevel); returns once it is built, before its scripts' Start.
	/// </summary>
	public static void LoadScene(string name)
	{
		Start();
		// A scene loaded at the end of the last frame (by the game or by LoadScene) gets its first
		// frame before it is left, as every scene does in the game: its scripts' Start would
		// otherwise run in the frame that ends with the switch, and one that attaches the shared
		// panels to its UI camera (UIManager.AttachCommonUIAll, after ResetScene's MoveRoot) would
		// take them down with it.
		for (int i = 0; i < 10 && Time.time == s_SceneLoadedAt; ++i)
			EngineHost.RunFrame(1f / 30f);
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
	/// points row 1 at where it listens (the title screen reads the row: TitleScene.CheckSelectServer)
	/// and the game at it as the title screen does with server select off.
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

		address.Http = NetworkHelper.httpip_;
		address.ChatPort = ports["chat"];
		address.TownPort = ports["town"];
		address.PvPPort = ports["pvp"];
		address.PartyPort = ports["party"];
	}

	/// <summary>
	/// Makes a new guest account with a hero of that job and logs it in, as a new start of the game
	/// and the title screen's guest path do: in the tests' own scene (so no scene of an earlier test
	/// takes part), with the game's sockets closed (an earlier test's town, party or PvP socket
	/// would still speak for its account) and no login yet, then version check, CreateAccount,
	/// CreateNickName, ChoiceCharacter, whose reply sends Login, whose reply starts the login list
	/// chain (StageList ... PostBoxList, FriendList, which connects the chat socket). Returns the
	/// account id once the chat server's connect answer is handled (the end of the login), with
	/// PlayerDataManager holding the account.
	/// </summary>
	public static int LogIn(EnumDefine.JobT job = EnumDefine.JobT.WR)
	{
		StartServer();
		LoadScene((Action)null);
		CloseGameSocket();
		CloseChat();
		PlayerDataManager.SetRecvLoginPacket(false);
		// TimeManager counts the real time between its calls (torches, horns, events, mail); a new
		// start of the game begins counting at the first call, not at an earlier test's last one.
		typeof(TimeManager).GetField("m_StartCheck", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		int number = ++s_Accounts;

		TitleScene.ReserveProcess(TitleScene.eProcess.VERSIONCHECK);
		HttpSendHelper.Instance.SendMsg_Version(0);
		Expect(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.PATCH, "Version");
		HttpSendHelper.Instance.SendMsg_CreateAccount("tests-guest-" + number);
		Expect(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.NICKNAME, "CreateAccount");
		int acctid = SPlayerPrefs.GetInt("acctid");
		HttpSendHelper.Instance.SendMsg_CreateNickName(acctid, "Tester" + number, GeneralDefine.m_PlatformT, GeneralDefine.m_MarketT, string.Empty);
		Expect(() => TitleScene.GetReserveProcess() == TitleScene.eProcess.ANNOUNCE, "CreateNickName");

		HttpSendHelper.Instance.SendMsg_ChoiceCharacter(acctid, (int)job, 1, 1);
		ExpectLoginEnd();
		return acctid;
	}

	/// <summary>
	/// Logs the account in again, as the title screen does for a player who logged out (the chat
	/// socket closed: OptionUI's logout), so the game reads what the test gave the account on the
	/// server; stays in the loaded scene. Returns, as LogIn does, once the login list chain is done
	/// and the chat server's connect answer handled. In the lobby the chain ends at PostBoxList
	/// (WaitFor_PostBoxList opens the mailbox there and asks nothing more), so the chat socket is
	/// left as it is and the chain's end is the mail list rebuilt.
	/// </summary>
	public static void LogInAgain(int acctid)
	{
		bool lobby = Application.loadedLevelName == "03_LobbyScene";
		if (!lobby)
			CloseChat();
		// The mail list rebuilt drops this mark (a mail that does not run out while a scene counts
		// its time down, TimeManager.Update).
		MailBoxUI.MailUnitInfo mark = new MailBoxUI.MailUnitInfo();
		mark.remainSec = int.MaxValue;
		MailBoxUI.GetMailList().Add(mark);
		HttpSendHelper.Instance.SendMsg_Login(acctid, string.Empty, EnumDefine.JobT.None, string.Empty);
		if (lobby)
			Expect(() => !MailBoxUI.GetMailList().Contains(mark), "the login list chain");
		else
			ExpectLoginEnd();
	}

	/// <summary>
	/// Loads the lobby as the game enters it after the login; returns its script once its Start has
	/// run (the three heroes stand in it) and the answers to what it asks on entry (EventDay,
	/// AdventList, RaidList, DailyList) are in. The daily login popup of the day's first entry is
	/// closed by its button, as a player does.
	/// </summary>
	public static LobbyScene EnterLobby()
	{
		LoadScene("03_LobbyScene");
		Assert.True(RunUntil(() => ObjectManagerInUI.m_Heros.Count == 3), "the lobby did not start");
		RunUntil(() => false, 0.5f);
		EngineHost.Click("UI Root/Camera/PF_DailyEvent_UI/Btn_Close");
		return Lobby();
	}

	/// <summary>
	/// The script of the loaded lobby.
	/// </summary>
	public static LobbyScene Lobby()
	{
		return EngineHost.Find("_LobbyScene").GetComponent<LobbyScene>();
	}

	/// <summary>
	/// A new guest account with a hero of that job logged in (LogIn), in the lobby (EnterLobby);
	/// returns its account on the server.
	/// </summary>
	public static GameServer.Account LogInToLobby(EnumDefine.JobT job = EnumDefine.JobT.WR)
	{
		int acctid = LogIn(job);
		EnterLobby();
		lock (GameServer.Program.Sync)
		{
			return GameServer.Program.Store.FindById(acctid);
		}
	}

	/// <summary>
	/// The player's tap on the town NPC of that id (TownHeroCtrl's ray picks it once its name card
	/// shows); returns the NPC's talk box.
	/// </summary>
	public static GameObject TalkToNpc(int npcId)
	{
		GameObject npc = null;
		Assert.True(RunUntil(() => (npc = ObjectManager.m_Monsters.Find(m => m.GetComponent<Npc001_Monster>() != null && m.GetComponent<Npc001_Monster>().GetId() == npcId)) != null
			&& npc.GetComponent<Npc001_Monster>().IsActiveNpcCard()), "no NPC " + npcId + " in the town");
		Job07StageBattleTests.TapInWorld(npc);
		Assert.True(RunUntil(() => EngineHost.Find("PF_NpcTalkUI") != null));
		return EngineHost.Find("PF_NpcTalkUI");
	}

	/// <summary>
	/// Another player with a hero of that job, made on the server as its own login would.
	/// </summary>
	public static GameServer.Account OtherPlayer(string nickname, EnumDefine.JobT job = EnumDefine.JobT.WR)
	{
		lock (GameServer.Program.Sync)
		{
			GameServer.Account other = GameServer.Program.Store.Create("tests-" + nickname);
			other.Nickname = nickname;
			GameServer.Character hero = new GameServer.Character();
			hero.Job = (int)job;
			other.Characters.Add(hero);
			other.ActiveJob = hero.Job;
			return other;
		}
	}

	/// <summary>
	/// What another player's client asks the server over HTTP: the reply's data, once its status
	/// is checked.
	/// </summary>
	public static LitJson.JsonData AskServer(Command command, object request, int status = GameServer.HttpCommands.StatusOk)
	{
		GameServer.HttpReply reply = new GameServer.HttpCommands().Answer((int)command, LitJson.JsonMapper.ToObject(LitJson.JsonMapper.ToJson(request)));
		Assert.Equal(status, reply.Status);
		return LitJson.JsonMapper.ToObject(LitJson.JsonMapper.ToJson(reply.Data ?? new object()));
	}

	/// <summary>
	/// Another player's client: a socket to one of the game's servers (chat, town, PvP, party) in
	/// the game's frames (TcpSendHelper.Serialize: command, body length, protobuf body). A test's
	/// peer sends its server's connect message in its constructor.
	/// </summary>
	public class Peer : IDisposable
	{
		readonly TcpClient m_Client;
		readonly NetworkStream m_Stream;
		readonly List<KeyValuePair<int, byte[]>> m_Messages = new List<KeyValuePair<int, byte[]>>();
		int m_Taken;

		public Peer(string host, int port)
		{
			m_Client = new TcpClient(host, port);
			m_Stream = m_Client.GetStream();
		}

		public void Send<T>(Packet.CMD cmd, T message)
		{
			byte[] frame = TcpSendHelper.Instance.Serialize((int)cmd, message);
			m_Stream.Write(frame, 0, frame.Length);
		}

		/// <summary>
		/// The commands of the messages received so far.
		/// </summary>
		public List<int> Received
		{
			get
			{
				ReadAvailable();
				return m_Messages.ConvertAll(message => message.Key);
			}
		}

		/// <summary>
		/// The next message of that command (the ones before it are passed over); the game runs its
		/// frames meanwhile, up to 5 s.
		/// </summary>
		public T Receive<T>(Packet.CMD cmd)
		{
			byte[] body = null;
			Assert.True(RunUntil(() =>
			{
				ReadAvailable();
				for (; body == null && m_Taken < m_Messages.Count; ++m_Taken)
				{
					if (m_Messages[m_Taken].Key == (int)cmd)
						body = m_Messages[m_Taken].Value;
				}
				return body != null;
			}), "no " + cmd);
			return (T)new PBSerializer().Deserialize(new MemoryStream(body), null, typeof(T));
		}

		void ReadAvailable()
		{
			while (m_Client.Available >= 8)
			{
				byte[] header = Read(8);
				m_Messages.Add(new KeyValuePair<int, byte[]>(BitConverter.ToInt32(header, 0), Read(BitConverter.ToInt32(header, 4))));
			}
		}

		byte[] Read(int count)
		{
			byte[] bytes = new byte[count];
			for (int read = 0; read < count; )
			{
				int n = m_Stream.Read(bytes, read, count - read);
				if (n == 0)
					throw new IOException("the server closed the socket");
				read += n;
			}
			return bytes;
		}

		public void Dispose()
		{
			m_Client.Close();
		}
	}

	/// <summary>
	/// Runs frames of 1/30 s of game time until done() holds or the limit has passed both in real
	/// time (answers over the network) and in game time (on a loaded machine frames take longer
	/// than 1/30 s, and the game still gets its seconds); true when done() held.
	/// </summary>
	public static bool RunUntil(Func<bool> done, float seconds = 5f)
	{
		Stopwatch clock = Stopwatch.StartNew();
		int frames = 0;
		while (!done())
		{
			if (clock.Elapsed.TotalSeconds > seconds && frames / 30f > seconds)
				return false;
			EngineHost.RunFrame(1f / 30f);
			++frames;
			Thread.Sleep(1);
		}
		return true;
	}

	static void Expect(Func<bool> done, string step)
	{
		if (!RunUntil(done, 10f))
			throw new InvalidOperationException("LogIn: no answer to " + step);
	}

	// Set by WaitFor_FriendList, the login list chain's last step, when it connects the chat socket;
	// cleared by the chat server's connect answer (TcpChatNetworkHandler.ConnectChatServerHandler).
	static readonly FieldInfo s_ChatConnectingLogin = typeof(TcpChatNetworkHandler).GetField("m_bChatConnectingLogin", BindingFlags.NonPublic | BindingFlags.Static);

	// The town, party and PvP socket (TcpNetworks, internal to the game's assembly) closed for good
	// (ConnectT.Min: no reconnect), as the scenes' OnApplicationQuit close it.
	static void CloseGameSocket()
	{
		Type tcp = typeof(TcpChatNetworks).Assembly.GetType("TcpNetworks", true);
		object instance = tcp.GetProperty("Instance").GetValue(null, null);
		tcp.GetMethod("Disconnect").Invoke(instance, new object[] { Enum.Parse(tcp.GetNestedType("ConnectT"), "Min") });
	}

	// The chat socket closed as a logout closes it. A loaded scene's network check reconnects a
	// closed socket once more than one missed heartbeat is counted (NetworkCheckManager.NetworkCheck,
	// every 10 s of game time); the count starts far below that, so only the login connects it
	// (its connect answer sets the count back to 0).
	static void CloseChat()
	{
		TcpChatNetworks.Instance.Disconnect();
		TcpChatNetworks.Instance.SetConnectState(TcpChatNetworks.ConnectionState.Disconnected);
		TcpChatNetworks.Instance.heartbeatCount_ = -1000;
		TcpChatNetworkHandler.SetChatConnectingLogin(false);
	}

	// With the chat socket closed before the login, only the chain's last step connects it, so a
	// connected socket with the login mark cleared means that step ran and the connect answer was
	// handled. A scene's Update passes the answer on (FlushQueue); the tests' own scene has none,
	// so this does too.
	static void ExpectLoginEnd()
	{
		Expect(() =>
		{
			TcpChatNetworks.Instance.FlushQueue();
			return TcpChatNetworks.Instance.GetConnectState() == TcpChatNetworks.ConnectionState.Connected
				&& !(bool)s_ChatConnectingLogin.GetValue(null);
		}, "the login list chain and the chat connect");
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

/// <summary>
/// Answers what KakaoManager asks the sign-in service's REST host (https://game-kapi.kakao.com/):
/// its requests go to a listener on this machine, which answers each with what Answer gives for its
/// path and query (status, body).
/// </summary>
public static class KakaoApi
{
	public static Func<string, Tuple<int, string>> Answer;
	static string s_Local;

	sealed class ToLocal : IWebRequestCreate
	{
		public WebRequest Create(Uri uri) { return WebRequest.CreateHttp(s_Local + uri.PathAndQuery.Substring(1)); }
	}

	public static void Start(Func<string, Tuple<int, string>> answer)
	{
		Answer = answer;
		if (s_Local != null)
			return;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		s_Local = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(s_Local);
		listener.Start();
		new Thread(() =>
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				Tuple<int, string> reply = Answer(context.Request.Url.PathAndQuery);
				byte[] body = System.Text.Encoding.UTF8.GetBytes(reply.Item2);
				context.Response.StatusCode = reply.Item1;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		WebRequest.RegisterPrefix("https://game-kapi.kakao.com/", new ToLocal());
	}
}

// Stands in for the game server: one console program that listens where the client's
// ServerAddressData row points (HTTP for the commands of HttpSendHelper, TCP for the chat, town,
// PvP and party sockets) and answers each request from a small in-memory state. It prints one line
// per request and per answer.
// Usage: dotnet run --project stubs/GameServer -- [--table FILE] [--row ID] [--http-port N]
//            [--chat-port N] [--town-port N] [--pvp-port N] [--party-port N] [--maintenance] [--version N]
//            [--gold N] [--ruby N] [--time-event ID] [--comeback NICKNAME]
//   --table FILE   the ServerAddressData table (default Resources/data/ServerAddressData.txt);
//                  the level table ChExpData.txt, the price table GlobalRefData.txt, the mission
//                  tables MissionTreeData.txt/MissionBaseData.txt and the roulette table
//                  RouletteRewardData.txt are read from the same folder
//   --row ID       the row of the table to serve (default 1, the row the title scene uses)
//   --*-port N     listen on N instead of the table's port
//   --maintenance  the servers are closed for maintenance (the title's network status check says so)
//   --version N    the app version the server holds: an older game's Version request is refused, which
//                  the game shows as the update notice (default: any version is taken)
//   --gold N, --ruby N  the gold and rubies a new account starts with (default 1000 and 0)
//   --time-event ID  time event ID (EnumDefine.TimeEventT) runs all day, every day
//   --comeback NICKNAME  the player of that nickname comes back: its first login of each day is a comeback
//                  day, with that day's ComeBackRewardData gift, until the table's last day
// Tests run it inside their own process through Program.Start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		/// <summary>
		/// Held around every read and change of the accounts and rooms; HTTP and each TCP
		/// connection run on their own threads.
		/// </summary>
		public static readonly object Sync = new object();

		public static readonly AccountStore Store = new AccountStore();

		public static readonly GuildStore Guilds = new GuildStore();

		public static readonly PvpStore Pvp = new PvpStore();

		public static readonly GvGStore GvG = new GvGStore();

		public static readonly SocialStore Social = new SocialStore();

		/// <summary>
		/// Rows of ChExpData (level, accumulated exp at its start), used for level-ups.
		/// </summary>
		public static readonly List<ChExpData> Levels = new List<ChExpData>();

		/// <summary>
		/// The folder of the served ServerAddressData table, where the other tables are read.
		/// </summary>
		public static string DataFolder;

		/// <summary>
		/// Rows of GlobalRefData (prices and limits by name: guild creation gold, member count...).
		/// </summary>
		public static readonly List<GlobalRefData> GlobalRefs = new List<GlobalRefData>();

		/// <summary>
		/// The servers are closed for maintenance: the title's network status check is answered
		/// closed (NetworkStatus result 0). Off unless --maintenance or a test sets it.
		/// </summary>
		public static bool Maintenance;

		/// <summary>
		/// The app version the server holds (--version): a Version request of an older game gets
		/// StatusOldVersion. 0: the game's own version is taken.
		/// </summary>
		public static int AppVersion;

		/// <summary>
		/// The time event running all day (EnumDefine.TimeEventT; -1 none) and the nickname of the
		/// returning player (--time-event, --comeback).
		/// </summary>
		public static int TimeEvent = -1;
		public static string Comeback;

		static readonly object s_LogSync = new object();

		static int Main(string[] args)
		{
			string tablePath = null;
			int row = 1;
			Dictionary<string, int> ports = new Dictionary<string, int>();
			for (int i = 0; i < args.Length; ++i)
			{
				if (args[i] == "--table" && i + 1 < args.Length)
					tablePath = args[++i];
				else if (args[i] == "--row" && i + 1 < args.Length)
					row = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--gold" && i + 1 < args.Length)
					AccountStore.StartGold = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--ruby" && i + 1 < args.Length)
					AccountStore.StartRuby = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--time-event" && i + 1 < args.Length)
					TimeEvent = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--comeback" && i + 1 < args.Length)
					Comeback = args[++i];
				else if (args[i].StartsWith("--") && args[i].EndsWith("-port") && i + 1 < args.Length)
					ports[args[i].Substring(2, args[i].Length - 7)] = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--maintenance")
					Maintenance = true;
				else if (args[i] == "--version" && i + 1 < args.Length)
					AppVersion = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else
				{
					Console.Error.WriteLine("usage: GameServer [--table FILE] [--row ID] [--http-port N] [--chat-port N] [--town-port N] [--pvp-port N] [--party-port N] [--maintenance] [--version N] [--gold N] [--ruby N] [--time-event ID] [--comeback NICKNAME]");
					return 2;
				}
			}

			try
			{
				Start(tablePath, row, ports);
			}
			catch (InvalidOperationException e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		/// <summary>
		/// Serves the row of the table (null: the shipped table) on background threads and returns;
		/// ports holds the sockets ("http", "chat", ...) moved off the table's ports. Throws
		/// InvalidOperationException when the row is missing or a port cannot be listened on.
		/// </summary>
		public static void Start(string tablePath, int row, Dictionary<string, int> ports)
		{
			if (tablePath == null)
				tablePath = FindDefaultTable();
			ServerAddressData address = ReadAddressRow(tablePath, row);
			if (address == null)
				throw new InvalidOperationException("no row " + row + " in " + tablePath);
			DataFolder = Path.GetDirectoryName(Path.GetFullPath(tablePath));
			Levels.AddRange(ReadTable("ChExpData", c => new ChExpData().setData(c)));
			if (Levels.Count == 0)
				Log("no level table ChExpData.txt in " + DataFolder + ": characters keep level 1");
			GlobalRefs.AddRange(ReadTable("GlobalRefData", c => new GlobalRefData().setData(c)));
			if (GlobalRefs.Count == 0)
				Log("no table GlobalRefData.txt in " + DataFolder + ": prices and limits are 0");
			Social.ReadTables();

			string httpPrefix = address.Http;
			if (ports.ContainsKey("http"))
			{
				UriBuilder uri = new UriBuilder(address.Http);
				uri.Port = ports["http"];
				httpPrefix = uri.Uri.ToString();
			}
			if (!httpPrefix.EndsWith("/"))
				httpPrefix += "/";

			TcpGameServer tcp = new TcpGameServer();
			HttpGameServer http = new HttpGameServer(httpPrefix);
			try
			{
				http.Start();
				tcp.Listen("chat", address.ChatIP, Port(ports, "chat", address.ChatPort));
				tcp.Listen("town", address.TownIP, Port(ports, "town", address.TownPort));
				tcp.Listen("pvp", address.PvPIP, Port(ports, "pvp", address.PvPPort));
				tcp.Listen("party", address.PartyIP, Port(ports, "party", address.PartyPort));
			}
			catch (Exception e)
			{
				throw new InvalidOperationException("cannot listen: " + e.Message, e);
			}

			Log("server row " + address.ID + " (" + address.Key + ") of " + tablePath + ", http " + httpPrefix);
		}

		public static void Log(string line)
		{
			lock (s_LogSync)
			{
				Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + line);
			}
		}

		/// <summary>
		/// Long JSON is cut for the log line (long enough for a stage clear's answer with its drops).
		/// </summary>
		public static string Short(string text)
		{
			const int MaxLength = 2000;
			if (text == null || text.Length <= MaxLength)
				return text;
			return text.Substring(0, MaxLength) + "...";
		}

		static int Port(Dictionary<string, int> ports, string name, int tablePort)
		{
			int port;
			return ports.TryGetValue(name, out port) ? port : tablePort;
		}

		/// <summary>
		/// The shipped table, looked for from the working folder and from the program's folder up.
		/// </summary>
		static string FindDefaultTable()
		{
			string relative = Path.Combine("Resources", "data", "ServerAddressData.txt");
			string folder = Directory.GetCurrentDirectory();
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					string candidate = Path.Combine(dir.FullName, relative);
					if (File.Exists(candidate))
						return candidate;
				}
			}
			return Path.Combine(folder, relative);
		}

		/// <summary>
		/// The row of that id, made into a ServerAddressData by its own setData (null when none).
		/// </summary>
		static ServerAddressData ReadAddressRow(string path, int id)
		{
			foreach (string[] cells in ReadRows(path))
			{
				ServerAddressData data = new ServerAddressData().setData(cells);
				if (data.ID == id)
					return data;
			}
			return null;
		}

		/// <summary>
		/// The GlobalRefData row of that name (all values 0 when there is none).
		/// </summary>
		public static GlobalRefData GlobalRef(string name)
		{
			return GlobalRefs.Find(r => r.Name == name) ?? new GlobalRefData();
		}

		/// <summary>
		/// The rows of one client table of the data folder, each made by its own setData (none
		/// when the table is missing).
		/// </summary>
		public static List<T> ReadTable<T>(string table, Func<string[], T> make)
		{
			List<T> rows = new List<T>();
			foreach (string[] cells in ReadRows(Path.Combine(DataFolder ?? string.Empty, table + ".txt")))
			{
				rows.Add(make(cells));
			}
			return rows;
		}

		/// <summary>
		/// The cells of each row of a table file, as the client's BaseTraits reads it: a header
		/// line, then one comma-separated row per line (none when the file is missing).
		/// </summary>
		static List<string[]> ReadRows(string path)
		{
			List<string[]> rows = new List<string[]>();
			if (!File.Exists(path))
				return rows;
			string[] lines = File.ReadAllLines(path);
			for (int i = 1; i < lines.Length; ++i)
			{
				if (lines[i].Trim().Length > 0)
					rows.Add(lines[i].Split(','));
			}
			return rows;
		}
	}
}

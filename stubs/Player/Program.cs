// Stands in for the Unity player: the host that runs the game's scripts. It knows which objects and
// entry script each scene holds (HostScenes.cs; there are no scene files), loads 00_InitScene (or the
// scene named by --scene) and runs frames; the game's own code moves from scene to scene. Entry scripts
// are found by type name, so a scene whose script is not in the build yet still loads (and says so). It
// prints each scene it loads and each HTTP request the game sends.
// Usage: dotnet run --project stubs/Player -- [--seconds N] [--prefs DIR] [--fast] [--input FILE] [--step STEP] [--scene NAME]
//   --seconds N   game seconds to run (default 60)
//   --prefs DIR   folder of PlayerPrefs.txt (default: <local app data>/PlayerPrefs)
//   --fast        run frames back to back instead of at the frame rate
//   --input FILE  the player's taps and typing, one step a line (InputSteps.cs); --step STEP adds one
//   --scene NAME  open that scene first, as the editor's play button does (the designers' and developers'
//                 scenes that no line of the game loads: MapDesignScene, 03_LobbyScene_Test...)
// Exit code 1 when the time ran out before the input's last step.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		float seconds = 60f;
		bool fast = false;
		string firstScene = null;
		for (int i = 0; i < args.Length; ++i)
		{
			if (args[i] == "--seconds" && i + 1 < args.Length)
				seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i] == "--prefs" && i + 1 < args.Length)
				EngineHost.PlayerPrefsFolder = args[++i];
			else if (args[i] == "--fast")
				fast = true;
			else if (args[i] == "--input" && i + 1 < args.Length)
				InputSteps.AddFile(args[++i]);
			else if (args[i] == "--step" && i + 1 < args.Length)
				InputSteps.Add(args[++i]);
			else if (args[i] == "--scene" && i + 1 < args.Length)
				firstScene = args[++i];
			else
			{
				Console.Error.WriteLine("usage: Player [--seconds N] [--prefs DIR] [--fast] [--input FILE] [--step STEP] [--scene NAME]");
				return 2;
			}
		}

		HostScenes.Register();
		EngineHost.SceneLoaded += name => Console.WriteLine("[Player] scene " + name);
		EngineHost.RequestSent += ShowRequest;

		if (firstScene == null)
			EngineHost.LoadScene("00_InitScene");
		else
			OpenByName(firstScene);
		Stopwatch clock = Stopwatch.StartNew();
		double played = 0;
		while (played < seconds && !EngineHost.QuitRequested && !InputSteps.QuitStep)
		{
			float frame = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			EngineHost.RunFrame(frame);
			played += frame;
			InputSteps.Run(played);
			if (!fast)
			{
				int wait = (int)((played - clock.Elapsed.TotalSeconds) * 1000);
				if (wait > 0)
					Thread.Sleep(wait);
			}
		}
		EngineHost.Quit();
		Console.WriteLine("[Player] stopped after " + played.ToString("F1", CultureInfo.InvariantCulture) + " s" + (EngineHost.QuitRequested ? " (Application.Quit)" : ""));
		if (InputSteps.Pending > 0 && !EngineHost.QuitRequested)
		{
			Console.WriteLine("[Player] input not done, waiting at: " + InputSteps.Next);
			return 1;
		}
		return 0;
	}

	// The editor's play button on a scene: the game's start-up (00_InitScene) runs first and comes back
	// to it (InitScene.CheckSystemInit, which MapDesignScene's Awake asks for), so its Start finds the
	// system set up; and the battle effects, which the patch step loads in the game (PatchScene) and the
	// editor has in the project, are there when it comes up.
	static void OpenByName(string scene)
	{
		Action<string> loaded = null;
		loaded = name =>
		{
			if (name != scene)
				return;
			EngineHost.SceneLoaded -= loaded;
			NetworkHelper.patchUrl = NetworkHelper.cdnUrlStr;
			ObjectManager.LoadBattleEffSources();
		};
		EngineHost.SceneLoaded += loaded;
		InitScene.CheckSystemInit(scene);
	}

	// Each HTTP request the game sends: the command number of its PPJDT envelope (JSON).
	static void ShowRequest(string url, byte[] body)
	{
		Match cmd = body == null ? Match.Empty : Regex.Match(Encoding.UTF8.GetString(body), "\"cmd\"\\s*:\\s*(\\d+)");
		if (cmd.Success)
			Console.WriteLine("[Player] http " + cmd.Groups[1].Value + " " + (Command)int.Parse(cmd.Groups[1].Value));
	}
}

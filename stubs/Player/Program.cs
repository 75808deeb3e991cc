// Stands in for the Unity player: the host that runs the game's scripts. It knows which objects and
// entry script each scene holds (there are no scene files), loads 00_InitScene and runs frames; the
// game's own code moves from scene to scene. Entry scripts are found by type name, so a scene whose
// script is not in the build yet still loads (and says so).
// Usage: dotnet run --project stubs/Player -- [--seconds N] [--prefs DIR] [--fast]
//   --seconds N   game seconds to run (default 60)
//   --prefs DIR   folder of PlayerPrefs.txt (default: <local app data>/PlayerPrefs)
//   --fast        run frames back to back instead of at the frame rate
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;

static class Program
{
	// Scene name, the object holding the entry script (path), the entry script's type name.
	static readonly string[][] s_Scenes =
	{
		new[] { "00_InitScene", "_InitScene", "InitScene" },
		new[] { "01_LogoScene", "_LogoScene", "LogoScene" },
		new[] { "01_PatchScene", "_PatchScene", "PatchScene" },
		new[] { "02_TitleScene", "TitleSceneMain", "TitleSceneMain" },
		new[] { "03_LobbyScene", "_LobbyScene", "LobbyScene" },
		new[] { "04_GameScene", "_GameScene", "GameScene" },
		new[] { "05_InfinityTowerScene", "_InfinityTowerScene", "InfinityTowerScene" },
		new[] { "06_PvPScene", "_PvPScene", "PvPScene" },
		new[] { "07_PvPMatchScene", "_PvPMatchScene", "PvPMatchScene" },
		new[] { "08_TownScene", "_TownScene", "TownScene" },
		new[] { "09_CharacterSelectScene", "_CharacterSelectScene", "CharacterSelectScene" },
		new[] { "10_GVGReadyScene", "_GVGReadyScene", "GVGReadyScene" },
	};

	// Further objects of a scene that its scripts look up by name: "path: ComponentType, ..." and the
	// field of the entry script that points at it ("" for none).
	static readonly string[][] s_Extras =
	{
		new[] { "02_TitleScene", "TitleSceneMain/_TitleScene: TitleScene", "m_TitleScene" },
		new[] { "02_TitleScene", "-TitleSceneMain/_TitleSceneZalmevia: TitleSceneZalmevia", "m_TitleSceneZalmevia" },
		new[] { "04_GameScene", "_GameScene/_GameScene_Game: GameScene_Game", "" },
		new[] { "04_GameScene", "_GameScene/_GameScene_Result: GameScene_Result", "" },
		new[] { "04_GameScene", "UI Root/Camera/Anchor(TopLeft)/PartyStatusUI", "" },
		new[] { "04_GameScene", "UI Root/Camera/Anchor(Center)/ShopUIRoot", "" },
		new[] { "04_GameScene", "UI Root/Camera/_InDead/DeadPartyRoot", "" },
		new[] { "04_GameScene", "UI Root/Camera/_InDead/DeadSingleRoot", "" },
		new[] { "05_InfinityTowerScene", "_InfinityTowerScene/_InfinityTowerScene_Game: InfinityTowerScene_Game", "" },
		new[] { "05_InfinityTowerScene", "_InfinityTowerScene/_InfinityTowerScene_Result: InfinityTowerScene_Result", "" },
		new[] { "06_PvPScene", "_PvPScene/_PvPScene_Result: PvPScene_Result", "" },
	};

	static int Main(string[] args)
	{
		float seconds = 60f;
		bool fast = false;
		for (int i = 0; i < args.Length; ++i)
		{
			if (args[i] == "--seconds" && i + 1 < args.Length)
				seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i] == "--prefs" && i + 1 < args.Length)
				EngineHost.PlayerPrefsFolder = args[++i];
			else if (args[i] == "--fast")
				fast = true;
			else
			{
				Console.Error.WriteLine("usage: Player [--seconds N] [--prefs DIR] [--fast]");
				return 2;
			}
		}

		foreach (string[] scene in s_Scenes)
		{
			string[] s = scene;
			EngineHost.RegisterScene(s[0], () => BuildScene(s[0], s[1], s[2]));
		}
		EngineHost.SceneLoaded += name => Console.WriteLine("[Player] scene " + name);

		EngineHost.LoadScene("00_InitScene");
		Stopwatch clock = Stopwatch.StartNew();
		double played = 0;
		while (played < seconds && !EngineHost.QuitRequested)
		{
			float frame = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			EngineHost.RunFrame(frame);
			played += frame;
			if (!fast)
			{
				int wait = (int)((played - clock.Elapsed.TotalSeconds) * 1000);
				if (wait > 0)
					Thread.Sleep(wait);
			}
		}
		EngineHost.Quit();
		Console.WriteLine("[Player] stopped after " + played.ToString("F1", CultureInfo.InvariantCulture) + " s" + (EngineHost.QuitRequested ? " (Application.Quit)" : ""));
		return 0;
	}

	// What every scene of the game has: the UI root with its camera, the world camera and its target,
	// then the entry object with its script.
	static void BuildScene(string scene, string entryPath, string entryScript)
	{
		GameObject uiCamera = Make("UI Root/Camera", "Camera", "UICamera");
		Make("UI Root", "UIRoot");
		GameObject camObj = Make("MainCamObj");
		camObj.tag = "MainCamObj";
		GameObject worldCamera = Make("MainCamObj/Main Camera", "Camera");
		worldCamera.tag = "MainCamera";
		Make("MainCamTarget").tag = "MainCamTarget";

		GameObject entry = Make(entryPath);
		Component script = EngineHost.AddComponent(entry, entryScript);
		if (script == null)
		{
			Console.WriteLine("[Player] " + scene + ": its script " + entryScript + " is not built");
			return;
		}
		SetField(script, "m_UICam", uiCamera.GetComponent<Camera>());
		SetField(script, "m_WorldCam", worldCamera.GetComponent<Camera>());

		foreach (string[] extra in s_Extras)
		{
			if (extra[0] != scene)
				continue;
			string line = extra[1];
			int colon = line.IndexOf(':');
			string path = colon < 0 ? line : line.Substring(0, colon);
			bool inactive = path.StartsWith("-");
			GameObject go = Make(inactive ? path.Substring(1) : path);
			Component added = null;
			if (colon >= 0)
			{
				foreach (string typeName in line.Substring(colon + 1).Split(','))
				{
					added = EngineHost.AddComponent(go, typeName.Trim());
					if (added == null)
						Console.WriteLine("[Player] " + scene + ": " + typeName.Trim() + " is not built");
					else
					{
						SetField(added, "m_UICam", uiCamera.GetComponent<Camera>());
						SetField(added, "m_WorldCam", worldCamera.GetComponent<Camera>());
					}
				}
			}
			if (extra[2].Length > 0)
				SetField(script, extra[2], go);
			if (inactive)
				go.SetActive(false);
		}
	}

	// The object at "A/B/C" (made with its parents when missing), with the named components added.
	static GameObject Make(string path, params string[] components)
	{
		string[] parts = path.Split('/');
		GameObject current = EngineHost.Find("/" + parts[0]);
		if (current == null)
			current = new GameObject(parts[0]);
		for (int i = 1; i < parts.Length; ++i)
		{
			Transform child = current.transform.Find(parts[i]);
			if (child == null)
			{
				GameObject made = new GameObject(parts[i]);
				made.transform.parent = current.transform;
				child = made.transform;
			}
			current = child.gameObject;
		}
		foreach (string component in components)
			EngineHost.AddComponent(current, component);
		return current;
	}

	// Points a serialized reference of a script at a scene object, when the script has that field.
	static void SetField(Component script, string field, object value)
	{
		FieldInfo f = null;
		for (Type t = script.GetType(); t != null && f == null; t = t.BaseType)
			f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
		if (f != null && f.FieldType.IsInstanceOfType(value))
			f.SetValue(script, value);
	}
}

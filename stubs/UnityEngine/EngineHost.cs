// Stands in for the Unity engine: the player's side of it, for the host program (stubs/Player) and tests.
//   RegisterScene(name, build)  a scene: `build` makes its objects (new GameObject + AddComponent); their
//                               Awake/OnEnable run once it returns, Start before their first Update.
//   LoadScene(name)             switch scenes now (Application.LoadLevel does it at the end of the frame):
//                               objects not DontDestroyOnLoad are destroyed, then the scene is built.
//   SceneLoaded                 event with the name of each scene loaded.
//   AddComponent(go, typeName)  adds the component type of that name (any loaded assembly); null when no
//                               such type is built. Inside a scene build, the component's unset serialized
//                               references get their blank placeholders after `build` returns, so the
//                               builder can point them at the scene's objects first.
//   RunFrame(seconds)           one frame: Time advances, Start, FixedUpdate, Update, coroutines,
//                               LateUpdate, then Destroy calls and a pending LoadLevel take effect.
//   Find(nameOrPath)            GameObject.Find: an active scene object by name or "A/B/C" path.
//   Click(nameOrPath)           what the UI camera does on a click: SendMessage("OnClick") to the object;
//                               false when no active object has that name or path.
//   Quit()                      OnApplicationQuit to every script, PlayerPrefs written.
//   QuitRequested               set when the game calls Application.Quit.
//   PlayerPrefsFolder           folder of PlayerPrefs.txt (default: <local app data>/PlayerPrefs).
//   ResourcesFolder             Resources.Load root (default: 001_NetMessages/Resources found upwards).
using System;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		static string s_ResourcesFolder;

		public static string PlayerPrefsFolder { get; set; }

		public static string ResourcesFolder
		{
			get
			{
				if (s_ResourcesFolder == null)
					s_ResourcesFolder = FindUpwards(Directory.GetCurrentDirectory()) ?? FindUpwards(AppContext.BaseDirectory);
				return s_ResourcesFolder;
			}
			set { s_ResourcesFolder = value; }
		}

		static string FindUpwards(string start)
		{
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, "001_NetMessages", "Resources");
				if (Directory.Exists(candidate))
					return candidate;
			}
			return null;
		}

		public static bool QuitRequested { get; internal set; }

		public static event Action<string> SceneLoaded
		{
			add { Engine.s_SceneLoaded += value; }
			remove { Engine.s_SceneLoaded -= value; }
		}

		public static void RegisterScene(string name, Action build)
		{
			Engine.s_SceneLoaders[name] = build;
		}

		public static Component AddComponent(GameObject go, string typeName)
		{
			Type type = Resources.FindComponentType(typeName);
			return type == null ? null : Engine.AddComponent(go, type);
		}

		public static void LoadScene(string name)
		{
			Engine.LoadLevelNow(name);
		}

		public static void RunFrame(float seconds)
		{
			Engine.RunFrame(seconds);
		}

		public static GameObject Find(string nameOrPath)
		{
			return Engine.Find(nameOrPath);
		}

		public static bool Click(string nameOrPath)
		{
			GameObject target = Engine.Find(nameOrPath);
			if (target == null)
				return false;
			Messages.Send(target, "OnClick", null, false, false);
			return true;
		}

		public static void Quit()
		{
			Engine.Quit();
		}
	}
}

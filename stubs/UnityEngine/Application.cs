// Stands in for the Unity engine: Application, Debug and the device settings the game touches.
// The platform is a desktop player (never Android or iPhone), so the game's native-plugin paths stay off.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
					return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS())
					return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static int targetFrameRate { get; set; }

		// Takes effect at the end of the frame, as in Unity.
		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application.OpenURL] " + url);
		}

		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}

	// The system clipboard: kept in the process.
	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		// One id per install: made once and kept in DeviceId.txt beside PlayerPrefs.txt (the PlayerPrefs folder is
		// the device), so a second start with the same folder is the same device; PlayerPrefs.DeleteAll keeps it.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string path = System.IO.Path.Combine(PlayerPrefs.Folder, "DeviceId.txt");
				if (!System.IO.File.Exists(path))
				{
					System.IO.Directory.CreateDirectory(PlayerPrefs.Folder);
					System.IO.File.WriteAllText(path, Guid.NewGuid().ToString("N"));
				}
				return System.IO.File.ReadAllText(path).Trim();
			}
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class Caching
	{
		public static int expirationDelay { get; set; }
	}

	public enum AndroidActivityIndicatorStyle
	{
		DontShow = -1,
		Large = 0,
		InversedLarge = 1,
		Small = 2,
		InversedSmall = 3,
	}

	// Phone features: nothing to do on this player.
	public static class Handheld
	{
		public static void Vibrate()
		{
		}

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
		}

		public static void StartActivityIndicator()
		{
		}

		public static void StopActivityIndicator()
		{
		}
	}

	public interface ILocalUser
	{
		string id { get; }
	}

	// The platform's sign-in service: nobody is signed in here.
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public string id { get { return ""; } }
		}

		public static ILocalUser localUser { get; } = new LocalUser();
	}
}

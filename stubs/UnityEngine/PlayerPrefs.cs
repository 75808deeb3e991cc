// Stands in for the Unity engine: PlayerPrefs, kept in the file PlayerPrefs.txt in the folder
// EngineHost.PlayerPrefsFolder names (default: the user's local application data folder, "PlayerPrefs"). One line per key:
// "i<TAB>key<TAB>value" for ints, "s<TAB>key<TAB>value" for strings (backslash, tab and newline escaped).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		static string s_LoadedFrom;

		internal static string Folder
		{
			get
			{
				string folder = EngineHost.PlayerPrefsFolder;
				if (string.IsNullOrEmpty(folder))
				{
					string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					folder = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "PlayerPrefs");
				}
				return folder;
			}
		}

		static string FilePath
		{
			get { return Path.Combine(Folder, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (s_Values == null || s_LoadedFrom != path)
				{
					s_Values = new Dictionary<string, object>();
					s_LoadedFrom = path;
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
								continue;
							string key = Unescape(parts[1]);
							int number;
							if (parts[0] == "i" && int.TryParse(parts[2], out number))
								s_Values[key] = number;
							else if (parts[0] == "s")
								s_Values[key] = Unescape(parts[2]);
						}
					}
				}
				return s_Values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// The file is rewritten on every Set, DeleteKey and DeleteAll, unlike Unity, which
			// writes to disk only on Save or when the application quits.
			Save();
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			if (s_Values == null)
				return;
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in s_Values)
			{
				bool isInt = pair.Value is int;
				text.Append(isInt ? "i" : "s").Append('\t').Append(Escape(pair.Key)).Append('\t');
				text.Append(isInt ? ((int)pair.Value).ToString() : Escape((string)pair.Value)).Append('\n');
			}
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; ++i)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					b.Append(c);
				}
			}
			return b.ToString();
		}
	}
}

// Stands in for the Unity engine: Resources, TextAsset and AssetBundle, read from a folder on disk.
// Root: EngineHost.ResourcesFolder, default the "Resources" folder found by walking up from
// the current directory or the program's directory.
//   Text assets: <root>/<path>.txt, .bytes, .csv, .json or .xml -> TextAsset.
//   Prefabs (GameObject): <root>/<path>.prefab if it exists, else a blank GameObject named after the last
//   path segment. A .prefab file is plain text, one line per object:
//       <path under the prefab root>: <ComponentType>, <ComponentType>, ...
//   "." is the prefab's root object; parents are made as needed; "#" starts a comment line; a path
//   starting with "-" makes that object inactive. Component types are found by name in the loaded
//   assemblies. An indented line "field = value" sets a serialized field of a component named on the
//   line above it (the first that has the field; EngineHost.SetField; object paths are under the prefab
//   root, "." the root). An Animation's line "clipEvent = CLIP TIME FUNCTION" gives that clip an event:
//   FUNCTION is sent to the object once the clip plays past TIME seconds (Animation.cs). Example:
//       .: PopupOkUI
//           m_LabelTitle = Panel/Label_Title
//       Panel/Label_Title: UILabel
//       -Panel/Btn_Close: UIButton, BoxCollider, UIButtonMessage
//           target = .
//           functionName = PushClose
//   Any other asset type (AudioClip, Texture2D...) comes back as a blank asset of that type.
// Loaded prefabs are assets: not in the scene until Instantiate copies them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes = new byte[0];

		internal TextAsset(byte[] bytes)
		{
			m_Bytes = bytes;
		}

		public TextAsset()
		{
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".csv", ".json", ".xml" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			Type type = systemTypeInstance ?? typeof(Object);
			string key = type.FullName + "|" + path;
			Object found;
			if (s_Loaded.TryGetValue(key, out found) && found != null)
				return found;
			found = LoadAsset(path, type);
			if (found != null)
				s_Loaded[key] = found;
			return found;
		}

		public static void UnloadUnusedAssets()
		{
		}

		internal static Object LoadAsset(string path, Type type)
		{
			string root = EngineHost.ResourcesFolder;
			string file = root == null ? null : Path.Combine(root, path.Replace('\\', '/'));
			if (type == typeof(GameObject) || (type == typeof(Object) && file != null && File.Exists(file + ".prefab")))
				return LoadPrefab(path, file);
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				if (file == null)
					return null;
				foreach (string extension in s_TextExtensions)
				{
					if (File.Exists(file + extension))
					{
						TextAsset asset = new TextAsset(File.ReadAllBytes(file + extension));
						asset.name = Path.GetFileName(path);
						return asset;
					}
				}
				return null;
			}
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || typeof(Component).IsAssignableFrom(type))
				return null;
			Object blank = (Object)Activator.CreateInstance(type, true);
			blank.name = Path.GetFileName(path);
			return blank;
		}

		static GameObject LoadPrefab(string path, string file)
		{
			string name = path.TrimEnd('/');
			name = name.Substring(name.LastIndexOf('/') + 1);
			GameObject root = new GameObject(name, false);
			if (file == null || !File.Exists(file + ".prefab"))
				return root;
			// Field lines are set before the components get their placeholders.
			Engine.Suspend();
			try
			{
				ReadPrefab(root, path, file);
			}
			finally
			{
				Engine.Resume();
			}
			// An asset loaded while a scene is being built gets its placeholders now, before the
			// scene can copy it.
			Engine.FillPending(root);
			return root;
		}

		static void ReadPrefab(GameObject root, string path, string file)
		{
			List<Component> named = new List<Component>();
			// Field lines are set once all objects and components are there, so they can name any of them.
			List<KeyValuePair<List<Component>, string>> fields = new List<KeyValuePair<List<Component>, string>>();
			foreach (string raw in File.ReadAllLines(file + ".prefab"))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#')
					continue;
				if (raw[0] == ' ' || raw[0] == '\t')
				{
					fields.Add(new KeyValuePair<List<Component>, string>(named, line));
					continue;
				}
				named = new List<Component>();
				int colon = line.IndexOf(':');
				string objectPath = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				bool inactive = objectPath.StartsWith("-");
				if (inactive)
					objectPath = objectPath.Substring(1).Trim();
				GameObject target = objectPath == "." || objectPath.Length == 0 ? root : MakePath(root, objectPath);
				if (inactive)
					target.m_ActiveSelf = false;
				if (colon < 0)
					continue;
				foreach (string typeName in line.Substring(colon + 1).Split(','))
				{
					string n = typeName.Trim();
					if (n.Length == 0)
						continue;
					Type componentType = FindComponentType(n);
					if (componentType == null)
						Debug.LogError("Prefab " + path + ": no component type named " + n);
					else
						named.Add(target.GetComponentOfExactType(componentType) ?? Engine.AddComponent(target, componentType));
				}
			}
			foreach (KeyValuePair<List<Component>, string> setting in fields)
			{
				int equals = setting.Value.IndexOf('=');
				string field = equals < 0 ? setting.Value : setting.Value.Substring(0, equals).Trim();
				string text = equals < 0 ? string.Empty : setting.Value.Substring(equals + 1).Trim();
				if (!setting.Key.Exists(c => c != null && EngineHost.SetField(c, field, text, p => p == "." ? root : MakePath(root, p))))
					Debug.LogError("Prefab " + path + ": no field " + field + " to set");
			}
		}

		static GameObject MakePath(GameObject root, string objectPath)
		{
			Transform current = root.m_Transform;
			foreach (string part in objectPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Transform next = current.Find(part);
				if (next == null)
				{
					GameObject child = new GameObject(part, false);
					child.m_Transform.AttachTo(current);
					next = child.m_Transform;
				}
				current = next;
			}
			return current.m_GameObject;
		}

		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		// A component type by its name (or full name) in the loaded assemblies; the game's script assembly
		// (Assembly-CSharp) and the library stand-ins (ThirdParty) are loaded for it when not loaded yet.
		internal static Type FindComponentType(string name)
		{
			Type found;
			if (s_Types.TryGetValue(name, out found))
				return found;
			found = SearchLoaded(name);
			if (found == null)
			{
				foreach (string assembly in new[] { "Assembly-CSharp", "ThirdParty" })
				{
					try
					{
						Assembly.Load(assembly);
					}
					catch (Exception)
					{
						// Not beside this program: its types are not there to find.
					}
				}
				found = SearchLoaded(name);
			}
			s_Types[name] = found;
			return found;
		}

		static Type SearchLoaded(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
						return t;
				}
			}
			return null;
		}
	}

	public class AssetBundle : Object
	{
		static Dictionary<string, List<string>> s_PrefabPaths;

		// The bundle's assets are looked up like Resources.Load ones, by name; a prefab file of that
		// name in any folder under the root is the bundle's prefab. Where files of one name lie in
		// several folders, a bundle named after a folder (its name, "Zones_PosAdvent_1.unity3d") takes
		// the file of that folder or of the nearest folder above it ("Zones/PosAdvent/1", else
		// "Zones/PosAdvent"), as each bundle holds its own.
		public Object Load(string name, Type type)
		{
			if (s_PrefabPaths == null)
			{
				s_PrefabPaths = new Dictionary<string, List<string>>();
				string root = EngineHost.ResourcesFolder;
				if (root != null)
				{
					foreach (string file in Directory.GetFiles(root, "*.prefab", SearchOption.AllDirectories))
					{
						string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
						string asset = Path.GetFileNameWithoutExtension(file);
						if (!s_PrefabPaths.ContainsKey(asset))
							s_PrefabPaths[asset] = new List<string>();
						s_PrefabPaths[asset].Add(relative.Substring(0, relative.Length - ".prefab".Length));
					}
				}
			}
			// An asset is named by its file name; a name with folders ("Story/PF_StoryEff_013") by its last part.
			List<string> paths;
			string assetName = name == null ? null : name.Substring(name.LastIndexOf('/') + 1);
			if (assetName == null || !s_PrefabPaths.TryGetValue(assetName, out paths))
				return Resources.Load(name, type);
			string bundle = Path.GetFileNameWithoutExtension(this.name) + "_";
			string path = paths[0];
			int nearest = 0;
			foreach (string candidate in paths)
			{
				string folder = candidate.Substring(0, candidate.Length - assetName.Length).Replace('/', '_');
				if (folder.Length > nearest && bundle.StartsWith(folder, StringComparison.Ordinal))
				{
					path = candidate;
					nearest = folder.Length;
				}
			}
			return Resources.Load(path, type);
		}
	}
}

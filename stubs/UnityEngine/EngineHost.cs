// Stands in for the Unity engine: the player's side of it, for the host program (stubs/Player) and tests.
//   RegisterScene(name, build)  a scene: `build` makes its objects (new GameObject + AddComponent); their
//                               Awake/OnEnable run once it returns, Start before their first Update.
//   LoadScene(name)             switch scenes now (Application.LoadLevel does it at the end of the frame):
//                               objects not DontDestroyOnLoad are destroyed, then the scene is built.
//   SceneLoaded                 event with the name of each scene loaded.
//   RequestSent                 event with the url and body (null for a GET) of each WWW request made.
//   SetExecutionOrder(script, n) the project's script execution order: scripts of a lower n run their
//                               Start, Update... before the others in each frame (default 0).
//   AddComponent(go, typeName)  adds the component type of that name (any loaded assembly); null when no
//                               such type is built. Inside a scene build, the component's unset serialized
//                               references get their blank placeholders after `build` returns, so the
//                               builder can point them at the scene's objects first.
//   RunFrame(seconds)           one frame: Time advances, Start, FixedUpdate, Update, coroutines,
//                               LateUpdate, then Destroy calls and a pending LoadLevel take effect.
//   Find(nameOrPath)            GameObject.Find: an active scene object by name or "A/B/C" path.
//   Click(nameOrPath)           what the UI camera does on a click: SendMessage("OnClick") to the object;
//                               false when no active object has that name or path. A button switched
//                               off (UIButton.isEnabled) or with its collider disabled takes the tap
//                               and gets no OnClick: in the game such a tap does nothing.
//   MouseDown(point), MouseUp(point)  the left button (a finger) goes down / up at that screen point:
//                               Input.GetMouseButtonDown(0) / GetMouseButtonUp(0) hold through the next
//                               frame and Input.mousePosition is the point; a tap on a thing in the world
//                               is a down then an up at its Camera.main.WorldToScreenPoint, a frame apart.
//   SetField(c, field, text, objectAt)  sets a serialized field of a component from its text, as a
//                               scene or prefab file holds it: an Object field takes the object at the
//                               path `text` (objectAt finds it; a component field takes that object's
//                               component of the field's type; no text leaves it empty, with no
//                               placeholder; an asset field the asset at that Resources path), an array
//                               of them "path, path, ...", other
//                               fields (or an engine component's settable property, or the object's:
//                               layer, tag) the text read as their type ("1, 2" for an array, "(x y z)"
//                               for a Vector3; the layer a number or a layer name). False when the
//                               component has no such field.
//   SetField(c, field, value)   points a field of the component at that object (a scene builder's own
//                               reference), when the component has the field and it takes that object.
//   Quit()                      OnApplicationQuit to every script, PlayerPrefs written.
//   QuitRequested               set when the game calls Application.Quit.
//   PlayerPrefsFolder           folder of PlayerPrefs.txt (default: <local app data>/PlayerPrefs).
//   ResourcesFolder             Resources.Load root (default: the Resources folder found upwards).
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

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
				string candidate = Path.Combine(dir.FullName, "Resources");
				if (Directory.Exists(candidate))
					return candidate;
			}
			return null;
		}

		public static bool QuitRequested { get; internal set; }

		public static event Action<string, byte[]> RequestSent;

		internal static void OnRequestSent(string url, byte[] body)
		{
			if (RequestSent != null)
				RequestSent(url, body);
		}

		public static event Action<string> SceneLoaded
		{
			add { Engine.s_SceneLoaded += value; }
			remove { Engine.s_SceneLoaded -= value; }
		}

		public static void RegisterScene(string name, Action build)
		{
			Engine.s_SceneLoaders[name] = build;
		}

		public static void SetExecutionOrder(string scriptName, int order)
		{
			Engine.s_ExecutionOrder[scriptName] = order;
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
			return Click(Engine.Find(nameOrPath));
		}

		public static bool Click(GameObject target)
		{
			if (target == null)
				return false;
			if (!target.m_Components.Exists(c => c is Collider ? !((Collider)c).enabled
				: c.GetType().Name == "UIButton" && !(bool)c.GetType().GetProperty("isEnabled").GetValue(c)))
				Messages.Send(target, "OnClick", null, false, false);
			return true;
		}

		public static void MouseDown(Vector3 screenPoint)
		{
			Input.SetMouse(screenPoint, true);
		}

		public static void MouseUp(Vector3 screenPoint)
		{
			Input.SetMouse(screenPoint, false);
		}

		public static void SetField(Component component, string field, Object value)
		{
			FieldInfo f = FieldOf(component.GetType(), field);
			if (f != null && f.FieldType.IsInstanceOfType(value))
				f.SetValue(component, value);
		}

		// The field of that name of the type or of a base type; null when none has it.
		static FieldInfo FieldOf(Type type, string field)
		{
			FieldInfo f = null;
			for (Type t = type; t != null && f == null; t = t.BaseType)
				f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			return f;
		}

		public static bool SetField(Component component, string field, string text, Func<string, GameObject> objectAt)
		{
			FieldInfo f = FieldOf(component.GetType(), field);
			// The engine's own components keep their inspector values in properties (BoxCollider.size...),
			// and the object its own (layer, tag).
			object owner = component;
			PropertyInfo p = f == null ? component.GetType().GetProperty(field, BindingFlags.Instance | BindingFlags.Public) : null;
			if (f == null && (p == null || !p.CanWrite))
			{
				owner = component.gameObject;
				f = typeof(GameObject).GetField(field, BindingFlags.Instance | BindingFlags.Public);
				p = f == null ? typeof(GameObject).GetProperty(field, BindingFlags.Instance | BindingFlags.Public) : null;
			}
			if (f == null && (p == null || !p.CanWrite))
				return false;
			Type type = f != null ? f.FieldType : p.PropertyType;
			object value;
			if (type == typeof(string))
				value = text;
			else if (typeof(Object).IsAssignableFrom(type) && text.Length == 0)
			{
				// "field =" with nothing: the reference is left empty (None in the inspector), so it
				// gets no placeholder.
				value = null;
				if (f != null)
					Engine.LeaveEmpty(component, f);
			}
			else if (IsAsset(type))
				value = Resources.Load(text, type);
			else if (typeof(Object).IsAssignableFrom(type))
			{
				GameObject go = objectAt(text);
				value = go;
				if (go != null && type != typeof(GameObject))
					value = go.m_Components.Find(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
			}
			else if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
			{
				// "A, B, C": the objects at those paths (a component array: their component of that
				// type, added when the object has none yet).
				Type element = type.GetElementType();
				string[] paths = text.Length == 0 ? new string[0] : text.Split(',');
				Array array = Array.CreateInstance(element, paths.Length);
				for (int i = 0; i < paths.Length; ++i)
				{
					if (IsAsset(element))
					{
						array.SetValue(Resources.Load(paths[i].Trim(), element), i);
						continue;
					}
					GameObject go = objectAt(paths[i].Trim());
					if (go != null && element != typeof(GameObject))
						array.SetValue(go.m_Components.Find(c => element.IsInstanceOfType(c) && !c.m_Destroyed) ?? Engine.AddComponent(go, element), i);
					else
						array.SetValue(go, i);
				}
				value = array;
			}
			else if (type.IsArray)
			{
				// "1, 2.5, 3": numbers, enum names or texts.
				string[] items = text.Length == 0 ? new string[0] : text.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; ++i)
					array.SetValue(Read(items[i].Trim(), type.GetElementType()), i);
				value = array;
			}
			else if (owner is GameObject && field == "layer" && !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int layerNumber))
				value = LayerMask.NameToLayer(text);
			else
				value = Read(text, type);
			if (f != null)
				f.SetValue(owner, value);
			else
				p.SetValue(owner, value);
			return true;
		}

		// An asset (Material, AnimationClip, Texture2D...) is named by its Resources path, not found in
		// the scene; Resources.Load gives a blank one of that type where no file holds it.
		static bool IsAsset(Type type)
		{
			return typeof(Object).IsAssignableFrom(type) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type);
		}

		// A number, enum name, text or vector "(x, y, z)" as the type asks.
		static object Read(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text);
			if (type == typeof(Vector3))
			{
				string[] xyz = text.Trim('(', ')').Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
				return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		public static void Quit()
		{
			Engine.Quit();
		}
	}
}

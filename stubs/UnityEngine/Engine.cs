// Stands in for the Unity engine: the player loop behind the public classes (scene objects, life cycle,
// destruction, scene switches). The host drives it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		internal static readonly Dictionary<string, Action> s_SceneLoaders = new Dictionary<string, Action>();
		// The project's script execution order by script name (lower first, 0 for any other script).
		internal static readonly Dictionary<string, int> s_ExecutionOrder = new Dictionary<string, int>();
		internal static string s_PendingLevel;
		internal static event Action<string> s_SceneLoaded;
		// While above zero (a scene or a copy being built) Awake/OnEnable wait until the build is done.
		static int s_Suspend;

		// ---- scene registry ----

		internal static void AddRoot(GameObject go)
		{
			if (!s_Roots.Contains(go))
				s_Roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			s_Roots.Remove(go);
		}

		internal static void SetInScene(GameObject go, bool inScene)
		{
			if (go.m_InScene != inScene)
			{
				go.m_InScene = inScene;
				foreach (Component c in go.m_Components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null)
						continue;
					if (inScene)
						s_Behaviours.Add(mb);
					else
						s_Behaviours.Remove(mb);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children)
				SetInScene(child.m_GameObject, inScene);
		}

		internal static List<GameObject> AllSceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in s_Roots)
				Collect(root, all);
			return all;
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			if (go.m_Destroyed)
				return;
			all.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
				Collect(child.m_GameObject, all);
		}

		internal static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			bool fromRoot = name[0] == '/';
			string[] parts = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
				return null;
			string last = parts[parts.Length - 1];
			foreach (GameObject go in AllSceneObjects())
			{
				if (go.name != last || !go.activeInHierarchy)
					continue;
				Transform t = go.m_Transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; --i)
				{
					t = t.m_Parent;
					match = t != null && t.m_GameObject.name == parts[i];
				}
				if (match && fromRoot && t.m_Parent != null)
					match = false;
				if (match)
					return go;
			}
			return null;
		}

		// ---- components and life cycle ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go == null || go.m_Destroyed)
				return null;
			if (type == typeof(Transform))
				return go.m_Transform;
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent failed: '" + type.Name + "' can't be added to '" + go.name + "'.");
				return null;
			}
			Component c = Create(type);
			if (c == null)
				return null;
			Attach(go, c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (s_Suspend > 0)
					s_PendingFill.Add(mb);
				else
					FillPlaceholders(mb);
				RefreshBehaviour(mb);
			}
			return c;
		}

		internal static Component Create(Type type)
		{
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
				return null;
			}
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour && go.m_InScene)
				s_Behaviours.Add((MonoBehaviour)c);
		}

		internal static void Suspend()
		{
			s_Suspend++;
		}

		internal static void Resume()
		{
			EndSuspend();
		}

		// Components added while a scene was built get their placeholders once the build is over, so the
		// builder can set their references first.
		static readonly List<MonoBehaviour> s_PendingFill = new List<MonoBehaviour>();

		// References a scene or prefab leaves empty on purpose (EngineHost.SetField with no value).
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Component, List<FieldInfo>> s_LeftEmpty = new System.Runtime.CompilerServices.ConditionalWeakTable<Component, List<FieldInfo>>();

		internal static void LeaveEmpty(Component component, FieldInfo field)
		{
			s_LeftEmpty.GetOrCreateValue(component).Add(field);
		}

		static bool IsLeftEmpty(Component component, FieldInfo field)
		{
			List<FieldInfo> fields;
			return s_LeftEmpty.TryGetValue(component, out fields) && fields.Contains(field);
		}

		// The placeholders of the components of one tree that wait for the end of a scene build.
		internal static void FillPending(GameObject root)
		{
			for (int i = 0; i < s_PendingFill.Count; )
			{
				MonoBehaviour mb = s_PendingFill[i];
				Transform t = mb.m_GameObject == null ? null : mb.m_GameObject.m_Transform;
				while (t != null && t != root.m_Transform)
					t = t.parent;
				if (t == null)
				{
					++i;
					continue;
				}
				// Placeholder scripts made here join the list behind it and are filled in turn.
				s_PendingFill.RemoveAt(i);
				if (!mb.m_Destroyed)
					FillPlaceholders(mb);
			}
		}

		static void EndSuspend()
		{
			s_Suspend--;
			if (s_Suspend > 0)
				return;
			while (s_PendingFill.Count > 0)
			{
				MonoBehaviour mb = s_PendingFill[0];
				s_PendingFill.RemoveAt(0);
				if (!mb.m_Destroyed)
					FillPlaceholders(mb);
			}
		}

		// Calls Awake/OnEnable/OnDisable on the object and its children as their active state now asks.
		internal static void RefreshActivation(GameObject go)
		{
			if (s_Suspend > 0 || go == null || go.m_Destroyed)
				return;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour)
					RefreshBehaviour((MonoBehaviour)c);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				RefreshActivation(child.m_GameObject);
		}

		internal static void RefreshBehaviour(MonoBehaviour mb)
		{
			if (s_Suspend > 0 || mb.m_Destroyed || mb.m_GameObject == null)
				return;
			GameObject go = mb.m_GameObject;
			if (go.Live && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
				if (mb.m_Destroyed)
					return;
			}
			bool active = go.Live;
			bool enable = active && mb.enabled;
			if (enable && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				Call(mb, "OnEnable");
			}
			else if (!enable && mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Call(mb, "OnDisable");
			}
			if (!go.Live)
				mb.StopAll();
		}

		internal static object Call(MonoBehaviour mb, string methodName)
		{
			MethodInfo method = Messages.FindMethod(mb.GetType(), methodName, 0);
			if (method == null)
				return null;
			object result = Invoke(mb, method, null);
			if (methodName == "Start" && result is IEnumerator)
				Coroutine.Start(mb, (IEnumerator)result, null);
			return result;
		}

		internal static object Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			// Unity reports these in its own console log; this stub writes type, message and stack
			// trace to standard error and carries on.
			Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		// A component's unset serialized references (public or [SerializeField] fields of Object types)
		// get blank objects, as a scene would hold them: a child GameObject, a component on a blank child,
		// or a blank asset; unset serialized arrays and lists become empty. A field of the type of a component
		// being filled further up gets that component (a back reference); scripts are made up to
		// MaxPlaceholderDepth levels deep, further down such fields stay null.
		const int MaxPlaceholderDepth = 4;
		static readonly List<MonoBehaviour> s_Filling = new List<MonoBehaviour>();

		static void FillPlaceholders(MonoBehaviour mb)
		{
			s_Filling.Add(mb);
			try
			{
				for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!Cloner.IsSerialized(f) || f.GetValue(mb) != null || IsLeftEmpty(mb, f))
							continue;
						object value = Placeholder(f.FieldType, f.Name, mb.m_GameObject);
						if (value != null)
							f.SetValue(mb, value);
					}
				}
			}
			finally
			{
				s_Filling.RemoveAt(s_Filling.Count - 1);
			}
		}

		static object Placeholder(Type type, string name, GameObject owner)
		{
			if (type == typeof(GameObject))
				return NewChild(name, owner);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
					return null;
				for (int i = s_Filling.Count - 1; i >= 0; --i)
				{
					if (type.IsInstanceOfType(s_Filling[i]))
						return s_Filling[i];
				}
				if (typeof(MonoBehaviour).IsAssignableFrom(type) && s_Filling.Count >= MaxPlaceholderDepth)
					return null;
				GameObject child = NewChild(name, owner);
				return AddComponent(child, type);
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
					return null;
				Object asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
				return asset;
			}
			// Unity's serialized arrays and lists are never null: empty when the file has none.
			if (type.IsArray && Cloner.IsSerializable(type))
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Cloner.IsSerializable(type))
				return Activator.CreateInstance(type);
			return null;
		}

		static GameObject NewChild(string name, GameObject owner)
		{
			GameObject child = new GameObject(name, owner.m_InScene);
			child.m_Transform.AttachTo(owner.m_Transform);
			return child;
		}

		// ---- destruction ----

		internal static void DestroyLater(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed)
				return;
			if (obj is GameObject)
				((GameObject)obj).m_DestroyPending = true;
			if (!s_DestroyQueue.Contains(obj))
				s_DestroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				if (c is MonoBehaviour)
					EndBehaviour((MonoBehaviour)c);
				c.m_Destroyed = true;
				if (c.m_GameObject != null)
					c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_OnEnableCalled && !mb.m_Destroyed)
					{
						mb.m_OnEnableCalled = false;
						Call(mb, "OnDisable");
					}
				}
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
						EndBehaviour(mb);
					c.m_Destroyed = true;
				}
				g.m_Destroyed = true;
			}
			if (go.m_Transform.m_Parent != null)
				go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
			else
				s_Roots.Remove(go);
		}

		static void EndBehaviour(MonoBehaviour mb)
		{
			if (mb.m_Destroyed)
				return;
			if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Call(mb, "OnDisable");
			}
			if (mb.m_Awoken)
				Call(mb, "OnDestroy");
			mb.StopAll();
			mb.m_Destroyed = true;
			s_Behaviours.Remove(mb);
		}

		// ---- frame loop and scenes ----

		static bool IsLive(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_OnEnableCalled;
		}

		internal static void RunFrame(float unscaledDelta)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = unscaledDelta;
			Time.deltaTime = unscaledDelta * Time.timeScale;
			Time.time += Time.deltaTime;

			MonoBehaviour[] behaviours = s_Behaviours.ToArray();
			if (s_ExecutionOrder.Count > 0)
				behaviours = SortByExecutionOrder(behaviours);
			foreach (MonoBehaviour mb in behaviours)
			{
				if (!mb.m_Started && IsLive(mb))
				{
					mb.m_Started = true;
					Call(mb, "Start");
				}
			}
			// Unity runs FixedUpdate on a fixed timestep, zero or more times a frame; this stub
			// runs it once a frame, and physics steps by the frame's scaled delta.
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.m_Started && IsLive(mb))
					Call(mb, "FixedUpdate");
			}
			Physics.Step(s_Roots.ToArray(), Time.deltaTime);
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.m_Started && IsLive(mb))
					Call(mb, "Update");
			}
			Coroutine.ResumeAll();
			Animation.SendClipEvents();
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.m_Started && IsLive(mb))
					Call(mb, "LateUpdate");
			}
			Input.EndFrame();
			EndOfFrame();
		}

		// Scripts of a lower execution order first; the same order keeps the order they were added in.
		static MonoBehaviour[] SortByExecutionOrder(MonoBehaviour[] behaviours)
		{
			List<KeyValuePair<int, MonoBehaviour>> ordered = new List<KeyValuePair<int, MonoBehaviour>>();
			for (int i = 0; i < behaviours.Length; ++i)
			{
				int order;
				s_ExecutionOrder.TryGetValue(behaviours[i].GetType().Name, out order);
				ordered.Add(new KeyValuePair<int, MonoBehaviour>(order, behaviours[i]));
			}
			MonoBehaviour[] sorted = new MonoBehaviour[behaviours.Length];
			int next = 0;
			foreach (int order in new SortedSet<int>(ordered.ConvertAll(p => p.Key)))
			{
				foreach (KeyValuePair<int, MonoBehaviour> p in ordered)
				{
					if (p.Key == order)
						sorted[next++] = p.Value;
				}
			}
			return sorted;
		}

		static void EndOfFrame()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object[] queue = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object obj in queue)
					DestroyNow(obj);
			}
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				LoadLevelNow(level);
			}
		}

		internal static void LoadLevel(string name)
		{
			if (name == null || !s_SceneLoaders.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			s_PendingLevel = name;
		}

		internal static void LoadLevelNow(string name)
		{
			Action loader;
			if (name == null || !s_SceneLoaders.TryGetValue(name, out loader))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in s_Roots.ToArray())
			{
				if (!root.m_DontDestroyOnLoad)
					DestroyNow(root);
			}
			s_DestroyQueue.RemoveAll(o => o.m_Destroyed);
			Application.loadedLevelName = name;
			Suspend();
			try
			{
				loader();
			}
			catch (Exception e)
			{
				LogException(e);
			}
			finally
			{
				EndSuspend();
			}
			foreach (GameObject root in s_Roots.ToArray())
				RefreshActivation(root);
			if (s_SceneLoaded != null)
				s_SceneLoaded(name);
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Destroyed)
					Call(mb, "OnApplicationQuit");
			}
			PlayerPrefs.Save();
		}
	}
}

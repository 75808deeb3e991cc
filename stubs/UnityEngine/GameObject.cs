// Stands in for the Unity engine: GameObject, a named node holding a Transform and components.
// Objects made with `new GameObject` or Instantiate live in the scene; prefab assets (Resources.Load)
// are not in the scene, so Find, Update and the other messages never reach them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_InScene;
		internal bool m_DontDestroyOnLoad;
		internal bool m_DestroyPending;

		public int layer;
		// The host gives objects their tags (the code looks some up with FindWithTag, e.g. "MainCamObj").
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_InScene = inScene;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (inScene)
				Engine.AddRoot(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		// Also answered for prefab assets (their own active flags); only scene objects get messages (Live).
		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed)
					return false;
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
						return false;
				}
				return true;
			}
		}

		internal bool Live
		{
			get { return m_InScene && activeInHierarchy; }
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			Engine.RefreshActivation(this);
		}

		// The engine's shortcut properties: the object's component of that kind. The game's models always
		// carry an Animation and a Rigidbody, so a blank one is added when the object has none.
		public Animation animation
		{
			get { return GetOrAddComponent<Animation>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetOrAddComponent<Rigidbody>(); }
		}

		internal T GetOrAddComponent<T>() where T : Component
		{
			T c = GetComponent<T>();
			if (c == null && !m_Destroyed)
				c = AddComponent<T>();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
					return (T)(object)c;
			}
			return default(T);
		}

		internal Component GetComponentOfExactType(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (c.GetType() == type && !c.m_Destroyed)
					return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
					found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			if (own != null)
				return own;
			foreach (Transform child in m_Transform.m_Children)
			{
				if (!child.m_GameObject.activeInHierarchy)
					continue;
				T found = child.m_GameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			CollectInChildren(found, this);
			return found.ToArray();
		}

		static void CollectInChildren<T>(List<T> found, GameObject go)
		{
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.m_Transform.m_Children)
			{
				if (child.m_GameObject.activeInHierarchy)
					CollectInChildren(found, child.m_GameObject);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Engine.AddComponent(this, typeof(T));
		}

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, true);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, true, true);
		}

		// Name, or a path "A/B/C" (leading '/' = from a root); only objects active in the scene.
		public static GameObject Find(string name)
		{
			return Engine.Find(name);
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.AllSceneObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			}
			return null;
		}
	}
}

// Stands in for the Unity engine: Component and Behaviour, the parts attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject == null ? null : m_GameObject.m_Transform; }
		}

		public override string name
		{
			get { return m_GameObject == null ? base.name : m_GameObject.name; }
			set
			{
				if (m_GameObject == null)
					base.name = value;
				else
					m_GameObject.name = value;
			}
		}

		public Animation animation
		{
			get { return m_GameObject == null ? null : m_GameObject.animation; }
		}

		public Rigidbody rigidbody
		{
			get { return m_GameObject == null ? null : m_GameObject.rigidbody; }
		}

		// A particle system always comes with its renderer.
		public Renderer renderer
		{
			get
			{
				if (m_GameObject == null)
					return null;
				// Unity's renderer only looks the renderer up; here a particle system gets one
				// added when it has none.
				return this is ParticleSystem ? m_GameObject.GetOrAddComponent<Renderer>() : m_GameObject.GetComponent<Renderer>();
			}
		}

		public T GetComponent<T>()
		{
			return m_GameObject == null ? default(T) : m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject == null ? default(T) : m_GameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject == null ? new T[0] : m_GameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName)
		{
			if (m_GameObject != null)
				m_GameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			if (m_GameObject != null)
				m_GameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (this is MonoBehaviour)
					Engine.RefreshBehaviour((MonoBehaviour)this);
			}
		}
	}
}

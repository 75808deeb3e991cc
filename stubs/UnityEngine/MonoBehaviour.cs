// Stands in for the Unity engine: MonoBehaviour (the game's scripts) and its coroutines.
// The engine calls Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy by name (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutine.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Messages.FindMethod(GetType(), methodName, 0);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)Engine.Invoke(this, method, null);
			return Coroutine.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in m_Coroutines.ToArray())
			{
				if (c.m_MethodName == methodName)
					c.Stop();
			}
		}

		internal void StopAll()
		{
			foreach (Coroutine c in m_Coroutines.ToArray())
				c.Stop();
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	// A running coroutine: stepped by the engine after Update, as in Unity.
	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> s_Running = new List<Coroutine>();

		readonly MonoBehaviour m_Owner;
		readonly IEnumerator m_Routine;
		internal readonly string m_MethodName;
		internal bool m_Done;
		object m_Waiting;
		float m_ResumeTime;
		int m_StepFrame;

		Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_MethodName = methodName;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (owner.m_GameObject == null || !owner.m_GameObject.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, methodName);
			owner.m_Coroutines.Add(c);
			s_Running.Add(c);
			c.Step();
			return c;
		}

		internal void Stop()
		{
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
			s_Running.Remove(this);
		}

		bool Ready
		{
			get
			{
				if (m_Waiting == null)
					return true;
				if (m_Waiting is WaitForSeconds)
					return Time.time >= m_ResumeTime;
				if (m_Waiting is Coroutine)
					return ((Coroutine)m_Waiting).m_Done;
				if (m_Waiting is WWW)
					return ((WWW)m_Waiting).isDone;
				return true;
			}
		}

		void Step()
		{
			m_StepFrame = Time.frameCount;
			bool more;
			try
			{
				more = m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Engine.LogException(e);
				more = false;
			}
			if (m_Done)
				return;
			if (!more)
			{
				Stop();
				return;
			}
			object yielded = m_Routine.Current;
			m_Waiting = yielded;
			if (yielded is WaitForSeconds)
				m_ResumeTime = Time.time + ((WaitForSeconds)yielded).m_Seconds;
			else if (yielded is IEnumerator)
				m_Waiting = Start(m_Owner, (IEnumerator)yielded, null);
			else if (!(yielded is Coroutine) && !(yielded is WWW))
				m_Waiting = null;
		}

		// Resumes every coroutine whose wait is over (each at most once a frame).
		internal static void ResumeAll()
		{
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done || c.m_StepFrame == Time.frameCount || !c.Ready)
					continue;
				c.Step();
			}
		}
	}
}

// Stands in for the Unity engine: the legacy Animation component, its clips and states. Nothing moves;
// a clip "plays" for its length (scaled by the state's speed) in game time, so isPlaying ends as it would.
// The game's models hold their clips in the model file, which this player doesn't have: asking for a clip by
// name gives a blank clip of DefaultClipLength seconds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		float m_Length = Animation.DefaultClipLength;

		public float length
		{
			get { return m_Length; }
		}
	}

	public class AnimationState
	{
		internal AnimationClip m_Clip;

		public float speed { get; set; }

		public float length
		{
			get { return m_Clip.length; }
		}

		internal AnimationState(AnimationClip clip)
		{
			m_Clip = clip;
			speed = 1f;
		}
	}

	public class Animation : Behaviour
	{
		internal const float DefaultClipLength = 1f;

		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;
		float m_PlayStart;

		AnimationState State(string name)
		{
			AnimationState state;
			if (!m_States.TryGetValue(name, out state))
			{
				state = new AnimationState(new AnimationClip { name = name });
				m_States[name] = state;
			}
			return state;
		}

		public AnimationState this[string name]
		{
			get { return name == null ? null : State(name); }
		}

		public AnimationClip GetClip(string name)
		{
			return name == null ? null : State(name).m_Clip;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null || newName == null)
				return;
			AnimationState state = State(newName);
			state.m_Clip = clip;
		}

		public bool Play()
		{
			if (m_Playing == null)
			{
				foreach (string name in m_States.Keys)
				{
					m_Playing = name;
					break;
				}
			}
			if (m_Playing == null)
				return false;
			m_PlayStart = Time.time;
			return true;
		}

		public bool Play(string animation)
		{
			if (animation == null)
				return false;
			State(animation);
			m_Playing = animation;
			m_PlayStart = Time.time;
			return true;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void Stop()
		{
			m_Playing = null;
		}

		public void Stop(string name)
		{
			if (m_Playing == name)
				m_Playing = null;
		}

		public bool isPlaying
		{
			get { return m_Playing != null && IsPlaying(m_Playing); }
		}

		public bool IsPlaying(string name)
		{
			if (m_Playing == null || m_Playing != name)
				return false;
			AnimationState state = State(name);
			float speed = Math.Abs(state.speed);
			if (speed < 1E-06f)
				return true;
			return (Time.time - m_PlayStart) * speed < state.length;
		}
	}
}

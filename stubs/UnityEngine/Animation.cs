// Stands in for the Unity engine: the legacy Animation component, its clips and states. Nothing moves;
// a clip "plays" for its length (scaled by the state's speed) in game time, so isPlaying ends as it would.
// The game's models hold their clips in the model file, which this player doesn't have: asking for a clip by
// name gives a blank clip of DefaultClipLength seconds, or of the length the description that holds the
// component gives it ("clipLength = CLIP SECONDS"). A clip's events (the art's part) are declared by the
// description that holds the component ("clipEvent = CLIP TIME FUNCTION", see Resources.cs): once the clip
// plays past TIME seconds, FUNCTION is sent to the object, as Unity's animation events are.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		internal float m_Length = Animation.DefaultClipLength;
		// Time in the clip and the function sent then.
		internal readonly List<KeyValuePair<float, string>> m_Events = new List<KeyValuePair<float, string>>();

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

		// The animations playing a clip with events still to send.
		static readonly List<Animation> s_WithEvents = new List<Animation>();

		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;
		float m_PlayStart;
		// The clip time up to which the playing clip's events are sent.
		float m_EventsSentTo;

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

		// "CLIP TIME FUNCTION": an event of that clip (the description's part; Unity keeps it in the clip).
		public string clipEvent
		{
			set
			{
				string[] parts = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				State(parts[0]).m_Clip.m_Events.Add(new KeyValuePair<float, string>(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), parts[2]));
			}
		}

		// "CLIP SECONDS": that clip's length (the art's part, like its events), for clips longer than the default.
		public string clipLength
		{
			set
			{
				string[] parts = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				State(parts[0]).m_Clip.m_Length = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
			}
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
			Begin();
			return true;
		}

		public bool Play(string animation)
		{
			if (animation == null)
				return false;
			State(animation);
			m_Playing = animation;
			Begin();
			return true;
		}

		void Begin()
		{
			m_PlayStart = Time.time;
			m_EventsSentTo = -1f;
			if (State(m_Playing).m_Clip.m_Events.Count > 0 && !s_WithEvents.Contains(this))
				s_WithEvents.Add(this);
		}

		// Each frame after the scripts' Update: the events the playing clips have passed since the last
		// frame go to their objects; a clip stopped, replaced or ended sends no more.
		internal static void SendClipEvents()
		{
			foreach (Animation animation in s_WithEvents.ToArray())
			{
				if (animation.m_Destroyed || animation.m_Playing == null)
				{
					s_WithEvents.Remove(animation);
					continue;
				}
				if (!animation.enabled || !animation.gameObject.activeInHierarchy)
					continue;
				AnimationState state = animation.State(animation.m_Playing);
				float from = animation.m_EventsSentTo;
				float to = (Time.time - animation.m_PlayStart) * Math.Abs(state.speed);
				animation.m_EventsSentTo = to;
				if (to >= state.length)
					s_WithEvents.Remove(animation);
				foreach (KeyValuePair<float, string> e in state.m_Clip.m_Events.ToArray())
				{
					if (e.Key > from && e.Key <= to)
						animation.gameObject.SendMessage(e.Value);
				}
			}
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

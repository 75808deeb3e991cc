// Stands in for the Unity engine: audio. Nothing is heard; a source "plays" its clip for the clip's length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float m_Length = 1f;
	}

	public class AudioSource : Behaviour
	{
		float m_Volume = 1f;
		float m_Start = -1f;
		bool m_Playing;

		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool loop { get; set; }

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp(value, 0f, 1f); }
		}

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null)
					return false;
				return loop || Time.time - m_Start < clip.m_Length;
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_Start = Time.time;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
		}
	}
}

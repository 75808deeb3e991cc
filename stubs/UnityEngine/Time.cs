// Stands in for the Unity engine: Time, advanced by the host's frame loop (EngineHost.RunFrame).
// realtimeSinceStartup is the wall clock, as in Unity, so time-outs on real network replies hold even when
// the host runs frames faster than real time.
namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;

		public static float deltaTime { get; internal set; }
		// The frame's time before the time scale: the host's frame step, as fast as its frames run.
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

		public static float realtimeSinceStartup
		{
			get { return (float)s_Clock.Elapsed.TotalSeconds; }
		}
		internal static int frameCount;

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}
	}
}

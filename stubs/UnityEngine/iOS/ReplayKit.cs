// Stands in for the Unity engine: iOS screen recording. Not available on this player.
namespace UnityEngine.iOS
{
	public static class ReplayKit
	{
		public static bool isAvailable { get { return false; } }
		public static bool isRecording { get { return false; } }

		public static bool StartRecording(bool enableMicrophone)
		{
			return false;
		}

		public static bool StopRecording()
		{
			return false;
		}
	}
}

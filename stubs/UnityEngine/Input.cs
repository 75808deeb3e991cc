// Stands in for the Unity engine: mouse and touch input. The host delivers clicks as messages
// (EngineHost.Click), so the pointer stays still, nothing is touched and no key is pressed.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int index)
		{
			throw new System.ArgumentOutOfRangeException("index", "Index out of bounds.");
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}

		// No keyboard (nor the phone's back key) on this player.
		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}
	}
}

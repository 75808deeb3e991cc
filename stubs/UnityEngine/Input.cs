// Stands in for the Unity engine: mouse and touch input. The host delivers button clicks as messages
// (EngineHost.Click); a tap on the world is the left mouse button going down and up at a screen
// point (EngineHost.MouseDown / MouseUp), each seen for one frame. The pointer stays where it last
// was, nothing is touched and no key is pressed.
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
		static Vector3 s_MousePosition;
		static bool s_MouseDown;
		static bool s_MouseUp;

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		// The host's press or release of the left button at a screen point, for the next frame.
		internal static void SetMouse(Vector3 position, bool down)
		{
			s_MousePosition = position;
			if (down)
				s_MouseDown = true;
			else
				s_MouseUp = true;
		}

		// At the end of each frame: a press or release is seen in one frame only.
		internal static void EndFrame()
		{
			s_MouseDown = false;
			s_MouseUp = false;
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
			return button == 0 && s_MouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_MouseUp;
		}

		// No keyboard (nor the phone's back key) on this player.
		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}
	}
}

// Stand-in for Unity's Input and Touch: the host/tests set the touches, pointer, buttons and tilt; nothing is read from a device.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// Set by the host/tests: the fingers now on the screen.
		public static List<Touch> touchList = new List<Touch>();
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		// Set by the host/tests: device tilt (x right, y up, z out of the screen), in g; lying flat is (0, 0, -1).
		public static Vector3 acceleration = new Vector3(0f, 0f, -1f);

		// Set by the host/tests: pointer position in pixels and the pressed buttons (SetMouseButton).
		public static Vector3 mousePosition;
		static bool[] held = new bool[3];
		static int[] downFrame = { -1, -1, -1 };
		const int Unseen = -2;

		// A press counts as "Down" during the first frame that asks about it.
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !held[button]) downFrame[button] = Unseen;
			held[button] = pressed;
		}
		public static bool GetMouseButtonDown(int button)
		{
			if (downFrame[button] == Unseen) downFrame[button] = Time.frameCount;
			return downFrame[button] == Time.frameCount;
		}
	}
}

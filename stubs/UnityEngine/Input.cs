// Stand-in for the Unity engine's input: keys, mouse and touches, which the host sets each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Tab, LeftShift, RightShift, LeftArrow, RightArrow, UpArrow, DownArrow, A, D, E, Q, S, W, X, Z }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>Host-only: what is held this frame.</summary>
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static List<Touch> touches = new List<Touch>();
		public static bool mouseDown;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
	}
}

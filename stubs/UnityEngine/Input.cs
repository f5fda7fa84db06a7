// Stand-in for Unity's UnityEngine.Input: keys the host presses are down for one frame, and a tap of the host is one
// touch for the next frame (on the object tapped, which UICamera.hoveredObject gives); no mouse.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static HashSet<KeyCode> up = new HashSet<KeyCode>();
		static GameObject tapped;
		internal static GameObject touched;

		public static Vector3 mousePosition
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static int touchCount
		{
			get { return touched != null ? 1 : 0; }
		}

		public static bool GetKey(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		// Unity's key names: "0".."9" for the digit row, lower-case letters.
		public static bool GetKeyDown(string name)
		{
			foreach (KeyCode k in down)
			{
				string n = k.ToString().ToLowerInvariant();
				if ((n.StartsWith("alpha") ? n.Substring(5) : n) == name)
					return true;
			}
			return false;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}

		internal static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		internal static void Touch(GameObject go)
		{
			tapped = go;
		}

		internal static void NextFrame()
		{
			touched = tapped;
			tapped = null;
			up = down;
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			pressed.Clear();
			down.Clear();
			up.Clear();
			tapped = touched = null;
		}
	}
}

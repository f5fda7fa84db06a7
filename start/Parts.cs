// The pieces that the scenes and prefabs are built of: a named child, a label, a button that takes taps and a
// window of the window queue (inactive until shown).
using UnityEngine;

namespace Start
{
	public static class Parts
	{
		public static GameObject Window(GameObject windows, string name)
		{
			GameObject go = Child(windows, name);
			go.AddComponent<QueuedWindow>().DarkenBackgroundType = WindowDarkenType.Full;
			go.SetActive(false);
			return go;
		}

		public static GameObject Button(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.AddComponent<BoxCollider>();
			go.AddComponent<UIButton>();
			return go;
		}

		public static UILabel Label(GameObject parent, string name)
		{
			return Child(parent, name).AddComponent<UILabel>();
		}

		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}

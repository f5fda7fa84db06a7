// The machines' own feature displays in the game scene, each shown only on its machine as its code decides: the
// Werewolf hot streak.
using UnityEngine;

namespace Start
{
	public static class MachineFeaturePrefabs
	{
		public static void Build(GameObject cameraObject)
		{
			GameObject features = Child(cameraObject, "MachineFeatures");
			HotStreak(features);
		}

		// Werewolf's locked bet warms up, then the hot streak burns while its respins win (it listens only on Werewolf).
		static void HotStreak(GameObject features)
		{
			GameObject go = Child(features, "WereWolfHotStreakEffect");
			WereWolfHotStreakEffect effect = go.AddComponent<WereWolfHotStreakEffect>();
			effect.warmingRoot = Child(go, "Warming").transform;
			effect.hotStreakRoot = Child(go, "HotStreak").transform;
		}

		static UILabel Label(GameObject parent, string name)
		{
			return Child(parent, name).AddComponent<UILabel>();
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}

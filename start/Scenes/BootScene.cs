// The first scene: the App object that boots the game (player, configuration, components).
using UnityEngine;

namespace Start
{
	public static class BootScene
	{
		public static void Build()
		{
			GameObject app = new GameObject("App");
			app.AddComponent<App>();
		}
	}
}

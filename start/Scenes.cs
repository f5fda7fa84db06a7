// Registers the scenes that Unity's build would hold, each built in code under Scenes/.
using EngineHost;

namespace Start
{
	public static class Scenes
	{
		public static void Register()
		{
			Host.RegisterScene(Session.FirstScene, BootScene.Build);
		}
	}
}

// Registers the scenes that Unity's build would hold, each built in code under Scenes/.
using EngineHost;

namespace Start
{
	public static class Scenes
	{
		public static void Register()
		{
			Host.RegisterScene(Session.FirstScene, BootScene.Build);
			Host.RegisterScene(MainMenuScene.Name, MainMenuScene.Build);
			LevelManagerPrefab.Register();
			AppPrefabs.Register();
			Host.RegisterScene(GameScene.Name, GameScene.Build);
			ReelDisplayConfigPrefab.Register();
			ReelFXPrefabs.Register();
			MachineDisplayRootPrefab.Register();
			TipsPrefab.Register();
			MoreGamesPrefab.Register();
			MiniGameScene.Register();
			StorePrefabs.Register();
			SalePrefabs.Register();
			ServiceUI.Register();
			TournamentPrefabs.Register();
			ClubsScene.Register();
		}
	}
}

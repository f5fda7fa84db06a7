// The first scene: the App object that boots the game (player, configuration, components), and a splash
// that, once the data is ready, fades in and then loads the main menu.
using UnityEngine;

namespace Start
{
	public static class BootScene
	{
		public static void Build()
		{
			GameObject app = new GameObject("App");
			app.AddComponent<App>().achievements = LobbyScreens.Achievements();
			StorePrefabs.Purchases();
			// StoreRoot loads the store prefab at the start, so the store view is there (for the receipts of a deeplink's reward)
			// before the store is first opened.
			new GameObject("StoreRoot").AddComponent<StoreRoot>();

			GameObject splash = new GameObject("Splash");
			splash.AddComponent<UIPanel>();
			SimpleLoadScene load = splash.AddComponent<SimpleLoadScene>();
			load.sceneName = MainMenuScene.Name;
			TweenAlpha fade = splash.AddComponent<TweenAlpha>();
			fade.from = 0f;
			fade.to = 1f;
			fade.duration = 0.5f;
			fade.eventReceiver = splash;
			fade.callWhenFinished = "doLoadScene";
			ServiceUI.Boot(splash);
			splash.SetActive(false);

			GameObject waitForData = new GameObject("WaitForData");
			waitForData.AddComponent<ActivateAfterDataIsLoaded>().enableGameObject = splash;
		}
	}
}

// The transition screen that TransitionUILoader loads from Resources "game/<gamePathName>/TransitionUI_<gamePathName>":
// TransitionUI with its camera and its four roots (menu to game, game to menu, game to game, other), and the machine
// stats cluster it clones into the menu-to-game root (logo, features, exit button). Each root fades out and
// closes once the next scene is loaded.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class TransitionUIPrefab
	{
		public static Object Build()
		{
			GameObject go = new GameObject("TransitionUI_Slots");
			TransitionUI ui = go.AddComponent<TransitionUI>();
			Inspector.Set(ui, "camera", Child(go, "Camera").AddComponent<Camera>());
			ui.menuToGameTransition = Root(go, "MenuToGame", null);
			ui.gameToMenuTransition = Root(go, "GameToMenu", "Back to the lobby");
			ui.gameToGameTransition = Root(go, "GameToGame", "Loading");
			ui.otherTransition = Root(go, "Other", "Loading");

			GameObject prefabs = Child(go, "Prefabs");
			prefabs.SetActive(false);
			GameObject stats = Child(prefabs, "MachineStats");
			stats.AddComponent<UIPanel>();
			MachineStatsCluster cluster = stats.AddComponent<MachineStatsCluster>();
			cluster.logoTweenToTransform = Child(Child(stats, "LogoHolder"), "LogoTweenTo").transform;
			cluster.machineLogoRoot = Child(stats, "Logo").transform;
			MachineFeatureInfo features = Child(stats, "Features").AddComponent<MachineFeatureInfo>();
			features.minigameLabel = Child(features.gameObject, "MiniGame").AddComponent<UILabel>();
			features.reelsetLabel = Child(features.gameObject, "Reels").AddComponent<UILabel>();
			cluster.machineFeatureInfo = features;
			cluster.exitButton = Child(stats, "Exit");
			cluster.exitButton.AddComponent<BoxCollider>();
			UIButtonMessage exit = cluster.exitButton.AddComponent<UIButtonMessage>();
			exit.target = stats;
			exit.functionName = "ExitOnClick";
			UILabel loading = Child(stats, "Loading").AddComponent<UILabel>();
			loading.text = "Loading";
			cluster.loadingGraphic = loading.gameObject;
			Inspector.Set(ui, "machineStatsPrefab", cluster);
			return go;
		}

		static Transform Root(GameObject parent, string name, string text)
		{
			GameObject go = Child(parent, name);
			if (text != null)
			{
				Child(go, "Label").AddComponent<UILabel>().text = text;
			}
			FadeOutOnLevelWasLoaded fade = go.AddComponent<FadeOutOnLevelWasLoaded>();
			fade.fadeTime = 0.5f;
			fade.disableWhenComplete = FadeOutOnLevelWasLoaded.DisableWhenCompleteOptions.Self;
			return go.transform;
		}
	}
}

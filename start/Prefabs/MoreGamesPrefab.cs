// The more games screen that MoreGamesInstantiator loads from Resources "MoreGames_Contents": MoreGamesCreator with its
// grid and item (the game's icon, title, play and install marks, a tap that opens the game or its store page), and
// the button back to the lobby.
using EngineHost;
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class MoreGamesPrefab
	{
		public static void Register()
		{
			Host.RegisterPrefab("MoreGames_Contents", Build);
			Host.RegisterPrefab("game/Slots/Background_Slots", LobbyScreens.Background);
		}

		static Object Build()
		{
			GameObject go = new GameObject("MoreGames_Contents");
			MoreGamesCreator creator = go.AddComponent<MoreGamesCreator>();
			creator.grid = Child(go, "Grid").AddComponent<UIGrid>();
			GameObject back = Child(go, "Back");
			back.AddComponent<BoxCollider>();
			back.AddComponent<MoreGamesReturnToLobbyButton>();

			GameObject templates = Child(go, "Templates");
			templates.SetActive(false);
			GameObject itemObject = Child(templates, "MoreGamesItem");
			MoreGamesItem item = itemObject.AddComponent<MoreGamesItem>();
			item.texture = Child(itemObject, "Icon").AddComponent<UITexture>();
			item.gameTitle = Child(itemObject, "Title").AddComponent<UILabel>();
			item.playButtonUI = Child(itemObject, "Play");
			Child(item.playButtonUI, "Label").AddComponent<UILabel>().text = "Play";
			item.installButtonUI = Child(itemObject, "Install");
			Child(item.installButtonUI, "Label").AddComponent<UILabel>().text = "Install";
			item.comingSoon = Child(itemObject, "ComingSoon");
			item.colliderObject = itemObject;
			itemObject.AddComponent<BoxCollider>();
			UIButtonMessage message = itemObject.AddComponent<UIButtonMessage>();
			message.target = itemObject;
			message.functionName = "OnButtonClick";
			creator.itemPrefab = item;
			return go;
		}
	}
}

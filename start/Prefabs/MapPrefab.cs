// The lobby's level map: MapRoot's map (MapManager) with a node per level (UIMapNode; every tenth an idol), the
// player's character on the current node, its Map button (MapHandler.OpenMapNormal) and close (the map fades out and
// turns itself off), and the MapOpener window that MapHandler closes with it. Art is blank.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class MapPrefab
	{
		const int Nodes = 30;

		public static void Lobby(GameObject windows)
		{
			GameObject root = new GameObject("MapRoot");
			MapRoot mapRoot = root.AddComponent<MapRoot>();
			mapRoot.uiMapRoot = Child(root, "Map");
			MapManager manager = mapRoot.uiMapRoot.AddComponent<MapManager>();
			manager.mapContents = Child(mapRoot.uiMapRoot, "Contents");
			manager.alphaTween = manager.mapContents.AddComponent<TweenAlpha>();
			manager.alphaTween.enabled = false;
			manager.alphaTween.duration = 0.5f;
			manager.nodes = new UIMapNode[Nodes];
			for (int i = 0; i < Nodes; i++)
			{
				GameObject go = Child(manager.mapContents, "Node" + (i + 1));
				go.transform.localPosition = new Vector3(i * 50f, 0f, 0f);
				UIMapNode node = go.AddComponent<UIMapNode>();
				node.nodeNumberLabel = Label(go, "Number");
				node.particleSystem = go.AddComponent<ParticleSystem>();
				node.stages = new GameObject[] { Child(go, "Empty"), Child(go, "Current"), Child(go, "Complete") };
				node.isIdol = (i + 1) % 10 == 0;
				if (node.isIdol)
				{
					node.idolGroup = Child(go, "Idol");
					node.idolSprite = Child(node.idolGroup, "Sprite").AddComponent<UISprite>();
				}
				manager.nodes[i] = node;
			}
			manager.character = Child(manager.mapContents, "Character").transform;
			Message(Button(manager.mapContents, "Close"), mapRoot.uiMapRoot, "PlayAlphaTween");
			manager.mapContents.SetActive(false);

			GameObject handler = new GameObject("MapHandler");
			Window(windows, "MapOpener").AddComponent<MapOpener>();
			Message(Button(handler, "MapButton"), handler.AddComponent<MapHandler>().gameObject, "OpenMapNormal");
		}

		static void Message(GameObject button, GameObject target, string function)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
	}
}

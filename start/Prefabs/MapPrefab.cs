// The level map: MapRoot's map (MapManager) with a node per level (UIMapNode; every tenth an idol), the player's
// character on the current node, close (the map fades out and turns itself off), and the MapOpener window that
// MapHandler closes with it. In the lobby its Map button shows it (MapHandler.OpenMapNormal); in the game scene of the
// games with a map, a level up shows it with its reward (UIMapReward) in place of the level-up popup. Art is blank.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class MapPrefab
	{
		const int Nodes = 30;

		// The games whose economy flags a level-up reward on every level, which the map's reward pays in place of the
		// level-up popup: SexySlots (the FairyTale economy; MapHandler looks for "the MapFairyTale") and NoLimitsInner (the
		// Pharaoh economy, whose idol levels the nodes show). Under SLOTS the game scene keeps the level-up popup.
		public static bool InGame
		{
			get
			{
				return ApplicationConfigPrefab.Game == GlobalGameNames.GameNames.SexySlots || ApplicationConfigPrefab.Game == GlobalGameNames.GameNames.NoLimitsInner;
			}
		}

		public static void Lobby(GameObject windows)
		{
			Map(windows);
			GameObject handler = new GameObject("MapHandler");
			Message(Button(handler, "MapButton"), handler.AddComponent<MapHandler>().gameObject, "OpenMapNormal");
		}

		// The map with its reward: level, the reward's text and the button that collects (or continues), the level's
		// credits counting up over coin stacks of their own.
		public static void Game(GameObject windows)
		{
			if (!InGame)
			{
				return;
			}
			MapManager manager = Map(windows);
			new GameObject("MapHandler").AddComponent<MapHandler>();
			GameObject go = Child(manager.gameObject, "Reward");
			go.SetActive(false);
			UIMapReward reward = go.AddComponent<UIMapReward>();
			reward.levelLabel = Label(go, "Level");
			reward.detailLabel = Label(go, "Detail");
			reward.windowScaleTween = go.AddComponent<TweenScale>();
			reward.windowBGFadeTween = go.AddComponent<TweenAlpha>();
			reward.collectButton = Button(go, "Collect").GetComponent<UIButton>();
			reward.collectLabel = Label(reward.collectButton.gameObject, "Label");
			GameObject cluster = Child(go, "Rewards");
			reward.rewardsCluster = cluster.AddComponent<LevelUpRewardCluster>();
			reward.rewardsCluster.freeCurrencyLabel = Label(cluster, "FreeCurrency");
			GameObject amount = Child(cluster, "Amount");
			amount.AddComponent<UILabel>();
			reward.rewardsCluster.rewardCountUpLabel = amount.AddComponent<CountUpLabel>();
			GeneralCoinStackManager stacks = Inspector.Serialized(Child(cluster, "CoinStacks").AddComponent<GeneralCoinStackManager>());
			stacks.coinStacks = new GeneralCoinStack[0];
			reward.rewardsCluster.coinStackManager = stacks;
			manager.rewardWindow = reward;
		}

		static MapManager Map(GameObject windows)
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

			Window(windows, "MapOpener").AddComponent<MapOpener>();
			return manager;
		}

		static void Message(GameObject button, GameObject target, string function)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
	}
}

// The lobby's own screens, built into the main menu scene: the 3-D carousel that shows the machine buttons
// (CarouselRecycler takes MachineStateManager's buttons from the Machines object once they are created and hands
// them to its nodes, turned to the machine last played, PlayerPrefs "levelIndex"); the VIP early access window;
// the tips (RandomMessage from the RandomMessageSetting asset, TextRandomizer's greeting), in the lobby and the game;
// the achievements button; the connect-to-Facebook button.
using UnityEngine;

namespace Start
{
	public static class LobbyScreens
	{
		public static void Build(GameObject machines, GameObject windows)
		{
			GameObject prefabs = new GameObject("LobbyPrefabs");
			prefabs.SetActive(false);
			Camera camera = new GameObject("LobbyCamera").AddComponent<Camera>();
			BuildCarousel(machines, prefabs, camera);
			VIPEarlyAccessWindow(windows);
			AchievementsButton();
			GameObject facebook = new GameObject("ConnectFacebookButton");
			facebook.AddComponent<BoxCollider>();
			facebook.AddComponent<ConnectToFacebook>();
			Child(facebook, "Label").AddComponent<UILabel>().text = "Connect to Facebook";
			GameObject tips = Tips(RandomMessageSetting.RMSet.Lobby);
			GameObject greeting = Child(tips, "Greeting");
			greeting.AddComponent<UILabel>();
			Inspector.Set(greeting.AddComponent<TextRandomizer>(), "possibleText", new string[] { "Welcome back!", "Feeling lucky today?", "Ready for a spin?" });
		}

		// The game's achievements are on (App's asset); their ids stay the asset's defaults.
		public static AchievementsForGame Achievements()
		{
			AchievementsForGame achievements = ScriptableObject.CreateInstance<AchievementsForGame>();
			achievements.enabledForGame = true;
			return achievements;
		}

		// The button that shows the achievements list (through the sign-in service, which is not available here).
		static void AchievementsButton()
		{
			GameObject go = new GameObject("AchievementsButton");
			go.AddComponent<BoxCollider>();
			go.AddComponent<UIAchievementButton>().buttonGroup = go;
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = go;
			message.functionName = "ButtonClicked";
		}

		// The game scene's part: a tip from the game set, and one from the game's own list of tips.
		public static void BuildGame(GameObject cameraObject)
		{
			GameObject tips = Tips(RandomMessageSetting.RMSet.GamePlay);
			GameObject display = Child(tips, "TipDisplay");
			display.AddComponent<UILabel>();
			display.AddComponent<RandomMessageDisplay>().listOfMessages = new RandomMessageDisplay.Message[] { Tip("tip_game_bet", true, false, false), Tip("tip_store", false, false, true), Tip("tip_vip_points", false, true, false) };
		}

		// The tips panel, shut until the player taps TipsButton (each opening draws new tips); Close shuts it.
		static GameObject Tips(RandomMessageSetting.RMSet set)
		{
			GameObject tips = new GameObject("Tips");
			tips.SetActive(false);
			GameObject tip = Child(tips, "Tip");
			tip.AddComponent<UILabel>();
			tip.AddComponent<RandomMessage>().displaySet = set;
			Activate(Child(tips, "Close"), tips, false);
			Activate(new GameObject("TipsButton"), tips, true);
			return tips;
		}

		static void Activate(GameObject button, GameObject target, bool state)
		{
			button.AddComponent<BoxCollider>();
			UIButtonActivate activate = button.AddComponent<UIButtonActivate>();
			activate.target = target;
			activate.state = state;
		}

		static RandomMessageDisplay.Message Tip(string key, bool noCondition, bool isPurchaser, bool isNotPurchaser)
		{
			RandomMessageDisplay.Message message = Inspector.Serialized(new RandomMessageDisplay.Message());
			message.localizationKey = key;
			message.noCondition = noCondition;
			message.isPurchaser = isPurchaser;
			message.isNotPurchaser = isNotPurchaser;
			return message;
		}

		// Tells a player below the VIP level that a coming-soon machine opens early for VIPs.
		static void VIPEarlyAccessWindow(GameObject windows)
		{
			GameObject go = Child(windows, "VIPEarlyAccessInfoWindow");
			go.AddComponent<QueuedWindow>().DarkenBackgroundType = WindowDarkenType.Full;
			VIPEarlyAccessInfoWindow window = go.AddComponent<VIPEarlyAccessInfoWindow>();
			window.borderColor = Child(go, "Border").AddComponent<UISprite>();
			window.machineSprite = Child(go, "Machine").AddComponent<UISprite>();
			window.logoSprite = Child(go, "Logo").AddComponent<UISprite>();
			Child(go, "Message").AddComponent<UILabel>().text = "VIP early access";
			GameObject close = Child(go, "Close");
			close.AddComponent<BoxCollider>();
			UIButtonMessage message = close.AddComponent<UIButtonMessage>();
			message.target = go;
			message.functionName = "OnClosePressed";
			go.SetActive(false);
		}

		// One carousel node per machine, so that every machine stays on show; GameControlUI starts the recycler
		// once the machine buttons exist (OnMachinesCreated).
		static void BuildCarousel(GameObject machines, GameObject prefabs, Camera camera)
		{
			GameObject hingeObject = new GameObject("CarouselHinge");
			hingeObject.AddComponent<Rigidbody>();
			HingeJoint hinge = hingeObject.AddComponent<HingeJoint>();
			SaveRotation save = hingeObject.AddComponent<SaveRotation>();
			save.hinge = hinge;
			hingeObject.AddComponent<DragRigidbodyCarousel>();
			GameObject carouselObject = Child(hingeObject, "Carousel");
			UICarousel carousel = carouselObject.AddComponent<UICarousel>();
			carousel.hingeJoint = hinge;
			carousel.savedRotation = save;

			GameObject node = Child(prefabs, "CarouselNode");
			node.AddComponent<CarouselNode>().pivot = Child(node, "Pivot").transform;

			CarouselRecycler recycler = machines.AddComponent<CarouselRecycler>();
			recycler.carousel = carousel;
			recycler.displayNodeDumpObject = machines;
			recycler.templateCarouselNode = node;
			recycler.viewingCamera = camera;
			recycler.numNodes = LevelManager.Instance.levels.Length;
			recycler.doNotInitAutomatically = true;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}

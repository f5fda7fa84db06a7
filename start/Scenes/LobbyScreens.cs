// The lobby's own screens, built into the main menu scene: the 3-D carousel that shows the machine buttons
// (CarouselRecycler takes MachineStateManager's buttons from the Machines object once they are created and hands
// them to its nodes, turned to the machine last played, PlayerPrefs "levelIndex"); the VIP early access window;
// the tips (RandomMessage from the RandomMessageSetting asset, TextRandomizer's greeting), in the lobby and the game;
// the achievements button; the connect-to-Facebook button; the player's avatar and profile.
using UnityEngine;
using static Start.Parts;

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
			GameObject avatarGrid = Profile(prefabs);
			GameObject moreGames = new GameObject("MoreGamesPage");
			moreGames.SetActive(false);
			moreGames.AddComponent<MoreGamesInstantiator>().activeOnStart = true;
			Activate(new GameObject("MoreGamesButton"), moreGames, true);
			new GameObject("CameraManager").AddComponent<CameraManager>();
			Layouts(avatarGrid);
			GameObject invite = new GameObject("InviteButton");
			invite.AddComponent<BoxCollider>();
			invite.AddComponent<UIInviteFriendsSocialViralButton>();
			GameObject inviteLink = new GameObject("InviteLinkButton");
			inviteLink.AddComponent<BoxCollider>();
			inviteLink.AddComponent<UIInviteFriendsSocialViralButtonDIYURL>();
			new GameObject("Background").AddComponent<GameBackgroundSwitcher>();
			GameObject facebook = new GameObject("ConnectFacebookButton");
			facebook.AddComponent<BoxCollider>();
			facebook.AddComponent<ConnectToFacebook>();
			Child(facebook, "Label").AddComponent<UILabel>().text = "Connect to Facebook";
			GameObject tips = Tips(RandomMessageSetting.RMSet.Lobby);
			GameObject greeting = Child(tips, "Greeting");
			greeting.AddComponent<UILabel>();
			Inspector.Set(greeting.AddComponent<TextRandomizer>(), "possibleText", new string[] { "Welcome back!", "Feeling lucky today?", "Ready for a spin?" });
		}

		// The game's colour theme (Game loads it from "game/<gamePathName>/ColorTheme_<game>") with its avatars atlas.
		public static Object ColorTheme()
		{
			GameColorTheme theme = ScriptableObject.CreateInstance<GameColorTheme>();
			theme.avatarsAtlas = new GameObject("AvatarsAtlas").AddComponent<UIAtlas>();
			foreach (string name in new string[] { "avatar_01", "avatar_02", "avatar_03", "avatar_04", "avatar_05", "avatar_06", "bigstar" })
			{
				UIAtlas.Sprite sprite = new UIAtlas.Sprite();
				sprite.name = name;
				theme.avatarsAtlas.spriteList.Add(sprite);
			}
			return theme;
		}

		// The player's profile: the avatar in the top bar, and behind ProfileButton the avatar choice (one slot per avatar
		// of the theme's atlas) with the player's VIP card; choosing shows the edit-profile panel.
		static GameObject Profile(GameObject prefabs)
		{
			GameObject profile = new GameObject("Profile");
			UISprite icon = Child(profile, "PlayerIcon").AddComponent<UISprite>();
			icon.gameObject.AddComponent<SetToAvatarAtlas>();
			GameObject selection = Child(profile, "AvatarSelection");
			selection.SetActive(false);
			Activate(Child(profile, "ProfileButton"), selection, true);
			AvatarManager manager = Child(profile, "AvatarManager").AddComponent<AvatarManager>();
			manager.avatarAtlas = Child(manager.gameObject, "AvatarAtlas").AddComponent<UIAtlas>();
			manager.playerIcon = icon;
			manager.playerIcon2 = Child(selection, "Current").AddComponent<UISprite>();
			manager.avatarSelection = selection;

			GameObject slot = Child(prefabs, "AvatarSlot");
			slot.AddComponent<BoxCollider>();
			slot.AddComponent<UISprite>().gameObject.AddComponent<SetToAvatarAtlas>();
			slot.AddComponent<AvatarSlot>().icon = slot.GetComponent<UISprite>();
			GameObject grid = Child(selection, "Grid");
			AvatarPopulator populator = grid.AddComponent<AvatarPopulator>();
			populator.grid = grid.AddComponent<UIGrid>();
			populator.prefab = slot;
			populator.avatarSlots = new System.Collections.Generic.List<AvatarSlot>();
			populator.editProfile = Child(profile, "EditProfile");
			populator.editProfile.AddComponent<UpdateProfilePopup>();
			Child(populator.editProfile, "Label").AddComponent<UILabel>().text = "Profile saved";
			Activate(Child(populator.editProfile, "Close"), populator.editProfile, false);
			populator.editProfile.SetActive(false);

			GameObject card = Child(selection, "PlayerCard");
			UIPlayerCard playerCard = card.AddComponent<UIPlayerCard>();
			playerCard.progressBar = Child(card, "Progress").AddComponent<UISlider>();
			playerCard.amountLabels = new UILabel[] { Child(card, "Amount0").AddComponent<UILabel>(), Child(card, "Amount1").AddComponent<UILabel>() };
			playerCard.percentLabels = new UILabel[] { Child(card, "Percent0").AddComponent<UILabel>(), Child(card, "Percent1").AddComponent<UILabel>() };
			playerCard.tierColors = new Color[0];
			return grid;
		}

		// Portrait and landscape: the layouts manager (kept across scenes) follows the screen's shape; marks that show in one
		// layout, a root whose content MonolithScalar scales to the layout, the avatar grid's orientation, and the button
		// that pins the screen to landscape.
		static void Layouts(GameObject grid)
		{
			new GameObject("UISavedLayoutsManager").AddComponent<UISavedLayoutsManager>();
			GameObject marks = new GameObject("LayoutMarks");
			foreach (UISavedLayoutType type in new UISavedLayoutType[] { UISavedLayoutType.Landscape, UISavedLayoutType.Portrait })
			{
				GameObject mark = Child(marks, type.ToString());
				mark.AddComponent<UILabel>().text = type.ToString();
				UISavedLayoutSetActive setActive = marks.AddComponent<UISavedLayoutSetActive>();
				setActive.target = mark;
				setActive.landscapeLayout = new UISavedLayoutSetActive.UISavedLayoutData();
				setActive.landscapeLayout.activeState = type == UISavedLayoutType.Landscape;
				setActive.portraitLayout = new UISavedLayoutSetActive.UISavedLayoutData();
				setActive.portraitLayout.activeState = type == UISavedLayoutType.Portrait;
			}
			GameObject root = new GameObject("LayoutRoot");
			root.AddComponent<UIRoot>();
			Child(root, "Scaled").AddComponent<MonolithScalar>();
			UIGridOrientation orientation = grid.AddComponent<UIGridOrientation>();
			orientation.grid = grid.GetComponent<UIGrid>();
			orientation.portraitMaxPerLine = 2;
			GameObject button = new GameObject("LockOrientationButton");
			button.AddComponent<BoxCollider>();
			button.AddComponent<LockScreenOrientationButton>();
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

			// The game's background, and the machine's own one (each machine's "<level>_BG", shown for the current machine,
			// with the generic one).
			new GameObject("Background").AddComponent<GameBackgroundSwitcher>();
			GameObject machineBackground = Child(cameraObject, "MachineBackground");
			foreach (LevelDefinition level in LevelManager.Instance.levels)
			{
				Child(machineBackground, level.backgroundSetName).SetActive(false);
			}
			GameObject generic = Child(machineBackground, "GenericBG");
			generic.SetActive(false);
			machineBackground.AddComponent<ActivateBackgroundBasedOnMachine>().genericBG = generic.transform;
		}

		// The game's background that GameBackgroundSwitcher loads from "game/<gamePathName>/Background_<gamePathName>".
		public static Object Background()
		{
			GameObject go = new GameObject("Background_Slots");
			go.AddComponent<UITexture>();
			return go;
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
	}
}

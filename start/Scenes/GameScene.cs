// The slots game scene ("<gamePathName>_Game"): the reels and their ReelsManager under the camera, the lines, win
// boxes and win cycler, the HUD and spin controls of GameControlUI, the player's score, the free-spin UI and the
// window queue with its popups (level up, out of credits, the win effects). Prefabs set on these components
// are templates under an inactive holder.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class GameScene
	{
		public const string Name = "Slots_Game";

		/// <summary>
		/// Build runs its steps in order because later builders look up earlier objects:
		/// BuildJackpotAndWins finds GameControlUI, Windows, Jackpot, BackToMenu, BetList and
		/// CreditsLabel by name, and it finds WinBoxes as a component under the camera. BuildReels,
		/// BuildControls and BuildWindows must therefore run before it.
		/// </summary>
		public static void Build()
		{
			// Templates are parented here and kept by reference on the components that spawn them.
			// Because the holder is inactive, its children stay inactive in the hierarchy, so
			// their components do not run and nothing in them shows.
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);

			// The Game component sits on its own root object, outside the UI Root and its camera.
			new GameObject("Game").AddComponent<Game>();

			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>();
			// The camera is tagged MainCamera so that Camera.main returns it; every builder below
			// hangs its objects under this camera.
			GameObject cameraObject = Child(root, "Camera");
			cameraObject.tag = "MainCamera";
			// NGUI's root makes the UI's units the screen's pixels: the camera sees half the 720-pixel height above and below.
			cameraObject.AddComponent<Camera>().orthographicSize = 360f;
			// UICamera is NGUI's event camera, and it raycasts against the colliders under it.
			// This is why every button here needs a collider.
			cameraObject.AddComponent<UICamera>();

			// The remaining builders fill the camera in this order. Any builder that searches by
			// name or component must follow the builders that create what it searches for.
			BuildReels(cameraObject, prefabs);
			BuildControls(cameraObject);
			Child(cameraObject, "PlayerScore").AddComponent<PlayerScore>();
			BuildFreeSpinUI(cameraObject);
			BuildWindows(cameraObject);
			MachineFeaturePrefabs.Build(cameraObject);
			LobbyScreens.BuildGame(cameraObject);
			MiniGameParts.Build(cameraObject);
			DoubleUpPrefab.Build(cameraObject, prefabs);
			TournamentPrefabs.Game(cameraObject);
			BuildJackpotAndWins(cameraObject, prefabs);
			TutorialPrefab.Build(cameraObject);
		}

		/// <summary>
		/// Builds the reels and the objects around them. Reels, symbols, win boxes and handlers are
		/// made as templates under the inactive holder, while the managers live under the camera.
		/// </summary>
		static void BuildReels(GameObject cameraObject, GameObject prefabs)
		{
			GameObject reelsObject = Child(cameraObject, "ReelsManager");
			// The AudioSource sits on the same object as the ReelsManager, which has its spin-loop
			// sounds.
			reelsObject.AddComponent<AudioSource>();
			ReelsManager reels = reelsObject.AddComponent<ReelsManager>();
			Inspector.Set(reels, "reelDisplayPrefab", ReelPrefabs.Reel(prefabs));
			Inspector.Set(reels, "symbolsPanel", Child(reelsObject, "SymbolsPanel").AddComponent<UIPanel>());
			// The animation configuration is created in code, so it holds
			// ReelAnimationConfiguration's default values and no asset is involved.
			Inspector.Set(reels, "animConfig", ScriptableObject.CreateInstance<ReelAnimationConfiguration>());
			Inspector.Set(reels, "expandingWildHandlerPrefab", ReelPrefabs.ExpandingWildHandler(prefabs));
			Inspector.Set(reels, "expandingRowHanderPrefab", ReelPrefabs.ExpandingRowHandler(prefabs));
			reels.reelSymbolPrefab = ReelPrefabs.Symbol(prefabs);
			reels.motionBlurSymbolPrefab = ReelPrefabs.MotionBlurSymbol(prefabs);
			reels.highlightersPanel = Child(reelsObject, "HighlightersPanel").AddComponent<UIPanel>();
			reels.spinLoopsSounds = new AudioClip[] { new AudioClip() };
			// Normal spins get two patterns and free spins get four. Each pattern turns every reel
			// the same way, and the list alternates forward (1) and back (-1).
			reels.spinDirectionsNormal = new ReelsManager.SpinDirectionPattern[] { Pattern(1), Pattern(-1) };
			reels.spinDirectionsFreespin = new ReelsManager.SpinDirectionPattern[] { Pattern(1), Pattern(-1), Pattern(1), Pattern(-1) };

			// The ReelFX root gets three layers, each with its own UIPanel: two foreground layers
			// and one background. The ReelsManager keeps the root.
			GameObject fxObject = Child(reelsObject, "ReelFX");
			ReelFX.ReelFXRoot fx = fxObject.AddComponent<ReelFX.ReelFXRoot>();
			Inspector.Set(fx, "foregroundOnTop", FXPanel(fxObject, "ForegroundOnTop"));
			Inspector.Set(fx, "foregroundMiddle", FXPanel(fxObject, "ForegroundMiddle"));
			Inspector.Set(fx, "background", FXPanel(fxObject, "Background"));
			reels.reelFX = fx;

			// LinesRoot sits under its own LinesPanel object, and the LinesManager is a separate
			// child of the camera that holds LinesRoot by reference.
			GameObject linesParent = Child(cameraObject, "LinesPanel");
			GameObject linesRoot = Child(linesParent, "LinesRoot");
			linesRoot.tag = "Lines";
			LinesManager lines = Child(cameraObject, "LinesManager").AddComponent<LinesManager>();
			lines.linesRoot = linesRoot;
			Inspector.Set(lines, "lineMaterial", new Material((Shader)null));
			Inspector.Set(lines, "lineColor", new Color[] { Color.white, Color.red, Color.green, Color.blue, Color.yellow });

			WinBoxes winBoxes = Child(cameraObject, "WinBoxes").AddComponent<WinBoxes>();
			winBoxes.winBoxPrefab = ReelPrefabs.WinBox(prefabs);
			// The darkening sprite behind the win boxes belongs to WinBoxes and starts hidden.
			GameObject darken = Child(cameraObject, "DarkenReels");
			winBoxes.darkenBG = darken.AddComponent<UISprite>();
			darken.SetActive(false);

			Child(cameraObject, "ReelWinCycler").AddComponent<ReelWinCycler>();
			Child(cameraObject, "SymbolPositions2D").AddComponent<SymbolPositions2D>();
			// The flying experience symbol is built from a motion-blur symbol template. It is
			// renamed and given a FlyToTarget, and it is linked to the WinBoxes created above.
			FlyingExpSymbolHandler flyingExp = Child(cameraObject, "FlyingExpSymbolHandler").AddComponent<FlyingExpSymbolHandler>();
			flyingExp.flyingExpSymbolPrefb = ReelPrefabs.MotionBlurSymbol(prefabs).gameObject;
			flyingExp.flyingExpSymbolPrefb.name = "FlyingExpSymbol";
			Inspector.Serialized(flyingExp.flyingExpSymbolPrefb.AddComponent<FlyToTarget>());
			flyingExp.winBoxes = winBoxes;
		}

		// One spin direction for every reel (the machines have 3 or 5 reels).
		static ReelsManager.SpinDirectionPattern Pattern(int direction)
		{
			ReelsManager.SpinDirectionPattern pattern = new ReelsManager.SpinDirectionPattern();
			// The array has five equal entries. For example, Pattern(-1) gives {-1, -1, -1, -1,
			// -1}.
			pattern.pattern = new int[] { direction, direction, direction, direction, direction };
			return pattern;
		}

		static ReelFX.ReelFXPanel FXPanel(GameObject parent, string name)
		{
			// Each FX layer is its own GameObject with a UIPanel. The ReelFXPanel is returned so
			// the root's field can hold it.
			GameObject go = Child(parent, name);
			go.AddComponent<UIPanel>();
			return go.AddComponent<ReelFX.ReelFXPanel>();
		}

		// The HUD (credits, level, XP bar, total bet, last win, jackpot) and the spin controls.
		static void BuildControls(GameObject cameraObject)
		{
			// GameControlUI gets its labels, sliders and buttons from the children created below,
			// and the later builders add more fields to it, such as winMessageStack, coinStacks
			// and lowCreditsSlideDownPrompt.
			GameObject controls = Child(cameraObject, "GameControlUI");
			GameControlUI ui = controls.AddComponent<GameControlUI>();

			// The credits label is not a GameControlUI field; its text comes from
			// DebugSetLabelToPlayerStat. CoinStacks later finds this object by the name
			// CreditsLabel to use as the coins' target, so renaming it breaks that lookup.
			GameObject credits = Child(controls, "CreditsLabel");
			credits.AddComponent<UILabel>();
			credits.AddComponent<DebugSetLabelToPlayerStat>();
			ui.levelLabel = Label(controls, "LevelLabel");
			ui.expLabel = Label(controls, "XPLabel");
			ui.nextLevelLabel = Label(controls, "NextLevelLabel");
			GameObject bar = Child(controls, "XPBar");
			bar.tag = "RubyExpBar";
			ui.expSlider = bar.AddComponent<UISlider>();
			// The slider's foreground is the Foreground child's transform, and the particle
			// effect's orbs live in a sibling child of the bar.
			ui.expSlider.foreground = Child(bar, "Foreground").transform;
			ui.expSliderEffect = bar.AddComponent<SliderParticleEffect>();
			ui.expSliderEffect.energyOrbs = Child(bar, "EnergyOrbs").AddComponent<ParticleSystem>();

			GameObject totalBet = Child(controls, "TotalBetLabel");
			// The TotalBetLabel gets the UILabel on its own object. The next line fetches the same
			// component again to turn off the metric conversion.
			totalBet.AddComponent<TotalBetLabel>().betLabel = totalBet.AddComponent<UILabel>();
			totalBet.GetComponent<TotalBetLabel>().converToMetric = false;
			GameObject lastWin = Child(controls, "LastWinLabel");
			lastWin.AddComponent<UILabel>();
			lastWin.AddComponent<LastWinLabel>();
			GameObject jackpot = Child(controls, "Jackpot");
			UIJackpot uiJackpot = jackpot.AddComponent<UIJackpot>();
			uiJackpot.jackpotLabel = Label(jackpot, "JackpotLabel");
			// The UIJackpot is wired into GameControlUI here. BuildJackpotAndWins later finds this
			// object by the name Jackpot and adds SaveJackpot to it.
			ui.uiJackPot = uiJackpot;

			GameObject spin = Button(controls, "SpinButton");
			spin.AddComponent<SpinButton>().spinLabel = Label(spin, "SpinLabel");
			Button(controls, "BetPlus").AddComponent<BetPlusMinusButton>().plusOrMinus = BetPlusMinusButton.PlusOrMinus.Plus;
			Button(controls, "BetMinus").AddComponent<BetPlusMinusButton>().plusOrMinus = BetPlusMinusButton.PlusOrMinus.Minus;
			// BetList is a popup list. Its text label and BetPopupList's label are the same
			// UILabel, and BuildJackpotAndWins later tags this object BetButton.
			GameObject betList = Child(controls, "BetList");
			betList.AddComponent<BoxCollider>();
			UIPopupList popup = betList.AddComponent<UIPopupList>();
			BetPopupList bets = betList.AddComponent<BetPopupList>();
			bets.betPopupLabel = Label(betList, "BetLabel");
			popup.textLabel = bets.betPopupLabel;
			GameObject maxBet = Button(controls, "MaxBet");
			maxBet.tag = "MaxBet";
			maxBet.AddComponent<MaxBetButton>();
			// maxBetButton reads the UIButton from the object that Button returned.
			ui.maxBetButton = maxBet.GetComponent<UIButton>();
			GameObject lines = Button(controls, "Lines");
			lines.AddComponent<LinesButton>().linesLabel = Label(lines, "LinesLabel");
			// AutoSpin is a checkbox that starts unchecked, and ButtonAutoSpin shows either the On
			// child or the Off child.
			GameObject auto = Child(controls, "AutoSpin");
			auto.AddComponent<BoxCollider>();
			auto.AddComponent<UICheckbox>().startsChecked = false;
			ButtonAutoSpin autoSpin = auto.AddComponent<ButtonAutoSpin>();
			autoSpin.showWhenOn = Child(auto, "On").transform;
			autoSpin.showWhenOff = Child(auto, "Off").transform;
			// BackToMenu is found by name twice: below for DisableButtonDuringFreespins, and in
			// BuildJackpotAndWins for the jackpot save message.
			Inspector.Serialized(Button(controls, "BackToMenu").AddComponent<ButtonBackToMenu>());
			StorePrefabs.StoreButton(controls, PurchasePoints.Store_Game_Button);
			// The bet buttons refuse taps while a spin, free spins or respins run; the way back while free spins run.
			foreach (string bet in new string[] { "BetPlus", "BetMinus", "MaxBet" })
			{
				// transform.Find needs these exact child names. If a name is not found, Find
				// returns null and .gameObject throws a NullReferenceException.
				controls.transform.Find(bet).gameObject.AddComponent<DisableButtonDuringSpins>().disableDuringFreeSpins = true;
			}
			controls.transform.Find("BackToMenu").gameObject.AddComponent<DisableButtonDuringFreespins>();

			// The bonus-spin counter and its label are wired into GameControlUI and start hidden.
			ui.bonusSpinCount = Child(controls, "BonusSpinCount");
			ui.bonusSpinsRemainingLabel = Label(ui.bonusSpinCount, "BonusSpinsLabel");
			ui.bonusSpinCount.SetActive(false);
		}

		// The free-spin UI; the Five Star machine's star bar shows only on that machine.
		static void BuildFreeSpinUI(GameObject cameraObject)
		{
			// FreeSpinUIPrefab builds the rest of the free-spin UI. The star bar is added here
			// because only the Five Star machine uses it.
			GameObject go = Child(cameraObject, "FreeSpinUI");
			FreeSpinUI freeSpinUI = go.AddComponent<FreeSpinUI>();
			FreeSpinUIPrefab.Build(go, freeSpinUI);
			GameObject starBar = Child(go, "FiveStarFillBar");
			ShowBasedOnReelSet onlyFiveStar = starBar.AddComponent<ShowBasedOnReelSet>();
			onlyFiveStar.onlyShowIfReelSet = SlotMachine.MachineType.FiveStar;
			// With destroySelf set, ShowBasedOnReelSet is given the option to remove the star bar
			// on other machines instead of hiding it.
			onlyFiveStar.destroySelf = true;
			FiveStarFillBar fill = starBar.AddComponent<FiveStarFillBar>();
			// The number of stars comes from the length of FiveStarFillBar's own filledStars
			// array. Each star flies to its own transform and has a Wild child.
			for (int i = 0; i < fill.filledStars.Length; i++)
			{
				GameObject star = Child(starBar, "Star" + i);
				fill.filledStars[i] = star.AddComponent<FiveStarFilledSprite>();
				fill.filledStars[i].wildActivate = Child(star, "Wild").transform;
				fill.filledStars[i].flyToPoint = star.transform;
			}
			freeSpinUI.fiveStarsFillBar = fill;
		}

		// The window queue; its children are the popups (inactive until shown), found by ConnectionlessPopupManager.
		static void BuildWindows(GameObject cameraObject)
		{
			// The dimming backgrounds sit under a separate WindowBackgrounds object next to
			// Windows, not inside the queue, and the manager holds them through four named fields.
			GameObject backgrounds = Child(cameraObject, "WindowBackgrounds");
			GameObject windows = Child(cameraObject, "Windows");
			OtherWindowsManager manager = windows.AddComponent<OtherWindowsManager>();
			// ConnectionlessPopupManager shares the object with the queue, so the popups it finds
			// are this object's children.
			windows.AddComponent<ConnectionlessPopupManager>();
			Inspector.Set(manager, "backgroundFull", Background(backgrounds, "BackgroundFull"));
			Inspector.Set(manager, "backgroundBanner", Background(backgrounds, "BackgroundBanner"));
			Inspector.Set(manager, "backgroundGame", Background(backgrounds, "BackgroundGame"));
			Inspector.Set(manager, "backgroundClickStop", Background(backgrounds, "BackgroundClickStop"));

			LevelUpWindow(windows);
			// The close button sends OnClosePressed to the out-of-credits window itself.
			GameObject outOfCredits = Window(windows, "OutOfCreditsMessage");
			outOfCredits.AddComponent<OutOfCreditsMessage>();
			Label(outOfCredits, "Message").text = "Out of credits";
			UIButtonMessage close = Button(outOfCredits, "Close").AddComponent<UIButtonMessage>();
			close.target = outOfCredits;
			close.functionName = "OnClosePressed";

			BigWinWindow(windows);
			// The max-bet window shows an amount in its AmountLabel.
			GameObject maxBetUI = Window(windows, "DalneVexMaxBetUI");
			maxBetUI.AddComponent<DalneVexMaxBetUI>().amountLabel = Label(maxBetUI, "AmountLabel");
			GameObject fiveOfAKind = Window(windows, "FiveOfAKind");
			fiveOfAKind.AddComponent<FiveOfAKind>().blast = Child(fiveOfAKind, "Blast").AddComponent<ParticleSystem>();
			// The five-of-a-kind window plays its blast and has a DisableSelfTimer of 2 seconds.
			fiveOfAKind.AddComponent<DisableSelfTimer>().time = 2f;
			RatingsWindow(windows);
			// Other builders add their own windows to this same queue. The small offers are the
			// exception: they go under the camera.
			ServiceUI.Build(windows, cameraObject);
			BonusPrefabs.Game(windows);
			FeaturePrefabs.Game(windows);
			MapPrefab.Game(windows);
			SmallOffersPrefab.Game(cameraObject);
		}

		// The big-win ("DalneVex") count-up: its tiers (win multiples of the bet), bar, words and coin count; it closes
		// itself once the count-up and its closing tweens are over.
		static void BigWinWindow(GameObject windows)
		{
			GameObject window = Window(windows, "DalneVexEffect");
			// The big win darkens with the Game background type rather than the full or banner
			// type.
			window.GetComponent<QueuedWindow>().DarkenBackgroundType = WindowDarkenType.Game;
			DalneVexEffect effect = window.AddComponent<DalneVexEffect>();
			// The tiers are read from a TextAsset in Resources at build time. If the asset is
			// missing, Resources.Load returns null.
			effect.dalneVexCrescendoData = Resources.Load<TextAsset>("game/Slots/DalneVexCrescendo");
			effect.coinLabel = Label(window, "CoinLabel");
			effect.panel = Child(window, "Panel");
			effect.textGroup = Child(window, "Text");
			// The words and their glow are EasyFontTextMesh components in the Text group, not
			// UILabels.
			effect.textLabel = Child(effect.textGroup, "Word").AddComponent<EasyFontTextMesh>();
			effect.glowLabel = Child(effect.textGroup, "Glow").AddComponent<EasyFontTextMesh>();
			effect.coinParticles = Child(window, "Coins").AddComponent<ParticleSystem>();
			GameObject bar = Child(window, "Bar");
			effect.sliderBar = bar.AddComponent<UISlider>();
			effect.sliderFill = Child(bar, "Fill").AddComponent<UISprite>();
			effect.audioSource = window.AddComponent<AudioSource>();
			effect.biggestDalneVexLabel = Label(window, "BiggestLabel");
			// In addition to its own closing, the window carries a DisableSelfTimer of 12 seconds.
			window.AddComponent<DisableSelfTimer>().time = 12f;
		}

		// The rate-us / recommend prompts the big-win window opens when it closes (from level 8).
		static void RatingsWindow(GameObject windows)
		{
			GameObject window = Window(windows, "RatingsFlow");
			RatingsFlow ratings = window.AddComponent<RatingsFlow>();
			// Each part is an inactive child set into the RatingsFlow field that has the same
			// name, so the strings must match the field names.
			foreach (string part in new string[] { "WouldYouRecommendWindow", "RecommendWindow", "AreYouEnjoyingWindow", "ImprovementWindow", "ImprovementReceipt", "RateUsPrompt", "PlusOneBackstop" })
			{
				GameObject go = Child(window, part);
				go.SetActive(false);
				Inspector.Set(ratings, part, go);
			}
			// The receipt's thank-you and amount labels are direct children of the window and are
			// not part of the inactive parts above.
			Inspector.Set(ratings, "ReceiptThankYou", Label(window, "ReceiptThankYou"));
			Inspector.Set(ratings, "ReceiptAmount", Label(window, "ReceiptAmount"));
		}

		// The jackpot's win window and its save on leaving, the win celebrations, machine leveling,
		// the bet prompt and the low-credit flows.
		static void BuildJackpotAndWins(GameObject cameraObject, GameObject prefabs)
		{
			// These lookups need BuildControls and BuildWindows to have run. If either object is
			// missing, Find returns null and .gameObject throws.
			GameObject controls = cameraObject.transform.Find("GameControlUI").gameObject;
			GameObject windows = cameraObject.transform.Find("Windows").gameObject;

			GameObject jackpot = controls.transform.Find("Jackpot").gameObject;
			jackpot.AddComponent<SaveJackpot>().jackpot = jackpot.GetComponent<UIJackpot>();
			// The back button now carries a second handler: besides ButtonBackToMenu, it messages
			// SaveJackpotOnExit to the Jackpot object.
			UIButtonMessage save = controls.transform.Find("BackToMenu").gameObject.AddComponent<UIButtonMessage>();
			save.target = jackpot;
			save.functionName = "SaveJackpotOnExit";
			GameObject jackpotWin = Window(windows, "JackPotWinEffect");
			JackPotWinEffect jackpotEffect = jackpotWin.AddComponent<JackPotWinEffect>();
			jackpotEffect.coinLabel = Label(jackpotWin, "CoinLabel");
			jackpotEffect.lightEffects = Child(jackpotWin, "Lights").AddComponent<LightEffects>();
			// The jackpot's light effect gets two lights, Light0 and Light1.
			jackpotEffect.lightEffects.lights = new GameObject[] { Child(jackpotEffect.lightEffects.gameObject, "Light0"), Child(jackpotEffect.lightEffects.gameObject, "Light1") };

			// The win boxes sparkle in the colour of the line on show.
			GameObject sparkles = Child(cameraObject.GetComponentInChildren<WinBoxes>().winBoxPrefab.gameObject, "Sparkles");
			sparkles.AddComponent<ParticleSystem>();
			sparkles.AddComponent<WinBoxParticleEffect>().useColor = true;
			CoinStacks(cameraObject, controls, prefabs);
			GameObject messages = Child(controls, "WinMessageStack");
			messages.AddComponent<UITable>();
			// The WinMessage template lives under the inactive holder with its own UIPanel. The
			// stack gets the template, and GameControlUI gets the stack.
			WinMessage messagePrefab = Child(prefabs, "WinMessage").AddComponent<WinMessage>();
			messagePrefab.gameObject.AddComponent<UIPanel>();
			messagePrefab.messageLabel = Label(messagePrefab.gameObject, "Text");
			messages.AddComponent<WinMessageStack>().winMessagePrefab = messagePrefab;
			controls.GetComponent<GameControlUI>().winMessageStack = messages.GetComponent<WinMessageStack>();

			// The big wins kept per machine: their manager, the machine's stars and diamonds, and their info window.
			Child(cameraObject, "DalneVexCollectionsManager").AddComponent<DalneVexCollectionsManager>();
			GameObject sideBar = Child(controls, "DalneVexCollectionSideBar");
			DalneVexCollectionInGameSideBar bar = sideBar.AddComponent<DalneVexCollectionInGameSideBar>();
			bar.stars = new GameObject[] { Child(sideBar, "Star0"), Child(sideBar, "Star1"), Child(sideBar, "Star2") };
			bar.diamonds = new GameObject[] { Child(sideBar, "Diamond0"), Child(sideBar, "Diamond1"), Child(sideBar, "Diamond2") };
			bar.diamondExtenderArea = Child(sideBar, "DiamondArea");
			bar.bgBoxScaleTween = sideBar.AddComponent<TweenScale>();
			bar.bgBoxButton = Button(sideBar, "Box");
			CollectionInfoWindow(windows);
			MachineLevel(cameraObject, controls, windows);
			// The bet button the bet prompt shows a copy of.
			controls.transform.Find("BetList").gameObject.tag = "BetButton";

			LowCredits(cameraObject, controls);
			// The consolation award a buyer low on credits gets once for a purchase, and its popup.
			Child(cameraObject, "ConsolationAward").AddComponent<ConsolationAward>();
			GameObject consolation = Window(windows, "ConsolationAwardPopup");
			Inspector.Set(consolation.AddComponent<ConsolationAwardPopup>(), "creditsGrantedLabel", Label(consolation, "Credits"));
			UIButtonMessage collect = Button(consolation, "Collect").AddComponent<UIButtonMessage>();
			collect.target = consolation;
			collect.functionName = "collectButtonPressed";
			KeyEarned(windows);
		}

		// A spin that drops a key (a machine with keys, SlotsEngine.hasKeys) shows this window: its key flies to its
		// place, then the window plays its particles and hides; its tweens start again the next time it shows.
		static void KeyEarned(GameObject windows)
		{
			// OnDisableResetTween is on the window, so hiding the window resets its tweens for the
			// next showing.
			GameObject window = Window(windows, "KeyEarnedWindow");
			window.AddComponent<OnDisableResetTween>();
			KeyEarnedWindow keyEarned = window.AddComponent<KeyEarnedWindow>();
			Label(window, "Message").text = "Key earned";
			keyEarned.particles = Child(window, "Particles").AddComponent<ParticleSystem>();
			TweenPosition fly = Child(window, "Key").AddComponent<TweenPosition>();
			fly.eventReceiver = window;
			// When the key's TweenPosition finishes, it calls OnKeyReachedDestination on the
			// window. That call is what moves the window on to its particles.
			fly.callWhenFinished = "OnKeyReachedDestination";
		}

		// From level 8: the slide-down that offers the store when a spin leaves the credits low (active while the game
		// control wakes, hidden at start), and for a player who sees ads (no purchase) the out-of-credits flow: the
		// network bonus prompt, then the store. Without the flow the game shows its OutOfCreditsMessage.
		static void LowCredits(GameObject cameraObject, GameObject controls)
		{
			// The slide-down sits in the controls with its own store button. DisableOnAwake is
			// set, by field name, to hide it on Start, and GameControlUI keeps it to show later.
			GameObject slideDown = Child(controls, "LowCreditsSlideDown");
			Label(slideDown, "Message").text = "Low on credits";
			StorePrefabs.StoreButton(slideDown, PurchasePoints.Store_Game_Button);
			Inspector.Set(slideDown.AddComponent<DisableOnAwake>(), "doWhen", "On Start()");
			controls.GetComponent<GameControlUI>().lowCreditsSlideDownPrompt = slideDown;

			// The prompt starts inactive. MoreGames sends onMoreGamesClicked to the prompt, and
			// Close deactivates the prompt again.
			GameObject prompt = Child(cameraObject, "NetworkBonusPrompt");
			prompt.SetActive(false);
			prompt.AddComponent<NetworkBonusPrompt>();
			Label(prompt, "Message").text = "Free credits in our other games";
			UIButtonMessage moreGames = Button(prompt, "MoreGames").AddComponent<UIButtonMessage>();
			moreGames.target = prompt;
			moreGames.functionName = "onMoreGamesClicked";
			UIButtonActivate close = Button(prompt, "Close").AddComponent<UIButtonActivate>();
			close.target = prompt;
			close.state = false;

			GameObject fromLevel = Child(cameraObject, "OOCFlowFromLevel8");
			// The flow is nested two deep: ShowChildrenBasedOnPlayerLevel at threshold 8 controls
			// WithAds, and DisableOnNoAds on WithAds enables or disables the OOCFlow. Both levels
			// start inactive.
			fromLevel.AddComponent<ShowChildrenBasedOnPlayerLevel>().showIfAboveLevel = 8;
			GameObject ads = Child(fromLevel, "WithAds");
			ads.SetActive(false);
			GameObject flow = Child(ads, "OOCFlow");
			flow.SetActive(false);
			// The OOCFlow keeps the network bonus prompt built above, which is its first step.
			flow.AddComponent<OOCFlow>().networkBonusPrompt = prompt;
			Inspector.Set(ads.AddComponent<DisableOnNoAds>(), "ObjectToDisableOrEnable", flow);
		}

		// The machine's level, its experience bar, and the tip with the bonus of this level and the next ones that shows
		// on a level up.
		static void MachineLevel(GameObject cameraObject, GameObject controls, GameObject windows)
		{
			// The machine-level bar sits in the controls, while the MachineLeveling component is a
			// separate child of the camera that holds the bar's label, slider, effect and glow.
			MachineLeveling leveling = Child(cameraObject, "MachineLeveling").AddComponent<MachineLeveling>();
			GameObject bar = Child(controls, "MachineLevel");
			leveling.machineLevelLabel = Label(bar, "Level");
			leveling.machineExpLabel = Label(bar, "Experience");
			leveling.machineExpSlider = bar.AddComponent<UISlider>();
			leveling.machineSliderEffect = bar.AddComponent<SliderParticleEffect>();
			leveling.machineSliderEffect.energyOrbs = Child(bar, "EnergyOrbs").AddComponent<ParticleSystem>();
			leveling.levelUpGlow = Child(bar, "LevelUpGlow").transform;
			GameObject window = Window(windows, "MachineLevelingInfoTip");
			MachineLevelingInfoTip tip = window.AddComponent<MachineLevelingInfoTip>();
			tip.getMachineNoFromCurrentLevel = true;
			tip.tweenPosition = window.AddComponent<TweenPosition>();
			// The tip's position tween starts disabled, and the Info button's AnimateInfoTip
			// message is what plays it.
			tip.tweenPosition.enabled = false;
			tip.buttonCollider = Button(bar, "Info").GetComponent<Collider>();
			UIButtonMessage open = tip.buttonCollider.gameObject.AddComponent<UIButtonMessage>();
			open.target = window;
			open.functionName = "AnimateInfoTip";
			// The tip shows three rows, for this level and the next ones, each with a level label
			// and a bonus label.
			tip.rows = new MachineLevelingInfoTipRow[3];
			for (int i = 0; i < tip.rows.Length; i++)
			{
				tip.rows[i] = Child(window, "Row" + i).AddComponent<MachineLevelingInfoTipRow>();
				tip.rows[i].levelNumber = Label(tip.rows[i].gameObject, "Level");
				tip.rows[i].levelCollectValue = Label(tip.rows[i].gameObject, "Bonus");
			}
			// The same tip window serves as the level-up window and its mini display, and it hides
			// itself after 4 seconds.
			window.AddComponent<DisableSelfTimer>().time = 4f;
			leveling.machineLevelUpWindow = tip;
			leveling.LevelUpMiniDisplay = window.transform;
		}

		// Three stacks of coins that fall on a win and fly to the credits.
		static void CoinStacks(GameObject cameraObject, GameObject controls, GameObject prefabs)
		{
			// One coin template under the inactive holder is shared by all three stacks.
			GameObject coin = Child(prefabs, "Coin");
			FlyingCoin flyingCoin = coin.AddComponent<FlyingCoin>();
			flyingCoin.sprite = coin.AddComponent<UISprite>();
			GameObject go = Child(cameraObject, "CoinStacks");
			go.AddComponent<AudioSource>();
			GeneralCoinStackManager manager = Inspector.Serialized(go.AddComponent<GeneralCoinStackManager>());
			manager.coinStacks = new GeneralCoinStack[3];
			for (int i = 0; i < manager.coinStacks.Length; i++)
			{
				GeneralCoinStack stack = Child(go, "Stack" + i).AddComponent<GeneralCoinStack>();
				stack.coinPrefab = coin;
				// Every stack flies its coins to the CreditsLabel that BuildControls created,
				// found by name.
				stack.cashOutTarget = controls.transform.Find("CreditsLabel");
				stack.coinCollectedParticle = stack.gameObject.AddComponent<ParticleSystem>();
				manager.coinStacks[i] = stack;
			}
			// The manager is stored on GameControlUI, which is how a win reaches the stacks.
			controls.GetComponent<GameControlUI>().coinStacks = manager;
		}

		public static void CollectionInfoWindow(GameObject windows)
		{
			GameObject window = Window(windows, "DalneVexCollectionInfoWindow");
			DalneVexCollectionInfoWindow info = window.AddComponent<DalneVexCollectionInfoWindow>();
			info.bestDalneVexLabel = Label(window, "Best");
			info.machineNameLabel = Label(window, "Machine");
			info.howToGetStuffLabel = Label(window, "HowTo");
			info.biggestDalneVex = Label(window, "Biggest");
			UIButtonActivate close = Button(window, "Close").AddComponent<UIButtonActivate>();
			close.target = window;
			close.state = false;
			// The display is kept inactive while its arrays are filled and is activated at the
			// end. This way its Awake and OnEnable, if any, cannot run before the arrays are
			// complete.
			GameObject display = Child(window, "Collection");
			display.SetActive(false);
			DalneVexCollectionDisplay collection = display.AddComponent<DalneVexCollectionDisplay>();
			collection.starHolderGroup = Child(display, "Stars");
			collection.diamondHolderGroup = Child(display, "Diamonds");
			// Six parallel arrays of three, where index i ties together a star or diamond, its
			// check and its amount label.
			collection.stars = new UISprite[3];
			collection.starChecks = new UISprite[3];
			collection.starLables = new UILabel[3];
			collection.diamonds = new UISprite[3];
			collection.diamondChecks = new UISprite[3];
			collection.diamondLabels = new UILabel[3];
			for (int i = 0; i < 3; i++)
			{
				collection.stars[i] = Child(collection.starHolderGroup, "Star" + i).AddComponent<UISprite>();
				collection.starChecks[i] = Child(collection.stars[i].gameObject, "Check").AddComponent<UISprite>();
				collection.starLables[i] = Label(collection.stars[i].gameObject, "Amount");
				collection.diamonds[i] = Child(collection.diamondHolderGroup, "Diamond" + i).AddComponent<UISprite>();
				collection.diamondChecks[i] = Child(collection.diamonds[i].gameObject, "Check").AddComponent<UISprite>();
				collection.diamondLabels[i] = Label(collection.diamonds[i].gameObject, "Amount");
			}
			info.collectionDisplay = collection;
			display.SetActive(true);
		}

		static void LevelUpWindow(GameObject windows)
		{
			GameObject window = Window(windows, "LevelupPopup");
			LevelupPopup popup = window.AddComponent<LevelupPopup>();
			Inspector.Set(popup, "levelLabel", Label(window, "LevelLabel"));
			TweenScale scale = window.AddComponent<TweenScale>();
			// The scale tween is disabled so it does not play as soon as it is added. LevelupPopup
			// holds it through windowScaleTween.
			scale.enabled = false;
			Inspector.Set(popup, "windowScaleTween", scale);
			GameObject clusterObject = Child(window, "Rewards");
			LevelUpRewardCluster cluster = clusterObject.AddComponent<LevelUpRewardCluster>();
			cluster.freeCurrencyLabel = Label(clusterObject, "FreeCurrencyLabel");
			GameObject reward = Child(clusterObject, "RewardLabel");
			reward.AddComponent<UILabel>();
			// The reward label has a UILabel and a CountUpLabel on the same object, and the
			// cluster keeps the CountUpLabel.
			cluster.rewardCountUpLabel = reward.AddComponent<CountUpLabel>();
			Inspector.Set(popup, "rewardsCluster", cluster);
			Inspector.Set(popup, "collectButton", Button(window, "Collect").GetComponent<UIButton>());
		}

		static GameObject Background(GameObject parent, string name)
		{
			// Each background has a sprite and a disabled TweenAlpha, and starts inactive until
			// the window manager uses it.
			GameObject go = Child(parent, name);
			go.AddComponent<UISprite>();
			go.AddComponent<TweenAlpha>().enabled = false;
			go.SetActive(false);
			return go;
		}
	}
}

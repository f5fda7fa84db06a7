// The store: the button that opens it (lobby and game), the StoreRoot prefab that StoreRoot loads at the start (the
// store view, its credits packages, close, restore and no-ads buttons, and power spins in the PowerSpin game), and the
// persistent purchase handlers with the windows a purchase answers with (failed, receipt, notice). Art is blank.
using EngineHost;
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class StorePrefabs
	{
		public static void Register()
		{
			Host.RegisterPrefab("prefabs/StoreRoot", StoreRoot);
		}

		// The store button of the lobby and of the game; the purchase point tells where the player bought from.
		public static void StoreButton(GameObject parent, PurchasePoints point)
		{
			GameObject go = Child(parent, "StoreButton");
			go.AddComponent<BoxCollider>();
			go.AddComponent<UIButton>();
			go.AddComponent<ButtonOpenStore>().category = Consumable.credits;
			Inspector.Set(go.AddComponent<PurchasePointTracker>(), "currentPoint", point);
		}

		// Built in the first scene: SpecialPurchaseManager keeps itself and its handlers across scenes. Its windows are
		// an extra root of the scene's window queue.
		public static void Purchases()
		{
			GameObject go = new GameObject("Purchases");
			go.SetActive(false);
			go.AddComponent<RemoveAdsPurchasedHandler>();
			go.AddComponent<PowerSpinPurchaseHandler>();
			go.AddComponent<SpinWheelPurchaseHandler>();
			go.AddComponent<ChestHandler>();
			GeneralPurchaseFailedHandler failed = go.AddComponent<GeneralPurchaseFailedHandler>();
			go.AddComponent<SpecialPurchaseManager>();
			go.AddComponent<SpecialPurchasesManager>();

			GameObject windows = Child(go, "PurchaseWindows");
			windows.tag = "OtherWindows";
			windows.AddComponent<ConnectionlessPopupManager>();
			GameObject failedWindow = Window(windows, "PurchaseFailedWindow");
			Label(failedWindow, "Message").text = Localization.Localize("purchase_failed", "Purchase failed");
			Close(failedWindow, "OK");
			Inspector.Set(failed, "_purchaseFailedWindow", failedWindow);
			ErrorPopupWindow(windows);
			ItemsGrantedWindow(windows);
			GameObject receipt = Window(windows, "PurchaseCompleteWindow");
			receipt.AddComponent<GeneralPurchaseCompleteWindow>();
			Label(receipt, "Message");
			Close(receipt, "OK");
			GameObject bundleReceipt = Window(windows, "BundlePurchaseCompleteWindow");
			bundleReceipt.AddComponent<GeneralBundlePurchaseCompleteWindow>();
			Label(bundleReceipt, "Message");
			Close(bundleReceipt, "OK");
			SubscriptionWindows(go, windows);
			go.SetActive(true);
		}

		// The subscription offer, its receipt and the banner of a weekly collect, with the manager that collects.
		static void SubscriptionWindows(GameObject go, GameObject windows)
		{
			GameObject offer = Window(windows, "SubscriptionWindow");
			GameObject subscribe = Button(offer, "Subscribe");
			Inspector.Set(subscribe.AddComponent<OnClickDispatchEvent>(), "eventName", SubscriptionWindow.PurchaseSubscription);
			Close(offer, "Close");
			SubscriptionWindow window = offer.AddComponent<SubscriptionWindow>();
			Inspector.Set(window, "subscribeButton", subscribe);
			Inspector.Set(window, "quantityOneLabel", Label(offer, "EachWeek"));
			Inspector.Set(window, "quantityTwoLabel", Label(offer, "SignupBonus"));
			Inspector.Set(window, "priceLabel", Label(offer, "Price"));
			Inspector.Set(window, "subscribeButtonLabel", Label(subscribe, "Label"));
			Inspector.Set(window, "freeTrialUiParent", Child(offer, "FreeTrial"));

			GameObject receipt = Window(windows, "SubscriptionReceipt");
			SubscriptionReceipt subscriptionReceipt = receipt.AddComponent<SubscriptionReceipt>();
			Inspector.Set(subscriptionReceipt, "quantityLabel", Label(receipt, "Quantity"));
			Inspector.Set(subscriptionReceipt, "descriptionLabel", Label(receipt, "Description"));
			UIButtonMessage continueButton = Button(receipt, "Continue").AddComponent<UIButtonMessage>();
			continueButton.target = receipt;
			continueButton.functionName = "OnContinueClicked";

			GameObject banner = Child(windows, "SubscriptionBanner");
			SubscriptionBanner subscriptionBanner = banner.AddComponent<SubscriptionBanner>();
			Inspector.Set(subscriptionBanner, "quantityLabel", Label(banner, "Quantity"));
			banner.SetActive(false);
			Inspector.Set(Child(go, "SubscriptionsManager").AddComponent<SubscriptionsManager>(), "OnCollectBanner", subscriptionBanner);
		}

		static void ErrorPopupWindow(GameObject windows)
		{
			GameObject window = Window(windows, "ErrorPopup");
			ErrorPopup popup = window.AddComponent<ErrorPopup>();
			popup.titleLabel = Label(window, "Title");
			popup.messageLabel = Label(window, "Message");
			Close(window, "Continue", "OnContinueButtonPressed");
		}

		// The receipt: one group per kind of goods (credits, keys, eggs, power-ups), each a parent of its amount label.
		static void ItemsGrantedWindow(GameObject windows)
		{
			GameObject window = Window(windows, "ItemsGrantedWindow");
			ItemsGrantedWindow granted = window.AddComponent<ItemsGrantedWindow>();
			Inspector.Set(granted, "Window", window);
			Inspector.Set(granted, "GroupPositions", new Vector3[4]);
			Inspector.Set(granted, "_MessageLabel", Label(window, "Title"));
			foreach (string kind in new string[] { "Credits", "Keys", "Eggs", "Powerups", "Clubs" })
			{
				Inspector.Set(granted, "_" + kind + "Label", Label(Child(window, kind), "Amount"));
			}
			Inspector.Set(granted, "_VipNotification", Child(window, "VipNotification"));
			Inspector.Set(granted, "_FreeEggNotification", Child(window, "FreeEggNotification"));
			Close(window, "Collect", "CollectButtonPressed");
		}

		static Object StoreRoot()
		{
			GameObject root = new GameObject("StoreRoot");
			StoreViewUI view = root.AddComponent<StoreViewUI>();
			GameObject templates = Child(root, "Templates");
			templates.SetActive(false);

			GameObject window = Child(root, "StoreWindow");
			view.storeWindow = window;
			StoreItemButton button = StoreItemButton(templates);
			Packages(window, "Packages", Consumable.credits, 3, button);
			Packages(window, "Bundles", Consumable.bundles, 1, button);

			UIButtonMessage close = Button(window, "Close").AddComponent<UIButtonMessage>();
			close.target = root;
			close.functionName = "CloseStore";
			Button(window, "Restore").AddComponent<ButtonRestoreTransactions>();
			GameObject noAds = Button(window, "NoAds");
			noAds.AddComponent<NoAdsPopupButton>();
			Inspector.Serialized(noAds.AddComponent<DisableOnNoAds>());
			SalePrefabs.SalesButton(window);
			GameObject subscription = Button(window, "Subscription");
			SubscriptionButton subscriptionButton = subscription.AddComponent<SubscriptionButton>();
			Inspector.Set(subscriptionButton, "countdownLabel", Label(subscription, "Countdown"));
			Inspector.Set(subscriptionButton, "buttonContainer", subscription);
			// Power spins are offered in the PowerSpin game only (InGamePurchasesSettings).
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.PowerSpin)
			{
				Inspector.Set(Button(window, "PowerSpin").AddComponent<SpecialPurchaseButton>(), "PackageName", "slots_powerspin6");
			}
			Upsell(window, templates);
			window.SetActive(false);
			return root;
		}

		// The upsell of each store visit: the purchase offer, or every second visit the earn-more-videos group while a
		// reward video is available (never here).
		static void Upsell(GameObject window, GameObject templates)
		{
			GameObject go = Child(window, "Upsell");
			Child(go, "OmniPurchase").AddComponent<ScalePurchaseOnShow>();
			Inspector.Set(go.AddComponent<Upsell>(), "EarnMoreVideosPrefab", Child(templates, "EarnMoreVideos"));
		}

		// A row of package buttons of one kind, filled from the package table each time the store opens.
		static void Packages(GameObject window, string name, Consumable kind, int count, StoreItemButton button)
		{
			GameObject packages = Child(window, name);
			ScaledUpsell upsell = Inspector.Serialized(packages.AddComponent<ScaledUpsell>());
			Inspector.Set(upsell, "consumableType", kind);
			Inspector.Set(upsell, "numberOfButtonsToDisplay", count);
			Inspector.Set(upsell, "displayNode", Child(packages, "Grid").AddComponent<UIGrid>());
			Inspector.Set(upsell, "buttonPrefab", button);
		}

		// The lobby's ad UI: the remove-ads button, shown while the player may see ads.
		public static void AdsUI(GameObject parent)
		{
			GameObject go = Child(parent, "AdsUI");
			GameObject removeAds = Button(go, "RemoveAds");
			removeAds.tag = "AdsState";
			removeAds.AddComponent<NoAdsPopupButton>();
			Inspector.Serialized(go.AddComponent<SlotsRemoveAdsTagHandler>());
		}

		static StoreItemButton StoreItemButton(GameObject parent)
		{
			GameObject go = Button(parent, "StoreItemButton");
			StoreItemButton button = go.AddComponent<StoreItemButton>();
			button.amountLabel = Label(go, "Amount");
			button.priceLabel = Label(go, "Price");
			button.falsePriceLabel = Label(go, "FalsePrice");
			return button;
		}

		// A button that hides its window, after sending it the message if there is one.
		static GameObject Close(GameObject window, string name, string message = null)
		{
			GameObject go = Button(window, name);
			if (message != null)
			{
				UIButtonMessage send = go.AddComponent<UIButtonMessage>();
				send.target = window;
				send.functionName = message;
			}
			UIButtonActivate hide = go.AddComponent<UIButtonActivate>();
			hide.target = window;
			hide.state = false;
			return go;
		}
	}
}

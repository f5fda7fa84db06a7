// The lobby's bonuses beside the periodic one: the daily treasure (DailyTreasureManager, its button and the window of
// nine chests with the store of more chances), the VIPs' Friday gift and feedback prompt, and the network's more-games
// bonus. Art is blank.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class DailyBonusPrefabs
	{
		public static void Lobby(GameObject windows)
		{
			GameObject lobby = new GameObject("DailyBonuses");
			lobby.AddComponent<ConnectionlessPopupManager>();
			DailyTreasure(lobby, windows);
			Vip(lobby, windows);
			MoreGamesBonus(lobby, windows);
			DailyGoals(lobby, windows);
		}

		// The day's three goals (DailyGoalsManager, which the SlotsDailyGoalsComponent starts in the games that have
		// them): the window with a line per tier and the collect button, queued when a goal completes or opened from
		// the lobby's goals button.
		static void DailyGoals(GameObject lobby, GameObject windows)
		{
			GameObject window = Window(windows, "DailyGoalsWindow");
			DailyGoalsWindow goals = window.AddComponent<DailyGoalsWindow>();
			goals.timerLabel = Label(window, "Time");
			GameObject collect = Button(window, "Collect");
			goals.collectButton = collect.GetComponent<UIButton>();
			goals.collectButtonLabel = Label(collect, "Label");
			goals.collectButtonLabelAmount = Label(collect, "Amount");
			BonusPrefabs.Message(collect, window, "collectReward");
			goals.waitingGroup = Child(window, "Waiting");
			goals.coinSystem = window.AddComponent<ParticleSystem>();
			goals.flashSparkle = Child(window, "Sparkle").AddComponent<ParticleSystem>();
			for (int i = 0; i < DailyGoalsManager.NUM_OF_TIERS; i++)
			{
				GameObject line = Child(window, "Goal" + i);
				UIGoal goal = line.AddComponent<UIGoal>();
				goal.goalIndex = i;
				goal.checkbox = Child(line, "Done");
				goal.checkBoxTween = goal.checkbox.AddComponent<TweenScale>();
				goal.checkBoxTween.enabled = false;
				goal.description = Label(line, "Description");
				goal.goalButton = Button(line, "Button");
				BonusPrefabs.Message(goal.goalButton, line, "goalButtonClick");
				goal.buttonDescription = Label(goal.goalButton, "Label");
				goal.background = goal.goalButton.AddComponent<UISprite>();
				goal.logo = Child(goal.goalButton, "Logo").AddComponent<UITexture>();
			}
			Button(lobby, "DailyGoalsButton").AddComponent<UIButtonActivate>().target = window;
		}

		// The VIPs' recognition: the Friday gift that VipRecognitionFriday schedules and grants (VIPGiftPopup), and the
		// feedback prompt that VipRecognitionFeedback shows a whale after a purchase.
		static void Vip(GameObject lobby, GameObject windows)
		{
			GameObject recognition = Child(lobby, "VipRecognition");
			recognition.AddComponent<VipRecognitionFriday>();
			recognition.AddComponent<VipRecognitionFeedback>();

			GameObject gift = Window(windows, "VIPGiftPopup");
			gift.AddComponent<VIPGiftPopup>().creditsLabel = Label(gift, "Credits");
			BonusPrefabs.Message(Button(gift, "Collect"), gift, "OnCollectPressed");

			GameObject feedback = Window(windows, "VipFeedbackPopup");
			VipFeedbackPopup popup = feedback.AddComponent<VipFeedbackPopup>();
			GameObject ask = Child(feedback, "Feedback");
			BonusPrefabs.Message(Button(ask, "Yes"), feedback, "yesFeedback");
			BonusPrefabs.Message(Button(ask, "No"), feedback, "noFeedback");
			GameObject thanks = Child(feedback, "ThankYou");
			UIButtonActivate close = Button(thanks, "Close").AddComponent<UIButtonActivate>();
			close.target = feedback;
			close.state = false;
			Inspector.Set(popup, "feedbackPrompt", ask);
			Inspector.Set(popup, "thankYouPrompt", thanks);
		}

		// The more-games bonus: the lobby's label of the bonus for the network's games installed, and the window that
		// collects it once a periodic interval (MoreGamesBonusManager; its increase button opens the more games screen).
		static void MoreGamesBonus(GameObject lobby, GameObject windows)
		{
			GameObject mini = Child(lobby, "MoreGamesBonus");
			mini.SetActive(false);
			UIMoreGamesBonusMiniLabel label = mini.AddComponent<UIMoreGamesBonusMiniLabel>();
			label.targetLabel = Label(mini, "Bonus");
			label.infoLabel = Label(mini, "Info");
			mini.SetActive(true);

			GameObject window = Window(windows, "MoreGamesBonusWindow");
			UIMoreGamesBonus bonus = window.AddComponent<UIMoreGamesBonus>();
			bonus.amountLabel = Label(window, "Amount");
			bonus.installedLabel = Label(window, "Installed");
			bonus.collectButton = Button(window, "Collect");
			bonus.increaseButton = Button(window, "Increase");
			bonus.tweenScale = window.AddComponent<TweenScale>();
			bonus.tweenScale.enabled = false;
			bonus.tweenAlpha = window.AddComponent<TweenAlpha>();
			bonus.tweenAlpha.enabled = false;
			bonus.coinAnimaion = window.AddComponent<ParticleSystem>();
		}

		// The treasure: one free chest a day (DailyTreasureManager resets the chests 24 hours after the last reset),
		// more chances bought in the window's chance panel. The manager opens the window over the lobby without
		// queueing it (queueTheWindow off), so the window queue goes on showing the other windows.
		static void DailyTreasure(GameObject lobby, GameObject windows)
		{
			new GameObject("DailyTreasureManager").AddComponent<DailyTreasureManager>().queueTheWindow = false;

			GameObject window = Child(lobby, "DailyTreasureWindow");
			window.SetActive(false);
			DailyTreasureWindow treasure = window.AddComponent<DailyTreasureWindow>();
			Inspector.Set(treasure, "titleLabel", Label(window, "Title"));
			treasure.headerLabel = Label(window, "Header");
			treasure.timeLabel = Label(window, "Time");
			treasure.jackpotLabel = Label(window, "Jackpot");
			treasure.heyClouds = window.AddComponent<ParticleSystem>();
			treasure.treasurePanel = Child(window, "TreasurePanel");
			treasure.treasureChestParent = Child(treasure.treasurePanel, "Chests");
			treasure.chanceLabel = Label(treasure.treasurePanel, "Chances");
			treasure.getMoreChancesButton = Button(treasure.treasurePanel, "GetMoreChances");
			BonusPrefabs.Message(treasure.getMoreChancesButton, window, "OnGetMoreChancesButton");
			BonusPrefabs.Message(Button(window, "Close"), window, "onCloseButton");
			treasure.chancePanel = Child(window, "ChancePanel");
			treasure.chancePanel.SetActive(false);
			treasure.chancePackLabels = new UILabel[3];
			treasure.chanceAmountLabels = new UILabel[3];
			string[] buy = { "buyItemOne", "buyItemTwo", "buyItemThree" };
			for (int i = 0; i < 3; i++)
			{
				GameObject pack = Button(treasure.chancePanel, "Pack" + (i + 1));
				BonusPrefabs.Message(pack, window, buy[i]);
				treasure.chancePackLabels[i] = Label(pack, "Price");
				treasure.chanceAmountLabels[i] = Label(pack, "Amount");
			}

			GameObject templates = Child(window, "Templates");
			templates.SetActive(false);
			GameObject chest = Button(templates, "Chest");
			DailyTreasureChest item = chest.AddComponent<DailyTreasureChest>();
			item.tP = chest.AddComponent<TweenPosition>();
			item.tP.duration = 0.25f;
			item.valueLabel = Label(chest, "Value");
			item.treasure = Child(chest, "Sprite").AddComponent<UISprite>();
			item.openEffect = Child(chest, "OpenEffect");
			item.jackpotUI = Child(chest, "Jackpot");
			item.coinsParticles = chest.AddComponent<ParticleSystem>();
			BonusPrefabs.Message(chest, chest, "onChestOpen");
			treasure.treasureChestPrefab = chest;

			GameObject button = Child(lobby, "DailyTreasureButton");
			DailyTreasureButton open = button.AddComponent<DailyTreasureButton>();
			open.button = Button(button, "OpenTreasure");
			open.timerLabel = Label(button, "Timer");
			open.chestCountLabel = Label(button, "Chests");
		}
	}
}

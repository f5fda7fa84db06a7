// The free-spin prefab under the game scene's FreeSpinUI: the start bar ("N free spins" and its Spin 'Em button), the
// status bar (spins left, total won, the 2x/3x signs, the locked-symbol indicator and the "spins gained" sign), the
// bonus-star bar the flying stars fill, the results window that ends the free spins, and the machines' own parts of
// them (Birthday Party's choice of a feature set, Atlantis City's results).
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class FreeSpinUIPrefab
	{
		public static void Build(GameObject go, FreeSpinUI ui)
		{
			go.AddComponent<FreeSpinPrefab>();

			GameObject startObject = Child(go, "FreeSpinStartBar");
			FreeSpinStartBar startBar = startObject.AddComponent<FreeSpinStartBar>();
			startBar.spinsStartLabel = Label(startObject, "SpinsLabel");
			GameObject spinEm = Child(startObject, "SpinEmButton");
			startBar.buttonCollider = spinEm.AddComponent<BoxCollider>();
			spinEm.AddComponent<UIButton>();
			spinEm.AddComponent<FreeSpinSpinEmButton>();
			TweenAlpha fade = startObject.AddComponent<TweenAlpha>();
			fade.enabled = false;
			fade.duration = 0.3f;
			startBar.tweenAlphas = new TweenAlpha[] { fade };
			ui.freeSpinStartBar = startBar;

			GameObject statusObject = Child(go, "FreeSpinStatusBar");
			FreeSpinStatusBar status = statusObject.AddComponent<FreeSpinStatusBar>();
			status.spinsRemainingLabel = Label(statusObject, "SpinsRemaining");
			UILabel won = Label(statusObject, "TotalWon");
			status.spinsTotalWonLabel = won.gameObject.AddComponent<CountUpLabel>();
			status.spinsTotalWonLabel.uiLabel = won;
			status.freeSpin2XLabel = Child(statusObject, "2X");
			status.freeSpin3XLabel = Child(statusObject, "3X");
			status.oddsLabel = Label(statusObject, "Odds");
			status.freeSpinCoinDestination = Child(statusObject, "CoinDestination");
			GameObject lockedObject = Child(statusObject, "LockedSymbols");
			FreeSpinLockedSymbolsIndicator locked = lockedObject.AddComponent<FreeSpinLockedSymbolsIndicator>();
			locked.unlockedWild = Child(lockedObject, "Wild").transform;
			locked.unlockedHigh = Child(lockedObject, "High").transform;
			locked.lockedIn = Label(lockedObject, "LockedIn");
			locked.respinsRemaining = Label(lockedObject, "RespinsRemaining");
			status.freeSpinLockedSymbols = locked;
			GameObject gained = Child(statusObject, "SpinsGained");
			Inspector.Set(gained.AddComponent<ShowOnGainedSpins>(), "root", Child(gained, "Sign").transform);
			ui.freeSpinStatusBar = status;

			GameObject starsObject = Child(go, "BonusStarsBar");
			BonusStarsBar stars = starsObject.AddComponent<BonusStarsBar>();
			stars.stars = new GameObject[5];
			for (int i = 0; i < stars.stars.Length; i++)
			{
				stars.stars[i] = Child(starsObject, "Star" + i);
			}
			ui.bonusStarsBar = stars;

			// Birthday Party's pick of a feature set when free spins start, and Atlantis City's results when they end.
			GameObject choice = Child(go, "BirthdayPartyChoice");
			choice.SetActive(false);
			ui.birthdayPartyChoice = choice.AddComponent<BirthdayPartyChoiceSelection>();
			ui.birthdayPartyChoice.choiceButtons = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < 3; i++)
			{
				ui.birthdayPartyChoice.choiceButtons.Add(Button(choice, "Choice" + i));
			}
			ui.birthdayPartyChoice.randomPick = Button(choice, "RandomPick").GetComponent<UIButton>();
			GameObject results = Child(go, "AtlantisCityResults");
			results.SetActive(false);
			ui.atlantisCityResults = results.AddComponent<AtlantisCityResults>();
			ui.atlantisCityResults.atlantasTotalBonusValue = MachineVariable(results, "TotalBonusValue", SetLabelToMachineVariable.MachineVariables.AtlantisTotalFreespinPayout);
			ui.atlantisCityResults.atlantasTotalBonusCount = MachineVariable(results, "TotalBonusCount", SetLabelToMachineVariable.MachineVariables.AtlantisTotalFreespinBonusSymbols);
			ui.atlantisCityResults.continueButton = Button(results, "Continue").GetComponent<UIButton>();

			ui.chooseABonus = ChooseABonusPrefab.Build(go);

			ui.spinResultsWindow = Child(go, "FreeSpinResults");
			ui.spinResultsLabel = Label(ui.spinResultsWindow, "TotalWon");
		}

		// A label that shows one of the machine's values (SetLabelToMachineVariable), refreshed as the spins go.
		public static UILabel MachineVariable(GameObject parent, string name, SetLabelToMachineVariable.MachineVariables variable)
		{
			UILabel label = Label(parent, name);
			label.gameObject.AddComponent<SetLabelToMachineVariable>().machineVariable = variable;
			return label;
		}
	}
}

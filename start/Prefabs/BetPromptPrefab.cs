// The bet prompt's parts in the Monolith: a button per tier of the credits (bgOne ... bgFour) and the max bet
// (maxBetBg, for purchasers), each with its bet and the jackpot at that bet, and the panel that holds a copy of the
// game's bet button. Art is blank.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class BetPromptPrefab
	{
		static readonly string[] Buttons = { "bgOne", "bgTwo", "bgThree", "bgFour", "maxBetBg" };

		public static void Build(GameObject betPrompt)
		{
			BetPrompt prompt = betPrompt.GetComponent<BetPrompt>();
			BetPromptUIHandler handler = betPrompt.AddComponent<BetPromptUIHandler>();
			handler.BetPanelInstance = Child(betPrompt, "BetPanel");
			BetPromptJackpot jackpot = betPrompt.AddComponent<BetPromptJackpot>();
			BetDisplayMode mode = betPrompt.AddComponent<BetDisplayMode>();
			mode.FourBetsContainer = Child(betPrompt, "FourBets");
			handler.go = new GameObject[Buttons.Length];
			for (int i = 0; i < Buttons.Length; i++)
			{
				GameObject button = Child(i < 4 ? mode.FourBetsContainer : betPrompt, Buttons[i]);
				button.AddComponent<BoxCollider>();
				button.AddComponent<BetBtnEvent>().RootObject = betPrompt;
				prompt.BetLabel[i] = Label(button, "Bet");
				GameObject jackpotPanel = Child(button, "Jackpot");
				jackpot.JackpotLabel[i] = Label(jackpotPanel, "Amount");
				jackpot.NoJackpotLabel[i] = Label(button, "NoJackpot");
				jackpot.NoJackpotLabel[i].gameObject.SetActive(false);
				handler.go[i] = button;
			}
			mode.MaxBetButtonGO = handler.go[4];
		}
	}
}

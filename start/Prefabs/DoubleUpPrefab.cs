// The game scene's double-up: GameControlUI's DoubleUpButton, shown after a win, opens the DoubleUp window
// (DoubleUpManager): the win at stake with its x2 and x4, the row of cards drawn before (DoubleUpCard, the card
// prefab under the scene's inactive prefab holder), the colour and suit picks, Take, and the lost/won/retry signs.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class DoubleUpPrefab
	{
		public static void Build(GameObject cameraObject, GameObject prefabs)
		{
			GameObject go = Child(cameraObject, "DoubleUp");
			go.SetActive(false);
			DoubleUpManager manager = go.AddComponent<DoubleUpManager>();
			manager.spawnPoint = Child(go, "SpawnPoint").transform;
			manager.cardParent = Child(go, "Cards");
			manager.cardPrefab = Card(prefabs);
			manager.winningLabel = Label(go, "Winnings");
			manager.winningLabel.gameObject.AddComponent<CountUpLabel>().uiLabel = manager.winningLabel;
			manager.twoTimesWinningLabel = Label(go, "TwoTimes");
			manager.fourTimesWinningLabel = Label(go, "FourTimes");
			manager.showLost = Sign(go, "Lost");
			manager.showWin = Sign(go, "Won");
			manager.showRetry = Sign(go, "Retry");
			manager.winGlow = Child(go, "WinGlow");
			manager.winGlow.AddComponent<UISprite>();
			manager.winGlow.AddComponent<TweenAlpha>().enabled = false;
			manager.cardDrawnSound = new AudioClip();
			foreach (string pick in new[] { "Red", "Black", "Spade", "Heart", "Club", "Diamond" })
			{
				Message(go, pick, manager, "choose" + pick);
			}
			GameObject take = Message(go, "Take", manager, "takeWinnings");
			Inspector.Set(manager, "takeLabel", Label(take, "TakeLabel"));
			GameObject secondChance = Message(go, "SecondChance", manager, "ShowBuyLimitedOffer");
			secondChance.SetActive(false);
			Inspector.Set(manager, "secondChanceButton", secondChance);

			GameObject controls = cameraObject.transform.Find("GameControlUI").gameObject;
			GameObject button = Button(controls, "DoubleUpButton");
			button.AddComponent<UIButtonActivate>().target = go;
			button.SetActive(false);
			controls.GetComponent<GameControlUI>().doubleUpButton = button;
		}

		static GameObject Message(GameObject parent, string name, DoubleUpManager manager, string function)
		{
			GameObject go = Button(parent, name);
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = manager.gameObject;
			message.functionName = function;
			return go;
		}

		static GameObject Sign(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			Label(go, "Message").text = name;
			go.SetActive(false);
			return go;
		}

		// A card: its face as drawn (perspective) and as it lies in the row (tilted), with its suit marks.
		static GameObject Card(GameObject prefabs)
		{
			GameObject go = Child(prefabs, "Card");
			DoubleUpCard card = go.AddComponent<DoubleUpCard>();
			card.perspectiveCard = Child(go, "Perspective");
			card.tiltedCard = Child(go, "Tilted");
			card.tiltedCard.SetActive(false);
			card.cardFront = card.perspectiveCard.AddComponent<UISprite>();
			card.cardBG = card.tiltedCard.AddComponent<UISprite>();
			card.suits = new UISprite[] { Child(card.tiltedCard, "Suit").AddComponent<UISprite>() };
			card.anim = go.AddComponent<Animation>();
			card.anim.clip = new AnimationClip();
			card.anim.clip.length = 0.5f;
			card.lagPos = go.AddComponent<LagPosition>();
			card.lagPos.enabled = false;
			return go;
		}
	}
}

// The game scene's tutorial: UITutorialManager with its panel (a click-catcher that closes it), the tip for each
// button it points at (max bet, store, change bet: TutorialAnimationHandle with its tweens) and the
// TutorialWindowHandle window the queue shows. Art is blank.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class TutorialPrefab
	{
		public static void Build(GameObject cameraObject)
		{
			GameObject window = Child(cameraObject.transform.Find("Windows").gameObject, "TutorialWindow");
			window.AddComponent<TutorialWindowHandle>();
			window.SetActive(false);

			GameObject go = Child(cameraObject, "Tutorial");
			UITutorialManager manager = go.AddComponent<UITutorialManager>();
			GameObject panel = Child(go, "TutorialPanel");
			manager.panel = panel.AddComponent<UIPanel>();
			manager.tweenAlphaBG = panel.AddComponent<TweenAlpha>();
			manager.windowBoxCollider = Child(panel, "Dismiss").AddComponent<BoxCollider>();
			manager.phaser = Child(go, "Phaser").AddComponent<ParticleSystem>();
			manager.lightPhaser = Child(go, "LightPhaser").AddComponent<ParticleSystem>();
			manager.maxBetTutorial = Tip(panel, "MaxBetTutorial", "Bet more to win more: tap Max Bet!");
			manager.storeButtonTutorial = Tip(panel, "StoreTutorial", "Get more coins in the store!");
			manager.changeBetTutorial = Tip(panel, "ChangeBetTutorial", "Tap here to change your bet.");
			panel.SetActive(false);
		}

		// One button's tip: a star that flies from the button (point A) to the window, which scales in with its tail.
		static TutorialAnimationHandle Tip(GameObject panel, string name, string text)
		{
			GameObject go = Child(panel, name);
			TutorialAnimationHandle tip = go.AddComponent<TutorialAnimationHandle>();
			GameObject star = Child(go, "Star");
			tip.starPosition = star.AddComponent<TweenPosition>();
			tip.starColor = star.AddComponent<TweenColor>();
			GameObject message = Child(go, "Window");
			tip.windowScale = message.AddComponent<TweenScale>();
			tip.background = message.AddComponent<UISprite>();
			Label(message, "Message").text = text;
			tip.windowTail = Child(message, "Tail");
			tip.windowCenterNode = Child(message, "Center").transform;
			GameObject pointA = Child(go, "PointA");
			tip.pointA = pointA.transform;
			tip.pointAnchor = pointA.AddComponent<UIAnchor>();
			tip.baseLineTop = Child(go, "BaseLineTop").transform;
			tip.baseLineBottom = Child(go, "BaseLineBottom").transform;
			go.SetActive(false);
			return tip;
		}
	}
}

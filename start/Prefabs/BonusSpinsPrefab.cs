// The lobby's bonus spins: the button that gives them (Button5BonusSpins → Game.InitBonusSpins) and the window it opens,
// BonusSpinsChooseMachine, which lets the player pick the machine to play them on.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class BonusSpinsPrefab
	{
		public static void Build(GameControlUI controls)
		{
			GameObject root = new GameObject("BonusSpins");
			GameObject button = Child(root, "Button5BonusSpins");
			button.AddComponent<BoxCollider>();
			button.AddComponent<UIButton>();
			Button5BonusSpins bonusSpins = button.AddComponent<Button5BonusSpins>();

			GameObject window = Child(root, "BonusSpinsChooseMachine");
			window.SetActive(false);
			window.AddComponent<BonusSpinsChooseMachine>().chooseAMachine = Child(window, "ChooseAMachine").AddComponent<UILabel>();
			bonusSpins.bonusSpinWindow = window;
			// The lobby's panels that fade while the player picks the machine.
			controls.mainMenuUIPanels = new UIPanel[0];
		}
	}
}

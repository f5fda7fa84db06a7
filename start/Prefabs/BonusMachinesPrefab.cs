// The lobby's bonus-machines window (BonusMachinesManager), shown on the periodic bonus's collect: each machine's
// level and the bonus that level adds to the periodic bonus, their total, and one machine highlighted
// (BonusMachineHighlighted); its collect shows the credits gained (CreditsGainMessage), the upsell from the PURCHASE
// BUNDLES level, then the bonus spins window. Art is blank.
using System;
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class BonusMachinesPrefab
	{
		public static void Lobby(GameObject windows)
		{
			GameObject window = Window(windows, "BonusMachines");
			BonusMachinesManager manager = window.AddComponent<BonusMachinesManager>();
			manager.activateOnEnable = true;
			// One entry per machine of the LevelManager (one level per machine type), side by side.
			int count = Enum.GetValues(typeof(SlotMachine.MachineType)).Length;
			manager.machinesSprite = new UISprite[count];
			manager.machinesTexture = new UITexture[0];
			manager.machinesLevel = new UILabel[count];
			manager.machinesBonus = new UILabel[count];
			GameObject machines = Child(window, "Machines");
			for (int i = 0; i < count; i++)
			{
				GameObject entry = Child(machines, "Machine" + i);
				entry.transform.localPosition = new Vector3(i * 100f, 0f, 0f);
				manager.machinesSprite[i] = Child(entry, "Sprite").AddComponent<UISprite>();
				manager.machinesLevel[i] = Label(entry, "Level");
				manager.machinesBonus[i] = Label(entry, "Bonus");
			}
			manager.totalBonus = Label(window, "Total");
			manager.bonusCreditsWindow = window;
			manager.bonusSpinWindow = GameObject.Find("BonusSpins").transform.Find("BonusSpinsChooseMachine").gameObject;

			GameObject gain = Window(windows, "CreditsGainMessage");
			manager.creditsGainMessage = gain.AddComponent<CreditsGainMessage>();
			manager.creditsGainMessage.label = Label(gain, "Amount");
			GameObject upsell = Window(windows, "PostBonusUpsell");
			UIButtonActivate closeUpsell = Button(upsell, "Close").AddComponent<UIButtonActivate>();
			closeUpsell.target = upsell;
			closeUpsell.state = false;
			Inspector.Set(manager, "postBonusUpsellWindow", upsell);

			GameObject highlight = Child(window, "Highlight");
			BonusMachineHighlighted highlighted = highlight.AddComponent<BonusMachineHighlighted>();
			highlighted.bonusMachinesManager = manager;
			highlighted.rootToMove = highlight.transform;
			GameObject logo = Child(highlight, "Logo");
			logo.AddComponent<UISprite>();
			highlighted.machineLogoSprite = logo.AddComponent<SetUISpriteToMachineLogo>();

			Message(Button(window, "Collect"), window, "Collect");
			// Shown by the periodic bonus's collect (BonusCollect's new flow, which holds the machines until the bonus spins
			// window opens): its Collect is the way on.
			GameObject.Find("Bonuses/BonusCollect").GetComponent<BonusCollect>().bonusSpinUI = window;
		}

		static void Message(GameObject button, GameObject target, string function)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
	}
}

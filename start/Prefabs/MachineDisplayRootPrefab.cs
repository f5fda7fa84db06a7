// The machine button prefab MachineStateManager spawns once per level: the root (MachineDisplayRoot, MachineButton,
// a collider to tap, the machine's total winnings and price), the machine's logo sprite, the lock that shows the unlock level
// and the machine's progressive jackpot.
using System.Linq;
using EngineHost;
using UnityEngine;

namespace Start
{
	public static class MachineDisplayRootPrefab
	{
		// Only the start loads it (MachineStateManager's machineDisplayPrefab field).
		public const string Path = "start/MachineDisplayRoot";

		public static void Register()
		{
			Host.RegisterPrefab(Path, Build);
		}

		static Object Build()
		{
			GameObject go = new GameObject("MachineDisplayRoot");
			MachineDisplayRoot root = go.AddComponent<MachineDisplayRoot>();
			go.AddComponent<BoxCollider>();
			MachineButton button = go.AddComponent<MachineButton>();
			button.displayRoot = root;

			MachineTotalWinnings winnings = go.AddComponent<MachineTotalWinnings>();
			winnings.displayRoot = root;
			Inspector.Set(winnings, "totalWinnings", Label(go, "TotalWinnings"));
			MachinePrice price = Label(go, "Price").gameObject.AddComponent<MachinePrice>();
			price.displayRoot = root;

			GameObject logo = NGUITools.AddChild(go);
			logo.name = "Logo";
			logo.AddComponent<UISprite>();
			MachineSprite sprite = logo.AddComponent<MachineSprite>();
			sprite.displayRoot = root;

			GameObject lockObject = NGUITools.AddChild(go);
			lockObject.name = "Locked";
			MachineLocked locked = lockObject.AddComponent<MachineLocked>();
			locked.displayRoot = root;
			Inspector.Set(locked, "levelLabel", Label(lockObject, "UnlockLevel"));

			GameObject info = NGUITools.AddChild(go);
			info.name = "Info";
			info.AddComponent<BoxCollider>();
			MachineInfoButton infoButton = info.AddComponent<MachineInfoButton>();
			infoButton.displayRoot = root;

			MachineJackpot jackpot = JackpotDisplay(go);
			jackpot.displayRoot = root;
			MachineLevelingDisplay leveling = MachineLevel(go);
			leveling.displayRoot = root;

			Inspector.Set(root, "childDisplayComponents", new MachineDisplay[] { button, winnings, price, sprite, locked, infoButton, ServiceUI.LockedSound(go, root), ServiceUI.Calendar(go, root), jackpot, leveling }.Concat(MachineStateDisplays.Build(go, root, logo)).ToArray());
			return go;
		}

		// The machine's progressive jackpot (removed on machines without one).
		static MachineJackpot JackpotDisplay(GameObject parent)
		{
			GameObject go = NGUITools.AddChild(parent);
			go.name = "Jackpot";
			UIJackpot uiJackpot = go.AddComponent<UIJackpot>();
			uiJackpot.jackpotLabel = Label(go, "JackpotLabel");
			MachineJackpot jackpot = go.AddComponent<MachineJackpot>();
			Inspector.Set(jackpot, "uiJackPot", uiJackpot);
			return jackpot;
		}

		// The machine's own level and its experience towards the next.
		static MachineLevelingDisplay MachineLevel(GameObject parent)
		{
			GameObject go = NGUITools.AddChild(parent);
			go.name = "MachineLevel";
			MachineLevelingDisplay display = go.AddComponent<MachineLevelingDisplay>();
			Inspector.Set(display, "onlyConditionsToUpdate", new UpdateCondition[] { UpdateCondition.OnFirstCreated });
			display.machineLevelLabel = Label(go, "Level");
			display.machineExpLabel = Label(go, "Experience");
			display.machineExpSlider = go.AddComponent<UISlider>();
			return display;
		}

		static UILabel Label(GameObject parent, string name)
		{
			GameObject go = NGUITools.AddChild(parent);
			go.name = name;
			return go.AddComponent<UILabel>();
		}
	}
}

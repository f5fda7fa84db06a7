// The machine button prefab MachineStateManager spawns once per level: the root (MachineDisplayRoot, MachineButton,
// a collider to tap, the machine's total winnings and price), the machine's logo sprite, the lock that shows the unlock level
// the machine's progressive jackpot and its collected stars or diamonds (DalneVexCollectionsManager's biggest win), whose box
// opens the collection's info window.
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

			MachineDalneVexCollectionBar collection = Collection(go);
			collection.displayRoot = root;

			Inspector.Set(root, "childDisplayComponents", new MachineDisplay[] { button, winnings, price, sprite, locked, infoButton, ServiceUI.LockedSound(go, root), ServiceUI.Calendar(go, root), jackpot, leveling, collection }.Concat(MachineStateDisplays.Build(go, root, logo)).ToArray());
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

		// Up to three stars, then up to three diamonds, for the machine's biggest win; tapping its box shows the thresholds.
		static MachineDalneVexCollectionBar Collection(GameObject parent)
		{
			GameObject go = NGUITools.AddChild(parent);
			go.name = "DalneVexCollection";
			MachineDalneVexCollectionBar bar = go.AddComponent<MachineDalneVexCollectionBar>();
			bar.starHolderGroup = NGUITools.AddChild(go);
			bar.starHolderGroup.name = "Stars";
			bar.diamondHolderGroup = NGUITools.AddChild(go);
			bar.diamondHolderGroup.name = "Diamonds";
			bar.stars = new UISprite[3];
			bar.diamonds = new UISprite[3];
			for (int i = 0; i < 3; i++)
			{
				bar.stars[i] = NGUITools.AddChild(bar.starHolderGroup).AddComponent<UISprite>();
				bar.stars[i].name = "Star" + i;
				bar.diamonds[i] = NGUITools.AddChild(bar.diamondHolderGroup).AddComponent<UISprite>();
				bar.diamonds[i].name = "Diamond" + i;
			}
			bar.bgBoxButton = NGUITools.AddChild(go);
			bar.bgBoxButton.name = "Box";
			bar.bgBoxButton.AddComponent<BoxCollider>();
			return bar;
		}

		static UILabel Label(GameObject parent, string name)
		{
			GameObject go = NGUITools.AddChild(parent);
			go.name = name;
			return go.AddComponent<UILabel>();
		}
	}
}

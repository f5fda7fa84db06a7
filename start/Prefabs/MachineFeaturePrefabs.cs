// The machines' own feature displays in the game scene. Each stands inactive under a holder whose ShowBasedOnReelSet
// shows it only on its machine (and drops it on the others): the Werewolf hot streak, Golden Dragon's orbs and prize
// message, Flaming Phoenix's multiplier ball and orbs, Wealth God's multiplier bar, the Mystery Stacks spinners and
// Atlantis City's flying star. The reel column backgrounds serve every machine. Art is blank.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class MachineFeaturePrefabs
	{
		public static void Build(GameObject cameraObject)
		{
			GameObject features = Child(cameraObject, "MachineFeatures");
			HotStreak(features);
			GoldenDragon(Holder(features, SlotMachine.MachineType.GoldenDragon));
			FlamingPhoenix(Holder(features, SlotMachine.MachineType.FlamingPhoenix));
			WealthGod(Holder(features, SlotMachine.MachineType.WealthGod));
			MysterySpinners(Holder(features, SlotMachine.MachineType.MysteryStacks));
			AtlantisStar(Holder(features, SlotMachine.MachineType.AtlantisCity));

			GameObject columns = Child(features, "ReelColumnsBG");
			columns.AddComponent<UIGrid>();
			columns.AddComponent<ReelColumnsBG>();
		}

		// Shows its one child only on this machine: NGUI activates the children of a holder whose children are all inactive.
		static GameObject Holder(GameObject features, SlotMachine.MachineType machine)
		{
			ShowBasedOnReelSet show = Child(features, machine + "Feature").AddComponent<ShowBasedOnReelSet>();
			show.onlyShowIfReelSet = machine;
			show.destroySelf = true;
			return show.gameObject;
		}

		// Werewolf's locked bet warms up, then the hot streak burns while its respins win (it listens only on Werewolf).
		static void HotStreak(GameObject features)
		{
			GameObject go = Child(features, "WereWolfHotStreakEffect");
			WereWolfHotStreakEffect effect = go.AddComponent<WereWolfHotStreakEffect>();
			effect.warmingRoot = Child(go, "Warming").transform;
			effect.hotStreakRoot = Child(go, "HotStreak").transform;
		}

		// The free games' line multipliers as orbs around a centre orb, and the "xN" of the feature prize: its effect shows
		// when the win cycler shows the prize and hides when the next spin starts.
		static void GoldenDragon(GameObject holder)
		{
			GameObject go = Inactive(holder, "GoldenDragonUI");
			GoldenDragonUI ui = go.AddComponent<GoldenDragonUI>();
			GameObject grid = Child(go, "Orbs");
			ui.radialGrid = grid.AddComponent<UIRadialGrid>();
			for (int i = 0; i < ui.dragonOrbs.Length; i++)
			{
				ui.dragonOrbs[i] = Orb(grid, "Orb" + i);
			}
			ui.centerOrb = Orb(go, "CenterOrb");
			ui.flameBlast = Particles(go, "FlameBlast");
			ui.flameTails = Particles(go, "FlameTails");
			ui.flameBody = Particles(go, "FlameBody");
			ui.flameArea = Particles(go, "FlameArea");
			ui.fireLight = Child(go, "FireLight");
			ui.infoLabel = Label(go, "Info");

			GameObject message = Child(go, "GoldenDragonMultiplierMessage");
			GoldenDragonMultiplierMessage prize = message.AddComponent<GoldenDragonMultiplierMessage>();
			prize.effectRoot = Inactive(message, "Effect");
			prize.effectRoot.AddComponent<HideOnSpinStart>().hideType = HideOnSpinStart.HideType.HideByActive;
			prize.multiplierLabel = Label(prize.effectRoot, "Multiplier");
		}

		static GoldenDragonOrb Orb(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			GoldenDragonOrb orb = go.AddComponent<GoldenDragonOrb>();
			orb.target = Child(go, "Orb");
			orb.tweenPos = orb.target.AddComponent<TweenPosition>();
			orb.tweenPos.enabled = false;
			orb.tweenScale = orb.target.AddComponent<TweenScale>();
			orb.tweenScale.enabled = false;
			orb.sprite = orb.target.AddComponent<UISprite>();
			orb.multiplierLabel = Label(orb.target, "Multiplier");
			return orb;
		}

		// The respin multiplier in its fire ball, and one orb lit for each step it climbs.
		static void FlamingPhoenix(GameObject holder)
		{
			GameObject go = Inactive(holder, "FlamingPhoenixUI");
			FlamingPhoenixUI ui = go.AddComponent<FlamingPhoenixUI>();
			ui.ballSprite = Child(go, "Ball").AddComponent<UISprite>();
			ui.multiplierLabel = Label(go, "Multiplier");
			ui.flameBody = Particles(go, "FlameBody");
			ui.flameTail = Particles(go, "FlameTail");
			ui.flameDetail = Particles(go, "FlameDetail");
			ui.flameBlast = Particles(go, "FlameBlast");
			ui.firePillarL = Particles(go, "FirePillarL");
			ui.firePillarR = Particles(go, "FirePillarR");
			for (int i = 0; i < ui.fireFade.Length; i++)
			{
				ui.fireFade[i] = Child(go, "Fire" + i).AddComponent<TweenAlpha>();
				ui.fireFade[i].enabled = false;
			}

			GameObject mini = Child(go, "FlamingPhoenixMiniDisplay");
			FlamingPhoenixMiniDisplay display = mini.AddComponent<FlamingPhoenixMiniDisplay>();
			display.phoenix = new FlamingPhoenixMiniDisplay.PhoenixOrb[4];
			for (int i = 0; i < display.phoenix.Length; i++)
			{
				GameObject orb = Child(mini, "Phoenix" + i);
				display.phoenix[i] = new FlamingPhoenixMiniDisplay.PhoenixOrb();
				display.phoenix[i].orbSprite = orb.AddComponent<UISprite>();
				display.phoenix[i].fireEffect = Particles(orb, "Fire");
				display.phoenix[i].blastEffect = Particles(orb, "Blast");
			}
		}

		// The free spins' multiplier and the bar that fills towards the next one.
		static void WealthGod(GameObject holder)
		{
			GameObject go = Inactive(holder, "WealthGodUI");
			WealthGodUI ui = go.AddComponent<WealthGodUI>();
			ui.multiplierLabel = Label(go, "Multiplier");
			GameObject bar = Child(go, "Progress");
			bar.AddComponent<UISlider>().foreground = Child(bar, "Foreground").transform;
			ui.progressSlider = bar.AddComponent<SmoothUISlider>();
			ui.levelUpGlow = Child(go, "Glow").transform;
			ui.maxLabel = Child(go, "Max");
		}

		// One spinner above each reel that stops on the mystery symbol the reel stacks this spin.
		static void MysterySpinners(GameObject holder)
		{
			GameObject go = Inactive(holder, "MysterySymbolSpinners");
			MysterySymbolSpinners spinners = go.AddComponent<MysterySymbolSpinners>();
			spinners.spinnerSprites = new UISprite[5];
			for (int i = 0; i < spinners.spinnerSprites.Length; i++)
			{
				spinners.spinnerSprites[i] = Child(go, "Spinner" + i).AddComponent<UISprite>();
			}
		}

		// The star that flies from the reels to the star count when the last free spin ends.
		static void AtlantisStar(GameObject holder)
		{
			GameObject go = Inactive(holder, "AtlantisStarAnimationHandler");
			AtlantisStarAnimationHandler star = go.AddComponent<AtlantisStarAnimationHandler>();
			star.staticStarCountUI = Child(go, "StarCount");
			star.dynamicStarUI = Child(go, "FlyingStar");
			star.burst = Particles(go, "Burst");
			star.nodes = new Transform[] { Child(go, "From").transform, Child(go, "Via").transform, Child(go, "To").transform };
		}

		static ParticleSystem Particles(GameObject parent, string name)
		{
			return Child(parent, name).AddComponent<ParticleSystem>();
		}

		static GameObject Inactive(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.SetActive(false);
			return go;
		}
	}
}

// The reel family of prefabs the slots game scene sets on its ReelsManager and WinBoxes: a reel (symbols root,
// motion-blur panel, symbol strip), a reel symbol, a motion-blur symbol sprite, a win box, and the handlers of
// expanding wilds and rows. Built as templates under the scene's inactive prefab holder; Instantiate makes live copies.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class ReelPrefabs
	{
		public static Reel Reel(GameObject holder)
		{
			GameObject go = Child(holder, "Reel");
			Reel reel = go.AddComponent<Reel>();
			reel.symbolsRoot = Child(go, "Symbols").transform;
			GameObject blur = Child(go, "MotionBlur");
			reel.motionBlurRoot = blur.AddComponent<UIPanel>();
			blur.AddComponent<TweenAlpha>().enabled = false;
			reel.reel2DSymbolsStripPrefab = SymbolsStrip(holder);
			reel.tumblerParticleBurstPrefab = Child(holder, "TumblerParticleBurst").AddComponent<ParticleSystem>();
			return reel;
		}

		static Reel2DSymbolsStrip SymbolsStrip(GameObject holder)
		{
			GameObject go = Child(holder, "SymbolsStrip");
			Reel2DSymbolsStrip strip = go.AddComponent<Reel2DSymbolsStrip>();
			strip.symbolsRoot = Child(go, "Symbols").transform;
			strip.symbolBackgroundsRoot = Child(go, "Backgrounds").transform;
			return strip;
		}

		// A reel cell: its sprite, and the swap animation every strip symbol carries.
		public static ReelSymbol Symbol(GameObject holder)
		{
			GameObject go = Child(holder, "ReelSymbol");
			ReelSymbol symbol = go.AddComponent<ReelSymbol>();
			symbol.sprite = go.AddComponent<UISprite>();
			go.AddComponent<AnimatedSwapReelSymbol>().symbolSprite = symbol.sprite;
			return symbol;
		}

		public static UISprite MotionBlurSymbol(GameObject holder)
		{
			return Child(holder, "MotionBlurSymbol").AddComponent<UISprite>();
		}

		public static WinBoxHighlighter WinBox(GameObject holder)
		{
			GameObject go = Child(holder, "WinBox");
			WinBoxHighlighter box = go.AddComponent<WinBoxHighlighter>();
			box.boxSprite = Child(go, "Box").AddComponent<UISprite>();
			box.topSymbol = Symbol(go);
			box.topSymbol.name = "TopSymbol";
			// The lock over a held symbol (Casino's winning streak), hidden until a cell locks; its glow scrolls in step.
			ReelSymbolLockEffect lockEffect = box.topSymbol.gameObject.AddComponent<ReelSymbolLockEffect>();
			lockEffect.lockEffectRoot = Child(box.topSymbol.gameObject, "Lock").transform;
			lockEffect.lockEffectRoot.gameObject.SetActive(false);
			Inspector.Set(lockEffect, "synchronizeUVs", new TextureScrollUV[] { Child(lockEffect.lockEffectRoot.gameObject, "Glow").AddComponent<TextureScrollUV>() });
			box.reelSymbolLockEffect = lockEffect;
			return box;
		}

		public static ExpandingWildHandler ExpandingWildHandler(GameObject holder)
		{
			return Child(holder, "ExpandingWildHandler").AddComponent<ExpandingWildHandler>();
		}

		public static ExpandingRowHandler ExpandingRowHandler(GameObject holder)
		{
			return Child(holder, "ExpandingRowHandler").AddComponent<ExpandingRowHandler>();
		}
	}
}

// The reel effects the ReelFXRoot loads: every effect under Resources "prefabs/ReelFX" (the reel-border racers of a
// reel spinning longer, the Five Star rainbow, the streak particle burst, the hot-streak flaming border) and the
// machine-specific ones under "prefabs/ReelFX-LoadOnDemand" (expanding wilds and rows, the nudge). Art is blank.
using EngineHost;
using UnityEngine;
using static Start.Parts;

namespace Start
{
	/// <summary>
	/// Registers one builder per Resources path, and the last segment of each path matches the name
	/// of the GameObject its builder makes. Each builder creates a new GameObject when it is
	/// invoked, and the lambdas hand back that GameObject, not the component that Effect returns.
	/// </summary>
	public static class ReelFXPrefabs
	{
		public static void Register()
		{
			Host.RegisterPrefab("prefabs/ReelFX/ReelBorderRacer (ReelFX)", () => Effect<ReelFX.ReelFXTypeReelBorderRacer>("ReelBorderRacer (ReelFX)").gameObject);
			Host.RegisterPrefab("prefabs/ReelFX/ReelBorderRacerWild (ReelFX)", () => Effect<ReelFX.ReelFXTypeReelBorderRacerWild>("ReelBorderRacerWild (ReelFX)").gameObject);
			Host.RegisterPrefab("prefabs/ReelFX/ScrollingRainbow (ReelFX)", () => Effect<ReelFX.ReelFXTypeScrollingRainbow>("ScrollingRainbow (ReelFX)").gameObject);
			Host.RegisterPrefab("prefabs/ReelFX/StreakParticleBurst (ReelFX)", StreakParticleBurst);
			Host.RegisterPrefab("prefabs/ReelFX/FlamingReelBorder (ReelFX)", () => Effect<ReelFX.ReelFXTypeFlamingReelBorder>("FlamingReelBorder (ReelFX)").gameObject);
			Host.RegisterPrefab("prefabs/ReelFX-LoadOnDemand/ExpandingSymbolEffect (ReelFX)", ExpandingSymbol);
			Host.RegisterPrefab("prefabs/ReelFX-LoadOnDemand/ExpandingRowEffect (ReelFX)", ExpandingRow);
			Host.RegisterPrefab("prefabs/ReelFX-LoadOnDemand/Nudge (ReelFX)", Nudge);
		}

		// One effect per reel, hidden until played.
		static T Effect<T>(string name) where T : ReelFX.ReelFXType
		{
			GameObject go = new GameObject(name);
			T fx = go.AddComponent<T>();
			// Every effect in this class goes through this method, so all eight registered effects
			// carry PerReelMulti.
			fx.instanceOptions = ReelFX.ReelFXType.InstanceOptions.PerReelMulti;
			// The object is deactivated only after AddComponent, so the component's Awake and
			// OnEnable have already run on this template.
			go.SetActive(false);
			return fx;
		}

		static Object StreakParticleBurst()
		{
			ReelFX.ReelFXTypeStreakParticleBurst fx = Effect<ReelFX.ReelFXTypeStreakParticleBurst>("StreakParticleBurst (ReelFX)");
			// This is a one-element array: the burst's only particle system sits on a child named
			// "Particles".
			fx.particles = new ParticleSystem[] { Child(fx.gameObject, "Particles").AddComponent<ParticleSystem>() };
			return fx.gameObject;
		}

		static Object ExpandingSymbol()
		{
			ReelFX.ReelFXTypeExpandingSymbol fx = Effect<ReelFX.ReelFXTypeExpandingSymbol>("ExpandingSymbolEffect (ReelFX)");
			GameObject grow = Child(fx.gameObject, "FullSymbolGrowEffect");
			FullSymbolGrowEffect effect = Inspector.Serialized(grow.AddComponent<FullSymbolGrowEffect>());
			effect.targetPanel = grow.AddComponent<UIPanel>();
			effect.targetTweenPos = grow.AddComponent<TweenPosition>();
			effect.targetTweenPos.enabled = false;
			effect.spriteFade = Child(grow, "Fade").AddComponent<UISprite>();
			// A single UIAtlas child is shared by all three wild sprites, so they all draw from
			// the same atlas.
			UIAtlas atlas = Child(grow, "SymbolsAtlas").AddComponent<UIAtlas>();
			effect.wildSprites = new UISprite[3];
			// The length was fixed at 3 just above, so this loop fills Wild0 to Wild2.
			for (int i = 0; i < effect.wildSprites.Length; i++)
			{
				effect.wildSprites[i] = Child(grow, "Wild" + i).AddComponent<UISprite>();
				effect.wildSprites[i].atlas = atlas;
			}
			effect.energyBG = Child(grow, "EnergyBG");
			fx.fullSymbolGrowEffect = effect;
			return fx.gameObject;
		}

		static Object ExpandingRow()
		{
			ReelFX.ReelFXTypeExpandingRow fx = Effect<ReelFX.ReelFXTypeExpandingRow>("ExpandingRowEffect (ReelFX)");
			GameObject grow = Child(fx.gameObject, "FullRowGrowEffect");
			FullRowGrowEffect effect = grow.AddComponent<FullRowGrowEffect>();
			// The loop is bounded by rowEffects.Length, but dashEffects is indexed with the same
			// row. dashEffects must therefore be at least as long as rowEffects, and both arrays
			// come from FullRowGrowEffect itself, not from here.
			for (int row = 0; row < effect.rowEffects.Length; row++)
			{
				effect.rowEffects[row] = Child(grow, "Row" + row);
				effect.dashEffects[row] = Child(grow, "Dash" + row);
			}
			fx.fullRowGrowEffect = effect;
			return fx.gameObject;
		}

		static Object Nudge()
		{
			ReelFX.ReelFXTypeNudge fx = Effect<ReelFX.ReelFXTypeNudge>("Nudge (ReelFX)");
			GameObject scroll = Child(fx.gameObject, "Scroll");
			scroll.AddComponent<UITexture>();
			fx.scrollUVs = scroll.AddComponent<UITextureScrollUV>();
			// A speed of (0, 1) scrolls the texture along V only and leaves U still.
			fx.scrollUVs.scrollSpeed = new Vector2(0f, 1f);
			return fx.gameObject;
		}
	}
}

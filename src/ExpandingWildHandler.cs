/*
 * Expanding wilds of the Starburst and Woman Deluxe machines: a wild at a row of a reel grows to
 * cover the whole reel. Each reel has an expanding-symbol reel effect (ReelFXTypeExpandingSymbol,
 * loaded by ReelsManager); ExpandSymbol starts it on a reel from the wild's row, HideAll stops them
 * all, HideAllEnergyBG turns off the glow behind them. ReelsManager adds this handler as its child.
 */
using UnityEngine;

public class ExpandingWildHandler : MonoBehaviour
{
	private FullSymbolGrowEffect[] growEffects;

	private FullSymbolGrowEffect[] GrowEffects
	{
		get
		{
			if (growEffects == null)
			{
				ReelFX.ReelFXRoot reelFX = MonoSingleton<ReelsManager>.Instance.reelFX;
				growEffects = new FullSymbolGrowEffect[MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels];
				for (int i = 0; i < growEffects.Length; i++)
				{
					ReelFX.ReelFXTypeExpandingSymbol fx = reelFX.GetReelFX<ReelFX.ReelFXTypeExpandingSymbol>(i);
					if (fx)
					{
						growEffects[i] = fx.fullSymbolGrowEffect;
					}
					else
					{
						Debug.LogError("Unable to get ReelFX ReelFXTypeExpandingSymbol");
					}
				}
			}
			return growEffects;
		}
	}

	public void ExpandSymbol(int reel, int row)
	{
		FullSymbolGrowEffect effect = GrowEffects[reel];
		if (effect == null)
		{
			return;
		}
		ReelFX.ReelFXRoot reelFX = MonoSingleton<ReelsManager>.Instance.reelFX;
		// The effect grows from the top (0), middle (1) or bottom (2) row; stopping first restarts
		// it when the reel was already expanded.
		effect.desiredIndex = Mathf.Clamp(row, 0, 2);
		effect.DetectAvailableSprite();
		reelFX.Stop<ReelFX.ReelFXTypeExpandingSymbol>(reel);
		reelFX.Play<ReelFX.ReelFXTypeExpandingSymbol>(reel);
	}

	public void HideAll()
	{
		for (int i = 0; i < GrowEffects.Length; i++)
		{
			if (growEffects[i] != null)
			{
				MonoSingleton<ReelsManager>.Instance.reelFX.Stop<ReelFX.ReelFXTypeExpandingSymbol>(i);
			}
		}
	}

	public void HideAllEnergyBG()
	{
		foreach (FullSymbolGrowEffect effect in GrowEffects)
		{
			if (effect != null)
			{
				effect.SetActiveEnergyBG(false);
			}
		}
	}
}

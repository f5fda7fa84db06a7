/*
 * Remembers why the store was opened (Context). When the store closes after being opened because
 * the player ran out of credits and the player still can't pay for a spin, it offers the low-credit
 * consolation award; the context then goes back to NONE.
 */
using UnityEngine;

public class StoreClosedContextHandler : MonoSingleton<StoreClosedContextHandler>
{
	public StoreOpenedContext Context = StoreOpenedContext.NONE;

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
	}

	private void OnDestroy()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnStoreClose");
	}

	private void OnStoreClose()
	{
		if (Context == StoreOpenedContext.OUT_OF_CREDITS)
		{
			SlotsEngine slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
			if (slotsEngine.machine != null && App.Player.credits < slotsEngine.machine.currentPlayPrice)
			{
				ConsolationAward.TryShowConsolation();
			}
		}
		Context = StoreOpenedContext.NONE;
	}
}

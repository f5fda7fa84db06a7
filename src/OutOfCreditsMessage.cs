/*
 * Shown when the player can't pay for a spin (scenes without the OOCFlow): "Get more credits"
 * opens the credits store in the out-of-credits context, Close just hides the message.
 */
using UnityEngine;

public class OutOfCreditsMessage : MonoBehaviour
{
	public void OnGetCreditsPressed()
	{
		NGUITools.SetActive(gameObject, false);
		if (MonoSingleton<StoreClosedContextHandler>.Instance != null)
		{
			MonoSingleton<StoreClosedContextHandler>.Instance.Context = StoreOpenedContext.OUT_OF_CREDITS;
		}
		StoreController.GetInstance().ShowBuyWindow(Consumable.credits, "none");
	}

	public void OnClosePressed()
	{
		NGUITools.SetActive(gameObject, false);
	}
}

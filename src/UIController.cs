/*
 * Opens the credits buy window; the flag overload first sets the store context to OUT_OF_CREDITS
 * on the StoreClosedContextHandler singleton.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    #region Public Methods
    public void ShowCreditsStore()
	{
		StoreController.GetInstance().ShowBuyWindow(Consumable.credits, "none");
    }
	
	public void ShowCreditsStore(bool notEnoughCredits = false){
		
		if(notEnoughCredits){
			MonoSingleton<StoreClosedContextHandler>.Instance.Context = StoreOpenedContext.OUT_OF_CREDITS;
		}
		StoreController.GetInstance().ShowBuyWindow(Consumable.credits, "none");
	}

    #endregion Public Methods
}

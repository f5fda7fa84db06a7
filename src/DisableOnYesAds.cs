/*
 * Hides its own object on enable when RemoveAdsPurchasedHandler.PlayerSeesAds is true, and again
 * whenever RemoveAdsPurchased is raised; nothing here shows it again. The event is subscribed on
 * the first enable and removed in OnDestroy.
 */
using UnityEngine;
using System;

public class DisableOnYesAds : MonoBehaviour
{
    private bool hasInitialized = false;
    
    private void OnEnable()
    {
        Initialize();
        CheckToDisable();
    }
    
    private void Initialize()
    {
        if(!hasInitialized)
        {
            RemoveAdsPurchasedHandler.RemoveAdsPurchased += HandleRemoveAdsPurchased;
            hasInitialized = true;
        }
    }
    
    private void HandleRemoveAdsPurchased(object sender, EventArgs e)
    {
        NGUITools.SetActive(this.gameObject, false);
    }
    
    private void CheckToDisable()
    {
        if(RemoveAdsPurchasedHandler.PlayerSeesAds)
        {
            NGUITools.SetActive(this.gameObject, false);
        }
    }
    
    private void OnDestroy()
    {
        RemoveAdsPurchasedHandler.RemoveAdsPurchased -= HandleRemoveAdsPurchased;
    }
}

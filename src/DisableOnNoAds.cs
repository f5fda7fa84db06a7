/*
 * Shows or hides a target object, which is this object by default, each time this component is
 * enabled. The player counts as ad-free when AdsWrapper.IsPurchaser() is true or App.Player.no_ads
 * is above 1. A RemoveAdsPurchased subscription is made once, on the first enable. It hides this
 * object when that event is raised and is removed in OnDestroy.
 */
using UnityEngine;
using System;

public class DisableOnNoAds : MonoBehaviour
{
    [SerializeField]
    private GameObject ObjectToDisableOrEnable;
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
            if(null == ObjectToDisableOrEnable)
            {
                ObjectToDisableOrEnable = this.gameObject;
            }
            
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
        if(AdsWrapper.IsPurchaser() || App.Player.no_ads > 1)
        {
            NGUITools.SetActive(ObjectToDisableOrEnable, false);
        }
        else
        {
            NGUITools.SetActive(ObjectToDisableOrEnable, true);
        }
    }
    
    private void OnDisable()
    {
        // A separate target is hidden together with this one so that it does not stay visible on
        // its own.
        if (ObjectToDisableOrEnable != this.gameObject && ObjectToDisableOrEnable.activeSelf)
        {
            NGUITools.SetActive(ObjectToDisableOrEnable, false);
        }
    }
    
    private void OnDestroy()
    {
        RemoveAdsPurchasedHandler.RemoveAdsPurchased -= HandleRemoveAdsPurchased;
    }
}

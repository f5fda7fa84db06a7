/*
 * Sends each store purchase to the server for validation and, once the server confirms it, records
 * it with the app's analytics trackers. ProcessPurchase skips any device for which
 * AllowedDevices.CompanyDevice returns true. Otherwise ServerValidatePurchase stores the purchase
 * in fields and posts it to /api/purchases, and ServerCallback reads those fields back when the
 * response arrives. A confirmed response runs the club bonus handler and then DoTrackPurchase,
 * which logs revenue, a transaction event, and per-location and per-type events through
 * TrackSpecificGameLogic. DoTrackValidatedPurchase is a separate entry that reports a native
 * purchase's revenue to the Amplitude and AppLovin trackers, and the handler is a persistent Unity
 * object reached through the lazily created Instance.
 */
using System;
using System.Collections.Generic;
using pririto.storage;
using UnityEngine;

public class TrackingHandler : DefaultHandler
{
    /// <summary>
    /// Holds the purchase being validated. Each ServerValidatePurchase call overwrites it, so a
    /// response is always paired with whichever purchase was stored most recently.
    /// </summary>
    private PurchaseModel currentPurchase;
    private NativePurchase currentNativePurchase;

    /// <summary>
    /// Assigned only by the Instance getter, not by Awake.
    /// </summary>
    private static TrackingHandler _instance;
    private static bool _initialized = false;
    
    public void ProcessPurchase(PurchaseModel currentPurchase, NativePurchase purchaseInfo)
    {
        if (AllowedDevices.CompanyDevice())
        {
            return;
        }
        ServerValidatePurchase(currentPurchase, purchaseInfo);
    }
    
    private void ServerValidatePurchase(PurchaseModel currentPurchase, NativePurchase currentNativePurchase) 
    {
        // The fields are stored before the reachability check, so they hold this purchase even
        // when no request is sent.
        this.currentPurchase = currentPurchase;
        this.currentNativePurchase = currentNativePurchase;
        // When unreachable, no request is sent. ServerCallback therefore never runs, and the club
        // bonus and all tracking are skipped for this purchase.
        if (!App.ApiRequester.Reachable())
        {
            // Assume it's validated and hope for the best
            return;
        }
        var postParams = new Dictionary<string, object>();
        // The quantity depends on the purchase type; see ChooseQuantity.
        decimal quantity = ChooseQuantity();
        
        postParams.Add("package", currentPurchase.Id);
        postParams.Add("quantity", quantity);
        postParams.Add("level", App.Player.level);
        postParams.Add("balance", App.Player.credits);
        postParams.Add("plays", App.Player.LifetimePlays);
        // The price is sent in hundredths: SalePrice is multiplied by 100 and the int cast drops
        // any remaining fraction.
        postParams.Add("price", (int)(currentPurchase.SalePrice * 100));
        postParams.Add("user_public_id", App.Player.id);
        // InjectAdditionalTrackingParams adds default_pack only when DefaultPackage is zero or
        // more, so a negative value leaves the key out.
        InjectAdditionalTrackingParams(ref postParams, currentPurchase);

        if (currentNativePurchase != null) 
        {
            // Store-specific data is added only when a native purchase exists; without one, the
            // server receives only the fields above.
            currentNativePurchase.AddStoreSpecificDataForValidation(ref postParams);
        }

        App.ApiRequester.DoPost("/api/purchases", postParams, ServerCallback, 10, false, false);
    }

    private void InjectAdditionalTrackingParams(ref Dictionary<string, object> postParams, PurchaseModel purchase)
    {
        if (purchase.DefaultPackage >= 0)
        {
            postParams.Add("default_pack", purchase.DefaultPackage.ToString());
        }
    }
    
    /// <summary>
    /// Credits, coupons and bundles report the Credits field, while keys, eggs, powerups and
    /// powerspins report their own counts. Any other type also falls back to Credits.
    /// </summary>
    private decimal ChooseQuantity()
    {
        switch (currentPurchase.PurchaseType)
        {
            case Consumable.credits:
                return currentPurchase.Credits;
            case Consumable.coupons:
                return currentPurchase.Credits;
            case Consumable.bundles:
                return currentPurchase.Credits;
            case Consumable.keys:
                return currentPurchase.Keys;
            case Consumable.eggs:
                return currentPurchase.Eggs;
            case Consumable.powerups:
                return currentPurchase.Powerups;
            case Consumable.powerspins:
                return currentPurchase.Powerspins;
        }
        return currentPurchase.Credits;
    }
    
    private void ServerCallback(string method, Dictionary<string, object> response) 
    {
        // A null response, or one without a validated key, ends here with no tracking and no
        // change to the trust flag.
        if (response == null || !response.ContainsKey("validated"))
        {
            return;
        }
        JsonDictionary jsonDictionary = new JsonDictionary(response);
        // A false validated value clears GooglePurchasesBridge.TrustUser and stops, so neither the
        // club bonus nor tracking runs.
        if (!jsonDictionary.getBool("validated"))
        {
            GooglePurchasesBridge.TrustUser = false; // User is trying to hack purchases
            Debug.LogWarning("Hack intent! Purchase validation failed.");
            return;
        }

        // The club bonus handler receives the stored purchase by reference before tracking runs,
        // so whatever it leaves in currentPurchase is what DoTrackPurchase reports.
        ClubsBonusHandler.ServerValidatedPurchase(ref currentPurchase);
        
        DoTrackPurchase();
    }

    private void DoTrackPurchase()
    {
        // The date is written as two-digit month, two-digit day and four-digit year from UTC time.
        App.Tracker.superProperty(Events.MOST_RECENT_PURCHASE, DateTime.UtcNow.ToString("MM/dd/yyyy"));
        App.Tracker.increment(Events.LIFETIME_REVENUE, currentPurchase.SalePrice.ToString());
        App.Tracker.peopleIncrement(Events.LIFETIME_REVENUE, currentPurchase.SalePrice.ToString());


        var trackingProperties = new Dictionary<string, object>
        {
            {"Item Purchased", currentPurchase.Id}, 
            {"Quantity", currentPurchase.Credits},
            {"Purchase_Info", currentNativePurchase}
        };
        
        App.Tracker.trackCharge(currentPurchase.SalePrice.ToString(), trackingProperties);
            
        
        // Previous Balance subtracts the purchase amount from the current balance, which treats
        // the goods as already added. For example, holding 1,500,000 credits after buying 500,000
        // reports 1,000,000.
        var dataProperties = new Dictionary<string, object>
        {
            {"price", currentPurchase.SalePrice},
            {"amount", currentPurchase.Amount},
            {"package", currentPurchase.Id},
            {"timestamp", DateTime.UtcNow.ToString()},
            {"type", currentPurchase.PurchaseType.ToString()},
            {"Previous Balance", GetPreviousBalance(currentPurchase.Amount)},
            {"entry_point", (int) App.Purchases.CurrentPurchasePoint}
        };
        // LTOModifier is included only when it is set.
        if (currentPurchase.LTOModifier != null)
        {
            dataProperties.Add("LTOModifier", currentPurchase.LTOModifier);
        }
        App.Tracker.track(Events.TRANSACTION, dataProperties, true);

        TrackSpecificGameLogic(currentPurchase);
    }

    /// <summary>
    /// Special and subscription purchases, and any type not listed, report 1 instead of a balance.
    /// Eggs use the size of the player's egg collection.
    /// </summary>
    private object GetPreviousBalance(decimal amount)
    {
        switch(currentPurchase.PurchaseType)
        {
            case Consumable.credits:
            case Consumable.coupons:
            case Consumable.sale:
                return App.Player.credits - amount;
            case Consumable.eggs:
                return App.Player.Properties.Eggs.Count - amount;
            case Consumable.keys:
                return App.Player.Properties.keys - amount;
            case Consumable.special:
            case Consumable.subscription:
                return 1;
            case Consumable.powerups:
                return App.Player.Properties.GetPowerupTotalQuantity() - amount;
        }
        return 1;
    }
    
    /// <summary>
    /// Errors in the price lookup or in tracking are caught and logged with the sku, so a tracking
    /// failure does not reach the caller. Nothing is sent when App has no TrackingComponent.
    /// </summary>
    public void DoTrackValidatedPurchase(NativePurchase purchase)
    {
        try
        {
            var trackingProperties = new Dictionary<string, object>();
            trackingProperties.Add("Purchase_Info", purchase);
        
            float price = PurchasesHandler.GetPriceByPackageId(purchase.Sku);
            TrackingComponent trackingComponent = App.GetComponent(typeof (TrackingComponent)) as TrackingComponent;
            if (trackingComponent != null)
            {
                trackingComponent.Amplitude.TrackRevenue(price.ToString(), trackingProperties);
                trackingComponent.AppLovin.TrackValidatedPurchase(price.ToString(), trackingProperties);
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning($"DoTrackValidatedPurchase :: Tracking of purchase failed :: {purchase.Sku} :: {ex.StackTrace}");
        }
    }
    
    protected virtual void TrackSpecificGameLogic(PurchaseModel currentPurchase)
    {
        // Purchases with no last level are attributed to Lobby.
        string levelName = LevelManager.LastLevel == null ? "Lobby" : LevelManager.LastLevel.levelName;
        Debug.Log("TRACKING PURCHASE MADE IN LOCATION NAMED: " + levelName);
        
        // Rounds the price up to a whole amount; 2.99 becomes 3.
        var costOfPurchase = Mathf.CeilToInt(currentPurchase.SalePrice);
        App.Tracker.track(Events.LOCATION_PURCHASE_CASH_SPENT + " " + levelName, "Amount", costOfPurchase);
        
        // Records one count event per purchase under the location-specific name.
        App.Tracker.track(Events.LOCATION_PURCHASE_COUNT + " " + levelName, "Amount", 1);
        try
        {
            var properties = new Dictionary<string, object>();
            properties.Add("Item Purchased", currentPurchase.Id);
            properties.Add("Dollars Spent", currentPurchase.SalePrice);

            string eventType = Events.PURCHASE_CREDITS;
            // Quantity and event default to credits. Bundles, powerspins and coupons change only
            // the event name and keep Credits as the quantity, and unlisted types keep both
            // defaults.
            decimal quant = Convert.ToDecimal(currentPurchase.Credits);
            switch (currentPurchase.PurchaseType)
            {
                case Consumable.eggs:
                    quant = Convert.ToDecimal(currentPurchase.Eggs);
                    eventType = Events.PURCHASE_EGGS;
                    break;
                case Consumable.keys:
                    quant = Convert.ToDecimal(currentPurchase.Keys);
                    eventType = Events.PURCHASE_KEYS;
                    break;
                case Consumable.bundles:
                    eventType = Events.PURCHASE_BUNDLE;
                    break;
                case Consumable.powerups:
                    quant = Convert.ToDecimal(currentPurchase.Powerups);
                    eventType = Events.PURCHASE_POWERUPS;
                    break;
                case Consumable.powerspins:
                    eventType = Events.PURCHASE_POWERSPIN;
                    break;
                case Consumable.coupons:
                    eventType = Events.PURCHASE_COUPON;
                    break;
                case Consumable.credits:
                    quant = Convert.ToDecimal(currentPurchase.Credits);
                    eventType = Events.PURCHASE_CREDITS;
                    break;
            }
            
            properties.Add("Quantity", quant);
            App.Tracker.track(eventType, properties, true);
        }
        catch (Exception)
        {
            Debug.LogWarning($"Error while tracking a purchase of type {currentPurchase.PurchaseType}");
        }
        
    }

    private void Awake()
    {
        // Detaching from any parent makes the object a root, which Unity requires for
        // DontDestroyOnLoad to keep it alive across scene loads.
        gameObject.transform.parent = null;
        DontDestroyOnLoad(gameObject);
        _initialized = true;
    }

    public static TrackingHandler Instance
    {
        get
        {
            // On first read, creates a new GameObject holding the component. Adding the component
            // runs Awake, which makes the object persistent.
            if (_instance == null)
            {
                GameObject gameObject = new GameObject("TrackingHandler");
                _instance = gameObject.AddComponent<TrackingHandler>();
            }
            return _instance;
        }
    }
}

/*
 * Holds a consumable-and-amount pair that also carries a receipt type and a scale, a click handler
 * that records which screen led the player into the store, and a bundle handler that lives across
 * scenes. The bundle handler looks up a bundle's JSON by id through PackagesManager, grants its
 * credits, eggs, powerups and keys, records the same amounts as rewards on the purchase, then
 * copies the sale and regular prices onto it. Index-based getters each read one field of a bundle.
 */
using UnityEngine;
using System;
using pririto.storage;

[Serializable]
public class ConsumableAmountPair : SerializableKeyValuePair<Consumable, decimal>
{
    public ReceiptType ReceiptType;
    public int Scale = 1;

    public ConsumableAmountPair(Consumable key, decimal value)
    {
        Key = key;
        Value = value;
    }

    /// <summary>
    /// A call with only key and value picks the two-argument constructor, so ReceiptType keeps its
    /// field default rather than PURCHASE, while Scale stays 1.
    /// </summary>
    public ConsumableAmountPair(Consumable key, decimal value, int scale = 1, ReceiptType receiptType = ReceiptType.PURCHASE)
    {
        Key = key;
        Value = value;
        Scale = scale;
        ReceiptType = receiptType;
    }
}

public class PurchasePointTracker : MonoBehaviour
{
    [SerializeField]
    private PurchasePoints currentPoint;

    private void OnClick()
    {
        App.Purchases.CurrentPurchasePoint = currentPoint;
        // A lobby store button pressed while the loaded scene's name contains "Game" is recorded
        // as the in-game store button instead.
        if (currentPoint == PurchasePoints.Store_Lobby_Button
            && Application.loadedLevelName.Contains("Game"))
        {
            App.Purchases.CurrentPurchasePoint = PurchasePoints.Store_Game_Button;
        }
        AdsNonBuyerScore.Instance.Call(AdsNonBuyerScore.Actions.Visit_Store);
    }
}

public class BundlesHandler : DefaultHandler
{
    static BundlesHandler _instance;
    private static bool _initialized = false;

    /// <summary>
    /// The purchase is passed by ref, so the rewards and prices set here reach the caller's
    /// variable.
    /// </summary>
    public void ProcessPurchase(ref PurchaseModel purchase)
    {
        JsonDictionary rewards = this.GetBundleById(purchase.Id);
        GiveRewardsToPlayer(rewards, ref purchase);
        
        // Missing price fields default to 1, not 0.
        purchase.SalePrice = rewards.getFloat("sale_price", 1f);
        purchase.FalsePrice = rewards.getFloat("regular_price", 1f);
    }

    void GiveRewardsToPlayer(JsonDictionary rewards, ref PurchaseModel purchase)
    {
        //credits
        RewardPlayer(Consumable.credits, rewards.getInt(CREDITS, (int)0));
        RewardPlayer(Consumable.eggs, rewards.getInt(EGGS, (int)0));
        RewardPlayer(Consumable.powerups, rewards.getInt(POWERUPS, (int)0));
        RewardPlayer(Consumable.keys, rewards.getInt(KEYS, (int)0));

        // The amounts are read from the bundle a second time, so a missing key is both granted and
        // recorded as 0.
        purchase.AddReward(CREDITS, (decimal)rewards.getInt(CREDITS, (int)0));
        purchase.AddReward(EGGS, (decimal)rewards.getInt(EGGS, (int)0));
        purchase.AddReward(POWERUPS, (decimal)rewards.getInt(POWERUPS, (int)0));
        purchase.AddReward(KEYS, (decimal)rewards.getInt(KEYS, (int)0));
    }

    public JsonDictionary GetBundleByIndex(int index)
    {
        return PackagesManager.GetBundleByIndex(index);
    }

    public JsonDictionary GetBundleById(string bundleId)
    {
        return PackagesManager.GetBundleById(bundleId);
    }

    public int GetBundlesCount()
    {
        return PackagesManager.GetBundlesCount();
    }

    public float GetPriceOfBundleByIndex(int index)
    {
        JsonDictionary bundle = GetBundleByIndex(index);
        // A missing price defaults to 0 here, unlike the default of 1 in ProcessPurchase.
        return bundle.getFloat("price", 0f);
    }

    public float GetCreditsOfBundleByIndex(int index)
    {
        JsonDictionary bundle = GetBundleByIndex(index);
        return bundle.getInt(CREDITS, (int)0);
    }

    public float GetKeysOfBundleByIndex(int index)
    {
        JsonDictionary bundle = GetBundleByIndex(index);
        return bundle.getInt(KEYS, (int)0);
    }

    public float GetPowerupsOfBundleByIndex(int index)
    {
        JsonDictionary bundle = GetBundleByIndex(index);
        return bundle.getInt(POWERUPS, (int)0);
    }

    public float GetEggsOfBundleByIndex(int index)
    {
        JsonDictionary bundle = GetBundleByIndex(index);
        return bundle.getInt(EGGS, (int)0);
    }

    #region INIT

    // Use this for initialization
    void Awake()
    {
        // parenting to null to prevent parent destroy on scene load
        gameObject.transform.parent = null;
        // Unity runs Awake during AddComponent, so an instance created by the Instance getter is
        // also detached from its parent and kept across scene loads.
        _instance = this;        
        DontDestroyOnLoad(gameObject);
        _initialized = true;
    }

    public static BundlesHandler Instance
    {
        get
        {
            // Unity's == also treats a destroyed component as null, so a new handler object is
            // created then.
            if (_instance == null)
            {
                GameObject singletonGameObj = new GameObject("BundlesHandler");
                _instance = singletonGameObj.AddComponent<BundlesHandler>();
            }

            return _instance;
        }
    }

    #endregion
}

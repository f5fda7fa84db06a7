/*
 * Shows one level-up reward offer built from a JSON bundle and redeems it. Setup reads the
 * bundle's price, id and rewards and pushes them through property setters. These fill labels and
 * hide the egg or powerup parts when those amounts are zero. DoPurchase either starts a store
 * purchase by id or, for a free offer, grants the contents at once. Both paths lock the offer,
 * raise RedeemedReward and replay the purchase effects.
 */
using UnityEngine;

using pririto.storage;

public class LevelupPopupReward : MonoBehaviour
{
    [SerializeField]
    private UILabel creditsAmt;
    
    [SerializeField]
    private UILabel keysAmt;
    
    [SerializeField]
    private UILabel eggsAmt;
    
    [SerializeField]
    private UILabel powerupAmt;
    
    [SerializeField]
    private UILabel priceAmt;
    
    [SerializeField]
    private GameObject eggSprite;
    
    [SerializeField]
    private GameObject powerupSprite;

    [SerializeField]
    private GameObject[] purchaseStuffToEnable;
    
    [SerializeField]
    private bool isFree;
    
    private int _CreditsAmt = 0;
    private int _KeysAmt = 0;
    private int _PowerupsAmt = 0;
    private int _EggsAmt = 0;

    /// <summary>
    /// Set by DoPurchase so that an offer redeems once; Setup clears it for the next bundle.
    /// </summary>
    public bool Locked = false;
    private string iD = string.Empty;
    
    public int CreditsAmt
    {
        set
        {
            _CreditsAmt = value;
            // These setters write their labels without null checks, so creditsAmt and keysAmt must
            // be assigned.
            creditsAmt.text  = value.ToString();
        }
        
        get
        {
            return _CreditsAmt;
        }
    }
    public int KeysAmt
    {
        set
        {
            _KeysAmt = value;
            keysAmt.text  = value.ToString();
        }
        
        get
        {
            return _KeysAmt;
        }
    }
    public int PowerupsAmt
    {
        set
        {
            // A count of zero or less stores 0 and hides the amount and icon. The null checks let
            // an offer leave out the label or sprite.
            if(value <= 0)
            {
                _PowerupsAmt = 0;
                
                if(null != powerupAmt)
                {
                    NGUITools.SetActive(powerupAmt.gameObject, false);
                }
                
                if(null != powerupSprite)
                {
                    NGUITools.SetActive(powerupSprite, false);
                }
                
                return;
            }
            else
            {
                if(null != powerupAmt)
                {
                    NGUITools.SetActive(powerupAmt.gameObject, true);
                }
                
                if(null != powerupSprite)
                {
                    NGUITools.SetActive(powerupSprite, true);
                }
            }
            
            _PowerupsAmt = value;
            
            if(null != powerupAmt)
            {
                powerupAmt.text = value.ToString();
            }
        }
        
        get
        {
            return _PowerupsAmt;
        }
    }
    public int EggsAmt
    {
        set
        {
            if(value <= 0)
            {
                if(null != eggsAmt)
                {
                    NGUITools.SetActive(eggsAmt.gameObject, false);
                }
                
                if(null != eggSprite)
                {
                    NGUITools.SetActive(eggSprite, false);
                }
                
                return;
            }
            else
            {
                if(null != eggsAmt)
                {
                    NGUITools.SetActive(eggsAmt.gameObject, true);
                }
                
                if(null != eggSprite)
                {
                    NGUITools.SetActive(eggSprite, true);
                }
            }
            
            _EggsAmt = value;
            
            if(null != eggsAmt)
            {
                eggsAmt.text = value.ToString();
            }
        }
        
        get
        {
            return _EggsAmt;
        }
    }
    public float Price
    {
        set
        {
            // Formats with thousands separators and two decimals, so 1.99 shows as $1.99 and
            // 1234.5 as $1,234.50.
            priceAmt.text = value.ToString("$#,##0.00");

			// if the item is free, say so via localize.
			if(value == 0)
			{
				priceAmt.text = Localization.Localize("free!", "");
			}
        }
    }
    
    public event System.EventHandler RedeemedReward;
    
    public void Setup(JsonDictionary bundle)
    {
        Locked = false;
        // A missing price reads as 0, which the Price setter shows as free; each missing reward
        // key also reads as 0.
        float price = bundle.getFloat("price", 0f);
        iD = bundle.getString("id", string.Empty);
        JsonDictionary rewards = bundle.getJsonDictionary("rewards");
        int credits = rewards.getInt("credits", 0);
        int keys = rewards.getInt("keys", 0);
        int powerups = rewards.getInt("powerups", 0);
        int eggs = rewards.getInt("eggs", 0);
        
        CreditsAmt = credits;
        KeysAmt = keys;
        Price = price;
        EggsAmt = eggs;
        PowerupsAmt = powerups;
    }
    
    public void DoPurchase()
    {
        if(Locked)
        {
            return;
        }
        
        if(!isFree)
        {
            // Paid offers only start the store purchase here; this class grants nothing for them.
            App.Purchases.Purchase(iD);
        }
        else
        {
            // Free offers grant credits, keys and powerups directly, then post UpdatePlayerStats
            // so that displays refresh.
            App.Player.AddCredits(CreditsAmt);
            App.Player.Properties.keys += KeysAmt;
            
            if(PowerupsAmt > 0)
            {
                App.Player.Properties.PurchasedPowerups(PowerupsAmt);
            }
            
            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        }
        
        // Locks after either path, so further taps are ignored until Setup runs again.
        Locked = true;
        
        PlayPurchase();
    }
    
    private void PlayPurchase()
    {
        // Listeners hear of the redemption before the effects restart.
        RaiseRedeemedReward();
        
        foreach(GameObject go in purchaseStuffToEnable)
        {
            // Turning each object off and then on restarts whatever it plays on enable, even if it
            // was already active.
            NGUITools.SetActive(go, false);
            NGUITools.SetActive(go, true);
        }
    }
    
    private void RaiseRedeemedReward()
    {
        System.EventHandler handler = this.RedeemedReward;
        if (handler != null)
        {
            handler(this, System.EventArgs.Empty);
        }
    }
    
    private void OnDisable()
    {
        // Hides the effects so that they are not showing when the offer is next enabled.
        foreach(GameObject go in purchaseStuffToEnable)
        {
            NGUITools.SetActive(go, false);
        }
    }
}

/*
 * Attaches a scratch card outcome to qualifying purchases and settles its instant upsell.
 * ProcessPurchase picks a card type and stores the card's credit amount on the purchase; in the
 * editor or with toggleIter the types cycle in order, otherwise they come from a weighted roll. An
 * INSTANT_BONUS_UPSELL remembers the purchased id, and PurchaseCurrentUpsell buys that id again
 * with a chosen extra amount. The next qualifying ProcessPurchase then pays that amount out
 * instead of rolling a new card, and this state lives in one instance that survives scene loads.
 */
using System;
using UnityEngine;

    public class ScratchCardHandler : DefaultHandler
    {
        /// <summary>
        /// When true, card types cycle in a fixed order outside the editor too, instead of being
        /// rolled.
        /// </summary>
        public static bool toggleIter = false;

        /// <summary>
        /// Set by PurchaseCurrentUpsell and paid out by the next qualifying ProcessPurchase.
        /// </summary>
        private decimal currentExtraAmount;

        /// <summary>
        /// Non-null while an upsell is pending, which switches ProcessPurchase from rolling a card
        /// to paying out the upsell.
        /// </summary>
        private string currentUpsellId;

        /// <summary>
        /// Counter for the fixed cycle in GetTypeOfScratchcard.
        /// </summary>
        private int iter;

        private RandomSet weights = new RandomSet();

        private static bool _initialized;

        private static ScratchCardHandler _instance;

        public void ProcessPurchase(ref PurchaseModel currentPurchase)
        {
            // Video poker returns before TypeOfScratchcard is touched, so the purchase keeps
            // whatever value it had.
            if (SlotsApp.GetStaticGame() == GlobalGameNames.GameNames.VIDEO_POKER)
            {
                return;
            }
            // Only purchase type 0 with a nonzero price gets a card.
            if (currentPurchase.PurchaseType != 0 || currentPurchase.SalePrice == 0f)
            {
                currentPurchase.TypeOfScratchcard = ScratchCardType.NONE;
                return;
            }
            if (currentUpsellId == null)
            {
                ScratchCardType typeOfScratchcard = GetTypeOfScratchcard();
                currentPurchase.TypeOfScratchcard = typeOfScratchcard;
                // The card's value comes from this purchase's credits, so 2000 credits with
                // FREE_CREDITS_25 give 500. The upsell card's value is the full credit amount.
                decimal num = default(decimal);
                switch (currentPurchase.TypeOfScratchcard)
                {
                    case ScratchCardType.INSTANT_BONUS_UPSELL:
                        num = currentPurchase.Credits;
                        currentUpsellId = currentPurchase.Id;
                        break;
                    case ScratchCardType.FREE_CREDITS_10:
                        num = currentPurchase.Credits * 0.1m;
                        break;
                    case ScratchCardType.FREE_CREDITS_25:
                        num = currentPurchase.Credits * 0.25m;
                        break;
                    case ScratchCardType.FREE_CREDITS_50:
                        num = currentPurchase.Credits * 0.5m;
                        break;
                    case ScratchCardType.JACKPOT:
                        {
                            // The jackpot is worth ten times the credits of the package nearest
                            // 99.99, whatever was actually bought.
                            PurchaseModel purchaseModel = StoreController.GetNearestPackagesToPrice(Consumable.credits, 99.99f, 1)[0];
                            num = purchaseModel.Credits * 10m;
                            Debug.LogWarning("JACKPOT! " + num);
                            break;
                        }
                }
                currentPurchase.ScratchCardAmount = num;
            }
            else
            {
                // This purchase is treated as the pending upsell: no card is rolled, the preset
                // extra amount is recorded on the purchase and credited, and the pending state
                // clears.
                currentPurchase.TypeOfScratchcard = ScratchCardType.NONE;
                currentPurchase.AddReward("credits", currentExtraAmount);
                RewardPlayer(Consumable.credits, currentExtraAmount);
                currentUpsellId = null;
                currentExtraAmount = 0m;
            }
        }

        /// <summary>
        /// Drops a pending upsell so the next purchase rolls a card again.
        /// </summary>
        public void Clear()
        {
            currentExtraAmount = 0m;
            currentUpsellId = null;
        }

        /// <summary>
        /// Stores the amount first, then buys the remembered upsell id. The amount is paid when
        /// ProcessPurchase next runs with the upsell pending.
        /// </summary>
        public void PurchaseCurrentUpsell(decimal param1)
        {
            currentExtraAmount = param1;
            App.Purchases.Purchase(currentUpsellId);
        }

        private ScratchCardType GetTypeOfScratchcard()
        {
            if (Application.isEditor || ScratchCardHandler.toggleIter)
            {
                int num;
                // This is a post-increment, so the old iter picks the type. The cycle starts at
                // INSTANT_BONUS_UPSELL, and the sixth call (iter 5) wraps back to it.
                iter = (num = iter) + 1;
                switch ((int)Mathf.Repeat((float)num, 5f))
                {
                    case 0:
                        return ScratchCardType.INSTANT_BONUS_UPSELL;
                    case 1:
                        return ScratchCardType.FREE_CREDITS_10;
                    case 2:
                        return ScratchCardType.FREE_CREDITS_25;
                    case 3:
                        return ScratchCardType.FREE_CREDITS_50;
                    case 4:
                        return ScratchCardType.JACKPOT;
                    default:
                        Debug.LogError("ScratchCardHandler.GetTypeOfScratchcard(). This should never happen.");
                        return ScratchCardType.NONE;
                }
            }
            // These indexes match the ids given to weights in SetupWeights.
            switch (weights.roll(false))
            {
                case 0:
                    return ScratchCardType.INSTANT_BONUS_UPSELL;
                case 1:
                    return ScratchCardType.FREE_CREDITS_10;
                case 2:
                    return ScratchCardType.FREE_CREDITS_25;
                case 3:
                    return ScratchCardType.FREE_CREDITS_50;
                case 4:
                    {
                        // The jackpot needs a reference package. If the nearest one is null, the
                        // method calls itself to roll again.
                        PurchaseModel purchaseModel = StoreController.GetNearestPackagesToPrice(Consumable.credits, 99.99f, 1)[0];
                        if (purchaseModel != null)
                        {
                            return ScratchCardType.JACKPOT;
                        }
                        return GetTypeOfScratchcard();
                    }
                default:
                    Debug.LogError("ScratchCardHandler.GetTypeOfScratchcard(). This should never happen.");
                    return ScratchCardType.NONE;
            }
        }

        /// <summary>
        /// The weights sum to 10000: 5000 for the upsell; 2500, 1500 and 999 for the three
        /// free-credit cards; and 1 for the jackpot.
        /// </summary>
        private void SetupWeights()
        {
            weights.replacement = true;
            weights.clear();
            weights.add(0, 5000);
            weights.add(1, 2500);
            weights.add(2, 1500);
            weights.add(3, 999);
            weights.add(4, 1);
        }

        /// <summary>
        /// Moves the object to the root so DontDestroyOnLoad takes effect, registers the instance
        /// and fills the roll weights.
        /// </summary>
        private void Awake()
        {
            base.gameObject.transform.parent = null;
            UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
            _instance = this;
            _initialized = true;
            SetupWeights();
        }

        /// <summary>
        /// Creates a host GameObject when none exists. AddComponent runs Awake right away, which
        /// sets _instance and the weights.
        /// </summary>
        public static ScratchCardHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject target = new GameObject("ScratchCardHandler");
                    _instance = target.AddComponent<ScratchCardHandler>();
                }
                return _instance;
            }
        }
    }

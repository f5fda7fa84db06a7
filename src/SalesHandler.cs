/*
 * Chooses, stores and prices the player's current sale offer, and turns sale purchases into credit
 * rewards. GetCurrentSale is the entry point: it returns the stored sale while it stays valid.
 * Otherwise CreateNewSale rolls a category, builds a normal, timed, reminder, game-of-the-week or
 * subscription sale, stamps an expiry and writes the sale to PlayerPrefs. Normal sales draw from a
 * fixed list of epic price points and timed sales from the store's credit price points; credit
 * amounts are scaled from the nearest store pack. The static Instance creates a persistent host
 * object on first use, and its Awake restores the saved sale.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using MiniJSON;

public class SalesHandler : DefaultHandler
{
    /// <summary>
    /// PlayerPrefs key under which the current sale is stored as the string that Sale.Encode
    /// produces.
    /// </summary>
    const string saleKey = "player_current_sale";

    private Sale currentSale;
    private Sale purchaseIntentSale; // Keeps the reference of the sale object used until the purchase is done
    public Sale PurchaseIntentSale { get { return purchaseIntentSale; } }

    /// <summary>
    /// Id fragment that is joined with a 1-based price point index to name normal-sale products;
    /// GetPurchaseIdBySale builds it and GetSaleById parses it back.
    /// </summary>
    private const string sufixGeneralSale = "_epic_sale";
    /// <summary>
    /// Lazily filled caches behind the EPIC_SALE_pricePoints and STORE_pricePoints properties; they
    /// are static, so every SalesHandler shares them and they are filled once per run.
    /// </summary>
    private static float[] epic_sale_pricePoints;

    private static float[] store_pricePoints;

    /// <summary>
    /// SaleType values, as ints, that the running game allows for timed sales; every
    /// UpdateAllowedSalesForCurrentGame call rebuilds this array.
    /// </summary>
    private static int[] allowedTimeSales;

    /// <summary>
    /// Outcome codes rolled in createRandomSale: 1 repeats the player's own maximum price point, 2
    /// picks a price point above it.
    /// </summary>
    private const int SAME_PURCHASED_SALE = 1;
    private const int ADOVE_MAX_SALE = 2;
    /// <summary>
    /// Number of window types a normal sale can get; random and hacked window types are drawn from
    /// 0 to 4.
    /// </summary>
    private const int SALE_WINDOWS = 5;
    private const decimal SALE_BONUS = 0.4M;

    /// <summary>
    /// Lifetime in minutes given to each new or forced sale: 15, or 1 while hackedTime is on.
    /// </summary>
    private int GetExpirationTime()
    {
        if (hackedTime)
        {
            return 1; //minutes
        }
        return 15; //minutes
    }

    /// <summary>
    /// Switches: hackedTime shortens expiry, hackedProgression makes CreateNewSale step through
    /// every sale kind via CreateHackedSale, and hackedSale holds the slot reached in that cycle.
    /// </summary>
    public bool hackedTime { get; set; }
    public bool hackedProgression { get; set; }
    public int hackedSale { get; set; }


    /// <summary>
    /// Drops the current sale, then builds and saves a new one straight away.
    /// </summary>
    public void Reset()
    {
        CleanAndReset();
    }

    /// <summary>
    /// Advances hackedSale to the next slot and builds the sale for that slot, so repeated calls
    /// step through every kind in order: slot 1 is a reminder, 2 game of the week, 3 subscription,
    /// then one slot per allowed timed sale, then one per epic price point. A kind that doesn't
    /// apply bumps hackedSale and falls through to the next slot, and the next call remembers the
    /// skip.
    /// </summary>
    private Sale CreateHackedSale()
    {
        hackedSale++;

        UpdateAllowedSalesForCurrentGame();

        // Example: with 7 allowed timed sales the total is 4 + 7 + 10 = 21; slots 4–10 are timed
        // and 11–20 epic, and stepping past 20 gives 21 % 21 = 0.
        int totalOfSales = 4 + allowedTimeSales.Length;
        totalOfSales += EPIC_SALE_pricePoints.Length;

        hackedSale = hackedSale % totalOfSales;
        // The clamp lifts 0 to 1, so the cycle restarts at the reminder slot rather than at 0.
        hackedSale = Mathf.Clamp(hackedSale, 1, totalOfSales);

        int sf = 0;
        int ef = 2;

        if (hackedSale >= sf && hackedSale < ef)
        {
            Sale sale = new Sale();
            // Buyers above VIP level 1 get a VIP reminder and non-buyers a first-purchase
            // reminder, both at the last purchase price; any other buyer skips this slot.
            if (!NonBuyer && VipHandler.Instance.GetVIPLevel() > 1)
            {
                sale.saleType = SaleType.vip_reminder;
                sale.pricePoint = MaximumPurchase;
                return sale;
            }
            else if (NonBuyer)
            {
                sale.saleType = SaleType.non_purchasers_reminder;
                sale.pricePoint = MaximumPurchase;
                return sale;
            }
            else
            {
                hackedSale++;
            }
        }

        ef = 3;
        if (hackedSale < ef)
        {
            if (MonoSingletonSelfGenerating<GameOfTheWeek>.Instance.isAvailable)
            {
                return new Sale { saleType = SaleType.game_of_the_week };
            }
            else
            {
                hackedSale++;
            }
        }
        
        ef = 4;
        if (hackedSale < ef)
        {
            if (ShowSubscription)
            {
                return new Sale { saleType = SaleType.subscription };
            }
            else
            {
                hackedSale++;
            }
        }

        sf = ef;
        ef += allowedTimeSales.Length;

        if (hackedSale >= sf && hackedSale < ef)
        {
            // Example: hackedSale 6 with sf 4 takes the third allowed timed sale, priced at store
            // point 2, wrapped by the modulo if the store has fewer points.
            SaleType type = (SaleType)allowedTimeSales[hackedSale - sf];
            int index = Mathf.Clamp((hackedSale - sf) % STORE_pricePoints.Length, 0, STORE_pricePoints.Length - 1);
            return createRandomTimedSale(type, STORE_pricePoints[index]);
        }

        sf = ef;
        ef += EPIC_SALE_pricePoints.Length;

        if (hackedSale >= sf && hackedSale < ef)
        {
            int i = (hackedSale - sf);
            int index = Mathf.Clamp(i % EPIC_SALE_pricePoints.Length, 0, EPIC_SALE_pricePoints.Length - 1);
            Sale sale = createRandomSale(EPIC_SALE_pricePoints[index]);
            // The window type cycles with the epic index, so index 7 gives 7 % 5 = 2.
            sale.saleWindowType = (SaleWindowType)Mathf.Clamp(i % SALE_WINDOWS, 0, SALE_WINDOWS - 1);
            return sale;
        }

        // Reached when no range matched; the recursive call advances hackedSale again and retries.
        return CreateHackedSale();
    }


    /// <summary>
    /// Rewards credits for a purchased normal sale, found from its "_epic_sale" product id; any
    /// other id gives no Sale and the purchase is returned unchanged.
    /// </summary>
    public void ProcessPurchase(ref PurchaseModel purchase)
    {
        Sale sale = SalesHandler.GetSaleById(purchase.Id);
        if (sale == null)
        {
            return;
        }

        // Credits are doubled when the live sale has the same price point and shows the
        // SpecialDeliverySale window.
        if (currentSale != null && currentSale.pricePoint == sale.pricePoint && currentSale.saleWindowType == SaleWindowType.SpecialDeliverySale)
        {
            sale.amount *= 2;
        }

        RewardPlayer(Consumable.credits, sale.amount);

        purchase.AddReward(CREDITS, sale.amount);

        purchase.SalePrice = sale.pricePoint;
        // Records the window type of the sale that was current when the purchase intent was
        // signalled, which can differ from currentSale by now.
        purchase.LTOModifier = purchaseIntentSale != null ? purchaseIntentSale.saleWindowType.ToString() : null;
        purchase.ShowStoreAfterReceipts = false;

        // Clearing the sale makes the next GetCurrentSale build a fresh offer.
        Clean();
    }

    /// <summary>
    /// Notification handler registered in Awake; it keeps the sale the player is about to buy.
    /// </summary>
    public void OnPurchaseIntent(Notification n)
    {
        purchaseIntentSale = GetCurrentSale();
    }

    /// <summary>
    /// Returns null below player level 2. Otherwise it keeps the cached sale while that sale is
    /// Valid, and replaces a missing or invalid one through CreateNewSale, which also saves it.
    /// </summary>
    public Sale GetCurrentSale()
    {
        if (!Enabled)
        {
            return null;
        }

        if (currentSale != null && currentSale.Valid)
        {
            return currentSale;
        }

        currentSale = null;
        CreateNewSale();

        return currentSale;
    }

    /// <summary>
    /// Replaces the current sale with a fresh one of the given type. The price point is used only
    /// if it appears in the matching list (store points for timed sales, epic points for normal
    /// ones); otherwise 0 is passed and the price is chosen at random. Any other sale type leaves
    /// currentSale as it was but still saves it.
    /// </summary>
    public void ForceSpecificSale(SaleType saleType, float pricePoint = 0)
    {
        float salePricePoint = 0;

        if (isTimeSale(saleType))
        {
            Clean();
            if (pricePoint > 0 && Array.IndexOf(STORE_pricePoints, pricePoint) >= 0)
            {
                salePricePoint = pricePoint;
            }
            currentSale = createRandomTimedSale(saleType, salePricePoint);
            currentSale.expirationTime = DateTime.UtcNow.AddMinutes(GetExpirationTime());
        }
        else if (saleType == SaleType.normal_sale)
        {
            Clean();
            if (pricePoint > 0 && Array.IndexOf(EPIC_SALE_pricePoints, pricePoint) >= 0)
            {
                salePricePoint = pricePoint;
            }
            currentSale = createRandomSale(salePricePoint);
            currentSale.expirationTime = DateTime.UtcNow.AddMinutes(GetExpirationTime());
        }

        PersistCurrent();
    }

    /// <summary>
    /// SaleType values of 21 and above count as timed sales.
    /// </summary>
    private bool isTimeSale(SaleType saleType)
    {
        if ((int)saleType < 21/*SaleType.LimitedTimeSalesMin*/)
        {
            return false;
        }
        return true;
    }

    private void CleanAndCreateNew(SaleType saleType)
    {
        currentSale = new Sale();
        currentSale.saleType = saleType;
    }

    /// <summary>
    /// Writes the sale to PlayerPrefs and flushes it to disk at once, so the offer outlasts a quit.
    /// </summary>
    private void PersistCurrent()
    {
        SaveCurrentSale();
        PlayerPrefs.Save();
    }

    private void CreateNewSale()
    {

        SaleCategory saleCategory = getRandomSaleCategory();

        // With hackedProgression on, the sale comes from the CreateHackedSale cycle instead of the
        // rolled category.
        if (hackedProgression)
        {
            currentSale = CreateHackedSale();
            currentSale.expirationTime = DateTime.UtcNow.AddMinutes(GetExpirationTime());
            PersistCurrent();
            return;
        }

        switch (saleCategory)
        {
            case SaleCategory.Sale:
                currentSale = createRandomSale();
                break;
            case SaleCategory.TimedSale:
                currentSale = createRandomTimedSale();
                break;
            case SaleCategory.Reminder:
                currentSale = new Sale();
                // Non-buyers get the first-purchase reminder and buyers the VIP reminder, both at
                // the last purchase price.
                currentSale.saleType = NonBuyer ? SaleType.non_purchasers_reminder : SaleType.vip_reminder;
                currentSale.pricePoint = MaximumPurchase;
                break;

            case SaleCategory.GameOfTheWeek:
                currentSale = new Sale();
                currentSale.saleType = SaleType.game_of_the_week;
                break;

            case SaleCategory.Subscription:
				currentSale = new Sale();
				currentSale.saleType = SaleType.subscription;
				break;
        }

        // Every branch gets the same expiry and is saved, so a restart resumes the same offer
        // until it expires.
        currentSale.expirationTime = DateTime.UtcNow.AddMinutes(GetExpirationTime());
        PersistCurrent();
    }

    /// <summary>
    /// Builds the category pool from the player's state. Non-buyers can get Reminder (rate 2),
    /// TimedSale (rate 1) if the game allows timed sales, and GameOfTheWeek (rate 2) when it is
    /// available. Buyers get Sale (2), TimedSale (2), Reminder (1) at VIP level 2 or more, and
    /// Subscription (1) when ShowSubscription holds.
    /// </summary>
    private SaleCategory getRandomSaleCategory()
    {
        RandomSet rs = new RandomSet();

        if (NonBuyer)
        {
            rs.add((int)SaleCategory.Reminder, 2);

            if (GameTimeSales.Length > 0)
            {
                rs.add((int)SaleCategory.TimedSale, 1);
            }
            if (MonoSingletonSelfGenerating<GameOfTheWeek>.Instance.isAvailable)
            {
                rs.add((int)SaleCategory.GameOfTheWeek, 2);
            }
        }
        else
        {
            rs.add((int)SaleCategory.Sale, 2);

            if (GameTimeSales.Length > 0)
            {
                rs.add((int)SaleCategory.TimedSale, 2);
            }

            if (VipHandler.Instance.GetVIPLevel() >= 2)
            {
                rs.add((int)SaleCategory.Reminder, 1);
            }

            if (ShowSubscription)
            {
                rs.add((int)SaleCategory.Subscription, 1);
            }

        }

        return (SaleCategory)rs.roll();

    }

    /// <summary>
    /// Picks a normal-sale price point from the epic list relative to the player's spending, then
    /// sets the credits, the package index and a random window type.
    /// </summary>
    private Sale createRandomSale(float forcePricePoint = 0)
    {

        UpdateAllowedSalesForCurrentGame();

        Sale sale = new Sale();
        sale.saleType = SaleType.normal_sale;


        RandomSet maxOrMore = new RandomSet();
        RandomSet others = new RandomSet();

        bool isMaximumPricePointIn = false;
        // A player with 3 or more purchases whose last one was below 99.99 is treated as having
        // spent 99.99. For example, a 14.99 buyer with 1 purchase stays at 14.99, while one with 3
        // purchases moves to 99.99.
        float currentMaximumPricePoint = App.Player.NumPurchase >= 3 && MaximumPurchase < 99.99f ? 99.99f : MaximumPurchase;

        for (int i = 0; i < EPIC_SALE_pricePoints.Length; i++)
        {
            if (EPIC_SALE_pricePoints[i] == currentMaximumPricePoint)
            {
                isMaximumPricePointIn = true;
            }
            if (EPIC_SALE_pricePoints[i] > currentMaximumPricePoint)
            {
                // Rates halve at each step up the list, favouring the cheaper points above the
                // maximum: with 10 points, index 3 gets 2^7 = 128 and index 9 gets 2.
                int rate = (int)Math.Pow(2, (EPIC_SALE_pricePoints.Length - i));
                others.add(i, rate);
            }
        }

        if (others.count() == 0)
        {
            // When no point lies above the maximum, the dearest epic point, 199.99, is the only
            // choice.
            others.add(EPIC_SALE_pricePoints.Length - 1, 1);
        }

        maxOrMore.add(ADOVE_MAX_SALE, 1);

        // Repeating the player's own price is possible only when it exactly matches an epic point;
        // otherwise the above-maximum branch is always taken.
        if (isMaximumPricePointIn)
        {
            maxOrMore.add(SAME_PURCHASED_SALE, 1);
        }

        int rnd = maxOrMore.roll();

        if (rnd == SAME_PURCHASED_SALE)
        {
            sale.pricePoint = currentMaximumPricePoint;
        }
        else
        {
            int pricePointIndex = others.roll();
            sale.pricePoint = EPIC_SALE_pricePoints[pricePointIndex];
        }

        if (forcePricePoint != 0)
        {
            sale.pricePoint = forcePricePoint;
        }

        sale.amount = GetCreditsAmountByPricePoint(sale.pricePoint);
        // IndexOf gives -1 for a forced price that isn't in the list, and the clamp turns that
        // into 0.
        sale.packageIndex = Mathf.Clamp(Array.IndexOf(EPIC_SALE_pricePoints, sale.pricePoint), 0, EPIC_SALE_pricePoints.Length - 1);

        // Integer Random.Range excludes its upper bound, so this gives window types 0 to 4.
        sale.saleWindowType = (SaleWindowType)UnityEngine.Random.Range(0, SALE_WINDOWS);

        return sale;
    }

    /// <summary>
    /// Builds a timed sale. Unless a type is forced, the type is rolled from the game's allowed
    /// timed sales with a rate of 1 plus the number already bought of that type, so a type bought
    /// twice gets rate 3.
    /// </summary>
    private Sale createRandomTimedSale(SaleType forceSaleType = SaleType.none, float forcePricePoint = 0)
    {
        Sale sale = new Sale();

        if (forceSaleType == SaleType.none)
        {
            RandomSet rs = new RandomSet();

            for (int i = 0; i < allowedTimeSales.Length; i++)
            {
                SaleType type = (SaleType)allowedTimeSales[i];
                int count = (1 + MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.GetTimeSalesPurchasedCount(type.ToString()));
                rs.add(i, count);
            }

            int rnd = rs.roll();

            sale.saleType = (SaleType)allowedTimeSales[rnd];
        }
        else
        {
            sale.saleType = forceSaleType;
        }


        if (forcePricePoint != 0)
        {
            sale.pricePoint = forcePricePoint;
        }
        else
        {
            sale.pricePoint = ChoosePriceForTimedSale();
        }
        // packageIndex falls back to 0 when the price isn't among the store points.
        sale.packageIndex = Mathf.Clamp(Array.IndexOf(STORE_pricePoints, sale.pricePoint), 0, STORE_pricePoints.Length - 1);
        
        return sale;
    }
    /// <summary>
    /// Picks a store price point at or above the player's last purchase price, favouring lower ones
    /// with rates of 2^(length - index); if none qualifies, the last store point is used. A
    /// non-buyer's last price of 0 makes every store point eligible.
    /// </summary>
    public static float ChoosePriceForTimedSale()
    {
        RandomSet forUnderMax = new RandomSet();
        for (int i = 0; i < STORE_pricePoints.Length; i++)
        {
            if (MaximumPurchase <= STORE_pricePoints[i])
            {
                int rate = (int)Math.Pow(2, (STORE_pricePoints.Length - i));
                forUnderMax.add(i, rate);
            }
        }
        if (forUnderMax.count() == 0)
        {
            forUnderMax.add(STORE_pricePoints.Length - 1, 1);
        }
        int rnd = forUnderMax.roll();

        return STORE_pricePoints[rnd];
    }

    /// <summary>
    /// Store credit price points, fetched from StoreController on first use and then cached for the
    /// rest of the run.
    /// </summary>
    private static float[] STORE_pricePoints
    {
        get
        {
            if (store_pricePoints != null)
            {
                return store_pricePoints;
            }

            store_pricePoints = StoreController.GetAvailablePricePoints(Consumable.credits);

            return store_pricePoints;
        }
    }

    /// <summary>
    /// Fixed list of ten normal-sale price points in ascending order; their positions are the
    /// package indexes used in product ids.
    /// </summary>
    private static float[] EPIC_SALE_pricePoints
    {
        get
        {
            if (epic_sale_pricePoints != null)
            {
                return epic_sale_pricePoints;
            }

            epic_sale_pricePoints = (new List<float>() { 2.99f, 6.99f, 14.99f, 29.99f, 39.99f, 59.99f, 69.99f, 79.99f, 99.99f, 199.99f }).ToArray();

            return epic_sale_pricePoints;
        }

    }

    /// <summary>
    /// Restores the saved sale; with nothing saved it returns a sale whose expiry already lies two
    /// days in the past.
    /// </summary>
    private static Sale ParseCurrentSale()
    {
        if (PlayerPrefs.HasKey(saleKey))
        {
            string rawJson = PlayerPrefs.GetString(saleKey, "{}");
            var saleMessage = Json.Deserialize(rawJson) as Dictionary<string, object>;
            var currentSale = new Sale();
            currentSale.Decode(saleMessage);
            return currentSale;
        }
        else
        {
            return new Sale() { expirationTime = DateTime.UtcNow.AddDays(-2) };
        }
    }

    /// <summary>
    /// Public so SaleWindowManager can store the seen flag; it needs currentSale to be set.
    /// </summary>
    public void SaveCurrentSale()
    {
        PlayerPrefs.SetString(saleKey, currentSale.Encode());
    }

    private void CleanAndReset()
    {
        Clean();
        CreateNewSale();
    }

    private void Clean()
    {
        currentSale = null;
    }

    /// <summary>
    /// Sales are off for players below level 2.
    /// </summary>
    public static bool Enabled
    {
        get
        {
            if (App.Player.level < 2)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// A player counts as a non-buyer when total purchases are zero or less.
    /// </summary>
    public static bool NonBuyer
    {
        get
        {
            return App.Player.TotalPurchase <= 0;
        }
    }

    /// <summary>
    /// The last purchase price stands for the player's spending level in every price choice.
    /// </summary>
    public static float MaximumPurchase
    {
        get
        {
            return App.Player.LastPurchasePrice;
        }
    }

    /// <summary>
    /// True only when subscriptions are enabled in the store config, the SubscriptionHandler
    /// exists, and the player has either no subscription or one whose status is not
    /// User_Subscribed.
    /// </summary>
    public bool ShowSubscription
    {
        get
        {
			if (!App.StoreConfig.SubscriptionsEnabled)
			{
				return false;
			}
			
			if (SubscriptionHandler.Instance == null) //That's for the first time he logs in
			{
				return false;
			}
			
			if (SubscriptionHandler.Instance.CurrentSubscription == null)
			{
				return true;
			}
			
			return SubscriptionHandler.Instance.CurrentSubscription.Status != SubscriptionStatus.User_Subscribed;
        }
    }

    /// <summary>
    /// Only VIP reminders and timed sales map to a store pack, namely the single pack nearest the
    /// sale price; other sales and an empty result give null.
    /// </summary>
    public static PurchaseModel GetNearestSalePackage(Sale sale)
    {

        if (sale.saleType == SaleType.vip_reminder || sale.IsTimedSale)
        {
            var packs = StoreController.GetNearestPackagesToPrice(Consumable.credits, sale.pricePoint, 1);

            if (packs.Count > 0)
            {
                return packs[0];
            }
        }

        return null;
    }

    /// <summary>
    /// Scales credits from a regular store pack to the sale price with a 40% bonus, rounded to a
    /// step set per game. Example: a pack of 1000 credits at 10.00 gives 100 per unit, so a 14.99
    /// sale yields 100 × 14.99 × 1.4 = 2098.6, rounded to the nearest 100 as 2100.
    /// </summary>
    private static decimal GetCreditsAmountByPricePoint(float salePricePoint)
    {

        // The reference price is the last store point not above the sale price, or 0 if every
        // point is higher.
        float targetPricePoint = STORE_pricePoints.LastOrDefault(pricePoint => pricePoint <= salePricePoint);

        var packs = StoreController.GetNearestPackagesToPrice(Consumable.credits, targetPricePoint, 1);
        // -1 signals that no store pack was found.
        if (!packs.Any())
            return -1;
        var pack = packs[0];

        decimal originalRate = pack.Credits / (decimal)pack.SalePrice;

        decimal salesRate = originalRate * (decimal)salePricePoint * 1.4M;

        decimal roundModifier = getBonusRoundModifier();

        // AwayFromZero rounds halves up, so 20.5 steps become 21.
        decimal roundedSalesAmount = (Math.Round(salesRate / roundModifier, MidpointRounding.AwayFromZero) * roundModifier);

        return roundedSalesAmount;
    }

    /// <summary>
    /// Rounding step for credit amounts: 10000 for HTBR, MHOR and BMMADE (100000 under the
    /// GOLDENGATES umbrella game), and 100 for every other game.
    /// </summary>
    static decimal getBonusRoundModifier()
    {

        switch (SlotsApp.getGame())
        {
        	case GlobalGameNames.GameNames.HTBR:
			case GlobalGameNames.GameNames.MHOR:
			case GlobalGameNames.GameNames.BMMADE:
				return (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.GOLDENGATES) ? 100000 : 10000;
			default:
				return 100;
        }
    }

    /// <summary>
    /// Maps a sale to a store product id. VIP reminders and timed sales use the nearest store pack;
    /// a normal sale uses the first configured sale id containing "_epic_sale" plus its 1-based
    /// package index, so index 2 looks for "_epic_sale3". Anything else logs an error and returns
    /// null.
    /// </summary>
    public static string GetPurchaseIdBySale(Sale sale)
    {

        if (sale.saleType == SaleType.vip_reminder || sale.IsTimedSale)
        {
            PurchaseModel package = GetNearestSalePackage(sale);
            if (package == null)
            {
                return null;
            }
            return package.Id;
        }

        if (sale.saleType == SaleType.normal_sale)
        {
            if (sale.packageIndex >= EPIC_SALE_pricePoints.Length)
            {
                return null;
            }
            string saleId = sufixGeneralSale + (sale.packageIndex + 1);
            foreach (var pricePoint in App.StoreConfig.GetSalesIds())
            {
                if (pricePoint.Contains(saleId))
                {
                    return pricePoint;
                }
            }
        }

        Debug.LogError("SalesHandler :: Missing " + sale.saleType.ToString().ToLower() + "in the config. Please add it.");

        return null;
    }

    /// <summary>
    /// Inverse of GetPurchaseIdBySale for normal sales: the number after the last "_epic_sale" is a
    /// 1-based index into the epic points, so a suffix of 3 gives index 2 and price 14.99.
    /// Out-of-range indexes and ids without the fragment return null.
    /// </summary>
    public static Sale GetSaleById(string saleId)
    {
        if (saleId.Contains(sufixGeneralSale))
        {
            int sufixIndex = saleId.LastIndexOf(sufixGeneralSale);
            int indexPricePoint = int.Parse(saleId.Substring(sufixIndex + sufixGeneralSale.Length)) - 1;
            if (indexPricePoint < 0 || indexPricePoint >= EPIC_SALE_pricePoints.Length)
            {
                return null;
            }
            Sale sale = new Sale();
            sale.saleType = SaleType.normal_sale;
            sale.pricePoint = EPIC_SALE_pricePoints[indexPricePoint];
            sale.packageIndex = indexPricePoint;
            sale.amount = GetCreditsAmountByPricePoint(sale.pricePoint);
            return sale;
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the allowed list on each read, so it reflects the running game.
    /// </summary>
    public static int[] GameTimeSales
    {
        get
        {
            UpdateAllowedSalesForCurrentGame();
            return allowedTimeSales;
        }
    }

    /// <summary>
    /// Tells whether the running game allows this timed sale type, by a linear search of the
    /// freshly rebuilt list.
    /// </summary>
    public static bool GameAllowsSale(SaleType sale)
    {
        UpdateAllowedSalesForCurrentGame();

        int saleInt = (int)sale;

        foreach (var saleType in allowedTimeSales)
        {
            if (saleType == saleInt)
                return true;
        }

        return false;
    }


    /// <summary>
    /// Rebuilds allowedTimeSales for the running game: each game has a fixed set, HTBR adds the
    /// sixty-minute offer only while locked machines remain, and unlisted games get an empty array.
    /// </summary>
    private static void UpdateAllowedSalesForCurrentGame()
    {
        List<int> sales = new List<int>();
        switch (SlotsApp.getGame())
        {
            case GlobalGameNames.GameNames.BMMADE:
                sales.Add((int)SaleType.due_for_dalnevex);
                sales.Add((int)SaleType.special_delivery);
                sales.Add((int)SaleType.sky_the_limits);
                sales.Add((int)SaleType.thirty_mins_limited_time_offer);
                sales.Add((int)SaleType.forty_five_mins_limited_time_offer);
                sales.Add((int)SaleType.ninety_mins_limited_time_offer);
                sales.Add((int)SaleType.ninety_mins_limited_time_offer_2);
                break;

            case GlobalGameNames.GameNames.GOT:
            case GlobalGameNames.GameNames.MHOR:
            case GlobalGameNames.GameNames.COOPER:
                sales.Add((int)SaleType.due_for_dalnevex);
                sales.Add((int)SaleType.vip_members_only);
                sales.Add((int)SaleType.special_delivery);
                sales.Add((int)SaleType.sky_the_limits);
                sales.Add((int)SaleType.thirty_mins_limited_time_offer);
                sales.Add((int)SaleType.forty_five_mins_limited_time_offer);
                sales.Add((int)SaleType.ninety_mins_limited_time_offer);
                sales.Add((int)SaleType.ninety_mins_limited_time_offer_2);
                break;

            case GlobalGameNames.GameNames.FW:
            case GlobalGameNames.GameNames.BMAJ7:
            case GlobalGameNames.GameNames.VGUY:
                sales.Add((int)SaleType.due_for_dalnevex);
                sales.Add((int)SaleType.vip_members_only);
                sales.Add((int)SaleType.special_delivery);
                sales.Add((int)SaleType.sky_the_limits);
                sales.Add((int)SaleType.thirty_mins_limited_time_offer);
                sales.Add((int)SaleType.forty_five_mins_limited_time_offer);
                sales.Add((int)SaleType.ninety_mins_limited_time_offer);
                break;

            case GlobalGameNames.GameNames.GRIFF:
                sales.Add((int)SaleType.due_for_dalnevex);
                sales.Add((int)SaleType.bet_dalnevex_big_prize);
                sales.Add((int)SaleType.vip_members_only);
                sales.Add((int)SaleType.special_delivery);
                sales.Add((int)SaleType.sky_the_limits);
                sales.Add((int)SaleType.thirty_mins_limited_time_offer);
                sales.Add((int)SaleType.forty_five_mins_limited_time_offer);
                break;

            case GlobalGameNames.GameNames.HTBR:
                sales.Add((int)SaleType.due_for_dalnevex);
                sales.Add((int)SaleType.vip_members_only);
                sales.Add((int)SaleType.special_delivery);
                sales.Add((int)SaleType.sky_the_limits);
                sales.Add((int)SaleType.thirty_mins_limited_time_offer);
                sales.Add((int)SaleType.forty_five_mins_limited_time_offer);
                sales.Add((int)SaleType.ninety_mins_limited_time_offer);
                sales.Add((int)SaleType.ninety_mins_limited_time_offer_2);
                if (MonoSingleton<MachineStateManager>.Instance != null && MonoSingleton<MachineStateManager>.Instance.StillHaveLockedMachines())
                {
                    sales.Add((int)SaleType.sixty_mins_limited_time_offer);
                }
                break;

            case GlobalGameNames.GameNames.MR:
                sales.Add((int)SaleType.due_for_dalnevex);
                sales.Add((int)SaleType.vip_members_only);
                sales.Add((int)SaleType.special_delivery);
                sales.Add((int)SaleType.sky_the_limits);
                sales.Add((int)SaleType.thirty_mins_limited_time_offer);
                sales.Add((int)SaleType.ninety_mins_limited_time_offer);
                sales.Add((int)SaleType.ninety_mins_limited_time_offer_2);
                break;
		}



        allowedTimeSales = new int[sales.Count];
        sales.CopyTo(allowedTimeSales);
    }

    #region Init
    private static bool _initialized;
    private static SalesHandler _instance;

    /// <summary>
    /// Detaching from the parent is needed because DontDestroyOnLoad applies only to root objects.
    /// The saved sale is restored and the allowed list is built before anything reads them.
    /// </summary>
    private void Awake()
    {
        gameObject.transform.parent = null;
        _instance = this;
        currentSale = ParseCurrentSale();
        DontDestroyOnLoad(gameObject);
        UpdateAllowedSalesForCurrentGame();
        _initialized = true;
        NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseIntent");
    }

    /// <summary>
    /// Lazily creates a persistent host object; AddComponent runs Awake at once, which sets
    /// _instance and loads the saved sale.
    /// </summary>
    public static SalesHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject Go = new GameObject("SalesHandler");
                _instance = Go.AddComponent<SalesHandler>();
            }
            return _instance;
        }
    }
    #endregion
}

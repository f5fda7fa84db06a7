/*
 * Offers four bets scaled to the player's credits. For each fraction in percentage,
 * CalculateBetAmounts picks an Economy bet index by play price. It keeps the price in betTier for
 * the labels and the index in betBtnIndex, which SetBet, GetBetIndex and SetLowestBet read. The
 * choice is recomputed on Start and on each later enable.
 */
using UnityEngine;

public class BetPrompt : MonoBehaviour {
    private SlotsEngine engine;
    private bool isInstantiated;
    private BetPromptUIHandler uiHandler;

    #region bet values
    private decimal[] percentage = new decimal[] { 0.05m, 0.15m, 0.35m, 0.7m };        
    private decimal[] creditsMultiplyByPercent = new decimal[4];
    private decimal[] betTier = new decimal[4];
    #endregion

    #region button array index
    private int[] betBtnIndex = new int[5];
    //see BetBtnEvent script
    #endregion

    public UILabel[] BetLabel = new UILabel[5]; 

    //See ResetVar & CalculateBetAmounts
    //which determines the number of panel needed, length of bet array

	void Start () {
        engine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
        CalculateBetAmounts();
        uiHandler = GetComponent<BetPromptUIHandler>();
        isInstantiated = true;
	}

    private void OnEnable()
    {
        /* Dont reinstance */
        if (isInstantiated)
        {
            CalculateBetAmounts();
        }
    }

    private void ResetVar()
    {
        for (int i = 0; i < creditsMultiplyByPercent.Length; i++)
        {
            creditsMultiplyByPercent[i] = 0;
        }

        for (int i = 0; i < betTier.Length; i++)
        {
            betTier[i] = 0;
        }

        for (int i = 0; i < betBtnIndex.Length; i++)
        {
            betBtnIndex[i] = 0;
        }
    }

    private void CalculateBetAmounts()
    {
        ResetVar();
        int startPos = -1;

        for(int i = 0; i < percentage.Length; i++){

            // startPos carries over from the previous tier, so each tier lands at least one index
            // higher. The loop stops at the highest bet priced below credits times the fraction,
            // capped so later tiers still fit. With 10 bets, tier 0 can reach index 6 at most,
            // leaving 7, 8 and 9 for the other three.
            do{
                startPos++;
            }while(
                startPos < Economy.getBetCount() - (percentage.Length - i) && 
                engine.machine.PlayPriceForBetLevel(Economy.getBet(startPos + 1)) < (App.Player.credits * percentage[i]));

            betTier[i] = engine.machine.PlayPriceForBetLevel(Economy.getBet(startPos));
            betBtnIndex[i] = startPos;
        }

        DisplayBets();
    }
    
    private void DisplayBets()
    {
        for (int i = 0; i < betTier.Length; i++)
        {
            if (BetLabel[i])
            {
                BetLabel[i].text = betTier[i].ToString("#,##0");
            }
        }
    }

    /// <summary>
    /// The button slot is mapped through betBtnIndex to an Economy index; before
    /// CalculateBetAmounts has run, every slot maps to index 0.
    /// </summary>
    public void SetBet(int btnIndex)
    {
        int index = GetBetIndex(btnIndex);
        engine.SetBetLevel(Economy.getBet(index));
        uiHandler.ClosePrompt();
    }

    public int GetBetIndex(int btnIndex)
    {
        return betBtnIndex[btnIndex];
    }

    /* When the panel is closed, ender user's real bet (set the range to the lowest bet) */
    public void SetLowestBet()
    {
        engine.SetBetLevel(Economy.getBet(betBtnIndex[0]));
    }
}

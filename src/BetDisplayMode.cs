/*
 * Chooses at Start which bet layout is visible. Non-purchasers see only the four-bet container.
 * Purchasers see the five-bet container, plus either the max-bet button and high roller jackpot
 * when high roller is unlocked, or the locked button when it is not. Each object is toggled only
 * if it is assigned. The display methods are private and run only from Start, so later changes to
 * isPurchaserMode or IsHighRollerUnlocked do not redraw the layout.
 */
using UnityEngine;

public class BetDisplayMode : MonoBehaviour {
    public bool isPurchaserMode;
    private bool isHighRollerUnlocked;
    public GameObject LockedButtonGO;
    public GameObject MaxBetButtonGO;
    public GameObject FiveBetsContainer;
    public GameObject FourBetsContainer;
    public GameObject HighRollerJackpot;

    /// <summary>
    /// Must be set before Start runs to affect which purchaser layout is shown.
    /// </summary>
    public bool IsHighRollerUnlocked
    {
        get { return isHighRollerUnlocked; }
        set { isHighRollerUnlocked = value; }
    }

	private void Start () 
    {
        if (isPurchaserMode)
        {
            DisplayPurchaserMode();
        }
        else
        {
            DisplayNonPurchaserMode();
        }
	}

    private void DisplayNonPurchaserMode()
    {
        if (LockedButtonGO) { NGUITools.SetActive(LockedButtonGO, false); }
        if (MaxBetButtonGO) { NGUITools.SetActive(MaxBetButtonGO, false); }
        if (FourBetsContainer) { NGUITools.SetActive(FourBetsContainer, true); }
        if (FiveBetsContainer) { NGUITools.SetActive(FiveBetsContainer, false); }
        if (HighRollerJackpot) { NGUITools.SetActive(HighRollerJackpot, false); }
    }

    private void DisplayPurchaserMode()
    {
        if (isHighRollerUnlocked)
        {
            if (MaxBetButtonGO) { NGUITools.SetActive(MaxBetButtonGO, true); }
            if (LockedButtonGO) { NGUITools.SetActive(LockedButtonGO, false); }
            if (HighRollerJackpot) { NGUITools.SetActive(HighRollerJackpot, true); }
        }
        else
        {
            if (MaxBetButtonGO) { NGUITools.SetActive(MaxBetButtonGO, false); }
            if (LockedButtonGO) { NGUITools.SetActive(LockedButtonGO, true); }
            if (HighRollerJackpot) { NGUITools.SetActive(HighRollerJackpot, false); }
        }

        if (FourBetsContainer) { NGUITools.SetActive(FourBetsContainer, false); }
        if (FiveBetsContainer) { NGUITools.SetActive(FiveBetsContainer, true); }
    }
}

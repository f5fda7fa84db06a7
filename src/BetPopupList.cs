/*
 * Keeps an NGUI popup list of bet amounts in step with the slots engine's bet level. MakeBetList
 * builds entries from Economy's bet table, either as raw levels or, with displayMultipliedBets, as
 * the machine's play price per level. UpdateBetSelection moves the highlight to the engine's bet,
 * and SetText writes the label and plays highlight tweens and raise or lower sounds when the shown
 * amount changes. A pick from the popup reaches OnItemPressed, which sets the engine's level and
 * sends analytics. The plus and minus buttons step the bet with wraparound and post an
 * OnBetSelectionChange notification.
 */
using UnityEngine;
using System.Collections.Generic;

public class BetPopupList : MonoBehaviour
{
	public static bool debugLog = false;
    private static BetPopupList _instance;
	
	/// <summary>
	/// Found in the scene on first access and then cached; if none exists it returns null, and
	/// every later access searches again.
	/// </summary>
	public static BetPopupList Instance
	{
		get
		{
			if (_instance == null)
			{
				// try to find the instance in the scene
				_instance = FindObjectOfType<BetPopupList>();
			}
			return _instance;
		}
	}
	
	
	
	
	public UITweener betHighlight1;
	public UITweener betHighlight2;
	public UIPanel betChangedPanelActivate; 
    private LimitIntLabelTextSize LILT;
	
    
	
	private UIPopupList _betPopupList;
	/// <summary>
	/// Read from this same game object on first use; Awake subscribes through it, so the
	/// UIPopupList must sit beside this component.
	/// </summary>
	public UIPopupList betPopupList
	{
		get
		{
			if (_betPopupList == null)
			{
		        _betPopupList = gameObject.GetComponent<UIPopupList>();
			}
			return _betPopupList;
		}
	}
	
	
	
	
	public UILabel betPopupLabel;
	public bool displayMultipliedBets = false;
    protected bool initialized = false;
    private decimal lastBet = 0;

    private string minBetString = "0.10";
    private bool firstBetChangeEver = true;

    /// <summary>
    /// betPopupLabel must be assigned, because its component is read here with no null check;
    /// OnDestroy removes the same handler.
    /// </summary>
    public void Awake()
    {
        LILT = betPopupLabel.GetComponent<LimitIntLabelTextSize>();
        betPopupList.onItemPressed += OnItemPressed;
    }



    public void Start()
    {
        betPopupList.highlightColor = LevelManager.CurrentLevel.buttons;
        // Keeps the level's background colour but lifts its alpha to at least 0.8: an alpha of 0.3
        // becomes 0.8, while 0.9 stays 0.9.
        betPopupList.backgroundColor = new Color(LevelManager.CurrentLevel.background.r, LevelManager.CurrentLevel.background.g, LevelManager.CurrentLevel.background.b, Mathf.Max(LevelManager.CurrentLevel.background.a, 0.8f));
    }



    /// <summary>
    /// UpdateBetPopupChoices with its default first selects entry 0, so UpdateBetSelection must
    /// follow to move the highlight back to the engine's real bet before SetText draws the label.
    /// </summary>
    void OnEnable()
    {
        UpdateBetPopupChoices();
        UpdateBetSelection();
        SetText();
    }
    

    /// <summary>
    /// The first LateUpdate calls SetText while initialized is still false, so it records lastBet
    /// without playing effects; later text changes animate.
    /// </summary>
    void  LateUpdate()
    {
        if (!initialized)
		{
            SetText();
			initialized = true;
		}
    }



    public void OnItemPressed(string item)
	{
        if (BetPopupList.debugLog)
        {
            Debug.Log("BetPopupList - USER PRESSED " + item);
        }

        // The selected index goes straight into Economy.getBet, so entry order must match
        // Economy's order; MakeBetList keeps it by building entries in index order. A negative
        // index leaves the bet unchanged.
        int ind = betPopupList.GetSelectedIndex();
        if (ind < 0)
        {
            Debug.LogError("Selection not found in bet list: " + item);
            return;
        }

        decimal betAmount = Economy.getBet(ind);


        // The highlight plays only if the pick differs from the current level; the level is set
        // either way.
        if (betAmount != MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection)
        {
            PlayBetChangedEffect();
        }

        MonoSingletonSelfGenerating<SlotsEngine>.Instance.SetBetLevel(betAmount);
        PlayerScore.Instance.ClearNewBetAvailable();
        TrackBetChange();

        if (BetPopupList.debugLog)
        {
            Debug.LogError("BetPopupList - Bet Changed by user: " + betAmount);
        }

	}


	/// <summary>
	/// Refreshes the entries on open; passing false skips the jump to entry 0 and syncs to the
	/// engine's bet instead.
	/// </summary>
	public void OnClick()
	{
        UpdateBetPopupChoices(false);
	}
	
	public void OnDestroy()
	{
		if (betPopupList)
		{
            betPopupList.onItemPressed -= OnItemPressed;
		}
		
	}
	
	
	
	/// <summary>
	/// With selectMin true and at least one entry, entry 0 is assigned through selection, which may
	/// raise the popup's change events; an empty list or selectMin false falls back to
	/// UpdateBetSelection.
	/// </summary>
	public void UpdateBetPopupChoices(bool selectMin = true)
	{
        if (BetPopupList.debugLog)
        {
            Debug.LogError("BetPopupList - UPDATE BET POPUP CHOICES");
        }
		if (betPopupList)
		{
			betPopupList.items = MakeBetList();
			
			if (selectMin && betPopupList.items.Count > 0)
				betPopupList.selection  = betPopupList.items[0];
			else
				UpdateBetSelection();
		}
	}

   
    // Can be called when some other game mechanic changes the bet selection
    public void UpdateBetSelection(bool softChange = true)
    {
        // Formatted with the same choice and format as MakeBetList, so Contains can match the
        // string; any mismatch sends the highlight to the last entry.
        string betAmount = (displayMultipliedBets) ? MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.PlayPriceForBetLevel(MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection).ToString(Game.numberFormatInt) : MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection.ToString(Game.numberFormatInt);

        if (BetPopupList.debugLog)
        {
            Debug.LogError("BetPopupList - UpdateBetSelection thinks betAmount is " + betAmount);
        }
        if (betPopupList != null && betPopupList.items.Count > 0)
        {
            if (betPopupList.items.Contains(betAmount))
            {
                if (softChange)
                {
                    betPopupList.SelectWithoutNotifying(betAmount);
                }
                else
                {
                    betPopupList.selection = betAmount;
                }
            }
            else
            {
                if (BetPopupList.debugLog)
                {
                    Debug.LogError("BetPopupList - Bet of " + betAmount + " not found in bet list : (" + betPopupList.GetItemsAsString() + ") . Falling back on highest bet (" + betPopupList.items[betPopupList.items.Count - 1] + ")  softChange: " + softChange.ToString());
                }
                
                // A bet missing from the list shows the last entry instead, so a bet above every
                // listed amount displays as the highest one.
                if (softChange)
                {
                    betPopupList.SelectWithoutNotifying(betPopupList.items[betPopupList.items.Count - 1]);
                }
                else
                {
                    betPopupList.selection = betPopupList.items[betPopupList.items.Count - 1];
                }
            }
            
        }

        if (betPopupLabel && LILT)
            LILT.checkLabelDigits();
    }

	public void SetText()
	{
        decimal betAmount = (displayMultipliedBets) ? MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.PlayPriceForBetLevel(MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection) : MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection;
        if (BetPopupList.debugLog)
        {
            Debug.LogError("BetPopupList - SetText: " + betAmount);
        }
		
		string betString;
		
		if (!Game.useMetricDisplay)
			betString = betAmount.ToString(Game.numberFormatInt);
		else
			betString = MetricSystem.ConvertCurrencyToMetric(betAmount, 3, 0, 1, 10);


        // lastBet is updated on every text change, even before initialized is set, so the first
        // animated change compares against a real amount.
        if (betPopupLabel.text != betString)
        {
            if (initialized)
            {
                PlayBetChangedEffect();

                // A sound needs a previous non-zero bet: going from 100 to 250 plays the raised
                // sound, 250 to 100 plays the lowered one, and nothing plays while lastBet is 0.
                if (betAmount > lastBet && lastBet > 0)
                {
                    PlayBetChangedSound(true);
                }
                else if (betAmount < lastBet && lastBet > 0)
                {
                    PlayBetChangedSound(false);
                }
            }

            lastBet = betAmount;
        }

        betPopupList.SetLabelText(betString);

        if (betPopupLabel && LILT)
            LILT.checkLabelDigits();
    }


    public void PlayBetChangedSound(bool betRaised)
    {
        MonoSingleton<SlotsSounds>.Instance.PlaySound((betRaised) ? MonoSingleton<SlotsSounds>.Instance.controls.betRaised : MonoSingleton<SlotsSounds>.Instance.controls.betLowered, "UI", false);
    }

    public List<string> MakeBetList()
    {
        Economy.recalcPercentageBets();
        List<string> newBetList = new List<string>();
        for (int i = 0; i < Economy.getBetCount(); i++)
        {
            if (!displayMultipliedBets)
            {
                newBetList.Add(Economy.getBet(i).ToString(Game.numberFormatInt));
            }
            else
            {
                newBetList.Add(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.PlayPriceForBetLevel(Economy.getBet(i)).ToString(Game.numberFormatInt));
            }
        }
        return newBetList;
    }

    private void TrackBetChange()
    {
        // A returning player is never treated as first-time. For a new player, only the first
        // change in this component's lifetime goes out as the first-time event, with the bet level
        // appended to the event name.
        if (!App.Player.isNew)
        {
            firstBetChangeEver = false;
        }

        if (firstBetChangeEver)
        {
            var props = new Dictionary<string, object>();
            props.Add("Count", "1");
            App.Tracker.track(Events.CHANGE_BET_FTUX + " " + MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection, props, false);

            firstBetChangeEver = false;
        }
        else
        {
            var props = new Dictionary<string, object>();
            props.Add("Bet Selected", MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection);
            App.Tracker.track(Events.GAMEPLAY_CHANGE_BET, props, true);
        }
    }

	public void PlayBetChangedEffect()
	{
		if (betHighlight1)
		{
			betHighlight1.Reset();
			betHighlight1.Play(true);
		}
		if (betHighlight2)
		{
			betHighlight2.Reset();
			betHighlight2.Play(true);
		}
	}

    /// <summary>
    /// Wraps around. At or above the last Economy bet it jumps to bet 0; otherwise the engine
    /// increments. With bets 1, 5 and 10 at level 10, the next press gives 1. Any auto-spin is
    /// cancelled afterwards.
    /// </summary>
    public void BetPlusButton()
    {
        if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection >= Economy.getBet(Economy.getBetCount() - 1))
        {
            MonoSingletonSelfGenerating<SlotsEngine>.Instance.SetBetLevel(Economy.getBet(0));
        }
        else
        {
            MonoSingletonSelfGenerating<SlotsEngine>.Instance.IncrementBet();
        }

        OnBetSelectionChange(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice.ToString());

        if (ButtonAutoSpin.Instance)
        {
            ButtonAutoSpin.Instance.CancelAutoSpin();
        }
    }
    /// <summary>
    /// Mirror of BetPlusButton: at or below bet 0 it wraps to the last bet.
    /// </summary>
    public void BetMinusButton()
    {
        if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection <= Economy.getBet(0))
        {
            MonoSingletonSelfGenerating<SlotsEngine>.Instance.SetBetLevel(Economy.getBet(Economy.getBetCount() - 1));
        }
        else
        {
            MonoSingletonSelfGenerating<SlotsEngine>.Instance.DecrementBet();
        }

        OnBetSelectionChange(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice.ToString());

        if (ButtonAutoSpin.Instance)
        {
            ButtonAutoSpin.Instance.CancelAutoSpin();
        }
    }

    /// <summary>
    /// The selected argument is not read. The change goes out by notification name only, and the
    /// bet-changed panel is either activated or, if it is already active, its tip info is
    /// refreshed.
    /// </summary>
    public void OnBetSelectionChange(string selected)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBetSelectionChange");
        if (betChangedPanelActivate)
        {
            if (betChangedPanelActivate.gameObject.activeSelf)
            {
                if (MonoSingleton<UIChangeBetTipInfo>.Instance != null)
                {
                    MonoSingleton<UIChangeBetTipInfo>.Instance.Refresh();
                }
            }
            else
            {
                NGUITools.SetActive(betChangedPanelActivate.gameObject, true);
            }
        }
    }
}

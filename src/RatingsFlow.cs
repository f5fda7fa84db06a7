/*
 * Runs in-game prompts that ask the player to rate the app or invite friends, with a plus-one
 * branch. Each time the popup is enabled it picks the first prompt whose gate passes, in the order
 * rating, invite, plus-one. It shows that window and records when, and at which level, it was
 * shown. All gating state lives in PlayerPrefs through the static properties, so it survives
 * restarts. The private handlers react to choices in the windows, update those counters and flags,
 * and hide the popup.
 */
using UnityEngine;
using System;
using pririto.plugins;

public class RatingsFlow : MonoBehaviour {

    /// <summary>
    /// Records which prompt the popup is showing; cancel() uses it to choose which cancel counter
    /// to raise.
    /// </summary>
    private enum Flow
	{
		RATING, INVITE
	}

    public const int DaysBetweenPrompts = 3;

    #region Inspector
    [SerializeField]
    private GameObject WouldYouRecommendWindow;
    [SerializeField]
    private GameObject RecommendWindow;
    [SerializeField]
    private GameObject AreYouEnjoyingWindow;
    [SerializeField]
    private GameObject ImprovementWindow;
    [SerializeField]
    private GameObject ImprovementReceipt;
    [SerializeField]
    private GameObject RateUsPrompt;
    [SerializeField]
    private GameObject PlusOneBackstop;
    [SerializeField]
    private int levelsBetweenRateAndRecommend = 5;
    [SerializeField]
    private int levelsBetweenRecommendAndPlusOne = 5;
    [SerializeField]
    private UILabel ReceiptThankYou;
    [SerializeField]
    private UILabel ReceiptAmount;
    #endregion

    /// <summary>
    /// Only PromptRating and PromptInviter set this, so a plus-one prompt leaves the previous value
    /// in place.
    /// </summary>
    private Flow CurrentFlow;

	private static RatingsFlow _Instance = null;
	/// <summary>
	/// Fetches the popup window from ConnectionlessPopupManager on first access and caches it.
	/// CanShowInviterPrompt reads this property, so evaluating that gate also triggers the lookup.
	/// </summary>
	public static RatingsFlow Instance {
		get {
			if (_Instance == null) {
				_Instance = ConnectionlessPopupManager.GetWindow<RatingsFlow> ();
			}
			return _Instance;
		}
	}

    public int ThankYouCreditsAmount
    {
        get
        {
            // Gives one fifth of the first credits package's credit amount, defaulting to 1000 and
            // truncated to an int. For example, 1250 * 0.2 gives 250, and the default gives 200.
            return (int)(PackagesManager.GetPackageByIndex("credits", 0).getInt("credits", 1000) * 0.2f);
        }
    }

	public static bool CanShowInviterPrompt {
		get {
			// Inviting needs at least one channel, either the message dialog or device contacts.
			if(!FacebookPlugin.CanMessageDialog() && !ContactsPlugin.ContactsExist()) return false;
            if (!App.ApiRequester.Reachable()) return false;
            if (Application.internetReachability == NetworkReachability.NotReachable) return false;
            if (HasInvited) return false;
			if (TimesCanceledInviter >= 3) return false;
			if (!FeatureLocker.IsFeatureUnlocked("INVITER PROMPT", 13)) return false;
			// Requires a level gap since any prompt was last shown. For example, with a gap of 5
			// and a prompt at level 10, the invite waits until level 15; the default of -1 lets
			// level 4 and above through.
			if(App.Player.level < LastLevelShowedSomething + Instance.levelsBetweenRateAndRecommend) return false;
			// Being prompted 2 days ago gives timeLeft 1 and blocks, and 4 days ago gives -1 and
			// passes. Exactly 3 days gives 0, which still blocks.
			TimeSpan difference = DateTime.UtcNow - LastPromptedInviter;
			double timeLeft = DaysBetweenPrompts - difference.TotalDays; // if timeLeft is negative, show promo
			return timeLeft < 0;
		} 
	}

	public static bool CanShowRatingPrompt {
		get {
            if (!App.ApiRequester.Reachable()) return false;
			if (Application.internetReachability == NetworkReachability.NotReachable) return false;
			if (HasRatedApp) return false;
			// Three cancels block the rating prompt for good, since nothing here lowers the
			// counter.
			if (TimesCanceledRating >= 3) return false;
			if (!FeatureLocker.IsFeatureUnlocked("RATING PROMPT", 8)) return false;
			TimeSpan difference = DateTime.UtcNow - LastPromptedRating;
			double timeLeft = DaysBetweenPrompts - difference.TotalDays; // if timeLeft is negative, show promo
			return timeLeft < 0;
		} 
	}

	public static bool CanShowPlusOnePrompt {
		get {

			return false;
		} 
	}
	
	public static bool HasRatedApp {
		get {
			// Flags are stored as 1 or 0 and read back as true for any positive value.
			return PlayerPrefs.GetInt("ratings_has_rated", 0) > 0;
		} set {
			int intValue = value ? 1 : 0;
			PlayerPrefs.SetInt("ratings_has_rated", intValue);
			Debug.LogWarning("set HasRatedApp to " + value + " " + intValue);
		}
	}

    public static bool HasInvited
    {
        get
        {
            return PlayerPrefs.GetInt("inviter_has_rated", 0) > 0;
        }
        set
        {
            int intValue = value ? 1 : 0;
            PlayerPrefs.SetInt("inviter_has_rated", intValue);
            Debug.LogWarning("set HasInvited to " + value + " " + intValue);
        }
    }

	public static bool HasPlusOned {
		get {
			return PlayerPrefs.GetInt("google_has_plusOned", 0) > 0;
		} set {
			int intValue = value ? 1 : 0;
			PlayerPrefs.SetInt("google_has_plusOned", intValue);
			Debug.LogWarning("set HasPlusOned to " + value + " " + intValue);
		}
	}

	private static DateTime LastPromptedRating {
		get {
			// The time is saved with DateTime.ToString and parsed back. A missing or unparseable
			// value falls back to 15 days ago (3 * 5), which passes the three-day check.
			string savedDate = PlayerPrefs.GetString("ratings_last_prompted", string.Empty);
			if (string.IsNullOrEmpty(savedDate)) return DateTime.UtcNow.AddDays(-(DaysBetweenPrompts * 5)); // set for ages ago
			DateTime time;
			if (!DateTime.TryParse(savedDate, out time)) return DateTime.UtcNow.AddDays(-(DaysBetweenPrompts * 5));
			return time;
		} set {
			PlayerPrefs.SetString("ratings_last_prompted", value.ToString());
		}

	}

	private static DateTime LastPromptedInviter {
		get {
			string savedDate = PlayerPrefs.GetString("inviter_last_prompted", string.Empty);
			if (string.IsNullOrEmpty(savedDate)) return DateTime.UtcNow.AddDays(-(DaysBetweenPrompts * 5)); // set for ages ago
			DateTime time;
			if (!DateTime.TryParse(savedDate, out time)) return DateTime.UtcNow.AddDays(-(DaysBetweenPrompts * 5));
			return time;
		} set {
			PlayerPrefs.SetString("inviter_last_prompted", value.ToString());
		}
		
	}

	private static DateTime LastPromptedPlusOne {
		get {
			string savedDate = PlayerPrefs.GetString("plusOne_last_prompted", string.Empty);
			if (string.IsNullOrEmpty(savedDate)) return DateTime.UtcNow.AddDays(-(DaysBetweenPrompts * 5)); // set for ages ago
			DateTime time = DateTime.Parse(savedDate);
			return time;
		} set {
			PlayerPrefs.SetString("plusOne_last_prompted", value.ToString());
		}
		
	}
	
	private static int TimesCanceledRating { get {
			return PlayerPrefs.GetInt("ratings_times_canceled", 0);
		} set {
			PlayerPrefs.SetInt("ratings_times_canceled", value);
		} }

	private static int TimesCanceledInviter { get {
			return PlayerPrefs.GetInt("inviter_times_canceled", 0);
		} set {
			PlayerPrefs.SetInt("inviter_times_canceled", value);
		} }

	private static int TimesCanceledPlusOne { get {
			return PlayerPrefs.GetInt("plusOne_times_canceled", 0);
		} set {
			PlayerPrefs.SetInt("plusOne_times_canceled", value);
		} }

	/// <summary>
	/// Every prompt shares this value, so a rating prompt also delays the invite prompt by the
	/// level gap.
	/// </summary>
	private static int LastLevelShowedSomething {
		get {
			return PlayerPrefs.GetInt("last_lvl_shown", -1);
		}set {
			PlayerPrefs.SetInt("last_lvl_shown", value);
		}
	}
	
	/// <summary>
	/// Runs on every enable; if no gate passes, no window is switched and the popup keeps its
	/// current windows.
	/// </summary>
	private void OnEnable(){

		if (CanShowRatingPrompt) {
			PromptRating();
		} else if (CanShowInviterPrompt) {
			PromptInviter();
		} else if (CanShowPlusOnePrompt) {
			PromptPlusOne();
		}

	}

	#region Private methods
	/// <summary>
	/// Shows only the enjoyment question among the six windows, and stamps the time and player
	/// level that later gate checks read.
	/// </summary>
	private void PromptRating() {
		NGUITools.SetActive(WouldYouRecommendWindow, false);
		NGUITools.SetActive(AreYouEnjoyingWindow, true);
		NGUITools.SetActive(ImprovementWindow, false);
		NGUITools.SetActive(ImprovementReceipt, false);
		NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
		LastPromptedRating = DateTime.UtcNow;
		LastLevelShowedSomething = App.Player.level;
		CurrentFlow = Flow.RATING;
	}
	
	private void PromptInviter() {
		NGUITools.SetActive(WouldYouRecommendWindow, true);
		NGUITools.SetActive(AreYouEnjoyingWindow, false);
		NGUITools.SetActive(ImprovementWindow, false);
		NGUITools.SetActive(ImprovementReceipt, false);
		NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
		LastPromptedInviter = DateTime.UtcNow;
		LastLevelShowedSomething = App.Player.level;
		CurrentFlow = Flow.INVITE;
	}

	/// <summary>
	/// Hides every window and hands display to the plus-one plugin; CurrentFlow is not changed
	/// here.
	/// </summary>
	private void PromptPlusOne() {			
		NGUITools.SetActive(WouldYouRecommendWindow, false);
		NGUITools.SetActive(AreYouEnjoyingWindow, false);
		NGUITools.SetActive(ImprovementWindow, false);
		NGUITools.SetActive(ImprovementReceipt, false);
		NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
		LastPromptedPlusOne = DateTime.UtcNow;
		LastLevelShowedSomething = App.Player.level;
		GooglePlusOnePlugin.Show(App.Config.Key("marketUrl"));
	}

	/// <summary>
	/// Marks the app as rated before opening the store page, so the rating prompt stays blocked
	/// even if the player leaves the store without rating.
	/// </summary>
	private void openStore() {
		HasRatedApp = true;
		Application.OpenURL(App.Config.Key("marketUrl"));
	}
	#endregion
	
	#region Invoked from the UI
	
	/// <summary>
	/// Only the rating and invite flows have cancel counters; the counter is raised before the
	/// popup is hidden.
	/// </summary>
	private void cancel() {
		if (CurrentFlow == Flow.RATING) {
			CancelRating();
		}

		if (CurrentFlow == Flow.INVITE) {
			CancelInviter();
		}
	}

	private void CancelRating() {
		TimesCanceledRating++;
		NGUITools.SetActive(gameObject, false);
	}

	private void CancelInviter() {
		TimesCanceledInviter++;
		NGUITools.SetActive(gameObject, false);
	}

	private void submittedFeedback() {
		NGUITools.SetActive(AreYouEnjoyingWindow, false);
		NGUITools.SetActive(ImprovementWindow, false);
		NGUITools.SetActive(ImprovementReceipt, true);
		NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);

        // Places the credit amount and the main currency name between two localized fragments.
        ReceiptThankYou.text = string.Format(Localization.Localize("thankyou_feedback_1"), ThankYouCreditsAmount) + " " + App.StoreConfig.CurrencyTheme.MainCurrencyPrettyName + " " + Localization.Localize("thankyou_feedback_2");
        ReceiptAmount.text = ThankYouCreditsAmount.ToString();
    }

    private void collectedReceipt()
    {
        // Grants the same amount shown on the receipt, then posts UpdatePlayerStats so observers
        // can refresh.
        PlayerScore.Instance.AddCredits(ThankYouCreditsAmount, 0.3f);
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        NGUITools.SetActive(gameObject, false);
    }

    private void clickedRecommend()
    {
        HasInvited = true;
        NGUITools.SetActive(gameObject, false);
    }

    public void ClickedGooglePlusOne(string message = "")
    {
        Debug.LogWarning("PLUS ONE CLICKED! - " + message);
        HasPlusOned = true;
        NGUITools.SetActive(gameObject, false);
    }

    public void CanceledGooglePlusOne(string message = "")
    {
        // A missing plugin closes the popup without counting as a player cancel.
        if (message == "Plugin Not Found")
        {
            D.LogClientError("CanceledGooglePlusOne() aborted GooglePlusOne with message: " + message, null);
            NGUITools.SetActive(gameObject, false);
        }
        else
        {
            TimesCanceledPlusOne++;
            Debug.LogWarning("TIMES CANCELED PLUSONE: " + TimesCanceledPlusOne + " - " + message);
            NGUITools.SetActive(gameObject, false);
        }
    }
	#endregion

    string s = string.Empty;
	private void OnGUI() {
        // The debug box showing the current flow appears only on devices that pass the
        // AllowedDevices check.
        if (AllowedDevices.CompanyDevice())
        {
			s = "(Debug Devices Only)\nRatingsFlow: " + CurrentFlow;
			GUILayout.Box(s);
		}
	}
}

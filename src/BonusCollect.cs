/*
 * Tracks whether the periodic credit bonus is ready, computes its amount and schedules reminder
 * notifications. Readiness compares the time since the player's last collect with the economy's
 * interval, and SetUpState stores the result in the shared static state once data is reported
 * ready. The collect coroutine blocks machine launching, tracks the amount, re-posts reminders and
 * unlocks an achievement. BonusCollectNewFlow sends goal and club events and then either opens the
 * bonus-spin window or allows launching again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusCollect : MonoBehaviour
{
    public GameObject CollectGroup;
    public GameObject TimeGroup;
	public CountdownTimerLabel countdownTimerLabel;
	
    /// <summary>
    /// Empty until SetUpState first runs; after that it holds one of the two state constants below.
    /// </summary>
    public static string state = string.Empty;
    
    public static int getBonus
    {
        get
    	{
    		return CalculateBonus();
    	}
    }

	public static bool CanCollect()
	{
		double timeUntilBonus = CalculateTime();

		if (timeUntilBonus > 0)
		{
			return true;
		}

		return false;
	}

	[HideInInspector]
	public GameObject bonusSpinUI;
    public GeneralCoinStack[] coinStacks;

	private int editorClicks;

	protected const string TIMER_STATE = "timer_state";
    protected const string COLLECT_STATE = "collect_state";

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}

	protected void OnDataReady()
    {
		SetUpState();
    }

	/// <summary>
	/// Seconds since the last collect minus the interval: with a 3600 s interval, a collect 4000 s
	/// ago gives 400 (ready), while one 3000 s ago gives -600.
	/// </summary>
	public static double CalculateTime()
	{
		System.DateTime lastBonusCollect = App.Player.last_daily_credits;
        System.TimeSpan diffTime = DateTimeCheat.UtcNow - lastBonusCollect;
        
        double timeUntilBonus = diffTime.TotalSeconds - Economy.getPeriodicIntervalSeconds();
		return timeUntilBonus;
	}
	
	/// <summary>
	/// With a 500 base and the double-collect special active, this returns 1000. A MachineLeveling
	/// instance, when one is returned, replaces the base with its own total before doubling. The
	/// amplitude flag only returns 0 early when the base is not positive.
	/// </summary>
	public static int CalculateBonus(bool isAmplitude = false)
	{
		if (isAmplitude && Economy.periodicCreditBonus <= 0)
		{
			return 0;
		}
		
		int bonus = Economy.periodicCreditBonus;

		MachineLeveling levelingScript = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, new System.Action<Component>(onMachineLeveling)) as MachineLeveling;
		if (levelingScript != null)
		{
		    bonus = levelingScript.getTotalBonus();
		}

		int multiple = 1;

		if (SpecialsManager.IsActive(SpecialsManager.double_bonus_collect))
		{
			multiple = 2;
		}

		int totalBonus = bonus * multiple;
		return totalBonus;
	}

	private static void onMachineLeveling(Component comp)
	{
	}
	
	public static void ResetState()
	{
		// Backdates the last collect by 64 hours, so the bonus reads as ready for any interval
		// shorter than that, then saves and recomputes state.
		App.Player.last_daily_credits = DateTimeCheat.UtcNow.AddHours(-64);
		App.Player.SaveState();
		SetUpState();
	}

	public static void SetUpState()
	{
		if (CalculateTime() > 0)
		{
			state = COLLECT_STATE;
		}
		else
		{
			state = TIMER_STATE;
		}
	}

	public static void SchedulePushNotifications()
	{
		try
		{
	        // Kills pending bonus reminders before posting two new ones, at one and at two
	        // intervals plus 5 seconds from now; any exception is only logged as a warning.
	        pririto.plugins.LocalNotificationsPlugin.KillNotification(pririto.plugins.NotificationType.BONUS_CREDITS);
	    
	        int bonusSeconds = Economy.getPeriodicIntervalSeconds();
	        pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.BONUS_CREDITS, System.DateTime.UtcNow.AddSeconds(bonusSeconds + 5), null, null);
			pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.BONUS_CREDITS, System.DateTime.UtcNow.AddSeconds((bonusSeconds * 2) + 5), null, null);
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("BonusColletc.SchedulePushNotifications(): " + e.Message + ", " + e.StackTrace);
		}
	}
	
	protected virtual IEnumerator BonusCollectFlow()
    {
        // Launching stays blocked after this coroutine ends; BonusCollectNewFlow allows it again
        // when no bonus spins are shown.
        MonoSingleton<MachineStateManager>.Instance.AllowMachineLaunching(false);

		try 
		{
			pririto.plugins.LocalNotificationsPlugin.KillNotification(pririto.plugins.NotificationType.BONUS_CREDITS);
	    
			Dictionary<string, object> creditsGiven = new Dictionary<string, object>();

			creditsGiven.Add("Amount", BonusCollect.CalculateBonus().ToString());

			App.Tracker.track(Events.PERIODIC_CREDITS, creditsGiven, true);

	        pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.BONUS_CREDITS, System.DateTime.UtcNow.AddSeconds(Economy.getPeriodicIntervalSeconds() + 5), null, null);
			// The second reminder goes 86405 seconds out, a day plus 5 seconds, whatever the
			// interval is.
			const int _24hrs = 24 * 60 * 60;
	        pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.BONUS_CREDITS, System.DateTime.UtcNow.AddSeconds(_24hrs + 5), null, null);
		}
		catch (System.Exception ex)
		{
			Debug.LogError("Bonus Collect: Exception while collecting credits: " + ex.Message + ", " + ex.StackTrace);
		}

		// The yields sit outside the try blocks because C# forbids yield return inside a try that
		// has a catch; each step has its own guard, so a tracking failure still lets the
		// achievement unlock run.
		yield return 0;

		try
		{
			AchievementsManager.UnlockAchievement(AchievementsManager.SLOTS_COLLECT_DAILY_BONUS);
		}
		catch(System.Exception ex)
		{
			Debug.LogError("Bonus Collect: Error with AchievementsManager.SLOTS_COLLECT_DAILY_BONUS" + ex.Message + ", " + ex.StackTrace);
		}

		yield return 0;
	}

	
	private void BonusCollectNewFlow()
	{
		if (FeatureLocker.FeatureExists("CLUBS") && FeatureLocker.IsFeatureUnlocked("CLUBS", 10))
			ClubManager.contribute(ClubManager.ClubPointsEarned_CollectBonus,ContributionCondition.BONUS_COLLECT);
			
		DailyGoalsManager.sendEvent(GoalType.Collect, 1, 1, null, true);
		
		AdsNonBuyerScore.Instance.Call(AdsNonBuyerScore.Actions.Bonus_Farming);
		
		// Bonus spins need both an assigned window and a positive count; when both hold, the main
		// menu hides and the next machine is flagged to start them.
		bool spinsAvailable = bonusSpinUI && Game.numberOfBonusSpins > 0;
		if (spinsAvailable)
		{
			MonoSingleton<GameControlUI>.Instance.HideMainMenuUI();
			SlotsEngine.Instance.activateBonusSpinsOnNextMachine = true;
			OtherWindowsManager.Instance.ShowWindow(bonusSpinUI, 200);
		}
		else
		{
	        MonoSingleton<MachineStateManager>.Instance.AllowMachineLaunching(true);
		}
	}
}

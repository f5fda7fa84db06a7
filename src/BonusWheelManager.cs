/*
 * Tracks the bonus wheel's spin balance, its reset clock and the jackpot wedge purchase, and saves
 * them through App.Player and PlayerPrefs. OnEnable loads saved state, builds wedge grades from
 * Economy.bonusWheel and prepares the BonusWheelWindow. Each frame, Update recomputes the
 * countdown. Once hoursTillReset have passed and the wheel isn't spinning, it resets: one free
 * spin, regraded wedges, a UI event, a save and rescheduled notifications. Each spin change
 * dispatches "BonusWheelUpdateUI" to listening buttons before saving.
 */
using UnityEngine;
using P31RestKit;
using System;
using System.Linq;
using Session = P31RestKit.Session;
using System.Collections.Generic;

public class BonusWheelManager : MonoBehaviour {
	/// <summary>
	/// PlayerPrefs key for the free spin granted by Reset, stored apart from the wheel_spins count
	/// in player properties.
	/// </summary>
	private const string ONE_FREE_SPIN_KEY = "wheel_free_spin";
	static BonusWheelManager _instance;
	public bool queueTheWindow = true;
	public bool autoShowWindowAfterReset;
	public int hoursTillReset = 24;
	/// <summary>
	/// Static copy of hoursTillReset, set in Awake, so the static GetTimeUntilNextBonusWheelSpin
	/// can use it without an instance.
	/// </summary>
	public static int HoursUntilReset = 24;
	public WedgeGrade[] wedgeGrades;
	public bool openStoreFirst;
	bool canReset;
	DateTime lastResetTime;
	TimeSpan remaining;
	int numberOfSpins;
	/// <summary>
	/// Reset sets this to 1 and RemoveSpins clears it; NumberOfSpins adds it to numberOfSpins.
	/// </summary>
	int oneFreeSpin;
	static bool hasShownWindow;
	static bool hasPurchasedJP;

	// get accessor
	public static BonusWheelManager Instance{
		get{
			if(_instance == null){
				// Found with FindObjectOfType on first access and cached; stays null while no
				// manager exists in the scene.
				_instance = (BonusWheelManager)GameObject.FindObjectOfType(typeof(BonusWheelManager));
			}
			return _instance;
		}
	}
	
	// get accessor
	public static bool GameHasBonusWheel{
		get{
			{
				if (SlotsApp.getGame() == GlobalGameNames.GameNames.SPIN_WHEEL_GAME){
					return true;
				}
				return false;
			}
		}
	}

	// get accessor
	public string TimerMessage{
		get{
			// Hours are unpadded while minutes and seconds have two digits, so 5 h 3 m 7 s gives
			// "5:03:07"; whole days are not shown.
			return remaining.Hours.ToString() + ":" + remaining.Minutes.ToString("00") + ":" + remaining.Seconds.ToString("00");
		}
	}
	
	// get accessor
	public bool HasPurchasedJackpotWedge{
		get{
			return hasPurchasedJP;
		}
	}
	
	public bool ResetToggle{
		get;set;
	}
	
	// get accessor
	public static int NumberOfSpinsStatic{
		get{
			// Reads the saved values directly, so it works without a live manager.
			return (App.Player.Properties.wheel_spins + PlayerPrefs.GetInt(ONE_FREE_SPIN_KEY, 0));
		}
	}

	public int NumberOfSpins{
		get{
			return (numberOfSpins + oneFreeSpin);
		}
	}
	
	public static TimeSpan GetTimeUntilNextBonusWheelSpin() {
		// Negative once the reset moment has passed; with a last spin at 10:00 and 24 hours, the
		// next spin is at 10:00 the following day.
		return App.Player.Properties.last_wheel_spin.AddHours(HoursUntilReset) - DateTimeCheat.UtcNow;
	}

	void Awake( )
	{
		HoursUntilReset = hoursTillReset;
	}

	void OnEnable(){
		LoadData();
		InitializeWheelGrades();
		ConnectionlessPopupSingleton<BonusWheelWindow>.Instance.PrepareWheel();
	}
	
	void Update(){
		remaining = lastResetTime.AddHours(hoursTillReset) - DateTimeCheat.UtcNow;
		// With lastResetTime 30 hours ago and hoursTillReset 24, canReset becomes true and
		// remaining is minus 6 hours.
		if((DateTimeCheat.UtcNow - lastResetTime).TotalHours >= hoursTillReset){
			canReset = true;
		}
		
		// In the editor only, pressing 9 forces a reset.
		if(UnityEngine.Input.GetKeyDown("9") && Application.isEditor) {
			canReset = true;
		}
		
		// canReset stays true during a spin, so the reset runs on the first frame after the spin
		// ends.
		if(canReset && !ConnectionlessPopupSingleton<BonusWheelWindow>.Instance.IsSpinning){
			canReset = false;
			Reset();
		}
	}
	
	public void RemoveSpins(int v){
		// A pending free spin is used first and wholly, and v is ignored: with oneFreeSpin 1 and
		// numberOfSpins 5, RemoveSpins(1) leaves 0 and 5.
		if(oneFreeSpin > 0){
			oneFreeSpin = 0;
		} else {
			numberOfSpins -= v;
		}
		SendUpdateUI();
		SaveData();
	}
	
	public void AddSpins(int v){
		numberOfSpins += v;
		SendUpdateUI();
		SaveData();
	}
	
	/// <summary>
	/// Changes saved player data only; a running manager's numberOfSpins is not changed by this
	/// call.
	/// </summary>
	public static void AddSpinsToPlayerData( int number )
	{
		App.Player.Properties.wheel_spins += number;
		App.Player.SaveState();
	}
	
	public void JackpotWedgePurchased(){
		hasPurchasedJP = true;
		InitializeWheelGrades();
		ConnectionlessPopupSingleton<BonusWheelWindow>.Instance.PrepareWheel();
		SendUpdateUI();
		this.gameObject.DispatchEvent("ReturnToMainWheelScreen");
		SaveData();
	}
	
	public void SpinsPurchased(){
		this.gameObject.DispatchEvent("ReturnToMainWheelScreen");
	}

	public void InitializeWheelGrades(){
		Economy.constructBonusWheel( );
		// Copies Economy.bonusWheel, sorts it in descending order and removes neighbouring
		// duplicates, so {5,100,5,20} becomes {100,20,5}. These values then fill wedgeGrades from
		// index 0, so grade 0 holds the largest value.
		List<decimal> uniqueValues = new List<decimal>( Economy.bonusWheel );
		uniqueValues.Sort( (x, y) => y.CompareTo(x) );
		for ( int i = 0; i < uniqueValues.Count; )
		{
			// Stops at the last index, which has no neighbour to compare.
			if ( i + 1 > uniqueValues.Count - 1 )
				break;
			
			if ( uniqueValues[i] == uniqueValues[i+1] )
			{
				// i is not advanced after a removal, so a run of three equal values shrinks to
				// one.
				uniqueValues.RemoveAt( i );
			}
			else
			{
				i++;
			}
		}

		for ( int i = 0; i < uniqueValues.Count( ); i++ )
		{
			wedgeGrades[i].value = int.Parse( uniqueValues[i].ToString() );
		}
	}

	public int GetGradeIndexFromValue( decimal val )
	{
		// Returns the index of the grade whose value equals val, or -1 when no grade matches.
		int value = int.Parse( val.ToString( ) );
		for ( int i = 0; i < wedgeGrades.Length; i++ )
		{
			if ( value == wedgeGrades[i].value )
				return i;
		}
		return -1;
	}
	
	void Reset(){
		lastResetTime = DateTimeCheat.UtcNow;
		oneFreeSpin = 1;
		InitializeWheelGrades();
		ConnectionlessPopupSingleton<BonusWheelWindow>.Instance.PrepareWheel();
		SendUpdateUI();

		if(autoShowWindowAfterReset && !hasShownWindow){
			hasShownWindow = true;
		}
		
		SaveData();

		SchedulePushNotifications();
    }
	
	void SendUpdateUI() {
		gameObject.DispatchEvent("BonusWheelUpdateUI");
	}

	public void QueShowWindow(){
		if(queueTheWindow) {
			// When queueTheWindow is set, the popup manager enables the window; otherwise the
			// window is fetched and activated directly with NGUITools.
			ConnectionlessPopupManager.EnableWindow<BonusWheelWindow>(128, true);
		} else {
			Component window = ConnectionlessPopupManager.GetWindow<BonusWheelWindow>();
			NGUITools.SetActive(window.gameObject, true);
		}
	}
	
	void SaveData(){
		PlayerPrefs.SetInt(ONE_FREE_SPIN_KEY, oneFreeSpin);
		// Besides the spin data, each save copies lastResetTime into last_daily_credits and posts
		// "OnBonusCollected".
		App.Player.Properties.SaveJackpotWedgePurchase(hasPurchasedJP ? 1 : 0);
		App.Player.Properties.SaveWheelSpins(numberOfSpins, lastResetTime);
		App.Player.last_daily_credits = lastResetTime;
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "OnBonusCollected");
	}
	
	void LoadData(){
		// lastResetTime is restored from last_wheel_spin, so the countdown continues from the
		// saved reset.
		hasPurchasedJP = (App.Player.Properties.twoJackpotWedges > 0);
		oneFreeSpin = PlayerPrefs.GetInt(ONE_FREE_SPIN_KEY, 0);
		lastResetTime = App.Player.Properties.last_wheel_spin;
		numberOfSpins = App.Player.Properties.wheel_spins;
	}

	public void SchedulePushNotifications()
	{
		// Times use DateTime.UtcNow rather than DateTimeCheat. With hoursTillReset 24, diff is
		// 86400, so the notifications fire 86405 and 172805 seconds ahead. Any plugin exception is
		// logged and not rethrown.
		try{
			// kill current notifications
			pririto.plugins.LocalNotificationsPlugin.KillNotification( pririto.plugins.NotificationType.BONUS_CREDITS );
			
			// create new
			int diff = hoursTillReset * 60 * 60;
			pririto.plugins.LocalNotificationsPlugin.PostNotification( pririto.plugins.NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds( diff + 5 ) ); // padding for delay
			pririto.plugins.LocalNotificationsPlugin.PostNotification( pririto.plugins.NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds( diff * 2 + 5 ) ); // padding for delay
		}
		catch ( Exception e )
		{
			Debug.LogError( "Exception while pushing bonus spin notifications: " + e.Message + ", " + e.StackTrace );
		}
	}

    [Serializable]
	public class WedgeGrade{
		/// <summary>
		/// Holds one distinct Economy.bonusWheel value, written by InitializeWheelGrades and
		/// matched by GetGradeIndexFromValue.
		/// </summary>
		public float value;
		public string uniqueName = string.Empty;
		public Color textColor = Color.white;
		public Color effectColor = Color.white;
		public Color wedgeColor = Color.white;
		public Color frameColor = Color.white;
	}
}

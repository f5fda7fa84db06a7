/*
 * Shows the weekly promoted game in a sale window. On each refresh it copies the name, package,
 * icon and install reward from GameOfTheWeek, or hides itself and resets SalesHandler when no
 * promotion is available. The icon comes from the local cache when it is there, otherwise from a
 * download whose callback fills the texture. A global "installGameOfTheWeek" event, subscribed in
 * Awake and removed in OnDestroy, opens the promoted app by its package name.
 */
using UnityEngine;
using Com.EpixCode.Util.Events;

public class GameOfTheWeekWindow : SaleWindow {

	[SerializeField]
	private UILabel gameNameLabel;
	[SerializeField]
	private UILabel rewardLabel;
	[SerializeField]
	private UITexture assetIconTexture;
 
	private string assetName;
	private string gamePackage;
	private bool imageLoaded;
	/// <summary>
	/// Counts image callbacks that arrive after the texture widget is gone; the count is only used
	/// for logging.
	/// </summary>
	private int ghostNumber = 0;
       
	public void Awake() {
		EventExtension.AddGlobalEventListener(this, "installGameOfTheWeek", OnInstallButton);
	}

	protected override void Refresh() {
		if(!GameOfTheWeek.Instance.isAvailable){
			NGUITools.SetActive(this.gameObject, false);
			SalesHandler.Instance.Reset();
			return;
		}
		assetName = GameOfTheWeek.Instance.promoIconImageUrl;
		gamePackage = GameOfTheWeek.Instance.promoPackageName;
		gameNameLabel.text = GameOfTheWeek.Instance.promoName;
		rewardLabel.text = GameOfTheWeek.Instance.installedReward.ToString(Game.numberFormatInt) + " "+ Localization.Localize(App.StoreConfig.CurrencyTheme.MainCurrencyPrettyName, string.Empty);
		LoadAsset();
    }
         
    private void OnInstallButton(IEventObject obj){
		Debug.Log("GameOfTheWeekWindow : installGameOfTheWeek");
		// gamePackage stays null until Refresh has run with an available promotion, so a press
		// before that does nothing.
		if(gamePackage != null){
			pririto.plugins.InstalledAppsPlugin.OpenApp(gamePackage,"utm_source=gameoftheweek");
		}
	}

	private void LoadAsset() {
		string url = "http://cdn.gamenetwork.example/network_games/" + assetName;
		string filename = "networkgameicon" + assetName;
		
		// make sure we don't already have it!
		if(!pririto.net.ImageRequest.ImageInLocal(filename)) {
			pririto.net.ImageRequest req = new pririto.net.ImageRequest(url, filename, OnImageLoaded, false, false, true, true);
		}  else if(this.assetName != null) {
			// Every callback sets imageLoaded, even one that brings no texture, so each window
			// instance reads the cached file at most once.
			if(!imageLoaded) {
				Debug.Log("Loading local " + filename);
				OnImageLoaded(filename, pririto.net.ImageRequest.LoadLocally(url, filename));
			}
		}
	}

	private void OnImageLoaded(string filename, Texture2D t) {
		imageLoaded = true;

		if(t == null) {
			return;
		}
		
		if(this.assetIconTexture != null) {
			assetIconTexture.mainTexture = t;
			assetIconTexture.enabled = true;
		} else {
			ghostNumber++;
			if(ghostNumber > 1) {
				Debug.LogWarning("(GameOfTheWeekWindow.cs) Detected zombie ghost object " + ghostNumber + " time(s), this is OK but potential fix in VPoker as of 09 Mar 2015. Ask Alex/Sam.");
			}
		}
	}

	private void OnDestroy() {
		EventExtension.RemoveGlobalEventListener(this, "installGameOfTheWeek", OnInstallButton);
	}

}

/*
 * Drives one tile in the more-games carousel. SetParams fills the title, package and asset names
 * and tries to load the icon from local storage. CheckInstallation looks the package up in
 * MoreGamesBonusManager.InstalledPackages, then tints the lights and switches between the play and
 * install buttons. A click opens the app through InstalledAppsPlugin with a tracking query, but
 * only once per CheckInstallation and only after an icon has been applied.
 */
using UnityEngine;

public class MoreGamesItem : MonoBehaviour {
	
	public UITexture texture;
	public UICarouselDraggableItem MCDraggable;
	public GameObject colliderObject;

	public GameObject playButtonUI;
	public GameObject installButtonUI;
	public UILabel gameTitle;

	[HideInInspector]
	bool hasClicked = false;

	public UITexture radialLight;
	public UISprite fluorescent;

	public GameObject comingSoon;

	/// <summary>
	/// These defaults are replaced in Start by the current theme's important and secondary button
	/// colors.
	/// </summary>
	Color playColor	= Color.green;
	Color installColor = Color.yellow;

	bool isInstalled = false;
	string packageName;
	bool registeredEvent;

	string assetName;
	bool isSetUp = false;
	/// <summary>
	/// Counts loaded icons that had no UITexture to receive them.
	/// </summary>
	int ghostNumber = 0;
	bool imageLoaded = false;
	
	void Start () 
	{ 
		playColor	  = GameColorTheme.currentGameColorTheme.buttonImportant;
		installColor  = GameColorTheme.currentGameColorTheme.buttonSecondary;
	}
	
	void OnButtonClick()
	{
		Debug.Log("MoreGamesItem - OnButtonClick " + packageName);
		// isSetUp is set only when an icon reached the texture, so tiles without one ignore
		// clicks; hasClicked blocks repeats until CheckInstallation resets it.
		if (!hasClicked && isSetUp)
		{
			hasClicked = true;
			pririto.plugins.InstalledAppsPlugin.OpenApp(packageName, "utm_source=networkbonus");
		}
	}
	
	public void SetParams(pririto.plugins.InstalledAppsPlugin.GameApp gameApp)
	{
		gameTitle.text 	= gameApp.GetGameName();
		packageName		= gameApp.GetPackageName();
	
		assetName		= gameApp.GetAssetName();
		LoadAsset();	
	}

	void LoadAsset()
	{	
		// The local key is "networkgameicon" followed by the asset name, so asset "abc" gives
		// "networkgameiconabc".
		string file 	= "networkgameicon" + assetName; 		
		// Loads only when the file exists locally and no image has been handled yet; otherwise the
		// coming-soon object is left as it is.
		if (pririto.net.ImageRequest.ImageInLocal(file) && !imageLoaded)
		{
			NGUITools.SetActive(comingSoon, false); 
			OnImageLoaded(pririto.net.ImageRequest.LoadLocally(null, file));
		}
	}
	
	private void OnImageLoaded(Texture2D t)
	{
		// Set even for a null texture, so LoadAsset does not try again for this tile.
		imageLoaded = true;
		
		if (t == null)
			return;
		
		if (texture != null)
		{
			texture.mainTexture = t;
			texture.enabled 	= true;
			isSetUp				= true;
		}
		else 
		{
			ghostNumber++; 
		}
	}
	
	public void SetLabel(string gameName)
	{
		gameTitle.text = gameName;
	}
	
	void SetColor(bool isInstalled)
	{
		if (radialLight)
			radialLight.color = (isInstalled) ? playColor : installColor;

		if (fluorescent)
			fluorescent.color = (isInstalled) ? playColor : installColor;
	}
	
	public void CheckInstallation()
	{
		hasClicked		= false;
		// A package missing from the dictionary counts as not installed.
		isInstalled 	= (MoreGamesBonusManager.InstalledPackages.ContainsKey(packageName)) ? MoreGamesBonusManager.InstalledPackages[packageName] : false;
		SetColor(isInstalled);
		
		// Exactly one of the play and install buttons is active.
		NGUITools.SetActive(playButtonUI, isInstalled);
		NGUITools.SetActive(installButtonUI, !isInstalled);
	}
}

/*
 * Shows a welcome or welcome-back message on the first Start of a session. Unless disableWelcome
 * is set, it reads the stored visit count, picks the localized key, and shows the message through
 * the popup window queue. It then saves the count plus one, plays the optional particles, and
 * hides the object after duration seconds. The static sessionPlays counter, once above zero, makes
 * later calls return early.
 */
using UnityEngine;

public class Welcome : MonoBehaviour
{
	public UILabel welcomeLabel;
	public GameObject welcomeObject;
	public ParticleSystem particleSystem;
	public int timesVisited;
	
	public float duration = 5.0f;
	public bool deleteKey;
	public bool disableWelcome;
	
	public string welcomeKey		= "welcome"; 
	public string welcomeBackKey	= "welcome_back"; 

	public static int sessionPlays = 0;
	
	
	void Start()
	{		
		if (!disableWelcome)
		{
			IncrementVisits();
		}
	}

	void Update()
	{
		// Setting deleteKey, for example in the inspector, clears the stored count once and resets
		// itself, so the next welcome is a first-visit one.
		if (deleteKey)
		{
			deleteKey = false;
			PlayerPrefs.DeleteKey("timesVisited");
		}
	}

	void IncrementVisits()
	{
		// if we've already played at least one game this sessions then it makes no sense to show the welcome/welcome back screen
		if (sessionPlays > 0)
		{
			return;
		}
		
		timesVisited		= PlayerPrefs.GetInt("timesVisited", 0);
		string welcomeBack	= welcomeBackKey;
		// A stored count of 0 uses welcomeKey; a stored count of 3 uses welcomeBackKey and then
		// saves 4.
		if (timesVisited <= 0)
		{
			welcomeBack	= welcomeKey;		
		}
		ShowWelcome(Localization.Localize(welcomeBack, string.Empty));
		
		sessionPlays++;
		timesVisited++;
		PlayerPrefs.SetInt("timesVisited", timesVisited);
		if (particleSystem)
		{
			particleSystem.Play();
		}
		Invoke("HideWelcome", duration);
	}

	void SetMessage(string message)
	{
		welcomeLabel.text = message;
	}
	
	void ShowWelcome(string message)
	{
		SetMessage(message);
		welcomeObject.SetActive(true);
		ConnectionlessPopupManager.GetWindow<WindowQueueOccupier>().SetProxyAndEnable(welcomeObject);
	}

	void HideWelcome()
	{
		welcomeObject.SetActive(false);
	}
}

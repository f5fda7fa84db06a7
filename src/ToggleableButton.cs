using UnityEngine;
using System.Collections;
using pririto.plugins;

public class ToggleableButton : MonoBehaviour {

    #region Inspector
    [SerializeField]
    private ButtonClickedEvent OnButton;
    [SerializeField]
    private ButtonClickedEvent OffButton;
    [SerializeField]
    private ToggleableButton[] followers;
    [SerializeField]
    private bool startToggled;
    [SerializeField]
    private GameObject[] objectsToNotify;
    [SerializeField]
    private string functionName = string.Empty;
    [SerializeField]
    private string notificationName = string.Empty;
    [SerializeField]
    private bool isSavedState;							// if true, saves the state in PlayerPrefs
    [SerializeField]
    private string savedStateKey = string.Empty;		// PlayerPrefs key for savedState value

    #endregion
    private bool isInitialized;

	// Use this for initialization
	void Start () {

        OnButton.ButtonClicked += HandleOnButtonClicked;
        OffButton.ButtonClicked += HandleOffButtonClicked;

		if (isSavedState && !string.IsNullOrEmpty(savedStateKey)) {	// if we are saved state, initialize the state from prefs
            Toggle(PlayerPrefs.GetInt(savedStateKey, 1) != 0);
            isInitialized = true;
		} else {	// if we aren't a saved state, contact the notificationManager to find out the real state
			PushNotifier isNotifier = GetComponent<PushNotifier>();
    		if (null != isNotifier && !isInitialized)
    		{                    
				bool isOn = LocalNotificationsPlugin.IsNotificationEnabled(isNotifier.PushType);
				if(isNotifier.PushType == NotificationType.ALL){
					isOn = LocalNotificationsPlugin.AllOn();
					PrivateSetOn(isOn); // set without any callbacks
					isInitialized = true;
				}
				else{
					Toggle(isOn);
	        		isInitialized = true;
				}
    		}
    		else if(!isInitialized)
    		{
    			Toggle(startToggled);
    		}
		}
	}

	private void PrivateSetOn(bool isOn) {
		NGUITools.SetActive(OnButton.gameObject, isOn);
    	NGUITools.SetActive(OffButton.gameObject, !isOn);
	}
    

    public void Toggle(bool isOn)
	{
        NGUITools.SetActive(OnButton.gameObject, isOn);
        NGUITools.SetActive(OffButton.gameObject, !isOn);


        foreach (ToggleableButton follower in followers)
        {
            if (follower != null)
                follower.Toggle(isOn);
        }

        if (notificationName != string.Empty)
        {
            NotificationCenter.DefaultCenter.PostNotification(null, notificationName, new Hashtable() { { "state", isOn } });
        }

        foreach (GameObject functionHolder in objectsToNotify) // for each function holder
        {
            functionHolder.SendMessage(functionName, isOn, SendMessageOptions.DontRequireReceiver);
        }            

        if (isSavedState && !string.IsNullOrEmpty(savedStateKey)) // if we are storing the state, set it here
        {
            PlayerPrefs.SetInt(savedStateKey, isOn ? 1 : 0);
        }
	}

    private void HandleOnButtonClicked(object sender, System.EventArgs e)
    {
        Toggle(false);
    }

    private void HandleOffButtonClicked(object sender, System.EventArgs e)
    {
        Toggle(true);
    }
}

/*
 * Applies the saved sound on/off setting at Start. It turns all audio (AudioListener, SoundManager
 * and NGUI volume) on or off when pressed directly, or when an "OnSoundOnOffToggled" notification
 * carries a boolean "state".
 */
using UnityEngine;

public class SoundStateManager : MonoBehaviour
{
	static bool soundSettingInitialized = false;
	static private bool _isSoundEnabled = false;
	static public bool isSoundEnabled
	{
		get
		{
			// soundSettingInitialized is never set in this class, so every get reads the value
			// again from PlayerPrefs.
			if (!soundSettingInitialized)
			{
				_isSoundEnabled = GetSavedSoundState();
			}
			return _isSoundEnabled;
		}
	}
	
	void Awake()
	{
		// Subscribes to the notification named after the OnSoundOnOffToggled handler below.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSoundOnOffToggled");
	}
	
	void Start()
	{
		if (isSoundEnabled)
		{
			SoundOn();
		}
		else
		{
			SoundOff();
		}
	}
	
	/// <summary>
	/// Defaults to on; a stored 0 means off and any other stored value means on. With no key in the
	/// editor it writes 0, so the editor starts muted.
	/// </summary>
	static bool GetSavedSoundState()
	{
		bool retSoundState = true;
		if (PlayerPrefs.HasKey("AudioPlaybackEnabled"))
		{
			//0 == false, all other vales == true
			if (PlayerPrefs.GetInt("AudioPlaybackEnabled") == 0)
			{
				retSoundState = false;
			}
			else
			{
				retSoundState = true;
			}
		}
		else if(Application.isEditor)
		{
			PlayerPrefs.SetInt("AudioPlaybackEnabled", 0);
			retSoundState = false;
		}
		return retSoundState;
	}
	
	public void OnSoundOnOffPressed(bool isChecked)
	{
		if (isChecked)
		{
			SoundOn();
		}
		else
		{
			SoundOff();
		}
	}
	
	public void OnSoundOnOffToggled(Notification notification)
	{
		bool isChecked = (bool)notification.data["state"];
		OnSoundOnOffPressed(isChecked);
	}
	
	void SoundOn()
	{
		AudioListener.volume = 1.0f;
		SoundManager.SetVolume(1.0f);
		SoundManager.MuteMusic(false);
		SoundManager.UnPause();
		NGUITools.soundVolume = 1.0f;
	}
	
	void SoundOff()
	{
		AudioListener.volume = 0.0f;
		SoundManager.SetVolume(0.0f);
		NGUITools.soundVolume = 0.0f;
		SoundManager.MuteMusic(true);
		SoundManager.Pause();
	}
}

using UnityEngine;

/// <summary>
/// This script plays a SFX sound when a popup is turned on or off as defined in GlobalSoundSettings.
/// The default configuration is to add this to empty GameObjects that are parents of many popups.
/// On enable will be delayed for the object and all its child GameObjects...
/// </summary>
[AddComponentMenu("SuperLuckyCasino/UI/Sound/Popup Sounds (Super Lucky Casino)")]
public class PopupSounds : UnityEngine.MonoBehaviour
{
	private bool quitting = false;
	void OnApplicationQuit() {
		this.quitting = true;
	}

	void OnEnable()
	{
		if (!SoundStateManager.isSoundEnabled)
		{
			return;
		}

		if (MonoSingleton<SlotsSounds>.Instance)
		{
			SoundManager.PlayCappedSFX(MonoSingleton<SlotsSounds>.Instance.general.popupOpen, "UI", float.MaxValue, float.MaxValue, Vector3.zero, 0f);
		}
	}
	
	void OnDisable()
	{
		if (!SoundStateManager.isSoundEnabled)
		{
			return;
		}

		if (this.quitting) {
			return;
		}

		if (MonoSingleton<SlotsSounds>.Instance)
		{
			SoundManager.PlayCappedSFX(MonoSingleton<SlotsSounds>.Instance.general.popupClose, "UI", float.MaxValue, float.MaxValue, Vector3.zero, 0f);
		}
	}
}

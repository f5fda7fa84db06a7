/*
 * Shows the lock overlay with the required unlock level while the machine is locked. When a locked
 * machine turns unlocked, the overlay stays up for unlockTimeBeforeDisable seconds before it is
 * hidden.
 */
using UnityEngine;

public class MachineLocked : MachineDisplay 
{
	[SerializeField] private UILabel levelLabel;
	/// <summary>
	/// Remembers the lock state from the previous update, so the locked-to-unlocked change can be
	/// detected.
	/// </summary>
	bool wasLevelLocked = false;

	[SerializeField] private float unlockTimeBeforeDisable = 1f;

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		bool locked = machineInfo.LockedState.IsLocked();

		if (wasLevelLocked && !locked)
		{
			// Returns early so the overlay stays visible until the delayed Disable call runs.
			Invoke("Disable", unlockTimeBeforeDisable);
			wasLevelLocked = locked;
			return;
		}

		// In the editor, logs the player level against the unlock level to help explain the lock
		// result.
		if (!Application.isPlaying)
		{
			Debug.LogWarning("App.Player.level: " +  App.Player.level +
			                 " UnlockLevel: " + machineInfo.LockedState.UnlockLevel +
			                 " " + locked);
		}

		NGUITools.SetActive(gameObject, locked);

		if (null != levelLabel)
		{
			levelLabel.text = machineInfo.LockedState.UnlockLevel.ToString();
		}

		wasLevelLocked = locked;
	}

	private void Disable()
	{

		NGUITools.SetActive(gameObject, false);
	}
}

/*
 * Queues the wheel minigame's popups through WindowsManager: the result window with its amount,
 * the mega wheel notice, and a progress window. Start shows the instructions screen, which
 * WheelManager hides on the first spin press.
 */
using UnityEngine;

public class WheelGameUI : MonoBehaviour
{
	[SerializeField]
	GameObject WinWindow;
	[SerializeField]
	RewardsWindow winReward;
	
	[SerializeField]
	GameObject MegaNotification;
	
	[SerializeField]
	GameObject MegaProgress;
	[SerializeField]
	UILabel MegaProgressLabel;
	
	[SerializeField]
	public GameObject instructionsScreen;

	#region EVENTS
	
	// Use this for initialization
	void Start ()
	{
		instructionsScreen.SetActive (true);
	}
	
	public void ShowResults(decimal amount)
	{
		WindowsManager.Instance.AddToQueue(WinWindow);
		winReward.Amount = amount;
	}
	
	public void ShowMegaTime()
	{
		WindowsManager.Instance.AddToQueue(MegaNotification);
	}
	
	public void ShowMegaProgress(int itemsFound, int itemsNeeded)
	{
		// The label reads the localized prefix followed by the counts, for example ": 2/5".
		MegaProgressLabel.text = Localization.Localize("next_mega_wheel")+": "+itemsFound+"/"+itemsNeeded;
		WindowsManager.Instance.AddToQueue(MegaProgress);
	}
	
	#endregion EVENTS
}

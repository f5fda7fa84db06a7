/*
 * Keeps a bonus wheel button's spin count and countdown label in step with the BonusWheelManager
 * singleton, and routes its two clicks to the wheel window. Enabling registers both click handlers
 * and a listener for the manager's "BonusWheelUpdateUI" event, then starts a timer refresh every
 * second. Disabling undoes both, unless the manager is already gone. The count label is first
 * filled on the first timer tick and again on each update event.
 */
using UnityEngine;

public class BonusWheelButton : MonoBehaviour
{
	/// <summary>
	/// Guards Register so that enabling the button again never adds the handlers a second time.
	/// </summary>
	private bool isRegistered;
	private bool firstUpdate;

	public UILabel countLabel;
	public UILabel timerLabel;
	public GameObject button;
	public GameObject plusButton;

	/**************** Button Initialization ****************/
	#region Button Initialization
	void OnEnable(){
		Register();
		// The first tick comes after a random 0.05 to 0.3 seconds, so several buttons tick at
		// different moments; after that each button ticks every second.
		InvokeRepeating("SlowUpdate", Random.Range(0.05f, .3f), 1.0f);
	}

	void OnDisable(){
		// UnRegister reads the manager's gameObject, so cleanup is skipped entirely when no
		// manager can be found.
		if(BonusWheelManager.Instance == null){
			return;
		}
		UnRegister();
		CancelInvoke("SlowUpdate");
	}

	void SlowUpdate()
	{
		if (timerLabel == null)
		{
			return;
		}

		SetTimerLabel(BonusWheelManager.Instance.TimerMessage);

		// The first tick also fills the count label, so it shows a value before any update event
		// arrives.
		if(!firstUpdate){
			firstUpdate = true;
			UpdateNumberOfSpins(null);
		}
	}

	public void SetTimerLabel(string message)
	{
		timerLabel.text = message;
	}
	
	
	void Register(){
		if(isRegistered) return;
		isRegistered = true;
		UIEventListener.Get(button).onClick += ButtonClicked;
		UIEventListener.Get(plusButton).onClick += PlusButtonClicked;
		
		this.gameObject.AddEventListener("BonusWheelUpdateUI", BonusWheelManager.Instance.gameObject, UpdateNumberOfSpins);
	}
	
	void UnRegister(){
		isRegistered = false;
		UIEventListener.Get(button).onClick -= ButtonClicked;
		UIEventListener.Get(plusButton).onClick -= PlusButtonClicked;
		
		this.gameObject.RemoveEventListener("BonusWheelUpdateUI", BonusWheelManager.Instance.gameObject, UpdateNumberOfSpins);
	}
	#endregion
	/**************** Button Initialization ****************/
	
	/********************* On Click Handlers *********************/
	#region On Handlers
	void UpdateNumberOfSpins(Com.EpixCode.Util.Events.EpixEvents.IEventObject ieObject) {
		UpdateSpinCountLabel(BonusWheelManager.Instance.NumberOfSpins);
	}
	
	void UpdateSpinCountLabel(int count){
		countLabel.text = count.ToString();
	}
	
	void ButtonClicked(GameObject sender){
		BonusWheelManager.Instance.QueShowWindow();
	}
	
	void PlusButtonClicked(GameObject sender){
		// Sets the manager's openStoreFirst flag, then makes the same window request as the main
		// button.
		BonusWheelManager.Instance.openStoreFirst = true;
		BonusWheelManager.Instance.QueShowWindow();
	}
	#endregion
	/********************* On Click Handlers *********************/
}

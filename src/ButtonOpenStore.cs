/*
 * Store button that opens the buy window for its consumable category and special mode on click,
 * then records a buy-button event. While the game is playing it listens for spin start and end
 * notifications. It disables itself when a spin starts. When the spin ends it re-enables only if
 * the next spin type is NORMAL or lower, or a free spin. Static helpers switch every such button
 * in the scene on or off at once.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIButton))]
public class ButtonOpenStore : MonoBehaviour
{
	public Consumable category;
	public UISavedLayoutType layout;
	public string specialMode = "none";
	private UIButton _button;
	/// <summary>
	/// Looked up lazily and cached, so it also works in edit mode before Awake has run.
	/// </summary>
	public UIButton button
	{
		get
		{
			if(!_button)
			{
				_button = gameObject.GetComponent<UIButton>();
			}
			return _button;
		}
	}
	void Awake()
	{
		// The component also runs in edit mode, so notification observers are registered only in
		// play mode.
		if (Application.isPlaying)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		}
	}

	void OnClick()
	{
		StoreController.GetInstance().ShowBuyWindow(category, specialMode);
		App.Tracker.track(Events.BUY_BUTTON);
	}

	void OnSpinStarted()
	{
		button.isEnabled = false;
	}

	void OnSpinEnded()
	{
		if (SlotsEngine.Instance.machine.NextToken() <= SlotMachine.SpinType.NORMAL
		    || SlotsEngine.Instance.machine.NextToken() == SlotMachine.SpinType.FREESPIN)
		{
			button.isEnabled = true;
		}
	}

	static public void DisableAll()
	{
		SetActiveAll(false);
	}

	static public void EnableAll()
	{
		SetActiveAll(true);
	}

	/// <summary>
	/// A button without a UIButton is skipped with a warning, so the remaining buttons are still
	/// updated.
	/// </summary>
	static private void SetActiveAll(bool state)
	{
		ButtonOpenStore[] buttons = FindObjectsOfType(typeof(ButtonOpenStore)) as ButtonOpenStore[];
		foreach (ButtonOpenStore tempButton in buttons)
		{
			if (tempButton.button != null)
			{
				tempButton.button.isEnabled = state;
			}
			else
			{
				Debug.LogWarning("No UIButton found on object " + tempButton.gameObject.name);
			}
		}
	}
}

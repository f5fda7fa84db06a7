/*
 * Toggles auto spin from a checkbox: a click starts or cancels it through Game, plays the matching
 * sound when the state changes, and shows one of two transforms for the current state. The
 * checkbox collider stays disabled for one second after Start. Auto spin is also cancelled when
 * the application pauses or a store-opened notification arrives.
 */
using UnityEngine;

[RequireComponent(typeof(UICheckbox))]
public class ButtonAutoSpin : MonoBehaviour
{
	private UICheckbox checkbox;
	
	public Transform showWhenOn;
	public Transform showWhenOff;
	
	[HideInInspector]

	public bool autoSpinActive;
	
	private static ButtonAutoSpin mInstance = null;
	/// <summary>
	/// Falls back to a scene search when no instance has registered yet, and logs a warning if none
	/// exists.
	/// </summary>
	public static ButtonAutoSpin Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(ButtonAutoSpin)) as ButtonAutoSpin;
				if(mInstance == null)
				{
					Debug.LogWarning("ButtonAutoSpin is not in the scene and something is trying to access it.");
				}
			}
			return mInstance;
		}
	}
	
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreOpened");
	}

	void Start ()
	{
		mInstance = this;

		checkbox = gameObject.GetComponent<UICheckbox>();
		checkbox.collider.enabled = false;
		Invoke("enableCheckbox", 1f);
		UIEventListener.Get(checkbox.gameObject).onClick += onClicked;

		autoSpinActive = false;
		RefreshCheckboxLabel();
	}

	public void enableCheckbox()
	{
		checkbox.collider.enabled = true;
	}
	public void disableCheckbox()
	{
		checkbox.collider.enabled = false;
	}
	
	void onClicked (GameObject sender)
	{
		if (autoSpinActive == false)
		{
			StartAutoSpin();
		}
		else
		{
			CancelAutoSpin();
		}
	}
	
	public void StartAutoSpin()
	{
		// The sound plays only when switching from off to on, but Game.StartAutoSpin is called
		// every time.
		if (autoSpinActive == false)
		{
			MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.controls.autoSpinStart, "UI");
		}
		autoSpinActive = true;
		Game.StartAutoSpin();
		RefreshCheckboxLabel();
	}
	
	public void CancelAutoSpin()
	{		
		if (autoSpinActive == true)
		{
			MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.controls.autoSpinStop, "UI");
		}
		autoSpinActive = false;

		Game.StopAutoSpin();
		
		// Also cancels this component's pending invokes, including enableCheckbox if it has not
		// fired yet.
		CancelInvoke();
		StopCoroutine("SpinAgainWhenReady");
		RefreshCheckboxLabel();
	}
	
	private void RefreshCheckboxLabel()
	{
		NGUITools.SetActive(showWhenOn.gameObject, autoSpinActive);
		NGUITools.SetActive(showWhenOff.gameObject, !autoSpinActive);
	}
	
	private void Spin()
	{
		Debug.LogError("Todo implment spin here?");
	}
	
	private void ShowAutoIsActive()
	{
		GoTweenConfig go = new GoTweenConfig();
		go.shake(new Vector3(0.25f, 1, 0), GoShakeType.Position, 1, true);
		Go.to(this.transform, 0.2f, go);	
	}	
	
	void OnApplicationPause()
	{		
		if (autoSpinActive == true)
		{
			CancelAutoSpin();
		}
	}
	
	void OnStoreOpened()
	{
		if (autoSpinActive == true)
		{
			CancelAutoSpin();
		}
	}
}

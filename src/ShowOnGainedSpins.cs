/*
 * Shows the root object when the current machine is in a FREESPIN spin and its free spins gained
 * fall within minimumGained and maximumGained. Spin notifications schedule Show and Hide with
 * delays, the same way as in the credits-multiplier variant, and Show re-reads the machine when it
 * fires.
 */
using UnityEngine;

public class ShowOnGainedSpins : MonoBehaviour 
{
	public enum VisiblityConditions
	{
		DoNothing,
		Show,
		Hide,
		
	}
	

    [Header("Show this if Free Spins Gained")]

	[SerializeField]
	private Transform root;
	
	private OnDisableResetTween tweens;
	
	public float showDelay;
	
	public float tweenDelay;
	
	

    [Header("When to show/hide:")]

	public VisiblityConditions spinStart = VisiblityConditions.Show;
	
	public VisiblityConditions spinEnd = VisiblityConditions.Hide;

	public bool tweenOnSpinStart = true;
	
	public bool tweenOnSpinEnd = true;
	
	public float hideDelay = 2.5f;
	public int minimumGained = 1;
	public int maximumGained = 10000;
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		NGUITools.SetActive(root.gameObject, false);
		
		tweens = root.GetOrAddComponent<OnDisableResetTween>();
		CancelInvoke();
	}
	
	void OnEnable()
	{
		CancelInvoke();
		// Evaluating immediately on enable makes root match the current machine state without
		// waiting for the next spin.
		Show();
	}
	
	void Show()
	{
		CancelInvoke("Hide");
		// Both bounds are inclusive: with the defaults 1 and 10000, gaining 1 spin shows and
		// gaining 0 hides. Any gain outside a FREESPIN spin hides.
		if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.freespinsGained >= minimumGained && MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.freespinsGained <= maximumGained && MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			NGUITools.SetActive(root.gameObject, true);
		}
		else 
		{
			NGUITools.SetActive(root.gameObject, false);
		}	
		
		// Show restarts the tweens based on tweenOnSpinStart; the spin-start handler itself
		// schedules no tween reset.
		if(tweenOnSpinStart)
		{
			ResetTweens();
		}
	}
	
	void Hide()
	{
		CancelInvoke("Show");
		NGUITools.SetActive(root.gameObject, false);
	}
	
	void OnSpinStarted(Notification notification)
	{
		switch(spinStart)
		{
		case VisiblityConditions.Show:
			CancelInvoke ("Show");
			CancelInvoke("Hide");
			Invoke ("Show", showDelay);
			break;
		case VisiblityConditions.Hide:
			CancelInvoke("Show");
			CancelInvoke("Hide");
			Invoke("Hide", hideDelay);
			break;
		}

		
	}
	
	void OnSpinEnded(Notification notification)
	{
		switch(spinEnd)
		{
		case VisiblityConditions.Show:
			CancelInvoke();
			Invoke ("Show", showDelay);
			break;
		case VisiblityConditions.Hide:
			CancelInvoke();
			Invoke("Hide", hideDelay);
			break;
		}
		if(tweenOnSpinEnd)
		{
			Invoke("ResetTweens", tweenDelay);
		}
	}
	
	void ResetTweens()
	{
		if(root.gameObject.activeSelf)
		{
			tweens.ResetEffectRecursively(tweens.transform);
		}
	}
}

/*
 * Shows or hides the root object around spins, based on the current machine's credit winnings
 * multiplier and final credit payout. Spin notifications schedule Show or Hide through Unity's
 * Invoke with configurable delays, cancelling earlier pending calls first, and can also restart
 * the tweens under root. Show re-checks the machine when it actually runs, so a delayed Show
 * reflects the values at that moment.
 */
using UnityEngine;

public class ShowBasedOnCreditsMult : MonoBehaviour 
{
	public enum VisiblityConditions
	{
		DoNothing,
		Show,
		Hide,
		
	}
	
	
	[Tooltip("Show only when win is greater than this. 0 always shows.")]
	public float minimumWin;

    [Header("Show this if Winnings > Minimum Multiplier")]

	[SerializeField]
	private Transform root;
	
	private OnDisableResetTween tweens;
	
	public bool tweenOnShow;
	
	public float showDelay;
	
	public float tweenDelay;
	
	[Tooltip("Use 0 to always show, 1 will show 2X and above")]
	public int minimumMutlipler = 1;

    [Header("When to show/hide:")]

	public VisiblityConditions spinStart = VisiblityConditions.Show;
	
	public VisiblityConditions spinEnd = VisiblityConditions.Hide;

	public bool tweenOnSpinStart = true;
	
	public bool tweenOnSpinEnd = true;
	
	public float hideDelay = 2.5f;
	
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
		Show();
	}

	void Show()
	{
		CancelInvoke("Hide");
		// The multiplier must be strictly greater: with minimumMutlipler 1, a 2X win shows and a
		// 1X win hides. The payout check uses >=, so minimumWin 0 passes any payout of zero or
		// more.
		if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.creditWinningsMult > minimumMutlipler && MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.finalCreditPayout >= (decimal)minimumWin)
		{
			NGUITools.SetActive(root.gameObject, true);
		}
		else 
		{
			NGUITools.SetActive(root.gameObject, false);
		}

		if(tweenOnShow)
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
		if(tweenOnSpinStart)
		{
			ResetTweens();
		}

	}

	void OnSpinEnded(Notification notification)
	{
		switch(spinEnd)
		{
			case VisiblityConditions.Show:
				// The parameterless CancelInvoke also drops a ResetTweens still pending from an
				// earlier spin end, unlike the named cancels used on spin start.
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
		// Resetting is skipped while root is inactive, so a delayed reset that fires after Hide
		// does nothing.
		if(root.gameObject.activeSelf)
		{
			tweens.ResetEffectRecursively(tweens.transform);
		}
	}
}

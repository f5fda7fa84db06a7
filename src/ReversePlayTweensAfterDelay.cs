/*
 * Each time the object is enabled, replays from the start the UITweeners on it and its children
 * that belong to one tween group. After delay seconds it plays them in reverse and can hide a
 * target object once the longest reverse tween ends. A click can skip the wait and reverse at
 * once.
 */
using UnityEngine;

public class ReversePlayTweensAfterDelay : MonoBehaviour {
	
	private UITweener tweener;
	private UITweener[] tweeners;

	public float delay			= 1.5f;
	public bool disableWhenFinished = true;
	public bool disableWhenClicked = true;
	public int tweenGroupId = 0;
	public bool clearCallWhenFinished = false;
	
	[TooltipAttribute("If null, this is gameObject")]
	[SerializeField]
	private GameObject objectToDisable;
	
	// Use this for initialization
	void Awake () 
	{
		
		// Both lookups run once in Awake, so tweeners added later are never driven.
		tweener = gameObject.GetComponent<UITweener>();
		tweeners = gameObject.GetComponentsInChildren<UITweener>();
		
		if ( null == objectToDisable ) 
		{
			objectToDisable = gameObject;	
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void DisableSelf () 
	{
		
		NGUITools.SetActive( objectToDisable, false );
		
	}
	void OnDisable () 
	{
	}
	
	void OnEnable () 
	{
		Reset();
		// Cancelling before scheduling keeps a quick re-enable from leaving two ReverseNow calls
		// pending.
		CancelInvoke();
		Invoke( "ReverseNow", delay );
	}

	void ReverseNow () 
	{
		// endMax tracks the longest delay plus duration; with tweens of 0.2 + 0.5 and 0 + 1
		// seconds, the target hides after 1 second.
		float endMax = 0;
		if ( tweener && tweener.tweenGroup == tweenGroupId ) 
		{
			tweener.Play( false );
			if ( tweener.delay + tweener.duration > endMax ) 
			{
				endMax = tweener.delay + tweener.duration;
			}
		}
		if ( tweeners.Length > 0 ) 
		{
			foreach ( UITweener t in tweeners ) 
			{
				if ( t.tweenGroup == tweenGroupId ) 
				{
					t.Play( false );
					if ( t.delay + t.duration > endMax ) 
					{
						endMax = t.delay + t.duration;
					}
				}
			}
		}
		if ( disableWhenFinished ) 
		{
			Invoke( "DisableSelf", endMax );
		}
	}

	void OnClick () {
		if ( disableWhenClicked ) 
		{
			// Drops the timed reverse still waiting, so it doesn't run again after this immediate
			// one.
			CancelInvoke();
			ReverseNow();
		}
	}
	void Reset () 
	{
		if ( tweener ) 
		{
			ResetTweener( tweener );
		}
		if ( tweeners.Length > 0 ) 
		{
			foreach ( UITweener t in tweeners ) 
			{
				if ( t ) 
				{
					ResetTweener(t);
				}
			}
		}
	}

	void ResetTweener ( UITweener tweener ) 
	{
		if ( tweener.tweenGroup == tweenGroupId ) 
		{
			if ( clearCallWhenFinished ) {
				tweener.callWhenFinished = string.Empty;
				tweener.eventReceiver = null;
			}
			tweener.Play( true );
			tweener.Reset();
		}
	}
}

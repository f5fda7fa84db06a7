/*
 * A scene-wide handler that spawns flying symbols through WinBoxes using its own prefab. When told
 * an animation has ended, it runs a level-up check after an optional delay, but only if the
 * machine's next token is NONE. FlyingRubiesSequence calls OnAnimationEnd when its sequence is
 * done.
 */
using UnityEngine;

public class FlyingExpSymbolHandler : MonoBehaviour
{
	public GameObject flyingExpSymbolPrefb = null;
	public WinBoxes winBoxes = null;

	private static FlyingExpSymbolHandler instance = null;

	//------------------------------
	
	public static FlyingExpSymbolHandler Instance
	{
		get
		{
			// The handler is searched for once and then cached. Unity's null check on a destroyed
			// instance triggers a fresh search, and the result is null when none exists.
			if (instance == null)
			{
			    instance = (FlyingExpSymbolHandler) FindObjectOfType(typeof(FlyingExpSymbolHandler));
			}
			return instance;
		}
	}
	
	//------------------------------
	
	public void CreateFlyingEffect(int reel,
	                               int pos,
	                               Transform flytoTransform,
	                               string showAmount,
	                               GameObject sendReachedEventTo,
	                               float flyTime,
	                               bool useMidPoint,
	                               GoEaseType easeType)
	{
		// Only forwards the arguments, substituting this handler's prefab.
		winBoxes.CreateFlyingGenericEffect(flyingExpSymbolPrefb,
		                                   reel,
		                                   pos,
		                                   flytoTransform,
		                                   showAmount,		// amount to show on the flying symbol
		                                   sendReachedEventTo,
		                                   flyTime,
		                                   useMidPoint,
		                                   easeType);
	}
	
	//--------------------------------
	
	public void OnAnimationEnd(float delay)
	{
		if (delay > 0.0f)
		{
			// Invoked by name, so End must keep its name.
			Invoke("End", delay);
		}
		else
		{
			End();
		}
	}
	
	//-------------------------------
	
	private void End()
	{
		// The level-up check runs only when NextToken reports NONE.
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() == SlotMachine.SpinType.NONE)
		{
			PlayerScore.Instance.CheckForLevelUp();
		}
	}
}

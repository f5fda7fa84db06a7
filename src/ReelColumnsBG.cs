/*
 * Builds one background column per reel when the reels are initialized, each with its own
 * TweenColor copied from a template on this object, and tweens those columns toward a color while
 * free spins run. Other code can start and stop the effect through the static startBgEffect and
 * stopBgEffect actions, which every instance joins in Awake and leaves in OnDestroy. Both effect
 * handlers do nothing until the columns exist.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIGrid))]
public class ReelColumnsBG : MonoBehaviour {
	UIGrid grid;
	public UISprite reelColumnBGPrefab;
	Color originalColor;
	bool columnsCreated;
	TweenColor orgTweener;
	/// <summary>
	/// Starting from empty delegates lets the actions be invoked before any instance subscribes.
	/// </summary>
	public static System.Action<Color> startBgEffect = delegate(Color c) {};
	public static System.Action stopBgEffect = delegate() {};
	UIWidget[] colorTarget;
	float glowTweenTime = 1.0f;

	System.Collections.Generic.List<TweenColor> tweeners = new System.Collections.Generic.List<TweenColor>();

	void Awake () {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnReelsInitialized");
		grid = gameObject.GetComponent<UIGrid>();

		startBgEffect += onStartBgEffect;
		stopBgEffect += onStopBgEffect;

		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsStart");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsEnd");

		// A missing template gets a ping pong TweenColor lasting 0.5 seconds.
		orgTweener = GetComponent<TweenColor>();
		if (orgTweener == null)
		{
			orgTweener = gameObject.AddComponent<TweenColor>();
			orgTweener.style = UITweener.Style.PingPong;
			orgTweener.duration = 0.5f;
		}
	}

	void OnFreeSpinsStart()
	{
		// Free spins tween the columns toward the current level's machine color.
		onStartBgEffect(LevelManager.CurrentLevel.machineLevelColor);
	}

	void OnFreeSpinsEnd()
	{
		onStopBgEffect();
	}

	void OnDestroy(){
		startBgEffect -= onStartBgEffect;
		stopBgEffect -= onStopBgEffect;
	}

	void onStartBgEffect(Color toColor)
	{
		// The effect needs the columns and the template tween.
		if (!columnsCreated || orgTweener == null)
			return;
	
		for(int i = 0 ; i < gameObject.transform.childCount; i++){
			originalColor = colorTarget[i].color;
		}
	

		foreach (var tween in tweeners)
		{
			// Each column tween runs from the stored original color to the target and starts once
			// enabled.
			tween.from = originalColor;
			tween.to = toColor;
			tween.enabled = true;
		}
	}

	void onStopBgEffect()
	{
		if (!columnsCreated)
			return;

		foreach (var tween in tweeners)
		{
			tween.enabled = false;
			// Tweens are stopped and reset before the widgets are set back to the stored original
			// color.
			tween.Reset();
		}

		for(int i = 0 ; i < gameObject.transform.childCount; i++){
			colorTarget[i].color = originalColor;
		}

	}

	void OnReelsInitialized(Notification notification)
	{
		StartCoroutine(CreateColumnsBG());
	}
				
	IEnumerator CreateColumnsBG(){

		// A level without a column prefab disables this component and builds nothing.
		if (!LevelManager.CurrentLevel.reelColumnBGPrefab)
		{
			enabled = false;
			yield break;
		}
			
		var numberOfColumns = SlotsEngine.Instance.machine.numberOfRows;
		var numberOfReels = SlotsEngine.Instance.machine.numberOfReels;

		Vector2 padding = new Vector2(12 , 32);
		
		for(int i = 0; i < numberOfReels; i++){
			GameObject go =  NGUITools.AddChild(gameObject, LevelManager.CurrentLevel.reelColumnBGPrefab);
			go.name += i.ToString();
			go.transform.localScale= LevelManager.CurrentLevel.reelColumnBGPrefab.transform.localScale;

			// New tweens copy the template's method, style, curve and duration and start disabled
			// until the effect begins.
			var newTween = go.AddComponent<TweenColor>();
			newTween.method = orgTweener.method;
			newTween.style = orgTweener.style;
			newTween.animationCurve = orgTweener.animationCurve;
			newTween.duration = orgTweener.duration;
			newTween.enabled = false;
			tweeners.Add(newTween);
			// The target array is allocated once for the current reel count and reused.
			if (colorTarget == null || colorTarget.Length != numberOfReels)
			{
				colorTarget = new UIWidget[numberOfReels];
			}
			
			// A UITexture is preferred as the color target, with a UISprite as the fallback.
			var widget = go.GetComponent<UITexture>() as UIWidget;
			if (widget == null)
			{
				widget = go.GetComponent<UISprite>();
			}
			colorTarget[i] = widget;
		}

		columnsCreated = true;

		// Dividing by this object's x scale turns the reel grid width into local units; a width of
		// 200 at scale 0.5 gives cells 400 wide.
		float scaleFix = 1 / gameObject.transform.localScale.x;
		grid.cellWidth = ReelsManager.Instance.GetReelsGridWidth() * scaleFix;
		
		grid.Reposition(false);
		
		yield return null;
	}
}

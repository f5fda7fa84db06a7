/*
 * How the reels move: wind-up before a spin, spin speed and time, the stagger and deceleration of
 * the stops, the stop bounce, nudges, and the drop in/out of tumbling symbols. An asset set on the
 * ReelsManager; each Reel works on its own copy.
 */
using UnityEngine;

public class ReelAnimationConfiguration : ScriptableObject
{
	[Header("Wind up")]
	public float windUpAmt = 20f;
	public float windUpTime = 0.2f;
	public GoEaseType windUpEaseType = GoEaseType.QuadOut;

	[Header("Spin")]
	public float staggerTime = 0.1f;
	public float spinSpeed = 20f;
	public float spinSpeedRandomize = 2f;
	public float spinTime = 1f;
	public float spinTimeIncrement = 0.25f;
	public float[] normalSpintTimeIncrements = new float[] { 0.25f };
	public float[] scatterSpinTimeIncrements = new float[] { 1f };

	[Header("Stop")]
	public float decelerationTime = 0.3f;
	public AnimationCurve decelerationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public float stopBounceAmt = 20f;
	public float stopBounceTime = 0.3f;

	[Header("Nudge")]
	public float nudgeTime = 0.2f;
	public GoEaseType nudgeEaseType = GoEaseType.QuadOut;

	[Header("Tumble")]
	public float tumbleInDelay = 0.1f;
	public float tumbleInTime = 0.3f;
	public GoEaseType tumbleInTweenType = GoEaseType.QuadIn;
	public float tumbleOutDelay = 0.1f;
	public float tumbleOutTime = 0.3f;
	public GoEaseType tumbleOutTweenType = GoEaseType.QuadIn;
	public float tumbleBetweenIncrement = 0.05f;
}

/*
 * Drives one tutorial callout: a star tweens from the anchored point A to a computed point B, then
 * the window scales and the star's color tweens. All three tweens play forward to open and in
 * reverse to close. Awake caches the inspector delays and durations, so reverse playback can swap
 * in other timings and later forward playback can restore the originals. While enabled, the
 * component listens for "RaiseLayoutChanged" on the saved-layouts manager and recomputes the
 * star's from/to positions; it also does this on enable and before each star tween. Each frame the
 * window tail follows point A horizontally.
 */
using UnityEngine;
using Com.EpixCode.Util.Events;

public class TutorialAnimationHandle : MonoBehaviour 
{
	// tween animations
	public TweenPosition starPosition;
	public TweenScale windowScale;
	public TweenColor starColor;
	
	public Transform pointA;
	public UIAnchor pointAnchor;
	
	// The distance from pointA.x to pointB.x
	public float xOffset = -20;	

	public GameObject windowTail;
	public Transform windowCenterNode;
	public Transform baseLineTop;
	public Transform baseLineBottom;
	public UIWidget background;

	private float starPosDelay;
	private float starPosDuration;
	private float windowScaleDelay;
	private float windowScaleDuration;
	private float starColorDelay;
	private float yOffset;

	private void Awake()
	{
		starPosDelay = starPosition.delay;
		starPosDuration = starPosition.duration;
		windowScaleDelay = windowScale.delay;
		starColorDelay = starColor.delay;
		windowScaleDuration = windowScale.duration;
		
		// Background height in this object's scaling: the widget's relative height times its own y
		// scale times this object's y scale. It is computed once, so later scale changes are not
		// picked up. It lifts point B when B snaps to the bottom baseline.
		yOffset = background.relativeSize.y * background.cachedTransform.localScale.y * transform.localScale.y;
	}

	private void OnDisable()
	{
		EventExtension.RemoveEventListener(this.gameObject, "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
	}

	private void OnEnable ()
	{
		EventExtension.AddEventListener(this.gameObject, "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged, 1);
		// Recomputes positions at once, so they are valid before any layout event arrives.
		HandleOnLayoutChanged(null);
	}
	
	private void Update()
	{
		UpdateWindowTail();
	}

	// Repositions point A and B
	private void HandleOnLayoutChanged( IEventObject obj )
	{
		// Point A's local position is divided by this object's scale on each axis. For example, an
		// x of 100 with a local x scale of 0.5 gives a from.x of 200.
		starPosition.from = new Vector3(pointA.localPosition.x  / transform.localScale.x, 
									   pointA.localPosition.y / transform.localScale.y,
									   pointA.localPosition.z / transform.localScale.z);
		RepositionPointB();
	}

	private void RepositionPointB()
	{
		// Point B sits xOffset beside A. Its y snaps to the top baseline when A is above 0,
		// otherwise to the bottom baseline plus yOffset, and z is 0. For example, A at (100, -50)
		// with xOffset -20 and scale 1 gives x 80 and y baseLineBottom.y + yOffset.
		Vector3 point = new Vector3((pointA.transform.localPosition.x + xOffset) / transform.localScale.x, 
									(pointA.transform.localPosition.y > 0 ? baseLineTop.transform.localPosition.y : baseLineBottom.transform.localPosition.y + yOffset)  / transform.localScale.y, 
									0 );
		starPosition.to = point;
	}

	// a wrapper to play all
	public void PlayAll(bool forward)
	{
		PlayStarPosition(forward);
		PlayWindowScale(forward);
		PlayStarColor(forward);
	}

	public void HideUI(bool isActive)
	{
		NGUITools.SetActive(gameObject, isActive);
	}

	public void PlayStarPosition(bool forward)
	{
		HandleOnLayoutChanged(null);
		// In reverse, this reads windowScale.delay before PlayAll reaches PlayWindowScale, so it
		// still holds the last forward delay. For example, 0.7 / 1.4 gives 0.5.
		starPosition.delay = forward ? starPosDelay : windowScale.delay / 1.4f;
		starPosition.duration = forward ? starPosDuration : starPosDuration;
		starPosition.Play(forward);
	}


	public void PlayWindowScale(bool forward)
	{

		// When closing, the window waits 0.2 s and then collapses in 0.01 s.
		windowScale.delay = forward ? windowScaleDelay : 0.2f;
		windowScale.duration = forward ? windowScaleDuration : 0.01f;
		windowScale.Play(forward);
	}

	public void PlayStarColor(bool forward)
	{
		// In reverse, the color tween waits the cached forward window-scale delay.
		starColor.delay = forward ? starColorDelay : windowScaleDelay;
		starColor.Play(forward);
	}

	private void UpdateWindowTail()
	{
		// First snaps the tail to A's world x. The clamp then limits local x to 41..325 and resets
		// local y and z to 0.
		windowTail.transform.position = new Vector3(pointA.transform.position.x, windowTail.transform.position.y, windowTail.transform.position.z);
		windowTail.transform.localPosition = new Vector3(Mathf.Clamp(windowTail.transform.localPosition.x, 41, 325), 0, 0);
	}

	// Anchors the TutorialAnimationHandle to the specified Transform
	public void AnchorToTransform (Transform t)
	{
		pointAnchor.transformObject = t;
		// Applies the new anchor target right away through the anchor's own initializer.
		pointAnchor.InactiveInitialize();
	}

	/// <summary>
	/// Depth-first search for the first UIWidget on t or its descendants, in child order. Once a
	/// container is set, the loop stops and later calls return immediately.
	/// </summary>
	public void AnchorToClosestWidget (Transform t)
	{
		if(pointAnchor.widgetContainer != null)
		{
			return;
		}
	
		UIWidget widget = t.GetComponent<UIWidget>();
		
		if( widget != null)
		{
			pointAnchor.widgetContainer = widget;
			pointAnchor.InactiveInitialize();
		}
		else
		{
			if(pointAnchor.widgetContainer == null)
			{
				for( int i = 0; i < t.childCount; i++)
				{
					if(pointAnchor.widgetContainer != null)
					{
						break;
					}
					AnchorToClosestWidget(t.GetChild(i));
				}
			}
		}
	}

}

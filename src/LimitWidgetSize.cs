/*
 * Keeps the scale of this object's UIWidget within sizeLimits. It shrinks the scale proportionally
 * when either axis is larger than its limit and, if alsoLimitMinimumSize is set, grows it back up
 * to the limits. It runs once from Start when limitOnStart is set. With limitAlways it also runs
 * from Update whenever the transform reports a change, and from OnValidate when inspector values
 * are edited.
 */
using UnityEngine;

[RequireComponent (typeof(UIWidget))]
[ExecuteInEditMode]
[AddComponentMenu("SuperLuckyCasino/UI/Limit Widget Size (UISprite, UITexture, UILabel)")]
public class LimitWidgetSize : MonoBehaviour
{
	[Tooltip("Limit the sprite, on start  (Run once)")]
	public bool limitOnStart = true;

	[Tooltip("Limit the sprite, any time it changes (Run on transform.hasChanged)")]
	public bool limitAlways;

	[Tooltip("Won't allow the largest dimesnion below the size limits as well")]
	public bool alsoLimitMinimumSize;

	public Vector2 sizeLimits = new Vector2(200,200);

	[Tooltip("For testing, in editor")]
	public bool limitNow;


	private UIWidget _widget;

	/// <summary>
	/// Fetches the required UIWidget on first use and caches it. The Unity null check on _widget
	/// also fetches it again if the cached component was destroyed.
	/// </summary>
	private UIWidget widget {
		get {
			if(!_widget) {
				_widget = GetComponent<UIWidget>();
			}
			return _widget;
		}
	}

	void Start () {
		if(limitOnStart) {
			LimitWidget ();
		}
	}

	void LimitWidget () {

		if(widget == null) {
			return;
		}
		// Overflow is how far each axis exceeds its limit. The axis with the larger overflow sets
		// one factor that is applied to both axes, so the aspect ratio is kept. Example: scale
		// (400,100) with limits (200,200) gives overflows 200 and -100, a factor of 200/400 = 0.5,
		// and a result of (200,50).
		float xScaleOverflow = widget.transform.localScale.x - sizeLimits.x;
		float yScaleOverflow = widget.transform.localScale.y - sizeLimits.y;
		float scaleMultiplier;

		//Limit the max size to the given values
		if(xScaleOverflow > 0 || yScaleOverflow > 0) {
			if(xScaleOverflow > yScaleOverflow) {
				scaleMultiplier = sizeLimits.x / widget.transform.localScale.x;
				transform.localScale = new Vector2(transform.localScale.x, transform.localScale.y) * scaleMultiplier;
			}
			else {
				scaleMultiplier = sizeLimits.y / widget.transform.localScale.y;
				transform.localScale = new Vector2(transform.localScale.x, transform.localScale.y) * scaleMultiplier;
			}
		}

		// Underflow is measured after any shrink above. The longer axis is set to its limit and
		// the other keeps the original ratio. Example: scale (50,100) with limits (200,200) has y
		// longer, giving a factor of 50/100 = 0.5 and a result of (100,200). A scale with neither
		// axis more than 0.01 under its limit is left alone.
		float xScaleUnderflow = sizeLimits.x - widget.transform.localScale.x;
		float yScaleUnderflow = sizeLimits.y - widget.transform.localScale.y;

		//Limit the min size to the given values
		if(alsoLimitMinimumSize) {
			if(xScaleUnderflow > 0.01f || yScaleUnderflow > 0.01f) {
				if(widget.transform.localScale.x > widget.transform.localScale.y) {
					scaleMultiplier = widget.transform.localScale.y / widget.transform.localScale.x;
					transform.localScale = new Vector2(sizeLimits.x, sizeLimits.y * scaleMultiplier);
				}
				else {
					scaleMultiplier = widget.transform.localScale.x / widget.transform.localScale.y;
					transform.localScale = new Vector2(sizeLimits.x * scaleMultiplier, sizeLimits.y);
				}
			}
		}
	}


	void Update () {
		if(limitAlways) {
			if(transform.hasChanged) {
				LimitWidget();
			}
		}	
	}

	void OnValidate () {
		if(limitAlways) {
			LimitWidget();
		}
	}
}

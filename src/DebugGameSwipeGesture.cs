/*
 * Lets a swipe on this object open a debug panel or send a message to a chosen object, only when
 * AllowedDevices.CompanyDevice() is true; otherwise the object is switched off in Start. OnPress
 * resets the drag total, OnDrag adds to it, and OnRelease fires once the total along
 * activateOnSwipeDirection reaches minimumDragMagnitude. A chosen debugFeature takes priority over
 * sendEvent.
 */
using UnityEngine;
public class DebugGameSwipeGesture : MonoBehaviour {
	public enum DebugFeatures {
		None,
		TweakCheatPanel,
		LevelSelector,
		LanguageSelector
	};
	public enum SwipeDirection {
		Left		,
		Right		,
		Up			,
		Down		
	}
	bool showDebug;
	public GameObject debugObject;
	private Vector2 draggedAmountSincePressed;
	
	[Header("Activate debug feature:")]
	public DebugFeatures debugFeature;
	public GameObject eventReceiver;
	public float minimumDragMagnitude = 16;
	
	public SwipeDirection activateOnSwipeDirection = SwipeDirection.Right;
	[Header("or")]
	public string sendEvent = string.Empty;
	// Use this for initialization
	public void Start() {
		if( !AllowedDevices.CompanyDevice() ) {
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	public void OnPress( bool isPressed ) {
		if (isPressed) {
			draggedAmountSincePressed = Vector2.zero;
		}
		else {
			OnRelease();
		}
	}
	
	public void OnDrag( Vector2 delta ) {
		draggedAmountSincePressed += delta;
		
		// Fires mid-drag once the swipe passes the threshold, then resets the total so a long drag
		// can fire again. For example, with Right and 16, deltas (10,0) then (8,0) give 18, so it
		// fires.
		if(GetGestureDragAmount()>minimumDragMagnitude) {
			OnRelease();
			// Because the total is reset, the later release reads zero and does not fire a second
			// time.
			draggedAmountSincePressed = Vector2.zero;
		}
	}
	
	public void OnRelease() {
		
		if(GetGestureDragAmount()< minimumDragMagnitude) {
			return;
		}
		// The gesture that has to load the panel shows nothing itself; a later gesture opens the
		// feature.
		if (!DebugTweakPanel.Instance) {
			DebugTweakPanelInstantiator.LoadInstantly();
			return;
		}
		
		if(debugObject) {
			NGUITools.SetActive(debugObject, true);
		}
		
		if(debugFeature!=DebugFeatures.None) {
			
			if (debugFeature == DebugFeatures.TweakCheatPanel) {
				DebugTweakPanel.Instance.ShowDebugTweakPanel(true);
				DebugTweakPanel.Instance.CenterWindowPosition();
			}
			else if ( debugFeature == DebugFeatures.LevelSelector ) {
				DebugTweakPanel.Instance.ShowLevelSelector(true);
			}
			else if ( debugFeature == DebugFeatures.LanguageSelector ) {
				DebugTweakPanel.Instance.ShowLanguageSelector(true);
			}
		}
		else if ((eventReceiver != null) && (!string.IsNullOrEmpty(sendEvent))) {
			eventReceiver.SendMessage(sendEvent);
		}
	}
	
	/// <summary>
	/// Projects the summed drag onto the chosen axis, flipping the sign for Left and Down, so a
	/// drag the other way gives a negative value and never fires.
	/// </summary>
	float GetGestureDragAmount() {
		float draggedAmount = 0f;
		switch (activateOnSwipeDirection) {
			case SwipeDirection.Left:
				draggedAmount = -draggedAmountSincePressed.x;
			break;
			case SwipeDirection.Right:
				draggedAmount = draggedAmountSincePressed.x;
			break;
			case SwipeDirection.Down:
				draggedAmount = -draggedAmountSincePressed.y;
			break;
			case SwipeDirection.Up:
				draggedAmount = draggedAmountSincePressed.y;
			break;
		}
		return draggedAmount;
	}
}

/*
 * Sends callWhenFinished to eventReciever on click, unless the press was dragged too far. OnPress
 * resets the drag total, OnDrag adds each delta, and OnClick checks the total's length against the
 * limit.
 */
using UnityEngine;

// Like UIButton, but will not fire its message if the button is clicked while draggin another button
// Do not attach to scroll view controls, just put this logic in a custom toggle that does what you want
public class AccidentalDragButton : MonoBehaviour
{
	public GameObject eventReciever;
	public string callWhenFinished = string.Empty;
	
	[SerializeField] private float accidentalDragMagnitude = 16;
	private Vector2 draggedAmountSincePressed;
	
	public void OnClick ()
	{
		// The deltas add up as vectors, so a drag out and back cancels out. For example, 20 right
		// then 10 left gives 10, which still clicks.
		if (draggedAmountSincePressed.magnitude > accidentalDragMagnitude) 
		{
			return;
		}
		
		eventReciever.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}
	
	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			draggedAmountSincePressed = Vector2.zero;
		}
	}
	
	private void OnDrag(Vector2 delta)
	{
		draggedAmountSincePressed += delta;
	}
	

}

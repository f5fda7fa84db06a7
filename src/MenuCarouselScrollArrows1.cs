/*
 * Shows or hides left and right scroll arrows for a draggable menu, depending on whether its first
 * and last items lie past the screen edges. It also scrolls the panel by a fixed amount when an
 * arrow is used. Update projects the two items to screen space each frame. showLeft and showRight
 * only touch the button and tween when the state actually flips.
 */
using UnityEngine;

public class MenuCarouselScrollArrows1 : MonoBehaviour 
{
	public UIDraggablePanel draggablePanel;
	public Camera cam;
	public UIButton leftButton;
	public UIButton rightButton;
	public UITweener left;
	public UITweener right;
	
	public UISprite firstItem;
	public UISprite lastItem;
	
	private bool showingLeft = true;
	private bool showingRight = true;
	
	public int scrollAmount = 500;
	
	public void Start()
	{
		// Init runs after a short delay and starts with the left arrow hidden and the right one
		// shown.
		Invoke("Init",0.01f);
	}
	
	public void Init()
	{
		showLeft(false);
		showRight(true);
	}
	
	public void Update()
	{	
		Vector3 leftScreen = cam.WorldToScreenPoint(firstItem.transform.position);
		Vector3 rightScreen = cam.WorldToScreenPoint(lastItem.transform.position);
			
		// The first item counts as off the left edge once its screen x is at or below minus its
		// own local x scale.
		if(leftScreen.x <= 0-firstItem.transform.localScale.x)
		{
			showLeft(true);
		}
		else
		{
			showLeft(false);
		}
		
		if(rightScreen.x >= Screen.width-lastItem.transform.localScale.x)
		{
			showRight(true);
		}
		else
		{
			showRight(false);
		}
	}
	
	public void showLeft(bool state)
	{
		if(showingLeft != state)
		{
			showingLeft = state;
			
			leftButton.isEnabled = state;
			left.Play(state);
		}
	}
	
	public void showRight(bool state)
	{
		if(showingRight != state)
		{
			showingRight = state;
			rightButton.isEnabled = state;
			right.Play(state);
		}
	}
	
	public void ScrollLeft()
	{
		// Moving the panel right by scrollAmount brings items on the left into view. SpringPanel
		// eases it there with strength 8.
		SpringPanel.Begin(draggablePanel.gameObject,new Vector3(draggablePanel.transform.localPosition.x+scrollAmount,draggablePanel.transform.localPosition.y,0),8f);
	}
	
	public void ScrollRight()
	{
		SpringPanel.Begin(draggablePanel.gameObject,new Vector3(draggablePanel.transform.localPosition.x-scrollAmount,draggablePanel.transform.localPosition.y,0),8f);
	}
}

/*
 * On enable, caches its own scroll bar and searches the scene for the help contents; the branch
 * for a found instance is empty.
 */
using UnityEngine;

[RequireComponent(typeof(UIScrollBar))]
public class FullScreenHelpScrollbar : MonoBehaviour 
{
	private UIScrollBar scrollBar;
	private FullScreenHelpContents helpContents;

	//--------------------------------------
	
	void OnEnable()
	{		
		if (!scrollBar)
		{
			scrollBar = gameObject.GetComponent<UIScrollBar>();
		}
		if (!helpContents)
		{
			// Searched for again on each enable until found, then kept.
			helpContents = FindObjectOfType<FullScreenHelpContents>();
		}
		if (helpContents)
		{

		}
	}
	
	//--------------------------------------
}

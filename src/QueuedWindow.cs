/*
 * Holds a window's background darkening type and a click-through flag.
 */
using UnityEngine;

public class QueuedWindow : MonoBehaviour 
	{
	[SerializeField]
		public WindowDarkenType DarkenBackgroundType;
	[HideInInspector]
		public bool AllowClickThrough;
	}

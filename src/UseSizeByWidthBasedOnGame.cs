/*
 * At Start, turns on sizeByWidth for the UIViewport when SlotsApp.getGame returns a game in the
 * games list. If forceFixedManualHeight is set, it also destroys the parent UISavedLayoutUIRoot
 * and sets the parent UIRoot's manualHeight.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIViewport))]
public class UseSizeByWidthBasedOnGame : MonoBehaviour {
	
	[Tooltip("Set the UIViewport sizeByWidth option to true if the game is on this list (Used for portrait games)")]
	public List<GlobalGameNames.GameNames> games;
	
	public bool forceFixedManualHeight = true;
	
	public int manualHeight = 1080;
	
	void Start ()
	{
		UIViewport thisViewport = GetComponent<UIViewport>();
		
		if(games.Contains(SlotsApp.getGame()))
		{
			thisViewport.sizeByWidth = true;
			if (forceFixedManualHeight) 
			{
				// Forcing fixed manual height at all times
				UISavedLayoutUIRoot savedLayout = transform.GetComponentInParent<UISavedLayoutUIRoot>();
				Destroy(savedLayout);
				UIRoot curentRoot = transform.GetComponentInParent<UIRoot>();
				// With the default, the root is held at a manual height of 1080.
				curentRoot.manualHeight = manualHeight;
			}
		}
	}
}

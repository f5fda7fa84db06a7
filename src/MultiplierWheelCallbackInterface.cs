/*
 * Bundles the delegates a multiplier wheel calls back into: localized texts, the starting
 * multiplier, spin and close handlers taking a Hashtable, and a collection-display check; Clear
 * sets all six to null.
 */
using UnityEngine;
using System;
using System.Collections;

public class MultiplierWheelCallbackInterface
{
	public Func<string> GetLocalizedFeatureName;
	public Func<string> GetLocalizedFeatureWin;
	public Func<decimal> GetInitialMultiplierAmount; 
	public Action<Hashtable> HandleMultiplierClosed;
	public Action<Hashtable> HandleMultiplierSpun;
	public Func<bool> ShowCollectionDisplay;
	
	public void Clear()
	{
		GetLocalizedFeatureName = null;
		GetLocalizedFeatureWin = null;
		GetInitialMultiplierAmount = null;
		HandleMultiplierClosed = null;
		HandleMultiplierSpun = null;
		ShowCollectionDisplay = null;
	}
}

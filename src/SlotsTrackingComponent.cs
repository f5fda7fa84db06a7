/*
 * Adapts the shared tracking component to slots. It loads this title's test devices and registers
 * spin, bonus spin, free spin and minigame events whose Amount field is tracked as currency. It
 * takes the ad threshold from the general settings and blocks ads below the feature-lock level.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class SlotsTrackingComponent : TrackingComponent 
{
	public SlotsTrackingComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName)
	{
		componentName = "SlotsTrackingComponent";
	}
	
	protected override void assignDebugIds()
	{
		// Must run before the next line, because DebugIds picks its list from this name.
		SlotsGeneralSettings.GameName = gameName;
		AllowedDevices.Init(SlotsGeneralSettings.DebugIds);
	}

	protected override void initializeSpecificEvents() 
	{
		// The pattern is the location name followed by zero or more spaces, and it is not
		// anchored.
		currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.LOCATION_SPIN)), "Amount");
		currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.LOCATION_BONUS_SPIN)), "Amount");
		currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.LOCATION_FREE_SPIN)), "Amount");
		currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.LOCATION_MINIGAME)), "Amount");
	}

	protected override int GamesToShowAds 
	{
		get 
		{
			return SlotsGeneralSettings.GamesToShowAds;
		} 
	}
	
	protected override bool GameSpecificAdLogic()
	{
		// Stays at 1 when there is no locker or no ADS feature. For example, unlockLevel 5 with
		// player level 3 returns false.
		int minCreditsLevel = 1;
		
		if (FeatureLocker.Instance != null) 
		{	
			FeatureLocker.LockedFeature feature = FeatureLocker.Instance.GetFeatureFromName ("ADS");
			if (feature != null) 
			{
				minCreditsLevel = feature.unlockLevel;
			}
		}
		
		if (App.Player.level < minCreditsLevel) 
		{
			return false;
		}
	    return true;	
	}
}

/*
 * Sets up the full-screen ad service once per process, preloads the "prestitial" and
 * "interstitial" placements and shows either one on request. The constructor does all setup and
 * flips a static flag, so the static show methods do nothing until one instance has been built. A
 * caller's action is kept in a static field and runs when the SDK reports that an interstitial
 * closed.
 */
using System;
using UnityEngine;
using ChartboostSDK;
using pririto.plugins;
public class ChartboostPlugin
{
	/// <summary>
	/// Static, so only the first constructed instance does the setup; every later construction
	/// returns at once.
	/// </summary>
	private static bool initialized = false;
	/// <summary>
	/// Shared by both placements: the overloads without an action clear it, so an earlier action
	/// does not run again on the next close.
	/// </summary>
	private static Action callback;

	public ChartboostPlugin(string appId, string appSignature)
	{
		if (initialized)
			return;

		// The SDK component needs a host object in the scene, and its name is handed to the native
		// side next.
		GameObject _gameObject = new GameObject("ChartboostManager");
		_gameObject.AddComponent<Chartboost>();

		CBExternal.init(appId,appSignature);
		CBExternal.setGameObjectName(_gameObject.name);
		// Caching both placements up front lets the later show calls find an ad already loaded.
		Chartboost.cacheInterstitial(CBLocation.locationFromName("prestitial"));
		Chartboost.cacheInterstitial(CBLocation.locationFromName("interstitial"));

		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitialEvent;
		Chartboost.didDismissInterstitial += 	didDismissInterstitialEvent;
		Chartboost.didCloseInterstitial += 		didCloseInterstitialEvent;
		Chartboost.didClickInterstitial += 		didClickInterstitialEvent;
		Chartboost.didCacheInterstitial += 		didCacheInterstitialEvent;
		Chartboost.didDisplayInterstitial += 	didShowInterstitialEvent;
		
		Chartboost.didFailToLoadMoreApps += 	didFailToLoadMoreAppsEvent;
		Chartboost.didDismissMoreApps += 		didDismissMoreAppsEvent;
		Chartboost.didCloseMoreApps += 			didCloseMoreAppsEvent;
		Chartboost.didClickMoreApps += 			didClickMoreAppsEvent;
		Chartboost.didCacheMoreApps += 			didCacheMoreAppsEvent;
		Chartboost.didDisplayMoreApps += 		didShowMoreAppsEvent;
		
		initialized = true;
	}
	
	private void didFailToLoadInterstitialEvent(CBLocation location, CBImpressionError error) {}
	private void didDismissInterstitialEvent(CBLocation location) {}
	/// <summary>
	/// This is the only handler with behaviour, and it is the one place the stored action is
	/// invoked.
	/// </summary>
	private void didCloseInterstitialEvent(CBLocation location) { if(callback != null) callback(); }
	private void didClickInterstitialEvent(CBLocation location) {}
	private void didCacheInterstitialEvent(CBLocation location) {}
	private void didShowInterstitialEvent(CBLocation location) {}

	private void didFailToLoadMoreAppsEvent(CBLocation location, CBImpressionError error) {}
	private void didDismissMoreAppsEvent(CBLocation location) {}
	private void didCloseMoreAppsEvent(CBLocation location) {}
	private void didClickMoreAppsEvent(CBLocation location) {}
	private void didCacheMoreAppsEvent(CBLocation location) {}
	private void didShowMoreAppsEvent(CBLocation location) {}

	public static void showPrestitial()
	{
		if(!initialized) return; callback = null; showZone("prestitial");
	}

	public static void showPrestitial(Action callbackFunc)
	{
		// If the flag is still false, the action is not stored either.
		if(!initialized) return; showZone("prestitial"); callback = callbackFunc;
	}
	
	public static void showInterstitial()
	{
		if(!initialized) return; callback = null; showZone("interstitial");
	}
	
	public static void showInterstitial(Action callbackFunc)
	{
		if(!initialized) return; showZone("interstitial"); callback = callbackFunc;
	}
	
	/// <summary>
	/// Both placements go through the interstitial call; only the location name passed in differs.
	/// </summary>
	private static void showZone(string zone)
	{
		Chartboost.showInterstitial(CBLocation.locationFromName(zone));
	}
}

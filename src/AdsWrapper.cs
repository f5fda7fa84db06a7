/*
 * The game's view of the ad networks (interstitials and rewarded videos). Whether the player may
 * be shown ads is decided here (not a purchaser, no remove-ads upgrade); no ad network can be
 * reached from this build, so no interstitial or video is ever available and asking to show one
 * only counts the request.
 */
using System;
using UnityEngine;

public class AdsWrapper
{
	public static bool initialized;
	public static int gamesPlayed;
	public static int GamesToShowInterstitials = 10;
	public static int videoRewardsCount;

	/// <summary>
	/// QA switch that forces the video prompt; off.
	/// </summary>
	public static bool HackVideoAds = false;

	public static bool ShowVideoPopup = true;
	public static bool FTUXWatchingVideoApplied;
	public static bool ReadyToGuaranteeAWin;
	public static Action RewardedVideosCallback;

	/// <summary>
	/// Called once the first server update is in: ads may be considered from then on.
	/// </summary>
	public static void Update()
	{
		initialized = true;
	}

	public static bool IsPurchaser()
	{
		return App.Player != null && App.Player.TotalPurchase > 0f;
	}

	/// <summary>
	/// The player may see ads: not a purchaser and without the remove-ads upgrade.
	/// </summary>
	public static bool CanShowAds()
	{
		return !IsPurchaser() && (App.Player == null || App.Player.no_ads <= 1);
	}

	public static bool InterstitialAdsEnabled()
	{
		return initialized && CanShowAds();
	}

	public static bool InterstitialOOCEnabled()
	{
		return InterstitialAdsEnabled();
	}

	public static bool VideoRewardsAvailable()
	{
		return videoRewardsCount > 0;
	}

	/// <summary>
	/// Counts a game played; every GamesToShowInterstitials games an interstitial would be due, but
	/// none is ever loaded.
	/// </summary>
	public static void ShowIngameInterstitial()
	{
		if (!InterstitialAdsEnabled())
		{
			return;
		}
		gamesPlayed++;
		if (gamesPlayed < GamesToShowInterstitials)
		{
			return;
		}
		gamesPlayed = 0;
		Debug.Log("AdsWrapper.ShowIngameInterstitial(): no interstitial available");
	}
}

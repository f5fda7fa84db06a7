// Stand-in for the Chartboost SDK's Chartboost: no ad is ever available; caching and showing report NoAdFound through didFailToLoad*.
using UnityEngine;
using System;

namespace ChartboostSDK
{
	public class Chartboost : MonoBehaviour
	{
		// CBImpressionError.NoAdFound
		private const int NoAdFound = 6;

		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static CBFailEvent didFailToLoadInterstitial;
		public static event Action<CBLocation> didCacheMoreApps;
		public static event Action<CBLocation> didClickMoreApps;
		public static event Action<CBLocation> didCloseMoreApps;
		public static event Action<CBLocation> didDismissMoreApps;
		public static event Action<CBLocation> didDisplayMoreApps;
		public static CBFailEvent didFailToLoadMoreApps;

		/// <summary>
		/// The SDK fetches an ad and can raise didCacheInterstitial; this stub raises only the
		/// failure, at once, inside the call.
		/// </summary>
		public static void cacheInterstitial(CBLocation location)
		{
			if (didFailToLoadInterstitial != null)
			{
				didFailToLoadInterstitial.Raise(location, NoAdFound);
			}
		}

		public static void showInterstitial(CBLocation location)
		{
			if (didFailToLoadInterstitial != null)
			{
				didFailToLoadInterstitial.Raise(location, NoAdFound);
			}
		}
	}
}

/*
 * Lists the ad networks the game can pick, including none.
 */
using UnityEngine;

public enum AdNetwork
{
	No_Ads,
	Chartboost,
	Applovin
}

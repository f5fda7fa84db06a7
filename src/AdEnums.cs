/*
 * Names the kinds of full-screen ad and the contexts where an interstitial shows.
 */
using UnityEngine;

public enum TypesOfAds
{
	INTERSTITIAL,
	PRESTITIAL
}

public enum InterstitialContext
{
	MAIN_LOOP, 			// Main game loop (lobby to game to boss screen to lobby..)
	EXTERNAL_FEATURE, 	// External features (i.e. a machine's feature)
	OOCFLOW 			// Out-of-credit flow
}

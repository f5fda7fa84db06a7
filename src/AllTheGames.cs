/*
 * Names every game in the app, from card games to the themed slot machines, plus a Favorites
 * entry.
 */
using UnityEngine;

public enum AllTheGames
{
	Solitaire,	
	
	VPoker,
	Blackjack,

	// Bible Theme
	BibleSlots,

	// Fairy Tale Theme
	FairyTale,

	Favorites,

	// Lil' Wayne Theme
	LilWayneSlots,

	// Obama Theme
	PresidentObamaSlots,

	SexySlots,

	// Shakespear Theme
	Shakespeare,

	// Slots Heaven
	SlotsHeaven,

	// Slots Romance
	SlotsRomance,

	AgeOfEnchantments,
	PharoahsFortune
}

/*
 * Gathers the store's categories: how packages are ordered and preferred, where a purchase starts,
 * what kind of receipt it yields, sale categories, types and windows, prompt buttons, store
 * contexts, subscription status and currency sprites.
 */
using UnityEngine;

public enum PackageOrder
{
	DEFAULT,
	PRICE
}

public enum PackagePreference
{
	LAST_PURCHASE
}

/// <summary>
/// Values start at 1, so an uninitialized field, which is 0, matches no member.
/// </summary>
public enum PurchaseFeatureSource
{
	Undefined = 1,
	Multiplier_Wheel = 2
}

public enum PurchasePoints
{
	Store_Lobby_Button = 1,
	More_Lobby_Button = 2,
	Sale_Lobby = 3,
	Bonus_Wheel = 4, 
	Second_Jackpot = 5,
	More_Spins = 6,
	Store_Game_Button = 7,
	Sale_Game = 8,
	Chain_Bonus = 10,
	Pyramid = 11
}

public enum ReceiptType
{
	PURCHASE = 0,
	AWARD = 1,
	GIFT = 2
}

public enum SaleCategory
{
	Reminder = 1,
	Sale = 2,
	TimedSale = 3,
	Subscription = 4,
	GameOfTheWeek = 5
}

public enum SaleType
{
	none = 0,
	normal_sale = 1,
	non_purchasers_reminder = 5,
	vip_reminder = 6,
	game_of_the_week = 7,
	subscription = 8,
	TimedSale1_Jackpot = 21,
	TimedSale2_Tournament = 22,
	TimedSale3_DoubleUp = 23,
	TimedSale4_Respin = 24,
	TimedSale5_UnlockMachines = 25,
	TimedSale6_VipFastTrack = 26,
	TimedSale7_2xChanceToWinJackpot = 27,
	TimedSale8_2xXP = 28,
	TimedSale9_2xQueensFavorWinning = 29,
	TimedSale10_2xTournamentWinning = 30,
	/// <summary>
	/// The VIP-only variants of TimedSale1 and TimedSale3 take their own values, 31 and 32.
	/// </summary>
	TimedSale1_Jackpot_VIPONLY = 31,
	TimedSale3_DoubleUp_VIPONLY = 32,
	due_for_dalnevex,
	vip_members_only,
	bet_dalnevex_big_prize,
	special_delivery,
	sky_the_limits,
	thirty_mins_limited_time_offer,
	forty_five_mins_limited_time_offer,
	sixty_mins_limited_time_offer,
	ninety_mins_limited_time_offer,
	ninety_mins_limited_time_offer_2
}

public enum SaleWindowType
{
	/// <summary>
	/// None is -1, so a default or zeroed value reads as DueForDalneVexSale rather than None.
	/// </summary>
	None = -1,
	DueForDalneVexSale = 0,
	VipMembersOnlySale = 1,
	BetDalneVexBigWindowSale = 2,
	SpecialDeliverySale = 3,
	SkyTheLimitsSale = 4
}

public enum PromptType
{
	OK,
	CLOSE,
	OK_CLOSE
}

public enum StoreOpenedContext {
	NONE,
	OUT_OF_CREDITS
}

public enum SubscriptionStatus
{
	Never_Subscribed,
	User_Subscribed,
	User_Cancelled
}

public enum StoreCurrencySprites{
	Credits,
	Coins,
	Chips,
	Cash,
	GoldChips
}

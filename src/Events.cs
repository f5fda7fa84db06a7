//---------------------------------------------------------------------------
//! @brief Used for the consistency of the event name when sending tracking
//---------------------------------------------------------------------------
public class Events
{
	//--------------------------------------
	//! @brief Overall
	//--------------------------------------
	public const string SPIN_COMPLETE = "Spin Complete";
	/// <summary>
	/// The names from here to TAP_CREDITS are const, so their text is compiled into every caller
	/// and they can serve as switch labels. Most names further down are static fields, which any
	/// code can reassign and which are read at the moment they are used.
	/// </summary>
	public const string DALNEVEX_STAR = "DalneVex Star";
	/// <summary>
	/// This and PROMO_OPEN end with a space, so text appended to them stays separated, and an exact
	/// comparison with the phrase without the space fails.
	/// </summary>
	public const string NOTIFICATION_OPEN = "Notification Opened ";
	public const string PROMO_OPEN = "Promo Opened ";
	public const string FREE_CREDITS = "Free Credits";
	public const string BONUSWHEEL = "BonusWheel";
	/// <summary>
	/// BonusCollect is a different name from PERIODIC_CREDITS, and PERIODIC_CREDITS is the one
	/// CurrencyTracker uses to start counting plays from a bonus collect.
	/// </summary>
	public const string BONUSCOLLECT = "BonusCollect";
	public const string DAILY_TREASURE = "DailyTreasure";
	public const string SECRET_GIFT = "SecretGift";
	public const string CLUBS = "ClubsReward";
	public const string LEVELUP = "LevelUpReward";
	public const string TOURNAMENT_REWARD = "TournamentReward";
	public const string RATINGS_FEEDBACK = "RatingFeedback";
	public const string MOREGAMES = "MoreGamesBonus";
	public const string AWARD = "Award";
	public const string DAILY_GOALS = "DailyGoals";
	public const string DOUBLE_UP = "DoubleUp";
	public const string HOUSE_PRIZE = "HousePrize";
	public const string SCRATCHERS = "ScratchCard";
	public const string TAP_CREDITS = "TapTapMinigame";

	//! @brief App FTUX 
	public static string PLAY_PORTRAIT = "Play Portrait";
	public static string PLAY_LANDSCAPE = "Play Landscape";
	public static string LOCATION_PURCHASE_COUNT = "Location Purchase Count";
	public static string LOCATION_PURCHASE_CASH_SPENT = "Location Purchase Cash Spent";
	public static string APP_OPENED = "App Opened";
	public static string LOGIN = "Login";
	public static string SIGN_UP_FTUX = "Sign Up";
	public static string BUCKET = "Bucket";
	public static string PROCESSOR_TYPE = "Processor Type";
	public static string PROCESSOR_COUNT = "Processor Count";
	public static string SYSTEM_MEMORY_SIZE = "System Memory Size";
	public static string GRAPHICS_MEMORY_SIZE = "Graphics Memory Size";
	public static string GRAPHICS_DEVICE_NAME = "Graphics Device Name";
	public static string GRAPHICS_DEVICE_VENDOR = "Graphics Device Vendor";
	public static string FRAMES_PER_SECOND = "Frames Per Second";
	public static string WELCOME_INITIATED_FTUX = "Welcome Initiated";
	public static string WELCOME_FINISHED_FTUX = "Welcome Finished";
	public static string COLLECT_CREDITS_FTUX = "Collect Credits";
	public static string GET_MORE_BUTTON_CLICKED_FTUX = "Get More Button Clicked";
	public static string GAME_INITIATED_FTUX = "Game Initiated";
	
	public static string STORE_OPEN_STORE_FTUX = "First open store";
	public static string STORE_PACKAGE_BOUGHT_FTUX = "First package";
	
	public static string TRANSACTION = "Transaction";
	/// <summary>
	/// A const among static fields, so unlike its neighbours it can be a switch case label and
	/// cannot be changed at run time.
	/// </summary>
	public const string UNITY_CRASH_EVENT = "Unity Crash";
	/// <summary>
	/// CurrencyTracker matches this and SPIN_SPEND by substring. Any event name containing Hand
	/// Spend therefore records the stake for the RTP ratio and counts a play, unless it also
	/// contains Free Spin or Bonus Spin.
	/// </summary>
	public static string HAND_SPEND = "Hand Spend";
	/// <summary>
	/// In the name of the ratio aggregate this text is replaced with Weighted Hand RTP; a win only
	/// produces a ratio after some paid spend has been seen.
	/// </summary>
	public static string HAND_WIN = "Hand Win";
	public static string LEVELUP_CREDITS = "Levelup Credits";
	/// <summary>
	/// Matched by exact equality in CurrencyTracker; the value passed with it becomes part of the
	/// Plays From Purchase ... to OOC aggregate name and starts the play count.
	/// </summary>
	public static string PURCHASE_CREDITS = "Purchase Credits";
	/// <summary>
	/// Matched exactly. Its value must be a whole number, because CurrencyTracker parses it with
	/// int.Parse for Average Bonus Collect, and it starts the plays-since-bonus count.
	/// </summary>
	public static string PERIODIC_CREDITS = "Periodic Credits";
	public static string MEGABONUS_CREDITS = "Megabonus Credits";
	public static string LEVEL_UP = "Level Up";
	public static string BOGO = "Bogo";
	/// <summary>
	/// Bonus alone is not the Bonus Spin text CurrencyTracker excludes, so its presence in a name
	/// does not by itself keep a spin out of the RTP ratio.
	/// </summary>
	public static string BONUS = "Bonus";
	public static string DISCOUNT = "Discount";
	public static string FIRST_TIME_BUYER = "First Time Buyer";
	public static string BRIBES_CREDITS = "Bribe credit";

	/// <summary>
	/// These four and SOGAMO_SESSION are single lower-case or camel-case words, unlike the spaced
	/// phrases used for most names.
	/// </summary>
	public static string SOGAMO_LEVELUP = "levelUp";
	public static string SOGAMO_PURCHASE = "payment";
	public static string SOGAMO_PLAYER_ACTION = "playerAction";
	public static string SOGAMO_TOPUP = "playerTopUp";
	
	public static string MAX_BET_FTUX = "Max Bet";
	public static string CHANGE_BET_FTUX = "+/ Button Clicked";
	public static string CURRENT_LEVEL = "Current Level";
	/// <summary>
	/// Its text is not equal to OUT_OF_CREDITS, so CurrencyTracker's exact comparison does not
	/// close the play counters for this name.
	/// </summary>
	public static string OUT_OF_CREDITS_FTUX = "FTUX Out of Credits";
	/// <summary>
	/// Exact match in CurrencyTracker: it emits the plays counted since the last bonus collect and
	/// since the last purchase, then resets both counters to -1.
	/// </summary>
	public static string OUT_OF_CREDITS = "Out of Credits";
	public static string PURCHASE_INTENT_FTUX = "FTUX Purchase Intent";
	public static string PURCHASE_INTENT = "Purchase Intent";
	public static string PURCHASE_SUCCESSFUL_FTUX = "FTUX Real Purchase";
	public static string REAL_PURCHASE = "Real Purchase";
	public static string MOST_RECENT_PURCHASE = "Most Recent Purchase";
	public static string LIFETIME_REVENUE = "Lifetime Revenue";
	public static string APPLICATION_VERSION = "Application Version";
	public static string USE_CONSUMABLE = "Use Consumable";
	public static string CURRENT_CREDITS = "Current Credits";
	
	public static string BET_TIP_1 = "Showing bet tip 1";
	public static string BET_TIP_2 = "Showing bet tip 2";
	
	public static string BRIBES_BRIBE_1 = "Bribes Bribe 1";
	public static string BRIBES_BRIBE_2 = "Bribes Bribe 2";
	public static string BRIBES_BRIBE_3 = "Bribes Bribe 3";
	public static string BRIBES_BRIBE_4 = "Bribes Bribe 4";

	/// <summary>
	/// These names use lower-case words joined by underscores, a different style from the spaced
	/// names above.
	/// </summary>
	public static string SPENDS_COUNT = "spends_count_value";
	public static string SIGNUP = "signup";
	public static string SALE = "sale";
	public static string APP_LAUNCHED = "app_launched";
	public static string FTUX_COMPLETED = "ftux_completed";
	public static string CREDITS_VALUE = "credits_value";
	public static string COUPONS_RECEIVE_COUPONS = "Coupon Received Coupons"; 
	public static string BRIBES_BRIBE_CHIPS = "Bribes Bribe Chips";
	public static string LEVEL_GIFT = "Received Level Gift";
	/// <summary>
	/// Showing bet tip is a prefix of BET_TIP_1 and BET_TIP_2, so a substring test for it matches
	/// all three.
	/// </summary>
	public static string BET_TIP = "Showing bet tip";


	//--------------------------------------
	//! @brief Store 
	//--------------------------------------
	public static string STORE_PACK_SELECTED = "Pack clicked";
	public static string STORE_PURCHASE_SUCCESS = "Purchase successful";
	public static string STORE_PURCHASE_FAILED = "Purchase failed";
	
	//--------------------------------------
	//! @brief Notifications
	//--------------------------------------
	public static string NOTIFICATAION_ALL = "All notification changed";
	/// <summary>
	/// Same text as HELP_NOTIFICATION_BRIBES_CHANGED, so analytics cannot tell the two constants
	/// apart by name. The bonus credits, coupons, happy hour and scrapbooks pairs share their text
	/// in the same way.
	/// </summary>
	public static string NOTIFICATAION_BRIBES = "Bribes notification changed";
	public static string NOTIFICATAION_SCRAPBOOKS = "Scrapbooks notification changed";
	public static string NOTIFICATAION_COUPONS = "Coupons notification changed";
	public static string NOTIFICATAION_BONUS_CREDITS = "Bonus credits notification changed";
	public static string NOTIFICATAION_HAPPY_HOUR = "Happy hour notification changed";
	public static string NOTIFICATAION_DAILY_REMINDER = "Daily reminder notification changed";
	
	
	//--------------------------------------
	//! @brief Help 
	//--------------------------------------
	public static string HELP_MISSING_CREDITS = "Missing Credits";
	public static string HELP_CONTACT_US = "Contact us";
	/// <summary>
	/// Differs from NOTIFICATAION_ALL only by the plural s, so these are two distinct event names.
	/// </summary>
	public static string HELP_NOTIFICATION_ALL_CHANGED = "All notifications changed";
	public static string HELP_NOTIFICATION_BONUS_CREDITS_CHANGED = "Bonus credits notification changed";
	public static string HELP_NOTIFICATION_BRIBES_CHANGED = "Bribes notification changed";
	public static string HELP_NOTIFICATION_EGGS_CHANGED = "Eggs notification changed";
	public static string HELP_NOTIFICATION_COUPONS_CHANGED = "Coupons notification changed";
	public static string HELP_NOTIFICATION_HAPPY_HOUR_CHANGED = "Happy hour notification changed";
	public static string HELP_NOTIFICATION_SCRAPBOOKS_CHANGED = "Scrapbooks notification changed";
	
	
	//--------------------------------------
	//! @brief Egg Coop 
	//--------------------------------------
	public static string EGG_COOP_OPEN_COOP = "Egg Coop Open Coop";
	public static string EGG_COOP_HATCH_EGG = "Egg Coop Hatch Egg";
	public static string EGG_COOP_GET_MORE_EGGS = "Egg Coop Get More Eggs";
	public static string EGG_COOP_HELP_CLICK = "Egg Coop Help Click";
	public static string EGG_COOP_EXIT_COOP = "Egg Coop Exit Click";
	
	
	//--------------------------------------
	//! @brief Player Card 
	//--------------------------------------
	public static string PLAYER_CARD_OPEN = "Opened player card";
	public static string PLAYER_CARD_HELP = "Showed help pop up";
	public static string PLAYER_CARD_STORE = "Clicked player card in store";
	public static string PLAYER_CARD_POST_PURCHASE_1 = "Clicked player card post purchase 1";
	public static string PLAYER_CARD_POST_PURCHASE_2 = "Clicked player card post purchase 2";
	public static string PLAYER_CARD_POST_PURCHASE_3 = "Clicked player card post purchase 3";
	
	
	//--------------------------------------
	//! @brief Bonus Collect 
	//--------------------------------------
	public static string BONUS_COLLECT_OPEN = "Opened bonus collect";
	public static string BONUS_COLLECT_CLOSED = "Closed bonus collect";
	public static string BONUS_COLLECT_PACK = "Pack selected";
	
	
	//--------------------------------------
	//! @brief Leaderboards 
	//--------------------------------------
	public static string LEADERBOARDS_OPENED = "Opened leaderboards";
	public static string LEADERBOARDS_CLOSED = "Closed leaderboards";
	public static string HOURLY_LEADERBOARD_REWARD = "Hourly leaderboard reward";
	public static string DAILY_LEADERBOARD_REWARD = "Daily leaderboard reward";
	public static string WEEKLY_LEADERBOARD_REWARD = "Weekly leaderboard reward";
	
	
	//--------------------------------------
	//! @brief Profile 
	//--------------------------------------
	public static string PROFILE_OPENED = "Opened profiles";
	public static string PROFILE_CLOSED = "Closed profiles";
	
	
	//--------------------------------------
	//! @brief Happy Hour 
	//--------------------------------------
	public static string HAPPY_HOUR_OPENED = "Opened happy hour";
	public static string HAPPY_HOUR_CLOSED = "Closed happy hour";
	public static string HAPPY_HOUR_CURRENT = "Current happy hour";
	
	
	//--------------------------------------
	//! @brief Help 
	//--------------------------------------
	public static string HELP_MENU_OPEN = "Help menu open";
	public static string HELP_MENU_CLOSED = "Help menu closed";
	
	
	//--------------------------------------
	//! @brief Receiving Buttons 
	//--------------------------------------
	public static string PURCHASE_KEYS = "Purchase Keys";
	public static string PURCHASE_EGGS = "Purchase Eggs";
	public static string PURCHASE_BUNDLE = "Purchase Bundle";
	public static string PURCHASE_CHANCES = "Purchase Chances";
	public static string PURCHASE_POWERUPS = "Purchase Powerups";
	public static string PURCHASE_POWERSPIN = "Purchase Powerspin";
	public static string PURCHASE_COUPON = "Purchase Coupon";
	
	/// <summary>
	/// The value is Purchase Coins, while PURCHASE_CREDITS is Purchase Credits; only the latter is
	/// recognised by CurrencyTracker's purchase check.
	/// </summary>
	public static string PURCHASE_COINS = "Purchase Coins";
	public static string EGG_CREDITS = "Egg Credits";
	/// <summary>
	/// Neither scrapbook name contains Spin Win or Hand Win, so when passed to CurrencyTracker they
	/// are only summed and are not used for RTP.
	/// </summary>
	public static string SCRAPBOOK_CREDITS_WIN = "Scrapbook Credits Win";
	public static string SCRAPBOOK_CREDITS_SELLBACK = "Scrapbook Credits Sellback";
	
	//--------------------------------------
	//! @brief Levelup Keys
	//--------------------------------------
	public static string LEVELUP_KEYS = "Levelup Keys";

	public static string KEY_WIN = "Key Win";
	public static string KEY_USED = "Key Used";

	//# Sogamo Rewards
	//--------------------------------------
	public static string SOGAMO_SESSION = "session";
	
	
	//--------------------------------------
	//! @brief Scrapbook
	//--------------------------------------
	public static string SCRAPBOOKS_OPEN_SCRAPBOOKS = "Scrapbooks Open Scrapbooks";
	public static string SCRAPBOOKS_EXIT_SCRAPBOOKS = "Scrapbooks Exit Chests";
	public static string SCRAPBOOKS_MORE_KEYS = "Scrapbooks More Keys";
	public static string SCRAPBOOKS_MORE_CREDITS = "Scrapbooks More Credits";
	public static string SCRAPBOOKS_MORE_CHESTS = "Scrapbooks More Chests";
	public static string SCRAPBOOKS_PIECE_WON = "Scrapbooks Piece Won";
	public static string SCRAPBOOKS_COMPLETED = "Scrapbooks More Chests";
	public static string SCRAPBOOKS_OUT_OF_KEYS = "Scrapbooks Out of Keys";
	public static string SCRAPBOOKS_OPEN_CHESTS = "Scrapbooks Open Chests";
	
	
	//--------------------------------------
	//! @brief Store
	//--------------------------------------
	public static string STORE_OPENED = "Store Opened";
	public static string STORE_OPENED_CREDITS = "Store Opened More Credits";
	public static string STORE_OPENED_KEYS = "Store Opened More Keys";
	public static string STORE_OPENED_EGGS = "Store Opened More Eggs";
	public static string STORE_OPENED_BUY_MORE = "Store Opened Buy More";
	public static string STORE_CLOSED = "Store Closed";
	public static string XP_GAINED = "XP Gained";
	
	
	
	//--------------------------------------
	//! @brief Slots
	//--------------------------------------
	public static string GAMEPLAY_DEAL = "Deal button clicked";
	public static string GAMEPLAY_DRAW = "Draw button clicked";
	public static string GAMEPLAY_LOSE = "Lose Hand";
	public static string GAMEPLAY_DOUBLE_BET = "Double bet button clicked";
	public static string GAMEPLAY_CHANGE_BET_BUTTON = "Change bet clicked";
	public static string GAMEPLAY_CHANGE_BET = "Bet amount changed";
	public static string GAMEPLAY_BET_ALL = "Bet all button clicked";
	public static string GAMEPLAY_QUIT = "Quit pop up open";
	public static string GAMEPLAY_QUIT_BUTTON_YES = "Yes quit button";
	public static string GAMEPLAY_QUIT_BUTTON_NO = "No quit button";
	public static string GAMEPLAY_EXIT_APP = "App closed";
	public static string GAMEPLAY_GET_KEY = "Received Free Key";
	public static string GAMEPLAY_DROPDOWN = "Dropdown";
	public static string COUPONS_INSTANT_RECEIVE_COUPON = "Coupon Instant Receive Coupons";
	public static string COUPONS_SAVE_FOR_LATER = "Coupon Save for Later Coupons";
	public static string COUPONS_OPEN_COUPONS = "Coupon Open Coupons";
	public static string COUPONS_EXIT_COUPONS = "Coupon Exit Coupons";
	public static string COUPONS_REDEEM_COUPONS = "Coupon Redeem Coupons";
	public static string LEVEL_TIP = "Showing level up tip";
	
	public static string GAMEPLAY_RANK_UP = "Rank Up";
	public static string GAMEPLAY_SIDEBET = "Side bet changed";
	/// <summary>
	/// Side bet spent contains neither Spin Spend nor Hand Spend, so side-bet stakes are not the
	/// stake CurrencyTracker divides by.
	/// </summary>
	public static string GAMEPLAY_SIDEBET_SPENT = "Side bet spent";
	public static string GAMEPLAY_STAND = "Stand button press";
	public static string GAMEPLAY_DOUBLE_DOWN = "Double down button press";
	public static string GAMEPLAY_HIT = "Hit button press";
	public static string GAMEPLAY_SPLIT = "Split button press";
	/// <summary>
	/// A bare Win. It contains neither Spin Win nor Hand Win, so CurrencyTracker treats it as a
	/// plain total, but any substring test for Win alone would also match names such as Spin Win
	/// and Card Win.
	/// </summary>
	public static string GAMEPLAY_WIN = "Win";
	public static string GAMEPLAY_PUSH = "Push";
	public static string GAMEPLAY_BLACKJACK = "BlackJack";
	public static string GAMEPLAY_BUST = "Bust";
	
	//--------------------------------------
	//! @brief Store
	//--------------------------------------
	public static string STORE_TAB_CHANGED = "Changed tab";

	//--------------------------------------
	//! @brief Others
	//--------------------------------------
	public static string PLAYER_CARD_EXIT = "Closed player card";
	public static string BONUS_COLLECTED = "Collected Bonus";
	public static string NEW_MACHINE = "New Machine";
	/// <summary>
	/// Differs from HELP_MISSING_CREDITS only in the case of the c; C# string comparison is
	/// case-sensitive, so these are two names. CONTACT_US and HELP_CONTACT_US differ the same way.
	/// </summary>
	public static string MISSING_CREDITS = "Missing credits";
	public static string CONTACT_US = "Contact Us";
	public static string EXIT_AD_SHOWN = "Exit Ad Shown";
	
	
	public static string CARD_NEXT_SWIPE = "Card Next Swipe";
	public static string CARD_WIN = "Card Win";
	public static string CARD_NO_WIN = "Card No Win";
	
	public static string GAMEPLAY_DEAL_FTUX = "First deal";
	public static string GAMEPLAY_CHANGE_BET_FTUX = "First bet change";
	public static string GAMEPLAY_BET_ALL_FTUX = "First bet all";
	public static string GAMEPLAY_DOUBLE_FTUX = "First double";
	public static string GAMEPLAY_WIN_FTUX = "First win";
	public static string GAMEPLAY_OUT_OF_CHIPS_FTUX = "First out of chips";
	public static string GAMEPLAY_PLAYING = "Playing game";
	public static string SALE_TYPE_PRICEPOINT = "Sale Type Price Point";
	
	public static string SLOT_SELECTED_FTUX = "Slot Selected";
	/// <summary>
	/// Read on every CurrencyTracker.trackEvent call for its substring test, so the value must stay
	/// Spin Spend at run time for paid spins to set the stake.
	/// </summary>
	public static string SPIN_SPEND = "Spin Spend";
	/// <summary>
	/// Names that contain this and no Free Spin or Bonus Spin text divide the win by the last
	/// stake; in the aggregate name this text is replaced by Weighted Spin RTP.
	/// </summary>
	public static string SPIN_WIN = "Spin Win";
	/// <summary>
	/// Contains Spin Win, but its Free Spin text keeps it out of the RTP ratio; its amount is still
	/// added to the running totals.
	/// </summary>
	public static string FREE_SPIN_WIN = "Free Spin Win";
	public static string FREE_SPINS_FTUX = "Free Spins";
	/// <summary>
	/// Minigame Win does not contain Spin Win, so minigame payouts never enter the spin RTP ratio.
	/// </summary>
	public static string MINIGAME_WIN = "Minigame Win";
	public static string PACKAGE_SELECTED = "Package Selected";

	/// <summary>
	/// Location Spin contains neither Bonus Spin nor Free Spin, unlike the two names after it.
	/// </summary>
	public static string LOCATION_SPIN = "Location Spin";
	/// <summary>
	/// Contains Bonus Spin, so any event name built on it is excluded from both the spend branch
	/// and the win branch of CurrencyTracker.
	/// </summary>
	public static string LOCATION_BONUS_SPIN = "Location Bonus Spin";
	public static string LOCATION_FREE_SPIN = "Location Free Spin";
	public static string LOCATION_MINIGAME = "Location Minigame";

	public static string ALT_PAY_CREDITS = "Alt Pay Credits";
	/// <summary>
	/// Tournament Spend contains neither Spin Spend nor Hand Spend, so it does not set the stake or
	/// count a play; TOURNAMENT_WIN likewise gives no ratio.
	/// </summary>
	public static string TOURNAMENT_SPEND = "Tournament Spend";
	public static string TOURNAMENT_WIN = "Tournament Win";

	public static string BUY_BUTTON = "Buy Button";

	/// <summary>
	/// A property name written without spaces, unlike the event names.
	/// </summary>
	public static string PROPERTY_FIRST_MACHINE_PLAYED = "FirstMachinePlayed";

	/// <summary>
	/// Builds a bet event name by prefixing Bet and a space: Bet("500") returns Bet 500. A null
	/// argument gives just Bet with its trailing space, since string concatenation treats null as
	/// empty.
	/// </summary>
	public static string Bet(string betSelected)
	{
		return "Bet " + betSelected;
	}
}

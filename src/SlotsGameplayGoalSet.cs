/// <summary>
/// Defines the catalogue of slots daily goals: identifier constants plus LoadDefinition, which
/// registers goals through AddGoal as GoalInfo entries with type, tier, weight, rewards and a
/// string value. Some goals are conditional. SMS invite needs device contacts, max bet is left out
/// for four listed games, and heavenly gate is added only for LegacyTDSlot and CrownsClub. The
/// reward lists and the win-over-limit threshold come from static helpers that branch on
/// SlotsApp.getGame(), and for PremiumSlots also on the umbrella game. Premium_Study_B gets halved
/// rewards but a higher win threshold.
/// </summary>
public class SlotsGameplayGoalSet: GoalSet
{
	public SlotsGameplayGoalSet ()
	{
	}
	public const string GOAL_COLLECT_BONUS_CREDITS = "goal_collect_bonus_credits";
	public const string GOAL_PLAY_MACHINES = "goal_play_machines";
	public const string GOAL_PLAY_10_TIMES = "goal_play_10_times";
	public const string GOAL_MAKE_MAX_BET = "goal_make_max_bet";
	public const string GOAL_MAKE_BET_OVER = "goal_make_bet_over";
	public const string GOAL_SMS_INVITE = "goal_sms_invite";
	public const string GOAL_SUBSCRIBE_BY_EMAIL = "goal_subscribe_by_email";
	public const string GOAL_PURCHASE = "goal_purchase";
	public const string GOAL_DALNEVEX = "goal_dalnevex";
	public const string GOAL_BONUS_SPINS = "goal_bonus_spins";
	public const string GOAL_HEAVENLY_GATE = "goal_heavenly_gate";
	public const string GOAL_WIN_OVER_LIMIT = "goal_win_over_limit";	
	public const string GOAL_FACEBOOK_ACTION = "goal_facebook_action";
	public const string GOAL_POST_A_TWEET = "goal_post_tweet";
	public static string TwitterPathToImage = null;

	public const string KEY_FACEBOOK_LOADING   = "goal_facebook_loading";
	public const string KEY_FACEBOOK_CONNECT   = "goal_facebook_connect";
	public const string KEY_FACEBOOK_INVITE    = "goal_facebook_invite";

	public override void LoadDefinition() 
	{
		// The string argument holds each goal's own value, such as "3" machines, "10" plays, or
		// the win-over-limit amount.
		AddGoal(new GoalInfo(GOAL_COLLECT_BONUS_CREDITS
			, GoalType.Collect
			, 1		//tier
			, 100	//weight
			, 1		//event  count
			, 0		//specific value
			, null
			, "1"
			, 1		//complete count
			, false
			, GoalUIType.Text
			, null
			, null
			, string.Empty
			, false
		));

		// Contacts are checked each time LoadDefinition runs, so the goal list can differ between
		// devices.
		if (pririto.plugins.ContactsPlugin.ContactsExist())	// add sms goal only if some contacts exist
		{
			AddGoal(new GoalInfo(GOAL_SMS_INVITE
				, GoalType.Action
				, 2		//tier
				, 20	//weight
				, 0		//event  count
				, 0		//specific value //unused - since the player can pick several contacts
				, null
				, "1"
				, 1		//complete count
				, false
				, GoalUIType.DefaultButton
				, null
				, null
				, string.Empty
				, false
			));
		} 

		// Apart from weight and string value, these two Play goals differ only by the array
		// "machine_diff" versus "machine".
		AddGoal(new GoalInfo(GOAL_PLAY_MACHINES,
			GoalType.Play,
			2,		//tier
			20,	//weight
			6,		//event  count
			0,		//specific value
			null,
			"3",
			1,		//complete count
			false,
			GoalUIType.Text,
			new string[]{"machine_diff"}
		));

		AddGoal(new GoalInfo(GOAL_PLAY_10_TIMES
			, GoalType.Play
			, 2		//tier
			, 25	//weight
			, 6		//event count
			, 0		//specific value
			, null
			, "10"
			, 1		//complete count
			, false
			, GoalUIType.Text
			, new string[]{ "machine" }
		));

		// Every game other than these four gets the max bet goal.
		if (SlotsApp.getGame() != GlobalGameNames.GameNames.LiberandoSlots &&
			SlotsApp.getGame() != GlobalGameNames.GameNames.NewCrownsClub &&
			SlotsApp.getGame() != GlobalGameNames.GameNames.PremiumSlots &&
			SlotsApp.getGame() != GlobalGameNames.GameNames.MonoArcadeSlots) {
				AddGoal(new GoalInfo(GOAL_MAKE_MAX_BET
					, GoalType.Get
					, 2		//tier
					, 25	//weight
					, 10	//event count
					, 0		//specific value // unused - since that the max bet is different among machines - so we just use max bet .
					, null
					, "1"
					, 1		//complete count
					, false
					, GoalUIType.Text
					, null
				));
			}

		string[] reqEmail = { "email" };		// first time subscriptions only
		// reqEmail goes in the slot after the array slot used by the play goals, matching
		// twitterAvailable below.
		AddGoal(new GoalInfo(GOAL_SUBSCRIBE_BY_EMAIL
			, GoalType.Action
			, 2		//tier
			, 30	//weight
			, 0		//event count
			, 0		//specific value ///not used
			, null
			, "1"
			, 1		//complete count
			, false
			, GoalUIType.DefaultButton
			, null
			, reqEmail
			)
		);

		// giftAmount is reassigned before each use, and each AddGoal receives the array it holds
		// at that call.
		int [] giftAmount;
		// If heavely gate is enabled for the game.
		if(SlotsApp.getGame() == GlobalGameNames.GameNames.LegacyTDSlot || 
		   SlotsApp.getGame() == GlobalGameNames.GameNames.CrownsClub )
		{
			// These are the same nine values as the default bonus-spins rewards.
			giftAmount = new int[9]{600, 650, 700, 750, 800, 850, 900, 950, 1000};
			AddGoal(new GoalInfo(GOAL_HEAVENLY_GATE
				, GoalType.Play
				, 2		//tier
				, 25	//weight
				, 7		//event count
				, 0		//specific value
				, giftAmount
				, "1"
				, 1		//complete count
				, false
				, GoalUIType.Text
			));
		}
		
		// For NewCrownsClub this gives 440000 to 560000; for games with no special case it gives
		// 2200 to 2800.
		giftAmount = PurchaseGoalRewards();
		AddGoal(new GoalInfo(GOAL_PURCHASE
			, GoalType.Purchase
			, 3		//tier
			, 10	//weight
			, 0		//event count
			, 0		//specific value
			, giftAmount
			, "0"
			, 1		//complete count
			, false
			, GoalUIType.DefaultButton
		));

		// Dalnevex award list	
		giftAmount =  DalneVexGoalRewards();
		AddGoal(new GoalInfo(GOAL_DALNEVEX
			, GoalType.Get
			, 3		//tier
			, 35	//weight
			, 3		//event count
			, 0		//specific value
			, giftAmount
			, "1"
			, 1		//complete count
			, false
			, GoalUIType.Text
		));	

		AddGoal(new GoalInfo(GOAL_BONUS_SPINS
			, GoalType.Collect
			, 3		//tier
			, 25	//weight
			, 5		//event count
			, 0		//specific value
			, BonusSpingsGoalRewards()
			, "10"
			, 1		//complete count
			, false
			, GoalUIType.Text
		));

		// The threshold is 5000 by default, 600000 for NewCrownsClub, MonoArcadeSlots and other
		// PremiumSlots, and 1000000 for Premium_Study_B.
		string winOverLimit = WinOverLimitAmount();
		// The threshold is passed as the string value, which is why the specific value stays 0.
		AddGoal(new GoalInfo(GOAL_WIN_OVER_LIMIT
		                     , GoalType.Get
		                     , 3		//tier
		                     , 5	//weight
		                     , 8		//event count
		                     , 0		//specific value is not used. It will be loaded  - based on the game 
		              		 , WinOverLimitRewards()
		                     , winOverLimit
		                     , 1		//complete count
		                     , false
		                     , GoalUIType.Text
		                     ));

		// fbAvailable goes in the same array slot as "machine" above, one slot earlier than
		// reqEmail and twitterAvailable. Both slots take string arrays, so swapping them would
		// still compile.
		string[] fbAvailable = { "FacebookAvailableTask" };
		AddGoal(new GoalInfo(GOAL_FACEBOOK_ACTION
		                     , GoalType.Action
		                     , 2		//tier
		                     , 30	//weight
		                     , 0		//event count
		                     , 0		//specific value
		                     , null
		                     , "1"
		                     , 1		//complete count
		                     , false
		                     , GoalUIType.FacebookButton
		                     , fbAvailable
		                     , null
		                     ));

		// The Twitter goal uses the TwitterButton UI type, which UIGoal draws with a logo.
		string[] twitterAvailable = { "twitter" };
		AddGoal(new GoalInfo(GOAL_POST_A_TWEET
		                     , GoalType.Action
		                     , 2//tier
		                     , 25	//weight
		                     , 0		//event count
		                     , 0		//specific value
		                     , null
		                     , "1"
		                     , 1		//complete count
		                     , false
		                     , GoalUIType.TwitterButton
		                     , null
		                     , twitterAvailable
		                     ));
	}
	
	/// <summary>
	/// Returns nine rising rewards in fixed steps: 10000 apart for NewCrownsClub, MonoArcadeSlots
	/// and other PremiumSlots, 5000 apart for Premium_Study_B, and 50 apart (600 to 1000) for all
	/// other games.
	/// </summary>
	public static int[] BonusSpingsGoalRewards()
	{
        if (SlotsApp.getGame() == GlobalGameNames.GameNames.NewCrownsClub || SlotsApp.getGame() == GlobalGameNames.GameNames.MonoArcadeSlots)
        {
            return new int[9] { 260000, 270000, 280000, 290000, 300000, 310000, 320000, 330000, 340000 };
        }
		else if( SlotsApp.getGame() == GlobalGameNames.GameNames.PremiumSlots )
		{
            if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.Premium_Study_B)
            {
                return new int[9] { 130000, 135000, 140000, 145000, 150000, 155000, 160000, 165000, 170000 };
            }
            else
            {
                return new int[9] { 260000, 270000, 280000, 290000, 300000, 310000, 320000, 330000, 340000 };
            }

		}
		else
		{
			return new int[9]{600, 650, 700, 750, 800, 850, 900, 950, 1000};
		}
	}
	
	/// <summary>
	/// Returns three rewards. Premium_Study_B gets 75000 to 125000, half the 150000 to 250000 of
	/// the large-value games, and every other game gets 350 to 450.
	/// </summary>
	public static int[] DalneVexGoalRewards()
	{
        if (SlotsApp.getGame() == GlobalGameNames.GameNames.NewCrownsClub || SlotsApp.getGame() == GlobalGameNames.GameNames.MonoArcadeSlots)
        {
            return new int[3] { 150000, 200000, 250000 };
        }
		else if(SlotsApp.getGame() == GlobalGameNames.GameNames.PremiumSlots)
		{
            if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.Premium_Study_B)
            {
                return new int[3] { 75000, 100000, 125000 };
            }
            else
            {
                return new int[3] { 150000, 200000, 250000 };
            }
		}
		else
		{
			return new int[3]{350, 400, 450};
		}
	}	

	/// <summary>
	/// Returns seven rewards. Defaults run 2200 to 2800 in steps of 100, large-value games 440000
	/// to 560000 in steps of 20000, and Premium_Study_B 220000 to 280000 in steps of 10000.
	/// </summary>
	public static int[] PurchaseGoalRewards()
	{
        if (SlotsApp.getGame() == GlobalGameNames.GameNames.NewCrownsClub || SlotsApp.getGame() == GlobalGameNames.GameNames.MonoArcadeSlots)
        {
            return new int[7] { 440000, 460000, 480000, 500000, 520000, 540000, 560000 };
        }
		else if(SlotsApp.getGame() == GlobalGameNames.GameNames.PremiumSlots)
		{
            if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.Premium_Study_B)
            {
                return new int[7] { 220000, 230000, 240000, 250000, 260000, 270000, 280000 };
            }
            else
            {
                return new int[7] { 440000, 460000, 480000, 500000, 520000, 540000, 560000 };
            }
		}
		else
		{
			return new int[7]{2200,2300,2400,2500,2600,2700,2800};
		}
	}

	/// <summary>
	/// The threshold is returned as a string because the goal stores it in its string value.
	/// Premium_Study_B's 1000000 is higher than the 600000 used by the other large-value games.
	/// </summary>
	public static string WinOverLimitAmount()
	{
        if (SlotsApp.getGame() == GlobalGameNames.GameNames.NewCrownsClub || SlotsApp.getGame() == GlobalGameNames.GameNames.MonoArcadeSlots)
        {
            return "600000";
        }
		else if(SlotsApp.getGame() == GlobalGameNames.GameNames.PremiumSlots)
		{
            if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.Premium_Study_B)
            {
                return "1000000";
            }
            else
            {
                return "600000";
            }

		}
		else
		{
			return "5000";
		}
	}

	/// <summary>
	/// Returns seven rewards: 1700 to 2300 by default, 370000 to 430000 for large-value games, and
	/// 185000 to 215000 for Premium_Study_B.
	/// </summary>
	public static int[] WinOverLimitRewards()
	{
        if (SlotsApp.getGame() == GlobalGameNames.GameNames.NewCrownsClub || SlotsApp.getGame() == GlobalGameNames.GameNames.MonoArcadeSlots)
        {
            return new int[7] { 370000, 380000, 390000, 400000, 410000, 420000, 430000 };
        }
		else if(SlotsApp.getGame() == GlobalGameNames.GameNames.PremiumSlots)
		{
            if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.Premium_Study_B)
            {
                return new int[7] { 185000, 190000, 195000, 200000, 205000, 210000, 215000 };
            }
            else
            {
                return new int[7] { 370000, 380000, 390000, 400000, 410000, 420000, 430000 };
            }
		}
		else
		{
			return new int[7]{1700,1800,1900,2000,2100,2200,2300};
		}
	}
}

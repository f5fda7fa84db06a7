/*
 * Holds the session-wide static state for a slot game: number formats, scene detection, auto-spin
 * and bonus-spin helpers, a double-or-nothing card draw, and a simulated tournament. Awake adjusts
 * the number format and records the scene. Start fetches the SlotsEngine and, when tournament mode
 * is already on, builds the tournament field. initTournamentSystem fills the field and
 * activateTournamentMode resets it. Each playedTournamentSpin then advances the opponents,
 * re-sorts and redraws the board, and after the last spin it pays credits and exp by final rank
 * from per-rank tables scaled by the buy-in, then saves the result to the history.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Double-or-nothing draw kept entirely in static fields; each suit is a single bit, so a
    /// choice can be one suit or a two-suit colour mask.
    /// </summary>
    public class DubZilch
    {
        public static int SPADE = 1;
        public static int HEART = 2;
        public static int CLUB = 4;
        public static int DIAMOND = 8;
        /// <summary>
        /// BLACK is 1|4 = 5 and RED is 2|8 = 10, so a colour guess matches either of its suits.
        /// </summary>
        public static int BLACK = SPADE | CLUB;
        public static int RED = HEART | DIAMOND;
        public static bool cheat = false;
        public static decimal last_awarded_amount = 0m;
        public static List<int> cardList = new List<int>();
        public static int cardDrawn = 0;
        public static decimal winLoss = 0m;

        /// <summary>
        /// Does nothing while no amount is at stake, so after a loss (amount 0) further draws are
        /// ignored until something sets a new amount.
        /// </summary>
        public static void draw(int choice)
        {
            if (last_awarded_amount == 0m)
                return;

            // Shifting 1 left by the random index gives a single suit bit, for example 1 << 2 =
            // CLUB.
            cardDrawn = (1 << RandomSet.singleInRange(0, 3));

            // With the flag set the card becomes the choice itself, so for any nonzero choice the
            // AND test passes and the XOR test is zero: the amount quadruples.
            if (cheat)
                cardDrawn = choice;

            cardList.Add(cardDrawn);
            // A shared bit is a win that doubles the amount, and an exact match doubles it again.
            // For example, with 10 at stake, choice RED (10) and card HEART (2), 10&2 is nonzero
            // and 10^2 is 8, giving 20. Choice HEART with card HEART gives 40.
            if ((choice & cardDrawn) != 0)
            {
                winLoss = last_awarded_amount * 2;
                
                if ((choice ^ cardDrawn) == 0)
                    winLoss = winLoss * 2;

                last_awarded_amount = winLoss;
            }
            else
            {
                last_awarded_amount = 0;
            }
        }

        public static void CheatToggle()
        {
            if (!cheat)
            {
                cheat = true;
            }
            else
            {
                cheat = false;
            }
        }
    }

    /// <summary>
    /// Sorts by score, highest first, with ties ordered by ascending id; the human entry has id -1
    /// and so ranks above any opponent on an equal score. A non-TourneyPlayer argument throws on
    /// the cast.
    /// </summary>
    public class TourneyPlayer : IComparable
	{
		public int id;
		
		public decimal score;

		public TourneyPlayer(int i, decimal s)
		{
			this.id = i;
			this.score = s;
		}

		public int CompareTo(object obj)
		{
			if (((TourneyPlayer)obj).score == this.score)
			{
				return this.id - ((TourneyPlayer)obj).id;
			}
			// Comparing the other score against this one reverses the natural order, so higher
			// scores come first.
			return ((TourneyPlayer)obj).score.CompareTo(this.score);
		}
	}
	
	private SlotsEngine slotsEngine;
	
	public static Game.GameScenes currentScene;	
	
	public static string lastSceneLoaded = null;
	
	public static bool playing_miniGame = false;
	
	public static int double_xp_spins = 0;
	
	public static string levelName;
	
	public static string numberFormat = "#,##0.00";
	
	public static string numberFormatInt = "#,##0";
	
	public static int bibleJackpotLevelIndex = 0;
	
	public static bool progressiveJackPot = false;
	
	public static ProgressiveJackpot jackpot = null;
	
	public static int jackpotSeed = 1234567;
	
	public static System.Random rand = new System.Random();
	
	public static bool tournamentMode = false;
	
	public static bool wasPlayingTournamentMode = false;
	
	public static int tournamentSpins = 0;
	
	private static string tournamentName = string.Empty;
	
	public static int tournamentTotalPlayers = 100;
	
	/// <summary>
	/// The id -1 marks the human player; the opponent loop skips negative ids and the board shows
	/// ids plus one.
	/// </summary>
	public static Game.TourneyPlayer tournamentPlayer = new Game.TourneyPlayer(-1, 0m);
	
	private static List<Game.TourneyPlayer> tournamentPlayers = new List<Game.TourneyPlayer>();
	
	/// <summary>
	/// Indexed by zero-based final place; the table has 50 entries, so places past 50 pay nothing.
	/// </summary>
	public static decimal[] tournamentPayoutMults = new decimal[]
	{
		25,
		15,
		11,
		11,
		3,
		3,
		3,
		3,
		3,
		3,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m,
		0.25m
	};
	
	/// <summary>
	/// Indexed by zero-based final place; places past its 50 entries fall back to one times the
	/// buy-in in getTournamentExp.
	/// </summary>
	public static decimal[] tournamentExpMults = new decimal[]
	{
		5,
		4,
		3,
		3,
		2,
		2,
		2,
		2,
		2,
		2,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m,
		1.5m
	};
	
	/// <summary>
	/// The lowest place the player can be pushed to; activateTournamentMode resets it for each
	/// tournament.
	/// </summary>
	private static int tournamentMinPlace = Game.tournamentTotalPlayers;
	
	private static TournamentHUD tournamentBoard = null;
	
	public static decimal tournamentBuyin = 0m;

	/// <summary>
	/// Zero for the five listed games; otherwise 5 spins, doubled to 10 while the extra_bonus_spins
	/// special is active.
	/// </summary>
	public static int numberOfBonusSpins
	{
		get
		{
			int spinsMultiplier = (!SpecialsManager.IsActive(SpecialsManager.extra_bonus_spins)) ? 1 : 2;
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.dice_02)
			{
				return 0;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.fruit_02)
			{
				return 0;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.campus_02)
			{
				return 0;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.kingdom_02)
			{
				return 0;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.office_02)
			{
				return 0;
			}
			return 5 * spinsMultiplier;
		}
	}

	/// <summary>
	/// True for three games outright, and for office_02 only under the six listed umbrella
	/// variants.
	/// </summary>
	public static bool useMetricDisplay
	{
		get
		{
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.fruit_02)
			{
				return true;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.kingdom_02)
			{
				return true;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.model_02)
			{
				return true;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.office_02)
			{
				if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.office4001)
				{
					return true;
				}
				if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.office4004)
				{
					return true;
				}
				if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.office4005)
				{
					return true;
				}
				if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.office4008)
				{
					return true;
				}
				if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.office4006)
				{
					return true;
				}
				if (SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.office4007)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// The number format is overridden first, so later formatting in these games drops the
	/// decimals.
	/// </summary>
	public void Awake()
	{
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.dice_01)
		{
			Game.numberFormat = "#,##0";
		}
		else if (SlotsApp.getGame() == GlobalGameNames.GameNames.fruit_02)
		{
			Game.numberFormat = "#,##0";
		}
		Game.lastSceneLoaded = Application.loadedLevelName;
		this.DetectCurrentScene();
		GameColorTheme.LoadGameColorTheme(SlotsApp.getGame().ToString());
		LoadingDialogPlugin.hide();
		if (Monolith.Instance == null)
		{
			UnityEngine.Debug.LogError("Error with monolith");
		}
	}

	public void Start()
	{
		this.slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		// Tournament setup runs only if tournament mode was set before this scene started and a
		// TournamentManager exists.
		if (Game.tournamentMode && TournamentManager.Instance != null)
		{
			Game.tournamentBoard = TournamentManager.Instance.tournamentHUD.GetComponent<TournamentHUD>();
			Game.initTournamentSystem();
		}
	}

	/// <summary>
	/// "mainmenu" is tested first, so a name containing both words maps to mainMenu; a name
	/// matching neither leaves currentScene unchanged.
	/// </summary>
	private void DetectCurrentScene()
	{
		if (Application.loadedLevelName.ToLower().Contains("mainmenu"))
		{
			Game.currentScene = Game.GameScenes.mainMenu;
		}
		else if (Application.loadedLevelName.ToLower().Contains("game"))
		{
			Game.currentScene = Game.GameScenes.game;
		}
	}
	
	public static void StartAutoSpin()
	{
		NotificationCenter.DefaultCenter.PostNotification(null, "OnAutoSpinStart");
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.PlayerToggleAutospinButton(true);
		Game.TrackAutoSpin(true);
	}
	
	public static void TrackAutoSpin(bool started)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("missionName", LevelManager.CurrentLevel.levelName);
		dictionary.Add("autoSpinState", (!started) ? "DISABLED" : "ENABLED");
	}
	
	public static void StopAutoSpin()
	{
		NotificationCenter.DefaultCenter.PostNotification(null, "OnAutoSpinEnd");
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.PlayerToggleAutospinButton(false);
		Game.TrackAutoSpin(false);
	}
	
	/// <summary>
	/// When bets are not percentage-based, the bet is divided by the machine price, for example 500
	/// / 100 = 5, before bonus spins are activated with it.
	/// </summary>
	public static void InitBonusSpins()
	{
		decimal bet = Economy.getBet(0);
		if (!Economy.usingPercentageBets)
		{
			bet /= MonoSingletonSelfGenerating<SlotsEngine>.Instance.machinePrice;
		}
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.ActivateBonusSpins(Game.numberOfBonusSpins, bet);
	}
	
	/// <summary>
	/// Builds 100 entries: the human player first, then opponents with ids 0 to 98.
	/// updateTourneyTable reads the first 8, so the list must hold at least that many.
	/// </summary>
	private static void initTournamentSystem()
	{
		Game.tournamentPlayers.Clear();
		Game.tournamentPlayers.Add(Game.tournamentPlayer);
		for (int i = 0; i < Game.tournamentTotalPlayers - 1; i++)
		{
			Game.tournamentPlayers.Add(new Game.TourneyPlayer(i, 0m));
		}
		Game.activateTourneyWithCurrentLevel();
	}
	
	public static void activateTourneyWithCurrentLevel()
	{
		string name = Localization.Localize(LevelManager.currentLevelName, string.Empty);
		Game.activateTournamentMode(name);
	}
	
	/// <summary>
	/// Zeroing every score and sorting puts the human, as the lowest id, on top. The first
	/// tournament, with empty history, caps the player at place 10. Later ones apply a cap only on
	/// a random roll above 6, at 50 plus an offset between -5 and 5 (e.g. 47); otherwise the cap
	/// stays at 100.
	/// </summary>
	public static void activateTournamentMode(string name)
	{
		UnityEngine.Debug.Log("activateTournamentMode");
		TournamentManager.Instance.ShowTournamentMode(true);
		Game.tournamentSpins = 40;
		Game.tournamentName = ((name != null) ? name : "Tournament");
		foreach (Game.TourneyPlayer current in Game.tournamentPlayers)
		{
			current.score = 0m;
		}
		Game.tournamentPlayers.Sort();
		Game.updateTourneyTable();
		Game.tournamentMinPlace = Game.tournamentTotalPlayers;
		if (SlotsApp.Data.tournamentHistory.Count == 0)
		{
			Game.tournamentMinPlace = 10;
		}
		else if (RandomSet.singleInRange(1, 10) > 6)
		{
			Game.tournamentMinPlace = Game.tournamentTotalPlayers / 2 + RandomSet.singleInRange(-5, 5);
			UnityEngine.Debug.Log(">-- tournament minimum place is " + Game.tournamentMinPlace + " --<");
		}
	}
	
	public static void playedTournamentSpin()
	{
		Game.tournamentSpins--;
		Game.tournamentPlayers.Sort();
		int playerPlace = Game.tournamentPlayers.IndexOf(Game.tournamentPlayer);
		// Once the player sits at or past the cap, only opponents from the player's place downward
		// are spun; otherwise every opponent is.
		int firstOpponent = (playerPlace >= Game.tournamentMinPlace) ? playerPlace : 0;
		for (int i = firstOpponent; i < Game.tournamentTotalPlayers; i++)
		{
			Game.TourneyPlayer tourneyPlayer = Game.tournamentPlayers[i];
			if (tourneyPlayer.id >= 0)
			{
				decimal opponentWin = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.RunOpponentTournamentSpin();
				// While the player is above the cap, wins apply freely. At the cap, a win applies
				// only if it keeps that opponent below the player, so the player cannot fall
				// further. For example, with cap 10 and the player at index 9, no opponent can
				// overtake.
				if (playerPlace < Game.tournamentMinPlace - 1 || tourneyPlayer.score + opponentWin < Game.tournamentPlayer.score)
				{
					tourneyPlayer.score += opponentWin;
					if (tourneyPlayer.score > Game.tournamentPlayer.score)
					{
						// Keeps the running place in step as opponents overtake during this pass.
						playerPlace++;
					}
				}
			}
		}
		Game.tournamentPlayers.Sort();
		Game.updateTourneyTable();
		// On the last spin, autospin is cancelled, the final place is re-read after sorting, and
		// credits and exp are awarded. The saved history entry stores a one-based rank and makes
		// later tournaments skip the place-10 cap.
		if (Game.tournamentSpins == 0)
		{
			MonoSingletonSelfGenerating<SlotsEngine>.Instance.CancelAutoAndPending();
			playerPlace = Game.tournamentPlayers.IndexOf(Game.tournamentPlayer);
			Game.tournamentMode = false;
			NotificationCenter.DefaultCenter.PostNotification(null, "TournamentMoveObject");
			TournamentManager.Instance.tournamentWin.SetIcon("Sprite_Logo");
			// The (int) cast only trims the displayed payout; the full decimal is credited below.
			TournamentManager.Instance.tournamentWin.SetInfo((decimal)((int)Game.getTournamentPayout(playerPlace)), playerPlace + 1, Game.getTournamentExp(playerPlace));
			TournamentManager.Instance.ShowTournamentWinnings(true);
			PlayerScore.Instance.AddCredits(Game.getTournamentPayout(playerPlace), 0f, false, true);
			App.Tracker.track(Events.TOURNAMENT_WIN + " " + Math.Truncate(Game.tournamentBuyin).ToString(), "Amount", Game.getTournamentPayout(playerPlace));
			PlayerScore.Instance.AddExp(Game.getTournamentExp(playerPlace));
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"TOURNEY: complete.  Won ",
				Game.getTournamentPayout(playerPlace),
				" credits, and ",
				Game.getTournamentExp(playerPlace),
				" exp"
			}));
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("name", Game.tournamentName);
			dictionary.Add("date", DateTime.Now);
			dictionary.Add("rank", playerPlace + 1);
			dictionary.Add("exp", Game.getTournamentExp(playerPlace));
			UnityEngine.Debug.LogWarning("PAYOUT value (" + Game.getTournamentPayout(playerPlace).ToString() + ") type of " + Game.getTournamentPayout(playerPlace).GetType().ToString());
			decimal payout = Game.getTournamentPayout(playerPlace);
			dictionary.Add("payout", payout);
			UnityEngine.Debug.LogWarning("PAYOUT value type of " + dictionary["payout"].GetType().ToString());
			SlotsApp.Data.tournamentHistory.Add(dictionary);
			SlotsApp.Data.SaveTournaments();
			App.Player.SaveState();
		}
	}
	
	/// <summary>
	/// For example, first place (index 0) with buy-in 100 pays 25 * 100 = 2500, or 5000 while the
	/// half_price_tournament special is active.
	/// </summary>
	public static decimal getTournamentPayout(int index)
	{
		decimal payoutMultiplier = (!SpecialsManager.IsActive(SpecialsManager.half_price_tournament)) ? 1m : 2m;
		if (index < Game.tournamentPayoutMults.Length)
		{
			return Game.tournamentPayoutMults[index] * Game.tournamentBuyin * payoutMultiplier;
		}
		return 0m;
	}
	
	/// <summary>
	/// The ten_xp_top_tournament special overrides the doubling with 10 for indices 0 to 4. For
	/// example, index 2 with buy-in 100 gives 3 * 100 * 10 = 3000.
	/// </summary>
	public static decimal getTournamentExp(int index)
	{
		decimal expMultiplier = (!SpecialsManager.IsActive(SpecialsManager.double_xp_tournament)) ? 1m : 2m;
		if (SpecialsManager.IsActive(SpecialsManager.ten_xp_top_tournament) && index < 5)
		{
			expMultiplier = 10m;
		}
		if (index < Game.tournamentExpMults.Length)
		{
			return Game.tournamentExpMults[index] * Game.tournamentBuyin * expMultiplier;
		}
		return Game.tournamentBuyin * expMultiplier;
	}
	
	/// <summary>
	/// Does nothing without a board. It copies the top 8 entries, where the spin number is 40 minus
	/// the spins left (40 - 37 = 3), and sends the player's one-based place and integer-truncated
	/// score.
	/// </summary>
	private static void updateTourneyTable()
	{
		if (Game.tournamentBoard == null)
		{
			return;
		}
		int boardSize = 8;
		int[] positions = new int[boardSize];
		decimal[] chipAmounts = new decimal[boardSize];
		string text = "TOURNEY: Spin #" + (40 - Game.tournamentSpins) + "\n";
		for (int i = 0; i < boardSize; i++)
		{
			Game.TourneyPlayer tourneyPlayer = Game.tournamentPlayers[i];
			positions[i] = tourneyPlayer.id + 1;
			chipAmounts[i] = tourneyPlayer.score;
			text = string.Concat(new object[]
			{
				text,
				tourneyPlayer.id,
				") ",
				tourneyPlayer.score,
				"\n"
			});
		}
		UnityEngine.Debug.Log(text);
		UnityEngine.Debug.Log(">-- Player index: " + Game.tournamentPlayers.IndexOf(Game.tournamentPlayer) + " --<");
		Game.tournamentBoard.SetEveryPositionAndChips(positions, chipAmounts, Game.tournamentPlayers.IndexOf(Game.tournamentPlayer) + 1, (int)Game.tournamentPlayer.score);
		Game.tournamentBoard.SetHands(Math.Min(40 - Game.tournamentSpins, 40));
	}

	public enum GameScenes
	{
		mainMenu,
		game,
		other
	}
}

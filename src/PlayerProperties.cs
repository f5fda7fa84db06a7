/*
 * Holds one player's profile and progress in memory and moves it between three places: PlayerPrefs
 * on the device, a JSON-ready dictionary sent to the server, and server diffs applied back. The
 * constructor either builds a blank player or reads every value from PlayerPrefs, and Save writes
 * the same keys back and flushes them. Encode and Update are the server side: Encode adds the
 * larger, rarely changed values, and Update merges a diff so that levels, gifts and jackpot wedges
 * never move backwards. Spin and win statistics live in separate pp_ keys and feed the derived
 * averages and return ratios at the end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

[Serializable]
public class PlayerProperties
{
	private const string last_more_games_key = "last_more_games";
    public int coins = 10;
    public int keys = 10;
    public int queensFavorLevel = 1;
    public Dictionary<string, int> powerups = new Dictionary<string, int>();

    public int treasure_chances;
    public DateTime last_treasure = DateTime.UtcNow;
    /// <summary>
    /// Nine chest slots, paired by index with chest_states; both arrays are rebuilt with nine
    /// entries on load and on creation.
    /// </summary>
    public int[] chest_values = new int[9];
    public int[] chest_states = new int[9];

    public int wheel_spins = 0;
    public DateTime last_wheel_spin = DateTime.UtcNow;
    public int twoJackpotWedges = 0;

    private Dictionary<int, DateTime> eggs = new Dictionary<int, DateTime>();

    private string _profile_name = "default";
    [SerializeField]
    public int profile_avatar_id = 1; //id 0 is image at resources folder profile.png
    public string offline_fb_id = string.Empty;

    //locations are really levels, but that name is taken... the levels that have been unlocked are stored here
    [SerializeField] 
    private List<string> locations = new List<string>();

    [SerializeField]
    public Dictionary<string, Dictionary<string, int>> machine_scores = new Dictionary<string, Dictionary<string, int>>();

    public int SeasonGift = 1;

	/// <summary>
	/// Stays at UnixTimeZero until a collection, or until SetLastMoreGamesFromDiff fills it from the
	/// server.
	/// </summary>
	public DateTime last_more_games_bonus = pririto.storage.JsonDictionary.UnixTimeZero;

	/// <summary>
	/// -1 means nothing is pending; any other value is sent once by Encode and then cleared back to
	/// -1.
	/// </summary>
	public decimal SyncJackpot = -1;

	/// <summary>
	/// Running winnings per machine name, read back from PlayerPrefs by ParseMachineTotals and
	/// written as JSON by Save.
	/// </summary>
	private Dictionary<string, decimal> _machineTotals = new Dictionary<string, decimal>();

	// UX Properties
	// This is not a unified solution to the need to store a few things
	// for the UX and for fast stats readout
	// Trys to be fast to calculate and are retrieved from PlayerPrefs
	private decimal total_spins;
	private decimal paid_spins;
	private decimal total_spent;
	private decimal total_won;
	private decimal freespin_won;
	private decimal big_wins;
	private decimal freespin_feature_hits;
	private decimal jackpot_wins;
	private decimal tournaments_wins;

	private decimal average_normalized_bet;

    //creates a player from either a blank state or shared preferences
    public PlayerProperties(bool isPlayerNew)
    {
		if (isPlayerNew)
		{
			CreateNew();
		}
		else
		{
			LoadFromLocal();
		}
    }

    //encoding is placing the low-demand/larger data into a new player attribute dictionary
    public void Encode(ref Dictionary<string, object> jsonPlayer)
    {
        jsonPlayer.Add("queensFavorLevel", queensFavorLevel);
        jsonPlayer.Add("season_gift", SeasonGift);
        
        // Scores go to the server as one JSON string nested inside the player dictionary, and only
        // when at least one machine has an entry.
        if (machine_scores.Keys.Count > 0)
        {
            jsonPlayer.Add("machine_scores", Json.Serialize(machine_scores));
        }

		// Dictionary.Add throws on a duplicate key, so the caller's dictionary must not already
		// hold any of these keys.
		if (SyncJackpot != -1) {
			jsonPlayer.Add("jackpot", SyncJackpot.ToString());
			SyncJackpot = -1;
		}

        jsonPlayer.Add("second_jackpot", twoJackpotWedges);

		jsonPlayer.Add(last_more_games_key, last_more_games_bonus.ToString());
    }

	public void UpdateData(IDictionary diff){
		SetLastMoreGamesFromDiff (diff);
	}

    //update the player attributes
    public void Update(IDictionary diff)
    {
        // The non-generic IDictionary indexer returns null for a missing key, so absent fields
        // leave the local values unchanged.
        if (diff["machine_scores"] != null)
        {
            ParseMachineScores(diff["machine_scores"].ToString());
        }

        queensFavorLevel = (diff["queensFavorLevel"] == null) ? queensFavorLevel : int.Parse(diff["queensFavorLevel"].ToString());

        // The season gift only rises: a diff value of 2 against a local 3 is ignored, while 4
        // replaces it.
        if (diff.Contains("season_gift"))
        {
            var value = int.Parse(diff["season_gift"].ToString());
            if (value > SeasonGift)
            {
                SeasonGift = value;
            }
        }

        // A zero or missing server value never clears the local wedge state; only a positive value
        // overwrites it.
        if (diff.Contains("second_jackpot") && int.Parse(diff["second_jackpot"].ToString()) > 0)
        {
            twoJackpotWedges = int.Parse(diff["second_jackpot"].ToString());
        }

		SetLastMoreGamesFromDiff (diff);
		
        // Let the system know
        try {
            // Observers run after every field has been merged, and anything they throw is logged
            // rather than passed back to the caller of Update.
            NotificationCenter.DefaultCenter.PostNotification(null, "OnServerDataReceived");            
        } catch (Exception ex) {
            D.LogClientError("PlayerProperties.Update : " + ex.Message + ", " + ex.StackTrace, null);
        }
    }

    /// <summary>
    /// Read-and-clear: the first call after receivedHDAward is set returns true, and every later
    /// call returns false until the flag is set again.
    /// </summary>
    public bool ReceivedHDGift()
    {
        if (receivedHDAward)
        {
            receivedHDAward = false;
            return true;
        }
        return false;
    }

    public bool receivedHDAward;

    public void SaveWheelSpins(int spins, DateTime lastSpin)
    {
        last_wheel_spin = lastSpin;
        wheel_spins = spins;
    }

    public void SaveJackpotWedgePurchase(int binary)
    {
        twoJackpotWedges = binary;
    }

    public void SaveTreasuresFromServer(int newChances)
    {
        // Adds to the current chances instead of replacing them: 2 local plus 3 from the server
        // leaves 5.
        treasure_chances += newChances;
    }

    public void SaveTreasures(DateTime lastTreasure, int numChances, int[] values, int[] states)
    {
        last_treasure = lastTreasure;
        treasure_chances = numChances;
        // The caller's arrays are kept as they are, so any later change the caller makes to them
        // shows up here too.
        chest_values = values;
        chest_states = states;
    }



	private void ParseChestValues()
	{
		this.chest_values = new int[9];
		this.chest_states = new int[9];
		
		// MiniJSON turns the stored JSON arrays into ILists; the "[]" default gives an empty list,
		// which takes the all-zero branch below.
		var values = Json.Deserialize(PlayerPrefs.GetString("treasure_chest_values", "[]")) as IList;
		var states = Json.Deserialize(PlayerPrefs.GetString("treasure_chest_states", "[]")) as IList;
		// A first value of zero or less means the chests were never started, so every slot is
		// reset regardless of what else is stored.
		if (values.Count == 0 || Convert.ToInt32(values[0]) <= 0)
		{
			//not started, set states to 0
			for (int i = 0; i < 9; i++)
			{
				this.chest_values[i] = 0;
				this.chest_states[i] = 0;
			}
		}
		else
		{
			// Copies index by index, so the states list needs at least as many items as the values
			// list, and neither may hold more than nine.
			for (int i = 0; i < values.Count; i++)
			{
				var value = Convert.ToInt32(values[i]);
				var state = Convert.ToInt32(states[i]);
				chest_values[i] = value;
				chest_states[i] = state;
			}
		}
	}

	public void AddWinningToMachine(string machineName, decimal amount){
		// Accumulates per machine: winning 100 and then 50 on the same machine leaves 150.
		if (MachineTotals.ContainsKey(machineName))
		{
			MachineTotals[machineName] += amount;
		}else{
			MachineTotals.Add(machineName, amount);
		}
	}

	private void ParseMachineTotals()
	{
		_machineTotals = new Dictionary<string, decimal>();
		
		// Three sources, checked in order: the JSON map written by Save, older per-level float
		// keys, and finally a zero for every level.
		if(PlayerPrefs.HasKey("player_machine_totals"))
		{
			var totals = Json.Deserialize(PlayerPrefs.GetString("player_machine_totals")) as Dictionary<string, object>;
			
			if(totals == null)
				return;
			
			foreach(var total in totals){
				// Float style accepts exponents, so a stored value such as "1E+07" parses as
				// 10000000.
				_machineTotals.Add(total.Key, decimal.Parse(total.Value.ToString(), System.Globalization.NumberStyles.Float));
			}
			
		} 
		else if(PlayerPrefs.HasKey("totalwon_" + LevelManager.Instance.levels[0].levelName))
		{
			foreach(var level in LevelManager.Instance.levels)
			{
				// The float is turned into text and back through Float style, because
				// float.ToString can produce exponent notation; each old key is deleted once it
				// has been copied.
				_machineTotals.Add(level.levelName, decimal.Parse(PlayerPrefs.GetFloat("totalwon_" + level.levelName).ToString(), System.Globalization.NumberStyles.Float));
				
				// We removed the old key
				PlayerPrefs.DeleteKey("totalwon_" + level.levelName);
			}
		} 
		else {
			foreach(var level in LevelManager.Instance.levels) {
				_machineTotals.Add( level.levelName, 0m );
			}
		}
		
		
	}

    public void IncreaseQueensFavorLevel()
    {
        this.queensFavorLevel++;
    }

    /// <summary>
    /// Replaces the whole powerup map; each value is read through ToString, so both numbers and
    /// numeric strings parse.
    /// </summary>
    private void ParsePowerups(IDictionary diff)
    {
        powerups = new Dictionary<string, int>();
        if (diff == null)
            return;

        Dictionary<string, object> dic = diff as Dictionary<string, object>;
        foreach (var kvp in dic)
        {
            powerups.Add(kvp.Key, int.Parse(kvp.Value.ToString()));
        }
    }

    public void RemovePowerup(string id)
    {
        // Ids that are not in the map are ignored.
        if (powerups.ContainsKey(id))
            powerups[id] -= 1;
    }

    public void PurchasedPowerups(int amount)
    {
        AddPowerUps(amount);
    }

    private void AddPowerUps(int amount)
    {
        // Every id in the sample adds one, so a sample of a, a, b adds two to a and one to b, and
        // creates the entries if needed.
        IList sample = pririto.storage.PowerItemsModel.GetSample(amount);

        foreach (string id in sample)
        {
            if (powerups.ContainsKey(id))
            {
                var value = powerups[id];
                value++;
                powerups[id] = value;
            }
            else
                powerups[id] = 1;
        }
    }

    public int GetPowerupQuantity(string id)
    {
        if (!powerups.ContainsKey(id))
            return 0;

        return (powerups[id]);

    }

    public int GetPowerupTotalQuantity()
    {
        int sum = 0;
        foreach (var kvp in powerups) sum += kvp.Value;
        return sum;
    }

    private void ParseLocations(IList locs)
    {
        // Replaces the unlocked-level list, storing each element as text.
        locations = new List<string>();
        foreach (object loc in locs)
        {
            string theLoc = loc.ToString();
            locations.Add(theLoc);
        }
    }
   
    //parses machine scores in json and updates and store this locally, could request this on-demand but we want it available offline
    private void ParseMachineScores(string jsonString)
    {
        // The map is only recreated when it is null or empty; existing entries are kept and merged
        // below.
        if (machine_scores == null || machine_scores.Keys.Count == 0)
        {
            machine_scores = new Dictionary<string, Dictionary<string, int>>();
        }

        Dictionary<string, object> machineScores = Json.Deserialize(jsonString) as Dictionary<string, object>;
        if (machineScores == null)
        {
            return;
        }

        foreach (KeyValuePair<string, object> machine in machineScores)
        {
            // Every machine entry must carry both "level" and "xp", or the parse throws and the
            // entries after it are not merged.
            var thisLevel = int.Parse((machine.Value as Dictionary<string, object>)["level"].ToString());
            var thisXp = int.Parse((machine.Value as Dictionary<string, object>)["xp"].ToString());

            if (!machine_scores.ContainsKey(machine.Key))
            {
                machine_scores.Add(machine.Key, new Dictionary<string, int> {{"level", thisLevel}, {"xp", thisXp}});
            }
            else if (thisLevel > machine_scores[machine.Key]["level"])
            {
                machine_scores[machine.Key] = new Dictionary<string, int> {{"level", thisLevel}, {"xp", thisXp}};
            }
        }
    }

    public void SetMachineScore(string machineId, int level, int xp)
    {
        // Unlike the merge in ParseMachineScores, this overwrites the stored values even when the
        // new level is lower.
        if (machine_scores.ContainsKey(machineId))
        {
            machine_scores[machineId]["level"] = level;
            machine_scores[machineId]["xp"] = xp;
        }
        else
        {
            machine_scores.Add(machineId, new Dictionary<string, int> {{ "level", level }, { "xp", xp }});
        }
    }

    public int GetMachineScoreLevel(string machineId)
    {
        if (!machine_scores.ContainsKey(machineId))
        {
            // Machines with no entry report the leveling defaults rather than throwing.
            return MachineLeveling.DEFAULT_LEVEL;
        }
        else
        {
            return machine_scores[machineId]["level"];
        }
    }

    public int GetMachineScoreXP(string machineId)
    {
        if (!machine_scores.ContainsKey(machineId))
        {
            return MachineLeveling.DEFAULT_XP;
        }
        else
        {
            return machine_scores[machineId]["xp"];
        }
    }

	private void LoadUXProperties()
	{
		// Statistics are stored as decimal strings; a missing key reads as "0", and Float style
		// accepts a decimal point or an exponent.
		this.total_spins = 
			decimal.Parse(PlayerPrefs.GetString("pp_total_spins", "0"), 
				System.Globalization.NumberStyles.Float);
		
		this.paid_spins = 
			decimal.Parse(PlayerPrefs.GetString("pp_paid_spins", "0"), 
				System.Globalization.NumberStyles.Float);

		this.total_spent = 
			decimal.Parse(PlayerPrefs.GetString("pp_total_spent", "0"), 
				System.Globalization.NumberStyles.Float);
		
		this.total_won = 
			decimal.Parse(PlayerPrefs.GetString("pp_total_won", "0"), 
				System.Globalization.NumberStyles.Float);
		
		this.freespin_won = 
			decimal.Parse(PlayerPrefs.GetString("pp_freespin_won", "0"), 
				System.Globalization.NumberStyles.Float);
		
		this.big_wins = 
			decimal.Parse(PlayerPrefs.GetString("pp_big_wins", "0"), 
				System.Globalization.NumberStyles.Float);
		
		this.freespin_feature_hits = 
			decimal.Parse(PlayerPrefs.GetString("pp_freespin_feature_hits", "0"), 
				System.Globalization.NumberStyles.Float);
		
		this.jackpot_wins =
			decimal.Parse(PlayerPrefs.GetString("pp_jackpot_wins", "0"), 
				System.Globalization.NumberStyles.Float);
		
		this.tournaments_wins = 
			decimal.Parse(PlayerPrefs.GetString("pp_tournaments_wins", "0"), 
				System.Globalization.NumberStyles.Float);

		this.average_normalized_bet = 
			decimal.Parse (PlayerPrefs.GetString ("pp_average_normalized_bet", "0"),
				System.Globalization.NumberStyles.Float);	
	}

	private void SaveUXProperties()
	{
		// Written with decimal.ToString and read back by LoadUXProperties with decimal.Parse under
		// the same culture.
		PlayerPrefs.SetString("pp_total_spins", this.total_spins.ToString());
		PlayerPrefs.SetString("pp_paid_spins", this.paid_spins.ToString());
		PlayerPrefs.SetString("pp_total_spent", this.total_spent.ToString());
		PlayerPrefs.SetString("pp_total_won", this.total_won.ToString());
		PlayerPrefs.SetString("pp_freespin_won", this.freespin_won.ToString());
		PlayerPrefs.SetString("pp_big_wins", this.big_wins.ToString());
		PlayerPrefs.SetString("pp_freespin_feature_hits", this.freespin_feature_hits.ToString());
		PlayerPrefs.SetString("pp_jackpot_wins", this.jackpot_wins.ToString());
		PlayerPrefs.SetString("pp_tournaments_wins", this.tournaments_wins.ToString());
		
		PlayerPrefs.SetString("pp_average_normalized_bet", this.average_normalized_bet.ToString());
	}

	private void CreateUXProperties()
	{
		this.total_spins = 0m;
		this.paid_spins = 0m;
		this.total_spent = 0m;
		this.total_won = 0m;
		this.freespin_won = 0m;
		this.big_wins = 0m;
		this.freespin_feature_hits = 0m;
		this.jackpot_wins = 0m;
		this.tournaments_wins = 0m;
		this.average_normalized_bet = 0m;
	}

    //generates blank state when a player is created
    private void CreateNew()
    {
        coins = Economy.initialCoins;
        queensFavorLevel = 1;
        keys = Economy.initialKeys;
        powerups = new Dictionary<string, int>();
        locations = new List<string>();
        machine_scores = new Dictionary<string, Dictionary<string, int>>();
        wheel_spins = 0;
        // Timestamps start one day in the past rather than at the current moment.
        last_wheel_spin = DateTime.UtcNow.AddDays(-1);

        twoJackpotWedges = 0;

        last_treasure = DateTime.UtcNow.AddDays(-1);
        treasure_chances = 0;
        chest_values = new int[9];
        chest_states = new int[9];
        for (int i = 0; i < 9; i++)
        {
            chest_values[i] = 0;
            chest_states[i] = 0;
        }

        _profile_name = "Player";
        profile_avatar_id = 0; //set to default see resources/profile.png
        offline_fb_id = string.Empty;

        CreateUXProperties();
    }

    //load state from last game that was played, this is stored locally in shared preferences or debug custom preferences
    private void LoadFromLocal()
    {
        // A missing timestamp defaults to the current time, written as text and parsed back with
        // DateTime.Parse under the same culture.
        last_treasure = DateTime.Parse(PlayerPrefs.GetString("player_last_treasure", DateTime.UtcNow.ToString()));
        treasure_chances = PlayerPrefs.GetInt("player_treasure_chances", 0);
        ParseChestValues();

        wheel_spins = PlayerPrefs.GetInt("player_wheel_spins", 0);
        last_wheel_spin = DateTime.Parse(PlayerPrefs.GetString("player_last_wheel_spin", DateTime.UtcNow.ToString()));

        twoJackpotWedges = PlayerPrefs.GetInt("second_jackpot", 0);
        coins = PlayerPrefs.GetInt("player_coins", coins);
        keys = PlayerPrefs.GetInt("player_keys", keys);
        ParsePowerups(Json.Deserialize(PlayerPrefs.GetString("player_powerups", "{}")) as IDictionary);

        // Writes the backing field directly; going through the profile_name setter would call Save
        // partway through loading.
        _profile_name = PlayerPrefs.GetString("player_profile_name", "Player");
        profile_avatar_id = PlayerPrefs.GetInt("player_profile_avatar_id", 0);

        ParseLocations(Json.Deserialize(PlayerPrefs.GetString("player_locations", "[]")) as IList);
        ParseMachineScores(PlayerPrefs.GetString("player_machine_scores", "{}"));
        queensFavorLevel = PlayerPrefs.GetInt("queensFavorLevel", 1);

        SeasonGift = PlayerPrefs.GetInt("player_season_gift", 1);
        offline_fb_id = PlayerPrefs.GetString("player_offline_fb_id", string.Empty);

        // New for Money Total Sidebar
        ParseMachineTotals();

		LoadLastMoreGamesFromLocal ();

		LoadUXProperties();
    }

    //save data to shared preferences
    public void Save()
    {
        PlayerPrefs.SetInt("player_coins", coins);
        PlayerPrefs.SetInt("player_keys", keys);
        PlayerPrefs.SetString("player_locations", Json.Serialize(locations));
        PlayerPrefs.SetString("player_powerups", Json.Serialize(powerups));
        PlayerPrefs.SetInt("queensFavorLevel", queensFavorLevel);
        PlayerPrefs.SetString("player_last_treasure", last_treasure.ToString());
        PlayerPrefs.SetInt("player_treasure_chances", treasure_chances);
        PlayerPrefs.SetString( "treasure_chest_values", Json.Serialize( chest_values ) );
        PlayerPrefs.SetString( "treasure_chest_states", Json.Serialize( chest_states ) );
        PlayerPrefs.SetInt("player_wheel_spins", wheel_spins);
        PlayerPrefs.SetString("player_last_wheel_spin", last_wheel_spin.ToString());
        PlayerPrefs.SetInt("second_jackpot", twoJackpotWedges);
        PlayerPrefs.SetString("player_profile_name", profile_name);
        PlayerPrefs.SetInt("player_profile_avatar_id", profile_avatar_id);
        PlayerPrefs.SetString("player_machine_scores", Json.Serialize(machine_scores));
        PlayerPrefs.SetInt("player_season_gift", SeasonGift);
        PlayerPrefs.SetString("player_machine_totals", Json.Serialize( MachineTotals ) );
        PlayerPrefs.SetString("player_offline_fb_id", offline_fb_id);

		SaveUXProperties();
		SaveLastMoreGamesToLocal();

        // Flushes every key set above to disk in a single write.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the live dictionary, so callers change the player's own entries rather than a copy.
    /// </summary>
    public Dictionary<int, DateTime> Eggs
    {
        get
        {
            return this.eggs;
        }
    }
    
    public string profile_name
    {
        get
        {
            return _profile_name;
        }

        set
        {
            // Every real rename saves the whole profile; setting the same name again writes
            // nothing.
            var isNewName = _profile_name != value;
            _profile_name = value;
            if (isNewName)
            {
                Save();
            }
        }
    }

    public List<string> Locations
    {
        get
        {
            return locations;
        }
        set
        {
            locations = value;
        }
    }


    public Dictionary<string, decimal> MachineTotals
    {
        get
        {
            return _machineTotals;
        }
        set
        {
            _machineTotals = value;
        }
    }

    public void UpgradePlayerEconVersion()
    {
        // keys doubles as the upgrade marker: once it is raised to the scale version, the credit
        // multiplication is not repeated on later calls.
        if (SlotsApp.getGame() == GlobalGameNames.GameNames.FAVORITES_GAME && keys < Economy.favoritesEcon150ScaleVersion)
        {
            // Upgrade money to 150 scale from 100 scale
            App.Player.SetCredits( (App.Player.credits * 150) );

            // Mark player as upgraded            
            keys = Economy.favoritesEcon150ScaleVersion;
        }
    }

	/// <summary>
	/// Acts only while the timestamp is still UnixTimeZero; after that, server values for this key
	/// are ignored.
	/// </summary>
	private void SetLastMoreGamesFromDiff( IDictionary diff ){
		var key_exist = diff.Contains(last_more_games_key);

		if (last_more_games_bonus == pririto.storage.JsonDictionary.UnixTimeZero) {

			if (key_exist) {
				last_more_games_bonus = DateTime.Parse (diff [last_more_games_key].ToString ());
			} else {
				// Without a server value, the timestamp is set to one day (86400 seconds) before
				// now.
				last_more_games_bonus = DateTime.UtcNow.AddSeconds(-86400);
			}
		}
	}
	
	
	private void SaveLastMoreGamesToLocal()
	{
		PlayerPrefs.SetString(last_more_games_key, last_more_games_bonus.ToString());
	}

	private void LoadLastMoreGamesFromLocal()
	{
		if (PlayerPrefs.HasKey(last_more_games_key)) {
			last_more_games_bonus = DateTime.Parse (PlayerPrefs.GetString(last_more_games_key));
		}
	}

	public void ResetLastMoreGames(){
		// Writes only this key to PlayerPrefs; the other values wait for Save.
		last_more_games_bonus = pririto.storage.JsonDictionary.UnixTimeZero;
		SaveLastMoreGamesToLocal ();
	}

	public decimal TotalSpins
	{
		get {
			return total_spins;
		}
		set {
			total_spins = value;
		}		
	}

	public decimal PaidSpins
	{
		get {
			return paid_spins;
		}
		set {
			paid_spins = value;
		}	
	}

	public decimal TotalSpent
	{
		get {
			return total_spent;
		}
		set {
			total_spent = value;
		}
	}

	public decimal TotalWon
	{
		get {
			return total_won;
		}
		set {
			total_won = value;
		}
	}

	public decimal FreespinWon
	{
		get {
			return freespin_won;
		}
		set {
			freespin_won = value;
		}
	}

	public decimal BigWins
	{
		get {
			return big_wins;
		}
		set {
			big_wins = value;
		}
	}

	public decimal FreespinFeatureHits
	{
		get {
			return freespin_feature_hits;
		}
		set {
			freespin_feature_hits = value;
		}
	}

	public decimal JackpotWins
	{
		get {
			return jackpot_wins;
		}
		set {
			jackpot_wins = value;
		}
	}

	public decimal TournamentWins
	{
		get {
			return tournaments_wins;
		}
		set {
			tournaments_wins = value;
		}
	}

	public decimal AverageBet
	{
		get {
			if (paid_spins == 0)
				return 0m;
			
			// Zero paid spins returns 0 instead of dividing; 1000 spent over 3 paid spins is
			// 333.33..., which rounds to 333.3.
			return Math.Round (this.total_spent / this.paid_spins, 1);
		}
	}
	
	public decimal AverageNormalizedBet
	{
		get {
			return average_normalized_bet;
		}
		set {
			average_normalized_bet = value;
		}
	}

	public decimal RTP
	{
		get {
			if (total_spent == 0)
				return 0m;
			
			// A ratio, not a percentage: 950 won on 1000 spent gives 0.95, rounded to four places.
			return Math.Round (this.total_won / this.total_spent, 4);
		}
	}

	public decimal FreespinRTP
	{
		get {
			if (total_spent == 0)
				return 0m;
			
			// The part of all spending returned through free spins: 120 won in free spins on 1000
			// spent gives 0.12.
			return Math.Round (this.freespin_won / this.total_spent, 4);
		}
	}

}

/// <summary>
/// An attribute that only carries a serialized name, given at construction.
/// </summary>
public class SoftSaved : System.Attribute
{
    public string serializedName;

    public SoftSaved(string serializedName)
    {
        this.serializedName = serializedName;
    }
}
